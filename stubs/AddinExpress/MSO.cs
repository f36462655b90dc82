// Stand-in for Add-in Express (AddinExpress.MSO), which loads an add-in into Office and shows its
// ribbon and command bars; Office cannot run here. It keeps the types and members that the add-in
// uses: the controls keep their properties and raise their events when a host (example/) calls
// the Do… methods, and the module is connected, started and disconnected by the host's calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;

namespace AddinExpress.MSO
{
    public delegate void ADXEvents_EventHandler(object sender, EventArgs e);
    public delegate void ADXClick_EventHandler(object sender);
    public delegate void ADXRibbonOnAction_EventHandler(object sender, IRibbonControl control, bool pressed);
    public delegate void ADXRibbonOnActionChange_EventHandler(object sender, IRibbonControl control, string text);
    public delegate void ADXKeyDown_EventHandler(object sender, ADXKeyDownEventArgs e);
    public delegate void ADXOlExplorer_EventHandler(object sender, object explorer);

    public enum ADXOfficeHostApp { ohaOutlook }
    public enum ADXRibbons { adxrbExplorer }
    public enum ADXRibbonXBoxStyle { adxrbxbsHorizontal }
    public enum ADXMsoButtonStyle { adxMsoButtonIconAndCaption }

    public interface IRibbonControl
    {
    }

    public class ADXKeyDownEventArgs : EventArgs
    {
        public ADXKeyDownEventArgs(int virtualKey, bool ctrl)
        {
            VirtualKey = virtualKey;
            Ctrl = ctrl;
        }

        public int VirtualKey { get; private set; }
        public bool Ctrl { get; private set; }
        public bool Handled { get; set; }
    }

    public class ADXAddinModule : Component
    {
        /// <summary>
        /// Where an add-in is listed for Outlook to load it, one subkey per ProgId.
        /// </summary>
        public const string OutlookAddinsKey = @"Software\Microsoft\Office\Outlook\Addins\";

        private static ADXAddinModule currentInstance;

        public ADXAddinModule()
        {
            currentInstance = this;
        }

        public static ADXAddinModule CurrentInstance
        {
            get { return currentInstance; }
        }

        public string AddinName { get; set; }
        public bool HandleShortcuts { get; set; }
        public bool RegisterForAllUsers { get; set; }
        public ADXOfficeHostApp SupportedApps { get; set; }
        public string Namespace { get; set; }
        public object HostApplication { get; private set; }
        public int HostMajorVersion { get; private set; }
        public string OutlookProfileName { get; private set; }

        public event ADXEvents_EventHandler AddinInitialize;
        public event ADXEvents_EventHandler AddinStartupComplete;
        public event ADXEvents_EventHandler AddinFinalize;
        public event ADXKeyDown_EventHandler OnKeyDown;

        public virtual IContainer GetContainer()
        {
            return null;
        }

        public virtual void UninstallControls()
        {
        }

        /// <summary>
        /// Lists the add-in for Outlook with LoadBehavior 3 (load at start-up), and where its
        /// class is, as its COM registration would say.
        /// </summary>
        public static void ADXRegister(Type t)
        {
            RegistryKey key = Registry.CurrentUser.CreateSubKey(OutlookAddinsKey + ProgId(t));
            key.SetValue("LoadBehavior", 3);
            key.SetValue("FriendlyName", ProgId(t));
            key.SetValue("Class", t.FullName);
            key.SetValue("CodeBase", t.Assembly.Location);
            key.Close();
        }

        public static void ADXUnregister(Type t)
        {
            Registry.CurrentUser.DeleteSubKeyTree(OutlookAddinsKey + ProgId(t), false);
        }

        private static string ProgId(Type t)
        {
            return ((ProgIdAttribute)Attribute.GetCustomAttribute(t, typeof(ProgIdAttribute))).Value;
        }

        /// <summary>
        /// The host connects the add-in: what AddinInitialize sees is set, then it is raised.
        /// </summary>
        public void OnConnection(object application, int hostMajorVersion, string profileName)
        {
            currentInstance = this;
            HostApplication = application;
            HostMajorVersion = hostMajorVersion;
            OutlookProfileName = profileName;
            Raise(AddinInitialize);
        }

        public void OnStartupComplete()
        {
            Raise(AddinStartupComplete);
        }

        public void OnDisconnection()
        {
            Raise(AddinFinalize);
        }

        /// <summary>
        /// A key pressed in the host's window; true when the add-in handled it.
        /// </summary>
        public bool DoKeyDown(object sender, int virtualKey, bool ctrl)
        {
            ADXKeyDownEventArgs e = new ADXKeyDownEventArgs(virtualKey, ctrl);
            if (OnKeyDown != null)
            {
                OnKeyDown(sender, e);
            }
            return e.Handled;
        }

        private void Raise(ADXEvents_EventHandler handler)
        {
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// What the ribbon and command-bar components share here: each joins the module's container,
    /// which is how a host finds them.
    /// </summary>
    public class ADXComponent : Component, IRibbonControl
    {
        private List<ADXComponent> controls = new List<ADXComponent>();

        public ADXComponent(IContainer container)
        {
            container.Add(this);
            Enabled = true;
        }

        public string Caption { get; set; }
        public string Id { get; set; }
        public string ControlTag { get; set; }
        public bool Enabled { get; set; }
        public bool Temporary { get; set; }
        public int UpdateCounter { get; set; }
        public bool ShowCaption { get; set; }
        public int Image { get; set; }
        public ImageList ImageList { get; set; }
        public Color ImageTransparentColor { get; set; }
        public ADXRibbons Ribbons { get; set; }

        public List<ADXComponent> Controls
        {
            get { return controls; }
        }
    }

    public class ADXRibbonCustomControl : ADXComponent
    {
        public ADXRibbonCustomControl(IContainer container) : base(container)
        {
        }

        public ADXRibbonItem AsRibbonItem
        {
            get { return this as ADXRibbonItem; }
        }
    }

    public class ADXRibbonTab : ADXRibbonCustomControl
    {
        public ADXRibbonTab(IContainer container) : base(container)
        {
        }

        public bool Shared { get; set; }
    }

    public class ADXRibbonGroup : ADXRibbonCustomControl
    {
        public ADXRibbonGroup(IContainer container) : base(container)
        {
        }
    }

    public class ADXRibbonBox : ADXRibbonCustomControl
    {
        public ADXRibbonBox(IContainer container) : base(container)
        {
        }

        public ADXRibbonXBoxStyle BoxStyle { get; set; }
    }

    public class ADXRibbonItem : ADXRibbonCustomControl
    {
        public ADXRibbonItem(IContainer container) : base(container)
        {
        }
    }

    public class ADXRibbonButton : ADXRibbonCustomControl
    {
        public ADXRibbonButton(IContainer container) : base(container)
        {
        }

        public event ADXRibbonOnAction_EventHandler OnClick;

        public void DoClick()
        {
            if (OnClick != null)
            {
                OnClick(this, this, false);
            }
        }
    }

    public class ADXRibbonEditBox : ADXRibbonCustomControl
    {
        public ADXRibbonEditBox(IContainer container) : base(container)
        {
            Text = "";
        }

        public string SizeString { get; set; }
        public string Text { get; set; }

        public event ADXRibbonOnActionChange_EventHandler OnChange;

        /// <summary>
        /// The text is committed (Enter, or focus leaves the box).
        /// </summary>
        public void DoChange(string text)
        {
            Text = text;
            if (OnChange != null)
            {
                OnChange(this, this, text);
            }
        }
    }

    public class ADXRibbonDropDown : ADXRibbonCustomControl
    {
        private List<ADXRibbonCustomControl> items = new List<ADXRibbonCustomControl>();

        public ADXRibbonDropDown(IContainer container) : base(container)
        {
        }

        public List<ADXRibbonCustomControl> Items
        {
            get { return items; }
        }

        public int SelectedItemIndex { get; set; }
    }

    public class ADXOlExplorerCommandBar : ADXComponent
    {
        public ADXOlExplorerCommandBar(IContainer container) : base(container)
        {
            UseForRibbon = true;
        }

        public string CommandBarName { get; set; }
        public string CommandBarTag { get; set; }
        public bool UseForRibbon { get; set; }
    }

    public class ADXCommandBarButton : ADXComponent
    {
        public ADXCommandBarButton(IContainer container) : base(container)
        {
        }

        public ADXMsoButtonStyle Style { get; set; }

        public event ADXClick_EventHandler Click;

        public void DoClick()
        {
            if (Click != null)
            {
                Click(this);
            }
        }
    }

    public class ADXCommandBarAdvancedControl : ADXComponent
    {
        public ADXCommandBarAdvancedControl(IContainer container) : base(container)
        {
        }

        public Control Control { get; set; }
        public int Height { get; set; }
        public int Width { get; set; }

        /// <summary>
        /// The control shown in the active explorer: the one explorer here has the Control itself.
        /// </summary>
        public object ActiveInstance
        {
            get { return Control; }
        }
    }

    public class ADXCommandBarDropDownList : ADXComponent
    {
        private List<string> items = new List<string>();

        public ADXCommandBarDropDownList(IContainer container) : base(container)
        {
        }

        public int DropDownLines { get; set; }

        public List<string> Items
        {
            get { return items; }
        }

        /// <summary>
        /// 1-based; 0 when nothing is chosen.
        /// </summary>
        public int ListIndex { get; set; }

        /// <summary>
        /// The chosen item, or "" when nothing is chosen.
        /// </summary>
        public string Text
        {
            get { return ListIndex > 0 && ListIndex <= items.Count ? items[ListIndex - 1] : ""; }
        }
    }

    public class ADXOutlookAppEvents : Component
    {
        public ADXOutlookAppEvents(IContainer container)
        {
            container.Add(this);
        }

        public event ADXOlExplorer_EventHandler ExplorerSelectionChange;

        public void DoExplorerSelectionChange(object explorer)
        {
            if (ExplorerSelectionChange != null)
            {
                ExplorerSelectionChange(this, explorer);
            }
        }
    }
}

namespace AddinExpress.ToolbarControls
{
    /// <summary>
    /// Hosts Windows Forms controls on Outlook's command bars; the host here draws them itself.
    /// </summary>
    public class ADXOutlookControlAdapter : Component
    {
        public ADXOutlookControlAdapter(IContainer container)
        {
            container.Add(this);
        }
    }
}
