using System;
using System.Drawing;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.AdxControls
{
	/// <summary>
	/// A check box; with UseDefaultStyle it takes the add-ins' font and text colour.
	/// </summary>
	public class CheckBox : System.Windows.Forms.CheckBox
	{
		private bool useDefaultStyle;

		public bool UseDefaultStyle
		{
			get { return useDefaultStyle; }
			set
			{
				useDefaultStyle = value;
				if (useDefaultStyle)
				{
					ForeColor = Color.FromArgb(51, 51, 51);
					BackColor = Color.Transparent;
				}
			}
		}
	}

	/// <summary>
	/// The "create a backup copy" check box. It carries the chosen backup action and raises
	/// SettingsChanged when the check or the action changes.
	/// </summary>
	public class CheckBoxBackup : CheckBox
	{
		private AutoBackupActions action;
		private bool enableWorkbookAutoBackup;

		public event EventHandler SettingsChanged;

		public AutoBackupActions Action
		{
			get { return action; }
			set
			{
				if (!Equals(action, value))
				{
					action = value;
					OnSettingsChanged();
				}
			}
		}

		/// <summary>
		/// Whether the workbook's automatic backup may be chosen as the action.
		/// </summary>
		public bool EnableWorkbookAutoBackup
		{
			get { return enableWorkbookAutoBackup; }
			set { enableWorkbookAutoBackup = value; }
		}

		protected override void OnCheckedChanged(EventArgs e)
		{
			base.OnCheckedChanged(e);
			OnSettingsChanged();
		}

		protected virtual void OnSettingsChanged()
		{
			if (SettingsChanged != null)
				SettingsChanged(this, EventArgs.Empty);
		}
	}
}
