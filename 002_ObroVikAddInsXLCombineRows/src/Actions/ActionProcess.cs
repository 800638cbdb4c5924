using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using System.Runtime.InteropServices;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.XLCombineRows.Classes;
using ObroVik.AddIns.Controllers;
using AE_Common = ObroVik.AddIns.Common;
using AE_Templates = ObroVik.AddIns.Templates;
using EAdxExcelAddinException = ObroVik.AddIns.XL.EAdxExcelAddinException;
using EAdxExcelAddinWarning = ObroVik.AddIns.XL.EAdxExcelAddinWarning;
using Excel = Microsoft.Office.Interop.Excel;
using System.Reflection;
using System.Text;
using Microsoft.Win32;

namespace ObroVik.AddIns.XLCombineRows.Actions
{
    #region Public classes and types

    /// <summary>
    /// Action process.
    /// </summary>
    [ComVisible(false)]
    public sealed class ActionProcess
    {
        #region Public event types

        /// <summary>
        /// Represents the method that handles process events.
        /// </summary>
        public delegate void ActionProcessEvent(ActionProcess Sender);

        /// <summary>
        /// Represents the method that handles process finish events.
        /// </summary>
        public delegate void ActionProcessFinishEvent(ActionProcess Sender, bool Success);

        #endregion

        #region Public events

        /// <summary>
        /// Before action process start.
        /// </summary>
        public event ActionProcessEvent BeforeStart;

        /// <summary>
        /// After action process finish.
        /// </summary>
        public event ActionProcessFinishEvent AfterFinish;

        /// <summary>
        /// Process rows event.
        /// </summary>
        public event ActionProcessEvent ProcessRows;

        #endregion

        #region Private fields

        /// <summary>
        /// Source selection; Search reads both the whole range (GetRange) and its data part
        /// (GetDataRange) from it, and ActionProcessSSR.Run calls GetDataRange first, so it must be
        /// set before Run.
        /// </summary>
        internal SelectRangeControllerItem SourceItem;
        public List<ColumnData> RangeColumns;
        /// <summary>
        /// Key columns whose values decide which rows belong together; each ColumnData.Index is a
        /// 1-based column number inside the data range, as CreateConcatenationFormulaR1C1 uses it
        /// with dataRange.Cells.
        /// </summary>
        internal List<ColumnData> KeyColumns;
        /// <summary>
        /// Columns whose values are merged per group; each item gives the column (Column.Index,
        /// 1-based inside the data range) and the Delimiter that joins or aggregates the gathered
        /// values.
        /// </summary>
        internal List<CombinedColumnsItem> CombinedColumns;
        /// <summary>
        /// Read in Search: IgnoreEmptyValues picks the group formula, MergeNonEmptyValues drops
        /// empty cell texts, and MergeUniqueValues drops repeated texts compared without regard to
        /// case.
        /// </summary>
        public AppOptions Options = null;
        /// <summary>
        /// Set only to true in this class: whenever Search writes a merged value, widens a table,
        /// sorts data rows or clears merged rows.
        /// </summary>
        public bool DataChanged = false;
        /// <summary>
        /// Points at the most recently constructed ActionProcess; each constructor overwrites it.
        /// </summary>
        internal static ActionProcess instance;
        /// <summary>
        /// Cancellation flag. DoStartSearch clears it, InterruptSearch and a non-OK progress dialog
        /// set it, CancelProcessing reads it, and Run maps it to DialogResult.Abort while
        /// DoFinishSearch reports its negation as success.
        /// </summary>
        public bool searchStopped;
        /// <summary>
        /// Counts and result range of the last run; ActionProcessSSR.Run clears it before its
        /// checks and Search fills it. The reference is readonly, but its contents change on every
        /// run.
        /// </summary>
        public readonly ActionResult ActionResult;

        #endregion

        #region Private methods



        #endregion

        #region Public methods

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ActionProcess"/> class.
        /// </summary>
        /// <param name="AOptions">Options.</param>
        public ActionProcess(AppOptions AOptions)
        {
            this.Options = AOptions;
            this.ActionResult = new ActionResult();
            // Both lists start empty and must be filled before Run. With no combined columns,
            // Search still finds groups and clears the merged rows, but writes no merged values.
            this.KeyColumns = new List<ColumnData>();
            this.CombinedColumns = new List<CombinedColumnsItem>();
            // Each new instance replaces the static reference.
            ActionProcess.instance = this;
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Releases the action process.
        /// </summary>
        public void Dispose()
        {
            // Releases the result object and drops the options; the key and combined column lists
            // are left as they are.
            if (this.ActionResult != null)
            {
                this.ActionResult.Dispose();
            }
            this.Options = null;
        }

        #endregion

        /// <summary>
        /// Returns the figure that the IgnoreEmptyValues group formula compares key length against:
        /// 1 for a single key column, otherwise one less than the number of key columns. This
        /// matches the number of separators CreateConcatenationFormulaR1C1 puts into each key, for
        /// example 2 for three key columns and 1 for one.
        /// </summary>
        internal int GetKeyValueSeparatorsCount(List<Controllers.ColumnData> keyColumnList)
        {
            int result = 0;
            if (keyColumnList.Count == 1)
            {
                result = 1;
            }
            else
            {
                result = keyColumnList.Count - 1;
            }
            return result;
        }

        /// <summary>
        /// Builds one relative R1C1 formula that, written into any cell of the key column, joins
        /// the key cells of that same row into an upper-case text key. Each address is taken
        /// relative to the first cell of formulaRange, so the same text works for every row.
        /// Example: data in A:E, temporary columns F:H, key column H, key columns 1 and 3 give
        /// =UPPER("'"&amp;RC[-7]&amp;"SEP"&amp;RC[-5]), where SEP stands for the separator
        /// constant.
        /// </summary>
        internal string CreateConcatenationFormulaR1C1(Excel.Range dataRange, Excel.Range formulaRange, List<ColumnData> keyColumnList)
        {
            string concatenationFormula = string.Empty;
            Excel.Range firstFormulaCell = null;
            try
            {
                Excel.Range keyCell = null;
                System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(3000);
                // The key text begins with a literal apostrophe character, joined to the first key
                // cell reference.
                stringBuilder.Append("\"\'\"&");
                firstFormulaCell = formulaRange.Cells[1, 1] as Excel.Range;
                int counter = 0;
                foreach (ColumnData columnData in keyColumnList)
                {
                    counter++;
                    try
                    {
                        keyCell = dataRange.Cells[1, columnData.Index] as Excel.Range;
                        // References are joined with & from the second key column on.
                        stringBuilder.Append(counter > 1 ? "&" : string.Empty);
                        stringBuilder.AppendFormat("{0}", keyCell.AddressR1C1(false, false, false, firstFormulaCell));
                        // A separator follows every key column except the last. A single key
                        // column still gets one trailing separator, which is why
                        // GetKeyValueSeparatorsCount returns 1 for it.
                        stringBuilder.Append(keyColumnList.Count == 1 || counter < keyColumnList.Count ? string.Format("&\"{0}\"", Consts.KEYCOLUMN_SEPARATOR) : string.Empty);
                    }
                    finally
                    {
                        // Each key cell is released inside its own iteration, even when
                        // AddressR1C1 throws.
                        Common.adxUtils.ReleaseComObject(keyCell);
                        keyCell = null;
                    }
                }
                // UPPER makes keys that differ only in letter case identical, so the sort, which
                // runs with MatchCase set, still places them next to each other in one group.
                return string.Format("=UPPER({0})", stringBuilder.ToString());
            }
            finally
            {
                Common.adxUtils.ReleaseComObject(firstFormulaCell);
                firstFormulaCell = null;
            }
        }
        #region Run

        /// <summary>
        /// Runs this instance.
        /// </summary>
        /// <returns>
        /// DialogResult.OK - process finish
        /// DialogResult.Abort - process cancel
        /// </returns>
        public DialogResult Run()
        {
            // Returns OK when Search ran to its end and Abort when searchStopped was set by
            // InterruptSearch or by a progress dialog that did not return OK. Warnings thrown by
            // ActionProcessSSR.Run are not caught here; they pass to the caller after finally has
            // restored the Excel settings.
            DialogResult result = System.Windows.Forms.DialogResult.OK;
            bool enableEvents = false;
            bool autoExpandListRange = false;

            // Resets ProcessedRowsCount and searchStopped and raises BeforeStart before any Excel
            // setting is changed.
            DoStartSearch();

            // Screen updating, events and the clipboard window are turned off so that the inserts,
            // formula fills and sorts in Search neither redraw nor fire workbook event handlers.
            // EnableEvents is saved first so finally can restore the user's setting.
            adxExcelUtils.Application.ScreenUpdating = false;
            adxExcelUtils.Application.ClipboardWindowVisible = false;
            enableEvents = adxExcelUtils.Application.EnableEvents;
            adxExcelUtils.Application.EnableEvents = false;
            object autoCorrect = null;
            // From Excel version 11 on, AutoCorrect.AutoExpandListRange is read and then turned
            // off through late binding, so that the temporary columns inserted next to a table are
            // not taken into it automatically. Search widens a table itself where it needs to, and
            // the saved value is put back in finally.
            if (adxExcelUtils.Application.appVersion >= ExcelVersion.adxExcelVersion11)
            {
                autoCorrect = adxExcelUtils.Application.excelApp.GetType().InvokeMember("AutoCorrect", BindingFlags.GetProperty, null, adxExcelUtils.Application.excelApp, null);
                autoExpandListRange = (bool)autoCorrect.GetType().InvokeMember("AutoExpandListRange", BindingFlags.GetProperty, null, autoCorrect, null);
                autoCorrect.GetType().InvokeMember("AutoExpandListRange", BindingFlags.SetProperty, null, autoCorrect, new object[] { false });
            }
            // Calculation is set to manual so that other formulas in the workbook are not
            // recalculated after each block write. The previous mode is restored last in finally,
            // just before AfterFinish is raised.
            XlCalculation prevCalculation = adxExcelUtils.Application.Calculation;
            adxExcelUtils.Application.Calculation = XlCalculation.xlCalculationManual;
            try
            {              
                adxExcelUtils.Application.StatusBar = string.Format(Localization.messages.msgApplicationStatusBarActionInProgress, Localization.strings.ProductCompanyName, Localization.strings.ProductName);

                // The nested processor does all the work: it reads this instance's lists and
                // options and writes ActionResult, errorMsg and searchStopped.
                ActionProcessSSR processSSR = new ActionProcessSSR(this);
                processSSR.Run();

                if (searchStopped)
                    result = System.Windows.Forms.DialogResult.Abort;
                else
                    result = System.Windows.Forms.DialogResult.OK;

                return result;
            }
            finally
            {
                // Settings are restored here in order: table auto-expansion, events, status bar
                // (false hands it back to Excel), screen updating, then calculation. autoCorrect
                // is set whenever this branch runs, because the same version test filled it before
                // try.
                if (adxExcelUtils.Application.appVersion >= ExcelVersion.adxExcelVersion11)
                {
                    autoCorrect.GetType().InvokeMember("AutoExpandListRange", BindingFlags.SetProperty, null, autoCorrect, new object[] { autoExpandListRange });
                }
                adxExcelUtils.Application.EnableEvents = enableEvents;
                adxExcelUtils.Application.StatusBar = false;
                adxExcelUtils.Application.ScreenUpdating = true;
                Common.adxUtils.ReleaseComObject(autoCorrect);
                adxExcelUtils.Application.Calculation = prevCalculation;
                // AfterFinish is raised even when Search or the checks in ActionProcessSSR.Run
                // threw, with success reported as the negation of searchStopped.
                DoFinishSearch();
            }
        }

        #endregion
        #region ActionProcessSSR

        /// <summary>
        /// Runs the combine operation on the source range: Run checks the range and starts Search
        /// on a progress dialog, and Search does all the sheet work.
        /// </summary>
        private class ActionProcessSSR
        {

            /// <summary>
            /// One group of equal-key rows after sorting. GroupRowIndex is the original row number
            /// (1-based in the data range) of the row that receives the merged values;
            /// LowerIndex..UpperIndex are inclusive positions in resultRowNumArray, whose entries
            /// are the original row numbers of all rows in the group.
            /// </summary>
            private struct RowGroup
            {
                public int GroupRowIndex;
                public int LowerIndex;
                public int UpperIndex;
            }

            /// <summary>
            /// Passed to adxExcelRowBlocks as the block size: formulas are written and turned into
            /// constants one block at a time, and progress advances per block.
            /// </summary>
            private const int MAX_BLOCK_ROWS_COUNT = 1000;

            private ActionProcess _actionProcess;

            /// <summary>
            /// Three temporary columns are inserted right of the data. The next constants give
            /// their 1-based positions: group marker first, original row number second, key text
            /// third. Because the group column sits right next to the data, a table only has to be
            /// widened by one column to include it.
            /// </summary>
            private const int SOURCE_TEMP_COLUMNS_COUNT = 3;
            private const int SOURCE_TEMP_COLUMNS_FORMULA_RANGE_INDEX = 1;
            private const int SOURCE_TEMP_COLUMNS_ROWNUM_COLUMN_INDEX = 2;
            private const int SOURCE_TEMP_COLUMNS_KEY_COLUMN_INDEX = 3;

            #region Constructors

            /// <summary>
            /// Initializes a new instance of the <see cref="ActionProcessSSR"/> class.
            /// </summary>
            /// <param name="AActionProcess">A action process.</param>
            public ActionProcessSSR(ActionProcess AActionProcess)
            {
                _actionProcess = AActionProcess;
            }

            #endregion

            /// <summary>
            /// Progress-dialog worker. The steps run in this order: insert the temporary columns,
            /// build the keys, number the rows, sort the temporary columns by key, mark group
            /// starts, read the groups, merge values into each group's first row, sort back, move
            /// kept rows up, clear the rest, and delete the temporary columns in finally. Any
            /// exception becomes errorMsg and is not rethrown.
            /// </summary>
            private void Search(Templates.ProgressValueArgs e)
            {
                Excel.Range sourceRange = null;
                Excel.Range dataRange = null;
                Excel.Range insertRange = null;
                Excel.Range resultSortRange = null;
                Excel.Range sortedRowNumColumnRange = null;
                Excel.Range groupColumnRange = null;
                Excel.Range keyColumnRange = null;
                adxExcelRowBlocks concatBlocks = null;
                int rangeRowCount;
                string concatFormulaR1C1 = null;
                // Captured here as well as before the formula loop, so finally restores the user's
                // setting even when the method returns early with alerts off.
                bool displayAlerts = adxExcelUtils.Application.DisplayAlerts;
                adxExcelRowBlocks concatValueBlocks;
                int lowBound, highBound, colGroupIndex;
                List<RowGroup> duplicateRowsGroups;
                int[] resultRowNumArray;
                int rowNumResultIndexOffset;
                try
                {
                    sourceRange = _actionProcess.SourceItem.GetRange();
                    dataRange = _actionProcess.SourceItem.GetDataRange();
                    // Used only to size the progress bar, which counts two steps per block of data
                    // rows.
                    concatBlocks = new adxExcelRowBlocks(dataRange, MAX_BLOCK_ROWS_COUNT);
                    Excel.Range dataRangeRows = dataRange.Rows;
                    rangeRowCount = 0;
                    // Rows.Count is read through a separate COM object that is released at once; a
                    // null Rows leaves the count at 0.
                    if (dataRangeRows != null)
                    {
                        try
                        {
                            rangeRowCount = dataRangeRows.Count;
                        }
                        finally
                        {
                            Common.adxUtils.ReleaseComObject(dataRangeRows);
                        }
                    }
                    e.position = 0;
                    // Progress maximum: two steps per data block, seven for inserting and clearing
                    // the temporary columns, one for the first key block, and one per data row and
                    // combined column. It is recomputed with the group count once the groups are
                    // known.
                    e.MaxValue =
                        concatBlocks.Count * 2 + // cells are processed several times
                        (SOURCE_TEMP_COLUMNS_COUNT * 2 + 1) +
                        1 +
                        rangeRowCount * _actionProcess.CombinedColumns.Count;
                    // Every data row is made visible before the temporary columns are filled and
                    // the rows are sorted and cleared.
                    dataRange.EntireRow.Hidden = false;
                    try
                    {
                        try
                        {
                            // The data sheet is activated before columns are inserted into it.
                            adxWorksheetUtils.Activate(dataRange.Worksheet);

                            // Inserts three whole columns starting just right of the data's last
                            // column, then cuts them down to the data rows, so each temporary
                            // column has exactly one cell per data row. Example: data B2:D10 gives
                            // E2:G10.
                            insertRange = adxWorksheetUtils.InsertEntireColumns((dataRange.Columns[dataRange.Columns.Count + 1, System.Type.Missing] as Excel.Range).EntireColumn, SOURCE_TEMP_COLUMNS_COUNT);
                            insertRange = adxExcelUtils.Application.Intersect(dataRange.EntireRow, insertRange.EntireColumn);
                            resultSortRange = insertRange;
                            sortedRowNumColumnRange = resultSortRange.Columns[SOURCE_TEMP_COLUMNS_ROWNUM_COLUMN_INDEX, System.Type.Missing] as Excel.Range;
                            groupColumnRange = resultSortRange.Columns[SOURCE_TEMP_COLUMNS_FORMULA_RANGE_INDEX, System.Type.Missing] as Excel.Range;
                            keyColumnRange = resultSortRange.Columns[SOURCE_TEMP_COLUMNS_KEY_COLUMN_INDEX, System.Type.Missing] as Excel.Range;
                        }
                        catch (System.Exception error)
                        {
                            // Any failure while inserting is logged and replaced by a warning with
                            // a localized message, which the outer catch turns into errorMsg.
                            AddinManager.Logger.AddException("Search", error);
                            throw new EAdxExcelAddinWarning(Localization.messages.msgErrorCannotInsertColumns);
                        }
                    }
                    finally
                    {
                        // Runs whether or not the insert succeeded: the new columns are made
                        // nearly invisible, written once, cleared, and given an empty number
                        // format, so they start blank and do not keep formatting copied from the
                        // columns beside them.
                        if (insertRange != null)
                        {
                            insertRange.ColumnWidth = 0.1f;
                            (insertRange.Cells[1, insertRange.Columns.Count] as Excel.Range).set_Value(System.Type.Missing, string.Empty);
                            insertRange.Clear();
                            insertRange.NumberFormat = string.Empty;
                        }
                    }
                    _actionProcess.DoStep();

                    #region Order, row num and concat range placement
                    e.UpdatePosition();
                    // Each cancellation point checks both the dialog's Cancel flag and
                    // searchStopped. An early return still runs finally, which deletes the
                    // temporary columns and restores DisplayAlerts.
                    if (e.Cancel) return;
                    if (_actionProcess.CancelProcessing()) return;
                    // The key formula is relative to the first key cell, so the same R1C1 text is
                    // written into every block.
                    concatFormulaR1C1 = _actionProcess.CreateConcatenationFormulaR1C1(dataRange, keyColumnRange, _actionProcess.KeyColumns);
                    displayAlerts = adxExcelUtils.Application.DisplayAlerts;
                    // Alerts stay off while formulas are written and turned into constants.
                    adxExcelUtils.Application.DisplayAlerts = false;
                    concatValueBlocks = new adxExcelRowBlocks(keyColumnRange, MAX_BLOCK_ROWS_COUNT);
                    Excel.Range keyBlock = null;
                    // Each block first gets the formula and is then turned into constants, so the
                    // key column holds plain key text, not formulas, before the sort moves its
                    // cells.
                    for (int blockIndex = concatValueBlocks.LowerBound; blockIndex <= concatValueBlocks.UpperBound; blockIndex++)
                    {
                        keyBlock = concatValueBlocks[blockIndex];
                        adxRangeUtils.set_FormulaR1C1(keyBlock, concatFormulaR1C1);
                        if (_actionProcess.CancelProcessing()) return;
                        if (e.Cancel) return;

                        adxRangeUtils.RangeValueToConst(keyBlock);
                        if (_actionProcess.CancelProcessing()) return;
                        if (e.Cancel) return;
                        Common.adxUtils.ReleaseComObject(keyBlock);
                        keyBlock = null;
                        _actionProcess.DoStep();
                        e.UpdatePosition();
                        if (_actionProcess.CancelProcessing()) return;
                        if (e.Cancel) return;
                    }

                    adxExcelUtils.Application.DisplayAlerts = displayAlerts;
                    #endregion

                    #region Row numbers
                    (sortedRowNumColumnRange.Cells[1, 1] as Excel.Range).set_Value(System.Type.Missing, 1);
                    // Row number 1 goes into the first row-number cell and, when there is more
                    // than one row, AutoFill extends it to 1, 2, 3 and so on down the column.
                    // These are each row's position in the data range, and they travel with the
                    // key through the sort.
                    if (!sortedRowNumColumnRange.IsSingleCellRange())
                        (sortedRowNumColumnRange.Cells[1, 1] as Excel.Range).AutoFill(sortedRowNumColumnRange, XlAutoFillType.xlFillSeries);
                    _actionProcess.DoStep();
                    #endregion

                    #region Sort
                    e.UpdatePosition();
                    if (_actionProcess.CancelProcessing()) return;
                    if (e.Cancel) return;
                    // Only the three temporary columns are sorted, so the data rows stay where
                    // they are. The sort is by key, then by row number, both ascending, so equal
                    // keys end up next to each other with the earliest original row first.
                    // Example: keys B, A, B, A on rows 1 to 4 give A/2, A/4, B/1, B/3.
                    if (!resultSortRange.IsSingleCellRange() && resultSortRange.Rows.Count > 1)
                    {
                        resultSortRange.Sort(
                            resultSortRange.Cells[1, SOURCE_TEMP_COLUMNS_KEY_COLUMN_INDEX] as Excel.Range, //	Field Name: sort field.
                            Excel.XlSortOrder.xlAscending, //	Sort Order:
                            sortedRowNumColumnRange.Cells[1, 1] as Excel.Range, //	Field Name: another sort field.
                            System.Type.Missing, //	Type: 
                            Excel.XlSortOrder.xlAscending, //	Sort Order: 
                            System.Type.Missing, //	Field Name:
                            Excel.XlSortOrder.xlAscending, //	Sort Order:
                            Excel.XlYesNoGuess.xlNo, //	Header: 
                            1, //	Order Custom
                            true, //	Match Case: 
                            Excel.XlSortOrientation.xlSortColumns, //	Orientation: 
                            Excel.XlSortMethod.xlPinYin, //	Sort Method
                            Excel.XlSortDataOption.xlSortNormal, //	DataOption1: 
                            Excel.XlSortDataOption.xlSortNormal, //	DataOption2: 
                            Excel.XlSortDataOption.xlSortNormal //	DataOption3:
                        );
                    }
                    _actionProcess.DoStep();
                    #endregion

                    #region Concat and IF
                    e.UpdatePosition();
                    if (_actionProcess.CancelProcessing()) return;
                    if (e.Cancel) return;
                    (groupColumnRange.Cells[1, 1] as Excel.Range).set_Value(System.Type.Missing,
                        CellValue.GetValue(sortedRowNumColumnRange.Cells[1, 1] as Excel.Range));
                    // The first group cell was given the first sorted row number directly, because
                    // that row always starts a group; the formulas fill the column from the second
                    // row on.
                    int formulaRangeFirstRowIndex = 2;
                    Excel.Range formulaCell = null;
                    formulaCell = groupColumnRange.Cells[formulaRangeFirstRowIndex, 1] as Excel.Range;
                    string concatRangeFormula = string.Empty;
                    int formulaVersionPadding = 0;
                    // On Excel version 12 the length compared in the IgnoreEmptyValues formula is
                    // one higher.
                    if (adxExcelUtils.Application.appVersion == ExcelVersion.adxExcelVersion12)
                    {
                        formulaVersionPadding = 1;
                    }
                    // Each group cell gets its row's original number when its key differs from the
                    // previous row's key, when the comparison gives an error, or when the key is
                    // not text; otherwise it gets "". TYPE(IF(cond,1)) is 1 when cond holds, 4 for
                    // FALSE and 16 for an error, so only FALSE with a text key gives "". Here cond
                    // is a sum of two tests, so a key whose length equals the separator count plus
                    // padding also keeps its own number, and each such row stands alone.
                    if (_actionProcess.Options.IgnoreEmptyValues)
                    {
                        concatRangeFormula = string.Format(
                            "=IF(OR(TYPE(IF(({0}<>{1})+(LEN({0})={3}),1))<>4,ISNONTEXT({0})),{2},\"\")",
                            (keyColumnRange.Cells[formulaRangeFirstRowIndex, 1] as Excel.Range).AddressR1C1(false, false, false, formulaCell),
                            (keyColumnRange.Cells[formulaRangeFirstRowIndex - 1, 1] as Excel.Range).AddressR1C1(false, false, false, formulaCell),
                            (sortedRowNumColumnRange.Cells[formulaRangeFirstRowIndex, 1] as Excel.Range).AddressR1C1(false, false, false, formulaCell),
                            _actionProcess.GetKeyValueSeparatorsCount(_actionProcess.KeyColumns) + formulaVersionPadding
                        );
                    }
                    else
                    {
                        // Without IgnoreEmptyValues, a new group starts only on a change of key,
                        // an error or a non-text key.
                        concatRangeFormula = string.Format(
                            "=IF(OR(TYPE(IF({0}<>{1},1))<>4,ISNONTEXT({0})),{2},\"\")",
                            (keyColumnRange.Cells[formulaRangeFirstRowIndex, 1] as Excel.Range).AddressR1C1(false, false, false, formulaCell),
                            (keyColumnRange.Cells[formulaRangeFirstRowIndex - 1, 1] as Excel.Range).AddressR1C1(false, false, false, formulaCell),
                            (sortedRowNumColumnRange.Cells[formulaRangeFirstRowIndex, 1] as Excel.Range).AddressR1C1(false, false, false, formulaCell)
                        );
                    }
                    Common.adxUtils.ReleaseComObject(formulaCell);
                    formulaCell = null;
                    // The formula area is the group column from its second cell down.
                    Excel.Range groupColumnRangeResize = (groupColumnRange.Cells[formulaRangeFirstRowIndex, 1] as Excel.Range).get_Resize(groupColumnRange.Rows.Count - (formulaRangeFirstRowIndex - 1), groupColumnRange.Columns.Count);
                    adxExcelRowBlocks groupFormulaValueBlocks = new adxExcelRowBlocks(groupColumnRangeResize, MAX_BLOCK_ROWS_COUNT);
                    Excel.Range valueBlock = null;
                    for (int blockIndex = groupFormulaValueBlocks.LowerBound; blockIndex <= groupFormulaValueBlocks.UpperBound; blockIndex++)
                    {
                        valueBlock = groupFormulaValueBlocks[blockIndex];
                        adxRangeUtils.set_FormulaR1C1(valueBlock, concatRangeFormula);
                        if (e.Cancel) return;
                        if (_actionProcess.CancelProcessing()) return;
                        // ctFormulaResult stores each formula's result as a constant. The grouping
                        // loop below reads a null cell as part of the group above, so the ""
                        // results must read back as empty cells for the groups to form.
                        adxRangeUtils.RangeValueToConst(valueBlock, adxRangeUtils.ConstConversionType.ctFormulaResult);
                        if (e.Cancel) return;
                        if (_actionProcess.CancelProcessing()) return;
                        Common.adxUtils.ReleaseComObject(valueBlock);
                        _actionProcess.DoStep();
                        e.UpdatePosition();
                        if (e.Cancel) return;
                        if (_actionProcess.CancelProcessing()) return;
                    }
                    Common.adxUtils.ReleaseComObject(groupColumnRangeResize);
                    #endregion


                    duplicateRowsGroups = new List<RowGroup>();
                    resultRowNumArray = null;
                    // The row-number column, now in sorted order, is copied into a 0-based int
                    // array, so entry k is the original row number of the k-th sorted row; the
                    // numbers arrive as doubles.
                    object[,] rowNumValueArray = (object[,])(CellValue.GetValue(sortedRowNumColumnRange));
                    resultRowNumArray = new int[rowNumValueArray.GetLength(0)];
                    for (int valueIndex = rowNumValueArray.GetLowerBound(0), resultIndex = resultRowNumArray.GetLowerBound(0); valueIndex <= rowNumValueArray.GetUpperBound(0); valueIndex++, resultIndex++)
                    {
                        resultRowNumArray[resultIndex] = (int)(double)rowNumValueArray[valueIndex, rowNumValueArray.GetLowerBound(1)];
                    }
                    rowNumValueArray = null;
                    object[,] groupValueArray = (object[,])(CellValue.GetValue(groupColumnRange));
                    lowBound = groupValueArray.GetLowerBound(0);
                    highBound = groupValueArray.GetUpperBound(0);
                    colGroupIndex = groupValueArray.GetLowerBound(1);
                    // Offset between the int array's lower bound and the group array's lower
                    // bound, added to group positions so they index resultRowNumArray; with
                    // Excel's 1-based value arrays it is -1.
                    rowNumResultIndexOffset = resultRowNumArray.GetLowerBound(0) - groupValueArray.GetLowerBound(0);
                    RowGroup currentGroup = new RowGroup();
                    int i = lowBound;
                    // Walks the group column once: a non-null cell opens a group and the null
                    // cells under it extend it, and only groups of two or more rows are stored.
                    // Example: sorted row numbers 2,5,1,3,4,6 with group cells
                    // 2,null,1,3,null,null give groups (row 2, positions 1-2) and (row 3,
                    // positions 4-6) before the offset; row 1 stands alone and is skipped.
                    while (i <= highBound)
                    {
                        // A group cell that does not hold a number gives 0.
                        currentGroup.GroupRowIndex = groupValueArray[i, colGroupIndex] is double ? (int)(double)groupValueArray[i, colGroupIndex] : 0;
                        currentGroup.LowerIndex = i;
                        currentGroup.UpperIndex = currentGroup.LowerIndex;
                        i++;
                        while (i <= highBound && groupValueArray[i, colGroupIndex] == null)
                        {
                            currentGroup.UpperIndex = i;
                            i++;
                        }
                        if (currentGroup.UpperIndex > currentGroup.LowerIndex)
                        {
                            currentGroup.LowerIndex += rowNumResultIndexOffset;
                            currentGroup.UpperIndex += rowNumResultIndexOffset;
                            duplicateRowsGroups.Add(currentGroup);
                        }
                    }

                    // DuplicateRowsCount counts every row in a group, including the row that keeps
                    // the values, so in the example above it is 2 + 3 = 5 and UniqueRowsCount is 6
                    // - 5 = 1.
                    _actionProcess.ActionResult.OriginalRowsCount = dataRange.RowsCount();
                    _actionProcess.ActionResult.CombinedDuplicateGroupsCount = duplicateRowsGroups.Count;
                    _actionProcess.ActionResult.DuplicateRowsCount = 0;
                    foreach (RowGroup duplicateRowsGroup in duplicateRowsGroups)
                    {
                        if (duplicateRowsGroup.UpperIndex > duplicateRowsGroup.LowerIndex)
                        {
                            _actionProcess.ActionResult.DuplicateRowsCount += (duplicateRowsGroup.UpperIndex - duplicateRowsGroup.LowerIndex) + 1;
                        }
                    }
                    _actionProcess.ActionResult.UniqueRowsCount = _actionProcess.ActionResult.OriginalRowsCount - _actionProcess.ActionResult.DuplicateRowsCount;
                    // ResultRange is the source range itself, offset by zero rows and columns.
                    _actionProcess.ActionResult.ResultRange = sourceRange.get_Offset(0, System.Type.Missing);
                    // The key texts are no longer needed once the groups are held in memory.
                    keyColumnRange.Clear();
                    if (_actionProcess.ActionResult.DuplicateRowsCount > 0)
                    {
                        List<string> combinedTemporaryList = new List<string>();
                        Excel.Range currentCell = null;
                        // Progress maximum recomputed with one step per group and combined column,
                        // plus a fixed seven for the final sorts and clearing.
                        e.MaxValue =
                            concatBlocks.Count * 2 + // cells are processed several times
                            (SOURCE_TEMP_COLUMNS_COUNT * 2 + 1) + // insert and clear of temp columns
                            1 + // first concat & value block
                            duplicateRowsGroups.Count * _actionProcess.CombinedColumns.Count +  // sorting and updating of duplicates
                            7; // last block processing
                        foreach (CombinedColumnsItem combinedColumnsItem in _actionProcess.CombinedColumns)
                        {
                            if (_actionProcess.CancelProcessing()) return;
                            if (e.Cancel) return;
                            Excel.Range currentColumn = (Excel.Range)(dataRange.Columns[combinedColumnsItem.Column.Index, System.Type.Missing]);
                            // Excel's decimal separator is read once per combined column.
                            // Aggregate values get it replaced by a point because they are later
                            // written through Range.Formula, which takes English formula syntax.
                            string decimalSeperator = adxExcelUtils.Application.excelApp.get_International(Microsoft.Office.Interop.Excel.XlApplicationInternational.xlDecimalSeparator).ToString();
                            foreach (RowGroup groupedRows in duplicateRowsGroups)
                            {
                                e.UpdatePosition();
                                if (_actionProcess.CancelProcessing()) return;
                                if (e.Cancel) return;
                                combinedTemporaryList.Clear();
                                string cellValueAsString = string.Empty;
                                // Walks the group's positions in sorted order and reads each row's
                                // cell by its original row number: aggregates read the raw Value2,
                                // other delimiters the displayed Text. Empty texts are skipped
                                // when MergeNonEmptyValues is set, and repeats, compared without
                                // regard to case, are skipped when MergeUniqueValues is set, so
                                // the earliest row's spelling is the one kept.
                                for (int rowIndex = groupedRows.LowerIndex; rowIndex <= groupedRows.UpperIndex; rowIndex++)
                                {
                                    if (_actionProcess.CancelProcessing()) return;
                                    if (e.Cancel) return;
                                    currentCell = (Excel.Range)currentColumn.Cells[resultRowNumArray[rowIndex], 1];

                                    cellValueAsString = Convert.ToString(combinedColumnsItem.Delimiter.IsAgregateFunction ? currentCell.Value2 : currentCell.Text);

                                    if (combinedColumnsItem.Delimiter.IsAgregateFunction)
                                    {
                                        cellValueAsString = cellValueAsString.Replace(decimalSeperator, ".");
                                    }

                                    Common.adxUtils.ReleaseComObject(currentCell);
                                    if (_actionProcess.Options.MergeNonEmptyValues == false || string.IsNullOrEmpty(cellValueAsString) == false)
                                    {
                                        if (_actionProcess.Options.MergeUniqueValues)
                                        {
                                            if (combinedTemporaryList.Exists(item => item.Equals(cellValueAsString, StringComparison.InvariantCultureIgnoreCase)))
                                                continue;
                                        }
                                        combinedTemporaryList.Add(cellValueAsString);
                                    }
                                }
                                // The Delimiter turns the gathered strings into one value; for an
                                // aggregate that value is written as a formula below.
                                string combinedValue = combinedColumnsItem.Delimiter.ApplyDelimiters(combinedTemporaryList);
                                // The merged value goes into the group's first row, the one with
                                // the lowest original row number, in the same data column.
                                Excel.Range combinedResultRange = (Excel.Range)currentColumn.Cells[groupedRows.GroupRowIndex, 1];
                                try
                                {
                                    object cellNumFormat = combinedResultRange.NumberFormat;
                                    // A General cell is switched to Text for the write and back
                                    // afterwards, so the joined string is stored exactly as built
                                    // and not converted to a number or date, while the cell's
                                    // format is still General.
                                    if (cellNumFormat != null && cellNumFormat.ToString() == "General" && combinedColumnsItem.Delimiter.IsAgregateFunction == false)
                                    {
                                        combinedResultRange.NumberFormat = "@";
                                        combinedResultRange.set_Value(System.Type.Missing, combinedValue);
                                        combinedResultRange.NumberFormat = cellNumFormat;
                                    }
                                    else if(combinedColumnsItem.Delimiter.IsAgregateFunction)
                                    {
                                        combinedResultRange.Formula = combinedValue;
                                    }
                                    else
                                    {
                                        combinedResultRange.set_Value(System.Type.Missing, combinedValue);
                                    }
                                }
                                catch (System.Exception)
                                {
                                    // If any of the writes above throws, the value is written
                                    // again with a leading apostrophe so that Excel stores it as
                                    // text.
                                    combinedResultRange.set_Value(System.Type.Missing, "'" + combinedValue);
                                }
                                _actionProcess.DataChanged = true;
                                Common.adxUtils.ReleaseComObject(combinedResultRange);
                            }
                            Common.adxUtils.ReleaseComObject(currentColumn);
                        }
                    }
                    // Sorting the temporary columns by row number puts them back in data order, so
                    // each row's group cell now holds its own number when the row keeps its values
                    // and is empty when the row was merged into another one.
                    if (_actionProcess.ActionResult.DuplicateRowsCount > 0)
                    {
                        // original
                        if (!resultSortRange.IsSingleCellRange() && resultSortRange.Rows.Count > 1)
                        {
                            resultSortRange.Sort(
                                sortedRowNumColumnRange.Cells[1, 1] as Excel.Range, //	Field Name: sort field.
                                Excel.XlSortOrder.xlAscending, //	Sort Order:
                                System.Type.Missing, //	Field Name: another sort field.
                                System.Type.Missing, //	Type: 
                                Excel.XlSortOrder.xlAscending, //	Sort Order: 
                                System.Type.Missing, //	Field Name:
                                Excel.XlSortOrder.xlAscending, //	Sort Order:
                                Excel.XlYesNoGuess.xlNo, //	Header: 
                                1, //	Order Custom
                                true, //	Match Case: 
                                Excel.XlSortOrientation.xlSortColumns, //	Orientation: 
                                Excel.XlSortMethod.xlPinYin, //	Sort Method
                                Excel.XlSortDataOption.xlSortNormal, //	DataOption1: 
                                Excel.XlSortDataOption.xlSortNormal, //	DataOption2: 
                                Excel.XlSortDataOption.xlSortNormal //	DataOption3:
                            );
                        }
                        _actionProcess.DoStep();
                        e.UpdatePosition();
                        if (_actionProcess.CancelProcessing()) return;
                        if (e.Cancel) return;
                        // The data rows and the group column are then sorted together by the group
                        // cell: kept rows move up in their original order and empty group cells,
                        // the merged rows, go to the bottom. A table is first widened by one
                        // column so its own sort includes the group column and leaves its header
                        // row in place.
                        if (dataRange.HasListObject())
                        {
                            Excel.Range listRange = null;
                            object listObject = dataRange.GetListObject();
                            adxListObjectUtils.Resize(listObject, adxListObjectUtils.GetListRowsCount(listObject), adxListObjectUtils.GetListColumnsCount(listObject) + groupColumnRange.Columns.Count);
                            listRange = adxListObjectUtils.Get_Range(listObject);
                            _actionProcess.DataChanged = true;
                            if (_actionProcess.CancelProcessing()) return;
                            if (e.Cancel) return;
                            listRange.Sort(
                                groupColumnRange.Cells[1, 1] as Excel.Range, //	Field Name: sort field.
                                Excel.XlSortOrder.xlAscending, //	Sort Order:
                                System.Type.Missing, //	Field Name: another sort field.
                                System.Type.Missing, //	Type: 
                                Excel.XlSortOrder.xlAscending, //	Sort Order: 
                                System.Type.Missing, //	Field Name:
                                Excel.XlSortOrder.xlAscending, //	Sort Order:
                                adxListObjectUtils.HasHeaderRow(listObject) ? Excel.XlYesNoGuess.xlYes : Excel.XlYesNoGuess.xlNo, //	Header: 
                                1, //	Order Custom
                                true, //	Match Case: 
                                Excel.XlSortOrientation.xlSortColumns, //	Orientation: 
                                Excel.XlSortMethod.xlPinYin, //	Sort Method
                                Excel.XlSortDataOption.xlSortNormal, //	DataOption1: 
                                Excel.XlSortDataOption.xlSortNormal, //	DataOption2: 
                                Excel.XlSortDataOption.xlSortNormal //	DataOption3:
                            );
                            _actionProcess.DoStep();
                            e.UpdatePosition();
                            if (_actionProcess.CancelProcessing()) return;
                            if (e.Cancel) return;
                            listRange.Worksheet.SortFieldsClear();
                            Common.adxUtils.ReleaseComObject(listRange);
                            Common.adxUtils.ReleaseComObject(listObject);
                        }
                        else
                        {
                            Excel.Range allCellsRange = null;
                            // Without a table, the data range and group column are joined into one
                            // range and sorted the same way, with no header row.
                            allCellsRange = adxExcelUtils.Application.Union(dataRange, groupColumnRange);
                            _actionProcess.DataChanged = true;
                            if (!allCellsRange.IsSingleCellRange() && allCellsRange.Rows.Count > 1)
                            {
                                allCellsRange.Sort(
                                    groupColumnRange.Cells[1, 1] as Excel.Range, //	Field Name: sort field.
                                    Excel.XlSortOrder.xlAscending, //	Sort Order:
                                    System.Type.Missing, //	Field Name: another sort field.
                                    System.Type.Missing, //	Type: 
                                    Excel.XlSortOrder.xlAscending, //	Sort Order: 
                                    System.Type.Missing, //	Field Name:
                                    Excel.XlSortOrder.xlAscending, //	Sort Order:
                                    Excel.XlYesNoGuess.xlNo, //	Header: 
                                    1, //	Order Custom
                                    true, //	Match Case: 
                                    Excel.XlSortOrientation.xlSortColumns, //	Orientation: 
                                    Excel.XlSortMethod.xlPinYin, //	Sort Method
                                    Excel.XlSortDataOption.xlSortNormal, //	DataOption1: 
                                    Excel.XlSortDataOption.xlSortNormal, //	DataOption2: 
                                    Excel.XlSortDataOption.xlSortNormal //	DataOption3:
                                );
                            }
                            _actionProcess.DoStep();
                            e.UpdatePosition();
                            if (_actionProcess.CancelProcessing()) return;
                            if (e.Cancel) return;
                            allCellsRange.Worksheet.SortFieldsClear();
                            Common.adxUtils.ReleaseComObject(allCellsRange);
                        }
                        // Blank group cells now mark the merged rows at the bottom; their data
                        // cells are cleared, while the sheet rows themselves are not deleted. The
                        // result is checked for null before use.
                        Excel.Range rowNumCells = adxRangeUtils.SpecialCells(groupColumnRange, Excel.XlCellType.xlCellTypeBlanks, Excel.XlSpecialCellsValue.xlNumbers);
                        if (rowNumCells != null)
                        {
                            Excel.Range rowNumRowsEntireRange = adxExcelUtils.Application.Intersect(rowNumCells.EntireRow, dataRange);
                            rowNumRowsEntireRange.Clear();
                            _actionProcess.DataChanged = true;
                            Common.adxUtils.ReleaseComObject(rowNumRowsEntireRange);
                        }
                        Common.adxUtils.ReleaseComObject(rowNumCells);
                    }
                    if (adxExcelUtils.Application.appVersion < ExcelVersion.adxExcelVersion14)
                    {
                        (sourceRange.Cells[1, 1] as Excel.Range).Copy(System.Type.Missing);
                        adxExcelUtils.Application.CutCopyMode = false;
                    }
                }
                catch (System.Exception error)
                {
                    // Errors are not rethrown: the message is kept in errorMsg, which
                    // ActionProcessSSR.Run shows after the dialog closes.
                    AddinManager.Logger.AddException("Search() finally", error);
                    string fullErrMsg = error.Message;
                    string errMsgPart = "";
                    _actionProcess.errorMsg = "";
                    // Messages longer than 64 characters are broken into lines at the first space
                    // found from index 64 of the text that remains, until the rest is 64
                    // characters or shorter or has no space past that point. Example: a
                    // 150-character message whose first space past index 64 is at 70 gives a
                    // 70-character first line; the trimmed rest is split the same way.
                    int maxMsgPartLength = 64;
                    if (fullErrMsg.Length > maxMsgPartLength)
                    {
                        while (maxMsgPartLength < fullErrMsg.Length)
                        {
                            if (fullErrMsg.IndexOf(" ", maxMsgPartLength) < 0)
                                break;

                            int errIndex = fullErrMsg.IndexOf(" ", maxMsgPartLength);
                            errMsgPart = fullErrMsg.Substring(0, errIndex);
                            fullErrMsg = fullErrMsg.Remove(0, errIndex).Trim();

                            if (string.IsNullOrEmpty(_actionProcess.errorMsg))
                                _actionProcess.errorMsg = errMsgPart;
                            else
                                _actionProcess.errorMsg = string.Format("{0}{1}{2}", _actionProcess.errorMsg, Environment.NewLine, errMsgPart);
                        }
                        if (fullErrMsg.Length > 0)
                        {
                            if (string.IsNullOrEmpty(_actionProcess.errorMsg))
                                _actionProcess.errorMsg = fullErrMsg;
                            else
                                _actionProcess.errorMsg = string.Format("{0}{1}{2}", _actionProcess.errorMsg, Environment.NewLine, fullErrMsg);
                        }
                    }
                    else
                    {
                        _actionProcess.errorMsg = error.Message;
                    }
                }
                finally
                {
                    // The temporary columns are deleted whole, shifting cells left, whatever
                    // happened above, so the inserted columns never remain. Then every range
                    // reference is released, alerts are restored, the result ranges are selected
                    // and progress advances one last time.
                    if (insertRange != null)
                    {
                        Excel.Range tmpInsertRange = null;
                        try
                        {
                            tmpInsertRange = insertRange.EntireColumn;
                            tmpInsertRange.Delete(XlDeleteShiftDirection.xlShiftToLeft);
                        }
                        finally
                        {
                            if (tmpInsertRange != null)
                            {
                                Common.adxUtils.ReleaseComObject(tmpInsertRange);
                            }
                            tmpInsertRange = null;
                        }
                    }
                    Common.adxUtils.ReleaseComObject(insertRange); insertRange = null;
                    Common.adxUtils.ReleaseComObject(resultSortRange); resultSortRange = null;
                    Common.adxUtils.ReleaseComObject(keyColumnRange); keyColumnRange = null;
                    Common.adxUtils.ReleaseComObject(groupColumnRange); groupColumnRange = null;
                    Common.adxUtils.ReleaseComObject(sortedRowNumColumnRange); sortedRowNumColumnRange = null;
                    if (dataRange != null) Common.adxUtils.ReleaseComObject(dataRange); dataRange = null;
                    if (sourceRange != null) Common.adxUtils.ReleaseComObject(sourceRange); sourceRange = null;
                    adxExcelUtils.Application.DisplayAlerts = displayAlerts;
                    _actionProcess.ActionResult.SelectRanges();
                    e.UpdatePosition();
                    _actionProcess.DoStep();
                }
            }
            /// <summary>
            /// Reading PivotTable on a range outside any pivot table raises a COM error, which is
            /// taken to mean there is no pivot table.
            /// </summary>
            private bool HasPivotTable(Excel.Range range)
            {
                Excel.PivotTable pivotTable = null;
                try
                {
                    pivotTable = (Microsoft.Office.Interop.Excel.PivotTable)(range.PivotTable);

                    if (pivotTable != null)
                    {
                        return true;
                    }

                    return false;
                }
                catch
                {
                    return false;
                }
                finally
                {
                    if (pivotTable != null)
                    {
                        Common.adxUtils.ReleaseComObject(pivotTable);
                    }
                }
            }

            /// <summary>
            /// Refuses ranges with merged cells, outlined rows or a pivot table by throwing a
            /// warning, which reaches the caller of ActionProcess.Run; otherwise it runs Search on
            /// the progress dialog.
            /// </summary>
            public void Run()
            {
                Excel.Range dataRange = null;
                try
                {
                    dataRange = _actionProcess.SourceItem.GetDataRange();
                    // Result counts are cleared before the checks, so a refused range leaves an
                    // empty result.
                    _actionProcess.ActionResult.Clear();
                    if (dataRange.ContainsMergedCells())
                    {
                        throw new EAdxExcelAddinWarning(string.Format(Localization.messages.msgWarningRangeContainsMergedCells, Localization.strings.ProductNameShort));
                    }
                    if (dataRange.IsRowsOutlined())
                    {
                        throw new EAdxExcelAddinWarning(string.Format(Localization.messages.msgWarningRangeHasOutline, Localization.strings.ProductNameShort));
                    }
                    if (this.HasPivotTable(dataRange))
                    {
                        throw new EAdxExcelAddinWarning(AE_Templates.Localization.messages.RangeIsPivotTable);
                    }
                    try
                    {
                        // A dialog result other than OK marks the run as stopped, so
                        // ActionProcess.Run returns Abort.
                        if (AE_Templates.ProgressForm.DialogExecuteThread(
                            new AE_Templates.ProgressMethod(Search), true, null, Localization.strings.ProductNameShort) != System.Windows.Forms.DialogResult.OK)
                            _actionProcess.searchStopped = true;
                        // An error caught in Search is shown here as an information message.
                        if (!string.IsNullOrEmpty(_actionProcess.errorMsg))
                        {
                            AE_Common.Messages.ShowInformation(AddinImages.combine_rows_all_16_64, _actionProcess.errorMsg, Localization.strings.ProductNameShort);
                        }
                        return;
                    }
                    finally
                    {
                        // The sheet's used range is reset after Search, even when it failed,
                        // because columns were inserted into and deleted from the sheet.
                        Excel.Workbook dataWorkbook = null;
                        Excel.Worksheet dataWorksheet = null;
                        try
                        {
                            dataWorksheet = dataRange.Worksheet;
                            dataWorkbook = (Excel.Workbook)(dataWorksheet.Parent);
                            dataWorksheet.ResetUsedRange();
                        }
                        finally
                        {
                            Common.adxUtils.ReleaseComObject(dataWorkbook);
                            Common.adxUtils.ReleaseComObject(dataWorksheet);
                        }
                    }
                }
                finally
                {
                    if (dataRange != null)
                    {
                        Common.adxUtils.ReleaseComObject(dataRange);
                    }
                    dataRange = null;
                }
            }
        }

        /// <summary>
        /// Error text from Search, already broken into lines; ActionProcessSSR.Run shows it when it
        /// is not empty.
        /// </summary>
        private string errorMsg = "";

        #endregion

        #region Supporting methods


        #region DoFinishSearch

        /// <summary>
        /// Raises AfterFinish with success meaning the run was not stopped.
        /// </summary>
        private void DoFinishSearch()
        {
            if (AfterFinish != null)
                AfterFinish(this, !searchStopped);
        }

        #endregion



        #region CancelProcessing

        /// <summary>
        /// Polled by Search at every step, next to the progress dialog's own Cancel flag.
        /// </summary>
        private bool CancelProcessing()
        {
            return searchStopped;
        }

        #endregion

        #region DoStartSearch

        private void DoStartSearch()
        {
            ProcessedRowsCount = 0;
            searchStopped = false;
            if (BeforeStart != null)
                BeforeStart(this);
        }

        #endregion

        #region DoStep

        /// <summary>
        /// Performs a step.
        /// </summary>
        private void DoStep()
        {
        }

        #endregion

        #region InterruptSearch

        /// <summary>
        /// Interrupts the search.
        /// </summary>
        public void InterruptSearch()
        {
            // Only sets the flag; Search notices it at its next check and returns, and the finally
            // blocks still delete the temporary columns and restore the Excel settings.
            searchStopped = true;
        }

        #endregion

        #region ValidateSourceRange

        /// <summary>
        /// Gets the data range from the selection item, checks it with the range overload and
        /// releases it afterwards.
        /// </summary>
        public bool ValidateSourceRange(SelectRangeControllerItem item, bool firstStep, bool checkMergedCells = true)
        {
            Excel.Range dataRange = null;
            try
            {
                dataRange = item.GetDataRange();
                return ValidateSourceRange(dataRange, firstStep, checkMergedCells);
            }
            finally
            {
                if (dataRange != null)
                {
                    Common.adxUtils.ReleaseComObject(dataRange);
                }
                dataRange = null;
            }
        }

        /// <summary>
        /// Runs the standard launch checks, which return false on failure. Merged-cell checking can
        /// be switched off, and the VBA-code check is added only when firstStep is false. Last, if
        /// the sheet has transition formula evaluation turned on, the user is asked to turn it off:
        /// Yes clears the option and continues, No returns false.
        /// </summary>
        public bool ValidateSourceRange(Excel.Range range, bool firstStep, bool checkMergedCells = true)
        {
            List<LaunchConditions.lcKind> launchConditions = new List<LaunchConditions.lcKind>() 
                      {          
                          LaunchConditions.lcKind.lcRangeChartmode,
                          LaunchConditions.lcKind.lcWorkbookProtectStructure,
                          LaunchConditions.lcKind.lcRangeProtectedByVBAProject,
                          LaunchConditions.lcKind.lcWorkbookIsReadOnly, 
                          LaunchConditions.lcKind.lcWorkbookIsOpenShortcut, 
                          LaunchConditions.lcKind.lcWorkbookIsRunning,
                          LaunchConditions.lcKind.lcRangeIsPivotTemplateItems,
                          LaunchConditions.lcKind.lcRangeIsPivotItems, 
                          LaunchConditions.lcKind.lcRangeIsPivotLayout
                      };
            if (checkMergedCells)
            {
                launchConditions.Add(LaunchConditions.lcKind.lcRangeMergedCellsCombineByRow);
            }
            if (LaunchConditions.Check(AddinImages.combine_rows_all_16_64,
                                    Localization.strings.ProductNameShort,
                                    launchConditions.ToArray(), range)
                                    == LaunchConditions.CheckResult.crFailure)
                return false;
            // additional conditions for single operation
            if (!firstStep)
            {
                if (LaunchConditions.Check(AddinImages.combine_rows_all_16_64,
                                Localization.strings.ProductNameShort,
                                new LaunchConditions.lcKind[] {
                                    LaunchConditions.lcKind.lcWorkbookHasVBACode
                                },
                                range)
                                == LaunchConditions.CheckResult.crFailure)
                    return false;
            }
            Excel.Worksheet dataWorksheet = range.Worksheet;
            if (dataWorksheet.TransitionExpEval)
            {
                string msgMenuPath = string.Empty;
                // The message names the menu path for the running Excel version: one text up to
                // version 11, one for version 12, and one for all others.
                switch (adxExcelUtils.Application.appVersion)
                {
                    case ExcelVersion.adxExcelVersion9:
                    case ExcelVersion.adxExcelVersion10:
                    case ExcelVersion.adxExcelVersion11:
                        msgMenuPath = Localization.messages.msgWorksheetOptionTransitionExpEval_MenuPath_2003;
                        break;
                    case ExcelVersion.adxExcelVersion12:
                        msgMenuPath = Localization.messages.msgWorksheetOptionTransitionExpEval_MenuPath_2007;
                        break;
                    default:
                        msgMenuPath = Localization.messages.msgWorksheetOptionTransitionExpEval_MenuPath_2010;
                        break;
                }
                if (AE_Common.Messages.ShowWarning(AddinImages.combine_rows_all_16_64, string.Format(Localization.messages.msgWorksheetOptionTransitionExpEval, Localization.strings.ProductNameShort, dataWorksheet.Name, msgMenuPath), Localization.strings.ProductNameShort, System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                {
                    dataWorksheet.TransitionExpEval = false;
                }
                else
                {
                    Common.adxUtils.ReleaseComObject(dataWorksheet);
                    return false;
                }
            }
            Common.adxUtils.ReleaseComObject(dataWorksheet);
            return true;
        }

        #endregion



        /// <summary>
        /// Builds the summary text: the processed row count, then either the combined-row and group
        /// counts followed by the unchanged-row count when there is one, or a no-duplicates line.
        /// The plural suffix is empty only when exactly one group was combined.
        /// </summary>
        public string GetFinalMessage()
        {
            string sourcesMessagePart = string.Empty;
            StringBuilder finalMessageBuilder = new StringBuilder();
            finalMessageBuilder.AppendFormat(Localization.messages.msgFinalRowsProcessed, this.ActionResult.OriginalRowsCount);
            if (this.ActionResult.DuplicateRowsCount > 0)
            {
                finalMessageBuilder.AppendLine(string.Empty);
                finalMessageBuilder.AppendFormat(Localization.messages.msgFinalDuplicateRowsCombined, this.ActionResult.DuplicateRowsCount, this.ActionResult.CombinedDuplicateGroupsCount, this.ActionResult.CombinedDuplicateGroupsCount == 1 ? "" : "s");
                if (this.ActionResult.UniqueRowsCount > 0)
                {
                    finalMessageBuilder.AppendLine(string.Empty);
                    finalMessageBuilder.AppendFormat(Localization.messages.msgFinalUniqueRowsUnchanged, this.ActionResult.UniqueRowsCount);
                }
            }
            else
            {
                finalMessageBuilder.AppendLine(string.Empty);
                finalMessageBuilder.Append(Localization.messages.msgFinalDuplicateRowsNotFound);
            }
            return finalMessageBuilder.ToString();
        }

        #endregion

        #region ProcessedRowsCount

        /// <summary>
        /// Gets the processed rows count.
        /// </summary>
        /// <value>The processed rows count.</value>
        public int ProcessedRowsCount { get; private set; }

        #endregion

        #endregion

        #region Public properties


        #endregion
    }

    #endregion
}
