/*
 * Turns failures from creating a tresor into specific dialogs. HandleError starts the asynchronous
 * handling without awaiting it. The too-many-tresors code shows a feature-limit message containing
 * the cached maximum tresor count. The policy-conflict code shows its own message. Non-core
 * exceptions and any other core codes fall back to a generic creation-failed dialog that carries
 * the error code. The needed services are resolved from the container when the handler is
 * constructed.
 */
using System;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using Zenlavo.AsyncApi.Messages.Error.Types;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;
using SmartFormat;

namespace WinGuiV5.Model.ErrorHandlers
{
    public class CreateTresorErrorHandler : IErrorHandler
    {
        private readonly ICoreService _coreService;
        private readonly IDialogService _dialogService;

        public void HandleError(Exception ex)
        {
            // Returns at once, so the caller is not blocked while the dialog is open. Faults from
            // the dialog task are handled by the quiet fire-and-forget helper.
            TaskUtilities.FireAndForgetQuietAsync(HandleErrorAsync(ex));
        }

        private async Task HandleErrorAsync(Exception ex)
        {
            if (ex is CoreException ce)
            {
                await HandleCoreExceptionAsync(ce);
            }
            else
            {
                // A non-core exception has no error code, so Unknown is reported.
                await HandleUnknownErrorAsync(ErrorCode.Unknown);
            }
        }

        private async Task HandleCoreExceptionAsync(CoreException ce)
        {
            if (ce.Error.Code == ErrorCode.TooManyTresorsForUser)
            {
                // The limit is read from the cached userspace state at the time of the error. For
                // example, with MaximumTresorCount 5 the message is formatted with 5.
                uint tresorLimit = _coreService.Cache.UserspaceState.MaximumTresorCount;

                // Passes ErrorCode.NoError instead of the actual code, because the limit message
                // explains the failure itself.
                await _dialogService.ShowMessageAsync(Resources.FeatureLimit_BalloonTitle,
                    Resources.FeatureLimit_TresorLimit.FormatSmart(tresorLimit),
                    Resources.MessageBox_OK, null, ErrorCode.NoError, false, icon: MessageBoxIconTypes.Error);
            }
            else if (ce.Error.Code == ErrorCode.AuditingPolicyRuleConflictNotSupportedTranslationPolicy)
            {
                await _dialogService.ShowMessageAsync(Resources.Tresor_Create_PolicyConflict,
                    Resources.Tresor_Create_PolicyConflictDesc,
                    Resources.MessageBox_OK, null, ErrorCode.AuditingPolicyRuleConflictNotSupportedTranslationPolicy, false,
                    icon: MessageBoxIconTypes.Error);
            }
            else
            {
                await HandleUnknownErrorAsync(ce.Error.Code);
            }
        }

        private async Task HandleUnknownErrorAsync(ErrorCode code)
        {
            await _dialogService.ShowMessageAsync(Resources.Tresor_CreationFailed, Resources.Tresor_CreateFailed,
                Resources.MessageBox_OK, errorCode: code, icon: MessageBoxIconTypes.Error);
        }

        /// <summary>
        /// Services are resolved here, so they must be registered in the container before the
        /// handler is created.
        /// </summary>
        public CreateTresorErrorHandler()
        {
            _coreService = SimpleIoc.Default.GetInstance<ICoreService>();
            _dialogService = SimpleIoc.Default.GetInstance<IDialogService>();
        }
    }
}
