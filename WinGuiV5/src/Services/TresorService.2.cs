/*
 * Drives the user-facing workflows for tresors: creating one, turning sync on or off, selective
 * sync, accepting, declining and leaving invitations, renaming, pinning, emptying trash and
 * deleting. Many public methods follow one path: they look up the cached TresorState in the core
 * service cache or the CommonTresorViewModel in the main model's TresorsList, ask the user through
 * a dialog or message box, call the core API, and then report with a toast, usage metrics and a UI
 * refresh such as re-sorting or scrolling the tresor list. Work that should not hold the caller
 * runs through Task.Run, and UI updates go back through DispatcherExtensions.RunOnGuiAsync. The
 * class's only mutable state is the retry timer for creating the root tresor. ReleaseTresorAsync
 * is called before a tresor is left or deleted, so no loaded view or selection still points at it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using Google.Protobuf.Collections;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using SmartFormat;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.MessengerMessages;
using WinGuiV5.Model;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.NavigationParameters;
using WinGuiV5.Properties;
using WinGuiV5.Search.Domain.UseCase;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;
using WinGuiV5.ViewModel.TresorViewModels;
using Error = Zenlavo.AsyncApi.Messages.Error;
using ExtensionMethods = WinGuiV5.Utilities.ExtensionMethods;
using Rule = Zenlavo.AsyncApi.Messages.SelectiveSyncRules.Types.Rule;

namespace WinGuiV5.Services
{
    /// <summary>
    /// Holds no per-tresor state of its own; every method resolves the tresor again by id, so
    /// callers can pass any id and the current cache or view model list decides the outcome.
    /// </summary>
    public class TresorService : ITresorService
    {
        private readonly ICloudBrowserService _cloudBrowserService;
        private readonly ICoreService _coreService;
        private readonly IDialogService _dialogService;
        private readonly IMainService _mainService;
        private readonly IRmsService _rmsService;
        private readonly IUserSpecificObjectsService _userSpecificObjectsService;
        private readonly IAbTestService _abTestService;

        /// <summary>
        /// One-shot timer created only when creating the root tresor fails. Its callback disposes
        /// it and sets it back to null before retrying. Keeping it in a field keeps the
        /// System.Threading.Timer referenced until it fires, so the garbage collector cannot
        /// collect it first.
        /// </summary>
        private Timer _retryCreateRootTresorTimer;

        public TresorService(ICoreService coreService, IDialogService dialogService, IUserSpecificObjectsService userSpecificObjectsService, IMainService mainService, ICloudBrowserService cloudBrowserService, IRmsService rmsService, IAbTestService abTestService)
        {
            _coreService = coreService;
            _dialogService = dialogService;
            _userSpecificObjectsService = userSpecificObjectsService;
            _mainService = mainService;
            _cloudBrowserService = cloudBrowserService;
            _rmsService = rmsService;
            _abTestService = abTestService;
        }

        /// <summary>
        /// Non-silent entry point: fsPath is passed to the create dialog unchanged as its mandatory
        /// folder path, and may be null. Returns whatever tresor id the create dialog ends with, or
        /// default(TresorId) when the sync policy forbids creating tresors.
        /// </summary>
        public async Task<TresorId> CreateTresorAsync(MetricsSource source, string fsPath = null, bool isCreateAndShare = false)
        {
            return await CreateTresorInnerAsync(false, fsPath, isCreateAndShare, source);
        }

        /// <summary>
        /// Silent variant for a known local folder. The path is first run through
        /// RemoveIllegalCharsFromLocalFullPath, so the create dialog never receives characters that
        /// the local path helper rejects.
        /// </summary>
        public async Task<TresorId> CreateTresorSilentlyAsync(string fsPath, bool isCreateAndShare, MetricsSource source = MetricsSource.Unknown)
        {
            var rightTresorName = CommonUtils.RemoveIllegalCharsFromLocalFullPath(fsPath);
            return await CreateTresorInnerAsync(true, rightTresorName, isCreateAndShare, source);
        }

        /// <summary>
        /// Returns true only after the core accepts the invitation and the awaited follow-up has
        /// run: a 1.5 s pause, a systray invitation refresh, then GUI work that scrolls to the
        /// tresor, may open the cloud browser and may initialise DRM. Any exception in that chain
        /// also reaches the catch blocks below and turns the result into false.
        /// </summary>
        public async Task<bool> AcceptInvitationAsync(TresorId tresorId)
        {
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Invitation_Accept);

            try
            {
                await _coreService.Core.AcceptInvitationAsync(tresorId);
                // The toast reads the name from the user-specific Tresors dictionary, so the
                // accepted tresor has to be present there by the time AcceptInvitationAsync on the
                // core completes.
                ToastManager.Instance.ShowToastNotification(Smart.Format(Resources.Toast_TresorInvitationAccept, _userSpecificObjectsService.UserSpecificObjects.Tresors[tresorId].Name), MessageBoxIconTypes.Success);

                await Task.Run(async () =>
                {
                    // The pending invitation list is read only after this 1.5 s pause, so the
                    // systray is refreshed from the state as it stands after the acceptance.
                    await Task.Delay(1500);

                    _userSpecificObjectsService.UserSpecificObjects.Global.Systray.UpdateAllInvitations(_userSpecificObjectsService.GetPendingTresorList());
                    // ApplicationIdle priority lets the dispatcher finish pending layout and input
                    // work before the list scrolls and dialogs open.
                    await DispatcherExtensions.RunOnGuiAsync(async () =>
                                                              {
                                                                  Messenger.Default.Send(new ScrollToTresorIdMessage(tresorId));

                                                                  var abTestManager = SimpleIoc.Default.GetInstance<IAbTestService>();

                                                                  // The cloud browser opens automatically only outside
                                                                  // the simple-UI A/B variant. In the simple UI the
                                                                  // user just sees the list scrolled to the new
                                                                  // tresor.
                                                                  if (!abTestManager.IsAbTestSimpleUi)
                                                                  {
                                                                      await _cloudBrowserService.OpenCloudBrowserAsync(tresorId);
                                                                  }

                                                                  // ContainsKey guards the indexer because the tresor
                                                                  // may not be in the dictionary yet. RMS setup runs
                                                                  // only for DRM tresors, and only after the cloud
                                                                  // browser step above.
                                                                  if (_userSpecificObjectsService.UserSpecificObjects.Tresors.ContainsKey(tresorId) && _userSpecificObjectsService.UserSpecificObjects.Tresors[tresorId].IsDrm)
                                                                  {
                                                                      await _rmsService.RmsModel.CheckAndInitRmsAsync();
                                                                  }
                                                              }, DispatcherPriority.ApplicationIdle);

                });

                return true;
            }
            catch (CoreException ce)
            {
                await App.Current.Logger.LogErrorAsync("Failed to accept invitation", ce);
                Error.Types.ErrorCode error = ce.Error.Code;
                // A tresor limit gets its own dialog that offers an upgrade. Every other core
                // error code falls through to the generic failure message below.
                if (error == Error.Types.ErrorCode.TresorLimitReached)
                {
                    // The dialog returns bool?. Only an explicit true opens the upgrade site;
                    // Later (false) and closing the dialog (null) skip it. In every case the
                    // acceptance counts as failed.
                    bool? upgrade = await _dialogService.ShowMessageAsync(Resources.Invitation_AcceptFailed_TresorLimit, null, Resources.MessageBox_Upgrade, Resources.MessageBox_Later, Error.Types.ErrorCode.NoError, false, false, null, null, MessageBoxIconTypes.Error);
                    if (upgrade == true)
                    {
                        // Upgrade
                        await CommonUtils.NavigateToUpgradeSiteAsync(_userSpecificObjectsService.UserSpecificObjects.Global, UpgradeMetricsType.UpgradeMetrics_TresorLimit);
                    }
                    return false;
                }

                // The core error code is passed to the dialog, so the generic failure message can
                // show it. Plain exceptions below pass NoError instead.
                await _dialogService.ShowMessageAsync(Resources.Invitation_AcceptFailed, null, Resources.MessageBox_OK, Resources.MessageBox_Later, error, true, false, null, null, MessageBoxIconTypes.Error);
                return false;

            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync("Failed to accept invitation", ex);
                await _dialogService.ShowMessageAsync(Resources.Invitation_AcceptFailed, null, Resources.MessageBox_OK, Resources.MessageBox_Later, Error.Types.ErrorCode.NoError, true, false, null, null, MessageBoxIconTypes.Error);
                return false;
            }
        }

        /// <summary>
        /// Turns sync on for an existing tresor. The steps are: cache check, sync-policy check,
        /// choosing the default and previous paths, starting a mount path suggestion in parallel,
        /// the connect dialog, an optional disconnect callback, a network-path warning, a merge
        /// warning for shared tresors, selective sync rules, and finally StartSyncingAsync. Every
        /// refusal along the way returns false without changing sync. selectiveSyncRelPaths limits
        /// the new sync to those folders. disconnectIfConnect comes from SolvePathNotFoundAsync
        /// when an existing sync must be stopped first.
        /// </summary>
        public async Task<bool> ConnectTresorWithNewTresorDialogAsync(TresorId tresorId, bool isAcceptedInvitation = false, List<string> selectiveSyncRelPaths = null, Func<Task<bool>> disconnectIfConnect = null)
        {
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Tresor_SyncOn);
            if (!_coreService.Cache.Tresors.ContainsKey(tresorId))
            {
                return false;
            }

            TresorState proto = _coreService.Cache.Tresors[tresorId].Proto;

            // CanSyncTresors carries an error code, not a flag. Only SyncPolicyConflict blocks
            // here, and any other value continues.
            if (_coreService.Cache.UserspaceState.CanSyncTresors == Error.Types.ErrorCode.SyncPolicyConflict)
            {
                await _dialogService.ShowMessageAsync(Resources.SyncPolicy_CannotSyncHeader,
                    Resources.SyncPolicy_CannotSyncBody, Resources.MessageBox_OK, null, Error.Types.ErrorCode.NoError, false, false, null, null, MessageBoxIconTypes.Error);
                return false;
            }

            var suggestedTresorsFolderPath = CommonUtils.FixPath(ContextEnvironment.DefaultTresorPath);

            string tempPath = proto.SyncPathNonUnc();
            // An empty sync path becomes null. ShowConnectTresorDialogAsync treats null as "no
            // previous location", and only then does it fix the tresor name and use the suggested
            // mount path below.
            var previousSyncPath = string.IsNullOrEmpty(tempPath) ? null : tempPath;

            // Not awaited here: the validation of candidate folders runs while the dialog view
            // model is prepared. ShowConnectTresorDialogAsync decides whether to wait for it.
            var mountPathFirstTask = SuggestMountPathAsync(tresorId, suggestedTresorsFolderPath, proto.Name);

            var newTresorDialog = await ShowConnectTresorDialogAsync(proto.Name, suggestedTresorsFolderPath, tresorId, previousSyncPath, mountPathFirstTask, isAcceptedInvitation, selectiveSyncRelPaths);
            var dialogRes = newTresorDialog.Item1;
            var dirCreated = newTresorDialog.Item2;

            if (!dialogRes.IsDialogAccepted)
            {
                return false;
            }

            // The callback runs only after the dialog was accepted, so cancelling the connect
            // dialog leaves an existing sync in place. A false result from the callback (stopping
            // sync failed) aborts the reconnect.
            if (disconnectIfConnect != null)
            {
                if (!await disconnectIfConnect())
                {
                    return false;
                }
            }

            // Only an explicit false cancels here. Choosing the warning's confirm button (true) or
            // closing it (null) both continue with the network folder.
            if (CommonUtils.IsNetworkPath(dialogRes.ChosenFolderPath))
            {
                var networkSelected = await _dialogService.ShowMessageAsync(Resources.Tresor_SyncOn_NetworkWarning, null, Resources.Tresor_SyncOn_NetworkWarningButton, Resources.Tresor_SyncOn_NetworkWarningCancelButton, Error.Types.ErrorCode.NoError, false, false, null, null, MessageBoxIconTypes.Warning);

                if (networkSelected == false)
                {
                    return false;
                }
            }

            bool acceptMerge = true;

            // The merge question is needed only when the user picked an existing folder that
            // already has content. A folder that ShowConnectTresorDialogAsync just created is
            // empty by definition.
            if (!dirCreated && !CommonUtils.IsZenlavoEmptyFolder(dialogRes.ChosenFolderPath))
            {
                try
                {
                    IList<MemberState> members = await _coreService.Core.GetTresorMemberStatesAsync(tresorId);
                    // More than one member means the tresor is shared, so local files in the
                    // folder would be merged into what the other members see. A tresor with only
                    // the user as member merges without asking.
                    if (members.Count > 1)
                    {
                        bool retVal = await MessageBoxShows.ShowSomeQuestionDialogAsync(Resources.Tresor_SyncOn_SelectedFolderNotEmptyTresorIsShared, Resources.MessageBox_OK, Resources.MessageBox_Cancel);

                        acceptMerge = retVal;
                    }
                }
                catch
                {
                    // If the member list cannot be loaded, the code assumes a merge is acceptable
                    // rather than blocking sync on that lookup.
                    acceptMerge = true;
                }
            }

            if (!acceptMerge)
            {
                return false;
            }

            // Rule setup and StartSyncingAsync run on the thread pool. retVal2 is true only if a
            // TresorViewModel exists and starting sync reports success.
            var retVal2 = await Task.Run(async () =>
            {
                if (selectiveSyncRelPaths != null && selectiveSyncRelPaths.Count > 0) {
                    // The first rule excludes the whole tresor (empty RelPath) and the next rules
                    // include each requested folder. For example, ["Docs", "Docs/2020"] gives
                    // three rules: "" excluded, "Docs" included, "Docs/2020" included. A null or
                    // empty list leaves the existing rules untouched.
                    var rules = new List<Rule> { new Rule { RelPath = "", IsDirectory = true, IsIncluded = false } };
                    rules.AddRange(selectiveSyncRelPaths.Select(selectiveSyncRelPath => new Rule { RelPath = selectiveSyncRelPath, IsDirectory = true, IsIncluded = true }));

                    await _coreService.Core.SetSelectiveSyncRulesSafeAsync(tresorId, rules);
                }

                TresorViewModel tresorViewModel = GetTresorViewModel(tresorId);
                if (tresorViewModel == null) return false;

                return await tresorViewModel.StartSyncingAsync(dialogRes.ChosenFolderPath);
            });

            // The refresh runs whether or not sync started, so the cloud browser and the synced
            // sort reflect the attempt either way.
            await RefreshTresorStateAfterSyncChangedAsync(tresorId);

            return retVal2;
        }

        /// <summary>
        /// Turns sync off. A selectively synced tresor is sent to the selective sync dialog
        /// instead, and nothing is stopped here. Otherwise the user confirms in the stop-sync
        /// dialog and may also choose to delete the local copy.
        /// </summary>
        public async Task DisconnectTresorAsync(TresorId tresorId)
        {
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Tresor_SyncOff);

            TresorViewModel tresor = GetTresorViewModel(tresorId);
            if (tresor == null) { return; }

            if (tresor.IsSelectivelySynced)
            {
                await SelectiveSyncAsync(tresorId);
                return;
            }

            string oldPath = tresor.Path;

            // Deleting the local copy is offered only when the tresor is idle: nothing is syncing,
            // it is not on a network drive, and sync is paused neither for this tresor nor
            // globally.
            StopSyncViewModelNavigationParameter param = new StopSyncViewModelNavigationParameter
                                                         {
                                                             TresorName = tresor.Name,
                                                             Path = tresor.Path,
                                                             CanAlsoDeleteLocal = !tresor.IsSyncingSomething && !tresor.IsNetworkDriveTresor && !tresor.IsSyncPaused && !CoreBase.GlobalState.PauseSync
                                                         };

            StopSyncViewModel stopSyncVm = SimpleIoc.Default.GetNewInstance<StopSyncViewModel>();

            bool? dialogResult = await _dialogService.ShowDialogAsync(stopSyncVm, new DialogParameters(), param);

            // Only an explicit false cancels. A null dialog result continues and stops syncing.
            if (dialogResult != null && !dialogResult.Value)
            {
                return;
            }

            // Both conditions are read from the dialog view model after it closes, so the dialog
            // may have revoked the offer while it was open.
            bool alsoDeleteLocal = stopSyncVm.CanAlsoDeleteLocal && stopSyncVm.IsDeleteChecked;

            try
            {
                // The folder icon of the old path is reset only after the core stopped syncing. If
                // either call fails, the error is logged and the metric and refresh below still
                // run.
                await _coreService.Core.StopSyncingAsync(tresor.Id, alsoDeleteLocal);
                await _userSpecificObjectsService.UserSpecificObjects.OsManager.SetFolderTresorIconAsync(oldPath, true, false);
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync("Failed to turn off sync.", ex);
            }

            // The SyncOff metric is logged a second time, now with the delete choice as "y" or
            // "n", also when stopping failed.
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Tresor_SyncOff, new Dictionary<string, string>
                                                                                                           {
                                                                                                               { "deleteLocalFiles", alsoDeleteLocal ? "y" : "n" }
                                                                                                           });
            await RefreshTresorStateAfterSyncChangedAsync(tresorId);
        }

        /// <summary>
        /// Syncs only the given folders of a tresor. Empty input or a tresor missing from the cache
        /// returns silently. If sync is already on, the folders are added to the existing rules.
        /// Otherwise the connect dialog starts sync limited to exactly these folders.
        /// </summary>
        public async Task StartSelectiveSyncOnFoldersAsync(TresorId tresorId, List<string> relPaths)
        {
            if (relPaths == null || relPaths.Count == 0 || !_coreService.Cache.Tresors.ContainsKey(tresorId))
            {
                return;
            }

            var isSyncOn = _coreService.Cache.Tresors[tresorId].Proto.SyncIsOn();

            UserSessionLogger.Helper.UpdateProperty(MetricsFlow.SyncThisFolderFlow, "already_synced", isSyncOn);
            // Depth is counted from the first path only, as its number of '/'-separated segments.
            // For example, "A/B/C" gives 3.
            UserSessionLogger.Helper.UpdateProperty(MetricsFlow.SyncThisFolderFlow, "depth", relPaths.First().Split('/').Count());

            if (isSyncOn)
            {
                UserSessionLogger.Helper.UpdateProperty(MetricsFlow.SyncThisFolderFlow, "result", "n/a");
                UserSessionLogger.Helper.SendMetrics(MetricsFlow.SyncThisFolderFlow, ExtendedMetricsType.SyncThisFolder);

                // The rule update runs in the background without being awaited. The rules-changed
                // notice and the success toast therefore go out before the core has stored the new
                // rules, and a failure there is only logged by
                // AddFoldersToSelectiveSyncRulesAsync.
                var task = AddFoldersToSelectiveSyncRulesAsync(tresorId, relPaths.ToArray());
                TaskUtilities.FireAndForgetBackgroundAsync(task);
                _userSpecificObjectsService.UserSpecificObjects.SelectiveSyncRulesChanged(tresorId);
                string tresorName = await _coreService.Core.GetTresorNameAsync(tresorId);
                ToastManager.Instance.ShowToastNotification(Smart.Format(Resources.Toast_SelectiveSyncSet, tresorName), MessageBoxIconTypes.Success);
            }
            else
            {
                // The result metric is "success" when the connect flow returned true and "cancel"
                // for every false, including policy blocks and failures to start.
                bool dialogResult = await ConnectTresorWithNewTresorDialogAsync(tresorId, false, relPaths);
                UserSessionLogger.Helper.UpdateProperty(MetricsFlow.SyncThisFolderFlow, "result", dialogResult ? "success" : "cancel");
                UserSessionLogger.Helper.SendMetrics(MetricsFlow.SyncThisFolderFlow, ExtendedMetricsType.SyncThisFolder);
            }
        }

        /// <summary>
        /// Declining leaves the tresor through LeaveTresorAsync on the core. Only an explicit false
        /// on the confirmation returns early; closing the message (null) goes on to decline.
        /// </summary>
        public async Task DeclinePendingInvitationAsync(TresorId tresorId)
        {
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Invitation_Decline);
            bool? dialogResult = await _dialogService.ShowMessageAsync(Resources.Invitation_DeclineConfirm, null, Resources.Invitation_DeclineConfirmButton, Resources.Invitation_DeclineConfirmCancel, Error.Types.ErrorCode.NoError, false, false, null, null, MessageBoxIconTypes.Warning);
            if (dialogResult == false)
            {
                return;
            }

            InvitationTresorViewModel tresorVm = (InvitationTresorViewModel) GetCommonTresorViewModel(tresorId);
            if (tresorVm == null) { return; }

            try
            {
                // IsBusy marks the row while the core call runs.
                tresorVm.IsBusy = true;
                await _coreService.Core.LeaveTresorAsync(tresorId, false);
                tresorVm.IsBusy = false;
                // The systray invitation list is rebuilt only after this 500 ms pause following
                // the leave call.
                await Task.Delay(500);
                _userSpecificObjectsService.UserSpecificObjects.Global.Systray.UpdateAllInvitations(_userSpecificObjectsService.GetPendingTresorList());
                ToastManager.Instance.ShowToastNotification(Smart.Format(Resources.Toast_TresorInvitationDecline, tresorVm.Name), MessageBoxIconTypes.Success);
            }
            catch (CoreException ce)
            {
                await App.Current.Logger.LogErrorAsync("Failed to decline invitation, reason: " + ce.Error.Code);
                await _dialogService.ShowMessageAsync(Resources.Invitation_DeclineFailed, null, Resources.MessageBox_OK, null, ce.GetErrorCodeOrNoError(), true, false, null, null, MessageBoxIconTypes.Error);
            }
            catch (Exception)
            {
                await _dialogService.ShowMessageAsync(Resources.Invitation_DeclineFailed, null, Resources.MessageBox_OK, null, Error.Types.ErrorCode.NoError, true, false, null, null, MessageBoxIconTypes.Error);
            }
        }

        /// <summary>
        /// The link state is loaded only when the tresor already has a link. Without one, LinkState
        /// is null and LinkId falls back to default(Id), so the share dialog starts without a link.
        /// </summary>
        public async Task OpenTresorShareDialogAsync(TresorId tresorId, bool showInviteMembers = false)
        {
            TresorViewModel tresor = GetTresorViewModel(tresorId);
            if (tresor == null) { return; }

            ProtoWrapper<LiveLinkState> linkState = tresor.HasLink ? await _coreService.Core.GetLiveLinkStateSafeAsync(tresor.LinkId) : null;
            ShareViewModel shareVm = SimpleIoc.Default.GetNewInstance<ShareViewModel>();

            await _dialogService.ShowDialogAsync(shareVm, new DialogParametersShareDialog(_userSpecificObjectsService.UserSpecificObjects.UserspaceState), new ShareMainModelInputParameters
                                                                                                                                                 {
                                                                                                                                                     TresorId = tresorId,
                                                                                                                                                     ShareWithInvite = showInviteMembers,
                                                                                                                                                     LinkId = linkState?.Id ?? default(Id),
                                                                                                                                                     LinkState = linkState
                                                                                                                                                 });
        }

        /// <summary>
        /// Opens the special "other uploads" tresor in the cloud browser. When none exists,
        /// IsFirstOtherUploadsLink is set to false, and nothing opens.
        /// </summary>
        public async Task ScrollToOtherUploadsTresorAsync()
        {
            TresorViewModel otherUploadsTresor = GetOtherUploadsTresorViewModel();

            if (otherUploadsTresor == null)
            {
                _userSpecificObjectsService.UserSpecificObjects.Global.GlobalSpecificData.IsFirstOtherUploadsLink = false;
                return;
            }

            await _cloudBrowserService.OpenCloudBrowserAsync(otherUploadsTresor.Id, otherUploadsTresor);
        }

        public async Task ShowMoreInvitationInfoDialogAsync(TresorId tresorId, bool showSyncDialog = true)
        {
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Invitation_Info);
            // The as-cast returns null for any tresor that is not an invitation, so the method
            // then quietly does nothing.
            InvitationTresorViewModel itvm = GetCommonTresorViewModel(tresorId) as InvitationTresorViewModel;
            if (itvm == null) { return; }



            TresorState tresorProto = _coreService.Cache.Tresors[tresorId].Proto;

            // Expired or revoked invitations only get the remove-or-later question. The second
            // argument picks the wording: expired and not revoked gets the expiry text, while
            // revoked (even if also expired) gets the revoked text.
            if (itvm.IsExpired || itvm.IsRevoked)
            {
                await ExpiredRevokedInvitationErrorAsync(itvm, itvm.IsExpired && !itvm.IsRevoked);
                return;
            }
            // CanAccept follows only IsExpired; revoked invitations never get this far. The data
            // location is shown only when the tresor list has multiple data locations active.
            MoreInvitationInfoViewModelNavigationParameter param = new MoreInvitationInfoViewModelNavigationParameter
                                                     {
                                                         TresorName = itvm.Name,
                                                         TresorId = tresorId,
                                                         InviterName = itvm.InviterName,
                                                         InviterEmail = tresorProto.InviterEmail,
                                                         InvitationRole = tresorProto.Permission.ToRoles(),
                                                         OptionalShareMessage = tresorProto.InviteMessage,
                                                         CanAccept = !itvm.IsExpired,
                                                         State = tresorProto.State,
                                                         IsDataLocationVisible = _mainService.MainModel.TresorsModel.TresorsVm.IsMultiLocationActive,
                                                         DataLocation = tresorProto.GetLocalizedDataCenterName(),
                                                         ShowSyncDialog = showSyncDialog,
                                                         TresorsList = _mainService.MainModel.TresorsModel.TresorsList
                                                     };

            await _dialogService.ShowDialogAsync<MoreInvitationInfoViewModel>(param);
        }

        /// <summary>
        /// Empties a tresor's trash after two gates: the permanent-deletion policy, then a
        /// confirmation. The deletion itself and its progress run inside the ConfirmAndProgress
        /// dialog.
        /// </summary>
        public async Task EmptyTrashAsync(TresorId tresorId, MetricsSource metricsSource = MetricsSource.Unknown)
        {
            ProtoWrapper<TresorState> tresor = _coreService.Cache.Tresors[tresorId];
            TresorViewModel tresorVm = GetTresorViewModel(tresorId);
            if (tresorVm == null) { return; }
            // A SyncPolicyConflict on CanDeletePermanently logs the alert metric and shows the
            // policy message. This inline block matches
            // ShowPermanentDeletionPolicyErrorDialogAsync.
            if (_coreService.Cache.UserspaceState.CanDeletePermanently == Error.Types.ErrorCode.SyncPolicyConflict)
            {
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.PermanentDeletionPolicy_AlertShown, new Dictionary<string, string>
                                                                                                                   {
                                                                                                                       { "source", metricsSource.SourceToString() },
                                                                                                                       { "tresor", true.ToMetricsBool() }
                                                                                                                   });
                await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.PermanentDeletionPolicy_DialogTitle, Resources.MessageBox_OK, MessageBoxIconTypes.Error, Error.Types.ErrorCode.NoError, false, Resources.PermanentDeletionPolicy_DialogMessage);
                return;
            }

            var descAddition = "";
            // ReadyMemberCount above 1 means other members are affected, so a sentence saying so
            // is appended to the description, separated by a space.
            if (tresor.Proto.ReadyMemberCount > 1)
            {
                descAddition = " " + Resources.Trash_EmptyTrashConfirm_DescriptionAdditionIfShared;
            }
            bool? mb = await _dialogService.ShowMessageAsync(Smart.Format(Resources.Trash_EmptyTrashConfirm_Header, tresorVm.Name),
                                               Smart.Format(Resources.Trash_EmptyTrashConfirm_Description, tresorVm.Name) + descAddition, Resources.Trash_EmptyTrashConfirm_ApplyButton,
                                               Resources.MessageBox_Cancel, Error.Types.ErrorCode.NoError, false, false, null, null, MessageBoxIconTypes.Warning);
            // Only an explicit false cancels. Closing the message (null) proceeds to the progress
            // dialog.
            if (mb == false)
            {
                return;
            }
            var confirmAndProgressVm = SimpleIoc.Default.GetNewInstance<ConfirmAndProgressViewModel>();
            var confirmAndProgressParam = new ConfirmAndProgressModelInputParameters
                                          {
                                              Items = null,
                                              SourceDirRelPath = "",
                                              TresorId = tresorVm.Id,
                                              OperationType = ConfirmAndProgressOperationType.EmptyTrash
                                          };
            // The progress dialog calls this with true while emptying and false when done. It
            // mirrors the state onto the tresor row's EmptyingTrash flag.
            confirmAndProgressVm.EmptyingTrash = (trId, emptying) =>
                                                 {
                                                     TresorViewModel emptyingTresor = GetTresorViewModel(trId);
                                                     if (emptyingTresor == null) { return; }
                                                     emptyingTresor.EmptyingTrash = emptying;
                                                     if (!emptying)
                                                     {
                                                         // After the first "done" report the callback
                                                         // detaches itself, so the view model no longer holds
                                                         // this closure or reports into this tresor row.
                                                         confirmAndProgressVm.EmptyingTrash = null;
                                                     }
                                                 };
            await _dialogService.ShowDialogAsync(confirmAndProgressVm, new DialogParameters(), confirmAndProgressParam);

        }

        public async Task OpenActivityWallAsync(TresorId tresorId)
        {
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Tresor_ActivityScreen);
            TresorViewModel tresor = GetTresorViewModel(tresorId);
            if (tresor == null) { return; }

            ActivityWallModelInputParameters inputParams = new ActivityWallModelInputParameters
                                                           {
                                                               TresorId = tresor.Id,
                                                               TresorVM = tresor
                                                           };
            ActivityWallViewModel activityWallVm = SimpleIoc.Default.GetNewInstance<ActivityWallViewModel>();
            await _dialogService.ShowDialogAsync(activityWallVm, new DialogParameters { NoContentAroundMargin = true }, inputParams);
        }

        public async Task SelectiveSyncAsync(TresorId tresorId)
        {
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v3_SelectiveSync_WindowOpened);
            if (!_coreService.Cache.Tresors.ContainsKey(tresorId))
            {
                return;
            }

            ProtoWrapper<TresorState> tresor = _coreService.Cache.Tresors[tresorId];
            SelectiveSyncRules selectiveSyncRules = (await _coreService.Core.GetSelectiveSyncRulesAsync(tresorId)).Result;
            var hasPreviousConfig = selectiveSyncRules?.Rule != null && selectiveSyncRules.Rule.Count > 0;
            IModelInputParameters inputParams = new SelectiveSyncModelInputParameters
                                                {
                                                    TresorId = tresorId, 
                                                    HasPreviousConfig = hasPreviousConfig,
                                                    PreviousConfig = (hasPreviousConfig)? selectiveSyncRules : null,
                                                    PreviouslySyncWasOn = tresor.Proto.SyncIsOn()
                                                };
            SelectiveSyncViewModel selectiveSyncVm = SimpleIoc.Default.GetNewInstance<SelectiveSyncViewModel>();

            await _dialogService.ShowDialogAsync(selectiveSyncVm, new DialogParameters(), inputParams);
        }

        /// <summary>
        /// The metric is logged before the view model lookup, so it counts attempts, including
        /// unknown ids. IsPinning is cleared in finally on every exit, including the early return
        /// after a failure.
        /// </summary>
        public async Task SetIsPinnedAsync(TresorId tresorId, bool isPinned)
        {
            ExtendedMetricsType metricsType = isPinned ? ExtendedMetricsType.ExtendedMetrics_Pin_Pin : ExtendedMetricsType.ExtendedMetrics_Pin_Unpin;
            UserSessionLogger.Instance.LogMetricAlways(metricsType);

            TresorViewModel tresorVm = GetTresorViewModel(tresorId);
            if (tresorVm == null) { return; }

            tresorVm.IsPinning = true;
            try
            {
                await _coreService.Core.SetTresorPinStatusAsync(tresorVm.Id, isPinned);
                // IsPinned is changed only after the core accepted the new pin state, so a failed
                // call leaves the row as it was.
                tresorVm.IsPinned = isPinned;
            }
            catch (Exception)
            {
                // The failure toast is a fixed English string, unlike the resource-based success
                // toast below.
                string errorToToastMsg = isPinned ? "Failed to pin tresor" : "Failed to unpin tresor";
                ToastManager.Instance.ShowToastNotification(errorToToastMsg, MessageBoxIconTypes.Error);
                return;
            } finally
            {
                tresorVm.IsPinning = false;
            }

            var toastMessage = isPinned ? Resources.Toast_TresorPinned : Resources.Toast_TresorUnpinned;
            ToastManager.Instance.ShowToastNotification(toastMessage.FormatSmart(tresorVm.Name), MessageBoxIconTypes.Success);

            // Pinning changes the sort position, so the list is re-sorted first. After a 500 ms
            // pause it scrolls to the tresor's new place.
            _mainService.MainModel.TresorsModel.TresorsVm.ReSort();
            await Task.Delay(500);
            _mainService.MainModel.TresorsModel.TresorsVm.ScrollToTresorId(tresorId);
        }

        /// <summary>
        /// Renames a tresor through the rename dialog. renameForAll calls RenameTresorAsync on the
        /// core. Otherwise a shared tresor gets AliasTresorAsync and an unshared one still gets
        /// RenameTresorAsync. So an unshared tresor is renamed the same way whichever option is
        /// picked.
        /// </summary>
        public async Task RenameTresorAsync(TresorId tresorId)
        {
            ProtoWrapper<TresorState> tresor = _coreService.Cache.Tresors[tresorId];
            if (tresor == null)
            {
                await App.Current.Logger.LogErrorAsync("Tresor with id was null to rename!");
                return;
            }

            var vmParam = new RenameTresorViewModelNavigationParameter
                                                           {
                                                               OldTresorName = tresor.Proto.Name,
                                                               Permission = tresor.Proto.Permission,
                                                               IsShared = tresor.Proto.IsShared()
                                                           };

            RenameTresorViewModel renameTresorVm = SimpleIoc.Default.GetNewInstance<RenameTresorViewModel>();
            bool? dialogResult = await _dialogService.ShowDialogAsync(renameTresorVm, null, vmParam);

            // Only an explicit false cancels. A null result reads the dialog's fields anyway and
            // relies on the empty-name check below.
            if (dialogResult == false)
            {
                return;
            }

            var newName = renameTresorVm.NewTresorName;
            var renameForAll = renameTresorVm.RenameForAll;

            if (string.IsNullOrEmpty(newName))
            {
                await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.Tresor_Rename_EmptyName, Resources.MessageBox_OK, MessageBoxIconTypes.Error, Error.Types.ErrorCode.NoError, false, null);
                return;
            }

            try
            {
                if (renameForAll)
                {
                    await _coreService.Core.RenameTresorAsync(tresorId, newName);
                }
                else
                {
                    if (tresor.Proto.IsShared())
                    {
                        await _coreService.Core.AliasTresorAsync(tresorId, newName);
                    }
                    else
                    {
                        await _coreService.Core.RenameTresorAsync(tresorId, newName);
                    }
                }

                ToastManager.Instance.ShowToastNotification(Smart.Format(Resources.Toast_TresorRename, newName), MessageBoxIconTypes.Success);

                // Scrolling and the OS-specific refresh run on the GUI dispatcher at idle
                // priority, after the toast. The search use case is reloaded afterwards.
                await DispatcherExtensions.RunOnGuiAsync(async () =>
                                                          {
                                                              _mainService.MainModel.TresorsModel.TresorsVm.ScrollToTresorId(tresorId);
                                                              await _mainService.MainModel.RefreshOsSpecificStuffAsync();
                                                          }, DispatcherPriority.ApplicationIdle);

                SimpleIoc.Default.GetInstance<SearchUseCase>().Reload();
            }
            catch (CoreException cex)
            {
                // Core errors pass their code to the dialog. Other exceptions below pass NoError.
                // Both are logged after the dialog closes.
                await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.Tresor_Rename_UnknownError, Resources.MessageBox_OK, MessageBoxIconTypes.Error, cex.GetErrorCodeOrNoError(), true, null);
                await App.Current.Logger.LogErrorAsync("Rename tresor error", cex);
            }
            catch (Exception e)
            {
                await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.Tresor_Rename_UnknownError, Resources.MessageBox_OK, MessageBoxIconTypes.Error, Error.Types.ErrorCode.NoError, true, null);
                await App.Current.Logger.LogErrorAsync("Rename tresor error", e);
            }
        }

        /// <summary>
        /// Deletes a tresor permanently. The permanent-deletion policy is checked first. DRM
        /// tresors get a three-way dialog: cancel, remove protection only (OK), or delete (link
        /// button). Other tresors get a plain confirm. Deletion goes through
        /// RemoveTresorSilentlyAsync with force and the local folder kept, and its errors go to
        /// DeleteTresorErrorHandler.
        /// </summary>
        public async Task RemoveTresorAsync(TresorId tresorId, MetricsSource metricsSource)
        {
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Tresor_DeleteTresor);

            TresorViewModel tresorVm = GetTresorViewModel(tresorId);
            if (tresorVm == null) { return; }

            if (_coreService.Cache.UserspaceState.CanDeletePermanently == Error.Types.ErrorCode.SyncPolicyConflict)
            {
                await ShowPermanentDeletionPolicyErrorDialogAsync(metricsSource);
                return;
            }

            if (tresorVm.IsRmsEnabled)
            {
                var dialogService = SimpleIoc.Default.GetInstance<IDialogService>();
                // The main window is shown first, so the DRM dialog appears in front of the app.
                App.Current.MainWindow.ShowWindow();

                DialogParameters dialogParams = new DialogParameters
                                                {
                                                    DialogTitle = Smart.Format(Resources.Tresor_DeleteConfirm, tresorVm.Name),
                                                    Message = Resources.Tresor_DrmDeleteConfirm,
                                                    IsCancelVisible = true,
                                                    CancelText = Resources.ELC_Cancel,
                                                    IsOkVisible = true,
                                                    OkText = Resources.Tresor_DrmDeleteConfirm_RemoveProtection,
                                                    IconType = MessageBoxIconTypes.Warning,
                                                    LinkButtonText = Resources.Tresor_DrmDeleteConfirm_Delete,
                                                };

                // Both the OK button and the link button come back as true. Anything else, such as
                // cancel or closing, leaves the tresor as it is.
                if ((await dialogService.ShowMessageAsync(dialogParams)) != true)
                {
                    return;
                }

                // LinkButtonWasClicked is set on the same DialogParameters instance by the dialog.
                // It tells "remove protection" apart from "delete".
                if (!dialogParams.LinkButtonWasClicked)
                {
                    UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_DRM_DeleteTresor_RemoveProtection);
                    // On this branch only the protection is removed, and the tresor itself stays.
                    await _rmsService.RemoveProtectionAsync(tresorVm.Id, "");
                }
                else
                {
                    // The toast is shown only if deletion returned without throwing. Exceptions
                    // are routed to DeleteTresorErrorHandler with the metrics source.
                    await ErrorHandlerUtils.HandleExceptionsAsync(async () =>
                    {
                        await RemoveTresorSilentlyAsync(tresorVm.Id, false, false);
                        ToastManager.Instance.ShowToastNotification(Smart.Format(Resources.Toast_TresorDeleted, tresorVm.Name), MessageBoxIconTypes.Success);
                    }, new DeleteTresorErrorHandler(metricsSource));
                }

            }
            else
            {
                if (await MessageBoxShows.ShowSomeQuestionDialogAsync(Smart.Format(Resources.Tresor_DeletePermanentlyTitle, tresorVm.Name),
                                                                      Resources.Trash_PermanentlyDeleteButton, Resources.MessageBox_Cancel,
                                                                      MessageBoxIconTypes.Warning,
                                                                      Resources.Tresor_DeletePermanentlyDesc, warningText:Resources.Tresor_DeletePermanentlyWarning))
                {
                    await ErrorHandlerUtils.HandleExceptionsAsync(async () =>
                    {
                        await RemoveTresorSilentlyAsync(tresorVm.Id, false, false);
                        ToastManager.Instance.ShowToastNotification(Smart.Format(Resources.Toast_TresorDeleted, tresorVm.Name), MessageBoxIconTypes.Success);
                    }, new DeleteTresorErrorHandler(metricsSource));
                }
            }

        }

        /// <summary>
        /// Leaves a tresor or removes a fired, deleted or invitation entry. The confirmation text
        /// depends on the view model type. The tresor is released from the UI before the core leave
        /// call, and a failure in either step stops the flow with a log entry.
        /// </summary>
        public async Task LeaveTresorAsync(TresorId tresorId)
        {
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Tresor_LeaveTresor);

            CommonTresorViewModel tresorVm = GetCommonTresorViewModel(tresorId);
            if (tresorVm == null) { return; }

            string confirmLine1, confirmButton, confirmLine2;
            // Cases are tested in order, so the first matching type wins. A view model that
            // matches none gets empty texts and still shows the confirmation.
            switch (tresorVm)
            {
                case FiredOrDeletedTresorViewModel fod:
                    confirmLine1 = Resources.Tresor_FiredOrDeleted_LeaveConfirm.FormatSmart(tresorVm.Name);
                    confirmButton = Resources.MessageBox_Remove;
                    confirmLine2 = Resources.Tresor_FiredOrDeleted_RemoveConfirmDescription;
                    break;
                case InvitationTresorViewModel itvm:
                    // For invitations only the first line changes: expired text when IsExpired,
                    // otherwise revoked text.
                    confirmLine1 = itvm.IsExpired ? Resources.InvitationTresor_Expired : Resources.InvitationTresor_Revoked;
                    confirmButton = Resources.MessageBox_Remove;
                    confirmLine2 = Resources.Tresor_FiredOrDeleted_RemoveConfirmDescription;
                    break;
                case TresorViewModel tresVm:
                    confirmLine1 = Resources.Tresor_LeaveConfirm.FormatSmart(tresorVm.Name);
                    confirmButton = Resources.Tresor_Leave;
                    confirmLine2 = Resources.Tresor_LeaveConfirmDescription;
                    break;
                default:
                    confirmLine1 = string.Empty;
                    confirmButton = string.Empty;
                    confirmLine2 = string.Empty;
                    break;
            }

            bool? validation = await _dialogService.ShowMessageAsync(confirmLine1, confirmLine2, confirmButton, Resources.MessageBox_Cancel, Error.Types.ErrorCode.NoError, false, false, null, null, MessageBoxIconTypes.Warning);
            // Stricter than most dialogs here: only an explicit true goes on. Cancel and closing
            // both return.
            if (validation != true)
            {
                return;
            }

            try
            {
                // Releasing first unloads any view still showing the tresor. If that throws, the
                // core leave call never runs.
                await ReleaseTresorAsync(tresorId);
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync("Failed to leave tresor.", ex);
                return;
            }

            try
            {
                await _coreService.Core.LeaveTresorAsync(tresorId, false);

                ToastManager.Instance.ShowToastNotification(Smart.Format(Resources.Toast_TresorLeave, tresorVm.Name), MessageBoxIconTypes.Success);
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync("Failed to leave tresor (or fired or deleted).", ex);
                ToastManager.Instance.ShowToastNotification("Failed to leave {0}".FormatSmart(tresorVm.Name), MessageBoxIconTypes.Error);
                return;
            }
        }

        /// <summary>
        /// Deletes without any dialog, and exceptions reach the caller. The defaults keep the local
        /// sync folder (DeleteSyncPath false) and delete even a non-empty tresor (Force).
        /// onlyIfEmpty switches the criterion to OnlyIfEmpty.
        /// </summary>
        public async Task RemoveTresorSilentlyAsync(TresorId tresorId, bool deleteSyncPath = false, bool onlyIfEmpty = false)
        {
            await ReleaseTresorAsync(tresorId);
            await _coreService.Core.DeleteTresorAsync(tresorId, new StopSyncing { DeleteSyncPath = deleteSyncPath },
                onlyIfEmpty ? Zenlavo.AsyncApi.Messages.DeleteTresor.Types.DeletionCritera.OnlyIfEmpty : Zenlavo.AsyncApi.Messages.DeleteTresor.Types.DeletionCritera.Force);
        }

        /// <summary>
        /// Detaches the UI from a tresor that is about to disappear. If the loaded content belongs
        /// to it, the content is unloaded and disposed, the selection is reset to the global set,
        /// and its cloud browser is closed without being awaited. If it is the selected tresor, the
        /// selection is also cleared. The OS-specific state is refreshed in every case.
        /// </summary>
        public async Task ReleaseTresorAsync(TresorId tresorId)
        {
            if (_mainService.MainModel.ContentSwitcher.IsTresorAffected(tresorId))
            {
                _mainService.MainModel.ContentSwitcher.UnloadContent();
                _mainService.MainModel.ContentSwitcher.LoadedContent?.Dispose();
                _mainService.MainModel.ResetToGlobalSelectedTresors();
                TaskUtilities.FireAndForgetQuietAsync(SimpleIoc.Default.GetInstance<ICloudBrowserService>().CloseCloudBrowserAsync(tresorId));
            }
            if (_mainService.MainModel.TresorsModel.TresorsVm.SelectedTresor?.Id == tresorId)
            {
                _mainService.MainModel.ResetToGlobalSelectedTresors();
                _mainService.MainModel.TresorsModel.TresorsVm.SelectedTresor = null;
            }

            await _mainService.MainModel.RefreshOsSpecificStuffAsync(false);
        }

        /// <summary>
        /// Expects at least one InvalidRelPath entry in SyncErrorFiles; First throws
        /// InvalidOperationException otherwise. The error total is recomputed after the resolve
        /// dialog closes, so it reflects names fixed there.
        /// </summary>
        public async Task ResolveInvalidCharactersAsync(TresorId tresorId)
        {
            TresorViewModel tresorVm = GetTresorViewModel(tresorId);
            if (tresorVm == null) { return; }
            FilesInErrorType item = tresorVm.SyncErrorFiles.First(x => x.ErrorCode == KnownSyncFilesInErrorTypes.InvalidRelPath);
            await _dialogService.ShowDialogAsync<ResolveInvalidNamesViewModel>(new ResolveInvalidNamesModelInputParameters { Invalids = item, TresorId = tresorId, RealInvalidItemCount = item.ErrorFileCount });
            tresorVm.UpdateSyncErrorSum();
        }

        public async Task OpenInFileExplorerAsync(TresorId tresorId)
        {
            TresorViewModel tresorVm = GetTresorViewModel(tresorId);
            if (tresorVm == null) { return; }

            string pathToOpen = tresorVm.Path;

            // Removes the extended-length prefix, which is 4 characters. For example,
            // "\\?\C:\Data\Tresor" becomes "C:\Data\Tresor", so Directory.Exists and the shell get
            // a plain path.
            if (pathToOpen.StartsWith(@"\\?"))
            {
                pathToOpen = pathToOpen.Substring(4);
            }

            if (Directory.Exists(pathToOpen))
            {
                CommonUtils.ProcessStart(pathToOpen);
            }
            else
            {
                // A missing folder opens the path-lost dialog. The cloud browser opens only when
                // the user chose to do nothing there; disconnect and reconnect are handled inside
                // SolvePathNotFoundAsync.
                bool wasConnected = await SolvePathNotFoundAsync(tresorVm, pathToOpen);
                if (!wasConnected)
                {
                    await _cloudBrowserService.OpenCloudBrowserAsync(tresorId, tresorVm);
                }
            }
        }

        public TresorId GetOtherUploadsTresorId()
        {
            // Returns default(TresorId) when no other-uploads tresor is in the list.
            return GetOtherUploadsTresorViewModel()?.Id ?? default(TresorId);
        }

        public TresorId GetRootTresorId()
        {
            // FirstOrDefault on the dictionary yields a default pair when no tresor has the Root
            // type, so the key is default(TresorId). CreateRootTresorIfNeededAsync relies on that
            // value.
            return _coreService.Cache.Tresors.FirstOrDefault(x => x.Value.Proto.SpecialTresorType == TresorState.Types.SpecialTresorType.Root).Key;
        }

        /// <summary>
        /// Creates the root tresor once the cache has none and the A/B test allows it. On failure a
        /// retry is scheduled for ten minutes later. The retry calls this method again, so it
        /// re-checks both conditions and schedules another retry on a new failure. This repeats
        /// until a root tresor exists or the test disallows it.
        /// </summary>
        public async Task CreateRootTresorIfNeededAsync()
        {
            var id = GetRootTresorId();
            if (id != default(TresorId))
            {
                return;
            }

            if (!_abTestService.ShouldCreateRootTresor())
            {
                return;
            }

            try
            {
                await _coreService.Core.CreateOrGetSpecialTresorAsync(TresorState.Types.SpecialTresorType.Root);
            } catch
            {
                // Due time 600000 ms with period Timeout.Infinite makes the timer fire exactly
                // once.
                _retryCreateRootTresorTimer = new Timer(CreateRootTresorIfNeeded, null, (int) TimeSpan.FromMinutes(10).TotalMilliseconds, Timeout.Infinite);
            }
        }

        public async Task ShowSyncIssuesAsync(TresorId tresorId)
        {
            var vm = SimpleIoc.Default.GetNewInstance<TresorIssuesViewModel>();
            var backendParameter = new TresorIssuesViewModelNavigationParameter
            {
                TresorId = tresorId,
            };
            // A new TresorIssuesViewModel is created per call, so several issue dialogs for
            // different tresors can be open at once.
            await _dialogService.ShowDialogAsync(vm, new DialogParameters(), backendParameter);
        }

        public void CloseSyncIssuesDialog(TresorId tresorId)
        {
            // Closes every open issues dialog whose view model belongs to this tresor, and leaves
            // dialogs of other tresors open.
            _dialogService.CloseAllDialogs<TresorIssuesViewModel>(vm => vm.TresorVm.Id == tresorId, false);
        }

        #region Private Methods

        /// <summary>
        /// Timer callback, which runs on a thread-pool thread. The timer is disposed and cleared
        /// before the retry starts, so a new failure can create a fresh timer without touching the
        /// spent one. The retry is started without awaiting.
        /// </summary>
        private void CreateRootTresorIfNeeded(object state)
        {
            _retryCreateRootTresorTimer?.Dispose();
            _retryCreateRootTresorTimer = null;
            TaskUtilities.FireAndForgetQuietAsync(CreateRootTresorIfNeededAsync());
        }

        /// <summary>
        /// Shared body of both create methods. It logs a start metric with the source. A
        /// sync-policy conflict returns default(TresorId). Otherwise it shows the create dialog,
        /// logs a finish metric with is_canceled set for any result other than true, and on success
        /// scrolls to and selects the new tresor. The return value is whatever NewTresorId the
        /// dialog view model holds, also when the dialog was cancelled.
        /// </summary>
        private async Task<TresorId> CreateTresorInnerAsync(bool isSilent, string mandatoryFolderPath, bool isCreateAndShare, MetricsSource source)
        {
            UserSessionLogger shareManager = SimpleIoc.Default.GetInstance<UserSessionLogger>();
            shareManager.LogMetricAlways(ExtendedMetricsType.NewFolderStarted, new Dictionary<string, string>{{ "source", MetricsHelper.SourceToString(source) }, { "is_tresor", true.ToMetricsBool() }});
            CreateTresorViewModel createTresorVM = SimpleIoc.Default.GetNewInstance<CreateTresorViewModel>();

            if (_coreService.Cache.UserspaceState.CanCreateTresor == Error.Types.ErrorCode.SyncPolicyConflict)
            {

                await _dialogService.ShowMessageAsync(Resources.Tresor_Create_PolicyConflict,
                                                      Resources.Tresor_Create_PolicyConflictDesc,
                                                      Resources.MessageBox_OK, null,
                                                      Error.Types.ErrorCode.SyncPolicyConflict, false, false, null, null, MessageBoxIconTypes.Error);
                return default(TresorId);
            }

            bool? result =
                await _dialogService.ShowDialogAsync(createTresorVM, new DialogParameters(),
                    new CreateTresorNavigationParameter { IsSilent = isSilent, MandatoryFolderPath = mandatoryFolderPath, IsCreateAndShare = isCreateAndShare });
            shareManager.LogMetricAlways(ExtendedMetricsType.NewFolderFinished, new Dictionary<string, string> { { "is_tresor", true.ToMetricsBool() }, { "is_canceled", (result != true).ToMetricsBool() } });
            if (result == true)
            {
                _mainService.MainModel.TresorsModel.TresorsVm.ScrollToTresorIdAndSelect(createTresorVM.NewTresorId);
            }

            return createTresorVM.NewTresorId;
        }

        /// <summary>
        /// Logs the alert metric with its source, then shows the permanent-deletion policy message.
        /// RemoveTresorAsync uses it when CanDeletePermanently reports SyncPolicyConflict.
        /// </summary>
        public async Task ShowPermanentDeletionPolicyErrorDialogAsync(MetricsSource metricSource)
        {
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.PermanentDeletionPolicy_AlertShown, new Dictionary<string, string>
                                                                                                               {
                                                                                                                   { "source", metricSource.SourceToString() },
                                                                                                                   { "tresor", true.ToMetricsBool() }
                                                                                                               });
            await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.PermanentDeletionPolicy_DialogTitle, Resources.MessageBox_OK, MessageBoxIconTypes.Error,
                                                              Error.Types.ErrorCode.NoError, false, Resources.PermanentDeletionPolicy_DialogMessage);
        }

        /// <summary>
        /// Handles a tresor whose sync folder no longer exists. The dialog cannot be closed without
        /// choosing. DisconnectTresor stops sync and keeps local files. ReconnectTresor runs the
        /// connect flow, which stops the old sync only after the new folder was accepted. DoNothing
        /// returns false. The true result means an action was chosen, not that it succeeded.
        /// </summary>
        private async Task<bool> SolvePathNotFoundAsync(TresorViewModel tresVm, string path)
        {
            var param = new PathLostViewModelNavigationParameter {NonExistentPath = path, TresorName = tresVm.Name};
            PathLostViewModel viewModel = SimpleIoc.Default.GetNewInstance<PathLostViewModel>();

            await _dialogService.ShowDialogAsync(viewModel, new DialogParameters {CanClose = false}, param);

            // Shared stop-sync step for both choices. On a core error it shows the failure and
            // returns false, which makes the reconnect flow abort. On success it clears the
            // warning state and overlay of the row.
            Func<Task<bool>> disconnectIfConnect = async () =>
                                                   {
                                                       tresVm.TurningSyncOnOff = true;
                                                       try
                                                       {
                                                           await _coreService.Core.StopSyncingAsync(tresVm.Id, false);
                                                       } catch (CoreException cex)
                                                       {
                                                           MessageBoxShows.ShowUnknownErrorDialog(Resources.Tresor_SyncOffFailed, Resources.MessageBox_OK, MessageBoxIconTypes.Error, cex.GetErrorCodeOrNoError(), true, null);
                                                           return false;
                                                       }
                                                       tresVm.InWarning = false;
                                                       tresVm.Overlay = TresorIconOverlayTypes.None;
                                                       tresVm.TurningSyncOnOff = false;
                                                       return true;

                                                   };

            switch (viewModel.CommandResult)
            {
                case PathLostResult.DisconnectTresor:
                    await disconnectIfConnect();
                    break;
                case PathLostResult.ReconnectTresor:
                    await ConnectTresorWithNewTresorDialogAsync(tresVm.Id, false, null, disconnectIfConnect);
                    break;
                case PathLostResult.DoNothing:
                    return false;
            }
            return true;
        }

        /// <summary>
        /// First throws when no other-uploads tresor exists, and the catch turns that into null for
        /// the callers. The hard cast means a match is always a TresorViewModel.
        /// </summary>
        private TresorViewModel GetOtherUploadsTresorViewModel()
        {
            try
            {
                var otherUploadsTresorKvp = _mainService.MainModel.TresorsModel.TresorsList.First(x => (x.Value as TresorViewModel)?.IsOtherUploadsTresor == true);
                return (TresorViewModel) otherUploadsTresorKvp.Value;
            } catch
            {
                return null;
            }
        }

        /// <summary>
        /// Indexes TresorsList directly by id. The TresorViewModel variant below casts this result.
        /// </summary>
        private CommonTresorViewModel GetCommonTresorViewModel(TresorId tresorId)
        {
            return _mainService.MainModel.TresorsModel.TresorsList[tresorId];
        }

        private TresorViewModel GetTresorViewModel(TresorId tresorId)
        {
            return (TresorViewModel) GetCommonTresorViewModel(tresorId);
        }

        /// <summary>
        /// Asks whether to remove an expired or revoked invitation. Later (false) keeps it. Remove
        /// leaves the tresor on the thread pool. A core error there is shown on the GUI dispatcher
        /// at idle priority, because the dialog must not be opened from the worker thread.
        /// </summary>
        private async Task ExpiredRevokedInvitationErrorAsync(InvitationTresorViewModel itvm, bool isExpired)
        {
            TresorId id = itvm.Id;
            var validation = isExpired ?
                                 await MessageBoxShows.ShowSomeQuestionDialogAsync(Resources.TresorInvitation_ExpiredErrorHeader, Resources.MessageBox_Remove, Resources.MessageBox_Later, MessageBoxIconTypes.Warning,
                                                                                   Smart.Format(Resources.TresorInvitation_ExpiredErrorDescription, itvm.Name, itvm.InviterName ?? Resources.TresorInvitation_ExpiredErrorDefaultInviter)) :
                                 await MessageBoxShows.ShowSomeQuestionDialogAsync(Resources.TresorInvitation_RevokedErrorHeader, Resources.MessageBox_Remove, Resources.MessageBox_Later, MessageBoxIconTypes.Warning,
                                                                                   Smart.Format(Resources.TresorInvitation_RevokedErrorDescription, itvm.Name, itvm.InviterName ?? Resources.TresorInvitation_ExpiredErrorDefaultInviter));
            if (!validation)
            {
                return;
            }

            // Remove tresor
            await Task.Run(async () =>
                           {
                               try
                               {
                                   await _coreService.Core.LeaveTresorAsync(id, false);
                               }
                               catch (CoreException cex)
                               {
                                   await DispatcherExtensions.RunOnGuiAsync(() =>
                                                                            {
                                                                                MessageBoxShows.ShowUnknownErrorDialog(Resources.Invitation_DeclineFailed, Resources.MessageBox_OK, MessageBoxIconTypes.Error, cex.GetErrorCodeOrNoError(), true, null);
                                                                            }, DispatcherPriority.ApplicationIdle);
                               }
                           });
        }

        /// <summary>
        /// Numbers a path for the mount path search. For example, number 1 (or less) returns
        /// "C:/Tresors/Photos" unchanged, and 3 gives "C:/Tresors/Photos (3)".
        /// </summary>
        private string GetSuggestedPath(string basePath, int number)
        {
            if (number <= 1)
            {
                return basePath;
            }

            return string.Format("{0} ({1})", basePath, number);
        }

        /// <summary>
        /// Prepares and shows the connect dialog. It returns the dialog outcome plus whether this
        /// method created the chosen folder. The better mount path is applied only when there is no
        /// previous mount path and the suggestion task is still running when this point is reached.
        /// A task that has already finished is not read.
        /// </summary>
        private async Task<Tuple<NewTresorDialogResultOld, bool>> ShowConnectTresorDialogAsync(
            string tresorName,
            string initialTresorPath,
            TresorId tresorId,
            string suggestedMountPath = null,
            Task<Tuple<bool, string>> maybeBetterPath = null,
            bool isAcceptedInvitation = false,
            List<string> selectiveSyncRelPaths = null)
        {
            bool directoryCreated = false;
            // With a previous mount path the dialog keeps that location, and the suggestion is
            // ignored.
            bool shouldUpdate = maybeBetterPath != null && suggestedMountPath == null;
            var connectTresorParam = new ConnectTresorViewModelNavigationParameter
                                                              {
                                                                  ConnectingTresorId = tresorId,
                                                                  DefaultTresorFolderLocation = initialTresorPath,
                                                                  TresorName = tresorName,
                                                                  TresorNameEnabled = false,
                                                                  BrowseEnabled = true,
                                                                  PathLocked = false,
                                                                  SuggestedMountPath = suggestedMountPath,
                                                                  SelectiveSyncRelPaths = selectiveSyncRelPaths,
                                                                  IsFromAcceptedInvitation = isAcceptedInvitation
                                                              };

            ConnectTresorViewModel connectTresorVm = SimpleIoc.Default.GetNewInstance<ConnectTresorViewModel>();
            if (suggestedMountPath == null)
            {
                // Only for first-time connects is the tresor name adjusted, before the dialog
                // opens.
                await connectTresorVm.FixTresorNameAsync(tresorName);
            }

            if (shouldUpdate && maybeBetterPath.Status == TaskStatus.WaitingForActivation)
            {
                var mountCheckResult = await maybeBetterPath;
                // Item1 is true only when the first candidate failed validation and a numbered one
                // passed, for example "… (2)". When the plain path is valid the dialog's own
                // default already matches, so nothing is changed.
                if (mountCheckResult.Item1)
                {
                    string newPath = mountCheckResult.Item2;
                    // Backslashes are turned into forward slashes before the path is given to the
                    // view model. An empty result is skipped.
                    newPath = newPath.Replace('\\', '/');
                    if (!string.IsNullOrEmpty(newPath))
                    {
                        await Task.Run(async () =>
                                       {
                                           // The folder path is set on the thread pool after 150
                                           // ms, then validated right away with
                                           // CheckFolderNowAsync.
                                           await Task.Delay(150);
                                           connectTresorVm.FolderPath = newPath;
                                           await connectTresorVm.CheckFolderNowAsync();
                                       });
                    }
                }

            }

            var resultOfNewTresorDialog = await _dialogService.ShowDialogAsync(connectTresorVm, new DialogParameters(), 
                connectTresorParam);

            // Existence is checked before CreateDirectory, which does nothing for an existing
            // folder. That lets directoryCreated tell a new folder from an existing one. This runs
            // even when the dialog was cancelled.
            bool folderExisted = Directory.Exists(connectTresorVm.TheFinalFolderPath);
            if (folderExisted)
            {
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v2_NewTresor_Location_ExistingFolderSelected);
            }

            if (!string.IsNullOrEmpty(connectTresorVm.TheFinalFolderPath))
            {
                try
                {
                    Directory.CreateDirectory(connectTresorVm.TheFinalFolderPath);
                    UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v2_NewTresor_Location_FolderCreated);
                }
                catch (Exception ex)
                {
                    await App.Current.Logger.LogErrorAsync("Failed to create folder for new tresor!", ex);
                }

                // Reported as created only when the folder did not exist before, even if
                // CreateDirectory threw. The caller uses this to skip the merge question for a
                // folder it considers new.
                directoryCreated = !folderExisted;
            }

            // The second constructor argument is always false here. The dialog counts as accepted
            // only on an explicit true result.
            return new Tuple<NewTresorDialogResultOld, bool>(
                new NewTresorDialogResultOld(connectTresorVm.TheFinalFolderPath,
                                          false,
                                          connectTresorVm.TresorName,
                                          resultOfNewTresorDialog == true,
                                          connectTresorVm.TresorCreationEnabled), directoryCreated);
        }

        /// <summary>
        /// Looks for a free sync location named after the tresor. Candidates are the base path,
        /// then "base (2)" up to "base (9)", and each is checked by ValidateSyncPathAsync on the
        /// core. For example, if "D:/T/Photos" fails and "D:/T/Photos (2)" succeeds, the result is
        /// (true, "D:/T/Photos (2)"). If no candidate passes, or validation throws, the result is
        /// (false, base). If combining the base path fails, the result is null.
        /// </summary>
        private async Task<Tuple<bool, string>> SuggestMountPathAsync(TresorId id, string localPath, string tresorName)
        {
            string baseSuggestedPath;
            try
            {
                baseSuggestedPath = MyPath.Combine(true, localPath, tresorName);
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync("Failed to suggest mount path.", ex);
                return null;
            }

            try
            {
                for (int i = 1; i < 10; i++)
                {
                    string currentSuggestedPath = GetSuggestedPath(baseSuggestedPath, i);
                    if ((await _coreService.Core.ValidateSyncPathAsync(id, currentSuggestedPath)).Result.Result == ValidateSyncPathResultInner.Types.SyncPathResult.Success)
                    {
                        // Item1 marks that a numbered alternative was needed, so the caller
                        // replaces the dialog's default only in that case.
                        return new Tuple<bool, string>(i > 1, currentSuggestedPath);
                    }
                }
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync("Failed to suggest mount path.", ex);
            }

            return new Tuple<bool, string>(false, baseSuggestedPath);
        }

        /// <summary>
        /// After 200 ms on the thread pool, refreshes the cloud browser's synced state if it
        /// currently shows this tresor. Then, only when the list is sorted by sync state, it
        /// re-sorts and scrolls to the tresor, because its position may have moved.
        /// </summary>
        private async Task RefreshTresorStateAfterSyncChangedAsync(TresorId tresorId)
        {
            await Task.Run(async () =>
            {
                await Task.Delay(200);
                CloudBrowserModel cloudModel = _mainService.MainModel.ContentSwitcher.LoadedContent as CloudBrowserModel;
                if (cloudModel != null && cloudModel.CloudBrowserVm.TresorId == tresorId)
                {
                    await cloudModel.RefreshSyncedStateAsync();
                }

            });

            TresorsViewModel tresorsVm = _mainService.MainModel.TresorsModel.TresorsVm;
            if (tresorsVm.SortMode != SortType.synced)
            {
                return;
            }

            tresorsVm.ReSort();
            tresorsVm.ScrollToTresorId(tresorId);
        }

        /// <summary>
        /// Adds folders to the rules of a tresor that is already syncing. It reads the current
        /// rules and, when there are none, first adds a rule that excludes the whole tresor, so the
        /// new includes limit sync to those folders. For example, no rules and ["A"] give ""
        /// excluded and "A" included. Existing rules are kept and new ones appended, and null or
        /// empty paths are skipped. Errors are only logged, because the caller does not await this.
        /// </summary>
        private async Task AddFoldersToSelectiveSyncRulesAsync(TresorId tresorId, string[] relPaths)
        {
            try
            {
                GetSelectiveSyncRulesResult selectiveSyncResult = await _coreService.Core.GetSelectiveSyncRulesAsync(tresorId);
                // A missing result or rule list means the current rules cannot be extended, so
                // nothing is written.
                if (selectiveSyncResult?.Result?.Rule == null)
                {
                    return;
                }

                RepeatedField<Rule> rules = selectiveSyncResult.Result.Rule;
                if (selectiveSyncResult.Result.Rule.Count == 0)
                {
                    rules.Add(new Rule { RelPath = string.Empty, IsIncluded = false, IsDirectory = true });
                }

                foreach (string path in relPaths)
                {
                    if (!string.IsNullOrEmpty(path))
                    {
                        rules.Add(new Rule { RelPath = path, IsIncluded = true, IsDirectory = true });    
                    }
                }

                await _coreService.Core.SetSelectiveSyncRulesAsync(tresorId, rules);
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync("Couldn't add folder to selective sync rules", ex);
            }
        }

        #endregion
    }
}
