/*
 * Static helpers: the system DPI, read once and cached; text measurement through GDI; a recursive
 * walk over child controls that the callback steers; and setting an InfoTip's text.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ObroVik.AddIns.Common.Windows;
using ObroVik.AddIns.AdxControls;

namespace ObroVik.AddIns.XLCombineRows
{

	#region Utils for XLCombineRows

	/// <summary>
	/// Shared helpers for DPI lookup, text measurement, control walking and tooltips.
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
				// Zero marks the value as not yet read.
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
			// GetTextExtentPoint32 measures with the font selected into this device context; the
			// handle is released before the Graphics is used again.
			IntPtr hdc = graphics.GetHdc();
			Utils.GetTextExtentPoint32(hdc, text, text.Length, out extent);
			graphics.ReleaseHdc(hdc);
			textSize = extent;
			return extent;
		}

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
				// A callback returning true descends into that control's children; with a null
				// callback, only the direct children are visited.
				if (isChildren && control.HasChildren) 
				{
					EnumControls(control, callback);
				} 
			}
		}

		internal static void SetTooltip(InfoTip infoTip, string text)
		{
			infoTip.Text = text;
		}
	}
	#endregion
}
