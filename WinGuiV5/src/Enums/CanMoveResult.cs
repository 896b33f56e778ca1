namespace WinGuiV5.Enums
{
    /// <summary>
    /// Tells whether a cloud browser item can be moved, and if not, why not.
    /// </summary>
    public enum CanMoveResult
    {
        CanMove,
        Error,
        NotPermitted,
        IsShared,
        IsSpecialTresor,
        IsFakeItem,
        IsTrashed,
        HasFileRequest,
        HasPendingSignLink,
        DisabledInTresor,
        NoValidDestination,
        PermanentDeletionNotAllowed
    }
}
