/*
 * Turns XML elements describing mail attachments into attachment objects. A shared static helper
 * returns the text of the first descendant element with a given tag, or logs the miss and returns
 * an empty string. The attachment constructor parses the size first and fills name, type and url
 * only when that parse succeeds, so a bad size leaves the whole object at its defaults.
 */
using System;
using System.Xml;

namespace ArchivingAddin
{
    public class ArchivingMailObject
    {
        public ArchivingMailObject()
        {
        }

        /// <summary>
        /// Parses the retrieved element value
        /// </summary>
        /// <param name="element">the element whose descendants are searched</param>
        /// <param name="searchtag">the element name the methos searches for</param>
        /// <returns>the inner text of the first matching element, or an empty string if none is found</returns>
        protected static string getElementValue(XmlElement element, string searchtag)
        {
            // GetElementsByTagName matches descendants at any depth in document order, so index 0
            // may be a nested element rather than a direct child.
            XmlNodeList nodelist = element.GetElementsByTagName(searchtag);
            if (nodelist.Count > 0)
            {
                return nodelist[0].InnerText;
            }
            EventLogger.logErrorMessage("getElementValue -- element not found: " + searchtag);
            // A missing tag and a present but empty tag both yield an empty string, so callers
            // cannot tell them apart.
            return "";
        }
    }

    public class ArchivingMailAttachment : ArchivingMailObject
    {
        private string name_property;
        private long size_property;
        private string type_property;
        private string url_property;

        public string Name
        {
            get
            {
                return this.name_property;
            }
            set
            {
                this.name_property = value;
            }
        }

        public long Size
        {
            get
            {
                return this.size_property;
            }
            set
            {
                this.size_property = value;
            }
        }

        public string Type
        {
            get
            {
                return this.type_property;
            }
            set
            {
                this.type_property = value;
            }
        }

        public string Url
        {
            get
            {
                return this.url_property;
            }
            set
            {
                this.url_property = value;
            }
        }
        public ArchivingMailAttachment()
        {

        }
        public ArchivingMailAttachment(XmlElement retrievedAttachment)
        {
            long parsedsize = 0;
            // A missing size tag gives an empty string, which fails TryParse; "1024" gives Size
            // 1024, while "12KB" fails.
            if (Int64.TryParse(getElementValue(retrievedAttachment, "size"), out parsedsize))
            {
                Size = parsedsize;
                Name = getElementValue(retrievedAttachment, "name");
                Type = getElementValue(retrievedAttachment, "type");
                Url = getElementValue(retrievedAttachment, "url");
            }
            else
            {
                // On this path Name, Type and Url stay null and Size stays zero.
                EventLogger.logErrorMessage("Unable to parse attachment information");
            }
        }
    }
}
