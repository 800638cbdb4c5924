namespace ObroVik.AddIns.XLCombineRows
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Windows.Forms;
    using ObroVik.AddIns.Common.Windows;
    using DevExpress.XtraEditors;

    /// <summary>
    /// Procedure to be executed asynchronously
    /// </summary>
    internal class AsyncProc
    {
        /// <summary>
        /// Procedure name
        /// </summary>
        internal string Name { get; private set; }

        /// <summary>
        /// Procedure
        /// </summary>
        internal AsyncHandler Action { get; private set; }

        /// <summary>
        /// Procedure parameter
        /// </summary>
        internal object Param { get; private set; }

        /// <summary>
        /// Unique ID of the procedure call
        /// </summary>
        internal int ID { get; private set; }

        /// <summary>
        /// Create a instance of the AsyncProc class
        /// </summary>
        /// <param name="name">Procedure name</param>
        /// <param name="action">Procedure</param>
        /// <param name="param">Procedure parameter</param>
        /// <param name="id">Unique ID of the procedure call</param>
        internal AsyncProc(string name, AsyncHandler action, object param, int id)
        {
            Name = name;
            ID = id;
            Action = action;
            Param = param;
        }
    }

    /// <summary>
    /// A hidden message-only window that runs queued actions on its own thread after a delay.
    /// </summary>
    internal class AsyncDispatcher : NativeWindow
    {
        /// <summary>
        /// Contains the defined procedures
        /// </summary>
        private List<AsyncProc> asyncCallBacks;

        /// <summary>
        /// Registered window message ID
        /// </summary>
        private uint messageID;

        /// <summary>
        /// Hwnd of the window
        /// </summary>
        private IntPtr thisHandle = IntPtr.Zero;

        /// <summary>
        /// Unique ID of the procedure call
        /// </summary>
        private int procID = 1;

        /// <summary>
        /// Create a instance of the AsyncDispatcher class
        /// </summary>
        internal AsyncDispatcher()
        {
            CreateParams param = new CreateParams();
            this.CreateHandle(param);
            // The handle is copied to a field so the timer threads read it without going through
            // the window object.
            this.thisHandle = this.Handle;
            this.asyncCallBacks = new List<AsyncProc>();
            // Registering the same name always returns the same message ID within a session, so
            // WndProc can match it.
            this.messageID = WinAPI.RegisterWindowMessage("WM_CRWASYNCCOMMAND");
        }

        /// <summary>
        /// Destroys the window and its handle
        /// </summary>
        internal void Dispose()
        {
            this.DestroyHandle();
        }

        /// <summary>
        /// Executes a procedure by ID
        /// </summary>
        /// <param name="id">ID of the procedure</param>
        private void ExecuteCallback(int id)
        {
            // The wParam of the posted message carries the ID; an ID with no queued entry, or one
            // already run, is ignored.
            AsyncProc proc = this.asyncCallBacks.FirstOrDefault(ap => ap.ID == id);
            if (proc != null)
            {
                // The action runs before removal, so an exception thrown here leaves the entry in
                // the list.
                proc.Action(proc.Param);
                this.asyncCallBacks.Remove(proc);
            }
        }

        /// <summary>
        /// Intercepts all messages sent to the window
        /// </summary>
        /// <param name="m">Message</param>
        protected override void WndProc(ref Message m)
        {
            // Default processing runs first for every message, including the registered one.
            base.WndProc(ref m);
            if (m.Msg == (int)this.messageID)
            {
                this.ExecuteCallback(m.WParam.ToInt32());
            }
        }

        /// <summary>
        /// Executes procedure after the delay
        /// </summary>
        /// <param name="name">Procedure name</param>
        /// <param name="callback">Procedure</param>
        /// <param name="param">Procedure parameter</param>
        /// <param name="delay">Delay time, (ms)</param>
        internal void PostCallback(string name, AsyncHandler callback, object param, int delay)
        {
            // The entry is queued before the timer thread starts, so it is in the list before the
            // message can arrive.
            this.asyncCallBacks.Add(new AsyncProc(name, callback, param, this.procID));
            new Thread(p =>
            {
                Thread.Sleep(delay);
                int id = (int)p;
                // Each call sleeps on its own new thread and then posts back. The action itself
                // runs later on the thread that owns this window, not on the sleeping thread.
                WinAPI.PostMessage(this.thisHandle, (int)this.messageID, new IntPtr(id), IntPtr.Zero);
            }).Start(this.procID);
            // IDs wrap back to 1 and never reach int.MaxValue. After wrapping, an entry still
            // queued could share an ID with a new call, and the first match runs.
            if (++this.procID >= int.MaxValue)
            {
                this.procID = 1;
            }
        }
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public class SelectRangeButtonEdit : ButtonEdit
    {
        /// <summary>
        ///  Flag that indicates whether the range is changed
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool AddressChanged { get; private set; }

        /// <summary>
        /// Range address
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string RangeAddress
        {
            get { return this.rangeAddress; }
            set
            {
                this.rangeAddress = value;
                // Setting Text raises TextChanged, but the text then equals the stored address, so
                // assigning in code does not set AddressChanged.
                this.Text = this.rangeAddress;
            }
        }

        /// <summary>
        /// Backing field for the range address
        /// </summary>
        private string rangeAddress = string.Empty;

        /// <summary>
        /// Create a instance of the SelectRangeButtonEdit class
        /// </summary>
        public SelectRangeButtonEdit()
        {
            this.AddressChanged = false;
            this.TextChanged += this.OnTextChanged;
        }

        /// <summary>
        /// Check the range to change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTextChanged(object sender, EventArgs e)
        {
            if (this.Text != this.rangeAddress)
            {
                this.AddressChanged = true;
            }

            // The stored address always follows the edited text. AddressChanged is only ever set
            // to true here and stays true.
            this.rangeAddress = this.Text;
        }
    }
}
