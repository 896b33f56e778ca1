/*
 * Exposes commands to show errors and to dismiss, methods to refilter items and to recompute the
 * global sync state, and a visibility flag.
 */
using System.Windows.Input;

namespace WinGuiV5.ViewModel.GlobalSyncStatusViewModels
{
    public interface IRefreshUpdater
    {
        ICommand ShowErrorsCommand { get; }
        ICommand DismissCommand { get; }

        /// <summary>
        /// Callers that omit ignoreVisibility pass false.
        /// </summary>
        void UpdateFilter(bool ignoreVisibility = false);

        void UpdateCurrentGlobalSyncState();

        bool IsVisible { get; }
    }
}
