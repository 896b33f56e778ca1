namespace WinGuiV5.Model
{
    /// <summary>
    /// Why a live link cannot be created; NoReason means it can.
    /// </summary>
    public enum CreateFailReason
    {
        NoReason,
        Permission,
        Policy,
        DrmTresor
    }
}
