/*
 * Message that carries the access-log item whose details should be shown; it does not derive from
 * MessageBase.
 */
using WinGuiV5.ViewModel.AccessLogs;

namespace WinGuiV5.MessengerMessages
{
    public class ShowAccessLogsDetailsMessage
    {
        public AccessLogsItemViewModel Item { get; }

        public ShowAccessLogsDetailsMessage(AccessLogsItemViewModel item)
        {
            Item = item;
        }
    }
}
