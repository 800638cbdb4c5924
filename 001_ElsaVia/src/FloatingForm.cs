/*
 * Implements a tool form that can be dragged onto a screen-edge dock region and snapped there,
 * pulled back out, and resized while docked. OnFormLoad registers the form with the FormsManager
 * singleton and subscribes to its message hook. OnFormMove picks the candidate region under the
 * cursor, and a left-button-up seen by the hook posts a private user command, which WndProc turns
 * into SetDock. While docked, WndProc rewrites WM_WINDOWPOSCHANGING to pin the position; when the
 * form is pulled out, it restores the saved user size around the cursor. The hook handler and
 * WndProc share flags and points such as isDocked, isMovingFromDock, isMouseResize, ptStartDrag
 * and userRect, and several steps are deferred through posted messages.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ElsaVia.API;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace ElsaVia
{
    public class FloatingForm : Form
    {
        /// <summary>
        /// Lower bound merged into MinimumSize. A form asking for 50x80 gets 70x80.
        /// </summary>
        static public Size MinSize = new Size(70, 70);
        bool hasShadow = true;
        bool flat = true;
        bool alwaysActive = true;
        /// <summary>
        /// The region the form is attached to while docked. It is null when the form floats.
        /// </summary>
        ADXDockRegion dockRegion;
        /// <summary>
        /// The candidate region under the mouse during a move, or the region restored from settings
        /// on load. SetDock consumes it.
        /// </summary>
        ADXDockRegion expectedRegion;
        bool isDocked;
        bool isMovingFromDock;
        bool isMouseResize;
        /// <summary>
        /// Screen point where a caption drag started while docked. Point.Empty means no such drag.
        /// ID_RESET_MOVING_FROM_DOCK clears it after the button is released.
        /// </summary>
        Point ptStartDrag = Point.Empty;
        Point ptStartResize = Point.Empty;
        /// <summary>
        /// Bounds from before docking. They restore the floating size when the form is pulled out,
        /// and UpdateUserArea hands them to the region.
        /// </summary>
        Rectangle userRect = Rectangle.Empty;
        /// <summary>
        /// Docked bounds, which are the region's DockArea grown by one pixel on each side. The
        /// pull-out offset in WndProc is measured against them.
        /// </summary>
        Rectangle dockRect = Rectangle.Empty;
        NonClientArea ncArea;
        IntPtr thisHandle = IntPtr.Zero;
        GlowFrame glowWindow;

        FormsManager manager;
        SelectionManager selectionManager;
        bool enableDock = true;

        [Browsable(false)]
        internal bool IsDocked
        {
            get { return isDocked; }
            // isMovingFromDock becomes true only on a docked-to-floating change and false on
            // docking. manager is assigned in OnFormLoad, so changing this value relies on the
            // form having loaded.
            set
            {
                if (isDocked != value)
                {
                    isMovingFromDock = (isDocked && !value);
                    isDocked = value;
                    manager.UpdateShadow(OwnerHandle, true);
                }
            }
        }

        [Browsable(false)]
        public virtual IntPtr OwnerHandle
        {
            // The owner is read and written through GWL_HWNDPARENT rather than Form.Owner, so it
            // can be any native window. FRAMECHANGED makes the change take effect without moving,
            // sizing or activating the form.
            get { return WinAPI.GetWindowLongCheckUnicode(this.ThisHandle, (int)GWLSections.GWL_HWNDPARENT); }

            set
            {
                WinAPI.SetWindowLongCheckUnicode(this.ThisHandle, (int)GWLSections.GWL_HWNDPARENT, value);
                WinAPI.SetWindowPos(this.ThisHandle, IntPtr.Zero, 0, 0, 0, 0, SWP.NOSIZE | SWP.NOMOVE | SWP.NOACTIVATE | SWP.FRAMECHANGED);

                if (this.glowWindow != null)
                {
                    WinAPI.SetWindowLongCheckUnicode(this.glowWindow.Handle, (int)GWLSections.GWL_HWNDPARENT, value);
                    // Inserting after ThisHandle keeps the glow window directly below the form in
                    // z-order under the same owner.
                    WinAPI.SetWindowPos(this.glowWindow.Handle, this.ThisHandle, 0, 0, 0, 0, SWP.NOSIZE | SWP.NOMOVE | SWP.NOACTIVATE | SWP.FRAMECHANGED);
                }
            }
        }

        [Browsable(false)]
        internal IntPtr ThisHandle
        {
            get
            {
                if (thisHandle == IntPtr.Zero) thisHandle = this.Handle;
                return thisHandle;
            }
        }

        [Browsable(false)]
        public bool Flat
        {
            get { return flat; }
            set
            {
                flat = value;
            }
        }

        [Browsable(false)]
        public bool EnableDock
        {
            get { return enableDock; }
            set { enableDock = value; }
        }

        [Browsable(false)]
        public virtual bool HasShadow
        {
            get
            {
                return hasShadow;
            }
            // Only a docked form can switch the shadow off. While floating, any assigned value
            // becomes true, and the glow window is refreshed either way.
            set
            {
                if (IsDocked)
                {
                    if (value != hasShadow)
                    {
                        hasShadow = value;
                        if (glowWindow != null) glowWindow.UpdatePos(true);
                    }
                }
                else
                {
                    hasShadow = true;
                    if (glowWindow != null) glowWindow.UpdatePos(true);
                }
            }
        }

        [Browsable(false)]
        public int DPI { get; private set; }

        [Browsable(false)]
        public float DPIFactor { get; private set; }

        [Browsable(false)]
        public SelectionManager SelectionManager
        {
            get { return selectionManager; }
        }

        [Browsable(false)]
        public event ParamStoreHandler ParamStore;

        [Browsable(false)]
        public event ParamStoreHandler ParamRestore;

        [Browsable(false)]
        public event MoveToDockHandler MoveToDock;

        public FloatingForm()
        {
            this.ShowInTaskbar = false;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.TopMost = false;
            this.Load += OnFormLoad;
            this.DPI = (int)Utils.DPI;
            // DPI is relative to the 96-dpi baseline, so 144 dpi gives a factor of 1.5.
            this.DPIFactor = this.DPI / 96f;

            selectionManager = new SelectionManager(this);
        }

        /// <summary>
        /// Hides the base property. Outside the designer a Flat form reports None whatever style is
        /// stored, while the setter still stores the real value.
        /// </summary>
        public FormBorderStyle FormBorderStyle
        {
            get
            {
                if (DesignMode) return base.FormBorderStyle;
                else if (Flat) return FormBorderStyle.None;
                return base.FormBorderStyle;
            }
            set { base.FormBorderStyle = value; }
        }

        protected override void Dispose(bool disposing)
        {
            if (selectionManager != null)
            {
                selectionManager.Dispose();
                selectionManager = null;
            }

            base.Dispose(disposing);
        }

        protected override void DestroyHandle()
        {
            // Detaches from the region, the hook and the manager before the native window goes
            // away, so none of them keep a reference to a dead handle.
            if (dockRegion != null)
            {
                dockRegion.RemoveForm(this);
            }

            FormsManager.GetInstance().GetMessageHookHandler -= OnGetMessageHookHandler;
            FormsManager.GetInstance().UnRegisterForm(this);

            if (glowWindow != null)
            {
                glowWindow.Dispose();
            }

            ncArea = null;

            base.DestroyHandle();
        }

        /// <summary>
        /// Does nothing when docking is disabled. The argument is true for a dock request and false
        /// for a release, as sent by the ID_DOCK command.
        /// </summary>
        void SetDock(bool attach)
        {
            if (!this.enableDock) return;

            if (attach)
            {
                // Attaching needs a floating form and an enabled candidate. The current bounds are
                // saved in userRect before the snap.
                if (!isDocked &&
                     expectedRegion != null &&
                     expectedRegion.Enabled)
                {
                    dockRegion = expectedRegion;
                    dockRegion.AddForm(this);
                    dockRect = dockRegion.DockArea;
                    // For example, a DockArea of (0,0,300,1040) becomes bounds of
                    // (-1,-1,302,1042).
                    dockRect.Inflate(1, 1);
                    userRect = new Rectangle(this.Location.X, this.Location.Y, this.Width, this.Height);

                    this.SetBounds(dockRect.X, dockRect.Y, dockRect.Width, dockRect.Height);
                    FormsManager.GetInstance().UpdateHostPosition(dockRegion, true);
                    // This is set only after SetBounds. Once it is true, WndProc adds NOMOVE to
                    // every position change, and the snap would not move the form.
                    IsDocked = true;
                }
            }
            else
            {
                // Clearing IsDocked first raises isMovingFromDock, so the following position
                // changes resize the form to userRect under the cursor.
                IsDocked = false;
                if (dockRegion != null)
                {
                    dockRegion.RemoveForm(this);
                    FormsManager.GetInstance().UpdateHostPosition(dockRegion, true);
                }

                dockRegion = null;
            }
        }

        public override Size MinimumSize
        {
            get
            {
                Size sz = base.MinimumSize;
                if (sz.Width < MinSize.Width) sz.Width = MinSize.Width;
                if (sz.Height < MinSize.Height) sz.Height = MinSize.Height;

                return sz;
            }
            set { base.MinimumSize = value; }
        }

        /// <summary>
        /// Range-selection tracking runs only while the dialog is open. The finally block stops it
        /// even if ShowDialog throws. The null check covers Dispose having cleared selectionManager
        /// during the modal loop.
        /// </summary>
        public DialogResult ShowDialog(IWin32Window owner, bool xlRangeSupport)
        {
            if (xlRangeSupport) selectionManager.StartTracking();
            DialogResult ret = DialogResult.None;
            try
            {
                ret = this.ShowDialog(owner);
            }
            finally
            {
                if (selectionManager != null && xlRangeSupport) selectionManager.StopTracking();
            }

            return ret;
        }

        public DialogResult ShowDialogEx(IntPtr owner, bool xlRangeSupport)
        {
            return this.ShowDialog(new WindowWrapper(owner), xlRangeSupport);
        }

        protected virtual void OnBeforeDPIChanged()
        {
        }

        protected virtual void OnDPIChanged(int dpi, float dpiFactor)
        {
        }

        internal bool CheckHitTest(WinAPI.HitTestValues hitTest)
        {
            // False when the form is not attached to a region. Otherwise the region decides
            // whether this hit-test edge resizes the docked form.
            return (dockRegion != null &&
                    dockRegion.CheckHitTest(hitTest));
        }

        /// <summary>
        /// With async set, the update is posted to the form's own queue, and WndProc later calls
        /// back here with false.
        /// </summary>
        void UpdateUserArea(bool async)
        {
            if (async)
            {
                ServiceMessages.msgUserCommand.PostMessage(this.ThisHandle, (IntPtr)msgUserCommandWParam.ID_UPDATE_USER_SIZE, IntPtr.Zero);
                return;
            }

            if (this.IsDocked && dockRegion != null)
            {
                // The region may update userRect from the docked layout. The form is then
                // re-snapped to the region area, one pixel larger on each side, and the host is
                // repositioned.
                Rectangle outerArea = dockRegion.DockArea;
                dockRegion.SetFormUserSize(ref userRect);

                // Inflate for halo border
                outerArea.Inflate(1, 1);
                this.SetBounds(outerArea.X, outerArea.Y, outerArea.Width, outerArea.Height);
                FormsManager.GetInstance().UpdateHostPosition(dockRegion, false);
            }
        }

        void OnGetMessageHookHandler(bool pmRemove, Message msg)
        {
            // Only messages for this window that are being removed from the queue are handled, so
            // a message that is merely peeked is not handled twice.
            if (pmRemove && msg.HWnd == this.ThisHandle)
            {
                switch (msg.Msg)
                {
                    case (int)WinAPI.WinMsgs.WM_LBUTTONUP:
                        {
                            // Button release ends every drag or resize. The highlight is cleared
                            // and a pending resize is committed synchronously.
                            ADXDockRegion.HighLightedRegion = null;
                            if (isMouseResize)
                            {
                                UpdateUserArea(false);
                            }

                            isMouseResize = false;

                            if (isMovingFromDock)
                            {
                                // Posted rather than done here, so isMovingFromDock stays set for
                                // position changes still pending from this drag.
                                ServiceMessages.msgUserCommand.PostMessage(msg.HWnd, (IntPtr)msgUserCommandWParam.ID_RESET_MOVING_FROM_DOCK, IntPtr.Zero);
                            }

                            if (this.expectedRegion != null)
                            {
                                // A candidate region left by OnFormMove turns the release into a
                                // dock request. The request is handled in WndProc through
                                // SetDock(true).
                                ServiceMessages.msgUserCommand.PostMessage(msg.HWnd, (IntPtr)msgUserCommandWParam.ID_DOCK, (IntPtr)msgUserCommandLParam.ID_DOCK);
                            }

                            if (ncArea != null)
                            {
                                ncArea.ProcessMessage(Message.Create(msg.HWnd, msg.Msg, msg.WParam, msg.LParam));
                            }
                        }

                        break;

                    case (int)WinAPI.WinMsgs.WM_NCLBUTTONDOWN:
                        {
                            // Only docked forms start a custom drag or resize. A floating form
                            // passes the press to ncArea alone.
                            if (IsDocked)
                            {
                                WinAPI.HitTestValues hitTest = WinAPI.HitTestValues.HTNOWHERE;

                                try
                                {
                                    // The conversion into the hit-test enum is wrapped, and
                                    // HTNOWHERE stays in place if it fails.
                                    hitTest = (WinAPI.HitTestValues)(int)msg.WParam;
                                }
                                catch
                                {
                                    //Ignore 
                                }

                                // LParam packs screen x in the low word and y in the high word, both
                                // signed; e.g. 0x00C80064 gives (100, 200).
                                int xy = msg.LParam.ToInt32();

                                if (hitTest == WinAPI.HitTestValues.HTCAPTION)
                                {
                                    // A press on the caption records where a possible pull-out
                                    // drag starts.
                                    ptStartDrag = new Point((short)(xy & 0xFFFF), (short)((xy >> 16) & 0xFFFF));
                                }
                                else
                                {
                                    if (dockRegion != null && dockRegion.CheckHitTest(hitTest))
                                    {
                                        // A press on an edge the region allows records where the
                                        // resize starts, sizes the region's area to the form, and
                                        // shows the layout. The WM_MOUSEMOVE case then drives the
                                        // resize.
                                        ptStartResize = new Point((short)(xy & 0xFFFF), (short)((xy >> 16) & 0xFFFF));
                                        dockRegion.SetArea(this.Size);
                                        dockRegion.ShowLayout(ThisHandle);
                                        isMouseResize = true;
                                    }
                                }
                            }

                            if (ncArea != null)
                            {
                                ncArea.ProcessMessage(Message.Create(msg.HWnd, msg.Msg, msg.WParam, msg.LParam));
                            }
                        }
                        break;

                    case (int)WinAPI.WinMsgs.WM_MOUSEMOVE:
                        {
                            if (enableDock)
                            {
                                // The comparison is by equality, so only the left button with no
                                // modifier keys counts.
                                if (IsDocked && msg.WParam == (IntPtr)MouseKeys.MK_LBUTTON)
                                {
                                    if (dockRegion != null)
                                    {
                                        Point outerPt = MousePosition;
                                        if (ptStartDrag != Point.Empty)
                                        {
                                            // The region judges whether the distance dragged from
                                            // the start point is enough to pull the form out. If
                                            // it is, a release command is posted, which runs
                                            // SetDock(false).
                                            if (dockRegion.CheckAvulsion(outerPt.X - ptStartDrag.X, outerPt.Y - ptStartDrag.Y))
                                            {
                                                ServiceMessages.msgUserCommand.PostMessage(this.ThisHandle, (IntPtr)msgUserCommandWParam.ID_DOCK, IntPtr.Zero);
                                            }
                                        }
                                        else if (isMouseResize)
                                        {
                                            // The delta is measured from the last accepted point.
                                            // For example, a start at 100 and a mouse at 130 give
                                            // 30. The point only advances when CheckConstraints
                                            // accepts the delta, so rejected movement keeps adding
                                            // up.
                                            Point delta = new Point(outerPt.X - ptStartResize.X, outerPt.Y - ptStartResize.Y);
                                            if (dockRegion.CheckConstraints(delta, this.MinimumSize))
                                            {
                                                dockRegion.UpdateLayout(delta);
                                                ptStartResize = outerPt;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        break;

                    case (int)WinAPI.WinMsgs.WM_NCMOUSEMOVE:
                        {
                            if (ncArea != null)
                            {
                                ncArea.ProcessMessage(Message.Create(msg.HWnd, msg.Msg, msg.WParam, msg.LParam));
                            }
                        }
                        break;
                }
            }
        }

        void OnFormShown(object sender, EventArgs e)
        {
            FormsManager.GetInstance().ResetOwner(this);
        }

        void OnFormLoad(object sender, EventArgs e)
        {
            // In the designer the form does no registration, hooking or restoring.
            if (!DesignMode)
            {
                this.manager = FormsManager.GetInstance();
                if (this.Flat)
                {
                    this.ncArea = new NonClientArea(this);
                    // Goes through the hiding property to the base, so the native window loses its
                    // border while the property keeps reporting None.
                    this.FormBorderStyle = FormBorderStyle.None;
                }
                manager.RegisterForm(this);
                manager.GetMessageHookHandler += OnGetMessageHookHandler;
                // Forms running under an Office 2013 host get a white background.
                if (manager.HostVersion == OfficeHostVersion.v2013)
                {
                    this.BackColor = Color.White;
                }

                this.Move += OnFormMove;
                this.FormClosed += OnFormClosed;
                this.Shown += OnFormShown;

                // The COLORREF 0x00FFFFFF is white. Setting the class background brush applies to
                // every window of this window class.
                IntPtr hBrush = WinAPI.CreateSolidBrush(0x00FFFFFFu);
                WinAPI.SetClassLong(ThisHandle, (int)GetClassLongFlags.GCL_HBRBACKGROUND, unchecked((uint)hBrush.ToInt32()));

                if (ParamRestore != null)
                {
                    FloatingDock dock = FloatingDock.None;
                    Rectangle pos = new Rectangle(this.Location, this.Size);
                    // The host fills in the saved bounds and dock side. Size is applied first, so
                    // SetArea and the snap use the restored size.
                    ParamRestore(ref pos, ref dock);
                    this.Size = pos.Size;
                    if (dock != FloatingDock.None)
                    {
                        expectedRegion = FormsManager.GetInstance().GetRegion(dock, pos);
                        if (expectedRegion != null &&
                            expectedRegion.Enabled)
                        {
                            // Docks only when FormsManager reports no existing region for that
                            // monitor and side. Otherwise the candidate is dropped and the form
                            // stays floating.
                            if (!FormsManager.GetInstance().CheckRegionExists(expectedRegion.Parent.DefaultMonitor.Handle, dock))
                            {
                                expectedRegion.SetArea(this.Size);
                                SetDock(true);
                            }
                            else
                            {
                                expectedRegion = null;
                            }
                        }
                    }

                    // Applied after SetDock. If the form did dock, WndProc adds NOMOVE to this
                    // move, so the docked position wins.
                    this.Location = pos.Location;
                }

                // DWM exists from Windows 6.x onward. For Flat forms, turning off non-client
                // rendering keeps DWM from drawing its own frame, and 4 is the size of the int
                // policy value.
                if (Environment.OSVersion.Version.Major >= 6)
                {
                    if (Flat)
                    {
                        WinAPI.DWMNCRenderingPolicy policy = WinAPI.DWMNCRenderingPolicy.Disabled;
                        WinAPI.DwmSetWindowAttribute(ThisHandle, WinAPI.DwmWindowAttribute.DWMWA_NCRENDERING_POLICY, ref policy, 4);
                    }
                }
            }
        }

        void OnActivated(object sender, EventArgs e)
        {
            FormsManager.GetInstance().ResetOwner(this);
        }

        void OnFormClosed(object sender, FormClosedEventArgs e)
        {
            FloatingDock dock = FloatingDock.None;
            // The owner is cleared before anything else.
            this.OwnerHandle = IntPtr.Zero;
            // The dock side is read before detaching, so ParamStore receives it. A floating form
            // reports None.
            if (IsDocked)
            {
                IsDocked = false;
                if (dockRegion != null)
                {
                    dock = dockRegion.Dock;
                    dockRegion.RemoveForm(this);
                    FormsManager.GetInstance().UpdateHostPosition(dockRegion, true);
                    dockRegion = null;
                }
            }

            if (ParamStore != null)
            {
                Rectangle pos = new Rectangle(this.Location, this.Size);
                ParamStore(ref pos, ref dock);
            }
        }

        void OnFormMove(object sender, EventArgs e)
        {
            // The candidate is recomputed on every move, so it follows the cursor. It is null when
            // the cursor is over no free region.
            this.expectedRegion = FormsManager.GetInstance().GetTargetRegion(Control.MousePosition);
            MouseButtons buttons = Control.MouseButtons;
            bool mayBeCanceled = false;
            if (MoveToDock != null && expectedRegion != null)
            {
                // A handler can veto docking by setting the flag. The candidate is then discarded,
                // and the release will not dock the form.
                MoveToDock(expectedRegion.Dock, ref mayBeCanceled);
            }

            if (mayBeCanceled)
            {
                expectedRegion = null;
            }

            // The layout preview appears only while the left button is held over an empty region.
            // In every other case the highlight is cleared.
            if (buttons == MouseButtons.Left && expectedRegion != null && expectedRegion.IsEmpty())
            {
                WinAPI.RECT wr;
                WinAPI.GetWindowRect(this.ThisHandle, out wr);
                if (enableDock)
                {
                    expectedRegion.ShowLayout(this.ThisHandle, wr);
                }
            }
            else
            {
                ADXDockRegion.HighLightedRegion = null;
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
        }

        protected override void WndProc(ref Message m)
        {
            bool msgHandled = false;

            if (this.DesignMode)
            {
                base.WndProc(ref m);
                return;
            }

            // The private command carries an id in WParam. ID_DOCK docks the form when LParam also
            // carries ID_DOCK and releases it otherwise. The message is consumed and never reaches
            // ncArea or the base.
            if (m.Msg == (int)ServiceMessages.msgUserCommand)
            {
                IntPtr wp = m.WParam;
                if (wp.ToInt32() == (int)msgUserCommandWParam.ID_DOCK)
                {
                    this.SetDock(m.LParam == (IntPtr)msgUserCommandLParam.ID_DOCK);
                }
                else if (wp.ToInt32() == (int)msgUserCommandWParam.ID_RESET_MOVING_FROM_DOCK)
                {
                    isMovingFromDock = false;
                    ptStartDrag = Point.Empty;
                }
                else if (wp.ToInt32() == (int)msgUserCommandWParam.ID_UPDATE_USER_SIZE)
                {
                    this.UpdateUserArea(false);
                }
                m.Result = IntPtr.Zero;
                return;
            }

            if (m.Msg == (int)WinAPI.WinMsgs.WM_DPICHANGED)
            {
                // The new DPI is in the low word of wParam; lParam points to the suggested window
                // rectangle.
                this.OnBeforeDPIChanged();
                // Notifies OnBeforeDPIChanged while the old values are still set, and OnDPIChanged
                // after the new bounds are applied. For example, 0x00900090 gives 144 dpi and a
                // factor of 1.5.
                this.DPI = m.WParam.ToInt32() & 0xFFFF;
                this.DPIFactor = this.DPI / 96f;
                Rectangle rect = ((WinAPI.RECT)Marshal.PtrToStructure(m.LParam, typeof(WinAPI.RECT))).ToRectangle();
                this.SetBounds(rect.X, rect.Y, rect.Width, rect.Height);
                this.OnDPIChanged(this.DPI, this.DPIFactor);
                m.Result = IntPtr.Zero;
                return;
            }

            if (m.Msg == (int)WinAPI.WinMsgs.WM_WINDOWPOSCHANGING)
            {
                // Position changes are rewritten only while the form is docked or being pulled
                // out.
                if (isDocked || isMovingFromDock)
                {
                    var wPos = (WinAPI.WINDOWPOS)Marshal.PtrToStructure(m.LParam, typeof(WinAPI.WINDOWPOS));

                    if (isDocked && !isMouseResize)
                    {
                        // While docked, the form cannot move except during a border resize, so
                        // other moves keep it in the region.
                        wPos.flags |= SWP.NOMOVE;
                    }

                    if (isMovingFromDock)
                    {
                        // Keeps the cursor at the same horizontal fraction of the form as the form
                        // shrinks back to userRect. With dockRect.X 0 and width 300, a drag
                        // started at 150 gives 0.5; a 400-wide userRect then gives an offset of
                        // 200, so a mouse at 500 puts x at 300. The vertical position is left as
                        // requested.
                        double ptOffsetX = ((double)(ptStartDrag.X - dockRect.X) / dockRect.Width) * userRect.Width;
                        wPos.x = Control.MousePosition.X - (int)Math.Round(ptOffsetX);
                        wPos.cx = userRect.Width;
                        wPos.cy = userRect.Height;
                    }

                    // Writing the changed struct back to LParam is what makes Windows use it.
                    Marshal.StructureToPtr(wPos, m.LParam, false);
                }
            }
            else if (m.Msg == (int)WinAPI.WinMsgs.WM_SHOWWINDOW)
            {
                // When lParam is 1 and ResetOwner returns true, the message is consumed, and
                // neither ncArea nor the base sees it.
                if (m.LParam.ToInt32() == 1 && FormsManager.GetInstance().ResetOwner(this))
                {
                    m.Result = IntPtr.Zero;
                    return;
                }
            }
            else if (m.Msg == (int)WinAPI.WinMsgs.WM_NCLBUTTONDOWN)
            {
                if (this.IsDocked && dockRegion != null)
                {
                    WinAPI.HitTestValues hitTest = WinAPI.HitTestValues.HTNOWHERE;

                    try
                    {
                        hitTest = (WinAPI.HitTestValues)(int)m.WParam;
                    }
                    catch
                    {
                         //Ignore 
                    }

                    // A press on a region-resizable edge is swallowed so the default sizing loop
                    // never starts. WParam is cleared and the mouse is captured, while the hook
                    // handler tracks the resize.
                    if (dockRegion.CheckHitTest(hitTest))
                    {
                        m.WParam = IntPtr.Zero;
                        this.Capture = true;
                        return;
                    }
                }
            }
            else if (m.Msg == (int)WinAPI.WinMsgs.WM_NCACTIVATE && alwaysActive)
            {
                // Forces the activate flag so the frame is always drawn as active.
                m.WParam = (IntPtr)1;
                base.WndProc(ref m);
            }

            if (ncArea != null)
            {
                // ncArea can mark the message handled, in which case the base WndProc is skipped.
                ncArea.ProcessMessage(ref m, ref msgHandled);
            }

            if (!msgHandled) base.WndProc(ref m);
        }
    }
}
