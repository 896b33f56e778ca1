/*
 * Wraps one file request link in a bindable view model that turns the link's state into display
 * text and runs its commands through the file request, cloud browser and core services. The
 * constructor takes the link and tresor ids and the first state, and later updates come through
 * UpdateState and UpdateDateTime, which refresh the derived properties. The accept, download and
 * discard methods run core calls on a worker thread and wait for the transfer group through
 * TransferHandlerService. They report failures as Error values rather than exceptions. Equality
 * and hashing depend only on LinkId, so a view model keeps its identity across state updates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight.Ioc;
using SmartFormat;
using Zenlavo.AsyncApi.Messages;
using static Zenlavo.AsyncApi.Messages.DownloadFileRequestLinkFiles.Types;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Converters;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using Log = Zenlavo.AsyncApi.Messages.Log;

namespace WinGuiV5.ViewModel.FileRequestLink
{
    /// <summary>
    /// Exposes one link to the views; every command and core call is keyed by LinkId and TresorId,
    /// which are fixed at construction.
    /// </summary>
    public sealed class FileRequestLinkViewModel : ViewModelBase, ISelectedContentOperator, IEquatable<FileRequestLinkViewModel>
    {
        /// <summary>
        /// Provides the core API and the tresor cache that TresorName reads from.
        /// </summary>
        private readonly ICoreService coreService;
        private readonly IFileRequestService _fileRequestService;
        private readonly ICloudBrowserService _cloudBrowserService;

        /// <summary>
        /// Holds the latest link state; almost every display property reads from it, so it should
        /// only be replaced through the InnerItem setter.
        /// </summary>
        private FileRequestLinkState innerItem;
        public TresorId TresorId { get; }
        public Id LinkId { get; }

        private FileRequestLinkState InnerItem
        {
            get => innerItem;
            set
            {
                // An equal state raises no notifications, so repeated updates with the same data
                // do not refresh the bindings.
                if (Equals(innerItem, value))
                {
                    return;
                }
                // Raises change events for every property derived from the state. The last-upload
                // text is not among them; only UpdateDateTime recomputes it, and
                // IsDestinationBroken is refreshed separately by UpdateState.
                innerItem = value;
                NotifyPropertyChanged(nameof(Title));
                NotifyPropertyChanged(nameof(IsExpired));
                NotifyPropertyChanged(nameof(Expiration));
                NotifyPropertyChanged(nameof(CreationDate));
                NotifyPropertyChanged(nameof(GroupType));
                NotifyPropertyChanged(nameof(ExpirationLongDate));
                NotifyPropertyChanged(nameof(IsLinkTimeExpired));
                NotifyPropertyChanged(nameof(PendingFilesCount));
                NotifyPropertyChanged(nameof(HasPendingFiles));
                NotifyPropertyChanged(nameof(Creator));
                NotifyPropertyChanged(nameof(CreatorAndEmail));
                NotifyPropertyChanged(nameof(IsCreatedByMe));
                NotifyPropertyChanged(nameof(CreationDateTime));
                NotifyPropertyChanged(nameof(CreationLongDate));
                NotifyPropertyChanged(nameof(Url));
                NotifyPropertyChanged(nameof(RelPath));
                NotifyPropertyChanged(nameof(DestinationName));
                NotifyPropertyChanged(nameof(Destination));
                NotifyPropertyChanged(nameof(InnerItem));
            }
        }

        public string Title => InnerItem.Title;

        /// <summary>
        /// Follows the server-side link state, not the clock: any state other than Active counts as
        /// expired, even if the expiration date is still ahead.
        /// </summary>
        public bool IsExpired => InnerItem.State != FileRequestLinkState.Types.State.Active;

        /// <summary>
        /// Returns the unlimited text when no expiration is set. Otherwise the converter formats
        /// the date as past for an expired link and as relative for an active one.
        /// </summary>
        public string Expiration
        {
            get
            {
                if (!InnerItem.IsExpirationDateSet)
                {
                    return Resources.LinkViewModel_ExpirationDateText_Unlimited;
                }

                var converter = new IntelligentDateTimeToStringConverter
                {
                    Target = (IsExpired) ? DateTimeTarget.Past : DateTimeTarget.Relative
                };
                return (string)converter.Convert(InnerItem.ExpirationDate, null, null, System.Globalization.CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// Gives the full numeric date and time for tooltips, with the same unlimited fallback as
        /// Expiration.
        /// </summary>
        public string ExpirationLongDate
        {
            get
            {
                return InnerItem.IsExpirationDateSet ? DateTimeFormatter.ToYearMonthDayHourMinuteWithNumbers(InnerItem.ExpirationDate.ToDateTime()) : Resources.LinkViewModel_ExpirationDateText_Unlimited;
            }
        }

        /// <summary>
        /// Compares the expiration with CurrentDateTime rather than with the live clock, so the
        /// result only changes when UpdateDateTime or the CurrentDateTime setter moves that value.
        /// Both sides are converted to UTC before comparing.
        /// </summary>
        public bool IsLinkTimeExpired => InnerItem.IsExpirationDateSet && InnerItem.ExpirationDate.ToDateTime().ToUniversalTime() < CurrentDateTime.ToUniversalTime();

        public bool HasPendingFiles => PendingFilesCount != 0;
        /// <summary>
        /// Converts the proto count to uint; HasPendingFiles and the ViewFilesCommand guard both
        /// treat zero as nothing pending.
        /// </summary>
        public uint PendingFilesCount => (uint)InnerItem.PendingFileCount;

        private DateTime lastUploadDateTime;
        /// <summary>
        /// Filled only by UpdateLastUploadDateTime; DateTime.MinValue there means nothing has been
        /// uploaded yet.
        /// </summary>
        public DateTime LastUploadDateTime
        {
            get => lastUploadDateTime;
            private set
            {
                if (DateTime.Equals(lastUploadDateTime, value))
                {
                    return;
                }
                lastUploadDateTime = value;
                NotifyPropertyChanged(nameof(LastUploadDateTime));
            }
        }


        private string lastUploadDate;
        public string LastUploadDate
        {
            get => lastUploadDate;
            private set
            {
                if (string.Equals(lastUploadDate, value, StringComparison.Ordinal))
                {
                    return;
                }
                lastUploadDate = value;
                NotifyPropertyChanged(nameof(LastUploadDate));
            }
        }


        private string lastUploadDateToolTip;
        public string LastUploadDateToolTip
        {
            get => lastUploadDateToolTip;
            private set
            {
                if (string.Equals(lastUploadDateToolTip, value, StringComparison.Ordinal))
                {
                    return;
                }
                lastUploadDateToolTip = value;
                NotifyPropertyChanged(nameof(LastUploadDateToolTip));
            }
        }

        public string Creator => InnerItem.Creator.GetDisplayName();
        public bool IsCreatedByMe => InnerItem.Creator.IsMe;
        public string CreatorAndEmail => Creator + " (" + InnerItem.Creator.Email + ")";
        public DateTime CreationDateTime => InnerItem.CreationDate.ToDateTime();

        /// <summary>
        /// Uses the same past-or-relative choice as Expiration, so the creation date of a closed
        /// link is shown as a past date.
        /// </summary>
        public string CreationDate
        {
            get
            {
                var converter = new IntelligentDateTimeToStringConverter
                {
                    Target = (IsExpired) ? DateTimeTarget.Past : DateTimeTarget.Relative
                };

                return (string)converter.Convert(InnerItem.CreationDate, null, null, System.Globalization.CultureInfo.CurrentCulture);
            }
        }

        public string CreationLongDate => DateTimeFormatter.ToYearMonthDayHourMinuteWithNumbers(InnerItem.CreationDate.ToDateTime());
        public string Url => InnerItem.Url;
        /// <summary>
        /// Looks up the tresor's name in the core cache on every read; the value is not stored and
        /// raises no change events.
        /// </summary>
        public string TresorName => coreService.Cache.Tresors[TresorId].Proto.Name;
        public string RelPath => InnerItem.Path;
        /// <summary>
        /// Shows the last segment of the target path, or the tresor name when the path is empty.
        /// With path "Projects/Inbox" the result is "Inbox"; with "" it is the tresor name.
        /// </summary>
        public string DestinationName => !string.IsNullOrEmpty(InnerItem.Path) ? MyPath.GetFileName(InnerItem.Path) : TresorName;
        /// <summary>
        /// Joins the tresor name and the link path into one display path, for example "Team" plus
        /// "Projects/Inbox".
        /// </summary>
        public string Destination => MyPath.Combine(false, TresorName, InnerItem.Path);

        private bool isDestinationBroken = false;
        /// <summary>
        /// Set in the background by UpdateState from a cache-only path lookup; true means the
        /// lookup threw an exception.
        /// </summary>
        public bool IsDestinationBroken
        {
            get => isDestinationBroken;
            private set
            {
                if (isDestinationBroken == value)
                {
                    return;
                }
                isDestinationBroken = value;
                NotifyPropertyChanged(nameof(IsDestinationBroken));
            }
        }

        #region ISelectedContentOperator implementation
        public SelectedContentType GetContentType()
        {
            return SelectedContentType.FileRequestLink;
        }
        #endregion

        /// <summary>
        /// Picks the list group for the link, based on IsExpired.
        /// </summary>
        public FileRequestGroupTypes GroupType => IsExpired ? FileRequestGroupTypes.ClosedLink : FileRequestGroupTypes.OpenLink;

        /// <summary>
        /// Starts at construction time; UpdateDateTime replaces it, so time-based properties go
        /// stale if nothing calls it.
        /// </summary>
        private DateTime currentDateTime = DateTime.Now;

        public DateTime CurrentDateTime
        {
            get => currentDateTime;
            set
            {
                if (DateTime.Equals(currentDateTime, value))
                {
                    return;
                }
                currentDateTime = value;
                // IsLinkTimeExpired depends on this value, so it is notified together with it.
                NotifyPropertyChanged(nameof(IsLinkTimeExpired));
                NotifyPropertyChanged(nameof(CurrentDateTime));
            }
        }

        #region Commands
        public ICommand AcceptAllCommand { get; }
        public ICommand ViewFilesCommand { get; }
        public ICommand DownloadAllCommand { get; }
        public ICommand OpenInCloudBrowserCommand { get; }

        public ICommand ModifyCommand { get; }
        public ICommand CopyLinkCommand { get; }
        public ICommand EmailLinkCommand { get; }

        public ICommand ViewAccessLogsCommand { get; }
        public ICommand CloseCommand { get; }
        public ICommand DeleteCommand { get; }
        #endregion Commands

        /// <summary>
        /// Marking it obsolete with error set to true stops code from calling it. No services are
        /// resolved here, so only the designer can use this instance.
        /// </summary>
        [Obsolete("Only for the designer!", true)]
        public FileRequestLinkViewModel()
        {
            InnerItem = new FileRequestLinkState { Title = "Test" };
        }
        /// <summary>
        /// Resolves the services from the SimpleIoc container; these instances must be registered
        /// before any link view model is created.
        /// </summary>
        public FileRequestLinkViewModel(ProtoWrapper<FileRequestLinkState> fileRequestLinkState)
        {
            this.coreService = SimpleIoc.Default.GetInstance<ICoreService>();
            this._fileRequestService = SimpleIoc.Default.GetInstance<IFileRequestService>();
            this._cloudBrowserService = SimpleIoc.Default.GetInstance<ICloudBrowserService>();

            // The ids must be set before UpdateState runs, because its background destination
            // check reads TresorId.
            LinkId = fileRequestLinkState.Id;
            TresorId = fileRequestLinkState.TresorId;

            UpdateState(fileRequestLinkState.Proto);
            // Seeds CurrentDateTime and fills the last-upload fields, which UpdateState alone does
            // not set.
            UpdateDateTime(DateTime.Now);

            AcceptAllCommand = new AsyncDelegateCommand(async (arg) =>
            {
                // Callers may pass a MetricsSource as the command parameter. Any other parameter,
                // including null, is recorded as ContextMenuFileRequest.
                var source = arg is MetricsSource ? (MetricsSource)arg : MetricsSource.ContextMenuFileRequest;
                await _fileRequestService.AcceptAllPendingFiles(source, LinkId);
            });
            // Every command below reads its metrics source from the parameter in the same way as
            // AcceptAllCommand and passes LinkId to the matching service call.
            ViewFilesCommand = new AsyncDelegateCommand(async (arg) =>
                {
                    if (PendingFilesCount == 0)
                    {
                        // view entries button shouldn't be enabled in that case anyway
                        return;
                    }
                    var source = arg is MetricsSource ? (MetricsSource)arg : MetricsSource.ContextMenuFileRequest;
                    await _fileRequestService.ViewPendingFiles(source, LinkId);
                }
            );
            DownloadAllCommand = new AsyncDelegateCommand(async (arg) =>
                {
                    var source = arg is MetricsSource ? (MetricsSource)arg : MetricsSource.ContextMenuFileRequest;
                    await _fileRequestService.DownloadAllPendingFiles(source, LinkId);
                }
            );
            OpenInCloudBrowserCommand = new AsyncDelegateCommand(async (arg) =>
                {
                    var source = arg is MetricsSource ? (MetricsSource)arg : MetricsSource.ContextMenuFileRequest;
                    await OpenInCloudBrowserAsync(source);
                }
            );
            ModifyCommand = new AsyncDelegateCommand(async (arg) =>
                {
                    var source = arg is MetricsSource ? (MetricsSource)arg : MetricsSource.ContextMenuFileRequest;
                    await _fileRequestService.ModifyFileRequestAsync(source, LinkId);
                }
            );
            CopyLinkCommand = new AsyncDelegateCommand(async (arg) =>
                {
                    var source = arg is MetricsSource ? (MetricsSource)arg : MetricsSource.ContextMenuFileRequest;
                    await _fileRequestService.CopyLinkAsync(source, LinkId);
                }
            );
            EmailLinkCommand = new AsyncDelegateCommand(async (arg) =>
                {
                    var source = arg is MetricsSource ? (MetricsSource)arg : MetricsSource.ContextMenuFileRequest;
                    await _fileRequestService.EmailLinkAsync(source, LinkId);
                }
            );
            ViewAccessLogsCommand = new AsyncDelegateCommand(async (arg) =>
                {
                    var source = arg is MetricsSource ? (MetricsSource)arg : MetricsSource.ContextMenuFileRequest;
                    await ViewAccessLogsAsync(source);
                }
            );
            CloseCommand = new AsyncDelegateCommand(async (arg) =>
                {
                    var source = arg is MetricsSource ? (MetricsSource)arg : MetricsSource.ContextMenuFileRequest;
                    await _fileRequestService.CloseAsync(source, LinkId);
                }
            );
            DeleteCommand = new AsyncDelegateCommand(async (arg) =>
                {
                    var source = arg is MetricsSource ? (MetricsSource)arg : MetricsSource.ContextMenuFileRequest;
                    await _fileRequestService.DeleteAsync(source, LinkId);
                }
            );
        }

        /// <summary>
        /// Carries the result of AcceptPendingFilesAsync. When Error is set, TargetRelPath stays
        /// null and FileNames stays empty.
        /// </summary>
        public sealed class AcceptPendingFilesResult
        {
            public Error Error { get; set; }
            public string TargetRelPath { get; set; }
            public List<string> FileNames { get; set; } = new List<string>();
        }

        /// <summary>
        /// Moves the chosen pending files into the tresor and waits until the transfer finishes. A
        /// non-null modifiedTargetRelPath sends them to that existing folder instead of the link's
        /// destination. Name collisions get a suffix.
        /// </summary>
        public async Task<AcceptPendingFilesResult> AcceptPendingFilesAsync(List<Item> items, string modifiedTargetRelPath = null)
        {
            var ret = new AcceptPendingFilesResult();
            // The core call and the wait run on a worker thread. All exceptions are caught inside,
            // so the method reports failure only through ret.Error.
            await Task.Run(async () =>
            {
                try
                {
                    AcceptFileRequestLinkFilesResult resultRef;
                    // An alternative target needs the DifferentPathExistingDir mode plus the path;
                    // without it the core uses the link's own destination.
                    if (modifiedTargetRelPath != null)
                    {
                        resultRef = await coreService.Core.AcceptFileRequestLinkFilesAsync(
                            LinkId,
                            TresorId,
                            items,
                            Zenlavo.AsyncApi.Messages.Move.Types.FileCollisionHandling.AddSuffix,
                            Zenlavo.AsyncApi.Messages.AcceptFileRequestLinkFiles.Types.TargetDirPathChangeMode.DifferentPathExistingDir,
                            modifiedTargetRelPath);
                    }
                    else
                    {
                        resultRef = await coreService.Core.AcceptFileRequestLinkFilesAsync(
                            LinkId,
                            TresorId,
                            items,
                            Zenlavo.AsyncApi.Messages.Move.Types.FileCollisionHandling.AddSuffix);
                    }

                    // The accept result holds the transfer group id as text. If it is not numeric,
                    // ulong.Parse throws, and the general catch turns that into a GuiError.
                    using (var transferHandler = new TransferHandlerService(coreService.Core, TresorId, ulong.Parse(resultRef.Result)))
                    {
                        ret.Error = await transferHandler.WaitTransferResultLightAsync();
                        if (ret.Error.IsError())
                        {
                            await App.Current.Logger.LogErrorAsync("Failed to accept file request link files", ret.Error);
                            return;
                        }
                        else
                        {
                            // Mirrors the target the core was given: the override path when there
                            // is one, otherwise the link path.
                            ret.TargetRelPath = modifiedTargetRelPath ?? InnerItem.Path;
                            foreach (var state in transferHandler.TransferStates)
                            {
                                // Uses FinalRelPath, so a renamed copy such as "report (1).pdf" is
                                // reported by its final name, which callers can highlight.
                                ret.FileNames.Add(MyPath.GetFileName(state.Value.FinalRelPath));
                            }
                        }
                    }
                }
                catch (CoreException e)
                {
                    // Keeps the core's own error code so callers can tell core failures apart from
                    // GUI failures.
                    await App.Current.Logger.LogErrorAsync("Core error: Failed to accept file request link files", e);
                    ret.Error = e.Error;
                }
                catch (Exception e)
                {
                    await App.Current.Logger.LogErrorAsync("Gui error: Failed to accept file request link files", e);
                    ret.Error = new Error { Code = Error.Types.ErrorCode.GuiError };
                }
            });

            return ret;
        }

        /// <summary>
        /// Logs the metric first. Then, if the target folder cannot be resolved, it asks the
        /// service to fix the link's destination and reloads the state before showing anything.
        /// </summary>
        public async Task OpenInCloudBrowserAsync(MetricsSource source,
            string temporaryTargetRelPath = null,
            List<string> fileNamesToHighlight = null)
        {
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.FileRequestShowDestination,
                new Dictionary<string, string>
                {
                    ["source"] = MetricsHelper.SourceToString(source)
                });

            // The first check uses the temporary path when one is given, so an override that
            // cannot be resolved also starts the repair.
            if (await IsDestinationBrokenAsync(temporaryTargetRelPath))
            {
                await _fileRequestService.FixBrokenDestinationAsync(MetricsSource.ShowDestination, this.LinkId);

                // Reloads the link state, because the repair may change InnerItem.Path, and the
                // next check and the browser both read it.
                await UpdateInnerStateAsync();
                // The second check passes null, so it tests the link's own, possibly repaired,
                // path. If that still fails, the method returns and no browser opens.
                if (await IsDestinationBrokenAsync(null))
                {
                    return;
                }
            }

            // Opens the browser on the GUI thread at ApplicationIdle priority. A temporary path
            // still takes precedence over the link path, and the named files are highlighted.
            await DispatcherExtensions.RunOnGuiAsync(
                async () =>
                {
                    await _cloudBrowserService.ShowCloudBrowserAsync(
                    TresorId,
                    temporaryTargetRelPath ?? InnerItem.Path,
                    fileNamesToHighlight);
                }, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// Treats any exception from the refreshed path lookup as a broken destination. The lookup
        /// result itself is ignored, and only the exception matters.
        /// </summary>
        public async Task<bool> IsDestinationBrokenAsync(string temporaryTargetRelPath = null)
        {
            try
            {
                await this.coreService.Core.GetRelPathInfoWithRefreshAsync(
                    TresorId,
                    temporaryTargetRelPath ?? InnerItem.Path);
            }
            catch(Exception e)
            {
                await App.Current.Logger.LogAsync("Destination is broken", e);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same test as IsDestinationBrokenAsync, but against cached path info and for any tresor
        /// and path. UpdateState uses it for the background IsDestinationBroken flag.
        /// </summary>
        public async Task<bool> IsDestinationBrokenFromCacheAsync(TresorId tresorId, string path)
        {
            try
            {
                await this.coreService.Core.GetRelPathInfoFromCacheAsync(
                    tresorId,
                    path);
            }
            catch (Exception e)
            {
                await App.Current.Logger.LogAsync("Destination is broken", e);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Only records a usage metric with the given source.
        /// </summary>
        private async Task ViewAccessLogsAsync(MetricsSource source)
        {
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.FileRequestAccessLogs,
                new Dictionary<string, string>
                {
                    ["source"] = MetricsHelper.SourceToString(source),
                    ["result"] = "notyetimplemented"
                });
        }

        /// <summary>
        /// Downloads the chosen pending files to the local Downloads folder, shows a toast with the
        /// outcome and opens Explorer on the result. Returns the transfer error, or null if none
        /// was produced.
        /// </summary>
        public async Task<Error> DownloadPendingFilesAsync(List<Item> items)
        {
            string downloadDir;
            try
            {
                // A single file goes straight into Downloads. Several files get a new subfolder
                // named after the title, which exists on disk before the transfer starts.
                downloadDir = GetDownloadTargetDirectory(items.Count == 1);
            }
            catch (Exception e)
            {
                await App.Current.Logger.LogErrorAsync("FRL: Failed to get download target dir", e);
                return new Error { Code = Error.Types.ErrorCode.GuiError };
            }

            Error error = null;
            string nameOfOnlyFile = null;

            // Any failure to start the download is logged and turned into a GuiError. The early
            // return then skips the transfer wait.
            await Task.Run(async () =>
            {
                Id transferGroupId;
                try
                {
                    var resultRef = await coreService.Core.DownloadFileRequestLinkFilesAsync(LinkId, TresorId, downloadDir, items, Zenlavo.AsyncApi.Messages.Move.Types.FileCollisionHandling.AddSuffix);
                    transferGroupId = resultRef.Result;
                }
                catch (Exception e)
                {
                    await App.Current.Logger.LogErrorAsync("Failed to download file request link files", e);
                    error = new Error { Code = Error.Types.ErrorCode.GuiError };
                    return;
                }

                using (var transferHandler = new TransferHandlerService(coreService.Core, TresorId, transferGroupId))
                {
                    error = await transferHandler.WaitTransferResultLightAsync();

                    // The file name is kept only when exactly one file was requested and one
                    // transfer came back. It drives both the single-file error text and the
                    // Explorer selection.
                    if (items.Count == 1 && transferHandler.TransferStates.Count == 1)
                    {
                        var relpath = transferHandler.TransferStates.First().Value?.RelPath;
                        // Prefers FinalRelPath, which carries any collision suffix, and otherwise
                        // falls back to the requested RelPath.
                        if (!string.IsNullOrEmpty(transferHandler.TransferStates.First().Value?.FinalRelPath))
                        {
                            relpath = transferHandler.TransferStates.First().Value?.FinalRelPath;
                        }
                        nameOfOnlyFile = MyPath.GetFileName(relpath);
                    }
                }
            });

            // A null error counts as success, so the success toast and Explorer also run when the
            // wait produced no error object.
            if (error != null && error.IsError())
            {
                // Without a single file name, a generic error toast is shown; otherwise the
                // message names the file through SmartFormat's fileName placeholder.
                if (string.IsNullOrEmpty(nameOfOnlyFile))
                {
                    ToastManager.Instance.ShowToastNotification(
                        Resources.FRL_Toast_DownloadPendingFilesError,
                        MessageBoxIconTypes.Error);
                }
                else
                {
                    ToastManager.Instance.ShowToastNotification(
                        Resources.FRL_ErrorToast_DownloadSingleFile.FormatSmart(new { fileName = nameOfOnlyFile }),
                        MessageBoxIconTypes.Error);
                }
            }
            else
            {
                // On success, Explorer opens on the new folder when several files were downloaded,
                // and selects the file inside Downloads when there was one.
                ToastManager.Instance.ShowToastNotification(
                    Resources.FRL_Toast_DownloadPendingFilesSuccess,
                    MessageBoxIconTypes.Success);

                if (string.IsNullOrEmpty(nameOfOnlyFile))
                {
                    // show directory
                    CommonUtils.OpenExplorerInDir(downloadDir);
                }
                else
                {
                    // highlight file
                    CommonUtils.OpenExplorerAndSelectFile(MyPath.Combine(true, downloadDir, nameOfOnlyFile), true);
                }
            }

            return error;
        }
        /// <summary>
        /// Rejects the chosen pending files by FileId. Returns null when the core call succeeds,
        /// the core's error on CoreException, and a GuiError for any other exception.
        /// </summary>
        public async Task<Error> DiscardPendingFilesAsync(List<Item> items)
        {
            Error error = null;

            await Task.Run(async () =>
            {
                try
                {
                    await coreService.Core.DiscardFileRequestLinkFilesAsync(
                        LinkId,
                        TresorId,
                        items.Select(x => x.FileId));
                }
                catch (CoreException e)
                {
                    await App.Current.Logger.LogErrorAsync("Core error: Failed to discard file request link files", e);
                    error = e.Error;
                }
                catch (Exception)
                {
                    await App.Current.Logger.LogErrorAsync("Gui error: Failed to discard file request link files");
                    error = new Error { Code = Error.Types.ErrorCode.GuiError };
                }
            });

            return error;
        }

        /// <summary>
        /// Fetches the current link state from the core and applies it through UpdateState.
        /// Failures are swallowed and the previous state is kept.
        /// </summary>
        private async Task UpdateInnerStateAsync()
        {
            try
            {
                var stateRef = await coreService.Core.GetFileRequestLinkStateAsync(this.LinkId, this.TresorId);
                UpdateState(stateRef.Proto);
            }
            catch { }
        }

        /// <summary>
        /// Replaces the state, which raises the dependent notifications, and then starts a
        /// background cache check of the new path. The check does not block the caller, and it also
        /// swallows any failure.
        /// </summary>
        public void UpdateState(FileRequestLinkState changedState)
        {
            InnerItem = changedState;

            Task.Run(async () =>
            {
                IsDestinationBroken = await IsDestinationBrokenFromCacheAsync(TresorId, InnerItem.Path);
            }).FireAndForgetQuietAsync();
        }

        /// <summary>
        /// Both steps belong together: CurrentDateTime drives IsLinkTimeExpired, and the
        /// last-upload text is only refreshed here.
        /// </summary>
        public void UpdateDateTime(DateTime currentDateTime)
        {
            CurrentDateTime = currentDateTime;
            UpdateLastUploadDateTime();
        }

        /// <summary>
        /// Returns Downloads for a single file. For several files it creates and returns a new, not
        /// yet existing folder named after the title with characters not allowed in file names
        /// removed, or "File request" if nothing is left.
        /// </summary>
        private string GetDownloadTargetDirectory(bool isSingleFile)
        {
            var downloads = CommonUtils.DownloadsPath;
            if (isSingleFile)
            {
                return downloads;
            }
            else
            {
                var filename = CommonUtils.RemoveIllegalCharsFromFilename(Title);
                if (filename.IsNullOrEmpty())
                {
                    filename = "File request";
                }
                var path = MyPath.Combine(true, downloads, filename);

                // Tries the base name first, then "name (2)", "name (3)" and so on. With this
                // limit the last candidate checked is "name (1998)"; if all of them exist, the
                // loop ends and the method throws.
                const int limit = 2000;
                int i = 2;
                while (i < limit)
                {
                    if (!System.IO.Directory.Exists(path))
                    {
                        System.IO.Directory.CreateDirectory(path);
                        return path;
                    }

                    path = MyPath.Combine(true, downloads, filename + $" ({i})");
                    ++i;
                }
            }
            // Reached only when every candidate folder already exists; the caller turns the
            // exception into a GuiError.
            throw new Exception("Exceeded frl download limit.");
        }

        /// <summary>
        /// Builds the last-upload date, tooltip and relative text from InnerItem.
        /// </summary>
        private void UpdateLastUploadDateTime()
        {
            this.LastUploadDateTime = InnerItem.LastUploadedDate.ToDateTime(true);

            // MinValue marks a link with no uploads. The text then falls back to the same resource
            // string used for an unset expiration, and no tooltip is shown.
            if (this.LastUploadDateTime == DateTime.MinValue)
            {
                this.LastUploadDateToolTip = null;
                this.LastUploadDate = Resources.LinkViewModel_ExpirationDateText_Unlimited;
                return;
            }
            // The tooltip gets the full numeric date and time, and the visible text shows how long
            // ago the upload was, through the PastInterval target.
            this.LastUploadDateToolTip = DateTimeFormatter.ToYearMonthDayHourMinuteWithNumbers(this.LastUploadDateTime);

            var converter = new IntelligentDateTimeToStringConverter
            {
                Target = DateTimeTarget.PastInterval
            };
            this.LastUploadDate = (string)converter.Convert(this.LastUploadDateTime, null, null, System.Globalization.CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Two view models are equal when they share a LinkId, so an instance holding newer state
        /// still matches an older one in collections.
        /// </summary>
        public bool Equals(FileRequestLinkViewModel other)
        {
            if (other == null)
            {
                return false;
            }

            // The class does not overload ==, so this is a reference check that skips the id
            // comparison for the same instance.
            if (this == other)
            {
                return true;
            }

            return LinkId.Equals(other.LinkId);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (this == obj)
            {
                return true;
            }

            // Requires the exact runtime type before delegating to the typed Equals.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((FileRequestLinkViewModel)obj);
        }

        /// <summary>
        /// Hashes only LinkId, in line with Equals, so the hash stays stable when the state
        /// changes.
        /// </summary>
        public override int GetHashCode()
        {
            return LinkId.GetHashCode();
        }
    }
}
