/*
 * Declares a user entry with two read-only commands, RemoveUserCommand and TresorCommand.
 */
using System.Windows.Input;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Services;

namespace WinGuiV5.ViewModel
{
    public interface IUserViewModel
    {
        ICommand RemoveUserCommand { get; }

        ICommand TresorCommand { get; }
    }
}
