/*
 * Drives a five-page wizard (welcome, table selection, key columns, columns to combine, finish)
 * that gathers settings for an Excel combine-rows operation and then runs an ActionProcess built
 * around a shared AppOptions object. The constructor builds the form, the skin styling, Options
 * and ActionProcess, and subscribes to ActionProcess events; InitializeUserObjetcs then picks the
 * start page from the registration state passed in. GotoNextPage and GotoPrevPage move between
 * visible pages of pcMain, and RefreshButtons sets which buttons show on each page. On the
 * columns-to-combine page, the tblCombineColumns tree hides key columns and is checked by
 * CombinedColumnsTable_Validate, which copies the checked columns and their delimiters into
 * ActionProcess.SourceSSR.CombinedColumns. Processdata switches to the finish page, saves Options
 * and runs the process; FillSheetsTree lists the open workbooks and their visible worksheets and
 * releases every COM object it touches.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Diagnostics;
using System.ComponentModel;

using ObroVik.AddIns.Common;
using ObroVik.AddIns.Common.XL;
using ObroVik.AddIns.XLCombineRows.Actions;
using ObroVik.AddIns.XLCombineRows.Classes;
using ObroVik.AddIns.XLCombineRows.Forms;

using Excel = Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.Templates;

using DevExpress.Skins;
using DevExpress.LookAndFeel;
using DevExpress.UserSkins;
using DevExpress.XtraBars;

using UC = ObroVik.AddIns.Common.UIConsts;

namespace ObroVik.AddIns.XLCombineRows.Forms {
	public partial class crwWizard : DevExpress.XtraEditors.XtraForm {
		
		#region Consts

		/// <summary>
		/// Windows message sent when an application is activated or deactivated; its WParam is
		/// nonzero on activation. WndProc handles it to toggle TopMost.
		/// </summary>
		private const int WM_ACTIVATEAPP = 0x1C;

		/// <summary>
		/// Image indices given to workbook and worksheet nodes in FillSheetsTree, for both the
		/// normal and the selected state.
		/// </summary>
		private const int WorkbookImageIndex = 0;
		private const int WorksheetImageIndex = 1;
		private const int MAX_SHOWED_KEY_COLUMNS_COUNT = 10;
		#endregion //Consts
        #region Local variables

		private Skin currentSkin;

		/// <summary>
		/// Pairs each wizard page with its step label in the left navigation panel; filled in the
		/// constructor with all five pages.
		/// </summary>
		private readonly Dictionary<DevExpress.XtraTab.XtraTabPage, Control> arrTabPageLabels;
		private readonly List<Color> arrCellPatternColors = new List<Color>();

		/// <summary>
		/// Shared by the whole form: it receives Options at construction, reports progress through
		/// pbSearch, and its SourceSSR.CombinedColumns list is rebuilt by
		/// CombinedColumnsTable_Validate.
		/// </summary>
		protected readonly ActionProcess ActionProcess;
		public readonly AppOptions Options;

		private SelectRangeDialog selectSourceRangeDialog;

		/// <summary>
		/// Delegate chains managed only through ConnectButtonHandlers and DisconnectButtonHandlers,
		/// which keep at most one copy of each internal click handler in each chain.
		/// </summary>
		private EventHandler
			btnNextClickHandler,
            btnBackClickHandler,
            btnFinishClickHandler;

        private static crwWizard activeForm;

        private SelectedSource selectedSourceRange;

        /// <summary>
        /// Holds the delimiter value kept by CombinedColumnsTable_SetAllColumnsChecked; while it is
        /// null, checking all columns sets it to tblCombineColumns_DefaultDelimiter.
        /// </summary>
        private object tblCombineColumns_lastUsedDelimiter;
        #endregion //Local variables
        #region Controls
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.PanelControl pnlCommand;
        private DevExpress.XtraEditors.SimpleButton btnStop;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnNext;
        private DevExpress.XtraEditors.SimpleButton btnBack;
        private DevExpress.XtraEditors.SimpleButton btnFinish;
        private System.Windows.Forms.ImageList imlWorksheetsTree16x16;
        private DevExpress.XtraEditors.LabelControl AddinNameLabel;
        private DevExpress.XtraEditors.PanelControl StepNamesPanel;
        private DevExpress.XtraEditors.LabelControl FinishStepLabel;
        private DevExpress.XtraEditors.LabelControl ActionColumnsStepLabel;
        private DevExpress.XtraEditors.LabelControl KeyColumnsStepLabel;
        private DevExpress.XtraEditors.LabelControl SelectTableStepLabel;
        private DevExpress.XtraEditors.LabelControl WelcomeStepLabel;
        private DevExpress.XtraEditors.PanelControl CurrentStepIndicatorImagePanel;
        private System.Windows.Forms.PictureBox CurrentStepIndicatorImage;
        private DevExpress.XtraBars.StandaloneBarDockControl footerBarDockControl;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        public DevExpress.XtraBars.BarManager addinBarManager;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.BarButtonItem btnAbout;
        private DevExpress.XtraBars.BarButtonItem btnHelp;
        private DevExpress.XtraBars.BarButtonItem btnSupport;
        private DevExpress.XtraBars.BarButtonItem btnOptions;
        private DevExpress.XtraBars.BarButtonItem btnReg;
        private DevExpress.XtraBars.BarButtonItem barButtonItem5;
        private DevExpress.XtraTab.XtraTabPage tsFinish;
        private DevExpress.XtraEditors.PanelControl FinishMainPanel;
        private DevExpress.XtraEditors.PanelControl pnlActionProgress;
        private DevExpress.XtraEditors.LabelControl lblRowsCount;
        private DevExpress.XtraEditors.LabelControl lblRowsCountLabel;
        private DevExpress.XtraEditors.ProgressBarControl pbSearch;
        private DevExpress.XtraEditors.GroupControl gbCurrentSettings;
        private DevExpress.XtraEditors.LabelControl labelControl34;
        private DevExpress.XtraEditors.LabelControl lblSingleRangeKeyColumns;
        private DevExpress.XtraEditors.LabelControl lblSingleRangeAction;
        private DevExpress.XtraEditors.LabelControl lblFinishMessage;
        private DevExpress.XtraEditors.LabelControl lblFinishHeader;
        private DevExpress.XtraTab.XtraTabPage tsActionColumns;
        private DevExpress.XtraEditors.PanelControl ActionColumnsMainPanel;
        private DevExpress.XtraEditors.LabelControl lblCombinedColumnSelectedCount;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl lblCombinedColumnTotalCount;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.SimpleButton btnClearAllCombinedColumn;
        private DevExpress.XtraEditors.SimpleButton btnSelectAllCombinedColumn;
        private DevExpress.XtraEditors.PanelControl CombineColumnsTablePanel;
        private DevExpress.XtraTreeList.TreeList tblCombineColumns;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colCombineColumnChecked;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit3;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colCombineColumnColumnName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colCombineColumnDelimiter;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox DelimiterRepositoryItemComboBox;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox DisabledRepositoryItemComboBox;
        private DevExpress.XtraEditors.CheckEdit cbMergeUniqueValues;
        private DevExpress.XtraEditors.CheckEdit cbMergeNonEmptyValues;
        private System.Windows.Forms.Panel ActionColumnsTitlePanel;
        private DevExpress.XtraEditors.LabelControl ActionColumnsTitleLabel;
        private System.Windows.Forms.PictureBox ActionColumnsTitleImage;
        private DevExpress.XtraTab.XtraTabPage tsKeyColumns;
        private DevExpress.XtraEditors.PanelControl KeyColumnsMainPanel;
        private DevExpress.XtraEditors.PanelControl KeyColumnsSSRTablePanel;
        private DevExpress.XtraTreeList.TreeList tblKeyColumns;
        private DevExpress.XtraTreeList.Columns.TreeListColumn CheckboxColumnSSR;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn NamesColumnSSR;
        private DevExpress.XtraTreeList.Columns.TreeListColumn FirstRangeRowContentSSR;
        private DevExpress.XtraEditors.CheckEdit cbIgnoreEmptyValuesSSR;
        private DevExpress.XtraEditors.CheckEdit cbIgnoreExtraSpacesSSR;
        private DevExpress.XtraEditors.CheckEdit cbDataRangeHasHeader;
        private DevExpress.XtraEditors.LabelControl lblSelectedCountSSR;
        private DevExpress.XtraEditors.LabelControl labelControl27;
        private DevExpress.XtraEditors.LabelControl lblTotalCountSSR;
        private DevExpress.XtraEditors.LabelControl labelControl28;
        private DevExpress.XtraEditors.SimpleButton btnUnselectAllKeyColumns;
        private DevExpress.XtraEditors.SimpleButton btnSelectAllKeyColumns;
        private System.Windows.Forms.Panel KeyColumnsTitlePanel;
        private DevExpress.XtraEditors.LabelControl KeyColumnsTitleLabel;
        private System.Windows.Forms.PictureBox KeyColumnsTitleImage;
        private DevExpress.XtraTab.XtraTabPage tsSelectTable;
        private DevExpress.XtraEditors.PanelControl SelectTableMainPanel;
        private DevExpress.XtraEditors.PanelControl AutoSelectTableTipPanel;
        private DevExpress.XtraEditors.LabelControl AutoSelectTableTipLabel;
        private System.Windows.Forms.PictureBox AutoSelectTableTipImage;
        private DevExpress.XtraEditors.ButtonEdit edSourceRange;
        private DevExpress.XtraEditors.LabelControl lblSelectDataRange;
        private System.Windows.Forms.Panel SelectTableTitlePanel;
        private DevExpress.XtraEditors.LabelControl SelectTableTitleLabel;
        private System.Windows.Forms.PictureBox SelectTableTitleImage;
        private DevExpress.XtraTab.XtraTabPage tsWelcome;
        private DevExpress.XtraEditors.PanelControl WelcomeMainPanel;
        private DevExpress.XtraEditors.LabelControl lblVersion;
        private DevExpress.XtraEditors.LabelControl labelControl21;
        private DevExpress.XtraEditors.LabelControl labelControl20;
        private DevExpress.XtraEditors.LabelControl labelControl19;
        private DevExpress.XtraEditors.LabelControl lblCopyright;
        private System.Windows.Forms.LinkLabel lblSupportPage;
        private System.Windows.Forms.LinkLabel lblHomePage;
        private DevExpress.XtraEditors.LabelControl lblShortDescription;
        private DevExpress.XtraEditors.PanelControl pnlRegistrationInfo;
        private DevExpress.XtraEditors.LabelControl lblRegInfo4;
        private DevExpress.XtraEditors.LabelControl labelControl36;
        private DevExpress.XtraEditors.LabelControl lblRegInfo2;
        private DevExpress.XtraEditors.LabelControl labelControl33;
        private DevExpress.XtraEditors.PanelControl pnlTrialInfo;
        private DevExpress.XtraEditors.LabelControl lblClickNextButton;
        private DevExpress.XtraEditors.LabelControl lblTrialInfo;
        private DevExpress.XtraEditors.SimpleButton btnEnterCode;
        private DevExpress.XtraEditors.SimpleButton btnBuyNow;
        private System.Windows.Forms.Panel WelcomeTitlePanel;
        private System.Windows.Forms.PictureBox WelcomeTitleImage;
        private DevExpress.XtraEditors.LabelControl WelcomeTitleLabel;
        private DevExpress.XtraTab.XtraTabControl pcMain;
        private ObroVik.AddIns.Templates.bnrFacebook FacebookLikeUsBanner;
        private DevExpress.XtraEditors.PanelControl pnlMainLeft;
        private System.Windows.Forms.Panel pnlNavigation;
        #endregion //Controls
        #region Constructor
        /// <summary>
        /// The order matters: the skin assembly is registered before InitializeComponent creates
        /// skinned controls, and InitializeUserObjetcs runs last because it reads controls,
        /// threadInfo and the ActionProcess created just above it.
        /// </summary>
        internal crwWizard(AdxThreadInfo threadInfo)
        {
			SkinManager.Default.RegisterAssembly(typeof(AblebitsSP).Assembly);
			
			this.InitializeComponent();

			this.InitializeImages();

			// From Excel 2013 onward the form starts topmost; WndProc then switches TopMost on and
			// off as Excel gains or loses activation.
			this.TopMost = (adxExcelUtils.Application.appVersion >= AppVersion.xl2013);

			this.selectedSourceRange = new SelectedSource();

			// The range picker widens the selection to the surrounding block, trims blank edge
			// cells and hides this form while the user picks.
			this.selectSourceRangeDialog = new SelectRangeDialog()
			{
				AutoExpandRange = true,
				ExcludeBoundingBlankCells = true,
				HideActiveForm = true,
				
				Prompt = "Select your Table.\nIt should contain one block of contiguous cells and at least two rows.",
				Title = "Combine Rows Wizard for Microsoft Excel"
			};

            // The skin is read once here, but ApplyDefaultSkinStyle runs again on every
            // StyleChanged event, so background and banner follow later skin changes.
            currentSkin = CommonSkins.GetSkin(DevExpress.LookAndFeel.UserLookAndFeel.Default);
            this.ApplyDefaultSkinStyle();
            UserLookAndFeel.Default.StyleChanged += DefaultLookAndFeel_StyleChanged;
            this.arrTabPageLabels = new Dictionary<DevExpress.XtraTab.XtraTabPage, Control>()
			{
				{ this.tsWelcome, this.WelcomeStepLabel }, 
				{ this.tsSelectTable, this.SelectTableStepLabel }, 
				{ this.tsKeyColumns, this.KeyColumnsStepLabel },		
				{ this.tsActionColumns, this.ActionColumnsStepLabel }, 				
				{ this.tsFinish, this.FinishStepLabel }
			};

			this.Options = new AppOptions();
			// ActionProcess receives the same Options instance that Processdata saves before each
			// run.
			this.ActionProcess = new ActionProcess(this.Options);
			this.ActionProcess.ProgressIndicator = new ProgressBarInetrfaceAdapter(this.pbSearch);
            this.ActionProcess.SourceSSR.AfterFillColumnNames += new AfterFillColumnNamesDelegate(this.Source_AfterFillColumnNames);
            this.ActionProcess.BeforeStart += new ActionProcess.ActionProcessEvent(this.ActionProcess_BeforeStart);
            this.ActionProcess.AfterFinish += new ActionProcess.ActionProcessFinishEvent(this.ActionProcess_AfterFinish);
            this.ActionProcess.ProcessRows += new ActionProcess.ActionProcessEvent(this.ActionProcess_ProcessRows);

			this.InitializeUserObjetcs(threadInfo);
        }

		/// <summary>
		/// All four header PictureBoxes end up showing the same image, the one the welcome header
		/// got at design time.
		/// </summary>
		private void InitializeImages()
		{
			Image titleImage = this.WelcomeTitleImage.Image;

			PictureBox[] pbHeaders = { this.WelcomeTitleImage, this.SelectTableTitleImage, this.KeyColumnsTitleImage, this.ActionColumnsTitleImage };
			
			Array.ForEach(pbHeaders, item => { item.Image = titleImage; });
		}

        /// <summary>
        /// Resource names are built from the skin name: for a skin named "X" the background lookup
        /// is "X_wizard_big_bg". ResourceManager.GetObject returns null when no such resource
        /// exists, and the form then has no background image.
        /// </summary>
        private void ApplyDefaultSkinStyle() {
            string skinName = UserLookAndFeel.Default.SkinName;
            string bgResName = String.Format("{0}_{1}", skinName, "wizard_big_bg");
            Bitmap wizardBgImage = (Bitmap)global::AddIns.Templates.Properties.Resources.ResourceManager.GetObject(bgResName, global::AddIns.Templates.Properties.Resources.Culture);
            BackgroundImage = wizardBgImage;

            // The blue banner is the default. The gray and black skins both use the gray banner,
            // and the Metro skin also gets the extra wizard appearance.
            string fbLikeBannerResName = String.Format("{0}_{1}", "Ablebits_Blue1", "WizardBanner");
            if (skinName == "Ablebits_Gray1" || skinName == "Ablebits_Black1") {
                fbLikeBannerResName = String.Format("{0}_{1}", "Ablebits_Gray1", "WizardBanner");
            }
            Bitmap wizardFBLikeImage = (Bitmap)global::AddIns.Templates.Properties.Resources.ResourceManager.GetObject(fbLikeBannerResName, global::AddIns.Templates.Properties.Resources.Culture);
            FacebookLikeUsBanner.BannerPicture = wizardFBLikeImage;
            if (UserLookAndFeel.Default.SkinName == "Ablebits_MetroXL") {
                ApplyMetroSkinStyle();
            }
        }

        private void ApplyMetroSkinStyle() {
            Common.XL.adxSkinXL.MetroSkin.ApplyWizardAppearance(this);
        }

        /// <summary>
        /// Only the activation message gets extra handling, and only on Excel 2013 or later while
        /// the form is visible. Activation makes the form topmost and shows it again. Deactivation
        /// clears TopMost so the form does not sit over other applications. Every message, handled
        /// or not, is passed on to base.WndProc.
        /// </summary>
        protected override void WndProc(ref Message msg) {
            Boolean bIsActive = false;
            switch (msg.Msg) {
                case crwWizard.WM_ACTIVATEAPP:   // 0x1C
                    // If Excel2013+ was activated - update modal dialog topmost style
                    if (adxExcelUtils.Application.appVersion >= AppVersion.xl2013) {
                        bIsActive = ((int)msg.WParam != 0);
                        if (this.Visible) {
                            if (bIsActive) {
                                this.TopMost = true;
                                this.Show();
                            } else {
                                this.TopMost = false;
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
            base.WndProc(ref msg);
        }

        private void DefaultLookAndFeel_StyleChanged(object sender, EventArgs e) {
            ApplyDefaultSkinStyle();
        }

		private void InitializeUserObjetcs(AdxThreadInfo threadInfo)
		{
			this.FillDelimiterTypeComboBox(this.DelimiterRepositoryItemComboBox.Items, Consts.ValueDelimiters);

			this.pcMain.ShowTabHeader = DevExpress.Utils.DefaultBoolean.False;
			this.pcMain.SelectedTabPage = tsWelcome;
			
			// lblCopyright's design-time text serves as a format string; its {0} placeholder takes
			// the current year.
			this.lblCopyright.Text = String.Format(this.lblCopyright.Text, DateTime.Today.Year);
			this.lblVersion.Text = Consts.ProductVersion.ToString();

			Boolean bRegVer = false;

            this.UpdateInfoPanelsState(threadInfo);
            if (threadInfo.RegisteredVersion && threadInfo.ActivatedVersion) {
				bRegVer = true;

				this.pcMain.SelectedTabPage = this.tsSelectTable;
            } else {
                this.pcMain.SelectedTabPage = this.tsWelcome;
            }
			
			// Always update Home and Support page links
			this.lblHomePage.Links[0].LinkData = "http://www.vendor.example/excel-combine-rows/index.php?r1=visitsite&r2=crw&r3=about";

			// Each query value is escaped on its own. The version value combines the product
			// version, the registration suffix selected by bRegVer, and the Excel version.
			this.lblSupportPage.Links[0].LinkData =
				string.Format("http://www.vendor.example/support/index.php?addin={0}&version={1}",
					Uri.EscapeDataString("combinerows.net"),
					Uri.EscapeDataString(String.Format("{0}{1}{2}/{3}", Consts.ProductVersion.ToString(), Consts.RegSuffixes[bRegVer], "", ObroVik.AddIns.Common.XL.adxExcelUtils.Application.ProductVersion))
				);

			// Runs after the start page is chosen, because both the buttons and the caption depend
			// on the selected page.
			this.RefreshButtons();
			Wizard_RefreshCaption(this.pcMain.SelectedTabPage);

			// The banner shows only for copies that are not registered and whose like button has
			// not been clicked.
			FacebookLikeUsBanner.Visible = !FacebookLikeUsBanner.LikeUsClicked && !bRegVer;
			FacebookLikeUsBanner.Padding = new Padding(0);
			FacebookLikeUsBanner.BannerPictureLayout = ImageLayout.Center;
			FacebookLikeUsBanner.BackColor = Color.Transparent;
		}

		/// <summary>
		/// Delegate.RemoveAll removes every copy of each internal handler from its chain; a chain
		/// left empty becomes null.
		/// </summary>
		private void DisconnectButtonHandlers()
		{
			this.btnNextClickHandler = (EventHandler)Delegate.RemoveAll(this.btnNextClickHandler,
				new EventHandler(this.internalNextClick));
			this.btnBackClickHandler = (EventHandler)Delegate.RemoveAll(this.btnBackClickHandler,
				new EventHandler(this.internalBackClick));
			this.btnFinishClickHandler = (EventHandler)Delegate.RemoveAll(this.btnFinishClickHandler,
				new EventHandler(this.internalFinishClick));
		}
		/// <summary>
		/// Disconnecting first keeps each handler in its chain exactly once, however many times
		/// this is called.
		/// </summary>
		private void ConnectButtonHandlers()
		{
			this.DisconnectButtonHandlers();

			this.btnNextClickHandler += new EventHandler(this.internalNextClick);
			this.btnBackClickHandler += new EventHandler(this.internalBackClick);
			this.btnFinishClickHandler += new EventHandler(this.internalFinishClick);
		}

		/// <summary>
		/// Rebuilds ATree with one root node per open workbook and one child per visible worksheet.
		/// Hidden sheets and sheets that are not worksheets are left out. Each sheet, Sheets
		/// collection, workbook and the Workbooks collection is released in a finally block, even
		/// when building a node throws. Begin/EndUnboundLoad bracket the rebuild so the tree
		/// refreshes only once.
		/// </summary>
		private void FillSheetsTree(DevExpress.XtraTreeList.TreeList ATree)
		{
			object oWs = null;						
			Excel.Worksheet wsSheet = null;
			Excel.Workbook wbBook = null;

			Excel.Workbooks books = null;
			books = ObroVik.AddIns.Common.XL.adxExcelUtils.Application.Workbooks;
			
			Excel.Sheets sheets = null;

			DevExpress.XtraTreeList.Nodes.TreeListNode tlniBook = null;
			DevExpress.XtraTreeList.Nodes.TreeListNode tlniSheet = null;

			ATree.BeginUnboundLoad();

			try
			{
				ATree.Nodes.Clear();

				// Excel COM collections are 1-based, so both loops run from 1 to Count inclusive.
				for (int bi = 1; bi <= books.Count; bi++)
				{
					wbBook = books[bi];
					sheets = wbBook.Worksheets;
					try
					{
						tlniBook = ATree.AppendNode(new object[] { wbBook.Name }, -1);

						tlniBook.ImageIndex = crwWizard.WorkbookImageIndex;
						tlniBook.SelectImageIndex = crwWizard.WorkbookImageIndex;
						for (int wi = 1; wi <= sheets.Count; wi++)
						{
							oWs = sheets[wi];
							// A chart sheet in the Worksheets collection fails this cast; wsSheet
							// is then null and the sheet is skipped.
							wsSheet = oWs as Excel.Worksheet;
							

							try
							{
								if ((wsSheet != null) && (wsSheet.Visible == Excel.XlSheetVisibility.xlSheetVisible) && wsSheet.Type == Excel.XlSheetType.xlWorksheet)
								{
									tlniSheet = ATree.AppendNode(new object[] { wsSheet.Name }, tlniBook);

									tlniSheet.ImageIndex = crwWizard.WorksheetImageIndex;

									tlniSheet.SelectImageIndex = crwWizard.WorksheetImageIndex;
								}
							}
							finally
							{								
								// Only oWs is released; wsSheet refers to the same object, so it
								// is simply cleared.
								wsSheet = null;
								adxUtils.ReleaseComObject(oWs);
								oWs = null;
							}
						}
					}
					finally
					{
						adxUtils.ReleaseComObject(sheets);
						sheets = null;
						adxUtils.ReleaseComObject(wbBook);
						wbBook = null;
					}
				}

			}
			finally
			{
				adxUtils.ReleaseComObject(books);
				books = null;

				ATree.EndUnboundLoad();
			}
		}

		/// <summary>
		/// Must run with the finish page selectable: when selecting tsFinish does not take effect,
		/// the method returns without doing anything. An unregistered or unactivated copy with
		/// fewer than one trial day left also stops here without running.
		/// </summary>
		private void Processdata()
		{
			// Switch to the Results Tab
			this.pcMain.SelectedTabPage = this.tsFinish;

			if (this.pcMain.SelectedTabPage != this.tsFinish)
				return;

            using (AdxThreadInfo thr = new AdxThreadInfo()) {
                if (!thr.RegisteredVersion || !thr.ActivatedVersion) {
                    if (thr.TrialDays < 1) {
                        return;
                    }
                }
            }

			
			#region Start Process
			try
			{
				// Options are saved before Run, so the settings persist even if the run fails.
				this.Options.Save();

                this.ActionProcess.Run();

			}
            catch (EAdxExcelAddinWarning e) {
                MessageBoxHtml.Show(e.Message, "Combine Rows Wizard for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                this.DialogResult = DialogResult.Cancel;
            }
			catch
			{
				this.DialogResult = DialogResult.Cancel;

				throw;
			}
			#endregion //Start Process

		}

		/// <summary>
		/// Looks for the first page after the current one whose PageVisible is true, so hidden
		/// pages are skipped. The search starts at the current page's TabIndex, used as a position
		/// in TabPages; for example, from TabIndex 1 with the page at position 2 hidden, the page
		/// at position 3 is chosen. When no later visible page exists, the selection stays where it
		/// is.
		/// </summary>
		private void GotoNextPage()
		{
			DevExpress.XtraTab.XtraTabPage newTab = null;
			DevExpress.XtraTab.XtraTabPage curTab = this.pcMain.SelectedTabPage;

			for (int pi = curTab.TabIndex + 1; pi < this.pcMain.TabPages.Count; pi++)
			{
				if (this.pcMain.TabPages[pi].PageVisible)
				{
					newTab = this.pcMain.TabPages[pi];
					break;
				}
			}

			if ((newTab != null) && (newTab.TabIndex > curTab.TabIndex))
				this.pcMain.SelectedTabPage = newTab;
		}

		/// <summary>
		/// Mirror of GotoNextPage: searches backward for the nearest visible page and changes the
		/// selection only if one is found before the current page.
		/// </summary>
		private void GotoPrevPage()
		{
			DevExpress.XtraTab.XtraTabPage newTab = null;
			DevExpress.XtraTab.XtraTabPage curTab = this.pcMain.SelectedTabPage;

			for (int pi = curTab.TabIndex - 1; pi >= 0; pi--)
			{
				if (this.pcMain.TabPages[pi].PageVisible)
				{
					newTab = this.pcMain.TabPages[pi];
					break;
				}
			}

			if ((newTab != null) && (newTab.TabIndex < curTab.TabIndex))
				this.pcMain.SelectedTabPage = newTab;
		}

		/// <summary>
		/// Resets every button to its default state and then applies the rules for the current
		/// page. The welcome page disables Back, and the columns-to-combine page shows Finish in
		/// place of Next. The finish page hides navigation and the toolbar and leaves only Stop.
		/// Table selection and key columns keep the defaults.
		/// </summary>
		private void RefreshButtons()
		{
			this.btnBack.Visible = true;
			this.btnBack.Enabled = true;
			
			this.btnNext.Visible = true;
			this.btnNext.Enabled = true;

			this.btnFinish.Visible = false;

			this.btnCancel.Visible = true;

            this.bar1.Visible = true;
                        
			this.btnStop.Visible = false;

            
			if (this.pcMain.SelectedTabPage == this.tsWelcome)
			{
				this.btnBack.Enabled = false;
				this.ActiveControl = this.btnNext;
			}
			else			
				if (this.pcMain.SelectedTabPage == this.tsActionColumns)
				{
					this.btnNext.Enabled = false;
					this.btnNext.Visible = false;

					this.btnFinish.Enabled = true;
					this.btnFinish.Visible = true;
				}
				else if (this.pcMain.SelectedTabPage == this.tsFinish)
				{
					this.btnBack.Visible = false;

					this.btnNext.Visible = false;

					this.btnFinish.Visible = false;

					this.btnCancel.Visible = false;

                    this.bar1.Visible = false;
                    
					this.btnStop.Text = "Stop";
					// DialogResult.None keeps a click on Stop from closing the form; making it the
					// CancelButton routes the Esc key to Stop as well.
					this.btnStop.DialogResult = DialogResult.None;
					this.btnStop.Visible = true;
					this.CancelButton = this.btnStop;
				}
		}

		/// <summary>
		/// A registered and activated copy shows its registration details and hides the
		/// registration button. Otherwise the trial panel is shown: with 1 to 5 days left the text
		/// turns red (for example 3 gives "3 days left" in red), and at 0 or fewer days the text
		/// reads expired and the Back, Next and Finish buttons are hidden.
		/// </summary>
		private void UpdateInfoPanelsState(AdxThreadInfo thr)
		{
			this.DisconnectButtonHandlers();

            if (thr.RegisteredVersion && thr.ActivatedVersion) {
                this.lblRegInfo2.Text = thr.InfRec;
                this.lblRegInfo4.Text = thr.DataPtr;

                this.ConnectButtonHandlers();

                this.btnReg.Visibility = BarItemVisibility.Never;

                this.pnlRegistrationInfo.Visible = true;
                this.pnlTrialInfo.Visible = false;
            } else {

                if (thr.TrialDays >= 1) {
                    this.lblTrialInfo.Text = string.Format("Fully functional trial version: {0} days left", thr.TrialDays);

                    if (thr.TrialDays <= 5)
                        this.lblTrialInfo.ForeColor = Color.Red;

                    this.ConnectButtonHandlers();
                } else {
                    this.lblTrialInfo.Text = "Your trial period has expired.";
                    this.lblTrialInfo.Font = new Font(this.lblTrialInfo.Font, FontStyle.Bold);
                    this.lblTrialInfo.ForeColor = Color.Red;

                    this.DisconnectButtonHandlers();

                    this.btnNext.Visible = false;
                    this.btnBack.Visible = false;

                    this.btnFinish.Visible = false;
                }

                this.btnReg.Visibility = BarItemVisibility.Always;
                this.pnlRegistrationInfo.Visible = false;
                this.pnlTrialInfo.Visible = true;
            }

		}
        #endregion //Constructor
        #region CombinedColumnsTableStep
		/// <summary>
		/// Counts only nodes that are both visible and checked, so key columns hidden by the filter
		/// never count.
		/// </summary>
		private int CombinedColumnsTable_GetCheckedCount() {
			int iCheckedCount = 0;
			foreach (DevExpress.XtraTreeList.Nodes.TreeListNode tlni in this.tblCombineColumns.Nodes) {
				if (!tlni.Visible)
					continue;
				if ((bool)tlni.GetValue(this.colCombineColumnChecked))
					iCheckedCount++;
			}
			return iCheckedCount;
		}

		private void CombinedColumnsTable_RefreshItemsCountLabels() {
			this.lblCombinedColumnTotalCount.Text = this.tblCombineColumns.VisibleNodesCount.ToString();
			this.lblCombinedColumnSelectedCount.Text = this.CombinedColumnsTable_GetCheckedCount().ToString();
		}

		/// <summary>
		/// When checking, the remembered delimiter gets a value first, falling back to
		/// tblCombineColumns_DefaultDelimiter when none is stored; unchecking leaves it as it is.
		/// Only visible nodes change, and the count labels are refreshed afterwards.
		/// </summary>
		private void CombinedColumnsTable_SetAllColumnsChecked(bool AChecked) {
			if (AChecked) {
				tblCombineColumns_lastUsedDelimiter = tblCombineColumns_lastUsedDelimiter ?? tblCombineColumns_DefaultDelimiter;
			}
			this.tblCombineColumns.BeginUnboundLoad();
			foreach (DevExpress.XtraTreeList.Nodes.TreeListNode tlni in this.tblCombineColumns.Nodes) {
				if (tlni.Visible)
					this.CombinedColumnsTable_SetChecked(tlni, AChecked);
			}
			this.tblCombineColumns.EndUnboundLoad();

			this.CombinedColumnsTable_RefreshItemsCountLabels();
		}

		/// <summary>
		/// Hides any row whose column is a key column; setting Handled tells the tree to keep this
		/// visibility instead of applying its own filter.
		/// </summary>
		private void CombinedColumnsTable_FilterNode(object sender, DevExpress.XtraTreeList.FilterNodeEventArgs e)
		{
			e.Node.Visible = !(e.Node[this.colCombineColumnColumnName] as xlColumnListItem).IsKeyColumn;

			e.Handled = true;
		}

		/// <summary>
		/// FilterNodes raises CombinedColumnsTable_FilterNode for each node. Any row hidden by it
		/// is then unchecked, so a column that became a key column does not stay selected.
		/// </summary>
		private void CombinedColumnsTable_HideKeyColumns()
		{
			this.tblCombineColumns.OptionsBehavior.EnableFiltering = true;

			this.tblCombineColumns.FilterNodes();

			foreach (DevExpress.XtraTreeList.Nodes.TreeListNode tlni in this.tblCombineColumns.Nodes)
			{
				if (tlni.Visible)
					continue;

				this.CombinedColumnsTable_SetChecked(tlni, false);
			}

			this.CombinedColumnsTable_RefreshItemsCountLabels();
		}

		/// <summary>
		/// With AOnlyRefreshText true and rows already present, the existing rows, with their
		/// checks and delimiters, are kept and only redrawn. Otherwise the tree is rebuilt from
		/// SourceSSR.RangeColumns: each row starts unchecked with an empty delimiter, and the
		/// column item is its tag. A true call on an empty tree still builds the rows.
		/// </summary>
		private void CombinedColumnsTable_Populate(Boolean AOnlyRefreshText) {
			this.tblCombineColumns.BeginUnboundLoad();
			try {
			
                if (!AOnlyRefreshText || this.tblCombineColumns.Nodes.Count <= 0) {
                    this.tblCombineColumns.Nodes.Clear();

                    foreach (xlColumnListItem clli in this.ActionProcess.SourceSSR.RangeColumns) {
                        this.tblCombineColumns.AppendNode(new object[] { false, clli, null }, null, clli);
                    }
                }
			
			}
			finally {
				this.tblCombineColumns.EndUnboundLoad();
			}

			if (AOnlyRefreshText)
				this.tblCombineColumns.Refresh();
		}

		/// <summary>
		/// Works in two passes. The first pass checks every visible checked row for a delimiter
		/// and, on the first null or empty value, selects and scrolls to that row and throws a
		/// warning. A row holding a ValueDelimiter passes this check. The second pass runs only if
		/// at least one row is checked, so a failed check leaves the previous CombinedColumns list
		/// untouched.
		/// </summary>
		private void CombinedColumnsTable_Validate() {
			Int32 iCheckedCount = 0;
			Object dv;
			foreach (DevExpress.XtraTreeList.Nodes.TreeListNode tlni in this.tblCombineColumns.Nodes) {
				if (!tlni.Visible || !(bool)tlni[this.colCombineColumnChecked])
					continue;

				iCheckedCount++;

				dv = tlni.GetValue(this.colCombineColumnDelimiter);
				if (dv == null || (dv is string && String.IsNullOrEmpty(dv as string))) {
					tlni.Selected = true;

					tlni.TreeList.FocusedNode = tlni;
					tlni.TreeList.MakeNodeVisible(tlni);

					throw new EAdxExcelAddinWarning("Please enter a value in the \"Delimiter\" column.");
				}
			}

			if (iCheckedCount < 1)
				throw new EAdxExcelAddinWarning("You must select at least one column from the Table.");

			this.ActionProcess.SourceSSR.CombinedColumns.Clear();
			Object cvObj;
			String delimiterToAdd;
			foreach (DevExpress.XtraTreeList.Nodes.TreeListNode tlni in this.tblCombineColumns.Nodes) {
				if (!tlni.Visible || !(bool)tlni[this.colCombineColumnChecked])
					continue;

				cvObj = tlni.GetValue(this.colCombineColumnDelimiter);
				// The cell holds either a ValueDelimiter picked from the list, whose Delimiter
				// string is used, or text typed by the user, which is used as it is.
				delimiterToAdd = ((cvObj is ValueDelimiter) ? (cvObj as ValueDelimiter).Delimiter : cvObj as string);
				this.ActionProcess.SourceSSR.CombinedColumns.Add(new CombinedColumnsItem(tlni[this.colCombineColumnColumnName] as xlColumnListItem, delimiterToAdd));
			}
		}
        #endregion //CombinedColumnsTableStep
    }
}
