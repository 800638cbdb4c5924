/*
 * Each value lives at a key path made by GetOptionsRegistryKey. RegGetValue opens that path
 * read-only and yields null for a missing key or value, so every typed getter falls back to its
 * default. Setters create the path first.
 */
using System;
using Microsoft.Win32;

namespace ObroVik.AddIns.Common
{
	/// <summary>
	/// Reads and writes the add-ins' settings under HKEY_CURRENT_USER. Booleans are stored as
	/// DWORD 0 or 1; a missing key or value gives the default.
	/// </summary>
	public static class adxRegSettings
	{
		private const string VendorKey = @"Software\Add-in Express\";
		private const string OptionsSubKey = @"\Options";

		public static string GetOptionsRegistryKey(string productName, string suffix)
		{
			// The suffix is appended as it is: product P with suffix \Grid gives the vendor key
			// followed by P\Options\Grid.
			return VendorKey + productName + OptionsSubKey + suffix;
		}

		private static object RegGetValue(string key, string name)
		{
			using (RegistryKey regKey = Registry.CurrentUser.OpenSubKey(key))
			{
				return (regKey == null) ? null : regKey.GetValue(name);
			}
		}

		private static void RegSetValue(string key, string name, object value, RegistryValueKind kind)
		{
			using (RegistryKey regKey = Registry.CurrentUser.CreateSubKey(key))
			{
				regKey.SetValue(name, value, kind);
			}
		}

		public static bool RegGetBoolValue(string key, string name, bool def)
		{
			object value = RegGetValue(key, name);
			// Any nonzero DWORD reads as true. A stored value that Convert.ToInt32 cannot parse
			// throws rather than giving the default.
			return (value == null) ? def : Convert.ToInt32(value) != 0;
		}

		public static void RegSetBoolValue(string key, string name, bool value)
		{
			RegSetValue(key, name, value ? 1 : 0, RegistryValueKind.DWord);
		}

		public static int RegGetIntValue(string key, string name, int def)
		{
			object value = RegGetValue(key, name);
			return (value == null) ? def : Convert.ToInt32(value);
		}

		public static void RegSetIntValue(string key, string name, int value)
		{
			RegSetValue(key, name, value, RegistryValueKind.DWord);
		}

		public static string RegGetStringValue(string key, string name, string def)
		{
			object value = RegGetValue(key, name);
			return (value == null) ? def : value.ToString();
		}

		public static void RegSetStringValue(string key, string name, string value)
		{
			// Null is stored as an empty string, so it reads back as empty, not as the default.
			RegSetValue(key, name, value ?? string.Empty, RegistryValueKind.String);
		}

		public static string[] RegGetStringsValue(string key, string name, string[] def)
		{
			// A value of another kind, such as a plain string, is not a string array and so gives
			// the default.
			string[] value = RegGetValue(key, name) as string[];
			return value ?? def;
		}

		public static void RegSetStringsValue(string key, string name, string[] value)
		{
			RegSetValue(key, name, value, RegistryValueKind.MultiString);
		}
	}
}
