/*
 * Backs the dialog shown when a signing limit is reached. Both commands close the dialog before
 * opening a browser page. The trial command first asks the core service for an account portal URL
 * and adds a query parameter to it. The two wrapper types hold the same view model under distinct
 * types.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;

namespace WinGuiV5.ViewModel.SignRequest
{
    public class SignFeatureLimitReachedViewModel : DialogViewModel
    {
        private readonly ICoreService _coreService;
        public ICommand LearnMoreCommand { get; }
        public ICommand TryCommand { get; }

        public SignFeatureLimitReachedViewModel(ICoreService coreService)
        {
            _coreService = coreService;
            LearnMoreCommand = new DelegateCommand(LearnMoreAction);
            TryCommand = new AsyncDelegateCommand(TryActionAsync);
        }

        /// <summary>
        /// The dialog is closed before navigating, so the browser opens with it already gone.
        /// </summary>
        private void LearnMoreAction(object a)
        {
            CloseDialog();
            CommonUtils.NavigateToWebsite("https://vendor.example/r/esignature", UTMsource.App);
        }

        private async Task TryActionAsync(object a)
        {
            // Closing is sent to the GUI thread because this command runs asynchronously. It
            // happens before the core call, so the dialog closes even when no URL comes back.
            DispatcherExtensions.RunOnGui(CloseDialog);
            var (response, _) = await _coreService.Core.GetAccountPortalUrlAsync(GetAccountPortalUrl.Types.Subpage.ProPromotion).CallAsync<GetAccountPortalUrlResult, Url>();
            if (response == null)
            {
                return;
            }
            // On success, open-esign-trial=Upsell is merged into the portal URL's query before the
            // browser opens it.
            CommonUtils.NavigateToWebsite(new Uri(response.Url_).ExtendQuery(new Dictionary<string, string>
            {
                {"open-esign-trial", "Upsell"}
            }).ToString(), UTMsource.App);
        }
    }

    internal class SignFeatureLimitReachedViewModelDesignTime : SignFeatureLimitReachedViewModel
    {
        public SignFeatureLimitReachedViewModelDesignTime() : base(null)
        { }
    }

    public class SignFeatureLimitReachedUpSellWrapper : ViewModelBase, IWrapper
    {
        public ViewModelBase Item { get; }

        public SignFeatureLimitReachedUpSellWrapper(SignFeatureLimitReachedViewModel item)
        {
            Item = item;
        }
    }

    public class SignFeatureLimitReachedAssignedWrapper : ViewModelBase, IWrapper
    {
        public ViewModelBase Item { get; }

        public SignFeatureLimitReachedAssignedWrapper(SignFeatureLimitReachedViewModel item)
        {
            Item = item;
        }
    }
}
