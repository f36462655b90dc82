using System;

namespace ArchivingAddin
{
    /// <summary>
    /// The add-in's settings, saved and loaded as XML. Elements missing from a file keep the
    /// defaults below.
    /// </summary>
    [Serializable]
    public class Settings
    {
        private int _pageSize = 100;
        private string[] _urlList = new string[0];

        public Settings() { }

        /// <summary>
        /// The page size asked of the archive service, and the number of results above which
        /// the user is told that there are too many.
        /// </summary>
        public int PageSize
        {
            get { return _pageSize; }
            set { _pageSize = value; }
        }

        /// <summary>
        /// The Control Console URLs, probed in this order.
        /// </summary>
        public string[] URLList
        {
            get { return _urlList; }
            set { _urlList = value; }
        }
    }
}
