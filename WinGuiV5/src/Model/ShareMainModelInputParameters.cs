/*
 * Input for the share screen: the target tresor or link, whether to share by invitation, and an
 * async check that takes a string and a permission and answers whether that invite is allowed.
 */
using System;
using System.Threading.Tasks;
using Zenlavo.AsyncCore.ManagedWrapper;
using Zenlavo.AsyncApi.Messages;

namespace WinGuiV5.Model
{
    internal class ShareMainModelInputParameters : CurrentUserInputParameters
    {
        public Func<string, TresorMemberState.Types.Permission, Task<bool>> CanInviteSomeone;
        public TresorId TresorId { get; set; }
        public bool ShareWithInvite { get; set; }
        public Id LinkId { get; set; }
        public ProtoWrapper<LiveLinkState> LinkState { get; set; }
    }
}
