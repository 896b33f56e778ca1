/*
 * Navigation payload for renaming a tresor, giving its current name, the member's permission and
 * whether the tresor is shared.
 */
using Zenlavo.AsyncApi.Messages;

namespace WinGuiV5.ViewModel
{
    public class RenameTresorViewModelNavigationParameter
    {
        public string OldTresorName { get; set; }
        public TresorMemberState.Types.Permission Permission { get; set; }
        public bool IsShared { get; set; }
    }
}
