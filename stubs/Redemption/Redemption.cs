// Stand-in for Redemption, the COM library through which the add-in reaches Outlook's store. It
// works on the Outlook stand-in's mailbox, with only the members the add-in calls. It loads no
// native library, and AuthKey is only stored: no key is checked and none is accepted.
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Outlook;

namespace Redemption
{
    public static class RedemptionLoader
    {
        public static string DllLocation32Bit;
        public static string DllLocation64Bit;

        public static RDOSession new_RDOSession()
        {
            return new RDOSession();
        }

        public static SafeMailItem new_SafeMailItem()
        {
            return new SafeMailItem();
        }
    }

    public class RDOSession
    {
        private Mailbox mailbox;

        public string AuthKey { get; set; }

        /// <summary>
        /// Attaching to Outlook's MAPI session: the mailbox of NameSpace.MAPIOBJECT.
        /// </summary>
        public object MAPIOBJECT
        {
            get { return mailbox; }
            set { mailbox = (Mailbox)value; }
        }

        public RDOAccounts Accounts
        {
            get { return new RDOAccounts(mailbox.Accounts); }
        }

        /// <summary>
        /// The folder whose Outlook FolderPath is the one given; null when there is none.
        /// </summary>
        public RDOFolder GetFolderFromPath(string path)
        {
            MAPIFolder folder = Find(mailbox.RootFolder, path);
            return folder == null ? null : new RDOFolder2(folder);
        }

        private static MAPIFolder Find(MAPIFolder folder, string path)
        {
            if (folder.FolderPath == path)
            {
                return folder;
            }
            System.Collections.IEnumerator children = folder.Folders.GetEnumerator;
            while (children.MoveNext())
            {
                MAPIFolder found = Find((MAPIFolder)children.Current, path);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }

    public class RDOAccounts
    {
        private List<string> addresses;

        internal RDOAccounts(List<string> addresses)
        {
            this.addresses = addresses;
        }

        /// <summary>
        /// 1-based, as Redemption's collections are.
        /// </summary>
        public RDOAccount this[int index]
        {
            get { return new RDOAccount(addresses[index - 1]); }
        }
    }

    public class RDOAccount
    {
        private string smtpAddress;

        internal RDOAccount(string smtpAddress)
        {
            this.smtpAddress = smtpAddress;
        }

        public string SMTPAddress
        {
            get { return smtpAddress; }
        }
    }

    public class RDOFolder
    {
        private RDOItems items;

        internal RDOFolder(MAPIFolder folder)
        {
            OutlookFolder = folder;
            items = new RDOItems(folder);
        }

        internal MAPIFolder OutlookFolder { get; private set; }

        public RDOItems Items
        {
            get { return items; }
        }
    }

    public class RDOFolder2 : RDOFolder
    {
        internal RDOFolder2(MAPIFolder folder) : base(folder)
        {
        }
    }

    public class RDOItems
    {
        private MAPIFolder folder;

        internal RDOItems(MAPIFolder folder)
        {
            this.folder = folder;
        }

        /// <summary>
        /// A new message of the class given, in this folder once saved.
        /// </summary>
        public RDOMail Add(string messageClass)
        {
            return new RDOMail(new MailItem(folder));
        }

        public int Count
        {
            get { return folder.Items.Count; }
        }

        /// <summary>
        /// 1-based, as Redemption's collections are.
        /// </summary>
        public RDOMail this[int index]
        {
            get { return new RDOMail(folder.Items.Item(index)); }
        }
    }

    public class RDOMail
    {
        private MailItem item;
        private RDORecipients recipients;

        internal RDOMail(MailItem item)
        {
            this.item = item;
            recipients = new RDORecipients(item);
        }

        public string SentOnBehalfOfName
        {
            get { return item.SentOnBehalfOfName; }
            set { item.SentOnBehalfOfName = value; }
        }

        public string SenderEmailAddress
        {
            get { return item.SenderEmailAddress; }
            set { item.SenderEmailAddress = value; }
        }

        public string SenderName
        {
            get { return item.SenderName; }
            set { item.SenderName = value; }
        }

        public string Subject
        {
            get { return item.Subject; }
            set { item.Subject = value; }
        }

        public DateTime ReceivedTime
        {
            get { return item.ReceivedTime; }
            set { item.ReceivedTime = value; }
        }

        public DateTime SentOn
        {
            get { return item.SentOn; }
            set { item.SentOn = value; }
        }

        public string HTMLBody
        {
            get { return item.HTMLBody; }
            set { item.HTMLBody = value; }
        }

        public bool Sent
        {
            get { return item.Sent; }
            set { item.Sent = value; }
        }

        public bool UnRead
        {
            get { return item.UnRead; }
            set { item.UnRead = value; }
        }

        public int FlagStatus
        {
            get { return item.FlagStatus; }
            set { item.FlagStatus = value; }
        }

        public int FlagIcon
        {
            get { return item.FlagIcon; }
            set { item.FlagIcon = value; }
        }

        public RDORecipients Recipients
        {
            get { return recipients; }
        }

        /// <summary>
        /// Sets a property by tag, or by name (a named property of the mailbox's table).
        /// </summary>
        public void set_Fields(object propTag, object value)
        {
            string name = propTag as string;
            item.SetProperty(name != null ? item.Parent.Store.GetIDFromName(name) : (int)propTag, value);
        }

        public void Save()
        {
            item.Save();
        }

        public void Move(RDOFolder folder)
        {
            item.Move(folder.OutlookFolder);
        }

        /// <summary>
        /// Every flag (soft, hard, or to Deleted Items) takes the message out of its folder here.
        /// </summary>
        public void Delete(object deleteFlags)
        {
            item.Delete();
        }
    }

    public class RDORecipients
    {
        private MailItem item;

        internal RDORecipients(MailItem item)
        {
            this.item = item;
        }

        /// <summary>
        /// Adds a recipient to the message's To line.
        /// </summary>
        public RDORecipient Add(string name)
        {
            item.To = String.IsNullOrEmpty(item.To) ? name : item.To + "; " + name;
            return new RDORecipient();
        }
    }

    public class RDORecipient
    {
    }

    public class SafeMailItem
    {
        private MailItem item;

        public string AuthKey { get; set; }

        public object Item
        {
            get { return item; }
            set { item = (MailItem)value; }
        }

        /// <summary>
        /// The id of a named property (type bits zero). Names are kept in one table per mailbox,
        /// so the guid is not part of the key.
        /// </summary>
        public int GetIDsFromNames(string guid, string name)
        {
            return item.Parent.Store.GetIDFromName(name);
        }

        public object get_Fields(int propTag)
        {
            return item.GetProperty(propTag);
        }

        public void set_Fields(int propTag, object value)
        {
            item.SetProperty(propTag, value);
        }

        public string Body
        {
            get { return item.Body; }
            set { item.Body = value; }
        }
    }
}
