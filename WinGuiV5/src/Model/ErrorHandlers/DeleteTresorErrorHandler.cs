/*
 * Handles failures of tresor deletion. Only core exceptions produce any UI. A policy-conflict
 * error is delegated to the tresor service together with the metrics source; any other core error
 * shows a removal-failed message. Both dialogs are started without awaiting them.
 */
using System;
using GalaSoft.MvvmLight.Ioc;
using Zenlavo.AsyncApi.Messages.Error.Types;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Model.ErrorHandlers
{
	public class DeleteTresorErrorHandler : IErrorHandler
	{
		private readonly MetricsSource _metricsSource;
		private readonly ITresorService _tresorService;
		private readonly IDialogService _dialogService;

		public DeleteTresorErrorHandler(MetricsSource metricsSource)
		{
			_metricsSource = metricsSource;
			_tresorService = SimpleIoc.Default.GetInstance<ITresorService>();
			_dialogService = SimpleIoc.Default.GetInstance<IDialogService>();
		}

		public void HandleError(Exception e)
		{
			// Any other exception type is ignored: nothing is logged and no dialog is shown.
			if (!(e is Zenlavo.AsyncCore.ManagedWrapper.CoreException ce))
				return;

			if (ce.Error.Code == ErrorCode.AuditingPolicyRuleConflictNotSupportedTranslationPolicy)
			{
				TaskUtilities.FireAndForgetQuietAsync(_tresorService.ShowPermanentDeletionPolicyErrorDialogAsync(_metricsSource));
			}
			else
			{
				// The code shown is taken from GetErrorCodeOrNoError rather than read directly
				// from the error.
				TaskUtilities.FireAndForgetQuietAsync(_dialogService.ShowMessageAsync(Resources.Tresor_RemoveFailed, null, Resources.MessageBox_OK,
					errorCode: ce.GetErrorCodeOrNoError(), icon: MessageBoxIconTypes.Error));
			}
		}
	}
}
