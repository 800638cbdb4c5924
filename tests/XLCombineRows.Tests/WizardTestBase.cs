using System;
using System.Windows.Forms;
using Microsoft.Win32;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.XLCombineRows;
using Tests.Shared;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

/// <summary>
/// The wizard as AddinManager creates it once the licence check has passed, over a sheet of the Excel stand-in.
/// </summary>
public abstract class WizardTestBase : IDisposable
{
    protected readonly UiThread ui = UiThread.Instance;
    protected Excel.Worksheet sheet;
    protected crwWizard wizard;

    protected static readonly object[,] people =
    {
        { "Name", "City", "Amount" },
        { "Ann", "Oslo", 1.0 },
        { "Bob", "Rome", 2.0 },
        { "ann", "", 3.0 },
        { "Cy", "Oslo", 4.0 },
        { "ANN", "Oslo", 5.0 },
    };

    public void Dispose()
    {
        if (wizard != null)
            ui.Run(() => wizard.Dispose());
        Registry.CurrentUser.DeleteSubKeyTree(AddinManager.OptionsKey, false);
    }

    /// <summary>A new workbook (or the file) holding the rows, with B3 selected, as the add-in's Excel; no stored options.</summary>
    protected void Open(object[,] rows, string file = null)
    {
        Registry.CurrentUser.DeleteSubKeyTree(AddinManager.OptionsKey, false);
        ui.Run(() =>
        {
            var app = new Excel.ApplicationClass();
            sheet = (Excel.Worksheet)(file == null ? app.Workbooks.Add() : app.Workbooks.Open(file)).ActiveSheet;
            sheet.get_Range("A1").get_Resize(rows.GetLength(0), rows.GetLength(1)).Value2 = rows;
            sheet.get_Range("B3").Select();
            adxExcelUtils.Initialize(app, null);
        });
    }

    /// <summary>Shows the wizard over the rows (see Open); Next is unlocked as for a licensed copy.</summary>
    protected void Show(object[,] rows, string file = null)
    {
        Open(rows, file);
        ui.Run(() =>
        {
            wizard = new crwWizard(null);
            wizard.buttonNext.Enabled = true;
            wizard.Show();
        });
        Assert.True(ui.WaitFor(() => wizard.ActionProcess.RangeColumns != null));
        ui.Wait(200);
    }

    protected void Next()
    {
        ui.Run(() => wizard.buttonNext.PerformClick());
    }

    protected static Table TableOf(Control tab)
    {
        return (Table)tab.Controls["table"];
    }

    /// <summary>Steps 1 and 2 with Name as the key column.</summary>
    protected void ToStep3()
    {
        Next();
        ui.Run(() => TableOf(wizard.GetKeyColumnsTab()).Nodes[0].Checked = true);
        Next();
    }

    /// <summary>Keystrokes as Windows sends them to the box: each key down, then its character.</summary>
    protected static void Type(Control box, string text)
    {
        foreach (char c in text)
        {
            Win32.Send(box.Handle, Win32.WM_KEYDOWN, (IntPtr)(c == '/' ? Keys.Oem2 : (Keys)char.ToUpper(c)), IntPtr.Zero);
            Win32.Send(box.Handle, Win32.WM_CHAR, (IntPtr)c, IntPtr.Zero);
        }
    }

    protected static void Press(Control box, Keys key)
    {
        Win32.Send(box.Handle, Win32.WM_KEYDOWN, (IntPtr)key, IntPtr.Zero);
    }

    /// <summary>The cell's formula, or its value as entered.</summary>
    protected string Cell(int row, int column)
    {
        return ui.Run(() => Convert.ToString(((Excel.Range)sheet.Cells[row, column]).Formula));
    }
}
