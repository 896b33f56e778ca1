using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Interface of UserViewModel which removes the user and opens the user's tresor.
    /// </summary>
    public interface IUserViewModel
    {
        /// <summary>
        /// Gets the remove user command
        /// </summary>
        ICommand RemoveUserCommand { get; }

        /// <summary>
        /// Gets the tresor's menu command
        /// </summary>
        ICommand TresorCommand { get; }
    }
}
