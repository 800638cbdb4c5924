/*
 * Implements an owner-drawn list with a check box and one cell per column in each row. TableColumn
 * describes a column, TableNode holds a row's check state and one value per column, and Table
 * paints them, scrolls them and handles mouse and keys. Later changes made through
 * TableNode.Checked and SetValue go through the Table, so the changing events can cancel or
 * replace a change before the changed events fire. Between BeginLoadNodes and EndLoadNodes,
 * layout, painting and value events are held back, and EndLoadNodes catches up with one
 * OnNodesChanged. A ComboBox editor is created on demand over one cell, and HideEditor is the one
 * place that writes an edit back and disposes it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.AddIns.Styles;

namespace ObroVik.AddIns.AdxControls
{
	#region Types

	/// <summary>
	/// Only ComboBox cells get an editor and a drop-down arrow; Text cells are only displayed.
	/// </summary>
	public enum TableColumnType
	{
		ComboBox,
		Text
	}

	public enum TableEditorBehavior
	{
		/// <summary>
		/// The editor opens when a cell is clicked (or on F2 / Enter in the focused row).
		/// </summary>
		Manual
	}

	public delegate void TableCheckedChangedEventHandler(object sender, TableCheckedChangedEventArgs e);
	public delegate void TableCheckedChangingEventHandler(object sender, TableCheckedChangingEventArgs e);
	public delegate void TableValueChangedEventHandler(object sender, TableValueChangedEventArgs e);
	public delegate void TableValueChangingEventHandler(object sender, TableValueChangingEventArgs e);
	public delegate void TableEditorEventHandler(object sender, TableEditorEventArgs e);

	public class TableCheckedChangedEventArgs : EventArgs
	{
		public TableCheckedChangedEventArgs(TableNode node, bool checkedFromHeader)
		{
			Node = node;
			CheckedFromHeader = checkedFromHeader;
		}

		/// <summary>
		/// The node, or null for the header check box.
		/// </summary>
		public TableNode Node { get; private set; }
		public bool CheckedFromHeader { get; private set; }
	}

	/// <summary>
	/// Setting Cancel in a NodeCheckedChanging handler leaves the row as it was, and
	/// NodeCheckedChanged is not raised.
	/// </summary>
	public class TableCheckedChangingEventArgs : CancelEventArgs
	{
		public TableCheckedChangingEventArgs(TableNode node, bool newValue, bool checkedFromHeader)
		{
			Node = node;
			NewValue = newValue;
			CheckedFromHeader = checkedFromHeader;
		}

		public TableNode Node { get; private set; }
		public bool NewValue { get; private set; }
		public bool CheckedFromHeader { get; private set; }
	}

	public class TableValueChangedEventArgs : EventArgs
	{
		public TableValueChangedEventArgs(TableNode node, TableColumn column)
		{
			Node = node;
			Column = column;
		}

		public TableNode Node { get; private set; }
		public TableColumn Column { get; private set; }
	}

	public class TableValueChangingEventArgs : EventArgs
	{
		public TableValueChangingEventArgs(TableNode node, TableColumn column, object newValue)
		{
			Node = node;
			Column = column;
			NewValue = newValue;
		}

		public TableNode Node { get; private set; }
		public TableColumn Column { get; private set; }
		/// <summary>
		/// The value about to be stored; a handler may replace it.
		/// </summary>
		public object NewValue { get; set; }
	}

	public class TableEditorEventArgs : EventArgs
	{
		public TableEditorEventArgs(TableNode node, TableColumn column, Control editControl)
		{
			Node = node;
			Column = column;
			EditControl = editControl;
		}

		public TableNode Node { get; private set; }
		public TableColumn Column { get; private set; }
		public Control EditControl { get; private set; }
	}

	#endregion

	#region TableColumn

	/// <summary>
	/// A column of a Table: a caption, a width and how its cells show and edit their values.
	/// </summary>
	[ToolboxItem(false)]
	public class TableColumn : Component
	{
		/// <summary>
		/// Starts empty, and the Items setter keeps it from ever becoming null.
		/// </summary>
		private List<object> items = new List<object>();

		public TableColumn()
		{
			Visible = true;
			Width = 100;
			MaxPopupItemsCount = 10;
			TextAlign = ContentAlignment.MiddleLeft;
			ColumnType = TableColumnType.Text;
		}

		public string Caption { get; set; }
		public string FieldName { get; set; }
		public TableColumnType ColumnType { get; set; }
		public int Width { get; set; }
		public int MinimumWidth { get; set; }
		public bool Visible { get; set; }
		public bool Fixed { get; set; }
		public ContentAlignment TextAlign { get; set; }
		/// <summary>
		/// Shown in cells whose value is null.
		/// </summary>
		public object NullValue { get; set; }
		public bool AllowHighlightText { get; set; }
		public bool AllowSort { get; set; }
		public SortOrder SortOrder { get; set; }
		public bool FullSizeButtons { get; set; }
		public Image Image { get; set; }
		public SpriteSet ImageSprite { get; set; }
		public bool ShowHeaderCheckBox { get; set; }
		public bool Checked { get; set; }
		public CheckState CheckState { get; set; }
		public int MaxPopupItemsCount { get; set; }

		/// <summary>
		/// The list of a ComboBox column's editor.
		/// </summary>
		public List<object> Items
		{
			get { return items; }
			set { items = value ?? new List<object>(); }
		}

		internal Table Table { get; set; }

		/// <summary>
		/// A null value shows NullValue instead, and an empty string if that is null too; with
		/// NullValue "(none)", a null cell shows "(none)".
		/// </summary>
		internal string GetDisplayText(object value)
		{
			if (value == null)
				value = NullValue;
			return (value == null) ? string.Empty : value.ToString();
		}
	}

	public class TableColumnCollection : IEnumerable<TableColumn>
	{
		private readonly Table table;
		private readonly List<TableColumn> list = new List<TableColumn>();

		internal TableColumnCollection(Table table)
		{
			this.table = table;
		}

		public int Count
		{
			get { return list.Count; }
		}

		public TableColumn this[int index]
		{
			get { return list[index]; }
		}

		/// <summary>
		/// Links the column to this table and repaints; the returned index is also the position
		/// Nodes.Add uses to match values to columns.
		/// </summary>
		public int Add(TableColumn column)
		{
			column.Table = table;
			list.Add(column);
			table.Invalidate();
			return list.Count - 1;
		}

		public IEnumerator<TableColumn> GetEnumerator()
		{
			return list.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return list.GetEnumerator();
		}
	}

	#endregion

	#region TableNode

	/// <summary>
	/// A row of a Table: its check box and one value per column.
	/// </summary>
	public class TableNode
	{
		private readonly Table table;
		/// <summary>
		/// Keyed by the column object; a column with no entry reads as null.
		/// </summary>
		private readonly Dictionary<TableColumn, object> values = new Dictionary<TableColumn, object>();
		private bool isChecked;
		private bool visible = true;

		/// <summary>
		/// Internal, so rows are made through Nodes.Add and are tied to that table.
		/// </summary>
		internal TableNode(Table table, bool isChecked)
		{
			this.table = table;
			this.isChecked = isChecked;
		}

		public object Tag { get; set; }

		/// <summary>
		/// Setting it raises NodeCheckedChanging (which may refuse the change) and
		/// NodeCheckedChanged on the table.
		/// </summary>
		public bool Checked
		{
			get { return isChecked; }
			// Goes through the table: an unchanged value does nothing, and a cancelled
			// NodeCheckedChanging leaves isChecked as it is.
			set { table.SetNodeChecked(this, value, false); }
		}

		/// <summary>
		/// A hidden row is neither drawn nor counted by the header check box.
		/// </summary>
		public bool Visible
		{
			get { return visible; }
			set
			{
				// Skips the relayout when the value does not change.
				if (visible == value)
					return;
				visible = value;
				table.OnNodesChanged();
			}
		}

		public bool Focused
		{
			get { return table.FocusedNode == this; }
			set
			{
				// Setting false clears the focus only when this row holds it, so it never takes
				// focus away from another row.
				if (value)
					table.FocusedNode = this;
				else if (table.FocusedNode == this)
					table.FocusedNode = null;
			}
		}

		internal void SetCheckedValue(bool value)
		{
			// Sets the flag without events; SetNodeChecked calls it only after the changing event
			// has passed.
			isChecked = value;
		}

		public object GetValue(TableColumn column)
		{
			object value;
			// A null column or a value never set gives null.
			return (column != null && values.TryGetValue(column, out value)) ? value : null;
		}

		/// <summary>
		/// Stores a value. Outside BeginLoadNodes / EndLoadNodes a changed value raises
		/// NodeValueChanging (whose handler may replace it) and NodeValueChanged.
		/// </summary>
		public void SetValue(TableColumn column, object value)
		{
			table.SetNodeValue(this, column, value);
		}

		internal void StoreValue(TableColumn column, object value)
		{
			values[column] = value;
		}
	}

	public class TableNodeCollection : IEnumerable<TableNode>
	{
		private readonly Table table;
		private readonly List<TableNode> list = new List<TableNode>();

		internal TableNodeCollection(Table table)
		{
			this.table = table;
		}

		public int Count
		{
			get { return list.Count; }
		}

		public TableNode this[int index]
		{
			get { return list[index]; }
		}

		/// <summary>
		/// Adds a row; the values go to the columns in their order.
		/// </summary>
		public TableNode Add(bool isChecked, params object[] values)
		{
			TableNode node = new TableNode(table, isChecked);
			if (values != null)
			{
				// Values beyond the column count are dropped, and missing ones stay unset and read
				// as null; with three columns, Add(true, "a") leaves two cells null.
				for (int i = 0; i < values.Length && i < table.Columns.Count; i++)
					node.StoreValue(table.Columns[i], values[i]);
			}
			list.Add(node);
			table.OnNodesChanged();
			return node;
		}

		public void Clear()
		{
			// The editor is dropped unsaved before the rows go, so it cannot write into a removed
			// row.
			table.HideEditor(false);
			list.Clear();
			table.FocusedNode = null;
			table.OnNodesChanged();
		}

		internal int IndexOf(TableNode node)
		{
			return list.IndexOf(node);
		}

		public IEnumerator<TableNode> GetEnumerator()
		{
			return list.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return list.GetEnumerator();
		}
	}

	#endregion

	/// <summary>
	/// A list of rows with a check box each and one cell per column. The header check box checks
	/// or clears every visible row. Cells of ComboBox columns are edited with an AdxControls
	/// ComboBox.
	/// </summary>
	public class Table : Control
	{
		/// <summary>
		/// Width of the left strip that holds the check boxes; CheckAreaWidth becomes 0 when
		/// ShowCheckboxes is false.
		/// </summary>
		private const int CheckBoxColumnWidth = 24;

		private readonly TableColumnCollection columns;
		private readonly TableNodeCollection nodes;
		private readonly VScrollBar scrollBar;
		private CheckState headerCheckState = CheckState.Unchecked;
		/// <summary>
		/// Depth of nested BeginLoadNodes calls; layout, painting and value events wait while it is
		/// above zero.
		/// </summary>
		private int loadCount;
		private bool autoHeight;
		private int autoHeightMaxValue;
		private bool columnHeadersVisible = true;
		private bool showCheckboxes = true;
		private string highlightedText;
		private TableNode focusedNode;
		/// <summary>
		/// The editor, its row and its column are set together by ShowEditor and cleared together
		/// by HideEditor.
		/// </summary>
		private ComboBox editor;
		private TableNode editNode;
		private TableColumn editColumn;

		public event TableCheckedChangingEventHandler NodeCheckedChanging;
		public event TableCheckedChangedEventHandler NodeCheckedChanged;
		public event TableCheckedChangedEventHandler HeaderCheckedChanged;
		public event TableValueChangingEventHandler NodeValueChanging;
		public event TableValueChangedEventHandler NodeValueChanged;
		public event TableEditorEventHandler BeforeEditorShown;
		public event EventHandler AfterEditorHide;

		public Table()
		{
			SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
			BackColor = Color.White;
			ForeColor = Color.FromArgb(51, 51, 51);

			columns = new TableColumnCollection(this);
			nodes = new TableNodeCollection(this);

			scrollBar = new VScrollBar();
			scrollBar.Dock = DockStyle.Right;
			scrollBar.Visible = false;
			// The editor sits at fixed pixel bounds, so scrolling first saves and closes it rather
			// than leave it over the wrong row.
			scrollBar.ValueChanged += (sender, e) => { HideEditor(true); Invalidate(); };
			Controls.Add(scrollBar);
		}

		#region Properties

		public TableColumnCollection Columns
		{
			get { return columns; }
		}

		public TableNodeCollection Nodes
		{
			get { return nodes; }
		}

		/// <summary>
		/// Counts hidden rows too, unlike the header state, which looks only at visible ones.
		/// </summary>
		public int CheckedNodesCount
		{
			get
			{
				int count = 0;
				foreach (TableNode node in nodes)
				{
					if (node.Checked)
						count++;
				}
				return count;
			}
		}

		/// <summary>
		/// Setting Checked or Unchecked checks or clears every visible row, as a click on the
		/// header check box does.
		/// </summary>
		public CheckState HeaderCheckState
		{
			get { return headerCheckState; }
			set
			{
				if (headerCheckState == value)
					return;
				// Indeterminate changes only the drawing; the rows are left untouched.
				if (value == CheckState.Indeterminate)
				{
					headerCheckState = value;
					Invalidate();
					return;
				}
				// Checked and Unchecked go through setAllFromHeader, which recounts the rows
				// afterwards; with no visible row, asking for Checked still ends as Unchecked.
				setAllFromHeader(value == CheckState.Checked);
			}
		}

		/// <summary>
		/// The table's height follows its rows, up to AutoHeightMaxValue (0: no limit).
		/// </summary>
		public bool AutoHeight
		{
			get { return autoHeight; }
			set
			{
				autoHeight = value;
				updateLayout();
			}
		}

		public int AutoHeightMaxValue
		{
			get { return autoHeightMaxValue; }
			set
			{
				autoHeightMaxValue = value;
				updateLayout();
			}
		}

		public bool ColumnHeadersVisible
		{
			get { return columnHeadersVisible; }
			set
			{
				columnHeadersVisible = value;
				updateLayout();
			}
		}

		public bool ShowCheckboxes
		{
			get { return showCheckboxes; }
			set
			{
				showCheckboxes = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Text marked in the cells of columns that allow it.
		/// </summary>
		public string HighlightedText
		{
			get { return highlightedText; }
			set
			{
				highlightedText = value;
				Invalidate();
			}
		}

		public TableEditorBehavior EditorBehavior { get; set; }
		public bool MultiSelect { get; set; }
		public bool UseDefaultStyle { get; set; }

		internal TableNode FocusedNode
		{
			get { return focusedNode; }
			// Setting a row scrolls it into view; null removes the focus highlight.
			set
			{
				focusedNode = value;
				ensureVisible(value);
				Invalidate();
			}
		}

		private int RowHeight
		{
			// Font height plus 8 px, so a 15 px font gives 23 px rows; the header uses the same
			// height.
			get { return Font.Height + 8; }
		}

		private int HeaderHeight
		{
			get { return columnHeadersVisible ? RowHeight : 0; }
		}

		private int CheckAreaWidth
		{
			get { return showCheckboxes ? CheckBoxColumnWidth : 0; }
		}

		#endregion

		#region Loading

		/// <summary>
		/// Starts a batch of changes: drawing and value events wait for EndLoadNodes. Check events
		/// are raised as usual.
		/// </summary>
		public void BeginLoadNodes()
		{
			loadCount++;
		}

		public void EndLoadNodes()
		{
			// Extra EndLoadNodes calls do not push the count below zero; the catch-up runs only
			// when the outermost batch ends.
			if (loadCount > 0)
				loadCount--;
			if (loadCount == 0)
				OnNodesChanged();
		}

		internal void OnNodesChanged()
		{
			if (loadCount > 0)
				return;
			// Focus is dropped from a row that is hidden or removed, so keys and painting stop
			// using it.
			if (focusedNode != null && (!focusedNode.Visible || nodes.IndexOf(focusedNode) < 0))
				focusedNode = null;
			updateHeaderState();
			updateLayout();
			Invalidate();
		}

		#endregion

		#region Checks and values

		internal void SetNodeChecked(TableNode node, bool value, bool fromHeader)
		{
			// The same value does nothing and raises no events.
			if (node.Checked == value)
				return;

			TableCheckedChangingEventArgs changing = new TableCheckedChangingEventArgs(node, value, fromHeader);
			if (NodeCheckedChanging != null)
				NodeCheckedChanging(this, changing);
			if (changing.Cancel)
				return;

			node.SetCheckedValue(value);
			if (NodeCheckedChanged != null)
				NodeCheckedChanged(this, new TableCheckedChangedEventArgs(node, fromHeader));

			// A header batch skips this per-row recount; setAllFromHeader recounts once at the
			// end.
			if (!fromHeader)
				updateHeaderState();
			Invalidate();
		}

		private void setAllFromHeader(bool value)
		{
			// Inside the batch, row changes are not laid out or painted one by one; EndLoadNodes
			// does that once.
			BeginLoadNodes();
			try
			{
				foreach (TableNode node in nodes)
				{
					if (node.Visible)
						SetNodeChecked(node, value, true);
				}
			}
			finally
			{
				EndLoadNodes();
			}
			// HeaderCheckedChanged is raised once, after all rows, even if handlers refused some.
			// updateHeaderState then replaces the state with the real one, for example
			// Indeterminate if one row was refused.
			headerCheckState = value ? CheckState.Checked : CheckState.Unchecked;
			if (HeaderCheckedChanged != null)
				HeaderCheckedChanged(this, new TableCheckedChangedEventArgs(null, true));
			updateHeaderState();
			Invalidate();
		}

		/// <summary>
		/// The header shows checked when every visible row is, clear when none is, and grey
		/// otherwise.
		/// </summary>
		private void updateHeaderState()
		{
			int visibleCount = 0, checkedCount = 0;
			foreach (TableNode node in nodes)
			{
				if (!node.Visible)
					continue;
				visibleCount++;
				if (node.Checked)
					checkedCount++;
			}
			// With no visible rows checkedCount is 0, so the header shows Unchecked.
			if (checkedCount == 0)
				headerCheckState = CheckState.Unchecked;
			else if (checkedCount == visibleCount)
				headerCheckState = CheckState.Checked;
			else
				headerCheckState = CheckState.Indeterminate;
		}

		internal void SetNodeValue(TableNode node, TableColumn column, object value)
		{
			// While loading, the value is stored directly, with no events and no equality check.
			if (loadCount > 0)
			{
				node.StoreValue(column, value);
				return;
			}

			// The changing event fires even when the value is the same. The comparison uses the
			// handler's value, which may have been replaced, and an equal value ends here without
			// NodeValueChanged.
			TableValueChangingEventArgs changing = new TableValueChangingEventArgs(node, column, value);
			if (NodeValueChanging != null)
				NodeValueChanging(this, changing);
			if (Equals(node.GetValue(column), changing.NewValue))
				return;

			node.StoreValue(column, changing.NewValue);
			if (NodeValueChanged != null)
				NodeValueChanged(this, new TableValueChangedEventArgs(node, column));
			Invalidate();
		}

		#endregion

		#region Layout

		private List<TableNode> getVisibleNodes()
		{
			List<TableNode> result = new List<TableNode>();
			foreach (TableNode node in nodes)
			{
				if (node.Visible)
					result.Add(node);
			}
			return result;
		}

		private void updateLayout()
		{
			if (loadCount > 0)
				return;

			int rowsCount = getVisibleNodes().Count;
			// Header, one row per visible node and 2 px for the border lines: 23 px rows, 10 rows
			// and a visible header give 23+230+2 = 255.
			int fullHeight = HeaderHeight + rowsCount * RowHeight + 2;
			if (autoHeight)
			{
				int height = fullHeight;
				if (autoHeightMaxValue > 0)
					height = Math.Min(height, Math.Max(autoHeightMaxValue, HeaderHeight + RowHeight + 2));
				if (Height != height)
					Height = height;
			}

			// Whole rows that fit below the header, at least 1; at 100 px high that is
			// (100-23-2)/23 = 3.
			int rowsInView = Math.Max(1, (ClientSize.Height - HeaderHeight - 2) / RowHeight);
			scrollBar.Visible = rowsCount > rowsInView;
			scrollBar.Top = HeaderHeight;
			scrollBar.Minimum = 0;
			scrollBar.LargeChange = rowsInView;
			// Maximum is the last row index and LargeChange the rows in view, so the top row can
			// reach rowsCount - rowsInView; 10 rows with 3 in view allow values 0 to 7.
			scrollBar.Maximum = Math.Max(0, rowsCount - 1);
			if (!scrollBar.Visible)
				scrollBar.Value = 0;
			else if (scrollBar.Value > rowsCount - rowsInView)
				scrollBar.Value = Math.Max(0, rowsCount - rowsInView);
		}

		private void ensureVisible(TableNode node)
		{
			if (node == null || !scrollBar.Visible)
				return;
			int index = getVisibleNodes().IndexOf(node);
			if (index < 0)
				return;
			// Scrolls as little as possible: up so the row is at the top, or down so it is at the
			// bottom. With Value 2, 3 rows in view and index 6, Value becomes 4 and rows 4 to 6
			// show.
			if (index < scrollBar.Value)
				scrollBar.Value = index;
			else if (index >= scrollBar.Value + scrollBar.LargeChange)
				scrollBar.Value = Math.Min(scrollBar.Maximum, index - scrollBar.LargeChange + 1);
		}

		private Rectangle getHeaderCheckBoxBounds()
		{
			// A 13 px box, 5 px from the left and centred vertically in the header, matching the
			// row check boxes.
			return new Rectangle(5, (HeaderHeight - 13) / 2, 13, 13);
		}

		private Rectangle getRowBounds(int visibleIndex)
		{
			int width = ClientSize.Width - (scrollBar.Visible ? scrollBar.Width : 0);
			// Rows above the scroll position get a negative Top; the width leaves out the scroll
			// bar while it is shown.
			return new Rectangle(0, HeaderHeight + (visibleIndex - scrollBar.Value) * RowHeight, width, RowHeight);
		}

		private Rectangle getCellBounds(Rectangle row, TableColumn column)
		{
			// Columns are laid side by side after the check strip, each at least MinimumWidth; in
			// a 300 px row with check boxes and two visible 100 px columns, the first spans 24 to
			// 124 and the last 124 to 300.
			int x = CheckAreaWidth;
			TableColumn last = null;
			foreach (TableColumn c in columns)
			{
				if (c.Visible)
					last = c;
			}
			foreach (TableColumn c in columns)
			{
				if (!c.Visible)
					continue;
				// The last column takes the rest of the width.
				int width = (c == last) ? Math.Max(c.MinimumWidth, row.Width - x) : Math.Max(c.MinimumWidth, c.Width);
				if (c == column)
					return new Rectangle(x, row.Top, width, row.Height);
				x += width;
			}
			// Empty for a hidden column or one not in this table.
			return Rectangle.Empty;
		}

		private bool hitTest(Point point, out TableNode node, out TableColumn column, out bool onCheckBox)
		{
			node = null;
			column = null;
			onCheckBox = false;
			if (point.Y < HeaderHeight)
				return false;

			// Row index from the Y offset below the header plus the scroll position: y 60, header
			// 23, rows 23 and Value 4 give 37/23 + 4 = 5.
			int index = (point.Y - HeaderHeight) / RowHeight + scrollBar.Value;
			List<TableNode> visible = getVisibleNodes();
			if (index < 0 || index >= visible.Count)
				return false;

			node = visible[index];
			Rectangle row = getRowBounds(index);
			// With check boxes hidden, CheckAreaWidth is 0, so this branch is never taken.
			if (point.X < CheckAreaWidth)
			{
				onCheckBox = true;
				return true;
			}
			foreach (TableColumn c in columns)
			{
				if (c.Visible && getCellBounds(row, c).Contains(point))
				{
					column = c;
					break;
				}
			}
			// A point to the right of every cell still returns true with column null; OnMouseDown
			// then only focuses the row.
			return true;
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// The editor is saved and closed because its bounds no longer match its cell.
			HideEditor(true);
			updateLayout();
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			updateLayout();
		}

		#endregion

		#region Painting

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			// During a batch, only the background from base.OnPaint is drawn.
			if (loadCount > 0)
				return;

			Graphics g = e.Graphics;
			Color lineColor = Color.FromArgb(218, 218, 218);
			int width = ClientSize.Width - (scrollBar.Visible ? scrollBar.Width : 0);

			if (columnHeadersVisible)
			{
				Rectangle header = new Rectangle(0, 0, width, HeaderHeight);
				using (Brush brush = new SolidBrush(Color.FromArgb(243, 243, 243)))
					g.FillRectangle(brush, header);
				if (showCheckboxes)
					CheckBoxRenderer.DrawCheckBox(g, getHeaderCheckBoxBounds().Location, getCheckBoxState(headerCheckState));
				foreach (TableColumn column in columns)
				{
					if (!column.Visible)
						continue;
					Rectangle cell = getCellBounds(header, column);
					TextRenderer.DrawText(g, column.Caption, Font, Rectangle.Inflate(cell, -4, 0), ForeColor, getTextFlags(column.TextAlign));
				}
				using (Pen pen = new Pen(lineColor))
					g.DrawLine(pen, 0, HeaderHeight - 1, width, HeaderHeight - 1);
			}

			List<TableNode> visible = getVisibleNodes();
			// Starts at the first scrolled row and stops once a row begins below the client area.
			for (int i = scrollBar.Value; i < visible.Count; i++)
			{
				Rectangle row = getRowBounds(i);
				if (row.Top >= ClientSize.Height)
					break;

				TableNode node = visible[i];
				if (node == focusedNode)
					using (Brush brush = new SolidBrush(Color.FromArgb(229, 241, 235)))
						g.FillRectangle(brush, row);
				if (showCheckboxes)
					CheckBoxRenderer.DrawCheckBox(g, new Point(5, row.Top + (RowHeight - 13) / 2), getCheckBoxState(node.Checked ? CheckState.Checked : CheckState.Unchecked));

				foreach (TableColumn column in columns)
				{
					if (!column.Visible)
						continue;
					Rectangle cell = Rectangle.Inflate(getCellBounds(row, column), -4, 0);
					string text = column.GetDisplayText(node.GetValue(column));
					// The whole cell is tinted when its shown text contains HighlightedText,
					// ignoring case in the current culture.
					if (column.AllowHighlightText && !string.IsNullOrEmpty(highlightedText) && text.IndexOf(highlightedText, StringComparison.CurrentCultureIgnoreCase) >= 0)
						using (Brush brush = new SolidBrush(Color.FromArgb(255, 240, 150)))
							g.FillRectangle(brush, cell);
					TextRenderer.DrawText(g, text, Font, cell, ForeColor, getTextFlags(column.TextAlign) | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
					if (column.ColumnType == TableColumnType.ComboBox)
						using (Brush brush = new SolidBrush(Color.FromArgb(120, 120, 120)))
						{
							int x = cell.Right - 8, y = cell.Top + cell.Height / 2 - 1;
							g.FillPolygon(brush, new Point[] { new Point(x, y), new Point(x + 7, y), new Point(x + 3, y + 4) });
						}
				}
				using (Pen pen = new Pen(lineColor))
					g.DrawLine(pen, 0, row.Bottom - 1, width, row.Bottom - 1);
			}

			// The border colour shows focus; OnGotFocus and OnLostFocus invalidate so that it
			// changes.
			using (Pen pen = new Pen(Focused ? Color.FromArgb(33, 115, 70) : Color.FromArgb(171, 171, 171)))
				g.DrawRectangle(pen, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
		}

		private static System.Windows.Forms.VisualStyles.CheckBoxState getCheckBoxState(CheckState state)
		{
			switch (state)
			{
				case CheckState.Checked:
					return System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal;
				case CheckState.Indeterminate:
					return System.Windows.Forms.VisualStyles.CheckBoxState.MixedNormal;
				default:
					return System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal;
			}
		}

		private static TextFormatFlags getTextFlags(ContentAlignment align)
		{
			// Text is always centred vertically, so Top and Bottom alignments act as Middle; it is
			// left-aligned unless the alignment is centre or right.
			TextFormatFlags flags = TextFormatFlags.VerticalCenter;
			switch (align)
			{
				case ContentAlignment.TopCenter:
				case ContentAlignment.MiddleCenter:
				case ContentAlignment.BottomCenter:
					flags |= TextFormatFlags.HorizontalCenter;
					break;
				case ContentAlignment.TopRight:
				case ContentAlignment.MiddleRight:
				case ContentAlignment.BottomRight:
					flags |= TextFormatFlags.Right;
					break;
			}
			return flags;
		}

		#endregion

		#region Editor

		/// <summary>
		/// Opens the editor of a ComboBox cell: BeforeEditorShown gets the editor, whose value is
		/// stored when it is picked, on Enter or when the editor loses the focus.
		/// </summary>
		public void ShowEditor(TableNode node, TableColumn column)
		{
			// Any earlier edit is saved and closed first, so only one editor exists at a time;
			// this happens even when the call then returns without opening one.
			HideEditor(true);
			if (node == null || column == null || column.ColumnType != TableColumnType.ComboBox)
				return;

			int index = getVisibleNodes().IndexOf(node);
			// A hidden or removed row gets no editor.
			if (index < 0)
				return;
			FocusedNode = node;

			editNode = node;
			editColumn = column;
			editor = new ComboBox();
			editor.Items = column.Items;
			editor.MaxPopupItemsCount = column.MaxPopupItemsCount;
			editor.AllowPopupWhenTextChanged = true;
			editor.Font = Font;
			object value = node.GetValue(column);
			// An empty cell leaves the editor empty instead of assigning null.
			if (value != null)
				editor.Value = value;
			editor.Bounds = getCellBounds(getRowBounds(index), column);
			editor.ValueChanged += onEditor_ValueChanged;
			editor.Leave += onEditor_Leave;
			Controls.Add(editor);

			if (BeforeEditorShown != null)
				BeforeEditorShown(this, new TableEditorEventArgs(node, column, editor));

			// The handler may have closed the editor. Its own key handlers run before this one.
			if (editor != null)
			{
				editor.KeyDown += onEditor_KeyDown;
				editor.Focus();
				editor.InnerTextBox.SelectAll();
			}
		}

		/// <summary>
		/// Closes the editor, storing its text or picked item first when save is true.
		/// </summary>
		internal void HideEditor(bool save)
		{
			if (editor == null)
				return;

			// The fields are cleared before anything else, so re-entrant calls find no editor and
			// return. Such calls can come from Leave when the editor is removed, or from handlers
			// of SetNodeValue's events.
			ComboBox closing = editor;
			TableNode node = editNode;
			TableColumn column = editColumn;
			editor = null;
			editNode = null;
			editColumn = null;

			bool hadFocus = closing.HasFocus;
			// Unhooked before saving and removal, so neither the store nor the Remove call feeds
			// back into the editor handlers.
			closing.ValueChanged -= onEditor_ValueChanged;
			closing.Leave -= onEditor_Leave;
			// Skipped when the row was removed in the meantime.
			if (save && nodes.IndexOf(node) >= 0)
			{
				object value = closing.Value;
				// Typed text wins over the picked item: value "North" with text "Nor" stores
				// "Nor", empty text stores null, and matching text keeps the item object itself.
				if (value == null || value.ToString() != closing.Text)
					value = string.IsNullOrEmpty(closing.Text) ? null : closing.Text;
				SetNodeValue(node, column, value);
			}

			closing.HidePopup();
			Controls.Remove(closing);
			if (AfterEditorHide != null)
				AfterEditorHide(this, EventArgs.Empty);
			// KeyDown is unhooked only here, after AfterEditorHide has run.
			closing.KeyDown -= onEditor_KeyDown;
			closing.Dispose();
			// Focus goes back to the table only if the editor had it, so closing after a click
			// elsewhere does not pull focus back.
			if (hadFocus)
				Focus();
		}

		private void onEditor_ValueChanged(object sender, EventArgs e)
		{
			// A pick from the list is stored at once.
			if (sender != editor || editor.Value == null)
				return;
			// The close is posted so that it runs after the combo box's event returns, rather than
			// disposing the editor inside its own event. The sender check skips the call if the
			// editor was closed or replaced by then. Without a window handle, BeginInvoke cannot
			// be used, so the editor closes at once.
			if (IsHandleCreated)
				BeginInvoke(new MethodInvoker(() => { if (sender == editor) HideEditor(true); }));
			else
				HideEditor(true);
		}

		private void onEditor_KeyDown(object sender, KeyEventArgs e)
		{
			// A handler hooked in BeforeEditorShown that sets Handled keeps Enter or Escape for
			// itself.
			if (e.Handled || sender != editor)
				return;
			// Enter saves and Escape discards; SuppressKeyPress stops the key from reaching the
			// combo box.
			if (e.KeyCode == Keys.Return)
			{
				HideEditor(true);
				e.Handled = true;
				e.SuppressKeyPress = true;
			}
			else if (e.KeyCode == Keys.Escape)
			{
				HideEditor(false);
				e.Handled = true;
				e.SuppressKeyPress = true;
			}
		}

		private void onEditor_Leave(object sender, EventArgs e)
		{
			// Without its window the table is being torn down, and the edit is dropped.
			if (!IsHandleCreated)
			{
				HideEditor(false);
				return;
			}
			// Focus moving into the editor's own list keeps it open.
			BeginInvoke(new MethodInvoker(() =>
			{
				if (sender == editor && !editor.HasFocus)
					HideEditor(true);
			}));
		}

		#endregion

		#region Mouse and keyboard

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button != MouseButtons.Left)
				return;

			// Takes focus so that keys and the focused border apply.
			Focus();
			// In the header, only the check strip toggles all rows; a click elsewhere in the
			// header does nothing.
			if (showCheckboxes && columnHeadersVisible && e.Y < HeaderHeight)
			{
				if (e.X < CheckAreaWidth)
					setAllFromHeader(headerCheckState != CheckState.Checked);
				return;
			}

			TableNode node;
			TableColumn column;
			bool onCheckBox;
			if (!hitTest(e.Location, out node, out column, out onCheckBox))
				return;

			FocusedNode = node;
			// A click on the row's check box toggles it, a click on a ComboBox cell opens the
			// editor, and any other click only focuses the row.
			if (onCheckBox && showCheckboxes)
				node.Checked = !node.Checked;
			else if (column != null && column.ColumnType == TableColumnType.ComboBox)
				ShowEditor(node, column);
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			if (!scrollBar.Visible)
				return;
			// Three rows per wheel notch, with the wheel up scrolling up, clamped to 0 through
			// Maximum - LargeChange + 1, the same top limit as updateLayout.
			int value = scrollBar.Value - Math.Sign(e.Delta) * 3;
			scrollBar.Value = Math.Max(0, Math.Min(value, scrollBar.Maximum - scrollBar.LargeChange + 1));
		}

		protected override bool IsInputKey(Keys keyData)
		{
			// Up, Down and Space are reported as input keys, so the form does not use them to move
			// focus and OnKeyDown receives them.
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Up:
				case Keys.Down:
				case Keys.Space:
					return true;
			}
			return base.IsInputKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			List<TableNode> visible = getVisibleNodes();
			if (visible.Count == 0)
				return;
			// -1 when no row is focused; Down then goes to the first row (min(count-1, 0)) and Up
			// also goes to the first (max(0, -2)).
			int index = visible.IndexOf(focusedNode);

			switch (e.KeyCode)
			{
				case Keys.Down:
					FocusedNode = visible[Math.Min(visible.Count - 1, index + 1)];
					e.Handled = true;
					break;
				case Keys.Up:
					FocusedNode = visible[Math.Max(0, index - 1)];
					e.Handled = true;
					break;
				case Keys.Space:
					if (focusedNode != null && showCheckboxes)
						focusedNode.Checked = !focusedNode.Checked;
					e.Handled = true;
					break;
				case Keys.F2:
					// F2 opens the editor of the first visible ComboBox column in the focused row.
					if (focusedNode != null)
					{
						foreach (TableColumn column in columns)
						{
							if (column.Visible && column.ColumnType == TableColumnType.ComboBox)
							{
								ShowEditor(focusedNode, column);
								break;
							}
						}
					}
					e.Handled = true;
					break;
			}
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			// Repaints so the border takes the focused colour.
			Invalidate();
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			Invalidate();
		}

		#endregion
	}
}
