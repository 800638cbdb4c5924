namespace ObroVik.AddIns.Templates.Localization
{
	/// <summary>
	/// Message texts shared by the add-ins.
	/// </summary>
	public static class messages
	{
		public static string MarkedAsFinal
		{
			get { return "This workbook is marked as final, so it cannot be changed.\n\nTo edit it, remove the \"Mark as Final\" status and try again."; }
		}

		public static string ProtectedSheet
		{
			get { return "Sorry, it's not possible to use the add-in on a protected sheet.\n\nTo unprotect the sheet go to\nReview tab -> Unprotect Sheet."; }
		}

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
	}
}
