using System;
using System.Collections.Generic;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XLCombineRows.Actions
{
	#region Source Range
	/// <summary>
	/// Back up of the source Excel range, that contains a referenced to the Excel original objects
	/// </summary>
	public class SourceRange : xlRange
	{
		/// <summary>
		/// Starts empty; items are added elsewhere.
		/// </summary>
		public readonly List<CombinedColumnsItem> CombinedColumns;

		public SourceRange(ActionProcess AParent) : base(AParent) 
		{
			this.CombinedColumns = new List<CombinedColumnsItem>(); 
		}
	}
	#endregion
}
