using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// the users viewmodel interface.
    /// </summary>
    public interface IUsersViewModel
    {
        /// <summary>
        /// Gets the remove user command.
        /// </summary>
        ICommand RemoveUserCommand { get; }

        /// <summary>
        /// Gets the tresor's menu command.
        /// </summary>
        ICommand TresorCommand { get; }

        /// <summary>
        /// Gets the button which removes the whole contactcard
        /// </summary>
        ICommand RemoveWholeContactButton { get; }

        /// <summary>
        /// Gets the sharing navigation command
        /// </summary>
        ICommand OpenSharingCommand { get; }

        /// <summary>
        /// Gets the command for save what sorting mode is chosen.
        /// </summary>
        ICommand SaveSortModeCommand { get; }

        /// <summary>
        /// Gets the command for set the sorting mode to name (sort header).
        /// </summary>
        ICommand SortByNameCommand { get; }

        /// <summary>
        /// Gets the command for set the sorting mode to email (sort header).
        /// </summary>
        ICommand SortByEmailCommand { get; }

        /// <summary>
        /// Gets the command for set the sorting mode to TresorCount (sort header).
        /// </summary>
        ICommand SortByTresorCountCommand { get; }

        /// <summary>
        /// Gets the command for open the tresor tab.
        /// </summary>
        ICommand OpenTresorsTab { get; }
    }
}
