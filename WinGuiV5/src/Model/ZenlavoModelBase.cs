/*
 * Gives GUI models a shared base with helpers that marshal work onto the WPF dispatcher, wait for
 * a core transfer group to finish, and run the empty-all-trashes and sign-out flows.
 * WaitTransferResultAsync subscribes to the static core's transfer events, queries the current
 * state, and completes once a finished, removable group state arrives; GetError and GetErrors
 * reduce its result to errors. EmptyAllTrashesAsync confirms with the user, empties each selected
 * tresor's trash in turn through that wait, and reports failures in dialogs. Interlocked int flags
 * keep a second empty-trash call from starting a parallel run, and a static flag does the same for
 * logout.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;
using WinGuiV5.ViewModel.GlobalSyncStatusViewModels;
using WinGuiV5.Windows;
using SemaphoreSlim = System.Threading.SemaphoreSlim;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using WinGuiV5.Services.Share;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.ZenlavoModel;

// ReSharper disable once CheckNamespace
namespace WinGuiV5.Model
{
    /// <summary>
    /// Derived models share the static core and sync-status model, while each instance caches its
    /// own resolved services and empty-trash state.
    /// </summary>
    public abstract class ZenlavoModelBase
    {
        /// <summary>
        /// Set to 1 while an empty-all-trashes run is in progress and reset in its finally block;
        /// it is an int so Interlocked can test and set it atomically.
        /// </summary>
        private int emptyingTrash;
        /// <summary>
        /// Set to 1 once the progress dialog of an empty-trash run has been opened, so a re-entrant
        /// call knows whether it can reopen that dialog.
        /// </summary>
        private int showingProgress;
        /// <summary>
        /// Static, so a logout started from any model blocks further logouts until its dialog
        /// closes.
        /// </summary>
        private static bool isLoggingOut;
        /// <summary>
        /// Progress dialog of the running empty-trash run; null when no progress dialog is open.
        /// </summary>
        private EmptyTrashesViewModel tvm;
        /// <summary>
        /// Each service is resolved from the SimpleIoc container on first access and then cached in
        /// its backing field for this instance.
        /// </summary>
        protected INavigationService NavigationService => _navigationService ?? (_navigationService = SimpleIoc.Default.GetInstance<INavigationService>());
        protected IDialogService DialogService => _dialogService ?? (_dialogService = SimpleIoc.Default.GetInstance<IDialogService>());
        protected IUserSpecificObjectsService UserService => _userService ?? (_userService = SimpleIoc.Default.GetInstance<IUserSpecificObjectsService>());
        protected ILiveLinkService LiveLinkService => _liveLinkService ?? (_liveLinkService = SimpleIoc.Default.GetInstance<ILiveLinkService>());
        private INavigationService _navigationService;
        private IDialogService _dialogService;
        private IUserSpecificObjectsService _userService;
        private ILiveLinkService _liveLinkService;
        /// <summary>
        /// Static, so every model instance works against the same core object and its events.
        /// </summary>
        protected static Core TheCore { get; set; }
        public static ISyncStatusUpdater GlobalSyncStatusModel { get; set; }
        /// <summary>
        /// Set by LogoutInnerAsync and invoked later by LogoutActionAsync when the user confirms
        /// sign-out in the dialog.
        /// </summary>
        private Func<bool, Logout.Types.Mode, Task>? logout;


        // Run the given DispatcherOperation on the GUI's thread
        public void RunOnGui(Action guiTask, DispatcherPriority prio = DispatcherPriority.ApplicationIdle)
        {
            // Queues the action without waiting for it; if there is no dispatcher, nothing is
            // queued.
            App.Current.Dispatcher?.BeginInvoke(guiTask, prio);
        }

        /// <summary>
        /// Runs the action synchronously on the dispatcher thread and blocks the caller until it
        /// finishes.
        /// </summary>
        public void RunOnGuiBlock(Action guiTask)
        {
            try
            {
                App.Current.Dispatcher?.Invoke(guiTask);
            }
            catch (Exception ex)
            {
                // Exceptions from the action are logged and not rethrown, so callers cannot tell
                // that it failed.
                App.Current?.Logger?.LogErrorAsync("A blocking dispatcher operation failed!", ex);
            }
        }

        public async Task RunOnGuiAsync(Action guiTask, DispatcherPriority prio = DispatcherPriority.ApplicationIdle)
        {
            try
            {
                // InvokeAsync yields an awaitable operation that completes when the action has run
                // at the given priority; a null dispatcher gives null and the method returns at
                // once.
                var task = App.Current.Dispatcher?.InvokeAsync(guiTask, prio);
                if (task != null) {
                    await task;
                }
            }
            catch (Exception ex)
            {
                App.Current?.Logger?.LogErrorAsync("An awaitable dispatcher operation failed!", ex);
            }
        }

        /// <summary>
        /// Wait for running task to be awake on main thread (used for async methods those run Task.Run())
        /// </summary>
        public async Task RunTaskOnGuiAsync(Func<Task> guiTask, DispatcherPriority prio = DispatcherPriority.ApplicationIdle)
        {
            try
            {
                // With a Func<Task> the dispatcher operation's result is the Task the function
                // returns, so it takes two awaits: the first waits until the function has started
                // and returned its Task, the second until that Task completes.
                var task = App.Current.Dispatcher
                    ?.InvokeAsync(guiTask, prio);
                if (task != null)
                {
                    var mid = await task;
                    await mid;
                }
            }
            catch (Exception ex)
            {
                App.Current?.Logger?.LogErrorAsync("An awaitable dispatcher task operation failed!", ex);
            }
        }

        /// <summary>
        /// Returns the group's last finished state together with every finished transfer of the
        /// group that reported an error; the task completes only after a finished group state with
        /// CanRemove set has been seen.
        /// </summary>
        public async Task<Tuple<TransferGroupState, List<TransferState>>> WaitTransferResultAsync(
            TresorId tresorId, Id groupId,
            Action<ProtoWrapper<TransferState>> progressAct = null,
            Action<ProtoWrapper<TransferGroupState>> groupProgressAct = null)
        {
            TransferGroupState groupState = new TransferGroupState();
            // Keyed by Id2, so a later finished state for the same transfer replaces the earlier
            // one instead of adding a duplicate.
            var transferStates = new Dictionary<Id2, TransferState>();

            // Starts at 0 with a maximum of 1: one release, when the group finishes, lets the
            // single waiter continue.
            var theSem = new SemaphoreSlim(0, 1);
            var isRemoved = false;

            // Returns true only for a finished, removable state of this group; a finished state is
            // recorded in groupState even if it cannot be removed yet, and removal is attempted at
            // most once.
            var handleGroupStateIfFinished = new Func<ProtoWrapper<TransferGroupState>, Task<bool>>(async state =>
            {
                if (!state.Id.Equals(groupId))
                    return false;
                if (state.Proto.State != TransferGroupState.Types.State.Finished)
                    return false;
                groupState = state.Proto;

                if (!state.Proto.CanRemove)
                    return false;
                if (isRemoved)
                    return true;
                // Set before the await so that a second finished event arriving while the removal
                // is running returns true without removing again.
                isRemoved = true;

                try
                {
                    // A failed removal is ignored; the group still counts as finished and the wait
                    // ends.
                    await TheCore.RemoveTransferGroupAsync(groupId);
                }
                catch
                {
                }

                return true;
            });
            // Reports progress for every state of this group, but keeps only transfers that
            // reached progress 1.0 with an error code other than None; finished successful
            // transfers are not kept.
            var handleTransferStatesIfFinished = new Action<List<ProtoWrapper<TransferState>>>(states =>
            {
                foreach (var transferState in states)
                {
                    if (!transferState.Id.Equals(groupId))
                        continue;
                    progressAct?.Invoke(transferState);

                    if (transferState.Proto.Progress < 1.0)
                        continue;
                    if ((transferState.Proto?.Error?.Code ?? Error.Types.ErrorCode.None) != Error.Types.ErrorCode.None)
                        transferStates[transferState.Id2] = transferState.Proto;
                }
            });

            // Passes each group update to the caller's progress callback, then releases the
            // semaphore when the group is finished and removable.
            var transferGroupEventHandler = new CoreEventDelegate<TransferGroupState>(async (coreBase, protoTransferGroupState) =>
            {
                groupProgressAct?.Invoke(protoTransferGroupState);

                if (!await handleGroupStateIfFinished(protoTransferGroupState))
                    return;
                // Skips the release when it has already happened; the catch covers two events
                // racing past this check at once.
                if (theSem.CurrentCount >= 1)
                    return;
                try
                {
                    theSem.Release();
                }
                catch (SemaphoreFullException)
                {
                }
            });
            // Transfer added and transfer state events share this handler and are reduced to this
            // group's states.
            var transferStateEventHandler = new CoreEventDelegate<TransferState>((core, state) =>
            {
                if (!state.Id.Equals(groupId))
                    return;

                handleTransferStatesIfFinished(new List<ProtoWrapper<TransferState>> { state });
            });
            // Handlers are attached before the current states are queried, so a state change
            // between the query and the subscription is still seen.
            TheCore.TransferAddedEvent += transferStateEventHandler;
            TheCore.TransferStateEvent += transferStateEventHandler;
            TheCore.TransferGroupStateEvent += transferGroupEventHandler;
            // Retrieving states which won't repeat
            await TheCore.GetTransferStatesAsync(tresorId, groupId);

            // The semaphore keeps a release, so a finish seen while the queries below run still
            // lets this wait complete.
            var awaiter = theSem.WaitAsync();
            // Retrieving existing states once
            try
            {
                // Transfers that already finished before the subscription are handled the same way
                // as live events.
                var transferStateList = await TheCore.GetTransferStatesAsync(tresorId, groupId);
                handleTransferStatesIfFinished(transferStateList);
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync("Error while getting transfer states", ex);
            }

            try
            {
                // The current group state is fed through the event handler, so a group that is
                // already finished releases the wait without any further event.
                var groupStateInfo = await TheCore.GetTransferGroupStateAsync(groupId, tresorId);
                transferGroupEventHandler(TheCore, groupStateInfo);
            }
            catch (InvalidOperationException)
            {
                // ignored since it is nonexistent transfer group id
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync("Error while getting transfer group state", ex);
            }

            // Handlers stay attached until the group is finished, and are detached only after
            // that.
            await awaiter;

            TheCore.TransferGroupStateEvent -= transferGroupEventHandler;
            TheCore.TransferStateEvent -= transferStateEventHandler;
            TheCore.TransferAddedEvent -= transferStateEventHandler;

            return new Tuple<TransferGroupState, List<TransferState>>(groupState, transferStates.Values.ToList());
        }

        public async Task<Error> WaitTransferResultSlimAsync(TresorId tresorId, Id groupId,
            Action<ProtoWrapper<TransferState>> progressAct = null,
            Action<ProtoWrapper<TransferGroupState>> groupProgressAct = null)
        {
            var errorTuple = await WaitTransferResultAsync(tresorId, groupId, progressAct, groupProgressAct);
            // Keeps only the single most relevant error, chosen by GetError.
            return GetError(errorTuple);
        }

        /// <summary>
        /// Prefers the error of the first failed transfer and falls back to the group's error, then
        /// to NoError; for example, one failed transfer with an error makes that error the result
        /// even when the group itself reports none.
        /// </summary>
        public Error GetError(Tuple<TransferGroupState, List<TransferState>> errorTuple)
        {
            if (errorTuple.Item2?.Any() == true && errorTuple.Item2[0].Error != null)
                return errorTuple.Item2[0].Error;
            return errorTuple.Item1?.Error ?? ErrorExtensions.NoError;
        }
        /// <summary>
        /// Returns every error of a failed transfer if any transfer has one; otherwise a one-item
        /// list with the group's error or NoError, so the list is never empty.
        /// </summary>
        public List<Error> GetErrors(Tuple<TransferGroupState, List<TransferState>> errorTuple)
        {
                        
            if (errorTuple.Item2?.Any(x => x.Error.IsError()) == true)
                return errorTuple.Item2.Where(x => x.Error.IsError())
                    .Select(x => x.Error).ToList();

            return new List<Error> { errorTuple.Item1?.Error ?? ErrorExtensions.NoError };
        }

        /// <summary>
        /// Asks the user which loaded tresors with non-empty trash to empty, empties them one after
        /// another, and shows a progress dialog, a sync-status item and error dialogs along the
        /// way.
        /// </summary>
        internal async Task EmptyAllTrashesAsync(UserSpecificObjects currentUser, MetricsSource source = MetricsSource.Unknown)
        {
            // When policy forbids permanent deletion, only a metric and an error dialog are shown
            // and nothing is deleted.
            if (currentUser.CanDeletePermanently == Error.Types.ErrorCode.PermanentDeletionPolicyRestriction)
            {
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.PermanentDeletionPolicy_AlertShown, new Dictionary<string, string> { { "source", source.SourceToString() }, { "tresor", true.ToMetricsBool() } }, false);
                await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.PermanentDeletionPolicy_DialogTitle, Resources.MessageBox_OK, MessageBoxIconTypes.Error, Error.Types.ErrorCode.None, false, Resources.PermanentDeletionPolicy_DialogMessage);
                return;
            }
            // Atomically moves the flag from 0 to 1; a result of 1 means another run is already
            // going.
            if (Interlocked.CompareExchange(ref emptyingTrash, 1, 0) == 1)
            {
                // If no progress dialog has been opened yet, the test sets the flag to 1, so it is
                // set back to 0 and the call just returns.
                if (Interlocked.CompareExchange(ref showingProgress, 1, 0) == 0)
                {
                    Interlocked.Exchange(ref showingProgress, 0);
                    return; // Already emptying, reinit message processed too
                }

                // Once a progress dialog exists, a repeated call reopens it with its stored
                // parameter instead of starting a second run.
                if (this.tvm != null)
                {
                    await OpenEmptyTrashesAsync(tvm);
                }
                
                return;
            }

            try
            {
                // Only tresors that are loaded and have a non-zero trash size are offered.
                var loadedTresors = currentUser.Tresors.ToList().Where(x => x.Value.State == TresorState.Types.State.Loaded && x.Value.TrashSize != 0).ToList();
                if (loadedTresors.Count == 0)
                {
                    ToastManager.Instance.ShowToastNotification(Resources.EmptyAllTrashes_NothingToDelete,
                        MessageBoxIconTypes.Success);
                    return;
                }

                // Shared means more than one ready member; for example, trash sizes 10, 20 and 30
                // with only the 20 shared give fullSize 60, sharedTresorSize 20 and two lonely
                // tresors.
                var onlyReader = loadedTresors.All(x => x.Value.Permission == TresorMemberState.Types.Permission.Reader);
                var sharedTresorCount = loadedTresors.Count(x => x.Value.ReadyMemberCount > 1);
                var lonelyTresors = loadedTresors.Count - sharedTresorCount;

                ulong fullSize = 0;
                ulong sharedTresorSize = 0;
                var toEmptyTresorViewModels = new ToEmptyTresorViewModel[loadedTresors.Count];
                var i = 0;
                foreach (var tresor in loadedTresors)
                {
                    fullSize += tresor.Value.TrashSize;
                    if (tresor.Value.ReadyMemberCount > 1)
                        sharedTresorSize += tresor.Value.TrashSize;
                    toEmptyTresorViewModels[i++] = new ToEmptyTresorViewModel(tresor.Key, tresor.Value.Name, tresor.Value.Permission == TresorMemberState.Types.Permission.Reader, tresor.Value.TrashSize, tresor.Value.ReadyMemberCount > 1, tresor.Value.CanEmptyTrash);
                }

                var confirmVm = SimpleIoc.Default.GetNewInstance<EmptyTrashesViewModel>();
                var openDialogParameters = new EmptyTrashesViewModelNavigationParameterLonelyTresors
                {
                    DesiredState = EmptyTrashesWindowStates.Confirm,
                    LonelyTresors = lonelyTresors,
                    FullSize = fullSize,
                    SharedTresorSize = sharedTresorSize,
                    Tresors = toEmptyTresorViewModels,
                    OnlyReader = onlyReader
                };

                // ConfigureAwait(true) keeps the rest of the method on the calling context, which
                // the dialogs and view models opened below are used from.
                var dialogResult = await OpenEmptyTrashesAsync(confirmVm, openDialogParameters).ConfigureAwait(true);

                // Nothing is deleted unless the dialog returned true, or when every offered tresor
                // has only the Reader permission.
                if (dialogResult != true || onlyReader)
                    return;

                var donotdeleteTresors = 0;
                var sharedTresors = 0; //with someone else
                var notSharedTresors = 0;
                var readerTresors = 0;

                await Task.Delay(300);

                var toDeleteTresors = new List<KeyValuePair<TresorId, TresorState>>();

                // The counters feed only the metric: selected tresors count as shared or not
                // shared, unselected non-reader ones as kept, and readers are counted whether
                // selected or not.
                foreach (var tresor in confirmVm.ToEmptyTresors)
                {
                    if (tresor.IsSelected)
                    {
                        if (tresor.IsShared)
                            sharedTresors++;
                        else
                            notSharedTresors++;
                        try
                        {
                            // Maps the selected row back to its tresor by id value; if no tresor
                            // matches, First throws, an error toast is shown, and the whole run
                            // stops before anything is deleted.
                            toDeleteTresors.Add(loadedTresors.First(x => x.Key.Value == tresor.Id.Value));
                        }
                        catch
                        {
                            ToastManager.Instance.ShowToastNotification(Resources.Registration_Failed_UnknownError, MessageBoxIconTypes.Error);
                            return;
                        }
                    }

                    if (!tresor.IsSelected && !tresor.IsReader)
                        donotdeleteTresors++;

                    if (tresor.IsReader)
                        readerTresors++;
                }
                // Fixed here so that the progress total stays the same throughout the loop below.
                var removingCount = toDeleteTresors.Count; // if not sure about the parallel execution
                tvm = SimpleIoc.Default.GetNewInstance<EmptyTrashesViewModel>();
                var openProgressDialogParameters = new EmptyTrashesViewModelNavigationParameterTresorCount
                {
                    DesiredState = EmptyTrashesWindowStates.Progress,
                    TresorCount = removingCount,
                };
                // The progress dialog is not awaited, so the deletions below run while it is open.
                TaskUtilities.FireAndForgetQuietAsync(OpenEmptyTrashesAsync(tvm, openProgressDialogParameters));
                Interlocked.Exchange(ref showingProgress, 1);

                var errorTresors = new List<FailedTresorViewModel>();
                var delCnt = 0;
                var deleteAll = new EmptyAllTrashesItemModel(GlobalSyncStatusModel, toDeleteTresors.Count);
                // The predicate tells the sync-status model which core transfer groups this custom
                // item stands for, namely those of the TrashDelete type.
                GlobalSyncStatusModel.AddCustomUserGlobalSyncStatusItem(deleteAll, item => item != null && item.Proto.Type == TransferGroupState.Types.Type.TrashDelete);
                // Trashes are emptied one at a time, each waiting for its transfer group to finish
                // before the next starts.
                for (var index = 0; index < toDeleteTresors.Count; index++)
                {
                    // The user can stop the run from the progress dialog or from the sync-status
                    // item; tresors not yet reached are left untouched.
                    if (tvm.IsInterrupted || deleteAll.IsInterrupted)
                    {
                        ToastManager.Instance.ShowToastNotification(Resources.Trash_PermanentlyDeleteInterrupted, MessageBoxIconTypes.Success);
                        break;
                    }
                    var tres = toDeleteTresors[index];
                    try
                    {
                        // The transfer group id comes from the result of EmptyTrashAsync, and the
                        // wait then turns that group's outcome into a single error.
                        var group = await TheCore.EmptyTrashAsync(tres.Key);
                        var error = await WaitTransferResultSlimAsync(tres.Key, (Id)group.Result);
                        if (error.IsError())
                        {
                            errorTresors.Add(new FailedTresorViewModel(tres.Value.Name, error.Code, tres.Value.TrashSize));
                        }
                    }
                    catch (CoreException ex)
                    {
                        errorTresors.Add(new FailedTresorViewModel(tres.Value.Name, ex.Error.Code, tres.Value.TrashSize));
                    }
                    
                    // Progress advances for failed tresors too; with three tresors the calls are
                    // (1, 3), (2, 3) and (3, 3).
                    tvm.UpdateProgress(++delCnt, removingCount);
                    deleteAll.Vm.DoneCount++;
                }
                // The status item is removed, and after a one-second pause the progress dialog is
                // closed and both tvm and showingProgress are cleared, so later calls no longer
                // try to reopen it.
                GlobalSyncStatusModel.RemoveGlobalSyncStatusItem(deleteAll.GetId(), false);
                await Task.Delay(1000);
                tvm.CloseIfNeeded();
                tvm = null;
                Interlocked.Exchange(ref showingProgress, 0);
                await Task.Delay(300);

                var genericErrorCount = 0;

                // Permission failures and all other failures are shown in two separate dialogs,
                // one after the other; the success toast appears only when no tresor failed.
                if (errorTresors.Count > 0)
                {
                    (App.Current.MainWindow as WindowHost)?.FlashTheWindow(false);
                    if (errorTresors.Any(x => x.ErrorCode == Error.Types.ErrorCode.NotEnoughPermission))
                    {
                        var r = errorTresors.Where(x => x.ErrorCode == Error.Types.ErrorCode.NotEnoughPermission).ToArray();
                        var reader = SimpleIoc.Default.GetNewInstance<EmptyTrashesViewModel>();
                        var params2 = new EmptyTrashesViewModelNavigationParameterFailedTresor
                        {
                            DesiredState = EmptyTrashesWindowStates.ReaderError,
                            IsReader = true,
                            FailedTresors = r
                        };
                        await OpenEmptyTrashesAsync(reader, params2);
                        await Task.Delay(300);
                    }
                        

                    var generic = errorTresors.Where(x => x.ErrorCode != Error.Types.ErrorCode.NotEnoughPermission).ToArray();
                    if (generic.Length != 0)
                    {
                        // Only the non-permission failures are counted as errors in the metric.
                        genericErrorCount = generic.Length;
                        var error = SimpleIoc.Default.GetNewInstance<EmptyTrashesViewModel>();
                        var params1 = new EmptyTrashesViewModelNavigationParameterFailedTresor
                        {
                            DesiredState = EmptyTrashesWindowStates.GenericError,
                            IsReader = false,
                            FailedTresors = generic
                        };
                        await OpenEmptyTrashesAsync(error, params1);
                    }
                }
                else
                {
                    ToastManager.Instance.ShowToastNotification(Resources.EmptyAllTrashes_SuccessToast,
                        MessageBoxIconTypes.Success);
                }

                // The logged tresor count is the number selected, even when an interruption
                // stopped the loop early.
                LogTrashMetric(toDeleteTresors.Count, genericErrorCount, readerTresors, sharedTresors, notSharedTresors, donotdeleteTresors);
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync("Oh, failed to empty all trashes. The question is: why?", ex);
            }
            finally
            {
                // Always clears the flag, including on early returns and exceptions, so a later
                // call can start a new run.
                Interlocked.Exchange(ref emptyingTrash, 0);
            }
        }

        /// <summary>
        /// A failure while logging the metric is swallowed so that it cannot affect the trash flow.
        /// </summary>
        private void LogTrashMetric(int tresorCount, int errorCount, int readerTresors, int sharedTresors, int notSharedTresors, int donotdeleteTresors)
        {
            try
            {
                var dict = new Dictionary<string, string>
                {
                    { "tresors_count", tresorCount.ToString() },
                    { "tresors_finished_with_error", errorCount.ToString() },
                    { "reader_in_tresors", readerTresors.ToString() },
                    { "shared_tresors", sharedTresors.ToString() },
                    { "not_shared_tresors", notSharedTresors.ToString() },
                    { "tresors_donotdelete", donotdeleteTresors.ToString() }
                };
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.EmptyAllTrash, dict, false);
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Marks the view model as opened, then shows it; a null parameter reuses the view model's
        /// stored Parameter, which is how the progress dialog is reopened.
        /// </summary>
        private async Task<bool?> OpenEmptyTrashesAsync(EmptyTrashesViewModel vm, EmptyTrashesViewModelNavigationParameterBase? parameter = null)
        {
            vm.SetIsOpened();
            return await DialogService.ShowDialogAsync(vm, new DialogParameters(), parameter ?? vm.Parameter);
        }

        /// <summary>
        /// Shows the sign-out dialog with the account email and the sync folders that still exist
        /// on disk; the dialog calls LogoutActionAsync when the user confirms.
        /// </summary>
        protected async Task LogoutInnerAsync(MetricsSource metricsSource, Func<bool, Logout.Types.Mode, Task> logoutFunc)
        {
            // The check and set of the static flag are not atomic, so this guard only prevents a
            // second logout that starts while a sign-out dialog is open.
            if (isLoggingOut)
                return;

            logout = logoutFunc;
            isLoggingOut = true;
            try
            {
                // Only tresors with sync switched on and a sync folder that exists are listed; the
                // query is materialized by ToList below.
                var syncedTresorPathList = UserService.UserSpecificObjects.Tresors.Where(x => x.Value != null && x.Value.SyncIsOn()).Select(x => x.Value.SyncPathNonUnc()).Where(Directory.Exists);

                var vm = SimpleIoc.Default.GetNewInstance<SignOutViewModel>();
                var navigationParameter = new SignOutViewModelNavigationParameter()
                {
                    Email = UserService.UserSpecificObjects.Email,
                    SyncedTresorPathList = syncedTresorPathList.ToList(),
                    MetricsSource = metricsSource,
                    LogoutAction = LogoutActionAsync,
                };
                await DialogService.ShowDialogAsync(vm, new DialogParameters(), navigationParameter);
            }
            finally
            {
                // Reset when the dialog closes, whether the user signed out or cancelled.
                isLoggingOut = false;
            }
        }


        /// <summary>
        /// Logs the sign-out metric, records which email the login screen should remember, runs the
        /// stored logout function, then closes the dialog and shows the toast.
        /// </summary>
        private async Task LogoutActionAsync(Logout.Types.Mode mode, string modeStr, string toast, MetricsSource metricsSource = MetricsSource.Settings)
        {
            var extendedMetricsSignOutParams = new Dictionary<string, string>
            {
                { "type", modeStr },
                { "source", metricsSource.SourceToString() }
            };
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v3_Unlink,
                extendedMetricsSignOutParams, true);

            // Unlinking the device keeps the current email as the last logged-in one; any other
            // mode clears it.
            if (mode == Logout.Types.Mode.UnlinkingDevice)
            {
                App.Current.Global.GlobalSpecificData.LastLoggedInEmail = UserService.UserSpecificObjects.Email;
            }
            else
            {
                App.Current.Global.GlobalSpecificData.LastLoggedInEmail = "";
            }

            // The stored function is called with false and the chosen mode; the dialog is closed
            // only after it completes.
            await logout?.Invoke(false, mode);
            DialogService.CloseLastDialog(true);
            Utilities.ToastManager.Instance.ShowToastNotification(toast, MessageBoxIconTypes.Success);
        }

    }

}
