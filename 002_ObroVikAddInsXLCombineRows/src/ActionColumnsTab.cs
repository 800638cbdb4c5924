/*
 * Provides the wizard step where the user picks which columns of the range to merge and which
 * delimiter joins each column's values. A table lists the action's range columns with a check box
 * and a delimiter cell per column, and a separate delimiter combo sets the default, kept in
 * owner.Options.LastDelimiter. Checking a column fills its cell with that default, unchecking
 * clears it, and committing a new combo value pushes it into every checked row. Typed delimiters
 * not found among the built-ins are appended as user-defined items and written back to
 * Options.UserDelimiters. FillColumns must populate the table before Validate, which copies the
 * checked rows into ActionProcess.CombinedColumns and saves the options.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using ObroVik.AddIns.Controllers;

using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.XLCombineRows.Properties;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.XLCombineRows.Classes;
using ObroVik.AddIns.XLCombineRows.Actions;
using ObroVik.AddIns.XLCombineRows.Localization;
using ObroVik.AddIns.Styles;
using ObroVik.AddIns.Templates;
using ComboBox = ObroVik.AddIns.AdxControls.ComboBox;
using CheckBox = ObroVik.AddIns.AdxControls.CheckBox;

namespace ObroVik.AddIns.XLCombineRows
{
	/// <summary>
	/// Third wizard step (ID 3). It reads and writes the owning wizard's options and action process
	/// as the user edits.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
    public class ActionColumnsTab : CustomTab
	{
		/// <summary>
		/// In-cell combo editor of the delimiter column while it is open. It is set in
		/// onTable_BeforeEditorShown and nulled in onTable_AfterEditorHide, so the filter and key
		/// handlers attached to it are removed once per editing session.
		/// </summary>
		ComboBox comboTreeEditor;
		/// <summary>
		/// Wizard that supplies ActionProcess, Options (merge flags, last delimiter, user
		/// delimiters), the async dispatcher and the Next button.
		/// </summary>
		private crwWizard owner;

		#region Properties
		/// <summary>
		/// First built-in delimiter. Reading it throws if Consts.ValueDelimiters is empty.
		/// </summary>
		private object tblCombineColumns_DefaultDelimiter
		{
			get
			{
				return Consts.ValueDelimiters[0];
			}
		}

		#endregion

		#region Constructors
		/// <summary>
		/// The controls exist only after InitializeComponent, so the sprite assignments and list
		/// filling must follow it.
		/// </summary>
		public ActionColumnsTab(crwWizard wizard) : base(true, 3, Consts.WizardStepsCount)
		{
			this.owner = wizard;
			this.ID = 3;
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			InitializeComponent();
            wizardStepControl.CaptionSuperToolTipImageSprite = AddinDPISprites.Combine_rows_step_3;
            infoTipDuplicates.SuperTipImageSprite = AddinDPISprites.Combine_rows_del_dupl_values;

            // Initialize runs later through the wizard's dispatcher, so ParentChanged is hooked
            // only once that callback has run. A reparent before then does not re-run
            // doSelectedChange.
            owner.AsyncDispatcher.PostCallback("ActionColumnsTab.Initialize", (object param) =>
                {
                    this.Initialize();
                }, null, 50);
             this.Resize += on_Resize;

            // Built-ins go in first and saved user delimiters after them. This order lets
            // addValueToDelimiterItems treat indexes at or above the built-in count as user
            // entries.
            fillDelimiterTypeComboBox(Consts.ValueDelimiters, this.owner.Options.UserDelimiters);
            this.applyLanguage();
            this.UpdateDPI();
            doSelectedChange();
		}
		#endregion

        #region ApplyLanguage

	    /// <summary>
	    /// Replaces the designer's fixed English texts with localized resource strings.
	    /// </summary>
	    private void applyLanguage()
	    {
            checkBoxMergeNonEmptyValues.Text = ui.cbMergeNonEmptyValuesPropertiesCaption;
            checkBoxMergeUniqueValues.Text = ui.cbMergeUniqueValuesPropertiesCaption;
            labelCombinedColumnSelectedCount.Text = ui.lblCombinedColumnSelectedCountText;
            tableColumnName.Caption = ui.colCombineColumnColumnNameCaption;
            tableColumnDelimiter.Caption = ui.colCombineColumnDelimiterCaption;
            wizardStepControl.CaptionText = ui.txtActionColumnsTab; 
            buttonSelectAll.Text = ObroVik.AddIns.XLCombineRows.Localization.ui.btnSelectAll;
            buttonUnselectAll.Text = ObroVik.AddIns.XLCombineRows.Localization.ui.btnUnselectAll;

            Utils.SetTooltip(infoTipDelimiter, Localization.ui.superTipDelimiters);
	    }

        #endregion

        #region Public Methods

        /// <summary>
        /// Each call adds one more ParentChanged subscription.
        /// </summary>
        internal override void Initialize()
		{
			this.ParentChanged += on_ParentChanged;
		}

		/// <summary>
		/// validateTable reports bad input by throwing EAdxExcelAddinWarning. It returns false only
		/// when the aggregate-function message is not confirmed, and base validation runs only
		/// after the table passes.
		/// </summary>
		internal override bool Validate()
		{
            if (!validateTable())
                return false;

			return base.Validate();
		}

		/// <summary>
		/// With onlyRefreshText true and nodes already present, existing nodes keep their check and
		/// delimiter state and only their names are rewritten. The name loop assumes one node per
		/// range column, in the same order.
		/// </summary>
		internal void FillColumns(bool onlyRefreshText)
		{
			ActionProcess action = owner.ActionProcess;

            // Begin/EndLoadNodes brackets the batch of changes; finally guarantees EndLoadNodes
            // even if filling throws.
            table.BeginLoadNodes();

            try
            {
                if (!onlyRefreshText || table.Nodes.Count <= 0)
                {

                    table.Nodes.Clear();
                    foreach (ColumnData column in action.RangeColumns)
                    {
                        // Tag holds the ColumnData. updateNodes reads its Tag for visibility, and
                        // validateTable passes it into CombinedColumnsItem.
                        TableNode node = table.Nodes.Add(false, column, null);
                        node.Tag = column;
                    }

                }
                for (int i = 0; i < action.RangeColumns.Count; i++)
                {
                    table.Nodes[i].SetValue(tableColumnName, action.RangeColumns[i].Name);
                }
            }
            finally
            {
                table.EndLoadNodes();
            }
        }

		#endregion

		#region Private Methods

        /// <summary>
        /// Reapplies row visibility and the saved merge flags, then moves focus to the wizard's
        /// Next button. Setting Checked raises the checkbox handlers, which write the same values
        /// back to Options.
        /// </summary>
        private void doSelectedChange()
        {
            updateNodes();

            checkBoxMergeUniqueValues.Checked = owner.Options.MergeUniqueValues;
            checkBoxMergeNonEmptyValues.Checked = owner.Options.MergeNonEmptyValues;

            owner.buttonNext.Focus();
        }

        /// <summary>
        /// A row stays visible only while its ColumnData.Tag is null. Hidden rows are unchecked so
        /// they never reach CombinedColumns, and rows without a Tag are left unchanged.
        /// </summary>
        private void updateNodes()
        {
            try
            {
                table.BeginLoadNodes();

                foreach (TableNode node in table.Nodes)
                {
                    if (node.Tag != null)
                    {
                        node.Visible = (node.Tag as ColumnData).Tag == null;
                        if (!node.Visible)
                            node.Checked = false;
                    }
                }
            }
            finally
            {
                table.EndLoadNodes();
            }

            // Recounted after the batch so the label reflects the new visibility.
            refreshCountLabels();
        }

        /// <summary>
        /// Matches built-ins by exact, case-sensitive Text. Otherwise it builds a new delimiter
        /// whose Text is the input and whose value has each space symbol replaced by a real space.
        /// For example, space symbol, comma, space symbol yields the value " , " with Text
        /// unchanged.
        /// </summary>
        private ValueDelimiter parseDelimiters(string delimiter, bool isUserDelimiter = false)
		{
            foreach (var deli in Consts.ValueDelimiters)
			{
				if (deli.Text == delimiter)
					return deli;
			}

            return new ValueDelimiter(delimiter.Replace(Templates.Localization.ui.SymbolSpace, " "),
                delimiter,
                0, isUserDelimiter, false);
		}

		/// <summary>
		/// NodeCheckedChanged is detached during the loop so it does not rewrite UserDelimiters and
		/// the label per row. setNodeChecked handles the delimiter cells, hidden rows are skipped,
		/// and the label is refreshed once at the end.
		/// </summary>
		private void setAllColumnsChecked(bool checkedValue)
		{
			table.BeginLoadNodes();
			table.NodeCheckedChanged -= onTable_NodeCheckedChanged;
			try
			{
                foreach (TableNode node in this.table.Nodes)
                {
                    if (node.Visible)
                        setNodeChecked(node, checkedValue);
                }
			}
			finally
			{
				table.EndLoadNodes();
                table.NodeCheckedChanged += onTable_NodeCheckedChanged;
			}
			refreshCountLabels();
		}

        /// <summary>
        /// Both lists receive the same entries in the same order. Each user delimiter is parsed
        /// separately for each list, so non-built-ins become two distinct objects, while a saved
        /// text equal to a built-in's Text resolves to the built-in itself.
        /// </summary>
        private void fillDelimiterTypeComboBox(IEnumerable<ValueDelimiter> values, IEnumerable<string> userDelimiters = null)
		{
			tableColumnDelimiter.Items.Clear();
            comboBoxDelimiters.Items.Clear();

            foreach (var val in values)
			{
				tableColumnDelimiter.Items.Add(val);
                comboBoxDelimiters.Items.Add(val);
			}
            
            if (userDelimiters != null)
            {
                foreach (var userDel in userDelimiters)
                {
                    tableColumnDelimiter.Items.Add(parseDelimiters(userDel, true));
                    comboBoxDelimiters.Items.Add(parseDelimiters(userDel, true));
                }
            }

            // Tag holds the committed delimiter that validateTable saves; Value drives the visible
            // selection.
            comboBoxDelimiters.Tag = owner.Options.LastDelimiter;
            comboBoxDelimiters.Value = owner.Options.LastDelimiter;
		}

        /// <summary>
        /// Collects the ToString of every item flagged IsUserDefined, in list order, for
        /// persisting. Every combo item must be a ValueDelimiter, or the cast yields null and the
        /// flag read throws.
        /// </summary>
        private string[] getUserDelimiters()
        {
            var list = comboBoxDelimiters.Items;
            var userDelimineters = new List<string>();
            foreach (var item in list)
            {
                if ((item as ValueDelimiter).IsUserDefined == true)
                    userDelimineters.Add(item.ToString());
            }
            
            return userDelimineters.ToArray();
        }

        /// <summary>
        /// Comparison is case-insensitive, between each item's ToString and the value's Text, so a
        /// text already present only adds nothing and returns false. The passed object itself is
        /// flagged user-defined.
        /// </summary>
        private bool addValueToDelimiterItems(ValueDelimiter value)
        {
            if (value == null)
                return false;

            bool isAdded=false;

            var list = comboBoxDelimiters.Items;
            var stringList = new List<string>();
            foreach (var item in list)
            {
                stringList.Add(item.ToString().ToLowerInvariant());
            }
            var text = value.Text.ToLowerInvariant();
            if (!stringList.Contains(text))
            {
                // Once the combo holds more than TOTAL_DELIMITERS_COUNT items and some are
                // user-defined, the entry at the built-in count is removed before appending. That
                // entry is the oldest user delimiter, so the list keeps rotating rather than
                // growing.
                if (list.Count > Consts.TOTAL_DELIMITERS_COUNT && Consts.ValueDelimiters.Count < list.Count)
                    list.RemoveAt(Consts.ValueDelimiters.Count );
                value.IsUserDefined = true;
                list.Add(value);
                tableColumnDelimiter.Items.Add(value);
                isAdded = true;
            }

            return isAdded;
        }
		
		/// <summary>
		/// The first pass only validates: any checked row whose delimiter is null or an empty
		/// string gets focus and raises a warning, and zero checked rows raises another.
		/// CombinedColumns is therefore cleared only after all checks pass.
		/// </summary>
		private bool validateTable()
		{
            ActionProcess action = owner.ActionProcess;
			int selectedColsCount = 0;

			foreach (TableNode node in this.table.Nodes)
			{
				if (node.Checked)
				{
                    selectedColsCount++;
					object value = node.GetValue(tableColumnDelimiter);
					if (value == null || (value is string && string.IsNullOrEmpty(value as string)))
					{
						node.Focused = true;
                        throw new EAdxExcelAddinWarning(messages.msgWarningCombineColumnsFillDelimiter);
					}
				}
			}
		

            if (selectedColsCount < 1)
            { 
                 throw new EAdxExcelAddinWarning(messages.msgWarningCombineColumnsNoColumnsSelected);
            }

			action.CombinedColumns.Clear();

			// Rebuilt in table order, so CombinedColumns follows the row order shown.
			foreach (TableNode node in table.Nodes)
            {
                if (node.Checked)
                {
                    var item = node.GetValue(tableColumnDelimiter);
					// Free text typed into a cell arrives as a plain string and becomes a
					// user-defined delimiter whose value has real spaces for the space symbol.
					var delimiter = item is ValueDelimiter ? item as ValueDelimiter : new ValueDelimiter(item.ToString().Replace(Templates.Localization.ui.SymbolSpace, " "), item.ToString(),comboBoxDelimiters.Items.Count, true, false);
                    action.CombinedColumns.Add(new CombinedColumnsItem(
                        node.Tag as ColumnData,
						delimiter));
                }
			}

			// Tag rather than Text is saved because Tag is set only when a delimiter is committed
			// (Leave, ValueChanged, Alt+Enter), not on each keystroke.
			owner.Options.LastDelimiter = (comboBoxDelimiters.Tag as ValueDelimiter);
			owner.Options.Save();

            bool isAgregate = false;

            // The return only ends the current lambda call; ForEach still visits every item, and
            // the flag stays true once set.
            action.CombinedColumns.ForEach((item) =>
                { if (item.Delimiter.IsAgregateFunction) { isAgregate = true; return; } });
            if (isAgregate)
            {
                // The do-not-show choice is written back whatever the result. Any result other
                // than OK interrupts the action and fails validation.
                bool doNotShow = AppOptions.DoNotShowMessageArgumentsLimit;

                if (!doNotShow)
                {
                    DialogResult result = Common.Messages.ShowInformation(
                                  AddinImages.combine_rows_all_16_64,
                                  messages.msgAgregateFunctionArgsLimit,
                                  strings.ProductNameShort,
                                  System.Windows.Forms.MessageBoxButtons.OK,
                                  Templates.Localization.ui.DoNotShowThisMessageAgain,
                                  ref doNotShow);
                    AppOptions.DoNotShowMessageArgumentsLimit = doNotShow;

                    if (result != DialogResult.OK)
                    {
                        action.InterruptSearch();
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Checking keeps an existing delimiter and fills LastDelimiter only into an empty cell,
        /// unlike onTable_NodeCheckedChanged, which always overwrites. Unchecking clears the cell.
        /// </summary>
        private void setNodeChecked(TableNode node, bool checkedValue)
        {
            node.Checked = checkedValue;
            if (checkedValue)
            {
                if (node.GetValue(tableColumnDelimiter) == null)
                {
                    node.SetValue(tableColumnDelimiter, owner.Options.LastDelimiter);
                }
            }
            else
            {
                node.SetValue(tableColumnDelimiter, null);
            }
        }
        
        private int getVisibleNodesCount()
        { 
            int result = 0;
            foreach (TableNode node in table.Nodes)
            {
                if (node.Visible)
                    result++;
            }
            return result;
        }

        /// <summary>
        /// Shows checked rows against visible rows. For example, 2 of 5 visible rows checked gives
        /// the format arguments 2 and 5.
        /// </summary>
        private void refreshCountLabels()
        {
            labelCombinedColumnSelectedCount.Text = string.Format(Templates.Localization.ui.SelectedColumnsFormat,
                table.CheckedNodesCount,
                getVisibleNodesCount());
        }

        /// <summary>
        /// Overwrites the delimiter of every checked row. Rows hidden by updateNodes are already
        /// unchecked, so they are untouched.
        /// </summary>
        private void selectDelimiterToCheckedNodes(ValueDelimiter delimiter)
        {
            table.BeginLoadNodes();
            try
            {
                foreach (TableNode node in table.Nodes)
                {
                    if (node.Checked)
                    {
                        node.SetValue(tableColumnDelimiter, delimiter);
                    }
                }                
            }
            finally
            {
                table.EndLoadNodes();
            }
        }

        #endregion

        /// <summary>
        /// Caps the auto-height so the table's bottom stays a DPI-scaled offset above the parent's
        /// bottom; it needs a non-null Parent.
        /// </summary>
        private void resizeTree(Table treeList)
        {
            treeList.AutoHeightMaxValue = treeList.Parent.Height - treeList.Top -
                DPIUtils.GetDPISize(adxUtils.TreeListBottomOffset89, DPI);
        }
        

		#region Events

        private void on_Resize(object sender, EventArgs e)
		{
			resizeTree(table);
		}

		/// <summary>
		/// Detaching (Parent null) is ignored; each attach reapplies visibility and flags.
		/// </summary>
		private void on_ParentChanged(object sender, EventArgs e)
		{
            if (this.Parent == null)
                return;
            doSelectedChange();
		}

		/// <summary>
		/// The flag goes straight into Options and reaches storage on the next Options.Save in
		/// validateTable.
		/// </summary>
		private void onCheckBoxMergeNonEmpty_CheckedChanged(object sender, EventArgs e)
		{
			owner.Options.MergeNonEmptyValues = (sender as CheckBox).Checked;
		}

		private void onCheckBoxMergeUnique_CheckedChanged(object sender, EventArgs e)
		{
			owner.Options.MergeUniqueValues = (sender as CheckBox).Checked;
		}

        /// <summary>
        /// A typed string equal to a built-in's Text, ignoring case, is swapped for the built-in
        /// object before it is stored. Any other string is stored as typed.
        /// </summary>
        private void onTable_NodeValueChanging(object sender, TableValueChangingEventArgs e)
        {
            if (e.NewValue != null && e.NewValue is string)
            {
                foreach (var delim in Consts.ValueDelimiters)
                {
                    if (string.Compare((e.NewValue as string), delim.Text, true) == 0)
                    {
                        e.NewValue = delim;
						return;
                    }
                }
            }
        }

		/// <summary>
		/// The first built-in whose Text occurs in the cell decides the outcome: an exact match
		/// selects that built-in, while a longer text is parsed into a new delimiter that is not
		/// added to the lists. Only text containing no built-in is parsed and also appended to the
		/// lists.
		/// </summary>
		private void onTable_NodeValueChanged(object sender, TableValueChangedEventArgs e)
		{
            object value = e.Node.GetValue(tableColumnDelimiter);
            if (value != null)
            {
                ValueDelimiter deli = null;
                foreach (var item in Consts.ValueDelimiters)
                {
                    if (value.ToString().Contains(item.Text))
                    {
                        if (item.Text == value.ToString())
                        {
                            deli = item;
                            break;
                        } else
                        {
                            deli = parseDelimiters(value.ToString(),false);
                            break;
                        }
                    }
                }

                if (deli != null)
                {
                    owner.Options.LastDelimiter = deli;
                }
                else
				{
                     owner.Options.LastDelimiter = parseDelimiters(value.ToString(),false);
                     addValueToDelimiterItems(owner.Options.LastDelimiter);
				}

                owner.Options.UserDelimiters = getUserDelimiters();

                // Editing a delimiter selects its column. If this raises NodeCheckedChanged, that
                // handler writes LastDelimiter, which is already this delimiter.
                if (!e.Node.Checked)
                    e.Node.Checked = true;
            }
        }

        /// <summary>
        /// Hidden rows can never become checked, whether from a click, the header or code.
        /// </summary>
        private void onTable_NodeCheckedChanging(object sender, TableCheckedChangingEventArgs e)
        {
            if (!e.Node.Visible)
                e.Cancel = true;
        }

		private void onTable_NodeCheckedChanged(object sender, TableCheckedChangedEventArgs e)
		{
            // Header toggles are handled in bulk by onTable_HeaderCheckedChanged.
            if (e.CheckedFromHeader)
                return;

            owner.Options.UserDelimiters = getUserDelimiters();
			if (e.Node.Checked)
			{
                e.Node.SetValue(tableColumnDelimiter, owner.Options.LastDelimiter);
			}
			else
			{
                e.Node.SetValue(tableColumnDelimiter, null);
			}
			refreshCountLabels();
		}

		/// <summary>
		/// After the header flips all rows, visible checked rows get LastDelimiter and visible
		/// unchecked rows get their cell cleared, in one load batch.
		/// </summary>
		private void onTable_HeaderCheckedChanged(object sender, TableCheckedChangedEventArgs e)
        {
            table.BeginLoadNodes();
			try
			{
                foreach (TableNode node in this.table.Nodes)
                {
                    if (node.Visible)
					{
						if (node.Checked)
						{
                            node.SetValue(tableColumnDelimiter, owner.Options.LastDelimiter);
						}
						else
						{
                            node.SetValue(tableColumnDelimiter, null);
						}
					}
                }
			}
			finally
			{
				table.EndLoadNodes();
			}
			refreshCountLabels();
		}

		/// <summary>
		/// Only combo editors are handled. An empty editor is prefilled with LastDelimiter as both
		/// cell value and text, and the same filter and key handlers as comboBoxDelimiters are
		/// attached.
		/// </summary>
		private void onTable_BeforeEditorShown(object sender, TableEditorEventArgs e)
		{
			if (e.EditControl == null)
				return;
			if (!(e.EditControl is ComboBox))
				return;

			comboTreeEditor = e.EditControl as ComboBox;
			if (comboTreeEditor != null)
			{
				if (comboTreeEditor.Text == string.Empty)
				{
                    e.Node.SetValue(tableColumnDelimiter, owner.Options.LastDelimiter);
                    comboTreeEditor.Text = owner.Options.LastDelimiter.Text;
				}

				comboTreeEditor.FilterItem += onComboBoxDelimiters_FilterItem;
				comboTreeEditor.KeyDown += onComboBoxDelimiters_KeyDown;
			}
		}

		private void onTable_AfterEditorHide(object sender, EventArgs e)
		{
			if (comboTreeEditor != null)
			{
				comboTreeEditor.FilterItem -= onComboBoxDelimiters_FilterItem;
				comboTreeEditor.KeyDown -= onComboBoxDelimiters_KeyDown;
				comboTreeEditor = null;
			}
		}

		/// <summary>
		/// Alt+Enter selects a newline delimiter (value "\n", shown as the newline symbol) as both
		/// Tag and Value. Space inserts the localized space symbol at the caret instead of a
		/// literal space, and parseDelimiters later turns the symbol back into real spaces.
		/// </summary>
		private void onComboBoxDelimiters_KeyDown(object sender, KeyEventArgs e)
		{
			ComboBox comboBox = sender as ComboBox;
			if (comboBox != null)
			{
				if (e.Alt && e.KeyCode == Keys.Return)
				{
					comboBox.Tag = new ValueDelimiter("\n",
                        ObroVik.AddIns.Templates.Localization.ui.SymbolNewLine,
						(int)ValueDelimiterKind.vdkNewline, false, false);
					comboBox.Value = new ValueDelimiter("\n",
                        ObroVik.AddIns.Templates.Localization.ui.SymbolNewLine,
						(int)ValueDelimiterKind.vdkNewline, false, false);
					e.Handled = true;
					e.SuppressKeyPress = true;
				}

				string key = null;
                if (e.KeyCode == Keys.Space)
					key = ObroVik.AddIns.Templates.Localization.ui.SymbolSpace;

				if (!string.IsNullOrEmpty(key))
				{
					string text = comboBox.Text;
					int selectionStart = comboBox.InnerTextBox.SelectionStart;
					comboBox.Text = text.Insert(selectionStart, key);
                    // The caret moves past the inserted symbol so typing continues after it.
                    comboBox.InnerTextBox.SelectionStart = selectionStart + key.Length;
					e.Handled = true;
					e.SuppressKeyPress = true;
				}
			}
		}

		/// <summary>
		/// An empty box falls back to the first item. The text is then parsed, normalized to the
		/// delimiter's Text, added to the lists if new, persisted, committed to Tag and pushed into
		/// all checked rows.
		/// </summary>
		private void onComboBoxDelimiters_Leave(object sender, EventArgs e)
		{
            if (owner == null)
                return;
            if (owner.Options == null)
                return;

            string text = comboBoxDelimiters.Text;
            if (string.IsNullOrEmpty(text))
				text = comboBoxDelimiters.Items[0].ToString();

            owner.Options.LastDelimiter = parseDelimiters(text, false);
            comboBoxDelimiters.Text = owner.Options.LastDelimiter.Text;

            addValueToDelimiterItems(owner.Options.LastDelimiter);
            owner.Options.UserDelimiters = getUserDelimiters();

            comboBoxDelimiters.Tag = owner.Options.LastDelimiter;

            selectDelimiterToCheckedNodes(owner.Options.LastDelimiter);
		}

        /// <summary>
        /// Same commit sequence as Leave, without the empty-text fallback.
        /// </summary>
        private void onComboBoxDelimiters_ValueChanged(object sender, EventArgs e)
        {
            owner.Options.LastDelimiter = parseDelimiters(comboBoxDelimiters.Text, false);
            comboBoxDelimiters.Text = owner.Options.LastDelimiter.Text;

            addValueToDelimiterItems(owner.Options.LastDelimiter);
            owner.Options.UserDelimiters = getUserDelimiters();

            comboBoxDelimiters.Tag = owner.Options.LastDelimiter;

            selectDelimiterToCheckedNodes(owner.Options.LastDelimiter);
        }
        /// <summary>
        /// Live preview: each non-empty edit is pushed into checked rows but does not change
        /// LastDelimiter, the lists or Tag until ValueChanged or Leave.
        /// </summary>
        private void onComboBoxDelimiters_TextChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(comboBoxDelimiters.Text))
                return;
            selectDelimiterToCheckedNodes(parseDelimiters(comboBoxDelimiters.Text, false));
        }

        /// <summary>
        /// Hides popup delimiters whose Find rejects the search text; null or non-delimiter items
        /// are always shown.
        /// </summary>
        private void onComboBoxDelimiters_FilterItem(object sender, FitlerItemEventArgs e)
        {
            if (e.Item == null)
                return;
            if (!(e.Item is ValueDelimiter))
                return;

            e.Cancel = !(e.Item as ValueDelimiter).Find(e.SearchText);
        }

		private void onButtonSelectAll_Click(object sender, EventArgs e)
		{
			setAllColumnsChecked(true);
		}

		private void onButtonUnselectAll_Click(object sender, EventArgs e)
		{
			setAllColumnsChecked(false);
		}
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
        /// <summary>
        /// Captions and texts set on these controls in InitializeComponent are overwritten by
        /// applyLanguage during construction.
        /// </summary>
        private ObroVik.AddIns.Templates.CustomControls.WizardStepControl wizardStepControl;
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxMergeNonEmptyValues;
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxMergeUniqueValues;
        private ObroVik.AddIns.AdxControls.Label labelCombinedColumnSelectedCount;
        private ObroVik.AddIns.AdxControls.Label labelDelimiders;
        private ObroVik.AddIns.AdxControls.Table table;
        private ObroVik.AddIns.AdxControls.TableColumn tableColumnName;
        private ObroVik.AddIns.AdxControls.TableColumn tableColumnDelimiter;
        private ObroVik.AddIns.AdxControls.Button buttonUnselectAll;
        private ObroVik.AddIns.AdxControls.Button buttonSelectAll;
        private ObroVik.AddIns.AdxControls.ComboBox comboBoxDelimiters;
        private ObroVik.AddIns.AdxControls.InfoTip infoTipDuplicates;
        private ObroVik.AddIns.AdxControls.InfoTip infoTipDelimiter;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActionColumnsTab));
            this.wizardStepControl = new ObroVik.AddIns.Templates.CustomControls.WizardStepControl();
            this.checkBoxMergeNonEmptyValues = new ObroVik.AddIns.AdxControls.CheckBox();
            this.checkBoxMergeUniqueValues = new ObroVik.AddIns.AdxControls.CheckBox();
            this.labelCombinedColumnSelectedCount = new ObroVik.AddIns.AdxControls.Label();
            this.table = new ObroVik.AddIns.AdxControls.Table();
            this.tableColumnName = new ObroVik.AddIns.AdxControls.TableColumn();
            this.tableColumnDelimiter = new ObroVik.AddIns.AdxControls.TableColumn();
            this.buttonUnselectAll = new ObroVik.AddIns.AdxControls.Button();
            this.buttonSelectAll = new ObroVik.AddIns.AdxControls.Button();
            this.infoTipDuplicates = new ObroVik.AddIns.AdxControls.InfoTip();
            this.labelDelimiders = new ObroVik.AddIns.AdxControls.Label();
            this.comboBoxDelimiters = new ObroVik.AddIns.AdxControls.ComboBox();
            this.infoTipDelimiter = new ObroVik.AddIns.AdxControls.InfoTip();
            this.SuspendLayout();
            // 
            // wizardStepControl
            // 
            this.wizardStepControl.CaptionSuperToolTipImage = ((System.Drawing.Image)(AddinImages.combine_rows_step_3));
            this.wizardStepControl.CaptionText = "Choose columns with the values to merge";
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
            // checkBoxMergeNonEmptyValues
            // 
            this.checkBoxMergeNonEmptyValues.AutoSize = true;
            this.checkBoxMergeNonEmptyValues.Location = new System.Drawing.Point(199, 88);
            this.checkBoxMergeNonEmptyValues.Name = "checkBoxMergeNonEmptyValues";
            this.checkBoxMergeNonEmptyValues.Size = new System.Drawing.Size(106, 19);
            this.checkBoxMergeNonEmptyValues.TabIndex = 1;
            this.checkBoxMergeNonEmptyValues.Text = "Skip empty cells";
            this.checkBoxMergeNonEmptyValues.UseDefaultStyle = true;
            this.checkBoxMergeNonEmptyValues.CheckedChanged += new System.EventHandler(this.onCheckBoxMergeNonEmpty_CheckedChanged);
            // 
            // checkBoxMergeUniqueValues
            // 
            this.checkBoxMergeUniqueValues.AutoSize = true;
            this.checkBoxMergeUniqueValues.Location = new System.Drawing.Point(17, 88);
            this.checkBoxMergeUniqueValues.Name = "checkBoxMergeUniqueValues";
            this.checkBoxMergeUniqueValues.Size = new System.Drawing.Size(142, 19);
            this.checkBoxMergeUniqueValues.TabIndex = 0;
            this.checkBoxMergeUniqueValues.Text = "Delete duplicate values";
            this.checkBoxMergeUniqueValues.UseDefaultStyle = true;
            this.checkBoxMergeUniqueValues.CheckedChanged += new System.EventHandler(this.onCheckBoxMergeUnique_CheckedChanged);
            // 
            // labelCombinedColumnSelectedCount
            // 
            this.labelCombinedColumnSelectedCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.labelCombinedColumnSelectedCount.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelCombinedColumnSelectedCount.LabelType = ObroVik.AddIns.AdxControls.LabelType.Link;
            this.labelCombinedColumnSelectedCount.Location = new System.Drawing.Point(337, 351);
            this.labelCombinedColumnSelectedCount.MinimumSize = new System.Drawing.Size(22, 0);
            this.labelCombinedColumnSelectedCount.Name = "labelCombinedColumnSelectedCount";
            this.labelCombinedColumnSelectedCount.Size = new System.Drawing.Size(219, 15);
            this.labelCombinedColumnSelectedCount.TabIndex = 48;
            this.labelCombinedColumnSelectedCount.Text = "Selected columns: 0";
            this.labelCombinedColumnSelectedCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
            this.table.Columns.Add(this.tableColumnDelimiter);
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
            this.table.HeaderCheckedChanged += new ObroVik.AddIns.AdxControls.TableCheckedChangedEventHandler(this.onTable_HeaderCheckedChanged);
            this.table.NodeCheckedChanging += new ObroVik.AddIns.AdxControls.TableCheckedChangingEventHandler(this.onTable_NodeCheckedChanging);
            this.table.NodeCheckedChanged += new ObroVik.AddIns.AdxControls.TableCheckedChangedEventHandler(this.onTable_NodeCheckedChanged);
            this.table.NodeValueChanging += new ObroVik.AddIns.AdxControls.TableValueChangingEventHandler(this.onTable_NodeValueChanging);
            this.table.NodeValueChanged += new ObroVik.AddIns.AdxControls.TableValueChangedEventHandler(this.onTable_NodeValueChanged);
            this.table.BeforeEditorShown += new ObroVik.AddIns.AdxControls.TableEditorEventHandler(this.onTable_BeforeEditorShown);
            this.table.AfterEditorHide += new EventHandler(this.onTable_AfterEditorHide);
            // 
            // tableColumnName
            // 
            this.tableColumnName.AllowHighlightText = true;
            this.tableColumnName.AllowSort = false;
            this.tableColumnName.Caption = "Column Name";
            this.tableColumnName.Checked = false;
            this.tableColumnName.CheckState = System.Windows.Forms.CheckState.Unchecked;
            this.tableColumnName.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.Text;
            this.tableColumnName.FieldName = "Column Name";
            this.tableColumnName.Fixed = false;
            this.tableColumnName.FullSizeButtons = false;
            this.tableColumnName.Image = null;
            this.tableColumnName.ImageSprite = null;
            this.tableColumnName.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("tableColumnName.Items")));
            this.tableColumnName.MaxPopupItemsCount = 10;
            this.tableColumnName.MinimumWidth = 5;
            this.tableColumnName.NullValue = "";
            this.tableColumnName.ShowHeaderCheckBox = false;
            this.tableColumnName.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tableColumnName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tableColumnName.Visible = true;
            this.tableColumnName.Width = 160;
            // 
            // tableColumnDelimiter
            // 
            this.tableColumnDelimiter.AllowHighlightText = true;
            this.tableColumnDelimiter.AllowSort = false;
            this.tableColumnDelimiter.Caption = "Delimiter";
            this.tableColumnDelimiter.Checked = false;
            this.tableColumnDelimiter.CheckState = System.Windows.Forms.CheckState.Unchecked;
            this.tableColumnDelimiter.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.ComboBox;
            this.tableColumnDelimiter.FieldName = "Delimiter";
            this.tableColumnDelimiter.Fixed = false;
            this.tableColumnDelimiter.FullSizeButtons = false;
            this.tableColumnDelimiter.Image = null;
            this.tableColumnDelimiter.ImageSprite = null;
            this.tableColumnDelimiter.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("tableColumnDelimiter.Items")));
            this.tableColumnDelimiter.MaxPopupItemsCount = 10;
            this.tableColumnDelimiter.MinimumWidth = 5;
            this.tableColumnDelimiter.NullValue = "";
            this.tableColumnDelimiter.ShowHeaderCheckBox = false;
            this.tableColumnDelimiter.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tableColumnDelimiter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tableColumnDelimiter.Visible = true;
            this.tableColumnDelimiter.Width = 122;
            // 
            // buttonUnselectAll
            // 
            this.buttonUnselectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonUnselectAll.Badge = -1;
            this.buttonUnselectAll.BadgeImage = null;
            this.buttonUnselectAll.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonUnselectAll.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Link;
            this.buttonUnselectAll.DisabledBadgeImage = null;
            this.buttonUnselectAll.DisabledImage = null;
            this.buttonUnselectAll.DisableTableStyle = false;
            this.buttonUnselectAll.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonUnselectAll.Image = null;
            this.buttonUnselectAll.ImageSprite = null;
            this.buttonUnselectAll.Location = new System.Drawing.Point(124, 348);
            this.buttonUnselectAll.Name = "buttonUnselectAll";
            this.buttonUnselectAll.Size = new System.Drawing.Size(100, 24);
            this.buttonUnselectAll.TabIndex = 5;
            this.buttonUnselectAll.Text = "Unselect All";
            this.buttonUnselectAll.WithArrow = false;
            this.buttonUnselectAll.Click += new System.EventHandler(this.onButtonUnselectAll_Click);
            // 
            // buttonSelectAll
            // 
            this.buttonSelectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonSelectAll.Badge = -1;
            this.buttonSelectAll.BadgeImage = null;
            this.buttonSelectAll.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonSelectAll.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Link;
            this.buttonSelectAll.DisabledBadgeImage = null;
            this.buttonSelectAll.DisabledImage = null;
            this.buttonSelectAll.DisableTableStyle = false;
            this.buttonSelectAll.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonSelectAll.Image = null;
            this.buttonSelectAll.ImageSprite = null;
            this.buttonSelectAll.Location = new System.Drawing.Point(18, 348);
            this.buttonSelectAll.Name = "buttonSelectAll";
            this.buttonSelectAll.Size = new System.Drawing.Size(100, 24);
            this.buttonSelectAll.TabIndex = 4;
            this.buttonSelectAll.Text = "Select All";
            this.buttonSelectAll.WithArrow = false;
            this.buttonSelectAll.Click += new System.EventHandler(this.onButtonSelectAll_Click);
            // 
            // infoTipDuplicates
            // 
            this.infoTipDuplicates.AutoSize = true;
            this.infoTipDuplicates.BindControl = this.checkBoxMergeUniqueValues;
            this.infoTipDuplicates.InfoTipType = ObroVik.AddIns.AdxControls.InfoTipType.SuperTip;
            this.infoTipDuplicates.Location = new System.Drawing.Point(159, 90);
            this.infoTipDuplicates.Name = "infoTipDuplicates";
            this.infoTipDuplicates.ShowTopLeft = false;
            this.infoTipDuplicates.Size = new System.Drawing.Size(16, 16);
            this.infoTipDuplicates.SuperTipImage = ((System.Drawing.Image)(AddinImages.combine_rows_del_dupl_values));
            this.infoTipDuplicates.TabIndex = 51;
            this.infoTipDuplicates.TabStop = false;
            // 
            // labelDelimiders
            // 
            this.labelDelimiders.AutoSize = true;
            this.labelDelimiders.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelDelimiders.LabelType = ObroVik.AddIns.AdxControls.LabelType.Link;
            this.labelDelimiders.Location = new System.Drawing.Point(351, 90);
            this.labelDelimiders.MinimumSize = new System.Drawing.Size(22, 0);
            this.labelDelimiders.Name = "labelDelimiders";
            this.labelDelimiders.Size = new System.Drawing.Size(93, 15);
            this.labelDelimiders.TabIndex = 52;
            this.labelDelimiders.Text = "Choose delimiter:";
            // 
            // comboBoxDelimiters
            // 
            this.comboBoxDelimiters.AllowOnlyNumbers = false;
            this.comboBoxDelimiters.AllowPopupWhenTextChanged = true;
            this.comboBoxDelimiters.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxDelimiters.AutoResetErrorMode = true;
            this.comboBoxDelimiters.DescriptionWidthPercent = 65;
            this.comboBoxDelimiters.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.Empty;
            this.comboBoxDelimiters.IsDropDown = false;
            this.comboBoxDelimiters.IsSymbolsTyping = false;
            this.comboBoxDelimiters.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("comboBoxDelimiters.Items")));
            this.comboBoxDelimiters.Location = new System.Drawing.Point(468, 86);
            this.comboBoxDelimiters.MaxLength = 32767;
            this.comboBoxDelimiters.MaxPopupItemsCount = 10;
            this.comboBoxDelimiters.Name = "comboBoxDelimiters";
            this.comboBoxDelimiters.PasswordChar = '\0';
            this.comboBoxDelimiters.Placeholder = null;
            this.comboBoxDelimiters.SelectedIndex = -1;
            this.comboBoxDelimiters.ShowDescription = false;
            this.comboBoxDelimiters.ShowDropButton = true;
            this.comboBoxDelimiters.Size = new System.Drawing.Size(88, 24);
            this.comboBoxDelimiters.TabIndex = 2;
            this.comboBoxDelimiters.UseDefaultStyle = true;
            this.comboBoxDelimiters.Value = "";
            this.comboBoxDelimiters.ValueChanged += new System.EventHandler(this.onComboBoxDelimiters_ValueChanged);
            this.comboBoxDelimiters.FilterItem += new ObroVik.AddIns.AdxControls.FitlerItemsEventHandler(this.onComboBoxDelimiters_FilterItem);
            this.comboBoxDelimiters.TextChanged += new System.EventHandler(this.onComboBoxDelimiters_TextChanged);
            this.comboBoxDelimiters.KeyDown += new System.Windows.Forms.KeyEventHandler(this.onComboBoxDelimiters_KeyDown);
            this.comboBoxDelimiters.Leave += new System.EventHandler(this.onComboBoxDelimiters_Leave);
            // 
            // infoTipDelimiter
            // 
            this.infoTipDelimiter.AutoSize = true;
            this.infoTipDelimiter.BindControl = this.labelDelimiders;
            this.infoTipDelimiter.InfoTipType = ObroVik.AddIns.AdxControls.InfoTipType.SuperTip;
            this.infoTipDelimiter.Location = new System.Drawing.Point(448, 90);
            this.infoTipDelimiter.Name = "infoTipDelimiter";
            this.infoTipDelimiter.ShowTopLeft = false;
            this.infoTipDelimiter.Size = new System.Drawing.Size(16, 16);
            this.infoTipDelimiter.TabIndex = 53;
            this.infoTipDelimiter.TabStop = false;
            // 
            // ActionColumnsTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.infoTipDelimiter);
            this.Controls.Add(this.comboBoxDelimiters);
            this.Controls.Add(this.labelDelimiders);
            this.Controls.Add(this.infoTipDuplicates);
            this.Controls.Add(this.buttonUnselectAll);
            this.Controls.Add(this.buttonSelectAll);
            this.Controls.Add(this.table);
            this.Controls.Add(this.checkBoxMergeNonEmptyValues);
            this.Controls.Add(this.checkBoxMergeUniqueValues);
            this.Controls.Add(this.wizardStepControl);
            this.Controls.Add(this.labelCombinedColumnSelectedCount);
            this.Name = "ActionColumnsTab";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
