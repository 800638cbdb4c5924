/*
 * Stores four on/off settings for the current user under a Settings subkey of the given registry
 * path, each as a DWORD of 0 or 1. A value that is absent reads as true, except
 * UpdateWhenOkClicked, which reads as false.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace ObroVik.AddIns.XLCombineRows
{
	#region adxRegistry for XLCombineRows

	internal class adxRegistry
	{

		private RegistryKey RegKey;

		public bool chFirstStart
		{
			get
			{
				// The default Int16 1 and a stored DWORD both go through Convert.ToBoolean, so any
				// non-zero number reads as true.
				return Convert.ToBoolean(RegKey.GetValue("chFirstStart",Convert.ToInt16(true)));
			}
			set
			{
				RegKey.SetValue("chFirstStart",Convert.ToInt16(value),RegistryValueKind.DWord);
			}
		}

		public bool CheckForUpdatesAtStartup
		{
			get
			{
				return Convert.ToBoolean(RegKey.GetValue("CheckForUpdatesAtStartup",Convert.ToInt16(true)));
			}
			set
			{
				RegKey.SetValue("CheckForUpdatesAtStartup",Convert.ToInt16(value),RegistryValueKind.DWord);
			}
		}

		public bool CheckOnlyRelease
		{
			get
			{
				return Convert.ToBoolean(RegKey.GetValue("CheckOnlyRelease",Convert.ToInt16(true)));
			}
			set
			{
				RegKey.SetValue("CheckOnlyRelease",Convert.ToInt16(value),RegistryValueKind.DWord);
			}
		}

		public bool UpdateWhenOkClicked
		{
			get
			{
				return Convert.ToBoolean(RegKey.GetValue("UpdateWhenOkClicked",Convert.ToInt16(false)));
			}
			set
			{
				RegKey.SetValue("UpdateWhenOkClicked",Convert.ToInt16(value),RegistryValueKind.DWord);
			}
		}

		public adxRegistry(string ARegistryPath)
		{
			RegistryKey AdxRegKey = Registry.CurrentUser.OpenSubKey(ARegistryPath,true);
			if (AdxRegKey == null)
			{
				AdxRegKey = Registry.CurrentUser.CreateSubKey(ARegistryPath);
			}
			if (AdxRegKey != null)
			{
				RegKey = AdxRegKey.CreateSubKey("Settings");
				// The parent key is closed, while the Settings key stays open for the object's
				// lifetime.
				AdxRegKey.Close();
			}
		}
	}

	#endregion
}
