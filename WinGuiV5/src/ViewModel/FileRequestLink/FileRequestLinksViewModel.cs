/*
 * Presents the user's file request links as a filtered, grouped and sorted list and keeps it in
 * step with events raised by the core. Core state and add events create or update row view models,
 * and remove events delete rows. The WPF default collection view of Links does the grouping by
 * GroupType, the sorting by the chosen column and the case-insensitive title filter. SelectItem
 * can defer a selection until the link arrives through a later event, switching on the all-users
 * view when another user created the link. A 30-second timer refreshes each row's notion of the
 * current time, and Dispose detaches the event handlers registered in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows;
using WinGuiV5.Windows.FileRequestLink;
using GalaSoft.MvvmLight.Ioc;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Converters;
using WinGuiV5.Model.Commands;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Utilities.CollectionExtensions;
using GalaSoft.MvvmLight;
using ConstCloudBrowser = WinGuiV5.View.Components.ConstCloudBrowser;
using ErrorCode = Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode;
using WinGuiV5.Utilities.CSharpExtensions;
using System.Windows.Data;
using SmartFormat;
using System.Windows.Controls;

namespace WinGuiV5.ViewModel.FileRequestLink
{
    public sealed class FileRequestLinksViewModel : ViewModelBase, IDisposable
    {
        private readonly Timer currentDateTimeUpdater;
        /// <summary>
        /// The default collection view used for grouping, sorting and filtering belongs to this
        /// exact instance, so anything that replaces it has to reapply the view setup.
        /// </summary>
        private ObservableCollection<FileRequestLinkViewModel> _links = new ObservableCollection<FileRequestLinkViewModel>();
        private FileRequestLinkViewModel selectedItem;
        private FileRequestLinksColumns _sortingBy;
        private ListSortDirection _sortDirection;
        private bool isNetworkLost;
        private bool canCreateFileRequestLinks = true;
        private bool isFileRequestLinkCreationForbiddenByPolicy;
        private bool showAllUsersChecked;
        /// <summary>
        /// Id of a link that SelectItem asked for before it was in Links;
        /// AddNewFileRequestLinkState selects that link when it arrives and then resets this field
        /// to default.
        /// </summary>
        private Id fileRequestToSelectId;
        private string fileRequestToSelectSessionId;
        private string nameFilter = string.Empty;
        private double columnWidthAll;
        /// <summary>
        /// Column widths are bound by the view; UpdateColumnWidth sets all of them except
        /// ColumnWidthAll, which comes from the size and loaded commands.
        /// </summary>
        private double columnWidthDestination;
        private double columnWidthExpiration;
        private double columnWidthTitle;
        private double columnWidthPendingFilesCount;
        private double columnWidthUploadDate;
        private double columnWidthCreator;

        private readonly ICoreService _coreService;
        private readonly IMainService _mainService;
        private CoreBase Core { get; }
        public MainWindowViewModel MainWindowVm { get; }
        public ObservableCollection<FileRequestLinkViewModel> Links
        {
            get => _links;
            // MatchingItemsCount is notified as well because it is computed from the collection.
            // Group and sort descriptions stay on the old collection's view until
            // SetGroupDescriptions runs again, for example through Reinit.
            set
            {
                if (Equals(_links, value))
                {
                    return;
                }

                _links = value;

                NotifyPropertyChanged(nameof(MatchingItemsCount));
                NotifyPropertyChanged(nameof(Links));
            }
        }

        public string NameHeaderTitle => "    " + Properties.Resources.FRL_ListHeaders_Name;

        public FileRequestLinksColumns SortingBy
        {
            get => _sortingBy;
            set
            {
                if (_sortingBy == value)
                {
                    return;
                }

                _sortingBy = value;
                NotifyPropertyChanged(nameof(SortingBy));
            }
        }

        public ListSortDirection SortDirection
        {
            get => _sortDirection;
            set
            {
                if (_sortDirection == value)
                {
                    return;
                }

                _sortDirection = value;
                NotifyPropertyChanged(nameof(SortDirection));
            }
        }

        public FileRequestLinkViewModel SelectedItem
        {
            get => selectedItem;
            set
            {
                if (Equals(selectedItem, value))
                {
                    return;
                }

                selectedItem = value;
                NotifyPropertyChanged(nameof(SelectedItem));
                // Raised after the property notification, so handlers that read SelectedItem
                // already see the new value.
                SelectionChanged?.Invoke();
            }
        }

        public bool IsNetworkLost
        {
            get => isNetworkLost;
            private set
            {
                if (isNetworkLost == value)
                {
                    return;
                }

                isNetworkLost = value;
                NotifyPropertyChanged(nameof(IsNetworkLost));
            }
        }

        public bool CanCreateFileRequestLinks
        {
            get => canCreateFileRequestLinks;
            private set
            {
                if (canCreateFileRequestLinks == value)
                {
                    return;
                }
                canCreateFileRequestLinks = value;
                // EmptyViewHeader is derived from this flag, so the view has to re-read it when
                // the flag changes.
                NotifyPropertyChanged(nameof(EmptyViewHeader));
                NotifyPropertyChanged(nameof(CanCreateFileRequestLinks));
            }
        }

        public string EmptyViewHeader
        {
            // When creation is not allowed, the header depends on whether the userspace reports an
            // assigned user; otherwise the generic title is used.
            get
            {
                if (CanCreateFileRequestLinks)
                {
                    return Properties.Resources.FRL_EmptyView_Title;
                }
                else
                {
                    if (_coreService.Cache.UserspaceState.IsAssignedUser())
                    {
                        return Properties.Resources.FRL_EmptyView_Title_Plan_AssignedUser;
                    }
                    return Properties.Resources.FRL_EmptyView_Title_Plan;
                }
            }
        }

        public bool IsFileRequestLinkCreationForbiddenByPolicy
        {
            get => isFileRequestLinkCreationForbiddenByPolicy;
            private set
            {
                if (isFileRequestLinkCreationForbiddenByPolicy == value)
                {
                    return;
                }

                isFileRequestLinkCreationForbiddenByPolicy = value;
                NotifyPropertyChanged(nameof(IsFileRequestLinkCreationForbiddenByPolicy));
            }
        }

        public ICommand DeleteAllExpiredCommand { get; }
        public ICommand NewFileRequestCommand { get; }

        public bool ShowAllUsersChecked
        {
            get => showAllUsersChecked;
            set
            {
                if (showAllUsersChecked == value)
                {
                    return;
                }

                // Turning the switch on asks the core for every link state again, and turning it
                // off drops links made by others. The creator column is shown only in the
                // all-users mode, so the column widths are recomputed.
                showAllUsersChecked = value;
                NotifyPropertyChanged(nameof(ShowAllUsersChecked));

                // The filter update runs without being awaited, so the setter returns before the
                // core has delivered any new link states.
                TaskUtilities.FireAndForgetQuietAsync(UpdateFilterAsync());
                SubmitViewOptionChangedMetric();
                _mainService.MainModel.MainWindowVm.UpdateShowAllUsersFrls(value);
                UpdateColumnWidth();
            }
        }

        public Id FileRequestToSelectId
        {
            get => fileRequestToSelectId;
            set
            {
                if (fileRequestToSelectId == value)
                {
                    return;
                }

                fileRequestToSelectId = value;
                NotifyPropertyChanged(nameof(FileRequestToSelectId));
            }
        }

        public string FileRequestToSelectSessionId
        {
            get => fileRequestToSelectSessionId;
            set
            {
                if (string.Equals(fileRequestToSelectSessionId, value))
                {
                    return;
                }

                fileRequestToSelectSessionId = value;
                NotifyPropertyChanged(nameof(FileRequestToSelectSessionId));
            }
        }

        public string NameFilter
        {
            get => nameFilter;
            set
            {
                if (string.Equals(nameFilter, value))
                {
                    return;
                }

                nameFilter = value;
                NotifyPropertyChanged(nameof(MatchingItemsCount));
                NotifyPropertyChanged(nameof(NameFilter));

                // The view's filter predicate reads NameFilter each time it runs, so a refresh is
                // enough to apply the new text without rebuilding the descriptions.
                CollectionViewSource.GetDefaultView(Links)?.Refresh();
            }
        }

        /// <summary>
        /// Uses the same lower-cased substring test as the view filter, so it counts the rows the
        /// user can see. An empty filter matches every title because every string contains the
        /// empty string.
        /// </summary>
        public int MatchingItemsCount => Links.Count(x => x.Title.ToLower().Contains(NameFilter.ToLower()));

        public event Action SelectionChanged;
        public ICommand SizeChangedCommand { get; }
        public ICommand LoadedCommand { get; }

        /// <summary>
        /// Total width available to the list. UpdateColumnWidth subtracts the fixed columns from it
        /// to size the title column.
        /// </summary>
        public double ColumnWidthAll
        {
            get => columnWidthAll;
            set
            {
                if (columnWidthAll == value)
                {
                    return;
                }

                columnWidthAll = value;
                NotifyPropertyChanged(nameof(ColumnWidthAll));
            }
        }

        public double ColumnWidthDestination
        {
            get => columnWidthDestination;
            set
            {
                if (columnWidthDestination == value)
                {
                    return;
                }

                columnWidthDestination = value;
                NotifyPropertyChanged(nameof(ColumnWidthDestination));
            }
        }

        public double ColumnWidthExpiration
        {
            get => columnWidthExpiration;
            set
            {
                if (columnWidthExpiration == value)
                {
                    return;
                }

                columnWidthExpiration = value;
                NotifyPropertyChanged(nameof(ColumnWidthExpiration));
            }
        }

        public double ColumnWidthTitle
        {
            get => columnWidthTitle;
            set
            {
                if (columnWidthTitle == value)
                {
                    return;
                }

                columnWidthTitle = value;
                NotifyPropertyChanged(nameof(ColumnWidthTitle));
            }
        }

        public double ColumnWidthPendingFilesCount
        {
            get => columnWidthPendingFilesCount;
            set
            {
                if (columnWidthPendingFilesCount == value)
                {
                    return;
                }

                columnWidthPendingFilesCount = value;
                NotifyPropertyChanged(nameof(ColumnWidthPendingFilesCount));
            }
        }

        public double ColumnWidthUploadDate
        {
            get => columnWidthUploadDate;
            set
            {
                if (columnWidthUploadDate == value)
                {
                    return;
                }

                columnWidthUploadDate = value;
                NotifyPropertyChanged(nameof(ColumnWidthUploadDate));
            }
        }

        public double ColumnWidthCreator
        {
            get => columnWidthCreator;
            set
            {
                if (columnWidthCreator == value)
                {
                    return;
                }

                columnWidthCreator = value;
                NotifyPropertyChanged(nameof(ColumnWidthCreator));
            }
        }

        /// <summary>
        /// Services come from the SimpleIoc container, so ICoreService and IMainService must be
        /// registered and the main window view model must exist before this view model is built.
        /// </summary>
        public FileRequestLinksViewModel()
        {
            _coreService = SimpleIoc.Default.GetInstance<ICoreService>();
            Core = _coreService.Core;
            _mainService = SimpleIoc.Default.GetInstance<IMainService>();
            MainWindowVm = _mainService.MainModel.MainWindowVm;

            // Added and state events share one handler, which updates a known link or adds an
            // unknown one.
            Core.FileRequestLinkStateEvent += Core_FileRequestLinkStateEvent;
            Core.FileRequestLinkAddedEvent += Core_FileRequestLinkStateEvent;
            Core.FileRequestLinkRemovedEvent += Core_FileRequestLinkRemovedEvent;
            Core.UserspaceStateEvent += Core_UserspaceStateEvent;
            CoreBase.GlobalStateEvent += CoreBase_GlobalStateEvent;

            // Restores the sort column and direction that SortingChanged saved in the global
            // settings.
            SortingBy = App.Current.Global.GlobalSpecificData.SortByFileRequests;
            SortDirection = App.Current.Global.GlobalSpecificData.SortDirectionFileRequest;

            SetGroupDescriptions();

            DeleteAllExpiredCommand = new AsyncDelegateCommand(async _ =>
            {
                // Only expired links that pass the current name filter are deleted. Links of other
                // users are included only if they are currently loaded through the all-users view.
                var expiredLinks = Links.Where(link => link.IsExpired).Where(link => link.Title.ToLower().Contains(NameFilter.ToLower())).ToList();
                var result = await SimpleIoc.Default.GetInstance<IDialogService>().ShowMessageAsync(
                    Properties.Resources.FRL_DeleteAllClosedDialog_Title.FormatSmart(expiredLinks.Count),
                    Properties.Resources.FRL_DeleteAllClosedDialog_Desc,
                    Properties.Resources.MessageBox_Delete,
                    Properties.Resources.MessageBox_Cancel,
                    ErrorCode.Success,
                    false,
                    false,
                    null,
                    null,
                    MessageBoxIconTypes.Error
                );

                // A null result, such as a dismissed dialog, is treated like Cancel.
                if (result != true)
                {
                    return;
                }

                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.FileRequestDeletedAllClosed, new Dictionary<string, string>
                {
                    {"link_count", expiredLinks.Count.ToString()}, {"all_users_links", ShowAllUsersChecked.ToMetricsBool()},
                    {"search_active", (!string.IsNullOrEmpty(NameFilter)).ToMetricsBool()}
                });
                // Removals are awaited one after another. Rows leave Links only when the core
                // raises the removed event for each link, not here.
                foreach (var link in expiredLinks)
                {
                    await Core.RemoveFileRequestLinkAsync(link.LinkId, link.TresorId);
                }

            });

            NewFileRequestCommand = new AsyncDelegateCommand(async _ =>
            {
                await SimpleIoc.Default.GetInstance<IFileRequestService>().CreateFileRequestAsync(MetricsSource.NewFileRequestButton);
            });

            SizeChangedCommand = new DelegateCommand(args =>
            {
                // Any argument other than SizeChangedEventArgs is ignored, so the widths are only
                // recomputed for real size changes.
                if (!(args is SizeChangedEventArgs en) )
                {
                    return;
                }

                ColumnWidthAll = en.NewSize.Width;
                UpdateColumnWidth();
            });

            LoadedCommand = new DelegateCommand(args =>
            {
                if (!(args is RoutedEventArgs en))
                {
                    return;
                }

                // The width is taken from the ListView that raised Loaded, since no size change
                // may have happened yet.
                if (!(en.Source is ListView lv))
                {
                    return;
                }

                ColumnWidthAll = lv.ActualWidth;

                UpdateColumnWidth();
            });

            SetGroupDescriptions();

            // System.Threading.Timer runs its callback on a thread-pool thread, first after 30
            // seconds and then every 30 seconds until Dispose.
            currentDateTimeUpdater = new Timer(UpdateCurrentDateTime, null, TimeSpan.FromSeconds(30), TimeSpan.FromSeconds(30));
        }

        public void Dispose()
        {
            // The handlers detached here match those attached in the constructor one for one, so
            // this view model is no longer reachable from the long-lived core events.
            Links.Clear();
            currentDateTimeUpdater.Dispose();

            Core.FileRequestLinkStateEvent -= Core_FileRequestLinkStateEvent;
            Core.FileRequestLinkAddedEvent -= Core_FileRequestLinkStateEvent;
            Core.FileRequestLinkRemovedEvent -= Core_FileRequestLinkRemovedEvent;
            Core.UserspaceStateEvent -= Core_UserspaceStateEvent;
            CoreBase.GlobalStateEvent -= CoreBase_GlobalStateEvent;
        }

        public void Reinit()
        {
            SetGroupDescriptions();
        }

        private void UpdateColumnWidth()
        {
            // The creator column collapses to zero width unless links of all users are shown.
            ColumnWidthCreator = ShowAllUsersChecked ? FileRequestLinksList.ConstFileRequest.CreatorColumnWidth : 0;
            ColumnWidthUploadDate = FileRequestLinksList.ConstFileRequest.UploadDateColumnWidth;
            ColumnWidthPendingFilesCount = FileRequestLinksList.ConstFileRequest.PendingFilesCountColumnWidth;
            ColumnWidthExpiration = FileRequestLinksList.ConstFileRequest.ExpirationColumnWidth;
            ColumnWidthDestination = FileRequestLinksList.ConstFileRequest.DestinationColumnWidth;

            // The title column takes whatever width the fixed columns leave, but never less than
            // TitleColumnWidth, and the scrollbar width is then subtracted. For example, with 900
            // in total and 600 for the fixed columns, the result is max(300, TitleColumnWidth)
            // minus ScrollbarWidth.
            ColumnWidthTitle = Math.Max(
                                   ColumnWidthAll
                                   - ColumnWidthCreator
                                   - ColumnWidthUploadDate
                                   - ColumnWidthPendingFilesCount
                                   - ColumnWidthExpiration
                                   - ColumnWidthDestination
                                   , FileRequestLinksList.ConstFileRequest.TitleColumnWidth
                               )
                               - ConstCloudBrowser.ScrollbarWidth;
        }
        public void SetGroupDescriptions()
        {
            // The converter turns the GroupType enum into localized group headers.
            // UpdateSortDescriptions is called afterwards so that the sort and filter are set on
            // the same view.
            var defaultView = CollectionViewSource.GetDefaultView(Links);
            defaultView.GroupDescriptions.Clear();
            defaultView.GroupDescriptions.Add(new PropertyGroupDescription(nameof(FileRequestLinkViewModel.GroupType), new LocalizedEnumConverter()));
            UpdateSortDescriptions();
        }

        /// <summary>
        /// Looks the link up in the core cache rather than in Links. A link missing from the cache
        /// counts as not created by another user.
        /// </summary>
        private bool LinkExistsButCreatedByOther(Id linkId)
        {
            if (!_coreService.Cache.FileRequests.ContainsKey(linkId))
            {
                return false;
            }

            return !_coreService.Cache.FileRequests.First(x => x.Key == linkId).Value.Proto.Creator.IsMe;
        }

        /// <summary>
        /// Does nothing for links the cache does not know. A link already in Links is selected on
        /// the GUI thread straight away. Otherwise its id is remembered, and for a link made by
        /// another user the all-users view is switched on. That reloads the link states, and the
        /// resulting add event finishes the selection in AddNewFileRequestLinkState.
        /// </summary>
        public void SelectItem(Id linkId)
        {
            if (!_coreService.Cache.FileRequests.ContainsKey(linkId))
            {
                return;
            }

            var itemToSelect = Links.FirstOrDefault(x => x.LinkId == linkId);

            if (itemToSelect != null)
            {
                DispatcherExtensions.RunOnGui(() => SelectedItem = itemToSelect);
                return;
            }

            FileRequestToSelectId = linkId;
            if (LinkExistsButCreatedByOther(linkId))
            {
                ShowAllUsersChecked = true;
            }
        }

        /// <summary>
        /// Runs on the timer thread. Every row receives the same timestamp, so rows compare their
        /// dates against one common moment.
        /// </summary>
        private void UpdateCurrentDateTime(object state)
        {
            ErrorHandlerUtils.HandleExceptions(() =>
            {
                var now = DateTime.Now;
                foreach (var link in Links)
                {
                    link.UpdateDateTime(now);
                }
            });
        }

        private async Task UpdateFilterAsync()
        {
            // Turning the switch on only requests the states; the rows themselves arrive through
            // the state events. Turning it off gives the collection's Remove extension a predicate
            // that selects links not created by the current user.
            if (ShowAllUsersChecked)
            {
                await Core.GetFileRequestLinkStatesAsync();
            }
            else
            {
                Links.Remove(frlVm => !frlVm.IsCreatedByMe);
            }
        }

        private void Core_UserspaceStateEvent(CoreBase core, ProtoWrapper<UserspaceState> arg)
        {
            // Any code other than Success blocks creation. Only PolicyPreventFeature marks the
            // block as a policy one, so other codes leave both flags false.
            CanCreateFileRequestLinks = arg.Proto.CanCreateFileRequestLink == ErrorCode.Success;
            IsFileRequestLinkCreationForbiddenByPolicy = arg.Proto.CanCreateFileRequestLink == ErrorCode.PolicyPreventFeature;
        }

        private void CoreBase_GlobalStateEvent(GlobalState arg)
        {
            // Every network state other than NtConnected counts as lost.
            IsNetworkLost = arg.NetworkState != GlobalState.Types.NetworkState.NtConnected;
        }

        /// <summary>
        /// The userspace state is requested first, then the link states. Both answers arrive
        /// through the event handlers and not as return values.
        /// </summary>
        public async Task InitializeAsync()
        {
            await Core.GetUserspaceStateAsync();
            await Core.GetFileRequestLinkStatesAsync();
        }

        public FileRequestLinkViewModel GetSelectedLink()
        {
            return SelectedItem;
        }

        private void AddNewFileRequestLinkState(ProtoWrapper<FileRequestLinkState> arg)
        {
            DispatcherExtensions.RunOnGui(() =>
            {
                // A new view model is built before the duplicate check, so the check relies on
                // FileRequestLinkViewModel's equality rather than on object identity.
                var vm = new FileRequestLinkViewModel(arg);
                if (Links.Contains(vm))
                {
                    return;
                }

                //ha nincs bejelolve az all user checkbox és akkor se mutajuk ha nem en hivtam le
                if (!vm.IsCreatedByMe && !ShowAllUsersChecked)
                {
                    return;
                }

                Links.Add(vm);

                // Only the link that SelectItem is waiting for gets selected. Resetting the id
                // afterwards keeps a later event for the same link from taking the selection
                // again.
                if (FileRequestToSelectId != arg.Id)
                {
                    return;
                }

                SelectedItem = vm;
                FileRequestToSelectId = default;
            });
        }

        private void Core_FileRequestLinkStateEvent(CoreBase core, ProtoWrapper<FileRequestLinkState> arg)
        {
            ErrorHandlerUtils.HandleExceptions(() =>
            {
                // Only links with Default usage are listed. A null Proto gives a null usage, which
                // also differs from Default, so such events are dropped.
                if (arg.Proto?.LinkUsage != LiveLinkState.Types.LinkUsage.Default)
                {
                    return;
                }

                var item = Links.FirstOrDefault(x => x.LinkId == arg.Id);
                if (item == null)
                {
                    // Did not find the item -> add it
                    AddNewFileRequestLinkState(arg);
                    return;
                }

                // oldIsExpired reflects the incoming state: any state other than Active.
                // wasExpired is read before UpdateState overwrites the row.
                var oldIsExpired = arg.Proto.State != FileRequestLinkState.Types.State.Active;
                var wasExpired = item.IsExpired;
                item.UpdateState(arg.Proto);

                // When the expired status changes, the row may belong to another group or sort
                // position. The collection view does not re-sort on property changes by itself, so
                // it is refreshed.
                if (oldIsExpired != wasExpired)
                {
                    ReSort();
                }
            });
        }

        private void Core_FileRequestLinkRemovedEvent(CoreBase core, ProtoWrapper<Empty> arg)
        {
            DispatcherExtensions.RunOnGui(() =>
            {
                // Only the first row with a matching id is removed, on the GUI thread. Null
                // entries are skipped because the null-conditional lookup never equals the id.
                for (var i = 0; i < Links.Count; i++)
                {
                    if (Links[i]?.LinkId != arg.Id)
                    {
                        continue;
                    }
                    Links.RemoveAt(i);
                    break;
                }
            });
        }

        public void UpdateSortDescriptions()
        {
            // The cast relies on WPF creating a ListCollectionView as the default view for an
            // ObservableCollection.
            var view = (ListCollectionView)CollectionViewSource.GetDefaultView(Links);
            view.SortDescriptions.Clear();
            // Sorting by GroupType first keeps each group together, so the column sort applies
            // only within a group.
            view.SortDescriptions.Add(new SortDescription(nameof(FileRequestLinkViewModel.GroupType), ListSortDirection.Ascending));
            view.Filter = item => item is FileRequestLinkViewModel frlVm && frlVm.Title.ToLower().Contains(NameFilter.ToLower());

            // Every column sort gets creation time, newest first, as the tie-breaker. For example,
            // two links with the same title appear with the newer one first, whatever the chosen
            // direction.
            switch (SortingBy)
            {
                case FileRequestLinksColumns.Title:
                    view.SortDescriptions.Add(new SortDescription(nameof(FileRequestLinkViewModel.Title), SortDirection));
                    view.SortDescriptions.Add(new SortDescription(nameof(FileRequestLinkViewModel.CreationDateTime), ListSortDirection.Descending));
                    break;
                case FileRequestLinksColumns.PendingFilesCount:
                    view.SortDescriptions.Add(new SortDescription(nameof(FileRequestLinkViewModel.PendingFilesCount), SortDirection));
                    view.SortDescriptions.Add(new SortDescription(nameof(FileRequestLinkViewModel.CreationDateTime), ListSortDirection.Descending));
                    break;
                case FileRequestLinksColumns.LastUpload:
                    view.SortDescriptions.Add(new SortDescription(nameof(FileRequestLinkViewModel.LastUploadDateTime), SortDirection));
                    view.SortDescriptions.Add(new SortDescription(nameof(FileRequestLinkViewModel.CreationDateTime), ListSortDirection.Descending));
                    break;
                case FileRequestLinksColumns.Expiration:
                    view.SortDescriptions.Add(new SortDescription(nameof(FileRequestLinkViewModel.Expiration), SortDirection));
                    view.SortDescriptions.Add(new SortDescription(nameof(FileRequestLinkViewModel.CreationDateTime), ListSortDirection.Descending));
                    break;
                case FileRequestLinksColumns.Destination:
                    view.SortDescriptions.Add(new SortDescription(nameof(FileRequestLinkViewModel.Destination), SortDirection));
                    view.SortDescriptions.Add(new SortDescription(nameof(FileRequestLinkViewModel.CreationDateTime), ListSortDirection.Descending));
                    break;
                case FileRequestLinksColumns.Creator:
                    view.SortDescriptions.Add(new SortDescription(nameof(FileRequestLinkViewModel.Creator), SortDirection));
                    view.SortDescriptions.Add(new SortDescription(nameof(FileRequestLinkViewModel.CreationDateTime), ListSortDirection.Descending));
                    break;
                default:
                    // An unknown column is logged and leaves only the group sort.
                    TaskUtilities.FireAndForgetQuietAsync(App.Current.Logger.LogErrorAsync("default case"), "default case");
                    break;
            }

            view.Refresh();
        }

        /// <summary>
        /// Refreshes the view on the GUI thread so the existing descriptions are reapplied to rows
        /// whose values have changed.
        /// </summary>
        private void ReSort()
        {
            DispatcherExtensions.RunOnGui(() =>
            {
                var view = CollectionViewSource.GetDefaultView(Links);
                view.Refresh();
            });
        }

        public void SortingChanged(FileRequestLinksColumns newSortBy, ListSortDirection newDirection)
        {
            // Both values are set before the descriptions are rebuilt, because
            // UpdateSortDescriptions reads the properties and not its parameters.
            SortingBy = newSortBy;
            SortDirection = newDirection;
            UpdateSortDescriptions();

            // Saving to the global settings lets the constructor restore this sort the next time
            // the list is created.
            App.Current.Global.GlobalSpecificData.SortByFileRequests = newSortBy;
            App.Current.Global.GlobalSpecificData.SortDirectionFileRequest = newDirection;

            SubmitViewOptionChangedMetric();
        }

        /// <summary>
        /// Reports the full current view state, meaning sort column, direction and the all-users
        /// switch, no matter which option triggered it.
        /// </summary>
        private void SubmitViewOptionChangedMetric() => UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.FileRequestListViewOptionChanged, new Dictionary<string, string> {
            {"sort_by", SortingBy.GetDescription()},
            {"sort_direction", SortDirection == ListSortDirection.Ascending ? "ascending" : "descending"},
            {"all_users_links", ShowAllUsersChecked.ToMetricsBool()}
        });
    }
}
