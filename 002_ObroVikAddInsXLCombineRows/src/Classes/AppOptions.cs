/*
 * Keeps the add-in's user options in the registry under AddinManager.OptionsKey. The constructor
 * first assigns the compiled defaults and then calls Load. Load overwrites each property with its
 * stored value and uses the same defaults when a value is missing. Save writes the properties
 * back. DoNotShowMessageArgumentsLimit is static and goes to the registry on every access, so it
 * has no cached value. The last delimiter is stored by its Text and mapped back to a built-in
 * delimiter on load when the Text matches one.
 */
using System.Runtime.InteropServices;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XLCombineRows.Localization;

namespace ObroVik.AddIns.XLCombineRows.Classes
{
    [ComVisible(false)]
    public class AppOptions
    {
        public bool AlwaysAskAboutBackup { get; set; }
        public bool BackupChecked { get; set; }
        public AutoBackupActions BackupAction { get; set; }
        
        public bool IgnoreEmptyValues { get; set; }
        public bool MergeUniqueValues { get; set; }
        public bool MergeNonEmptyValues { get; set; }

        /// <summary>
        /// Not handled by Load or Save: each get reads the registry (default false) and each set
        /// writes it at once.
        /// </summary>
        public static bool DoNotShowMessageArgumentsLimit
        {
            get
            {
                return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "DoNotShowMessageArgumentsLimit", false);
            }

            set
            {
                adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "DoNotShowMessageArgumentsLimit", value);
            }
        }

        public string[] UserDelimiters { get; set; }

        public ValueDelimiter LastDelimiter { get; set; }

        static class Defaults
        {
            public const bool AlwaysAskAboutBackup = true;
            public const bool BackupChecked = true;
            public const bool IgnoreExtraSpaces = true;
            public const bool IgnoreEmptyValues = false;
            public const bool MergeUniqueValues = false;
            public const bool MergeNonEmptyValues = false;
            /// <summary>
            /// The default delimiter is the first entry of Consts.ValueDelimiters, read when
            /// Defaults is first used.
            /// </summary>
            public static ValueDelimiter LastDelimiter = Consts.ValueDelimiters[0];
        }

        public AppOptions()
        {
            AlwaysAskAboutBackup = Defaults.AlwaysAskAboutBackup;
            BackupChecked = Defaults.BackupChecked;
            BackupAction = AutoBackup.DefaultAutoBackupAction;

            IgnoreEmptyValues = Defaults.IgnoreEmptyValues;
            MergeUniqueValues = Defaults.MergeUniqueValues;
            MergeNonEmptyValues = Defaults.MergeNonEmptyValues;
            LastDelimiter = Defaults.LastDelimiter;
            Load();
        }

        public void Load()
        {
            AlwaysAskAboutBackup = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "AlwaysAskAboutBackup", Defaults.AlwaysAskAboutBackup);
            BackupChecked = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "BackupChecked", Defaults.BackupChecked);
            // The enum is stored as its integer value and cast back on load.
            BackupAction = (AutoBackupActions)adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "BackupAction", (int)AutoBackup.DefaultAutoBackupAction);

            IgnoreEmptyValues = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "IgnoreEmptyValues", Defaults.IgnoreEmptyValues);
            MergeUniqueValues = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "MergeUniqueValues", Defaults.MergeUniqueValues);
            MergeNonEmptyValues = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "MergeNonEmptyValues", Defaults.MergeNonEmptyValues);

            // The stored string is the delimiter's Text (Save writes LastDelimiter.Text), and so is
            // the fallback default.
            string lastDelimiter = adxRegSettings.RegGetStringValue(AddinManager.OptionsKey, "LastDelimiter2", Defaults.LastDelimiter.Text);

            // UserDelimiters stays null when nothing is stored, and Save then skips writing it, so
            // a missing list is never written back as empty.
            this.UserDelimiters = adxRegSettings.RegGetStringsValue(AddinManager.OptionsKey, "UserDelimiters2", null); 
                
            // checking LastDelimiter in the Consts.ValueDelimiters (effects - possibility to edit text)
            ValueDelimiter check = null;
            // The loop does not break, so if several built-ins share the stored text, the last
            // match wins. A match reuses the shared built-in instance rather than a copy.
            foreach (ValueDelimiter delimiterCheck in Consts.ValueDelimiters)
            {
                if (delimiterCheck.Text == lastDelimiter)
                { check = delimiterCheck; }
            }

            if (check != null)
            {
                this.LastDelimiter = check;
                return;
            }

            // Text not found among the built-ins becomes a new delimiter whose Value and Text are
            // both that string, with OrderIndex 0 and IsUserDefined left false. For example, a
            // stored "-" joins values with "-".
            this.LastDelimiter = new ValueDelimiter(lastDelimiter, lastDelimiter, 0);
        }

        public void Save()
        {
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "AlwaysAskAboutBackup", AlwaysAskAboutBackup);
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "BackupChecked", BackupChecked);
            adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "BackupAction", (int)BackupAction);

            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "IgnoreEmptyValues", IgnoreEmptyValues);
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "MergeUniqueValues", MergeUniqueValues);
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "MergeNonEmptyValues", MergeNonEmptyValues);

            // Only Text is persisted, so a built-in's Value is recovered on Load by matching Text.
            adxRegSettings.RegSetStringValue(AddinManager.OptionsKey, "LastDelimiter2", LastDelimiter.Text);

            // When UserDelimiters is null, the stored list is left as it was.
            if (UserDelimiters != null)
            {
                adxRegSettings.RegSetStringsValue(AddinManager.OptionsKey, "UserDelimiters2", UserDelimiters);
            }
        }

    }

}
