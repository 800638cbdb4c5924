/*
 * A ToolTipControl whose leading control is a HyperLinkControl pointed at LinkUrl; clicking it
 * hands the URL to the shell through Process.Start. The click handler is attached only while the
 * caption is non-empty and the link control sits on the panel.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.XLCombineRows
{
	[ComVisible(false)]
	public class HyperLinkToolTip : ToolTipControl
	{
		private Uri linkUrl;

		public HyperLinkToolTip()
		{
			this.advControl = new HyperLinkControl();
		}

		protected override void InitControls()
		{
			this.advControl = new HyperLinkControl();
		}

		public Uri LinkUrl
		{
			get
			{
				return linkUrl;
			}
			set
			{
				if (this.linkUrl != value)
				{
					// Pushes the new URL to the link control, which switches its hover styling on
					// or off with it.
					this.linkUrl = value;
					(this.advControl as HyperLinkControl).Link = linkUrl;
					this.UpdateControls();
				}
			}
		}

		public override string CaptionText
		{
			get
			{
				return base.CaptionText;
			}
			set
			{
				if (this.advControl.Text != value)
				{
					this.advControl.Text = value;
					if (string.IsNullOrEmpty(value))
					{
						base.Controls.Remove(this.advControl);
						// The handler is detached when the caption is cleared and attached again
						// when the link control is added back.
						this.advControl.Click -= new System.EventHandler(this.OnLinkLabelClick);
					}
					else
					{
						(this.advControl as HyperLinkControl).Link = linkUrl;
						// The Parent check keeps the handler from being attached twice when the
						// caption changes from one non-empty text to another.
						if (this.advControl.Parent == null)
						{
							this.advControl.Click += new System.EventHandler(this.OnLinkLabelClick);
							base.Controls.Add(this.advControl);
						}
					}
					this.UpdateControls();
				}
			}
		}

		private void OnLinkLabelClick(object sender, System.EventArgs e)
		{
			if (this.linkUrl != null)
				System.Diagnostics.Process.Start(this.linkUrl.ToString());
		}
	}
}
