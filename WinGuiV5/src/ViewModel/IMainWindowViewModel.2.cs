/*
 * Declares the main window's observable state: sync, network-error and logout flags, the
 * UserspaceState and its subscription type, and an RmsStateViewModel beside a HasRmsState flag. It
 * also has two commands and an UpdateStatusBar call.
 */
using System.ComponentModel;
using System.Windows.Input;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Services;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Model;

namespace WinGuiV5.ViewModel
{
    public interface IMainWindowViewModel : INotifyPropertyChanged
    {
        bool IsSyncEnabled { get; }

        bool NetworkError { get; }

        bool LogoutInProgress { get; }

        UserspaceState UserState { get; }

        UserspaceState.Types.SubscriptionType Subscription { get; }

        bool HasRmsState { get; }

        RmsStateViewModel CurrentRmsState { get; }

        ICommand InitEdrCommand { get; }

        ICommand AckRmsCommand { get; }

        void UpdateStatusBar();
    }
}
