/*
 * Builds four dock regions (left, top, right and bottom) for each monitor and answers queries over
 * them. OBDELIXRegions holds one OBDELIXMonitorRegion for each monitor found at construction and
 * forwards every query to them. Lookups stop at the first non-null result. OBDELIXMonitorRegion
 * answers only for its own monitor, matched by handle, so one monitor's regions never answer for
 * another. Maximize rectangles come from the work area grown by the sizing frame and cut by the
 * area reserved for the monitor.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using ElsaVia.API;
using System;

namespace ElsaVia
{
    class OBDELIXRegions : List<OBDELIXMonitorRegion>
    {
        public OBDELIXRegions()
        {
            // The monitor list is read once here, so monitors attached later have no regions.
            Monitors monitors = new Monitors();
            foreach (Monitor monitor in monitors)
            {
                Add(new OBDELIXMonitorRegion(monitor));
            }
        }

        /// <summary>
        /// Returns the first monitor's match, or null when the point lies over no free hot area.
        /// </summary>
        public ADXDockRegion GetTargetRegion(Point pt)
        {
            ADXDockRegion target = null;

            foreach (OBDELIXMonitorRegion monitor in this)
            {
                target = monitor.GetTargetRegion(pt);
                if (target != null)
                {
                    break;
                }
            }

            return target;
        }

        public bool CheckRegionExists(IntPtr monitorHandle, FloatingDock dock)
        {
            bool exists = false;
            foreach (OBDELIXMonitorRegion monitor in this)
            {
                if (monitor.CheckRegionExists(monitorHandle, dock))
                {
                    exists = true;
                    break;
                }
            }

            return exists;
        }

        /// <summary>
        /// Resolves the monitor from a window handle. The Rectangle overload below does the same
        /// from a position. Both return null when no monitor resolves or no region has that side.
        /// </summary>
        public ADXDockRegion GetRegion(FloatingDock dock, IntPtr windowHandle)
        {
            ADXDockRegion region = null;

            Monitor monitor = Monitor.GetMonitor(windowHandle);
            if (monitor != null)
            {
                foreach (OBDELIXMonitorRegion mon in this)
                {
                    region = mon.GetRegion(dock, monitor);
                    if (region != null)
                    {
                        break;
                    }
                }
            }

            return region;
        }

        public ADXDockRegion GetRegion(FloatingDock dock, Rectangle position)
        {
            ADXDockRegion region = null;

            Monitor monitor = Monitor.GetMonitor(position);
            if (monitor != null)
            {
                foreach (OBDELIXMonitorRegion mon in this)
                {
                    region = mon.GetRegion(dock, monitor);
                    if (region != null)
                    {
                        break;
                    }
                }
            }

            return region;
        }

        /// <summary>
        /// Passes the action down to every region of every monitor.
        /// </summary>
        public void GetForm(Action<FloatingForm> action)
        {
            foreach (OBDELIXMonitorRegion region in this)
            {
                region.GetForm(action);
            }
        }

        /// <summary>
        /// Only the region set for the matching monitor writes to rect, so rect is left unchanged
        /// if the handle resolves to no monitor.
        /// </summary>
        public void GetMaximizeRect(IntPtr windowHandle, ref WinAPI.RECT rect, bool primaryRect)
        {
            Monitor monitor = Monitor.GetMonitor(windowHandle);
            if (monitor != null)
            {
                foreach (OBDELIXMonitorRegion region in this)
                {
                    region.GetMaximizeRect(monitor, ref rect, primaryRect);
                }
            }
        }

        public void GetMaximizeRect(Monitor monitor, ref WinAPI.RECT rect, bool primaryRect)
        {
            if (monitor != null)
            {
                foreach (OBDELIXMonitorRegion region in this)
                {
                    region.GetMaximizeRect(monitor, ref rect, primaryRect);
                }
            }
        }

        internal void GetRegionReservedArea(IntPtr monitorHandle, ref WinAPI.RECT area)
        {
            foreach (OBDELIXMonitorRegion region in this)
            {
                // Each monitor set ignores handles other than its own.
                region.GetReservedArea(monitorHandle, ref area);
            }
        }
    }

    class OBDELIXMonitorRegion : List<ADXDockRegion>
    {
        internal Rectangle FullArea { get; private set; }
        internal Rectangle WorkArea { get; private set; }
        internal Monitor DefaultMonitor { get; private set; }
        internal Size FrameSize { get; private set; }

        public OBDELIXMonitorRegion(Monitor monitor)
        {
            this.FullArea = monitor.MonitorRect;
            this.WorkArea = monitor.WorkArea;
            this.DefaultMonitor = monitor;
            // The system sizing-border thickness, used to push the border of a maximized window
            // off the screen.
            this.FrameSize = new Size(WinAPI.GetSystemMetrics(WinAPI.SystemMetric.SM_CXSIZEFRAME),
                                         WinAPI.GetSystemMetrics(WinAPI.SystemMetric.SM_CYSIZEFRAME));

            // This order decides which side wins when hot areas overlap in GetTargetRegion.
            Add(new ADXDockLeftRegion(this));
            Add(new ADXDockTopRegion(this));
            Add(new ADXDockRightRegion(this));
            Add(new ADXDockBottomRegion(this));
        }

        public ADXDockRegion GetRegion(FloatingDock dock, Monitor monitor)
        {
            ADXDockRegion ret = null;
            if (monitor.Handle == DefaultMonitor.Handle)
            {
                foreach (ADXDockRegion region in this)
                {
                    if (region.Dock == dock)
                    {
                        ret = region;
                        break;
                    }
                }
            }

            return ret;
        }

        public ADXDockRegion GetTargetRegion(Point pt)
        {
            ADXDockRegion region = null;

            // Only the first region whose hot area holds the point counts. If FormsManager reports
            // an existing region for that side, the result is null rather than another side.
            if (this.FullArea.Contains(pt))
            {
                foreach (ADXDockRegion reg in this)
                {
                    if (reg.HotArea.Contains(pt))
                    {
                        if (FormsManager.GetInstance().CheckRegionExists(this.DefaultMonitor.Handle, reg.Dock))
                        {
                            break;
                        }
                        else
                        {
                            region = reg;
                            break;
                        }
                    }
                }
            }

            return region;
        }

        public bool CheckRegionExists(IntPtr monitorHandle, FloatingDock dock)
        {
            bool exists = false;
            if (monitorHandle == DefaultMonitor.Handle)
            {
                foreach (ADXDockRegion region in this)
                {
                    // True only when this monitor's region for that side is disabled.
                    if ((region.Dock == dock) && (region.Enabled == false))
                    {
                        exists = true;
                        break;
                    }
                }
            }

            return exists;
        }

        public void GetMaximizeRect(Monitor monitor, ref WinAPI.RECT rect, bool primaryRect)
        {
            if (monitor.Handle == DefaultMonitor.Handle)
            {
                rect = this.WorkArea.ToRECT();

                if (primaryRect)
                {
                    // With primaryRect, the rectangle is shifted to the origin. For example, a
                    // work area of (1920,0,3840,1040) becomes (0,0,1920,1040).
                    WinAPI.OffsetRect(ref rect, -rect.Left, -rect.Top);
                }
                // A frame of 4 turns (0,0,1920,1040) into (-4,-4,1924,1044).
                WinAPI.InflateRect(ref rect, FrameSize.Width, FrameSize.Height);

                WinAPI.RECT area = new WinAPI.RECT();
                FormsManager.GetInstance().GetRegionReservedArea(monitor.Handle, ref area);

                // Each field of area is taken as a thickness to cut from that side. For example,
                // area.Left of 300 moves the left edge from -4 to 296.
                rect.Left += area.Left;
                rect.Top += area.Top;
                rect.Right -= area.Right;
                rect.Bottom -= area.Bottom;
            }
        }

        internal void GetReservedArea(IntPtr monitorHandle, ref WinAPI.RECT area)
        {
            if (monitorHandle == DefaultMonitor.Handle)
            {
                // All four regions get the same area to update in turn.
                foreach (ADXDockRegion region in this)
                {
                    region.GetReservedArea(ref area);
                }
            }
        }

        public void GetForm(Action<FloatingForm> action)
        {
            foreach (ADXDockRegion region in this)
            {
                region.GetForm(action);
            }
        }
    }
}
