using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ObroVik.AddIns.Common.Windows;
using DevExpress.XtraEditors;

namespace ObroVik.AddIns.XLCombineRows
{

	#region Utils for XLCombineRows

	/// <summary>
	/// Shared helpers for DPI lookup, text measurement, control walking and image tooltips.
	/// </summary>
	internal class Utils
	{

		private static int dpi;

		[DllImport("gdi32.dll", EntryPoint = "GetTextExtentPoint32")]
		private static extern bool GetTextExtentPoint32(IntPtr hdc, string lpString, int cbString, out Size lpSize);

		internal static int DPI
		{
			get
			{
				// Zero means not yet read; the system DPI is fetched once and cached.
				if (dpi == 0)
				{
					dpi = WinAPI.GetSystemDpi;
				}
				return dpi;
			}
		}

		internal static Size TextExtent(string text, Graphics graphics, out Size textSize)
		{
			Size extent = Size.Empty;
			// The HDC must be released before the Graphics object is used again, so measuring and
			// release stay paired.
			IntPtr dc1 = graphics.GetHdc();
			Utils.GetTextExtentPoint32(dc1, text, text.Length, out extent);
			graphics.ReleaseHdc(dc1);
			textSize = extent;
			return extent;
		}

		/// <summary>
		/// Recurses into a child only when the callback returns true, so the callback decides which
		/// subtrees are visited. A null callback visits only the top level.
		/// </summary>
		internal static void EnumControls(Control container, Func<Control, bool> callback) 
		{
			bool isChildren;
			foreach (Control control in container.Controls)
			{
				isChildren = false;
				if (callback != null) 
				{
					isChildren = callback(control);
				}
				if (isChildren && control.HasChildren) 
				{
					EnumControls(control, callback);
				} 
			}
		}

		internal static void SetImageToolTip(BaseControl control, Image image)
		{
			if (image != null)
			{
				DevExpress.Utils.ToolTipItem tipItem = new DevExpress.Utils.ToolTipItem();
				tipItem.Appearance.Image = image;
				tipItem.Appearance.Options.UseImage = true;
				tipItem.Image = image;
				DevExpress.Utils.SuperToolTip sTip = new DevExpress.Utils.SuperToolTip();
				sTip.DistanceBetweenItems = 0;
				sTip.Items.Add(tipItem);
				control.SuperTip = sTip;
			}
			else
			{
				// Passing a null image tears down the tooltip: items are disposed first, then the
				// SuperTip itself, then the reference is cleared.
				if (control.SuperTip != null)
				{
					if (control.SuperTip.Items != null)
					{
						foreach (DevExpress.Utils.ToolTipItem tipItem in control.SuperTip.Items)
						{
							tipItem.Dispose();
						}
						control.SuperTip.Items.Clear();
					}
					control.SuperTip.Dispose();
					control.SuperTip = null;
				}
			}
		}
	}
	#endregion
}
