namespace WinGuiV5.DRM
{
    /// <summary>
    /// What DrmIniter.CheckUserInited found and, passed back to DrmIniter.Init, how much to set up.
    /// </summary>
    public enum DrmInitMode
    {
        Inited,
        ReinitNeeded,
        FullInitNeeded,
        Office2010InitNeeded
    }
}
