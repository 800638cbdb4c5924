using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XL
{
	/// <summary>
	/// Workbook utilities.
	/// </summary>
	public static class adxWorkbookUtils
	{
		/// <summary>
		/// True for a shared workbook, which several users edit at once.
		/// </summary>
		public static bool IsShared(Excel.Workbook workbook)
		{
			return workbook != null && workbook.MultiUserEditing;
		}
	}
}
