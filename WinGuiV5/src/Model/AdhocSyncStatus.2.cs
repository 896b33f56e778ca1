/*
 * Immutable snapshot of ad hoc sync activity: the up and down flags are set once, the constructor
 * takes up before down, and AdhocSyncHappening is true if either is set.
 */
namespace WinGuiV5.Model
{
    public class AdhocSyncStatus
    {
        public bool AdhocSyncDownHappening { get; }
        public bool AdhocSyncUpHappening { get; }

        public bool AdhocSyncHappening => AdhocSyncDownHappening || AdhocSyncUpHappening;

        public AdhocSyncStatus(bool up, bool down)
        {
            AdhocSyncDownHappening = down;
            AdhocSyncUpHappening = up;
        }
    }
}
