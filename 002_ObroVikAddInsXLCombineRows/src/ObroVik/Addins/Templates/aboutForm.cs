/*
 * Builds a fixed dialog in code from a RegistratorInfo: InitializeComponent copies its product
 * name, version and licence state into labels, and each link passes the home or purchase address
 * to Process.Start.
 */
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace ObroVik.AddIns.Templates
{
	/// <summary>
	/// Shows the product name, its version and the licence state, with links to the home and
	/// purchase pages.
	/// </summary>
	public class aboutForm : Form
	{
		private RegistratorInfo info;
		private Label labelProduct;
		private Label labelVersion;
		private Label labelLicence;
		private LinkLabel linkHome;
		private LinkLabel linkBuy;
		private Button buttonOK;

		public aboutForm(RegistratorInfo info)
		{
			this.info = info;
			InitializeComponent();
		}

		/// <summary>
		/// The form opens centred over the given control.
		/// </summary>
		public aboutForm(RegistratorInfo info, Control centerInControl)
			: this(info)
		{
			Rectangle bounds = centerInControl.RectangleToScreen(centerInControl.ClientRectangle);
			// Manual is needed because InitializeComponent set CenterScreen, which would ignore
			// the Location below.
			this.StartPosition = FormStartPosition.Manual;
			// Centres by halving the size gap: a control at (100,50) of 800x600 and a 400x190 form
			// give (300,255).
			this.Location = new Point(bounds.Left + (bounds.Width - this.Width) / 2, bounds.Top + (bounds.Height - this.Height) / 2);
		}

		private void InitializeComponent()
		{
			this.labelProduct = new Label();
			this.labelVersion = new Label();
			this.labelLicence = new Label();
			this.linkHome = new LinkLabel();
			this.linkBuy = new LinkLabel();
			this.buttonOK = new Button();
			this.SuspendLayout();
			// 
			// labelProduct
			// 
			this.labelProduct.Font = new Font(this.Font, FontStyle.Bold);
			this.labelProduct.Location = new Point(12, 12);
			this.labelProduct.Size = new Size(360, 20);
			this.labelProduct.Text = info.ProductName;
			// 
			// labelVersion
			// 
			this.labelVersion.Location = new Point(12, 36);
			this.labelVersion.Size = new Size(360, 20);
			this.labelVersion.Text = "Version " + info.Version;
			// 
			// labelLicence
			// 
			this.labelLicence.Location = new Point(12, 60);
			this.labelLicence.Size = new Size(360, 20);
			this.labelLicence.Text = info.LicenceState;
			// 
			// linkHome
			// 
			this.linkHome.AutoSize = true;
			this.linkHome.Location = new Point(12, 88);
			this.linkHome.Text = "Home page";
			this.linkHome.LinkClicked += new LinkLabelLinkClickedEventHandler(this.onLinkHome_LinkClicked);
			// 
			// linkBuy
			// 
			this.linkBuy.AutoSize = true;
			this.linkBuy.Location = new Point(120, 88);
			this.linkBuy.Text = "Buy now";
			this.linkBuy.LinkClicked += new LinkLabelLinkClickedEventHandler(this.onLinkBuy_LinkClicked);
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = DialogResult.OK;
			this.buttonOK.Location = new Point(297, 116);
			this.buttonOK.Size = new Size(75, 23);
			this.buttonOK.Text = "OK";
			// 
			// aboutForm
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonOK;
			this.ClientSize = new Size(384, 151);
			this.Controls.Add(this.labelProduct);
			this.Controls.Add(this.labelVersion);
			this.Controls.Add(this.labelLicence);
			this.Controls.Add(this.linkHome);
			this.Controls.Add(this.linkBuy);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "About " + info.ProductName;
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void onLinkHome_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			Process.Start(info.HomePage);
		}

		private void onLinkBuy_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			Process.Start(info.BuyPage);
		}
	}
}
