/*
 * Wraps an asynchronous delegate and an optional predicate as a WPF ICommand. Exceptions from
 * either are logged through App.Current.Logger rather than passed to the caller. Listeners are
 * told to re-query CanExecute only when RaiseCanExecuteChanged is called.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace WinGuiV5.Model
{
    public class AsyncDelegateCommand : ICommand
    {
        private readonly Predicate<object> _canExecute;

        private readonly Func<object, Task> _execute;

        public event EventHandler CanExecuteChanged;

        public AsyncDelegateCommand(Func<object, Task> execute) : this(execute, null)
        { }

        public AsyncDelegateCommand(Func<object, Task> execute, Predicate<object> canExecute)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public bool CanExecute(object parameter)
        {
            try
            {
                // A null predicate means the command is always enabled.
                return _canExecute == null || _canExecute(parameter);
            }
            catch (Exception e)
            {
                App.Current.Logger.LogError("A delegate execution failed.", e);
                return false;
            }
        }

        public void Execute(object parameter)
        {
            try
            {
                // The returned Task is not awaited, so Execute returns as soon as the delegate
                // first yields. Only exceptions thrown before that point reach the catch below.
                _execute(parameter);
            }
            catch (Exception e)
            {
                App.Current.Logger.LogError("A delegate execution failed.", e);
            }
        }

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
