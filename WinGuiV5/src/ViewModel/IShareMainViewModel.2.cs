/*
 * Declares a share view contract with a DrmTurnedOff flag and three read-only commands: Kickout,
 * ChangeRoleCommand and NavigateToInvitationLinkForMemberCommand.
 */
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.Services;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using System.Windows.Input;
using WinGuiV5.Model;

namespace WinGuiV5.ViewModel
{
    public interface IShareMainViewModel
    {
        bool DrmTurnedOff { get; }

        ICommand Kickout { get; }

        ICommand ChangeRoleCommand { get; }

        ICommand NavigateToInvitationLinkForMemberCommand { get; }
    }
}
