/*
 * Wraps an asynchronous delegate as a command that refuses to start again while a previous run is
 * still in progress. CanExecute combines a private busy flag with an optional predicate.
 * ExecuteAsync sets the flag around the awaited delegate and notifies listeners after a successful
 * run. The ICommand.Execute entry point starts ExecuteAsync without awaiting it and routes any
 * fault to the configured error handler.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using WinGuiV5.Utilities;
using WinGuiV5.Model.ErrorHandlers;

namespace WinGuiV5.Model.Commands
{
    public class AsyncDelegateCommand : IAsyncCommand
    {
        /// <summary>
        /// True only while the delegate's task is pending. CanExecute then reports false, so an
        /// invocation that arrives during the await is dropped.
        /// </summary>
        private bool isExecuting;
        private readonly Func<object, Task> execute;
        private readonly Func<bool> canExecute;
        private readonly IErrorHandler errorHandler;

        public event EventHandler CanExecuteChanged;

        public AsyncDelegateCommand(Func<object, Task> execute, Func<bool> canExecute = null, IErrorHandler errorHandler = null)
        {
            isExecuting = false;

            this.execute = execute;
            this.canExecute = canExecute;
            // Without an explicit handler a CommonErrorHandler is used, so faults from the
            // fire-and-forget path always have a destination.
            this.errorHandler = errorHandler ?? new CommonErrorHandler();
        }

        public bool CanExecute()
        {
            try
            {
                // A missing predicate counts as enabled. If the predicate throws, the exception is
                // logged and the command reports disabled instead of propagating.
                return !isExecuting && (canExecute?.Invoke() ?? true);
            }
            catch (Exception ex)
            {
                App.Current.Logger.LogErrorAsync("A canExecute failed in AsyncDelegateCommand", ex);

                return false;
            }
        }

        public async Task ExecuteAsync(object parameter)
        {
            // A call made while running or disabled returns immediately and is not queued.
            if (!CanExecute())
                return;

            try
            {
                isExecuting = true;
                await execute(parameter);
            }
            finally
            {
                // The finally block clears the flag even when the delegate throws. In that case
                // the exception propagates past the RaiseCanExecuteChanged call below, so
                // listeners are only notified after a successful run.
                isExecuting = false;
            }

            RaiseCanExecuteChanged();
        }

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        #region ICommand implementation

        bool ICommand.CanExecute(object parameter) => CanExecute();

        void ICommand.Execute(object parameter) => TaskUtilities.FireAndForgetSafeAsync(ExecuteAsync(parameter), errorHandler);

        #endregion
    }
}
