using System;

namespace ArchivingAddin
{
    /// <summary>
    /// Tells the user that a request to the archive failed, with the message it is given.
    /// </summary>
    public class TimeoutDialog : WarningDialog
    {
        public TimeoutDialog()
            : base("")
        {
        }

        public void setLabel(string message)
        {
            Message = message;
        }
    }
}
