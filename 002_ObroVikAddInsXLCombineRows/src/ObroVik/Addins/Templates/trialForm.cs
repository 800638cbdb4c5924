/*
 * Builds a fixed dialog in code from a RegistratorInfo, read during InitializeComponent: it names
 * the product, Close returns Cancel, and the link passes the purchase address to Process.Start.
 */
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace ObroVik.AddIns.Templates
{
	/// <summary>
	/// Tells the user that the copy is not registered and the trial period has expired, with a
	/// link to the purchase page.
	/// </summary>
	public class trialForm : Form
	{
		private RegistratorInfo info;
		private Label labelMessage;
		private LinkLabel linkBuy;
		private Button buttonClose;

		public trialForm(RegistratorInfo info)
		{
			this.info = info;
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.labelMessage = new Label();
			this.linkBuy = new LinkLabel();
			this.buttonClose = new Button();
			this.SuspendLayout();
			// 
			// labelMessage
			// 
			this.labelMessage.Location = new Point(12, 12);
			this.labelMessage.Size = new Size(360, 48);
			this.labelMessage.Text = string.Format("The trial period of {0} has expired. Your copy is not registered.", info.ProductName);
			// 
			// linkBuy
			// 
			this.linkBuy.AutoSize = true;
			this.linkBuy.Location = new Point(12, 72);
			this.linkBuy.Text = "Buy now";
			this.linkBuy.LinkClicked += new LinkLabelLinkClickedEventHandler(this.onLinkBuy_LinkClicked);
			// 
			// buttonClose
			// 
			this.buttonClose.DialogResult = DialogResult.Cancel;
			this.buttonClose.Location = new Point(297, 96);
			this.buttonClose.Size = new Size(75, 23);
			this.buttonClose.Text = "Close";
			// 
			// trialForm
			// 
			this.AcceptButton = this.buttonClose;
			this.CancelButton = this.buttonClose;
			this.ClientSize = new Size(384, 131);
			this.Controls.Add(this.labelMessage);
			this.Controls.Add(this.linkBuy);
			this.Controls.Add(this.buttonClose);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = info.ProductName;
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void onLinkBuy_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			Process.Start(info.BuyPage);
		}
	}
}
