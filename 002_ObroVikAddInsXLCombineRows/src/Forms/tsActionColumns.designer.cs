namespace ObroVik.AddIns.XLCombineRows.Forms {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using DevExpress.XtraBars.Alerter;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraEditors.ViewInfo;
    using DevExpress.XtraTreeList;
    using DevExpress.XtraTreeList.Columns;
    using DevExpress.XtraTreeList.Nodes;
    using DevExpress.Utils;
    using ObroVik.AddIns.Common.XL;
    using XLCombineRows.Actions;
    using ObroVik.AddIns.XLCombineRows.Classes;
// NOTE: If you change the class name "tsActionColumns" do the same changes in the tsActionColumns.resx resource file
	public class tsActionColumns : XtraUserControl {
	    private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.PanelControl ActionColumnsMainPanel;
        private System.Windows.Forms.Panel ActionColumnsTitlePanel;
        private DevExpress.XtraEditors.LabelControl ActionColumnsTitleLabel;
        private System.Windows.Forms.PictureBox ActionColumnsTitleImage;
        private DevExpress.XtraEditors.CheckEdit cbMergeUniqueValues;
        private DevExpress.XtraEditors.CheckEdit cbMergeNonEmptyValues;
        private DevExpress.XtraEditors.LabelControl CombinedColumnSelectedCountCaption;
        private DevExpress.XtraEditors.SimpleButton btnClearAllCombinedColumn;
        private DevExpress.XtraEditors.SimpleButton btnSelectAllCombinedColumn;
        private DevExpress.XtraEditors.PanelControl CombineColumnsTablePanel;
        private DevExpress.XtraEditors.LabelControl lblCombinedColumnSelectedCount;
        private DevExpress.XtraTreeList.TreeList tblCombineColumns;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox DelimiterRepositoryItemComboBox;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox DisabledRepositoryItemComboBox;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit3;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colCombineColumnChecked;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colCombineColumnColumnName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colCombineColumnDelimiter;
        private DevExpress.Utils.ToolTipController toolTipController1;
        private DevExpress.Utils.ToolTipController toolTipController2;
        private crwWizard owner;

	    internal DevExpress.XtraTreeList.TreeList KeyColumns
        {
	        get { return tblCombineColumns; }
	    }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(tsActionColumns));
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            this.ActionColumnsTitlePanel = new System.Windows.Forms.Panel();
            this.ActionColumnsTitleLabel = new DevExpress.XtraEditors.LabelControl();
            this.toolTipController2 = new DevExpress.Utils.ToolTipController(this.components);
            this.ActionColumnsTitleImage = new System.Windows.Forms.PictureBox();
            this.ActionColumnsMainPanel = new DevExpress.XtraEditors.PanelControl();
            this.lblCombinedColumnSelectedCount = new DevExpress.XtraEditors.LabelControl();
            this.CombinedColumnSelectedCountCaption = new DevExpress.XtraEditors.LabelControl();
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
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.cbMergeUniqueValues = new DevExpress.XtraEditors.CheckEdit();
            this.cbMergeNonEmptyValues = new DevExpress.XtraEditors.CheckEdit();
            this.ActionColumnsTitlePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ActionColumnsTitleImage)).BeginInit();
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
            this.SuspendLayout();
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
            this.ActionColumnsTitleLabel.Appearance.ImageAlign = System.Drawing.ContentAlignment.TopRight;
            this.ActionColumnsTitleLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.ActionColumnsTitleLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.ActionColumnsTitleLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.ActionColumnsTitleLabel.Location = new System.Drawing.Point(0, 0);
            this.ActionColumnsTitleLabel.Name = "ActionColumnsTitleLabel";
            this.ActionColumnsTitleLabel.Padding = new System.Windows.Forms.Padding(15, 10, 0, 0);
            this.ActionColumnsTitleLabel.Size = new System.Drawing.Size(338, 41);
            this.ActionColumnsTitleLabel.TabIndex = 1;
            this.ActionColumnsTitleLabel.Text = "Choose columns with the values to merge";
            this.ActionColumnsTitleLabel.ToolTipController = this.toolTipController2;
            this.ActionColumnsTitleLabel.MouseEnter += new System.EventHandler(this.ActionColumnsTitleLabel_MouseEnter);
            this.ActionColumnsTitleLabel.MouseLeave += new System.EventHandler(this.ActionColumnsTitleLabel_MouseLeave);
            this.ActionColumnsTitleLabel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ActionColumnsTitleLabel_MouseMove);
            // 
            // toolTipController2
            // 
            this.toolTipController2.AutoPopDelay = 30000;
            this.toolTipController2.InitialDelay = 50;
            this.toolTipController2.ReshowDelay = 50;
            this.toolTipController2.ToolTipStyle = DevExpress.Utils.ToolTipStyle.Windows7;
            this.toolTipController2.ToolTipType = DevExpress.Utils.ToolTipType.SuperTip;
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
            // ActionColumnsMainPanel
            // 
            this.ActionColumnsMainPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.ActionColumnsMainPanel.Controls.Add(this.lblCombinedColumnSelectedCount);
            this.ActionColumnsMainPanel.Controls.Add(this.CombinedColumnSelectedCountCaption);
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
            this.lblCombinedColumnSelectedCount.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblCombinedColumnSelectedCount.Location = new System.Drawing.Point(393, 279);
            this.lblCombinedColumnSelectedCount.MinimumSize = new System.Drawing.Size(19, 0);
            this.lblCombinedColumnSelectedCount.Name = "lblCombinedColumnSelectedCount";
            this.lblCombinedColumnSelectedCount.Size = new System.Drawing.Size(19, 13);
            this.lblCombinedColumnSelectedCount.TabIndex = 27;
            this.lblCombinedColumnSelectedCount.Text = "0";
            // 
            // CombinedColumnSelectedCountCaption
            // 
            this.CombinedColumnSelectedCountCaption.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.CombinedColumnSelectedCountCaption.Location = new System.Drawing.Point(304, 279);
            this.CombinedColumnSelectedCountCaption.Name = "CombinedColumnSelectedCountCaption";
            this.CombinedColumnSelectedCountCaption.Size = new System.Drawing.Size(86, 13);
            this.CombinedColumnSelectedCountCaption.TabIndex = 26;
            this.CombinedColumnSelectedCountCaption.Text = "Selected columns:";
            // 
            // btnClearAllCombinedColumn
            // 
            this.btnClearAllCombinedColumn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnClearAllCombinedColumn.Location = new System.Drawing.Point(98, 273);
            this.btnClearAllCombinedColumn.Name = "btnClearAllCombinedColumn";
            this.btnClearAllCombinedColumn.Size = new System.Drawing.Size(75, 25);
            this.btnClearAllCombinedColumn.TabIndex = 23;
            this.btnClearAllCombinedColumn.Text = "&Unselect All";
            this.btnClearAllCombinedColumn.Visible = false;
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
            this.btnSelectAllCombinedColumn.Visible = false;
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
            this.CombineColumnsTablePanel.Location = new System.Drawing.Point(13, 45);
            this.CombineColumnsTablePanel.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.CombineColumnsTablePanel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.CombineColumnsTablePanel.Name = "CombineColumnsTablePanel";
            this.CombineColumnsTablePanel.Padding = new System.Windows.Forms.Padding(2);
            this.CombineColumnsTablePanel.Size = new System.Drawing.Size(400, 222);
            this.CombineColumnsTablePanel.TabIndex = 4;
            // 
            // tblCombineColumns
            // 
            this.tblCombineColumns.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(101, 145, 191);
            this.tblCombineColumns.Appearance.FocusedCell.ForeColor = System.Drawing.Color.White;
            this.tblCombineColumns.Appearance.FocusedCell.Options.UseBackColor = true;
            this.tblCombineColumns.Appearance.FocusedCell.Options.UseForeColor = true;
            this.tblCombineColumns.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(101, 145, 191);
            this.tblCombineColumns.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
            this.tblCombineColumns.Appearance.FocusedRow.Options.UseBackColor = true;
            this.tblCombineColumns.Appearance.FocusedRow.Options.UseForeColor = true;
            this.tblCombineColumns.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(101, 145, 191);
            this.tblCombineColumns.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.tblCombineColumns.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(157, 195, 234);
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
            this.tblCombineColumns.OptionsFilter.AllowColumnMRUFilterList = false;
            this.tblCombineColumns.OptionsFilter.AllowFilterEditor = false;
            this.tblCombineColumns.OptionsFilter.AllowMRUFilterList = false;
            this.tblCombineColumns.OptionsMenu.EnableColumnMenu = false;
            this.tblCombineColumns.OptionsMenu.EnableFooterMenu = false;
            this.tblCombineColumns.OptionsMenu.ShowAutoFilterRowItem = false;
            this.tblCombineColumns.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.tblCombineColumns.OptionsView.EnableAppearanceEvenRow = true;
            this.tblCombineColumns.OptionsView.ShowButtons = false;
            this.tblCombineColumns.OptionsView.ShowFilterPanelMode = DevExpress.XtraTreeList.ShowFilterPanelMode.Never;
            this.tblCombineColumns.OptionsView.ShowFocusedFrame = false;
            this.tblCombineColumns.OptionsView.ShowIndentAsRowStyle = true;
            this.tblCombineColumns.OptionsView.ShowIndicator = false;
            this.tblCombineColumns.OptionsView.ShowRoot = false;
            this.tblCombineColumns.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit3,
            this.DelimiterRepositoryItemComboBox,
            this.DisabledRepositoryItemComboBox});
            this.tblCombineColumns.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowAlways;
            this.tblCombineColumns.Size = new System.Drawing.Size(396, 218);
            this.tblCombineColumns.TabIndex = 0;
            this.tblCombineColumns.ToolTipController = this.toolTipController1;
            this.tblCombineColumns.ShownEditor += new System.EventHandler(this.tblCombineColumns_ShownEditor);
            this.tblCombineColumns.CustomDrawColumnHeader += new DevExpress.XtraTreeList.CustomDrawColumnHeaderEventHandler(this.tblKeyColumnsSSR_CustomDrawColumnHeader);
            this.tblCombineColumns.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.tblKeyColumns_CustomDrawNodeCell);
            this.tblCombineColumns.CellValueChanging += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.tblCombineColumns_CellValueChanging);
            this.tblCombineColumns.CellValueChanged += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.tblCombineColumns_CellValueChanged);
            this.tblCombineColumns.FilterNode += new DevExpress.XtraTreeList.FilterNodeEventHandler(this.CombinedColumnsTable_FilterNode);
            this.tblCombineColumns.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tblKeyColumns_MouseClick);
            this.tblCombineColumns.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tblKeyColumnsSSR_MouseUp);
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
            this.colCombineColumnChecked.OptionsFilter.AllowAutoFilter = false;
            this.colCombineColumnChecked.OptionsFilter.AllowFilter = false;
            this.colCombineColumnChecked.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Boolean;
            this.colCombineColumnChecked.Visible = true;
            this.colCombineColumnChecked.VisibleIndex = 0;
            this.colCombineColumnChecked.Width = 20;
            // 
            // repositoryItemCheckEdit3
            // 
            this.repositoryItemCheckEdit3.AutoHeight = false;
            this.repositoryItemCheckEdit3.Name = "repositoryItemCheckEdit3";
            this.repositoryItemCheckEdit3.EditValueChanged += new System.EventHandler(this.repositoryItemCheckEdit3_EditValueChanged);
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
            this.colCombineColumnColumnName.OptionsFilter.AllowAutoFilter = false;
            this.colCombineColumnColumnName.OptionsFilter.AllowFilter = false;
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
            this.colCombineColumnDelimiter.OptionsFilter.AllowAutoFilter = false;
            this.colCombineColumnDelimiter.OptionsFilter.AllowFilter = false;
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
            // toolTipController1
            // 
            this.toolTipController1.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController1_GetActiveObjectInfo);
            // 
            // cbMergeUniqueValues
            // 
            this.cbMergeUniqueValues.Location = new System.Drawing.Point(13, 15);
            this.cbMergeUniqueValues.Name = "cbMergeUniqueValues";
            this.cbMergeUniqueValues.Properties.AutoWidth = true;
            this.cbMergeUniqueValues.Properties.Caption = "Delete duplicate values";
            this.cbMergeUniqueValues.Size = new System.Drawing.Size(131, 18);
            this.cbMergeUniqueValues.TabIndex = 2;
            this.cbMergeUniqueValues.CheckedChanged += new System.EventHandler(this.cbMergeUniqueValues_CheckedChanged);
            // 
            // cbMergeNonEmptyValues
            // 
            this.cbMergeNonEmptyValues.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbMergeNonEmptyValues.Location = new System.Drawing.Point(318, 15);
            this.cbMergeNonEmptyValues.Name = "cbMergeNonEmptyValues";
            this.cbMergeNonEmptyValues.Properties.AutoWidth = true;
            this.cbMergeNonEmptyValues.Properties.Caption = "Skip empty cells";
            this.cbMergeNonEmptyValues.Size = new System.Drawing.Size(95, 18);
            this.cbMergeNonEmptyValues.TabIndex = 3;
            this.cbMergeNonEmptyValues.CheckedChanged += new System.EventHandler(this.cbMergeNonEmptyValues_CheckedChanged);
            // 
            // tsActionColumns
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ActionColumnsMainPanel);
            this.Controls.Add(this.ActionColumnsTitlePanel);
            this.Name = "tsActionColumns";
            this.Size = new System.Drawing.Size(427, 367);
            this.ActionColumnsTitlePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ActionColumnsTitleImage)).EndInit();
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
            this.ResumeLayout(false);
        }

        public tsActionColumns(object wizard)
        {
            InitializeComponent();
            if (wizard is crwWizard)
            {
                owner = (crwWizard)wizard;
            }
            SuspendLayout();
            Dock = DockStyle.Fill;
            Icon titleIcon = owner.GetResource("$this.Icon") as Icon;
            if (titleIcon != null)
            {
                ActionColumnsTitleImage.Image = titleIcon.ToBitmap();
            }
            Initialize();
            ApplyDefaultSkinStyle();
            ResumeLayout();
        }

        internal void Initialize()
        {
            SuperToolTip toolTipSupport = new SuperToolTip();
            ToolTipItem toolTipInfo = new ToolTipItem();
            if (ObroVik.AddIns.Common.Windows.WinAPI.GetSystemDpi >= 144)
            {
                ActionColumnsTitleLabel.Appearance.Image = TooltipRes.Tooltip_Info_16x23;
            }
            else if (ObroVik.AddIns.Common.Windows.WinAPI.GetSystemDpi >= 120)
            {
                ActionColumnsTitleLabel.Appearance.Image = TooltipRes.Tooltip_Info_16x20;
            }
            else
            {
                ActionColumnsTitleLabel.Appearance.Image = TooltipRes.Tooltip_Info_16x16;
            }


            toolTipInfo.Appearance.Image = TooltipRes.Combine_Rows;
            toolTipInfo.Appearance.Options.UseImage = true;
            toolTipInfo.Image = TooltipRes.Combine_Rows;
            toolTipSupport.Items.Add(toolTipInfo);
            ActionColumnsTitleLabel.SuperTip = toolTipSupport;

            FillDelimiterTypeComboBox(DelimiterRepositoryItemComboBox.Items, Consts.ValueDelimiters);
        }

        internal void ApplyDefaultSkinStyle()
        {
            if (DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName == "Ixnenex_MetroXL")
            {
                ApplyMetroSkinStyle();
            }
        }

        private void ApplyMetroSkinStyle()
        {
            ObroVik.AddIns.Common.XL.adxSkinXL.MetroSkin.ApplyWizardPageAppearance(this, 10, Width - 20);
            ObroVik.AddIns.Common.XL.adxSkinXL.MetroSkin.ApplyTreelistAppearance(KeyColumns);
            BackColor = ActionColumnsMainPanel.BackColor;
            CombineColumnsTablePanel.Padding = new System.Windows.Forms.Padding(0);
        }

        internal void OnSelectedChange() {
            cbMergeUniqueValues.Checked = owner.Options.MergeUniqueValues;
            cbMergeNonEmptyValues.Checked = owner.Options.MergeNonEmptyValues;

            CombinedColumnsTable_HideKeyColumns();
            if (this.KeyColumns.FocusedNode == null && this.KeyColumns.Nodes.Count > 0) {
                this.KeyColumns.MakeNodeVisible(this.KeyColumns.Nodes.FirstNode);
                this.KeyColumns.Nodes.FirstNode.Selected = true;
                this.KeyColumns.FocusedNode = this.KeyColumns.Nodes.FirstNode;
            }
            this.KeyColumns.Select();
        }

        internal void OnSelectedChanging() {
            CombinedColumnsTable_Validate();
        }

        void repositoryItemCheckEdit3_EditValueChanged(object sender, EventArgs e) {
            tblCombineColumns.PostEditor();
        }

        private void toolTipController1_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e) {
            if (e.SelectedControl is DevExpress.XtraTreeList.TreeList) {
                DevExpress.XtraTreeList.TreeList tl = (DevExpress.XtraTreeList.TreeList)e.SelectedControl;
                var hi = tl.CalcHitInfo(e.ControlMousePosition);

                if (hi.HitInfoType == DevExpress.XtraTreeList.HitInfoType.Column && hi.Column == colCombineColumnChecked) {
                    var clickedColumn = hi.Column;
                    var curInfo = new DevExpress.XtraTreeList.ViewInfo.TreeListCellToolTipInfo(hi.Node, hi.Column, null);
                    string selectAllTooltip = "Tick this checkbox to select all columns.";
                    bool isAllChecked = IsAllChecked(clickedColumn.TreeList.Nodes, clickedColumn);
                    string curInfoTooltip = isAllChecked ? "Clear this checkbox to unselect all columns." : selectAllTooltip;
                    e.Info = new ToolTipControlInfo(curInfo, curInfoTooltip);
                }
            }
        }

        static bool IsAllChecked(TreeListNodes nodes, TreeListColumn columnWithCheckbox) {
            foreach (TreeListNode curNode in nodes) {
                if (curNode.Visible && !(bool)curNode.GetValue(columnWithCheckbox))
                    return false;
            }
            return true;
        }

        void tblKeyColumnsSSR_CustomDrawColumnHeader(object sender, CustomDrawColumnHeaderEventArgs e) {
            //Custom DrawColumnHeader for IsChecked
            if (e.Column == colCombineColumnChecked) {
                var curCheckboxColumn = e.Column;
                Point headerCheckEditLocationOffset = owner.headerCheckEditLocationOffset;
                Rectangle checkBoxBounds = new Rectangle(e.Bounds.Left + 3 + headerCheckEditLocationOffset.X, e.Bounds.Top + 3 + headerCheckEditLocationOffset.Y, 12, 12);
                var columnInfo = (DevExpress.XtraTreeList.ViewInfo.ColumnInfo)e.ObjectArgs;
                if (columnInfo.CaptionRect.Left < 15) {
                    columnInfo.CaptionRect = new Rectangle(new Point(columnInfo.CaptionRect.Left + 15, columnInfo.CaptionRect.Top), columnInfo.CaptionRect.Size);
                }
                e.Painter.DrawObject(columnInfo);
                DrawHeaderCheckBox(e.Graphics, owner.headerCheckBox, checkBoxBounds, IsAllChecked(curCheckboxColumn.TreeList.Nodes, curCheckboxColumn));
                e.Handled = true;
            }
        }

        protected static void DrawHeaderCheckBox(Graphics g, RepositoryItemCheckEdit edit, Rectangle r, bool Checked) {
            var ViewInfo = edit.CreateViewInfo() as DevExpress.XtraEditors.ViewInfo.CheckEditViewInfo;
            var Painter = edit.CreatePainter() as DevExpress.XtraEditors.Drawing.CheckEditPainter;
            ViewInfo.EditValue = Checked;
            ViewInfo.Bounds = r;
            ViewInfo.CalcViewInfo(g);
            DevExpress.XtraEditors.Drawing.ControlGraphicsInfoArgs info = new DevExpress.XtraEditors.Drawing.ControlGraphicsInfoArgs(ViewInfo, new DevExpress.Utils.Drawing.GraphicsCache(g), r);
            Painter.Draw(info);
            info.Cache.Dispose();
        }

        void tblKeyColumnsSSR_MouseUp(object sender, MouseEventArgs e) {
            TreeList tl = sender as TreeList;
            Point pt = new Point(e.X, e.Y);
            var hi = tl.CalcHitInfo(pt);
            if (hi.HitInfoType == DevExpress.XtraTreeList.HitInfoType.Column && hi.Column == colCombineColumnChecked) {
                var clickedColumn = hi.Column;
                var curColumnInfo = tl.ViewInfo.ColumnsInfo[hi.Column];
                Point headerCheckEditLocationOffset = owner.headerCheckEditLocationOffset;
                Rectangle checkBoxBounds = new Rectangle(curColumnInfo.Bounds.Left + 3 + headerCheckEditLocationOffset.X, curColumnInfo.Bounds.Top + 3 + headerCheckEditLocationOffset.Y, 12, 12);
                if (checkBoxBounds.Contains(pt)) {
                    EmbeddedCheckBoxChecked(clickedColumn);
                }
            }
        }
        void EmbeddedCheckBoxChecked(TreeListColumn columnWithCheckbox) {
            if (columnWithCheckbox == colCombineColumnChecked) {
                CombinedColumnsTable_SetAllColumnsChecked(!IsAllChecked(columnWithCheckbox.TreeList.Nodes, columnWithCheckbox));
            }
        }
        private int CombinedColumnsTable_GetCheckedCount() {
            int result = 0;
            foreach (TreeListNode node in tblCombineColumns.Nodes) {
                if (node.Visible && (bool)node.GetValue(colCombineColumnChecked))
                    result++;
            }
            return result;
        }
        private void CombinedColumnsTable_RefreshItemsCountLabels() {
            this.lblCombinedColumnSelectedCount.Text = CombinedColumnsTable_GetCheckedCount().ToString();
        }
        private void CombinedColumnsTable_SetAllColumnsChecked(bool AChecked) {
            if (AChecked)
            {
                tblCombineColumns_lastUsedDelimiter = tblCombineColumns_lastUsedDelimiter ??
                                                  tblCombineColumns_DefaultDelimiter;
            }
            tblCombineColumns.BeginUnboundLoad();
            foreach (TreeListNode node in tblCombineColumns.Nodes) {
                if (node.Visible) {
                    CombinedColumnsTable_SetChecked(node, AChecked);
                }
            }
            tblCombineColumns.EndUnboundLoad();
            CombinedColumnsTable_RefreshItemsCountLabels();
        }
        private void CombinedColumnsTable_SetChecked(TreeListNode node, bool AChecked) {
            node.SetValue(colCombineColumnChecked, AChecked);
            if (AChecked)
            {
                if (node.GetValue(colCombineColumnDelimiter) == null)
                {
                    node.SetValue(colCombineColumnDelimiter, owner.Options.LastDelimiter);

                }
            }
            else
            {
                node.TreeList.HideEditor();
                node.SetValue(colCombineColumnDelimiter, null);
            }
        }
        private void CombinedColumnsTable_FilterNode(object sender, FilterNodeEventArgs e) {
            e.Node.Visible = !((e.Node[colCombineColumnColumnName] as xlColumnListItem).IsKeyColumn);
            e.Handled = true;
        }
        private void CombinedColumnsTable_HideKeyColumns()
        {
            tblCombineColumns.OptionsBehavior.EnableFiltering = true;
            tblCombineColumns.FilterNodes();
            foreach (TreeListNode node in tblCombineColumns.Nodes)
            {
                if (!node.Visible)
                    CombinedColumnsTable_SetChecked(node, false);
            }
            CombinedColumnsTable_RefreshItemsCountLabels();
        }
        internal void CombinedColumnsTablePopulate(bool AOnlyRefreshText)
        {
            ActionProcess ap = owner.ActionProcess;
            tblCombineColumns.BeginUnboundLoad();
            try
            {
                if (!AOnlyRefreshText || tblCombineColumns.Nodes.Count <= 0)
                {
                    tblCombineColumns.Nodes.Clear();
                    foreach (xlColumnListItem item in ap.SourceSSR.RangeColumns)
                    {
                        tblCombineColumns.AppendNode(new object[] { false, item, null }, null, item);
                    }
                }
            }
            finally
            {
                tblCombineColumns.EndUnboundLoad();
            }
            if (AOnlyRefreshText)
            {
                tblCombineColumns.Refresh();
            }
        }
        private void CombinedColumnsTable_Validate() {
            ActionProcess ap = owner.ActionProcess;
            int checkedCount = 0;
            object delimiterValue;
            foreach (TreeListNode node in tblCombineColumns.Nodes) {
                if (node.Visible && (bool)node[colCombineColumnChecked]) {
                    checkedCount++;
                    delimiterValue = node.GetValue(colCombineColumnDelimiter);
                    if (delimiterValue == null || (delimiterValue is string && String.IsNullOrEmpty((string)delimiterValue)))
                    {
                        node.Selected = true;
                        node.TreeList.FocusedNode = node;
                        node.TreeList.MakeNodeVisible(node);
                        throw new EAdxExcelAddinWarning("Please enter a value in the \"Delimiter\" column.");
                    }
                }
            }
            if (checkedCount < 1) {
                throw new EAdxExcelAddinWarning("You must select at least one column from the Table.");
            }
            ap.SourceSSR.CombinedColumns.Clear();
            string sDelimiter;
            object cellValue;
            foreach (TreeListNode node in tblCombineColumns.Nodes)
            {
                if (node.Visible && (bool)node[colCombineColumnChecked])
                {
                    cellValue = node.GetValue(colCombineColumnDelimiter);
                    sDelimiter = cellValue is ValueDelimiter
                        ? ((ValueDelimiter)cellValue).Delimiter
                        : (cellValue as string);
                    ap.SourceSSR.CombinedColumns.Add(new CombinedColumnsItem(node[colCombineColumnColumnName] as xlColumnListItem, sDelimiter));
                }
            }
        }

        private void FillDelimiterTypeComboBox(DevExpress.XtraEditors.Controls.ComboBoxItemCollection delimiterComboboxItems, IEnumerable<ValueDelimiter> values)
        {
            delimiterComboboxItems.BeginUpdate();
            try
            {
                delimiterComboboxItems.Clear();
                foreach (ValueDelimiter delimiter in values)
                {
                    delimiterComboboxItems.Add(delimiter);
                }
            }
            finally
            {
                delimiterComboboxItems.EndUpdate();
            }
        }
        private void ActionColumnsTitleLabel_MouseLeave(object sender, EventArgs e)
        {
            ActionColumnsTitleLabel.ShowToolTips = false;
        }

        private void ActionColumnsTitleLabel_MouseEnter(object sender, EventArgs e)
        {
            ActionColumnsTitleLabel.ShowToolTips = false;
        }

        private void ActionColumnsTitleLabel_MouseMove(object sender, MouseEventArgs e)
        {
            LabelControlViewInfo vi = (LabelControlViewInfo)ActionColumnsTitleLabel.GetViewInfo();

            ActionColumnsTitleLabel.ShowToolTips = vi.ImageBounds.Contains(e.Location);
        }

        private void cbMergeNonEmptyValues_CheckedChanged(object sender, EventArgs e)
        {
            owner.Options.MergeNonEmptyValues = (sender as DevExpress.XtraEditors.CheckEdit).Checked;
        }

        private void cbMergeUniqueValues_CheckedChanged(object sender, EventArgs e)
        {
            owner.Options.MergeUniqueValues = (sender as DevExpress.XtraEditors.CheckEdit).Checked;
        }

        private void btnSelectAllCombinedColumn_Click(object sender, EventArgs e)
        {
            if (sender == btnSelectAllCombinedColumn)
            {
                CombinedColumnsTable_SetAllColumnsChecked(true);
            }
            else if (sender == btnClearAllCombinedColumn)
            {
                CombinedColumnsTable_SetAllColumnsChecked(false);
            }
        }

        private void tblCombineColumns_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            if (e.Node == null)
            {
                return;
            }
            if (e.Column == colCombineColumnChecked)
            {
                bool newValue = !(bool)e.Node.GetValue(colCombineColumnChecked);
                CombinedColumnsTable_SetChecked(e.Node, newValue);
                CombinedColumnsTable_RefreshItemsCountLabels();
                if (newValue)
                {
                    ShowColumnComboboxPopup(colCombineColumnDelimiter);
                }
            }
        }

        void tblCombineColumns_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            if ((bool)e.Node.GetValue(colCombineColumnChecked) && e.Node.GetValue(colCombineColumnDelimiter) == null)
                e.Node.SetValue(colCombineColumnDelimiter, owner.Options.LastDelimiter);
        }

        static void ShowColumnComboboxPopup(TreeListColumn treeListColumn)
        {
            TreeList focusedTreeList = treeListColumn.TreeList;
            focusedTreeList.FocusedColumn = treeListColumn;
            focusedTreeList.ShowEditor();

            ComboBoxEdit comboboxEditor = focusedTreeList.ActiveEditor as ComboBoxEdit;
            if (comboboxEditor != null)
            {
                comboboxEditor.ShowPopup();
            }
        }

        private static void DrawSelectedComboboxItem(ListBoxDrawItemEventArgs e, TreeList treeList)
        {
            if ((e.State & DrawItemState.Selected) == 0)
                return;
            using (var brush = new SolidBrush(treeList.Appearance.FocusedCell.BackColor))
                e.Cache.FillRectangle(brush, e.Bounds);
            Rectangle textBounds = new Rectangle(2, e.Bounds.Top, e.Bounds.Width - 4, e.Bounds.Height);
            e.Cache.DrawString(e.Item.ToString(), e.Appearance.Font, e.Cache.GetSolidBrush(treeList.Appearance.FocusedCell.ForeColor), textBounds, e.Appearance.GetStringFormat());
            e.Handled = true;
        }

        private void tblKeyColumns_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            TreeList tl = sender as TreeList;
            if (tl.FocusedNode != e.Node || !tl.Focused) return;
            Graphics g = e.Graphics;
            Rectangle r = e.Bounds;
            tl.Painter.DefaultPaintHelper.DrawNodeCell(e);
            HatchBrush hb = new HatchBrush(HatchStyle.Percent50, e.Appearance.BackColor, e.Appearance.ForeColor);

            if (e.Column.VisibleIndex == 0 && !tl.OptionsView.ShowCheckBoxes)
                g.FillRectangle(hb, new Rectangle(r.X, r.Y, 1, r.Height));
            if (e.Column.VisibleIndex == tl.Columns.Count - 1)
                g.FillRectangle(hb, new Rectangle(r.Right - 1, r.Y, 1, r.Height));
            g.FillRectangle(hb, new Rectangle(r.X, r.Y, r.Width + 1, 1));
            g.FillRectangle(hb, new Rectangle(r.X, r.Bottom - 1, r.Width + 1, 1));
            hb.Dispose();
            e.Handled = true;
        }

        private void tblKeyColumns_MouseClick(object sender, MouseEventArgs e) {
        }

        #region TreeList Delimiter ComboBoxEdit drawing code

        void tblCombineColumns_ShownEditor(object sender, EventArgs e)
        {
            var treeList = sender as TreeList;
            var comboboxEditor = treeList.ActiveEditor;
            if (treeList.FocusedColumn == colCombineColumnDelimiter && comboboxEditor != null && comboboxEditor.EditorContainsFocus)
            {
                comboboxEditor.BackColor = System.Drawing.SystemColors.Window;
                comboboxEditor.ForeColor = System.Drawing.SystemColors.WindowText;
            }
        }

        private void DelimiterRepositoryItemComboBox_DrawItem(object sender, ListBoxDrawItemEventArgs e)
        {
            if ((e.State & DrawItemState.Selected) == 0) return;
            DrawSelectedComboboxItem(e, tblCombineColumns);
        }

        private object tblCombineColumns_lastUsedDelimiter;
        private object tblCombineColumns_DefaultDelimiter { get { return Consts.ValueDelimiters[0]; } }

        private void DelimiterRepositoryItemComboBox_CloseUp(object sender, DevExpress.XtraEditors.Controls.CloseUpEventArgs e)
        {
            e.AcceptValue = !(e.CloseMode == PopupCloseMode.Cancel);
            if (e.AcceptValue && tblCombineColumns.FocusedColumn == colCombineColumnDelimiter)
            {
                var treeListNode = tblCombineColumns.FocusedNode;
                treeListNode.SetValue(tblCombineColumns.FocusedColumn, e.Value);
                tblCombineColumns_lastUsedDelimiter = treeListNode.GetValue(tblCombineColumns.FocusedColumn);

                
                object tempTextDelimiter = treeListNode.GetValue(tblCombineColumns.FocusedColumn);
                if (tempTextDelimiter != null)
                {
                    ValueDelimiter lastDelimiter = null;

                    foreach (ValueDelimiter delimiter in Consts.ValueDelimiters)
                    {
                        if (tempTextDelimiter.ToString().Contains(delimiter.Text))
                        {
                            if (delimiter.Text == tempTextDelimiter.ToString())
                            {
                                lastDelimiter = delimiter;
                                break;
                            }
                            else
                            {
                                lastDelimiter = ParserDelimiters(tempTextDelimiter.ToString());
                                break;
                            }
                        }
                    }
                    if (lastDelimiter != null)
                    {
                        owner.Options.LastDelimiter = lastDelimiter;
                    }
                    else
                    {
                        owner.Options.LastDelimiter = new ValueDelimiter(tempTextDelimiter.ToString(), tempTextDelimiter.ToString(), 0);
                    }

                    owner.Options.Save();
                }
                if (e.Value != null && !(bool)treeListNode.GetValue(colCombineColumnChecked))
                {
                    CombinedColumnsTable_SetChecked(treeListNode, true);
                    CombinedColumnsTable_RefreshItemsCountLabels();
                }
            }
        }

        private ValueDelimiter ParserDelimiters(string delimiter)
        {
            ValueDelimiter lastDelimiter = null;
            string delText = string.Empty;
            string delName = string.Empty;
            string sChar = string.Empty;

            for (int i = 0; i < delimiter.Length; i++)
            {
                if ((i == delimiter.IndexOf("[Semicolon]", i)) || (i == delimiter.IndexOf(";",i)))
                {
                    if (i == delimiter.IndexOf("[Semicolon]", i))
                    {
                        i = i + "[Semicolon]".Length - 1;
                    }
                    delText = delText + ";";
                    delName = delName + "[Semicolon]";
                    continue;
                }

                if ((i == delimiter.IndexOf("[Comma]", i)) || (i == delimiter.IndexOf(",", i)))
                {
                    if (i == delimiter.IndexOf("[Comma]", i))
                    {
                        i = i + "[Comma]".Length - 1;
                    }
                    delText = delText + ",";
                    delName = delName + "[Comma]";
                    continue;
                }

                if ((i == delimiter.IndexOf("[Space]", i)) || (i == delimiter.IndexOf(" ", i)))
                {
                    if (i == delimiter.IndexOf("[Space]", i))
                    {
                        i = i + "[Space]".Length - 1;
                    }
                    delText = delText + " ";
                    delName = delName + "[Space]";
                    continue;
                }

                if (i == delimiter.IndexOf("[Line break]", i))
                {
                    i = i + "[Line break]".Length - 1;
                    delText = delText + "\n";
                    delName = delName + "[Line break]";
                    continue;
                }

                sChar = delimiter.Substring(i, 1);
                delText = delText + sChar;
                delName = delName + sChar;
            }

            if (!string.IsNullOrEmpty(delText) && !string.IsNullOrEmpty(delName))
            {
                lastDelimiter = new ValueDelimiter(delText, delName, 0);
            }
            return lastDelimiter;
        }
        #endregion
    }
}
