/*
 * Decides which one-time popup to show: an e-signature what's-new, a generic what's-new tied to a
 * build number, or a signing coach mark. It also starts the file-request and pending-files
 * tutorials. Persisted flags and the last-shown version in GlobalData record what has appeared, so
 * each popup is shown once. ShowWhatsNewIfNeededAsync checks the candidates in priority order
 * under a reentrancy flag. When the generic what's-new is due but CanShowInvitationLinkV3WhatsNew
 * is false, it subscribes to UserspaceStateEvent and reruns the check on every event, then
 * unsubscribes once the popup is shown. Dialogs run on the GUI dispatcher at ApplicationIdle
 * priority.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;
using GalaSoft.MvvmLight.Ioc;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Model;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.View.Tutorials;
using WinGuiV5.ViewModel.WhatsNew;
using WinGuiV5.Properties;

namespace WinGuiV5.Services.WhatsNew
{
    public class WhatsNewService : IWhatsNewService
    {
        private const uint GenericWhatsNewBuildNumber = 4581;
        private readonly ICoreService _coreService;
        private readonly IDialogService _dialogService;
        private readonly WinGuiV5.View.Tutorials.CreateFileRequestTutorial _createFrTutorial;
        private readonly WinGuiV5.View.Tutorials.FileRequestCreatedTutorial _frCreatedTutorial;
        private readonly WinGuiV5.View.Tutorials.AcceptPendingFilesEmailTutorial _acceptPendingFilesEmailTutorial;
        private readonly WinGuiV5.ZenlavoModel.GlobalData _globalData;
        private readonly ILogger _log;
        private readonly IVersionNumberService _versionNumberService;
        private readonly IExperimentalsService _experimentalsService;
        private readonly ISignRequestService _signRequestService;
        private readonly WinGuiV5.View.Tutorials.SignRequestTutorial _signRequestTutorial;

        /// <summary>
        /// Set before the first await and cleared in finally, so a call that arrives while a check
        /// awaits a dialog returns at once without checking.
        /// </summary>
        private bool _isCheckingInProgress;

        /// <summary>
        /// Keeps HandleUserspaceStateEvent attached at most once, however many checks end in the
        /// waiting branch.
        /// </summary>
        private bool _subscribedForUserspaceChanges = false;

        public WhatsNewService(IVersionNumberService versionNumberService, IWindowService windowService, IDialogService dialogService, ILogger log, ICoreService coreService, IExperimentalsService experimentalsService, ISignRequestService signRequestService, WinGuiV5.View.Tutorials.SignRequestTutorial signRequestTutorial)
        {
            _versionNumberService = versionNumberService;
            _signRequestService = signRequestService;
            _dialogService = dialogService;
            _log = log;
            _coreService = coreService;
            _experimentalsService = experimentalsService;
            _globalData = App.Current.Global.GlobalSpecificData;
            _createFrTutorial = new CreateFileRequestTutorial(windowService);
            _frCreatedTutorial = new FileRequestCreatedTutorial(windowService);
            _acceptPendingFilesEmailTutorial = new AcceptPendingFilesEmailTutorial(windowService);
            _signRequestTutorial = signRequestTutorial;
        }

        /// <summary>
        /// Shared by every generic popup. No cancel text is set, so only the OK button text is
        /// supplied.
        /// </summary>
        private readonly GenericWhatsNewViewModel.NavigationParameters _genericWhatsNewParameters = new GenericWhatsNewViewModel.NavigationParameters
        {
            AnimationPath = "animations/shared_folder_links",
            AnimationLength = 175,
            Title = Properties.Resources.WhatsNew_InvitationLinksNextGenFolders_Title,
            Description = Properties.Resources.WhatsNew_InvitationLinksNextGenFolders_Description,
            OkButtonText = Properties.Resources.WhatsNew_Okay,
            LearnMoreUrl = string.Empty,
            MetricsCampaign = "nextgenfolderinvitationlink"
        };


        /// <summary>
        /// Reruns the whole check on each userspace update without awaiting it. The reentrancy flag
        /// drops events that arrive during a running check.
        /// </summary>
        private void HandleUserspaceStateEvent(Zenlavo.AsyncCore.ManagedWrapper.CoreBase core, Zenlavo.AsyncCore.ManagedWrapper.ProtoWrapper<Zenlavo.AsyncApi.Messages.UserspaceState> arg)
        {
            TaskUtilities.FireAndForgetQuietAsync(ShowWhatsNewIfNeededAsync());
        }

        /// <summary>
        /// At most one popup is shown per call, in this order: QES, then generic, then the sign
        /// coach mark. forcedQes shows QES unless forcedGeneral is set. forcedGeneral skips QES and
        /// bypasses the version test, but still waits for CanShowInvitationLinkV3WhatsNew.
        /// </summary>
        public async Task ShowWhatsNewIfNeededAsync(bool forcedQes = false, bool forcedGeneral = false)
        {
            // An open dialog skips the check entirely. Nothing schedules a retry here; a later
            // event or call must trigger it.
            if (_dialogService.IsAnyDialogOpened() || _isCheckingInProgress)
                return;

            _isCheckingInProgress = true;

            try
            {
                if ((CanShowQesWhatsNew() || forcedQes) && !forcedGeneral)
                {
                    await ShowQesWhatsNewPopupAsync();
                    return;
                }

                // ShouldShowWhatsNew is evaluated even when forcedGeneral is true, so its writes
                // to the stored version still happen.
                if (ShouldShowWhatsNew() || forcedGeneral)
                {
                    if (!CanShowInvitationLinkV3WhatsNew())
                    {
                        if (!_subscribedForUserspaceChanges)
                        {
                            _coreService.Core.UserspaceStateEvent += HandleUserspaceStateEvent;
                            _subscribedForUserspaceChanges = true;
                        }
                        return;
                    }

                    // Removing a handler that is not attached has no effect on a C# event, so this
                    // is fine even when no subscription was made.
                    _coreService.Core.UserspaceStateEvent -= HandleUserspaceStateEvent;
                    _subscribedForUserspaceChanges = false;
                    await ShowGeneralWhatsNewPopupAsync();
                    return;
                }

                // Reached only when neither what's-new applies, so the coach mark never competes
                // with a popup in the same call.
                var currentUser = _coreService.Cache.UserspaceState;

                if (!_globalData.IsSignCoachMarkAvailableAppeared && currentUser.IsSimpleDocumentSigningEnabled())
                {
                    _signRequestTutorial.TryToShow(false);
                }
            }
            finally
            {
                _isCheckingInProgress = false;
            }
        }


        public void StartFileRequestCoachmarksTour()
        {
            _createFrTutorial.StartTutorial();
        }

        /// <summary>
        /// The flag is set on both paths, so the tutorial is considered only once. If the
        /// file-request-link gamification step is already done, the tutorial is skipped rather than
        /// started.
        /// </summary>
        public void ShowFileRequestCreatedTutorialIfNeeded()
        {
            if (_globalData.IsShowFileRequestCreatedTutorialShown) return;

            var showBecauseFileRequestCreated = IsFileRequestGamificationStepCompleted();

            if (showBecauseFileRequestCreated)
            {
                _globalData.IsShowFileRequestCreatedTutorialShown = true;
                return;
            }

            _globalData.IsShowFileRequestCreatedTutorialShown = true;
            _frCreatedTutorial.StartTutorial();
        }

        public void SaveAcceptPendingFilesTutorialShown()
        {
            _globalData.IsAcceptPendingFilesTutorialShown = true;
        }

        /// <summary>
        /// The flag is saved before the tutorial starts, so a repeated call cannot start it a
        /// second time.
        /// </summary>
        public void ShowAcceptPendingFilesEmailTutorialIfNeeded()
        {
            if (_globalData.IsAcceptPendingFilesTutorialShown) return;
            SaveAcceptPendingFilesTutorialShown();
            _acceptPendingFilesEmailTutorial.StartTutorial();
        }

        /// <summary>
        /// Stores a version whose build is GenericWhatsNewBuildNumber - 1 (4580), so
        /// ShouldShowWhatsNew returns true again on any build of 4581 or higher. It also clears the
        /// QES flag so that popup can reappear.
        /// </summary>
        public void ResetWhatsNew()
        {
            var version = SimpleIoc.Default.GetInstance<IVersionNumberService>().VersionNumber;
            _globalData.LastWhatsNewVersionShown = string.Format("{0}.{1}.{2}.{3}", version.MajorNumber, version.MinorNumber, GenericWhatsNewBuildNumber - 1, version.CoreNumber);
            _globalData.IsQesWhatsNewAppeared = false;
        }

        /// <summary>
        /// Stores the full current version string. After the generic popup the stored build is at
        /// least the threshold, so ShouldShowWhatsNew then returns false.
        /// </summary>
        private void SaveWhatsNewSeen()
        {
            _globalData.LastWhatsNewVersionShown = _versionNumberService.GetVersionNumberString();
        }

        private bool ShouldShowWhatsNew()
        {
            try
            {
                if (_globalData.LastWhatsNewVersionShown == "10.10.10.10")
                {
                    if (_globalData.LastPopupTypeShown == GeneralPopupType.GenericWhatsNewLastEnum)
                    {
                        SaveWhatsNewSeen();
                        return false;
                    }

                    _globalData.LastWhatsNewVersionShown = "1.0.0.0";
                }


                // Builds below the threshold never show the generic popup, whatever was stored.
                if (_versionNumberService.GetVersionNumber().BuildNumber < GenericWhatsNewBuildNumber)
                    return false;

                // A null or malformed stored string makes the Version constructor throw. The catch
                // below logs the error and returns false.
                var lastShownVersion = new Version(_globalData.LastWhatsNewVersionShown);
                if (lastShownVersion.Build >= GenericWhatsNewBuildNumber)
                    return false;

                TaskUtilities.FireAndForgetBackgroundAsync(_log.LogAsync("Showing whats new for params currentVersion:" + _versionNumberService.GetVersionNumberString() + " last shown:" + _globalData.LastWhatsNewVersionShown + " whatsnew:" + GenericWhatsNewBuildNumber));
                return true;
            }
            catch (Exception e)
            {
                TaskUtilities.FireAndForgetBackgroundAsync(_log.LogErrorAsync("CheckAndShowGenericWhatsNewAsync", e));
                return false;
            }
        }

        private async Task ShowGeneralWhatsNewPopupAsync()
        {
            await DispatcherExtensions.RunOnGuiAsync(async () =>
            {
                // Only a non-null dialog result marks the popup as seen. A null result leaves the
                // version untouched, so a later check tries again.
                var shown = await _dialogService.ShowDialogAsync<GenericWhatsNewViewModel>(_genericWhatsNewParameters) != null;
                if (shown)
                {
                    SaveWhatsNewSeen();
                }
            }, DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// All five conditions must hold: the popup has not been seen, both packaging feature flags
        /// are present, the user is not basic and the subscription is not Admin.
        /// </summary>
        private bool CanShowQesWhatsNew()
        {
            var userSeenPopup = _globalData.IsQesWhatsNewAppeared;
            var userspaceInfo = _coreService.Cache.UserspaceState;

            var packaging2024VisibleFeatureFlag = userspaceInfo.HasPackaging2024VisibleFeatureFlag();
            var packaging2024WhatsnewAvailableFeatureFlag = userspaceInfo.HasPackaging2024WhatsnewAvailableFeatureFlag();
            var isBasicUser = userspaceInfo.IsBasic();
            var isContentManagerUser = userspaceInfo.SubscriptionType == UserspaceState.Types.SubscriptionType.Admin;

            return !userSeenPopup && packaging2024VisibleFeatureFlag && packaging2024WhatsnewAvailableFeatureFlag &&
                   !isBasicUser && !isContentManagerUser;
        }

        private async Task ShowQesWhatsNewPopupAsync()
        {
            // The flags are read before the dispatch and captured by the lambda. Assigned users
            // with the hidden flag get only an Okay button (CancelButtonText is null). Other
            // assigned users get request-access and later buttons, and everyone else gets
            // assign-licenses and later buttons.
            var userspaceInfo = _coreService.Cache.UserspaceState;
            var isAssignedUser = userspaceInfo.IsAssignedUser();
            var hasEsignRequestAccessHiddenFeatureFlag = userspaceInfo.HasEsignRequestAccessHiddenFeatureFlag();

            await DispatcherExtensions.RunOnGuiAsync(async () =>
            {
                var viewParams = new GenericWhatsNewViewModel.NavigationParameters
                {
                    AnimationPath = "animations/qes_esign",
                    AnimationLength = 197,
                    Title = Properties.Resources.Whatsnew_EsignQES_Title,
                    Description = (isAssignedUser)
                        ? Properties.Resources.Whatsnew_EsignQES_Assigned_Description
                        : Properties.Resources.Whatsnew_EsignQES_Admin_Description,
                    OkButtonText = isAssignedUser
                        ? hasEsignRequestAccessHiddenFeatureFlag
                            ? Properties.Resources.WhatsNew_Okay
                            : Properties.Resources.EsignQES_Request_Access
                        : Properties.Resources.EsignQES_Assign_Licenses,
                    CancelButtonText = isAssignedUser
                        ? hasEsignRequestAccessHiddenFeatureFlag
                            ? null
                            : Properties.Resources.EsignQES_Request_Access_Later
                        : Properties.Resources.EsignQES_Assign_Licenses_Later,
                    LearnMoreUrl = "https://vendor.example/r/qes-billing-knowledgebase",
                    IsLearnMoreInline = true,
                    MetricsCampaign = "esign-qes"
                };
                var shown = await _dialogService.ShowDialogAsync<GenericWhatsNewViewModel>(viewParams);
                // A null result means the dialog did not show, so the flag stays unset and the
                // popup can appear on a later check.
                if (!shown.HasValue)
                {
                    return;
                }

                // Any result sets IsQesWhatsNewAppeared. A true result also runs the request
                // or assign action.
                _globalData.IsQesWhatsNewAppeared = true;
                if (shown.Value == true)
                {
                    if (isAssignedUser)
                    {
                        // An assigned user with the hidden flag gets no action on OK, only the
                        // flag that was set above.
                        if (!hasEsignRequestAccessHiddenFeatureFlag)
                        {
                            _signRequestService.RequestAccessAction();
                        }
                    }
                    else
                    {
                        await _signRequestService.AssignActionAsync();
                    }
                }
                else
                {
                    _globalData.IsQesWhatsNewAppeared = true;
                }
            }, DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// Looks only at the first gamification campaign and returns Done for the first step that
        /// converts to FileRequestLinkCreated. No campaign, no steps, or no matching step all
        /// return false.
        /// </summary>
        private bool IsFileRequestGamificationStepCompleted()
        {
            var step = _coreService.Cache.UserspaceState.GamificationCampaign?.FirstOrDefault()?.Step;

            if (step == null)
            {
                return false;
            }

            foreach (var s in step)
            {
                var st = s.ConvertToGamificationEvent();
                if (st == GamificationExtensions.GamificationEvent.FileRequestLinkCreated)
                {
                    return s.Done ;
                }
            }

            return false;
        }

        /// <summary>
        /// True only once the tresor list has loaded and at least one visible tresor with no
        /// special type is not V3. When every such tresor is V3, or none exist, this returns false
        /// and the generic popup waits for further userspace events.
        /// </summary>
        public bool CanShowInvitationLinkV3WhatsNew()
        {
            if (_coreService.Cache.UserspaceState.LoadingTresorList)
            {
                return false;
            }

            return _coreService.Cache.Tresors.Where(tresor => tresor.Value.Proto.IsHidden == false && tresor.Value.Proto.SpecialTresorType ==  TresorState.Types.SpecialTresorType.None)
                .Select(x => x.Value.Proto).Any(tresor => !tresor.IsV3());
        }
    }
}
