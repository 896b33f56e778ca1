/*
 * Navigation data for renaming a tresor: its old name and TresorId, the member permission, and the
 * CanMove, IsDataRoom, IsSubtresor and IsShared flags.
 */
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.ViewModel
{
    public class RenameTresorViewModelNavigationParameter
    {
        public string OldTresorName { get; set; }
        public bool CanMove { get; set; }
        public bool IsDataRoom { get; set; }
        public bool IsSubtresor { get; set; }
        public TresorId TresorId { get; set; }
        public TresorMemberState.Types.Permission Permission { get; set; }
        public bool IsShared { get; set; }
    }
}
