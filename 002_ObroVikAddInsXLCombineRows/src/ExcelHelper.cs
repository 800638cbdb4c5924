/*
 * Wraps Excel interop calls that locate working ranges, read cell values, walk workbooks, sheets,
 * columns and first-row cells, and insert or compare columns. Intermediate COM objects such as
 * Columns, Rows, Cells and Worksheet are released with Marshal.ReleaseComObject before a method
 * returns. Most callback helpers hand a COM object to the delegate and release it once the
 * delegate returns, so the delegate must not keep it. EnumWorkbooks and EnumWorksheets are the
 * exceptions: they leave each passed object to the callback. Methods that return a Range or
 * workbook leave its release to the caller. Excel collections here are indexed from 1.
 */
using System;
using System.Reflection;
using System.Linq;
using ObroVik.AddIns.Common;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.Common.XL;
namespace ObroVik.AddIns.XLCombineRows
{
    internal class ExcelHelper
    {

        /// <summary>
        /// Picks a working range from the current selection. A single selected cell expands to its
        /// CurrentRegion, falling back to the sheet's UsedRange if that throws. A multi-cell
        /// selection is clipped to UsedRange through Intersect. Returns null when the selection is
        /// not a Range, for example when a shape is selected.
        /// </summary>
        internal static Range GetUsedRange(_Application xlApp)
        {
            Range selection = xlApp.Selection as Range;
            Range result = null;
            if (selection != null)
            {
                Worksheet ws = xlApp.ActiveSheet as Worksheet;
                Range usedRange = ws.UsedRange;
                if (selection.Count == 1)
                {
                    try
                    {
                        result = selection.CurrentRegion;
                    }
                    catch
                    {
                        result = ws.UsedRange;
                    }
                }
                else
                {
                    try
                    {
                        result = xlApp.Intersect(usedRange, selection);
                    }
                    catch
                    {
                    }
                }
                // Intersect returns null when the ranges do not overlap, so a selection wholly
                // outside the used area, or an Intersect that threw, ends up with the whole
                // UsedRange.
                if (result == null)
                {
                    result = usedRange;
                }                
                Marshal.ReleaseComObject(selection);
                Marshal.ReleaseComObject(ws);
            }
            return result;
        }

        /// <summary>
        /// Clips range to the active sheet's UsedRange. Only the active sheet's UsedRange is
        /// consulted, whatever sheet range is on. Returns null for a null range, when there is no
        /// overlap, or when Intersect throws.
        /// </summary>
        internal static Range GetUsedRange(_Application xlApp, Range range)
        {
            Range result = null;
            if (range != null)
            {
                Worksheet ws = xlApp.ActiveSheet as Worksheet;
                try
                {
                    result = xlApp.Intersect(ws.UsedRange, range);
                }
                catch
                {
                }
                Marshal.ReleaseComObject(ws);
            }
            return result;
        }

        /// <summary>
        /// Resolves the address through adxRangeUtils.RangeByAddressLocal. Any exception yields
        /// null, and the exception message goes to errorHandler when one is supplied.
        /// </summary>
        internal static Range GetRangeByAddress(_Application xlApp, string address, Action<string> errorHandler)
        {
            Range result = null;
            try
            {
                result = adxRangeUtils.RangeByAddressLocal(address);
            }
            catch (Exception ex)
            {
                result = null;
                if (errorHandler != null)
                    errorHandler(ex.Message);
            }
            return result;
        }

        /// <summary>
        /// Returns the range's values as a two-dimensional array indexed from 1 in both dimensions,
        /// or null for a null range. Range.Value gives an object[,] only for multi-cell ranges and
        /// a bare scalar for a single cell. The single-cell case is therefore wrapped so callers
        /// can index both cases as [row, col].
        /// </summary>
        internal static object[,] GetValues(Range range)
        {
            object[,] valArray = null;
            if (range != null)
            {
                // Starts at 1 so a null Cells collection is treated like a single cell and goes
                // through the wrapping branch.
                int count = 1;
                Range cellRange = range.Cells;
                if (cellRange != null)
                {
                    count = cellRange.Count;
                    Marshal.ReleaseComObject(cellRange);
                }
                if (count > 1)
                {
                    valArray = (object[,])range.get_Value(Missing.Value);
                }
                else
                {
                    // Builds a 1x1 array with lower bounds 1,1, so the lone value sits at [1,1],
                    // matching the layout Excel returns for multi-cell ranges.
                    valArray = (object[,])Array.CreateInstance(Type.GetType("System.Object"), new int[2] { 1, 1 }, new int[2] { 1, 1 });
                    valArray.SetValue(range.get_Value(Missing.Value), 1, 1);
                }
            }
            return valArray;
        }

        /// <summary>
        /// Passes getData the part of range below its first headerRows rows. It first shrinks the
        /// range by headerRows rows and then shifts it down by the same amount. Example: A1:D10
        /// with headerRows 1 is resized to A1:D9, then offset to A2:D10. getData is not called when
        /// the range has no more rows than headerRows. The body range is released after getData
        /// returns.
        /// </summary>
        internal static void GetBodyRange(Range range, int headerRows, Action<Range> getData)
        {
            Range rows = range.Rows;
            if (rows != null)
            {
                if (rows.Count > headerRows)
                {
                    Range newRange = range.Resize[rows.Count - headerRows];
                    if (newRange != null)
                    {
                        Range r = newRange.Offset[headerRows];
                        if (r != null)
                        {
                            getData(r);
                            Marshal.ReleaseComObject(r);
                        }
                        Marshal.ReleaseComObject(newRange);
                    }
                }
                Marshal.ReleaseComObject(rows);
            }
        }

        /// <summary>
        /// Passes getCell the top-left cell of range, which is item 1 of Cells, and releases it
        /// afterwards.
        /// </summary>
        internal static void GetFirstCell(Range range, Action<Range> getCell)
        {
            Range r = (range.Cells[1, Missing.Value] as Range);
            if (r != null)
            {
                getCell(r);
                Marshal.ReleaseComObject(r);
            }
        }

        /// <summary>
        /// Reads the Hwnd property of Excel's active window through GetProperty. Returns
        /// IntPtr.Zero when there is no application or no active window, or when reading or
        /// converting the value throws.
        /// </summary>
        internal static IntPtr GetActiveWindowHandle(_Application xlApp)
        {
            IntPtr hWindow = IntPtr.Zero;
            if (xlApp != null)
            {
                Window window = xlApp.ActiveWindow;
                if (window != null)
                {
                    try
                    {
                        long hwd = (long)window.GetProperty("Hwnd");
                        hWindow = new IntPtr(hwd);
                    }
                    catch (Exception)
                    {
                    }
                    Marshal.ReleaseComObject(window);
                }
            }
            return hWindow;
        }

        /// <summary>
        /// Calls callback once per open workbook in index order from 1. Only the Workbooks
        /// collection is released here, so each workbook passed on belongs to the callback.
        /// </summary>
        internal static void EnumWorkbooks(_Application xlApp, Action<_Workbook> callback)
        {
            Workbooks workbooks = xlApp.Workbooks;
            if (workbooks != null)
            {
                if (workbooks.Count > 0)
                {
                    for (int i = 1; i <= workbooks.Count; i++)
                    {
                        if (callback != null)
                            callback(workbooks[i]);
                    }
                }
                Marshal.ReleaseComObject(workbooks);
            }
        }

        /// <summary>
        /// Calls callback for each entry of wb.Worksheets that casts to _Worksheet; any other entry
        /// is released at once. Worksheets passed on are not released here. Nothing is fetched when
        /// callback is null.
        /// </summary>
        internal static void EnumWorksheets(_Workbook wb, Action<_Worksheet> callback)
        {
            Sheets sheets = wb.Worksheets;
            if (sheets != null)
            {
                if (sheets.Count > 0)
                {
                    for (int i = 1; i <= sheets.Count; i++)
                    {
                        if (callback != null)
                        {
                            Object sh = sheets[i];
                            if (sh != null)
                            {
                                _Worksheet ws = sh as _Worksheet;
                                if (ws != null)
                                    callback(ws);
                                else
                                    Marshal.ReleaseComObject(sh);
                            }
                        }
                    }
                }
                Marshal.ReleaseComObject(sheets);
            }
        }

        /// <summary>
        /// Returns the block directly right of range, with the same rows and count columns. The
        /// range is offset by its own column count and then resized to count columns. Example:
        /// B2:C5 with count 3 offsets to D2:E5 and resizes to D2:F5.
        /// </summary>
        internal static Range GetOffsetRight(Range range, int count)
        {
            Range result = null;
            Range cols = range.Columns;
            if (cols != null)
            {
                Range temp = range.get_Offset(Type.Missing, cols.Count);
                result = temp.get_Resize(Type.Missing, count);
                Marshal.ReleaseComObject(temp);
                Marshal.ReleaseComObject(cols);
            }
            return result;
        }


        /// <summary>
        /// Inserts count whole columns immediately right of range, shifting existing columns right.
        /// Returns the block beside range located again after the insert. Example: B2:C5 with count
        /// 2 inserts columns D:E and returns D2:E5. Returns null when the target block or its
        /// entire columns cannot be obtained.
        /// </summary>
        internal static Range InsertAfter(Range range, int count)
        {
            Range result = null;
            Range toInsert = GetOffsetRight(range, count);
            if (toInsert != null)
            {
                Range entireCol = toInsert.EntireColumn;
                if (entireCol != null)
                {
                    entireCol.Insert(XlInsertShiftDirection.xlShiftToRight, Missing.Value);
                    result = GetOffsetRight(range, count);
                    Marshal.ReleaseComObject(entireCol);
                }
                Marshal.ReleaseComObject(toInsert);
            }
            return result;
        }

        /// <summary>
        /// Returns the workbook that owns range's worksheet, or null; the returned workbook is not
        /// released here.
        /// </summary>
        internal static _Workbook GetWorkbook(Range range)
        {
            _Workbook result = null;
            if (range != null)
            {
                Worksheet ws = range.Worksheet;
                if (ws != null)
                {
                    result = ws.Parent as _Workbook;
                    Marshal.ReleaseComObject(ws);
                }
            }
            return result;
        }

        /// <summary>
        /// Adds a new workbook through Workbooks.Add with no template argument and returns it for
        /// the caller to own.
        /// </summary>
        internal static _Workbook GetNewWorkbook(_Application xlApp)
        {
            _Workbook result = null;
            Workbooks wbs = xlApp.Workbooks;
            if (wbs != null)
            {
                result = wbs.Add(Missing.Value);
                Marshal.ReleaseComObject(wbs);
            }
            return result;
        }

        /// <summary>
        /// Reports the range's first row, first column, row count and column count to callback, in
        /// that order. Example: C3:E10 gives (3, 3, 8, 3).
        /// </summary>
        internal static void GetMetric(Range range, Action<int, int, int, int> callback)
        {
            if (range != null)
            {                
                Range cols = range.Columns;
                Range rows = range.Rows;
                callback(range.Row, range.Column, rows.Count, cols.Count);
                Marshal.ReleaseComObject(rows);
                Marshal.ReleaseComObject(cols);
            }
        }

        /// <summary>
        /// Builds a range between the corner cells (row, col) and (row + rowCount, col + colCount).
        /// Example: row 2, col 1, rowCount 3, colCount 2 spans Cells[2,1] to Cells[5,3], that is
        /// A2:C5.
        /// </summary>
        internal static Range GetRange(_Worksheet sheet, int row, int col, int rowCount, int colCount)
        {
            Range r1 = sheet.Cells[row, col] as Range;
            Range r2 = sheet.Cells[row + rowCount, col + colCount] as Range;
            Range result = sheet.get_Range(r1, r2);
            Marshal.ReleaseComObject(r1);
            Marshal.ReleaseComObject(r2);
            return result;     
        }

        /// <summary>
        /// Pairs each column of range1 with the column of range2 at the same index and unions the
        /// pair. It then calls RowDifferences on the union and passes any resulting range to
        /// callback. Columns of range1 beyond range2's column count are skipped. The lambda always
        /// returns false, so every column of range1 is visited.
        /// </summary>
        internal static void GetDifferences(_Application xlApp, Range range1, Range range2, Action<Range> callback)
        {
            Range columns2 = range2.Columns;
            if (columns2 != null)
            {
                ExcelHelper.EnumColumns(range1, (column1, colID) =>
                {
                    if (colID <= columns2.Count)
                    {
                        Range r2 = columns2[colID, Missing.Value] as Range;
                        if (r2 != null)
                        {
                            Range bothColumns = xlApp.Union(r2, column1);
                            if (bothColumns != null)
                            {
                                // The top cell of range2's column is the comparison cell handed to
                                // RowDifferences.
                                object start = r2.Cells[1, Missing.Value];
                                Range diff = bothColumns.RowDifferences(start);
                                if (diff != null)
                                {
                                    callback(diff);
                                    Marshal.ReleaseComObject(diff);
                                }
                                Marshal.ReleaseComObject(start);
                                Marshal.ReleaseComObject(bothColumns);
                            }
                            Marshal.ReleaseComObject(r2);
                        }
                    }
                    return false;
                });
                Marshal.ReleaseComObject(columns2);
            }
        }

        /// <summary>
        /// Passes range's workbook and worksheet to callback, then releases both, so callback must
        /// not keep them. Nothing is called when either cannot be resolved.
        /// </summary>
        internal static void GetWorkbook(Range range, Action<_Workbook, _Worksheet> callback)
        {
            if (range != null)
            {
                Worksheet ws = range.Worksheet;
                if (ws != null)
                {
                    _Workbook wb = ws.Parent as _Workbook;
                    if (wb != null)
                    {
                        if (callback != null)
                            callback(wb, ws);
                        Marshal.ReleaseComObject(wb);
                    }
                    Marshal.ReleaseComObject(ws);
                }
            }
        }

        /// <summary>
        /// Passes the workbook's active sheet to callback when that sheet is a worksheet rather
        /// than, for example, a chart sheet; the sheet is released afterwards.
        /// </summary>
        internal static void GetActiveSheet(_Workbook wb, Action<_Worksheet> callback)
        {
            if (wb != null)
            {
                _Worksheet ws = wb.ActiveSheet as _Worksheet;
                if (ws != null)
                {
                    if (callback != null)
                        callback(ws);
                    Marshal.ReleaseComObject(ws);
                }
            }
        }

        /// <summary>
        /// Passes Excel's active workbook to callback and releases it afterwards; nothing happens
        /// when no workbook is active.
        /// </summary>
        internal static void GetActiveWorkbook(_Application xlApp, Action<_Workbook> callBack)
        {
            if (xlApp != null)
            {
                _Workbook wb = xlApp.ActiveWorkbook;
                if (wb != null)
                {
                    if (callBack != null)
                        callBack(wb);
                    Marshal.ReleaseComObject(wb);
                }
            }
        }

        internal static void ActivateRange(Range range)
        {
            if (range != null)
            {
                range.Activate();
                range.Select();
            }
        }

        /// <summary>
        /// Calls action with each column of range and its 1-based index, stopping after the first
        /// call that returns true. Each column is released right after action returns.
        /// </summary>
        internal static void EnumColumns(Range range, Func<Range, int, bool> action)
        {
            Range cols = range.Columns;
            if (cols != null)
            {
                for (int i = 1; i <= cols.Count; i++)
                {
                    Range column = cols[i, Missing.Value] as Range;
                    if (column != null)
                    {
                        bool breakIter = action(column, i);

                        Marshal.ReleaseComObject(column);

                        if (breakIter)
                            break;
                    }
                }
                Marshal.ReleaseComObject(cols);
            }
        }

        /// <summary>
        /// Calls action with each cell of range's first row and its 1-based column index, stopping
        /// after a true return. A null action only walks the cells. Each cell is released after
        /// use.
        /// </summary>
        internal static void EnumFirstRow(Range range, Func<Range, int, bool> action)
        {
            Range columns = range.Columns;
            if (columns != null)
            {
                for (int j = 1; j <= columns.Count; j++)
                {
                    Range cell = range.Cells[1, j] as Range;
                    if (cell != null)
                    {
                        bool breakIter = false;
                        if (action != null)
                            breakIter = action(cell, j);
                        Marshal.ReleaseComObject(cell);

                        if (breakIter)
                            break;
                    }
                }
                Marshal.ReleaseComObject(columns);
            }
        }

        /// <summary>
        /// Returns the top cell's value as text, or an empty string when that cell has no value.
        /// </summary>
        internal static string GetColumnName(Range column)
        {
            string res = string.Empty;
            Range topCell = column.Cells[1, 1] as Range;
            if (topCell != null)
            {
                object val = topCell.get_Value(Missing.Value);
                if (val != null)
                    res = val.ToString();
                Marshal.ReleaseComObject(topCell);
            }
            return res;
        }
    }
}
