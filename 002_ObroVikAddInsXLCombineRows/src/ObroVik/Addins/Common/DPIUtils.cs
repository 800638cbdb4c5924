using System;
using ObroVik.AddIns.Common.Windows;

namespace ObroVik.AddIns.Common
{
	public static class DPIUtils
	{
		private const int DefaultDPI = 96;
		/// <summary>
		/// Below this width (in 96-DPI pixels) the host window shows the short ribbon tab names.
		/// </summary>
		private const int ShortRibbonTabNamesWidth = 1280;

		public static float DPI
		{
			get { return WinAPI.GetSystemDpi; }
		}

		public static int GetDPISize(int size, int dpi)
		{
			return (int)Math.Round((double)size * dpi / DefaultDPI);
		}

		public static bool IsShortRibbonTabNames(IntPtr hwnd)
		{
			WinAPI.RECT rect;
			if (hwnd == IntPtr.Zero || !WinAPI.GetWindowRect(hwnd, out rect))
				return false;

			return (rect.Right - rect.Left) * DefaultDPI / WinAPI.GetSystemDpi < ShortRibbonTabNamesWidth;
		}
	}
}
