namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Collects possible states of the ShareView windows content and statebar navigation.
    /// </summary>
    public enum ShareState
    {
        /// <summary>
        /// ShareMain is 0, so a new share view starts in the main state by default; ErrorState is
        /// last.
        /// </summary>
        ShareMain,
        InviteMembers,
        CreateLiveLink,
        EditLiveLink,
        SendLinkInEmail,
        ErrorState
    }
}
