/*
 * Guards an add-in's start through adxExcelUtils.Application, which must be initialized first.
 * Check walks the caller's lcKind list in order against a range, or the selection when none is
 * given, and asks GetRefusal for a warning text per kind. The first text is shown through
 * Messages.ShowWarning and crFail is returned, so later kinds are not tested.
 */
using System.Drawing;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Templates.Localization;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XL
{
	/// <summary>
	/// Checks made before an add-in runs; each refusal is shown to the user.
	/// </summary>
	public static class LaunchConditions
	{
		public enum CheckResult
		{
			crSuccess,
			crFail,
			/// <summary>
			/// crFailure is the same value as crFail.
			/// </summary>
			crFailure = crFail
		}

		public enum lcKind
		{
			lcAddInNotSupportedOnProtectedSheets,
			lcCheckShortcutRoster,
			lcNeedExistingRange,
			lcRangeChartmode,
			lcRangeIsConsistent,
			lcRangeIsPivotItems,
			lcRangeIsPivotLayout,
			lcRangeIsPivotTemplateItems,
			lcRangeMergedCellsCombineByRow,
			lcRangeNotOnProtectedSheet,
			lcRangeProtectedByVBAProject,
			lcWorkbookHasVBACode,
			lcWorkbookIsOpenShortcut,
			lcWorkbookIsReadOnly,
			lcWorkbookIsRunning,
			lcWorkbookProtectStructure
		}

		/// <summary>
		/// Excel is not busy and a workbook is open.
		/// </summary>
		public static bool CheckBeforeStartAnyAddin(Icon icon, string title)
		{
			// A non-interactive Excel is refused without any message.
			if (!adxExcelUtils.Application.Interactive)
				return false;
			if (adxExcelUtils.Application.ActiveWorkbook == null)
			{
				Messages.ShowWarning(icon, messages.NoActiveWorkbook, title);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Excel is under the user's control, not run by another program.
		/// </summary>
		public static bool IsUserControlWhenRibbonClick(string title)
		{
			if (adxExcelUtils.Application.excelApp.UserControl)
				return true;
			Messages.ShowWarning(null, messages.NotUserControl, title);
			return false;
		}

		public static CheckResult Check(Icon icon, string title, params lcKind[] kinds)
		{
			return Check(icon, title, kinds, null);
		}

		/// <summary>
		/// Checks the range (the selection when null) in the given order and stops at the first refusal.
		/// </summary>
		public static CheckResult Check(Icon icon, string title, lcKind[] kinds, Excel.Range range)
		{
			foreach (lcKind kind in kinds)
			{
				// When the selection is not a Range, such as a chart, as gives null. Kinds that
				// need a range then refuse, and the others fall back to the active sheet.
				string refusal = GetRefusal(kind, range ?? adxExcelUtils.Application.Selection as Excel.Range);
				if (refusal != null)
				{
					Messages.ShowWarning(icon, refusal, title);
					return CheckResult.crFail;
				}
			}
			return CheckResult.crSuccess;
		}

		private static string GetRefusal(lcKind kind, Excel.Range range)
		{
			Excel.Worksheet activeSheet = adxExcelUtils.Application.ActiveSheet as Excel.Worksheet;
			// The sheet comes from the range or else the active sheet, and the workbook from that
			// sheet's Parent or else the active workbook.
			Excel.Worksheet sheet = range != null ? range.Worksheet : activeSheet;
			Excel.Workbook workbook = sheet != null ? sheet.Parent as Excel.Workbook : adxExcelUtils.Application.ActiveWorkbook;
			// Excel 2007 (version 12) and later get one protected-sheet text, and older versions
			// the other.
			string protectedSheet = adxExcelUtils.Application.appVersion >= ExcelVersion.adxExcelVersion12 ? messages.ProtectedSheet : messages.ProtectedSheetExcel2000;
			switch (kind)
			{
				case lcKind.lcAddInNotSupportedOnProtectedSheets:
					// This kind tests the active sheet, while lcRangeNotOnProtectedSheet below
					// tests the range's own sheet.
					return activeSheet != null && activeSheet.ProtectContents ? protectedSheet : null;
				case lcKind.lcRangeNotOnProtectedSheet:
					return sheet != null && sheet.ProtectContents ? protectedSheet : null;
				case lcKind.lcNeedExistingRange:
					return range == null ? messages.WarningSelectValidRange : null;
				case lcKind.lcRangeIsConsistent:
					// A multi-area selection such as A1:B2,D4 has two areas and is refused.
					return range == null || range.Areas.Count != 1 ? messages.WarningSelectValidRange : null;
				case lcKind.lcRangeChartmode:
					return activeSheet == null || !(adxExcelUtils.Application.Selection is Excel.Range) ? messages.WarningSelectValidRange : null;
				case lcKind.lcWorkbookProtectStructure:
					return workbook != null && workbook.ProtectStructure ? messages.WorkbookProtectStructure : null;
				case lcKind.lcWorkbookIsReadOnly:
					return workbook != null && workbook.ReadOnly ? messages.WorkbookIsReadOnly : null;
				case lcKind.lcRangeProtectedByVBAProject:
				case lcKind.lcWorkbookHasVBACode:
					return workbook != null && workbook.HasVBProject ? messages.WorkbookHasVBACode : null;
				case lcKind.lcRangeIsPivotItems:
				case lcKind.lcRangeIsPivotLayout:
				case lcKind.lcRangeIsPivotTemplateItems:
					// The three pivot kinds share one test.
					return range != null && IsInPivotTable(range) ? messages.RangeIsPivotTable : null;
				case lcKind.lcRangeMergedCellsCombineByRow:
					// A range that is only partly merged also counts as merged.
					return range != null && range.ContainsMergedCells() ? messages.RangeMergedCells : null;
				default:
					// lcCheckShortcutRoster, lcWorkbookIsOpenShortcut, lcWorkbookIsRunning: states this host never enters
					return null;
			}
		}

		private static bool IsInPivotTable(Excel.Range range)
		{
			try
			{
				// Reading PivotTable outside a pivot table raises a COM error, which is taken as
				// not in one.
				return range.PivotTable != null;
			}
			catch (System.Runtime.InteropServices.COMException)
			{
				return false;
			}
		}
	}
}
