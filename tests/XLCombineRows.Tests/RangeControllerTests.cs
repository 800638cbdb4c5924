using System.Linq;
using ObroVik.AddIns.XLCombineRows;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

/// <summary>
/// The range box of step 1: what a typed address names, and whether its first row is a header.
/// </summary>
public class RangeControllerTests : WizardTestBase
{
    [Fact]
    public void TypedAddressNamesItsSheetAndAHeaderRowIsOneAboveTypedValues()
    {
        Show(people);
        ui.Run(() =>
        {
            sheet.Copy(After: sheet);
            ((Excel.Worksheet)((Excel.Workbook)sheet.Parent).Worksheets[2]).Name = "My sheet";
            SelectTableTab tab = wizard.GetSelectTableTab();

            // Text above text is no header: the columns are named by their letters.
            tab.textBoxRange.Text = "'My sheet'!A2:B4";
            Assert.True(tab.Validate());
            Assert.Equal("My sheet", wizard.ActionProcess.SourceItem.GetRange().Worksheet.Name);
            Assert.Equal(new[] { "Column A", "Column B" }, wizard.ActionProcess.RangeColumns.Select(column => column.Name));
            Assert.False(wizard.GetKeyColumnsTab().checkBoxHeader.Checked);

            tab.textBoxRange.Text = "'My sheet'!A1:C3";
            Assert.True(tab.Validate());
            Assert.Equal(new[] { "Name", "City", "Amount" }, wizard.ActionProcess.RangeColumns.Select(column => column.Name));
            Assert.True(wizard.GetKeyColumnsTab().checkBoxHeader.Checked);
            Assert.Equal("$A$2:$C$3", wizard.ActionProcess.SourceItem.GetDataRange().get_Address());
        });
    }
}
