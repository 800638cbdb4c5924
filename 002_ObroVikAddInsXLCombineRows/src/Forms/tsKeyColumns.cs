/*
 * Lets the user tick which columns of the wizard's source range serve as key columns for combining
 * rows, using a three-column tree list with a check box, the column name and the first row's text.
 * KeyColumnsPopulate builds one node per source range column and stores that column's item in the
 * node's tag. OnSelectedChange syncs the page with the wizard's options and source range.
 * OnSelectedChanging validates the ticks and copies them into the source range's key column list,
 * throwing a warning exception when a rule is broken. Every change of check state goes through
 * KeyColumnsTable_SetChecked and is followed by a refresh of the selected-count label.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;

using ObroVik.AddIns.Common;
using ObroVik.AddIns.Common.Windows;
using ObroVik.AddIns.Common.XL;
using ObroVik.AddIns.Common.XL.adxSkinXL;
using ObroVik.AddIns.Common.XL.ResultsInfo;
using ObroVik.AddIns.XLCombineRows.Classes;
using ObroVik.AddIns.XLCombineRows.Actions;


namespace ObroVik.AddIns.XLCombineRows.Forms
{
    public class tsKeyColumns : XtraUserControl
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.PanelControl KeyColumnsMainPanel;
        private System.Windows.Forms.Panel KeyColumnsTitlePanel;
        private DevExpress.XtraEditors.LabelControl KeyColumnsTitleLabel;
        private System.Windows.Forms.PictureBox KeyColumnsTitleImage;
        private DevExpress.XtraEditors.SimpleButton btnUnselectAllKeyColumns;
        private DevExpress.XtraEditors.SimpleButton btnSelectAllKeyColumns;
        private DevExpress.XtraEditors.LabelControl lblSelectedKeyColumnsCount;
        private DevExpress.XtraEditors.LabelControl SelectedKeyColumnsCountCaption;
        private DevExpress.XtraEditors.CheckEdit cbIgnoreEmptyValuesSSR;
        private DevExpress.XtraEditors.CheckEdit cbDataRangeHasHeader;
        private DevExpress.XtraEditors.PanelControl KeyColumnsSSRTablePanel;
        private DevExpress.Utils.ToolTipController toolTipController1;
        private DevExpress.Utils.ToolTipController toolTipController2;
        private DevExpress.XtraTreeList.TreeList tblKeyColumns;
        /// <summary>
        /// Unbound Boolean column holding each node's check state; counting, the header check box
        /// and validation all read this cell rather than the column items.
        /// </summary>
        private DevExpress.XtraTreeList.Columns.TreeListColumn CheckboxColumnSSR;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn NamesColumnSSR;
        private DevExpress.XtraTreeList.Columns.TreeListColumn FirstRangeRowContentSSR;
        /// <summary>
        /// Wizard hosting this page; it supplies the ActionProcess, the Options and the header
        /// check box settings used by the handlers below.
        /// </summary>
        private crwWizard owner;

        #region Form Designer generated code
        
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }
		
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(tsKeyColumns));
            this.KeyColumnsMainPanel = new DevExpress.XtraEditors.PanelControl();
            this.KeyColumnsSSRTablePanel = new DevExpress.XtraEditors.PanelControl();
            this.tblKeyColumns = new DevExpress.XtraTreeList.TreeList();
            this.CheckboxColumnSSR = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.NamesColumnSSR = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.FirstRangeRowContentSSR = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.cbIgnoreEmptyValuesSSR = new DevExpress.XtraEditors.CheckEdit();
            this.cbDataRangeHasHeader = new DevExpress.XtraEditors.CheckEdit();
            this.lblSelectedKeyColumnsCount = new DevExpress.XtraEditors.LabelControl();
            this.SelectedKeyColumnsCountCaption = new DevExpress.XtraEditors.LabelControl();
            this.btnUnselectAllKeyColumns = new DevExpress.XtraEditors.SimpleButton();
            this.btnSelectAllKeyColumns = new DevExpress.XtraEditors.SimpleButton();
            this.KeyColumnsTitlePanel = new System.Windows.Forms.Panel();
            this.KeyColumnsTitleLabel = new DevExpress.XtraEditors.LabelControl();
            this.toolTipController2 = new DevExpress.Utils.ToolTipController(this.components);
            this.KeyColumnsTitleImage = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.KeyColumnsMainPanel)).BeginInit();
            this.KeyColumnsMainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.KeyColumnsSSRTablePanel)).BeginInit();
            this.KeyColumnsSSRTablePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tblKeyColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbIgnoreEmptyValuesSSR.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbDataRangeHasHeader.Properties)).BeginInit();
            this.KeyColumnsTitlePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.KeyColumnsTitleImage)).BeginInit();
            this.SuspendLayout();
            // 
            // KeyColumnsMainPanel
            // 
            this.KeyColumnsMainPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.KeyColumnsMainPanel.Controls.Add(this.KeyColumnsSSRTablePanel);
            this.KeyColumnsMainPanel.Controls.Add(this.cbIgnoreEmptyValuesSSR);
            this.KeyColumnsMainPanel.Controls.Add(this.cbDataRangeHasHeader);
            this.KeyColumnsMainPanel.Controls.Add(this.lblSelectedKeyColumnsCount);
            this.KeyColumnsMainPanel.Controls.Add(this.SelectedKeyColumnsCountCaption);
            this.KeyColumnsMainPanel.Controls.Add(this.btnUnselectAllKeyColumns);
            this.KeyColumnsMainPanel.Controls.Add(this.btnSelectAllKeyColumns);
            this.KeyColumnsMainPanel.Dock = DockStyle.Fill;
            this.KeyColumnsMainPanel.Location = new System.Drawing.Point(0, 60);
            this.KeyColumnsMainPanel.Name = "KeyColumnsMainPanel";
            this.KeyColumnsMainPanel.Size = new System.Drawing.Size(427, 307);
            this.KeyColumnsMainPanel.TabIndex = 20;
            // 
            // KeyColumnsSSRTablePanel
            // 
            this.KeyColumnsSSRTablePanel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) 
							| AnchorStyles.Left) 
							| AnchorStyles.Right));
            this.KeyColumnsSSRTablePanel.Appearance.BackColor = System.Drawing.Color.White;
            this.KeyColumnsSSRTablePanel.Appearance.Options.UseBackColor = true;
            this.KeyColumnsSSRTablePanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.KeyColumnsSSRTablePanel.Controls.Add(this.tblKeyColumns);
            this.KeyColumnsSSRTablePanel.Location = new System.Drawing.Point(13, 45);
            this.KeyColumnsSSRTablePanel.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.KeyColumnsSSRTablePanel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.KeyColumnsSSRTablePanel.Name = "KeyColumnsSSRTablePanel";
            this.KeyColumnsSSRTablePanel.Padding = new System.Windows.Forms.Padding(2);
            this.KeyColumnsSSRTablePanel.Size = new System.Drawing.Size(400, 222);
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
            this.tblKeyColumns.Dock = DockStyle.Fill;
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
            this.tblKeyColumns.Size = new System.Drawing.Size(396, 218);
            this.tblKeyColumns.TabIndex = 0;
            this.tblKeyColumns.ToolTipController = this.toolTipController1;
            this.tblKeyColumns.CustomDrawColumnHeader += new DevExpress.XtraTreeList.CustomDrawColumnHeaderEventHandler(this.tblKeyColumnsSSR_CustomDrawColumnHeader);
            this.tblKeyColumns.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.tblKeyColumns_CustomDrawNodeCell);
            this.tblKeyColumns.CellValueChanging += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.tblKeyColumns_CellValueChanging);
            this.tblKeyColumns.MouseClick += new MouseEventHandler(this.tblKeyColumns_MouseClick);
            this.tblKeyColumns.MouseUp += new MouseEventHandler(this.tblKeyColumnsSSR_MouseUp);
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
            this.repositoryItemCheckEdit1.AppearanceFocused.BackColor = SystemColors.Highlight;
            this.repositoryItemCheckEdit1.AppearanceFocused.ForeColor = SystemColors.HighlightText;
            this.repositoryItemCheckEdit1.AppearanceFocused.Options.UseBackColor = true;
            this.repositoryItemCheckEdit1.AppearanceFocused.Options.UseForeColor = true;
            this.repositoryItemCheckEdit1.AutoHeight = false;
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            this.repositoryItemCheckEdit1.EditValueChanged += new System.EventHandler(this.repositoryItemCheckEdit1_EditValueChanged);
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
            // toolTipController1
            // 
            this.toolTipController1.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController1_GetActiveObjectInfo);
            // 
            // cbIgnoreEmptyValuesSSR
            // 
            this.cbIgnoreEmptyValuesSSR.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.cbIgnoreEmptyValuesSSR.Location = new System.Drawing.Point(318, 15);
            this.cbIgnoreEmptyValuesSSR.Name = "cbIgnoreEmptyValuesSSR";
            this.cbIgnoreEmptyValuesSSR.Properties.AutoWidth = true;
            this.cbIgnoreEmptyValuesSSR.Properties.Caption = "Skip empty cells";
            this.cbIgnoreEmptyValuesSSR.Size = new System.Drawing.Size(95, 18);
            this.cbIgnoreEmptyValuesSSR.TabIndex = 2;
            this.cbIgnoreEmptyValuesSSR.CheckedChanged += new System.EventHandler(this.IgnoreEmptyValues_CheckedChanged);
            // 
            // cbDataRangeHasHeader
            // 
            this.cbDataRangeHasHeader.Location = new System.Drawing.Point(13, 15);
            this.cbDataRangeHasHeader.Name = "cbDataRangeHasHeader";
            this.cbDataRangeHasHeader.Properties.AutoWidth = true;
            this.cbDataRangeHasHeader.Properties.Caption = "&My table has headers";
            this.cbDataRangeHasHeader.Size = new System.Drawing.Size(123, 18);
            this.cbDataRangeHasHeader.TabIndex = 1;
            this.cbDataRangeHasHeader.CheckedChanged += new System.EventHandler(this.cbRangeHasHeader_CheckedChanged);
            // 
            // lblSelectedKeyColumnsCount
            // 
            this.lblSelectedKeyColumnsCount.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.lblSelectedKeyColumnsCount.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblSelectedKeyColumnsCount.Location = new System.Drawing.Point(393, 279);
            this.lblSelectedKeyColumnsCount.MinimumSize = new System.Drawing.Size(19, 0);
            this.lblSelectedKeyColumnsCount.Name = "lblSelectedKeyColumnsCount";
            this.lblSelectedKeyColumnsCount.Size = new System.Drawing.Size(19, 13);
            this.lblSelectedKeyColumnsCount.TabIndex = 19;
            this.lblSelectedKeyColumnsCount.Text = "0";
            // 
            // SelectedKeyColumnsCountCaption
            // 
            this.SelectedKeyColumnsCountCaption.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.SelectedKeyColumnsCountCaption.Location = new System.Drawing.Point(304, 279);
            this.SelectedKeyColumnsCountCaption.Name = "SelectedKeyColumnsCountCaption";
            this.SelectedKeyColumnsCountCaption.Size = new System.Drawing.Size(86, 13);
            this.SelectedKeyColumnsCountCaption.TabIndex = 18;
            this.SelectedKeyColumnsCountCaption.Text = "Selected columns:";
            // 
            // btnUnselectAllKeyColumns
            // 
            this.btnUnselectAllKeyColumns.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.btnUnselectAllKeyColumns.Location = new System.Drawing.Point(98, 273);
            this.btnUnselectAllKeyColumns.Name = "btnUnselectAllKeyColumns";
            this.btnUnselectAllKeyColumns.Size = new System.Drawing.Size(75, 25);
            this.btnUnselectAllKeyColumns.TabIndex = 5;
            this.btnUnselectAllKeyColumns.Text = "&Unselect All";
            this.btnUnselectAllKeyColumns.Visible = false;
            this.btnUnselectAllKeyColumns.Click += new System.EventHandler(this.btnSelectAllKeyColumns_Click);
            // 
            // btnSelectAllKeyColumns
            // 
            this.btnSelectAllKeyColumns.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.btnSelectAllKeyColumns.Location = new System.Drawing.Point(13, 273);
            this.btnSelectAllKeyColumns.Name = "btnSelectAllKeyColumns";
            this.btnSelectAllKeyColumns.Size = new System.Drawing.Size(75, 25);
            this.btnSelectAllKeyColumns.TabIndex = 4;
            this.btnSelectAllKeyColumns.Text = "Select &All";
            this.btnSelectAllKeyColumns.Visible = false;
            this.btnSelectAllKeyColumns.Click += new System.EventHandler(this.btnSelectAllKeyColumns_Click);
            // 
            // KeyColumnsTitlePanel
            // 
            this.KeyColumnsTitlePanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("KeyColumnsTitlePanel.BackgroundImage")));
            this.KeyColumnsTitlePanel.BackgroundImageLayout = ImageLayout.Stretch;
            this.KeyColumnsTitlePanel.Controls.Add(this.KeyColumnsTitleLabel);
            this.KeyColumnsTitlePanel.Controls.Add(this.KeyColumnsTitleImage);
            this.KeyColumnsTitlePanel.Dock = DockStyle.Top;
            this.KeyColumnsTitlePanel.Location = new System.Drawing.Point(0, 0);
            this.KeyColumnsTitlePanel.Name = "KeyColumnsTitlePanel";
            this.KeyColumnsTitlePanel.Size = new System.Drawing.Size(427, 60);
            this.KeyColumnsTitlePanel.TabIndex = 21;
            // 
            // KeyColumnsTitleLabel
            // 
            this.KeyColumnsTitleLabel.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
            this.KeyColumnsTitleLabel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.KeyColumnsTitleLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 12F);
            this.KeyColumnsTitleLabel.Appearance.ImageAlign = System.Drawing.ContentAlignment.TopRight;
            this.KeyColumnsTitleLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.KeyColumnsTitleLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.KeyColumnsTitleLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.KeyColumnsTitleLabel.Location = new System.Drawing.Point(0, 0);
            this.KeyColumnsTitleLabel.Name = "KeyColumnsTitleLabel";
            this.KeyColumnsTitleLabel.Padding = new System.Windows.Forms.Padding(15, 10, 0, 0);
            this.KeyColumnsTitleLabel.Size = new System.Drawing.Size(356, 40);
            this.KeyColumnsTitleLabel.TabIndex = 1;
            this.KeyColumnsTitleLabel.Text = "Choose key column(s) with duplicate records  ";
            this.KeyColumnsTitleLabel.ToolTipController = this.toolTipController2;
            this.KeyColumnsTitleLabel.MouseEnter += new System.EventHandler(this.KeyColumnsTitleLabel_MouseEnter);
            this.KeyColumnsTitleLabel.MouseLeave += new System.EventHandler(this.KeyColumnsTitleLabel_MouseLeave);
            this.KeyColumnsTitleLabel.MouseMove += new MouseEventHandler(this.KeyColumnsTitleLabel_MouseMove);
            // 
            // toolTipController2
            // 
            this.toolTipController2.AutoPopDelay = 30000;
            this.toolTipController2.InitialDelay = 50;
            this.toolTipController2.ReshowDelay = 50;
            this.toolTipController2.ToolTipStyle = DevExpress.Utils.ToolTipStyle.WindowsXP;
            this.toolTipController2.ToolTipType = DevExpress.Utils.ToolTipType.SuperTip;
            // 
            // KeyColumnsTitleImage
            // 
            this.KeyColumnsTitleImage.BackColor = System.Drawing.Color.Transparent;
            this.KeyColumnsTitleImage.Dock = DockStyle.Right;
            this.KeyColumnsTitleImage.Location = new System.Drawing.Point(367, 0);
            this.KeyColumnsTitleImage.Margin = new System.Windows.Forms.Padding(0);
            this.KeyColumnsTitleImage.Name = "KeyColumnsTitleImage";
            this.KeyColumnsTitleImage.Padding = new System.Windows.Forms.Padding(15, 0, 15, 0);
            this.KeyColumnsTitleImage.Size = new System.Drawing.Size(60, 60);
            this.KeyColumnsTitleImage.SizeMode = PictureBoxSizeMode.CenterImage;
            this.KeyColumnsTitleImage.TabIndex = 4;
            this.KeyColumnsTitleImage.TabStop = false;
            // 
            // tsKeyColumns
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.KeyColumnsMainPanel);
            this.Controls.Add(this.KeyColumnsTitlePanel);
            this.Name = "tsKeyColumns";
            this.Size = new System.Drawing.Size(427, 367);
            ((System.ComponentModel.ISupportInitialize)(this.KeyColumnsMainPanel)).EndInit();
            this.KeyColumnsMainPanel.ResumeLayout(false);
            this.KeyColumnsMainPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.KeyColumnsSSRTablePanel)).EndInit();
            this.KeyColumnsSSRTablePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tblKeyColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbIgnoreEmptyValuesSSR.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbDataRangeHasHeader.Properties)).EndInit();
            this.KeyColumnsTitlePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.KeyColumnsTitleImage)).EndInit();
            this.ResumeLayout(false);
		
        }
		#endregion
		
		/// <summary>
		/// Builds the controls, keeps the wizard reference, sets the title image from the wizard's
		/// page icon, then sets up the tooltip and skin while layout is suspended so docking and
		/// styling are laid out in one pass.
		/// </summary>
		public tsKeyColumns(object wizard) 
        {
            InitializeComponent();
            if (wizard is crwWizard)
            {
                owner = (crwWizard)wizard;
            }
			
            this.SuspendLayout();
            this.Dock = DockStyle.Fill;
            // The `as` cast yields null when the resource is not an Icon, and the title image is
            // then left empty.
            Icon PageIcon = owner.GetResource("$this.Icon") as Icon;
            if (PageIcon != null)
            {
                KeyColumnsTitleImage.Image = PageIcon.ToBitmap();
            }
            
            Initialize();
            ApplyDefaultSkinStyle();
            this.ResumeLayout();
        }

        /// <summary>
        /// Gives code outside this page direct access to the key column tree list.
        /// </summary>
        internal TreeList KeyColumns
        {
            get { return tblKeyColumns; }
        }
        
        /// <summary>
        /// Picks the info icon size by system DPI: 144 or more uses the 16x23 image, 120 to 143 the
        /// 16x20 one, anything lower the 16x16 one, so at 96 DPI the smallest is used.
        /// </summary>
        internal void Initialize() 
        {
            #region SuperToolTip for KeyColumnsTitleLabel
            SuperToolTip sctKeyColumnsTitle = new SuperToolTip();
            ToolTipItem tipKeyColumnsTitle = new ToolTipItem();
            if (WinAPI.GetSystemDpi >= 144)
            {
                KeyColumnsTitleLabel.Appearance.Image = TooltipRes.Tooltip_Info_16x23;
            }
            else if (WinAPI.GetSystemDpi >= 120)
            {
                KeyColumnsTitleLabel.Appearance.Image = TooltipRes.Tooltip_Info_16x20;
            }
            else
            {
                KeyColumnsTitleLabel.Appearance.Image = TooltipRes.Tooltip_Info_16x16;
            }
            tipKeyColumnsTitle.Appearance.Image = TooltipRes.Combine_key_records;
            tipKeyColumnsTitle.Appearance.Options.UseImage = true;
            tipKeyColumnsTitle.Image = TooltipRes.Combine_key_records;
            sctKeyColumnsTitle.Items.Add(tipKeyColumnsTitle);
            KeyColumnsTitleLabel.SuperTip = sctKeyColumnsTitle;
            #endregion   
        }
			
        /// <summary>
        /// Metro styling applies only when the default skin name matches this exact string;
        /// otherwise the designer appearance stays.
        /// </summary>
        internal void ApplyDefaultSkinStyle()
        {
            if (DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName == "Ixnenex_MetroXL") 
            {
                this.ApplyMetroSkinStyle();
            }
        }
        
        private void ApplyMetroSkinStyle()
        {
            MetroSkin.ApplyWizardPageAppearance(this, 10, this.Width - 20);
            MetroSkin.ApplyTreelistAppearance(tblKeyColumns);
            
            // The page background takes the main panel's color, and the table panel keeps its top
            // and bottom padding but loses the left and right padding.
            this.BackColor = KeyColumnsMainPanel.BackColor;
            KeyColumnsSSRTablePanel.Padding = new Padding(0, KeyColumnsSSRTablePanel.Padding.Top,
                0, KeyColumnsSSRTablePanel.Padding.Bottom);
        }
        
        /// <summary>
        /// Pushes the stored "skip empty cells" option into its check box, passes the source data
        /// range to RangeSelect and disables the header check box when that range has a list
        /// object. Header state and count are reloaded only when the source range reports a change,
        /// and the first node is focused if nothing is.
        /// </summary>
        internal void OnSelectedChange()
        {
            ActionProcess action = owner.ActionProcess;
            // Setting Checked can raise IgnoreEmptyValues_CheckedChanged, which writes the same
            // value back to Options.
            cbIgnoreEmptyValuesSSR.Checked = owner.Options.IgnoreEmptyValues;
            adxRangeUtils.RangeSelect(action.SourceSSR.DataRange);

            cbDataRangeHasHeader.Enabled = !adxRangeUtils.HasListObject(action.SourceSSR.DataRange);
            
            if (owner.selectedSourceRange.Changed)
            {
                // The flag is reset before the block's work, so this reload runs once for each
                // change of the source range.
                owner.selectedSourceRange.ResetChanged();

                // A change of Checked here raises cbRangeHasHeader_CheckedChanged, which writes
                // the same value back to HasHeaderRow and selects the range again.
                cbDataRangeHasHeader.Checked = action.SourceSSR.HasHeaderRow;
                KeyColumnsTable_RefreshItemsCountLabels();
            }

            // The node count check keeps FirstNode from being used on an empty list.
            if ((tblKeyColumns.FocusedNode == null) && (tblKeyColumns.Nodes.Count > 0))
            {
                tblKeyColumns.MakeNodeVisible(tblKeyColumns.Nodes.FirstNode);
                tblKeyColumns.Nodes.FirstNode.Selected = true;
                tblKeyColumns.FocusedNode = tblKeyColumns.Nodes.FirstNode;
            }
        
            tblKeyColumns.Select();
        }
        
        /// <summary>
        /// Any warning thrown by validation passes straight out to the caller.
        /// </summary>
        internal void OnSelectedChanging()
        {
            KeyColumnsTable_Validate();
        }
        
        /// <summary>
        /// Posting writes the in-place check editor's value into the node cell at once, so the cell
        /// read by counting and validation matches the check box on screen.
        /// </summary>
        private void repositoryItemCheckEdit1_EditValueChanged(object sender, System.EventArgs e)
        {
            tblKeyColumns.PostEditor();
        }

        /// <summary>
        /// The tooltip is enabled only while the pointer is inside the label's info image bounds,
        /// not over its text; entering or leaving the label switches it off.
        /// </summary>
        private void KeyColumnsTitleLabel_MouseMove(object sender, MouseEventArgs e)
        {
            LabelControlViewInfo info = this.KeyColumnsTitleLabel.GetViewInfo() as LabelControlViewInfo;
            this.KeyColumnsTitleLabel.ShowToolTips = info.ImageBounds.Contains(e.Location);
        }

        private void KeyColumnsTitleLabel_MouseLeave(object sender, System.EventArgs e)
        {
            this.KeyColumnsTitleLabel.ShowToolTips = false;
        }

        private void KeyColumnsTitleLabel_MouseEnter(object sender, System.EventArgs e)
        {
            this.KeyColumnsTitleLabel.ShowToolTips = false;
        }
        
        /// <summary>
        /// Both buttons share this handler, and the sender picks whether all columns are checked or
        /// unchecked.
        /// </summary>
        private void btnSelectAllKeyColumns_Click(object sender, EventArgs e)
        {
            if (sender == btnSelectAllKeyColumns)
            {
                KeyColumnsTable_SetAllColumnsChecked(true);
            }
            else if (sender == btnUnselectAllKeyColumns)
            {
                KeyColumnsTable_SetAllColumnsChecked(false);
            }
        }

        /// <summary>
        /// Unbound load brackets the updates to every node, and the count label is refreshed once
        /// afterwards.
        /// </summary>
        private void KeyColumnsTable_SetAllColumnsChecked(bool AChecked)
        {
            tblKeyColumns.BeginUnboundLoad();

            foreach (TreeListNode node in tblKeyColumns.Nodes)
            {
                KeyColumnsTable_SetChecked(node, AChecked);
            }
            
            tblKeyColumns.EndUnboundLoad();
            
            KeyColumnsTable_RefreshItemsCountLabels();
        }
        
        /// <summary>
        /// Expects the node tag to be the xlColumnListItem attached in KeyColumnsPopulate; the item
        /// flag and the cell value are set together so they stay in step.
        /// </summary>
        private void KeyColumnsTable_SetChecked(TreeListNode node, bool AChecked)
        {
            xlColumnListItem colItem = (xlColumnListItem)node.Tag;
            colItem.IsKeyColumn = AChecked;
            node.SetValue(this.CheckboxColumnSSR, AChecked);
        }

        private void KeyColumnsTable_RefreshItemsCountLabels()
        {
            lblSelectedKeyColumnsCount.Text = KeyColumnsTable_GetCheckedCount().ToString();
        }

        /// <summary>
        /// Counts every node, hidden ones included, and casts each check cell to bool;
        /// KeyColumnsPopulate seeds each new node with false for this reason.
        /// </summary>
        private int KeyColumnsTable_GetCheckedCount()
        {
            int result = 0;
            foreach (TreeListNode node in tblKeyColumns.Nodes)
            {
                if ((bool)node.GetValue(this.CheckboxColumnSSR)) {result++;}
            }
            return result;
        }
        
        /// <summary>
        /// Each toggle is written straight into the wizard options, with no other step needed to
        /// save it.
        /// </summary>
        private void IgnoreEmptyValues_CheckedChanged(object sender, EventArgs e)
        {
            owner.Options.IgnoreEmptyValues = ((CheckEdit)sender).Checked;
        }

        /// <summary>
        /// The name and first-row columns are read-only, so only the check box column reaches the
        /// toggle logic.
        /// </summary>
        private void tblKeyColumns_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            if (e.Node == null) { return; }
            if (e.Column == CheckboxColumnSSR)
            {
                // The cell still holds its old value while the edit is in progress, so the new
                // state is its negation: a stored false becomes true.
                bool AChecked = ! (bool)e.Node.GetValue(this.CheckboxColumnSSR);
                KeyColumnsTable_SetChecked(e.Node, AChecked);
                KeyColumnsTable_RefreshItemsCountLabels();
            }
        }

        /// <summary>
        /// Draws a dotted frame around the focused row, and only while the tree has focus; other
        /// cells return early and get default painting. The cell is first painted normally, then
        /// one-pixel lines are drawn with a 50% hatch of the cell's back and fore colors.
        /// </summary>
        private void tblKeyColumns_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            TreeList tableSSR = sender as TreeList;

            if ((tableSSR.FocusedNode != e.Node) || (! tableSSR.Focused)) {return;}

            Graphics graphics = e.Graphics;

            Rectangle bounds = e.Bounds;


            tableSSR.Painter.DefaultPaintHelper.DrawNodeCell(e);

            HatchBrush hatchBrush = new HatchBrush(HatchStyle.Percent50, e.Appearance.BackColor, e.Appearance.ForeColor);

            // The left edge goes on the first visible column only when the tree's built-in check
            // boxes are off.
            if ((e.Column.VisibleIndex == 0) && (! tableSSR.OptionsView.ShowCheckBoxes))
            {
                graphics.FillRectangle(hatchBrush, new Rectangle(bounds.X, bounds.Y, 1, bounds.Height));
            }

            // With the three columns here, the last one has VisibleIndex 2, which equals Count -
            // 1, so only it gets the right edge.
            if (e.Column.VisibleIndex == tableSSR.Columns.Count - 1)
            {
                graphics.FillRectangle(hatchBrush, new Rectangle(bounds.Right - 1, bounds.Y, 1, bounds.Height));
            }

            // Top and bottom lines are one pixel wider than the cell so they join the next cell's
            // lines.
            graphics.FillRectangle(hatchBrush, new Rectangle(bounds.X, bounds.Y, bounds.Width + 1, 1));
            graphics.FillRectangle(hatchBrush, new Rectangle(bounds.X, bounds.Bottom - 1, bounds.Width + 1, 1));
            hatchBrush.Dispose();

            // Handled stops the tree list from painting over the custom frame.
            e.Handled = true;
        }
        
        private void tblKeyColumns_MouseClick(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// For the check box column only, the header is drawn normally and then a 12x12 check box
        /// is placed 3 pixels in from its top-left corner plus the wizard's offset. Its state shows
        /// whether every visible node is checked. The mouse-up handler computes the same rectangle,
        /// so both must change together.
        /// </summary>
        private void tblKeyColumnsSSR_CustomDrawColumnHeader(object sender, CustomDrawColumnHeaderEventArgs e)
        {
            if (e.Column == this.CheckboxColumnSSR)
            {
                TreeListColumn column = e.Column;
                Point offset = owner.headerCheckEditLocationOffset;
                Rectangle checkboxRect = new Rectangle(e.Bounds.Left + 3 + offset.X, e.Bounds.Top + 3 + offset.Y, 12, 12);
                DevExpress.XtraTreeList.ViewInfo.ColumnInfo headerInfo = (DevExpress.XtraTreeList.ViewInfo.ColumnInfo)e.ObjectArgs;
                // A caption starting left of 15 pixels is pushed 15 pixels right so its text does
                // not overlap the drawn box.
                if (headerInfo.CaptionRect.Left < 15)
                {
                    headerInfo.CaptionRect = new Rectangle(new Point(headerInfo.CaptionRect.Left + 15, headerInfo.CaptionRect.Top), headerInfo.CaptionRect.Size);
                }
                e.Painter.DrawObject(headerInfo);
                DrawHeaderCheckBox(e.Graphics, owner.headerCheckBox, checkboxRect,
                    IsAllChecked(column.TreeList.Nodes, column));
						
                e.Handled = true;
            }
        }

        /// <summary>
        /// Draws a standalone check box from the repository item's own view info and painter into
        /// the given rectangle; the graphics cache made for the draw is disposed right after.
        /// </summary>
        protected static void DrawHeaderCheckBox(Graphics g, RepositoryItemCheckEdit edit, Rectangle r, bool Checked)
        {
            CheckEditViewInfo info = edit.CreateViewInfo() as CheckEditViewInfo;
            CheckEditPainter painter = edit.CreatePainter() as CheckEditPainter;
            info.EditValue = Checked;
            info.Bounds = r;
            info.CalcViewInfo(g);
            ControlGraphicsInfoArgs drawArgs = new ControlGraphicsInfoArgs(info, new GraphicsCache(g), r);
            painter.Draw(drawArgs);
            drawArgs.Cache.Dispose();
        }

        /// <summary>
        /// Hit-tests the release point, and the check state toggles only when it falls on the check
        /// box column header inside the same 12x12 rectangle drawn by the header handler.
        /// </summary>
        private void tblKeyColumnsSSR_MouseUp(object sender, MouseEventArgs e)
        {
            TreeList theTree = sender as TreeList;
            Point p = new Point(e.X, e.Y);
            TreeListHitInfo info = theTree.CalcHitInfo(p);

            if (info.HitInfoType == HitInfoType.Column)
            {
                if (info.Column == this.CheckboxColumnSSR)
                {
                    TreeListColumn column = info.Column;
                    DevExpress.XtraTreeList.ViewInfo.ColumnInfo cinfo = theTree.ViewInfo.ColumnsInfo[info.Column];
                    Point offset = owner.headerCheckEditLocationOffset;
                    Rectangle r = new Rectangle(cinfo.Bounds.Left + 3 + offset.X, cinfo.Bounds.Top + 3 + offset.Y, 12, 12);

                    if (r.Contains(p))
                    {
                        this.EmbeddedCheckBoxChecked(column);
                    }
                }
            }

        }

        /// <summary>
        /// The new state is the inverse of "all visible checked": with 3 of 5 checked, all 5 become
        /// checked; with all checked, all become unchecked.
        /// </summary>
        private void EmbeddedCheckBoxChecked(TreeListColumn columnWithCheckbox)
        {
            if (columnWithCheckbox == this.CheckboxColumnSSR)
            {
                bool AChecked = ! IsAllChecked(columnWithCheckbox.TreeList.Nodes, columnWithCheckbox);
                KeyColumnsTable_SetAllColumnsChecked(AChecked);
            }
        }
        
        /// <summary>
        /// Hidden nodes are skipped, and an empty node list counts as all checked.
        /// </summary>
        private static bool IsAllChecked(TreeListNodes nodes, TreeListColumn columnWithCheckbox)
        {
            foreach (TreeListNode node in nodes)
            {
                if (node.Visible && (! (bool)node.GetValue(columnWithCheckbox))) { return false; }
            }
            return true;
        }
        
        /// <summary>
        /// Supplies a tooltip only over the check box column header, with text chosen by the
        /// current all-checked state; elsewhere no info is set, so no tooltip shows.
        /// </summary>
        private void toolTipController1_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (e.SelectedControl is TreeList)
            {
                TreeList tree = (TreeList)e.SelectedControl;
                TreeListHitInfo info = tree.CalcHitInfo(e.ControlMousePosition);
                if (info.HitInfoType == HitInfoType.Column)
                {
                    if (info.Column == this.CheckboxColumnSSR)
                    {
                        TreeListColumn column = info.Column;
                        object cellInfo = new TreeListCellToolTipInfo(info.Node, info.Column, null);
                        string tooltip = IsAllChecked(column.TreeList.Nodes, column) ? "Clear this checkbox to unselect all columns.": "Tick this checkbox to select all columns."; 
                        e.Info = new ToolTipControlInfo(cellInfo, tooltip);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Stores the header flag on the source range and then selects the source data range again.
        /// </summary>
        private void cbRangeHasHeader_CheckedChanged(object sender, EventArgs e)
        {
            ActionProcess action = owner.ActionProcess;
            if (sender == cbDataRangeHasHeader)
            {
                action.SourceSSR.HasHeaderRow = cbDataRangeHasHeader.Checked;
                adxRangeUtils.RangeSelect(action.SourceSSR.DataRange);
            }
        }

        /// <summary>
        /// Rebuilds the nodes when a full rebuild is asked for or the table is empty, one unchecked
        /// node per source column with its column item as the tag. Then every node gets the column
        /// name and the text of the data range's first row in the matching column. A text-only
        /// refresh assumes the node count still equals the source column count.
        /// </summary>
        internal void KeyColumnsPopulate(bool AOnlyRefreshText)
        {
            ActionProcess action = owner.ActionProcess;

            tblKeyColumns.BeginUnboundLoad();
            try
            {

                if ((!AOnlyRefreshText) || (tblKeyColumns.Nodes.Count <= 0))
                {
                    tblKeyColumns.Nodes.Clear();

                    for (int index = 0; index < action.SourceSSR.RangeColumns.Count; index++)
                    {
                        // Initially all check-boxes are unchecked,
                        tblKeyColumns.AppendNode(new object[] { false, String.Empty, String.Empty }, -1, action.SourceSSR.RangeColumns[index]);
                    }
                }

                Microsoft.Office.Interop.Excel.Range cell = null;

                int nodeIndex = 0;
                // Excel cell indexes start at 1, so node 0 reads Cells[1, 1], node 1 reads
                // Cells[1, 2], and so on.
                int cellColumnIndex = 1;

                while ((nodeIndex < action.SourceSSR.RangeColumns.Count))
                {
                    TreeListNode node = tblKeyColumns.Nodes[nodeIndex];

                    cell = (Microsoft.Office.Interop.Excel.Range)action.SourceSSR.DataRange.Cells[1, cellColumnIndex];
                    node.SetValue(this.NamesColumnSSR, action.SourceSSR.RangeColumns[nodeIndex].ColumnName);
                    // Text is the cell's displayed text, and each cell's COM reference is released
                    // right after it is read.
                    node.SetValue(this.FirstRangeRowContentSSR, cell.Text);
                    adxUtils.ReleaseComObject(cell);

                    nodeIndex++;
                    cellColumnIndex++;
                }
            }
            finally
            {
                // The unbound load is ended even when an Excel call throws partway through.
                tblKeyColumns.EndUnboundLoad();
            }
        }

        /// <summary>
        /// Requires at least one key column, at least one unchecked column, and no more key columns
        /// than the limit for the running Excel version and spaces option. Only when all of these
        /// pass is the source's key column list rebuilt from the checked nodes.
        /// </summary>
        private void KeyColumnsTable_Validate()
        {
            ActionProcess action = owner.ActionProcess;

            // Per software requirements, at least one key column and one data column both need to be selected

            int keyColumnCount = KeyColumnsTable_GetCheckedCount();

            if (keyColumnCount < 1)
            {
                throw new EAdxExcelAddinWarning("You must select at least one column for comparison.");
            }

            // With every column checked, no column is left to hold the values being combined.
            if (keyColumnCount == action.SourceSSR.RangeColumns.Count)
            {
                throw new EAdxExcelAddinWarning("Please unselect the column(s) with the values you need to merge.");
            }

            // Check, whether user selected too many key columns. 

            int keyColumnsLimit;
            int keyColumnsLimitIgnoringSpaces;
            
            // An application version of 12 or above selects one pair of limits, anything lower the
            // other pair.
            if (((int)adxExcelUtils.Application.appVersion) >= 12)
            {
                keyColumnsLimit = Consts.DRE_MAX_KEYCOLUMNS_COUNT_XL2007;
                keyColumnsLimitIgnoringSpaces = Consts.DRE_MAX_KEYCOLUMNS_IGNORE_SPACES_COUNT_XL2007;
            } else
            {
                keyColumnsLimit = Consts.DRE_MAX_KEYCOLUMNS_COUNT_XL2003;
                keyColumnsLimitIgnoringSpaces = Consts.DRE_MAX_KEYCOLUMNS_IGNORE_SPACES_COUNT_XL2003;
            }


            int actualKeyColumnsLimit;
            // The "ignore extra spaces" option switches to the limit meant for that mode.
            if (owner.Options.IgnoreExtraSpaces)
            {
                actualKeyColumnsLimit = keyColumnsLimitIgnoringSpaces;
            } else
            {
                actualKeyColumnsLimit = keyColumnsLimit;
            }

            // Example: 10 checked with a limit of 8 gives a message of 10, 8 and "uncheck at least
            // 2"; the markup tags are formatting for the message display.
            if (keyColumnCount > actualKeyColumnsLimit)
            {
                string message = String.Format("You have selected <b><font color=clHighlight>{0}</font></b> columns for comparison, while Combine Rows Wizard can process only <b><font color=clHighlight>{1}</font></b>.<br>Please click OK and uncheck at least <b><font color=clHighlight>{2}</font></b> columns.",
                    keyColumnCount, actualKeyColumnsLimit, keyColumnCount - actualKeyColumnsLimit);
                
                // When spaces are being ignored, the message adds that turning the option off
                // allows keyColumnsLimit columns.
                if (owner.Options.IgnoreExtraSpaces)
                {
                    message = message + "<br><br>" + String.Format("You can also turn off \"ignore extra spaces\", then the add-in will be able to process <b><font color=clHighlight>{0}</font></b> columns.<br>To get rid of excess spaces in your table, you can run <a href=\"http://www.trimtools.example/excel-trim-spaces/\">our free \"Trim Spaces\" add-in</a> before using Combine Rows Wizard.",
                        keyColumnsLimit);
                }
                    
                throw new EDRETooManyKeyColumnsWarning(message);
            }

            // Because the list is cleared only after every check has passed, a thrown warning
            // leaves the previous key columns untouched. Nodes are added in table order, and
            // unchecked items get IsKeyColumn cleared.
            action.SourceSSR.RangeColumns.KeyColumns.Clear();

            foreach (TreeListNode node in tblKeyColumns.Nodes)
            {
                xlColumnListItem colItem = (xlColumnListItem)node.Tag;
                if ((bool)node.GetValue(this.CheckboxColumnSSR))
                {
                    colItem.IsKeyColumn = true;
                    action.SourceSSR.RangeColumns.KeyColumns.Add(colItem);
                }
                else
                {
                    colItem.IsKeyColumn = false;
                }
            }
        }
    }
}
