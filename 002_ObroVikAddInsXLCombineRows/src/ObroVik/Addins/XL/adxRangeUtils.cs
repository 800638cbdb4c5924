using System;
using System.Runtime.InteropServices;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XL
{
	/// <summary>
	/// Range utilities; some of them are extension methods of Excel.Range.
	/// </summary>
	public static class adxRangeUtils
	{
		public enum ConstConversionType
		{
			ctFormulaResult
		}

		/// <summary>
		/// The R1C1 address, relative to relativeTo where rows or columns are not absolute.
		/// </summary>
		public static string AddressR1C1(this Excel.Range range, bool rowAbsolute, bool columnAbsolute, bool external, Excel.Range relativeTo)
		{
			return range.get_Address(rowAbsolute, columnAbsolute, Excel.XlReferenceStyle.xlR1C1, external, relativeTo);
		}

		public static bool ContainsMergedCells(this Excel.Range range)
		{
			object merged = range.MergeCells;
			return !(merged is bool) || (bool)merged;
		}

		public static object GetListObject(this Excel.Range range)
		{
			return range.ListObject;
		}

		public static bool HasListObject(this Excel.Range range)
		{
			return range.ListObject != null;
		}

		/// <summary>
		/// True when any row of the range is grouped in an outline.
		/// </summary>
		public static bool IsRowsOutlined(this Excel.Range range)
		{
			object level = range.EntireRow.OutlineLevel;
			return level == null || Convert.ToInt32(level) > 1;
		}

		public static bool IsSingleCellRange(this Excel.Range range)
		{
			return range.Cells.Count == 1;
		}

		public static int RowsCount(this Excel.Range range)
		{
			return range.Rows.Count;
		}

		/// <summary>
		/// Selects the range, activating its workbook and worksheet first.
		/// </summary>
		public static void RangeSelect(Excel.Range range)
		{
			adxWorksheetUtils.Activate(range.Worksheet);
			range.Select();
		}

		public static void RangeValueToConst(Excel.Range range)
		{
			RangeValueToConst(range, ConstConversionType.ctFormulaResult);
		}

		/// <summary>
		/// Replaces the formulas of the range by their results, as Excel stores values that are assigned to cells.
		/// </summary>
		public static void RangeValueToConst(Excel.Range range, ConstConversionType conversionType)
		{
			if (range == null)
				throw new EAdxExcelUtilsException("The range is not valid.", EAdxExcelUtilsException.InvalidRange);
			foreach (Excel.Range area in range.Areas)
				area.Value2 = area.Value2;
		}

		/// <summary>
		/// True when both ranges are the same cells of the same sheet, or both are null.
		/// </summary>
		public static bool SameRange(Excel.Range range1, Excel.Range range2)
		{
			if (range1 == null || range2 == null)
				return range1 == range2;
			return range1.get_Address(true, true, Excel.XlReferenceStyle.xlA1, true, Type.Missing) == range2.get_Address(true, true, Excel.XlReferenceStyle.xlA1, true, Type.Missing);
		}

		public static void set_FormulaR1C1(Excel.Range range, string formula)
		{
			range.FormulaR1C1 = formula;
		}

		/// <summary>
		/// The special cells within the range, or null when there are none.
		/// </summary>
		public static Excel.Range SpecialCells(Excel.Range range, Excel.XlCellType cellType, Excel.XlSpecialCellsValue value)
		{
			try
			{
				// Excel searches the whole used range for a single cell
				return adxExcelUtils.Application.Intersect(range, range.SpecialCells(cellType, value));
			}
			catch (COMException)
			{
				return null;
			}
		}
	}
}
