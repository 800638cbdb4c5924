using System.Drawing;
using System.Runtime.InteropServices;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.ViewInfo;
using DevExpress.XtraTreeList.Nodes;

namespace ObroVik.AddIns.XLCombineRows
{
	[ComVisible(false)]
	public class CustomDXTreeListViewInfo : TreeListViewInfo
	{
		public CustomDXTreeListViewInfo(TreeList treeList) : base(treeList)
		{
		}

		protected override Point GetDataBoundsLocation(TreeListNode node, int top)
		{
			Point Coords = base.GetDataBoundsLocation(node, top);
			// actually, do not shift nodes to keep them aligned with the columns headers
			// we need the node image to be displayed when no StateImageIndex is available
			if ((Size.Empty != RC.StateImageSize) && (-1 == node.StateImageIndex) && (1 == node.Level))
			{
				Coords.X -= RC.StateImageSize.Width;
			}
			return Coords;
		}

		protected override void CalcStateImage(RowInfo ri)
		{
			base.CalcStateImage(ri);
			// actually, do not shift nodes to keep them aligned with the columns headers
			// we need the node image to be displayed when no StateImageIndex is available
			if ((Size.Empty != RC.StateImageSize) && (-1 == ri.Node.StateImageIndex))
			{
				ri.StateImageLocation.X -= RC.StateImageSize.Width;
			}
		}
	}
}
