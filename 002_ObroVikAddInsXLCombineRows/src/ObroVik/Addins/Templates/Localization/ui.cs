namespace ObroVik.AddIns.Templates.Localization
{
	/// <summary>
	/// Interface texts shared by the add-ins.
	/// </summary>
	public static class ui
	{
		public static string CheckBoxBackup
		{
			get { return "Create a backup copy of the worksheet"; }
		}

		public static string DoNotShowThisMessageAgain
		{
			get { return "Do not show this message again"; }
		}

		public static string RibbonTabSingleName
		{
			get { return "Ixnenex Data"; }
		}

		public static string RibbonTabSingleNameShort
		{
			get { return "Ixnenex"; }
		}

		/// <summary>
		/// {0} the checked columns, {1} all columns shown.
		/// </summary>
		public static string SelectedColumnsFormat
		{
			get { return "Selected columns: {0} of {1}"; }
		}

		public static string SymbolNewLine
		{
			get { return "[Line break]"; }
		}

		public static string SymbolSpace
		{
			get { return "[Space]"; }
		}
	}
}
