// Stand-in for the Office add-in framework (ObroVik.MSO, ObroVik.XL): the add-in module base class with its
// events, the ribbon tab, group, box and button components, and the Excel application events. The host
// (stubs/ExcelHost) calls the On* methods where Office would call the add-in.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace ObroVik.MSO
{
    public enum ADXOfficeHostApp { ohaExcel }

    public enum ADXRibbons { msrExcelWorkbook }

    public enum ADXRibbonXControlSize { Regular, Large }

    public delegate void ADXHostActiveObject_EventHandler(object sender, object hostObj);

    public delegate void ADXRibbonOnAction_EventHandler(object sender, IRibbonControl control, bool pressed);

    public interface IRibbonControl
    {
    }

    public class ADXRibbonControls : CollectionBase
    {
        public int Add(object control)
        {
            return this.List.Add(control);
        }
    }

    public class ADXAddinModule : Component
    {
        private const string addinsKey = @"Software\Microsoft\Office\Excel\Addins\";

        public static ADXAddinModule CurrentInstance { get; private set; }

        public string AddinName { get; set; }
        public string Namespace { get; set; }
        public bool HandleShortcuts { get; set; }
        public ADXOfficeHostApp SupportedApps { get; set; }

        public object HostApplication { get; private set; }
        public int HostMajorVersion { get; private set; }
        public IntPtr NativeWindowHandle { get; private set; }

        public event EventHandler AddinInitialize;
        public event EventHandler AddinStartupComplete;
        public event EventHandler AddinFinalize;

        public ADXAddinModule()
        {
            CurrentInstance = this;
        }

        public virtual IContainer GetContainer()
        {
            return this.Container;
        }

        /// <summary>
        /// Removes the ribbon controls: the components of the module's container are disposed.
        /// </summary>
        public virtual void UninstallControls()
        {
            IContainer container = this.GetContainer();
            if (container != null)
                container.Dispose();
        }

        /// <summary>
        /// This stub only writes FriendlyName and LoadBehavior 3 under the current user's Excel
        /// add-ins key. A real COM add-in registration also registers the class for COM, which this
        /// stub does not do.
        /// </summary>
        public static void ADXRegister(Type t)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(addinsKey + GetProgId(t)))
            {
                key.SetValue("FriendlyName", t.Name);
                key.SetValue("LoadBehavior", 3);
            }
        }

        public static void ADXUnregister(Type t)
        {
            Registry.CurrentUser.DeleteSubKeyTree(addinsKey + GetProgId(t), false);
        }

        private static string GetProgId(Type t)
        {
            ProgIdAttribute attr = (ProgIdAttribute)Attribute.GetCustomAttribute(t, typeof(ProgIdAttribute));
            return attr != null ? attr.Value : t.FullName;
        }

        /// <summary>
        /// The host hands in its application object and main window and the module initializes.
        /// </summary>
        public void OnConnection(object application, IntPtr windowHandle)
        {
            this.HostApplication = application;
            this.NativeWindowHandle = windowHandle;
            string version = application.GetType().InvokeMember("Version", BindingFlags.GetProperty, null, application, null) as string;
            int major;
            this.HostMajorVersion = int.TryParse((version ?? "").Split('.')[0], out major) ? major : 0;
            if (this.AddinInitialize != null)
                this.AddinInitialize(this, EventArgs.Empty);
        }

        public void OnStartupComplete()
        {
            if (this.AddinStartupComplete != null)
                this.AddinStartupComplete(this, EventArgs.Empty);
        }

        public void OnDisconnection()
        {
            if (this.AddinFinalize != null)
                this.AddinFinalize(this, EventArgs.Empty);
        }
    }

    public class ADXRibbonTab : Component
    {
        public ADXRibbonTab(IContainer container)
        {
            container.Add(this);
            this.Visible = true;
        }

        public string Caption { get; set; }
        public string Id { get; set; }
        public string KeyTip { get; set; }
        public ADXRibbons Ribbons { get; set; }
        public bool Shared { get; set; }
        public bool Visible { get; set; }
        public ADXRibbonControls Controls { get; } = new ADXRibbonControls();
    }

    public class ADXRibbonGroup : Component
    {
        public ADXRibbonGroup(IContainer container)
        {
            container.Add(this);
            this.Visible = true;
        }

        public string Caption { get; set; }
        public string Id { get; set; }
        public Icon Glyph { get; set; }
        public Color ImageTransparentColor { get; set; }
        public ADXRibbons Ribbons { get; set; }
        public bool Shared { get; set; }
        public bool Visible { get; set; }
        public ADXRibbonControls Controls { get; } = new ADXRibbonControls();
    }

    public class ADXRibbonBox : Component
    {
        public string Id { get; set; }
        public ADXRibbonControls Controls { get; } = new ADXRibbonControls();
    }

    public class ADXRibbonButton : Component, IRibbonControl
    {
        public ADXRibbonButton(IContainer container)
        {
            container.Add(this);
            this.Enabled = true;
            this.Visible = true;
        }

        public string Caption { get; set; }
        public string Id { get; set; }
        public Icon Glyph { get; set; }
        public Color ImageTransparentColor { get; set; }
        public string KeyTip { get; set; }
        public ADXRibbons Ribbons { get; set; }
        public string ScreenTip { get; set; }
        public string SuperTip { get; set; }
        public ADXRibbonXControlSize Size { get; set; }
        public bool Enabled { get; set; }
        public bool Visible { get; set; }

        public event ADXRibbonOnAction_EventHandler OnClick;

        /// <summary>
        /// Called by the host when the user clicks the button.
        /// </summary>
        public void OnAction(bool pressed)
        {
            if (this.Enabled && this.OnClick != null)
                this.OnClick(this, this, pressed);
        }
    }
}

namespace ObroVik.XL
{
    using ObroVik.MSO;

    public class ADXExcelAppEvents : Component
    {
        public ADXExcelAppEvents(IContainer container)
        {
            container.Add(this);
        }

        public event ADXHostActiveObject_EventHandler WorkbookActivate;

        /// <summary>
        /// Called by the host when a workbook becomes the active one.
        /// </summary>
        public void OnWorkbookActivate(object workbook)
        {
            if (this.WorkbookActivate != null)
                this.WorkbookActivate(this, workbook);
        }
    }
}
