/*
 * Adds an archive search to Outlook through Add-in Express: a search box, a match-type list and an
 * Advanced button, placed both on a classic Explorer command bar and on an Explorer ribbon tab. At
 * startup it finds the install folder from MSI product data, points the Redemption loader at its
 * DLLs, attaches an RDO session to Outlook's own MAPI session, and builds a SecuredIdentity from
 * the first account's SMTP address. A search checks its input, switches the Explorer to a results
 * folder and hands the query to the MasContact service, retrying through a login dialog when the
 * error looks like an authentication or URL problem. Selecting a message in that folder fetches
 * its body, headers and attachments by archived id, once per message. The static Identity and the
 * two static results-folder references are the state these paths share.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Security;

using System.Windows.Forms;
using System.Xml.Serialization;
using AddinExpress.OL;
using AddinExpress.MSO;
using Microsoft.Win32;

using Redemption;
using Outlook = Microsoft.Office.Interop.Outlook;
using ArchivingAddin.ArcWebservices;
using ArchivingAddin.Properties;

namespace ArchivingAddin
{
    [ProgId("ArchivingAddin.AddinModule")]
    [Guid("2A715CE4-99BB-4020-945A-29957892469E")]
    public partial class AddinModule : ADXAddinModule
    {
        /// <summary>
        /// Small XML-persisted settings record holding a version, one string and one int.
        /// XmlSerializer runs the parameterless constructor first, so any element missing from the
        /// file keeps the default given by its field initializer.
        /// </summary>
        [Serializable]
        public class Configuration
        {
            /// <summary>
            /// Stays 1 unless the XML being read holds a Version element.
            /// </summary>
            private int _version = 1;

            private string _stringItem = "";
            /// <summary>
            /// -1 is what a Deserialize call leaves when the file has no IntItem element.
            /// </summary>
            private int _intItem = -1;

            /// <summary>
            /// XmlSerializer needs a public parameterless constructor; without one, building the
            /// serializer in Serialize or Deserialize throws.
            /// </summary>
            public Configuration() { }

            /// <summary>
            /// The serializer is built from the runtime type of c, so a derived instance is written
            /// with its own members. File.CreateText replaces any existing file at that path.
            /// </summary>
            public static void Serialize(string file, Configuration c)
            {
                XmlSerializer s = new XmlSerializer(c.GetType());
                StreamWriter w = File.CreateText(file);
                s.Serialize(w, c);
                w.Flush();
                w.Close();
            }

            public static Configuration Deserialize(string file)
            {
                XmlSerializer s = new XmlSerializer(typeof(Configuration));
                // The using block closes the reader even when Deserialize throws, for example on
                // malformed XML.
                using (StreamReader r = File.OpenText(file))
                {
                    return (Configuration)s.Deserialize(r);
                }
            }

            public int Version
            {
                get { return _version; }
                set { _version = value; }
            }

            public string StringItem
            {
                get { return _stringItem; }
                set { _stringItem = value; }
            }

            public int IntItem
            {
                get { return _intItem; }
                set { _intItem = value; }
            }
        }

        /// <summary>
        /// GetProductInfo sizes its buffer from this: 38 characters plus one for the terminating
        /// null, so 39.
        /// </summary>
        public const int MaxFeatureLength = 38;
        public const int MaxGuidLength = 38;
        public const int MaxPathLength = 1024;
        /// <summary>
        /// MAPI property type for 8-bit strings. MailSelected_GetItem adds it to the type-less tags
        /// returned by GetIDsFromNames to make readable string tags.
        /// </summary>
        private const int PT_STRING8 = 30;
        /// <summary>
        /// Complete property tag for the transport headers, whose low word already carries the
        /// PT_STRING8 type (0x001E is 30).
        /// </summary>
        private const int PR_TRANSPORT_MESSAGE_HEADERS_A = 0x007D001E;
        /// <summary>
        /// Assigned to the RDO session and to every SafeMailItem before they are used.
        /// </summary>
        private const string OurAuthKey = "YOUR_REDEMPTION_AUTH_KEY";
        private const int WM_USER = 1024;
        /// <summary>
        /// Win32 success code; both MSI helpers return null on any other result.
        /// </summary>
        private const int ERROR_SUCCESS = 0;
        /// <summary>
        /// Unicode P/Invoke. dataLength is in/out: the buffer size in characters on entry and the
        /// length of the value on return.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("msi.dll", CharSet=System.Runtime.InteropServices.CharSet.Unicode)]
        private static extern uint MsiGetProductInfo(string product, string property, System.Text.StringBuilder data, ref int dataLength);

        private AddinExpress.MSO.ADXOlExplorerCommandBar ArchiveAddin;
        private AddinExpress.MSO.ADXRibbonTab adxRibbonTab1;
        private AddinExpress.MSO.ADXRibbonGroup adxRibbonGroup1;
        private AddinExpress.MSO.ADXRibbonEditBox SearchEditBox1;
        private AddinExpress.MSO.ADXRibbonButton adxRibbonAdvanced;
        private AddinExpress.MSO.ADXRibbonBox Column1;
        private AddinExpress.MSO.ADXRibbonBox Column2;
        private System.Windows.Forms.ImageList imageList1;
        private AddinExpress.MSO.ADXOutlookAppEvents adxOutlookEvents;
        private AddinExpress.MSO.ADXCommandBarDropDownList adxCommandBarDropDownList1;
        private AddinExpress.MSO.ADXRibbonBox Column3;
        private AddinExpress.MSO.ADXRibbonDropDown adxRibbonDropDown1;
        private AddinExpress.MSO.ADXRibbonItem adxRibbonPhrase;
        private AddinExpress.MSO.ADXRibbonItem adxRibbonAnyWords;
        private AddinExpress.MSO.ADXCommandBarAdvancedControl adxCommandBarAdvancedControl1;
        private AddinExpress.ToolbarControls.ADXOutlookControlAdapter adxOutlookControlAdapter1;
        /// <summary>
        /// Last search text entered. OnTextChanged sets it trimmed from the command-bar box,
        /// OnEditChange sets it untrimmed from the ribbon edit box, and the search handlers and the
        /// Advanced form read it.
        /// </summary>
        private string searchTerm;
        private System.Windows.Forms.RichTextBox searchBox;
        /// <summary>
        /// 200 ms one-shot timer. OnEditChange starts it and OnTimerTick turns it off again.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private AddinExpress.MSO.ADXRibbonItem adxRibbonAllWords;
        private AddinExpress.OL.ADXOlFormsManager adxOlFormsManager1;
        private AddinExpress.OL.ADXOlFormsCollectionItem adxOlFormsCollectionItem1;
        private System.Resources.ResourceManager resourceManager;
        private AddinExpress.MSO.ADXCommandBarButton adxCommandBarButton1;
        private AddinExpress.MSO.ADXCommandBarButton adxCommandBarButton2;
        private AddinExpress.MSO.ADXRibbonButton searchArchiveButton;
        private System.ComponentModel.IContainer components;

        bool _enable = true;
        
        /// <summary>
        /// WM_USER + 2000 gives 3024, an id in the range Windows leaves for private window
        /// messages.
        /// </summary>
        public int WM_SEARCH_MESSAGE = WM_USER + 2000; 

        /// <summary>
        /// Static, so it is shared by every module instance. AddinInitialize creates it,
        /// ShowLoginDialog updates its login and password, and HandleRequestException overwrites
        /// its password and console URL.
        /// </summary>
        private static SecuredIdentity identity = null;

        public AddinModule()
        {
            // Creates and wires every control and event handler; nothing may touch the controls
            // before this call returns.
            InitializeComponent();
        }

        public static SecuredIdentity Identity
        {
            get
            {
                return identity;
            }
            set
            {
                identity = value;
            }
        }

        /// <summary>
        /// PerformSearch sets this false before a request and true afterwards. The wait cursor
        /// shows while it is false, and setting it true brings back the cursor saved in
        /// SearchCursor.
        /// </summary>
        private bool Enable
        {
            get
            {
                return _enable;
            }
            set
            {
                _enable = value;
                if (value)
                {
                    System.Windows.Forms.Application.UseWaitCursor = false;
                    // Restores the cursor saved by the last switch to false, or the one captured
                    // when the class loaded if no switch has happened yet.
                    System.Windows.Forms.Cursor.Current = AddinModule.SearchCursor;
                }
                else
                {
                    // The current cursor is saved before the wait cursor replaces it, so that
                    // setting Enable back to true restores it. Setting false twice in a row keeps
                    // the cursor saved first rather than the wait cursor itself.
                    if (System.Windows.Forms.Cursor.Current != Cursors.WaitCursor)
                        AddinModule.SearchCursor = System.Windows.Forms.Cursor.Current;   
                    System.Windows.Forms.Application.UseWaitCursor = true;
                    System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                }
            }
        }

        /// <summary>
        /// Designer setup. It builds a command bar (search button, hosted RichTextBox, match-type
        /// list, Advanced button) and a ribbon group offering the same four functions, each list
        /// ordered Phrase, Any Word, All Words. It also sets the 200 ms timer, registers
        /// AdvSearchForm with the forms manager as hidden by default, and subscribes the module's
        /// initialize, startup-complete, finalize and key-down events.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddinModule));
            this.ArchiveAddin = new AddinExpress.MSO.ADXOlExplorerCommandBar(this.components);
            this.adxCommandBarButton1 = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.adxCommandBarAdvancedControl1 = new AddinExpress.MSO.ADXCommandBarAdvancedControl(this.components);
            this.searchBox = new System.Windows.Forms.RichTextBox();
            this.adxCommandBarDropDownList1 = new AddinExpress.MSO.ADXCommandBarDropDownList(this.components);
            this.adxCommandBarButton2 = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.adxRibbonTab1 = new AddinExpress.MSO.ADXRibbonTab(this.components);
            this.adxRibbonGroup1 = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.searchArchiveButton = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.Column1 = new AddinExpress.MSO.ADXRibbonBox(this.components);
            this.SearchEditBox1 = new AddinExpress.MSO.ADXRibbonEditBox(this.components);
            this.Column2 = new AddinExpress.MSO.ADXRibbonBox(this.components);
            this.adxRibbonDropDown1 = new AddinExpress.MSO.ADXRibbonDropDown(this.components);
            this.adxRibbonPhrase = new AddinExpress.MSO.ADXRibbonItem(this.components);
            this.adxRibbonAnyWords = new AddinExpress.MSO.ADXRibbonItem(this.components);
            this.adxRibbonAllWords = new AddinExpress.MSO.ADXRibbonItem(this.components);
            this.Column3 = new AddinExpress.MSO.ADXRibbonBox(this.components);
            this.adxRibbonAdvanced = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxOutlookEvents = new AddinExpress.MSO.ADXOutlookAppEvents(this.components);
            this.adxOutlookControlAdapter1 = new AddinExpress.ToolbarControls.ADXOutlookControlAdapter(this.components);
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.adxOlFormsManager1 = new AddinExpress.OL.ADXOlFormsManager(this.components);
            this.adxOlFormsCollectionItem1 = new AddinExpress.OL.ADXOlFormsCollectionItem(this.components);
            // 
            // ArchiveAddin
            // 
            this.ArchiveAddin.CommandBarName = "Archive Add-in";
            this.ArchiveAddin.CommandBarTag = "34747440-a0bf-4760-b9fd-808ce9b38449";
            this.ArchiveAddin.Controls.Add(this.adxCommandBarButton1);
            this.ArchiveAddin.Controls.Add(this.adxCommandBarAdvancedControl1);
            this.ArchiveAddin.Controls.Add(this.adxCommandBarDropDownList1);
            this.ArchiveAddin.Controls.Add(this.adxCommandBarButton2);
            this.ArchiveAddin.Temporary = true;
            this.ArchiveAddin.UpdateCounter = 39;
            // 
            // adxCommandBarButton1
            // 
            this.adxCommandBarButton1.Caption = Resources.AddinModule_InitializeComponent_Search_Archive;
            this.adxCommandBarButton1.ControlTag = "41244659-de93-436b-af81-9f41f01b46ec";
            this.adxCommandBarButton1.Image = 0;
            this.adxCommandBarButton1.ImageList = this.imageList1;
            this.adxCommandBarButton1.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxCommandBarButton1.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.adxCommandBarButton1.Temporary = true;
            this.adxCommandBarButton1.UpdateCounter = 6;
            this.adxCommandBarButton1.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.OnButtonClick);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "icon.ico");
            // 
            // adxCommandBarAdvancedControl1
            // 
            this.adxCommandBarAdvancedControl1.Control = this.searchBox;
            this.adxCommandBarAdvancedControl1.ControlTag = "6ca298e5-55cb-47a1-a5c1-7b3c4c1b940a";
            this.adxCommandBarAdvancedControl1.Height = 20;
            this.adxCommandBarAdvancedControl1.Temporary = true;
            this.adxCommandBarAdvancedControl1.UpdateCounter = 28;
            this.adxCommandBarAdvancedControl1.Width = 250;
            // 
            // searchBox
            // 
            this.searchBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.searchBox.DetectUrls = false;
            this.searchBox.Location = new System.Drawing.Point(0, 0);
            this.searchBox.Multiline = false;
            this.searchBox.Name = "searchBox";
            this.searchBox.Size = new System.Drawing.Size(200, 18);
            this.searchBox.TabIndex = 0;
            this.searchBox.Text = "";
            this.searchBox.TextChanged += new System.EventHandler(this.OnTextChanged);
            this.searchBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyPressed);
            this.searchBox.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OnMouseDoubleClick);
            // 
            // adxCommandBarDropDownList1
            // 
            this.adxCommandBarDropDownList1.Caption = "Message Match Type";
            this.adxCommandBarDropDownList1.ControlTag = "21e9f44f-525e-466a-9f42-1082c6d7b08d";
            this.adxCommandBarDropDownList1.DropDownLines = 3;
            this.adxCommandBarDropDownList1.Items.AddRange(new string[] {
            Resources.AddinModule_InitializeComponent_Phrase,
            Resources.AddinModule_InitializeComponent_Any_Word,
            Resources.AddinModule_InitializeComponent_All_Words});
            this.adxCommandBarDropDownList1.Temporary = true;
            this.adxCommandBarDropDownList1.UpdateCounter = 17;
            // 
            // adxCommandBarButton2
            // 
            this.adxCommandBarButton2.Caption = Resources.AddinModule_InitializeComponent_Advanced;
            this.adxCommandBarButton2.ControlTag = "ece8e603-8480-4c0e-8e50-e4679d91dbc7";
            this.adxCommandBarButton2.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxCommandBarButton2.Temporary = true;
            this.adxCommandBarButton2.UpdateCounter = 4;
            this.adxCommandBarButton2.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.OnAdvancedSearchButton);
            // 
            // adxRibbonTab1
            // 
            this.adxRibbonTab1.Caption = "Addin";
            this.adxRibbonTab1.Controls.Add(this.adxRibbonGroup1);
            this.adxRibbonTab1.Id = "adxRibbonTab_4b424d22f9334bd795bef33debe024a0";
            this.adxRibbonTab1.Ribbons = AddinExpress.MSO.ADXRibbons.adxrbExplorer;
            this.adxRibbonTab1.Shared = true;
            // 
            // adxRibbonGroup1
            // 
            this.adxRibbonGroup1.Caption = Resources.AddinModule_InitializeComponent_Controls;
            this.adxRibbonGroup1.Controls.Add(this.searchArchiveButton);
            this.adxRibbonGroup1.Controls.Add(this.Column1);
            this.adxRibbonGroup1.Controls.Add(this.Column2);
            this.adxRibbonGroup1.Controls.Add(this.Column3);
            this.adxRibbonGroup1.Id = "adxRibbonGroup_3c0f489c35fd4737aa5a809284da623a";
            this.adxRibbonGroup1.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonGroup1.Ribbons = AddinExpress.MSO.ADXRibbons.adxrbExplorer;
            // 
            // searchArchiveButton
            // 
            this.searchArchiveButton.Caption = Resources.AddinModule_InitializeComponent_Search_Archive;
            this.searchArchiveButton.Id = "adxRibbonButton_184c630f9e0c4ed29a90c85dd9fd1b53";
            this.searchArchiveButton.Image = 0;
            this.searchArchiveButton.ImageList = this.imageList1;
            this.searchArchiveButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.searchArchiveButton.Ribbons = AddinExpress.MSO.ADXRibbons.adxrbExplorer;
            this.searchArchiveButton.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.OnRibbonButtonClick);
            // 
            // Column1
            // 
            this.Column1.BoxStyle = AddinExpress.MSO.ADXRibbonXBoxStyle.adxrbxbsHorizontal;
            this.Column1.Controls.Add(this.SearchEditBox1);
            this.Column1.Id = "adxRibbonBox_ffef6a0d6e20411c9fb3c78dd11bfd9e";
            this.Column1.Ribbons = AddinExpress.MSO.ADXRibbons.adxrbExplorer;
            // 
            // SearchEditBox1
            // 
            this.SearchEditBox1.Id = "adxRibbonEditBox_4457be9addd44e89a59b002f0cc45caf";
            this.SearchEditBox1.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.SearchEditBox1.Ribbons = AddinExpress.MSO.ADXRibbons.adxrbExplorer;
            this.SearchEditBox1.ShowCaption = false;
            this.SearchEditBox1.SizeString = "wwwwwwwwwwwwwwwwwwwwwwwwwwwwww";
            this.SearchEditBox1.OnChange += new AddinExpress.MSO.ADXRibbonOnActionChange_EventHandler(this.OnEditChange);
            // 
            // Column2
            // 
            this.Column2.BoxStyle = AddinExpress.MSO.ADXRibbonXBoxStyle.adxrbxbsHorizontal;
            this.Column2.Controls.Add(this.adxRibbonDropDown1);
            this.Column2.Id = "adxRibbonBox_cae2051ebb5340b9b52627f165add5cf";
            this.Column2.Ribbons = AddinExpress.MSO.ADXRibbons.adxrbExplorer;
            // 
            // adxRibbonDropDown1
            // 
            this.adxRibbonDropDown1.Caption = "adxRibbonDropDown1";
            this.adxRibbonDropDown1.Id = "adxRibbonDropDown_3c95204f94e54716a72c29578e0d5cce";
            this.adxRibbonDropDown1.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonDropDown1.Items.Add(this.adxRibbonPhrase);
            this.adxRibbonDropDown1.Items.Add(this.adxRibbonAnyWords);
            this.adxRibbonDropDown1.Items.Add(this.adxRibbonAllWords);
            this.adxRibbonDropDown1.Ribbons = AddinExpress.MSO.ADXRibbons.adxrbExplorer;
            this.adxRibbonDropDown1.SelectedItemIndex = 0;
            this.adxRibbonDropDown1.ShowCaption = false;
            // 
            // adxRibbonPhrase
            // 
            this.adxRibbonPhrase.Caption = Resources.AddinModule_InitializeComponent_Phrase;
            this.adxRibbonPhrase.Id = "adxRibbonItem_e927d35f0fae47ec97fe3d9790d5d93c";
            this.adxRibbonPhrase.ImageTransparentColor = System.Drawing.Color.Transparent;
            // 
            // adxRibbonAnyWords
            // 
            this.adxRibbonAnyWords.Caption = Resources.AddinModule_InitializeComponent_Any_Word;
            this.adxRibbonAnyWords.Id = "adxRibbonItem_a6d78b30d3a94bc69687fa1739215d32";
            this.adxRibbonAnyWords.ImageTransparentColor = System.Drawing.Color.Transparent;
            // 
            // adxRibbonAllWords
            // 
            this.adxRibbonAllWords.Caption = Resources.AddinModule_InitializeComponent_All_Words;
            this.adxRibbonAllWords.Id = "adxRibbonItem_e4bfd434617243b9aed2d7c9abcbd239";
            this.adxRibbonAllWords.ImageTransparentColor = System.Drawing.Color.Transparent;
            // 
            // Column3
            // 
            this.Column3.Controls.Add(this.adxRibbonAdvanced);
            this.Column3.Id = "adxRibbonBox_c8c7e331f2ee47fd8da42c1ddd205649";
            this.Column3.Ribbons = AddinExpress.MSO.ADXRibbons.adxrbExplorer;
            // 
            // adxRibbonAdvanced
            // 
            this.adxRibbonAdvanced.Caption = Resources.AddinModule_InitializeComponent_Advanced;
            this.adxRibbonAdvanced.Id = "adxRibbonButton_374a5de6bf7a4ad5b1ab1f1b907a1635";
            this.adxRibbonAdvanced.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonAdvanced.Ribbons = AddinExpress.MSO.ADXRibbons.adxrbExplorer;
            this.adxRibbonAdvanced.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.OnAdvancedSearch);
            // 
            // timer1
            // 
            this.timer1.Interval = 200;
            this.timer1.Tick += new System.EventHandler(this.OnTimerTick);
            // 
            // adxOlFormsManager1
            // 
            this.adxOlFormsManager1.Items.Add(this.adxOlFormsCollectionItem1);
            this.adxOlFormsManager1.SetOwner(this);
            // 
            // adxOlFormsCollectionItem1
            // 
            this.adxOlFormsCollectionItem1.AlwaysShowHeader = true;
            this.adxOlFormsCollectionItem1.Cached = ((AddinExpress.OL.ADXOlCachingStrategy)(2));
            this.adxOlFormsCollectionItem1.CloseButton = true;
            this.adxOlFormsCollectionItem1.DefaultRegionState = AddinExpress.OL.ADXRegionState.Hidden;
            this.adxOlFormsCollectionItem1.ExplorerAllowedDropRegions = ((AddinExpress.OL.ADXOlExplorerAllowedDropRegions)(8192));
            this.adxOlFormsCollectionItem1.ExplorerItemTypes = ((AddinExpress.OL.ADXOlExplorerItemTypes)(255));
            this.adxOlFormsCollectionItem1.ExplorerLayout = ((AddinExpress.OL.ADXOlExplorerLayout)(201));
            this.adxOlFormsCollectionItem1.FormClassName = "ArchivingAddin.AdvSearchForm";
            this.adxOlFormsCollectionItem1.IsMinimizedStateAllowed = false;
            this.adxOlFormsCollectionItem1.Splitter = ((AddinExpress.OL.ADXOlSplitterBehavior)(0));
            this.adxOlFormsCollectionItem1.UseOfficeThemeForBackground = true;
            // 
            // AddinModule
            // 
            this.AddinName = "Archive Add-in";
            this.HandleShortcuts = true;
            this.RegisterForAllUsers = true;
            this.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaOutlook;
            this.AddinInitialize += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinInitialize);
            this.AddinStartupComplete += new AddinExpress.MSO.ADXEvents_EventHandler(this.OnAddInStartupComplete);
            this.AddinFinalize += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinFinalize);
            this.OnKeyDown += new AddinExpress.MSO.ADXKeyDown_EventHandler(this.OnKeyDownEvent);

        }

        /// <summary>
        /// Creates the container on demand, so Add-in Express always receives a non-null one even
        /// if InitializeComponent has not run.
        /// </summary>
        public override System.ComponentModel.IContainer GetContainer()
        {
            if (components == null)
            {
                components = new System.ComponentModel.Container();
            }
            return components;
        }

        /// <summary>
        /// Called during COM registration of the assembly; Add-in Express does the registration
        /// with Office.
        /// </summary>
        [System.Runtime.InteropServices.ComRegisterFunction()]
        public static void AddinRegister(Type t)
        {
            AddinExpress.MSO.ADXAddinModule.ADXRegister(t);
        }

        /// <summary>
        /// Counterpart of AddinRegister, called when the assembly is unregistered from COM.
        /// </summary>
        [System.Runtime.InteropServices.ComUnregisterFunction()]
        public static void AddinUnregister(Type t)
        {
            AddinExpress.MSO.ADXAddinModule.ADXUnregister(t);
        }

        public override void UninstallControls()
        {
            base.UninstallControls();
        }

        /// <summary>
        /// Returns the named MSI property of a product, or null on any non-success code. A value
        /// longer than the 39-character buffer yields ERROR_MORE_DATA from MSI and so also returns
        /// null here.
        /// </summary>
        public static string GetProductInfo(string product, string property)
        {
	        int dataLength = MaxFeatureLength+1;
	        System.Text.StringBuilder data = new System.Text.StringBuilder(dataLength);
	        uint err = MsiGetProductInfo(product, property, data, ref dataLength);
	        if (err == ERROR_SUCCESS)
	        {
		        return data.ToString();
	        }
	        return null;
        }

        /// <summary>
        /// Reads the product's InstallLocation into a buffer of up to 1024 characters. It returns
        /// null when the call fails and throws ArgumentNullException when productid is null.
        /// AddinInitialize falls back to a fixed folder on null or empty.
        /// </summary>
        public static string GetComponentPath(string productid)
        {
            if (productid == null)
            {
                throw new System.ArgumentNullException("productid");
            }

            int pathLength = MaxPathLength;
            System.Text.StringBuilder buf = new System.Text.StringBuilder(pathLength);
            uint err = MsiGetProductInfo(productid, "InstallLocation", buf, ref pathLength);
            if (err == ERROR_SUCCESS)
            {
                return buf.ToString();
            }
            return null;
        }

        /// <summary>
        /// The as-cast returns null when the host is not Outlook, instead of throwing.
        /// </summary>
        public Outlook._Application OutlookApp
        {
            get
            {
                return (this.HostApplication as Outlook._Application);
            }
        }

        /// <summary>
        /// Reads a public instance property by name through reflection, so the caller needs no
        /// typed interface for it. An exception thrown by the getter reaches the caller wrapped in
        /// a TargetInvocationException.
        /// </summary>
        public static object OLLateBoundPropertyGetHelper(object targetObject, string propertyName)
        {
            return targetObject.GetType().InvokeMember(propertyName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty, null, targetObject, null, CultureInfo.CurrentCulture);
        }

        public static String AssemblyDirectory
        {
            get
            {
                string codeBase = Assembly.GetExecutingAssembly().CodeBase;
                UriBuilder uri = new UriBuilder(codeBase);
                string path = Uri.UnescapeDataString(uri.Path);
                return System.IO.Path.GetDirectoryName(path);
            }
        }

        /// <summary>
        /// Captured when the class loads; Enable overwrites it each time it switches to the wait
        /// cursor.
        /// </summary>
        public static Cursor SearchCursor = Cursor.Current;

        /// <summary>
        /// Taken once in AddinInitialize. Selection handling and ListMail use it, and AddinFinalize
        /// releases it.
        /// </summary>
        Outlook.Explorer OutlookExplorer;
        /// <summary>
        /// The results folder as an RDO object and as an Outlook object. createSearchFolder
        /// replaces both and releases the previous pair; AddinFinalize releases the last pair.
        /// </summary>
        public static Redemption.RDOFolder2 ArchivedEmailRedFolder;
        public static Outlook.MAPIFolder ArchivedEmailOutlookFolder;
        /// <summary>
        /// RDO session that shares Outlook's MAPI session through MAPIOBJECT.
        /// </summary>
        RDOSession redSession;

        /// <summary>
        /// Built from Identity in AddinInitialize; it stays null if initialization throws before
        /// that point.
        /// </summary>
        MasContact Service;

        /// <summary>
        /// PageSize is the result limit ListMail checks. It holds defaults unless the config file
        /// in the install folder is found and read.
        /// </summary>
        public Settings pSettings;

        /// <summary>
        /// Order matters here. The Redemption DLL paths must be set before the first
        /// RedemptionLoader factory call, the session must exist before the account lookup, and
        /// Identity must exist before Service. Any exception shows one message box and skips every
        /// later step.
        /// </summary>
        private void AddinModule_AddinInitialize(object sender, EventArgs e)
        {
            this.Namespace = "ZenleRen_Addin_3412345";
            searchBox.AutoWordSelection = false;

            try
            {
                // if this is 2010
                if (this.HostMajorVersion == 14)
                {
                    // Outlook 2010 (major version 14) keeps the classic command bar out of the
                    // ribbon and keeps OnKeyDownEvent subscribed. On any other version the key
                    // handler is removed, so Enter in the ribbon edit box never sets _enterCheck
                    // there.
                    this.ArchiveAddin.UseForRibbon = false;
                }
                else
                {
                    this.OnKeyDown -= new AddinExpress.MSO.ADXKeyDown_EventHandler(OnKeyDownEvent);
                }

                // Falls back to the default folder when MSI has no install location for this
                // product code.
                string installPath = GetComponentPath("{8885297C-03D1-49F9-9D70-FA957A8B7EBE}");
                if (String.IsNullOrEmpty(installPath))
                {
                    installPath = @"C:\Program Files\Archive Add-in";
                }
                // Set before the RedemptionLoader.new_RDOSession call below, which loads the
                // library from these paths.
                RedemptionLoader.DllLocation32Bit = installPath + @"\Redemption.dll";
                RedemptionLoader.DllLocation64Bit = installPath + @"\Redemption64.dll";


                // Every selection change in an Explorer may load an archived message's full
                // content.
                adxOutlookEvents.ExplorerSelectionChange += new AddinExpress.MSO.ADXOlExplorer_EventHandler(MailSelected_GetItem);
                OutlookExplorer = OutlookApp.ActiveExplorer();

                redSession = RedemptionLoader.new_RDOSession();
                redSession.AuthKey = OurAuthKey;
                Outlook.NameSpace outlookSession = OutlookApp.Session;
                // Handing Outlook's MAPIOBJECT to the RDO session makes it use the profile Outlook
                // is already logged on to.
                redSession.MAPIOBJECT = OLLateBoundPropertyGetHelper(outlookSession, "MAPIOBJECT");

                // Redemption collections are 1-based, so this is the first account. Its address is
                // lower-cased when found, and Identity gets a null email otherwise.
                RDOAccount account = redSession.Accounts[1];
                string ourSmtpAddress = GetAccountSMTPAddress(account);
                if (ourSmtpAddress != null)
                {
                    ourSmtpAddress = ourSmtpAddress.ToLower(CultureInfo.CurrentCulture);
                }
                Identity = new SecuredIdentity(ourSmtpAddress, this.OutlookProfileName);
                Service = new MasContact(Identity);

                // Loaded from the add-in assembly's own folder, not from installPath; the ribbon
                // tab caption comes from its TabLabel string.
                Assembly res = Assembly.LoadFrom(AssemblyDirectory + @"\ResourceLibrary.dll");
                resourceManager = new ResourceManager("ResourceLibrary.archive",res);
                adxRibbonTab1.Caption = resourceManager.GetString("TabLabel");
                resourceManager.GetString("ButtonLabel");

                // Clears result items left from an earlier session before any search runs.
                ManageMail.deleteArchivedMailItems();

                Enable = true;

                pSettings = new Settings();

                // When the file exists, the XML in it replaces the default Settings wholesale.
                if (File.Exists(installPath + @"\ArchivingAddin.dll.config"))
                {
                    XmlSerializer s = new XmlSerializer(typeof(Settings));
                    using (TextReader r = new StreamReader(installPath + @"\ArchivingAddin.dll.config"))
                    {
                        pSettings = (Settings)s.Deserialize(r);
                    }
                }

                // Releases the NameSpace reference taken at the start of the try block.
                if(outlookSession!=null)
                    Marshal.ReleaseComObject(outlookSession);

            }
            catch (System.Exception ex)
            {
                // Steps after the failing one never run, so fields such as Service or pSettings
                // may stay unset.
                MessageBox.Show(Resources.AddinModule_AddinModule_AddinInitialize_Unable_to_load_addin__ + ex.Message, Resources.Error_Dialog_Title);
            }
        }

        /// <summary>
        /// Returns the account's SMTP address, or null when it has none or cannot be read; both
        /// cases are logged.
        /// </summary>
        private static string GetAccountSMTPAddress(RDOAccount account)
        {
            // An empty address and an exception both end as null with a logged message, so the
            // caller sees no difference.
            try
            {
                string address = account.SMTPAddress;
                if (String.IsNullOrEmpty(address))
                {
                    EventLogger.logErrorMessage(Resources.AddinModule_GetAccountSMTPAddress_Unable_to_find_email_address);
                    return null;
                }
                return address;
            }
            catch (System.Exception ex)
            {
                EventLogger.logErrorMessage(Resources.AddinModule_GetAccountSMTPAddress_Exception_attempting_to_find_email_address + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Resets the shared text that the command-bar handlers, the timer and the Advanced form
        /// read.
        /// </summary>
        public void ClearSearchTerm()
        {
            searchTerm = string.Empty;
        }

        /// <summary>
        /// Reads the ribbon edit box directly instead of searchTerm, and passes the selected item's
        /// caption as the match type. Blank or whitespace-only text shows MissingSearchCriteria
        /// instead of searching.
        /// </summary>
        void OnRibbonButtonClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            try
            {
                String searchTerm = SearchEditBox1.Text.Trim();
                if (!String.IsNullOrEmpty(searchTerm))
                {
                    AddinExpress.MSO.ADXRibbonCustomControl item = adxRibbonDropDown1.Items[adxRibbonDropDown1.SelectedItemIndex];
                    AddinExpress.MSO.ADXRibbonItem ri = item.AsRibbonItem;
                    PerformSearch(searchTerm, ri.Caption, null, null, null, null);
                }
                else
                {
                    MissingSearchCriteria missingCriteria = new MissingSearchCriteria();
                    missingCriteria.ShowDialog();
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.Error_Dialog_Title);
            }
        }

        /// <summary>
        /// Uses searchTerm, kept current by OnTextChanged, and the text of the command-bar
        /// match-type list.
        /// </summary>
        void OnButtonClick(object sender)
        {
            try
            {
                if (!String.IsNullOrEmpty(searchTerm))
                {
                    PerformSearch(searchTerm, adxCommandBarDropDownList1.Text, null, null, null, null);
                }
                else
                {
                    MissingSearchCriteria missingCriteria = new MissingSearchCriteria();
                    missingCriteria.ShowDialog();
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.Error_Dialog_Title);
            }
        }

        /// <summary>
        /// Simple Search Function
        /// </summary>
        public bool PerformSearch(String searchText, String combotext, String fromAddress, String recipientAddress, String startDate, String endDate)
        {
            // Checks run in order and the first failure returns false. The order is: everything
            // blank, text over 255 characters, wildcard rules on the text, then wildcard rules on
            // the addresses.
            if (String.IsNullOrEmpty(searchText) && String.IsNullOrEmpty(fromAddress) && String.IsNullOrEmpty(recipientAddress) && String.IsNullOrEmpty(startDate) && String.IsNullOrEmpty(endDate))
            {
                MissingSearchCriteria missingCriteria = new MissingSearchCriteria();
                missingCriteria.ShowDialog();
                return false;
            }
            else if (searchText.Length > 255)
            {
                MessageBox.Show(Resources.SearchTextFieldLimitError, Resources.Error_Dialog_Title);
                return false;
            }
            else if (combotext.Equals("Phrase") && SearchTextRegEx.IsMatch(searchText) || NoWildCardsRegEx.IsMatch(searchText))
            {
                // Worked cases: "ab*c" with Phrase matches SearchTextRegEx and is refused, "ab*c"
                // with Any Word passes, and "?abc" is refused for every match type because
                // NoWildCardsRegEx matches a leading wildcard.
                InvalidSearchCriteria invalidCriteria = new InvalidSearchCriteria();
                invalidCriteria.ShowDialog();
                return false;
            }
            else if (recipientAddress!=null && fromAddress!=null && (NoWildCardsRegEx.IsMatch(fromAddress) || NoWildCardsRegEx.IsMatch(recipientAddress)))
            {
                // Address wildcards are checked only when both addresses are non-null, as the
                // Advanced form may supply; the simple searches pass null for both.
                InvalidEmailSearchCriteria badEmailCriteria = new InvalidEmailSearchCriteria();
                badEmailCriteria.ShowDialog();
                return false;
            }

            // Shows the wait cursor for the whole request, including the retries below.
            Enable = false;

            bool showLoginError;
            int retryCount = 0;

            // A failed request lets HandleRequestException decide whether to ask for credentials.
            // Trace: the first failure sets retryCount to 1 and opens the login dialog without the
            // error text; after OK the request runs again, and a second failure sets retryCount to
            // 2, so the dialog now shows the error. Cancel ends the loop. The method returns true
            // once validation passes, whatever the request's outcome.
            do
            {
                try
                {

                    // Replaces XML-special characters with entities before sending, so "a<b"
                    // becomes "a&lt;b". SecurityElement.Escape returns null for null, so missing
                    // addresses stay null.
                    String searchTermS = System.Security.SecurityElement.Escape(searchText);
                    String fromAddressS = System.Security.SecurityElement.Escape(fromAddress);
                    String recipientAddressS = System.Security.SecurityElement.Escape(recipientAddress);

                    ListMail(searchTermS, combotext, fromAddressS, recipientAddressS, startDate, endDate);
                }
                catch (System.Exception exc)
                {
                    showLoginError = HandleRequestException(exc);
                    retryCount++;
                    // Restores the normal cursor before any login dialog appears.
                    Enable = true;
                    continue;
                }

                break;

            } while (showLoginError && ShowLoginDialog(retryCount > 1));

            Enable = true;

            return true;
        }

        /// <summary>
        /// Runs only when the current folder is named as the results folder and something is
        /// selected; it then works on the first selected item. That item's archived id and a loaded
        /// flag are read from named properties on the item.
        /// </summary>
        void MailSelected_GetItem(object sender, object explorer)
        {
            if (OutlookExplorer == null)
            {
                return;
            }

            Outlook.MAPIFolder currentFolder = OutlookExplorer.CurrentFolder;

            if (currentFolder == null)
            {
                return;
            }

            if (!currentFolder.Name.Equals(Resources.ArchiveSearchResultsString) || (OutlookExplorer.Selection.Count == 0))
            {
                Marshal.ReleaseComObject(currentFolder);
                return;
            }
            Marshal.ReleaseComObject(currentFolder);

            Outlook.MailItem olMail = (Outlook.MailItem)(OutlookExplorer.Selection.Item(1));
            // SafeMailItem wraps the Outlook item so that Redemption can read and write its raw
            // MAPI properties.
            SafeMailItem mail = RedemptionLoader.new_SafeMailItem();
            mail.Item = olMail;
            mail.AuthKey = OurAuthKey;
            // GetIDsFromNames returns a tag whose type word is zero, and adding PT_STRING8 (30)
            // makes it a string tag; for example 0x80A00000 becomes 0x80A0001E.
            int propertyTag = mail.GetIDsFromNames("{00020329-0000-0000-C000-000000000046}", "archived_message_id") + PT_STRING8;
            String id = (String)mail.get_Fields(propertyTag);

            propertyTag = mail.GetIDsFromNames("{00020329-0000-0000-C000-000000000046}", "already_loaded") + PT_STRING8;
            // An item without the flag counts as not yet loaded.
            String alreadyLoaded = ((String)mail.get_Fields(propertyTag)) ?? "false";

            // Items without an archived id are skipped. Once a load succeeds the flag reads
            // "true", so selecting the message again skips the fetch.
            if (id != null && !alreadyLoaded.Equals("true"))
            {
                bool showLoginError;
                int retryCount = 0;

                do
                {
                    try
                    {

                        ArchivingMailItem archivedMail = new ArchivingMailItem(id);

                        GetMessageResponse response = Service.getMessageFromID(id);

                        propertyTag = mail.GetIDsFromNames("{00020329-0000-0000-C000-000000000046}", "already_loaded") + PT_STRING8;
                        mail.set_Fields(propertyTag, "true");

                        // The headers go straight into the raw MAPI property, which the Outlook
                        // object model does not expose for writing.
                        mail.set_Fields(PR_TRANSPORT_MESSAGE_HEADERS_A, response.message_headers);

                        // HTML bodies go through the Outlook item's HTMLBody; every other body
                        // type is written as plain text through the SafeMailItem.
                        switch (response.body_type)
                        {
                            case BodyType.html:
                                olMail.HTMLBody = response.body;
                                break;
                            default:
                                mail.Body = response.body;
                                break;
                        }

                        archivedMail.setAttachments(response.attachments);

                        Outlook.Attachments olMailAtt = olMail.Attachments;
                        // The service downloads each attachment to a local file, which is then
                        // added by value under its archived name.
                        foreach (ArchivingMailAttachment att in archivedMail.Attachments)
                        {
                            string path = Service.DownloadAttachment(id, att);
                            olMailAtt.Add(path, Outlook.OlAttachmentType.olByValue, Outlook.OlAttachmentType.olByValue, att.Name);
                        }

                        if(olMailAtt!=null)
                            Marshal.ReleaseComObject(olMailAtt);

                        String subject = olMail.Subject;
                        olMail.Subject = subject;

                        // Saving persists the loaded flag, headers, body and attachments together.
                        olMail.Save();

                    }
                    catch (System.Exception exc)
                    {
                        showLoginError = HandleRequestException(exc);
                        retryCount++;
                        Enable = true;
                        continue;
                    }

                    break;

                } while (showLoginError && ShowLoginDialog(retryCount > 1));

            }
            // Runs on every path that gets past the folder checks. Item is detached before the
            // wrapper is released, and the forced collection finalizes any remaining COM wrappers.
            mail.Item = null;
            Marshal.ReleaseComObject(mail);
            mail = null;
            if (olMail != null)
            {
                Marshal.ReleaseComObject(olMail);
                olMail = null;
            }
            GC.Collect();
            GC.WaitForPendingFinalizers();

        }

        /// <summary>
        /// Finds or creates the results folder as a child of the Inbox's parent, and updates both
        /// static folder references. A folder still using the old name is renamed to the current
        /// name. Errors are only logged, and in that case the static references may keep their
        /// previous values.
        /// </summary>
        private void createSearchFolder()
        {
            try
            {
                Outlook.NameSpace session = OutlookApp.GetNamespace("MAPI");
                Outlook.MAPIFolder outlookInbox = session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderInbox);

                if (outlookInbox != null && outlookInbox.Parent is Outlook.MAPIFolder)
                {
                    Outlook.MAPIFolder parent = (Outlook.MAPIFolder)outlookInbox.Parent;
                    Outlook.MAPIFolder previousOutlookFolder = ArchivedEmailOutlookFolder;
                    RDOFolder2 previousRedFolder = ArchivedEmailRedFolder;
                    bool folderexist = false;
                    // The Folders collection is enumerated through a late-bound GetEnumerator
                    // call.
                    var subfolders = parent.Folders.GetType().InvokeMember("GetEnumerator", BindingFlags.GetProperty, null, parent.Folders, null) as System.Collections.IEnumerator;
                    while (subfolders.MoveNext())
                    {
                        var value = subfolders.Current;
                        if (value != null)
                        {
                            Outlook.MAPIFolder f = (Outlook.MAPIFolder)value;
                            if (f.Name.Equals(Resources.ArchiveSearchResultsString))
                            {
                                ArchivedEmailOutlookFolder = f;
                                string archiveFullFolderPathSpecifier = (string)ArchivedEmailOutlookFolder.GetType().InvokeMember("FolderPath", BindingFlags.GetProperty, null, ArchivedEmailOutlookFolder, null);
                                ArchivedEmailRedFolder = (RDOFolder2)redSession.GetFolderFromPath(archiveFullFolderPathSpecifier);
                                folderexist = true;
                                break;
                            }
                            else if (f.Name.Equals(Resources.ArchiveSearchResultsStringOld))
                            {
                                ArchivedEmailOutlookFolder = f;
                                // After the rename, later name checks, such as the one in
                                // MailSelected_GetItem, match this folder.
                                ArchivedEmailOutlookFolder.Name = Resources.ArchiveSearchResultsString;
                                string archiveFullFolderPathSpecifier = (string)ArchivedEmailOutlookFolder.GetType().InvokeMember("FolderPath", BindingFlags.GetProperty, null, ArchivedEmailOutlookFolder, null);
                                ArchivedEmailRedFolder = (RDOFolder2)redSession.GetFolderFromPath(archiveFullFolderPathSpecifier);
                                folderexist = true;
                                break;
                            }
                        }
                    }

                    if (!folderexist)
                    {
                        // Passing Missing.Value for the type creates the folder with its parent's
                        // default item type.
                        ArchivedEmailOutlookFolder = parent.Folders.Add(Resources.ArchiveSearchResultsString, Missing.Value);
                        string archiveFullFolderPathSpecifier = (string)ArchivedEmailOutlookFolder.GetType().InvokeMember("FolderPath", BindingFlags.GetProperty, null, ArchivedEmailOutlookFolder, null);
                        ArchivedEmailRedFolder = (RDOFolder2)redSession.GetFolderFromPath(archiveFullFolderPathSpecifier);
                    }
                    // The folders held from the previous search are released once they are replaced.
                    if (previousRedFolder != null)
                        Marshal.ReleaseComObject(previousRedFolder);
                    if (previousOutlookFolder != null)
                        Marshal.ReleaseComObject(previousOutlookFolder);
                    Marshal.ReleaseComObject(subfolders);
                    Marshal.ReleaseComObject(parent);
                    Marshal.ReleaseComObject(outlookInbox);
                }
                Marshal.ReleaseComObject(session);
                
            }
            catch (System.Exception ex)
            {
                EventLogger.logErrorMessage(ex);
            }
        }

        /// <summary>
        /// The argument only decides whether the dialog shows its error text. On OK the entered
        /// login and password are stored on the shared Identity, and the result tells the retry
        /// loop whether to try again.
        /// </summary>
        private static bool ShowLoginDialog(bool showLoginError)
        {
            // Because the email may not be known at this point in time
            // (because we haven't successfully performed a search request) 
            // use the log-in name as the default user - not the email address
            // as this will almost certainly not work
            String passName = Identity.Login != null ? Identity.Login : Identity.Email;

            LoginDialogBox login = new LoginDialogBox(passName);
            login.ShowError(showLoginError);
            login.ShowDialog();

            if (login.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                Identity.Login = login.Login;
                Identity.Password = login.Password;
            }

            login.Hide();

            // they clicked OK? Then to retry the connection...
            return login.DialogResult == DialogResult.OK;
        }

        /// <summary>
        /// Run order: make sure the results folder exists, show it in the Explorer, clear old
        /// results, map the match-type text to a qualifier, then run the search. Exceptions
        /// propagate to the retry loop in PerformSearch.
        /// </summary>
        void ListMail(String searchString, String combotext, String fromAddress, String recipientAddress, String startDate, String endDate)
        {
            createSearchFolder();
            this.OutlookExplorer.CurrentFolder = ArchivedEmailOutlookFolder;
            ManageMail.deleteArchivedMailItems();

            Enable = false;
            int msgCount;

            SimpleSearchQualifierType searchQualifier = SimpleSearchQualifierType.exact;
            // Both ribbon captions and command-bar items come from the same resource strings, so
            // substring matching works for either caller; text matching none of them keeps exact.
            if(combotext.Contains(Resources.AddinModule_InitializeComponent_Phrase))
                searchQualifier = SimpleSearchQualifierType.exact;
            else if(combotext.Contains(Resources.AddinModule_InitializeComponent_Any_Word))
                searchQualifier = SimpleSearchQualifierType.any;
            else if(combotext.Contains(Resources.AddinModule_InitializeComponent_All_Words))
                searchQualifier = SimpleSearchQualifierType.all;

                msgCount = Service.ConductSearch(searchString,
                                        searchQualifier,
                                        fromAddress,
                                        recipientAddress,
                                        startDate,
                                        endDate);
            Enable = true;

            // With PageSize 100 and 250 hits, the dialog reports 250 found and 100 shown.
            if (msgCount > this.pSettings.PageSize)
            {
                TooManySearchResults tooManySearchResults = new TooManySearchResults();
                tooManySearchResults.MessageCount = msgCount;
                tooManySearchResults.MaxMessageCount = this.pSettings.PageSize;
                tooManySearchResults.ShowDialog();
            }            
        }

        /// <summary>
        /// Sorts failures by exact runtime type name, so derived exception types fall into the last
        /// branch. A WebException whose message contains 401, such as "(401) Unauthorized", resets
        /// the password and console URL to "none" and asks for a login. A UriFormatException also
        /// returns true. Anything else is logged, shown in a TimeoutDialog, and ends the retries.
        /// </summary>
        static bool HandleRequestException(Exception error)
        {
            string errorMessage = error.Message;
            // Invalid password...want to retry?
            if (error.GetType().ToString() == "System.Net.WebException" && errorMessage.IndexOf("401") != -1)
            {
                // this invalid password text is then checked for below to 
                // see if we should try to resend the request
                Identity.Password = "none";
                Identity.ConsoleUrl = "none";
                return true;
            }
            // try again - conscole reconfigured, ect.
            else if (error.GetType().ToString() == "System.UriFormatException")
            {
                return true;
            }
            else
            {
                EventLogger.logErrorMessage(error);
                if (errorMessage.Contains(Resources.AddinModule_HandleRequestException_Unable_to_connect_to_the_remote_server))
                {
                    TimeoutDialog timeout = new TimeoutDialog();
                    timeout.setLabel(Resources.AddinModule_HandleRequestException_Connection_to_the_Email_Archiving_server_failed__If_the_problem_persists__please_contact_your_System_Administrator_);
                    timeout.ShowDialog();
                }
                else
                {
                    TimeoutDialog timeout = new TimeoutDialog();
                    timeout.setLabel(errorMessage);
                    timeout.ShowDialog();
                }

                return false;
            }

        }

        private void OnAddInStartupComplete(object sender, EventArgs e)
        {
            // The next a two lines are moved from the AddinInitialize event procedure. Outlook 2007 has a bug that doesn't fire CommandBarControl click events if the controls are initialized in the AddinInitialize event procedure.
            adxCommandBarDropDownList1.ListIndex = 1;
            // ListIndex on a command-bar list is 1-based, so 1 above and index 0 here both select
            // the first entry, Phrase.
            adxRibbonDropDown1.SelectedItemIndex = 0;
            searchBox.AutoWordSelection = false;

        }

        /// <summary>
        /// Trimmed here, so searchTerm from this box never starts or ends with whitespace.
        /// </summary>
        void OnTextChanged(object sender, EventArgs e)
        {
            RichTextBox box = sender as RichTextBox;
            searchTerm = box.Text.Trim();
        }

        /// <summary>
        /// Enter searches using the command-bar match type. Ctrl+V pastes plain text only and marks
        /// the key handled, so formatted clipboard content never reaches the box.
        /// </summary>
        private void OnKeyPressed(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (!String.IsNullOrEmpty(searchTerm))
                {
                    PerformSearch(searchTerm, adxCommandBarDropDownList1.Text, null, null, null, null);
                }
            }
            else if (e.Modifiers == Keys.Control && e.KeyCode.ToString() == "V")
            {
                RichTextBox box = sender as RichTextBox;
                box.Paste(DataFormats.GetFormat(DataFormats.Text));
                e.Handled = true;
            }
            return;
        }

        /// <summary>
        /// Stores the ribbon text untrimmed and starts the timer. The tick then searches only if
        /// OnKeyDownEvent has seen Enter in the meantime.
        /// </summary>
        void OnEditChange(object sender, AddinExpress.MSO.IRibbonControl control, string text)
        {
            this.timer1.Enabled = true;
            this.searchTerm = text;
        }
        /// <summary>
        /// Set by OnKeyDownEvent on Enter and cleared by OnTimerTick after it is acted on.
        /// </summary>
        bool _enterCheck = false;
        /// <summary>
        /// Subscribed only on Outlook 2010. The paste branch runs only when the sender is a
        /// RichTextBox.
        /// </summary>
        private void OnKeyDownEvent(object sender, AddinExpress.MSO.ADXKeyDownEventArgs e)
        {
            if (e.VirtualKey == (int)Keys.Return)
            {
                _enterCheck = true;
            }
            else if (e.Ctrl && e.VirtualKey == (int)Keys.V)
            {
                RichTextBox box = sender as RichTextBox;

                if (box != null)
                {
                    box.Paste(DataFormats.GetFormat(DataFormats.Text));
                    e.Handled = true;
                }
            }
        }


        private void OnTimerTick(object sender, System.EventArgs e)
        {   
            // Turned off first, so each edit leads to at most one tick.
            timer1.Enabled = false;
            if (_enterCheck)
            {
                if (!String.IsNullOrEmpty(searchTerm))
                {
                    PerformSearch(searchTerm, adxRibbonDropDown1.Items[adxRibbonDropDown1.SelectedItemIndex].AsRibbonItem.Caption, null, null, null, null);
                }
                _enterCheck = false;
            }
        }
        /// <summary>
        /// SearchTextRegEx matches * or ? anywhere, NoWildCardsRegEx only at the start: "fo*o"
        /// matches the first only, "*foo" matches both.
        /// </summary>
        private Regex SearchTextRegEx = new Regex(@"[*?]");
        private Regex NoWildCardsRegEx = new Regex(@"^[*?]");

        /// <summary>
        /// Clears results, releases the folder and Explorer references held in fields, then forces
        /// a collection so Outlook can unload.
        /// </summary>
        private void AddinModule_AddinFinalize(object sender, EventArgs e)
        {
            ManageMail.deleteArchivedMailItems();

            if (ArchivedEmailRedFolder != null)
            {
                Marshal.ReleaseComObject(ArchivedEmailRedFolder);
            }
            if (ArchivedEmailOutlookFolder != null)
            {
                Marshal.ReleaseComObject(ArchivedEmailOutlookFolder);
            }
            if(OutlookExplorer != null)
            {
                Marshal.ReleaseComObject(OutlookExplorer);
            }

            GC.Collect();
        }

        private void OnMouseDoubleClick(object sender, MouseEventArgs e)
        {
            RichTextBox box = sender as RichTextBox;

            if (box != null)
            {
                box.SelectAll();
            }
        }

        /// <summary>
        /// Turns every simple-search control on both bars on or off and clears the ribbon edit box.
        /// ActiveInstance is the hosted RichTextBox in the current Explorer, which is cleared too
        /// when present. The Advanced handlers call this with false.
        /// </summary>
        public void SimpleSearchControls(bool enable)
        {
              searchArchiveButton.Enabled = enable;
              SearchEditBox1.Enabled = enable;
              SearchEditBox1.Text = "";
              adxRibbonDropDown1.Enabled = enable;
              adxCommandBarButton1.Enabled = enable;
              adxCommandBarDropDownList1.Enabled = enable;
            
              RichTextBox control = adxCommandBarAdvancedControl1.ActiveInstance as RichTextBox;
              if (control != null)
              {
                  control.Clear();
                  control.Enabled = enable;
              }
        }

        /// <summary>
        /// Reuses the first Advanced form when one exists: it passes the ribbon list index and
        /// searchTerm, shows the form and turns off the simple controls. Otherwise it enables the
        /// forms item for the active Explorer to create the form, then fills it the same way. An
        /// error appears only if no form exists after that.
        /// </summary>
        private void OnAdvancedSearch(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            if (adxOlFormsCollectionItem1.FormInstanceCount > 0)
            {
                AdvSearchForm advancedForm = (AdvSearchForm)adxOlFormsCollectionItem1.FormInstances(0);
                if (advancedForm != null)
                {
                    advancedForm.FirstLoad = false;
                    advancedForm.FormState = true;
                    advancedForm.SetComboBox(this.adxRibbonDropDown1.SelectedItemIndex);
                    advancedForm.SetEditBox(this.searchTerm);
                    advancedForm.Visible = true;
                    SimpleSearchControls(false);
                    return;
                }
            }
            else
            {
                adxOlFormsManager1.Items[0].Enabled = true;
                adxOlFormsManager1.Items[0].ApplyTo(OutlookApp.ActiveExplorer());
                if (adxOlFormsCollectionItem1.FormInstanceCount > 0)
                {
                    AdvSearchForm advancedForm = (AdvSearchForm)adxOlFormsCollectionItem1.FormInstances(0);
                    advancedForm.FormState = true;
                    advancedForm.SetComboBox(this.adxRibbonDropDown1.SelectedItemIndex);
                    advancedForm.SetEditBox(this.searchTerm);
                    SimpleSearchControls(false);
                    return;
                }
                System.Windows.Forms.MessageBox.Show(Resources.AddinModule_OnAdvancedSearch_Advanced_Form_could_not_be_created, Resources.Error_Dialog_Title);
            }
        }

        /// <summary>
        /// Same steps as OnAdvancedSearch, but started from the command bar; it still passes the
        /// ribbon list index.
        /// </summary>
        private void OnAdvancedSearchButton(object sender)
        {
            if (adxOlFormsCollectionItem1.FormInstanceCount > 0)
            {
                AdvSearchForm advancedForm = (AdvSearchForm)adxOlFormsCollectionItem1.FormInstances(0);
                if (advancedForm != null)
                {
                    advancedForm.FirstLoad = false;
                    advancedForm.FormState = true;
                    advancedForm.SetComboBox(this.adxRibbonDropDown1.SelectedItemIndex);
                    advancedForm.SetEditBox(this.searchTerm);
                    advancedForm.Visible = true;
                    SimpleSearchControls(false);
                    return;
                }
            }
            else
            {
                adxOlFormsManager1.Items[0].Enabled = true;
                adxOlFormsManager1.Items[0].ApplyTo(OutlookApp.ActiveExplorer());
                if (adxOlFormsCollectionItem1.FormInstanceCount > 0)
                {
                    AdvSearchForm advancedForm = (AdvSearchForm)adxOlFormsCollectionItem1.FormInstances(0);
                    advancedForm.FormState = true;
                    advancedForm.SetComboBox(this.adxRibbonDropDown1.SelectedItemIndex);
                    advancedForm.SetEditBox(this.searchTerm);
                    SimpleSearchControls(false);
                    return;
                }
                System.Windows.Forms.MessageBox.Show(Resources.AddinModule_OnAdvancedSearch_Advanced_Form_could_not_be_created, Resources.Error_Dialog_Title);
            }
        }

        private static bool SaveSettings(Settings pSettings)
        {
            String clientFile = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\ArchivingAddin\\";
            XmlSerializer s = new XmlSerializer(typeof(Settings));
            TextWriter w = new StreamWriter(clientFile + "user.config");
            s.Serialize(w, pSettings);
            w.Close();
            return true;
        }
    }
}
