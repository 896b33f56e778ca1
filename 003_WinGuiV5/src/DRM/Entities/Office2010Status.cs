namespace WinGuiV5.DRM.Entities
{
    /// <summary>
    /// What Office 2010 still needs for DRM (DrmIniter.CheckOffice2010Prepared): nothing, a
    /// re-init because the last full one is too old, or the full init with the hotfix.
    /// </summary>
    public enum Office2010Status
    {
        NoInitNeeded,
        TimeInitNeeded,
        FullInitNeeded
    }
}
