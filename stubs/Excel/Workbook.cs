// Stand-in for Excel's Workbook, Worksheet, ListObject and PivotTable objects (Microsoft.Office.Interop.Excel) over
// ClosedXML's workbook: sheets, the active sheet and its selection, protection, "Marked as Final", copy and delete
// of sheets, tables and pivot tables, Save and SaveAs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public class WorkbookClass : Workbook
    {
        internal readonly ApplicationClass application;
        internal readonly XLWorkbook xl;
        internal readonly WindowClass window;
        private readonly Dictionary<IXLWorksheet, WorksheetClass> sheets = new Dictionary<IXLWorksheet, WorksheetClass>();
        private WorksheetClass activeSheet;
        private string name;
        private string fullName;

        internal WorkbookClass(ApplicationClass application, XLWorkbook xl, string name, string fullName)
        {
            this.application = application;
            this.xl = xl;
            this.name = name;
            this.fullName = fullName;
            window = new WindowClass(this);
            Saved = true;
        }

        internal WorksheetClass Wrap(IXLWorksheet sheet)
        {
            WorksheetClass result;
            if (!sheets.TryGetValue(sheet, out result))
            {
                result = new WorksheetClass(this, sheet);
                sheets.Add(sheet, result);
            }
            return result;
        }

        internal List<WorksheetClass> SheetList()
        {
            List<WorksheetClass> list = new List<WorksheetClass>();
            foreach (IXLWorksheet sheet in xl.Worksheets)
                list.Add(Wrap(sheet));
            return list;
        }

        internal void SetActiveSheet(WorksheetClass sheet)
        {
            activeSheet = sheet;
        }

        public string Name
        {
            get { return name; }
        }

        public string Path
        {
            get { return fullName != null ? System.IO.Path.GetDirectoryName(fullName) : string.Empty; }
        }

        public bool Saved { get; set; }

        public Sheets Worksheets
        {
            get { return new SheetsClass(SheetList()); }
        }

        public object ActiveSheet
        {
            get
            {
                List<WorksheetClass> list = SheetList();
                if (activeSheet == null || !list.Contains(activeSheet))
                    activeSheet = list.Count > 0 ? list[0] : null;
                return activeSheet;
            }
        }

        public bool ProtectStructure
        {
            get { return xl.IsProtected; }
        }

        public bool ReadOnly
        {
            // Read from the file's read-only attribute at each call, unlike Excel, where ReadOnly
            // tells whether the workbook was opened read-only.
            get { return fullName != null && File.Exists(fullName) && (File.GetAttributes(fullName) & FileAttributes.ReadOnly) != 0; }
        }

        /// <summary>A workbook that is shared (several users editing at once); ClosedXML opens none such.</summary>
        public bool MultiUserEditing
        {
            get { return false; }
        }

        /// <summary>"Marked as Final": the document property _MarkAsFinal, as Excel stores it.</summary>
        public bool Final
        {
            get
            {
                foreach (IXLCustomProperty property in xl.CustomProperties)
                    if (property.Name == "_MarkAsFinal")
                        return property.Value is bool && (bool)property.Value;
                return false;
            }
            set
            {
                foreach (IXLCustomProperty property in xl.CustomProperties)
                    if (property.Name == "_MarkAsFinal")
                    {
                        xl.CustomProperties.Delete("_MarkAsFinal");
                        break;
                    }
                if (value)
                    xl.CustomProperties.Add("_MarkAsFinal", true);
            }
        }

        /// <summary>ClosedXML reads no VBA project, so no opened workbook has one.</summary>
        public bool HasVBProject
        {
            get { return false; }
        }

        public void Activate()
        {
            application.activeWorkbook = this;
        }

        public void Save()
        {
            if (fullName == null)
                SaveAs(System.IO.Path.Combine(Environment.CurrentDirectory, name + ".xlsx"));
            else
            {
                xl.SaveAs(fullName);
                Saved = true;
            }
        }

        public void SaveAs(object Filename)
        {
            fullName = System.IO.Path.GetFullPath(Convert.ToString(Filename));
            name = System.IO.Path.GetFileName(fullName);
            xl.SaveAs(fullName);
            Saved = true;
        }

        public void SaveCopyAs(object Filename)
        {
            xl.SaveAs(System.IO.Path.GetFullPath(Convert.ToString(Filename)));
        }
    }

    public class WorksheetClass : Worksheet
    {
        internal readonly WorkbookClass book;
        internal readonly IXLWorksheet xl;
        internal List<Rect> selection = new List<Rect> { new Rect(1, 1, 1, 1) };
        internal int sortFields;

        internal WorksheetClass(WorkbookClass book, IXLWorksheet xl)
        {
            this.book = book;
            this.xl = xl;
        }

        internal ApplicationClass Application
        {
            get { return book.application; }
        }

        public string Name
        {
            get { return xl.Name; }
            set { xl.Name = value; }
        }

        public int Index
        {
            get { return xl.Position; }
        }

        public object Parent
        {
            get { return book; }
        }

        public Range Cells
        {
            get { return new RangeClass(this, Rect.Sheet, RangeKind.Cells); }
        }

        public Range Rows
        {
            get { return new RangeClass(this, Rect.Sheet, RangeKind.Rows); }
        }

        public Range Columns
        {
            get { return new RangeClass(this, Rect.Sheet, RangeKind.Columns); }
        }

        public Range UsedRange
        {
            get
            {
                IXLRange used = xl.RangeUsed();
                if (used == null)
                    return new RangeClass(this, new Rect(1, 1, 1, 1));
                return new RangeClass(this, new Rect(used.RangeAddress.FirstAddress.RowNumber, used.RangeAddress.FirstAddress.ColumnNumber,
                    used.RangeAddress.LastAddress.RowNumber, used.RangeAddress.LastAddress.ColumnNumber));
            }
        }

        public Range get_Range(object Cell1, object Cell2 = null)
        {
            RangeClass first = Cell1 as RangeClass ?? RangeClass.Parse(Convert.ToString(Cell1), this);
            if (Cell2 == null || Cell2 == Type.Missing)
                return first;
            RangeClass second = Cell2 as RangeClass ?? RangeClass.Parse(Convert.ToString(Cell2), this);
            Rect a = first.areas[0], b = second.areas[0];
            return new RangeClass(this, new Rect(Math.Min(a.R1, b.R1), Math.Min(a.C1, b.C1), Math.Max(a.R2, b.R2), Math.Max(a.C2, b.C2)));
        }

        public bool ProtectContents
        {
            get { return xl.IsProtected; }
        }

        /// <summary>
        /// Takes only the password, unlike Excel's Worksheet.Protect, which also takes
        /// DrawingObjects, Contents, Scenarios, UserInterfaceOnly and the Allow options.
        /// </summary>
        public void Protect(object Password = null)
        {
            if (Password is string)
                xl.Protect((string)Password);
            else
                xl.Protect();
        }

        public void Unprotect(object Password = null)
        {
            if (Password is string)
                xl.Unprotect((string)Password);
            else
                xl.Unprotect();
        }

        /// <summary>The sheet's "Transition formula evaluation" option (Lotus rules), off unless set; xlsx does not keep it.</summary>
        public bool TransitionExpEval { get; set; }

        public Sort Sort
        {
            get { return new SortClass(this); }
        }

        public void Activate()
        {
            book.SetActiveSheet(this);
            book.Activate();
        }

        public void Copy(object Before = null, object After = null)
        {
            string baseName = Name.Length > 26 ? Name.Substring(0, 26) : Name;
            string copyName = baseName;
            for (int i = 2; book.xl.Worksheets.Contains(copyName); i++)
                copyName = string.Format("{0} ({1})", baseName, i);
            // The copy always stays in this workbook, even when neither Before nor After is given;
            // Excel puts the copy into a new workbook in that case.
            IXLWorksheet copy = xl.CopyTo(copyName);
            WorksheetClass before = Before as WorksheetClass, after = After as WorksheetClass;
            if (before != null)
                copy.Position = before.Index;
            else if (after != null)
                copy.Position = after.Index + 1;
            WorksheetClass result = book.Wrap(copy);
            result.selection = new List<Rect>(selection);
            result.Activate();
            book.Saved = false;
        }

        public void Delete()
        {
            // Nothing here refuses to delete the last sheet or asks for confirmation, unlike
            // Excel, which will not delete the only visible sheet and, with DisplayAlerts on, asks
            // first.
            xl.Delete();
            book.Saved = false;
        }
    }

    internal class SortClass : Sort, SortFields
    {
        private readonly WorksheetClass sheet;

        internal SortClass(WorksheetClass sheet)
        {
            this.sheet = sheet;
        }

        public SortFields SortFields
        {
            get { return this; }
        }

        public void Clear()
        {
            sheet.sortFields = 0;
        }
    }

    internal class ListObjectClass : ListObject, ListRows
    {
        private readonly WorksheetClass sheet;
        internal readonly IXLTable table;

        internal ListObjectClass(WorksheetClass sheet, IXLTable table)
        {
            this.sheet = sheet;
            this.table = table;
        }

        public Range Range
        {
            get { return new RangeClass(sheet, RangeClass.ToRect(table.RangeAddress)); }
        }

        public bool ShowHeaders
        {
            get { return table.ShowHeaderRow; }
        }

        public ListRows ListRows
        {
            get { return this; }
        }

        public ListColumns ListColumns
        {
            get { return new ColumnsCount(table.ColumnCount()); }
        }

        int ListRows.Count
        {
            get { return table.DataRange != null ? table.DataRange.RowCount() : 0; }
        }

        public void Resize(Range Range)
        {
            Rect r = ((RangeClass)Range).areas[0];
            table.Resize(sheet.xl.Range(r.R1, r.C1, r.R2, r.C2));
        }

        private class ColumnsCount : ListColumns
        {
            private readonly int count;

            internal ColumnsCount(int count)
            {
                this.count = count;
            }

            public int Count
            {
                get { return count; }
            }
        }
    }

    internal class PivotTableClass : PivotTable
    {
    }

    internal class AreasClass : Areas
    {
        private readonly RangeClass range;

        internal AreasClass(RangeClass range)
        {
            this.range = range;
        }

        public int Count
        {
            get { return range.areas.Count; }
        }

        public Range this[int Index]
        {
            get { return new RangeClass(range.sheet, range.areas[Index - 1], range.kind); }
        }

        public IEnumerator GetEnumerator()
        {
            for (int i = 1; i <= Count; i++)
                yield return this[i];
        }
    }
}
