/*
 * Small shared helpers: a screen DPI measured once and cached, cursors loaded from embedded
 * resources, a rectangle tagged with a hit-test code, and a RECT built from a position and a size.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.IO;

using API = ElsaVia.API;
using WinAPI = ElsaVia.API.WinAPI;

namespace ElsaVia
{
	internal class Utils
	{
		#region DPI

		private static float dpi = 0;
		public static float DPI
		{
			get
			{
				// Zero means not yet measured; the first read creates a throwaway form to read its
				// horizontal DPI, and later reads return the stored value.
				if (dpi == 0)
				{
					Form frm = new Form();
					Graphics g = frm.CreateGraphics();
					dpi = g.DpiX;
					if (g != null) g.Dispose(); g = null;
					frm.Dispose(); frm = null;
				}
				return dpi;
			}
		}
		
		#endregion

		#region Cursor

		/// <summary>
		/// Returns null when the executing assembly has no resource with that name; the stream is
		/// disposed once the cursor has been created from it.
		/// </summary>
		internal static Cursor GetCursor(string resPath)
		{
			Cursor cur = null;
			Assembly asmbly = Assembly.GetExecutingAssembly();
			Stream strm = asmbly.GetManifestResourceStream(resPath);
			if (strm != null)
			{
				cur = new Cursor(strm);
				strm.Dispose();
			}
			return cur;
		}
		#endregion

		#region HitTest
		/// <summary>
		/// Pairs a rectangle with an integer hit-test code; Contains excludes the right and bottom
		/// edges.
		/// </summary>
		public class HTRect
		{
			System.Drawing.Rectangle rect = Rectangle.Empty;
			public int HitTest { get; private set; }
			public HTRect(int left, int top, int right, int bottom, int hitTest)
			{
				rect = System.Drawing.Rectangle.FromLTRB(left, top, right, bottom);
				this.HitTest = hitTest;
			}
			public bool Contains(System.Drawing.Point pt)
			{
				return rect.Contains(pt);
			}
		}		
		#endregion

		#region RECT

		/// <summary>
		/// Example: pos (10,20) and size (100,50) give Left 10, Top 20, Right 110 and Bottom 70.
		/// </summary>
		public static void InitRECT(ref WinAPI.RECT rect, WinAPI.POINT pos, WinAPI.POINT size)
		{
			rect.Left = pos.X;
			rect.Top = pos.Y;
			rect.Right = pos.X + size.X;
			rect.Bottom = pos.Y + size.Y;
		}
		#endregion
	}
}
