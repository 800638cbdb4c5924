using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ObroVik.AddIns.Common;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.Controllers
{
	/// <summary>
	/// One range of a form, bound to the host: its address in the range editor, its header row
	/// in the header check box. The range follows the host's selection, a typed address and the
	/// header check box, and the item raises ItemAddressChanged / ItemHeaderRowsCountChanged on
	/// its controller when they change.
	/// </summary>
	[ToolboxItem(false)]
	public class SelectRangeControllerItem : Component
	{
		private const string ColumnNameFormat = "Column {0}";
		private const string EmptyHeaderColumnNameFormat = "(Column {0})";

		private Excel.Range range;
		private int headerRowsCount;
		private Control rangeEditor;
		private Control headerEditor;
		private Excel.AppEvents_Event appEvents;
		private bool updatingEditor;
		private bool updatingHeader;

		public SelectRangeControllerItem()
		{
			AddressOptions = new AddressOptions();
			ExternalAddressOptions = new AddressOptions();
			ExternalSheetAddressOptions = new AddressOptions();
			SelectOptions = new SelectOptions();
			ValidateOptions = new ValidateOptions();
			SelectedRange = new SelectedRangeInfo(this);
		}

		#region Properties

		internal SelectRangeController Controller { get; set; }

		/// <summary>
		/// Set while the item itself selects in the host: that selection is not followed.
		/// </summary>
		internal bool IgnoreSelectionChange { get; set; }

		/// <summary>
		/// How the address of a range on the active sheet is written.
		/// </summary>
		public AddressOptions AddressOptions { get; private set; }
		/// <summary>
		/// How the address of a range in another workbook is written.
		/// </summary>
		public AddressOptions ExternalAddressOptions { get; private set; }
		/// <summary>
		/// How the address of a range on another sheet of the active workbook is written.
		/// </summary>
		public AddressOptions ExternalSheetAddressOptions { get; private set; }
		public SelectOptions SelectOptions { get; private set; }
		public ValidateOptions ValidateOptions { get; private set; }
		public SelectedRangeInfo SelectedRange { get; private set; }

		/// <summary>
		/// The item starts with the host's selection when its range editor is set.
		/// </summary>
		public bool IsInitial { get; set; }
		/// <summary>
		/// The host's range dialog does not exist here; the flag has nothing to act on.
		/// </summary>
		public bool SelectRangeIfDialogCancelled { get; set; }
		/// <summary>
		/// The range is selected in the host when its editor gets the focus.
		/// </summary>
		public bool SelectRangeOnFocus { get; set; }
		public bool ShowButtonsOnlyFocused { get; set; }
		/// <summary>
		/// The editor gets a button that grows the range to the data region around it.
		/// </summary>
		public bool ShowExpandRangeButton { get; set; }
		/// <summary>
		/// The editor gets a button that takes the host's selection.
		/// </summary>
		public bool ShowSelectRangeButton { get; set; }
		/// <summary>
		/// A typed address is taken while it is typed; otherwise when the editor is left.
		/// </summary>
		public bool ValidateOnTextChanged { get; set; }

		public Control RangeEditor
		{
			get { return rangeEditor; }
			set
			{
				if (rangeEditor != null)
				{
					rangeEditor.TextChanged -= onRangeEditor_TextChanged;
					rangeEditor.Enter -= onRangeEditor_Enter;
					rangeEditor.Leave -= onRangeEditor_Leave;
				}
				rangeEditor = value;
				if (rangeEditor == null)
					return;

				rangeEditor.TextChanged += onRangeEditor_TextChanged;
				rangeEditor.Enter += onRangeEditor_Enter;
				rangeEditor.Leave += onRangeEditor_Leave;

				AdxControls.TextBox textBox = rangeEditor as AdxControls.TextBox;
				if (textBox != null)
				{
					textBox.ShowButtonsOnlyFocused = ShowButtonsOnlyFocused;
					if (ShowSelectRangeButton)
						textBox.AddButton("\u2026", "Take the selected range", onButtonSelectRange_Click);
					if (ShowExpandRangeButton)
						textBox.AddButton("\u2194", "Expand to the whole table", onButtonExpandRange_Click);
				}

				if (IsInitial && range == null)
					takeSelection(GetSelectionRange());
				else
					updateEditorText();
			}
		}

		/// <summary>
		/// A check box that is checked while the range has a header row.
		/// </summary>
		public Control HeaderEditor
		{
			get { return headerEditor; }
			set
			{
				System.Windows.Forms.CheckBox checkBox = headerEditor as System.Windows.Forms.CheckBox;
				if (checkBox != null)
					checkBox.CheckedChanged -= onHeaderEditor_CheckedChanged;
				headerEditor = value;
				checkBox = headerEditor as System.Windows.Forms.CheckBox;
				if (checkBox != null)
				{
					updateHeaderEditor();
					checkBox.CheckedChanged += onHeaderEditor_CheckedChanged;
				}
			}
		}

		private static Excel._Application Application
		{
			get { return ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp; }
		}

		#endregion

		#region Ranges

		public Excel.Range GetRange()
		{
			return range;
		}

		/// <summary>
		/// The range less its header rows; null when it has no other rows.
		/// </summary>
		public Excel.Range GetDataRange()
		{
			if (range == null || headerRowsCount <= 0)
				return range;

			int rows = range.Rows.Count;
			if (rows <= headerRowsCount)
				return null;
			return range.get_Offset(headerRowsCount, 0).get_Resize(rows - headerRowsCount, range.Columns.Count);
		}

		/// <summary>
		/// True when there is no range, it has no data rows or none of its cells has a value.
		/// </summary>
		public bool IsEmptyRange()
		{
			Excel.Range dataRange = GetDataRange();
			if (dataRange == null)
				return true;

			Excel.Range used = dataRange.Worksheet.UsedRange;
			if (used == null || Application.Intersect(dataRange, used) == null)
				return true;
			if (dataRange.Count == 1)
				return string.IsNullOrEmpty(Convert.ToString(dataRange.Value2));
			return false;
		}

		/// <summary>
		/// One entry per column of the range: its 1-based index in the range and its name, taken
		/// from the header row or else made from the column letter.
		/// </summary>
		public List<ColumnData> GetColumnsData()
		{
			List<ColumnData> result = new List<ColumnData>();
			if (range == null)
				return result;

			int columns = range.Columns.Count;
			for (int i = 1; i <= columns; i++)
			{
				string letter = getColumnLetter(range.Column + i - 1);
				string name;
				if (headerRowsCount > 0)
				{
					name = Convert.ToString(((Excel.Range)range.Cells[1, i]).Text);
					if (string.IsNullOrEmpty(name))
						name = string.Format(EmptyHeaderColumnNameFormat, letter);
				}
				else
					name = string.Format(ColumnNameFormat, letter);
				result.Add(new ColumnData(i, name));
			}
			return result;
		}

		/// <summary>
		/// The host's selection if it is a range of cells.
		/// </summary>
		internal static Excel.Range GetSelectionRange()
		{
			try
			{
				return Application.Selection as Excel.Range;
			}
			catch
			{
				// No host (or no workbook) yet.
				return null;
			}
		}

		/// <summary>
		/// Makes the range from a selection of the host as the select options say, and selects
		/// it there when it differs.
		/// </summary>
		private void takeSelection(Excel.Range selection)
		{
			if (selection == null)
				return;

			Excel.Range result = selection;
			if (!SelectOptions.AllowMultiareas && result.Areas.Count > 1)
				result = result.Areas[1];
			if (SelectOptions.AutoSelect && result.Count == 1)
				result = result.CurrentRegion;
			if (SelectOptions.AutoExpand)
			{
				Excel.ListObject list = result.ListObject;
				if (list != null)
					result = list.Range;
			}
			if (SelectOptions.CropAfterSelect)
				result = crop(result);
			result = applyShapeOptions(result);

			setRange(result, false);

			if (result != null && !sameRange(result, selection))
				SelectedRange.Select(false);
		}

		private Excel.Range crop(Excel.Range value)
		{
			if (SelectOptions.CropOnlyEntireRowOrColumn && !isEntireRowsOrColumns(value))
				return value;
			Excel.Range used = value.Worksheet.UsedRange;
			Excel.Range cropped = (used != null) ? Application.Intersect(value, used) : null;
			return cropped ?? value;
		}

		private Excel.Range applyShapeOptions(Excel.Range value)
		{
			if (value == null)
				return null;
			if (SelectOptions.NullNotIntersectedUsedRange)
			{
				Excel.Range used = value.Worksheet.UsedRange;
				if (used == null || Application.Intersect(value, used) == null)
					return null;
			}
			if (SelectOptions.OneCell)
				value = (Excel.Range)value.Cells[1, 1];
			else if (SelectOptions.OneColumn && value.Columns.Count > 1)
				value = value.get_Resize(value.Rows.Count, 1);
			return value;
		}

		private static bool isEntireRowsOrColumns(Excel.Range value)
		{
			Excel.Range sheetRows = value.Worksheet.Rows;
			Excel.Range sheetColumns = value.Worksheet.Columns;
			return value.Rows.Count == sheetColumns.Rows.Count || value.Columns.Count == sheetRows.Columns.Count;
		}

		/// <summary>
		/// Takes a new range: its header rows, the editor's text and ItemAddressChanged.
		/// </summary>
		private void setRange(Excel.Range value, bool fromEditor)
		{
			if (sameRange(range, value))
			{
				if (!fromEditor)
					updateEditorText();
				return;
			}

			range = value;
			headerRowsCount = detectHeaderRowsCount(range);
			updateHeaderEditor();
			if (!fromEditor)
				updateEditorText();

			if (Controller != null)
				Controller.OnItemAddressChanged(this, new AddressChangedEventArgs(this, FormatAddress(range)));
		}

		/// <summary>
		/// The header rows of a new range: a table's own header; else, with AutoDetectHeader, one
		/// when every cell of the first row is text and some column has a number, date or logical
		/// value under it; else the choice made before.
		/// </summary>
		private int detectHeaderRowsCount(Excel.Range value)
		{
			if (value == null)
				return 0;

			Excel.ListObject list = value.ListObject;
			if (list != null && sameRange(list.Range, value))
				return list.ShowHeaders ? 1 : 0;
			if (!SelectOptions.AutoDetectHeader)
				return headerRowsCount;

			int rows = value.Rows.Count;
			int columns = value.Columns.Count;
			if (rows < 2)
				return 0;

			bool typedValueBelow = false;
			for (int i = 1; i <= columns; i++)
			{
				object first = ((Excel.Range)value.Cells[1, i]).Value2;
				if (!(first is string) || string.IsNullOrEmpty((string)first))
					return 0;
				object second = ((Excel.Range)value.Cells[2, i]).Value2;
				if (second != null && !(second is string))
					typedValueBelow = true;
			}
			return typedValueBelow ? 1 : 0;
		}

		/// <summary>
		/// The range named by a typed address: local A1 notation, optionally with the sheet and
		/// the workbook ([Book1.xlsx]Sheet1!A1:C10, 'My sheet'!A1). Null when the text names no
		/// range.
		/// </summary>
		internal static Excel.Range ParseAddress(string text)
		{
			text = (text ?? string.Empty).Trim();
			if (text.StartsWith("="))
				text = text.Substring(1);
			if (text.Length == 0)
				return null;

			try
			{
				Excel.Worksheet sheet;
				string address = text;
				int separator = text.LastIndexOf('!');
				if (separator < 0)
					sheet = Application.ActiveSheet as Excel.Worksheet;
				else
				{
					address = text.Substring(separator + 1);
					string sheetName = text.Substring(0, separator);
					if (sheetName.Length > 1 && sheetName.StartsWith("'") && sheetName.EndsWith("'"))
						sheetName = sheetName.Substring(1, sheetName.Length - 2).Replace("''", "'");

					Excel.Workbook book = Application.ActiveWorkbook;
					if (sheetName.StartsWith("["))
					{
						int close = sheetName.IndexOf(']');
						if (close < 0)
							return null;
						book = findWorkbook(sheetName.Substring(1, close - 1));
						sheetName = sheetName.Substring(close + 1);
					}
					sheet = (book != null) ? findWorksheet(book, sheetName) : null;
				}
				if (sheet == null || address.Length == 0)
					return null;
				return sheet.get_Range(address.Replace("$", string.Empty));
			}
			catch
			{
				return null;
			}
		}

		private static Excel.Workbook findWorkbook(string name)
		{
			foreach (Excel.Workbook book in Application.Workbooks)
			{
				if (string.Equals(book.Name, name, StringComparison.OrdinalIgnoreCase))
					return book;
			}
			return null;
		}

		private static Excel.Worksheet findWorksheet(Excel.Workbook book, string name)
		{
			foreach (object sheet in book.Worksheets)
			{
				Excel.Worksheet worksheet = sheet as Excel.Worksheet;
				if (worksheet != null && string.Equals(worksheet.Name, name, StringComparison.OrdinalIgnoreCase))
					return worksheet;
			}
			return null;
		}

		/// <summary>
		/// The address shown in the editor, written as the address options for the range's place
		/// say (on the active sheet, on another sheet, in another workbook).
		/// </summary>
		internal string FormatAddress(Excel.Range value)
		{
			if (value == null)
				return string.Empty;

			Excel.Worksheet sheet = value.Worksheet;
			Excel.Workbook book = sheet.Parent as Excel.Workbook;
			Excel.Worksheet activeSheet = null;
			Excel.Workbook activeBook = null;
			try
			{
				activeSheet = Application.ActiveSheet as Excel.Worksheet;
				activeBook = Application.ActiveWorkbook;
			}
			catch
			{
				// No host: the range is written as on the active sheet.
			}

			AddressOptions options = AddressOptions;
			if (activeBook != null && book != null && !string.Equals(book.Name, activeBook.Name, StringComparison.OrdinalIgnoreCase))
				options = ExternalAddressOptions;
			else if (activeSheet != null && !string.Equals(sheet.Name, activeSheet.Name, StringComparison.OrdinalIgnoreCase))
				options = ExternalSheetAddressOptions;

			string address = value.get_AddressLocal(options.Absolute, options.Absolute);
			if (!options.External)
				return address;

			string place = sheet.Name;
			bool quote = needsQuotes(sheet.Name);
			if (options.ShowBookName && book != null)
			{
				place = "[" + book.Name + "]" + place;
				quote = quote || needsQuotes(book.Name);
			}
			if (quote)
				place = "'" + place.Replace("'", "''") + "'";
			return place + "!" + address;
		}

		/// <summary>
		/// A sheet or workbook name with other characters than letters, digits, _ and . is written
		/// in quotes.
		/// </summary>
		private static bool needsQuotes(string name)
		{
			foreach (char c in name)
			{
				if (!char.IsLetterOrDigit(c) && c != '_' && c != '.')
					return true;
			}
			return false;
		}

		private static bool sameRange(Excel.Range a, Excel.Range b)
		{
			if (a == null || b == null)
				return a == b;
			if (a == b)
				return true;
			try
			{
				return a.get_Address(true, true, Excel.XlReferenceStyle.xlA1, true) == b.get_Address(true, true, Excel.XlReferenceStyle.xlA1, true);
			}
			catch
			{
				return false;
			}
		}

		private static string getColumnLetter(int column)
		{
			string letter = string.Empty;
			while (column > 0)
			{
				int rest = (column - 1) % 26;
				letter = (char)('A' + rest) + letter;
				column = (column - 1) / 26;
			}
			return letter;
		}

		#endregion

		#region Editors

		private void updateEditorText()
		{
			if (rangeEditor == null)
				return;
			updatingEditor = true;
			try
			{
				rangeEditor.Text = FormatAddress(range);
				setInvalid(false);
			}
			finally
			{
				updatingEditor = false;
			}
		}

		private void updateHeaderEditor()
		{
			System.Windows.Forms.CheckBox checkBox = headerEditor as System.Windows.Forms.CheckBox;
			if (checkBox == null)
				return;
			updatingHeader = true;
			try
			{
				checkBox.Checked = headerRowsCount > 0;
			}
			finally
			{
				updatingHeader = false;
			}
		}

		private void setInvalid(bool invalid)
		{
			AdxControls.TextBox textBox = rangeEditor as AdxControls.TextBox;
			if (textBox != null)
				textBox.InvalidText = invalid;
		}

		/// <summary>
		/// Takes the editor's text as the range. Text that names no range (and is no value the
		/// validate options allow) marks the editor; true is returned when the text was taken.
		/// </summary>
		private bool applyEditorText()
		{
			string text = rangeEditor.Text;
			if (string.IsNullOrEmpty(text.Trim()))
			{
				setRange(null, true);
				return true;
			}

			Excel.Range value = ParseAddress(text);
			if (value != null && !SelectOptions.AllowMultiareas && value.Areas.Count > 1)
				value = null;
			if (value != null && (SelectOptions.OnlyCurrentSheet || SelectOptions.OnlyCurrentWorkbook))
			{
				Excel.Worksheet sheet = value.Worksheet;
				Excel.Worksheet activeSheet = Application.ActiveSheet as Excel.Worksheet;
				Excel.Workbook activeBook = Application.ActiveWorkbook;
				Excel.Workbook book = sheet.Parent as Excel.Workbook;
				if ((SelectOptions.OnlyCurrentWorkbook && (book == null || activeBook == null || book.Name != activeBook.Name))
					|| (SelectOptions.OnlyCurrentSheet && (activeSheet == null || sheet.Name != activeSheet.Name || book == null || activeBook == null || book.Name != activeBook.Name)))
					value = null;
			}
			value = applyShapeOptions(value);

			if (value == null)
			{
				bool allowed = !ValidateOptions.Enabled || ValidateOptions.IsAllowedValue(text);
				setInvalid(!allowed);
				return allowed;
			}

			setInvalid(false);
			setRange(value, true);
			SelectedRange.Select(false);
			return true;
		}

		/// <summary>
		/// While the form is shown and the editor can be seen, the item follows the host's
		/// selection: always with SelectionChangeEventEnabled, else while the editor has the focus.
		/// </summary>
		private bool canFollow()
		{
			Form form = (Controller != null) ? Controller.ParentForm : null;
			if (form == null || !form.Visible || rangeEditor == null || !rangeEditor.Visible)
				return false;

			bool focused = isEditorActive(form);
			if (Controller.IsSelectionManagerOnlyForFocused && !focused)
				return false;
			return SelectOptions.SelectionChangeEventEnabled || focused;
		}

		private bool isEditorActive(Form form)
		{
			if (rangeEditor.ContainsFocus)
				return true;
			Control active = form.ActiveControl;
			while (active != null)
			{
				if (active == rangeEditor || rangeEditor.Contains(active))
					return true;
				ContainerControl container = active as ContainerControl;
				active = (container != null) ? container.ActiveControl : null;
			}
			return false;
		}

		internal void StartFollowing()
		{
			if (appEvents != null)
				return;
			try
			{
				appEvents = Application as Excel.AppEvents_Event;
			}
			catch
			{
				appEvents = null;
			}
			if (appEvents != null)
				appEvents.SheetSelectionChange += onApplication_SheetSelectionChange;
		}

		internal void StopFollowing()
		{
			if (appEvents != null)
				appEvents.SheetSelectionChange -= onApplication_SheetSelectionChange;
			appEvents = null;
		}

		/// <summary>
		/// The form is active again: a selection made in the host meanwhile is taken.
		/// </summary>
		internal void OnFormActivated()
		{
			if (IgnoreSelectionChange || !canFollow())
				return;
			Excel.Range selection = GetSelectionRange();
			if (selection != null && !sameRange(selection, range))
				takeSelection(selection);
		}

		#endregion

		#region Event handlers

		private void onApplication_SheetSelectionChange(object sh, Excel.Range target)
		{
			if (IgnoreSelectionChange || !canFollow())
				return;
			takeSelection(target);
		}

		private void onRangeEditor_TextChanged(object sender, EventArgs e)
		{
			if (updatingEditor || !ValidateOnTextChanged)
				return;
			applyEditorText();
		}

		private void onRangeEditor_Enter(object sender, EventArgs e)
		{
			if (SelectRangeOnFocus && range != null)
				SelectedRange.Select(false);
		}

		private void onRangeEditor_Leave(object sender, EventArgs e)
		{
			if (updatingEditor)
				return;
			if (!applyEditorText())
			{
				Messages.ShowWarning(Controller != null ? Controller.MessagesIcon : null, Templates.Localization.messages.WarningSelectValidRange,
					Controller != null ? Controller.MessagesTitle : null);
			}
			updateEditorText();
		}

		private void onHeaderEditor_CheckedChanged(object sender, EventArgs e)
		{
			if (updatingHeader)
				return;
			headerRowsCount = ((System.Windows.Forms.CheckBox)sender).Checked ? 1 : 0;
			if (Controller != null)
				Controller.OnItemHeaderRowsCountChanged(this, new HeaderRowsCountChangedEventArgs(this, headerRowsCount));
		}

		private void onButtonSelectRange_Click(object sender, EventArgs e)
		{
			takeSelection(GetSelectionRange());
		}

		private void onButtonExpandRange_Click(object sender, EventArgs e)
		{
			if (range == null)
				return;
			setRange(range.CurrentRegion, false);
			SelectedRange.Select(false);
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				StopFollowing();
				RangeEditor = null;
				HeaderEditor = null;
			}
			base.Dispose(disposing);
		}
	}
}
