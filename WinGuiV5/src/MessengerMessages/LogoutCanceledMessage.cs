/*
 * Messenger message without data, sent when a logout is cancelled.
 */
using GalaSoft.MvvmLight.Messaging;

namespace WinGuiV5.MessengerMessages
{
    public class LogoutCanceledMessage : MessageBase
    {
    }
}
