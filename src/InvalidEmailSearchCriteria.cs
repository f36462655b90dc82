using System;
using ArchivingAddin.Properties;

namespace ArchivingAddin
{
    /// <summary>
    /// Shown when a sender or recipient address begins with a wildcard.
    /// </summary>
    public class InvalidEmailSearchCriteria : WarningDialog
    {
        public InvalidEmailSearchCriteria()
            : base(Resources.SearchTextFieldError)
        {
        }
    }
}
