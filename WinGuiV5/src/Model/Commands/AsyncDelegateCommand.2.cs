/*
 * Wraps an async delegate as an ICommand. CanExecute combines a busy flag with an optional
 * predicate, so a call made while a run is still awaited is ignored. ICommand.Execute starts
 * ExecuteAsync without awaiting it and passes the task, with the error handler, to
 * FireAndForgetSafeAsync. CanExecuteChanged is raised after each run that completes.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.Utilities;

namespace WinGuiV5.Model.Commands
{
    public class AsyncDelegateCommand : IAsyncCommand
    {
        /// <summary>
        /// Set for the length of an awaited execute; while it is true, CanExecute reports false.
        /// </summary>
        private bool isExecuting = false;
        private readonly Func<object, Task> execute;
        private readonly Func<bool> canExecute;
        private readonly IErrorHandler errorHandler;

        public event EventHandler CanExecuteChanged;

        public AsyncDelegateCommand(Func<object, Task> execute, Func<bool> canExecute = null, IErrorHandler errorHandler = null)
        {
            this.execute = execute;
            this.canExecute = canExecute;
            // When no handler is given, a CommonErrorHandler is used.
            this.errorHandler = errorHandler ?? new CommonErrorHandler();
        }

        public bool CanExecute()
        {
            try
            {
                // A null predicate counts as true. For example, an idle command with no predicate
                // gives true, and a busy command gives false whatever the predicate says.
                return (!this.isExecuting && (this.canExecute?.Invoke() ?? true));
            }
            catch (Exception e)
            {
                // A predicate that throws is logged and treated as not executable.
                App.Current.Logger.LogErrorAsync("A canExecute failed in AsyncDelegateCommand", e);
                return false;
            }
        }

        public async Task ExecuteAsync(object parameter)
        {
            if (!CanExecute())
            {
                return;
            }

            try
            {
                this.isExecuting = true;
                await this.execute(parameter);
            }
            finally
            {
                this.isExecuting = false;
            }

            // Reached only when execute completes normally; an exception passes through the
            // finally block, which clears the flag, and skips this event.
            this.RaiseCanExecuteChanged();
        }

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        // Implement explicit ICommand interface
        bool ICommand.CanExecute(object parameter)
        {
            return CanExecute();
        }

        void ICommand.Execute(object parameter)
        {
            this.ExecuteAsync(parameter).FireAndForgetSafeAsync(this.errorHandler);
        }
    }
}
