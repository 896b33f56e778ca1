/*
 * Holds whether an ad hoc sync is running upward, downward or either; the two flags are fixed at
 * construction.
 */
namespace WinGuiV5.Model
{
    public class AdhocSyncStatus
    {
        public bool AdhocSyncDownHappening { get; }
        public bool AdhocSyncUpHappening { get; }
        public bool AdhocSyncHappening => AdhocSyncDownHappening || AdhocSyncUpHappening;
        /// <summary>
        /// Note the argument order is up then down, the reverse of the property declarations.
        /// </summary>
        public AdhocSyncStatus(bool up, bool down)
        {
            AdhocSyncDownHappening = down;
            AdhocSyncUpHappening = up;
        }
    }
}
