/*
 * Drives the add-in module through its life cycle on the shared UI thread: created, connected to
 * an Excel application object, started, clicked and disconnected. The tests check the ribbon it
 * builds, the modal forms shown at startup or on a click, and that disconnection disposes the
 * FormsManager. Answering lets a call that opens modal forms run to its end by closing them from a
 * timer, and records what they said; ProcessRulesTests relies on it too.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.XLCombineRows;
using ObroVik.MSO;
using Tests.Shared;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

// The tests share one UI thread and answer its modal forms; they must not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class AddinModuleTests
{
    /// <summary>An Excel whose version the add-in does not know.</summary>
    class NewerExcel : Excel.ApplicationClass, Excel._Application
    {
        /// <summary>
        /// new hides the base Version, and listing _Application again re-implements the interface,
        /// so code reading the version through that interface gets this value.
        /// </summary>
        public new string Version { get { return "16.0"; } }
    }

    /// <summary>Loads the module as the host does: created by its ProgId's type, then connected.</summary>
    static AddinModule Load(Excel.ApplicationClass app)
    {
        // Created through Activator from the type, then connected, with a zero second argument to
        // OnConnection.
        var module = (AddinModule)Activator.CreateInstance(typeof(AddinModule));
        module.OnConnection(app, IntPtr.Zero);
        return module;
    }

    static ADXRibbonButton Button(AddinModule module)
    {
        // Single asserts there is exactly one tab, one group in it and one button in that group;
        // any more or fewer throws.
        var tab = module.GetContainer().Components.OfType<ADXRibbonTab>().Single();
        return tab.Controls.OfType<ADXRibbonGroup>().Single().Controls.OfType<ADXRibbonButton>().Single();
    }

    /// <summary>Runs the action on the UI thread, closing each modal form it opens but a progress form; returns their type names and texts.</summary>
    internal static List<string> Answering(Action action)
    {
        var shown = new List<string>();
        UiThread.Instance.Run(() =>
        {
            // The timer is created on the UI thread inside Run, so its ticks are handled by
            // whatever loop runs there, including the modal loop of a form that action opens; that
            // lets a blocking ShowDialog return.
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    // ToArray copies the matching forms first, because closing one changes
                    // Application.OpenForms while it is being walked; a ProgressForm is left open.
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !(f is ObroVik.AddIns.Templates.ProgressForm)).ToArray())
                    {
                        shown.Add(form.GetType().Name + ": " + Texts(form));
                        form.Close();
                    }
                };
                timer.Start();
                action();
            }
        });
        // shown is filled only on the UI thread and read after Run has returned.
        return shown;
    }

    static string Texts(Control control)
    {
        // Depth-first: the control's text, then each child's texts joined by spaces, so nested
        // labels and buttons end up in one string for Contains checks.
        return control.Text + " " + string.Join(" ", control.Controls.Cast<Control>().Select(Texts));
    }

    [Fact]
    public void LoadBuildsTheRibbonAndStartupWarnsOfAnUnsupportedVersion()
    {
        AddinModule module = null;
        var shown = Answering(() =>
        {
            // Load and startup both run inside Answering because startup shows a modal warning.
            module = Load(new NewerExcel());
            module.OnStartupComplete();
        });

        var tab = module.GetContainer().Components.OfType<ADXRibbonTab>().Single();
        Assert.True(tab.Shared);
        Assert.Equal("TabIxnenex_GroupMerge", tab.Controls.OfType<ADXRibbonGroup>().Single().Id);
        var button = Button(module);
        Assert.Equal(ADXRibbonXControlSize.Large, button.Size);
        Assert.Equal("Combine rows", button.Caption);
        Assert.Equal("Find duplicate rows, combine data into one row", button.SuperTip);
        Assert.Equal("MRD", button.KeyTip);
        // Single also proves exactly one modal form was closed during load and startup.
        Assert.Contains("does not support your Microsoft Office version", shown.Single());
    }

    [Fact]
    public void ClickRunsTheLaunchConditionsThenTheLicenceRefusesAndNoWizardOpens()
    {
        var shown = Answering(() =>
        {
            AddinModule module = Load(new Excel.ApplicationClass());
            module.OnStartupComplete();
            Button(module).OnAction(false);
        });
        // With no workbook open, the only form is the MessageForm, so no trial form shows.
        Assert.StartsWith("MessageForm", shown.Single());
        Assert.Contains("Please open a workbook first.", shown.Single());

        var app = new Excel.ApplicationClass();
        ((Excel.Worksheet)app.Workbooks.Add().ActiveSheet).Protect();
        // With a workbook open and its sheet protected, the trial form is the only one shown, so
        // the licence check refuses before the protected-sheet condition is reached.
        shown = Answering(() =>
        {
            AddinModule module = Load(app);
            module.OnStartupComplete();
            Button(module).OnAction(false);
        });
        Assert.StartsWith("trialForm", shown.Single());

        // behind the licence, the click would refuse the protected sheet
        shown = Answering(() => Assert.Equal(LaunchConditions.CheckResult.crFail, LaunchConditions.Check(null, "",
            LaunchConditions.lcKind.lcAddInNotSupportedOnProtectedSheets, LaunchConditions.lcKind.lcNeedExistingRange)));
        // Check is called directly with both conditions, to show the protected-sheet refusal; it
        // returns crFail and shows exactly one message.
        Assert.Contains("protected sheet", shown.Single());
    }

    [Fact]
    public void FinalizeDisposesTheFormsManager()
    {
        // The handler sets a local captured by the lambda, so d is true on return only if
        // OnDisconnection raised Disposed before returning.
        bool disposed = UiThread.Instance.Run(() =>
        {
            AddinModule module = Load(new Excel.ApplicationClass());
            bool d = false;
            ElsaVia.FormsManager.GetInstance().Disposed += delegate { d = true; };
            module.OnDisconnection();
            return d;
        });
        Assert.True(disposed);
    }
}
