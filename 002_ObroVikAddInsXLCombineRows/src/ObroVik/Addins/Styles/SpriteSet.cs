using System.Drawing;

namespace ObroVik.AddIns.Styles
{
	/// <summary>
	/// One image at the three scalings 100%, 150% and 200%.
	/// </summary>
	public class SpriteSet
	{
		public Image Sprite100 { get; set; }
		public Image Sprite150 { get; set; }
		public Image Sprite200 { get; set; }

		/// <summary>
		/// The image for a DPI: 144 and up takes the 150% one, 192 and up the 200% one; a missing
		/// larger image falls back to the next smaller.
		/// </summary>
		public Image GetImage(int dpi)
		{
			if (dpi >= 192 && Sprite200 != null)
				return Sprite200;
			if (dpi >= 144 && Sprite150 != null)
				return Sprite150;
			return Sprite100;
		}
	}
}
