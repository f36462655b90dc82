// The host's part, as Outlook plays it, for trying the add-in here: it registers the add-in, creates
// the Outlook stand-in with a mailbox, loads the registered add-in, connects it as Outlook 2010
// (ribbon) or, given "12", Outlook 2007 (command bar), and shows one explorer window.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AddinExpress.MSO;
using ArchivingAddin;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;

namespace Example
{
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            // The first argument, when given, is the host's major version, and int.Parse throws if
            // it is not a number. Below 14 the window shows command bars, otherwise ribbon tabs.
            // For example, "12" gives 12 < 14, so command bars; with no argument the version is
            // 14, so ribbon tabs.
            int version = args.Length > 0 ? int.Parse(args[0]) : 14;
            // Exceptions from the add-in's handlers on the UI thread end up here and go to
            // standard error, so the window keeps running after a failing click.
            System.Windows.Forms.Application.ThreadException += delegate(object sender, ThreadExceptionEventArgs e)
            {
                Console.Error.WriteLine("The add-in's handler stopped: " + e.Exception.Message);
            };
            // Must run before LoadRegisteredAddin, which finds the add-in only by reading the
            // Outlook add-ins key.
            AddinModule.AddinRegister(typeof(AddinModule));

            // The mailbox gets one account and an Inbox under its root folder, so the explorer has
            // a folder to list.
            Mailbox mailbox = new Mailbox("Mailbox - Alice");
            mailbox.Accounts.Add("alice@example.com");
            mailbox.RootFolder.Folders.Add("Inbox", null);
            Microsoft.Office.Interop.Outlook.Application outlook = new Microsoft.Office.Interop.Outlook.Application(mailbox);

            // The add-in is created from its registry entry, as Outlook would create it; its
            // module constructor also sets ADXAddinModule.CurrentInstance.
            ADXAddinModule addin = LoadRegisteredAddin();
            // Order matters. OnConnection sets HostApplication, HostMajorVersion and the profile
            // name and then raises AddinInitialize. Start-up completes next. The window is built
            // last, because its constructor reads HostMajorVersion and the components in the
            // module's container. Run returns once the window closes.
            addin.OnConnection(outlook, version, "alice");
            addin.OnStartupComplete();
            System.Windows.Forms.Application.Run(new ExplorerWindow(outlook, addin));
        }

        /// <summary>
        /// Creates the first add-in listed for Outlook to load at start-up.
        /// </summary>
        private static ADXAddinModule LoadRegisteredAddin()
        {
            // Each subkey name is a ProgId, as written by ADXRegister.
            RegistryKey addins = Registry.CurrentUser.OpenSubKey(ADXAddinModule.OutlookAddinsKey);
            foreach (string progId in addins.GetSubKeyNames())
            {
                RegistryKey key = addins.OpenSubKey(progId);
                // Convert.ToInt32 turns a missing value (null) into 0, so subkeys without
                // LoadBehavior are skipped; 3 is the value ADXRegister writes.
                if (Convert.ToInt32(key.GetValue("LoadBehavior")) == 3)
                {
                    // CodeBase gives the assembly's path and Class gives the type's full name. The
                    // first qualifying subkey in enumeration order wins.
                    Type type = Assembly.LoadFrom((string)key.GetValue("CodeBase")).GetType((string)key.GetValue("Class"));
                    return (ADXAddinModule)Activator.CreateInstance(type);
                }
            }
            // Reached when no subkey has LoadBehavior 3, including when the key has no subkeys.
            throw new InvalidOperationException("No add-in is registered for Outlook.");
        }
    }

    /// <summary>
    /// The explorer: the add-in's ribbon group or command bar as plain controls, the current
    /// folder's items, and the selected item's body and attachments.
    /// </summary>
    public class ExplorerWindow : Form
    {
        /// <summary>
        /// The explorer whose CurrentFolder the list follows and whose selection is set before the
        /// add-in is told of a change.
        /// </summary>
        private Explorer explorer;
        private ADXAddinModule addin;
        /// <summary>
        /// Maps each control shown on the bar to the component it stands for, so that OnRefresh can
        /// copy Enabled and edit-box text across.
        /// </summary>
        private Dictionary<Control, ADXComponent> controls = new Dictionary<Control, ADXComponent>();
        private ListView items = new ListView();
        private TextBox preview = new TextBox();
        /// <summary>
        /// The folder and items last listed; OnRefresh compares them with the explorer on each tick
        /// to avoid rebuilding the list.
        /// </summary>
        private MAPIFolder shownFolder;
        private List<MailItem> shownItems = new List<MailItem>();

        public ExplorerWindow(Microsoft.Office.Interop.Outlook.Application outlook, ADXAddinModule addin)
        {
            this.explorer = outlook.ActiveExplorer();
            this.addin = addin;
            FlowLayoutPanel bar = new FlowLayoutPanel();
            bar.Dock = DockStyle.Top;
            bar.Height = 36;
            // Every ribbon and command-bar component joins the module's container, so this loop
            // meets groups and buttons too. Only tabs (version 14 and up) or explorer command bars
            // (below 14) pass the checks. Their descendants are reached through AddControls, and
            // components that are not ADXComponent become null and are skipped.
            foreach (IComponent component in addin.GetContainer().Components)
            {
                ADXComponent control = component as ADXComponent;
                if (control is ADXRibbonTab && addin.HostMajorVersion >= 14)
                {
                    // In ribbon mode each tab shows as its caption and a colon, followed by its
                    // controls in order.
                    bar.Controls.Add(new Label { Text = control.Caption + ":", AutoSize = true, Margin = new Padding(3, 8, 3, 3) });
                    AddControls(bar, control);
                }
                else if (control is ADXOlExplorerCommandBar && addin.HostMajorVersion < 14)
                {
                    AddControls(bar, control);
                }
            }

            items.View = View.Details;
            items.FullRowSelect = true;
            items.MultiSelect = false;
            items.Dock = DockStyle.Fill;
            items.Columns.Add("From", 180);
            items.Columns.Add("Subject", 260);
            items.Columns.Add("Received", 150);
            // Choosing a row tells the add-in of the new selection through OnItemSelected.
            items.SelectedIndexChanged += new EventHandler(OnItemSelected);
            preview.Multiline = true;
            preview.ReadOnly = true;
            preview.ScrollBars = ScrollBars.Vertical;
            preview.Dock = DockStyle.Bottom;
            preview.Height = 150;

            // The fill control goes in first and the bar last. Docking lays out from the
            // last-added control back, so the bar and preview claim their edges before the list
            // fills the rest.
            Controls.Add(items);
            Controls.Add(preview);
            Controls.Add(bar);
            ClientSize = new Size(720, 480);
            // The window gets no event when the add-in changes a component or the explorer's
            // folder, so it polls every 250 ms.
            System.Windows.Forms.Timer refresh = new System.Windows.Forms.Timer();
            refresh.Interval = 250;
            refresh.Tick += new EventHandler(OnRefresh);
            refresh.Start();
            // Fills the list at once rather than after the first tick.
            OnRefresh(null, EventArgs.Empty);
        }

        /// <summary>
        /// Walks the component tree depth first and adds one control per button, edit box or
        /// drop-down to the flow panel in walk order. Containers such as groups and boxes get no
        /// control of their own, but their children are still walked.
        /// </summary>
        private void AddControls(FlowLayoutPanel bar, ADXComponent parent)
        {
            foreach (ADXComponent child in parent.Controls)
            {
                // The delegates below capture this per-iteration copy, so each one acts on its own
                // component.
                ADXComponent control = child;
                Control shown = null;
                // Both button kinds become one Button. A click raises OnClick with pressed false
                // for a ribbon button, or Click for a command-bar button.
                if (control is ADXRibbonButton || control is ADXCommandBarButton)
                {
                    shown = new Button { Text = control.Caption, AutoSize = true };
                    shown.Click += delegate
                    {
                        if (control is ADXRibbonButton) ((ADXRibbonButton)control).DoClick();
                        else ((ADXCommandBarButton)control).DoClick();
                    };
                }
                else if (control is ADXRibbonEditBox)
                {
                    ADXRibbonEditBox editBox = (ADXRibbonEditBox)control;
                    shown = new TextBox { Width = 220 };
                    // Enter reaches the module's key hook first, then the box commits its text.
                    shown.KeyDown += delegate(object sender, KeyEventArgs e)
                    {
                        if (e.KeyCode == Keys.Return)
                        {
                            // 13 is the Windows virtual-key code for Enter. The Handled result is
                            // ignored, so the text is committed even when the key hook handled the
                            // key.
                            addin.DoKeyDown(sender, 13, false);
                            editBox.DoChange(((TextBox)sender).Text);
                            // Keeps the key from reaching the TextBox, so no character or beep
                            // follows.
                            e.SuppressKeyPress = true;
                        }
                    };
                    // Leaving the box also commits it, so after Enter and then a click elsewhere,
                    // OnChange is raised twice with the same text.
                    shown.Leave += delegate(object sender, EventArgs e) { editBox.DoChange(((TextBox)sender).Text); };
                }
                else if (control is ADXRibbonDropDown || control is ADXCommandBarDropDownList)
                {
                    ComboBox list = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 110 };
                    if (control is ADXRibbonDropDown)
                    {
                        foreach (ADXRibbonCustomControl item in ((ADXRibbonDropDown)control).Items) list.Items.Add(item.Caption);
                        // The index must be -1 or within the items, or ComboBox throws. The
                        // handler is attached only later, so this first selection is not written
                        // back.
                        list.SelectedIndex = ((ADXRibbonDropDown)control).SelectedItemIndex;
                    }
                    else
                    {
                        foreach (string item in ((ADXCommandBarDropDownList)control).Items) list.Items.Add(item);
                        // ListIndex counts from 1 and uses 0 for no choice. For example, 2 becomes
                        // SelectedIndex 1, and 0 becomes -1, which selects nothing.
                        list.SelectedIndex = ((ADXCommandBarDropDownList)control).ListIndex - 1;
                    }
                    list.SelectedIndexChanged += delegate
                    {
                        // The reverse mapping: SelectedIndex 1 is written back as ListIndex 2.
                        if (control is ADXRibbonDropDown) ((ADXRibbonDropDown)control).SelectedItemIndex = list.SelectedIndex;
                        else ((ADXCommandBarDropDownList)control).ListIndex = list.SelectedIndex + 1;
                    };
                    shown = list;
                }
                else if (control is ADXCommandBarAdvancedControl)
                {
                    // The add-in's own control, hosted on the bar.
                    bar.Controls.Add(((ADXCommandBarAdvancedControl)control).Control);
                    ((ADXCommandBarAdvancedControl)control).Control.Width = ((ADXCommandBarAdvancedControl)control).Width;
                }
                // Advanced controls leave shown null, so they stay out of the map and OnRefresh
                // never changes them.
                if (shown != null)
                {
                    bar.Controls.Add(shown);
                    controls[shown] = control;
                }
                // Called for every child, including leaves whose Controls list is empty.
                AddControls(bar, control);
            }
        }

        /// <summary>
        /// Follows what the add-in changed: its controls' state and the current folder.
        /// </summary>
        private void OnRefresh(object sender, EventArgs e)
        {
            foreach (KeyValuePair<Control, ADXComponent> pair in controls)
            {
                // A component the add-in disables shows as disabled within one timer tick.
                pair.Key.Enabled = pair.Value.Enabled;
                ADXRibbonEditBox editBox = pair.Value as ADXRibbonEditBox;
                // A focused box is left alone so typing is not overwritten, and the text is copied
                // only when it differs, so the caret is not reset on every tick.
                if (editBox != null && !pair.Key.Focused && pair.Key.Text != editBox.Text)
                {
                    pair.Key.Text = editBox.Text;
                }
            }
            // The advanced form goes beside this window.
            foreach (Form form in System.Windows.Forms.Application.OpenForms)
            {
                // A form whose left edge is left of this window's right edge and whose top is
                // above its bottom is moved 4 px to the right of the window. After the move its
                // Left equals Right + 4, the test fails, and the form stays put.
                if (form is AddinExpress.OL.ADXOlForm && form.Left < Right && form.Top < Bottom)
                {
                    form.Location = new Point(Right + 4, Top);
                }
            }
            MAPIFolder folder = explorer.CurrentFolder;
            List<MailItem> current = new List<MailItem>();
            foreach (MailItem mail in folder.Items) current.Add(mail);
            // The list is rebuilt only when the folder object changed or the item set changed in
            // count or membership. For example, one item moved out of the folder drops the count
            // and forces a rebuild.
            if (folder == shownFolder && current.Count == shownItems.Count && current.TrueForAll(new Predicate<MailItem>(shownItems.Contains)))
            {
                return;
            }
            shownFolder = folder;
            shownItems = current;
            Text = folder.Name + " - Outlook";
            items.Items.Clear();
            foreach (MailItem mail in current)
            {
                ListViewItem row = new ListViewItem(new string[] { mail.SenderName, mail.Subject, mail.ReceivedTime.ToString() });
                // The row keeps its item, so OnItemSelected gets the MailItem without a lookup.
                row.Tag = mail;
                items.Items.Add(row);
            }
        }

        private void OnItemSelected(object sender, EventArgs e)
        {
            // SelectedIndexChanged also fires when a row is deselected, including when OnRefresh
            // clears the list, and there is nothing to show then.
            if (items.SelectedItems.Count == 0)
            {
                return;
            }
            MailItem mail = (MailItem)items.SelectedItems[0].Tag;
            // The explorer's selection holds just this item before the add-in is told, so its
            // handler reads the new selection.
            explorer.ClearSelection();
            explorer.AddToSelection(mail);
            try
            {
                // Each Outlook events component in the container raises ExplorerSelectionChange,
                // as Outlook would on a selection change.
                foreach (IComponent component in addin.GetContainer().Components)
                {
                    if (component is ADXOutlookAppEvents)
                    {
                        ((ADXOutlookAppEvents)component).DoExplorerSelectionChange(explorer);
                    }
                }
            }
            finally
            {
                // In finally, so the preview updates even when the add-in's handler throws; the
                // exception then reaches the ThreadException handler in Main.
                List<string> names = new List<string>();
                foreach (Attachment attachment in mail.Attachments) names.Add(attachment.DisplayName);
                // The HTML body is preferred when it is not empty and is shown as raw text. With
                // no attachments the line ends after "Attachments: ".
                preview.Text = (String.IsNullOrEmpty(mail.HTMLBody) ? mail.Body : mail.HTMLBody)
                    + Environment.NewLine + "Attachments: " + String.Join(", ", names.ToArray());
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            try
            {
                // Raises AddinFinalize after the window is gone; a failure there is only written
                // to standard error, so closing always finishes.
                addin.OnDisconnection();
            }
            catch (System.Exception ex)
            {
                Console.Error.WriteLine("The add-in's shut-down stopped: " + ex.Message);
            }
        }
    }
}
