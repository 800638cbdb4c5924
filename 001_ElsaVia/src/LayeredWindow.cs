/*
 * A base form for windows whose content is a per-pixel-alpha bitmap rather than WM_PAINT output.
 * Subclasses override Draw. UpdatePos renders Draw into a memory DC, pushes the result with
 * UpdateLayeredWindow using Alpha, and then places the window just behind OwnerHandle with
 * SetWindowPos. Redrawing happens only when the requested size differs from the current one, and a
 * same-size request only moves the window. The empty paint overrides leave the layered bitmap as
 * the only thing drawn.
 */
using ElsaVia.API;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ElsaVia
{
    public class LayeredWindow : Form
    {
        private byte alpha = 255;
        private IntPtr hBitmap = IntPtr.Zero;
        private IntPtr DC = IntPtr.Zero;
        public IntPtr OwnerHandle { get; protected set; }
        public virtual byte Alpha { get { return alpha; } }
        /// <summary>
        /// The style is replaced by WS_CLIPSIBLINGS alone, so the window has no caption or border.
        /// Zero size means it has no visible area until the first UpdatePos. WS_EX_TRANSPARENT lets
        /// mouse input pass through, and WS_EX_TOOLWINDOW, together with ShowInTaskbar false, keeps
        /// it off the taskbar.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams createParams = base.CreateParams;
                createParams.Height = 0;
                createParams.Width = 0;
                createParams.Style = ((int)WinAPI.WindowStyles.WS_CLIPSIBLINGS);
                createParams.ExStyle = ((int)WinAPI.WindowStylesEx.WS_EX_LAYERED |
                    (int)WinAPI.WindowStylesEx.WS_EX_TRANSPARENT |
                    (int)WinAPI.WindowStylesEx.WS_EX_TOOLWINDOW);

                return createParams;
            }
        }

        internal LayeredWindow()
        {
            ShowInTaskbar = false;
        }

        internal virtual void Draw(Graphics canvas, Rectangle rect)
        {
        }

        /// <summary>
        /// This variant draws into a managed Bitmap and converts it to a GDI bitmap on a
        /// transparent background. UpdateLayer selects that bitmap and pushes it, and this method
        /// then deletes it.
        /// </summary>
        internal virtual void UpdatePos1(WinAPI.WINDOWPOS wPos)
        {
            if (wPos.cx != Width || wPos.cy != Height)
            {
                Bitmap bmp = new Bitmap(wPos.cx, wPos.cy);
                Graphics canvas = Graphics.FromImage(bmp);
                Draw(canvas, new Rectangle(0, 0, wPos.cx, wPos.cy));
                IntPtr hbitmap = bmp.GetHbitmap(Color.FromArgb(0, 0, 0, 0));

                UpdateLayer(wPos, hbitmap);

                WinAPI.DeleteObject(hbitmap);
                canvas.Dispose();
                bmp.Dispose();

                WinAPI.SetWindowPos(Handle, OwnerHandle, wPos.x, wPos.y, wPos.cx, wPos.cy,
                    (int)(WinAPI.SWP.SHOWWINDOW | WinAPI.SWP.NOACTIVATE |
                    WinAPI.SWP.NOREDRAW | WinAPI.SWP.NOSIZE));
            }
            else
            {
                WinAPI.SetWindowPos(Handle, OwnerHandle, wPos.x, wPos.y, wPos.cx, wPos.cy,
                    (int)(WinAPI.SWP.SHOWWINDOW | WinAPI.SWP.NOACTIVATE |
                    WinAPI.SWP.NOREDRAW | WinAPI.SWP.NOSIZE));
            }
        }

        internal virtual void UpdatePos(WinAPI.WINDOWPOS wPos)
        {
            // At 400x300, a request for 436x338 repaints. A later request that keeps 436x338 and
            // only changes x and y just moves the window, because the layer keeps its last bitmap.
            if (wPos.cx != Width || wPos.cy != Height)
            {
                IntPtr hScreenDC = WinAPI.GetDC(WinAPI.GetDesktopWindow());
                IntPtr hMemDC = WinAPI.CreateCompatibleDC(hScreenDC);

                IntPtr hBitmap = WinAPI.CreateCompatibleBitmap(hScreenDC, wPos.cx, wPos.cy);
                IntPtr hOld = WinAPI.SelectObject(hMemDC, hBitmap);

                Graphics canvas = Graphics.FromHdc(hMemDC);
                Draw(canvas, new Rectangle(0, 0, wPos.cx, wPos.cy));

                Point ptDst = new Point(wPos.x, wPos.y);
                Size size = new Size(wPos.cx, wPos.cy);
                Point ptSrc = new Point(0, 0);
                // The blend carries Alpha, and with ULW_ALPHA the bitmap is alpha-blended onto the
                // screen.
                WinAPI.BLENDFUNCTION blend = new WinAPI.BLENDFUNCTION(0, 0, Alpha, 1);

                WinAPI.UpdateLayeredWindow(Handle, IntPtr.Zero,
                            ref ptDst, ref size, hMemDC, ref ptSrc,
                            0,
                            ref blend, (uint)WinAPI.UpdateLayeredWindowFlags.ULW_ALPHA);

                canvas.Dispose();
                // hWndInsertAfter set to OwnerHandle puts this window right behind the owner.
                // NOACTIVATE keeps focus on the owner, and NOSIZE leaves the size to
                // UpdateLayeredWindow.
                WinAPI.SetWindowPos(Handle, OwnerHandle, wPos.x, wPos.y, wPos.cx, wPos.cy,
                    (int)(WinAPI.SWP.SHOWWINDOW | WinAPI.SWP.NOACTIVATE |
                    WinAPI.SWP.NOREDRAW | WinAPI.SWP.NOSIZE));

                // The bitmap is selected out before it is deleted, because GDI does not delete a
                // bitmap that is still selected into a DC.
                WinAPI.SelectObject(hMemDC, hOld);
                WinAPI.DeleteObject(hBitmap);
                WinAPI.DeleteDC(hMemDC);
                WinAPI.ReleaseDC(WinAPI.GetDesktopWindow(), hScreenDC);
            }
            else
            {
                WinAPI.SetWindowPos(Handle, OwnerHandle, wPos.x, wPos.y, wPos.cx, wPos.cy,
                    (int)(WinAPI.SWP.SHOWWINDOW | WinAPI.SWP.NOACTIVATE |
                    WinAPI.SWP.NOREDRAW | WinAPI.SWP.NOSIZE));
            }
        }

        /// <summary>
        /// Pushes a bitmap the caller owns to the layer. Only the DCs are freed here; the caller
        /// deletes the bitmap afterwards.
        /// </summary>
        private void UpdateLayer(WinAPI.WINDOWPOS wPos, IntPtr bitmap)
        {
            IntPtr hScreenDC = WinAPI.GetDC(WinAPI.GetDesktopWindow());
            IntPtr hMemDC = WinAPI.CreateCompatibleDC(hScreenDC);
            // Saves current Dc state
            IntPtr hOld = WinAPI.SelectObject(hMemDC, bitmap); // SelectObject returns the previous object selected in dc

            Point ptDst = new Point(wPos.x, wPos.y);
            Size size = new Size(wPos.cx, wPos.cy);
            Point ptSrc = new Point(0, 0);
            WinAPI.BLENDFUNCTION blend = new WinAPI.BLENDFUNCTION(0, 0, Alpha, 1);

            WinAPI.UpdateLayeredWindow(Handle, hScreenDC, ref ptDst, ref size, hMemDC, ref ptSrc, 0, ref blend, (uint)WinAPI.UpdateLayeredWindowFlags.ULW_ALPHA);

            // Restore the previous state
            WinAPI.SelectObject(hMemDC, hOld);
            // Free. 
            WinAPI.DeleteDC(hMemDC);
            WinAPI.ReleaseDC(WinAPI.GetDesktopWindow(), hScreenDC);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // LayeredWindow
            // 
            this.ClientSize = new System.Drawing.Size(218, 199);
            this.Name = "LayeredWindow";
            this.ResumeLayout(false);

        }

    }
}
