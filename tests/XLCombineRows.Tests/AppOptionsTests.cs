/*
 * Round-trips AppOptions through the current user's registry: one instance sets each option and
 * saves, and a fresh instance must read the same values back. The options key is deleted
 * afterwards whether or not the assertions passed.
 */
using Microsoft.Win32;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XLCombineRows;
using ObroVik.AddIns.XLCombineRows.Classes;
using Xunit;

public class AppOptionsTests
{
    [Fact]
    public void SavedOptionsAreReadBackByNewOptions()
    {
        try
        {
            var options = new AppOptions();
            options.BackupChecked = false;
            options.MergeUniqueValues = true;
            options.BackupAction = AutoBackupActions.AutoSaveToOtherLocation;
            options.LastDelimiter = Consts.ValueDelimiters[1];
            options.UserDelimiters = new[] { "|", " - " };
            options.Save();

            var read = new AppOptions();
            Assert.False(read.BackupChecked);
            Assert.True(read.MergeUniqueValues);
            Assert.Equal(AutoBackupActions.AutoSaveToOtherLocation, read.BackupAction);
            // Same, not Equal: the delimiter read back must be the very object held in
            // Consts.ValueDelimiters, not an equal copy.
            Assert.Same(Consts.ValueDelimiters[1], read.LastDelimiter);
            Assert.Equal(new[] { "|", " - " }, read.UserDelimiters);
        }
        finally
        {
            Registry.CurrentUser.DeleteSubKeyTree(AddinManager.OptionsKey, false);
        }
    }
}
