/*
 * Extends ICommand with an awaitable execute and a CanExecute overload that takes no parameter.
 */
using System.Threading.Tasks;
using System.Windows.Input;

namespace WinGuiV5.Model.Commands
{
    public interface IAsyncCommand : ICommand
    {
        Task ExecuteAsync(object parameter);

        bool CanExecute();
    }
}
