/*
 * Shows the add-ins' own message boxes in place of MessageBox. Each public method picks a sign and
 * buttons and calls show. show builds a MessageForm, shows it modally over the given owner or else
 * the active form, and copies the check box state back through the ref parameter. MessageForm lays
 * out the sign, text, optional check box and buttons in a table, mapping MessageBoxButtons to
 * DialogResult values with English captions.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ObroVik.AddIns.Common
{
	/// <summary>
	/// The add-ins' message boxes: a modal form with the product icon in its title, a sign for
	/// the kind of message, the text, an optional check box and the buttons asked for.
	/// </summary>
	public static class Messages
	{
		public static DialogResult ShowInformation(IWin32Window owner, Icon icon, string text, string caption)
		{
			bool checkBoxValue = false;
			// show takes the check box state by ref, and with no check box text it is never
			// written, so a throwaway local fills the parameter.
			return show(owner, icon, SystemIcons.Information, text, caption, MessageBoxButtons.OK, null, ref checkBoxValue);
		}

		public static DialogResult ShowInformation(Icon icon, string text, string caption)
		{
			return ShowInformation(null, icon, text, caption);
		}

		/// <summary>
		/// With a check box text, the box shows a check box starting at checkBoxValue; its state
		/// comes back in checkBoxValue.
		/// </summary>
		public static DialogResult ShowInformation(Icon icon, string text, string caption, MessageBoxButtons buttons, string checkBoxText, ref bool checkBoxValue)
		{
			return show(null, icon, SystemIcons.Information, text, caption, buttons, checkBoxText, ref checkBoxValue);
		}

		public static void ShowMessage(Icon icon, string text, string caption)
		{
			bool checkBoxValue = false;
			// A null sign hides the picture box, so this box shows only text and OK, and the
			// result is dropped.
			show(null, icon, null, text, caption, MessageBoxButtons.OK, null, ref checkBoxValue);
		}

		public static DialogResult ShowWarning(Icon icon, string text, string caption)
		{
			return ShowWarning(icon, text, caption, MessageBoxButtons.OK);
		}

		public static DialogResult ShowWarning(Icon icon, string text, string caption, MessageBoxButtons buttons)
		{
			bool checkBoxValue = false;
			return show(null, icon, SystemIcons.Warning, text, caption, buttons, null, ref checkBoxValue);
		}

		private static DialogResult show(IWin32Window owner, Icon icon, Icon sign, string text, string caption, MessageBoxButtons buttons, string checkBoxText, ref bool checkBoxValue)
		{
			using (MessageForm form = new MessageForm(icon, sign, text, caption, buttons, checkBoxText, checkBoxValue))
			{
				// With no owner the application's active form is used; if none is active,
				// ShowDialog runs without an owner.
				if (owner == null)
					owner = Form.ActiveForm;
				DialogResult result = (owner != null) ? form.ShowDialog(owner) : form.ShowDialog();
				// The value is written back only when a check box was shown, so callers without
				// one keep their own value.
				if (checkBoxText != null)
					checkBoxValue = form.CheckBoxValue;
				return result;
			}
		}
	}

	/// <summary>
	/// The form of a message box.
	/// </summary>
	internal class MessageForm : Form
	{
		/// <summary>
		/// Null when no check box text was given; CheckBoxValue then reads false.
		/// </summary>
		private readonly System.Windows.Forms.CheckBox checkBox;

		internal MessageForm(Icon icon, Icon sign, string text, string caption, MessageBoxButtons buttons, string checkBoxText, bool checkBoxValue)
		{
			Text = caption;
			if (icon != null)
				Icon = icon;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;
			BackColor = Color.White;
			Font = new Font("Segoe UI", 9F);
			// The form grows and shrinks to its content, so its size follows the text and buttons.
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			Padding = new Padding(12);

			TableLayoutPanel layout = new TableLayoutPanel();
			layout.AutoSize = true;
			layout.ColumnCount = 2;
			layout.RowCount = 3;

			PictureBox picture = new PictureBox();
			picture.Size = new Size(32, 32);
			picture.Margin = new Padding(0, 0, 12, 0);
			if (sign != null)
				picture.Image = sign.ToBitmap();
			else
				picture.Visible = false;
			layout.Controls.Add(picture, 0, 0);

			System.Windows.Forms.Label label = new System.Windows.Forms.Label();
			label.AutoSize = true;
			// Width capped at 420 pixels and height 0 for no limit, so long text wraps onto more
			// lines.
			label.MaximumSize = new Size(420, 0);
			label.Margin = new Padding(0, 6, 0, 12);
			label.Name = "labelText";
			label.Text = text;
			layout.Controls.Add(label, 1, 0);

			if (checkBoxText != null)
			{
				checkBox = new System.Windows.Forms.CheckBox();
				checkBox.AutoSize = true;
				checkBox.Name = "checkBox";
				checkBox.Text = checkBoxText;
				checkBox.Checked = checkBoxValue;
				layout.Controls.Add(checkBox, 1, 1);
			}

			FlowLayoutPanel panelButtons = new FlowLayoutPanel();
			panelButtons.AutoSize = true;
			panelButtons.FlowDirection = FlowDirection.RightToLeft;
			panelButtons.Dock = DockStyle.Fill;
			// Spanning both columns lets the right-to-left panel line the buttons up at the right
			// edge below the sign and the text.
			layout.Controls.Add(panelButtons, 0, 2);
			layout.SetColumnSpan(panelButtons, 2);

			// Buttons go in from last to first in a right-to-left panel, so the first result ends
			// up leftmost. For YesNoCancel, Cancel goes in first and sits rightmost, and Yes goes
			// in last, sits leftmost and becomes the Enter button.
			DialogResult[] results = getResults(buttons);
			// Right to left: the last button of the set comes first.
			for (int i = results.Length - 1; i >= 0; i--)
			{
				System.Windows.Forms.Button button = new System.Windows.Forms.Button();
				button.Text = getButtonText(results[i]);
				button.DialogResult = results[i];
				button.Size = new Size(80, 26);
				panelButtons.Controls.Add(button);
				if (i == 0)
					AcceptButton = button;
				// Later matches overwrite earlier ones, so for YesNoCancel Escape gives No,
				// because No is set after Cancel. A single button such as OK is both accept and
				// cancel.
				if (results[i] == DialogResult.Cancel || results[i] == DialogResult.No || results.Length == 1)
					CancelButton = button;
			}

			Controls.Add(layout);
		}

		internal bool CheckBoxValue
		{
			get { return checkBox != null && checkBox.Checked; }
		}

		private static DialogResult[] getResults(MessageBoxButtons buttons)
		{
			switch (buttons)
			{
				case MessageBoxButtons.OKCancel:
					return new DialogResult[] { DialogResult.OK, DialogResult.Cancel };
				case MessageBoxButtons.AbortRetryIgnore:
					return new DialogResult[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
				case MessageBoxButtons.YesNoCancel:
					return new DialogResult[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
				case MessageBoxButtons.YesNo:
					return new DialogResult[] { DialogResult.Yes, DialogResult.No };
				case MessageBoxButtons.RetryCancel:
					return new DialogResult[] { DialogResult.Retry, DialogResult.Cancel };
				default:
					// MessageBoxButtons.OK and any value not listed give a single OK button.
					return new DialogResult[] { DialogResult.OK };
			}
		}

		private static string getButtonText(DialogResult result)
		{
			switch (result)
			{
				case DialogResult.OK:
					return "OK";
				case DialogResult.Cancel:
					return "Cancel";
				case DialogResult.Abort:
					return "Abort";
				case DialogResult.Retry:
					return "Retry";
				case DialogResult.Ignore:
					return "Ignore";
				case DialogResult.Yes:
					return "Yes";
				default:
					// No and any result not listed above, such as None, get the caption No.
					return "No";
			}
		}
	}
}
