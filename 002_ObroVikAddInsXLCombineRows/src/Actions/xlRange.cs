using System;
using System.Collections.Generic;
using Excel = Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Common.XL;
using System.Windows.Forms;

namespace ObroVik.AddIns.XLCombineRows.Actions
{
	#region xlRange
	/// <summary>
	/// base class for source and destination ranges
	/// </summary>
	public class xlRange
	{
		/// <summary>
		/// Parenthesized placeholder for a blank header cell, so it differs from a real header
		/// text.
		/// </summary>
		public const string COLUMN_NAME_FORMAT_IF_HAS_HEADER = "(Column {0})";
		/// <summary>
		/// Name used for every column when the range has no header row.
		/// </summary>
		public const string COLUMN_NAME_FORMAT_IF_NO_HEADER = "Column {0}";
		protected ActionProcess parent;
		protected bool prepared = false;
		protected bool baseRangeHasHeaderRowAbove;
		protected bool oldWorkbookSaved;

		public readonly xlColumnList RangeColumns;
		public xlRange(ActionProcess AParent)
		{
			this.parent = AParent;
			this.RangeColumns = new xlColumnList(this);
		}

		/// <summary>
		/// Original number of rows of the Data range, otherwise the value used to figure it out using the counter property
		/// </summary>
		public int DataRangeOriginalRowsCount { get; private set; }

		/// <summary>
		/// Original row and column position of the Data range
		/// </summary>
		public adxRangeUtils.TExcelRangePos DataRangeOriginalPos { get; private set; }

		/// <summary>
		/// Returns the Data range
		/// </summary>
		public Excel.Range DataRange { get; private set; }

		/// <summary>
		/// Returns the base range
		/// </summary>
		public Excel.Range BaseRange { get; private set; }

		/// <summary>
		/// Returns the header range
		/// </summary>
		public Excel.Range HeaderRange { get; private set; }

		/// <summary>
		/// Returns the worksheet of the range
		/// </summary>
		public Excel.Worksheet RangeWorksheet { get; private set; }

		private bool hasHeaderRow;

		/// <summary>
		/// Tells whether the range has header
		/// </summary>
		public bool HasHeaderRow
		{
			get
			{
				return this.hasHeaderRow;
			}
		}

		#region AfterFillColumnNames event

		/// <summary>
		/// Fires after the columns names are readed from the header range
		/// </summary>
		/// <param name="sender">Source of the event</param>
		/// <param name="OnlyRefreshText">True if only the text has been refreshed</param>
		public delegate void AfterFillColumnNamesDelegate(xlRange sender, bool OnlyRefreshText);
		private AfterFillColumnNamesDelegate afterFillColumnNames;
		private bool canCall_FillColumnNames_from_HasHeaderRow;
		/// <summary>
		/// Fires after the columns names are readed from the header range
		/// </summary>
		public event AfterFillColumnNamesDelegate AfterFillColumnNames
		{
			add
			{
				AfterFillColumnNamesDelegate previous;
				AfterFillColumnNamesDelegate current = afterFillColumnNames;
				do
				{
					previous = current;
					AfterFillColumnNamesDelegate updated = (AfterFillColumnNamesDelegate)System.Delegate.Combine(previous, value);
					current = System.Threading.Interlocked.CompareExchange<AfterFillColumnNamesDelegate>(ref afterFillColumnNames, updated, previous);

				} while ((System.Object)current != (System.Object)previous);
			}
			remove
			{
				AfterFillColumnNamesDelegate previous;
				AfterFillColumnNamesDelegate current = afterFillColumnNames;
				do
				{
					previous = current;
					AfterFillColumnNamesDelegate updated = (AfterFillColumnNamesDelegate)System.Delegate.Remove(previous, value);
					current = System.Threading.Interlocked.CompareExchange<AfterFillColumnNamesDelegate>(ref afterFillColumnNames, updated, previous);

				} while ((System.Object)current != (System.Object)previous);
			}
		}
		#endregion


		/// <summary>
		/// Null sorts before non-null. Names compare culture-sensitively and are case-sensitive.
		/// </summary>
		private static int CompareColumnItemByname(xlColumnListItem item1, xlColumnListItem item2)
		{
			if (item1 == null)
			{
				if (item2 == null)
				{
					return 0;
				}
				return -1;
			}
			if (item2 == null)
			{
				return 1;
			}
			int result = item1.ColumnName.CompareTo(item2.ColumnName);
			if (result != 0)
				return result;

			return item1.ColumnName.CompareTo(item2.ColumnName);
		}

		/// <summary>
		/// Builds one name per data column from the header row, or from column letters or numbers,
		/// then numbers any duplicate names. AOnlyRefreshText renames existing items in place
		/// instead of rebuilding them.
		/// </summary>
		protected void FillColumnNames(bool AOnlyRefreshText)
		{
			if (this.BaseRange == null)
				return;

			Excel.Range xlRange_Columns = null;
			try
			{
				// The name count follows the data range's column count, not the header's.
				xlRange_Columns = this.DataRange.Columns;
				string[] columnNames = new string[xlRange_Columns.Count];

				if (this.HasHeaderRow)
				{
					object[,] values = null;
					object valueRange = this.HeaderRange.get_Value(System.Type.Missing);
					// A single-cell range returns a scalar rather than an array, so it is wrapped
					// into a 1-based 1x1 array to share the loop below.
					if (valueRange is Array)
					{
						values = (object[,])valueRange;
					}
					else
					{
						// One item selection
						Array twoDimensions = Array.CreateInstance(typeof(object), new int[] { 1, 1 }, new int[] { 1, 1 });
						twoDimensions.SetValue(valueRange, 1, 1);
						values = (object[,])twoDimensions;
					}

					int counter = 0;
					// Start from the array's lower bounds, because Excel arrays are 1-based.
					int RowNdx = values.GetLowerBound(0);
					int ColumnNdx = values.GetLowerBound(1);
					while (counter < columnNames.Length)
					{
						columnNames[counter] = values[RowNdx, ColumnNdx] == null ? string.Empty : values[RowNdx, ColumnNdx].ToString();
						// Line breaks inside a header cell become spaces so the name fits on one
						// line.
						columnNames[counter] = columnNames[counter].Replace("\n", " ");

						// if the name is empty, make a name with the column identification
						if (string.IsNullOrEmpty(columnNames[counter]))
						{
							// A blank header gets its sheet column, shown as letters in A1 style
							// or as a number in R1C1. For example, header column 3 with counter 1
							// gives "(Column D)" in A1 style or "(Column 4)" in R1C1.
							int colNdx = this.HeaderRange.Column + counter;
							if (adxExcelUtils.Application.ReferenceStyle == Excel.XlReferenceStyle.xlA1)
							{
								columnNames[counter] = string.Format(COLUMN_NAME_FORMAT_IF_HAS_HEADER, adxRangeUtils.ColumnNumberToName(colNdx));
							}
							else
							{
								columnNames[counter] = string.Format(COLUMN_NAME_FORMAT_IF_HAS_HEADER, colNdx);
							}
						}

						counter++;
						ColumnNdx++;
					}
				}
				else 
				{
					// not having header, so make a name with the column identification
					for (int i = 0; i < columnNames.Length; i++)
					{
						int colNdx = xlRange_Columns.Column + i;
						if (adxExcelUtils.Application.ReferenceStyle == Excel.XlReferenceStyle.xlA1)
						{
							columnNames[i] = string.Format(COLUMN_NAME_FORMAT_IF_NO_HEADER, adxRangeUtils.ColumnNumberToName(colNdx));
						}
						else
						{
							columnNames[i] = string.Format(COLUMN_NAME_FORMAT_IF_NO_HEADER, colNdx);
						}
					}

				}

				// take the necessary steps if the column text must only be replaced, or if the column item must be refreshed
				if ((AOnlyRefreshText) && (this.RangeColumns.Count > 0))
				{
					// only refresh the text without adding or deleting columns
					for (int i = 0; i < columnNames.Length; i++)
					{
						this.RangeColumns[i].ColumnName = columnNames[i];
					}
				}
				else 
				{
					//clear the column list and add the columns that were resolved before
					this.RangeColumns.Clear();
					// Rebuilding through Add gives each column a fresh 1-based ColumnIndex.
					for (int i = 0; i < columnNames.Length; i++)
					{
						this.RangeColumns.Add(columnNames[i]);
					}
				}

				// if the worksheet has a column header row, register columns with same name with a number correlative to them
				if (this.HasHeaderRow)
				{
					// grupos de columnas con el mismo nombre
					// cada clave es un nombre de columna, y cada valor una lista con todas las columnas con el nombre de la clave
					System.Collections.Generic.SortedDictionary<string, System.Collections.Generic.List<xlColumnListItem>> sameNameColumnsDic = new System.Collections.Generic.SortedDictionary<string, System.Collections.Generic.List<xlColumnListItem>>();
					string key = string.Empty;
					System.Collections.Generic.List<xlColumnListItem> sameNameColumns = null;

					foreach (xlColumnListItem item in this.RangeColumns)
					{
						// Names are grouped ignoring case, so "Name" and "name" count as
						// duplicates.
						key = item.ColumnName.ToLower();
						if (!sameNameColumnsDic.TryGetValue(key, out sameNameColumns))
						{
							sameNameColumns = new System.Collections.Generic.List<xlColumnListItem>();
							sameNameColumnsDic.Add(key, sameNameColumns);
						}
						sameNameColumns.Add(item);
					}

					// la correlación numérica solo será para las columnas que están duplicadas
					int i = -1;
					foreach (System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.List<xlColumnListItem>> UnGrupo in sameNameColumnsDic)
					{
						sameNameColumns = UnGrupo.Value;
						if (sameNameColumns.Count > 1)
						{
							// Numbering restarts at 1 in each group and follows column order. Two
							// "Qty" columns become "(1) Qty" and "(2) Qty", while single names
							// stay unchanged.
							i = 1;

							foreach (xlColumnListItem item in sameNameColumns)
							{
								item.ColumnName = string.Format("({0}) {1}", i++, item.ColumnName);
							}
						}
					}
				}

				// call the after fill columns names event delegate
				if (afterFillColumnNames != null)
				{
					// Subscribers run after names and duplicate numbering are final.
					afterFillColumnNames(this, AOnlyRefreshText);
				}
			}
			finally
			{
				// Releases the Columns COM object even when reading the names fails.
				adxUtils.ReleaseComObject(xlRange_Columns);
			}
		}

		internal void SaveWorkbookSavedState()
		{
			Excel.Workbook Workbook = null;
			try
			{
				Workbook = this.RangeWorksheet.Parent as Excel.Workbook;
				// Keeps the Saved flag so that changes made by the add-in can later be hidden from
				// the dirty state.
				oldWorkbookSaved = Workbook.Saved;
			}
			finally
			{
				adxUtils.ReleaseComObject(Workbook);
			}
		}

		internal void RestoreWorkbookSavedState()
		{
			Excel.Workbook Workbook = null;
			try
			{
				Workbook = this.RangeWorksheet.Parent as Excel.Workbook;
				// Restores the flag only when it changed; otherwise the stored value is reset to
				// false.
				if (Workbook.Saved != oldWorkbookSaved)
				{
					Workbook.Saved = oldWorkbookSaved;
				}
				else
				{
					oldWorkbookSaved = false;
				}
			}
			finally
			{
				adxUtils.ReleaseComObject(Workbook);
			}
		}

	}
	#endregion
}
