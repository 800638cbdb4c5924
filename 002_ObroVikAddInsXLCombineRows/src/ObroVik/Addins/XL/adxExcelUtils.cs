using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using ObroVik.AddIns.Common;
using ObroVik.MSO;
using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;

namespace ObroVik.AddIns.XL
{
	/// <summary>
	/// The Excel application the add-in runs in, with the settings the add-in switches during a run.
	/// </summary>
	public class ExcelApplicationX
	{
		private readonly Excel._Application application;
		private readonly ADXAddinModule module;
		private CultureInfo culture;

		internal ExcelApplicationX(Excel._Application application, ADXAddinModule module)
		{
			this.application = application;
			this.module = module;
		}

		public Excel._Application excelApp
		{
			get { return application; }
		}

		public ExcelVersion appVersion
		{
			get
			{
				int major;
				if (!int.TryParse(application.Version.Split('.')[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out major))
					return ExcelVersion.ecUnknown;
				switch (major)
				{
					case 9:
					case 10:
					case 11:
					case 12:
					case 14:
						return (ExcelVersion)major;
					default:
						return ExcelVersion.ecUnknown;
				}
			}
		}

		/// <summary>
		/// The culture of Excel's user interface language.
		/// </summary>
		public CultureInfo excelCulture
		{
			get
			{
				if (culture == null)
				{
					try
					{
						culture = new CultureInfo(application.LanguageSettings.get_LanguageID(Office.MsoAppLanguageID.msoLanguageIDUI));
					}
					catch (ArgumentException)
					{
						culture = CultureInfo.CurrentCulture;
					}
				}
				return culture;
			}
		}

		public object ActiveSheet
		{
			get { return application.ActiveSheet; }
		}

		public Excel.Window ActiveWindow
		{
			get { return application.ActiveWindow; }
		}

		public Excel.Workbook ActiveWorkbook
		{
			get { return application.ActiveWorkbook; }
		}

		public object Selection
		{
			get { return application.Selection; }
		}

		public Excel.XlCalculation Calculation
		{
			get { return application.Calculation; }
			set { application.Calculation = value; }
		}

		public bool ClipboardWindowVisible
		{
			set { application.DisplayClipboardWindow = value; }
		}

		/// <summary>
		/// False ends the copy mode; otherwise an XlCutCopyMode value.
		/// </summary>
		public object CutCopyMode
		{
			set { application.CutCopyMode = value is bool ? (Excel.XlCutCopyMode)((bool)value ? 1 : 0) : (Excel.XlCutCopyMode)Convert.ToInt32(value); }
		}

		public bool DisplayAlerts
		{
			get { return application.DisplayAlerts; }
			set { application.DisplayAlerts = value; }
		}

		public bool EnableEvents
		{
			get { return application.EnableEvents; }
			set { application.EnableEvents = value; }
		}

		public bool Interactive
		{
			get { return application.Interactive; }
			set { application.Interactive = value; }
		}

		public bool ScreenUpdating
		{
			get { return application.ScreenUpdating; }
			set { application.ScreenUpdating = value; }
		}

		/// <summary>
		/// A text, or false to give the status bar back to Excel.
		/// </summary>
		public object StatusBar
		{
			set { application.StatusBar = value; }
		}

		/// <summary>
		/// The cells common to both ranges, or null.
		/// </summary>
		public Excel.Range Intersect(Excel.Range range1, Excel.Range range2)
		{
			if (range1 == null || range2 == null)
				return null;
			return application.Intersect(range1, range2);
		}

		/// <summary>
		/// The cells of both ranges; a null range adds nothing.
		/// </summary>
		public Excel.Range Union(Excel.Range range1, Excel.Range range2)
		{
			if (range1 == null)
				return range2;
			if (range2 == null)
				return range1;
			return application.Union(range1, range2);
		}

		/// <summary>
		/// Excel's main window as the owner of dialogs.
		/// </summary>
		public IWin32Window MainWindowWrapper
		{
			get { return new WindowWrapper(adxExcelUtils.GetActiveWindowHandle(application)); }
		}

		private class WindowWrapper : IWin32Window
		{
			private readonly IntPtr handle;

			internal WindowWrapper(IntPtr handle)
			{
				this.handle = handle;
			}

			public IntPtr Handle
			{
				get { return handle; }
			}
		}
	}

	/// <summary>
	/// Excel utilities of the add-in.
	/// </summary>
	public static class adxExcelUtils
	{
		private const int MAX_SHEET_NAME_LENGTH = 31;

		public static ExcelApplicationX Application { get; private set; }

		public static void Initialize(Excel._Application app, ADXAddinModule module)
		{
			Application = new ExcelApplicationX(app, module);
		}

		public static IntPtr GetActiveWindowHandle(Excel._Application app)
		{
			return app == null ? IntPtr.Zero : new IntPtr(app.Hwnd);
		}

		/// <summary>
		/// Copies the worksheet next to itself under a new name and makes the original active again.
		/// </summary>
		public static bool BackupWorksheet(Excel.Worksheet worksheet, string title, Icon icon, out string backupName)
		{
			backupName = string.Empty;
			try
			{
				Excel.Workbook workbook = (Excel.Workbook)worksheet.Parent;
				string name = SheetName(worksheet.Name, " (backup)");
				for (int i = 2; SheetExists(workbook, name); i++)
					name = SheetName(worksheet.Name, string.Format(" (backup {0})", i));
				worksheet.Copy(Type.Missing, worksheet);
				Excel.Worksheet copy = (Excel.Worksheet)Application.ActiveSheet;
				copy.Name = name;
				worksheet.Activate();
				backupName = name;
				return true;
			}
			catch (Exception error)
			{
				Messages.ShowWarning(icon, error.Message, title);
				return false;
			}
		}

		private static string SheetName(string name, string suffix)
		{
			return name.Substring(0, Math.Min(name.Length, MAX_SHEET_NAME_LENGTH - suffix.Length)) + suffix;
		}

		private static bool SheetExists(Excel.Workbook workbook, string name)
		{
			foreach (Excel.Worksheet sheet in workbook.Worksheets)
				if (string.Equals(sheet.Name, name, StringComparison.OrdinalIgnoreCase))
					return true;
			return false;
		}

		/// <summary>
		/// Frees the wrappers of Excel's objects that are no longer used.
		/// </summary>
		public static void ReleaseMemory()
		{
			GC.Collect();
			GC.WaitForPendingFinalizers();
			GC.Collect();
		}
	}
}
