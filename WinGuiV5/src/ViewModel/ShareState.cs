namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Different menu states in the share-menu window.
    /// </summary>
    public enum ShareState
    {
        /// <summary>
        /// ShareMain is 0 and the default.
        /// </summary>
        ShareMain,
        InviteMembers,
        CreateLiveLink,
        EditLiveLink,
        SendLinkInEmail,
        WhiteListAllowedUsers,
        ErrorState
    }
}
