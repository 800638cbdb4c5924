/*
 * Builds windows whose Win32 class names the tests choose: XLMAIN for the host, EXCEL7 for its
 * sheet, and any name for ClassControl. It also declares the Win32 calls and message constants the
 * tests use to reach those windows. Both window types change only CreateParams.ClassName, so
 * otherwise they behave as a plain Form or Control.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Tests.Shared
{
    /// <summary>
    /// A host main window as Excel's looks to the Win32 calls: class XLMAIN, with a sheet window of class EXCEL7.
    /// </summary>
    public class HostWindow : Form
    {
        /// <summary>
        /// Docked to fill, so the sheet window covers the host's whole client area.
        /// </summary>
        public readonly Control Sheet = new ClassControl("EXCEL7");

        public HostWindow()
        {
            // Manual start position makes SetBounds stick, so every host opens at 300,200 with
            // size 400 by 300 and tests can rely on fixed screen coordinates.
            this.StartPosition = FormStartPosition.Manual;
            this.SetBounds(300, 200, 400, 300);
            Sheet.Dock = DockStyle.Fill;
            this.Controls.Add(Sheet);
        }

        protected override CreateParams CreateParams
        {
            get
            {
                // Only the class name is replaced; styles and other creation values stay as the
                // base Form sets them.
                CreateParams cp = base.CreateParams;
                cp.ClassName = "XLMAIN";
                return cp;
            }
        }
    }

    /// <summary>
    /// A control whose native window gets the class name passed in, used to give child windows the
    /// class names the tests need.
    /// </summary>
    public class ClassControl : Control
    {
        readonly string className;

        public ClassControl(string className)
        {
            this.className = className;
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ClassName = className;
                return cp;
            }
        }
    }

    /// <summary>
    /// What Windows itself would send or post to a window, through the stand-in.
    /// </summary>
    public static class Win32
    {
        /// <summary>
        /// HTERROR is 0xFFFE, so it fits in the low word of an lParam such as the one the selection
        /// test builds with WM_LBUTTONDOWN in the high word.
        /// </summary>
        public const int WM_ACTIVATE = 0x06, WM_SETTEXT = 0x0C, WM_SETCURSOR = 0x20, WM_MOUSEACTIVATE = 0x21,
            WM_NCHITTEST = 0x84, WM_KEYDOWN = 0x100, WM_CHAR = 0x102, WM_MOUSEMOVE = 0x200, WM_LBUTTONDOWN = 0x201, WM_LBUTTONUP = 0x202,
            WM_NCLBUTTONDOWN = 0xA1, HTCAPTION = 2, HTCLOSE = 20, HTERROR = 0xFFFE, MK_LBUTTON = 1;

        /// <summary>
        /// Every entry point binds to the same native library under its Win32 name; the message and
        /// long-pointer calls use the W variants.
        /// </summary>
        [DllImport("libwin32stub.so", EntryPoint = "SendMessageW")]
        public static extern IntPtr Send(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("libwin32stub.so", EntryPoint = "PostMessageW")]
        public static extern bool Post(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("libwin32stub.so", EntryPoint = "SetWindowPos")]
        public static extern bool SetPos(IntPtr hWnd, IntPtr after, int x, int y, int cx, int cy, int flags);

        [DllImport("libwin32stub.so", EntryPoint = "IsWindow")]
        public static extern bool IsWindow(IntPtr hWnd);

        [DllImport("libwin32stub.so", EntryPoint = "GetWindowLongPtrW")]
        public static extern IntPtr GetLongPtr(IntPtr hWnd, int index);

        [DllImport("libwin32stub.so", EntryPoint = "SetWindowLongPtrW")]
        public static extern IntPtr SetLongPtr(IntPtr hWnd, int index, IntPtr value);

        [DllImport("libwin32stub.so", EntryPoint = "CallWindowProcW")]
        public static extern IntPtr CallProc(IntPtr proc, IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        public static IntPtr Point(int x, int y)
        {
            // Packs a point the way an lParam holds one: x in the low 16 bits and y shifted into
            // the high bits. For x=10 and y=20 this gives (20<<16)|10 = 1310730; a negative x is
            // masked, so x=-1 fills the low word with 0xFFFF.
            return (IntPtr)((y << 16) | (x & 0xFFFF));
        }
    }
}
