/*
 * Drives the wizard's two column grids and its on-screen progress while a run is under way. When
 * the source range's column names are filled, Source_AfterFillColumnNames rebuilds or refreshes
 * the key-columns grid and then the combined-columns grid. A checkbox edit in either grid flips
 * that node's check state and refreshes the count labels. ActionProcess callbacks put the form
 * into a busy state before the run starts, show the processed row count as rows go by, and at the
 * end either close with OK or turn the stop button into a close button. The remaining members
 * custom-paint the focused cell and selected combobox items, read the workbook's palette colors
 * and handle the toolbar buttons.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;
using Excel = Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.XLCombineRows.Actions;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XLCombineRows.Classes;

namespace ObroVik.AddIns.XLCombineRows.Forms
{
    public partial class crwWizard : XtraForm
    {
        /// <summary>
        /// Custom-paints only the focused node, and only while the tree has focus; every other cell
        /// keeps default painting. After the default paint, it draws a one-pixel frame with a 50%
        /// hatch of the cell's back and fore colors. The top and bottom lines are drawn on every
        /// cell. The left edge is drawn on visible index 0 unless checkboxes take that spot, and
        /// the right edge where the visible index equals the column count minus one.
        /// </summary>
        private void tblKeyColumns_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            var treeList = sender as TreeList;

            if (treeList.FocusedNode != e.Node || !treeList.Focused)
                return;

            var g = e.Graphics;
            var r = e.Bounds;

            treeList.Painter.DefaultPaintHelper.DrawNodeCell(e);

            var borderColor = e.Appearance.BackColor;
            var buttonColor = e.Appearance.ForeColor;

            var hb = new HatchBrush(System.Drawing.Drawing2D.HatchStyle.Percent50, borderColor, buttonColor);

            if (e.Column.VisibleIndex == 0 && !treeList.OptionsView.ShowCheckBoxes)
            {
                g.FillRectangle(hb, new Rectangle(r.X, r.Y, 1, r.Height));
            }
            if (e.Column.VisibleIndex == treeList.Columns.Count - 1)
            {
                g.FillRectangle(hb, new Rectangle(r.Right - 1, r.Y, 1, r.Height));
            }
            // The top and bottom lines run one pixel wider than the cell.
            g.FillRectangle(hb, new Rectangle(r.X, r.Y, r.Width + 1, 1));
            g.FillRectangle(hb, new Rectangle(r.X, r.Bottom - 1, r.Width + 1, 1));
            hb.Dispose();
            // Marks the event handled so the grid does not paint this cell again over the frame.
            e.Handled = true;
        }

        /// <summary>
        /// Runs while the edit is still in progress, so the node holds the old value. The new check
        /// state is the negation of what is stored, and it is applied through
        /// KeyColumnsTable_SetChecked before the labels are recounted.
        /// </summary>
        private void tblKeyColumns_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            if (e.Node == null)
                return;

            if (e.Column == CheckboxColumnSSR)
            {
                var chk = !((bool)e.Node.GetValue(CheckboxColumnSSR));
                KeyColumnsTable_SetChecked(e.Node, chk);
                KeyColumnsTable_RefreshItemsCountLabels();
            }
        }

        private void ActionProcess_ProcessRows(ActionProcess Sender)
        {
            // Called as rows are processed; shows the running total of processed rows.
            lblRowsCount.Text = Sender.ProcessedRowsCount.ToString();
        }

        private void ActionProcess_AfterFinish(ActionProcess Sender, bool Success)
        {
            Application.DoEvents();
            this.Cursor = Cursors.Default;

            // On success the modal wizard closes with OK. On failure it stays open, and the stop
            // button becomes a Close button that returns Cancel and answers the Escape key through
            // CancelButton.
            if (Success)
            {
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                btnStop.Text = "&Close";
                btnStop.DialogResult = DialogResult.Cancel;
                this.CancelButton = btnStop;
            }
        }

        private void ActionProcess_BeforeStart(ActionProcess Sender)
        {
            Application.DoEvents();
            this.Cursor = Cursors.WaitCursor;

            // Turns off form-level key preview for the run, then shows the progress panel and the
            // row-count labels.
            this.KeyPreview = false;
            pnlActionProgress.Visible = true;
            lblRowsCountLabel.Visible = true;
            lblRowsCount.Visible = true;
        }

        private void Source_AfterFillColumnNames(object sender, bool AOnlyRefreshText)
        {
            tblKeyColumns_Populate(AOnlyRefreshText);
            CombinedColumnsTable_Populate(AOnlyRefreshText);
        }

        #region .tblKeyColumns Table Methods.

        /// <summary>
        /// When AOnlyRefreshText is true and nodes already exist, the nodes are kept. Otherwise
        /// they are rebuilt, one per source range column, each tagged with its column object and
        /// starting unchecked with empty texts. The loop below then writes each column's name and
        /// the shown text of its first data-range cell. It indexes nodes by column position, so it
        /// relies on the nodes lining up with RangeColumns.
        /// </summary>
        private void tblKeyColumns_Populate(bool AOnlyRefreshText)
        {
            tblKeyColumns.BeginUnboundLoad();
            try
            {
                if (AOnlyRefreshText && tblKeyColumns.Nodes.Count > 0)
                {
                    // Do nothing.
                }
                else
                {
                    tblKeyColumns.Nodes.Clear();
                    for (int i = 0; i < ActionProcess.SourceSSR.RangeColumns.Count; i++)
                    {
                        tblKeyColumns.AppendNode(new object[] { false, string.Empty, string.Empty }, -1, ActionProcess.SourceSSR.RangeColumns[i]);
                    }
                }

                Excel.Range oRange = null;
                int iCnt = 0;

                int iFirstRowDelta = 1;
                while (iCnt < ActionProcess.SourceSSR.RangeColumns.Count)
                {
                    var node = tblKeyColumns.Nodes[iCnt];
                    // Excel cells are 1-based: row 1 of the data range, column iCnt + 1. For
                    // example, the third node (iCnt 2) reads Cells[1, 3].
                    oRange = (Excel.Range)ActionProcess.SourceSSR.DataRange.Cells[1, iFirstRowDelta];

                    node.SetValue(NamesColumnSSR, ActionProcess.SourceSSR.RangeColumns[iCnt].ColumnName);
                    node.SetValue(FirstRangeRowContentSSR, oRange.Text);

                    // Releases each cell's COM reference inside the loop, so references to Excel
                    // ranges do not pile up.
                    adxUtils.ReleaseComObject(oRange);
                    iCnt += 1;
                    iFirstRowDelta += 1;
                }
            }
            finally
            {
                // Sits in finally so the grid resumes updating even if an Excel call throws part
                // way through.
                tblKeyColumns.EndUnboundLoad();
            }
        }
        #endregion .tblKeyColumns Table Methods.

        private void FillPatternColors(Excel.Workbook workbook)
        {
            // Rebuilds arrCellPatternColors from the workbook palette in palette order, so list
            // index i - 1 holds palette entry i.
            int colorVal = 0;
            arrCellPatternColors.Clear();
             
            for(int i = 1; i <= 56; i++) 
            {
                // Reads palette indices 1 through 56. The value comes back as a boxed double, so
                // it is unboxed as double before narrowing to int. FromOle reads it as an OLE
                // color.
                colorVal = (int)(double)workbook.get_Colors(i);
                arrCellPatternColors.Add(System.Drawing.ColorTranslator.FromOle(colorVal));
            }
        }

        private void xdrWizard_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void xdrWizard_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        /// <summary>
        /// Focuses the given column in the focused row and opens its in-place editor. It drops the
        /// list down only when that editor is a ComboBoxEdit.
        /// </summary>
        private static void ShowColumnComboboxPopup(TreeListColumn treeListColumn)
        {
            var treeList = treeListColumn.TreeList;

            treeList.FocusedColumn = treeListColumn;
            treeList.ShowEditor();
            var ed = treeList.ActiveEditor as ComboBoxEdit;
            if (ed != null)
            {
                ed.ShowPopup();
            }
        }

        /// <summary>
        /// Paints only selected items. It fills the item bounds with the grid's focused-cell back
        /// color, then draws the text in the focused-cell fore color from x = 2 with the width cut
        /// by 4, so the dropdown highlight matches the grid's focused cell.
        /// </summary>
        private static void DrawSelectedComboboxItem(ListBoxDrawItemEventArgs e, TreeList treeList)
        {
            if ((e.State & DrawItemState.Selected) == 0)
                return;

            using (var brush = new SolidBrush(treeList.Appearance.FocusedCell.BackColor))
                e.Cache.FillRectangle(brush, e.Bounds);

            var r = new Rectangle(2, e.Bounds.Top, e.Bounds.Width - 4, e.Bounds.Height);
            e.Cache.DrawString(e.Item.ToString(), e.Appearance.Font, e.Cache.GetSolidBrush(treeList.Appearance.FocusedCell.ForeColor), r, e.Appearance.GetStringFormat());
            e.Handled = true;
        }

#region Bar Buttons Event Handlers

        private void btnAbout_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Shows the about form over the current tab page, then updates the info panels from
            // the same thread-info object before it is disposed.
            using (var ati = new AdxThreadInfo())
            {
                ati.ShowAboutForm(false, pcMain.SelectedTabPage);
                UpdateInfoPanelsState(ati);
            }
        }

        private void btnHelp_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ShowHelp();
        }

        private void btnSupport_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            String supportEmailAddress;
            using (AdxThreadInfo ati = new AdxThreadInfo())
            {
                // Process.Start hands the generated support string to the shell, which opens
                // whatever handler is registered for it.
                supportEmailAddress = ati.GenerateSupportMail();
                Process.Start(supportEmailAddress);
            }
        }

        private void btnReg_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ActivateProduct();
        }

#endregion Bar Buttons Event Handlers

#region .Combined Columns Table.

        /// <summary>
        /// The default delimiter is the first entry of Consts.ValueDelimiters.
        /// </summary>
        private object tblCombineColumns_DefaultDelimiter
        {
            get
            {
                return Consts.ValueDelimiters[0];
            }
        }


        /// <summary>
        /// Shared by the select-all and clear-all buttons. The sender decides the check state, and
        /// any other sender does nothing.
        /// </summary>
        private void btnSelectAllCombinedColumn_Click(object sender, EventArgs e)
        {
            if (sender == btnSelectAllCombinedColumn)
            {
                CombinedColumnsTable_SetAllColumnsChecked(true);
            }
            else if (sender == btnClearAllCombinedColumn)
            {
                CombinedColumnsTable_SetAllColumnsChecked(false);
            }
        }

        /// <summary>
        /// Same old-value negation as in the key-columns grid. When a row becomes checked, it also
        /// opens the delimiter dropdown in the focused row, so a delimiter can be chosen right
        /// away.
        /// </summary>
        private void tblCombineColumns_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            if (e.Node == null)
                return;

            if (e.Column == colCombineColumnChecked)
            {
                var chk = !((bool)e.Node.GetValue(colCombineColumnChecked));
                CombinedColumnsTable_SetChecked(e.Node, chk);
                CombinedColumnsTable_RefreshItemsCountLabels();
                if (chk)
                {
                    ShowColumnComboboxPopup(colCombineColumnDelimiter);
                }
            }
        }

        /// <summary>
        /// Hands selected-item painting to the shared helper, using the combined-columns grid's
        /// focused colors.
        /// </summary>
        private void DelimiterRepositoryItemComboBox_DrawItem(object sender, ListBoxDrawItemEventArgs e)
        {
            if ((e.State & DrawItemState.Selected) == 0)
                return;

            DrawSelectedComboboxItem(e, tblCombineColumns);
        }

        private void DelimiterRepositoryItemComboBox_CloseUp(object sender, CloseUpEventArgs e)
        {
            // The choice is accepted unless the popup was cancelled.
            e.AcceptValue = !(e.CloseMode == PopupCloseMode.Cancel);

            // Writes an accepted delimiter straight into the focused node and remembers it as the
            // last used delimiter. A non-null choice on an unchecked row also checks that row, so
            // picking a delimiter includes the column.
            if (e.AcceptValue && tblCombineColumns.FocusedColumn == colCombineColumnDelimiter)
            {
                var node = tblCombineColumns.FocusedNode;
                node.SetValue(tblCombineColumns.FocusedColumn, e.Value);
                tblCombineColumns_lastUsedDelimiter = node.GetValue(tblCombineColumns.FocusedColumn);

                var checkRow = (e.Value != null) && (!(bool)node.GetValue(colCombineColumnChecked));
                if (checkRow)
                {
                    CombinedColumnsTable_SetChecked(node, true);
                    CombinedColumnsTable_RefreshItemsCountLabels();
                }
            }
        }

        /// <summary>
        /// Replaces all items with the given delimiters between BeginUpdate and EndUpdate, so the
        /// list redraws once. EndUpdate is in finally so the collection is not left in update mode
        /// if an add throws.
        /// </summary>
        private void FillDelimiterTypeComboBox(ComboBoxItemCollection delimiterComboboxItems, System.Collections.Generic.IEnumerable<ValueDelimiter> values)
        {
            delimiterComboboxItems.BeginUpdate();
            try
            {
                delimiterComboboxItems.Clear();
                foreach (ValueDelimiter vd in values)
                {
                    delimiterComboboxItems.Add(vd);
                }
            }
            finally
            {
                delimiterComboboxItems.EndUpdate();
            }
        }

        private void tblCombineColumns_ShownEditor(object sender, EventArgs e)
        {
            var treeList = sender as TreeList;
            var editor = treeList.ActiveEditor;

            // While the delimiter editor holds focus, it uses the system window colors instead of
            // the colors it took from the cell.
            if (treeList.FocusedColumn == colCombineColumnDelimiter && editor != null && editor.EditorContainsFocus)
            {
                editor.BackColor = SystemColors.Window;
                editor.ForeColor = SystemColors.WindowText;
            }
        }
#endregion .Combined Columns Table.

        protected override void Dispose(bool disposing)
        {
            // The designer's component container is disposed only on an explicit dispose, not from
            // the finalizer path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
