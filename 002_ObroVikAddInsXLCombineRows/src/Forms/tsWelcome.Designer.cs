namespace ObroVik.AddIns.XLCombineRows.Forms
{
	partial class tsWelcome
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// Disposes resources used by the form.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(tsWelcome));
			this.WelcomeMainPanel = new DevExpress.XtraEditors.PanelControl();
			this.lblVersion = new DevExpress.XtraEditors.LabelControl();
			this.WelcomeHomePageCaption = new DevExpress.XtraEditors.LabelControl();
			this.WelcomeVersionCaption = new DevExpress.XtraEditors.LabelControl();
			this.WelcomeSupportPageCaption = new DevExpress.XtraEditors.LabelControl();
			this.WelcomeCopyrightLabel = new DevExpress.XtraEditors.LabelControl();
			this.lblSupportPage = new System.Windows.Forms.LinkLabel();
			this.lblHomePage = new System.Windows.Forms.LinkLabel();
			this.WelcomeAddinInfoLabel = new DevExpress.XtraEditors.LabelControl();
			this.pnlTrialInfo = new DevExpress.XtraEditors.PanelControl();
			this.WelcomeClickNextButtonLabel = new DevExpress.XtraEditors.LabelControl();
			this.WelcomeTrialInfoLabel = new DevExpress.XtraEditors.LabelControl();
			this.WelcomeEnterCodeButton = new DevExpress.XtraEditors.SimpleButton();
			this.WelcomeBuyNowButton = new DevExpress.XtraEditors.SimpleButton();
			this.pnlRegistrationInfo = new DevExpress.XtraEditors.PanelControl();
			this.lblRegInfo4 = new DevExpress.XtraEditors.LabelControl();
			this.WelcomeLicenseNoCaption = new DevExpress.XtraEditors.LabelControl();
			this.lblRegInfo2 = new DevExpress.XtraEditors.LabelControl();
			this.WelcomeLicensedToCaption = new DevExpress.XtraEditors.LabelControl();
			this.WelcomeTitlePanel = new System.Windows.Forms.Panel();
			this.WelcomeTitleImage = new System.Windows.Forms.PictureBox();
			this.WelcomeTitleLabel = new DevExpress.XtraEditors.LabelControl();
			((System.ComponentModel.ISupportInitialize)(this.WelcomeMainPanel)).BeginInit();
			this.WelcomeMainPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pnlTrialInfo)).BeginInit();
			this.pnlTrialInfo.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pnlRegistrationInfo)).BeginInit();
			this.pnlRegistrationInfo.SuspendLayout();
			this.WelcomeTitlePanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.WelcomeTitleImage)).BeginInit();
			this.SuspendLayout();
			// 
			// WelcomeMainPanel
			// 
			this.WelcomeMainPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.WelcomeMainPanel.Controls.Add(this.lblVersion);
			this.WelcomeMainPanel.Controls.Add(this.WelcomeHomePageCaption);
			this.WelcomeMainPanel.Controls.Add(this.WelcomeVersionCaption);
			this.WelcomeMainPanel.Controls.Add(this.WelcomeSupportPageCaption);
			this.WelcomeMainPanel.Controls.Add(this.WelcomeCopyrightLabel);
			this.WelcomeMainPanel.Controls.Add(this.lblSupportPage);
			this.WelcomeMainPanel.Controls.Add(this.lblHomePage);
			this.WelcomeMainPanel.Controls.Add(this.WelcomeAddinInfoLabel);
			this.WelcomeMainPanel.Controls.Add(this.pnlTrialInfo);
			this.WelcomeMainPanel.Controls.Add(this.pnlRegistrationInfo);
			this.WelcomeMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.WelcomeMainPanel.Location = new System.Drawing.Point(0, 60);
			this.WelcomeMainPanel.Name = "WelcomeMainPanel";
			this.WelcomeMainPanel.Size = new System.Drawing.Size(427, 307);
			this.WelcomeMainPanel.TabIndex = 1;
			// 
			// lblVersion
			// 
			this.lblVersion.Location = new System.Drawing.Point(80, 281);
			this.lblVersion.Name = "lblVersion";
			this.lblVersion.Size = new System.Drawing.Size(16, 13);
			this.lblVersion.TabIndex = 8;
			this.lblVersion.Text = "3.0";
			// 
			// WelcomeHomePageCaption
			// 
			this.WelcomeHomePageCaption.Location = new System.Drawing.Point(16, 246);
			this.WelcomeHomePageCaption.Name = "WelcomeHomePageCaption";
			this.WelcomeHomePageCaption.Size = new System.Drawing.Size(55, 13);
			this.WelcomeHomePageCaption.TabIndex = 7;
			this.WelcomeHomePageCaption.Text = "Homepage:";
			// 
			// WelcomeVersionCaption
			// 
			this.WelcomeVersionCaption.Location = new System.Drawing.Point(16, 281);
			this.WelcomeVersionCaption.Name = "WelcomeVersionCaption";
			this.WelcomeVersionCaption.Size = new System.Drawing.Size(39, 13);
			this.WelcomeVersionCaption.TabIndex = 6;
			this.WelcomeVersionCaption.Text = "Version:";
			// 
			// WelcomeSupportPageCaption
			// 
			this.WelcomeSupportPageCaption.Location = new System.Drawing.Point(16, 263);
			this.WelcomeSupportPageCaption.Name = "WelcomeSupportPageCaption";
			this.WelcomeSupportPageCaption.Size = new System.Drawing.Size(42, 13);
			this.WelcomeSupportPageCaption.TabIndex = 5;
			this.WelcomeSupportPageCaption.Text = "Support:";
			// 
			// WelcomeCopyrightLabel
			// 
			this.WelcomeCopyrightLabel.Location = new System.Drawing.Point(16, 229);
			this.WelcomeCopyrightLabel.Name = "WelcomeCopyrightLabel";
			this.WelcomeCopyrightLabel.Size = new System.Drawing.Size(210, 13);
			this.WelcomeCopyrightLabel.TabIndex = 4;
			this.WelcomeCopyrightLabel.Text = "Copyright © 2002 - {0} Add-in Express Ltd.";
			// 
			// lblSupportPage
			// 
			this.lblSupportPage.AutoSize = true;
			this.lblSupportPage.BackColor = System.Drawing.Color.Transparent;
			this.lblSupportPage.Location = new System.Drawing.Point(77, 263);
			this.lblSupportPage.Name = "lblSupportPage";
			this.lblSupportPage.Size = new System.Drawing.Size(172, 13);
			this.lblSupportPage.TabIndex = 3;
			this.lblSupportPage.TabStop = true;
			this.lblSupportPage.Text = "http://www.ixnenex.com/support/";
			this.lblSupportPage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblHomePage_LinkClicked);
			// 
			// lblHomePage
			// 
			this.lblHomePage.AutoSize = true;
			this.lblHomePage.BackColor = System.Drawing.Color.Transparent;
			this.lblHomePage.Location = new System.Drawing.Point(77, 246);
			this.lblHomePage.Name = "lblHomePage";
			this.lblHomePage.Size = new System.Drawing.Size(127, 13);
			this.lblHomePage.TabIndex = 2;
			this.lblHomePage.TabStop = true;
			this.lblHomePage.Text = "http://www.ixnenex.com";
			this.lblHomePage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblHomePage_LinkClicked);
			// 
			// WelcomeAddinInfoLabel
			// 
			this.WelcomeAddinInfoLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.WelcomeAddinInfoLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
			this.WelcomeAddinInfoLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.WelcomeAddinInfoLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.WelcomeAddinInfoLabel.Location = new System.Drawing.Point(16, 9);
			this.WelcomeAddinInfoLabel.Name = "WelcomeAddinInfoLabel";
			this.WelcomeAddinInfoLabel.Size = new System.Drawing.Size(396, 120);
			this.WelcomeAddinInfoLabel.TabIndex = 1;
			this.WelcomeAddinInfoLabel.Text = resources.GetString("WelcomeAddinInfoLabel.Text");
			// 
			// pnlTrialInfo
			// 
			this.pnlTrialInfo.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.pnlTrialInfo.Controls.Add(this.WelcomeClickNextButtonLabel);
			this.pnlTrialInfo.Controls.Add(this.WelcomeTrialInfoLabel);
			this.pnlTrialInfo.Controls.Add(this.WelcomeEnterCodeButton);
			this.pnlTrialInfo.Controls.Add(this.WelcomeBuyNowButton);
			this.pnlTrialInfo.Location = new System.Drawing.Point(0, 132);
			this.pnlTrialInfo.Name = "pnlTrialInfo";
			this.pnlTrialInfo.Size = new System.Drawing.Size(319, 90);
			this.pnlTrialInfo.TabIndex = 10;
			this.pnlTrialInfo.Visible = false;
			// 
			// WelcomeClickNextButtonLabel
			// 
			this.WelcomeClickNextButtonLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.WelcomeClickNextButtonLabel.Location = new System.Drawing.Point(16, 38);
			this.WelcomeClickNextButtonLabel.Name = "WelcomeClickNextButtonLabel";
			this.WelcomeClickNextButtonLabel.Size = new System.Drawing.Size(193, 13);
			this.WelcomeClickNextButtonLabel.TabIndex = 3;
			this.WelcomeClickNextButtonLabel.Text = "Click on the \"Next\" button to start";
			// 
			// WelcomeTrialInfoLabel
			// 
			this.WelcomeTrialInfoLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 10F);
			this.WelcomeTrialInfoLabel.Location = new System.Drawing.Point(16, 17);
			this.WelcomeTrialInfoLabel.Name = "WelcomeTrialInfoLabel";
			this.WelcomeTrialInfoLabel.Size = new System.Drawing.Size(228, 16);
			this.WelcomeTrialInfoLabel.TabIndex = 2;
			this.WelcomeTrialInfoLabel.Text = "Fully Functional trial version: X days left";
			// 
			// WelcomeEnterCodeButton
			// 
			this.WelcomeEnterCodeButton.Location = new System.Drawing.Point(165, 62);
			this.WelcomeEnterCodeButton.Name = "WelcomeEnterCodeButton";
			this.WelcomeEnterCodeButton.Size = new System.Drawing.Size(120, 25);
			this.WelcomeEnterCodeButton.TabIndex = 1;
			this.WelcomeEnterCodeButton.Text = "Acti&vate the add-in...";
			this.WelcomeEnterCodeButton.Click += new System.EventHandler(this.btnEnterCode_Click);
			// 
			// WelcomeBuyNowButton
			// 
			this.WelcomeBuyNowButton.Location = new System.Drawing.Point(16, 62);
			this.WelcomeBuyNowButton.Name = "WelcomeBuyNowButton";
			this.WelcomeBuyNowButton.Size = new System.Drawing.Size(120, 25);
			this.WelcomeBuyNowButton.TabIndex = 0;
			this.WelcomeBuyNowButton.Text = "&Buy now";
			this.WelcomeBuyNowButton.Click += new System.EventHandler(this.btnBuyNow_Click);
			// 
			// pnlRegistrationInfo
			// 
			this.pnlRegistrationInfo.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.pnlRegistrationInfo.Controls.Add(this.lblRegInfo4);
			this.pnlRegistrationInfo.Controls.Add(this.WelcomeLicenseNoCaption);
			this.pnlRegistrationInfo.Controls.Add(this.lblRegInfo2);
			this.pnlRegistrationInfo.Controls.Add(this.WelcomeLicensedToCaption);
			this.pnlRegistrationInfo.Location = new System.Drawing.Point(0, 132);
			this.pnlRegistrationInfo.Name = "pnlRegistrationInfo";
			this.pnlRegistrationInfo.Size = new System.Drawing.Size(319, 90);
			this.pnlRegistrationInfo.TabIndex = 9;
			this.pnlRegistrationInfo.Visible = false;
			// 
			// lblRegInfo4
			// 
			this.lblRegInfo4.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblRegInfo4.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblRegInfo4.Location = new System.Drawing.Point(16, 66);
			this.lblRegInfo4.Name = "lblRegInfo4";
			this.lblRegInfo4.Size = new System.Drawing.Size(91, 13);
			this.lblRegInfo4.TabIndex = 3;
			this.lblRegInfo4.Text = "0000000000000";
			// 
			// WelcomeLicenseNoCaption
			// 
			this.WelcomeLicenseNoCaption.Location = new System.Drawing.Point(16, 50);
			this.WelcomeLicenseNoCaption.Name = "WelcomeLicenseNoCaption";
			this.WelcomeLicenseNoCaption.Size = new System.Drawing.Size(50, 13);
			this.WelcomeLicenseNoCaption.TabIndex = 2;
			this.WelcomeLicenseNoCaption.Text = "License #:";
			// 
			// lblRegInfo2
			// 
			this.lblRegInfo2.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblRegInfo2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblRegInfo2.Location = new System.Drawing.Point(16, 26);
			this.lblRegInfo2.Name = "lblRegInfo2";
			this.lblRegInfo2.Size = new System.Drawing.Size(84, 13);
			this.lblRegInfo2.TabIndex = 1;
			this.lblRegInfo2.Text = "UNREGISTERED";
			// 
			// WelcomeLicensedToCaption
			// 
			this.WelcomeLicensedToCaption.Location = new System.Drawing.Point(16, 10);
			this.WelcomeLicensedToCaption.Name = "WelcomeLicensedToCaption";
			this.WelcomeLicensedToCaption.Size = new System.Drawing.Size(127, 13);
			this.WelcomeLicensedToCaption.TabIndex = 0;
			this.WelcomeLicensedToCaption.Text = "This product is licensed to:";
			// 
			// WelcomeTitlePanel
			// 
			this.WelcomeTitlePanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("WelcomeTitlePanel.BackgroundImage")));
			this.WelcomeTitlePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.WelcomeTitlePanel.Controls.Add(this.WelcomeTitleImage);
			this.WelcomeTitlePanel.Controls.Add(this.WelcomeTitleLabel);
			this.WelcomeTitlePanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.WelcomeTitlePanel.Location = new System.Drawing.Point(0, 0);
			this.WelcomeTitlePanel.Name = "WelcomeTitlePanel";
			this.WelcomeTitlePanel.Size = new System.Drawing.Size(427, 60);
			this.WelcomeTitlePanel.TabIndex = 7;
			// 
			// WelcomeTitleImage
			// 
			this.WelcomeTitleImage.BackColor = System.Drawing.Color.Transparent;
			this.WelcomeTitleImage.Dock = System.Windows.Forms.DockStyle.Right;
			this.WelcomeTitleImage.Location = new System.Drawing.Point(367, 0);
			this.WelcomeTitleImage.Margin = new System.Windows.Forms.Padding(0);
			this.WelcomeTitleImage.Name = "WelcomeTitleImage";
			this.WelcomeTitleImage.Padding = new System.Windows.Forms.Padding(15, 0, 15, 0);
			this.WelcomeTitleImage.Size = new System.Drawing.Size(60, 60);
			this.WelcomeTitleImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.WelcomeTitleImage.TabIndex = 4;
			this.WelcomeTitleImage.TabStop = false;
			// 
			// WelcomeTitleLabel
			// 
			this.WelcomeTitleLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.WelcomeTitleLabel.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.WelcomeTitleLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 12F);
			this.WelcomeTitleLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
			this.WelcomeTitleLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.WelcomeTitleLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.WelcomeTitleLabel.Location = new System.Drawing.Point(0, 0);
			this.WelcomeTitleLabel.Name = "WelcomeTitleLabel";
			this.WelcomeTitleLabel.Padding = new System.Windows.Forms.Padding(15, 10, 0, 0);
			this.WelcomeTitleLabel.Size = new System.Drawing.Size(367, 60);
			this.WelcomeTitleLabel.TabIndex = 1;
			this.WelcomeTitleLabel.Text = "Combine Rows Wizard for Excel";
			// 
			// tsWelcome
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.WelcomeMainPanel);
			this.Controls.Add(this.WelcomeTitlePanel);
			this.Name = "tsWelcome";
			this.Size = new System.Drawing.Size(427, 367);
			((System.ComponentModel.ISupportInitialize)(this.WelcomeMainPanel)).EndInit();
			this.WelcomeMainPanel.ResumeLayout(false);
			this.WelcomeMainPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pnlTrialInfo)).EndInit();
			this.pnlTrialInfo.ResumeLayout(false);
			this.pnlTrialInfo.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pnlRegistrationInfo)).EndInit();
			this.pnlRegistrationInfo.ResumeLayout(false);
			this.pnlRegistrationInfo.PerformLayout();
			this.WelcomeTitlePanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.WelcomeTitleImage)).EndInit();
			this.ResumeLayout(false);
		}
		private DevExpress.XtraEditors.PanelControl WelcomeMainPanel;
		private System.Windows.Forms.Panel WelcomeTitlePanel;
		private System.Windows.Forms.PictureBox WelcomeTitleImage;
		private DevExpress.XtraEditors.LabelControl WelcomeTitleLabel;
		private DevExpress.XtraEditors.LabelControl lblVersion;
		private DevExpress.XtraEditors.LabelControl WelcomeHomePageCaption;
		private DevExpress.XtraEditors.LabelControl WelcomeVersionCaption;
		private DevExpress.XtraEditors.LabelControl WelcomeSupportPageCaption;
		private DevExpress.XtraEditors.LabelControl WelcomeCopyrightLabel;
		private System.Windows.Forms.LinkLabel lblSupportPage;
		private System.Windows.Forms.LinkLabel lblHomePage;
		private DevExpress.XtraEditors.LabelControl WelcomeAddinInfoLabel;
		private DevExpress.XtraEditors.PanelControl pnlTrialInfo;
		private DevExpress.XtraEditors.PanelControl pnlRegistrationInfo;
		private DevExpress.XtraEditors.LabelControl WelcomeLicenseNoCaption;
		private DevExpress.XtraEditors.LabelControl lblRegInfo4;
		private DevExpress.XtraEditors.LabelControl lblRegInfo2;
		private DevExpress.XtraEditors.LabelControl WelcomeLicensedToCaption;
		private DevExpress.XtraEditors.SimpleButton WelcomeBuyNowButton;
		private DevExpress.XtraEditors.SimpleButton WelcomeEnterCodeButton;
		private DevExpress.XtraEditors.LabelControl WelcomeClickNextButtonLabel;
		private DevExpress.XtraEditors.LabelControl WelcomeTrialInfoLabel;
	}
}
