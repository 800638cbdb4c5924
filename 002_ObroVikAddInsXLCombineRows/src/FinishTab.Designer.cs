using System.ComponentModel;
using System.Windows.Forms;

namespace ObroVik.AddIns.XLCombineRows
{
    public partial class FinishTab : CustomTab
    {
        #region Controls from designer

        private Templates.CustomControls.WizardStepControl wizardStepControl;
        private AdxControls.Label labelRowsCount;
        private System.Windows.Forms.ProgressBar progressSearch;
        private AdxControls.Label labelComparedColumns;
        private AdxControls.Label labelSingleRangeKeyColumns;
        private AdxControls.Label labelSingleRangeAction;
        private AdxControls.Label labelFinishMessage;
        private AdxControls.Label labelCurrentSettings;

        #endregion
        #region Controls from Designer

        private IContainer components = null;

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.progressSearch = new System.Windows.Forms.ProgressBar();
            this.labelRowsCount = new AdxControls.Label();
            this.labelComparedColumns = new AdxControls.Label();
            this.labelSingleRangeKeyColumns = new AdxControls.Label();
            this.labelSingleRangeAction = new AdxControls.Label();
            this.labelFinishMessage = new AdxControls.Label();
            this.wizardStepControl = new ObroVik.AddIns.Templates.CustomControls.WizardStepControl();
            this.labelCurrentSettings = new AdxControls.Label();
            this.SuspendLayout();
            // 
            // progressSearch
            // 
            this.progressSearch.Location = new System.Drawing.Point(18, 108);
            this.progressSearch.Name = "pbSearch";
            this.progressSearch.Size = new System.Drawing.Size(538, 23);
            this.progressSearch.TabIndex = 14;
            // 
            // labelRowsCount
            // 
            this.labelRowsCount.AutoSize = true;
            this.labelRowsCount.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelRowsCount.LabelType = ObroVik.AddIns.AdxControls.LabelType.Common;
            this.labelRowsCount.Location = new System.Drawing.Point(460, 78);
            this.labelRowsCount.Name = "lblRowsCount";
            this.labelRowsCount.Size = new System.Drawing.Size(96, 19);
            this.labelRowsCount.TabIndex = 16;
            this.labelRowsCount.Text = "Rows processed: 0";
            // 
            // labelComparedColumns
            // 
            this.labelComparedColumns.AutoSize = true;
            this.labelComparedColumns.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelComparedColumns.LabelType = ObroVik.AddIns.AdxControls.LabelType.Common;
            this.labelComparedColumns.Location = new System.Drawing.Point(36, 227);
            this.labelComparedColumns.Margin = new System.Windows.Forms.Padding(0);
            this.labelComparedColumns.Name = "lblComparedColumns";
            this.labelComparedColumns.Size = new System.Drawing.Size(215, 19);
            this.labelComparedColumns.TabIndex = 2;
            this.labelComparedColumns.Text = "The values are merged in these columns:";
            // 
            // labelSingleRangeKeyColumns
            // 
            this.labelSingleRangeKeyColumns.AutoSize = true;
            this.labelSingleRangeKeyColumns.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelSingleRangeKeyColumns.LabelType = ObroVik.AddIns.AdxControls.LabelType.Common;
            this.labelSingleRangeKeyColumns.Location = new System.Drawing.Point(0, 0);
            this.labelSingleRangeKeyColumns.Name = "lblSingleRangeKeyColumns";
            this.labelSingleRangeKeyColumns.Size = new System.Drawing.Size(102, 109);
            this.labelSingleRangeKeyColumns.TabIndex = 1;
            this.labelSingleRangeKeyColumns.Text = "  column 1 \r\n  column 2 \r\n  column 3 \r\n  column 4 \r\n  column 5\r\n  .....\r\nTOTAL - 8 C" +
    "olumns";
            // 
            // labelSingleRangeAction
            // 
            this.labelSingleRangeAction.AutoSize = true;
            this.labelSingleRangeAction.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelSingleRangeAction.LabelType = ObroVik.AddIns.AdxControls.LabelType.Common;
            this.labelSingleRangeAction.Location = new System.Drawing.Point(0, 0);
            this.labelSingleRangeAction.Name = "lblSingleRangeAction";
            this.labelSingleRangeAction.Size = new System.Drawing.Size(113, 19);
            this.labelSingleRangeAction.TabIndex = 0;
            this.labelSingleRangeAction.Text = "Combine data in [{0}]";
            // 
            // labelFinishMessage
            // 
            this.labelFinishMessage.AutoSize = true;
            this.labelFinishMessage.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelFinishMessage.LabelType = ObroVik.AddIns.AdxControls.LabelType.Common;
            this.labelFinishMessage.Location = new System.Drawing.Point(18, 78);
            this.labelFinishMessage.Name = "lblFinishMessage";
            this.labelFinishMessage.Size = new System.Drawing.Size(163, 19);
            this.labelFinishMessage.TabIndex = 6;
            this.labelFinishMessage.Text = "To stop searching, click \"Stop\".";
            // 
            // wizardStepControl
            // 
            this.wizardStepControl.CaptionText = "Processing...";
            this.wizardStepControl.CaptionToolTipVisible = false;
            this.wizardStepControl.Location = new System.Drawing.Point(17, 17);
            this.wizardStepControl.Name = "headerToolTip";
            this.wizardStepControl.Size = new System.Drawing.Size(539, 28);
            this.wizardStepControl.StepText = "Step 1 of 1:";
            this.wizardStepControl.TabIndex = 2;
            // 
            // labelCurrentSettings
            // 
            this.labelCurrentSettings.AutoSize = true;
            this.labelCurrentSettings.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelCurrentSettings.LabelType = ObroVik.AddIns.AdxControls.LabelType.Common;
            this.labelCurrentSettings.Location = new System.Drawing.Point(18, 159);
            this.labelCurrentSettings.Name = "gbCurrentSettings";
            this.labelCurrentSettings.Size = new System.Drawing.Size(112, 19);
            this.labelCurrentSettings.TabIndex = 17;
            this.labelCurrentSettings.Text = "Your current settings:";
            // 
            // FinishTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.labelCurrentSettings);
            this.Controls.Add(this.labelComparedColumns);
            this.Controls.Add(this.progressSearch);
            this.Controls.Add(this.labelSingleRangeKeyColumns);
            this.Controls.Add(this.labelSingleRangeAction);
            this.Controls.Add(this.labelRowsCount);
            this.Controls.Add(this.labelFinishMessage);
            this.Controls.Add(this.wizardStepControl);
            this.Name = "FinishTab";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
