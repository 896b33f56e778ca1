namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// MainShareViewModel's interface to allow the change the role of the invitees.
    /// </summary>
    public interface IShareMainViewModel
    {
        /// <summary>
        /// Types are spelled with full namespaces because this file has no using directives.
        /// </summary>
        System.Windows.Input.ICommand Kickout { get; }
        System.Windows.Input.ICommand ChangeRoleCommand { get; }
        System.Windows.Input.ICommand NavigateToInvitationLinkForMemberCommand { get; }
    }
}
