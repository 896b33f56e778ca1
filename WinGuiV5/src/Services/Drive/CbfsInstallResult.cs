namespace WinGuiV5.Services.Drive
{
    /// <summary>
    /// Outcome of installing or updating the virtual drive's driver (DriveService).
    /// </summary>
    public enum CbfsInstallResult
    {
        Success,
        RestartRequired,
        Failure,
        Dismiss
    }
}
