/*
 * Messenger message that asks receivers to scroll to a tresor; its TresorId stays settable after
 * construction.
 */
using GalaSoft.MvvmLight.Messaging;
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.MessengerMessages
{
    public class ScrollToTresorIdMessage : MessageBase
    {
        public TresorId TresorId { get; set; }

        public ScrollToTresorIdMessage(TresorId tresorId)
        {
            TresorId = tresorId;
        }
    }
}
