/*
 * Navigation data describing an invitation to a tresor: the inviter, the offered role, an optional
 * message, whether it can be accepted, the tresor's state, the data location values to display,
 * whether to show the sync dialog, and the TresorId.
 */
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.ViewModel
{
    public class MoreInvitationInfoViewModelNavigationParameter
    {
        public string TresorName { get; set; }
        public string InviterName { get; set; }
        public string InviterEmail { get; set; }
        public Roles InvitationRole { get; set; }
        public string OptionalShareMessage { get; set; }
        public bool CanAccept { get; set; }
        public TresorState.Types.State State { get; set; }
        public bool IsDataLocationVisible { get; set; }
        public string DataLocation { get; set; }
        public string DataLocationFlag { get; set; }
        public bool ShowSyncDialog { get; set; }

        public TresorId TresorId { get; set; }
    }
}
