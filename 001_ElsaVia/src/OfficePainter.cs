/*
 * Supplies skin geometry and colours for two host styles, chosen by the version given to
 * Initialize. GetSkinRect returns source rectangles for the shadow and the close button.
 * GetSkinColor returns background and border colours. DrawWindowBorder strokes the border with
 * those colours. Any other part or colour falls through to the base Painter.
 */
using ElsaVia.API;
using System.Drawing;

namespace ElsaVia
{
    internal class OfficePainter : Painter
    {
        /// <summary>
        /// Until Initialize runs, the painter behaves as the v2013 host with the White theme.
        /// </summary>
        private OfficeHostVersion hostVersion = OfficeHostVersion.v2013;
        private OfficeTheme themeIndex = OfficeTheme.White;

        internal OfficePainter()
        {
        }

        internal void Initialize(OfficeHostVersion version, OfficeTheme theme)
        {
            hostVersion = version;
            themeIndex = theme;
        }

        internal override Rectangle GetSkinRect(SkinPartKind kind, ref Rectangle indent, ButtonState state = ButtonState.isUp)
        {
            Rectangle result = new Rectangle();
            switch (kind)
            {
                case SkinPartKind.Shadow:
                    {
                        // Only the shadow writes the indent through the ref parameter. Other kinds
                        // leave it to the base method.
                        SetRect(ref indent, 18, 18, 20, 20);
                        SetRect(ref result, 0, 0, 50, 51);
                        break;
                    }
                case SkinPartKind.CloseButton:
                    // Each version keeps its button states in a vertical strip. For v2010 the top
                    // values are 1, 23 and 45, spaced 22 apart, and other versions use 1, 22 and
                    // 43. Any state that is not focused or pressed gets the first cell.
                    if (hostVersion == OfficeHostVersion.v2010)
                    {

                        switch (state)
                        {
                            case ButtonState.isFocused:
                                SetRect(ref result, 52, 23, 73, 44);
                                break;
                            case ButtonState.isPressed:
                                SetRect(ref result, 52, 45, 73, 66);
                                break;
                            default:
                                SetRect(ref result, 52, 1, 73, 22);
                                break;
                        }
                    }
                    else
                    {

                        switch (state)
                        {
                            case ButtonState.isFocused:
                                SetRect(ref result, 75, 22, 95, 42);
                                break;
                            case ButtonState.isPressed:
                                SetRect(ref result, 75, 43, 95, 63);
                                break;
                            default:
                                SetRect(ref result, 75, 1, 95, 21);
                                break;
                        }
                    }
                    break;
                default:
                    return base.GetSkinRect(kind, ref indent, state);
            }

            return result;
        }

        internal override Color GetSkinColor(SkinColor skinColor)
        {
            // v2013 returns one shared colour for both border kinds, so its border looks like a
            // single line. Every other version uses the palette below.
            if (hostVersion == OfficeHostVersion.v2013)
            {
                switch (skinColor)
                {
                    case SkinColor.clBackground:
                        return Color.White;
                    case SkinColor.clBorderOuter:
                        return Color.FromArgb(33, 115, 70);
                    case SkinColor.clBorderInner:
                        return Color.FromArgb(33, 115, 70);
                    default:
                        return base.GetSkinColor(skinColor);
                }

            }
            switch (skinColor)
            {
                case SkinColor.clBackground:
                    return Color.FromArgb(198, 214, 226);
                case SkinColor.clBorderOuter:
                    return Color.FromArgb(72, 118, 153);
                case SkinColor.clBorderInner:
                    return Color.FromArgb(80, 132, 170);
                default:
                    return base.GetSkinColor(skinColor);
            }
        }

        internal void DrawWindowBorder(Graphics dc, Rectangle outerRect, Rectangle innerRect)
        {
            // A rectangle drawn with a one-pixel pen covers Width+1 by Height+1 pixels. Shrinking
            // it by one keeps a 100x80 outline inside 100x80.
            outerRect.Width--;
            outerRect.Height--;

            // An inner rectangle of (10,10,80,60) becomes (9,9,81,61), so its outline runs at x 9
            // and 90 and y 9 and 70, one pixel outside the inner area.
            innerRect = new Rectangle(innerRect.X - 1, innerRect.Y - 1, innerRect.Width + 1, innerRect.Height + 1);

            // v2013 draws only the outer line, and innerRect is unused on this path.
            if (hostVersion == OfficeHostVersion.v2013)
            {
                Color bdColor = GetSkinColor(SkinColor.clBorderOuter);
                Pen pen = new Pen(bdColor);
                dc.DrawRectangle(pen, outerRect);
                pen.Dispose();
                return;
            }

            Color borderOuterColor = GetSkinColor(SkinColor.clBorderOuter);
            Color borderInnerColor = GetSkinColor(SkinColor.clBorderInner);
            Pen pen1 = new Pen(borderOuterColor);
            dc.DrawRectangle(pen1, outerRect);
            pen1.Color = borderInnerColor;
            dc.DrawRectangle(pen1, innerRect); 
            pen1.Dispose();
        }
    }
}
