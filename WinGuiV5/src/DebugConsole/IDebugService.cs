using System.Threading.Tasks;

namespace WinGuiV5.Services
{
    /// <summary>
    /// The developer console: started early with /dc or on staff machines so it gathers engine
    /// messages from startup, shown on request, plus log collection, tracing and debug switches.
    /// </summary>
    public interface IDebugService
    {
        bool IsHidden { get; }

        bool IsPopupTimeoutToastEnabled { get; set; }

        bool IsBypassPopupTimeoutEnabled { get; set; }

        bool IsTresorGenChooserAvailable { get; set; }

        /// <summary>
        /// Creates the console's view model, which starts collecting messages; repeated calls do
        /// nothing.
        /// </summary>
        void Initialize();

        void ShowDebugConsole();

        /// <summary>
        /// Marks the console hidden; closeWindow also closes its window (false when the window is
        /// already closing).
        /// </summary>
        void CloseDebugConsole(bool closeWindow);

        /// <summary>
        /// Zips the log folder (with the console's messages when addExtendedDebugInfo) and returns
        /// the zip's path; createAndUploadZip also has the engine send its logs.
        /// </summary>
        Task<string> PrepareLogsAsync(bool createAndUploadZip, bool addExtendedDebugInfo);

        Task StartTracingAsync(string fileName = null, bool filesystem = false, bool network = false, bool sql = false, bool task = false,
                               bool addMetricsTracers = false, bool addTrayHandlerTracers = false, bool addModelTracers = false, bool addNetworkingTracers = false);

        Task StopTracingAsync();
    }
}
