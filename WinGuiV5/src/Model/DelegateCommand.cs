/*
 * Adapts an action and an optional predicate to WPF's ICommand. Exceptions from either are logged
 * through the application logger instead of propagating, and a throwing predicate reports the
 * command as unavailable. CanExecuteChanged fires only when RaiseCanExecuteChanged is called.
 */
namespace WinGuiV5.Model
{
    using System;
    using System.Windows.Input;

    public class DelegateCommand : ICommand
    {
        private readonly Predicate<object> _canExecute;

        private readonly Action<object> _execute;

        public event EventHandler CanExecuteChanged;

        public DelegateCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        public DelegateCommand(Action<object> execute, Predicate<object> canExecute)
        {
            this._execute = execute;
            this._canExecute = canExecute;
        }

        public bool CanExecute(object parameter)
        {
            try
            {
                // Without a predicate the command is always executable.
                if (_canExecute == null)
                    return true;

                return _canExecute(parameter);
            }
            catch (Exception ex)
            {
                App.Current.Logger.LogError("A delegate execution failed.", ex);
                return false;
            }
        }

        public void Execute(object parameter)
        {
            try
            {
                _execute(parameter);
            }
            catch (Exception ex)
            {
                // The exception is swallowed after logging, so callers of Execute never see a
                // failure.
                App.Current.Logger.LogError("A delegate execution failed.", ex);
            }
        }

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
