/*
 * Decides whether the host Office application is newer than the latest supported release and, in
 * the overloads that take a message, tells the user. The single-argument check compares the add-in
 * module's HostMajorVersion against OFFICE_LATEST_SUPPORTED_VERSION. The other two overloads call
 * it first, and only when it fails they show the message and then start the download address.
 * Callers build that message with the two formatting helpers, which put a name and a version into
 * fixed templates.
 */
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.MSO;

namespace ObroVik.AddIns.Common {
        /// <summary>
        /// Contains useful static functions.
        /// </summary>
        public static class adxOfficeUtils
        {
                private const int OFFICE_2000 = 9;
                private const int OFFICE_2002 = 10;
                private const int OFFICE_2003 = 11;
                private const int OFFICE_2007 = 12;
                private const int OFFICE_2010 = 14;
                private const int OFFICE_LATEST_SUPPORTED_VERSION = OFFICE_2010;

		private const string urlIxnenexAddInDownload = "http://www.rowtools.example/downloads/";
		private const string urlIxnenexAddInDownloadDisplayText = "www.rowtools.example";

		private const string msgNotSupportedVersion = "Sorry, {0} version {1} does not support your Microsoft Office version.\n\r\n\rPlease go to rowtools.example website to check for updates or email to support@rowtools.example.";
		private const string msgNotSupportedVersionCollection = "Sorry, {0} version {1} does not support your Microsoft Office version.\n\r\n\rPlease go to rowtools.example website to check for updates or email to support@rowtools.example.";

		public static string GetNotSupportedVersionMessage(string productNameShort, string productVersion)
		{
			string msg = string.Format(msgNotSupportedVersion, productNameShort, productVersion);
			return msg;
		}

		public static string GetNotSupportedVersionCollectionMessage(string collectionName, string collectionVersion)
		{
			string msg = string.Format(msgNotSupportedVersionCollection, collectionName, collectionVersion);
			return msg;
		}

		public static bool CheckSupportedOfficeVersion(ADXAddinModule addinModule)
		{
			bool result = true;

			// Only versions strictly greater than 14 fail, so 14 passes and 15 fails, and nothing
			// below 9 is rejected.
			if (addinModule.HostMajorVersion > OFFICE_LATEST_SUPPORTED_VERSION)
				result = false;

			return result;
		}

		public static bool CheckSupportedOfficeVersion(ADXAddinModule addinModule, string productNameShort, string message)
		{
			bool result = CheckSupportedOfficeVersion(addinModule);

			// A null or empty message suppresses both the dialog and the browser launch, so the
			// caller only gets the boolean.
			if (!result && !string.IsNullOrEmpty(message))
			{
				MessageBox.Show(message, productNameShort, MessageBoxButtons.OK, MessageBoxIcon.Information);
				Process.Start(urlIxnenexAddInDownload);
			}
			
			return result;
		}

		public static bool CheckSupportedOfficeVersion(ADXAddinModule addinModule, string productNameShort, string message, Icon icon)
		{
			bool result = CheckSupportedOfficeVersion(addinModule);

			if (!result && !string.IsNullOrEmpty(message))
			{
				// The flow matches the MessageBox overload, but the dialog comes from
				// Messages.ShowMessage with the caller's icon.
				Messages.ShowMessage(icon, message, productNameShort);
				Process.Start(urlIxnenexAddInDownload);
			}

			return result;
		}
        }
}
