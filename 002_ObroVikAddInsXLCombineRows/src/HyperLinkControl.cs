/*
 * A label that behaves as a hyperlink only while Link is set. On mouse enter it shows a hand
 * cursor and a blue underlined font and remembers the previous colour; on mouse leave it restores
 * them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.XLCombineRows
{
	[ComVisible(false), ToolboxItem(false)]
	public class HyperLinkControl : LabelControl
	{

		#region Constructors
		public HyperLinkControl()
		{
			this.Link = null;
			this.AutoSize = true;
			// Keeps '&' in a caption shown literally instead of marking an access key.
			this.UseMnemonic = false;
		}
		#endregion
      
		#region Properties
		public Uri Link { get; set; }
		#endregion
        
		#region Overrides

		/// <summary>
		/// The colour to restore on leave; it is replaced by the current ForeColor on each enter.
		/// </summary>
		private Color fontColor = Color.FromKnownColor(KnownColor.ControlText);
		protected override void OnMouseEnter(System.EventArgs e)
		{
			base.OnMouseEnter (e);
			if (this.Link != null)
			{
				this.Cursor = Cursors.Hand;
				fontColor = this.ForeColor;
				this.ForeColor = Color.FromArgb(31, 71, 163);
				this.Font = new Font(this.Font, FontStyle.Underline);
			}
		}

		protected override void OnMouseLeave(System.EventArgs e)
		{
			base.OnMouseLeave (e);
			if (this.Link != null)
			{
				this.Cursor = Cursors.Default;
				this.ForeColor = fontColor;
				this.Font = new Font(this.Font, FontStyle.Regular);
			}
		}

		#endregion
	}
}
