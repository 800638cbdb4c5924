/*
 * Declares the command identifiers and parameter structs passed between docking components, plus
 * hook handler delegates whose ref handled flag lets a handler report the message as processed.
 */
using System;
using System.Windows.Forms;

using ElsaVia.API;

namespace ElsaVia
{
    /// <summary>
    /// Values count up from 0 in declared order, so inserting or reordering members changes the
    /// numbers.
    /// </summary>
    internal enum UserCommand
    {
        ucSetDock,
        ucResetMoving,
        ucUpdateHosPosition,
        ucUpdateShadow,
        ucUnLockWindowUpdate,        
        ucHostActivated,
        ucDrawShadow,
        ucUpdateUserArea,
        ucExist,
        ucGetMaximizeRect,
        ucGetReservedArea,
        ucCheckRegionExists
    };

    /// <summary>
    /// The processed flag lets a handler report that it filled the rectangle.
    /// </summary>
    internal struct GetMaximizeRectParam
    {
        public IntPtr windowHandle;
        public IntPtr reserved;
        public IntPtr Rect;
        public bool primaryRect;
        public bool processed;
    }

    internal struct GetReservedAreaParam
    {
        public IntPtr monitorHandle;
        public IntPtr Rect;
    }

    /// <summary>
    /// Exists is the output field; the monitor handle and dock edge are the query.
    /// </summary>
    internal struct CheckRegionExistsParam
    {
        public IntPtr MonitorHandle;
        public FloatingDock Dock;
        public bool Exists;
    }
}

namespace ElsaVia.API
{
    internal delegate int CustomHookHandler(IntPtr wParam, IntPtr lParam, ref bool handled);
    internal delegate int CustomHookExHandler(int code, IntPtr wParam, IntPtr lParam, ref bool handled);
}
