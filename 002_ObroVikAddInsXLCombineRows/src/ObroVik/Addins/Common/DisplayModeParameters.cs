namespace ObroVik.AddIns.Common
{
	/// <summary>
	/// The settings passed to the licence check: the registry key of the add-in's options.
	/// </summary>
	public class DisplayModeParameters
	{
		public static DisplayModeParameters Instance { get; set; }

		public string OptionsKey { get; private set; }

		public DisplayModeParameters(string optionsKey)
		{
			OptionsKey = optionsKey;
		}
	}
}
