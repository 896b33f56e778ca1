/*
 * Builds the title, messages and commands for a dialog shown when a sign-request operation is not
 * available to the user. The constructor picks one title and two messages (MessageForUpSell and
 * MessageForAssigned) from resources. When the user-space feature flag is on, the choice depends
 * only on whether a limit was reached; otherwise it depends on the operation. Each command closes
 * the dialog, then opens a web page, the account portal or a support contact.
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
using static Zenlavo.AsyncApi.Messages.Error.Types;
namespace WinGuiV5.ViewModel.SignRequest
{
    public class SignFeatureNotAvailableViewModel : DialogViewModel
    {
        private readonly ICoreService _coreService;

        public SignFeatureNotAvailableViewModel(ICoreService coreService, Types.Operation operation, bool isLimitReached = false)
        {
            _coreService = coreService;
            // UserSpaceState reads through _coreService.Cache, so the service must be set before
            // this check. With the flag on, isLimitReached true gives the limit-reached texts for
            // any operation. With the flag off, isLimitReached is ignored.
            if (UserSpaceState.HasPackaging2024VisibleFeatureFlag())
            {
                if(isLimitReached)
                {
                    Title = Resources.SignRequest_Dialog_LimitReached_Title;
                    MessageForUpSell = Resources.SignRequest_LicenseBased_Upsell_Dialog_LimitReached_Message;
                    MessageForAssigned = Resources.SignRequest_LicenseBased_Assigned_Dialog_LimitReached_Message;
                }
                else
                {
                    Title = Resources.SignRequest_NoFeature_Title_LicenseBased;
                    MessageForUpSell = Resources.SignRequest_Empty_Admin_Message_LicenseBased;
                    MessageForAssigned = Resources.SignRequest_Empty_Assigned_Message_LicenseBased;
                }
            }
            else
            {
                switch (operation)
                {
                    case Types.Operation.Create:
                        Title = Resources.SignRequest_CreateNotAvailable_Dialog_Title;
                        MessageForUpSell = Resources.SignRequest_CreateNotAvailable_Dialog_Message_Upsell;
                        MessageForAssigned = Resources.SignRequest_CreateNotAvailable_Dialog_Message_NotAvailable;
                        break;
                    case Types.Operation.Revoke:
                        Title = Resources.SignRequest_RevokeNotAvailable_Dialog_Title;
                        MessageForUpSell = Resources.SignRequest_RevokeNotAvailable_Dialog_Message_Upsell;
                        // Revoke, Delete and Close reuse the Create "not available" text for
                        // assigned users, and Delete and Close reuse the Revoke upsell text; only
                        // the title differs per operation.
                        MessageForAssigned = Resources.SignRequest_CreateNotAvailable_Dialog_Message_NotAvailable;
                        break;
                    case Types.Operation.Delete:
                        Title = Resources.SignRequest_DeleteNotAvailable_Dialog_Title;
                        MessageForUpSell = Resources.SignRequest_RevokeNotAvailable_Dialog_Message_Upsell;
                        MessageForAssigned = Resources.SignRequest_CreateNotAvailable_Dialog_Message_NotAvailable;
                        break;
                    case Types.Operation.Close:
                        Title = Resources.SignRequest_CloseNotAvailable_Dialog_Title;
                        MessageForUpSell = Resources.SignRequest_RevokeNotAvailable_Dialog_Message_Upsell;
                        MessageForAssigned = Resources.SignRequest_CreateNotAvailable_Dialog_Message_NotAvailable;
                        break;
                    default:
                        // Reached only by a value outside the four named members, such as an int
                        // cast to Operation.
                        throw new ArgumentOutOfRangeException(nameof(operation), operation, null);
                }
            }

            LearnMoreCommand = new DelegateCommand(LearnMoreAction);
            TryCommand = new AsyncDelegateCommand(TryActionAsync);
            ContactSupportCommand = new AsyncDelegateCommand(ContactSupportActionAsync);
            // PurchaseCommand and TryCommand share the same handler, so both open the portal trial
            // page.
            PurchaseCommand = new AsyncDelegateCommand(TryActionAsync);
        }
        /// <summary>
        /// Read from the cache on each access rather than stored, so it reflects the current cache
        /// state.
        /// </summary>
        public UserspaceState UserSpaceState => _coreService.Cache.UserspaceState;
        public string Title { get; }
        public string MessageForAssigned { get; }
        public string MessageForUpSell { get; }
        public ICommand LearnMoreCommand { get; }
        public ICommand TryCommand { get; }
        public ICommand PurchaseCommand { get; }
        public ICommand RequestAccessCommand { get; }
        public ICommand ContactSupportCommand { get; }

        private void LearnMoreAction(object a)
        {
            CloseDialog();
            // The dialog closes before the browser opens.
            CommonUtils.NavigateToWebsite("https://securevault.example/r/esignature", UTMsource.App);
        }
        private async Task ContactSupportActionAsync(object a)
        {
            // Closing is sent to the GUI thread before the support contact is awaited.
            DispatcherExtensions.RunOnGui(CloseDialog);
            await CommonUtils.ContactSupportAsync("", ErrorCode.NotSet);
        }

        private async Task TryActionAsync(object a)
        {
            DispatcherExtensions.RunOnGui(CloseDialog);
            // Asks the core for the portal URL of the e-sign subpage; Item1 of the returned tuple
            // holds the result.
            var portalUrl = (await _coreService.Core.GetAccountPortalUrlAsync(GetAccountPortalUrl.Types.Subpage.Esign).CallAsync<GetAccountPortalUrlResult, Url>()).Item1;
            if (portalUrl == null)
            {
                // The dialog is already closed here, so a null result leaves nothing open and
                // shows nothing.
                return;
            }

            // Adds open-esign-trial=Upsell to the portal URL's query; new Uri throws if the
            // returned URL is not well formed.
            CommonUtils.NavigateToWebsite(new Uri(portalUrl.Url_).ExtendQuery(new Dictionary<string, string> { { "open-esign-trial", "Upsell" } }).ToString(), UTMsource.App);
        }
        /// <summary>
        /// Nested so the enum is referenced as Types.Operation.
        /// </summary>
        public class Types
        {
            public enum Operation { Create, Revoke, Delete, Close }
        }
    }
    internal class SignFeatureNotAvailableViewModelDesignTime : SignFeatureNotAvailableViewModel
    {
        /// <summary>
        /// Uses the Create operation and the default isLimitReached of false, with no core service.
        /// </summary>
        public SignFeatureNotAvailableViewModelDesignTime() : base(null, Types.Operation.Create)
        {
        }
    }
}
