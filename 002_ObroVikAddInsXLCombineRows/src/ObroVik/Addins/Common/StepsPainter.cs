using System;
using System.Drawing;
using System.Windows.Forms;

namespace ObroVik.AddIns.Common
{
	/// <summary>
	/// Draws a wizard page's progress line along the top of its owner: one segment per step,
	/// the segments up to the current step filled.
	/// </summary>
	public class StepsPainter
	{
		private const int Margin = 18;
		private const int Top = 6;
		private const int LineHeight = 4;
		private const int Gap = 4;

		private readonly Control owner;
		private readonly int step;
		private readonly int steps;
		private readonly bool visible;
		private float scale = 1F;

		public StepsPainter(Control owner, int step, int steps, bool visible)
		{
			this.owner = owner;
			this.step = step;
			this.steps = Math.Max(1, steps);
			this.visible = visible;
			UpdateDPI();
		}

		/// <summary>
		/// Takes the scale of the current DPI; the line is redrawn at that size.
		/// </summary>
		public void UpdateDPI()
		{
			scale = DPIUtils.DPI / 96F;
		}

		public void OnPaint(PaintEventArgs e)
		{
			if (!visible)
				return;

			int margin = (int)(Margin * scale);
			int gap = (int)(Gap * scale);
			int width = owner.ClientSize.Width - 2 * margin;
			int segment = (width - (steps - 1) * gap) / steps;
			if (segment <= 0)
				return;

			using (Brush done = new SolidBrush(Color.FromArgb(33, 115, 70)))
			using (Brush todo = new SolidBrush(Color.FromArgb(218, 218, 218)))
			{
				for (int i = 0; i < steps; i++)
				{
					Rectangle rect = new Rectangle(margin + i * (segment + gap), (int)(Top * scale), segment, Math.Max(1, (int)(LineHeight * scale)));
					e.Graphics.FillRectangle(i < step ? done : todo, rect);
				}
			}
		}
	}
}
