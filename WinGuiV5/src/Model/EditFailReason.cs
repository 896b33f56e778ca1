namespace WinGuiV5.Model
{
    /// <summary>
    /// Why a live link cannot be edited; NoReason means it can.
    /// </summary>
    public enum EditFailReason
    {
        NoReason,
        Permission,
        Policy,
        Subscription,
        UserCancelled
    }
}
