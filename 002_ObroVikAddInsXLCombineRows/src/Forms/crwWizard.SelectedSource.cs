/*
 * Holds the Excel range that the wizard currently has selected, plus a snapshot taken by
 * ResetChanged. The form can then ask whether the selection differs from that snapshot.
 */
namespace ObroVik.AddIns.XLCombineRows.Forms {
    using System;
    using System.Resources;
    using System.Windows.Forms;
    using DevExpress.LookAndFeel;
    using DevExpress.Skins;
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using ObroVik.AddIns.XLCombineRows;
    using Excel = Microsoft.Office.Interop.Excel;
    using System.Windows.Forms.Design;
    using ObroVik.Windows;
    using DevExpress.XtraTreeList;
    using DevExpress.XtraTreeList.Nodes;
    using DevExpress.XtraEditors.Controls;
    using ObroVik.AddIns.Common.XL.Templates.Service;
    using ObroVik.AddIns.Common.XL;

    /// <summary>
    /// Represents the Combine Rows wizard form
    /// </summary>
    public partial class crwWizard : DevExpress.XtraEditors.XtraForm {
        class SelectedSource {
            private Excel.Range range;
            private Excel.Range rangeOld;

            public Excel.Range Range {
                get { return range; }
                set {
                    // Leaves the field alone when the new value is the same range, so the current
                    // reference is kept.
                    if (!adxRangeUtils.SameRange(range, value))
                        range = value;
                }
            }

            public bool Changed {
                // False when both the range and the snapshot are null; otherwise
                // adxRangeUtils.SameRange decides.
                get { return (range != null || rangeOld != null) && !adxRangeUtils.SameRange(this.Range, this.rangeOld); }
            }

            public void ResetChanged() {
                // Later Changed checks compare against the range that is current at this moment.
                this.rangeOld = this.Range;
            }
        }
    }
}
