/*
 * Builds and maintains the recent-activity list and its filters for a recents view model, using
 * the core's activity groups and userspace state. Initialize must run first: it supplies the
 * selection switcher, the current user and the file opener, creates the file data loader, and then
 * calls LoadAllItems and Update. LoadAllItems assigns the view model's commands, replays the
 * core's existing activity groups through the same handler used for live events, and then
 * subscribes to the add, change and remove events. The tresor filter refresh shares the
 * updatingFilters and askingMore flags so that overlapping requests collapse into one follow-up
 * run. Dispose releases the loader and unsubscribes every handler that LoadAllItems attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf.Collections;
using Zenlavo.AsyncCore.ManagedWrapper;
using Garrimex.Asyncapi.Messages;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;
using WinGuiV5.Windows.SelectedContents;

namespace WinGuiV5.Model
{
    /// <summary>
    /// Acts as a selectable host: Initialize registers it with the switcher, and a change of the
    /// view model's selected item raises SelectionChanged.
    /// </summary>
    internal class RecentsModel : ZenlavoModelBase, ICreatableModel, IDisposable, ISelectedContentHost
    {
        /// <summary>
        /// Set in Initialize. It receives a fresh GlobalSelectedRecents whenever the selection is
        /// reset to the list-wide view.
        /// </summary>
        private AdditionalContentSwitcher selectedSwitcher;
        /// <summary>
        /// Its Tresors map supplies tresor names and sync paths, and its UserspaceState supplies
        /// the loading flag and the excluded actions. Dispose sets it to null, after which the
        /// activity handler falls back to "Unknown tresor".
        /// </summary>
        public UserSpecificObjects CurrentUser { get; set; }
        public RecentsViewModel RecentsVM { get; set; } = new RecentsViewModel();
        /// <summary>
        /// Created in Initialize and disposed in Dispose. LoadFileDataCommand forwards every
        /// request to it.
        /// </summary>
        private RecentsFileDataLoader recentsFileDataHelper;

        /// <summary>
        /// Set in Initialize. Every open, show and link command goes through it, so those commands
        /// need Initialize to have run.
        /// </summary>
        private FileOpener FileOpener;
        
        /// <summary>
        /// Guard for updateFilteringTresorList: 0 means idle and 1 means a run is in progress.
        /// Every exit path of that method sets it back to 0.
        /// </summary>
        private int updatingFilters;
        /// <summary>
        /// Records that a refresh was requested while another was running. It is volatile so the
        /// finally block of the running refresh sees a write made on another thread.
        /// </summary>
        private volatile bool askingMore;

        /// <summary>
        /// Raised with the newly selected recent item after highlights have been updated.
        /// </summary>
        public event Action<ISelectedContentOperator> SelectionChanged;

        /// <summary>
        /// Expects Initialize to have set FileOpener, CurrentUser and recentsFileDataHelper,
        /// because the commands and handlers assigned here use them. The core subscriptions at the
        /// end are made asynchronously, after the commands are in place.
        /// </summary>
        public void LoadAllItems()
        {
            // Runs only for a non-null selection, so clearing the selection leaves the current
            // highlight as it is. It first clears IsHighlighted on every top-level item, then
            // highlights the new item, raises SelectionChanged and starts loading its file data.
            RecentsVM.OnDangerousPropertyChanged(x => x.SelectedRecentItem, () =>
            {
                if (RecentsVM.SelectedRecentItem != null)
                {
                    foreach (RecentItemViewModel item in RecentsVM.RecentItems)
                    {
                        item.IsHighlighted = false;
                        // Children are only cleared for groups that are open, so items inside
                        // closed groups are not visited.
                        if (item is RecentGroupViewModel && (item as RecentGroupViewModel).IsOpen)
                            foreach (RecentItemViewModel groupItem in (item as RecentGroupViewModel).GroupItems)
                                groupItem.IsHighlighted = false;
                    }

                    RecentsVM.SelectedRecentItem.IsHighlighted = true;
                    SelectionChanged?.Invoke(RecentsVM.SelectedRecentItem);
                    // The item's own LoadFileDataCommand is executed with the item itself as
                    // argument, which ends in recentsFileDataHelper.StartLoadingData.
                    RecentsVM.SelectedRecentItem.LoadFileDataCommand.Execute(RecentsVM.SelectedRecentItem);
                }
            }
            );

            // Like the other item commands, this casts its argument to RecentItemViewModel and
            // does nothing when the argument is null or of another type. Unlike opening, it does
            // not check IsDeleted.
            RecentsVM.CreateLinkCommand = new AsyncDelegateCommand(async (arg) =>
                                                                   {
                                                                       RecentItemViewModel recent = arg as RecentItemViewModel;
                                                                       if (recent != null)
                                                                           await FileOpener.ShowCreateLinkInCloudBrowser(recent.TresorId, recent.RelPath);
                                                                   });

            RecentsVM.UploadSomethingCommand = new DelegateCommand(arg =>
                                                                   {
                                                                   });

            // Version history is shown even for deleted items, because only the null check applies
            // here.
            RecentsVM.SeeVersionsCommand = new AsyncDelegateCommand(async (arg) =>
                                                                    {
                                                                        RecentItemViewModel recent = arg as RecentItemViewModel;

                                                                        if (recent != null)
                                                                            await FileOpener.ShowFileVersionsInCloudBrowser(recent.TresorId,
                                                                                                                            recent.RelPath);
                                                                    });

            // This command, OpenFileCommand and OpenInExplorerCommand all skip items flagged
            // IsDeleted.
            RecentsVM.OpenLocationCommand = new AsyncDelegateCommand(async (arg) =>
                                                                     {
                                                                         RecentItemViewModel recent = arg as RecentItemViewModel;
                                                                         if (recent != null && !recent.IsDeleted)
                                                                             await FileOpener.ShowFileInCloudBrowser(recent.TresorId, recent.RelPath);
                                                                     });

            RecentsVM.OpenFileCommand = new DelegateCommand(arg =>
                                                            {
                                                                RecentItemViewModel recent = arg as RecentItemViewModel;

                                                                // IsTrashed is forwarded to FileOpener, so trashed
                                                                // but not deleted items still reach OpenFile.
                                                                if (recent != null && !recent.IsDeleted)
                                                                    FileOpener.OpenFile(recent.RelPath, recent.TresorId, recent.IsTrashed);
                                                            });

            RecentsVM.OpenInExplorerCommand = new DelegateCommand(arg =>
                                                                  {
                                                                      RecentItemViewModel recent = arg as RecentItemViewModel;

                                                                      if (recent != null && !recent.IsDeleted)
                                                                          FileOpener.OpenLocalFileLocation(recent.RelPath, recent.TresorId);
                                                                  });

            RecentsVM.LoadFileDataCommand = new AsyncDelegateCommand(async (arg) =>
                                                                     {
                                                                         RecentItemViewModel item = arg as RecentItemViewModel;
                                                                         // Both RelPath and Name must be non-empty; otherwise
                                                                         // nothing is loaded. The directory part of RelPath
                                                                         // and the Name are passed separately, together with
                                                                         // the item so the loader can fill it.
                                                                         if (string.IsNullOrEmpty(item?.RelPath) || string.IsNullOrEmpty(item.Name))
                                                                             return;

                                                                         await recentsFileDataHelper.StartLoadingData(item.TresorId,
                                                                                                                MyPath.GetDirectoryName(item.RelPath, false),
                                                                                                                item.Name,
                                                                                                                item);
                                                                     });

            // A failed refresh is logged and not rethrown, so the command always completes.
            RecentsVM.UpdateTresorListCommand = new AsyncDelegateCommand(async (arg) =>
                                                                         {
                                                                             try
                                                                             {
                                                                                 await updateFilteringTresorList();
                                                                             }
                                                                             catch (Exception ex)
                                                                             {
                                                                                 await App.Current.Logger.LogError($"Failed to refresh filter after updating tresor list command.", ex);
                                                                             }
                                                                         });

            // Sends only the tresors whose IsSelected differs from OriginalSelected. A tresor left
            // unselected is marked excluded (true), and a selected one is marked included.
            // SavingFilter stays true during the save so that a concurrent
            // updateFilteringTresorList returns early instead of rebuilding the list under it.
            RecentsVM.SetTresorsFilterCommand = new AsyncDelegateCommand(async (arg) =>
                                                                         {
                                                                             RecentsVM.SavingFilter = true;
                                                                             try
                                                                             {
                                                                                 // The changed tresors are captured before any await,
                                                                                 // so later edits to TresorList do not affect what
                                                                                 // gets saved.
                                                                                 SelectableTresorViewModel[] toChanged = RecentsVM.TresorList.Where(x => (x.IsSelected != x.OriginalSelected)).ToArray();

                                                                                 await DoTaskAsync(async () =>
                                                                                                   {
                                                                                                       foreach (SelectableTresorViewModel vm in toChanged.ToArray())
                                                                                                           await TheCore.SetTresorRecentsExclusionAsync(vm.Tresor.TresorId, !vm.IsSelected);
                                                                                                   });
                                                                             }
                                                                             catch (Exception ex)
                                                                             {
                                                                                 await App.Current.Logger.LogError($"Failed to set filter.", ex);
                                                                             }
                                                                             finally
                                                                             {
                                                                                 RecentsVM.SavingFilter = false;
                                                                             }

                                                                             // Runs after SavingFilter has been reset, even when
                                                                             // saving failed, so the list is rebuilt from the
                                                                             // exclusion state the core now reports. Any save
                                                                             // errors have already been logged.
                                                                             try
                                                                             {
                                                                                 await updateFilteringTresorList();
                                                                             }
                                                                             catch (Exception ex)
                                                                             {
                                                                                 await App.Current.Logger.LogError($"Failed to refresh filter after setting filter.", ex);
                                                                             }
                                                                         });

            // First commits the current selection as OriginalSelected. Every unselected activity
            // then becomes an excluded action sent to the core. ShareLink also pulls in
            // ShareLinkDeleted. For example, if only ShareLink is unselected, the set becomes
            // {ShareLink, ShareLinkDeleted} with a count of 2, so IsAnyActivityFilterActive is
            // true. With nothing unselected, an empty set is sent and the flag becomes false.
            RecentsVM.SetActivityFilterCommand = new DelegateCommand(arg =>
                                                                     {
                                                                         DoTaskAsync(async () =>
                                                                                     {
                                                                                         foreach (ActivityFilterViewModel vm in RecentsVM.ActivityFilters)
                                                                                             vm.OriginalSelected = vm.IsSelected;

                                                                                         ActivityFilterViewModel[] toChanged = RecentsVM.ActivityFilters.Where(x => !x.IsSelected).ToArray();

                                                                                         // A SortedSet keeps each action once, even if
                                                                                         // ShareLinkDeleted is also unselected directly.
                                                                                         SortedSet<ActivityGroup.Types.Action> activities = new SortedSet<ActivityGroup.Types.Action>();
                                                                                         foreach (ActivityFilterViewModel activity in toChanged)
                                                                                         {
                                                                                             activities.Add(activity.Activity);
                                                                                             if (activity.Activity == ActivityGroup.Types.Action.ShareLink)
                                                                                                 activities.Add(ActivityGroup.Types.Action.ShareLinkDeleted);
                                                                                         }

                                                                                         RecentsVM.IsAnyActivityFilterActive = (activities.Count > 0);

                                                                                         // IsLoading is shown during the call. Afterwards it
                                                                                         // is restored from the user's LoadingRecents state
                                                                                         // rather than simply cleared, because the core may
                                                                                         // still be loading.
                                                                                         RecentsVM.IsLoading = true;

                                                                                         try
                                                                                         {
                                                                                             await TheCore.SetExcludedRecentsActionsAsync(activities);
                                                                                             RecentsVM.UpdateActivityFilterTextText();
                                                                                         }
                                                                                         catch (Exception ex)
                                                                                         {
                                                                                             await App.Current.Logger.LogError($"SetExcludedRecentsActionsAsync exception", ex);
                                                                                         }

                                                                                         RecentsVM.IsLoading = CurrentUser.UserspaceState.LoadingRecents;
                                                                                     });
                                                                     });

            // The userspace event is subscribed before the initial load. The activity events are
            // subscribed only after refreshInner has replayed the current groups, so events raised
            // during that replay do not reach this model.
            DoTaskAsync(async () =>
                        {
                            TheCore.UserspaceStateEvent += TheCore_UserspaceStateEvent;
                            await refreshInner();

                            // Added and changed groups both go to one handler, so a new group and
                            // an updated group take the same path into the view model.
                            TheCore.RecentActivityAddedEvent += TheCore_RecentActivityStateEvent;
                            TheCore.RecentActivityStateEvent += TheCore_RecentActivityStateEvent;
                            TheCore.RecentActivityRemovedEvent += TheCore_RecentActivityRemovedEvent;
                        });
        }

        /// <summary>
        /// Looks up the tresor's name and non-UNC sync path, using "Unknown tresor" and a null path
        /// when the user or the tresor is not known. Groups touching several objects become group
        /// entries, and single-object groups become one recent entry.
        /// </summary>
        private void TheCore_RecentActivityStateEvent(CoreBase core, ProtoWrapper<ActivityGroup> insertedItemHost)
        {
            DoTaskAsync(() =>
                   {
                       string tresorName = "Unknown tresor";
                       string tresorPath = null;

                       if (CurrentUser?.Tresors?.ContainsKey(insertedItemHost.TresorId) == true)
                       {
                           TresorState tresor = CurrentUser.Tresors[insertedItemHost.TresorId];
                           tresorName = tresor.Name;
                           tresorPath = tresor.SyncPathNonUnc();
                       }

                       // For example, DifferentObjectCount 3 goes to AddRecentGroup. A count of 1
                       // continues below, and a count of 0 is dropped by resolveOneItemGroup.
                       if (insertedItemHost.Proto.DifferentObjectCount > 1)
                       {
                           RunOnGuiBlock(() => RecentsVM.AddRecentGroup(insertedItemHost.Proto, insertedItemHost.Id, insertedItemHost.TresorId, tresorName, tresorPath));
                           return;
                       }

                       // Groups whose shape resolveOneItemGroup does not accept, such as zero
                       // objects or no activities, return null here and are not added.
                       ActivityGroup.Types.Activity activity = resolveOneItemGroup(insertedItemHost);
                       if (activity == null)
                           return;

                       // The flag is true only when the group holds more than one activity, and
                       // the activity count is passed alongside it. For example, one object with 2
                       // activities gives (true, 2), and one with a single activity gives (false,
                       // 1).
                       RunOnGuiBlock(() => RecentsVM.AddOneRecent(insertedItemHost.Proto, insertedItemHost.Id, insertedItemHost.TresorId, tresorName, tresorPath, ((insertedItemHost.Proto.Activity.Count > 1) ? true : false), insertedItemHost.Proto.Activity.Count));
                   });
        }

        /// <summary>
        /// Scheduled on the GUI at ApplicationIdle priority. If the selected item belongs to the
        /// removed group, the selection is first reset to the list-wide view, so the detail panel
        /// does not keep showing a removed entry.
        /// </summary>
        private void TheCore_RecentActivityRemovedEvent(CoreBase core, ProtoWrapper<Empty> arg) => RunOnGui(() =>
                                                                                                            {
                                                                                                                if (RecentsVM.SelectedRecentItem?.GroupId == arg.Id)
                                                                                                                    resetToGlobalSelectedRecents();

                                                                                                                RecentsVM.DeleteOneRecent(arg.Id);
                                                                                                            }, System.Windows.Threading.DispatcherPriority.ApplicationIdle);

        private void TheCore_UserspaceStateEvent(CoreBase core, ProtoWrapper<UserspaceState> arg)
        {
            // Copies the unseen count and the loading flag straight from the event's proto into
            // the view model.
            RecentsVM.FreshRecentCount = arg.Proto.UnseenRecentsCount;
            RecentsVM.IsLoading = arg.Proto.LoadingRecents;
        }

        /// <summary>
        /// Applies the core's excluded actions to the filter checkboxes: each matching filter
        /// becomes unselected in both IsSelected and OriginalSelected. Filters that are not
        /// excluded keep their current state. IsAnyActivityFilterActive is only ever set to true
        /// here, never back to false. It returns early when the user state or the filter list is
        /// missing.
        /// </summary>
        internal void updateActivityFilters()
        {
            if (CurrentUser?.UserspaceState == null || RecentsVM?.ActivityFilters == null)
                return;

            RepeatedField<ActivityGroup.Types.Action> excludedRecentAction = CurrentUser.UserspaceState.ExcludedRecentsAction;
            if (excludedRecentAction.Count > 0)
                RecentsVM.IsAnyActivityFilterActive = true;

            foreach (ActivityFilterViewModel activityFilter in RecentsVM.ActivityFilters)
                if (excludedRecentAction.Contains(activityFilter.Activity))
                {
                    activityFilter.IsSelected = false;
                    activityFilter.OriginalSelected = false;
                }

            RecentsVM.UpdateActivityFilterTextText();
        }

        /// <summary>
        /// Rebuilds TresorList from the valid tresors and recomputes the summary flags shown by the
        /// filter UI. Only one run proceeds at a time. A call made during a run sets askingMore and
        /// returns, and the finished run then schedules one more refresh, so several such calls
        /// collapse into a single follow-up.
        /// </summary>
        internal async Task updateFilteringTresorList()
        {
            try
            {
                // CompareExchange returns the previous value, so 1 means another run already holds
                // the guard and this call only records the request.
                if (Interlocked.CompareExchange(ref updatingFilters, 1, 0) == 1)
                {
                    askingMore = true;
                    return;
                }

                // While the tresor filter is being saved, the list is left alone. The save command
                // calls this method again once SavingFilter is false.
                if (RecentsVM.SavingFilter)
                {
                    Interlocked.Exchange(ref updatingFilters, 0);
                    return;
                }

                // When no tresor list is available, the guard is released and the existing
                // TresorList is kept.
                List<ProtoWrapper<TresorState>> validTresors = await GetValidTresors();
                if (validTresors == null)
                {
                    Interlocked.Exchange(ref updatingFilters, 0);
                    return;
                }

                // Tresors are sorted with StrictNameProtoComparer, which fixes their display
                // order.
                validTresors.Sort(new StrictNameProtoComparer());

                // The list is cleared and refilled in place, so bindings to TresorList see one
                // reset followed by adds.
                RecentsVM.TresorList.Clear();

                List<SelectableTresorViewModel> treLis = new List<SelectableTresorViewModel>();

                foreach (ProtoWrapper<TresorState> tresor in validTresors)
                {
                    // The initial selection is the inverse of the tresor's exclusion flag, so
                    // excluded tresors appear unchecked.
                    SelectableTresorViewModel item = new SelectableTresorViewModel(!tresor.Proto.IsExcludedFromTheRecents)
                                                         {
                                                             Tresor = tresor
                                                         };

                    RecentsVM.TresorList.Add(item);
                    treLis.Add(item);
                }

                // The popup grows 30 per tresor from a base of 210 and is capped at 380. For
                // example, 3 tresors give 300, 5 give 360, and 6 would give 390 but are capped to
                // 380.
                int newHeight = 210 + (RecentsVM.TresorList.Count * 30);

                RecentsVM.TresorChooserPopupHeight = (newHeight > 380) ? 380 : newHeight;

                // With no tresors, the summary flags below are not recomputed and keep their
                // previous values.
                if (treLis.Count <= 0)
                {
                    Interlocked.Exchange(ref updatingFilters, 0);
                    return;
                }

                // treLis is a separate copy of the items just added, so the flags are computed
                // over this run's items even if TresorList changes meanwhile.
                await DoTaskAsync(async () =>
                                  {
                                      try
                                      {
                                          // Each X flag is true when every tresor of kind X is
                                          // selected, and each OnlyX flag also requires every
                                          // tresor not of kind X to be unselected. For example, a
                                          // selected pinned A and a selected unpinned B give
                                          // PinnedTresorsFilterSelected true and
                                          // OnlyPinnedTresorsFilterSelected false.
                                          RecentsVM.IsAnyFilterActive = treLis.Any(x => !x.IsSelected);
                                          RecentsVM.PinnedTresorsFilterSelected = treLis.All(x => !x.Tresor.Proto.IsPinned || (x.IsSelected && x.Tresor.Proto.IsPinned));
                                          RecentsVM.OnlyPinnedTresorsFilterSelected = treLis.All(x => (!x.Tresor.Proto.IsPinned && !x.IsSelected) || (x.IsSelected && x.Tresor.Proto.IsPinned));

                                          // YourTresor() separates the user's own tresors from
                                          // those shared with them. The shared flags below are its
                                          // mirror image.
                                          RecentsVM.MyTresorsFilterSelected = treLis.All(x => (!x.Tresor.YourTresor()) || (x.IsSelected && x.Tresor.YourTresor()));
                                          RecentsVM.OnlyMyTresorsFilterSelected = treLis.All(x => (!x.Tresor.YourTresor() && !x.IsSelected) || (x.IsSelected && x.Tresor.YourTresor()));

                                          RecentsVM.TresorsSharedWithMeSelected = treLis.All(x => (x.Tresor.YourTresor()) || (x.IsSelected && !x.Tresor.YourTresor()));
                                          RecentsVM.OnlyTresorsSharedWithMeSelected = treLis.All(x => (x.Tresor.YourTresor() && !x.IsSelected) || (x.IsSelected && !x.Tresor.YourTresor()));


                                          // The same pattern applies to tresors whose sync is on.
                                          RecentsVM.SyncedTresorsSelected = treLis.All(x => !x.Tresor.Proto.SyncIsOn() || (x.IsSelected && x.Tresor.Proto.SyncIsOn()));
                                          RecentsVM.OnlySyncedTresorsSelected = treLis.All(x => (!x.Tresor.Proto.SyncIsOn() && !x.IsSelected) || (x.IsSelected && x.Tresor.Proto.SyncIsOn()));

                                          // A name is kept only when exactly one tresor is
                                          // selected. For 0 or 2 or more it is null.
                                          RecentsVM.FilteredTresorCount = treLis.Count(x => x.IsSelected);
                                          if (RecentsVM.FilteredTresorCount == 1)
                                              RecentsVM.FilteredTresorNameIfOnlyOne = treLis.First(x => x.IsSelected).Tresor.Proto.Name;
                                          else
                                              RecentsVM.FilteredTresorNameIfOnlyOne = null;
                                      }
                                      catch (Exception ex)
                                      {
                                          await App.Current.Logger.LogError($"Failed to count filter info.", ex);
                                      }
                                      finally
                                      {
                                          // The guard is released before askingMore is checked, so
                                          // the follow-up refresh can take it. The follow-up is
                                          // posted to the GUI at ApplicationIdle, and its errors
                                          // are logged.
                                          Interlocked.Exchange(ref updatingFilters, 0);
                                          treLis.Clear();

                                          if (askingMore)
                                          {
                                              askingMore = false;
                                              RunOnGui(async () =>
                                              {
                                                  try
                                                  {
                                                      await updateFilteringTresorList();
                                                  }
                                                  catch (Exception ex)
                                                  {
                                                      await App.Current.Logger.LogError($"Failed to update list of filters when refreshing recents.", ex);
                                                  }
                                              }, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                                          }
                                      }
                                  });
            }
            catch (Exception ex)
            {
                // Releases the guard on any failure outside the inner task, so later refreshes are
                // not blocked permanently.
                Interlocked.Exchange(ref updatingFilters, 0);
                await App.Current.Logger.LogError($"Failed to update filtering tresor list.", ex);
            }
        }

        /// <summary>
        /// Scheduled on the GUI at ApplicationIdle priority. It refreshes the tresor filters, then
        /// the activity filters, and after a 500 ms pause recomputes the time frames. Errors are
        /// logged and not rethrown.
        /// </summary>
        public void Update()
        {

            RunOnGui(async () =>
                     {
                         try
                         {
                             await updateFilteringTresorList();
                             updateActivityFilters();
                             await Task.Delay(500);
                             RecentsVM.UpdateTimeFrames();
                         }
                         catch (Exception ex)
                         {
                             await App.Current.Logger.LogError($"Failed to update GUI when refreshing recents.", ex);
                         }
                     },
                     System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// Fetches every current activity group and feeds each one through the live-event handler,
        /// so the initial and incremental paths build entries the same way. IsFirstLoading is
        /// cleared after 100 ms even when the fetch fails.
        /// </summary>
        private async Task refreshInner()
        {
            try
            {
                foreach (ProtoWrapper<ActivityGroup> insertedItemHost in await TheCore.GetRecentActivityStatesAsync())
                    TheCore_RecentActivityStateEvent(TheCore, insertedItemHost);
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogError($"GetRecentActivityStatesAsync error", ex);
            }
            finally
            {
                await Task.Delay(100);
                RecentsVM.IsFirstLoading = false;
            }
        }

        /// <summary>
        /// Returns the first activity of a group with exactly one object and at least one activity,
        /// and null otherwise. The caller only uses the result as a yes/no check.
        /// </summary>
        private ActivityGroup.Types.Activity resolveOneItemGroup(ProtoWrapper<ActivityGroup> group)
        {
            try
            {
                // Only a group with exactly one object and at least one activity resolves. Any
                // exception while reading the proto also yields null.
                if (group.Proto.DifferentObjectCount == 1 && group.Proto.Activity.Count >= 1)
                    return group.Proto.Activity[0];
            }
            catch (Exception) { return null; }
            return null;
        }

        public ISelectedContentOperator GetSelectedContent()
        {
            return null;
        }

        /// <summary>
        /// Returns the same RecentsVM instance that is created with the model, for the lifetime of
        /// the model.
        /// </summary>
        public object GetViewModel() => RecentsVM;

        /// <summary>
        /// Parameters of any other type are ignored without error, leaving the model uninitialized.
        /// The order matters: fields and the loader must exist before LoadAllItems assigns commands
        /// that use them. resetToGlobalSelectedRecents needs selectedSwitcher, which is set just
        /// above it.
        /// </summary>
        public void Initialize(IModelInputParameters pars)
        {
            if (!(pars is RecentsModelInputParameters))
                return;

            RecentsModelInputParameters parameters = pars as RecentsModelInputParameters;
            selectedSwitcher = parameters.Selectioner;
            CurrentUser = parameters.CurrentUser;
            FileOpener = parameters.FileOpener;

            recentsFileDataHelper = new RecentsFileDataLoader();

            // CurrentUser and its UserspaceState must be non-null here, because this dereference
            // has no null check.
            RecentsVM.IsLoading = CurrentUser.UserspaceState.LoadingRecents;

            selectedSwitcher.RegisterSelectable(this);
            resetToGlobalSelectedRecents();

            LoadAllItems();
            Update();

            // After 2 seconds on a thread-pool task, the core is asked to clear the unseen recents
            // count, unless the model has been disposed by then. Any exception from the delay or
            // the call is swallowed.
            Task.Run(async () =>
            {
                try
                {
                    await Task.Delay(2000);
                    if (!disposed)
                        await TheCore.ClearUnseenRecentsCountAsync();
                }
                catch { }
            });
        }

        /// <summary>
        /// Hands the switcher a new list-wide selection object bound to this model's view model. It
        /// is used at startup and whenever the selected group is removed.
        /// </summary>
        private void resetToGlobalSelectedRecents() => selectedSwitcher.ChangeSelected(new GlobalSelectedRecents {DataContext = RecentsVM});

        /// <summary>
        /// Set only by Dispose. The delayed unseen-count clear in Initialize reads it.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Repeated calls return at once. It unsubscribes the same four handler registrations that
        /// LoadAllItems made, including the Added event that shares the state handler. Work already
        /// queued through DoTaskAsync or RunOnGui is not cancelled here, and the activity handler
        /// tolerates the null CurrentUser.
        /// </summary>
        public void Dispose()
        {
            if (disposed)
                return;

            disposed = true;

            recentsFileDataHelper.Dispose();
            TheCore.RecentActivityRemovedEvent -= TheCore_RecentActivityRemovedEvent;
            TheCore.RecentActivityStateEvent -= TheCore_RecentActivityStateEvent;
            TheCore.RecentActivityAddedEvent -= TheCore_RecentActivityStateEvent;
            TheCore.UserspaceStateEvent -= TheCore_UserspaceStateEvent;

            CurrentUser = null;
        }
    }
}
