namespace WinGuiV5.Services.Drive
{
    /// <summary>
    /// Kind of a virtual drive operation shown in the progress window; DriveUiService indexes its
    /// labels by this value (Downloading, Uploading).
    /// </summary>
    public enum DriveProgressType
    {
        Download,
        Upload
    }
}
