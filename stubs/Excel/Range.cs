// Stand-in for Excel's Range object (Microsoft.Office.Interop.Excel.Range) over ClosedXML's cells: A1 and R1C1
// addresses, Cells/Rows/Columns, offsets and sizes, values (Value2: a 1-based object[,] for several cells), displayed
// text, formulas with their computed results, number formats, Sort, AutoFill, Clear, Copy, Delete and Insert with
// their shifts, hidden rows, merged cells, outlines, tables, pivot tables, special cells and the selection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    internal enum RangeKind { Cells, Rows, Columns }

    internal struct Rect
    {
        internal const int MaxRow = 1048576;
        internal const int MaxColumn = 16384;
        internal static readonly Rect Sheet = new Rect(1, 1, MaxRow, MaxColumn);

        internal int R1, C1, R2, C2;

        internal Rect(int r1, int c1, int r2, int c2)
        {
            R1 = r1; C1 = c1; R2 = r2; C2 = c2;
        }

        internal int Rows { get { return R2 - R1 + 1; } }
        internal int Columns { get { return C2 - C1 + 1; } }
        internal bool WholeRows { get { return C1 == 1 && C2 == MaxColumn; } }
        internal bool WholeColumns { get { return R1 == 1 && R2 == MaxRow; } }

        internal bool Contains(int r, int c)
        {
            return r >= R1 && r <= R2 && c >= C1 && c <= C2;
        }
    }

    public class RangeClass : Range
    {
        internal readonly WorksheetClass sheet;
        internal readonly List<Rect> areas;
        internal readonly RangeKind kind;

        internal RangeClass(WorksheetClass sheet, Rect area, RangeKind kind = RangeKind.Cells)
            : this(sheet, new List<Rect> { area }, kind)
        {
        }

        internal RangeClass(WorksheetClass sheet, IEnumerable<Rect> areas, RangeKind kind = RangeKind.Cells)
        {
            this.sheet = sheet;
            this.areas = new List<Rect>(areas);
            this.kind = kind;
            foreach (Rect a in this.areas)
                if (a.R1 < 1 || a.C1 < 1 || a.R2 > Rect.MaxRow || a.C2 > Rect.MaxColumn || a.R1 > a.R2 || a.C1 > a.C2)
                    throw Error();
        }

        internal static COMException Error(string message = "Exception from HRESULT: 0x800A03EC")
        {
            return new COMException(message, unchecked((int)0x800A03EC));
        }

        internal static bool IsMissing(object value)
        {
            return value == null || value is System.Reflection.Missing;
        }

        internal static Rect ToRect(IXLRangeAddress address)
        {
            return new Rect(address.FirstAddress.RowNumber, address.FirstAddress.ColumnNumber, address.LastAddress.RowNumber, address.LastAddress.ColumnNumber);
        }

        private Rect First
        {
            get { return areas[0]; }
        }

        private IXLWorksheet Xl
        {
            get { return sheet.xl; }
        }

        private CultureInfo Culture
        {
            get { return sheet.Application.Culture; }
        }

        private IXLRange XlRange(Rect a)
        {
            return Xl.Range(a.R1, a.C1, a.R2, a.C2);
        }

        private RangeClass Cell(int row, int column)
        {
            return new RangeClass(sheet, new Rect(row, column, row, column));
        }

        private void Changed()
        {
            sheet.book.Saved = false;
        }

        /// <summary>The part of an area that lies within the cells in use (an empty area when none is).</summary>
        private Rect Clamp(Rect a)
        {
            IXLCell last = Xl.LastCellUsed(XLCellsUsedOptions.All);
            if (last == null)
                return new Rect(a.R1, a.C1, a.R1 - 1, a.C1 - 1);
            return new Rect(a.R1, a.C1, Math.Min(a.R2, last.Address.RowNumber), Math.Min(a.C2, last.Address.ColumnNumber));
        }

        private static IEnumerable<int[]> Positions(Rect a)
        {
            for (int r = a.R1; r <= a.R2; r++)
                for (int c = a.C1; c <= a.C2; c++)
                    yield return new[] { r, c };
        }

        #region Cells, rows, columns, offsets

        public object this[object RowIndex, object ColumnIndex = null]
        {
            get
            {
                int index = Convert.ToInt32(RowIndex);
                Rect f = First;
                if (IsMissing(ColumnIndex))
                {
                    switch (kind)
                    {
                        case RangeKind.Rows:
                            return new RangeClass(sheet, new Rect(f.R1 + index - 1, f.C1, f.R1 + index - 1, f.C2), RangeKind.Rows);
                        case RangeKind.Columns:
                            return new RangeClass(sheet, new Rect(f.R1, f.C1 + index - 1, f.R2, f.C1 + index - 1), RangeKind.Columns);
                        default:
                            return Cell(f.R1 + (index - 1) / f.Columns, f.C1 + (index - 1) % f.Columns);
                    }
                }
                return Cell(f.R1 + index - 1, f.C1 + Convert.ToInt32(ColumnIndex) - 1);
            }
            set
            {
                ((RangeClass)this[RowIndex, ColumnIndex]).Value2 = value;
            }
        }

        public Range Cells
        {
            get { return new RangeClass(sheet, areas); }
        }

        public Range Rows
        {
            get { return new RangeClass(sheet, areas, RangeKind.Rows); }
        }

        public Range Columns
        {
            get { return new RangeClass(sheet, areas, RangeKind.Columns); }
        }

        public Range EntireRow
        {
            get { return new RangeClass(sheet, areas.ConvertAll(a => new Rect(a.R1, 1, a.R2, Rect.MaxColumn)), RangeKind.Rows); }
        }

        public Range EntireColumn
        {
            get { return new RangeClass(sheet, areas.ConvertAll(a => new Rect(1, a.C1, Rect.MaxRow, a.C2)), RangeKind.Columns); }
        }

        /// <summary>The block around the range bounded by empty rows and columns.</summary>
        public Range CurrentRegion
        {
            get
            {
                Rect r = First;
                Rect used = Clamp(Rect.Sheet);
                bool grown = true;
                while (grown)
                {
                    grown = false;
                    int c1 = Math.Max(1, r.C1 - 1), c2 = Math.Min(Rect.MaxColumn, r.C2 + 1);
                    if (r.R1 > 1 && AnyContents(new Rect(r.R1 - 1, c1, r.R1 - 1, c2)))
                    {
                        r.R1--; grown = true;
                    }
                    if (r.R2 < used.R2 && AnyContents(new Rect(r.R2 + 1, c1, r.R2 + 1, c2)))
                    {
                        r.R2++; grown = true;
                    }
                    int r1 = Math.Max(1, r.R1 - 1), r2 = Math.Min(Rect.MaxRow, r.R2 + 1);
                    if (r.C1 > 1 && AnyContents(new Rect(r1, r.C1 - 1, r2, r.C1 - 1)))
                    {
                        r.C1--; grown = true;
                    }
                    if (r.C2 < used.C2 && AnyContents(new Rect(r1, r.C2 + 1, r2, r.C2 + 1)))
                    {
                        r.C2++; grown = true;
                    }
                }
                return new RangeClass(sheet, r);
            }
        }

        private bool AnyContents(Rect a)
        {
            foreach (int[] p in Positions(Clamp(a)))
                if (!Xl.Cell(p[0], p[1]).IsEmpty(XLCellsUsedOptions.Contents))
                    return true;
            return false;
        }

        public Areas Areas
        {
            get { return new AreasClass(this); }
        }

        public int Count
        {
            get
            {
                long count = 0;
                foreach (Rect a in areas)
                    count += kind == RangeKind.Rows ? a.Rows : kind == RangeKind.Columns ? a.Columns : (long)a.Rows * a.Columns;
                if (count > int.MaxValue)
                    throw Error();
                return (int)count;
            }
        }

        public int Row
        {
            get { return First.R1; }
        }

        public int Column
        {
            get { return First.C1; }
        }

        public Worksheet Worksheet
        {
            get { return sheet; }
        }

        public Range get_Offset(object RowOffset, object ColumnOffset)
        {
            int dr = IsMissing(RowOffset) ? 0 : Convert.ToInt32(RowOffset);
            int dc = IsMissing(ColumnOffset) ? 0 : Convert.ToInt32(ColumnOffset);
            return new RangeClass(sheet, areas.ConvertAll(a => new Rect(a.R1 + dr, a.C1 + dc, a.R2 + dr, a.C2 + dc)), kind);
        }

        public Range get_Resize(object RowSize, object ColumnSize)
        {
            Rect f = First;
            int rows = IsMissing(RowSize) ? f.Rows : Convert.ToInt32(RowSize);
            int columns = IsMissing(ColumnSize) ? f.Columns : Convert.ToInt32(ColumnSize);
            return new RangeClass(sheet, new Rect(f.R1, f.C1, f.R1 + rows - 1, f.C1 + columns - 1));
        }

        public IEnumerator GetEnumerator()
        {
            foreach (Rect a in areas)
            {
                if (kind == RangeKind.Rows)
                    for (int r = a.R1; r <= a.R2; r++)
                        yield return new RangeClass(sheet, new Rect(r, a.C1, r, a.C2), RangeKind.Rows);
                else if (kind == RangeKind.Columns)
                    for (int c = a.C1; c <= a.C2; c++)
                        yield return new RangeClass(sheet, new Rect(a.R1, c, a.R2, c), RangeKind.Columns);
                else
                    foreach (int[] p in Positions(a))
                        yield return Cell(p[0], p[1]);
            }
        }

        #endregion

        #region Addresses

        public string get_Address(object RowAbsolute = null, object ColumnAbsolute = null, XlReferenceStyle ReferenceStyle = XlReferenceStyle.xlA1, object External = null, object RelativeTo = null)
        {
            return Address(RowAbsolute, ColumnAbsolute, ReferenceStyle, External, RelativeTo, ",");
        }

        public string get_AddressLocal(object RowAbsolute = null, object ColumnAbsolute = null, XlReferenceStyle ReferenceStyle = XlReferenceStyle.xlA1, object External = null, object RelativeTo = null)
        {
            return Address(RowAbsolute, ColumnAbsolute, ReferenceStyle, External, RelativeTo, Culture.TextInfo.ListSeparator);
        }

        private string Address(object rowAbsolute, object columnAbsolute, XlReferenceStyle style, object external, object relativeTo, string separator)
        {
            bool rowAbs = IsMissing(rowAbsolute) || Convert.ToBoolean(rowAbsolute);
            bool colAbs = IsMissing(columnAbsolute) || Convert.ToBoolean(columnAbsolute);
            RangeClass origin = relativeTo as RangeClass;
            int originRow = origin != null ? origin.Row : 1, originColumn = origin != null ? origin.Column : 1;
            string prefix = string.Empty;
            if (!IsMissing(external) && Convert.ToBoolean(external))
                prefix = QuoteSheet("[" + sheet.book.Name + "]" + sheet.Name) + "!";
            List<string> parts = new List<string>();
            foreach (Rect a in areas)
            {
                string r1 = RowRef(a.R1, rowAbs, style, originRow), r2 = RowRef(a.R2, rowAbs, style, originRow);
                string c1 = ColumnRef(a.C1, colAbs, style, originColumn), c2 = ColumnRef(a.C2, colAbs, style, originColumn);
                string text;
                if (a.WholeRows)
                    text = style == XlReferenceStyle.xlR1C1 && a.R1 == a.R2 ? r1 : r1 + ":" + r2;
                else if (a.WholeColumns)
                    text = style == XlReferenceStyle.xlR1C1 && a.C1 == a.C2 ? c1 : c1 + ":" + c2;
                else if (a.R1 == a.R2 && a.C1 == a.C2)
                    text = CellRef(r1, c1, style);
                else
                    text = CellRef(r1, c1, style) + ":" + CellRef(r2, c2, style);
                parts.Add(prefix + text);
            }
            return string.Join(separator, parts.ToArray());
        }

        private static string CellRef(string row, string column, XlReferenceStyle style)
        {
            return style == XlReferenceStyle.xlR1C1 ? row + column : column + row;
        }

        private static string RowRef(int row, bool absolute, XlReferenceStyle style, int origin)
        {
            if (style != XlReferenceStyle.xlR1C1)
                return (absolute ? "$" : string.Empty) + row;
            if (absolute)
                return "R" + row;
            return row == origin ? "R" : "R[" + (row - origin) + "]";
        }

        private static string ColumnRef(int column, bool absolute, XlReferenceStyle style, int origin)
        {
            if (style != XlReferenceStyle.xlR1C1)
                return (absolute ? "$" : string.Empty) + ColumnName(column);
            if (absolute)
                return "C" + column;
            return column == origin ? "C" : "C[" + (column - origin) + "]";
        }

        internal static string ColumnName(int column)
        {
            string name = string.Empty;
            for (; column > 0; column = (column - 1) / 26)
                name = (char)('A' + (column - 1) % 26) + name;
            return name;
        }

        private static string QuoteSheet(string name)
        {
            foreach (char ch in name)
                if (!char.IsLetterOrDigit(ch) && ch != '_' && ch != '.' && ch != '[' && ch != ']')
                    return "'" + name.Replace("'", "''") + "'";
            return name;
        }

        /// <summary>A1 references as Excel reads them ("$A$1:B2", "A:C", "1:3", "'Sheet 1'!A1", "[Book1.xlsx]Sheet1!A1", areas split by commas).</summary>
        internal static RangeClass Parse(string text, WorksheetClass context)
        {
            // Defined names and the space operator for intersections are not resolved and end in
            // an error here, while Excel's Range accepts both.
            WorksheetClass target = context;
            List<Rect> areas = new List<Rect>();
            foreach (string part in SplitOutsideQuotes(text ?? string.Empty, ','))
            {
                string reference = part.Trim();
                int bang = reference.LastIndexOf('!');
                if (bang >= 0)
                {
                    target = FindSheet(reference.Substring(0, bang), context);
                    reference = reference.Substring(bang + 1);
                }
                areas.Add(ParseArea(reference.Replace("$", string.Empty)));
            }
            if (areas.Count == 0)
                throw Error();
            return new RangeClass(target, areas);
        }

        private static IEnumerable<string> SplitOutsideQuotes(string text, char separator)
        {
            bool quoted = false;
            int start = 0;
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '\'')
                    quoted = !quoted;
                else if (text[i] == separator && !quoted)
                {
                    yield return text.Substring(start, i - start);
                    start = i + 1;
                }
            }
            if (text.Trim().Length > 0)
                yield return text.Substring(start);
        }

        private static WorksheetClass FindSheet(string name, WorksheetClass context)
        {
            if (name.Length > 1 && name[0] == '\'' && name[name.Length - 1] == '\'')
                name = name.Substring(1, name.Length - 2).Replace("''", "'");
            WorkbookClass book = context.book;
            if (name.StartsWith("["))
            {
                int close = name.IndexOf(']');
                if (close < 0)
                    throw Error();
                string bookName = name.Substring(1, close - 1);
                book = context.Application.workbooks.Find(w => string.Equals(w.Name, bookName, StringComparison.OrdinalIgnoreCase));
                name = name.Substring(close + 1);
                if (book == null)
                    throw Error();
            }
            WorksheetClass found = book.SheetList().Find(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));
            if (found == null)
                throw Error();
            return found;
        }

        private static Rect ParseArea(string text)
        {
            string[] ends = text.Split(':');
            if (ends.Length > 2 || ends[0].Length == 0)
                throw Error();
            int row1, column1, row2, column2;
            SplitRef(ends[0], out row1, out column1);
            SplitRef(ends[ends.Length - 1], out row2, out column2);
            if (ends.Length == 1 && (row1 == 0 || column1 == 0))
                throw Error();
            if ((row1 == 0) != (row2 == 0) || (column1 == 0) != (column2 == 0))
                throw Error();
            if (row1 == 0)
            {
                row1 = 1; row2 = Rect.MaxRow;
            }
            if (column1 == 0)
            {
                column1 = 1; column2 = Rect.MaxColumn;
            }
            return new Rect(Math.Min(row1, row2), Math.Min(column1, column2), Math.Max(row1, row2), Math.Max(column1, column2));
        }

        private static void SplitRef(string text, out int row, out int column)
        {
            int i = 0;
            column = 0;
            for (; i < text.Length && char.IsLetter(text[i]); i++)
                column = column * 26 + (char.ToUpperInvariant(text[i]) - 'A' + 1);
            row = 0;
            if (i < text.Length && !int.TryParse(text.Substring(i), NumberStyles.None, CultureInfo.InvariantCulture, out row))
                throw Error();
            if (i == 0 && row == 0 || row > Rect.MaxRow || column > Rect.MaxColumn || (i > 0 && !IsLetters(text.Substring(0, i))))
                throw Error();
        }

        private static bool IsLetters(string text)
        {
            foreach (char ch in text)
                if ((ch < 'A' || ch > 'Z') && (ch < 'a' || ch > 'z'))
                    return false;
            return true;
        }

        #endregion

        #region Values and formulas

        private static readonly Dictionary<XLError, int> errorCodes = new Dictionary<XLError, int>
        {
            { XLError.NullValue, -2146826288 }, { XLError.DivisionByZero, -2146826281 }, { XLError.IncompatibleValue, -2146826273 },
            { XLError.CellReference, -2146826265 }, { XLError.NameNotRecognized, -2146826259 }, { XLError.NumberInvalid, -2146826252 },
            { XLError.NoValueAvailable, -2146826246 }
        };

        private static object CellValue(IXLCell cell, bool dates)
        {
            XLCellValue value = cell.Value;
            switch (value.Type)
            {
                case XLDataType.Blank:
                    return null;
                case XLDataType.Boolean:
                    return value.GetBoolean();
                case XLDataType.Number:
                    return value.GetNumber();
                case XLDataType.Text:
                    return value.GetText();
                case XLDataType.Error:
                    return errorCodes[value.GetError()];
                case XLDataType.DateTime:
                    return dates ? (object)value.GetDateTime() : value.GetDateTime().ToOADate();
                default:
                    return dates ? (object)value.GetTimeSpan() : value.GetTimeSpan().TotalDays;
            }
        }

        private object Values(bool dates)
        {
            Rect f = First;
            if (f.Rows == 1 && f.Columns == 1)
                return CellValue(Xl.Cell(f.R1, f.C1), dates);
            object[,] values = (object[,])Array.CreateInstance(typeof(object), new[] { f.Rows, f.Columns }, new[] { 1, 1 });
            foreach (int[] p in Positions(Clamp(f)))
                values[p[0] - f.R1 + 1, p[1] - f.C1 + 1] = CellValue(Xl.Cell(p[0], p[1]), dates);
            return values;
        }

        /// <summary>
        /// An array smaller than the range leaves the cells past its end unchanged here, whereas
        /// Excel writes #N/A into them.
        /// </summary>
        private void SetValues(object value)
        {
            Array array = value as Array;
            foreach (Rect a in areas)
                foreach (int[] p in Positions(a))
                {
                    if (array == null)
                        SetCell(Xl.Cell(p[0], p[1]), value);
                    else if (p[0] - a.R1 < array.GetLength(0) && p[1] - a.C1 < array.GetLength(1))
                        SetCell(Xl.Cell(p[0], p[1]), array.GetValue(p[0] - a.R1 + array.GetLowerBound(0), p[1] - a.C1 + array.GetLowerBound(1)));
                }
            Changed();
        }

        /// <summary>Stores a value as Excel does when it is assigned: a string is read as if typed into the cell.</summary>
        private void SetCell(IXLCell cell, object value)
        {
            string text = value as string;
            if (IsMissing(value) || text == string.Empty)
            {
                cell.Clear(XLClearOptions.Contents);
                return;
            }
            // Times such as 10:30 and percentages such as 5% stay text here, while Excel converts
            // them into numbers with a time or percent format.
            if (text != null)
            {
                double number;
                DateTime date;
                if (cell.Style.NumberFormat.NumberFormatId == 49 || cell.Style.NumberFormat.Format == "@")
                    cell.Value = text;
                else if (text[0] == '\'')
                    cell.Value = text.Substring(1);
                else if (text[0] == '=' && text.Length > 1)
                    cell.FormulaA1 = text.Substring(1);
                else if (double.TryParse(text, NumberStyles.Float | NumberStyles.AllowThousands, Culture, out number))
                    cell.Value = number;
                else if (string.Equals(text, "TRUE", StringComparison.OrdinalIgnoreCase) || string.Equals(text, "FALSE", StringComparison.OrdinalIgnoreCase))
                    cell.Value = string.Equals(text, "TRUE", StringComparison.OrdinalIgnoreCase);
                else if (text.IndexOf(Culture.DateTimeFormat.DateSeparator, StringComparison.Ordinal) > 0 && DateTime.TryParse(text, Culture, DateTimeStyles.None, out date))
                    cell.Value = date;
                else
                    cell.Value = text;
            }
            else if (value is bool)
                cell.Value = (bool)value;
            else if (value is DateTime)
                cell.Value = (DateTime)value;
            else if (value is IConvertible && ((IConvertible)value).GetTypeCode() >= TypeCode.SByte && ((IConvertible)value).GetTypeCode() <= TypeCode.Decimal)
                cell.Value = Convert.ToDouble(value, CultureInfo.InvariantCulture);
            else
                cell.Value = Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public object Value2
        {
            get { return Values(false); }
            set { SetValues(value); }
        }

        /// <summary>
        /// RangeValueDataType is ignored and the value is stored as Value2 would store it, while
        /// Excel uses that argument to write other value forms such as XML spreadsheet data.
        /// </summary>
        public void set_Value(object RangeValueDataType, object value)
        {
            SetValues(value);
        }

        /// <summary>The displayed text of the cell; for several cells their text when all show the same, else null.</summary>
        public object Text
        {
            // The full formatted string comes back even where the column is too narrow to show it,
            // while Excel's Text gives the #### that the cell displays.
            get
            {
                string text = null;
                Rect f = First;
                Rect used = Clamp(f);
                if (used.Rows * (long)used.Columns < f.Rows * (long)f.Columns)
                    text = string.Empty;
                foreach (int[] p in Positions(used))
                {
                    string cellText = Xl.Cell(p[0], p[1]).GetFormattedString(Culture);
                    if (text != null && text != cellText)
                        return null;
                    text = cellText;
                }
                return text ?? string.Empty;
            }
        }

        private object Formulas(bool r1c1)
        {
            Rect f = First;
            Func<int, int, object> formula = (r, c) =>
            {
                IXLCell cell = Xl.Cell(r, c);
                if (cell.HasFormula)
                    return "=" + (r1c1 ? cell.FormulaR1C1 : cell.FormulaA1);
                object value = CellValue(cell, false);
                return value is bool ? ((bool)value ? "TRUE" : "FALSE") : Convert.ToString(value, CultureInfo.InvariantCulture);
            };
            if (f.Rows == 1 && f.Columns == 1)
                return formula(f.R1, f.C1);
            object[,] values = (object[,])Array.CreateInstance(typeof(object), new[] { f.Rows, f.Columns }, new[] { 1, 1 });
            foreach (int[] p in Positions(f))
                values[p[0] - f.R1 + 1, p[1] - f.C1 + 1] = formula(p[0], p[1]);
            return values;
        }

        private void SetFormulas(object value, bool r1c1)
        {
            string text = value as string;
            if (text == null || !text.StartsWith("=") || text.Length < 2)
            {
                SetValues(value);
                return;
            }
            // one formula for all cells: its references are relative to the first cell, as Excel fills them
            IXLCell first = Xl.Cell(First.R1, First.C1);
            if (r1c1)
                first.FormulaR1C1 = text.Substring(1);
            else
                first.FormulaA1 = text.Substring(1);
            string formula = first.FormulaR1C1;
            foreach (Rect a in areas)
                foreach (int[] p in Positions(a))
                    if (p[0] != First.R1 || p[1] != First.C1)
                        Xl.Cell(p[0], p[1]).FormulaR1C1 = formula;
            Changed();
        }

        public object Formula
        {
            get { return Formulas(false); }
            set { SetFormulas(value, false); }
        }

        public object FormulaR1C1
        {
            get { return Formulas(true); }
            set { SetFormulas(value, true); }
        }

        private static readonly Dictionary<int, string> builtInFormats = new Dictionary<int, string>
        {
            { 0, "General" }, { 1, "0" }, { 2, "0.00" }, { 3, "#,##0" }, { 4, "#,##0.00" }, { 9, "0%" }, { 10, "0.00%" },
            { 11, "0.00E+00" }, { 14, "m/d/yyyy" }, { 15, "d-mmm-yy" }, { 16, "d-mmm" }, { 17, "mmm-yy" }, { 18, "h:mm AM/PM" },
            { 19, "h:mm:ss AM/PM" }, { 20, "h:mm" }, { 21, "h:mm:ss" }, { 22, "m/d/yyyy h:mm" }, { 49, "@" }
        };

        private static string FormatOf(IXLCell cell)
        {
            IXLNumberFormat format = cell.Style.NumberFormat;
            string text;
            if (!string.IsNullOrEmpty(format.Format))
                return format.Format;
            return builtInFormats.TryGetValue(format.NumberFormatId, out text) ? text : "General";
        }

        public object NumberFormat
        {
            get
            {
                string format = null;
                Rect f = First;
                Rect used = Clamp(f);
                if (used.Rows * (long)used.Columns < f.Rows * (long)f.Columns)
                    format = FormatOf(Xl.Cell(f.R2, f.C2));
                foreach (int[] p in Positions(used))
                {
                    string cellFormat = FormatOf(Xl.Cell(p[0], p[1]));
                    if (format != null && format != cellFormat)
                        return null;
                    format = cellFormat;
                }
                return format;
            }
            set
            {
                string format = Convert.ToString(value, CultureInfo.InvariantCulture);
                foreach (Rect a in areas)
                {
                    IXLNumberFormat numberFormat = XlRange(a).Style.NumberFormat;
                    if (format == string.Empty || format == "General")
                        numberFormat.NumberFormatId = 0;
                    else if (format == "@")
                        numberFormat.NumberFormatId = 49;
                    else
                        numberFormat.Format = format;
                }
                Changed();
            }
        }

        #endregion

        #region Rows, columns, merged cells, outlines, tables, pivot tables

        private bool RowWise(Rect a)
        {
            return kind == RangeKind.Rows || (kind != RangeKind.Columns && !a.WholeColumns);
        }

        public object Hidden
        {
            get
            {
                Rect f = First;
                if (RowWise(f))
                {
                    for (int r = f.R1; r <= f.R2; r++)
                        if (!Xl.Row(r).IsHidden)
                            return false;
                }
                else
                {
                    for (int c = f.C1; c <= f.C2; c++)
                        if (!Xl.Column(c).IsHidden)
                            return false;
                }
                return true;
            }
            set
            {
                bool hidden = Convert.ToBoolean(value);
                foreach (Rect a in areas)
                {
                    if (!a.WholeRows && !a.WholeColumns)
                        throw Error("Unable to set the Hidden property of the Range class");
                    if (a.WholeRows)
                    {
                        if (hidden) Xl.Rows(a.R1, a.R2).Hide(); else Xl.Rows(a.R1, a.R2).Unhide();
                    }
                    else
                    {
                        if (hidden) Xl.Columns(a.C1, a.C2).Hide(); else Xl.Columns(a.C1, a.C2).Unhide();
                    }
                }
                Changed();
            }
        }

        public object ColumnWidth
        {
            // Reads the first column only, so columns of different widths still give one number;
            // Excel returns null when the widths differ.
            get { return Xl.Column(First.C1).Width; }
            set
            {
                foreach (Rect a in areas)
                    Xl.Columns(a.C1, a.C2).Width = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                Changed();
            }
        }

        /// <summary>True when every cell belongs to a merged area, false when none does, else null.</summary>
        public object MergeCells
        {
            get
            {
                long merged = 0, total = 0;
                foreach (Rect a in areas)
                {
                    total += (long)a.Rows * a.Columns;
                    foreach (IXLRange m in Xl.MergedRanges)
                    {
                        Rect r = ToRect(m.RangeAddress);
                        long rows = Math.Min(a.R2, r.R2) - Math.Max(a.R1, r.R1) + 1, columns = Math.Min(a.C2, r.C2) - Math.Max(a.C1, r.C1) + 1;
                        if (rows > 0 && columns > 0)
                            merged += rows * columns;
                    }
                }
                return merged == 0 ? (object)false : merged == total ? (object)true : null;
            }
        }

        /// <summary>
        /// Across is ignored and each area becomes one merged block, whereas Excel with Across true
        /// merges each row of the range separately.
        /// </summary>
        public object Merge(object Across = null)
        {
            foreach (Rect a in areas)
                XlRange(a).Merge();
            Changed();
            return true;
        }

        /// <summary>The outline level of the rows (of the columns for a column range), 1 for rows not grouped.</summary>
        public object OutlineLevel
        {
            get
            {
                Rect f = First;
                int level = RowWise(f) ? Xl.Row(f.R1).OutlineLevel : Xl.Column(f.C1).OutlineLevel;
                if (RowWise(f))
                {
                    for (int r = f.R1; r <= f.R2; r++)
                        if (Xl.Row(r).OutlineLevel != level)
                            return null;
                }
                else
                {
                    for (int c = f.C1; c <= f.C2; c++)
                        if (Xl.Column(c).OutlineLevel != level)
                            return null;
                }
                return level + 1;
            }
            set
            {
                int level = Convert.ToInt32(value) - 1;
                foreach (Rect a in areas)
                {
                    if (RowWise(a))
                        for (int r = a.R1; r <= a.R2; r++)
                            Xl.Row(r).OutlineLevel = level;
                    else
                        for (int c = a.C1; c <= a.C2; c++)
                            Xl.Column(c).OutlineLevel = level;
                }
                Changed();
            }
        }

        public ListObject ListObject
        {
            get
            {
                foreach (IXLTable table in Xl.Tables)
                    if (ToRect(table.RangeAddress).Contains(First.R1, First.C1))
                        return new ListObjectClass(sheet, table);
                return null;
            }
        }

        /// <summary>The pivot table that holds the range's first cell; Excel raises an error where there is none.</summary>
        public object PivotTable
        {
            get
            {
                foreach (IXLPivotTable pivot in Xl.PivotTables)
                {
                    Rect area = new Rect(pivot.TargetCell.Address.RowNumber, pivot.TargetCell.Address.ColumnNumber, pivot.TargetCell.Address.RowNumber, pivot.TargetCell.Address.ColumnNumber);
                    System.Reflection.PropertyInfo areaProperty = pivot.GetType().GetProperty("Area", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
                    object pivotArea = areaProperty != null ? areaProperty.GetValue(pivot, null) : null;
                    if (pivotArea != null)
                    {
                        try
                        {
                            area = Parse(pivotArea.ToString(), sheet).areas[0];
                        }
                        catch (COMException)
                        {
                        }
                    }
                    if (area.Contains(First.R1, First.C1))
                        return new PivotTableClass();
                }
                throw Error("Unable to get the PivotTable property of the Range class");
            }
        }

        #endregion

        #region Special cells

        private static int ValueKind(XLCellValue value)
        {
            switch (value.Type)
            {
                case XLDataType.Text:
                    return (int)XlSpecialCellsValue.xlTextValues;
                case XLDataType.Boolean:
                    return (int)XlSpecialCellsValue.xlLogical;
                case XLDataType.Error:
                    return (int)XlSpecialCellsValue.xlErrors;
                default:
                    return (int)XlSpecialCellsValue.xlNumbers;
            }
        }

        /// <summary>The blank cells, constants or formulas within the used part of the range (of the sheet for one cell).</summary>
        public Range SpecialCells(XlCellType Type, object Value = null)
        {
            int kinds = IsMissing(Value) ? 23 : Convert.ToInt32(Value);
            List<Rect> scope = new List<Rect>();
            if (Count == 1)
                scope.Add(((RangeClass)sheet.UsedRange).First);
            else
                scope = areas;
            // Matches are gathered as runs within each column, so a solid block comes back as one
            // area per column, whereas Excel reports such a block as one rectangle.
            List<Rect> found = new List<Rect>();
            foreach (Rect s in scope)
            {
                Rect a = Clamp(s);
                for (int c = a.C1; c <= a.C2; c++)
                {
                    int start = 0;
                    for (int r = a.R1; r <= a.R2 + 1; r++)
                    {
                        bool match = false;
                        if (r <= a.R2)
                        {
                            IXLCell cell = Xl.Cell(r, c);
                            if (Type == XlCellType.xlCellTypeBlanks)
                                match = !cell.HasFormula && cell.Value.IsBlank;
                            else if (Type == XlCellType.xlCellTypeFormulas)
                                match = cell.HasFormula && (ValueKind(cell.Value) & kinds) != 0;
                            else
                                match = !cell.HasFormula && !cell.Value.IsBlank && (ValueKind(cell.Value) & kinds) != 0;
                        }
                        if (match && start == 0)
                            start = r;
                        else if (!match && start != 0)
                        {
                            found.Add(new Rect(start, c, r - 1, c));
                            start = 0;
                        }
                    }
                }
            }
            if (found.Count == 0)
                throw Error("No cells were found.");
            return new RangeClass(sheet, found);
        }

        #endregion

        #region Selection, clear, copy, delete, insert

        /// <summary>
        /// The sheet is made active first, whereas Excel raises an error when a range on a sheet
        /// that is not active is selected.
        /// </summary>
        public object Select()
        {
            sheet.Activate();
            sheet.selection = new List<Rect>(areas);
            sheet.Application.OnSheetSelectionChange(sheet, this);
            return true;
        }

        public object Clear()
        {
            foreach (Rect a in areas)
                XlRange(a).Clear(XLClearOptions.All);
            Changed();
            return true;
        }

        public object ClearContents()
        {
            foreach (Rect a in areas)
                XlRange(a).Clear(XLClearOptions.Contents);
            Changed();
            return true;
        }

        /// <summary>Copies to the destination, or without one marks the range as copied (CutCopyMode).</summary>
        public object Copy(object Destination = null)
        {
            // Without a destination nothing is placed on the clipboard here, only CutCopyMode
            // changes, while Excel puts the range on the clipboard.
            RangeClass destination = Destination as RangeClass;
            if (destination == null)
            {
                sheet.Application.CutCopyMode = XlCutCopyMode.xlCopy;
                return true;
            }
            XlRange(First).CopyTo(destination.Xl.Cell(destination.Row, destination.Column));
            destination.Changed();
            return true;
        }

        public object Delete(object Shift = null)
        {
            List<Rect> ordered = new List<Rect>(areas);
            ordered.Sort((x, y) => x.C1 != y.C1 ? y.C1.CompareTo(x.C1) : y.R1.CompareTo(x.R1));
            foreach (Rect a in ordered)
            {
                if (a.WholeColumns)
                    Xl.Columns(a.C1, a.C2).Delete();
                else if (a.WholeRows)
                    Xl.Rows(a.R1, a.R2).Delete();
                else
                {
                    bool up = IsMissing(Shift) ? a.Columns > a.Rows : (XlDeleteShiftDirection)Convert.ToInt32(Shift) == XlDeleteShiftDirection.xlShiftUp;
                    XlRange(a).Delete(up ? XLShiftDeletedCells.ShiftCellsUp : XLShiftDeletedCells.ShiftCellsLeft);
                }
            }
            Changed();
            return true;
        }

        public object Insert(object Shift = null, object CopyOrigin = null)
        {
            // CopyOrigin is ignored here; Excel uses it to choose whether the new cells take their
            // format from the cells above or left, or below or right.
            Rect a = First;
            if (a.WholeColumns)
                Xl.Column(a.C1).InsertColumnsBefore(a.Columns);
            else if (a.WholeRows)
                Xl.Row(a.R1).InsertRowsAbove(a.Rows);
            else if (IsMissing(Shift) ? a.Rows > a.Columns : (XlInsertShiftDirection)Convert.ToInt32(Shift) == XlInsertShiftDirection.xlShiftToRight)
                XlRange(a).InsertColumnsBefore(a.Columns);
            else
                XlRange(a).InsertRowsAbove(a.Rows);
            Changed();
            return true;
        }

        #endregion

        #region AutoFill

        /// <summary>Fills the destination, which starts with this range, down or to the right: a series continues
        /// numbers and dates by their step (1, or a day, for a single cell), other cells are repeated.</summary>
        public object AutoFill(Range Destination, XlAutoFillType Type = XlAutoFillType.xlFillDefault)
        {
            // Only destinations that extend the source downward or to the right are accepted;
            // Excel can also fill up or to the left when the destination ends with the source.
            Rect source = First, target = ((RangeClass)Destination).First;
            bool down = target.C1 == source.C1 && target.C2 == source.C2 && target.R1 == source.R1 && target.R2 >= source.R2;
            bool right = target.R1 == source.R1 && target.R2 == source.R2 && target.C1 == source.C1 && target.C2 >= source.C2;
            if (!down && !right)
                throw Error("AutoFill method of Range class failed");
            int count = down ? source.Rows : source.Columns, length = down ? target.Rows : target.Columns;
            int lanes = down ? source.Columns : source.Rows;
            for (int lane = 0; lane < lanes; lane++)
            {
                Func<int, IXLCell> at = i => down ? Xl.Cell(source.R1 + i, source.C1 + lane) : Xl.Cell(source.R1 + lane, source.C1 + i);
                bool numeric = true, dates = true;
                for (int i = 0; i < count; i++)
                {
                    IXLCell cell = at(i);
                    numeric &= !cell.HasFormula && cell.Value.IsNumber;
                    dates &= !cell.HasFormula && cell.Value.IsDateTime;
                }
                double first = numeric ? at(0).Value.GetNumber() : dates ? at(0).Value.GetDateTime().ToOADate() : 0;
                double last = numeric ? at(count - 1).Value.GetNumber() : dates ? at(count - 1).Value.GetDateTime().ToOADate() : 0;
                double step = count > 1 ? (last - first) / (count - 1) : (Type == XlAutoFillType.xlFillSeries || dates ? 1 : 0);
                bool series = (numeric || dates) && Type != XlAutoFillType.xlFillCopy;
                for (int i = count; i < length; i++)
                {
                    IXLCell template = at(i % count), cell = at(i);
                    if (series && dates)
                        cell.Value = DateTime.FromOADate(first + step * i);
                    else if (series)
                        cell.Value = first + step * i;
                    else if (template.HasFormula)
                        cell.FormulaR1C1 = template.FormulaR1C1;
                    else
                        cell.Value = template.Value;
                    cell.Style = template.Style;
                }
            }
            Changed();
            return true;
        }

        #endregion

        #region Sort

        private int KeyColumn(object key)
        {
            if (IsMissing(key))
                return 0;
            RangeClass range = key as RangeClass ?? (RangeClass)sheet.get_Range(key);
            return range.Column;
        }

        private static int Rank(XLCellValue value)
        {
            switch (value.Type)
            {
                case XLDataType.Text:
                    return 1;
                case XLDataType.Boolean:
                    return 2;
                case XLDataType.Error:
                    return 3;
                case XLDataType.Blank:
                    return 4;
                default:
                    return 0;
            }
        }

        private static double Number(XLCellValue value)
        {
            return value.IsDateTime ? value.GetDateTime().ToOADate() : value.IsTimeSpan ? value.GetTimeSpan().TotalDays : value.GetNumber();
        }

        private int Compare(XLCellValue x, XLCellValue y, bool descending, bool matchCase)
        {
            int rankX = Rank(x), rankY = Rank(y);
            // blanks go last in either order
            if (rankX == 4 || rankY == 4)
                return rankX == rankY ? 0 : rankX == 4 ? 1 : -1;
            int result;
            if (rankX != rankY)
                result = rankX.CompareTo(rankY);
            else if (rankX == 0)
                result = Number(x).CompareTo(Number(y));
            else if (rankX == 1)
                result = Culture.CompareInfo.Compare(x.GetText(), y.GetText(), matchCase ? CompareOptions.None : CompareOptions.IgnoreCase);
            else if (rankX == 2)
                result = x.GetBoolean().CompareTo(y.GetBoolean());
            else
                result = 0;
            return descending ? -result : result;
        }

        /// <summary>Sorts the rows of the range by up to three key columns, with Excel's order: numbers, text,
        /// logical values, errors, and blank cells last; rows of equal keys keep their order.</summary>
        public object Sort(object Key1, XlSortOrder Order1, object Key2, object Type, XlSortOrder Order2, object Key3, XlSortOrder Order3,
            XlYesNoGuess Header, object OrderCustom, object MatchCase, XlSortOrientation Orientation, XlSortMethod SortMethod,
            XlSortDataOption DataOption1, XlSortDataOption DataOption2, XlSortDataOption DataOption3)
        {
            // Sorting by columns (xlSortRows) throws here, while Excel sorts left to right; Header
            // xlGuess is taken as no header, whereas Excel guesses; OrderCustom, Type, SortMethod
            // and the DataOptions are ignored, so text that looks like a number is not sorted as a
            // number as Excel's xlSortTextAsNumbers does.
            if (Orientation == XlSortOrientation.xlSortRows)
                throw Error("Sort method of Range class failed");
            Rect a = First;
            bool header = Header == XlYesNoGuess.xlYes;
            int[] keys = { KeyColumn(Key1), KeyColumn(Key2), KeyColumn(Key3) };
            XlSortOrder[] orders = { Order1, Order2, Order3 };
            bool matchCase = !IsMissing(MatchCase) && Convert.ToBoolean(MatchCase);
            foreach (int key in keys)
                if (key != 0 && (key < a.C1 || key > a.C2))
                    throw Error("The sort reference is not valid.");
            int top = a.R1 + (header ? 1 : 0);
            int count = a.R2 - top + 1;
            if (count < 2)
                return true;
            XLCellValue[,] values = new XLCellValue[count, 3];
            for (int i = 0; i < count; i++)
                for (int k = 0; k < 3; k++)
                    if (keys[k] != 0)
                        values[i, k] = Xl.Cell(top + i, keys[k]).Value;
            List<int> order = new List<int>();
            for (int i = 0; i < count; i++)
                order.Add(i);
            order.Sort((x, y) =>
            {
                for (int k = 0; k < 3; k++)
                    if (keys[k] != 0)
                    {
                        int result = Compare(values[x, k], values[y, k], orders[k] == XlSortOrder.xlDescending, matchCase);
                        if (result != 0)
                            return result;
                    }
                return x.CompareTo(y);
            });
            sheet.sortFields = Array.FindAll(keys, k => k != 0).Length;
            bool moved = false;
            for (int i = 0; i < count; i++)
                moved |= order[i] != i;
            if (!moved)
                return true;
            // the rows are copied out to a scratch sheet and back in their new order
            IXLWorksheet scratch = sheet.book.xl.AddWorksheet("~sort" + Guid.NewGuid().ToString("N").Substring(0, 20));
            try
            {
                Xl.Range(top, a.C1, a.R2, a.C2).CopyTo(scratch.Cell(1, 1));
                for (int i = 0; i < count; i++)
                    if (order[i] != i)
                    {
                        IXLRange row = Xl.Range(top + i, a.C1, top + i, a.C2);
                        row.Clear(XLClearOptions.Contents | XLClearOptions.NormalFormats);
                        scratch.Range(order[i] + 1, 1, order[i] + 1, a.Columns).CopyTo(Xl.Cell(top + i, a.C1));
                    }
            }
            finally
            {
                scratch.Delete();
            }
            Changed();
            return true;
        }

        #endregion
    }
}
