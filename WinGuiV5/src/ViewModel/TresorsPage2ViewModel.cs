/*
 * Backs the tresor browser page: it lists tresors, subfolder containers or a directory's children
 * in Items, keeps them current from core events, and drives selection, sorting, grouping and
 * thumbnail loading. Navigation runs through OpenDirectoryInnerAsync, which sets State, tears down
 * the previous listing in ResetStateAsync, fills Items and then loads and watches the directory in
 * LoadCloudBrowserAsync. Core and sync events are subscribed in the constructor and removed in
 * Dispose, while messenger handlers live only between OnNavigatedTo and OnNavigatedFrom. A
 * background loop fed by two locked queues loads file thumbnails, serving items reported as
 * visible first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Converters;
using WinGuiV5.Metrics.Engage;
using WinGuiV5.Model;
using WinGuiV5.Model.Commands;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.MessengerMessages;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Utilities.CollectionExtensions;
using WinGuiV5.Utilities.Observables;
using WinGuiV5.View.Components;
using WinGuiV5.ViewModel.CloudItemViewModels;
using WinGuiV5.ViewModel.Search.ViewModel;
using WinGuiV5.ViewModel.Share.Refactor;
using WinGuiV5.ViewModel.Share.Subfolder;
using WinGuiV5.ViewModel.WhatsNew;
using WinGuiV5.Windows.SelectedContents;
using GalaSoft.MvvmLight.Ioc;
using static WinGuiV5.Metrics.Engage.EngageMetrics.Types;
using TresorId = Zenlavo.AsyncCore.ManagedWrapper.TresorId;
using PathUtilities = WinGuiV5.Utilities.PathUtilities;

namespace WinGuiV5.ViewModel;

public sealed class TresorsPage2ViewModel : ViewModelBase, IDisposable
{
    /// <summary>
    /// Set once the VisibleSubfolderHierarchyInfoViewModel dialog has been shown, so
    /// OnTresorStateChanged_VshAsync opens it at most once per instance of this view model.
    /// </summary>
    private bool _wasVshInfoModalShown;
    
    /// <summary>
    /// Read from the app's global data in the constructor; when true, OnTresorStateChanged_VshAsync
    /// still records the container as ignored but skips the info dialog.
    /// </summary>
    private readonly bool _isFirstStart;
    
    private readonly ICoreService _coreService;
    private readonly ITresorService _tresorService;
    private readonly GlobalSelectedSkeleton _globalSelected;
    private readonly ILogger _log;
    private readonly ICloudBrowserService _cloudBrowserService;
    private readonly UserSessionLogger _metricsLogger;
    private readonly IToastManager _toastManager;
    private readonly IDialogService _dialogService;
    private readonly INavigationService _navigationService;
    private readonly GlobalData _globalData;
    
    /// <summary>
    /// Ids of tresors seen in the Waiting state. OnTresorStateChanged_VshAsync removes an id when
    /// that tresor reaches Loaded, which is how a tresor that just finished accepting is told apart
    /// from one that was already loaded.
    /// </summary>
    private readonly HashSet<TresorId> _invitationTresorIds = new();

    /// <summary>
    /// Long-running loop in ThumbnailWork, started in the constructor. It sleeps on _thumbnailEvent
    /// and returns once Dispose has set _isDisposed and signalled the event.
    /// </summary>
    private readonly Task _thumbnailLoadingTask;
    /// <summary>
    /// General backlog of files whose thumbnails still need loading, filled by
    /// AddItemToThumbnailLoadQueue; it is served only while _thumbnailsVisibleItemsQueue is empty.
    /// </summary>
    private readonly Queue<FsFileViewModel> _thumbnailsQueue = new();
    /// <summary>
    /// Files currently on screen, replaced wholesale by SetCurrentVisibleItems;
    /// GetNextFileToLoadThumbnail drains this queue before the backlog.
    /// </summary>
    private readonly Queue<FsFileViewModel> _thumbnailsVisibleItemsQueue = new();
    /// <summary>
    /// Wakes the thumbnail loop. The loop resets it right after waking, so a Set that arrives while
    /// a drain is running makes the next Wait return at once.
    /// </summary>
    private readonly ManualResetEventSlim _thumbnailEvent = new(false);
    /// <summary>
    /// Guards both thumbnail queues, which are written from the GUI thread and core event handlers
    /// and read by the thumbnail loop.
    /// </summary>
    private readonly object _thumbnailLock = new();

    private ListViewMode _viewMode;
    /// <summary>
    /// Tresor whose directory the core is currently watching; default means nothing is watched.
    /// LoadCloudBrowserAsync sets it, HandleWatchError clears it, and ResetStateAsync unwatches and
    /// clears it.
    /// </summary>
    private TresorId _watchedTresorId;

    private CloudBrowserState _state;
    private CloudBrowserFilteringType _cloudBrowserFilteringType;
    private ICloudBrowserHostDirectoryViewModel? _directoryViewModel;
    private CloudBrowserColumns _sortingBy;
    private ListSortDirection _sortDirection;
    private bool _isLoading;
    private bool _hasLockedFile;
    private bool _isMultiLocationActive;
    private bool _hasTransferredTresor;
    private double _columnWidthAll;
    private double _columnWidthDataCenter;
    private double _columnWidthLock;
    private double _columnWidthSharing;
    private double _columnWidthModification;
    private double _columnWidthSize;
    private double _columnWidthName;
    private double _columnWidthTransferredFrom;
    private bool _isLockPopupVisible;
    private ICloudBrowserItemViewModel? _scrollToItem;
    private ICloudBrowserContextViewModel? _context;
    private Directions _expandDirection;
    private bool _isV3TresorCreationForced;
    private ICommand _toggleViewMode;

    public event Action<CloudBrowserState>? NavigationFinished;

    public GlobalData GlobalData => App.Current.Global.GlobalSpecificData;

    public PlaceHolderCloudBrowserItemViewModel PlaceHolderNewFolderType { get; } = new(true);
    public PlaceHolderCloudBrowserItemViewModel PlaceHolderOldFolderType { get; } = new(false);

    public CloudBrowserState State
    {
        get => _state;
        private set
        {
            if (_state == value)
            {
                return;
            }

            _state = value;
            // TresorId, RelPath, IsTrash, IsRoot and the other members raised here are computed
            // from State and have no change events of their own, so each is re-announced whenever
            // State is replaced.
            NotifyPropertyChanged(nameof(TresorId));
            NotifyPropertyChanged(nameof(CanCreateFolder));
            NotifyPropertyChanged(nameof(RelPath));
            NotifyPropertyChanged(nameof(IsTrashInner));
            NotifyPropertyChanged(nameof(IsTrash));
            NotifyPropertyChanged(nameof(IsRoot));
            NotifyPropertyChanged(nameof(OpenEngageRoomsVisible));
            NotifyPropertyChanged(nameof(CanNavigateUp));
            NotifyPropertyChanged(nameof(IsUploadVisible));
            NotifyPropertyChanged(nameof(State));
        }    
    }

    public TresorId TresorId =>
        State.TresorId;

    public string RelPath =>
        State.RelPath ?? string.Empty;

    private bool IsTrashInner =>
        State.IsTrash;

    public CloudBrowserFilteringType CloudBrowserFilteringType
    {
        get
        {
            return _cloudBrowserFilteringType;
        }

        set
        {
            if (_cloudBrowserFilteringType == value)
            {
                return;
            }

            // Changing the filter only re-announces the dependent properties; Items is not rebuilt
            // here. The filter takes effect the next time OpenDirectoryInnerAsync builds the root
            // listing.
            _cloudBrowserFilteringType = value;
            NotifyPropertyChanged(nameof(IsEngageRooms));
            NotifyPropertyChanged(nameof(OpenEngageRoomsVisible));
            NotifyPropertyChanged(nameof(IsUploadVisible));
            NotifyPropertyChanged(nameof(HeaderText));
            NotifyPropertyChanged(nameof(CloudBrowserFilteringType));
        }
    }

    public bool IsEngageRooms => CloudBrowserFilteringType == CloudBrowserFilteringType.EngageRooms;

    /// <summary>
    /// The Engage-rooms button shows only on the root page while the filter is EngageRooms.
    /// </summary>
    public bool OpenEngageRoomsVisible => IsEngageRooms && IsRoot;

    public bool IsTrash
    {
        get => IsTrashInner;
        set
        {
            if (IsTrash == value)
            {
                return;
            }

            // Setting IsTrash navigates: a copy of State with the new flag is opened in the
            // background. The getter reads State, so it only returns the new value once
            // OpenDirectoryInnerAsync assigns that state, and the State setter raises IsTrash
            // again at that point.
            var newState = CloudBrowserState.CreateWithIsTrash(State, value);
#pragma warning disable 4014
            TaskUtilities.FireAndForgetQuietAsync(
                OpenDirectoryAsync(newState));
#pragma warning restore 4014
            NotifyPropertyChanged(nameof(IsTrash));
        }
    }

    public ICloudBrowserHostDirectoryViewModel? ActualDirectoryViewModel
    {
        get => _directoryViewModel;
        private set
        {
            if (Equals(_directoryViewModel, value))
            {
                return;
            }

            _directoryViewModel = value;
            
            // CanUpload, IsActualDirectoryInTemporaryUploads and IsUploadVisible all read the
            // current directory view model, so they are raised whenever it is replaced.
            NotifyPropertyChanged(nameof(CanUpload));
            NotifyPropertyChanged(nameof(IsActualDirectoryInTemporaryUploads));
            NotifyPropertyChanged(nameof(IsUploadVisible));
            NotifyPropertyChanged(nameof(ActualDirectoryViewModel));
        }
    }

    public bool IsRoot =>
        State.IsRoot;

    public CloudBrowserColumns SortingBy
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
            // ComparerName is looked up by SortDirection, so it is raised together with the
            // direction.
            NotifyPropertyChanged(nameof(ComparerName));
            NotifyPropertyChanged(nameof(SortDirection));
        }
    }

    public bool IsLoading
    {
        get => _isLoading;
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

    /// <summary>
    /// HasAnyOldType and HasAnyNewType scan Items on every read; code that adds or removes tresors,
    /// create rows or placeholders raises them afterwards.
    /// </summary>
    public bool HasAnyOldType =>
        Items.Any(model => model.GroupType == CloudBrowserGroupType.FolderOldType);

    public bool HasAnyNewType =>
        Items.Any(model => model.GroupType == CloudBrowserGroupType.FolderNewType);

    public ICommand ClickEmptyNewTypeCommand { get; }

    public ICommand ClickEmptyOldTypeCommand { get; }

    public WinGuiV5.ViewModel.Search.ViewModel.SearchViewModel SearchViewModel { get; }

    public ListViewMode ViewMode
    {
        get => _viewMode;
        private set
        {
            if (_viewMode == value)
            {
                return;
            }

            _viewMode = value;
            NotifyPropertyChanged(nameof(ViewMode));
            // Persists the layout as a bool, true for List and false for Icons; the constructor
            // reads it back to restore ViewMode. Sorting and placeholders are rebuilt because both
            // depend on the layout.
            GlobalData.CloudBrowserViewModeList = _viewMode == ListViewMode.List;
            UpdateSortDescriptions();
            UpdateGroupHeadersVisibility();
        }
    }

    public bool CanNavigateUp => !IsRoot;
    public bool CanCreateFolder
    {
        get
        {
            // On the root page a new tresor can always be started. Elsewhere the open tresor must
            // be in the cache and allow editing, so a tresor missing from the cache gives false.
            return IsRoot || (_coreService.Cache.Tresors.TryGetValue(TresorId, out var tresorState) && tresorState.Proto.CanEdit);
        }
    }

    private IComparer? ComparerName =>
        comparerNameDict[SortDirection];

    /// <summary>
    /// These selectors hand AlphanumComparator the item's sortable name, its group as an int and
    /// its IsFirstSorting flag.
    /// </summary>
    private static readonly Func<ICloudBrowserItemViewModel, string> SelectorString = item => item.NameSorting;
    private static readonly Func<ICloudBrowserItemViewModel, int> SelectorType = item => (int)item.GroupType;
    private static readonly Func<ICloudBrowserItemViewModel, bool> SelectorIsFirst = item => item.IsFirstSorting;

    /// <summary>
    /// One comparer per direction, built once per instance; UpdateSortDescriptions installs the one
    /// for SortDirection as CustomSort when sorting by name.
    /// </summary>
    private readonly Dictionary<ListSortDirection, IComparer?> comparerNameDict =
        new Dictionary<ListSortDirection, IComparer?>()
        {
            {
                ListSortDirection.Ascending,
                new AlphanumComparator<ICloudBrowserItemViewModel>(SelectorString, SelectorType, SelectorIsFirst, ListSortDirection.Ascending)
            },
            {
                ListSortDirection.Descending,
                new AlphanumComparator<ICloudBrowserItemViewModel>(SelectorString, SelectorType, SelectorIsFirst, ListSortDirection.Descending)
            }
        };

    /// <summary>
    /// False while ActualDirectoryViewModel is null; otherwise the directory's tresor must be
    /// cached and editable.
    /// </summary>
    public bool CanUpload =>
        ActualDirectoryViewModel != null &&
        _coreService.Cache.Tresors.ContainsKey(ActualDirectoryViewModel.TresorId) &&
        _coreService.Cache.Tresors[ActualDirectoryViewModel.TresorId].Proto.CanEdit;

    public bool HasLockedFile
    {
        get => _hasLockedFile;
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

    public bool IsMultiLocationActive
    {
        get => _isMultiLocationActive;
        private set
        {
            if (_isMultiLocationActive == value)
            {
                return;
            }

            _isMultiLocationActive = value;
            NotifyPropertyChanged(nameof(IsMultiLocationActive));
        }
    }

    public bool HasTransferredTresor
    {
        get => _hasTransferredTresor;
        private set
        {
            if (_hasTransferredTresor == value)
            {
                return;
            }

            _hasTransferredTresor = value;
            NotifyPropertyChanged(nameof(HasTransferredTresor));
        }
    }

    /// <summary>
    /// True only when the current directory's tresor is cached with SpecialTresorType Temp;
    /// NavigateUpAsync uses it to leave such a tresor for the Links page.
    /// </summary>
    public bool IsActualDirectoryInTemporaryUploads =>
        ActualDirectoryViewModel != null &&
        _coreService.Cache.Tresors.ContainsKey(ActualDirectoryViewModel.TresorId) &&
        _coreService.Cache.Tresors[ActualDirectoryViewModel.TresorId].Proto.SpecialTresorType == TresorState.Types.SpecialTresorType.Temp;

    public bool IsUploadVisible
    {
        get
        {
            // No upload is offered on the Engage-rooms root; everywhere else the directory view
            // model's AreEditActionsVisible decides, and with no directory view model the answer
            // is false.
            if (IsEngageRooms && IsRoot)
            {
                return false;
            }

            return ActualDirectoryViewModel?.AreEditActionsVisible ?? false;
        }
    }

    public double ColumnWidthAll
    {
        get => _columnWidthAll;
        set
        {
            if (_columnWidthAll == value)
            {
                return;
            }

            _columnWidthAll = value;
            NotifyPropertyChanged(nameof(ColumnWidthAll));
        }
    }

    public double ColumnWidthDataCenter
    {
        get => _columnWidthDataCenter;
        set
        {
            if (_columnWidthDataCenter == value)
            {
                return;
            }

            _columnWidthDataCenter = value;
            NotifyPropertyChanged(nameof(ColumnWidthDataCenter));
        }
    }

    public double ColumnWidthLock
    {
        get => _columnWidthLock;
        set
        {
            if (_columnWidthLock == value)
            {
                return;
            }

            _columnWidthLock = value;
            NotifyPropertyChanged(nameof(ColumnWidthLock));
        }
    }

    public double ColumnWidthSharing
    {
        get => _columnWidthSharing;
        set
        {
            if (_columnWidthSharing == value)
            {
                return;
            }

            _columnWidthSharing = value;
            NotifyPropertyChanged(nameof(ColumnWidthSharing));
        }
    }

    public double ColumnWidthModification
    {
        get => _columnWidthModification;
        set
        {
            if (_columnWidthModification == value)
            {
                return;
            }

            _columnWidthModification = value;
            NotifyPropertyChanged(nameof(ColumnWidthModification));
        }
    }

    public double ColumnWidthSize
    {
        get => _columnWidthSize;
        set
        {
            if (_columnWidthSize == value)
            {
                return;
            }

            _columnWidthSize = value;
            NotifyPropertyChanged(nameof(ColumnWidthSize));
        }
    }

    public double ColumnWidthName
    {
        get => _columnWidthName;
        set
        {
            if (_columnWidthName == value)
            {
                return;
            }

            _columnWidthName = value;
            NotifyPropertyChanged(nameof(ColumnWidthName));
        }
    }

    public double ColumnWidthTransferredFrom
    {
        get => _columnWidthTransferredFrom;
        set
        {
            if (_columnWidthTransferredFrom == value)
            {
                return;
            }

            _columnWidthTransferredFrom = value;
            NotifyPropertyChanged(nameof(ColumnWidthTransferredFrom));
        }
    }

    public bool IsLockPopupVisible
    {
        get => _isLockPopupVisible;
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

    public ObservableCollectionFast<ICloudBrowserItemViewModel> Items { get; }

    /// <summary>
    /// Directory change batches from Core_DirectoryChildrenChangeEvent are queued here.
    /// ResetStateAsync swaps in a fresh queue on every navigation and disposes the old one.
    /// </summary>
    private AsyncQueue _dircetoryChildrenChangeQueue = new(1, 1);
    private readonly object _folderStructureChangesLock = new();
    /// <summary>
    /// Folder structure changes already offered to the user, guarded by _folderStructureChangesLock
    /// so a repeated userspace event doesn't show the same change twice.
    /// </summary>
    private readonly HashSet<FolderStructureChangesViewModel.FolderStructureChangeItem> _alreadyShownFolderStructureChanges = new();
    
    public ICloudBrowserItemViewModel? ScrollToItem
    {
        get => _scrollToItem;
        private set
        {
            if (Equals(_scrollToItem, value))
            {
                return;
            }

            // The setter acts as a one-shot pulse: after raising the change with the item it sets
            // itself back to null, which raises again and stops at the null check. The view sees
            // each request once, and the same item can be requested again later because the Equals
            // guard no longer matches.
            _scrollToItem = value;
            NotifyPropertyChanged(nameof(ScrollToItem));

            if (_scrollToItem == null)
            {
                return;
            }

            ScrollToItem = null;
        }
    }

    public MainWindowViewModel MainWindowVm { get; }

    public ICommand NavigateUpCommand { get; }

    public ICommand OpenRootCommand { get; }

    public ICommand OpenInEngageCommand { get; }

    public ICommand CreateFolderCommand { get; }

    public ICommand SizeChangedCommand { get; }

    public ICommand LoadedCommand { get; }

    public ICommand OpenSettingsCommand { get; }

    public ICommand LockPopupShowCommand { get; }

    public ICommand NavigateInHistoryCommand { get; }
    private CloudBrowserHistory History { get; }

    public ICommand ToggleViewMode
    {
        get => _toggleViewMode;
        set
        {
            if (Equals(_toggleViewMode, value))
            {
                return;
            }

            _toggleViewMode = value;
            NotifyPropertyChanged(nameof(ToggleViewMode));
        }
    }

    public ICommand OpenLinksTabCommand { get; }

    public ICloudBrowserContextViewModel? Context
    {
        get => _context;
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
            // Precedence, e.g. with no items and IsLoading false: a network error in Context gives
            // NetworkError, a Context with CanEdit false gives Reader, any other Context gives
            // Normal, and no Context at all still gives Loading.
            if (Items.IsNotEmpty())
            {
                return CloudBrowserEmptyViewType.None;
            }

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

            return Context != null
                ? CloudBrowserEmptyViewType.Normal
                : CloudBrowserEmptyViewType.Loading;
        }
    }

    public bool IsNetworkError =>
        Context?.IsNetworkError ?? false;

    /// <summary>
    /// Edits count as allowed until a context exists.
    /// </summary>
    public bool CanEdit =>
        Context?.CanEdit ?? true;

    /// <summary>
    /// WPF default view over Items, sorted and grouped by UpdateSortDescriptions. The keyboard
    /// selection methods index into this view so they follow on-screen order instead of the order
    /// of Items.
    /// </summary>
    private ListCollectionView ItemsView =>
        (ListCollectionView)CollectionViewSource.GetDefaultView(Items);

    /// <summary>
    /// Records which way a keyboard range selection is growing; single-step moves reset it to None.
    /// </summary>
    public enum Directions
    {
        None,
        Up,
        Down
    }

    public Directions ExpandDirection
    {
        get => _expandDirection;
        set
        {
            if (_expandDirection == value)
            {
                return;
            }

            _expandDirection = value;
            NotifyPropertyChanged(nameof(ExpandDirection));
        }
    }

    public bool IsV3TresorCreationForced
    {
        get => _isV3TresorCreationForced;
        private set
        {
            if (_isV3TresorCreationForced == value)
            {
                return;
            }

            _isV3TresorCreationForced = value;
            NotifyPropertyChanged(nameof(IsV3TresorCreationForced));
        }
    }

    public string HeaderText
    {
        get
        {
            if (!IsEngageRooms)
            {
                return Resources.MainWindow_Navigation_Tresors;
            }

            return Resources.Engage_Header;
        }
    }

    public TresorsPage2ViewModel(ICoreService coreService, ITresorService tresorService, IMainService mainService, ILogger log, ICloudBrowserService cloudBrowserService, UserSessionLogger metricsLogger, IToastManager toastManager, IDialogService dialogService, INavigationService navigationService)
    {
        _coreService = coreService;
        _tresorService = tresorService;
        _log = log;
        _cloudBrowserService = cloudBrowserService;
        _metricsLogger = metricsLogger;
        _toastManager = toastManager;
        _dialogService = dialogService;
        _navigationService = navigationService;
        // The thumbnail loop is started first; it blocks on _thumbnailEvent until a file is queued
        // or Dispose signals it.
        _thumbnailLoadingTask = new Task(ThumbnailWork);
        _thumbnailLoadingTask.Start();
        _globalData = App.Current.Global.GlobalSpecificData;
        _isFirstStart = App.Current.Global.IsFirstStart;

        // Initial state with the default tresor id; a real listing comes from OnNavigatedToAsync,
        // or from Core_TresorStateEvent adopting the root tresor id once it reports Loaded.
        State = new CloudBrowserState(default(TresorId), null, false);

        History = new CloudBrowserHistory();
        
        SearchViewModel = IocExtensions.GetNewInstance<WinGuiV5.ViewModel.Search.ViewModel.SearchViewModel>(SimpleIoc.Default);

        ClickEmptyOldTypeCommand = new AsyncDelegateCommand(async _ =>
        {
            // The empty-view buttons skip the chooser dialog: they always create a tresor, of the
            // old type here and of the new type below.
            await CreateFolderAsync(MetricsSource.Empty, true, false);
        });
            
        ClickEmptyNewTypeCommand = new AsyncDelegateCommand(async _ =>
        {
            await CreateFolderAsync(MetricsSource.Empty, true, true);
        });
        
        // Items is created before the first call that reaches UpdateSortDescriptions or
        // UpdateGroupHeadersVisibility, both of which read it.
        Items = new ObservableCollectionFast<ICloudBrowserItemViewModel>();
        SortingBy = GlobalData.CloudBrowserSortBy;
        SortDirection = GlobalData.CloudBrowserSortDirection;

        IsV3TresorCreationForced = _coreService.Cache.UserspaceState.IsV3TresorCreationForced;
        // The raw userspace flag is applied first, then UpdateV3TresorCreationForced may clear it
        // again when loaded V2 tresors exist.
        UpdateV3TresorCreationForced(_coreService.Cache.UserspaceState);

        UpdateSortDescriptions();

        SearchViewModel.IsActiveChanged += SearchIsActiveChanged;
        
        // Each subscription here is removed in Dispose. TresorAddedEvent shares the state handler,
        // and FileLockAddedEvent shares the lock state handler.
        _coreService.Core.DirectoryChildrenChangeEvent += Core_DirectoryChildrenChangeEvent;
        _coreService.Core.TresorStateEvent += Core_TresorStateEvent;
        _coreService.Core.TresorAddedEvent += Core_TresorStateEvent;
        _coreService.Core.TresorRemovedEvent += Core_TresorRemovedEvent;
        _coreService.Core.UserspaceStateEvent += Core_UserspaceStateEvent;
        _coreService.Core.FileLockAddedEvent += Core_FileLockStateEvent;
        _coreService.Core.FileLockStateEvent += Core_FileLockStateEvent;
        _coreService.Core.FileLockRemovedEvent += Core_FileLockRemovedEvent;
        ZenlavoModelBase.GlobalSyncStatusModel.AdhocSyncStatusChanged += GlobalSyncStatusModel_AdhocSyncStatusChanged;

        _globalSelected = new GlobalSelectedSkeleton(SkeletonType.Tresor);

        // Restores the saved layout; the setter only runs its side effects when the value differs
        // from the current one.
        ViewMode = GlobalData.CloudBrowserViewModeList
            ? ListViewMode.List
            : ListViewMode.Icons;

        MainWindowVm = mainService.MainModel.MainWindowVm;
        NavigateUpCommand = new AsyncDelegateCommand(NavigateUpAsync);
        OpenRootCommand = new AsyncDelegateCommand(OpenRootAsync);
        CreateFolderCommand = new AsyncDelegateCommand(CreateFolderAsync);
        OpenSettingsCommand = new AsyncDelegateCommand(async source =>
        {
            await navigationService.OpenSettingsAsync(MetricsSourceUtils.FromObject(source));
        });

        SizeChangedCommand = new DelegateCommand(args =>
        {
            if (args is not SizeChangedEventArgs e)
            {
                return;
            }
            // The list's new width drives the name column, which takes whatever the fixed columns
            // leave over.
            ColumnWidthAll = e.NewSize.Width;
            UpdateColumnWidth();
        });

        LoadedCommand = new DelegateCommand(args =>
        {
            if (args is not RoutedEventArgs routedArgs)
            {
                return;
            }

            if (routedArgs.Source is not ListView listView)
            {
                return;
            }

            ColumnWidthAll = listView.ActualWidth;
            UpdateColumnWidth();
        });

        LockPopupShowCommand = new DelegateCommand(a =>
        {
            bool isCanLock;
            // The argument is expected to be a bool and the context must allow locking; anything
            // else ignores the call. The popup opens only if it has never been shown, and both
            // branches mark it as shown, so it opens automatically at most once.
            if (Context.CanLock && a is bool b)
            {
                isCanLock = b;
            }
            else
            {
                return;
            }
            if (isCanLock)
            {
                if (!GlobalData.IsFirstLockPopupShowed)
                {
                    IsLockPopupVisible = true;
                }

                GlobalData.IsFirstLockPopupShowed = true;
            }
            else
            {
                GlobalData.IsFirstLockPopupShowed = true;
                IsLockPopupVisible = false;
            }
        });

        ToggleViewMode = new DelegateCommand(args =>
        {
            if (args is ListViewMode mode)
            {
                ViewMode = mode;
            }
        }); 

        OpenLinksTabCommand = new AsyncDelegateCommand(async _ =>
        {
            await navigationService.NavigateAsync("Links");
        });
         
        NavigateInHistoryCommand = new AsyncDelegateCommand(async args =>
        {
            if (args is not MouseButtonEventArgs e)
            {
                return;
            }

            // Mouse side buttons: XButton1 steps back and XButton2 steps forward in History.
            switch (e.ChangedButton)
            {
                case MouseButton.XButton1:
                    await NavigateBackwardAsync(null);
                    break;
                case MouseButton.XButton2:
                    await NavigateForwardAsync(null);
                    break;
            }
        });

        OpenInEngageCommand = new DelegateCommand(args =>
        {
            // Opens the data-room web page with the App UTM source and logs the matching metric.
            CommonUtils.NavigateToWebsite("https://web.example/redirect/dataroom", UTMsource.App);
            new CloudBrowser_OpenEngageRooms().Log();
        });
    }

    private void MessengerRegister()
    {
        // Handlers registered here are active only while the page is shown; OnNavigatedFrom
        // removes them all.
        MessengerInstance.Register<InvitationAccepted>(this, message =>
        {
            // The V2 flag is read before the delay. After 500 ms UpdateV3TresorCreationForced
            // reruns with it, so accepting the first V2 tresor can switch grouping back to type.
            bool isV2 = _coreService.Cache.Tresors.TryGetValue(message.TresorId, out var tresorState) && !tresorState.Proto.IsV3();
            TaskUtilities.FireAndForgetQuietAsync(HighlightTresorAsync(message.TresorId));
            TaskUtilities.FireAndForgetQuietAsync(Task.Run(async () =>
            {
                await Task.Delay(500);
                UpdateV3TresorCreationForced(_coreService.Cache.UserspaceState, isAfterV2TresorInvitationAccept: isV2);
            }));
        });
        MessengerInstance.Register<TresorCreated>(this, message =>
        {
            // A tresor was created: the create row is dropped and logged as finished, not
            // cancelled, then the new tresor is selected once it shows up in the listing.
            CloseFolderCreation(false);
            TaskUtilities.FireAndForgetQuietAsync(HighlightTresorAsync(message.TresorId));
        });
        MessengerInstance.Register<FolderCreated>(this, message =>
        {
            CloseFolderCreation(false);

            // Folders created in another tresor are ignored; otherwise the new folder is selected
            // by its last path element.
            if (message.TresorId != TresorId)
            {
                return;
            }

            HighlightItems(new List<string> { PathUtilities.RelPathUtils.GetFileName(message.RelPath) }, false);
        });
        MessengerInstance.Register<CancelFolderCreation>(this, _ =>
        {
            CloseFolderCreation(true);
        });


        MessengerInstance.Register<CreateFolder>(this, message =>
        {
            TaskUtilities.FireAndForgetQuietAsync(CreateFolderAsync(message.Source));
        });
        
        MessengerInstance.Register<CloudBrowserGroupingChanged>(this, _ =>
        {
            UpdateSortDescriptions();
            UpdateGroupHeadersVisibility();
        });

        MessengerInstance.Register<SetIsPinned>(this, message =>
        {
            ScrollToTresor(message.TresorId);       
        });
        
        MessengerInstance.Register<TresorLeft>(this, message =>
        {
            UpdateV3TresorCreationForced(_coreService.Cache.UserspaceState);

            // && binds tighter than ||: the handler stops when more than one real, non-placeholder
            // item is listed, or when a container is open and it isn't the left tresor's
            // container. Otherwise, with nothing listed or the first item being the left tresor,
            // the page goes up one level.
            if (Items.Where(x => x is not PlaceHolderCloudBrowserItemViewModel).Count() > 1 || State.ContainerId != null && !State.ContainerId.Equals(message.ContainerId))
            {
                return;
            }

            if (Items.IsEmpty() || Items[0].TresorId.Equals(message.TresorId))
            {
                NavigateUpCommand.Execute(this);
            }
        });
    }

    private void MessengerUnRegister()
    {
        // Mirrors every message registered in MessengerRegister; OnNavigatedTo calls this first,
        // so repeated navigation never stacks handlers.
        MessengerInstance.Unregister<InvitationAccepted>(this);
        MessengerInstance.Unregister<TresorCreated>(this);
        MessengerInstance.Unregister<FolderCreated>(this);
        MessengerInstance.Unregister<CancelFolderCreation>(this);
        MessengerInstance.Unregister<CreateFolder>(this);
        MessengerInstance.Unregister<CloudBrowserGroupingChanged>(this);
        MessengerInstance.Unregister<SetIsPinned>(this);
        MessengerInstance.Unregister<TresorLeft>(this);
    }

    private void SearchIsActiveChanged(bool isActive)
    {
        // Only the end of a search matters; while search is active nothing is done.
        if (isActive)
        {
            return;
        }
        
        // After searches, we need to scroll to the selection.
        // The list has to be built before scrolling, so instead of a fixed delay, wait until the GUI work settles down.
        TaskUtilities.FireAndForgetQuietAsync(Task.Run(async () =>
        {
            // We need to delay here to make sure ApplicationIdle was run after Search module cleanup
            await Task.Delay(1);
            // ApplicationIdle priority lets the list rebuild queued by the search cleanup finish
            // before scrolling to the selection.
            await DispatcherExtensions.RunOnGuiAsync<Task>(async () =>
            {
                ScrollToFirstSelected();
                // In fallow search mode, the whole tresor page is hidden, making the column width 0. We need to update it to see it.
                await Task.Delay(100);
                UpdateColumnWidth();
            }, DispatcherPriority.ApplicationIdle);
        }));
    }

    public override void OnNavigatedTo(object parameter)
    {
        MessengerUnRegister();
        MessengerRegister();
    }

    public override void OnNavigatedFrom(object parameter)
    {
        MessengerUnRegister();
    }

    public override async Task OnNavigatedToAsync(object parameter)
    {
        SearchViewModel.OnNavigatedTo();
        
        // Without CloudBrowserModelInputParameters the current State is reopened, which rebuilds
        // Items from scratch.
        if (parameter is not CloudBrowserModelInputParameters cbParameters)
        {
            await OpenDirectoryAsync(State);
            return;
        }
        
        // A container id takes precedence over a tresor id; a missing IsTrash keeps the current
        // trash flag.
        if (!string.IsNullOrEmpty(cbParameters.ContainerId))
        {
            await OpenDirectoryAsync(cbParameters.ContainerId, cbParameters.RelPath, cbParameters.IsTrash ?? IsTrash);
        }
        else
        {
            await OpenDirectoryAsync(cbParameters.TresorId, cbParameters.RelPath, cbParameters.IsTrash ?? IsTrash);
        }

        // A single ItemToHighlight, with its own trash flag, wins over the ItemsToHighlight list,
        // whose names are always looked up outside trash.
        if (!string.IsNullOrEmpty(cbParameters.ItemToHighlight))
        {
            HighlightItems(new List<string> { cbParameters.ItemToHighlight }, cbParameters.ItemToHighlightIsInTrash);
        }
        else
        {
            HighlightItems(cbParameters.ItemsToHighlight, false);
        }
    }

    public override async Task OnNavigatedFromAsync(object parameter)
    {
        SearchViewModel.OnNavigatedFrom();
        // Leaving the page saves the selection, unwatches the directory and empties Items.
        await ResetStateAsync();
    }

    private bool _isDisposed;

    public void Dispose()
    {
        if (_isDisposed) return;

        _isDisposed = true;

        // Signals the thumbnail loop so it wakes, sees _isDisposed and returns.
        _thumbnailEvent.Set();
        if (_thumbnailLoadingTask.IsCompleted)
        {
            _thumbnailLoadingTask.Dispose();
        }
        
        // The reset runs in the background; its unwatch call may finish after the event handlers
        // below are detached.
        TaskUtilities.FireAndForgetQuietAsync(ResetStateAsync());
        SearchViewModel.IsActiveChanged -= SearchIsActiveChanged;
        _coreService.Core.DirectoryChildrenChangeEvent -= Core_DirectoryChildrenChangeEvent;
        _coreService.Core.TresorStateEvent -= Core_TresorStateEvent;
        _coreService.Core.TresorAddedEvent -= Core_TresorStateEvent;
        _coreService.Core.TresorRemovedEvent -= Core_TresorRemovedEvent;
        _coreService.Core.UserspaceStateEvent -= Core_UserspaceStateEvent;
        _coreService.Core.FileLockAddedEvent -= Core_FileLockStateEvent;
        _coreService.Core.FileLockStateEvent -= Core_FileLockStateEvent;
        _coreService.Core.FileLockRemovedEvent -= Core_FileLockRemovedEvent;
        ZenlavoModelBase.GlobalSyncStatusModel.AdhocSyncStatusChanged -= GlobalSyncStatusModel_AdhocSyncStatusChanged;
        SearchViewModel.Dispose();
    }

    private async Task OpenDirectoryInnerAsync(CloudBrowserState newState, CloudBrowserState oldState, bool saveItemToSelect, bool isFromHistory)
    {
        // A null newState is ignored and the current listing stays as it is.
        if (newState == null)
        {
            return;
        }

        IsLoading = true;
        // State is replaced before ResetStateAsync, so the reset is handed oldState's tresor, path
        // and trash flag explicitly; its defaults would otherwise save the selection and unwatch
        // under the new path.
        State = newState;
        await ResetStateAsync(saveItemToSelect, oldState.TresorId, oldState.RelPath, oldState.IsTrash);
        UpdateSortDescriptions();

        if (IsRoot)
        {
            await DispatcherExtensions.RunOnGuiAsync<Task>(async () =>
            {
                var items = new List<ICloudBrowserItemViewModel>();
                // Root listing: the Root special tresor and hidden tresors are left out, and so is
                // any Loaded tresor with a ParentPath. Such a tresor still appears here while it
                // isn't Loaded.
                items.AddRange(_coreService.Cache.Tresors.Values
                    .Where(x => x.Proto.SpecialTresorType != TresorState.Types.SpecialTresorType.Root
                                && (x.Proto.State != TresorState.Types.State.Loaded || string.IsNullOrEmpty(x.Proto.ParentPath))
                                && !x.Proto.IsHidden)
                    .Select(TresorStateToItem));

                switch (CloudBrowserFilteringType)
                {
                    case CloudBrowserFilteringType.Tresors:
                        items.AddRange(_tresorService.GetSubfolderParentFolders().ToList());
                        break;
                    case CloudBrowserFilteringType.EngageRooms:
                        // In Engage-rooms mode only tresors flagged IsDataRoom remain, and no
                        // subfolder parent folders are added.
                        items = items.Where(item => _coreService.Cache.Tresors[item.TresorId].Proto.IsDataRoom).ToList();
                        break;
                    case CloudBrowserFilteringType.Unset:
                    default:
                        await _log.LogErrorAsync($"unhandled cloudbrowser filtering type {CloudBrowserFilteringType}");
                        break;
                }

                Items.AddRange(items);
                await _coreService.Core.GetTresorStatesAsync(default(TresorId));
                await _coreService.Core.GetTransferGroupStatesAsync(default(TresorId), default(Id));
                await _coreService.Core.GetTransferStatesAsync(default(TresorId), default(Id), default(Id2));
            }, DispatcherPriority.ApplicationIdle);
        }
        else if (!string.IsNullOrEmpty(newState.ContainerId))
        {
            // In a container the tresor service supplies the children of the container path; they
            // are added on the GUI thread.
            DispatcherExtensions.RunOnGui(() =>
            {
                Items.AddRange(_tresorService.GetSubfolderParentChildren(newState.ContainerId, newState.RelPath));
            });
        }

        // Back and forward pass isFromHistory, so replaying a step doesn't push a new entry onto
        // History.
        if (!isFromHistory)
        {
            History.StepIn(newState);
        }

        UpdateGroupHeadersVisibility();
        NotifyPropertyChanged(nameof(EmptyViewType));
        // Children are loaded and the watch started before the column flags are recomputed;
        // IsLoading drops only after that, and NavigationCompleted then restores the selection
        // saved by ResetStateAsync.
        await LoadCloudBrowserAsync();
        NavigationFinished?.Invoke(newState);
        UpdateMultiLocationIsActive();
        UpdateHasLockedFile();
        UpdateHasTransferredTresor();
        IsLoading = false;
        NavigationCompleted();

        if (IsRoot)
        {
            ZenlavoModelBase.GlobalSyncStatusModel?.FireCurrentStateChanges();
        }
    }

    public async Task OpenDirectoryAsync(TresorId tresorId, string relPath, bool? isTrash = null, bool saveItemToSelect = true)
    {
        var oldState = State;
        // The default tresor id is resolved to the root tresor id from the tresor service; a
        // missing isTrash keeps the current trash flag.
        var newState = new CloudBrowserState(
            tresorId == default ? _tresorService.GetRootTresorId() : tresorId,
            relPath,
            isTrash ?? IsTrashInner);
        await OpenDirectoryInnerAsync(newState, oldState, saveItemToSelect, false);
    }

    public async Task OpenDirectoryAsync(string containerId, string relPath, bool? isTrash = null, bool saveItemToSelect = true)
    {
        var oldState = State;
        var newState = new CloudBrowserState(containerId, relPath, isTrash ?? IsTrashInner);
        await OpenDirectoryInnerAsync(newState, oldState, saveItemToSelect, false);
    }

    public async Task OpenDirectoryAsync(CloudBrowserState newState, bool saveItemToSelect = true, bool isFromHistory = false)
    {
        var oldState = State;
        await OpenDirectoryInnerAsync(newState, oldState, saveItemToSelect, isFromHistory);
    }

    public async Task OpenRootAsync(object? arg = null)
    {
        // Pressing root while already there forgets the remembered tresor, so NavigationCompleted
        // won't reselect it; the selection isn't saved on this navigation either.
        if (IsRoot)
        {
            _cloudBrowserService.ClearTresorToSelect();
        }

        await OpenDirectoryAsync(default(TresorId), string.Empty, null, false);
    }

    private async Task NavigateUpAsync(object arg)
    {
        if (!CanNavigateUp)
        {
            return;
        }

        // A Temp tresor near its top goes back to the Links page instead: e.g. RelPath "a/b" has
        // two elements, so going up from it opens Links.
        if (IsActualDirectoryInTemporaryUploads && PathUtilities.RelPathUtils.GetAllRelPathElements(RelPath).Count <= 2)
        {
            await _navigationService.NavigateAsync("Links");
            return;
        }

        // At the top of a tresor or container (a container's top is its first path element),
        // going up means the root list.
        if (string.IsNullOrEmpty(RelPath) || !string.IsNullOrEmpty(State.ContainerId) && string.IsNullOrEmpty(PathUtilities.RelPathUtils.GetParentRelPathOrEmpty(RelPath)))
        {
            await OpenRootAsync(arg);
            return;
        }

        // Any deeper path opens the parent of the current state.
        await OpenDirectoryAsync(CloudBrowserState.CreateParent(State));
    }

    public async Task NavigateBackwardAsync(object? arg)
    {
        // History decides the target; isFromHistory keeps the step out of History.
        await OpenDirectoryAsync(History.StepBack(), true, true);
    }

    public async Task NavigateForwardAsync(object? arg)
    {
        await OpenDirectoryAsync(History.StepForward(), true, true);
    }

    private async Task ResetStateAsync(bool saveItemToSelect = true, TresorId? tresorId = null, string? relPath = null, bool? isTrash = null)
    {
        // Context view models prepared for the previous directory are destroyed before the listing
        // is cleared.
        SimpleIoc.Default.GetInstance<ICloudBrowserContextDynamicFactory>().DestroyDynamicContextViewModels();

        // The first selected item is remembered under the old tresor and path; NavigationCompleted
        // restores it when that directory is opened again. A tresor row is remembered by id
        // instead.
        var selectedItem = GetSelectedItems().FirstOrDefault();
        if (saveItemToSelect && selectedItem is FsEntryViewModel fsEntry)
        {
            _cloudBrowserService.SaveItemToSelect(tresorId ?? TresorId, relPath ?? RelPath, fsEntry.Name, fsEntry.IsTrash);
        }
        else if (saveItemToSelect && selectedItem is TresorViewModel2 tresorViewModel)
        {
            _cloudBrowserService.SaveTresorToSelect(tresorViewModel.TresorId);
        }

        // The using disposes the old queue once its replacement is assigned, so batches queued
        // from now on run on the fresh queue.
        using (_dircetoryChildrenChangeQueue)
        {
            _dircetoryChildrenChangeQueue = new AsyncQueue(1, 1);
        }

        ClearThumbnailLoadingQueue();

        // Only an actual watch is undone; HandleWatchError leaves the id at default, so a failed
        // watch is not unwatched.
        if (_watchedTresorId != default)
        {
            await ErrorHandlerUtils.HandleExceptionsAsync(async () =>
            {
                await _coreService.Core.UnwatchDirectoryAsync(_watchedTresorId, relPath ?? RelPath, isTrash ?? IsTrash, 0);
                _watchedTresorId = default;
            });
        }

        // Items implementing IDisposable are disposed before the list is cleared; the rest are
        // simply removed.
        foreach (var item in Items)
        {
            if (item is IDisposable disposable)
            {
                disposable.Dispose();
            }
        }

        Items.Clear();
        UpdateSortDescriptions();
    }

    private async Task LoadCloudBrowserAsync()
    {
        // With no tresor, at root before the root id is known or inside a container, the directory
        // view model is null or a SubfolderRootFolderViewModel, and nothing is loaded or watched.
        if (TresorId == default)
        {
            ActualDirectoryViewModel = string.IsNullOrEmpty(State.ContainerId)
                ? null
                : new SubfolderRootFolderViewModel(State.ContainerId, State.RelPath, State.IsTrash);
            return;
        }

        // Snapshot of the state, compared after the children fetch to detect a navigation that
        // happened meanwhile.
        var cachedState = new CloudBrowserState(State);

        // The previous context is disposed before a new one is prepared for the current tresor,
        // path and trash flag.
        if (Context is IDisposable disposableContext)
        {
            disposableContext.Dispose();
        }

        Context = SimpleIoc.Default.GetInstance<ICloudBrowserContextDynamicFactory>().PrepareDynamicContextViewModel(TresorId, RelPath, IsTrash);

        // ConfigureAwait(false) lets the rest run off the GUI thread, which is why Items is filled
        // through RunOnGuiAsync below.
        bool directoryExists = await _coreService.Core.IsDirectoryExistsAsync(TresorId, RelPath, false, false).ConfigureAwait(false);
        // A directory missing from the normal tree is treated as being in trash for the info
        // lookup and the directory view model.
        bool actualDirIsTrash = !directoryExists;
        RelPathInfo? relPathInfo = null;
        // Any failure of the cache lookup leaves relPathInfo null, and the directory view model is
        // built without it.
        try
        {
            var relPathInfoResult = await _coreService.Core.GetRelPathInfoFromCacheAsync(TresorId, RelPath, actualDirIsTrash).ConfigureAwait(false);
            relPathInfo = relPathInfoResult.Result;
        }
        catch
        {
        }

        ActualDirectoryViewModel = new FsDirectoryViewModel(TresorId, RelPath, actualDirIsTrash, relPathInfo);
        NotifyPropertyChanged(nameof(RelPath));
        NotifyPropertyChanged(nameof(IsEngageRooms));

        // The Engage-rooms root list was already filled by OpenDirectoryInnerAsync, so no children
        // are loaded and nothing is watched.
        if (IsRoot && IsEngageRooms)
        {
            return;
        }

        var (result, error) = await CoreBaseExtensions.CallBackgroundAsync<GetDirectoryChildrenResult, DirectoryChildren>(
            _coreService.Core.GetDirectoryChildrenAsync(TresorId, RelPath, IsTrash)).ConfigureAwait(false);
        if (error.IsError())
        {
            // A failed children request clears the watched id and logs the error code; Items stays
            // as it is.
            HandleWatchError(error);
            return;
        }

        // If navigation moved on while the children were fetched, the results are dropped instead
        // of mixed into the new listing.
        if (State != cachedState)
        {
            return;
        }

        await DispatcherExtensions.RunOnGuiAsync(() =>
        {
            Items.AddRange(result.Child.Select(DirectoryChildToItem));
        }, DispatcherPriority.ApplicationIdle).ConfigureAwait(false);
        NotifyPropertyChanged(nameof(EmptyViewType));

        // The watched id is set before the watch call; a watch error resets it through
        // HandleWatchError.
        _watchedTresorId = TresorId;
        var watchError = await CoreBaseExtensions.CallBackgroundAsync<WatchDirectoryResult>(
            _coreService.Core.WatchDirectoryAsync(TresorId, RelPath, IsTrash, 0)).ConfigureAwait(false);
        if (watchError.IsError())
        {
            HandleWatchError(watchError);
        }

        UpdateV3TresorCreationForced(_coreService.Cache.UserspaceState);
    }

    public void UpdateSelection()
    {
        var selectedItems = Items.Where(x => x.IsSelected).ToList();

        void SelectTresor(TresorViewModel2 vm)
        {
            vm.ListenToStateChanges();
            MessengerInstance.Send(new SelectionChanged(vm));
        }

        // Several selected items are sent as one FsMoreItemsViewModel; a single tresor row first
        // starts listening to its state changes; any other single item is sent as itself.
        if (selectedItems.Count > 1)
        {
            MessengerInstance.Send(new SelectionChanged(new FsMoreItemsViewModel(selectedItems)));
            return;
        }

        if (selectedItems.Count == 1)
        {
            if (selectedItems[0] is TresorViewModel2 tresorViewModel)
            {
                SelectTresor(tresorViewModel);
                return;
            }

            MessengerInstance.Send(new SelectionChanged(selectedItems[0]));
            return;
        }

        // With nothing selected the sidebar shows the root summary on the root page, a fresh
        // TresorViewModel2 from the cache at the top of a tresor, and the current directory view
        // model elsewhere.
        if (IsRoot)
        {
            MessengerInstance.Send(new SelectionChanged(_globalSelected));
            return;
        }

        if (string.IsNullOrEmpty(RelPath) && _coreService.Cache.Tresors.ContainsKey(TresorId))
        {
            SelectTresor(TresorStateToItem(_coreService.Cache.Tresors[TresorId]));
            return;
        }

        MessengerInstance.Send(new SelectionChanged(ActualDirectoryViewModel));
    }

    public ICloudBrowserHostDirectoryViewModel? GetCurrentDirectoryViewModel()
    {
        return ActualDirectoryViewModel;
    }

    public List<ICloudBrowserItemViewModel> GetSelectedItems()
    {
        return Items.Where(x => x.IsSelected).ToList();
    }

    public void NavigationCompleted()
    {
        // An existing selection wins; otherwise the remembered item is restored once and then
        // cleared.
        if (!GetSelectedItems().IsEmpty())
        {
            return;
        }

        if (IsRoot)
        {
            // On the root page a remembered tresor is selected first; clearing with the default id
            // and null path drops the remembered item.
            var tresorToSelect = _cloudBrowserService.GetTresorToSelect();
            if (tresorToSelect != default)
            {
                _cloudBrowserService.ClearItemToSelect(default(TresorId), null);
                HighlightTresor(tresorToSelect);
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
        HighlightItems(new List<string> { name }, isTrash);
        UpdateSelection();
        NotifyPropertyChanged(nameof(EmptyViewType));
    }

    private async Task CreateFolderAsync(object arg)
    {
        // At the root page or in a container (no id), creating a folder creates a tresor; inside
        // the root tresor's folders it creates a folder. The type chooser is offered only when V3
        // creation is not forced. Cancelling the chooser creates nothing.
        bool isTresor = IsRoot || TresorId == default;
        // The forced flag is read once so the chooser check and the default type agree. When the
        // chooser runs, Closed aborts, NewType gives a V3 tresor, and any other answer gives the
        // old type.
        bool isV3TresorCreationForced = IsV3TresorCreationForced;
        bool isV3 = isV3TresorCreationForced;

        if (isTresor && !isV3TresorCreationForced)
        {
            var chooserResult = await _dialogService.ShowTresorCreateChooserAsync();
            if (chooserResult == FolderCreateChooserViewModel.Types.TresorCreateChooserDialogResult.Closed)
            {
                return;
            }

            isV3 = chooserResult == FolderCreateChooserViewModel.Types.TresorCreateChooserDialogResult.NewType;
        }

        await CreateFolderAsync(arg, isTresor, isV3);
    }

    private async Task CreateFolderAsync(object arg, bool isTresor, bool isV3)
    {
        // At most one create row exists: a second request scrolls to the open one instead of
        // adding another, which CloseFolderCreation's SingleOrDefault relies on.
        var existingCreateFolder = Items.FirstOrDefault(x => x is CreateFolderViewModel);
        if (existingCreateFolder != null)
        {
            ScrollToItem = existingCreateFolder;
            return;
        }

        // Trash directories refuse new folders with an error toast.
        if (ActualDirectoryViewModel?.IsTrash == true)
        {
            _toastManager.ShowToastNotification(Resources.Toast_CannotCreateFolderInTrash, MessageBoxIconTypes.Error);
            return;
        }

        // On the root page a PolicyViolation from CanCreateTresor blocks tresor creation with a
        // message box.
        if (IsRoot && _coreService.Cache.UserspaceState.CanCreateTresor == Error.Types.ErrorCode.PolicyViolation)
        {
            await _dialogService.ShowMessageAsync(
                Resources.Tresor_Create_PolicyConflict,
                Resources.Tresor_Create_PolicyConflictDesc,
                Resources.MessageBox_OK,
                null,
                Error.Types.ErrorCode.PolicyViolation,
                false,
                false,
                null,
                null,
                MessageBoxIconTypes.Error,
                null,
                false,
                null,
                550);
            return;
        }

        // The selection is cleared so the new row is the only focus of the page.
        ClearSelection();

        var source = MetricsSourceUtils.FromObject(arg, MetricsSource.Button);
        _metricsLogger.LogMetricAlways(ExtendedMetricsType.NewFolderStarted, new Dictionary<string, string>
        {
            { "source", MetricsHelper.SourceToString(source) },
            { "is_tresor", isTresor.ToMetricsBool() }
        });

        // On the root page or in a container a CreateTresorViewModel is added, typed by isV3 and
        // told whether the list layout is active; elsewhere a CreateFolderViewModel for the
        // current path. Messages later remove the row in CloseFolderCreation.
        CreateFolderViewModel createFolderViewModel = isTresor
            ? new CloudItemViewModels.CreateTresorViewModel(isV3, _viewMode == ListViewMode.List)
            : new CreateFolderViewModel(TresorId, RelPath, false, true);
        Items.Add(createFolderViewModel);
        NotifyPropertyChanged(nameof(HasAnyNewType));
        NotifyPropertyChanged(nameof(HasAnyOldType));
        NotifyPropertyChanged(nameof(EmptyViewType));
        ScrollToItem = createFolderViewModel;
    }

    private void Core_DirectoryChildrenChangeEvent(CoreBase core, ProtoWrapper<DirectoryChildrenChange> arg)
    {
        ErrorHandlerUtils.HandleExceptions(() =>
        {
            // Large batches use a lookup table: e.g. with 150 changed entries hasOptimization is
            // true, and existing rows are indexed once into fsEntries so each entry is a
            // dictionary hit instead of IndexOfItem's linear scan of Items.
            bool hasOptimization = arg.Proto.Changed.Count > 100 || arg.Proto.Removed.Count > 100;
            var fsEntries = new SortedDictionary<Tuple<string, bool>, ICloudBrowserItemViewModel>();

            // Rechecked before each step; once the user navigates elsewhere the rest of the batch
            // is dropped.
            bool IsStillWatched() =>
                arg.TresorId == _watchedTresorId && arg.Proto.ParentPath == RelPath;

            // Walks up until a directory exists, e.g. for deleted "a/b/c" it checks "a/b", then
            // "a", then "" and opens the first that exists; if none does, the root page opens.
            async Task OpenExistingAncestorAsync()
            {
                var ancestorState = State;
                while (!string.IsNullOrEmpty(ancestorState.RelPath))
                {
                    ancestorState = CloudBrowserState.CreateParent(ancestorState);
                    if (await _coreService.Core.IsDirectoryExistsAsync(ancestorState.TresorId, ancestorState.RelPath, ancestorState.IsTrash, false))
                    {
                        await OpenDirectoryAsync(ancestorState);
                        return;
                    }
                }

                await OpenRootAsync();
            }

            // In the optimized mode the key is returned with the item so a removal can also drop
            // it from fsEntries; otherwise the key part is null.
            Tuple<ICloudBrowserItemViewModel, Tuple<string, bool>>? FindItem(string name, bool isTrash)
            {
                if (hasOptimization)
                {
                    var key = new Tuple<string, bool>(name, isTrash);
                    return fsEntries.GetOrNull(key).To(key);
                }

                int index = IndexOfItem(arg.TresorId, name, isTrash);
                if (index > -1)
                {
                    return Items[index].To<ICloudBrowserItemViewModel, Tuple<string, bool>>(null);
                }

                return null;
            }

            // The batch runs on the queue current at this moment with QueuePolicy.Wait, and every
            // failure inside is handled by ErrorHandlerUtils.
            TaskUtilities.FireAndForgetBackgroundAsync(_dircetoryChildrenChangeQueue.QueueAsync(async () =>
            {
                await ErrorHandlerUtils.HandleExceptionsAsync(async () =>
                {
                    if (!IsStillWatched())
                    {
                        return;
                    }

                    // IsDeleted, or IsNormalDeleted while the normal tree is shown, means the
                    // watched directory is gone: a toast is shown and the nearest existing
                    // ancestor opens.
                    if (arg.Proto.IsDeleted || (arg.Proto.IsNormalDeleted && !IsTrashInner))
                    {
                        _toastManager.ShowToastNotification(Resources.FilesInError_PathLost, MessageBoxIconTypes.Error);
                        await DispatcherExtensions.RunOnGuiAsync<Task>(OpenExistingAncestorAsync, DispatcherPriority.ApplicationIdle);
                        return;
                    }

                    // The hasOptimization term in the loop condition makes this indexing loop a
                    // no-op for small batches.
                    for (int i = 0; hasOptimization && i < Items.Count; i++)
                    {
                        if (!IsStillWatched())
                        {
                            return;
                        }

                        var existingItem = Items[i];
                        if (existingItem is not CreateFolderViewModel && existingItem.TresorId == arg.TresorId)
                        {
                            // Tresor rows are keyed by an empty name, matching how IndexOfItem
                            // compares them; create rows are skipped.
                            string existingName = existingItem is TresorViewModel2 ? string.Empty : existingItem.Name;
                            fsEntries.Add(existingName.To(existingItem.IsTrash), existingItem);
                        }
                    }

                    for (int i = 0; i < arg.Proto.Removed.Count; i++)
                    {
                        var removed = arg.Proto.Removed[i];
                        if (!IsStillWatched())
                        {
                            return;
                        }

                        var removedItem = FindItem(removed.Name, removed.IsTrash);
                        if (removedItem == null)
                        {
                            continue;
                        }

                        // Removal is posted to the GUI thread; entries not found in the list are
                        // ignored.
                        DispatcherExtensions.RunOnGui(() => Items.Remove(removedItem.Item1));
                        if (hasOptimization)
                        {
                            fsEntries.Remove(removedItem.Item2);
                        }
                    }

                    for (int i = 0; i < arg.Proto.Changed.Count; i++)
                    {
                        if (!IsStillWatched())
                        {
                            return;
                        }

                        var changed = arg.Proto.Changed[i];
                        var changedItem = FindItem(changed.Name, changed.IsTrash);
                        if (changedItem == null)
                        {
                            ICloudBrowserItemViewModel? newItem = null;
                            // New rows are built and added on the GUI thread. In the optimized
                            // mode they are indexed too, so a repeat of the same name later in the
                            // batch updates the row instead of adding another.
                            DispatcherExtensions.RunOnGui(() =>
                            {
                                newItem = RelPathInfoToItem(changed);
                                Items.Add(newItem);
                                if (hasOptimization)
                                {
                                    string newName = newItem is TresorViewModel2 ? string.Empty : newItem.Name;
                                    fsEntries.Add(newName.To(newItem.IsTrash), Items.Last());
                                }
                            });

                            if (newItem is FsFileViewModel newFile)
                            {
                                // A newly added file gets its thumbnail queued and its lock info
                                // set.
                                await UpdateFileViewModelAsync(newFile, changed);
                            }
                        }
                        else if (changedItem.Item1 is FsEntryViewModel fsEntry)
                        {
                            // Known rows are updated in place; files also refresh thumbnail and
                            // lock state.
                            fsEntry.UpdateInnerItem(changed);
                            if (fsEntry is FsFileViewModel fsFile)
                            {
                                await UpdateFileViewModelAsync(fsFile, changed);
                            }
                        }
                    }

                    // Rows may have been removed, so the sidebar selection is recomputed on the
                    // GUI thread.
                    DispatcherExtensions.RunOnGui(UpdateSelection);
                    NotifyPropertyChanged(nameof(EmptyViewType));
                });
            }, QueuePolicy.Wait));
        });
    }

    private void Core_TresorStateEvent(CoreBase core, ProtoWrapper<TresorState> arg)
    {
        TaskUtilities.FireAndForgetQuietAsync(DispatcherExtensions.RunOnGuiAsync<Task>(async () =>
        {
            // The Root special tresor is never listed. While no tresor is open (the root page
            // before the root id is known), it is used to adopt the root tresor id once it reports
            // Loaded, and then the directory is loaded. With a tresor or a container open, only
            // CanUpload is refreshed.
            if (arg.Proto.SpecialTresorType == TresorState.Types.SpecialTresorType.Root)
            {
                if (TresorId != default || !IsRoot)
                {
                    NotifyPropertyChanged(nameof(CanUpload));
                    return;
                }

                if (!arg.Proto.IsLoaded())
                {
                    return;
                }

                State = new CloudBrowserState(arg.TresorId, State.RelPath, State.IsTrash);
                TaskUtilities.FireAndForgetQuietAsync(LoadCloudBrowserAsync());
                return;
            }

            // Hidden tresors are never listed, and in Engage-rooms mode neither are tresors that
            // aren't data rooms.
            if (arg.Proto.IsHidden)
            {
                return;
            }

            if (IsEngageRooms && !arg.Proto.IsDataRoom)
            {
                return;
            }

            // Invitation and Vsh bookkeeping runs for every visible tresor state before the
            // listing is touched.
            await OnTresorStateChanged_VshAsync(arg);

            int index = IndexOfItem(arg.TresorId, string.Empty, false);
            if (index >= 0 && Items[index] is TresorViewModel2 tresorViewModel)
            {
                var oldTresorState = tresorViewModel.TresorState;
                tresorViewModel.TresorState = arg.Proto;

                // A datacenter change can turn the data center column on or off.
                if (oldTresorState.DatacenterId != arg.Proto.DatacenterId)
                {
                    UpdateMultiLocationIsActive();
                }

                // A listed tresor that gained a ParentPath moves into its container's subfolder
                // root row. If it went from Waiting or Accepting to Loading, Waiting or Loaded,
                // that row is selected.
                if (string.IsNullOrEmpty(oldTresorState.ParentPath) && !string.IsNullOrEmpty(arg.Proto.ParentPath))
                {
                    Items.Remove(tresorViewModel);
                    var subfolderRoot = MakeSureSubfolderRootFolderViewModelInItems(arg.Proto.ContainerId, arg.Proto.ParentPath);

                    if ((oldTresorState.State == TresorState.Types.State.Waiting || oldTresorState.State == TresorState.Types.State.Accepting)
                        && (arg.Proto.State == TresorState.Types.State.Loading || arg.Proto.State == TresorState.Types.State.Waiting || arg.Proto.State == TresorState.Types.State.Loaded))
                    {
                        ClearSelection();
                        subfolderRoot.IsSelected = true;
                        UpdateSelection();
                    }
                }

                UpdateHasTransferredTresor();
                return;
            }

            // An unlisted Loaded tresor with a ParentPath is shown through its container row, on
            // the root page or inside the matching container.
            if (arg.Proto.State == TresorState.Types.State.Loaded && !string.IsNullOrEmpty(arg.Proto.ParentPath)
                && (IsRoot || arg.Proto.ContainerId.Equals(State.ContainerId)))
            {
                MakeSureSubfolderRootFolderViewModelInItems(arg.Proto.ContainerId, arg.Proto.ParentPath);
                return;
            }

            // An unlisted tresor still waiting inside a container is not shown yet.
            if (arg.Proto.State == TresorState.Types.State.Waiting && !string.IsNullOrEmpty(arg.Proto.ParentPath))
            {
                return;
            }

            if (!IsRoot)
            {
                // Inside a tresor, only the open tresor leaving Loaded matters: the page falls
                // back to root.
                if (TresorId == arg.TresorId && arg.Proto.State != TresorState.Types.State.Loaded)
                {
                    await OpenRootAsync();
                }

                return;
            }

            // On the root page any other visible tresor is new and is appended; column and group
            // flags follow.
            Items.Add(TresorStateToItem(arg));
            NotifyPropertyChanged(nameof(EmptyViewType));
            NotifyPropertyChanged(nameof(HasAnyNewType));
            NotifyPropertyChanged(nameof(HasAnyOldType));
            UpdateMultiLocationIsActive();
            UpdateHasTransferredTresor();
        }, DispatcherPriority.ApplicationIdle));
    }

    private void Core_TresorRemovedEvent(CoreBase core, ProtoWrapper<Empty> arg)
    {
        TaskUtilities.FireAndForgetQuietAsync(DispatcherExtensions.RunOnGuiAsync<Task>(async () =>
        {
            // Removing the open tresor sends the page back to root.
            if (TresorId == arg.TresorId)
            {
                await OpenRootAsync();
                return;
            }

            int index = IndexOfItem(arg.TresorId, string.Empty, false);
            if (index < 0 || Items[index] is not TresorViewModel2 tresorViewModel)
            {
                // An unlisted tresor may have been the last one in a container, so container rows
                // whose id no cached tresor uses any more are removed.
                foreach (var containerId in GetUnusedContainerIds().ToList())
                {
                    Items.Remove(x => x is SubfolderRootFolderViewModel subfolderRoot && subfolderRoot.ContainerId.Equals(containerId));
                }

                return;
            }

            tresorViewModel.Dispose();
            Items.RemoveAt(index);
            NotifyPropertyChanged(nameof(EmptyViewType));
            NotifyPropertyChanged(nameof(HasAnyNewType));
            NotifyPropertyChanged(nameof(HasAnyOldType));
            UpdateMultiLocationIsActive();
            UpdateHasTransferredTresor();
            ClearSelection();
        }, DispatcherPriority.ApplicationIdle));
    }

    private void Core_UserspaceStateEvent(CoreBase core, ProtoWrapper<UserspaceState> arg)
    {
        HandleUserspaceStateChanged(arg.Proto);
    }

    private void HandleUserspaceStateChanged(UserspaceState userspaceState)
    {
        TaskUtilities.FireAndForgetQuietAsync(ErrorHandlerUtils.HandleExceptionsAsync(async () =>
        {
            // The V3 flag is refreshed before folder structure changes are checked; failures in
            // either are handled quietly.
            UpdateV3TresorCreationForced(userspaceState);
            await CheckFolderStructureChangesAsync(userspaceState);
        }));
    }

    private void Core_FileLockRemovedEvent(CoreBase core, ProtoWrapper<Empty> arg)
    {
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
            // Sync indicators exist only on root tresor rows, so other pages ignore these events.
            if (!IsRoot)
            {
                return;
            }

            int index = IndexOfItem(tresorId, string.Empty, false);
            if (index < 0)
            {
                return;
            }

            if (Items[index] is not TresorViewModel2 tresorViewModel)
            {
                return;
            }

            tresorViewModel.AdhocSyncDownHappening = status.AdhocSyncDownHappening;
            tresorViewModel.AdhocSyncUpHappening = status.AdhocSyncUpHappening;
            tresorViewModel.AdhocSyncHappening = status.AdhocSyncHappening;
        });
    }

    private void HandleWatchError(Error error)
    {
        // Clearing the watched id stops ResetStateAsync from unwatching a directory that was never
        // watched.
        _watchedTresorId = default;
        TaskUtilities.FireAndForgetBackgroundAsync(_log.LogErrorAsync($"Watch error: {error.Code}"));
    }

    private void UpdateGroupHeadersVisibility()
    {
        bool isInContainer = !string.IsNullOrEmpty(State.ContainerId);
        // Group placeholders exist only on the root page and inside containers.
        if (!IsRoot && !isInContainer)
        {
            return;
        }

        bool changed = false;
        // With grouping by type outside Engage rooms both placeholders are added, except that
        // containers get only the new-type one; any other mode removes both. Flags are raised only
        // if the list actually changed.
        if (GlobalData.SortMode == SortType.type && !IsEngageRooms)
        {
            if (!Items.Contains(PlaceHolderNewFolderType))
            {
                Items.Add(PlaceHolderNewFolderType);
                changed = true;
            }

            if (!Items.Contains(PlaceHolderOldFolderType) && !isInContainer)
            {
                Items.Add(PlaceHolderOldFolderType);
                changed = true;
            }
        }
        else
        {
            changed |= Items.Remove(PlaceHolderNewFolderType);
            changed |= Items.Remove(PlaceHolderOldFolderType);
        }

        if (!changed)
        {
            return;
        }

        NotifyPropertyChanged(nameof(HasAnyNewType));
        NotifyPropertyChanged(nameof(HasAnyOldType));
        NotifyPropertyChanged(nameof(EmptyViewType));
    }

    public void SortingChanged(CloudBrowserColumns sortBy, ListSortDirection direction)
    {
        SortingBy = sortBy;
        SortDirection = direction;
        // The choice is applied to the view and saved to GlobalData so a new page starts with it.
        UpdateSortDescriptions();
        GlobalData.CloudBrowserSortBy = sortBy;
        GlobalData.CloudBrowserSortDirection = SortDirection;
    }

    private void UpdateSortDescriptions()
    {
        var view = (ListCollectionView)CollectionViewSource.GetDefaultView(Items);
        using (view.DeferRefresh())
        {
            // The GroupType grouping is added once per view and kept live, so rows regroup when
            // their group changes.
            if (view.GroupDescriptions != null && view.GroupDescriptions.IsEmpty())
            {
                view.IsLiveGrouping = true;
                view.GroupDescriptions.Add(new PropertyGroupDescription("GroupType", new LocalizedEnumConverter { IsReturningDescriptionIfNoTranslationIsAvailable = true }));
            }

            view.IsLiveSorting = true;
            view.SortDescriptions.Clear();
            // GroupType comes first so groups never interleave; sorting by Size descending, for
            // instance, then orders by IsFirstSorting descending, SizeSorting descending and
            // NameSorting ascending as the tiebreak.
            view.SortDescriptions.Add(new SortDescription("GroupType", ListSortDirection.Ascending));

            switch (SortingBy)
            {
                case CloudBrowserColumns.Name:
                    // Sorting by name uses the AlphanumComparator for the current direction
                    // instead of further sort descriptions.
                    view.CustomSort = ComparerName;
                    return;
                case CloudBrowserColumns.ModificationDate:
                    view.SortDescriptions.Add(new SortDescription("IsFirstSorting", SortDirection));
                    view.SortDescriptions.Add(new SortDescription("ModificationDateSorting", SortDirection));
                    view.SortDescriptions.Add(new SortDescription("NameSorting", ListSortDirection.Ascending));
                    return;
                case CloudBrowserColumns.Sharing:
                    view.SortDescriptions.Add(new SortDescription("IsFirstSorting", SortDirection));
                    view.SortDescriptions.Add(new SortDescription("SharingSorting", SortDirection));
                    view.SortDescriptions.Add(new SortDescription("NameSorting", ListSortDirection.Ascending));
                    return;
                case CloudBrowserColumns.Size:
                    view.SortDescriptions.Add(new SortDescription("IsFirstSorting", SortDirection));
                    view.SortDescriptions.Add(new SortDescription("SizeSorting", SortDirection));
                    view.SortDescriptions.Add(new SortDescription("NameSorting", ListSortDirection.Ascending));
                    return;
                case CloudBrowserColumns.Lock:
                    view.SortDescriptions.Add(new SortDescription("IsFirstSorting", SortDirection));
                    view.SortDescriptions.Add(new SortDescription("LockSorting", SortDirection));
                    view.SortDescriptions.Add(new SortDescription("NameSorting", ListSortDirection.Ascending));
                    return;
                case CloudBrowserColumns.Datacenter:
                    view.SortDescriptions.Add(new SortDescription("IsFirstSorting", SortDirection));
                    view.SortDescriptions.Add(new SortDescription("DataLocation", SortDirection));
                    view.SortDescriptions.Add(new SortDescription("NameSorting", ListSortDirection.Ascending));
                    return;
                default:
                    TaskUtilities.FireAndForgetQuietAsync(App.Current.Logger.LogErrorAsync("default case"), "default case");
                    return;
            }
        }
    }

    /// <summary>
    /// Clears the IsSelected flag on every row, then republishes the now empty selection through
    /// UpdateSelection.
    /// </summary>
    public void ClearSelection()
    {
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

    public void SelectFirstItem()
    {
        if (ItemsView.Count == 0)
        {
            return;
        }

        for (int i = 0; i < ItemsView.Count; i++)
        {
            // Walks the view in display order and selects the first row that can be selected,
            // clearing the rest.
            if (ItemsView.GetItemAt(i) is ICloudBrowserItemViewModel item && item.CanBeSelected)
            {
                ClearSelection();
                item.IsSelected = true;
                break;
            }
        }

        UpdateSelection();
    }

    private void ScrollToFirstSelected()
    {
        var firstSelected = Items.FirstOrDefault(item => item.IsSelected);
        if (firstSelected == null)
        {
            return;
        }

        ScrollToItem = firstSelected;
    }

    /// <summary>
    /// Both searches use view order; -1 means nothing selected.
    /// </summary>
    private int IndexOfFirstSelectedItem()
    {
        int result = -1;
        for (int i = 0; i < ItemsView.Count; i++)
        {
            if (ItemsView.GetItemAt(i) is ICloudBrowserItemViewModel item && item.IsSelected)
            {
                result = i;
                break;
            }
        }

        return result;
    }

    private int IndexOfLastSelectedItem()
    {
        int result = -1;
        for (int i = ItemsView.Count - 1; i >= 0; i--)
        {
            if (ItemsView.GetItemAt(i) is ICloudBrowserItemViewModel item && item.IsSelected)
            {
                result = i;
                break;
            }
        }

        return result;
    }

    private void InvertSelectionOfItem(int index)
    {
        // Out-of-range indexes do nothing and skip UpdateSelection.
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
        // Valid from 0 to Count - 2, since a following row must exist. Rows that can't be selected
        // are skipped; other selections are kept.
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
        // Valid from 1 to Count - 1, since a preceding row must exist; rows that can't be selected
        // are skipped.
        if (index < 1 || index > ItemsView.Count - 1)
        {
            return false;
        }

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
        // The anchor is the last selected row after growing downward, else the first. Example:
        // rows 2–4 selected after growing down, Up clears all and selects row 3; if no selectable
        // row precedes the anchor, the anchor alone is selected again.
        int index = ExpandDirection == Directions.Down ? IndexOfLastSelectedItem() : IndexOfFirstSelectedItem();
        ExpandDirection = Directions.None;
        if (index == -1)
        {
            SelectFirstItem();
            return;
        }

        ClearSelection();
        if (!SelectPreviousItemOf(index))
        {
            InvertSelectionOfItem(index);
        }
    }

    public void SelectSingleNextItem()
    {
        // Same anchor rule as SelectSinglePreviousItem, moving down; at the last selectable row
        // the anchor alone stays selected.
        int index = ExpandDirection == Directions.Down ? IndexOfLastSelectedItem() : IndexOfFirstSelectedItem();
        ExpandDirection = Directions.None;
        if (index == -1)
        {
            SelectFirstItem();
            return;
        }

        ClearSelection();
        if (!SelectNextItemOf(index))
        {
            InvertSelectionOfItem(index);
        }
    }

    public void ExtendOrShrinkSelectionDown()
    {
        // Example: rows 2–4 selected, direction Up; Down inverts row 2, shrinking to rows 3–4.
        // With one row selected the direction becomes Down and the next selectable row is added.
        int index = ExpandDirection == Directions.Down ? IndexOfLastSelectedItem() : IndexOfFirstSelectedItem();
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
            return;
        }

        InvertSelectionOfItem(index);
    }

    public void ExtendOrShrinkSelectionUp()
    {
        // Mirror of ExtendOrShrinkSelectionDown: growing upward adds the previous selectable row;
        // otherwise the last selected row is deselected.
        int index = ExpandDirection == Directions.Up ? IndexOfFirstSelectedItem() : IndexOfLastSelectedItem();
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
            return;
        }

        InvertSelectionOfItem(index);
    }

    private IEnumerable<string> GetUnusedContainerIds()
    {
        // Container ids of subfolder root rows that no cached tresor refers to any more.
        var containerIds = new HashSet<string>();
        foreach (var item in Items)
        {
            if (item is SubfolderRootFolderViewModel subfolderRoot)
            {
                containerIds.Add(subfolderRoot.ContainerId);
            }
        }

        containerIds.ExceptWith(_coreService.Cache.Tresors.Select(x => x.Value.Proto.ContainerId).ToHashSet());
        return containerIds;
    }

    private int GetSelectedItemsCount()
    {
        int count = 0;
        for (int i = 0; i < ItemsView.Count; i++)
        {
            if (ItemsView.GetItemAt(i) is ICloudBrowserItemViewModel item && item.IsSelected)
            {
                count++;
            }
        }

        return count;
    }

    private void UpdateColumnWidth()
    {
        // Optional columns are 0 when their flag is off. Example: ColumnWidthAll 1000 with fixed
        // columns summing to 600 gives max(400, NameColumnWidth) minus ScrollbarWidth, so the name
        // column never drops below its minimum before the scrollbar is taken off.
        ColumnWidthDataCenter = IsMultiLocationActive ? ConstCloudBrowser.DataCenterColumnWidth : 0;
        ColumnWidthLock = HasLockedFile ? ConstCloudBrowser.LockColumnWidth : 0;
        ColumnWidthSharing = ConstCloudBrowser.SharingColumnWidth;
        ColumnWidthModification = ConstCloudBrowser.ModificationColumn;
        ColumnWidthSize = ConstCloudBrowser.SizeColumnWidth;
        ColumnWidthTransferredFrom = HasTransferredTresor ? ConstCloudBrowser.TransferredFromColumnWidth : 0;
        ColumnWidthName = Math.Max(
            ColumnWidthAll - ColumnWidthDataCenter - ColumnWidthLock - ConstCloudBrowser.ModificationColumn - ConstCloudBrowser.SharingColumnWidth - ConstCloudBrowser.SizeColumnWidth - ColumnWidthTransferredFrom,
            ConstCloudBrowser.NameColumnWidth) - ConstCloudBrowser.ScrollbarWidth;
    }

    public void UpdateMultiLocationIsActive()
    {
        bool isMultiLocationActive = false;
        if (IsRoot)
        {
            // Counts distinct non-empty datacenter ids of all cached tresors, e.g. "a", "b" and ""
            // give 2, so the column appears; outside the root page it is always off.
            var datacenterIds = _coreService.Cache.Tresors.Values.Select(x => x.Proto.DatacenterId).Distinct().ToList();
            datacenterIds.Remove(string.Empty);
            isMultiLocationActive = datacenterIds.Count > 1;
        }

        // Column widths are recalculated only when the flag actually flips.
        bool changed = isMultiLocationActive != IsMultiLocationActive;
        IsMultiLocationActive = isMultiLocationActive;
        if (!changed)
        {
            return;
        }

        UpdateColumnWidth();
    }

    public void UpdateHasTransferredTresor()
    {
        bool hasTransferredTresor = false;
        if (IsRoot)
        {
            // Any cached tresor with a non-blank TransferredFromEmail turns the column on, but
            // only on the root page.
            hasTransferredTresor = _coreService.Cache.Tresors.Values.Any(x => !string.IsNullOrWhiteSpace(x.Proto.TransferredFromEmail));
        }

        bool changed = hasTransferredTresor != HasTransferredTresor;
        HasTransferredTresor = hasTransferredTresor;
        if (!changed)
        {
            return;
        }

        UpdateColumnWidth();
    }

    public bool SetDropHoverOnItemAndReturnChanged(ICloudBrowserItemViewModel? item)
    {
        // An item already hovered is left as is. Otherwise every hover flag is cleared and the
        // target is marked only if its tresor is cached and editable. Every path returns true.
        if (item != null && item.IsDropHovered)
        {
            return true;
        }

        for (int i = 0; i < Items.Count; i++)
        {
            Items[i].IsDropHovered = false;
        }

        if (item != null && _coreService.Cache.Tresors.TryGetValue(item.TresorId, out var tresorState))
        {
            item.IsDropHovered = tresorState.Proto.CanEdit;
        }

        return true;
    }

    public void JumpToChar(char c)
    {
        // Picks the alphabetically first sortable name starting with the character, ignoring case,
        // then selects and scrolls to the first row with that exact name.
        var names = Items.Select(x => x.NameSorting).ToList();
        names.Sort();
        string? nameItem = names.FirstOrDefault(x => x.StartsWith(c.ToString(), StringComparison.OrdinalIgnoreCase));
        if (nameItem == null)
        {
            return;
        }

        var item = Items.FirstOrDefault(x => x.NameSorting.Equals(nameItem));
        if (item == null)
        {
            return;
        }

        ClearSelection();
        item.IsSelected = true;
        ScrollToItem = item;
        UpdateSelection();
    }

    public void ScrollToTresor(TresorId tresorId)
    {
        // Selects and scrolls to the first row of the tresor; nothing happens if it isn't listed.
        var item = Items.FirstOrDefault(x => x.TresorId == tresorId);
        if (item == null)
        {
            return;
        }

        ClearSelection();
        item.IsSelected = true;
        ScrollToItem = item;
        UpdateSelection();
    }

    private void CloseFolderCreation(bool isCanceled)
    {
        // Finds the single create row; without one, nothing is removed or logged.
        var createFolderItem = Items.SingleOrDefault(x => x is CreateFolderViewModel);
        if (createFolderItem == null)
        {
            return;
        }

        bool isTresor = createFolderItem is CloudItemViewModels.CreateTresorViewModel;
        Items.Remove(createFolderItem);
        UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.NewFolderFinished, new Dictionary<string, string>
        {
            { "is_tresor", isTresor.ToMetricsBool() },
            { "is_canceled", isCanceled.ToMetricsBool() }
        });
    }

    private void HighlightItems(List<string>? itemsToHighlight, bool isTrash)
    {
        if (itemsToHighlight == null || itemsToHighlight.IsEmpty())
        {
            return;
        }

        ClearSelection();
        try
        {
            // Names are matched case-insensitively in the current tresor. A name not found gives
            // index -1 and the indexing throws; the catch logs it, leaving the selection cleared.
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
        // Used on the root page only; the matching row is selected and scrolled to, all others
        // deselected, and UpdateSelection is left to the caller.
        if (!IsRoot)
        {
            return;
        }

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

        // The tresor row may appear later, so this polls up to 100 times, 100 ms apart, about 10
        // seconds, and selects it once it can be selected.
        for (int i = 0; i < 100; i++)
        {
            int index = IndexOfItem(tresorId, string.Empty, false);
            if (index >= 0 && Items[index] is TresorViewModel2 tresorViewModel && tresorViewModel.CanBeSelected)
            {
                tresorViewModel.IsSelected = true;
                ScrollToItem = tresorViewModel;
                UpdateSelection();
                break;
            }

            await Task.Delay(100);
        }
    }

    private int IndexOfItem(TresorId tresorId, string name, bool isTrash)
    {
        // Create rows are skipped; tresor rows compare as an empty name, so a tresor is found with
        // name "" and isTrash false.
        for (int i = 0; i < Items.Count; i++)
        {
            var item = Items[i];
            if (item is CreateFolderViewModel)
            {
                continue;
            }

            string itemName = item is TresorViewModel2 ? string.Empty : item.Name;
            if (item.TresorId == tresorId && itemName.Equals(name, StringComparison.OrdinalIgnoreCase) && item.IsTrash == isTrash)
            {
                return i;
            }
        }

        return -1;
    }

    private static TresorViewModel2 TresorStateToItem(ProtoWrapper<TresorState> tresor)
    {
        // Callers filter hidden tresors first; this throws if one slips through.
        if (tresor.Proto.IsHidden)
        {
            throw new ArgumentException("Hidden tresors should not be converted to view model", nameof(tresor));
        }

        return new TresorViewModel2(tresor);
    }

    private ICloudBrowserItemViewModel DirectoryChildToItem(DirectoryChild directoryChild)
    {
        // Children of the current directory become folder or file rows bound to the current tresor
        // and path.
        if (directoryChild.IsDirectory)
        {
            return new FsDirectoryViewModel(TresorId, RelPath, directoryChild.ToRelPathInfo());
        }

        return new FsFileViewModel(TresorId, RelPath, directoryChild.ToRelPathInfo(), false);
    }

    private ICloudBrowserItemViewModel RelPathInfoToItem(RelPathInfo relPathInfo)
    {
        if (relPathInfo.IsDirectory)
        {
            return new FsDirectoryViewModel(TresorId, RelPath, relPathInfo);
        }

        return new FsFileViewModel(TresorId, RelPath, relPathInfo, false);
    }

    private void UpdateHasLockedFile()
    {
        // A lock counts when it is in the open tresor and its parent path equals RelPath, i.e. it
        // is on an item in this directory.
        HasLockedFile = _coreService.Cache.Locks.Any(x =>
            x.Value.TresorId == TresorId &&
            PathUtilities.RelPathUtils.GetParentRelPathOrEmpty(x.Value.Proto.RelPath).Equals(RelPath));
        UpdateColumnWidth();
    }

    private async Task UpdateFileViewModelAsync(FsFileViewModel fsFileViewModel, RelPathInfo change)
    {
        // Every changed file gets its thumbnail queued again.
        AddItemToThumbnailLoadQueue(fsFileViewModel);

        // A lock id appearing on an unlocked file fetches the lock state for the locker; a lock id
        // of 0 on a locked file clears it.
        if (!fsFileViewModel.IsLocked && change.FileLockId != 0)
        {
            (await _coreService.Core.GetFileLockStateAsync(change.FileLockIdWrapper, TresorId)).Handle<FileLockState>(state =>
            {
                fsFileViewModel.Locker = new LockerViewModel(state);
            });
            fsFileViewModel.UpdateLockerInfo();
        }
        else if (fsFileViewModel.IsLocked && change.FileLockId == 0)
        {
            fsFileViewModel.Locker = null;
            fsFileViewModel.UpdateLockerInfo();
        }
    }

    public bool IsInMultiFileAutoDeletionLink()
    {
        // Requires the open tresor to be a Temp tresor, a path of fewer than two elements, and
        // more than one row, all of them files.
        if (!_coreService.Cache.Tresors.TryGetValue(TresorId, out var tresorState) || tresorState.Proto.SpecialTresorType != TresorState.Types.SpecialTresorType.Temp)
        {
            return false;
        }

        if (PathUtilities.RelPathUtils.GetAllRelPathElements(RelPath).Count >= 2)
        {
            return false;
        }

        if (Items.Count > 1)
        {
            return Items.All(x => x.GroupType == CloudBrowserGroupType.File);
        }

        return false;
    }

    private async Task CheckFolderStructureChangesAsync(UserspaceState state)
    {
        // Nothing is checked without subtresor mappings or while the userspace is restricted.
        if (!state.RootTresorForSubtresorWrapper.Any() || state.RestrictionState != UserspaceState.Types.RestrictionState.None)
        {
            return;
        }

        var folderStructureChanges = new List<FolderStructureChangesViewModel.FolderStructureChangeItem>();
        foreach (var entry in state.RootTresorForSubtresorWrapper)
        {
            TresorId tresorId = entry.Key;
            // Names come from SubfolderUtil when available, otherwise from a direct core query.
            TresorState tresorState = SubfolderUtil.GetTresorState(tresorId)
                                      ?? (await _coreService.Core.GetTresorStateAsync(tresorId)).Proto;

            foreach (TresorId subtresorId in entry.Value)
            {
                TresorState subtresorState = SubfolderUtil.GetTresorState(subtresorId)
                                             ?? (await _coreService.Core.GetTresorStateAsync(subtresorId)).Proto;
                folderStructureChanges.Add(new FolderStructureChangesViewModel.FolderStructureChangeItem
                {
                    SubtresorName = subtresorState.Name,
                    TresorName = tresorState.Name,
                    TresorId = tresorId,
                    SubtresorId = subtresorId
                });
            }
        }

        var folderStructureChangesToBeShown = new List<FolderStructureChangesViewModel.FolderStructureChangeItem>();
        // Only changes not shown before are kept, checked and recorded under the lock so
        // concurrent calls can't both show one.
        lock (_folderStructureChangesLock)
        {
            foreach (var change in folderStructureChanges)
            {
                if (!_alreadyShownFolderStructureChanges.Contains(change))
                {
                    _alreadyShownFolderStructureChanges.Add(change);
                    folderStructureChangesToBeShown.Add(change);
                }
            }
        }

        if (!folderStructureChangesToBeShown.Any())
        {
            return;
        }

        TaskUtilities.FireAndForgetQuietAsync(DispatcherExtensions.RunOnGuiAsync<Task>(async () =>
        {
            // After the dialog closes, every shown subtresor is left and the leave is logged.
            await _dialogService.ShowFolderStructureChangesAsync(folderStructureChangesToBeShown);
            foreach (var subtresorId in folderStructureChangesToBeShown.Select(x => x.SubtresorId))
            {
                await _coreService.Core.LeaveTresorAsync(subtresorId, false);
            }

            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Tresor_Leave_On_Structure_Change, false);
        }, DispatcherPriority.ApplicationIdle));
    }

    private void UpdateGroupType(SortType type)
    {
        TaskUtilities.FireAndForgetQuietAsync(DispatcherExtensions.RunOnGuiAsync(() =>
        {
            // Runs on the GUI thread: saves the grouping mode, tells listeners including this
            // page, and requests a userspace refresh.
            GlobalData.SortMode = type;
            MessengerInstance.Send(new CloudBrowserGroupingChanged(GlobalData.SortMode));
            TaskUtilities.FireAndForgetUnsafeAsync(_coreService.Core.GetUserspaceStateAsync());
        }, DispatcherPriority.ApplicationIdle));
    }

    private void UpdateV3TresorCreationForced(UserspaceState userspaceState, bool isAfterV2TresorInvitationAccept = false)
    {
        bool isV3TresorCreationForced = userspaceState.IsV3TresorCreationForced;
        // Without forcing from the userspace there is nothing more to decide.
        if (!isV3TresorCreationForced)
        {
            IsV3TresorCreationForced = false;
            return;
        }

        // Forcing stands only when no loaded, non-special V2 tresor exists, and then type grouping
        // becomes name grouping. With V2 tresors forcing is lifted, and accepting the first one
        // switches grouping to type.
        int v2TresorCount = _coreService.Cache.GetLoadedNotSpecialTresors().Count(x => !x.Proto.IsV3());
        if (v2TresorCount == 0)
        {
            if (GlobalData.SortMode == SortType.type)
            {
                UpdateGroupType(SortType.name);
            }
        }
        else
        {
            isV3TresorCreationForced = false;
            if (isAfterV2TresorInvitationAccept && v2TresorCount == 1)
            {
                UpdateGroupType(SortType.type);
            }
        }

        IsV3TresorCreationForced = isV3TresorCreationForced;
    }

    private void AddItemToThumbnailLoadQueue(FsFileViewModel fsFileViewModel)
    {
        ErrorHandlerUtils.HandleExceptions(() =>
        {
            lock (_thumbnailLock)
            {
                // Enqueue happens under the lock; the event is set after it so the loop finds the
                // file once it wakes.
                _thumbnailsQueue.Enqueue(fsFileViewModel);
            }

            _thumbnailEvent.Set();
        });
    }

    public void SetCurrentVisibleItems(List<ICloudBrowserItemViewModel> visibleItems)
    {
        lock (_thumbnailLock)
        {
            // The visible queue is replaced, not appended; only file rows are kept.
            _thumbnailsVisibleItemsQueue.Clear();
            foreach (var fsFileViewModel in visibleItems.OfType<FsFileViewModel>().ToList())
            {
                _thumbnailsVisibleItemsQueue.Enqueue(fsFileViewModel);
            }
        }
    }

    private void ClearThumbnailLoadingQueue()
    {
        lock (_thumbnailLock)
        {
            _thumbnailsQueue.Clear();
            _thumbnailsVisibleItemsQueue.Clear();
        }
    }

    private FsFileViewModel? GetNextFileToLoadThumbnail()
    {
        lock (_thumbnailLock)
        {
            // Visible files first, then the backlog; null when both are empty.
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
            // Waits for a signal, then drains both queues. Each thumbnail load blocks this thread,
            // and an exception is logged without stopping the loop.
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
                    var fsFileViewModel = GetNextFileToLoadThumbnail();
                    if (fsFileViewModel == null)
                    {
                        break;
                    }

                    fsFileViewModel.LoadThumbnailAsync().AsSync();
                    Thread.Yield();
                }
                catch (Exception e)
                {
                    TaskUtilities.FireAndForgetQuietAsync(_log.LogErrorAsync("Thumbnail exception", e));
                }
            }
        }
    }
    
    public SubfolderRootFolderViewModel MakeSureSubfolderRootFolderViewModelInItems(string containerId, string? parentPath)
    {
        // Outside the root page no row is made and null is returned. An existing row for the
        // container is reused; otherwise the row is named by the parent path's first element.
        if (!IsRoot)
        {
            return null;
        }
        if (Items.FirstOrDefault(x => x is SubfolderRootFolderViewModel a && a.ContainerId.Equals(containerId)) is SubfolderRootFolderViewModel existing)
        {
            return existing;
        }

        string subfolderParentName = PathUtilities.RelPathUtils.GetAllRelPathElements(parentPath)[0];
        var subfolderRootFolderViewModel = new SubfolderRootFolderViewModel(containerId, subfolderParentName, IsTrash);
        Items.Add(subfolderRootFolderViewModel);
        return subfolderRootFolderViewModel;
    }

    private async Task OnTresorStateChanged_VshAsync(ProtoWrapper<TresorState> tresor)
    {
        TresorId tresorId = tresor.TresorId;

        // A Waiting tresor is remembered as a pending invitation, and states other than Loaded are
        // ignored.
        if (tresor.Proto.State == TresorState.Types.State.Waiting)
        {
            _invitationTresorIds.Add(tresorId);
            return;
        }

        if (tresor.Proto.State != TresorState.Types.State.Loaded)
        {
            return;
        }

        string containerId = tresor.Proto.ContainerId;
        string parentPath = tresor.Proto.ParentPath;
        
        // An accepted invitation inside a container marks the container ignored and opens it at
        // the parent path with the tresor's name highlighted.
        if (_invitationTresorIds.Remove(tresorId)) 
        {
            if (!string.IsNullOrEmpty(parentPath))
            {
                _globalData.AddVshIgnoredContainerId(containerId);
                await _cloudBrowserService.ShowCloudBrowserAsync(containerId, parentPath, new List<string> { tresor.Proto.Name });
                return;
            }
        }
        
        // Only containers not yet ignored count, and only while fewer than three are recorded;
        // e.g. with three stored ids, no more are added.
        if (string.IsNullOrEmpty(parentPath) || _globalData.VshIgnoredContainerIds is not { Count: < 3 } || _globalData.VshIgnoredContainerIds.Contains(containerId))
        {
            return;
        }

        _globalData.AddVshIgnoredContainerId(containerId);

        if (_isFirstStart)
        {
            return;
        }

        if (!_wasVshInfoModalShown)
        {
            _wasVshInfoModalShown = true;
            await _dialogService.ShowDialogAsync<VisibleSubfolderHierarchyInfoViewModel>();
        }
    }
}
