using System;
using System.Globalization;
using ArchivingAddin.Properties;

namespace ArchivingAddin
{
    /// <summary>
    /// Tells the user that the search found more messages than one page holds.
    /// </summary>
    public class TooManySearchResults : WarningDialog
    {
        private int _messageCount;
        private int _maxMessageCount;

        public TooManySearchResults()
            : base("")
        {
        }

        /// <summary>
        /// The number of messages the search found.
        /// </summary>
        public int MessageCount
        {
            get { return _messageCount; }
            set { _messageCount = value; ShowCounts(); }
        }

        /// <summary>
        /// The number of messages one page holds.
        /// </summary>
        public int MaxMessageCount
        {
            get { return _maxMessageCount; }
            set { _maxMessageCount = value; ShowCounts(); }
        }

        private void ShowCounts()
        {
            Message = Resources.TooManySearchResults_Text0 + _messageCount.ToString(CultureInfo.CurrentCulture)
                + Resources.TooManySearchResults_Text1 + _maxMessageCount.ToString(CultureInfo.CurrentCulture)
                + Resources.TooManySearchResults_Text2 + Environment.NewLine + Environment.NewLine
                + Resources.TooManySearchResults_Text3 + Environment.NewLine
                + Resources.TooManySearchResults_Text4 + Environment.NewLine
                + Resources.TooManySearchResults_Text5;
        }
    }
}
