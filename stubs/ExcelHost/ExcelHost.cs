// Stand-in for Excel itself as the host of the add-in: it opens the workbook named on the command line (a new
// empty one when none is given), loads the add-in module by its ProgId, raises its initialize, startup-complete
// and workbook-activation events, shows the main window (HostWindow.cs) and raises finalize when it closes.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using ObroVik.MSO;
using ObroVik.XL;

namespace ExcelHost
{
    static class Program
    {
        const string addinProgId = "XLCombineRows.AddinModule";

        [STAThread]
        static void Main(string[] args)
        {
            Win32Stub.Win32Host.Install();

            Excel.ApplicationClass app = new Excel.ApplicationClass();
            Excel.Workbook book = args.Length > 0 ? app.Workbooks.Open(args[0]) : app.Workbooks.Add();

            HostWindow window = new HostWindow(app);
            app.Hwnd = window.Handle.ToInt32();

            Type moduleType = Assembly.Load("XLCombineRows").GetTypes().First(t =>
            {
                ProgIdAttribute progId = (ProgIdAttribute)Attribute.GetCustomAttribute(t, typeof(ProgIdAttribute));
                return progId != null && progId.Value == addinProgId;
            });
            ADXAddinModule module = (ADXAddinModule)Activator.CreateInstance(moduleType);
            module.OnConnection(app, window.Handle);
            window.ShowRibbon(module.GetContainer());

            window.Shown += delegate
            {
                module.OnStartupComplete();
                foreach (ADXExcelAppEvents events in module.GetContainer().Components.OfType<ADXExcelAppEvents>())
                    events.OnWorkbookActivate(book);
                window.RefreshSheet();
            };
            window.FormClosed += delegate { module.OnDisconnection(); };

            Application.Run(window);
        }
    }
}
