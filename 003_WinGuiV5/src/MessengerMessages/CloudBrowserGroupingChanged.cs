using GalaSoft.MvvmLight.Messaging;

namespace WinGuiV5.MessengerMessages
{
    /// <summary>
    /// Message with no payload that signals the grouping has changed.
    /// </summary>
    public class CloudBrowserGroupingChanged : MessageBase
    {
    }
}
