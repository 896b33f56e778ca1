/*
 * An ad hoc sync status entry that can be dismissed by a command.
 */
using System.Windows.Input;

namespace WinGuiV5.ViewModel.GlobalSyncStatusViewModels
{
    public interface IAdhocSyncStatusViewModel : ITresorGlobalSyncStatusItemViewModel
    {
        ICommand DismissCommand { get; }
    }
}
