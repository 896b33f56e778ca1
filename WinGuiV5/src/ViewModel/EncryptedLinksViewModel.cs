/*
 * Backs a list of encrypted links: it holds the Links collection, shows it through a grouped,
 * sorted and filtered ICollectionView, tracks the selection, broadcasts selection changes through
 * the messenger, and opens confirm-and-progress dialogs to revoke or remove links. The constructor
 * resolves services, creates the collections and wires the removal commands. Initialize must run
 * afterwards: it sets the main window model, installs a fresh Links collection, restores the saved
 * sort mode, creates the sort commands and subscribes to Links changes. Six TriBool fields hold
 * the sort state, and ChangeSortingMode keeps only one of them set. Selecting by Id before the
 * list has loaded is deferred until IsFileListLoading turns false.
 */
using GalaSoft.MvvmLight.Ioc;
using Hardcodet.Wpf.TaskbarNotification;
using SmartFormat;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using Zenlavo.AsyncApi;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Converters;
using WinGuiV5.MessengerMessages;
using WinGuiV5.Model;
using WinGuiV5.Model.Commands;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Utilities.Observables;
using WinGuiV5.Utilities.PathUtilities;
using WinGuiV5.Windows.SelectedContents;

namespace WinGuiV5.ViewModel
{
    public class EncryptedLinksViewModel : ViewModelBase, IEncryptedLinksViewModel, IDisposable
    {
        readonly ICoreService _coreService;
        readonly IDialogService _dialogService;

        /// <summary>
        /// Which LinkId was selected, but the file list is not fully updated. If not null, when the FileListLoaded changes to true then we select this item
        /// </summary>
        private Id _selectedIdWaitingForLoad = default;

        /// <summary>
        /// Content broadcast as the selection when no link is selected, or when the single selected
        /// link is removed; the constructor sets it to a live-link skeleton.
        /// </summary>
        public GlobalSelectedSkeleton GlobalAdditionalContent
        {
            get => _globalAdditionalContent;
            set
            {
                if (Equals(_globalAdditionalContent, value)) return;
                _globalAdditionalContent = value;
                NotifyPropertyChanged(nameof(GlobalAdditionalContent));
            }
        }

        /// <summary>
        /// Every read takes the default view of Links and re-applies the grouping, the sort
        /// descriptions and the filter. Raising a change for FilteredLinks makes bound views read
        /// it again, and that read is how filter and sort changes reach the list.
        /// </summary>
        public ICollectionView FilteredLinks
        {
            get
            {
                _filteredLinks = CollectionViewSource.GetDefaultView(Links);
                _filteredLinks.GroupDescriptions.Clear();
                // Groups by GroupType, converting each enum value to its localized display text.
                _filteredLinks.GroupDescriptions.Add(new PropertyGroupDescription(nameof(ILinkViewModel.GroupType), new LocalizedEnumConverter()));

                UpdateSortDescriptions();
                // Setting Filter refreshes the view, so items are re-evaluated against the current
                // name filter and the "only my links" setting.
                _filteredLinks.Filter = FilterOnConditions;
                return _filteredLinks;
            }
        }

        /// <summary>
        /// Rebuilds the sort order from whichever TriBool sort field is set first, in this order:
        /// file name, tresor name, created, expiry, creator, opened. It does nothing until
        /// FilteredLinks has been read once. False means descending and any other set value means
        /// ascending. For example, with _createdSort False the order becomes GroupType ascending,
        /// CreationDate descending, then FileName ascending.
        /// </summary>
        private void UpdateSortDescriptions()
        {
            if (_filteredLinks == null) return;
            _filteredLinks.SortDescriptions.Clear();

            // GroupType always sorts first so that items stay together under their group headers
            // whatever column is chosen.
            _filteredLinks.SortDescriptions.Add(new SortDescription(nameof(ILinkViewModel.GroupType), ListSortDirection.Ascending));

            if (_filenameSort != TriBool.Undefined)
            {
                _filteredLinks.SortDescriptions.Add(new SortDescription(nameof(ILinkViewModel.FileName), _filenameSort == TriBool.False ? ListSortDirection.Descending : ListSortDirection.Ascending));
                _filteredLinks.SortDescriptions.Add(new SortDescription(nameof(LinkViewModel.CreationDate), ListSortDirection.Descending));
            }
            else if (_tresorNameSort != TriBool.Undefined)
            {
                _filteredLinks.SortDescriptions.Add(new SortDescription(nameof(LinkViewModel.TresorName), _tresorNameSort == TriBool.False ? ListSortDirection.Descending : ListSortDirection.Ascending));
                // The file-name tie-breaker follows the tresor direction, so a descending tresor
                // sort also reverses file names within each tresor.
                _filteredLinks.SortDescriptions.Add(new SortDescription(nameof(ILinkViewModel.FileName), _tresorNameSort == TriBool.False ? ListSortDirection.Descending : ListSortDirection.Ascending)); //sorts by third column too
                _filteredLinks.SortDescriptions.Add(new SortDescription(nameof(LinkViewModel.CreationDate), ListSortDirection.Descending));
            }
            else if (_createdSort != TriBool.Undefined)
            {
                _filteredLinks.SortDescriptions.Add(new SortDescription(nameof(LinkViewModel.CreationDate), _createdSort == TriBool.False ? ListSortDirection.Descending : ListSortDirection.Ascending));
                _filteredLinks.SortDescriptions.Add(new SortDescription(nameof(ILinkViewModel.FileName), ListSortDirection.Ascending));
            }
            else if (_expireSort != TriBool.Undefined)
            {
                _filteredLinks.SortDescriptions.Add(new SortDescription(nameof(LinkViewModel.ExpirationDate), _expireSort == TriBool.False ? ListSortDirection.Descending : ListSortDirection.Ascending));
                _filteredLinks.SortDescriptions.Add(new SortDescription(nameof(LinkViewModel.CreationDate), ListSortDirection.Descending));
            }
            else if (_createdBySort != TriBool.Undefined)
            {
                _filteredLinks.SortDescriptions.Add(new SortDescription(nameof(LinkViewModel.CreatorName), _createdBySort == TriBool.False ? ListSortDirection.Descending : ListSortDirection.Ascending));
                _filteredLinks.SortDescriptions.Add(new SortDescription(nameof(LinkViewModel.CreationDate), ListSortDirection.Descending));
            }
            else if (_openedSort != TriBool.Undefined)
            {
                _filteredLinks.SortDescriptions.Add(new SortDescription(nameof(LinkViewModel.OpenCount), _openedSort == TriBool.False ? ListSortDirection.Descending : ListSortDirection.Ascending));
                _filteredLinks.SortDescriptions.Add(new SortDescription(nameof(LinkViewModel.CreationDate), ListSortDirection.Descending));
            }
            // Refresh applies the new descriptions at once rather than waiting for the next
            // collection change.
            _filteredLinks.Refresh();
        }

        /// <summary>
        /// Replacing the collection raises change notifications for every count, header and view
        /// that is derived from it. Only the collection installed by Initialize gets the
        /// Links_CollectionChanged subscription.
        /// </summary>
        public ObservableCollectionFast<ILinkViewModel> Links
        {
            get => _links;
            set
            {
                if (Equals(_links, value)) return;
                _links = value;

                NotifyPropertyChanged(nameof(ActiveLinksGui));
                NotifyPropertyChanged(nameof(ExpiredLinksGui));

                NotifyPropertyChanged(nameof(LinksCountBiggerThanSearchThreshold));
                NotifyPropertyChanged(nameof(FilteredLinks));
                NotifyPropertyChanged(nameof(IsNoResultsForSearch));
                NotifyPropertyChanged(nameof(LinkCountHeader));
                NotifyPropertyChanged(nameof(Links));
            }
        }

        /// <summary>
        /// Counts LinkViewModel items that are not expired across all of Links, ignoring the search
        /// filter; items of other ILinkViewModel types appear in neither this count nor the expired
        /// one. If Links is null the count passed to the format is null.
        /// </summary>
        public string ActiveLinksGui => Smart.Format(Properties.Resources.ELC_Selected_GlobalLinkCount, Links?.Count(x => x is LinkViewModel { IsExpired: false }));

        public string ExpiredLinksGui => Smart.Format(Properties.Resources.ELC_Selected_GlobalExpiredLinkCount, Links?.Count(x => x is LinkViewModel { IsExpired: true }));

        /// <summary>
        /// True once there are 20 or more links; for example, 19 links give false and 20 give true.
        /// </summary>
        public bool LinksCountBiggerThanSearchThreshold => Links.Count > 19;

        public bool IsExpiredVisible
        {
            get => isExpiredVisible;
            set
            {
                if (isExpiredVisible == value) return;
                isExpiredVisible = value;
                NotifyPropertyChanged(nameof(IsExpiredVisible));
            }
        }

        public MainWindowViewModel MainWindowVm
        {
            get => mainWindowVm;
            private set
            {
                if (Equals(mainWindowVm, value)) return;
                mainWindowVm = value;
                NotifyPropertyChanged(nameof(MainWindowVm));
            }
        }

        public string MyEmail
        {
            get => myEmail;
            set
            {
                if (string.Equals(myEmail, value, StringComparison.Ordinal)) return;
                myEmail = value;
                NotifyPropertyChanged(nameof(MyEmail));
            }
        }

        /// <summary>
        /// Changing the search text raises FilteredLinks, so the view is rebuilt with the new text,
        /// and it also updates the text of the remove-expired action.
        /// </summary>
        public string LinkNameFilter
        {
            get => linkNameFilter;
            set
            {
                if (string.Equals(linkNameFilter, value, StringComparison.Ordinal)) return;
                linkNameFilter = value;
                NotifyPropertyChanged(nameof(RemoveAllTexting));
                NotifyPropertyChanged(nameof(FilteredLinks));
                NotifyPropertyChanged(nameof(IsNoResultsForSearch));
                NotifyPropertyChanged(nameof(ActiveLinksGui));
                NotifyPropertyChanged(nameof(ExpiredLinksGui));
                NotifyPropertyChanged(nameof(LinkNameFilter));
            }
        }

        /// <summary>
        /// Reading FilteredLinks here rebuilds the view, so the result reflects the current filter.
        /// It is false whenever the search text is empty, even if the list has no links.
        /// </summary>
        public bool IsNoResultsForSearch => !string.IsNullOrEmpty(LinkNameFilter) && FilteredLinks.IsEmpty;

        /// <summary>
        /// Picks the remove-expired caption by whether a search is active, because the command then
        /// removes only the expired links that are visible.
        /// </summary>
        public string RemoveAllTexting
            => string.IsNullOrEmpty(LinkNameFilter) ? Properties.Resources.Links_RemoveAllExpired : Properties.Resources.Links_RemoveAllExpired_Visible;

        /// <summary>
        /// When false, the filter hides every link the current user did not create. Each change is
        /// also written to the global settings through OnNotOnlyMyLinksChanged.
        /// </summary>
        public bool NotOnlyMyLinks
        {
            get => _notOnlyMyLinks;
            set
            {
                if (_notOnlyMyLinks == value)
                    return;

                _notOnlyMyLinks = value;
                NotifyPropertyChanged(nameof(FilteredLinks));
                NotifyPropertyChanged(nameof(IsNoResultsForSearch));
                NotifyPropertyChanged(nameof(ActiveLinksGui));
                NotifyPropertyChanged(nameof(ExpiredLinksGui));
                OnNotOnlyMyLinksChanged();
                NotifyPropertyChanged(nameof(NotOnlyMyLinks));
            }
        }

        /// <summary>
        /// Stores the current choice in the app-wide settings so it can be restored the next time a
        /// view model is created.
        /// </summary>
        public void OnNotOnlyMyLinksChanged()
        {
            App.Current.Global.GlobalSpecificData.NotOnlyMyLinksShown = NotOnlyMyLinks;
        }

        public bool CanCreateLiveLinks
        {
            get => canCreateLiveLinks;
            set
            {
                if (canCreateLiveLinks == value) return;
                canCreateLiveLinks = value;
                NotifyPropertyChanged(nameof(CanCreateLiveLinks));
            }
        }

        public bool LiveLinkCreationIsForbiddenByPolicy
        {
            get => liveLinkCreationIsForbiddenByPolicy;
            set
            {
                if (liveLinkCreationIsForbiddenByPolicy == value) return;
                liveLinkCreationIsForbiddenByPolicy = value;
                NotifyPropertyChanged(nameof(LiveLinkCreationIsForbiddenByPolicy));
            }
        }

        public ObservableCollectionFast<ILinkViewModel> SelectedItems
        {
            get => _selectedItems;
            set
            {
                if (Equals(_selectedItems, value)) return;
                _selectedItems = value;
                NotifyPropertyChanged(nameof(SelectedItems));
            }
        }

        public bool IsMultiSelectionActive
        {
            get => isMultiSelectionActive;
            set
            {
                if (isMultiSelectionActive == value) return;
                isMultiSelectionActive = value;
                NotifyPropertyChanged(nameof(IsMultiSelectionActive));
            }
        }

        public bool OnlyActiveSelected
        {
            get => onlyActiveSelected;
            set
            {
                if (onlyActiveSelected == value) return;
                onlyActiveSelected = value;
                NotifyPropertyChanged(nameof(OnlyActiveSelected));
            }
        }

        public bool OnlyExpiredSelected
        {
            get => onlyExpiredSelected;
            set
            {
                if (onlyExpiredSelected == value) return;
                onlyExpiredSelected = value;
                NotifyPropertyChanged(nameof(OnlyExpiredSelected));
            }
        }

        public bool IsNetworkLost
        {
            get => isNetworkLost;
            set
            {
                if (isNetworkLost == value) return;
                isNetworkLost = value;
                NotifyPropertyChanged(nameof(IsNetworkLost));
            }
        }

        /// <summary>
        /// Acts as a pulse: after notifying with the item, the setter resets itself to null and
        /// notifies again. Because of this, asking to scroll to the same item twice still raises a
        /// change each time.
        /// </summary>
        public ILinkViewModel ScrollToItem
        {
            get => _scrollToItem;
            private set
            {
                if (Equals(_scrollToItem, value)) return;
                _scrollToItem = value;
                NotifyPropertyChanged(nameof(ScrollToItem));
                if (_scrollToItem == null) return;
                ScrollToItem = null;
            }
        }

        public bool IsActive
        {
            get => isActive;
            set
            {
                if (isActive == value) return;
                isActive = value;
                NotifyPropertyChanged(nameof(IsActive));
            }
        }

        /// <summary>
        /// Callback that ReverseUpdateSelected invokes with the link view models matching a list of
        /// ids; nothing happens while it is null.
        /// </summary>
        public System.Action<List<ILinkViewModel>> ForceUpdateSelecteds;

        /// <summary>
        /// Runs whenever SelectedItems changes. It marks each link as highlighted exactly when it
        /// is in the selection, which costs one membership scan per link. Exceptions are written to
        /// the console and swallowed, so the selection is still broadcast afterwards, but only
        /// while this page is active.
        /// </summary>
        public void OnSelectedItemsChanged(object o = null, NotifyCollectionChangedEventArgs e = null)
        {
            try
            {
                var selitems = SelectedItems;
                foreach (var item  in Links)
                {
                    if (selitems.Contains(item))
                        item.IsHighlighted = true;
                    else
                        item.IsHighlighted = false;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }

            if (IsActive)
                UpdateSelection();
        }

        #region Operations

        /// <summary>
        /// Broadcasts what the details area should show. It sends the global skeleton for no
        /// selection, the link itself for one selection, and a summary model for several. In the
        /// summary, any item that is not an expired LinkViewModel counts as active; for example, 5
        /// selected with 2 expired gives expired 2 and active 3.
        /// </summary>
        public void UpdateSelection()
        {
            if (SelectedItems == null || SelectedItems.Count == 0)
            {
                MessengerInstance.Send(new SelectionChanged(GlobalAdditionalContent));
            }
            else if (SelectedItems.Count == 1)
            {
                MessengerInstance.Send(new SelectionChanged(SelectedItems.FirstOrDefault()));
            }
            else
            {
                int expiredselected = SelectedItems.Count(x => (x as LinkViewModel)?.IsExpired == true);
                int activeselected = SelectedItems.Count - expiredselected;

                // The summary model receives the revoke and remove-expired operations as
                // callbacks, so its buttons act on whatever SelectedItems holds when they are
                // pressed.
                var moreLinksSelectedContent =  new MoreSelectedLinksViewModel(
                    expiredselected,
                    activeselected,
                    RevokeAllSelectedAsync,
                    RemoveAllSelectedExpiredAsync);
                MessengerInstance.Send(new SelectionChanged(moreLinksSelectedContent));
            }
        }

        #endregion Operations

        //returns true if the link removed from the collection, if false then it wasn't found.
        public bool RemoveLiveLink(Id linkId)
        {
            // Lookup is by Id only, so if the collection held two entries with the same Id, only
            // the first would be removed.
            var linkVmToRemove = Links.FirstOrDefault(linkVm => linkVm.Id == linkId);
            if (linkVmToRemove == null)
                return false;
            // The details area is switched back to the global content before removal, so it does
            // not keep showing a link that is no longer in the list.
            if (GetSelectedLink()?.Id.Equals(linkId) == true)
                MessengerInstance.Send(new SelectionChanged(GlobalAdditionalContent));

            Links.Remove(linkVmToRemove);
            return true;
        }

        /// <summary>
        /// Revokes only selected LinkViewModel items that are not expired; expired ones are left
        /// for the remove-expired path. Exactly one id picks the single-link wording, and any other
        /// count, zero included, picks the plural one. The dialog cannot be closed from its close
        /// button and does the actual work.
        /// </summary>
        private async Task RevokeAllSelectedAsync()
        {
            var ids = SelectedItems.OfType<LinkViewModel>()
                .Where(x => !x.IsExpired)
                .Select(x => x.Id)
                .ToList();

            ConfirmAndProgressViewModel confirmationDialog = SimpleIoc.Default.GetNewInstance<ConfirmAndProgressViewModel>();
            var toDialogInputVM = new ConfirmAndProgressModelInputParameters()
            {
                LinkIds = ids,
                OperationType = ids.Count == 1 ? ConfirmAndProgressOperationType.RemoveLink : ConfirmAndProgressOperationType.RemoveLinks
            };

            await _dialogService.ShowDialogAsync(confirmationDialog,
                new DialogParameters { IsCloseVisible = false },
                toDialogInputVM);
        }

        /// <summary>
        /// Selected + exipired links removed.
        /// </summary>
        private async Task RemoveAllSelectedExpiredAsync()
        {
            // Selected items count here only if they are LinkViewModel instances marked as
            // expired.
            var ids = SelectedItems.Where(x => (x as LinkViewModel)?.IsExpired == true).Select(x => x.Id).ToList();
            await RemoveMoreExpiredLinksAsync(ids);
        }

        /// <summary>
        /// Logs a usage metric and then opens the dialog that removes the given expired links. The
        /// metric block swallows every exception, so a logging failure never stops the dialog.
        /// </summary>
        private async Task RemoveMoreExpiredLinksAsync(List<Id> theIds)
        {
            #region logMetric
            try
            {
                var _coreService = SimpleIoc.Default.GetInstance<ICoreService>();
                var otherParamss = new Dictionary<string, string>();
                otherParamss.Add("link_count", theIds.Count.ToString());
                otherParamss.Add("all_users_links", NotOnlyMyLinks.ToMetricsBool());
                otherParamss.Add("search_active", (!string.IsNullOrEmpty(LinkNameFilter)).ToMetricsBool());
                // Only ids still present in the link cache contribute a database id, and the
                // link_id entry is added only when at least one is found.
                var selectedShareIds = theIds.Where(linkId2 => _coreService.Cache.LiveLinks.ContainsKey(linkId2)).Select(linkId => _coreService.Cache.LiveLinks[linkId].Proto.DatabaseId).ToList();
                if (selectedShareIds.Count > 0)
                    otherParamss.Add("link_id", string.Join(",", selectedShareIds));
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.RevokeAllExpiredLinks, otherParamss);
            }
            catch
            {
            }
            #endregion
            ConfirmAndProgressViewModel confirmationDialog = SimpleIoc.Default.GetNewInstance<ConfirmAndProgressViewModel>();

            // The expired count covers all of Links, not the filtered view. For example, 2 ids
            // when 5 links are expired gives AllExpiredLinks false, and 5 of 5 gives true.
            int countOfExpired = Links.Count(x => (x as LinkViewModel)?.IsExpired == true);
            var toDialogInputVM = new ConfirmAndProgressModelInputParameters()
            {
                LinkIds = theIds,
                OperationType = theIds.Count == 1 ? ConfirmAndProgressOperationType.RemoveExpiredLink : ConfirmAndProgressOperationType.RemoveExpiredLinks,
                AllExpiredLinks = theIds.Count == countOfExpired
            };

            await _dialogService.ShowDialogAsync(confirmationDialog,
                new DialogParameters { IsCloseVisible = false },
                toDialogInputVM);
        }

        /// <summary>
        /// Turns ids into the matching link view models, in the order of Links, and hands them to
        /// ForceUpdateSelecteds. Ids that match no link are dropped.
        /// </summary>
        internal void ReverseUpdateSelected(List<Id> selectedIds)
        {
            ForceUpdateSelecteds?.Invoke(Links.Where(x => selectedIds.Contains(x.Id)).ToList());
        }

        /// <summary>
        /// While the list is loading or its load has failed, the id is stored and the method
        /// returns; the IsFileListLoading setter replays it later. An id that matches no loaded
        /// link is ignored.
        /// </summary>
        public void SelectItem(Id id)
        {
            if (!IsFileListLoaded)
            {
                _selectedIdWaitingForLoad = id;
                return;
            }

            var itemToSelect = Links.FirstOrDefault(a => a.Id == id);
            if (itemToSelect != null)
                SelectItem(itemToSelect);
        }

        /// <summary>
        /// Runs on the GUI thread, so it can be called from background continuations. It resets
        /// SelectedIndex to -1 and clears the highlight flags on the current selection, working on
        /// a snapshot copy. It then highlights the target and pulses ScrollToItem. SelectedItems
        /// itself is not changed here.
        /// </summary>
        public void SelectItem(ILinkViewModel item)
        {
            DispatcherExtensions.RunOnGui(() =>
            {
                SelectedIndex = -1;
                foreach (var change in SelectedItems.ToList())
                {
                    change.IsHighlighted = false;
                    change.IsHighlightedSelected = false;
                }
                item.IsHighlighted = true;
                item.IsHighlightedSelected = true;
                ScrollToItem = item;
            });
        }

        /// <summary>
        /// Applies the view's selection delta and then recomputes the selection flags from scratch.
        /// With an empty selection, All is true for both checks, so OnlyExpiredSelected and
        /// OnlyActiveSelected both become true. Items that are not LinkViewModel count as active.
        /// </summary>
        internal void UpdateSelectedItems(ILinkViewModel[] added, ILinkViewModel[] removed)
        {
            if (added != null)
            {
                SelectedItems.AddRange(added);
            }
            if (removed!=null)
            {
                foreach (var a in removed)
                {
                    SelectedItems.Remove(a);
                }
            }
            NotifyPropertyChanged(()=>SelectedItems);

            IsMultiSelectionActive = false;
            OnlyActiveSelected = false;
            OnlyExpiredSelected = false;
            if (SelectedItems.Count > 1)
                IsMultiSelectionActive = true;
            if (SelectedItems.All(x => (x as LinkViewModel)?.IsExpired == true)) OnlyExpiredSelected = true;
            if (SelectedItems.All(x => (x as LinkViewModel)?.IsExpired != true)) OnlyActiveSelected = true;
        }

        /// <summary>
        /// Filter predicate for the view, also reused by the remove-all-expired command so that it
        /// acts only on visible links. When only the user's own links are shown, anything not
        /// created by the user is rejected, and that includes items that are not LinkViewModel. An
        /// empty search passes everything else. Otherwise it is a case-insensitive substring match
        /// on FileName; for example, "Rep" matches "annual_report.pdf".
        /// </summary>
        internal bool FilterOnConditions(object linkObj)
        {
            var l = linkObj as LinkViewModel;
            if (!NotOnlyMyLinks && !(l?.CreatorIsMe ?? false))
                return false;
            if (string.IsNullOrEmpty(LinkNameFilter)) return true;
            if (!(linkObj is LinkViewModel link)) return false;
            return link.FileName.ToLower(System.Globalization.CultureInfo.InvariantCulture).Contains(LinkNameFilter.ToLower(System.Globalization.CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Shows the total number of links, ignoring the filter; 12 links give "(12)".
        /// </summary>
        public string LinkCountHeader => "(" + Links.Count.ToString() + ")";

        /// <summary>
        /// IsFileListLoaded is derived from this flag, so it is notified too.
        /// </summary>
        public bool IsFileListLoadFailed
        {
            get => isFileListLoadFailed;
            set
            {
                if (isFileListLoadFailed == value) return;
                isFileListLoadFailed = value;
                NotifyPropertyChanged(nameof(IsFileListLoaded));
                NotifyPropertyChanged(nameof(IsFileListLoadFailed));
            }
        }
        /// <summary>
        /// When loading turns false and a selection is pending, the pending id is replayed through
        /// SelectItem. If the load had failed, that call only stores the id again, and the next
        /// line clears it, so the request is dropped.
        /// </summary>
        public bool IsFileListLoading
        {
            get => _isFileListLoading;
            set
            {
                if (_isFileListLoading == value) return;
                _isFileListLoading = value;
                NotifyPropertyChanged(nameof(IsFileListLoaded));
                NotifyPropertyChanged(nameof(IsFileListLoading));

                if (!_selectedIdWaitingForLoad.HasValue || _isFileListLoading) return;
                SelectItem(_selectedIdWaitingForLoad);
                _selectedIdWaitingForLoad = default;
            }
        }

        public bool RemovingAll
        {
            get => removingAll;
            set
            {
                if (removingAll == value) return;
                removingAll = value;
                NotifyPropertyChanged(nameof(RemovingAll));
            }
        }

        /// <summary>
        /// True only when the list is neither loading nor in a failed state.
        /// </summary>
        public bool IsFileListLoaded => !this.IsFileListLoadFailed && !this.IsFileListLoading;

        /// <summary>
        /// Starts as an empty string, so no search filter is active at first.
        /// </summary>
        private string linkNameFilter = "";

        public ICommand NewLinkCommand
        {
            get => newLinkCommand;
            set
            {
                if (Equals(newLinkCommand, value)) return;
                newLinkCommand = value;
                NotifyPropertyChanged(nameof(NewLinkCommand));
            }
        }

        public ICommand RevokeSharedFile
        {
            get => revokeSharedFile;
            set
            {
                if (Equals(revokeSharedFile, value)) return;
                revokeSharedFile = value;
                NotifyPropertyChanged(nameof(RevokeSharedFile));
            }
        }

        /// <summary>
        /// The links page element a link action was started from (a metrics tag set by
        /// SelectedEncryptedLink); "details_button" until set.
        /// </summary>
        private string _linkActionSource = "details_button";

        public string LinkActionSource
        {
            get => _linkActionSource;
            set
            {
                if (string.Equals(_linkActionSource, value)) return;
                _linkActionSource = value;
                NotifyPropertyChanged(nameof(LinkActionSource));
            }
        }

        public ICommand DropFile
        {
            get => dropFile;
            set
            {
                if (Equals(dropFile, value)) return;
                dropFile = value;
                NotifyPropertyChanged(nameof(DropFile));
            }
        }
        public ICommand ForceRefreshCommand
        {
            get => forceRefreshCommand;
            set
            {
                if (Equals(forceRefreshCommand, value)) return;
                forceRefreshCommand = value;
                NotifyPropertyChanged(nameof(ForceRefreshCommand));
            }
        }

        public ICommand RemoveAllSelectedCommand
        {
            get => removeAllSelectedCommand;
            set
            {
                if (Equals(removeAllSelectedCommand, value)) return;
                removeAllSelectedCommand = value;
                NotifyPropertyChanged(nameof(RemoveAllSelectedCommand));
            }
        }
        public ICommand RemoveAllExpiredCommand
        {
            get => removeAllExpiredCommand;
            set
            {
                if (Equals(removeAllExpiredCommand, value)) return;
                removeAllExpiredCommand = value;
                NotifyPropertyChanged(nameof(RemoveAllExpiredCommand));
            }
        }
        public ICommand RemoveAllSelectedExpiredCommand
        {
            get => removeAllSelectedExpiredCommand;
            set
            {
                if (Equals(removeAllSelectedExpiredCommand, value)) return;
                removeAllSelectedExpiredCommand = value;
                NotifyPropertyChanged(nameof(RemoveAllSelectedExpiredCommand));
            }
        }

        public ICommand SortByFileCommand
        {
            get => sortByFileCommand;
            set
            {
                if (Equals(sortByFileCommand, value)) return;
                sortByFileCommand = value;
                NotifyPropertyChanged(nameof(SortByFileCommand));
            }
        }
        public ICommand SortByCreatedCommand
        {
            get => sortByCreatedCommand;
            set
            {
                if (Equals(sortByCreatedCommand, value)) return;
                sortByCreatedCommand = value;
                NotifyPropertyChanged(nameof(SortByCreatedCommand));
            }
        }
        public ICommand SortByExpiryCommand
        {
            get => sortByExpiryCommand;
            set
            {
                if (Equals(sortByExpiryCommand, value)) return;
                sortByExpiryCommand = value;
                NotifyPropertyChanged(nameof(SortByExpiryCommand));
            }
        }
        public ICommand SortByOpenedCommand
        {
            get => sortByOpenedCommand;
            set
            {
                if (Equals(sortByOpenedCommand, value)) return;
                sortByOpenedCommand = value;
                NotifyPropertyChanged(nameof(SortByOpenedCommand));
            }
        }

        private int _selectedIndex;

        public int SelectedIndex
        {
            get => _selectedIndex;
            set
            {
                if (_selectedIndex == value) return;
                _selectedIndex = value;
                NotifyPropertyChanged(nameof(SelectedIndex));
            }
        }


        /// <summary>
        /// Returns a link only when exactly one item is selected; otherwise, or when SelectedItems
        /// is null, it returns null.
        /// </summary>
        public ILinkViewModel GetSelectedLink()
        {
            return SelectedItems?.Count == 1 ? SelectedItems?.FirstOrDefault() : null;
        }

        /// <summary>
        /// Each of the six sort setters raises FilteredLinks, so a bound view reads the property
        /// again and re-applies the sort. They do not call UpdateSortDescriptions themselves.
        /// </summary>
        public TriBool FilenameSort
        {
            get => _filenameSort;
            set
            {
                if (_filenameSort == value) return;

                _filenameSort = value;
                NotifyPropertyChanged(nameof(FilteredLinks));
                NotifyPropertyChanged(nameof(IsNoResultsForSearch));
                NotifyPropertyChanged(nameof(ActiveLinksGui));
                NotifyPropertyChanged(nameof(ExpiredLinksGui));
                NotifyPropertyChanged(nameof(FilenameSort));
            }
        }
        public TriBool TresorNameSort
        {
            get => _tresorNameSort;
            set
            {
                if (_tresorNameSort == value) return;

                _tresorNameSort = value;
                NotifyPropertyChanged(nameof(FilteredLinks));
                NotifyPropertyChanged(nameof(IsNoResultsForSearch));
                NotifyPropertyChanged(nameof(ActiveLinksGui));
                NotifyPropertyChanged(nameof(ExpiredLinksGui));
                NotifyPropertyChanged(nameof(TresorNameSort));
            }
        }
        public TriBool CreatedSort
        {
            get => _createdSort;
            set
            {
                if (_createdSort == value) return;

                _createdSort = value;
                NotifyPropertyChanged(nameof(FilteredLinks));
                NotifyPropertyChanged(nameof(IsNoResultsForSearch));
                NotifyPropertyChanged(nameof(ActiveLinksGui));
                NotifyPropertyChanged(nameof(ExpiredLinksGui));
                NotifyPropertyChanged(nameof(CreatedSort));
            }
        }
        public TriBool ExpireSort
        {
            get => _expireSort;
            set
            {
                if (_expireSort == value) return;

                _expireSort = value;
                NotifyPropertyChanged(nameof(FilteredLinks));
                NotifyPropertyChanged(nameof(IsNoResultsForSearch));
                NotifyPropertyChanged(nameof(ActiveLinksGui));
                NotifyPropertyChanged(nameof(ExpiredLinksGui));
                NotifyPropertyChanged(nameof(ExpireSort));
            }
        }
        public TriBool CreatedBySort
        {
            get => _createdBySort;
            set
            {
                if (_createdBySort == value) return;

                _createdBySort = value;
                NotifyPropertyChanged(nameof(FilteredLinks));
                NotifyPropertyChanged(nameof(IsNoResultsForSearch));
                NotifyPropertyChanged(nameof(ActiveLinksGui));
                NotifyPropertyChanged(nameof(ExpiredLinksGui));
                NotifyPropertyChanged(nameof(CreatedBySort));
            }
        }
        public TriBool OpenedSort
        {
            get => _openedSort;
            set
            {
                if (_openedSort == value) return;

                _openedSort = value;
                NotifyPropertyChanged(nameof(FilteredLinks));
                NotifyPropertyChanged(nameof(IsNoResultsForSearch));
                NotifyPropertyChanged(nameof(ActiveLinksGui));
                NotifyPropertyChanged(nameof(ExpiredLinksGui));
                NotifyPropertyChanged(nameof(OpenedSort));
            }
        }

        /// <summary>
        /// Permanent deletion is allowed when the userspace reports Success for it, or when the
        /// inactive-live-link feature flag is off. It is refused only when deletion is not Success
        /// and the flag is on.
        /// </summary>
        public bool CanDeletePermanently
        {
            get
            {
                var us = _coreService.Cache.UserspaceState;
                if (us.CanDeletePermanently == Error.Types.ErrorCode.Success) return true;
                if (!us.HasInactiveLiveLinkEnabledFeatureFlag()) return true;
                return false;
            }
        }

        public bool IsCloudBrowserVisible
        {
            get => _isCloudBrowserVisible;
            set
            {
                if (_isCloudBrowserVisible == value) return;
                _isCloudBrowserVisible = value;
                NotifyPropertyChanged(nameof(IsCloudBrowserVisible));
            }
        }

        public TresorsPage2ViewModel CloudBrowserViewModel
        {
            get => _cloudBrowserViewModel;
            set
            {
                if (Equals(_cloudBrowserViewModel, value)) return;
                _cloudBrowserViewModel = value;
                NotifyPropertyChanged(nameof(CloudBrowserViewModel));
            }
        }

        /// <summary>
        /// Services and the cloud browser come from the default SimpleIoc container; GetNewInstance
        /// gives this view model its own browser instance. Setting NotOnlyMyLinks here also writes
        /// the value to the global settings when it differs from false.
        /// </summary>
        public EncryptedLinksViewModel(bool notonlyLinksFilter)
        {
            _coreService = SimpleIoc.Default.GetInstance<ICoreService>();
            _dialogService = SimpleIoc.Default.GetInstance<IDialogService>();
            this.NotOnlyMyLinks = notonlyLinksFilter;
            Links = new ObservableCollectionFast<ILinkViewModel>();
            CloudBrowserViewModel = SimpleIoc.Default.GetNewInstance<TresorsPage2ViewModel>();
            IsExpiredVisible = true;
            GlobalAdditionalContent = new GlobalSelectedSkeleton(SkeletonType.LiveLink);
            SelectedItems = new ObservableCollectionFast<ILinkViewModel>();
            // This handler drives the highlighting and the selection broadcast; Dispose detaches
            // it.
            SelectedItems.CollectionChanged += OnSelectedItemsChanged;
            #region Commands

            RemoveAllSelectedCommand =
                new AsyncDelegateCommand(
                    async (arg) =>
                    {
                        await RevokeAllSelectedAsync(); 
                    });

            // Removes only the expired links that also pass the current filter, so a search or the
            // "only mine" setting narrows what gets removed.
            RemoveAllExpiredCommand= new AsyncDelegateCommand(
                async (arg) =>
                {
                    var ids = Links
                        .Where(x => (x as LinkViewModel)?.IsExpired == true)
                        .Where(x => FilterOnConditions(x))
                    .Select(x => x.Id).ToList();

                    await RemoveMoreExpiredLinksAsync(ids);
                });

            RemoveAllSelectedExpiredCommand = new AsyncDelegateCommand(async (arg) =>
            {
                await RemoveAllSelectedExpiredAsync();
            });

            #endregion
        }
        /// <summary>
        /// Each time the page is shown, the cloud browser is hidden and the current selection is
        /// sent again so the details area matches this page.
        /// </summary>
        public override void OnNavigatedTo(object a)
        {
            IsCloudBrowserVisible = false;
            UpdateSelection();
        }
        ObservableCollectionFast<ILinkViewModel> _links;
        TriBool _filenameSort;
        TriBool _tresorNameSort;
        TriBool _createdSort;
        TriBool _expireSort;
        TriBool _createdBySort;
        TriBool _openedSort;

        /// <summary>
        /// Saves the mode and direction to the global settings, clears the other five sort fields
        /// and rebuilds the sort. It does not set the chosen field, so callers set it first. An
        /// Undefined direction is ignored and nothing is saved. An unknown mode is saved but leaves
        /// the sort unchanged.
        /// </summary>
        internal void ChangeSortingMode(LinkSortModes sortModes, TriBool newValue)
        {
            if (newValue == TriBool.Undefined) return;
            App.Current.Global.GlobalSpecificData.SortByLinks = sortModes;
            App.Current.Global.GlobalSpecificData.SortDirectionLinks = newValue;
            switch (sortModes)
            {
                case LinkSortModes.Name:
                    TresorNameSort = TriBool.Undefined;
                    CreatedSort = TriBool.Undefined;
                    ExpireSort = TriBool.Undefined;
                    CreatedBySort = TriBool.Undefined;
                    OpenedSort = TriBool.Undefined;
                    break;
                case LinkSortModes.TresorName:
                    FilenameSort = TriBool.Undefined;
                    CreatedSort = TriBool.Undefined;
                    ExpireSort = TriBool.Undefined;
                    CreatedBySort = TriBool.Undefined;
                    OpenedSort = TriBool.Undefined;
                    break;
                case LinkSortModes.Creation:
                    FilenameSort = TriBool.Undefined;
                    TresorNameSort = TriBool.Undefined;
                    ExpireSort = TriBool.Undefined;
                    CreatedBySort = TriBool.Undefined;
                    OpenedSort = TriBool.Undefined;
                    break;
                case LinkSortModes.Expiry:
                    FilenameSort = TriBool.Undefined;
                    TresorNameSort = TriBool.Undefined;
                    CreatedSort = TriBool.Undefined;
                    CreatedBySort = TriBool.Undefined;
                    OpenedSort = TriBool.Undefined;
                    break;
                case LinkSortModes.Creator:
                    FilenameSort = TriBool.Undefined;
                    TresorNameSort = TriBool.Undefined;
                    CreatedSort = TriBool.Undefined;
                    ExpireSort = TriBool.Undefined;
                    OpenedSort = TriBool.Undefined;
                    break;
                case LinkSortModes.Opened:
                    FilenameSort = TriBool.Undefined;
                    TresorNameSort = TriBool.Undefined;
                    CreatedSort = TriBool.Undefined;
                    ExpireSort = TriBool.Undefined;
                    CreatedBySort = TriBool.Undefined;
                    break;
                default:
                    return;
            }
            // Clearing the other fields matters because UpdateSortDescriptions uses the first set
            // field in its fixed order, so a leftover field could override the new choice.
            UpdateSortDescriptions();
        }
        bool isFileListLoadFailed;
        bool _isFileListLoading;

        /// <summary>
        /// Must run after construction and before the list is used. It replaces Links, resets the
        /// loading flags, restores the saved sort, creates the sort commands and subscribes to
        /// changes in the new collection.
        /// </summary>
        internal void Initialize()
        {
            MainWindowVm = SimpleIoc.Default.GetInstance<IMainService>().MainModel.MainWindowVm;
            Links = new ObservableCollectionFast<ILinkViewModel>();
            IsFileListLoadFailed = false;
            IsFileListLoading = false;
            var sort = App.Current.Global.GlobalSpecificData.SortByLinks;
            var direction = App.Current.Global.GlobalSpecificData.SortDirectionLinks;
            // Sets the saved mode's field first, because ChangeSortingMode only clears the other
            // fields.
            switch (sort)
            {
                case LinkSortModes.Creation:
                    CreatedSort = direction;
                    break;
                case LinkSortModes.Creator:
                    CreatedBySort = direction;
                    break;
                case LinkSortModes.Expiry:
                    ExpireSort = direction;
                    break;
                case LinkSortModes.Name:
                    FilenameSort = direction;
                    break;
                case LinkSortModes.Opened:
                    OpenedSort = direction;
                    break;
                case LinkSortModes.TresorName:
                    TresorNameSort = direction;
                    break;
            }

            ChangeSortingMode(sort, direction);
            // Each of these sort commands always sorts ascending; repeating a command does not
            // reverse the order.
            SortByFileCommand = new DelegateCommand(a =>
            {
                FilenameSort = TriBool.True;
                ChangeSortingMode(LinkSortModes.Name, TriBool.True);
            });
            SortByCreatedCommand = new DelegateCommand(a =>
            {
                CreatedSort = TriBool.True;
                ChangeSortingMode(LinkSortModes.Creation, TriBool.True);
            });
            SortByExpiryCommand = new DelegateCommand(a =>
            {
                ExpireSort = TriBool.True;
                ChangeSortingMode(LinkSortModes.Expiry, TriBool.True);
            });
            SortByOpenedCommand = new DelegateCommand(a =>
            {
                OpenedSort = TriBool.True;
                ChangeSortingMode(LinkSortModes.Opened, TriBool.True);
            });

            Links.CollectionChanged += Links_CollectionChanged;
        }


        /// <summary>
        /// Re-evaluates filter and order without rebuilding the view. It needs FilteredLinks to
        /// have been read at least once, because _filteredLinks is only set by that getter.
        /// </summary>
        internal void ReSort()
        {
            _filteredLinks.Refresh();
        }

        ICollectionView _filteredLinks;

        /// <summary>
        /// Recomputes the counts and the header when links are added or removed. The view tracks
        /// collection changes itself, so FilteredLinks is not raised here.
        /// </summary>
        private void Links_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            NotifyPropertyChanged(() => LinksCountBiggerThanSearchThreshold);
            NotifyPropertyChanged(nameof(LinkCountHeader));
            NotifyPropertyChanged(nameof(ActiveLinksGui));
            NotifyPropertyChanged(nameof(ExpiredLinksGui));
        }

        GlobalSelectedSkeleton _globalAdditionalContent;
        ObservableCollectionFast<ILinkViewModel> _selectedItems;
        private bool isExpiredVisible;
        MainWindowViewModel mainWindowVm;
        string myEmail;
        bool _notOnlyMyLinks;
        /// <summary>
        /// Defaults to true, so link creation is allowed until something sets it otherwise.
        /// </summary>
        bool canCreateLiveLinks = true;
        bool liveLinkCreationIsForbiddenByPolicy;
        bool isMultiSelectionActive;
        bool onlyActiveSelected;
        bool onlyExpiredSelected;
        bool isNetworkLost;
        private ILinkViewModel _scrollToItem;
        bool isActive;

        ICommand newLinkCommand;
        ICommand revokeSharedFile;
        ICommand dropFile;
        ICommand forceRefreshCommand;
        bool removingAll;
        ICommand removeAllSelectedCommand;
        ICommand removeAllExpiredCommand;
        ICommand removeAllSelectedExpiredCommand;
        ICommand sortByFileCommand;
        ICommand sortByCreatedCommand;
        ICommand sortByExpiryCommand;
        ICommand sortByOpenedCommand;
        private bool _isCloudBrowserVisible;
        TresorsPage2ViewModel _cloudBrowserViewModel;

        /// <summary>
        /// Opens a cached link's location in the embedded cloud browser: a directory link opens the
        /// directory itself, and a file link opens its parent path. After the directory loads, the
        /// browser updates its selection and finishes navigation, and for files its first item is
        /// then selected. Ids that are not in the link cache are ignored.
        /// </summary>
        public async Task OpenLinkInHiddenTresorAsync(Id id)
        {
            if (!_coreService.Cache.LiveLinks.TryGetValue(id, out var cachedLink))
                return;
            IsCloudBrowserVisible = true;
            var relPath = cachedLink.Proto.IsDirectory ? cachedLink.Proto.RelPath : cachedLink.Proto.RelPath.GetParentRelPathOrEmpty();
            await CloudBrowserViewModel.OpenDirectoryAsync(cachedLink.TresorId, relPath);
            CloudBrowserViewModel.UpdateSelection();
            CloudBrowserViewModel.NavigationCompleted();
            if (!cachedLink.Proto.IsDirectory)
                CloudBrowserViewModel.SelectFirstItem();
        }

        /// <summary>
        /// Disposes the browser this view model created and detaches the selection handler wired in
        /// the constructor.
        /// </summary>
        public void Dispose()
        {
            CloudBrowserViewModel?.Dispose();
            SelectedItems.CollectionChanged -= OnSelectedItemsChanged;
        }
    }
}
