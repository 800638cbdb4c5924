/*
 * Wraps one object of AdxCRWLoader.CRWThreadClass that the constructor creates and starts with
 * Method1, and that Dispose ends with Method3 before releasing it as a COM object. Its properties
 * read status values from that object, some through typed members and some through reflection.
 * GenerateSupportMail builds a mailto link from product, Excel and operating system details.
 * ShowAboutForm and ShowTrialForm put that link and the wrapped object into a RegistratorInfo and
 * show a modal form with it.
 */
namespace ObroVik.AddIns.XLCombineRows {
    using System;
    using System.Windows.Forms;
    using ObroVik.AddIns.Common.XL;
    using ObroVik.AddIns.Templates;
    using ObroVik.AddIns.Common.Windows;
    using ObroVik.AddIns.Common.XL.Templates.Service;
    using Office = Microsoft.Office.Core;

    internal class AdxThreadInfo : IDisposable {
        /// <summary>
        /// Stays null when the constructor catches an exception, so the guarded properties below
        /// fall back to false or 0.
        /// </summary>
        private AdxCRWLoader.CRWThreadClass appObject;

        internal AdxCRWLoader.CRWThreadClass AppObject {
            get {
                return appObject;
            }
        }

        internal string InfRec {
            get {
                // Property5 - InfRec
                return (string)appObject.GetType().InvokeMember("Property5", System.Reflection.BindingFlags.GetProperty, null, appObject, null);
            }
        }

        internal string DataPtr {
            get {
                // Property6 - DataPtr
                return (string)appObject.GetType().InvokeMember("Property6", System.Reflection.BindingFlags.GetProperty, null, appObject, null);
            }
        }

        internal bool ActivatedVersion {
            get {
                // Property4
                return ((appObject == null) ? false : appObject.Property4);
            }
        }

        internal bool RegisteredVersion {
            get {
                // Property3
                return ((appObject == null) ? false : appObject.Property3);
            }
        }

        internal int TrialDays {
            get {
                // Property7
                return ((appObject == null) ? 0 : appObject.Property7);
            }
        }

        internal AdxThreadInfo() {
            try {
                this.appObject = new AdxCRWLoader.CRWThreadClass();
                
                if (this.appObject != null) {
                    this.appObject.Method1("Add-in Express\\Combine Rows Wizard for Excel", "ECRW2");
                }
            } catch {
                MessageBox.Show(Consts.msgAdxThreadError, "Combine Rows Wizard for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.appObject = null;
            }
        }

        internal AdxThreadInfo(ObroVik.AddIns.Common.AdxThreadInfoProperties properties)
            : this() {
        }

        /// <summary>
        /// Explicit interface implementation, so it runs only through an IDisposable reference or a
        /// using block. Method3 is called while the wrapper is still live, before ReleaseComObject
        /// lets the COM object go.
        /// </summary>
        void IDisposable.Dispose() {
            if (this.appObject != null) {
                this.appObject.Method3();
                ObroVik.AddIns.Common.adxUtils.ReleaseComObject(this.appObject);
            }
        }

        internal string GenerateSupportMail() {
            string forProduct = "IxneNex.com Combine Rows Wizard for Microsoft Excel";
            string _url = string.Empty;
            bool activated = this.ActivatedVersion;

            // The subject reads "<product> version <version><suffix>/<Excel version>", where the
            // suffix comes from Consts.RegSuffixes keyed by the activation flag. The body has
            // three lines: product and version; then Excel name, bitness, version and service
            // pack, and locale; then the OS version and the user's default locale. "MUI Pack " is
            // added only when Excel's install language ID differs from its UI language ID. Subject
            // and body are each escaped with Uri.EscapeUriString.
            _url = string.Format("mailto:{0}?subject={1}&body={2}", "support@vendor.example",
                System.Uri.EscapeUriString(string.Format("{0} version {1}/{2}", forProduct, Consts.ProductVersion.ToString() + Consts.RegSuffixes[activated], adxExcelUtils.Application.ProductVersion)),
                System.Uri.EscapeUriString(string.Format("{0} ({1})\n{2}{3} ({4}) {5}, {6}Locale - {7}\n{8}, User locale - {9}", forProduct, Consts.ProductVersion.ToString() + Consts.RegSuffixes[activated],
                    adxExcelUtils.Application.ProductName, (adxExcelUtils.Application.Is64bit ? " 64-bit" : String.Empty), adxExcelUtils.Application.ProductVersion, adxExcelUtils.Application.ProductServicePack,
                    (adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(Office.MsoAppLanguageID.msoLanguageIDInstall) != adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(Office.MsoAppLanguageID.msoLanguageIDUI) ? "MUI Pack " : String.Empty),
                    adxExcelUtils.Application.excelCulture.EnglishName, Environment.OSVersion.VersionString, new System.Globalization.CultureInfo(WinAPI.GetUserDefaultLCID()).EnglishName)));

            return _url;
        }

        internal DialogResult ShowAboutForm(bool firstStartCollection) {
            // Passes null for the control, so the about form uses its own constructor without a
            // centering target.
            return ShowAboutForm(firstStartCollection, null);
        }

        internal DialogResult ShowAboutForm(bool firstStartCollection, Control centerInControl) {
            RegistratorInfo ri = new ObroVik.AddIns.Templates.RegistratorInfo("IxneNex.com Combine Rows Wizard for Microsoft Excel", this.GenerateSupportMail(),
                "http://www.vendor.example/excel-combine-rows/index.php?r1=visitsite&r2=crw&r3=about", "http://www.vendor.example/purchase/index.php?r1=purchase&r2=crw&r3=about",
                ObroVik.AddIns.XLCombineRows.Consts.ProductVersion.ToString(), ObroVik.AddIns.XLCombineRows.Consts.ProductHelpFilePath, this.appObject);
            ObroVik.AddIns.Templates.aboutForm af = null;

            // Centers over the given control when there is one, otherwise uses the one-argument
            // form constructor.
            if (centerInControl != null)
                af = new ObroVik.AddIns.Templates.aboutForm(ri, centerInControl);
            else
                af = new ObroVik.AddIns.Templates.aboutForm(ri);

            DialogResult result = af.ShowDialog();

            af = null;
            return result;
        }

        internal DialogResult ShowTrialForm() {
            // Unlike ShowAboutForm, this passes a fixed identifier string where ShowAboutForm
            // passes the product version.
            RegistratorInfo ri = new RegistratorInfo("IxneNex.com Combine Rows Wizard for Microsoft Excel", this.GenerateSupportMail(),
                "http://www.vendor.example/excel-combine-rows/index.php?r1=visitsite&r2=crw&r3=about", "http://www.vendor.example/purchase/index.php?r1=purchase&r2=crw&r3=about", "{3FE6580E-E90C-4ED5-B744-97FCE0ABA5F9}",
                ObroVik.AddIns.XLCombineRows.Consts.ProductHelpFilePath, this.appObject);
            trialForm tf = new ObroVik.AddIns.Templates.trialForm(ri);
            DialogResult result = tf.ShowDialog();
            
            tf = null;
            return result;
        }
    }
}
