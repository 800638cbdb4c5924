using System;
using System.Threading;
using System.Windows.Forms;
using Win32Stub;

namespace Tests.Shared
{
    /// <summary>
    /// One UI thread for all tests, with Mono's message loop running and the Windows stand-in installed.
    /// </summary>
    public sealed class UiThread
    {
        static readonly Lazy<UiThread> instance = new Lazy<UiThread>(() => new UiThread());

        public static UiThread Instance { get { return instance.Value; } }

        Control invoker;

        UiThread()
        {
            var ready = new ManualResetEventSlim();
            var thread = new Thread(() =>
            {
                Win32Host.Install();
                invoker = new Control();
                invoker.CreateControl();
                ready.Set();
                Application.Run();
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.Wait();
        }

        public void Run(Action action)
        {
            invoker.Invoke(action);
        }

        /// <summary>
        /// Starts the action on the UI thread without waiting for it (e.g. a modal dialog).
        /// </summary>
        public void Begin(Action action)
        {
            invoker.BeginInvoke(action);
        }

        public T Run<T>(Func<T> func)
        {
            return (T)invoker.Invoke(func);
        }

        /// <summary>
        /// Lets the loop run until the condition (checked on the UI thread) holds; false after the timeout.
        /// </summary>
        public bool WaitFor(Func<bool> condition, int timeout = 5000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeout);
            while (!Run(condition))
            {
                if (DateTime.Now > end) return false;
                Thread.Sleep(20);
            }
            return true;
        }

        /// <summary>
        /// Lets the loop run for a while.
        /// </summary>
        public void Wait(int milliseconds)
        {
            Thread.Sleep(milliseconds);
            Run(() => { });
        }
    }
}
