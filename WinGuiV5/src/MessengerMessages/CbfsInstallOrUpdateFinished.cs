/*
 * Messenger message that carries the CbfsInstallResult of a finished install or update.
 */
using GalaSoft.MvvmLight.Messaging;
using WinGuiV5.Enums;

namespace WinGuiV5.MessengerMessages
{
    public class CbfsInstallOrUpdateFinished : MessageBase
    {
        public CbfsInstallResult Result { get; }

        public CbfsInstallOrUpdateFinished(CbfsInstallResult result)
        {
            Result = result;
        }
    }
}
