using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace ElsaVia.API
{
	/// <summary>
	/// Classe per la gestione di finestre personalizzare, non legate a processi OBDELIX
	/// </summary>
	internal class CustomWindow
	{
		private IntPtr handle;

		private WinAPI.WndProc callBack;

		/// <summary>
		/// Inizializza la classe
		/// </summary>
		/// <param name="class_name"></param>
		public CustomWindow(string class_name)
		{
			// Held in a field so the delegate stays reachable as long as the window can receive
			// messages.
			callBack = new WinAPI.WndProc(CustomWndProc);

			WinAPI.WNDCLASS windowClass = new WinAPI.WNDCLASS();

			// Set up and register the window class.
			windowClass.lpszClassName = class_name;
			windowClass.lpfnWndProc = callBack;

			UInt16 hClass = WinAPI.RegisterClassW(ref windowClass);

			// The error is read at once, before any other call can change the thread's last error.
			Int32 Error = Marshal.GetLastWin32Error();

			// An already-registered class name is accepted. Windows of that class then use the
			// procedure given at first registration, not this instance's.
			const Int32 ERROR_CLASS_ALREADY_EXISTS = 1410;
			if (hClass == 0 && Error != ERROR_CLASS_ALREADY_EXISTS)
				throw new Exception("Could not register window class");

			// Style 0, zero size and no parent give a hidden window that exists only to receive
			// messages.
			handle = WinAPI.CreateWindowExW(0,					// extended style
			class_name,			// class name
			string.Empty,		// title
			0,						// parent style
			0,						// x
			0,						// y
			0,						// width
			0,						// height
			IntPtr.Zero,			// parent handle
			IntPtr.Zero,			// menu
			IntPtr.Zero,			// instance handle
			IntPtr.Zero);           // create params
		}

		/// <summary>
		/// Dispose this window
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Perform windows-specific cleanup
		/// </summary>
		/// <param name="disposing"></param>
		private void Dispose(bool disposing)
		{
			if (this.handle != IntPtr.Zero)
			{
				WinAPI.DestroyWindow(handle);
				handle = IntPtr.Zero;
			}
		}

		/// <summary>
		/// Retrieves the handle to the window
		/// </summary>
		public IntPtr Handle
		{
			get { return this.handle; }
		}

		private IntPtr CustomWndProc(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam)
		{
			return this.WndProc(hWnd, msg, wParam, lParam);
		}

		/// <summary>
		/// Override to handle messages. Anything not handled should go to DefWindowProcW.
		/// </summary>
		protected virtual IntPtr WndProc(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam)
		{
			return WinAPI.DefWindowProcW(hWnd, msg, wParam, lParam);
		}
	}
}
