/*
 * Subclasses a window by replacing its window procedure with a managed delegate. Messages are
 * forwarded to the previous procedure, and OnCallWndProc can act before it and OnCallRetWndProc
 * after it. Setting Handle detaches from the current window and attaches to the new one; Dispose
 * sets it to zero, which restores the saved procedure. Detaching uses a registered message so that
 * another instance subclassed on top can take over the saved procedure instead of having it
 * overwritten.
 */
using System;
using System.Windows.Forms;

namespace ElsaVia.API
{
    internal class CustomSubclass
    {
        protected IntPtr handle = IntPtr.Zero;

        /// <summary>
        /// Procedure that was installed before this instance; forwarded messages and DefaultWndProc
        /// go to it.
        /// </summary>
        private IntPtr oldWindowProc;
        /// <summary>
        /// Value read back from GWL_WNDPROC after installing, used on detach to tell whether this
        /// instance is still the top procedure.
        /// </summary>
        private IntPtr newWindowProc;
        /// <summary>
        /// Kept in a field so the delegate is not collected while the window still calls it.
        /// </summary>
        private WinAPI.WndProc CallbackDelegate;

        public event WinAPI.CustomWndProc OnCallWndProc;
        public event WinAPI.CustomWndProc OnCallRetWndProc;

        /// <summary>
        /// RegisterWindowMessage returns the same ID for the same string, so every instance shares
        /// this handover message.
        /// </summary>
        private uint subclassMsg;

        /// <summary>
        /// Inizializza la classe
        /// </summary>
        internal CustomSubclass()
        {
            this.handle = IntPtr.Zero;
            this.CallbackDelegate = new WinAPI.WndProc(WndProc);

            this.subclassMsg = WinAPI.RegisterWindowMessage("OBDELIX_SUBCLASS_MSG");
        }

        /// <summary>
        /// Esegue lo svincolo della classe
        /// </summary>
        internal virtual void Dispose()
        {
            this.Handle = IntPtr.Zero;
        }

        /// <summary>
        /// Restituisce l'handle associato
        /// </summary>
        public virtual IntPtr Handle
        {
            get
            {
                return this.handle;
            }
            set
            {
                // Assigning the same handle does nothing; a handle that is neither zero nor a live
                // window is ignored and the current subclass stays.
                if (value != this.handle)
                {
                    if (WinAPI.IsWindow(value) || value == IntPtr.Zero)
                    {
                        // This call must come before handle is overwritten, since
                        // SetProcCheckUnicode reads this.handle as the window to detach from.
                        this.SetProcCheckUnicode(value);
                        this.handle = value;
                    }
                }
            }
        }

        /// <summary>
        /// Richiama la precedente procedura ignorando l'intercettazione
        /// </summary>
        /// <param name="hwnd"></param>
        /// <param name="uMsg"></param>
        /// <param name="wParam"></param>
        /// <param name="lParam"></param>
        /// <returns></returns>
        internal IntPtr DefaultWndProc(IntPtr hwnd, uint uMsg, IntPtr wParam, IntPtr lParam)
        {
            return WinAPI.CallWindowProc(this.oldWindowProc, hwnd, uMsg, wParam, lParam);
        }

        /// <summary>
        /// Sincronizza la nuova procedura col controllo aziendale Delphi
        /// </summary>
        /// <param name="AHandle"></param>
        protected void SetProcCheckUnicode(IntPtr AHandle)
        {
            if (this.handle != IntPtr.Zero && this.oldWindowProc != IntPtr.Zero)
            {
                IntPtr verifyProc = WinAPI.GetWindowLongCheckUnicode(this.handle, WinAPI.GWL_WNDPROC);

                bool updateOldProc = true;

                // Another procedure now sits above this one, so writing oldWindowProc back would
                // drop it; the handover message asks it to adopt oldWindowProc instead, and a
                // reply of 99 means it did.
                if (verifyProc != this.newWindowProc)
                {
                    IntPtr successGet = WinAPI.CallWindowProc(verifyProc, this.handle, this.subclassMsg, this.oldWindowProc, IntPtr.Zero);

                    if (successGet == (IntPtr)99)
                    {
                        updateOldProc = false;
                    }
                }

                if (updateOldProc)
                {
                    WinAPI.SetWindowLongCheckUnicode(this.handle, WinAPI.GWL_WNDPROC, this.oldWindowProc);
                }
            }

            // A zero handle only detaches, leaving this instance with no window.
            if ((int)AHandle > 0)
            {
                this.oldWindowProc = WinAPI.GetWindowLongCheckUnicode(AHandle, WinAPI.GWL_WNDPROC);
                WinAPI.SetWindowProcCheckUnicode(AHandle, WinAPI.GWL_WNDPROC, this.CallbackDelegate);

                this.newWindowProc = WinAPI.GetWindowLongCheckUnicode(AHandle, WinAPI.GWL_WNDPROC);
            }
        }

        /// <summary>
        /// Sincronizza la nuova procedura col controllo aziendale Delphi
        /// </summary>
        /// <param name="AHandle"></param>
        protected void SetProc(IntPtr AHandle)
        {
            if (this.handle != IntPtr.Zero && this.oldWindowProc != IntPtr.Zero)
            {
                // Restores without the handover check: on 32-bit through SetWindowLong with the
                // pointer narrowed to UInt32, otherwise through the Unicode-aware setter.
                if (!WinAPI.x64)
                {
                    WinAPI.SetWindowLong(this.handle, WinAPI.GWL_WNDPROC, (UInt32)((int)this.oldWindowProc));
                }
                else
                {
                    WinAPI.SetWindowLongCheckUnicode(this.handle, WinAPI.GWL_WNDPROC, this.oldWindowProc);
                }
            }

            if ((int)AHandle > 0)
            {
                this.oldWindowProc = WinAPI.GetWindowLongCheckUnicode(AHandle, WinAPI.GWL_WNDPROC);
                WinAPI.SetWindowProcCheckUnicode(AHandle, WinAPI.GWL_WNDPROC, this.CallbackDelegate);
            }
        }

        /// <summary>
        /// Effettua l'intercettazione dei messaggi
        /// </summary>
        /// <param name="hwnd"></param>
        /// <param name="uMsg"></param>
        /// <param name="wParam"></param>
        /// <param name="lParam"></param>
        /// <returns></returns>
        protected virtual IntPtr WndProc(IntPtr hwnd, uint uMsg, IntPtr wParam, IntPtr lParam)
        {
            bool cancel = false;

            // Handover from another instance: adopt wParam as the previous procedure and
            // acknowledge with 99. Our own handover, looped back by a procedure above us that
            // forwards it, is not acknowledged, so the sender restores its saved procedure.
            if (uMsg == this.subclassMsg)
            {
                if (wParam == this.oldWindowProc)
                {
                    return IntPtr.Zero;
                }

                oldWindowProc = wParam;
                return (IntPtr)99;
            }

            // Example: OnCallWndProc sets cancel and returns 1, so 1 is returned and the previous
            // procedure never sees the message. Without cancel, the previous procedure's result is
            // kept unless OnCallRetWndProc sets cancel, in which case its value replaces that
            // result.
            if (this.OnCallWndProc != null || this.OnCallRetWndProc != null)
            {
                IntPtr ret = IntPtr.Zero;

                if (this.OnCallWndProc != null)
                {
                    ret = this.OnCallWndProc(hwnd, uMsg, wParam, lParam, ref cancel);
                }

                if (!cancel)
                {
                    ret = WinAPI.CallWindowProc(this.oldWindowProc, hwnd, uMsg, wParam, lParam);

                    if (this.OnCallRetWndProc != null)
                    {
                        IntPtr retDefault = this.OnCallRetWndProc(hwnd, uMsg, wParam, lParam, ref cancel);

                        if (cancel)
                        {
                            ret = retDefault;
                        }
                    }
                }

                return ret;
            }
            else
            {
                return WinAPI.CallWindowProc(this.oldWindowProc, hwnd, uMsg, wParam, lParam);
            }
        }
    }
}
