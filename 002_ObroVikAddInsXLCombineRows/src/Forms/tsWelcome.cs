using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using ObroVik.AddIns.Common.XL;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XLCombineRows.Forms
{
	internal struct ThreadInfo
	{
		internal bool RegisteredVersion;
		internal bool ActivatedVersion;
		internal int TrialDays;
		internal string InfRec;
		internal string DataPtr;
		/// <summary>
		/// Starts from not registered, not activated, zero trial days and empty strings, and copies
		/// each field only when info is non-null, so a null info reaches UpdateState as an expired
		/// trial.
		/// </summary>
		internal ThreadInfo(AdxThreadInfo info)
		{
			this.RegisteredVersion = false;
			this.ActivatedVersion = false;
			this.TrialDays = 0;
			this.InfRec = string.Empty;
			this.DataPtr = string.Empty;
			if (info != null)
			{
				this.RegisteredVersion = info.RegisteredVersion;
				this.ActivatedVersion = info.ActivatedVersion;
				this.TrialDays = info.TrialDays;
				this.InfRec = info.InfRec;
				this.DataPtr = info.DataPtr;
			}
		}
	}
	
	public partial class tsWelcome : XtraUserControl
	{
		#region Fields & Properties

		private crwWizard owner = null;
		
		#endregion
		
		internal tsWelcome(object wizard, ThreadInfo info)
		{
			InitializeComponent();
			
			if (wizard is crwWizard)
			{
				owner = (crwWizard)wizard;
			}
			
			this.SuspendLayout();

			this.Dock = DockStyle.Fill;
			// The designer text holds a {0} placeholder, which gets the current year.
			this.WelcomeCopyrightLabel.Text = String.Format(this.WelcomeCopyrightLabel.Text, DateTime.Today.Year);

			this.lblVersion.Text = Consts.ProductVersion.ToString();
			this.lblHomePage.Links[0].LinkData = "http://www.ixnenex.com/excel-combine-rows/index.php?r1=visitsite&r2=crw&r3=about";
			// Joins the product version, a suffix picked by whether the copy is both registered
			// and activated, an empty string, a slash and Excel's version. The result is escaped
			// into the support link's query.
			string appVer = string.Format("{0}{1}{2}/{3}", Consts.ProductVersion.ToString(),
			                              Consts.RegSuffixes[info.RegisteredVersion && info.ActivatedVersion], "",
			                              adxExcelUtils.Application.ProductVersion);
			this.lblSupportPage.Links[0].LinkData = string.Format("http://www.ixnenex.com/support/index.php?addin={0}&version={1}", Uri.EscapeDataString("combinerows.net"), Uri.EscapeDataString(appVer));

			UpdateState(info);
			
			Icon icon = owner.GetResource("$this.Icon") as Icon;
			if (icon != null)
			{
				this.WelcomeTitleImage.Image = icon.ToBitmap();
			}
			ApplyDefaultSkinStyle();
			this.ResumeLayout();
		}
		
		#region Methods
		/// <summary>
		/// Both panels sit at the same spot, so this shows exactly one: license details when
		/// registered and activated, and the trial panel otherwise.
		/// </summary>
		internal void UpdateState(ThreadInfo info)
		{
			if (info.RegisteredVersion && info.ActivatedVersion)
			{
				this.lblRegInfo2.Text = info.InfRec;
				this.lblRegInfo4.Text = info.DataPtr;
				this.pnlRegistrationInfo.Visible = true;
				this.pnlTrialInfo.Visible = false;
			}
			else
			{
				// For example, 3 days gives "3 days left" in red, 12 gives the same text in the
				// default color, and 0 or less gives the expiry message in bold red.
				if (info.TrialDays >= 1)
				{
					this.WelcomeTrialInfoLabel.Text = String.Format("Fully functional trial version: {0} days left", info.TrialDays);
					if (info.TrialDays <= 5)
						this.WelcomeTrialInfoLabel.ForeColor = Color.Red;
				}
				else
				{
					this.WelcomeTrialInfoLabel.Text = "Your trial period has expired.";
					this.WelcomeTrialInfoLabel.Font = new Font(this.WelcomeTrialInfoLabel.Font, 
					                                           FontStyle.Bold);
					this.WelcomeTrialInfoLabel.ForeColor = Color.Red;
				}
				this.pnlRegistrationInfo.Visible = false;
				this.pnlTrialInfo.Visible = true;
			}
		}
		
		internal void ApplyDefaultSkinStyle()
		{
			// Metro styling applies only when the default skin has this exact name.
			if (UserLookAndFeel.Default.SkinName == "Ixnenex_MetroXL")
			{
				this.ApplyMetroSkinStyle();
			}
		}

		private void ApplyMetroSkinStyle()
		{
			// Passes a margin of 10 and a content width of the page width minus 20.
			adxSkinXL.MetroSkin.ApplyWizardPageAppearance(this, 10, this.Width - 20);
			this.BackColor = this.WelcomeMainPanel.BackColor;
		}
		
		private static void ShowBuyProductPage()
		{
			Process.Start("http://www.ixnenex.com/purchase/index.php?r1=purchase&r2=crw&r3=about");
		}
		#endregion
		
		#region Event-handling methods
		private void  btnBuyNow_Click(object sender, EventArgs e)
		{
			ShowBuyProductPage();
		}

		private void  btnEnterCode_Click(object sender, EventArgs e)
		{
			this.owner.ActivateProduct();
		}

		private void  lblHomePage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// The home and support labels share this handler, and each opens its own LinkData.
			if (e.Link.LinkData != null)
				Process.Start(e.Link.LinkData.ToString());
		}
		#endregion
	}
}
