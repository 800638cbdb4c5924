using System;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XL
{
	/// <summary>
	/// The rows of a range in blocks of at most maxRows rows, so that large ranges are written piece by piece.
	/// </summary>
	public class adxExcelRowBlocks
	{
		private readonly Excel.Range range;
		private readonly int maxRows;
		private readonly int rowsCount;

		public adxExcelRowBlocks(Excel.Range range, int maxRows)
		{
			if (range == null || maxRows < 1)
				throw new EAdxExcelUtilsException("The range is not valid.", EAdxExcelUtilsException.InvalidRange);
			this.range = range;
			this.maxRows = maxRows;
			rowsCount = range.Rows.Count;
			Count = (rowsCount + maxRows - 1) / maxRows;
		}

		public int Count { get; private set; }

		public int LowerBound
		{
			get { return 0; }
		}

		public int UpperBound
		{
			get { return Count - 1; }
		}

		public Excel.Range this[int index]
		{
			get
			{
				if (index < LowerBound || index > UpperBound)
					throw new ArgumentOutOfRangeException("index");
				Excel.Range firstRow = (Excel.Range)range.Rows[index * maxRows + 1, Type.Missing];
				return firstRow.get_Resize(Math.Min(maxRows, rowsCount - index * maxRows), Type.Missing);
			}
		}
	}
}
