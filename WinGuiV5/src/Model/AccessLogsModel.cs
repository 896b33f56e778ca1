/*
 * Shows and exports the access log of one live link. Initialize copies the tresor, link and source
 * from its input parameters and records an "opened" metric. It then builds the view model from the
 * link and the caller's permission in that tresor, and starts loadData without awaiting it.
 * loadData subscribes to the core's access log change event and asks the core to watch the log;
 * each change is applied to the view model on the GUI thread. The export command writes the log to
 * a CSV file the user picks. Dispose stops the watch and detaches the handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using Microsoft.Win32;
using SmartFormat;
using Zenlavo.AsyncCore.ManagedWrapper;
using Garrimex.Asyncapi.Messages;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Model
{
    /// <summary>
    /// Carries the link and its tresor into Initialize; a TresorId of 0, or one not in the current
    /// user's tresors, leaves the viewer permission and an empty tresor name.
    /// </summary>
    class AccessLogsModelInputParameters : CurrentUserInputParameters
    {
        public TresorId TresorId { get; set; }
        public Id LinkId { get; set; }
        public LiveLinkState LinkState { get; set; }
        /// <summary>
        /// Passed unchanged as the "source" field of the opened metric.
        /// </summary>
        public string Source { get; set; }
    }

    class AccessLogsModel : ZenlavoModelBase, ICreatableModel, IDisposable
    {
        private TresorId tresorId;
        private Id linkId;
        private LiveLinkState link;
        private string source;

        public AccessLogsViewModel AccessLogsVM { get; set; }

        public AccessLogsModel()
        {

        }

        /// <summary>
        /// Makes Dispose run its work once; a second call returns at once.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// parameters must be AccessLogsModelInputParameters. The order of steps matters: source is
        /// set before logMetrics reads it, and AccessLogsVM exists before loadData and the change
        /// handler write to it.
        /// </summary>
        public void Initialize(IModelInputParameters parameters)
        {
            var inParams = parameters as AccessLogsModelInputParameters;

            tresorId = inParams.TresorId;
            link = inParams.LinkState;
            linkId = inParams.LinkId;

            var tsstate = link.TrackingState;
            var folderOrTresorName = "";
            // Defaults to viewer, so when the tresor is not found the view model is told the user
            // is a viewer.
            var perm = Garrimex.Asyncapi.Messages.TresorMemberState.Types.Permission.PVIEWER;
            //if access logs for files and folders, please disable share tresor link button in the header!
            if (tresorId.Value != 0 && inParams.CurrentUser.Tresors.ContainsKey(tresorId))
            {
                var tstate = inParams.CurrentUser.Tresors[tresorId];
                perm = tstate.Permission;
                folderOrTresorName = tstate.Name;
            }
            source = inParams.Source;

            logMetrics();

            // Tresor links are named after the tresor and other links after their file; this name
            // feeds both the header and the export file name.
            var linkName =  link.IsTresorLink() ? folderOrTresorName : link.FileName;
            AccessLogsVM = new AccessLogsViewModel(linkName, tsstate, perm == Garrimex.Asyncapi.Messages.TresorMemberState.Types.Permission.PVIEWER, TheCore.UserspaceState.AvailableLiveLinkTrackingState.ToList(), TheCore.UserspaceState.SubscriptionType);

            loadData();


            AccessLogsVM.ExportCommand = new AsyncDelegateCommand(async (arg) =>
            {
                // The suggested file name comes from the header resource filled with the link
                // name.
                string fileName = Smart.Format(Properties.Resources.AccessLogs_Header, linkName);

                var defexten = "csv";

                var logsLoc = new SaveFileDialog()
                {
                    Title = Properties.Resources.AccessLogs_ExportCsvFileChooserHeader,
                    FileName = fileName,
                    DefaultExt = defexten,
                    OverwritePrompt = true,
                    Filter = " csv(*.csv)|*.csv| All files(*.*) | *.* "
                };
                try
                {
                    // If the last used path is null or contains "system32" or "v0.8" in any letter
                    // case, the dialog opens in Downloads; otherwise InitialDirectory is left
                    // unset. Errors here are only logged, so the dialog still opens.
                    var latestLocation = ThirdParty.GetLastPathFromRegistry.GetLastPath("*");
                    if (latestLocation == null || latestLocation.ToLower().Contains("system32") || latestLocation.ToLower().Contains("v0.8"))
                    {
                        logsLoc.InitialDirectory = Utilities.CommonUtils.DownloadsPath;
                    }
                }
                catch (Exception ex)
                {
                    App.Current.Logger.LogError("Failed to get last path!!!!", ex);
                }

                string saveFilePath;
                if (logsLoc.ShowDialog() == true)
                {
                    saveFilePath = logsLoc.FileName;
                    // Forces the .csv ending: "report" and "report." both become "report.csv", and
                    // "report.txt" becomes "report.txt.csv".
                    if (!saveFilePath.EndsWith(".csv"))
                    {
                        saveFilePath += saveFilePath.EndsWith(".") ? "csv" : ".csv";
                    }
                }
                else
                {
                    // Cancelling the dialog ends the command with no toast and no download.
                    return;
                }


                var path = saveFilePath;
                // The "exporting" toast is shown before the download starts; a second toast
                // reports success or failure.
                ToastManager.Instance.ShowToastNotification(Properties.Resources.AccessLogs_Exporting, MessageBoxIconTypes.Success);
                try
                {
                    // The core writes the file at path itself; the model does not read the log
                    // entries here.
                    await TheCore.DownloadLiveLinkAccessLogsAsync(linkId, tresorId, path);

                    ToastManager.Instance.ShowToastNotification(Smart.Format(Properties.Resources.AccessLogs_ExportSuccessful, linkName),
                        MessageBoxIconTypes.Success
                        );

                    // Metric errors are swallowed, so a failed metric never turns a finished
                    // export into the error toast.
                    try
                    {
                        Dictionary<string, string> extra = new Dictionary<string, string>();

                        extra.Add("format", "csv");

                        // A tresor link is checked first, then a directory ("folder"); anything
                        // else is reported as "file".
                        extra.Add("type",
                            link.IsTresorLink() ?
                            "tresor" :
                            link.IsDirectory ?
                            "folder" :
                            "file");

                        UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExportAccessLogs, extra);
                    }
                    catch
                    {
                        //not important!
                    }
                }
                catch (Exception ex)
                {
                    ToastManager.Instance.ShowToastNotification(Properties.Resources.AccessLogs_ExportFailed,
                        MessageBoxIconTypes.Error
                        );

                    App.Current.Logger.LogError("Failed to download access logs.", ex);
                }
            });
        }

        /// <summary>
        /// Records the "opened" metric from the fields set in Initialize; any exception is
        /// swallowed, so opening the view does not depend on it.
        /// </summary>
        private void logMetrics()
        {
            try
            {
                Dictionary<string, string> extra = new Dictionary<string, string>();

                extra.Add("tracking_state",
                    link.TrackingState.ToMetricString());

                extra.Add("is_expired",
                    link.State == LiveLinkState.Types.State.EXPIRED
                        ? "yes"
                        : "no");

                extra.Add("source",
                    source);

                // Whole days since expiry, truncated: a link that expired 3.7 days ago gives "3",
                // and a link whose expiry is still ahead gives "0".
                extra.Add("expired_since",
                    link.ExpirationDate.ToDateTime() > DateTime.Now.ToUniversalTime()
                        ? "0"
                        : ((int)(DateTime.Now.ToUniversalTime() - link.ExpirationDate.ToDateTime()).TotalDays).ToString());

                extra.Add("type",
                    link.IsTresorLink() ?
                    "tresor" :
                    link.IsDirectory ?
                    "folder" :
                    "file");

                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.AccessLogsOpened, extra);
            }
            catch
            {
                //not important!
            }
        }

        /// <summary>
        /// Initialize does not await this task; load errors are reported through the view
        /// model.
        /// </summary>
        private async System.Threading.Tasks.Task loadData()
        {

            // Attached before the watch call so the handler is already in place when the core
            // starts watching; Dispose detaches it.
            TheCore.LiveLinkAccessLogChangeEvent += TheCore_LiveLinkAccessLogChangeEvent;
            try
            {
                await TheCore.WatchLiveLinkAccessLogAsync(this.linkId, this.tresorId);
            }
            catch (Zenlavo.AsyncCore.ManagedWrapper.CoreException ex)
            {
                // FILE_IS_NOT_SHARED is not shown as an error: the view falls back to the link's
                // own open count (zero for folders) and a special message, and any other core
                // error is shown as a load error.
                if (ex.Error.Code == Garrimex.Asyncapi.Messages.Error.Types.ErrorCode.FILE_IS_NOT_SHARED)
                {
                    if (link.IsDirectory)
                    {
                        AccessLogsVM.SuccessfulOpenCount = 0;
                    }
                    else
                    {
                        AccessLogsVM.SuccessfulOpenCount = (int)link.OpenCount;
                    }
                    AccessLogsVM.IsLoading = false;
                    AccessLogsVM.IsLoadError = false;
                    AccessLogsVM.HasSpecialMessage = true;

                    // Pads the list to three placeholder rows; with an empty list this adds rows
                    // 0, 1 and 2.
                    int i = 0;
                    while (AccessLogsVM.AccessLogs.Count < 3)
                    {
                        AccessLogsVM.AccessLogs.Add(generateEmpty(i));
                        i++;
                    }

                    return;
                }
                AccessLogsVM.IsLoading = false;
                AccessLogsVM.IsLoadError = true;

                App.Current.Logger.LogError("Failed to get access logs!", ex);
            }
            catch (Exception ex)
            {
                AccessLogsVM.IsLoading = false;
                AccessLogsVM.IsLoadError = true;

                App.Current.Logger.LogError("Failed to get access logs!", ex);
            }
        }

        /// <summary>
        /// Runs on the GUI dispatcher at ApplicationIdle priority, because the view model's
        /// collection is changed here.
        /// </summary>
        private void TheCore_LiveLinkAccessLogChangeEvent(Zenlavo.AsyncCore.ManagedWrapper.CoreBase core, ProtoWrapper<LiveLinkAccessLogChange> arg)
        {
            RunOnGui(() =>
            {
                AccessLogsVM.AddOrUpdateLiveLink(arg);

                // Padding happens only once the core reports the log as loaded and the list holds
                // one or two rows; an empty list is not padded here. With one row, the added
                // placeholders get indices 0 and 1.
                if ((arg.Proto.IsLoaded && AccessLogsVM.AccessLogs.Count > 0 && AccessLogsVM.AccessLogs.Count < 3))
                {
                    // Only disabled or unsubscribed tracking gets the placeholder rows.
                    if (AccessLogsVM.State == LiveLinkState.Types.TrackingState.DISABLED || AccessLogsVM.State == LiveLinkState.Types.TrackingState.NO_SUBSCRIPTION)
                    {
                        int i = 0;
                        while (AccessLogsVM.AccessLogs.Count < 3)
                        {
                            AccessLogsVM.AccessLogs.Add(generateEmpty(i));
                            i++;
                        }
                    }
                }
            }, DispatcherPriority.ApplicationIdle);
        }
        /// <summary>
        /// Builds a placeholder row with empty texts, the minimum date, an opened event and the
        /// no-subscription state; i keeps the first argument different between placeholders.
        /// </summary>
        private AccessLogItemViewModel generateEmpty(int i)
        {
            return new AccessLogItemViewModel("kamu" + i, String.Empty, String.Empty,
                    String.Empty, LiveLinkAccessLogItem.Types.Event.EVENT_OPENED, DateTime.MinValue, String.Empty,
                    LiveLinkState.Types.TrackingState.NO_SUBSCRIPTION);
        }
        
        public object GetViewModel()
        {
            return AccessLogsVM;
        }

        /// <summary>
        /// Stops the core watch for this link and detaches the handler, so later changes no longer
        /// reach this view model.
        /// </summary>
        public void Dispose()
        {
            if (disposed)
                return;

            disposed = true;

            TheCore.UnwatchLiveLinkAccessLogAsync(this.linkId, this.tresorId);
            TheCore.LiveLinkAccessLogChangeEvent -= TheCore_LiveLinkAccessLogChangeEvent;
        }
    }


}
