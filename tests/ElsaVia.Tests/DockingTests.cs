/*
 * Drives ToolForm docking by posting the mouse and caption messages a drag would produce, then
 * reading the resulting bounds. The checks cover four cases: a drop near the left edge docks the
 * form there, a one-pixel pointer move on a docked form does not undock it, a real drag restores
 * the floating size, and a MoveToDock handler can cancel a dock. Each step runs on the UI thread,
 * with short waits so posted messages get handled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ElsaVia;
using Tests.Shared;
using Xunit;

namespace ElsaVia.Tests
{
    public class DockingTests
    {
        readonly UiThread ui = UiThread.Instance;

        /// <summary>
        /// Drags the form by its caption to a point as the user would: the pointer moves there, the form follows,
        /// and the button is released.
        /// </summary>
        void DropAt(ToolForm form, Point pt)
        {
            ui.Run(() =>
            {
                Cursor.Position = pt;
                // Places the form so the pointer sits 30 right of and 10 below its top-left
                // corner, inside the caption.
                form.Location = new Point(pt.X - 30, pt.Y - 10);
                Win32.Post(form.Handle, Win32.WM_LBUTTONUP, IntPtr.Zero, IntPtr.Zero);
            });
            // The button-up is only posted, so the wait lets the loop handle it before the caller
            // reads the bounds.
            ui.Wait(100);
        }

        [Fact]
        public void FormDroppedOnTheLeftEdgeDocksThereAndDraggedOutUndocksToItsFloatingSize()
        {
            ToolForm form = ui.Run(() => { var f = new ToolForm(); f.Show(); return f; });
            Rectangle work = Screen.PrimaryScreen.WorkingArea;
            Size floating = ui.Run(() => form.Size);
            try
            {
                DropAt(form, new Point(work.Left + 5, work.Top + 100));
                // The docked rectangle is a third of the work width, with one pixel outside on the
                // left, top and bottom. For a work area of 0 to 1920, it runs from -1 to 641.
                Rectangle docked = Rectangle.FromLTRB(work.Left - 1, work.Top - 1, work.Left + work.Width / 3 + 1, work.Bottom + 1);
                Assert.Equal(docked, ui.Run(() => form.Bounds));

                // the caption pressed on its first column, left of the screen, and the pointer one pixel away: no drag-away
                ui.Run(() =>
                {
                    // work.Left - 1 is the docked form's own left edge, so the press lands on the
                    // caption's first column.
                    Win32.Post(form.Handle, Win32.WM_NCLBUTTONDOWN, (IntPtr)Win32.HTCAPTION, Win32.Point(work.Left - 1, work.Top + 10));
                    Cursor.Position = new Point(work.Left, work.Top + 10);
                    Win32.Post(form.Handle, Win32.WM_MOUSEMOVE, (IntPtr)Win32.MK_LBUTTON, IntPtr.Zero);
                });
                ui.Wait(100);
                // The window is moved directly as a drag would move it; unchanged bounds
                // afterwards show it stayed docked.
                ui.Run(() => Win32.SetPos(form.Handle, IntPtr.Zero, work.Left + 20, work.Top + 20, form.Width, form.Height, 0x14));
                Assert.Equal(docked, ui.Run(() => form.Bounds));

                Point grip = new Point(work.Left + 50, work.Top + 10);
                ui.Run(() =>
                {
                    Win32.Post(form.Handle, Win32.WM_NCLBUTTONDOWN, (IntPtr)Win32.HTCAPTION, Win32.Point(grip.X, grip.Y));
                    // The pointer moves 200 right and 100 down from the grip, well beyond a
                    // one-pixel nudge.
                    Cursor.Position = new Point(grip.X + 200, grip.Y + 100);
                    Win32.Post(form.Handle, Win32.WM_MOUSEMOVE, (IntPtr)Win32.MK_LBUTTON, IntPtr.Zero);
                });
                ui.Wait(100);
                // The window follows 170 and 90 away; the check is that it takes back the size it
                // had before docking.
                ui.Run(() => Win32.SetPos(form.Handle, IntPtr.Zero, grip.X + 170, grip.Y + 90, form.Width, form.Height, 0x14));
                Assert.Equal(floating, ui.Run(() => form.Size));
            }
            finally
            {
                ui.Run(() => form.Close());
            }
        }

        [Fact]
        public void MoveToDockCanCancelDocking()
        {
            ToolForm form = ui.Run(() => { var f = new ToolForm(); f.Show(); return f; });
            Rectangle work = Screen.PrimaryScreen.WorkingArea;
            Size floating = ui.Run(() => form.Size);
            FloatingDock asked = FloatingDock.None;
            // The handler records which dock was proposed and vetoes it.
            form.MoveToDock += (FloatingDock dock, ref bool cancel) => { asked = dock; cancel = true; };
            try
            {
                // Dropping 2 pixels below the top of the work area proposes Top.
                DropAt(form, new Point(work.Left + 200, work.Top + 2));
                Assert.Equal(FloatingDock.Top, asked);
                // DropAt left the form at the drop point minus 30 and 10, so the cancelled form
                // keeps that spot and its floating size.
                Assert.Equal(new Rectangle(new Point(work.Left + 170, work.Top - 8), floating), ui.Run(() => form.Bounds));
            }
            finally
            {
                ui.Run(() => form.Close());
            }
        }
    }
}
