using System;
using System.Globalization;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.Common.XL
{
	/// <summary>
	/// The host application as the about and support texts describe it.
	/// </summary>
	public class ExcelApplicationCX
	{
		public Excel._Application excelApp
		{
			get { return ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp; }
		}

		public CultureInfo excelCulture
		{
			get { return ObroVik.AddIns.XL.adxExcelUtils.Application.excelCulture; }
		}

		/// <summary>
		/// The add-in runs in the host's process, so the host has the process's bitness.
		/// </summary>
		public bool Is64bit
		{
			get { return Environment.Is64BitProcess; }
		}

		public string ProductName
		{
			get { return "Microsoft Excel"; }
		}

		public string ProductVersion
		{
			get { return excelApp.Version + "." + excelApp.Build; }
		}

		public string ProductServicePack
		{
			get { return string.Empty; }
		}
	}

	public static class adxExcelUtils
	{
		private static readonly ExcelApplicationCX application = new ExcelApplicationCX();

		public static ExcelApplicationCX Application
		{
			get { return application; }
		}
	}
}
