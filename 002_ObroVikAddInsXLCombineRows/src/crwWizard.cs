/*
 * Runs a four-step Excel wizard for combining rows. The user picks a table range, then key
 * columns, then action columns, and the last step runs the work through ActionProcess. Execute
 * checks the Office version, the active sheet and the selection, then shows the form modally and
 * records statistics and a result message. The ActiveTab property swaps lazily created tab
 * controls in and out of panelTabs, and the Next and Back handlers move between them by tab ID.
 * Range edits arrive through selectRangeController events, which push the current column list into
 * ActionProcess and both column tabs.
 */
namespace ObroVik.AddIns.XLCombineRows
{
  #region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.Styles;
using ObroVik.AddIns.XL;
using global::AddIns.Templates.Statistic;
using ObroVik.AddIns.XLCombineRows.Actions;
using ObroVik.AddIns.XLCombineRows.Classes;
using ObroVik.AddIns.XLCombineRows.Localization;

using Excel = Microsoft.Office.Interop.Excel;

  #endregion

  #region crwWizard

  /// <summary>
  /// Summary description for crwWizard.
  /// </summary>
  [ComVisible(false)]
  public class crwWizard : ElsaVia.FloatingForm
  {
    #region Constants

    internal const int MAX_SHOWED_KEY_COLUMNS_COUNT = 7;

    private const int WM_ACTIVATEAPP = 0x001C;
    private const int WM_USERCOMMAND = 0x04F2;

    #endregion

    #region private - data

    /// <summary>
    /// The tab currently hosted in panelTabs. Change it only through ActiveTab so the panel, the
    /// selection manager and the bottom buttons stay in step.
    /// </summary>
    private CustomTab activeTab;
    /// <summary>
    /// Each tab field stays null until its Get... method first creates it. Dispose disposes
    /// whichever tabs exist.
    /// </summary>
    private SelectTableTab selectTableTab;
    private KeyColumnsTab keyColumnsTab;
    private ActionColumnsTab actionColumnsTab;
    private FinishTab finishTab;

    /// <summary>
    /// Created in the constructor from Options. It receives the selected source item and the
    /// columns from the range events and does the combining in processdata.
    /// </summary>
    internal ActionProcess ActionProcess;
    /// <summary>
    /// Settings shared with ActionProcess. They are saved just before processing starts on step 3.
    /// </summary>
    public AppOptions Options;

    #endregion

    #region Designer - data

    private System.ComponentModel.IContainer components;
    private ObroVik.AddIns.AdxControls.Button buttonCancel;
    private ObroVik.AddIns.AdxControls.Panel panelTabs;
    private ObroVik.AddIns.AdxControls.BottomPanel panelBottom;
    private ObroVik.AddIns.AdxControls.Button buttonBack;
    internal ObroVik.AddIns.AdxControls.Button buttonNext;
    internal ObroVik.AddIns.Controllers.SelectRangeController selectRangeController;
    internal ObroVik.AddIns.Controllers.SelectRangeControllerItem selectRangeControllerItem;

    #endregion

    #region Properties

    /// <summary>
    /// Created first in the constructor because initialize posts a callback on it. DestroyHandle
    /// disposes it.
    /// </summary>
    internal ElsaVia.AsyncDispatcher AsyncDispatcher { get; private set; }

    internal CustomTab ActiveTab
    {
      get => activeTab;
      // The setter expects a non-null tab, because UpdateButtons and the final ResetDPI call both
      // dereference activeTab.
      set
      {
        // Reassigning the current tab returns here, so the tab is not removed, re-added or
        // rescaled.
        if (activeTab == value)
          return;

        // Layout stays suspended while the old tab leaves panelTabs and the new one joins, so the
        // panel lays out once.
        SuspendLayout();
        try
        {
          // restore old tab
          if (activeTab != null)
            panelTabs.Controls.Remove(activeTab);

          activeTab = value;
          // show new tab
          if (activeTab != null)
            panelTabs.Controls.Add(value);

          // enable/disable handlers
          if (activeTab == selectTableTab)
            base.SelectionManager.Enabled = true;
          else
            base.SelectionManager.Enabled = false;

          // Runs after activeTab is assigned, since it switches on the new tab's ID.
          UpdateButtons();
        }
        finally
        {
          ResumeLayout();
        }

        activeTab.ResetDPI(DPI, DPIFactor, true, false); // After ResumeLayout!
      }
    }

    #endregion

    #region AdxFloatingForm

    /// <summary>
    /// The order matters. AsyncDispatcher must exist before initialize, and Options and
    /// ActionProcess must exist before the first tab is shown.
    /// </summary>
    internal crwWizard (AddinManager manager)
    {
      AsyncDispatcher = new ElsaVia.AsyncDispatcher();

      this.InitializeComponent();

      FormBorderStyle = FormBorderStyle.Sizable;

      // set panel thread info initialization
      panelBottom.ThreadInfoProperties = Consts.GetThreadInfoProperties();
      
      Flat = false;
      EnableDock = false;

      // enables ENTER and ESC buttons
      AcceptButton = buttonNext;
      CancelButton = buttonCancel;

      // initialize only posts a callback delayed by 100 ms. That callback calls
      // ActiveTab.Initialize, which relies on ActiveTab having been assigned a few lines below by
      // the time it fires.
      initialize();                                  // controls initialization
      applyLanguage();                               // localize UI controls

      // Range events reaching onSelectRangeController_ItemAddressChanged are ignored while
      // ActionProcess is null, so it is built here before the controller item is linked to the tab
      // editors.
      Options = new AppOptions();
      ActionProcess = new ActionProcess(Options);
      // show work area
      ActiveTab = GetSelectTableTab();

      // A freshly read license state may disable Next and hide Back before the form is first
      // shown.
      using (var information = new AdxThreadInfo(Consts.GetThreadInfoProperties()))
        UpdateState(information);

      // set SelectRange controller proprties
      selectRangeController.MessagesIcon = AddinImages.combine_rows_all_16_64;
      selectRangeController.MessagesTitle = strings.ProductNameShort;

      selectRangeControllerItem.SelectOptions.RangeDialogTitle = strings.ProductNameShort;
      selectRangeControllerItem.SelectOptions.RangeDialogText = ui.PromptDialogSelectSearchRange;
      // The controller item edits the range text box on step 1 and the header check box on step 2.
      // Calling GetKeyColumnsTab here creates the step 2 tab before it is ever displayed.
      selectRangeControllerItem.RangeEditor = GetSelectTableTab().textBoxRange;
      selectRangeControllerItem.HeaderEditor = GetKeyColumnsTab().checkBoxHeader;

      panelBottom.AdxHelpLinkNeeded += onPanelBottom_HelpLinkNeeded;
    }

    /// <summary>
    /// The help button always gets the general product link. Other sources get the link for the
    /// current step, while the finish tab or a null tab leave e.Link unchanged.
    /// </summary>
    private void onPanelBottom_HelpLinkNeeded(object sender, HelpLinkNeededEventArgs e)
    {
      if (e.Source == HelpActionSource.AdxHelpButton)
      {
        e.Link = strings.ProductHelpLink;
        return;
      }

      if (ActiveTab == null)
        return;

      if (ActiveTab == selectTableTab)
        e.Link = strings.ProductHelpLinkStep1;
      else if (ActiveTab == keyColumnsTab)
        e.Link = strings.ProductHelpLinkStep2;
      else if (ActiveTab == actionColumnsTab)
        e.Link = strings.ProductHelpLinkStep3;
    }

    /// <summary>
    /// The active tab is hidden while the form rescales. OnDPIChanged makes it visible again.
    /// </summary>
    protected override void OnBeforeDPIChanged()
    {
      base.OnBeforeDPIChanged();

      if (ActiveTab != null)
        ActiveTab.Visible = false;
    }

    protected override void OnDPIChanged(int dpi, float dpiFactor)
    {
      base.OnDPIChanged(dpi, dpiFactor);

      // The finally block resumes layout and re-shows the tab even if ResetDPI throws.
      try
      {
        SuspendLayout();

        this.ResetDPI(dpi, dpiFactor, true, false);
      }
      finally
      {
        ResumeLayout();

        if(ActiveTab != null)
          ActiveTab.Visible = true;
      }
    }

    private void initialize()
    {
      AsyncDispatcher.PostCallback("crwWizard.Initialize", _ => ActiveTab.Initialize(), null, 100);
    }

    /// <summary>
    /// Sets the base captions. UpdateButtons later overwrites Text with a step suffix.
    /// </summary>
    private void applyLanguage()
    {
      Text = ui.CaptionWizard;
      buttonCancel.Text = ui.btnCancel;
      buttonNext.Text = ui.btnNext;
      buttonBack.Text = ui.btnBack;
    }
    #endregion

    #region FloatingTabs

    /// <summary>
    /// Lazily creates the tab, docks it to fill, scales it to the form's current DPI, and returns
    /// the same instance on later calls. The other three Get... methods follow the same pattern.
    /// </summary>
    internal SelectTableTab GetSelectTableTab()
    {
      if (this.selectTableTab == null)
      {
        this.selectTableTab = new SelectTableTab(this);
        this.selectTableTab.Dock = DockStyle.Fill;
        this.selectTableTab.ResetDPI(DPI, DPIFactor, true, false);
      }

      return this.selectTableTab;
    }
    internal KeyColumnsTab GetKeyColumnsTab()
    {
      if (this.keyColumnsTab == null)
      {
        this.keyColumnsTab = new KeyColumnsTab(this);
        this.keyColumnsTab.Dock = DockStyle.Fill;
        this.keyColumnsTab.ResetDPI(DPI, DPIFactor, true, false);
      }

      return this.keyColumnsTab;
    }
    internal ActionColumnsTab GetActionColumnsTab()
    {
      if (this.actionColumnsTab == null)
      {
        this.actionColumnsTab = new ActionColumnsTab(this);
        this.actionColumnsTab.Dock = DockStyle.Fill;
        this.actionColumnsTab.ResetDPI(DPI, DPIFactor, true, false);
      }

      return this.actionColumnsTab;
    }
    internal FinishTab GetFinishTab()
    {
      if (this.finishTab == null)
      {
        this.finishTab = new FinishTab(this);
        this.finishTab.Dock = DockStyle.Fill;
        this.finishTab.ResetDPI(DPI, DPIFactor, true, false);
      }

      return this.finishTab;
    }
    /// <summary>
    /// Both conditions must hold before anything changes. For example, Registered true, Activated
    /// false and TrialDays 0 disables Next and hides Back, but the same state with TrialDays 5
    /// changes nothing. Nothing here re-enables the buttons.
    /// </summary>
    internal void UpdateState(AdxThreadInfo info)
    {
      if (!info.RegisteredVersion || !info.ActivatedVersion)
        if (info.TrialDays < 1)
        {
          buttonNext.Enabled = false;
          buttonBack.Visible = false;
        }
    }
    /// <summary>
    /// Sets the buttons from the tab ID (1 select table, 2 key columns, 3 action columns, 4
    /// finish). Step 2 leaves Next's Enabled and Visible as they already are.
    /// </summary>
    internal void UpdateButtons()
    {
      switch (activeTab.ID)
      {
        case 1:
          buttonBack.Visible = false;
          buttonNext.Enabled = true;
          buttonNext.Visible = true;
          buttonNext.Text = ui.btnNext;
          buttonCancel.Text = ui.btnCancel;

          panelBottom.ShowBarMenu = true;
          break;
        case 2:
          buttonBack.Visible = true;
          buttonNext.Text = ui.btnNext;

          panelBottom.ShowBarMenu = true;
          break;
        case 3:
          buttonBack.Visible = true;
          // On step 3, Next shows the finish caption, because pressing it starts processing.
          buttonNext.Text = ui.btnNextToFinish;
          panelBottom.ShowBarMenu = true;
          break;
        // While processing only Cancel remains, relabelled as a stop button, and the bar menu is
        // hidden.
        case 4:
          buttonBack.Visible = false;
          buttonNext.Visible = false;
          buttonCancel.Text = ui.btnCancelToStop;
          buttonCancel.ButtonType = ButtonType.Success;

          panelBottom.ShowBarMenu = false;
          break;
      }

      // The caption joins ui.CaptionWizard, a dash and ui.CaptionStep formatted with the tab ID
      // and Consts.WizardStepsCount.
      Text = ui.CaptionWizard + " - " + string.Format(ui.CaptionStep, activeTab.ID, Consts.WizardStepsCount);
    }
    #endregion

    #region Dispose

    /// <summary>
    /// Disposes the dispatcher before the base handle is destroyed, so posted callbacks are stopped
    /// first.
    /// </summary>
    protected override void DestroyHandle()
    {
      AsyncDispatcher.Dispose();      // abort worker thread
      base.DestroyHandle(); // always call base implementation
    }

    #endregion

    #region Event handlers

    /// <summary>
    /// Back only exists on steps 2 and 3; steps 1 and 4 hide the button. After the move, focus goes
    /// through the tab to buttonNext so Enter keeps meaning Next.
    /// </summary>
    private void onButtonBack_Click(object sender, EventArgs e)
    {
      switch (activeTab.ID)
      {
        case 2:
          ActiveTab = GetSelectTableTab();
          break;
        case 3:
          ActiveTab = GetKeyColumnsTab();
          ActiveTab.Focus();
          buttonNext.Focus();
          break;
      }
    }

    /// <summary>
    /// Steps 1 and 2 advance only when the current tab validates. Step 3 saves Options and calls
    /// processdata, which sets DialogResult and so ends the modal dialog. Step 4 does nothing.
    /// </summary>
    private void onButtonNext_Click(object sender, EventArgs e)
    {
      try
      {
        switch (activeTab.ID)
        {
          case 1:
            if (ActiveTab.Validate())
            {
              ActiveTab = GetKeyColumnsTab();
              ActiveTab.Focus();
              buttonNext.Focus();
            }
            break;
          case 2:
            if (ActiveTab.Validate())
            {
              ActiveTab = GetActionColumnsTab();
              ActiveTab.Focus();
              buttonNext.Focus();
            }
            break;
          case 3:
            // The range tab must also pass. Because of &&, the action tab's check is skipped when
            // the range fails.
            if (GetSelectTableTab().Validate() && ActiveTab.Validate())
            {
              Options.Save();
              processdata();
            }
            break;
          case 4:
            break;
        }

        // Rescales whichever tab is now active, after any tab switch above.
        ActiveTab?.ResetDPI(DPI, DPIFactor, true, false);
      }
      catch (EAdxExcelAddinException theErr)
      {
        // Abort exceptions are only logged. Warnings become message boxes, with a dedicated
        // caption for the too-many-key-columns case. An invalid-range utility error shows the
        // generic select-a-valid-range warning, and any other add-in exception is rethrown.
        AddinManager.Logger.AddException("onButtonNext_Click()", theErr);
        if (theErr is EAdxExcelAddinAbortException)
        {
          // this is normal
        }
        else if (theErr is EAdxExcelAddinWarning)
        {
          if (theErr is Classes.EDRETooManyKeyColumnsWarning)
            Messages.ShowWarning(AddinImages.combine_rows_all_16_64
              , theErr.Message
              , Localization.messages.msgTooManykeyColumnsCaption);
          else
            Messages.ShowWarning(AddinImages.combine_rows_all_16_64
              , theErr.Message
              , strings.ProductNameShort);
        }
        else if (theErr is EAdxExcelUtilsException eaeUtilsErr && eaeUtilsErr.ErrorCode == EAdxExcelUtilsException.InvalidRange)
          Messages.ShowWarning(AddinImages.combine_rows_all_16_64, Templates.Localization.messages.WarningSelectValidRange, strings.ProductNameShort);
        else
          throw;
      }
      catch (Exception theErr)
      {
        // Non-add-in exceptions are logged and rethrown unchanged.
        AddinManager.Logger.AddException("onButtonNext_Click() finally", theErr);
        throw;
      }
    }
    private void onButtonCancel_Click(object sender, EventArgs e)
    {
      // GetFinishTab creates the finish tab if needed just for this comparison. A running search
      // is interrupted only when that tab is active.
      if (ActiveTab == GetFinishTab())
        ActionProcess.InterruptSearch();

      DialogResult = DialogResult.Cancel;
      Close();
    }

    private void on_KeyDown(object sender, KeyEventArgs e)
    {
      // Escape sets Cancel, which closes the modal form, unless the active tab reports an open
      // popup.
      var popupActive = ActiveTab?.IsPopupActive() ?? false;

      if (e.KeyCode == Keys.Escape && !popupActive)
        DialogResult = DialogResult.Cancel;
    }

    private void on_Shown(object sender, EventArgs e)
    {
      // Next gets focus on display, then the license check runs in a mode that cannot activate
      // when part of a collection.
      ActiveControl = buttonNext;

      new AdxThreadInfoCheck(true).Execute(Consts.GetThreadInfoProperties(), AdxThreadInfoCheck.DialogueMode.CantActivateIfCollection
        , DisplayModeParameters.Instance, true);
    }

    #endregion

    #region Methods

    /// <summary>
    /// Returns without showing the wizard on an unsupported Office version or when the active sheet
    /// is not a worksheet. Final sheets, multiple selected sheets, shared workbooks and bad input
    /// throw warnings, which the outer catch shows as messages.
    /// </summary>
    internal void Execute(ObroVik.MSO.ADXAddinModule module, IntPtr activeWindow)
    {
      DialogResult result = DialogResult.Cancel;

      try
      {
        if (!ObroVik.AddIns.Common.adxOfficeUtils.CheckSupportedOfficeVersion(module, strings.ProductNameShort
          , Consts.msgNotSupportedVersion, AddinImages.combine_rows_all_16_64))
          return;

        // check the active sheet
        object activeWorksheet = null;
        Excel.Window theActiveWindow = null;
        Excel.Workbook theActiveWorkbook = null;
        Excel.Sheets theActiveSheets = null;
        try
        {
          activeWorksheet = ObroVik.AddIns.XL.adxExcelUtils.Application.ActiveSheet;
          if (!adxWorksheetUtils.IsWorksheet(activeWorksheet))
            return;

          if (adxWorksheetUtils.IsFinal(activeWorksheet as Excel.Worksheet))
            throw new EAdxExcelAddinWarning(Templates.Localization.messages.MarkedAsFinal);

          theActiveWindow = ObroVik.AddIns.XL.adxExcelUtils.Application.ActiveWindow;
          theActiveWorkbook = ObroVik.AddIns.XL.adxExcelUtils.Application.ActiveWorkbook;
          theActiveSheets = theActiveWindow.SelectedSheets;
          if (theActiveWindow != null && theActiveSheets.Count > 1)
            throw new EAdxExcelAddinWarning(string.Format(Localization.messages.msgWarningMultipleSheetsSelected, theActiveWorkbook.Name, strings.ProductNameShort));

          if (adxWorkbookUtils.IsShared(theActiveWorkbook))
            throw new EAdxExcelAddinWarning(string.Format(Localization.messages.msgWarningCantProcessSharedWorkbook, strings.ProductNameShort, theActiveWorkbook.Name));
        }
        finally
        {
          // Releases each COM reference obtained so far. References never reached stay null and
          // are skipped.
          if (activeWorksheet != null)
            adxUtils.ReleaseComObject(activeWorksheet);
          activeWorksheet = null;

          if (theActiveWindow != null)
            adxUtils.ReleaseComObject(theActiveWindow);
          theActiveWindow = null;

          if (theActiveWorkbook != null)
            adxUtils.ReleaseComObject(theActiveWorkbook);
          theActiveWorkbook = null;

          if (theActiveSheets != null)
            adxUtils.ReleaseComObject(theActiveSheets);
          theActiveSheets = null;
        }

        // some checks
        checkInputData();

        try
        {
          // Blocks until the form closes. OK comes from ActionProcess.Run through processdata, and
          // Abort comes from on_FormClosing.
          result = base.ShowDialogEx(activeWindow, true);
          // statistics
          try
          {
            Addin addin = Addin.CombineRows;
            Statistic statistic = Statistic.GetInstance();
            // Each run counts a Start, and only an OK result also counts a Finish. For example,
            // two runs with one Cancel give Start +2 and Finish +1. A statistics failure is logged
            // and never stops the result message.
            if (statistic != null)
            {
              statistic[addin].Start++;
              if (result == DialogResult.OK)
                statistic[addin].Finish++;
              statistic.Save();
            }
          }
          catch (Exception theErr)
          {
            AddinManager.Logger.AddException("Execute() Statistic", theErr);
          }

          if (result == DialogResult.OK)
          {
            Messages.ShowInformation(ObroVik.AddIns.XL.adxExcelUtils.Application.MainWindowWrapper
              , AddinImages.combine_rows_all_16_64
              , ActionProcess.GetFinalMessage(), strings.ProductNameShort);
            new AdxThreadInfoCheck(AddinManager.IsCollection)
              .Execute(Consts.GetThreadInfoProperties(), AdxThreadInfoCheck.DialogueMode.CanActivateIfCollection, DisplayModeParameters.Instance, true);
          }
          else if (result == DialogResult.Abort)
            Messages.ShowInformation(ObroVik.AddIns.XL.adxExcelUtils.Application.MainWindowWrapper
              , AddinImages.combine_rows_all_16_64
              , Templates.Localization.messages.WarningAddInStopped, strings.ProductNameShort);
        }
        finally
        {
          // Runs even if the dialog throws. It restores the sheet's find options, re-enables
          // screen updating and turns interactive mode back on if it was off.
          adxWorksheetUtils.ResetFindOptions(ObroVik.AddIns.XL.adxExcelUtils.Application.ActiveSheet as Excel.Worksheet);

          ObroVik.AddIns.XL.adxExcelUtils.Application.ScreenUpdating = true;
          if (!ObroVik.AddIns.XL.adxExcelUtils.Application.Interactive)
            ObroVik.AddIns.XL.adxExcelUtils.Application.Interactive = true;
        }
      }
      catch (EAdxExcelAddinAbortException theErr)
      {
        AddinManager.Logger.AddException(@"Execute() EAdxExcelAddinAbortException", theErr);
      }
      catch (EAdxExcelAddinWarning theErr)
      {
        AddinManager.Logger.AddException(@"Execute() EAdxExcelAddinWarning", theErr);
        Messages.ShowWarning(AddinImages.combine_rows_all_16_64
          , theErr.Message
          , strings.ProductNameShort);
      }
    }

    /// <summary>
    /// Returns early, without setting DialogResult, when the version is unregistered or not
    /// activated and no trial days remain. Otherwise it makes the optional backup, runs
    /// ActionProcess and cleans up the backup.
    /// </summary>
    private void processdata()
    {
      using (var information = new AdxThreadInfo(Consts.GetThreadInfoProperties()))
      {
        if (!information.RegisteredVersion || !information.ActivatedVersion)
          if (information.TrialDays < 1)
            return;
      }

      // Defaults to true, so the outer finally still turns screen updating back on if reading the
      // setting throws.
      bool prevScreenUpdating = true;
      try
      {
        prevScreenUpdating = ObroVik.AddIns.XL.adxExcelUtils.Application.ScreenUpdating;
        ObroVik.AddIns.XL.adxExcelUtils.Application.ScreenUpdating = false;

        string backupName = String.Empty;
        try
        {
          // There are two backup modes: save to another location, or copy the sheet into the
          // workbook. If either backup fails, the method returns with DialogResult unchanged and
          // the wizard stays open.
          if (Options.BackupChecked)
          {
            Excel.Worksheet workSheet = null;
            try
            {
              if (Options.BackupAction == AutoBackupActions.AutoSaveToOtherLocation)
              {
                workSheet = ActionProcess.SourceItem.SelectedRange.GetWorksheet();
                if (AutoBackup.CreateBackup(null, ui.ribbonButtonCaption, workSheet, AddinImages.combine_rows_all_16_64, strings.ProductNameShort) == false)
                  return;
              }
              else
              {
                // create backup sheet with a copy of the whole sheet
                workSheet = ActionProcess.SourceItem.SelectedRange.GetWorksheet();
                if (ObroVik.AddIns.XL.adxExcelUtils.BackupWorksheet(workSheet, strings.ProductNameShort
                  , AddinImages.combine_rows_all_16_64, out backupName) == false)
                  return;
              }
            }
            finally
            {
              if (workSheet != null)
                adxUtils.ReleaseComObject(workSheet);
              workSheet = null;
            }
          }

          // Cleared before Run so that the check below reflects only this run.
          ActionProcess.DataChanged = false;
          // A result other than None closes the modal form and becomes the value of ShowDialogEx
          // in Execute.
          DialogResult = ActionProcess.Run();
        }
        catch (EAdxExcelAddinAbortException theErr)
        {
          AddinManager.Logger.AddException(@"Execute() EAdxExcelAddinAbortException", theErr);
        }
        catch (EAdxExcelAddinWarning theErr)
        {
          AddinManager.Logger.AddException(@"Execute() EAdxExcelAddinWarning", theErr);
          Messages.ShowWarning(AddinImages.combine_rows_all_16_64
            , theErr.Message
            , strings.ProductNameShort);
          // A warning during processing ends the wizard with Cancel, which also makes
          // on_FormClosed restore the start range.
          DialogResult = DialogResult.Cancel;
        }
        catch (Exception theErr)
        {
          AddinManager.Logger.AddException(@"Execute()", theErr);
          DialogResult = DialogResult.Cancel;
          throw;
        }

        // backupName is only filled by the in-workbook copy. For example, if the copy is made and
        // Run leaves DataChanged false, the copy is deleted again.
        if (!String.IsNullOrEmpty(backupName))
        {
          // delete backup if nothing was changed
          if (!ActionProcess.DataChanged)
            adxWorksheetUtils.Delete(backupName);
        }
      }
      finally
      {
        // restore excel settings
        ObroVik.AddIns.XL.adxExcelUtils.Application.ScreenUpdating = prevScreenUpdating;
      }
    }

    /// <summary>
    /// Throws a warning when the sheet's contents are protected, with the message chosen by Excel
    /// version (12 or later versus older). It also throws when the selection cannot be cast to a
    /// Range or has no CurrentRegion, such as when a shape is selected.
    /// </summary>
    private static void checkInputData()
    {
      Excel.Range selectedRange = null;
      Excel.Range region = null;
      Excel.Worksheet theSheet = null;

      try
      {
        theSheet = (Excel.Worksheet)ObroVik.AddIns.XL.adxExcelUtils.Application.ActiveSheet;
        if (theSheet.ProtectContents)
          throw new EAdxExcelAddinWarning(adxExcelUtils.Application.appVersion >= ExcelVersion.adxExcelVersion12 ? Templates.Localization.messages.ProtectedSheet : Templates.Localization.messages.ProtectedSheetExcel2000);

        try
        {
          selectedRange = (Excel.Range)ObroVik.AddIns.XL.adxExcelUtils.Application.Selection;
          region = selectedRange.CurrentRegion;
        }
        catch
        {
          throw new EAdxExcelAddinWarning(string.Format(Localization.messages.msgErrorWrongSelection, strings.ProductNameShort));
        }
      }
      finally
      {
        // Called for all three references, including any still null when an exception occurred
        // earlier.
        adxUtils.ReleaseComObject(theSheet);
        adxUtils.ReleaseComObject(selectedRange);
        adxUtils.ReleaseComObject(region);
      }
    }

    private void on_FormClosing(object sender, FormClosingEventArgs e)
    {
      // When the search was stopped, the close result becomes Abort, and Execute then reports that
      // the add-in stopped.
      if (ActionProcess.searchStopped)
        DialogResult = DialogResult.Abort;
    }

    private void on_FormClosed(object sender, FormClosedEventArgs e)
    {
      // Only a Cancel result puts the Excel selection back to the range saved at start.
      if (DialogResult == DialogResult.Cancel)
        selectRangeController.RestoreStartRange();
    }

    private void on_KeyUp(object sender, KeyEventArgs e)
    {
      // KeyPreview is on, so the form sees F1 before any child control and routes it to the bottom
      // panel's help.
      if (e.KeyCode == Keys.F1)
      {
        panelBottom.RaiseF1Click();
      }
    }

    /// <summary>
    /// Copies the column data from the controller item into ActionProcess, then refreshes both
    /// column tabs, creating them if needed. A true flag asks the tabs only to refresh text.
    /// </summary>
    private void fillColumns(bool onlyRefreshText)
    {
      ActionProcess.RangeColumns = selectRangeControllerItem.GetColumnsData();
      GetKeyColumnsTab().FillColumns(onlyRefreshText);
      GetActionColumnsTab().FillColumns(onlyRefreshText);
    }

    #endregion

    #region Select range controller
    /// <summary>
    /// On a new address, the item becomes ActionProcess's source. The range field's tip is updated
    /// only while step 1 is visible, and the columns are rebuilt in full.
    /// </summary>
    private void onSelectRangeController_ItemAddressChanged(object sender, AddressChangedEventArgs e)
    {
      if (ActionProcess == null)
        return;

      ActionProcess.SourceItem = selectRangeControllerItem;
      if (ActiveTab == selectTableTab && selectTableTab != null)
      {
        // update the tip of the range field
        selectTableTab.UpdateTipState();
      }
      // fill the columns from the range
      fillColumns(false);
    }

    private void onSelectRangeController_ItemHeaderRowsCountChanged(object sender, HeaderRowsCountChangedEventArgs e)
    {
      if (ActionProcess == null)
        return;

      // A header row count change keeps the same columns and only refreshes their text.
      fillColumns(true);
    }

    #endregion

    #region Dispose

    /// <summary>
    /// ActionProcess and the tabs are disposed and their fields nulled whatever the value of
    /// disposing. Designer components are disposed only when disposing is true, and the base runs
    /// last.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (ActionProcess != null)
        ActionProcess.Dispose();

      ActionProcess = null;

      if (Options != null)
        Options = null;

      if (null != selectTableTab)
        selectTableTab.Dispose();
      selectTableTab = null;

      if (null != keyColumnsTab)
        keyColumnsTab.Dispose();
      keyColumnsTab = null;

      if (null != actionColumnsTab)
        actionColumnsTab.Dispose();
      actionColumnsTab = null;

      if (null != finishTab)
        finishTab.Dispose();
      finishTab = null;

      if (disposing && components != null)
      {
        components.Dispose();
      }

      base.Dispose(disposing);
    }
    #endregion

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      ComponentResourceManager resources = new ComponentResourceManager(typeof(crwWizard));
      this.buttonCancel = new ObroVik.AddIns.AdxControls.Button();
      this.panelTabs = new ObroVik.AddIns.AdxControls.Panel();
      this.buttonNext = new ObroVik.AddIns.AdxControls.Button();
      this.panelBottom = new ObroVik.AddIns.AdxControls.BottomPanel();
      this.buttonBack = new ObroVik.AddIns.AdxControls.Button();
      this.selectRangeController = new ObroVik.AddIns.Controllers.SelectRangeController();
      this.selectRangeControllerItem = new ObroVik.AddIns.Controllers.SelectRangeControllerItem();
      this.panelBottom.SuspendLayout();
      this.SuspendLayout();
      // 
      // buttonCancel
      // 
      this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.buttonCancel.Badge = -1;
      this.buttonCancel.BadgeImage = null;
      this.buttonCancel.BadgePaddings = new Padding(0);
      this.buttonCancel.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Normal;
      this.buttonCancel.DialogResult = DialogResult.Cancel;
      this.buttonCancel.DisabledBadgeImage = null;
      this.buttonCancel.DisabledImage = null;
      this.buttonCancel.DisableTableStyle = false;
      this.buttonCancel.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 204);
      this.buttonCancel.Image = null;
      this.buttonCancel.ImageSprite = null;
      this.buttonCancel.Location = new Point(508, 14);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new Size(78, 24);
      this.buttonCancel.TabIndex = 12;
      this.buttonCancel.Text = "Cancel";
      this.buttonCancel.WithArrow = false;
      this.buttonCancel.Click += new EventHandler(this.onButtonCancel_Click);
      // 
      // panelTabs
      // 
      this.panelTabs.Dock = DockStyle.Fill;
      this.panelTabs.Location = new Point(0, 0);
      this.panelTabs.Name = "panelTabs";
      this.panelTabs.PanelType = ObroVik.AddIns.AdxControls.PanelType.Transparent;
      this.panelTabs.Size = new Size(604, 438);
      this.panelTabs.TabIndex = 2;
      this.panelTabs.Text = null;
      // 
      // buttonNext
      // 
      this.buttonNext.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.buttonNext.Badge = -1;
      this.buttonNext.BadgeImage = null;
      this.buttonNext.BadgePaddings = new Padding(0);
      this.buttonNext.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Success;
      this.buttonNext.DisabledBadgeImage = null;
      this.buttonNext.DisabledImage = null;
      this.buttonNext.DisableTableStyle = false;
      this.buttonNext.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 204);
      this.buttonNext.Image = null;
      this.buttonNext.ImageSprite = null;
      this.buttonNext.Location = new Point(424, 14);
      this.buttonNext.Name = "buttonNext";
      this.buttonNext.Size = new Size(78, 24);
      this.buttonNext.TabIndex = 11;
      this.buttonNext.Text = "Next >";
      this.buttonNext.WithArrow = false;
      this.buttonNext.Click += new System.EventHandler(this.onButtonNext_Click);
      // 
      // panelBottom
      // 
      this.panelBottom.AdditionalLeftIndent = 0;
      this.panelBottom.AutoCheckThreatInfo = true;
      this.panelBottom.BackColor = Color.Transparent;
      this.panelBottom.Controls.Add(this.buttonCancel);
      this.panelBottom.Controls.Add(this.buttonNext);
      this.panelBottom.Controls.Add(this.buttonBack);
      this.panelBottom.Dock = DockStyle.Bottom;
      this.panelBottom.Location = new Point(0, 438);
      this.panelBottom.Name = "panelBottom";
      this.panelBottom.NeverShowActivateButton = false;
      this.panelBottom.ShowAboutButton = true;
      this.panelBottom.ShowActivateButton = false;
      this.panelBottom.ShowBarMenu = true;
      this.panelBottom.ShowCollectionHelp = false;
      this.panelBottom.ShowHelpButton = true;
      this.panelBottom.ShowHomeButton = false;
      this.panelBottom.ShowLogoButton = false;
      this.panelBottom.ShowNoticeButton = false;
      this.panelBottom.ShowOptionsButton = false;
      this.panelBottom.ShowSupportButton = true;
      this.panelBottom.Size = new Size(604, 49);
      this.panelBottom.TabIndex = 1;
      this.panelBottom.ThreadInfoProperties = null;
      // 
      // buttonBack
      // 
      this.buttonBack.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.buttonBack.Badge = -1;
      this.buttonBack.BadgeImage = null;
      this.buttonBack.BadgePaddings = new Padding(0);
      this.buttonBack.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Normal;
      this.buttonBack.DisabledBadgeImage = null;
      this.buttonBack.DisabledImage = null;
      this.buttonBack.DisableTableStyle = false;
      this.buttonBack.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 204);
      this.buttonBack.Image = null;
      this.buttonBack.ImageSprite = null;
      this.buttonBack.Location = new Point(340, 14);
      this.buttonBack.Name = "buttonBack";
      this.buttonBack.Size = new Size(78, 24);
      this.buttonBack.TabIndex = 10;
      this.buttonBack.Text = "< Back";
      this.buttonBack.WithArrow = false;
      this.buttonBack.Click += new EventHandler(this.onButtonBack_Click);
      // 
      // selectRangeController
      // 
      this.selectRangeController.IsSelectionManagerOnlyForFocused = false;
      this.selectRangeController.Items.Add(this.selectRangeControllerItem);
      this.selectRangeController.MessagesTitle = null;
      this.selectRangeController.ParentForm = this;
      this.selectRangeController.ItemAddressChanged += new ObroVik.AddIns.Controllers.AddressChangedEventHandler(this.onSelectRangeController_ItemAddressChanged);
      this.selectRangeController.ItemHeaderRowsCountChanged += new ObroVik.AddIns.Controllers.HeaderRowsCountChangedEventHandler(this.onSelectRangeController_ItemHeaderRowsCountChanged);
      // 
      // selectRangeControllerItem
      // 
      this.selectRangeControllerItem.AddressOptions.Absolute = false;
      this.selectRangeControllerItem.AddressOptions.External = false;
      this.selectRangeControllerItem.AddressOptions.ShowBookName = true;
      this.selectRangeControllerItem.ExternalAddressOptions.Absolute = false;
      this.selectRangeControllerItem.ExternalAddressOptions.External = true;
      this.selectRangeControllerItem.ExternalAddressOptions.ShowBookName = true;
      this.selectRangeControllerItem.ExternalSheetAddressOptions.Absolute = false;
      this.selectRangeControllerItem.ExternalSheetAddressOptions.External = true;
      this.selectRangeControllerItem.ExternalSheetAddressOptions.ShowBookName = false;
      this.selectRangeControllerItem.IsInitial = true;
      this.selectRangeControllerItem.SelectOptions.AllowMultiareas = false;
      this.selectRangeControllerItem.SelectOptions.AutoDetectHeader = true;
      this.selectRangeControllerItem.SelectOptions.AutoExpand = true;
      this.selectRangeControllerItem.SelectOptions.AutoSelect = true;
      this.selectRangeControllerItem.SelectOptions.CropAfterSelect = true;
      this.selectRangeControllerItem.SelectOptions.CropOnlyEntireRowOrColumn = false;
      this.selectRangeControllerItem.SelectOptions.CropUsedDataRange = false;
      this.selectRangeControllerItem.SelectOptions.ExpandIntoSheetUsedRange = false;
      this.selectRangeControllerItem.SelectOptions.NullNotIntersectedUsedRange = false;
      this.selectRangeControllerItem.SelectOptions.OneCell = false;
      this.selectRangeControllerItem.SelectOptions.OneColumn = false;
      this.selectRangeControllerItem.SelectOptions.OnlyCurrentSheet = false;
      this.selectRangeControllerItem.SelectOptions.OnlyCurrentWorkbook = false;
      this.selectRangeControllerItem.SelectOptions.RangeDialogText = null;
      this.selectRangeControllerItem.SelectOptions.RangeDialogTitle = null;
      this.selectRangeControllerItem.SelectOptions.SelectionChangeEventEnabled = false;
      this.selectRangeControllerItem.SelectRangeIfDialogCancelled = true;
      this.selectRangeControllerItem.SelectRangeOnFocus = true;      this.selectRangeControllerItem.ShowButtonsOnlyFocused = false;
      this.selectRangeControllerItem.ShowExpandRangeButton = true;
      this.selectRangeControllerItem.ShowSelectRangeButton = true;
      this.selectRangeControllerItem.ValidateOnTextChanged = true;
      this.selectRangeControllerItem.ValidateOptions.AllowDates = false;
      this.selectRangeControllerItem.ValidateOptions.AllowedFunctions = new string[0];
      this.selectRangeControllerItem.ValidateOptions.AllowFunctions = false;
      this.selectRangeControllerItem.ValidateOptions.AllowIntegers = false;
      this.selectRangeControllerItem.ValidateOptions.Enabled = true;
      this.selectRangeControllerItem.ValidateOptions.MaxDate = new DateTime(9999, 12, 31, 23, 59, 59, 0);
      this.selectRangeControllerItem.ValidateOptions.MaxIntegerValue = 2147483647;
      this.selectRangeControllerItem.ValidateOptions.MinDate = new DateTime(1903, 12, 31, 0, 0, 0, 0);
      // 
      // crwWizard
      // 
      this.AutoScaleDimensions = new SizeF(96F, 96F);
      this.AutoScaleMode = AutoScaleMode.Dpi;
      this.BackColor = Color.FromArgb(250, 250, 250);
      this.ClientSize = new Size(604, 487);
      this.Controls.Add(this.panelTabs);
      this.Controls.Add(this.panelBottom);
      this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
      this.KeyPreview = true;
      this.MinimumSize = new System.Drawing.Size(620, 526);
      this.Name = "crwWizard";
      this.ShowInTaskbar = true;
      this.Text = "Wizard";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.on_FormClosing);
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.on_FormClosed);
      this.Shown += new System.EventHandler(this.on_Shown);
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.on_KeyDown);
      this.KeyUp += new KeyEventHandler(this.on_KeyUp);
      this.panelBottom.ResumeLayout(false);
      this.panelBottom.PerformLayout();
      this.ResumeLayout(false);
    }
    #endregion

    #region Structures

    /// <summary>
    /// Holds one Excel range plus a snapshot of it, so that Changed can tell whether the range
    /// moved since the last ResetChanged.
    /// </summary>
    internal class SelectedSource
    {
      private Excel.Range range;
      private Excel.Range rangeOld;

      public Excel.Range Range
      {
        get { return range; }
        // The setter takes ownership of value. If it covers the same cells as the current range,
        // value is released and the current one kept; otherwise the old range is released and
        // replaced.
        set
        {
          if (adxRangeUtils.SameRange(range, value))
          {
            if (value != null)
              adxUtils.ReleaseComObject(value);
            value = null;
            return;
          }

          if (range != null)
            adxUtils.ReleaseComObject(range);
          range = null;
          range = value;
        }
      } // set Range

      public bool Changed
      {
        // Both null gives false, a range with no snapshot gives true, and a range equal to the
        // snapshot gives false.
        get { return ((Range != null) || (rangeOld != null)) && !adxRangeUtils.SameRange(Range, rangeOld); }
      } // get Changed

      public void ResetChanged()
      {
        if (rangeOld != null)
          adxUtils.ReleaseComObject(rangeOld);
        rangeOld = null;

        // Requires Range to be non-null. The zero offset yields a separate Range object for the
        // same cells, so the snapshot can be released on its own.
        rangeOld = Range.get_Offset(0, Type.Missing);
      } // ResetChanged

      /// <summary>
      /// Releases both the current range and the snapshot, then nulls both fields.
      /// </summary>
      public void Dispose()
      {
        if (Range != null)
          adxUtils.ReleaseComObject(Range);
        range = null;

        if (rangeOld != null)
          adxUtils.ReleaseComObject(rangeOld);
        rangeOld = null;
      }
    }

    #endregion
  }
  #endregion
}
