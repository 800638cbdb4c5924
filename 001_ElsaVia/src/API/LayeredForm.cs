/*
 * Draws a borderless, click-through layered tool window and pushes its image to the screen with
 * UpdateLayeredWindow. UpdatePos is the entry point and takes a WINDOWPOS. When the size differs
 * from the current one, it renders Draw into an offscreen bitmap and passes a GDI copy of it to
 * UpdateLayer. It then shows or moves the window without activating it. Subclasses supply the
 * picture by overriding Draw and may override Alpha. WindowWrapper exposes a raw window handle as
 * an IWin32Window, so native handles can be used as WinForms owners.
 */
using System.Drawing;
using System.Windows.Forms;
using ElsaVia.API;
using System;

namespace ElsaVia.API
{
    class LayeredForm : Form
    {
        /// <summary>
        /// Filled on the first read of ThisHandle. Reading Handle creates the native window if it
        /// does not exist yet.
        /// </summary>
        IntPtr thisHandle = IntPtr.Zero;
        /// <summary>
        /// Constant opacity fed to the blend function. At 255 the bitmap's per-pixel alpha is used
        /// unscaled.
        /// </summary>
        byte alpha = byte.MaxValue;

        public IntPtr ThisHandle
        {
            get
            {
                if (thisHandle == IntPtr.Zero)
                {
                    thisHandle = this.Handle;
                }

                return thisHandle;
            }
        }

        internal LayeredForm()
        {
            this.ShowInTaskbar = false;
        }

        public virtual byte Alpha
        {
            get { return alpha; }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // Style is replaced rather than combined, so the window has no caption or border.
                // WS_EX_LAYERED makes UpdateLayeredWindow supply its content, WS_EX_TRANSPARENT
                // lets mouse input pass through, and WS_EX_TOOLWINDOW keeps it out of the taskbar
                // and Alt+Tab.
                cp.Style = (int)WS_STYLES.WS_CLIPSIBLINGS;
                cp.ExStyle = (int)(WS_EXSTYLES.WS_EX_LAYERED | WS_EXSTYLES.WS_EX_TRANSPARENT |
                    WS_EXSTYLES.WS_EX_TOOLWINDOW);

                return cp;
            }
        }

        /// <summary>
        /// The base does nothing, which leaves the bitmap fully transparent.
        /// </summary>
        internal virtual void Draw(Graphics canvas, Rectangle rect)
        {
        }

        internal virtual void UpdatePos(WinAPI.WINDOWPOS wPos)
        {
            // Re-rendering happens only on a size change. A pure move skips the bitmap and reaches
            // only the SetWindowPos below.
            if (wPos.cx != this.Width || wPos.cy != this.Height)
            {
                Bitmap b = new Bitmap(wPos.cx, wPos.cy);
                Graphics g = Graphics.FromImage(b);
                this.Draw(g, new Rectangle(0, 0, wPos.cx, wPos.cy));
                // GetHbitmap creates a separate GDI bitmap. This method owns it and deletes it
                // once UpdateLayer has copied it to the screen.
                IntPtr hBitmap = b.GetHbitmap(Color.FromArgb(0, 0, 0, 0));
                this.UpdateLayer(wPos, hBitmap);
                WinAPI.DeleteObject(hBitmap);
                g.Dispose();
                b.Dispose();
            }

            if (!WinAPI.IsWindowVisible(this.ThisHandle) || wPos.x != this.Left || wPos.y != this.Top)
            {
                // Shows or moves the window without activating it, so focus stays on the form
                // being tracked.
                WinAPI.SetWindowPos(this.ThisHandle, IntPtr.Zero, wPos.x, wPos.y, wPos.cx, wPos.cy, SWP2.SHOWWINDOW | SWP2.NOACTIVATE);
            }
        }

        private void UpdateLayer(WinAPI.WINDOWPOS wPos, IntPtr bitmap)
        {
            IntPtr hScreenDC = WinAPI.GetDC(WinAPI.GetDesktopWindow());
            IntPtr hMemDC = WinAPI.CreateCompatibleDC(hScreenDC);
            // The source bitmap must be selected into the memory DC for UpdateLayeredWindow. The
            // previous object is put back before DeleteDC.
            IntPtr hOld = WinAPI.SelectObject(hMemDC, bitmap);
            Point ptDst = new Point(wPos.x, wPos.y);
            Size size = new Size(wPos.cx, wPos.cy);
            Point ptSrc = new Point(0, 0);
            // AC_SRC_OVER, no flags, the constant Alpha, and AC_SRC_ALPHA, so the bitmap's own
            // alpha channel takes part in the blend.
            WinAPI.BLENDFUNCTION blend = new WinAPI.BLENDFUNCTION(0x00, 0x00, this.Alpha, 0x01);
            // ULW_ALPHA makes the blend function apply.
            WinAPI.UpdateLayeredWindow(this.ThisHandle, hScreenDC, ref ptDst, ref size, hMemDC, ref ptSrc, 0, ref blend, (uint)WinAPI.UpdateLayeredWindowFlags.ULW_ALPHA);
            WinAPI.SelectObject(hMemDC, hOld);
            WinAPI.DeleteDC(hMemDC);
            WinAPI.ReleaseDC(WinAPI.GetDesktopWindow(), hScreenDC);
        }
    }
    
    /// <summary>
    /// Lets a native owner handle be passed to Form.ShowDialog, as ShowDialogEx does.
    /// </summary>
    public class WindowWrapper : IWin32Window
    {
        public WindowWrapper(IntPtr handle)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; private set; }
    }
}
