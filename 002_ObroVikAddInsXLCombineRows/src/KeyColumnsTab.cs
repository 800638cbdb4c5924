/*
 * Second step of a wizard, in which the user ticks the key columns of the selected range.
 * FillColumns builds one table row per column of the owner's ActionProcess, showing the column
 * name and the text of the range's first row. Ticking rows refreshes the count label and the
 * header tip. Validate checks the selection and, once every check passes, writes KeyColumns and
 * the empty-value option back to the owner. ParentChanged, hooked through the dispatcher, resyncs
 * the option each time the step is placed in a parent.
 */
using System;

using ObroVik.AddIns.Controllers;

using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.XLCombineRows.Classes;
using ObroVik.AddIns.XLCombineRows.Actions;
using ObroVik.AddIns.XLCombineRows.Localization;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XLCombineRows
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public class KeyColumnsTab : CustomTab
	{
		/// <summary>
		/// The wizard that owns this step; it supplies ActionProcess, Options, the range
		/// controller, the dispatcher and the Next button.
		/// </summary>
		private crwWizard owner;

		#region Constructors
		public KeyColumnsTab(crwWizard wizard) : base(true, 2, Consts.WizardStepsCount)
		{
			this.owner = wizard;
			this.ID = 2;

			InitializeComponent();
			wizardStepControl.CaptionSuperToolTipImageSprite = AddinDPISprites.Combine_rows_step_2;

			// As in the other steps, the ParentChanged hook is added through the dispatcher after
			// construction finishes.
			owner.AsyncDispatcher.PostCallback("KeyColumnsTab.Initialize", (object param) =>
				{
					this.Initialize();
				}, null, 50);
			this.Resize += on_Resize;

			this.applyLanguage();
			this.UpdateDPI();
			// Runs once at construction, so the check box and label start in step with the owner's
			// options before the step is first shown.
			doSelectedChange();
		}
		#endregion

		#region ApplyLanguage

		private void applyLanguage()
		{
			wizardStepControl.CaptionText = ui.txtKeyColumnsTab;
			checkBoxHeader.Text = ui.cbDataRangeHasHeaderPropertiesCaption;
			checkBoxIgnoreEmptyValues.Text = ui.cbIgnoreEmptyValuesPropertiesCaption;
			tableColumnName.Caption = ui.NamesColumnCaption;
			tableColumnFirstRow.Caption = ui.FirstRangeRowContentCaption;
		}

		#endregion

		#region Public Methods

		internal override void Initialize()
		{
			this.ParentChanged += on_ParentChanged;
		}

		internal override bool Validate()
		{
			ActionProcess action = owner.ActionProcess;
			int keyColumnsCount = table.CheckedNodesCount;

			if (keyColumnsCount < 1)
				throw new EAdxExcelAddinWarning(messages.msgWarningNoKeyColumnsSelect);

			// At least one column must stay unchecked to hold the values being merged.
			if (keyColumnsCount == table.Nodes.Count)
				throw new EAdxExcelAddinWarning(messages.msgWarningAllColumnsSelectedAsKey);

			// Excel 2007 (version 12) and later get the larger limit; older versions get the
			// XL2003 one.
			int keyColumnsLimit = adxExcelUtils.Application.appVersion >= ExcelVersion.adxExcelVersion12
				? Consts.DRE_MAX_KEYCOLUMNS_COUNT_XL2007 : Consts.DRE_MAX_KEYCOLUMNS_COUNT_XL2003;
			// With a limit of 20, for example, 23 checked columns give a message with 23, 20 and
			// 3, the last being how many to uncheck.
			if (keyColumnsCount > keyColumnsLimit)
				throw new EDRETooManyKeyColumnsWarning(string.Format(messages.msgTooManykeyColumnsWarning,
					keyColumnsCount, keyColumnsLimit, keyColumnsCount - keyColumnsLimit));

			// KeyColumns is rebuilt only after every check has passed. A key column gets a Tag, so
			// step 3 hides it; the others lose theirs.
			action.KeyColumns.Clear();
			foreach (TableNode node in table.Nodes)
			{
				// Tag holds the ColumnData set by FillColumns, so every node must have come from
				// there.
				ColumnData column = node.Tag as ColumnData;
				column.Tag = node.Checked ? node : null;
				if (node.Checked)
					action.KeyColumns.Add(column);
			}
			owner.Options.IgnoreEmptyValues = checkBoxIgnoreEmptyValues.Checked;

			return base.Validate();
		}

		internal void FillColumns(bool onlyRefreshText)
		{
			ActionProcess action = owner.ActionProcess;
			Excel.Range dataRange = null;

			// BeginLoadNodes and EndLoadNodes bracket the rebuild, with the end call in finally so
			// that a COM failure cannot leave the table in a loading state.
			table.BeginLoadNodes();
			try
			{
				// The nodes are rebuilt only on a full fill or when the table is still empty. A
				// text-only refresh keeps the checks and the columns the nodes were built for.
				if (!onlyRefreshText || table.Nodes.Count <= 0)
				{
					table.Nodes.Clear();
					foreach (ColumnData column in action.RangeColumns)
						table.Nodes.Add(false).Tag = column;
				}

				dataRange = owner.selectRangeControllerItem.GetDataRange();
				// Bounded by both counts, since a text-only refresh may keep nodes that were built
				// for a different number of columns.
				for (int i = 0; i < action.RangeColumns.Count && i < table.Nodes.Count; i++)
				{
					ColumnData column = action.RangeColumns[i];
					table.Nodes[i].SetValue(tableColumnName, column.Name);

					// Column indexes are 1-based within the data range; Text is the displayed text.
					Excel.Range cell = (dataRange != null) ? dataRange.Cells[1, column.Index] as Excel.Range : null;
					table.Nodes[i].SetValue(tableColumnFirstRow, (cell != null) ? Convert.ToString(cell.Text) : null);
					// Each cell is released inside the loop, so no COM reference to it outlives
					// its iteration.
					adxUtils.ReleaseComObject(cell);
				}
			}
			finally
			{
				table.EndLoadNodes();
				adxUtils.ReleaseComObject(dataRange);
				dataRange = null;
			}
			// Called after EndLoadNodes so the count reflects the rebuilt nodes; a full fill
			// leaves none of them checked.
			refreshCountLabel();
		}

		#endregion

		#region Private Methods

		private void doSelectedChange()
		{
			// The option is reloaded each time the step is shown, since the check box writes
			// straight back to it.
			checkBoxIgnoreEmptyValues.Checked = owner.Options.IgnoreEmptyValues;
			refreshCountLabel();

			owner.buttonNext.Focus();
		}

		private void refreshCountLabel()
		{
			labelSelectedKeyColumnsCount.Text = string.Format(ui.lblSelectedKeyColumnsCountText, table.CheckedNodesCount);

			// The header box tip tells what a click on it would do.
			toolTipHeader.SetToolTip(table, (table.Nodes.Count > 0 && table.CheckedNodesCount == table.Nodes.Count)
				? ui.ClearCheckboxToUnselectAll : ui.MarkCheckboxToSelectAll);
		}

		#endregion

		#region Events

		/// <summary>
		/// For example, a parent 400 pixels high, with the table at Top 132 and an offset of 20 at
		/// this DPI, gives a maximum of 248.
		/// </summary>
		private void on_Resize(object sender, EventArgs e)
		{
			// The table grows with its rows up to the space left below it, as in step 3.
			table.AutoHeightMaxValue = table.Parent.Height - table.Top -
				DPIUtils.GetDPISize(adxUtils.TreeListBottomOffset89, DPI);
		}

		private void on_ParentChanged(object sender, EventArgs e)
		{
			// Removal from a parent also raises this event; only being placed in a parent resyncs
			// the step.
			if (this.Parent == null)
				return;
			doSelectedChange();
		}

		private void onCheckBoxIgnoreEmptyValues_CheckedChanged(object sender, EventArgs e)
		{
			owner.Options.IgnoreEmptyValues = checkBoxIgnoreEmptyValues.Checked;
		}

		/// <summary>
		/// Wired to both HeaderCheckedChanged and NodeCheckedChanged, so the label follows single
		/// ticks and select-all alike.
		/// </summary>
		private void onTable_CheckedChanged(object sender, TableCheckedChangedEventArgs e)
		{
			refreshCountLabel();
		}

		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private ObroVik.AddIns.Templates.CustomControls.WizardStepControl wizardStepControl;
		internal ObroVik.AddIns.AdxControls.CheckBox checkBoxHeader;
		private ObroVik.AddIns.AdxControls.CheckBox checkBoxIgnoreEmptyValues;
		private ObroVik.AddIns.AdxControls.Label labelSelectedKeyColumnsCount;
		private ObroVik.AddIns.AdxControls.Table table;
		private ObroVik.AddIns.AdxControls.TableColumn tableColumnName;
		private ObroVik.AddIns.AdxControls.TableColumn tableColumnFirstRow;
		private System.Windows.Forms.ToolTip toolTipHeader;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The tooltip was created with components as its container, so disposing components
			// disposes toolTipHeader too.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.wizardStepControl = new ObroVik.AddIns.Templates.CustomControls.WizardStepControl();
			this.checkBoxHeader = new ObroVik.AddIns.AdxControls.CheckBox();
			this.checkBoxIgnoreEmptyValues = new ObroVik.AddIns.AdxControls.CheckBox();
			this.labelSelectedKeyColumnsCount = new ObroVik.AddIns.AdxControls.Label();
			this.table = new ObroVik.AddIns.AdxControls.Table();
			this.tableColumnName = new ObroVik.AddIns.AdxControls.TableColumn();
			this.tableColumnFirstRow = new ObroVik.AddIns.AdxControls.TableColumn();
			this.toolTipHeader = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// wizardStepControl
			// 
			this.wizardStepControl.CaptionSuperToolTipImage = ((System.Drawing.Image)(AddinImages.combine_rows_step_2));
			this.wizardStepControl.CaptionText = "Choose key column(s) with duplicate records";
			this.wizardStepControl.CaptionToolTipVisible = true;
			this.wizardStepControl.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
			this.wizardStepControl.Location = new System.Drawing.Point(18, 17);
			this.wizardStepControl.Name = "wizardStepControl";
			this.wizardStepControl.PanelType = ObroVik.AddIns.AdxControls.PanelType.Top;
			this.wizardStepControl.Size = new System.Drawing.Size(538, 28);
			this.wizardStepControl.StepText = "";
			this.wizardStepControl.TabIndex = 2;
			this.wizardStepControl.Text = null;
			// 
			// checkBoxHeader
			// 
			this.checkBoxHeader.AutoSize = true;
			this.checkBoxHeader.Location = new System.Drawing.Point(17, 88);
			this.checkBoxHeader.Name = "checkBoxHeader";
			this.checkBoxHeader.Size = new System.Drawing.Size(130, 19);
			this.checkBoxHeader.TabIndex = 0;
			this.checkBoxHeader.Text = "My data has headers";
			this.checkBoxHeader.UseDefaultStyle = true;
			// 
			// checkBoxIgnoreEmptyValues
			// 
			this.checkBoxIgnoreEmptyValues.AutoSize = true;
			this.checkBoxIgnoreEmptyValues.Location = new System.Drawing.Point(199, 88);
			this.checkBoxIgnoreEmptyValues.Name = "checkBoxIgnoreEmptyValues";
			this.checkBoxIgnoreEmptyValues.Size = new System.Drawing.Size(121, 19);
			this.checkBoxIgnoreEmptyValues.TabIndex = 1;
			this.checkBoxIgnoreEmptyValues.Text = "Ignore empty cells";
			this.checkBoxIgnoreEmptyValues.UseDefaultStyle = true;
			this.checkBoxIgnoreEmptyValues.CheckedChanged += new System.EventHandler(this.onCheckBoxIgnoreEmptyValues_CheckedChanged);
			// 
			// labelSelectedKeyColumnsCount
			// 
			this.labelSelectedKeyColumnsCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.labelSelectedKeyColumnsCount.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.labelSelectedKeyColumnsCount.LabelType = ObroVik.AddIns.AdxControls.LabelType.Link;
			this.labelSelectedKeyColumnsCount.Location = new System.Drawing.Point(337, 351);
			this.labelSelectedKeyColumnsCount.MinimumSize = new System.Drawing.Size(22, 0);
			this.labelSelectedKeyColumnsCount.Name = "labelSelectedKeyColumnsCount";
			this.labelSelectedKeyColumnsCount.Size = new System.Drawing.Size(219, 15);
			this.labelSelectedKeyColumnsCount.TabIndex = 48;
			this.labelSelectedKeyColumnsCount.Text = "Key columns selected: 0";
			this.labelSelectedKeyColumnsCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// table
			// 
			this.table.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.table.AutoHeight = true;
			this.table.AutoHeightMaxValue = 0;
			this.table.ColumnHeadersVisible = true;
			this.table.Columns.Add(this.tableColumnName);
			this.table.Columns.Add(this.tableColumnFirstRow);
			this.table.EditorBehavior = ObroVik.AddIns.AdxControls.TableEditorBehavior.Manual;
			this.table.HeaderCheckState = System.Windows.Forms.CheckState.Unchecked;
			this.table.HighlightedText = null;
			this.table.Location = new System.Drawing.Point(18, 132);
			this.table.MultiSelect = false;
			this.table.Name = "table";
			this.table.ShowCheckboxes = true;
			this.table.Size = new System.Drawing.Size(538, 26);
			this.table.TabIndex = 3;
			this.table.UseDefaultStyle = true;
			this.table.HeaderCheckedChanged += new ObroVik.AddIns.AdxControls.TableCheckedChangedEventHandler(this.onTable_CheckedChanged);
			this.table.NodeCheckedChanged += new ObroVik.AddIns.AdxControls.TableCheckedChangedEventHandler(this.onTable_CheckedChanged);
			// 
			// tableColumnName
			// 
			this.tableColumnName.AllowHighlightText = true;
			this.tableColumnName.AllowSort = false;
			this.tableColumnName.Caption = "Column Name";
			this.tableColumnName.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.Text;
			this.tableColumnName.FieldName = "Column Name";
			this.tableColumnName.MinimumWidth = 5;
			this.tableColumnName.NullValue = "";
			this.tableColumnName.ShowHeaderCheckBox = false;
			this.tableColumnName.Visible = true;
			this.tableColumnName.Width = 160;
			// 
			// tableColumnFirstRow
			// 
			this.tableColumnFirstRow.AllowHighlightText = true;
			this.tableColumnFirstRow.AllowSort = false;
			this.tableColumnFirstRow.Caption = "First range row content";
			this.tableColumnFirstRow.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.Text;
			this.tableColumnFirstRow.FieldName = "First range row content";
			this.tableColumnFirstRow.MinimumWidth = 5;
			this.tableColumnFirstRow.NullValue = "";
			this.tableColumnFirstRow.ShowHeaderCheckBox = false;
			this.tableColumnFirstRow.Visible = true;
			this.tableColumnFirstRow.Width = 220;
			// 
			// KeyColumnsTab
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.table);
			this.Controls.Add(this.checkBoxIgnoreEmptyValues);
			this.Controls.Add(this.checkBoxHeader);
			this.Controls.Add(this.wizardStepControl);
			this.Controls.Add(this.labelSelectedKeyColumnsCount);
			this.Name = "KeyColumnsTab";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
