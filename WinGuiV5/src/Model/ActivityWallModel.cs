/*
 * Builds and drives the activity wall for one tresor. Initialize reads the tresor's state from the
 * current user, creates the view model, fills its member lists and wires its commands, then
 * subscribes to core activity-group events and starts watching the tresor's activity on a
 * background task. Added and updated groups, live or from the initial load, are queued under
 * lockChanges and signalled to an EventAggregator. Its OnChanged runs
 * HandleCollectedActivityGroups, which moves at most 75 groups per pass to the view model on the
 * GUI thread, stopping past 150 shown groups until the user scrolls to the end. Dispose
 * unsubscribes, unwatches the tresor and removes the aggregator from the scheduler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;

using Zenlavo.AsyncCore.ManagedWrapper;
using Garrimex.Asyncapi.Messages;

using ActivityWindowsControlLibrary;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.Timed;
using WinGuiV5.ViewModel;
using WinGuiV5.Windows;

namespace WinGuiV5.Model
{
    /// <summary>
    /// Final ZenlavoModel for Activity Wall
    /// </summary>
    internal class ActivityWallModel : ZenlavoModelBase, ZenlavoModel.ICreatableModel, IDisposable
    {
        FileOpener fileOpener;

        TresorId tresorId;
        
        /// <summary>
        /// Set only when sync is on for the tresor, and then handed to the view model; otherwise it
        /// stays null and null is passed on.
        /// </summary>
        string mountPathOrNull = null;

        string tresorName;

        string currentUserEmail;

        /// <summary>
        /// Taken from the input parameters; receives a relative path and a trash flag, and is
        /// called with a null check by OpenLocationCommand.
        /// </summary>
        Action<string, bool> navigateToRelPath = null;


        /// <summary>
        /// Members of the tresor, or an empty list when the current user has no member entry for
        /// this tresor.
        /// </summary>
        List<ProtoWrapper<TresorMemberState>> fullUserList;

        /// <summary>
        /// Each queued activity group calls Handle on it, and its OnChanged event runs
        /// HandleCollectedActivityGroups; it stays null when Initialize returns early.
        /// </summary>
        EventAggregator activityWallEventsAggregator;

        internal ActivityWallViewModel ActivityWallVM { get; set; }

        public ZenlavoModel.UserSpecificObjects CurrentUser { get; private set; }
       

        public object GetViewModel()
        { return ActivityWallVM; }

        /// <summary>
        /// Returns without creating a view model when the parameters are of another type or the
        /// tresor is not among the user's tresors, so GetViewModel then returns null.
        /// </summary>
        public void Initialize(IModelInputParameters parameters)
        {
            if (!(parameters is ActivityWallModelInputParameters))
            { return; }

            var activityWallParams = parameters as ActivityWallModelInputParameters;


            CurrentUser = activityWallParams.CurrentUser;
            fileOpener = activityWallParams.FileOpener;
            tresorId = activityWallParams.TresorId;

            if (!CurrentUser.Tresors.ContainsKey(tresorId))
                return;
            TresorState actTresorstate = CurrentUser.Tresors[tresorId];

            // The aggregator is registered with the global scheduler before OnChanged is hooked
            // and it is enabled; a failed registration is only logged.
            activityWallEventsAggregator = new EventAggregator($"ActivityWall {actTresorstate.Name} ActivityEventAggregator", 400);
            if (!App.Current.Global.Scheduler.TryAddTask(activityWallEventsAggregator))
                App.Current.Logger.LogError("Could not add activityWallEventsAggregator task");
            activityWallEventsAggregator.OnChanged += HandleCollectedActivityGroups;
            activityWallEventsAggregator.IsEnabled = true;

            mountPathOrNull = actTresorstate.SyncIsOn() ? actTresorstate.SyncPathNonUnc() : null;
            tresorName = actTresorstate.Name;
            navigateToRelPath = activityWallParams.NavToRelPath;
            fullUserList = CurrentUser.TresorMembers.ContainsKey(tresorId) ? CurrentUser.TresorMembers[tresorId] : new List<ProtoWrapper<TresorMemberState>>();

            //create view model
            ActivityWallVM = new ActivityWallViewModel(CurrentUser);
            
            currentUserEmail = CurrentUser.Email;
            ActivityWallVM.InitializeActivityWall(tresorName, mountPathOrNull, currentUserEmail, CurrentUser.UserspaceState.SubscriptionType);

            if (fullUserList!=null)
            {
                foreach(ProtoWrapper<TresorMemberState> curr in fullUserList)
                {
                    // An exception for one member, for example from adding its email to
                    // EmailNames, skips only that member and the loop goes on.
                    try
                    {
                        ActivityWallVM.EmailNames.Add(curr.Proto.User.Email, curr.Proto.User.GetName());
                        // The current user is added to EmailNames but never to the filter list;
                        // when currentUserEmail is null, nobody is added to the filter list.
                        if(currentUserEmail!=null && currentUserEmail != curr.Proto.User.Email)
                            ActivityWallVM.CustomAdd(new FilteringUser(curr.Proto.User.Email, curr.Proto.User.GetName()));
                    }
                    catch { }
                }
            }


            // ExportingHistory is set at the start and reset on every exit: when the save dialog
            // is cancelled, and in the finally block after the export succeeds or fails.
            ActivityWallVM.ExportCommand = new DelegateCommand((arg) =>
            {
                ActivityWallVM.ExportingHistory = true;

                var dialog = new Microsoft.Win32.SaveFileDialog()
                {
                    Title = WinGuiV5.Properties.Resources.ActivityWall_ExportDialogTitle,
                    FileName = tresorName + WinGuiV5.Properties.Resources.ActivityWall_ExportfileExtension,
                    DefaultExt = "csv",
                    OverwritePrompt = true,
                    Filter = "All Files (*.*)|*.*"
                };

                String targetPath = null;
                
                try
                {
                    // The downloads folder becomes the initial directory only when no last path is
                    // returned or it contains one of the listed substrings; otherwise the dialog
                    // keeps its default, and a lookup failure is logged while the dialog is still
                    // shown.
                    String wilderlastpath = WinGuiV5.ThirdParty.GetLastPathFromRegistry.GetLastPath("*");
                    if (wilderlastpath == null || wilderlastpath.ToLower().Contains("system32") || wilderlastpath.ToLower().Contains("v0.8"))
                        dialog.InitialDirectory = Utilities.CommonUtils.DownloadsPath;
                }
                catch (Exception e)
                {
                    App.Current.Logger.LogError("Failed to get last path!!!!", e);
                }

                // ShowDialog returns a nullable bool, so only an explicit true counts as a chosen
                // file.
                bool? fileNameResult = dialog.ShowDialog();
                if (fileNameResult == true)
                {
                    targetPath = dialog.FileName;
                }
                else
                {
                    ActivityWallVM.ExportingHistory = false;
                    return;
                }

                // A failed export is logged and reported in an error dialog, and the busy flag is
                // still cleared.
                DoTaskAsync(async () =>
                {


                    try
                    {
                        await TheCore.ExportTresorActivityAsync(tresorId, Garrimex.Asyncapi.Messages.ExportTresorActivity.Types.Format.Csv, targetPath);
                    }
                    catch (Exception e)
                    {
                        await App.Current.Logger.LogError("Failed to export history", e);
                        
                        await MessageBoxShows.ShowUnknownErrorDialogAsync(
                            WinGuiV5.Properties.Resources.ActivityWall_FailedToExport, WinGuiV5.Properties.Resources.MessageBox_OK, MessageBoxIconTypes.Error, isImportant: true
                            );
                    }
                    finally
                    {
                        ActivityWallVM.ExportingHistory = false;
                    }
                });
            });

            // This command and the next three share one guard: the argument must be a
            // DetailedFileActivityViewModel with a non-empty relative path, resolved, not an
            // activity-group action and a file activity; anything else is a no-op.
            ActivityWallVM.OpenInExplorerCommand = new DelegateCommand((arg) =>
            {
                var vm = arg as DetailedFileActivityViewModel;
                if (vm != null)//only for detailedactivity in the listbox
                {
                    //WHen selected is a file
                    if (string.IsNullOrEmpty(vm.FileRelPath) || vm.Unresolved || vm.ActivityActionType == ActivityGroup.Types.Action.Activitygroup || !ExtensionMethods.IsFileActivity(vm.ActivityActionType))
                        return;

                    // The full path is the tresor path combined with the activity's relative path.
                    CommonUtils.OpenExplorerAndSelectFile(Utilities.MyPath.Combine(true, vm.TresorFullPath, vm.FileRelPath));
                }
            });

            ActivityWallVM.DownloadFileCommand = new AsyncDelegateCommand(async (arg) =>
            {
                var vm = arg as DetailedFileActivityViewModel;
                if (vm != null)//only for detailedactivity in the listbox
                {
                    //WHen selected is a file
                    if (string.IsNullOrEmpty(vm.FileRelPath) || vm.Unresolved || vm.ActivityActionType == ActivityGroup.Types.Action.Activitygroup || !ExtensionMethods.IsFileActivity(vm.ActivityActionType))
                        return;

                    await this.fileOpener.DownloadFile(vm.FileRelPath, this.tresorId);
                }

            });

            ActivityWallVM.OpenWithDriveCommand = new AsyncDelegateCommand(async (arg) =>
            {
                var vm = arg as DetailedFileActivityViewModel;
                if (vm != null)//only for detailedactivity in the listbox
                {
                    //WHen selected is a file
                    if (string.IsNullOrEmpty(vm.FileRelPath) || vm.Unresolved || vm.ActivityActionType == ActivityGroup.Types.Action.Activitygroup || !ExtensionMethods.IsFileActivity(vm.ActivityActionType))
                        return;

                    // The activity's IsTrashed flag is passed to the file opener along with the
                    // path and tresor.
                    await this.fileOpener.OpenFile(vm.FileRelPath, this.tresorId, vm.IsTrashed);
                }

            });

            ActivityWallVM.OpenLocationCommand = new DelegateCommand((arg) =>
            {
                var vm = arg as DetailedFileActivityViewModel;
                if (vm != null)//only for detailedactivity in the listbox
                {
                    //WHen selected is a file
                    if (string.IsNullOrEmpty(vm.FileRelPath) || vm.Unresolved || vm.ActivityActionType == ActivityGroup.Types.Action.Activitygroup || !ExtensionMethods.IsFileActivity(vm.ActivityActionType))
                        return;

                    // The trash flag comes from the first event of the activity's group; the
                    // dialog is then closed with OK.
                    this.navigateToRelPath?.Invoke(vm.FileRelPath, vm.GroupData.GetFirstEvent().IsObjectInTrash);
                    ActivityWallVM.CloseDialog(ModalDialogResult.OK);
                }
            });

            // Marks the group as no longer resolving and visible, copies its resolved activities
            // into an array at once, then refreshes the group with that array at idle priority on
            // the GUI thread.
            ActivityWallVM.ResolveCommand = new DelegateCommand((arg =>
            {
                if (!(arg is ActivityGroupViewModel))
                    return;
                var groupVM = arg as ActivityGroupViewModel;
                groupVM.ResolvingDetails = false;
                groupVM.IsNotHidden = true;
                var resolvedActivities = groupVM.GroupData.Activity.Where(act => act.IsResolved()).ToArray();
                var amountofunresolved = groupVM.UnresolvedCount;
                RunOnGui(() =>
                {
                    groupVM.RefreshResolvedActivities(resolvedActivities);
                }, DispatcherPriority.ApplicationIdle);

            }
            ));

            ActivityWallVM.GetLinkCommand = new DelegateCommand((arg) =>
            {
                if (!(arg is DetailedFileActivityViewModel))
                {
                    return;
                }

                // The metric is logged for every DetailedFileActivityViewModel argument.
                Utilities.UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v2_SSEL_FromActivityWall);

                DoTaskAsync(() =>
                {
                });
            });

            // Added and updated groups share one handler, so both are queued the same way.
            TheCore.ActivityGroupAddedEvent += TheCore_ActivityGroupStateEvent;
            TheCore.ActivityGroupStateEvent += TheCore_ActivityGroupStateEvent;
            TheCore.ActivityGroupRemovedEvent += TheCore_ActivityGroupRemovedEvent;

            // LoadingHistory is set before the tresor is watched, and the initial groups are
            // loaded only after the watch call completes; any failure on this path is logged.
            new Task(async () =>
            {
                try
                {
                    ActivityWallVM.LoadingHistory = true;
                    await TheCore.WatchTresorActivityAsync(tresorId);
                    await this.LoadActivityGroups();
                }
                catch (Exception e)
                {
                    await App.Current.Logger.LogError("Failed to start AW...", e);
                }
            }).Start();
            // After this, reaching the end of the list lets the next pass run past the 150-group
            // cap.
            ActivityWallVM.ScrolledToEnd += ActivityWallVM_ScrolledToEnd;
        }

        /// <summary>
        /// Sets canIgnoreScroll and runs a pass directly, so queued groups are shown even when more
        /// than 150 are already on the wall.
        /// </summary>
        void ActivityWallVM_ScrolledToEnd()
        {
            canIgnoreScroll = true;
            HandleCollectedActivityGroups();
        }

        /// <summary>
        /// Fetches the current group states and feeds each through the same handler as live events;
        /// any failure is ignored and nothing is loaded.
        /// </summary>
        async Task LoadActivityGroups()
        {
            try
            {
                var actGroups = await TheCore.GetActivityGroupStatesAsync(tresorId);
                foreach (var item in actGroups)
                {
                    TheCore_ActivityGroupStateEvent(TheCore, item);
                }
            }
            catch
            {
            }
        }


        /// <summary>
        /// Removals skip the queue and go straight to the view model on the GUI thread at idle
        /// priority, by the group's id.
        /// </summary>
        private void TheCore_ActivityGroupRemovedEvent(CoreBase core, ProtoWrapper<Empty> arg)
        {
            RunOnGui(() =>
            {
                ActivityWallVM.DeleteOneItem(arg.Id);
            }, DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// Can run off the GUI thread; the queue is changed under lockChanges, and Handle is called
        /// after the lock is released. A group whose action is Unknown also clears LoadingHistory.
        /// </summary>
        void TheCore_ActivityGroupStateEvent(CoreBase core, ProtoWrapper<ActivityGroup> arg)
        {
            lock (lockChanges)
            {
                changeQueue.Add(arg);

                if (arg.Proto.Action == ActivityGroup.Types.Action.Unknown)
                    ActivityWallVM.LoadingHistory = false;
            }
            activityWallEventsAggregator.Handle();
        }

        /// <summary>
        /// Example: with 100 groups shown and 200 queued, 100 is not above 150, so the first 75 are
        /// taken and 125 remain. Once more than 150 are shown, passes return early and the queue
        /// waits until ScrolledToEnd sets canIgnoreScroll, which is cleared again so each scroll
        /// allows one batch.
        /// </summary>
        void HandleCollectedActivityGroups()
        {
            if (ActivityWallVM.ActivityGroups.Count>150 && !canIgnoreScroll)
                return;
            
            if (changeQueue.Count < 1)
                return;
            ActivityWallVM.LoadingHistory = true;
            canIgnoreScroll = false;

            List<ProtoWrapper<ActivityGroup>> theList;
            // The queue is replaced by a new list of the rest rather than changed in place, so the
            // taken batch is a separate list for the GUI call.
            lock (lockChanges)
            {
                if (changeQueue.Count > takeLimit)
                {
                    theList = changeQueue.Take(takeLimit).ToList();
                    changeQueue = changeQueue.Skip(takeLimit).ToList();
                }
                else
                {
                    theList = changeQueue.ToList();
                    changeQueue = new List<ProtoWrapper<ActivityGroup>>();
                }
            }
            bool ignored;
            RunOnGui(() =>
            {
                ActivityWallVM.ExtendActivityListWithMoreHistory(theList, out ignored);
                
                // LoadingHistory is cleared when the view model reports the batch as ignored or
                // the wall holds more than 75 groups.
                if(ignored || ActivityWallVM.ActivityGroups.Count > takeLimit )
                    ActivityWallVM.LoadingHistory = false;
            }, DispatcherPriority.ApplicationIdle);
        }

        //lock object for concurrency
        readonly object lockChanges = new object();
        /// <summary>
        /// Filled by the core event handlers and drained in batches of takeLimit; always replaced
        /// under lockChanges.
        /// </summary>
        List<ProtoWrapper<ActivityGroup>> changeQueue = new List<ProtoWrapper<ActivityGroup>>();
        const int takeLimit = 75;


        /// <summary>
        /// Set by ScrolledToEnd and cleared by a pass that finds work in the queue.
        /// </summary>
        bool canIgnoreScroll = false;

        /// <summary>
        /// Clears the view model and unsubscribes with errors ignored, then unwatches the tresor on
        /// the thread pool without waiting. When Initialize returned early, the aggregator is null
        /// and the method stops before the scheduler step.
        /// </summary>
        public void Dispose()
        {
            try
            {
                ActivityWallVM.ClearEverything();
                TheCore.ActivityGroupRemovedEvent -= TheCore_ActivityGroupRemovedEvent;
                TheCore.ActivityGroupStateEvent -= TheCore_ActivityGroupStateEvent;
                TheCore.ActivityGroupAddedEvent -= TheCore_ActivityGroupStateEvent;
            }
            catch
            {
                //it doesnt matter
            }

            System.Threading.Tasks.Task.Run(async () =>
            {            
                try
                {
                    await TheCore.UnwatchTresorActivityAsync(tresorId);
                }
                catch
                {
                    //it doesnt matter
                }
            });


            if (activityWallEventsAggregator == null)
                return;
            // The aggregator is disabled and unhooked before it is removed from the scheduler; a
            // failed removal is only logged.
            activityWallEventsAggregator.IsEnabled = false;
            activityWallEventsAggregator.OnChanged -= HandleCollectedActivityGroups;
            if (!App.Current.Global.Scheduler.TryRemoveTask(activityWallEventsAggregator))
                App.Current.Logger.LogError("Could not remove activityWallEventsAggregator task");
        }
    }
}
