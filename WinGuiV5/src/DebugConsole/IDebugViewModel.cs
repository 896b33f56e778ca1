using System.ComponentModel;
using System.Windows.Input;

namespace WinGuiV5.DebugConsole
{
    /// <summary>
    /// What the console window and its list entries read from the console's view model
    /// (DebugViewModel): the window it draws into, its commands and the list filters.
    /// </summary>
    public interface IDebugViewModel : INotifyPropertyChanged
    {
        DebugView View { get; set; }

        ICommand BeforeClosingCommand { get; }

        ICommand ForceRefreshTestUserCommand { get; }

        string GrepText { get; }

        bool IsHideDetailsEnabled { get; }

        bool ShowTopicSidebar { get; }

        bool ShowMetricsEnabled { get; }

        bool ShowMermoryStatsEnabled { get; }

        bool ShowDebugMessagesEnabled { get; }

        bool ShowInfoLogsEnabled { get; }

        bool ShowNamedPipeTrafficEnabled { get; }

        bool ShowSetRefreshRateEnabled { get; }

        bool ShowCommonMessagesEnabled { get; }

        bool ShowConsoleMessagesEnabled { get; }

        bool ShowErrorsEnabled { get; }

        TransferVisibility TransferVisibilityState { get; }

        /// <summary>
        /// Re-raises every property so the window's bindings read them again.
        /// </summary>
        void UpdateState();
    }
}
