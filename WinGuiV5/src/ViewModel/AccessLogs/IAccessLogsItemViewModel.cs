/*
 * Contract for access-log rows: a readable correlation id and initialization from log entries,
 * tracking state and link state.
 */
using System.Collections.Generic;
using Zenlavo.AsyncApi.Messages;

namespace WinGuiV5.ViewModel.AccessLogs
{
    public interface IAccessLogsItemViewModel
    {
        string CorrelationId { get; }
        void Initialize(List<LiveLinkAccessLogItem> accessLogItems, LiveLinkState.Types.TrackingState state, LiveLinkState liveLinkState);
    }
}
