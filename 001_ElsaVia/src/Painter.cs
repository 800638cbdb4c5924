/*
 * Paints a window's skin with GDI+ from an embedded PNG. GetSkinRect maps a skin part to its
 * source rectangle in that bitmap and to the indents that mark its corners. DrawImageByParts uses
 * those indents to cut the source into a 3×3 grid, so corners keep their size while edges and
 * centre stretch over the target. The bitmap loads on first use and stays cached until Dispose.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ElsaVia.API;
#pragma warning disable 169

namespace ElsaVia{

    public class Painter
    {
        internal static WinAPI.RECT GlowOffsets = new WinAPI.RECT() { Left = 6, Top = 6, Right = 12, Bottom = 12 };
		private Bitmap skinBitmap;
        /// <summary>
        /// Reads the PNG from the assembly's manifest resources on first access and caches it, so
        /// every draw call shares one Bitmap.
        /// </summary>
        internal Bitmap SkinBitmap
        {
            get
            {
                if (skinBitmap == null)
                {
                    Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream("ElsaVia.Resources.default-skin.png");
                    skinBitmap = new Bitmap(s);
                }
                return skinBitmap;
            }
        }

        internal Painter() { }

        /// <summary>
        /// Releases the cached bitmap and clears the field, so the next SkinBitmap access loads it
        /// again.
        /// </summary>
        internal void Dispose()
        {
            if (skinBitmap != null)
            {
                skinBitmap.Dispose();
            }
            skinBitmap = null;
        }

        internal Rectangle GetSkinRect(SkinPartKind kind, ButtonState state = ButtonState.isUp) {
			Rectangle indent = Rectangle.Empty;
			return GetSkinRect(kind, ref indent, state);
        }

        /// <summary>
        /// Returns the part's source area and writes its corner indents into indent, read as left,
        /// top, right and bottom edges. Shadow gives source 50×51 and indent edges 18, 18, 20, 20.
        /// Any other kind, CloseButton included, returns an empty rectangle.
        /// </summary>
        internal virtual Rectangle GetSkinRect(SkinPartKind kind, ref Rectangle indent, ButtonState state = ButtonState.isUp)
        {
			Rectangle result = new Rectangle();
            switch (kind)
            {
				case SkinPartKind.Shadow:
					SetRect(ref indent, 18, 18, 20, 20);
					SetRect(ref result, 0, 0, 50, 51);
					break;
            }
            return result;
        }

		internal enum ButtonState
		{
			isUp,           // обычная
			isFocused,      // в фокусе
			isSelected,     // выделенную для перетаскивания
			isPressed       // нажатую
		}

		internal enum SkinColor
		{
			clBackground, clBorderOuter, clBorderInner
		}

		internal enum SkinPartKind
		{
			Shadow, CloseButton
		}

		internal enum GlowSide
		{
			Left, Top, Right, Bottom
		}

        /// <summary>
        /// Virtual so a derived painter can supply skin colours; here every SkinColor maps to
        /// SystemColors.Control.
        /// </summary>
        internal virtual Color GetSkinColor(SkinColor skinColor)
        {
            return SystemColors.Control;
        }
        /// <summary>
        /// Fills four grid lines: the outer corner pushed out by offset, the two inner lines set by
        /// indent, and the far outer corner pushed out by offset plus one. Adjacent pairs bound the
        /// three columns (X) and rows (Y).
        /// </summary>
        private void InitEdges(ref Point [] edges, Rectangle rect, Rectangle indent, int offset)
        {
			edges[0].X = rect.Left - offset;
			edges[0].Y = rect.Top - offset;
			edges[1].X = rect.Left + indent.Left;
			edges[1].Y = rect.Top + indent.Top;
			edges[2].X = rect.Right - indent.Right;
			edges[2].Y = rect.Bottom - indent.Bottom;
			edges[3].X = rect.Right + offset + 1;
			edges[3].Y = rect.Bottom + offset + 1;
        }

        /// <summary>
        /// Builds a rectangle from edges rather than a size. For example, (18, 18, 20, 20) gives
        /// X=18, Y=18, Width=2, Height=2.
        /// </summary>
        protected void SetRect(ref Rectangle rect, int left, int top, int right, int bottom)
        {
            rect.X = left;
            rect.Y = top;
            rect.Width = right - left;
            rect.Height = bottom - top;
        }

        internal void DrawShadow(Graphics dc, Rectangle rect)
        {
			DrawShadow(dc, rect, SkinPartKind.Shadow);
        }

		internal void DrawShadow(Graphics dc, Rectangle rect, SkinPartKind kind)
		{

			Rectangle indent = new Rectangle();
			// скопируем - т.к. к координатам будет добал offset - чтоб тень была на единицу больше по расмеру нашего окна 
			// (the shadow must be bigger with one-more-pixel for window size - cause we draw CS_DROPSHADOW on the form,
			// but it's not drawing when there are alpha channel - and we are draw the shadow manually
			Rectangle target = new Rectangle(rect.X, rect.Y, rect.Width -1, rect.Height -1 );
			DrawImageByParts(dc, target, GetSkinRect(kind, ref indent, ButtonState.isUp), indent, null);
		}

        internal void DrawGlowSide(Graphics dc, Rectangle rect, GlowSide side)
        {
		}

        /// <summary>
        /// Identity colour matrix with Matrix33 set to alpha, so only the bitmap's alpha channel is
        /// scaled. The attributes are disposed once the nine parts are drawn.
        /// </summary>
        internal void DrawImageByParts(Graphics dc, Rectangle rect, Rectangle sourceRect, Rectangle indentRect, float alpha)
        {
            ColorMatrix cm = new ColorMatrix();
            cm.Matrix33 = alpha;
            ImageAttributes attr = new ImageAttributes();
            attr.SetColorMatrix(cm, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
            DrawImageByParts(dc, rect, sourceRect, indentRect, attr);
            attr.Dispose();
        }

        /// <summary>
        /// Nine-slice draw. With attr null, the parts are drawn without colour adjustment.
        /// </summary>
        internal void DrawImageByParts(Graphics dc, Rectangle rect, Rectangle sourceRect, Rectangle indentRect, ImageAttributes attr)
        {
			int cnt = 3;
			Point [] sEdges = new Point[cnt + 1];
			Point [] dEdges = new Point[cnt + 1];
            InitEdges(ref sEdges, sourceRect, indentRect, 1);
            Rectangle expRect = new Rectangle(rect.Left, rect.Top, rect.Width + cnt, rect.Height + cnt);
            InitEdges(ref dEdges, expRect, indentRect, 0);
            Rectangle d = new Rectangle();
            Rectangle s = new Rectangle();
			for (int i = 0; i < cnt; i++)
			{
				for (int j = 0; j < cnt; j++)
				{
					// The -i and -1 shifts make neighbouring target tiles share an edge. For a
					// 100-wide rect with Shadow indents, the columns span 0–17, 17–81 and 81–101.
					SetRect(ref d, dEdges[i].X - i, dEdges[j].Y - j, dEdges[i + 1].X - 1 - i, dEdges[j + 1].Y - 1 - j);
					// The +1 and -1 trim each source cell inside its grid lines. For Shadow, the
					// source columns are 0–17, 19–29 and 31–50.
					SetRect(ref s, sEdges[i].X + 1, sEdges[j].Y + 1, sEdges[i + 1].X - 1, sEdges[j + 1].Y - 1);
					if (attr != null)
					{
						dc.DrawImage(SkinBitmap, d, s.Left, s.Top, s.Width, s.Height, GraphicsUnit.Pixel, attr);
					}
					else
					{
						dc.DrawImage(SkinBitmap, d, s.Left, s.Top, s.Width, s.Height, GraphicsUnit.Pixel);
					}
				}
			}
		}

        /// <summary>
        /// Centres the skin part in rect at its natural size, then moves it 2 pixels down. For
        /// example, a 10×10 part in a 20×20 rect at the origin lands at (5, 7).
        /// </summary>
        internal void DrawButton(Graphics dc, Rectangle rect, SkinPartKind kind, Painter.ButtonState state)
        {
            Rectangle btnRect = GetSkinRect(kind, state);
            Rectangle r = new Rectangle(rect.Left + (rect.Width - btnRect.Width) / 2, rect.Top + (rect.Height - btnRect.Height) / 2 + 2, btnRect.Width, btnRect.Height);
            dc.DrawImage(SkinBitmap, r, btnRect, GraphicsUnit.Pixel);
        }

        internal void DrawImage(Graphics dc, Image image, Rectangle rect)
        {
            if (image != null)
            {
				dc.DrawImage(image, rect, new Rectangle(0, 0, image.Width, image.Height), GraphicsUnit.Pixel);
            }
        }
        internal void DrawIcon(Graphics dc, Icon image, Rectangle rect)
        {
            if (image != null)
            {
                dc.DrawIcon(image, rect);
            }
        }

        internal void DrawText(Graphics gr, Rectangle rect, string text, Painter.ButtonState state, Font font) {
			TextFormatFlags flags = TextFormatFlags.HorizontalCenter | TextFormatFlags.WordBreak;
			DrawText(gr, rect, text, state, font, Color.Black, Color.White, flags);
		}
		/// <summary>
		/// TextRenderer uses GDI text output, and flags controls alignment and wrapping. The
		/// shorter overload passes black text on white, centred horizontally with word breaks.
		/// </summary>
		internal void DrawText(Graphics gr, Rectangle rect, string text, Painter.ButtonState state, Font font,
			Color fontColor, Color backColor, TextFormatFlags flags)
		{
			TextRenderer.DrawText(gr, text, font, rect, fontColor, backColor, flags);
		}
    }

}
