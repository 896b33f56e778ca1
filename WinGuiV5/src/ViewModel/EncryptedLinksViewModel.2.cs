/*
 * Backs a WPF list of links with a grouped, sorted and filtered collection view over the Links
 * collection. It also offers counts, search state, loading flags and command slots for the view to
 * bind to. The FilteredLinks getter rebuilds grouping, sort keys and the filter on the default
 * view of Links each time it is read. The sort keys come from five TriBool sort properties, of
 * which updateSortDescriptions honours only the first that is not Undefined. Setters that change
 * what is shown or how it is ordered pass FilteredLinks and the dependent count and search names
 * to NotifyPropertyChanged. The sort commands built in Initialize set one sort property and call
 * ChangeSortingMode, which clears the other four and re-sorts at once.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
#pragma warning disable 67

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Both constructors end by calling Initialize, so every instance starts with an empty Links
    /// collection, both load flags false and a newest-first creation-date sort.
    /// </summary>
    public class EncryptedLinksViewModel : ViewModelBase
    {
        
        #region Views
        /// <summary>
        /// Reading this property has side effects: it resets grouping, rebuilds sort keys (which
        /// refreshes the view) and reassigns the filter. IsNoResultsForSearch reads it too, so that
        /// getter also rebuilds the view.
        /// </summary>
        public ICollectionView FilteredLinks
        {
            get
            {
                // WPF keeps one default view per collection instance, so the grouping, sorting and
                // filter set here stay with this Links collection until Links is replaced by
                // another instance.
                var filteredLinks = CollectionViewSource.GetDefaultView(Links);

                // Clearing first keeps repeated reads from stacking duplicate group descriptions
                // on the shared view.
                filteredLinks.GroupDescriptions?.Clear();

                // Items are grouped by their GroupType value, with the header text produced by
                // LocalizedEnumConverter.
                filteredLinks.GroupDescriptions?.Add(new PropertyGroupDescription("GroupType", new Converters.LocalizedEnumConverter()));

                updateSortDescriptions();

                // FilterOnConditions decides per item whether it is shown, using the current
                // MyEmail, NotOnlyMyLinks and LinkNameFilter values.
                filteredLinks.Filter = FilterOnConditions;
                return filteredLinks;
            }
        }

        /// <summary>
        /// Rebuilds the sort keys on the default view of Links from the five TriBool sort
        /// properties, then refreshes it. It is called from the FilteredLinks getter and directly
        /// from ChangeSortingMode.
        /// </summary>
        private void updateSortDescriptions() {
            var filteredLinks = CollectionViewSource.GetDefaultView(Links);

            filteredLinks.SortDescriptions?.Clear();
            // GroupType is always the primary key, so the chosen column only orders items within
            // each group.
            filteredLinks.SortDescriptions?.Add(new SortDescription("GroupType", ListSortDirection.Ascending));

            // Only the first non-Undefined property in the order Filename, Created, Expire,
            // CreatedBy, Opened is applied. In each branch False means descending and True means
            // ascending. With the Initialize defaults (CreatedSort False, the rest Undefined), the
            // keys become GroupType ascending, CreationDate descending, FileName ascending.
            if(FilenameSort != Converters.TriBool.Undefined) {
                filteredLinks.SortDescriptions?.Add(new SortDescription("FileName", (FilenameSort == Converters.TriBool.False) ? ListSortDirection.Descending : ListSortDirection.Ascending));
                // Items with the same file name fall back to newest creation date first.
                filteredLinks.SortDescriptions?.Add(new SortDescription("CreationDate", ListSortDirection.Descending));
            } else if(CreatedSort != Converters.TriBool.Undefined) {
                filteredLinks.SortDescriptions?.Add(new SortDescription("CreationDate", (CreatedSort == Converters.TriBool.False) ? ListSortDirection.Descending : ListSortDirection.Ascending));
                // Items with the same creation date fall back to file name A to Z.
                filteredLinks.SortDescriptions?.Add(new SortDescription("FileName", ListSortDirection.Ascending));
            } else if(ExpireSort != Converters.TriBool.Undefined) {
                filteredLinks.SortDescriptions?.Add(new SortDescription("ExpirationDate", (ExpireSort == Converters.TriBool.False) ? ListSortDirection.Descending : ListSortDirection.Ascending));
                filteredLinks.SortDescriptions?.Add(new SortDescription("CreationDate", ListSortDirection.Descending));
            } else if(CreatedBySort != Converters.TriBool.Undefined) {
                filteredLinks.SortDescriptions?.Add(new SortDescription("CreatorName", (CreatedBySort == Converters.TriBool.False) ? ListSortDirection.Descending : ListSortDirection.Ascending));
                filteredLinks.SortDescriptions?.Add(new SortDescription("CreationDate", ListSortDirection.Descending));
            } else if(OpenedSort != Converters.TriBool.Undefined) {
                filteredLinks.SortDescriptions?.Add(new SortDescription("OpenCount", (OpenedSort == Converters.TriBool.False) ? ListSortDirection.Descending : ListSortDirection.Ascending));
                filteredLinks.SortDescriptions?.Add(new SortDescription("CreationDate", ListSortDirection.Descending));
            }

            // Refresh re-applies the new sort keys and the filter to the view straight away.
            filteredLinks.Refresh();
        }

        private ObservableCollection<ILinkViewModel> _links;

        /// <summary>
        /// Replacing the collection changes the default view returned by GetDefaultView. The setter
        /// therefore also notifies the counts, FilteredLinks, the search state and the header that
        /// derive from it.
        /// </summary>
        public ObservableCollection<ILinkViewModel> Links
        {
            get
            {
                return _links;
            }
            set
            {
                // The static Equals here compares collection references, so assigning the same
                // instance again raises nothing.
                if (Equals(this._links, value))
                {
                    return;
                }
                this._links = value;
                this.NotifyPropertyChanged("ActiveLinks_GUI");
                this.NotifyPropertyChanged("ExpiredLinks_GUI");
                this.NotifyPropertyChanged("FilteredLinks");
                this.NotifyPropertyChanged("IsNoResultsForSearch");
                this.NotifyPropertyChanged("LinkCountHeader");
                this.NotifyPropertyChanged("Links");
            }
        }

        public String ActiveLinks_GUI
        {
            get
            {
                // Counts over the whole Links collection, not the filtered view. Only
                // LinkViewModel items that are not expired are counted, and items of other
                // ILinkViewModel types are ignored. The number is placed into the localized
                // resource pattern by SmartFormat.
                return SmartFormat.Smart.Format(Properties.Resources.ELC_Selected_GlobalLinkCount, Links?.Count(x => x is LinkViewModel && !((x as LinkViewModel).IsExpired)));
            }
        }

        public String ExpiredLinks_GUI
        {
            get
            {
                // Same counting as ActiveLinks_GUI but for expired LinkViewModel items. For
                // example, 5 links of which 2 are expired give 3 here in the active count and 2 in
                // this one.
                return SmartFormat.Smart.Format(Properties.Resources.ELC_Selected_GlobalExpiredLinkCount, Links?.Count(x => x is LinkViewModel && ((x as LinkViewModel).IsExpired)));
            }
        }

        public bool IsExpiredVisible { 
            get
            {
                return _isExpiredVisible;
            }
            set
            {
                if (this._isExpiredVisible == value)
                {
                    return;
                }
                this._isExpiredVisible = value;
                this.NotifyPropertyChanged("IsExpiredVisible");
            } 
        }

        private string _myEmail;
        /// <summary>
        /// When NotOnlyMyLinks is false, this address decides which links pass the filter, so a
        /// change notifies the view and the counts.
        /// </summary>
        public string MyEmail
        {
            get { return _myEmail; }
            set
            {
                if (string.Equals(_myEmail, value))
                {
                    return;
                }
                _myEmail = value;
                this.NotifyPropertyChanged("FilteredLinks");
                this.NotifyPropertyChanged("IsNoResultsForSearch");
                this.NotifyPropertyChanged("ActiveLinks_GUI");
                this.NotifyPropertyChanged("ExpiredLinks_GUI");
                this.NotifyPropertyChanged("MyEmail");
            }
        }

        /// <summary>
        /// Starts as an empty string, so no name search is active and IsNoResultsForSearch starts
        /// false.
        /// </summary>
        private string _linkNameFilter = "";
        public string LinkNameFilter
        {
            get { return _linkNameFilter; }
            set
            {
                if (string.Equals(_linkNameFilter, value))
                {
                    return;
                }
                _linkNameFilter = value;

                // RemoveAllTexting depends on whether this filter is empty, so it is notified
                // first along with the view and counts.
                this.NotifyPropertyChanged("RemoveAllTexting");
                this.NotifyPropertyChanged("FilteredLinks");
                this.NotifyPropertyChanged("IsNoResultsForSearch");
                this.NotifyPropertyChanged("ActiveLinks_GUI");
                this.NotifyPropertyChanged("ExpiredLinks_GUI");
                this.NotifyPropertyChanged("LinkNameFilter");
            }
        }

        public bool IsNoResultsForSearch
        {
            get
            {
                // True only while a name search is typed and nothing passes the filter. An empty
                // view with no search text gives false.
                return (!String.IsNullOrEmpty(LinkNameFilter)) && FilteredLinks.IsEmpty;
            }
        }

        public String RemoveAllTexting
        {
            get
            {
                // With a search active the label switches to the text for removing only the
                // visible expired links.
                if (string.IsNullOrEmpty(LinkNameFilter))
                {
                    return WinGuiV5.Properties.Resources.Links_RemoveAllExpired;
                }
                else
                {
                    return WinGuiV5.Properties.Resources.Links_RemoveAllExpired_Visible;
                }
            }
        }

        private bool _notOnlyMyLinks;
        /// <summary>
        /// False limits the view to links whose creator email matches MyEmail, and true shows links
        /// from every creator.
        /// </summary>
        public bool NotOnlyMyLinks
        {
            get { return _notOnlyMyLinks; }
            set
            {
                if (_notOnlyMyLinks == value)
                {
                    return;
                }
                _notOnlyMyLinks = value;
                this.NotifyPropertyChanged("FilteredLinks");
                this.NotifyPropertyChanged("IsNoResultsForSearch");
                this.NotifyPropertyChanged("ActiveLinks_GUI");
                this.NotifyPropertyChanged("ExpiredLinks_GUI");
                this.NotifyPropertyChanged("NotOnlyMyLinks");
            }
        }

        /// <summary>
        /// Starts true, so live-link creation is allowed until outside code turns it off.
        /// </summary>
        private bool _canCreateLiveLinks = true;
        public bool CanCreateLiveLinks
        {
            get { return _canCreateLiveLinks; }
            set
            {
                if (_canCreateLiveLinks == value)
                {
                    return;
                }
                _canCreateLiveLinks = value;
                this.NotifyPropertyChanged("CanCreateLiveLinks");
            }
        }

        /// <summary>
        /// Filter callback for the collection view: returns true to show an item. The creator check
        /// runs first, then the name search.
        /// </summary>
        internal bool FilterOnConditions(object linkObj)
        {
            
            LinkViewModel link = linkObj as LinkViewModel;
            if (!NotOnlyMyLinks)
            {
                // A plain string comparison: case and exact spelling must match. An item that is
                // not a LinkViewModel gives null here, so it passes only when MyEmail is also
                // null.
                if (link?.CreatorEmail != MyEmail)
                {
                    return false;
                }
            }
            // With no search text, every item that passed the creator check is shown.
            if (string.IsNullOrEmpty(LinkNameFilter))
            {
                return true;
            }
            if (linkObj is LinkViewModel)
            {
                // Case-insensitive substring match using invariant lower-casing. For example, the
                // filter "Rep" becomes "rep" and matches the file name "Q1 Report.pdf", which
                // becomes "q1 report.pdf".
                return (linkObj as LinkViewModel).FileName.ToLower(System.Globalization.CultureInfo.InvariantCulture).Contains(LinkNameFilter.ToLower(System.Globalization.CultureInfo.InvariantCulture));
            }
            // When a search is active, items that are not LinkViewModel are always hidden.
            return false;
        }

        public String LinkCountHeader
        {
            get
            {
                // Counts all items in Links, ignoring the filter. For example, 3 links give "(3)".
                return "(" + Links.Count + ")";
            }
        }
        #endregion Views

        public bool IsFileListLoadFailed
        {
            get
            {
                return _isFileListLoadFailed;
            }
            set
            {
                if (_isFileListLoadFailed == value)
                {
                    return;
                }
                _isFileListLoadFailed = value;
                // IsFileListLoaded is derived from this flag, so it is notified as well.
                this.NotifyPropertyChanged("IsFileListLoaded");
                this.NotifyPropertyChanged("IsFileListLoadFailed");
                
            }
        }

        public bool IsFileListLoading
        {
            get
            {
                return _isFileListLoading;
            }
            set
            {
                if (_isFileListLoading == value)
                {
                    return;
                }
                _isFileListLoading = value;
                // Same reason as above: IsFileListLoaded also depends on the loading flag.
                this.NotifyPropertyChanged("IsFileListLoaded");
                this.NotifyPropertyChanged("IsFileListLoading");
            }
        }

        public bool RemovingAll
        {
            get
            {
                return _removingAll;
            }
            set
            {
                if (_removingAll == value)
                {
                    return;
                }
                _removingAll = value;
                this.NotifyPropertyChanged("RemovingAll");
            }
        }

        public bool IsFileListLoaded
        {
            get
            {
                // True only when the list is neither loading nor failed. For example, loading true
                // and failed false give false.
                return (!IsFileListLoadFailed) && (!IsFileListLoading);
            }
        }

        /// <summary>
        /// The command properties from here on are slots filled by outside code. Each setter
        /// ignores the same instance and announces the change. Of these slots, only the four sort
        /// commands are assigned in this class, in Initialize.
        /// </summary>
        public ICommand NewLinkCommand
        {
            get
            {
                return _newLinkCommand;
            }
            set
            {
                if (Equals(this._newLinkCommand, value))
                {
                    return;
                }
                this._newLinkCommand = value;
                this.NotifyPropertyChanged("NewLinkCommand");
            }
        }

        public ICommand GetFullShareUrl
        {
            get
            {
                return _getFullShareUrl;
            }
            set
            {
                if (Equals(this._getFullShareUrl, value))
                {
                    return;
                }
                this._getFullShareUrl = value;
                this.NotifyPropertyChanged("GetFullShareUrl");
            }
        }

        public ICommand EmailLinkCommand
        {
            get
            {
                return _emailLinkCommand;
            }
            set
            {
                if (Equals(this._emailLinkCommand, value))
                {
                    return;
                }
                this._emailLinkCommand = value;
                this.NotifyPropertyChanged("EmailLinkCommand");
            }
        }

        public ICommand RevokeSharedFile
        {
            get
            {
                return _revokeSharedFile;
            }
            set
            {
                if (Equals(this._revokeSharedFile, value))
                {
                    return;
                }
                this._revokeSharedFile = value;
                this.NotifyPropertyChanged("RevokeSharedFile");
            }
        }

        public ICommand DropFile
        {
            get
            {
                return _dropFile;
            }
            set
            {
                if (Equals(this._dropFile, value))
                {
                    return;
                }
                this._dropFile = value;
                this.NotifyPropertyChanged("DropFile");
            }
        }

        public ICommand EditLinkCommand
        {
            get
            {
                return _editLinkCommand;
            }
            set
            {
                if (Equals(this._editLinkCommand, value))
                {
                    return;
                }
                this._editLinkCommand = value;
                this.NotifyPropertyChanged("EditLinkCommand");
            }
        }

        public ICommand ReactivateShareCommand
        {
            get
            {
                return _reactivateShareCommand;
            }
            set
            {
                if (Equals(this._reactivateShareCommand, value))
                {
                    return;
                }
                this._reactivateShareCommand = value;
                this.NotifyPropertyChanged("ReactivateShareCommand");
            }
        }

        public ICommand ForceRefreshCommand
        {
            get
            {
                return _forceRefreshCommand;
            }
            set
            {
                if (Equals(this._forceRefreshCommand, value))
                {
                    return;
                }
                this._forceRefreshCommand = value;
                this.NotifyPropertyChanged("ForceRefreshCommand");
            }
        }

        public ICommand RevokeInvitationLinkCommand
        {
            get
            {
                return _revokeInvitationLinkCommand;
            }
            set
            {
                if (Equals(this._revokeInvitationLinkCommand, value))
                {
                    return;
                }
                this._revokeInvitationLinkCommand = value;
                this.NotifyPropertyChanged("RevokeInvitationLinkCommand");
            }
        }

        public ICommand EditInvitationLinkCommand
        {
            get
            {
                return _editInvitationLinkCommand;
            }
            set
            {
                if (Equals(this._editInvitationLinkCommand, value))
                {
                    return;
                }
                this._editInvitationLinkCommand = value;
                this.NotifyPropertyChanged("EditInvitationLinkCommand");
            }
        }

        public ICommand RemoveAllCommand
        {
            get
            {
                return _removeAllCommand;
            }
            set
            {
                if (Equals(this._removeAllCommand, value))
                {
                    return;
                }
                this._removeAllCommand = value;
                this.NotifyPropertyChanged("RemoveAllCommand");
            }
        }

        public ICommand RemoveAllExpiredCommand
        {
            get
            {
                return _removeAllExpiredCommand;
            }
            set
            {
                if (Equals(this._removeAllExpiredCommand, value))
                {
                    return;
                }
                this._removeAllExpiredCommand = value;
                this.NotifyPropertyChanged("RemoveAllExpiredCommand");
            }
        }

        public ICommand OpenLocationCommand
        {
            get
            {
                return _openLocationCommand;
            }
            set
            {
                if (Equals(this._openLocationCommand, value))
                {
                    return;
                }
                this._openLocationCommand = value;
                this.NotifyPropertyChanged("OpenLocationCommand");
            }
        }

        public ICommand AccessLogsCommand
        {
            get
            {
                return _accessLogsCommand;
            }
            set
            {
                if (Equals(this._accessLogsCommand, value))
                {
                    return;
                }
                this._accessLogsCommand = value;
                this.NotifyPropertyChanged("AccessLogsCommand");
            }
        }

        /// <summary>
        /// Initial value of LinkActionSource; it is replaced only through the setter.
        /// </summary>
        private String _linkActionSource = "details_button";

        public String LinkActionSource
        {
            get
            {
                return _linkActionSource;
            }
            set
            {
                if (string.Equals(_linkActionSource, value))
                {
                    return;
                }
                _linkActionSource = value;
                this.NotifyPropertyChanged("LinkActionSource");
            }
        }

        /// <summary>
        /// Assigned in Initialize to a command that sorts by file name ascending.
        /// </summary>
        public ICommand SortByFileCommand
        {
            get
            {
                return _sortbyFilename;
            }
            set
            {
                if (Equals(this._sortbyFilename, value))
                {
                    return;
                }
                this._sortbyFilename = value;
                this.NotifyPropertyChanged("SortByFileCommand");
            }
        }

        public ICommand SortByCreatedCommand
        {
            get
            {
                return _sortByCreated;
            }
            set
            {
                if (Equals(this._sortByCreated, value))
                {
                    return;
                }
                this._sortByCreated = value;
                this.NotifyPropertyChanged("SortByCreatedCommand");
            }
        }

        public ICommand SortByExpiryCommand
        {
            get
            {
                return _sortByExpiry;
            }
            set
            {
                if (Equals(this._sortByExpiry, value))
                {
                    return;
                }
                this._sortByExpiry = value;
                this.NotifyPropertyChanged("SortByExpiryCommand");
            }
        }

        public ICommand SortByOpenedCommand
        {
            get
            {
                return _sortByOpened;
            }
            set
            {
                if (Equals(this._sortByOpened, value))
                {
                    return;
                }
                this._sortByOpened = value;
                this.NotifyPropertyChanged("SortByOpenedCommand");
            }
        }
        
        /// <summary>
        /// Holds the selected item as set by the bound view or by other code. Nothing in this class
        /// reads it.
        /// </summary>
        public ILinkViewModel SelectedLink
        {
            get
            {
                return _selectedLink;
            }
            set
            {
                if (Equals(this._selectedLink, value))
                {
                    return;
                }
                this._selectedLink = value;
                this.NotifyPropertyChanged("SelectedLink");
            }
        }

        public int SelectedIndex
        {
            get
            {
                return _selectedIndex;
            }
            set
            {
                if (_selectedIndex == value)
                {
                    return;
                }
                _selectedIndex = value;
                this.NotifyPropertyChanged("SelectedIndex");
            }
        }
        
        /// <summary>
        /// Sort properties do not call updateSortDescriptions themselves. Notifying FilteredLinks
        /// makes bound views read that getter again, and the getter rebuilds the sort keys.
        /// </summary>
        public Converters.TriBool FilenameSort
        {
            get
            {
                return filenameSort;
            }
            set
            {
                if (this.filenameSort == value)
                {
                    return;
                }
                this.filenameSort = value;
                NotifyPropertyChanged("FilteredLinks");
                NotifyPropertyChanged("IsNoResultsForSearch");
                NotifyPropertyChanged("ActiveLinks_GUI");
                NotifyPropertyChanged("ExpiredLinks_GUI");
                NotifyPropertyChanged("FilenameSort");
            }
        }

        public Converters.TriBool CreatedSort
        {
            get
            {
                return createdSort;
            }
            set
            {
                if (this.createdSort == value)
                {
                    return;
                }
                this.createdSort = value;
                NotifyPropertyChanged("FilteredLinks");
                NotifyPropertyChanged("IsNoResultsForSearch");
                NotifyPropertyChanged("ActiveLinks_GUI");
                NotifyPropertyChanged("ExpiredLinks_GUI");
                NotifyPropertyChanged("CreatedSort");
            }
        }

        public Converters.TriBool ExpireSort
        {
            get
            {
                return expireSort;
            }
            set
            {
                if (this.expireSort == value)
                {
                    return;
                }
                this.expireSort = value;
                NotifyPropertyChanged("FilteredLinks");
                NotifyPropertyChanged("IsNoResultsForSearch");
                NotifyPropertyChanged("ActiveLinks_GUI");
                NotifyPropertyChanged("ExpiredLinks_GUI");
                NotifyPropertyChanged("ExpireSort");
            }
        }

        /// <summary>
        /// Backed by the field createdBy. This is the only sort property without a sort command in
        /// Initialize.
        /// </summary>
        public Converters.TriBool CreatedBySort
        {
            get
            {
                return createdBy;
            }
            set
            {
                if (this.createdBy == value)
                {
                    return;
                }
                this.createdBy = value;
                NotifyPropertyChanged("FilteredLinks");
                NotifyPropertyChanged("IsNoResultsForSearch");
                NotifyPropertyChanged("ActiveLinks_GUI");
                NotifyPropertyChanged("ExpiredLinks_GUI");
                NotifyPropertyChanged("CreatedBySort");
            }
        }

        public Converters.TriBool OpenedSort
        {
            get
            {
                return openedSort;
            }
            set
            {
                if (this.openedSort == value)
                {
                    return;
                }
                this.openedSort = value;
                NotifyPropertyChanged("FilteredLinks");
                NotifyPropertyChanged("IsNoResultsForSearch");
                NotifyPropertyChanged("ActiveLinks_GUI");
                NotifyPropertyChanged("ExpiredLinks_GUI");
                NotifyPropertyChanged("OpenedSort");
            }
        }

        #region priv_vars
        private bool _isExpiredVisible;
        #endregion

        #region private
        private bool _isFileListLoadFailed;
        private bool _isFileListLoading;
        private bool _removingAll;

        private ICommand _newLinkCommand;
        private ICommand _getFullShareUrl;
        private ICommand _emailLinkCommand;
        private ICommand _revokeSharedFile;
        private ICommand _dropFile;
        private ICommand _editLinkCommand;
        private ICommand _reactivateShareCommand;
        private ICommand _forceRefreshCommand;
        private ICommand _revokeInvitationLinkCommand;
        private ICommand _editInvitationLinkCommand;
        private ICommand _removeAllCommand;
        private ICommand _removeAllExpiredCommand;
        private ICommand _openLocationCommand;
        private ICommand _accessLogsCommand;

        private ICommand _sortbyFilename;
        private ICommand _sortByCreated;
        private ICommand _sortByExpiry;
        private ICommand _sortByOpened;

        private ILinkViewModel _selectedLink;
        private int _selectedIndex;

        private Converters.TriBool filenameSort;
        private Converters.TriBool createdSort;
        private Converters.TriBool expireSort;
        private Converters.TriBool createdBy;
        private Converters.TriBool openedSort;
        private bool resortForeverDisabled;
        #endregion
        
        /// <summary>
        /// Shows only the current user's links, because NotOnlyMyLinks is set to false before Links
        /// is set.
        /// </summary>
        public EncryptedLinksViewModel()
        {
            this.NotOnlyMyLinks = false;
            // Initialize assigns another new empty collection, so the instance left in Links after
            // construction is the one created there.
            Links = new ObservableCollection<ILinkViewModel>();
            IsFileListLoadFailed = false;
            IsFileListLoading = false;
            IsExpiredVisible = true;
            RemovingAll = false;
            Initialize();
        }

        /// <summary>
        /// Same setup as the parameterless constructor. Passing true makes the filter show links
        /// from every creator.
        /// </summary>
        public EncryptedLinksViewModel(bool notonlyLinksFilter)
        {
            this.NotOnlyMyLinks = notonlyLinksFilter;
            Links = new ObservableCollection<ILinkViewModel>();
            IsFileListLoadFailed = false;
            IsFileListLoading = false;
            IsExpiredVisible = true;
            RemovingAll = false;
            Initialize();
        }
        /// <summary>
        /// Makes the given sort mode the only active one by setting the other four sort properties
        /// to Undefined, then rebuilds the sort keys. The caller sets the chosen property before
        /// calling.
        /// </summary>
        internal void ChangeSortingMode(LinkSortModes sortModes, Converters.TriBool newValue)
        {
            // An Undefined request changes nothing and does not re-sort.
            if(newValue == Converters.TriBool.Undefined) {
                return;
            }

            // Clearing the others matters because updateSortDescriptions takes the first
            // non-Undefined property in a fixed order. For example, after Initialize CreatedSort
            // is False. If SortByExpiryCommand set ExpireSort without clearing it, creation date
            // would still win. With the clearing, the keys become GroupType, ExpirationDate
            // ascending, CreationDate descending.
            switch (sortModes)
            {
                case LinkSortModes.Name:
                    CreatedSort = Converters.TriBool.Undefined;
                    ExpireSort = Converters.TriBool.Undefined;
                    CreatedBySort = Converters.TriBool.Undefined;
                    OpenedSort = Converters.TriBool.Undefined;
                    break;
                case LinkSortModes.Creation:
                    FilenameSort = Converters.TriBool.Undefined;
                    ExpireSort = Converters.TriBool.Undefined;
                    CreatedBySort = Converters.TriBool.Undefined;
                    OpenedSort = Converters.TriBool.Undefined;
                    break;
                case LinkSortModes.Expiry:
                    FilenameSort = Converters.TriBool.Undefined;
                    CreatedSort = Converters.TriBool.Undefined;
                    CreatedBySort = Converters.TriBool.Undefined;
                    OpenedSort = Converters.TriBool.Undefined;
                    break;
                case LinkSortModes.Creator:
                    FilenameSort = Converters.TriBool.Undefined;
                    CreatedSort = Converters.TriBool.Undefined;
                    ExpireSort = Converters.TriBool.Undefined;
                    OpenedSort = Converters.TriBool.Undefined;
                    break;
                case LinkSortModes.Opened:
                    FilenameSort = Converters.TriBool.Undefined;
                    CreatedSort = Converters.TriBool.Undefined;
                    ExpireSort = Converters.TriBool.Undefined;
                    CreatedBySort = Converters.TriBool.Undefined;
                    break;
                default:
                    // An unknown mode returns before re-sorting, so the view keeps its current
                    // sort keys.
                    return;
            }
            // Applies the new keys at once instead of waiting for FilteredLinks to be read again.
            updateSortDescriptions();
        }

        /// <summary>
        /// Resets the list and loading flags, sets the default sort and builds the four sort
        /// commands. Each constructor calls it after setting NotOnlyMyLinks.
        /// </summary>
        internal void Initialize()
        {
            
            Links = new ObservableCollection<ILinkViewModel>();
            IsFileListLoadFailed = false;
            IsFileListLoading = false;
            CreatedBySort = Converters.TriBool.Undefined;
            FilenameSort = Converters.TriBool.Undefined;
            // False means descending, so the default order is newest creation date first within
            // each group.
            CreatedSort = Converters.TriBool.False;
            ExpireSort = Converters.TriBool.Undefined;
            OpenedSort = Converters.TriBool.Undefined;
            // Each sort command always asks for ascending order. Setting the chosen property first
            // and then calling ChangeSortingMode leaves it as the only non-Undefined sort
            // property.
            SortByFileCommand = new Model.DelegateCommand(arg =>
            {
                FilenameSort = Converters.TriBool.True;
                ChangeSortingMode(LinkSortModes.Name, Converters.TriBool.True);
            });
            
            SortByCreatedCommand = new Model.DelegateCommand(arg =>
            {
                CreatedSort = Converters.TriBool.True;
                ChangeSortingMode(LinkSortModes.Creation, Converters.TriBool.True);
            });
            SortByExpiryCommand = new Model.DelegateCommand(arg =>
            {
                ExpireSort = Converters.TriBool.True;
                ChangeSortingMode(LinkSortModes.Expiry, Converters.TriBool.True);
            });
            SortByOpenedCommand = new Model.DelegateCommand(arg =>
            {
                OpenedSort = Converters.TriBool.True;
                ChangeSortingMode(LinkSortModes.Opened, Converters.TriBool.True);
            });
        }

        internal void ReSort()
        {
            if (resortForeverDisabled)
            {
                return;
            }
        }
    }

}
