using System.Reflection;
using System.Windows.Forms;

namespace ObroVik.AddIns.Common
{
	public static class ControlDpiExtensions
	{
		/// <summary>
		/// Brings a control (and, with children, everything on it) to a DPI: controls with public
		/// DPI / DPIFactor properties get the new values, buttons take their images for it, and
		/// with scaleFont the font is scaled by the factor.
		/// </summary>
		public static void ResetDPI(this Control control, int dpi, float dpiFactor, bool children, bool scaleFont)
		{
			if (control == null)
				return;

			setProperty(control, "DPIFactor", dpiFactor);
			setProperty(control, "DPI", dpi);

			AdxControls.Button button = control as AdxControls.Button;
			if (button != null)
				button.UpdateImage();

			if (scaleFont && dpiFactor > 0 && dpiFactor != 1F)
				control.Font = new System.Drawing.Font(control.Font.FontFamily, control.Font.Size * dpiFactor, control.Font.Style);

			if (children)
			{
				foreach (Control child in control.Controls)
					child.ResetDPI(dpi, dpiFactor, true, scaleFont);
			}
		}

		private static void setProperty(Control control, string name, object value)
		{
			PropertyInfo property = control.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
			if (property != null && property.CanWrite && property.PropertyType == value.GetType() && property.DeclaringType.Assembly == typeof(ControlDpiExtensions).Assembly)
				property.SetValue(control, value, null);
		}
	}
}
