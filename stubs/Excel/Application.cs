// Stand-in for Excel's Application object (Microsoft.Office.Interop.Excel.Application): the workbooks, the active
// sheet and window, the selection and its SheetSelectionChange event, the application settings, the international
// separators of its culture, version and main window handle. The host program creates it (new ApplicationClass()),
// opens or adds workbooks (Workbooks.Open / Workbooks.Add) and sets Hwnd and UserControl.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Excel
{
    public class ApplicationClass : Application
    {
        internal readonly List<WorkbookClass> workbooks = new List<WorkbookClass>();
        internal WorkbookClass activeWorkbook;
        private readonly WorkbooksClass workbooksCollection;
        private readonly LanguageSettingsClass languageSettings;
        private object statusBar = false;

        public ApplicationClass()
        {
            Culture = CultureInfo.CurrentCulture;
            workbooksCollection = new WorkbooksClass(this);
            languageSettings = new LanguageSettingsClass(this);
            AutoCorrect = new AutoCorrect();
            Calculation = XlCalculation.xlCalculationAutomatic;
            ScreenUpdating = true;
            EnableEvents = true;
            DisplayAlerts = true;
            Interactive = true;
            UserControl = true;
        }

        public event AppEvents_SheetSelectionChangeEventHandler SheetSelectionChange;

        /// <summary>The culture whose separators and language the application reports.</summary>
        public CultureInfo Culture { get; set; }

        public AutoCorrect AutoCorrect { get; private set; }

        public object ActiveSheet
        {
            get { return activeWorkbook != null ? activeWorkbook.ActiveSheet : null; }
        }

        public Window ActiveWindow
        {
            get { return activeWorkbook != null ? activeWorkbook.window : null; }
        }

        public Workbook ActiveWorkbook
        {
            get { return activeWorkbook; }
        }

        public object Selection
        {
            get
            {
                WorksheetClass sheet = ActiveSheet as WorksheetClass;
                return sheet != null ? new RangeClass(sheet, sheet.selection) : null;
            }
        }

        public Workbooks Workbooks
        {
            get { return workbooksCollection; }
        }

        public Range Intersect(Range Arg1, Range Arg2)
        {
            RangeClass a = (RangeClass)Arg1, b = (RangeClass)Arg2;
            if (a.sheet != b.sheet)
                throw RangeClass.Error();
            List<Rect> areas = new List<Rect>();
            foreach (Rect x in a.areas)
                foreach (Rect y in b.areas)
                {
                    Rect r = new Rect(Math.Max(x.R1, y.R1), Math.Max(x.C1, y.C1), Math.Min(x.R2, y.R2), Math.Min(x.C2, y.C2));
                    if (r.R1 <= r.R2 && r.C1 <= r.C2)
                        areas.Add(r);
                }
            return areas.Count > 0 ? new RangeClass(a.sheet, areas) : null;
        }

        public Range Union(Range Arg1, Range Arg2)
        {
            RangeClass a = (RangeClass)Arg1, b = (RangeClass)Arg2;
            if (a.sheet != b.sheet)
                throw RangeClass.Error();
            List<Rect> areas = new List<Rect>(a.areas);
            areas.AddRange(b.areas);
            // areas that together form a rectangle become one area, as in Excel
            bool merged = true;
            while (merged)
            {
                merged = false;
                for (int i = 0; i < areas.Count && !merged; i++)
                    for (int j = 0; j < areas.Count && !merged; j++)
                    {
                        if (i == j)
                            continue;
                        Rect x = areas[i], y = areas[j];
                        bool inside = y.R1 >= x.R1 && y.R2 <= x.R2 && y.C1 >= x.C1 && y.C2 <= x.C2;
                        bool side = x.R1 == y.R1 && x.R2 == y.R2 && y.C1 == x.C2 + 1;
                        bool below = x.C1 == y.C1 && x.C2 == y.C2 && y.R1 == x.R2 + 1;
                        if (inside || side || below)
                        {
                            areas[i] = new Rect(x.R1, x.C1, Math.Max(x.R2, y.R2), Math.Max(x.C2, y.C2));
                            areas.RemoveAt(j);
                            merged = true;
                        }
                    }
            }
            return new RangeClass(a.sheet, areas);
        }

        /// <summary>
        /// Only the decimal, thousands and list separators are answered here and any other index
        /// throws, whereas Excel returns a value for each of its international settings.
        /// </summary>
        public object get_International(object Index)
        {
            switch ((XlApplicationInternational)Convert.ToInt32(Index))
            {
                case XlApplicationInternational.xlDecimalSeparator:
                    return Culture.NumberFormat.NumberDecimalSeparator;
                case XlApplicationInternational.xlThousandsSeparator:
                    return Culture.NumberFormat.NumberGroupSeparator;
                case XlApplicationInternational.xlListSeparator:
                    return Culture.TextInfo.ListSeparator;
            }
            throw RangeClass.Error();
        }

        public LanguageSettings LanguageSettings
        {
            get { return languageSettings; }
        }

        public bool UserControl { get; set; }

        /// <summary>
        /// Always 14.0 and build 7268 in this stub, while Excel reports the version and build that
        /// are installed.
        /// </summary>
        public string Version
        {
            get { return "14.0"; }
        }

        public int Build
        {
            get { return 7268; }
        }

        /// <summary>The main window handle; the host sets it to its main window.</summary>
        public int Hwnd { get; set; }

        public XlCalculation Calculation { get; set; }
        public bool ScreenUpdating { get; set; }
        public bool EnableEvents { get; set; }
        public bool DisplayAlerts { get; set; }
        public bool Interactive { get; set; }
        public bool DisplayClipboardWindow { get; set; }
        public XlCutCopyMode CutCopyMode { get; set; }

        /// <summary>False while Excel shows its own status text, else the text that was set.</summary>
        public object StatusBar
        {
            get { return statusBar; }
            set { statusBar = value is bool && !(bool)value ? (object)false : Convert.ToString(value); }
        }

        internal void OnSheetSelectionChange(WorksheetClass sheet, RangeClass target)
        {
            if (EnableEvents && SheetSelectionChange != null)
                SheetSelectionChange(sheet, target);
        }
    }

    /// <summary>Application.AutoCorrect, read late-bound by the add-in.</summary>
    public class AutoCorrect
    {
        public AutoCorrect()
        {
            AutoExpandListRange = true;
        }

        public bool AutoExpandListRange { get; set; }
    }

    internal class LanguageSettingsClass : LanguageSettings
    {
        private readonly ApplicationClass application;

        internal LanguageSettingsClass(ApplicationClass application)
        {
            this.application = application;
        }

        /// <summary>
        /// The Id argument is ignored and the culture's LCID comes back for every kind, while Excel
        /// can give different IDs for the install and user-interface languages.
        /// </summary>
        public int get_LanguageID(MsoAppLanguageID Id)
        {
            return application.Culture.LCID;
        }
    }

    internal class WorkbooksClass : Workbooks
    {
        private readonly ApplicationClass application;
        private int created;

        internal WorkbooksClass(ApplicationClass application)
        {
            this.application = application;
        }

        /// <summary>
        /// Template is ignored and a blank book with one sheet results, whereas Excel builds the
        /// new workbook from the template file or sheet type it is given.
        /// </summary>
        public Workbook Add(object Template = null)
        {
            created++;
            WorkbookClass book = new WorkbookClass(application, new ClosedXML.Excel.XLWorkbook(), "Book" + created, null);
            book.xl.AddWorksheet("Sheet1");
            return Opened(book);
        }

        public Workbook Open(string Filename)
        {
            string path = System.IO.Path.GetFullPath(Filename);
            WorkbookClass book = new WorkbookClass(application, new ClosedXML.Excel.XLWorkbook(path), System.IO.Path.GetFileName(path), path);
            return Opened(book);
        }

        private Workbook Opened(WorkbookClass book)
        {
            application.workbooks.Add(book);
            book.Activate();
            return book;
        }

        public IEnumerator GetEnumerator()
        {
            return application.workbooks.ToArray().GetEnumerator();
        }
    }

    internal class SheetsClass : Sheets
    {
        private readonly List<WorksheetClass> sheets;

        internal SheetsClass(List<WorksheetClass> sheets)
        {
            this.sheets = sheets;
        }

        public int Count
        {
            get { return sheets.Count; }
        }

        public object this[object Index]
        {
            get
            {
                if (Index is string)
                {
                    WorksheetClass found = sheets.Find(s => string.Equals(s.Name, (string)Index, StringComparison.OrdinalIgnoreCase));
                    if (found == null)
                        throw RangeClass.Error();
                    return found;
                }
                int i = Convert.ToInt32(Index);
                if (i < 1 || i > sheets.Count)
                    throw RangeClass.Error();
                return sheets[i - 1];
            }
        }

        public IEnumerator GetEnumerator()
        {
            return sheets.GetEnumerator();
        }
    }

    internal class WindowClass : Window
    {
        private readonly WorkbookClass workbook;

        internal WindowClass(WorkbookClass workbook)
        {
            this.workbook = workbook;
        }

        /// <summary>Only the active sheet is selected: the stand-in groups no sheets.</summary>
        public Sheets SelectedSheets
        {
            get { return new SheetsClass(new List<WorksheetClass> { (WorksheetClass)workbook.ActiveSheet }); }
        }
    }
}
