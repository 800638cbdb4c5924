/*
 * Tests the process-wide FormsManager against host windows of class XLMAIN on the shared UI
 * thread. One test checks that GetInstance hands out a single manager and that a shown ToolForm is
 * re-owned by whichever host last got WM_ACTIVATE. It also checks that DisposeStatic, or a
 * balanced Register and Unregister, ends that manager and destroys its receiver window. A second
 * test checks what the host's procedure slot holds after another subclasser stacks its own
 * procedure on the host mid-message. Window calls go through ui.Run so they happen on the thread
 * that owns the windows.
 */
using System;
using System.Runtime.InteropServices;
using ElsaVia;
using Tests.Shared;
using Xunit;

namespace ElsaVia.Tests
{
    public class FormsManagerTests
    {
        /// <summary>
        /// Shared by every test class, so all windows live on one thread with a running message
        /// loop; Run blocks until the action has finished there.
        /// </summary>
        readonly UiThread ui = UiThread.Instance;

        /// <summary>
        /// Matches a Win32 window procedure, so a lambda can be turned into a native function
        /// pointer for SetLongPtr.
        /// </summary>
        delegate IntPtr WindowProc(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// A host that another add-in subclasses on WM_GETMINMAXINFO, knowing nothing of ElsaVia's handover.
        /// </summary>
        class ForeignSubclassedHost : HostWindow
        {
            /// <summary>
            /// Held in a field so the delegate stays reachable while its function pointer is
            /// installed in the window; the test also reads it to see that the subclass happened.
            /// </summary>
            public WindowProc Foreign;

            protected override void WndProc(ref System.Windows.Forms.Message m)
            {
                // Only on the first message of this kind, it reads whatever procedure sits at
                // index -4 at that moment and installs its own over it. Its own procedure forwards
                // every message to the one it read, through CallProc, and nothing here ever puts
                // the old one back.
                if (m.Msg == 0x24 && Foreign == null)
                {
                    IntPtr below = Win32.GetLongPtr(Handle, -4);
                    Foreign = (h, msg, w, l) => Win32.CallProc(below, h, msg, w, l);
                    Win32.SetLongPtr(Handle, -4, Marshal.GetFunctionPointerForDelegate(Foreign));
                }
                // The message still goes on to the form's normal handling after the swap.
                base.WndProc(ref m);
            }
        }

        [Fact]
        public void OneManagerPerProcessReownsRegisteredFormsToTheActiveHostUntilDisposed()
        {
            HostWindow first = ui.Run(() => { var h = new HostWindow(); h.Show(); return h; });
            HostWindow second = ui.Run(() => { var h = new HostWindow(); h.Show(); return h; });
            ToolForm form = ui.Run(() => { var f = new ToolForm(); f.Show(); return f; });
            try
            {
                FormsManager manager = ui.Run(() => FormsManager.GetInstance());
                Assert.Same(manager, ui.Run(() => FormsManager.GetInstance()));
                // Hosts are activated second first, then first; after each WM_ACTIVATE with a
                // non-zero wParam, the form's owner is expected to be that host, so ownership
                // follows activation rather than creation order.
                foreach (HostWindow host in new[] { second, first })
                {
                    ui.Run(() => Win32.Send(host.Handle, Win32.WM_ACTIVATE, (IntPtr)1, IntPtr.Zero));
                    Assert.Same(host, ui.Run(() => form.Owner));
                }
                // A SetPos call on the owning host with these flags is expected to leave the form
                // with no owner.
                ui.Run(() => Win32.SetPos(first.Handle, IntPtr.Zero, 0, 0, 0, 0, 0x80 | 0x17));
                Assert.Null(ui.Run(() => form.Owner));

                // The private receiver is read through reflection only for its handle, so the test
                // can check after DisposeStatic that the native window no longer exists.
                var receiver = (System.Windows.Forms.NativeWindow)typeof(FormsManager)
                    .GetField("receiver", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(manager);
                IntPtr receiverHandle = receiver.Handle;
                ui.Run(() => FormsManager.DisposeStatic());
                Assert.False(ui.Run(() => Win32.IsWindow(receiverHandle)));
                // Once disposed, the old manager must no longer react to activation, and
                // GetInstance must build a new manager.
                ui.Run(() => Win32.Send(second.Handle, Win32.WM_ACTIVATE, (IntPtr)1, IntPtr.Zero));
                Assert.Null(ui.Run(() => form.Owner));
                Assert.NotSame(manager, ui.Run(() => FormsManager.GetInstance()));

                // a balanced Register and Unregister disposes the manager; the next one asked for is a new one
                FormsManager registered = ui.Run(() => FormsManager.GetInstance());
                ui.Run(() => { registered.Register(); registered.Unregister(); });
                Assert.NotSame(registered, ui.Run(() => FormsManager.GetInstance()));
            }
            finally
            {
                // Cleanup runs on the UI thread even after a failed assertion, so later tests on
                // the shared thread do not inherit open windows.
                ui.Run(() => { form.Close(); first.Close(); second.Close(); });
            }
        }

        [Fact]
        public void SubclassOfTheHostLeavesUnderASubclasserThatKnowsNothingOfIt()
        {
            ForeignSubclassedHost host = ui.Run(() => { var h = new ForeignSubclassedHost(); h.Show(); return h; });
            // Unmanaged memory is passed as the message's lParam so its handler has a buffer to
            // work on; it is freed in finally.
            IntPtr minMaxInfo = Marshal.AllocHGlobal(40);
            try
            {
                // original is the value at index -4 right after GetInstance; after the foreign
                // procedure has been stacked during the sent message, the test expects that slot
                // to read the same value again.
                IntPtr original = ui.Run(() => { FormsManager.GetInstance(); return Win32.GetLongPtr(host.Handle, -4); });
                ui.Run(() => Win32.Send(host.Handle, 0x24, IntPtr.Zero, minMaxInfo));
                Assert.NotNull(host.Foreign);
                Assert.Equal(original, ui.Run(() => Win32.GetLongPtr(host.Handle, -4)));
            }
            finally
            {
                ui.Run(() => host.Close());
                Marshal.FreeHGlobal(minMaxInfo);
            }
        }
    }
}
