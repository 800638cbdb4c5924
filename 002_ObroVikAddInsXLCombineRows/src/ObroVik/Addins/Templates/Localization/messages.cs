/*
 * Holds the fixed English texts that the add-ins show when they stop or warn; each property
 * returns a string literal, so changing a wording here changes it for every caller that reads that
 * property.
 */
namespace ObroVik.AddIns.Templates.Localization
{
	/// <summary>
	/// Message texts shared by the add-ins.
	/// </summary>
	public static class messages
	{
		public static string MarkedAsFinal
		{
			// "\n\n" puts a blank line between the reason and the way out of it, and \" keeps the
			// quoted status name inside the literal.
			get { return "This workbook is marked as final, so it cannot be changed.\n\nTo edit it, remove the \"Mark as Final\" status and try again."; }
		}

		public static string ProtectedSheet
		{
			get { return "Sorry, it's not possible to use the add-in on a protected sheet.\n\nTo unprotect the sheet go to\nReview tab -> Unprotect Sheet."; }
		}

		/// <summary>
		/// Gives the same reason as ProtectedSheet, but the remedy follows the menu path Tools
		/// -&gt; Protection instead of the Review tab, and it adds that a password may be asked.
		/// </summary>
		public static string ProtectedSheetExcel2000
		{
			get { return "Sorry, it's not possible to use the add-in on a protected sheet.\n\nTo unprotect the sheet go to Tools -> Protection -> Unprotect Sheet.\nYou may be prompted for a password."; }
		}

		public static string WarningAddInStopped
		{
			get { return "The add-in has been stopped."; }
		}

		public static string WarningSelectValidRange
		{
			get { return "Please select the valid range."; }
		}

		public static string NoActiveWorkbook
		{
			get { return "Please open a workbook first."; }
		}

		public static string NotUserControl
		{
			get { return "Excel is controlled by another program now. Please try again when it is finished."; }
		}

		public static string WorkbookProtectStructure
		{
			get { return "Sorry, it's not possible to use the add-in when the workbook structure is protected.\n\nTo unprotect it go to\nReview tab -> Protect Workbook."; }
		}

		public static string WorkbookIsReadOnly
		{
			get { return "This workbook is read-only. Please save it under another name and try again."; }
		}

		public static string WorkbookHasVBACode
		{
			get { return "Sorry, it's not possible to use the add-in on a workbook with a VBA project."; }
		}

		public static string RangeIsPivotTable
		{
			get { return "Sorry, the add-in cannot process a PivotTable. Please select a range outside the PivotTable."; }
		}

		public static string RangeMergedCells
		{
			get { return "The selected range contains merged cells. Please unmerge them and try again."; }
		}
	}
}
