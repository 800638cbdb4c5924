using System.Drawing;

namespace ObroVik.AddIns.Common
{
	/// <summary>
	/// Small images shared by the add-ins, in the size for the current DPI (blank placeholders).
	/// </summary>
	public static class DPIImages
	{
		private static Image tipSmallBlue;

		public static Image TipSmallBlue
		{
			get
			{
				if (tipSmallBlue == null)
				{
					int size = DPIUtils.GetDPISize(16, (int)DPIUtils.DPI);
					tipSmallBlue = new Bitmap(size, size);
				}
				return tipSmallBlue;
			}
		}
	}
}
