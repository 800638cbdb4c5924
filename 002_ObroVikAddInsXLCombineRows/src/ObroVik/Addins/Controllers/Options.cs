using System;

namespace ObroVik.AddIns.Controllers
{
	/// <summary>
	/// How an address is written: with $ signs (Absolute), with its sheet (External) and, with
	/// ShowBookName, also with its workbook.
	/// </summary>
	public class AddressOptions
	{
		public bool Absolute { get; set; }
		public bool External { get; set; }
		public bool ShowBookName { get; set; }
	}

	/// <summary>
	/// What a controller item makes of the host's selection.
	/// </summary>
	public class SelectOptions
	{
		public SelectOptions()
		{
			SelectionChangeEventEnabled = true;
		}

		/// <summary>
		/// False takes only the first area of a selection of several.
		/// </summary>
		public bool AllowMultiareas { get; set; }
		/// <summary>
		/// Tells from the first row whether the range has a header.
		/// </summary>
		public bool AutoDetectHeader { get; set; }
		/// <summary>
		/// A range inside a table (list object) grows to the whole table.
		/// </summary>
		public bool AutoExpand { get; set; }
		/// <summary>
		/// A single selected cell stands for the data region around it.
		/// </summary>
		public bool AutoSelect { get; set; }
		/// <summary>
		/// A selected range is cut down to the sheet's used range.
		/// </summary>
		public bool CropAfterSelect { get; set; }
		/// <summary>
		/// With CropAfterSelect: only whole rows or columns are cut down.
		/// </summary>
		public bool CropOnlyEntireRowOrColumn { get; set; }
		public bool CropUsedDataRange { get; set; }
		public bool ExpandIntoSheetUsedRange { get; set; }
		/// <summary>
		/// A range outside the sheet's used range counts as no range.
		/// </summary>
		public bool NullNotIntersectedUsedRange { get; set; }
		/// <summary>
		/// Only the first cell of a range is taken.
		/// </summary>
		public bool OneCell { get; set; }
		/// <summary>
		/// Only the first column of a range is taken.
		/// </summary>
		public bool OneColumn { get; set; }
		/// <summary>
		/// Refuses a typed address on another sheet than the active one.
		/// </summary>
		public bool OnlyCurrentSheet { get; set; }
		/// <summary>
		/// Refuses a typed address in another workbook than the active one.
		/// </summary>
		public bool OnlyCurrentWorkbook { get; set; }
		public string RangeDialogText { get; set; }
		public string RangeDialogTitle { get; set; }
		/// <summary>
		/// The item follows the host's selection also while its editor has not the focus.
		/// </summary>
		public bool SelectionChangeEventEnabled { get; set; }
	}

	/// <summary>
	/// What else than a range address the editor of an item accepts.
	/// </summary>
	public class ValidateOptions
	{
		public ValidateOptions()
		{
			Enabled = true;
			AllowedFunctions = new string[0];
			MinDate = DateTime.MinValue;
			MaxDate = DateTime.MaxValue;
			MaxIntegerValue = int.MaxValue;
		}

		/// <summary>
		/// False accepts any text without checking it.
		/// </summary>
		public bool Enabled { get; set; }
		public bool AllowDates { get; set; }
		public DateTime MinDate { get; set; }
		public DateTime MaxDate { get; set; }
		public bool AllowIntegers { get; set; }
		public int MaxIntegerValue { get; set; }
		public bool AllowFunctions { get; set; }
		public string[] AllowedFunctions { get; set; }

		/// <summary>
		/// True when the text is a value these options allow instead of an address.
		/// </summary>
		internal bool IsAllowedValue(string text)
		{
			text = text.Trim();
			int number;
			if (AllowIntegers && int.TryParse(text, out number) && number <= MaxIntegerValue)
				return true;
			DateTime date;
			if (AllowDates && DateTime.TryParse(text, out date) && date >= MinDate && date <= MaxDate)
				return true;
			if (AllowFunctions && AllowedFunctions != null)
			{
				foreach (string function in AllowedFunctions)
				{
					if (text.StartsWith("=" + function + "(", StringComparison.OrdinalIgnoreCase))
						return true;
				}
			}
			return false;
		}
	}

	public delegate void AddressChangedEventHandler(object sender, AddressChangedEventArgs e);
	public delegate void HeaderRowsCountChangedEventHandler(object sender, HeaderRowsCountChangedEventArgs e);

	public class AddressChangedEventArgs : EventArgs
	{
		public AddressChangedEventArgs(SelectRangeControllerItem item, string address)
		{
			Item = item;
			Address = address;
		}

		public SelectRangeControllerItem Item { get; private set; }
		public string Address { get; private set; }
	}

	public class HeaderRowsCountChangedEventArgs : EventArgs
	{
		public HeaderRowsCountChangedEventArgs(SelectRangeControllerItem item, int headerRowsCount)
		{
			Item = item;
			HeaderRowsCount = headerRowsCount;
		}

		public SelectRangeControllerItem Item { get; private set; }
		public int HeaderRowsCount { get; private set; }
	}
}
