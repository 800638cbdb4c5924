/*
 * Runs the combine-rows wizard from WizardTestBase over small sheets. It checks the refusals at
 * launch, the refusals of merged cells and grouped rows, and the rows each merge leaves behind.
 * Each test shows the wizard, moves to step 3 with Name as key, and then runs or is refused. Run
 * ticks step 3's columns and runs the process inside Answering, so any message form fails the
 * test. Rows reads cells back as formulas joined by '|' for comparison.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.XLCombineRows;
using ObroVik.AddIns.XLCombineRows.Classes;
using ObroVik.AddIns.XLCombineRows.Localization;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

/// <summary>
/// The rules and refusals that the run and the wizard's launch rest on.
/// </summary>
public class ProcessRulesTests : WizardTestBase
{
    /// <summary>Ticks the columns of step 3 (City joined by the delimiter given, Amount by its own), then runs; no message may show.</summary>
    void Run(ValueDelimiter city, ValueDelimiter amount = null)
    {
        // Answering must return an empty list, so any modal form opened during the run fails the
        // test; Nodes[1] is City and Nodes[2] Amount.
        Assert.Empty(AddinModuleTests.Answering(() =>
        {
            Table table = TableOf(wizard.GetActionColumnsTab());
            table.Nodes[1].Checked = true;
            if (city != null)
                table.Nodes[1].SetValue(table.Columns[1], city);
            if (amount != null)
            {
                table.Nodes[2].Checked = true;
                table.Nodes[2].SetValue(table.Columns[1], amount);
            }
            // Set on every run, so each test merges only non-empty values and keeps repeats
            // whatever was stored before; that is why Oslo,Oslo appears in the table test.
            wizard.Options.MergeNonEmptyValues = true;
            wizard.Options.MergeUniqueValues = false;
            Assert.True(wizard.ActiveTab.Validate());
            Assert.Equal(System.Windows.Forms.DialogResult.OK, wizard.ActionProcess.Run());
        }));
    }

    [Fact]
    public void LaunchRefusesAFinalWorkbookOrAProtectedSheetAndElseShowsTheWizard()
    {
        Open(people);
        var module = ui.Run(() => new AddinModule());
        // Each launch goes through the wizard's own Execute inside Answering, so every refusal
        // message, or the wizard itself, is closed and recorded.
        Func<List<string>> execute = () => AddinModuleTests.Answering(() => new crwWizard(null).Execute(module, IntPtr.Zero));

        // Three launches in turn: workbook marked final, sheet protected, then neither; only the
        // last is expected to open the wizard.
        ui.Run(() => ((Excel.Workbook)sheet.Parent).Final = true);
        var final = execute();
        ui.Run(() =>
        {
            ((Excel.Workbook)sheet.Parent).Final = false;
            sheet.Protect();
        });
        var protectedSheet = execute();
        ui.Run(() => sheet.Unprotect());
        var opened = execute();

        Assert.Contains(ObroVik.AddIns.Templates.Localization.messages.MarkedAsFinal, final.Single());
        Assert.Contains(ObroVik.AddIns.Templates.Localization.messages.ProtectedSheet, protectedSheet.Single());
        Assert.Contains(opened, shown => shown.StartsWith("crwWizard"));
    }

    string[] Rows(int count)
    {
        // Columns 1 to 3 of each row joined by '|'; for example, row 4 of people after an
        // untouched run reads "ann||3".
        return Enumerable.Range(1, count).Select(row => string.Join("|", Enumerable.Range(1, 3).Select(column => Cell(row, column)))).ToArray();
    }

    [Fact]
    public void RunRefusesMergedCellsAndGroupedRowsBeforeAnyChange()
    {
        Show(people);
        ToStep3();
        ui.Run(() =>
        {
            TableOf(wizard.GetActionColumnsTab()).Nodes[1].Checked = true;
            Assert.True(wizard.ActiveTab.Validate());

            // The merge is made after step 3 has validated, so the refusal comes from Run itself.
            sheet.get_Range("B5:B6").Merge();
            Assert.Equal(string.Format(messages.msgWarningRangeContainsMergedCells, strings.ProductNameShort),
                Assert.Throws<EAdxExcelAddinWarning>(() => wizard.ActionProcess.Run()).Message);

            // Narrowing the range to A1:C4 leaves the merged B5:B6 outside it, so the next refusal
            // can only come from rows 2 and 3 being grouped.
            wizard.GetSelectTableTab().textBoxRange.Text = "A1:C4";
            sheet.get_Range("A2:A3").EntireRow.OutlineLevel = 2;
            Assert.Equal(string.Format(messages.msgWarningRangeHasOutline, strings.ProductNameShort),
                Assert.Throws<EAdxExcelAddinWarning>(() => wizard.ActionProcess.Run()).Message);
        });
        // Rows 1 to 4 and the empty D1 show that neither refusal changed a value or wrote a new
        // column.
        Assert.Equal(new[] { "Name|City|Amount", "Ann|Oslo|1", "Bob|Rome|2", "ann||3" }, Rows(4));
        Assert.Equal("", Cell(1, 4));
    }

    [Fact]
    public void RowsWithAllKeyCellsEmptyMergeOnlyWithoutIgnoreEmptyValues()
    {
        var rows = new object[,]
        {
            { "Name", "City", "Amount" },
            { "", "Oslo", 1.0 },
            { "Bob", "Rome", 2.0 },
            { "", "Pisa", 3.0 },
            { "bob", "Nice", 4.0 },
        };
        Show(rows);
        ToStep3();
        // With IgnoreEmptyValues on, the rows with an empty Name are not merged, so only Bob and
        // bob combine: Nice joins Rome with ';' and row 5 is emptied.
        ui.Run(() => wizard.Options.IgnoreEmptyValues = true);
        Run(Consts.ValueDelimiters[0]);
        Assert.Equal(new[] { "Name|City|Amount", "|Oslo|1", "Bob|Rome;Nice|2", "|Pisa|3", "||" }, Rows(5));

        ui.Run(() =>
        {
            // The original values are written back first, since the first run changed them.
            sheet.get_Range("A1:C5").Value2 = rows;
            wizard.Options.IgnoreEmptyValues = false;
        });
        Run(Consts.ValueDelimiters[0]);
        // Without IgnoreEmptyValues, the two empty keys count as equal: Pisa joins Oslo in row 2
        // and row 4 is emptied, while the unticked Amount keeps the first row's 1.
        Assert.Equal(new[] { "Name|City|Amount", "|Oslo;Pisa|1", "Bob|Rome;Nice|2", "||", "||" }, Rows(5));
    }

    [Fact]
    public void MergingInsideATableKeepsTheTable()
    {
        // ClosedXML writes a file with a table named People over A1:C6, so the merge runs inside a
        // list object.
        string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
        using (var book = new XLWorkbook())
        {
            IXLWorksheet xlSheet = book.AddWorksheet("Sheet1");
            for (int row = 1; row <= 6; row++)
                for (int column = 1; column <= 3; column++)
                    xlSheet.Cell(row, column).Value = XLCellValue.FromObject(people[row - 1, column - 1]);
            xlSheet.Range("A1:C6").CreateTable("People");
            book.SaveAs(file);
        }
        try
        {
            Show(people, file);
            ToStep3();
            Run(Consts.ValueDelimiters[1]);
            // Ann, ann and ANN merge into row 2: the empty City is skipped and the repeat kept,
            // giving Oslo,Oslo. The remaining rows move up and rows 5 and 6 are left empty.
            Assert.Equal(new[] { "Name|City|Amount", "Ann|Oslo,Oslo|1", "Bob|Rome|2", "Cy|Oslo|4", "||", "||" }, Rows(6));
            // The table must still span A1:C6 after its last rows were emptied.
            Assert.Equal("$A$1:$C$6", ui.Run(() => sheet.get_Range("A1").ListObject.Range.get_Address()));
        }
        finally
        {
            File.Delete(file);
        }
    }

    [Fact]
    public void HiddenRowsTakePartAndTypedOrLineBreakDelimitersJoinAsGiven()
    {
        Show(people);
        ToStep3();
        ui.Run(() =>
        {
            // Row 6 (ANN) is hidden yet still merges; the last assertion expects it to be visible
            // after the run.
            sheet.get_Range("A6").EntireRow.Hidden = true;
            var combo = wizard.GetActionColumnsTab().Controls["comboBoxDelimiters"];
            TableOf(wizard.GetActionColumnsTab()).Nodes[1].Checked = true;
            // The typed delimiter is a dash, the localized symbol for a space, and a dash; the
            // City result "Oslo- -Oslo" shows it is joined as a literal dash, space, dash.
            combo.Text = "-" + ObroVik.AddIns.Templates.Localization.ui.SymbolSpace + "-";
        });
        // Amount gets the newline delimiter, so 1, 3 and 5 are joined with '\n' into one cell.
        Run(null, Consts.ValueDelimiters[(int)ValueDelimiterKind.vdkNewline]);
        Assert.Equal(new[] { "Name|City|Amount", "Ann|Oslo- -Oslo|1\n3\n5", "Bob|Rome|2", "Cy|Oslo|4", "||", "||" }, Rows(6));
        Assert.False(ui.Run(() => (bool)sheet.get_Range("A6").EntireRow.Hidden));
    }
}
