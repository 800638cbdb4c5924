using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XL
{
	/// <summary>
	/// Reads cell values.
	/// </summary>
	public static class CellValue
	{
		/// <summary>
		/// The value of one cell, or a 1-based object[,] for several; dates as their serial numbers.
		/// </summary>
		public static object GetValue(Excel.Range range)
		{
			return range.Value2;
		}
	}
}
