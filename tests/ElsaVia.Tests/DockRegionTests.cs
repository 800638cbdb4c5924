/*
 * Checks how a ToolForm applies a dock position handed to it through ParamRestore when shown. It
 * also checks that the dock is reported back through ParamStore when the form closes, and that a
 * second form asking for an edge that is already taken stays floating.
 */
using System.Drawing;
using System.Windows.Forms;
using ElsaVia;
using Tests.Shared;
using Xunit;

namespace ElsaVia.Tests
{
    public class DockRegionTests
    {
        readonly UiThread ui = UiThread.Instance;

        /// <summary>
        /// Attaches the restore handler before Show, so the given position and dock are in place
        /// when the form first appears.
        /// </summary>
        static ToolForm Restored(Rectangle position, FloatingDock dock)
        {
            var form = new ToolForm();
            form.ParamRestore += (ref Rectangle pos, ref FloatingDock d) => { pos = position; d = dock; };
            form.Show();
            return form;
        }

        [Fact]
        public void RestoredRightDockTakesAtMostAThirdOfTheWorkAreaAndIsStoredOnClose()
        {
            Rectangle work = Screen.PrimaryScreen.WorkingArea;
            // The expected docked bounds stick out one pixel past the work area on top, right and
            // bottom, and are a third of its width plus two. With a work area from 0 to 1920, this
            // gives left 1279, right 1921 and width 642.
            Rectangle area = Rectangle.FromLTRB(work.Right - work.Width / 3 - 1, work.Top - 1, work.Right + 1, work.Bottom + 1);
            FloatingDock stored = FloatingDock.None;
            // The full work width is asked for, so equality with area shows the width was cut back
            // to a third.
            ToolForm form = ui.Run(() => Restored(new Rectangle(area.Location, new Size(work.Width, 100)), FloatingDock.Right));
            form.ParamStore += (ref Rectangle pos, ref FloatingDock dock) => stored = dock;

            Assert.Equal(area, ui.Run(() => form.Bounds));
            ui.Run(() => form.Close());
            Assert.Equal(FloatingDock.Right, stored);
        }

        [Fact]
        public void AnEdgeTakesOneForm()
        {
            Rectangle work = Screen.PrimaryScreen.WorkingArea;
            ToolForm docked = ui.Run(() => Restored(new Rectangle(work.Location, new Size(100, 100)), FloatingDock.Top));
            ToolForm second = ui.Run(() => Restored(new Rectangle(work.Left + 50, work.Top + 50, 100, 100), FloatingDock.Top));
            try
            {
                // The top-docked form spans the work width plus one pixel past each side.
                Assert.Equal(work.Width + 2, ui.Run(() => docked.Width));
                // The second form also asked for Top, but it keeps exactly its requested floating
                // bounds.
                Assert.Equal(new Rectangle(work.Left + 50, work.Top + 50, 100, 100), ui.Run(() => second.Bounds));
            }
            finally
            {
                ui.Run(() => { docked.Close(); second.Close(); });
            }
        }
    }
}
