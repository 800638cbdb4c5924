using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ObroVik.AddIns.XLCombineRows
{
    [ComVisible(false)]
    internal class ShadowForm : Form
    {
        public ShadowForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            Opacity = 0D;
            this.Size = new Size(0, 0);
            StartPosition = FormStartPosition.Manual;
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams result = base.CreateParams;
                result.ExStyle = result.ExStyle | 0x00000080 /*WS_EX_TOOLWINDOW*/;
                return result;
            }
        }
    }

    partial class CustomTab
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CustomTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "CustomTab";
            this.Size = new System.Drawing.Size(574, 394);
            this.ResumeLayout(false);

        }
    }
}
