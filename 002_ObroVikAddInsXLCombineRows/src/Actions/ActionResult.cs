/*
 * Holds the outcome of a row-combining action: four row and group counts plus the Excel Range that
 * holds the result. SelectRanges selects that range in the workbook, widening the selection to the
 * whole table when the range lies inside one. Dispose releases the held Range COM object and nulls
 * it. Clear zeroes the counts and drops the reference, but only Dispose releases the COM object.
 */
using System;
using System.Runtime.InteropServices;
using ObroVik.AddIns.XL;
using Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XLCombineRows.Actions
{
    [ComVisible(false)]
    public sealed class ActionResult
    {
        public ActionResult()
        { }

        public void Dispose()
        {
            if (this.ResultRange != null)
                ObroVik.AddIns.Common.adxUtils.ReleaseComObject(this.ResultRange);
            this.ResultRange = null;
        }

        public int OriginalRowsCount { get; set; }
        public int UniqueRowsCount { get; set; }
        public int DuplicateRowsCount { get; set; }
        public int CombinedDuplicateGroupsCount { get; set; }

        public Range ResultRange { get; set; }

        public void SelectRanges()
        {
            this.selectRange(this.ResultRange);
        }

        private void selectRange(Range aRange)
        {
            // A null ResultRange makes SelectRanges do nothing.
            if (aRange != null)
            {
                // Inside an Excel table, the table's full range is selected instead of the given
                // cells.
                if (adxRangeUtils.HasListObject(aRange))
                {
                    object listObj = null;
                    Range listRange = null;
                    try
                    {
                        listObj = adxRangeUtils.GetListObject(aRange);
                        listRange = adxListObjectUtils.Get_Range(listObj);
                        ObroVik.AddIns.XL.adxRangeUtils.RangeSelect(listRange);
                    }
                    finally
                    {
                        // The temporary table object and its range are released in finally, so
                        // they are freed even if selection throws. The caller's aRange is not
                        // released here.
                        if (listRange != null)
                            ObroVik.AddIns.Common.adxUtils.ReleaseComObject(listRange);
                        listRange = null;

                        if (listObj != null)
                            ObroVik.AddIns.Common.adxUtils.ReleaseComObject(listObj);
                        listObj = null;
                    }
                }
                else
                {
                    adxRangeUtils.RangeSelect(aRange);
                }
            }
        }

        public void Clear()
        {
            this.OriginalRowsCount = 0;
            this.UniqueRowsCount = 0;
            this.DuplicateRowsCount = 0;
            this.CombinedDuplicateGroupsCount = 0;
            this.ResultRange = null;
        }
    }
}
