/*
 * Holds the add-in's shared constants and small helpers: the value delimiters offered for
 * combining, key-column limits, registry suffixes, the help file path and message text.
 * GetThreadInfoProperties builds the settings object that both AddinManager.runWizard and
 * AddinModule pass to the thread info check. The static constructor wraps the delimiter array in a
 * read-only collection when the class is first used.
 */
#region usings
using System;
using System.Security.Permissions;

using System.Collections.Generic;


using Excel = Microsoft.Office.Interop.Excel;

using System.Windows.Forms;

using System.Reflection;
using System.Runtime.InteropServices;
using System.Collections.ObjectModel;

using AdxCRWLoader;

using Ixnenex.Common;

using ObroVik.AddIns.Common;

using ObroVik.AddIns.XLCombineRows.Localization;
using ObroVik.AddIns.XLCombineRows.Classes;
#endregion

namespace ObroVik.AddIns.XLCombineRows
{
	[ComVisible(false)]
	internal static class Consts
    {
        public const int TOTAL_DELIMITERS_COUNT = 17;
        public const int WizardStepsCount = 3;
		
        public const string LinkBuyPage = "https://www.store.example/go.php?to=crw15ev02&label=";

        /// <summary>
        /// A read-only view that wraps the valueDelimiters array rather than copying it, so entries
        /// keep the order listed below.
        /// </summary>
        public static readonly ReadOnlyCollection<ValueDelimiter> ValueDelimiters;

        /// <summary>
        /// The first five entries are literal separators. The rest are formula templates whose text
        /// holds a {0} placeholder, and only those set the last constructor flag to true.
        /// </summary>
        private static readonly ValueDelimiter[] valueDelimiters = new ValueDelimiter[]
        {
			new ValueDelimiter(";", ";", (int)ValueDelimiterKind.vdkSemicolon, false, false),
			new ValueDelimiter(",", ",", (int)ValueDelimiterKind.vdkComma, false, false),
			new ValueDelimiter(".", ".", (int)ValueDelimiterKind.vdkFullStop, false, false),
			new ValueDelimiter(" ", Templates.Localization.ui.SymbolSpace, (int)ValueDelimiterKind.vdkSpace, false, false),
			new ValueDelimiter("\n", Templates.Localization.ui.SymbolNewLine, (int)ValueDelimiterKind.vdkNewline, false, false),
			new ValueDelimiter("=AVERAGE({0})", ui.delimiterAgrAverage, (int)ValueDelimiterKind.vdkAggregateFunctionsAverage, false, true),
			new ValueDelimiter("=COUNT({0})", ui.delimiterAgrCount, (int)ValueDelimiterKind.vdkAggregateFunctionsCount, false, true),
			new ValueDelimiter("=MAX({0})", ui.delimiterAgrMax, (int)ValueDelimiterKind.vdkAggregateFunctionsMax, false, true),
			new ValueDelimiter("=MIN({0})", ui.delimiterAgrMin, (int)ValueDelimiterKind.vdkAggregateFunctionsMin, false, true),
			new ValueDelimiter("=PRODUCT({0})", ui.delimiterAgrProduct, (int)ValueDelimiterKind.vdkAggregateFunctionsProduct, false, true),
			new ValueDelimiter("=STDEV.P({0})", ui.delimiterAgrStdevP, (int)ValueDelimiterKind.vdkAggregateFunctionsStDevP, false, true),
			new ValueDelimiter("=STDEV.S({0})", ui.delimiterAgrStdevS, (int)ValueDelimiterKind.vdkAggregateFunctionsStDevS, false, true),
			new ValueDelimiter("=SUM({0})", ui.delimiterAgrSum, (int)ValueDelimiterKind.vdkAggregateFunctionsSum, false, true),
        };

        /// <summary>
        /// Builds a new properties object on each call. It is initialized with the loader thread
        /// type, the string resources, the executing assembly, the product icon and the CombineRows
        /// product code.
        /// </summary>
        public static AdxThreadInfoProperties GetThreadInfoProperties()
        {
            AdxThreadInfoProperties adxThreadInfoProperties = new AdxThreadInfoProperties();
            adxThreadInfoProperties.Init(typeof(AdxCRWLoader.CRWThreadClass), strings.ResourceManager, null,
                System.Reflection.Assembly.GetExecutingAssembly(),
                AddinImages.combine_rows_all_16_64,
                IxnenexAddinBuyNowUrlCode.CombineRows);

            return adxThreadInfoProperties;
        }

		/// <summary>
		/// Static field initializers run before this body, so valueDelimiters is already filled
		/// when it is wrapped.
		/// </summary>
		static Consts()
		{
			ValueDelimiters = Array.AsReadOnly<ValueDelimiter>(valueDelimiters);
		}

		/// <summary>
		/// Rebuilt on every read from the current assembly version.
		/// </summary>
		public static string msgNotSupportedVersion
		{
			get
			{
				string addinVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();

                return adxOfficeUtils.GetNotSupportedVersionMessage(strings.ProductNameShort, addinVersion);
			}
		}
		
        /// <summary>
        /// The key-column limits come in pairs for each Excel generation. Each ignore-spaces limit
        /// is half the plain one: 80 and 40, 400 and 200.
        /// </summary>
        public const int DRE_MAX_KEYCOLUMNS_COUNT_XL2003 = 80;
        public const int DRE_MAX_KEYCOLUMNS_IGNORE_SPACES_COUNT_XL2003 = 40;
        public const int DRE_MAX_KEYCOLUMNS_COUNT_XL2007 = 400;
        public const int DRE_MAX_KEYCOLUMNS_IGNORE_SPACES_COUNT_XL2007 = 200;

        public const int QUERYTABLE_WARNING_EXCEL2003_AFTER_SP2_HOTFIX_BUILD = 8000;

        public const string KEYCOLUMN_SEPARATOR = "\t";

        public const int TRIAL_MIN_DAYS_LEFT = 1;

        public static Version ProductVersion
        {
            get { return Assembly.GetExecutingAssembly().GetName().Version; }
        }

        /// <summary>
        /// Maps false and true to one-letter suffixes; since a bool has only these two values,
        /// every lookup finds an entry.
        /// </summary>
        public static readonly Dictionary<bool, string> RegSuffixes = new Dictionary<bool, string> {
            { false, "T" },
            { true,  "R" }
        };

        private const string productHelpFileName = "help.chm";

        /// <summary>
        /// Resolves help.chm in the directory that adxUtils.GetAppDirectory reports.
        /// </summary>
        public static string ProductHelpFilePath
        {
            get { return System.IO.Path.Combine(adxUtils.GetAppDirectory(), productHelpFileName); }
        }

        internal static string msgAdxThreadError =
        "   The add-in cannot load one of its dlls. \n" +
        "   Please close Excel and try to reinstall the add-in. \n\n" +
        "   If this does not help, please contact us at: support@addins.example";

    }
}
