/*
 * Drives the combine-rows wizard through its steps in xUnit tests, using the helpers inherited
 * from WizardTestBase (Show, Next, ToStep3, TableOf, Type, Press, Cell and the people sample).
 * Each test shows the wizard over a sample array, moves it step by step, and checks the warnings
 * each step's Validate raises, the ActionProcess and Options state it fills in, and the sheet
 * after a run. Control access is wrapped in ui.Run. Between such calls, ui.WaitFor waits for a
 * table cell editor to close. A test that shows a second wizard disposes the first one beforehand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.XLCombineRows;
using ObroVik.AddIns.XLCombineRows.Classes;
using ObroVik.AddIns.XLCombineRows.Localization;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;
using ComboBox = ObroVik.AddIns.AdxControls.ComboBox;

/// <summary>
/// The wizard's steps and run (jobs A3-A6, A8).
/// </summary>
public class WizardTests : WizardTestBase
{
    [Fact]
    public void Step1TakesTheCurrentRegionOrATypedTableAndKeepsTheBackupChoice()
    {
        Show(people);
        ui.Run(() =>
        {
            SelectTableTab tab = wizard.GetSelectTableTab();
            // The people table's current region is a header plus five data rows over three columns
            // (Name, City, Amount), so it resolves to A1:C6.
            Assert.Equal("A1:C6", tab.textBoxRange.Text);
            Assert.Equal(3, wizard.ActionProcess.RangeColumns.Count);

            tab.checkBoxBackup.Checked = false;
            tab.textBoxRange.Text = "A1:B4";
            Assert.True(tab.Validate());
            // Validate reads the typed text, and the range comes back in Excel's absolute form.
            Assert.Equal("$A$1:$B$4", wizard.ActionProcess.SourceItem.GetRange().get_Address());
            Assert.Equal(2, wizard.ActionProcess.RangeColumns.Count);
            Assert.False(wizard.Options.BackupChecked);

            // A single cell shows the tip to select a cell inside the table.
            tab.textBoxRange.Text = "B2";
            Assert.True(tab.Controls.Find("labelTip", true).Single().Visible);

            tab.textBoxRange.Text = "";
            // An empty range makes Validate return false rather than throw a warning.
            Assert.False(tab.Validate());
        });
    }

    [Fact]
    public void Step2PassesTheTickedKeysOnAndRefusesNoneAllOrTooMany()
    {
        Show(people);
        Next();
        ui.Run(() =>
        {
            KeyColumnsTab tab = wizard.GetKeyColumnsTab();
            Table table = TableOf(tab);
            // Step 2 reports its refusals as EAdxExcelAddinWarning exceptions. With nothing ticked
            // it refuses, and the header checkbox then ticks every column, which it also refuses.
            Assert.Equal(messages.msgWarningNoKeyColumnsSelect, Assert.Throws<EAdxExcelAddinWarning>(() => tab.Validate()).Message);
            table.HeaderCheckState = CheckState.Checked;
            Assert.Equal(messages.msgWarningAllColumnsSelectedAsKey, Assert.Throws<EAdxExcelAddinWarning>(() => tab.Validate()).Message);

            // Unticking City and Amount leaves Name as the only key.
            table.Nodes[1].Checked = false;
            table.Nodes[2].Checked = false;
            ((System.Windows.Forms.CheckBox)tab.Controls["checkBoxIgnoreEmptyValues"]).Checked = true;
            wizard.buttonNext.PerformClick();
            Assert.Same(wizard.GetActionColumnsTab(), wizard.ActiveTab);
            Assert.Equal(new[] { "Name" }, wizard.ActionProcess.KeyColumns.Select(column => column.Name));
            Assert.True(wizard.Options.IgnoreEmptyValues);
            // The chosen key column is hidden in step 3's table, so only City and Amount stay
            // visible there.
            Assert.Equal(new[] { false, true, true }, TableOf(wizard.GetActionColumnsTab()).Nodes.Select(node => node.Visible));
        });

        // More key columns than Excel 2007 and later take (400).
        var wide = new object[2, 402];
        for (int column = 0; column < 402; column++)
        {
            wide[0, column] = "C" + column;
            wide[1, column] = column;
        }
        // The first wizard is disposed before Show builds one over the wide sheet.
        ui.Run(() => wizard.Dispose());
        Show(wide);
        Next();
        ui.Run(() =>
        {
            KeyColumnsTab tab = wizard.GetKeyColumnsTab();
            TableOf(tab).HeaderCheckState = CheckState.Checked;
            TableOf(tab).Nodes[0].Checked = false;
            // The sheet has 402 columns. Ticking all of them and then unticking the first leaves
            // 401 keys, so the message reads 401 against the 400 limit, 1 over.
            Assert.Equal(string.Format(messages.msgTooManykeyColumnsWarning, 401, 400, 1), Assert.Throws<EDRETooManyKeyColumnsWarning>(() => tab.Validate()).Message);
        });
    }

    [Fact]
    public void Step3GivesEachTickedColumnADelimiterAndRefusesNoneOrAnEmptyOne()
    {
        Show(people);
        ToStep3();
        AppOptions.DoNotShowMessageArgumentsLimit = true;
        ui.Run(() =>
        {
            ActionColumnsTab tab = wizard.GetActionColumnsTab();
            Table table = TableOf(tab);
            TableColumn delimiter = table.Columns[1];
            Assert.Equal(messages.msgWarningCombineColumnsNoColumnsSelected, Assert.Throws<EAdxExcelAddinWarning>(() => tab.Validate()).Message);

            table.Nodes[1].Checked = true;
            // Ticking a row fills its delimiter with the first entry of Consts.ValueDelimiters,
            // the very same object.
            Assert.Same(Consts.ValueDelimiters[0], table.Nodes[1].GetValue(delimiter));
            // The shared delimiter box is changed before Amount is ticked. Clearing City's
            // delimiter afterwards leaves an empty one for Validate to refuse.
            tab.Controls["comboBoxDelimiters"].Text = " / ";
            table.Nodes[2].Checked = true;
            table.Nodes[1].SetValue(delimiter, null);
            Assert.Equal(messages.msgWarningCombineColumnsFillDelimiter, Assert.Throws<EAdxExcelAddinWarning>(() => tab.Validate()).Message);

            // Amount's cell: the whole list from the drop button, narrowed to SUM by typing, picked with the keys.
            table.ShowEditor(table.Nodes[2], delimiter);
            ComboBox editor = table.Controls.OfType<ComboBox>().Single();
            editor.Controls.OfType<System.Windows.Forms.Button>().Single().PerformClick();
            // The drop list opens as a ListBox on the wizard itself, not inside the table.
            ListBox list = wizard.Controls.OfType<ListBox>().Single();
            Assert.Equal(editor.Items.Count, list.Items.Count);
            Type(editor.InnerTextBox, "sum");
            Assert.Equal(new[] { "SUM" }, list.Items.Cast<object>().Select(item => item.ToString()));
            Press(editor.InnerTextBox, Keys.Down);
            Press(editor.InnerTextBox, Keys.Return);
        });
        // The editor closes after the Return key has been handled, so the test waits outside
        // ui.Run until it is gone.
        Assert.True(ui.WaitFor(() => !TableOf(wizard.GetActionColumnsTab()).Controls.OfType<ComboBox>().Any()));
        ui.Run(() =>
        {
            ActionColumnsTab tab = wizard.GetActionColumnsTab();
            Table table = TableOf(tab);
            // City's cell: a typed delimiter, kept when the cell is left.
            table.ShowEditor(table.Nodes[1], table.Columns[1]);
            // The backspace first removes the character before the caret, and then " / " is typed.
            Type(table.Controls.OfType<ComboBox>().Single().InnerTextBox, "\b / ");
            tab.Controls["checkBoxMergeUniqueValues"].Focus();
        });
        Assert.True(ui.WaitFor(() => !TableOf(wizard.GetActionColumnsTab()).Controls.OfType<ComboBox>().Any()));
        ui.Run(() =>
        {
            ActionColumnsTab tab = wizard.GetActionColumnsTab();
            Assert.True(tab.Validate());
            // Amount's delimiter is the format template =SUM({0}), while City keeps the typed
            // separator.
            Assert.Equal(new[] { "City: / ", "Amount:=SUM({0})" }, wizard.ActionProcess.CombinedColumns.Select(item => item.Column.Name + ":" + item.Delimiter.Value));


            // The wizard closes with a cell still being edited.
            TableOf(tab).ShowEditor(TableOf(tab).Nodes[1], TableOf(tab).Columns[1]);
            Type(TableOf(tab).Controls.OfType<ComboBox>().Single().InnerTextBox, "+");
            // Disposing the wizard while the cell editor still holds "+" must not throw, or this
            // test fails.
            wizard.Dispose();
            wizard = null;
        });
    }

    [Fact]
    public void RunMergesRowsSharingAKeyIgnoringCase()
    {
        Show(people);
        ToStep3();
        AppOptions.DoNotShowMessageArgumentsLimit = true;
        ui.Run(() =>
        {
            Table table = TableOf(wizard.GetActionColumnsTab());
            table.Nodes[1].Checked = true;
            table.Nodes[2].Checked = true;
            // Amount's delimiter is set straight to the SUM entry, without going through the
            // editor.
            table.Nodes[2].SetValue(table.Columns[1], "SUM");
            wizard.Options.MergeNonEmptyValues = true;
            wizard.Options.MergeUniqueValues = true;
            Assert.True(wizard.ActiveTab.Validate());
            Assert.Equal(DialogResult.OK, wizard.ActionProcess.Run());
        });

        // The group's first row takes the joined values; the merged-away rows are cleared below the
        // others, and the temporary columns are gone.
        Action merged = () => Assert.Equal(new[]
            {
                "Name|City|Amount|", "Ann|Oslo|=SUM(1,3,5)|", "Bob|Rome|2|", "Cy|Oslo|4|", "|||", "|||",
            },
            Enumerable.Range(1, 6).Select(row => string.Join("|", Enumerable.Range(1, 4).Select(column => Cell(row, column)))));
        merged();
        // Ann's amounts 1, 3 and 5 are joined into =SUM(1,3,5), which Excel evaluates to 9.
        Assert.Equal(9.0, ui.Run(() => ((Excel.Range)sheet.Cells[2, 3]).Value2));
        // Ann's three rows count as duplicates combined into one row. Bob and Cy are the two
        // unique rows, for five rows in all.
        Assert.Equal(string.Join(Environment.NewLine, "5 rows have been processed.", "3 duplicate rows were combined into 1 row.", "2 unique rows were left unchanged."),
            ui.Run(() => wizard.ActionProcess.GetFinalMessage()));

        // Over the merged rows there is nothing to combine, and a stopped run changes nothing either.
        ui.Run(() =>
        {
            // A1:C4 now holds only the three rows left after merging, and their names all differ.
            wizard.GetSelectTableTab().textBoxRange.Text = "A1:C4";
            Assert.Equal(DialogResult.OK, wizard.ActionProcess.Run());
            Assert.EndsWith(messages.msgFinalDuplicateRowsNotFound, wizard.ActionProcess.GetFinalMessage());
            // The BeforeStart handler interrupts the search, so Run returns Abort. The second call
            // to merged() confirms the sheet is unchanged.
            wizard.ActionProcess.BeforeStart += process => process.InterruptSearch();
            Assert.Equal(DialogResult.Abort, wizard.ActionProcess.Run());
        });
        merged();
    }

    [Fact]
    public void HelpLinkFollowsTheStep()
    {
        Show(people);
        var links = new List<string>();
        var panel = ui.Run(() => (BottomPanel)wizard.Controls["panelBottom"]);
        // The handler records each requested help link and then sets it to null.
        ui.Run(() => panel.AdxHelpLinkNeeded += (sender, e) =>
        {
            links.Add(e.Link);
            e.Link = null;
        });
        ui.Run(() => panel.RaiseF1Click());
        Next();
        ui.Run(() => panel.RaiseF1Click());
        // A key must be ticked, or step 2 refuses to move on to step 3.
        ui.Run(() => TableOf(wizard.GetKeyColumnsTab()).Nodes[0].Checked = true);
        Next();
        ui.Run(() => panel.RaiseF1Click());
        // One F1 press per step yields the step's own help link, in step order.
        Assert.Equal(new[] { strings.ProductHelpLinkStep1, strings.ProductHelpLinkStep2, strings.ProductHelpLinkStep3 }, links);
    }
}
