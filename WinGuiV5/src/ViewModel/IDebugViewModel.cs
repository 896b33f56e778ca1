/*
 * Declares an internal debug view contract of six read-only bool flags and a GrepText string,
 * observable through INotifyPropertyChanged.
 */
using System.ComponentModel;
using System.Reactive.Linq;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel
{
    internal interface IDebugViewModel : INotifyPropertyChanged
    {
        bool IsHideDetailsEnabled { get; }

        bool IsHideInfoLogsEnabled { get; }

        bool IsHideDebugMessagesEnabled { get; }

        bool ShowTopicSidebar { get; }

        bool IsHideSetRefreshRateEnabled { get; }

        bool IsHideTransferStatesEnabled { get; }

        string GrepText { get; }
    }
}
