/*
 * Gives the GUI models a shared set of helpers around the static core. It moves work onto the WPF
 * dispatcher or the thread pool, waits for a core transfer group to finish, and runs the
 * proxy-settings dialog flow. It also locates files inside synced tresors, revokes live links,
 * reacts to restriction states, changes the password, switches between the main and login windows,
 * and empties every tresor's trash. The transfer waiters subscribe to core events first and then
 * query the current state, so a group that finished earlier is still seen. Window switching and
 * trash emptying use int flags changed with Interlocked as per-instance re-entry guards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Zenlavo.AsyncCore.ManagedWrapper;
using Garrimex.Asyncapi.Messages;
using WinGuiV5.Properties;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.Timed;
using WinGuiV5.ViewModel;
using WinGuiV5.Windows;
using Error = Garrimex.Asyncapi.Messages.Error;
using ErrorCode = Garrimex.Asyncapi.Messages.Error.Types.ErrorCode;
using GetAccountPortalUrl = Garrimex.Asyncapi.Messages.GetAccountPortalUrl;
using Group = Garrimex.Asyncapi.Messages.GroupId;
using LiveLinkState = Garrimex.Asyncapi.Messages.LiveLinkState;
using Logout = Garrimex.Asyncapi.Messages.Logout;
using TransferGroupState = Garrimex.Asyncapi.Messages.TransferGroupState;
using TransferState = Garrimex.Asyncapi.Messages.TransferState;
using TresorMemberState = Garrimex.Asyncapi.Messages.TresorMemberState;
using TresorState = Garrimex.Asyncapi.Messages.TresorState;
using UserspaceState = Garrimex.Asyncapi.Messages.UserspaceState;

namespace WinGuiV5.Model
{
  /// <summary>
  /// Also serves as the ITransferHandler, whose dispatch and background helpers sit in the
  /// TransferHandler region.
  /// </summary>
  internal abstract class ZenlavoModelBase : ITransferHandler
  {
    /// <summary>
    /// Tells HandleProxyError which flow failed, which picks the dialog caption; None gets the
    /// generic caption.
    /// </summary>
    internal enum ProxyErrorSource { LoginProcess, RegisterProcess, None }

    /// <summary>
    /// Static, so every model instance shares one core; each helper below dereferences it and fails
    /// with a NullReferenceException if it was never set.
    /// </summary>
    protected static Core TheCore { get; set; }

    #region TransferHandler

    // Run the given DispatcherOperation on the GUI's thread
    public void RunOnGui(Action guiTask, DispatcherPriority prio = DispatcherPriority.ApplicationIdle)
    {
      // Fire and forget: if the application's Dispatcher is null the action is dropped without
      // error. ApplicationIdle means it runs only after input and render work queued at higher
      // priority.
      App.Current.Dispatcher?.BeginInvoke(guiTask, prio);
    }

    // Run the given DispatcherOperation on the GUI's thread
    public void RunOnGuiBlock(Action guiTask)
    {
      // Blocks the caller until guiTask has run on the GUI thread; when already on that thread the
      // action runs directly.
      App.Current.Dispatcher?.Invoke(guiTask);
    }
    public async Task RunOnGuiAsync(Action guiTask, DispatcherPriority prio = DispatcherPriority.ApplicationIdle)
    {
      // Awaiting the DispatcherOperation resumes after the action has run; with no dispatcher the
      // method returns at once.
      DispatcherOperation task = App.Current.Dispatcher?.BeginInvoke(guiTask, prio);
      if (task != null)
        await task;
    }

    public async Task RunOnGuiAsyncTask(Func<Task> guiTask, DispatcherPriority prio = DispatcherPriority.ApplicationIdle)
    {
      // The DispatcherOperation completes when the wrapper lambda returns its Task, that is at
      // guiTask's first pending await; the inner Task itself is not awaited here, so callers may
      // resume before guiTask has fully finished.
      DispatcherOperation task = App.Current.Dispatcher?.BeginInvoke(new Func<Task>(async () => { await guiTask(); }), prio);
      if (task != null)
        await task;
    }

    // Run the given work on a separate thread
    public Task DoTaskAsync(Action task)
    {
      try
      {
        // Every exception from task is caught inside the lambda, so the returned Task completes
        // normally whether or not task failed; the outer catch only rethrows what Task.Run itself
        // throws.
        return Task.Run(() =>
        {
          try
          {
            task();
          }
          catch (Exception ex) { };
        });
      }
      catch (Exception e)
      {
        throw;
      }
    }

    // Run the given work on a separate thread
    public Task<TRes> DoTaskAsync<TRes>(Func<TRes> task)
    {
      try
      {
        return Task.Run<TRes>(() =>
        {
          try
          {
            return task();
          }
          catch (Exception ex)
          {
            // On failure the caller receives default(TRes), which is null for reference types and
            // 0 for numbers, indistinguishable from a real default result.
            return default(TRes);
          };
        });
      }
      catch (Exception e)
      {
        throw;
      }
    }
    #endregion
    /// <summary>
    /// Waits until the core reports this group as Finished and removable, then returns that group
    /// state plus only the transfers that ended with an error. Three core events feed the handlers
    /// below, a semaphore signals completion, and all subscriptions are removed before returning.
    /// There is no timeout: the await ends only when a handler releases the semaphore.
    /// </summary>
    public async Task<Tuple<TransferGroupState, List<TransferState>>> WaitTransferResult(TresorId tresorId, Id groupId, Action<ProtoWrapper<TransferState>> progressAct = null, Action<ProtoWrapper<TransferGroupState>> groupProgressAct = null)
    {
      // ReSharper disable once RedundantAssignment
      var groupState = new TransferGroupState();
      // Keyed by Id2 so repeated events for one transfer overwrite its entry instead of adding
      // duplicates.
      var transferStates = new Dictionary<Id2, TransferState>();
      // Semaphore used to wait until all the required data is ready
      var theSem = new SemaphoreSlim(0, 1);
      // Removing the group data is done by whoever manage to handle the group state when its state changes to finished first 
      bool isRemoved = false;
      // Returns true only for an event of this group that is Finished with CanRemove set. A
      // Finished state without CanRemove is still stored in groupState but returns false, so the
      // wait continues until a later event allows removal.
      Func<ProtoWrapper<TransferGroupState>, Task<bool>> handleGroupStateIfFinished = async state =>
        {
          if (!state.Id.Equals(groupId))
            return false;
          if (state.Proto.State != TransferGroupState.Types.State.Finished)
            return false;
          groupState = state.Proto;

          if (!state.Proto.CanRemove)
            return false;
          // To avoid removing the group information multiple times.
          if (isRemoved)
            return true;
          // Set before the await so a handler that arrives while removal is in flight returns true
          // without issuing a second remove.
          isRemoved = true;
          try
          {
            // A failed remove is swallowed and true is still returned, so the wait still ends.
            await TheCore.RemoveTransferGroupAsync(groupId);
          }
          catch
          {
            // THis could happen if the many threads are appear at the remove window.
          }
          return true;
        };
      // Reports every matching transfer to progressAct, but stores only those at Progress >= 1
      // whose error code is not NoError; a missing Error counts as NoError, so finished successful
      // transfers never reach the result list.
      Action<List<ProtoWrapper<TransferState>>> handleTransferStatesIfFinished = states =>
          {
            foreach (var x in states)
            {
              if (x.Id.Equals(groupId))
              {
                progressAct?.Invoke(x);
                if (x.Proto.Progress >= 1)
                {                  
                  if ((x.Proto?.Error?.Code ?? ErrorCode.NoError) != ErrorCode.NoError)
                    transferStates[x.Id2] = x.Proto;
                }
              }
            }
          };
      // These methods are needed in case this method was called when the group is already finished, so no notifications from the core will be invoke.
      // After the add of the event listener (necessary to catch all the events, and not miss that group is already finished and the group info not removed) just call this to check its state.
      // This is also what the core does, so it is ok.
      CoreEventDelegate<TransferGroupState> transferGroupEventHandler = async (coreBase, protoTransferGroupState) =>
        {
          // Called for every group event before the id filter, so groupProgressAct also sees
          // states of other groups.
          groupProgressAct?.Invoke(protoTransferGroupState);
          if (!await handleGroupStateIfFinished(protoTransferGroupState))
            return;
          // The count check and the caught SemaphoreFullException together keep several finishing
          // handlers from throwing when the single slot is already taken.
          if (theSem.CurrentCount < 1)
          {
            try
            {
              theSem.Release();
            }
            catch (SemaphoreFullException)
            {
            }
          }
        };
      // Registered for both added and state-change events; a single state is wrapped in a list to
      // reuse the shared handler.
      CoreEventDelegate<TransferState> transferStateEventHandler = (core, state) =>
        {
          if (!state.Id.Equals(groupId))
            return;
          handleTransferStatesIfFinished(new List<ProtoWrapper<TransferState>>() { state });
        };

      // Subscribing before the manual queries below means a change that happens between the two is
      // delivered as an event rather than lost.
      TheCore.TransferAddedEvent += transferStateEventHandler;
      TheCore.TransferStateEvent += transferStateEventHandler;
      TheCore.TransferGroupStateEvent += transferGroupEventHandler;
      await TheCore.GetTransferStatesAsync(tresorId, groupId);
      // If a handler has already released the semaphore, its count of 1 makes this wait complete
      // immediately.
      var awaiter = theSem.WaitAsync();
      try
      {
        handleTransferStatesIfFinished(await TheCore.GetTransferStatesAsync(tresorId, groupId));
      }
      catch (Exception ex)
      {
        App.Current.Logger.LogError("Error while getting transfer states", ex);
      }
      try
      {
        var ttt = await TheCore.GetTransferGroupStateAsync(groupId, tresorId);
        // Runs the current group state through the event handler, which covers a group that
        // finished before subscription and would therefore send no further event.
        transferGroupEventHandler(TheCore, ttt);
      }
      catch (InvalidOperationException)
      {
        // Do nothing, the event handler will finish the task if the state got before the registration of the event.
      }
      catch (Exception ex)
      {
        App.Current.Logger.LogError("Error while getting transfer group state", ex);
      }

      // Unsubscribing comes after the wait, so events arriving during it keep updating groupState
      // and transferStates.
      await awaiter;
      TheCore.TransferGroupStateEvent -= transferGroupEventHandler;
      TheCore.TransferStateEvent -= transferStateEventHandler;
      TheCore.TransferAddedEvent -= transferStateEventHandler;
      // groupState is always the Finished state here, because the semaphore is released only after
      // the handler has stored it.
      return new Tuple<TransferGroupState, List<TransferState>>(groupState, transferStates.Values.ToList());
    }

    /// <summary>
    /// Collapses the transfer result into one Error using GetError's precedence.
    /// </summary>
    public async Task<Error> WaitTransferResultSlim(TresorId tresorId, Id groupId, Action<ProtoWrapper<TransferState>> progressAct = null, Action<ProtoWrapper<TransferGroupState>> groupProgressAct = null)
    {
      var errorTuple = await WaitTransferResult(tresorId, groupId, progressAct, groupProgressAct);
      return GetError(errorTuple);
    }

    /// <summary>
    /// Null or empty list gives a default-constructed Error; a first entry without an Error gives
    /// an explicit NoError. Only the first entry is examined.
    /// </summary>
    public Error GetFirstError(List<TransferState> errorList)
    {
      if (errorList != null && errorList.Any())
        return errorList[0].Error ?? new Error() { Code = Error.Types.ErrorCode.NoError };

      return new Error();
    }

    /// <summary>
    /// A failed transfer's error wins over the group's error: if the group reports one code and the
    /// first stored transfer another, the transfer's code is returned. With neither set, NoError is
    /// returned. errorTuple itself must not be null.
    /// </summary>
    public Error GetError(Tuple<TransferGroupState, List<TransferState>> errorTuple)
    {
      if (errorTuple.Item2?.Any() == true && errorTuple.Item2[0].Error != null)
        return errorTuple.Item2[0].Error;
      return errorTuple.Item1?.Error ?? new Error() { Code = Error.Types.ErrorCode.NoError };
    }

    #region Helpers

    /// <summary>
    /// Fetches the transfers and group state once, then waits until the group is Finished and
    /// throws a TransferException listing the failed transfers from that initial snapshot. Unlike
    /// WaitTransferResult, CanRemove is not checked and every Finished observation schedules its
    /// own removal.
    /// </summary>
    protected async Task GroupTransferWorkAsync_deprecated(TresorId tresorId, Group taskBatch)
    {
      var theGroupId = (Id)taskBatch.GroupId_;
      var theTransfers = await TheCore.GetTransferStatesAsync(tresorId, theGroupId);
      var theGroupState = await TheCore.GetTransferGroupStateAsync(theGroupId, tresorId);
      var theSem = new SemaphoreSlim(0, 1);
      var theHandler = new Action<ProtoWrapper<TransferGroupState>>(protoTransferGroupState =>
      {
        if (protoTransferGroupState.Id != theGroupId)
          return;
        if (protoTransferGroupState.Proto.State != TransferGroupState.Types.State.Finished)
          return;
        if (theSem.CurrentCount < 1)
        {
          try
          {
            theSem.Release();
          }
          catch (SemaphoreFullException)
          {
          }
        }
        // Removal runs on a pool thread and is not awaited, so the wait can end before it
        // completes.
        DoTaskAsync(() => { TheCore.RemoveTransferGroupAsync(theGroupId); });
      });
      CoreEventDelegate<TransferGroupState> transferGroupEventHandler =
        (coreBase, protoTransferGroupState) =>
        {
          theHandler(protoTransferGroupState);
        };
      // Checking the first snapshot before subscribing releases the semaphore at once if the group
      // had already finished.
      theHandler(theGroupState);
      TheCore.TransferGroupStateEvent += transferGroupEventHandler;
      try
      {
        var awaiter = theSem.WaitAsync();
        try
        {
          // A second fresh query after subscribing covers a finish that happened between the first
          // query and the subscription.
          transferGroupEventHandler(TheCore, await TheCore.GetTransferGroupStateAsync(theGroupId, tresorId));
        }
        catch (Exception ex)
        {
          App.Current.Logger.LogError("Error while hanling the transfer group states before waiting for them.", ex);
        }
        await awaiter;
        // There is some fatal error, if one of the results are not good, go for error popup.
        if (theTransfers.Any(x => x.Proto.Error.IsError()))
          throw new TransferException(theTransfers.Where(x => x.Proto.Error.IsError()).Select(x => x.Proto).ToList());
      }
      finally
      {
        TheCore.TransferGroupStateEvent -= transferGroupEventHandler;
      }
    }
    /// <summary>
    /// Logs a visit metric only for the Settings subpage, then opens the portal URL when the core
    /// returns a non-empty one. Any failure is only logged.
    /// </summary>
    protected async Task NavigateToAccountPortal(GetAccountPortalUrl.Types.Subpage subpage)
    {
      // The metric is logged before the URL request, so it is recorded even when the request
      // fails.
      if (subpage == GetAccountPortalUrl.Types.Subpage.Settings)
        UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_VisitMyAccount, false);
      try
      {
        var accountPortalUrl = await TheCore.GetAccountPortalUrlAsync(subpage);
        if (!string.IsNullOrEmpty(accountPortalUrl.Result?.Url_))
          CommonUtils.NavigateToWebsite(accountPortalUrl.Result.Url_);
      }
      catch (Exception ex)
      {
        App.Current.Logger.LogError("Falide to get Account portal url", ex);
      }
    }
  
    /// <summary>
    /// Optionally asks whether to open proxy settings, shows the settings dialog prefilled from
    /// saved settings, then applies the chosen mode: manual, autodetect or none.
    /// </summary>
    internal static async Task HandleProxyError(ProxyErrorSource pes, bool justGoToSettingsPage = false)
    {
      string CaptionText = "";
      switch (pes)
      {
        case ProxyErrorSource.LoginProcess:
          {
            CaptionText = Resources.SignIn_Failed_NetworkProxy;
            break;
          }
        case ProxyErrorSource.RegisterProcess:
          {
            CaptionText = Resources.Registration_Failed_NetworkProxy;
            break;
          }
        default:
          CaptionText = "Proxy error";
          break;
      }

      // With justGoToSettingsPage true both the question dialog and the 250 ms pause are skipped.
      bool openSettings = justGoToSettingsPage;
      if (openSettings == false)
      {
        openSettings = await MessageBoxShows.ShowSomeQuestionDialogAsync(CaptionText, Resources.MessageBox_OpenProxy, Resources.MessageBox_OK, MessageBoxIconTypes.Warning);
      }

      if (openSettings)
      {
        if (justGoToSettingsPage == false)
        {
          // The pause is taken only after the question dialog has been shown.
          await Task.Delay(250);
        }

        #region ProxySettingsPart
        var oldProxySettings = App.Current.Global.ProxyDetector.GetProxyFromSavedSettings(false);
        ProxySettingsViewModel pVm = new ProxySettingsViewModel();
        pVm.Initialize(oldProxySettings);

        ProxySettingsWindow psw = new ProxySettingsWindow() { DataContext = pVm, HostWindow = App.Current.ModalHost };
        // Nothing is applied unless the settings dialog returns true.
        if (await App.Current.ModalHost.ShowModalDialogQuestionAsync(psw).IsTrue())
        {
          ProxySettingsData newProxySettings = new ProxySettingsData();
          if (pVm.ManualProxySelected == true)
          {
            newProxySettings = new ProxySettingsData(pVm.ProxyHost, pVm.ProxyPort, pVm.ProxyType, ProxySettingTypes.Manual, false);
          }
          else if (pVm.AutodetectProxySelected == true)
          {
            newProxySettings = new ProxySettingsData();

            App.Current.Global.ProxyDetector.ResetSettingsToZero();
            // Detection runs as a long-running process; its callback then resets to saved settings
            // when no proxy is found, asks for credentials when the proxy needs a password, or
            // sets the detected proxy directly.
            AsyncExtension.CallALongRunningProcess(() =>
            {
              return App.Current.Global.ProxyDetector.CheckProxyAccessibility();
            }, async (detectedProxy) =>
            {
              #region Detected portion
              if (detectedProxy == null)
              {
                await App.Current.Global.ResetSavedAndSetProxy(false);
              }
              else
              {
                if (detectedProxy.IsCustomPasswordProtected == true)
                {
                  // The await on BeginInvoke with an async Action ends when that action reaches
                  // its first await, not when the credentials dialog closes.
                  await App.Current.Dispatcher.BeginInvoke(new Action(async () =>
                  {
                    ProxyAuthViewModel tmpVm = new ProxyAuthViewModel();
                    tmpVm.InitializeProxyAuthViewModel(detectedProxy.ProxyHost, detectedProxy.ProxyPort);

                    ProxyAuthWindow paw = new ProxyAuthWindow() { DataContext = tmpVm, HostWindow = App.Current.ModalHost };
                    // The main window is shown and activated before the modal credentials dialog
                    // is opened on its host.
                    App.Current.MainWindow.ShowWindow();
                    App.Current.MainWindow?.Activate();

                    if (await App.Current.ModalHost.ShowModalDialogQuestionAsync(paw).IsTrue())
                    {
                      await App.Current.Global.SetProxy(detectedProxy, true, true, tmpVm.Username, tmpVm.Password);
                    }
                  }));
                }
                else
                {
                  await App.Current.Global.SetProxy(detectedProxy, false, false, null, null);
                }
              }
              #endregion
            });
          }
          else if (pVm.NoProxySelected == true)
          {
            newProxySettings = new ProxySettingsData();
            App.Current.Global.ResetSavedAndSetProxy(true);
          }

          // Only manual mode applies newProxySettings with the dialog's credentials. Every other
          // choice, including none selected, reaches the else branch, and for autodetect that
          // branch runs without waiting for the detection callback.
          if (pVm.ManualProxySelected == true)
          {
            App.Current.Global.SetProxy(newProxySettings, pVm.AuthenticationRequired, true, pVm.ProxyUserName, pVm.ProxyPassword);
          }
          else
          {
            App.Current.Global.ResetSavedAndSetProxy(false);
          }
        }

        #endregion
      }
    }

    /// <summary>
    /// Finds the first tresor with sync on whose non-UNC sync path contains the file's directory
    /// and returns its id with the file path relative to that root. For sync path C:\Sync\A (9
    /// characters) and file C:\Sync\A\docs\f.txt, the substring is \docs\f.txt before FrontFixPath,
    /// with backslashes turned into forward slashes.
    /// </summary>
    public async Task<Tuple<TresorId, string>> IsFileInSyncedTresor(string fullLocalPath)
    {
      var defaultRetVal = new Tuple<TresorId, string>(new TresorId(), "");
      // The trailing backslash lets the directory be compared as a path prefix.
      var fileDir = MyPath.GetDirectoryName(fullLocalPath, addBackslash: true);
      if (string.IsNullOrEmpty(fileDir))
        return defaultRetVal;

      var tresor = (await TheCore.GetTresorStatesAsync()).FirstOrDefault(x => x.Proto.SyncIsOn() && x.Proto.SyncPathNonUnc().IsChildDirOrSame(fileDir));
      if (tresor != null)
      {
        var startIndex = tresor.Proto.SyncPathNonUnc().Length;

        // A sync path shorter than two characters is treated as no match and returns the default
        // id with an empty path.
        if (startIndex < 2)
          return defaultRetVal;
        var fileRelativePath = fullLocalPath.Substring(startIndex);
        fileRelativePath = MyPath.FrontFixPath(fileRelativePath, true);
        return new Tuple<TresorId, string>(tresor.TresorId, fileRelativePath.Replace('\\', '/'));
      }
      // Tresor not found
      return defaultRetVal;
    }
    /// <summary>
    /// Never returns null: a null or empty core list yields an empty list, otherwise only tresors
    /// passing IsValid.
    /// </summary>
    protected async Task<List<ProtoWrapper<TresorState>>> GetValidTresors()
    {
      var ret = new List<ProtoWrapper<TresorState>>();
      var allTresors = await TheCore.GetTresorStatesAsync();
      if (allTresors != null && allTresors.Count > 0)
      {
        ret.AddRange(allTresors.Where(tresor => tresor.IsValid()));
      }
      return ret;
    }
    /// <summary>
    /// Handles only LiveLinkViewModel: fetches the link state by id and delegates to the overload
    /// below. Any exception, and any other view model type, gives false.
    /// </summary>
    protected async Task<bool> RevokeSharedFile(LinkViewModel lvm,
      ZenlavoModel.UserSpecificObjects currentUser, bool isSilent = false)
    {
      if (lvm is LiveLinkViewModel)
      {
        try
        {
          return await RevokeSharedFile(await TheCore.GetLiveLinkStateAsync(lvm.Id), currentUser, false);
        }
        catch
        {
          return false;
        }
      }
      return false;
    }
    /// <summary>
    /// Returns true only if the link was removed or the expired-link dialog ended with None or OK.
    /// A link without CanRemove is refused at once. Expired links go through a confirm-and-progress
    /// window instead of the plain question.
    /// </summary>
    protected async Task<bool> RevokeSharedFile(ProtoWrapper<LiveLinkState> link,
      ZenlavoModel.UserSpecificObjects currentUser, bool isSilent = false)
    {
      if (!link.Proto.CanRemove)
        return false;
      if (link.Proto.State == LiveLinkState.Types.State.Expired)
      {
        LogLinkRevokedMetrics(link);
        var res = await new ZenlavoModel.ModelCreator<DeleteConfirmWindow, ConfirmAndProgressModel>()
          .ShowModalDialogQuestion(new ConfirmAndProgressModelInputParameters()
          {
            CurrentUser = currentUser, LinkIds = new List<Id> { link.Id },
            OperationType = ConfirmAndProgressOperationType.RemoveExpiredLink
          });
        return res == Windows.ModalDialogResult.None || res == Windows.ModalDialogResult.OK;
      }

      // The warning naming the creator, by full name or else email, is added only when the current
      // user did not create the link; the trailing space separates it from the confirmation text.
      string extraMessage = link.Proto.Creator.IsMe ? "" : SmartFormat.Smart.Format(Resources.LL_RevokeWarningForOtherUsers,
        !string.IsNullOrEmpty(link.Proto.Creator.FirstName)
          ? link.Proto.Creator.FirstName + " " + link.Proto.Creator.LastName
          : link.Proto.Creator.Email, link.Proto.Creator.Email) + " ";
      if (!await MessageBoxShows.ShowSomeQuestionDialogAsync(Resources.LL_Revoke_Header,
            Resources.ELC_Link_Revoke, Resources.MessageBox_Cancel,
            MessageBoxIconTypes.Warning, extraMessage + SmartFormat.Smart.Format(Resources.ELC_RevokeConfirmForEL,
          MyPath.GetFileName(link.Proto.FileName, false))))
      {
        return false;
      }
      // The metric is sent before RemoveLiveLinkAsync, so a revoke that later fails is still
      // counted.
      LogLinkRevokedMetrics(link);
      Exception ee1 = null;
      int modd = 0;
      // Core failures (modd 1) and all other failures (modd 2) are handled separately below, so
      // network core errors get their own message.
      try
      {
        await TheCore.RemoveLiveLinkAsync(link.Id);
      }
      catch (CoreException ce)
      {
        ee1 = ce;
        modd = 1;
      }
      catch (Exception e11)
      {
        ee1 = e11;
        modd = 2;
      }

      switch (modd)
      {
        case 1:
          CoreException tcee = (CoreException)ee1;
          await App.Current.Logger.LogError("RevokeSharedFile exception", tcee);
          // isSilent suppresses only the error dialogs; the confirmation question above is always
          // shown.
          if (!isSilent)
          {
            Error err = tcee.Error;
            string errt = err.Code == ErrorCode.Network
              ? Resources.ELC_FailedToRevokeNetwork
              : Resources.ELC_FailedToRevoke;
            MessageBoxShows.ShowUnknownErrorDialog(errt, Resources.MessageBox_OK,
              MessageBoxIconTypes.Error);
          }

          return false;
        case 2:
          Exception ee = (Exception)ee1;
          await App.Current.Logger.LogError("RevokeSharedFile exception", ee);
          if (!isSilent)
          {
            MessageBoxShows.ShowUnknownErrorDialog(Resources.ELC_FailedToRevoke, Resources.MessageBox_OK,
              MessageBoxIconTypes.Error);
          }

          return false;
      }

      return true;
    }
    /// <summary>
    /// Sends one LinkRevoked flow with three yes/no properties. The open limit counts as exceeded
    /// only when a limit is set and OpenCount &gt;= OpenLimit: with a limit of 5, an OpenCount of 5
    /// gives yes. All errors are swallowed so metrics cannot block a revoke.
    /// </summary>
    private static void LogLinkRevokedMetrics(ProtoWrapper<LiveLinkState> link)
    {
      try
      {
        UserSessionLogger.Helper.AddOrUpdateFlow(MetricsFlow.LiveLinkFlow, ExtendedMetricsType.LinkRevoked, "", "", "minimal");
        UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "bad_password_limit_exceeded",
          link.Proto.IsBadPasswordLimitExceeded? "yes": "no");
        UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "open_limit_exceeded",
          link.Proto.IsOpenLimitSet && link.Proto.OpenCount >= link.Proto.OpenLimit? "yes": "no");
        UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "expired",
          link.Proto.State == LiveLinkState.Types.State.Expired? "yes": "no");
        UserSessionLogger.Helper.SendMetrics(MetricsFlow.LiveLinkFlow, ExtendedMetricsType.LinkRevoked);
      }
      catch
      {
        // ignored
      }
    }
    /// <summary>
    /// Posts the reaction to the GUI thread at idle priority; restriction states not listed in the
    /// switch do nothing.
    /// </summary>
    protected void HandleNewRestrictionStateChanged(UserspaceState.Types.RestrictionState restrictionState, string email, string domainRecoveryAdminEmail)
    {
      RunOnGui(() =>
      {
        switch (restrictionState)
        {
          // Does nothing on the main window. Otherwise a logged-in userspace with an email goes to
          // the main window; anything else goes to login unless the login window is already
          // showing.
          case UserspaceState.Types.RestrictionState.WingnableTFA:
            if (WindowsSwitcher.IsMainWindow)
              return;
            else
            {
              if (TheCore.HasUserspace && TheCore.UserspaceState != null && !string.IsNullOrEmpty(TheCore.UserspaceState.Email) && TheCore.UserspaceState.State == UserspaceState.Types.State.LoggedIn)
                GoToMainWindow(false);
              else
              {
                if (WindowsSwitcher.IsLoginWindow)
                  return;

                GoToLoginWindow();
              }
            }
            return;
          case UserspaceState.Types.RestrictionState.StateCorrupt:
            // A corrupt state ends the client at once and restarts it with these arguments.
            App.Current.KillAndHardRestartClientNow("/restart /databasecorrupt");
            return;
          case UserspaceState.Types.RestrictionState.AdminRecoveryRequired:
            if (WindowsSwitcher.IsMustSetupTwoFactorWindow)
              return;
            WindowsSwitcher.Switch(new ZenlavoModel.ModelCreator<MustSetupTwoFactorWindow, MustSetupTwoFactorModel>().CreateModelWindow(new MustSetupTwoFactorModelInputParameters()
            {
              SysadminEmail = domainRecoveryAdminEmail
            }));
            return;
          case UserspaceState.Types.RestrictionState.AdminRecoveryPinRequired:
          case UserspaceState.Types.RestrictionState.TfaDisabled:
          case UserspaceState.Types.RestrictionState.TfaRequired:
          case UserspaceState.Types.RestrictionState.TfaEmailCheckRequired:
            {
              // These four states share one conflict window, which receives the state as
              // ConflictType; it is not reopened if already showing.
              if (!WindowsSwitcher.IsAdminPolicyConflictWindow)
                WindowsSwitcher.Switch(new ZenlavoModel.ModelCreator<AdminPolicyConflictWindow, AdminPolicyModel>().CreateModelWindow(new AdminPolicyModelInputParameters
                {
                  ConflictType = restrictionState,
                  Email = email,
                  IsLoggedOuted = false
                }));
              return;
            }
        }
      }, DispatcherPriority.ApplicationIdle);
    }

    #region ChangePassword

    /// Returns error codes from the manager interface.
    /// Showing error messages and pressing enter are not handled here.
    /// The caller of this method is responsible for completing the password changing process and taking care of ui such as closing dialogs.
    protected async Task<ErrorCode> ChangePasswordWithElevatedSession(System.Security.SecureString newPassword, Action<bool> beforeFinished = null)
    {
      // Maps every outcome to an ErrorCode. A CoreException without an Error, or any other
      // exception, becomes UnknownError. beforeFinished runs in finally with true only for
      // NoError, before the code is returned.
      ErrorCode retVal = ErrorCode.NoError;
      try
      {
        // The SecureString is converted to a plain string to pass it to the core.
        var changePasswordResult = await TheCore.ChangePasswordAsync(newPassword.ToStringFromSecureString(), false);
        retVal = changePasswordResult.Error?.Code ?? Error.Types.ErrorCode.NoError;
      }
      catch (CoreException cec)
      {
        retVal = cec.Error?.Code ?? Error.Types.ErrorCode.UnknownError;
      }
      catch
      {
        retVal = Error.Types.ErrorCode.UnknownError;
      }
      finally
      {
        beforeFinished?.Invoke(retVal == ErrorCode.NoError);
      }
      return retVal;
    }


    #endregion

    protected void GoToMainWindow(bool fromVerification, int delayWindowLoadMs = 0)
    {
      // CompareExchange sets goingBack from 0 to 1 atomically; a caller that finds it already 1
      // returns, so only one switch to the main window is in flight.
      if (Interlocked.CompareExchange(ref goingBack, 1, 0) == 1)
      {
        return;
      }
      RunOnGui(async () =>
      {
        var uss = new UserspaceState();
        try
        {
          var ussWrapper = await TheCore.GetUserspaceStateAsync();
          // If fetching the userspace state fails, the main window gets an empty UserspaceState.
          uss = ussWrapper.Proto;
        }
        catch
        {
        }

        var modelInputParams = new MainModelInputParameters()
        {
          CurrentUser = new ZenlavoModel.UserSpecificObjects(App.Current.Global) { UserspaceState = uss },
          FromRegistration = fromVerification
        };
        try
        {
          var themW = new ZenlavoModel.ModelCreator<MainWindow, MainModel>().CreateModelWindow(modelInputParams);
          if (delayWindowLoadMs > 0)
            await Task.Delay(delayWindowLoadMs);
          WindowsSwitcher.Switch(themW);
          // The guard is held for another second after switching, so calls arriving right then
          // return at once; finally clears it even if window creation throws.
          await Task.Delay(1000);
        }
        finally
        {
          Interlocked.Exchange(ref goingBack, 0);
        }
      });
    }

    protected void GoToLoginWindow()
    {
      // Same guard pattern as GoToMainWindow, using goingToLogin.
      if (Interlocked.CompareExchange(ref goingToLogin, 1, 0) == 1)
      {
        // Already switching to login, but not finished yet. (both backgroundjob and a coreevent (with equally important results, or waiting for more relevant info))
        return;
      }

      #region still logged in?

      try
      {
        // The logout request is not awaited; the window switch below is queued without waiting for
        // it.
        TheCore.LogoutAsync(Logout.Types.Mode.NotLoggedout);
      }
      catch
      {
        // this part is more for diagnositc purposes: 
        // in this case if the C-Core won't log out (Logout async)
        // we kno it didnt have any failures until now
      }
      #endregion

      RunOnGui(() =>
      {

        try
        {
          WindowsSwitcher.Switch(new ZenlavoModel.ModelCreator<LoginWindow, LoginModel>().CreateModelWindow(new EmptyModelInputParameters()));
        }
        catch
        {
        }
        // Cleared after the switch on the GUI thread, whether the switch succeeded or not.
        Interlocked.Exchange(ref goingToLogin, 0);
      });
    }

    internal async Task EmptyAllTrashesAsync(ZenlavoModel.UserSpecificObjects currentUser)
    {
      // A second call while a run is active returns when only the confirm dialog is up
      // (showingProgress 0, briefly set and restored). When progress is showing it reopens the
      // stored progress dialog instead.
      if (Interlocked.CompareExchange(ref emptyingTrash, 1, 0) == 1)
      {
        if (Interlocked.CompareExchange(ref showingProgress, 1, 0) == 0)
        {
          Interlocked.Exchange(ref showingProgress, 0);
          return;
        }

        if (tvm != null)
        {
          openEmptyTrashes(tvm);
        }
        return;
      }
      try
      {
        // Only Ready tresors with a non-zero trash size are offered.
        var loadedTresors = currentUser.Tresors.ToList().Where(x => x.Value.State == Garrimex.Asyncapi.Messages.TresorState.Types.State.Ready && x.Value.TrashSize != 0).ToList();
        if (loadedTresors.Count == 0)
        {
          ToastManager.Instance.ShowToastNotification(Resources.EmptyAllTrashes_NothingToDelete, MessageBoxIconTypes.Success);
          return;
        }
        // When every offered tresor is Reader-only, the confirm dialog is still shown but the
        // method returns after it.
        bool onlyReader = loadedTresors.All(x => x.Value.Permission == Garrimex.Asyncapi.Messages.TresorMemberState.Types.Permission.Reader);

        // Tresors with more than one ready member count as synced. For trash sizes 10, 20, 30 with
        // member counts 1, 2, 3: syncTresors 2, notSyncTresors 1, emptySize 60, emptySyncSize 50.
        int syncTresors = loadedTresors.Count(x => x.Value.ReadyMemberCount > 1);
        int notSyncTresors = loadedTresors.Count - syncTresors;
        ulong emptySize = 0;
        ulong emptySyncSize = 0;
        var toDelTresors = new ToEmptyTresorViewModel[loadedTresors.Count];

        int ii = 0;
        foreach (var tresor in loadedTresors)
        {
          emptySize += tresor.Value.TrashSize;
          if (tresor.Value.ReadyMemberCount > 1)
            emptySyncSize += tresor.Value.TrashSize;

          toDelTresors[ii++] = new ToEmptyTresorViewModel(tresor.Key, tresor.Value.Name, tresor.Value.Permission == Garrimex.Asyncapi.Messages.TresorMemberState.Types.Permission.Reader,
            tresor.Value.TrashSize, tresor.Value.ReadyMemberCount > 1);
        }
        var confirmVm = new EmptyTrashesViewModel(EmptyTrashesWindowStates.Confirm,
          syncTresors, notSyncTresors, emptySize, emptySyncSize, toDelTresors, onlyReader);
        if (!(await openEmptyTrashes(confirmVm)).IsTrue() || onlyReader)
        {
          // cancel, back or x :)
          return;
        }

        int donotdeleteTresors = 0;
        int sharedTresors = 0;
        int notSharedTresors = 0;
        int readerTresors = 0;

        // The EmptyTrashes dialog will be closed withn DialogResult.OK when  the  non-cancel, non-back button is pressed. 
        await Task.Delay(300);
        var toDeleteTresors = new List<KeyValuePair<TresorId, TresorState>>();
        // Selected entries count as shared or not shared; unselected non-reader entries count as
        // kept; reader entries are counted whether selected or not.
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
              // A selected id with no matching loaded tresor shows an error toast and ends the
              // run; finally still clears emptyingTrash.
              toDeleteTresors.Add(loadedTresors.First(x => x.Key.Value == tresor.Id.Value));
            }
            catch
            {
              // Should be the very same loadedTresors.
              ToastManager.Instance.ShowToastNotification(Resources.Registration_Failed_UnknownError, MessageBoxIconTypes.Error);
              return;
            }
          }
          else if (!tresor.IsReader)
            donotdeleteTresors++;
          if (tresor.IsReader)
            readerTresors++;
        }
        int removingCount = toDeleteTresors.Count;
        // Stored in the tvm field so a re-entrant call can reopen this progress dialog. It is
        // opened without awaiting, so the loop runs while the dialog is shown.
        tvm = new EmptyTrashesViewModel(EmptyTrashesWindowStates.Progress, removingCount);
        openEmptyTrashes(tvm);
        Interlocked.Exchange(ref showingProgress, 1);

        var errorTresors = new List<FailedTresorViewModel>();
        int delCnt = 1;
        for (int i = 0; i < toDeleteTresors.Count; i++)
        {
          // Checked before each tresor only; an emptying already in progress is finished first.
          if (tvm.IsInterrupted)
          {
            ToastManager.Instance.ShowToastNotification(Resources.Trash_PermanentlyDeleteInterrupted, MessageBoxIconTypes.Success);
            break;
          }
          var tres = toDeleteTresors[i];
          try
          {
            // Each trash emptying is awaited until its transfer group finishes. Both reported
            // errors and CoreExceptions are collected per tresor; other exceptions leave the loop
            // for the outer catch.
            var emptyTrashRes = await TheCore.EmptyTrashAsync(tres.Key);
            var group = emptyTrashRes.Result.GroupIdWrapper;
            var error = await WaitTransferResultSlim(tres.Key, group);
            if (error.IsError())
              errorTresors.Add(new FailedTresorViewModel(tres.Value.Name, error.Code, tres.Value.TrashSize));
          }
          catch (CoreException e)
          {
            errorTresors.Add(new FailedTresorViewModel(tres.Value.Name, e.Error.Code, tres.Value.TrashSize));
          }
          tvm.UpdateProgress(++delCnt, removingCount);
        }

        tvm.CloseIfNeeded();
        tvm = null;

        Interlocked.Exchange(ref showingProgress, 0);
        // need a little delay to finish with popup handling so it could be able to open a new popup.
        await Task.Delay(300);

        // This result is sent to metrics regardless of the result of the next openEmptyTrashes.
        int genericErrorCount = 0;
        if (errorTresors.Count > 0)
        {
          ((App.Current.MainWindow as Windows.WindowHost)).FlashTheWindow();
          // Reader-permission failures get their own dialog first; the remaining errors are shown
          // afterwards in a generic dialog and are the only ones counted in genericErrorCount.
          if (errorTresors.Any(x => x.ErrorCode == ErrorCode.ReaderCannotEmptyTrash))
          {
            var readerErrors = errorTresors.Where(x => x.ErrorCode == ErrorCode.ReaderCannotEmptyTrash).ToArray();
            await openEmptyTrashes(new EmptyTrashesViewModel(EmptyTrashesWindowStates.ReaderError, true, readerErrors));
            await Task.Delay(300);
          }
          var otherErrors = errorTresors.Where(x => x.ErrorCode != ErrorCode.ReaderCannotEmptyTrash).ToArray();
          if (otherErrors.Length > 0)
          {
            genericErrorCount = otherErrors.Length;
            await openEmptyTrashes(new EmptyTrashesViewModel(EmptyTrashesWindowStates.GenericError, false, otherErrors));
          }
        }
        else
          ToastManager.Instance.ShowToastNotification(Resources.EmptyAllTrashes_SuccessToast, MessageBoxIconTypes.Success);
        
        // Reached on both the error and success paths, so every completed run is reported.
        logTrashMetric(toDeleteTresors.Count, genericErrorCount, readerTresors, sharedTresors, notSharedTresors, donotdeleteTresors);
      }
      catch (Exception ex)
      {
        App.Current.Logger.LogError("Oh, failed to empty all trashes. The question is: why?", ex);
      }
      finally
      {
        // Cleared in finally so a later call can start a new run even after an exception.
        Interlocked.Exchange(ref emptyingTrash, 0);
      }

    }

    /// <summary>
    /// Sends the six counters as strings under EmptyAllTrash; any failure is ignored.
    /// </summary>
    private void logTrashMetric(int tresorCount, int errorCount, int readerTresors, int sharedTresors, int notSharedTresors, int donotdeleteTresors)
    {
      try
      {
        var mdic = new Dictionary<string, string>();
        mdic.Add("tresors_count", tresorCount.ToString());
        mdic.Add("tresors_finished_with_error", errorCount.ToString());
        mdic.Add("reader_in_tresors", readerTresors.ToString());
        mdic.Add("shared_tresors", sharedTresors.ToString());
        mdic.Add("not_shared_tresors", notSharedTresors.ToString());
        mdic.Add("tresors_donotdelete", donotdeleteTresors.ToString());
        UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.EmptyAllTrash, mdic, false);
      }
      catch { }
    }

    /// <summary>
    /// Marks the view model opened and hands it the window's Close so it can close the dialog. The
    /// returned task completes with the dialog result.
    /// </summary>
    private Task<ModalDialogResult> openEmptyTrashes(EmptyTrashesViewModel vm)
    {
      vm.SetIsOpened();
      EmptyTrashesWindow etw = new EmptyTrashesWindow() { DataContext = vm, HostWindow = App.Current.ModalHost };
      vm.CloseDialog = etw.Close;
      return App.Current.ModalHost.ShowModalDialogQuestionAsync(etw);
    }

    /// <summary>
    /// Guard flags are 0 or 1 and changed only through Interlocked: one switch to main, one switch
    /// to login, one trash run, and whether its progress dialog is open.
    /// </summary>
    private int goingBack;
    private int goingToLogin;
    private int emptyingTrash;
    private int showingProgress;

    /// <summary>
    /// Progress view model of the current trash run, null when none; a re-entrant
    /// EmptyAllTrashesAsync reads it to reopen the dialog.
    /// </summary>
    private EmptyTrashesViewModel tvm;
    #endregion
  }
}
