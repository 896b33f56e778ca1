/*
 * Checks whether the current user's DRM setup on this machine needs a full init, a reinit or an
 * Office2010 init, and, when allowed, runs that init with retries, progress reports and dialogs.
 * CheckAndInitRms is the entry point: it queries DrmIniter twice, merges both answers into one
 * DrmInitMode, then moves to the GUI to decide between asking the user, running DrmIniter.Init
 * inside Task.Run, or only recording that a full init is needed. Listeners follow progress and
 * outcome through four events, one of which carries a single RmsStateViewModel instance that is
 * changed in place and announced again. Three int flags changed with Interlocked stop the query,
 * the init and the failure dialog from running twice at once.
 */
using System;
using System.Linq;
using System.Security;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.DRM;
using WinGuiV5.DRM.Helpers;
using WinGuiV5.Properties;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.Timed;
using WinGuiV5.ViewModel;
using Time = WinGuiV5.Utilities.Timed.Time;

namespace WinGuiV5.Model
{
    /// <summary>
    /// Holds the DRM init state for one UserSpecificObjects; CheckAndInitRms changes most of it,
    /// and the IsDrm* properties read it back.
    /// </summary>
    class RmsModel : ZenlavoModelBase, IRmsModel, IDisposable
    {
        #region Members

        #region Events

        /// <summary>
        /// Raised with true when the init task starts and with false in its finally block, whatever
        /// the result.
        /// </summary>
        public event Action<bool> DrmInitializingStateChanged;
        /// <summary>
        /// Raised with true after a successful query or init, and with false when an init is
        /// needed, an automatic full init is skipped, or an init fails.
        /// </summary>
        public event Action<bool> DrmInitStateChanged;
        /// <summary>
        /// Carries the shared RmsStateViewModel after each change; a null argument tells listeners
        /// that there is no DRM progress or result to show.
        /// </summary>
        public event Action<RmsStateViewModel> RmsStateChanged;
        /// <summary>
        /// True while a reinit is between temporary-error retries, false once retrying ends or a
        /// failure is reported.
        /// </summary>
        public event Action<bool> TempErrorStateChanged;

        #endregion

        #region Private members

        /// <summary>
        /// Set only when an automatic check finds a full init needed and no user is present to
        /// confirm it; nothing in this class clears it.
        /// </summary>
        private bool fullInitNeeded;
        /// <summary>
        /// Set on the GUI side when the merged mode is not Inited; cleared after a successful init.
        /// </summary>
        private bool initNeeded;
        /// <summary>
        /// The 0/1 flags are ints so that Interlocked.CompareExchange can claim them, and one
        /// caller wins: checkingRms guards the query, initingRms the init run, showingRmsError the
        /// failure dialog.
        /// </summary>
        private int checkingRms;
        private int initingRms;
        private int showingRmsError;
        /// <summary>
        /// Keeps the generic failure dialog to one showing per model instance; it is never reset
        /// here.
        /// </summary>
        private bool rmsErrorShown;
        private RmsStateViewModel rmsStateVm;
        /// <summary>
        /// Starts true, so IsDrmInitializedSuccessfully reports success until a check or init sets
        /// it false.
        /// </summary>
        private bool inited = true;
        /// <summary>
        /// Time of the last automatic check, in Time.GetTime units; starting at Int32.MinValue lets
        /// the first automatic check through the throttle.
        /// </summary>
        private int lastRmsCheck = Int32.MinValue;

        private bool disposed = false;

        #endregion

        #region Properties

        public bool IsDrmFullInitializationNeeded
        {
            get { return fullInitNeeded; }
        }

        public bool IsDrmUser
        {
            get { return TheCore.UserspaceState.CanCreateDrmTresor; }
        }

        public bool IsDrmInitializationNeeded
        {
            // True when either a reinit/Office2010 init or a full init was found pending.
            get { return initNeeded || fullInitNeeded; }
        }

        public bool IsDrmInitializedSuccessfully
        {
            get { return inited; }
        }

        public UserSpecificObjects CurrentUser { get; protected set; }

        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// Passes the same user and the application logger to DrmIniter, which the methods below
        /// call for every query and init.
        /// </summary>
        public RmsModel(UserSpecificObjects currentUser)
        {
            CurrentUser = currentUser;
            DrmIniter.CurrentUser = currentUser;
            DrmIniter.Log = App.Current.Logger;
        }

        #endregion

        #region Methods

        /// <summary>
        /// userInteracted skips the throttle and enables the install confirmation and user-facing
        /// balloons. forced turns the mode into a full init, even when the query said Inited.
        /// beforeInitingRms runs only after an init task has ended. The method awaits the GUI-side
        /// work queued through RunOnGuiAsyncTask.
        /// </summary>
        public async Task CheckAndInitRms(bool userInteracted, Action beforeInitingRms = null, bool forced = false)
        {
            // A concurrent caller returns at once instead of waiting; every later exit releases
            // the flag.
            if (Interlocked.CompareExchange(ref checkingRms, 1, 0) == 1)
            {
                return;
            }

            // Automatic checks are throttled: with lastRmsCheck at 1000000 and GetTime at 1200000,
            // 1200000 - 300000 = 900000 is below 1000000, so the check is skipped; at 1400000 it
            // runs.
            if (!userInteracted && Time.GetTime() - 5 * 60 * 1000 < lastRmsCheck)
            {
                Interlocked.Exchange(ref checkingRms, 0);
                return;
            }

            // Only automatic checks move the throttle timestamp, so a check started by the user
            // never delays the next automatic one.
            if (!userInteracted)
            {
                lastRmsCheck = Time.GetTime();
            }

            var initMode = DrmInitMode.Inited;
            bool noOffice;
            bool shouldFake = false;
            var checkInitOk = false;

            try
            {
                // The stored flag goes into the Office2010 check, whose second result becomes
                // shouldFake; after a successful full init with shouldFake true, the flag is
                // written back as true.
                var hotfixFaked = CurrentUser.Global.GlobalSpecificData.DrmHotfixFaked;

                var office2010Status = Office2010Status.NoInitNeeded;
                // A failure here is logged and treated as NoInitNeeded with shouldFake false, so
                // the user check below still runs.
                try
                {
                    var v = await DrmIniter.CheckOffice2010Prepared(hotfixFaked);
                    office2010Status = v.Item1;
                    shouldFake = v.Item2;
                }
                catch (Exception ex1)
                {
                    App.Current.Logger.LogError("Failed to get office 2010 prepared!", ex1);
                }

                // FullInitNeeded maps to a full init and TimeInitNeeded to Office2010InitNeeded;
                // NoInitNeeded leaves Inited.
                if (office2010Status == Office2010Status.FullInitNeeded)
                {
                    initMode = DrmInitMode.FullInitNeeded;
                }
                else if (office2010Status == Office2010Status.TimeInitNeeded)
                {
                    initMode = DrmInitMode.Office2010InitNeeded;
                }

                // The stronger of the two answers wins, ordered Inited < ReinitNeeded <
                // Office2010InitNeeded < FullInitNeeded; for example, an Office2010InitNeeded from
                // above combined with ReinitNeeded from CheckUserInited stays
                // Office2010InitNeeded. The user check is skipped when a full init is already
                // known.
                if (initMode != DrmInitMode.FullInitNeeded)
                {
                    var otherInitMode = await DrmIniter.CheckUserInited(TheCore);
                    switch (otherInitMode)
                    {
                        case DrmInitMode.Inited:
                            //do nothing
                            break;
                        case DrmInitMode.FullInitNeeded:
                            initMode = otherInitMode;
                            break;
                        case DrmInitMode.ReinitNeeded:
                            if (initMode == DrmInitMode.Inited)
                            {
                                initMode = otherInitMode;
                            }
                            break;
                        case DrmInitMode.Office2010InitNeeded:
                            if (initMode == DrmInitMode.Inited || initMode == DrmInitMode.ReinitNeeded)
                            {
                                initMode = otherInitMode;
                            }
                            break;
                        // An unknown mode throws into the outer catch, so the check ends with only
                        // a log entry.
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                }

                // Reached only when both queries finished; listeners get true here even when the
                // GUI step reports false right afterwards because an init is needed.
                checkInitOk = true;
                //store inited state
                fireDrmInitStateChanged(true);
                CurrentUser.Global.GlobalSpecificData.DrmWasEverInited = true;
            }
            catch (Exception ex)
            {
                App.Current.Logger.LogError("Failed to query DRM init state because of core exception. The error code was:", ex);
                // Only a CoreException whose code is ExceptionFromUnmanaged produces a dialog,
                // queued on the GUI at idle priority; all other failures are only logged.
                if (ex is CoreException && (ex as CoreException).Error.Code == Garrimex.Asyncapi.Messages.Error.Types.ErrorCode.ExceptionFromUnmanaged)
                {
                    RunOnGui(() => MessageBoxShows.ShowUnknownErrorDialog(Resources.RmsModel_InitFailedNetwork, Resources.MessageBox_OK, MessageBoxIconTypes.Error, true, ""),
                             DispatcherPriority.ApplicationIdle);
                }
            }
            finally
            {
                // Released before the GUI step, so another check can start while this one's
                // dialogs or init are still running; initingRms guards the init itself.
                Interlocked.Exchange(ref checkingRms, 0);
            }

            // A failed query returns here without changing inited, initNeeded or any event state.
            if (!checkInitOk)
            {
                return;
            }

            var officeVersions = OfficeHelper.GetOfficeVersions();
            // True only when none of the six detected editions (2010, 2013 and 2016, each x86 and
            // x64) is present; the value goes into the confirmation text and the state view model.
            noOffice = (!officeVersions.Office2010X64 && !officeVersions.Office2010X86 && !officeVersions.Office2013X64 && !officeVersions.Office2013X86 && !officeVersions.Office2016X86 && !officeVersions.Office2016X64);

            await RunOnGuiAsyncTask(async () =>
            {
                // Recorded before forced is applied, so a forced run for a user who is already
                // Inited does not set initNeeded.
                if (initMode != DrmInitMode.Inited)
                {
                    initNeeded = true;
                }

                // Overrides the merged mode, even Inited, so the steps below treat the run as a
                // full install.
                if (forced)
                {
                    initMode = DrmInitMode.FullInitNeeded;
                }

                // A check started by the user during a running init only gets a warning; an
                // automatic check goes on and is stopped later by the initingRms CompareExchange.
                if (userInteracted && initingRms == 1)
                {
                    MessageBoxShows.ShowUnknownErrorDialog(Resources.RmsModel_Checking, Resources.MessageBox_OK, MessageBoxIconTypes.Warning, false, "");
                    return;
                }

                if (initMode == DrmInitMode.Inited)
                {
                    return;
                }

                // From here on an init is pending, so listeners are told DRM is not inited before
                // any dialog or install.
                fireDrmInitStateChanged(false);

                // An automatic full init skips this branch and only records fullInitNeeded; every
                // other pending mode, and any user or forced request, may reach Init.
                if (userInteracted || initMode == DrmInitMode.ReinitNeeded || initMode == DrmInitMode.Office2010InitNeeded || forced)
                {
                    var installAccepted = false;

                    // A full install started by the user needs the license confirmation; on cancel
                    // the method returns, and DrmInitStateChanged has already reported false.
                    if (userInteracted && initMode == DrmInitMode.FullInitNeeded)
                    {
                        var officeNeededText = "";
                        if (noOffice)
                        {
                            officeNeededText = Resources.RmsModel_OfficeNeeded;
                        }

                        var accepted = await ConfirmWithLinkViewModel.ShowConfirmWithLinkWindow(Resources.RmsModel_ConfirmInstallPart1,
                            Resources.RmsModel_ConfirmRmsInstallPart2, ".", Resources.RmsModel_RmsConditions, Resources.RmsModel_AcceptAndInstall,
                            Resources.MessageBox_Cancel, "https://www.vendor.example/legal/drm?3-install", officeNeededText);

                        if (!accepted)
                        {
                            return;
                        }

                        installAccepted = true;
                    }

                    // A forced full init without user interaction has installAccepted false and
                    // falls to the else branch, which only logs and clears the view model.
                    if (installAccepted || initMode == DrmInitMode.ReinitNeeded || initMode == DrmInitMode.Office2010InitNeeded)
                    {
                        // Claims the init flag; the finally block at the end of the task releases
                        // it.
                        if (Interlocked.CompareExchange(ref initingRms, 1, 0) == 1)
                        {
                            return;
                        }

                        fireDrmInitializingStateChanged(true);

                        // Task.Run with an async lambda gives Task<Task>; awaiting twice waits for
                        // the inner work, so Init and its retry delays run on a pool thread while
                        // this GUI lambda waits for them to end.
                        await await Task.Run<Task>(async () =>
                        {
                            // A new view model is announced before Init reports progress; later
                            // progress only changes this same object.
                            rmsStateVm = new RmsStateViewModel
                            {
                                NoOfficeDetected = noOffice
                            };

                            fireRmsStateChanged(rmsStateVm);

                            // Marks the shared view model as finished and failed, clears the
                            // temp-error and inited states, and queues at most one matching dialog
                            // on the GUI.
                            Action<DrmInitErrorCode> initEnded = drmRetVal =>
                            {
                                if (rmsStateVm != null)
                                {
                                    rmsStateVm.Percent = 100;
                                    rmsStateVm.RmsInited = false;
                                    // TempError marks the failure as temporary; every other code
                                    // counts as a hard failure.
                                    rmsStateVm.RmsFailed = drmRetVal != DrmInitErrorCode.TempError; 
                                    rmsStateVm.RmsFailedTemporarily = drmRetVal == DrmInitErrorCode.TempError;
                                    rmsStateVm.DrmInitFailureCode = drmRetVal;
                                    fireRmsStateChanged(rmsStateVm);
                                }

                                fireTempErrorStateChanged(false);
                                fireDrmInitStateChanged(false);

                                // Queued at idle priority and not awaited, so the init task
                                // finishes without waiting for the user to close the dialog.
                                RunOnGui(async () =>
                                {
                                    // A second failure while a dialog is still open shows nothing.
                                    if (Interlocked.CompareExchange(ref showingRmsError, 1, 0) == 1)
                                    {
                                        return;
                                    }

                                    try
                                    {
                                        if (drmRetVal == DrmInitErrorCode.AdminRightsNotGranted)
                                        {
                                            await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.RmsModel_InitFailed_Admin, Resources.MessageBox_OK,
                                                MessageBoxIconTypes.Error, false);
                                        }

                                        // Offers to open timedate.cpl; any failure starting it is
                                        // ignored.
                                        if (drmRetVal == DrmInitErrorCode.TimeDifferenceError)
                                        {
                                            var actionSelected = await MessageBoxShows.ShowSomeQuestionDialogAsync(Resources.RmsState_DrmInstallFailEmailSubject,
                                                Resources.Time_SetTime, Resources.MessageBox_Cancel, MessageBoxIconTypes.Warning, Resources.Time_TimeIssueBody, true, false);

                                            if (actionSelected)
                                            {
                                                try
                                                {
                                                    CommonUtils.ProcessStart("timedate.cpl");
                                                }
                                                catch
                                                {
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // NetworkError produces no dialog in this branch; the
                                            // failure is only logged.
                                            if (drmRetVal != DrmInitErrorCode.NetworkError)
                                            {
                                                // A temporary error after a user request becomes a
                                                // balloon. Clicking it shows the main window and
                                                // starts a forced, user-interactive check, which
                                                // asks for the install confirmation again.
                                                if (userInteracted && drmRetVal == DrmInitErrorCode.TempError)
                                                {
                                                    NotifyIconManager.Instance.ShowBalloonTip(Resources.RmsModel_InitFailed_TempError_BalloonHeader,
                                                        Resources.RmsModel_InitFailed_TempError_BalloonBody,
                                                        async () =>
                                                        {
                                                            WinGuiV5.Utilities.ExtensionMethods.ShowWindow(App.Current.MainWindow);
                                                            await CheckAndInitRms(true, null, true);
                                                        }, -1, false, BalloonIcon.Info);
                                                }
                                                else
                                                {
                                                    // Full installs and reinits use different texts; the
                                                    // flag lets only one of them appear for the life of
                                                    // the model.
                                                    if (!rmsErrorShown)
                                                    {
                                                        rmsErrorShown = true;

                                                        if (initMode == DrmInitMode.FullInitNeeded)
                                                        {
                                                            await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.RmsModel_InitFailed_Unknown,
                                                                Resources.MessageBox_OK, MessageBoxIconTypes.Error, true);
                                                        }
                                                        else
                                                        {
                                                            await
                                                                MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.RmsModel_InitFailed_UnknownReinit,
                                                                    Resources.MessageBox_OK, MessageBoxIconTypes.Error, true);
                                                        }
                                                    }

                                                }
                                            }
                                        }
                                    }
                                    finally
                                    {
                                        Interlocked.Exchange(ref showingRmsError, 0);
                                    }
                                }, DispatcherPriority.ApplicationIdle);

                                App.Current.Logger.LogError("DRM init failed: " + drmRetVal);
                            };

                            try
                            {
                                // Each progress report passes false for both isFail and isDone, so
                                // it also clears RmsFailed and RmsInited on the view model.
                                Action<double> progressChanged = progress => { RmsIniter_StateChanged(progress, false, false, noOffice); };

                                try
                                {
                                    DrmInitErrorCode drmRetVal = DrmInitErrorCode.NoError;

                                    // Runs up to six Init attempts; only a TempError during a
                                    // non-forced reinit or Office2010 init leads to another one.
                                    // The waits are 1, 2, 3, 4 and 5 minutes after attempts one to
                                    // five, 15 minutes in total, with no wait after the sixth.
                                    for (int i = 0; i < 6; ++i)
                                    {
                                        drmRetVal = await DrmIniter.Init(TheCore, initMode, progressChanged, shouldFake);
                                        // After every full-init attempt, successful or not, the
                                        // installer logs are copied into the application log in
                                        // the background.
                                        if (initMode == DrmInitMode.FullInitNeeded)
                                        {
                                            if (drmRetVal == DrmInitErrorCode.NoError && shouldFake)
                                            {
                                                CurrentUser.Global.GlobalSpecificData.DrmHotfixFaked = true;
                                            }
                                            logRmsAsync();
                                        }

                                        if (drmRetVal == DrmInitErrorCode.TempError &&
                                            (initMode == DrmInitMode.ReinitNeeded || initMode == DrmInitMode.Office2010InitNeeded) && !forced)
                                        {
                                            // Any retries run as plain reinits even if the first
                                            // attempt was an Office2010 init; listeners get a null
                                            // view model together with
                                            // TempErrorStateChanged(true).
                                            initMode = DrmInitMode.ReinitNeeded;
                                            rmsStateVm = null;
                                            fireRmsStateChanged(rmsStateVm);
                                            fireTempErrorStateChanged(true);
                                            if (i < 5)
                                            {
                                                await Task.Delay(TimeSpan.FromMinutes(i + 1));
                                            }
                                        }
                                        else
                                        {
                                            break;
                                        }
                                    }

                                    // Clears the temp-error state whether the loop ended in
                                    // success, a hard failure or the last retry.
                                    fireTempErrorStateChanged(false);

                                    // OfficeNotInstalled counts as success, just like NoError.
                                    if (drmRetVal != DrmInitErrorCode.NoError && drmRetVal != DrmInitErrorCode.OfficeNotInstalled)
                                    {
                                        await App.Current.Logger.LogError(
                                            "Failed to init DRM status on this computer! Reason: " + drmRetVal);

                                        // initEnded runs before inited is cleared, so its handlers
                                        // still read the old IsDrmInitializedSuccessfully value.
                                        initEnded(drmRetVal);
                                        inited = false;
                                    }
                                    else
                                    {
                                        inited = true;
                                        //fire 'to be sure' - should not interest anything, if it's already known by RmsModel
                                        fireDrmInitStateChanged(true);

                                        initNeeded = false;

                                        if (rmsStateVm != null)
                                        {
                                            rmsStateVm.RmsInited = true;
                                            // Looks for the listed processes from the pool thread;
                                            // a failed lookup counts as not running.
                                            rmsStateVm.OfficeApplicationsAreOpen = checkIfOfficeIsRunning();

                                            fireRmsStateChanged(rmsStateVm);
                                        }

                                        if (rmsStateVm != null && !veryFirstInstall())
                                        {
                                            rmsStateVm.OfficeApplicationsAreOpen = false;
                                        }

                                        // After a retry initMode can already be ReinitNeeded, so a
                                        // success that started as an automatic Office2010 init
                                        // shows no success balloon either.
                                        if ((initMode != DrmInitMode.ReinitNeeded && initMode != DrmInitMode.Office2010InitNeeded) || userInteracted)
                                        {
                                            NotifyIconManager.Instance.ShowBalloonTip(Resources.RmsModel_InitSuccessful_BalloonHeader,
                                                Resources.RmsModel_InitSuccessful_BalloonBody, () => { WinGuiV5.Utilities.ExtensionMethods.ShowWindow(App.Current.MainWindow); }, -1, false, BalloonIcon.Info);
                                        }
                                        else if (initMode == DrmInitMode.ReinitNeeded || initMode == DrmInitMode.Office2010InitNeeded)
                                        {
                                            // A background reinit keeps its view model only while
                                            // an application that needs closing is open; otherwise
                                            // null clears the display.
                                            if (rmsStateVm == null || !rmsStateVm.OfficeApplicationsAreOpen)
                                            {
                                                rmsStateVm = null;
                                                fireRmsStateChanged(rmsStateVm);
                                            }
                                        }

                                        CurrentUser.Global.GlobalSpecificData.DrmWasEverInited = true;
                                    }
                                }
                                catch (DrmInitException ex)
                                {
                                    // An exception that carries NoError is swallowed and leaves
                                    // inited unchanged.
                                    if (ex.DrmErrorCode != DrmInitErrorCode.NoError)
                                    {
                                        inited = false;
                                        initEnded(ex.DrmErrorCode);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Any other exception is reported to the user through
                                    // initEnded as GeneralError.
                                    inited = false;
                                    await App.Current.Logger.LogError("DrmIniter.Init threw managed exception!", ex);
                                    initEnded(DrmInitErrorCode.GeneralError);
                                }
                            }
                            finally
                            {
                                // Runs on every outcome, so a failed or thrown init never leaves
                                // the flag claimed or the initializing state shown.
                                Interlocked.Exchange(ref initingRms, 0);
                                fireDrmInitializingStateChanged(false);
                            }
                        });

                        // Called after the init task has ended, whatever its result, and only on
                        // the path that ran Init.
                        ExtensionMethods.SafeInvoke(beforeInitingRms);
                    }
                    else
                    {
                        inited = false;
                        await App.Current.Logger.LogError("RMS needs init, but not user asked and initNow is false!");
                        rmsStateVm = null;
                        fireRmsStateChanged(rmsStateVm);
                    }
                }
                else
                {
                    // This is the automatic full-init case: nothing is installed, the user is not
                    // asked, and IsDrmFullInitializationNeeded becomes true.
                    inited = false;
                    fireDrmInitStateChanged(false);
                    await App.Current.Logger.LogError("RMS needs full init, should report not-inited state for tresors!");

                    if (initMode == DrmInitMode.FullInitNeeded)
                    {
                        fullInitNeeded = true;
                    }
                }
            }, DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// Each fire method raises its event on the calling thread, which can be the GUI or the
        /// init task's pool thread; with no subscribers nothing happens.
        /// </summary>
        protected void fireDrmInitStateChanged(bool state)
        {
            DrmInitStateChanged?.Invoke(state);
        }

        protected void fireDrmInitializingStateChanged(bool state)
        {
            DrmInitializingStateChanged?.Invoke(state);
        }

        protected void fireRmsStateChanged(RmsStateViewModel state)
        {
            RmsStateChanged?.Invoke(state);
        }

        protected void fireTempErrorStateChanged(bool state)
        {
            TempErrorStateChanged?.Invoke(state);
        }

        #region Rms events

        /// <summary>
        /// Creates and announces a view model if retries cleared it, then changes it in place
        /// without raising the event again. Progress is a fraction: 0.42 gives 42 and 0.999 gives
        /// 99, because the cast truncates.
        /// </summary>
        private void RmsIniter_StateChanged(double progress, bool isFail, bool isDone, bool noOffice)
        {
            if (rmsStateVm == null)
            {
                rmsStateVm = new RmsStateViewModel
                {
                    NoOfficeDetected = noOffice
                };
                fireRmsStateChanged(rmsStateVm);
            }

            rmsStateVm.NoOfficeDetected = noOffice;
            rmsStateVm.Percent = (int)(progress * 100);
            rmsStateVm.RmsFailed = isFail;
            rmsStateVm.RmsInited = isDone;
        }

        /// <summary>
        /// Runs through AsyncExtension.CallALongRunningProcess. It writes the whole add-in
        /// installer log, then a tail of each matching setup log in the logs directory, into the
        /// application log; read failures are logged per file.
        /// </summary>
        private void logRmsAsync()
        {
            AsyncExtension.CallALongRunningProcess(() =>
            {
                try
                {
                    var msiDrmAddinInstallLog = ContextEnvironment.LogsDirectory + "ZenlavoDrmAddin.log";
                    if (System.IO.File.Exists(msiDrmAddinInstallLog))
                    {
                        App.Current.Logger.LogError("ZenlavoDrmAddin_log: " + System.IO.File.ReadAllText(msiDrmAddinInstallLog));
                    }
                    else
                    {
                        App.Current.Logger.LogError("ZenlavoDrmAddin.log file does not exist when initRms returned and failed (logs should be sent).");
                    }
                }
                catch (CoreException e)
                {
                    App.Current.Logger.LogError("ZenlavoDrmAddin.logging failed", e);
                }
                catch (Exception ex)
                {
                    App.Current.Logger.LogError("ZenlavoDrmAddin.logging failed", ex);
                }

                // Logs only the text after the last "=== Logging stopped" marker; without a marker
                // Split returns the whole content.
                Action<string> logFile = (filePath) =>
                {
                    try
                    {
                        var content = System.IO.File.ReadAllText(filePath);
                        var stopped = content.Split(new string[] { "=== Logging stopped" }, StringSplitOptions.None).Last();

                        // Keeps the first 10 * 1024 = 10240 characters of that tail, so a
                        // 15000-character tail loses its last 4760.
                        if (stopped.Length > 10 * 1024)
                        {
                            stopped = stopped.Substring(0, 10 * 1024);
                        }

                        App.Current.Logger.LogError("Logs of " + filePath + ":" + stopped);
                    }
                    catch (Exception ex)
                    {
                        App.Current.Logger.LogError("Failed to log file " + filePath, ex);
                    }
                };

                // A file is logged when both its prefix and its suffix match one of the four pairs
                // below.
                foreach (var file in System.IO.Directory.GetFiles(ContextEnvironment.LogsDirectory))
                {
                    var fileName = MyPath.GetFileName(file, true);
                    if (fileName.StartsWith("msoidcli") && fileName.EndsWith("log"))
                    {
                        logFile(file);
                    }
                    else if (fileName.StartsWith("setup_msipc") && fileName.EndsWith("log"))
                    {
                        logFile(file);
                    }
                    else if (fileName.StartsWith("aadrmprep_log") && fileName.EndsWith("txt"))
                    {
                        logFile(file);
                    }
                    else if (fileName.StartsWith("office2010-kb2596501-fullfile-glb") && fileName.EndsWith("log"))
                    {
                        logFile(file);
                    }
                }
            }, null, null);
        }

        /// <summary>
        /// True until the first successful query or init sets DrmWasEverInited.
        /// </summary>
        private bool veryFirstInstall()
        {
            return !CurrentUser.Global.GlobalSpecificData.DrmWasEverInited;
        }

        /// <summary>
        /// True if any of the seven listed process names has a running instance; any exception from
        /// the lookup gives false.
        /// </summary>
        private bool checkIfOfficeIsRunning()
        {
            try
            {
                if (System.Diagnostics.Process.GetProcessesByName("winword").Length > 0 ||
                    System.Diagnostics.Process.GetProcessesByName("msaccess").Length > 0 ||
                    System.Diagnostics.Process.GetProcessesByName("mspub").Length > 0 ||
                    System.Diagnostics.Process.GetProcessesByName("onenote").Length > 0 ||
                    System.Diagnostics.Process.GetProcessesByName("powerpnt").Length > 0 ||
                    System.Diagnostics.Process.GetProcessesByName("visio").Length > 0 ||
                    System.Diagnostics.Process.GetProcessesByName("excel").Length > 0)
                {

                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        #endregion

        /// <summary>
        /// Hands sign-out over to DrmIniter.Uninit; no state field of this model is reset.
        /// </summary>
        public void LogoutRmsUser()
        {
            DrmIniter.Uninit();
        }

        #region Unused

        /// <summary>
        /// False when no credentials were returned or the email is null or empty.
        /// </summary>
        public async Task<bool> HasDrmCredentials()
        {
            var drmCreds = await GetDrmCredentials();
            return !String.IsNullOrEmpty(drmCreds?.DrmEmailAddress);
        }

        /// <summary>
        /// A CoreException from the core is logged and gives null; any other exception reaches the
        /// caller.
        /// </summary>
        public async Task<DrmUserCredentials> GetDrmCredentials()
        {
            try
            {
                var result = await TheCore.GetDrmCredentialsAsync();
                // Both values are turned into SecureString before they are wrapped.
                return new DrmUserCredentials(result.Result.Email.ToSecureString(), result.Result.Password.ToSecureString());
            }
            catch (CoreException e)
            {
                await App.Current.Logger.Log("No drm credentials", e);
                return null;
            }
        }

        #endregion

        #region Disposable

        /// <summary>
        /// Only sets the disposed flag; a second call returns early.
        /// </summary>
        public void Dispose()
        {
            if (disposed)
            {
                return;
            }

            disposed = true;
        }

        #endregion

        #endregion // Methods
    }
}
