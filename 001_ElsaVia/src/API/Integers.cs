/*
 * Gathers Win32 numeric constants and the codes of a private user command message into static
 * classes and enums. Callers cast the enum members to int where the API takes integers, and
 * combine the flag values with bitwise OR.
 */
using System;

namespace ElsaVia.API
{
    internal static class Integers
    {
        internal const int FALSE = 0;
        internal const int HC_ACTION = 0;
        internal const int PM_REMOVE = 1;
        internal const int MK_LBUTTON = 0x0001;
        internal const int WH_GETMESSAGE = 3;
        internal const int WH_CALLWNDPROC = 4;
        internal const int WM_LBUTTONDOWN = 0x0201;
    }

    /// <summary>
    /// Service commands in the wParam of WM_USERCOMMAND. The values follow UserCommand, so they
    /// never collide with msgUserCommandWParam.
    /// </summary>
    internal static class Commands
    {
        internal const int PostUpdateHostPosition = 2;
        internal const int PostUpdateShadow = 3;
        internal const int PostUnLockWindowUpdate = 4;
        internal const int CheckIsSubclass = 8;
        internal const int SendMaxRect = 9;
        internal const int SendRegionReservedArea = 10;
        internal const int CheckRegionExists = 11;
    }

    internal enum msgUserCommandWParam
    {
        ID_DOCK = 0,
        ID_RESET_MOVING_FROM_DOCK = 1,
        ID_UPDATE_USER_SIZE = 7
    }

    /// <summary>
    /// lParam of ID_DOCK; zero means detach.
    /// </summary>
    internal enum msgUserCommandLParam
    {
        ID_DOCK = 1
    }

    /// <summary>
    /// The two SWP classes repeat NOACTIVATE with the same bit, so flags from either class combine:
    /// NOSIZE | NOMOVE | NOACTIVATE gives 0x0013.
    /// </summary>
    internal static class SWP
    {
        internal const int NOSIZE = 0x0001;
        internal const int NOMOVE = 0x0002;
        internal const int NOACTIVATE = 0x0010;
        internal const int FRAMECHANGED = 0x0020;
    }

    internal static class SWP2
    {
        internal const int NOACTIVATE = 0x0010;
        internal const int SHOWWINDOW = 0x0040;
    }

    internal enum GWLSections
    {
        /// <summary>
        /// A negative index addresses one of the window's own fields rather than its extra bytes;
        /// this one reaches the owner handle.
        /// </summary>
        GWL_HWNDPARENT = -8
    }

    internal enum GetClassLongFlags
    {
        GCL_HBRBACKGROUND = -10
    }

    internal enum MouseKeys
    {
        MK_LBUTTON = 0x0001
    }

    internal enum WS_STYLES
    {
        WS_CLIPSIBLINGS = 0x04000000
    }

    /// <summary>
    /// Flags allows OR-ing and HasFlag tests on the result; for example, WS_EX_LAYERED |
    /// WS_EX_TRANSPARENT is 0x00080020.
    /// </summary>
    [Flags]
    internal enum WS_EXSTYLES
    {
        WS_EX_TRANSPARENT = 0x00000020,
        WS_EX_TOOLWINDOW = 0x00000080,
        WS_EX_LAYERED = 0x00080000
    }
}
