/*
 * Declares a command that can be run and awaited, with a CanExecute check that takes no parameter,
 * on top of ICommand.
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
