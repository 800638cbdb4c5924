/*
 * Provides a flat WinForms button whose colours follow its ButtonType, with extra marks drawn over
 * the normal face. UpdateImage picks the image actually shown from the DPI sprite, the plain image
 * and the disabled image, and runs again whenever one of them or Enabled changes. OnPaint lets the
 * base draw text and image first, then paints the drop-down arrow and the badge on top.
 */
using System.Drawing;
using System.Windows.Forms;
using ObroVik.AddIns.Styles;

namespace ObroVik.AddIns.AdxControls
{
	public enum ButtonType
	{
		Link,
		Normal,
		Success
	}

	/// <summary>
	/// A flat button in one of three looks (Normal, Success: the main action, Link: text only),
	/// with an optional image, a badge number and a drop-down arrow.
	/// </summary>
	public class Button : System.Windows.Forms.Button
	{
		/// <summary>
		/// Normal until ButtonType is set; the constructor applies it so a new button already has
		/// its colours.
		/// </summary>
		private ButtonType buttonType = ButtonType.Normal;
		/// <summary>
		/// Starts at -1, so no badge is drawn until a number of 0 or more is set.
		/// </summary>
		private int badge = -1;
		private bool withArrow;
		private Image image;
		private Image disabledImage;
		private SpriteSet imageSprite;

		public Button()
		{
			// Flat is set before UpdateStyle because the FlatAppearance border settings take
			// effect only in the flat style.
			FlatStyle = FlatStyle.Flat;
			UpdateStyle();
		}

		public ButtonType ButtonType
		{
			get { return buttonType; }
			set
			{
				buttonType = value;
				UpdateStyle();
			}
		}

		/// <summary>
		/// The number shown in a badge at the top right corner; a negative value hides it.
		/// </summary>
		public int Badge
		{
			get { return badge; }
			set
			{
				badge = value;
				Invalidate();
			}
		}

		public Image BadgeImage { get; set; }
		public Image DisabledBadgeImage { get; set; }
		public Padding BadgePaddings { get; set; }
		public bool DisableTableStyle { get; set; }

		public bool WithArrow
		{
			get { return withArrow; }
			set
			{
				withArrow = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Hides the base Image so the picture shown is always chosen by UpdateImage, which writes
		/// its result to base.Image.
		/// </summary>
		public new Image Image
		{
			get { return image; }
			set
			{
				image = value;
				UpdateImage();
			}
		}

		public Image DisabledImage
		{
			get { return disabledImage; }
			set
			{
				disabledImage = value;
				UpdateImage();
			}
		}

		/// <summary>
		/// Images per DPI; when set, they replace Image.
		/// </summary>
		public SpriteSet ImageSprite
		{
			get { return imageSprite; }
			set
			{
				imageSprite = value;
				UpdateImage();
			}
		}

		internal void UpdateImage()
		{
			// A sprite wins over Image; the DPI is cut to an int to pick the sprite's size.
			Image current = (imageSprite != null) ? imageSprite.GetImage((int)Common.DPIUtils.DPI) : image;
			// The disabled image replaces either one only while the button is disabled and one is
			// set; otherwise a disabled button keeps its normal image.
			if (!Enabled && disabledImage != null)
				current = disabledImage;
			base.Image = current;
		}

		private void UpdateStyle()
		{
			switch (buttonType)
			{
				case ButtonType.Success:
					BackColor = Color.FromArgb(33, 115, 70);
					ForeColor = Color.White;
					FlatAppearance.BorderColor = Color.FromArgb(33, 115, 70);
					FlatAppearance.BorderSize = 1;
					break;
				case ButtonType.Link:
					// A Link button has a transparent background, no border and only blue text.
					BackColor = Color.Transparent;
					ForeColor = Color.FromArgb(0, 102, 204);
					FlatAppearance.BorderSize = 0;
					break;
				default:
					BackColor = Color.White;
					ForeColor = Color.FromArgb(51, 51, 51);
					FlatAppearance.BorderColor = Color.FromArgb(171, 171, 171);
					FlatAppearance.BorderSize = 1;
					break;
			}
		}

		protected override void OnEnabledChanged(System.EventArgs e)
		{
			base.OnEnabledChanged(e);
			UpdateImage();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			if (withArrow)
			{
				// A downward triangle 7 px wide and 4 px tall, its left corner 12 px from the
				// right edge and centred vertically; it is filled in ForeColor, so it follows the
				// button type.
				int x = Width - 12, y = Height / 2 - 1;
				using (Brush brush = new SolidBrush(ForeColor))
					e.Graphics.FillPolygon(brush, new Point[] { new Point(x, y), new Point(x + 7, y), new Point(x + 3, y + 4) });
			}

			if (badge >= 0)
			{
				// When the button is disabled and a DisabledBadgeImage is set, that image is used,
				// otherwise BadgeImage; with no image at all a red ellipse is filled.
				Image badgeImage = (!Enabled && DisabledBadgeImage != null) ? DisabledBadgeImage : BadgeImage;
				string text = badge.ToString();
				Size size = TextRenderer.MeasureText(text, Font);
				// The badge hugs the top right: on a width of 80 with text measuring 15x13 and no
				// paddings, it is placed at x 61, y 0, size 19x13. BadgePaddings.Right moves it
				// left and BadgePaddings.Top moves it down.
				Rectangle rect = new Rectangle(Width - size.Width - 4 - BadgePaddings.Right, BadgePaddings.Top, size.Width + 4, size.Height);
				if (badgeImage != null)
					e.Graphics.DrawImage(badgeImage, rect);
				else
					using (Brush brush = new SolidBrush(Color.FromArgb(217, 83, 79)))
						e.Graphics.FillEllipse(brush, rect);
				TextRenderer.DrawText(e.Graphics, text, Font, rect, Color.White, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
			}
		}
	}
}
