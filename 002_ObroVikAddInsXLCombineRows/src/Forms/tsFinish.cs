/*
 * Drives the wizard's finish page, which reports progress while the combine action runs and
 * summarizes the source range and the merged columns. The constructor stores the owning crwWizard.
 * Initialize then hooks a progress-bar adapter and the BeforeStart and ProcessRows handlers onto
 * the owner's ActionProcess. Initialize reads owner, so the cast must come first. Each time the
 * page is selected, OnSelectedChange rebuilds the settings labels from ActionProcess.SourceSSR.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ObroVik.AddIns.XLCombineRows.Actions;
using ObroVik.AddIns.Common.XL;

namespace ObroVik.AddIns.XLCombineRows.Forms {
    /// <summary>
    /// Finish Page, right panel of Wizard
    /// </summary>
    public class tsFinish : DevExpress.XtraEditors.XtraUserControl {
        System.ComponentModel.IContainer components;
        DevExpress.XtraEditors.PanelControl FinishMainPanel;
        DevExpress.XtraEditors.LabelControl lblFinishMessage;
        DevExpress.XtraEditors.LabelControl lblFinishHeader;
        DevExpress.XtraEditors.PanelControl pnlActionProgress;
        DevExpress.XtraEditors.GroupControl gbCurrentSettings;
        DevExpress.XtraEditors.LabelControl labelControl34;
        DevExpress.XtraEditors.LabelControl lblSingleRangeKeyColumns;
        DevExpress.XtraEditors.LabelControl lblSingleRangeAction;
        DevExpress.XtraEditors.LabelControl lblRowsCount;
        DevExpress.XtraEditors.LabelControl lblRowsCountLabel;
        DevExpress.XtraEditors.ProgressBarControl pbSearch;
        private crwWizard owner;

        public tsFinish(object wizard) {
            InitializeComponent();

            if (wizard is crwWizard) {
                owner = (crwWizard)wizard;
            }

            // Layout is suspended while docking and skinning, so it is recomputed once at
            // ResumeLayout.
            this.SuspendLayout();
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            Initialize();
            ApplyDefaultSkinStyle();
            this.ResumeLayout();
        }

        internal void Initialize() {
            ActionProcess action = owner.ActionProcess;
            action.ProgressIndicator = new Classes.ProgressBarInetrfaceAdapter(this.pbSearch);
            // Each call to Initialize adds one more subscription to these events.
            action.BeforeStart += new ActionProcess.ActionProcessEvent(ActionProcess_BeforeStart);
            action.ProcessRows += new ActionProcess.ActionProcessEvent(ActionProcess_ProcessRows);
        }

        internal void ApplyDefaultSkinStyle() {
            if (DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName == "Ablebits_MetroXL") {
                ApplyMetroSkinStyle();
            }
        }

        private void ApplyMetroSkinStyle() {
            adxSkinXL.MetroSkin.ApplyWizardPageAppearance(this, 10, this.Width - 20);
            // The control's own background is made to match the restyled main panel so no
            // differing border shows around it.
            this.BackColor = FinishMainPanel.BackColor;
        }

        #region Navigation control
        /// <summary>
        /// The summary is rebuilt on every selection, so it reflects the current SourceSSR rather
        /// than the values from an earlier visit.
        /// </summary>
        internal void OnSelectedChange() {
            FillProcessingPageInfo();
        }

        internal void OnSelectedChanging() {
        }
        #endregion

        void FillProcessingPageInfo() {
            // The designer text of lblSingleRangeAction, "Combine data in [{0}]", serves as the
            // format template for the source range address; Tag keeps it for the next visit.
            ActionProcess action = owner.ActionProcess;

            //single range
            if (lblSingleRangeAction.Tag == null)
                lblSingleRangeAction.Tag = lblSingleRangeAction.Text;
            // Passing the Excel application's ReferenceStyle makes the shown address follow the
            // user's A1 or R1C1 setting.
            lblSingleRangeAction.Text = String.Format((string)lblSingleRangeAction.Tag, adxRangeUtils.AddressLocal(action.SourceSSR.DataRange, false, false,
                adxExcelUtils.Application.ReferenceStyle, false, Type.Missing));
            lblSingleRangeKeyColumns.Text = GetFormattedCombinedColumnsList();
        }

        /// <summary>
        /// Numbers the combined columns from 1, one per line, and lists at most ten. For 12 columns
        /// the result is entries 1 to 8, then "·····", then "TOTAL - 12 Columns". Exactly ten
        /// columns are all listed.
        /// </summary>
        string GetFormattedCombinedColumnsList() {
            ActionProcess action = owner.ActionProcess;
            List<CombinedColumnsItem> columns = action.SourceSSR.CombinedColumns;
            List<string> formatedList = new List<string>();

            for (int i = 0; i < columns.Count; i++) {
                // Stops after index 9, so the list never holds more than ten entries.
                if (i > 9) break;
                formatedList.Add(String.Format(" {0}. {1}", i + 1, columns[i].Column.ColumnName));
            }

            if (columns.Count > 10) {
                // Here the list holds exactly ten entries, so the ninth and tenth are overwritten
                // and eight column names remain.
                formatedList[formatedList.Count - 2] = "     ·····";
                formatedList[formatedList.Count - 1] = String.Format("TOTAL - {0} Columns", columns.Count);
            }

            // AppendLine ends every entry, the last included, with a newline.
            StringBuilder sb = new StringBuilder();
            foreach (string item in formatedList) {
                sb.AppendLine(item);
            }

            return sb.ToString();
        }

        private void ActionProcess_BeforeStart(ActionProcess Sender) {
            // Pending window messages are pumped before the page switches to its busy state.
            Application.DoEvents();
            this.Cursor = Cursors.WaitCursor;
            // With KeyPreview off, the wizard form no longer sees keystrokes before its controls
            // do while the action runs.
            owner.KeyPreview = false;
            // The progress panel and row counter start hidden in the designer and only appear once
            // processing begins.
            pnlActionProgress.Visible = true;
            lblRowsCountLabel.Visible = true;
            lblRowsCount.Visible = true;
        }

        private void ActionProcess_ProcessRows(ActionProcess Sender) {
            // The label shows the sender's running count each time ProcessRows is raised.
            lblRowsCount.Text = Sender.ProcessedRowsCount.ToString();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // Only managed designer components are released, and only on an explicit dispose.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.FinishMainPanel = new DevExpress.XtraEditors.PanelControl();
            this.lblFinishMessage = new DevExpress.XtraEditors.LabelControl();
            this.lblFinishHeader = new DevExpress.XtraEditors.LabelControl();
            this.pnlActionProgress = new DevExpress.XtraEditors.PanelControl();
            this.lblRowsCount = new DevExpress.XtraEditors.LabelControl();
            this.lblRowsCountLabel = new DevExpress.XtraEditors.LabelControl();
            this.pbSearch = new DevExpress.XtraEditors.ProgressBarControl();
            this.gbCurrentSettings = new DevExpress.XtraEditors.GroupControl();

            this.labelControl34 = new DevExpress.XtraEditors.LabelControl();
            this.lblSingleRangeKeyColumns = new DevExpress.XtraEditors.LabelControl();
            this.lblSingleRangeAction = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.FinishMainPanel)).BeginInit();
            this.FinishMainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlActionProgress)).BeginInit();
            this.pnlActionProgress.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSearch.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbCurrentSettings)).BeginInit();
            this.gbCurrentSettings.SuspendLayout();

            this.SuspendLayout();
            // 
            // FinishMainPanel
            // 
            this.FinishMainPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.FinishMainPanel.Controls.Add(this.lblFinishMessage);
            this.FinishMainPanel.Controls.Add(this.lblFinishHeader);
            this.FinishMainPanel.Controls.Add(this.pnlActionProgress);
            this.FinishMainPanel.Controls.Add(this.gbCurrentSettings);
            this.FinishMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FinishMainPanel.Location = new System.Drawing.Point(0, 0);
            this.FinishMainPanel.Name = "FinishMainPanel";
            this.FinishMainPanel.Size = new System.Drawing.Size(427, 367);
            this.FinishMainPanel.TabIndex = 2;
            // 
            // lblFinishMessage
            // 
            this.lblFinishMessage.Location = new System.Drawing.Point(16, 42);
            this.lblFinishMessage.Name = "lblFinishMessage";
            this.lblFinishMessage.Size = new System.Drawing.Size(148, 13);
            this.lblFinishMessage.TabIndex = 1;
            this.lblFinishMessage.Text = "To stop searching, click \"Stop\".";
            // 
            // lblFinishHeader
            // 
            this.lblFinishHeader.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblFinishHeader.Location = new System.Drawing.Point(16, 16);
            this.lblFinishHeader.Name = "lblFinishHeader";
            this.lblFinishHeader.Size = new System.Drawing.Size(102, 19);
            this.lblFinishHeader.TabIndex = 0;
            this.lblFinishHeader.Text = "Processing...";


            // 
            // pnlActionProgress
            // 
            this.pnlActionProgress.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            this.pnlActionProgress.Controls.Add(this.lblRowsCount);
            this.pnlActionProgress.Controls.Add(this.lblRowsCountLabel);
            this.pnlActionProgress.Controls.Add(this.pbSearch);
            this.pnlActionProgress.Location = new System.Drawing.Point(16, 59);
            this.pnlActionProgress.Name = "pnlActionProgress";
            this.pnlActionProgress.Size = new System.Drawing.Size(396, 65);
            this.pnlActionProgress.TabIndex = 5;
            // 
            // lblRowsCount
            // 
            this.lblRowsCount.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblRowsCount.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblRowsCount.Location = new System.Drawing.Point(98, 38);
            this.lblRowsCount.Name = "lblRowsCount";
            this.lblRowsCount.Size = new System.Drawing.Size(53, 13);
            this.lblRowsCount.TabIndex = 16;
            this.lblRowsCount.Text = "0";
            this.lblRowsCount.Visible = false;
            // 
            // lblRowsCountLabel
            // 
            this.lblRowsCountLabel.Location = new System.Drawing.Point(10, 38);
            this.lblRowsCountLabel.Name = "lblRowsCountLabel";
            this.lblRowsCountLabel.Size = new System.Drawing.Size(82, 13);
            this.lblRowsCountLabel.TabIndex = 15;
            this.lblRowsCountLabel.Text = "Rows processed:";
            this.lblRowsCountLabel.Visible = false;
            // 
            // pbSearch
            //
            this.pbSearch.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pbSearch.Location = new System.Drawing.Point(10, 14);
            this.pbSearch.Name = "pbSearch";

            this.pbSearch.Properties.Appearance.BackColor = System.Drawing.SystemColors.Control;
            
            this.pbSearch.Size = new System.Drawing.Size(376, 18);
            this.pbSearch.TabIndex = 14;
            // 
            // gbCurrentSettings
            //

            this.gbCurrentSettings.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            this.gbCurrentSettings.Controls.Add(this.labelControl34);
            this.gbCurrentSettings.Controls.Add(this.lblSingleRangeKeyColumns);
            this.gbCurrentSettings.Controls.Add(this.lblSingleRangeAction);
            this.gbCurrentSettings.Location = new System.Drawing.Point(16, 135);
            this.gbCurrentSettings.Margin = new System.Windows.Forms.Padding(0);
            this.gbCurrentSettings.Name = "gbCurrentSettings";
            this.gbCurrentSettings.Size = new System.Drawing.Size(396, 211);
            this.gbCurrentSettings.TabIndex = 3;

            this.gbCurrentSettings.Text = "Your current settings";
            //
            // labelControl34
            //
            this.labelControl34.Location = new System.Drawing.Point(8, 54);
            this.labelControl34.Margin = new System.Windows.Forms.Padding(0);
            this.labelControl34.Name = "labelControl34";
            this.labelControl34.Size = new System.Drawing.Size(196, 13);
            this.labelControl34.TabIndex = 2;
            this.labelControl34.Text = "The values are merged in these columns:";
            //
            // lblSingleRangeKeyColumns
            // 
            this.lblSingleRangeKeyColumns.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblSingleRangeKeyColumns.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblSingleRangeKeyColumns.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblSingleRangeKeyColumns.Location = new System.Drawing.Point(8, 70);
            this.lblSingleRangeKeyColumns.Name = "lblSingleRangeKeyColumns";
            this.lblSingleRangeKeyColumns.Size = new System.Drawing.Size(378, 135);
            this.lblSingleRangeKeyColumns.TabIndex = 1;
            this.lblSingleRangeKeyColumns.Text = "  column 1 \r\n  column 2 \r\n  column 3 \r\n  column 4 \r\n  column 5\r\n  column 6\r\n  column 7\r\n  column 8\r\n" +
                "  .....\r\nTOTAL - 8 Columns";
            // 
            // lblSingleRangeAction
            // 
            this.lblSingleRangeAction.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblSingleRangeAction.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblSingleRangeAction.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblSingleRangeAction.Location = new System.Drawing.Point(8, 22);
            this.lblSingleRangeAction.Name = "lblSingleRangeAction";
            this.lblSingleRangeAction.Size = new System.Drawing.Size(378, 28);
            this.lblSingleRangeAction.TabIndex = 0;
            this.lblSingleRangeAction.Text = "Combine data in [{0}]\r\n\r\n";
            
            //
            // tsFinish
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.FinishMainPanel);
            this.Name = "tsFinish";
            this.Size = new System.Drawing.Size(427, 367);
            ((System.ComponentModel.ISupportInitialize)(this.FinishMainPanel)).EndInit();
            this.FinishMainPanel.ResumeLayout(false);
            this.FinishMainPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlActionProgress)).EndInit();
            this.pnlActionProgress.ResumeLayout(false);
            this.pnlActionProgress.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSearch.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbCurrentSettings)).EndInit();
            this.gbCurrentSettings.ResumeLayout(false);


            this.gbCurrentSettings.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
