using GalaSoft.MvvmLight.Messaging;
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.MessengerMessages
{
    /// <summary>
    /// Asks the global sync status to dismiss the errored transfer group with this id.
    /// </summary>
    public class DismissTransferGroupError : MessageBase
    {
        public Id Id { get; set; }
    }
}
