/*
 * Exposes one bindable command, RenameItemCommand, and nothing else.
 */
using System.Windows.Input;

namespace WinGuiV5.ViewModel
{
    public interface IResolveInvalidNamesViewModel
    {
        ICommand RenameItemCommand { get; }
    }
}
