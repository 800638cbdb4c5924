using System.Drawing;
using System.Windows.Forms;

namespace ObroVik.AddIns.AdxControls
{
	public enum LabelType
	{
		Common,
		Link,
		Normal
	}

	/// <summary>
	/// A label whose type sets its colour: Normal and Common in the text colour, Link in the
	/// link colour.
	/// </summary>
	public class Label : System.Windows.Forms.Label
	{
		private LabelType labelType = LabelType.Normal;
		private AutoSizeMode autoSizeMode = AutoSizeMode.GrowOnly;

		public Label()
		{
			ForeColor = Color.FromArgb(51, 51, 51);
			BackColor = Color.Transparent;
		}

		public LabelType LabelType
		{
			get { return labelType; }
			set
			{
				labelType = value;
				ForeColor = (labelType == LabelType.Link) ? Color.FromArgb(0, 102, 204) : Color.FromArgb(51, 51, 51);
			}
		}

		/// <summary>
		/// GrowAndShrink lets an auto-sized label also become smaller than its minimum size set
		/// at design time; GrowOnly keeps at least that size.
		/// </summary>
		public AutoSizeMode AutoSizeMode
		{
			get { return autoSizeMode; }
			set
			{
				autoSizeMode = value;
				if (AutoSize)
					PerformLayout();
			}
		}

		public override Size GetPreferredSize(Size proposedSize)
		{
			// No proposed width means one line; Mono would wrap the text at MinimumSize.Width.
			if (proposedSize.Width <= 1)
				proposedSize.Width = int.MaxValue;
			Size size = base.GetPreferredSize(proposedSize);
			if (autoSizeMode == AutoSizeMode.GrowOnly)
				size = new Size(System.Math.Max(size.Width, MinimumSize.Width), System.Math.Max(size.Height, MinimumSize.Height));
			return size;
		}
	}
}
