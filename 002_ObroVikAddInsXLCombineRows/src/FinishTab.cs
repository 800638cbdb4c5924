/*
 * Final wizard page (step 4 of 4) that sums up the chosen range and merged columns and shows live
 * row progress while the combine action runs. It listens to the owner's ActionProcess for the
 * start event and for each batch of processed rows. OnSelectedChange saves the options and refills
 * the summary each time the page is shown.
 */
using System.Windows.Forms;

using ObroVik.AddIns.XLCombineRows.Actions;
using ObroVik.AddIns.Common;
using System;

using System.Collections.Generic;
using System.Text;
using System.Drawing;

namespace ObroVik.AddIns.XLCombineRows
{
    using Localization;

    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class FinishTab : CustomTab
    {
        private crwWizard owner = null;

        public FinishTab(crwWizard wizard) : base(true, 4, 4)
        {
            owner = wizard;
            ID = 4;
            InitializeComponent();
            // Initialize is posted to the owner's dispatcher with a delay, so it runs later rather
            // than inside the constructor.
            owner.AsyncDispatcher.PostCallback("FinishTab.Initialize", delegate(object param) { Initialize(); }, null, 50);
            applyLanguage();

            var actionProcess = owner.ActionProcess;
            actionProcess.BeforeStart += this.onActionProcess_BeforeStart;
            actionProcess.ProcessRows += this.onActionProcess_ProcessRows;
        }

        private void applyLanguage()
        {
            labelRowsCount.Text = ui.CaptionRowsCount + " 0";
            labelCurrentSettings.Text = ui.gbCurrentSettings;
            labelComparedColumns.Text = ui.lblComparedColumns;
            labelSingleRangeKeyColumns.Text = ui.lblSingleRangeKeyColumns;
            labelSingleRangeAction.Text = ui.lblSingleRangeAction;
            labelFinishMessage.Text = ui.lblFinishMessage;
            wizardStepControl.CaptionText = ui.txtFinishTab;
            wizardStepControl.StepText = ui.CaptionStep4;
        }

        internal override void Initialize()
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        internal override bool Validate()
        {
            return base.Validate();
        }

        internal void OnSelectedChange()
        {
            fillProcessingPageInfo();
        }

        private void onActionProcess_BeforeStart(ActionProcess Sender)
        {
            // Turning off KeyPreview stops the wizard form from catching keys first while
            // processing runs.
            owner.KeyPreview = false;
            labelRowsCount.Visible = true;
        }

        private void onActionProcess_ProcessRows(ActionProcess Sender)
        {
            // The label auto-sizes, so its old width is needed to measure how much the new text
            // grows it.
            int oldWidth = labelRowsCount.Size.Width;
            labelRowsCount.Text = ui.CaptionRowsCount + " " + Sender.ProcessedRowsCount.ToString();
            // Moving X left by the growth keeps the right edge fixed: a width going from 96 to 104
            // moves X from 460 to 452.
            labelRowsCount.Location = new Point(
                                        labelRowsCount.Location.X - (labelRowsCount.Size.Width - oldWidth),
                                        labelRowsCount.Location.Y
                                      );
        }

        private void fillProcessingPageInfo()
        {
            // Options are saved before the summary is built, so they persist even if processing is
            // never started.
            owner.Options.Save();

            ActionProcess actProc = owner.ActionProcess;            
            labelSingleRangeAction.Text = actProc.SourceItem.SelectedRange.LocalAddress;
            labelSingleRangeKeyColumns.Text = getFormattedCombinedColumnsList();
        }

        private string getFormattedCombinedColumnsList()
        {
            List<CombinedColumnsItem> combinedColumns = owner.ActionProcess.CombinedColumns;
            var formattedList = new List<string>();

            for (int iItem = 0; iItem < combinedColumns.Count; iItem++)
            {
                // The list shows at most MAX_SHOWED_KEY_COLUMNS_COUNT entries; later columns are
                // only counted.
                if (iItem >= crwWizard.MAX_SHOWED_KEY_COLUMNS_COUNT)
                    break;

                formattedList.Add(String.Format("     {0}. {1}",
                                                iItem + 1,
                                                combinedColumns[iItem].Column.Name
                                               ));
            }

            // Over the limit, the last two shown entries become an ellipsis and a total line, so
            // with limit N only the first N-2 names remain; this needs a limit of at least 2
            // entries.
            if (combinedColumns.Count > crwWizard.MAX_SHOWED_KEY_COLUMNS_COUNT)
            {
                formattedList[formattedList.Count - 2] = "         …";
                formattedList[formattedList.Count - 1] = String.Format(messages.msgTotalKeyColumnsInfoLineFormat,
                                                                       combinedColumns.Count
                                                                      );
            }

            // Every line, the last one included, ends with a line break; an empty column list
            // gives an empty string.
            var sb = new StringBuilder();
            foreach (string line in formattedList)
            {
                sb.AppendLine(line);
            }

            return sb.ToString();
        }
    }
}
