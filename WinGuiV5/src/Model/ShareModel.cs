/*
 * Runs the model behind the share dialog. Initialize picks a flow from the type of its input
 * parameters, builds a ShareViewModel with its child view models, and wires their commands. Link
 * creation has two phases. PrepareLink has the core initialise a link, either from local paths
 * (which starts an upload transfer group) or from a cloud path. createTheLinkNow then activates
 * that link with the options chosen in the UI. Core transfer and member events drive progress, the
 * prepared link id and the member list. Dispose detaches the handlers and removes a leftover
 * transfer group or a prepared link that was never activated.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.ViewModel;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using System.Threading.Tasks;
using System.Windows;
using Garrimex.Asyncapi.Messages;
using WinGuiV5.Windows;
using System.Threading;
using SmartFormat;

namespace WinGuiV5.Model
{
    /// <summary>
    /// One instance serves one dialog. Its fields are plain values that are read and written both
    /// by GUI commands and by core event callbacks or DoTaskAsync background tasks, so their
    /// meaning depends on the order in which PrepareLink, the transfer-group handler and
    /// createTheLinkNow set them. Initialize must run before StartWork or any command, because it
    /// creates ShareVM and reads CurrentUser. Dispose is where the core event subscriptions made in
    /// Initialize are removed again.
    /// </summary>
    internal class ShareModel : ZenlavoModelBase, ICreatableModel, IDisposable
    {
        /// <summary>
        /// True if the link creation was automatic after the upload ended.
        /// </summary>
        private bool isAutoCreate = false;

        /// <summary>
        /// True if the upload is ended
        /// </summary>
        private bool isFinished = false;

        /// <summary>
        /// Link ID that was created at sending the upload request
        /// </summary>
        public Id preparedLinkId;

        /// <summary>
        /// Communication ID for the upload
        /// </summary>
        public Id ActualGroupId;

        /// <summary>
        /// Holds the core state of the prepared link. It stays null until a cloud init fetches it,
        /// or until the transfer-group handler learns a link id. When it is non-null at the end of
        /// PrepareLink, preparedResult decides between two outcomes: the URL is taken from it, or
        /// the generic activation failure is shown.
        /// </summary>
        private LiveLinkState preparedLinkData = null;

        /// <summary>
        /// Link creation was succeeded?
        /// </summary>
        public bool isLinkCreationSucceeded = false;

        /// <summary>
        /// Reactivate link or create new?
        /// </summary>
        public bool isReactivate = false;

        /// <summary>
        /// Set by checkIfUploading, which the send-in-email view model calls through its
        /// IsUploading delegate. When the upload group later reports success while the dialog is
        /// still in the CreateLiveLink state, the transfer-group handler calls finishFlow to close
        /// the dialog.
        /// </summary>
        private bool shouldExitAfterUpload = false;

        /// <summary>
        /// Is the file uploading?
        /// </summary>
        private bool uploading = false;

        /// <summary>
        /// Current logged in user
        /// </summary>
        private UserSpecificObjects CurrentUser = null;

        /// <summary>
        /// Current tresor ID
        /// </summary>
        private TresorId tresorId = default(TresorId);

        /// <summary>
        /// Is user user free account?
        /// </summary>
        private bool isFree;

        /// <summary>
        /// User's email
        /// </summary>
        private string userEmail;

        /// <summary>
        /// Current tresor is DRM protected?
        /// </summary>
        private bool isDrmTresor = false;

        /// <summary>
        /// Outcome of the last init call, or of the finished transfer group. It is Ok1 on success
        /// and otherwise the reported error code. It starts as NotInitialized, which differs from
        /// Ok1, so the success check at the end of PrepareLink does not pass before a result has
        /// been recorded.
        /// </summary>
        private Error.Types.ErrorCode preparedResult = Error.Types.ErrorCode.NotInitialized;

        /// <summary>
        /// Single-slot gate for the item-choosing step. setChoosing takes the slot with Wait.
        /// PrepareLink then awaits WaitAsync, which can only complete after ProceedCommand calls
        /// Release, so the local init waits for the user to confirm. With an initial and maximum
        /// count of 1, a Release while the slot is already free throws SemaphoreFullException.
        /// </summary>
        SemaphoreSlim endChoosingSemaphore = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Refresh flag for the member list
        /// </summary>
        private bool updatingMembersVm = false;
        internal bool IsSingleMode
        {
            get
            {
                // A null ShareVM, CreateLiveLinksVM or item list gives a null count, and a null
                // int? never equals 1. Missing state therefore reads as multi-item mode, which
                // routes progress through the per-transfer summing path.
                var res = (ShareVM?.CreateLiveLinksVM?.CreatingLinkItems?.Count == 1);
                return res;
            }
        }

        internal bool IsSingleFolderMode
        {
            get
            {
                // Also requires the single item to be a directory; the == true comparison turns a
                // null first item into false. A single folder is handled like multi-item mode for
                // transfer progress, but it switches straight to the ready view after a successful
                // local init.
                return (ShareVM?.CreateLiveLinksVM?.CreatingLinkItems?.Count == 1 && ShareVM?.CreateLiveLinksVM?.CreatingLinkItems?.FirstOrDefault()?.IsDirectory == true);
            }
        }

        /// <summary>
        /// Initialises the commands in the link creation viewmodel
        /// </summary>
        private void initLinkCommands()
        {
            // Each block is guarded because a view model exists only in some flows. The create
            // view model exists in the share and create flows. The edit view model exists only
            // when Initialize received a link id or edit parameters. Commands are plain fields on
            // those view models and are overwritten if this method runs again.
            if (ShareVM.CreateLiveLinksVM != null)
            {
                ShareVM.CreateLiveLinksVM.GoToShareEmailsCommand = new DelegateCommand(
                    (arg) =>
                    {
                        // Switching CurrentShareState is enough to move the dialog to the
                        // invitation screen; no core call happens here.
                        ShareVM.CurrentShareState = ShareState.InviteMembers;
                    });

                ShareVM.CreateLiveLinksVM.ProceedCommand = new DelegateCommand(
                    (arg) =>
                    {
                        // Frees the slot that setChoosing took, so the WaitAsync in PrepareLink
                        // completes and the local init proceeds with the items the user kept.
                        endChoosingSemaphore.Release();
                    });

                ShareVM.CreateLiveLinksVM.CreateCommand = new AsyncDelegateCommand(
                    async (arg) =>
                    {
                        // The validations stop without a message. The only exception is the
                        // password case, which marks the password field invalid. Password?.Length
                        // == 0 is false for a null SecureString, so only an empty, non-null
                        // password is rejected.
                        if (ShareVM.CreateLiveLinksVM.IsPasswordForLink)
                        {
                            if (ShareVM.CreateLiveLinksVM.Password?.Length == 0)
                            {
                                ShareVM.CreateLiveLinksVM.IsPasswordForLinkInvalidated = true;
                                return;
                            }
                        }

                        // An enabled open-count or expiry option with an empty text box blocks
                        // creation. The values themselves are parsed later, by GetDownloadCount
                        // and GetExpireDays inside createTheLinkNow.
                        if (ShareVM.CreateLiveLinksVM.IsOpenCountSettingEnabled)
                        {
                            if (string.IsNullOrEmpty(ShareVM.CreateLiveLinksVM.OpenCount))
                            {
                                return;
                            }
                        }

                        if (ShareVM.CreateLiveLinksVM.IsExpirationDateSet)
                        {
                            if (string.IsNullOrEmpty(ShareVM.CreateLiveLinksVM.ExpireDays))
                            {
                                return;
                            }
                        }

                        // The userspace permission is checked again at click time. Any code other
                        // than Ok1 closes the dialog with No instead of calling the core, so the
                        // prepared link stays unactivated and is removed in Dispose.
                        if (CurrentUser.UserspaceState.CanCreateLiveLink != Error.Types.ErrorCode.Ok1)
                        {
                            ShareVM.CloseDialog(ModalDialogResult.No);
                            return;
                        }

                        // Reached only when every check above passed. Activation, metrics,
                        // clipboard copy, error dialogs and display-flag changes all happen inside
                        // createTheLinkNow.
                        await createTheLinkNow();
                    });

                ShareVM.CreateLiveLinksVM.UpgradeCommand =
                    new AsyncDelegateCommand(
                        async (arg) =>
                        {
                            // Upgrade opens the general upgrade site for the global user context;
                            // the dialog itself stays open.
                            await CommonUtils.NavigateToUpgradeSite(App.Current.Global, UpgradeMetricsType.UpgradeMetrics_General);
                        });
            }

            if (ShareVM.EditLiveLinksVM != null)
            {
                ShareVM.EditLiveLinksVM.EditCommand = new DelegateCommand(
                    (arg) =>
                    {
                        // Holds the link's CreationDate in Unix seconds. The new expiry is
                        // computed from this timestamp as a base, not from the current time.
                        long expireDateWithoutHours = ShareVM.EditLiveLinksVM.EditingLinkData.Proto.CreationDate;
                        double expireDaysFromUI = ShareVM.EditLiveLinksVM.GetExpireDays();
                        DateTime dateEx = expireDateWithoutHours.ToDateTime();
                        DateTime dateNow = DateTime.Today;
                        // Today's date at the creation time of day, so that subtracting the
                        // creation date gives a whole number of days.
                        DateTime dateCr = new DateTime(dateNow.Year, dateNow.Month, dateNow.Day, dateEx.Hour, dateEx.Minute, dateEx.Second);

                        // Days already elapsed since creation plus the days entered in the UI.
                        // Example: a link created 10 days ago at 14:00, with 7 entered in the UI.
                        // dateCr is today at 14:00, the difference rounds to 10, and the sum is
                        // 17, so the link expires 17 days after creation, which is 7 days from
                        // today.
                        int calculatedDiffForMetrics = (int)(Math.Round((dateCr - expireDateWithoutHours.ToDateTime()).TotalDays, 0) + expireDaysFromUI);

                        // A non-positive sum is raised to 1, so the expiry never lands on or
                        // before the creation date. Example: 0 entered for a link created today
                        // gives 0 and becomes 1.
                        if(calculatedDiffForMetrics <= 0)
                        {
                            calculatedDiffForMetrics = 1;
                        }

                        // Expiry in Unix seconds. Example: 17 days adds 17 × 86,400 = 1,468,800
                        // seconds to the creation timestamp.
                        long truExp = expireDateWithoutHours + (long)TimeSpan.FromDays(calculatedDiffForMetrics).TotalSeconds;


                        // The download count is read only when an open limit is set. Otherwise dc
                        // stays 0, which is also what the core receives when hasDc is false.
                        bool hasDc = ShareVM.EditLiveLinksVM.HasOpenCount;
                        int dc = hasDc ? ShareVM.EditLiveLinksVM.GetDownloadCount() : 0;
                        System.Security.SecureString pass = ShareVM.EditLiveLinksVM.IsPasswordForLink
                            ? ShareVM.EditLiveLinksVM.Password
                            : new System.Security.SecureString();

                        // The edit screen pre-fills a placeholder password,
                        // FakePasswordSecureString. A password equal to it means nothing new was
                        // typed, so it counts as unmodified and is replaced by an empty
                        // SecureString. An unchecked password option counts as modified here, and
                        // pass is already empty in that case.
                        bool passModified = !ShareVM.EditLiveLinksVM.IsPasswordForLink || !(pass.SecureStringEquals(CreateLiveLinksWindow.FakePasswordSecureString));
                        if (passModified == false)
                        {
                            pass = new System.Security.SecureString();
                        }

                        // PasswordSetAndModification selects between two rules. When it is false,
                        // a checked box with an empty password (including an untouched
                        // placeholder) triggers a warning and nothing is sent, and an unchecked
                        // box sends no password change. When it is true, a checked box with an
                        // empty password sends no change and an empty string.
                        if (!ShareVM.EditLiveLinksVM.PasswordSetAndModification)
                        {
                            if (ShareVM.EditLiveLinksVM.IsPasswordForLink && pass.Length == 0)
                            {
                                MessageBoxShows.ShowUnknownErrorDialog(Properties.Resources.LiveLink_EmptyPasswordModification,
                                    Properties.Resources.MessageBox_OK, MessageBoxIconTypes.Warning, false);
                                return;
                            }
                            if (ShareVM.EditLiveLinksVM.IsPasswordForLink == false)
                            {//No password modification because uncheck
                                passModified = false;
                            }
                        }
                        else
                        {
                            if (ShareVM.EditLiveLinksVM.IsPasswordForLink && pass.Length == 0)
                            {
                                passModified = false;
                                pass = new System.Security.SecureString();
                            }
                        }

                        bool hasExp = ShareVM.EditLiveLinksVM.IsExpirationDateSet;
                        // The metric records only whether a non-empty password is being sent,
                        // never its content.
                        UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "password", pass == null || pass.Length == 0 ? "no" : "yes");

                        int expDays = 0;
                        // Any exception from GetExpireDays is swallowed, so the expiration metric
                        // falls back to 0 days rather than aborting the edit. The value sent to
                        // the core is truExp, computed above, not expDays.
                        try { expDays = hasExp ? ShareVM.EditLiveLinksVM.GetExpireDays() : 0; } catch { }
                        UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "expiration", hasExp ? expDays.ToString() : "unlimited");
                        UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "open_limit", hasDc ? dc.ToString() : "unlimited");

                        // IsModifying stays true until the finally block below resets it on the
                        // GUI thread, on success, on error and on a CoreException.
                        ShareVM.EditLiveLinksVM.IsModifying = true;

                        // The core calls run on a background task that is not awaited, so the
                        // command returns right away while IsModifying signals the pending work.
                        DoTaskAsync(
                            async () =>
                            {
                                Error.Types.ErrorCode res;
                                try
                                {
                                    try
                                    {
                                        // Each optional value is paired with its flag and sent as
                                        // 0 when the flag is off. The password goes out as a plain
                                        // string together with passModified. The download count is
                                        // cast to uint only after hasDc selected dc, so a missing
                                        // limit sends 0.
                                        ModifyLiveLinkResult modRes = await TheCore.ModifyLiveLinkAsync(ShareVM.EditLiveLinksVM.IdIfModified, tresorId, hasDc, (uint)(hasDc ? dc : 0), hasExp, hasExp ? truExp : 0, passModified, pass.ToStringFromSecureString());

                                        // The link state is read again right after the
                                        // modification, so the clipboard gets the URL the core now
                                        // reports. This runs before the result is checked, so a
                                        // CoreException here is handled like a failed
                                        // modification.
                                        ProtoWrapper<LiveLinkState> modifiefLiveLinkState = await TheCore.GetLiveLinkStateAsync(ShareVM.EditLiveLinksVM.IdIfModified, tresorId);

                                        // A missing Error object counts as Ok1; a present one
                                        // contributes its code.
                                        res = modRes.Error?.Code ?? Error.Types.ErrorCode.Ok1;

                                        if (!modRes.Error.IsError())
                                        {
                                            UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "result", "success");
                                            UserSessionLogger.Helper.SendMetrics(MetricsFlow.LiveLinkFlow, ExtendedMetricsType.LinkModified);
                                            // The clipboard copy (only for a non-empty URL), the
                                            // dialog close with OK and the success toast run on
                                            // the GUI thread. The return skips the failure
                                            // reporting below, while the finally still clears
                                            // IsModifying.
                                            RunOnGui(() => {

                                                if (!string.IsNullOrEmpty(modifiefLiveLinkState?.Proto?.Url))
                                                {
                                                    CommonUtils.ClipboardSetText(modifiefLiveLinkState?.Proto?.Url);
                                                }

                                                ShareVM.CloseDialog(ModalDialogResult.OK);
                                                ToastManager.Instance.ShowToastNotification(Properties.Resources.Toast_LinkModifySuccess, MessageBoxIconTypes.Success);
                                            });
                                            return;
                                        }
                                    }
                                    catch (CoreException ce)
                                    {
                                        // A CoreException without an Error object is recorded as
                                        // GenericError1.
                                        res = ce.Error?.Code ?? Error.Types.ErrorCode.GenericError1;
                                    }
                                }
                                finally
                                {
                                    RunOnGui(() => ShareVM.EditLiveLinksVM.IsModifying = false);
                                }

                                // Reached when the success branch did not return. The metric
                                // distinguishes Canceled22, recorded as 'cancel', from other
                                // errors, recorded as 'failure'. The dialog then switches to the
                                // modify-failed error state, whose cancel button closes the
                                // dialog.
                                UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "result", res.IsError() ? (res == Error.Types.ErrorCode.Canceled22 ? "cancel" : "failure") : "success");
                                RunOnGui(() => ShowErrorState(Properties.Resources.LL_ModifyLinkFailedHeader, Properties.Resources.LL_ModifyLinkFailedDescription, false,
                                    "", Properties.Resources.MessageBox_OK, null, ShareVM.CloseDialog));
                            });
                    });

                // Same upgrade navigation as on the create screen, with the general upgrade
                // metric.
                ShareVM.EditLiveLinksVM.UpgradeCommand =
                    new AsyncDelegateCommand(
                        async (arg) =>
                        {
                            await CommonUtils.NavigateToUpgradeSite(App.Current.Global, UpgradeMetricsType.UpgradeMetrics_General);
                        });
            }

        }

        /// <summary>
        /// Creates the link
        /// </summary>
        private async Task createTheLinkNow()
        {
            // Reactivation adds or updates the LiveLinkFlow metric as LinkCreated from the
            // cloud-browser context menu source before any options are read.
            if (isReactivate)
            {
                UserSessionLogger.Helper.AddOrUpdateFlow(MetricsFlow.LiveLinkFlow, ExtendedMetricsType.LinkCreated, MetricsSource.ContextMenuCloudBrowser, "");
            }

            // Expiry is counted from the current UTC time, not from a creation date. Example: 7
            // days gives now + 604,800 seconds as a Unix timestamp. It is always computed but is
            // only sent when hasExp is true.
            long exp = (DateTime.Now.ToUniversalTime() + TimeSpan.FromDays(ShareVM.CreateLiveLinksVM.GetExpireDays())).ToUnixTime();
            bool hasExp = ShareVM.CreateLiveLinksVM.IsExpirationDateSet;

            bool hasDownCount = ShareVM.CreateLiveLinksVM.HasOpenCount;
            int downCount = ShareVM.CreateLiveLinksVM.GetDownloadCount();
            // The access-log checkbox maps to Enabled or Disabled tracking. The
            // modified_access_log metric below compares this value with the userspace default.
            LiveLinkState.Types.TrackingState tracking = ShareVM.CreateLiveLinksVM.IsAccessLogsChecked ? LiveLinkState.Types.TrackingState.Enabled : LiveLinkState.Types.TrackingState.Disabled;
            // A null password means no password; the core then receives an empty string in its
            // place.
            System.Security.SecureString pass = ShareVM.CreateLiveLinksVM.IsPasswordForLink ? ShareVM.CreateLiveLinksVM.Password : null;

            await DoTaskAsync(
                async () =>
                {
                    CreateLiveLinkResult res;

                    // All option metrics are recorded before the core call, so they describe the
                    // attempt even when it fails.
                    UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "password", pass == null ? "no" : "yes");
                    UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "access_log", tracking.ToMetricString());
                    UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "modified_access_log", tracking == TheCore.UserspaceState.DefaultLiveLinkTrackingState ? "no" : "yes");
                    UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "expiration", hasExp ? ShareVM.CreateLiveLinksVM.GetExpireDays().ToString() : "unlimited");
                    UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "open_limit", hasDownCount ? downCount.ToString() : "unlimited");

                    // Switches the view to the creating state before the core call. The outcome
                    // later moves it to ready, or to failed.
                    setGenerating();

                    try
                    {
                        // preparedLinkId comes from the cloud init in PrepareLink or from the
                        // transfer-group handler; only activation happens here. The open limit is
                        // sent as 0 when none is set, and the expiry as 0 when none is set.
                        res = await TheCore.CreateLiveLinkAsync(preparedLinkId, tresorId, pass == null ? "" : pass.ToStringFromSecureString(), hasDownCount, (uint)(hasDownCount ? downCount : 0), hasExp, hasExp ? exp : 0, tracking);
                        // For tresor links with a known tresor id, the tresor state is requested
                        // again after creation. Its result is not used in this method.
                        if (ShareVM.CreateLiveLinksVM.IsTresor)
                        {
                            if(tresorId != default(TresorId))
                                await TheCore.GetTresorStateAsync(tresorId);
                        }
                    }
                    catch (CoreException ce)
                    {
                        await App.Current.Logger.LogError("Create live link exception", ce);
                        // Both catch paths turn the exception into a result that carries an Error,
                        // so thrown and returned failures reach the same check below. A
                        // CoreException keeps the core's own error; anything else becomes
                        // GenericError1.
                        res = new CreateLiveLinkResult() { Error = ce.Error };
                    }
                    catch (Exception e)
                    {
                        await App.Current.Logger.LogError("Create live link exception", e);
                        res = new CreateLiveLinkResult() { Error = new Error() { Code = Error.Types.ErrorCode.GenericError1 } };
                    }

                    // The result metric maps Canceled22 to 'cancel', any other error to 'failure',
                    // and no error to 'success'.
                    UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "result", res.Error.IsError() ? (res.Error.Code == Error.Types.ErrorCode.Canceled22 ? "cancel" : "failure") : "success");
                    if (!res.Error.IsError())
                    {
                        // The URL copied is the one stored during preparation. The creation result
                        // is not read for a URL.
                        string url = ShareVM.CreateLiveLinksVM.PreparedLinkUrl;

                        isLinkCreationSucceeded = true;
                        setReady();
                        // The clipboard copy is issued on the GUI thread before
                        // linkCreationSuccessfullyFinished switches the dialog to the
                        // send-in-email screen.
                        RunOnGuiBlock(() => CommonUtils.ClipboardSetText(url));
                        linkCreationSuccessfullyFinished();
                    }
                    else
                    {
                        RunOnGui(
                            async () =>
                            {
                                var code = res.Error.Code;
                                // Three outcomes. A policy revocation shows the policy error
                                // window first and then closes with No. Any other error except
                                // Canceled22 closes first, waits 300 ms and then shows a
                                // file-share error with the userspace limits. Canceled22 is logged
                                // as an unhandled activation error and closes with Exit before a
                                // generic failure message.
                                if (code == Error.Types.ErrorCode.RevokedByPolicy14)
                                {
                                    showError(EncryptedErrorType.PolicyConflict, code);
                                    await Task.Delay(100);
                                    ShareVM.CloseDialog(ModalDialogResult.No);
                                }
                                else if (code != Error.Types.ErrorCode.Canceled22)
                                {
                                    ShareVM.CloseDialog(ModalDialogResult.No);
                                    await Task.Delay(300);
                                    // The file name comes from the relative path. When GetRelPath
                                    // returns null, it falls back to the file name of the local
                                    // full path.
                                    await MessageBoxShows.ShowFileShareErrorDialog(code, MyPath.GetFileName(ShareVM.CreateLiveLinksVM.GetRelPath() ?? MyPath.GetFileName(ShareVM.CreateLiveLinksVM.FullPathIfLocalFile, true), false), CurrentUser.UserspaceState.MaximumLiveLinkFileSize, CurrentUser.UserspaceState.MaximumPeriodicLiveLinkCreationLimit, CurrentUser.UserspaceState.SubscriptionType);
                                }
                                else
                                {
                                    await App.Current.Logger.LogError("Link activation unhandled error", res.Error);

                                    ShareVM.CloseDialog(ModalDialogResult.Exit);
                                    await MessageBoxShows.ShowUnknownErrorDialogAsync(Properties.Resources.LL_FailedToActivateHeader, Properties.Resources.MessageBox_OK, MessageBoxIconTypes.Error, false,
                                Properties.Resources.LL_FailedToActivateDescription);
                                }
                            });
                        // setFailed runs on this background task after the error handling has been
                        // handed to RunOnGui, and it clears every display flag.
                        setFailed();
                    }
                });
        }


        #region Link creation upload

        /// <summary>
        /// Returns true if in upload process and sets shouldExitAfterUpload flag to true in any case
        /// </summary>
        private bool checkIfUploading()
        {
            // The flag is set on every call, so a single query from the email screen is enough for
            // a later successful group completion to call finishFlow.
            shouldExitAfterUpload = true;
            return uploading;
        }

        private void linkCreationSuccessfullyFinished()
        {
            isLinkCreationSucceeded = true;
            // Chooses the edit view model in the edit state and the create view model otherwise.
            // The chosen one supplies the URL, the path and the password flag for the email
            // screen.
            CreateLiveLinksViewModel lvm = ShareVM.CurrentShareState == ShareState.EditLiveLink ? ShareVM.EditLiveLinksVM : ShareVM.CreateLiveLinksVM;

            if (lvm == null)
            {
                // Without a view model there is nothing to show, so the error is logged and the
                // dialog closes with No.
                App.Current.Logger.LogError("Both CreateLiveLinksVM and EditLiveLinksVM were null. This is bad.");
                ShareVM.CloseDialog(ModalDialogResult.No);
                return;
            }

           // IsUploading is given the checkIfUploading delegate, so each query from the email
           // screen both reports the upload state and sets the exit-after-upload flag.
           // IsPasswordProtected requires a non-empty password, so a checked box with no password
           // reads as unprotected. Tresor links use the tresor name in place of a path.
           ShareVM.SendLinkInEmailVM = new SendLinkInEmailViewModel(ShareVM, lvm.IsTresor ? lvm.TresorName : lvm.GetRelPath(), lvm.IsDirectory, lvm.IsTresor)
           {
               LinkUrl = lvm.PreparedLinkUrl,
               IsUploading = checkIfUploading,
               IsPasswordProtected = lvm.IsPasswordForLink && lvm.Password.Length > 0,
               RelPath = lvm.IsTresor ? lvm.TresorName : lvm.GetRelPath(),
               IsFromActivation = true
           };

            ShareVM.CurrentShareState = ShareState.SendLinkInEmail;
            // The create view model is left in the uploading display state after the switch to the
            // email screen. For local links the group may still be transferring at this point.
            setUploading();
        }

        private void finishFlow()
        {
            RunOnGui(() =>
            {
                // Called from the transfer-group handler, so the notification and the close with
                // Yes are marshalled to the GUI thread.
                ShareVM.LinkCreationFinished();
                ShareVM.CloseDialog(ModalDialogResult.Yes);
            });
        }

        #endregion

        /// <summary>
        /// Flow method for link creation
        /// </summary>
        public async Task PrepareLink()
        {
            // Wraps CloseDialog so the error-state handlers below can pass their dialog result
            // straight through.
            Action<ModalDialogResult> closeDialogWrapped = (mdRes) => { ShareVM.CloseDialog(mdRes); };

            // The pre-checks run in order. Each one that fails shows its message and returns
            // before any core call. They cover: reader accounts, policy revocation, tresor links
            // to an unknown tresor or to the OtherUploads tresor, tresor-sharing restrictions, and
            // DRM tresors.
            if (CurrentUser.UserspaceState.IsReader())
            {
                RunOnGui(() => ShowErrorState(Properties.Resources.ELC_CantCreateEncryptedLinksWithReader, "",
                    true, Properties.Resources.MessageBox_Upgrade, Properties.Resources.MessageBox_Later, (mdr) =>
                    {
                        // The upgrade navigation is started without awaiting, and the dialog
                        // closes immediately with the chosen result.
                        CommonUtils.NavigateToUpgradeSite(CurrentUser.Global, UpgradeMetricsType.UpgradeMetrics_General);
                        closeDialogWrapped(mdr);
                    }, closeDialogWrapped));
                return;
            }

            if (CurrentUser.UserspaceState.CanCreateLiveLink == Error.Types.ErrorCode.RevokedByPolicy14)
            {
                RunOnGui(() => ShowErrorState(Properties.Resources.EncryptedLinkErrorMessage_Policy,
                    Properties.Resources.EncryptedLinkErrorMessage_PolicyDesc,
                    false,
                    Properties.Resources.MessageBox_OK, Properties.Resources.MessageBox_OK, null, closeDialogWrapped));
                return;
            }

            // A tresor link needs a real tresor id; the special OtherUploads tresor is rejected
            // with its own message.
            if (ShareVM?.CreateLiveLinksVM?.IsTresor == true)
            {
                if (tresorId == default(TresorId) || (CurrentUser.Tresors.ContainsKey(tresorId) && CurrentUser.Tresors[tresorId].SpecialTresorType == TresorState.Types.SpecialTresorType.OtherUploads))
                {
                    RunOnGui(() => ShowErrorState(Properties.Resources.ShareModel_ShareDisabledInOtherUploads, Properties.Resources.ShareModel_ShareDisabledInOtherUploadsDescription, false,
                Properties.Resources.MessageBox_OK, Properties.Resources.MessageBox_OK, null, closeDialogWrapped));
                    return;
                }
            }

            // Any sharing restriction other than NoSharingRestriction blocks tresor links but not
            // file or folder links.
            if (CurrentUser.UserspaceState.TresorSharingRestriction != UserspaceState.Types.TresorSharingRestriction.NoSharingRestriction && ShareVM.CreateLiveLinksVM.IsTresor)
            {
                RunOnGui(() => ShowErrorState(Properties.Resources.SharePolicy_TresorCannotBeSharedHeader, Properties.Resources.SharePolicy_TresorCannotBeSharedBody, false,
                    Properties.Resources.MessageBox_OK, Properties.Resources.MessageBox_Cancel, null, closeDialogWrapped));
                return;
            }

            // The tresor must be present in CurrentUser.Tresors when an id is set. The DRM case
            // uses a separate message box and closes with Exit instead of switching to the error
            // state.
            if (tresorId != default(TresorId) && CurrentUser.Tresors[tresorId].IsDrm)
            {
                MessageBoxShows.ShowUnknownErrorDialog(Properties.Resources.LL_DrmTresorsForbidden, Properties.Resources.MessageBox_OK, MessageBoxIconTypes.Error, false);
                RunOnGui(() => ShareVM.CloseDialog(ModalDialogResult.Exit));
                return;
            }

            // The core work runs on a background task that is not awaited, so PrepareLink returns
            // once the checks pass. Callers that await it do not wait for the link to be
            // initialised.
            DoTaskAsync(async () =>
            {
                try
                {
                    if (ShareVM?.CreateLiveLinksVM == null)
                    {
                        App.Current.Logger.LogError("Failed to prepare link! ShareVM or ShareVM.CreateLiveLinksVM is null!");
                        return;
                    }

                    // Local paths are uploaded through a transfer group started by
                    // InitLiveLinkFromLocalAsync; the link id arrives later through transfer-group
                    // events. Cloud paths go through InitLiveLinkFromCloudAsync, which returns the
                    // link id and URL directly.
                    if (ShareVM.CreateLiveLinksVM.IsLocalFileLinksTresorOtherUploadsMode)
                    {
                        if (ShareVM.CreateLiveLinksVM.CreatingLinkItems.Count > 1)//more than one item
                        {
                            // setChoosing takes the semaphore's only slot, so this WaitAsync holds
                            // the task until ProceedCommand releases it. With a single item
                            // neither call happens and the slot stays free.
                            setChoosing();
                            await endChoosingSemaphore.WaitAsync();
                        }

                        InitLiveLinkFromLocalResult res;

                        try
                        {
                            res = await TheCore.InitLiveLinkFromLocalAsync(ShareVM.CreateLiveLinksVM.RelPaths, false);
                        }
                        catch (CoreException ce)
                        {
                            // Core and other exceptions are logged and converted into a result
                            // with an Error, so they share the failure branch below.
                            await App.Current.Logger.LogError("Init live link from local core exception", ce);
                            res = new InitLiveLinkFromLocalResult() { Error = ce.Error };
                        }
                        catch (Exception e)
                        {
                            await App.Current.Logger.LogError("Init live link from local exception", e);
                            res = new InitLiveLinkFromLocalResult() { Error = new Error() { Code = Error.Types.ErrorCode.GenericError1 } };
                        }

                        // preparedResult is Ok1 unless the result carries an error; a result with
                        // no Error object counts as success.
                        preparedResult = res.Error?.IsError() == true ? res.Error.Code : Error.Types.ErrorCode.Ok1;

                        if (!res.Error.IsError())
                        {

                            // A single folder goes straight to the ready view unless the group has
                            // already finished. Every other case shows upload progress until the
                            // group handler changes it.
                            if (IsSingleFolderMode && !isFinished)
                            {
                                setReady();
                            }
                            else
                            {
                                setUploading();
                            }

                            // The group id lets the transfer handlers tell this upload's events
                            // from others.
                            ActualGroupId = res.Result.GroupIdWrapper;

                            try
                            {
                                // The group may have advanced before ActualGroupId was known, so
                                // its current state is fetched and fed through the same handler.
                                // Any failure of this fetch is ignored, and later events take
                                // over.
                                TheCore_TransferGroupStateEvent(TheCore, await TheCore.GetTransferGroupStateAsync(ActualGroupId));
                            }
                            catch { }
                        }
                        else
                        {
                            // Clears the display flags before the error state appears on the GUI
                            // thread.
                            setFailed();

                            RunOnGui(() =>
                            {
                                string header = Properties.Resources.LL_FailedToActivateHeader;
                                string description = Properties.Resources.LL_FailedToActivateDescription;
                                // Two codes get specific texts. ItemCountLimitExceeded uses the
                                // tresor-limit message. FileTooLarge appends the userspace maximum
                                // file size formatted in MB. Every other code keeps the generic
                                // activation failure text.
                                switch (res.Error.Code)
                                {
                                    case Error.Types.ErrorCode.ItemCountLimitExceeded:
                                        header = Properties.Resources.EncryptedLinkErrorMessage_TresorLimit;
                                        description = Properties.Resources.EncryptedLinkErrorMessage_TresorLimitDesc;
                                        break;
                                    case Error.Types.ErrorCode.FileTooLarge:
                                        header = Properties.Resources.EncryptedLinkErrorMessage_BigFile;
                                        description = Properties.Resources.EncryptedLinkErrorMessage_BigFileDesc + " " + CommonUtils.FormatBytes(CurrentUser.UserspaceState.MaximumLiveLinkFileSize, "MB", true);
                                        break;
                                }
                                ShowErrorState(header, description, false,
                                    "", Properties.Resources.MessageBox_Cancel, null, (mdr) => { ShareVM.CloseDialog(mdr); });
                            });
                        }
                    }
                    else
                    {
                        InitLiveLinkFromCloudResult cloudLinkData = null;

                        try
                        {
                            // The cloud init uses the tresor id and the selected relative path;
                            // errors are converted into a result, as on the local path.
                            cloudLinkData = await TheCore.InitLiveLinkFromCloudAsync(tresorId, ShareVM.CreateLiveLinksVM.GetRelPath());
                        }
                        catch (CoreException ce)
                        {
                            await App.Current.Logger.LogError("Init live link core exception", ce);
                            cloudLinkData = new InitLiveLinkFromCloudResult() { Error = ce.Error };
                        }
                        catch (Exception e)
                        {
                            await App.Current.Logger.LogError("Init live link exception", e);
                            cloudLinkData = new InitLiveLinkFromCloudResult() { Error = new Error() { Code = Error.Types.ErrorCode.GenericError1 } };
                        }

                        // Same success rule as on the local path: Ok1 unless an error is reported.
                        preparedResult = cloudLinkData.Error?.IsError() == true ? cloudLinkData.Error.Code : Error.Types.ErrorCode.Ok1;

                        if (cloudLinkData.Error?.IsError() != true)
                        {
                            // On success, the URL and link id are stored and the link state is
                            // fetched. An exception from GetLiveLinkStateAsync is not caught here
                            // and ends in the outer catch, which only logs it.
                            ShareVM.CreateLiveLinksVM.PreparedLinkUrl = cloudLinkData.Result.Url;
                            preparedLinkId = cloudLinkData.Result.LinkId;
                            var llres = await TheCore.GetLiveLinkStateAsync(preparedLinkId, tresorId);
                            preparedLinkData = llres.Proto;

                            // An existing link needs no activation. The flow is marked successful,
                            // the metric is converted from LinkCreated to LinkCopied, and the
                            // dialog moves straight to the send-in-email screen.
                            if (cloudLinkData.Result.AlreadyExists)
                            {
                                isLinkCreationSucceeded = true;
                                ShareVM.CreateLiveLinksVM.PreparedLinkUrl = cloudLinkData.Result.Url;
                                ShareVM.Metric = ExtendedMetricsType.LinkCopied;

                                UserSessionLogger.Helper.ConvertParameters(ExtendedMetricsType.LinkCreated, ExtendedMetricsType.LinkCopied, MetricsFlow.LiveLinkFlow);
                                linkCreationSuccessfullyFinished();
                            }
                        }
                        else
                        {
                            setFailed();

                            RunOnGui(() =>
                            {
                                string description = Properties.Resources.LL_FailedToActivateDescription;
                                // FileTooLarge formats a business or non-business text with the
                                // path and the maximum size in MB. FileTooLargeUploading17 uses
                                // the sync-upload-in-progress text. Other codes keep the generic
                                // description.
                                switch (cloudLinkData.Error.Code)
                                {
                                    case Error.Types.ErrorCode.FileTooLarge:
                                        description = Smart.Format(
                                            CurrentUser.IsBusiness ? Properties.Resources.ELC_General_FileTooLarge_Business : Properties.Resources.ELC_General_FileTooLarge,
                                            ShareVM.CreateLiveLinksVM.GetRelPath(),
                                            CommonUtils.FormatBytes(CurrentUser.UserspaceState.MaximumLiveLinkFileSize, "MB", true));
                                        break;
                                    case Error.Types.ErrorCode.FileTooLargeUploading17:
                                        description = Properties.Resources.ELC_SyncUploadInProgress;
                                        break;
                                }
                                ShowErrorState(Properties.Resources.LL_FailedToActivateHeader, description, false,
                                    "", Properties.Resources.MessageBox_Cancel, null, (mdr) => { ShareVM.CloseDialog(mdr); });
                            });
                        }
                    }

                    // Shared tail of both paths. When link state has been fetched, a successful
                    // preparation copies its URL into the view model; otherwise the generic
                    // activation failure is shown. On the local path, preparedLinkData is set only
                    // by the transfer-group handler, so this block may be skipped.
                    if (preparedLinkData != null)
                    {
                        if (preparedResult == Error.Types.ErrorCode.Ok1)
                        {
                            ShareVM.CreateLiveLinksVM.PreparedLinkUrl = preparedLinkData.Url;
                        }
                        else
                        {
                            App.Current.Logger.Log("Failed to create live link!");
                            setFailed();
                            RunOnGui(() => ShowErrorState(Properties.Resources.LL_FailedToActivateHeader, Properties.Resources.LL_FailedToActivateDescription, false,
                                "", Properties.Resources.MessageBox_Cancel, null, ShareVM.CloseDialog));
                        }
                    }
                }
                catch (NullReferenceException nre)
                {
                    // Exceptions in the background task are only logged; the view keeps whatever
                    // display state it had.
                    App.Current.Logger.Log("Failed to prepare link! Unknown nullreference!", nre);
                }
                catch (Exception e)
                {
                    App.Current.Logger.Log("Failed to prepare link! Exception!", e);
                }
            });
        }
        
        /// <summary>
        /// TheCore upload events
        /// </summary>
        /// <param name="core"></param>
        /// <param name="arg"></param>
        private async void TheCore_TransferGroupStateEvent(CoreBase core, ProtoWrapper<TransferGroupState> arg)
        {
            // Handles both group-added and group-state events. The guard separates the final event
            // for this upload (matching id, RelPathResolvingFinished state and link info present)
            // from everything else, which only updates progress or reports an error.
            InitLiveLinkResultInner llnfo = arg.Proto.InitLiveLinkFromLocalResult;
            if (ActualGroupId == default(Id) || arg.Id != ActualGroupId || llnfo == null || arg.Proto.State != TransferGroupState.Types.State.RelPathResolvingFinished)
            {
                if (!arg.Proto.Error.IsError())
                {
                    // Intermediate events for this group mark the upload as running. Multi-item
                    // uploads take progress from the group's byte counts; single items take it
                    // from the per-transfer events instead.
                    if (arg.Id == ActualGroupId && arg.Proto.State != TransferGroupState.Types.State.RelPathResolvingFinished)
                    {
                        uploading = true;
                        if (!IsSingleMode)
                        {
                            // Zero total bytes gives 0 instead of dividing by zero. Example: 30 of
                            // 120 bytes gives 0.25, which uploadProgressChanged shows as 26
                            // percent.
                            double progress = arg.Proto.TotalBytes == 0 ? 0 : (double)arg.Proto.CompletedBytes / arg.Proto.TotalBytes;
                            uploadProgressChanged(progress);
                        }

                        if (llnfo != null)
                        {
                            // Link info can arrive before resolving finishes. The first time it
                            // does, while the link id is still 0, the id and URL are stored and
                            // the link state is fetched; any fetch failure is ignored.
                            if (preparedLinkId.Value == 0)
                            {
                                preparedLinkId = llnfo.LinkId;
                                ShareVM.CreateLiveLinksVM.PreparedLinkUrl = llnfo.Url;
                                try
                                {
                                    var link = await TheCore.GetLiveLinkStateAsync(preparedLinkId);
                                    preparedLinkData = link.Proto;
                                }
                                catch { }
                            }
                        }
                    }
                }
                else if (arg.Id == ActualGroupId)
                {
                    // An error in the current group's event fails the flow.
                    uploading = false;
                    setFailed();
                    string mainReason = Properties.Resources.LL_FailedToActivateDescription;
                    // FileTooLargeUploading17 gets the upload-failed text. Every other code keeps
                    // the generic activation failure description.
                    switch (arg.Proto.Error.Code)
                    {
                        case Garrimex.Asyncapi.Messages.Error.Types.ErrorCode.FileTooLargeUploading17:
                            {
                                mainReason = Properties.Resources.EncryptedLinkErrorMessage_UploadFailedOpen;
                                break;
                            }
                    }
                    // The error state is built on the GUI thread, because this handler runs on a
                    // core callback.
                    RunOnGui(() => ShowErrorState(Properties.Resources.LL_FailedToActivateHeader, mainReason, false, "", Properties.Resources.MessageBox_Cancel, null, (mdr) => { ShareVM.CloseDialog(mdr); }));
                }

                // Events for other groups, and non-final events without errors, end here with no
                // further effect.
                return;
            }

            // Final event. Clearing ActualGroupId sends later events for this group into the
            // ignore branch, and Dispose no longer sees a running group to remove.
            uploading = false;
            ActualGroupId = default(Id);

            // The group's own error decides preparedResult: Ok1 on success, otherwise its code.
            preparedResult = arg.Proto.Error.IsError() ? arg.Proto.Error.Code : Error.Types.ErrorCode.Ok1;

            if (!arg.Proto.Error.IsError())
            {
                isFinished = true;

                // finishFlow closes the dialog only when checkIfUploading has been called and the
                // state is still CreateLiveLink.
                if (shouldExitAfterUpload && ShareVM.CurrentShareState == ShareState.CreateLiveLink)
                {
                    finishFlow();
                }

                // If the link was already activated while the upload was running, only a success
                // toast is shown. The return also skips the transfer-group removal at the end.
                if (isLinkCreationSucceeded)
                {
                    // The toast shows the item count when several items were uploaded, and
                    // otherwise the single item's name, falling back to '1 item'. Example: three
                    // items give '3'.
                    var item = ShareVM.CreateLiveLinksVM.CreatingLinkItems.Count > 1 ? ShareVM.CreateLiveLinksVM.CreatingLinkItems.Count.ToString() : ShareVM.CreateLiveLinksVM.CreatingLinkItems?.FirstOrDefault()?.Name;
                    ToastManager.Instance.ShowToastNotification(Smart.Format(Properties.Resources.OtherUploads_UploadSuccessfulToast, item ?? "1 item"), MessageBoxIconTypes.Success);
                    return;
                }
                else
                {
                    // Without auto-creation, the toast appears only for multi-item uploads. Single
                    // files and single folders stay on the dialog so the link can be activated.
                    if (!isAutoCreate)
                    {
                        if (!IsSingleFolderMode && !IsSingleMode)
                        {
                            var item = ShareVM.CreateLiveLinksVM.CreatingLinkItems.Count > 1 ? ShareVM.CreateLiveLinksVM.CreatingLinkItems.Count.ToString() : ShareVM.CreateLiveLinksVM.CreatingLinkItems?.FirstOrDefault()?.Name;
                            ToastManager.Instance.ShowToastNotification(Smart.Format(Properties.Resources.OtherUploads_UploadSuccessfulToast, item ?? "1 item"), MessageBoxIconTypes.Success);
                        }
                    }
                }

                if (isAutoCreate && !llnfo.AlreadyExists)//AlreadyExists is true when the link is already there, and nothing new is created to the server. As we sadly dont have another way to figure out the link is created, or reactivated, even in this case the UI should change a bit.
                {
                    // createTheLinkNow is started without awaiting, so this handler returns while
                    // activation runs.
                    createTheLinkNow();
                    return;
                }
                else
                {
                    // Otherwise the link is shown as ready. The id and URL come from the final
                    // link info, and the link state is refreshed in the background.
                    setReady();
                    preparedLinkId = llnfo.LinkId;
                    ShareVM.CreateLiveLinksVM.PreparedLinkUrl = llnfo.Url;
                    DoTaskAsync(async () =>
                    {
                        try
                        {
                            var link = await TheCore.GetLiveLinkStateAsync(preparedLinkId);
                            preparedLinkData = link.Proto;
                        }
                        catch { }
                    });

                    // An existing link skips activation and goes straight to the send-in-email
                    // screen, as in the AlreadyExists case of a cloud init.
                    if (llnfo.AlreadyExists)
                    {
                        isLinkCreationSucceeded = true;
                        ShareVM.CreateLiveLinksVM.PreparedLinkUrl = llnfo.Url;
                        linkCreationSuccessfullyFinished();
                    }
                }
            }
            else
            {
                // An error on the final event fails the flow with the generic activation message.
                setFailed();
                RunOnGui(() => ShowErrorState(Properties.Resources.LL_FailedToActivateHeader, Properties.Resources.LL_FailedToActivateDescription, false,
                    "", Properties.Resources.MessageBox_Cancel, null, (mdr) => { ShareVM.CloseDialog(mdr); }));
            }

            // A finished group is removed from the core only when the core marks it as removable;
            // errors are ignored.
            DoTaskAsync(
                async () =>
                {
                    try
                    {
                        if (arg.Proto.CanRemove)
                        {
                            await TheCore.RemoveTransferGroupAsync(arg.Id);
                        }
                    }
                    catch { }
                });
        }

        /// <summary>
        /// TheCore upload events
        /// </summary>
        /// <param name="core"></param>
        /// <param name="arg"></param>
        private void TheCore_TransferStateEvent(CoreBase core, ProtoWrapper<TransferState> arg)
        {
            // Multi-item and single-folder uploads sum per-transfer progress in
            // uploadComplexProgressChanged. A single file uses the transfer's own progress.
            if (!IsSingleMode|| IsSingleFolderMode)
            {
                // Only transfers of this group with a non-empty RelPath contribute.
                if (!(ActualGroupId == default(Id) || arg.Id != ActualGroupId || string.IsNullOrEmpty(arg.Proto.RelPath)))
                {
                    uploadComplexProgressChanged(arg.Id, arg.Id2, arg.Proto.Progress, arg.Proto.RelPath);
                }
            } else
            {
                // In single mode, progress is applied only for transfers of this group whose
                // RelPath is not among the selected RelPaths. A value below 1.0 also switches the
                // view back to uploading.
                if (!(ActualGroupId == default(Id) || arg.Id != ActualGroupId || string.IsNullOrEmpty(arg.Proto.RelPath) || ShareVM.CreateLiveLinksVM.RelPaths.Contains(arg.Proto.RelPath)))
                {
                    if (arg.Proto.Progress < 1.0)
                    {
                        setUploading();
                    }
                    uploadProgressChanged(arg.Proto.Progress);
                }
            }
        }

        /// <summary>
        /// Make switches to display the main elements depending on the upload process and status
        /// </summary>
        private void setChoosing()
        {
            // Runs on the background task in PrepareLink. If the slot is already taken, this Wait
            // blocks that task until it is released.
            endChoosingSemaphore.Wait();
            // Each set* helper writes all five display flags, so at most one of them is true after
            // any call and the view shows a single state.
            ShareVM.CreateLiveLinksVM.IsItemChoosing = true;
            ShareVM.CreateLiveLinksVM.IsUploading = false;
            ShareVM.CreateLiveLinksVM.IsInitializing = false;
            ShareVM.CreateLiveLinksVM.IsCreated = false;
            ShareVM.CreateLiveLinksVM.IsCreating = false;
        }

        /// <summary>
        /// Make switches to display the main elements depending on the upload process and status
        /// </summary>
        private void setUploading()
        {
            ShareVM.CreateLiveLinksVM.IsItemChoosing = false;
            ShareVM.CreateLiveLinksVM.IsUploading = true;
            ShareVM.CreateLiveLinksVM.IsInitializing = false;
            ShareVM.CreateLiveLinksVM.IsCreated = false;
            ShareVM.CreateLiveLinksVM.IsCreating = false;
        }

        /// <summary>
        /// Make switches to display the main elements depending on the upload process and status
        /// </summary>
        private void setInitializing()
        {
            ShareVM.CreateLiveLinksVM.IsItemChoosing = false;
            ShareVM.CreateLiveLinksVM.IsUploading = false;
            ShareVM.CreateLiveLinksVM.IsInitializing = true;
            ShareVM.CreateLiveLinksVM.IsCreated = false;
            ShareVM.CreateLiveLinksVM.IsCreating = false;
        }

        /// <summary>
        /// Make switches to display the main elements depending on the upload process and status
        /// </summary>
        private void setGenerating()
        {
            ShareVM.CreateLiveLinksVM.IsItemChoosing = false;
            ShareVM.CreateLiveLinksVM.IsUploading = false;
            ShareVM.CreateLiveLinksVM.IsInitializing = false;
            ShareVM.CreateLiveLinksVM.IsCreated = false;
            ShareVM.CreateLiveLinksVM.IsCreating = true;
        }

        /// <summary>
        /// Make switches to display the main elements depending on the upload process and status
        /// </summary>
        private void setReady()
        {
            ShareVM.CreateLiveLinksVM.IsItemChoosing = false;
            ShareVM.CreateLiveLinksVM.IsUploading = false;
            ShareVM.CreateLiveLinksVM.IsInitializing = false;
            ShareVM.CreateLiveLinksVM.IsCreated = true;
            ShareVM.CreateLiveLinksVM.IsCreating = false;
        }

        /// <summary>
        /// Make switches to display the main elements depending on the upload process and status
        /// </summary>
        private void setPreActivate()
        {
            // Clears every flag, the same as setFailed, so no state panel is selected.
            ShareVM.CreateLiveLinksVM.IsItemChoosing = false;
            ShareVM.CreateLiveLinksVM.IsUploading = false;
            ShareVM.CreateLiveLinksVM.IsInitializing = false;
            ShareVM.CreateLiveLinksVM.IsCreated = false;
            ShareVM.CreateLiveLinksVM.IsCreating = false;
        }

        /// <summary>
        /// Make switches to display the main elements depending on the upload process and status
        /// </summary>
        private void setFailed()
        {
            // Clears every display flag. The visible error itself comes from ShowErrorState, not
            // from these flags.
            ShareVM.CreateLiveLinksVM.IsItemChoosing = false;
            ShareVM.CreateLiveLinksVM.IsUploading = false;
            ShareVM.CreateLiveLinksVM.IsInitializing = false;
            ShareVM.CreateLiveLinksVM.IsCreated = false;
            ShareVM.CreateLiveLinksVM.IsCreating = false;
        }

        /// <summary>
        /// Starts the model
        /// </summary>
        internal void StartWork()
        {
            // The task returned by PrepareLink is not awaited; its work continues in the
            // background.
            PrepareLink();
        }

        private void uploadProgressChanged(double progress)
        {
            var origProgress = ShareVM.CreateLiveLinksVM.FileUploadProgress;
            // Maps progress from 0..1 to a percent, adds 1 and caps at 100. Examples: 0.25 gives
            // 26, and 0.995 and 1.0 both give 100. The bar only moves forward, because a value
            // below the one already shown is ignored.
            var progressToShow = Math.Min(100, (int)(progress * 100) + 1);
            if (origProgress <= progressToShow)
            {
                ShareVM.CreateLiveLinksVM.FileUploadProgress = progressToShow;
            }
        }

        /// <summary>
        /// Number of the sent files
        /// </summary>
        private int realItemCount = -1;

        /// <summary>
        /// Partial progresses of the sent files
        /// </summary>
        private Dictionary<Id2, double> progresses = new Dictionary<Id2, double>();

        /// <summary>
        /// Makes a transfer complex process specific proress bar
        /// </summary>
        /// <param name="transferId"></param>
        /// <param name="progress"></param>
        /// <param name="relPath"></param>
        private void uploadComplexProgressChanged(Id groupId, Id2 transferId, double progress, string relPath)
        {
            // Progress is stored per transfer id, so repeated events for one file overwrite its
            // value instead of adding up.
            progresses[transferId] = progress;
            double totalProgress = 0;

            if(realItemCount < 0)
            {
                // On the first call, the files and total size under the selected paths are
                // counted; the size is also published to the view model.
                realItemCount = ContextEnvironment.GetCountOfFilesInFilesAndDirs(ShareVM.CreateLiveLinksVM.RelPaths.ToArray());
                ShareVM.CreateLiveLinksVM.ItemsSizeInBytes = ContextEnvironment.GetSizeOfFilesAndDirs(ShareVM.CreateLiveLinksVM.RelPaths.ToArray());
  
            }

            // Each file contributes an equal share, whatever its size. Example: 4 files at 1.0,
            // 0.5, 0 and 0 give 0.375, shown as 38 percent.
            double single = 1.0 / (double)realItemCount;

            foreach (KeyValuePair<Id2, double> kvp in progresses)
            {
                totalProgress += kvp.Value * single;
            }

            var origProgress = ShareVM.CreateLiveLinksVM.FileUploadProgress;
            var progressToShow = Math.Min(100, (int)(totalProgress * 100) + 1);
            
            if (origProgress <= progressToShow)
            {
                ShareVM.CreateLiveLinksVM.FileUploadProgress = progressToShow;
            }
        }

        /// <summary>
        /// Closes the window on GUI thread
        /// </summary>
        private void closeDialogOnGui()
        {
            // Closes with Exit through RunOnGuiBlock; it serves as the cancel action when an
            // invitation fails.
            RunOnGuiBlock(() => ShareVM.CloseDialog(ModalDialogResult.Exit));
        }

        /// <summary>
        /// Shows the policy error in a Messagebox
        /// </summary>
        /// <param name="err"></param>
        private bool showError(EncryptedErrorType encryptedErrorType, Error.Types.ErrorCode err)
        {
            // Canceled22 shows nothing and returns false.
            if(err == Error.Types.ErrorCode.Canceled22)
            {
                return false;
            }

            bool? ret = false;
            RunOnGuiBlock(() =>
            {
                // The window receives the maximum file size in MB and whether the subscription is
                // Basic. Only an explicit true dialog result makes the method return true.
                EncryptedErrorMessageViewModel evm = new EncryptedErrorMessageViewModel(encryptedErrorType, CommonUtils.FormatBytes(CurrentUser.UserspaceState.MaximumLiveLinkFileSize, "MB", true), CurrentUser.UserspaceState.SubscriptionType == UserspaceState.Types.SubscriptionType.Basic, err);

                var evw = new EncryptedErrorMessage() { DataContext = evm };
                ret = evw.ShowDialogEx(App.Current.MainWindow);
            });

            if (ret != true)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Tries to copy the link to the clipboard
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="fullUrl"></param>
        private bool failsafeCopyClipboard(string fileName, string fullUrl)
        {
            // IsCreated and IsCreating are set the same way on both paths. Only the return value
            // reports whether the clipboard accepted the URL.
            if(!CommonUtils.ClipboardSetText(fullUrl))
            {
                ShareVM.CreateLiveLinksVM.IsCreated = true;
                ShareVM.CreateLiveLinksVM.IsCreating = false;
                return false;
            }
            else
            {
                ShareVM.CreateLiveLinksVM.IsCreated = true;
                ShareVM.CreateLiveLinksVM.IsCreating = false;
                return true;
            }
        }

        /// <summary>
        /// Initialises the commands in the tresor invitation viewmodel
        /// </summary>
        private void initInviteCommands()
        {
            ShareVM.InviteMembersVM.SendLinkEmailCommand = new DelegateCommand(
                (arg) =>
                {
                    // Builds a semicolon-terminated list. Example: emails a and b give 'a;b;'. It
                    // becomes the optional recipients of the email screen.
                    string notInvitedString = "";
                    foreach (string s in ShareVM.InviteMembersVM.NotInvitedMembers)
                    {
                        notInvitedString += s + ";";
                    }

                    // Metrics record the invitation-link flow, how many members were not invited,
                    // and whether a message was written.
                    ShareVM.InviteMembersVM.AdvancedToSendInEmail = true;
                    UserSessionLogger.Helper.AddFlow(MetricsFlow.InvitationLinkFlow, ExtendedMetricsType.InvitationLinkCreated, "", "", "minimal");
                    UserSessionLogger.Helper.UpdateProperty(MetricsFlow.InvitationLinkFlow, "count", ShareVM.InviteMembersVM.NotInvitedMembers.Count.ToString());
                    UserSessionLogger.Helper.UpdateProperty(MetricsFlow.InvitationLinkFlow, "invite_message", !string.IsNullOrEmpty(ShareVM.InviteMembersVM.OptionalShareMessage));

                    // Switches to the email screen in invitation-link mode, already on the
                    // providers screen and not password-protected, then copies the link to the
                    // clipboard.
                    ShareVM.SendLinkInEmailVM = new SendLinkInEmailViewModel(ShareVM, ShareVM.TresorName, false, true);
                    ShareVM.CurrentShareState = ShareState.SendLinkInEmail;
                    ShareVM.SendLinkInEmailVM.LinkUrl = ShareVM.InviteMembersVM.Link;
                    ShareVM.SendLinkInEmailVM.RelPath = ShareVM.TresorName;
                    ShareVM.SendLinkInEmailVM.IsOnEmailProvidersScreen = true;
                    ShareVM.SendLinkInEmailVM.IsInvitationLinkMode = true;
                    ShareVM.SendLinkInEmailVM.IsPasswordProtected = false;
                    ShareVM.SendLinkInEmailVM.OptionalRecipients = notInvitedString;

                    ShareVM.SendLinkInEmailVM.OptionalShareMessage = ShareVM.InviteMembersVM.OptionalShareMessage;

                    CommonUtils.ClipboardSetText(ShareVM.InviteMembersVM.Link);
                });

            ShareVM.InviteMembersVM.SendInvitation = new AsyncDelegateCommand(
                async (obj) =>
                {
                    // Every new user gets the same selected role. A duplicate email makes
                    // Dictionary.Add throw before any core call.
                    IDictionary<string, Roles> inviteDict = new Dictionary<string, Roles>();
                    foreach (var user in ShareVM.InviteMembersVM.NewUsers)
                    {
                        inviteDict.Add(user.Email, ShareVM.InviteMembersVM.SelectedNewRole.Role);
                    }

                    // DoTaskAsync returns a task that yields the inner task. The first await gets
                    // that inner task, and the second waits for the invitation work itself.
                    await await DoTaskAsync(async () =>
                    {
                        ShareVM.InviteMembersVM.Inviting = true;
                        var theMembers = new List<InviteTresorMembers.Types.Member>();
                        InviteTresorMembersResult res = null;
                        foreach (var kvp in inviteDict)
                        {
                            // Roles are converted to core permissions through PermissionFromRole.
                            theMembers.Add(new InviteTresorMembers.Types.Member() { Email = kvp.Key, Permission = PermissionFromRole(kvp.Value) });
                        }
                        try
                        {
                            res = await TheCore.InviteTresorMembersAsync(tresorId, theMembers, ShareVM.InviteMembersVM.OptionalShareMessage);
                        } catch (Exception e)
                        {
                            App.Current.Logger.LogError("Failed to invite members!", e);
                            // On failure, the error state is shown and its cancel button closes
                            // the dialog through closeDialogOnGui.
                            this.ShowErrorState(Properties.Resources.Generic_Error,
                                Properties.Resources.Members_InviteUserFailed, false, "",
                                Properties.Resources.MessageBox_Cancel, null, (mdr) => closeDialogOnGui());

                            return;
                        }

                        // Members the core lists in CanBeInvitedWithLink were not invited
                        // directly. Example: 5 emails with 2 in that list give 3, so the plural
                        // toast shows 3. With exactly 1, the toast names the first email in the
                        // dictionary.
                        int invitedCount = inviteDict.Count - (res.Result.CanBeInvitedWithLink?.Count ?? 0);
                        if (invitedCount == 1)
                        {
                            var email = inviteDict.First().Key;
                            ToastManager.Instance.ShowToastNotification(Smart.Format(Properties.Resources.Toast_UserInvited, email), MessageBoxIconTypes.Success);
                        }
                        else if (invitedCount > 1)
                        {
                            ToastManager.Instance.ShowToastNotification(Smart.Format(Properties.Resources.Toast_UsersInvited, invitedCount), MessageBoxIconTypes.Success);
                        }

                        ShareVM.InviteMembersVM.Inviting = false;
                        // Users who can only join by link get an invitation link created for them;
                        // otherwise the dialog closes with Yes.
                        if (res.Result.CanBeInvitedWithLink?.Count > 0)
                        {
                            await createLink(res.Result.CanBeInvitedWithLink);
                        }
                        else
                        {
                            RunOnGui(() => ShareVM.CloseDialog(ModalDialogResult.Yes));
                        }

                        // The metric counts every entered email, including those that will receive
                        // a link instead.
                        UserSessionLogger.Instance.LogMetricAlways(ShareVM.InviteMembersVM.ComingFromNewTresorDialog ? ExtendedMetricsType.ExtendedMetrics_v2_Share_Invite_CreatedTresor : ExtendedMetricsType.ExtendedMetrics_v4_Share_Invite_ExistingTresor, inviteDict.Count);

                        if (!string.IsNullOrEmpty(ShareVM.InviteMembersVM.OptionalShareMessage))
                        {
                            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v2_Share_Invite_ShareMessage);
                        }
                    });
                });

            DoTaskAsync(() => ShareVM.InviteMembersVM.IsOutlookConfigured = ContextEnvironment.IsOutlookConfigured());
        }

        /// <summary>
        /// Creates an invitation link for the given members on a background task. The optional
        /// one-second delay runs first, and the createLink task is not awaited.
        /// </summary>
        internal void ForceCreateLink(Google.Protobuf.Collections.RepeatedField<InviteTresorMembers.Types.Member> notInviteds, bool shouldSleep = false)
        {
            DoTaskAsync(async () =>
            {
                if (shouldSleep)
                {
                    await Task.Delay(1000);
                }

                createLink(notInviteds);
            });
        }

        private async Task createLink(Google.Protobuf.Collections.RepeatedField<InviteTresorMembers.Types.Member> notInviteds)
        {
            // The not-invited emails are added to the visible list on the GUI thread; the
            // collection itself is not changed.
            RunOnGui(() => {
                foreach (var invited in notInviteds)
                {
                    ShareVM.InviteMembersVM.NotInvitedMembers.Add(invited.Email);
                }
            });

            // Leaves invite mode and shows link generation before the core call.
            ShareVM.InviteMembersVM.IsInviteMode = false;
            ShareVM.InviteMembersVM.IsLinkGenerating = true;

            // Copies each member's email and permission into a plain list for the core call.
            var members = new List<InviteTresorMembers.Types.Member>();
            foreach (var invited in notInviteds)
            {
                members.Add(new InviteTresorMembers.Types.Member() { Email = invited.Email, Permission = invited.Permission });
            }

            // The invitation link expires 30 days after the start of today, expressed as Unix
            // time.
            long exp = (DateTime.Today + TimeSpan.FromDays(30)).ToUnixTime();

            CreateInvitationLinkResult res = null;
            try
            {
                res = await TheCore.CreateInvitationLinkAsync(tresorId, members, "", "", exp);
            } catch (Exception e)
            {
                // The exception's message is shown in a dialog right away.
                MessageBoxShows.ShowUnknownErrorDialog(string.Format("link not created ,reason: {0}", e.Message), "OK", MessageBoxIconTypes.Error);
                res = new CreateInvitationLinkResult() { Error = new Error() { Code = Error.Types.ErrorCode.GenericError1 } };
            }

            // Generation and copied flags are set before the result is checked, so they change on
            // failure too.
            ShareVM.InviteMembersVM.IsLinkGenerating = false;
            ShareVM.InviteMembersVM.IsLinkCopied = true;

            // If the call threw, res carries a generic error here.
            if (res.Error.IsError())
            {
                // Failure closes the dialog with No and shows the generic link-creation error.
                App.Current.Logger.LogError("Failed to create invitation link!", res.Error.Code);
                RunOnGui(() => {
                    ShareVM.CloseDialog(ModalDialogResult.No);
                    MessageBoxShows.ShowUnknownErrorDialog(Properties.Resources.InvitationLink_LinkCreationFailed, Properties.Resources.MessageBox_OK, MessageBoxIconTypes.Error, true);
                });
            }
            else
            {
                ShareVM.InviteMembersVM.IsLinkGenerating = false;
                ShareVM.InviteMembersVM.IsLinkCopied = true;

                // On success, the URL is stored in the invite view model and copied to the
                // clipboard on the GUI thread.
                string linkUrl = res.Result.Url_;
                ShareVM.InviteMembersVM.Link = linkUrl;
                RunOnGui(() =>
                {
                    CommonUtils.ClipboardSetText(linkUrl);
                });
            }

        }

        /// <summary>
        /// Current viewmodel connected to the window
        /// </summary>
        public ShareViewModel ShareVM { get; set; }

        /// <summary>
        /// Returns all known roles
        /// </summary>
        public static List<Roles> RolesAsList()
        {
            // Ordered from lowest to highest role: Viewer, Editor, Manager, Owner.
            return new List<Roles>() { Roles.Viewer, Roles.Editor, Roles.Manager, Roles.Owner };
        }

        /// <summary>
        /// Returns viewmodel to attach to the window dialog
        /// </summary>
        /// <returns>the viewmodel</returns>
        public object GetViewModel()
        {
            return ShareVM;
        }

        private void initializeModifyLiveLinkVM(bool isRmsTresor, string tName, TresorMemberState.Types.Permission myPerm, ProtoWrapper<LiveLinkState> linkState)
        {
            // The edit view model is created, initialised with the userspace state, and then
            // filled from the link state by LoadLinkdataForLinkModify.
            ShareVM.EditLiveLinksVM = new CreateLiveLinksViewModel(ShareVM, CurrentUser.UserspaceState, isRmsTresor, tName, myPerm, linkState);
            ShareVM.EditLiveLinksVM.Initialize(CurrentUser.UserspaceState, ShareVM);

            ShareVM.EditLiveLinksVM.LoadLinkdataForLinkModify(linkState);
        }

        /// <summary>
        /// Model initialisation
        /// </summary>
        /// <param name="parameters"></param>
        public void Initialize(IModelInputParameters parameters)
        {
            // Transfer handlers are attached for every parameter type, and Dispose detaches them.
            // Added and state events share one handler each.
            TheCore.TransferGroupAddedEvent += TheCore_TransferGroupStateEvent;
            TheCore.TransferGroupStateEvent += TheCore_TransferGroupStateEvent;
            TheCore.TransferAddedEvent += TheCore_TransferStateEvent;
            TheCore.TransferStateEvent += TheCore_TransferStateEvent;

            //Generic
            if (parameters is CurrentUserInputParameters)
            {
                // Every later branch reads CurrentUser, and only this branch sets it.
                CurrentUserInputParameters cuip = parameters as CurrentUserInputParameters;
                CurrentUser = cuip.CurrentUser;

                isFree = CurrentUser.UserspaceState.SubscriptionType == UserspaceState.Types.SubscriptionType.Free;
                userEmail = CurrentUser.Email;
            }

            if (parameters is ShareMainModelInputParameters)
            {
                ShareMainModelInputParameters smmip = parameters as ShareMainModelInputParameters;

                //General
                tresorId = smmip.TresorId;
                // Share-dialog flow; the tresor must be present in CurrentUser.Tresors. A
                // non-default LinkId switches the dialog metric to the modify-link dialog.
                TresorState tState = CurrentUser.Tresors[tresorId];

                ShareVM = new ShareViewModel(tState.Name, tState.Permission, smmip.LinkId == default(Id) ? ExtendedMetricsType.ExtendedMetrics_v4_Share_Dialog : ExtendedMetricsType.ExtendedMetrics_v6_ModifyLiveLinkDialog);

                ShareVM.ShareMainVM = new ShareMainViewModel(ShareVM);

                // The invite and create view models are both built, so either screen can be
                // reached from the main view.
                ShareVM.InviteMembersVM = new InviteMembersViewModel(smmip.CanInviteSomeone, this.CurrentUser.Email, ShareVM, CurrentUser.UserspaceState.SubscriptionType, tState.Permission, tState.Name, isDrm: tState.IsDrm);
                ShareVM.CreateLiveLinksVM = new CreateLiveLinksViewModel(this.ShareVM, tState.IsDrm, true, true, tState.Name, tState.Permission);
                ShareVM.CreateLiveLinksVM.Initialize(CurrentUser.UserspaceState, ShareVM);


                //State
                if (smmip.ShareWithInvite)
                {
                    // ShareWithInvite opens the dialog directly on the invitation screen.
                    ShareVM.CurrentShareState = ShareState.InviteMembers;
                }

                LiveLinkState llState = null;
                Id llId = new Id();
                // With a link id, the edit view model is also prepared from the supplied link
                // state.
                if (smmip.LinkId != default(Id))
                {
                    llState = smmip.LinkState.Proto;
                    llId = smmip.LinkId;
                    initializeModifyLiveLinkVM(tState.IsDrm, tState.Name, tState.Permission, smmip.LinkState);
                }

                ShareVM.ShareMainVM.Initialize(tState.Name, tState.SpecialTresorType, llState, llId, !(this.CurrentUser.UserspaceState.TresorSharingRestriction == UserspaceState.Types.TresorSharingRestriction.NoTresorSharing), ShareVM);
                isDrmTresor = tState.IsDrm;
                // UpdateUserList is not awaited; it fills the member list in the background.
                UpdateUserList(false);

                // The commands are wired after the view models exist, because these methods assign
                // into them.
                initInviteCommands();
                initLinkCommands();
            }
            else if (parameters is CreateLiveLinksModelInputParameters)
            {
                CreateLiveLinksModelInputParameters clvmip = parameters as CreateLiveLinksModelInputParameters;

                tresorId = clvmip.TresorId;
                // Reactivation only changes the metric recorded when activation starts.
                isReactivate = clvmip.IsReactivateMode;

                string tN = "";
                TresorMemberState.Types.Permission tP = TresorMemberState.Types.Permission.Graylisted;
                // FirstOrDefault returns a default pair when no OtherUploads tresor exists, so the
                // comparison then matches only a default tresor id.
                var otherUploads = CurrentUser.Tresors.FirstOrDefault(x => x.Value.SpecialTresorType == TresorState.Types.SpecialTresorType.OtherUploads);

                if (otherUploads.Key == clvmip.TresorId)
                {
                    UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "other_uploads", "yes");
                }

                LiveLinkState llState = null;
                Id llId = new Id();
                TresorState.Types.SpecialTresorType sT = TresorState.Types.SpecialTresorType.None;
                TresorState tState = null;

                // A positive tresor id means an existing tresor. Otherwise the link goes into the
                // OtherUploads tresor with owner permission and no DRM.
                if (tresorId.Value > 0)
                {
                    UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v2_SSEL_InExistingTresor);
                    var t = CurrentUser.Tresors[tresorId];
                    tN = t.Name;
                    sT = t.SpecialTresorType;
                    isDrmTresor = t.IsDrm;
                    tP = t.Permission;

                    if (clvmip.IsTresorLink)
                    {
                        // A tresor link shows existing link data only when the tresor reports a
                        // live link id.
                        if (t.LiveLinkId > 0)
                        {
                            llState = clvmip.LinkState;
                            llId = clvmip.LinkId;
                        }
                    }

                    tState = t;
                }
                else
                {
                    UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v2_SSEL_InEncryptedLinksTresor);
                    tP = TresorMemberState.Types.Permission.Owner;
                    isDrmTresor = false;
                    try
                    {

                        // First throws InvalidOperationException when no tresor matches; the catch
                        // below falls back to a fixed name.
                        var id = CurrentUser.Tresors.First(x => x.Value.SpecialTresorType == TresorState.Types.SpecialTresorType.OtherUploads).Value;
                        tN = id.Name;
                        tState = id;
                    }
                    catch (InvalidOperationException)
                    {
                        tN = "Other Uploads";
                    }
                }

                // This flow opens directly on the create-link screen.
                ShareVM = new ShareViewModel(tN, tP, ExtendedMetricsType.LinkCreated);
                ShareVM.ShareMainVM = new ShareMainViewModel(ShareVM);

                ShareVM.CurrentShareState = ShareState.CreateLiveLink;
                ShareVM.CreateLiveLinksVM = new CreateLiveLinksViewModel(this.ShareVM, isDrmTresor, clvmip.IsFolderLink, clvmip.IsTresorLink, tN, tP);
                ShareVM.CreateLiveLinksVM.Initialize(CurrentUser.UserspaceState, ShareVM);
                ShareVM.ShareMainVM.Initialize(tN, sT, llState, llId, !(this.CurrentUser.UserspaceState.TresorSharingRestriction == UserspaceState.Types.TresorSharingRestriction.NoTresorSharing), ShareVM);
                // A single local path is also kept as the full local path, which the error dialogs
                // use as a file-name fallback.
                if (clvmip.IsLocal && clvmip.RelOrFullPaths.Length == 1)
                {
                    ShareVM.CreateLiveLinksVM.FullPathIfLocalFile = clvmip.RelOrFullPaths.First();
                }
                ShareVM.CreateLiveLinksVM.IsTresor = clvmip.IsTresorLink;
                // Several paths are shown as a directory even when the folder flag is false.
                ShareVM.CreateLiveLinksVM.IsDirectory = clvmip.IsFolderLink || clvmip.RelOrFullPaths.Length > 1;
                ShareVM.CreateLiveLinksVM.SetRelPath(clvmip.RelOrFullPaths);
                // This flag selects the local-upload path in PrepareLink.
                ShareVM.CreateLiveLinksVM.IsLocalFileLinksTresorOtherUploadsMode = clvmip.IsLocal;
                ShareVM.CreateLiveLinksVM.IsModifyMode = false;
                ShareVM.CreateLiveLinksVM.MyTresorPermission = tP;
                // Local links start in the uploading view before PrepareLink runs.
                if (clvmip.IsLocal)
                {
                    setUploading();
                }

                // Without a tresor state, the invite view model gets owner permission, a fixed
                // name and no DRM.
                if (tState != null)
                {
                    ShareVM.InviteMembersVM = new InviteMembersViewModel(clvmip.CanInviteSomeone, this.CurrentUser.Email, ShareVM, CurrentUser.UserspaceState.SubscriptionType,tState.Permission, tState.Name, tState.IsDrm);
                }
                else
                {
                    ShareVM.InviteMembersVM = new InviteMembersViewModel(clvmip.CanInviteSomeone, this.CurrentUser.Email, ShareVM, CurrentUser.UserspaceState.SubscriptionType, TresorMemberState.Types.Permission.Owner, "Other uploads", false);
                }

                initInviteCommands();
                initLinkCommands();
                // PrepareLink starts straight away. The member events are subscribed only in this
                // flow, and Dispose removes them.
                PrepareLink();
                TheCore.TresorMemberAddedEvent += TheCore_TresorMemberAddedEvent;
                TheCore.TresorMemberRemovedEvent += TheCore_TresorMemberRemovedEvent;
                TheCore.TresorMemberStateEvent += TheCore_TresorMemberStateEvent;
            }
            else if (parameters is EmailLinkInputParameters)
            {
                EmailLinkInputParameters empip = parameters as EmailLinkInputParameters;
                // Opens straight on the send-in-email screen for an existing link;
                // initInviteCommands and initLinkCommands are not called here.
                ShareVM = new ShareViewModel("", TresorMemberState.Types.Permission.Graylisted, ExtendedMetricsType.LinkCopied);
                var otherUploads = CurrentUser.Tresors.FirstOrDefault(x => x.Value.SpecialTresorType == TresorState.Types.SpecialTresorType.OtherUploads);
                // The other_uploads metric property is set only when the link belongs to the
                // OtherUploads tresor.
                if (otherUploads.Key == empip.LinkVM.TresorId)
                {
                    UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "other_uploads", "yes");
                }
                ShareVM.ShareMainVM = new ShareMainViewModel(ShareVM);
                ShareVM.CurrentShareState = ShareState.SendLinkInEmail;

                // The main view gets link data only from live-link view models.
                if (empip.LinkVM is LiveLinkViewModel)
                {
                    LiveLinkViewModel llvm = empip.LinkVM as LiveLinkViewModel;
                    ShareVM.ShareMainVM.Initialize(empip.LinkVM.TresorName, empip.LinkVM.TresorType, llvm.GetLiveLinkState(), empip.LinkVM.Id, !(this.CurrentUser.UserspaceState.TresorSharingRestriction == UserspaceState.Types.TresorSharingRestriction.NoTresorSharing), ShareVM);
                }
                ShareVM.SendLinkInEmailVM = new SendLinkInEmailViewModel(ShareVM, empip.LinkVM.FilePath, empip.LinkVM.IsDirectoryLink, empip.LinkVM.IsTresorLink)
                {
                    IsOnEmailProvidersScreen = empip.FromEmailProvidersScreen,
                    LinkUrl = empip.LinkVM.Link
                };
            }
            else if (parameters is EditLiveLinksModelInputParameters)
            {
                EditLiveLinksModelInputParameters elmip = parameters as EditLiveLinksModelInputParameters;
                bool isDrm = false;
                string tN = "";
                TresorMemberState.Types.Permission tP = TresorMemberState.Types.Permission.Owner;
                TresorState.Types.SpecialTresorType sT = TresorState.Types.SpecialTresorType.None;

                // Tresor details are used only when the tresor is known; otherwise the defaults
                // apply (empty name, Owner, no DRM). The name is kept only for tresor links.
                if (CurrentUser.Tresors.ContainsKey(elmip.LinkState.TresorId))
                {
                    TresorState tS = CurrentUser.Tresors[elmip.LinkState.TresorId];
                    sT = tS.SpecialTresorType;
                    isDrm = tS.IsDrm;
                    tN = elmip.LinkState.Proto.IsTresorLink() ? tS.Name : "";
                    tP = tS.Permission;
                }

                ShareVM = new ShareViewModel(tN, tP, ExtendedMetricsType.LinkModified);
                ShareVM.ShareMainVM = new ShareMainViewModel(ShareVM);
                // This flow opens on the edit screen with only the edit view model created.
                ShareVM.CurrentShareState = ShareState.EditLiveLink;
                ShareVM.ShareMainVM.Initialize(tN, sT, elmip.LinkState.Proto, elmip.LinkState.Id, !(this.CurrentUser.UserspaceState.TresorSharingRestriction == UserspaceState.Types.TresorSharingRestriction.NoTresorSharing), ShareVM);
                initializeModifyLiveLinkVM(isDrm, tN, tP, elmip.LinkState);
                initLinkCommands();
            }

            // Runs for every parameter type. initCommands reads ShareVM.ShareMainVM, which each of
            // the four branches creates.
            initCommands();
            initPolicies();
        }

        private void TheCore_TresorMemberStateEvent(CoreBase core, ProtoWrapper<TresorMemberState> arg)
        {
            // Only events for this dialog's tresor trigger a refresh, and the refresh is not
            // awaited.
            if (arg.TresorId == tresorId)
            {
                UpdateUserList(isDrmTresor);
            }
        }

        private void TheCore_TresorMemberRemovedEvent(CoreBase core, ProtoWrapper<Empty> arg)
        {
            if (arg.TresorId == tresorId)
            {
                UpdateUserList(isDrmTresor);
            }
        }

        private void TheCore_TresorMemberAddedEvent(CoreBase core, ProtoWrapper<TresorMemberState> arg)
        {
            if (arg.TresorId == tresorId)
            {
                UpdateUserList(isDrmTresor);
            }
        }

        /// <summary>
        /// Used only by other model - force refreshes the members list
        /// </summary>
        public void ForceRefreshUserList()
        {
            UpdateUserList(isDrmTresor);
        }

        /// <summary>
        /// Updates the user list on screen
        /// </summary>
        private async Task UpdateUserList(bool rmsMode)
        {
            // Guard against overlapping refreshes. A refresh requested while one is running is
            // dropped, not queued.
            if (updatingMembersVm)
            {
                return;
            }

            updatingMembersVm = true;
            // Both counters are reset before the awaits and are rebuilt while the members are
            // iterated.
            ShareVM.ShareMainVM.ValidMemberCount = 0;
            ShareVM.ShareMainVM.PendingMemberCount = 0;
            try
            {
                TresorId id = tresorId;
                TresorState tr = (await TheCore.GetTresorStateAsync(id)).Proto;
                TresorMemberState.Types.Permission userRole = tr.Permission;

                // Only admins and owners may invite.
                ShareVM.ShareMainVM.CanInviteAtAll = (userRole == TresorMemberState.Types.Permission.Admin || userRole == TresorMemberState.Types.Permission.Owner);

                ShareVM.InviteMembersVM.RefreshAvailableRoles(tr);

                // Members are refreshed in the user's cache and then read from it, using the
                // tresor id copied at the start.
                await CurrentUser.RefreshTresorMembers(tresorId);
                List<ProtoWrapper<TresorMemberState>> members = CurrentUser.TresorMembers[id];
                List<MemberViewModel> mvms = new List<MemberViewModel>();
                foreach (var member in members)
                {
                    string email = member.Proto.User.Email;

                    bool isPending = false;
                    // Pending and Invalidated members both count as pending.
                    switch (member.Proto.State)
                    {
                        case TresorMemberState.Types.State.Pending:
                        case TresorMemberState.Types.State.Invalidated:
                            isPending = true;
                            break;
                    }

                    RolesViewModel rvm = new RolesViewModel(Roles.Unknown, false);
                    // The displayed role; permissions with no case here keep Unknown.
                    switch (member.Proto.Permission)
                    {
                        case TresorMemberState.Types.Permission.Reader:
                            rvm = new RolesViewModel(Roles.Viewer, true);
                            break;
                        case TresorMemberState.Types.Permission.Writer:
                            rvm = new RolesViewModel(Roles.Editor, true);
                            break;
                        case TresorMemberState.Types.Permission.Admin:
                            rvm = new RolesViewModel(Roles.Manager, true);
                            break;
                        case TresorMemberState.Types.Permission.Owner:
                            rvm = new RolesViewModel(Roles.Owner, true);
                            break;
                    }

                    List<RolesViewModel> avRoles = new List<RolesViewModel>();
                    bool canRemove = false;
                    try
                    {
                        // For Viewer and Editor the second argument is !isFree together with the
                        // upgradeWnd callback; for Manager and Owner it is true. Any exception
                        // while reading the allowed permissions leaves the list as built so far.
                        if (member.Proto.CanChangePermissionTo.Contains(TresorMemberState.Types.Permission.Reader))
                        {
                            avRoles.Add(new RolesViewModel(Roles.Viewer, !isFree, upgradeWnd));
                        }

                        if (member.Proto.CanChangePermissionTo.Contains(TresorMemberState.Types.Permission.Writer))
                        {
                            avRoles.Add(new RolesViewModel(Roles.Editor, !isFree, upgradeWnd));
                        }

                        if (member.Proto.CanChangePermissionTo.Contains(TresorMemberState.Types.Permission.Admin))
                        {
                            avRoles.Add(new RolesViewModel(Roles.Manager, true));
                        }

                        if (member.Proto.CanChangePermissionTo.Contains(TresorMemberState.Types.Permission.Owner))
                        {
                            avRoles.Add(new RolesViewModel(Roles.Owner, true));
                        }
                    }
                    catch { }

                    try
                    {
                        canRemove = member.Proto.CanRemove;
                    }
                    catch
                    { }

                    // For non-owners whose current role is missing from the choices, an admin or
                    // owner viewing the list adds that role. An admin looking at another admin
                    // does not.
                    if (member.Proto.Permission != TresorMemberState.Types.Permission.Owner)
                    {
                        if (avRoles.All((x) => x.Role != RoleFromPermission(member.Proto.Permission)))
                        {
                            if (userRole == TresorMemberState.Types.Permission.Admin || userRole == TresorMemberState.Types.Permission.Owner)
                            {
                                if (userRole != TresorMemberState.Types.Permission.Admin || member.Proto.Permission != TresorMemberState.Types.Permission.Admin)
                                {
                                    avRoles.Add(new RolesViewModel(RoleFromPermission(member.Proto.Permission), true));
                                }
                            }
                        }
                    }

                    // Any sharing restriction removes every role choice and the remove option.
                    if (CurrentUser.UserspaceState.TresorSharingRestriction != UserspaceState.Types.TresorSharingRestriction.NoSharingRestriction)
                    {
                        avRoles.Clear();
                        canRemove = false;
                    }

                    avRoles = sortRoles(avRoles);

                    MemberViewModel mvm = new MemberViewModel(member.Proto.User.FirstName + " " + member.Proto.User.LastName, member.Proto.User.FirstName, member.Proto.User.LastName, email, canRemove, rvm, avRoles, this.ShareVM.ShareMainVM);

                    if (!string.IsNullOrEmpty(member.Proto.InvitationLinkUrl))
                    {
                        mvm.IsLinkMember = true;
                        mvm.LinkUrl = member.Proto.InvitationLinkUrl;

                        if (string.IsNullOrEmpty(mvm.LinkUrl))
                        {
                            mvm.IsLinkMember = false;
                        }
                    }

                    if (isPending)
                    {
                        mvm.IsPending = true;
                    }

                    // The current user is flagged and loses every role choice.
                    if (!string.IsNullOrEmpty(userEmail) && member.Proto.User.Email == userEmail)
                    {
                        mvm.IsYou = true;
                        mvm.AvailableRoles.Clear();
                    }

                    // Pending members can change role and are editable; they are counted
                    // separately from valid members.
                    if (isPending)
                    {
                        mvm.RoleChangePossible = true;
                        mvm.ReadOnly = false;
                        ShareVM.ShareMainVM.PendingMemberCount++;
                    }

                    if (!isPending)
                    {
                        ShareVM.ShareMainVM.ValidMemberCount++;
                    }

                    mvms.Add(mvm);
                }

                // Merges by email. An existing MemberViewModel with the same email is replaced in
                // place; otherwise the new one is appended. Entries of other types are left alone.
                foreach (MemberViewModel mvm in mvms)
                {
                    bool exists = false;
                    for (int i = 0; i < ShareVM.ShareMainVM.Members.Count; i++)
                    {
                        MemberBaseViewModel mbvm = ShareVM.ShareMainVM.Members[i];

                        if (mbvm is MemberViewModel)
                        {
                            if ((mbvm as MemberViewModel).Email == mvm.Email)
                            {
                                exists = true;
                                ShareVM.ShareMainVM.Members[i] = mvm;
                                break;
                            }
                        }
                    }

                    if (!exists)
                    {
                        ShareVM.ShareMainVM.Members.Add(mvm);
                    }
                }

                // Removes MemberViewModels that this refresh did not produce. The i-- keeps the
                // index on the element that moved into the removed slot. Example: in [A, B, C]
                // with B stale, removing at 1 then checks C at index 1.
                for (int i = 0; i < ShareVM.ShareMainVM.Members.Count; i++)
                {
                    MemberBaseViewModel mbvm = ShareVM.ShareMainVM.Members[i];
                    if (mbvm is MemberViewModel)
                    {
                        MemberViewModel mvm = mbvm as MemberViewModel;
                        if (!mvms.Contains(mvm))
                        {
                            ShareVM.ShareMainVM.Members.RemoveAt(i);
                            i--;
                        }
                    }
                }
                reSort();
            }
            catch (Exception e)
            {
                App.Current.Logger.LogError("Failed to get members for share screen!", e);
            } finally
            {
                // The guard is cleared in finally, so an exception does not block later refreshes.
                updatingMembersVm = false;
            }
        }

        private void reSort()
        {
            ShareVM.ShareMainVM.ReSort();
        }

        private async Task upgradeWnd()
        {
            // Only free accounts are prompted; confirming opens the upgrade site with the
            // member-permission-limit metric.
            if (isFree)
            {
                if (await MessageBoxShows.ShowSomeQuestionDialogAsync(Properties.Resources.Members_InviteImpossible , Properties.Resources.MessageBox_Upgrade,
                    Properties.Resources.MessageBox_Later, MessageBoxIconTypes.Error))
                {
                    await CommonUtils.NavigateToUpgradeSite(CurrentUser.Global, UpgradeMetricsType.UpgradeMetrics_MemberPermissionLimit);
                }
            }
        }

        private void initPolicies()
        {
            // Any sharing restriction disables invitations, and a policy revocation disables link
            // creation.
            ShareVM.ShareMainVM.InvitationDisabledByPolicy = this.CurrentUser.UserspaceState.TresorSharingRestriction != UserspaceState.Types.TresorSharingRestriction.NoSharingRestriction;
            ShareVM.ShareMainVM.LinkCreationDisabledByPolicy = this.CurrentUser.UserspaceState.CanCreateLiveLink == Error.Types.ErrorCode.RevokedByPolicy14;
        }

        /// <summary>
        /// Initialises command for the Share window
        /// </summary>
        private void initCommands()
        {
            if (ShareVM.InviteMembersVM != null)
            {
                // Autocomplete candidates come from the user's contacts.
                IEnumerable<CompletingUserViewModel> cuvms = CurrentUser.Contacts.Select(x => new CompletingUserViewModel(x.Value.FirstName, x.Value.LastName, x.Value.Email));
                ShareVM.InviteMembersVM.FriendsesEmail = new ObservableCollection<CompletingUserViewModel>();
                ShareVM.InviteMembersVM.FriendsesEmail.AddRange(cuvms);
            }

            ShareVM.ShareMainVM.OpenUserInviteCommand = new DelegateCommand(async (arg) =>
            {
                UserSessionLogger.Instance.LogLinkMetricAlways(ExtendedMetricsType.ExtendedMetrics_v5_SSLL_Share_InviteMembers, LinkMetricType.tresor);
                // Taken together, the conditions refuse readers, and basic accounts that do not
                // own the tresor.
                if (CurrentUser.UserspaceState.IsReader() || ((CurrentUser.UserspaceState.IsReader() || CurrentUser.UserspaceState.IsBasic()) && CurrentUser.Tresors[tresorId].Permission != TresorMemberState.Types.Permission.Owner))
                {
                    await MessageBoxShows.ShowUnknownErrorDialogAsync(Properties.Resources.ShareModel_ReaderCannotShare, Properties.Resources.MessageBox_OK, MessageBoxIconTypes.Error);
                    return;
                }

                if (ShareVM.ShareMainVM.InvitationDisabledByPolicy)
                {
                    await MessageBoxShows.ShowUnknownErrorDialogAsync(Properties.Resources.SharePolicy_TresorCannotBeSharedHeader, Properties.Resources.MessageBox_OK, MessageBoxIconTypes.Error, false, Properties.Resources.SharePolicy_TresorCannotBeSharedBody);
                    return;
                }

                if (ShareVM.ShareMainVM.TresorType == TresorState.Types.SpecialTresorType.OtherUploads)
                {
                    await MessageBoxShows.ShowUnknownErrorDialogAsync(Properties.Resources.ShareModel_ShareDisabledInOtherUploads, Properties.Resources.MessageBox_OK, MessageBoxIconTypes.Error, false, Properties.Resources.ShareModel_ShareDisabledInOtherUploadsDescription);
                    return;
                }

                ShareVM.CurrentShareState = ShareState.InviteMembers;
            });

            ShareVM.ShareMainVM.OpenLinkInviteCommand = new AsyncDelegateCommand(
                async (arg) =>
                {
                    // An expired tresor link is revoked first. A successful revoke opens a new
                    // create-link dialog for the whole tresor. Any exception on this path falls
                    // through to preparing a link in this dialog.
                    if (ShareVM.ShareMainVM.LinkExpired)
                    {
                        try
                        {
                            var linkState = await TheCore.GetLiveLinkStateAsync(ShareVM.ShareMainVM.LinkId);

                            bool badPasswordLimitExceeded = linkState?.Proto?.IsPasswordProtected == true && linkState?.Proto?.IsBadPasswordLimitExceeded == true;
                            // The open limit counts as exceeded when it is set and OpenCount has
                            // reached it. Example: limit 5 and count 5 give 'yes'.
                            bool openLimitExceeded = linkState?.Proto?.IsOpenLimitSet == true && linkState?.Proto?.OpenCount >= linkState?.Proto?.OpenLimit;

                            UserSessionLogger.Helper.AddFlow(MetricsFlow.LiveLinkFlow, ExtendedMetricsType.LinkRevoked, MetricsSource.Share, "");
                            UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "type", "tresor");
                            UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "expired", "yes");
                            UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "reactivate", "yes");
                            UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "other_uploads", "no");
                            UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "bad_password_limit_exceeded", badPasswordLimitExceeded ? "yes" : "no");
                            UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "open_limit_exceeded", openLimitExceeded ? "yes" : "no");
                            UserSessionLogger.Helper.SendMetrics(MetricsFlow.LiveLinkFlow, ExtendedMetricsType.LinkRevoked);

                            // Only a true result from RevokeSharedFile leads to the short delay
                            // and the new dialog; the return follows either way.
                            if (await RevokeSharedFile(linkState, CurrentUser, false))
                            {
                                await Task.Delay(100);

                                UserSessionLogger.Helper.AddFlow(MetricsFlow.LiveLinkFlow, ExtendedMetricsType.LinkCreated, MetricsSource.Share, "");
                                UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "tresor", "yes");

                                var creator = new ModelCreator<ShareWindow, ShareModel>();
                                // A tresor link is requested as a folder link with a single empty
                                // relative path.
                                await creator.ShowModalDialogQuestion(new CreateLiveLinksModelInputParameters()
                                {
                                    TresorId = tresorId,
                                    CurrentUser = CurrentUser,
                                    IsLocal = false,
                                    RelOrFullPaths = new string[] { "" },
                                    IsFolderLink = true,
                                    IsTresorLink = true
                                });
                            }
                            return;
                        }
                        catch
                        {
                        }
                    }

                    UserSessionLogger.Helper.AddFlow(MetricsFlow.LiveLinkFlow, ExtendedMetricsType.LinkCreated, MetricsSource.Share, "");
                    UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "tresor", "yes");
                    // Non-expired case: the dialog switches to link creation and prepares a link
                    // for the tresor.
                    ShareVM.CurrentShareState = ShareState.CreateLiveLink;
                    await PrepareLink();
                });

            ShareVM.ShareMainVM.ExitMembersCommand = new DelegateCommand(
                (a) =>
                {
                    ShareVM.CloseDialog(ModalDialogResult.Exit);
                });

            ShareVM.ShareMainVM.EditInvitationLinkCommand = new AsyncDelegateCommand(
                async (arg) =>
                {
                    // The link state is fetched only to confirm that it is reachable; a failure
                    // returns without a message.
                    if (!CurrentUser.Tresors.ContainsKey(tresorId))
                    {
                        return;
                    }

                    TresorState tresor = CurrentUser.Tresors[tresorId];

                    try
                    {
                        await TheCore.GetLiveLinkStateAsync(tresor.LiveLinkId);
                    }
                    catch
                    {
                        return;
                    }

                    EditFailReason editable = await CanEditLiveLinkWithWarningWindow(tresorId, ShareVM.ShareMainVM.LinkCreatorFirstName + " " + ShareVM.ShareMainVM.LinkCreatorLastName, ShareVM.ShareMainVM.LinkCreatorEmail, CurrentUser);

                    // Each refusal except UserCancelled shows the edit-failed error state. An
                    // empty description falls back to the no-permission text.
                    if (editable != EditFailReason.NoReason)
                    {
                        RunOnGui(() =>
                        {
                            string description = "";
                            switch (editable)
                            {
                                case EditFailReason.Permission:
                                    description = Properties.Resources.LL_EditLinkNoPermission;
                                    break;
                                case EditFailReason.Subscription:
                                    description = Properties.Resources.LL_EditLinkPlanError;
                                    break;
                                case EditFailReason.Policy:
                                    description = Properties.Resources.LL_DisabledByPolicy;
                                    break;
                                case EditFailReason.UserCancelled:
                                    return;
                            }

                            if (description == "")
                            {
                                description = Properties.Resources.LL_EditLinkNoPermission;
                            }

                            ShowErrorState(Properties.Resources.LL_EditLinkFailedHeader, description, false,
                                "", Properties.Resources.MessageBox_Cancel, null, ShareVM.CloseDialog);
                        });
                        return;
                    }

                    // This runs only when editing is allowed.
                    ShareVM.CurrentShareState = ShareState.EditLiveLink;
                });
            
            ShareVM.ShareMainVM.ChangeRoleCommand = new AsyncDelegateCommand(
                async (arg) =>
                {
                    
                    MemberViewModel user = arg as MemberViewModel;
                    // Unknown roles and unchanged roles send nothing.
                    if (user.SelectedNewRole.Role != Roles.Unknown)
                    {
                        if (user.InitialRole != user.SelectedNewRole.Role)
                        {
                            await executeChangePermission(user, user.Email, PermissionFromRole(user.SelectedNewRole.Role));
                        }
                    }
                });

            ShareVM.ShareMainVM.RevokeLinkCommand = new AsyncDelegateCommand(
                async (arg) =>
                {
                    // The revoke metric is set before any check, so an unknown tresor still
                    // records it.
                    ShareVM.Metric = ExtendedMetricsType.LinkRevoked;

                    if (!CurrentUser.Tresors.ContainsKey(tresorId))
                    {
                        return;
                    }

                    TresorState tresor = CurrentUser.Tresors[tresorId];

                    UserSessionLogger.Helper.AddOrUpdateFlow(MetricsFlow.LiveLinkFlow, ExtendedMetricsType.LinkRevoked, MetricsSource.Share, "");

                    try
                    {
                        var res = await TheCore.GetLiveLinkStateAsync(tresor.LiveLinkIdWrapper);

                        try
                        {
                            UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "bad_password_limit_exceeded", res.Proto.IsBadPasswordLimitExceeded);
                            // Type metric: a directory that is a tresor link gives 'tresor', any
                            // other directory gives 'folder', and everything else gives 'file'. A
                            // link counts as expired when an expiry is set and is not later than
                            // the current UTC time.
                            UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "type", res.Proto.IsDirectory ? res.Proto.IsTresorLink() ? "tresor" : "folder" : "file");
                            UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "open_limit_exceeded", res.Proto.IsOpenLimitSet && (res.Proto.OpenCount >= res.Proto.OpenLimit));
                            UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "expired", res.Proto.IsExpirationDateSet && res.Proto.ExpirationDate.ToDateTime() <= DateTime.Now.ToUniversalTime());
                        }
                        catch { }

                        await RevokeSharedFile(res, CurrentUser, false);
                        UserSessionLogger.Helper.SendMetrics(MetricsFlow.LiveLinkFlow, ExtendedMetricsType.LinkRevoked);
                    }
                    catch
                    {

                    }

                    // The link info is refreshed whatever the revoke outcome, because failures
                    // above are swallowed.
                    await refreshLinkInfo();
                });

            ShareVM.ShareMainVM.Kickout = new AsyncDelegateCommand(
            async (obj) =>
            {
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v2_Share_UserKickout);
                if (obj is string)
                {
                    string email = obj as string;
                    // The match against the list is case-insensitive. The member lookup below
                    // compares emails exactly, and First throws when none matches.
                    MemberBaseViewModel mbvm = ShareVM.ShareMainVM.Members.FirstOrDefault(x => x is MemberViewModel && (x as MemberViewModel).Email.ToLower().Equals(email.ToLower(), StringComparison.InvariantCultureIgnoreCase));
                    if (mbvm == null)
                    {
                        return;
                    }
                    MemberViewModel mvm = mbvm as MemberViewModel;
                    var theUser = CurrentUser.TresorMembers[tresorId].First(x => x.Proto.User.Email == email);
                    // An error is shown when the core marks the member as not removable.
                    if (!theUser.Proto.CanRemove)
                    {
                        MessageBoxShows.ShowUnknownErrorDialog(Properties.Resources.Members_RemoveNoPermission, Properties.Resources.MessageBox_Close, MessageBoxIconTypes.Error);
                    }

                    if (mvm != null)
                    {
                        if (await MessageBoxShows.ShowSomeQuestionDialogAsync(Smart.Format(Properties.Resources.Members_ConfirmRemoval, mvm.Name), Properties.Resources.MessageBox_Remove, Properties.Resources.MessageBox_Cancel, MessageBoxIconTypes.Warning))
                        {
                            try
                            {
                                // A successful removal refreshes the member list without awaiting.
                                await TheCore.RemoveTresorMemberAsync(theUser.Id, tresorId);
                                ForceRefreshUserList();
                            }
                            catch (Exception e)
                            {
                                await App.Current.Logger.LogError("RemoveTresorMemberAsync error", e);
                                await MessageBoxShows.ShowUnknownErrorDialogAsync(Properties.Resources.Users_FailedToRemove, Properties.Resources.MessageBox_OK, MessageBoxIconTypes.Error, true);
                            }
                        }
                    }
                }
                else if (obj is InvitationLinkMemberViewModel)
                {
                    // Invitation-link entries cannot be removed here; the request is only logged.
                    await App.Current.Logger.LogError("Cannot kick out invitation link");
                }
            });

            ShareVM.LinkCreationFinishedCommand = new DelegateCommand(
                (obj) =>
                {
                    // Forwards to the user object's link-creation-finished event.
                    CurrentUser.InvokeLinkCreationFinishedEvent();
                });
        }

        /// <summary>
        /// Raised by refreshLinkInfo with the tresor id, link id, state and link data. When there
        /// is no link, it carries the Enabled state and null data.
        /// </summary>
        public event Action<TresorId, Id, LiveLinkState.Types.State, LiveLinkState> LiveLinkChanged;

        private async Task refreshLinkInfo()
        {
            if (!CurrentUser.Tresors.ContainsKey(tresorId))
            {
                return;
            }

            TresorState ts = CurrentUser.Tresors[tresorId];

            Id linkId = ts.LiveLinkId;
            LiveLinkState linkstate = null;
            // Without a link id no state is fetched. A CoreException ends the refresh without
            // changing the view.
            if (linkId != default(Id))
            {
                try
                {
                    var ll = await TheCore.GetLiveLinkStateAsync(linkId, tresorId);
                    linkstate = ll.Proto;
                }
                catch (CoreException ce)
                {
                    await App.Current.Logger.LogError("GetLiveLinkStateAsync error", ce);
                    return;
                }
            }

            // No link: the flags and URL are cleared, and listeners receive a null state object.
            if (linkstate == null)
            {
                ShareVM.ShareMainVM.HasLink = false;
                ShareVM.ShareMainVM.HasActiveLink = false;
                ShareVM.ShareMainVM.LinkUrl = "";
                LiveLinkChanged?.Invoke(tresorId, linkId, LiveLinkState.Types.State.Enabled, null);
                return;
            }

            ShareVM.ShareMainVM.HasLink = true;
            ShareVM.ShareMainVM.HasActiveLink = linkstate.State == LiveLinkState.Types.State.Enabled;
            ShareVM.ShareMainVM.LinkExpired = linkstate.State == LiveLinkState.Types.State.Expired;
            ShareVM.ShareMainVM.LinkCreationDate = linkstate.CreationDate.ToDateTime();
            ShareVM.ShareMainVM.LinkCreatorEmail = linkstate.Creator.Email;
            ShareVM.ShareMainVM.LinkCreatorFirstName = linkstate.Creator.FirstName;
            ShareVM.ShareMainVM.LinkCreatorLastName = linkstate.Creator.LastName;
            ShareVM.ShareMainVM.LinkExpirationDate = linkstate.ExpirationDate.ToDateTime();
            // An ExpirationDate of 0 means the link has no expiry.
            ShareVM.ShareMainVM.LinkHasExpiration = linkstate.ExpirationDate != 0;
            ShareVM.ShareMainVM.LinkHasPassword = linkstate.IsPasswordProtected;
            ShareVM.ShareMainVM.LinkUrl = linkstate.Url;
            ShareVM.ShareMainVM.LinkId = linkId;

            LiveLinkChanged?.Invoke(tresorId, linkId, linkstate.State, linkstate);
        }

        private async Task executeChangePermission(MemberViewModel user, string email, TresorMemberState.Types.Permission targetPermission)
        {
            // First throws when the email is not among the cached members.
            var theMember = CurrentUser.TresorMembers[tresorId].First(x => x.Proto.User.Email == email);
            TresorMemberState tms = theMember.Proto;
            // The display name falls back to the email when no first name is known.
            var name = string.IsNullOrEmpty(tms?.User?.FirstName) ? email : tms.User.FirstName + " " + tms.User.LastName;

            Error changeUserRes = null;

            // An ownership transfer needs confirmation in a dialog. Cancelling refreshes the list,
            // which rebuilds the member entries from core state.
            if (targetPermission == TresorMemberState.Types.Permission.Owner)
            {
                var genConf = new WinGuiV5.Windows.GenericConfirmDialog() { HostWindow = App.Current.ModalHost };
                var vmWarning = new WinGuiV5.ViewModel.GenericConfirmDialogViewModel()
                {
                    OkText = Properties.Resources.OwnershipTransfer_Ok,
                    CancelText = Properties.Resources.MessageBox_Cancel,
                    Question = Properties.Resources.OwnershipTransfer_Question,
                    FirstContent_A_normal = Properties.Resources.OwnershipTransfer_First_A,
                    FirstContent_B_bold = CurrentUser.Tresors[tresorId].Name,
                    FirstContent_C_normal = Properties.Resources.OwnershipTransfer_First_B,
                    FirstContent_D_bold = name,
                    FirstContent_E_normal = "(" + email + ")" + Properties.Resources.OwnershipTransfer_First_C,
                    SecondContent_A_normal = Properties.Resources.OwnershipTransfer_Second_A,
                    SecondContent_B_bold = Properties.Resources.OwnershipTransfer_Second_B,
                    SecondContent_C_normal = Properties.Resources.OwnershipTransfer_Second_C
                };
                genConf.DataContext = vmWarning;

                var resDialog = await App.Current.ModalHost.ShowModalDialogQuestionAsync(genConf);
                if (!resDialog.IsTrue())
                {
                    ForceRefreshUserList();
                }
                else
                {
                    user.IsChanging = true;
                    ChangeTresorMemberPermissionResult changeOwnerRes = null;

                    try
                    {
                        // Exceptions from the core call are swallowed, and a null result then
                        // counts as failure.
                        await await DoTaskAsync(
                            async () =>
                            {
                                var ret = await TheCore.ChangeTresorMemberPermissionAsync(theMember.Id, tresorId, TresorMemberState.Types.Permission.Owner);
                                changeOwnerRes = ret;

                                if (changeOwnerRes.Error.IsError())
                                {
                                    App.Current.Logger.LogError("Failed to change user to owner! ");
                                }
                            });
                    }
                    catch (Exception)
                    {

                    }

                    user.IsChanging = false;
                    ForceRefreshUserList();
                    // Ownership failures show their own dialog here and leave changeUserRes null,
                    // so the generic failure message at the end does not appear for them.
                    if (changeOwnerRes == null || changeOwnerRes.Error.IsError())
                    {
                        MessageBoxShows.ShowUnknownErrorDialog(Properties.Resources.Members_FailedToChangeToOwner, Properties.Resources.MessageBox_OK, MessageBoxIconTypes.Error, true);
                        ForceRefreshUserList();
                    }
                    else
                    {
                        if (changeOwnerRes?.Error.IsError() == false)
                        {
                            ToastManager.Instance.ShowToastNotification(Smart.Format(Properties.Resources.Toast_OwnershipTransfer, ShareVM.TresorName, name), MessageBoxIconTypes.Success);
                        }
                    }
                }
            }
            else
            {
                Error res = null;

                user.IsChanging = true;

                // For other roles, the error from the result is kept and reported at the end.
                await await DoTaskAsync(
                    async () =>
                    {
                        res = (await TheCore.ChangeTresorMemberPermissionAsync(theMember.Id, tresorId, targetPermission)).Error;
                    });

                user.IsChanging = false;

                if (!res.IsError())
                {
                    // The toast shows the role name localised for the current UI culture.
                    ToastManager.Instance.ShowToastNotification(Smart.Format(Properties.Resources.Toast_PermissionChange, name, (new Converters.LocalizedEnumConverter()).Convert(RoleFromPermission(targetPermission), typeof(string), RoleFromPermission(targetPermission) ,System.Globalization.CultureInfo.CurrentUICulture)), MessageBoxIconTypes.Success);
                }

                changeUserRes = res;
            }

            // Only a non-owner change that returned an error reaches this message.
            if (changeUserRes?.IsError() == true)
            {
                App.Current.Logger.LogError("Unable to change user permission! " + changeUserRes?.Code, changeUserRes.Code);
                await MessageBoxShows.ShowUnknownErrorDialogAsync(Properties.Resources.Members_PermissionChangeFailed, Properties.Resources.MessageBox_OK, MessageBoxIconTypes.Error, true);
            }
        }

        private void tresor_FullUserListChanged()
        {
            RunOnGui(async () =>
            {
                await UpdateUserList(isDrmTresor);
            });
        }

        public void Dispose()
        {
            // The member handlers are removed inside a try, so a failure there does not stop the
            // rest of the cleanup.
            try
            {
                TheCore.TresorMemberAddedEvent -= TheCore_TresorMemberAddedEvent;
                TheCore.TresorMemberRemovedEvent -= TheCore_TresorMemberRemovedEvent;
                TheCore.TresorMemberStateEvent -= TheCore_TresorMemberStateEvent;
            }
            catch
            {

            }

            // An upload that is still running leaves ActualGroupId set, so its group is removed in
            // the background.
            if (ActualGroupId != default(Id))
            {
                DoTaskAsync(async () =>
                {
                    try
                    {
                        await TheCore.RemoveTransferGroupAsync(ActualGroupId);
                    }
                    catch { }
                });
            }

            // A prepared link that was never activated is removed through the core, and errors are
            // ignored.
            if (!isLinkCreationSucceeded)
            {
                if (preparedLinkId != default(Id))
                {
                    DoTaskAsync(async () =>
                    {
                        try
                        {
                            await TheCore.RemoveLiveLinkAsync(preparedLinkId);
                        }
                        catch { }
                    });
                }
            }

            // Detaches the transfer handlers that Initialize attached for every flow.
            TheCore.TransferStateEvent -= TheCore_TransferStateEvent;
            TheCore.TransferAddedEvent -= TheCore_TransferStateEvent;
            TheCore.TransferGroupStateEvent -= TheCore_TransferGroupStateEvent;
            TheCore.TransferGroupAddedEvent -= TheCore_TransferGroupStateEvent;

            ShareVM?.Clear();
        }

        /// <summary>
        /// Returns true only if the tresor is non drm and the current user can share it.
        /// </summary>
        /// <param name="tresorId"></param>
        /// <param name="currentUser"></param>
        public static async Task<CreateFailReason> CanCreateFolderTresorLiveLink(TresorId tresorId, UserSpecificObjects currentUser)
        {
            // Checks run in order: DRM, then policy, then permission. Writers and readers may not
            // create folder or tresor links. The tresor is read from the cached
            // CurrentUser.Tresors, which must contain the id.
            TresorState tresor = currentUser.Tresors[tresorId];
            TresorMemberState.Types.Permission perm = tresor.Permission;
            if (tresor.IsDrm)
            {
                return CreateFailReason.DrmTresor;
            }

            if (currentUser.UserspaceState.CanCreateLiveLink == Error.Types.ErrorCode.RevokedByPolicy14)
            {
                return CreateFailReason.Policy;
            }

            if (perm == TresorMemberState.Types.Permission.Writer || perm == TresorMemberState.Types.Permission.Reader)
            {
                return CreateFailReason.Permission;
            }

            return CreateFailReason.NoReason;
        }

        /// <summary>
        /// Returns true only if the tresor is non drm and the current user can share it.
        /// </summary>
        /// <param name="tresorId"></param>
        /// <param name="currentUser"></param>
        public static async Task<CreateFailReason> CanCreateFileLiveLink(TresorId tresorId, UserSpecificObjects currentUser)
        {
            // The file variant asks the core for fresh tresor state instead of using the cache.
            ProtoWrapper<TresorState> tres = await TheCore.GetTresorStateAsync(tresorId);
            TresorState tresor = tres.Proto;
            TresorMemberState.Types.Permission perm = tresor.Permission;
            if (tresor.IsDrm)
            {
                return CreateFailReason.DrmTresor;
            }

            if (currentUser.UserspaceState.CanCreateLiveLink == Error.Types.ErrorCode.RevokedByPolicy14)
            {
                return CreateFailReason.Policy;
            }

            // For files, only readers are refused, so writers may create file links.
            if (perm == TresorMemberState.Types.Permission.Reader)
            {
                return CreateFailReason.Permission;
            }

            return CreateFailReason.NoReason;
        }

        /// <summary>
        /// Returns true if the link can be edited, because the tresor is shared for the current user, and the current user has the same user or the appropriate permissions.
        /// </summary>
        /// <param name="tresorId"></param>
        /// <param name="currentUser"></param>
        public static async Task<EditFailReason> CanEditLiveLinkWithWarningWindow(TresorId tresorId, User linkCreator, UserSpecificObjects currentUser)
        {
            return await CanEditLiveLinkWithWarningWindow(tresorId, linkCreator.FirstName + " " + linkCreator.LastName, linkCreator.Email, currentUser);
        }

        /// <summary>
        /// Returns true if the link can be edited, because the tresor is shared for the current user, and the current user has the same user or the appropriate permissions.
        /// </summary>
        /// <param name="tresorId"></param>
        /// <param name="currentUser"></param>
        public static async Task<EditFailReason> CanEditLiveLinkWithWarningWindow(TresorId tresorId, string linkCreatorFullName, string linkCreatorEmail, UserSpecificObjects currentUser)
        {
            // Policy revocation is checked before permission, and only readers are refused.
            TresorMemberState.Types.Permission perm = (await TheCore.GetTresorStateAsync(tresorId)).Proto.Permission;

            if (currentUser.UserspaceState.CanCreateLiveLink == Error.Types.ErrorCode.RevokedByPolicy14)
            {
                return EditFailReason.Policy;
            }

            if (perm == TresorMemberState.Types.Permission.Reader)
            {
                return EditFailReason.Permission;
            }

            return EditFailReason.NoReason;
        }

        /// <summary>
        /// Returns whether the link can be killed/revoked, because the tresor is shared for the current user, and the current user has the appropriate permissions.
        /// If the current user is not the link creator, OtherUserWarning is returned.
        /// </summary>
        /// <param name="tresorId"></param>
        /// <param name="currentUser"></param>
        public static async Task<RevokeFailReason> CanRevokeLiveLinkWithWarningWindow(TresorId tresorId, string linkCreatorFullName, string linkCreatorEmail, UserSpecificObjects currentUser)
        {
            // Readers are refused. Everyone else gets NoReason only if they created the link,
            // compared by exact, case-sensitive email match.
            TresorMemberState.Types.Permission perm = (await TheCore.GetTresorStateAsync(tresorId)).Proto.Permission;
            if (perm == TresorMemberState.Types.Permission.Reader)
            {
                return RevokeFailReason.Permission;
            }

            return linkCreatorEmail == currentUser.Email ? RevokeFailReason.NoReason : RevokeFailReason.OtherUserWarning;
        }

        public void ShowErrorState(string header, string text, bool hasOk, string okText, string cancelText, Action<ModalDialogResult> okAction, Action<ModalDialogResult> cancelAction)
        {
            // Switches to the error state with a new error view model on each call. The cancel
            // button passes No to cancelAction, and the optional OK button passes Yes to okAction.
            ShareVM.CurrentShareState = ShareState.ErrorState;
            ShareVM.CustomErrorStateVM = new CustomErrorViewModel();

            //because we do not want to use closeaction of the switch state command
            ShareVM.CustomErrorStateVM.CancelCommand = new DelegateCommand((a) =>
            {
                cancelAction?.Invoke(ModalDialogResult.No);
            });

            if (hasOk)
            {
                ShareVM.CustomErrorStateVM.OkCommand = new DelegateCommand((a) =>
                {
                    okAction?.Invoke(ModalDialogResult.Yes);
                });
                ShareVM.CustomErrorStateVM.OkText = okText;
                ShareVM.CustomErrorStateVM.HasOkButton = true;
            }
            else
            {
                // Without an OK button, the OK text is empty and HasOkButton keeps its default.
                ShareVM.CustomErrorStateVM.OkText = "";
            }

            // The cancel text and header are set in every case.
            ShareVM.CustomErrorStateVM.CancelText = cancelText;

            ShareVM.CustomErrorStateVM.Header = header;
            ShareVM.CustomErrorStateVM.LongText = text;
        }

        public static Roles RoleFromPermission(TresorMemberState.Types.Permission permType)
        {
            // Graylisted and any unmapped value both give Unknown.
            switch (permType)
            {
                case TresorMemberState.Types.Permission.Graylisted:
                    return Roles.Unknown;
                case TresorMemberState.Types.Permission.Reader:
                    return Roles.Viewer;
                case TresorMemberState.Types.Permission.Writer:
                    return Roles.Editor;
                case TresorMemberState.Types.Permission.Admin:
                    return Roles.Manager;
                case TresorMemberState.Types.Permission.Owner:
                    return Roles.Owner;
            }
            return Roles.Unknown;
        }

        public static TresorMemberState.Types.Permission PermissionFromRole(Roles roleType)
        {
            // Inverse of RoleFromPermission. Unknown and any unmapped value give Graylisted.
            switch (roleType)
            {
                case Roles.Viewer:
                    return TresorMemberState.Types.Permission.Reader;
                case Roles.Editor:
                    return TresorMemberState.Types.Permission.Writer;
                case Roles.Manager:
                    return TresorMemberState.Types.Permission.Admin;
                case Roles.Owner:
                    return TresorMemberState.Types.Permission.Owner;
                case Roles.Unknown:
                    return TresorMemberState.Types.Permission.Graylisted;
            }
            return TresorMemberState.Types.Permission.Graylisted;
        }

        private List<RolesViewModel> sortRoles(List<RolesViewModel> roles)
        {
            // Returns a new list sorted by the Roles enum value in ascending order; the input list
            // is not changed.
            return new List<RolesViewModel>(from item in roles
                                            orderby item.Role ascending
                                            select item);
        }
    }
}
