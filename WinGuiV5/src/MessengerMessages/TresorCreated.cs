/*
 * Messenger message that announces a created tresor and carries its id.
 */
using GalaSoft.MvvmLight.Messaging;
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.MessengerMessages
{
    public class TresorCreated : MessageBase
    {
        public TresorId TresorId { get; }

        public TresorCreated(TresorId tresorId)
        {
            TresorId = tresorId;
        }
    }
}
