using AdxCRWLoader;

namespace ObroVik.AddIns.Templates
{
	/// <summary>
	/// What the about and trial dialogs show: the product, its links and version, and the licence
	/// state read from the licence object.
	/// </summary>
	public class RegistratorInfo
	{
		public string ProductName { get; private set; }
		public string HomePage { get; private set; }
		public string BuyPage { get; private set; }
		public string Version { get; private set; }

		private readonly bool registered;
		private readonly bool activated;
		private readonly int trialDays;

		public RegistratorInfo(string productName, string supportMail, string homePage, string buyPage, string version,
			string helpFilePath, CRWThreadClass loader)
		{
			ProductName = productName;
			HomePage = homePage;
			BuyPage = buyPage;
			Version = version;

			// Without a licence object the copy counts as not registered.
			if (loader != null)
			{
				registered = loader.Property3;
				activated = loader.Property4;
				trialDays = loader.Property7;
			}
		}

		public string LicenceState
		{
			get
			{
				if (registered && activated)
					return "Registered and activated.";
				if (registered)
					return "Registered, not activated.";
				if (trialDays > 0)
					return string.Format("Not registered. Trial days left: {0}.", trialDays);
				return "Not registered. The trial period has expired.";
			}
		}
	}
}
