/*
 * Turns the search text and the include-deleted flag into search requests and shows the results in
 * Items. The search use case emits results, and each one is diffed into Items on the UI thread
 * under a semaphore, with a shared loading row appended while the result is incomplete. The
 * default collection view of Items is grouped by GroupType and sorted by group and then by the
 * chosen column. Column widths come from the list's Loaded and SizeChanged commands. Selection
 * changes are sent through the messenger, and Dispose releases the use-case subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using GalaSoft.MvvmLight.Messaging;
using WinGuiV5.Converters;
using WinGuiV5.MessengerMessages;
using WinGuiV5.Model.Commands;
using WinGuiV5.Search.Domain;
using WinGuiV5.Search.Domain.Model;
using WinGuiV5.Search.Domain.UseCase;
using WinGuiV5.Search.Presentation.Mapper;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.Reactive;
using WinGuiV5.View.Components;
using WinGuiV5.ViewModel.CloudItemViewModels;
using WinGuiV5.Windows.Interface;
using WinGuiV5.Windows.SelectedContents;

namespace WinGuiV5.ViewModel.Search.ViewModel {
    public class SearchViewModel : ViewModelBase, IDisposable {
        private readonly CompositeDisposable disposables = new CompositeDisposable();
        /// <summary>
        /// Matches items by key rather than by reference, so a freshly mapped view model for an
        /// item already shown is left in place instead of being swapped.
        /// </summary>
        private readonly CloudBrowserItemViewModelEqualityComparer comparer = new CloudBrowserItemViewModelEqualityComparer();
        /// <summary>
        /// One shared instance is reused across updates, so the diff sees it as already present and
        /// removes it only once a completed result arrives.
        /// </summary>
        private readonly ICloudBrowserItemViewModel loading = new LoadingViewModel();
        /// <summary>
        /// Serializes the diff-and-apply step, so an update computes its added and removed items
        /// from Items only after any earlier update has finished changing it.
        /// </summary>
        private readonly SemaphoreSlim updateItemsSemaphore = new SemaphoreSlim(1, 1);
        public ObservableCollection<ICloudBrowserItemViewModel> Items { get; } = new ObservableCollection<ICloudBrowserItemViewModel>();

        public ICommand SizeChangedCommand { get; }
        public ICommand LoadedCommand { get; }
        
        /// <summary>
        /// Seeded with an empty string, and the flag subject below with false, so the combined
        /// request stream has a value from both sides at subscription.
        /// </summary>
        public BehaviorSubject<string> TextChanged { get; } = new BehaviorSubject<string>("");
        public BehaviorSubject<bool> ContainsDeletedChanged { get; } = new BehaviorSubject<bool>(false);

        private string pattern = "";
        public string Pattern {
            get => pattern;
            private set {
                if (string.Equals(pattern, value, StringComparison.Ordinal)) {
                    return;
                }
                pattern = value;
                NotifyPropertyChanged();
            }
        }

        private bool _isActive;
        public event Action<bool> IsActiveChanged;

        public bool IsActive {
            get => _isActive;
            private set {
                if (_isActive == value) {
                    return;
                }
                _isActive = value;
                NotifyPropertyChanged();
                // Listeners receive the new value after the property notification has been raised.
                IsActiveChanged?.Invoke(IsActive);

                if (IsActive) {
                    DispatcherExtensions.RunOnGui(async () => {
                        // After a short delay the width is nudged up and back down. The net value
                        // is unchanged, but ColumnWidthAll and ColumnWidthName raise change
                        // notifications twice, which prompts the bindings to re-read the column
                        // widths.
                        await Task.Delay(100);
                        ColumnWidthAll += 1;
                        ColumnWidthAll -= 1;
                    });
                }
            }
        }


        private bool isLoading = true;
        public bool IsLoading {
            get => isLoading;
            private set {
                if (isLoading == value) {
                    return;
                }
                isLoading = value;
                    
                // IsLoadedAndEmpty is derived from IsLoading, so it is notified here as well.
                NotifyPropertyChanged(nameof(IsLoadedAndEmpty));
                NotifyPropertyChanged();
            }
        }

        
        private bool isFullyPrefetched = false;
        public bool IsFullyPrefetched {
            get => isFullyPrefetched;
            private set {
                if (isFullyPrefetched == value) {
                    return;
                }
                isFullyPrefetched = value;
                NotifyPropertyChanged();
            }
        }
        
        /// <summary>
        /// This is true only when Items is empty and no search is pending. While loading, the
        /// placeholder row normally sits in Items, so Count is not zero.
        /// </summary>
        public bool IsLoadedAndEmpty => Items.Count == 0 && IsLoading == false;

        private CloudBrowserColumns sortingBy;
        public CloudBrowserColumns SortingBy {
            get => sortingBy;
            private set {
                if (sortingBy == value) {
                    return;
                }
                sortingBy = value;
                NotifyPropertyChanged();
            }
        }

        private ListSortDirection _sortDirection;
        public ListSortDirection SortDirection {
            get => _sortDirection;
            private set {
                if (_sortDirection == value) {
                    return;
                }
                _sortDirection = value;
                NotifyPropertyChanged();
            }
        }

        private double _columnWidthAll;
        public double ColumnWidthAll {
            get => _columnWidthAll;
            set {
                if (_columnWidthAll == value) {
                    return;
                }
                _columnWidthAll = value;
                NotifyPropertyChanged(nameof(ColumnWidthName));
                NotifyPropertyChanged();
            }
        }
        /// <summary>
        /// The name column takes the total width minus the modification and path columns, with
        /// NameColumnWidth as a floor, and then the scrollbar width is subtracted. The result never
        /// drops below NameColumnWidth minus ScrollbarWidth.
        /// </summary>
        public double ColumnWidthName => Math.Max(ColumnWidthAll
                - ConstCloudBrowser.ModificationColumn
                - ConstCloudBrowser.PathColumnWidth, ConstCloudBrowser.NameColumnWidth)
                - ConstCloudBrowser.ScrollbarWidth;

        public SearchViewModel(SearchUseCase searchUseCase) {
            // Pairs the latest text with the latest include-deleted flag, so a change to either
            // one produces a new request.
            IObservable<SearchRequestEntity> searchRequestEntity = TextChanged
                .CombineLatest(ContainsDeletedChanged)
                .Select(ToSearchRequestEntity);
            // ScanHistory yields old and new text pairs. Every text change marks the search as
            // loading, makes the view active only for non-empty text, and clears the selection.
            TextChanged
                .ScanHistory()
                .Subscribe(holder => {
                    IsLoading = true;
                    var (_, newValue) = holder;
                    IsActive = newValue.IsNotNullOrEmpty();
                    SelectionReset();
                });
            // Results arrive on the use case's thread. Update does not block and leaves the
            // marshalling to the UI thread to UpdateAsync.
            disposables.Add(searchUseCase.Search(searchRequestEntity).Subscribe(Update));
            // Observed on the dispatcher so the property change is raised on the UI thread.
            disposables.Add(searchUseCase.IsFullyIndexed().ObserveOnDispatcher().Subscribe(a => IsFullyPrefetched = a));
            SizeChangedCommand = new DelegateCommand(args => {
                if (!(args is SizeChangedEventArgs typedArgs)) {
                    return;
                }
                ColumnWidthAll = typedArgs.NewSize.Width;
            });
            // Takes the initial width from the ListView when it loads, before any size change has
            // occurred.
            LoadedCommand = new DelegateCommand(args => {
                if (!(args is RoutedEventArgs typedArgs)) {
                    return;
                }
                if (!(typedArgs.Source is ListView typedSource)) {
                    return;
                }
                ColumnWidthAll = typedSource.ActualWidth;
            });
        }

        private void Update(SearchResultEntity entity) {
            // The subscriber is synchronous, so the async update is started without being awaited.
            UpdateAsync(entity).FireAndForgetQuietAsync();
        }

        private async Task UpdateAsync(SearchResultEntity entity) {
            // Set on the calling thread before the UI work is queued. A completed result sets it
            // to false, and any other result keeps it true.
            IsLoading = !entity.IsCompleted;
            // ApplicationIdle priority queues the list update behind higher-priority dispatcher
            // work such as input and rendering.
            await DispatcherExtensions.RunOnGuiAsync(async () => {
                List<ICloudBrowserItemViewModel> items = GetSearchResultListFromEntiy(entity);
                if (IsLoading) {
                    // Appending the placeholder to the target list keeps it in Items while results
                    // are partial, and the diff drops it once a completed result arrives.
                    items.Add(loading);
                }
                await updateItemsSemaphore.WaitAsync();
                // Both lists are computed after the semaphore is taken. For example, if Items
                // holds {A, B, loading} and a completed result holds {B, C}, newItems is {C} and
                // oldItems is {A, loading}. Except also collapses entries that the comparer treats
                // as equal.
                List<ICloudBrowserItemViewModel> newItems = items.Except(Items, comparer).ToList();
                List<ICloudBrowserItemViewModel> oldItems = Items.Except(items, comparer).ToList();
                try {
                    RemoveOldItems(oldItems);
                    AddNewItems(newItems);
                    // Grouping and sorting are reapplied after every change.
                    UpdateGroupDescriptions();
                    NotifyPropertyChanged(nameof(IsLoadedAndEmpty));
                }
                finally {
                    updateItemsSemaphore.Release();
                }
            }, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        }

        private void AddNewItems(List<ICloudBrowserItemViewModel> newItems) {
            Items.AddRange(newItems);
        }

        private void RemoveOldItems(List<ICloudBrowserItemViewModel> oldItems) {
            foreach (var item in oldItems) {
                Items.Remove(item);
                // Removed items that hold resources are disposed here, because they are no longer
                // referenced by the list.
                if (item is IDisposable disposable) {
                    disposable.Dispose();
                }
            }
        }

        public void OnNavigatedFrom() {
            Finish();
        }
        public void OnNavigatedTo() {
            Finish();
        }

        /// <summary>
        /// Pattern is cleared only while the view is active. Both navigation handlers call this
        /// method.
        /// </summary>
        public void Finish() {
            if (IsActive) {
                Pattern = "";
            }
        }

        /// <summary>
        /// Union drops match entities that are equal by their own equality before they are mapped,
        /// and file matches come before tresor matches.
        /// </summary>
        private static List<ICloudBrowserItemViewModel> GetSearchResultListFromEntiy(SearchResultEntity searchResult) => 
            searchResult.FileMatches.Union(searchResult.TresorMatches).Select(ToViewModel).ToList();

        private static ICloudBrowserItemViewModel ToViewModel(SearchMatchEntity match) => 
            CloudBrowserViewModelMapper.ToViewModel(match);

        private static SearchRequestEntity ToSearchRequestEntity(Tuple<string, bool> tuple) => new SearchRequestEntity(tuple.Item1, tuple.Item2);

        public void SortingChanged(CloudBrowserColumns sortBy, ListSortDirection direction) {
            SortingBy = sortBy;
            SortDirection = direction;
            UpdateSortDescriptions();
        }

        /// <summary>
        /// The first selected item wins. If no item is selected, the selection is reset to the
        /// default.
        /// </summary>
        public void SelectionChanged() {
            ICloudBrowserItemViewModel selectedItem = GetSelectedItem();
            if (selectedItem == null) {
                SelectionReset();
                return;
            }
            SelectionItem(selectedItem);
        }

        public ICloudBrowserItemViewModel GetSelectedItem() {
            return Items.FirstOrDefault(x => x.IsSelected);
        }

        private void SelectionReset() {
            // With nothing selected, the selection reverts to a Tresor-level skeleton.
            MessengerInstance.Send(new SelectionChanged(new GlobalSelectedSkeleton(SkeletonType.Tresor)));
        }

        private void SelectionItem(ICloudBrowserItemViewModel item) {
            // The item must implement ISelectedContentOperator, or the cast throws.
            MessengerInstance.Send(new SelectionChanged((ISelectedContentOperator)item));
        }

        private void UpdateGroupDescriptions() {
            ICollectionView view = CollectionViewSource.GetDefaultView(Items);
            view.GroupDescriptions.Clear();
            // Groups by GroupType, and the converter supplies the localized group header. If no
            // translation exists, it falls back to the enum description.
            view.GroupDescriptions.Add(new PropertyGroupDescription(nameof(ICloudBrowserItemViewModel.GroupType), new LocalizedEnumConverter {IsReturningDescriptionIfNoTranslationIsAvailable = true}));
            UpdateSortDescriptions();
        }

        private void UpdateSortDescriptions() {
            ListCollectionView view = (ListCollectionView)CollectionViewSource.GetDefaultView(Items);
            view.SortDescriptions.Clear();
            // GroupType is the primary key so that groups stay together. For the date and path
            // columns, ties are broken by name in ascending order.
            view.SortDescriptions.Add(new SortDescription(nameof(ICloudBrowserItemViewModel.GroupType), ListSortDirection.Ascending));

            switch (SortingBy) {
                case CloudBrowserColumns.Name:
                    view.SortDescriptions.Add(new SortDescription(nameof(ICloudBrowserItemViewModel.NameSorting), SortDirection));
                    break;
                case CloudBrowserColumns.ModificationDate:
                    view.SortDescriptions.Add(new SortDescription(nameof(ICloudBrowserItemViewModel.ModificationDateSorting), SortDirection));
                    view.SortDescriptions.Add(new SortDescription(nameof(ICloudBrowserItemViewModel.NameSorting), ListSortDirection.Ascending));
                    break;
                case CloudBrowserColumns.Path:
                    view.SortDescriptions.Add(new SortDescription(nameof(ICloudBrowserItemViewModel.PathSorting), SortDirection));
                    view.SortDescriptions.Add(new SortDescription(nameof(ICloudBrowserItemViewModel.NameSorting), ListSortDirection.Ascending));
                    break;
                default:
                    // An unknown column is logged, and the view stays sorted by group only.
                    App.Current.Logger.LogErrorAsync("default case").FireAndForgetQuietAsync("default case");
                    break;
            }

            // Refresh re-applies the new grouping and sorting to the view.
            view.Refresh();
        }

        public void Dispose() {
            disposables.Dispose();
        }
    }

    /// <summary>
    /// The identity key is TresorId, RelPath and IsTrash. When both items are search results,
    /// Pattern is also part of the key, so the same file found under a different pattern counts as
    /// a different row.
    /// </summary>
    class CloudBrowserItemViewModelEqualityComparer : IEqualityComparer<ICloudBrowserItemViewModel> {
        public bool Equals(ICloudBrowserItemViewModel x, ICloudBrowserItemViewModel y) {
            if (x is ISearchResultViewModel vmA && y is ISearchResultViewModel vmB) {
                return vmA.TresorId.Equals(vmB.TresorId) && vmA.RelPath == vmB.RelPath && vmA.IsTrash == vmB.IsTrash && vmA.Pattern == vmB.Pattern;
            }
            return x.TresorId.Equals(y.TresorId) && x.RelPath == y.RelPath && x.IsTrash == y.IsTrash;
        }

        public int GetHashCode(ICloudBrowserItemViewModel obj) {
            int hashCode = obj.TresorId.GetHashCode();
            // Each field is folded in by multiplying the running hash by 397 and XOR-ing the
            // field's hash. A null RelPath or Pattern contributes 0.
            hashCode = (hashCode * 397) ^ (obj.RelPath != null ? obj.RelPath.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ obj.IsTrash.GetHashCode();
            if (obj is ISearchResultViewModel typedObj) {
                hashCode = (hashCode * 397) ^ (typedObj.Pattern != null ? typedObj.Pattern.GetHashCode() : 0);
            }
            return hashCode;
        }
    }
}
