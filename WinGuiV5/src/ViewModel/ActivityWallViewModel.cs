/*
 * Shows and filters the activity history of one tresor. Navigation reads the tresor, its members
 * and the user from the core cache, subscribes to core activity and tresor-state events, and
 * starts watching the tresor's activity. Added and changed groups pass one by one through a shared
 * AsyncQueue, then move to the GUI thread, where each new group id is recorded and the group
 * becomes a view model of a kind chosen by its action. The default view over ActivityGroups
 * filters by the selected activity and user, groups by time frame and puts the newest first.
 * Dispose detaches the handlers, disposes the queue and stops watching in the background.
 */
using GalaSoft.MvvmLight.Ioc;
using Zenlavo.AsyncApi;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using WinGuiV5.Converters;
using WinGuiV5.Enums;
using WinGuiV5.Model;
using WinGuiV5.Model.Commands;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel.ActivityViewModels;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// The view model of the Activity wall.
    /// </summary>
    internal class ActivityWallViewModel : ActivityWallBaseViewModel, IActivityWallViewModel, IDisposable
    {
        #region private fields

        /// <summary>
        /// Injected services. The core service supplies the cache read during navigation and the
        /// events that OnNavigatedToAsync subscribes to and Dispose unsubscribes from.
        /// </summary>
        private readonly IDialogService _dialogService;
        private readonly ICoreService _coreService;
        private readonly IFileOpenerService _fileOpenerService;
        private readonly ICloudBrowserService _cloudBrowserService;
        /// <summary>
        /// Built in InitializeActivityWall to reopen this tresor's activity wall. It stays null
        /// until then, which is why ShowPremiumFeatureDialogAsync calls it with a null-conditional.
        /// </summary>
        private ICommand _backCommand;
        /// <summary>
        /// Set in OnNavigatedToAsync. The tresor-state handler uses it to drop events for other
        /// tresors, the commands and export use it, and Dispose uses it to stop watching.
        /// </summary>
        private TresorId tresorId;
        /// <summary>
        /// Set by InitializeActivityWall. It names the export file and serves as the fallback
        /// subject path for live-link items with no object path.
        /// </summary>
        public string TresorName;
        /// <summary>
        /// The tresor's sync path when sync is on, otherwise null. It is passed on as
        /// TresorFullPath, which file items use to build local paths for Explorer.
        /// </summary>
        private string mountPathOrNull;
        private string currentUserEmail;
        /// <summary>
        /// Members taken from the cache, or an empty list when the cache has no entry for this
        /// tresor.
        /// </summary>
        private List<ProtoWrapper<TresorMemberState>> fullUserList;
        /// <summary>
        /// Group-state handling and the history-limit premium check are both queued here with
        /// QueuePolicy.Wait, so they go through this one queue rather than running freely.
        /// </summary>
        private readonly AsyncQueue messageQueue = new AsyncQueue(1, 1);
        /// <summary>
        /// Ids of the groups already added to ActivityGroups. ExtendActivityListWithMoreHistory
        /// uses it to drop repeated events, and DeleteOneItem removes ids from it.
        /// </summary>
        private readonly HashSet<Id> indices = new HashSet<Id>();

        #endregion private fields

        #region public properties

        private string _tresorFullPath;
        public string TresorFullPath
        {
            get => _tresorFullPath;
            set
            {
                // Uses an ordinal comparison, so PropertyChanged is raised only on a real change.
                // Null to null counts as no change.
                if (string.Equals(_tresorFullPath, value, StringComparison.Ordinal)) return;
                _tresorFullPath = value;
                NotifyPropertyChanged(nameof(TresorFullPath));
            }
        }
        /// <summary>
        /// The command properties share one pattern: PropertyChanged is raised only when the
        /// assigned object differs by Equals. InitCommands assigns each of them once.
        /// </summary>
        private ICommand _resolveCommand;
        public ICommand ResolveCommand
        {
            get => _resolveCommand;
            set
            {
                if (Equals(_resolveCommand, value)) return;
                _resolveCommand = value;
                NotifyPropertyChanged(nameof(ResolveCommand));
            }
        }
        private ICommand _openLocationCommand;
        public ICommand OpenLocationCommand
        {
            get => _openLocationCommand;
            set
            {
                if (Equals(_openLocationCommand, value)) return;
                _openLocationCommand = value;
                NotifyPropertyChanged(nameof(OpenLocationCommand));
            }
        }
        private ICommand _downloadFileCommand;
        public ICommand DownloadFileCommand
        {
            get => _downloadFileCommand;
            set
            {
                if (Equals(_downloadFileCommand, value)) return;
                _downloadFileCommand = value;
                NotifyPropertyChanged(nameof(DownloadFileCommand));
            }
        }
        private ICommand _openInExplorerCommand;
        public ICommand OpenInExplorerCommand
        {
            get => _openInExplorerCommand;
            set
            {
                if (Equals(_openInExplorerCommand, value)) return;
                _openInExplorerCommand = value;
                NotifyPropertyChanged(nameof(OpenInExplorerCommand));
            }
        }
        private ICommand _openWithDriveCommand;
        public ICommand OpenWithDriveCommand
        {
            get { return _openWithDriveCommand; }
            set
            {
                if (Equals(_openWithDriveCommand, value)) return;
                _openWithDriveCommand = value;
                NotifyPropertyChanged(nameof(OpenWithDriveCommand));
            }
        }

        private bool _isFilteredByActivity;
        public bool IsFilteredByActivity
        {
            get { return _isFilteredByActivity; }
            set
            {
                if (_isFilteredByActivity == value)
                {
                    return;
                }
                _isFilteredByActivity = value;
                // IsFilteredAndEmpty is raised as well, because its value depends on this flag.
                NotifyPropertyChanged(nameof(IsFilteredAndEmpty));
                NotifyPropertyChanged(nameof(IsFilteredByActivity));
            }
        }

        private bool _isFilteredByUser;
        public bool IsFilteredByUser
        {
            get { return _isFilteredByUser; }
            set
            {
                if (_isFilteredByUser == value)
                {
                    return;
                }
                _isFilteredByUser = value;
                NotifyPropertyChanged(nameof(IsFilteredAndEmpty));
                NotifyPropertyChanged(nameof(IsFilteredByUser));
            }
        }

        /// <summary>
        /// Each read reconfigures the shared default view of ActivityGroups. It reassigns the
        /// filter and clears and re-adds the grouping and sorting, so every binding to that
        /// collection sees the same setup. RefreshFilters and CheckPremiumConditionsAsync read it
        /// again rather than keeping the view.
        /// </summary>
        public override ICollectionView FilteredActivityGroups
        {
            get
            {
                var filteredView = CollectionViewSource.GetDefaultView(ActivityGroups);
                filteredView.Filter = FilterOnSettings;
                filteredView.GroupDescriptions.Clear();

                // Groups rows by their time frame. LocalizedEnumConverter turns the enum value
                // into the group heading shown.
                filteredView.GroupDescriptions.Add(new PropertyGroupDescription(nameof(ActivityBaseViewModel.TimeFrameValue), new LocalizedEnumConverter()));
                filteredView.SortDescriptions.Clear();

                // Newest first. Since grouping is by time frame, this also orders the rows inside
                // each group.
                filteredView.SortDescriptions.Add(new SortDescription(nameof(ActivityOccurenceViewModel.Timestamp), ListSortDirection.Descending));
                return filteredView;
            }
        }

        /// <summary>
        /// The order matters. The flags are updated first, then the view is refreshed, and only
        /// then is IsFilteredAndEmpty raised, so it reads the refreshed IsEmpty. The user filter
        /// counts as active whenever the selected entry's Email differs from the localized
        /// "Everyone" label that the generic entry stores as its Email.
        /// </summary>
        public void RefreshFilters()
        {
            IsFilteredByActivity = SelectedActivityFilter != FilterByActivity.AllActivities;
            IsFilteredByUser = SelectedUserFilter.Email != Resources.ActivityWall_Filter_Everyone;
            FilteredActivityGroups.Refresh();
            NotifyChangeds();
        }

        public bool IsFilteredAndEmpty
        {
            get
            {
                // True only when a filter is active, the unfiltered list has items, the filtered
                // view has none, and loading has finished. For example, five groups with the
                // FileDeleted filter and no deletions give true once loading ends. A null
                // ActivityGroups makes the lifted comparison false, so the result is false.
                return (IsFilteredByActivity || IsFilteredByUser) &&
                       ActivityGroups?.Count > 0 &&
                       FilteredActivityGroups.IsEmpty &&
                       !LoadingHistory &&
                       IsFinishedLoading;
            }
        }

        #endregion public properties

        #region constructors

        /// <summary>
        /// The order is fixed. ActivityGroups must exist before anything else, and design time
        /// stops after the mock data, so no core service is touched then. At run time the filter
        /// lists are built and the first entries selected before InitCommands creates the commands.
        /// </summary>
        public ActivityWallViewModel(IDialogService dialogService, ICoreService coreService, IFileOpenerService fileOpenerService, ICloudBrowserService cloudBrowserService)
        {
            _dialogService = dialogService;
            _coreService = coreService;
            _fileOpenerService = fileOpenerService;
            _cloudBrowserService = cloudBrowserService;

            InitializeActivityGroups();

            EmailNames = new Dictionary<string, string>();

            if (App.IsDesignTime)
            {
                InitMockData();
                return;
            }
            IsVersionActivityWall = false;
            LimitReached = false;
            ExportingHistory = false;
            IsBusinessExportable = _coreService.Cache.UserspaceState.SubscriptionType == UserspaceState.Types.SubscriptionType.ProBusiness;

            ActivityFilters = new ObservableCollection<FilterByActivity>();
            // Every FilterByActivity value is listed in declaration order, and entry 0 becomes the
            // initial selection.
            foreach (FilterByActivity type in Enum.GetValues(typeof(FilterByActivity)))
            {
                ActivityFilters.Add(type);
            }
            SelectedActivityFilter = ActivityFilters[0];

            // Both generic entries store their localized label in the Email slot and have a null
            // name. FilterOnSettings and RefreshFilters recognise them by comparing Email against
            // these same resource strings.
            UserFilters = new ObservableCollection<FilteringUser>()
            {
                new FilteringUser(Resources.ActivityWall_Filter_Everyone, null) { IsGeneric = true },
                new FilteringUser(Resources.Misc_You, null) { IsGeneric = true }
            };
            SelectedUserFilter = UserFilters[0];
            InitCommands();
        }

        #endregion constructors

        #region public methods

        /// <summary>
        /// Returns early, before any subscription, if the parameter has the wrong type or the
        /// tresor is not in the cache. Otherwise it fills the header and filters from the cache,
        /// subscribes to the core events, marks history as loading and asks the core to start
        /// watching. Failures of that watch call are swallowed.
        /// </summary>
        public override async Task OnNavigatedToAsync(object parameter)
        {
            if (!(parameter is ActivityWallModelInputParameters modelInput))
            {
                return;
            }
            tresorId = modelInput.TresorId;

            if (!_coreService.Cache.Tresors.ContainsKey(tresorId))
            {
                return;
            }
            var state = _coreService.Cache.Tresors[tresorId].Proto;
            // Only a tresor with sync on has a local path. Otherwise null flows into
            // InitializeActivityWall as TresorFullPath.
            mountPathOrNull = state.SyncIsOn() ? state.SyncPathNonUnc() : null;

            fullUserList = _coreService.Cache.TresorMembers.ContainsKey(tresorId)
                ? _coreService.Cache.TresorMembers[tresorId]
                : new List<ProtoWrapper<TresorMemberState>>();

            currentUserEmail = _coreService.Cache.UserspaceState.Email;
            InitializeActivityWall(state.Name, mountPathOrNull, currentUserEmail, _coreService.Cache.UserspaceState.SubscriptionType);

            if (fullUserList != null)
            {
                foreach (var item in fullUserList)
                {
                    // Dictionary.Add throws on a repeated email. The empty catch then skips that
                    // member, including its user-filter entry, instead of ending the loop.
                    try
                    {
                        EmailNames.Add(item.Proto.User.Email, item.Proto.User.GetName());
                        // The current user is left out of the member entries because the generic
                        // "You" entry already covers them. With a null current email, no member
                        // entries are added at all.
                        if (currentUserEmail != null && currentUserEmail != item.Proto.User.Email)
                        {
                            CustomAdd(new FilteringUser(item.Proto.User.Email, item.Proto.User.GetName()));
                        }
                    }
                    catch { }
                }
            }

            // Added and changed groups share one handler, since both feed the same insertion path,
            // which drops repeated ids.
            _coreService.Core.ActivityGroupAddedEvent += TheCore_ActivityGroupStateEvent;
            _coreService.Core.ActivityGroupStateEvent += TheCore_ActivityGroupStateEvent;
            _coreService.Core.ActivityGroupRemovedEvent += TheCore_ActivityGroupRemovedEvent;
            _coreService.Core.TresorStateEvent += TheCore_TresorStateEvent;

            // Set before watching starts. TheCore_TresorStateEvent or a tresor-created group
            // clears it later.
            LoadingHistory = true;
            try
            {
                await _coreService.Core.WatchTresorActivityAsync(tresorId);
            }
            catch { }
        }

        /// <summary>
        /// Creates every command. The file commands all accept a DetailedFileActivityViewModel only
        /// if it has a relative path, is resolved, and is a file action other than a deletion.
        /// Other arguments do nothing.
        /// </summary>
        [SuppressMessage("ReSharper", "AnonymousAsyncVoidLambda")]
        private void InitCommands()
        {
            // Passing true lets a cancelled upgrade dialog return to the activity logs through
            // _backCommand.
            UpgradeCommand = new AsyncDelegateCommand(async a => { await ShowPremiumFeatureDialogAsync(true); });
            ExportCommand = new AsyncDelegateCommand(async arg =>
            {
                // The busy flag is set before the save dialog opens. It is cleared both when the
                // dialog is cancelled (a null target) and in the finally after the export.
                ExportingHistory = true;
                var saveToTarget = CommonUtils.ShowSaveFileDialog(Resources.ActivityWall_ExportDialogTitle, TresorName + Resources.ActivityWall_ExportfileExtension, "csv", "All Files (*.*)|*.*", null);
                if (saveToTarget == null)
                {
                    ExportingHistory = false;
                    return;
                }
                // Do this on a thread. File save can take very long
                await Task.Run(async () =>
                {
                    try
                    {
                        // The export is written as CSV to the chosen path. On success a toast
                        // confirms it.
                        await _coreService.Core.ExportTresorActivityAsync(tresorId, ExportTresorActivity.Types.Format.Csv, saveToTarget);
                        ToastManager.Instance.ShowToastNotification(Resources.ActivityWall_ExportSuccessfull, MessageBoxIconTypes.Success);
                    }
                    catch (CoreException ex)
                    {
                        // Core errors carry their error code into the dialog. Any other exception
                        // shows the same dialog without a code.
                        await App.Current.Logger.LogErrorAsync("Failed to export history: core exception", ex);
                        await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.ActivityWall_FailedToExport, Resources.MessageBox_OK, MessageBoxIconType: MessageBoxIconTypes.Error, errorCode: ex.GetErrorCodeOrNoError());
                    }
                    catch (Exception ex)
                    {
                        await App.Current.Logger.LogErrorAsync("Failed to export history: exception", ex);
                        await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.ActivityWall_FailedToExport, Resources.MessageBox_OK, MessageBoxIconType: MessageBoxIconTypes.Error);
                    }
                    finally
                    {
                        ExportingHistory = false;
                    }
                });
            });
            OpenInExplorerCommand = new DelegateCommand(arg =>
            {
                if (!(arg is DetailedFileActivityViewModel detailedFileActivityViewModel))
                {
                    return;
                }
                if (string.IsNullOrEmpty(detailedFileActivityViewModel.FileRelPath) ||
                    detailedFileActivityViewModel.Unresolved ||
                    detailedFileActivityViewModel.ActivityActionType == ActivityGroup.Types.Action.Deletefile ||
                    !detailedFileActivityViewModel.ActivityActionType.IsFileActivity())
                {
                    return;
                }
                // Builds the local file path from the item's own TresorFullPath and relative path,
                // then selects the file in Explorer.
                CommonUtils.OpenExplorerAndSelectFile(MyPath.Combine(true, detailedFileActivityViewModel.TresorFullPath, detailedFileActivityViewModel.FileRelPath), true);
            });

            DownloadFileCommand = new AsyncDelegateCommand(async arg =>
            {
                if (!(arg is DetailedFileActivityViewModel detailedFileActivityViewModel))
                {
                    return;
                }
                if (string.IsNullOrEmpty(detailedFileActivityViewModel.FileRelPath) ||
                    detailedFileActivityViewModel.Unresolved ||
                    detailedFileActivityViewModel.ActivityActionType == ActivityGroup.Types.Action.Deletefile ||
                    !detailedFileActivityViewModel.ActivityActionType.IsFileActivity())
                {
                    return;
                }

                // Downloads the file version and id held by the item, including whether it is in
                // the trash.
                await _fileOpenerService.DownloadFileAsync(Core.Master, detailedFileActivityViewModel.FileRelPath, tresorId, detailedFileActivityViewModel.IsTrashed, detailedFileActivityViewModel.FileVersion, detailedFileActivityViewModel.FileId);
            });
            OpenWithDriveCommand = new AsyncDelegateCommand(async arg =>
            {
                if (!(arg is DetailedFileActivityViewModel detailedFileActivityViewModel))
                {
                    return;
                }
                if (string.IsNullOrEmpty(detailedFileActivityViewModel.FileRelPath) ||
                    detailedFileActivityViewModel.Unresolved ||
                    detailedFileActivityViewModel.ActivityActionType == ActivityGroup.Types.Action.Deletefile ||
                    !detailedFileActivityViewModel.ActivityActionType.IsFileActivity())
                {
                    return;
                }
                // Opens the file through the cloud browser instead of the local disk, so it does
                // not depend on a sync path.
                await _cloudBrowserService.OpenFileAsync(detailedFileActivityViewModel.FileRelPath, tresorId, detailedFileActivityViewModel.IsTrashed);
            });

            OpenLocationCommand = new AsyncDelegateCommand(async arg =>
            {
                if (!(arg is DetailedFileActivityViewModel detailedFileActivityViewModel))
                {
                    return;
                }
                if (string.IsNullOrEmpty(detailedFileActivityViewModel.FileRelPath) ||
                    detailedFileActivityViewModel.Unresolved ||
                    detailedFileActivityViewModel.ActivityActionType == ActivityGroup.Types.Action.Deletefile ||
                    !detailedFileActivityViewModel.ActivityActionType.IsFileActivity())
                {
                    return;
                }
                // The trash flag comes from the group's first event. The last dialog is closed
                // only after the navigation has finished.
                await NavigateToRelPathAsync(detailedFileActivityViewModel.FileRelPath, detailedFileActivityViewModel.GroupData.GetFirstEvent().IsObjectInTrash);

                _dialogService.CloseLastDialog(false);
            });

            // Expands a group row. The resolved activities are collected before the dispatch, and
            // the list is then rebuilt on the GUI thread at ApplicationIdle priority.
            ResolveCommand = new AsyncDelegateCommand(async arg =>
            {
                if (!(arg is ActivityGroupViewModel groupVm))
                {
                    return;
                }
                groupVm.ResolvingDetails = false;
                groupVm.IsNotHidden = true;

                var resolvedActivities = groupVm.GroupData.Activity.Where(act => act.IsResolved()).ToArray();
                await DispatcherExtensions.RunOnGuiAsync(() =>
                {
                    groupVm.RefreshResolvedActivities(resolvedActivities);
                }, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
            });
        }

        /// <summary>
        /// Opens the cloud browser at the folder part of the path and highlights the file-name
        /// part, in the trash view when asked.
        /// </summary>
        private async Task NavigateToRelPathAsync(string relPath, bool isTrash)
        {
            await _cloudBrowserService.OpenCloudBrowserAsync(tresorId, MyPath.GetContainingDirectoryName(relPath, false), highlightItem: MyPath.GetFileName(relPath, false), isTrash: isTrash);
        }

        /// <summary>
        /// Used only at design time. It gives an empty list and a fixed header so the designer can
        /// render.
        /// </summary>
        private void InitMockData()
        {
            ActivityGroups = new ObservableCollection<ActivityBaseViewModel>();
            Header = "Documents tresor";

            IsVersionActivityWall = false;
        }

        private void TheCore_TresorStateEvent(CoreBase core, ProtoWrapper<TresorState> arg)
        {
            ErrorHandlerUtils.HandleExceptions(() =>
            {
                // Events for other tresors are ignored. The id comparison uses Equals.
                if (!arg.TresorId.Equals(tresorId))
                {
                    return;
                }

                switch (arg.Proto.ActivityState)
                {
                    // Maps the core's activity state onto the loading flags that
                    // IsFilteredAndEmpty and the view depend on.
                    case TresorState.Types.ActivityState.Gettinginitialdata:
                        LoadingHistory = true;
                        IsFinishedLoading = false;
                        break;

                    case TresorState.Types.ActivityState.Finishedgettinginitialdata:
                        LoadingHistory = false;
                        IsFinishedLoading = true;
                        break;

                    // History was cut off by the subscription limit. Loading is marked finished,
                    // and the premium check goes through the same queue as group handling. That
                    // check shows the upgrade dialog only if nothing is visible.
                    case TresorState.Types.ActivityState.Continuedataexpansioncausehistoryislimited:
                        LoadingHistory = false;
                        LimitReached = true;
                        IsFinishedLoading = true;
                        TaskUtilities.FireAndForgetQuietAsync(messageQueue.QueueAsync(async () =>
                        {
                            await CheckPremiumConditionsAsync();
                        }, QueuePolicy.Wait));
                        break;

                    // The normal growth of history changes no flags.
                    case TresorState.Types.ActivityState.Continuedataexpansionnormalcase:
                        break;

                    default:
                        // Any other state throws. HandleExceptions receives the exception with no
                        // specific error handler.
                        throw new ArgumentOutOfRangeException();
                }
            }, (IErrorHandler)null);
        }

        /// <summary>
        /// Removal runs on the GUI thread at ApplicationIdle priority, because it changes the bound
        /// collection. It does not go through messageQueue.
        /// </summary>
        private async Task HandleActivityGroupRemovedEventAsync(ProtoWrapper<Empty> arg)
        {
            await DispatcherExtensions.RunOnGuiAsync(() =>
            {
                DeleteOneItem(arg.Id);
            }, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// Core event handlers return at once. The async work runs fire-and-forget and its failures
        /// are dropped quietly.
        /// </summary>
        private void TheCore_ActivityGroupRemovedEvent(CoreBase core, ProtoWrapper<Empty> arg)
        {
            TaskUtilities.FireAndForgetQuietAsync(HandleActivityGroupRemovedEventAsync(arg));
        }

        /// <summary>
        /// Every added or changed group goes through messageQueue with QueuePolicy.Wait, so groups
        /// are handled through the one queue, not in parallel.
        /// </summary>
        private async Task HandleActivityGroupStateEventAsync(ProtoWrapper<ActivityGroup> arg)
        {
            await messageQueue.QueueAsync(async () =>
            {
                await HandleCollectedActivityGroupsAsync(arg);
            }, QueuePolicy.Wait);
        }

        private void TheCore_ActivityGroupStateEvent(CoreBase core, ProtoWrapper<ActivityGroup> arg)
        {
            TaskUtilities.FireAndForgetQuietAsync(HandleActivityGroupStateEventAsync(arg));
        }

        /// <summary>
        /// A tresor-created group clears LoadingHistory before the dispatch. The insertion itself
        /// must run on the GUI thread because ActivityGroups is bound.
        /// </summary>
        private async Task HandleCollectedActivityGroupsAsync(ProtoWrapper<ActivityGroup> arg)
        {
            if (arg.Proto.Action == ActivityGroup.Types.Action.Tresorcreated)
            {
                LoadingHistory = false;
            }

            await DispatcherExtensions.RunOnGuiAsync(() =>
            {
                ExtendActivityListWithMoreHistory(arg);
            }, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// Closes the current dialog before showing the premium dialog. Item1 true means the user
        /// chose to upgrade, which opens the upgrade site. A cancel returns to the logs only when
        /// canGoBackToLogs is true, which UpgradeCommand passes and the history-limit check does
        /// not.
        /// </summary>
        private async Task ShowPremiumFeatureDialogAsync(bool canGoBackToLogs)
        {
            _dialogService.CloseLastDialog(false);
            var featureToUpgradeTo = await _dialogService.ShowPremiumFeatureAsync(_coreService.Cache.UserspaceState.SubscriptionType, PremiumTopicType.Activity, canGoBackToLogs);
            if (featureToUpgradeTo.Item1)
            {
                await CommonUtils.NavigateToUpgradeSiteAsync(App.Current.Global, UpgradeMetricsType.UpgradeMetrics_ActivityWall_HistoryLimitReached);
            }
            else if (featureToUpgradeTo.Item2.WasCanceled && canGoBackToLogs)
            {
                //if user canceled upgrade dialog, we want to navigate back to the activity logs to show history
                _backCommand?.Execute(null);
            }
        }

        /// <summary>
        /// Derives the plan flags and display values, and builds the back command. That command
        /// resolves ITresorService from SimpleIoc and reads tresorId only when it runs, so it uses
        /// the id current at that time.
        /// </summary>
        public void InitializeActivityWall(string tresorName, string tresorFullPath, string currentUseremail, UserspaceState.Types.SubscriptionType subscriptionType)
        {
            IsFreeUser = subscriptionType == UserspaceState.Types.SubscriptionType.Free;
            IsBusinessExportable = subscriptionType == UserspaceState.Types.SubscriptionType.ProBusiness;

            Header = tresorName;
            TresorName = tresorName;
            TresorFullPath = tresorFullPath;
            // A null email is stored as an empty string.
            CurrentUserEmail = currentUseremail ?? "";
            _backCommand = new AsyncDelegateCommand(async _ => await SimpleIoc.Default.GetInstance<ITresorService>().OpenActivityWallAsync(tresorId));
        }

        public void NotifyChangeds()
        {
            NotifyPropertyChanged(() => IsFilteredAndEmpty);
        }

        /// <summary>
        /// Decides whether one row is shown. Non-activity objects are rejected. With "All
        /// activities" and "Everyone" selected, everything passes. Otherwise the user test runs
        /// first and then the activity test, and both must pass.
        /// </summary>
        internal bool FilterOnSettings(object grupObj)
        {
            if (!(grupObj is ActivityBaseViewModel group))
            {
                return false;
            }

            if (SelectedActivityFilter == FilterByActivity.AllActivities && SelectedUserFilter.Email == Resources.ActivityWall_Filter_Everyone)
            {
                return true;
            }

            if (SelectedUserFilter.Email != Resources.ActivityWall_Filter_Everyone)
            {
                // The "You" entry maps to the current user's email. A row passes if that user made
                // the change, or if it is a permission item whose subject is that user. For
                // example, with b@x selected, a row where a@x removed b@x is kept.
                var emailToFilterFor = SelectedUserFilter.Email == Resources.Misc_You ? CurrentUserEmail : SelectedUserFilter.Email;
                if (@group.ModifierUserEmail != emailToFilterFor &&
                    !(@group is DetailedPermissionActivityViewModel subject &&
                    subject.SubjectUserEmail == emailToFilterFor))
                {
                    return false;
                }
            }



            switch (SelectedActivityFilter)
            {
                case FilterByActivity.AllActivities:
                    return true;

                // Category filters use the action-category helpers. The specific filters below
                // each match one action, except MemberLeft, which matches three.
                case FilterByActivity.AllFileActivities:
                    if (group.ActivityActionType.IsFileActivity())
                    {
                        return true;
                    }
                    break;

                case FilterByActivity.AllLinkActivities:
                    if (group.ActivityActionType.IsLiveLinkActivity())
                    {
                        return true;
                    }
                    break;

                case FilterByActivity.AllMemberActivities:
                    if (group.ActivityActionType.IsPermissionActivity())
                    {
                        return true;
                    }
                    break;

                case FilterByActivity.AllFileRequestActivities:
                    if (group.ActivityActionType.IsFileRequestLinkActivity())
                    {
                        return true;
                    }
                    break;

                case FilterByActivity.FileAdded:
                    if (group.ActivityActionType == ActivityGroup.Types.Action.Addfile)
                        return true;
                    break;

                case FilterByActivity.FileEdited:
                    if (group.ActivityActionType == ActivityGroup.Types.Action.Modifyfile)
                        return true;
                    break;

                case FilterByActivity.FileDeleted:
                    if (group.ActivityActionType == ActivityGroup.Types.Action.Deletefile)
                        return true;
                    break;

                case FilterByActivity.FileMovedToTrash:
                    if (group.ActivityActionType == ActivityGroup.Types.Action.Trashfile)
                        return true;
                    break;

                case FilterByActivity.FileRestoredFromTrash:
                    if (group.ActivityActionType == ActivityGroup.Types.Action.Untrashfile)
                        return true;
                    break;

                case FilterByActivity.FileAccepted:
                    if (group.ActivityActionType == ActivityGroup.Types.Action.Requesteraccept)
                        return true;
                    break;

                case FilterByActivity.LinkCreated:
                    if (group.ActivityActionType == ActivityGroup.Types.Action.Createlink)
                        return true;
                    break;

                case FilterByActivity.LinkModified:
                    if (group.ActivityActionType == ActivityGroup.Types.Action.Modifylink)
                        return true;
                    break;

                case FilterByActivity.LinkRevoked:
                    if (group.ActivityActionType == ActivityGroup.Types.Action.Revokelink)
                        return true;
                    break;

                case FilterByActivity.MemberJoined:
                    if (group.ActivityActionType == ActivityGroup.Types.Action.Addmember)
                        return true;
                    break;

                case FilterByActivity.MemberRoleChanged:
                    if (group.ActivityActionType == ActivityGroup.Types.Action.Changemembership)
                        return true;
                    break;

                case FilterByActivity.MemberLeft:
                    if (group.ActivityActionType == ActivityGroup.Types.Action.Leavetresor
                        || group.ActivityActionType == ActivityGroup.Types.Action.Removemember
                        || group.ActivityActionType == ActivityGroup.Types.Action.Removeselffrommember)
                    {
                        return true;
                    }
                    break;

                case FilterByActivity.MemberEmailChange:
                    return group.ActivityActionType == ActivityGroup.Types.Action.Changememberemail;

                case FilterByActivity.FileRequestCreated:
                    if (group.ActivityActionType == ActivityGroup.Types.Action.Createfilerequestlink)
                        return true;
                    break;

                case FilterByActivity.FileRequestModified:
                    if (group.ActivityActionType == ActivityGroup.Types.Action.Modifyfilerequestlink)
                        return true;
                    break;

                case FilterByActivity.FileRequestRevoked:
                    if (group.ActivityActionType == ActivityGroup.Types.Action.Revokefilerequestlink)
                        return true;
                    break;

                default:
                    // An unknown filter is logged and the row is hidden.
                    App.Current.Logger.LogAsync("Unknown filter! " + SelectedActivityFilter);
                    break;
            }

            return false;
        }

        /// <summary>
        /// Maps a time resolution to its localized group heading. PreToday and Today share the
        /// Today heading, and any other value gives an empty string.
        /// </summary>
        internal static string HeaderFromTimeResolution(TimeResolution from)
        {
            switch (from)
            {
                case TimeResolution.PreToday:
                    return Resources.ActivityWall_Today;

                case TimeResolution.Today:
                    return Resources.ActivityWall_Today;

                case TimeResolution.Yesterday:
                    return Resources.ActivityWall_Yesterday;

                case TimeResolution.ThisWeek:
                    return Resources.ActivityWall_ThisWeek;

                case TimeResolution.LastWeek:
                    return Resources.ActivityWall_LastWeek;

                case TimeResolution.ThisMonth:
                    return Resources.ActivityWall_ThisMonth;

                case TimeResolution.LastMonth:
                    return Resources.ActivityWall_LastMonth;

                case TimeResolution.ThisYear:
                    return Resources.ActivityWall_ThisYear;

                case TimeResolution.LastYear:
                    return Resources.ActivityWall_LastYear;

                case TimeResolution.Older:
                    return Resources.ActivityWall_Older;

                default:
                    return "";
            }
        }

        /// <summary>
        /// Must run on the GUI thread. A repeated id is dropped. The id is recorded before
        /// conversion, so a group that fails to convert also blocks later events with the same id.
        /// </summary>
        internal void ExtendActivityListWithMoreHistory(ProtoWrapper<ActivityGroup> insertedItem)
        {
            if (indices.Contains(insertedItem.Id))
            {
                return;
            }
            indices.Add(insertedItem.Id);

            //When runs in watching, the activitygroup event come one by one, and it slows down the runtime a lot:
            //Better to disable the ChangeNotify, and add then the comlpete newly retrieved history at once. (Also runs smoothly.)
            ChangeNotifyDisabled = true;
            try
            {
                // Conversion errors are logged as critical without stopping event handling, and
                // the flag is reset after the catch in either case.
                ActivityGroups.Add(ConvertInterfaceActivityToViewModel(insertedItem.Proto, insertedItem.Id));
            }
            catch (Exception ex)
            {
                TaskUtilities.FireAndForgetQuietAsync(App.Current.Logger.LogCriticalAsync("Failed to add activity wall item.", ex));
            }
            ChangeNotifyDisabled = false;
        }

        /// <summary>
        /// Deletes one item in the list, and notifies about the differences.
        /// </summary>
        /// <param name="id">The activitygroup id, which need to be deleted.</param>
        internal void DeleteOneItem(Id id)
        {
            bool removed = false;
            // Linear scan that removes only the first row with a matching id. Its id is also
            // dropped from indices, so a later event with that id can add it again. With no match,
            // nothing changes.
            for (int i = 0; i < ActivityGroups.Count; ++i)
            {
                if (ActivityGroups[i].GroupId == id)
                {
                    ActivityGroups.RemoveAt(i);
                    indices.Remove(id);
                    removed = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Picks the view model by checks in a fixed order. Tresor creation comes first. Next, a
        /// multi-event group with no specific activity becomes an aggregate row. Then the single
        /// event decides: a given activity or the group's first event. An unresolved file event
        /// gets a placeholder, and the rest go by category. An action that matches no category
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        public ActivityBaseViewModel ConvertInterfaceActivityToViewModel(ActivityGroup grup, Id groupId, ActivityGroup.Types.Activity activity = null, bool isGroupMemberItem = false)
        {

            // Tresor creation is shown as a permission item with None to None permissions, dated
            // at the group's end date.
            if (grup.Action == ActivityGroup.Types.Action.Tresorcreated)
            {
                return new DetailedPermissionActivityViewModel(CurrentUserEmail, grup, groupId, isGroupMemberItem)
                {
                    FromPermission = TresorMemberState.Types.Permission.None,
                    ToPermission = TresorMemberState.Types.Permission.None,
                    SubjectUserEmail = grup.SubjectUser.Email,
                    SubjectUserName = grup.SubjectUser.GetName(),
                    Timestamp = grup.EndDate.ToDateTime(),
                    TimeFrameValue = RecentsViewModel.GetTimeFrame(grup.EndDate.ToDateTime()),
                    TresorCreated = true
                };
            }

            // Passing a specific activity skips this branch, so a single event of a multi-event
            // group becomes a detailed item instead of another aggregate.
            if (activity == null && grup.HasMultipleEvents())
            {
                // Count is the number of distinct objects, not events. UnresolvedCount counts the
                // events that are not yet resolved.
                return new ActivityGroupViewModel(this, grup, groupId, isGroupMemberItem)
                {
                    Count = (int)grup.DifferentObjectCount,
                    TimeFrameValue = RecentsViewModel.GetTimeFrame(grup.EndDate.ToDateTime()),
                    UnresolvedCount = grup.Activity.Count(x => !x.IsResolved()),
                };
            }

            var firstEvent = activity ?? grup.GetFirstEvent();

            // Only file actions get the placeholder. An unresolved non-file event still goes to
            // its category below. The placeholder uses the group's end date, not the event's date.
            if (!firstEvent.IsResolved() && grup.Action.IsFileActivity())
            {
                return new UnresolvedActivityViewModel(1, grup, groupId, this, firstEvent, isGroupMemberItem)
                {
                    FileType = KnownFileTypes.Unknown,
                    Timestamp = grup.EndDate.ToDateTime(),
                    CanBeNavigatedToFile = false,
                    TimeFrameValue = RecentsViewModel.GetTimeFrame(grup.EndDate.ToDateTime())
                };
            }
            if (grup.Action.IsFileActivity())
            {
                return new DetailedFileActivityViewModel(TresorFullPath, this, grup, groupId, firstEvent, isGroupMemberItem);
            }
            if (grup.Action.IsPermissionActivity())
            {
                return new DetailedPermissionActivityViewModel(CurrentUserEmail, grup, groupId, isGroupMemberItem)
                {
                    FromPermission = firstEvent.FromPermission,
                    ToPermission = firstEvent.Permission,
                    SubjectUserEmail = firstEvent.ObjectUser.Email,
                    SubjectUserName = firstEvent.ObjectUser.GetName(),
                    Timestamp = firstEvent.Date.ToDateTime(),
                    TimeFrameValue = RecentsViewModel.GetTimeFrame(firstEvent.Date.ToDateTime()),
                    Path = firstEvent.ObjectPath,
                    IsDirectory = firstEvent.IsDirectory,
                    TresorName = TresorName,
                };
            }
            // Encrypted-link items carry the file version. The live-link branch below builds the
            // same type without it.
            if (grup.Action.IsEncryptedLinkActivity())
            {
                return new DetailedEncryptedLinkActivityViewModel(CurrentUserEmail, grup, groupId, isGroupMemberItem)
                {
                    SubjectFilePath = firstEvent.ObjectPath,
                    SubjectFileVersion = firstEvent.FileVersion,
                    FromDownloadLimit = firstEvent.FromLinkLimit,
                    ToDownloadLimit = firstEvent.LinkLimit,
                    FromExpirationTime = firstEvent.FromExpirationDate.ToDateTime(),
                    ToExpirationTime = firstEvent.ExpirationDate.ToDateTime(),
                    Timestamp = firstEvent.Date.ToDateTime(),
                    TimeFrameValue = RecentsViewModel.GetTimeFrame(firstEvent.Date.ToDateTime())
                };
            }
            if (grup.Action.IsLiveLinkActivity())
            {
                var result = new DetailedEncryptedLinkActivityViewModel(CurrentUserEmail, grup, groupId, isGroupMemberItem)
                {
                    SubjectFilePath = firstEvent.ObjectPath,
                    FromDownloadLimit = firstEvent.FromLinkLimit,
                    ToDownloadLimit = firstEvent.LinkLimit,
                    FromExpirationTime = firstEvent.FromExpirationDate.ToDateTime(),
                    ToExpirationTime = firstEvent.ExpirationDate.ToDateTime(),
                    Timestamp = firstEvent.Date.ToDateTime(),
                    TimeFrameValue = RecentsViewModel.GetTimeFrame(firstEvent.Date.ToDateTime())
                };
                // Live links with no object path use the tresor name as their subject.
                if (string.IsNullOrEmpty(result.SubjectFilePath))
                {
                    result.SubjectFilePath = TresorName;
                }
                return result;
            }
            if (grup.Action.IsInvitationLinkActivity())
            {
                return new DetailedInvitationLinkActivityViewModel(CurrentUserEmail, grup, groupId, isGroupMemberItem)
                {
                    FromInvitationLimit = firstEvent.FromLinkLimit,
                    ToInvitationLimit = firstEvent.LinkLimit,
                    FromExpirationTime = firstEvent.FromExpirationDate.ToDateTime(),
                    ToExpirationTime = firstEvent.ExpirationDate.ToDateTime(),
                    SubjectUserEmail = grup.SubjectUser.Email,
                    SubjectUserName = grup.SubjectUser.GetName(),
                    Timestamp = firstEvent.Date.ToDateTime(),
                    Path = firstEvent.ObjectPath,
                    TresorName = TresorName,
                    IsDirectory = firstEvent.IsDirectory,
                    InvitedUserEmails = firstEvent.InvitationLinkInvitedUser.Select(x => x.User.Email).ToList(),
                    TimeFrameValue = RecentsViewModel.GetTimeFrame(firstEvent.Date.ToDateTime())
                };
            }

            if (grup.Action.IsFileRequestLinkActivity())
            {
                return new FileRequestLinkActivityViewModel(grup, groupId, firstEvent.Title, isGroupMemberItem);
            }

            throw new ArgumentOutOfRangeException("Action", ("Failed to convert activity, unknown type: " + grup.Action.ToString()));
        }

        /// <summary>
        /// Shows the upgrade dialog without the way back to the logs, and only when the filtered
        /// view is empty, meaning the limited history leaves nothing to show.
        /// </summary>
        public async Task CheckPremiumConditionsAsync()
        {
            if (FilteredActivityGroups.IsEmpty)
            {
                await ShowPremiumFeatureDialogAsync(false);
            }
        }

        /// <summary>
        /// Group rows are disposed before the base class clears the collection.
        /// </summary>
        public override void ClearEverything()
        {
            foreach (var group in ActivityGroups.OfType<ActivityGroupViewModel>())
            {
                group.SafeDispose();
            }
            base.ClearEverything();
        }

        /// <summary>
        /// Clears the rows, detaches the four handlers and disposes the queue, all inside one
        /// swallowing try, so a failure stops the later steps without throwing. Unwatching starts
        /// on the thread pool and is not awaited, so Dispose returns before it finishes.
        /// </summary>
        public void Dispose()
        {
            //unwatch
            try
            {
                ClearEverything();

                _coreService.Core.ActivityGroupRemovedEvent -= TheCore_ActivityGroupRemovedEvent;
                _coreService.Core.ActivityGroupStateEvent -= TheCore_ActivityGroupStateEvent;
                _coreService.Core.ActivityGroupAddedEvent -= TheCore_ActivityGroupStateEvent;
                _coreService.Core.TresorStateEvent -= TheCore_TresorStateEvent;

                messageQueue.Dispose();
            }
            catch { }
            Task.Run(async () =>
            {
                try
                {
                    await _coreService.Core.UnwatchTresorActivityAsync(tresorId);
                }
                catch { }
            });
        }

        #endregion private methods
    }
}
