using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.Controllers
{
	/// <summary>
	/// The range of a controller item as the user sees it.
	/// </summary>
	public class SelectedRangeInfo
	{
		private readonly SelectRangeControllerItem item;

		internal SelectedRangeInfo(SelectRangeControllerItem item)
		{
			this.item = item;
		}

		/// <summary>
		/// The address without sheet and workbook, e.g. A1:C10.
		/// </summary>
		public string LocalAddress
		{
			get
			{
				Excel.Range range = item.GetRange();
				return (range == null) ? string.Empty : range.get_AddressLocal(item.AddressOptions.Absolute, item.AddressOptions.Absolute);
			}
		}

		public Excel.Worksheet GetWorksheet()
		{
			Excel.Range range = item.GetRange();
			return (range == null) ? null : range.Worksheet;
		}

		/// <summary>
		/// Selects the range in the host, activating its workbook and sheet. With followSelection
		/// the item treats this selection as one made by the user.
		/// </summary>
		public void Select(bool followSelection)
		{
			Excel.Range range = item.GetRange();
			if (range == null)
				return;

			item.IgnoreSelectionChange = !followSelection;
			try
			{
				SelectRange(range);
			}
			finally
			{
				item.IgnoreSelectionChange = false;
			}
		}

		internal static void SelectRange(Excel.Range range)
		{
			Excel.Worksheet sheet = range.Worksheet;
			Excel.Workbook book = sheet.Parent as Excel.Workbook;
			if (book != null)
				book.Activate();
			sheet.Activate();
			range.Select();
		}
	}
}
