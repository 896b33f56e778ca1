namespace WinGuiV5.Enums.Share
{
    /// <summary>
    /// States of the share dialog's state machine (ShareViewModel); each state shows one child view model.
    /// </summary>
    public enum ShareStates
    {
        Uninitialized,
        ShareFolder,
        InviteUsers,
        ShareInvitationLink,
        SubfolderMembers,
        FakeDoor,
        LiveLinkPrepare,
        LiveLinkSettings,
        LiveLinkCreated,
        Error,
        Cancel
    }
}
