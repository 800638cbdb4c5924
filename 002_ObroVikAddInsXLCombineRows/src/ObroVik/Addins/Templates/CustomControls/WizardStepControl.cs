using System.Drawing;
using System.Windows.Forms;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Styles;

namespace ObroVik.AddIns.Templates.CustomControls
{
	/// <summary>
	/// The caption line of a wizard step: the step text in bold, the caption, and an info sign
	/// whose tooltip shows the step's picture.
	/// </summary>
	public class WizardStepControl : ObroVik.AddIns.AdxControls.Panel
	{
		private readonly System.Windows.Forms.Label labelStep;
		private readonly System.Windows.Forms.Label labelCaption;
		private readonly InfoTip infoTip;

		public WizardStepControl()
		{
			labelStep = new System.Windows.Forms.Label();
			labelStep.AutoSize = true;
			labelStep.Dock = DockStyle.Left;
			labelStep.Padding = new Padding(0, 5, 0, 0);
			labelStep.Font = new Font(Font, FontStyle.Bold);

			labelCaption = new System.Windows.Forms.Label();
			labelCaption.AutoSize = true;
			labelCaption.Dock = DockStyle.Left;
			labelCaption.Padding = new Padding(0, 5, 0, 0);

			infoTip = new InfoTip();
			infoTip.Dock = DockStyle.Left;
			infoTip.Margin = new Padding(4);
			infoTip.Visible = false;

			// Docked left in reverse order: the step text first, then the caption and the sign.
			Controls.Add(infoTip);
			Controls.Add(labelCaption);
			Controls.Add(labelStep);
		}

		public string StepText
		{
			get { return labelStep.Text; }
			set { labelStep.Text = value; }
		}

		public string CaptionText
		{
			get { return labelCaption.Text; }
			set { labelCaption.Text = value; }
		}

		public bool CaptionToolTipVisible
		{
			get { return infoTip.Visible; }
			set { infoTip.Visible = value; }
		}

		public Image CaptionSuperToolTipImage
		{
			get { return infoTip.SuperTipImage; }
			set { infoTip.SuperTipImage = value; }
		}

		public SpriteSet CaptionSuperToolTipImageSprite
		{
			get { return infoTip.SuperTipImageSprite; }
			set { infoTip.SuperTipImageSprite = value; }
		}

		protected override void OnForeColorChanged(System.EventArgs e)
		{
			base.OnForeColorChanged(e);
			labelStep.ForeColor = ForeColor;
			labelCaption.ForeColor = ForeColor;
		}
	}
}
