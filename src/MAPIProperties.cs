/*
 * Holds one property tag constant; the private constructor prevents creating instances.
 */
namespace ArchivingAddin
{
    class MAPIProperties
    {
        public const int PR_MESSAGE_SIZE = 0x0e080003;

        private MAPIProperties()
        {
        }
    }
}
