using System;
using ArchivingAddin.Properties;

namespace ArchivingAddin
{
    /// <summary>
    /// Shown when a search is started with no criteria at all.
    /// </summary>
    public class MissingSearchCriteria : WarningDialog
    {
        public MissingSearchCriteria()
            : base(Resources.AddinModule_PerformSearch_No_search_criteria_entered_)
        {
        }
    }
}
