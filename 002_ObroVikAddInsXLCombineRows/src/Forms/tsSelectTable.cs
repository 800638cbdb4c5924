/*
 * A wizard page that lets the user pick the source table in Excel and choose whether to back up
 * the worksheet. The constructor builds the controls, keeps the owning wizard, puts the wizard's
 * icon in the title bar and applies the current skin. OnSelectedChange reads the owner's state
 * into the page: it copies the backup option to the checkbox and, if no range is stored yet,
 * expands the current Excel selection and stores it on the owner. It then selects that range in
 * Excel and shows its address. Toggling the checkbox writes the value back to the owner's options.
 */
namespace ObroVik.AddIns.XLCombineRows.Forms
{
    using ObroVik.AddIns.Common.XL;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class tsSelectTable : DevExpress.XtraEditors.XtraUserControl
    {
        private IContainer components;
        private System.Windows.Forms.Panel SelectTableTitlePanel;
        private DevExpress.XtraEditors.PanelControl SelectTableMainPanel;
        private DevExpress.XtraEditors.LabelControl SelectTableTitleLabel;
        private PictureBox SelectTableTitleImage;
        private DevExpress.XtraEditors.LabelControl lblSelectDataRange;
        private DevExpress.XtraEditors.ButtonEdit edSourceRange;
        private DevExpress.XtraEditors.PanelControl AutoSelectTableTipPanel;
        private DevExpress.XtraEditors.CheckEdit cbCreateBackupWorksheet;
        private DevExpress.XtraEditors.LabelControl AutoSelectTableTipLabel;
        private PictureBox AutoSelectTableTipImage;
        private crwWizard owner;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(tsSelectTable));
            DevExpress.Utils.SerializableAppearanceObject appearance = new DevExpress.Utils.SerializableAppearanceObject();
            this.SelectTableTitlePanel = new System.Windows.Forms.Panel();
            this.SelectTableTitleLabel = new DevExpress.XtraEditors.LabelControl();
            this.SelectTableTitleImage = new PictureBox();
            this.SelectTableMainPanel = new DevExpress.XtraEditors.PanelControl();
            this.cbCreateBackupWorksheet = new DevExpress.XtraEditors.CheckEdit();
            this.AutoSelectTableTipPanel = new DevExpress.XtraEditors.PanelControl();
            this.AutoSelectTableTipLabel = new DevExpress.XtraEditors.LabelControl();
            this.AutoSelectTableTipImage = new PictureBox();
            this.edSourceRange = new DevExpress.XtraEditors.ButtonEdit();
            this.lblSelectDataRange = new DevExpress.XtraEditors.LabelControl();
            this.SelectTableTitlePanel.SuspendLayout();
            ((ISupportInitialize) this.SelectTableTitleImage).BeginInit();
            ((ISupportInitialize) this.SelectTableMainPanel).BeginInit();
            this.SelectTableMainPanel.SuspendLayout();
            ((ISupportInitialize) this.cbCreateBackupWorksheet.Properties).BeginInit();
            ((ISupportInitialize) this.AutoSelectTableTipPanel).BeginInit();
            this.AutoSelectTableTipPanel.SuspendLayout();
            ((ISupportInitialize) this.AutoSelectTableTipImage).BeginInit();
            ((ISupportInitialize) this.edSourceRange.Properties).BeginInit();
            base.SuspendLayout();
            this.SelectTableTitlePanel.BackgroundImage = (System.Drawing.Image) resources.GetObject("SelectTableTitlePanel.BackgroundImage");
            this.SelectTableTitlePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.SelectTableTitlePanel.Controls.Add(this.SelectTableTitleLabel);
            this.SelectTableTitlePanel.Controls.Add(this.SelectTableTitleImage);
            this.SelectTableTitlePanel.Dock = DockStyle.Top;
            this.SelectTableTitlePanel.Location = new Point(0, 0);
            this.SelectTableTitlePanel.Name = "SelectTableTitlePanel";
            this.SelectTableTitlePanel.Size = new Size(0x1ab, 60);
            this.SelectTableTitlePanel.TabIndex = 8;
            this.SelectTableTitleLabel.Anchor = AnchorStyles.Top | (AnchorStyles.Left | AnchorStyles.Right);
            this.SelectTableTitleLabel.Appearance.BackColor = Color.Transparent;
            this.SelectTableTitleLabel.Appearance.Font = new Font("Tahoma", 12f);
            this.SelectTableTitleLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.SelectTableTitleLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.SelectTableTitleLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.SelectTableTitleLabel.Location = new Point(0, 0);
            this.SelectTableTitleLabel.Name = "SelectTableTitleLabel";
            this.SelectTableTitleLabel.Padding = new Padding(15, 10, 0, 0);
            this.SelectTableTitleLabel.Size = new Size(0x16f, 60);
            this.SelectTableTitleLabel.TabIndex = 1;
            this.SelectTableTitleLabel.Text = "Select a table";
            this.SelectTableTitleImage.BackColor = Color.Transparent;
            this.SelectTableTitleImage.Dock = DockStyle.Right;
            this.SelectTableTitleImage.Location = new Point(0x16f, 0);
            this.SelectTableTitleImage.Margin = new Padding(0);
            this.SelectTableTitleImage.Name = "SelectTableTitleImage";
            this.SelectTableTitleImage.Padding = new Padding(15, 0, 15, 0);
            this.SelectTableTitleImage.Size = new Size(60, 60);
            this.SelectTableTitleImage.SizeMode = PictureBoxSizeMode.CenterImage;
            this.SelectTableTitleImage.TabIndex = 4;
            this.SelectTableTitleImage.TabStop = false;
            this.SelectTableMainPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.SelectTableMainPanel.Controls.Add(this.cbCreateBackupWorksheet);
            this.SelectTableMainPanel.Controls.Add(this.AutoSelectTableTipPanel);
            this.SelectTableMainPanel.Controls.Add(this.edSourceRange);
            this.SelectTableMainPanel.Controls.Add(this.lblSelectDataRange);
            this.SelectTableMainPanel.Dock = DockStyle.Fill;
            this.SelectTableMainPanel.Location = new Point(0, 60);
            this.SelectTableMainPanel.Name = "SelectTableMainPanel";
            this.SelectTableMainPanel.Size = new Size(0x1ab, 0x133);
            this.SelectTableMainPanel.TabIndex = 9;
            this.cbCreateBackupWorksheet.Location = new Point(0x4e, 0x74);
            this.cbCreateBackupWorksheet.Name = "cbCreateBackupWorksheet";
            this.cbCreateBackupWorksheet.Properties.AutoWidth = true;
            this.cbCreateBackupWorksheet.Properties.Caption = "Create a backup copy of the worksheet";
            this.cbCreateBackupWorksheet.Size = new Size(210, 0x12);
            this.cbCreateBackupWorksheet.TabIndex = 10;
            this.cbCreateBackupWorksheet.CheckedChanged += new EventHandler(this.cbCreateBackupWorksheet_CheckedChanged);
            this.AutoSelectTableTipPanel.Appearance.BackColor = Color.Transparent;
            this.AutoSelectTableTipPanel.Appearance.Options.UseBackColor = true;
            this.AutoSelectTableTipPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.AutoSelectTableTipPanel.Controls.Add(this.AutoSelectTableTipLabel);
            this.AutoSelectTableTipPanel.Controls.Add(this.AutoSelectTableTipImage);
            this.AutoSelectTableTipPanel.Location = new Point(0x4e, 0x9c);
            this.AutoSelectTableTipPanel.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.AutoSelectTableTipPanel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.AutoSelectTableTipPanel.Name = "AutoSelectTableTipPanel";
            this.AutoSelectTableTipPanel.Size = new Size(270, 0x34);
            this.AutoSelectTableTipPanel.TabIndex = 7;
            this.AutoSelectTableTipPanel.Visible = false;
            this.AutoSelectTableTipLabel.AllowHtmlString = true;
            this.AutoSelectTableTipLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.AutoSelectTableTipLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.AutoSelectTableTipLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.AutoSelectTableTipLabel.Dock = DockStyle.Fill;
            this.AutoSelectTableTipLabel.Location = new Point(0x10, 0);
            this.AutoSelectTableTipLabel.Name = "AutoSelectTableTipLabel";
            this.AutoSelectTableTipLabel.Padding = new Padding(5, 0, 0, 0);
            this.AutoSelectTableTipLabel.Size = new Size(0xfe, 0x34);
            this.AutoSelectTableTipLabel.TabIndex = 4;
            this.AutoSelectTableTipLabel.Text = "<b>TIP.</b> Before the next start of the Combine Rows Wizard, just select a cell within your main table,\r\nand the whole table will be selected automatically.";
            this.AutoSelectTableTipImage.BackColor = Color.Transparent;
            this.AutoSelectTableTipImage.Dock = DockStyle.Left;
            this.AutoSelectTableTipImage.Image = (Image) resources.GetObject("AutoSelectTableTipImage.Image");
            this.AutoSelectTableTipImage.Location = new Point(0, 0);
            this.AutoSelectTableTipImage.Name = "AutoSelectTableTipImage";
            this.AutoSelectTableTipImage.Size = new Size(0x10, 0x34);
            this.AutoSelectTableTipImage.TabIndex = 0;
            this.AutoSelectTableTipImage.TabStop = false;
            this.edSourceRange.EditValue = "";
            this.edSourceRange.Location = new Point(0x4e, 0x4c);
            this.edSourceRange.Name = "edSourceRange";
            this.edSourceRange.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", 11, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, (Image) resources.GetObject("edSourceRange.Properties.Buttons"), new DevExpress.Utils.KeyShortcut(Keys.F4), appearance, "Press F4 to display a simple dialog box that will help you select the range needed.", null, null, false) });
            this.edSourceRange.Size = new Size(270, 0x16);
            this.edSourceRange.TabIndex = 2;
            this.lblSelectDataRange.Location = new Point(0x4e, 0x39);
            this.lblSelectDataRange.Name = "lblSelectDataRange";
            this.lblSelectDataRange.Size = new Size(0x55, 13);
            this.lblSelectDataRange.TabIndex = 2;
            this.lblSelectDataRange.Text = "Select your table:";
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.SelectTableMainPanel);
            base.Controls.Add(this.SelectTableTitlePanel);
            base.Name = "tsSelectTable";
            base.Size = new Size(0x1ab, 0x16f);
            this.SelectTableTitlePanel.ResumeLayout(false);
            ((ISupportInitialize) this.SelectTableTitleImage).EndInit();
            ((ISupportInitialize) this.SelectTableMainPanel).EndInit();
            this.SelectTableMainPanel.ResumeLayout(false);
            this.SelectTableMainPanel.PerformLayout();
            ((ISupportInitialize) this.cbCreateBackupWorksheet.Properties).EndInit();
            ((ISupportInitialize) this.AutoSelectTableTipPanel).EndInit();
            this.AutoSelectTableTipPanel.ResumeLayout(false);
            ((ISupportInitialize) this.AutoSelectTableTipImage).EndInit();
            ((ISupportInitialize) this.edSourceRange.Properties).EndInit();
            base.ResumeLayout(false);
        }

        public tsSelectTable(object wizard)
        {
            this.InitializeComponent();
            if (wizard is crwWizard)
            {
                this.owner = (crwWizard) wizard;
            }
            base.SuspendLayout();
            base.Dock = DockStyle.Fill;
            // The icon comes from the wizard's resources; if that resource is not an Icon, the
            // title image is left empty.
            Icon icon = this.owner.GetResource("$this.Icon") as Icon;
            if (icon != null)
            {
                this.SelectTableTitleImage.Image = icon.ToBitmap();
            }
            this.ApplyDefaultSkinStyle();
            base.ResumeLayout();
        }

        internal DevExpress.XtraEditors.ButtonEdit EditRangeControl
        {
            get
            {
                return this.edSourceRange;
            }
        }

        internal void ApplyDefaultSkinStyle()
        {
            bool isMetroSkin = DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName == "Ablebits_MetroXL";
            // Puts the checkbox 3 pixels left of the range editor under the Metro skin and 2
            // pixels otherwise, so with the editor at 0x4e (78) it lands at 75 or 76.
            this.cbCreateBackupWorksheet.Left = this.edSourceRange.Left - (isMetroSkin ? 3 : 2);
            if (DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName == "Ablebits_MetroXL")
            {
                this.ApplyMetroSkinStyle();
            }
        }

        private void ApplyMetroSkinStyle()
        {
            adxSkinXL.MetroSkin.ApplyWizardPageAppearance(this, 10, base.Width - 20);
            // This runs after the skin is applied, so the control's background matches the skinned
            // main panel.
            base.BackColor = this.SelectTableMainPanel.BackColor;
        }

        internal void OnSelectedChange()
        {
            // Setting Checked raises CheckedChanged, which writes the same value back to the
            // options.
            this.cbCreateBackupWorksheet.Checked = this.owner.Options.WorkseetBackupCopy;
            // Auto-detection runs only when no range is stored, so a range chosen earlier is kept.
            if (this.owner.selectedSourceRange.Range == null)
            {
                Microsoft.Office.Interop.Excel._Worksheet worksheet = adxExcelUtils.Application.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet;
                // A protected sheet stops the page with a warning before the selection is read;
                // Excel version 12 and later gets the ribbon wording.
                if (worksheet != null && worksheet.ProtectContents)
                {
                    throw new EAdxExcelAddinWarning(adxExcelUtils.Application.appVersion >= 12 ? "Sorry, it's not possible to use the add-in on a protected sheet.\n\nTo unprotect the sheet go to\nReview tab -> Unprotect Sheet." : "You can not use the Combine Rows Wizard on a protected sheet!\n\nTo unprotect the sheet go to Tools -> Protection -> Unprotect Sheet.\nYou may be prompted for a password.");
                }
                Microsoft.Office.Interop.Excel.Range range = null;
                try
                {
                    // The "as" cast yields null when the current selection is not a cell range.
                    range = adxExcelUtils.Application.Selection as Microsoft.Office.Interop.Excel.Range;
                    this.owner.selectedSourceRange.Range = this.owner.selectSourceRangeDialog.GetExpandedRange(range);
                }
                finally
                {
                    // The finally block restores the arrow cursor even if expanding the range
                    // throws.
                    adxExcelUtils.Application.Cursor = Microsoft.Office.Interop.Excel.XlMousePointer.xlNorthwestArrow;
                }
            }
            adxRangeUtils.RangeSelect(this.owner.selectedSourceRange.Range);
            this.edSourceRange.Text = SelectRangeDialog.GetAddressLocal(this.owner.selectedSourceRange.Range, false);
            // The auto-select tip shows only when the chosen range is a single cell.
            this.AutoSelectTableTipPanel.Visible = adxRangeUtils.IsSingleCellRange(this.owner.selectedSourceRange.Range);
        }

        internal void OnSelectedChanging()
        {
        }

        private void cbCreateBackupWorksheet_CheckedChanged(object sender, EventArgs e)
        {
            this.owner.Options.WorkseetBackupCopy = (sender as DevExpress.XtraEditors.CheckEdit).Checked;
        }
    }
}
