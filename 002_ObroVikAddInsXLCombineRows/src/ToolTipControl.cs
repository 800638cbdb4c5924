/*
 * A borderless panel that lays out an optional leading control and a PictureTipControl side by
 * side, both vertically centred and packed to the left or right edge. Subclasses choose the
 * leading control by overriding InitControls. That control is on the panel only while CaptionText
 * is non-empty, and the picture tip only while ToolTipImage is non-null. UpdateControls recomputes
 * both positions after each of these changes, after AlignLeft or CaptionFont is set, and on every
 * resize.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.XLCombineRows
{
	[ComVisible(false)]
	public class ToolTipControl : PanelControl
	{
		private Font captionFont = null;
		private Image toolTipImage = null;
		private PictureTipControl toolTip;
		private DevExpress.Utils.ToolTipController toolTipController;
		private Image screenTipImage = null;

		protected Control advControl;

		/// <summary>
		/// Read once per instance from the cached system DPI.
		/// </summary>
		private int dpi = Utils.DPI;

		private bool alignLeft = true;

		public ToolTipControl()
		{
			this.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.toolTip = new PictureTipControl();
			// Runs during base construction, before any subclass constructor body.
			this.InitControls();
		}

		protected virtual void InitControls()
		{
			this.advControl = new Control();
		}

		protected void UpdateControls()
		{
			Rectangle rc = this.ClientRectangle;
			int toolTipOffset = 0;
			// A leading control that is not on the panel takes no space, so the picture tip moves
			// to the edge.
			if (this.advControl.Parent != null)
			{
				int AdvControlWidth = this.advControl.Width;
				if (this.dpi > 96) 
				{
					// The width is scaled to the screen DPI: a width of 100 at 144 DPI becomes
					// 150, giving an offset of 154.
					AdvControlWidth = (int)Math.Round(AdvControlWidth * (this.dpi / 96f));
				}
				if (alignLeft)
				{
					this.advControl.Location = new Point(rc.Left, (rc.Height - this.advControl.Height) / 2);
				}
				else
				{
					this.advControl.Location = new Point(rc.Right - AdvControlWidth - 2, (rc.Height - this.advControl.Height) / 2);
				}
				toolTipOffset = AdvControlWidth + 4;
			}
			if (this.toolTip != null)
			{
				if (alignLeft)
				{
					this.toolTip.Location = new Point(rc.Left + toolTipOffset, (rc.Height - this.toolTip.Height) / 2);
				}
				else
				{
					// When right-aligned, the tip sits left of the leading control, with its right
					// edge the offset plus 2 pixels in from the panel edge.
					this.toolTip.Location = new Point(rc.Right - this.toolTip.Width - toolTipOffset - 2, (rc.Height - this.toolTip.Height) / 2);
				}
			}
		}

		public new bool Enabled
		{
			get
			{
				return base.Enabled;
			}
			set
			{
				// Only the children change; the getter returns the panel's own Enabled, which this
				// setter leaves as it was.
				foreach (Control ctrl in base.Controls)
				{
					ctrl.Enabled = value;
				}
			}
		}

		public virtual string CaptionText
		{
			get
			{
				return this.advControl.Text;
			}
			set
			{
				if (this.advControl.Text != value)
				{
					// An empty caption removes the control.
					this.advControl.Text = value;
					if (string.IsNullOrEmpty(value))
					{
						base.Controls.Remove(this.advControl);
					}
					else
					{
						if (this.advControl.Parent == null)
						{
							base.Controls.Add(this.advControl);
						}
					}
					this.UpdateControls();
				}
			}
		}

		public bool AlignLeft
		{
			get
			{
				return alignLeft;
			}
			set
			{
				alignLeft = value;
				this.UpdateControls();
			}
		}

		public Font CaptionFont
		{
			get
			{
				return this.captionFont;
			}
			set
			{
				this.captionFont = value;
				if ((this.advControl != null) && (value != null))
				{
					this.advControl.Font = new Font(value, value.Style);
					this.UpdateControls();
				}
			}
		}

		public Image ToolTipImage
		{
			get
			{
				return this.toolTipImage;
			}
			set
			{
				// A null image removes the picture tip from the panel.
				if ((this.toolTipImage != value))
				{
					this.toolTipImage = value;
					this.toolTip.Picture = this.toolTipImage;
					if (value == null)
						base.Controls.Remove(this.toolTip);
					else if (this.toolTip.Parent == null)
						base.Controls.Add(this.toolTip);
					this.UpdateControls();
				}
			}
		}

		public Image ScreenTipImage
		{
			get
			{
				return this.screenTipImage;
			}
			set
			{
				if ((this.screenTipImage != value))
				{
					this.screenTipImage = value;
					Utils.SetImageToolTip(this.toolTip, this.screenTipImage);
				}
			}
		}

		public ToolTipController ToolTipController
		{
			get
			{
				return this.toolTipController;
			}
			set
			{
				toolTipController = value;
				toolTip.ToolTipController = toolTipController;
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			this.UpdateControls();
		}
	}
}
