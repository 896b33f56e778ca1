namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Enum to identify the available cloud content type.
    /// </summary>
    public enum SelectedContentType
    {
        /// <summary>
        /// None is 11; the default value is Tresor.
        /// </summary>
        Tresor,
        Tresor2,
        SubfolderParent,
        Directory,
        File,
        EncryptedLink,
        FileRequestLink,
        SignRequestLink,
        InvitationLink,
        Multi,
        MultiLinks,
        None,
        RecentItem,
        User,
        FileSearchResult,
        DirectorySearchResult,
        CreateFolder,
        Loading
    }
}
