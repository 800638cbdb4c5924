/*
 * Pairs a value read from a range with the special-cells type and special-cells value it was found
 * under, so empty and non-empty readings can be told apart.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XLCombineRows.Actions
{
	#region ValueMarker

	/// <summary>
	/// Internal structure for distinguish empty and not empty values from reading range
	/// </summary>
	internal sealed partial class ValueMarker
	{
		public readonly object Value;
		public readonly object SpecialCellsValue;

		private ValueMarker(Excel.XlCellType SpecialCellsType, object SpecialCellsValue, object Value)
		{
			this.Value = Value;
			this.SpecialCellsType = SpecialCellsType;
			this.SpecialCellsValue = SpecialCellsValue;
		}

		public ValueMarker(Excel.XlCellType SpecialCellsType, Excel.XlSpecialCellsValue SpecialCellsValue, object Value) : this(SpecialCellsType, (object)SpecialCellsValue, Value) { }

		/// <summary>
		/// With only a cell type, the special-cells value is Type.Missing and the value is null.
		/// </summary>
		public ValueMarker(Excel.XlCellType SpecialCellsType) : this(SpecialCellsType, System.Type.Missing, null) { }
	}
	#endregion
}
