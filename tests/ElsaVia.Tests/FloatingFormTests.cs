/*
 * Defines ToolForm, a FloatingForm that starts at fixed bounds and posts one callback through its
 * own AsyncDispatcher once shown. The tests check that the form is owned by an open HostWindow and
 * clamps its minimum size. They also check its borderless frame hit tests, and that ShowDialog
 * with range support reacts to host clicks only while the dialog is open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ElsaVia;
using Tests.Shared;
using Xunit;

namespace ElsaVia.Tests
{
    /// <summary>
    /// Test form used by every test class here, which all reach its public fields directly.
    /// </summary>
    public class ToolForm : FloatingForm
    {
        public AsyncDispatcher Dispatcher;
        public int Callbacks;

        public ToolForm()
        {
            // A manual start position keeps the bounds below from being replaced when the form is
            // shown.
            this.StartPosition = FormStartPosition.Manual;
            this.SetBounds(450, 300, 200, 150);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // The dispatcher is created here and disposed in OnFormClosed, so its lifetime matches
            // the shown form.
            Dispatcher = new AsyncDispatcher();
            Dispatcher.PostCallback(p => Callbacks++, null, 0);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            Dispatcher.Dispose();
            base.OnFormClosed(e);
        }
    }

    public class FloatingFormTests
    {
        readonly UiThread ui = UiThread.Instance;

        [Fact]
        public void ShowsOwnedByTheHostWindowWithItsMinimumSizeAndRunsPostedCallbacks()
        {
            HostWindow host = ui.Run(() => { var h = new HostWindow(); h.Show(); return h; });
            ToolForm form = ui.Run(() => { var f = new ToolForm(); f.Show(); return f; });
            try
            {
                // The callback counter reaching 1 shows the posted callback ran once the message
                // loop got control.
                Assert.True(ui.WaitFor(() => form.Callbacks == 1));
                ui.Run(() =>
                {
                    Assert.Equal(host.Handle, form.OwnerHandle);
                    Assert.Same(host, form.Owner);
                    form.MinimumSize = new Size(10, 100);
                    // A minimum width of 10 comes back as 70 while the height of 100 is kept, so
                    // small widths are raised.
                    Assert.Equal(new Size(70, 100), form.MinimumSize);
                });
            }
            finally
            {
                ui.Run(() => { form.Close(); host.Close(); });
            }
        }

        [Fact]
        public void FlatFrameHasItsOwnCaptionAndCloseButton()
        {
            ToolForm form = ui.Run(() => { var f = new ToolForm(); f.Show(); return f; });
            try
            {
                ui.Run(() =>
                {
                    Rectangle client = form.RectangleToScreen(form.ClientRectangle);
                    Assert.Equal(FormBorderStyle.None, form.FormBorderStyle);
                    // The client area is inset 8 on the left, right and bottom and 32 at the top,
                    // where the caption band sits.
                    Assert.Equal(new Rectangle(form.Left + 8, form.Top + 32, form.Width - 16, form.Height - 40), client);
                    Assert.Equal((IntPtr)Win32.HTCAPTION, Win32.Send(form.Handle, Win32.WM_NCHITTEST, IntPtr.Zero, Win32.Point(form.Left + 60, form.Top + 16)));
                    // Near the right end of the caption band the hit test reports the close button
                    // instead.
                    Assert.Equal((IntPtr)Win32.HTCLOSE, Win32.Send(form.Handle, Win32.WM_NCHITTEST, IntPtr.Zero, Win32.Point(form.Right - 20, form.Top + 16)));
                });
            }
            finally
            {
                ui.Run(() => form.Close());
            }
        }

        [Fact]
        public void ShowDialogWithRangeSupportTracksClicksOnTheHostOnlyWhileOpen()
        {
            HostWindow host = ui.Run(() => { var h = new HostWindow(); h.Show(); return h; });
            ToolForm form = ui.Run(() => new ToolForm());
            int rangeDialogs = 0;
            // A WM_SETCURSOR lParam carries the mouse message in its high word and the hit test
            // code in its low word.
            IntPtr click = (IntPtr)((Win32.WM_LBUTTONDOWN << 16) | Win32.HTERROR);
            // Closing the form inside the handler ends the modal ShowDialog call below.
            form.SelectionManager.ShowRangeDialog += () => { rangeDialogs++; form.Close(); };
            form.Shown += (s, e) => Win32.Send(host.Handle, Win32.WM_SETCURSOR, host.Handle, click);
            try
            {
                // ShowDialog blocks until the form closes; the Shown handler's host click opens
                // the range dialog, which closes it.
                ui.Run(() => form.ShowDialog(host, true));
                Assert.Equal(1, rangeDialogs);
                ui.Run(() => Win32.Send(host.Handle, Win32.WM_SETCURSOR, host.Handle, click));
                ui.Wait(100);
                // The same click sent after the dialog has closed no longer raises
                // ShowRangeDialog.
                Assert.Equal(1, rangeDialogs);
            }
            finally
            {
                ui.Run(() => host.Close());
            }
        }
    }
}
