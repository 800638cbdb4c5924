/*
 * Defines named integer values for Excel releases, with UNKNOWN as zero and no member for 13.
 */
namespace ObroVik.Addins.Common.XL {
        public enum ExcelVersion
        {
                UNKNOWN = 0,
                EXCEL_2000 = 9,
                EXCEL_2002 = 10,
                EXCEL_2003 = 11,
                EXCEL_2007 = 12,
                EXCEL_2010 = 14
        }
}
