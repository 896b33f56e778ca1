/*
 * Refreshes the global sync status filter and state; UpdateFilter's ignoreVisibility parameter
 * defaults to false.
 */
using System.Windows.Input;

namespace WinGuiV5.ViewModel.GlobalSyncStatusViewModels
{
    public interface IRefreshUpdater
    {
        ICommand ShowErrorsCommand { get; }
        ICommand DismissCommand { get; }
        void UpdateFilter(bool ignoreVisibility = false);
        void UpdateCurrentGlobalSyncState();
        bool IsVisible { get; }
    }
}
