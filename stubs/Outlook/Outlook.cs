// Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook). Outlook cannot run here,
// so these are plain .NET classes over an in-memory mailbox, with only the members that the add-in,
// the Redemption stand-in and the example host reach. They are not COM objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlDefaultFolders
    {
        olFolderInbox = 6
    }

    public enum OlAttachmentType
    {
        olByValue = 1
    }

    /// <summary>
    /// One message store: its root folder, its accounts' SMTP addresses and its table of named
    /// properties. This is what NameSpace.MAPIOBJECT hands to Redemption.
    /// </summary>
    public class Mailbox
    {
        private MAPIFolder root;
        private List<string> accounts = new List<string>();
        private List<string> namedProperties = new List<string>();

        public Mailbox(string name)
        {
            root = new MAPIFolder(name, null, this);
        }

        public MAPIFolder RootFolder
        {
            get { return root; }
        }

        /// <summary>
        /// The SMTP addresses of the profile's accounts, in order.
        /// </summary>
        public List<string> Accounts
        {
            get { return accounts; }
        }

        /// <summary>
        /// Returns the property id (type bits zero) of a named property, giving each new name the
        /// next id from 0x8000 on.
        /// </summary>
        public int GetIDFromName(string name)
        {
            int index = namedProperties.IndexOf(name);
            if (index < 0)
            {
                namedProperties.Add(name);
                index = namedProperties.Count - 1;
            }
            return (0x8000 + index) << 16;
        }
    }

    public interface _Application
    {
        Explorer ActiveExplorer();
        NameSpace Session { get; }
        NameSpace GetNamespace(string type);
    }

    public class Application : _Application
    {
        private NameSpace session;
        private Explorer explorer;

        public Application(Mailbox mailbox)
        {
            session = new NameSpace(mailbox);
            explorer = new Explorer(session.GetDefaultFolder(OlDefaultFolders.olFolderInbox));
        }

        public Explorer ActiveExplorer()
        {
            return explorer;
        }

        public NameSpace Session
        {
            get { return session; }
        }

        public NameSpace GetNamespace(string type)
        {
            return session;
        }
    }

    public class NameSpace
    {
        private Mailbox mailbox;

        public NameSpace(Mailbox mailbox)
        {
            this.mailbox = mailbox;
        }

        public object MAPIOBJECT
        {
            get { return mailbox; }
        }

        /// <summary>
        /// The Inbox is the root's subfolder named "Inbox"; null when there is none.
        /// </summary>
        public MAPIFolder GetDefaultFolder(OlDefaultFolders folder)
        {
            return mailbox.RootFolder.Folders.Find("Inbox");
        }
    }

    public class Explorer
    {
        private MAPIFolder currentFolder;
        private Selection selection = new Selection();

        public Explorer(MAPIFolder folder)
        {
            currentFolder = folder;
        }

        public MAPIFolder CurrentFolder
        {
            get { return currentFolder; }
            set
            {
                currentFolder = value;
                selection.Clear();
            }
        }

        public Selection Selection
        {
            get { return selection; }
        }

        public void ClearSelection()
        {
            selection.Clear();
        }

        public void AddToSelection(object item)
        {
            selection.Add(item);
        }
    }

    public class Selection : List<object>
    {
        /// <summary>
        /// 1-based, as Outlook's collections are.
        /// </summary>
        public object Item(int index)
        {
            return this[index - 1];
        }
    }

    public class MAPIFolder
    {
        private string name;
        private MAPIFolder parent;
        private Mailbox mailbox;
        private Folders folders;
        private Items items = new Items();

        internal MAPIFolder(string name, MAPIFolder parent, Mailbox mailbox)
        {
            this.name = name;
            this.parent = parent;
            this.mailbox = mailbox;
            folders = new Folders(this);
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// The parent folder; for the root, the mailbox.
        /// </summary>
        public object Parent
        {
            get { return parent != null ? (object)parent : mailbox; }
        }

        public Mailbox Store
        {
            get { return mailbox; }
        }

        /// <summary>
        /// "\\Root\Inbox" style, as Outlook writes it.
        /// </summary>
        public string FolderPath
        {
            get { return (parent != null ? parent.FolderPath : "\\") + "\\" + name; }
        }

        public Folders Folders
        {
            get { return folders; }
        }

        public Items Items
        {
            get { return items; }
        }
    }

    public class Folders
    {
        private MAPIFolder owner;
        private List<MAPIFolder> list = new List<MAPIFolder>();

        internal Folders(MAPIFolder owner)
        {
            this.owner = owner;
        }

        public MAPIFolder Add(string name, object type)
        {
            MAPIFolder folder = new MAPIFolder(name, owner, owner.Store);
            list.Add(folder);
            return folder;
        }

        /// <summary>
        /// A property, not a method: the add-in reads it by late binding with GetProperty.
        /// </summary>
        public IEnumerator GetEnumerator
        {
            get { return list.GetEnumerator(); }
        }

        internal MAPIFolder Find(string name)
        {
            return list.Find(delegate(MAPIFolder f) { return f.Name == name; });
        }
    }

    public class Items : List<MailItem>
    {
        /// <summary>
        /// 1-based, as Outlook's collections are.
        /// </summary>
        public MailItem Item(int index)
        {
            return this[index - 1];
        }
    }

    public class MailItem
    {
        private MAPIFolder parent;
        private Dictionary<int, object> properties = new Dictionary<int, object>();
        private Attachments attachments = new Attachments();

        /// <summary>
        /// A new item belongs to its folder but is listed there only once saved.
        /// </summary>
        public MailItem(MAPIFolder parent)
        {
            this.parent = parent;
        }

        public string Subject { get; set; }
        public string HTMLBody { get; set; }
        public string Body { get; set; }
        public string SenderName { get; set; }
        public string SenderEmailAddress { get; set; }
        public string SentOnBehalfOfName { get; set; }
        public string To { get; set; }
        public DateTime ReceivedTime { get; set; }
        public DateTime SentOn { get; set; }
        public bool Sent { get; set; }
        public bool UnRead { get; set; }
        public int FlagStatus { get; set; }
        public int FlagIcon { get; set; }

        public MAPIFolder Parent
        {
            get { return parent; }
        }

        public Attachments Attachments
        {
            get { return attachments; }
        }

        /// <summary>
        /// A MAPI property by tag; the type bits (the low 16) are not part of the key.
        /// </summary>
        public object GetProperty(int tag)
        {
            object value;
            properties.TryGetValue(tag >> 16, out value);
            return value;
        }

        public void SetProperty(int tag, object value)
        {
            properties[tag >> 16] = value;
        }

        public void Save()
        {
            if (parent != null && !parent.Items.Contains(this))
            {
                parent.Items.Add(this);
            }
        }

        public void Move(MAPIFolder folder)
        {
            Delete();
            parent = folder;
            Save();
        }

        public void Delete()
        {
            if (parent != null)
            {
                parent.Items.Remove(this);
            }
        }
    }

    public class Attachments : List<Attachment>
    {
        /// <summary>
        /// Adds a copy of the file at the path given, under the display name given.
        /// </summary>
        public Attachment Add(object source, object type, object position, object displayName)
        {
            Attachment attachment = new Attachment((string)displayName, File.ReadAllBytes((string)source));
            base.Add(attachment);
            return attachment;
        }
    }

    public class Attachment
    {
        private string displayName;
        private byte[] content;

        public Attachment(string displayName, byte[] content)
        {
            this.displayName = displayName;
            this.content = content;
        }

        public string DisplayName
        {
            get { return displayName; }
        }

        public byte[] Content
        {
            get { return content; }
        }
    }
}
