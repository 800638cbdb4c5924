/*
 * Keeps a single static manager that tracks floating forms and the visible host windows of class
 * XLMAIN, follows which host is active, and controls where those hosts maximize. A GetMessage
 * hook, a CallWndProc hook and a window subclass feed it window messages. Posted service commands
 * defer work to the GetMessage hook. Sent service commands to a hidden receiver window carry
 * marshalled structures, which the CallWndProc hook fills in before SendMessage returns. Region
 * queries such as the maximize rectangle make that round trip and then reach the regions object.
 * The manager can also be registered in the Running Object Table and created inside a separate
 * application domain.
 */
namespace ElsaVia
{
// System
using Microsoft.Win32;
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Collections.Generic;
using System.Threading;
using System.ComponentModel;
using System.Security;
using System.Security.Policy;
// Windows
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.IO;
using System.Security.Permissions;
using System.Runtime.Remoting.Lifetime;
// API
using ElsaVia.API;
using System.Linq;

    /// <summary>
    /// Component subclass that also acts as a remoting lease sponsor, renewing its own lease for as
    /// long as it is not disposed.
    /// </summary>
    [ComVisibleAttribute(false), ToolboxItem(false)]
    public class FormsManager : Component, ISponsor
    {
        // Window messages
        private const int WM_SIZE = 0x0005;
        private const int WM_ACTIVATE = 0x0006;
        private const int WM_ACTIVATEAPP = 0x001C;
        private const int WM_MOUSEACTIVATE = 0x0021;
        private const int WM_GETMINMAXINFO = 0x0024;
        private const int WM_WINDOWPOSCHANGING = 0x0046;
        private const int WM_DISPLAYCHANGE = 0x007E;
        private const int WM_NCACTIVATE = 0x0086;
        private const int WM_PARENTNOTIFY = 0x0210;
        private const int WM_LBUTTONDOWN = 0x0201;
        private const int SIZE_MAXIMIZED = 2;
        private const int PM_REMOVE = 1;

        /// <summary>
        /// Lease extension that Renewal returns while the object is not disposed.
        /// </summary>
        private int lifeTimeSeconds = 300;
        private static string monikerName = "ipc://FormsManagerRemoteClass";

        private bool disposed = false;
        /// <summary>
        /// Cached object returned by GetInstance; DisposeStatic and Dispose reset it to null so
        /// that the next call builds a fresh manager.
        /// </summary>
        private static FormsManager instance = null;
        /// <summary>
        /// Cookie returned by the Running Object Table. Zero means not registered, and Register and
        /// Unregister both test for it.
        /// </summary>
        private int objectId = 0;
        /// <summary>
        /// Net number of Register calls minus Unregister calls; reaching zero in Unregister revokes
        /// the table entry and disposes the object.
        /// </summary>
        private int counter = 0;
        /// <summary>
        /// Forms whose owner window follows the active host, filled by RegisterForm and emptied by
        /// UnRegisterForm.
        /// </summary>
        private List<FloatingForm> floatingForms;
        private CustomHook messageHook;
        private CustomHook wndProcHook;
        private CustomSubclass subclass;
        private OBDELIXRegions regions;
        private OfficeHostVersion hostVersion = OfficeHostVersion.v2013;
        private OfficeTheme themeIndex = OfficeTheme.White;

        private OfficePainter painter;
        private HostCollection hostCollection;
        /// <summary>
        /// Hidden window whose handle is the target of every synchronous service command.
        /// </summary>
        private NativeWindow receiver;

        /// <summary>
        /// Last host window accepted by the ActiveWindow setter, used to skip repeated owner
        /// changes.
        /// </summary>
        private IntPtr activeWindow = IntPtr.Zero;

        // Callbacks
        public event Action<bool, Message> GetMessageHookHandler;

        internal OBDELIXRegions Regions { get { return this.regions; } }
        internal void RecreateRegions() { this.regions = new OBDELIXRegions(); }
        public OfficeTheme ThemeIndex
        {
            get { return this.themeIndex; }
            set
            {
                if (this.themeIndex != value)
                    this.themeIndex = value;
            }
        }
        public OfficeHostVersion HostVersion
        {
            get { return this.hostVersion; }
            set
            {
                if (this.hostVersion != value)
                    this.hostVersion = value;
            }
        }
        internal OfficePainter Painter
        {
            get
            {
                // Created on first access and initialized with the current host version and theme.
                if (this.painter == null)
                {
                    this.painter = new OfficePainter();
                    this.painter.Initialize(this.HostVersion, this.ThemeIndex);
                }
                return this.painter;
            }
        }
        internal IntPtr ActiveWindow
        {
            get { return this.activeWindow; }
            set
            {
                if (this.activeWindow != value)
                {
                    // A zero handle, or any window not of class XLMAIN, is replaced by the first
                    // visible host window of this process. Activating a floating form or another
                    // unrelated window therefore still leaves the forms owned by a host. For
                    // example, a deactivation whose lParam is zero falls back to the first host.
                    IntPtr window = value;
                    if ((window == IntPtr.Zero) || (WinAPI.GetWindowClassName(window) != "XLMAIN"))
                    { window = hostCollection.FindFirstHostWindow(); }
                    // The second test is needed because the replacement may equal the current
                    // host, and then nothing changes. Owners are set before UpdateShadow runs,
                    // because UpdateShadow only touches forms already owned by that host.
                    if ((window != IntPtr.Zero) && (window != activeWindow))
                    {
                        SetOwner(window);
                        activeWindow = window;
                        UpdateShadow(this.activeWindow, false);
                    }
                }
            }
        }
        // Instantiates or gets the existing instance
        public static FormsManager GetInstance()
        {
            // The first call builds the instance and runs Initialize, which installs the hooks and
            // creates the receiver window. Later calls return the cached object until
            // DisposeStatic or Dispose clears it.
            if (instance == null)
            {
                instance = new FormsManager();
                instance.Initialize();
            }
            return instance;
        }
        // Disposes the instance; the next GetInstance creates a new one
        public static void DisposeStatic()
        {
            if (instance != null)
            {
                instance.Dispose();
                instance = null;
            }
        }
        // Destructs the object
        protected override void Dispose(bool disposing)
        {
            // The disposed flag turns a second call, such as from the finalizer after an explicit
            // Dispose, into a pass through to the base call. Each handler is detached before its
            // hook or subclass is disposed, so those objects no longer call back into this
            // manager.
            if (!this.disposed)
            {
                messageHook.OnCallback -= new CustomHookHandler(OnMessageHookCallback);
                messageHook.Dispose();
                messageHook = null;
                wndProcHook.OnCallback -= new CustomHookHandler(this.OnWndProcHookCallback);
                wndProcHook.Dispose();
                wndProcHook = null;
                subclass.OnCallWndProc -= new WinAPI.CustomWndProc(OnSubclassCallWndProc);
                subclass.Dispose();
                subclass = null;
                WinAPI.DestroyWindow(receiver.Handle);
                receiver = null;
                if (painter != null)
                {
                    painter.Dispose();
                    painter = null;
                }
                this.disposed = true;
                // The next GetInstance creates a new manager instead of returning this one.
                if (instance == this)
                    instance = null;
            }
            base.Dispose(disposing);
        }
        ~FormsManager()
        {
            // The finalizer runs the same teardown as an explicit Dispose.
            this.Dispose(true);
        }
        // Initializes ElsaVia library
        private void Initialize()
        {
            // Each part is created only when absent, so a repeated call keeps the existing hooks,
            // lists and window. The HostCollection constructor seeds itself with the host windows
            // that are visible now.
            if (floatingForms == null)
                floatingForms = new List<FloatingForm>();
            if (hostCollection == null)
                hostCollection = new HostCollection();
            if (messageHook == null)
            {
                // WH_GETMESSAGE sees messages as they are retrieved from the queue, which is where
                // posted service commands are picked up and carried out.
                messageHook = new CustomHook(Integers.WH_GETMESSAGE);
                messageHook.OnCallback += new CustomHookHandler(this.OnMessageHookCallback);
            }
            if (wndProcHook == null)
            {
                // A CallWndProc hook sees sent messages before the target processes them, still
                // inside SendMessage. The synchronous service commands are answered here.
                wndProcHook = new CustomHook(Integers.WH_CALLWNDPROC);
                wndProcHook.OnCallback += new CustomHookHandler(OnWndProcHookCallback);
            }
            if (subclass == null)
            {
                // The subclass starts without a window. The CallWndProc hook attaches it to a host
                // when it sees WM_GETMINMAXINFO, and the after-processing callback detaches it
                // again.
                subclass = new CustomSubclass();
                subclass.OnCallWndProc += new WinAPI.CustomWndProc(OnSubclassCallWndProc);
                subclass.OnCallRetWndProc += new WinAPI.CustomWndProc(OnSubclassRetWndProc);
            }
            if (this.regions == null)
                this.regions = new OBDELIXRegions();
            if (receiver == null)
            {
                // Hidden window that exists only as a target for service commands. Its own window
                // procedure ignores them, and the CallWndProc hook fills in the reply.
                receiver = new NativeWindow();
                CreateParams cp = new CreateParams();
                // Style 0 leaves the window hidden. Only its handle is used, as the destination of
                // sent commands.
                cp.Parent = WinAPI.GetDesktopWindow();
                cp.Style = 0;
                cp.Caption = "ElsaVia";
                receiver.CreateHandle(cp);
            }
            // Painter Skins
            Painter.Initialize(this.HostVersion, this.ThemeIndex);
        }
        /// <summary>
        /// Static entry point that applies version and theme to the shared instance, creating it
        /// first if needed. The setters only store the values, so the painter is initialized again
        /// here to pick them up.
        /// </summary>
        public static void Initialize(OfficeHostVersion officeVersion, OfficeTheme officeTheme)
        {
            FormsManager.GetInstance().HostVersion = officeVersion;
            FormsManager.GetInstance().ThemeIndex = officeTheme;
            FormsManager.GetInstance().Painter.Initialize(officeVersion, officeTheme);
        }
        // XL Regions
        internal ADXDockRegion GetTargetRegion(Point pt)
        {
            // Region lookups go straight to the regions object, which RecreateRegions replaces
            // when the display layout changes.
            return this.Regions.GetTargetRegion(pt);
        }
        internal ADXDockRegion GetRegion(FloatingDock dock, IntPtr hwnd)
        {
            return this.Regions.GetRegion(dock, hwnd);
        }
        internal ADXDockRegion GetRegion(FloatingDock dock, Rectangle position)
        {
            return this.Regions.GetRegion(dock, position);
        }

        internal bool CheckRegionExists(IntPtr monitorHandle, FloatingDock dock)
        {
            // Request side of a synchronous round trip. The parameters are copied into unmanaged
            // memory and sent to the receiver with the command id in wParam, then read back after
            // SendMessage returns. By then the CallWndProc hook has had the chance to set Exists.
            // If nothing answers, the result stays false.
            CheckRegionExistsParam param = new CheckRegionExistsParam();
            param.MonitorHandle = monitorHandle;
            param.Dock = dock;
            param.Exists = false;
            IntPtr lParam = Marshal.AllocHGlobal(Marshal.SizeOf(param));
            Marshal.StructureToPtr(param, lParam, false);
            ServiceMessages.msgUserCommand.SendMessage(receiver.Handle, (IntPtr)Commands.CheckRegionExists, lParam);
            param = (CheckRegionExistsParam)Marshal.PtrToStructure(lParam, typeof(CheckRegionExistsParam));
            Marshal.FreeHGlobal(lParam);
            return param.Exists;
        }
        internal void CheckRegionExists(IntPtr lParam)
        {
            // Answer side, called from the CallWndProc hook. Exists is written back only when
            // true, because the request already starts with false.
            if (lParam != IntPtr.Zero)
            {
                var param = (CheckRegionExistsParam)Marshal.PtrToStructure(lParam, typeof(CheckRegionExistsParam));
                bool exists = this.Regions.CheckRegionExists(param.MonitorHandle, param.Dock);
                if (exists)
                {
                    param.Exists = true;
                    Marshal.StructureToPtr(param, lParam, false);
                }
            }
        }

        internal void GetRegionReservedArea(IntPtr monitorHandle, ref WinAPI.RECT area)
        {
            // lParam struct
            GetReservedAreaParam param = new GetReservedAreaParam();
            // The RECT is in its own unmanaged block that param.Rect points to, so there are two
            // allocations, and both are freed after the reply has been read. The incoming area is
            // the starting value that the regions object may adjust in place.
            param.Rect = Marshal.AllocHGlobal(Marshal.SizeOf(area));
            Marshal.StructureToPtr(area, param.Rect, false);
            param.monitorHandle = monitorHandle;
            IntPtr lParam = Marshal.AllocHGlobal(Marshal.SizeOf(param));
            Marshal.StructureToPtr(param, lParam, false);
            ServiceMessages.msgUserCommand.SendMessage(receiver.Handle, (IntPtr)Commands.SendRegionReservedArea, lParam);
            param = (GetReservedAreaParam)Marshal.PtrToStructure(lParam, typeof(GetReservedAreaParam));
            area = (WinAPI.RECT)Marshal.PtrToStructure(param.Rect, typeof(WinAPI.RECT));
            Marshal.FreeHGlobal(param.Rect);
            Marshal.FreeHGlobal(lParam);
        }
        private void GetRegionReservedArea(IntPtr lParam)
        {
            if (lParam != IntPtr.Zero)
            {
                var param = (GetReservedAreaParam)Marshal.PtrToStructure(lParam, typeof(GetReservedAreaParam));
                var rect = (WinAPI.RECT)Marshal.PtrToStructure(param.Rect, typeof(WinAPI.RECT));
                // The regions object adjusts rect in place. The RECT block is then updated, and
                // the outer structure is written back as well.
                this.Regions.GetRegionReservedArea(param.monitorHandle, ref rect);
                Marshal.StructureToPtr(rect, param.Rect, false);
                Marshal.StructureToPtr(param, lParam, false);
            }
        }
        internal void GetHostMaximizeRect(IntPtr windowHandle, ref WinAPI.RECT rect, bool primaryRect)
        {
            // lParam struct
            GetMaximizeRectParam param = new GetMaximizeRectParam();
            param.Rect = Marshal.AllocHGlobal(Marshal.SizeOf(rect));
            Marshal.StructureToPtr(rect, param.Rect, false);
            // processed starts false and the handler sets it to true after answering. The caller's
            // incoming rectangle is copied, but the handler computes its answer from an empty
            // RECT.
            param.processed = false;
            param.reserved = IntPtr.Zero;
            param.windowHandle = windowHandle;
            param.primaryRect = primaryRect;
            IntPtr lParam = Marshal.AllocHGlobal(Marshal.SizeOf(param));
            Marshal.StructureToPtr(param, lParam, false);
            ServiceMessages.msgUserCommand.SendMessage(receiver.Handle, (IntPtr)Commands.SendMaxRect, lParam);
            param = (GetMaximizeRectParam)Marshal.PtrToStructure(lParam, typeof(GetMaximizeRectParam));
            rect = (WinAPI.RECT)Marshal.PtrToStructure(param.Rect, typeof(WinAPI.RECT));
            Marshal.FreeHGlobal(param.Rect);
            Marshal.FreeHGlobal(lParam);
        }
        private void GetHostMaximizeRect(IntPtr lParam)
        {
            if (lParam != IntPtr.Zero)
            {
                var param = (GetMaximizeRectParam)Marshal.PtrToStructure(lParam, typeof(GetMaximizeRectParam));
                // Only an unprocessed request is answered. Once processed is true, the stored
                // rectangle is kept as it is.
                if (!param.processed)
                {
                    WinAPI.RECT rect = new WinAPI.RECT();
                    this.Regions.GetMaximizeRect(param.windowHandle, ref rect, param.primaryRect);
                    Marshal.StructureToPtr(rect, param.Rect, false);
                    param.processed = true;
                    Marshal.StructureToPtr(param, lParam, false);
                }
            }
        }
        
        // Host Helpers
        internal void UpdateShadow(IntPtr hostHandle, bool async)
        {
            // In async mode the command is posted with a zero window handle, and the GetMessage
            // hook later calls this method with async false. In sync mode, a form owned by the
            // host has a shadow only while that host is not maximized.
            if (async)
            {
                ServiceMessages.msgUserCommand.PostMessage(IntPtr.Zero, (IntPtr)Commands.PostUpdateShadow, hostHandle);
            }
            else
            {
                foreach (FloatingForm form in floatingForms)
                    if (form.OwnerHandle == hostHandle)
                        form.HasShadow = !WinAPI.CheckStyle(hostHandle, WinAPI.WindowStyles.WS_MAXIMIZE);
            }
        }
        internal void UpdateHostPosition(ADXDockRegion dockRegion, bool async)
        {
            // The monitor comes from the default monitor of the region's parent. A null region,
            // parent or monitor ends the call without any change.
            Monitor monitor = null;
            if ((dockRegion != null) && (dockRegion.Parent != null))
                monitor = dockRegion.Parent.DefaultMonitor;
            if (monitor == null)
                return;
            if (async)
            {
                ServiceMessages.msgUserCommand.PostMessage(IntPtr.Zero, (IntPtr)Commands.PostUpdateHostPosition, monitor.Handle);
            }
            else
                hostCollection.UpdateHostPosition(monitor.Handle, this.Regions);
        }
        internal void UpdateHostPosition(IntPtr hostHandle, bool async)
        {
            // Same as the overload above, except that the monitor is the one holding the given
            // window. A null monitor does nothing.
            Monitor monitor = Monitor.GetMonitor(hostHandle);
            if (monitor != null)
            {
                if (async)
                {
                    ServiceMessages.msgUserCommand.PostMessage(IntPtr.Zero, (IntPtr)Commands.PostUpdateHostPosition, monitor.Handle);
                }
                else
                    hostCollection.UpdateHostPosition(monitor.Handle, this.Regions);
            }
        }
        internal bool SetOwner(IntPtr hwndOwner)
        {
            // Every registered form takes the given owner, and the result is always true.
            bool ok = true;
            foreach (FloatingForm form in floatingForms)
                form.OwnerHandle = hwndOwner;
            return ok;
        }
        internal bool ResetOwner(FloatingForm form)
        {
            // Picks the first visible host of this process. It returns false and leaves the form's
            // owner unchanged when no host is visible. The shadow update is posted and so runs
            // later.
            IntPtr owner = hostCollection.FindFirstHostWindow();
            if (owner != IntPtr.Zero)
            {
                form.OwnerHandle = owner;
                UpdateShadow(owner, true);
            }
            return (owner != IntPtr.Zero);
        }
        internal void RegisterForm(FloatingForm form)
        {
            this.floatingForms.Add(form);
        }
        internal void UnRegisterForm(FloatingForm form)
        {
            this.floatingForms.Remove(form);
        }

        // Hooks callbacks
        private Int32 OnMessageHookCallback(IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // For WH_GETMESSAGE, lParam points to the MSG being retrieved. Service commands carry
            // their command id in wParam and their argument in lParam.
            WinAPI.MSG msg = (WinAPI.MSG)Marshal.PtrToStructure(lParam, typeof(WinAPI.MSG));
            if (msg.message == ServiceMessages.msgUserCommand)
            { // service messages
                switch ((int)msg.wParam)
                {
                    case Commands.PostUpdateHostPosition: // update host position
                        this.hostCollection.UpdateHostPosition(msg.lParam, this.Regions);
                        break;
                    case Commands.PostUnLockWindowUpdate: // unlock window
                        WinAPI.LockWindowUpdate(IntPtr.Zero);
                        break;
                    case Commands.PostUpdateShadow: // update shadow
                        this.UpdateShadow(msg.lParam, false);
                        break;
                }
            }
            else if (msg.message == WM_MOUSEACTIVATE)
            {
                // For WM_MOUSEACTIVATE, wParam is the top-level window being activated, so a click
                // into a host makes it the active host.
                if (WinAPI.GetWindowClassName(msg.wParam) == "XLMAIN")
                    // activate for
                    this.ActiveWindow = msg.wParam;
            }

            // Every retrieved message is forwarded. The flag is true when wParam equals PM_REMOVE,
            // meaning the message is being removed from the queue rather than only peeked at.
            if (GetMessageHookHandler != null)
                GetMessageHookHandler(wParam == (IntPtr)PM_REMOVE, msg.ToMessage());

            return 0;
        }
        private Int32 OnWndProcHookCallback(IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // For WH_CALLWNDPROC, lParam points to a CWPSTRUCT describing a sent message before
            // its target processes it.
            WinAPI.CWPSTRUCT cwp = (WinAPI.CWPSTRUCT)Marshal.PtrToStructure(lParam, typeof(WinAPI.CWPSTRUCT));
            switch (cwp.message)
            {
                case WM_SIZE: // restored, minimized or maximized host
                    // SIZE_RESTORED is 0, SIZE_MINIMIZED is 1 and SIZE_MAXIMIZED is 2, so the
                    // higher notification values are ignored. The shadow update is posted and runs
                    // after the resize has been handled.
                    if (cwp.wParam.ToInt32() <= SIZE_MAXIMIZED)
                    {
                        if (WinAPI.GetWindowClassName(cwp.hWnd) == "XLMAIN")
                        {
                            if (WinAPI.IsWindowVisible(cwp.hWnd))
                                UpdateShadow(cwp.hWnd, true);
                        }
                    }
                    break;
                case WM_ACTIVATE:
                    // A non-zero low word of wParam means the window is being activated. On
                    // deactivation, lParam is the window gaining activation, and the setter
                    // replaces it with a host if needed.
                    if ((cwp.wParam.ToInt32() & 0xFFFF) > 0)
                        ActiveWindow = cwp.hWnd;
                    else
                        ActiveWindow = cwp.lParam;
                    break;
                case WM_ACTIVATEAPP:
                    // A non-zero wParam means this application is being activated, so the
                    // currently active window becomes the candidate.
                    if (cwp.wParam != IntPtr.Zero)
                        ActiveWindow = WinAPI.GetActiveWindow();
                    break;
                case WM_GETMINMAXINFO: // catch subclass handle
                    // The probe is answered with ResultOK only by the after-processing callback of
                    // a subclass already attached to this window. Any other reply causes the
                    // subclass to be attached, so that it can rewrite the maximize data that the
                    // host returns.
                    if ((WinAPI.GetWindowClassName(cwp.hWnd) == "XLMAIN") && (subclass != null)
                        && (ServiceMessages.msgUserCommand.SendMessage(cwp.hWnd, (IntPtr)Commands.CheckIsSubclass, IntPtr.Zero) != ServiceMessages.ResultOK))
                        subclass.Handle = cwp.hWnd;
                    break;
                case WM_DISPLAYCHANGE: // recreate regions
                    // Monitors may have been added, removed or resized, so the regions are rebuilt
                    // from scratch.
                    RecreateRegions();
                    break;
                case WM_WINDOWPOSCHANGING: // catch showwindow, ownerwindow add/remove from collection
                    var info = (WinAPI.WINDOWPOS)Marshal.PtrToStructure(cwp.lParam, typeof(WinAPI.WINDOWPOS));
                    // Only show and hide transitions of host windows are handled, and every other
                    // position change breaks out early.
                    bool shown = ((info.flags & (int)WinAPI.WindowPosition.SWP_SHOWWINDOW) > 0);
                    bool hidden = ((info.flags & (int)WinAPI.WindowPosition.SWP_HIDEWINDOW) > 0);
                    if (!(hidden | shown) || (WinAPI.GetWindowClassName(cwp.hWnd) != "XLMAIN"))
                        break;
                    // A show that also carries SWP_FRAMECHANGED is not treated as a new host.
                    // Otherwise the host is recorded and its position is updated through a posted
                    // command.
                    if (shown && ((info.flags & (int)WinAPI.WindowPosition.SWP_FRAMECHANGED) == 0))
                    {
                        hostCollection.SetHostVisible(cwp.hWnd, true);
                        UpdateHostPosition(cwp.hWnd, true);
                    }
                    if (hidden)
                    { // set zero owner
                        // Forms owned by a hidden host are left without an owner until the
                        // ActiveWindow setter or ResetOwner assigns a visible host.
                        foreach (var form in floatingForms)
                            if (form.OwnerHandle == cwp.hWnd)
                                form.OwnerHandle = IntPtr.Zero;
                        // remove from collection
                        hostCollection.SetHostVisible(cwp.hWnd, false);
                    }
                    break;
                case WM_NCACTIVATE:
                    if (((cwp.wParam.ToInt32() & 0xFFFF) > 0) && (WinAPI.GetWindowClassName(cwp.hWnd) == "XLMAIN"))
                        ActiveWindow = cwp.hWnd;
                    break;
                case WM_PARENTNOTIFY: // activate on mouse click in a child window
                    // A left click in a child window makes its parent the candidate, and the
                    // setter ignores it if that parent is not a host.
                    if (cwp.wParam.ToInt32() == WM_LBUTTONDOWN)
                        ActiveWindow = cwp.hWnd;
                    break;
            }
            if (cwp.message == ServiceMessages.msgUserCommand)
            { // service messages
                // These commands come from the request methods above. The reply is written into
                // the caller's unmanaged block while the caller is still blocked in SendMessage.
                switch ((int)cwp.wParam)
                {
                    case Commands.SendMaxRect:
                        GetHostMaximizeRect(cwp.lParam);
                        break;
                    case Commands.SendRegionReservedArea:
                        GetRegionReservedArea(cwp.lParam);
                        break;
                    case Commands.CheckRegionExists:
                        CheckRegionExists(cwp.lParam);
                        break;
                }
            }
            return 0;
        }
        private IntPtr OnSubclassCallWndProc(IntPtr hwnd, UInt32 uMsg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // Returns zero without setting handled for every message.
            return IntPtr.Zero;
        }
        private IntPtr OnSubclassRetWndProc(IntPtr hwnd, UInt32 uMsg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (uMsg == WinAPI.WM_GETMINMAXINFO)
            {
                // Always passed as true for primaryRect.
                bool primaryMonitor = true;

                WinAPI.MINMAXINFO info = (WinAPI.MINMAXINFO)Marshal.PtrToStructure(lParam, typeof(WinAPI.MINMAXINFO));
                WinAPI.RECT rect = new WinAPI.RECT();
                // Makes the same service round trip as any other caller, so the regions object
                // decides the rectangle after the host's own procedure has filled the structure.
                // For example, Left=0, Top=0, Right=1920 and Bottom=1040 give a maximize position
                // of (0,0) and a size of 1920x1040.
                GetHostMaximizeRect(hwnd, ref rect, primaryMonitor);
                info.ptMaxPosition.X = rect.Left;
                info.ptMaxPosition.Y = rect.Top;
                info.ptMaxSize.X = rect.Width();
                info.ptMaxSize.Y = rect.Height();
                Marshal.StructureToPtr(info, lParam, false);
                // The subclass handle is cleared after one adjustment. A later WM_GETMINMAXINFO
                // seen by the CallWndProc hook attaches it again.
                if (subclass != null)
                    subclass.Handle = IntPtr.Zero;
            } // service messages
            else if ((uMsg == ServiceMessages.msgUserCommand) && (wParam == (IntPtr)Commands.CheckIsSubclass))
            {
                // Setting handled and returning ResultOK answers the CallWndProc hook's probe,
                // which tells it that the subclass is already on this window.
                handled = true;
                return ServiceMessages.ResultOK;
            }
            return IntPtr.Zero;
        }

        // ISponsor implementation
        public TimeSpan Renewal(ILease lease)
        {
            // Once the object is disposed, a zero renewal lets the lease run out.
            if (!this.disposed)
                return TimeSpan.FromSeconds(lifeTimeSeconds);
            else
                return TimeSpan.Zero;
        }
        public Exception Register()
        {
            // Every call is counted, but only the first one while objectId is zero touches the
            // table. Later calls only raise the count.
            this.counter += 1;
            if (this.objectId == 0)
            {
                IMoniker moniker = null;
                IRunningObjectTable table = null;
                int hr = WinAPI.CreateItemMoniker("!", FormsManager.monikerName, out moniker);
                if (hr == 0)
                {
                    hr = WinAPI.GetRunningObjectTable(0, out table);
                    if (hr == 0)
                    {
                        // Flag 1 is ROTFLAGS_REGISTRATIONKEEPSALIVE, so the table keeps a strong
                        // reference to this object until Unregister revokes it.
                        this.objectId = table.Register(1, this, moniker);
                    }
                }
                // A failed moniker or table lookup is returned to the caller.
                if (hr != 0)
                    return Marshal.GetExceptionForHR(hr);
            }
            return null;
        }
        public void Unregister()
        {
            this.counter -= 1;
            // Revokes the table entry and disposes when the count returns to zero. It must be
            // balanced with Register calls.
            if (this.counter == 0)
            {
                IRunningObjectTable table = null;
                if ((this.objectId != 0) && (WinAPI.GetRunningObjectTable(0, out table) == 0))
                    table.Revoke(this.objectId);
                // Component.Dispose calls the overridden Dispose(true), so the hooks, the subclass
                // and the receiver window are torn down here too.
                base.Dispose();
            }
        }
        // Function to load the assembly into a new appDomain
        public static FormsManager LoadAssembly(out AppDomain newDomain)
        {
            // Builds a new domain rooted at this assembly's folder with an unrestricted permission
            // set, and creates a FormsManager there with its default constructor. The result is a
            // proxy, because Component derives from MarshalByRefObject. That object has not run
            // Initialize, since only GetInstance calls it. The resolve handler is removed in the
            // finally block, whether creation succeeds or throws.
            FormsManager proxy = null;
            AppDomain currentDomain = null;
            string appDomain = "OBDELIXExtentions";
            try
            {
                // get assembly
                Assembly assemblyRef = Assembly.GetAssembly(typeof(FormsManager));
                AppDomainSetup setup = new AppDomainSetup();
                setup.ApplicationBase = Path.GetDirectoryName(assemblyRef.Location);
                // create assembly resolve
                currentDomain = AppDomain.CurrentDomain;
                currentDomain.AssemblyResolve += new ResolveEventHandler(AssemblyResolveEventHandler);
                // full trust
                PermissionSet ps = new PermissionSet(PermissionState.Unrestricted);
                //create appdomain
                newDomain = AppDomain.CreateDomain(appDomain, null, setup, ps, null);
                if (newDomain == null)
                    throw new ApplicationException("Unable to create AppDomain for the RemoteClass Output.");
                //Load the assembly that contains our instance of MarshalByRefObject
                proxy = newDomain.CreateInstanceFromAndUnwrap(assemblyRef.Location, typeof(FormsManager).FullName) as FormsManager;
                //Make sure the class was loaded
                if (proxy == null)
                    throw new ApplicationException("Unable to create proxy for the RemoteClass class.");
            }
            finally
            { // clear resolve
                if (currentDomain != null)
                    currentDomain.AssemblyResolve -= new ResolveEventHandler(AssemblyResolveEventHandler);
            }
            return proxy;
        }
        public static Assembly AssemblyResolveEventHandler(object sender, ResolveEventArgs args)
        {
            // Every failed load in the current domain is answered with this assembly, whatever
            // name was requested.
            return typeof(FormsManager).Assembly;
        }
    }
}
