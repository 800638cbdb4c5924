/*
 * Installs a Windows hook, either on the calling thread or as a WH_CALLWNDPROC hook on the thread
 * that owns a given window, and passes each HC_ACTION notification to the OnCallback event.
 * Dispose removes the hook.
 */
using System;
using System.Windows.Forms;

namespace ElsaVia.API
{
	internal class CustomHook
	{
		internal event CustomHookHandler OnCallback;

		/// <summary>
		/// Kept in a field so the garbage collector does not reclaim the delegate while Windows
		/// still holds a pointer to it.
		/// </summary>
		protected WinAPI.HookProc CallbackDelegate;
		protected IntPtr HookHandle = IntPtr.Zero;

		/// <summary>
		/// Inizializza l'hook
		/// </summary>
		/// <param name="hookType"></param>
		internal CustomHook(Int32 hookType)
		{
			this.CallbackDelegate = new WinAPI.HookProc(CallbackFunction);
			this.HookHandle = WinAPI.SetWindowsHookEx(hookType, CallbackDelegate, IntPtr.Zero, (Int32)WinAPI.GetCurrentThreadId());
		}

		/// <summary>
		/// Inizializza l'hook associandolo al thread della finestra specificata
		/// </summary>
		/// <param name="HandleWindowOfThread"></param>
		internal CustomHook(IntPtr HandleWindowOfThread)
		{
			UInt32 processID;

			// The hook covers the thread that owns the window; the process ID output is ignored.
			Int32 threadID = (Int32)WinAPI.GetWindowThreadProcessId(HandleWindowOfThread, out processID);

			this.CallbackDelegate = new WinAPI.HookProc(CallbackFunction);
			this.HookHandle = WinAPI.SetWindowsHookEx(Integers.WH_CALLWNDPROC, CallbackDelegate, IntPtr.Zero, threadID);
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
			if (code == WinAPI.HC_ACTION)
			{
				Int32 ret = 0;
				bool cancel = false;

				if (this.OnCallback != null)
				{
					ret = this.OnCallback(wParam, lParam, ref cancel);
				}

				// A handler that sets cancel still lets the next hook run, but its own return
				// value replaces the chain's result sent back to Windows.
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
