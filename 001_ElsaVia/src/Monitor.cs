/*
 * Takes a snapshot of one display's information from GetMonitorInfo when the object is built: full
 * bounds, work area, primary flag, and a name taken from the last segment of the device name. The
 * values are not refreshed later. Both GetMonitor overloads use MONITOR_DEFAULTTONEAREST, so a
 * window or rectangle that is off every screen still maps to the nearest display. They return null
 * only when a zero handle comes back.
 */
using ElsaVia.API;
using System;
using System.Drawing;
using System.IO;

namespace ElsaVia
{
    class Monitor
    {
        public Rectangle MonitorRect { get; private set; }
        public Rectangle WorkArea { get; private set; }
        public IntPtr Handle { get; private set; }
        public bool IsPrimary { get; private set; }
        public string Name { get; private set; }

        public Monitor(IntPtr hMonitor)
        {
            Handle = hMonitor;
            WinAPI.MONITORINFOEX info = new WinAPI.MONITORINFOEX();
            info.Init();
            WinAPI.GetMonitorInfo(hMonitor, ref info);
            MonitorRect = info.Monitor.ToRectangle();
            WorkArea = info.WorkArea.ToRectangle();
            IsPrimary = ((info.Flags & WinAPI.MonitorInfofFlags.Primary) != 0);
            Name = Path.GetFileName(info.DeviceName);
        }

        public static Monitor GetMonitor(IntPtr windowHandle)
        {
            // A window that spans two displays maps to the one it overlaps most.
            IntPtr hMonitor = WinAPI.MonitorFromWindow(windowHandle, WinAPI.MonitorOptions.MONITOR_DEFAULTTONEAREST);
            if (hMonitor != IntPtr.Zero) return new Monitor(hMonitor);
            return null;
        }

        public static Monitor GetMonitor(Rectangle windowRect)
        {
            var rect = windowRect.ToRECT();
            IntPtr hMonitor = WinAPI.MonitorFromRect(ref rect, WinAPI.MonitorOptions.MONITOR_DEFAULTTONEAREST);
            if (hMonitor != IntPtr.Zero) return new Monitor(hMonitor);
            return null;
        }

    }
}
