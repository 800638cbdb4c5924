// Stands in for the part of Windows (user32) that reaches the program's own windows, which under mono are
// Mono's windows: it gives libwin32stub.so the functions that deliver posted and sent messages to them, read
// their position, size, visibility, enabled state, owner, class name (the ClassName of their CreateParams) and
// text, list them for EnumWindows, and call a thread's GetMessage hooks for the messages Mono's loop takes.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace Win32Stub
{
    public static class Win32Host
    {
        const string Lib = "libwin32stub.so";

        const int F_DELIVER = 0, F_POST = 1, F_QUERY = 2, F_RECT = 3, F_TEXT = 4, F_SETPOS = 5, F_MEASURE = 6;
        const int Q_ISWINDOW = 1, Q_VISIBLE = 2, Q_ENABLED = 3, Q_OWNER = 4, Q_PARENT = 5, Q_STYLE = 6, Q_EXSTYLE = 7,
            Q_THREAD = 8, Q_ACTIVE = 9, Q_SETACTIVE = 10, Q_ENABLE = 11, Q_SETOWNER = 12, Q_NEXTCHILD = 13,
            Q_GETDC = 14, Q_RELEASEDC = 15, Q_DESTROY = 16, Q_LCID = 17;

        const int WH_GETMESSAGE = 3, HC_ACTION = 0, PM_REMOVE = 1;
        const uint WM_WINDOWPOSCHANGING = 0x46;
        const int SWP_NOSIZE = 0x1, SWP_NOMOVE = 0x2, SWP_NOACTIVATE = 0x10, SWP_SHOWWINDOW = 0x40, SWP_HIDEWINDOW = 0x80;
        const int WS_MAXIMIZE = 0x01000000, WS_DISABLED = 0x08000000, WS_VISIBLE = 0x10000000;

        delegate IntPtr DeliverProc(IntPtr hwnd, uint msg, IntPtr wParam, IntPtr lParam);
        delegate int PostProc(IntPtr hwnd, uint msg, IntPtr wParam, IntPtr lParam);
        delegate IntPtr QueryProc(IntPtr hwnd, int what, IntPtr arg);
        delegate int RectProc(IntPtr hwnd, int client, IntPtr rect);
        delegate int TextProc(IntPtr hwnd, int what, IntPtr buffer, int max);
        delegate int MeasureProc(IntPtr hdc, IntPtr text, int count, IntPtr size);
        delegate int SetPosProc(IntPtr hwnd, IntPtr after, int x, int y, int cx, int cy, int flags);

        [DllImport(Lib)] static extern void w32s_register(int slot, IntPtr fn);
        [DllImport(Lib)] static extern void w32s_set_screen(int l, int t, int r, int b, int wl, int wt, int wr, int wb);
        [DllImport(Lib)] static extern int w32s_call_hooks(int type, uint thread, int code, IntPtr wParam, IntPtr lParam);
        [DllImport(Lib)] static extern uint GetCurrentThreadId();
        [DllImport(Lib)] static extern IntPtr SendMessageW(IntPtr hwnd, uint msg, IntPtr wParam, IntPtr lParam);

        [StructLayout(LayoutKind.Sequential)]
        struct MSG
        {
            public IntPtr hwnd;
            public uint message;
            public IntPtr wParam;
            public IntPtr lParam;
            public uint time;
            public int x;
            public int y;
        }

        [StructLayout(LayoutKind.Sequential)]
        struct WINDOWPOS
        {
            public IntPtr hwnd;
            public IntPtr hwndInsertAfter;
            public int x;
            public int y;
            public int cx;
            public int cy;
            public int flags;
        }

        static readonly object lockObject = new object();
        static bool installed;
        static readonly List<Delegate> keep = new List<Delegate>();

        static Type xplatUI, hwndType, msgType;
        static MethodInfo destroyWindow, sendMessage, postMessage, enableWindow, setOwner, getActive, activate, setWindowPos, getText, objectFromHandle;
        static FieldInfo windowsField, visibleField, enabledField, parentField, ownerField, queueField, zombieField,
            xField, yField, widthField, heightField, styleField, exStyleField;
        static PropertyInfo handleProperty, queueThread, createParams;

        static readonly ConcurrentDictionary<int, uint> nativeThreads = new ConcurrentDictionary<int, uint>();
        static readonly ConcurrentDictionary<IntPtr, Graphics> dcs = new ConcurrentDictionary<IntPtr, Graphics>();

        [ThreadStatic] static ThreadCarrier carrier;

        /// <summary>
        /// Connects libwin32stub.so to Mono's windows and starts calling GetMessage hooks; later calls do nothing.
        /// </summary>
        public static void Install()
        {
            lock (lockObject)
            {
                NoteThread();
                if (installed) return;

                Assembly swf = typeof(Control).Assembly;
                xplatUI = swf.GetType("System.Windows.Forms.XplatUI", true);
                hwndType = swf.GetType("System.Windows.Forms.Hwnd", true);
                msgType = swf.GetType("System.Windows.Forms.Msg", true);
                BindingFlags st = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
                BindingFlags inst = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
                sendMessage = xplatUI.GetMethod("SendMessage", st, null, new[] { typeof(IntPtr), msgType, typeof(IntPtr), typeof(IntPtr) }, null);
                postMessage = xplatUI.GetMethod("PostMessage", st, null, new[] { typeof(IntPtr), msgType, typeof(IntPtr), typeof(IntPtr) }, null);
                enableWindow = xplatUI.GetMethod("EnableWindow", st);
                destroyWindow = xplatUI.GetMethod("DestroyWindow", st);
                setOwner = xplatUI.GetMethod("SetOwner", st);
                getActive = xplatUI.GetMethod("GetActive", st);
                activate = xplatUI.GetMethod("Activate", st);
                setWindowPos = xplatUI.GetMethod("SetWindowPos", st, null, new[] { typeof(IntPtr), typeof(int), typeof(int), typeof(int), typeof(int) }, null);
                getText = xplatUI.GetMethod("GetText", st);
                objectFromHandle = hwndType.GetMethod("ObjectFromHandle", st);
                windowsField = hwndType.GetField("windows", st);
                visibleField = hwndType.GetField("visible", inst);
                enabledField = hwndType.GetField("enabled", inst);
                parentField = hwndType.GetField("parent", inst);
                ownerField = hwndType.GetField("owner", inst);
                queueField = hwndType.GetField("queue", inst);
                zombieField = hwndType.GetField("zombie", inst);
                xField = hwndType.GetField("x", inst);
                yField = hwndType.GetField("y", inst);
                widthField = hwndType.GetField("width", inst);
                heightField = hwndType.GetField("height", inst);
                styleField = hwndType.GetField("initial_style", inst);
                exStyleField = hwndType.GetField("initial_ex_style", inst);
                handleProperty = hwndType.GetProperty("Handle", inst);
                queueThread = queueField.FieldType.GetProperty("Thread", inst);
                createParams = typeof(Control).GetProperty("CreateParams", inst);

                Register(F_DELIVER, new DeliverProc(Deliver));
                Register(F_POST, new PostProc(Post));
                Register(F_QUERY, new QueryProc(Query));
                Register(F_RECT, new RectProc(GetRect));
                Register(F_TEXT, new TextProc(GetText));
                Register(F_SETPOS, new SetPosProc(SetPos));
                Register(F_MEASURE, new MeasureProc(Measure));

                Rectangle bounds = Screen.PrimaryScreen.Bounds;
                Rectangle work = Screen.PrimaryScreen.WorkingArea;
                w32s_set_screen(bounds.Left, bounds.Top, bounds.Right, bounds.Bottom, work.Left, work.Top, work.Right, work.Bottom);

                Application.AddMessageFilter(new HookFilter());
                installed = true;
            }
        }

        static void Register(int slot, Delegate fn)
        {
            keep.Add(fn);
            w32s_register(slot, Marshal.GetFunctionPointerForDelegate(fn));
        }

        static void NoteThread()
        {
            nativeThreads[Thread.CurrentThread.ManagedThreadId] = GetCurrentThreadId();
        }

        #region Mono's windows

        static object HwndOf(IntPtr handle)
        {
            if (handle == IntPtr.Zero) return null;
            object hwnd = objectFromHandle.Invoke(null, new object[] { handle });
            if (hwnd == null || (bool)zombieField.GetValue(hwnd)) return null;
            return hwnd;
        }

        static IntPtr HandleOf(object hwnd)
        {
            return hwnd == null ? IntPtr.Zero : (IntPtr)handleProperty.GetValue(hwnd, null);
        }

        static List<object> AllWindows()
        {
            Hashtable windows = (Hashtable)windowsField.GetValue(null);
            lock (windows)
            {
                return windows.Values.Cast<object>().Distinct()
                    .Where(h => !(bool)zombieField.GetValue(h) && HandleOf(h) != IntPtr.Zero).ToList();
            }
        }

        static uint ThreadOf(object hwnd)
        {
            object queue = queueField.GetValue(hwnd);
            Thread thread = queue == null ? null : (Thread)queueThread.GetValue(queue, null);
            if (thread == null) return 0;
            uint id;
            // A window whose thread has never called into this class has no native id noted and
            // gives 0, unlike Windows, which gives the thread of every window.
            return nativeThreads.TryGetValue(thread.ManagedThreadId, out id) ? id : 0;
        }

        /// <summary>
        /// The Control whose window this is, or null: Mono's Control.FromHandle throws for a NativeWindow of another kind.
        /// </summary>
        static Control ControlOf(IntPtr handle)
        {
            NativeWindow window = NativeWindow.FromHandle(handle);
            return window != null && window.GetType().DeclaringType == typeof(Control) ? Control.FromHandle(handle) : null;
        }

        static CreateParams ParamsOf(Control control)
        {
            return (CreateParams)createParams.GetValue(control, null);
        }

        static int StyleOf(IntPtr handle, object hwnd, bool ex)
        {
            Control control = ControlOf(handle);
            int style = control != null ? (ex ? ParamsOf(control).ExStyle : ParamsOf(control).Style)
                : Convert.ToInt32(ex ? exStyleField.GetValue(hwnd) : styleField.GetValue(hwnd));
            if (ex) return style;
            style &= ~(WS_VISIBLE | WS_DISABLED | WS_MAXIMIZE);
            if ((bool)visibleField.GetValue(hwnd)) style |= WS_VISIBLE;
            if (!(bool)enabledField.GetValue(hwnd)) style |= WS_DISABLED;
            Form form = control as Form;
            if (form != null && form.WindowState == FormWindowState.Maximized) style |= WS_MAXIMIZE;
            return style;
        }

        static Rectangle BoundsOf(IntPtr handle, object hwnd, bool screen)
        {
            Control control = ControlOf(handle);
            if (control == null)
                return new Rectangle((int)xField.GetValue(hwnd), (int)yField.GetValue(hwnd), (int)widthField.GetValue(hwnd), (int)heightField.GetValue(hwnd));
            if (!screen || control.Parent == null) return control.Bounds;
            return control.Parent.RectangleToScreen(control.Bounds);
        }

        static void OnWindowThread(IntPtr handle, Action action)
        {
            Control control = ControlOf(handle);
            if (control != null && control.InvokeRequired) control.Invoke(action);
            else action();
        }

        static object MonoMsg(uint msg)
        {
            return Enum.ToObject(msgType, (int)msg);
        }

        #endregion

        #region Functions called by libwin32stub.so

        static IntPtr Deliver(IntPtr hwnd, uint msg, IntPtr wParam, IntPtr lParam)
        {
            try
            {
                NoteThread();
                if (HwndOf(hwnd) == null) return IntPtr.Zero;
                return (IntPtr)sendMessage.Invoke(null, new object[] { hwnd, MonoMsg(msg), wParam, lParam });
            }
            catch (Exception e)
            {
                Report(e);
                return IntPtr.Zero;
            }
        }

        static int Post(IntPtr hwnd, uint msg, IntPtr wParam, IntPtr lParam)
        {
            try
            {
                NoteThread();
                if (hwnd == IntPtr.Zero)
                {
                    if (carrier == null) carrier = new ThreadCarrier();
                    return carrier.Post(msg, wParam, lParam) ? 1 : 0;
                }
                if (HwndOf(hwnd) == null) return 0;
                return (bool)postMessage.Invoke(null, new object[] { hwnd, MonoMsg(msg), wParam, lParam }) ? 1 : 0;
            }
            catch (Exception e)
            {
                Report(e);
                return 0;
            }
        }

        static IntPtr Query(IntPtr handle, int what, IntPtr arg)
        {
            try
            {
                NoteThread();
                object hwnd = HwndOf(handle);
                switch (what)
                {
                    case Q_ISWINDOW: return hwnd != null ? (IntPtr)1 : IntPtr.Zero;
                    case Q_ACTIVE: return (IntPtr)getActive.Invoke(null, null);
                    case Q_NEXTCHILD: return NextChild(hwnd, handle, arg);
                    case Q_GETDC: return GetDC(handle);
                    case Q_RELEASEDC: return ReleaseDC(arg);
                    case Q_LCID: return (IntPtr)System.Globalization.CultureInfo.CurrentCulture.LCID;
                }
                if (hwnd == null) return IntPtr.Zero;
                switch (what)
                {
                    case Q_VISIBLE: return (bool)visibleField.GetValue(hwnd) ? (IntPtr)1 : IntPtr.Zero;
                    case Q_ENABLED: return (bool)enabledField.GetValue(hwnd) ? (IntPtr)1 : IntPtr.Zero;
                    case Q_OWNER: return HandleOf(ownerField.GetValue(hwnd));
                    case Q_PARENT:
                        // A window with no parent gives its owner whatever its style, where
                        // Windows' GetParent gives the owner only for a top-level window with
                        // WS_POPUP.
                        object parent = parentField.GetValue(hwnd) ?? ownerField.GetValue(hwnd);
                        return HandleOf(parent);
                    case Q_STYLE: return (IntPtr)StyleOf(handle, hwnd, false);
                    case Q_EXSTYLE: return (IntPtr)StyleOf(handle, hwnd, true);
                    case Q_THREAD: return (IntPtr)ThreadOf(hwnd);
                    case Q_SETACTIVE:
                        IntPtr previous = (IntPtr)getActive.Invoke(null, null);
                        OnWindowThread(handle, () => activate.Invoke(null, new object[] { handle }));
                        return previous;
                    case Q_ENABLE:
                        bool wasDisabled = !(bool)enabledField.GetValue(hwnd);
                        bool enable = arg != IntPtr.Zero;
                        OnWindowThread(handle, () =>
                        {
                            Control control = ControlOf(handle);
                            if (control is Form) enableWindow.Invoke(null, new object[] { handle, enable });
                            else if (control != null) control.Enabled = enable;
                            else enableWindow.Invoke(null, new object[] { handle, enable });
                        });
                        return wasDisabled ? (IntPtr)1 : IntPtr.Zero;
                    case Q_DESTROY:
                        OnWindowThread(handle, () => Destroy(handle, hwnd));
                        return (IntPtr)1;
                    case Q_SETOWNER:
                        IntPtr old = HandleOf(ownerField.GetValue(hwnd));
                        OnWindowThread(handle, () => SetOwner(handle, hwnd, arg));
                        return old;
                }
                return IntPtr.Zero;
            }
            catch (Exception e)
            {
                Report(e);
                return IntPtr.Zero;
            }
        }

        /// <summary>
        /// Mono destroys a plain NativeWindow's window only once the NativeWindow has let go of it, and marks it dead
        /// only when X reports it destroyed (a Control's at once): it is marked here, as IsWindow must tell at once.
        /// </summary>
        static void Destroy(IntPtr handle, object hwnd)
        {
            NativeWindow window = NativeWindow.FromHandle(handle);
            if (window != null && ControlOf(handle) == null) window.ReleaseHandle();
            destroyWindow.Invoke(null, new object[] { handle });
            zombieField.SetValue(hwnd, true);
        }

        static void SetOwner(IntPtr handle, object hwnd, IntPtr owner)
        {
            object ownerHwnd = HwndOf(owner);
            Form form = ControlOf(handle) as Form;
            Form ownerForm = ControlOf(owner) as Form;
            // a Form owned by a Form is owned the way Mono's own Owner property does it
            if (form != null && ownerForm != null) form.Owner = ownerForm;
            else if (form != null && owner == IntPtr.Zero && form.Owner != null) form.Owner = null;
            else setOwner.Invoke(null, new object[] { handle, owner });
            ownerField.SetValue(hwnd, ownerHwnd);
        }

        /// <summary>
        /// The window after 'after' among the children of a window, or among the top-level windows when there is
        /// none: the active window first, then in the order they were made.
        /// </summary>
        static IntPtr NextChild(object parent, IntPtr parentHandle, IntPtr after)
        {
            if (parentHandle != IntPtr.Zero && parent == null) return IntPtr.Zero;
            IntPtr active = (IntPtr)getActive.Invoke(null, null);
            // This order is not Windows' Z order: after the active window the rest follow by
            // handle value, so raising a window without activating it does not move it up the
            // list.
            List<IntPtr> list = AllWindows().Where(h => parentField.GetValue(h) == parent).Select(HandleOf)
                .OrderBy(h => h == active ? 0 : 1).ThenBy(h => h.ToInt64()).ToList();
            int index = after == IntPtr.Zero ? 0 : list.IndexOf(after) + 1;
            if (after != IntPtr.Zero && index == 0) return IntPtr.Zero;
            return index < list.Count ? list[index] : IntPtr.Zero;
        }

        static IntPtr GetDC(IntPtr handle)
        {
            Graphics g = Graphics.FromHwnd(handle);
            IntPtr hdc = g.GetHdc();
            dcs[hdc] = g;
            return hdc;
        }

        static IntPtr ReleaseDC(IntPtr hdc)
        {
            Graphics g;
            if (!dcs.TryRemove(hdc, out g)) return IntPtr.Zero;
            g.ReleaseHdc(hdc);
            g.Dispose();
            return (IntPtr)1;
        }

        static int GetRect(IntPtr handle, int client, IntPtr rect)
        {
            try
            {
                object hwnd = HwndOf(handle);
                if (hwnd == null) return 0;
                Rectangle r = BoundsOf(handle, hwnd, true);
                Control control = ControlOf(handle);
                // With client set, a window that is not a Control's still gives its whole bounds,
                // unlike Windows, which keeps a separate client rectangle for every window.
                if (client != 0 && control != null)
                    r = control.RectangleToScreen(control.ClientRectangle);
                Marshal.WriteInt32(rect, 0, r.Left);
                Marshal.WriteInt32(rect, 4, r.Top);
                Marshal.WriteInt32(rect, 8, r.Right);
                Marshal.WriteInt32(rect, 12, r.Bottom);
                return 1;
            }
            catch (Exception e)
            {
                Report(e);
                return 0;
            }
        }

        static int GetText(IntPtr handle, int what, IntPtr buffer, int max)
        {
            try
            {
                object hwnd = HwndOf(handle);
                if (hwnd == null) return 0;
                Control control = ControlOf(handle);
                string text;
                // A window that is not a Control's gets an empty class name here, unlike Windows,
                // where every window has a class name.
                if (what == 0)
                    text = control != null ? ParamsOf(control).ClassName : null;
                else if (control != null)
                    text = control.Text;
                else
                {
                    object[] args = { handle, null };
                    getText.Invoke(null, args);
                    text = (string)args[1];
                }
                text = text ?? string.Empty;
                if (buffer == IntPtr.Zero || max <= 0) return text.Length;
                int count = Math.Min(text.Length, max - 1);
                char[] chars = text.ToCharArray(0, count);
                Marshal.Copy(chars, 0, buffer, count);
                Marshal.WriteInt16(buffer, count * 2, 0);
                return count;
            }
            catch (Exception e)
            {
                Report(e);
                return 0;
            }
        }

        /// <summary>
        /// As Windows does: the window gets WM_WINDOWPOSCHANGING first (through the hooks) and may change the
        /// position, then Mono moves, sizes, shows or hides it.
        /// </summary>
        static int SetPos(IntPtr handle, IntPtr after, int x, int y, int cx, int cy, int flags)
        {
            try
            {
                object hwnd = HwndOf(handle);
                if (hwnd == null) return 0;
                Rectangle r = BoundsOf(handle, hwnd, false);
                // The after handle reaches the window only inside WINDOWPOS and is never applied,
                // so the Z order does not change, unlike SetWindowPos without SWP_NOZORDER; nor is
                // WM_WINDOWPOSCHANGED sent afterwards, as Windows does.
                WINDOWPOS pos = new WINDOWPOS { hwnd = handle, hwndInsertAfter = after, x = x, y = y, cx = cx, cy = cy, flags = flags };
                if ((flags & SWP_NOMOVE) != 0) { pos.x = r.X; pos.y = r.Y; }
                if ((flags & SWP_NOSIZE) != 0) { pos.cx = r.Width; pos.cy = r.Height; }
                IntPtr lParam = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WINDOWPOS)));
                try
                {
                    Marshal.StructureToPtr(pos, lParam, false);
                    SendMessageW(handle, WM_WINDOWPOSCHANGING, IntPtr.Zero, lParam);
                    pos = (WINDOWPOS)Marshal.PtrToStructure(lParam, typeof(WINDOWPOS));
                }
                finally
                {
                    Marshal.FreeHGlobal(lParam);
                }
                OnWindowThread(handle, () =>
                {
                    Control control = ControlOf(handle);
                    bool move = (pos.flags & SWP_NOMOVE) == 0, size = (pos.flags & SWP_NOSIZE) == 0;
                    if (move || size)
                    {
                        Rectangle b = new Rectangle(move ? pos.x : r.X, move ? pos.y : r.Y, size ? pos.cx : r.Width, size ? pos.cy : r.Height);
                        if (control != null) control.Bounds = b;
                        else setWindowPos.Invoke(null, new object[] { handle, b.X, b.Y, b.Width, b.Height });
                    }
                    if ((pos.flags & (SWP_SHOWWINDOW | SWP_HIDEWINDOW)) != 0)
                    {
                        bool show = (pos.flags & SWP_SHOWWINDOW) != 0;
                        if (control != null) control.Visible = show;
                        else xplatUI.GetMethod("SetVisible", BindingFlags.Static | BindingFlags.NonPublic)
                            .Invoke(null, new object[] { handle, show, (pos.flags & SWP_NOACTIVATE) == 0 });
                    }
                });
                return 1;
            }
            catch (Exception e)
            {
                Report(e);
                return 0;
            }
        }

        static int Measure(IntPtr hdc, IntPtr text, int count, IntPtr size)
        {
            try
            {
                // The device context is ignored and the extent is measured in Control.DefaultFont,
                // unlike GetTextExtentPoint32, which uses the font selected into the context; the
                // text is read as ANSI up to its first null, so count can only shorten it.
                string s = Marshal.PtrToStringAnsi(text);
                if (count < s.Length) s = s.Substring(0, count);
                Size extent = TextRenderer.MeasureText(s, Control.DefaultFont, Size.Empty, TextFormatFlags.NoPadding);
                Marshal.WriteInt32(size, 0, extent.Width);
                Marshal.WriteInt32(size, 4, extent.Height);
                return 1;
            }
            catch (Exception e)
            {
                Report(e);
                return 0;
            }
        }

        static void Report(Exception e)
        {
            Console.Error.WriteLine("win32stub: " + e);
        }

        #endregion

        #region Hooks

        /// <summary>
        /// Calls the thread's GetMessage hooks for each message Mono's loop takes from the queue; a thread message
        /// (posted with no window) arrives through the thread's carrier window and ends here.
        /// </summary>
        class HookFilter : IMessageFilter
        {
            public bool PreFilterMessage(ref Message m)
            {
                NoteThread();
                ThreadCarrier own = carrier;
                bool threadMessage = own != null && m.HWnd == own.Handle;
                MSG msg = new MSG { hwnd = m.HWnd, message = (uint)m.Msg, wParam = m.WParam, lParam = m.LParam, time = (uint)Environment.TickCount };
                if (threadMessage)
                {
                    Tuple<uint, IntPtr, IntPtr> posted;
                    if (!own.Queue.TryDequeue(out posted)) return true;
                    msg = new MSG { hwnd = IntPtr.Zero, message = posted.Item1, wParam = posted.Item2, lParam = posted.Item3, time = msg.time };
                }
                Point pt = Control.MousePosition;
                msg.x = pt.X;
                msg.y = pt.Y;
                IntPtr lParam = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(MSG)));
                try
                {
                    Marshal.StructureToPtr(msg, lParam, false);
                    w32s_call_hooks(WH_GETMESSAGE, 0, HC_ACTION, (IntPtr)PM_REMOVE, lParam);
                    msg = (MSG)Marshal.PtrToStructure(lParam, typeof(MSG));
                }
                finally
                {
                    Marshal.FreeHGlobal(lParam);
                }
                // A thread message goes to the hooks and is then swallowed, unlike Windows, where
                // GetMessage also returns it to the loop; for any other message only message,
                // wParam and lParam are taken back from the hooks, so a hook's change of window,
                // time or point is lost.
                if (threadMessage) return true;
                m.Msg = (int)msg.message;
                m.WParam = msg.wParam;
                m.LParam = msg.lParam;
                return false;
            }
        }

        /// <summary>
        /// Hidden window of a thread whose queue carries that thread's window-less posted messages.
        /// </summary>
        class ThreadCarrier : NativeWindow
        {
            const int WM_APP = 0x8000;
            internal readonly ConcurrentQueue<Tuple<uint, IntPtr, IntPtr>> Queue = new ConcurrentQueue<Tuple<uint, IntPtr, IntPtr>>();

            internal ThreadCarrier()
            {
                CreateHandle(new CreateParams { Caption = string.Empty });
            }

            internal bool Post(uint msg, IntPtr wParam, IntPtr lParam)
            {
                Queue.Enqueue(Tuple.Create(msg, wParam, lParam));
                return (bool)postMessage.Invoke(null, new object[] { Handle, MonoMsg(WM_APP), IntPtr.Zero, IntPtr.Zero });
            }
        }

        #endregion
    }
}
