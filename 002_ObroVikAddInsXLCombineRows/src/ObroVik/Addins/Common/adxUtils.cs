using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.Common
{
	/// <summary>
	/// Contains useful static functions.
	/// </summary>
	public static class adxUtils
	{
		/// <summary>
		/// Bottom offset of a tree list at 96 DPI.
		/// </summary>
		public const int TreeListBottomOffset89 = 89;

		/// <summary>
		/// Releases a COM object; null and objects that are not COM objects are left alone.
		/// </summary>
		public static void ReleaseComObject(object obj)
		{
			if (obj != null && Marshal.IsComObject(obj))
				Marshal.ReleaseComObject(obj);
		}

		public static string GetAppDirectory()
		{
			return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
		}
	}
}
