/*
 * Checks that, without registration or activation, the licence information reports no trial days,
 * and that AdxThreadInfoCheck.Execute then shows a trialForm and returns false.
 */
using System.Windows.Forms;
using AddIns.Templates.Statistic;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.XLCombineRows;
using Tests.Shared;
using Xunit;

public class LicenceTests
{
    [Fact]
    public void LicenceObjectRefusesAndTheCheckShowsTheTrialDialog()
    {
        // The using disposes this information object before the check builds its own from the same
        // properties.
        using (var information = new AdxThreadInfo(Consts.GetThreadInfoProperties()))
        {
            Assert.False(information.RegisteredVersion);
            Assert.False(information.ActivatedVersion);
            Assert.Equal(0, information.TrialDays);
        }

        // The trial dialog is modal; a timer ticking in its message loop closes it.
        bool shown = false;
        bool result = UiThread.Instance.Run(() =>
        {
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (Form form in Application.OpenForms)
                        if (form is trialForm)
                        {
                            // shown is written on the UI thread and read only after Run returns,
                            // which happens once Execute has finished.
                            shown = true;
                            form.Close();
                            break;
                        }
                };
                timer.Start();
                return new AdxThreadInfoCheck(false).Execute(Consts.GetThreadInfoProperties(), Statistic.GetInstance());
            }
        });

        Assert.False(result);
        Assert.True(shown);
    }
}
