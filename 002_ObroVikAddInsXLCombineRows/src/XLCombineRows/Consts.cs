/*
 * Gathers the add-in's fixed settings in one static class: product names, registry key paths, help
 * and license file locations, support addresses, trial limits, the user-facing message texts and
 * the list of value delimiters. Most members are compile-time constants built by concatenating
 * other constants, so changing a base part such as ProductNameShort changes every name, path and
 * message built from it. The message strings contain numbered placeholders that callers fill with
 * String.Format. The mutable state is limited to the settable static properties for registration
 * data and the license file name, plus a non-readonly message field; these are shared by the whole
 * process.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using Microsoft.Win32;
using ObroVik.Addins.Common;
using Excel = Microsoft.Office.Interop.Excel;
using XLCombineRows.Classes;

namespace XLCombineRows
{
    public static class Consts
    {
        public const string ProtKey = "Add-in Express\\Excel Add-ins Collection";
        public const string ProductKeyPrefix = "EACL2";

        public const string ProductBuyPage = "http://www.addins.example/purchase/index.php?r1=purchase&r2=excel-collection&r3=about";

        public const string ProductHomePage = "http://www.addins.example/excel-addins-collection/index.php";

        public const string ProductUninstallCode = "{AA3C0565-C5BC-4643-8108-B0AD44C39298}";

        public const string ProductHostName = " for Microsoft Excel";
        public const string ProductHostNameShort = " for Excel";

        public const string ProductNameIxnenexPrefix = "IxneNex.com";
        public const string ProductNameShort = "Combine Rows Wizard";
        /// <summary>
        /// Composed at compile time, ProductName reads "Combine Rows Wizard for Microsoft Excel",
        /// and ProductDir below has the same value.
        /// </summary>
        public const string ProductName = ProductNameShort + ProductHostName;
        /// <summary>
        /// Gives "IxneNex.com Combine Rows Wizard for Microsoft Excel".
        /// </summary>
        public const string ProductNameLong = ProductNameIxnenexPrefix + " " + ProductNameShort + ProductHostName;

        public const string ProductSupportPage = "http://www.addins.example/support/";

        public const string ProductDir = ProductNameShort + ProductHostName;
        /// <summary>
        /// ProductDirFull nests the product directory under "Add-in Express" with a single
        /// backslash, giving a relative path with no drive or root.
        /// </summary>
        public const string ProductDirFull = "Add-in Express" + @"\" + ProductDir;

        public static readonly RegistryKey ProtKeyRootKey = Registry.CurrentUser; // HKCU
        /// <summary>
        /// Combined with ProtKeyRootKey, this points to HKCU\SOFTWARE\Add-in Express\Excel Add-ins
        /// Collection, because ProtKey already carries the inner backslash.
        /// </summary>
        public const string ProtKeyFullPath = @"SOFTWARE\" + ProtKey; // registry path w/o HKCU/HKLM
        /// <summary>
        /// RegName, RegCode and ActCode are plain auto-properties with no default, so they stay
        /// null until something assigns them, and any assignment is visible process-wide.
        /// </summary>
        public static string RegName { get; set; }
        public static string RegCode { get; set; }
        public static string ActCode { get; set; }
        public const string ProtLicenseNameValue = "RegistrationName"; 

        /// <summary>
        /// Uses the short host name, so this gives "Software\Add-in Express\Combine Rows Wizard for
        /// Excel\Options"; FormsSubKey starts with a backslash so it can be appended directly to
        /// this path.
        /// </summary>
        public const string OptionsKey = "Software\\" + "Add-in Express" + @"\" + ProductNameShort + ProductHostNameShort + @"\Options";
        public const string FormsSubKey = @"\Forms";

        /// <summary>
        /// Maps the registered flag to a one-letter suffix: false gives "T", true gives "R". Both
        /// bool keys are present, so indexing with any bool value finds an entry.
        /// </summary>
        public static readonly Dictionary<bool, string> RegSuffixes = new Dictionary<bool, string> {
            { false, "T" },
            { true,  "R" }
        };
        /// <summary>
        /// A static field rather than a const, so it can be reassigned at runtime; the text uses
        /// "\n" line breaks and leading spaces for layout.
        /// </summary>
        internal static string msgAdxThreadError =
        "   The add-in cannot load one of its dlls. \n" +
        "   Please close Excel and try to reinstall the add-in. \n\n" +
        "   If this does not help, please contact us at: support@addins.example";


        // Add-ins collection

        public static string ProductNameWithCollectionName
        {
            get
            {
                // Built on each read, for example "Combine Rows Wizard for Microsoft Excel
                // (IxneNex.com Excel Collection)".
                return String.Format("{0} ({1})", ProductName, ProductCollection_Name);
            }
        }

        /// <summary>
        /// Returns a fixed literal on every read, so it behaves like a constant even though it is a
        /// property.
        /// </summary>
        public static string ProductCollection_Name
        {
            get { return "IxneNex.com Excel Collection"; }
        }

        public const bool ProductCollection_State = true;

        public const string ProductCollection_StateSuffixName = "C";

        /// <summary>
        /// Defaults to "license.rtf" but the public setter lets any code replace the file name for
        /// the rest of the process.
        /// </summary>
        private static string _ProductLicense = "license.rtf";

        public static string ProductLicense
        {
            get { return _ProductLicense; }
            set { _ProductLicense = value; }
        }

        private const string productHelpFileName = "help.chm";

        /// <summary>
        /// Recomputed on every read by joining the application directory from
        /// adxUtils.GetAppDirectory() with "help.chm"; whether the file exists is not checked here.
        /// </summary>
        public static string ProductHelpFilePath
        {
            get { return System.IO.Path.Combine(adxUtils.GetAppDirectory(), productHelpFileName); }
        }

        private static string productCollectionHelpFileName = "help_cl.chm";

        /// <summary>
        /// Same pattern as ProductHelpFilePath but with "help_cl.chm", the collection-wide help
        /// file.
        /// </summary>
        public static string ProductCollectionHelpFilePath
        {
            get { return System.IO.Path.Combine(adxUtils.GetAppDirectory(), productCollectionHelpFileName); }
        }

        /// <summary>
        /// Built on every read by passing the collection name and the fixed string "12.2.0" to
        /// adxOfficeUtils.GetNotSupportedVersionCollectionMessage, which supplies the wording.
        /// </summary>
        public static string msgNotSupportedVersion
        {
            get
            {
                string strMsg = String.Empty;
                strMsg = adxOfficeUtils.GetNotSupportedVersionCollectionMessage(ProductCollection_Name, "12.2.0");
                return strMsg;
            }
        }

        public const string SupportMailAddress = "support@addins.example";

        public const string SupportProductNameInternal = "combinerows.net";

        /// <summary>
        /// Two placeholders: {0} fills the addin query value and {1} fills the version value. The
        /// mailto template below takes the address, subject and body in that order.
        /// </summary>
        public const string SupportWebsiteRequestURI =
        "http://www.addins.example/support/index.php?addin={0}&version={1}";

        public const string SupportEmailRequestURI = "mailto:{0}?subject={1}&body={2}";

        public const string BugReportSupportMail = "bug-report@addins.example";

        /// <summary>
        /// Name of a registry value, paired with a default of false for the bug-report setting.
        /// </summary>
        public const string BugReportActivated_RegValue = "BugReport.Activated";
        public const bool BugReportActivated_Default = false;

        #region Messages

        // Messages delivered to user
        public const string msgWorksheetOptionTransitionExpEval =
        "The Combine Rows Wizard can not process data on the sheet \"{0}\" where option \"Transition formula evaluation\" is selected.\n\n" +
        "Click \"Yes\" if you want the add-in to clear this option automatically.\n" +
        "Or, click \"No\", close the add-in's window, go to \"{1}\"\n" +
        "and clear \"Transition Formula Evaluation\" check box.";
        /// <summary>
        /// These three menu paths are alternatives for the {1} placeholder of the
        /// transition-formula message, one per Excel interface generation; {0} there is the sheet
        /// name.
        /// </summary>
        public const string msgWorksheetOptionTransitionExpEval_MenuPath_2003 = "Tools->Options->Transition";
        public const string msgWorksheetOptionTransitionExpEval_MenuPath_2007 = "Excel Options->Advanced->Lotus compatibility Settings";
        public const string msgWorksheetOptionTransitionExpEval_MenuPath_2010 = "File->Options->Advanced->Lotus compatibility Settings";

        /// <summary>
        /// Two wordings of the protected-sheet error: this one gives the Tools menu path, the 2007
        /// variant below gives the ribbon path.
        /// </summary>
        public const string msgErrorProtectedSheet_Excel2000 =
        "You can not use the Combine Rows Wizard on a protected sheet!\n\n" +
        "To unprotect the sheet go to Tools -> Protection -> Unprotect Sheet.\n" +
        "You may be prompted for a password.";

        public const string msgErrorProtectedSheet_Excel2007 =
        "You can not use the Combine Rows Wizard on a protected sheet!\n\n" +
        "To unprotect the sheet go to\n" +
        "Review tab -> Changes group -> Unprotect Sheet button.\n" +
        "You may be prompted for a password.";

        public const string msgErrorWrongSelection =
        "Combine Rows Wizard cannot process this selection!\n" +
        "Select a single cell within a data range and try again.";

        public const string msgWarningRangeContainsNOData =
        "The Combine Rows Wizard cannot process the selected range.\n" +
        "Make sure the selection contains any data and try again.";

        public const string msgWarningRangeContainsMergedCells =
        "You cannot use the Combine Rows Wizard when the table contains merged cells.\n" +
        "Please unmerge cells and try again.";

        public const string msgWarningRangeHasOutline =
        "You cannot use the Combine Rows Wizard when the table has an outline or subtotals.\n" +
        "Please clear the outline or remove the subtotals and run the wizard again.";

        /// <summary>
        /// {0} is the workbook name.
        /// </summary>
        public const string msgWarningMultipleSheetsSelected =
        "Multiple sheets are selected in workbook \"{0}\".\n" +
        "For correct work of the Combine Rows Wizard please ungroup sheets and run the add-in again.";

        public const string msgWarningSelectValidRange =
        "Please select the valid range.";

        public const string msgPromptDialogSelectSearchRange =
        "Select your Table.\nIt should contain one block of contiguous cells and at least two rows.";

        public const string msgPromptDialogSelectCopyDestRange =
        "Select a cell to copy the resulting range.";

        public const string msgWarningAllColumnsSelectedAsKey =
        "Please unselect the column(s) with the values you need to merge.";

        public const string msgWarningNoKeyColumnsSelect = "You must select at least one column for comparison.";

        public const string msgWarningRangeIsNotValid =
        "Range for search is not valid!\n" +
        "It must contain one block of contiguous cells and at least two data rows.";

        public const string msgWarningRangeIsFiltered =
        "For correct work of the Combine Rows Wizard, your Table should be unfiltered.\n" +
        "Please reset your filter and try again.";

        public const int QUERYTABLE_WARNING_EXCEL2003_AFTER_SP2_HOTFIX_BUILD = 8000;
        public const string msgWarningQueryTableInRange =
        "Your worksheet contains a Query Table.\n" +
        "For correct work with Query Table data please update your Microsoft Excel.\n" +
        "Select Help -> Check for Updates from the Excel menu.";

        public const string urlTrimSpacesAddIn = "http://www.addins.example/excel-trim-spaces/";

        /// <summary>
        /// The ignore-spaces limits are half of the plain limits, derived at compile time: 80 gives
        /// 40 for Excel 2003, and 400 gives 200 for Excel 2007.
        /// </summary>
        public const int DRE_MAX_KEYCOLUMNS_COUNT_XL2003 = 80;
        public const int DRE_MAX_KEYCOLUMNS_IGNORE_SPACES_COUNT_XL2003 = (DRE_MAX_KEYCOLUMNS_COUNT_XL2003 / 2);

        public const int DRE_MAX_KEYCOLUMNS_COUNT_XL2007 = 400;
        public const int DRE_MAX_KEYCOLUMNS_IGNORE_SPACES_COUNT_XL2007 = (DRE_MAX_KEYCOLUMNS_COUNT_XL2007 / 2);

        public const string msgTooManykeyColumnsCaption = "Too many columns selected for comparison";

        /// <summary>
        /// Uses HTML-like tags and the clHighlight colour name. {0} is the selected count, {1} the
        /// limit and {2} how many to uncheck. For example, 90 selected against a limit of 80 means
        /// at least 10 must be unchecked.
        /// </summary>
        public const string msgTooManykeyColumnsWarning =
            "You have selected <b><font color=clHighlight>{0}</font></b> columns for comparison, " +
            "while Combine Rows Wizard can process only <b><font color=clHighlight>{1}</font></b>." +
            "<br>Please click OK and uncheck at least <b><font color=clHighlight>{2}</font></b> columns.";

        /// <summary>
        /// {0} is the larger column count available without ignoring spaces, for example 80 instead
        /// of 40 under the Excel 2003 limits. The Trim Spaces link is spliced in from
        /// urlTrimSpacesAddIn at compile time.
        /// </summary>
        public const string msgTooManykeyColumnsIgnoreSpacesWarning =
            "You can also turn off \"ignore extra spaces\", then the add-in will be able to process <b><font color=clHighlight>{0}</font></b> columns." +
            "<br>To get rid of excess spaces in your table, you can run <a href=\"" + urlTrimSpacesAddIn + "\">our free \"Trim Spaces\"" +
            " add-in</a> before using Combine Rows Wizard.";

        /// <summary>
        /// {0} is the workbook name; the text uses &lt;br&gt; tags rather than "\n".
        /// </summary>
        public const string msgWarningCantProcessSharedWorkbook =
            "Combine Rows Wizard can't process \"{0}\" workbook." +
            "<br>Please stop sharing the workbook and try again." +
            "<br>You can <a href=\"http://www.addins.example/support/faq.php#unshareworkbook\">visit our support page for the instructions.</a>";

        /// <summary>
        /// Trial thresholds counted in days, with a 30-day maximum; msgTrialInfo below takes the
        /// remaining days as {0}.
        /// </summary>
        public const int TRIAL_MIN_DAYS_LEFT = 1;
        public const int TRIAL_WARNING_DAYS_LEFT = 5;
        public const int TRIAL_NAGSCREEN_DAYS_PASSED = 5;
        public const int TRIAL_MAX_DAYS = 30;

        public const string msgTrialInfo = "Fully functional trial version: {0} days left";
        public const string msgTrialExpired = "Your trial period has expired.";

        public const string UNREGISTERED_USER_NAME = "UNREGISTERED";

        #endregion

        public const string DEBUG_WINDOW_CAPTION = "";

        /// <summary>
        /// Completion summaries. In msgFinalDuplicateRowsCombined, {0} is the number of duplicate
        /// rows and {1} the number of rows they became. In msgFinalRowsProcessed and
        /// msgFinalUniqueRowsUnchanged, {0} is a single count.
        /// </summary>
        public const string msgFinalRowsProcessed = "{0} rows have been processed.";
        public const string msgFinalDuplicateRowsCombined = "{0} duplicate rows were combined into {1} rows.";
        public const string msgFinalDuplicateRowsNotFound = "No duplicate rows were found.";
        public const string msgFinalUniqueRowsUnchanged = "{0} unique rows were left unchanged.";

        public const string msgWarningCombineColumnsNoColumnsSelected = "You must select at least one column from the Table.";
        public const string msgWarningCombineColumnsFillDelimiter = "Please enter a value in the \"Delimiter\" column.";

        public const string EXCEL_STATUSBAR_PROCESS_ACTION_MESSAGE = "Processing...";

        public const string msgSearchingFinished = "Ready";

        public const string msgTotalKeyColumnsInfoLineFormat = "TOTAL - {0} Columns";

        /// <summary>
        /// Prefixes the short product name at compile time; {0} is the sheet name, and the text
        /// tells the user to press Ctrl + End to find stray data.
        /// </summary>
        public const string msgErrorCannotInsertColumns =
        Consts.ProductNameShort + " has found some extra data at the end of " +
        "Sheet \"{0}\" that impede the correct work of the add-in.\n\n" +
        "Please press Ctrl + End to locate such data and delete the cell(s).";

        public const string CaptionStartSearching = "To start searching and processing, click \"Finish\".";
        public const string CaptionInterruptSearching = "To stop searching, click \"Stop\".";
        public const string CaptionProcessingHeader = "Processing...";

        /// <summary>
        /// A single tab character.
        /// </summary>
        public const string KEYCOLUMN_SEPARATOR = "\t";

        // This array should always be an ascending ordered array
        // by corresponding TheValue properties
        private static readonly ValueDelimiter[] valueDelimiters = new ValueDelimiter[] 
        { 
            new ValueDelimiter ("; ", "Semicolon", 0),
            new ValueDelimiter (", ", "Comma", 1),
            new ValueDelimiter (" ", "Space", 2),
            new ValueDelimiter ("\n", "Line break", 3),
        };

        /// <summary>
        /// Array.AsReadOnly wraps the private array without copying it, so callers can read the
        /// delimiters in their stored order but cannot replace, add or remove entries through this
        /// collection.
        /// </summary>
        public static readonly ReadOnlyCollection<ValueDelimiter> ValueDelimiters = 
            Array.AsReadOnly(valueDelimiters);

        /// <summary>
        /// Application.InputBox returns an object, so this message covers a returned value whose
        /// type matches none the caller expects.
        /// </summary>
        public const string msgWarningInputBoxFailed =
            "Application.InputBox has returned value of unexpected type.";
    }
}
