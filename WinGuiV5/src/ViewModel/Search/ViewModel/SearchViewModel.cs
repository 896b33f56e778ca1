/*
 * Drives a search results list. Text set through Pattern and a contains-deleted flag are combined
 * into search requests, SearchUseCase streams back result packages, and each package is merged
 * into Items on the GUI thread. The merge diffs new results against the current list with a
 * comparer that matches rows by tresor, relative path, trash flag and pattern, so rows already
 * shown are kept rather than recreated. Rows from uncached or hidden tresors are dropped, and a
 * loading placeholder is appended while a package is incomplete. A default collection view groups
 * and sorts Items, selection changes go out through the messenger, and the list width sets the
 * name column width.
 */
using GalaSoft.MvvmLight.Ioc;
using System;
using System.Collections.Generic;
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
using System.Windows.Threading;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Search.Domain.Model;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.Observables;
using WinGuiV5.View.Components;
using WinGuiV5.Services;
using WinGuiV5.ViewModel.CloudItemViewModels;
using WinGuiV5.Windows.SelectedContents;
using WinGuiV5.Search.Domain.UseCase;
using WinGuiV5.Search.Domain;
using WinGuiV5.Search.Presentation.Mapper;
using ICommand = System.Windows.Input.ICommand;
using WinGuiV5.Converters;
using WinGuiV5.Enums;
using WinGuiV5.Model.Commands;

namespace WinGuiV5.ViewModel.Search.ViewModel
{
    // Inside the namespace, so that its two-stream CombineLatest (a Tuple) is preferred to System.Reactive's.
    using WinGuiV5.Utilities.Reactive;

    public class SearchViewModel : ViewModelBase, IDisposable
    {
        /// <summary>
        /// Delay in milliseconds before the width nudge that follows the search becoming active.
        /// </summary>
        private const int REQUIRED_WAIT_TIME = 100;
        /// <summary>
        /// Amount added to and then taken from ColumnWidthAll; the net width is unchanged, but each
        /// step raises change notifications for both width properties.
        /// </summary>
        private const double TWEAK_GRID = 1d;

        /// <summary>
        /// Holds the search and indexing subscriptions made in the constructor so that Dispose
        /// releases them together.
        /// </summary>
        private readonly CompositeDisposable disposables = new CompositeDisposable();
        /// <summary>
        /// Matches rows by content rather than by reference, so freshly mapped view models for
        /// results already on screen are recognised as existing.
        /// </summary>
        private readonly CloudBrowserItemViewModelEqualityComparer comparer = new CloudBrowserItemViewModelEqualityComparer();
        /// <summary>
        /// One shared placeholder instance; because the same object is appended whenever a package
        /// is incomplete, the diff finds it already present instead of adding it again.
        /// </summary>
        private readonly ICloudBrowserItemViewModel loading = new LoadingViewModel();
        /// <summary>
        /// Lets only one diff-and-apply of Items run at a time, since UpdateAsync can be running
        /// for several packages whose awaits interleave on the GUI thread.
        /// </summary>
        private readonly SemaphoreSlim updateItemsSemaphore = new SemaphoreSlim(1, 1);


        public ICommand SizeChangedCommand { get; }

        public ICommand LoadedCommand { get; }

        private string pattern = "";
        public string Pattern
        {
            get => pattern;
            set
            {
                // Ordinal comparison, so a change in letter case alone still counts as new text
                // and starts a new search.
                if (string.Equals(pattern, value, StringComparison.Ordinal))
                {
                    return;
                }

                pattern = value;
                NotifyPropertyChanged(nameof(Pattern));
                // Pushing the text starts a new search request and runs the constructor's history
                // subscription, which resets loading, active state and selection.
                TextChanged.OnNext(value);
            }
        }

        private bool isLoading = true;
        public bool IsLoading
        {
            get => isLoading;
            private set
            {
                if (isLoading == value)
                {
                    return;
                }

                isLoading = value;
                NotifyPropertyChanged();
            }
        }

        public event Action<bool> IsActiveChanged;
        private bool _isActive;
        public bool IsActive
        {
            get => _isActive;
            private set
            {
                if (_isActive == value)
                {
                    return;
                }

                _isActive = value;
                NotifyPropertyChanged();
                IsActiveChanged?.Invoke(IsActive);

                // Only the change to active schedules the nudge: after REQUIRED_WAIT_TIME on the
                // GUI thread the width goes up by TWEAK_GRID and back down, so bindings to both
                // width properties are re-evaluated and end at the original value.
                if (IsActive)
                {
                    DispatcherExtensions.RunOnGui(async () =>
                    {
                        await Task.Delay(REQUIRED_WAIT_TIME);
                        ColumnWidthAll += TWEAK_GRID;
                        ColumnWidthAll -= TWEAK_GRID;
                    });
                }
            }
        }

        private bool isFullyPrefetched = false;
        public bool IsFullyPrefetched
        {
            get => isFullyPrefetched;
            private set
            {
                if (isFullyPrefetched == value)
                {
                    return;
                }

                isFullyPrefetched = value;
                NotifyPropertyChanged();
            }
        }

        private bool isLoadedAndEmpty = false;
        public bool IsLoadedAndEmpty
        {
            get => isLoadedAndEmpty;
            private set
            {
                if (isLoadedAndEmpty == value)
                {
                    return;
                }

                isLoadedAndEmpty = value;
                NotifyPropertyChanged();
            }
        }

        private CloudBrowserColumns sortingBy = CloudBrowserColumns.Name;
        public CloudBrowserColumns SortingBy
        {
            get => sortingBy;
            private set
            {
                if (sortingBy == value)
                {
                    return;
                }

                sortingBy = value;
                NotifyPropertyChanged();
            }
        }

        private ListSortDirection sortDirection = ListSortDirection.Ascending;
        public ListSortDirection SortDirection
        {
            get => sortDirection;
            private set
            {
                if (sortDirection == value)
                {
                    return;
                }

                sortDirection = value;
                NotifyPropertyChanged();
            }
        }

        public ObservableCollectionFast<ICloudBrowserItemViewModel> Items { get; } = new ObservableCollectionFast<ICloudBrowserItemViewModel>();

        private double columnWidthAll = 0;
        public double ColumnWidthAll
        {
            get => columnWidthAll;
            set
            {
                // Exact comparison, so any size change however small is passed on.
                if (columnWidthAll == value)
                {
                    return;
                }
                columnWidthAll = value;

                // ColumnWidthName is derived from this value and has no setter, so its
                // notification has to be raised here.
                NotifyPropertyChanged(nameof(ColumnWidthName));
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// The width left after the modification and path columns, never less than NameColumnWidth,
        /// minus the scrollbar; for instance a list 900 wide whose other two columns take 400
        /// leaves 500, which is kept if it exceeds NameColumnWidth, and then ScrollbarWidth is
        /// subtracted.
        /// </summary>
        public double ColumnWidthName => Math.Max(ColumnWidthAll - ConstCloudBrowser.ModificationColumn - ConstCloudBrowser.PathColumnWidth, ConstCloudBrowser.NameColumnWidth) - ConstCloudBrowser.ScrollbarWidth;

        /// <summary>
        /// Both subjects start with a value, so CombineLatest emits a first request of empty text
        /// and false as soon as the search subscribes; ContainsDeletedChanged is only fed from
        /// outside this class.
        /// </summary>
        public BehaviorSubject<string> TextChanged { get; } = new BehaviorSubject<string>("");
        public BehaviorSubject<bool> ContainsDeletedChanged { get; } = new BehaviorSubject<bool>(false);

        public SearchViewModel(SearchUseCase searchUseCase)
        {
            // Each text or flag change produces a new request carrying the latest of both values.
            var request = TextChanged.CombineLatest(ContainsDeletedChanged).Select(ToSearchRequestEntity);

            // Every text change, including the initial empty one, sets loading, sets IsActive from
            // whether the text is non-empty and broadcasts an empty selection; the second element
            // of each history pair is the current text.
            TextChanged.ScanHistory()
                .Subscribe(holder =>
                {
                    IsLoading = true;
                    var (_, value) = holder;
                    IsActive = value.IsNotNullOrEmpty();
                    SelectionReset();
                });

            // Each result package goes to Update; IsFullyIndexed values are observed on the
            // dispatcher before they set IsFullyPrefetched.
            disposables.Add(searchUseCase.Search(request).Subscribe(Update));
            disposables.Add(searchUseCase.IsFullyIndexed().ObserveOnDispatcher().Subscribe(a => IsFullyPrefetched = a));

            SizeChangedCommand = new DelegateCommand(args =>
            {
                // Arguments that are not SizeChangedEventArgs are ignored; otherwise the new width
                // becomes the full list width.
                if (!(args is SizeChangedEventArgs eventArgs))
                {
                    return;
                }
                
                ColumnWidthAll = eventArgs.NewSize.Width;
            });

            LoadedCommand = new DelegateCommand(args =>
            {
                if (!(args is RoutedEventArgs eventArgs))
                {
                    return;
                }

                // Only a ListView source supplies the initial width, read from its ActualWidth
                // once it has loaded.
                if (!(eventArgs.Source is ListView browser))
                {
                    return;
                }

                ColumnWidthAll = browser.ActualWidth;
            });
        }

        private void Update(SearchResultEntity entity)
        {
            // The merge is started without being awaited, so the search subscription callback
            // returns at once.
            UpdateAsync(entity).FireAndForgetQuietAsync();
        }

        private async Task UpdateAsync(SearchResultEntity entity)
        {
            // Set before the dispatcher call so the flag reflects this package while the merge
            // waits for its turn.
            IsLoading = !entity.IsCompleted;

            // Runs at ApplicationIdle priority, so the merge waits until the dispatcher has
            // handled higher-priority work such as input and rendering.
            await DispatcherExtensions.RunOnGuiAsync(async () =>
            {
                var items = GetSearchResultListFromEntiy(entity);

                // An incomplete package gets the placeholder appended, which also keeps items
                // non-empty and so keeps IsLoadedAndEmpty false.
                if (IsLoading) 
                {
                    items.Add(loading);
                }

                //This is needed because of ItemStore.
                //ItemStore creates new view model instances which are not equal to evey other view model, but their attribues are.
                //We make this to prevent new items being inserted when a new search result package came in and was already in the search result.
                await updateItemsSemaphore.WaitAsync();
                // Except uses set semantics with the comparer and yields elements of its first
                // sequence, so missingItems are the exact instances held in Items; for example
                // Items {A, B, loading} and a complete package {B, C} give newItems {C} and
                // missingItems {A, loading}.
                var newItems = items.Except(Items, comparer).ToList();
                var missingItems = Items.Except(items, comparer).ToList();
                try
                {
                    RemoveOldItems(missingItems);
                    AddNewItems(newItems);
                    // Group and sort descriptions are rebuilt after every merge so the view places
                    // the appended rows in order.
                    UpdateGroupDescriptions();
                }
                finally
                {
                    updateItemsSemaphore.Release();
                    // IsLoading ends false after every applied package, so the placeholder row is
                    // what shows results are still incomplete; IsLoadedAndEmpty therefore holds
                    // only when the package had no matches and no placeholder.
                    IsLoading = false;
                    IsLoadedAndEmpty = items.Count == 0 && !IsLoading;
                }
            }, prio: DispatcherPriority.ApplicationIdle);
        }

        private void AddNewItems(List<ICloudBrowserItemViewModel> newItems)
        {
            var filtered = new List<ICloudBrowserItemViewModel>();
            // The core service's tresor cache decides which results may be shown.
            var tresors = SimpleIoc.Default.GetInstance<ICoreService>().Cache.Tresors;

            for (var i = 0; i < newItems.Count; i++)
            {
                var model = newItems[i];
                // A result whose tresor is not in the cache is logged and skipped.
                if (!tresors.Keys.Contains(model.TresorId))
                {
                    TaskUtilities.FireAndForgetQuietAsync(App.Current.Logger.LogAsync("tresorId is not in cache for seach item"));
                    continue;
                }

                // Results from tresors flagged as hidden are skipped.
                if (tresors[model.TresorId].Proto.IsHidden)
                {
                    Console.WriteLine("Filtered from search: " + model.Name);
                    continue;
                }

                filtered.Add(model);
            }

            // All accepted rows are added in one call after filtering.
            Items.AddRange(filtered);
        }

        private void RemoveOldItems(List<ICloudBrowserItemViewModel> oldItems)
        {
            foreach (var oldItem in oldItems)
            {
                // Remove uses the collection's own equality, which finds these rows because they
                // came from Items itself; each removed row is disposed if it implements
                // IDisposable.
                Items.Remove(oldItem);
                (oldItem as IDisposable)?.Dispose();
            }
        }

        /// <summary>
        /// Both navigation directions clear an active search through Finish.
        /// </summary>
        public void OnNavigatedFrom()
        {
            Finish();
        }

        public void OnNavigatedTo()
        {
            Finish();
        }

        public void Finish()
        {
            // Clearing Pattern goes through its setter, so the empty text becomes a new request
            // and the history subscription sets IsActive to false; an inactive search is left
            // alone.
            if (IsActive) 
            {
                Pattern = "";
            }
        }
        
        private static List<ICloudBrowserItemViewModel> GetSearchResultListFromEntiy(SearchResultEntity searchResult)
        {
            // Union drops duplicate matches by the match entities' own equality before mapping,
            // with file matches ahead of tresor matches.
            return searchResult.FileMatches.Union(searchResult.TresorMatches).Select(ToViewModel).ToList();
        }

        private static ICloudBrowserItemViewModel ToViewModel(SearchMatchEntity match)
        {
            return CloudBrowserViewModelMapper.ToViewModel(match);
        }

        private static SearchRequestEntity ToSearchRequestEntity(Tuple<string, bool> tuple)
        {
            // Item1 is the search text and Item2 the contains-deleted flag, in the order given to
            // CombineLatest in the constructor.
            return new SearchRequestEntity(tuple.Item1, tuple.Item2);
        }

        public void SortingChanged(CloudBrowserColumns sortBy, ListSortDirection direction)
        {
            // Both values are stored before re-sorting because UpdateSortDescriptions reads them.
            SortingBy = sortBy;
            SortDirection = direction;
            
            UpdateSortDescriptions();
        }

        public void SelectionChanged()
        {
            // Only the first selected row is used; with none, a tresor-level empty selection is
            // broadcast instead.
            ICloudBrowserItemViewModel selectedItem = GetSelectedItem();
            if (selectedItem == null)
            {
                SelectionReset();
                return;
            }

            SelectionItem(selectedItem);
        }

        public ICloudBrowserItemViewModel GetSelectedItem()
        {
            return Items.FirstOrDefault(x => x.IsSelected);
        }

        private void SelectionReset()
        {
            MessengerInstance.Send(new MessengerMessages.SelectionChanged(new GlobalSelectedSkeleton(SkeletonType.Tresor)));
        }

        private void SelectionItem(ICloudBrowserItemViewModel item)
        {
            MessengerInstance.Send(new MessengerMessages.SelectionChanged(item));
        }

        private void UpdateGroupDescriptions()
        {
            // Grouping is cleared first because this runs after each merge and would otherwise
            // stack duplicate group descriptions; group names come from GroupType through a
            // localising converter that falls back to the description.
            ICollectionView view = CollectionViewSource.GetDefaultView(Items);
            view.GroupDescriptions.Clear();
            view.GroupDescriptions.Add(new PropertyGroupDescription(nameof(ICloudBrowserItemViewModel.GroupType), new LocalizedEnumConverter { IsReturningDescriptionIfNoTranslationIsAvailable = true }));
            UpdateSortDescriptions();
        }

        private void UpdateSortDescriptions()
        {
            // The cast relies on WPF returning a ListCollectionView as the default view of a
            // list-based collection.
            ListCollectionView view = (ListCollectionView)CollectionViewSource.GetDefaultView(Items);
            view.SortDescriptions.Clear();
            // GroupType always sorts first, so group order stays fixed while the column sort
            // applies within each group.
            view.SortDescriptions.Add(new SortDescription(nameof(ICloudBrowserItemViewModel.GroupType), ListSortDirection.Ascending));
            switch (SortingBy)
            {
                case CloudBrowserColumns.Name:
                    view.SortDescriptions.Add(new SortDescription(nameof(ICloudBrowserItemViewModel.NameSorting), SortDirection));
                    break;

                // For date and path sorting, rows with equal values fall back to ascending name
                // order whatever the chosen direction.
                case CloudBrowserColumns.ModificationDate:
                    view.SortDescriptions.Add(new SortDescription(nameof(ICloudBrowserItemViewModel.ModificationDateSorting), SortDirection));
                    view.SortDescriptions.Add(new SortDescription(nameof(ICloudBrowserItemViewModel.NameSorting), ListSortDirection.Ascending));
                    break;

                case CloudBrowserColumns.Path:
                    view.SortDescriptions.Add(new SortDescription(nameof(ICloudBrowserItemViewModel.PathSorting), SortDirection));
                    view.SortDescriptions.Add(new SortDescription(nameof(ICloudBrowserItemViewModel.NameSorting), ListSortDirection.Ascending));
                    break;

                default:
                    // An unhandled column is logged and leaves only the group sort in place.
                    TaskUtilities.FireAndForgetQuietAsync(App.Current.Logger.LogErrorAsync("default case"), "default case");
                    break;
            }

            // Refresh reapplies the new descriptions to the view.
            view.Refresh();
        }

        public void Dispose()
        {
            // Releases only the subscriptions collected in disposables.
            disposables?.Dispose();
        }
    }

    /// <summary>
    /// Rows are equal by tresor, relative path and trash flag, plus pattern when both are search
    /// results, so the same file found under another pattern counts as a different row and is
    /// replaced.
    /// </summary>
    internal class CloudBrowserItemViewModelEqualityComparer : IEqualityComparer<ICloudBrowserItemViewModel>
    {
        public bool Equals(ICloudBrowserItemViewModel x, ICloudBrowserItemViewModel y)
        {
            if (x is ISearchResultViewModel xSearchResult && y is ISearchResultViewModel ySearchResult)
            {
                return xSearchResult.TresorId.Equals(ySearchResult.TresorId) &&
                       xSearchResult.RelPath == ySearchResult.RelPath &&
                       xSearchResult.IsTrash == ySearchResult.IsTrash &&
                       xSearchResult.Pattern == ySearchResult.Pattern;
            }

            return x.TresorId.Equals(y.TresorId) &&
                   x.RelPath == y.RelPath &&
                   x.IsTrash == y.IsTrash;
        }

        public int GetHashCode(ICloudBrowserItemViewModel obj)
        {
            unchecked
            {
                // The hash starts from the tresor id and folds in path and trash flag by
                // multiplying by 397 and XOR, with unchecked letting overflow wrap; a null path
                // contributes 0.
                var hashCode = obj.TresorId.GetHashCode();
                hashCode = (hashCode * 397) ^ (obj.RelPath != null ? obj.RelPath.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ obj.IsTrash.GetHashCode();
                // Pattern is folded in only for search results, mirroring the extra check in
                // Equals.
                if (obj is ISearchResultViewModel searchResult)
                {
                    hashCode = (hashCode * 397) ^ (searchResult.Pattern != null ? searchResult.Pattern.GetHashCode() : 0);
                }

                return hashCode;
            }
        }
    }

    /// <summary>
    /// Placeholder row shown while a search package is incomplete: empty name, the Loading group,
    /// not selectable, a no-op double click, and copy and move both report IsFakeItem.
    /// </summary>
    public class LoadingViewModel : CloudBrowserItemViewModelBase
    {
        public override string Name { get; } = "";
        public override CloudBrowserGroupType GroupType { get; } = CloudBrowserGroupType.Loading;
        public override string NameSorting { get; } = "";

        /// <summary>
        /// Default tresor id, empty path and no trash flag give it a fixed identity for the
        /// comparer.
        /// </summary>
        public LoadingViewModel() : base(default(TresorId), "", false)
        {
        }

        /// <summary>
        /// Sorting keys stay at their defaults, leaving GroupType to decide where the row sits.
        /// </summary>
        public override long ModificationDateSorting { get; }
        public override uint SharingSorting { get; }
        public override ulong SizeSorting { get; }
        public override bool CanBeSelected => false;
        public override void HandleDoubleClick() { }

        public override SelectedContentType GetContentType() => SelectedContentType.Loading;

        public override CanCopyResult CanCopy() => CanCopyResult.IsFakeItem;

        public override CanMoveResult CanMove() => CanMoveResult.IsFakeItem;

    }
}
