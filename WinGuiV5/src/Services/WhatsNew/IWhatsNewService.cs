namespace WinGuiV5.Services.WhatsNew
{
    using System.Threading.Tasks;

    /// <summary>
    /// Interface for WhatsNew Service.
    /// </summary>
    public interface IWhatsNewService
    {
        /// <summary>
        /// Starts the FileRequest coachmarks tour.
        /// </summary>
        void StartFileRequestCoachmarksTour();

        /// <summary>
        /// Show FileRequest created Tutorial if needed.
        /// </summary>
        void ShowFileRequestCreatedTutorialIfNeeded();

        /// <summary>
        /// Shows Accept Pening Files Email Tutorial if needed.
        /// </summary>
        void ShowAcceptPendingFilesEmailTutorialIfNeeded();

        /// <summary>
        /// Saves the save accept pending tutorial shown.
        /// </summary>
        void SaveAcceptPendingFilesTutorialShown();

        /// <summary>
        /// Resets the WhatsNew flags for testing purposes.
        /// </summary>
        void ResetWhatsNew();

        /// <summary>
        /// Shows the WhatsNew window and saves the current app version as seen.
        /// </summary>
        /// <param name="forcedQes">Whether the forced whats new qes should be shown- overrides isUserOptimized and hasSeen.</param>
        /// <param name="forcedGeneral">Whether the forced whats new general should be shown.</param>
        /// <returns>An empty task.</returns>
        Task ShowWhatsNewIfNeededAsync(bool forcedQes = false, bool forcedGeneral = false);
    }
}
