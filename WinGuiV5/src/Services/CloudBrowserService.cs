/*
 * Routes requests to show tresor folders and files to the cloud browser page and runs file actions
 * (delete, restore, download, permanent delete, folder creation, email notification) through
 * dialogs backed by the core cache. Most "show" entry points first make sure the Tresors sub-page
 * is current, because OpenCloudBrowserAsync navigates to whatever sub-page key is current at the
 * time. Destructive and restore actions open a ConfirmAndProgressViewModel dialog and then reload
 * search results once the dialog returns. The service also keeps in-memory selection state: one
 * remembered item per tresor and folder, and one remembered tresor, which views can save, read and
 * clear between navigations.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;
using GalaSoft.MvvmLight.Ioc;
using SmartFormat;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Utilities;
using WinGuiV5.Model;
using WinGuiV5.Model.ShareModels;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Utilities.PathUtilities;
using WinGuiV5.View;
using WinGuiV5.ViewModel;
using WinGuiV5.Enums;
using WinGuiV5.Properties;
using WinGuiV5.Services.Share;
using WinGuiV5.Utilities.CollectionExtensions;
using static WinGuiV5.Services.Pages;
using ErrorCode = Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode;
using SubscriptionType = Zenlavo.AsyncApi.Messages.UserspaceState.Types.SubscriptionType;


namespace WinGuiV5.Services
{
    /// <summary>
    /// Cloud browser navigation, file actions on selected entries, and remembered selection state
    /// shared between views.
    /// </summary>
    public interface ICloudBrowserService
    {
        Task OpenCloudBrowserAsync(TresorId tresorId, string relPath = "", bool? isTrash = null, string highlightItem = "", bool withCreateLink = false, bool highlightItemIsTrashed = false, List<string> fileNamesToHighlight = null, MetricsSource source = MetricsSource.Unknown);
        Task OpenFileAsync(string relPath, TresorId tresorId, bool isInTrash);
        Task OpenFileInCloudBrowserAsync(TresorId tresorId, string fullPathAndFileName, RecentChangeState.Types.Type changeType);
        Task CloseCloudBrowserAsync(TresorId tresorId = default);
        Task ShowCloudBrowserAsync(TresorId tresorId, string relPath = "", List<string> fileNamesToHighlight = null);
        Task ShowCloudBrowserAsync(string containerId, string relPath = "", List<string> fileNamesToHighlight = null);
        Task ShowCreateLinkInCloudBrowserAsync(TresorId tresorId, string relPath, MetricsSource source = MetricsSource.Unknown);
        Task ShowFileInCloudBrowserAsync(TresorId tresorId, string relPath, bool isInTrash = false);
        Task ShowFileVersionsInCloudBrowserAsync(TresorId tresorId, string relPath);
        Task ShowFileVersionsAsync(TresorId tresorId, string relPath);
        Task OpenLinkLocationAsync(Id id);
        void SendManualEmailNotification(TresorId tresorId, List<IFsEntryViewModel> items, MetricsSource source);
        Task DeleteItemsAsync(TresorId tresorId, List<IFsEntryViewModel> items, MetricsSource source);
        Task RestoreItemsAsync(TresorId tresorId, List<IFsEntryViewModel> items);
        Task DownloadFileAsync(TresorId tresorId, IFsFileViewModel fsFile);
        Task DownloadItemsAsync(TresorId tresorId, List<IFsEntryViewModel> items);
        Task DeletePermanentlyAsync(TresorId tresorId, List<IFsEntryViewModel> items, MetricsSource source = MetricsSource.Unknown);
        Task CreateFolderAsync(TresorId tresorId, string parentRelPath, string name = null);
        void SaveItemToSelect(TresorId tresorId, string relPath, string name, bool isTrash);
        Tuple<string, bool> GetItemToSelect(TresorId tresorId, string relPath);
        void ClearItemToSelect(TresorId tresorId = default, string relPath = null);
        void SaveTresorToSelect(TresorId tresorId);
        TresorId GetTresorToSelect();
        void ClearTresorToSelect();
    }

    public class CloudBrowserService : ICloudBrowserService
    {
        private readonly ICoreService _coreService;
        private readonly IDialogService _dialogService;
        private readonly INavigationService _navigationService;
        private readonly IUserSpecificObjectsService _userSpecificObjectsService;
        private readonly Model.ILogger _log;
        /// <summary>
        /// Remembered item per (tresor, folder relPath) key; the value holds the item name and
        /// whether it is in the trash. Only the SaveItemToSelect, GetItemToSelect and
        /// ClearItemToSelect methods read or change it.
        /// </summary>
        private readonly Dictionary<Tuple<TresorId, string>, Tuple<string, bool>> _selectionCache;
        /// <summary>
        /// One remembered tresor; default means none is set, which is also the value
        /// ClearTresorToSelect writes back.
        /// </summary>
        private TresorId _tresorIdToSelect;

        public CloudBrowserService(
            ICoreService coreService,
            IDialogService dialogService,
            IUserSpecificObjectsService userSpecificObjectsService,
            INavigationService navigationService,
            Model.ILogger log)
        {
            _coreService = coreService;
            _dialogService = dialogService;
            _userSpecificObjectsService = userSpecificObjectsService;
            _navigationService = navigationService;
            _log = log;
            _selectionCache = new Dictionary<Tuple<TresorId, string>, Tuple<string, bool>>();
        }

        public async Task OpenCloudBrowserAsync(
            TresorId tresorId,
            string relPath = "",
            bool? isTrash = null,
            string highlightItem = "",
            bool withCreateLink = false,
            bool highlightItemIsTrashed = false,
            List<string> fileNamesToHighlight = null,
            MetricsSource source = MetricsSource.Unknown)
        {
            // The screen metric is logged before any check, so it is counted even when the open
            // then fails or falls back to the root.
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Tresor_CloudBrowserScreen, false);

            // The trash flag for the existence check is true when either the folder or the
            // highlighted item is in the trash. On a missing folder the method calls itself with
            // only the tresor id, so relPath is empty, this check is skipped and the recursion
            // stops after one level.
            if (!string.IsNullOrEmpty(relPath) && !await _coreService.Core.IsDirectoryExistsAsync(tresorId, relPath, isTrash == true || highlightItemIsTrashed))
            {
                await _log.LogErrorAsync("The directory doesn't exist");
                await OpenCloudBrowserAsync(tresorId);
                return;
            }

            // The tresor must be in the core cache. If it is not, nothing is navigated and only an
            // error is logged.
            if (!_coreService.Cache.Tresors.TryGetValue(tresorId, out ProtoWrapper<TresorState> tresor))
            {
                await _log.LogErrorAsync("OpenCloudBrowserAsync: The tresor doesn't exist!");
                return;
            }

            // A hidden tresor opened while Main/Links is showing is browsed inside the links tab's
            // embedded browser instead of by page navigation.
            if (_navigationService.CurrentPageKey == Pages.Main && _navigationService.CurrentSubPageKey == Pages.Links && tresor.Proto.IsHidden)
            {
                await OpenLinksTabCloudBrowserAsync(tresorId, relPath);
                return;
            }

            // If the user cancels this warning, the trash view stays off, but navigation still
            // goes ahead with the same parameters.
            if (highlightItemIsTrashed && !_userSpecificObjectsService.UserSpecificObjects.IsTrashView)
            {
                var answer = await MessageBoxShows.ShowSomeQuestionDialogAsync(
                    Resources.ActivityWall_TrashedItem_WarningHeader,
                    Resources.MessageBox_OK,
                    Resources.MessageBox_Cancel,
                    MessageBoxIconTypes.Warning,
                    Resources.ActivityWall_TrashedItem_WarningDescription);

                if (answer)
                {
                    _userSpecificObjectsService.UserSpecificObjects.IsTrashView = true;
                }
            }

            // This navigates to the current sub-page key, not a fixed page, so callers that need
            // the Tresors page switch to it first.
            await _navigationService.NavigateAsync(_navigationService.CurrentSubPageKey, new CloudBrowserModelInputParameters
            {
                TresorId = tresorId, 
                RelPath = relPath, 
                IsTrash = isTrash, 
                ItemToHighlight = highlightItem, 
                ItemToHighlightIsInTrash = highlightItemIsTrashed,
                ItemsToHighlight = fileNamesToHighlight
            });

            // The link target is the highlighted item inside relPath, or relPath alone when
            // highlightItem is empty.
            string cloudBrowserPathToShow = MyPath.Combine(false, relPath, highlightItem);

            // Link creation runs only after navigation has been awaited, so the browser is already
            // at the target folder.
            if (withCreateLink)
            {
                await SimpleIoc.Default.GetInstance<ILiveLinkService>().CreateLiveLinkAsync(tresorId, cloudBrowserPathToShow, source);
            }
        }

        /// <summary>
        /// Note the argument order is relPath first, unlike the method it forwards to.
        /// </summary>
        public async Task OpenFileAsync(string relPath, TresorId tresorId, bool isInTrash)
        {
            await ShowFileInCloudBrowserAsync(tresorId, relPath, isInTrash);
        }

        public async Task OpenFileInCloudBrowserAsync(TresorId tresorId, string fullPathAndFileName, RecentChangeState.Types.Type changeType)
        {
            // The resolver maps a full local path to a tuple whose second item is used as the path
            // relative to the tresor. A null tuple means the path could not be resolved and
            // nothing happens.
            var pathTuple = SimpleIoc.Default.GetInstance<IFsPathResolverService>().ResolvePath(fullPathAndFileName);
            if (pathTuple == null)
            {
                return;
            }

            string relativePath = pathTuple.Item2;

            // Only the two trashed change types look the entry up in the trash. Every other change
            // type looks in the live tree.
            var isTrashed = changeType == RecentChangeState.Types.Type.TrashedFile || changeType == RecentChangeState.Types.Type.TrashedFolder;
            GetRelPathInfoResult relativePathInfoResult = null;
            // Lookup failures are logged and swallowed. The null result then skips the open below,
            // so a failed lookup shows nothing to the user.
            try
            {
                relativePathInfoResult = await Core.Master.GetRelPathInfoAsync(tresorId, relativePath, isTrashed);
            }
            catch
            {
                await App.Current.Logger.LogErrorAsync("We couldn't open file from Recent changes.");
            }
            if (relativePathInfoResult?.Result != null)
            {
                await ShowFileInCloudBrowserAsync(tresorId, relativePath, isTrashed);
            }
        }

        public async Task CloseCloudBrowserAsync(TresorId tresorId = default)
        {
            // The body runs on the GUI dispatcher at ApplicationIdle priority, so it waits until
            // pending higher-priority UI work has been processed.
            await DispatcherExtensions.RunOnGuiAsync(async () =>
            {
                if (_navigationService.CurrentPageViewModel is TresorsPage2ViewModel tresorsPage2ViewModel)
                {
                    // The remembered tresor is cleared before going to the root, so the tresors
                    // page does not reselect it.
                    ClearTresorToSelect();
                    await tresorsPage2ViewModel.OpenRootAsync();
                }
                else
                {
                    await _navigationService.NavigateAsync(nameof(Tresors));
                }
            }, DispatcherPriority.ApplicationIdle);
        }

        public async Task ShowCloudBrowserAsync(TresorId tresorId, string relPath = "", List<string> fileNamesToHighlight = null)
        {
            // Switching to Tresors first makes the later navigation in OpenCloudBrowserAsync land
            // on the Tresors page.
            if (_navigationService.CurrentSubPageKey != nameof(Tresors))
            {
                await _navigationService.NavigateAsync(nameof(Tresors));
            }

            await OpenCloudBrowserAsync(tresorId, relPath, fileNamesToHighlight: fileNamesToHighlight);
        }

        /// <summary>
        /// Opens by container id rather than tresor id. This skips the folder existence check, the
        /// hidden-tresor handling and the trash prompt, and always opens the non-trash view.
        /// </summary>
        public async Task ShowCloudBrowserAsync(string containerId, string relPath = "", List<string> fileNamesToHighlight = null)
        {
            if (_navigationService.CurrentSubPageKey != nameof(Tresors))
            {
                await _navigationService.NavigateAsync(nameof(Tresors));
            }

            // The container id must match a cached tresor, compared ignoring case. If none
            // matches, the method only logs.
            if (!_coreService.Cache.Tresors.Values.Any(x => x.Proto.ContainerId.Equals(containerId, StringComparison.OrdinalIgnoreCase)))
            {
                await _log.LogErrorAsync("OpenCloudBrowserAsync: The tresor doesn't exist!");
                return;
            }

            await
                _navigationService.NavigateAsync(nameof(Tresors),
                    new CloudBrowserModelInputParameters { ContainerId = containerId, RelPath = relPath, IsTrash = false, ItemsToHighlight = fileNamesToHighlight});
        }

        public async Task ShowCreateLinkInCloudBrowserAsync(TresorId tresorId, string relPath, MetricsSource source = MetricsSource.Unknown)
        {
            if (_navigationService.CurrentSubPageKey != nameof(Tresors))
            {
                await _navigationService.NavigateAsync(nameof(Tresors));
            }

            // relPath is split into its containing folder and final name so that the folder is
            // opened with the item highlighted. A null relPath is treated as empty.
            var parent = MyPath.GetContainingDirectoryName(relPath ?? "");
            var fileName = MyPath.GetFileName(relPath ?? "");
            // Passing true for withCreateLink starts live link creation for the item once the
            // folder has been opened.
            await OpenCloudBrowserAsync(tresorId, parent, null, fileName, true, false, null, source);
        }

        public async Task ShowFileInCloudBrowserAsync(TresorId tresorId, string relPath, bool isInTrash = false)
        {
            if (_navigationService.CurrentSubPageKey != nameof(Tresors))
            {
                await _navigationService.NavigateAsync(nameof(Tresors));
            }

            var parent = MyPath.GetContainingDirectoryName(relPath ?? "");
            var fileName = MyPath.GetFileName(relPath ?? "");
            // isInTrash is used only to flag the highlighted item as trashed, which drives the
            // existence check and the trash-view prompt. The folder view's own trash flag stays
            // null.
            await OpenCloudBrowserAsync(tresorId, parent, null, fileName, false, isInTrash);
        }

        public async Task ShowFileVersionsInCloudBrowserAsync(TresorId tresorId, string relPath)
        {
            if (_navigationService.CurrentSubPageKey != nameof(Tresors))
            {
                await _navigationService.NavigateAsync(nameof(Tresors));
            }

            var parent = MyPath.GetContainingDirectoryName(relPath ?? "");
            var fileName = MyPath.GetFileName(relPath ?? "");
            // Navigation is awaited before the versions dialog opens, so the dialog appears over
            // the already-opened folder.
            await OpenCloudBrowserAsync(tresorId, parent, null, fileName);

            await ShowFileVersionsAsync(tresorId, relPath);
        }

        public async Task ShowFileVersionsAsync(TresorId tresorId, string relPath)
        {
            // If the tresor is not cached, the method does nothing, with no dialog and no log.
            if (_coreService.Cache.Tresors.ContainsKey(tresorId))
            {
                var tresor = _coreService.Cache.Tresors[tresorId];

                var relativePathInfo = await _coreService.Core.GetRelPathInfoAsync(tresor.TresorId, relPath).SafeAsync();

                // An error dialog is shown when there is no result, when the result carries an
                // error, or when the lookup status is anything other than Success.
                if (relativePathInfo == null || relativePathInfo.Error.IsError() || relativePathInfo.Result.Status != RelPathInfo.Types.Status.Success)
                {
                    // For a null result the conditional gives null, which the next line turns into
                    // NoError. For a non-success status without an error, NoError is used
                    // directly. Only a real error response passes its own code.
                    var errorCode = (relativePathInfo == null || relativePathInfo.Error.IsError()) ? relativePathInfo?.Error.Code : ErrorCode.NoError;
                    await _dialogService.ShowMessageAsync(Resources.ELC_GetFileFailedDeleted, null, Resources.MessageBox_OK, null, errorCode ?? ErrorCode.NoError, true, false, null, null, MessageBoxIconTypes.Error, null, false, null, 550);
                    return;
                }
                
                // The dialog gets the cached tresor wrapper itself, not just its id.
                await _dialogService.ShowDialogAsync<VersionActivityViewModel>(new DialogParameters { NoContentAroundMargin = true }, new VersionActivityModelInputParameters { RelPath = relPath, TresorProto = tresor });
            }
        }

        public async Task OpenLinkLocationAsync(Id id)
        {
            // The link must be cached and its tresor must be cached too. Either miss is only
            // logged.
            if (!_coreService.Cache.LiveLinks.TryGetValue(id, out ProtoWrapper<LiveLinkState> link))
            {
                await _log.LogAsync("Failed to open link location, no link with the given id");
                return;
            }

            if (!_coreService.Cache.Tresors.TryGetValue(link.TresorId, out ProtoWrapper<TresorState> tresor))
            {
                await _log.LogAsync("Failed to open link location, no tresor with the given tresor id");
                return;
            }

            // Links in visible tresors open as a highlighted file in the regular cloud browser.
            if (!tresor.Proto.IsHidden)
            {
                await ShowFileInCloudBrowserAsync(link.TresorId, link.Proto.RelPath);
                return;
            }

            // Links in hidden tresors can only be opened by the links page view model, so this
            // works only while that page is current.
            if (!(_navigationService.CurrentPageViewModel is EncryptedLinksViewModel linksViewModel))
            {
                await _log.LogAsync("Failed to open link from hidden tresor, current tab is not the Links");
                return;
            }

            await linksViewModel.OpenLinkInHiddenTresorAsync(id);
        }

        public void SendManualEmailNotification(TresorId tresorId, List<IFsEntryViewModel> items, MetricsSource source)
        {
            var dictOfMembersProto = _coreService.Cache.TresorMembers;
            if (!dictOfMembersProto.ContainsKey(tresorId))
            {
                return;
            }

            var pathService = SimpleIoc.Default.GetInstance<IZenlavoPathService>();
            // Recipients are confirmed members of the tresor other than the current user. Entries
            // whose Proto is null are skipped.
            var recipientEmails = dictOfMembersProto[tresorId]
                .SelectNotNull(a => a.Proto)
                .Where(a => a.State == TresorMemberState.Types.State.Confirmed)
                .Where(a => a.User.IsMe == false)
                .Select(a => a.User.Email).ToList();

            // With no other confirmed members, nothing is logged and no email is built.
            if (recipientEmails.IsEmptyOrNull())
            {
                return;
            }

            var itemsForNotificationEmail = items.Select(a => 
                new ManualEmailNotificationHolder(pathService.GetZenlavoPath(tresorId, a.RelPath, a.IsDirectory), a.Name, a.TresorName, a.IsDirectory))
                .ToList();

            // Files are counted as every item that is not a directory. For example, 2 folders and
            // 3 files give folders=2 and files=3 from a list of 5.
            var folders = itemsForNotificationEmail.Count(a => a.IsDirectory);
            var files = itemsForNotificationEmail.Count - folders;
            var recipients = recipientEmails.Count;

            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ManualEmailNotification, new Dictionary<string, string>
            {
                {"source", source.SourceToString()},
                {"folders", folders.ToString()},
                {"files", files.ToString()},
                {"recipients", recipients.ToString()}
            });

            var email = new EmailModel(recipientEmails, itemsForNotificationEmail);
            // The email is handed to the default mail application. This method does not send
            // anything itself.
            email.Send(MailProviders.DefaultApp);
        }

        public async Task DeleteItemsAsync(TresorId tresorId, List<IFsEntryViewModel> items, MetricsSource source)
        {
            // items must be non-empty, because First throws on an empty list. The source folder is
            // taken from the first item only.
            var sourceRelPath = MyPath.GetContainingDirectoryName(items.First().RelPath);

            var core = SimpleIoc.Default.GetInstance<ICoreService>();

            var cvm = SimpleIoc.Default.GetNewInstance<ConfirmAndProgressViewModel>();
            var inputParameters = new ConfirmAndProgressModelInputParameters
            {
                Items = items,
                SourceDirRelPath = sourceRelPath,
                TresorId = tresorId,
                OperationType = ConfirmAndProgressOperationType.MoveToTrashOrPermanentDelete,
                IsRestricted = core.Cache.UserspaceState.CanDeletePermanently == ErrorCode.PermanentDeletionPolicyRestriction,
                MetricsSource = source
            };

            await _dialogService.ShowDialogAsync(cvm, new DialogParameters { IsCloseVisible = false }, inputParameters);

            // Search results are reloaded after the dialog closes, whatever the user chose in it.
            SimpleIoc.Default.GetInstance<Search.Domain.UseCase.SearchUseCase>().Reload();
        }

        public async Task RestoreItemsAsync(TresorId tresorId, List<IFsEntryViewModel> items)
        {
            var userspaceState = _coreService.Cache.UserspaceState;

            // Restore runs only when every item is trashed. An empty list or any live item ends
            // the call silently.
            if (items.Count == 0 || items.Any(x => !x.IsTrashed))
            {
                return;
            }

            // Free subscriptions get the premium prompt instead of a restore. Accepting it (Item1
            // true) opens the upgrade site, and the restore is not done in either case.
            if (userspaceState.SubscriptionType == SubscriptionType.Free)
            {
                var result = await _dialogService.ShowPremiumFeatureAsync(userspaceState.SubscriptionType, PremiumTopicType.Restore, false);
                if (result.Item1)
                {
                    await CommonUtils.NavigateToUpgradeSiteAsync(App.Current.Global, UpgradeMetricsType.UpgradeMetrics_Restore);
                }

                return;
            }

            var cvm = SimpleIoc.Default.GetNewInstance<ConfirmAndProgressViewModel>();
            var inputParameters = new ConfirmAndProgressModelInputParameters
            {
                Items = items,
                SourceDirRelPath = MyPath.GetContainingDirectoryName(items.First().RelPath),
                TresorId = tresorId,
                OperationType = ConfirmAndProgressOperationType.Restore
            };

            await _dialogService.ShowDialogAsync(cvm, new DialogParameters { IsCloseVisible = false }, inputParameters);

            SimpleIoc.Default.GetInstance<Search.Domain.UseCase.SearchUseCase>().Reload();
        }

        public async Task DownloadFileAsync(TresorId tresorId, IFsFileViewModel fsFile)
        {
            // A single file is wrapped in a one-element list and follows the same path as a
            // multi-item download.
            await DownloadItemsAsync(tresorId, new List<IFsEntryViewModel> { fsFile });
        }

        public async Task DownloadItemsAsync(TresorId tresorId, List<IFsEntryViewModel> items)
        {
            // items must be non-empty, because First is called before any check.
            var sourceDir = MyPath.GetContainingDirectoryName(items.First().RelPath);
            var userspaceState = _coreService.Cache.UserspaceState;

            // When downloading from the trash is not allowed, the premium prompt appears only if
            // at least one item is trashed. Selections with no trashed items download normally.
            if (userspaceState.CanMoveOrDownloadFromTrash != ErrorCode.NoError)
            {
                if (items.Any(x => x.IsTrashed))
                {
                    var result = await _dialogService.ShowPremiumFeatureAsync(userspaceState.SubscriptionType, PremiumTopicType.DownloadTrashed, false);
                    if (result.Item1)
                    {
                        await CommonUtils.NavigateToUpgradeSiteAsync(App.Current.Global, UpgradeMetricsType.UpgradeMetrics_DownloadTrashed);
                    }

                    // A blocked selection downloads nothing, including its non-trashed items.
                    return;
                }
            }

            var cvm = SimpleIoc.Default.GetNewInstance<ConfirmAndProgressViewModel>();
            var inputParameters = new ConfirmAndProgressModelInputParameters
            {
                Items = items,
                SourceDirRelPath = sourceDir,
                TresorId = tresorId,
                OperationType = ConfirmAndProgressOperationType.AdHocDownload
            };

            await _dialogService.ShowDialogAsync(cvm, new DialogParameters { IsCloseVisible = false }, inputParameters);
        }

        public async Task DeletePermanentlyAsync(TresorId tresorId, List<IFsEntryViewModel> items, MetricsSource source = MetricsSource.Unknown)
        {
            if (items.Count == 0)
            {
                return;
            }

            var core = SimpleIoc.Default.GetInstance<ICoreService>();
            // A policy restriction stops the operation before any dialog opens. The alert metric
            // marks the source as not being the tresor level ("tresor" false).
            if (core.Cache.UserspaceState.CanDeletePermanently == ErrorCode.PermanentDeletionPolicyRestriction)
            {
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.PermanentDeletionPolicy_AlertShown, new Dictionary<string, string>
                {
                    {"source", source.SourceToString()},
                    {"tresor", false.ToMetricsBool()}
                });

                await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.PermanentDeletionPolicy_DialogTitle, Resources.MessageBox_OK, MessageBoxIconTypes.Error, ErrorCode.NoError, false, Resources.PermanentDeletionPolicy_DialogMessage);
                return;
            }
            var cvm = SimpleIoc.Default.GetNewInstance<ConfirmAndProgressViewModel>();
            var inputParameters = new ConfirmAndProgressModelInputParameters
            {
                Items = items,
                SourceDirRelPath = MyPath.GetContainingDirectoryName(items.First().RelPath),
                TresorId = tresorId,
                OperationType = ConfirmAndProgressOperationType.PermanentDelete,
                MetricsSource = source
            };

            await _dialogService.ShowDialogAsync(cvm, new DialogParameters { IsCloseVisible = false }, inputParameters);

            SimpleIoc.Default.GetInstance<Search.Domain.UseCase.SearchUseCase>().Reload();
        }

        private async Task<string> GetNewFolderNameAsync()
        {
            var fvm = SimpleIoc.Default.GetNewInstance<FolderCreatorViewModel>();

            var dialogResult = await _dialogService.ShowDialogAsync(fvm, new DialogParameters
            {
                OkText = Resources.MessageBox_Create,
                IsOkVisible = true,
                DialogTitle = Resources.FolderCreator_Header
            });

            // Returns null when the dialog is cancelled or closed without a true result.
            // CreateFolderAsync treats null as "do nothing".
            return dialogResult == true ? fvm.NewFolderName : null;
        }

        public async Task CreateFolderAsync(TresorId tresorId, string parentRelPath, string name = null)
        {
            // A supplied name skips the dialog entirely. An empty supplied name still ends the
            // call below.
            var newName = name ?? await GetNewFolderNameAsync();
            if (string.IsNullOrEmpty(newName))
            {
                return;
            }

            // The validator returns a message for an invalid name and null for a valid one. The
            // check takes the parent path into account.
            var validation = await SimpleIoc.Default.GetInstance<IValidatorService>().ValidateFolderNameAsync(newName, parentRelPath: parentRelPath);
            if (validation != null)
            {
                ToastManager.Instance.ShowToastNotification(validation, MessageBoxIconTypes.Error);
                return;
            }

            var newPath = RelPathUtils.Combine(parentRelPath, newName);
            try
            {
                // The success toast appears only after creation completes. Any exception becomes
                // an error toast plus a log entry.
                await _coreService.Core.CreateDirectoryAsync(tresorId, newPath);
                ToastManager.Instance.ShowToastNotification(Resources.Toast_FolderCreated.FormatSmart(newName), MessageBoxIconTypes.Success);
            }
            catch (Exception e)
            {
                ToastManager.Instance.ShowToastNotification(Resources.CloudBrowser_FolderCreationFailed.FormatSmart(newName), MessageBoxIconTypes.Error);
                await App.Current.Logger.LogErrorAsync("Create folder error", e);
            }
        }

        public void SaveItemToSelect(TresorId tresorId, string relPath, string name, bool isTrash)
        {
            // Saving again for the same tresor and folder replaces the earlier item.
            _selectionCache[Tuple.Create(tresorId, relPath)] = Tuple.Create(name, isTrash);
        }

        public Tuple<string, bool> GetItemToSelect(TresorId tresorId, string relPath)
        {
            // Returns null when nothing was saved for this exact tresor and folder pair.
            if (!_selectionCache.TryGetValue(Tuple.Create(tresorId, relPath), out var result))
            {
                return null;
            }

            return result;
        }

        /// <summary>
        /// There are three modes. With relPath given, only that exact key is removed (tresorId may
        /// still be default). With only tresorId, every entry of that tresor is removed. With
        /// neither, everything is cleared.
        /// </summary>
        public void ClearItemToSelect(TresorId tresorId = default, string relPath = null)
        {
            if (relPath != null)
            {
                _selectionCache.Remove(Tuple.Create(tresorId, relPath));
                return;
            }

            if (tresorId != default)
            {
                // ToList takes a snapshot of the matching keys first, because removing entries
                // while enumerating Keys directly would throw.
                foreach (var key in _selectionCache.Keys.Where(key => key.Item1 == tresorId).ToList())
                {
                    _selectionCache.Remove(key);
                }
            }
            else
            {
                _selectionCache.Clear();
            }
        }

        /// <summary>
        /// Only one tresor is remembered, and each call overwrites the previous one.
        /// </summary>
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
            _tresorIdToSelect = default;
        }

        private async Task OpenLinksTabCloudBrowserAsync(TresorId tresorId, string relPath)
        {
            // Requires the links page view model with an existing embedded cloud browser.
            // Otherwise the open is only logged as failed.
            if (!(_navigationService.CurrentPageViewModel is EncryptedLinksViewModel linksViewModel) || linksViewModel.CloudBrowserViewModel == null)
            {
                await _log.LogErrorAsync("Failed to open cloud browser at relpath on links tab");

                return;
            }

            await linksViewModel.CloudBrowserViewModel.OpenDirectoryAsync(tresorId, relPath, null, true);
        }
    }
}
