/*
 * Tests MasContact against a local Host that serves an archive console. Each test starts a Host in
 * a using block, builds a MasContact from a SecuredIdentity with a password set, and calls it over
 * HTTP. The tests cover which console gets picked from the settings' URL list, how a search
 * request is built and how its hits parse into mail items, and how attachments download to disk.
 */
using System;
using System.IO;
using System.Net;
using System.Web.Services.Protocols;
using ArchivingAddin.ArcWebservices;
using Xunit;

namespace ArchivingAddin.Tests
{
    /// <summary>
    /// MasContact against the archive stand-in: console choice, search and opening a message.
    /// </summary>
    public class ServiceTests
    {
        /// <summary>
        /// Sets the password before the contact is built. The identity stays shared with the test,
        /// so later changes to it apply to the same contact.
        /// </summary>
        private static MasContact Contact(SecuredIdentity identity)
        {
            identity.Password = "secret";
            return new MasContact(identity);
        }

        [Fact]
        public void FirstConsoleThatAnswersIsUsedAndWrongPasswordGives401()
        {
            using (Host host = new Host(14))
            {
                // The first URL is a free port with nothing listening and the second is the Host.
                // The contact must skip the first URL to reach the Host.
                host.Module.pSettings.URLList = new string[] { "http://127.0.0.1:" + Host.FreePort(), host.ConsoleUrl };
                SecuredIdentity identity = new SecuredIdentity("alice@example.com", "alice");
                MasContact contact = Contact(identity);
                Assert.Equal("Contract renewal", contact.getMessageFromID("1003").subject);
                // The working console is written back into the identity.
                Assert.Equal(host.ConsoleUrl, identity.ConsoleUrl);

                identity.Password = "wrong";
                identity.ConsoleUrl = "none";
                // The wrong password makes the same call fail with a WebException whose message
                // carries 401.
                WebException e = Assert.Throws<WebException>(delegate { contact.getMessageFromID("1003"); });
                Assert.Contains("401", e.Message);
                // The failed call leaves the console URL as the test set it.
                Assert.Equal("none", identity.ConsoleUrl);
            }
        }

        [Fact]
        public void SearchSendsPageSizeAndHitsParseIntoMailItems()
        {
            using (Host host = new Host(14))
            {
                // With a page size of 1, only one of the two matching hits comes back in
                // mail_list.
                host.Module.pSettings.PageSize = 1;
                MasContact contact = Contact(new SecuredIdentity("alice@example.com", "alice"));
                // Fetching a message first fills the identity's console URL, as in the first test.
                contact.getMessageFromID("1001");
                ListMailRequest request = MasContact.buildListMailRequest("quarterly", SimpleSearchQualifierType.any, "bob", null, null, "");
                // These arguments leave the recipients and end-date fields null.
                Assert.Null(request.search_recipients);
                Assert.Null(request.search_date_to);
                ListMailResponse response = contact.sendListMailRequest(
                    MasContact.buildListMailRequest("quarterly", SimpleSearchQualifierType.any, null, null, null, null));

                Assert.Equal(2, response.total_rows);
                Assert.Single(response.mail_list.Any);
                ArchivingMailItem item = new ArchivingMailItem(response.mail_list.Any[0]);
                Assert.Equal("1001", item.MessageID);
                Assert.Equal("Quarterly report", item.DisplaySubject);
                Assert.Equal(new DateTime(2011, 3, 1, 9, 30, 0), item.MessageDate);
                Assert.Equal(1, item.AttachmentCount);
            }
        }

        [Fact]
        public void OpeningAMessageDownloadsItsAttachmentsInsideTheirFolder()
        {
            using (Host host = new Host(14))
            {
                MasContact contact = Contact(new SecuredIdentity("alice@example.com", "alice"));
                GetMessageResponse message = contact.getMessageFromID("1003");
                Assert.Equal(BodyType.plain, message.body_type);
                ArchivingMailItem item = new ArchivingMailItem("1003");
                item.setAttachments(message.attachments);
                Assert.Equal(2, item.Attachments.Count);

                ArchivingMailAttachment attachment = (ArchivingMailAttachment)item.Attachments[0];
                Assert.Equal("terms.txt", attachment.Name);
                string path = contact.DownloadAttachment("1003", attachment);
                Assert.Equal("Term: two years. Notice: three months.", File.ReadAllText(path));

                // Both a message ID and an attachment name that climb out with ".." are rejected
                // before any file is written.
                Assert.Throws<ArgumentException>(delegate { contact.DownloadAttachment("../..", attachment); });
                attachment.Name = "../escaped.txt";
                Assert.Throws<ArgumentException>(delegate { contact.DownloadAttachment("1003", attachment); });
                // An unknown message ID fails with a SoapException.
                Assert.Throws<SoapException>(delegate { contact.getMessageFromID("9999"); });
            }
        }
    }
}
