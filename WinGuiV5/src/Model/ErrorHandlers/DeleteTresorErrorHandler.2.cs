/*
 * Reports failures from deleting a tresor. Only CoreException is acted on, and other exceptions
 * return without any log or dialog. A policy conflict is handed to the tresor service's
 * permanent-deletion dialog with the stored metrics source. Every other code shows a
 * removal-failed message. Neither call is awaited.
 */
using GalaSoft.MvvmLight.Ioc;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Properties;
using WinGuiV5.ViewModel;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using System;

namespace WinGuiV5.Model.ErrorHandlers
{
    public class DeleteTresorErrorHandler : IErrorHandler
    {
        private readonly MetricsSource _metricsSource;
        private readonly ITresorService _tresorService;
        private readonly IDialogService _dialogService;

        /// <summary>
        /// The metrics source is kept for the policy-conflict dialog. Both services come from
        /// SimpleIoc and must already be registered.
        /// </summary>
        public DeleteTresorErrorHandler(MetricsSource metricsSource)
        {
            _metricsSource = metricsSource;
            _tresorService = SimpleIoc.Default.GetInstance<ITresorService>();
            _dialogService = SimpleIoc.Default.GetInstance<IDialogService>();
        }

        public void HandleError(Exception e)
        {
            if (!(e is CoreException coreException))
            {
                return;
            }

            if (coreException.Error.Code == Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode.PolicyConflict)
            {
                _tresorService.ShowPermanentDeletionPolicyErrorDialogAsync(_metricsSource).FireAndForgetQuietAsync();
                return;
            }

            // GetErrorCodeOrNoError supplies the code shown in the dialog.
            _dialogService.ShowMessageAsync(Resources.Tresor_RemoveFailed, null, Resources.MessageBox_OK, null, coreException.GetErrorCodeOrNoError(), true, false, null, null, MessageBoxIconTypes.Error, null).FireAndForgetQuietAsync();
        }
    }
}
