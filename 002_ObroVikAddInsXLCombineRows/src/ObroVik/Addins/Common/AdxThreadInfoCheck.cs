using System;
using System.Windows.Forms;
using AdxCRWLoader;
using global::AddIns.Templates.Statistic;
using ObroVik.AddIns.Templates;

namespace ObroVik.AddIns.Common
{
	/// <summary>
	/// The licence check. A copy may run when it is registered and activated or when trial days
	/// are left; otherwise the trial dialog tells the user so and the check returns false.
	/// </summary>
	public class AdxThreadInfoCheck
	{
		public enum DialogueMode
		{
			None,
			/// <summary>
			/// An add-in of a collection does not show the dialog: the collection does.
			/// </summary>
			CantActivateIfCollection,
			CanActivateIfCollection
		}

		private readonly bool isCollection;

		public AdxThreadInfoCheck(bool isCollection)
		{
			this.isCollection = isCollection;
		}

		/// <summary>
		/// The check before an add-in starts from the ribbon.
		/// </summary>
		public bool Execute(AdxThreadInfoProperties properties, Statistic statistic)
		{
			return Execute(properties, DialogueMode.None, DisplayModeParameters.Instance, true);
		}

		public bool Execute(AdxThreadInfoProperties properties, DialogueMode mode, DisplayModeParameters parameters, bool showDialog)
		{
			CRWThreadClass loader = (CRWThreadClass)Activator.CreateInstance(properties.LoaderType);
			try
			{
				loader.Method1(properties.Strings.GetString("ProductProtKey"), properties.Strings.GetString("ProductKeyPrefix"));

				if ((loader.Property3 && loader.Property4) || loader.Property7 > 0)
					return true;

				if (showDialog && !(isCollection && mode == DialogueMode.CantActivateIfCollection))
				{
					RegistratorInfo info = new RegistratorInfo(properties.Strings.GetString("ProductName"), string.Empty,
						properties.Strings.GetString("ProductHomePage"), properties.Strings.GetString("ProductBuyPage"),
						properties.Assembly.GetName().Version.ToString(), null, loader);
					using (trialForm form = new trialForm(info))
					{
						form.Icon = properties.Icon;
						form.ShowDialog(properties.Owner as IWin32Window);
					}
				}
				return false;
			}
			finally
			{
				loader.Method3();
				adxUtils.ReleaseComObject(loader);
			}
		}
	}
}
