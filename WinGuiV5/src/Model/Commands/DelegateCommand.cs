/*
 * Synchronous counterpart of the async command: it wraps an Action<object> behind the same
 * busy-flag guard. The logger and error handler are resolved lazily from the SimpleIoc container
 * on first use. Execute catches exceptions from the delegate and passes them to the error handler.
 * It then raises CanExecuteChanged whether the delegate ran or not.
 */
using GalaSoft.MvvmLight.Ioc;
using System;
using System.Windows.Input;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.Services.ErrorHandler;

namespace WinGuiV5.Model.Commands
{
    public class DelegateCommand : ICommand
    {
        private ILogger Logger => _logger.Value;
        private IErrorHandler ErrorHandler => _errorHandler.Value;

        private readonly Lazy<IErrorHandler> _errorHandler;
        private readonly Action<object> _execute;
        private readonly Func<bool> _canExecute;
        private bool _isExecuting;

        public event EventHandler CanExecuteChanged;
        /// <summary>
        /// Resolved only when it is first needed, which is when the predicate throws inside
        /// CanExecute.
        /// </summary>
        private readonly Lazy<ILogger> _logger = new(() => SimpleIoc.Default.GetInstance<ILogger>());

        public DelegateCommand(Action<object> execute, Func<bool> canExecute = null, IErrorHandler errorHandler = null)
        {
            _isExecuting = false;

            _execute = execute;
            _canExecute = canExecute;

            // Resolution is deferred until the first error. An explicitly passed handler takes
            // precedence over the container's common handler.
            _errorHandler = new Lazy<IErrorHandler>(() => errorHandler ?? SimpleIoc.Default.GetInstance<IErrorHandlerService>().GetCommonErrorHandler());
        }

        public bool CanExecute(object parameter)
        {
            try
            {
                // The busy flag blocks re-entry if the delegate synchronously triggers this
                // command again. A null predicate means the command is enabled.
                return !_isExecuting && (_canExecute?.Invoke() ?? true);
            }
            catch (Exception ex)
            {
                Logger.LogErrorAsync("A canExecute failed in DelegateCommand", ex);

                return false;
            }
        }

        public void Execute(object parameter)
        {
            if (CanExecute(parameter))
            {
                try
                {
                    _isExecuting = true;
                    _execute(parameter);
                }
                catch (Exception ex)
                {
                    ErrorHandler.HandleError(ex);
                }
                finally
                {
                    _isExecuting = false;
                }
            }

            // Raised even when CanExecute returned false and after a handled exception, so bound
            // controls re-query their state in every case.
            RaiseCanExecuteChanged();
        }

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
