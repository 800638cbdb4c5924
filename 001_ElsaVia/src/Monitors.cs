/*
 * Lists every display. EnumDisplayMonitors with no DC and no clip rectangle enumerates all
 * monitors, and the callback adds each nonzero handle and returns true to keep the enumeration
 * going.
 */
using ElsaVia.API;
using System;
using System.Collections.Generic;

namespace ElsaVia
{
    class Monitors : List<Monitor>
    {
        public Monitors() : base()
        {
            WinAPI.EnumDisplayMonitors(IntPtr.Zero, IntPtr.Zero,
                new WinAPI.EnumMonitorsDelegate(MonitorEnumProc), IntPtr.Zero);
        }

        bool MonitorEnumProc(IntPtr hMonitor, IntPtr hdcMonitor, ref WinAPI.RECT lprcMonitor, IntPtr dwData)
        {
            if (hMonitor != IntPtr.Zero)
            {
                Add(new Monitor(hMonitor));
            }
            return true;
        }

    }
}
