/*
 * Declares the user list's read-only commands. It repeats the per-user RemoveUserCommand and
 * TresorCommand and adds contact removal, sharing, sorting and tab-opening commands.
 */
using System.Windows.Input;

namespace WinGuiV5.ViewModel
{
    public interface IUsersViewModel
    {
        ICommand RemoveUserCommand { get; }

        ICommand TresorCommand { get; }

        ICommand RemoveWholeContactButton { get; }

        ICommand OpenSharingCommand { get; }

        ICommand SaveSortModeCommand { get; }

        ICommand SortByNameCommand { get; }

        ICommand SortByEmailCommand { get; }

        ICommand SortByTresorCountCommand { get; }

        ICommand OpenTresorsTab { get; }
    }
}
