/*
 * Drives the recent-activity view. It attaches behaviour to the commands and selection of a
 * RecentsViewModel, listens to core events for activity groups being added, updated or removed,
 * and mirrors those changes into the view model on the GUI dispatcher. Initialize must run first:
 * it takes the selection switcher and current user, registers with the switcher, then calls
 * LoadAllItems, which wires the commands and starts an async load that subscribes to core events
 * before requesting activity states. The tresor and activity filter panes are rebuilt from the
 * core cache and userspace state, guarded by a shared updatingFilters/askingMore pair so
 * overlapping refreshes collapse into one extra run. Dispose removes every event subscription.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using WinGuiV5.Model.Commands;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.ViewModel;
using WinGuiV5.Windows.SelectedContents;
using Environment = System.Environment;
using MyDispatcherOperation = System.Windows.Threading.DispatcherOperation;
using WinGuiV5.ZenlavoModel;
using GalaSoft.MvvmLight.Ioc;
using Zenlavo.AsyncCore.ManagedWrapper;
using Zenlavo.AsyncApi.Messages;

namespace WinGuiV5.Model
{
    /// <summary>
    /// Acts as a selectable host for the content switcher and exposes RecentsVm as its view model;
    /// state is split between the view model, CurrentUser and the two filter-refresh flags below.
    /// </summary>
    class RecentsModel : ZenlavoModelBase, ICreatableModel, IDisposable, ICacheableModel, ISelectedContentHost
    {
        /// <summary>
        /// Resolved once from the default SimpleIoc container in the constructor; several commands
        /// resolve the same services again at call time instead of using these fields.
        /// </summary>
        readonly IUserSpecificObjectsService _userSpecificObjectsService;
        readonly IFileOpenerService _fileOpenerService;
        readonly IAdditionalContentSwitcherService _additionalContentSwitcherService;
        readonly ICloudBrowserService _cloudBrowserService;

        /// <summary>
        /// Set in Initialize and read by LoadFileDataCommand, the activity filters and the
        /// activity-group handler; Dispose sets it to null, which the activity handler checks
        /// before doing any work.
        /// </summary>
        public UserSpecificObjects CurrentUser { get; set; }

        /// <summary>
        /// Taken from the switcher service in Initialize, so ResetToGlobalSelectedRecents can only
        /// be used after Initialize has run.
        /// </summary>
        private Utilities.AdditionalContentSwitcher selectedSwitcher;

        /// <summary>
        /// Not set anywhere in this class; the removal handler and ClearUnseenRecentsAsync read it
        /// to act only while the view is active.
        /// </summary>
        public bool IsActive { get; set; }
        public bool IsInitialized { get; set; }
        public RecentsViewModel RecentsVm { get; set; } = new RecentsViewModel();

        /// <summary>
        /// Raised with the selected recent item when the selection changes and again on Reinit when
        /// a selection already exists.
        /// </summary>
        public event Action<ISelectedContentOperator> SelectionChanged;

        /// <summary>
        /// Gate for UpdateFilteringTresorListAsync: 0 means idle, 1 means a refresh is running,
        /// switched with Interlocked so only one caller wins. askingMore records that a call
        /// arrived while the gate was taken, so exactly one more refresh runs when the current one
        /// ends; it is volatile because it is written and read from both the GUI and thread-pool
        /// tasks.
        /// </summary>
        private int updatingFilters = 0;
        private volatile bool askingMore = false;
        /// <summary>
        /// Only resolves services; all view-model wiring and event subscription happen later
        /// through Initialize.
        /// </summary>
        public RecentsModel()
        {
            _userSpecificObjectsService = SimpleIoc.Default.GetInstance<IUserSpecificObjectsService>();
            _fileOpenerService = SimpleIoc.Default.GetInstance<IFileOpenerService>();
            _additionalContentSwitcherService = SimpleIoc.Default.GetInstance<IAdditionalContentSwitcherService>();
            _cloudBrowserService = SimpleIoc.Default.GetInstance<ICloudBrowserService>();
        }

        /// <summary>
        /// Wires the selection watcher and every command on RecentsVm, then starts
        /// LoadAllItemsAsync without awaiting it. Each call subscribes the core events again, so it
        /// is meant to run once per instance, from Initialize.
        /// </summary>
        public void LoadAllItems()
        {
            // On a new selection it clears highlights on every top-level entry and on the children
            // of open groups, highlights the new item, notifies hosts and starts loading its file
            // info. A null selection returns early, leaving the previous highlights in place.
            RecentsVm.OnDangerousPropertyChanged(x => x.SelectedRecentItem, () =>
            {
                if (RecentsVm.SelectedRecentItem is null)
                {
                    return;
                }
                
                foreach (var item in RecentsVm.RecentItems)
                {
                    item.IsHighlighted = false;

                    // Children of closed groups are not visited, so their highlight flag keeps
                    // whatever value it had.
                    if (item is RecentGroupViewModel group && group.IsOpen)
                    {
                        foreach (var groupItem in group.GroupItems)
                        {
                            groupItem.IsHighlighted = false;
                        }
                    }
                }
                
                RecentsVm.SelectedRecentItem.IsHighlighted = true;
                
                SelectionChanged?.Invoke(RecentsVm.SelectedRecentItem);
                RecentsVm.SelectedRecentItem.LoadFileInfoCommand.Execute(RecentsVm.SelectedRecentItem);
            });

            RecentsVm.CreateLinkCommand = new AsyncDelegateCommand(async arg =>
            {
                // Live links are only created for items that still exist: trashed, deleted or
                // shared entries, and any argument that is not a RecentItemViewModel, are ignored.
                if (arg is not RecentItemViewModel recentItem || recentItem.IsTrashed || recentItem.IsDeleted ||
                    recentItem.IsShared)
                {
                    return;
                }

                await LiveLinkService.CreateLiveLinkAsync(recentItem.TresorId, recentItem.RelPath);
            });

            RecentsVm.UploadSomethingCommand = new DelegateCommand(a => 
            {
            });

            RecentsVm.SeeVersionsCommand = new AsyncDelegateCommand(async o =>
            {
                if (o is RecentItemViewModel item)
                {
                    var viconURL = new MarkupExtensions.MultiDpiExtension(Windows.Parts.FiletypeIcon.GetUrlFromFileType(item.FileType.ToString()));
                    await SimpleIoc.Default.GetInstance<ICloudBrowserService>().ShowFileVersionsAsync(item.TresorId, item.RelPath);
                }
            });
            RecentsVm.OpenCommand = new AsyncDelegateCommand(async o =>
            {
                
                // Accepts any IFsFileViewModel, not only recent items, and opens it in its own
                // tresor.
                if (o is not IFsFileViewModel file)
                {
                    return;
                }
                await SimpleIoc.Default.GetInstance<IFileOpenerService>().OpenFileAsync(file.TresorId,  file);
            });

            RecentsVm.RenameNowCommand = new AsyncDelegateCommand(async a =>
            {
                await App.Current.Logger.LogErrorAsync("THIS SHOULD NOT HAPPEN: recents ");
            });

            RecentsVm.CopyTresorFileLinkCommand = new AsyncDelegateCommand(async sender =>
            {
                if (sender is not IFsEntryViewModel recentItem)
                {
                    return;
                }

                await SimpleIoc.Default.GetInstance<IZenlavoPathService>().CopyZenlavoPathAsync(recentItem.TresorId, recentItem.RelPath, false);
            });

            RecentsVm.DeleteFileCommand = new AsyncDelegateCommand(async sender =>
            {
                if (sender is not IFsEntryViewModel recentItem)
                {
                    return;
                }
                await SimpleIoc.Default.GetInstance<ICloudBrowserService>().DeleteItemsAsync(recentItem.TresorId, new List<IFsEntryViewModel> { recentItem }, MetricsSource.Recents);
            });

            RecentsVm.DeleteFilesCommand = new AsyncDelegateCommand(async sender =>
            {
                if (sender is not IFsEntryViewModel recentItem)
                {
                    return;
                }
                await SimpleIoc.Default.GetInstance<ICloudBrowserService>().DeleteItemsAsync(recentItem.TresorId, new List<IFsEntryViewModel> { recentItem }, MetricsSource.Recents);
            });

            RecentsVm.OpenExplorerAndSelectCommand = new AsyncDelegateCommand(async arg =>
            {
                if (arg is not IFsEntryViewModel recentItem)
                {
                    return;
                }
                var core = SimpleIoc.Default.GetInstance<ICoreService>();
                 // Checking ContainsKey before indexing makes an unknown tresor a silent no-op
                 // instead of a KeyNotFoundException.
                 if (!core.Cache.Tresors.ContainsKey(recentItem.TresorId))
                {
                    return;
                }

                var tresoWrap = core.Cache.Tresors[recentItem.TresorId];
                
                // The local path is the tresor's sync folder joined with the item's relative path,
                // and Explorer is then opened with that file selected.
                CommonUtils.OpenExplorerAndSelectFile(MyPath.Combine(true, tresoWrap.Proto.SyncPathNonUnc(), recentItem.RelPath));
            });

            RecentsVm.RestoreCommand = new AsyncDelegateCommand(async sender =>
            {
                if (sender is not IFsEntryViewModel recentItem)
                {
                    return;
                }
                await SimpleIoc.Default.GetInstance<ICloudBrowserService>().RestoreItemsAsync(recentItem.TresorId, new List<IFsEntryViewModel> { recentItem });
            });

            RecentsVm.DownloadCommand = new AsyncDelegateCommand(async sender =>
            {
                if (sender is not IFsEntryViewModel recentItem)
                {
                    return;
                }
                await SimpleIoc.Default.GetInstance<ICloudBrowserService>().DownloadItemsAsync(recentItem.TresorId, new List<IFsEntryViewModel> { recentItem });
            });

            RecentsVm.DeletePermanentlyCommand = new AsyncDelegateCommand(async sender =>
            {
                if (sender is IFsEntryViewModel recentItem)
                {
                    await SimpleIoc.Default.GetInstance<ICloudBrowserService>().DeletePermanentlyAsync(recentItem.TresorId, new List<IFsEntryViewModel> {recentItem});
                    return;
                }

                // Besides a bare entry, this command takes a Tuple of entry and MetricsSource so
                // the caller can pass the metrics source; the bare-entry branch calls the overload
                // without one and returns before this check.
                if (sender is Tuple<IFsEntryViewModel, MetricsSource> wrapper && wrapper.Item1 is not null)
                {
                    await SimpleIoc.Default.GetInstance<ICloudBrowserService>().DeletePermanentlyAsync(wrapper.Item1.TresorId, new List<IFsEntryViewModel> {wrapper.Item1}, wrapper.Item2);
                }
            });

            RecentsVm.DownloadFilesCommand = new AsyncDelegateCommand(async sender =>
            {
                if (sender is not IFsEntryViewModel recentItem)
                {
                    return;
                }
                await SimpleIoc.Default.GetInstance<ICloudBrowserService>().DownloadItemsAsync(recentItem.TresorId, new List<IFsEntryViewModel> { recentItem });
            });

            RecentsVm.DeleteFilesCommand = new AsyncDelegateCommand(async sender =>
            {
                // The property pattern accepts only a non-empty List; the tresor id is taken from
                // the first entry, so every item in the list is deleted as part of that tresor.
                if (sender is not List<IFsEntryViewModel> { Count: > 0 } recentItem)
                {
                    return;
                }
                await SimpleIoc.Default.GetInstance<ICloudBrowserService>().DeleteItemsAsync(recentItem.First().TresorId, recentItem, MetricsSource.Recents);
            });

            RecentsVm.CopyFilesCommand = new DelegateCommand(a =>
            {
            });

            RecentsVm.MoveFilesCommand = new DelegateCommand(a =>
            {
            });

            RecentsVm.OpenLocationCommand = new AsyncDelegateCommand(async arg =>
            {
                // Deleted items are ignored here and in the two commands below, while trashed ones
                // still go through.
                if (arg is RecentItemViewModel { IsDeleted: false } viewModel)
                {
                    await _cloudBrowserService.ShowFileInCloudBrowserAsync(viewModel.TresorId, viewModel.RelPath);
                }
            });
            RecentsVm.OpenFileCommand = new AsyncDelegateCommand(async arg =>
            {
                if (arg is RecentItemViewModel { IsDeleted: false } viewModel)
                {
                    // IsTrashed is passed through so the cloud browser can open the file from the
                    // trash.
                    await _cloudBrowserService.OpenFileAsync(viewModel.RelPath, viewModel.TresorId, viewModel.IsTrashed);
                }
            });
            RecentsVm.OpenInExplorerCommand = new AsyncDelegateCommand(async arg =>
            {
                if (arg is not RecentItemViewModel { IsDeleted: false } viewModel)
                {
                    return;
                }
                await _fileOpenerService.OpenLocalFileLocationAsync(viewModel.RelPath, viewModel.IsDirectory, viewModel.TresorId);
            });
          

            RecentsVm.LoadFileDataCommand = new AsyncDelegateCommand(async arg =>
            {
                // The pattern fails for a null or empty RelPath or Name, so nothing is loaded for
                // entries without a path or name.
                if (arg is not RecentItemViewModel { RelPath.Length : > 0, Name.Length: >0 } viewModel)
                {
                    return;
                }

                // Permission flags are set on the item before loading begins; download from trash
                // is allowed only when the userspace state reports ErrorCode.Ok.
                viewModel.CanCreateLiveLink = CurrentUser.UserspaceState.CanCreateLiveLinks();
                viewModel.CanDownloadFromTrash = CurrentUser.UserspaceState.CanMoveOrDownloadFromTrash ==
                                                 Error.Types.ErrorCode.Ok;
                // The loader gets the containing directory and the file name separately, split
                // from RelPath.
                await RecentsFileDataLoader.StartLoadingDataAsync(
                    viewModel.TresorId
                    , MyPath.GetContainingDirectoryName(viewModel.RelPath), viewModel.Name, viewModel);
            });

            RecentsVm.UpdateTresorListCommand = new AsyncDelegateCommand(async a =>
            {
                // Failures are logged and not rethrown, so a bad refresh leaves the previous
                // filter list on screen.
                try
                {
                    await UpdateFilteringTresorListAsync();
                }
                catch (Exception e)
                {
                    await App.Current.Logger.LogErrorAsync("Failed to refresh filter after updating tresor list command.", e);
                }
            });

            RecentsVm.SetTresorsFilterCommand = new AsyncDelegateCommand(async a =>
            {
                // While SavingFilter is true, UpdateFilteringTresorListAsync returns at once, so
                // the list is not rebuilt from the cache in the middle of a save.
                RecentsVm.SavingFilter = true;
                try
                {
                    // Only entries whose selection differs from their original state are sent, and
                    // the array is built on the calling thread before Task.Run.
                    var toChanged = RecentsVm.TresorList.Where(x => x.IsSelected != x.OriginalSelected).ToArray();
                    await Task.Run(async () =>
                    {
                        foreach (var item in toChanged.ToArray())
                        {
                            // The exclusion flag is the inverse of the selection: an unselected
                            // tresor is excluded from recents. Calls are awaited one after
                            // another.
                            await TheCore.SetTresorRecentsExclusionAsync(item.Tresor.TresorId, !item.IsSelected);
                        }
                    });
                }
                catch (Exception e)
                {
                    await App.Current.Logger.LogErrorAsync("Failed to set filter.", e);
                }
                finally
                {
                    RecentsVm.SavingFilter = false;
                }

                // The refresh runs after the finally block has reset SavingFilter; otherwise it
                // would return early without rebuilding the list.
                try
                {
                    await UpdateFilteringTresorListAsync();
                }
                catch (Exception e)
                {
                    await App.Current.Logger.LogErrorAsync("Failed to refresh filter after setting filter.", e);
                }
            });

            RecentsVm.SetActivityFilterCommand = new AsyncDelegateCommand(async a => 
            {
                await Task.Run(async () =>
                {
                    // save for possible reload
                    foreach (var item in RecentsVm.ActivityFilters)
                    {
                        // Copying IsSelected into OriginalSelected makes the current choice the
                        // baseline for a later reload.
                        item.OriginalSelected = item.IsSelected;
                    }

                    var unSelected = RecentsVm.ActivityFilters.Where(x => !x.IsSelected).ToArray();

                    // The SortedSet removes duplicates. Unselecting ShareLinkCreated also excludes
                    // ShareLinkCreatedForPublicAccess, so unselecting only that filter sends two
                    // actions to the core.
                    var toApply = new SortedSet<ActivityGroup.Types.Action>();
                    foreach (var item in unSelected)
                    {
                        toApply.Add(item.Activity);
                        if (item.Activity == ActivityGroup.Types.Action.ShareLinkCreated)
                        {
                            toApply.Add(ActivityGroup.Types.Action.ShareLinkCreatedForPublicAccess);
                        }
                    }

                    // The flag is true only when at least one action is excluded; selecting every
                    // filter clears it.
                    RecentsVm.IsAnyActivityFilterActive = toApply.Count > 0;

                    RecentsVm.IsLoading = true;

                    try
                    {
                        await TheCore.SetExcludedRecentsActionsAsync(toApply);
                        // let userspace send us new actions,...

                        RecentsVm.UpdateActivityFilterTextText();
                    }
                    catch (Exception e)
                    {
                        await App.Current.Logger.LogErrorAsync("SetExcludedRecentsActionsAsync exception", e);
                    }

                    // The loading flag is restored from the userspace state rather than set to
                    // false, since recents may still be loading after the exclusion change.
                    RecentsVm.IsLoading = CurrentUser.UserspaceState.LoadingRecents;
                });
            });

            TaskUtilities.FireAndForgetQuietAsync(LoadAllItemsAsync());
        }

        /// <summary>
        /// Subscribing before requesting states means the answers to that request, which arrive as
        /// events, are not missed. Added and state events share one handler.
        /// </summary>
        private async Task LoadAllItemsAsync()
        {
            TheCore.UserspaceStateEvent += TheCore_UserspaceStateEvent;
            TheCore.RecentActivityAddedEvent += TheCore_RecentActivityStateEvent;
            TheCore.RecentActivityStateEvent += TheCore_RecentActivityStateEvent;
            TheCore.RecentActivityRemovedEvent += TheCore_RecentActivityRemovedEvent;
            CoreBase.GlobalStateEvent += Core_GlobalStateEvent;

            // The initial request runs on the thread pool, so Initialize is not held up by it.
            await Task.Run(async () =>
            {
                await RefreshInnerAsync();
            });
        }

        private void Core_GlobalStateEvent(GlobalState arg)
        {
            // Offline sets IsNetworkLost to true and every other network state sets it to false;
            // exceptions are handled by the helper instead of reaching the event source.
            ErrorHandlerUtils.HandleExceptions(() => RecentsVm.IsNetworkLost = arg.NetworkState == GlobalState.Types.NetworkState.Offline);
        }

        /// <summary>
        /// Ignores groups whose tresor is unknown to the current user, including every event after
        /// Dispose has cleared CurrentUser. A group with more than one distinct object becomes a
        /// group entry; otherwise it becomes a single entry that is told whether it holds several
        /// activities and how many.
        /// </summary>
        private async Task HandleRecentActivityStateEventAsync(ProtoWrapper<ActivityGroup> insertedItemHost)
        {
            await Task.Run(() =>
            {
                if (CurrentUser is null || CurrentUser.Tresors is null
                                        || !CurrentUser.Tresors.ContainsKey(insertedItemHost.TresorId))
                {
                    return;
                }

                var tres = CurrentUser.Tresors[insertedItemHost.TresorId];
                
                // Example: DifferentObjectCount 3 gives a group row, while 1 object with 2
                // activities gives one row marked as having multiple activities with count 2.
                if (insertedItemHost.Proto.DifferentObjectCount > 1)
                {
                    // View-model collections are changed only through RunOnGuiBlock, because this
                    // code runs on a thread-pool thread.
                    RunOnGuiBlock(() =>
                    {
                        RecentsVm.AddRecentGroup(insertedItemHost.Proto, insertedItemHost.Id, insertedItemHost.TresorId,
                            tres);
                    });
                }
                else
                {
                    ResolveOneItemGroup(insertedItemHost);
                    RunOnGuiBlock(() =>
                    {
                        RecentsVm.AddOneRecent(insertedItemHost.Proto, insertedItemHost.Id, insertedItemHost.TresorId,
                            tres, insertedItemHost.Proto.Activity.Count > 1, insertedItemHost.Proto.Activity.Count);
                    });
                }
            });
        }

        /// <summary>
        /// Fire-and-forget so the core's event thread is not held while the group is processed;
        /// this handler serves both the added and the state events.
        /// </summary>
        private void TheCore_RecentActivityStateEvent(CoreBase core, ProtoWrapper<ActivityGroup> insertedItemHost)
        {
            TaskUtilities.FireAndForgetQuietAsync(HandleRecentActivityStateEventAsync(insertedItemHost));
        }

        /// <summary>
        /// Runs on the GUI at ApplicationIdle priority. If the removed group is selected and the
        /// view is active, the selection is reset to the global skeleton before the entry is
        /// deleted.
        /// </summary>
        private async Task HandleRecentActivityRemovedEventAsync(ProtoWrapper<Empty> arg)
        {
            await RunOnGuiAsync(() =>
            {
                if (RecentsVm.SelectedRecentItem?.GroupId == arg.Id && IsActive)
                {
                    ResetToGlobalSelectedRecents();
                }

                RecentsVm.DeleteOneRecent(arg.Id);
            }, DispatcherPriority.ApplicationIdle);
        }

        private void TheCore_RecentActivityRemovedEvent(CoreBase core, ProtoWrapper<Empty> arg)
        {
            TaskUtilities.FireAndForgetQuietAsync(HandleRecentActivityRemovedEventAsync(arg));
        }

        /// <summary>
        /// Copies the unseen count and loading flag straight from the event onto the view model, on
        /// the thread that raised the event.
        /// </summary>
        private void TheCore_UserspaceStateEvent(CoreBase core, ProtoWrapper<UserspaceState> arg)
        {
            RecentsVm.FreshRecentCount = arg.Proto.UnseenRecentsCount;
            RecentsVm.IsLoading = arg.Proto.LoadingRecents;
        }

        /// <summary>
        /// Applies the userspace exclusion list to the activity filters. It only unselects excluded
        /// actions and can set IsAnyActivityFilterActive to true but never back to false. It
        /// returns without change when the user state or the filter list is missing.
        /// </summary>
        internal void UpdateActivityFilters()
        {
            var user = CurrentUser?.UserspaceState;
            var model = RecentsVm?.ActivityFilters;

            if (user is null || model is null)
            {
                return;
            }

            var excludedArray = user.ExcludedRecentsAction;

            if (excludedArray.Count > 0)
            {
                RecentsVm.IsAnyActivityFilterActive = true;
            }

            foreach (var item in RecentsVm.ActivityFilters)
            {
                if (excludedArray.Contains(item.Activity))
                {
                    item.IsSelected = false;
                    item.OriginalSelected = false;
                }
            }

            RecentsVm.UpdateActivityFilterTextText();
        }

        /// <summary>
        /// Rebuilds the tresor filter list and its summary flags. Example: if a second call arrives
        /// while one is running, CompareExchange returns 1, askingMore is set and the call returns;
        /// when the first finishes, its finally block releases the gate and queues a single rerun
        /// on the GUI, however many calls were dropped.
        /// </summary>
        internal async Task UpdateFilteringTresorListAsync()
        {
            try
            {
                if (Interlocked.CompareExchange(ref updatingFilters, 1, 0) == 1)
                {
                    askingMore = true;
                    return;
                }

                // During a save the gate is released and the call returns; SetTresorsFilterCommand
                // calls this again once saving ends.
                if (RecentsVm.SavingFilter)
                {
                    Interlocked.Exchange(ref updatingFilters, 0);
                    return;
                }

                // Only active, non-hidden tresors from the core cache are offered as filters.
                var allTresors =
                    SimpleIoc.Default.GetInstance<ICoreService>().Cache.Tresors.Values?.Where(
                        x => x.Proto.State == TresorState.Types.State.Active && !x.Proto.IsHidden).ToList();

                if (allTresors is null)
                {
                    return;
                }

                // Sorting by name keeps the list order stable between rebuilds.
                allTresors.Sort(new ViewModel.StrictNameProtoComparer());

                // The list is cleared and refilled, and each entry starts selected unless its
                // tresor is excluded from recents.
                RecentsVm.TresorList.Clear();

                List<SelectableTresorViewModel> treLis = new ();

                foreach (var item in allTresors)
                {
                    var sel = new SelectableTresorViewModel(!item.Proto.IsExcludedFromTheRecents, item);

                    RecentsVm.TresorList.Add(sel);
                    treLis.Add(sel);
                }

                // Popup height grows by 30 per tresor from 210 and is capped at 380. Example: 3
                // tresors give 300, and 10 tresors give 510, which is capped to 380.
                int popHei = 210 + RecentsVm.TresorList.Count * 30;
                RecentsVm.TresorChooserPopupHeight = popHei > 380 ? 380 : popHei;

                // The summaries are computed on the thread pool over treLis, a copy of the
                // entries, instead of the bound collection.
                if (treLis.Count > 0)
                {
                    await Task.Run(async() =>
                    {
                        try
                        {
                            var is_pinneds = treLis.Where(x => x.Tresor.Proto.IsPinned);
                            var is_recentDefaults = treLis.Where(x => x.Tresor.YourTresor());
                            var not_recentDefaults = treLis.Where(x => !x.Tresor.YourTresor());
                            var syncedOnly = treLis.Where(x => x.Tresor.Proto.SyncIsOn());


                            // Any unselected tresor marks the tresor filter as active.
                            RecentsVm.IsAnyFilterActive = treLis.Any(x => !x.IsSelected);

                            // Each category flag is true only when the category is non-empty and
                            // all its tresors are selected. Example: two pinned tresors with one
                            // unselected gives false, and no pinned tresors also gives false.
                            RecentsVm.PinnedTresorsFilterSelected = is_pinneds.Count() > 0 && is_pinneds.All(y => y.IsSelected);
                            RecentsVm.MyTresorsFilterSelected = is_recentDefaults.Count() > 0 && is_recentDefaults.All(y => y.IsSelected);
                            RecentsVm.TresorsSharedWithMeSelected = not_recentDefaults.Count() > 0 && not_recentDefaults.All(y => y.IsSelected);
                            RecentsVm.SyncedTresorsSelected = syncedOnly.Count() > 0 && syncedOnly.All(y => y.IsSelected);

                            RecentsVm.FilteredTresorCount = treLis.Where(x => x.IsSelected).Count();

                            // A name is shown only when exactly one tresor is selected; any other
                            // count clears it.
                            if (RecentsVm.FilteredTresorCount == 1)
                            {
                                RecentsVm.FilteredTresorNameIfOnlyOne = treLis.First(x => x.IsSelected).Tresor.Proto.Name;
                            }
                            else
                            {
                                RecentsVm.FilteredTresorNameIfOnlyOne = null;
                            }
                        }
                        catch (Exception e)
                        {
                            await App.Current.Logger.LogErrorAsync("Failed to count filter info.", e);
                        }
                        finally
                        {
                            // The gate is released before askingMore is checked, so the queued
                            // rerun can take the gate itself.
                            Interlocked.Exchange(ref updatingFilters, 0);
                            treLis.Clear();

                            if (askingMore)
                            {
                                askingMore = false;
                                // The rerun is posted to the GUI at ApplicationIdle priority, and
                                // its errors are logged instead of escaping.
                                await RunTaskOnGuiAsync(async () =>
                                {
                                    try
                                    {
                                        await UpdateFilteringTresorListAsync();
                                    }
                                    catch (Exception e)
                                    {
                                        await App.Current.Logger.LogErrorAsync("Failed to update list of filters when refreshing recents.", e);
                                    }
                                },DispatcherPriority.ApplicationIdle);
                            }
                        }
                    });
                }
                else
                {
                    // With no tresors there is nothing to summarize, so the gate is released and
                    // the list stays empty.
                    Interlocked.Exchange(ref updatingFilters, 0);
                }
            }
            catch (Exception e)
            {
                // The outer catch releases the gate so one failure does not block every later
                // refresh.
                Interlocked.Exchange(ref updatingFilters, 0);
                await App.Current.Logger.LogErrorAsync("Failed to update filtering tresor list.", e);
            }
        }

        /// <summary>
        /// On the GUI at idle priority, it refreshes the tresor filters, then the activity filters,
        /// waits 500 ms and recomputes time frames; any failure is logged.
        /// </summary>
        public async Task UpdateAsync()
        {
            await RunTaskOnGuiAsync(async () =>
            {
                try
                {
                    await UpdateFilteringTresorListAsync();
                    UpdateActivityFilters();
                    await Task.Delay(500);
                    RecentsVm.UpdateTimeFrames();
                }
                catch (Exception e)
                {
                    await App.Current.Logger.LogErrorAsync("Failed to update GUI when refreshing recents.", e);
                }
            },DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// Requests recent activity states using newly constructed TresorId and Id values, then the
        /// global state; results arrive through the subscribed events. IsFirstLoading is cleared in
        /// finally, so the first-load indicator goes away even when the request fails.
        /// </summary>
        private async Task RefreshInnerAsync()
        {
            try
            {
                await TheCore.GetRecentActivityStatesAsync(new TresorId(),new Id());

                
                await CoreBase.GetGlobalStateAsync();
            }
            catch (Exception e)
            {
                await App.Current.Logger.LogErrorAsync("GetRecentActivityStatesAsync error", e);
            }
            finally
            {
                RecentsVm.IsFirstLoading = false;
            }
        }

        //Converting grupped items to single-item group if there is just one item
        private ActivityGroup.Types.Activity ResolveOneItemGroup(ProtoWrapper<ActivityGroup> group)
        {
            try
            {
                if (group.Proto.DifferentObjectCount == 1 && group.Proto.Activity.Count == 1)
                    return group.Proto.Activity[0];
            }
            catch (Exception)
            {
                return null;
            }

            return null;
        }

        #region Not used public overrides

        /// <summary>
        /// Always returns null.
        /// </summary>
        public ISelectedContentOperator GetSelectedContent()
        {
            return null;
        }



        /// <summary>
        /// Returns the same RecentsVm instance for the whole life of the model.
        /// </summary>
        public object GetViewModel()
        {
            return RecentsVm;
        }

        #endregion


        /// <summary>
        /// Order matters: the switcher and current user are set before ResetToGlobalSelectedRecents
        /// and LoadAllItems use them. The loading flag is seeded from userspace state, and the view
        /// update and unseen-count clearing then start without being awaited.
        /// </summary>
        public void Initialize(IModelInputParameters pars)
        {
            selectedSwitcher = _additionalContentSwitcherService.Selectioner;

            CurrentUser = _userSpecificObjectsService.UserSpecificObjects;
            RecentsVm.IsLoading = CurrentUser.UserspaceState.LoadingRecents;
            
            selectedSwitcher.RegisterSelectable(this);
            ResetToGlobalSelectedRecents();

            LoadAllItems();

            TaskUtilities.FireAndForgetQuietAsync(UpdateAsync());
            TaskUtilities.FireAndForgetQuietAsync(ClearUnseenRecentsAsync());
        }

        /// <summary>
        /// Refreshes the view synchronously and does the remaining work without blocking the
        /// caller.
        /// </summary>
        public void Reinit(IModelInputParameters parameters)
        {
            RecentsVm.RefreshView();

            TaskUtilities.FireAndForgetQuietAsync(ReinitAsync());
        }

        /// <summary>
        /// Waits two seconds and clears the unseen count only if the view is still active, so
        /// leaving the view within that time keeps the count.
        /// </summary>
        private async Task ClearUnseenRecentsAsync()
        {
            await Task.Delay(2000);

            if (IsActive)
            {
                await TheCore.ClearUnseenRecentsCountAsync();
            }
        }

        /// <summary>
        /// Raises SelectionChanged again for an existing selection so hosts show it again; with no
        /// selection it falls back to the global recents skeleton.
        /// </summary>
        private async Task ReinitAsync()
        {
            if (RecentsVm.SelectedRecentItem is not null)
            {
                SelectionChanged?.Invoke(RecentsVm.SelectedRecentItem);
            }
            else
            {
                ResetToGlobalSelectedRecents();
            }

            await UpdateAsync();

            await ClearUnseenRecentsAsync();
        }

        /// <summary>
        /// Sets a global Recent skeleton as the switcher's selection when no single item is
        /// selected.
        /// </summary>
        private void ResetToGlobalSelectedRecents()
        {
            selectedSwitcher.ChangeSelected(new GlobalSelectedSkeleton(SkeletonType.Recent));
        }

        /// <summary>
        /// The disposed flag makes repeated Dispose calls return without doing anything.
        /// </summary>
        private bool disposed = false;
        public void Dispose()
        {
            if (disposed) return;

            disposed = true;

            // Removes exactly the handlers added in LoadAllItemsAsync, including the shared
            // handler on both the added and state events.
            CoreBase.GlobalStateEvent -= Core_GlobalStateEvent;
            TheCore.RecentActivityRemovedEvent -= TheCore_RecentActivityRemovedEvent;
            TheCore.RecentActivityStateEvent -= TheCore_RecentActivityStateEvent;
            TheCore.RecentActivityAddedEvent -= TheCore_RecentActivityStateEvent;
            TheCore.UserspaceStateEvent -= TheCore_UserspaceStateEvent;

            // With CurrentUser null, any activity event still in flight returns early in
            // HandleRecentActivityStateEventAsync.
            CurrentUser = null;
        }
    }
}
