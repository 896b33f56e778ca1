/*
 * Keeps one sync status item model per transfer group in step with the core's transfer-group
 * events, and shows a tray balloon when a global sync pass finishes. Core events hand off to async
 * handlers without awaiting them. Added and state events build an item through CreateNewItemAsync
 * when none is stored under the group id. Removed events clear adhoc status and drop adhoc items
 * that have no errored files or were dismissed. LocalSyncStatusModels is guarded by a
 * reader/writer lock. View-model collection changes from core events run on the GUI dispatcher at
 * ApplicationIdle priority. Custom items can register filters that stop matching groups from
 * getting their own item.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using GalaSoft.MvvmLight.Ioc;
using SmartFormat;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Added.Html.HtmlToXamlConvertion;
using WinGuiV5.Added.Html.HtmlToXamlConvertion.Utilities;
using WinGuiV5.Added.ScrollToTop;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Utilities.IconFontExtensions;
using WinGuiV5.Utilities.WpfExtensions;
using WinGuiV5.ViewModel;
using WinGuiV5.ViewModel.GlobalSyncStatusViewModels;
using WinGuiV5.ViewModel.MainPaneViewModels;
using WinGuiV5.ViewModel.PopupMenuViewModels.TresorPopupMenuViewModels;
using WinGuiV5.ViewModel.PopupMenuViewModels.TresorPopupMenuViewModels.TresorPopupMenuItemViewModels;
using WinGuiV5.ViewModel.TresorsViewModels.CloudBrowserViewModels.FileActionViewModels;
using WinGuiV5.ViewModel.TresorsViewModels.CloudBrowserViewModels.FileActionViewModels.FileActionItemViewModels;
using WinGuiV5.ViewModel.TresorsViewModels.CloudBrowserViewModels.PropertyPanelViewModels;

#pragma warning disable 1591

namespace WinGuiV5.Model
{
    internal class GlobalSyncStatusModel : ZenlavoModelBase, ISyncStatusUpdater, IDisposable
    {
        private readonly ICoreService _coreService;

        private readonly ICloudBrowserService _cloudBrowserService;

        /// <summary>
        /// ReaderWriterLock is thread-affine: a lock must be released on the thread that acquired
        /// it, so no await may sit between an acquire and its release.
        /// </summary>
        private readonly ReaderWriterLock _itemsLock = new ReaderWriterLock();

        /// <summary>
        /// Timeout in milliseconds for every acquire; when it expires, AcquireReaderLock and
        /// AcquireWriterLock throw instead of waiting further.
        /// </summary>
        private static readonly int RwLockDefaultTimeout = 1000;

        /// <summary>
        /// Keyed by transfer group id for core-created items, and by GetId() for items added
        /// through AddCustomUserGlobalSyncStatusItem.
        /// </summary>
        private Dictionary<ulong, AGlobalGenericSyncStatusItemModel> LocalSyncStatusModels { get; }

        /// <summary>
        /// Keyed by the id of the custom item that registered the filter; if any filter returns
        /// true for a transfer group, CreateNewItemAsync builds no item for it.
        /// </summary>
        private Dictionary<ulong, Func<ProtoWrapper<TransferGroupState>, bool>> Filters { get; }

        public GlobalSyncStatusViewModel GlobalSyncStatusVm { get; }

        /// <summary>
        /// Yields null when the file, its change or its relative path is null, so callers can fall
        /// back to a count-based text.
        /// </summary>
        internal static string GetFriendlyFileNameFromChangedFile(GlobalState.Types.ChangedFile f)
        {
            return f?.Change?.RelPath != null ? MyPath.GetFileName(f.Change.RelPath, false) : null;
        }

        /// <summary>
        /// Resolves the services, builds the view model with its two commands, subscribes to the
        /// core events, and starts a request for the current transfer group states without awaiting
        /// it.
        /// </summary>
        public GlobalSyncStatusModel(TresorsModel tresorsModel, UserSpecificObjects userSpecificObjects)
        {
            _cloudBrowserService = SimpleIoc.Default.GetInstance<ICloudBrowserService>();
            _coreService = SimpleIoc.Default.GetInstance<ICoreService>();
            LocalSyncStatusModels = new Dictionary<ulong, AGlobalGenericSyncStatusItemModel>();
            Filters = new Dictionary<ulong, Func<ProtoWrapper<TransferGroupState>, bool>>();
            GlobalSyncStatusVm = new GlobalSyncStatusViewModel(TheCore, userSpecificObjects)
                                         {
                                             ShowErrorsCommand = new AsyncDelegateCommand(async o =>
                                             {
                                                  // Parameters of any other type make the command a
                                                  // no-op.
                                                  var arg = o as SyncTresorGlobalSyncStatusItemViewModel;
                                                  if (arg == null) return;

                                                  var vm = SimpleIoc.Default.GetNewInstance<TresorIssuesViewModel>();
                                                  // The tresor view model is looked up by the item's
                                                  // tresor id, so the issues dialog opens for that
                                                  // tresor.
                                                  var param = new TresorIssuesViewModelNavigationParameter { TresorVm = tresorsModel.TresorsVm.GetTresorById(arg.TresorId) };
                                                  await SimpleIoc.Default.GetInstance<IDialogService>().ShowDialogAsync(vm, new DialogParameters(), param);
                                             }),
                                             DismissCommand = new AsyncDelegateCommand(async arg =>
                                             {
                                                 // Only adhoc simple items can be dismissed; any
                                                 // other parameter is ignored.
                                                 if (!(arg is AdhocSimpleTresorGlobalSyncStatusItemViewModel vm))
                                                     return;

                                                 // HideInProgress is set before the core call and
                                                 // reset only if that call throws; the exception
                                                 // itself is swallowed.
                                                 vm.HideInProgress = true;
                                                 try
                                                 {
                                                     await TheCore.RemoveTransferGroupAsync(vm.TransferGroupId, new CancellationToken());
                                                 }
                                                 catch
                                                 {
                                                     vm.HideInProgress = false;
                                                 }
                                             })
                                         };

            // Each of these four subscriptions is removed again in Dispose.
            TheCore.TransferGroupAddedEvent += TheCore_TransferGroupAddedEvent;
            TheCore.TransferGroupStateEvent += TheCore_TransferGroupStateEvent;
            TheCore.TransferGroupRemovedEvent += TheCore_TransferGroupRemovedEvent;
            // GlobalStateEvent is static, so this subscription keeps the instance reachable until
            // Dispose removes it.
            CoreBase.GlobalStateEvent += Core_GlobalStateEvent;

            TheCore.GetTransferGroupStatesAsync(default(TresorId)).FireAndForgetQuietAsync();
        }

        /// <summary>
        /// Holds the reader lock only for the lookup; when the key is missing, value is left at its
        /// default.
        /// </summary>
        private bool TryGetLocalSyncStatusModelSafe(ulong key, out AGlobalGenericSyncStatusItemModel value)
        {
            try
            {
                _itemsLock.AcquireReaderLock(RwLockDefaultTimeout);
                return LocalSyncStatusModels.TryGetValue(key, out value);
            }
            finally {
                _itemsLock.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// If one kind of change makes up the whole total, builds a single sentence, using the file
        /// name when the total is 1. Otherwise joins parts for uploads, downloads, moves and
        /// deletes with commas. A zero total never reaches here, because ShowSyncNotificationAsync
        /// returns first.
        /// </summary>
        private static string GetSyncNotificationText(GlobalState.Types.GlobalSyncStatus gss)
        {
            var noti = "";
            var ss = gss.SyncStats;
            var sum = ss.TotalCount();
            // A name is taken only when exactly one changed file was reported; otherwise it stays
            // empty and the count form is used.
            var onlyName = gss.ChangedFile.Count == 1 ? MyPath.GetFileName(gss.ChangedFile[0].Change.RelPath, false) : "";
            void SetNoti(string res1, string res2)
            {
                // Example: total 1 with one changed file "a.txt" gives the named text with
                // "a.txt"; total 1 with two changed entries gives the count text with 1.
                noti = sum == 1 && !string.IsNullOrEmpty(onlyName) ? Smart.Format(res1, onlyName) : Smart.Format(res2, sum);
            }
            void Extend(string res1)
            {
                noti += noti.Length > 0  ? ", " + res1 : res1;

            }
            // Adds nothing for a zero count. With a count of 1 it uses the name of the first
            // changed file whose change type is in the list. If that file is missing or has no
            // path, the count text is used instead.
            void ExtendIfNeeded(int count, List<RecentChangeState.Types.Type> list, string res1, string res2)
            {
                var onlyFileName = GetFriendlyFileNameFromChangedFile(gss.ChangedFile.FirstOrDefault(x => list.Contains(x.Change.Type)));
                if (count == 1 && !string.IsNullOrEmpty(onlyFileName))
                    Extend(Smart.Format(res1, onlyFileName));
                else if (count != 0)
                    Extend(Smart.Format(res2, count));
            }

            // The first category whose count equals the total wins, so the order of these checks
            // decides the text when several would match.
            if ((long) ss.UploadedNewFiles == sum)
                SetNoti(Resources.GlobalSyncNotification_FileNewUploaded_Named, Resources.GlobalSyncNotification_FileNewUploaded);
            else if ((long)ss.UploadedChangedFiles == sum)
                SetNoti(Resources.GlobalSyncNotification_FileChangeUploaded_Named, Resources.GlobalSyncNotification_FileChangeUploaded);
            else if ((long)ss.DownloadedNewFiles == sum)
                SetNoti(Resources.GlobalSyncNotification_FileNewDownloaded_Named, Resources.GlobalSyncNotification_FileNewDownloaded);
            else if ((long)ss.DownloadedChangedFiles == sum)
                SetNoti(Resources.GlobalSyncNotification_FileChangeDownloaded_Named, Resources.GlobalSyncNotification_FileChangeDownloaded);
            else if ((long)ss.DownloadedConflictFiles == sum)
                SetNoti(Resources.GlobalSyncNotification_FileConflictDownloaded_Named, Resources.GlobalSyncNotification_FileConflictDownloaded);
            else if ((long)ss.MovedFilesInCloud == sum)
                SetNoti(Resources.GlobalSyncNotification_FileMovedInCloud_Named, Resources.GlobalSyncNotification_FileMovedInCloud);
            else if ((long)ss.DeletedFilesFromCloud == sum)
                SetNoti(Resources.GlobalSyncNotification_FileDeleteFromCloud_Named, Resources.GlobalSyncNotification_FileDeleteFromCloud);
            else if ((long)ss.DeletedFilesLocally == sum)
                SetNoti(Resources.GlobalSyncNotification_FileDeleteLocally_Named, Resources.GlobalSyncNotification_FileDeleteLocally);
            else
            {
                // Example: total 3 with 2 uploads and 1 move gives the upload text with count 2,
                // then ", " and the move text named after the first Move change.
                ExtendIfNeeded(ss.UpCount(), new List<RecentChangeState.Types.Type> { RecentChangeState.Types.Type.NewFile, RecentChangeState.Types.Type.ChangedFile },
                    Resources.GlobalSyncNotification_FileUploaded_Named, Resources.GlobalSyncNotification_FileUploaded);
                ExtendIfNeeded(ss.DownCount(), new List<RecentChangeState.Types.Type> { RecentChangeState.Types.Type.NewConflictFile, RecentChangeState.Types.Type.ConflictFile, RecentChangeState.Types.Type.ChangedConflictFile },
                    Resources.GlobalSyncNotification_FileDownloaded_Named, Resources.GlobalSyncNotification_FileDownloaded);
                ExtendIfNeeded(ss.MoveCount(), new List<RecentChangeState.Types.Type> { RecentChangeState.Types.Type.Move },
                    Resources.GlobalSyncNotification_FileMoved_Named, Resources.GlobalSyncNotification_FileMoved);
                ExtendIfNeeded(ss.DelCount(), new List<RecentChangeState.Types.Type> { RecentChangeState.Types.Type.RemovedFile, RecentChangeState.Types.Type.RemovedConflictFile },
                    Resources.GlobalSyncNotification_FileDeleted_Named, Resources.GlobalSyncNotification_FileDeleted);
            }
            return noti;
        }

        /// <summary>
        /// Skips a zero total, and skips everything while the main window is active. The balloon's
        /// click handler then opens the most specific location it can.
        /// </summary>
        private async Task ShowSyncNotificationAsync(GlobalState.Types.GlobalSyncStatus gss)
        {
            var sum = gss.SyncStats.TotalCount();
            if (sum == 0)
                return;

            var shouldReturn = false;
            await RunOnGuiAsync(() =>
            {
                // Read on the GUI thread; a missing main window counts as inactive, so the balloon
                // is still shown.
                shouldReturn = App.Current.MainWindow?.IsActive ?? false;
            }, DispatcherPriority.ApplicationIdle);
            if (shouldReturn)
            {
                await App.Current.Logger.LogAsync("Global sync notification was not sent: MainWindow is active");
                return;
            }

            var noti = GetSyncNotificationText(gss);
            // An empty text means no part applied, so no balloon is shown.
            if (noti.Length == 0)
                return;
            NotifyIconManager.Instance.ShowBalloonTip("Zenlavo", noti, () =>
            {
                App.Current.MainWindow.ShowAndActivate();
                // With no changed file or no path to show, the click only brings the window forward.
                if (gss.ChangedFile.Count == 0 || string.IsNullOrEmpty(gss.ChangedFile[0].Change.RelPath))
                    return;

                // The tresor of the first changed file is used even when several files are
                // reported.
                var tr = (TresorId)gss.ChangedFile[0].TresorId;
                // With exactly one change, the file itself is shown in the cloud browser.
                if (sum == 1)
                {
                    _cloudBrowserService.ShowFileInCloudBrowserAsync(tr, gss.ChangedFile[0].Change.RelPath).FireAndForgetSafeAsync();
                    return;
                }

                // Example: "a/x" and "a/y" open folder "a"; "a/x" and "b/y" stop here, with only
                // the window brought forward.
                var dir = MyPath.GetDirectoryName(gss.ChangedFile[0].Change.RelPath);
                foreach (var f in gss.ChangedFile)
                {
                    // One file with an empty path or another folder ends the click handling
                    // without opening any folder.
                    if (string.IsNullOrEmpty(f.Change.RelPath) || MyPath.GetDirectoryName(f.Change.RelPath) != dir)
                        return;
                }
                _cloudBrowserService.ShowCloudBrowserAsync(tr, dir).FireAndForgetSafeAsync();
            }, -1, false, BalloonIcon.Info);
        }

        /// <summary>
        /// Only final statuses that carry both stats and a changed-file list lead to a
        /// notification.
        /// </summary>
        private async Task HandleGlobalStateEventAsync(GlobalState arg)
        {
            if (arg?.SyncStatus?.IsFinal != true || arg?.SyncStatus?.SyncStats == null || arg?.SyncStatus?.ChangedFile == null)
                return;

            await ShowSyncNotificationAsync(arg.SyncStatus);
        }

        private void Core_GlobalStateEvent(GlobalState arg)
        {
            // The handler does not wait for the notification work to finish.
            HandleGlobalStateEventAsync(arg).FireAndForgetQuietAsync();
        }

        /// <summary>
        /// Creates an item only when none is stored for the group; the overall state is refreshed
        /// even when creation declines.
        /// </summary>
        private async Task HandleTransferGroupAddedEventAsync(ProtoWrapper<TransferGroupState> arg)
        {
            if (!TryGetLocalSyncStatusModelSafe(arg.Id.Value, out _))
                await CreateNewItemAsync(arg);

            GlobalSyncStatusVm.UpdateCurrentGlobalSyncState();
        }

        private void TheCore_TransferGroupAddedEvent(CoreBase core, ProtoWrapper<TransferGroupState> arg)
        {
            HandleTransferGroupAddedEventAsync(arg).FireAndForgetQuietAsync();
        }

        /// <summary>
        /// Returns null when the tresor is not cached, a filter matches, or the factory yields
        /// nothing. If another event stored an item first, it returns that item instead. Exceptions
        /// are logged rather than rethrown.
        /// </summary>
        private async Task<AGlobalSyncStatusItemModel> CreateNewItemAsync(ProtoWrapper<TransferGroupState> proto)
        {
            if (!_coreService.Cache.Tresors.ContainsKey(proto.TresorId))
                return null;

            AGlobalSyncStatusItemModel newItem = null;
            try
            {
                // Filters come from custom items; a match means a custom item already stands for
                // this transfer group.
                if (Filters.Any(x => x.Value(proto)))
                    return null;

                if (!_coreService.Cache.Tresors.TryGetValue(proto.TresorId, out var tresor))
                    return null;

                // The factory gets this instance and the view model along with the protocol state
                // and the tresor.
                newItem = SyncStatusItemFactory.Create(proto, tresor.Proto, this, GlobalSyncStatusVm);
                if (newItem == null)
                    return null;

                // Initialised outside the thread-affine lock, which must be released on the
                // thread that took it.
                await newItem.InitAsync();

                AGlobalGenericSyncStatusItemModel existing = null;
                try
                {
                    _itemsLock.AcquireWriterLock(RwLockDefaultTimeout);

                    // When another event already stored an item for this group, that item is kept
                    // and the new one is disposed, so no duplicate view model is listed.
                    if (!LocalSyncStatusModels.TryGetValue(proto.Id.Value, out existing))
                        LocalSyncStatusModels[proto.Id.Value] = newItem;
                }
                finally
                {
                    _itemsLock.ReleaseWriterLock();
                }

                if (existing != null)
                {
                    newItem.Dispose();
                    return existing as AGlobalSyncStatusItemModel;
                }

                // Adhoc status is published before the view model is added to the list.
                CheckAdhocEvents(newItem);

                // The collection bound to the UI is changed on the dispatcher, followed by a
                // filter refresh.
                await RunOnGuiAsync(() =>
                {
                    GlobalSyncStatusVm.GlobalSyncStatusItems.Add(newItem.GetViewModel());
                    GlobalSyncStatusVm.UpdateFilter();
                }, DispatcherPriority.ApplicationIdle);
            }
            catch (Exception e)
            {
                await App.Current.Logger.LogErrorAsync("Failed to create new global sync status item", e);
            }
            return newItem;
        }

        /// <summary>
        /// For adhoc items, raises AdhocSyncStatusChanged. The first flag is true for DownErrored
        /// and the second for SyncAndUp or SyncAndDown; a removal sends both false. Other items,
        /// including null, raise nothing. Handler exceptions are logged without awaiting the log
        /// call.
        /// </summary>
        private void CheckAdhocEvents(AGlobalGenericSyncStatusItemModel item, bool removed = false)
        {
            try
            {
                if (item is AdhocGlobalSyncStatusItemModel adhoc)
                {
                    AdhocSyncStatusChanged?.Invoke(adhoc.TresorId, !removed
                        ? new AdhocSyncStatus(
                            adhoc.Type == TransferGroupState.Types.Type.DownErrored,
                            adhoc.Type == TransferGroupState.Types.Type.SyncAndUp ||
                            adhoc.Type == TransferGroupState.Types.Type.SyncAndDown)
                        : new AdhocSyncStatus(false, false));
                }
            }
            catch (Exception e)
            {
                App.Current.Logger.LogErrorAsync("Cannot check adhoc", e);
            }
        }

        /// <summary>
        /// Raises the adhoc status again for every stored item, so a listener can learn the current
        /// state.
        /// </summary>
        public void FireCurrentStateChanges()
        {
            foreach (var f in LocalSyncStatusModels)
            {
                CheckAdhocEvents(f.Value);
            }
        }

        private async Task HandleTransferGroupStateEventAsync(ProtoWrapper<TransferGroupState> arg)
        {
            // The whole update, including any item creation, runs on the dispatcher; exceptions
            // inside are swallowed.
            await RunTaskOnGuiAsync(async () =>
            {
                try
                {
                    if (!TryGetLocalSyncStatusModelSafe(arg.Id.Value, out var item))
                        item = await CreateNewItemAsync(arg);

                    // Item may be null when creation declined; the type tests then fail and
                    // CheckAdhocEvents ignores it. Marking the view model dismissed lets the later
                    // removal event treat it as dismissed.
                    if (arg.Proto?.Error?.Code == Error.Types.ErrorCode.AdhocDownloadTimeout
                        && item is AdhocGlobalSyncStatusItemModel a2 && a2.GetViewModel() is AdhocSimpleTresorGlobalSyncStatusItemViewModel ad2)
                    {
                        ad2.IsDismissed = true;
                    }

                    CheckAdhocEvents(item);
                    GlobalSyncStatusVm.UpdateCurrentGlobalSyncState();
                }
                catch { }
            }, DispatcherPriority.ApplicationIdle);
        }

        private void TheCore_TransferGroupStateEvent(CoreBase core, ProtoWrapper<TransferGroupState> arg)
        {
            HandleTransferGroupStateEventAsync(arg).FireAndForgetQuietAsync();
        }

        /// <summary>
        /// Sends a cleared adhoc status for the group, then removes only adhoc items. An adhoc item
        /// that still has errored files and was not dismissed is kept. For a non-adhoc item, the
        /// handler returns before the state refresh.
        /// </summary>
        private async Task HandleTransferGroupRemovedEventAsync(ProtoWrapper<Empty> arg)
        {
            await RunOnGuiAsync(() =>
            {
                try
                {
                    if (TryGetLocalSyncStatusModelSafe(arg.Id.Value, out var item))
                    {
                        CheckAdhocEvents(item, true);

                        if (!(item is AdhocGlobalSyncStatusItemModel ad))
                            return;

                        // A null list counts as empty, so such an item is removed.
                        var isEmptyErrored = !(ad.AdhocErroredFiles?.Count > 0);
                        var isReallyDismissed = ad.GetViewModel() is AdhocSimpleTresorGlobalSyncStatusItemViewModel a 
                                                      && a.TransferGroupId == arg.Id 
                                                      && a.IsDismissed;
                        // A dismissed item is removed with ignoreVisibility set, which forces the
                        // filter refresh argument to true.
                        if (isEmptyErrored || isReallyDismissed)
                            RemoveGlobalSyncStatusItem(arg.Id.Value, isReallyDismissed);
                    }
                    GlobalSyncStatusVm.UpdateCurrentGlobalSyncState();
                }
                catch { }
            }, DispatcherPriority.ApplicationIdle); 
        }

        private void TheCore_TransferGroupRemovedEvent(CoreBase core, ProtoWrapper<Empty> arg)
        {
            HandleTransferGroupRemovedEventAsync(arg).FireAndForgetQuietAsync();
        }

        /// <summary>
        /// Returns false when the key is unknown. Otherwise it drops the dictionary entry under the
        /// writer lock, the filter registered under the item's id, and the view model, then
        /// disposes the item. The lookup and the removal use separate lock sections.
        /// </summary>
        public bool RemoveGlobalSyncStatusItem(ulong key, bool ignoreVisibility = false)
        {
            if (!TryGetLocalSyncStatusModelSafe(key, out var tr))
                return false;

            try
            {
                _itemsLock.AcquireWriterLock(RwLockDefaultTimeout);
                LocalSyncStatusModels.Remove(key);
            }
            finally
            {
                _itemsLock.ReleaseWriterLock();
            }

            if (Filters.ContainsKey(tr.GetId()))
                Filters.Remove(tr.GetId());

            GlobalSyncStatusVm.GlobalSyncStatusItems.Remove(tr.GetViewModel());
            tr.Dispose();

            // Example: with ignoreVisibility false and the view model visible, false is passed;
            // any other combination passes true.
            GlobalSyncStatusVm.UpdateFilter(ignoreVisibility || !GlobalSyncStatusVm.IsVisible);
            return true;
        }

        /// <summary>
        /// Dictionary.Add throws on a duplicate id; that happens inside the try, so the writer lock
        /// is still released. Filters.Add likewise throws if a filter is already stored under the
        /// same id.
        /// </summary>
        public void AddCustomUserGlobalSyncStatusItem(AGlobalGenericSyncStatusItemModel toAdd, Func<ProtoWrapper<TransferGroupState>, bool> filterForOthers)
        {
            try
            {
                _itemsLock.AcquireWriterLock(RwLockDefaultTimeout);
                LocalSyncStatusModels.Add(toAdd.GetId(), toAdd);
            }
            finally
            {
                _itemsLock.ReleaseWriterLock();
            }

            GlobalSyncStatusVm.GlobalSyncStatusItems.Add(toAdd.GetViewModel());

            // A null filter means no transfer group is kept from getting its own item.
            if (filterForOthers != null)
                Filters.Add(toAdd.GetId(), filterForOthers);

            GlobalSyncStatusVm.AddSyncStatusItemViewModel(toAdd.GetViewModel());
            GlobalSyncStatusVm.UpdateFilter();
        }

        /// <summary>
        /// The view model itself serves as the refresh updater.
        /// </summary>
        public IRefreshUpdater GetRefreshUpdater() => GlobalSyncStatusVm;

        /// <summary>
        /// Raised by CheckAdhocEvents with the adhoc item's tresor id and its errored and syncing
        /// flags.
        /// </summary>
        public event Action<TresorId, AdhocSyncStatus> AdhocSyncStatusChanged;


        private bool disposed;

        /// <summary>
        /// Repeat calls do nothing. Only the event subscriptions are removed; stored items and
        /// their view models are left as they are.
        /// </summary>
        public void Dispose()
        {
            if (disposed)
                return;
            disposed = true;

            TheCore.TransferGroupAddedEvent -= TheCore_TransferGroupAddedEvent;
            TheCore.TransferGroupStateEvent -= TheCore_TransferGroupStateEvent;
            TheCore.TransferGroupRemovedEvent -= TheCore_TransferGroupRemovedEvent;
            CoreBase.GlobalStateEvent -= Core_GlobalStateEvent;
        }
    }
}
