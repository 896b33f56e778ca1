/*
 * Messenger message that announces a new folder, identified by the tresor it belongs to and its
 * relative path.
 */
using GalaSoft.MvvmLight.Messaging;
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.MessengerMessages
{
    public class FolderCreated : MessageBase
    {
        public TresorId TresorId { get; }

        public string RelPath { get; }

        public FolderCreated(TresorId tresorId, string relPath)
        {
            TresorId = tresorId;
            RelPath = relPath;
        }
    }
}
