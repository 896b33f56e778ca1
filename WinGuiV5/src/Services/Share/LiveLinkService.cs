/*
 * Manages shareable links on items inside tresors. It checks whether a link can be created,
 * creates or reactivates one, revokes or inactivates it, copies or emails its URL, opens the
 * modify and access-log dialogs, and finds existing links for a path. Link and tresor state is
 * read from the shared `_coreService.Cache` dictionaries (`LiveLinks` keyed by link Id, `Tresors`
 * keyed by TresorId). Server-side changes go through `_coreService.Core`, and user interaction
 * goes through the dialog, navigation and window services. `CreateLiveLinkAsync` classifies the
 * path, looks for a link already on it, and may revoke or inactivate that link before running the
 * permission checks and opening the create dialog. `NavigateToLinksAsync` switches to the links
 * page and then hands off to the modify or access-log flow.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;
using GalaSoft.MvvmLight.Ioc;
using SmartFormat;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Enums;
using WinGuiV5.Metrics;
using WinGuiV5.Metrics.LiveLink;
using WinGuiV5.Model;
using WinGuiV5.Model.EmailLink;
using WinGuiV5.Properties;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Utilities.CollectionExtensions;
using WinGuiV5.Utilities.CSharpExtensions;
using WinGuiV5.View.Tutorials;
using WinGuiV5.ViewModel;
using WinGuiV5.ViewModel.EmailLink;
using WinGuiV5.ViewModel.Share;
using WinGuiV5.ViewModel.Share.Refactor;
using WinGuiV5.ViewModel.Share.Refactor.Params;

namespace WinGuiV5.Services.Share {
    /// <summary>
    /// Keeps no link state of its own. Link and tresor lookups read `_coreService.Cache` at call
    /// time, so results depend on what the cache holds when each method runs.
    /// </summary>
    public class LiveLinkService : ILiveLinkService {
        #region Common

        /// <summary>
        /// Sub-page key for the links page. Navigation compares it with `CurrentSubPageKey` and
        /// calls `NavigateAsync` only when a different sub page is showing.
        /// </summary>
        private const string LiveLinksTabKey = "Links";

        private readonly ICoreService _coreService;
        private readonly IDialogService _dialogService;
        private readonly INavigationService _navigationService;
        private readonly IWindowService _windowService;
        private readonly ILogger _log;
        /// <summary>
        /// The toast manager is fetched from the IoC container on the first read of `Toast`, not in
        /// the constructor. It is read only after a successful non-silent revoke and after a copy
        /// that asks for a toast.
        /// </summary>
        private readonly Lazy<IToastManager> _lazyToast;

        private IToastManager Toast => _lazyToast.Value;

        public LiveLinkService(ICoreService coreService, IDialogService dialogService, INavigationService navigationService, IWindowService windowService, ILogger log) {
            _coreService = coreService;
            _dialogService = dialogService;
            _navigationService = navigationService;
            _windowService = windowService;
            _log = log;
            _lazyToast = new Lazy<IToastManager>(() => SimpleIoc.Default.GetInstance<IToastManager>());
        }

        /// <summary>
        /// Delegates to the userspace policy check. The create and edit validators reuse the same
        /// check to report the `Policy` failure reason.
        /// </summary>
        public bool CanCreateLiveLinks() {
            var us = _coreService.Cache.UserspaceState;
            return us.CanCreateLiveLinks();
        }
        #endregion


        #region Navigation

        /// <summary>
        /// Steps run in order: switch to the links page if needed, flag the links section on the
        /// main window, then show and activate the window. Only after that is the page view model
        /// checked. If it is not an `EncryptedLinksViewModel`, or the link is not cached, the
        /// window is shown but nothing is selected or opened.
        /// </summary>
        public async Task NavigateToLinksAsync(Id linkId, ZenlavoPathService.LiveLinkPathType type) {
            if (_navigationService.CurrentSubPageKey != LiveLinksTabKey) {
                await _navigationService.NavigateAsync(LiveLinksTabKey);
            }

            SimpleIoc.Default.GetInstance<IMainService>().MainModel.MainWindowVm.EncryptedLinksSelected = true;
            _windowService.ShowAndActivate();

            if (!(_navigationService.CurrentPageViewModel is EncryptedLinksViewModel linksViewModel)) {
                return;
            }

            // `FirstOrDefault` on the dictionary yields a default key/value pair when no key
            // matches. Its `Value` is null, so the null check below also covers an unknown linkId.
            var link = _coreService.Cache.LiveLinks.FirstOrDefault(x => x.Key == linkId).Value;
            if (link == null) {
                return;
            }

            // Selection happens before the expiry check, so an expired link is still highlighted
            // in the list while the warning is shown.
            linksViewModel.SelectItem(linkId);
            // Only Settings (modify) is blocked for expired links; the access log still opens for them.
            if (link.Proto.IsExpired() && type == ZenlavoPathService.LiveLinkPathType.Settings) {
                // The warning runs through the GUI dispatcher at `ApplicationIdle` priority, which
                // WPF processes only after higher-priority queued dispatcher work. The method
                // returns without opening the modify dialog.
                await DispatcherExtensions.RunOnGuiAsync(
                    () => _dialogService.ShowMessageAsync(
                        Resources.LL_Notification_Expired_Title,
                        null,
                        Resources.MessageBox_OK,
                        iconType: MessageBoxIconTypes.Warning
                    ),
                    DispatcherPriority.ApplicationIdle
                );
                return;
            }

            // Path types other than `Settings` and `AccessLog` end here after navigation and
            // selection, with no dialog.
            switch (type) {
            case ZenlavoPathService.LiveLinkPathType.Settings:
                await ModifyLiveLinkAsync(linkId);
                break;
            case ZenlavoPathService.LiveLinkPathType.AccessLog:
                await OpenAccessLogsAsync(linkId);
                break;
            }
        }

        #endregion


        #region Create

        /// <summary>
        /// Creates a LiveLink on the given item if not exists. Only creates a new LiveLink, if there is no active exising link on the item.
        /// </summary>
        /// <param name="tresorId">TresorId of tresor.</param>
        /// <param name="relPath">RelPath of file/folder on tresor.</param>
        public async Task CreateLiveLinkAsync(TresorId tresorId, string relPath = "", MetricsSource metricsSource = MetricsSource.Unknown) {
            // Returns quietly, with no message or metric, when the cache yields no tresor for the
            // id.
            if (_coreService.Cache.Tresors[tresorId] == null) {
                return;
            }

            // Classifies the target. An empty relPath is the tresor root, an existing directory is
            // `Directory`, and an existing file keeps `File`. Anything else shows the not-found
            // message and stops. For example, relPath "docs" naming a folder becomes `Directory`.
            var relPathType = RelPathType.File;

            if (string.IsNullOrEmpty(relPath)) {
                relPathType = RelPathType.Tresor;
            } else if (await _coreService.Core.IsDirectoryExistsAsync(tresorId, relPath)) {
                relPathType = RelPathType.Directory;
            } else if (!await _coreService.Core.IsFileExistsAsync(tresorId, relPath)) {
                await _dialogService.ShowMessageAsync(Resources.ELC_General_FileNotFound);
                return;
            }

            // With the default relPath "", root links still match, because an empty link path
            // equals "" in the case-insensitive comparison. Links that are inactive are ignored
            // here, so only a live or expired link can block or redirect creation.
            var linksWithSameRelPath = GetLiveLinksForRelPath(tresorId, relPath)
                .Where(link => !link.Proto.IsInactive()).ToList();

            // Two or more candidates are only logged. The first one found is used for the
            // decisions below.
            if (linksWithSameRelPath.Count > 1) {
                await _log.LogErrorAsync("More than one not inactive link on an item");
            }

            var link = linksWithSameRelPath.FirstOrDefault();
            // An expired normal-usage link is not replaced directly. `ReactivateLiveLinkAsync`
            // silently revokes it with the reactivate flag and reopens the create dialog, and this
            // method ends.
            if (link?.Proto.IsNormal() == true && link.Proto.IsExpired()) {
                await ReactivateLiveLinkAsync(link, metricsSource);
                return;
            }

            // A document-signing link on the item must be inactivated before a new link is
            // created. A non-expired one needs the user to confirm; cancelling aborts. An expired
            // one is inactivated without asking. If the link cannot be inactivated at all,
            // creation stops. After inactivation, control falls through to the normal create
            // checks.
            if (link?.Proto.IsDocumentSigning() == true) {
                if (link.Proto.CanInactivate) {
                    var isExpired = link.Proto.IsExpired();
                    if (!isExpired &&
                        await _dialogService.ShowMessageAsync(
                            Resources.SignRequest_AutoRevokeDialog_Title,
                            Resources.SignRequest_AutoRevokeDialog_Message,
                            Resources.MessageBox_Continue,
                            Resources.MessageBox_Cancel
                        ) != true) {
                        return;
                    }

                    await _coreService.Core.InactivateLiveLinkAsync(link.Id).CallAsync();
                } else {
                    return;
                }
            }

            // True for both folders and the tresor root. It is used only to pick the folder or
            // file wording of the permission message.
            bool isDirectory = relPathType != RelPathType.File;
            // Returns true when a failure dialog was shown and creation must stop. In that case a
            // failure metric is logged with the caller's source.
            var canCreateLinkFail = await HandleCreateFailAsync(tresorId, relPathType, isDirectory);

            if (canCreateLinkFail) {
                new LiveLinkMetrics.Types.Created_Live_Link_Failure {
                    Source = metricsSource.ConvertMetricsSource()
                }.Log();

                return;
            }

            // Passing a null file-system path tells the create dialog that the target is given by
            // tresor and relPath.
            await _dialogService.ShowDialogCreateLink(tresorId, null, relPath, metricsSource);

            // Shown only once. The flag is cleared before the tutorial starts, so later link
            // creations skip this block.
            var shouldFirstTimeShowNotify = SimpleIoc.Default.GetInstance<IUserSpecificObjectsService>()
                .UserSpecificObjects.Global.GlobalSpecificData.IsFirstCloudBrowserLink;
            if (shouldFirstTimeShowNotify) {
                var wS = SimpleIoc.Default.GetInstance<IWindowService>();
                var userSpecificObjects =
                    SimpleIoc.Default.GetInstance<IUserSpecificObjectsService>().UserSpecificObjects;
                userSpecificObjects.Global.GlobalSpecificData.IsFirstCloudBrowserLink = false;
                userSpecificObjects.OtherUploadsTutorial = new OtherUploadsTutorial(wS.GetHost());
                userSpecificObjects.OtherUploadsTutorial?.ShowLinksTab();
            }
        }

        /// <summary>
        /// Overload for a local file-system path. The path must name exactly one existing file or
        /// directory, and the target decides which create flow runs.
        /// </summary>
        public async Task CreateLiveLinkAsync(string fsPath, MetricsSource metricsSource) {
            var fileExists = File.Exists(fsPath);
            var dirExists = Directory.Exists(fsPath);

            if (fileExists == dirExists) {
                // if both exist or not exist at all
                return;
            }

            var cloudBrowserService = SimpleIoc.Default.GetInstance<ICloudBrowserService>();

            // Paths on the WebDAV drive are split into a tresor name (Item1) and a relPath
            // (Item2). The name is matched against the keys of `GetTresorsForDrive()` with an
            // invariant-culture, case-sensitive comparison. This branch passes
            // `MetricsSource.Unknown` rather than the caller's source.
            if (WebDavUiHandler.IsAvailableOnDrivePath(fsPath)) {
                var res = WebDavUiHandler.GetTresorNameAndRelPathOfPath(fsPath);
                var tresor = _coreService.Cache.GetTresorsForDrive()
                    .FirstOrDefault(x => x.Key.Equals(res.Item1, StringComparison.InvariantCulture));
                // When no name matched, `FirstOrDefault` returned a default pair, whose `Value` is
                // the default `TresorId`. That means the tresor is unknown, so the method stops.
                if (tresor.Value == default(TresorId)) {
                    return;
                }

                await cloudBrowserService.ShowCreateLinkInCloudBrowserAsync(tresor.Value, res.Item2, MetricsSource.Unknown);
                return;
            }

            // Next, the path resolver maps a synced local path to a tresor and relPath. A null
            // result means the path lies outside any tresor.
            var pathService = SimpleIoc.Default.GetInstance<IFsPathResolverService>();
            var tresorPath = pathService.ResolvePath(fsPath);
            if (tresorPath != null) {
                var tresorId = tresorPath.Item1;
                var relPath = tresorPath.Item2;

                await cloudBrowserService.ShowCreateLinkInCloudBrowserAsync(tresorId, relPath, metricsSource);
            } else {
                // For a path outside any tresor, the links page is shown first, with a fixed 100
                // ms pause before the create dialog. The dialog gets the default `TresorId` and
                // the raw file-system path instead of a relPath.
                if (_navigationService.CurrentSubPageKey != LiveLinksTabKey) {
                    await _navigationService.NavigateAsync(LiveLinksTabKey);
                }

                await Task.Delay(100);

                await _dialogService.ShowDialogCreateLink(default(TresorId), fsPath, null, metricsSource);
            }
        }

        #endregion


        #region Revoke

        /// <summary>
        /// Returns true only when the core inactivate or remove call completed. It returns false
        /// when the link is not cached, allows neither removal nor inactivation, the user cancels,
        /// or the core call throws. `isSilent` suppresses the dialog, the toast and the error
        /// messages.
        /// </summary>
        public async Task<bool> RevokeLiveLinkAsync(Id liveLinkId, MetricsSource source, bool isSilent = false, bool isReactivate = false) {
            if (!_coreService.Cache.LiveLinks.ContainsKey(liveLinkId)) {
                return false;
            }

            var link = _coreService.Cache.LiveLinks[liveLinkId];
            if ((!link.Proto.CanRemove && !link.Proto.CanInactivate)) {
                return false;
            }

            bool isExpired = link.Proto.IsExpired();
            // only inactivate if inactivate is allowed and if
            // 1: link should be reactivated and it is expired
            // 2: link is not expired
            bool isInactivate = link.Proto.CanInactivate &&
                (link.Proto.State == LiveLinkState.Types.State.InactiveExpired && isReactivate ||
                    link.Proto.State != LiveLinkState.Types.State.InactiveExpired);

            if (!isSilent) {
                // Title and description depend on `IsExpired()`, not on the state check above. The
                // extra warning text appears only when the link will be removed rather than
                // inactivated.
                string fileName = MyPath.GetFileName(link.Proto.FileName, false);
                string title = isExpired
                    ? Smart.Format(Resources.RemoveInactiveLink_Remove_FileHeader, fileName)
                    : Resources.LL_Revoke_Header;
                string description = isExpired
                    ? Resources.RemoveInactiveLink_Single_Warning
                    : Resources.RemoveLink_Single_Revoke;
                if (await _dialogService.ShowMessageAsync(
                        title,
                        description,
                        Resources.ELC_Link_Revoke,
                        Resources.MessageBox_Cancel,
                        warningText: isInactivate ? null : Resources.RemoveExpiredLinks_WarningDescription,
                        iconType: MessageBoxIconTypes.Warning
                    ) != true
                ) {
                    return false;
                }
            }

            // Metrics are sent after confirmation but before the core call, so they are recorded
            // even if the call then fails. The helper catches its own exceptions, so a metrics
            // failure cannot stop the revoke.
            SendUiEventMetricsHelper(link, source, isInactivate, isReactivate);
            try {
                if (isInactivate) {
                    await _coreService.Core.InactivateLiveLinkAsync(link.Id);
                } else {
                    await _coreService.Core.RemoveLiveLinkAsync(link.Id);
                }

                if (!isSilent) {
                    Toast.ShowToastNotification(Resources.Toast_LinkRevoke);
                }

                return true;
            } catch (CoreException cex) {
                await App.Current.Logger.LogErrorAsync("RevokeSharedFile coreexception", cex);

                if (!isSilent) {
                    MessageBoxShows.ShowUnknownErrorDialog(
                        cex.Error.Code == Error.Types.ErrorCode.NetworkError
                            ? Resources.ELC_FailedToRevokeNetwork
                            : Resources.ELC_FailedToRevoke,
                        errorCode: cex.GetErrorCodeOrNoError());
                }

                return false;
            } catch (Exception ex) {
                await App.Current.Logger.LogErrorAsync("RevokeSharedFile exception", ex);

                if (!isSilent) {
                    MessageBoxShows.ShowUnknownErrorDialog(Resources.ELC_FailedToRevoke);
                }

                return false;
            }
        }

        #endregion


        #region Copy link

        /// <summary>
        /// Save the given link to the global clipboard.
        /// </summary>
        /// <param name="liveLinkId">Id of the link.</param>
        public async Task CopyLinkToClipboardAsync(Id liveLinkId, MetricsSource metricsSource, bool showToast = true) {
            // Uses link state fetched from the core rather than the cache. Only a link in `Normal`
            // state is copied, so links in `Warning` or inactive states return without touching
            // the clipboard.
            var link = await _coreService.Core.GetLiveLinkStateSafeAsync(liveLinkId);
            if (link == null || link.Proto.State != LiveLinkState.Types.State.Normal) {
                return;
            }

            CommonUtils.ClipboardSetText(link.Proto.Url);
            if (showToast) {
                Toast.ShowToastNotification(Resources.ELC_Finished);
            }

            // The clipboard and toast steps have already run. Only the copy metric is skipped when
            // the link's tresor is not cached.
            if (!_coreService.Cache.Tresors.ContainsKey(link.TresorId)) {
                return;
            }

            var metric = new LiveLinkMetrics.Types.Copied_Live_Link();
            await metric.LoadDataFromLinkStateAsync(link);
            metric.Log();
        }

        #endregion


        #region Email

        /// <summary>
        /// Both the link and its tresor must be cached; otherwise the method returns without a
        /// dialog or metric.
        /// </summary>
        public async Task EmailLinkAsync(Id liveLinkId, MetricsSource metricsSource = MetricsSource.Unknown) {
            if (!_coreService.Cache.LiveLinks.ContainsKey(liveLinkId)) {
                return;
            }

            var linkState = _coreService.Cache.LiveLinks[liveLinkId];
            if (!_coreService.Cache.Tresors.ContainsKey(linkState.TresorId)) {
                return;
            }

            var tresorState = _coreService.Cache.Tresors[linkState.TresorId];
            // This flag is true when the link's `RelPath` is empty, meaning the link is on the
            // tresor root. The tresor name is then used as the target. Otherwise the target is the
            // last segment of `RelPath` as `MyPath.GetFileName` returns it.
            var relPathHasFileName = string.IsNullOrEmpty(linkState.Proto.RelPath);
            var target = relPathHasFileName ? tresorState.Proto.Name : MyPath.GetFileName(linkState.Proto.RelPath, false);

            // Maps the link to a dialog type and a metric label. A non-directory link is "file". A
            // directory link with an empty `RelPath` is "tresor", and any other directory link is
            // "folder".
            var linkType = EmailLinkViewModel.LinkType.FileLiveLink;
            string typeMetric = "file";
            if (linkState.Proto.IsDirectory) {
                linkType = relPathHasFileName ? EmailLinkViewModel.LinkType.TresorLiveLink : EmailLinkViewModel.LinkType.FolderLiveLink;
                typeMetric = relPathHasFileName ? "tresor" : "folder";
            }

            // The same `MetricProperty` instance is handed to the dialog, so the dialog can set
            // its `Value`. It starts as "unknown", and that value is read after the dialog closes.
            var metric = new MetricProperty<string>("email_provider", "unknown");
            var modelParameters = new EmailLinkModelParameters {
                LinkType = linkType,
                Target = target, // file name
                Url = linkState.Proto.Url,
                Metric = metric
            };
            var used = await _dialogService.ShowDialogAsync<EmailLinkViewModel>(modelParameters);

            var insideOtherUploads = tresorState.Proto.SpecialTresorType ==
                TresorState.Types.SpecialTresorType.CloudBrowserExternal;
            var logger = UserSessionLogger.Instance;
            // Logged whatever the dialog returned. Only an explicit false result replaces the
            // provider value with "do_not_send"; true and null both log the metric's current
            // value.
            logger.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v2_EmailLinkClicked, new Dictionary<string, string> {
                { "source", metricsSource.SourceToString() },
                { metric.Name, used == false ? "do_not_send" : metric.Value },
                { "other_uploads", insideOtherUploads.ToMetricsBool() },
                { "temporary_uploads", _coreService.Cache.UserspaceState.IsLiveLinkAutoDeletionEnabled.ToMetricsBool() },
                { "type", typeMetric },
                { "link_id", linkState.Proto.DatabaseId },
                tresorState.Proto.GetGkfSchemaVersionMetricsProperty()
            }, false);
        }

        #endregion


        #region Modify

        public async Task ModifyLiveLinkAsync(Id liveLinkId, MetricsSource source = MetricsSource.Unknown) {
            // Logged before any check, so the click is counted even when the link or tresor is
            // missing or the link cannot be modified.
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v2_SSEL_ModifyClicked);
            if (!_coreService.Cache.LiveLinks.ContainsKey(liveLinkId)) {
                return;
            }

            var link = _coreService.Cache.LiveLinks[liveLinkId];
            if (!_coreService.Cache.Tresors.ContainsKey(link.TresorId)) {
                return;
            }

            var tresor = _coreService.Cache.Tresors[link.TresorId];
            // Links in state `InactiveExpired` are not modifiable. The method returns silently
            // here, without a dialog or failure metric.
            if (link.Proto.State == LiveLinkState.Types.State.InactiveExpired) {
                return;
            }

            // Modifying a link created by someone else needs explicit confirmation. Anything but a
            // true result logs a cancel metric and stops.
            if (!link.Proto.Creator.IsMe) {
                if (await _dialogService.ShowMessageAsync(
                        Resources.LL_ModifyWarnTitle,
                        Resources.LL_ModifyWarnDescription,
                        Resources.MessageBox_OK,
                        Resources.MessageBox_Cancel,
                        iconType: MessageBoxIconTypes.Warning
                    ) != true
                ) {
                    var cancelMetric = new LiveLinkMetrics.Types.Modified_Live_Link_Cancel {
                        Source = source.ConvertMetricsSource()
                    };
                    await cancelMetric.LoadDataFromLinkStateAsync(link);
                    cancelMetric.Log();
                    return;
                }
            }

            bool hasNoError = false;
            // The validator throws `ArgumentException` for an unknown tresor. The cache check
            // above keeps that from happening on this path.
            var fail = CanEditLiveLinkWithWarningWindow(link.TresorId);
            switch (fail) {
            case EditFailReason.NoReason:
                hasNoError = true;
                break;
            case EditFailReason.Policy:
                await _dialogService.ShowMessageAsync(Resources.SharingPolicy_ModifyLinkError_Title,
                    Resources.SharingPolicy_ModifyLinkError_Description);
                break;
            case EditFailReason.Permission:
                if (tresor.Proto.Permission == TresorMemberState.Types.Permission.User) {
                    await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.LL_CreateFolderLinkNoPermission, showSupport: false);
                } else if (tresor.Proto.Permission == TresorMemberState.Types.Permission.Reader) {
                    await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.LL_CreateLinkWithViewerPermission, showSupport: false);
                }

                break;
            default:
                await App.Current.Logger.LogErrorAsync("Unhandled error when modifying link");
                await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.LL_CreateLinkUnhandledError);
                break;
            }

            // Every outcome other than `NoReason` logs a failure metric after its message. This
            // includes the unhandled default case.
            if (!hasNoError) {
                var failureMetric = new LiveLinkMetrics.Types.Modified_Live_Link_Failure {
                    Source = source.ConvertMetricsSource()
                };
                await failureMetric.LoadDataFromLinkStateAsync(link);
                failureMetric.Log();
                return;
            }

            var dialogService = SimpleIoc.Default.GetInstance<IDialogService>();
            await dialogService.ShowDialogModifyLink(tresor.TresorId, liveLinkId, source);
        }

        #endregion


        #region Access log

        /// <summary>
        /// Requires the link and its tresor in the cache. The dialog receives the cached link state
        /// and the metrics source rendered as a string.
        /// </summary>
        public async Task OpenAccessLogsAsync(Id liveLinkId, MetricsSource source = MetricsSource.Unknown) {
            if (!_coreService.Cache.LiveLinks.ContainsKey(liveLinkId)) {
                return;
            }

            var link = _coreService.Cache.LiveLinks[liveLinkId];

            if (!_coreService.Cache.Tresors.ContainsKey(link.TresorId)) {
                return;
            }

            var parameters = new AccessLogsModelInputParameters {
                LinkId = link.Id,
                LinkState = link.Proto,
                TresorId = link.TresorId,
                Source = source.SourceToString()
            };

            await _dialogService.ShowDialogAsync<AccessLogsViewModel>(parameters);
        }

        #endregion


        #region Helpers

        #region Link search

        /// <summary>
        /// Returns null when the path no longer exists on disk or does not resolve to a tresor
        /// location. Otherwise it returns the link found by `GetExistingActiveLiveLink`.
        /// </summary>
        public ProtoWrapper<LiveLinkState> GetExistingLiveLink(string fileSystemPath) {
            if (!(File.Exists(fileSystemPath) || Directory.Exists(fileSystemPath))) {
                return null;
            }

            var tresorPath = SimpleIoc.Default.GetInstance<IFsPathResolverService>().ResolvePath(fileSystemPath);
            if (tresorPath == null) {
                return null;
            }

            return GetExistingActiveLiveLink(tresorPath.Item1, tresorPath.Item2);
        }

        /// <summary>
        /// A null relPath selects only links with an empty `RelPath`, i.e. tresor-root links. Only
        /// `Normal` and `Warning` states count as active. When several match, the first in cache
        /// enumeration order is returned.
        /// </summary>
        public ProtoWrapper<LiveLinkState> GetExistingActiveLiveLink(TresorId tresorId, string relPath = null) {
            var activeLinks = GetLiveLinksForRelPath(tresorId, relPath).Where(IsLiveLinkActive).ToList();
            if (activeLinks.IsEmpty()) {
                return null;
            }

            if (activeLinks.Count > 1) {
                _log.LogErrorAsync("More than one active link on an item");
            }

            return activeLinks[0];
        }

        private bool IsLiveLinkActive(ProtoWrapper<LiveLinkState> link) {
            return link != null && (link.Proto.State == LiveLinkState.Types.State.Normal ||
                link.Proto.State == LiveLinkState.Types.State.Warning);
        }

        /// <summary>
        /// Unlike `IsLiveLinkActive`, this also accepts `InactiveExpired`, so expired links count
        /// as present.
        /// </summary>
        private bool IsLiveLinkActiveOrExpired(ProtoWrapper<LiveLinkState> link) {
            return link != null && (link.Proto.State == LiveLinkState.Types.State.Normal ||
                link.Proto.State == LiveLinkState.Types.State.Warning ||
                link.Proto.State == LiveLinkState.Types.State.InactiveExpired);
        }

        public bool HasActiveLiveLink(string fileSytemPath) {
            return GetExistingLiveLink(fileSytemPath) != null;
        }

        public bool HasActiveLiveLink(TresorId tresorId, string relPath) {
            return GetExistingActiveLiveLink(tresorId, relPath) != null;
        }

        /// <summary>
        /// By default both normal and document-signing links count. With a non-empty relPath, a
        /// link matches when `IsHostDirForRelPaths(relPath, link RelPath)` holds. With an empty or
        /// null relPath, only tresor-root links match. `InactiveExpired` links are counted too.
        /// </summary>
        public bool HasActiveLiveLinkInsideFolder(TresorId tresorId, string relPath, LiveLinkState.Types.LinkUsage[] usages = null) {
            usages = usages ?? new[] { LiveLinkState.Types.LinkUsage.DocumentSignning, LiveLinkState.Types.LinkUsage.Normal };
            return _coreService.Cache.LiveLinks.Select(a => a.Value).Any(wrapper => {
                return IsLiveLinkActiveOrExpired(wrapper)
                    && wrapper.TresorId == tresorId
                    && usages.Contains(wrapper.Proto.LinkUsage)
                    && (!string.IsNullOrEmpty(relPath)
                        ? CommonUtils.IsHostDirForRelPaths(relPath, wrapper.Proto.RelPath)
                        : string.IsNullOrEmpty(wrapper.Proto.RelPath));
            });
        }

        #endregion


        #region Validators

        /// <summary>
        /// Checks run in order. An unknown tresor throws, a policy block comes next, and then only
        /// `Reader` permission yields `Permission`. A `User`-permission member therefore passes
        /// this edit check.
        /// </summary>
        public EditFailReason CanEditLiveLinkWithWarningWindow(TresorId tresorId) {
            if (!_coreService.Cache.Tresors.ContainsKey(tresorId)) {
                throw new ArgumentException("No tresor with tresor id in cache", nameof(tresorId));
            }

            var tresorPermission = _coreService.Cache.Tresors[tresorId].Proto.Permission;
            if (!_coreService.Cache.UserspaceState.CanCreateLiveLinks()) {
                return EditFailReason.Policy;
            }

            if (tresorPermission == TresorMemberState.Types.Permission.Reader) {
                return EditFailReason.Permission;
            }

            return EditFailReason.NoReason;
        }

        #endregion

        /// <summary>
        /// Among links in the tresor whose path hosts relPath per `IsHostDirForRelPaths`, keeps the
        /// one with the longest `RelPath`. For example, links on "a" and "a/b" both match relPath
        /// "a/b/c.txt", and "a/b" wins. Ties keep the first found, and link state is not filtered.
        /// </summary>
        public ProtoWrapper<LiveLinkState> GetClosestParentFolderLink(TresorId tresorId, string relPath) {
            ProtoWrapper<LiveLinkState> res = null;
            foreach (var link in _coreService.Cache.LiveLinks
                .Where(x => x.Value.TresorId == tresorId && CommonUtils.IsHostDirForRelPaths(x.Value.Proto.RelPath, relPath))) {
                if (res == null || link.Value.Proto.RelPath.Length > res.Proto.RelPath.Length) {
                    res = link.Value;
                }
            }

            return res;
        }

        /// <summary>
        /// Each allow-list entry is checked separately with the core. An exception of any type
        /// marks that entry as not allowed. An absent allow-list yields an empty list, not null.
        /// </summary>
        public async Task<List<string>> GetWhitelistedUsersNotAllowedCurrentlyAsync(ProtoWrapper<LiveLinkState> link) {
            var notAllowed = new List<string>();
            if (link.Proto.EmailWhitelist == null) {
                return notAllowed;
            }

            foreach (var emailOrDomain in link.Proto.EmailWhitelist?.EmailOrDomain) {
                try {
                    await _coreService.Core.CanSetEmailWhitelistAsync(emailOrDomain);
                } catch {
                    notAllowed.Add(emailOrDomain);
                }
            }

            return notAllowed;
        }

        /// <summary>
        /// Opens a fresh view model each time. It returns the confirmed allow-list only when the
        /// dialog result is true; a cancelled or closed dialog gives null.
        /// </summary>
        public async Task<List<string>> GetDefaultWhitelistAsync(bool isDirectoryLink) {
            var vm = SimpleIoc.Default.GetNewInstance<UpdateAllowedUsersListViewModel>();
            vm.IsDirectoryLink = isDirectoryLink;
            var result = await _dialogService.ShowDialogAsync(vm);

            return result == true ? vm.Whitelist.ToList() : null;
        }

        /// <summary>
        /// Same contract as `GetDefaultWhitelistAsync`. The update parameter is passed through to
        /// the dialog together with empty dialog parameters.
        /// </summary>
        public async Task<List<string>> GetUpdatedWhitelistAsync(UpdateAllowListParameter parameter) {
            var vm = SimpleIoc.Default.GetNewInstance<UpdateAllowedUsersListViewModel>();
            var result = await _dialogService.ShowDialogAsync(vm, new DialogParameters(), parameter);
            return result == true ? vm.Whitelist.ToList() : null;
        }

        /// <summary>
        /// Returns true when creation must stop after a message has been shown. File targets use
        /// the file validator. Folder and tresor targets use the stricter validator, which also
        /// rejects `User` permission. For example, a `User` member gets `NoReason` for a file but
        /// the folder no-permission message for a folder.
        /// </summary>
        private async Task<bool> HandleCreateFailAsync(TresorId tresorId, RelPathType relPathType, bool isDirectory) {
            var tresor = _coreService.Cache.Tresors[tresorId];
            var fail = relPathType == RelPathType.File ? CanCreateFileLiveLink(tresorId) : CanCreateFolderTresorLiveLink(tresorId);
            switch (fail) {
            case CreateFailReason.Policy:
                await _dialogService.ShowMessageAsync(Resources.LL_DisabledByPolicy);

                return true;
            case CreateFailReason.Permission:
                if (tresor.Proto.Permission == TresorMemberState.Types.Permission.User) {
                    await _dialogService.ShowMessageAsync(
                        isDirectory
                            ? Resources.LL_CreateFolderLinkNoPermission
                            : Resources.LL_CreateFileLinkNoPermission
                    );
                } else if (tresor.Proto.Permission == TresorMemberState.Types.Permission.Reader) {
                    await _dialogService.ShowMessageAsync(Resources.LL_CreateLinkWithViewerPermission);
                }

                return true;
            case CreateFailReason.NoReason:
                return false;
            // Reasons not listed above are logged and shown with a support line, and they stop
            // creation.
            default:
                await App.Current.Logger.LogErrorAsync("Unhandled error when creating live link");
                await _dialogService.ShowMessageAsync(Resources.LL_CreateLinkUnhandledError, showSupportLine: true);

                return true;
            }
        }

        /// <summary>
        /// Revokes silently with the reactivate flag set, so an expired link that allows
        /// inactivation is inactivated rather than removed. Then the create dialog opens for the
        /// same tresor and path, with the same source.
        /// </summary>
        private async Task<Id> ReactivateLiveLinkAsync(ProtoWrapper<LiveLinkState> link, MetricsSource source) {
            var relPathType = link.Proto.GetRelPathType();

            await RevokeLiveLinkAsync(link.Id, source, true, true);
            await _dialogService.ShowDialogCreateLink(link.TresorId, null, link.Proto.RelPath, source);

            return default(Id);
        }

        /// <summary>
        /// Lazily enumerates cached links in the given tresor. A null relPath yields links with an
        /// empty `RelPath`. Otherwise the path must match case-insensitively, so "Docs/A.txt" and
        /// "docs/a.txt" refer to the same item.
        /// </summary>
        private IEnumerable<ProtoWrapper<LiveLinkState>> GetLiveLinksForRelPath(TresorId tresorId, string relPath = null) {
            foreach (var link in _coreService.Cache.LiveLinks.Where(link => link.Value.TresorId == tresorId)) {
                if (relPath == null && string.IsNullOrEmpty(link.Value.Proto.RelPath)) {
                    yield return link.Value;
                } else if (link.Value.Proto.RelPath.Equals(relPath, StringComparison.OrdinalIgnoreCase)) {
                    yield return link.Value;
                }
            }
        }

        /// <summary>
        /// Used for folder and tresor-root targets. After the policy check, both `User` and
        /// `Reader` permissions fail with `Permission`.
        /// </summary>
        private CreateFailReason CanCreateFolderTresorLiveLink(TresorId tresorId) {
            if (!_coreService.Cache.Tresors.ContainsKey(tresorId)) {
                throw new ArgumentException("No tresor with tresor id in cache", nameof(tresorId));
            }

            var tresorPermission = _coreService.Cache.Tresors[tresorId].Proto.Permission;
            if (!_coreService.Cache.UserspaceState.CanCreateLiveLinks()) {
                return CreateFailReason.Policy;
            }

            if (tresorPermission == TresorMemberState.Types.Permission.User ||
                tresorPermission == TresorMemberState.Types.Permission.Reader) {
                return CreateFailReason.Permission;
            }

            return CreateFailReason.NoReason;
        }

        /// <summary>
        /// Used for file targets. Only `Reader` permission fails with `Permission`, so `User`
        /// members may link files.
        /// </summary>
        private CreateFailReason CanCreateFileLiveLink(TresorId tresorId) {
            if (!_coreService.Cache.Tresors.ContainsKey(tresorId)) {
                throw new ArgumentException("No tresor with tresor id in cache", nameof(tresorId));
            }

            var tresorPermission = _coreService.Cache.Tresors[tresorId].Proto.Permission;
            if (!_coreService.Cache.UserspaceState.CanCreateLiveLinks()) {
                return CreateFailReason.Policy;
            }

            if (tresorPermission == TresorMemberState.Types.Permission.Reader) {
                return CreateFailReason.Permission;
            }

            return CreateFailReason.NoReason;
        }

        /// <summary>
        /// An unknown tresor throws. A `Reader` fails with `Permission` before the creator check.
        /// Otherwise, a creator email that differs from the given email by ordinal comparison
        /// yields `OtherUserWarning`.
        /// </summary>
        private RevokeFailReason CanRevokeLiveLinkWithWarningWindow(
            TresorId tresorId,
            string linkCreatorEmail,
            string email
        ) {
            if (!_coreService.Cache.Tresors.ContainsKey(tresorId)) {
                throw new ArgumentException("No tresor with tresor id in cache", nameof(tresorId));
            }

            var tresorPermission = _coreService.Cache.Tresors[tresorId].Proto.Permission;
            if (tresorPermission == TresorMemberState.Types.Permission.Reader) {
                return RevokeFailReason.Permission;
            }

            if (linkCreatorEmail != email) {
                return RevokeFailReason.OtherUserWarning;
            }

            return RevokeFailReason.NoReason;
        }

        private void SendUiEventMetricsHelper(ProtoWrapper<LiveLinkState> link, MetricsSource source, bool isInactivate, bool isReactivate) {
            try {
                var isOtherUploadsTresor = SimpleIoc.Default.GetInstance<ITresorService>().GetOtherUploadsTresorId() == link.TresorId;
                var badPasswordLimitExceeded = link.Proto.IsPasswordProtected && link.Proto.IsBadPasswordLimitExceeded;
                // The open limit counts as exceeded once `OpenCount` reaches `OpenLimit`. For
                // example, a limit of 5 with 5 opens gives true. With no limit set it is false.
                var openLimitExceeded = link.Proto.IsOpenLimitSet && !(link.Proto.OpenCount < link.Proto.OpenLimit);
                // The dialog-shown event is chosen by `CanInactivate` on the link, not by whether
                // this revoke actually inactivates. A link that allows inactivation but gets
                // removed still reports the inactivate event.
                UserSessionLogger.Helper.AddFlow(
                    MetricsFlow.LiveLinkFlow,
                    link.Proto.CanInactivate ? ExtendedMetricsType.ExtendedMetrics_v2_LLM_LinkInactivateDialogShown : ExtendedMetricsType.ExtendedMetrics_v2_LLM_LinkRevokeDialogShown,
                    source,
                    sendImmediately: true
                );
                UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "type", link.Proto.GetMetricsType());
                // Derived from the expiration date alone, independently of the link's state. It is
                // false when no expiration date is set.
                var expired = link.Proto.IsExpirationDateSet && link.Proto.ExpirationDate.ToDateTime().IsPast();
                UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "expired", expired.ToMetricsBool());

                // The "reactivate" property is added to the flow only for inactivations. A removal
                // leaves it unset.
                if (isInactivate) {
                    UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "reactivate", isReactivate.ToMetricsBool());
                }

                UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "other_uploads", isOtherUploadsTresor.ToMetricsBool());
                UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "temporary_uploads", _coreService.Cache.UserspaceState.IsLiveLinkAutoDeletionEnabled.ToMetricsBool());
                UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "bad_password_limit_exceeded", badPasswordLimitExceeded.ToMetricsBool());
                UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "open_limit_exceeded", openLimitExceeded.ToMetricsBool());
                UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "link_id", link.Proto.DatabaseId);
                UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "is_link_creator", link.Proto.Creator.IsMe);

                // The schema-version property is added only when the link's tresor is cached; the
                // other properties are sent regardless.
                if (_coreService.Cache.Tresors.TryGetValue(link.TresorId, out var tresor)) {
                    UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, tresor.Proto.GetGkfSchemaVersionMetricsProperty());
                }

                UserSessionLogger.Helper.SendMetrics(
                    MetricsFlow.LiveLinkFlow,
                    link.Proto.CanInactivate ? ExtendedMetricsType.ExtendedMetrics_v2_LLM_LinkInactivateDialogShown : ExtendedMetricsType.ExtendedMetrics_v2_LLM_LinkRevokeDialogShown,
                    true
                );
            } catch {
            }
        }

        #endregion
    }
}
