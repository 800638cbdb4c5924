/*
 * A TreeList that swaps in CustomDXTreeListViewInfo, so nodes without a state image are laid out
 * at its shifted positions.
 */
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.ViewInfo;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.XLCombineRows
{
	[ComVisible(false)]
	public class CustomDXTreeList : TreeList
	{
		public CustomDXTreeList() : base()
		{
		}

		// Create a view with custom calculators
		protected override TreeListViewInfo CreateViewInfo()
		{
			return new CustomDXTreeListViewInfo(this);
		}
	}
}
