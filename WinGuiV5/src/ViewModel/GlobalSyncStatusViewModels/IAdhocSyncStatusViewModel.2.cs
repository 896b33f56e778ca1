/*
 * Adds a DismissCommand to a tresor sync status item for Adhoc entries.
 */
using System.Windows.Input;

namespace WinGuiV5.ViewModel.GlobalSyncStatusViewModels
{
    public interface IAdhocSyncStatusViewModel : ITresorGlobalSyncStatusItemViewModel
    {
        ICommand DismissCommand { get; }
    }
}
