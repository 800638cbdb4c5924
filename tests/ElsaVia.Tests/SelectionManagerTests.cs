/*
 * Tests the SelectionManager of a ToolForm shown modally over a host window. One test drives range
 * picking with a host window message and an edit of class EDTBX, and checks the order of the
 * events the manager raises. The other checks that a control of class bosa_sdm_XL9 keeps its size
 * when moved while the form is up. ShowDialog is started with ui.Begin because it blocks, and the
 * tests then poll with WaitFor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ElsaVia;
using Tests.Shared;
using Xunit;

namespace ElsaVia.Tests
{
    public class SelectionManagerTests
    {
        readonly UiThread ui = UiThread.Instance;

        [Fact]
        public void RangePickingWithoutExcelsRangeBoxReplaysTheClickAndReportsTheAddress()
        {
            HostWindow host = ui.Run(() => { var h = new HostWindow(); h.Show(); return h; });
            var edit = new ClassControl("EDTBX");
            ToolForm form = ui.Run(() => { host.Controls.Add(edit); return new ToolForm(); });
            // Handlers run on the UI thread and append in order, so the list records the manager's
            // events interleaved with the sheet's own mouse down.
            var events = new List<string>();
            host.Sheet.MouseDown += (s, e) => events.Add("sheet click");
            form.SelectionManager.ShowRangeDialog += () => events.Add("range dialog");
            form.SelectionManager.RangeSelected += address => events.Add("selected " + address);
            // Closing the form from ShowSelection ends the modal loop; the cancel flag is logged
            // with the address, and the final expectation shows it as True.
            form.SelectionManager.ShowSelection += (address, cancel) => { events.Add("shown " + address + " " + cancel); form.Close(); };
            ui.Begin(() => form.ShowDialog(host, true));
            try
            {
                Assert.True(ui.WaitFor(() => form.Visible));
                // lParam carries HTERROR in its low word and WM_LBUTTONDOWN in its high word. This
                // is expected to raise the range dialog event and then replay the click onto the
                // sheet, making two events.
                ui.Run(() => Win32.Send(host.Handle, Win32.WM_SETCURSOR, host.Handle, (IntPtr)((Win32.WM_LBUTTONDOWN << 16) | Win32.HTERROR)));
                Assert.True(ui.WaitFor(() => events.Count == 2));
                Assert.True(form.SelectionManager.Active);

                // Excel writes the picked address into the range box's edit
                ui.Run(() =>
                {
                    edit.Text = "==Sheet1!$A$1:$B$3";
                    // The text is set first and the WM_SETTEXT sent afterwards has a zero lParam,
                    // so it only signals the change; the address reported drops the leading "==",
                    // as the expected list shows.
                    Win32.Send(edit.Handle, Win32.WM_SETTEXT, IntPtr.Zero, IntPtr.Zero);
                });
                Assert.True(ui.WaitFor(() => events.Count == 3));

                // Escape is posted, not sent, so it arrives through the modal form's own loop; it
                // is expected to end picking, after which ShowSelection closes the form.
                ui.Run(() => Win32.Post(form.Handle, Win32.WM_KEYDOWN, (IntPtr)Keys.Escape, IntPtr.Zero));
                Assert.True(ui.WaitFor(() => !form.Visible));
                Assert.False(form.SelectionManager.Active);
                Assert.Equal(new[] { "range dialog", "sheet click", "selected Sheet1!$A$1:$B$3", "shown Sheet1!$A$1:$B$3 True" }, events);
            }
            finally
            {
                ui.Run(() => host.Close());
            }
        }

        [Fact]
        public void ExcelsRangeBoxKeepsItsSizeWhenMovedWhilePicking()
        {
            HostWindow host = ui.Run(() => { var h = new HostWindow(); h.Show(); return h; });
            var box = new ClassControl("bosa_sdm_XL9");
            ToolForm form = ui.Run(() => { box.SetBounds(10, 10, 120, 80); host.Controls.Add(box); return new ToolForm(); });
            ui.Begin(() => form.ShowDialog(host, true));
            try
            {
                Assert.True(ui.WaitFor(() => form.Visible));
                // Moves the box from 10,10 to 30,20 with flags 0x14 while passing the same 120 by
                // 80 size; the assertion expects the position to change and the size to stay.
                ui.Run(() => Win32.SetPos(box.Handle, IntPtr.Zero, 30, 20, 120, 80, 0x14));
                Assert.Equal(new Rectangle(30, 20, 120, 80), ui.Run(() => box.Bounds));
            }
            finally
            {
                ui.Run(() => { form.Close(); host.Close(); });
            }
        }
    }
}
