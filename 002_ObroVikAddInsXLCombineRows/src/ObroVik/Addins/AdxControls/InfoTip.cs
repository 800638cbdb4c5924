/*
 * Draws a round "i" mark and drives an owner-drawn ToolTip that shows the control's Text together
 * with an optional picture. updateToolTip registers the same tooltip text for the mark and for
 * BindControl, and runs whenever Text, the image or the bound control changes. The tooltip's Popup
 * handler sizes the balloon for the image plus the wrapped text. Its Draw handler paints them in
 * the same layout: image on top, text below, with 4 px margins.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.AddIns.Styles;

namespace ObroVik.AddIns.AdxControls
{
	public enum InfoTipType
	{
		SuperTip
	}

	/// <summary>
	/// A small "i" sign. Pointing at it, or at the control bound to it, shows its Text and its
	/// image in a tooltip.
	/// </summary>
	public class InfoTip : Control
	{
		private readonly ToolTip toolTip;
		private Control bindControl;
		private Image superTipImage;
		private SpriteSet superTipImageSprite;

		public InfoTip()
		{
			// UserPaint together with a transparent background lets OnPaint draw the circle over
			// the parent's background; double buffering avoids flicker.
			SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
			BackColor = Color.Transparent;
			Size = new Size(16, 16);

			toolTip = new ToolTip();
			toolTip.OwnerDraw = true;
			// Keeps the tip open for up to 30 seconds (the value is in ms) while the pointer rests
			// on it.
			toolTip.AutoPopDelay = 30000;
			toolTip.Popup += onToolTip_Popup;
			toolTip.Draw += onToolTip_Draw;
		}

		public InfoTipType InfoTipType { get; set; }
		public bool ShowTopLeft { get; set; }

		public Control BindControl
		{
			get { return bindControl; }
			set
			{
				// The old control's tip is removed before switching, so a control that is no
				// longer bound stops showing it.
				if (bindControl != null)
					toolTip.SetToolTip(bindControl, null);
				bindControl = value;
				updateToolTip();
			}
		}

		public Image SuperTipImage
		{
			get { return superTipImage; }
			set
			{
				superTipImage = value;
				updateToolTip();
			}
		}

		public SpriteSet SuperTipImageSprite
		{
			get { return superTipImageSprite; }
			set
			{
				superTipImageSprite = value;
				updateToolTip();
			}
		}

		private Image TipImage
		{
			// The sprite wins at the current DPI, otherwise the plain image is used; the result
			// may be null.
			get { return (superTipImageSprite != null) ? superTipImageSprite.GetImage((int)Common.DPIUtils.DPI) : superTipImage; }
		}

		private void updateToolTip()
		{
			// The tooltip needs some text to show at all; an image alone is shown with a space.
			string text = !string.IsNullOrEmpty(Text) ? Text : (TipImage != null ? " " : null);
			// A null text removes the tip, so with no Text and no image nothing pops up.
			toolTip.SetToolTip(this, text);
			if (bindControl != null)
				toolTip.SetToolTip(bindControl, text);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			updateToolTip();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			// One px less than the smaller side, so the antialiased edge of the circle is not
			// clipped; a 16x16 control gives a 15 px circle.
			int size = Math.Min(Width, Height) - 1;
			e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			using (Brush brush = new SolidBrush(Color.FromArgb(0, 102, 204)))
				e.Graphics.FillEllipse(brush, 0, 0, size, size);
			TextRenderer.DrawText(e.Graphics, "i", Font, new Rectangle(0, 0, size, size), Color.White, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				toolTip.Dispose();
			base.Dispose(disposing);
		}

		private void onToolTip_Popup(object sender, PopupEventArgs e)
		{
			// Text wraps at 320 px; the image sits above it with a 4 px gap and the wider of the
			// two sets the width, plus a 4 px margin all round. Text of 200x30 with a 100x50 image
			// gives 200x84 and a tip of 208x92.
			Size size = string.IsNullOrEmpty(Text) ? Size.Empty : TextRenderer.MeasureText(Text, Font, new Size(320, 0), TextFormatFlags.WordBreak);
			Image image = TipImage;
			if (image != null)
				size = new Size(Math.Max(size.Width, image.Width), size.Height + image.Height + 4);
			e.ToolTipSize = new Size(size.Width + 8, size.Height + 8);
		}

		private void onToolTip_Draw(object sender, DrawToolTipEventArgs e)
		{
			e.DrawBackground();
			e.DrawBorder();
			int top = 4;
			Image image = TipImage;
			if (image != null)
			{
				// Drawn at its natural size, matching the room reserved in Popup; the text starts
				// 4 px below it.
				e.Graphics.DrawImage(image, 4, top, image.Width, image.Height);
				top += image.Height + 4;
			}
			if (!string.IsNullOrEmpty(Text))
				TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(4, top, e.Bounds.Width - 8, e.Bounds.Height - top), Color.FromArgb(51, 51, 51), TextFormatFlags.WordBreak);
		}
	}
}
