/*
 * Pairs a column's data with the delimiter used to join that column's values. Both are readonly
 * fields set once by the constructor.
 */
using System.Runtime.InteropServices;
using ObroVik.AddIns.XLCombineRows.Classes;
using ObroVik.AddIns.Controllers;

namespace ObroVik.AddIns.XLCombineRows.Actions
{
    [ComVisible(false)]
    public sealed class CombinedColumnsItem
    {
        public readonly ColumnData Column;
        public readonly ValueDelimiter Delimiter;

        public CombinedColumnsItem(ColumnData column, ValueDelimiter delimiter)
        {
            this.Column = column;
            this.Delimiter = delimiter;
        }
    }
}
