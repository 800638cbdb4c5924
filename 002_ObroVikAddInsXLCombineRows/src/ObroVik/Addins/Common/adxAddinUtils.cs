using System.Globalization;

namespace ObroVik.AddIns.Common
{
	public static class adxAddinUtils
	{
		/// <summary>
		/// The culture of the add-ins' texts: the user interface culture of the process.
		/// </summary>
		public static CultureInfo AddinCulture
		{
			get { return CultureInfo.CurrentUICulture; }
		}
	}
}
