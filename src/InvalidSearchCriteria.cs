using System;
using ArchivingAddin.Properties;

namespace ArchivingAddin
{
    /// <summary>
    /// Shown when the search text has wildcards where they are not allowed.
    /// </summary>
    public class InvalidSearchCriteria : WarningDialog
    {
        public InvalidSearchCriteria()
            : base(Resources.InvalidSearchCriteria)
        {
        }
    }
}
