/*
 * Base wizard page for the Combine Rows add-in: it tracks the screen DPI, scales the header height
 * from it and hands painting to an optional StepsPainter that draws the step indicator. Subclasses
 * override Initialize, Validate and IsPopupActive, and the defaults accept every page and report
 * no open popup. UpdateDPI runs in the constructor before any painter exists, so the parameterised
 * constructor builds the painter only after the chained constructor has finished.
 */
using ObroVik.AddIns.Common;

using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.XLCombineRows
{
    [ToolboxItem(false)]
    [ComVisible(false)]
    public partial class CustomTab : UserControl
    {
        #region DPI

        /// <summary>
        /// -1 means no explicit DPI has been set, so the getter falls back to the system value from
        /// DPIUtils.
        /// </summary>
        private int dpi = -1;
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public int DPI
        {
            get
            {
                return (dpi == -1) ? Convert.ToInt32(DPIUtils.DPI) : dpi;
            }
            set
            {
                // Only a real change rescales the header and painter and repaints, so setting the
                // same value again costs nothing.
                if (dpi != value)
                {
                    dpi = value;
                    UpdateDPI();
                    Invalidate();
                }
            }
        }

        private float dpiFactor = 1F;
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public float DPIFactor
        {
            get
            {
                return dpiFactor;
            }
            set
            {
                if (dpiFactor != value)
                {
                    dpiFactor = value;
                }
            }
        }

        #endregion

        #region Drawing

        /// <summary>
        /// Design-time height at 96 DPI; UpdateDPI always rescales from 59, so a value set through
        /// HeaderHeight is replaced on the next DPI update.
        /// </summary>
        private int headerHeight = 59;
        private int intHaderLineStep = 1;
        private int intSteps = 2;
        protected StepsPainter stepsPainter = null;

        #endregion

        #region Constructors, Initialize, Validate, UpdataDPI

        public CustomTab()
        {
            InitializeComponent();
            UpdateDPI();
            // With ResizeRedraw the whole control repaints on every resize, so the step header is
            // redrawn at the new size.
            this.SetStyle(ControlStyles.ResizeRedraw, true);
        }

        public CustomTab(bool headerLine, int step, int steps)
            : this()
        {
            // this() has already run UpdateDPI while stepsPainter was still null, so the painter
            // created here starts at the current scaling on its own.
            intHaderLineStep = step;
            intSteps = steps;
            stepsPainter = new StepsPainter(this, intHaderLineStep, intSteps, true);
        }

        internal virtual void Initialize()
        {
        }

        internal virtual void UpdateDPI()
        {
            // The designer has no live DPI context, so the 59-pixel default is kept there.
            if (this.DesignMode) return;

            headerHeight = DPIUtils.GetDPISize(59, DPI);
            if (stepsPainter != null) stepsPainter.UpdateDPI();
        }

        internal virtual bool Validate()
        {
            return true;
        }

        internal virtual bool IsPopupActive()
        {
            return false;
        }

        #endregion

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // The step header is painted only at run time and only for pages built with the step
            // constructor.
            if (!this.DesignMode && stepsPainter != null) stepsPainter.OnPaint(e);
        }

        public int HeaderHeight
        {
            get { return headerHeight; }
            set
            {
                headerHeight = value;
                this.Invalidate(false);
            }
        }

        public int ID { get; set; }
    }
}
