/*
 * Tracks one status item per transfer group reported by the core and mirrors those items into the
 * list held by GlobalSyncStatusVm. It also turns final global sync results into system tray
 * balloon notifications. Core events are handed off fire-and-forget to async handlers. The added
 * and state handlers create missing items through CreateNewItemAsync, and the removed handler
 * decides whether an adhoc row should disappear. LocalSyncStatusModels is shared across threads
 * and guarded by _itemsLock, while Filters and the view-model list are changed without that lock,
 * mostly on the GUI thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using SmartFormat;
using WinGuiV5.MessengerMessages;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Utilities.WpfExtensions;
using WinGuiV5.ViewModel.GlobalSyncStatusViewModels;
using System.Linq;

namespace WinGuiV5.Model
{
    internal class GlobalSyncStatusModel : ZenlavoModelBase, ISyncStatusUpdater, IDisposable
    {
        /// <summary>
        /// Acquire timeout in milliseconds for _itemsLock; ReaderWriterLock throws an
        /// ApplicationException instead of waiting longer.
        /// </summary>
        private static readonly int RwLockDefaultTimeout = 1000;
        /// <summary>
        /// Guards only LocalSyncStatusModels; ReaderWriterLock is thread-affine, so it is never
        /// held across an await here.
        /// </summary>
        private readonly ReaderWriterLock _itemsLock = new ReaderWriterLock();
        private readonly ICoreService _coreService;
        private readonly ICloudBrowserService _cloudBrowserService;

        /// <summary>
        /// Items created from core events are keyed by transfer group id (arg.Id.Value); custom
        /// items are keyed by their own GetId().
        /// </summary>
        private Dictionary<UInt64, AGlobalGenericSyncStatusItemModel> LocalSyncStatusModels { get; }
        /// <summary>
        /// Predicates registered with custom items, keyed by that item's id; if any returns true
        /// for an incoming transfer group, CreateNewItemAsync builds no item for it.
        /// </summary>
        private Dictionary<ulong, Func<ProtoWrapper<TransferGroupState>, bool>> Filters { get;}
        public GlobalSyncStatusViewModel GlobalSyncStatusVm { get; }
    
        /// <summary>
        /// Raised for adhoc items only: (upload, download-or-backup) flags on creation and on each
        /// state event, and (false, false) on removal.
        /// </summary>
        public event Action<TresorId, AdhocSyncStatus> AdhocSyncStatusChanged;

        /// <summary>
        /// Handlers are attached before the current transfer group states are requested, so any
        /// events raised in reply reach them.
        /// </summary>
        public GlobalSyncStatusModel(ZenlavoModel.UserSpecificObjects userSpecificObjects)
        { 
            _cloudBrowserService = SimpleIoc.Default.GetInstance<ICloudBrowserService>();
            _coreService = SimpleIoc.Default.GetInstance<ICoreService>();
            LocalSyncStatusModels = new Dictionary<ulong, AGlobalGenericSyncStatusItemModel>();
            Filters = new Dictionary<ulong, Func<ProtoWrapper<TransferGroupState>, bool>>();
            GlobalSyncStatusVm = new GlobalSyncStatusViewModel(TheCore, userSpecificObjects)
            {
                ShowErrorsCommand = new Commands.AsyncDelegateCommand(async(arg) => {
                    var vm = arg as SyncTresorGlobalSyncStatusItemViewModel;
                    if (vm == null)
                    {
                        return;
                    }

                    await SimpleIoc.Default.GetInstance<ITresorService>().ShowSyncIssuesAsync(vm.TresorId);
                }),
                DismissCommand = new Commands.AsyncDelegateCommand(async(arg) => {
                    var vm = arg as AdhocSimpleTresorGlobalSyncStatusItemViewModel;
                    if (vm == null)
                    {
                        return;
                    }

                    await DismissTransferAsync(vm);
                })
            };

            TheCore.TransferGroupAddedEvent += TheCore_TransferGroupAddedEvent;
            TheCore.TransferGroupStateEvent += TheCore_TransferGroupStateEvent;
            TheCore.TransferGroupRemovedEvent += TheCore_TransferGroupRemovedEvent;
            CoreBase.GlobalStateEvent += Core_GlobalStateEvent;

            // The returned task's result and failures are discarded; this request only prompts the
            // core for its current states.
            TaskUtilities.FireAndForgetQuietAsync(TheCore.GetTransferGroupStatesAsync(), null);

            // Looks up the row by the message's id on the GUI thread at idle priority; an unknown
            // id does nothing.
            Messenger.Default.Register<DismissTransferGroupError>(this, (arg) => {
                TaskUtilities.FireAndForgetQuietAsync(ErrorHandlerUtils.HandleExceptionsAsync(async () => {
                    await DispatcherExtensions.RunOnGuiAsync<Task>(async () => {
                        var vm = GlobalSyncStatusVm.TryGetAdhocSimpleTresorGlobalSyncStatusItemViewModel(arg.Id);
                        if (vm == null)
                        {
                            return;
                        }

                        await DismissTransferAsync(vm);
                    }, DispatcherPriority.ApplicationIdle);
                }), null);
            });
        }

        private async Task DismissTransferAsync(AdhocSimpleTresorGlobalSyncStatusItemViewModel vm)
        {
            // A dismissed row is no longer active, so the filter below takes it off the list even
            // when its group is already gone (an errored row outlives its group).
            vm.IsDismissed = true;
            // Any exception from the removal is discarded so the filter refresh below still runs.
            try
            {
                await TheCore.RemoveTransferGroupAsync(vm.TransferGroupId);
            }
            catch
            {
            }
            // Passes true, the same value RemoveGlobalSyncStatusItem passes when ignoreVisibility
            // is set or the view is hidden.
            GlobalSyncStatusVm.UpdateFilter(true);
        }

        /// <summary>
        /// Reads the dictionary under the reader lock; on a miss, value is null and false is
        /// returned.
        /// </summary>
        private bool TryGetLocalSyncStatusModelSafe(UInt64 key, out AGlobalGenericSyncStatusItemModel value)
        {
            try
            {
                _itemsLock.AcquireReaderLock(RwLockDefaultTimeout);
                return LocalSyncStatusModels.TryGetValue(key, out value);
            }
            finally
            {
                _itemsLock.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Builds the balloon text. When one counter equals the total, a single-category message is
        /// chosen; otherwise up to four parts are joined. Example: with UploadedNewFiles = 3 and a
        /// total of 3, the count form of the new-upload resource is formatted with 3.
        /// </summary>
        private static string GetSyncNotificationText(GlobalState.Types.GlobalSyncStatus gss)
        {
            var noti = "";
            var sc = gss.SyncStats;
            var sum = SyncStatsExtensions.TotalCount(sc);
            // A file name is only available when exactly one changed file is listed; otherwise
            // SetNoti falls back to the count form.
            var onlyName = gss.ChangedFile.Count == 1
                ? MyPath.GetFileName(gss.ChangedFile[0].Change.RelPath)
                : "";

            // Returns null instead of throwing when the change or its path is missing.
            string GetChangedFileName(GlobalState.Types.ChangedFile f)
            {
                return f?.Change?.RelPath != null
                    ? MyPath.GetFileName(f.Change.RelPath)
                    : null;
            }

            // Overwrites noti with the named form only when the total is 1 and a name is known;
            // otherwise it uses the count form with the total.
            void SetNoti(string namedResource, string countResource)
            {
                if (sum == 1 && !string.IsNullOrEmpty(onlyName))
                {
                    noti = Smart.Format(namedResource, onlyName);
                    return;
                }

                noti = Smart.Format(countResource, sum);
            }

            // Appends with ", " except for the first part, so parts read "a, b, c".
            void Extend(string s)
            {
                noti = noti + (noti.Length > 0 ? ", " + s : s);
            }

            // The name comes from the first changed file whose type is in types. A count of 1 with
            // a name gives the named form. A count of 1 without a matching file gives the count
            // form with 1. A count of 0 adds nothing.
            void ExtendIfNeeded(int count, List<RecentChangeState.Types.Type> types, string namedResource, string countResource)
            {
                var fileName = GetChangedFileName(gss.ChangedFile.FirstOrDefault(x => types.Contains(x.Change.Type)));
                if (count == 1 && !string.IsNullOrEmpty(fileName))
                {
                    Extend(Smart.Format(namedResource, fileName));
                    return;
                }

                if (count != 0)
                {
                    Extend(Smart.Format(countResource, count));
                }
            }

            // Checked in this order and the first counter equal to the whole total wins, so a
            // batch made of only one kind of change gets one dedicated message.
            if (sc.UploadedNewFiles == sum)
            {
                SetNoti(Properties.Resources.GlobalSyncNotification_FileNewUploaded_Named, Properties.Resources.GlobalSyncNotification_FileNewUploaded);
            }
            else if (sc.UploadedChangedFiles == sum)
            {
                SetNoti(Properties.Resources.GlobalSyncNotification_FileChangeUploaded_Named, Properties.Resources.GlobalSyncNotification_FileChangeUploaded);
            }
            else if (sc.DownloadedNewFiles == sum)
            {
                SetNoti(Properties.Resources.GlobalSyncNotification_FileNewDownloaded_Named, Properties.Resources.GlobalSyncNotification_FileNewDownloaded);
            }
            else if (sc.DownloadedChangedFiles == sum)
            {
                SetNoti(Properties.Resources.GlobalSyncNotification_FileChangeDownloaded_Named, Properties.Resources.GlobalSyncNotification_FileChangeDownloaded);
            }
            else if (sc.DownloadedConflictFiles == sum)
            {
                SetNoti(Properties.Resources.GlobalSyncNotification_FileConflictDownloaded_Named, Properties.Resources.GlobalSyncNotification_FileConflictDownloaded);
            }
            else if (sc.MovedFilesInCloud == sum)
            {
                SetNoti(Properties.Resources.GlobalSyncNotification_FileMovedInCloud_Named, Properties.Resources.GlobalSyncNotification_FileMovedInCloud);
            }
            else if (sc.DeletedFilesFromCloud == sum)
            {
                SetNoti(Properties.Resources.GlobalSyncNotification_FileDeleteFromCloud_Named, Properties.Resources.GlobalSyncNotification_FileDeleteFromCloud);
            }
            else if (sc.DeletedFilesLocally == sum)
            {
                SetNoti(Properties.Resources.GlobalSyncNotification_FileDeleteLocally_Named, Properties.Resources.GlobalSyncNotification_FileDeleteLocally);
            }
            else
            {
                // Mixed batch: parts are added in the fixed order upload, download, move, delete.
                // Example: an up count of 2 and a delete count of 1 with one Delete change named
                // a.txt gives "<2 uploaded>, <a.txt deleted>".
                ExtendIfNeeded(SyncStatsExtensions.UpCount(sc), new List<RecentChangeState.Types.Type>()
                {
                    RecentChangeState.Types.Type.Add,
                    RecentChangeState.Types.Type.Update
                }, Properties.Resources.GlobalSyncNotification_FileUploaded_Named, Properties.Resources.GlobalSyncNotification_FileUploaded);
                ExtendIfNeeded(SyncStatsExtensions.DownCount(sc), new List<RecentChangeState.Types.Type>()
                {
                    RecentChangeState.Types.Type.DownloadAdd,
                    RecentChangeState.Types.Type.DownloadUpdate,
                    RecentChangeState.Types.Type.DownloadConflict
                }, Properties.Resources.GlobalSyncNotification_FileDownloaded_Named, Properties.Resources.GlobalSyncNotification_FileDownloaded);
                ExtendIfNeeded(SyncStatsExtensions.MoveCount(sc), new List<RecentChangeState.Types.Type>()
                {
                    RecentChangeState.Types.Type.Move
                }, Properties.Resources.GlobalSyncNotification_FileMoved_Named, Properties.Resources.GlobalSyncNotification_FileMoved);
                ExtendIfNeeded(SyncStatsExtensions.DelCount(sc), new List<RecentChangeState.Types.Type>()
                {
                    RecentChangeState.Types.Type.Delete,
                    RecentChangeState.Types.Type.DownloadDelete
                }, Properties.Resources.GlobalSyncNotification_FileDeleted_Named, Properties.Resources.GlobalSyncNotification_FileDeleted);
            }

            // Can be empty when all four mixed counts are 0; the caller then shows nothing.
            return noti;
        }

        /// <summary>
        /// Shows nothing for an empty batch or while the main window is active. Clicking the
        /// balloon brings up the window and, where possible, opens the changed file or its folder
        /// in the cloud browser.
        /// </summary>
        private async Task ShowSyncNotificationAsync(GlobalState.Types.GlobalSyncStatus gss)
        {
            var sum = SyncStatsExtensions.TotalCount(gss.SyncStats);
            if (sum == 0)
            {
                return;
            }

            var shouldReturn = false;
            // IsActive is read on the GUI thread; a missing MainWindow counts as not active, so
            // the notification still goes out.
            await RunOnGuiAsync(() => shouldReturn = App.Current.MainWindow?.IsActive ?? false, DispatcherPriority.ApplicationIdle);
            if (shouldReturn)
            {
                await App.Current.Logger.LogAsync("Global sync notification was not sent: MainWindow is active");
                return;
            }

            var text = GetSyncNotificationText(gss);
            if (text.Length == 0)
            {
                return;
            }

            var systrayMessenger = SimpleIoc.Default.GetInstance<ISystrayService>();
            // All navigation uses the tresor id of the first changed file only.
            systrayMessenger.ShowBalloonTip("Zenlavo", text, () => {

                App.Current.MainWindow.ShowAndActivate();

                // With no path to go to, the click only shows the window.
                if (gss.ChangedFile.Count == 0 || string.IsNullOrEmpty(gss.ChangedFile[0].Change.RelPath))
                {
                    return;
                }

                var tresorId = (TresorId)gss.ChangedFile[0].TresorId;

                // A single change opens that file directly.
                if (sum == 1)
                {
                    TaskUtilities.FireAndForgetSafeAsync(_cloudBrowserService.ShowFileInCloudBrowserAsync(tresorId, gss.ChangedFile[0].Change.RelPath));
                    return;
                }

                // Several changes open their shared folder only if every path has the same parent.
                // Example: "a/x" and "a/y" open "a", while "a/x" and "b/y" open nothing.
                var parent = MyPath.GetContainingDirectoryName(gss.ChangedFile[0].Change.RelPath);

                foreach (var i in gss.ChangedFile)
                {
                    if (string.IsNullOrEmpty(i.Change.RelPath))
                    {
                        return;
                    }

                    if (MyPath.GetContainingDirectoryName(i.Change.RelPath) != parent)
                    {
                        return;
                    }
                }

                TaskUtilities.FireAndForgetSafeAsync(_cloudBrowserService.ShowCloudBrowserAsync(tresorId, parent));
            });
        }

        private async Task HandleGlobalStateEventAsync(GlobalState arg)
        {
            // Only final sync statuses that carry both stats and a changed-file list produce a
            // notification.
            if (arg?.SyncStatus?.IsFinal != true ||
                arg?.SyncStatus?.SyncStats == null ||
                arg?.SyncStatus?.ChangedFile == null)
            {
                return;
            }

            await ShowSyncNotificationAsync(arg.SyncStatus);
        }

        private void Core_GlobalStateEvent(GlobalState arg)
        {
            // Exceptions from the async handler are swallowed by the quiet fire-and-forget helper.
            TaskUtilities.FireAndForgetQuietAsync(HandleGlobalStateEventAsync(arg), null);
        }

        /// <summary>
        /// The presence check is repeated under the writer lock inside CreateNewItemAsync, so a
        /// concurrent create for the same id still yields one item.
        /// </summary>
        private async Task HandleTransferGroupAddedEventAsync(ProtoWrapper<TransferGroupState> arg)
        {
            if (!TryGetLocalSyncStatusModelSafe(arg.Id.Value, out _))
            {
                await CreateNewItemAsync(arg);
            }

            GlobalSyncStatusVm.UpdateCurrentGlobalSyncState();
        }

        private void TheCore_TransferGroupAddedEvent(CoreBase core, ProtoWrapper<TransferGroupState> arg)
        {
            TaskUtilities.FireAndForgetQuietAsync(HandleTransferGroupAddedEventAsync(arg), null);
        }

        /// <summary>
        /// Returns null when the tresor is unknown, a filter rejects the group, or the factory
        /// returns null. Returns the already stored item when another call inserted it first.
        /// Failures are logged rather than thrown.
        /// </summary>
        private async Task<AGlobalSyncStatusItemModel> CreateNewItemAsync(ProtoWrapper<TransferGroupState> proto)
        {
            if (!_coreService.Cache.Tresors.ContainsKey(proto.TresorId))
            {
                return null;
            }

            AGlobalSyncStatusItemModel newItem = null;

            try
            {
                if (Filters.Any(x => x.Value(proto)))
                {
                    return null;
                }
                // Looked up again to get the tresor; a tresor dropped from the cache after the
                // first check also yields null.
                if (!_coreService.Cache.Tresors.TryGetValue(proto.TresorId, out var tresor))
                {
                    return null;
                }

                newItem = SyncStatusItemFactory.Create(proto, tresor.Proto, this, GlobalSyncStatusVm);
                if (newItem == null)
                {
                    return null;
                }

                // Initialized before the writer lock is taken, because the thread-affine lock must
                // not be held across an await.
                await newItem.InitAsync();
                AGlobalGenericSyncStatusItemModel existing = null;
                try
                {
                    _itemsLock.AcquireWriterLock(RwLockDefaultTimeout);
                    // Inserted only if the id is still absent. A caller that lost the race
                    // disposes its own item and hands back the stored one.
                    if (!LocalSyncStatusModels.TryGetValue(proto.Id.Value, out existing))
                    {
                        LocalSyncStatusModels[proto.Id.Value] = newItem;
                    }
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

                // Adhoc listeners learn of the new item before its row appears in the view.
                CheckAdhocEvents(newItem, false);

                // The view-model collection is only changed on the GUI thread.
                await RunOnGuiAsync(() => {
                    GlobalSyncStatusVm.GlobalSyncStatusItems.Add(newItem.GetViewModel());
                    GlobalSyncStatusVm.UpdateFilter(false);
                }, DispatcherPriority.ApplicationIdle);
            }
            catch (Exception e)
            {
                await App.Current.Logger.LogErrorAsync("Failed to create new global sync status item", e);
            }

            return newItem;
        }

        /// <summary>
        /// Maps the adhoc item type to flags: Upload gives (true, false); Download or Backup gives
        /// (false, true); any other type gives (false, false); removal always gives (false, false).
        /// Non-adhoc items and null raise nothing. Handler exceptions are logged and not rethrown.
        /// </summary>
        private void CheckAdhocEvents(AGlobalGenericSyncStatusItemModel item, bool removing)
        {
            try
            {
                if (item is AdhocGlobalSyncStatusItemModel adhoc)
                {
                    AdhocSyncStatusChanged?.Invoke(
                        adhoc.TresorId,
                        !removing ? new AdhocSyncStatus(
                            adhoc.Type == TransferGroupState.Types.Type.Upload, 
                            adhoc.Type == TransferGroupState.Types.Type.Download || adhoc.Type == TransferGroupState.Types.Type.Backup
                            ) : new AdhocSyncStatus(false, false));
                }
            }
            catch (Exception e)
            {
                App.Current.Logger.LogErrorAsync("Cannot check adhoc", e);
            }
        }

        /// <summary>
        /// Re-raises AdhocSyncStatusChanged for every adhoc item currently held, using the same
        /// flags as on creation.
        /// </summary>
        public void FireCurrentStateChanges()
        {
            foreach (var item in LocalSyncStatusModels)
            {
                CheckAdhocEvents(item.Value, false);
            }
        }

        private async Task HandleTransferGroupStateEventAsync(ProtoWrapper<TransferGroupState> arg)
        {
            // The whole update runs on the GUI thread, because CreateNewItemAsync and the
            // disconnect handling touch view models. All exceptions are swallowed.
            await RunTaskOnGuiAsync(async () =>
            {
                try
                {
                    if (!TryGetLocalSyncStatusModelSafe(arg.Id.Value, out AGlobalGenericSyncStatusItemModel item))
                    {
                        // Can be null when the group is filtered or its tresor is unknown; the
                        // calls below tolerate that.
                        item = await CreateNewItemAsync(arg);
                    }

                    // A disconnect error marks the adhoc row dismissed, so the view's filter drops
                    // it.
                    if (arg.Proto?.Error?.Code == Error.Types.ErrorCode.Disconnect)
                    {
                        if (item is AdhocGlobalSyncStatusItemModel adhocItem && 
                            adhocItem.GetViewModel() is AdhocSimpleTresorGlobalSyncStatusItemViewModel avm)
                        {
                            avm.IsDismissed = true;
                        }
                    }

                    CheckAdhocEvents(item, false);
                    GlobalSyncStatusVm.UpdateCurrentGlobalSyncState();
                }
                catch
                {
                }
            }, DispatcherPriority.ApplicationIdle);
        }

        private void TheCore_TransferGroupStateEvent(CoreBase core, ProtoWrapper<TransferGroupState> arg)
        {
            TaskUtilities.FireAndForgetQuietAsync(HandleTransferGroupStateEventAsync(arg), null);
        }

        private async Task HandleTransferGroupRemovedEventAsync(ProtoWrapper<Empty> arg)
        {
            // Known items first get a (false, false) adhoc event. Only adhoc items are then
            // considered for removal; other kinds stay in the dictionary.
            await RunOnGuiAsync(() => {
                try
                {
                    if (TryGetLocalSyncStatusModelSafe(arg.Id.Value, out AGlobalGenericSyncStatusItemModel item))
                    {
                        CheckAdhocEvents(item, true);
                        if (!(item is AdhocGlobalSyncStatusItemModel adhoc))
                        {
                            return;
                        }

                        // A group that left errored files behind keeps its row. Example: with 2
                        // errored files and no dismissal, the row stays until the user dismisses
                        // it.
                        var remove = !(adhoc.AdhocErroredFiles?.Count > 0);
                        // Dismissal only counts when the row belongs to this very group; such a
                        // removal passes ignoreVisibility as true.
                        var dismissed = adhoc.GetViewModel() is AdhocSimpleTresorGlobalSyncStatusItemViewModel avm && avm.TransferGroupId == arg.Id && avm.IsDismissed;
                        if (remove || dismissed)
                        {
                            RemoveGlobalSyncStatusItem(arg.Id.Value, dismissed);
                        }
                    }
                    // Runs even when the id was unknown, so the overall state is always
                    // recomputed.
                    GlobalSyncStatusVm.UpdateCurrentGlobalSyncState();
                }
                catch
                {
                }
            }, DispatcherPriority.ApplicationIdle);
        }

        private void TheCore_TransferGroupRemovedEvent(CoreBase core, ProtoWrapper<Empty> arg)
        {
            TaskUtilities.FireAndForgetQuietAsync(HandleTransferGroupRemovedEventAsync(arg), null);
        }

        /// <summary>
        /// Returns false for an unknown key. Otherwise it drops the item, its filter and its row,
        /// then disposes it. Callers in this file invoke it on the GUI thread, where the view-model
        /// collection is changed.
        /// </summary>
        public bool RemoveGlobalSyncStatusItem(UInt64 key, bool ignoreVisibility = false)
        {
            if (!TryGetLocalSyncStatusModelSafe(key, out AGlobalGenericSyncStatusItemModel item))
            {
                return false;
            }

            try
            {
                _itemsLock.AcquireWriterLock(RwLockDefaultTimeout);
                LocalSyncStatusModels.Remove(key);
            }
            finally
            {
                _itemsLock.ReleaseWriterLock();
            }
            // Filters are keyed by the item's own id, matching how
            // AddCustomUserGlobalSyncStatusItem registers them.
            if (Filters.ContainsKey(item.GetId()))
            {
                Filters.Remove(item.GetId());
            }
            GlobalSyncStatusVm.GlobalSyncStatusItems.Remove(item.GetViewModel());
            item.Dispose();
            // The filter is refreshed with true when the caller asks to ignore visibility or the
            // view is hidden.
            GlobalSyncStatusVm.UpdateFilter(ignoreVisibility || !GlobalSyncStatusVm.IsVisible);

            return true;
        }

        /// <summary>
        /// Dictionary.Add throws on a duplicate id before any row or filter is added. A non-null
        /// filter then keeps core-created items from being built for matching groups.
        /// </summary>
        public void AddCustomUserGlobalSyncStatusItem(AGlobalGenericSyncStatusItemModel toAdd,
            Func<ProtoWrapper<TransferGroupState>, bool> filterForOthers)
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
            if (filterForOthers != null)
            {
                Filters.Add(toAdd.GetId(), filterForOthers);
            }
            GlobalSyncStatusVm.AddSyncStatusItemViewModel(toAdd.GetViewModel());
            GlobalSyncStatusVm.UpdateFilter(false);
        }

        public IRefreshUpdater GetRefreshUpdater()
        {
            // The view model itself serves as the refresh updater.
            return GlobalSyncStatusVm;
        }

        #region IDisposable Support
        /// <summary>
        /// Lets Dispose detach the handlers once; later calls return at once.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// Detaches the four core event handlers attached in the constructor; items held in the
        /// dictionary are left as they are.
        /// </summary>
        public void Dispose()
        {
            if (disposed)
            {
                return;
            }

            disposed = true;

            TheCore.TransferGroupAddedEvent -= TheCore_TransferGroupAddedEvent;
            TheCore.TransferGroupStateEvent -= TheCore_TransferGroupStateEvent;
            TheCore.TransferGroupRemovedEvent -= TheCore_TransferGroupRemovedEvent;
            CoreBase.GlobalStateEvent -= Core_GlobalStateEvent;
        }
        #endregion
    }
}
