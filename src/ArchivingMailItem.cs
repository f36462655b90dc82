using ArchivingAddin.ArcWebservices;
using Microsoft.Win32;

using System;
using System.Collections;

using ArchivingAddin.Properties;
using System.Xml;
using System.Globalization;
using Microsoft.Office.Interop.Outlook;

namespace ArchivingAddin
{
    /// <summary>
    /// Mail item class extends ArchivingMailObject.
    /// </summary>
    public class ArchivingMailItem : ArchivingMailObject 
    {
        private long attachment_count_property;
        private ArrayList attachments_list_property;
        private string display_subject_property;
        private string sender_property;
        private DateTime message_date_property;
        private string message_id_property;
        private long message_size_property;
        private string recipient_property;
        private string body_property;
        private string headers_property;

        public long AttachmentCount
        {
            set { this.attachment_count_property = value; }
            get { return this.attachment_count_property; }
        }
        public string DisplaySubject
        {
            set { this.display_subject_property = value; }
            get { return this.display_subject_property; }
        }
        public string Sender
        {
            set { this.sender_property = value; }
            get { return this.sender_property; }
        }
        public DateTime MessageDate
        {
            set { this.message_date_property = value; }
            get { return this.message_date_property; }
        }
        public string MessageID
        {
            set { this.message_id_property = value; }
            get { return this.message_id_property; }
        }
        public long MessageSize
        {
            set { this.message_size_property = value; }
            get { return this.message_size_property; }
        }
        public string Recipient
        {
            set { this.recipient_property = value; }
            get { return this.recipient_property; }
        }
        public string Headers
        {
            set { this.headers_property = value; }
            get { return this.headers_property; }
        }
        public string Body
        {
            set { this.body_property = value; }            
            get { return this.body_property; }
        }

        /// <summary>
        /// Attachments is a list of ArchivingMailAttachment objects.
        /// </summary>
        public ArrayList Attachments
        {
            get { return this.attachments_list_property; }
        }

        public ArchivingMailItem() 
        {}

        public ArchivingMailItem(string ArchivedMessageId)
        {
            this.MessageID = ArchivedMessageId;
        }

        /// <summary>
        /// This constructor takes an xml stream as the one referenced as
        /// in the mas api as any[i] or mail-list.
        /// </summary>
        public ArchivingMailItem(XmlElement retrievedMessage) 
        {
            // Numbers and the date come in the server's fixed format, so they are parsed with the
            // invariant culture whatever the user's regional settings. Text that is not a number
            // throws FormatException and no item is built.
            this.AttachmentCount = long.Parse(getElementValue(retrievedMessage, "attachment_count"),
                System.Globalization.CultureInfo.InvariantCulture);
            this.DisplaySubject = getElementValue(retrievedMessage, "display_subject");
            this.Sender = getElementValue(retrievedMessage, "from");
            this.MessageDate = Convert.ToDateTime(getElementValue(retrievedMessage, "message_date"),
                System.Globalization.CultureInfo.InvariantCulture);
            this.MessageID = getElementValue(retrievedMessage, "message_id");
            this.MessageSize = long.Parse(getElementValue(retrievedMessage, "message_size"),
                System.Globalization.CultureInfo.InvariantCulture);
            this.Recipient = getElementValue(retrievedMessage, "to");
            // Body and Attachments are not filled from this element. Attachments stays null until
            // setAttachments is called.
            this.Headers = getElementValue(retrievedMessage, "message_headers");
        }
        /// <summary>
        /// Stores normally as an xml value set element goes,
        /// but here we want the mail-item to contain a list
        /// of objects which are easier to deal with.
        /// </summary>
        public void setAttachments(AttachmentTypeArray IncomingList)
        {
            // The list is always replaced, never appended to. A null or empty input leaves an
            // empty list, not null.
            this.attachments_list_property = new ArrayList();
            if (IncomingList != null &&
                IncomingList.Any.Length > 0)
            {
                for (int indexCounter = 0; indexCounter < IncomingList.Any.Length; indexCounter++)
                {
                    // Each raw XML element becomes one ArchivingMailAttachment, in the order the
                    // server sent them.
                    this.attachments_list_property.Add(new ArchivingMailAttachment(IncomingList.Any[indexCounter]));
                }//For each attachment element in the Any of the array will add to a list.
            }
        }
    }
}
