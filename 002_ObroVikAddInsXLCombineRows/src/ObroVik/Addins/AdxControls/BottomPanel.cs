/*
 * Builds the link bar at the foot of a wizard and decides what each link does. Help-type buttons
 * raise AdxHelpLinkNeeded so the owner can supply a link, and then open whatever link comes back.
 * Home and Support build their links from the strings of ThreadInfoProperties. The Activate
 * button's visibility is worked out again whenever one of the four values that feed it is set;
 * when auto-checking is on, this means creating a licence loader from
 * ThreadInfoProperties.LoaderType, reading it and releasing it straight away. About and Activate
 * do nothing until ThreadInfoProperties has been set.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using AdxCRWLoader;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Templates;

namespace ObroVik.AddIns.AdxControls
{
	/// <summary>
	/// Tells an AdxHelpLinkNeeded handler which control asked for help, so it can return a
	/// different link for each.
	/// </summary>
	public enum HelpActionSource
	{
		AdxHelpButton,
		F1Key,
		CollectionHelpButton
	}

	public delegate void HelpLinkNeededEventHandler(object sender, HelpLinkNeededEventArgs e);

	public class HelpLinkNeededEventArgs : EventArgs
	{
		public HelpLinkNeededEventArgs(HelpActionSource source)
		{
			Source = source;
		}

		/// <summary>
		/// Filled in by the handler; if it is left null or empty, nothing is opened.
		/// </summary>
		public string Link { get; set; }
		public HelpActionSource Source { get; private set; }
	}

	/// <summary>
	/// The bar at the bottom of a wizard: a row of link buttons (help, about, support, ...) at
	/// the left, each shown by its Show* flag. The owner adds its own buttons at the right.
	/// </summary>
	public class BottomPanel : Panel
	{
		private readonly FlowLayoutPanel bar;
		private readonly Button buttonHelp;
		private readonly Button buttonCollectionHelp;
		private readonly Button buttonAbout;
		private readonly Button buttonSupport;
		private readonly Button buttonHome;
		private readonly Button buttonLogo;
		private readonly Button buttonActivate;
		private const string SupportMail = "support@vendor.example";

		private int additionalLeftIndent;
		private bool showActivateButton;
		private bool neverShowActivateButton;
		private bool autoCheckThreatInfo;
		private AdxThreadInfoProperties threadInfoProperties;

		public event HelpLinkNeededEventHandler AdxHelpLinkNeeded;

		/// <summary>
		/// Help, About and Support start visible; Collection help, Home, Home page and Activate
		/// start hidden and are switched on through their Show* properties.
		/// </summary>
		public BottomPanel()
		{
			PanelType = PanelType.Flat;

			bar = new FlowLayoutPanel();
			// Docked left and sized to its buttons, so the bar takes only the width it needs and
			// leaves the rest of the panel to the owner's buttons; WrapContents false keeps the
			// links on one row.
			bar.Dock = DockStyle.Left;
			bar.AutoSize = true;
			bar.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			bar.WrapContents = false;
			bar.BackColor = Color.Transparent;
			bar.Padding = new Padding(8, 14, 0, 0);

			// Buttons appear in the bar in the order they are added here; Home and Home page share
			// one handler and open the same page.
			buttonHelp = addButton("Help", onButtonHelp_Click);
			buttonCollectionHelp = addButton("Collection help", onButtonCollectionHelp_Click);
			buttonAbout = addButton("About", onButtonAbout_Click);
			buttonSupport = addButton("Support", onButtonSupport_Click);
			buttonHome = addButton("Home", onButtonHome_Click);
			buttonLogo = addButton("Home page", onButtonHome_Click);
			buttonActivate = addButton("Activate", onButtonActivate_Click);

			buttonCollectionHelp.Visible = false;
			buttonHome.Visible = false;
			buttonLogo.Visible = false;
			buttonActivate.Visible = false;

			Controls.Add(bar);
		}

		#region Properties

		public int AdditionalLeftIndent
		{
			get { return additionalLeftIndent; }
			// Only the left padding changes, to 8 px plus the extra indent (12 gives 20 px); the
			// top padding of 14 px is kept.
			set
			{
				additionalLeftIndent = value;
				bar.Padding = new Padding(8 + value, bar.Padding.Top, 0, 0);
			}
		}

		/// <summary>
		/// Hides or shows the whole row of links at once, whatever the single Show* flags say.
		/// </summary>
		public bool ShowBarMenu
		{
			get { return bar.Visible; }
			set { bar.Visible = value; }
		}

		public bool ShowHelpButton
		{
			get { return buttonHelp.Visible; }
			set { buttonHelp.Visible = value; }
		}

		public bool ShowCollectionHelp
		{
			get { return buttonCollectionHelp.Visible; }
			set { buttonCollectionHelp.Visible = value; }
		}

		public bool ShowAboutButton
		{
			get { return buttonAbout.Visible; }
			set { buttonAbout.Visible = value; }
		}

		public bool ShowSupportButton
		{
			get { return buttonSupport.Visible; }
			set { buttonSupport.Visible = value; }
		}

		public bool ShowHomeButton
		{
			get { return buttonHome.Visible; }
			set { buttonHome.Visible = value; }
		}

		public bool ShowLogoButton
		{
			get { return buttonLogo.Visible; }
			set { buttonLogo.Visible = value; }
		}

		/// <summary>
		/// Notices are not kept by this panel; the flag has nothing to show.
		/// </summary>
		public bool ShowNoticeButton { get; set; }

		/// <summary>
		/// The add-ins using this panel have no options dialog; the flag has nothing to show.
		/// </summary>
		public bool ShowOptionsButton { get; set; }

		/// <summary>
		/// Forces the Activate button on without reading the licence, unless
		/// NeverShowActivateButton is set.
		/// </summary>
		public bool ShowActivateButton
		{
			get { return showActivateButton; }
			set
			{
				showActivateButton = value;
				updateActivateButton();
			}
		}

		/// <summary>
		/// Wins over every other flag: while it is true the Activate button stays hidden.
		/// </summary>
		public bool NeverShowActivateButton
		{
			get { return neverShowActivateButton; }
			set
			{
				neverShowActivateButton = value;
				updateActivateButton();
			}
		}

		/// <summary>
		/// With this flag the panel reads the licence state itself and shows the Activate
		/// button while the add-in is not activated.
		/// </summary>
		public bool AutoCheckThreatInfo
		{
			get { return autoCheckThreatInfo; }
			set
			{
				autoCheckThreatInfo = value;
				updateActivateButton();
			}
		}

		/// <summary>
		/// Setting this, even to null, reruns the Activate check; About, Activate, Home and Support
		/// read their texts and objects from it.
		/// </summary>
		public AdxThreadInfoProperties ThreadInfoProperties
		{
			get { return threadInfoProperties; }
			set
			{
				threadInfoProperties = value;
				updateActivateButton();
			}
		}

		#endregion

		/// <summary>
		/// Does what F1 does: asks the owner for the help link of the current place and opens it.
		/// </summary>
		public void RaiseF1Click()
		{
			openHelpLink(HelpActionSource.F1Key);
		}

		private Button addButton(string text, EventHandler click)
		{
			Button button = new Button();
			button.ButtonType = ButtonType.Link;
			button.AutoSize = true;
			button.Text = text;
			button.Click += click;
			bar.Controls.Add(button);
			return button;
		}

		private void updateActivateButton()
		{
			bool show = showActivateButton;
			// A loader is created only when nothing else has already decided: the button is not
			// forced on, auto-checking is asked for and properties are present.
			if (!show && autoCheckThreatInfo && threadInfoProperties != null)
			{
				CRWThreadClass loader = createLoader();
				try
				{
					// The button is shown unless both Property3 and Property4 of the loader are
					// true.
					show = !(loader.Property3 && loader.Property4);
				}
				finally
				{
					// The loader is released even when reading it throws, so each check leaves no
					// loader behind.
					releaseLoader(loader);
				}
			}
			// The Never flag is applied last, so it overrides both the forced and the auto-checked
			// result.
			buttonActivate.Visible = show && !neverShowActivateButton;
		}

		/// <summary>
		/// The add-in's licence object, started with its key.
		/// </summary>
		private CRWThreadClass createLoader()
		{
			// LoaderType must create a CRWThreadClass or the cast throws; Method1 gets the
			// ProductProtKey and ProductKeyPrefix strings before any property is read.
			CRWThreadClass loader = (CRWThreadClass)Activator.CreateInstance(threadInfoProperties.LoaderType);
			loader.Method1(threadInfoProperties.Strings.GetString("ProductProtKey"), threadInfoProperties.Strings.GetString("ProductKeyPrefix"));
			return loader;
		}

		private static void releaseLoader(CRWThreadClass loader)
		{
			// Method3 is called first and the COM object is released after it; every caller does
			// this in a finally block.
			loader.Method3();
			adxUtils.ReleaseComObject(loader);
		}

		private string getString(string name)
		{
			// Returns null without properties, so Home then opens nothing and Support mails with
			// an empty subject.
			return (threadInfoProperties == null) ? null : threadInfoProperties.Strings.GetString(name);
		}

		private void openHelpLink(HelpActionSource source)
		{
			// With several handlers, each one sees the same args, so the Link set last is the one
			// opened; with no handler Link stays null and nothing opens.
			HelpLinkNeededEventArgs args = new HelpLinkNeededEventArgs(source);
			if (AdxHelpLinkNeeded != null)
				AdxHelpLinkNeeded(this, args);
			openLink(args.Link);
		}

		private static void openLink(string link)
		{
			if (string.IsNullOrEmpty(link))
				return;
			try
			{
				// Process.Start hands the link to the shell, which opens a web address in the
				// browser and a mailto link in the mail program.
				Process.Start(link);
			}
			catch
			{
				// No browser or mail program: the link is not opened.
			}
		}

		#region Event handlers

		private void onButtonHelp_Click(object sender, EventArgs e)
		{
			openHelpLink(HelpActionSource.AdxHelpButton);
		}

		private void onButtonCollectionHelp_Click(object sender, EventArgs e)
		{
			openHelpLink(HelpActionSource.CollectionHelpButton);
		}

		private void onButtonAbout_Click(object sender, EventArgs e)
		{
			if (threadInfoProperties == null)
				return;

			// The loader has to live until the dialog closes, because the about form gets it
			// through RegistratorInfo; the finally block releases it after ShowDialog returns or
			// throws.
			CRWThreadClass loader = createLoader();
			try
			{
				// The version shown is that of ThreadInfoProperties.Assembly, not of this
				// control's assembly.
				RegistratorInfo info = new RegistratorInfo(getString("ProductName"), SupportMail, getString("ProductHomePage"),
					getString("ProductBuyPage"), threadInfoProperties.Assembly.GetName().Version.ToString(), null, loader);
				Form owner = FindForm();
				// An owner is passed only when the panel sits on a form; otherwise the form is
				// made without one. The using block disposes it after the modal dialog returns.
				using (aboutForm form = (owner != null) ? new aboutForm(info, owner) : new aboutForm(info))
				{
					form.Icon = threadInfoProperties.Icon;
					form.ShowDialog(owner);
				}
			}
			finally
			{
				releaseLoader(loader);
			}
		}

		private void onButtonSupport_Click(object sender, EventArgs e)
		{
			// The product name is escaped so that spaces or an ampersand in it stay within the
			// subject; a null name gives an empty subject.
			openLink("mailto:" + SupportMail + "?subject=" + Uri.EscapeDataString(getString("ProductName") ?? string.Empty));
		}

		private void onButtonHome_Click(object sender, EventArgs e)
		{
			openLink(getString("ProductHomePage"));
		}

		private void onButtonActivate_Click(object sender, EventArgs e)
		{
			if (threadInfoProperties == null)
				return;
			new AdxThreadInfoCheck(false).Execute(threadInfoProperties, AdxThreadInfoCheck.DialogueMode.CanActivateIfCollection, DisplayModeParameters.Instance, true);
			// Runs after the dialogue closes, so the button's visibility reflects whatever the
			// dialogue changed in the licence state.
			updateActivateButton();
		}

		#endregion
	}
}
