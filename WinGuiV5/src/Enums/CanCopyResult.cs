namespace WinGuiV5.Enums
{
    /// <summary>
    /// Tells whether a cloud browser item can be copied, and if not, why not.
    /// </summary>
    public enum CanCopyResult
    {
        CanCopy,
        Error,
        IsSpecialTresor,
        IsFakeItem,
        IsTrashed,
        HasPendingSignLink,
        NoValidDestination
    }
}
