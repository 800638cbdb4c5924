using System;
using ElsaVia;
using Tests.Shared;
using Xunit;

namespace ElsaVia.Tests
{
    public class FormsManagerTests
    {
        readonly UiThread ui = UiThread.Instance;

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
                foreach (HostWindow host in new[] { second, first })
                {
                    ui.Run(() => Win32.Send(host.Handle, Win32.WM_ACTIVATE, (IntPtr)1, IntPtr.Zero));
                    Assert.Same(host, ui.Run(() => form.Owner));
                }
                ui.Run(() => Win32.SetPos(first.Handle, IntPtr.Zero, 0, 0, 0, 0, 0x80 | 0x17));
                Assert.Null(ui.Run(() => form.Owner));

                var receiver = (System.Windows.Forms.NativeWindow)typeof(FormsManager)
                    .GetField("receiver", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(manager);
                IntPtr receiverHandle = receiver.Handle;
                ui.Run(() => FormsManager.DisposeStatic());
                Assert.False(ui.Run(() => Win32.IsWindow(receiverHandle)));
                ui.Run(() => Win32.Send(second.Handle, Win32.WM_ACTIVATE, (IntPtr)1, IntPtr.Zero));
                Assert.Null(ui.Run(() => form.Owner));
                Assert.NotSame(manager, ui.Run(() => FormsManager.GetInstance()));
            }
            finally
            {
                ui.Run(() => { form.Close(); first.Close(); second.Close(); });
            }
        }
    }
}
