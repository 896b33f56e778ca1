using GalaSoft.MvvmLight.Messaging;
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.MessengerMessages
{
    /// <summary>
    /// Message naming a tresor whose pin state changed.
    /// </summary>
    public class SetIsPinned : MessageBase
    {
        public TresorId TresorId { get; set; }

        public SetIsPinned(TresorId tresorId)
        {
            TresorId = tresorId;
        }
    }
}
