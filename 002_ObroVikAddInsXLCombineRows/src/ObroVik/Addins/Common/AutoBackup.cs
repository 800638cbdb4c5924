using System;
using System.Drawing;
using System.IO;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.Common
{
	public enum AutoBackupActions
	{
		/// <summary>
		/// A copy of the worksheet is added to its workbook.
		/// </summary>
		CopyWorksheet,
		/// <summary>
		/// A copy of the whole workbook is saved to the backup folder.
		/// </summary>
		AutoSaveToOtherLocation
	}

	/// <summary>
	/// The automatic backup settings shared by the add-ins, kept under HKEY_CURRENT_USER.
	/// </summary>
	public class AutoBackupSettings
	{
		private const string SettingsKey = @"Software\Add-in Express\AutoBackup";

		public bool Enabled
		{
			get { return adxRegSettings.RegGetBoolValue(SettingsKey, "Enabled", false); }
		}

		internal string Folder
		{
			get
			{
				return adxRegSettings.RegGetStringValue(SettingsKey, "Folder",
					Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"Add-in Express\Backups"));
			}
		}
	}

	public static class AutoBackup
	{
		private static readonly AutoBackupSettings settings = new AutoBackupSettings();

		public static AutoBackupSettings Settings
		{
			get { return settings; }
		}

		public static AutoBackupActions DefaultAutoBackupAction
		{
			get { return AutoBackupActions.CopyWorksheet; }
		}

		/// <summary>
		/// Saves a copy of the worksheet's workbook to the backup folder, named after the workbook,
		/// the action and the time. A failure is shown to the user and returns false.
		/// </summary>
		public static bool CreateBackup(object owner, string caption, Excel.Worksheet worksheet, Icon icon, string title)
		{
			Excel.Workbook workbook = null;
			try
			{
				workbook = worksheet.Parent as Excel.Workbook;
				string folder = Settings.Folder;
				Directory.CreateDirectory(folder);

				string name = string.Format("{0} ({1}) {2:yyyy-MM-dd HH-mm-ss}{3}", Path.GetFileNameWithoutExtension(workbook.Name),
					caption, DateTime.Now, Path.GetExtension(workbook.Name));
				foreach (char c in Path.GetInvalidFileNameChars())
					name = name.Replace(c, '_');

				workbook.SaveCopyAs(Path.Combine(folder, name));
				return true;
			}
			catch (Exception error)
			{
				Messages.ShowWarning(icon, error.Message, title);
				return false;
			}
			finally
			{
				adxUtils.ReleaseComObject(workbook);
			}
		}
	}
}
