using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using ArchivingAddin;

namespace ArchivingAddin
{
    /// <summary>
    /// Static helpers that write into AddinModule.ArchivedEmailRedFolder. That folder must be set
    /// before either createMail is called; only deleteArchivedMailItems checks it for null.
    /// </summary>
    public class ManageMail
    {
        //MAPI property tag PR_MESSAGE_SIZE
        private const int PR_MESSAGE_SIZE = 0x0E080003;
               
        /// <summary>
        /// Creates new e-mail inside the archived e-mail folder and stores all message properties
        /// </summary>
        /// <param name="MessageData">ArchivingMailItem object holding the messages data</param>
        public static Redemption.RDOMail createMail(ArchivingMailItem MessageData)
        {
            // Items.Add creates the mail directly inside the archive folder.
            Redemption.RDOMail newMail = AddinModule.ArchivedEmailRedFolder.Items.Add("IPM.Note");
            //Sender
            newMail.SentOnBehalfOfName = MessageData.Sender;
            newMail.SenderEmailAddress = MessageData.Sender;
            newMail.SenderName = MessageData.Sender;
            //Recipient
            newMail.Recipients.Add(MessageData.Recipient);
            //Subject
            newMail.Subject = MessageData.DisplaySubject;
            //ReceivedTime
            newMail.ReceivedTime = MessageData.MessageDate.ToLocalTime();
            //SentDate
            newMail.SentOn = MessageData.MessageDate.ToLocalTime();
            //Message Size
            newMail.set_Fields(PR_MESSAGE_SIZE, MessageData.MessageSize);
            //Message id - artificial property
            newMail.set_Fields("archived_message_id",MessageData.MessageID);
            //Body - to be filled in when message is requested
            newMail.HTMLBody=null;
            //Sent
            newMail.Sent = true;
            //Unread
            newMail.UnRead = true;
            newMail.FlagStatus = 0;

            //write to store
            newMail.Save();

            //move to archive folder
            newMail.Move(AddinModule.ArchivedEmailRedFolder);

            

            //The caller releases the returned Mail object when it is done with it
            return newMail;
        }



        /// <summary>
        /// Creates new mail inside the archived e-mail folder
        /// </summary>
        /// <param name="retrievedMessage">XmlElement holding a message's data</param>
        public static void createMail(XmlElement retrievedMessage)
        {
            Redemption.RDOMail newMail = AddinModule.ArchivedEmailRedFolder.Items.Add("IPM.Note");
            //Sender
            newMail.SentOnBehalfOfName = newMail.SenderEmailAddress = newMail.SenderName = getElementValue(retrievedMessage, "from");
            
            //To
            string recipients = getElementValue(retrievedMessage, "to");


            //Error found: <invalidArguments xmlns="http://zenrilix.com/message-archiving">Invalid parameter value for 'to'.</invalidArguments>
            if (recipients.Length > 1024) //workaraound - cannot have minoccurs=1, else list-mail breaks.
            {
                string[] splitEmails = SplitEmails(recipients);

                //addd each recipient - comma issue.
                foreach (string eachRecipient in splitEmails)
                {
                    // Each recipient is released right after it is added, so a long list does not
                    // build up open COM references.
                    Redemption.RDORecipient recipient = newMail.Recipients.Add(eachRecipient);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(recipient);
                    System.GC.Collect();
                }
            }
            else
            {
                newMail.Recipients.Add(recipients);
            }
            
        
        //Subject
            newMail.Subject = getElementValue(retrievedMessage, "display_subject");
            //ReceivedTime and Sent time
            newMail.ReceivedTime =
                newMail.SentOn = Convert.ToDateTime(getElementValue(retrievedMessage, "message_date"), System.Globalization.CultureInfo.InvariantCulture).ToLocalTime();
            //Message id - artificial property
            newMail.set_Fields("archived_message_id", getElementValue(retrievedMessage, "message_id"));
            //Body - to be filled in when message is requested
            newMail.HTMLBody = null;
            //Sent
            newMail.Sent = true;
            //Unread
            newMail.UnRead = true;
            newMail.FlagStatus = 0;
            // Cast to int because FlagIcon takes the numeric icon value. Zero means no flag icon.
            newMail.FlagIcon = (int)OlFlagIcon.olNoFlagIcon;
            //write to store
            newMail.Save();

            //dispose object
            System.Runtime.InteropServices.Marshal.ReleaseComObject(newMail);
            //clear memory
            System.GC.Collect();
        }

        public static string[] SplitEmails(string addressList)
        {
            string[] emails, validEmails;

            emails = addressList.Split(new char[] { ';', ','}, StringSplitOptions.RemoveEmptyEntries);
           
            validEmails = Array.FindAll(emails, delegate(string s)
            {
                return IsValidEmail(s);
            });

            return validEmails;
        }

        /// <summary>
        /// Uses regular expression to test for a correct e-mail structure
        /// </summary>
        /// <param name="email">e-mail string</param>
        /// <returns>true if e-mail is valid</returns>
        public static bool IsValidEmail(string email)
        {
            Regex re = new Regex(@"^(\s*[a-zA-Z0-9\._%-]+@[a-zA-Z0-9\.-]+\.[a-zA-Z]{2,4})+\s*$");
            return re.IsMatch(email);
        }

        public static bool IsInvalidEmail(string email)
        {
            return !IsValidEmail(email);
        }


        /// <summary>
        /// Retrieves an element value from an XmlElement using a search tag 
        /// This is not very generic, you have to know the tag names which might vary if service is updated.
        /// Else would need to split XmlElement on '"xmlns="http://zenrilix.com/message-archiving"
        /// </summary>
        /// <param name="element">XmlElement returned from GetMessage or ListMail call</param>
        /// <param name="searchtag">tagname of element value to retrieve</param>
        /// <returns>tag element value</returns>
        private static string getElementValue(XmlElement element, string searchtag)
        {
            // Matches the tag name anywhere below element, and only the first match in document
            // order is used.
            XmlNodeList found = element.GetElementsByTagName(searchtag);
            if (found.Count > 0)
                return found[0].InnerText;

            EventLogger.logErrorMessage("getElementValue -- element not found: " + searchtag);
            // Returns "" rather than null for a missing tag, so callers can still read Length and
            // assign it to mail properties.
            return "";
        }



        /// <summary>
        /// Deletes all items in the archived e-mail folder
        /// </summary>
        public static void deleteArchivedMailItems()
        {
            if (AddinModule.ArchivedEmailRedFolder != null)
            {
                // Counts down from Items.Count to 1 so that deleting an item never shifts the
                // index of an item still to be visited.
                for (int k = AddinModule.ArchivedEmailRedFolder.Items.Count; k > 0; k--)
                    AddinModule.ArchivedEmailRedFolder.Items[k].Delete(Properties.Resources.FlagHardDelete);
            }
        }

        /// <summary>
        /// Flag icons used when storing messages - can be overriden when custom flag icon is set
        /// </summary>
        public enum OlFlagIcon
        {
            /// <summary>
            /// These values follow Outlook's flag icon numbers 0 to 6.
            /// </summary>
            olNoFlagIcon = 0,
            olPurpleFlagIcon = 1,
            olOrangeFlagIcon = 2,
            olGreenFlagIcon = 3,
            olYellowFlagIcon = 4,
            olBlueFlagIcon = 5,
            olRedFlagIcon = 6
        };

        
    }

    public struct FormData
    {
        public String FromAddress;
        public string RecepientAddress;
        public string MessageText;
        public string StartDate;
        public string EndDate;
        public string SearchQualifier;

    }
}
