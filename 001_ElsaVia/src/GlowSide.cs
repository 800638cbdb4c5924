/*
 * A shadow layered window built for a given owner handle, drawing with the painter that its
 * GlowFrame held when this object was constructed. UpdatePos shows it around the owner's rectangle
 * plus the glow offsets, or hides it. GetOwnerPos is virtual so subclasses can compute another
 * placement.
 */
using ElsaVia.API;
using System;
using System.Drawing;

namespace ElsaVia
{
    public class GlowSide : LayeredWindow
    {
        private Painter painter;
        private GlowFrame parent;

        internal GlowSide(GlowFrame glowFrame, IntPtr ownerHandle)
        {
            parent = glowFrame;
            this.OwnerHandle = ownerHandle;
            painter = glowFrame.Painter;
        }

        public void UpdatePos()
        {
            if (WinAPI.IsWindowVisible(OwnerHandle) && Enabled)
            {
                UpdatePos(GetOwnerPos());
            }
            else
            {
                Hide();
            }
        }

        internal virtual WinAPI.WINDOWPOS GetOwnerPos()
        {
            WinAPI.WINDOWPOS wPos = new WinAPI.WINDOWPOS();
            WinAPI.RECT ownerRect;
            WinAPI.GetWindowRect(OwnerHandle, out ownerRect);
            wPos.hwndInsertAfter = OwnerHandle;
            // The offsets come from the static Painter.GlowOffsets, not from the captured painter.
            // For example, a Left offset of 10 moves x 10 pixels left and adds 10 to cx.
            WinAPI.RECT offsets = Painter.GlowOffsets;
            wPos.x = ownerRect.Left - offsets.Left;
            wPos.y = ownerRect.Top - offsets.Top;
            wPos.cx = ownerRect.Right - ownerRect.Left + offsets.Left + offsets.Right;
            wPos.cy = ownerRect.Bottom - ownerRect.Top + offsets.Top + offsets.Bottom;
            return wPos;
        }

        internal override void Draw(Graphics canvas, Rectangle rect)
        {
            if (painter != null)
                painter.DrawShadow(canvas, rect);
        }
    }
}
