/*
 * Tracks the top-level windows of class XLMAIN that belong to the current process and are visible.
 * The collection seeds itself by enumerating windows when it is built and is kept up to date
 * through SetHostVisible as hosts are shown and hidden. It can move each maximized host on a given
 * monitor to the rectangle that the regions object computes. FindFirstHostWindow searches the live
 * windows rather than this list.
 */
namespace ElsaVia
{
using System;
using System.Collections.Generic;
using System.Linq;
using ElsaVia.API;

    /// <summary>
    /// Holds only a window handle, and the collection matches entries by that handle.
    /// </summary>
    internal class HostApplication
    {
        internal IntPtr Handle { get; private set; }
        public HostApplication(IntPtr handle)
        {
            this.Handle = handle;
        }
    }
    internal class HostCollection : List<HostApplication>
    {
        public HostCollection()
        {
            uint pID = WinAPI.GetCurrentProcessId();
            uint pwID = 0;
            // Returning true keeps EnumWindows going, so every matching window of this process is
            // added.
            WinAPI.EnumWindows((hwnd, lParam) =>
            {
                WinAPI.GetWindowThreadProcessId(hwnd, out pwID);
                if ((pID == pwID) && (WinAPI.GetWindowClassName(hwnd) == "XLMAIN") && (WinAPI.IsWindowVisible(hwnd)))
                {
                    this.SetHostVisible(hwnd, true);
                }
                return true;
            }, IntPtr.Zero);
        }
        internal IntPtr FindFirstHostWindow()
        {
            IntPtr result = IntPtr.Zero;
            uint pID = WinAPI.GetCurrentProcessId();
            uint pwID = 0;
            WinAPI.EnumWindows((hwnd, lParam) =>
            {
                WinAPI.GetWindowThreadProcessId(hwnd, out pwID);
                if ((pID == pwID) && (WinAPI.GetWindowClassName(hwnd) == "XLMAIN") && (WinAPI.IsWindowVisible(hwnd)))
                {
                    result = hwnd;
                    // Returning false stops the enumeration at the first match, and result stays
                    // zero when nothing matches.
                    return false;
                }
                return true;
            }, IntPtr.Zero);
            return result;
        }
        internal void SetHostVisible(IntPtr hwnd, bool visible)
        {
            // Adding is skipped when the handle is already present and removing has no effect when
            // it is absent, so the list never holds duplicates.
            var host = this.FirstOrDefault(h => h.Handle == hwnd);
            if (visible)
            {
                if (host == null)
                    this.Add(new HostApplication(hwnd));
            }
            else if (host != null)
            {
                this.Remove(host);
            }
        }
        internal void UpdateHostPosition(IntPtr monitorHandle, OBDELIXRegions regions)
        {
            uint oldMode = 0;
            Monitor monitor = null;
            WinAPI.RECT rect;
            foreach (var x in this)
            {
                oldMode = (uint)(int)WinAPI.GetWindowLongCheckUnicode(x.Handle, (int)WinAPI.WindowLongIndexFlags.GWL_STYLE);
                // Only maximized hosts on the given monitor are moved, and any other host is left
                // where it is.
                if ((oldMode & (int)WinAPI.WindowStyles.WS_MAXIMIZE) > 0)
                {
                    monitor = Monitor.GetMonitor(x.Handle);
                    if (monitor.Handle == monitorHandle)
                    {
                        // get new position
                        rect = new WinAPI.RECT();
                        regions.GetMaximizeRect(monitor, ref rect, false);
                        // update
                        WinAPI.SetWindowPos(x.Handle, IntPtr.Zero, rect.Left, rect.Top, rect.Width(), rect.Height(), (int)WinAPI.WindowPosition.SWP_NOSIZE | (int)WinAPI.WindowPosition.SWP_NOZORDER | (int)WinAPI.WindowPosition.SWP_NOREDRAW | (int)WinAPI.WindowPosition.SWP_NOACTIVATE);
                        WinAPI.SetWindowPos(x.Handle, IntPtr.Zero, rect.Left, rect.Top, rect.Width(), rect.Height(), (int)WinAPI.WindowPosition.SWP_NOMOVE | (int)WinAPI.WindowPosition.SWP_NOZORDER | (int)WinAPI.WindowPosition.SWP_NOREDRAW | (int)WinAPI.WindowPosition.SWP_NOACTIVATE);
                    }
                }
            }
        }
    }
}
