/*
 * First step of the combine-rows wizard, where the user picks the table range and the backup
 * option. After the tab is attached to a parent, a deferred callback loads the wizard's stored
 * backup options into the checkbox and enables range selection. Validate does the reverse: it
 * writes the checkbox state back to the options, hands the range controller to the action process
 * and checks the data range. Every Excel range this class fetches is released in a finally block.
 */
using ObroVik.AddIns.XLCombineRows.Localization;
using System;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.Templates.CustomControls;
using ObroVik.AddIns.Templates;

namespace ObroVik.AddIns.XLCombineRows
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public class SelectTableTab : CustomTab
	{
		private crwWizard owner;

		/// <summary>
		/// Makes sure the stored options are loaded into the checkbox only on the first deferred
		/// callback, so later re-parenting keeps what the user has edited.
		/// </summary>
		bool initialized;

		private System.ComponentModel.IContainer components;
		private ObroVik.AddIns.Templates.CustomControls.WizardStepControl wizardStepControl;
		private ObroVik.AddIns.AdxControls.Label labelSelectDataRange;
		private ObroVik.AddIns.AdxControls.Label labelTip;
		internal ObroVik.AddIns.AdxControls.CheckBoxBackup checkBoxBackup;
		private ObroVik.AddIns.AdxControls.Panel panelTip;
		private System.Windows.Forms.PictureBox pictureTip;
		public ObroVik.AddIns.AdxControls.TextBox textBoxRange;

		public SelectTableTab(crwWizard wizard)
			: base(true, 1, Consts.WizardStepsCount)
		{
			this.owner = wizard;
			this.ID = 1;

			this.InitializeComponent();

			// Automatic workbook backup is offered only when both the add-in manager and the
			// global auto-backup settings allow it.
			checkBoxBackup.EnableWorkbookAutoBackup = AddinManager.IsAutoBackupEnabled && ObroVik.AddIns.Common.AutoBackup.Settings.Enabled;

			pictureTip.Image = ObroVik.AddIns.Common.DPIImages.TipSmallBlue;
			wizardStepControl.CaptionSuperToolTipImageSprite = AddinDPISprites.Combine_rows_step_1;

			applyLanguage();
			initialized = false;
		}

		private void applyLanguage()
		{
			checkBoxBackup.Text = ObroVik.AddIns.Templates.Localization.ui.CheckBoxBackup;
			labelSelectDataRange.Text = ObroVik.AddIns.XLCombineRows.Localization.ui.lblSelectDataRange;
			labelTip.Text = ObroVik.AddIns.XLCombineRows.Localization.ui.AutoSelectTableTipLabel;
			wizardStepControl.CaptionText = ObroVik.AddIns.XLCombineRows.Localization.ui.txtSelectTableTab;
		}

		/// <summary>
		/// The handler is also called directly, so a tab that already has a parent still gets its
		/// setup; the handler ignores its sender and args, so passing nulls is fine.
		/// </summary>
		internal override void Initialize()
		{
			this.ParentChanged += OnParentChanged;
			this.OnParentChanged(null, null);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
		}

		internal override bool Validate()
		{
			// The options are saved before any check, so the backup choice is kept even when
			// validation returns false.
			this.setBackupOptions();

			Excel.Range dataRange = null;

			try
			{
				// The source item is assigned before the empty-range check, so the action process
				// refers to this controller even when validation fails.
				this.owner.ActionProcess.SourceItem = owner.selectRangeControllerItem;

				if (owner.selectRangeControllerItem.IsEmptyRange())
				{
					return false;
				}

				owner.selectRangeControllerItem.SelectedRange.Select(false);
				dataRange = owner.selectRangeControllerItem.GetDataRange();

				return owner.ActionProcess.ValidateSourceRange(dataRange, true, false);
			}
			finally
			{
				// Runs on every exit path, including exceptions; on the early return for an empty
				// range, dataRange is still null and nothing is released.
				if (dataRange != null) ObroVik.AddIns.Common.adxUtils.ReleaseComObject(dataRange);
				dataRange = null;
			}
		}

		private void OnParentChanged(object sender, EventArgs e)
		{
			if (this.Parent == null)
			{
				return;
			}

			// The work is posted to the owner's dispatcher rather than run inline; the selection
			// manager is enabled on every posted callback, not only the first.
			this.owner.AsyncDispatcher.PostCallback("SelectTableTab.OnParentChanged", new ElsaVia.AsyncHandler(param =>
			{
				if (!initialized)
				{
					this.OnSelectedChange();
				}
				initialized = true;

				this.owner.SelectionManager.Enabled = true;
			}), null, 20);
		}

		internal void UpdateTipState()
		{
			Excel.Range range = null;
			try
			{
				range = owner.selectRangeControllerItem.GetRange();
				// The tip is shown only for a single-cell range; a null range hides it.
				panelTip.Visible = (range != null && adxRangeUtils.IsSingleCellRange(range));
			}
			finally
			{
				if (range != null) ObroVik.AddIns.Common.adxUtils.ReleaseComObject(range);
				range = null;
			}
		}

		internal void OnSelectedChange()
		{
			this.checkBoxBackup.Checked = this.owner.Options.BackupChecked;
			this.checkBoxBackup.Action = this.owner.Options.BackupAction;
		}

		private void setBackupOptions()
		{
			this.owner.Options.BackupChecked = this.checkBoxBackup.Checked;
			this.owner.Options.BackupAction = this.checkBoxBackup.Action;
		}

		/// <summary>
		/// Each change in the checkbox settings is copied into the wizard options right away.
		/// </summary>
		private void onCheckBoxBackup_SettingsChanged(object sender, EventArgs e)
		{
			setBackupOptions();
		}

		#region Designer generated code

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The Text values set here are replaced by applyLanguage, which the constructor calls
		/// after this method.
		/// </summary>
		private void InitializeComponent()
		{
			this.panelTip = new ObroVik.AddIns.AdxControls.Panel();
			this.labelTip = new ObroVik.AddIns.AdxControls.Label();
			this.pictureTip = new System.Windows.Forms.PictureBox();
			this.checkBoxBackup = new ObroVik.AddIns.AdxControls.CheckBoxBackup();
			this.textBoxRange = new ObroVik.AddIns.AdxControls.TextBox();
			this.labelSelectDataRange = new ObroVik.AddIns.AdxControls.Label();
			this.wizardStepControl = new ObroVik.AddIns.Templates.CustomControls.WizardStepControl();
			this.panelTip.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureTip)).BeginInit();
			this.SuspendLayout();
			// 
			// panelTip
			// 
			this.panelTip.Controls.Add(this.labelTip);
			this.panelTip.Controls.Add(this.pictureTip);
			this.panelTip.Location = new System.Drawing.Point(109, 257);
			this.panelTip.Name = "panelTip";
			this.panelTip.PanelType = ObroVik.AddIns.AdxControls.PanelType.Flat;
			this.panelTip.Size = new System.Drawing.Size(350, 60);
			this.panelTip.TabIndex = 12;
			this.panelTip.Text = null;
			this.panelTip.Visible = false;
			// 
			// labelTip
			// 
			this.labelTip.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.labelTip.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelTip.LabelType = ObroVik.AddIns.AdxControls.LabelType.Normal;
			this.labelTip.Location = new System.Drawing.Point(20, 0);
			this.labelTip.Name = "labelTip";
			this.labelTip.Size = new System.Drawing.Size(330, 60);
			this.labelTip.TabIndex = 4;
			this.labelTip.Text = "<b>TIP.</b> Before the next start of the Combine Rows Wizard, just select a cell " +
				"within your main table,";
			this.labelTip.Visible = true;
			// 
			// pictureTip
			// 
			this.pictureTip.BackColor = System.Drawing.Color.Transparent;
			this.pictureTip.Dock = System.Windows.Forms.DockStyle.Left;
			this.pictureTip.Location = new System.Drawing.Point(0, 0);
			this.pictureTip.Name = "pictureTip";
			this.pictureTip.Size = new System.Drawing.Size(20, 60);
			this.pictureTip.TabIndex = 0;
			this.pictureTip.TabStop = false;
			this.pictureTip.Visible = true;
			// 
			// checkBoxBackup
			// 
			this.checkBoxBackup.AutoSize = true;
			this.checkBoxBackup.Location = new System.Drawing.Point(126, 220);
			this.checkBoxBackup.Name = "checkBoxCreateBackup";
			this.checkBoxBackup.Size = new System.Drawing.Size(226, 19);
			this.checkBoxBackup.TabIndex = 1;
			this.checkBoxBackup.Text = "Create a backup copy of the worksheet";
			this.checkBoxBackup.SettingsChanged += new System.EventHandler(this.onCheckBoxBackup_SettingsChanged);
			// 
			// textBoxRange
			// 
			this.textBoxRange.AllowOnlyNumbers = false;
			this.textBoxRange.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxRange.AutoResetErrorMode = true;
			this.textBoxRange.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.None;
			this.textBoxRange.Location = new System.Drawing.Point(127, 182);
			this.textBoxRange.MaxLength = 32767;
			this.textBoxRange.Multiline = false;
			this.textBoxRange.Name = "textBoxRange";
			this.textBoxRange.NullValue = null;
			this.textBoxRange.PasswordChar = '\0';
			this.textBoxRange.Placeholder = null;
			this.textBoxRange.ReadOnly = false;
			this.textBoxRange.ShowButtonsOnlyFocused = false;
			this.textBoxRange.Size = new System.Drawing.Size(320, 24);
			this.textBoxRange.TabIndex = 0;
			this.textBoxRange.UseDefaultStyle = true;
			// 
			// labelSelectDataRange
			// 
			this.labelSelectDataRange.AutoSize = true;
			this.labelSelectDataRange.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.labelSelectDataRange.LabelType = ObroVik.AddIns.AdxControls.LabelType.Normal;
			this.labelSelectDataRange.Location = new System.Drawing.Point(127, 156);
			this.labelSelectDataRange.Name = "labelSelectDataRange";
			this.labelSelectDataRange.Size = new System.Drawing.Size(90, 15);
			this.labelSelectDataRange.TabIndex = 9;
			this.labelSelectDataRange.Text = "Select your table:";
			// 
			// wizardStepControl
			// 
			this.wizardStepControl.CaptionSuperToolTipImage = global::ObroVik.AddIns.XLCombineRows.AddinImages.combine_rows_step_1;
			this.wizardStepControl.CaptionText = " ";
			this.wizardStepControl.CaptionToolTipVisible = true;
			this.wizardStepControl.Location = new System.Drawing.Point(18, 17);
			this.wizardStepControl.Name = "wizardStepControl";
			this.wizardStepControl.PanelType = ObroVik.AddIns.AdxControls.PanelType.Flat;
			this.wizardStepControl.Size = new System.Drawing.Size(538, 28);
			this.wizardStepControl.StepText = "";
			this.wizardStepControl.TabIndex = 2;
			this.wizardStepControl.Text = null;
			// 
			// SelectTableTab
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.panelTip);
			this.Controls.Add(this.checkBoxBackup);
			this.Controls.Add(this.textBoxRange);
			this.Controls.Add(this.labelSelectDataRange);
			this.Controls.Add(this.wizardStepControl);
			this.Name = "SelectTableTab";
			this.panelTip.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureTip)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion		
	}
}
