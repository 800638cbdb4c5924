using System;
using System.Drawing;
using System.Windows.Forms;

namespace ObroVik.AddIns.AdxControls
{
	public enum TextBoxErrorMode
	{
		Empty,
		None
	}

	/// <summary>
	/// A single-line edit box in a flat frame. The frame turns red while the box shows an
	/// error: when ErrorMode is Empty and the text is empty, or while an owner marks the text
	/// as wrong. Owners may add small buttons at its right end.
	/// </summary>
	public class TextBox : Control
	{
		private readonly System.Windows.Forms.TextBox textBox;
		private readonly FlowLayoutPanel buttonsPanel;
		private TextBoxErrorMode errorMode = TextBoxErrorMode.None;
		private bool invalidText;
		private bool showButtonsOnlyFocused;
		private bool useDefaultStyle;

		public TextBox()
		{
			SetStyle(ControlStyles.ResizeRedraw, true);
			BackColor = Color.White;
			Padding = new Padding(4, 3, 2, 2);

			textBox = new System.Windows.Forms.TextBox();
			textBox.BorderStyle = BorderStyle.None;
			textBox.Dock = DockStyle.Fill;
			textBox.TextChanged += onTextBox_TextChanged;
			textBox.KeyDown += onTextBox_KeyDown;
			textBox.KeyPress += onTextBox_KeyPress;
			textBox.Enter += onTextBox_FocusChanged;
			textBox.Leave += onTextBox_FocusChanged;

			buttonsPanel = new FlowLayoutPanel();
			buttonsPanel.Dock = DockStyle.Right;
			buttonsPanel.AutoSize = true;
			buttonsPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			buttonsPanel.WrapContents = false;
			buttonsPanel.Margin = Padding.Empty;
			buttonsPanel.Padding = Padding.Empty;

			Controls.Add(textBox);
			Controls.Add(buttonsPanel);
		}

		#region Properties

		public override string Text
		{
			get { return textBox.Text; }
			set { textBox.Text = value; }
		}

		public bool AllowOnlyNumbers { get; set; }
		public bool AutoResetErrorMode { get; set; }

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
		/// Set by the owner of the box while its text is wrong. With AutoResetErrorMode, the mark
		/// is taken away as soon as the text changes.
		/// </summary>
		internal bool InvalidText
		{
			get { return invalidText; }
			set
			{
				invalidText = value;
				Invalidate();
			}
		}

		public int MaxLength
		{
			get { return textBox.MaxLength; }
			set { textBox.MaxLength = value; }
		}

		public bool Multiline
		{
			get { return textBox.Multiline; }
			set { textBox.Multiline = value; }
		}

		public string NullValue { get; set; }

		public char PasswordChar
		{
			get { return textBox.PasswordChar; }
			set { textBox.PasswordChar = value; }
		}

		public string Placeholder { get; set; }

		public bool ReadOnly
		{
			get { return textBox.ReadOnly; }
			set { textBox.ReadOnly = value; }
		}

		public bool ShowButtonsOnlyFocused
		{
			get { return showButtonsOnlyFocused; }
			set
			{
				showButtonsOnlyFocused = value;
				updateButtonsVisible();
			}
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

		private bool HasError
		{
			get { return invalidText || (errorMode == TextBoxErrorMode.Empty && textBox.Text.Length == 0); }
		}

		#endregion

		/// <summary>
		/// Adds a small button at the right end of the box.
		/// </summary>
		internal System.Windows.Forms.Button AddButton(string text, string toolTip, EventHandler click)
		{
			System.Windows.Forms.Button button = new System.Windows.Forms.Button();
			button.FlatStyle = FlatStyle.Flat;
			button.FlatAppearance.BorderSize = 0;
			button.Text = text;
			button.Size = new Size(20, Math.Max(16, Height - Padding.Vertical));
			button.Margin = Padding.Empty;
			// Mono draws a button's text 4 px inside its padding, and none where it does not fit.
			button.Padding = new Padding(-4);
			button.TabStop = false;
			button.Click += click;
			if (!string.IsNullOrEmpty(toolTip))
				new ToolTip().SetToolTip(button, toolTip);
			buttonsPanel.Controls.Add(button);
			updateButtonsVisible();
			return button;
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			textBox.Focus();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			Color color = HasError ? Color.FromArgb(217, 83, 79) : (textBox.Focused ? Color.FromArgb(33, 115, 70) : Color.FromArgb(171, 171, 171));
			using (Pen pen = new Pen(color))
				e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
		}

		private void updateButtonsVisible()
		{
			buttonsPanel.Visible = buttonsPanel.Controls.Count > 0 && (!showButtonsOnlyFocused || ContainsFocus);
		}

		private void onTextBox_TextChanged(object sender, EventArgs e)
		{
			if (AutoResetErrorMode)
				invalidText = false;
			Invalidate();
			OnTextChanged(e);
		}

		private void onTextBox_KeyDown(object sender, KeyEventArgs e)
		{
			OnKeyDown(e);
		}

		private void onTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (AllowOnlyNumbers && !char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
				e.Handled = true;
			if (!e.Handled)
				OnKeyPress(e);
		}

		private void onTextBox_FocusChanged(object sender, EventArgs e)
		{
			updateButtonsVisible();
			Invalidate();
		}
	}
}
