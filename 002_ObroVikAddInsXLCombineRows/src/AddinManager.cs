/*
 * Runs the add-in's single ribbon command. The constructor hooks the host module's lifecycle
 * events and registers with the shared button manager. GetRibbonTab builds a group and passes it
 * to GetRibbonGroup, which adds the one button whose click launches the wizard. runWizard must
 * pass a chain of start checks before it creates, runs and disposes the wizard. The static
 * instance field holds the last constructed manager for Getinstance, and EnableButtons lets the
 * shared manager show or disable the button from outside.
 */
using System;
using System.Windows.Forms;

using Excel = Microsoft.Office.Interop.Excel;

using Ixnenex.Common;

using ObroVik.MSO;
using ObroVik.XL;

using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;

using ObroVik.AddIns.XLCombineRows.Localization;
using ObroVik.AddIns.XLCombineRows.Classes;
using ObroVik.AddIns.XLCombineRows.Actions;

using AddIns.Templates.Ribbon;
using AddIns.Templates.Statistic.BUSINESS;

using AdxCRWLoader;

namespace ObroVik.AddIns.XLCombineRows
{
	internal class AddinManager : IModule
	{
		/// <summary>
		/// Set in the constructor. Getinstance returns null until an AddinManager has been created.
		/// </summary>
		static AddinManager instance = null;
		
        internal ADXAddinModule Module = null;
		private ADXRibbonButton ribbonButton = null;
        private ADXRibbonGroup ribbonGroup = null;
        private ADXRibbonTab ribbonTab = null;
        private bool ribbonCreated = false;

		private ADXExcelAppEvents events = null;

		/// <summary>
		/// Holds the wizard only while runWizard is executing; the finally block there disposes it
		/// and clears this field.
		/// </summary>
		crwWizard wizard = null;

		private static Logger logger = null;
		/// <summary>
		/// These flags are fixed to false, so every "if (!IsCollection)" branch below always runs.
		/// </summary>
		internal static bool IsCollection { get { return false; } }
        internal static bool IsBusinessVersion { get { return false; } }
		internal static bool IsAutoBackupEnabled { get { return false; } }

		public static Logger Logger
		{
			get
			{
				// Created on first read from the product name and the executing assembly's
				// version, then reused by every later read.
				if (logger == null)
				{
					logger = new Logger(strings.ProductName, System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(),
						IsCollection, true);
				}

				return logger;
			}
		}
		
		internal static AddinManager Getinstance()
		{
			return instance;
		}

        public static string OptionsKey
        {
            get { return adxRegSettings.GetOptionsRegistryKey(strings.ProductName, string.Empty); }
        }

		/// <summary>
		/// DisplayModeParameters and the cultures of the three resource classes are set first,
		/// before any localized text is read. The main module must already expose its events
		/// object, because GetEvents is read here.
		/// </summary>
		internal AddinManager(IMainModule mainModule)
		{
            // set DisplayModeParameters
            ObroVik.AddIns.Common.DisplayModeParameters.Instance = new ObroVik.AddIns.Common.DisplayModeParameters(
                adxRegSettings.GetOptionsRegistryKey(strings.ProductName, string.Empty));

			instance = this;

            strings.Culture = adxAddinUtils.AddinCulture;
            messages.Culture = adxAddinUtils.AddinCulture;
            ui.Culture = adxAddinUtils.AddinCulture;

            EnableButtonsManager.InitializeManager(mainModule);
            // Registering here is what lets the shared manager call IModule.EnableButtons on this
            // instance.
            EnableButtonsManager.Add(this);

			events = mainModule.GetEvents();

            Module = mainModule.Instance;

            // Only the handlers are attached here; the Excel-dependent setup waits for
            // AddinInitialize.
            Module.AddinInitialize += this.onModule_AddinInitialize;
            Module.AddinStartupComplete += this.onModule_AddinStartupComplete;
            Module.AddinFinalize += this.onModule_AddinFinalize;
		}

        void IModule.EnableButtons(bool enable)
        {
            this.enableRibbon(enable);
        }

        /// <summary>
        /// Enabling also unhides a hidden tab, group or button, but disabling only clears Enabled
        /// and leaves visibility alone. The null checks cover calls that arrive before GetRibbonTab
        /// has created the controls.
        /// </summary>
        private void enableRibbon(bool enabled)
        {
            if (enabled)
            {
                if (null != ribbonTab && !ribbonTab.Visible)
                    ribbonTab.Visible = true;

                if (null != ribbonGroup && !ribbonGroup.Visible)
                    ribbonGroup.Visible = true;

                if (null != ribbonButton && !ribbonButton.Visible)
                    ribbonButton.Visible = true;
            }

            if (null != ribbonButton)
                ribbonButton.Enabled = enabled;
        }
		
        private void runWizard(bool searchSingletable, bool quickForm)
        {
            // Any failed check returns before a wizard is built. The order is: general start
            // conditions, the thread info check, user control, then protected sheets, an existing
            // range and the shortcut roster.
            if (!LaunchConditions.CheckBeforeStartAnyAddin(AddinImages.combine_rows_all_16_64, strings.ProductNameShort))
                return;

			IntPtr parentHWND = adxExcelUtils.GetActiveWindowHandle(Module.HostApplication as Excel._Application);
			// When Excel's window lookup yields IntPtr.Zero, the Win32 active window is used as
			// the owner handle instead.
			if (parentHWND == IntPtr.Zero) 
				parentHWND = NativeMethods.WinAPI.GetActiveWindow();

			AdxThreadInfoCheck t = new AdxThreadInfoCheck(IsCollection);

			if (!t.Execute(Consts.GetThreadInfoProperties(), global::AddIns.Templates.Statistic.Statistic.GetInstance()))
				return;

            if (!LaunchConditions.IsUserControlWhenRibbonClick(strings.ProductNameShort))
                return;

			if (LaunchConditions.Check(AddinImages.combine_rows_all_16_64, strings.ProductNameShort,
				LaunchConditions.lcKind.lcAddInNotSupportedOnProtectedSheets,
				LaunchConditions.lcKind.lcNeedExistingRange,
				LaunchConditions.lcKind.lcCheckShortcutRoster) == LaunchConditions.CheckResult.crFail)
					return;

            wizard = new crwWizard(this);
			// The finally block runs even if Execute throws. It disposes ActionProcess.instance
			// and the wizard, clears the field and releases memory, so the next click builds a
			// fresh wizard.
			try
			{
				wizard.Execute(Module, parentHWND);
			}
			finally
			{
				if (ActionProcess.instance != null)
					ActionProcess.instance.Dispose();
				if (wizard != null)
					wizard.Dispose();
				wizard = null;

                adxExcelUtils.ReleaseMemory();
			}
        }

        /// <summary>
        /// Returns true when the range lies on a protected sheet or fails the consistency check; a
        /// passing range returns false.
        /// </summary>
        internal static bool RangeIsNotValid(Excel.Range range)
        {
            return LaunchConditions.Check(
                    AddinImages.combine_rows_all_16_64,
                    strings.ProductNameShort,
					new LaunchConditions.lcKind[] {
						LaunchConditions.lcKind.lcRangeNotOnProtectedSheet,
						LaunchConditions.lcKind.lcRangeIsConsistent },
					range) == LaunchConditions.CheckResult.crFail;
        }
		
		private void onModule_AddinInitialize(object sender, EventArgs e)
		{
			if (!IsCollection)
			{
				// Initializes the Excel helpers with the host application, then copies Excel's
				// culture to the current thread so later formatting and parsing on that thread
				// follow it.
				adxExcelUtils.Initialize(Module.HostApplication as Excel._Application, Module);

				System.Threading.Thread.CurrentThread.CurrentCulture = adxExcelUtils.Application.excelCulture;
			}
		}

		private void onModule_AddinStartupComplete(object sender, EventArgs e)
		{
			Excel._Application application = Module.HostApplication as Excel._Application;

			// This check runs only while Excel is under user control. For an unrecognized Excel
			// version it shows the message built by Consts.msgNotSupportedVersion.
			if (application != null && application.UserControl)
			{
				if (!IsCollection)
				{
					if (adxExcelUtils.Application.appVersion == ExcelVersion.ecUnknown)
					{
						Messages.ShowMessage(AddinImages.combine_rows_all_16_64, Consts.msgNotSupportedVersion, strings.ProductNameShort);
						return;
					}
				}
			}
		}
		
		private void onModule_AddinFinalize(object sender, EventArgs e)
		{
			if (!IsCollection)
			{
				// Releases the static forms manager when the host finalizes the add-in.
				ElsaVia.FormsManager.DisposeStatic();
			}
		}

        private void onRibbonButton_Click(object sender, IRibbonControl control, bool pressed)
        {
			// The ribbon click passes false for both wizard arguments.
			runWizard(false, false);
        }

        public void GetRibbonTab(ADXRibbonTab tab)
        {
            ribbonTab = tab;

			// This group Id must equal the string tested in GetRibbonGroup; otherwise no button is
			// added to the group.
			ribbonGroup = new ADXRibbonGroup(tab.Container);
			tab.Controls.Add(ribbonGroup);
			ribbonGroup.Caption = ui.ribbonGroupCaption;
			ribbonGroup.Shared = false;
			ribbonGroup.Id = "TabIxnenex_GroupMerge";
			ribbonGroup.ImageTransparentColor = System.Drawing.Color.Transparent;
			ribbonGroup.Ribbons = ADXRibbons.msrExcelWorkbook;

            // 144 DPI is 150% of the 96 DPI baseline. At or above that, the tab caption may be
            // shortened and the group gets no glyph; below it, the merge_group glyph is set.
            if (NativeMethods.WinAPI.GetSystemDpi() >= 144)
            {
                if (DPIUtils.IsShortRibbonTabNames(Module.NativeWindowHandle))
                {
                    tab.Caption = Templates.Localization.ui.RibbonTabSingleNameShort;
                }
            }
            else
            {
                ribbonGroup.Glyph = AddinImages.merge_group;
            }

            GetRibbonGroup(ribbonGroup);
        }

        public void GetRibbonGroup(ADXRibbonGroup group)
        {
            // ribbonCreated ensures the button is created only once, by whichever of
            // GetRibbonGroup or GetRibbonBox reaches it first. A null group and groups with other
            // Ids are ignored.
            if (ribbonCreated || null == group)
                return;

            if (group.Id == "TabIxnenex_GroupMerge")
            {
                ribbonButton = new ADXRibbonButton(Module.GetContainer());
                group.Controls.Add(ribbonButton);
                ribbonButton.Caption = ui.ribbonButtonCaption;
                ribbonButton.Id = "TabIxnenex_GroupMerge_CombineRows";
                ribbonButton.Size = ADXRibbonXControlSize.Large;
                ribbonButton.ScreenTip = ui.ribbonButtonScreenTip;
                ribbonButton.SuperTip = ui.ribbonButtonSuperTip;
                ribbonButton.ImageTransparentColor = System.Drawing.Color.Transparent;
                ribbonButton.Glyph = AddinImages.combine_rows_all_16_64;
                ribbonButton.Ribbons = ADXRibbons.msrExcelWorkbook;
                ribbonButton.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButton_Click);
                ribbonButton.KeyTip = "MRD";

                ribbonCreated = true;
            }
        }

        public void GetRibbonBox(ADXRibbonBox box)
        {
            if (ribbonCreated || null == box)
                return;

            // This is the alternative placement inside a box, with its own Id and caption. It
            // shares the click handler and key tip with the group button.
            if (box.Id == "TabIxnenexData_GroupMerge_Box2")
            {
                ribbonButton = new ADXRibbonButton(Module.GetContainer());
                box.Controls.Add(ribbonButton);
                ribbonButton.Caption = ui.ribbonButtonCaptionR2017;
                ribbonButton.Id = "TabIxnenexData_GroupMerge_CombineRows";
                ribbonButton.Size = ADXRibbonXControlSize.Large;
                ribbonButton.ScreenTip = ui.ribbonButtonScreenTip;
                ribbonButton.SuperTip = ui.ribbonButtonSuperTip;
                ribbonButton.ImageTransparentColor = System.Drawing.Color.Transparent;
                ribbonButton.Glyph = AddinImages.combine_rows_all_16_64;
                ribbonButton.Ribbons = ADXRibbons.msrExcelWorkbook;
                ribbonButton.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButton_Click);
                ribbonButton.KeyTip = "MRD";

                ribbonCreated = true;
            }
        }

        public void Undo(string operationId)
		{
			
		}
	}
}
