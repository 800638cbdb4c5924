/*
 * Declares the native functions, structures, message and flag values, and callback signatures that
 * the program passes to Windows, with marshaling attributes that make each managed struct match
 * its native layout. The helper methods at the end route each call to the ANSI or the Unicode
 * export according to IsWindowUnicode. For window longs, they also choose the pointer-sized export
 * when x64 is true. Subclassing runs through these helpers: SetWindowProcCheckUnicode turns a
 * WndProc delegate into a function pointer, stores it with SetWindowLongCheckUnicode, and returns
 * the previous procedure, which CallWindowProc can forward to.
 */
using System;
using System.Drawing;
using System.Text;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace ElsaVia.API
{
    /// <summary>
    /// Win32 declarations of user32, gdi32, kernel32, dwmapi and ole32, and the helpers built on
    /// them.
    /// </summary>
    internal static class WinAPI
    {
        #region Constants

        /// <summary>
        /// Integers holds the same value; both are the hook code telling a hook procedure that it
        /// may process the message.
        /// </summary>
        internal const int HC_ACTION = 0;
        /// <summary>
        /// Index of the window procedure slot, passed to SetWindowProcCheckUnicode when subclassing
        /// a window.
        /// </summary>
        internal const int GWL_WNDPROC = -4;
        internal const int WM_GETMINMAXINFO = 0x0024;

        /// <summary>
        /// The 32-bit user32 has no pointer-sized window long exports.
        /// </summary>
        internal static bool x64
        {
            // IntPtr.Size is 8 in a 64-bit process and 4 in a 32-bit one, so this reflects the
            // process, not the operating system.
            get { return IntPtr.Size == 8; }
        }

        #endregion

        #region Delegates

        /// <summary>
        /// When code is negative, the hook must pass the call on with CallNextHookEx without
        /// processing it.
        /// </summary>
        internal delegate int HookProc(int code, IntPtr wParam, IntPtr lParam);
        internal delegate IntPtr WndProc(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);
        /// <summary>
        /// Like WndProc, but with a ref flag through which the handler reports back to its caller.
        /// </summary>
        internal delegate IntPtr CustomWndProc(IntPtr hwnd, uint uMsg, IntPtr wParam, IntPtr lParam, ref bool handled);
        /// <summary>
        /// Returning false from either enumeration callback stops the enumeration early.
        /// </summary>
        internal delegate bool EnumMonitorsDelegate(IntPtr hMonitor, IntPtr hdcMonitor, ref RECT lprcMonitor, IntPtr dwData);
        internal delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

        #endregion

        #region Structs

        /// <summary>
        /// Right and Bottom are exclusive edges, so width is Right - Left: with Left 10 and Right
        /// 110, the rectangle is 100 pixels wide.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct POINT
        {
            public int X;
            public int Y;
        }

        /// <summary>
        /// The lParam of WM_WINDOWPOSCHANGING points to this struct; writing x, y, cx, cy or flags
        /// there changes the pending move, and flags holds SWP values.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct WINDOWPOS
        {
            public IntPtr hwnd;
            public IntPtr hwndInsertAfter;
            public int x;
            public int y;
            public int cx;
            public int cy;
            public int flags;
        }

        /// <summary>
        /// Field order and types follow the native MSG, so a pointer received by a WH_GETMESSAGE
        /// hook can be read with Marshal.PtrToStructure.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct MSG
        {
            public IntPtr hwnd;
            public uint message;
            public IntPtr wParam;
            public IntPtr lParam;
            public uint time;
            public POINT pt;
        }

        /// <summary>
        /// lParam of a WH_CALLWNDPROC hook.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct CWPSTRUCT
        {
            /// <summary>
            /// The native struct starts with lParam, not hWnd; reordering these fields would read
            /// the wrong values.
            /// </summary>
            public IntPtr lParam;
            public IntPtr wParam;
            public uint message;
            public IntPtr hWnd;
        }

        /// <summary>
        /// Read and written through the lParam of WM_GETMINMAXINFO: ptMaxSize and ptMaxPosition set
        /// the maximized size and origin, and the two track sizes bound interactive resizing.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct MINMAXINFO
        {
            public POINT ptReserved;
            public POINT ptMaxSize;
            public POINT ptMaxPosition;
            public POINT ptMinTrackSize;
            public POINT ptMaxTrackSize;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct NCCalcSizePARAM
        {
            /// <summary>
            /// With WM_NCCALCSIZE and a non-zero wParam, rect0 holds the proposed window rectangle
            /// and, on return, becomes the client rectangle. Leaving it unchanged makes the client
            /// area cover the whole window.
            /// </summary>
            public RECT rect0;
            public RECT rect1;
            public RECT rect2;
            public IntPtr lppos;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct WINDOWINFO
        {
            public uint cbSize;
            public RECT rcWindow;
            public RECT rcClient;
            public uint dwStyle;
            public uint dwExStyle;
            public uint dwWindowStatus;
            public uint cxWindowBorders;
            public uint cyWindowBorders;
            public ushort atomWindowType;
            public ushort wCreatorVersion;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct WNDCLASS
        {
            public uint style;
            /// <summary>
            /// Marshaled as a function pointer, so the delegate must stay referenced for as long as
            /// the class can create windows, or a collected thunk would be called.
            /// </summary>
            public WndProc lpfnWndProc;
            public int cbClsExtra;
            public int cbWndExtra;
            public IntPtr hInstance;
            public IntPtr hIcon;
            public IntPtr hCursor;
            public IntPtr hbrBackground;
            public string lpszMenuName;
            public string lpszClassName;
        }

        /// <summary>
        /// Pack = 1 keeps the four bytes adjacent, 4 bytes in all, as the native BLENDFUNCTION
        /// expects.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct BLENDFUNCTION
        {
            public byte BlendOp;
            public byte BlendFlags;
            public byte SourceConstantAlpha;
            public byte AlphaFormat;

            /// <summary>
            /// For example, (0, 0, 255, 1) is a source-over blend at full constant opacity that
            /// uses the bitmap's per-pixel alpha.
            /// </summary>
            public BLENDFUNCTION(byte op, byte flags, byte alpha, byte format)
            {
                BlendOp = op;
                BlendFlags = flags;
                SourceConstantAlpha = alpha;
                AlphaFormat = format;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct MONITORINFOEX
        {
            public int cbSize;
            public RECT Monitor;
            public RECT WorkArea;
            public MonitorInfofFlags Flags;
            /// <summary>
            /// DeviceName is stored inline as 32 UTF-16 characters, which is why cbSize is larger
            /// than for plain MONITORINFO.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string DeviceName;

            /// <summary>
            /// Must run before GetMonitorInfo: cbSize tells the call to fill the extended form,
            /// including DeviceName.
            /// </summary>
            public void Init()
            {
                this.cbSize = Marshal.SizeOf(typeof(MONITORINFOEX));
                this.DeviceName = string.Empty;
            }
        }

        #endregion

        #region Enums

        /// <summary>
        /// Messages and WinMsgs overlap, with WM_WINDOWPOSCHANGING, WM_NCACTIVATE and others
        /// holding the same values in both, so either can be compared with a received message id
        /// after a cast.
        /// </summary>
        internal enum Messages
        {
            WM_ACTIVATE = 0x0006,
            WM_SETTEXT = 0x000C,
            WM_CLOSE = 0x0010,
            WM_ACTIVATEAPP = 0x001C,
            WM_SETCURSOR = 0x0020,
            WM_MOUSEACTIVATE = 0x0021,
            WM_WINDOWPOSCHANGING = 0x0046,
            WM_NCCALCSIZE = 0x0083,
            WM_NCHITTEST = 0x0084,
            WM_NCPAINT = 0x0085,
            WM_NCACTIVATE = 0x0086,
            WM_NCMOUSEMOVE = 0x00A0,
            WM_NCLBUTTONDOWN = 0x00A1,
            WM_NCLBUTTONUP = 0x00A2,
            WM_KEYDOWN = 0x0100,
            WM_MOUSEMOVE = 0x0200,
            WM_LBUTTONDOWN = 0x0201,
            WM_LBUTTONUP = 0x0202,
            WM_EXITSIZEMOVE = 0x0232,
            WM_NCMOUSELEAVE = 0x02A2
        }

        internal enum WinMsgs
        {
            WM_SHOWWINDOW = 0x0018,
            WM_WINDOWPOSCHANGING = 0x0046,
            WM_NCACTIVATE = 0x0086,
            WM_NCMOUSEMOVE = 0x00A0,
            WM_NCLBUTTONDOWN = 0x00A1,
            WM_MOUSEMOVE = 0x0200,
            WM_LBUTTONUP = 0x0202,
            WM_DPICHANGED = 0x02E0
        }

        /// <summary>
        /// Results of WM_NCHITTEST: HTCAPTION lets the system drag the window, the edge and corner
        /// values let it resize from that side, and HTNOWHERE reports no hit.
        /// </summary>
        internal enum HitTestValues
        {
            HTNOWHERE = 0,
            HTCAPTION = 2,
            HTLEFT = 10,
            HTRIGHT = 11,
            HTTOP = 12,
            HTTOPLEFT = 13,
            HTTOPRIGHT = 14,
            HTBOTTOM = 15,
            HTBOTTOMLEFT = 16,
            HTBOTTOMRIGHT = 17,
            HTCLOSE = 20
        }

        /// <summary>
        /// A subset of WindowPosition with the same bits, marked Flags so members combine: NOSIZE |
        /// NOACTIVATE is 0x0011.
        /// </summary>
        [Flags]
        internal enum SWP
        {
            NOSIZE = 0x0001,
            NOREDRAW = 0x0008,
            NOACTIVATE = 0x0010,
            SHOWWINDOW = 0x0040
        }

        internal enum WindowPosition
        {
            SWP_NOSIZE = 0x0001,
            SWP_NOMOVE = 0x0002,
            SWP_NOZORDER = 0x0004,
            SWP_NOREDRAW = 0x0008,
            SWP_NOACTIVATE = 0x0010,
            SWP_FRAMECHANGED = 0x0020,
            SWP_SHOWWINDOW = 0x0040,
            SWP_HIDEWINDOW = 0x0080
        }

        internal enum WindowLongIndexFlags
        {
            GWL_STYLE = -16
        }

        internal enum WindowStyles
        {
            WS_MAXIMIZE = 0x01000000,
            WS_CLIPSIBLINGS = 0x04000000
        }

        internal enum WindowStylesEx
        {
            WS_EX_TRANSPARENT = 0x00000020,
            WS_EX_TOOLWINDOW = 0x00000080,
            WS_EX_LAYERED = 0x00080000
        }

        internal enum UpdateLayeredWindowFlags
        {
            ULW_ALPHA = 2
        }

        /// <summary>
        /// Passed by ref to DwmSetWindowAttribute with attrSize 4, the size of the int-based enum,
        /// to turn off DWM-drawn non-client rendering.
        /// </summary>
        internal enum DWMNCRenderingPolicy
        {
            Disabled = 1
        }

        internal enum DwmWindowAttribute
        {
            DWMWA_NCRENDERING_POLICY = 2
        }

        internal enum MonitorOptions : uint
        {
            /// <summary>
            /// With this option, the call returns the monitor closest to the window or rectangle,
            /// so it yields a monitor handle even for an off-screen position.
            /// </summary>
            MONITOR_DEFAULTTONEAREST = 2
        }

        [Flags]
        internal enum MonitorInfofFlags : uint
        {
            Primary = 1
        }

        internal enum SystemMetric
        {
            /// <summary>
            /// Thickness in pixels of a sizable window frame, horizontal and vertical.
            /// </summary>
            SM_CXSIZEFRAME = 32,
            SM_CYSIZEFRAME = 33
        }

        #endregion

        #region user32

        /// <summary>
        /// Returns zero on failure, with the error code available from Marshal.GetLastWin32Error;
        /// the HookProc delegate must stay referenced until UnhookWindowsHookEx.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetWindowsHookExW", SetLastError = true)]
        internal static extern IntPtr SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hMod, int dwThreadId);

        [DllImport("user32.dll", SetLastError = true)]
        internal static extern bool UnhookWindowsHookEx(IntPtr hhk);

        [DllImport("user32.dll")]
        internal static extern int CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        internal static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);

        /// <summary>
        /// Every process that registers the same string gets the same id, in the range 0xC000 to
        /// 0xFFFF, so cooperating windows can agree on a private message.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "RegisterWindowMessageW", CharSet = CharSet.Unicode)]
        internal static extern uint RegisterWindowMessage(string lpString);

        [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern ushort RegisterClassW(ref WNDCLASS lpWndClass);

        [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern IntPtr CreateWindowExW(uint dwExStyle, string lpClassName, string lpWindowName, uint dwStyle,
            int x, int y, int nWidth, int nHeight, IntPtr hWndParent, IntPtr hMenu, IntPtr hInstance, IntPtr lpParam);

        [DllImport("user32.dll")]
        internal static extern bool DestroyWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        internal static extern IntPtr DefWindowProcW(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "CallWindowProcW")]
        internal static extern IntPtr CallWindowProc(IntPtr lpPrevWndFunc, IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// The Get/SetWindowLong imports below that are not internal are reached only through the
        /// CheckUnicode helpers, which choose among them.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetWindowLongW")]
        static extern int GetWindowLongW(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll", EntryPoint = "GetWindowLongA")]
        static extern int GetWindowLongA(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll", EntryPoint = "GetWindowLongPtrW")]
        static extern IntPtr GetWindowLongPtrW(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll", EntryPoint = "GetWindowLongPtrA")]
        static extern IntPtr GetWindowLongPtrA(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll", EntryPoint = "SetWindowLongW")]
        internal static extern uint SetWindowLong(IntPtr hWnd, int nIndex, uint dwNewLong);

        [DllImport("user32.dll", EntryPoint = "SetWindowLongW")]
        static extern int SetWindowLongW(IntPtr hWnd, int nIndex, int dwNewLong);

        [DllImport("user32.dll", EntryPoint = "SetWindowLongA")]
        static extern int SetWindowLongA(IntPtr hWnd, int nIndex, int dwNewLong);

        [DllImport("user32.dll", EntryPoint = "SetWindowLongPtrW")]
        static extern IntPtr SetWindowLongPtrW(IntPtr hWnd, int nIndex, IntPtr dwNewLong);

        [DllImport("user32.dll", EntryPoint = "SetWindowLongPtrA")]
        static extern IntPtr SetWindowLongPtrA(IntPtr hWnd, int nIndex, IntPtr dwNewLong);

        /// <summary>
        /// Used with GetClassLongFlags values such as GCL_HBRBACKGROUND to replace a class-wide
        /// setting, so the change affects every window of that class.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetClassLongW")]
        internal static extern uint SetClassLong(IntPtr hWnd, int nIndex, uint dwNewLong);

        /// <summary>
        /// SendMessage runs the target's handler and waits for its result; PostMessage only queues
        /// the message and returns whether queuing succeeded.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessageW")]
        internal static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "SendMessageA")]
        static extern IntPtr SendMessageA(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "PostMessageW")]
        internal static extern bool PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "PostMessageA")]
        static extern bool PostMessageA(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        static extern bool IsWindowUnicode(IntPtr hWnd);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        static extern int GetClassNameW(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        static extern int GetWindowTextW(IntPtr hWnd, StringBuilder lpString, int nMaxCount);

        [DllImport("user32.dll")]
        static extern int GetWindowTextLengthW(IntPtr hWnd);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        static extern IntPtr FindWindowExW(IntPtr hWndParent, IntPtr hWndChildAfter, string lpszClass, string lpszWindow);

        [DllImport("user32.dll")]
        internal static extern bool IsWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        internal static extern bool IsWindowVisible(IntPtr hWnd);

        [DllImport("user32.dll")]
        internal static extern bool IsWindowEnabled(IntPtr hWnd);

        [DllImport("user32.dll")]
        internal static extern bool EnableWindow(IntPtr hWnd, bool bEnable);

        [DllImport("user32.dll")]
        internal static extern IntPtr SetCursor(IntPtr hCursor);

        [DllImport("user32.dll")]
        internal static extern IntPtr SetActiveWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        internal static extern IntPtr GetActiveWindow();

        [DllImport("user32.dll")]
        internal static extern IntPtr GetParent(IntPtr hWnd);

        [DllImport("user32.dll")]
        internal static extern IntPtr GetDesktopWindow();

        /// <summary>
        /// Each DC from GetDC or GetWindowDC has to be given back with ReleaseDC on the same
        /// window; GetWindowDC also covers the non-client area.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern IntPtr GetDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        internal static extern IntPtr GetWindowDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        internal static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        /// <summary>
        /// Only one window can be locked at a time; passing IntPtr.Zero unlocks it.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern bool LockWindowUpdate(IntPtr hWndLock);

        [DllImport("user32.dll")]
        internal static extern bool GetWindowRect(IntPtr hWnd, out RECT lpRect);

        [DllImport("user32.dll")]
        internal static extern bool GetWindowInfo(IntPtr hWnd, out WINDOWINFO pwi);

        [DllImport("user32.dll")]
        internal static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, int uFlags);

        [DllImport("user32.dll")]
        internal static extern bool OffsetRect(ref RECT lprc, int dx, int dy);

        [DllImport("user32.dll")]
        internal static extern bool InflateRect(ref RECT lprc, int dx, int dy);

        [DllImport("user32.dll")]
        internal static extern int GetSystemMetrics(SystemMetric smIndex);

        [DllImport("user32.dll")]
        internal static extern bool EnumWindows(EnumWindowsProc lpEnumFunc, IntPtr lParam);

        [DllImport("user32.dll")]
        internal static extern bool EnumDisplayMonitors(IntPtr hdc, IntPtr lprcClip, EnumMonitorsDelegate lpfnEnum, IntPtr dwData);

        [DllImport("user32.dll", EntryPoint = "GetMonitorInfoW", CharSet = CharSet.Unicode)]
        internal static extern bool GetMonitorInfo(IntPtr hMonitor, ref MONITORINFOEX lpmi);

        [DllImport("user32.dll")]
        internal static extern IntPtr MonitorFromWindow(IntPtr hwnd, MonitorOptions dwFlags);

        [DllImport("user32.dll")]
        internal static extern IntPtr MonitorFromRect(ref RECT lprc, MonitorOptions dwFlags);

        /// <summary>
        /// System.Drawing Point and Size are pairs of ints laid out like POINT and SIZE, so they
        /// marshal directly; the target window must have WS_EX_LAYERED.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        internal static extern bool UpdateLayeredWindow(IntPtr hwnd, IntPtr hdcDst, ref Point pptDst, ref Size psize,
            IntPtr hdcSrc, ref Point pptSrc, uint crKey, ref BLENDFUNCTION pblend, uint dwFlags);

        #endregion

        #region gdi32

        /// <summary>
        /// A DC from CreateCompatibleDC is freed with DeleteDC, and a bitmap or brush is freed with
        /// DeleteObject once it has been selected out again.
        /// </summary>
        [DllImport("gdi32.dll")]
        internal static extern IntPtr CreateCompatibleDC(IntPtr hdc);

        [DllImport("gdi32.dll")]
        internal static extern bool DeleteDC(IntPtr hdc);

        [DllImport("gdi32.dll")]
        internal static extern IntPtr CreateCompatibleBitmap(IntPtr hdc, int cx, int cy);

        /// <summary>
        /// Returns the object previously selected into the DC, which can be selected back before
        /// the new object is deleted.
        /// </summary>
        [DllImport("gdi32.dll")]
        internal static extern IntPtr SelectObject(IntPtr hdc, IntPtr h);

        [DllImport("gdi32.dll")]
        internal static extern bool DeleteObject(IntPtr ho);

        /// <summary>
        /// color is a COLORREF in 0x00BBGGRR order, so pure red is 0x000000FF.
        /// </summary>
        [DllImport("gdi32.dll")]
        internal static extern IntPtr CreateSolidBrush(uint color);

        [DllImport("gdi32.dll")]
        internal static extern int ExcludeClipRect(IntPtr hdc, int left, int top, int right, int bottom);

        [DllImport("gdi32.dll")]
        internal static extern int SelectClipRgn(IntPtr hdc, IntPtr hrgn);

        #endregion

        #region kernel32

        [DllImport("kernel32.dll")]
        internal static extern uint GetCurrentThreadId();

        [DllImport("kernel32.dll")]
        internal static extern uint GetCurrentProcessId();

        #endregion

        #region dwmapi

        [DllImport("dwmapi.dll")]
        internal static extern int DwmSetWindowAttribute(IntPtr hwnd, DwmWindowAttribute attr, ref DWMNCRenderingPolicy attrValue, int attrSize);

        #endregion

        #region ole32

        /// <summary>
        /// An item moniker built here can be registered in, or looked up from, the table returned
        /// by GetRunningObjectTable, whose reserved argument must be 0.
        /// </summary>
        [DllImport("ole32.dll")]
        internal static extern int CreateItemMoniker([MarshalAs(UnmanagedType.LPWStr)] string lpszDelim,
            [MarshalAs(UnmanagedType.LPWStr)] string lpszItem, out IMoniker ppmk);

        [DllImport("ole32.dll")]
        internal static extern int GetRunningObjectTable(int reserved, out IRunningObjectTable pprot);

        #endregion

        #region Helpers

        /// <summary>
        /// Chooses the W or A entry point by the window's character set, and the pointer-sized one
        /// on 64-bit.
        /// </summary>
        internal static IntPtr GetWindowLongCheckUnicode(IntPtr hWnd, int index)
        {
            // For example, a Unicode window in a 64-bit process goes to GetWindowLongPtrW; in a
            // 32-bit process, the int from GetWindowLongW is widened to IntPtr.
            bool unicode = IsWindowUnicode(hWnd);
            if (x64)
                return unicode ? GetWindowLongPtrW(hWnd, index) : GetWindowLongPtrA(hWnd, index);
            return (IntPtr)(unicode ? GetWindowLongW(hWnd, index) : GetWindowLongA(hWnd, index));
        }

        internal static IntPtr SetWindowLongCheckUnicode(IntPtr hWnd, int index, IntPtr value)
        {
            bool unicode = IsWindowUnicode(hWnd);
            if (x64)
                return unicode ? SetWindowLongPtrW(hWnd, index, value) : SetWindowLongPtrA(hWnd, index, value);
            // In a 32-bit process IntPtr holds 32 bits, so ToInt32 loses nothing; the old value
            // comes back as an IntPtr either way.
            return (IntPtr)(unicode ? SetWindowLongW(hWnd, index, value.ToInt32()) : SetWindowLongA(hWnd, index, value.ToInt32()));
        }

        /// <summary>
        /// The caller keeps the delegate alive for as long as it is installed.
        /// </summary>
        internal static IntPtr SetWindowProcCheckUnicode(IntPtr hWnd, int index, WndProc proc)
        {
            // With GWL_WNDPROC as index, the returned pointer is the previous window procedure.
            return SetWindowLongCheckUnicode(hWnd, index, Marshal.GetFunctionPointerForDelegate(proc));
        }

        internal static IntPtr SendMessageCheckUnicode(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            // Sending through the export that matches the window's character set means a message
            // carrying text reaches the window in the form it expects.
            if (IsWindowUnicode(hWnd))
                return SendMessage(hWnd, msg, wParam, lParam);
            return SendMessageA(hWnd, msg, wParam, lParam);
        }

        /// <summary>
        /// A zero handle posts a thread message, which has no window to test.
        /// </summary>
        internal static bool PostMessageCheckUnicode(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            if (hWnd == IntPtr.Zero || IsWindowUnicode(hWnd))
                return PostMessage(hWnd, msg, wParam, lParam);
            return PostMessageA(hWnd, msg, wParam, lParam);
        }

        internal static string GetWindowClassName(IntPtr hWnd)
        {
            // Class names are read into a 256-character buffer, so a longer name would be cut; on
            // failure the builder stays empty and an empty string is returned.
            StringBuilder sb = new StringBuilder(256);
            GetClassNameW(hWnd, sb, sb.Capacity);
            return sb.ToString();
        }

        internal static string GetWindowCaption(IntPtr hWnd)
        {
            int length = GetWindowTextLengthW(hWnd);
            // One extra slot is for the terminating null: a caption of 5 characters needs capacity
            // 6, or its last character would be dropped.
            StringBuilder sb = new StringBuilder(length + 1);
            GetWindowTextW(hWnd, sb, sb.Capacity);
            return sb.ToString();
        }

        /// <summary>
        /// An empty caption matches any; with recursive the children of every child are searched
        /// too, depth first.
        /// </summary>
        internal static IntPtr FindChildWindow(IntPtr parent, string caption, string className, bool recursive)
        {
            // Tries a direct child first; a null caption makes FindWindowExW ignore the title.
            IntPtr found = FindWindowExW(parent, IntPtr.Zero, className, string.IsNullOrEmpty(caption) ? null : caption);
            if (found != IntPtr.Zero || !recursive) return found;

            // With recursive set, walks each direct child in turn and searches beneath it. If the
            // match lies under the second child, the first child's whole subtree is searched and
            // returns zero before the second child is tried.
            IntPtr child = FindWindowExW(parent, IntPtr.Zero, null, null);
            while (child != IntPtr.Zero)
            {
                found = FindChildWindow(child, caption, className, true);
                if (found != IntPtr.Zero) return found;
                child = FindWindowExW(parent, child, null, null);
            }
            return IntPtr.Zero;
        }

        internal static bool CheckStyle(IntPtr hWnd, WindowStyles style)
        {
            // ToInt64 makes the mask work for both pointer sizes: a style of 0x01CF0000 masked
            // with WS_MAXIMIZE 0x01000000 is non-zero, so the window counts as maximized.
            return (GetWindowLongCheckUnicode(hWnd, (int)WindowLongIndexFlags.GWL_STYLE).ToInt64() & (int)style) != 0;
        }

        #endregion
    }
}
