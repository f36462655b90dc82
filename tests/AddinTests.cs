/*
 * Tests that drive the archiving add-in through Host, which connects it to Outlook objects built
 * over a test mailbox, serves an archive on a free local port and answers each modal dialog from a
 * queue of log-ins. Most tests build a Host and either work the add-in's ribbon or command-bar
 * controls or call PerformSearch directly. They then check the folder the active explorer shows
 * and the class names of the recorded dialogs. Several tests change process-wide state (registry,
 * culture, environment variables, a log file), and the assembly attribute beside Host runs them
 * one at a time.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using AddinExpress.MSO;
using AddinExpress.OL;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;
using Xunit;

namespace ArchivingAddin.Tests
{
    /// <summary>
    /// The add-in's jobs, each started as its host starts it. On Mono the add-in's own
    /// Marshal.ReleaseComObject calls throw on the stand-in's plain objects: start-up ends with
    /// the "Unable to load add-in" message, and a search stops after its first hit with a
    /// TimeoutDialog.
    /// </summary>
    public class AddinTests
    {
        [Fact]
        public void RegisterListsTheAddinForOutlookAndUnregisterRemovesIt()
        {
            // The key is the Outlook add-ins key plus the module's full type name; unregistering
            // must remove it entirely, so OpenSubKey returns null.
            string key = ADXAddinModule.OutlookAddinsKey + "ArchivingAddin.AddinModule";
            AddinModule.AddinRegister(typeof(AddinModule));
            RegistryKey addin = Registry.CurrentUser.OpenSubKey(key);
            // LoadBehavior 3 is Office's value for an add-in that is connected and loads at
            // start-up.
            Assert.Equal(3, addin.GetValue("LoadBehavior"));
            Assert.Equal("ArchivingAddin.AddinModule", addin.GetValue("Class"));
            addin.Close();

            AddinModule.AddinUnregister(typeof(AddinModule));
            Assert.Null(Registry.CurrentUser.OpenSubKey(key));
        }

        [Fact]
        public void StartUpSetsIdentityServiceTabCaptionAndShippedSettings()
        {
            // Tests that use ribbon controls pass major version 14; the command-bar test passes
            // 12.
            using (Host host = new Host(14))
            {
                // The account was added in mixed case, so the e-mail is expected lower-cased.
                Assert.Equal("alice@example.com", AddinModule.Identity.Email);
                Assert.Equal("alice", AddinModule.Identity.Login);
                Assert.Equal("Archive", host.Find<ADXRibbonTab>(null).Caption);
                Assert.Equal(50, host.Module.pSettings.PageSize);
                // DialogNames(0) joins every dialog seen so far, so start-up must have opened
                // exactly one.
                Assert.Equal("MessageBoxForm", host.DialogNames(0));
            }
        }

        [Fact]
        public void RibbonButtonAsksForLoginThenPutsHitsInResultsFolderBesideInbox()
        {
            using (Host host = new Host(14))
            {
                // Each queued pair is typed into the next LoginDialogBox; with the queue empty,
                // Host cancels that dialog instead.
                host.Logins.Enqueue(new string[] { "alice", "secret" });
                // The spaces around the query must not stop the hit from being found.
                host.Find<ADXRibbonEditBox>(null).Text = " quarterly report ";
                host.Find<ADXRibbonButton>("Search Archive").DoClick();

                // ResultsFolder is whatever the active explorer shows, so these checks prove the
                // add-in made its results folder under the root, beside Inbox, and switched the
                // view to it.
                MAPIFolder results = host.ResultsFolder;
                Assert.Equal("Archive Search Results", results.Name);
                Assert.Same(host.Mailbox.RootFolder, results.Parent);
                Assert.Equal("Quarterly report", results.Items.Item(1).Subject);
                Assert.Equal("bob@example.com", results.Items.Item(1).SenderEmailAddress);
                Assert.Equal("LoginDialogBox,TimeoutDialog", host.DialogNames(1));
            }
        }

        [Fact]
        public void EnterInRibbonEditBoxSearchesOnTimerTickWithTheRibbonMatchType()
        {
            using (Host host = new Host(14))
            {
                host.Logins.Enqueue(new string[] { "alice", "secret" });
                // The query shares only "lunch" with the expected subject, so the match type at
                // index 1 has to accept a single shared word.
                host.Find<ADXRibbonDropDown>(null).SelectedItemIndex = 1;
                // Key code 13 is Enter; the search is expected on a later timer tick, not during
                // the key press.
                host.Module.DoKeyDown(null, 13, false);
                host.Find<ADXRibbonEditBox>(null).DoChange("lunch renewal");
                // Polls up to 200 times, pumping events and sleeping 10 ms each time (at least
                // about 2 seconds), so the timer's search can run; it stops once the explorer
                // leaves Inbox.
                for (int i = 0; i < 200 && host.ResultsFolder.Name == "Inbox"; i++)
                {
                    System.Windows.Forms.Application.DoEvents();
                    Thread.Sleep(10);
                }
                Assert.Equal("Team lunch on Friday", host.ResultsFolder.Items.Item(1).Subject);
            }
        }

        [Fact]
        public void CommandBarSearchUsesTheChosenMatchType()
        {
            using (Host host = new Host(12))
            {
                host.Logins.Enqueue(new string[] { "alice", "secret" });
                // On the command bar the query box is a RichTextBox hosted in an advanced control,
                // so its text is set on that Windows Forms control directly.
                RichTextBox box = (RichTextBox)host.Find<ADXCommandBarAdvancedControl>(null).Control;
                box.Text = "lunch renewal";
                // Index 2 of the command-bar list is expected to read back as "Any Word".
                host.Find<ADXCommandBarDropDownList>(null).ListIndex = 2;
                host.Find<ADXCommandBarButton>("Search Archive").DoClick();

                Assert.Equal("Any Word", host.Find<ADXCommandBarDropDownList>(null).Text);
                Assert.Equal("Team lunch on Friday", host.ResultsFolder.Items.Item(1).Subject);

                host.Find<ADXCommandBarButton>("Advanced").DoClick();
                AdvSearchForm form = (AdvSearchForm)host.Find<ADXOlFormsCollectionItem>(null).FormInstances(0);
                // Opening the advanced form disables the simple query box.
                Assert.False(box.Enabled);
                form.Dispose();
            }
        }

        [Fact]
        public void ResultMailsReadTheServersDateInAnyCultureAndKeepOnlyValidRecipients()
        {
            using (Host host = new Host(14))
            {
                host.Logins.Enqueue(new string[] { "alice", "secret" });
                // This search makes the results folder exist and be shown; the second createMail
                // below writes into it.
                host.Module.PerformSearch("quarterly report", "Phrase", null, null, null, null);
                XmlDocument hit = new XmlDocument();
                hit.LoadXml("<mail><from>bob@example.com</from><to>alice@example.com</to><display_subject>Dated</display_subject>"
                    + "<message_date>03/01/2011 09:30:00</message_date><message_id>7</message_id>"
                    + "<attachment_count>0</attachment_count><message_size>10</message_size></mail>");
                CultureInfo culture = Thread.CurrentThread.CurrentCulture;
                // Under German culture the first field of a date would usually be read as the day;
                // the month-first result asserted below shows the server's own format is used
                // whatever the culture.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                try
                {
                    ArchivingMailItem item = new ArchivingMailItem(hit.DocumentElement);
                    Assert.Equal(new DateTime(2011, 3, 1, 9, 30, 0), item.MessageDate);
                    Assert.Equal("Dated", ManageMail.createMail(item).Subject);
                    // Mono: the add-in's ReleaseComObject on the saved mail throws.
                    Assert.ThrowsAny<ArgumentException>(delegate { ManageMail.createMail(hit.DocumentElement); });
                    Items results = host.ResultsFolder.Items;
                    // The newest item is the one just created. Its SentOn is the server's time
                    // treated as UTC and converted to local time, as ToLocalTime does for an
                    // unspecified kind.
                    Assert.Equal(new DateTime(2011, 3, 1, 9, 30, 0).ToLocalTime(), results.Item(results.Count).SentOn);
                }
                finally
                {
                    // Restored in finally, so a failed assert does not leave later tests under
                    // German culture.
                    Thread.CurrentThread.CurrentCulture = culture;
                }
                // The entry without an at sign is dropped, and the kept address still has the
                // space that followed the semicolon.
                Assert.Equal(new string[] { " bob@example.com" }, ManageMail.SplitEmails("undisclosed recipients; bob@example.com"));
            }
        }

        [Fact]
        public void CriteriaChecksOpenTheirDialogsAndDoNotSearch()
        {
            using (Host host = new Host(14))
            {
                // Start-up dialogs are already in the list; only those from this index on belong
                // to these calls.
                int start = host.Dialogs.Count;
                // In order, the calls pass empty text, a trailing wildcard, a leading wildcard, a
                // wildcard in an address field and 256 characters of text. Each must be refused
                // before any log-in, with one dialog apiece. The overlong text gets a plain
                // message box.
                Assert.False(host.Module.PerformSearch("", "Phrase", null, null, null, null));
                Assert.False(host.Module.PerformSearch("report*", "Phrase", null, null, null, null));
                Assert.False(host.Module.PerformSearch("*report", "Any Word", null, null, null, null));
                Assert.False(host.Module.PerformSearch("report", "All Words", "", "?lice@example.com", "", ""));
                Assert.False(host.Module.PerformSearch(new string('a', 256), "Phrase", null, null, null, null));

                Assert.Equal("MissingSearchCriteria,InvalidSearchCriteria,InvalidSearchCriteria,InvalidEmailSearchCriteria,MessageBoxForm",
                    host.DialogNames(start));
                Assert.Contains("No search criteria entered.", host.Dialogs[start]);
                // The explorer still shows Inbox, so no call got as far as showing results.
                Assert.Equal("Inbox", host.ResultsFolder.Name);
            }
        }

        [Fact]
        public void WrongPasswordAsksAgainWithTheErrorShown()
        {
            using (Host host = new Host(14))
            {
                int start = host.Dialogs.Count;
                // The first log-in is refused and the login dialog opens again with the error; the
                // second is accepted.
                host.Logins.Enqueue(new string[] { "alice", "wrong" });
                host.Logins.Enqueue(new string[] { "alice", "secret" });
                host.Module.PerformSearch("quarterly report", "Phrase", null, null, null, null);

                Assert.Equal("LoginDialogBox,LoginDialogBox,TimeoutDialog", host.DialogNames(start));
                Assert.DoesNotContain("password is invalid", host.Dialogs[start]);
                Assert.Contains("password is invalid", host.Dialogs[start + 1]);
                // After log-in the identity carries the console address that Host set through
                // pSettings.URLList.
                Assert.Equal(host.ConsoleUrl, AddinModule.Identity.ConsoleUrl);
            }
        }

        [Fact]
        public void CancelledLoginEndsTheSearch()
        {
            using (Host host = new Host(14))
            {
                int start = host.Dialogs.Count;
                // PerformSearch still returns true when the log-in is cancelled, and the folder
                // shown stays empty.
                Assert.True(host.Module.PerformSearch("quarterly report", "Phrase", null, null, null, null));
                Assert.Equal("LoginDialogBox", host.DialogNames(start));
                Assert.Equal(0, host.ResultsFolder.Items.Count);
            }
        }

        [Fact]
        public void TooManySearchResultsShowsBothCounts()
        {
            TooManySearchResults dialog = new TooManySearchResults();
            dialog.MessageCount = 120;
            dialog.MaxMessageCount = 50;
            // Both counts appear in the message, the found count first.
            Assert.StartsWith("Your search found 120 messages, more than the 50 ", dialog.Message);
        }

        [Fact]
        public void AdvancedFormSearchesAndGivesBackTheSimpleControlsWhenHidden()
        {
            using (Host host = new Host(14))
            {
                // DoChange raises the edit box's change event, so the add-in takes in the text
                // that the advanced form then copies.
                host.Find<ADXRibbonEditBox>(null).DoChange("report");
                host.Find<ADXRibbonDropDown>(null).SelectedItemIndex = 2;
                ADXRibbonButton advanced = host.Find<ADXRibbonButton>("Advanced");
                ADXRibbonButton search = host.Find<ADXRibbonButton>("Search Archive");
                advanced.DoClick();

                ADXOlFormsCollectionItem item = host.Find<ADXOlFormsCollectionItem>(null);
                AdvSearchForm form = (AdvSearchForm)item.FormInstances(0);
                Assert.Equal("report", form.Controls["messageTextBox"].Text);
                Assert.Equal("All Words", form.Controls["matchTypeComboBox"].Text);
                // While the advanced form is shown, the ribbon search button is disabled.
                Assert.False(search.Enabled);

                int start = host.Dialogs.Count;
                // A wildcard in the sender box must be refused with only the e-mail criteria
                // dialog, before any log-in.
                form.Controls["fromTextBox"].Text = "*@example.com";
                ((Button)form.Controls["searchButton"]).PerformClick();
                Assert.Equal("InvalidEmailSearchCriteria", host.DialogNames(start));

                // Hiding the form gives the simple controls back. The second Advanced click must
                // show the same instance again rather than make a new one.
                form.Hide();
                Assert.True(search.Enabled);
                advanced.DoClick();
                Assert.Equal(1, item.FormInstanceCount);
                Assert.True(form.Visible);
                form.Dispose();
            }
        }

        [Fact]
        public void ShutDownDeletesTheResultItems()
        {
            using (Host host = new Host(14))
            {
                host.Logins.Enqueue(new string[] { "alice", "secret" });
                host.Module.PerformSearch("quarterly report", "Phrase", null, null, null, null);
                MAPIFolder results = host.ResultsFolder;
                Assert.Equal(1, results.Items.Count);

                // Mono: the add-in's ReleaseComObject on the results folder throws after the delete.
                Assert.ThrowsAny<ArgumentException>(delegate { host.Module.OnDisconnection(); });
                Assert.Equal(0, results.Items.Count);
            }
        }

        [Fact]
        public void ConfigurationRoundTripsAndMissingElementsKeepDefaults()
        {
            // Serialize writes and Deserialize reads back the same path.
            string file = Path.GetTempFileName();
            AddinModule.Configuration saved = new AddinModule.Configuration();
            saved.StringItem = "kept";
            saved.IntItem = 7;
            AddinModule.Configuration.Serialize(file, saved);
            AddinModule.Configuration loaded = AddinModule.Configuration.Deserialize(file);
            Assert.Equal("kept", loaded.StringItem);
            Assert.Equal(7, loaded.IntItem);

            // With an empty root element, every setting keeps its default: Version 1, an empty
            // string and -1.
            File.WriteAllText(file, "<Configuration />");
            loaded = AddinModule.Configuration.Deserialize(file);
            Assert.Equal(1, loaded.Version);
            Assert.Equal("", loaded.StringItem);
            Assert.Equal(-1, loaded.IntItem);
            File.Delete(file);
        }

        [Fact]
        public void ProductInfoComesFromTheInstallerOrIsNull()
        {
            // Here the installer's product values are read from environment variables of the same
            // names.
            Environment.SetEnvironmentVariable("InstallLocation", "/opt/archive");
            // A product name longer than the read buffer must give null rather than a cut-off
            // string.
            Environment.SetEnvironmentVariable("ProductName", "Archive Add-in with a name longer than the buffer");
            Environment.SetEnvironmentVariable("VersionString", null);
            Assert.Equal("/opt/archive", AddinModule.GetComponentPath("{8885297C-03D1-49F9-9D70-FA957A8B7EBE}"));
            Assert.Equal("/opt/archive", AddinModule.GetProductInfo("{8885297C-03D1-49F9-9D70-FA957A8B7EBE}", "InstallLocation"));
            Assert.Null(AddinModule.GetProductInfo("{8885297C-03D1-49F9-9D70-FA957A8B7EBE}", "ProductName"));
            Assert.Null(AddinModule.GetProductInfo("{8885297C-03D1-49F9-9D70-FA957A8B7EBE}", "VersionString"));
            // A null product code is refused with ArgumentNullException.
            Assert.Throws<ArgumentNullException>(delegate { AddinModule.GetComponentPath(null); });
        }

        [Fact]
        public void LoggingAppendsToArchiveLogInDocuments()
        {
            // A fresh GUID makes the message unique, so finding it proves this call wrote it and
            // not an earlier run.
            string message = "test message " + Guid.NewGuid();
            EventLogger.logInfoMessage(message);
            string log = File.ReadAllText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "ArchiveLog.txt"));
            // Each logged line is expected to carry ":Info: " right before the message.
            Assert.Contains(":Info: " + message, log);
        }
    }
}
