using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using AddinExpress.MSO;
using Microsoft.Office.Interop.Outlook;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ArchivingAddin.Tests
{
    /// <summary>
    /// Does the host's part for a test: the Outlook stand-in with a mailbox, the add-in created and
    /// connected as Outlook connects it, the archive stand-in on a free port, and a user who
    /// answers each dialog the add-in opens (OK, or the next log-in given).
    /// </summary>
    internal class Host : IDisposable
    {
        public Mailbox Mailbox = new Mailbox("Mailbox");
        public Microsoft.Office.Interop.Outlook.Application Outlook;
        public AddinModule Module;
        public string ConsoleUrl;
        public ArchiveServer.ArchiveServer Server;
        /// <summary>
        /// Each dialog seen: its class name, then the text of its visible controls.
        /// </summary>
        public List<string> Dialogs = new List<string>();
        public Queue<string[]> Logins = new Queue<string[]>();
        private List<Form> seen = new List<Form>();
        private Timer user = new Timer();

        public Host(int hostMajorVersion)
        {
            Environment.SetEnvironmentVariable("InstallLocation", AppDomain.CurrentDomain.BaseDirectory);
            ConsoleUrl = "http://127.0.0.1:" + FreePort();
            Server = new ArchiveServer.ArchiveServer(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "archive.xml"), ConsoleUrl + "/");
            Server.Start();

            Mailbox.Accounts.Add("Alice@Example.com");
            Mailbox.RootFolder.Folders.Add("Inbox", null);
            Outlook = new Microsoft.Office.Interop.Outlook.Application(Mailbox);
            user.Interval = 50;
            user.Tick += new EventHandler(Answer);
            user.Start();
            Module = new AddinModule();
            Module.OnConnection(Outlook, hostMajorVersion, "alice");
            Module.OnStartupComplete();
            Module.pSettings.URLList = new string[] { ConsoleUrl };
        }

        public static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>
        /// The add-in's component of the type given whose caption is the one given (any, if null).
        /// </summary>
        public T Find<T>(string caption) where T : class
        {
            foreach (IComponent component in Module.GetContainer().Components)
            {
                ADXComponent control = component as ADXComponent;
                if (component is T && (caption == null || (control != null && control.Caption == caption)))
                {
                    return (T)component;
                }
            }
            return null;
        }

        public MAPIFolder ResultsFolder
        {
            get { return Outlook.ActiveExplorer().CurrentFolder; }
        }

        /// <summary>
        /// The dialogs seen, from the index given on, by class name.
        /// </summary>
        public string DialogNames(int from)
        {
            List<string> names = new List<string>();
            for (int i = from; i < Dialogs.Count; i++)
            {
                names.Add(Dialogs[i].Split(':')[0]);
            }
            return String.Join(",", names.ToArray());
        }

        private void Answer(object sender, EventArgs e)
        {
            foreach (Form form in System.Windows.Forms.Application.OpenForms)
            {
                if (!form.Modal || seen.Contains(form))
                {
                    continue;
                }
                seen.Add(form);
                DialogResult result = DialogResult.OK;
                if (form is LoginDialogBox && Logins.Count == 0)
                {
                    result = DialogResult.Cancel;
                }
                else if (form is LoginDialogBox)
                {
                    string[] login = Logins.Dequeue();
                    form.Controls["loginTextBox"].Text = login[0];
                    form.Controls["passwordTextBox"].Text = login[1];
                }
                Dialogs.Add(form.GetType().Name + ":" + Text(form));
                form.DialogResult = result;
                return;
            }
        }

        private static string Text(Control control)
        {
            string text = control.Text;
            foreach (Control child in control.Controls)
            {
                if (child.Visible)
                {
                    text += "|" + Text(child);
                }
            }
            return text;
        }

        public void Dispose()
        {
            user.Stop();
            user.Dispose();
            Server.Stop();
        }
    }
}
