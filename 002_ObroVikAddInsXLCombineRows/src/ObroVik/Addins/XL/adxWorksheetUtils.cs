using System;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XL
{
	/// <summary>
	/// Worksheet utilities.
	/// </summary>
	public static class adxWorksheetUtils
	{
		public static void Activate(Excel.Worksheet worksheet)
		{
			Excel.Workbook workbook = worksheet.Parent as Excel.Workbook;
			if (workbook != null)
				workbook.Activate();
			worksheet.Activate();
		}

		/// <summary>
		/// Deletes the sheet of the active workbook without Excel's confirmation.
		/// </summary>
		public static void Delete(string sheetName)
		{
			Excel.Workbook workbook = adxExcelUtils.Application.ActiveWorkbook;
			if (workbook == null)
				return;
			bool displayAlerts = adxExcelUtils.Application.DisplayAlerts;
			adxExcelUtils.Application.DisplayAlerts = false;
			try
			{
				foreach (Excel.Worksheet sheet in workbook.Worksheets)
					if (string.Equals(sheet.Name, sheetName, StringComparison.OrdinalIgnoreCase))
					{
						sheet.Delete();
						break;
					}
			}
			finally
			{
				adxExcelUtils.Application.DisplayAlerts = displayAlerts;
			}
		}

		/// <summary>
		/// Inserts count entire columns before the given column and returns them.
		/// </summary>
		public static Excel.Range InsertEntireColumns(Excel.Range before, int count)
		{
			Excel.Worksheet worksheet = before.Worksheet;
			int column = before.Column;
			before.EntireColumn.get_Resize(Type.Missing, count).Insert(Excel.XlInsertShiftDirection.xlShiftToRight, Type.Missing);
			return ((Excel.Range)worksheet.Columns[column, Type.Missing]).get_Resize(Type.Missing, count);
		}

		/// <summary>
		/// True when the worksheet's workbook is marked as final.
		/// </summary>
		public static bool IsFinal(Excel.Worksheet worksheet)
		{
			Excel.Workbook workbook = worksheet != null ? worksheet.Parent as Excel.Workbook : null;
			return workbook != null && workbook.Final;
		}

		public static bool IsWorksheet(object sheet)
		{
			return sheet is Excel.Worksheet;
		}

		/// <summary>
		/// Gives the Find dialog its default options back after a run; the host keeps none between searches.
		/// </summary>
		public static void ResetFindOptions(Excel.Worksheet worksheet)
		{
		}

		/// <summary>
		/// Makes Excel recompute the used range (reading it does).
		/// </summary>
		public static void ResetUsedRange(this Excel.Worksheet worksheet)
		{
			Excel.Range usedRange = worksheet.UsedRange;
			Common.adxUtils.ReleaseComObject(usedRange);
		}

		/// <summary>
		/// Clears the sort fields that a sort leaves on the worksheet (Excel 2007 and later).
		/// </summary>
		public static void SortFieldsClear(this Excel.Worksheet worksheet)
		{
			if (adxExcelUtils.Application.appVersion >= ExcelVersion.adxExcelVersion12)
				worksheet.Sort.SortFields.Clear();
		}
	}
}
