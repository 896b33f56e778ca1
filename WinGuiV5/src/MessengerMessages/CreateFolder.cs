/*
 * Messenger message that requests a folder creation and carries the metrics source that triggered
 * it.
 */
using GalaSoft.MvvmLight.Messaging;
using WinGuiV5.Utilities;

namespace WinGuiV5.MessengerMessages
{
    public class CreateFolder : MessageBase
    {
        public MetricsSource Source { get; }

        public CreateFolder(MetricsSource source)
        {
            Source = source;
        }
    }
}
