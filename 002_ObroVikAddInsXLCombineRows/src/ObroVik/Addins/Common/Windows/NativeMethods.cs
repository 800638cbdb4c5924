/*
 * Imports GetActiveWindow and passes the system DPI on from ObroVik's WinAPI.
 */
using System;
using System.Runtime.InteropServices;

namespace NativeMethods
{
	public static class WinAPI
	{
		[DllImport("user32.dll")]
		public static extern IntPtr GetActiveWindow();

		public static int GetSystemDpi()
		{
			return ObroVik.AddIns.Common.Windows.WinAPI.GetSystemDpi;
		}
	}
}
