/*
 * Imports the user32, gdi32 and kernel32 calls the add-ins use. GetSystemDpi reads LOGPIXELSX, the
 * horizontal pixels per logical inch, from the screen's device context on every call: for example
 * 96 at 100% scaling and 144 at 150%.
 */
using System;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.Common.Windows
{
	public static class WinAPI
	{
		private const int LOGPIXELSX = 88;

		[StructLayout(LayoutKind.Sequential)]
		internal struct RECT
		{
			public int Left;
			public int Top;
			public int Right;
			public int Bottom;
		}

		[DllImport("user32.dll")]
		internal static extern bool GetWindowRect(IntPtr hWnd, out RECT lpRect);

		[DllImport("user32.dll")]
		private static extern IntPtr GetDC(IntPtr hWnd);

		[DllImport("user32.dll")]
		private static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

		[DllImport("gdi32.dll")]
		private static extern int GetDeviceCaps(IntPtr hdc, int nIndex);

		[DllImport("kernel32.dll")]
		public static extern int GetUserDefaultLCID();

		/// <summary>
		/// The horizontal DPI of the screen.
		/// </summary>
		public static int GetSystemDpi
		{
			get
			{
				IntPtr hdc = GetDC(IntPtr.Zero);
				try
				{
					return GetDeviceCaps(hdc, LOGPIXELSX);
				}
				finally
				{
					// The screen DC is released even when GetDeviceCaps throws.
					ReleaseDC(IntPtr.Zero, hdc);
				}
			}
		}
	}
}
