/*
 * Defines the COM-registered add-in module for Excel. It creates the shared ribbon tab and an
 * Excel events object, then builds an AddinManager and hands it the tab to fill. The module also
 * serves as the IMainModule from which the manager reads the events object and the module
 * instance. After startup completes, the first workbook activation triggers one thread info check
 * that shows no dialogue.
 */
#region usings
using System;
using System.Security.Permissions;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Excel = Microsoft.Office.Interop.Excel;

using ObroVik.MSO;
using ObroVik.XL;

using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.XLCombineRows.Classes;
using Ixnenex.Common;
#endregion

namespace ObroVik.AddIns.XLCombineRows
{
	[GuidAttribute("D8FC311C-F4DC-4500-912B-1B5A35032AC7"), ProgId("XLCombineRows.AddinModule")]
	public class AddinModule : 
		ADXAddinModule,
		IMainModule
	{
		private IContainer components;
		private AddinManager manager;
        private bool isBuyNowShouldBeShown = false;

        private ADXRibbonTab ribbonTab;
        private ADXExcelAppEvents excelEvents;

        public AddinModule()
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            
            // This must run before the manager is built, because the AddinManager constructor
            // reads excelEvents through GetEvents. The tab caption set inside is then overwritten
            // by the localized one.
            this.InitializeComponent();
            
            this.ribbonTab.Caption = AddIns.Templates.Localization.ui.RibbonTabSingleName;

            this.manager = new AddinManager(this);

            this.CreateRibbon();
        }

        private void CreateRibbon()
        {
            if (this.manager != null)
            {
                this.manager.GetRibbonTab(this.ribbonTab);
            }
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ribbonTab = new ADXRibbonTab(this.components);
            this.excelEvents = new ADXExcelAppEvents(this.components);
            // 
            // ribbonTab
            // 
            this.ribbonTab.Caption = "Ixnenex Data";
            this.ribbonTab.Id = "TabIxnenex";
            this.ribbonTab.KeyTip = "GS";
            this.ribbonTab.Ribbons = ADXRibbons.msrExcelWorkbook;
            this.ribbonTab.Shared = true;

            excelEvents.WorkbookActivate += new ADXHostActiveObject_EventHandler(excelEvents_WorkbookActivate);
            // 
            // AddinModule
            // 
            this.AddinName = "Ixnenex Merge Duplicates Wizard for Microsoft Excel";
            this.HandleShortcuts = true;
            this.Namespace = "http://schemas.add-in-express.com/excel/customui";
            this.SupportedApps = ADXOfficeHostApp.ohaExcel;

            this.AddinStartupComplete += AddinModule_AddinStartupComplete;
        }

        /// <summary>
        /// Creates the container on demand, so ribbon controls can be parented to it even when
        /// components is still null.
        /// </summary>
        public override System.ComponentModel.IContainer GetContainer()
        {
            if (this.components == null)
                this.components = new System.ComponentModel.Container();
            return this.components;
        }

        /// <summary>
        /// COM registration calls these when the assembly is registered or unregistered; both
        /// delegate to the base module's routines.
        /// </summary>
        [ComRegisterFunction()]
        public static void AddinRegister(Type t)
        {
            ADXAddinModule.ADXRegister(t);
        }

        [ComUnregisterFunction()]
        public static void AddinUnregister(Type t)
        {
            ADXAddinModule.ADXUnregister(t);
        }

        public override void UninstallControls()
        {
            base.UninstallControls();
        }

        public static AddinModule CurrentInstance
        {
            get { return ADXAddinModule.CurrentInstance as AddinModule; }
        }

        public Excel._Application ExcelApp
        {
            get { return this.HostApplication as Excel._Application; }
        }

        public ADXExcelAppEvents GetEvents()
        {
            return this.excelEvents;
        }

        public ADXAddinModule Instance
        {
            get { return this; }
        }

        private void AddinModule_AddinStartupComplete(object sender, EventArgs e)
        {
            bool ok = this.ExcelApp.UserControl;
            // Arms a one-shot flag that the next WorkbookActivate consumes.
            this.isBuyNowShouldBeShown = true;
        }

        private void excelEvents_WorkbookActivate(object sender, object hostObj)
        {
            if (this.isBuyNowShouldBeShown)
            {
                // The flag is cleared first, so the check runs once per startup even if more
                // workbooks are activated later.
                this.isBuyNowShouldBeShown = false;
                var workerDT = new AdxThreadInfoCheck(true);
                workerDT.Execute(Consts.GetThreadInfoProperties(), AdxThreadInfoCheck.DialogueMode.None, DisplayModeParameters.Instance, true);
            }
        }
	}
}
