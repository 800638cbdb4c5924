/*
 * A combo box built from three parts: a borderless text box, a flat drop button docked at the
 * right, and a list box used as the popup. The popup is placed on the form itself rather than
 * inside this control, so it can reach past the control's bounds. Typing, the Down key or the drop
 * button call ShowPopup, which rebuilds the list from Items through the FilterItem filter. Return
 * or a click passes the chosen item to pickItem, which sets Value. The settingText flag is shared
 * by the Value setter and the text-changed handler, so text the control writes itself is not taken
 * as typing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ObroVik.AddIns.AdxControls
{
	public delegate void FitlerItemsEventHandler(object sender, FitlerItemEventArgs e);

	public class FitlerItemEventArgs : EventArgs
	{
		/// <summary>
		/// The control fills cancel before raising FilterItem: true when the search text is
		/// non-empty and the item's text does not contain it. A handler may flip it either way.
		/// </summary>
		public FitlerItemEventArgs(object item, string searchText, bool cancel)
		{
			Item = item;
			SearchText = searchText;
			Cancel = cancel;
		}

		/// <summary>
		/// True leaves the item out of the list.
		/// </summary>
		public bool Cancel { get; set; }
		public object Item { get; private set; }
		public string SearchText { get; private set; }
	}

	/// <summary>
	/// An edit box with a drop-down list of Items. Picking an item makes it the Value; typing
	/// filters the list (FilterItem decides which items stay).
	/// </summary>
	public class ComboBox : Control
	{
		private readonly System.Windows.Forms.TextBox textBox;
		private readonly System.Windows.Forms.Button dropButton;
		private readonly ListBox popup;
		/// <summary>
		/// Never null, because the Items setter swaps null for an empty list, so ShowPopup and
		/// SelectedIndex can iterate it without a check.
		/// </summary>
		private List<object> items = new List<object>();
		private object value;
		/// <summary>
		/// True only while the Value setter writes the text, so onTextBox_TextChanged neither drops
		/// the value nor opens the popup.
		/// </summary>
		private bool settingText;
		private bool isDropDown;
		private TextBoxErrorMode errorMode = TextBoxErrorMode.None;
		private bool useDefaultStyle;

		public event EventHandler ValueChanged;
		public event FitlerItemsEventHandler FilterItem;

		public ComboBox()
		{
			SetStyle(ControlStyles.ResizeRedraw, true);
			BackColor = Color.White;
			Padding = new Padding(4, 3, 1, 1);
			MaxPopupItemsCount = 10;

			textBox = new System.Windows.Forms.TextBox();
			textBox.BorderStyle = BorderStyle.None;
			textBox.Dock = DockStyle.Fill;
			textBox.TextChanged += onTextBox_TextChanged;
			textBox.KeyDown += onTextBox_KeyDown;
			textBox.KeyPress += onTextBox_KeyPress;
			textBox.Leave += onTextBox_Leave;

			dropButton = new System.Windows.Forms.Button();
			dropButton.FlatStyle = FlatStyle.Flat;
			dropButton.FlatAppearance.BorderSize = 0;
			dropButton.Dock = DockStyle.Right;
			dropButton.Width = 18;
			dropButton.TabStop = false;
			dropButton.Text = "\u25BE";
			// Mono draws a button's text 4 px inside its padding, and none where it does not fit.
			dropButton.Padding = new Padding(-4);
			dropButton.Click += onDropButton_Click;

			popup = new ListBox();
			popup.IntegralHeight = false;
			popup.Visible = false;
			popup.TabStop = false;
			popup.MouseClick += onPopup_MouseClick;

			Controls.Add(textBox);
			Controls.Add(dropButton);
		}

		#region Properties

		public System.Windows.Forms.TextBox InnerTextBox
		{
			get { return textBox; }
		}

		public override string Text
		{
			get { return textBox.Text; }
			set { textBox.Text = value; }
		}

		/// <summary>
		/// The picked item, or null while the text is not one of the items. Setting it shows the
		/// item's text and raises ValueChanged.
		/// </summary>
		public object Value
		{
			get { return value; }
			set
			{
				// Only an equal non-null value returns early; setting null always rewrites the
				// text to empty and raises ValueChanged.
				if (Equals(this.value, value) && this.value != null)
					return;

				this.value = value;
				settingText = true;
				try
				{
					textBox.Text = (value == null) ? string.Empty : value.ToString();
				}
				finally
				{
					settingText = false;
				}
				if (ValueChanged != null)
					ValueChanged(this, EventArgs.Empty);
			}
		}

		public List<object> Items
		{
			get { return items; }
			set { items = value ?? new List<object>(); }
		}

		public int SelectedIndex
		{
			// Gives -1 both with no value and when the value is no longer in Items.
			get { return (value == null) ? -1 : items.IndexOf(value); }
			// Any out-of-range index, -1 included, clears Value.
			set { Value = (value >= 0 && value < items.Count) ? items[value] : null; }
		}

		public bool AllowOnlyNumbers { get; set; }
		public bool AllowPopupWhenTextChanged { get; set; }
		public bool AutoResetErrorMode { get; set; }
		public int DescriptionWidthPercent { get; set; }
		public bool ShowDescription { get; set; }
		public bool IsSymbolsTyping { get; set; }
		public int MaxPopupItemsCount { get; set; }
		public string Placeholder { get; set; }

		public TextBoxErrorMode ErrorMode
		{
			get { return errorMode; }
			set
			{
				errorMode = value;
				Invalidate();
			}
		}

		/// <summary>
		/// True allows only picking from the list; the text cannot be typed.
		/// </summary>
		public bool IsDropDown
		{
			get { return isDropDown; }
			set
			{
				isDropDown = value;
				textBox.ReadOnly = value;
			}
		}

		public int MaxLength
		{
			get { return textBox.MaxLength; }
			set { textBox.MaxLength = value; }
		}

		public char PasswordChar
		{
			get { return textBox.PasswordChar; }
			set { textBox.PasswordChar = value; }
		}

		public bool ShowDropButton
		{
			get { return dropButton.Visible; }
			set { dropButton.Visible = value; }
		}

		public bool UseDefaultStyle
		{
			get { return useDefaultStyle; }
			set
			{
				useDefaultStyle = value;
				if (useDefaultStyle)
					textBox.ForeColor = Color.FromArgb(51, 51, 51);
			}
		}

		/// <summary>
		/// True while the focus is in the box or in its list.
		/// </summary>
		internal bool HasFocus
		{
			// The popup is a child of the form, not of this control, so ContainsFocus alone would
			// miss focus in the list.
			get { return ContainsFocus || popup.Focused; }
		}

		#endregion

		#region Popup

		/// <summary>
		/// Shows the items that pass the filter in a list under the box (above it when the form
		/// has no room below). FilterItem gets the text in lower case, empty for the whole list.
		/// </summary>
		internal void ShowPopup(string searchText)
		{
			Form form = FindForm();
			if (form == null)
				return;
			// The match below ignores case anyway; lowering the text only changes what FilterItem
			// handlers receive.
			searchText = (searchText ?? string.Empty).ToLower();

			popup.BeginUpdate();
			try
			{
				popup.Items.Clear();
				foreach (object item in items)
				{
					string text = (item == null) ? string.Empty : item.ToString();
					// With search "ab", an item "Cabin" is kept and "Box" starts as cancelled;
					// with an empty search every item starts as kept.
					FitlerItemEventArgs args = new FitlerItemEventArgs(item, searchText,
						!string.IsNullOrEmpty(searchText) && text.IndexOf(searchText, StringComparison.CurrentCultureIgnoreCase) < 0);
					if (FilterItem != null)
						FilterItem(this, args);
					if (!args.Cancel)
						popup.Items.Add(item);
				}
				// Reselects the current value if it survived the filter, otherwise leaves no
				// selection.
				popup.SelectedIndex = (value == null) ? -1 : popup.Items.IndexOf(value);
			}
			finally
			{
				popup.EndUpdate();
			}

			// A filter that leaves nothing hides the list instead of showing an empty one.
			if (popup.Items.Count == 0)
			{
				HidePopup();
				return;
			}

			popup.Font = Font;
			// With ItemHeight 15 and MaxPopupItemsCount 10, 25 items give 15*10+4 = 154 px and 3
			// items give 49 px; a count below 1 is treated as 1.
			int height = popup.ItemHeight * Math.Min(popup.Items.Count, Math.Max(1, MaxPopupItemsCount)) + 4;
			// The control's bottom-left corner goes from parent coordinates to form coordinates,
			// since the popup is laid out on the form.
			Point location = form.PointToClient(Parent.PointToScreen(new Point(Left, Bottom)));
			if (location.Y + height > form.ClientSize.Height)
				location.Y = Math.Max(0, location.Y - Height - height);
			popup.SetBounds(location.X, location.Y, Width, height);
			// The popup joins the form's controls on the first show only.
			if (popup.Parent != form)
				form.Controls.Add(popup);
			popup.Visible = true;
			popup.BringToFront();
		}

		internal void HidePopup()
		{
			popup.Visible = false;
		}

		private void pickItem(object item)
		{
			HidePopup();
			Value = item;
			textBox.SelectionStart = textBox.Text.Length;
		}

		#endregion

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			textBox.Focus();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			bool error = errorMode == TextBoxErrorMode.Empty && textBox.Text.Length == 0;
			Color color = error ? Color.FromArgb(217, 83, 79) : (ContainsFocus ? Color.FromArgb(33, 115, 70) : Color.FromArgb(171, 171, 171));
			using (Pen pen = new Pen(color))
				e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
		}

		/// <summary>
		/// The popup is not in this control's Controls, so it has to be disposed here.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
				popup.Dispose();
			base.Dispose(disposing);
		}

		#region Event handlers

		private void onTextBox_TextChanged(object sender, EventArgs e)
		{
			if (!settingText)
			{
				// Typed text drops the picked item unless it still reads the same.
				if (value != null && value.ToString() != textBox.Text)
					value = null;
				// Requires focus, so Text set from code does not open the list.
				if (AllowPopupWhenTextChanged && textBox.Focused)
					ShowPopup(textBox.Text);
			}
			Invalidate();
			OnTextChanged(e);
		}

		private void onTextBox_KeyDown(object sender, KeyEventArgs e)
		{
			// Owner KeyDown handlers run first; setting Handled there disables the built-in keys
			// below.
			OnKeyDown(e);
			if (e.Handled)
				return;

			switch (e.KeyCode)
			{
				// When the list is closed, Down opens it unfiltered. When it is open, Down moves
				// the selection and stops at the last item.
				case Keys.Down:
					if (!popup.Visible)
						ShowPopup(null);
					else if (popup.SelectedIndex < popup.Items.Count - 1)
						popup.SelectedIndex++;
					e.Handled = true;
					break;
				case Keys.Up:
					if (popup.Visible && popup.SelectedIndex > 0)
						popup.SelectedIndex--;
					e.Handled = true;
					break;
				// Return is consumed only when an item is selected; otherwise it passes on
				// unhandled.
				case Keys.Return:
					if (popup.Visible && popup.SelectedItem != null)
					{
						pickItem(popup.SelectedItem);
						e.Handled = true;
						// Keeps the key from reaching the text box as a character.
						e.SuppressKeyPress = true;
					}
					break;
				case Keys.Escape:
					if (popup.Visible)
					{
						HidePopup();
						e.Handled = true;
						e.SuppressKeyPress = true;
					}
					break;
			}
		}

		private void onTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Control characters such as Backspace still pass. A blocked key never reaches
			// OnKeyPress.
			if (AllowOnlyNumbers && !char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
				e.Handled = true;
			if (!e.Handled)
				OnKeyPress(e);
		}

		private void onTextBox_Leave(object sender, EventArgs e)
		{
			// Focus moving into the list or onto the drop button leaves the list open.
			if (IsHandleCreated)
				BeginInvoke(new MethodInvoker(() =>
				{
					if (!HasFocus)
						HidePopup();
				}));
			else
				HidePopup();
			Invalidate();
		}

		private void onDropButton_Click(object sender, EventArgs e)
		{
			if (popup.Visible)
				HidePopup();
			else
			{
				// The focus moves to the text box first, so the arrow keys and Return reach
				// onTextBox_KeyDown while the list is open.
				textBox.Focus();
				ShowPopup(null);
			}
		}

		private void onPopup_MouseClick(object sender, MouseEventArgs e)
		{
			// A click below the last item gives a negative index and picks nothing; either way the
			// focus returns to the text box.
			int index = popup.IndexFromPoint(e.Location);
			if (index >= 0)
				pickItem(popup.Items[index]);
			textBox.Focus();
		}

		#endregion
	}
}
