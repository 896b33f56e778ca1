namespace WinGuiV5.DRM
{
    /// <summary>
    /// Result of DrmIniter.Init; every value but NoError is a failure kind carried by DrmInitException.
    /// </summary>
    public enum DrmInitErrorCode
    {
        NoError,
        GeneralError,
        AssertError,
        Interrupted,
        NetworkError,
        TempError,
        TimeDifferenceError,
        AdminRightsNotGranted,
        OfficeNotInstalled,
        DownloadFileError,
        DownloadedFileIntegrityError,
        ProcessStartError,
        ProcessInstallFailed
    }
}
