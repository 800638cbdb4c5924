// Stand-in for the Excel host's object model (the Microsoft.Office.Interop.Excel primary interop assembly and the
// Microsoft.Office.Core names it uses): the interfaces and enums as Excel's interop declares them, for the members
// the program calls. Application.cs, Workbook.cs and Range.cs implement them over ClosedXML.
using System.Collections;

namespace Microsoft.Office.Core
{
    /// <summary>
    /// Only two of Office's language-ID kinds are declared here; Office's enum has more, such as
    /// the help and execution-mode languages.
    /// </summary>
    public enum MsoAppLanguageID
    {
        msoLanguageIDInstall = 1,
        msoLanguageIDUI = 2
    }

    public interface LanguageSettings
    {
        int get_LanguageID(MsoAppLanguageID Id);
    }
}

namespace Microsoft.Office.Interop.Excel
{
    using Microsoft.Office.Core;

    /// <summary>
    /// Only three of Excel's international setting indexes are declared in this stub.
    /// </summary>
    public enum XlApplicationInternational { xlDecimalSeparator = 3, xlThousandsSeparator = 4, xlListSeparator = 5 }

    public enum XlAutoFillType { xlFillDefault = 0, xlFillCopy = 1, xlFillSeries = 2 }

    public enum XlCalculation { xlCalculationAutomatic = -4105, xlCalculationManual = -4135, xlCalculationSemiautomatic = 2 }

    public enum XlCellType { xlCellTypeFormulas = -4123, xlCellTypeConstants = 2, xlCellTypeBlanks = 4 }

    public enum XlCutCopyMode { xlCopy = 1, xlCut = 2 }

    public enum XlDeleteShiftDirection { xlShiftToLeft = -4159, xlShiftUp = -4162 }

    public enum XlInsertShiftDirection { xlShiftDown = -4121, xlShiftToRight = -4161 }

    public enum XlReferenceStyle { xlA1 = 1, xlR1C1 = -4150 }

    public enum XlSortDataOption { xlSortNormal = 0, xlSortTextAsNumbers = 1 }

    public enum XlSortMethod { xlPinYin = 1, xlStroke = 2 }

    public enum XlSortOrder { xlAscending = 1, xlDescending = 2 }

    public enum XlSortOrientation { xlSortColumns = 1, xlSortRows = 2 }

    public enum XlSpecialCellsValue { xlNumbers = 1, xlTextValues = 2, xlLogical = 4, xlErrors = 16 }

    public enum XlYesNoGuess { xlGuess = 0, xlYes = 1, xlNo = 2 }

    public delegate void AppEvents_SheetSelectionChangeEventHandler(object Sh, Range Target);

    public interface AppEvents_Event
    {
        event AppEvents_SheetSelectionChangeEventHandler SheetSelectionChange;
    }

    /// <summary>
    /// Holds only the members the program reaches; Excel's Application interface declares many
    /// more, which code built against this one cannot call.
    /// </summary>
    public interface _Application
    {
        object ActiveSheet { get; }
        Window ActiveWindow { get; }
        Workbook ActiveWorkbook { get; }
        object Selection { get; }
        Workbooks Workbooks { get; }
        Range Intersect(Range Arg1, Range Arg2);
        Range Union(Range Arg1, Range Arg2);
        object get_International(object Index);
        LanguageSettings LanguageSettings { get; }
        bool UserControl { get; set; }
        string Version { get; }
        int Build { get; }
        int Hwnd { get; }
        XlCalculation Calculation { get; set; }
        bool ScreenUpdating { get; set; }
        bool EnableEvents { get; set; }
        bool DisplayAlerts { get; set; }
        bool Interactive { get; set; }
        bool DisplayClipboardWindow { get; set; }
        XlCutCopyMode CutCopyMode { get; set; }
        object StatusBar { get; set; }
    }

    public interface Application : _Application, AppEvents_Event
    {
    }

    public interface Workbooks : IEnumerable
    {
        Workbook Add(object Template = null);
        Workbook Open(string Filename);
    }

    public interface _Workbook
    {
        string Name { get; }
        string Path { get; }
        Sheets Worksheets { get; }
        object ActiveSheet { get; }
        bool ProtectStructure { get; }
        bool ReadOnly { get; }
        bool MultiUserEditing { get; }
        bool Final { get; set; }
        bool HasVBProject { get; }
        void Activate();
        void Save();
        void SaveAs(object Filename);
        void SaveCopyAs(object Filename);
    }

    public interface Workbook : _Workbook
    {
    }

    public interface Sheets : IEnumerable
    {
        int Count { get; }
        object this[object Index] { get; }
    }

    public interface Window
    {
        Sheets SelectedSheets { get; }
    }

    public interface _Worksheet
    {
        string Name { get; set; }
        object Parent { get; }
        Range Cells { get; }
        Range Rows { get; }
        Range Columns { get; }
        Range UsedRange { get; }
        Range get_Range(object Cell1, object Cell2 = null);
        bool ProtectContents { get; }
        void Protect(object Password = null);
        void Unprotect(object Password = null);
        bool TransitionExpEval { get; set; }
        Sort Sort { get; }
        void Activate();
        void Copy(object Before = null, object After = null);
        void Delete();
    }

    public interface Worksheet : _Worksheet
    {
    }

    public interface Sort
    {
        SortFields SortFields { get; }
    }

    public interface SortFields
    {
        void Clear();
    }

    public interface Areas : IEnumerable
    {
        int Count { get; }
        Range this[int Index] { get; }
    }

    public interface ListObject
    {
        Range Range { get; }
        bool ShowHeaders { get; }
        ListRows ListRows { get; }
        ListColumns ListColumns { get; }
        void Resize(Range Range);
    }

    public interface ListRows
    {
        int Count { get; }
    }

    public interface ListColumns
    {
        int Count { get; }
    }

    /// <summary>
    /// Declares no members, so the object Range.PivotTable returns can only be tested for presence,
    /// unlike Excel's PivotTable with its fields and refresh methods.
    /// </summary>
    public interface PivotTable
    {
    }

    public interface Range : IEnumerable
    {
        object this[object RowIndex, object ColumnIndex = null] { get; set; }
        Range Cells { get; }
        Range Rows { get; }
        Range Columns { get; }
        Range EntireRow { get; }
        Range EntireColumn { get; }
        Range CurrentRegion { get; }
        Areas Areas { get; }
        int Count { get; }
        int Row { get; }
        int Column { get; }
        Worksheet Worksheet { get; }
        Range get_Offset(object RowOffset, object ColumnOffset);
        Range get_Resize(object RowSize, object ColumnSize);
        string get_Address(object RowAbsolute = null, object ColumnAbsolute = null, XlReferenceStyle ReferenceStyle = XlReferenceStyle.xlA1, object External = null, object RelativeTo = null);
        string get_AddressLocal(object RowAbsolute = null, object ColumnAbsolute = null, XlReferenceStyle ReferenceStyle = XlReferenceStyle.xlA1, object External = null, object RelativeTo = null);
        object Value2 { get; set; }
        void set_Value(object RangeValueDataType, object value);
        object Text { get; }
        object Formula { get; set; }
        object FormulaR1C1 { get; set; }
        object NumberFormat { get; set; }
        object Hidden { get; set; }
        object ColumnWidth { get; set; }
        object MergeCells { get; }
        object Merge(object Across = null);
        object OutlineLevel { get; set; }
        ListObject ListObject { get; }
        object PivotTable { get; }
        Range SpecialCells(XlCellType Type, object Value = null);
        object Select();
        object Clear();
        object ClearContents();
        object Copy(object Destination = null);
        object Delete(object Shift = null);
        object Insert(object Shift = null, object CopyOrigin = null);
        object AutoFill(Range Destination, XlAutoFillType Type = XlAutoFillType.xlFillDefault);
        object Sort(object Key1, XlSortOrder Order1, object Key2, object Type, XlSortOrder Order2, object Key3, XlSortOrder Order3,
            XlYesNoGuess Header, object OrderCustom, object MatchCase, XlSortOrientation Orientation, XlSortMethod SortMethod,
            XlSortDataOption DataOption1, XlSortDataOption DataOption2, XlSortDataOption DataOption3);
    }
}
