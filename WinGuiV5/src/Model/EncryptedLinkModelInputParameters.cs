/*
 * Extends CurrentUserInputParameters with four settable references: an AdditionalContentSwitcher,
 * a FileOpener, the MainModel and the MainWindowViewModel, null until assigned.
 */
using Zenlavo.AsyncCore.ManagedWrapper;
using Garrimex.Asyncapi.Messages;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Model
{
    class EncryptedLinkModelInputParameters : CurrentUserInputParameters
    {
        public AdditionalContentSwitcher Selectioner { get; set; }
        public FileOpener FileOpener { get; set; }
        public MainModel Main { get; set; }
        public MainWindowViewModel MainVM { get; set; }
    }
}
