/*
 * Draws a shadow around an owner form as a separate layered window and keeps it in step with that
 * form. Initialize stores the painter, hooks the form's close, move, resize and activate events,
 * and takes the form's handle as OwnerHandle, so it must run before any update. Each event calls
 * UpdatePos(false). That method grows the owner's screen rectangle by the painter's glow offsets
 * and hands it to LayeredWindow to redraw and place, or hides the frame. UpdatePos(true) instead
 * posts a command to the frame's own handle, and WndProc later runs the same synchronous update.
 */
using ElsaVia.API;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ElsaVia
{
    public class GlowFrame : LayeredWindow
    {
        internal Painter Painter { get; private set; }
        /// <summary>
        /// When set, this delegate decides Enabled instead of the form's own flag. Enabled is
        /// declared with new, so only code that holds a GlowFrame-typed reference, such as
        /// UpdatePos, sees the override.
        /// </summary>
        internal Func<bool> GetEnabled;
        public new bool Enabled
        {
            get
            {
                if (GetEnabled != null) return GetEnabled();
                return base.Enabled;
            }
        }

        internal GlowFrame()
        {
        }

        /// <summary>
        /// Calling this again with a form adds the handlers a second time. A null form stores only
        /// the painter and leaves OwnerHandle unset.
        /// </summary>
        public void Initialize(Form form, Painter skinPainter)
        {
            this.Painter = skinPainter;
            if (form != null)
            {
                form.FormClosed += OnFormClosed;
                form.LocationChanged += OnFormLocationChanged;
                form.Resize += OnFormResize;
                form.Activated += OnFormActivated;
                OwnerHandle = form.Handle;
            }
        }

        public void UpdatePos(bool async)
        {
            if (async)
            {
                // Posting ucDrawShadow to itself puts the update after the current message, and
                // WndProc handles it.
                ServiceMessages.msgUserCommand.PostMessage(Handle, (IntPtr)UserCommand.ucDrawShadow, IntPtr.Zero);
                return;
            }

            // When the owner is not visible or Enabled is false, the shadow is hidden so it does
            // not stay on screen alone.
            if (WinAPI.IsWindowVisible(OwnerHandle) && Enabled)
            {
                base.UpdatePos(GetOwnerPos());
            }
            else
            {
                Hide();
            }
        }

        private WinAPI.WINDOWPOS GetOwnerPos()
        {
            WinAPI.WINDOWPOS wPos = new WinAPI.WINDOWPOS();
            WinAPI.RECT ownerRect;
            WinAPI.GetWindowRect(OwnerHandle, out ownerRect);
            wPos.hwndInsertAfter = OwnerHandle;
            WinAPI.RECT offsets = ElsaVia.Painter.GlowOffsets;
            // For an owner at (100,50)-(500,350) with offsets of 10 on every side, the frame
            // starts at (90,40) and measures 420 by 320.
            wPos.x = ownerRect.Left - offsets.Left;
            wPos.y = ownerRect.Top - offsets.Top;
            wPos.cx = ownerRect.Right - ownerRect.Left + offsets.Left + offsets.Right;
            wPos.cy = ownerRect.Bottom - ownerRect.Top + offsets.Top + offsets.Bottom;
            return wPos;
        }

        private void UpdatePosition(WinAPI.WINDOWPOS wPos)
        {
            base.UpdatePos(wPos);
        }
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        internal override void Draw(Graphics canvas, Rectangle rect)
        {
            if (Painter != null)
                Painter.DrawShadow(canvas, rect);
        }

        /// <summary>
        /// The posted ucDrawShadow command ends here with a synchronous update and is not passed
        /// on. All other messages go to the form.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == ServiceMessages.msgUserCommand &&
                m.WParam == (IntPtr)UserCommand.ucDrawShadow)
            {
                UpdatePos(false);
                return;
            }

            base.WndProc(ref m);
        }

        private void OnFormClosed(object sender, FormClosedEventArgs e)
        {
            Hide();
        }

        private void OnFormResize(object sender, EventArgs e)
        {
            UpdatePos(false);
        }

        private void OnFormLocationChanged(object sender, EventArgs e)
        {
            UpdatePos(false);
        }

        private void OnFormActivated(object sender, EventArgs e)
        {
            UpdatePos(false);
        }
    }
}
