/*
 * Navigation payload that bundles a tresor invitation's details: the tresor and inviter, the
 * offered role and optional message, and flags for acceptance, state, data location and a sync
 * dialog. It also carries the tresor id and a TresorId-keyed dictionary of tresor view models.
 */
using System.Collections.Generic;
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
        public bool ShowSyncDialog { get; set; }
        public TresorId TresorId { get; set; }
        public Dictionary<TresorId, CommonTresorViewModel> TresorsList { get; set; }
    }
}
