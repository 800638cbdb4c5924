using System.Drawing;
using System.Windows.Forms;

namespace ObroVik.AddIns.AdxControls
{
	public enum PanelType
	{
		Flat,
		Top,
		Transparent
	}

	/// <summary>
	/// A panel in one of three looks: Flat (no border), Top (a line under its content) and
	/// Transparent (the parent's background shows through).
	/// </summary>
	public class Panel : System.Windows.Forms.Panel
	{
		private PanelType panelType = PanelType.Flat;

		public Panel()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw, true);
		}

		public PanelType PanelType
		{
			get { return panelType; }
			set
			{
				panelType = value;
				if (panelType == PanelType.Transparent)
					BackColor = Color.Transparent;
				Invalidate();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			if (panelType == PanelType.Top)
			{
				using (Pen pen = new Pen(Color.FromArgb(218, 218, 218)))
					e.Graphics.DrawLine(pen, 0, Height - 1, Width, Height - 1);
			}
		}
	}
}
