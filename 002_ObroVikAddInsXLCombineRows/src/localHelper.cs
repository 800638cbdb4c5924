/*
 * Marks the only open workbook as modified when it has never been stored to disk.
 */
using Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Common.XL;

namespace ObroVik.AddIns.XLCombineRows
{
    internal class localHelper
    {
        /// <summary>
        /// Acts only when exactly one workbook is open. If that workbook reports Saved but has an
        /// empty Path, Saved is set to false so Excel treats it as having unsaved changes. The
        /// finally block releases the workbook and the collection even if a call throws.
        /// </summary>
        public static void FixGhostWorkbookIssue()
        {
            Workbooks wbs = null;
            Workbook wb = null;
            try
            {
                wbs = adxExcelUtils.Application.Workbooks;
                if (adxExcelUtils.Application.Workbooks.Count == 1)
                {
                    wb = wbs[1];
                    bool needsToSave = wb.Saved && string.IsNullOrEmpty(wb.Path);
                    if (needsToSave)
                    {
                        wb.Saved = false;
                    }
                }

            }
            finally
            {
                adxUtils.ReleaseComObject(wb);
                wb = null;
                adxUtils.ReleaseComObject(wbs);
                wbs = null;
            }
        }
    }
}
