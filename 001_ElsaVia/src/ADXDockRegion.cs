/*
 * Models one edge of a monitor's work area that floating forms can dock to. A region is built from
 * its OBDELIXMonitorRegion, tracks the forms docked in it, and draws a translucent green overlay
 * over its dock area while a drag is in progress. ShowLayout sizes the overlay and makes this
 * region the single highlighted one, which hides the overlay of the region highlighted before it.
 * Edge subclasses supply the geometry: which hit-test values resize them, how a drag delta changes
 * the area, and how much of the edge they reserve when they hold forms.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

using ElsaVia.API;

namespace ElsaVia
{
    /// <summary>
    /// Adx docking region
    /// </summary>
    public class ADXDockRegion
    {
        /// <summary>
        /// Shared by every region, so across all regions at most one overlay is left shown through
        /// HighLightedRegion.
        /// </summary>
        private static ADXDockRegion highLightedRegion;

        /// <summary>
        /// Forms currently docked here; an empty list means the region is free and its area may be
        /// resized to fit the next form.
        /// </summary>
        protected List<FloatingForm> forms;

        /// <summary>
        /// Overlay window, created on the first ShowLayout and set back to null by HideLayout.
        /// </summary>
        private ADXRegionLayout layout;

        /// <summary>
        /// Hot area for mouse move detect
        /// </summary>
        public Rectangle HotArea { get; protected set; }
        /// <summary>
        /// Docking area
        /// </summary>
        public Rectangle DockArea { get; protected set; }
        /// <summary>
        /// Parent OBDELIXMonitorRegion
        /// </summary>
        internal OBDELIXMonitorRegion Parent { get; private set; }
        /// <summary>
        /// Corresponding FloatingDock
        /// </summary>
        public FloatingDock Dock { get; protected set; }

        /// <summary>
        /// Upper bound for the docked extent: a third of the work area's width, or of its height
        /// for the top and bottom regions.
        /// </summary>
        public int MaxSize { get; protected set; }

        /// <summary>
        /// True only while no form is docked, so the same test as IsEmpty.
        /// </summary>
        internal bool Enabled
        {
            get { return this.forms.Count <= 0; }
        }

        internal static ADXDockRegion HighLightedRegion
        {
            get { return highLightedRegion; }
            // Assigning the same region does nothing; assigning another region (or null) first
            // hides and disposes the previous region's overlay.
            set
            {
                if (highLightedRegion != value)
                {
                    if (highLightedRegion != null)
                    {
                        highLightedRegion.HideLayout();
                    }

                    highLightedRegion = value;
                }
            }
        }        

        /// <summary>
        /// Reads Parent.WorkArea at once, so parent must not be null.
        /// </summary>
        internal ADXDockRegion(OBDELIXMonitorRegion parent)
        {
            this.Parent = parent;
            this.MaxSize = Parent.WorkArea.Width / 3;
            this.forms = new List<FloatingForm>();
        }

        internal void AddForm(FloatingForm form)
        {
            this.forms.Add(form);
        }

        internal void RemoveForm(FloatingForm form)
        {
            this.forms.Remove(form);
        }

        internal bool IsEmpty()
        {
            return this.forms.Count <= 0;
        }

        #region override methods

        /// <summary>
        /// The base keeps the current DockArea and ignores the size; subclasses clamp one dimension
        /// of the size to MaxSize.
        /// </summary>
        internal virtual Rectangle GetArea(Size size)
        {
            return DockArea;
        }

        internal virtual void SetArea(Size size)
        {
            this.DockArea = this.GetArea(size);
        }

        /// <summary>
        /// Lets an edge region force a docked form's width or height to match the dock area; the
        /// base leaves the rectangle unchanged.
        /// </summary>
        internal virtual void SetFormUserSize(ref Rectangle rect)
        {
            //Do nothing
        }

        /// <summary>
        /// Says whether a resize grip on a docked form belongs to this region's free edge; the base
        /// accepts none.
        /// </summary>
        internal virtual bool CheckHitTest(WinAPI.HitTestValues hitTest)
        {
            return false;
        }

        /// <summary>
        /// A drag tears a form out of the dock only past 10 pixels on either axis: an offset of
        /// (11, 0) returns true, (10, -10) returns false.
        /// </summary>
        internal virtual bool CheckAvulsion(int offsetX, int offsetY)
        {
            return (Math.Abs(offsetX) > 10 || Math.Abs(offsetY) > 10);
        }

        internal void ShowLayout(IntPtr formHandle)
        {
            WinAPI.RECT rect;
            WinAPI.GetWindowRect(formHandle, out rect);
            ShowLayout(formHandle, rect);
        }

        /// <summary>
        /// formRect gives the size of the dragged form, used to size the dock area.
        /// </summary>
        internal void ShowLayout(IntPtr formHandle, WinAPI.RECT formRect)
        {
            if (layout == null)
            {
                layout = new ADXRegionLayout();
            }

            // An occupied region keeps its current size, so the overlay shows the existing dock
            // rather than the dragged form's size.
            if (this.forms.Count <= 0)
            {
                DockArea = GetArea(formRect.Size());
            }
            
            // Done before positioning, so the previously highlighted region's overlay is gone
            // before this one moves into place.
            ADXDockRegion.HighLightedRegion = this;
            layout.UpdatePos(this.DockArea.ToWINDOWPOS());
        }

        /// <summary>
        /// The overlay is disposed, not just hidden, so the next ShowLayout builds a new one.
        /// </summary>
        internal void HideLayout()
        {
            if (layout != null)
            {
                layout.Hide();
                layout.Dispose();
                layout = null;
            }
        }

        /// <summary>
        /// Reports whether a resize by delta leaves the dock within limits; the base allows any
        /// delta.
        /// </summary>
        internal virtual bool CheckConstraints(Point delta, Size minSize)
        {            
            return true;
        }

        /// <summary>
        /// Subclasses change DockArea first and then call this to move the overlay, if one is
        /// showing, to match.
        /// </summary>
        internal virtual void UpdateLayout(Point delta)
        {
            if (layout != null)
            {
                layout.UpdatePos(this.DockArea.ToWINDOWPOS());
            }
        }

        /// <summary>
        /// area holds per-edge thicknesses; a region that holds forms raises its edge to its own
        /// dock extent, and the base adds nothing.
        /// </summary>
        internal virtual void GetReservedArea(ref WinAPI.RECT area)
        {
            //Do nothing
        }

        #endregion

        /// <summary>
        /// Runs action once per docked form in list order; adding or removing forms from inside
        /// action makes the List enumerator throw.
        /// </summary>
        public void GetForm(Action<FloatingForm> action)
        {
            foreach (FloatingForm form in this.forms)
            {
                action(form);
            }
        }
    }

    /// <summary>
    /// Left docking region
    /// </summary>
    public class ADXDockLeftRegion : ADXDockRegion
    {       
        /// <summary>
        /// Starts as the full-height left third of the work area.
        /// </summary>
        internal ADXDockLeftRegion(OBDELIXMonitorRegion parent)
            : base(parent) 
        {       
            Dock = FloatingDock.Left;
            this.MaxSize = Parent.WorkArea.Width / 3;

            Rectangle rect = parent.WorkArea;
            this.DockArea = new Rectangle(rect.Left,
                                          rect.Top,
                                          rect.Width/3,
                                          rect.Height);

            Rectangle full = parent.FullArea;
            // Hot strip runs from the monitor's left edge to 20 pixels inside the work area; with
            // full.Left 0 and rect.Left 40 it is 60 pixels wide.
            this.HotArea = new Rectangle(full.Left,
                                         rect.Top,
                                         rect.Left - full.Left + 20,
                                         rect.Height);
        }

        /// <summary>
        /// Keeps the left edge and clamps width: with MaxSize 640, a 500-wide form gives 500 and an
        /// 800-wide form gives 640.
        /// </summary>
        internal override Rectangle GetArea(Size size)
        {
            Rectangle rect = this.DockArea;
            rect.Width = (size.Width < this.MaxSize ? size.Width : this.MaxSize);

            return rect;
        }

        /// <summary>
        /// Only the right edge faces the rest of the screen, so only HTRIGHT resizes this region.
        /// </summary>
        internal override bool CheckHitTest(WinAPI.HitTestValues hitTest)
        {
            return hitTest == WinAPI.HitTestValues.HTRIGHT;
        }

        /// <summary>
        /// Dragging right grows the width: width 300 and delta.X 50 give 350, accepted when
        /// minSize.Width &lt; 350 &lt; MaxSize.
        /// </summary>
        internal override bool CheckConstraints(Point delta, Size minSize)
        {
            int width = DockArea.Width + delta.X;
            return width > minSize.Width && width < MaxSize;
        }

        internal override void UpdateLayout(Point delta)
        {
            DockArea = new Rectangle(this.DockArea.X,
                                     this.DockArea.Y,
                                     this.DockArea.Width + delta.X,
                                     this.DockArea.Height);
            base.UpdateLayout(delta);
        }

        /// <summary>
        /// Does nothing while the region is empty; otherwise the left thickness becomes at least
        /// the dock width.
        /// </summary>
        internal override void GetReservedArea(ref WinAPI.RECT area)
        {
            if (this.forms.Count > 0)
            {
                if (this.DockArea.Width > area.Left)
                {
                    area.Left = this.DockArea.Width;
                }
            }
        }

        internal override void SetFormUserSize(ref Rectangle rect)
        {
            rect.Width = this.DockArea.Width;
        }
    }

    /// <summary>
    /// Top docking region
    /// </summary>
    public class ADXDockTopRegion : ADXDockRegion
    {
        /// <summary>
        /// Starts as the full-width top third of the work area.
        /// </summary>
        internal ADXDockTopRegion(OBDELIXMonitorRegion parent)
            : base(parent)
        {
            Dock = FloatingDock.Top;
            this.MaxSize = Parent.WorkArea.Height / 3;

            Rectangle rect = parent.WorkArea;
            this.DockArea = new Rectangle(rect.Left,
                                          rect.Top,
                                          rect.Width,
                                          rect.Height / 3);

            Rectangle full = parent.FullArea;
            // Hot strip spans from the monitor's top to 5 pixels below the work area's top.
            this.HotArea = new Rectangle(rect.Left,
                                         full.Top,
                                         rect.Width,
                                         rect.Top - full.Top + 5);
        }

        internal override Rectangle GetArea(Size size)
        {
            Rectangle rect = this.DockArea;
            rect.Height = (size.Height < this.MaxSize ? size.Height : this.MaxSize);

            return rect;
        }

        /// <summary>
        /// The bottom edge and both bottom corners face the screen's interior.
        /// </summary>
        internal override bool CheckHitTest(WinAPI.HitTestValues hitTest)
        {
            return hitTest == WinAPI.HitTestValues.HTBOTTOM ||
                   hitTest == WinAPI.HitTestValues.HTBOTTOMLEFT || 
                   hitTest == WinAPI.HitTestValues.HTBOTTOMRIGHT;
        }

        /// <summary>
        /// Dragging down grows the height by delta.Y.
        /// </summary>
        internal override bool CheckConstraints(Point delta, Size minSize)
        {
            int height = DockArea.Height + delta.Y; 
            return height > minSize.Height && height < MaxSize;
        }

        internal override void UpdateLayout(Point delta)
        {
            DockArea = new Rectangle(this.DockArea.X,
                                     this.DockArea.Y,
                                     this.DockArea.Width,
                                     this.DockArea.Height + delta.Y);
            base.UpdateLayout(delta);
        }

        internal override void GetReservedArea(ref WinAPI.RECT area)
        {
            if (this.forms.Count > 0)
            {
                if (this.DockArea.Height > area.Top)
                {
                    area.Top = this.DockArea.Height;
                }
            }
        }

        internal override void SetFormUserSize(ref Rectangle rect)
        {
            rect.Height = this.DockArea.Height;
        }
    }

    /// <summary>
    /// Right docking region
    /// </summary>
    public class ADXDockRightRegion : ADXDockRegion
    {
        /// <summary>
        /// Starts as the full-height right third, so its left edge sits at rect.Right - rect.Width
        /// / 3.
        /// </summary>
        internal ADXDockRightRegion(OBDELIXMonitorRegion parent)
            : base(parent)
        {
            Dock = FloatingDock.Right;
            this.MaxSize = Parent.WorkArea.Width / 3;

            Rectangle rect = parent.WorkArea;
            this.DockArea = new Rectangle(rect.Right - rect.Width / 3,
                                          rect.Top,
                                          rect.Width / 3,
                                          rect.Height);

            Rectangle full = parent.FullArea;
            // Begins 10 pixels inside the work area's right edge and extends to the monitor's
            // right edge.
            this.HotArea = new Rectangle(rect.Right - 10,                                          
                                         rect.Top,                                         
                                         full.Right - rect.Right + 10,
                                         rect.Height);
        }

        /// <summary>
        /// The right edge stays fixed and X moves: with DockArea.Right 1920 and a 500-wide form, X
        /// becomes 1420.
        /// </summary>
        internal override Rectangle GetArea(Size size)
        {            
            int width = (size.Width < this.MaxSize ? size.Width : this.MaxSize);

            return new Rectangle(DockArea.Right - width,
                                 DockArea.Top,
                                 width,
                                 DockArea.Height);
        }

        internal override bool CheckHitTest(WinAPI.HitTestValues hitTest)
        {
            return hitTest == WinAPI.HitTestValues.HTLEFT;
        }

        internal override bool CheckConstraints(Point delta, Size minSize)
        {            
            // Moving the left grip left makes delta.X negative, so width grows: width 300 and
            // delta.X -50 give 350.
            int width = DockArea.Width - delta.X;
            return width > minSize.Width && width < MaxSize;
        }

        internal override void UpdateLayout(Point delta)
        {
            // X moves by delta.X while width shrinks by the same amount, keeping the right edge in
            // place.
            DockArea = new Rectangle(this.DockArea.X + delta.X,
                                     this.DockArea.Y,
                                     this.DockArea.Width - delta.X,
                                     this.DockArea.Height);
            base.UpdateLayout(delta);
        }

        internal override void GetReservedArea(ref WinAPI.RECT area)
        {
            if (this.forms.Count > 0)
            {
                if (this.DockArea.Width > area.Right)
                {
                    area.Right = this.DockArea.Width;
                }
            }
        }

        internal override void SetFormUserSize(ref Rectangle rect)
        {
            rect.Width = this.DockArea.Width;
        }
    }

    /// <summary>
    /// Bottom docking region
    /// </summary>
    public class ADXDockBottomRegion : ADXDockRegion
    {
        /// <summary>
        /// Starts as the full-width bottom third of the work area.
        /// </summary>
        internal ADXDockBottomRegion(OBDELIXMonitorRegion parent)
            : base(parent)
        {
            Dock = FloatingDock.Bottom;
            this.MaxSize = Parent.WorkArea.Height / 3;

            Rectangle rect = parent.WorkArea;
            this.DockArea = new Rectangle(rect.Left,
                                          rect.Bottom - rect.Height / 3,
                                          rect.Width,
                                          rect.Height / 3);

            Rectangle full = parent.FullArea;
            // Begins 10 pixels above the work area's bottom and extends to the monitor's bottom.
            this.HotArea = new Rectangle(rect.Left,
                                         rect.Bottom - 10,
                                         rect.Width,
                                         full.Bottom - rect.Bottom + 10);
        }

        /// <summary>
        /// The bottom edge stays fixed and the top moves up by the clamped height.
        /// </summary>
        internal override Rectangle GetArea(Size size)
        {            
            int height = (size.Height < this.MaxSize ? size.Height : this.MaxSize);

            return new Rectangle(DockArea.Left,
                                 DockArea.Bottom - height,
                                 DockArea.Width,
                                 height);
        }

        internal override bool CheckHitTest(WinAPI.HitTestValues hitTest)
        {
            return hitTest == WinAPI.HitTestValues.HTTOP ||
                   hitTest == WinAPI.HitTestValues.HTTOPLEFT ||
                   hitTest == WinAPI.HitTestValues.HTTOPRIGHT;
        }

        internal override bool CheckConstraints(Point delta, Size minSize)
        {
            // Dragging the top grip up makes delta.Y negative and grows the height.
            int height = DockArea.Height - delta.Y;
            return height > minSize.Height && height < MaxSize;
        }

        internal override void UpdateLayout(Point delta)
        {
            // Y and height change by opposite amounts, so the bottom edge stays put.
            DockArea = new Rectangle(this.DockArea.X,
                                     this.DockArea.Y + delta.Y,
                                     this.DockArea.Width,
                                     this.DockArea.Height - delta.Y);
            base.UpdateLayout(delta);
        }

        internal override void GetReservedArea(ref WinAPI.RECT area)
        {
            if (this.forms.Count > 0)
            {
                if (this.DockArea.Height > area.Bottom)
                {
                    area.Bottom = this.DockArea.Height;
                }
            }
        }

        internal override void SetFormUserSize(ref Rectangle rect)
        {
            rect.Height = this.DockArea.Height;
        }
    }

    /// <summary>
    /// Docking region layout
    /// </summary>
    internal class ADXRegionLayout : LayeredForm
    {
        /// <summary>
        /// 255 * 0.25 is 63.75, and the byte cast truncates it to 63, about a quarter opaque.
        /// </summary>
        public override byte Alpha
        {
            get { return (byte)(255 * 0.25); }
        }

        /// <summary>
        /// The whole overlay is filled with one flat colour, with no border or content.
        /// </summary>
        internal override void Draw(Graphics canvas, Rectangle rect)
        {
            canvas.Clear(Color.Green);
        }        
    }
}
