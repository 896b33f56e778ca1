/*
 * Keeps the cloud browser's item list for one location and keeps that list in step with the core.
 * A location is either the root listing of tresors or one directory of a tresor, optionally its
 * trash. OpenDirectoryAsync is the central path: it records the new location, tears down the
 * previous one through ResetStateAsync, fills Items and starts watching the directory. Directory,
 * tresor, lock and sync-status events from the core then patch Items in place, and directory
 * changes that no longer match the watched location are dropped. Items is shown through its
 * default ListCollectionView, whose sorting and grouping UpdateSortDescriptions rebuilds and whose
 * display order drives the keyboard selection helpers. A background task loads file thumbnails
 * from two locked queues, visible files first, until Dispose wakes it to exit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Ioc;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using Zenlavo.AsyncCore.ManagedWrapper.Console;
using WinGuiV5.Converters;
using WinGuiV5.MessengerMessages;
using WinGuiV5.Model;
using WinGuiV5.Model.Commands;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Utilities.CollectionExtensions;
using WinGuiV5.Utilities.PathUtilities;
using WinGuiV5.View.Components;
using WinGuiV5.ViewModel.CloudItemViewModels;
using WinGuiV5.ViewModel.Search.ViewModel;
using WinGuiV5.Windows.SelectedContents;
using DelegateCommand = WinGuiV5.Model.Commands.DelegateCommand;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Disposable because it owns the thumbnail worker, the directory change queue and the core and
    /// sync-status subscriptions, which Dispose releases.
    /// </summary>
    public sealed class TresorsPage2ViewModel : ViewModelBase, IDisposable
    {
        /// <summary>
        /// Which end of a keyboard range selection is moving. Down grows or shrinks the range at
        /// the last selected item, Up at the first. None is set after a single-item move.
        /// </summary>
        public enum Directions
        {
            None,
            Up,
            Down
        }

        /// <summary>
        /// Key selectors for the name comparers: items compare by NameSorting, with GroupType
        /// passed as an int group key.
        /// </summary>
        private static readonly Func<ICloudBrowserItemViewModel, string> SelectorString = a => a.NameSorting;
        private static readonly Func<ICloudBrowserItemViewModel, int> SelectorType = a => (int) a.GroupType;

        /// <summary>
        /// One name comparer per direction, built once so ComparerName can hand the view a ready
        /// instance whenever SortDirection changes.
        /// </summary>
        private readonly Dictionary<ListSortDirection, IComparer> comparerNameDict =
            new Dictionary<ListSortDirection, IComparer>
            {
                {
                    ListSortDirection.Ascending,
                    new AlphanumComparator<ICloudBrowserItemViewModel>(SelectorString, SelectorType,
                        ListSortDirection.Ascending)
                },
                {
                    ListSortDirection.Descending,
                    new AlphanumComparator<ICloudBrowserItemViewModel>(SelectorString, SelectorType,
                        ListSortDirection.Descending)
                }
            };

        /// <summary>
        /// Files whose thumbnails still need loading, fed by directory change handling;
        /// ThumbnailWork drains it only after the visible-items queue is empty.
        /// </summary>
        private readonly Queue<FsFileViewModel> _thumbnailsQueue = new Queue<FsFileViewModel>();
        /// <summary>
        /// Files currently on screen. SetCurrentVisibleItems replaces its contents as a whole, and
        /// these files are served before anything in _thumbnailsQueue.
        /// </summary>
        private readonly Queue<FsFileViewModel> _thumbnailsVisibleItemsQueue = new Queue<FsFileViewModel>();
        /// <summary>
        /// Wakes the thumbnail worker. It is set by enqueueing and by Dispose, and reset by the
        /// worker each time it wakes.
        /// </summary>
        private readonly ManualResetEventSlim _thumbnailEvent = new ManualResetEventSlim(false);
        /// <summary>
        /// Guards both thumbnail queues, which are touched both from the worker task and from the
        /// page's own calls.
        /// </summary>
        private readonly object _thumbnailLock = new object();

        private readonly ICoreService _coreService;
        private readonly ITresorService _tresorService;
        private readonly GlobalSelectedSkeleton _globalSelected;
        private readonly ILogger _log;
        private readonly ICloudBrowserService _cloudBrowserService;
        private readonly UserSessionLogger _metricsLogger;
        private readonly IToastManager _toastManager;
        private readonly IDialogService _dialogService;
        private readonly INavigationService _navigationService;
        /// <summary>
        /// Long-running loop started in the constructor; it returns only after Dispose has set
        /// _isDisposed and signalled _thumbnailEvent.
        /// </summary>
        private readonly Task _thumbnailLoadingTask;

        /// <summary>
        /// Serialises processing of directory change batches. ResetStateAsync disposes it and puts
        /// a fresh instance in place on every location change or reset.
        /// </summary>
        private AsyncQueue _dircetoryChildrenChangeQueue = new AsyncQueue(1, 1);
        private bool _isListView;
        /// <summary>
        /// Tresor whose directory is being watched, or default when nothing is. Change batches for
        /// any other tresor are dropped, and ResetStateAsync only unwatches while it is set.
        /// </summary>
        private TresorId _watchedTresorId;
        private string relPath = "";
        private bool _isDisposed;

        /// <summary>
        /// Fixed set of ten group header items that are inserted into Items in list view at the
        /// root. _areHeadersInItems records whether they are currently in the list.
        /// </summary>
        private readonly TresorListGroupHeaderViewModel[] _headers;
        private bool _areHeadersInItems;

        private TresorId _tresorId;
        private bool _isTrashInner;
        private FsDirectoryViewModel _fsDirectoryViewModel;
        private CloudBrowserColumns _sortingBy;
        private ListSortDirection _sortDirection;
        private bool _isLoading;
        private bool _hasLockedFile;
        private double columnWidthAll;
        private double columnWidthDataCenter;
        private double columnWidthLock;
        private double columnWidthSharing;
        private double columnWidthModification;
        private double columnWidthSize;
        private double columnWidthName;
        private bool _isLockPopupVisible;
        private ICloudBrowserItemViewModel _scrollToItem;
        private ICloudBrowserContextViewModel _context;
        private Directions expandDirection;

        /// <summary>
        /// Raised at the end of each OpenDirectoryAsync with the final tresor, relative path and
        /// trash flag.
        /// </summary>
        public event Action<TresorId, string, bool> NavigationFinished;

        #region Properties

        public TresorId TresorId
        {
            get { return _tresorId; }
            private set
            {
                if (_tresorId == value)
                {
                    return;
                }

                // IsRoot, CanNavigateUp and CanCreateFolder are computed from the tresor id, so
                // bindings to them are told to read them again.
                _tresorId = value;
                NotifyPropertyChanged(nameof(IsRoot));
                NotifyPropertyChanged(nameof(CanNavigateUp));
                NotifyPropertyChanged(nameof(CanCreateFolder));
                NotifyPropertyChanged(nameof(TresorId));
            }
        }

        public string RelPath
        {
            get { return relPath; }
            private set
            {
                // Compared ordinally, so two paths that differ only in letter case count as a
                // change.
                if (string.Equals(relPath, value, StringComparison.Ordinal))
                {
                    return;
                }

                relPath = value;
                NotifyPropertyChanged(nameof(IsRoot));
                NotifyPropertyChanged(nameof(CanNavigateUp));
                NotifyPropertyChanged(nameof(RelPath));
            }
        }

        /// <summary>
        /// Holds the trash flag without side effects. OpenDirectoryAsync writes this one directly,
        /// so navigating does not loop back through the IsTrash setter.
        /// </summary>
        private bool IsTrashInner
        {
            get { return _isTrashInner; }
            set
            {
                if (_isTrashInner == value)
                {
                    return;
                }

                _isTrashInner = value;
                NotifyPropertyChanged(nameof(IsTrash));
                NotifyPropertyChanged(nameof(IsTrashInner));
            }
        }

        public bool IsTrash
        {
            get { return IsTrashInner; }
            set
            {
                if (IsTrash == value)
                {
                    return;
                }

                // Setting IsTrash reopens the current location in or out of the trash.
                // OpenDirectoryAsync sets IsTrashInner before its first await, so by the time this
                // call returns the flag already holds the new value, and the notification below
                // reports it.
                TaskUtilities.FireAndForgetQuietAsync(OpenDirectoryAsync(TresorId, RelPath, value));
                NotifyPropertyChanged(nameof(IsTrash));
            }
        }

        public FsDirectoryViewModel ActualDirectoryViewModel
        {
            get { return _fsDirectoryViewModel; }
            private set
            {
                if (Equals(_fsDirectoryViewModel, value))
                {
                    return;
                }

                _fsDirectoryViewModel = value;
                NotifyPropertyChanged(nameof(CanUpload));
                NotifyPropertyChanged(nameof(IsActualDirectoryInTemporaryUploads));
                NotifyPropertyChanged(nameof(IsUploadVisible));
                NotifyPropertyChanged(nameof(ActualDirectoryViewModel));
            }
        }

        /// <summary>
        /// True only for the root tresor with an empty path, which is the place where Items lists
        /// tresors.
        /// </summary>
        public bool IsRoot
        {
            get
            {
                return TresorId == _tresorService.GetRootTresorId() &&
                       RelPath == string.Empty;
            }
        }

        public CloudBrowserColumns SortingBy
        {
            get { return _sortingBy; }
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
            get { return _sortDirection; }
            set
            {
                if (_sortDirection == value)
                {
                    return;
                }

                _sortDirection = value;
                // ComparerName depends on the direction, so the view's name comparer has to be
                // fetched again.
                NotifyPropertyChanged(nameof(ComparerName));
                NotifyPropertyChanged(nameof(SortDirection));
            }
        }

        public bool IsLoading
        {
            get { return _isLoading; }
            private set
            {
                if (_isLoading == value)
                {
                    return;
                }

                _isLoading = value;
                NotifyPropertyChanged(nameof(EmptyViewType));
                NotifyPropertyChanged(nameof(IsLoading));
            }
        }

        public SearchViewModel SearchViewModel { get; }

        public bool IsListView
        {
            get { return _isListView; }
            private set
            {
                if (_isListView == value)
                {
                    return;
                }

                _isListView = value;
                NotifyPropertyChanged(nameof(IsListView));
                // The mode is stored in global data, the same value the constructor reads back.
                // Sorting and header presence are then redone, because both depend on list versus
                // grouped view.
                App.Current.Global.GlobalSpecificData.CloudBrowserViewModeList = value;

                UpdateSortDescriptions();
                UpdateGroupHeadersVisibility(true);
            }
        }

        public bool CanNavigateUp => !IsRoot;

        /// <summary>
        /// At the root, or before a tresor is known, a new folder is a new tresor, so creation is
        /// allowed. Inside a tresor it follows the tresor's CanEdit.
        /// </summary>
        public bool CanCreateFolder =>
            TresorId == _tresorService.GetRootTresorId() ||
            TresorId == default(TresorId) ||
            _coreService.Cache.Tresors[TresorId].Proto.CanEdit;

        private IComparer ComparerName => comparerNameDict[SortDirection];

        /// <summary>
        /// Checks that the cache contains the tresor before indexing it, so a directory whose
        /// tresor is not yet cached reports false.
        /// </summary>
        public bool CanUpload =>
            ActualDirectoryViewModel != null &&
            _coreService.Cache.Tresors.ContainsKey(ActualDirectoryViewModel.TresorId) &&
            _coreService.Cache.Tresors[ActualDirectoryViewModel.TresorId].Proto.CanEdit;

        public bool HasLockedFile
        {
            get { return _hasLockedFile; }
            private set
            {
                if (_hasLockedFile == value)
                {
                    return;
                }

                _hasLockedFile = value;
                NotifyPropertyChanged(nameof(HasLockedFile));
            }
        }

        /// <summary>
        ///     Betöltött item-ek
        /// </summary>
        public ObservableCollection<ICloudBrowserItemViewModel> Items { get; }

        /// <summary>
        ///     Beállítja az aktuálisan kiválasztott item-et úgy, hogy az scroll to view-ra bekövetkezzen.
        /// </summary>
        public ICloudBrowserItemViewModel ScrollToItem
        {
            get { return _scrollToItem; }
            private set
            {
                if (Equals(_scrollToItem, value))
                {
                    return;
                }

                _scrollToItem = value;
                NotifyPropertyChanged(nameof(ScrollToItem));

                if (_scrollToItem == null)
                {
                    return;
                }

                // After notifying with the item, the property is reset to null, which notifies
                // again. Assigning the same item later therefore still counts as a change and
                // scrolls once more.
                ScrollToItem = null;
            }
        }

        public MainWindowViewModel MainWindowVm { get; }

        public ICloudBrowserContextViewModel Context
        {
            get { return _context; }
            private set
            {
                if (Equals(_context, value))
                {
                    return;
                }

                _context = value;
                NotifyPropertyChanged(nameof(EmptyViewType));
                NotifyPropertyChanged(nameof(IsNetworkError));
                NotifyPropertyChanged(nameof(CanEdit));
                NotifyPropertyChanged(nameof(Context));
            }
        }

        public CloudBrowserEmptyViewType EmptyViewType
        {
            get
            {
                //Header-ek miatt felül kell definiálni
                if (!Items.All(x => x is TresorListGroupHeaderViewModel))
                {
                    return CloudBrowserEmptyViewType.None;
                }

                // This point is reached only when Items holds nothing but header items, or nothing
                // at all. The checks run in priority order: loading first, then network error,
                // then a read-only context, then a normal empty folder. While no context exists
                // yet, the result is also Loading.
                if (IsLoading)
                {
                    return CloudBrowserEmptyViewType.Loading;
                }

                if (Context?.IsNetworkError ?? false)
                {
                    return CloudBrowserEmptyViewType.NetworkError;
                }

                if (Context?.CanEdit == false)
                {
                    return CloudBrowserEmptyViewType.Reader;
                }

                if (Context != null)
                {
                    return CloudBrowserEmptyViewType.Normal;
                }

                return CloudBrowserEmptyViewType.Loading;
            }
        }

        public bool IsNetworkError => Context?.IsNetworkError ?? false;

        /// <summary>
        /// Defaults to true while no context exists yet.
        /// </summary>
        public bool CanEdit => Context?.CanEdit ?? true;


        /// <summary>
        /// Sorted and grouped default view of Items. The selection helpers index into it, so
        /// positions follow what the user sees rather than the order of Items.
        /// </summary>
        private ListCollectionView ItemsView =>
            (ListCollectionView) CollectionViewSource.GetDefaultView(Items);

        public Directions ExpandDirection
        {
            get { return expandDirection; }
            set
            {
                if (expandDirection == value)
                {
                    return;
                }

                expandDirection = value;
                NotifyPropertyChanged(nameof(ExpandDirection));
            }
        }

        public ICommand NavigateUpCommand { get; }

        public ICommand OpenRootCommand { get; }

        public ICommand CreateFolderCommand { get; }

        public ICommand SizeChangedCommand { get; }

        public ICommand LoadedCommand { get; }

        public ICommand OpenSettingsCommand { get; }

        public ICommand LockPopupShowCommand { get; }

        public ICommand OpenLinksTabCommand { get;  }

        private bool _isMultiLocationActive = true;

        public bool IsMultiLocationActive
        {
            get { return _isMultiLocationActive; }
            private set
            {
                if (_isMultiLocationActive == value)
                    return;

                _isMultiLocationActive = value;
                NotifyPropertyChanged(nameof(IsMultiLocationActive));
            }
        }

        /// <summary>
        /// Checks the cache before indexing it, like CanUpload. NavigateUpAsync and
        /// IsInMultiFileAutoDeletionLink give this tresor type special handling.
        /// </summary>
        public bool IsActualDirectoryInTemporaryUploads =>
            ActualDirectoryViewModel != null &&
            _coreService.Cache.Tresors.ContainsKey(ActualDirectoryViewModel.TresorId) &&
            _coreService.Cache.Tresors[ActualDirectoryViewModel.TresorId].Proto.SpecialTresorType ==
            TresorState.Types.SpecialTresorType.TemporaryUploadTresor;

        public bool IsUploadVisible => ActualDirectoryViewModel?.AreEditActionsVisible ?? false;

        /// <summary>
        /// Total width of the list, set by SizeChangedCommand or LoadedCommand. UpdateColumnWidth
        /// gives the Name column whatever the fixed columns leave.
        /// </summary>
        public double ColumnWidthAll
        {
            get { return columnWidthAll; }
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

        public double ColumnWidthDataCenter
        {
            get { return columnWidthDataCenter; }
            set
            {
                if (columnWidthDataCenter == value)
                {
                    return;
                }

                columnWidthDataCenter = value;
                NotifyPropertyChanged(nameof(ColumnWidthDataCenter));
            }
        }

        public double ColumnWidthLock
        {
            get { return columnWidthLock; }
            set
            {
                if (columnWidthLock == value)
                {
                    return;
                }

                columnWidthLock = value;
                NotifyPropertyChanged(nameof(ColumnWidthLock));
            }
        }

        public double ColumnWidthSharing
        {
            get { return columnWidthSharing; }
            set
            {
                if (columnWidthSharing == value)
                {
                    return;
                }

                columnWidthSharing = value;
                NotifyPropertyChanged(nameof(ColumnWidthSharing));
            }
        }

        public double ColumnWidthModification
        {
            get { return columnWidthModification; }
            set
            {
                if (columnWidthModification == value)
                {
                    return;
                }

                columnWidthModification = value;
                NotifyPropertyChanged(nameof(ColumnWidthModification));
            }
        }

        public double ColumnWidthSize
        {
            get { return columnWidthSize; }
            set
            {
                if (columnWidthSize == value)
                {
                    return;
                }

                columnWidthSize = value;
                NotifyPropertyChanged(nameof(ColumnWidthSize));
            }
        }

        public double ColumnWidthName
        {
            get { return columnWidthName; }
            set
            {
                if (columnWidthName == value)
                {
                    return;
                }

                columnWidthName = value;
                NotifyPropertyChanged(nameof(ColumnWidthName));
            }
        }

        public bool IsLockPopupVisible
        {
            get { return _isLockPopupVisible; }
            set
            {
                if (_isLockPopupVisible == value)
                {
                    return;
                }

                _isLockPopupVisible = value;
                NotifyPropertyChanged(nameof(IsLockPopupVisible));
            }
        }
        #endregion

        public TresorsPage2ViewModel(ICoreService coreService,
            ITresorService tresorService,
            IMainService mainService,
            ILogger log,
            ICloudBrowserService cloudBrowserService,
            UserSessionLogger metricsLogger,
            IToastManager toastManager,
            IDialogService dialogService,
            INavigationService navigationService)
        {
            _coreService = coreService;
            _tresorService = tresorService;
            _log = log;
            _cloudBrowserService = cloudBrowserService;
            _metricsLogger = metricsLogger;
            _toastManager = toastManager;
            _dialogService = dialogService;
            _navigationService = navigationService;
            // The thumbnail worker starts at once and blocks on _thumbnailEvent until the first
            // file is enqueued.
            _thumbnailLoadingTask = new Task(ThumbnailWork);
            _thumbnailLoadingTask.Start();

            // Each page view model gets its own SearchViewModel, which Dispose disposes.
            SearchViewModel = SimpleIoc.Default.GetNewInstance<SearchViewModel>();
            Items = new ObservableCollection<ICloudBrowserItemViewModel>();

            // Any change to Items re-evaluates header visibility. UpdateItemsWithoutChangedEvents
            // detaches this handler for bulk changes.
            Items.CollectionChanged += Items_CollectionChanged;

            // The order here is only the order in which headers are added to Items. Their display
            // position comes from sorting by GroupType.
            _headers = new TresorListGroupHeaderViewModel[]
            {
                new TresorListGroupHeaderViewModel(CloudBrowserGroupType.DirectoryHeader),
                new TresorListGroupHeaderViewModel(CloudBrowserGroupType.DirectoryNotSyncedHeader),
                new TresorListGroupHeaderViewModel(CloudBrowserGroupType.DirectorySharedWithYouHeader),
                new TresorListGroupHeaderViewModel(CloudBrowserGroupType.DirectorySyncedHeader),
                new TresorListGroupHeaderViewModel(CloudBrowserGroupType.DirectoryYouHeader),
                new TresorListGroupHeaderViewModel(CloudBrowserGroupType.FileHeader),
                new TresorListGroupHeaderViewModel(CloudBrowserGroupType.FiredOrDeletedHeader),
                new TresorListGroupHeaderViewModel(CloudBrowserGroupType.InvitationHeader),
                new TresorListGroupHeaderViewModel(CloudBrowserGroupType.LoadingHeader),
                new TresorListGroupHeaderViewModel(CloudBrowserGroupType.StarredHeader)
            };
            // Sort settings are restored from global data, where SortingChanged saves them.
            var global = App.Current.Global.GlobalSpecificData;
            SortingBy = global.CloudBrowserSortBy;
            SortDirection = global.CloudBrowserSortDirection;
            UpdateSortDescriptions();
            
            SearchViewModel.IsActiveChanged += SearchIsActiveChanged;
            // Dispose detaches each of these core handlers and the sync-status handler below.
            _coreService.Core.DirectoryChildrenChangeEvent += Core_DirectoryChildrenChangeEvent;
            _coreService.Core.TresorStateEvent += Core_TresorStateEvent;
            // Added tresors go through the same handler as state changes, which appends unknown
            // tresors at the root.
            _coreService.Core.TresorAddedEvent += Core_TresorStateEvent;
            _coreService.Core.TresorRemovedEvent += Core_TresorRemovedEvent;
            _coreService.Core.FileLockAddedEvent += Core_FileLockStateEvent;
            _coreService.Core.FileLockStateEvent += Core_FileLockStateEvent;
            _coreService.Core.FileLockRemovedEvent += Core_FileLockRemovedEvent;

            ZenlavoModelBase.GlobalSyncStatusModel.AdhocSyncStatusChanged += GlobalSyncStatusModel_AdhocSyncStatusChanged;

            MessengerInstance.Register<ScrollToTresorIdMessage>(this, message =>
            {
                TaskUtilities.FireAndForgetQuietAsync(HighlightTresorAsync(message.TresorId));
            });

            // Removes the placeholder row first. HighlightTresorAsync then waits for the new
            // tresor item to appear before selecting it.
            MessengerInstance.Register<TresorCreated>(this, (message) =>
            {
                CloseFolderCreation(false);
                TaskUtilities.FireAndForgetQuietAsync(HighlightTresorAsync(message.TresorId));
            });

            MessengerInstance.Register<FolderCreated>(this, (message) =>
            {
                CloseFolderCreation(false);

                // A created folder is selected only if it belongs to the tresor on display. The
                // message path is cut down to its last element to match item names.
                if (message.TresorId != TresorId)
                {
                    return;
                }

                HighlightItems(new List<string> { RelPathUtils.GetFileName(message.RelPath) }, false);
            });

            MessengerInstance.Register<CancelFolderCreation>(this, (message) =>
            {
                CloseFolderCreation(true);
            });

            MessengerInstance.Register<CreateFolder>(this, (message) =>
            {
                TaskUtilities.FireAndForgetQuietAsync(CreateFolderAsync(message.Source));
            });

            MessengerInstance.Register<CloudBrowserGroupingChanged>(this, (message) =>
            {
                UpdateSortDescriptions();
                UpdateGroupHeadersVisibility(true);
            });

            _globalSelected = new GlobalSelectedSkeleton(SkeletonType.Tresor);

            // When the restored mode is list view, the setter also re-sorts and inserts the
            // headers. Otherwise the earlier UpdateSortDescriptions call stands.
            IsListView = App.Current.Global.GlobalSpecificData.CloudBrowserViewModeList;

            MainWindowVm = mainService.MainModel.MainWindowVm;
            
            NavigateUpCommand = new AsyncDelegateCommand(NavigateUpAsync);
            OpenRootCommand = new AsyncDelegateCommand(OpenRootAsync);
            CreateFolderCommand = new AsyncDelegateCommand(CreateFolderAsync);
            OpenSettingsCommand = new AsyncDelegateCommand(async args =>
            {
                await navigationService.OpenSettingsAsync(MetricsSourceUtils.FromObject(args, MetricsSource.Unknown), false);
            });

            // Each resize recomputes column widths from the new total width; any other argument
            // type is ignored.
            SizeChangedCommand = new WinGuiV5.Model.Commands.DelegateCommand(args =>
            {
                if (!(args is SizeChangedEventArgs e))
                    return;
                
                ColumnWidthAll = e.NewSize.Width;
                UpdateColumnWidth();
            });
            // On load, only a ListView source supplies the initial width.
            LoadedCommand = new WinGuiV5.Model.Commands.DelegateCommand(args =>
            {
                if (!(args is RoutedEventArgs e))
                    return;

                if (!(e.Source is ListView c))
                    return;

                ColumnWidthAll = c.ActualWidth;
                UpdateColumnWidth();
            });
            
            // Ignored when file locking reports an error or the argument is not a bool. The popup
            // opens only on the first request to show it; after any show or hide request the flag
            // is stored, so it never opens again.
            LockPopupShowCommand = new DelegateCommand(a =>
            {
                if (!_coreService.Cache.UserspaceState.CanUseFileLocking.IsError() 
                    && a is bool isShowing)
                {
                    if (isShowing)
                    {
                        if (!App.Current.Global.GlobalSpecificData.IsFirstLockPopupShowed)
                            IsLockPopupVisible = true;

                        App.Current.Global.GlobalSpecificData.IsFirstLockPopupShowed = true;
                    }
                    else
                    {
                        App.Current.Global.GlobalSpecificData.IsFirstLockPopupShowed = true;
                        IsLockPopupVisible = false;
                    }
                }            
            });

            OpenLinksTabCommand = new AsyncDelegateCommand(async _ =>
            {
                await navigationService.NavigateAsync(Services.Pages.Links);
            });
        }

        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            UpdateGroupHeadersVisibility(true);
        }

        private void SearchIsActiveChanged(bool isActive)
        {
            if (isActive)
            {
                return;
            }

            // When search closes, the browser list is shown again. After a 1 ms delay, work is
            // queued at ApplicationIdle priority that scrolls to the first selected item and then,
            // 100 ms later, recomputes column widths.
            TaskUtilities.FireAndForgetQuietAsync(Task.Run(async () =>
            {
                await Task.Delay(1);
                await DispatcherExtensions.RunOnGuiAsync(async () =>
                {
                    ScrollToFirstSelected();
                    await Task.Delay(100);
                    UpdateColumnWidth();
                }, DispatcherPriority.ApplicationIdle);
            }));
        }

        public override async Task OnNavigatedToAsync(object parameter)
        {
            SearchViewModel.OnNavigatedTo();
            // Without CloudBrowserModelInputParameters, the current location is simply reloaded.
            if (!(parameter is CloudBrowserModelInputParameters cbParameters))
            {
                await OpenDirectoryAsync(TresorId, RelPath, IsTrash);
                return;
            }

            TresorId tresorId = cbParameters.TresorId;
            string relPath = cbParameters.RelPath;
            bool? isTrash = cbParameters.IsTrash;

            // A null IsTrash in the parameters keeps the current trash flag.
            await OpenDirectoryAsync(tresorId, relPath, isTrash ?? IsTrash);

            // A single ItemToHighlight, with its own trash flag, takes precedence over the
            // ItemsToHighlight list, which is matched outside the trash.
            if (!string.IsNullOrEmpty(cbParameters.ItemToHighlight))
            {
                HighlightItems(new List<string> { cbParameters.ItemToHighlight }, cbParameters.ItemToHighlightIsInTrash);
                return;
            }

            HighlightItems(cbParameters.ItemsToHighlight, false);
        }

        public override async Task OnNavigatedFromAsync(object parameter)
        {
            SearchViewModel.OnNavigatedFrom();
            // Leaving the page saves the selection, unwatches the directory and empties Items.
            await ResetStateAsync();
        }

        /// <summary>
        /// The event is set so the worker wakes and exits. The task is disposed only when it has
        /// already finished, since disposing an unfinished task throws.
        /// </summary>
        public void Dispose()
        {
            // Repeated calls stop here, so the worker is signalled and the subscriptions are
            // removed only once.
            if (_isDisposed)
            {
                return;
            }

            _isDisposed = true;

            _thumbnailEvent.Set();
            if (_thumbnailLoadingTask.IsCompleted)
            {
                _thumbnailLoadingTask.Dispose();
            }

            // The state reset is not awaited, so unwatching may finish after Dispose returns.
            TaskUtilities.FireAndForgetQuietAsync(ResetStateAsync());
            SearchViewModel.IsActiveChanged -= SearchIsActiveChanged;
            
            _coreService.Core.DirectoryChildrenChangeEvent -= Core_DirectoryChildrenChangeEvent;
            _coreService.Core.TresorStateEvent -= Core_TresorStateEvent;
            _coreService.Core.TresorAddedEvent -= Core_TresorStateEvent;
            _coreService.Core.TresorRemovedEvent -= Core_TresorRemovedEvent;
            _coreService.Core.FileLockAddedEvent -= Core_FileLockStateEvent;
            _coreService.Core.FileLockStateEvent -= Core_FileLockStateEvent;
            _coreService.Core.FileLockRemovedEvent -= Core_FileLockRemovedEvent;
            ZenlavoModelBase.GlobalSyncStatusModel.AdhocSyncStatusChanged -= GlobalSyncStatusModel_AdhocSyncStatusChanged;
            
            SearchViewModel.Dispose();
        }

        public async Task OpenDirectoryAsync(TresorId tresorId, string relPath, bool? isTrash = null, bool saveItemToSelect = true)
        {
            // IsLoading stays true until the listing, watch and selection restore are done, so
            // EmptyViewType reports Loading meanwhile.
            IsLoading = true;
            
            // The previous location is captured before the properties change, because
            // ResetStateAsync must save the selection and unwatch under the old tresor, path and
            // trash flag.
            var oldTresorId = TresorId;
            var oldRelPath = RelPath;
            var oldIsTrash = IsTrashInner;

            // default(TresorId) stands for the root and is mapped to the root tresor id.
            TresorId = tresorId == default(TresorId) ? _tresorService.GetRootTresorId() : tresorId;
            RelPath = relPath;
            IsTrashInner = isTrash ?? IsTrashInner;

            await ResetStateAsync(saveItemToSelect, oldTresorId, oldRelPath, oldIsTrash);

            UpdateSortDescriptions();

            // At the root, the tresors that are neither the root tresor nor hidden are added in
            // one batch with the change handler detached. Headers are then updated once, just
            // below.
            if (IsRoot)
            {
                DispatcherExtensions.RunOnGui(() =>
                {
                    UpdateItemsWithoutChangedEvents(() =>
                    {
                        Items.AddRange(_coreService.Cache.Tresors.Values
                            .Where(x => x.Proto.SpecialTresorType != TresorState.Types.SpecialTresorType.RootTresor &&
                                        !x.Proto.IsHidden)
                            .Select(TresorStateToItem));
                    });
                });
            }

            UpdateGroupHeadersVisibility(true);
            NotifyPropertyChanged(nameof(EmptyViewType));
            // Lists the directory children and starts the watch. At the root this is the root
            // tresor's own directory, whose children are added after the tresors.
            await LoadCloudBrowserAsync();
            NavigationFinished?.Invoke(TresorId, RelPath, IsTrash);
            UpdateMultiLocationIsActive();
            UpdateHasLockedFile();
            IsLoading = false;
            // Restores a saved selection only after loading has finished, when the items to select
            // are present.
            NavigationCompleted();

            // Only at the root, where tresor items show adhoc sync activity, is the global sync
            // model asked to fire its current state.
            if (IsRoot)
            {
                ZenlavoModelBase.GlobalSyncStatusModel?.FireCurrentStateChanges();
            }
        }

        public async Task OpenRootAsync(object arg)
        {
            // Choosing root while already there forgets the saved tresor selection.
            // saveItemToSelect is false, so the current selection is not saved again.
            if (IsRoot)
            {
                _cloudBrowserService.ClearTresorToSelect();
            }
            await OpenDirectoryAsync(default(TresorId), string.Empty, null, false);
        }

        private async Task NavigateUpAsync(object arg)
        {
            if (!CanNavigateUp)
                return;

            // Inside the temporary uploads tresor, going up from a path of one or two elements
            // leaves for the Links page instead of showing the upper levels.
            if (IsActualDirectoryInTemporaryUploads && RelPathUtils.GetAllRelPathElements(RelPath).Count <= 2)
            {
                await _navigationService.NavigateAsync(Services.Pages.Links);
                return;
            }

            // An empty path inside a tresor leads to the root; otherwise the parent path opens in
            // the same tresor and trash mode.
            if (String.IsNullOrEmpty(RelPath))
            {
                await OpenRootAsync(arg);
            }
            else
            {
                string parentRelPath = RelPathUtils.GetParentRelPathOrEmpty(RelPath);
                await OpenDirectoryAsync(TresorId, parentRelPath, IsTrash);
            }
        }

        private async Task ResetStateAsync(bool saveItemToSelect = true, TresorId? tresorId = null, string relPath = null, bool? isTrash = null)
        {
            SimpleIoc.Default.GetInstance<ICloudBrowserContextDynamicFactory>().DestroyDynamicContextViewModels();

            // Only the first selected item is remembered: a directory entry by tresor, path, name
            // and trash flag, a tresor by its id. The optional arguments carry the old location
            // when the properties already point to the new one.
            var selectedItem = GetSelectedItems().FirstOrDefault();
            if (saveItemToSelect)
            {
                if (selectedItem is FsEntryViewModel fsSelectedItem)
                {
                    _cloudBrowserService.SaveItemToSelect(tresorId ?? TresorId, relPath ?? RelPath, fsSelectedItem.Name, fsSelectedItem.IsTrash);
                }
                else if (saveItemToSelect && selectedItem is TresorViewModel2 tresorSelectedItem)
                {
                    _cloudBrowserService.SaveTresorToSelect(tresorSelectedItem.TresorId);
                }
            }

            // The old change queue is disposed and replaced, so later change batches queue on a
            // fresh instance.
            using (_dircetoryChildrenChangeQueue)
            { 
                _dircetoryChildrenChangeQueue = new AsyncQueue(1, 1);
            }

            ClearThumbnailLoadingQueue();
            // Unwatch errors are caught by HandleExceptionsAsync. _watchedTresorId is cleared only
            // when the unwatch call completes without throwing.
            if (_watchedTresorId != default(TresorId))
            {
                await ErrorHandlerUtils.HandleExceptionsAsync(async () =>
                {
                    await _coreService.Core.UnwatchDirectoryAsync(_watchedTresorId, relPath ?? RelPath, isTrash ?? IsTrash);
                    _watchedTresorId = default(TresorId);
                });
            }

            // Items are disposed before the clear. _areHeadersInItems is reset because Clear also
            // removes the header items.
            foreach (var c in Items)
            {
                (c as IDisposable)?.Dispose();
            }

            _areHeadersInItems = false;
            Items.Clear();

            UpdateSortDescriptions();
        }

        private async Task LoadCloudBrowserAsync()
        {
            // Without a tresor id there is no directory to show. Core_TresorStateEvent calls this
            // method again once the root tresor's state arrives.
            if (TresorId == default(TresorId))
            {
                ActualDirectoryViewModel = null;
                return;
            }
            (Context as IDisposable)?.Dispose();

            Context = SimpleIoc.Default.GetInstance<ICloudBrowserContextDynamicFactory>()
                .PrepareDynamicContextViewModel(TresorId, RelPath, IsTrash);
            // A directory the core does not report as existing is still shown, flagged as unknown.
            var isDirectoryUnknown = !(await _coreService.Core.IsDirectoryExistsAsync(TresorId, RelPath));
            ActualDirectoryViewModel = new FsDirectoryViewModel(TresorId, RelPath, isDirectoryUnknown);

            var (result, error) =
                await _coreService.Core.CallBackgroundAsync(_coreService.Core.GetDirectoryChildrenAsync(TresorId,
                    RelPath, IsTrash));
            // On a listing error nothing is added and no watch starts. HandleWatchError logs the
            // code and clears the watched id.
            if (error.IsError())
            {
                HandleWatchError(error);
                return;
            }

            DispatcherExtensions.RunOnGui(() =>
            {
                Items.AddRange(result.Child.Select(DirectoryChildToItem));
            });

            NotifyPropertyChanged(nameof(EmptyViewType));
            // The watched id is set before the watch request, so change batches arriving in the
            // meantime pass the location check. A failed watch clears it again.
            _watchedTresorId = TresorId;
            var watchError = await _coreService.Core.CallBackgroundAsync(_coreService.Core.WatchDirectoryAsync(TresorId, RelPath, IsTrash));
            if (watchError.IsError())
            {
                HandleWatchError(watchError);
            }
        }

        /// <summary>
        /// Broadcasts what the selection panel should show. Several items become one
        /// FsMoreItemsViewModel, and a single item is sent as is. With nothing selected, the
        /// fallback is the global skeleton at the root, a freshly built tresor item at a cached
        /// tresor's top level, or else the current directory.
        /// </summary>
        public void UpdateSelection()
        {
            var selectedItems = Items.Where(x => x.IsSelected).ToList();

            if (selectedItems.Count > 1)
            {
                MessengerInstance.Send(
                    new SelectionChanged(
                        new FsMoreItemsViewModel(
                            selectedItems)));
                return;
            }

            if (selectedItems.Count == 1)
            {
                MessengerInstance.Send(
                    new SelectionChanged(
                        selectedItems[0]));
                return;
            }

            if (IsRoot)
            {
                MessengerInstance.Send(
                    new SelectionChanged(
                        _globalSelected));
                return;
            }

            if (string.IsNullOrEmpty(RelPath) && _coreService.Cache.Tresors.ContainsKey(TresorId))
            {
                MessengerInstance.Send(
                    new SelectionChanged(
                        TresorStateToItem(
                            _coreService.Cache.Tresors[TresorId])));
                return;
            }

            MessengerInstance.Send(
                new SelectionChanged(
                    ActualDirectoryViewModel));
        }

        /// <summary>
        ///     Lekérdezi a megtekintett könyvtár Fs
        /// </summary>
        public FsDirectoryViewModel GetCurrentDirectoryViewModel()
        {
            return ActualDirectoryViewModel;
        }

        public List<ICloudBrowserItemViewModel> GetSelectedItems()
        {
            return Items.Where(x => x.IsSelected).ToList();
        }

        public void NavigationCompleted()
        {
            // An existing selection is left alone.
            if (!GetSelectedItems().IsEmpty())
            {
                return;
            }
            // At the root, a saved tresor selection wins and also clears any saved item. Otherwise
            // a saved item for this tresor and path is selected and cleared, and UpdateSelection
            // runs on every path below.
            if (IsRoot)
            {
                var tresorIdToSelect = _cloudBrowserService.GetTresorToSelect();
                if (tresorIdToSelect != default(TresorId))
                {
                    _cloudBrowserService.ClearItemToSelect();
                    HighlightTresor(tresorIdToSelect);
                    UpdateSelection();
                    return;
                }
            }

            var itemToSelect = _cloudBrowserService.GetItemToSelect(TresorId, RelPath);
            if (itemToSelect == null)
            {
                UpdateSelection();
                return;
            }

            var (name, isTrash) = itemToSelect;
            _cloudBrowserService.ClearItemToSelect(TresorId, RelPath);

            HighlightItems(new List<string>{name}, isTrash);
            UpdateSelection();
            NotifyPropertyChanged(nameof(EmptyViewType));
        }

        private async Task CreateFolderAsync(object arg)
        {
            // Only one placeholder row may exist; a second request just scrolls to the existing
            // one.
            var existingItem = Items.FirstOrDefault(x => x is CreateFolderViewModel);
            if (existingItem != null)
            {
                ScrollToItem = existingItem;
                return;
            }

            if (ActualDirectoryViewModel.IsTrash)
            {
                _toastManager.ShowToastNotification(Properties.Resources.Toast_CannotCreateFolderInTrash, MessageBoxIconTypes.Error);
                return;
            }

            // At the root the new item is a tresor, so the userspace tree limit is checked first
            // and reported in a dialog.
            if(IsRoot && _coreService.Cache.UserspaceState.CanCreateTresor == Error.Types.ErrorCode.TreeLimitExceeded)
            {
                await _dialogService.ShowMessageAsync(
                    Properties.Resources.Tresor_Create_PolicyConflict,
                    Properties.Resources.Tresor_Create_PolicyConflictDesc,
                    Properties.Resources.MessageBox_OK,
                    null,
                    errorCode: Error.Types.ErrorCode.TreeLimitExceeded);

                return;
            }

            ClearSelection();
            // Same test as CanCreateFolder's root case; it decides between a tresor placeholder
            // and a folder placeholder, and is logged as a metric.
            var isTresor = TresorId == _tresorService.GetRootTresorId() || TresorId == default(TresorId);

            var source = MetricsSourceUtils.FromObject(arg, MetricsSource.Button);

            _metricsLogger.LogMetricAlways(ExtendedMetricsType.NewFolderStarted, new Dictionary<string, string>
            {
                { "source", MetricsHelper.SourceToString(source) },
                { "is_tresor", isTresor.ToMetricsBool() }
            });

            var item = isTresor
                ? new CreateTresorViewModel() as CreateFolderViewModel
                : new CreateFolderViewModel(TresorId, RelPath);

            // The placeholder is appended to Items and scrolled into view. CloseFolderCreation
            // removes it when creation ends or is cancelled.
            Items.Add(item);
            ScrollToItem = item;
        }

        #region Core event handlers

        private void Core_DirectoryChildrenChangeEvent(CoreBase core, ProtoWrapper<DirectoryChildrenChange> arg)
        {
            ErrorHandlerUtils.HandleExceptions(() =>
            {
                // Above 100 changed or removed entries, lookups switch from a linear IndexOfItem
                // scan per entry to a dictionary keyed by name and trash flag, built once from
                // Items. Tresor items use an empty name there, as in IndexOfItem. For example, 150
                // changes against 1,000 items cost one pass instead of up to 150 scans.
                var hasOptimization = arg.Proto.Changed.Count > 100 || arg.Proto.Removed.Count > 100;
                var fsEntries = new SortedDictionary<Tuple<string, bool>, ICloudBrowserItemViewModel>();

                // The batch is processed as queued work on the current
                // _dircetoryChildrenChangeQueue with QueuePolicy.Wait; the event handler itself
                // returns at once.
                TaskUtilities.FireAndForgetBackgroundAsync(_dircetoryChildrenChangeQueue.QueueAsync(async () =>
                {
                    await ErrorHandlerUtils.HandleExceptionsAsync(async () =>
                    {
                        // In the linear path this returns the existing item with a null key part,
                        // or null when no item matches. In the dictionary path the key is always
                        // attached.
                        Tuple<ICloudBrowserItemViewModel, Tuple<string, bool>> GetItemAsKey(string name, bool isTrash)
                        {
                            if (hasOptimization)
                            {
                                var key = new Tuple<string, bool>(name, isTrash);
                                return fsEntries.GetOrNull(key).To(key);
                            }

                            var index = IndexOfItem(arg.TresorId, name, isTrash);
                            if (index > -1)
                            {
                                return Items[index].To<ICloudBrowserItemViewModel, Tuple<string, bool>>(null);
                            }

                            return null;
                        }

                        if (hasOptimization)
                        {
                            for (var i = 0; i < Items.Count; ++i)
                            {
                                // Each loop re-checks that the batch still belongs to the watched
                                // tresor and the current path, and abandons the rest of it once
                                // the location has changed.
                                if(arg.TresorId != _watchedTresorId || arg.Proto.ParentPath != RelPath)
                                {
                                    return;
                                }

                                var a = Items[i];
                                // Placeholder rows and items of other tresors are left out,
                                // mirroring IndexOfItem.
                                if (!(a is CreateFolderViewModel) && a.TresorId == arg.TresorId)
                                {
                                    var name = a is TresorViewModel2 ? string.Empty : a.Name;
                                    fsEntries.Add(name.To(a.IsTrash), a);
                                }
                            }
                        }

                        for (var i = 0; i < arg.Proto.Removed.Count; ++i)
                        {
                            if (arg.TresorId != _watchedTresorId || arg.Proto.ParentPath != RelPath)
                            {
                                return;
                            }

                            var removed = arg.Proto.Removed[i];
                            var key = GetItemAsKey(removed.Name, removed.IsTrash);
                            if (key != null)
                            {
                                // Removal from Items runs on the GUI thread; the dictionary entry
                                // is dropped as well so it stays in step with Items.
                                DispatcherExtensions.RunOnGui(() => Items.Remove(key.Item1));
                                if (hasOptimization)
                                {
                                    fsEntries.Remove(key.Item2);
                                }
                            }
                        }

                        for (int i = 0; i < arg.Proto.Changed.Count; i++)
                        {
                            if (arg.TresorId != _watchedTresorId || arg.Proto.ParentPath != RelPath)
                            {
                                return;
                            }

                            var changed = arg.Proto.Changed[i];
                            var keyAsTuple = GetItemAsKey(changed.Name, changed.IsTrash);
                            // An unknown entry becomes a new directory or file item created on the
                            // GUI thread, and it is also recorded in the dictionary. A known entry
                            // updates its inner data. In both cases, files are queued for a
                            // thumbnail and their lock info is reconciled.
                            if (keyAsTuple == null)
                            {
                                ICloudBrowserItemViewModel newItem = null;
                                DispatcherExtensions.RunOnGui(() =>
                                {
                                    newItem = RelPathInfoToItem(changed);
                                    Items.Add(newItem);
                                    if (hasOptimization)
                                    {
                                        var key = newItem is TresorViewModel2 ? string.Empty : newItem.Name;
                                        // Items.Last() is the item just added on this GUI call,
                                        // stored under the same kind of key that GetItemAsKey
                                        // looks up.
                                        fsEntries.Add(key.To(newItem.IsTrash), Items.Last());
                                    }
                                });
                                if (newItem is FsFileViewModel newFileViewModel)
                                {
                                    await UpdateFileViewModelAsync(newFileViewModel, changed);
                                }
                            }
                            else if (keyAsTuple.Item1 is FsEntryViewModel fsEntryViewModel)
                            {
                                fsEntryViewModel.UpdateInnerItem(changed);
                                if (fsEntryViewModel is FsFileViewModel fsFileViewModel)
                                {
                                    await UpdateFileViewModelAsync(fsFileViewModel, changed);
                                }
                            }
                        }

                        NotifyPropertyChanged(nameof(EmptyViewType));
                    });
                }, QueuePolicy.Wait));
            });
        }

        private void Core_TresorStateEvent(CoreBase core, ProtoWrapper<TresorState> arg)
        {
            TaskUtilities.FireAndForgetQuietAsync(DispatcherExtensions.RunOnGuiAsync(async () =>
            {
                // A root tresor event matters fully only before the root id is known: then it
                // becomes the current tresor and its directory is loaded. Otherwise only upload
                // rights may have changed.
                if (arg.Proto.SpecialTresorType == TresorState.Types.SpecialTresorType.RootTresor)
                {
                    if (TresorId != default(TresorId))
                    {
                        NotifyPropertyChanged(nameof(CanUpload));
                        return;
                    }

                    TresorId = arg.TresorId;
                    await LoadCloudBrowserAsync();
                    return;
                }

                // Hidden tresors are never shown, matching the filter in OpenDirectoryAsync and
                // the guard in TresorStateToItem.
                if (arg.Proto.IsHidden)
                {
                    return;
                }

                var index = IndexOfItem(arg.TresorId, string.Empty, false);
                if (index >= 0)
                {
                    if (Items[index] is TresorViewModel2 tresorViewModel)
                    {
                        var oldState = tresorViewModel.TresorState;
                        tresorViewModel.TresorState = arg.Proto;
                        // Headers and the view are refreshed only when pinning, state, activity
                        // state or sync transfer group differ between the old and new state.
                        UpdateGroupHeadersVisibility(oldState.IsPinned != arg.Proto.IsPinned ||
                                                    oldState.State != arg.Proto.State ||
                                                    oldState.ActivityState != arg.Proto.ActivityState ||
                                                    oldState.SyncTransferGroupId != arg.Proto.SyncTransferGroupId);
                        return;
                    }
                }

                // Away from the root no tresor is added. If the shown tresor leaves the Normal
                // state, the browser returns to the root.
                if (!IsRoot)
                {
                    if (TresorId == arg.TresorId && arg.Proto.State != TresorState.Types.State.Normal)
                    {
                        await OpenRootAsync(null);
                    }
                    return;
                }


                // At the root an unknown tresor is appended, and the datacenter column is checked
                // again because the set of locations may have grown.
                Items.Add(TresorStateToItem(arg));
                NotifyPropertyChanged(nameof(EmptyViewType));
                UpdateMultiLocationIsActive();
            }, DispatcherPriority.ApplicationIdle));
        }

        private void Core_TresorRemovedEvent(CoreBase core, ProtoWrapper<Empty> arg)
        {
            TaskUtilities.FireAndForgetQuietAsync(DispatcherExtensions.RunOnGuiAsync(async () =>
            {
                // Removing the shown tresor leads back to the root. Otherwise its item, if
                // present, is disposed and removed.
                if (TresorId == arg.TresorId)
                {
                    await OpenRootAsync(null);
                    return;
                }

                var index = IndexOfItem(arg.TresorId, string.Empty, false);
                if (index < 0 || !(Items[index] is TresorViewModel2 tresorViewModel))
                {
                    return;
                }

                tresorViewModel.Dispose();

                Items.RemoveAt(index);
                NotifyPropertyChanged(nameof(EmptyViewType));
                UpdateMultiLocationIsActive();
            }, DispatcherPriority.ApplicationIdle));
        }

        private void Core_FileLockRemovedEvent(CoreBase core, ProtoWrapper<Empty> arg)
        {
            // Lock changes are not applied item by item here; HasLockedFile is recomputed from the
            // lock cache.
            ErrorHandlerUtils.HandleExceptions(UpdateHasLockedFile);
        }

        private void Core_FileLockStateEvent(CoreBase core, ProtoWrapper<FileLockState> arg)
        {
            ErrorHandlerUtils.HandleExceptions(UpdateHasLockedFile);
        }

        private void GlobalSyncStatusModel_AdhocSyncStatusChanged(TresorId tresorId, AdhocSyncStatus status)
        {
            ErrorHandlerUtils.HandleExceptions(() =>
            {
                // Only tresor items at the root carry adhoc sync flags; elsewhere the event is
                // ignored.
                if (!IsRoot)
                    return;

                var index = IndexOfItem(tresorId, string.Empty, false);
                if (index < 0)
                    return;

                if (!(Items[index] is TresorViewModel2 tresorViewModel))
                    return;

                tresorViewModel.AdhocSyncDownHappening = status.AdhocSyncDownHappening;
                tresorViewModel.AdhocSyncUpHappening = status.AdhocSyncUpHappening;
                tresorViewModel.AdhocSyncHappening = status.AdhocSyncHappening;
            });
        }

        private void HandleWatchError(Error error)
        {
            // Clearing the watched id makes the change handler drop further batches for this
            // location and keeps ResetStateAsync from unwatching it.
            _watchedTresorId = default(TresorId);
            TaskUtilities.FireAndForgetBackgroundAsync(_log.LogErrorAsync($"Watch error: {error.Code}"));
        }
        #endregion

        #region Header and Grouping

        private void UpdateGroupHeadersVisibility(bool hasChange)
        {
            // Adds or removes all headers at once and reports whether anything changed. A request
            // for the state that is already in place does nothing.
            bool UpdateHeaderItems(bool isAdding)
            {
                if(_areHeadersInItems == isAdding)
                {
                    return false;
                }

                _areHeadersInItems = isAdding;

                if (isAdding)
                {
                    UpdateItemsWithoutChangedEvents(() =>
                    {
                        Items.AddRange(_headers);
                    });
                }
                else
                {
                    UpdateItemsWithoutChangedEvents(() =>
                    {
                        Items.RemoveRange(_headers);
                    });
                }
                return true;
            }

            // Header rows exist only in list view at the root. Elsewhere they are removed, and the
            // caller's flag is replaced by whether a removal happened, so a refresh follows only
            // then.
            if (!_isListView || !IsRoot)
            {
                hasChange = UpdateHeaderItems(false);
            }
            else
            {
                hasChange |= UpdateHeaderItems(true);
                foreach (var header in _headers)
                {
                    // A header's GroupType is one below that of the items it introduces, so
                    // ascending GroupType sorting places it directly above them. It is visible
                    // while any item has that next value.
                    var group = header.GroupType + 1;

                    var old = header.IsVisible;
                    header.IsVisible = Items.Any(f => f.GroupType == group);
                    hasChange |= old != header.IsVisible;
                }
            }

            if (hasChange)
            {
                // Refresh re-sorts and re-filters the view so inserted headers and changed
                // visibility show up.
                CollectionViewSource.GetDefaultView(Items).Refresh();
            }
        }

        #endregion

        public void SortingChanged(CloudBrowserColumns sortBy, ListSortDirection direction)
        {
            // Applies a column-header sort choice and stores it in global data, where the
            // constructor reads it back.
            SortingBy = sortBy;
            SortDirection = direction;
            UpdateSortDescriptions();

            App.Current.Global.GlobalSpecificData.CloudBrowserSortBy = sortBy;
            App.Current.Global.GlobalSpecificData.CloudBrowserSortDirection = SortDirection;
        }

        private void UpdateSortDescriptions()
        {
            ListCollectionView v = CollectionViewSource.GetDefaultView(Items) as ListCollectionView;

            if (v.GroupDescriptions != null)
            {
                v.GroupDescriptions.Clear();

                //Ha lista nézet legyen a viewMode akkor nem kell group by
                if (IsRoot && !_isListView)
                {
                    // Grouping is live only in grouped view at the root; list view there relies on
                    // header items instead.
                    v.IsLiveGrouping = true;
                    v.GroupDescriptions.Add(new PropertyGroupDescription(
                        nameof(ICloudBrowserItemViewModel.GroupType),
                        new LocalizedEnumConverter { IsReturningDescriptionIfNoTranslationIsAvailable = true }));
                }
                else
                {
                    v.IsLiveGrouping = false;
                }
            }

            // GroupType ascending is always the first key, which keeps each group together with
            // its header row. The other columns add their own key in the chosen direction, with
            // NameSorting ascending as the tiebreak.
            v.IsLiveSorting = true;
            v.SortDescriptions.Clear();
            v.SortDescriptions.Add(new SortDescription(nameof(ICloudBrowserItemViewModel.GroupType),
                ListSortDirection.Ascending));

            switch (SortingBy)
            {
                case CloudBrowserColumns.Name:
                    // For Name the custom comparer replaces the sort descriptions, since setting
                    // CustomSort on a ListCollectionView clears them. The comparer is given the
                    // GroupType selector as well.
                    v.CustomSort = ComparerName;
                    break;
                case CloudBrowserColumns.ModificationDate:
                    // Adding a sort description clears any CustomSort left over from name sorting.
                    v.SortDescriptions.Add(new SortDescription(
                        nameof(ICloudBrowserItemViewModel.ModificationDateSorting), SortDirection));
                    v.SortDescriptions.Add(new SortDescription(
                        nameof(ICloudBrowserItemViewModel.NameSorting), ListSortDirection.Ascending));
                    break;
                case CloudBrowserColumns.Sharing:
                    v.SortDescriptions.Add(new SortDescription(
                        nameof(ICloudBrowserItemViewModel.SharingSorting), SortDirection));
                    v.SortDescriptions.Add(new SortDescription(
                        nameof(ICloudBrowserItemViewModel.NameSorting), ListSortDirection.Ascending));
                    break;
                case CloudBrowserColumns.Size:
                    v.SortDescriptions.Add(new SortDescription(
                        nameof(ICloudBrowserItemViewModel.SizeSorting), SortDirection));
                    v.SortDescriptions.Add(new SortDescription(
                        nameof(ICloudBrowserItemViewModel.NameSorting), ListSortDirection.Ascending));
                    break;
                case CloudBrowserColumns.Lock:
                    v.SortDescriptions.Add(new SortDescription(
                        nameof(ICloudBrowserItemViewModel.LockSorting), SortDirection));
                    v.SortDescriptions.Add(new SortDescription(
                        nameof(ICloudBrowserItemViewModel.NameSorting), ListSortDirection.Ascending));
                    break;
                case CloudBrowserColumns.Datacenter:
                    v.SortDescriptions.Add(new SortDescription(
                        nameof(ICloudBrowserItemViewModel.DataLocation), SortDirection));
                    v.SortDescriptions.Add(new SortDescription(
                        nameof(ICloudBrowserItemViewModel.NameSorting), ListSortDirection.Ascending));
                    break;
                default:
                    // An unknown column is logged and leaves GroupType as the only key.
                    TaskUtilities.FireAndForgetQuietAsync(App.Current.Logger.LogErrorAsync("default case"), "default case");
                    break;
            }

            v.Refresh();
        }

        #region Selection
        public void ClearSelection()
        {
            // Each item's flag is cleared and the result is broadcast once at the end, not per
            // item.
            for (int i = 0; i < Items.Count; i++)
            {
                Items[i].IsSelected = false;
            }
            UpdateSelection();
        }

        public void SelectAllItems()
        {
            for (int i = 0; i < Items.Count; i++)
            {
                Items[i].IsSelected = true;
            }
            UpdateSelection();
        }

        /// <summary>
        /// Picks the first item that can be selected, skipping items such as headers that cannot.
        /// </summary>
        public void SelectFirstItem()
        {
            if (ItemsView.Count == 0)
            {
                return;
            }

            int itemCount = ItemsView.Count;

            for (int i = 0; i < itemCount; i++)
            {
                if (!(ItemsView.GetItemAt(i) is ICloudBrowserItemViewModel item) || !item.CanBeSelected)
                {
                    continue;
                }

                // The view is walked in display order. ClearSelection runs only once a selectable
                // item is found, so a view with no selectable rows keeps its selection.
                ClearSelection();
                item.IsSelected = true;
                break;
            }
            UpdateSelection();
        }

        private void ScrollToFirstSelected()
        {
            // Scrolls to the first selected item in Items order, not display order; with nothing
            // selected nothing happens.
            var viewModel = Items.FirstOrDefault(a => a.IsSelected);
            if (viewModel == null)
            {
                return;
            }
            ScrollToItem = viewModel;
        }

        private int IndexOfFirstSelectedItem()
        {
            // The view is searched, so the index is a display position; -1 means nothing is
            // selected.
            var index = -1;
            for (int i = 0; i < ItemsView.Count; i++)
            {
                if (ItemsView.GetItemAt(i) is ICloudBrowserItemViewModel item && item.IsSelected)
                {
                    index = i;
                    break;
                }
            }

            return index;
        }

        private int IndexOfLastSelectedItem()
        {
            var index = -1;
            for (int i = ItemsView.Count - 1; i >= 0; i--)
            {
                if (ItemsView.GetItemAt(i) is ICloudBrowserItemViewModel item && item.IsSelected)
                {
                    index = i;
                    break;
                }
            }

            return index;
        }

        private void InvertSelectionOfItem(int index)
        {
            // Out-of-range indexes are ignored. Used both to deselect the trailing end when
            // shrinking a range and to re-select the current item when no neighbour can be
            // selected.
            if (index < 0 || index > ItemsView.Count - 1)
            {
                return;
            }

            if (ItemsView.GetItemAt(index) is ICloudBrowserItemViewModel item)
            {
                item.IsSelected = !item.IsSelected;
            }

            UpdateSelection();
        }

        private bool SelectNextItemOf(int index)
        {
            // Selects the nearest selectable item after index, skipping rows that cannot be
            // selected, without clearing others. It returns false at the last position. For
            // example, with rows [file, header, file] and index 0, it selects row 2.
            if (index < 0 || index > ItemsView.Count - 2)
            {
                return false;
            }

            while (index < ItemsView.Count - 1)
            {
                if (ItemsView.GetItemAt(index + 1) is ICloudBrowserItemViewModel item)
                {
                    if (item.CanBeSelected)
                    {
                        item.IsSelected = true;
                        UpdateSelection();
                        return true;
                    }

                    index++;
                }
            }

            return false;
        }

        private bool SelectPreviousItemOf(int index)
        {
            // Mirror of SelectNextItemOf that walks upwards. Index 0 has nothing above it and
            // returns false.
            if (index < 1 || index > ItemsView.Count - 1)
            {
                return false;
            }

            ItemsView.GetItemAt(index - 1);
            while (index > 0)
            {
                if (ItemsView.GetItemAt(index - 1) is ICloudBrowserItemViewModel item)
                {
                    if (item.CanBeSelected)
                    {
                        item.IsSelected = true;
                        UpdateSelection();
                        return true;
                    }

                    index--;
                }
            }

            return false;
        }

        public void SelectSinglePreviousItem()
        {
            // The move starts from the last selected item when a downward range was being built,
            // otherwise from the first selected item. The range direction is reset.
            var index = ExpandDirection == Directions.Down ? IndexOfLastSelectedItem() : IndexOfFirstSelectedItem();
            ExpandDirection = Directions.None;

            if (index == -1)
            {
                SelectFirstItem();
                return;
            }

            ClearSelection();

            // If nothing above can be selected, the just-cleared item is toggled back on, so the
            // selection stays where it was.
            if (!SelectPreviousItemOf(index))
            {
                InvertSelectionOfItem(index);
            }
        }

        public void SelectSingleNextItem()
        {
            var index = ExpandDirection == Directions.Down ? IndexOfLastSelectedItem() : IndexOfFirstSelectedItem();
            ExpandDirection = Directions.None;

            if (index == -1)
            {
                SelectFirstItem();
                return;
            }

            ClearSelection();

            // If nothing below can be selected, the just-cleared item is toggled back on.
            if (!SelectNextItemOf(index))
            {
                InvertSelectionOfItem(index);
            }
        }

        public void ExtendOrShrinkSelectionDown()
        {
            // Worked trace with rows 0 to 4 and row 2 selected. Pressing Down finds one selected
            // item, sets Down and selects row 3. Pressing Up next starts from the last selected
            // row, 3; two are selected and the direction is Down, so row 3 is toggled off and the
            // range shrinks back to row 2.
            var index = ExpandDirection == Directions.Down ? IndexOfLastSelectedItem() : IndexOfFirstSelectedItem();

            if (index == -1)
            {
                SelectFirstItem();
                return;
            }

            if (GetSelectedItemsCount() == 1)
            {
                ExpandDirection = Directions.Down;
            }

            if (ExpandDirection == Directions.Down)
            {
                SelectNextItemOf(index);
            }

            else
            {
                InvertSelectionOfItem(index);
            }
        }

        public void ExtendOrShrinkSelectionUp()
        {
            // The same scheme as ExtendOrShrinkSelectionDown, mirrored. With Up it extends from
            // the first selected item; with any other direction it toggles off the last selected
            // item.
            var index = ExpandDirection == Directions.Up ? IndexOfFirstSelectedItem() : IndexOfLastSelectedItem();

            if (index == -1)
            {
                SelectFirstItem();
                return;
            }

            if (GetSelectedItemsCount() == 1)
            {
                ExpandDirection = Directions.Up;
            }

            if (ExpandDirection == Directions.Up)
            {
                SelectPreviousItemOf(index);
            }
            else
            {
                InvertSelectionOfItem(index);
            }
        }

        private int GetSelectedItemsCount()
        {
            // Counts in the view rather than in Items; both hold the same objects, and the count
            // ignores any view filtering.
            int count = 0;
            for (var i = 0; i < ItemsView.Count; i++)
            {
                if (ItemsView.GetItemAt(i) is ICloudBrowserItemViewModel item && item.IsSelected)
                {
                    count++;
                }
            }

            return count;
        }

        #endregion

        /// <summary>
        /// Feliratkozik és leiratkozik a Items.CollectionChanged-ra miközben végrehajtja az action tartalmát
        /// ezzel biztosítva, hogy a gui újra rendere csak egyszer fusson le (a lista rendezése miatt)
        /// </summary>
        private void UpdateItemsWithoutChangedEvents(Action action)
        {
            bool r = false;
            try
            {
                Items.CollectionChanged -= Items_CollectionChanged;
                r = true;
            }
            catch
            {
                //Sajnos ez a kód nem determinisztikus, egy szál módosíthatja
            }
            // The detached handler misses every change made by the action, so callers refresh
            // headers afterwards, as OpenDirectoryAsync and UpdateGroupHeadersVisibility do.
            action?.Invoke();
            try
            {
                if (r)
                {
                    Items.CollectionChanged += Items_CollectionChanged;
                }
            }
            catch
            {
                //Sajnos ez a kód nem determinisztikus, egy szál módosíthatja
            }
        }

        private void UpdateColumnWidth()
        {
            // The datacenter and lock columns collapse to 0 when unused. Name takes the remaining
            // width, but at least NameColumnWidth, and then ScrollbarWidth is subtracted. For
            // example, if the total is 900 and the visible fixed columns sum to 500, Name gets
            // max(400, NameColumnWidth) minus ScrollbarWidth.
            ColumnWidthDataCenter = IsMultiLocationActive ? ConstCloudBrowser.DataCenterColumnWidth : 0;
            ColumnWidthLock = HasLockedFile ? ConstCloudBrowser.LockColumnWidth : 0;
            ColumnWidthSharing = ConstCloudBrowser.SharingColumnWidth;
            ColumnWidthModification = ConstCloudBrowser.ModificationColumn;
            ColumnWidthSize = ConstCloudBrowser.SizeColumnWidth;
            ColumnWidthName = Math.Max(ColumnWidthAll - ColumnWidthDataCenter - ColumnWidthLock - ConstCloudBrowser.ModificationColumn -
                ConstCloudBrowser.SharingColumnWidth - ConstCloudBrowser.SizeColumnWidth, ConstCloudBrowser.NameColumnWidth) - ConstCloudBrowser.ScrollbarWidth;
        }

        public void UpdateMultiLocationIsActive()
        {
            if (!IsRoot)
            {
                IsMultiLocationActive = false;
                UpdateColumnWidth();
                return;
            }

            // Counts distinct datacenter ids across cached tresors, ignoring the empty id. For
            // example, ids {"", "x", "y"} leave two entries, so the column is shown; away from the
            // root it is always hidden.
            var multiLocationElements = _coreService.Cache.Tresors.Values.Select(x => x.Proto.DatacenterId).Distinct()
                .ToList();
            multiLocationElements.Remove(String.Empty);

            IsMultiLocationActive = multiLocationElements.Count > 1;

            UpdateColumnWidth();
        }

        /// <summary>
        /// Beállítja
        /// </summary>
        public bool SetDropHoverOnItemAndReturnChanged(ICloudBrowserItemViewModel item)
        {
            // Returns false when the item is already hovered, so callers can skip redundant work.
            // Otherwise every hover flag is cleared, and the item is marked only if its tresor is
            // cached and editable. The result is true even for a null item or a read-only target.
            if (item != null && item.IsDropHovered)
            {
                return false;
            }

            foreach (var i in Items)
            {
                i.IsDropHovered = false;
            }

            if (item != null && _coreService.Cache.Tresors.ContainsKey(item.TresorId))
            {
                item.IsDropHovered = _coreService.Cache.Tresors[item.TresorId].Proto.CanEdit;
            }

            return true;
        }

        /// <summary>
        /// Ugrás az első azonos hanggal kezdődő elemhez
        /// </summary>
        public void JumpToChar(char c)
        {
            // Names are sorted and the first one starting with the typed character, ignoring case,
            // is taken. The first item carrying exactly that name is then selected alone and
            // scrolled to; with no match, the selection is unchanged.
            List<string> nameItems = Items.Select(x => x.NameSorting).ToList();
            nameItems.Sort();

            string nameItem =
                nameItems.FirstOrDefault(x => x.StartsWith(c.ToString(), StringComparison.OrdinalIgnoreCase));
            if (nameItem == null)
            {
                return;
            }

            var itemToSelect = Items.FirstOrDefault(x => x.NameSorting.Equals(nameItem));
            if (itemToSelect == null)
            {
                return;
            }

            ClearSelection();
            itemToSelect.IsSelected = true;
            ScrollToItem = itemToSelect;
            UpdateSelection();
        }

        #region Create folder handlers

        private void CloseFolderCreation(bool isCanceled)
        {
            // Removes the placeholder row, if there is one, and logs whether it was a tresor and
            // whether the user cancelled. Without a placeholder nothing is logged.
            var folderItem = Items.SingleOrDefault(x => x is CreateFolderViewModel);
            if (folderItem == null)
            {
                return;
            }

            var isTresor = folderItem is CreateTresorViewModel;
            Items.Remove(folderItem);

            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.NewFolderFinished, new Dictionary<string, string>
            {
                { "is_tresor", isTresor.ToMetricsBool() },
                { "is_canceled", isCanceled.ToMetricsBool() }
            });
        }
        #endregion

        #region Item helpers

        private void HighlightItems(List<string> itemsToHighlight, bool isTrash)
        {
            if (itemsToHighlight == null || itemsToHighlight.IsEmpty())
            {
                return;
            }

            try
            {
                // Selects each named item of the current tresor with the given trash flag and
                // scrolls to the first, adding to any existing selection. A name that is not found
                // yields index -1, the indexer then throws, and the catch logs instead.
                var indexes = itemsToHighlight.Select(item => IndexOfItem(TresorId, item, isTrash)).ToList();
                foreach (var item in indexes.Select(index => Items[index]))
                {
                    item.IsSelected = true;
                }

                ScrollToItem = Items[indexes[0]];
                UpdateSelection();
            }
            catch
            {
                TaskUtilities.FireAndForgetQuietAsync(App.Current.Logger.LogAsync("Failed to highlight items"));
            }
        }

        private void HighlightTresor(TresorId tresorId)
        {
            if (!IsRoot)
            {
                return;
            }

            // At the root, items of this tresor are selected and scrolled to, and every other item
            // is deselected.
            for (int i = 0; i < Items.Count; i++)
            {
                var item = Items[i];
                if (item.TresorId == tresorId)
                {
                    item.IsSelected = true;
                    ScrollToItem = item;
                }
                else
                {
                    item.IsSelected = false;
                }
            }
        }

        private async Task HighlightTresorAsync(TresorId tresorId)
        {
            if (!IsRoot)
            {
                return;
            }

            // Polls up to 100 times, 100 ms apart, which is about ten seconds, because the tresor
            // item may only be added later by Core_TresorStateEvent. It stops at the first
            // selectable match and does not deselect other items.
            for (int i = 0; i < 100; i++)
            {
                var itemIndex = IndexOfItem(tresorId, string.Empty, false);
                if (itemIndex >= 0)
                {
                    if (Items[itemIndex] is TresorViewModel2 tresor && tresor.CanBeSelected)
                    {
                        tresor.IsSelected = true;
                        ScrollToItem = tresor;
                        break;
                    }
                }

                await Task.Delay(100);
            }
        }

        private int IndexOfItem(TresorId tresorId, string name, bool isTrash)
        {
            for (int i = 0; i < Items.Count; i++)
            {
                var item = Items[i];
                if (item is CreateFolderViewModel)
                {
                    continue;
                }

                // Tresor items match on tresor id with an empty name, and entries on tresor, exact
                // ordinal name and trash flag. Placeholder rows never match, and -1 means the item
                // is absent.
                var compareName = item is TresorViewModel2 ? string.Empty : item.Name;
                if (item.TresorId == tresorId && compareName.Equals(name) && item.IsTrash == isTrash)
                {
                    return i;
                }
            }

            return -1;
        }

        private static ICloudBrowserItemViewModel TresorStateToItem(ProtoWrapper<TresorState> tresor)
        {
            // Callers filter out hidden tresors first; a hidden one reaching this point throws.
            if (tresor.Proto.IsHidden)
                throw new ArgumentException("Hidden tresors should not be converted to view model", nameof(tresor));

            return new TresorViewModel2(tresor);
        }

        private ICloudBrowserItemViewModel DirectoryChildToItem(DirectoryChild directoryChild)
        {
            if (directoryChild.IsDirectory)
            {
                // The child is created with the current tresor and path as its parent location.
                return new FsDirectoryViewModel(TresorId, RelPath, directoryChild.ToRelPathInfo());
            }

            return new FsFileViewModel(TresorId, RelPath, directoryChild.ToRelPathInfo(), false);
        }

        private ICloudBrowserItemViewModel RelPathInfoToItem(RelPathInfo relPathInfo)
        {
            if (relPathInfo.IsDirectory)
            {
                // Same mapping as DirectoryChildToItem, for entries arriving in change batches.
                return new FsDirectoryViewModel(TresorId, RelPath, relPathInfo);
            }

            return new FsFileViewModel(TresorId, RelPath, relPathInfo, false);
        }

        private void UpdateHasLockedFile()
        {
            // True when a cached lock is in the current tresor and its parent path equals RelPath,
            // meaning a lock on a direct child of the shown directory. The lock column width
            // follows.
            HasLockedFile = _coreService.Cache.Locks.Any(x => x.Value.TresorId == TresorId && RelPathUtils.GetParentRelPathOrEmpty(x.Value.Proto.RelPath).Equals(RelPath));
            UpdateColumnWidth();
        }

        private async Task UpdateFileViewModelAsync(FsFileViewModel fsFileViewModel, RelPathInfo change)
        {
            // Queues the thumbnail, then reconciles the lock info. A non-zero FileLockId on an
            // unlocked item fetches the lock state and sets a locker; a zero id on a locked item
            // clears it. Any other combination leaves the locker as it is.
            AddItemToThumbnailLoadQueue(fsFileViewModel);

            if (!fsFileViewModel.IsLocked && change.FileLockId != 0)
            {
                (await _coreService.Core.GetFileLockStateAsync(change.FileLockIdWrapper, TresorId))
                    .Handle(state => fsFileViewModel.Locker = new LockerViewModel(state));
                fsFileViewModel.UpdateLockerInfo();
            }
            else if (fsFileViewModel.IsLocked && change.FileLockId == 0)
            {
                fsFileViewModel.Locker = null;
                fsFileViewModel.UpdateLockerInfo();
            }
        }
        #endregion

        #region Specific cases
        public bool IsInMultiFileAutoDeletionLink()
        {
            // True only at the top level of the temporary uploads tresor, meaning fewer than two
            // path elements, with more than one item, all of them in the File group.
            if (!_coreService.Cache.Tresors.TryGetValue(TresorId, out var tresor) ||
                tresor.Proto.SpecialTresorType != TresorState.Types.SpecialTresorType.TemporaryUploadTresor ||
                RelPathUtils.GetAllRelPathElements(RelPath).Count >= 2)
            {
                return false;
            }

            if (Items.Count > 1)
            {
                return Items.All(x => x.GroupType == CloudBrowserGroupType.File);
            }

            return false;
        }

        #endregion

        #region Thumbnails
        private void AddItemToThumbnailLoadQueue(FsFileViewModel fsFileViewModel)
        {
            ErrorHandlerUtils.HandleExceptions(() =>
            {
                lock (_thumbnailLock)
                {
                    _thumbnailsQueue.Enqueue(fsFileViewModel);
                }

                // The event is set outside the lock; the worker only needs to wake and then reads
                // the queue under the lock.
                _thumbnailEvent.Set();
            });
        }

        public void SetCurrentVisibleItems(List<ICloudBrowserItemViewModel> visibleItems)
        {
            // Replaces the priority queue with the visible files. The event is not set here, so
            // these files are served when the worker next wakes, or at once if it is already
            // draining.
            lock (_thumbnailLock)
            {
                _thumbnailsVisibleItemsQueue.Clear();

                foreach (var item in visibleItems.OfType<FsFileViewModel>().ToList())
                {
                    _thumbnailsVisibleItemsQueue.Enqueue(item);
                }
            }
        }
        private void ClearThumbnailLoadingQueue()
        {
            // Called on every reset, so thumbnails of the previous location are not loaded after
            // leaving it.
            lock (_thumbnailLock)
            {
                _thumbnailsQueue.Clear();
                _thumbnailsVisibleItemsQueue.Clear();
            }
        }

        private FsFileViewModel GetNextFileToLoadThumbnail()
        {
            lock (_thumbnailLock)
            {
                // Visible items first, then the general queue. Null means both are empty, which
                // ends the worker's drain loop.
                if (_thumbnailsVisibleItemsQueue.Count > 0)
                {
                    return _thumbnailsVisibleItemsQueue.Dequeue();
                }

                if (_thumbnailsQueue.Count > 0)
                {
                    return _thumbnailsQueue.Dequeue();
                }

            }

            return null;
        }
        private void ThumbnailWork()
        {
            while (true)
            {
                // Waits for a signal, resets it and then drains both queues one file at a time. A
                // signal that arrives during the drain makes the next Wait return at once, so no
                // enqueued file is missed.
                _thumbnailEvent.Wait();
                _thumbnailEvent.Reset();
                if (_isDisposed)
                {
                    return;
                }

                while (true)
                {
                    try
                    {
                        var item = GetNextFileToLoadThumbnail();
                        if (item == null)
                        {
                            break;
                        }

                        // Each load is waited on through AsSync before the next file. An exception
                        // for one file is logged and the loop moves on to the next one.
                        item.LoadThumbnailAsync().AsSync();
                        Thread.Yield();
                    }
                    catch (Exception e)
                    {
                        TaskUtilities.FireAndForgetQuietAsync(_log.LogErrorAsync("Thumbnail exception", e));
                    }
                }
            }
        }
        #endregion
    }
}
