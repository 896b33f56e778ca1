/*
 * Command that runs its action only while it is not already running and while its optional
 * predicate allows it. Any exception from the action goes to an error handler instead of escaping.
 */
using System;
using System.Windows.Input;
using WinGuiV5.Model.ErrorHandlers;

namespace WinGuiV5.Model.Commands
{
    public class DelegateCommand : ICommand
    {
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// True while execute runs, which makes CanExecute false, so a nested Execute call from
        /// inside the action is ignored.
        /// </summary>
        private bool isExecuting;
        private readonly Action<object> execute;
        private readonly Func<bool> canExecute;

        private readonly IErrorHandler errorHandler;

        public DelegateCommand(Action<object> execute, Func<bool> canExecute = null, IErrorHandler errorHandler = null)
        {
            this.execute = execute;
            this.canExecute = canExecute;
            this.errorHandler = errorHandler ?? new CommonErrorHandler();
        }

        public bool CanExecute(object parameter)
        {
            try
            {
                // The predicate ignores the command parameter; without a predicate the command is
                // enabled whenever it is not running.
                return !isExecuting && (canExecute?.Invoke() ?? true);
            }
            catch (Exception ex)
            {
                App.Current.Logger.LogErrorAsync("A canExecute failed in DelegateCommand", ex);
                return false;
            }
        }

        public void Execute(object parameter)
        {
            if (!CanExecute(parameter))
            {
                return;
            }

            try
            {
                isExecuting = true;
                execute(parameter);
            }
            catch (Exception ex)
            {
                errorHandler.HandleError(ex);
            }
            finally
            {
                isExecuting = false;
            }
            // Raised after the flag is reset so bound controls query CanExecute again; the start
            // of execution is not announced.
            RaiseCanExecuteChanged();
        }

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
