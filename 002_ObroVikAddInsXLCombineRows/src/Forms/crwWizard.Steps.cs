using System;
using System.Drawing;
using System.Text;
using System.Collections.Generic;
using System.Diagnostics;
using System.Resources;
using System.Linq;

using ObroVik.MSO;
using ExcelTemplates;

using DevExpress.XtraBars;
using DevExpress.LookAndFeel;
using DevExpress.XtraTab;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

using ObroVik.AddIns.Common;
using ObroVik.AddIns.Common.Windows;
using ObroVik.AddIns.Common.XL;
using ObroVik.AddIns.XLCombineRows;
using ObroVik.AddIns.XLCombineRows.Actions;
using ObroVik.AddIns.XLCombineRows.Classes;
using System.Windows.Forms;
using Ixnenex.IxnenexSP;

namespace ObroVik.AddIns.XLCombineRows.Forms
{
    public partial class crwWizard : XtraForm
    {

        private void CombinedColumnsTable_SetChecked(TreeListNode node, bool AChecked)
        {
            node.SetValue(colCombineColumnChecked, AChecked);

            if (AChecked) {
                if (node.GetValue(colCombineColumnDelimiter) == null)
                    node.SetValue(colCombineColumnDelimiter, tblCombineColumns_lastUsedDelimiter);
            } else {
                node.TreeList.HideEditor();
                node.SetValue(colCombineColumnDelimiter, null);
            }
        }



        private int KeyColumnsTable_GetCheckedCount()
        {
            int res = 0;
            
            foreach (TreeListNode node in tblKeyColumns.Nodes)
                if ((bool)node.GetValue(CheckboxColumnSSR))
                    res++;

            return res;
        }


        private void KeyColumnsTable_SetAllColumnsChecked(bool AChecked)
        {
            tblKeyColumns.BeginUnboundLoad();
            foreach (TreeListNode node in tblKeyColumns.Nodes)
                KeyColumnsTable_SetChecked(node, AChecked);
            tblKeyColumns.EndUnboundLoad();
            KeyColumnsTable_RefreshItemsCountLabels();

        }

        private void KeyColumnsTable_SetChecked(TreeListNode node, bool AChecked)
        {

            xlColumnListItem listItem = (xlColumnListItem)node.Tag;
            listItem.IsKeyColumn = AChecked;
            node.SetValue(CheckboxColumnSSR, AChecked);
        }


        private void KeyColumnsTable_RefreshItemsCountLabels()
        {
            lblTotalCountSSR.Text = tblKeyColumns.Nodes.Count.ToString();
            lblSelectedCountSSR.Text = KeyColumnsTable_GetCheckedCount().ToString();
        }

        private void KeyColumnsTable_Validate()
        {
            int selectedCols = KeyColumnsTable_GetCheckedCount();

            if (selectedCols < 1)
                throw new EAdxExcelAddinWarning("You must select at least one column for comparison.");

            if (selectedCols == ActionProcess.SourceSSR.RangeColumns.Count)
                throw new EAdxExcelAddinWarning("Please unselect the column(s) with the values you need to merge.");

            int MaxKeyCol, MaxKeyColWithTrim;
            if ((int)adxExcelUtils.Application.appVersion >= 12)
            {
                MaxKeyCol = Consts.DRE_MAX_KEYCOLUMNS_COUNT_XL2007;
                MaxKeyColWithTrim = Consts.DRE_MAX_KEYCOLUMNS_IGNORE_SPACES_COUNT_XL2007;
            }
            else
            {
                MaxKeyCol = Consts.DRE_MAX_KEYCOLUMNS_COUNT_XL2003;
                MaxKeyColWithTrim = Consts.DRE_MAX_KEYCOLUMNS_IGNORE_SPACES_COUNT_XL2003;
            }

            int MaxAllowedKeyCols = (Options.IgnoreExtraSpaces) ? MaxKeyColWithTrim : MaxKeyCol;
            if (selectedCols > MaxAllowedKeyCols)
            {
                string errorMsg = string.Format(
                    "You have selected <b><font color=clHighlight>{0}</font></b> columns for comparison, " +
                    "while Combine Rows Wizard can process only <b><font color=clHighlight>{1}</font></b>." +
                    "<br>Please click OK and uncheck at least <b><font color=clHighlight>{2}</font></b> columns.",
                        selectedCols, 
                        MaxAllowedKeyCols, 
                        selectedCols - MaxAllowedKeyCols);

                if (Options.IgnoreExtraSpaces)
                    errorMsg += "<br><br>" + string.Format(
                        "You can also turn off \"ignore extra spaces\", then the add-in will be able to process <b><font color=clHighlight>{0}</font></b> columns.<br>" +
                        "To get rid of excess spaces in your table, you can run <a href=\"http://www.vendor.example/excel-trim-spaces/\">our free \"Trim Spaces\" add-in</a> before using Combine Rows Wizard.",
                        MaxKeyCol);
                
                throw new EDRETooManyKeyColumnsWarning(errorMsg);
            }


            ActionProcess.SourceSSR.RangeColumns.KeyColumns.Clear();
            foreach (TreeListNode node in tblKeyColumns.Nodes)
            {
                xlColumnListItem listItem = (xlColumnListItem)node.Tag;
                if ((bool)node.GetValue(CheckboxColumnSSR)) {
                    listItem.IsKeyColumn = true;
                    ActionProcess.SourceSSR.RangeColumns.KeyColumns.Add(listItem);
                } else
                    listItem.IsKeyColumn = false;
            }
        }

        private void ActivateProduct()
        {
            using (AdxThreadInfo threadInfo = new AdxThreadInfo()) {
                threadInfo.AppObject.Method2("Combine Rows Wizard for Microsoft Excel", Consts.ProductHelpFilePath, @"Excel");

                // update info about registered or trial product version
                UpdateInfoPanelsState(threadInfo);
            }

            // update state of buttons
            RefreshButtons();
        }




        // this code executed from the add-in
        public static bool Execute(ADXAddinModule addinModule)
        {
            try
            {
                bool userClickedFinishButton = false;
                

                // if wizard already running then exit
                if (activeForm != null)
                    return false;

#if !DEBUG
				if (!Debugger.IsAttached)
					if (!string.Equals(WinAPI.GetClassName(WinAPI.GetForegroundWindow()), @"XLMAIN", StringComparison.InvariantCultureIgnoreCase))
						return false;
#endif
                // check if running in a supported Excel version
                if (!adxOfficeUtils.CheckSupportedOfficeVersion(addinModule, "Combine Rows Wizard", Consts.msgNotSupportedVersion))
                    return false;

                // Check active sheet (for chart)
                if (!adxWorksheetUtils.IsWorksheet(adxExcelUtils.Application.ActiveSheet))
                    return false;

				// Check shared and gouped sheets
				Excel.Workbook wb = adxExcelUtils.Application.ActiveWorkbook as Excel.Workbook;
				Excel.Window wnd = adxExcelUtils.Application.ActiveWindow;

				if (wnd != null) {
					if (wnd.SelectedSheets.Count > 1) {
						throw new EAdxExcelAddinWarning(string.Format("Multiple sheets are selected in workbook \"{0}\".\nFor correct work of the Combine Rows Wizard please ungroup sheets and run the add-in again.",
							wb.Name));
					}
				}

				if (adxWorkbookUtils.IsShared(wb))
					throw new EAdxExcelAddinWarning(string.Format(@"Combine Rows Wizard can't process ""{0}"" workbook.<br>Please stop sharing the workbook and try again.<br>You can <a href=""http://www.vendor.example/support/faq.php#unshareworkbook"">visit our support page for the instructions.</a>", wb.Name));


                CheckInputData();

                // define trial\registered state of the loaded product
                AdxThreadInfo threadInfo = new AdxThreadInfo();
                try
                {
                    if (threadInfo.ActivatedVersion)
                    {
                        // activated product version
                        activeForm = new crwWizard(threadInfo);
                    }
                    else
                    {
                        // trial period
                        if (threadInfo.TrialDays < 1)
                        {
                            // trial ended
                            if (threadInfo.ShowTrialForm() == DialogResult.OK)
                            {
                                activeForm = new crwWizard(threadInfo);
                            }
                            else
                            {
                                activeForm = null;
                                return false;
                            }

                        }
                        else
                        {
                            // trial not ended
                            activeForm = new crwWizard(threadInfo);
                        }
                    }

                }
                finally
                {
                    if (threadInfo != null)
                        threadInfo.Dispose();
                }


                try
                {
                    // run wizard form
                    userClickedFinishButton = activeForm.ShowDialog() == DialogResult.OK;

                    if (userClickedFinishButton)
                    {
                        MessageBoxHtml.Show(activeForm.ActionProcess.GetFinalMessage(),
                                        "Combine Rows Wizard for Microsoft Excel",
                                        MessageBoxButtons.OK, MessageBoxIcon.Information);

                        using (AdxThreadInfo info = new AdxThreadInfo())
                        {
                            if (!info.RegisteredVersion || !info.ActivatedVersion)
                                if (15 - info.TrialDays > 5 && activeForm.ActionProcess.ActionResult.DuplicateRowsCount > 0) // don't show in the first 5 days of the trial
                                    info.ShowTrialForm();
                        }
                    }

                    return userClickedFinishButton;

                }
                finally
                {
                    // don't display app window
                    if (activeForm != null)
                        activeForm.Dispose();
                    activeForm = null;

                    // If ActiveSheet is chart then ActiveSheet does not reflect properties of a such sheet!(see MSDN helper about ActiveSheet)
                    // Work around:
                    adxWorksheetUtils.ResetFindOptions(adxExcelUtils.Application.ActiveSheet as Excel.Worksheet);

                    // Update changed by code propeties (see MSDN help about ActiveWindow and ActiveSheet)
                    adxExcelUtils.Application.ScreenUpdating = true;
                    if (!adxExcelUtils.Application.Interactive)
                        adxExcelUtils.Application.Interactive = true;
                    adxExcelUtils.Application.Cursor = Excel.XlMousePointer.xlDefault;
                }
            }
            catch (EAdxExcelAddinAbortException)
            {
                return false;
            }
            catch (EAdxExcelAddinWarning msg)
            {
                MessageBoxHtml.Show(msg.Message,
                                    "Combine Rows Wizard",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Exclamation);
            }

            return false;
        }


        private static void CheckInputData()
        {
            Excel.Range usedRange = null;
            Excel.Range selRange = null;
            Excel.Worksheet ws = null;

            try
            {
                ws = (Excel.Worksheet)adxExcelUtils.Application.ActiveSheet;
                if (ws.ProtectContents)
                    throw new EAdxExcelAddinWarning((int)adxExcelUtils.Application.appVersion >= 12 ?
                    "You can not use the Combine Rows Wizard on a protected sheet!\n\nTo unprotect the sheet go to\n" +
                    "Review tab -> Changes group -> Unprotect Sheet button.\nYou may be prompted for a password."
                    : "You can not use the Combine Rows Wizard on a protected sheet!\n\nTo unprotect the sheet go to Tools -> Protection -> Unprotect Sheet.\nYou may be prompted for a password.");

                try
                {
                    selRange = (Excel.Range)adxExcelUtils.Application.Selection;
                    usedRange = selRange.CurrentRegion;
                }
                catch
                {
                    throw new EAdxExcelAddinWarning("Combine Rows Wizard cannot process this selection!\nSelect a single cell within a data range and try again.");
                }
            }
            finally
            {
                adxUtils.ReleaseComObject(ws);
                adxUtils.ReleaseComObject(selRange);
                adxUtils.ReleaseComObject(usedRange);

                adxExcelUtils.Application.Cursor = Excel.XlMousePointer.xlNorthwestArrow;
            }

        }



        private void lblHomePage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (e.Link.LinkData != null)
                Process.Start(e.Link.LinkData.ToString());
        }

        private void tblKeyColumns_MouseClick(object sender, MouseEventArgs e)
        {
            

        }

        private Font trSecondRange_BoldFont;
        private void trSecondRange_NodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
        {
            if (e.Node.Level == 0)
                e.Appearance.Font = trSecondRange_BoldFont ?? (trSecondRange_BoldFont = new Font(e.Appearance.Font, FontStyle.Bold));
        }

        private void cmbDuplicatesColor_EditValueChanged(object sender, EventArgs e)
        {
            ColorEdit editor = sender as ColorEdit;

            if (editor == null)
                return;

            // hide editor values
            editor.BackColor = editor.Color;
            editor.ForeColor = editor.Color;
        }

        private void internalNextClick(object sender, EventArgs e)
        {
            this.GotoNextPage();
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            if (btnNextClickHandler != null)
                this.btnNextClickHandler(sender, e);
        }

        private void internalBackClick(object sender, EventArgs e)
        {
            this.GotoPrevPage();
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            if (btnBackClickHandler != null)
                btnBackClickHandler(sender, e);
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            ActionProcess.InterruptSearch();
        }

        private void internalFinishClick(object sender, EventArgs e)
        {
            this.Processdata();
        }

        private void btnFinish_Click(object sender, EventArgs e)
        {
            if (btnFinishClickHandler != null)
                btnFinishClickHandler(sender, e);
        }


        private void ShowHelp()
        {
            adxHtmlHelp.ShowHelp(Consts.ProductHelpFilePath);
        }


        private static void ShowBuyProductPage()
        {
            Process.Start(@"http://www.vendor.example/purchase/index.php?r1=purchase&r2=crw&r3=about");
        }

        private void btnBuyNow_Click(object sender, EventArgs e)
        {
            crwWizard.ShowBuyProductPage();
        }

        private void btnEnterCode_Click(object sender, EventArgs e)
        {
            this.ActivateProduct();
        }

        private void IgnoreExtraSpaces_CheckedChanged(object sender, EventArgs e)
        {
            Options.IgnoreExtraSpaces = (sender as CheckEdit).Checked;
        }

        private void IgnoreEmptyValues_CheckedChanged(object sender, EventArgs e)
        {
            Options.IgnoreEmptyValues = (sender as CheckEdit).Checked;
        }

        private void cbMergeUniqueValues_CheckedChanged(object sender, EventArgs e)
        {
            Options.MergeUniqueValues = (sender as CheckEdit).Checked;
        }

        private void cbMergeNonEmptyValues_CheckedChanged(object sender, EventArgs e)
        {
            Options.MergeNonEmptyValues = (sender as CheckEdit).Checked;
        }

        private void Wizard_RefreshCaption(XtraTabPage ASelectedPage)
        {

            LabelControl lbl = arrTabPageLabels[ASelectedPage] as LabelControl;
            if (lbl != null)
            {
                StepNamesPanel.SuspendLayout();
                {
                    CurrentStepIndicatorImage.Top = lbl.Top;
                    CurrentStepIndicatorImage.Height = lbl.Height;
                }
                StepNamesPanel.ResumeLayout(false);
            }

            if (ASelectedPage == tsWelcome)
            {
                this.Text = string.Format("{0}", Consts.ProductNameWithCollectionName);
            }
            else if (ASelectedPage.TabIndex > tsWelcome.TabIndex && ASelectedPage.TabIndex < tsActionColumns.TabIndex)
            {
                int stepIndex = 0;

                foreach (XtraTabPage page in pcMain.TabPages)
                {
                    bool isCurrentStep = page.TabIndex > tsWelcome.TabIndex && page.TabIndex <= ASelectedPage.TabIndex && page.PageVisible;
                    if (isCurrentStep)
                        stepIndex++;
                }

                this.Text = string.Format("{0}: Step {1}", "Combine Rows Wizard for Microsoft Excel", stepIndex);
            }
            else if (ASelectedPage == tsActionColumns)
            {
                this.Text = string.Format("{0}: Final step", "Combine Rows Wizard for Microsoft Excel");
            }
            else
            {
                this.Text = string.Format("{0}", "Combine Rows Wizard for Microsoft Excel");
            }
        }

        string GetFormattedCombinedColumnsList()
        {
            var arr = new List<string>();
            var colsLst = ActionProcess.SourceSSR.CombinedColumns;

            int ItemIndex = 0;
            for (; ItemIndex < colsLst.Count; ItemIndex++)
            {
                if (ItemIndex > 9)
                    break;
                arr.Add(string.Format(" {0}. {1}", ItemIndex + 1, colsLst[ItemIndex].Column.ColumnName));
            }

            if (colsLst.Count > MAX_SHOWED_KEY_COLUMNS_COUNT)
            {
                arr[arr.Count - 2] = @"     ·····";
                arr[arr.Count - 1] = string.Format(@"TOTAL - {0} Columns", colsLst.Count);
            }


            StringBuilder result = new StringBuilder();
            foreach (string item in arr)
                result.AppendLine(item);

            return result.ToString();
        }

        private void pcMain_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            Wizard_RefreshCaption(e.Page);

            if (e.Page != tsWelcome)
            {
                if (e.Page == tsSelectTable)
                {
                    e.Page.SelectNextControl(null, true, true, false, true);

                    if (selectedSourceRange.Range == null) {
						if ((adxExcelUtils.Application.ActiveSheet as Excel.Worksheet).ProtectContents)
								throw new EAdxExcelAddinWarning((int)adxExcelUtils.Application.appVersion >= 12 ?
								"You can not use the Combine Rows Wizard on a protected sheet!\n\nTo unprotect the sheet go to\n" +
								"Review tab -> Changes group -> Unprotect Sheet button.\nYou may be prompted for a password."
								: "You can not use the Combine Rows Wizard on a protected sheet!\n\nTo unprotect the sheet go to Tools -> Protection -> Unprotect Sheet.\nYou may be prompted for a password.");

						Excel.Range SelRange = null;
						try	{
                            SelRange = adxExcelUtils.Application.Selection as Excel.Range;
							selectedSourceRange.Range = selectSourceRangeDialog.GetExpandedRange(SelRange);
						}
						finally {
							adxExcelUtils.Application.Cursor = Excel.XlMousePointer.xlNorthwestArrow;
						}
					}

                    adxRangeUtils.RangeSelect(selectedSourceRange.Range);
                    edSourceRange.Text = SelectRangeDialog.GetAddressLocal(selectedSourceRange.Range, false);

                    AutoSelectTableTipPanel.Visible = adxRangeUtils.IsSingleCellRange(selectedSourceRange.Range);
                }
                else if (e.Page == tsKeyColumns)
                {
                    cbIgnoreExtraSpacesSSR.Checked = Options.IgnoreExtraSpaces;
                    cbIgnoreEmptyValuesSSR.Checked = Options.IgnoreEmptyValues;

                    adxRangeUtils.RangeSelect(ActionProcess.SourceSSR.DataRange);
                    cbDataRangeHasHeader.Enabled = !adxRangeUtils.HasListObject(ActionProcess.SourceSSR.DataRange);

                    if (selectedSourceRange.Changed)
                    {
                        // fill "Key Columns" tab
                        selectedSourceRange.ResetChanged();
                        cbDataRangeHasHeader.Checked = ActionProcess.SourceSSR.HasHeaderRow;
                        KeyColumnsTable_RefreshItemsCountLabels();
                    }

                    if (tblKeyColumns.FocusedNode == null && tblKeyColumns.Nodes.Count > 0)
                    {
                        tblKeyColumns.MakeNodeVisible(tblKeyColumns.Nodes.FirstNode);
                        tblKeyColumns.Nodes.FirstNode.Selected = true;
                        tblKeyColumns.FocusedNode = tblKeyColumns.Nodes.FirstNode;
                    }

                    tblKeyColumns.Select();

                }
                else if (e.Page == tsActionColumns)
                {
                    cbMergeUniqueValues.Checked = Options.MergeUniqueValues;
                    cbMergeNonEmptyValues.Checked = Options.MergeNonEmptyValues;

                    CombinedColumnsTable_HideKeyColumns();

                    if (tblCombineColumns.FocusedNode == null && tblCombineColumns.Nodes.Count > 0)
                    {
                        tblCombineColumns.MakeNodeVisible(tblCombineColumns.Nodes.FirstNode);
                        tblCombineColumns.Nodes.FirstNode.Selected = true;
                        tblCombineColumns.FocusedNode = tblCombineColumns.Nodes.FirstNode;
                    }

                    tblCombineColumns.Select();
                }
                else if (e.Page == tsFinish)
                {
                    this.FillProcessingPageInfo();
                }
            }

            RefreshButtons();
        }

        void FillProcessingPageInfo()
        {
            if (lblSingleRangeAction.Tag == null)
                lblSingleRangeAction.Tag = lblSingleRangeAction.Text;
            lblSingleRangeAction.Text = string.Format((string)lblSingleRangeAction.Tag, adxRangeUtils.AddressLocal(ActionProcess.SourceSSR.DataRange, false, false, adxExcelUtils.Application.ReferenceStyle, false, Type.Missing));
            lblSingleRangeKeyColumns.Text = GetFormattedCombinedColumnsList();
        }

        private void pcMain_SelectedPageChanging(object sender, DevExpress.XtraTab.TabPageChangingEventArgs e)
        {
            bool isForward = e.Page.TabIndex > e.PrevPage.TabIndex;
            if (!isForward)
                return;

            Control focusedControl = null;
            try
            {
                if (e.PrevPage != tsWelcome)
                {
                    if (e.PrevPage == tsSelectTable)
                    {
                        // let's make the range visible to edit it easier
                        if (selectedSourceRange != null)
                            adxRangeUtils.RangeSelect(selectedSourceRange.Range);

                        focusedControl = edSourceRange;

                        // if next button pressed - let's check the selected range
                        try {
							selectedSourceRange.Range = adxRangeUtils.RangeByAddressLocal(edSourceRange.Text);

                            if (selectedSourceRange.Changed)
                            {
                                this.ActionProcess.ValidateSourceRange(selectedSourceRange.Range);
                                ActionProcess.SourceSSR.SetBaseRange(selectedSourceRange.Range);
                            }
                        }
                        finally {
							adxExcelUtils.Application.Cursor = Excel.XlMousePointer.xlNorthwestArrow;
                        }

                        focusedControl = null;
						if (adxRangeUtils.HasQueryTable(ActionProcess.SourceSSR.BaseRange))
							if (adxExcelUtils.Application.appVersion == ExcelVersion.Excel2003)
								if (adxExcelUtils.Application.Build < Consts.QUERYTABLE_WARNING_EXCEL2003_AFTER_SP2_HOTFIX_BUILD) // expiry day - 16 Apr 2009 (http://technet.microsoft.com/en-us/excel/security/ee691831.aspx)
									throw new EAdxExcelAddinWarning("Your worksheet contains a Query Table.\nFor correct work with Query Table data please update your Microsoft Excel.\nSelect Help -> Check for Updates from the Excel menu.");
                    }
                    else if (e.PrevPage == tsKeyColumns)
                    {
                        focusedControl = null;
                        ActionProcess.ValidateSourceRange(ActionProcess.SourceSSR.DataRange);

                        focusedControl = tblKeyColumns;
                        this.KeyColumnsTable_Validate();
                    }
                    else if (e.PrevPage == tsActionColumns)
                    {
                        focusedControl = tblCombineColumns;
                        this.CombinedColumnsTable_Validate();
                    }
                }
            }
            catch (EAdxExcelAddinException ex)
            {
                if (focusedControl != null)
                {
                    this.ActiveControl = focusedControl;

                    if (focusedControl is DevExpress.XtraEditors.ButtonEdit)
                    {
                        var editor = focusedControl as DevExpress.XtraEditors.ButtonEdit;
                        editor.SelectAll();
                    }
                    else if (focusedControl is DevExpress.XtraTreeList.TreeList)
                    {
                        var treeList = focusedControl as DevExpress.XtraTreeList.TreeList;
                        if (treeList.FocusedNode == null)
                        {
                            treeList.Nodes.FirstNode.Selected = true;
                            treeList.FocusedNode = treeList.Nodes.FirstNode;
                        }
                    }
                }

                e.Cancel = true;

                if (!(ex is EAdxExcelAddinAbortException))
                {
                    if (ex is EAdxExcelAddinWarning)
                    {
                        if (ex is EDRETooManyKeyColumnsWarning)
                            MessageBoxHtml.Show(ex.Message,
                                "Too many columns selected for comparison",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Exclamation);
                        else
                            MessageBoxHtml.Show(ex.Message,
                                "Combine Rows Wizard for Microsoft Excel",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Exclamation);
                    }
                    else if (ex is EAdxExcelUtilsException && (ex as EAdxExcelUtilsException).ErrorCode == 3)
                    { // Invalid range passed
                        MessageBoxHtml.Show("Please select the valid range.",
                                "Combine Rows Wizard for Microsoft Excel",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Exclamation);
                    }
                    else
                    {
                        throw;
                    }
                }
            }
            catch
            {
                e.Cancel = true;
                throw;
            }
        }

        private void pcMain_Selected(object sender, DevExpress.XtraTab.TabPageEventArgs e)
        {

        }

        private void RangeInputbox_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            ButtonEdit ctrl = sender as ButtonEdit;

            try
            {
                string edTxt = ctrl.Text.Trim();

                Excel.Range srcRange = string.IsNullOrEmpty(edTxt)
						? null
						: adxRangeUtils.RangeByAddressLocal(edTxt);

				if (DialogResult.OK == selectSourceRangeDialog.ShowDialog(srcRange, ctrl)) {
					selectedSourceRange.Range = selectSourceRangeDialog.GetSelectedRange();

					adxRangeUtils.RangeSelect(selectedSourceRange.Range);

					ctrl.Text = SelectRangeDialog.GetAddressLocal(selectedSourceRange.Range, false);
					ctrl.SelectAll();
				}
            }
            catch (EAdxExcelAddinException ex)
            {
                if (ex is EAdxExcelAddinWarning)
                {
                    MessageBoxHtml.Show(ex.Message,
                                        "Combine Rows Wizard for Microsoft Excel",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Exclamation);
                }
                else if (ex is EAdxExcelUtilsException && (ex as EAdxExcelUtilsException).ErrorCode == 3)
                { // Invalid range passed
                    MessageBoxHtml.Show("Please select the valid range.",
                                        "Combine Rows Wizard for Microsoft Excel",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Exclamation);
                }
                else
                {
                    throw;
                }
            }
        }

        private void cbRangeHasHeader_CheckedChanged(object sender, EventArgs e)
        {
            if (sender == cbDataRangeHasHeader)
            {
                ActionProcess.SourceSSR.HasHeaderRow = cbDataRangeHasHeader.Checked;
                adxRangeUtils.RangeSelect(ActionProcess.SourceSSR.DataRange);
            }
        }



        private void btnSelectAllKeyColumns_Click(object sender, EventArgs e)
        {
            if (sender == btnSelectAllKeyColumns)
                KeyColumnsTable_SetAllColumnsChecked(true);
            else if (sender == btnUnselectAllKeyColumns)
                KeyColumnsTable_SetAllColumnsChecked(false);
        }



    }
}
