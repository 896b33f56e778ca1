using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.ViewModel
{
    /// <summary>Represents an operation type on a file or page.</summary>
    internal enum ConfirmAndProgressOperationType
    {
        /// <summary>Represents an operation type on a file or page.</summary>
        MoveToTrashOrPermanentDelete = 0,
        /// <summary>
        /// Values are explicit, so entries can be added at the end without renumbering existing
        /// ones; MoveToTrashOrPermanentDelete at 0 is the default.
        /// </summary>
        Restore = 1,
        EmptyTrash = 2,
        MoveToTrash = 3,
        PermanentDelete = 4,
        AdHocDownload = 5,
        RemoveExpiredLinks = 6,
        RemoveExpiredLinkToCreateNew = 7,
        RemoveExpiredLink = 8,
    }
}
