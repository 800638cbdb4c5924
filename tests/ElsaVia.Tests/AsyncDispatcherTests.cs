/*
 * Checks that an AsyncDispatcher made on the shared UI thread holds posted callbacks until that
 * thread's message loop runs them. It then runs each one once, with zero-delay callbacks in post
 * order and delayed ones after them. Dispose destroys its window. Every call that touches the
 * dispatcher goes through ui.Run so it happens on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using ElsaVia;
using Tests.Shared;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ElsaVia.Tests
{
    public class AsyncDispatcherTests
    {
        readonly UiThread ui = UiThread.Instance;

        [Fact]
        public void PostCallbackRunsEachCallbackOnceOnTheWindowThread()
        {
            var calls = new List<string>();
            // The UI thread's id is captured so the delayed callback can report whether it ran on
            // that same thread.
            int uiThread = ui.Run(() => Thread.CurrentThread.ManagedThreadId);
            AsyncDispatcher dispatcher = ui.Run(() => new AsyncDispatcher());
            ui.Run(() =>
            {
                dispatcher.PostCallback(p => calls.Add("later " + (Thread.CurrentThread.ManagedThreadId == uiThread)), null, 200);
                dispatcher.PostCallback(p => calls.Add("first " + p), 1, 0);
                dispatcher.PostCallback(p => calls.Add("second " + p), 2, 0);
                // Posting runs nothing at once, so the list is still empty until the message loop
                // gets control back.
                Assert.Empty(calls);
            });

            Assert.True(ui.WaitFor(() => calls.Count == 3));
            // Waiting on after all three have run gives any repeated callback time to show up as a
            // fourth entry.
            ui.Wait(300);
            // The handle is read before Dispose so the window can still be checked after it is
            // gone.
            IntPtr handle = dispatcher.Handle;
            ui.Run(() => dispatcher.Dispose());
            Assert.Equal(new[] { "first 1", "second 2", "later True" }, calls);
            Assert.False(ui.Run(() => Win32.IsWindow(handle)));
        }
    }
}
