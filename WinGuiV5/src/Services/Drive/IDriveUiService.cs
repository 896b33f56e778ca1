namespace WinGuiV5.Services.Drive
{
    using WinGuiV5.Enums;
    using WinGuiV5.WebDAV.WebDAV;

    /// <summary>
    /// CBFS UI service for showing message to user - handles the WebDAV store events.
    /// </summary>
    public interface IDriveUiService
    {
        /// <summary>
        /// Should be created once per callback to show progress to user.
        /// </summary>
        /// <param name="progressType">Type of the progress.</param>
        /// <param name="fsPath">Tresor file system path.</param>
        /// <returns>Progress reporter.</returns>
        ZenlavoWebDavStore.IProgressReporter CreateProgressReporter(
            DriveProgressType progressType, string fsPath);

        /// <summary>
        /// Should be created once per callback to show progress to user.
        /// </summary>
        /// <param name="progressType">Type of the progress.</param>
        /// <param name="text">Progress text.</param>
        /// <returns>Progress reporter.</returns>
        ZenlavoWebDavStore.ITextReporter CreateTextReporter(DriveProgressType progressType, string text);

        /// <summary>
        /// Called before dispose to cancel any not yet ended progresses.
        /// </summary>
        void Stop();
    }
}
