/*
 * Works like CustomHook, but passes the hook code to OnCallback and handles every non-negative
 * code, not just HC_ACTION. A second constructor takes a module instance: with a non-zero instance
 * the hook is installed with thread ID 0, otherwise on the calling thread. Dispose removes the
 * hook.
 */
using System;
using System.Windows.Forms;

namespace ElsaVia.API
{
	internal class CustomHookEx
	{
		internal event CustomHookExHandler OnCallback;

		protected WinAPI.HookProc CallbackDelegate;
		protected IntPtr HookHandle = IntPtr.Zero;

		/// <summary>
		/// Inizializza l'hook
		/// </summary>
		/// <param name="hookType"></param>
		internal CustomHookEx(Int32 hookType)
		{
			this.CallbackDelegate = new WinAPI.HookProc(CallbackFunction);
			this.HookHandle = WinAPI.SetWindowsHookEx(hookType, CallbackDelegate, IntPtr.Zero, (Int32)WinAPI.GetCurrentThreadId());
		}

		/// <summary>
		/// Inizializza l'hook utilizzato la dll presente nell'instanza specificato
		/// </summary>
		/// <param name="hookType"></param>
		/// <param name="hInstance"></param>
		internal CustomHookEx(Int32 hookType, IntPtr hInstance)
		{
			this.CallbackDelegate = new WinAPI.HookProc(CallbackFunction);
			// Example: hInstance = IntPtr.Zero gives the current thread's ID; any other value
			// gives 0, which SetWindowsHookEx reads as every thread on the desktop.
			Int32 dwThreadId = (Int32)(hInstance == IntPtr.Zero ? WinAPI.GetCurrentThreadId() : 0);
			this.HookHandle = WinAPI.SetWindowsHookEx(hookType, CallbackDelegate, hInstance, dwThreadId);
		}

		/// <summary>
		/// Svincola l'hook
		/// </summary>
		internal virtual void Dispose()
		{
			if (this.HookHandle != IntPtr.Zero)
			{
				WinAPI.UnhookWindowsHookEx(this.HookHandle);
			}
		}

		/// <summary>
		/// Esegue l'hooking
		/// </summary>
		/// <param name="code"></param>
		/// <param name="wParam"></param>
		/// <param name="lParam"></param>
		/// <returns></returns>
		protected virtual Int32 CallbackFunction(Int32 code, IntPtr wParam, IntPtr lParam)
		{
			// Negative codes skip the handler and go straight to CallNextHookEx, as the hook
			// protocol requires.
			if (code >= WinAPI.HC_ACTION)
			{
				Int32 ret = 0;
				bool cancel = false;

				if (this.OnCallback != null)
				{
					ret = this.OnCallback(code, wParam, lParam, ref cancel);
				}

				if (cancel)
				{
					WinAPI.CallNextHookEx(this.HookHandle, code, wParam, lParam);
					return ret;
				}
			}

			return WinAPI.CallNextHookEx(this.HookHandle, code, wParam, lParam);
		}
	}
}
