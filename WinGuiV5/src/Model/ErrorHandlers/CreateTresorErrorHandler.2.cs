/*
 * Maps failures from creating a tresor to dialogs. HandleError starts the async path without
 * waiting. A CoreException is sorted by its code, and anything else is reported as a ClientError
 * creation failure. The core and dialog services are fetched from the container once, at
 * construction.
 */
using System;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using SmartFormat;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Model.ErrorHandlers
{
    public class CreateTresorErrorHandler : IErrorHandler
    {
        private readonly ICoreService _coreService;
        private readonly IDialogService _dialogService;

        /// <summary>
        /// Requires both services to be registered in SimpleIoc before this handler is created.
        /// </summary>
        public CreateTresorErrorHandler()
        {
            _coreService = SimpleIoc.Default.GetInstance<ICoreService>();
            _dialogService = SimpleIoc.Default.GetInstance<IDialogService>();
        }

        public void HandleError(Exception ex)
        {
            // Callers return immediately, and the dialog appears later; FireAndForgetQuietAsync
            // receives the task.
            HandleErrorAsync(ex).FireAndForgetQuietAsync();
        }

        private async Task HandleErrorAsync(Exception ex)
        {
            if (ex is CoreException ce)
            {
                await HandleCoreExceptionAsync(ce);
                return;
            }

            await HandleUnknownErrorAsync(Error.Types.ErrorCode.ClientError);
        }

        private async Task HandleCoreExceptionAsync(CoreException ce)
        {
            // A quota failure explains the tresor limit instead of a generic failure, with NoError
            // passed as the code.
            if (ce.Error.Code == Error.Types.ErrorCode.QuotaExceeded)
            {
                // Read from the cached userspace state at handling time. For example, a cached
                // maximum of 5 is formatted into the limit message as its first argument.
                uint tresorLimit = _coreService.Cache.UserspaceState.MaximumTresorCount;

                await _dialogService.ShowMessageAsync(
                    Resources.FeatureLimit_BalloonTitle,
                    Properties.Resources.FeatureLimit_TresorLimit.FormatSmart(tresorLimit),
                    Resources.MessageBox_OK,
                    null,
                    Error.Types.ErrorCode.NoError,
                    false,
                    false,
                    null,
                    null,
                    MessageBoxIconTypes.Error,
                    null);
                return;
            }

            // A policy conflict gets its dedicated title and description, and carries the
            // PolicyConflict code.
            if (ce.Error.Code == Error.Types.ErrorCode.PolicyConflict)
            {
                await _dialogService.ShowMessageAsync(Resources.Tresor_Create_PolicyConflict, Resources.Tresor_Create_PolicyConflictDesc, Resources.MessageBox_OK, null, Error.Types.ErrorCode.PolicyConflict, false, false, null, null, MessageBoxIconTypes.Error, null);
                return;
            }

            // Any other core code reaches the generic creation-failure dialog, which keeps that
            // code.
            await HandleUnknownErrorAsync(ce.Error.Code);
        }

        private async Task HandleUnknownErrorAsync(Error.Types.ErrorCode code)
        {
            // Shared fallback. Non-core exceptions arrive here with ClientError, and core ones
            // with their own code.
            await _dialogService.ShowMessageAsync(Resources.Tresor_CreationFailed, Resources.Tresor_CreateFailed, Resources.MessageBox_OK, null, code, true, false, null, null, MessageBoxIconTypes.Error, null);
        }
    }
}
