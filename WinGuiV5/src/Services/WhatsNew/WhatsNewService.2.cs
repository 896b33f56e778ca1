/*
 * Decides when to show a one-time "what's new" dialog and several coachmark tutorials, recording
 * what has been shown in the app's global settings. ShouldShowWhatsNew compares the running
 * version, the last version shown and the first event of an embedded JSON resource, which carries
 * a version and a yyyyMMdd date. ShowWhatsNewIfNeededAsync opens the dialog on the GUI dispatcher
 * at idle priority and saves the current version once it closes. Each tutorial is guarded by a
 * flag in _globalData that is set when the tutorial starts, or when it is found to be unnecessary,
 * so it is shown at most once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;
using Newtonsoft.Json;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model;
using WinGuiV5.Properties;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.View.Tutorials;
using WinGuiV5.ViewModel;
using WinGuiV5.ViewModel.WhatsNew;

namespace WinGuiV5.Services.WhatsNew
{
    public class WhatsNewService : IWhatsNewService
    {
        private readonly IVersionNumberService _versionNumberService;
        private readonly IWindowService _windowService;
        private readonly IDialogService _dialogService;
        private readonly ILogger _log;
        private readonly ICoreService _coreService;
        private readonly GlobalData _globalData;

        private readonly CreateFileRequestTutorial _createFrTutorial;
        private readonly FileRequestCreatedTutorial _frCreatedTutorial;
        private readonly AcceptPendingFilesTutorial _acceptPendingFilesTutorial;
        private readonly AcceptPendingFilesEmailTutorial _acceptPendingFilesEmailTutorial;

        private MainWindowViewModel _mainWindowVm;
        /// <summary>
        /// True while the what's-new dialog is awaited; ShowAcceptPendingFilesTutorialIfNeeded
        /// checks it so it does not start a tutorial over the dialog.
        /// </summary>
        private bool _isShowingWhatsNew;

        public WhatsNewService(
            IVersionNumberService versionNumberService,
            IWindowService windowService,
            IDialogService dialogService,
            ILogger log,
            ICoreService coreService)
        {
            _versionNumberService = versionNumberService;
            _windowService = windowService;
            _dialogService = dialogService;
            _log = log;
            _coreService = coreService;
            // Read once at construction, so App.Current.Global must already exist when this
            // service is created.
            _globalData = App.Current.Global.GlobalSpecificData;

            _createFrTutorial = new CreateFileRequestTutorial(_windowService);
            _frCreatedTutorial = new FileRequestCreatedTutorial(_windowService);
            _acceptPendingFilesTutorial = new AcceptPendingFilesTutorial(_windowService);
            _acceptPendingFilesEmailTutorial = new AcceptPendingFilesEmailTutorial(_windowService);
        }

        public void SetMainWindowViewModel(MainWindowViewModel vm) => _mainWindowVm = vm;

        /// <summary>
        /// Matches file requests that have at least one pending file.
        /// </summary>
        private bool HasPendingFilesPredicate(KeyValuePair<Id, ProtoWrapper<Zenlavo.AsyncApi.Messages.FileRequestLinkState>> fr)
            => fr.Value.Proto.PendingFileCount > 0;

        public async Task ShowWhatsNewIfNeededAsync()
        {
            // Both the version rules and the live-link consumption tracking setting must allow the
            // dialog.
            if (!ShouldShowWhatsNew() || !_coreService.Cache.UserspaceState.IsLiveLinkConsumptionTrackingEnabled)
            {
                return;
            }

            _isShowingWhatsNew = true;

            await ShowGeneralWhatsNewPopupAsync();

            _isShowingWhatsNew = false;
        }

        public void StartFileRequestCoachmarksTour() => _createFrTutorial.StartTutorial();

        /// <summary>
        /// The shown flag is set in both branches, so this tutorial never starts twice. It is also
        /// skipped when the gamification step for creating a file request is already done.
        /// </summary>
        public void ShowFileRequestCreatedTutorialIfNeeded()
        {
            if (_globalData.IsShowFileRequestCreatedTutorialShown)
            {
                return;
            }

            if (IsFileRequestGamificationStepCompleted())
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

        private void ShowAcceptPendingFilesTutorialIfNeeded()
        {
            if (_globalData.IsAcceptPendingFilesTutorialShown
                || _isShowingWhatsNew
                || ShouldShowWhatsNew())
            {
                return;
            }

            // Keeps only file requests created by the current user; the pending-files check comes
            // next.
            var frWithPendingFiles = _coreService.Cache.FileRequests.Where(fr => fr.Value.Proto.Creator.IsMe).ToList();
            // Prefers the user's own file request with pending files, and otherwise falls back to
            // the first file request in the cache that has pending files.
            var id = frWithPendingFiles.Any(HasPendingFilesPredicate)
                ? frWithPendingFiles.First(HasPendingFilesPredicate).Key
                : _coreService.Cache.FileRequests.First(HasPendingFilesPredicate).Key;
            _acceptPendingFilesTutorial.StartTutorial(id);
        }

        /// <summary>
        /// Shares its flag with the in-app pending-files tutorial, so whichever runs first stops
        /// the other.
        /// </summary>
        public void ShowAcceptPendingFilesEmailTutorialIfNeeded()
        {
            if (_globalData.IsAcceptPendingFilesTutorialShown)
            {
                return;
            }

            SaveAcceptPendingFilesTutorialShown();
            _acceptPendingFilesEmailTutorial.StartTutorial();
        }

        private void SaveWhatsNewSeen()
        {
            _globalData.LastWhatsNewVersionShown = _versionNumberService.GetVersionNumberString();
        }

        private bool ShouldShowWhatsNew()
        {
            try
            {
                // Handle if last version was a development version, which was facing a problem.
                if (_globalData.LastWhatsNewVersionShown == "10.10.10.10")
                {
                    if (_globalData.LastPopupTypeShown != GeneralPopupType.GenericWhatsNewLastEnum)
                    {
                        _globalData.LastWhatsNewVersionShown = "1.0.0.0";
                    }
                    else
                    {
                        SaveWhatsNewSeen();
                        return false;
                    }
                }

                var versionAndDate = GetLatestWhatsNewVersionAndDateString();
                if (versionAndDate == null)
                {
                    return false;
                }

                //verify version number...
                if (_versionNumberService.Major <= 1 || _versionNumberService.Major >= 5)
                {
                    return false;
                }

                // && binds tighter than ||, so this rejects an empty last-shown value or one
                // starting with neither "2" nor "3".
                if (string.IsNullOrEmpty(_globalData.LastWhatsNewVersionShown) ||
                    !_globalData.LastWhatsNewVersionShown.StartsWith("2")
                    && !_globalData.LastWhatsNewVersionShown.StartsWith("3"))
                {
                    return false;
                }

                // Skips when the event date is still in the future, when the running version is
                // older than the event version, or when the last version shown is already at or
                // past the event version.
                if (TodayIsEarlier(versionAndDate.Item2) ||
                    _versionNumberService.CompareTo(versionAndDate.Item1) < 0 ||
                    _versionNumberService.CompareTwoVersions(_globalData.LastWhatsNewVersionShown, versionAndDate.Item1) >= 0)
                {
                    return false;
                }

                TaskUtilities.FireAndForgetBackgroundAsync(
                    _log.LogAsync($"Showing whats new for params currentVersion:{_versionNumberService.GetVersionNumberString()} " +
                     $"last shown:{_globalData.LastWhatsNewVersionShown} whatsnew:{versionAndDate.Item1} date:{versionAndDate.Item2}"));
                return true;
            }
            catch (Exception exception)
            {
                TaskUtilities.FireAndForgetBackgroundAsync(
                    _log.LogErrorAsync("CheckAndShowGenericWhatsNewAsync",
                        exception));
                return false;
            }
        }

        /// <summary>
        /// SaveWhatsNewSeen runs only after the dialog returns, so closing the app while the dialog
        /// is open leaves the version unrecorded.
        /// </summary>
        private async Task ShowGeneralWhatsNewPopupAsync()
        {
            await DispatcherExtensions.RunOnGuiAsync(async () =>
            {
                await _dialogService.ShowDialogAsync<GenericWhatsNewViewModel>(new GenericWhatsNewViewModel.NavigationParameters
                {
                    ImageName = "drivesymlinks",
                    Title = Resources.WhatsNew_DriveSymlinks_Title,
                    Description = Resources.WhatsNew_DriveSymlinks_Desc,
                    OkButtonText = Resources.WhatsNew_Okay,
                    MetricsCampaign = "drivesymlinks"
                });

                SaveWhatsNewSeen();
            }, DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// A command-line argument containing "whatsnewforced" in any case bypasses the date check.
        /// The date is read from the first eight characters as yyyyMMdd. A shorter or non-numeric
        /// string throws, and ShouldShowWhatsNew catches that and returns false.
        /// </summary>
        private bool TodayIsEarlier(string thatDate)
        {
            try
            {
                if (Environment.GetCommandLineArgs().Any(x => x.ToLower().Contains("whatsnewforced")))
                {
                    return false;
                }
            }
            catch { /* just in case the toLower() insult us :) */ }

            // DateTime.Today is midnight, so an event dated today is not earlier and does not
            // block the dialog.
            if (DateTime.Today.CompareTo(
                    new DateTime(
                        int.Parse(thatDate.Substring(0, 4)), // Year
                        int.Parse(thatDate.Substring(4, 2)), // Month
                        int.Parse(thatDate.Substring(6, 2)) // Day
                    )) < 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only the first event in the embedded list is used. A parse error or an empty or missing
        /// list returns null, and ShouldShowWhatsNew treats null as nothing to show.
        /// </summary>
        private Tuple<string, string> GetLatestWhatsNewVersionAndDateString()
        {
            try
            {
                WhatsNewObject whatsNewObject =
                    JsonConvert.DeserializeObject<WhatsNewObject>(FileResources.GenericWhatsNewObject);

                if (whatsNewObject.WhatsNewEvents != null &&
                    whatsNewObject.WhatsNewEvents.Any())
                {
                    return new Tuple<string, string>(
                        whatsNewObject.WhatsNewEvents.First().Version,
                        whatsNewObject.WhatsNewEvents.First().Date);
                }
            }
            catch
            {
                // ignored
            }

            return null;
        }

        /// <summary>
        /// Looks only at the first gamification campaign and returns Done for its first
        /// FileRequestLinkCreated step. It returns false when there is no campaign, no steps, or no
        /// such step.
        /// </summary>
        private bool IsFileRequestGamificationStepCompleted()
        {
            var gamificationStep = _coreService.Cache.UserspaceState.GamificationCampaign?.FirstOrDefault()?.Step;

            if (gamificationStep == null)
            {
                return false;
            }

            foreach (var step in gamificationStep)
            {
                var gamificationEvent = step.ConvertToGamificationEvent();

                if (gamificationEvent != Utilities.AsyncApiExtensions.GamificationExtensions.GamificationEvent.FileRequestLinkCreated)
                {
                    continue;
                }

                return step.Done;
            }

            return false;
        }
    }
}
