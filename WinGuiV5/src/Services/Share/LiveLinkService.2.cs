/*
 * Creates, reactivates, revokes, copies, emails and edits shareable live links for files, folders
 * and whole tresors, and opens their access logs. State comes from `_coreService.Cache`,
 * operations go through `_coreService.Core`, and user interaction runs through dialogs, with
 * further services resolved from `SimpleIoc.Default` at call time. Creation checks the path type,
 * any existing link, policy and permission, and the allow list, then opens the share dialog. An
 * expired link is instead revoked silently and reopened in reactivate mode. Sharing-policy
 * enforcement rewrites a link's allow list and password through
 * `ModifyLiveLinkToMeetSharingPolicyCriteriaAsync`. Most steps also record usage metrics on the
 * live-link flow of `UserSessionLogger`.
 */
using GalaSoft.MvvmLight.Ioc;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Enums;
using WinGuiV5.Metrics;
using WinGuiV5.Model;
using WinGuiV5.Model.EmailLink;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.Properties;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.CollectionExtensions;
using WinGuiV5.ViewModel;
using WinGuiV5.ViewModel.EmailLink;
using WinGuiV5.ViewModel.Share;

namespace WinGuiV5.Services.Share
{
    /// <summary>
    /// Keeps no state of its own beyond the injected services, so every method works from whatever
    /// the cache holds at the moment it runs.
    /// </summary>
    public class LiveLinkService : ILiveLinkService
    {
        /// <summary>
        /// Gives access to both the in-memory cache of links, tresors and userspace state (`Cache`)
        /// and the asynchronous core operations (`Core`), which are used when the outcome must come
        /// from the core.
        /// </summary>
        private readonly ICoreService _coreService;
        private readonly IDialogService _dialogService;
        private readonly INavigationService _navigationService;
        private readonly IWindowService _windowService;

        /// <summary>
        /// Used for the duplicate-link errors and for failed sharing-policy modifications; other
        /// failures are logged through `App.Current.Logger` instead.
        /// </summary>
        private readonly Model.ILogger _log;

        /// <summary>
        /// Stores the dependencies as given, without null checks; every member assumes they are
        /// set.
        /// </summary>
        public LiveLinkService(
            ICoreService coreService,
            IDialogService dialogService,
            INavigationService navigationService,
            IWindowService windowService,
            Model.ILogger log)
        {
            _coreService = coreService;
            _dialogService = dialogService;
            _navigationService = navigationService;
            _windowService = windowService;
            _log = log;
        }

        /// <summary>
        /// Same userspace check that makes the create and edit checks below return `Policy`, so a
        /// `false` here means those paths would refuse too.
        /// </summary>
        public bool CanCreateLiveLinks()
        {
            return _coreService.Cache.UserspaceState.CanCreateLiveLinks();
        }

        /// <summary>
        /// Brings the Links page forward, selects the link and then opens either its edit dialog or
        /// its access log. Once the link is selected, any other path type does nothing more.
        /// </summary>
        public async Task NavigateToLinksAsync(Id linkId, ZenlavoPathService.LiveLinkPathType type)
        {
            // Navigation only happens when needed, so calling this while already on the Links page
            // keeps the current page view model.
            if (_navigationService.CurrentSubPageKey != Pages.Links)
            {
                await _navigationService.NavigateAsync(Pages.Links);
            }

            // The main window view model is resolved from the container on each call and switched
            // to the encrypted-links view before the window is shown.
            SimpleIoc.Default.GetInstance<IMainService>().MainModel.MainWindowVm.EncryptedLinksSelected = true;
            _windowService.ShowAndActivate();
            // The `as` cast gives null when the current page is some other view model; the method
            // then stops after showing the window, without selecting anything.
            EncryptedLinksViewModel encryptedLinksViewModel = _navigationService.CurrentPageViewModel as EncryptedLinksViewModel;
            if (encryptedLinksViewModel == null)
            {
                return; //Architecture problem
            }

            // `FirstOrDefault` over the dictionary pairs yields a default pair when no key
            // matches, and its `Value` is null, which the following check catches.
            ProtoWrapper<LiveLinkState> link = _coreService.Cache.LiveLinks.FirstOrDefault(a => a.Key == linkId).Value;
            if (link == null)
            {
                return;
            }
            // The link is selected before the expiry check, so even an expired link ends up
            // highlighted in the list.
            encryptedLinksViewModel.SelectItem(linkId);

            // `ModifyLiveLinkAsync` returns silently for expired links, so the warning is shown
            // here instead. Opening the access log of an expired link still goes ahead.
            if (link.Proto.State == LiveLinkState.Types.State.Expired && type == ZenlavoPathService.LiveLinkPathType.EditAppLiveLink)
            {
                // The message is queued on the GUI dispatcher at ApplicationIdle priority, so it
                // runs after pending higher-priority UI work such as the navigation and selection
                // above.
                await DispatcherExtensions.RunOnGuiAsync(() => _dialogService.ShowMessageAsync(
                    message: Resources.LL_Notification_Expired_Title,
                    acceptText: Resources.MessageBox_OK,
                    icon: MessageBoxIconTypes.Warning),
                    System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                return;
            }


            switch (type)
            {
                case ZenlavoPathService.LiveLinkPathType.EditAppLiveLink:
                    await ModifyLiveLinkAsync(linkId);
                    break;
                case ZenlavoPathService.LiveLinkPathType.AccessLog:
                    await OpenAccessLogsAsync(linkId);
                    break;
            }
        }

        /// <summary>
        /// Returns the new link's id, or an empty `Id` on every failure, cancel or refusal, so
        /// callers tell success apart by comparing against `new Id()`. An empty `relPath` means the
        /// whole tresor.
        /// </summary>
        public async Task<Id> CreateLiveLinkAsync(TresorId tresorId, string relPath = "", MetricsSource metricsSource = MetricsSource.Unknown)
        {
            // Lookup by tresor id; a null result ends the method with an empty id before any
            // dialog is shown.
            ProtoWrapper<TresorState> tresor = _coreService.Cache.Tresors[tresorId];

            if (tresor == null)
            {
                return new Id();
            }

            // Classifies the target: an empty `relPath` is a tresor link, an existing directory is
            // a folder link, an existing file is a file link, and anything else shows a
            // file-not-found message.
            RelPathType relPathType = RelPathType.File;
            if (string.IsNullOrEmpty(relPath))
            {
                relPathType = RelPathType.Tresor;
            }
            else if (await _coreService.Core.IsDirectoryExistsAsync(tresorId, relPath))
            {
                relPathType = RelPathType.Directory;
            }
            else if (!await _coreService.Core.IsFileExistsAsync(tresorId, relPath))
            {
                await _dialogService.ShowMessageAsync(
                    message: Resources.ELC_General_FileNotFound,
                    acceptText: Resources.MessageBox_OK,
                    icon: MessageBoxIconTypes.Error);
                return new Id();
            }

            // With `MetricsSource.Unknown` no creation flow is started, though later property
            // updates on the live-link flow still run.
            if (metricsSource != MetricsSource.Unknown)
            {
                UserSessionLogger.Helper.AddOrUpdateFlow(MetricsFlow.LiveLinkFlow, ExtendedMetricsType.LinkCreated, metricsSource);
            }

            // Collects every link on exactly this path that is not inactive. For a tresor link
            // `relPath` is the empty string, which matches links whose `RelPath` is also empty.
            var liveLinks = GetLiveLinksForRelPath(tresorId, relPath).Where(link => link.Proto.State != LiveLinkState.Types.State.Inactive).ToList();
            // Duplicates are only logged; the first entry in cache enumeration order decides what
            // happens next.
            if (liveLinks.Count > 1)
            {
                await _log.LogErrorAsync($"More than one not inactive link on an item");
            }

            // Only when that first link is expired is it reactivated instead of creating a new
            // one; an existing active link falls through to the normal checks and share dialog.
            if (liveLinks.Count > 0 && liveLinks[0].Proto.State == LiveLinkState.Types.State.Expired)
            {
                return await ReactivateLiveLinkAsync(liveLinks[0], metricsSource);
            }

            // True for both folder and tresor links, because both are directories; it selects the
            // folder-specific wording below.
            var isDirectory = relPathType != RelPathType.File;

            // Files use the laxer check, which refuses only viewers. Folders and tresors also
            // refuse editors: an editor on a folder gets `Permission`, and then the folder
            // no-permission message.
            switch (relPathType == RelPathType.File ? CanCreateFileLiveLink(tresorId) : CanCreateFolderTresorLiveLink(tresorId))
            {
                case CreateFailReason.Policy:
                    await _dialogService.ShowMessageAsync(
                        message: Resources.LL_DisabledByPolicy,
                        acceptText: Resources.MessageBox_OK,
                        icon: MessageBoxIconTypes.Error);
                    return new Id();
                case CreateFailReason.DrmTresor:
                    await _dialogService.ShowMessageAsync(
                        message: Resources.LL_DrmFoldersForbidden,
                        acceptText: Resources.MessageBox_OK,
                        icon: MessageBoxIconTypes.Error);
                    return new Id();
                // The message depends on the tresor permission. When it is neither editor nor
                // viewer, the switch breaks to the generic unhandled-error path at the end.
                case CreateFailReason.Permission:
                    if (tresor.Proto.Permission == TresorMemberState.Types.Permission.Editor)
                    {
                        await _dialogService.ShowMessageAsync(
                            message: isDirectory ? Resources.LL_CreateFolderLinkNoPermission : Resources.LL_CreateFileLinkNoPermission,
                            acceptText: Resources.MessageBox_OK,
                            icon: MessageBoxIconTypes.Error);
                        return new Id();
                    }
                    if (tresor.Proto.Permission == TresorMemberState.Types.Permission.Viewer)
                    {
                        await _dialogService.ShowMessageAsync(
                            message: Resources.LL_CreateLinkWithViewerPermission,
                            acceptText: Resources.MessageBox_OK,
                            icon: MessageBoxIconTypes.Error);
                        return new Id();
                    }
                    break;
                case CreateFailReason.NoReason:
                    // Stays empty unless the policy restricts sharing to allowed users, in which
                    // case the user must supply the list first.
                    var whitelist = new List<string>();
                    if (_coreService.Cache.UserspaceState.LiveLinkSharingPolicy == UserspaceState.Types.SharingPolicy.RestrictExternalsharingToAllowedUsers)
                    {
                        // A null list means the allow-list dialog was not confirmed, and creation
                        // is abandoned with an empty id.
                        whitelist = await GetDefaultWhitelistAsync(isDirectoryLink: !(relPathType == RelPathType.File));
                        if (whitelist == null)
                        {
                            return new Id(); //invalid email entered
                        }

                        var domainsInWhitelist = whitelist.Count(x => x.StartsWith("@"));
                        UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "allow_list_type", "only_allowed");
                        UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "allow_list_users_count", whitelist.Count - domainsInWhitelist);
                        UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "allow_list_email_domains_count", domainsInWhitelist);
                    }
                    else if (_coreService.Cache.UserspaceState.LiveLinkSharingPolicy == UserspaceState.Types.SharingPolicy.RestrictExternalsharingToZenlavoMembersOnly)
                    {
                        UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "allow_list_type", "only_subscription");
                    }


                    // The single path is passed together with flags derived from `relPathType`.
                    // Exactly one of `IsFileLink` and `IsTresorLink` may be set, while
                    // `IsFolderLink` is true for both folder and tresor links.
                    var createModelParams = new CreateLiveLinksModelInputParameters
                    {
                        RelOrFullPaths = new[] { relPath },
                        IsFileLink = relPathType == RelPathType.File,
                        IsFolderLink = isDirectory,
                        IsLocal = false,
                        IsTresorLink = relPathType == RelPathType.Tresor,
                        TresorId = tresorId,
                        Whitelist = whitelist,
                    };

                    // A new instance per call, so `PreparedLinkId` and `IsLinkCreationSucceeded`
                    // read afterwards belong only to this dialog.
                    var shareVm = SimpleIoc.Default.GetNewInstance<ShareViewModel>();

                    // The promo is built before the dialog, from the prepared id. Its `LinkId` is
                    // taken from the cache and becomes "Unknown" when that id is not cached yet.
                    EmailPluginsPromoContentViewModel promoVm = SetupEmailPluginsPromoVM(shareVm.PreparedLinkId, "livelink_creation");
                    if (promoVm != null)
                    {
                        // The promo handler is attached only for the lifetime of the dialog and
                        // detached once it closes, so the share view model holds no reference to
                        // it afterwards.
                        shareVm.LiveLinkCreated += promoVm.LinkCreatedEventHandler;
                    }

                    await _dialogService.ShowDialogAsync(shareVm, new DialogParametersShareDialog(null) { PromoContentVm = promoVm }, createModelParams);

                    // The prepared id is returned only when the dialog reports success; cancel or
                    // failure gives an empty id.
                    var newLinkId = (shareVm.IsLinkCreationSucceeded ? shareVm.PreparedLinkId : new Id());

                    if (promoVm != null)
                    {
                        shareVm.LiveLinkCreated -= promoVm.LinkCreatedEventHandler;
                    }

                    // The first-link tutorial runs even when the dialog was cancelled. Its flag is
                    // cleared before the tutorial starts, so it shows once for this user's data.
                    var userSpecificObjects = SimpleIoc.Default.GetInstance<IUserSpecificObjectsService>().UserSpecificObjects;
                    if (userSpecificObjects.Global.GlobalSpecificData.IsFirstCloudBrowserLink)
                    {
                        var windowService = SimpleIoc.Default.GetInstance<IWindowService>();
                        userSpecificObjects.Global.GlobalSpecificData.IsFirstCloudBrowserLink = false;
                        userSpecificObjects.OtherUploadsTutorial = new OtherUploadsTutorial(windowService.GetHost());
                        userSpecificObjects.OtherUploadsTutorial.ShowLinksTab();
                    }
                    return newLinkId;
            }
            // Reached only when the `Permission` case found a permission other than editor or
            // viewer.
            await App.Current.Logger.LogErrorAsync($"Unhandled error when creating live link");
            await _dialogService.ShowMessageAsync(
                message: Resources.LL_CreateLinkUnhandledError,
                isCrossCompanyWarning: true,
                acceptText: Resources.MessageBox_OK,
                icon: MessageBoxIconTypes.Error);
            return new Id();
        }

        /// <summary>
        /// Handles a local file-system path: a mapped drive path goes to the cloud browser by
        /// tresor name, a path inside a synced tresor goes to the cloud browser by tresor id, and
        /// any other path opens the share dialog as an "other uploads" link.
        /// </summary>
        public async Task CreateLiveLinkAsync(string fsPath, MetricsSource metricsSource)
        {
            var isFile = System.IO.File.Exists(fsPath);
            var isFolder = System.IO.Directory.Exists(fsPath);

            // Both flags false means the path does not exist, and the call returns silently.
            if (isFile == isFolder)
            {
                return;
            }

            ICloudBrowserService _cloudBrowserService = SimpleIoc.Default.GetInstance<ICloudBrowserService>();

            // On the mapped drive the first path segment names a tresor, which is matched
            // ordinally against the drive's tresor names to find its id.
            if (WebDavUiHandler.IsAvailableOnDrivePath(fsPath))
            {
                var res = WebDavUiHandler.GetTresorNameAndRelPathOfPath(fsPath);
                var kvp = _coreService.Cache.GetTresorsForDrive().FirstOrDefault(x => x.Key.Equals(res.Item1, StringComparison.InvariantCulture));
                // No matching name leaves the default pair, whose default `TresorId` ends the
                // call.
                if (kvp.Value == default(TresorId)) return;
                await _cloudBrowserService.ShowCreateLinkInCloudBrowserAsync(kvp.Value, res.Item2, MetricsSource.Unknown);
            }
            else
            {
                // The resolver returns the tresor id and relative path, or null when the path lies
                // outside every synced tresor.
                var resolvedFsPath = SimpleIoc.Default.GetInstance<IFsPathResolverService>().ResolvePath(fsPath);
                if (resolvedFsPath != null)
                {
                    var tresorId = resolvedFsPath.Item1;
                    var relPath = resolvedFsPath.Item2;

                    //Cached values may not be up to date (link creator's device != this device)
                    GetRelPathInfoResult relPathInfo = await _coreService.Core.GetRelPathInfoAsync(tresorId, relPath);

                    // A positive link id from the core means a link already exists, so the metrics
                    // record a copy; otherwise they record a creation. The cloud browser is opened
                    // in both cases.
                    if (relPathInfo.Result.LiveLinkIdWrapper.HasValue && relPathInfo.Result.LiveLinkIdWrapper.Value > 0)
                    {
                        UserSessionLogger.Helper.AddOrUpdateFlow(MetricsFlow.LiveLinkFlow, ExtendedMetricsType.LinkCopied, metricsSource);
                        UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "type", isFile ? "file" : "folder");
                    }
                    else
                    {
                        //Creation case
                        UserSessionLogger.Helper.AddOrUpdateFlow(MetricsFlow.LiveLinkFlow, ExtendedMetricsType.LinkCreated, metricsSource);
                        UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, isFile ? "files" : "folders", 1);
                    }

                    // Paths inside a synced tresor are never other uploads, hence the fixed
                    // `false`.
                    UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "other_uploads", false.ToMetricsBool());
                    UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "temporary_uploads", _coreService.Cache.UserspaceState.IsLiveLinkAutoDeletionEnabled.ToMetricsBool());
                    await _cloudBrowserService.ShowCreateLinkInCloudBrowserAsync(tresorId, relPath, metricsSource);
                }
                else
                {
                    //This creates a live link for "other uploads"
                    UserSessionLogger.Helper.AddOrUpdateFlow(MetricsFlow.LiveLinkFlow, ExtendedMetricsType.LinkCreated, metricsSource);
                    UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "other_uploads", true.ToMetricsBool());
                    UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "temporary_uploads", _coreService.Cache.UserspaceState.IsLiveLinkAutoDeletionEnabled.ToMetricsBool());
                    UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, isFile ? "files" : "folders", 1);

                    // The Links page is brought up before the local-path share dialog opens over
                    // it.
                    if (_navigationService.CurrentSubPageKey != Pages.Links)
                    {
                        await _navigationService.NavigateAsync(Pages.Links);
                    }

                    await Task.Delay(100);
                    
                    // Local mode passes the full file-system path with an empty tresor id, and the
                    // share dialog works from the local path rather than a tresor location.
                    await _dialogService.ShowDialogAsync<ShareViewModel>(new DialogParametersShareDialog(null),
                        new CreateLiveLinksModelInputParameters()
                        {
                            TresorId = new TresorId(),
                            IsLocal = true,
                            RelOrFullPaths = new[] { fsPath },
                            IsFileLink = isFile,
                            IsFolderLink = isFolder,
                            IsTresorLink = false,
                        });
                }
            }
        }

        /// <summary>
        /// Inactivates or permanently removes a link after an optional confirmation. It returns
        /// `true` only when the core call succeeded, and `false` when the link is not cached, can
        /// be neither removed nor inactivated, the user cancels, or the core throws.
        /// </summary>
        public async Task<bool> RevokeLiveLinkAsync(Id liveLinkId, MetricsSource source, bool isSilent = false, bool isReactivate = false)
        {
            if (!_coreService.Cache.LiveLinks.ContainsKey(liveLinkId))
            {
                return false;
            }

            var link = _coreService.Cache.LiveLinks[liveLinkId];
            // A link that allows neither action cannot be revoked at all.
            if (!link.Proto.CanRemove && !link.Proto.CanInactivate)
            {
                return false;
            }

            //Show confirm dialog if needed
            var isExpiredLL = link.Proto.State == LiveLinkState.Types.State.Expired || link.Proto.State == LiveLinkState.Types.State.Inactive;
            // `&&` binds tighter than `||`, so this reads `CanInactivate && ((Expired &&
            // isReactivate) || !Expired)`. An active link that can be inactivated is inactivated.
            // An expired one is removed, unless `isReactivate` is set, in which case it is
            // inactivated.
            var isInactivate = link.Proto.CanInactivate
                                && (link.Proto.State == LiveLinkState.Types.State.Expired && isReactivate || !(link.Proto.State == LiveLinkState.Types.State.Expired));
            if (!isSilent)
            {
                var name = link.Proto.FileName.GetFileName(false);

                // Expired and inactive links get a header naming the file. The extra description
                // below appears only when the link will be removed rather than inactivated.
                string messageHeader = isExpiredLL ? Resources.RemoveInactiveLink_Remove_FileHeader.FormatSmart(name) : Resources.LL_Revoke_Header;
                string messageText = isExpiredLL ? Resources.RemoveInactiveLink_Single_Warning : Resources.RemoveLink_Single_Revoke;

                bool? result = await _dialogService.ShowMessageAsync(
                    message: messageHeader,
                    detailedMessage: messageText,
                    acceptText: Resources.ELC_Link_Revoke,
                    cancelText: Resources.MessageBox_Cancel,
                    description: isInactivate ? null : Resources.RemoveExpiredLinks_WarningDescription,
                    icon: MessageBoxIconTypes.Warning);

                // A null result (dialog dismissed) is treated like an explicit cancel.
                if (!((result == true)))
                {
                    return false;
                }
            }

            // Metrics are sent before the core call, so they are recorded even when that call then
            // fails.
            SendRevokeMetrics(link, source, isInactivate, isReactivate);

            try
            {
                if (isInactivate)
                {
                    await _coreService.Core.InactivateLiveLinkAsync(link.Id, new TresorId());
                }
                else
                {
                    await _coreService.Core.RemoveLiveLinkAsync(link.Id, new TresorId());
                }

                // Silent mode, used by reactivation, suppresses the success toast and the error
                // dialogs below.
                if (!isSilent)
                {
                    ToastManager.Instance.ShowToastNotification(Resources.Toast_LinkRevoke, MessageBoxIconTypes.Success);
                }
                return true;
            }
            catch (CoreException e)
            {
                await App.Current.Logger.LogErrorAsync("RevokeSharedFile coreexception", e);
                if (!isSilent)
                {
                    // A network error gets its own message; every other core error code shows the
                    // general revoke failure.
                    MessageBoxShows.ShowUnknownErrorDialog(
                        message: e.Error.Code == Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode.NetworkError
                           ? Resources.ELC_FailedToRevokeNetwork
                           : Resources.ELC_FailedToRevoke,
                        acceptText: Resources.MessageBox_OK,
                        icon: MessageBoxIconTypes.Error, e.GetErrorCodeOrNoError());
                }
                return false;
            }
            catch (Exception e)
            {
                await App.Current.Logger.LogErrorAsync("RevokeSharedFile exception", e);
                if (!isSilent)
                {
                    MessageBoxShows.ShowUnknownErrorDialog(Resources.ELC_FailedToRevoke,
                        Resources.MessageBox_OK,
                        MessageBoxIconTypes.Error);
                }
                return false;
            }
        }

        /// <summary>
        /// Reads the link state fresh from the core instead of the cache. Only an active link is
        /// copied; a missing, expired, inactive or disabled link is ignored without feedback.
        /// </summary>
        public async Task CopyLinkToClipboardAsync(Id liveLinkId, MetricsSource metricsSource, bool showToast = true)
        {
            ProtoWrapper<LiveLinkState> linkState = await _coreService.Core.GetLiveLinkStateSafeAsync(liveLinkId);
            if (linkState == null || linkState.Proto.State != LiveLinkState.Types.State.Active)
            {
                return;
            }

            CommonUtils.ClipboardSetText(linkState.Proto.Url);
            if (showToast)
            {
                ToastManager.Instance.ShowToastNotification(Resources.ELC_Finished, MessageBoxIconTypes.Success);
            }

            // Clipboard and toast are already done at this point; a tresor missing from the cache
            // only skips the metric.
            if (!_coreService.Cache.Tresors.ContainsKey(linkState.TresorId))
            {
                return;
            }

            var isOtherUploadsTresor = _coreService.Cache.Tresors[linkState.TresorId].Proto.SpecialTresorType == TresorState.Types.SpecialTresorType.OtherUploads;
            // The metric type is "file" unless the link is a directory, in which case an empty
            // `RelPath` makes it "tresor" and a non-empty one makes it "folder".
            var type = "file";
            if (linkState.Proto.IsDirectory)
            {
                type = string.IsNullOrEmpty(linkState.Proto.RelPath) ? "tresor" : "folder";
            }

            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.LinkCopied, new Dictionary<string, string> {
                    { "source", metricsSource.SourceToString() },
                    { "email_provider", "paste" },
                    { "other_uploads", isOtherUploadsTresor.ToMetricsBool() },
                    { "temporary_uploads", _coreService.Cache.UserspaceState.IsLiveLinkAutoDeletionEnabled.ToMetricsBool() },
                    { "type", type },
                    { "link_id", linkState.Proto.DatabaseId }
                });
        }

        /// <summary>
        /// Opens the email dialog for a cached link and logs the launch metric afterwards. It
        /// returns silently when either the link or its tresor is not cached.
        /// </summary>
        public async Task EmailLinkAsync(Id liveLinkId, MetricsSource metricsSource = MetricsSource.Unknown)
        {
            if (!_coreService.Cache.LiveLinks.ContainsKey(liveLinkId))
            {
                return;
            }

            ProtoWrapper<LiveLinkState> linkState = _coreService.Cache.LiveLinks[liveLinkId];
            if (!_coreService.Cache.Tresors.ContainsKey(linkState.TresorId))
            {
                return;
            }
            ProtoWrapper<TresorState> tresorState = _coreService.Cache.Tresors[linkState.TresorId];

            // Tresor-level links have an empty `RelPath`, so the email target is then the tresor
            // name; otherwise it is the last path segment.
            bool forTresor = string.IsNullOrEmpty(linkState.Proto.RelPath);

            var target = forTresor ?
                            (tresorState.Proto.Name) :
                            (linkState.Proto.RelPath).GetFileName(false);

            var linkType = EmailLinkViewModel.LinkType.FileLiveLink;
            string typeMetric = "file";

            // The link type stays `FileLiveLink` unless the link is a directory, which makes it a
            // tresor link or a folder link depending on `forTresor`.
            if (linkState.Proto.IsDirectory)
            {
                linkType = forTresor ? EmailLinkViewModel.LinkType.TresorLiveLink : EmailLinkViewModel.LinkType.FolderLiveLink;
                typeMetric = forTresor ? "tresor" : "folder";
            }

            // The dialog writes the chosen email provider into this object; "unknown" remains if
            // it never sets one.
            var metric = new MetricProperty<string>("email_provider", "unknown");

            var hasUserConfirmed = await _dialogService.ShowDialogAsync<EmailLinkViewModel>(
                new EmailLinkModelParameters
                {
                    LinkType = linkType,
                    Target = target,
                    Url = linkState.Proto.Url,
                    Metric = metric
                });

            var isOtherUploadsTresor = tresorState.Proto.SpecialTresorType == TresorState.Types.SpecialTresorType.OtherUploads;
            //not sending email_provider if user leaves the EmailAppView without selecting an email provider
            var emailProviderValue = hasUserConfirmed == false ? "do_not_send" : metric.Value;

            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v2_SSEL_EmailIntegrationLaunch,
                new Dictionary<string, string>
                {
                    { "source", metricsSource.SourceToString() },
                    { metric.Name, emailProviderValue },
                    { "other_uploads", isOtherUploadsTresor.ToMetricsBool() },
                    { "temporary_uploads", _coreService.Cache.UserspaceState.IsLiveLinkAutoDeletionEnabled.ToMetricsBool() },
                    { "type", typeMetric },
                    { "link_id", linkState.Proto.DatabaseId }
                }
            );

        }

        /// <summary>
        /// Opens the edit dialog for a cached, non-expired link, after a warning when someone else
        /// created it. The click metric is logged first, even when the method returns early.
        /// </summary>
        public async Task ModifyLiveLinkAsync(Id liveLinkId, MetricsSource source = MetricsSource.Unknown)
        {
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v2_SSEL_ModifyClicked);
            if (!_coreService.Cache.LiveLinks.ContainsKey(liveLinkId))
            {
                return;
            }

            ProtoWrapper<LiveLinkState> link = _coreService.Cache.LiveLinks[liveLinkId];

            if (!_coreService.Cache.Tresors.ContainsKey(link.TresorId))
            {
                return;
            }

            ProtoWrapper<TresorState> tresor = _coreService.Cache.Tresors[link.TresorId];

            // Expired links cannot be edited and are skipped silently here; `NavigateToLinksAsync`
            // shows the expiry warning for that case itself.
            if (link.Proto.State == LiveLinkState.Types.State.Expired)
            {
                return;
            }

            // Editing another user's link needs an explicit OK.
            if (!link.Proto.Creator.IsMe)
            {
                var result = await _dialogService.ShowMessageAsync(
                    message: Resources.LL_ModifyWarnTitle,
                    detailedMessage: Resources.LL_ModifyWarnDescription,
                    acceptText: Resources.MessageBox_OK,
                    cancelText: Resources.MessageBox_Cancel,
                    isCrossCompanyWarning: false,
                    isContentVisibilityRisk: false,
                    description: null,
                    descriptionLink: null,
                    icon: MessageBoxIconTypes.Warning);

                // On cancel a full `LinkModified` metric is logged with every modified flag false
                // and result "cancel_config".
                if (result != true)
                {
                    UserSessionLogger.Instance.LogMetricAlways(
                        metricType: ExtendedMetricsType.LinkModified,
                        props: new Dictionary<string, string>
                        {
                            { "source", source.SourceToString() },
                            { "type", link.Proto.GetMetricsType() },
                            { "other_uploads", (tresor.Proto.SpecialTresorType == TresorState.Types.SpecialTresorType.OtherUploads).ToMetricsBool() },
                            { "temporary_uploads", _coreService.Cache.UserspaceState.IsLiveLinkAutoDeletionEnabled.ToMetricsBool() },
                            { "open_limit", link.Proto.OpenLimit.ToString() },
                            { "password", link.Proto.IsPasswordProtected.ToMetricsBool() },
                            { "expiration", link.Proto.DaysToExpiration().ToString() },
                            { "modified_expiration", false.ToMetricsBool() },
                            { "modified_open_limit", false.ToMetricsBool() },
                            { "modified_password", false.ToMetricsBool() },
                            { "result", "cancel_config" },
                            { "email_provider", "n/a" }
                        }
                    );
                    return;
                }
            }

            // The tresor was checked above to be cached, so this check cannot throw here. It
            // returns `Policy` when link creation is disabled, `Permission` for viewers and
            // `NoReason` otherwise.
            switch (CanEditLiveLinkWithWarningWindow(link.TresorId))
            {
                case EditFailReason.Policy:
                    await _dialogService.ShowMessageAsync(
                        message: Resources.SharingPolicy_ModifyLinkError_Title,
                        detailedMessage: Resources.SharingPolicy_ModifyLinkError_Description,
                        acceptText: Resources.MessageBox_OK,
                        icon: MessageBoxIconTypes.Error);
                    return;
                case EditFailReason.Permission:
                    if (tresor.Proto.Permission == TresorMemberState.Types.Permission.Editor)
                    {
                        await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.LL_CreateFolderLinkNoPermission,
                            Resources.MessageBox_OK,
                            MessageBoxIconTypes.Error,
                            default(Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode),
                            false);
                        return;
                    }
                    else if (tresor.Proto.Permission == TresorMemberState.Types.Permission.Viewer)
                    {
                        await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.LL_CreateLinkWithViewerPermission,
                            Resources.MessageBox_OK,
                            MessageBoxIconTypes.Error,
                            default(Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode),
                            false);
                        return;
                    }
                    break;
                case EditFailReason.NoReason:
                    // The modification flow starts only once every check has passed, tagged with
                    // the link's target type.
                    UserSessionLogger.Helper.AddFlow(MetricsFlow.LiveLinkFlow, ExtendedMetricsType.LinkModified, source, link.GetLinkTargetType().GetLinkFlowTypeForMetrics());

                    var shareModelVm = SimpleIoc.Default.GetInstance<IDialogService>();
                    EmailPluginsPromoContentViewModel promoVm = SetupEmailPluginsPromoVM(liveLinkId, "livelink_modification");
                    // Edit mode passes the cached link state, and the promo view model (possibly
                    // null) goes into the dialog parameters.
                    await shareModelVm.ShowDialogAsync<ShareViewModel>(new DialogParametersShareDialog(null) { PromoContentVm = promoVm },
                        new EditLiveLinksModelInputParameters
                        {
                            LinkState = link,
                        });
                    return;
            }
            // Reached only when the `Permission` case found a permission other than editor or
            // viewer.
            await App.Current.Logger.LogErrorAsync($"Unhandled error when modifying link");
            await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.LL_CreateLinkUnhandledError,
                Resources.MessageBox_OK,
                MessageBoxIconTypes.Error,
                default(Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode),
                true);
        }

        /// <summary>
        /// Returns null when neither promo feature flag is set, and callers pass that null on as
        /// "no promo". Otherwise it returns a fresh promo view model.
        /// </summary>
        private EmailPluginsPromoContentViewModel SetupEmailPluginsPromoVM(Id linkId, string source)
        {
            // When the website flag is set it wins over the store flag; it also picks tracked URLs
            // and the "zenlavo_website" target.
            bool isPromoForWebsite = _coreService.Cache.UserspaceState.HasEmailPluginsPromoForLiveLinksWithArticleOnClientFeatureFlag();
            bool isPromoForAddonStore = _coreService.Cache.UserspaceState.HasEmailPluginsPromoForLiveLinksWithStoreOnClientFeatureFlag();
            if (isPromoForWebsite || isPromoForAddonStore)
            {
                // The user's tracking id is added only to the website URLs built through
                // `IUrlService`; the store URLs are fixed strings.
                var promoParams = new Dictionary<string, string> { { "userid", _coreService.Cache.UserspaceState.TrackingId } };
                var urlParams = new UTMparameters(UTMsource.App, UTMmedium.Product, UTMcampaign.EmailAddonPromo);
                var emailPromoVm = SimpleIoc.Default.GetNewInstance<EmailPluginsPromoContentViewModel>();
                IUrlService urlService = SimpleIoc.Default.GetInstance<IUrlService>();
                emailPromoVm.Initialize(new EmailPluginsPromoContentViewModelParameters()
                {
                    OutlookButtonUrl = isPromoForWebsite ? urlService.GetUri("https://www.product.example/outlook-addon", urlParams, promoParams).ToString() : "https://www.product.example/r/outlook-addon",
                    GmailButtonUrl = isPromoForWebsite ? urlService.GetUri("https://www.product.example/gmail-addon", urlParams, promoParams).ToString() : "https://www.product.example/r/gmail-addon",
                    Source = source,
                    LinkId = _coreService.Cache.LiveLinks.TryGetValue(linkId, out var linkState) ? linkState.Proto.DatabaseId : "Unknown",
                    PromoTarget = isPromoForWebsite ? "zenlavo_website" : "addon_store",
                });
                return emailPromoVm;
            }
            return null;
        }

        /// <summary>
        /// Shows the access-log dialog for a cached link whose tresor is also cached, passing the
        /// link's proto, tresor and source name.
        /// </summary>
        public async Task OpenAccessLogsAsync(Id liveLinkId, MetricsSource source = MetricsSource.Unknown)
        {
            if (!_coreService.Cache.LiveLinks.ContainsKey(liveLinkId))
            {
                return;
            }

            ProtoWrapper<LiveLinkState> link = _coreService.Cache.LiveLinks[liveLinkId];
            if (!_coreService.Cache.Tresors.ContainsKey(link.TresorId))
            {
                return;
            }

            var modelParams = new AccessLogsModelInputParameters
            {
                LinkId = link.Id,
                LinkState = link.Proto,
                TresorId = link.TresorId,
                Source = source.SourceToString(),
            };
            await _dialogService.ShowDialogAsync<AccessLogsViewModel>(modelParams);
        }

        /// <summary>
        /// Returns null when the path exists neither as a file nor as a directory, resolves outside
        /// every synced tresor, or has no active or disabled link on exactly that relative path.
        /// </summary>
        public ProtoWrapper<LiveLinkState> GetExistingLiveLink(string fileSystemPath)
        {
            if (!System.IO.File.Exists(fileSystemPath) && !System.IO.Directory.Exists(fileSystemPath)) return null;
            var resolvedPath = SimpleIoc.Default.GetInstance<IFsPathResolverService>().ResolvePath(fileSystemPath);
            if (resolvedPath == null) return null;
            return GetExistingActiveLiveLink(resolvedPath.Item1, resolvedPath.Item2);
        }

        /// <summary>
        /// Disabled links count as active here, the same set of states `GetExistingActiveLiveLink`
        /// accepts.
        /// </summary>
        private bool IsLiveLinkActive(ProtoWrapper<LiveLinkState> link)
        {
            return link != null && (link.Proto.State == LiveLinkState.Types.State.Active || link.Proto.State == LiveLinkState.Types.State.Disabled);
        }

        public bool HasActiveLiveLink(string fileSytemPath)
        {
            return (GetExistingLiveLink(fileSytemPath) != null);
        }

        public bool HasActiveLiveLink(TresorId tresorId, string relPath)
        {
            return GetExistingActiveLiveLink(tresorId, relPath) != null;
        }

        /// <summary>
        /// With a non-empty `relPath` this looks for any active link in the tresor whose path lies
        /// under `relPath`, as decided by `CommonUtils.IsHostDirForRelPaths`. With an empty
        /// `relPath` only tresor-level links, whose `RelPath` is empty, count.
        /// </summary>
        public bool HasActiveLiveLinkInsideFolder(TresorId tresorId, string relPath)
        {
            return _coreService.Cache.LiveLinks.Any(x => IsLiveLinkActive(x.Value)
               && x.Value.TresorId == tresorId
               && (!string.IsNullOrEmpty(relPath) ? CommonUtils.IsHostDirForRelPaths(relPath, x.Value.Proto.RelPath) : string.IsNullOrEmpty(x.Value.Proto.RelPath)));
        }

        /// <summary>
        /// Throws `ArgumentException` when the tresor is not cached. The policy is checked before
        /// the permission, and only viewers are refused, so editors may edit links.
        /// </summary>
        public EditFailReason CanEditLiveLinkWithWarningWindow(TresorId tresorId)
        {
            if (!_coreService.Cache.Tresors.ContainsKey(tresorId))
            {
                throw new ArgumentException("No tresor with tresor id in cache", nameof(tresorId));
            }
            TresorMemberState.Types.Permission permission = _coreService.Cache.Tresors[tresorId].Proto.Permission;
            if (!_coreService.Cache.UserspaceState.CanCreateLiveLinks())
            {
                return EditFailReason.Policy;
            }
            if (permission == TresorMemberState.Types.Permission.Viewer)
            {
                return EditFailReason.Permission;
            }

            return EditFailReason.NoReason;
        }

        /// <summary>
        /// Among links in the tresor whose path hosts `relPath`, whatever their state, keeps the
        /// one with the longest `RelPath`. For links "A" and "A/B" and `relPath` "A/B/c.txt" it
        /// picks "A/B" (3 characters against 1). On equal lengths the first one enumerated stays.
        /// </summary>
        public ProtoWrapper<LiveLinkState> GetClosestParentFolderLink(TresorId tresorId, string relPath)
        {
            ProtoWrapper<LiveLinkState> closestLink = null;
            //Longest path will be the closest one
            foreach (var linkStateKvp in _coreService.Cache.LiveLinks.Where(x => x.Value.TresorId == tresorId && CommonUtils.IsHostDirForRelPaths(x.Value.Proto.RelPath, relPath)))
            {
                if (closestLink == null ||
                    linkStateKvp.Value.Proto.RelPath.Length > closestLink.Proto.RelPath.Length)
                {
                    closestLink = linkStateKvp.Value;
                }
            }
            return closestLink;
        }

        /// <summary>
        /// Resends the link's current open-limit, expiration, download-protection and notification
        /// settings unchanged, replacing only the allow list and the password state. Returns
        /// `false` when the core call throws, after logging.
        /// </summary>
        public async Task<bool> ModifyLiveLinkToMeetSharingPolicyCriteriaAsync(string source, ProtoWrapper<LiveLinkState> link, LiveLinkState.Types.EmailWhitelist newWhitelistSettings, SecureString newPassword = null)
        {
            try
            {
                await _coreService.Core.ModifyLiveLinkAsync(
                    linkId: link.Id,
                    expectedTresorId: link.TresorId,
                    isOpenLimitSet: link.Proto.IsOpenLimitSet,
                    openLimit: link.Proto.OpenLimit,
                    isExpirationDateSet: link.Proto.IsExpirationDateSet,
                    expirationDate: link.Proto.ExpirationDate,
                    isPasswordProtected: newPassword != null,
                    password: newPassword?.ToStringFromSecureString(),
                    isBadPasswordLimitExceeded: false,
                    trackingState: LiveLinkState.Types.TrackingState.UnsetTrackingState,
                    trackMe: null,
                    isDownloadProtected: link.Proto.IsDownloadProtected,
                    emailNotification: link.Proto.EmailNotification,
                    killConsumptionTracking: false,
                    killPageViewTracking: false,
                    watermarkSettings: null,
                    isWhitelistSet: true,
                    whitelist: newWhitelistSettings
                );
                // The metric is built only after the core call has returned, inside
                // `ErrorHandlerUtils.HandleExceptions`, so it describes a completed modification.
                ErrorHandlerUtils.HandleExceptions(() =>
                {
                    ProtoWrapper<TresorState> tresor = _coreService.Cache.Tresors[link.TresorId];

                    var properties = MetricsHelper.GetDefaultProperties(ExtendedMetricsType.LinkModified, MetricsSource.Unknown,
                        link.Proto.GetLinkTypeForMetrics());

                    properties["source"] = source;
                    properties["temporary_uploads"] = (tresor.Proto.SpecialTresorType == TresorState.Types.SpecialTresorType.ExternalLiveLink).ToMetricsBool();
                    properties["other_uploads"] = (tresor.Proto.SpecialTresorType == TresorState.Types.SpecialTresorType.OtherUploads).ToMetricsBool();
                    properties["open_limit"] = link.Proto.OpenLimitForMetrics();
                    properties["password"] = link.Proto.IsPasswordProtected.ToMetricsBool();
                    properties["expiration"] = link.Proto.DaysToExpirationForMetrics();
                    properties["result"] = "success";
                    properties["access_log"] = link.Proto.AccessLogsForMetrics();
                    properties["consumption_tracking"] = link.Proto.GetConsumptionTrackingStateForMetrics();
                    properties["is_download_protected"] = link.Proto.IsDownloadProtected.ToMetricsBool();
                    properties["has_email_notification"] = link.Proto.EmailNotification.ToMetricsBool();
                    properties["has_watermark_statictext"] = (!string.IsNullOrEmpty(link.Proto.WatermarkSettings?.StaticText)).ToMetricsBool();
                    properties["has_watermark_dynamicfield"] = (link.Proto.WatermarkSettings?.HasDynamicField ?? false).ToMetricsBool();

                    // Every modified flag is false except the allow list, which is the only change
                    // this method reports.
                    properties["modified_expiration"] = false.ToMetricsBool();
                    properties["modified_open_limit"] = false.ToMetricsBool();
                    properties["modified_password"] = false.ToMetricsBool();

                    properties["modified_access_log"] = false.ToMetricsBool();
                    properties["modified_download_protection"] = false.ToMetricsBool();
                    properties["modified_email_notification"] = false.ToMetricsBool();
                    properties["modified_pageview_tracking"] = false.ToMetricsBool();
                    properties["modified_watermark_statictext_toggle"] = false.ToMetricsBool();
                    properties["modified_watermark_statictext_text"] = false.ToMetricsBool();
                    properties["modified_watermark_dynamicfield"] = false.ToMetricsBool();
                    properties["modified_email_verification"] = false.ToMetricsBool();

                    properties["modified_allow_list"] = true.ToMetricsBool();
                    properties["allow_list_type"] = newWhitelistSettings.AllowListTypeForMetrics();
                    properties["allow_list_users_count"] = newWhitelistSettings.AllowListUsersCountForMetrics();
                    properties["allow_list_email_domains_count"] = newWhitelistSettings.AllowListDomainsCountForMetrics();

                    UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.LinkModified, properties);
                }, null);
                
                // Success means the core call returned; the metric work above does not change the
                // result.
                return true;
            }
            catch (Exception ex)
            {
                // Failures are logged here, and `EnforceSharingPolicyAsync` then shows a generic
                // error.
                await _log.LogAsync("Failed to modify live link to meet SP criteria", ex);
                return false;
            }
        }

        /// <summary>
        /// Acts only on links whose tracking state is `PageViewAndConsumption`; for all others,
        /// including a null link, it returns `false` without doing anything. It returns `true` only
        /// when the link was modified successfully.
        /// </summary>
        public async Task<bool> EnforceSharingPolicyAsync(string source, ProtoWrapper<LiveLinkState> link, CreateLiveLinksViewModel vm = null)
        {
            if (link?.Proto.TrackingState == LiveLinkState.Types.TrackingState.PageViewAndConsumption)
            {
                UserspaceState userspaceState = _coreService.Cache.UserspaceState;
                // Stays null when the whitelist cases below do not apply, or when every entry is
                // still allowed; the modification is then sent with a null allow list.
                LiveLinkState.Types.EmailWhitelist shouldBeWhitelist = null;

                //From SSP or no tresor members: restrict sharing to Zenlavo members
                if (link.Proto.EmailWhitelist?.SubscriptionAccess != true && userspaceState.LiveLinkSharingPolicy == UserspaceState.Types.SharingPolicy.RestrictExternalsharingToZenlavoMembersOnly)
                {
                    // Under the members-only policy, a link without subscription access is
                    // switched to subscription access after the user confirms; dismissing or
                    // declining aborts with `false`.
                    if (await _dialogService.ShowMessageAsync(
                            message: Resources.SharingPolicy_WhitelistToMembersOnly_Title, detailedMessage: Resources.SharingPolicy_WhitelistToMembersOnly_Description,
                            acceptText: Resources.WhatsNew_Okay, icon: MessageBoxIconTypes.Warning) != true)
                    {
                        return false;
                    }
                    shouldBeWhitelist = new LiveLinkState.Types.EmailWhitelist() { SubscriptionAccess = true };
                }
                //From SSP: Ask for whitelist
                else if ((link.Proto.EmailWhitelist?.EmailOrDomain == null || link.Proto.EmailWhitelist?.EmailOrDomain.Count == 0) && userspaceState.LiveLinkSharingPolicy == UserspaceState.Types.SharingPolicy.RestrictExternalsharingToAllowedUsers)
                {
                    // Under the allowed-users policy, a link with no allow list must get one from
                    // the dialog; cancelling aborts.
                    List<string> whitelist = await GetDefaultWhitelistAsync(isDirectoryLink: false);
                    if (whitelist == null)
                    {
                        return false;
                    }
                    shouldBeWhitelist = new LiveLinkState.Types.EmailWhitelist();
                    shouldBeWhitelist.EmailOrDomain.Add(whitelist);
                }
                //From SSP: Whitelist includes emails not-allowed in SP
                else if (userspaceState.LiveLinkSharingPolicy == UserspaceState.Types.SharingPolicy.RestrictExternalsharingToAllowedUsers &&
                    link.Proto.EmailWhitelist?.EmailOrDomain?.Count >= 1)
                {
                    // Each entry is re-checked against the core. For [a, b, c] with b rejected
                    // this gives `notAllowed` [b] and `allowed` [a, c], and after confirmation the
                    // list becomes [a, c].
                    var notAllowed = await GetWhitelistedUsersNotAllowedCurrentlyAsync(link);
                    var allowed = link.Proto.EmailWhitelist.EmailOrDomain.Except(notAllowed).ToList();

                    //We prompt the user to changed to only the allowed users if at least one allowed mail was found
                    if (notAllowed.Count >= 1 && allowed.Count > 0)
                    {
                        if (await _dialogService.ShowMessageAsync(
                             message: Resources.SharingPolicy_WhitelistResolve_Title,
                             detailedMessage: Resources.SharingPolicy_WhitelistToMembersOnly_Description,
                             acceptText: Resources.WhatsNew_Okay, icon: MessageBoxIconTypes.Warning) != true)
                        {
                            return false;
                        }
                        shouldBeWhitelist = new LiveLinkState.Types.EmailWhitelist();
                        shouldBeWhitelist.EmailOrDomain.Add(allowed);
                    }
                    else if (notAllowed.Count >= 1 && allowed.Count == 0)
                    {
                        List<string> whitelist = await GetDefaultWhitelistAsync(isDirectoryLink: false);
                        if (whitelist == null)
                        {
                            return false;
                        }
                        shouldBeWhitelist = new LiveLinkState.Types.EmailWhitelist();
                        shouldBeWhitelist.EmailOrDomain.Add(whitelist);
                    }
                }

                SecureString newPassword = null;
                // A password is added only when policy makes one mandatory, the link has none, and
                // a view model is supplied. Its existing non-empty password is used; otherwise the
                // user is prompted, and declining aborts.
                if (!link.Proto.IsPasswordProtected && userspaceState.IsLiveLinkPasswordMandatory() && vm != null)
                {
                    if (vm.Password != null && vm.Password.Length > 0)
                    {
                        newPassword = vm.Password;
                    }
                    else if (await vm.CreatePasswordBeforeEditLinkAsync() == true)
                    {
                        newPassword = vm.Password;
                    }
                    else
                    {
                        return false;
                    }
                }

                // The core call happens only after all prompts have been answered, so any cancel
                // above leaves the link untouched.
                if (!await ModifyLiveLinkToMeetSharingPolicyCriteriaAsync(source, link, shouldBeWhitelist, newPassword))
                {
                    CoreExceptionOnlyErrorHandler.ShowUnexpectedError();
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Calls the core once per entry, in sequence. Any exception, whatever its cause, marks
        /// that entry as not allowed. The link must have a non-null `EmailWhitelist`.
        /// </summary>
        public async Task<List<string>> GetWhitelistedUsersNotAllowedCurrentlyAsync(ProtoWrapper<LiveLinkState> link)
        {
            var notAllowed = new List<string>();
            foreach (var whitelistEmail in link.Proto.EmailWhitelist.EmailOrDomain)
            {
                //Check if we are still allowed to invite this user
                try
                {
                    await _coreService.Core.CanSetEmailWhitelistAsync(whitelistEmail);
                }
                catch (Exception)
                {
                    notAllowed.Add(whitelistEmail);
                }
            }
            return notAllowed;
        }

        /// <summary>
        /// Opens a fresh allow-list dialog and returns a copy of its list only on an explicit
        /// `true`; cancel or dismissal gives null, which callers treat as abort.
        /// </summary>
        public async Task<List<string>> GetDefaultWhitelistAsync(bool isDirectoryLink)
        {
            var vm = SimpleIoc.Default.GetNewInstance<UpdateAllowedUsersListViewModel>();
            vm.IsDirectoryLink = isDirectoryLink;
            bool? result = await _dialogService.ShowDialogAsync(vm);
            return result == true ? vm.Whitelist.ToList() : null;
        }

        /// <summary>
        /// Accepts active and disabled links on exactly this path and returns null when none exist.
        /// </summary>
        private ProtoWrapper<LiveLinkState> GetExistingActiveLiveLink(TresorId tresorId, string relPath)
        {
            var activeLinks = GetLiveLinksForRelPath(tresorId, relPath).Where(link => link.Proto.State == LiveLinkState.Types.State.Active || link.Proto.State == LiveLinkState.Types.State.Disabled).ToList();
            if (activeLinks.IsEmpty())
            {
                return null;
            }

            if (activeLinks.Count > 1)
            {
                _log.LogErrorAsync($"More than one active link on an item"); //always going to use the first
            }

            return activeLinks[0];
        }

        /// <summary>
        /// Captures the path type before revoking. It then inactivates the link silently, because
        /// `isReactivate` makes an inactivatable expired link inactivate rather than be removed,
        /// and opens the share dialog in reactivate mode.
        /// </summary>
        private async Task<Id> ReactivateLiveLinkAsync(ProtoWrapper<LiveLinkState> link, MetricsSource source)
        {
            var type = link.Proto.GetRelPathType();
            await RevokeLiveLinkAsync(link.Id, source, isSilent: true, isReactivate: true);
            // Starts a creation flow marked as a reactivation, with tresor, file and folder counts
            // taken from the captured type.
            UserSessionLogger.Helper.AddFlow(MetricsFlow.LiveLinkFlow, ExtendedMetricsType.LinkCreated, source, reactivateFlow: true);
            UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "tresor", (type == RelPathType.Tresor).ToMetricsBool());
            UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "files", type == RelPathType.File ? "1" : "0"); //BulkFlow don't handles bool
            UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "folders", type == RelPathType.Directory ? "1" : "0"); //BulkFlow don't handles bool

            var dialogService = SimpleIoc.Default.GetInstance<IDialogService>();
            var shareViewModel = SimpleIoc.Default.GetNewInstance<ShareViewModel>();
            await dialogService.ShowDialogAsync(shareViewModel, new DialogParametersShareDialog(null),
                new CreateLiveLinksModelInputParameters()
                {
                    TresorId = link.TresorId,
                    IsLocal = false,
                    RelOrFullPaths = new[] { link.Proto.RelPath },
                    IsFileLink = !link.Proto.IsDirectory,
                    IsFolderLink = link.Proto.IsDirectory,
                    IsTresorLink = link.Proto.IsTresorLink(),
                    IsReactivateMode = true,
                });
            // As in normal creation, an empty id signals that the dialog did not succeed.
            return shareViewModel.IsLinkCreationSucceeded ? shareViewModel.PreparedLinkId : new Id();
        }

        /// <summary>
        /// Lazy iterator that re-reads the cache on every enumeration. A null `relPath` matches
        /// only links with an empty `RelPath`; any other value matches by ordinal, case-insensitive
        /// equality, so "Docs/a.txt" matches "docs/A.TXT".
        /// </summary>
        private IEnumerable<ProtoWrapper<LiveLinkState>> GetLiveLinksForRelPath(TresorId tresorId, string relPath = null)
        {
            foreach (var link in _coreService.Cache.LiveLinks.Where(link => link.Value.TresorId == tresorId))
            {
                if (relPath == null && string.IsNullOrEmpty(link.Value.Proto.RelPath))
                {
                    yield return link.Value;
                }
                else if (link.Value.Proto.RelPath.Equals(relPath, StringComparison.OrdinalIgnoreCase))
                {
                    yield return link.Value;
                }
            }
        }

        /// <summary>
        /// Checks run in a fixed order: DRM tresor, then policy, then permission. Editors and
        /// viewers are both refused, so only other permission levels may create folder or tresor
        /// links. Throws when the tresor is not cached.
        /// </summary>
        private CreateFailReason CanCreateFolderTresorLiveLink(TresorId tresorId)
        {
            if (!_coreService.Cache.Tresors.ContainsKey(tresorId))
            {
                throw new ArgumentException("No tresor with tresor id in cache", nameof(tresorId));
            }

            ProtoWrapper<TresorState> tresor = _coreService.Cache.Tresors[tresorId];
            TresorMemberState.Types.Permission permission = tresor.Proto.Permission;
            if (tresor.Proto.IsDrm)
            {
                return CreateFailReason.DrmTresor;
            }
            if (!_coreService.Cache.UserspaceState.CanCreateLiveLinks())
            {
                return CreateFailReason.Policy;
            }
            if (permission == TresorMemberState.Types.Permission.Editor || permission == TresorMemberState.Types.Permission.Viewer)
            {
                return CreateFailReason.Permission;
            }

            return CreateFailReason.NoReason;
        }

        /// <summary>
        /// Same order as the folder check, except that only viewers are refused, so editors may
        /// create file links.
        /// </summary>
        private CreateFailReason CanCreateFileLiveLink(TresorId tresorId)
        {
            if (!_coreService.Cache.Tresors.ContainsKey(tresorId))
            {
                throw new ArgumentException("No tresor with tresor id in cache", nameof(tresorId));
            }

            ProtoWrapper<TresorState> tresor = _coreService.Cache.Tresors[tresorId];
            TresorMemberState.Types.Permission permission = tresor.Proto.Permission;
            if (tresor.Proto.IsDrm)
            {
                return CreateFailReason.DrmTresor;
            }
            if (!_coreService.Cache.UserspaceState.CanCreateLiveLinks())
            {
                return CreateFailReason.Policy;
            }
            if (permission == TresorMemberState.Types.Permission.Viewer)
            {
                return CreateFailReason.Permission;
            }

            return CreateFailReason.NoReason;
        }

        /// <summary>
        /// Refuses viewers first. It then asks for a warning when the two email strings differ
        /// under exact, case-sensitive comparison. Throws when the tresor is not cached.
        /// </summary>
        private RevokeFailReason CanRevokeLiveLinkWithWarningWindow(TresorId tresorId, string linkCreatorEmail, string email)
        {
            if (!_coreService.Cache.Tresors.ContainsKey(tresorId))
            {
                throw new ArgumentException("No tresor with tresor id in cache", nameof(tresorId));
            }
            if (_coreService.Cache.Tresors[tresorId].Proto.Permission == TresorMemberState.Types.Permission.Viewer)
            {
                return RevokeFailReason.Permission;
            }
            if (linkCreatorEmail != email)
            {
                return RevokeFailReason.OtherUserWarning;
            }

            return RevokeFailReason.NoReason;
        }

        /// <summary>
        /// Every step sits inside a catch-all, so a metrics failure never stops the revoke that
        /// follows.
        /// </summary>
        private void SendRevokeMetrics(ProtoWrapper<LiveLinkState> link, MetricsSource source, bool isInactivate = false, bool isReactivate = false)
        {
            try
            {
                bool isOtherUploadsTresor;

                var dataService = SimpleIoc.Default.GetInstance<ITresorService>();
                // Other uploads is decided by comparing with the id from `ITresorService`, not by
                // the tresor's special type.
                isOtherUploadsTresor = dataService.GetOtherUploadsTresorId() == link.TresorId;

                bool badPasswordLimitExceeded = (link.Proto.IsPasswordProtected && link.Proto.IsBadPasswordLimitExceeded);
                // Counts as exceeded once the open count reaches the limit: limit 5 with 5 opens
                // gives `true`.
                bool openLimitExceeded = (link.Proto.IsOpenLimitSet && link.Proto.OpenCount >= link.Proto.OpenLimit);

                // The event type follows `link.Proto.CanInactivate` alone, not whether this call
                // inactivates or removes.
                UserSessionLogger.Helper.AddFlow(MetricsFlow.LiveLinkFlow, link.Proto.CanInactivate ? ExtendedMetricsType.LinkInactivated : ExtendedMetricsType.LinkRevoked, source, reactivateFlow: true);
                UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "type", link.Proto.GetMetricsType());
                // Expiry is computed from the expiration date against the current time rather than
                // from the link's state.
                bool isExpired = link.Proto.IsExpirationDateSet && link.Proto.ExpirationDate.ToDateTime().IsPast();
                UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "expired", isExpired.ToMetricsBool());
                if (isInactivate)
                {
                    // The reactivate property is recorded only for inactivations.
                    UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "reactivate", isReactivate.ToMetricsBool());
                }
                UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "other_uploads", isOtherUploadsTresor.ToMetricsBool());
                UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "temporary_uploads", _coreService.Cache.UserspaceState.IsLiveLinkAutoDeletionEnabled.ToMetricsBool());
                UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "bad_password_limit_exceeded", badPasswordLimitExceeded.ToMetricsBool());
                UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "open_limit_exceeded", openLimitExceeded.ToMetricsBool());
                UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "link_id", link.Proto.DatabaseId);
                UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "is_link_creator", link.Proto.Creator.IsMe);
                // Sends the flow under the same event type chosen when it was started above.
                UserSessionLogger.Helper.SendMetrics(MetricsFlow.LiveLinkFlow, link.Proto.CanInactivate ? ExtendedMetricsType.LinkInactivated : ExtendedMetricsType.LinkRevoked);
            }
            catch
            {
            }
        }
    }
}
