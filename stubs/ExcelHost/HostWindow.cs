// Stand-in for Excel's main window (class XLMAIN) and its sheet window (class EXCEL7): the ribbon controls the
// add-in created, the active sheet as a grid whose selection is the application's Selection, the sheet tabs
// and Save.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using ObroVik.MSO;

namespace ExcelHost
{
    class HostWindow : Form
    {
        readonly Excel.ApplicationClass app;
        readonly ToolStrip ribbon = new ToolStrip();
        readonly ToolStrip sheetTabs = new ToolStrip();
        readonly SheetGrid grid;

        public HostWindow(Excel.ApplicationClass app)
        {
            this.app = app;
            grid = new SheetGrid(app);
            Size = new Size(900, 600);
            ribbon.GripStyle = ToolStripGripStyle.Hidden;
            ribbon.ImageScalingSize = new Size(32, 32);
            sheetTabs.Dock = DockStyle.Bottom;
            sheetTabs.GripStyle = ToolStripGripStyle.Hidden;
            Controls.Add(grid);
            Controls.Add(sheetTabs);
            Controls.Add(ribbon);
            Activated += delegate { RefreshSheet(); };
            Application.Idle += onIdle;
            FormClosed += delegate { Application.Idle -= onIdle; };
            RefreshSheet();
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ClassName = "XLMAIN";
                return cp;
            }
        }

        /// <summary>
        /// One strip: each tab's caption, then its groups' captions and their buttons.
        /// </summary>
        public void ShowRibbon(IContainer container)
        {
            foreach (ADXRibbonTab tab in container.Components.OfType<ADXRibbonTab>())
            {
                ribbon.Items.Add(new ToolStripLabel(tab.Caption) { Font = new Font(Font, FontStyle.Bold), Tag = tab });
                foreach (ADXRibbonGroup group in tab.Controls.OfType<ADXRibbonGroup>())
                {
                    ribbon.Items.Add(new ToolStripSeparator());
                    ribbon.Items.Add(new ToolStripLabel(group.Caption) { ForeColor = SystemColors.GrayText, Tag = group });
                    // Only ADXRibbonButton controls get an item; any other kind of control in a
                    // group is not shown, unlike Excel's ribbon.
                    foreach (ADXRibbonButton button in group.Controls.OfType<ADXRibbonButton>())
                    {
                        ToolStripButton item = new ToolStripButton(button.Caption) { Tag = button };
                        if (button.Glyph != null)
                            item.Image = button.Glyph.ToBitmap();
                        if (button.Size == ADXRibbonXControlSize.Large)
                            item.TextImageRelation = TextImageRelation.ImageAboveText;
                        item.ToolTipText = button.ScreenTip + "\n" + button.SuperTip;
                        item.Click += delegate
                        {
                            button.OnAction(false);
                            RefreshSheet();
                        };
                        ribbon.Items.Add(item);
                    }
                }
            }
        }

        void onIdle(object sender, EventArgs e)
        {
            foreach (ToolStripItem item in ribbon.Items)
            {
                ADXRibbonButton button = item.Tag as ADXRibbonButton;
                if (button != null)
                {
                    item.Enabled = button.Enabled;
                    item.Visible = button.Visible;
                }
            }
        }

        /// <summary>
        /// Shows the active sheet again, as the add-in may have changed its cells or added sheets.
        /// </summary>
        public void RefreshSheet()
        {
            Excel.Workbook book = app.ActiveWorkbook;
            Text = book.Name + " - Microsoft Excel";
            sheetTabs.Items.Clear();
            // Every sheet in Worksheets gets a tab, unlike Excel, which shows no tab for a hidden
            // sheet.
            foreach (Excel.Worksheet sheet in book.Worksheets)
            {
                Excel.Worksheet s = sheet;
                ToolStripButton tabItem = new ToolStripButton(s.Name) { Checked = s == app.ActiveSheet };
                tabItem.Click += delegate
                {
                    s.Activate();
                    RefreshSheet();
                };
                sheetTabs.Items.Add(tabItem);
            }
            ToolStripButton save = new ToolStripButton("Save") { Alignment = ToolStripItemAlignment.Right };
            save.Click += onSave_Click;
            sheetTabs.Items.Add(save);
            grid.ShowSheet((Excel.Worksheet)app.ActiveSheet);
        }

        void onSave_Click(object sender, EventArgs e)
        {
            Excel.Workbook book = app.ActiveWorkbook;
            if (!string.IsNullOrEmpty(book.Path))
            {
                book.Save();
                return;
            }
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = "Excel workbook (*.xlsx)|*.xlsx", FileName = book.Name + ".xlsx" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    book.SaveAs(dialog.FileName);
            }
            RefreshSheet();
        }
    }

    /// <summary>
    /// The sheet window: a grid over the sheet's cells; edits set the cell's value or formula.
    /// </summary>
    class SheetGrid : DataGridView
    {
        readonly Excel.ApplicationClass app;
        Excel.Worksheet sheet;
        int editRow = -1, editColumn = -1;
        bool syncing;

        public SheetGrid(Excel.ApplicationClass app)
        {
            this.app = app;
            Dock = DockStyle.Fill;
            VirtualMode = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            RowHeadersWidth = 50;
            SelectionMode = DataGridViewSelectionMode.CellSelect;
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ClassName = "EXCEL7";
                return cp;
            }
        }

        public void ShowSheet(Excel.Worksheet sheet)
        {
            this.sheet = sheet;
            Excel.Range used = sheet.UsedRange;
            // The grid holds only the used range plus a margin, with at least 100 rows and 26
            // columns, unlike Excel's sheet window, which reaches all 1,048,576 rows and 16,384
            // columns; a selection that starts beyond the grid is not shown.
            int rows = Math.Max(100, used.Row + used.Rows.Count + 20);
            int columns = Math.Max(26, used.Column + used.Columns.Count + 5);
            if (ColumnCount != columns)
            {
                ColumnCount = columns;
                for (int c = 0; c < columns; c++)
                {
                    Columns[c].HeaderText = ColumnName(c + 1);
                    Columns[c].SortMode = DataGridViewColumnSortMode.NotSortable;
                }
            }
            if (RowCount != rows)
            {
                RowCount = rows;
                for (int r = 0; r < rows; r++)
                    Rows[r].HeaderCell.Value = (r + 1).ToString();
            }
            Excel.Range selected = app.Selection as Excel.Range;
            if (selected != null && selected.Row <= rows && selected.Column <= columns)
            {
                syncing = true;
                CurrentCell = this[selected.Column - 1, selected.Row - 1];
                ClearSelection();
                int lastRow = Math.Min(rows, selected.Row + selected.Rows.Count - 1);
                int lastColumn = Math.Min(columns, selected.Column + selected.Columns.Count - 1);
                for (int r = selected.Row; r <= lastRow; r++)
                    for (int c = selected.Column; c <= lastColumn; c++)
                        this[c - 1, r - 1].Selected = true;
                syncing = false;
            }
            Invalidate();
        }

        static string ColumnName(int column)
        {
            string name = "";
            for (; column > 0; column = (column - 1) / 26)
                name = (char)('A' + (column - 1) % 26) + name;
            return name;
        }

        Excel.Range Cell(int rowIndex, int columnIndex)
        {
            return (Excel.Range)sheet.Cells[rowIndex + 1, columnIndex + 1];
        }

        protected override void OnCellValueNeeded(DataGridViewCellValueEventArgs e)
        {
            Excel.Range cell = Cell(e.RowIndex, e.ColumnIndex);
            string formula = cell.Formula as string;
            if (e.RowIndex == editRow && e.ColumnIndex == editColumn && !string.IsNullOrEmpty(formula) && formula.StartsWith("="))
                e.Value = formula;
            else
                e.Value = cell.Text;
        }

        protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
        {
            editRow = e.RowIndex;
            editColumn = e.ColumnIndex;
            base.OnCellBeginEdit(e);
        }

        protected override void OnCellEndEdit(DataGridViewCellEventArgs e)
        {
            editRow = editColumn = -1;
            base.OnCellEndEdit(e);
            InvalidateCell(e.ColumnIndex, e.RowIndex);
        }

        protected override void OnCellValuePushed(DataGridViewCellValueEventArgs e)
        {
            Excel.Range cell = Cell(e.RowIndex, e.ColumnIndex);
            string text = Convert.ToString(e.Value);
            double number;
            // Only a formula or a number in the current culture is recognised; a date, time or
            // percentage is stored as text, unlike Excel, which converts such entries.
            if (text.StartsWith("="))
                cell.Formula = text;
            else if (double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out number))
                cell.Value2 = number;
            else if (text.Length == 0)
                cell.ClearContents();
            else
                cell.Value2 = text;
            Invalidate();
        }

        protected override void OnSelectionChanged(EventArgs e)
        {
            base.OnSelectionChanged(e);
            if (sheet == null || syncing || SelectedCells.Count == 0)
                return;
            DataGridViewCell[] cells = SelectedCells.Cast<DataGridViewCell>().ToArray();
            // Cells picked apart with Ctrl become the one rectangle that spans them all, unlike
            // Excel, where such a selection keeps its separate areas.
            int r1 = cells.Min(c => c.RowIndex), r2 = cells.Max(c => c.RowIndex);
            int c1 = cells.Min(c => c.ColumnIndex), c2 = cells.Max(c => c.ColumnIndex);
            sheet.get_Range(Cell(r1, c1), Cell(r2, c2)).Select();
        }
    }
}
