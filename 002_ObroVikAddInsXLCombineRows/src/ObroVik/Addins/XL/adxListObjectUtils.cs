using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XL
{
	/// <summary>
	/// Excel tables (list objects), passed as object.
	/// </summary>
	public static class adxListObjectUtils
	{
		public static Excel.Range Get_Range(object listObject)
		{
			return ((Excel.ListObject)listObject).Range;
		}

		public static int GetListColumnsCount(object listObject)
		{
			return ((Excel.ListObject)listObject).ListColumns.Count;
		}

		public static int GetListRowsCount(object listObject)
		{
			return ((Excel.ListObject)listObject).ListRows.Count;
		}

		public static bool HasHeaderRow(object listObject)
		{
			return ((Excel.ListObject)listObject).ShowHeaders;
		}

		/// <summary>
		/// Resizes the table to rows data rows (and its header row) and cols columns from its first cell.
		/// </summary>
		public static void Resize(object listObject, int rows, int cols)
		{
			Excel.ListObject list = (Excel.ListObject)listObject;
			Excel.Range firstCell = (Excel.Range)list.Range.Cells[1, 1];
			list.Resize(firstCell.get_Resize(rows + (list.ShowHeaders ? 1 : 0), cols));
		}
	}
}
