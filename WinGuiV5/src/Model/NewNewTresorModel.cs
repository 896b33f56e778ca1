/*
 * Runs the new-tresor dialog from setup to follow-up. Initialize builds the view model from the
 * input parameters and wires its create command. The command picks a name and an optional folder
 * from the view model and calls createTresorAsync. That method has the core create the tresor,
 * optionally starts syncing it to the folder, and reports errors. It then passes the resulting id
 * to afterCreation, which closes the dialog and either opens the share dialog or brings the main
 * window forward before opening the cloud browser. NewNewTresorVM and CurrentUser are set once in
 * Initialize and read by every later step, so Initialize must run first.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Threading;
using SmartFormat;
using Zenlavo.AsyncCore.ManagedWrapper;
using Garrimex.Asyncapi.Messages;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;
using WinGuiV5.Windows;
using ErrorCode = Garrimex.Asyncapi.Messages.Error.Types.ErrorCode;
using TresorId = Zenlavo.AsyncCore.ManagedWrapper.TresorId;

using ValidateSyncPathResult = Garrimex.Asyncapi.Messages.ValidateSyncPathResultInner.Types.SyncPathResult;
using SharingRestriction = Garrimex.Asyncapi.Messages.UserspaceState.Types.TresorSharingRestriction;
using SubscriptionType = Garrimex.Asyncapi.Messages.UserspaceState.Types.SubscriptionType;
using Permission = Garrimex.Asyncapi.Messages.TresorMemberState.Types.Permission;

namespace WinGuiV5.Model
{
    internal class NewNewTresorModel : ZenlavoModelBase, ICreatableModel, IDisposable
    {
        #region Members
        /// <summary>
        /// Created in Initialize, so it stays null until Initialize gets valid parameters.
        /// </summary>
        public NewNewTresorViewModel NewNewTresorVM { get; set; }

        /// <summary>
        /// Used only by afterCreation, to open the cloud browser on the new tresor.
        /// </summary>
        private FileOpener fileOpener;
        private Action<TresorId> scrollToTresorAndSelect;

        /// <summary>
        /// Its UserspaceState supplies the sync permission, sharing restriction, subscription type
        /// and maximum tresor count that the dialog setup, the command and the error messages all
        /// consult.
        /// </summary>
        public UserSpecificObjects CurrentUser { get; private set; }

        #endregion

        #region ICreatableModel Members
        /// <summary>
        /// Returns null if Initialize has not run or was given parameters of another type.
        /// </summary>
        public object GetViewModel()
        {
            return NewNewTresorVM;
        }

        /// <summary>
        /// Parameters must be NewTresorModelInputParameters; any other type, or null, makes this
        /// return silently with the view model, user and callbacks all left unset.
        /// </summary>
        public void Initialize(IModelInputParameters parameters)
        {
            var newTresorParameters = parameters as NewTresorModelInputParameters;
            if (newTresorParameters == null)
            {
                return;
            }

            CurrentUser = newTresorParameters.CurrentUser;

            fileOpener = newTresorParameters.FileOpener;
            scrollToTresorAndSelect = newTresorParameters.ScrollToTresor;

            // A folder that came from a drop or the shell wins; otherwise the default tresor path,
            // passed through FixPath, is used. The constructor's final argument is true exactly
            // when such a folder was supplied.
            var defaultFolderPath = string.IsNullOrEmpty(newTresorParameters.FolderPathIfDropOrShell)
                ? CommonUtils.FixPath(ContextEnvironment.DefaultTresorPath)
                : newTresorParameters.FolderPathIfDropOrShell;

            // checkFolderTresorStates is handed over as the view model's folder validator. Syncing
            // counts as allowed only when CanSyncTresors is Success, and sharing counts as
            // unrestricted only for NoRestriction.
            NewNewTresorVM = new NewNewTresorViewModel(
                newTresorParameters.IsRmsUser,
                newTresorParameters.IsRmsSubscription,
                newTresorParameters.IsRmsSettingOn,
                checkFolderTresorStates,
                defaultFolderPath,
                CurrentUser.UserspaceState.CanSyncTresors == ErrorCode.Success,
                CurrentUser.UserspaceState.TresorSharingRestriction == SharingRestriction.NoRestriction,
                !string.IsNullOrEmpty(newTresorParameters.FolderPathIfDropOrShell));

            NewNewTresorVM.CreateTresorCommand = new AsyncDelegateCommand(async arg =>
            {
                // Only a boxed true means create-and-share; false, null or any non-bool argument
                // means create only. The matching busy flag is set before any check.
                var needsShare = arg is bool && (bool)arg;
                if (needsShare)
                {
                    NewNewTresorVM.CreatingAndSharingTresor = true;
                }
                else
                {
                    NewNewTresorVM.CreatingTresor = true;
                }

                // When a folder would be synced but policy forbids syncing, the dialog closes
                // before any creation call, and the warning appears 300 ms later.
                if ((NewNewTresorVM.IsBrowsable || NewNewTresorVM.IsFolderPathLocked) && CurrentUser.UserspaceState.CanSyncTresors == ErrorCode.SyncingNotAllowed)
                {
                    NewNewTresorVM.CloseDialog(ModalDialogResult.Exit);
                    await Task.Delay(300);
                    await showSyncPolicyWarn();
                    return;
                }

                try
                {
                    // The branches are tried in order: edited name, browsed folder, locked initial
                    // folder. If none holds, no creation call is made.
                    if (NewNewTresorVM.IsTresorNameModify)
                    {
                        // An empty name clears both busy flags and leaves the dialog open, so the
                        // user can correct it and try again.
                        if (string.IsNullOrEmpty(NewNewTresorVM.TresorName))
                        {
                            MessageBoxShows.ShowUnknownErrorDialog(Properties.Resources.NewTresor_EmptyTresorName, Properties.Resources.MessageBox_OK, MessageBoxIconTypes.Error);
                            NewNewTresorVM.CreatingTresor = false;
                            NewNewTresorVM.CreatingAndSharingTresor = false;
                            return;
                        }

                        // Name-only creation passes isMounting false and no path, so
                        // createTresorAsync skips the syncing step.
                        await createTresorAsync(
                            NewNewTresorVM.TresorName,
                            NewNewTresorVM.IsDrmTurnedOnForThisTresor,
                            false,
                            null,
                            tresorId => afterCreation(needsShare, tresorId));
                    }
                    else if (NewNewTresorVM.IsBrowsable)
                    {
                        // The tresor name comes from the folder's last path segment via
                        // MyPath.GetFileName, and the same folder becomes the sync target.
                        await createTresorAsync(
                            MyPath.GetFileName(NewNewTresorVM.FolderPath, addTrailSeparator: true),
                            NewNewTresorVM.IsDrmTurnedOnForThisTresor,
                            isMounting: true,
                            path: NewNewTresorVM.FolderPath,
                            afterDone: tresorId => afterCreation(needsShare, tresorId));
                    }
                    else if (NewNewTresorVM.IsFolderPathLocked)
                    {
                        // Same as the browsed case, but uses the folder the dialog was opened
                        // with.
                        await createTresorAsync(
                            MyPath.GetFileName(NewNewTresorVM.InitialFolderPath, addTrailSeparator: true),
                            NewNewTresorVM.IsDrmTurnedOnForThisTresor,
                            isMounting: true,
                            path: NewNewTresorVM.InitialFolderPath,
                            afterDone: tresorId => afterCreation(needsShare, tresorId));
                    }
                }
                catch (CoreException ce)
                {
                    // Thrown core errors close the dialog, clear IsAutomaticCreation and, 200 ms
                    // later, show a message chosen by error code.
                    App.Current.Logger.LogError($"Create tresor failed. {ce.Error}", ce);

                    NewNewTresorVM.IsAutomaticCreation = false;
                    NewNewTresorVM.CloseDialog(ModalDialogResult.Exit);
                    await Task.Delay(200);

                    if (ce.Error.Code == ErrorCode.MemberLimitReached)
                    {
                        // Smart.Format fills the resource text with the user's MaximumTresorCount.
                        MessageBoxShows.ShowUnknownErrorDialog(Properties.Resources.FeatureLimit_BalloonTitle, Properties.Resources.MessageBox_OK, MessageBoxIconTypes.Error, false, Smart.Format(Properties.Resources.FeatureLimit_TresorLimit, CurrentUser.UserspaceState.MaximumTresorCount));
                    }
                    else if (ce.Error.Code == ErrorCode.SyncingNotAllowed)
                    {
                        await showSyncPolicyWarn();
                    }
                    else
                    {
                        MessageBoxShows.ShowUnknownErrorDialog(Properties.Resources.Tresor_CreationFailed, Properties.Resources.MessageBox_OK, MessageBoxIconTypes.Error, true, Properties.Resources.Tresor_CreateFailed);
                    }
                }
                catch (Exception ex)
                {
                    // Any other exception gets the same close-and-delay handling and the generic
                    // failure dialog.
                    App.Current.Logger.LogError("Create tresor failed. ", ex);
                    NewNewTresorVM.IsAutomaticCreation = false;
                    NewNewTresorVM.CloseDialog(ModalDialogResult.Exit);
                    await Task.Delay(200);
                    MessageBoxShows.ShowUnknownErrorDialog(Properties.Resources.Tresor_CreationFailed, Properties.Resources.MessageBox_OK, MessageBoxIconTypes.Error, true, Properties.Resources.Tresor_CreateFailed);
                }
            });

            // Silent mode runs the command itself 500 ms after the GUI goes idle, passing
            // IsCreateAndShare as the share flag.
            if (newTresorParameters.IsSilentMode)
            {
                RunOnGui(async () =>
                {
                    await Task.Delay(500);
                    NewNewTresorVM.CreateTresorCommand.Execute(newTresorParameters.IsCreateAndShare);
                }, DispatcherPriority.ApplicationIdle);
            }
        }

        /// <summary>
        /// Runs on the GUI thread at idle priority. It clears only CreatingTresor; the close,
        /// toast, share dialog and browser all depend on receiving a real id.
        /// </summary>
        private void afterCreation(bool needsShare, TresorId tresorId)
        {
            RunOnGui(async () =>
            {
                NewNewTresorVM.CreatingTresor = false;
                if (tresorId != default(TresorId))
                {
                    NewNewTresorVM.CloseDialog(ModalDialogResult.Yes);

                    // The toast text uses the view model's current TresorName, formatted with
                    // Smart.Format.
                    ToastManager.Instance.ShowToastNotification(Smart.Format(Properties.Resources.Toast_TresorCreated, NewNewTresorVM.TresorName), MessageBoxIconTypes.Success);
                }

                // default(TresorId) marks a failed or missing creation, so no toast, share dialog
                // or browser opens for it.
                if (tresorId != default(TresorId))
                {
                    if (needsShare)
                    {
                        await Task.Delay(250);

                        // ShareWithInvite opens the share dialog in invite mode for the new
                        // tresor, and CanInviteSomeone asks the core about each invitee.
                        ShareMainModelInputParameters parameters = new ShareMainModelInputParameters
                        {
                            TresorId = tresorId,
                            CurrentUser = CurrentUser,
                            ShareWithInvite = true,
                            CanInviteSomeone = async (s, p) =>
                            {
                                ErrorCode? error;
                                try
                                {
                                    error = (await TheCore.CanInviteTresorMemberAsync(tresorId, s, p))?.Error?.Code;
                                    // A null response or null error counts as Success. For
                                    // example, a null result gives error null, which becomes
                                    // Success, which returns true. A CoreException returns false
                                    // after logging.
                                    return (error ?? ErrorCode.Success) == ErrorCode.Success;
                                }
                                catch (CoreException ex)
                                {
                                    await App.Current.Logger.LogError("Cannot invite", ex);
                                    return false;
                                }
                            }
                        };

                        // Awaiting the modal dialog means the cloud browser opens only after the
                        // share dialog has closed.
                        await new ModelCreator<ShareWindow, ShareModel>()
                            .ShowModalDialogQuestion(parameters);
                    }
                    else
                    {
                        // Without sharing, the main window is shown and activated once the GUI is
                        // idle.
                        RunOnGui(() =>
                        {
                            App.Current.MainWindow.ShowWindow();
                            App.Current.MainWindow.Activate();
                        }, DispatcherPriority.ApplicationIdle);
                    }

                    // In both cases the cloud browser opens for the new tresor 750 ms after the
                    // share dialog or the window step.
                    await Task.Delay(750);
                    await fileOpener.ShowCloudBrowser(tresorId);
                }
            }, DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// The name and path come from the command. afterDone receives the new id, or
        /// default(TresorId) on failure, and is the only way the outcome reaches afterCreation.
        /// </summary>
        private async Task createTresorAsync(string name, bool isRmsEnabled, bool isMounting, string path, Action<TresorId> afterDone)
        {
            // The DRM metric is logged before the network confirmation, so it is recorded even if
            // the user then cancels.
            if (isRmsEnabled)
            {
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_DRM_TurnedOn);
            }

            // For a network path the user must confirm. Declining closes the dialog with No and
            // returns before creation, so afterDone and afterCreation never run.
            if (CommonUtils.IsNetworkPath(path))
            {
                var networkCreationResult = await MessageBoxShows.ShowSomeQuestionDialogAsync(Properties.Resources.Tresor_SyncOn_NetworkWarning,
                    Properties.Resources.Tresor_SyncOn_NetworkWarningButton,
                    Properties.Resources.Tresor_SyncOn_NetworkWarningCancelButtonCreate);
                if (!networkCreationResult)
                {
                    this.NewNewTresorVM.CloseDialog(ModalDialogResult.No);
                    return;
                }
            }

            // The core call runs on the thread pool. The tresor is created with a null path, so
            // syncing to the folder is a separate step after creation.
            await Task.Run(async () =>
            {
                var result = await TheCore.CreateTresorAsync(name: name, path: null, isRmsEnabled: isRmsEnabled);
                // Syncing is attempted only when mounting was requested, a path is given and
                // creation returned a result without error.
                if (isMounting && !string.IsNullOrEmpty(path) && result.Result != null && !result.Error.IsError())
                {
                    // Syncing is skipped when policy forbids it or the path starts with "UNC". A
                    // failed sync start does not undo the creation.
                    if (CurrentUser.UserspaceState.CanSyncTresors != ErrorCode.SyncingNotAllowed && !totallyInvalidPath(path))
                    {
                        StartSyncingResult startSyncResult = null;
                        try
                        {
                            startSyncResult = await TheCore.StartSyncingAsync(tresorId: result.Result.TresorIdWrapper, path: path);
                            // After a successful sync start on a non-favorite path, the default
                            // tresor path and the user's last base path are updated. Initialize
                            // uses that default for the next dialog.
                            if (!ContextEnvironment.IsFavoriteTresor(path))
                            {
                                ContextEnvironment.UpdateDefaultTresorPathFromMountPath(path);
                                CurrentUser.UserSpecificData.SetLastTresorBasePath(ContextEnvironment.DefaultTresorPath);
                            }
                        }
                        catch (CoreException ex)
                        {
                            // A CoreException becomes a synthetic result, so its error gets a
                            // toast below. Other exceptions are only logged and show no toast.
                            startSyncResult = new StartSyncingResult
                            {
                                Query = new FSPath
                                {
                                    Path = path
                                },
                                Error = ex.Error,
                                Result = null
                            };
                        }
                        catch (Exception ex)
                        {
                            await App.Current.Logger.Log("Start syncing or favorites updating failed", ex);
                        }

                        if (startSyncResult != null && startSyncResult.Error.IsError())
                        {
                            await App.Current.Logger.LogError("StartSyncingResult error", startSyncResult.Error);
                            // ExistingTresorNotFound gets the file-system toast, and every other
                            // error code gets the general one.
                            switch (startSyncResult.Error.Code)
                            {
                                case ErrorCode.Success:
                                    break;

                                case ErrorCode.ExistingTresorNotFound:
                                    ToastManager.Instance.ShowToastNotification(Properties.Resources.StartSyncErrorToast_FileSystemError,
                                        MessageBoxIconTypes.Error);
                                    break;

                                default:
                                    ToastManager.Instance.ShowToastNotification(Properties.Resources.StartSyncErrorToast_GeneralError,
                                        MessageBoxIconTypes.Error);
                                    break;
                            }
                        }
                    }
                }

                // This is the core's result object; its TresorId_ field is cast to TresorId when
                // afterDone is called.
                var newTresorId = result.Result;

                // closed records whether an error branch already closed the dialog, so the null-id
                // fallback below does not close it a second time.
                var closed = false;
                if (result.Error.IsError())
                {
                    Action closeWindow = () =>
                    {
                        closed = true;
                        NewNewTresorVM.CloseDialog(ModalDialogResult.No);
                    };

                    // MemberLimitReached, returned as an error rather than thrown, closes the
                    // dialog without a message here.
                    if (result.Error.Code == ErrorCode.MemberLimitReached)
                    {
                        closeWindow();
                    }
                    else if (result.Error.Code == ErrorCode.SyncingNotAllowed)
                    {
                        closeWindow();
                        await MessageBoxShows.ShowUnknownErrorDialogAsync(Properties.Resources.Tresor_Create_PolicyConflict, Properties.Resources.MessageBox_OK, MessageBoxIconTypes.Error, false, Properties.Resources.Tresor_Create_PolicyConflictDesc);
                        App.Current.Logger.LogError("New tresor creation hit: policy conflict.");
                    }
                    else if (newTresorId == null || result.Error.IsError())
                    {
                        closeWindow();
                        await MessageBoxShows.ShowUnknownErrorDialogAsync(Properties.Resources.Tresor_CreateFailed, Properties.Resources.MessageBox_OK, MessageBoxIconTypes.Error, true);
                        App.Current.Logger.LogError("Failed to create tresor!", result.Error.Code);
                    }
                }

                // If no id came back, the dialog is closed on the GUI thread unless an error
                // branch already did it.
                if (newTresorId == null)
                {
                    RunOnGui(() =>
                    {
                        if (!closed)
                        {
                            NewNewTresorVM.CloseDialog(ModalDialogResult.No);
                        }
                    }, DispatcherPriority.ApplicationIdle);
                }

                // afterDone always runs, even after a creation error; on an error or a missing id it
                // gets default(TresorId), which afterCreation treats as "nothing to share or browse".
                afterDone?.Invoke(newTresorId == null || result.Error.IsError() ? default(TresorId) : (TresorId)newTresorId.TresorId_);

            });
        }

        /// <summary>
        /// Returns true for any path beginning with the literal "UNC". Callers only reach it with a
        /// non-empty path.
        /// </summary>
        private bool totallyInvalidPath(string path)
        {
            return path.StartsWith("UNC");
        }

        /// <summary>
        /// Basic subscribers get an upgrade offer and are sent to the upgrade site only if they
        /// accept. Every other subscription type gets a plain error dialog.
        /// </summary>
        private async Task showSyncPolicyWarn()
        {
            if (CurrentUser.UserspaceState.SubscriptionType == SubscriptionType.Basic)
            {
                if (await MessageBoxShows.ShowUpgradeToProDialog(Properties.Resources.SyncPolicy_CannotSyncBasicHeader,
                    Properties.Resources.SyncPolicy_CannotSyncBasicBody,
                    Properties.Resources.MessageBox_Upgrade,
                    Properties.Resources.MessageBox_Later))
                {
                    await CommonUtils.NavigateToUpgradeSite(CurrentUser.Global, UpgradeMetricsType.UpgradeMetrics_General);
                }
            }
            else
            {
                await MessageBoxShows.ShowUnknownErrorDialogAsync(Properties.Resources.SyncPolicy_CannotCreateSyncedTresorHeader,
                    Properties.Resources.MessageBox_OK,
                    MessageBoxIconTypes.Error,
                    false,
                    Properties.Resources.SyncPolicy_CannotCreateSyncedTresorBody);
            }
        }

        /// <summary>
        /// Maps the core's validation of a candidate folder to the view model's states. The
        /// drive-path, userspace-filesystem and hidden-path results all become ZenlavoDrivePath,
        /// and any unlisted result counts as Correct.
        /// </summary>
        private async Task<FolderTresorStates> checkFolderTresorStates(string path)
        {
            var validationResult = await TheCore.ValidateSyncPathForNewTresorAsync(path);

            switch (validationResult.Result.Result)
            {
                case ValidateSyncPathResult.Valid:
                    return FolderTresorStates.Correct;
                case ValidateSyncPathResult.TresorInSubfolder:
                    return FolderTresorStates.ChildIsTresor;
                case ValidateSyncPathResult.TresorAsParentFolder:
                    return FolderTresorStates.ParentIsTresor;
                case ValidateSyncPathResult.TresorExists:
                    return FolderTresorStates.ExistingTresor;
                case ValidateSyncPathResult.TresorDrivePath:
                case ValidateSyncPathResult.UserspaceFilesystemPath:
                case ValidateSyncPathResult.HiddenTresorditPath:
                    return FolderTresorStates.ZenlavoDrivePath;
                case ValidateSyncPathResult.PathNotAccessible:
                    return FolderTresorStates.InaccessiblePath;
                default:
                    return FolderTresorStates.Correct;
            }
        }
        #endregion

        #region IDisposable Members
        public void Dispose()
        {
        }
        #endregion
    }
}
