/*
 * Drives the user-facing tresor operations: creating tresors, accepting or declining invitations,
 * turning sync on or off, selective sync, renaming, pinning, leaving, removing, emptying trash and
 * showing issue dialogs. Most public methods follow the same path. They look the tresor up in the
 * core cache, ask the user through the dialog service, call the core's async API, and then report
 * the outcome as a toast or an error dialog while logging metrics. The constructor starts a
 * dispatcher timer that stops every syncing tresor whenever the userspace state forbids sync. A
 * separate one-shot pool timer retries creating the root backup tresor after a failed attempt, and
 * Dispose releases both timers. Static helpers at the end merge file-level and tresor-level sync
 * errors into one collection entry per error type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Google.Protobuf.Collections;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Ioc;
using SmartFormat;
using Zenlavo.AsyncApi.Messages;
using static Zenlavo.AsyncApi.Messages.SelectiveSyncRules.Types;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Exceptions;
using WinGuiV5.Model;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.MessengerMessages;
using WinGuiV5.NavigationParameters;
using WinGuiV5.Properties;
using WinGuiV5.Search.Domain.UseCase;
using WinGuiV5.Services.Drive;
using WinGuiV5.Utilities;
using TresorIssuesViewModel = WinGuiV5.ViewModel.TresorIssuesViewModel;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Utilities.PathUtilities;
using WinGuiV5.Utilities.WpfExtensions;
using WinGuiV5.ViewModel;
using WinGuiV5.ViewModel.Actions;
using WinGuiV5.ViewModel.CloudItemViewModels;
using WinGuiV5.ViewModel.Share.Refactor;
using DialogExtensions = WinGuiV5.ViewModel.Share.Refactor.DialogExtensions;

namespace WinGuiV5.Services
{
    /// <summary>
    /// Owns two timers, so whoever holds the instance should call Dispose to stop the policy timer
    /// and the pending retry timer.
    /// </summary>
    public class TresorService : ITresorService, IDisposable
    {
        /// <summary>
        /// Collaborators supplied by the constructor and stored without checks; every method below
        /// assumes they are present.
        /// </summary>
        private readonly ICloudBrowserService _cloudBrowserService;
        private readonly ICoreService _coreService;
        private readonly IDialogService _dialogService;
        private readonly IMainService _mainService;
        private readonly IUserSpecificObjectsService _userSpecificObjectsService;
        private readonly IToastManager _toastManager;
        private readonly IDriveService _driveService;

        /// <summary>
        /// Stays null until InitPolicyHandling runs on the GUI thread, which may happen after the
        /// constructor returns when the service is built on another thread.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer _policyHandlingtimer;
        /// <summary>
        /// Set only when creating the root backup tresor fails; each new failure assigns a fresh
        /// one-shot timer, and the callback disposes it and clears the field.
        /// </summary>
        private Timer _retryCreateRootTresorTimer;

        /// <summary>
        /// Lets a timer tick skip its work while an earlier awaited policy pass is still running;
        /// it is only read and written inside the tick handler on the dispatcher.
        /// </summary>
        private bool _isPolicyHandlingInProgress;

        /// <summary>
        /// The dependencies are stored before InitPolicyHandling runs, because the timer ticks read
        /// _coreService and the dialog helpers once the timer is started.
        /// </summary>
        public TresorService(
            ICoreService coreService,
            IDialogService dialogService,
            IUserSpecificObjectsService userSpecificObjectsService,
            IMainService mainService,
            ICloudBrowserService cloudBrowserService,
            IToastManager toastManager,
            IDriveService driveService)
        {
            _coreService = coreService;
            _dialogService = dialogService;
            _userSpecificObjectsService = userSpecificObjectsService;
            _mainService = mainService;
            _cloudBrowserService = cloudBrowserService;
            _toastManager = toastManager;
            _driveService = driveService;

            // Must stay last in the constructor so that a tick can never see unassigned fields.
            InitPolicyHandling();
        }

        /// <summary>
        /// Opens the interactive create dialog (not silent, not V3). The result is default when
        /// policy forbids creation; otherwise it is whatever NewTresorId the dialog's view model
        /// holds after it closes.
        /// </summary>
        public async Task<TresorId> CreateTresorAsync(MetricsSource source, string fsPath = null, bool isCreateAndShare = false)
        {
            return await CreateTresorInnerAsync(false, false, fsPath, isCreateAndShare, source);
        }

        public async Task<TresorId> CreateTresorSilentlyAsync(string fsPath, bool isV3, bool isCreateAndShare, MetricsSource source = MetricsSource.Unknown)
        {
            // Illegal characters are stripped first because the path becomes the dialog's
            // mandatory folder in silent mode, and nobody is shown the path to correct it.
            string safeFsPath = CommonUtils.RemoveIllegalCharsFromLocalFullPath(fsPath);
            return await CreateTresorInnerAsync(true, isV3, safeFsPath, isCreateAndShare, source);
        }

        /// <summary>
        /// Returns true once the core accepts. Core errors, including the tresor limit, and any
        /// other exception are reported in a dialog and give false.
        /// </summary>
        public async Task<bool> AcceptInvitationAsync(TresorId tresorId)
        {
            // The accept metric is logged before the attempt, so it counts tries, not successes.
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Invitation_Accept);
            try
            {
                await _coreService.Core.AcceptInvitationAsync(tresorId);
                // The tresor name for the toast comes from the user-specific objects' tresor
                // dictionary, indexed by the same id.
                _toastManager.ShowToastNotification(Smart.Format(Resources.Toast_TresorInvitationAccept, _userSpecificObjectsService.UserSpecificObjects.Tresors[tresorId].Name), MessageBoxIconTypes.Success);

                // The InvitationAccepted message goes out about 1.5 s later and is dispatched to
                // the GUI thread so that listeners run there; because the task is awaited, the
                // method returns true only after this delay.
                await Task.Run(async () =>
                {
                    await Task.Delay(1500);
                    void Action() => Messenger.Default.Send(new InvitationAccepted(tresorId));
                    await DispatcherExtensions.RunOnGuiAsync(Action);
                });

                return true;
            }
            catch (CoreException ex)
            {
                await App.Current.Logger.LogErrorAsync("Failed to accept invitation", ex);

                // The core error code picks between the upgrade offer and the generic failure
                // dialog.
                Error.Types.ErrorCode errorCode = ex.Error.Code;

                // When the tresor limit is exceeded, the user is offered an upgrade. Only an
                // explicit true answer opens the upgrade site; a false or null answer just returns
                // false.
                if (errorCode == Error.Types.ErrorCode.TresorLimitExceeded)
                {
                    bool? isQuestionAnsweredWithYes = await _dialogService.ShowMessageAsync(Resources.Invitation_AcceptFailed_TresorLimit, null, Resources.MessageBox_Upgrade, Resources.MessageBox_Later, iconType: MessageBoxIconTypes.Error);
                    if (isQuestionAnsweredWithYes == true)
                    {
                        await CommonUtils.NavigateToUpgradeSiteAsync(_userSpecificObjectsService.UserSpecificObjects.Global, UpgradeMetricsType.UpgradeMetrics_TresorLimit);
                    }

                    return false;
                }

                // Any other core error shows the generic failure dialog and passes the core's
                // error code, so the dialog can show it.
                await _dialogService.ShowMessageAsync(Resources.Invitation_AcceptFailed, null, Resources.MessageBox_OK, Resources.MessageBox_Later, errorCode, true, false, null, null, MessageBoxIconTypes.Error);
                return false;
            }
            catch (Exception ex)
            {
                // Exceptions that do not come from the core are logged the same way but carry no
                // error code, so NoError is passed to the dialog.
                await App.Current.Logger.LogErrorAsync("Failed to accept invitation", ex);

                await _dialogService.ShowMessageAsync(Resources.Invitation_AcceptFailed, null, Resources.MessageBox_OK, Resources.MessageBox_Later, Error.Types.ErrorCode.NoError, true, false, null, null, MessageBoxIconTypes.Error);
                return false;
            }
        }

        /// <summary>
        /// Connects a tresor to a local folder. It shows the connect dialog, optionally runs a
        /// caller-supplied disconnect step, warns about network folders and merging into a
        /// non-empty folder, writes selective-sync rules, and starts syncing. The result is true
        /// only when syncing starts without an error result.
        /// </summary>
        public async Task<bool> ConnectTresorWithNewTresorDialogAsync(TresorId tresorId, bool isAcceptedInvitation = false, List<string> selectiveSyncRelPaths = null, Func<Task<bool>> disconnectIfConnect = null)
        {
            // The sync-on metric is logged before any check, so it is logged even when the method
            // returns early.
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Tresor_SyncOn);

            // An id that is not in the cache gives false without showing any dialog.
            if (!_coreService.Cache.Tresors.ContainsKey(tresorId))
                return false;

            var tresor = _coreService.Cache.Tresors[tresorId].Proto;

            // A policy block on syncing is reported before the dialog opens, so the user never
            // picks a folder that could not be used.
            if (_coreService.Cache.UserspaceState.CanSyncTresors == Error.Types.ErrorCode.Policy)
            {
                await _dialogService.ShowMessageAsync(Resources.SyncPolicy_CannotSyncHeader, Resources.SyncPolicy_CannotSyncBody, Resources.MessageBox_OK, iconType: MessageBoxIconTypes.Error);
                return false;
            }

            // The normalized default tresor folder serves both as the dialog's default location
            // and as the base for the suggested mount path.
            var fixedLocalPath = CommonUtils.FixPath(ContextEnvironment.DefaultTresorPath);

            var localPath = tresor.SyncPathNonUnc();
            // An empty sync path becomes null. The dialog helper then fixes the tresor name and
            // uses the asynchronous suggestion instead of this path.
            string path = string.IsNullOrEmpty(localPath) ? null : localPath;

            // The suggestion starts without being awaited, so core validation of candidate folders
            // runs while the connect dialog is being prepared. Its result is only consumed when no
            // sync path exists.
            var suggestMountPathTask = SuggestMountPathAsync(tresorId, fixedLocalPath, tresor.Name);

            // Returns the dialog outcome together with the flag for the folder-creation step,
            // which decides below whether the merge question is asked.
            var (dialogRes, dirCreated) = await ShowConnectTresorDialogAsync(tresor.Name, fixedLocalPath, tresorId, path, suggestMountPathTask, isAcceptedInvitation, selectiveSyncRelPaths, tresor.ParentPath);
            if (!dialogRes.IsDialogAccepted)
                return false;

            // The caller's step runs only after the user accepts the dialog. For example, a
            // reconnect from SolvePathNotFoundAsync passes its stop-syncing action here, and a
            // false result abandons the connection.
            if (disconnectIfConnect != null)
            {
                var disconnectIfConnectRes = await disconnectIfConnect();
                if (!disconnectIfConnectRes)
                    return false;
            }

            // Only an explicit false answer cancels on a network folder; a null result, from
            // closing the warning, lets the connection continue.
            if (CommonUtils.IsNetworkPath(dialogRes.ChosenFolderPath))
            {
                bool? networkWarningAnswer = await _dialogService.ShowMessageAsync(
                    Resources.Tresor_SyncOn_NetworkWarning,
                    okText: Resources.Tresor_SyncOn_NetworkWarningButton,
                    cancelText: Resources.Tresor_SyncOn_NetworkWarningCancelButton,
                    iconType: MessageBoxIconTypes.Warning);

                if (networkWarningAnswer == false)
                    return false;
            }
            
            // Merging is allowed by default. The user is asked only when the folder was not
            // created here, is not empty by the common empty-folder check, and the tresor has more
            // than one member.
            var acceptMerge = true;

            if (!dirCreated && !CommonUtils.IsZenlavoEmptyFolder(dialogRes.ChosenFolderPath))
            {
                try
                {
                    // More than one member state means the tresor is shared, which is when merging
                    // local content could affect others.
                    var members = await _coreService.Core.GetTresorMemberStatesAsync(tresorId);
                    if (members.Count > 1)
                    {
                        acceptMerge = await MessageBoxShows.ShowSomeQuestionDialogAsync(Resources.Tresor_SyncOn_SelectedFolderNotEmptyTresorIsShared, Resources.MessageBox_OK, Resources.MessageBox_Cancel, MessageBoxIconTypes.Warning);
                    }
                }
                catch
                {
                    // A failure to read members is treated as consent, so the connection goes
                    // ahead without the question.
                    acceptMerge = true;
                }
            }

            if (!acceptMerge)
                return false;

            // The remaining core calls and toasts run on a pool thread, and the method awaits
            // their boolean outcome.
            return await Task.Run(async () =>
            {
                // Selective-sync rules are written before syncing starts. For relPaths ["Docs",
                // "Photos/2020"] this gives three rules: the root excluded, then Docs and
                // Photos/2020 included as directories.
                if (selectiveSyncRelPaths != null && selectiveSyncRelPaths.Count > 0)
                {
                    var newRules = new List<Rule>
                    {
                        new Rule {RelPath = "", IsDirectory = true, IsIncluded = false} //Exclude everything
                    };

                    newRules.AddRange(selectiveSyncRelPaths.Select(selectiveSyncRelPath => new Rule
                    {
                        RelPath = selectiveSyncRelPath,
                        IsDirectory = true,
                        IsIncluded = true
                    })); //Include only the selected folders
                    // These rules must be in place before StartSyncingSafeAsync, so the first sync
                    // only fetches the chosen folders.
                    await _coreService.Core.SetSelectiveSyncRulesSafeAsync(tresorId, newRules);
                }

                // The safe variant reports failure through its result value, which is inspected
                // with IsError below instead of being caught.
                var result = await _coreService.Core.StartSyncingSafeAsync(tresorId, dialogRes.ChosenFolderPath);

                // The icon call receives path, the sync path read before the dialog (null when
                // there was none), not the newly chosen folder.
                await _userSpecificObjectsService.UserSpecificObjects.OsManager.SetFolderTresorIconAsync(path, false, true);

                // Only top-level tresors, those with an empty ParentPath, move the default tresor
                // location to the chosen folder; subfolder tresors leave the default unchanged.
                if (!result.IsError() && string.IsNullOrEmpty(tresor.ParentPath))
                {
                    await UpdateDefaultMountPath(dialogRes.ChosenFolderPath);
                    return true;
                }

                // A successful start for a subfolder tresor ends here with true.
                if (!result.IsError())
                    return true;

                // Every failure is logged with the full result before the user sees a shorter
                // toast.
                await App.Current.Logger.LogErrorAsync("StartSyncingResult error", result);

                // An invalid file handle gets a file-system toast; all other error codes share the
                // general one.
                if (result.Code == Error.Types.ErrorCode.FileHandleInvalid)
                {
                    _toastManager.ShowToastNotification(Resources.StartSyncErrorToast_FileSystemError, MessageBoxIconTypes.Error);
                }
                else
                {
                    _toastManager.ShowToastNotification(Resources.StartSyncErrorToast_GeneralError, MessageBoxIconTypes.Error);
                }

                return false;
            });
        }

        /// <summary>
        /// The default path is first derived from the new mount path and only then persisted. The
        /// stored value is read back from ContextEnvironment, so reversing the two steps would save
        /// the old default.
        /// </summary>
        private Task UpdateDefaultMountPath(string newPath)
        {
            ContextEnvironment.UpdateDefaultTresorPathFromMountPath(newPath);
            return SimpleIoc.Default.GetInstance<IUserSpecificObjectsService>().UserSpecificObjects.UserSpecificData
                .SetLastTresorBasePathAsync(ContextEnvironment.DefaultTresorPath);
        }

        /// <summary>
        /// Turns sync off after a confirmation dialog. Selective-sync tresors are sent to the
        /// selective-sync dialog instead, and ids not in the cache are ignored.
        /// </summary>
        public async Task DisconnectTresorAsync(TresorId tresorId)
        {
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Tresor_SyncOff);
            if (!_coreService.Cache.Tresors.TryGetValue(tresorId, out var tresor))
                return;

            // Selective-sync tresors are handled by their own dialog instead of stop-sync, and the
            // method returns right after it.
            if (tresor.Proto.SyncIsSelective)
            {
                await SelectiveSyncAsync(tresorId);
                return;
            }

            // The old path is captured before stopping, because the icon reset afterwards needs
            // it.
            string oldPath = tresor.Proto.SyncPathNonUnc();

            // Deleting local files is offered only when nothing is syncing, the tresor is not a
            // network-drive tresor, its sync is not paused and the global pause is off.
            var stopSyncNavigationParameter = new StopSyncViewModelNavigationParameter()
            {
                TresorName = tresor.Proto.Name,
                Path = oldPath,
                CanAlsoDeleteLocal = !tresor.Proto.IsSyncingSomething() && !tresor.Proto.IsNetworkDriveTresor() && !tresor.Proto.IsSyncPaused() && !CoreBase.GlobalState.PauseSync
            };
            // A new view model instance per call keeps no checkbox state between dialogs.
            StopSyncViewModel stopSyncVm = SimpleIoc.Default.GetNewInstance<StopSyncViewModel>();
            var result = await _dialogService.ShowDialogAsync(stopSyncVm, new DialogParameters(), stopSyncNavigationParameter);

            // Only an explicit true result continues; a cancel or a close leaves sync on.
            if (result != true)
                return;

            // Both the view model's permission and the user's checkbox must be set before local
            // files are deleted.
            bool alsoDeleteLocal = stopSyncVm.CanAlsoDeleteLocal && stopSyncVm.IsDeleteChecked;

            try
            {
                // The icon is reset only after the core stops syncing; a failure in either call is
                // logged and the user sees nothing.
                await _coreService.Core.StopSyncingAsync(tresorId, alsoDeleteLocal);
                await _userSpecificObjectsService.UserSpecificObjects.OsManager.SetFolderTresorIconAsync(oldPath, true);
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync("Failed to turn off sync.", ex);
            }

            // This second metric records the delete choice as "y" or "n" and is sent even when
            // stopping failed above.
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Tresor_SyncOff, new Dictionary<string, string>() { { "deleteLocalFiles", alsoDeleteLocal ? "y" : "n" } });
        }

        /// <summary>
        /// Adds folders to selective sync. If the tresor is already syncing, include rules are
        /// appended in the background; otherwise the full connect flow runs with these folders as
        /// the only included ones. A null or empty list, or an unknown id, returns without sending
        /// metrics.
        /// </summary>
        public async Task StartSelectiveSyncOnFoldersAsync(TresorId tresorId, List<string> relPaths)
        {
            if (relPaths is null || relPaths.Count == 0 || !_coreService.Cache.Tresors.ContainsKey(tresorId))
            {
                return;
            }

            var tresorIsOn = _coreService.Cache.Tresors[tresorId].Proto.SyncIsOn();

            UserSessionLogger.Helper.UpdateProperty(MetricsFlow.SyncThisFolderFlow, "already_synced", tresorIsOn);
            // Depth counts the '/' segments of the first path only, for example "Photos/2020/May"
            // gives 3.
            UserSessionLogger.Helper.UpdateProperty(MetricsFlow.SyncThisFolderFlow, "depth", relPaths.First().Split('/').Count());

            // For a tresor that is already syncing, no dialog runs, so the flow's result is
            // recorded as "n/a".
            if (tresorIsOn)
            {
                UserSessionLogger.Helper.UpdateProperty(MetricsFlow.SyncThisFolderFlow, "result", "n/a");
                UserSessionLogger.Helper.SendMetrics(MetricsFlow.SyncThisFolderFlow, ExtendedMetricsType.SyncThisFolder);

                // The rule update is not awaited, so the change notification and the success toast
                // below happen before the core has stored the new rules.
                TaskUtilities.FireAndForgetBackgroundAsync(AddFoldersToSelectiveSyncRulesAsync(tresorId, relPaths.ToArray()));
                _userSpecificObjectsService.UserSpecificObjects.SelectiveSyncRulesChanged(tresorId);
                var tresorName = await _coreService.Core.GetTresorNameAsync(tresorId);
                _toastManager.ShowToastNotification(Smart.Format(WinGuiV5.Properties.Resources.Toast_SelectiveSyncSet, tresorName),
                    MessageBoxIconTypes.Success);
            }
            else
            {
                // Every false outcome of the connect flow, whether a cancel, a policy block or a
                // start failure, is recorded as "cancel".
                var connectSuccessful =
                    await ConnectTresorWithNewTresorDialogAsync(tresorId, selectiveSyncRelPaths: relPaths);
                UserSessionLogger.Helper.UpdateProperty(MetricsFlow.SyncThisFolderFlow, "result", connectSuccessful ? "success" : "cancel");
                UserSessionLogger.Helper.SendMetrics(MetricsFlow.SyncThisFolderFlow, ExtendedMetricsType.SyncThisFolder);
            }
        }

        /// <summary>
        /// Declines a pending invitation by leaving the tresor, but only after an explicit
        /// confirmation.
        /// </summary>
        public async Task DeclinePendingInvitationAsync(TresorId tresorId)
        {
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Invitation_Decline);

            var dialogResult = await _dialogService.ShowMessageAsync(
                Resources.Invitation_DeclineConfirm,
                okText: Resources.Invitation_DeclineConfirmButton,
                cancelText: Resources.Invitation_DeclineConfirmCancel,
                iconType: MessageBoxIconTypes.Warning);

            if (dialogResult != true) //we care only 1 options
                return;

            // The cache lookup comes after the confirmation, so a tresor that disappeared while
            // the dialog was open is skipped without an error.
            if (!_coreService.Cache.Tresors.TryGetValue(tresorId, out var tresorState))
                return;

            try
            {
                // Declining is done through LeaveTresorAsync; the half-second delay after the
                // toast holds the method open briefly before the caller continues.
                await _coreService.Core.LeaveTresorAsync(tresorId);
                _toastManager.ShowToastNotification(Smart.Format(WinGuiV5.Properties.Resources.Toast_TresorInvitationDecline, tresorState.Proto.Name), MessageBoxIconTypes.Success);
                await Task.Delay(500);
            }
            catch (CoreException ex)
            {
                // Core failures are logged with their code and shown with it. The general catch
                // below shows NoError and logs nothing.
                await App.Current.Logger.LogErrorAsync($"Failed to decline invitation, reason: {ex.Error.Code.ToString()}");
                await _dialogService.ShowMessageAsync(Resources.Invitation_DeclineFailed, null, Resources.MessageBox_OK, null, ex.GetErrorCodeOrNoError(), true, false, null, null, MessageBoxIconTypes.Error);
            }
            catch (Exception)
            {
                await _dialogService.ShowMessageAsync(Resources.Invitation_DeclineFailed, null, Resources.MessageBox_OK, null, Error.Types.ErrorCode.NoError, true, false, null, null, MessageBoxIconTypes.Error);
            }
        }

        /// <summary>
        /// Delegates directly to the share dialog helper with the tresor and path.
        /// </summary>
        public async Task OpenFolderShareDialogAsync(TresorId tresorId, string path = "", bool showInviteMembers = false)
        {
            await DialogExtensions.ShowDialogShare(_dialogService, tresorId, path);
        }

        /// <summary>
        /// Shows details of an invitation. Expired and revoked invitations get a removal prompt
        /// instead of the info dialog.
        /// </summary>
        public async Task ShowMoreInvitationInfoDialogAsync(TresorId tresorId)
        {
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Invitation_Info);

            // The cache indexer is used directly, so the id must be present in the cache.
            TresorState state = _coreService.Cache.Tresors[tresorId].Proto;

            MoreInvitationInfoViewModelNavigationParameter navigationParameter;

            if (state.State == TresorState.Types.State.Expired)
            {
                // When the inviter name is unknown, the default inviter text is used; the revoked
                // branch below reuses the same fallback resource.
                string errorMessage = Smart.Format(Resources.TresorInvitation_ExpiredErrorDescription, state.Name, state.GetInviterName() ?? Resources.TresorInvitation_ExpiredErrorDefaultInviter);
                var result = await _dialogService.ShowMessageAsync(Resources.TresorInvitation_ExpiredErrorHeader, errorMessage, Resources.MessageBox_Remove, Resources.MessageBox_Later, iconType: MessageBoxIconTypes.Warning);
                if (result == true)
                {
                    // Removal from this prompt uses the no-confirmation leave path, since the user
                    // just answered the prompt.
                    await LeaveTresorSafeAsync(tresorId);
                }
            }
            else if (state.State == TresorState.Types.State.Revoked)
            {
                string errorMessage = Smart.Format(Resources.TresorInvitation_RevokedErrorDescription, state.Name, state.GetInviterName() ?? Resources.TresorInvitation_ExpiredErrorDefaultInviter);
                var result = await _dialogService.ShowMessageAsync(Resources.TresorInvitation_RevokedErrorHeader, errorMessage, Resources.MessageBox_Remove, Resources.MessageBox_Later, iconType: MessageBoxIconTypes.Warning);
                if (result == true)
                {
                    await LeaveTresorSafeAsync(tresorId);
                }
            }
            else
            {
                // Any other state, such as pending, opens the info dialog with acceptance enabled
                // and the sync dialog off.
                navigationParameter = new MoreInvitationInfoViewModelNavigationParameter
                {
                    TresorName = state.Name,
                    TresorId = tresorId,
                    InviterName = state.GetInviterName(),
                    InviterEmail = state.InviterEmail,
                    InvitationRole = state.Permission.ToRoles(),
                    OptionalShareMessage = state.InviteMessage,
                    CanAccept = true,
                    State = state.State,
                    IsDataLocationVisible = IsMultiLocationActive(),
                    DataLocation = state.GetLocalizedDataCenterName(),
                    DataLocationFlag = state.GetDataCenterFlag(),
                    ShowSyncDialog = false
                };
                await _dialogService.ShowDialogAsync<MoreInvitationInfoViewModel>(navigationParameter);
            }
        }

        /// <summary>
        /// Returns true when cached tresors span more than one data center. Empty ids do not count:
        /// {"eu", "us", ""} gives 2 and true, {"eu", ""} gives 1 and false.
        /// </summary>
        public bool IsMultiLocationActive()
        {
            var dataCenters = _coreService.Cache.Tresors.Select(x => x.Value.Proto.DatacenterId).Distinct().ToList();
            // Remove deletes one occurrence, which suffices because Distinct left at most one
            // empty string.
            dataCenters.Remove(string.Empty);
            return dataCenters.Count > 1;
        }

        /// <summary>
        /// Empties a tresor's trash after a policy check and a confirmation. The deletion itself
        /// runs inside the progress dialog.
        /// </summary>
        public async Task EmptyTrashAsync(TresorId tresorId, MetricsSource metricsSource = MetricsSource.Unknown)
        {
            if (!_coreService.Cache.Tresors.TryGetValue(tresorId, out var tresor))
                return;

            // The policy alert here repeats ShowPermanentDeletionPolicyErrorDialogAsync inline: it
            // logs the same metric and shows the same dialog.
            if (_coreService.Cache.UserspaceState.CanDeletePermanently == Error.Types.ErrorCode.Policy)
            {
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.PermanentDeletionPolicy_AlertShown,
                    new Dictionary<string, string>
                    {
                        {"source", metricsSource.SourceToString()},
                        {"tresor", true.ToMetricsBool()}
                    });

                await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.PermanentDeletionPolicy_DialogTitle,
                    Resources.MessageBox_OK,
                    MessageBoxIconTypes.Error,
                    Error.Types.ErrorCode.NoError,
                    false, Resources.PermanentDeletionPolicy_DialogMessage);
                return;
            }

            string additionText = "";
            // More than one ready member adds the shared-tresor warning, with a leading space so
            // it joins the description sentence.
            if (tresor.Proto.ReadyMemberCount > 1)
            {
                additionText = " " + Resources.Trash_EmptyTrashConfirm_DescriptionAdditionIfShared;
            }

            var result = await _dialogService.ShowMessageAsync(
                Smart.Format(Resources.Trash_EmptyTrashConfirm_Header, tresor.Proto.Name),
                Smart.Format(Resources.Trash_EmptyTrashConfirm_Description, tresor.Proto.Name) + additionText,
                Resources.Trash_EmptyTrashConfirm_ApplyButton,
                Resources.MessageBox_Cancel, iconType: MessageBoxIconTypes.Warning);

            if (result != true) //we care only 1 options
                return;

            // The progress view model performs the EmptyTrash operation. Items is null and the
            // source path is the root because the whole trash is the target.
            var confirmAndProgressVm = SimpleIoc.Default.GetNewInstance<ConfirmAndProgressViewModel>();
            var confirmAndProgressNavParam = new ConfirmAndProgressModelInputParameters()
            {
                Items = null,
                SourceDirRelPath = "",
                TresorId = tresorId,
                OperationType = ConfirmAndProgressOperationType.EmptyTrash,
            };

            // The callback ignores the start notification and detaches itself by nulling the
            // property once emptying reports false.
            confirmAndProgressVm.EmptyingTrash = (trId, emptying) =>
            {
                if (emptying)
                {
                    return;
                }

                confirmAndProgressVm.EmptyingTrash = null;
            };

            // The close button is hidden, so the dialog cannot be dismissed from it while the
            // operation runs.
            await _dialogService.ShowDialogAsync(confirmAndProgressVm, new DialogParameters { IsCloseVisible = false }, confirmAndProgressNavParam);
        }

        /// <summary>
        /// Opens the tresor's activity wall in a fresh view model, using a dialog with no
        /// surrounding margin.
        /// </summary>
        public async Task OpenActivityWallAsync(TresorId tresorId)
        {
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Tresor_ActivityScreen);

            var navParam = new ActivityWallModelInputParameters
            {
                TresorId = tresorId
            };
            var activityWallVm = SimpleIoc.Default.GetNewInstance<ActivityWallViewModel>();

            await _dialogService.ShowDialogAsync(activityWallVm, new DialogParameters { NoContentAroundMargin = true }, navParam);
        }

        /// <summary>
        /// Opens the selective-sync dialog preloaded with the tresor's current rules and whether
        /// sync was on. Ids not in the cache are ignored.
        /// </summary>
        public async Task SelectiveSyncAsync(TresorId tresorId)
        {
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v3_SelectiveSync_WindowOpened);

            if (!_coreService.Cache.Tresors.ContainsKey(tresorId))
                return;

            var tresor = _coreService.Cache.Tresors[tresorId];

            // Result here is a field of the awaited core response, which may be null; the
            // null-conditional below covers that case.
            var selectiveSyncRules = (await _coreService.Core.GetSelectiveSyncRulesAsync(tresorId)).Result;
            // A rule list that is null or empty means no previous configuration, so the dialog
            // gets null instead of an empty rule set.
            var previousHasConfig = selectiveSyncRules?.Rule != null && selectiveSyncRules.Rule.Count > 0;
            IModelInputParameters navParam = new SelectiveSyncModelInputParameters()
            {
                TresorId = tresorId,
                HasPreviousConfig = previousHasConfig,
                PreviousConfig = previousHasConfig ? selectiveSyncRules : null,
                PreviouslySyncWasOn = tresor.Proto.SyncIsOn()
            };

            var selSyncVm = SimpleIoc.Default.GetNewInstance<SelectiveSyncViewModel>();

            await _dialogService.ShowDialogAsync(selSyncVm, new DialogParameters(), navParam);
        }

        /// <summary>
        /// Pins or unpins a tresor. When the tresor came from a transfer, the transfer is
        /// acknowledged in the same step.
        /// </summary>
        public async Task SetIsPinnedAsync(TresorId tresorId, bool isPinned)
        {
            ExtendedMetricsType extendedMetrics = isPinned ? ExtendedMetricsType.ExtendedMetrics_Tresor_Pin : ExtendedMetricsType.ExtendedMetrics_Tresor_Unpin;
            UserSessionLogger.Instance.LogMetricAlways(extendedMetrics);
            if (!_coreService.Cache.Tresors.TryGetValue(tresorId, out var tresor))
                return;

            string resMessage;

            try
            {
                await _coreService.Core.SetTresorPinStatusAsync(tresorId, isPinned);

                // A non-empty TransferredFromEmail marks a transferred tresor; pinning or
                // unpinning also acknowledges that transfer.
                if (!string.IsNullOrEmpty(tresor.Proto.TransferredFromEmail))
                {
                    await _coreService.Core.AckTresorTransferAsync(tresor);
                }
            }
            catch (Exception)
            {
                // A failure of either call shows a fixed English toast and is not logged.
                string msg = isPinned ? "Failed to pin tresor" : "Failed to unpin tresor";
                _toastManager.ShowToastNotification(msg, MessageBoxIconTypes.Error);
                return;
            }

            resMessage = isPinned ? Resources.Toast_TresorPinned : Resources.Toast_TresorUnpinned;
            _toastManager.ShowToastNotification(resMessage.FormatSmart(tresor.Proto.Name), MessageBoxIconTypes.Success);
            // The same InvitationAccepted message used after accepting an invitation is sent here,
            // carrying the cached tresor wrapper.
            Messenger.Default.Send(new InvitationAccepted(tresor));
        }

        /// <summary>
        /// Acknowledges a tresor transfer. The metric is logged only on success, and the toasts go
        /// through the static ToastManager instance, not the injected one.
        /// </summary>
        public async Task AckTransferAsync(TresorId tresorId)
        {
            if (!_coreService.Cache.Tresors.TryGetValue(tresorId, out var tresor))
                return;

            try
            {
                await _coreService.Core.AckTresorTransferAsync(tresor);
                UserSessionLogger.Instance.LogMetricAlways(
                    ExtendedMetricsType.ExtendedMetrics_Tresor_Ack_Tresor);
            }
            catch (Exception)
            {
                ToastManager.Instance.ShowToastNotification(Resources.Toast_AckTransferFailed, MessageBoxIconTypes.Error);
                return;
            }
            ToastManager.Instance.ShowToastNotification(Resources.Toast_AckTransferSuccessful.FormatSmart(tresor.Proto.Name), MessageBoxIconTypes.Success);
        }

        /// <summary>
        /// Renames through a dialog. Users who cannot edit get a GuiException that the caller must
        /// handle, and the cache indexer requires the id to be present.
        /// </summary>
        public async Task RenameTresorAsync(TresorId tresorId)
        {
            var tresor = _coreService.Cache.Tresors[tresorId];

            if (!tresor.Proto.CanEdit)
            {
                throw new GuiException(Resources.Tresor_Rename_ErrorTitle_Single,
                    Resources.Tresor_Rename_Error_Viewer);
            }

            if (tresor == null)
            {
                await App.Current.Logger.LogErrorAsync("Tresor with id was null to rename!");
                return;
            }

            var navParam = new RenameTresorViewModelNavigationParameter()
            {
                OldTresorName = tresor.Proto.Name,
                Permission = tresor.Proto.Permission,
                IsShared = tresor.Proto.IsThisShared(),
                CanMove = tresor.Proto.CanMove,
                IsSubtresor = tresor.Proto.IsSubtresor,
                TresorId = tresorId,
                IsDataRoom = tresor.Proto.IsDataRoom
            };
            var renameTresorVm = SimpleIoc.Default.GetNewInstance<RenameTresorViewModel>();


            // The dialog gets null instead of a DialogParameters instance, unlike the other
            // dialogs in this class.
            var res = await _dialogService.ShowDialogAsync(renameTresorVm, null, navParam);

            if (res != true)
                return;

            string newName = renameTresorVm.NewTresorName;
            bool renameForAll = renameTresorVm.RenameForAll;

            // An empty name from the dialog shows an error without calling the core.
            if (string.IsNullOrEmpty(newName))
            {
                await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.Tresor_Rename_EmptyName, Resources.MessageBox_OK, MessageBoxIconTypes.Error, Error.Types.ErrorCode.NoError, false);
                return;
            }

            try
            {
                // A real rename happens when the user chose to rename for everyone, or when
                // neither this tresor nor any child is shared; a local choice on a shared tree
                // sets an alias through AliasTresorAsync instead.
                if (renameForAll)
                {
                    await _coreService.Core.RenameTresorAsync(tresorId, newName);
                }
                else
                {
                    if (tresor.Proto.IsThisOrAnyChildShared())
                    {
                        await _coreService.Core.AliasTresorAsync(tresorId, newName);
                    }
                    else
                    {
                        await _coreService.Core.RenameTresorAsync(tresorId, newName);
                    }
                }

                _toastManager.ShowToastNotification(Smart.Format(WinGuiV5.Properties.Resources.Toast_TresorRename, newName), MessageBoxIconTypes.Success);

                // After a successful rename, OS-side state is refreshed on the GUI thread and the
                // search use case is reloaded.
                await DispatcherExtensions.RunOnGuiAsync(async () =>
                {
                    await _mainService.MainModel.RefreshOsSpecificStuffAsync(syncCheckInParallel: false);
                });

                SimpleIoc.Default.GetInstance<SearchUseCase>().Reload();
            }
            catch (CoreException ex)
            {
                // Core failures pass their error code to the dialog; other exceptions pass
                // NoError. Both kinds are logged.
                await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.Tresor_Rename_UnknownError, Resources.MessageBox_OK, MessageBoxIconTypes.Error, ex.GetErrorCodeOrNoError(), true);
                await App.Current.Logger.LogErrorAsync("Rename tresor error", ex);
            }
            catch (Exception ex)
            {
                await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.Tresor_Rename_UnknownError, Resources.MessageBox_OK, MessageBoxIconTypes.Error, Error.Types.ErrorCode.NoError, true);
                await App.Current.Logger.LogErrorAsync("Rename tresor error", ex);
            }
        }

        /// <summary>
        /// Deletes a tresor permanently after a policy check and a confirmation. Errors from the
        /// removal go to a DeleteTresorErrorHandler built with the metrics source.
        /// </summary>
        public async Task RemoveTresorAsync(TresorId tresorId, MetricsSource metricsSource)
        {
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Tresor_DeleteTresor);

            if (!_coreService.Cache.Tresors.TryGetValue(tresorId, out var tresor))
                return;

            if (_coreService.Cache.UserspaceState.CanDeletePermanently == Error.Types.ErrorCode.Policy)
            {
                await ShowPermanentDeletionPolicyErrorDialogAsync(metricsSource);
                return;
            }

            // ShowSomeQuestionDialogAsync returns a plain bool, so any answer other than the
            // delete button stops here.
            var result = await MessageBoxShows.ShowSomeQuestionDialogAsync(
                    Smart.Format(Resources.Tresor_DeletePermanentlyTitle, tresor.Proto.Name),
                    Resources.Trash_PermanentlyDeleteButton,
                    Resources.MessageBox_Cancel,
                    MessageBoxIconTypes.Warning,
                    Resources.Tresor_DeletePermanentlyDesc + Environment.NewLine +
                    Resources.PermDelete_DifferentDevices,
                    false,
                    Error.Types.ErrorCode.NoError,
                    Resources.Tresor_DeletePermanentlyWarning);

            if (!result)
                return;

            await ErrorHandlerUtils.HandleExceptionsAsync(async () =>
            {
                // deleteSyncPath is false, and the success toast is shown only if the removal
                // returned without throwing.
                await RemoveTresorSilentlyAsync(tresorId, false);
                _toastManager.ShowToastNotification(SmartFormat.Smart.Format(WinGuiV5.Properties.Resources.Toast_TresorDeleted, tresor.Proto.Name), MessageBoxIconTypes.Success);
            }, new DeleteTresorErrorHandler(metricsSource));
        }

        /// <summary>
        /// Leaves a tresor after a state-specific confirmation. The view is released first, then
        /// the core leaves, and a TresorLeft message is sent.
        /// </summary>
        public async Task LeaveTresorAsync(TresorId tresorId)
        {
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Tresor_LeaveTresor);
        
            if (!_coreService.Cache.Tresors.TryGetValue(tresorId, out var tresor))
                return;

            // The message is built up front because it needs the ContainerId, read from the cache
            // entry while it is still available.
            var tresorLeftMessage = new TresorLeft(tresorId, tresor.Proto.ContainerId);

            string confirmText = string.Empty;
            string yesText = Resources.MessageBox_Remove;
            string extraInfo = Resources.Tresor_FiredOrDeleted_RemoveConfirmDescription;

            // The state picks the wording. Fired, removed, rejected and user-removed tresors share
            // one text; revoked and expired have their own; pending and ok use the leave text,
            // button and description. Any other state keeps an empty title with the Remove button.
            switch (tresor.Proto.State)
            {
                case TresorState.Types.State.Fired:
                case TresorState.Types.State.Removed:
                case TresorState.Types.State.Rejected:
                case TresorState.Types.State.UserRemoved:
                    confirmText = Resources.Tresor_FiredOrDeleted_LeaveConfirm.FormatSmart(tresor.Proto.Name);
                    break;

                case TresorState.Types.State.Revoked:
                    confirmText = Resources.InvitationTresor_Revoked;
                    break;

                case TresorState.Types.State.Expired:
                    confirmText = Resources.InvitationTresor_Expired;
                    break;

                case TresorState.Types.State.Pending:
                case TresorState.Types.State.Ok:
                    confirmText = Resources.Tresor_LeaveConfirm.FormatSmart(tresor.Proto.Name);
                    yesText = Resources.Tresor_Leave;
                    extraInfo = Resources.Tresor_LeaveConfirmDescription;
                    break;
            }

            bool? removeResult = await _dialogService.ShowMessageAsync(
            confirmText,
            extraInfo,
            okText: yesText,
            cancelText: Resources.MessageBox_Cancel,
            iconType: MessageBoxIconTypes.Warning);

            if (removeResult != true)
                return;

            try
            {
                // If releasing the UI throws, the failure is logged and the core leave is not
                // attempted.
                await ReleaseTresorAsync(tresorId);
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync("Failed to leave tresor.", ex);
                return;
            }

            try
            {
                await _coreService.Core.LeaveTresorAsync(tresorId);
                _toastManager.ShowToastNotification(Smart.Format(WinGuiV5.Properties.Resources.Toast_TresorLeave, tresor.Proto.Name), MessageBoxIconTypes.Success);
                // TresorLeft is sent only after the core call succeeds.
                Messenger.Default.Send(tresorLeftMessage);
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync("Failed to leave tresor (or fired or deleted).", ex);
                // The failure toast uses a literal English format string filled with the tresor
                // name.
                _toastManager.ShowToastNotification("Failed to leave {0}".FormatSmart(tresor.Proto.Name), MessageBoxIconTypes.Error);
            }
        }

        /// <summary>
        /// Leaves a tresor without confirmation, for prompts that already asked. The name is read
        /// before leaving so the toast can still show it, and a core failure is shown on the GUI
        /// thread. Only CoreException is caught; other exceptions reach the awaiting caller.
        /// </summary>
        private async Task LeaveTresorSafeAsync(TresorId tresorId)
        {
            await Task.Run(async () =>
            {
                string tresorName = _coreService.Cache.Tresors.TryGetValue(tresorId, out var tr) ? tr.Proto.Name : null;

                try
                {
                    await _coreService.Core.LeaveTresorAsync(tresorId);
                    if (!string.IsNullOrEmpty(tresorName)) //toast just when we know the name
                    {
                        _toastManager.ShowToastNotification(Smart.Format(WinGuiV5.Properties.Resources.Toast_TresorLeave, tresorName), MessageBoxIconTypes.Success);
                    }
                }
                catch (CoreException cex)
                {
                    await DispatcherExtensions.RunOnGuiAsync(() =>
                    {
                        MessageBoxShows.ShowUnknownErrorDialog(Resources.Invitation_DeclineFailed, Resources.MessageBox_OK, MessageBoxIconTypes.Error, cex.GetErrorCodeOrNoError(), true);
                    });
                }
            });
        }

        /// <summary>
        /// Removes a tresor without any dialog. The view is released first, then the core deletes
        /// it with the given stop-syncing option; onlyIfEmpty selects the OnlyIfEmpty criterion.
        /// Exceptions go to the caller.
        /// </summary>
        public async Task RemoveTresorSilentlyAsync(TresorId tresorId, bool deleteSyncPath = false,
            bool onlyIfEmpty = false)
        {
            await ReleaseTresorAsync(tresorId);

            await _coreService.Core.DeleteTresorAsync(tresorId,
                new StopSyncing() { DeleteSyncPath = deleteSyncPath },
                onlyIfEmpty
                    ? Zenlavo.AsyncApi.Messages.DeleteTresor.Types.DeletionCritera.OnlyIfEmpty
                    : Zenlavo.AsyncApi.Messages.DeleteTresor.Types.DeletionCritera.None);
        }

        /// <summary>
        /// Opens the dialog for resolving invalid file names, grouping every invalid-name transfer
        /// of the tresor into one error entry.
        /// </summary>
        public async Task ResolveInvalidCharactersAsync(TresorId tresorId)
        {
            var invalidCharacterTransfers = await GetInvalidCharacterTransfersAsync(tresorId);
            if (invalidCharacterTransfers == null || invalidCharacterTransfers.Count == 0)
                return;
            // The first transfer creates the entry. The loop starts at index 1 so that this
            // transfer is not added twice; with three transfers, the entry is made from the first
            // and two occurrences are added.
            ProtoWrapper<TransferState> transfer = invalidCharacterTransfers.First();

            FilesInErrorType invalids = new FilesInErrorType(tresorId, KnownSyncFilesInErrorTypes.InvalidRelPath,
                transfer.Proto.Error.Code, transfer.Proto.RelPath, transfer.Proto.IsDirectory, transfer.Id2, true, false,
                transfer.Proto.ValidationErrors, transfer.Proto.Error.Cause?.Message);
            for (int i = 1; i < invalidCharacterTransfers.Count; i++)
            {
                ProtoWrapper<TransferState> t = invalidCharacterTransfers[i];
                invalids.AddOccurence(t.Proto.RelPath, t.Id2, t.Proto.IsDirectory, t.Proto.ValidationErrors, t.Proto.Error.Cause?.Message);
            }

            // The count is read after the loop, so it covers all occurrences added above.
            var resolveInvalidVm = new ResolveInvalidNamesModelInputParameters()
            {
                Invalids = invalids,
                TresorId = tresorId,
                RealInvalidItemCount = invalids.ErrorFileCount
            };

            await _dialogService.ShowDialogAsync<ResolveInvalidNamesViewModel>(resolveInvalidVm);
        }

        /// <summary>
        /// Opens the tresor in the OS file manager. A non-syncing tresor opens its drive path when
        /// a drive type is available; otherwise the sync folder opens if it exists, and a missing
        /// folder leads to the path-lost dialog.
        /// </summary>
        public async Task OpenInFileExplorerAsync(TresorId tresorId)
        {
            if (!_coreService.Cache.Tresors.TryGetValue(tresorId, out var tresor))
                return;

            // A tresor that is not syncing but has a current drive type opens its drive root, from
            // an empty relative path.
            if (!tresor.Proto.SyncIsOn() && _driveService.GetCurrentDriveType() != null)
            {
                CommonUtils.ProcessStart(_driveService.GetDrivePathForRelPath(tresorId, "", ""));
                return;
            }

            string path = tresor.Proto.SyncPathNonUnc();
            if (Directory.Exists(path))
            {
                CommonUtils.ProcessStart(path);
                return;
            }

            // The cloud browser opens only when the path-lost flow returns false, that is when the
            // user chose to do nothing or the tresor has left the cache.
            if (!await SolvePathNotFoundAsync(tresorId, path))
                await _cloudBrowserService.OpenCloudBrowserAsync(tresorId);
        }

        /// <summary>
        /// Returns the first cached tresor of the chunk-upload special type, or the default id when
        /// there is none.
        /// </summary>
        public TresorId GetOtherUploadsTresorId()
        {
            return _coreService.Cache.Tresors.FirstOrDefault(x => x.Value.Proto.SpecialTresorType == TresorState.Types.SpecialTresorType.SpecialChunkUpload).Key;
        }

        /// <summary>
        /// Returns the main user machine backups tresor, or the default id when there is none;
        /// CreateRootTresorIfNeededAsync treats default as absent.
        /// </summary>
        public TresorId GetRootTresorId()
        {
            return _coreService.Cache.Tresors.FirstOrDefault(x =>
                x.Value.Proto.SpecialTresorType == TresorState.Types.SpecialTresorType.MainUserMachineBackups).Key;
        }

        /// <summary>
        /// Asks the core to create or get the backup root tresor when none is cached. A null cache
        /// or userspace state makes the comparison unequal to NoError, so nothing is created.
        /// </summary>
        public async Task CreateRootTresorIfNeededAsync()
        {
            // if root tresor exists or not entitled to have a root tresor, stop there
            if (GetRootTresorId() != default ||
                _coreService.Cache?.UserspaceState?.CanCreateTresor != Error.Types.ErrorCode.NoError)
            {
                return;
            }
            try
            {
                // Any failure schedules one retry. The timer's period of -1 makes it fire only
                // once, 600000 ms (10 minutes) later.
                await _coreService.Core.CreateOrGetSpecialTresorAsync(TresorState.Types.SpecialTresorType.MainUserMachineBackups);
            }
            catch
            {
                // if it failed, try again later after 10 minutes
                _retryCreateRootTresorTimer =
                    new Timer(CreateRootTresorIfNeeded, null, (int)TimeSpan.FromMinutes(10).TotalMilliseconds, -1);
            }
        }

        /// <summary>
        /// Timer callback, run on a pool thread. It disposes and clears its own timer before
        /// restarting the check without awaiting it, so a new failure can set a fresh timer.
        /// </summary>
        private void CreateRootTresorIfNeeded(object state)
        {
            _retryCreateRootTresorTimer?.Dispose();
            _retryCreateRootTresorTimer = null;
            TaskUtilities.FireAndForgetQuietAsync(CreateRootTresorIfNeededAsync());
        }

        /// <summary>
        /// Opens the advanced restore dialog. The DialogParameters instance is kept so that
        /// WasClosed can be read afterwards to log the modal-closed event.
        /// </summary>
        public async Task AdvancedRestoreDeletedItemsAsync(TresorId id, MetricsSource metricsSource)
        {
            var vm = SimpleIoc.Default.GetNewInstance<AdvancedRestoreDeletedItemsViewModel>();
            DialogParameters dialogPars = new DialogParameters();

            var nav = new AdvancedRestoreDeletedItemsViewModel.Parameters
            {
                TresorId = id,
                MetricsSource = metricsSource
            };
            await _dialogService.ShowDialogAsync(vm, dialogPars, nav);

            if (dialogPars.WasClosed)
                await vm.LogBatchItemsRestoreModalClosedEventAsync();
        }

        /// <summary>
        /// Shared by both create methods. It logs a started metric, stops on a policy conflict with
        /// no finished metric and a default id, otherwise shows the create dialog and logs finished
        /// with a cancel flag. The id is read from the view model whatever the dialog result was.
        /// </summary>
        private async Task<TresorId> CreateTresorInnerAsync(bool isSilent, bool isV3, string mandatoryFolderPath, bool isCreateAndShare, MetricsSource source)
        {
            var metricsLogger = SimpleIoc.Default.GetInstance<UserSessionLogger>();
            metricsLogger.LogMetricAlways(ExtendedMetricsType.NewFolderStarted, new Dictionary<string, string>() { { "source", source.SourceToString() }, { "is_tresor", true.ToMetricsBool() } });

            // The view model is created before the policy check, so a new instance is made even
            // when the dialog is never shown.
            var createTresorVM = SimpleIoc.Default.GetNewInstance<ViewModel.CreateTresorViewModel>();
            if (_coreService.Cache.UserspaceState.CanCreateTresor == Error.Types.ErrorCode.Policy)
            {
                await _dialogService.ShowMessageAsync(Resources.Tresor_Create_PolicyConflict, Resources.Tresor_Create_PolicyConflictDesc, Resources.MessageBox_OK, null, Error.Types.ErrorCode.Policy, false, false, null, null, MessageBoxIconTypes.Error);
                return default;
            }
            var result = await _dialogService.ShowDialogAsync(createTresorVM,
                new DialogParameters(),
                new CreateTresorNavigationParameter()
                {
                    IsSilent = isSilent,
                    MandatoryFolderPath = mandatoryFolderPath,
                    IsCreateAndShare = isCreateAndShare,
                    IsV3 = isV3
                });
            // Anything other than a true result, including null, counts as canceled in the
            // finished metric.
            metricsLogger.LogMetricAlways(ExtendedMetricsType.NewFolderFinished, new Dictionary<string, string>()
            {
                { "is_tresor", true.ToMetricsBool()},
                {
                    "is_canceled", (!(result == true)).ToMetricsBool()
                }
            });
            return createTresorVM.NewTresorId;
        }

        /// <summary>
        /// Shows the sync-issues dialog for the tresor, passing the id as its parameter.
        /// </summary>
        public async Task ShowSyncIssuesAsync(TresorId tresorId)
        {
            await _dialogService.ShowDialogAsync<TresorIssuesViewModel>(tresorId);
        }

        /// <summary>
        /// Closes the sync-issues dialogs. With syncIssueCheck set, they close only once no
        /// invalid-name transfers remain; an id not in the cache yields an empty list, so the
        /// dialogs close.
        /// </summary>
        public async Task CloseSyncIssuesDialogAsync(TresorId tresorId, bool syncIssueCheck = false)
        {
            bool closeDialog = !syncIssueCheck;
            if(!closeDialog)
                closeDialog = (await GetInvalidCharacterTransfersAsync(tresorId)).Count == 0;

            if(closeDialog)
                _dialogService.CloseAllDialogs(typeof(TresorIssuesViewModel), false);
        }

        /// <summary>
        /// Builds the top-level folders that contain visible, ok subfolder tresors (those with a
        /// non-empty ParentPath). It gives one entry per container and first path segment; for
        /// example, "Projects/A" and "Projects/B" in one container give a single "Projects" folder.
        /// </summary>
        public IEnumerable<SubfolderRootFolderViewModel> GetSubfolderParentFolders()
        {
            var subfolderTresors = _coreService.Cache.Tresors.Values.Where(tresor =>
                !string.IsNullOrEmpty(tresor.Proto.ParentPath) && tresor.Proto.State == TresorState.Types.State.Ok && !tresor.Proto.IsHidden);

            var rootFolders = new List<SubfolderRootFolderViewModel>();
            var rootFolderKeys = new Dictionary<string, Tuple<string, string>>();
            foreach (var tresor in subfolderTresors)
            {
                string rootFolderName = RelPathUtils.GetAllRelPathElements(tresor.Proto.ParentPath)[0];
                // The key joins container id and folder name, so repeats in the same container
                // overwrite one another and each pair appears once.
                rootFolderKeys[tresor.Proto.ContainerId + rootFolderName] = Tuple.Create(tresor.Proto.ContainerId, rootFolderName);
            }

            rootFolders.AddRange(rootFolderKeys.Select(idToName => new SubfolderRootFolderViewModel(idToName.Value.Item1, idToName.Value.Item2, false)));
            return rootFolders;
        }

        /// <summary>
        /// Lists what sits directly under relPath in a container. Tresors whose parent is exactly
        /// relPath appear as tresor items; deeper ones produce a single folder for their next path
        /// segment.
        /// </summary>
        public IEnumerable<ICloudBrowserItemViewModel> GetSubfolderParentChildren(string containerId, string relPath)
        {
            var containerTresors = _coreService.Cache.Tresors.Values.Where(tr =>
                tr.Proto.ContainerId.Equals(containerId) && tr.Proto.State == TresorState.Types.State.Ok && !tr.Proto.IsHidden).ToList();

            var children = new List<ICloudBrowserItemViewModel>();
            foreach (var tresor in containerTresors)
            {
                if (tresor.Proto.ParentPath.Equals(relPath))
                {
                    children.Add(new TresorViewModel2(tresor));
                }
                else if (tresor.Proto.ParentPath.StartsWith(relPath + "/"))
                {
                    var parentPathElements = RelPathUtils.GetAllRelPathElements(tresor.Proto.ParentPath);
                    var relPathElements = RelPathUtils.GetAllRelPathElements(relPath);
                    // The segment right after relPath names the intermediate folder. For relPath
                    // "Projects" and parent "Projects/A/B", the elements are [Projects, A, B],
                    // relPath has 1 element, so the name is "A" and the folder is "Projects/A".
                    string name = parentPathElements[relPathElements.Count];
                    // Each intermediate folder name is added once, even when several nested
                    // tresors pass through it.
                    if (!children.Any(x => x.Name.Equals(name)))
                    {
                        var subfolder = new SubfolderRootFolderViewModel(containerId, RelPathUtils.Combine(relPath, name), false);
                        children.Add(subfolder);
                    }
                }
            }

            return children;
        }

        /// <summary>
        /// Returns the visible, ok tresors of a container whose parent path is relPath or lies
        /// below it; the equality test here ignores case.
        /// </summary>
        public IEnumerable<ProtoWrapper<TresorState>> GetSubfolderParentTresors(string containerId, string relPath)
        {
            return _coreService.Cache.Tresors.Values.Where(tr =>
                tr.Proto.ContainerId.Equals(containerId) && !tr.Proto.IsHidden && tr.Proto.State == TresorState.Types.State.Ok &&
                (RelPathUtils.IsParentOf(relPath, tr.Proto.ParentPath) || tr.Proto.ParentPath.Equals(relPath, StringComparison.OrdinalIgnoreCase)));
        }

        /// <summary>
        /// Stops the policy timer if it is running and disposes any pending retry timer.
        /// </summary>
        public void Dispose()
        {
            if (_policyHandlingtimer.IsEnabled)
            {
                _policyHandlingtimer.Stop();
            }

            _retryCreateRootTresorTimer?.Dispose();
        }

        /// <summary>
        /// Logs the permanent-deletion policy metric for the given source and shows the policy
        /// dialog; RemoveTresorAsync calls it when policy forbids permanent deletion.
        /// </summary>
        public async Task ShowPermanentDeletionPolicyErrorDialogAsync(MetricsSource metricSource)
        {
            UserSessionLogger.Instance.LogMetricAlways(
                ExtendedMetricsType.PermanentDeletionPolicy_AlertShown,
                new Dictionary<string, string>
                {
                    {"source", metricSource.SourceToString()},
                    {"tresor", true.ToMetricsBool()}
                });

            await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.PermanentDeletionPolicy_DialogTitle,
                Resources.MessageBox_OK,
                MessageBoxIconTypes.Error,
                Error.Types.ErrorCode.NoError,
                false,
                Resources.PermanentDeletionPolicy_DialogMessage);
        }

        /// <summary>
        /// Lets the user decide what to do about a missing sync folder. Disconnect or reconnect
        /// gives true; do nothing, or a tresor that is not cached, gives false.
        /// </summary>
        private async Task<bool> SolvePathNotFoundAsync(TresorId tresorId, string path)
        {
            if (!_coreService.Cache.Tresors.TryGetValue(tresorId, out var tresor))
                return false;

            var pdplusVm = new PathLostViewModelNavigationParameter { NonExistentPath = path, TresorName = tresor.Proto.Name };
            var plVm = SimpleIoc.Default.GetNewInstance<PathLostViewModel>();
            // CanClose is false, so the dialog ends only through one of its commands.
            await _dialogService.ShowDialogAsync(plVm, new DialogParameters() { CanClose = false}, pdplusVm);
            switch (plVm.CommandResult)
            {
                case PathLostResult.DisconnectTresor:
                    // The local function is declared in the first case but is in scope for the
                    // whole switch block, so the reconnect case below can also use it.
                    async Task<bool> Action()
                    {
                        try
                        {
                            // Stopping runs on a pool thread. A CoreException is shown with its
                            // error code and gives false, which makes a reconnect stop before it
                            // starts syncing.
                            await Task.Run(async () => { await _coreService.Core.StopSyncingAsync(tresorId); });
                            return true;
                        }
                        catch (CoreException e)
                        {
                            await _dialogService.ShowMessageAsync(Resources.Tresor_SyncOffFailed, null, Resources.MessageBox_OK, null, e.GetErrorCodeOrNoError(), true, false, null, null, MessageBoxIconTypes.Error);
                            return false;
                        }
                    }

                    // The disconnect case ignores the action's result; the method still returns
                    // true.
                    await Action();
                    break;

                case PathLostResult.ReconnectTresor:
                    // Passing the action as the disconnect step means sync is stopped only after
                    // the user accepts the connect dialog.
                    await ConnectTresorWithNewTresorDialogAsync(tresorId, disconnectIfConnect: Action);
                    break;

                case PathLostResult.DoNothing:
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Numbering starts at 2: number 1 or below gives the base path, and 3 gives "base (3)".
        /// </summary>
        private string GetSuggestedPath(string basePath, int number)
        {
            return number <= 1 ? basePath : $"{basePath} ({number})";
        }

        /// <summary>
        /// Prepares and shows the connect dialog. It returns the dialog result and a flag that is
        /// true whenever the dialog produced a non-empty final folder path.
        /// </summary>
        private async Task<Tuple<NewTresorDialogResultOld, bool>> ShowConnectTresorDialogAsync(string tresorName,
            string initialTresorPath, TresorId tresorId, string suggestedMountPath = null,
            Task<Tuple<bool, string>> maybeBetterPath = null, bool isAcceptedInvitation = false,
            List<string> selectiveSyncRelPaths = null, string parentPath = null)
        {
            bool directoryCreated = false;
            // The asynchronous suggestion is applied only when a suggestion task exists and the
            // tresor has no sync path of its own.
            bool shouldUpdate = maybeBetterPath != null && suggestedMountPath == null;
            var connectTresorParam = new ConnectTresorViewModelNavigationParameter()
            {
                ConnectingTresorId = tresorId,
                DefaultTresorFolderLocation = initialTresorPath,
                TresorName = tresorName,
                TresorNameEnabled = false,
                BrowseEnabled = true,
                PathLocked = false,
                SuggestedMountPath = suggestedMountPath,
                SelectiveSyncRelPaths = selectiveSyncRelPaths,
                IsFromAcceptedInvitation = isAcceptedInvitation,
                ParentPath = parentPath
            };

            var connectTresorVm = SimpleIoc.Default.GetNewInstance<ConnectTresorViewModel>();

            if (suggestedMountPath == null)
            {
                await connectTresorVm.FixTresorNameAsync(tresorName);
            }

            // Only a suggestion still running is awaited and applied, since an async method's task
            // reports WaitingForActivation until it finishes; one that has already completed is
            // not read here.
            if (shouldUpdate && maybeBetterPath.Status == TaskStatus.WaitingForActivation)
            {
                // Deconstruction needs a non-null tuple; found is true only when a numbered path
                // such as "Name (2)" was chosen.
                var (found, newPath) = await maybeBetterPath;
                if (found)
                {
                    // Backslashes are replaced with forward slashes before the path goes into the
                    // view model.
                    newPath = newPath.Replace('\\', '/');
                    if (!string.IsNullOrEmpty(newPath))
                    {
                        // The folder is set and checked on a pool thread after a short delay, and
                        // this is awaited before the dialog is shown.
                        await Task.Run(async () =>
                        {
                            await Task.Delay(150); //erre azért volt szükség, mert a dialog async modon jött létre, s emiatt mire betöltődött, addigra a newPath string már tartalmazta a végleges (new) útvonalat
                            connectTresorVm.FolderPath = newPath;
                            await connectTresorVm.CheckFolderNowAsync();
                        });
                    }
                }
            }

            var resultOfNewTresorDialog = await _dialogService.ShowDialogAsync(connectTresorVm, new DialogParameters(), connectTresorParam);
            // The existing-folder metric is logged before CreateDirectory, because afterwards the
            // folder would exist in every case.
            if (Directory.Exists(connectTresorVm.TheFinalFolderPath))
            {
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType
                    .ExtendedMetrics_v2_NewTresor_Location_ExistingFolderSelected);
            }

            if (!string.IsNullOrEmpty(connectTresorVm.TheFinalFolderPath))
            {
                try
                {
                    // CreateDirectory does nothing for a folder that already exists, so the
                    // created metric is also logged in that case.
                    Directory.CreateDirectory(connectTresorVm.TheFinalFolderPath);
                    UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType
                        .ExtendedMetrics_v2_NewTresor_Location_FolderCreated);
                }
                catch (Exception ex)
                {
                    await App.Current.Logger.LogErrorAsync("Failed to create folder for new tresor!", ex);
                }

                // The flag is set even when creation failed and was only logged above.
                directoryCreated = true;
            }

            return new Tuple<NewTresorDialogResultOld, bool>(new NewTresorDialogResultOld(connectTresorVm.TheFinalFolderPath, false,
                connectTresorVm.TresorName, resultOfNewTresorDialog == true, connectTresorVm.TresorCreationEnabled, null), directoryCreated);
        }

        /// <summary>
        /// Suggests a mount folder under localPath named after the tresor, trying the base name and
        /// then "(2)" through "(9)". The first one the core validates as Ok wins. For example, if
        /// the base name and "(2)" are rejected and "(3)" passes, the result is (true,
        /// "&lt;base&gt; (3)").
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
                // When the base path cannot be built, the result is null, not a tuple.
                return null;
            }

            try
            {
                // The loop runs for i from 1 to 9, so at most nine candidates are checked.
                for (int i = 1; i < 10; i++)
                {
                    string currentSuggestedPath = GetSuggestedPath(baseSuggestedPath, i);
                    var validateSyncPathResult = await _coreService.Core.ValidateSyncPathAsync(id, currentSuggestedPath);
                    if (validateSyncPathResult.Result.Result == ValidateSyncPathResultInner.Types.SyncPathResult.Ok)
                        return new Tuple<bool, string>(i > 1, currentSuggestedPath);
                }
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync("Failed to suggest mount path.", ex);
            }

            // If no candidate passes, or validation throws, the base path is returned with found
            // set to false.
            return new Tuple<bool, string>(false, baseSuggestedPath);
        }

        /// <summary>
        /// Appends include rules for the given folders to the tresor's current rules, logging any
        /// failure instead of throwing.
        /// </summary>
        private async Task AddFoldersToSelectiveSyncRulesAsync(TresorId tresorId, string[] relPaths)
        {
            try
            {
                var selectiveSyncResult = await _coreService.Core.GetSelectiveSyncRulesAsync(tresorId);
                // A missing response or rule list leaves the rules unchanged.
                if (selectiveSyncResult?.Result?.Rule == null)
                {
                    return;
                }

                // The rule list from the response is modified in place and then written back
                // whole.
                RepeatedField<Rule> rules = selectiveSyncResult.Result.Rule;

                //By default every directory is included until we explicitly specify some exclusions (selective sync)
                if (selectiveSyncResult.Result.Rule.Count == 0)
                {
                    // An empty rule set means everything is included, so an exclude-all root rule
                    // is added first; otherwise the includes below would narrow nothing.
                    rules.Add(new Rule { RelPath = string.Empty, IsIncluded = false, IsDirectory = true });
                }

                // Empty paths are skipped because an empty RelPath is the root rule.
                foreach (var relPath in relPaths.Where(relPath => !string.IsNullOrEmpty(relPath)))
                {
                    rules.Add(new Rule { RelPath = relPath, IsIncluded = true, IsDirectory = true });
                }

                await _coreService.Core.SetSelectiveSyncRulesAsync(tresorId, rules);
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync($"Couldn't add folder to selective sync rules", ex);
            }
        }

        private void InitPolicyHandling()
        {
            // A DispatcherTimer ticks on the dispatcher of the thread that creates it. This runs
            // from the constructor, so the service must be built on the GUI thread for the ticks
            // and the dialogs they open to work.
            // The first GetInstance is often LoginService's root-tresor task on a pool thread,
            // whose dispatcher never runs; the timer is then made on the GUI thread instead.
            if (App.Current?.Dispatcher?.CheckAccess() == false)
            {
                TaskUtilities.FireAndForgetQuietAsync(DispatcherExtensions.RunOnGuiAsync(InitPolicyHandling));
                return;
            }

            // The interval comes from Consts.SyncPolicyHandlingFrequency.
            _policyHandlingtimer = new System.Windows.Threading.DispatcherTimer
            {
                Interval = Consts.SyncPolicyHandlingFrequency
            };

            // Ticks arrive on the dispatcher thread. Because the handler awaits, a later tick can
            // come in mid-pass, which is why the flag is checked first.
            _policyHandlingtimer.Tick += async (sender, args) =>
            {
                if (!_isPolicyHandlingInProgress)
                {
                    try
                    {
                        _isPolicyHandlingInProgress = true;
                        await HandleSyncPolicyAsync();
                    }
                    catch (Exception ex)
                    {
                        await App.Current.Logger.LogErrorAsync("failed to handle sync policy", ex);
                    }
                    finally
                    {
                        // The finally block clears the flag even when the pass throws, so later
                        // ticks are not blocked for good.
                        _isPolicyHandlingInProgress = false;
                    }
                }
            };

            _policyHandlingtimer.Start();
        }

        /// <summary>
        /// Enforces the sync policy. If the running userspace forbids sync and some tresor is
        /// syncing, it stops all syncing tresors and then shows an upgrade offer to free users or
        /// an unmounted notice to others.
        /// </summary>
        private async Task HandleSyncPolicyAsync()
        {
            // Nothing is done until the userspace state exists and is Running.
            if (_coreService?.Cache?.UserspaceState == null || _coreService.Cache.UserspaceState.State != UserspaceState.Types.State.Running)
                return;

            if (_coreService.Cache.UserspaceState.CanSyncTresors == Error.Types.ErrorCode.NoError)
                return;

            // Once every tresor has stopped, later ticks return here, so the dialogs below appear
            // once per violation instead of on every tick.
            if (!_coreService.Cache.Tresors.Values.Any(tresor => tresor.Proto.SyncIsOn()))
                return;

            //stop syncing
            foreach (var tresor in _coreService.Cache.Tresors.Values)
            {
                if (tresor.Proto.SyncIsOn())
                    try
                    {
                        // The first stop failure is logged and ends the pass without a dialog; the
                        // tresors not yet reached keep syncing until a later tick.
                        await _coreService.Core.StopSyncingAsync(tresor.TresorId);
                    }
                    catch (Exception ex)
                    {
                        await App.Current.Logger.LogErrorAsync("Failed to unmount tresor when sync policy was hit!", ex);
                        return;
                    }
            }

            // The main window is brought forward so that the dialog that follows is visible.
            App.Current.MainWindow.ShowAndActivate();

            // Free subscriptions get the upgrade offer; any other subscription gets the unmounted
            // notice.
            if (_coreService.Cache.UserspaceState.SubscriptionType == UserspaceState.Types.SubscriptionType.Free)
            {
                var upgradePerformed = await MessageBoxShows.ShowUpgradeToProDialogAsync(Resources.SyncPolicy_CannotSyncBasicHeader,
                    Resources.SyncPolicy_CannotSyncBasicBody, Resources.MessageBox_Upgrade, Resources.MessageBox_Later);

                if (upgradePerformed)
                {
                    await CommonUtils.NavigateToUpgradeSiteAsync(_userSpecificObjectsService.UserSpecificObjects.Global, UpgradeMetricsType.UpgradeMetrics_General);
                }
                return;
            }

            await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.SyncPolicy_TresorsUnmountedHeader, Resources.MessageBox_OK, MessageBoxIconTypes.Error, Error.Types.ErrorCode.NoError, false, Resources.SyncPolicy_TresorsUnmountedBody);
        }

        /// <summary>
        /// Returns the tresor's transfers in the sync group whose error is InvalidRelPath. An id
        /// not in the cache gives an empty list, and transfers with a null Error are skipped.
        /// </summary>
        private async Task<List<ProtoWrapper<TransferState>>> GetInvalidCharacterTransfersAsync(TresorId tresorId)
        {
            if (!_coreService.Cache.Tresors.TryGetValue(tresorId, out var tresor))
                return new List<ProtoWrapper<TransferState>>();

            var invalidCharacterTransfers = await _coreService.Core.GetTransferStatesAsync(tresorId, tresor.Proto.SyncTransferGroupIdWrapper);
            return invalidCharacterTransfers
                .Where(t => t.Proto.Error?.Code == Error.Types.ErrorCode.InvalidRelPath)
                .ToList();
        }

        /// <summary>
        /// Frees the UI from a tresor before it is deleted or left. If the shown content depends on
        /// the tresor, that content is unloaded, disposed, the selection reset, and the cloud
        /// browser closed in the background. OS-side state is refreshed in every case.
        /// </summary>
        private async Task ReleaseTresorAsync(TresorId tresorId)
        {
            if (_mainService.MainModel.ContentSwitcher.IsTresorAffected(tresorId))
            {
                // The content is unloaded before the disposal, which the next line performs.
                _mainService.MainModel.ContentSwitcher.UnloadContent();
                _mainService.MainModel.ContentSwitcher.LoadedContent?.Dispose();
                _mainService.MainModel.ResetToGlobalSelectedTresors();

                TaskUtilities.FireAndForgetQuietAsync(SimpleIoc.Default.GetInstance<ICloudBrowserService>().CloseCloudBrowserAsync(tresorId));
            }
            await _mainService.MainModel.RefreshOsSpecificStuffAsync(syncCheckInParallel: false);
        }

        /// <summary>
        /// Maps a transfer error to a known sync error type and merges it into the collection;
        /// NoError mappings are dropped. Validation details are passed on only for invalid names.
        /// </summary>
        public static void AddAnError(ICollection<FilesInErrorType> collection, TresorId tresorId,
            Error.Types.ErrorCode errorCode, string theTrueTec, string fileName,
            Id2 transferId, bool isDir, DetailedHighlightedString protoValidationErrors, string osError, int pid)
        {
            // A non-zero pid is passed as a flag, and false marks this as a file error, not a
            // tresor-level one.
            KnownSyncFilesInErrorTypes knowError = FilesInErrorType.MapTecFileErrorToSyncError(errorCode, pid != 0, theTrueTec, false);
            if (knowError == KnownSyncFilesInErrorTypes.NoError)
                return;

            if (knowError == KnownSyncFilesInErrorTypes.InvalidRelPath)
            {
                AddSpecificError(collection, tresorId, knowError, errorCode, fileName, isDir, transferId, false, protoValidationErrors, osError);
                return;
            }

            AddSpecificError(collection, tresorId, knowError, errorCode, fileName, isDir, transferId, false, null, osError);
        }

        /// <summary>
        /// Maps a tresor-level sync error and adds it as a tresor entry with no file name or
        /// transfer id.
        /// </summary>
        public static void AddTresorSyncError(ICollection<FilesInErrorType> collection, TresorId tresorId,
            Error.Types.ErrorCode errorCode, string theTrueTec, int pid)
        {
            KnownSyncFilesInErrorTypes knowError = FilesInErrorType.MapTecFileErrorToSyncError(errorCode, pid != 0, theTrueTec, true);
            if (knowError == KnownSyncFilesInErrorTypes.NoError)
                return;

            AddSpecificError(collection, tresorId, knowError, errorCode, null, false, default, true);
        }

        /// <summary>
        /// Keeps one entry per error type. A new type adds an entry. For an existing type, an
        /// occurrence is added only when there is a file name and a non-zero transfer id; otherwise
        /// the call changes nothing. For example, two files with the same error type give one
        /// entry, made from the first file, with the second added as an occurrence.
        /// </summary>
        public static void AddSpecificError(ICollection<FilesInErrorType> collection, TresorId tresorId,
            KnownSyncFilesInErrorTypes error, Error.Types.ErrorCode fromMapped = Error.Types.ErrorCode.Unknown,
            string fileName = null, bool isDir = false, Id2 transferId = default, bool isTresorSyncError = false, DetailedHighlightedString protoValidationErrors = null,
            string osError = null)
        {
            if (collection.Any(x => x.ErrorCode == error))
            {
                FilesInErrorType fileError = collection.FirstOrDefault(x => x.ErrorCode == error);
                if (fileError != null && !string.IsNullOrEmpty(fileName) && transferId.Value != 0)
                    fileError.AddOccurence(fileName, transferId, isDir, protoValidationErrors, osError); //only one times can be in a collection
                return;
            }

            collection.Add(new FilesInErrorType(tresorId, error, fromMapped, fileName, isDir, transferId, false, isTresorSyncError, protoValidationErrors, osError));
        }
    }

}
