/*
 * Handles the signing-request actions of the interface: jumping to and selecting a request,
 * warning about oversized PDFs, opening the create dialog, and opening account portal pages or
 * mail drafts for upgrades and access. Each public method works on its own from the cached user
 * space state, reading license flags, e-sign credit counts, the file size limit and the domain
 * owner from it. ShowCreateDialogAsync runs ordered checks to pick a dialog. It reaches the create
 * dialog only when signing is enabled, credits remain and the web view runtime is installed.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Threading;
using SmartFormat;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model;
using WinGuiV5.Properties;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Utilities.CollectionExtensions;
using WinGuiV5.ViewModel;
using WinGuiV5.ViewModel.SignRequest;
using SourceCreate = WinGuiV5.ViewModel.SignRequest.SourceCreate;
using SourceNavigation = WinGuiV5.ViewModel.SignRequest.SourceNavigation;
using TresorId = Zenlavo.AsyncCore.ManagedWrapper.TresorId;
using WinGuiV5.ViewModel.Share.Refactor;


namespace WinGuiV5.Services
{
    public class SignRequestService : ISignRequestService
    {
        private readonly INavigationService _navigationService;
        private readonly IMainService _mainService;
        private readonly IWindowService _windowService;
        private readonly ICoreService _coreService;
        private readonly IDialogService _dialogService;
        private readonly ILoginService _loginService;
        /// <summary>
        /// Read from the core cache on every access, so each check sees the current state.
        /// </summary>
        public UserspaceState UserSpaceState => _coreService.Cache.UserspaceState;

        public SignRequestService(INavigationService navigationService, IMainService mainService, IWindowService windowService, ICoreService coreService, IDialogService dialogService, ILoginService loginService)
        {
            _navigationService = navigationService;
            _mainService = mainService;
            _windowService = windowService;
            _coreService = coreService;
            _dialogService = dialogService;
            _loginService = loginService;
        }
        
        public void NavigateAndSelectItem(Id linkId, SourceNavigation source = SourceNavigation.Unknown)
        {
            // The async navigation is started without being awaited, so callers return immediately
            // and never see its result.
            NavigateAndSelectItemAsync(linkId,source).FireAndForgetQuietAsync();
        }

        private async Task NavigateAndSelectItemAsync(Id linkId, SourceNavigation source)
        {
            // Navigation is skipped when the sign requests page is already current, so that page's
            // view model is used for the selection below.
            if (_navigationService.CurrentSubPageKey != "SignRequests")
            {
                await _navigationService.NavigateAsync("SignRequests", source);
            }

            _mainService.MainModel.MainWindowVm.SignRequestSelected = true;

            var vm = _navigationService.CurrentPageViewModel as SignRequestViewModel;
            // If the current page view model is not a SignRequestViewModel, the window is not
            // shown or activated and nothing is selected, though the selection flag above has
            // already been set.
            if (vm == null)
            {
                return;
            }

            _windowService.ShowAndActivate();
            vm.SelectAndScrollToItem(linkId);
        }

        public async Task<bool> CheckForTooLargePdfAndShowWarningAsync(ulong size = 0, bool ignoreCheck = false)
        {
            // Returns true without a dialog when the size is within the limit, so the default size
            // of 0 always passes. ignoreCheck=true forces the warning whatever the size. After the
            // warning the method always returns false, and a true dialog result also opens the
            // upgrades page.
            if (!ignoreCheck && size <= UserSpaceState.MaximumLiveLinkFileSize)
            {
                return true;
            }

            var dialogResult = await DispatcherExtensions.RunOnGuiAsync(()=> _dialogService.ShowMessageWarningAsync(Resources.CreateSignRequest_LargeFile_Title, Resources.MessageBox_Upgrade, Resources.CreateSignRequest_LargeFile_Message.FormatSmart(UserSpaceState.MaximumLiveLinkFileSize.FormatBytes("MB")), Resources.MessageBox_OK));
            if (dialogResult == true)
            {
                await _loginService.NavigateToAccountPortalAsync(Zenlavo.AsyncApi.Messages.GetAccountPortalUrl.Types.Subpage.UpgradesAndUpsell);
            }

            return false;
        }

        public async Task ShowCreateDialogAsync(TresorId tresorId = default, string relPathCloudSource = "", string relPathLocalSource = "", SourceCreate source = SourceCreate.Unknown)
        {
            // Checks run in order, and the first that fails shows its dialog and returns: signing
            // disabled, then no credits of either kind, then no web view runtime. The 2024
            // packaging flag selects the license-based dialog variants, and isAssignedUser chooses
            // between the assigned and upsell wrappers.
            var is2024Package = UserSpaceState.HasPackaging2024VisibleFeatureFlag();
            var isAssignedUser = UserSpaceState.IsAssignedUser();
            if (!UserSpaceState.IsSimpleDocumentSigningEnabled())
            {
                if (is2024Package)
                {
                    var notAvailableModel = new SignLicenseBasedNotAvailableViewModel(_coreService, this, isAssignedUser);

                    await _dialogService.ShowDialogAsync(
                        isAssignedUser ? new SignLicenseBasedFeatureNotAvailableAssignedWrapper(notAvailableModel) : new SignLicenseBasedFeatureNotAvailableUpsellWrapper(notAvailableModel),
                        new DialogParameters().Init());
                }
                else
                {
                    var notAvailableViewModel = new SignFeatureNotAvailableViewModel(_coreService, SignFeatureNotAvailableViewModel.Types.Operation.Create);

                    await _dialogService.ShowDialogAsync(isAssignedUser
                            ? new SignFeatureNotAvailableAssignedWrapper(notAvailableViewModel)
                            : new SignFeatureNotAvailableUpSellWrapper(notAvailableViewModel),
                        new DialogParameters().Init());
                }

                return;
            }

            // A missing EsignState counts as zero of both kinds. The block runs only when both
            // counts are zero, so 0 simple and 3 qualified credits still reach the create dialog.
            if ((UserSpaceState.EsignState?.AvailableSimpleEsignCount ?? 0) == 0 && (UserSpaceState.EsignState?.AvailableQualifiedEsignCount ?? 0) == 0)
            {
                if (is2024Package)
                {
                    // This uses the same view model type as the not-available case, with a fourth
                    // argument of true, shown in the limit-reached wrapper.
                    var notAvailableModel = new SignLicenseBasedNotAvailableViewModel(_coreService, this, isAssignedUser, true);

                    await _dialogService.ShowDialogAsync(new SignLicenseBasedLimitReachedWrapper(notAvailableModel), new DialogParameters().Init());
                }
                else
                {
                    var noCreditsViewModel = SimpleIoc.Default.GetInstance<SignFeatureLimitReachedViewModel>();

                    await _dialogService.ShowDialogAsync(isAssignedUser
                            ? new SignFeatureLimitReachedAssignedWrapper(noCreditsViewModel)
                            : new SignFeatureLimitReachedUpSellWrapper(noCreditsViewModel),
                        new DialogParameters().Init());
                }

                return;
            }

            if (!MainModel.IsWebViewInstalled())
            {
                var dialogResult = await _dialogService.ShowMessageAsync(Resources.SignRequest_WebView2NotInstalled_Dialog_Title, Resources.SignRequest_WebView2NotInstalled_Dialog_Message, Resources.Common_LearnMore, Resources.MessageBox_Cancel);
                // A true result opens the fixed help link in the browser. Either way, no create
                // dialog is shown.
                if (dialogResult == true)
                {
                    CommonUtils.NavigateToWebsite("https://vendor.example/r/esignature");
                }
                return;
            }

            await _dialogService.ShowDialogAsync(SimpleIoc.Default.GetInstance<SignRequestCreateViewModel>(true).Also(model =>
            {
                // Initialization precedence: a local path wins. A cloud source needs both a
                // non-default tresor id and a path. Otherwise the welcome step is shown.
                if (relPathLocalSource.IsNotNullOrEmpty())
                {
                    model.ShowLocalSourceInit(relPathLocalSource, source);
                    return;
                }
                if (tresorId != default(TresorId) && relPathCloudSource.IsNotNullOrEmpty())
                {
                    model.ShowCloudSourceInit(tresorId, relPathCloudSource, source);
                    return;
                }

                model.ShowWelcomeInit(source);
            }), new DialogParameters{TopOffset = 12, BottomOffset = 24, AreButtonsVisible = false, NewDesign =  false, IsFullSize = false}.Init());
        }

        public async Task PurchaseActionAsync()
        {
            // If the call yields no result, nothing is opened. Otherwise an extra query parameter
            // is added to the upgrade URL before it is opened in the browser.
            var purchaseUrl = (await _coreService.Core.GetAccountPortalUrlAsync(Zenlavo.AsyncApi.Messages.GetAccountPortalUrl.Types.Subpage.Upgrade).CallAsync()).result ?? null;
            if (purchaseUrl == null)
            {
                return;
            }

            CommonUtils.NavigateToWebsite(new Uri(purchaseUrl.Url_).ExtendQuery(new Dictionary<string, string>
            {
                {"open-esign-licensebased", "Upsell"},
            }).ToString());
        }

        public async Task AssignActionAsync()
        {
            // Same lookup for the packaging users page. The URL is parsed as a Uri and opened as
            // its string form, so a malformed URL throws UriFormatException.
            var assignUrl = (await _coreService.Core.GetAccountPortalUrlAsync(Zenlavo.AsyncApi.Messages.GetAccountPortalUrl.Types.Subpage.PackagingUsers).CallAsync()).result ?? null;
            if (assignUrl == null)
            {
                return;
            }

            CommonUtils.NavigateToWebsite(new Uri(assignUrl.Url_).ToString());
        }
        public void RequestAccessAction()
        {
            // SmartFormat fills the template's named placeholders from the anonymous object's
            // properties. The code expects a domain owner to be set; the ! does not check for
            // null.
            var mailBody = Resources.EsignQES_Request_Access_Email_Body.FormatSmart(new
            {
                DomainOwnerName = UserSpaceState.DomainOwner!.GetDisplayName(),
                OwnerTeamName = UserSpaceState.GetDisplayName(),
            });
            var subject = Resources.EsignQES_Request_Access_Email_Subject;

            // Opens a mail draft addressed to the domain owner, with the localized subject and the
            // filled-in body.
            CommonUtils.MailtoEmailAddress(UserSpaceState.DomainOwner.Email, subject, mailBody);

        }

        public void RequestSignaturesAction()
        {
            // Same flow as RequestAccessAction, but with the signatures request template and
            // subject.
            var mailBody = Resources.EsignQES_Request_Signatures_Email_Body.FormatSmart(new
            {
                DomainOwnerName = UserSpaceState.DomainOwner!.GetDisplayName(),
                OwnerTeamName = UserSpaceState.GetDisplayName(),
            });
            var subject = Resources.EsignQES_Request_Signatures_Email_Subject;

            CommonUtils.MailtoEmailAddress(UserSpaceState.DomainOwner.Email, subject, mailBody);
        }
    }
}
