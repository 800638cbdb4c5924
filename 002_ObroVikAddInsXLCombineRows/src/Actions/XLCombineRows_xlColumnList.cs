using System;
using System.Collections.Generic;

namespace ObroVik.AddIns.XLCombineRows.Actions
{
	#region xlColumnListItem
	/// <summary>
	/// Represents a column within a xlRange
	/// </summary>
	public sealed class xlColumnListItem
	{
		public xlColumnListItem(string AColumnName)
		{
			this.ColumnName = AColumnName;
		}

		private string columnName;

		/// <summary>
		/// Name of the column
		/// </summary>
		public string ColumnName
		{
			get
			{
				return columnName;
			}
			set
			{
				columnName = value;
			}
		}

		private bool isKeyColumn;

		/// <summary>
		/// If True, the column will be used in the comparison of the columns being combined
		/// </summary>
		public bool IsKeyColumn
		{
			get
			{
				return isKeyColumn;
			}
			set
			{
				isKeyColumn = value;
			}
		}

		/// <summary>
		/// -1 until the item is added. Add then sets it to Count after insertion, so the index is
		/// 1-based.
		/// </summary>
		private int columnIndex = -1;

		/// <summary>
		/// Returns the position within the collection of columns
		/// </summary>
		public int ColumnIndex
		{
			get
			{
				return columnIndex;
			}
			set
			{
				columnIndex = value;
			}
		}

		public override string ToString()
		{
			return this.ColumnName;
		}
	}
	#endregion

	#region  xlColumnList

	/// <summary>
	/// Represents a collection of columns within a xlRange
	/// </summary>
	public sealed class xlColumnList : System.Collections.Generic.IList<xlColumnListItem>
	{
		private readonly System.Collections.Generic.List<xlColumnListItem> list;

		/// <summary>
		/// List of key columns to use for comparison of the columns being combined
		/// </summary>
		public readonly System.Collections.Generic.List<xlColumnListItem> KeyColumns;

		/// <summary>
		/// Both lists start empty. KeyColumns is separate from the main list, and only Clear
		/// touches both.
		/// </summary>
		public xlColumnList(xlRange AParent)
		{
			this.parent = AParent;
			this.list = new System.Collections.Generic.List<xlColumnListItem>();
			this.KeyColumns = new System.Collections.Generic.List<xlColumnListItem>();
		}

		private xlRange parent;

		/// <summary>
		/// Returns the xlRange owner for he collection
		/// </summary>
		public xlRange Parent
		{
			get
			{
				return this.parent;
			}
		}

		/// <summary>
		/// Find the column by column name (case is ignored)
		/// </summary>
		/// <param name="columnName">the name of the column to find</param>
		/// <returns>Column found</returns>
		public xlColumnListItem this[string columnName]
		{
			get
			{
				// Returns the first match ignoring case in the current culture, or null when none
				// matches.
				return this.list.Find(item => item.ColumnName.Equals(columnName, StringComparison.CurrentCultureIgnoreCase));
			}
		}

		/// <summary>
		/// Adds a column to the collection
		/// </summary>
		/// <param name="AColumnName">The name of the column to add</param>
		public void Add(string AColumnName)
		{
			// The index assigned equals the new Count, so the first column gets 1, the second 2,
			// and so on.
			xlColumnListItem columnItem = new xlColumnListItem(AColumnName);
			this.list.Add(columnItem);
			columnItem.ColumnIndex = this.list.Count;
		}

		/// <summary>
		/// Return all the columns names in an string array
		/// </summary>
		/// <returns>the string array containing the columns names</returns>
		public string[] GetColumnNames()
		{
			string[] result = new string[this.list.Count];
			for (int i = 0; i < this.list.Count; i++)
			{
				result[i] = this.list[i].ColumnName;
			}

			return result;
		}

		#region IList<xlColumnListItem> Members

		/// <summary>
		/// Find the index of a column into the collection
		/// </summary>
		/// <param name="item">the column to find in the collection</param>
		/// <returns>the index of the column within the collection</returns>
		public int IndexOf(xlColumnListItem item)
		{
			return this.list.IndexOf(item);
		}

		/// <summary>
		/// Inserts a column in the collection at a specified position
		/// </summary>
		/// <param name="index">The index to insert the column at</param>
		/// <param name="item">The column to insert</param>
		public void Insert(int index, xlColumnListItem item)
		{
			// Insert and the indexer setter leave ColumnIndex untouched, so indices can stop
			// matching positions.
			this.list.Insert(index, item);
		}

		/// <summary>
		/// Removes the column at a specified position
		/// </summary>
		/// <param name="index">the position to remove the column at</param>
		public void RemoveAt(int index)
		{
			// RemoveAt neither clears IsKeyColumn nor removes the item from KeyColumns, unlike
			// Remove.
			this.list.RemoveAt(index);
		}

		/// <summary>
		/// Returns or set the column at the specified index
		/// </summary>
		/// <param name="index">the position of the column to find or set</param>
		/// <returns>the column at the position defined by index parameter</returns>
		public xlColumnListItem this[int index]
		{
			get
			{
				return this.list[index];
			}
			set
			{
				this.list[index] = value;
			}
		}
		#endregion

		#region ICollection<xlColumnListItem> Members

		/// <summary>
		/// Adds a column to the collection
		/// </summary>
		/// <param name="item">the new column to add</param>
		public void Add(xlColumnListItem item)
		{
			this.list.Add(item);
			// Same 1-based rule as Add(string): the column added when Count becomes 3 gets index
			// 3.
			item.ColumnIndex = this.list.Count;
		}

		/// <summary>
		/// Clears the collection column list
		/// </summary>
		public void Clear()
		{
			this.list.Clear();
			// KeyColumns is emptied too, so no key column outlives the list.
			this.KeyColumns.Clear();
		}

		/// <summary>
		/// Checks if the class contains the column item passed as parameter
		/// </summary>
		/// <param name="item">The column to search for</param>
		/// <returns>True if the column is in the collection, false if not</returns>
		public bool Contains(xlColumnListItem item)
		{
			return this.list.Contains(item);
		}

		/// <summary>
		/// Copy elements of the collection to an array
		/// </summary>
		/// <param name="array">The array where to copy the collection items</param>
		/// <param name="arrayIndex">Position into the array where to start the copy</param>
		public void CopyTo(xlColumnListItem[] array, int arrayIndex)
		{
			this.list.CopyTo(array, arrayIndex);
		}

		/// <summary>
		/// Returns the count of the collection
		/// </summary>
		public int Count
		{
			get
			{
				return this.list.Count;
			}
		}

		public bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Remove the column from the collection
		/// </summary>
		/// <param name="item">the column to remove</param>
		/// <returns></returns>
		public bool Remove(xlColumnListItem item)
		{
			// The key flag is cleared even when the item is not in the list, but KeyColumns is not
			// updated.
			item.IsKeyColumn = false;
			return this.list.Remove(item);
		}
		#endregion

		#region IEnumerable<xlColumnListItem> Members

		/// <summary>
		/// Returns the enumerator of the collection
		/// </summary>
		/// <returns>The enumerator of the collection</returns>
		public IEnumerator<xlColumnListItem> GetEnumerator()
		{
			return this.list.GetEnumerator();
		}
		#endregion

		#region IEnumerable Members

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return this.list.GetEnumerator();
		}
		#endregion

	}
	#endregion
}
