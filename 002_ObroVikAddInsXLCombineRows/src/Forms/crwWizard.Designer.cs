namespace ObroVik.AddIns.XLCombineRows.Forms
{
    public partial class crwWizard
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(crwWizard));
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            this.imlWorksheetsTree16x16 = new System.Windows.Forms.ImageList(this.components);
            this.pnlCommand = new DevExpress.XtraEditors.PanelControl();
            this.footerBarDockControl = new DevExpress.XtraBars.StandaloneBarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.btnBack = new DevExpress.XtraEditors.SimpleButton();
            this.btnStop = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnNext = new DevExpress.XtraEditors.SimpleButton();
            this.btnFinish = new DevExpress.XtraEditors.SimpleButton();
            this.addinBarManager = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.btnAbout = new DevExpress.XtraBars.BarButtonItem();
            this.btnHelp = new DevExpress.XtraBars.BarButtonItem();
            this.btnSupport = new DevExpress.XtraBars.BarButtonItem();
            this.btnOptions = new DevExpress.XtraBars.BarButtonItem();
            this.btnReg = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem5 = new DevExpress.XtraBars.BarButtonItem();
            this.AddinNameLabel = new DevExpress.XtraEditors.LabelControl();
            this.StepNamesPanel = new DevExpress.XtraEditors.PanelControl();
            this.FinishStepLabel = new DevExpress.XtraEditors.LabelControl();
            this.ActionColumnsStepLabel = new DevExpress.XtraEditors.LabelControl();
            this.KeyColumnsStepLabel = new DevExpress.XtraEditors.LabelControl();
            this.SelectTableStepLabel = new DevExpress.XtraEditors.LabelControl();
            this.WelcomeStepLabel = new DevExpress.XtraEditors.LabelControl();
            this.CurrentStepIndicatorImagePanel = new DevExpress.XtraEditors.PanelControl();
            this.CurrentStepIndicatorImage = new System.Windows.Forms.PictureBox();
            this.tsFinish = new DevExpress.XtraTab.XtraTabPage();
            this.FinishMainPanel = new DevExpress.XtraEditors.PanelControl();
            this.lblFinishMessage = new DevExpress.XtraEditors.LabelControl();
            this.lblFinishHeader = new DevExpress.XtraEditors.LabelControl();
            this.pnlActionProgress = new DevExpress.XtraEditors.PanelControl();
            this.lblRowsCount = new DevExpress.XtraEditors.LabelControl();
            this.lblRowsCountLabel = new DevExpress.XtraEditors.LabelControl();
            this.pbSearch = new DevExpress.XtraEditors.ProgressBarControl();
            this.gbCurrentSettings = new DevExpress.XtraEditors.GroupControl();
            this.labelControl34 = new DevExpress.XtraEditors.LabelControl();
            this.lblSingleRangeKeyColumns = new DevExpress.XtraEditors.LabelControl();
            this.lblSingleRangeAction = new DevExpress.XtraEditors.LabelControl();
            this.tsActionColumns = new DevExpress.XtraTab.XtraTabPage();
            this.ActionColumnsMainPanel = new DevExpress.XtraEditors.PanelControl();
            this.lblCombinedColumnSelectedCount = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.lblCombinedColumnTotalCount = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.btnClearAllCombinedColumn = new DevExpress.XtraEditors.SimpleButton();
            this.btnSelectAllCombinedColumn = new DevExpress.XtraEditors.SimpleButton();
            this.CombineColumnsTablePanel = new DevExpress.XtraEditors.PanelControl();
            this.tblCombineColumns = new DevExpress.XtraTreeList.TreeList();
            this.colCombineColumnChecked = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemCheckEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colCombineColumnColumnName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colCombineColumnDelimiter = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.DelimiterRepositoryItemComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.DisabledRepositoryItemComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.cbMergeUniqueValues = new DevExpress.XtraEditors.CheckEdit();
            this.cbMergeNonEmptyValues = new DevExpress.XtraEditors.CheckEdit();
            this.ActionColumnsTitlePanel = new System.Windows.Forms.Panel();
            this.ActionColumnsTitleLabel = new DevExpress.XtraEditors.LabelControl();
            this.ActionColumnsTitleImage = new System.Windows.Forms.PictureBox();
            this.tsKeyColumns = new DevExpress.XtraTab.XtraTabPage();
            this.KeyColumnsMainPanel = new DevExpress.XtraEditors.PanelControl();
            this.KeyColumnsSSRTablePanel = new DevExpress.XtraEditors.PanelControl();
            this.tblKeyColumns = new DevExpress.XtraTreeList.TreeList();
            this.CheckboxColumnSSR = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.NamesColumnSSR = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.FirstRangeRowContentSSR = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.cbIgnoreEmptyValuesSSR = new DevExpress.XtraEditors.CheckEdit();
            this.cbIgnoreExtraSpacesSSR = new DevExpress.XtraEditors.CheckEdit();
            this.cbDataRangeHasHeader = new DevExpress.XtraEditors.CheckEdit();
            this.lblSelectedCountSSR = new DevExpress.XtraEditors.LabelControl();
            this.labelControl27 = new DevExpress.XtraEditors.LabelControl();
            this.lblTotalCountSSR = new DevExpress.XtraEditors.LabelControl();
            this.labelControl28 = new DevExpress.XtraEditors.LabelControl();
            this.btnUnselectAllKeyColumns = new DevExpress.XtraEditors.SimpleButton();
            this.btnSelectAllKeyColumns = new DevExpress.XtraEditors.SimpleButton();
            this.KeyColumnsTitlePanel = new System.Windows.Forms.Panel();
            this.KeyColumnsTitleLabel = new DevExpress.XtraEditors.LabelControl();
            this.KeyColumnsTitleImage = new System.Windows.Forms.PictureBox();
            this.tsSelectTable = new DevExpress.XtraTab.XtraTabPage();
            this.SelectTableMainPanel = new DevExpress.XtraEditors.PanelControl();
            this.AutoSelectTableTipPanel = new DevExpress.XtraEditors.PanelControl();
            this.AutoSelectTableTipLabel = new DevExpress.XtraEditors.LabelControl();
            this.AutoSelectTableTipImage = new System.Windows.Forms.PictureBox();
            this.edSourceRange = new DevExpress.XtraEditors.ButtonEdit();
            this.lblSelectDataRange = new DevExpress.XtraEditors.LabelControl();
            this.SelectTableTitlePanel = new System.Windows.Forms.Panel();
            this.SelectTableTitleLabel = new DevExpress.XtraEditors.LabelControl();
            this.SelectTableTitleImage = new System.Windows.Forms.PictureBox();
            this.tsWelcome = new DevExpress.XtraTab.XtraTabPage();
            this.WelcomeMainPanel = new DevExpress.XtraEditors.PanelControl();
            this.lblVersion = new DevExpress.XtraEditors.LabelControl();
            this.labelControl21 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl20 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl19 = new DevExpress.XtraEditors.LabelControl();
            this.lblCopyright = new DevExpress.XtraEditors.LabelControl();
            this.lblSupportPage = new System.Windows.Forms.LinkLabel();
            this.lblHomePage = new System.Windows.Forms.LinkLabel();
            this.lblShortDescription = new DevExpress.XtraEditors.LabelControl();
            this.pnlRegistrationInfo = new DevExpress.XtraEditors.PanelControl();
            this.lblRegInfo4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl36 = new DevExpress.XtraEditors.LabelControl();
            this.lblRegInfo2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl33 = new DevExpress.XtraEditors.LabelControl();
            this.pnlTrialInfo = new DevExpress.XtraEditors.PanelControl();
            this.lblClickNextButton = new DevExpress.XtraEditors.LabelControl();
            this.lblTrialInfo = new DevExpress.XtraEditors.LabelControl();
            this.btnEnterCode = new DevExpress.XtraEditors.SimpleButton();
            this.btnBuyNow = new DevExpress.XtraEditors.SimpleButton();
            this.WelcomeTitlePanel = new System.Windows.Forms.Panel();
            this.WelcomeTitleImage = new System.Windows.Forms.PictureBox();
            this.WelcomeTitleLabel = new DevExpress.XtraEditors.LabelControl();
            this.pcMain = new DevExpress.XtraTab.XtraTabControl();
            this.FacebookLikeUsBanner = new ObroVik.AddIns.Templates.bnrFacebook();
            this.pnlMainLeft = new DevExpress.XtraEditors.PanelControl();
            this.pnlNavigation = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.pnlCommand)).BeginInit();
            this.pnlCommand.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.addinBarManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.StepNamesPanel)).BeginInit();
            this.StepNamesPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CurrentStepIndicatorImagePanel)).BeginInit();
            this.CurrentStepIndicatorImagePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CurrentStepIndicatorImage)).BeginInit();
            this.tsFinish.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FinishMainPanel)).BeginInit();
            this.FinishMainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlActionProgress)).BeginInit();
            this.pnlActionProgress.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSearch.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbCurrentSettings)).BeginInit();
            this.gbCurrentSettings.SuspendLayout();
            this.tsActionColumns.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ActionColumnsMainPanel)).BeginInit();
            this.ActionColumnsMainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CombineColumnsTablePanel)).BeginInit();
            this.CombineColumnsTablePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tblCombineColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DelimiterRepositoryItemComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DisabledRepositoryItemComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbMergeUniqueValues.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbMergeNonEmptyValues.Properties)).BeginInit();
            this.ActionColumnsTitlePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ActionColumnsTitleImage)).BeginInit();
            this.tsKeyColumns.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.KeyColumnsMainPanel)).BeginInit();
            this.KeyColumnsMainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.KeyColumnsSSRTablePanel)).BeginInit();
            this.KeyColumnsSSRTablePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tblKeyColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbIgnoreEmptyValuesSSR.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbIgnoreExtraSpacesSSR.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbDataRangeHasHeader.Properties)).BeginInit();
            this.KeyColumnsTitlePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.KeyColumnsTitleImage)).BeginInit();
            this.tsSelectTable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SelectTableMainPanel)).BeginInit();
            this.SelectTableMainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.AutoSelectTableTipPanel)).BeginInit();
            this.AutoSelectTableTipPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.AutoSelectTableTipImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSourceRange.Properties)).BeginInit();
            this.SelectTableTitlePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SelectTableTitleImage)).BeginInit();
            this.tsWelcome.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.WelcomeMainPanel)).BeginInit();
            this.WelcomeMainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlRegistrationInfo)).BeginInit();
            this.pnlRegistrationInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlTrialInfo)).BeginInit();
            this.pnlTrialInfo.SuspendLayout();
            this.WelcomeTitlePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.WelcomeTitleImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcMain)).BeginInit();
            this.pcMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlMainLeft)).BeginInit();
            this.pnlMainLeft.SuspendLayout();
            this.pnlNavigation.SuspendLayout();
            this.SuspendLayout();
            // 
            // imlWorksheetsTree16x16
            // 
            this.imlWorksheetsTree16x16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlWorksheetsTree16x16.ImageStream")));
            this.imlWorksheetsTree16x16.TransparentColor = System.Drawing.Color.Transparent;
            this.imlWorksheetsTree16x16.Images.SetKeyName(0, "Icon1.ico");
            this.imlWorksheetsTree16x16.Images.SetKeyName(1, "Icon2.ico");
            // 
            // pnlCommand
            // 
            this.pnlCommand.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pnlCommand.Appearance.Options.UseBackColor = true;
            this.pnlCommand.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlCommand.Controls.Add(this.footerBarDockControl);
            this.pnlCommand.Controls.Add(this.barDockControlLeft);
            this.pnlCommand.Controls.Add(this.barDockControlRight);
            this.pnlCommand.Controls.Add(this.barDockControlBottom);
            this.pnlCommand.Controls.Add(this.barDockControlTop);
            this.pnlCommand.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlCommand.Location = new System.Drawing.Point(0, 377);
            this.pnlCommand.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.pnlCommand.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pnlCommand.Margin = new System.Windows.Forms.Padding(0);
            this.pnlCommand.Name = "pnlCommand";
            this.pnlCommand.Size = new System.Drawing.Size(160, 45);
            this.pnlCommand.TabIndex = 1;
            // 
            // footerBarDockControl
            // 
            this.footerBarDockControl.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.footerBarDockControl.Appearance.Options.UseBackColor = true;
            this.footerBarDockControl.CausesValidation = false;
            this.footerBarDockControl.Location = new System.Drawing.Point(12, 9);
            this.footerBarDockControl.MinimumSize = new System.Drawing.Size(133, 26);
            this.footerBarDockControl.Name = "footerBarDockControl";
            this.footerBarDockControl.Size = new System.Drawing.Size(133, 26);
            this.footerBarDockControl.Text = "standaloneBarDockControl1";
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 45);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(160, 0);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 45);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 45);
            this.barDockControlBottom.Size = new System.Drawing.Size(160, 0);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.Appearance.Options.UseImage = true;
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(160, 0);
            // 
            // btnBack
            // 
            this.btnBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBack.Enabled = false;
            this.btnBack.Location = new System.Drawing.Point(193, 10);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(75, 25);
            this.btnBack.TabIndex = 0;
            this.btnBack.Text = "< &Back";
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnStop
            // 
            this.btnStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnStop.Location = new System.Drawing.Point(354, 10);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(75, 25);
            this.btnStop.TabIndex = 3;
            this.btnStop.Text = "Stop";
            this.btnStop.Visible = false;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(354, 10);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            // 
            // btnNext
            // 
            this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNext.Enabled = false;
            this.btnNext.Location = new System.Drawing.Point(269, 10);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(75, 25);
            this.btnNext.TabIndex = 1;
            this.btnNext.Text = "&Next >";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnFinish
            // 
            this.btnFinish.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFinish.Location = new System.Drawing.Point(269, 10);
            this.btnFinish.Name = "btnFinish";
            this.btnFinish.Size = new System.Drawing.Size(75, 25);
            this.btnFinish.TabIndex = 4;
            this.btnFinish.Text = "Finish";
            this.btnFinish.Visible = false;
            this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click);
            // 
            // addinBarManager
            // 
            this.addinBarManager.AllowCustomization = false;
            this.addinBarManager.AllowMoveBarOnToolbar = false;
            this.addinBarManager.AllowQuickCustomization = false;
            this.addinBarManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1});
            this.addinBarManager.DockControls.Add(this.barDockControlTop);
            this.addinBarManager.DockControls.Add(this.barDockControlBottom);
            this.addinBarManager.DockControls.Add(this.barDockControlLeft);
            this.addinBarManager.DockControls.Add(this.barDockControlRight);
            this.addinBarManager.DockControls.Add(this.footerBarDockControl);
            this.addinBarManager.Form = this.pnlCommand;
            this.addinBarManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnHelp,
            this.btnAbout,
            this.btnSupport,
            this.btnOptions,
            this.barButtonItem5,
            this.btnReg});
            this.addinBarManager.MaxItemId = 9;
            // 
            // bar1
            // 
            this.bar1.BarName = "Tools";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
            this.bar1.FloatLocation = new System.Drawing.Point(348, 348);
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAbout),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnHelp),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnSupport),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnOptions),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnReg)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DisableClose = true;
            this.bar1.OptionsBar.DisableCustomization = true;
            this.bar1.OptionsBar.DrawDragBorder = false;
            this.bar1.OptionsBar.MultiLine = true;
            this.bar1.OptionsBar.UseWholeRow = true;
            this.bar1.StandaloneBarDockControl = this.footerBarDockControl;
            this.bar1.Text = "Tools";
            // 
            // btnAbout
            // 
            this.btnAbout.Caption = "About";
            this.btnAbout.Glyph = ((System.Drawing.Image)(resources.GetObject("btnAbout.Glyph")));
            this.btnAbout.Hint = "See the add-in version details";
            this.btnAbout.Id = 3;
            this.btnAbout.Name = "btnAbout";
            this.btnAbout.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnAbout_ItemClick);
            // 
            // btnHelp
            // 
            this.btnHelp.Caption = "Help";
            this.btnHelp.Glyph = ((System.Drawing.Image)(resources.GetObject("btnHelp.Glyph")));
            this.btnHelp.Hint = "Open help file";
            this.btnHelp.Id = 2;
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnHelp_ItemClick);
            // 
            // btnSupport
            // 
            this.btnSupport.Caption = "Support";
            this.btnSupport.Glyph = ((System.Drawing.Image)(resources.GetObject("btnSupport.Glyph")));
            this.btnSupport.Hint = "Write an email to support";
            this.btnSupport.Id = 4;
            this.btnSupport.Name = "btnSupport";
            this.btnSupport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnSupport_ItemClick);
            // 
            // btnOptions
            // 
            this.btnOptions.Caption = "Options";
            this.btnOptions.Glyph = ((System.Drawing.Image)(resources.GetObject("btnOptions.Glyph")));
            this.btnOptions.Hint = "Change the add-in\'s settings";
            this.btnOptions.Id = 5;
            this.btnOptions.Name = "btnOptions";
            this.btnOptions.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // btnReg
            // 
            this.btnReg.Caption = "Activation";
            this.btnReg.Glyph = ((System.Drawing.Image)(resources.GetObject("btnReg.Glyph")));
            this.btnReg.Hint = "Activate the add-in";
            this.btnReg.Id = 8;
            this.btnReg.Name = "btnReg";
            this.btnReg.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnReg_ItemClick);
            // 
            // barButtonItem5
            // 
            this.barButtonItem5.Caption = "barButtonItem5";
            this.barButtonItem5.Id = 6;
            this.barButtonItem5.Name = "barButtonItem5";
            // 
            // AddinNameLabel
            // 
            this.AddinNameLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 9F);
            this.AddinNameLabel.Appearance.ForeColor = System.Drawing.Color.White;
            this.AddinNameLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.AddinNameLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.AddinNameLabel.Location = new System.Drawing.Point(15, 19);
            this.AddinNameLabel.Name = "AddinNameLabel";
            this.AddinNameLabel.Size = new System.Drawing.Size(139, 40);
            this.AddinNameLabel.TabIndex = 4;
            this.AddinNameLabel.Text = "Combine Rows Wizard\r\nfor Microsoft Excel";
            // 
            // StepNamesPanel
            // 
            this.StepNamesPanel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.StepNamesPanel.Appearance.Options.UseBackColor = true;
            this.StepNamesPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.StepNamesPanel.Controls.Add(this.FinishStepLabel);
            this.StepNamesPanel.Controls.Add(this.ActionColumnsStepLabel);
            this.StepNamesPanel.Controls.Add(this.KeyColumnsStepLabel);
            this.StepNamesPanel.Controls.Add(this.SelectTableStepLabel);
            this.StepNamesPanel.Controls.Add(this.WelcomeStepLabel);
            this.StepNamesPanel.Controls.Add(this.CurrentStepIndicatorImagePanel);
            this.StepNamesPanel.Location = new System.Drawing.Point(15, 65);
            this.StepNamesPanel.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.StepNamesPanel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.StepNamesPanel.Name = "StepNamesPanel";
            this.StepNamesPanel.Size = new System.Drawing.Size(143, 168);
            this.StepNamesPanel.TabIndex = 17;
            // 
            // FinishStepLabel
            // 
            this.FinishStepLabel.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(239)))), ((int)(((byte)(243)))));
            this.FinishStepLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Bottom;
            this.FinishStepLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.FinishStepLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.FinishStepLabel.Location = new System.Drawing.Point(12, 120);
            this.FinishStepLabel.Name = "FinishStepLabel";
            this.FinishStepLabel.Size = new System.Drawing.Size(131, 30);
            this.FinishStepLabel.TabIndex = 13;
            this.FinishStepLabel.Text = "Processing";
            // 
            // ActionColumnsStepLabel
            // 
            this.ActionColumnsStepLabel.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(239)))), ((int)(((byte)(243)))));
            this.ActionColumnsStepLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Bottom;
            this.ActionColumnsStepLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.ActionColumnsStepLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.ActionColumnsStepLabel.Location = new System.Drawing.Point(12, 90);
            this.ActionColumnsStepLabel.Name = "ActionColumnsStepLabel";
            this.ActionColumnsStepLabel.Size = new System.Drawing.Size(131, 30);
            this.ActionColumnsStepLabel.TabIndex = 12;
            this.ActionColumnsStepLabel.Text = "Select columns to merge ";
            // 
            // KeyColumnsStepLabel
            // 
            this.KeyColumnsStepLabel.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(239)))), ((int)(((byte)(243)))));
            this.KeyColumnsStepLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Bottom;
            this.KeyColumnsStepLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.KeyColumnsStepLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.KeyColumnsStepLabel.Location = new System.Drawing.Point(12, 60);
            this.KeyColumnsStepLabel.Name = "KeyColumnsStepLabel";
            this.KeyColumnsStepLabel.Size = new System.Drawing.Size(131, 30);
            this.KeyColumnsStepLabel.TabIndex = 11;
            this.KeyColumnsStepLabel.Text = "Select key columns";
            // 
            // SelectTableStepLabel
            // 
            this.SelectTableStepLabel.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(239)))), ((int)(((byte)(243)))));
            this.SelectTableStepLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Bottom;
            this.SelectTableStepLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.SelectTableStepLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.SelectTableStepLabel.Location = new System.Drawing.Point(12, 30);
            this.SelectTableStepLabel.Name = "SelectTableStepLabel";
            this.SelectTableStepLabel.Size = new System.Drawing.Size(131, 30);
            this.SelectTableStepLabel.TabIndex = 8;
            this.SelectTableStepLabel.Text = "Select a table";
            // 
            // WelcomeStepLabel
            // 
            this.WelcomeStepLabel.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(239)))), ((int)(((byte)(243)))));
            this.WelcomeStepLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Bottom;
            this.WelcomeStepLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.WelcomeStepLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.WelcomeStepLabel.Location = new System.Drawing.Point(12, 0);
            this.WelcomeStepLabel.Name = "WelcomeStepLabel";
            this.WelcomeStepLabel.Size = new System.Drawing.Size(131, 30);
            this.WelcomeStepLabel.TabIndex = 7;
            this.WelcomeStepLabel.Text = "Welcome";
            // 
            // CurrentStepIndicatorImagePanel
            // 
            this.CurrentStepIndicatorImagePanel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.CurrentStepIndicatorImagePanel.Appearance.Options.UseBackColor = true;
            this.CurrentStepIndicatorImagePanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.CurrentStepIndicatorImagePanel.Controls.Add(this.CurrentStepIndicatorImage);
            this.CurrentStepIndicatorImagePanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.CurrentStepIndicatorImagePanel.Location = new System.Drawing.Point(0, 0);
            this.CurrentStepIndicatorImagePanel.Name = "CurrentStepIndicatorImagePanel";
            this.CurrentStepIndicatorImagePanel.Size = new System.Drawing.Size(12, 168);
            this.CurrentStepIndicatorImagePanel.TabIndex = 0;
            // 
            // CurrentStepIndicatorImage
            // 
            this.CurrentStepIndicatorImage.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.CurrentStepIndicatorImage.Image = ((System.Drawing.Image)(resources.GetObject("CurrentStepIndicatorImage.Image")));
            this.CurrentStepIndicatorImage.Location = new System.Drawing.Point(0, 0);
            this.CurrentStepIndicatorImage.Margin = new System.Windows.Forms.Padding(0);
            this.CurrentStepIndicatorImage.Name = "CurrentStepIndicatorImage";
            this.CurrentStepIndicatorImage.Size = new System.Drawing.Size(10, 30);
            this.CurrentStepIndicatorImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.CurrentStepIndicatorImage.TabIndex = 6;
            this.CurrentStepIndicatorImage.TabStop = false;
            // 
            // tsFinish
            // 
            this.tsFinish.Controls.Add(this.FinishMainPanel);
            this.tsFinish.Name = "tsFinish";
            this.tsFinish.Size = new System.Drawing.Size(427, 367);
            this.tsFinish.Text = "Finish";
            // 
            // FinishMainPanel
            // 
            this.FinishMainPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.FinishMainPanel.Controls.Add(this.lblFinishMessage);
            this.FinishMainPanel.Controls.Add(this.lblFinishHeader);
            this.FinishMainPanel.Controls.Add(this.pnlActionProgress);
            this.FinishMainPanel.Controls.Add(this.gbCurrentSettings);
            this.FinishMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FinishMainPanel.Location = new System.Drawing.Point(0, 0);
            this.FinishMainPanel.Name = "FinishMainPanel";
            this.FinishMainPanel.Size = new System.Drawing.Size(427, 367);
            this.FinishMainPanel.TabIndex = 2;
            // 
            // lblFinishMessage
            // 
            this.lblFinishMessage.Location = new System.Drawing.Point(16, 42);
            this.lblFinishMessage.Name = "lblFinishMessage";
            this.lblFinishMessage.Size = new System.Drawing.Size(148, 13);
            this.lblFinishMessage.TabIndex = 1;
            this.lblFinishMessage.Text = "To stop searching, click \"Stop\".";
            // 
            // lblFinishHeader
            // 
            this.lblFinishHeader.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblFinishHeader.Location = new System.Drawing.Point(16, 16);
            this.lblFinishHeader.Name = "lblFinishHeader";
            this.lblFinishHeader.Size = new System.Drawing.Size(102, 19);
            this.lblFinishHeader.TabIndex = 0;
            this.lblFinishHeader.Text = "Processing...";
            // 
            // pnlActionProgress
            // 
            this.pnlActionProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlActionProgress.Controls.Add(this.lblRowsCount);
            this.pnlActionProgress.Controls.Add(this.lblRowsCountLabel);
            this.pnlActionProgress.Controls.Add(this.pbSearch);
            this.pnlActionProgress.Location = new System.Drawing.Point(16, 59);
            this.pnlActionProgress.Name = "pnlActionProgress";
            this.pnlActionProgress.Size = new System.Drawing.Size(396, 65);
            this.pnlActionProgress.TabIndex = 5;
            // 
            // lblRowsCount
            // 
            this.lblRowsCount.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblRowsCount.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblRowsCount.Location = new System.Drawing.Point(98, 38);
            this.lblRowsCount.Name = "lblRowsCount";
            this.lblRowsCount.Size = new System.Drawing.Size(53, 13);
            this.lblRowsCount.TabIndex = 16;
            this.lblRowsCount.Text = "0";
            this.lblRowsCount.Visible = false;
            // 
            // lblRowsCountLabel
            // 
            this.lblRowsCountLabel.Location = new System.Drawing.Point(10, 38);
            this.lblRowsCountLabel.Name = "lblRowsCountLabel";
            this.lblRowsCountLabel.Size = new System.Drawing.Size(82, 13);
            this.lblRowsCountLabel.TabIndex = 15;
            this.lblRowsCountLabel.Text = "Rows processed:";
            this.lblRowsCountLabel.Visible = false;
            // 
            // pbSearch
            // 
            this.pbSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pbSearch.Location = new System.Drawing.Point(10, 14);
            this.pbSearch.Name = "pbSearch";
            this.pbSearch.Properties.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.pbSearch.Size = new System.Drawing.Size(376, 18);
            this.pbSearch.TabIndex = 14;
            // 
            // gbCurrentSettings
            // 
            this.gbCurrentSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbCurrentSettings.Controls.Add(this.labelControl34);
            this.gbCurrentSettings.Controls.Add(this.lblSingleRangeKeyColumns);
            this.gbCurrentSettings.Controls.Add(this.lblSingleRangeAction);
            this.gbCurrentSettings.Location = new System.Drawing.Point(16, 135);
            this.gbCurrentSettings.Margin = new System.Windows.Forms.Padding(0);
            this.gbCurrentSettings.Name = "gbCurrentSettings";
            this.gbCurrentSettings.Size = new System.Drawing.Size(396, 211);
            this.gbCurrentSettings.TabIndex = 3;
            this.gbCurrentSettings.Text = "Your current settings";
            // 
            // labelControl34
            // 
            this.labelControl34.Location = new System.Drawing.Point(8, 54);
            this.labelControl34.Margin = new System.Windows.Forms.Padding(0);
            this.labelControl34.Name = "labelControl34";
            this.labelControl34.Size = new System.Drawing.Size(196, 13);
            this.labelControl34.TabIndex = 2;
            this.labelControl34.Text = "The values are merged in these columns:";
            // 
            // lblSingleRangeKeyColumns
            // 
            this.lblSingleRangeKeyColumns.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblSingleRangeKeyColumns.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblSingleRangeKeyColumns.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblSingleRangeKeyColumns.Location = new System.Drawing.Point(8, 70);
            this.lblSingleRangeKeyColumns.Name = "lblSingleRangeKeyColumns";
            this.lblSingleRangeKeyColumns.Size = new System.Drawing.Size(378, 135);
            this.lblSingleRangeKeyColumns.TabIndex = 1;
            this.lblSingleRangeKeyColumns.Text = "  column 1 \r\n  column 2 \r\n  column 3 \r\n  column 4 \r\n  column 5\r\n  column 6\r\n  column 7" +
                "\r\n  column 8\r\n  .....\r\nTOTAL - 8 Columns";
            // 
            // lblSingleRangeAction
            // 
            this.lblSingleRangeAction.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblSingleRangeAction.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblSingleRangeAction.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblSingleRangeAction.Location = new System.Drawing.Point(8, 22);
            this.lblSingleRangeAction.Name = "lblSingleRangeAction";
            this.lblSingleRangeAction.Size = new System.Drawing.Size(378, 28);
            this.lblSingleRangeAction.TabIndex = 0;
            this.lblSingleRangeAction.Text = "Combine data in [{0}]\r\n\r\n";
            // 
            // tsActionColumns
            // 
            this.tsActionColumns.Controls.Add(this.ActionColumnsMainPanel);
            this.tsActionColumns.Controls.Add(this.ActionColumnsTitlePanel);
            this.tsActionColumns.Name = "tsActionColumns";
            this.tsActionColumns.Size = new System.Drawing.Size(427, 367);
            // 
            // ActionColumnsMainPanel
            // 
            this.ActionColumnsMainPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.ActionColumnsMainPanel.Controls.Add(this.lblCombinedColumnSelectedCount);
            this.ActionColumnsMainPanel.Controls.Add(this.labelControl2);
            this.ActionColumnsMainPanel.Controls.Add(this.lblCombinedColumnTotalCount);
            this.ActionColumnsMainPanel.Controls.Add(this.labelControl4);
            this.ActionColumnsMainPanel.Controls.Add(this.btnClearAllCombinedColumn);
            this.ActionColumnsMainPanel.Controls.Add(this.btnSelectAllCombinedColumn);
            this.ActionColumnsMainPanel.Controls.Add(this.CombineColumnsTablePanel);
            this.ActionColumnsMainPanel.Controls.Add(this.cbMergeUniqueValues);
            this.ActionColumnsMainPanel.Controls.Add(this.cbMergeNonEmptyValues);
            this.ActionColumnsMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ActionColumnsMainPanel.Location = new System.Drawing.Point(0, 60);
            this.ActionColumnsMainPanel.Name = "ActionColumnsMainPanel";
            this.ActionColumnsMainPanel.Size = new System.Drawing.Size(427, 307);
            this.ActionColumnsMainPanel.TabIndex = 23;
            // 
            // lblCombinedColumnSelectedCount
            // 
            this.lblCombinedColumnSelectedCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCombinedColumnSelectedCount.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCombinedColumnSelectedCount.Location = new System.Drawing.Point(393, 279);
            this.lblCombinedColumnSelectedCount.MinimumSize = new System.Drawing.Size(19, 0);
            this.lblCombinedColumnSelectedCount.Name = "lblCombinedColumnSelectedCount";
            this.lblCombinedColumnSelectedCount.Size = new System.Drawing.Size(19, 13);
            this.lblCombinedColumnSelectedCount.TabIndex = 27;
            this.lblCombinedColumnSelectedCount.Text = "0";
            // 
            // labelControl2
            // 
            this.labelControl2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControl2.Location = new System.Drawing.Point(343, 279);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(45, 13);
            this.labelControl2.TabIndex = 26;
            this.labelControl2.Text = "Selected:";
            // 
            // lblCombinedColumnTotalCount
            // 
            this.lblCombinedColumnTotalCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCombinedColumnTotalCount.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCombinedColumnTotalCount.Location = new System.Drawing.Point(309, 279);
            this.lblCombinedColumnTotalCount.MinimumSize = new System.Drawing.Size(19, 0);
            this.lblCombinedColumnTotalCount.Name = "lblCombinedColumnTotalCount";
            this.lblCombinedColumnTotalCount.Size = new System.Drawing.Size(19, 13);
            this.lblCombinedColumnTotalCount.TabIndex = 25;
            this.lblCombinedColumnTotalCount.Text = "0";
            // 
            // labelControl4
            // 
            this.labelControl4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControl4.Location = new System.Drawing.Point(276, 279);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(28, 13);
            this.labelControl4.TabIndex = 24;
            this.labelControl4.Text = "Total:";
            // 
            // btnClearAllCombinedColumn
            // 
            this.btnClearAllCombinedColumn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnClearAllCombinedColumn.Location = new System.Drawing.Point(98, 273);
            this.btnClearAllCombinedColumn.Name = "btnClearAllCombinedColumn";
            this.btnClearAllCombinedColumn.Size = new System.Drawing.Size(75, 25);
            this.btnClearAllCombinedColumn.TabIndex = 23;
            this.btnClearAllCombinedColumn.Text = "&Unselect All";
            this.btnClearAllCombinedColumn.Click += new System.EventHandler(this.btnSelectAllCombinedColumn_Click);
            // 
            // btnSelectAllCombinedColumn
            // 
            this.btnSelectAllCombinedColumn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSelectAllCombinedColumn.Location = new System.Drawing.Point(13, 273);
            this.btnSelectAllCombinedColumn.Name = "btnSelectAllCombinedColumn";
            this.btnSelectAllCombinedColumn.Size = new System.Drawing.Size(75, 25);
            this.btnSelectAllCombinedColumn.TabIndex = 22;
            this.btnSelectAllCombinedColumn.Text = "Select &All";
            this.btnSelectAllCombinedColumn.Click += new System.EventHandler(this.btnSelectAllCombinedColumn_Click);
            // 
            // CombineColumnsTablePanel
            // 
            this.CombineColumnsTablePanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CombineColumnsTablePanel.Appearance.BackColor = System.Drawing.Color.White;
            this.CombineColumnsTablePanel.Appearance.Options.UseBackColor = true;
            this.CombineColumnsTablePanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.CombineColumnsTablePanel.Controls.Add(this.tblCombineColumns);
            this.CombineColumnsTablePanel.Location = new System.Drawing.Point(13, 53);
            this.CombineColumnsTablePanel.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.CombineColumnsTablePanel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.CombineColumnsTablePanel.Name = "CombineColumnsTablePanel";
            this.CombineColumnsTablePanel.Padding = new System.Windows.Forms.Padding(2);
            this.CombineColumnsTablePanel.Size = new System.Drawing.Size(400, 214);
            this.CombineColumnsTablePanel.TabIndex = 4;
            // 
            // tblCombineColumns
            // 
            this.tblCombineColumns.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
            this.tblCombineColumns.Appearance.FocusedCell.ForeColor = System.Drawing.Color.White;
            this.tblCombineColumns.Appearance.FocusedCell.Options.UseBackColor = true;
            this.tblCombineColumns.Appearance.FocusedCell.Options.UseForeColor = true;
            this.tblCombineColumns.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
            this.tblCombineColumns.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
            this.tblCombineColumns.Appearance.FocusedRow.Options.UseBackColor = true;
            this.tblCombineColumns.Appearance.FocusedRow.Options.UseForeColor = true;
            this.tblCombineColumns.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
            this.tblCombineColumns.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.tblCombineColumns.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(195)))), ((int)(((byte)(234)))));
            this.tblCombineColumns.Appearance.SelectedRow.ForeColor = System.Drawing.Color.Black;
            this.tblCombineColumns.Appearance.SelectedRow.Options.UseBackColor = true;
            this.tblCombineColumns.Appearance.SelectedRow.Options.UseForeColor = true;
            this.tblCombineColumns.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.tblCombineColumns.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colCombineColumnChecked,
            this.colCombineColumnColumnName,
            this.colCombineColumnDelimiter});
            this.tblCombineColumns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblCombineColumns.Location = new System.Drawing.Point(2, 2);
            this.tblCombineColumns.Name = "tblCombineColumns";
            this.tblCombineColumns.OptionsBehavior.PopulateServiceColumns = true;
            this.tblCombineColumns.OptionsMenu.EnableColumnMenu = false;
            this.tblCombineColumns.OptionsMenu.EnableFooterMenu = false;
            this.tblCombineColumns.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.tblCombineColumns.OptionsView.EnableAppearanceEvenRow = true;
            this.tblCombineColumns.OptionsView.ShowButtons = false;
            this.tblCombineColumns.OptionsView.ShowFocusedFrame = false;
            this.tblCombineColumns.OptionsView.ShowIndentAsRowStyle = true;
            this.tblCombineColumns.OptionsView.ShowIndicator = false;
            this.tblCombineColumns.OptionsView.ShowRoot = false;
            this.tblCombineColumns.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit3,
            this.DelimiterRepositoryItemComboBox,
            this.DisabledRepositoryItemComboBox});
            this.tblCombineColumns.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowAlways;
            this.tblCombineColumns.Size = new System.Drawing.Size(396, 210);
            this.tblCombineColumns.TabIndex = 0;
            this.tblCombineColumns.ShownEditor += new System.EventHandler(this.tblCombineColumns_ShownEditor);
            this.tblCombineColumns.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.tblKeyColumns_CustomDrawNodeCell);
            this.tblCombineColumns.CellValueChanging += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.tblCombineColumns_CellValueChanging);
            this.tblCombineColumns.FilterNode += new DevExpress.XtraTreeList.FilterNodeEventHandler(this.CombinedColumnsTable_FilterNode);
            this.tblCombineColumns.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tblKeyColumns_MouseClick);
            // 
            // colCombineColumnChecked
            // 
            this.colCombineColumnChecked.AllowIncrementalSearch = false;
            this.colCombineColumnChecked.ColumnEdit = this.repositoryItemCheckEdit3;
            this.colCombineColumnChecked.Name = "colCombineColumnChecked";
            this.colCombineColumnChecked.OptionsColumn.AllowMove = false;
            this.colCombineColumnChecked.OptionsColumn.AllowSize = false;
            this.colCombineColumnChecked.OptionsColumn.AllowSort = false;
            this.colCombineColumnChecked.OptionsColumn.FixedWidth = true;
            this.colCombineColumnChecked.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Boolean;
            this.colCombineColumnChecked.Visible = true;
            this.colCombineColumnChecked.VisibleIndex = 0;
            this.colCombineColumnChecked.Width = 20;
            // 
            // repositoryItemCheckEdit3
            // 
            this.repositoryItemCheckEdit3.AutoHeight = false;
            this.repositoryItemCheckEdit3.Name = "repositoryItemCheckEdit3";
            // 
            // colCombineColumnColumnName
            // 
            this.colCombineColumnColumnName.Caption = "Column Name";
            this.colCombineColumnColumnName.FieldName = "Column Name";
            this.colCombineColumnColumnName.MinWidth = 90;
            this.colCombineColumnColumnName.Name = "colCombineColumnColumnName";
            this.colCombineColumnColumnName.OptionsColumn.AllowFocus = false;
            this.colCombineColumnColumnName.OptionsColumn.AllowMove = false;
            this.colCombineColumnColumnName.OptionsColumn.AllowSort = false;
            this.colCombineColumnColumnName.OptionsColumn.ReadOnly = true;
            this.colCombineColumnColumnName.Visible = true;
            this.colCombineColumnColumnName.VisibleIndex = 1;
            this.colCombineColumnColumnName.Width = 160;
            // 
            // colCombineColumnDelimiter
            // 
            this.colCombineColumnDelimiter.Caption = "Delimiter";
            this.colCombineColumnDelimiter.ColumnEdit = this.DelimiterRepositoryItemComboBox;
            this.colCombineColumnDelimiter.FieldName = "Delimiter";
            this.colCombineColumnDelimiter.MinWidth = 90;
            this.colCombineColumnDelimiter.Name = "colCombineColumnDelimiter";
            this.colCombineColumnDelimiter.OptionsColumn.AllowMove = false;
            this.colCombineColumnDelimiter.OptionsColumn.AllowSort = false;
            this.colCombineColumnDelimiter.Visible = true;
            this.colCombineColumnDelimiter.VisibleIndex = 2;
            this.colCombineColumnDelimiter.Width = 122;
            // 
            // DelimiterRepositoryItemComboBox
            // 
            this.DelimiterRepositoryItemComboBox.AutoHeight = false;
            this.DelimiterRepositoryItemComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.DelimiterRepositoryItemComboBox.ImmediatePopup = true;
            this.DelimiterRepositoryItemComboBox.Name = "DelimiterRepositoryItemComboBox";
            this.DelimiterRepositoryItemComboBox.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler(this.DelimiterRepositoryItemComboBox_DrawItem);
            this.DelimiterRepositoryItemComboBox.CloseUp += new DevExpress.XtraEditors.Controls.CloseUpEventHandler(this.DelimiterRepositoryItemComboBox_CloseUp);
            // 
            // DisabledRepositoryItemComboBox
            // 
            this.DisabledRepositoryItemComboBox.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.GrayText;
            this.DisabledRepositoryItemComboBox.AppearanceReadOnly.Options.UseForeColor = true;
            this.DisabledRepositoryItemComboBox.AutoHeight = false;
            this.DisabledRepositoryItemComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo, "", -1, false, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, "", null, null, false)});
            this.DisabledRepositoryItemComboBox.Name = "DisabledRepositoryItemComboBox";
            this.DisabledRepositoryItemComboBox.ReadOnly = true;
            this.DisabledRepositoryItemComboBox.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // cbMergeUniqueValues
            // 
            this.cbMergeUniqueValues.Location = new System.Drawing.Point(13, 6);
            this.cbMergeUniqueValues.Name = "cbMergeUniqueValues";
            this.cbMergeUniqueValues.Properties.AutoWidth = true;
            this.cbMergeUniqueValues.Properties.Caption = "Delete duplicate values";
            this.cbMergeUniqueValues.Size = new System.Drawing.Size(131, 18);
            this.cbMergeUniqueValues.TabIndex = 2;
            this.cbMergeUniqueValues.CheckedChanged += new System.EventHandler(this.cbMergeUniqueValues_CheckedChanged);
            // 
            // cbMergeNonEmptyValues
            // 
            this.cbMergeNonEmptyValues.Location = new System.Drawing.Point(13, 30);
            this.cbMergeNonEmptyValues.Name = "cbMergeNonEmptyValues";
            this.cbMergeNonEmptyValues.Properties.AutoWidth = true;
            this.cbMergeNonEmptyValues.Properties.Caption = "Skip empty values";
            this.cbMergeNonEmptyValues.Size = new System.Drawing.Size(106, 18);
            this.cbMergeNonEmptyValues.TabIndex = 3;
            this.cbMergeNonEmptyValues.CheckedChanged += new System.EventHandler(this.cbMergeNonEmptyValues_CheckedChanged);
            // 
            // ActionColumnsTitlePanel
            // 
            this.ActionColumnsTitlePanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ActionColumnsTitlePanel.BackgroundImage")));
            this.ActionColumnsTitlePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ActionColumnsTitlePanel.Controls.Add(this.ActionColumnsTitleLabel);
            this.ActionColumnsTitlePanel.Controls.Add(this.ActionColumnsTitleImage);
            this.ActionColumnsTitlePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.ActionColumnsTitlePanel.Location = new System.Drawing.Point(0, 0);
            this.ActionColumnsTitlePanel.Name = "ActionColumnsTitlePanel";
            this.ActionColumnsTitlePanel.Size = new System.Drawing.Size(427, 60);
            this.ActionColumnsTitlePanel.TabIndex = 22;
            // 
            // ActionColumnsTitleLabel
            // 
            this.ActionColumnsTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ActionColumnsTitleLabel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.ActionColumnsTitleLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 12F);
            this.ActionColumnsTitleLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.ActionColumnsTitleLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.ActionColumnsTitleLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.ActionColumnsTitleLabel.Location = new System.Drawing.Point(0, 0);
            this.ActionColumnsTitleLabel.Name = "ActionColumnsTitleLabel";
            this.ActionColumnsTitleLabel.Padding = new System.Windows.Forms.Padding(15, 10, 0, 0);
            this.ActionColumnsTitleLabel.Size = new System.Drawing.Size(367, 60);
            this.ActionColumnsTitleLabel.TabIndex = 1;
            this.ActionColumnsTitleLabel.Text = "Choose columns with the values to merge";
            // 
            // ActionColumnsTitleImage
            // 
            this.ActionColumnsTitleImage.BackColor = System.Drawing.Color.Transparent;
            this.ActionColumnsTitleImage.Dock = System.Windows.Forms.DockStyle.Right;
            this.ActionColumnsTitleImage.Location = new System.Drawing.Point(367, 0);
            this.ActionColumnsTitleImage.Margin = new System.Windows.Forms.Padding(0);
            this.ActionColumnsTitleImage.Name = "ActionColumnsTitleImage";
            this.ActionColumnsTitleImage.Padding = new System.Windows.Forms.Padding(15, 0, 15, 0);
            this.ActionColumnsTitleImage.Size = new System.Drawing.Size(60, 60);
            this.ActionColumnsTitleImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.ActionColumnsTitleImage.TabIndex = 4;
            this.ActionColumnsTitleImage.TabStop = false;
            // 
            // tsKeyColumns
            // 
            this.tsKeyColumns.Controls.Add(this.KeyColumnsMainPanel);
            this.tsKeyColumns.Controls.Add(this.KeyColumnsTitlePanel);
            this.tsKeyColumns.Name = "tsKeyColumns";
            this.tsKeyColumns.Size = new System.Drawing.Size(427, 367);
            this.tsKeyColumns.Text = "Step 4 of 5";
            // 
            // KeyColumnsMainPanel
            // 
            this.KeyColumnsMainPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.KeyColumnsMainPanel.Controls.Add(this.KeyColumnsSSRTablePanel);
            this.KeyColumnsMainPanel.Controls.Add(this.cbIgnoreEmptyValuesSSR);
            this.KeyColumnsMainPanel.Controls.Add(this.cbIgnoreExtraSpacesSSR);
            this.KeyColumnsMainPanel.Controls.Add(this.cbDataRangeHasHeader);
            this.KeyColumnsMainPanel.Controls.Add(this.lblSelectedCountSSR);
            this.KeyColumnsMainPanel.Controls.Add(this.labelControl27);
            this.KeyColumnsMainPanel.Controls.Add(this.lblTotalCountSSR);
            this.KeyColumnsMainPanel.Controls.Add(this.labelControl28);
            this.KeyColumnsMainPanel.Controls.Add(this.btnUnselectAllKeyColumns);
            this.KeyColumnsMainPanel.Controls.Add(this.btnSelectAllKeyColumns);
            this.KeyColumnsMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.KeyColumnsMainPanel.Location = new System.Drawing.Point(0, 60);
            this.KeyColumnsMainPanel.Name = "KeyColumnsMainPanel";
            this.KeyColumnsMainPanel.Size = new System.Drawing.Size(427, 307);
            this.KeyColumnsMainPanel.TabIndex = 20;
            // 
            // KeyColumnsSSRTablePanel
            // 
            this.KeyColumnsSSRTablePanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.KeyColumnsSSRTablePanel.Appearance.BackColor = System.Drawing.Color.White;
            this.KeyColumnsSSRTablePanel.Appearance.Options.UseBackColor = true;
            this.KeyColumnsSSRTablePanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.KeyColumnsSSRTablePanel.Controls.Add(this.tblKeyColumns);
            this.KeyColumnsSSRTablePanel.Location = new System.Drawing.Point(13, 53);
            this.KeyColumnsSSRTablePanel.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.KeyColumnsSSRTablePanel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.KeyColumnsSSRTablePanel.Name = "KeyColumnsSSRTablePanel";
            this.KeyColumnsSSRTablePanel.Padding = new System.Windows.Forms.Padding(2);
            this.KeyColumnsSSRTablePanel.Size = new System.Drawing.Size(400, 214);
            this.KeyColumnsSSRTablePanel.TabIndex = 3;
            // 
            // tblKeyColumns
            // 
            this.tblKeyColumns.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
            this.tblKeyColumns.Appearance.FocusedCell.ForeColor = System.Drawing.Color.White;
            this.tblKeyColumns.Appearance.FocusedCell.Options.UseBackColor = true;
            this.tblKeyColumns.Appearance.FocusedCell.Options.UseForeColor = true;
            this.tblKeyColumns.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
            this.tblKeyColumns.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
            this.tblKeyColumns.Appearance.FocusedRow.Options.UseBackColor = true;
            this.tblKeyColumns.Appearance.FocusedRow.Options.UseForeColor = true;
            this.tblKeyColumns.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
            this.tblKeyColumns.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.tblKeyColumns.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(195)))), ((int)(((byte)(234)))));
            this.tblKeyColumns.Appearance.SelectedRow.ForeColor = System.Drawing.Color.Black;
            this.tblKeyColumns.Appearance.SelectedRow.Options.UseBackColor = true;
            this.tblKeyColumns.Appearance.SelectedRow.Options.UseForeColor = true;
            this.tblKeyColumns.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.tblKeyColumns.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.CheckboxColumnSSR,
            this.NamesColumnSSR,
            this.FirstRangeRowContentSSR});
            this.tblKeyColumns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblKeyColumns.Location = new System.Drawing.Point(2, 2);
            this.tblKeyColumns.Name = "tblKeyColumns";
            this.tblKeyColumns.OptionsBehavior.PopulateServiceColumns = true;
            this.tblKeyColumns.OptionsMenu.EnableColumnMenu = false;
            this.tblKeyColumns.OptionsMenu.EnableFooterMenu = false;
            this.tblKeyColumns.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.tblKeyColumns.OptionsView.EnableAppearanceEvenRow = true;
            this.tblKeyColumns.OptionsView.ShowButtons = false;
            this.tblKeyColumns.OptionsView.ShowFocusedFrame = false;
            this.tblKeyColumns.OptionsView.ShowIndentAsRowStyle = true;
            this.tblKeyColumns.OptionsView.ShowIndicator = false;
            this.tblKeyColumns.OptionsView.ShowRoot = false;
            this.tblKeyColumns.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit1});
            this.tblKeyColumns.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowAlways;
            this.tblKeyColumns.Size = new System.Drawing.Size(396, 210);
            this.tblKeyColumns.TabIndex = 0;
            this.tblKeyColumns.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.tblKeyColumns_CustomDrawNodeCell);
            this.tblKeyColumns.CellValueChanging += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.tblKeyColumns_CellValueChanging);
            this.tblKeyColumns.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tblKeyColumns_MouseClick);
            // 
            // CheckboxColumnSSR
            // 
            this.CheckboxColumnSSR.AllowIncrementalSearch = false;
            this.CheckboxColumnSSR.ColumnEdit = this.repositoryItemCheckEdit1;
            this.CheckboxColumnSSR.Name = "CheckboxColumnSSR";
            this.CheckboxColumnSSR.OptionsColumn.AllowMove = false;
            this.CheckboxColumnSSR.OptionsColumn.AllowSize = false;
            this.CheckboxColumnSSR.OptionsColumn.AllowSort = false;
            this.CheckboxColumnSSR.OptionsColumn.FixedWidth = true;
            this.CheckboxColumnSSR.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Boolean;
            this.CheckboxColumnSSR.Visible = true;
            this.CheckboxColumnSSR.VisibleIndex = 0;
            this.CheckboxColumnSSR.Width = 20;
            // 
            // repositoryItemCheckEdit1
            // 
            this.repositoryItemCheckEdit1.AppearanceFocused.BackColor = System.Drawing.SystemColors.Highlight;
            this.repositoryItemCheckEdit1.AppearanceFocused.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.repositoryItemCheckEdit1.AppearanceFocused.Options.UseBackColor = true;
            this.repositoryItemCheckEdit1.AppearanceFocused.Options.UseForeColor = true;
            this.repositoryItemCheckEdit1.AutoHeight = false;
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // NamesColumnSSR
            // 
            this.NamesColumnSSR.Caption = "Columns";
            this.NamesColumnSSR.FieldName = "Columns";
            this.NamesColumnSSR.MinWidth = 90;
            this.NamesColumnSSR.Name = "NamesColumnSSR";
            this.NamesColumnSSR.OptionsColumn.AllowFocus = false;
            this.NamesColumnSSR.OptionsColumn.AllowMove = false;
            this.NamesColumnSSR.OptionsColumn.AllowSort = false;
            this.NamesColumnSSR.OptionsColumn.ReadOnly = true;
            this.NamesColumnSSR.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
            this.NamesColumnSSR.Visible = true;
            this.NamesColumnSSR.VisibleIndex = 1;
            this.NamesColumnSSR.Width = 160;
            // 
            // FirstRangeRowContentSSR
            // 
            this.FirstRangeRowContentSSR.Caption = "1st row content";
            this.FirstRangeRowContentSSR.FieldName = "1st row content";
            this.FirstRangeRowContentSSR.MinWidth = 90;
            this.FirstRangeRowContentSSR.Name = "FirstRangeRowContentSSR";
            this.FirstRangeRowContentSSR.OptionsColumn.AllowFocus = false;
            this.FirstRangeRowContentSSR.OptionsColumn.AllowMove = false;
            this.FirstRangeRowContentSSR.OptionsColumn.AllowSort = false;
            this.FirstRangeRowContentSSR.OptionsColumn.ReadOnly = true;
            this.FirstRangeRowContentSSR.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
            this.FirstRangeRowContentSSR.Visible = true;
            this.FirstRangeRowContentSSR.VisibleIndex = 2;
            this.FirstRangeRowContentSSR.Width = 220;
            // 
            // cbIgnoreEmptyValuesSSR
            // 
            this.cbIgnoreEmptyValuesSSR.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbIgnoreEmptyValuesSSR.Location = new System.Drawing.Point(301, 30);
            this.cbIgnoreEmptyValuesSSR.Name = "cbIgnoreEmptyValuesSSR";
            this.cbIgnoreEmptyValuesSSR.Properties.AutoWidth = true;
            this.cbIgnoreEmptyValuesSSR.Properties.Caption = "Ignore empty cells";
            this.cbIgnoreEmptyValuesSSR.Size = new System.Drawing.Size(108, 18);
            this.cbIgnoreEmptyValuesSSR.TabIndex = 2;
            this.cbIgnoreEmptyValuesSSR.CheckedChanged += new System.EventHandler(this.IgnoreEmptyValues_CheckedChanged);
            // 
            // cbIgnoreExtraSpacesSSR
            // 
            this.cbIgnoreExtraSpacesSSR.Location = new System.Drawing.Point(13, 6);
            this.cbIgnoreExtraSpacesSSR.Name = "cbIgnoreExtraSpacesSSR";
            this.cbIgnoreExtraSpacesSSR.Properties.AutoWidth = true;
            this.cbIgnoreExtraSpacesSSR.Properties.Caption = "Ignore extra spaces within cells";
            this.cbIgnoreExtraSpacesSSR.Size = new System.Drawing.Size(171, 18);
            this.cbIgnoreExtraSpacesSSR.TabIndex = 0;
            this.cbIgnoreExtraSpacesSSR.CheckedChanged += new System.EventHandler(this.IgnoreExtraSpaces_CheckedChanged);
            // 
            // cbDataRangeHasHeader
            // 
            this.cbDataRangeHasHeader.Location = new System.Drawing.Point(13, 30);
            this.cbDataRangeHasHeader.Name = "cbDataRangeHasHeader";
            this.cbDataRangeHasHeader.Properties.AutoWidth = true;
            this.cbDataRangeHasHeader.Properties.Caption = "&My table has headers";
            this.cbDataRangeHasHeader.Size = new System.Drawing.Size(123, 18);
            this.cbDataRangeHasHeader.TabIndex = 1;
            this.cbDataRangeHasHeader.CheckedChanged += new System.EventHandler(this.cbRangeHasHeader_CheckedChanged);
            // 
            // lblSelectedCountSSR
            // 
            this.lblSelectedCountSSR.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSelectedCountSSR.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblSelectedCountSSR.Location = new System.Drawing.Point(393, 279);
            this.lblSelectedCountSSR.MinimumSize = new System.Drawing.Size(19, 0);
            this.lblSelectedCountSSR.Name = "lblSelectedCountSSR";
            this.lblSelectedCountSSR.Size = new System.Drawing.Size(19, 13);
            this.lblSelectedCountSSR.TabIndex = 19;
            this.lblSelectedCountSSR.Text = "0";
            // 
            // labelControl27
            // 
            this.labelControl27.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControl27.Location = new System.Drawing.Point(343, 279);
            this.labelControl27.Name = "labelControl27";
            this.labelControl27.Size = new System.Drawing.Size(45, 13);
            this.labelControl27.TabIndex = 18;
            this.labelControl27.Text = "Selected:";
            // 
            // lblTotalCountSSR
            // 
            this.lblTotalCountSSR.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTotalCountSSR.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblTotalCountSSR.Location = new System.Drawing.Point(309, 279);
            this.lblTotalCountSSR.MinimumSize = new System.Drawing.Size(19, 0);
            this.lblTotalCountSSR.Name = "lblTotalCountSSR";
            this.lblTotalCountSSR.Size = new System.Drawing.Size(19, 13);
            this.lblTotalCountSSR.TabIndex = 17;
            this.lblTotalCountSSR.Text = "0";
            // 
            // labelControl28
            // 
            this.labelControl28.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControl28.Location = new System.Drawing.Point(276, 279);
            this.labelControl28.Name = "labelControl28";
            this.labelControl28.Size = new System.Drawing.Size(28, 13);
            this.labelControl28.TabIndex = 16;
            this.labelControl28.Text = "Total:";
            // 
            // btnUnselectAllKeyColumns
            // 
            this.btnUnselectAllKeyColumns.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnUnselectAllKeyColumns.Location = new System.Drawing.Point(98, 273);
            this.btnUnselectAllKeyColumns.Name = "btnUnselectAllKeyColumns";
            this.btnUnselectAllKeyColumns.Size = new System.Drawing.Size(75, 25);
            this.btnUnselectAllKeyColumns.TabIndex = 5;
            this.btnUnselectAllKeyColumns.Text = "&Unselect All";
            this.btnUnselectAllKeyColumns.Click += new System.EventHandler(this.btnSelectAllKeyColumns_Click);
            // 
            // btnSelectAllKeyColumns
            // 
            this.btnSelectAllKeyColumns.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSelectAllKeyColumns.Location = new System.Drawing.Point(13, 273);
            this.btnSelectAllKeyColumns.Name = "btnSelectAllKeyColumns";
            this.btnSelectAllKeyColumns.Size = new System.Drawing.Size(75, 25);
            this.btnSelectAllKeyColumns.TabIndex = 4;
            this.btnSelectAllKeyColumns.Text = "Select &All";
            this.btnSelectAllKeyColumns.Click += new System.EventHandler(this.btnSelectAllKeyColumns_Click);
            // 
            // KeyColumnsTitlePanel
            // 
            this.KeyColumnsTitlePanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("KeyColumnsTitlePanel.BackgroundImage")));
            this.KeyColumnsTitlePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.KeyColumnsTitlePanel.Controls.Add(this.KeyColumnsTitleLabel);
            this.KeyColumnsTitlePanel.Controls.Add(this.KeyColumnsTitleImage);
            this.KeyColumnsTitlePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.KeyColumnsTitlePanel.Location = new System.Drawing.Point(0, 0);
            this.KeyColumnsTitlePanel.Name = "KeyColumnsTitlePanel";
            this.KeyColumnsTitlePanel.Size = new System.Drawing.Size(427, 60);
            this.KeyColumnsTitlePanel.TabIndex = 21;
            // 
            // KeyColumnsTitleLabel
            // 
            this.KeyColumnsTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.KeyColumnsTitleLabel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.KeyColumnsTitleLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 12F);
            this.KeyColumnsTitleLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.KeyColumnsTitleLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.KeyColumnsTitleLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.KeyColumnsTitleLabel.Location = new System.Drawing.Point(0, 0);
            this.KeyColumnsTitleLabel.Name = "KeyColumnsTitleLabel";
            this.KeyColumnsTitleLabel.Padding = new System.Windows.Forms.Padding(15, 10, 0, 0);
            this.KeyColumnsTitleLabel.Size = new System.Drawing.Size(367, 60);
            this.KeyColumnsTitleLabel.TabIndex = 1;
            this.KeyColumnsTitleLabel.Text = "Choose the key column(s) with duplicate records";
            // 
            // KeyColumnsTitleImage
            // 
            this.KeyColumnsTitleImage.BackColor = System.Drawing.Color.Transparent;
            this.KeyColumnsTitleImage.Dock = System.Windows.Forms.DockStyle.Right;
            this.KeyColumnsTitleImage.Location = new System.Drawing.Point(367, 0);
            this.KeyColumnsTitleImage.Margin = new System.Windows.Forms.Padding(0);
            this.KeyColumnsTitleImage.Name = "KeyColumnsTitleImage";
            this.KeyColumnsTitleImage.Padding = new System.Windows.Forms.Padding(15, 0, 15, 0);
            this.KeyColumnsTitleImage.Size = new System.Drawing.Size(60, 60);
            this.KeyColumnsTitleImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.KeyColumnsTitleImage.TabIndex = 4;
            this.KeyColumnsTitleImage.TabStop = false;
            // 
            // tsSelectTable
            // 
            this.tsSelectTable.Controls.Add(this.SelectTableMainPanel);
            this.tsSelectTable.Controls.Add(this.SelectTableTitlePanel);
            this.tsSelectTable.Name = "tsSelectTable";
            this.tsSelectTable.Size = new System.Drawing.Size(427, 367);
            this.tsSelectTable.Text = "Step 1";
            // 
            // SelectTableMainPanel
            // 
            this.SelectTableMainPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.SelectTableMainPanel.Controls.Add(this.AutoSelectTableTipPanel);
            this.SelectTableMainPanel.Controls.Add(this.edSourceRange);
            this.SelectTableMainPanel.Controls.Add(this.lblSelectDataRange);
            this.SelectTableMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SelectTableMainPanel.Location = new System.Drawing.Point(0, 60);
            this.SelectTableMainPanel.Name = "SelectTableMainPanel";
            this.SelectTableMainPanel.Size = new System.Drawing.Size(427, 307);
            this.SelectTableMainPanel.TabIndex = 9;
            // 
            // AutoSelectTableTipPanel
            // 
            this.AutoSelectTableTipPanel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.AutoSelectTableTipPanel.Appearance.Options.UseBackColor = true;
            this.AutoSelectTableTipPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.AutoSelectTableTipPanel.Controls.Add(this.AutoSelectTableTipLabel);
            this.AutoSelectTableTipPanel.Controls.Add(this.AutoSelectTableTipImage);
            this.AutoSelectTableTipPanel.Location = new System.Drawing.Point(78, 114);
            this.AutoSelectTableTipPanel.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.AutoSelectTableTipPanel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.AutoSelectTableTipPanel.Name = "AutoSelectTableTipPanel";
            this.AutoSelectTableTipPanel.Size = new System.Drawing.Size(270, 52);
            this.AutoSelectTableTipPanel.TabIndex = 7;
            this.AutoSelectTableTipPanel.Visible = false;
            // 
            // AutoSelectTableTipLabel
            // 
            this.AutoSelectTableTipLabel.AllowHtmlString = true;
            this.AutoSelectTableTipLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.AutoSelectTableTipLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.AutoSelectTableTipLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.AutoSelectTableTipLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AutoSelectTableTipLabel.Location = new System.Drawing.Point(16, 0);
            this.AutoSelectTableTipLabel.Name = "AutoSelectTableTipLabel";
            this.AutoSelectTableTipLabel.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.AutoSelectTableTipLabel.Size = new System.Drawing.Size(254, 52);
            this.AutoSelectTableTipLabel.TabIndex = 4;
            this.AutoSelectTableTipLabel.Text = "<b>TIP.</b> Before the next start of the Combine Rows Wizard, just select a cell " +
                "within your main table,\r\nand the whole table will be selected automatically.";
            // 
            // AutoSelectTableTipImage
            // 
            this.AutoSelectTableTipImage.BackColor = System.Drawing.Color.Transparent;
            this.AutoSelectTableTipImage.Dock = System.Windows.Forms.DockStyle.Left;
            this.AutoSelectTableTipImage.Image = ((System.Drawing.Image)(resources.GetObject("AutoSelectTableTipImage.Image")));
            this.AutoSelectTableTipImage.Location = new System.Drawing.Point(0, 0);
            this.AutoSelectTableTipImage.Name = "AutoSelectTableTipImage";
            this.AutoSelectTableTipImage.Size = new System.Drawing.Size(16, 52);
            this.AutoSelectTableTipImage.TabIndex = 0;
            this.AutoSelectTableTipImage.TabStop = false;
            // 
            // edSourceRange
            // 
            this.edSourceRange.EditValue = "";
            this.edSourceRange.Location = new System.Drawing.Point(78, 76);
            this.edSourceRange.Name = "edSourceRange";
            this.edSourceRange.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", 11, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, ((System.Drawing.Image)(resources.GetObject("edSourceRange.Properties.Buttons"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.F4), serializableAppearanceObject2, "Press F4 to display a simple dialog box that will help you select the range need" +
                    "ed.", null, null, false)});
            this.edSourceRange.Size = new System.Drawing.Size(270, 22);
            this.edSourceRange.TabIndex = 2;
            this.edSourceRange.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.RangeInputbox_ButtonClick);
            // 
            // lblSelectDataRange
            // 
            this.lblSelectDataRange.Location = new System.Drawing.Point(78, 57);
            this.lblSelectDataRange.Name = "lblSelectDataRange";
            this.lblSelectDataRange.Size = new System.Drawing.Size(85, 13);
            this.lblSelectDataRange.TabIndex = 2;
            this.lblSelectDataRange.Text = "Select your table:";
            // 
            // SelectTableTitlePanel
            // 
            this.SelectTableTitlePanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SelectTableTitlePanel.BackgroundImage")));
            this.SelectTableTitlePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.SelectTableTitlePanel.Controls.Add(this.SelectTableTitleLabel);
            this.SelectTableTitlePanel.Controls.Add(this.SelectTableTitleImage);
            this.SelectTableTitlePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.SelectTableTitlePanel.Location = new System.Drawing.Point(0, 0);
            this.SelectTableTitlePanel.Name = "SelectTableTitlePanel";
            this.SelectTableTitlePanel.Size = new System.Drawing.Size(427, 60);
            this.SelectTableTitlePanel.TabIndex = 8;
            // 
            // SelectTableTitleLabel
            // 
            this.SelectTableTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SelectTableTitleLabel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.SelectTableTitleLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 12F);
            this.SelectTableTitleLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.SelectTableTitleLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.SelectTableTitleLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.SelectTableTitleLabel.Location = new System.Drawing.Point(0, 0);
            this.SelectTableTitleLabel.Name = "SelectTableTitleLabel";
            this.SelectTableTitleLabel.Padding = new System.Windows.Forms.Padding(15, 10, 0, 0);
            this.SelectTableTitleLabel.Size = new System.Drawing.Size(367, 60);
            this.SelectTableTitleLabel.TabIndex = 1;
            this.SelectTableTitleLabel.Text = "Select a table";
            // 
            // SelectTableTitleImage
            // 
            this.SelectTableTitleImage.BackColor = System.Drawing.Color.Transparent;
            this.SelectTableTitleImage.Dock = System.Windows.Forms.DockStyle.Right;
            this.SelectTableTitleImage.Location = new System.Drawing.Point(367, 0);
            this.SelectTableTitleImage.Margin = new System.Windows.Forms.Padding(0);
            this.SelectTableTitleImage.Name = "SelectTableTitleImage";
            this.SelectTableTitleImage.Padding = new System.Windows.Forms.Padding(15, 0, 15, 0);
            this.SelectTableTitleImage.Size = new System.Drawing.Size(60, 60);
            this.SelectTableTitleImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.SelectTableTitleImage.TabIndex = 4;
            this.SelectTableTitleImage.TabStop = false;
            // 
            // tsWelcome
            // 
            this.tsWelcome.Controls.Add(this.WelcomeMainPanel);
            this.tsWelcome.Controls.Add(this.WelcomeTitlePanel);
            this.tsWelcome.Name = "tsWelcome";
            this.tsWelcome.Size = new System.Drawing.Size(427, 367);
            this.tsWelcome.Text = "Welcome";
            // 
            // WelcomeMainPanel
            // 
            this.WelcomeMainPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.WelcomeMainPanel.Controls.Add(this.lblVersion);
            this.WelcomeMainPanel.Controls.Add(this.labelControl21);
            this.WelcomeMainPanel.Controls.Add(this.labelControl20);
            this.WelcomeMainPanel.Controls.Add(this.labelControl19);
            this.WelcomeMainPanel.Controls.Add(this.lblCopyright);
            this.WelcomeMainPanel.Controls.Add(this.lblSupportPage);
            this.WelcomeMainPanel.Controls.Add(this.lblHomePage);
            this.WelcomeMainPanel.Controls.Add(this.lblShortDescription);
            this.WelcomeMainPanel.Controls.Add(this.pnlRegistrationInfo);
            this.WelcomeMainPanel.Controls.Add(this.pnlTrialInfo);
            this.WelcomeMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WelcomeMainPanel.Location = new System.Drawing.Point(0, 60);
            this.WelcomeMainPanel.Name = "WelcomeMainPanel";
            this.WelcomeMainPanel.Size = new System.Drawing.Size(427, 307);
            this.WelcomeMainPanel.TabIndex = 1;
            // 
            // lblVersion
            // 
            this.lblVersion.Location = new System.Drawing.Point(80, 281);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(16, 13);
            this.lblVersion.TabIndex = 8;
            this.lblVersion.Text = "3.0";
            // 
            // labelControl21
            // 
            this.labelControl21.Location = new System.Drawing.Point(16, 246);
            this.labelControl21.Name = "labelControl21";
            this.labelControl21.Size = new System.Drawing.Size(55, 13);
            this.labelControl21.TabIndex = 7;
            this.labelControl21.Text = "Homepage:";
            // 
            // labelControl20
            // 
            this.labelControl20.Location = new System.Drawing.Point(16, 281);
            this.labelControl20.Name = "labelControl20";
            this.labelControl20.Size = new System.Drawing.Size(39, 13);
            this.labelControl20.TabIndex = 6;
            this.labelControl20.Text = "Version:";
            // 
            // labelControl19
            // 
            this.labelControl19.Location = new System.Drawing.Point(16, 263);
            this.labelControl19.Name = "labelControl19";
            this.labelControl19.Size = new System.Drawing.Size(42, 13);
            this.labelControl19.TabIndex = 5;
            this.labelControl19.Text = "Support:";
            // 
            // lblCopyright
            // 
            this.lblCopyright.Location = new System.Drawing.Point(16, 229);
            this.lblCopyright.Name = "lblCopyright";
            this.lblCopyright.Size = new System.Drawing.Size(210, 13);
            this.lblCopyright.TabIndex = 4;
            this.lblCopyright.Text = "Copyright © 2002 - {0} Sample Vendor Ltd.";
            // 
            // lblSupportPage
            // 
            this.lblSupportPage.AutoSize = true;
            this.lblSupportPage.BackColor = System.Drawing.Color.Transparent;
            this.lblSupportPage.Location = new System.Drawing.Point(77, 263);
            this.lblSupportPage.Name = "lblSupportPage";
            this.lblSupportPage.Size = new System.Drawing.Size(172, 13);
            this.lblSupportPage.TabIndex = 3;
            this.lblSupportPage.TabStop = true;
            this.lblSupportPage.Text = "http://www.vendor.example/support/";
            this.lblSupportPage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblHomePage_LinkClicked);
            // 
            // lblHomePage
            // 
            this.lblHomePage.AutoSize = true;
            this.lblHomePage.BackColor = System.Drawing.Color.Transparent;
            this.lblHomePage.Location = new System.Drawing.Point(77, 246);
            this.lblHomePage.Name = "lblHomePage";
            this.lblHomePage.Size = new System.Drawing.Size(127, 13);
            this.lblHomePage.TabIndex = 2;
            this.lblHomePage.TabStop = true;
            this.lblHomePage.Text = "http://www.vendor.example";
            this.lblHomePage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblHomePage_LinkClicked);
            // 
            // lblShortDescription
            // 
            this.lblShortDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblShortDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblShortDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblShortDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblShortDescription.Location = new System.Drawing.Point(16, 9);
            this.lblShortDescription.Name = "lblShortDescription";
            this.lblShortDescription.Size = new System.Drawing.Size(396, 120);
            this.lblShortDescription.TabIndex = 1;
            this.lblShortDescription.Text = resources.GetString("lblShortDescription.Text");
            // 
            // pnlRegistrationInfo
            // 
            this.pnlRegistrationInfo.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlRegistrationInfo.Controls.Add(this.lblRegInfo4);
            this.pnlRegistrationInfo.Controls.Add(this.labelControl36);
            this.pnlRegistrationInfo.Controls.Add(this.lblRegInfo2);
            this.pnlRegistrationInfo.Controls.Add(this.labelControl33);
            this.pnlRegistrationInfo.Location = new System.Drawing.Point(0, 132);
            this.pnlRegistrationInfo.Name = "pnlRegistrationInfo";
            this.pnlRegistrationInfo.Size = new System.Drawing.Size(319, 90);
            this.pnlRegistrationInfo.TabIndex = 9;
            this.pnlRegistrationInfo.Visible = false;
            // 
            // lblRegInfo4
            // 
            this.lblRegInfo4.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblRegInfo4.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblRegInfo4.Location = new System.Drawing.Point(16, 66);
            this.lblRegInfo4.Name = "lblRegInfo4";
            this.lblRegInfo4.Size = new System.Drawing.Size(91, 13);
            this.lblRegInfo4.TabIndex = 3;
            this.lblRegInfo4.Text = "0000000000000";
            // 
            // labelControl36
            // 
            this.labelControl36.Location = new System.Drawing.Point(16, 50);
            this.labelControl36.Name = "labelControl36";
            this.labelControl36.Size = new System.Drawing.Size(50, 13);
            this.labelControl36.TabIndex = 2;
            this.labelControl36.Text = "License #:";
            // 
            // lblRegInfo2
            // 
            this.lblRegInfo2.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblRegInfo2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblRegInfo2.Location = new System.Drawing.Point(16, 26);
            this.lblRegInfo2.Name = "lblRegInfo2";
            this.lblRegInfo2.Size = new System.Drawing.Size(84, 13);
            this.lblRegInfo2.TabIndex = 1;
            this.lblRegInfo2.Text = "UNREGISTERED";
            // 
            // labelControl33
            // 
            this.labelControl33.Location = new System.Drawing.Point(16, 10);
            this.labelControl33.Name = "labelControl33";
            this.labelControl33.Size = new System.Drawing.Size(127, 13);
            this.labelControl33.TabIndex = 0;
            this.labelControl33.Text = "This product is licensed to:";
            // 
            // pnlTrialInfo
            // 
            this.pnlTrialInfo.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlTrialInfo.Controls.Add(this.lblClickNextButton);
            this.pnlTrialInfo.Controls.Add(this.lblTrialInfo);
            this.pnlTrialInfo.Controls.Add(this.btnEnterCode);
            this.pnlTrialInfo.Controls.Add(this.btnBuyNow);
            this.pnlTrialInfo.Location = new System.Drawing.Point(0, 132);
            this.pnlTrialInfo.Name = "pnlTrialInfo";
            this.pnlTrialInfo.Size = new System.Drawing.Size(319, 90);
            this.pnlTrialInfo.TabIndex = 10;
            this.pnlTrialInfo.Visible = false;
            // 
            // lblClickNextButton
            // 
            this.lblClickNextButton.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblClickNextButton.Location = new System.Drawing.Point(16, 38);
            this.lblClickNextButton.Name = "lblClickNextButton";
            this.lblClickNextButton.Size = new System.Drawing.Size(193, 13);
            this.lblClickNextButton.TabIndex = 3;
            this.lblClickNextButton.Text = "Click on the \"Next\" button to start";
            // 
            // lblTrialInfo
            // 
            this.lblTrialInfo.Appearance.Font = new System.Drawing.Font("Tahoma", 10F);
            this.lblTrialInfo.Location = new System.Drawing.Point(16, 17);
            this.lblTrialInfo.Name = "lblTrialInfo";
            this.lblTrialInfo.Size = new System.Drawing.Size(228, 16);
            this.lblTrialInfo.TabIndex = 2;
            this.lblTrialInfo.Text = "Fully Functional trial version: X days left";
            // 
            // btnEnterCode
            // 
            this.btnEnterCode.Location = new System.Drawing.Point(165, 62);
            this.btnEnterCode.Name = "btnEnterCode";
            this.btnEnterCode.Size = new System.Drawing.Size(120, 25);
            this.btnEnterCode.TabIndex = 1;
            this.btnEnterCode.Text = "Acti&vate the add-in...";
            this.btnEnterCode.Click += new System.EventHandler(this.btnEnterCode_Click);
            // 
            // btnBuyNow
            // 
            this.btnBuyNow.Location = new System.Drawing.Point(16, 62);
            this.btnBuyNow.Name = "btnBuyNow";
            this.btnBuyNow.Size = new System.Drawing.Size(120, 25);
            this.btnBuyNow.TabIndex = 0;
            this.btnBuyNow.Text = "&Buy now";
            this.btnBuyNow.Click += new System.EventHandler(this.btnBuyNow_Click);
            // 
            // WelcomeTitlePanel
            // 
            this.WelcomeTitlePanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("WelcomeTitlePanel.BackgroundImage")));
            this.WelcomeTitlePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.WelcomeTitlePanel.Controls.Add(this.WelcomeTitleImage);
            this.WelcomeTitlePanel.Controls.Add(this.WelcomeTitleLabel);
            this.WelcomeTitlePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.WelcomeTitlePanel.Location = new System.Drawing.Point(0, 0);
            this.WelcomeTitlePanel.Name = "WelcomeTitlePanel";
            this.WelcomeTitlePanel.Size = new System.Drawing.Size(427, 60);
            this.WelcomeTitlePanel.TabIndex = 7;
            // 
            // WelcomeTitleImage
            // 
            this.WelcomeTitleImage.BackColor = System.Drawing.Color.Transparent;
            this.WelcomeTitleImage.Dock = System.Windows.Forms.DockStyle.Right;
            this.WelcomeTitleImage.Image = ((System.Drawing.Image)(resources.GetObject("WelcomeTitleImage.Image")));
            this.WelcomeTitleImage.Location = new System.Drawing.Point(367, 0);
            this.WelcomeTitleImage.Margin = new System.Windows.Forms.Padding(0);
            this.WelcomeTitleImage.Name = "WelcomeTitleImage";
            this.WelcomeTitleImage.Padding = new System.Windows.Forms.Padding(15, 0, 15, 0);
            this.WelcomeTitleImage.Size = new System.Drawing.Size(60, 60);
            this.WelcomeTitleImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.WelcomeTitleImage.TabIndex = 4;
            this.WelcomeTitleImage.TabStop = false;
            // 
            // WelcomeTitleLabel
            // 
            this.WelcomeTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.WelcomeTitleLabel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.WelcomeTitleLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 12F);
            this.WelcomeTitleLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.WelcomeTitleLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.WelcomeTitleLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.WelcomeTitleLabel.Location = new System.Drawing.Point(0, 0);
            this.WelcomeTitleLabel.Name = "WelcomeTitleLabel";
            this.WelcomeTitleLabel.Padding = new System.Windows.Forms.Padding(15, 10, 0, 0);
            this.WelcomeTitleLabel.Size = new System.Drawing.Size(367, 60);
            this.WelcomeTitleLabel.TabIndex = 1;
            this.WelcomeTitleLabel.Text = "Combine Rows Wizard for Excel";
            // 
            // pcMain
            // 
            this.pcMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pcMain.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pcMain.BorderStylePage = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pcMain.HeaderLocation = DevExpress.XtraTab.TabHeaderLocation.Right;
            this.pcMain.HeaderOrientation = DevExpress.XtraTab.TabOrientation.Vertical;
            this.pcMain.Location = new System.Drawing.Point(160, 9);
            this.pcMain.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.pcMain.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pcMain.MultiLine = DevExpress.Utils.DefaultBoolean.False;
            this.pcMain.Name = "pcMain";
            this.pcMain.SelectedTabPage = this.tsWelcome;
            this.pcMain.ShowTabHeader = DevExpress.Utils.DefaultBoolean.False;
            this.pcMain.Size = new System.Drawing.Size(427, 367);
            this.pcMain.TabIndex = 0;
            this.pcMain.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tsWelcome,
            this.tsSelectTable,
            this.tsKeyColumns,
            this.tsActionColumns,
            this.tsFinish});
            this.pcMain.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.pcMain_SelectedPageChanged);
            this.pcMain.SelectedPageChanging += new DevExpress.XtraTab.TabPageChangingEventHandler(this.pcMain_SelectedPageChanging);
            this.pcMain.Selected += new DevExpress.XtraTab.TabPageEventHandler(this.pcMain_Selected);
            // 
            // FacebookLikeUsBanner
            // 
            this.FacebookLikeUsBanner.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.FacebookLikeUsBanner.BackColor = System.Drawing.Color.IndianRed;
            this.FacebookLikeUsBanner.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.FacebookLikeUsBanner.BannerPicture = null;
            this.FacebookLikeUsBanner.BannerPictureLayout = System.Windows.Forms.ImageLayout.Center;
            this.FacebookLikeUsBanner.Cursor = System.Windows.Forms.Cursors.Hand;
            this.FacebookLikeUsBanner.Location = new System.Drawing.Point(15, 604);
            this.FacebookLikeUsBanner.Name = "FacebookLikeUsBanner";
            this.FacebookLikeUsBanner.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.FacebookLikeUsBanner.Size = new System.Drawing.Size(132, 95);
            this.FacebookLikeUsBanner.TabIndex = 18;
            this.FacebookLikeUsBanner.Visible = false;
            // 
            // pnlMainLeft
            // 
            this.pnlMainLeft.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pnlMainLeft.Appearance.Options.UseBackColor = true;
            this.pnlMainLeft.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlMainLeft.Controls.Add(this.FacebookLikeUsBanner);
            this.pnlMainLeft.Controls.Add(this.StepNamesPanel);
            this.pnlMainLeft.Controls.Add(this.AddinNameLabel);
            this.pnlMainLeft.Controls.Add(this.pnlCommand);
            this.pnlMainLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlMainLeft.Location = new System.Drawing.Point(0, 0);
            this.pnlMainLeft.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pnlMainLeft.Name = "pnlMainLeft";
            this.pnlMainLeft.Size = new System.Drawing.Size(160, 422);
            this.pnlMainLeft.TabIndex = 19;
            // 
            // pnlNavigation
            // 
            this.pnlNavigation.BackColor = System.Drawing.Color.Transparent;
            this.pnlNavigation.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlNavigation.Controls.Add(this.btnBack);
            this.pnlNavigation.Controls.Add(this.btnStop);
            this.pnlNavigation.Controls.Add(this.btnCancel);
            this.pnlNavigation.Controls.Add(this.btnNext);
            this.pnlNavigation.Controls.Add(this.btnFinish);
            this.pnlNavigation.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlNavigation.Location = new System.Drawing.Point(160, 377);
            this.pnlNavigation.Name = "pnlNavigation";
            this.pnlNavigation.Size = new System.Drawing.Size(434, 45);
            this.pnlNavigation.TabIndex = 20;
            // 
            // crwWizard
            // 
            this.AcceptButton = this.btnNext;
            this.Appearance.BackColor = System.Drawing.Color.White;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackgroundImageLayoutStore = System.Windows.Forms.ImageLayout.Stretch;
            this.BackgroundImageStore = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImageStore")));
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(594, 422);
            this.Controls.Add(this.pnlNavigation);
            this.Controls.Add(this.pcMain);
            this.Controls.Add(this.pnlMainLeft);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(494, 379);
            this.Name = "crwWizard";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Combine Rows Wizard for Microsoft Excel";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.xdrWizard_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.xdrWizard_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.pnlCommand)).EndInit();
            this.pnlCommand.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.addinBarManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.StepNamesPanel)).EndInit();
            this.StepNamesPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.CurrentStepIndicatorImagePanel)).EndInit();
            this.CurrentStepIndicatorImagePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.CurrentStepIndicatorImage)).EndInit();
            this.tsFinish.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.FinishMainPanel)).EndInit();
            this.FinishMainPanel.ResumeLayout(false);
            this.FinishMainPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlActionProgress)).EndInit();
            this.pnlActionProgress.ResumeLayout(false);
            this.pnlActionProgress.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSearch.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbCurrentSettings)).EndInit();
            this.gbCurrentSettings.ResumeLayout(false);
            this.gbCurrentSettings.PerformLayout();
            this.tsActionColumns.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ActionColumnsMainPanel)).EndInit();
            this.ActionColumnsMainPanel.ResumeLayout(false);
            this.ActionColumnsMainPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CombineColumnsTablePanel)).EndInit();
            this.CombineColumnsTablePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tblCombineColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DelimiterRepositoryItemComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DisabledRepositoryItemComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbMergeUniqueValues.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbMergeNonEmptyValues.Properties)).EndInit();
            this.ActionColumnsTitlePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ActionColumnsTitleImage)).EndInit();
            this.tsKeyColumns.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.KeyColumnsMainPanel)).EndInit();
            this.KeyColumnsMainPanel.ResumeLayout(false);
            this.KeyColumnsMainPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.KeyColumnsSSRTablePanel)).EndInit();
            this.KeyColumnsSSRTablePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tblKeyColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbIgnoreEmptyValuesSSR.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbIgnoreExtraSpacesSSR.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbDataRangeHasHeader.Properties)).EndInit();
            this.KeyColumnsTitlePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.KeyColumnsTitleImage)).EndInit();
            this.tsSelectTable.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SelectTableMainPanel)).EndInit();
            this.SelectTableMainPanel.ResumeLayout(false);
            this.SelectTableMainPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.AutoSelectTableTipPanel)).EndInit();
            this.AutoSelectTableTipPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.AutoSelectTableTipImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSourceRange.Properties)).EndInit();
            this.SelectTableTitlePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SelectTableTitleImage)).EndInit();
            this.tsWelcome.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.WelcomeMainPanel)).EndInit();
            this.WelcomeMainPanel.ResumeLayout(false);
            this.WelcomeMainPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlRegistrationInfo)).EndInit();
            this.pnlRegistrationInfo.ResumeLayout(false);
            this.pnlRegistrationInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlTrialInfo)).EndInit();
            this.pnlTrialInfo.ResumeLayout(false);
            this.pnlTrialInfo.PerformLayout();
            this.WelcomeTitlePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.WelcomeTitleImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcMain)).EndInit();
            this.pcMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlMainLeft)).EndInit();
            this.pnlMainLeft.ResumeLayout(false);
            this.pnlNavigation.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
