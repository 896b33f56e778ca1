/*
 * Drives the cloud browser for a tresor: it opens, closes and re-targets the browser through the
 * navigation service, and starts file operations (delete, restore, download, permanent delete,
 * folder creation, version history, manual e-mail notices) by filling parameter objects for
 * dialogs. Most public entry points split a relative path into a directory and a file name, switch
 * to the Tresors sub-page if needed, and then funnel into OpenCloudBrowserAsync. That method
 * checks the path, the cached tresor and the view model before it navigates. The instance also
 * keeps two pieces of mutable state for the browser to read back later: a per-folder item
 * selection cache and a single tresor id to select.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using Google.Protobuf.Collections;
using SmartFormat;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model;
using WinGuiV5.Model.ShareModels;
using WinGuiV5.Properties;
using WinGuiV5.Search.Domain.UseCase;
using WinGuiV5.Services.Share;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Utilities.CollectionExtensions;
using WinGuiV5.Utilities.PathUtilities;
using WinGuiV5.ViewModel;
using WinGuiV5.Windows.SelectedContents;
using TresorId = Zenlavo.AsyncCore.ManagedWrapper.TresorId;
using ILogger = WinGuiV5.Model.ILogger;

namespace WinGuiV5.Services
{
    public class CloudBrowserService : ICloudBrowserService
    {
        readonly ICoreService _coreService;
        readonly IDialogService _dialogService;
        readonly IMainService _mainService;
        readonly INavigationService _navigationService;
        readonly IUserSpecificObjectsService _userSpecificObjectsService;
        readonly ILogger _log;
        /// <summary>
        /// Maps a (tresor id, folder relative path) pair to the (item name, is-in-trash) pair that
        /// should be selected when that folder is shown again. Saving again for the same pair
        /// overwrites the earlier entry.
        /// </summary>
        readonly Dictionary<Tuple<TresorId, string>, Tuple<string, bool>> _selectionCache;
        /// <summary>
        /// Holds the tresor to select next; a default-constructed TresorId is the "nothing to
        /// select" value that ClearTresorToSelect writes back.
        /// </summary>
        TresorId _tresorIdToSelect;

        public CloudBrowserService(ICoreService coreService, IDialogService dialogService,
            IUserSpecificObjectsService userSpecificObjectsService, INavigationService navigationService, IMainService mainService,
            ILogger log)
        {
            _coreService = coreService;
            _dialogService = dialogService;
            _userSpecificObjectsService = userSpecificObjectsService;
            _navigationService = navigationService;
            _mainService = mainService;
            _log = log;
            _selectionCache = new Dictionary<Tuple<TresorId, string>, Tuple<string, bool>>();
        }

        #region public

        public async Task OpenCloudBrowserAsync(TresorId tresorId, TresorViewModel usingViewModel = null
            , string relPath = "", bool? isTrash = null,
            string highlightItem = "", bool withCreateLink = false, bool highlightItemIsTrashed = false,
            List<string> fileNamesToHighlight = null,
            MetricsSource source = MetricsSource.Unknown)
        {
            // The metric is logged on every call, including calls that end early below and the
            // recursive fallback call.
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Tresor_CloudBrowserScreen, false);
            // A non-empty relPath must exist before navigating. The lookup searches the trash when
            // either isTrash is true or the highlighted item is trashed. An empty relPath skips
            // the check and means the tresor root.
            if (!string.IsNullOrEmpty(relPath) &&
                !await _coreService.Core.IsDirectoryExistsAsync(tresorId, relPath, isTrash == true || highlightItemIsTrashed))
            {
                await _log.LogErrorAsync("The directory doesn't exist");
                // Falls back to the tresor root with the same view model and drops every
                // highlight, trash and link option. Because relPath is empty in that call, the
                // existence check cannot fail again, so the recursion stops after one level.
                await OpenCloudBrowserAsync(tresorId, usingViewModel);
                return;
            }
            // The tresor must be in the core cache; `trstate` is needed right after to read the
            // hidden flag.
            if (!_coreService.Cache.Tresors.TryGetValue(tresorId, out var trstate))
            {
                await _log.LogErrorAsync("OpenCloudBrowserAsync: The tresor doesn't exist!");
                return;
            }
            // Hidden tresors opened while the Links sub-page of Main is shown are browsed inside
            // that tab instead of navigating to the Tresors page.
            if (_navigationService.CurrentPageKey == Pages.Main && _navigationService.CurrentSubPageKey == Pages.Links && trstate.Proto.IsHidden)
            {
                await OpenLinksTabCloudBrowserAsync(tresorId, relPath);
                return;
            }

            // A caller-supplied view model wins. Otherwise the view model is taken from the main
            // model's tresor list, and it must be a TresorViewModel or nothing opens.
            var tvm = usingViewModel;
            if (tvm == null)
            {
                if (_mainService.MainModel.TresorsModel.TresorsList.ContainsKey(tresorId) &&
                    _mainService.MainModel.TresorsModel.TresorsList[tresorId] is TresorViewModel)
                    tvm = _mainService.MainModel.TresorsModel.TresorsList[tresorId] as TresorViewModel;
                else
                {
                    await App.Current.Logger.LogErrorAsync("Could not find tresor VM to use with cloud browser");
                    return;
                }
            }

            // A trashed item can only be highlighted in trash view, so the user is asked to
            // switch. If they cancel, navigation still continues with trash view left off.
            if (highlightItemIsTrashed && !_userSpecificObjectsService.UserSpecificObjects.IsTrashView)
            {
                if (await MessageBoxShows.ShowSomeQuestionDialogAsync(Resources.ActivityWall_TrashedItem_WarningHeader,
                    Resources.MessageBox_OK, Resources.MessageBox_Cancel, MessageBoxIconTypes.Warning,
                    Resources.ActivityWall_TrashedItem_WarningDescription))
                {
                    _userSpecificObjectsService.UserSpecificObjects.IsTrashView = true;
                }
            }

            // Every option is handed to the browser page as one input object; the page does the
            // actual highlighting.
            await _navigationService.NavigateAsync(Pages.Tresors, new CloudBrowserModelInputParameters
            {
                TresorId = tresorId,
                HostTresorViewModel = tvm,
                RelPath = relPath,
                IsTrash = isTrash,
                ItemToHighlight = highlightItem,
                ItemToHighlightIsInTrash = highlightItemIsTrashed,
                ItemsToHighlight = fileNamesToHighlight
            });

            // The highlight path is built from the folder and item name and is used only for the
            // optional live link. When highlightItem is empty it is just the folder path.
            var highlightItemRelPath = MyPath.Combine(false, relPath, highlightItem);
            if (withCreateLink)
                await SimpleIoc.Default.GetInstance<ILiveLinkService>().CreateLiveLinkAsync(tresorId, highlightItemRelPath, source);

            if (this._mainService.MainModel.TresorsModel.TresorsVm.ScrollToTresor != null)
                await this._mainService.MainModel.TresorsModel.TresorsVm.ScrollToTresor(tvm);

            // Selection change is raised only when no single item is highlighted and the simple-UI
            // A/B variant is off.
            if (string.IsNullOrEmpty(highlightItem) && !SimpleIoc.Default.GetInstance<IAbTestService>().IsAbTestSimpleUi) 
                _mainService.MainModel.TresorsModel.InvokeSelectionChanged(tvm);
        }

        /// <summary>
        /// Adapter with a different argument order; `isInTrash` becomes the trashed-highlight flag
        /// of ShowFileInCloudBrowserAsync.
        /// </summary>
        public Task OpenFileAsync(string relPath, TresorId tresorId, bool isInTrash)
            => ShowFileInCloudBrowserAsync(tresorId, relPath, isInTrash);

        public async Task OpenFileInCloudBrowserAsync(TresorId tresorId, string fullPathAndFileName,
            RecentChangeState.Types.Type changeType)
        {
            // Turns an absolute file system path into a tresor-relative path (Item2). When the
            // path cannot be resolved the method does nothing.
            var pathAndTresorIdTuple = SimpleIoc.Default.GetInstance<IFsPathResolverService>().ResolvePath(fullPathAndFileName);
            if (pathAndTresorIdTuple == null)
                return;

            string relativePath = pathAndTresorIdTuple.Item2;

            // Only the DirM and FileM change types are treated as trashed items; every other
            // change type is looked up outside the trash.
            bool isTrashed = changeType == RecentChangeState.Types.Type.DirM ||
                             changeType == RecentChangeState.Types.Type.FileM;
            GetRelPathInfoResult relativePathInfoResult = null;
            try
            {
                // Trashed items are looked up in the trash only; a second lookup outside it would
                // overwrite the result. A thrown lookup leaves the result null, so nothing opens.
                relativePathInfoResult = await Core.Master.GetRelPathInfoAsync(tresorId, relativePath, isTrashed);
            }
            catch
            {
                await App.Current.Logger.LogErrorAsync("We couldn't open file from Recent changes.");
            }

            // The browser opens only when the lookup returned a result object; a null result or a
            // thrown lookup leaves the UI unchanged.
            if (relativePathInfoResult?.Result != null)
                await ShowFileInCloudBrowserAsync(tresorId, relativePath, isTrashed);
        }

        /// <summary>
        /// The default TresorId means "close whatever tresor is open"; a specific id closes the
        /// browser only if it is showing that tresor.
        /// </summary>
        public async Task CloseCloudBrowserAsync(TresorId tresorId = new TresorId())
        {
            // All work runs on the GUI thread at ApplicationIdle priority, so it happens after
            // pending UI work has been processed.
            await DispatcherExtensions.RunOnGuiAsync(async () =>
            {
                // On the TresorsPage2ViewModel layout, closing means returning to the root listing
                // and forgetting the tresor to select; the tresorId argument is not checked on
                // this path.
                var tetpsm = _navigationService.CurrentPageViewModel as TresorsPage2ViewModel;
                if (tetpsm != null)
                {
                    ClearTresorToSelect();
                    await tetpsm.OpenRootAsync();
                    return;
                }

                await _navigationService.NavigateAsync(Pages.Tresors);
                // After navigating, the current page must be the classic TresorsPageViewModel;
                // otherwise there is no browser model to reset.
                if (!(_navigationService.CurrentPageViewModel is TresorsPageViewModel tetpm))
                    return;
                else if (tresorId != new TresorId()
                         && tetpm.CloudBrowserM.GetTresorId() != tresorId)
                    return;
                // The old browser model is disposed before it is replaced by an empty one. The
                // selected-contents panel then falls back to a tresor skeleton and the tresor list
                // loses its selection.
                tetpm.CloudBrowserM.Dispose();
                tetpm.CloudBrowserM = new CloudBrowserModel();
                tetpm.MainWindowVm.SelectedContentOperations = new GlobalSelectedSkeleton(SkeletonType.Tresor);
                tetpm.TresorsVm.DeselectTresor();
            }, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        }

        public async Task ShowCloudBrowserAsync(TresorId tresorId, string relPath = "",
            List<string> fileNamesToHighlight = null)
        {
            // Navigates to the Tresors sub-page only when it is not already shown, so calling
            // again does not stack a second navigation.
            if (_navigationService.CurrentSubPageKey != Pages.Tresors)
                await _navigationService.NavigateAsync(Pages.Tresors);
            await OpenCloudBrowserAsync(tresorId, relPath: relPath, fileNamesToHighlight: fileNamesToHighlight);
        }

        public async Task ShowCreateLinkInCloudBrowserAsync(TresorId tresorId, string relPath,
            MetricsSource source = MetricsSource.Unknown)
        {
            if (_navigationService.CurrentSubPageKey != Pages.Tresors)
                await _navigationService.NavigateAsync(Pages.Tresors);
            // A null relPath is treated as the empty string. The folder part becomes the browser
            // location and the file name becomes the highlighted item that the live link is
            // created for.
            var directoryName = MyPath.GetDirectoryName(relPath ?? "", false);
            var fileName = MyPath.GetFileName(relPath ?? "", false);
            await OpenCloudBrowserAsync(tresorId, relPath: directoryName, withCreateLink: true, highlightItem: fileName,
                    source: source);
        }

        public async Task ShowFileInCloudBrowserAsync(TresorId tresorId, string relPath, bool isInTrash = false)
        {
            if (_navigationService.CurrentSubPageKey != Pages.Tresors)
                await _navigationService.NavigateAsync(Pages.Tresors);
            // Same split as above; the file name is highlighted and isInTrash asks
            // OpenCloudBrowserAsync to search the trash and offer trash view.
            var directoryName = MyPath.GetDirectoryName(relPath ?? "", false);
            var fileName = MyPath.GetFileName(relPath ?? "", false);
            await OpenCloudBrowserAsync(tresorId, relPath: directoryName,
                highlightItem: fileName,
                highlightItemIsTrashed: isInTrash);
        }

        public async Task ShowFileVersionsInCloudBrowserAsync(TresorId tresorId, string relPath)
        {
            if (_navigationService.CurrentSubPageKey != Pages.Tresors)
                await _navigationService.NavigateAsync(Pages.Tresors);
            var directoryName = MyPath.GetDirectoryName(relPath ?? "", false);
            var fileName = MyPath.GetFileName(relPath ?? "", false);
            // The browser is opened and awaited first, then the version dialog is shown on top of
            // it for the full relPath.
            await OpenCloudBrowserAsync(tresorId, relPath: directoryName, highlightItem: fileName);
            await ShowFileVersionsAsync(tresorId, relPath);
        }

        public async Task ShowFileVersionsAsync(TresorId tresorId, string relPath)
        {
            // Does nothing, with no message, when the tresor is not in the core cache.
            if (_coreService.Cache.Tresors.ContainsKey(tresorId))
            {
                var trststte = _coreService.Cache.Tresors[tresorId];

                // The path info is always requested outside the trash, so a trashed file reports
                // as missing here.
                var resultProto = await Core.Master.GetRelPathInfoAsync(trststte.TresorId, relPath, false).SafeAsync();
                
                // A null result, an error result or a PathDoesNotExist status all show the same
                // "deleted" message.
                if (resultProto == null || resultProto.Error.IsError() || resultProto.Result?.Status == RelPathInfo.Types.Status.PathDoesNotExist)
                {
                    // The message type is the returned error code, or Ok when there was no result
                    // object at all.
                    await _dialogService.ShowMessageAsync(Resources.ELC_GetFileFailedDeleted, type: resultProto?.Error?.Code ?? Error.Types.ErrorCode.Ok);
                    return;
                }

                // The dialog receives the cached tresor state, not only the id, together with the
                // file's relative path.
                await _dialogService.ShowDialogAsync<VersionActivityViewModel>(new DialogParameters
                {
                    NoContentAroundMargin = true
                },
                    new VersionActivityModelInputParameters
                    {
                        RelPath = relPath,
                        TresorProto = trststte
                    });
            }
        }

        /// <summary>
        /// Resolves a live link id to its tresor and path through the core cache; each failed
        /// lookup is logged and the method stops.
        /// </summary>
        public async Task OpenLinkLocationAsync(Id id)
        {
            if (!_coreService.Cache.LiveLinks.TryGetValue(id, out var link))
            {
                await _log.LogAsync("Failed to open link location, no link with the given id");
                return;
            }
            if (!_coreService.Cache.Tresors.TryGetValue(link.TresorId, out var tresor))
            {
                await _log.LogAsync("Failed to open link location, no tresor with the given tresor id");
                return;
            }
            // Links in visible tresors open through the normal Tresors page browser at the link's
            // relative path.
            if (!tresor.Proto.IsHidden)
            {
                await ShowFileInCloudBrowserAsync(link.TresorId, link.Proto.RelPath);
                return;
            }
            // Hidden-tresor links can only be opened from the Links page, whose view model handles
            // them itself.
            if (!(_navigationService.CurrentPageViewModel is EncryptedLinksViewModel elvm))
            {
                await _log.LogAsync("Failed to open link from hidden tresor, current tab is not the Links");
                return;
            }
            await elvm.OpenLinkInHiddenTresorAsync(id);
        }

        public void SendManualEmailNotification(TresorId tresorId, List<IFsEntryViewModel> items,
            MetricsSource source)
        {
            // The tresor must have a cached member list; otherwise no e-mail is prepared.
            var tresorMembers = _coreService.Cache.TresorMembers;
            if (!tresorMembers.ContainsKey(tresorId))
                return;

            var zenlavoPathService = SimpleIoc.Default.GetInstance<IZenlavoPathService>();
            // Recipients are members with a non-null proto, in the Accepted state, who are not the
            // current user, reduced to their e-mail addresses.
            var notificationUsersEmails = tresorMembers[tresorId]
                .SelectNotNull(a => a.Proto)
                .Where(a => a.State == TresorMemberState.Types.State.Accepted)
                .Where(a => !a.User.IsMe)
                .Select(a => a.User.Email)
                .ToList();

            // With no recipients no metric is logged and no e-mail is built.
            if (notificationUsersEmails.IsEmptyOrNull())
                return;

            // Each selected entry becomes one holder with its path from the path service, its
            // name, its tresor name and its directory flag.
            var notificationModels = items.Select(a => new ManualEmailNotificationHolder(zenlavoPathService.GetZenlavoPath(tresorId, a.RelPath, a.IsDirectory), a.Name, a.TresorName, a.IsDirectory)).ToList();

            // Files are counted as everything that is not a directory. For example, three items
            // with one directory give folders 1 and files 2. An empty item list gives 0 and 0 and
            // still goes on to send.
            var folders = notificationModels.Count(a => a.IsDirectory);
            var files = notificationModels.Count - folders;
            var recipients = notificationUsersEmails.Count;

            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ManualEmailNotification,
                new Dictionary<string, string>
                {
                    { "source", source.SourceToString() },
                    { "folders", folders.ToString() },
                    { "files", files.ToString() },
                    { "recipients", recipients.ToString() }
                }, false);

            var model = new EmailModel(notificationUsersEmails, notificationModels);
            
            // The message is handed to the default mail application; this method does not wait for
            // the message to be sent.
            model.Send(MailProviders.DefaultApp);
        }

        #endregion

        #region internal

        public async Task DeleteItemsAsync(TresorId tresorId, List<IFsEntryViewModel> items)
        {
            // The source folder is taken from the first item, so the list must not be empty;
            // First() throws on an empty list.
            var relPath = MyPath.GetDirectoryName(items.First().RelPath, false);
            var coreService = SimpleIoc.Default.GetInstance<ICoreService>();

            // A new confirm-and-progress view model is created for each operation, so no dialog
            // state carries over between calls.
            var vm = SimpleIoc.Default.GetNewInstance<ConfirmAndProgressViewModel>();
            var paramObj = new ConfirmAndProgressModelInputParameters
            {
                Items = items,
                SourceDirRelPath = relPath,
                TresorId = tresorId,
                OperationType = ConfirmAndProgressOperationType.MoveToTrashOrPermanentDelete,
                IsRestricted = coreService.Cache.UserspaceState.CanDeletePermanently
                               == Error.Types.ErrorCode.CanNotDeletePermanently
            };

            await _dialogService.ShowDialogAsync(vm, new DialogParameters(), paramObj);
            // Search results are reloaded after the dialog closes, whatever the user chose.
            SimpleIoc.Default.GetInstance<SearchUseCase>().Reload();
        }

        public async Task RestoreItemsAsync(TresorId tresorId, List<IFsEntryViewModel> items)
        {
            // A restore needs at least one item, and every item must be trashed. A single
            // untrashed item cancels the whole batch without a message.
            if (items.Count == 0 || items.Any(x => !x.IsTrashed))
                return;

            var vm = SimpleIoc.Default.GetNewInstance<ConfirmAndProgressViewModel>();
            var paramObj = new ConfirmAndProgressModelInputParameters
            {
                Items = items,
                SourceDirRelPath = MyPath.GetDirectoryName(items.First().RelPath, false),
                TresorId = tresorId,
                OperationType = ConfirmAndProgressOperationType.Restore
            };
            await _dialogService.ShowDialogAsync(vm, new DialogParameters(), paramObj);
            SimpleIoc.Default.GetInstance<SearchUseCase>().Reload();
        }

        public async Task DownloadFileAsync(TresorId tresorId, IFsFileViewModel fsFile, bool removeDrm = false)
        {
            // A single file is wrapped in a one-element list so it goes through the same dialog as
            // a multi-item download.
            await DownloadItemsAsync(tresorId, new List<IFsEntryViewModel> { fsFile }, removeDrm);
        }

        public async Task DownloadItemsAsync(TresorId tresorId, List<IFsEntryViewModel> items, bool removeDrm = false)
        {
            // As with delete, the first item gives the source folder, so an empty list throws
            // here.
            var relPath = MyPath.GetDirectoryName(items.First().RelPath, false);

            var vm = SimpleIoc.Default.GetNewInstance<ConfirmAndProgressViewModel>();
            var paramObj = new ConfirmAndProgressModelInputParameters
            {
                Items = items,
                SourceDirRelPath = relPath,
                TresorId = tresorId,
                OperationType = ConfirmAndProgressOperationType.AdHocDownload,
                RemoveDrm = removeDrm
            };
            await _dialogService.ShowDialogAsync(vm, new DialogParameters(), paramObj);
        }

        public async Task DeletePermanentlyAsync(TresorId tresorId, List<IFsEntryViewModel> items,
            MetricsSource source = MetricsSource.Unknown)
        {
            // An empty list returns early, which also protects the First() call below.
            if (items.Count == 0)
                return;

            // When the policy forbids permanent deletion, a metric and an error dialog replace the
            // operation. The metric records the request as not coming from a tresor-level action.
            if (SimpleIoc.Default.GetInstance<ICoreService>().Cache.UserspaceState.CanDeletePermanently ==
                Error.Types.ErrorCode.CanNotDeletePermanently)
            {
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.PermanentDeletionPolicy_AlertShown,
                    new Dictionary<string, string>
                    {
                        { "source", source.SourceToString() },
                        { "tresor", false.ToMetricsBool() }
                    });
                await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.PermanentDeletionPolicy_DialogTitle,
                    Resources.MessageBox_OK, type: MessageBoxIconTypes.Error, code: Error.Types.ErrorCode.Ok,
                    isTresor: false, message: Resources.PermanentDeletionPolicy_DialogMessage);
                return;
            }

            var vm = SimpleIoc.Default.GetNewInstance<ConfirmAndProgressViewModel>();
            var paramObj = new ConfirmAndProgressModelInputParameters
            {
                Items = items,
                SourceDirRelPath = MyPath.GetDirectoryName(items.First().RelPath, false),
                TresorId = tresorId,
                OperationType = ConfirmAndProgressOperationType.PermanentDelete
            };
            await _dialogService.ShowDialogAsync(vm, new DialogParameters(), paramObj);
            SimpleIoc.Default.GetInstance<SearchUseCase>().Reload();
        }

        async Task<string> GetNewFolderNameAsync()
        {
            var fvm = SimpleIoc.Default.GetNewInstance<FolderCreatorViewModel>();

            // The dialog result is a nullable bool; only an explicit true means the user
            // confirmed.
            bool? getNewFolderNameResult = await _dialogService.ShowDialogAsync(fvm, new DialogParameters
                {
                    OkText = Resources.MessageBox_Create,
                    IsOkVisible = true,
                    DialogTitle = Resources.FolderCreator_Header
                }
                , null);
            // Cancelling or closing the dialog yields null, and CreateFolderAsync then stops.
            return getNewFolderNameResult == true ? fvm.NewFolderName : null;
        }

        public async Task CreateFolderAsync(TresorId tresorId, string parentRelPath, string name = null)
        {
            // A name supplied by the caller skips the dialog entirely. A null or empty final name
            // ends the method with no message.
            var newName = name ?? await GetNewFolderNameAsync();
            if (string.IsNullOrEmpty(newName)) return;

            // The validator returns an error message or null. Any message is shown as an error
            // toast and no folder is created.
            var invalidFolderMessage = SimpleIoc.Default.GetInstance<IValidatorService>()
                .ValidateFolderName(newName, null, parentRelPath);

            if (invalidFolderMessage != null)
            {
                ToastManager.Instance.ShowToastNotification(invalidFolderMessage, MessageBoxIconTypes.Error);
                return;
            }

            // The new folder is created directly under parentRelPath.
            var newRelPath = RelPathUtils.Combine(parentRelPath, newName);

            // The success toast is shown only after the create call completes. Any exception is
            // turned into a failure toast plus an error log entry and is not rethrown.
            try
            {
                await _coreService.Core.CreateDirectoryAsync(tresorId, newRelPath);
                ToastManager.Instance.ShowToastNotification(
                    Smart.Format(Resources.Toast_FolderCreated, newName), MessageBoxIconTypes.Success);
            }
            catch (Exception e)
            {
                ToastManager.Instance.ShowToastNotification(
                    Smart.Format(Resources.CloudBrowser_FolderCreationFailed, newName), MessageBoxIconTypes.Error);
                await App.Current.Logger.LogErrorAsync("Create folder error", e);
            }
        }

        public void SaveItemToSelect(TresorId tresorId, string relPath, string name, bool isTrash)
        {
            _selectionCache[Tuple.Create(tresorId, relPath)] = Tuple.Create(name, isTrash);
        }

        /// <summary>
        /// Returns null when nothing was saved for this tresor and folder pair; the entry stays in
        /// the cache after being read.
        /// </summary>
        public Tuple<string, bool> GetItemToSelect(TresorId tresorId, string relPath)
        {
            Tuple<string, bool> result;
            return _selectionCache.TryGetValue(Tuple.Create(tresorId, relPath), out result) ? result : null;
        }

        /// <summary>
        /// Has three modes. With a relPath it removes one (tresor, folder) entry. With only a
        /// non-default tresor id it removes all entries of that tresor. With neither it empties the
        /// whole cache.
        /// </summary>
        public void ClearItemToSelect(TresorId tresorId = new TresorId(), string relPath = null)
        {
            if (relPath != null)
            {
                _selectionCache.Remove(Tuple.Create(tresorId, relPath));
            }
            else if (!tresorId.Equals(new TresorId()))
            {
                // The matching keys are copied into a list first, because removing from a
                // Dictionary while enumerating its Keys would throw.
                foreach (var key in _selectionCache.Keys
                    .Where(key => key.Item1 == tresorId)
                    .ToList())
                {
                    _selectionCache.Remove(key);
                }
            }
            else
            {
                _selectionCache.Clear();
            }
        }

        public void SaveTresorToSelect(TresorId tresorId)
        {
            _tresorIdToSelect = tresorId;
        }

        public TresorId GetTresorToSelect()
        {
            return _tresorIdToSelect;
        }

        public void ClearTresorToSelect()
        {
            // Writes back the default TresorId, the same value a caller gets from
            // GetTresorToSelect when nothing was saved.
            _tresorIdToSelect = new TresorId();
        }

        async Task OpenLinksTabCloudBrowserAsync(TresorId tresorId, string relPath)
        {
            // Needs the Links page view model and its embedded browser; if either is missing, only
            // an error is logged.
            if (!(_navigationService.CurrentPageViewModel is EncryptedLinksViewModel elvm) ||
                elvm.CloudBrowserViewModel == null)
            {
                await _log.LogErrorAsync("Failed to open cloud browser at relpath on links tab");
                return;
            }
            
            // Opens the folder inside the Links tab's own browser instead of navigating away from
            // that page.
            await elvm.CloudBrowserViewModel.OpenDirectoryAsync(tresorId, relPath, null, true);
        }

        #endregion
    }
}
