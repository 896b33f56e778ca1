namespace WinGuiV5.ViewModel
{
    /// <summary>Defines the possible types of selected content</summary>
    /// <seealso cref="ISelectedContentOperator"/>
    /// <seealso cref="ISelectedContentHost"/>
    public enum SelectedContentType
    {
        /// <summary>
        /// Values are implicit, so appending keeps existing numbers; inserting shifts every later
        /// type, including None at 6.
        /// </summary>
        Tresor, Directory, File, EncryptedLink, InvitationLink, Multi, None, RecentItem,
        User, PendingMember, FileSearchResult, DirectorySearchResult
    }
}
