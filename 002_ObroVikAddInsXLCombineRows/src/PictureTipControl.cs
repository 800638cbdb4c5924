/*
 * A borderless button of zero size until a picture is set. It is then sized to the picture, capped
 * at 32 by 32 pixels, and painted with the picture at its top-left corner.
 */
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using DevExpress.XtraEditors.Drawing;

namespace ObroVik.AddIns.XLCombineRows
{
	[ComVisible(false), ToolboxItem(false)]
	public class PictureTipControl : BaseButton
	{

		#region Constructors
		public PictureTipControl()
		{
			this.Size = new System.Drawing.Size(0, 0);
		}
		#endregion
      
		#region props
		Image picture;

		public Image Picture
		{
			get { return picture; }
			set
			{
				if ( picture != value )
				{
					picture = value;
					if (this.picture != null)
					{
						Size size = this.picture.Size;
						// For a 48 by 20 image, the control becomes 32 by 20 and the drawing is
						// cut off at the control's edge.
						if (size.Width > 32)
							size.Width = 32;
						if (size.Height > 32)
							size.Height = 32;
						this.Size = size;
					}
					this.Invalidate(false);
				}        
			}
		}
		#endregion
        
		#region Overrides
		protected override void OnPaint(PaintEventArgs e)
		{
			if (this.picture != null)
				e.Graphics.DrawImage(this.picture, 0, 0);
		}
		#endregion
	}
}
