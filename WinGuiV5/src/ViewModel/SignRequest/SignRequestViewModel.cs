/*
 * Backs the sign-request list page. It copies the core's live links into List, but only links that
 * are document-signing links, have a non-empty email whitelist and belong to a cached tresor that
 * is not a data room. A WPF ListCollectionView over List applies grouping, sorting and filtering.
 * Core events are marshalled onto the GUI thread before List is touched, and each change to List
 * recomputes the forced pending and creator filters. Sort state, filter flags and column widths
 * are bindable properties whose setters also notify the derived properties that read them. Item
 * actions reached through ISignRequestHost open dialogs or call core inactivate and remove
 * operations, then report the outcome by toast or message box.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors.Core;
using System.Collections.Specialized;
using System.Runtime.InteropServices;
using Google.Protobuf.Collections;
using Newtonsoft.Json;
using SmartFormat;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Behaviors;
using WinGuiV5.Enums;
using WinGuiV5.Exceptions;
using WinGuiV5.Model.Commands;
using WinGuiV5.Model.EmailLink;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Services.Share;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Utilities.CollectionExtensions;
using WinGuiV5.Utilities.PathUtilities;
using WinGuiV5.View.Components;
using WinGuiV5.View.ContextMenuFactory;
using WinGuiV5.View.Tutorials;
using WinGuiV5.ViewModel.EmailLink;
using WinGuiV5.ViewModel.Share.Refactor;
using WinGuiV5.Windows;
using WinGuiV5.Windows.SelectedContents;
using ErrorCode = Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode;
using Extensions = WinGuiV5.View.Tutorials.Extensions;

namespace WinGuiV5.ViewModel.SignRequest
{
    /// <summary>
    /// Serves two roles: it is the selectable source for the shared side panel through
    /// ISelectedContentHost, and the host that item view models call back into through
    /// ISignRequestHost. The constructor attaches handlers to core events, to List and to Global,
    /// and only Dispose detaches them.
    /// </summary>
    public class SignRequestViewModel : ViewModelBase, ISelectedContentHost, IDisposable, ISignRequestHost
    {
        /// <summary>
        /// Backing field for SelectedItem. The live-link handler writes it directly while the page
        /// is inactive, so neither SelectionChanged nor a side-panel switch is raised then.
        /// </summary>
        private SignRequestItemViewModel _selectedItem;
        /// <summary>
        /// Holds a scroll target only for the duration of one change notification, because the
        /// setter resets it to null right after publishing it.
        /// </summary>
        private SignRequestItemViewModel _scrollToItem;
        private readonly ICoreService _coreService;
        private readonly IMainService _mainService;
        private readonly ILiveLinkService _liveLinkService;
        private readonly IDialogService _dialogService;
        private readonly IUserSpecificObjectsService _userSpecificObjectsService;
        private readonly IAdditionalContentSwitcherService _additionalContentSwitcherService;
        private readonly ICloudBrowserService _cloudBrowserService;
        private readonly IToastManager _toastManager;
        private readonly INavigationService _navigationService;
        private readonly ISignRequestService _signRequestService;
        private readonly SignRequestTutorial _signRequestTutorial;
        private readonly SignRequestLinkContextMenuFactory _contextMenuFactory;
        /// <summary>
        /// Shown in the side panel on init and whenever SelectedItem becomes null.
        /// </summary>
        private readonly GlobalSelectedSkeleton _globalAdditionalContent = new GlobalSelectedSkeleton(SkeletonType.SignRequest);
        /// <summary>
        /// Latest userspace state. Feature-flag and role properties read it, and new items receive
        /// it when they are created.
        /// </summary>
        private UserspaceState _userspaceState;
        /// <summary>
        /// Current sort column. Sort compares against it to decide whether to toggle direction or
        /// start ascending.
        /// </summary>
        private SignRequestLinksColumns _sortingBy;
        /// <summary>
        /// Current sort direction, used only for the chosen column. The pending and marked keys
        /// always sort descending.
        /// </summary>
        private ListSortDirection _sortDirection;
        private string _filterName;
        /// <summary>
        /// When false, only requests created by the current user pass Filter. When true, requests
        /// by others pass too and the creator column gets a width.
        /// </summary>
        private bool _isShowAllCreator;
        /// <summary>
        /// The three status flags are combined with OR in Filter: an item passes if it matches any
        /// enabled status.
        /// </summary>
        private bool _isFilteredByPending;
        private bool _isFilteredByClosed;
        private bool _isFilteredBySigned;
        /// <summary>
        /// True while some request can be signed by the current user. A pending filter set in that
        /// state is then not counted by HasActiveStatusFilter.
        /// </summary>
        private bool _isPendingFilterForced;
        /// <summary>
        /// True while some request created by someone else awaits the current user's signature.
        /// Showing all creators then does not count as an active filter.
        /// </summary>
        private bool _isCreatorFilterForced;
        /// <summary>
        /// Total list width, taken from Loaded or SizeChanged. The name column gets whatever
        /// remains after the fixed columns.
        /// </summary>
        private double _columnWidthAll;
        private double _columnWidthCreateDate;
        private double _columnWidthName;
        private double _columnWidthStatus;
        private double _columnWidthType;
        private double _columnWidthSigner;
        private double _columnWidthCloseDate;
        private double _columnWidthCreator;
        /// <summary>
        /// Starts true. A rejected drag-enter sets it false, and drag-leave or drop sets it true
        /// again.
        /// </summary>
        private bool _allowDrop = true;

        #region Properties

        /// <summary>
        /// Source collection behind the view. The live-link handler adds items and the removal
        /// handler removes them. Filter, grouping and sort are applied by ListCollectionView, not
        /// by this collection.
        /// </summary>
        public ObservableCollection<SignRequestItemViewModel> List { get; } = new ObservableCollection<SignRequestItemViewModel>();

        private CoreBase Core { get { return _coreService.Core; } }

        /// <summary>
        /// The setter notifies every flag and role property derived from the state, so bindings
        /// re-read them after a userspace state event.
        /// </summary>
        protected UserspaceState UserspaceState
        {
            get => _userspaceState;
            set
            {
                if (Equals(_userspaceState, value))
                {
                    return;
                }

                _userspaceState = value;

                NotifyPropertyChanged(nameof(CanDeletePermanently));
                NotifyPropertyChanged(nameof(HasPackaging2024VisibleFeatureFlag));
                NotifyPropertyChanged(nameof(HasEsignRequestAccessHiddenFeatureFlag));
                NotifyPropertyChanged(nameof(IsSignFeatureAvailable));
                NotifyPropertyChanged(nameof(IsQualifiedTypeVisible));
                NotifyPropertyChanged(nameof(IsAssignedUser));
                NotifyPropertyChanged(nameof(IsCoAdmin));
                NotifyPropertyChanged(nameof(UserspaceState));
            }
        }

        /// <summary>
        /// Per-user global data. It holds the visited sign-request ids that feed each item's marked
        /// state.
        /// </summary>
        private GlobalData Global { get { return _userSpecificObjectsService.UserSpecificObjects.Global.GlobalSpecificData; } }

        public MainWindowViewModel MainWindowVm => _mainService.MainModel.MainWindowVm;

        /// <summary>
        /// Decides whether a live-link update may change the selection through SelectedItem, which
        /// reaches the side panel, or only through the backing field.
        /// </summary>
        public bool IsPageActive => _navigationService.CurrentPageKey == "SignRequests";

        /// <summary>
        /// The default view of List, so bindings that use List directly see the same filter,
        /// grouping and sort configured on it.
        /// </summary>
        public ListCollectionView ListCollectionView => (ListCollectionView)CollectionViewSource.GetDefaultView(List);

        /// <summary>
        /// Both sort setters notify all five per-column direction properties, because changing
        /// either one can move the arrow from one column header to another.
        /// </summary>
        private SignRequestLinksColumns SortingBy
        {
            get => _sortingBy;
            set
            {
                if (_sortingBy == value)
                {
                    return;
                }

                _sortingBy = value;

                NotifyPropertyChanged(nameof(SortDirectionName));
                NotifyPropertyChanged(nameof(SortDirectionExpiry));
                NotifyPropertyChanged(nameof(SortDirectionCreate));
                NotifyPropertyChanged(nameof(SortDirectionType));
                NotifyPropertyChanged(nameof(SortDirectionCreator));
                NotifyPropertyChanged(nameof(SortingBy));
            }
        }

        private ListSortDirection SortDirection
        {
            get => _sortDirection;
            set
            {
                if (_sortDirection == value)
                {
                    return;
                }

                _sortDirection = value;

                NotifyPropertyChanged(nameof(SortDirectionName));
                NotifyPropertyChanged(nameof(SortDirectionExpiry));
                NotifyPropertyChanged(nameof(SortDirectionCreate));
                NotifyPropertyChanged(nameof(SortDirectionType));
                NotifyPropertyChanged(nameof(SortDirectionCreator));
                NotifyPropertyChanged(nameof(SortDirection));
            }
        }

        /// <summary>
        /// The setter has no equality guard, so assigning the same item again raises
        /// SelectionChanged again. Null does not raise the event; it switches the side panel back
        /// to the global skeleton.
        /// </summary>
        public SignRequestItemViewModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                _selectedItem = value;
                NotifyPropertyChanged(nameof(SelectedItem));

                if (_selectedItem == null)
                {
                    _additionalContentSwitcherService.Selectioner.ChangeSelected(_globalAdditionalContent);
                }
                else
                {
                    SelectionChanged?.Invoke(_selectedItem);
                }
            }
        }

        /// <summary>
        /// Set only from ScrollToAnItem, which posts the assignment to the GUI dispatcher after
        /// Task.Yield.
        /// </summary>
        public SignRequestItemViewModel ScrollToItem
        {
            get => _scrollToItem;
            private set
            {
                if (Equals(_scrollToItem, value))
                {
                    return;
                }

                _scrollToItem = value;

                // The non-null value exists only while this notification runs, so listeners must
                // act on it here. The following lines clear it again.
                NotifyPropertyChanged(nameof(ScrollToItem));

                if (_scrollToItem == null)
                {
                    return;
                }

                // make it null immediately so it can be scrolled to the same item next time
                ScrollToItem = null;
            }
        }

        /// <summary>
        /// Reads the field, not the property. Its change notification comes from the UserspaceState
        /// setter.
        /// </summary>
        public bool CanDeletePermanently => _userspaceState.CanDeletePermanently();

        #endregion

        #region Sorting

        #region Commands

        public ICommand SortByNameCommand { get; }
        public ICommand SortByExpiryCommand { get; }
        public ICommand SortByCreateCommand { get; }
        public ICommand SortByTypeCommand { get; }
        public ICommand SortByCreatorCommand { get; }

        #endregion

        #region Sort Directions

        /// <summary>
        /// Each per-column arrow comes from ConvertSortDirection, which returns None for every
        /// column except the current SortingBy.
        /// </summary>
        public Behaviors.SortDirection SortDirectionName => ConvertSortDirection(SignRequestLinksColumns.Name);

        public Behaviors.SortDirection SortDirectionExpiry => ConvertSortDirection(SignRequestLinksColumns.ExpiryDate);

        public Behaviors.SortDirection SortDirectionCreate => ConvertSortDirection(SignRequestLinksColumns.CreateDate);

        public Behaviors.SortDirection SortDirectionType => ConvertSortDirection(SignRequestLinksColumns.Type);

        public Behaviors.SortDirection SortDirectionCreator => ConvertSortDirection(SignRequestLinksColumns.Creator);

        #endregion

        /// <summary>
        /// Example: with SortingBy set to Name and SortDirection Descending, SortDirectionName
        /// yields Descending and the other four properties yield None.
        /// </summary>
        private Behaviors.SortDirection ConvertSortDirection(SignRequestLinksColumns column)
        {
            if (SortingBy != column)
            {
                return Behaviors.SortDirection.None;
            }

            return SortDirection == ListSortDirection.Ascending ? Behaviors.SortDirection.Ascending : Behaviors.SortDirection.Descending;
        }

        #endregion

        #region Drag N Drop

        /// <summary>
        /// Bound by the view to its drop target. OnDragEnter turns it off to refuse a drag, and
        /// OnDragLeave and OnDragDrop turn it back on.
        /// </summary>
        public bool AllowDrop
        {
            get => _allowDrop;
            set
            {
                if (_allowDrop == value)
                {
                    return;
                }

                _allowDrop = value;
                NotifyPropertyChanged(nameof(AllowDrop));
            }
        }

        /// <summary>
        /// Receive raw DragEventArgs from the view. Only a single existing .pdf file that is not on
        /// the mounted WebDAV drive passes OnDragEnter.
        /// </summary>
        public ICommand DragEnterCommand { get; }
        public ICommand DragLeaveCommand { get; }
        public ICommand DragDropCommand { get; }

        #endregion

        #region Commands

        /// <summary>
        /// Size and load events keep ColumnWidthAll current. The filter and sort commands toggle
        /// the properties below.
        /// </summary>
        public ICommand SizeChangedCommand { get; }
        public ICommand LoadedCommand { get; }
        public ICommand CreateSignRequestCommand { get; }
        public ICommand ClearAllFiltersCommand { get; }
        public ICommand DeleteAllClosedCommand { get; }
        public ICommand FilterClosedCommand { get; }
        public ICommand FilterPendingCommand { get; }
        public ICommand FilterSignedCommand { get; }
        public ICommand FilterCreatorCommand { get; }

        #endregion

        #region Filter

        /// <summary>
        /// Turning this off while sorted by Creator falls back to sorting by Name, because the
        /// creator column then gets width zero. Column widths are recomputed because the creator
        /// and signer widths depend on this flag.
        /// </summary>
        public bool IsShowAllCreator
        {
            get => _isShowAllCreator;
            set
            {
                if (_isShowAllCreator == value)
                {
                    return;
                }

                bool oldValue = IsShowAllCreator;

                _isShowAllCreator = value;

                NotifyPropertyChanged(nameof(HasActiveCreatorFilter));
                NotifyPropertyChanged(nameof(HasActiveFilter));
                NotifyPropertyChanged(nameof(IsShowAllCreator));

                if (oldValue == IsShowAllCreator)
                {
                    return;
                }

                // Sort(Name) called from another column starts ascending.
                if (!IsShowAllCreator && _sortingBy == SignRequestLinksColumns.Creator)
                {
                    Sort(SignRequestLinksColumns.Name);
                }

                UpdateColumnWidth();
                ListCollectionView.Refresh();
            }
        }

        /// <summary>
        /// Compared ordinally, so a change of case alone still refreshes the view. Filter itself
        /// matches case-insensitively because it lowercases both strings.
        /// </summary>
        public string FilterName
        {
            get => _filterName;
            set
            {
                if (string.Equals(_filterName, value, StringComparison.Ordinal))
                {
                    return;
                }

                string oldValue = FilterName;

                _filterName = value;

                NotifyPropertyChanged(nameof(HasActiveNameFilter));
                NotifyPropertyChanged(nameof(FilterName));

                if (oldValue == FilterName)
                {
                    return;
                }

                ListCollectionView.Refresh();
            }
        }

        /// <summary>
        /// Each status flag setter notifies HasActiveStatusFilter and HasActiveFilter, then
        /// refreshes the view so Filter runs again for every item.
        /// </summary>
        public bool IsFilteredByPending
        {
            get => _isFilteredByPending;
            set
            {
                if (_isFilteredByPending == value)
                {
                    return;
                }

                bool oldValue = IsFilteredByPending;

                _isFilteredByPending = value;

                NotifyPropertyChanged(nameof(HasActiveStatusFilter));
                NotifyPropertyChanged(nameof(HasActiveFilter));
                NotifyPropertyChanged(nameof(IsFilteredByPending));

                if (oldValue == IsFilteredByPending)
                {
                    return;
                }

                ListCollectionView.Refresh();
            }
        }

        public bool IsFilteredByClosed
        {
            get => _isFilteredByClosed;
            set
            {
                if (_isFilteredByClosed == value)
                {
                    return;
                }

                bool oldValue = IsFilteredByClosed;

                _isFilteredByClosed = value;

                NotifyPropertyChanged(nameof(HasActiveStatusFilter));
                NotifyPropertyChanged(nameof(HasActiveFilter));
                NotifyPropertyChanged(nameof(IsFilteredByClosed));

                if (oldValue == IsFilteredByClosed)
                {
                    return;
                }

                ListCollectionView.Refresh();
            }
        }

        public bool IsFilteredBySigned
        {
            get => _isFilteredBySigned;
            set
            {
                if (_isFilteredBySigned == value)
                {
                    return;
                }

                bool oldValue = _isFilteredBySigned;

                _isFilteredBySigned = value;

                NotifyPropertyChanged(nameof(HasActiveStatusFilter));
                NotifyPropertyChanged(nameof(HasActiveFilter));
                NotifyPropertyChanged(nameof(IsFilteredBySigned));

                if (oldValue == _isFilteredBySigned)
                {
                    return;
                }

                ListCollectionView.Refresh();
            }
        }

        /// <summary>
        /// These flag and role properties read _userspaceState on each access. Their change
        /// notifications are raised by the UserspaceState setter.
        /// </summary>
        public bool HasPackaging2024VisibleFeatureFlag => _userspaceState.HasPackaging2024VisibleFeatureFlag();

        public bool HasEsignRequestAccessHiddenFeatureFlag => _userspaceState.HasEsignRequestAccessHiddenFeatureFlag();

        public bool IsSignFeatureAvailable => _userspaceState.IsSimpleDocumentSigningEnabled();

        public bool IsQualifiedTypeVisible => _userspaceState.HasQualifiedSignRequestFeatureFlag();

        public bool IsAssignedUser => _userspaceState.IsAssignedUser();

        /// <summary>
        /// True only when the state's user type is co-admin. ShowFeatureNotAvailableDialogAsync
        /// uses it, together with IsAssignedUser, to choose a dialog.
        /// </summary>
        public bool IsCoAdmin => UserspaceState.GetUserType() == SignRequestTutorial.Types.UserType.CoAdmin;

        /// <summary>
        /// Kept separate from HasActiveFilter, so search text alone does not count as an active
        /// filter.
        /// </summary>
        public bool HasActiveNameFilter => FilterName.IsNotNullOrEmpty();

        /// <summary>
        /// Combines status and creator filters only. A forced pending filter or a forced creator
        /// filter does not count.
        /// </summary>
        public bool HasActiveFilter => HasActiveStatusFilter || HasActiveCreatorFilter;

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so only the pending flag is discounted when forced.
        /// Example: pending on and forced, closed off, signed off gives false; turning closed on
        /// gives true.
        /// </summary>
        public bool HasActiveStatusFilter => IsFilteredByClosed || IsFilteredByPending && !IsPendingFilterForced || IsFilteredBySigned;

        /// <summary>
        /// Showing all creators counts as a filter only when it was not forced by a request that
        /// someone else created and the user must sign.
        /// </summary>
        private bool HasActiveCreatorFilter => IsShowAllCreator && !IsCreatorFilterForced;

        /// <summary>
        /// Set only by UpdateForcedFilters. Its notifications keep HasActiveStatusFilter and
        /// HasActiveFilter in step.
        /// </summary>
        public bool IsPendingFilterForced
        {
            get => _isPendingFilterForced;
            private set
            {
                if (_isPendingFilterForced == value)
                {
                    return;
                }

                _isPendingFilterForced = value;

                NotifyPropertyChanged(nameof(HasActiveStatusFilter));
                NotifyPropertyChanged(nameof(HasActiveFilter));
                NotifyPropertyChanged(nameof(IsPendingFilterForced));
            }
        }

        /// <summary>
        /// Set only by UpdateForcedFilters, which derives it from List.
        /// </summary>
        public bool IsCreatorFilterForced
        {
            get => _isCreatorFilterForced;
            private set
            {
                if (_isCreatorFilterForced == value)
                {
                    return;
                }

                _isCreatorFilterForced = value;

                NotifyPropertyChanged(nameof(HasActiveCreatorFilter));
                NotifyPropertyChanged(nameof(HasActiveFilter));
                NotifyPropertyChanged(nameof(IsCreatorFilterForced));
            }
        }

        public ICommand EmptyViewLearnMoreCommand { get; }
        public ICommand EmptyViewContactSupportCommand { get; }
        public ICommand EmptyViewTryAdminCommand { get; }
        public ICommand EmptyViewPurchaseCommand { get; }
        public ICommand EmptyViewRequestAccessCommand { get; }

        #endregion

        #region Dynamic Column Width

        /// <summary>
        /// The list columns bind to these widths. UpdateColumnWidth sets all of them except
        /// ColumnWidthAll, which comes from the view's size.
        /// </summary>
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

        public double ColumnWidthCreateDate
        {
            get => _columnWidthCreateDate;
            set
            {
                if (_columnWidthCreateDate == value)
                {
                    return;
                }

                _columnWidthCreateDate = value;
                NotifyPropertyChanged(nameof(ColumnWidthCreateDate));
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

        public double ColumnWidthStatus
        {
            get => _columnWidthStatus;
            set
            {
                if (_columnWidthStatus == value)
                {
                    return;
                }

                _columnWidthStatus = value;
                NotifyPropertyChanged(nameof(ColumnWidthStatus));
            }
        }

        public double ColumnWidthType
        {
            get => _columnWidthType;
            set
            {
                if (_columnWidthType == value)
                {
                    return;
                }

                _columnWidthType = value;
                NotifyPropertyChanged(nameof(ColumnWidthType));
            }
        }

        public double ColumnWidthSigner
        {
            get => _columnWidthSigner;
            set
            {
                if (_columnWidthSigner == value)
                {
                    return;
                }

                _columnWidthSigner = value;
                NotifyPropertyChanged(nameof(ColumnWidthSigner));
            }
        }

        public double ColumnWidthCloseDate
        {
            get => _columnWidthCloseDate;
            set
            {
                if (_columnWidthCloseDate == value)
                {
                    return;
                }

                _columnWidthCloseDate = value;
                NotifyPropertyChanged(nameof(ColumnWidthCloseDate));
            }
        }

        public double ColumnWidthCreator
        {
            get => _columnWidthCreator;
            set
            {
                if (_columnWidthCreator == value)
                {
                    return;
                }

                _columnWidthCreator = value;
                NotifyPropertyChanged(nameof(ColumnWidthCreator));
            }
        }

        #endregion

        /// <summary>
        /// Leaves all services null and attaches no events or commands, so an instance built this
        /// way has none of the behaviour below.
        /// </summary>
        protected SignRequestViewModel()
        {
        }

        /// <summary>
        /// Order matters here. The userspace state is applied first because new items are built
        /// with it. OnCollectionChanged is attached before the cache replay, so items added by the
        /// replay update the forced filters.
        /// </summary>
        public SignRequestViewModel(ICoreService coreService, IMainService mainService, ILiveLinkService liveLinkService, IDialogService dialogService, IUserSpecificObjectsService userSpecificObjectsService, IAdditionalContentSwitcherService additionalContentSwitcherService, ICloudBrowserService cloudBrowserService, IToastManager toastManager, INavigationService navigationService, ISignRequestService signRequestService, SignRequestTutorial signRequestTutorial, SignRequestLinkContextMenuFactory contextMenuFactory)
        {
            _coreService = coreService;
            _mainService = mainService;
            _liveLinkService = liveLinkService;
            _dialogService = dialogService;
            _userSpecificObjectsService = userSpecificObjectsService;
            _additionalContentSwitcherService = additionalContentSwitcherService;
            _cloudBrowserService = cloudBrowserService;
            _toastManager = toastManager;
            _navigationService = navigationService;
            _signRequestService = signRequestService;
            _signRequestTutorial = signRequestTutorial;
            _contextMenuFactory = contextMenuFactory;

            OnUserspaceStateEvent(_userSpecificObjectsService.UserSpecificObjects.UserspaceState);

            List.CollectionChanged += OnCollectionChanged;
            // Replays links already held in the core cache through the same handler that live
            // events use, so links known before construction also become items.
            _coreService.Cache.LiveLinks.Select(pair => pair.Value).ForEach(OnLiveLinkStateEvent);

            // Added and changed links share one handler, which either updates the matching item or
            // creates a new one.
            Core.LiveLinkStateEvent += OnLiveLinkStateEvent;
            Core.LiveLinkAddedEvent += OnLiveLinkStateEvent;
            Core.LiveLinkRemovedEvent += OnLiveLinkStateRemovedEvent;
            Core.UserspaceStateEvent += OnUserspaceStateEvent;

            // Besides setting the column, Sort installs the sort descriptions on the view.
            // Grouping and the filter delegate are installed next.
            Sort(SignRequestLinksColumns.Name);
            SetupGroupDescriptions();
            SetUpFilter();

            SizeChangedCommand = new DelegateCommand(OnSizeChanged);
            LoadedCommand = new DelegateCommand(OnLoaded);
            CreateSignRequestCommand = new AsyncDelegateCommand(CreateSignRequestActionAsync);
            DeleteAllClosedCommand = new AsyncDelegateCommand(DeleteAllClosedActionAsync);
            FilterClosedCommand = new DelegateCommand(FilterClosedAction);
            FilterSignedCommand = new DelegateCommand(FilterSignedAction);
            FilterPendingCommand = new DelegateCommand(FilterPendingAction);
            FilterCreatorCommand = new DelegateCommand(FilterCreatorAction);
            ClearAllFiltersCommand = new DelegateCommand(ClearAllFiltersAction);
            SortByNameCommand = new DelegateCommand(_ => Sort(SignRequestLinksColumns.Name));
            SortByCreateCommand = new DelegateCommand(_ => Sort(SignRequestLinksColumns.CreateDate));
            SortByTypeCommand = new DelegateCommand(_ => Sort(SignRequestLinksColumns.Type));
            SortByCreatorCommand = new DelegateCommand(_ => Sort(SignRequestLinksColumns.Creator));
            SortByExpiryCommand = new DelegateCommand(_ => Sort(SignRequestLinksColumns.ExpiryDate));
            EmptyViewLearnMoreCommand = new DelegateCommand(EmptyViewLearnMoreAction);
            EmptyViewTryAdminCommand = new AsyncDelegateCommand(EmptyViewTryAdminActionAsync);
            EmptyViewRequestAccessCommand = new DelegateCommand(EmptyViewRequestAccessAction);
            EmptyViewContactSupportCommand = new AsyncDelegateCommand(EmptyViewContactSupportActionAsync);
            // Built from the same method as EmptyViewTryAdminCommand.
            EmptyViewPurchaseCommand = new AsyncDelegateCommand(EmptyViewTryAdminActionAsync);
            Global.PropertyChanged += OnVisitedSignRequestChanged;
            DragEnterCommand = new DelegateCommand(OnDragEnter);
            DragLeaveCommand = new DelegateCommand(OnDragLeave);
            DragDropCommand = new DelegateCommand(OnDragDrop);
        }

        /// <summary>
        /// Every early return inside the try leaves success false, so the finally block refuses the
        /// drag: it hides the tooltip, sets Effects to None, marks the event handled and turns
        /// AllowDrop off. An argument that is not DragEventArgs returns before the try and is not
        /// refused this way.
        /// </summary>
        private void OnDragEnter(object obj)
        {
            bool success = false;

            if (!(obj is DragEventArgs args))
            {
                return;
            }

            try
            {
                // The true argument allows data that has to be converted into the FileDrop format.
                if (!args.Data.GetDataPresent(DataFormats.FileDrop, true))
                {
                    return;
                }

                string[] files = args.Data.GetData(DataFormats.FileDrop, true) as string[];

                // The check also catches null, because null != 1. Dragging two PDFs at once is
                // therefore refused as well.
                if (files?.Length != 1)
                {
                    return;
                }

                string file = files[0];

                if (!File.Exists(file))
                {
                    return;
                }

                // The extension is lowercased first, so "REPORT.PDF" passes and "report.docx" is
                // refused.
                if (Path.GetExtension(file)?.ToLower() != ".pdf")
                {
                    return;
                }

                // Files on the mounted WebDAV drive are refused even though File.Exists found
                // them. The drive check is evaluated first.
                if (WebDavUiHandler.DriveAvailable && WebDavUiHandler.IsWebDavPath(file))
                {
                    return;
                }

                (Application.Current.MainWindow as WindowHost)?.UpdateDragDropTooltipText(Resources.SignRequest_CreateDialog_Title + " " + Resources.MainWindow_NewLinkDrop, DragAndDropOperations.Link);

                // Reached only when every check passed and the tooltip was updated, so the finally
                // block leaves the drag alone.
                success = true;
            }
            finally
            {
                if (!success)
                {
                    (Application.Current.MainWindow as WindowHost)?.DeactivateDragDropTooltip();
                    args.Effects = DragDropEffects.None;
                    args.Handled = true;
                    AllowDrop = false;
                }
            }
        }

        private void OnDragLeave(object obj)
        {
            AllowDrop = true;
            (Application.Current.MainWindow as WindowHost)?.DeactivateDragDropTooltip();
        }

        /// <summary>
        /// Resets AllowDrop and the tooltip before any check, so a drop that is then ignored still
        /// restores the drag UI. It repeats only the count and existence checks, then starts the
        /// create dialog fire-and-forget with the file path and DragAndDrop as source.
        /// </summary>
        private void OnDragDrop(object obj)
        {
            AllowDrop = true;
            (Application.Current.MainWindow as WindowHost)?.DeactivateDragDropTooltip();

            if (!(obj is DragEventArgs args))
            {
                return;
            }

            string[] files = args.Data.GetData(DataFormats.FileDrop, true) as string[];

            if (files?.Length != 1)
            {
                return;
            }

            string file = files[0];

            if (!File.Exists(file))
            {
                return;
            }

            _signRequestService.ShowCreateDialogAsync(default, "", file, SourceCreate.DragAndDrop).FireAndForgetQuietAsync();
        }

        private void OnVisitedSignRequestChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(Global.VisitedSignRequests))
            {
                return;
            }
        }

        /// <summary>
        /// Runs on each init. The side panel starts on the global skeleton rather than on any
        /// remembered SelectedItem.
        /// </summary>
        public void OnInit()
        {
            // This view model outlives a logout: the previous main window's switcher is dropped.
            SelectionChanged = null;
            _additionalContentSwitcherService.Selectioner.RegisterSelectable(this);
            _additionalContentSwitcherService.Selectioner.ChangeSelected(_globalAdditionalContent);
        }

        public void OnClear()
        {
        }

        /// <summary>
        /// Logs a tab-visit metric when the parameter is a navigation source other than
        /// SignRequest, or is the navigation-bar metrics source. It then re-selects the remembered
        /// item, which may widen the filters so that item is visible.
        /// </summary>
        public override void OnNavigatedTo(object parameter)
        {
            if (parameter is SourceNavigation navigation)
            {
                if (navigation != SourceNavigation.SignRequest)
                {
                    new SignRequestCreationMetrics.MetricType.SignRequestTabVisited(navigation).Log();
                }
            }

            if (parameter is MetricsSource metricsSource)
            {
                if (metricsSource == MetricsSource.NavigationBar)
                {
                    new SignRequestCreationMetrics.MetricType.SignRequestTabVisited(SourceNavigation.NavigationBar).Log();
                }
            }

            SelectAndScrollToItem(SelectedItem);

            // Clears any search left from an earlier visit. The setter refreshes the view only if
            // the text actually changed.
            FilterName = "";

            // If every request was created by someone else and cannot be signed by the user, the
            // creator filter would hide all of them. When the tutorial shows, all creators are
            // revealed. && short-circuits, so TryToShow runs only when that condition holds.
            if (List.IsNotEmpty())
            {
                if (List.All(signRequest => !signRequest.IsCreatedByMe && !signRequest.CanYouSign) &&
                    _signRequestTutorial.TryToShow())
                {
                    IsShowAllCreator = true;
                }
            }
        }

        /// <summary>
        /// Example: from Name ascending, Sort(Name) gives Name descending, and Sort(Name) again
        /// gives ascending. Sort(Type) from any state gives Type ascending. The direction is
        /// computed before SortingBy changes, so the comparison still sees the old column.
        /// </summary>
        private void Sort(SignRequestLinksColumns column)
        {
            SortDirection = SortingBy == column && SortDirection == ListSortDirection.Ascending
                                ? ListSortDirection.Descending
                                : ListSortDirection.Ascending;
            SortingBy = column;
            SetupSortDescriptions();
        }

        /// <summary>
        /// Runs for each item on every view refresh, and DeleteAllClosedActionAsync reuses it. The
        /// tests run in order: name substring, status, creator. Anything that is not an item view
        /// model is rejected.
        /// </summary>
        private bool Filter(object a)
        {
            if (!(a is SignRequestItemViewModel item))
            {
                return false;
            }

            // Case-insensitive substring match. Example: the filter "Contr" matches "Contract.pdf"
            // and "CONTRACT_v2.pdf".
            if (FilterName.IsNotNullOrEmpty() && !item.FileName.ToLower().Contains(FilterName.ToLower()))
            {
                return false;
            }

            if (HasActiveStatusFilter)
            {
                // Passes if the item matches any enabled status. An item that is none of closed,
                // signed or pending is hidden while a status filter is active. Example: with
                // closed and signed on, a pending item is rejected here.
                if (!(IsFilteredByClosed && item.IsStatusClosed) &&
                    !(IsFilteredBySigned && item.IsStatusSigned) &&
                    !(IsFilteredByPending && item.IsStatusPending))
                {
                    return false;
                }
            }

            // The last gate: the item passes when all creators are shown or when the current user
            // created it.
            return IsShowAllCreator || item.IsCreatedByMe;
        }

        /// <summary>
        /// Any add, remove or clear of List can change which requests await the user, so the forced
        /// filters are recomputed.
        /// </summary>
        private void OnCollectionChanged(object a, NotifyCollectionChangedEventArgs __)
        {
            UpdateForcedFilters();
        }

        /// <summary>
        /// Pending is forced when any request can be signed by the user. Creator is forced when
        /// such a request was created by someone else. Returns early when neither forced flag
        /// changed, so ordinary updates leave the user's filters untouched.
        /// </summary>
        private void UpdateForcedFilters()
        {
            bool wasCreatorFilterForced = IsCreatorFilterForced;
            bool wasPendingFilterForced = IsPendingFilterForced;

            IsCreatorFilterForced = List.Any(signRequest => signRequest.CanYouSign && !signRequest.IsCreatedByMe);
            IsPendingFilterForced = List.Any(signRequest => signRequest.CanYouSign);

            if (wasPendingFilterForced == IsPendingFilterForced && wasCreatorFilterForced == IsCreatorFilterForced)
            {
                return;
            }

            // When pending stops being forced, pending stays on if closed or signed is on, and is
            // switched off otherwise. When pending becomes forced, it is switched on.
            if (wasPendingFilterForced != IsPendingFilterForced)
            {
                if (!IsPendingFilterForced)
                {
                    if (IsFilteredBySigned || IsFilteredByClosed)
                    {
                        IsFilteredByPending = true;
                    }
                    else
                    {
                        // IsPendingFilterForced is false in this branch, so pending is turned off.
                        // Example: the last request awaiting the user's signature completes while
                        // no other status filter is on, so every status shows again.
                        IsFilteredByPending = IsPendingFilterForced;
                    }
                }
                else
                {
                    IsFilteredByPending = IsPendingFilterForced;
                }
            }

            if (wasCreatorFilterForced != IsCreatorFilterForced)
            {
                IsShowAllCreator = IsCreatorFilterForced ? IsCreatorFilterForced : true;
            }

            // Refresh is deferred through Task.Yield on the GUI dispatcher, so it runs after the
            // current handler, and any collection change that triggered it, has returned.
            @DispatcherExtensions.RunInGuiTask(async () =>
                                               {
                                                   await Task.Yield();
                                                   ListCollectionView.Refresh();
                                               });
        }

        /// <summary>
        /// Leaves pending on while it is forced, which matches HasActiveStatusFilter ignoring a
        /// forced pending flag. The creator and name filters are not touched.
        /// </summary>
        private void ClearAllFiltersAction(object obj)
        {
            IsFilteredByPending = IsPendingFilterForced;
            IsFilteredByClosed = false;
            IsFilteredBySigned = false;
        }

        /// <summary>
        /// Each toggle goes through its property setter, which raises notifications and refreshes
        /// the view.
        /// </summary>
        private void FilterCreatorAction(object obj) => IsShowAllCreator = !IsShowAllCreator;
        private void FilterPendingAction(object obj) => IsFilteredByPending = !IsFilteredByPending;
        private void FilterSignedAction(object obj) => IsFilteredBySigned = !IsFilteredBySigned;
        private void FilterClosedAction(object obj) => IsFilteredByClosed = !IsFilteredByClosed;
        /// <summary>
        /// Opens one of two web pages, chosen by a userspace feature flag.
        /// </summary>
        private void EmptyViewLearnMoreAction(object a) => CommonUtils.NavigateToWebsite(UserspaceState.HasPackaging2024VisibleFeatureFlag() ? "https://zenlavo.com/r/qes-billing-knowledgebase" : "https://zenlavo.com/r/esignature");
        private void EmptyViewRequestAccessAction(object a) => _signRequestService.RequestAccessAction();
        /// <summary>
        /// Calls the support helper with empty text and a Success error code.
        /// </summary>
        private async Task EmptyViewContactSupportActionAsync(object a) => await CommonUtils.ContactSupportAsync("", ErrorCode.Success);
        /// <summary>
        /// Delegates the purchase flow to the sign-request service.
        /// </summary>
        private Task EmptyViewTryAdminActionAsync(object a) => _signRequestService.PurchaseActionAsync();

        #region ISignRequestHost

        /// <summary>
        /// A link id with no matching item yields null, which clears the selection.
        /// </summary>
        public void SelectAndScrollToItem(Id linkId)
        {
            SignRequestItemViewModel itemToSelect = List.FirstOrDefault(signRequest => signRequest.LinkId == linkId);
            SelectAndScrollToItem(itemToSelect);
        }

        /// <summary>
        /// Widens the filters so the item can be seen: it shows all creators for another user's
        /// request, and enables the item's status when some status filter is already on. Finalizing
        /// items are never selected, only scrolled to.
        /// </summary>
        private void SelectAndScrollToItem(SignRequestItemViewModel itemToSelect)
        {
            if (itemToSelect == null)
            {
                SelectedItem = null;
                return;
            }

            if (!IsShowAllCreator && !itemToSelect.IsCreatedByMe)
            {
                IsShowAllCreator = true;
            }

            // Statuses are added only when some status filter is already active. With none active,
            // every status already passes Filter.
            if (HasActiveStatusFilter)
            {
                if (itemToSelect.IsStatusClosed && !IsFilteredByClosed)
                {
                    IsFilteredByClosed = true;
                }

                if (itemToSelect.IsStatusPending && !IsFilteredByPending)
                {
                    IsFilteredByPending = true;
                }

                if (itemToSelect.IsStatusSigned && !IsFilteredBySigned)
                {
                    IsFilteredBySigned = true;
                }
            }

            // For a finalizing item, active status filters are reset the same way
            // ClearAllFiltersAction resets them, and SelectedItem is left as it was.
            if (itemToSelect.IsStatusFinalizing)
            {
                if (HasActiveStatusFilter)
                {
                    IsFilteredByClosed = false;
                    IsFilteredBySigned = false;
                    IsFilteredByPending = IsPendingFilterForced;
                }
            }
            else
            {
                SelectedItem = itemToSelect;
            }

            ScrollToAnItem(itemToSelect);
        }

        /// <summary>
        /// Posts the assignment to the GUI dispatcher after Task.Yield, so it runs after the filter
        /// and selection changes made by the caller. A null item does nothing.
        /// </summary>
        private void ScrollToAnItem(SignRequestItemViewModel itemToScroll)
        {
            if (itemToScroll == null)
            {
                return;
            }

            DispatcherExtensions.RunInGuiTask(async delegate
                                              {
                                                  await Task.Yield();
                                                  ScrollToItem = itemToScroll;
                                              });
        }

        #endregion

        /// <summary>
        /// Leaving the page clears only the search text. Status and creator filters and the
        /// selection are kept.
        /// </summary>
        public override void OnNavigatedFrom(object parameter)
        {
            FilterName = "";
        }

        /// <summary>
        /// Detaches every handler the constructor attached and empties List. CollectionChanged is
        /// detached first, so the clear does not recompute the forced filters.
        /// </summary>
        public void Dispose()
        {
            List.CollectionChanged -= OnCollectionChanged;
            List.Clear();
            Core.LiveLinkStateEvent -= OnLiveLinkStateEvent;
            Core.LiveLinkAddedEvent -= OnLiveLinkStateEvent;
            Core.LiveLinkRemovedEvent -= OnLiveLinkStateRemovedEvent;
            Core.UserspaceStateEvent -= OnUserspaceStateEvent;
            Global.PropertyChanged -= OnVisitedSignRequestChanged;
        }

        /// <summary>
        /// Takes the starting width from the ListView that raised Loaded. Any other event source is
        /// ignored.
        /// </summary>
        private void OnLoaded(object args)
        {
            if (!(args is RoutedEventArgs e))
            {
                return;
            }

            if (!(e.Source is ListView listView))
            {
                return;
            }

            ColumnWidthAll = listView.ActualWidth;
            UpdateColumnWidth();
        }

        /// <summary>
        /// Tracks the new width on each resize. Every width setter skips notification when its
        /// value is unchanged.
        /// </summary>
        private void OnSizeChanged(object args)
        {
            if (!(args is SizeChangedEventArgs e))
            {
                return;
            }

            ColumnWidthAll = e.NewSize.Width;
            UpdateColumnWidth();
        }

        /// <summary>
        /// The name column takes the width left after the fixed columns, but at least
        /// ConstSignRequest.ColumnWidthName, minus the scrollbar width. Example: with a total of
        /// 1000, fixed columns summing to 700, a minimum of 200 and a scrollbar of 20, name =
        /// max(300, 200) - 20 = 280. With a total of 800 it is max(100, 200) - 20 = 180.
        /// </summary>
        private void UpdateColumnWidth()
        {
            // The creator column is zero unless all creators are shown. The type column is zero
            // unless the qualified feature flag is on. The signer column switches between two
            // fixed widths.
            ColumnWidthCreator = IsShowAllCreator ? ConstSignRequest.ColumnWidthCreator : 0;
            ColumnWidthSigner = IsShowAllCreator ? ConstSignRequest.ColumnWidthSignerShowAll : ConstSignRequest.ColumnWidthSigner;
            ColumnWidthCloseDate = ConstSignRequest.ColumnWidthCloseDate;
            ColumnWidthStatus = ConstSignRequest.ColumnWidthStatus;
            ColumnWidthType = IsQualifiedTypeVisible ? ConstSignRequest.ColumnWidthType : 0;
            ColumnWidthCreateDate = ConstSignRequest.ColumnWidthCreateDate;
            double sideColumnsWidth = ColumnWidthAll - ColumnWidthCreator - ColumnWidthCloseDate - ColumnWidthSigner - ColumnWidthStatus - ColumnWidthType -
                                      ColumnWidthCreateDate;
            ColumnWidthName = Math.Max(sideColumnsWidth, ConstSignRequest.ColumnWidthName) - ConstCloudBrowser.ScrollbarWidth;
        }

        /// <summary>
        /// Adapter for the core event signature. It ignores the core argument.
        /// </summary>
        private void OnLiveLinkStateEvent(CoreBase core, ProtoWrapper<LiveLinkState> linkState)
        {
            OnLiveLinkStateEvent(linkState);
        }

        /// <summary>
        /// Runs on the GUI thread. A link must pass four gates: a non-null proto, a
        /// document-signing link, a non-empty email whitelist, and a cached tresor that is not a
        /// data room. A link that fails a gate is ignored, and an item already listed for it stays
        /// in List.
        /// </summary>
        private void OnLiveLinkStateEvent(ProtoWrapper<LiveLinkState> linkStateWrapper)
        {
            @DispatcherExtensions.RunOnGuiSafe(() =>
                                               {
                                                   LiveLinkState linkState = linkStateWrapper.Proto;

                                                   if (linkState == null)
                                                   {
                                                       return;
                                                   }

                                                   if (!linkState.IsDocumentSigning())
                                                   {
                                                       return;
                                                   }

                                                   // The property pattern checks in one step that the
                                                   // whitelist is non-null and has at least one entry.
                                                   if (!(linkState.EmailWhitelist is { } whitelist &&
                                                         whitelist.EmailOrDomain.IsNotEmpty()))
                                                   {
                                                       return;
                                                   }

                                                   // Don't show that we are signing Data Room
                                                   if (!_coreService.Cache.Tresors.TryGetValue(linkStateWrapper.TresorId, out ProtoWrapper<TresorState> tresorStateWrapper))
                                                   {
                                                       return;
                                                   }

                                                   // The tresor state fetched for this check is also
                                                   // passed into new items.
                                                   if (tresorStateWrapper.Proto.IsDataRoom)
                                                   {
                                                       return;
                                                   }

                                                   // Existing items are matched by link id, so a
                                                   // repeated added event for a known link updates that
                                                   // item instead of duplicating it.
                                                   SignRequestItemViewModel x = List.FirstOrDefault(a => a.LinkId == linkStateWrapper.Id);

                                                   if (x != null)
                                                   {
                                                       // After the update, a selected item that became
                                                       // finalizing is deselected. While the page is
                                                       // inactive, only the backing field changes, so
                                                       // neither the side panel nor SelectionChanged is
                                                       // touched.
                                                       x.Update(linkState);
                                                       if (SelectedItem?.LinkId == x.LinkId)
                                                       {
                                                           SignRequestItemViewModel newSelectedContent = x.IsStatusFinalizing ? null : x;

                                                           if (IsPageActive)
                                                           {
                                                               SelectedItem = newSelectedContent;
                                                           }
                                                           else
                                                           {
                                                               _selectedItem = newSelectedContent;
                                                           }
                                                       }

                                                       // Update can change CanYouSign or IsCreatedByMe
                                                       // without touching List, so CollectionChanged does
                                                       // not fire. The forced filters are therefore
                                                       // recomputed here, and ItemChanged reports the
                                                       // in-place change.
                                                       UpdateForcedFilters();
                                                       ItemChanged?.Invoke();
                                                   }
                                                   else
                                                   {
                                                       // New items get their visited flag from
                                                       // Global.VisitedSignRequests by database id, and
                                                       // this view model as their host. List.Add triggers
                                                       // UpdateForcedFilters through CollectionChanged.
                                                       x = new SignRequestItemViewModel(linkStateWrapper.Id, linkStateWrapper.TresorId, linkStateWrapper.Proto, tresorStateWrapper.Proto, UserspaceState, Global.VisitedSignRequests.Contains(linkStateWrapper.Proto.DatabaseId), this);
                                                       List.Add(x);
                                                   }

                                                   // Runs for new and updated items alike. TryToShow
                                                   // decides whether the tutorial actually appears.
                                                   if (x.CanYouSign && !x.IsCreatedByMe)
                                                   {
                                                       _signRequestTutorial.TryToShow(needToSign: true);
                                                   }
                                               });
        }

        private void OnUserspaceStateEvent(CoreBase core, ProtoWrapper<UserspaceState> arg)
        {
            OnUserspaceStateEvent(arg.Proto);
        }

        /// <summary>
        /// Column widths depend on the qualified-type flag, so they are recomputed on every state
        /// change.
        /// </summary>
        private void OnUserspaceStateEvent(UserspaceState userspaceState)
        {
            UserspaceState = userspaceState;
            UpdateColumnWidth();
        }

        /// <summary>
        /// Unknown ids are ignored. Removing the selected item clears the selection, which switches
        /// the side panel back to the global skeleton.
        /// </summary>
        private void OnLiveLinkStateRemovedEvent(CoreBase core, ProtoWrapper<Empty> linkState)
        {
            @DispatcherExtensions.RunOnGuiSafe(() =>
                                               {
                                                   SignRequestItemViewModel x = List.FirstOrDefault(a => a.LinkId == linkState.Id);
                                                   if (x == null)
                                                   {
                                                       return;
                                                   }

                                                   List.Remove(x);
                                                   if (SelectedItem?.LinkId == x.LinkId)
                                                   {
                                                       SelectedItem = null;
                                                   }
                                               });
        }

        /// <summary>
        /// Groups items by IsStatusPending, with headers supplied by HeaderTypeConverter. Live
        /// grouping lets an item move between groups when that property changes.
        /// </summary>
        protected void SetupGroupDescriptions()
        {
            ListCollectionView.IsLiveGrouping = true;
            ListCollectionView.GroupDescriptions.Clear();
            ListCollectionView.GroupDescriptions.Add(new PropertyGroupDescription(nameof(SignRequestItemViewModel.IsStatusPending), new HeaderTypeConverter()));
        }

        /// <summary>
        /// Filter runs per item on each refresh. The filter-flag setters call Refresh after a real
        /// change.
        /// </summary>
        private void SetUpFilter()
        {
            ListCollectionView.IsLiveFiltering = true;
            ListCollectionView.Filter = Filter;
        }

        /// <summary>
        /// Sort keys by priority: pending first, then marked, then the chosen column in
        /// SortDirection. FileName ascending breaks ties for every column except Name. Example:
        /// sorted by CreateDate descending, two unpending, unmarked requests with equal dates are
        /// ordered by file name from A to Z.
        /// </summary>
        private void SetupSortDescriptions()
        {
            ListCollectionView.IsLiveSorting = true;
            ListCollectionView.SortDescriptions.Clear();

            // Outer sorts
            // Pending on top
            ListCollectionView.SortDescriptions.Add(new SortDescription(nameof(SignRequestItemViewModel.IsStatusPending), ListSortDirection.Descending));
            // Marked SRs on the top within their own sections
            ListCollectionView.SortDescriptions.Add(new SortDescription(nameof(SignRequestItemViewModel.IsMarked), ListSortDirection.Descending));

            switch (SortingBy)
            {

                case SignRequestLinksColumns.Name:
                    ListCollectionView.SortDescriptions.Add(new(nameof(SignRequestItemViewModel.FileName), SortDirection));
                    break;
                case SignRequestLinksColumns.CreateDate:
                    ListCollectionView.SortDescriptions.Add(new(nameof(SignRequestItemViewModel.CreationDate), SortDirection));
                    ListCollectionView.SortDescriptions.Add(new(nameof(SignRequestItemViewModel.FileName), ListSortDirection.Ascending));
                    break;
                case SignRequestLinksColumns.ExpiryDate:
                    ListCollectionView.SortDescriptions.Add(new(nameof(SignRequestItemViewModel.ExpirationOrCloseDate), SortDirection));
                    ListCollectionView.SortDescriptions.Add(new(nameof(SignRequestItemViewModel.FileName), ListSortDirection.Ascending));
                    break;
                case SignRequestLinksColumns.Creator:
                    ListCollectionView.SortDescriptions.Add(new(nameof(SignRequestItemViewModel.Creator), SortDirection));
                    ListCollectionView.SortDescriptions.Add(new(nameof(SignRequestItemViewModel.FileName), ListSortDirection.Ascending));
                    break;
                case SignRequestLinksColumns.Type:
                    ListCollectionView.SortDescriptions.Add(new(nameof(SignRequestItemViewModel.Type), SortDirection));
                    ListCollectionView.SortDescriptions.Add(new(nameof(SignRequestItemViewModel.FileName), ListSortDirection.Ascending));
                    break;
            }
        }

        /// <summary>
        /// Sets column and direction directly, without Sort's toggle, then rebuilds the sort
        /// descriptions.
        /// </summary>
        public void SortingChanged(SignRequestLinksColumns newSortBy, ListSortDirection newDirection)
        {
            SortingBy = newSortBy;
            SortDirection = newDirection;
            SetupSortDescriptions();
        }

        /// <summary>
        /// Returns null when nothing is selected. The panel then shows the global skeleton set by
        /// the SelectedItem setter.
        /// </summary>
        public ISelectedContentOperator GetSelectedContent()
        {
            return SelectedItem;
        }

        /// <summary>
        /// Raised only for non-null selections. ItemChanged is raised after an existing item is
        /// updated in place.
        /// </summary>
        public event Action<ISelectedContentOperator> SelectionChanged;
        public event Action ItemChanged;

        /// <summary>
        /// Prefills the email dialog with the link URL, the file name and every signer except the
        /// current user. The dialog runs fire-and-forget.
        /// </summary>
        public void EmailLinkAction(SignRequestItemViewModel item)
        {
            _dialogService.ShowDialogAsync<EmailLinkViewModel>(new EmailLinkModelParameters { LinkType = EmailLinkViewModel.LinkType.SignRequestLink, Url = item.Url, Target = item.FileName, Recipients = item.Signers.Where(signer => !signer.IsMe).Select(signer => signer.Email) }).FireAndForgetQuietAsync();
        }

        /// <summary>
        /// Copies the link URL and confirms with a success toast.
        /// </summary>
        public void CopyLinkAction(SignRequestItemViewModel item)
        {
            CommonUtils.ClipboardSetText(item.Url);
            _toastManager.ShowToastNotification(Resources.SignRequest_Toast_EsignRequestCopied, MessageBoxIconTypes.Success);
        }

        public void SignRequestAction(SignRequestItemViewModel item)
        {
            CommonUtils.NavigateToWebsite(item.Url);
        }

        /// <summary>
        /// The public item actions run their async work fire-and-forget, so callers return before
        /// any dialog closes.
        /// </summary>
        public void ShowDetailedAccessLogsAction(SignRequestItemViewModel item)
        {
            ShowDetailedAccessLogsActionAsync(item).FireAndForgetQuietAsync();
        }

        /// <summary>
        /// Opens the cloud browser on the parent folder of the item's path, with the file name
        /// passed as a one-element list.
        /// </summary>
        public void GoToDestinationFolderAction(SignRequestItemViewModel item)
        {
            _cloudBrowserService.ShowCloudBrowserAsync(item.TresorId, item.RelPath.GetParentRelPathOrEmpty(), item.FileName.ToSingleList()).FireAndForgetQuietAsync();
        }

        public void ShowDetailsAction(SignRequestItemViewModel item)
        {
            ShowDetailsActionAsync(item).FireAndForgetQuietAsync();
        }

        public void ShowSignersAction(SignRequestItemViewModel item)
        {
            ShowSignersActionAsync(item).FireAndForgetQuietAsync();
        }

        public void CloseSignRequestAction(SignRequestItemViewModel item)
        {
            CloseSignRequestAsync(item).FireAndForgetQuietAsync();
        }

        public void RevokeAction(SignRequestItemViewModel item)
        {
            RevokeActionAsync(item).FireAndForgetQuietAsync();
        }

        /// <summary>
        /// Builds a menu for this item and usage, tagged with the sign-request context-menu metrics
        /// source, and opens it right away.
        /// </summary>
        public void ContextMenuAction(SignRequestItemViewModel item, Usage usage)
        {
            SignRequestLinkContextMenu contextMenu = _contextMenuFactory.GetContextMenu(item, usage, MetricsSource.ContextMenuSignRequest);
            contextMenu.IsOpen = true;
        }

        /// <summary>
        /// Wraps the item so the cloud browser's file download can take it.
        /// </summary>
        public void DownloadAction(SignRequestItemViewModel item)
        {
            _cloudBrowserService.DownloadFileAsync(item.TresorId, new SignRequestFsFileWrapper(item)).FireAndForgetQuietAsync();
        }

        public void DeleteAction(SignRequestItemViewModel item)
        {
            DeleteActionAsync(item).FireAndForgetQuietAsync();
        }

        /// <summary>
        /// Viewing signers, details or access logs first records the request as visited, which can
        /// clear its mark.
        /// </summary>
        private async Task ShowSignersActionAsync(SignRequestItemViewModel item)
        {
            MarkSignRequestAsVisited(item);
            await _dialogService.ShowDialogAsync(new SignRequestSignersWrapper(item), new DialogParameters().Init());
        }

        private async Task ShowDetailedAccessLogsActionAsync(SignRequestItemViewModel item)
        {
            MarkSignRequestAsVisited(item);
            await _liveLinkService.OpenAccessLogsAsync(item.LinkId);
        }

        private async Task ShowDetailsActionAsync(SignRequestItemViewModel item)
        {
            MarkSignRequestAsVisited(item);
            await _dialogService.ShowDialogAsync(new SignRequestDetailsWrapper(item), new DialogParameters().Init());
        }

        /// <summary>
        /// Records only marked requests that the user cannot sign, storing the database id in
        /// Global, so requests still awaiting the user's signature stay marked. If the item is
        /// selected, it is scrolled to again, because clearing the mark can move it within the
        /// marked-first sort.
        /// </summary>
        private void MarkSignRequestAsVisited(SignRequestItemViewModel item)
        {
            if (item.CanYouSign)
            {
                return;
            }

            if (!item.IsMarked)
            {
                return;
            }

            Global.AddVisitedSignRequest(item.DatabaseId);
            item.UpdateVisitedState();

            if (item.LinkId == SelectedItem?.LinkId)
            {
                ScrollToAnItem(SelectedItem);
            }
        }

        /// <summary>
        /// Uses the command parameter as the creation source when it is a SourceCreate, and Unknown
        /// otherwise. No file is passed, unlike the drop path.
        /// </summary>
        private async Task CreateSignRequestActionAsync(object source)
        {
            await _signRequestService.ShowCreateDialogAsync(default, "", "", source is SourceCreate signRequestSource ? signRequestSource : SourceCreate.Unknown);
        }

        /// <summary>
        /// A userspace feature flag chooses between two dialog families. Without that flag,
        /// assigned users and co-admins get a different dialog from other users.
        /// </summary>
        private async Task ShowFeatureNotAvailableDialogAsync(SignFeatureNotAvailableViewModel.Types.Operation operation)
        {
            if (_userspaceState.HasPackaging2024VisibleFeatureFlag())
            {
                SignLicenseBasedNotAvailableViewModel signLicenseBasedNotAvailableViewModel = new SignLicenseBasedNotAvailableViewModel(_coreService, _signRequestService, _userspaceState.IsAssignedUser());
                await _dialogService.ShowDialogAsync(new SignLicenseBasedFeatureNotAvailableCommonWrapper(signLicenseBasedNotAvailableViewModel), new DialogParameters().Init());
            }
            else
            {
                SignFeatureNotAvailableViewModel signFeatureNotAvailableViewModel = new SignFeatureNotAvailableViewModel(_coreService, operation);
                await _dialogService.ShowDialogAsync(IsAssignedUser || IsCoAdmin
                                                         ? new SignFeatureNotAvailableAssignedWrapper(signFeatureNotAvailableViewModel)
                                                         : new SignFeatureNotAvailableUpSellWrapper(signFeatureNotAvailableViewModel),
                                                     new DialogParameters().Init());
            }
        }

        /// <summary>
        /// Without CanInactivate, the feature-not-available dialog is shown instead. The
        /// confirmation returns bool?, so only an explicit true proceeds. A null CallAsync result
        /// is treated as success and shows a toast; any other result shows a failure message.
        /// </summary>
        private async Task CloseSignRequestAsync(SignRequestItemViewModel item)
        {
            if (item.CanInactivate)
            {
                if (await _dialogService.ShowMessageAsync(Smart.Format(Resources.SignRequest_CloseRequestDialog_Title, item.FileName), Resources.SignRequest_CloseRequestDialog_Message,
                                                          Resources.SignRequest_CloseRequestDialog_ButtonPositive,
                                                          Resources.MessageBox_Cancel, ErrorCode.Success, false, false, null, null, MessageBoxIconTypes.None, maxWidth: 550) == true)
                {
                    if (await _coreService.Core.InactivateLiveLinkAsync(item.LinkId, default).CallAsync() == null)
                    {
                        _toastManager.ShowToastNotification(Smart.Format(Resources.SignRequest_Toast_EsignClosed, item.FileName), MessageBoxIconTypes.Success);
                    }
                    else
                    {
                        await _dialogService.ShowMessageAsync(Resources.SignRequest_FailedClose_Title, null, Resources.MessageBox_OK, null, ErrorCode.Success, false, false, null, null,
                                                              MessageBoxIconTypes.Error, maxWidth: 550);
                    }
                }
            }
            else
            {
                await ShowFeatureNotAvailableDialogAsync(SignFeatureNotAvailableViewModel.Types.Operation.Close);
            }
        }

        /// <summary>
        /// Follows the same flow as closing, since both inactivate the link, but uses revoke texts
        /// and an error icon on the confirmation.
        /// </summary>
        private async Task RevokeActionAsync(SignRequestItemViewModel item)
        {
            if (item.CanInactivate)
            {
                if (await _dialogService.ShowMessageAsync(Smart.Format(Resources.SignRequest_RevokeSingleDialog_Title, item.FileName), Resources.SignRequest_RevokeSingleDialog_Message,
                                                          Resources.SignRequest_RevokeSingleDialog_ButtonRevoke,
                                                          Resources.MessageBox_Cancel, ErrorCode.Success, false, false, null, null, MessageBoxIconTypes.Error, maxWidth: 550) == true)
                {
                    if (await _coreService.Core.InactivateLiveLinkAsync(item.LinkId, default).CallAsync() == null)
                    {
                        _toastManager.ShowToastNotification(Smart.Format(Resources.SignRequest_Toast_EsignRevoked, item.FileName), MessageBoxIconTypes.Success);
                    }
                    else
                    {
                        await _dialogService.ShowMessageAsync(Resources.SignRequest_FailedRevoke_Title, null, Resources.MessageBox_OK, null, ErrorCode.Success, false,
                                                              false, null, null,
                                                              MessageBoxIconTypes.Error, maxWidth: 550);
                    }
                }
            }
            else
            {
                await ShowFeatureNotAvailableDialogAsync(SignFeatureNotAvailableViewModel.Types.Operation.Revoke);
            }
        }

        /// <summary>
        /// Wraps a single item in a list so single and bulk deletes share one confirmation and
        /// removal path.
        /// </summary>
        private Task DeleteActionAsync(SignRequestItemViewModel item)
        {
            return DeleteActionAsync(new List<SignRequestItemViewModel> { item });
        }

        /// <summary>
        /// Deletes only signed or closed items that also pass the current search and filters, so
        /// requests hidden from view are kept.
        /// </summary>
        private Task DeleteAllClosedActionAsync(object a)
        {
            return DeleteActionAsync(List.Where(Filter)
                                         .Where(signRequest => signRequest.IsStatusSigned || signRequest.IsStatusClosed)
                                         .ToList());
        }

        /// <summary>
        /// Empty input returns without a dialog. If any item lacks CanRemove, nothing is deleted
        /// and the feature-not-available dialog is shown.
        /// </summary>
        private async Task DeleteActionAsync(ICollection<SignRequestItemViewModel> items)
        {
            if (!items.IsNotEmpty())
            {
                return;
            }

            if (items.All(signRequest => signRequest.CanRemove))
            {
                int itemsCount = items.Count;
                // The message prefers the signed-and-active warning over the signed-and-inactive
                // one. If neither applies, no message body is shown.
                bool signedActiveSrs = items.Any(item => item.IsSignedByAll && item.IsStateActive);
                bool signedInactiveSrs = items.Any(item => item.IsSignedByAll && (item.IsStateInactive || item.IsStateExpired));
                bool isMultiple = itemsCount > 1;
                string fileNameFirstItem = items.FirstOrDefault()?.FileName;

                if (await _dialogService.ShowMessageAsync(isMultiple
                                                              ? Smart.Format(Resources.SignRequest_DeleteAllDialog_Title, itemsCount)
                                                              : Smart.Format(Resources.SignRequest_DeleteSingleDialog_Title, fileNameFirstItem),
                                                          signedActiveSrs
                                                              ? Smart.Format(Resources.SignRequest_DeleteSignedDialog_Message, itemsCount)
                                                              : signedInactiveSrs
                                                                  ? Smart.Format(Resources.SignRequest_DeleteSignedInactiveDialog_Message, itemsCount)
                                                                  : null,
                                                          isMultiple ? Resources.SignRequest_DeleteAllDialog_ButtonDeleteAll : Resources.SignRequest_DeleteSingleDialog_ButtonDeleteRequest,
                                                          Resources.MessageBox_Cancel, ErrorCode.Success, false, false, null, null, MessageBoxIconTypes.Error, maxWidth: 550) == true)
                {
                    // Removes the items one after another. A failure does not stop the remaining
                    // removals, but it switches the outcome to the failure message.
                    bool isSuccess = true;

                    foreach (SignRequestItemViewModel item in items)
                    {
                        // &= does not short-circuit, so every removal is attempted. Example: with
                        // three items where the second fails, all three calls run and isSuccess
                        // ends false.
                        isSuccess &= await _coreService.Core.RemoveLiveLinkAsync(item.LinkId, default).CallAsync() == null;
                    }

                    if (isSuccess)
                    {
                        _toastManager.ShowToastNotification(isMultiple
                                                                ? Smart.Format(Resources.SignRequest_Toast_EsignDeleted_Multiple, itemsCount)
                                                                : Smart.Format(Resources.SignRequest_Toast_EsignDeleted, fileNameFirstItem),
                                                            MessageBoxIconTypes.Success);
                    }
                    else
                    {
                        // The title is formatted with the total item count, not the number of
                        // failed removals.
                        await _dialogService.ShowMessageAsync(Smart.Format(Resources.SignRequest_FailedRemove_Title, itemsCount), null, Resources.MessageBox_OK, null, ErrorCode.Success, false,
                                                              false,
                                                              null, null,
                                                              MessageBoxIconTypes.Error, maxWidth: 550);
                    }
                }
            }
            else
            {
                // One item without CanRemove blocks the whole batch, including items that could be
                // removed.
                await ShowFeatureNotAvailableDialogAsync(SignFeatureNotAvailableViewModel.Types.Operation.Delete);
            }
        }
    }
}
