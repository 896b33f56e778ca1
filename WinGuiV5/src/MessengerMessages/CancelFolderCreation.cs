/*
 * Messenger message without data that signals a folder creation was cancelled.
 */
using GalaSoft.MvvmLight.Messaging;

namespace WinGuiV5.MessengerMessages
{
    public class CancelFolderCreation : MessageBase
    {
    }
}
