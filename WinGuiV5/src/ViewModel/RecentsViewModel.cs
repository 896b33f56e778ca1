/*
 * Backs a recent-activity list. It turns ActivityGroup messages for a tresor into
 * RecentItemViewModel or RecentGroupViewModel entries and keeps them in RecentItems. It exposes a
 * grouped, sorted view of those entries plus the status flags and summary texts bound to it.
 * AddOneRecent and AddRecentGroup go through ConvertRecent, which leaves the converted activity's
 * date in the shared time field; the caller then turns that date into a TimeFrame, so conversion
 * must always come before GetTimeFrame(this.time). The list is capped by dropping 25 of the oldest
 * shown entries once it passes 200, and each setter re-announces the derived names that depend on
 * it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Data;
using System.Windows.Input;
using GalaSoft.MvvmLight.Ioc;
using SmartFormat;
using SmartFormat.Utilities;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model.Commands;
using WinGuiV5;
using WinGuiV5.Converters;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Every setter in this class returns early when the new value equals the stored one, so
    /// assigning the same value again raises no notification.
    /// </summary>
    public class RecentsViewModel : ViewModelBase
    {

        #region Property


        #region Recent related

        /// <summary>
        /// Raw, unfiltered entry list: the counts and IsNoResults read it directly, while the UI
        /// reads it through GuiRecentItems.
        /// </summary>
        private ObservableCollection<RecentItemViewModel> recentItems;
        public ObservableCollection<RecentItemViewModel> RecentItems
        {
            get
            {
                return recentItems;
            }
            set
            {
                // Replacing the whole collection changes every derived count, text and
                // empty/loading flag, so all of them are announced here. Adding or removing items
                // in the existing collection raises none of these; the add and delete methods
                // below re-announce only the two IsLoadedAndNoResults flags.
                if (Equals(RecentItems, value))
                    return;
                recentItems = value;
                base.NotifyPropertyChanged("GuiRecentItems");
                base.NotifyPropertyChanged("IsFilterEmpty");
                base.NotifyPropertyChanged("IsNoResults");
                base.NotifyPropertyChanged("IsLoadedAndNoResults");
                base.NotifyPropertyChanged("IsLoadedAndNoResultsWithFilter");
                base.NotifyPropertyChanged("IsLoadedAndNoResultsWithoutFilter");
                base.NotifyPropertyChanged("IsTruelyLoadingGui");
                base.NotifyPropertyChanged("OperationsCount");
                base.NotifyPropertyChanged("OperationsGui");
                base.NotifyPropertyChanged("FilesAddedCount");
                base.NotifyPropertyChanged("FilesAddedGui");
                base.NotifyPropertyChanged("FilesEditedCount");
                base.NotifyPropertyChanged("FilesEditedGui");
                base.NotifyPropertyChanged("FilesRemovedCount");
                base.NotifyPropertyChanged("FilesRemovedGui");
                base.NotifyPropertyChanged("FilesRenamedCount");
                base.NotifyPropertyChanged("FilesRenamedGui");
                base.NotifyPropertyChanged("FilesMovedCount");
                base.NotifyPropertyChanged("FilesMovedGui");
                base.NotifyPropertyChanged("FilesCopiedCount");
                base.NotifyPropertyChanged("FilesCopiedGui");



                base.NotifyPropertyChanged("RecentItems");
            }
        }

        #endregion

        #region Rare Filter

        private ObservableCollection<SelectableTresorViewModel> tresorList;
        public ObservableCollection<SelectableTresorViewModel> TresorList
        {
            get { return tresorList; }
            set
            {
                if (Equals(tresorList, value))
                    return;
                tresorList = value;
                base.NotifyPropertyChanged("TresorList");
            }
        }

        #endregion

        /// <summary>
        /// Fetched once in the constructor from IMainService and never reassigned afterwards.
        /// </summary>
        public MainWindowViewModel MainWindowVm
        {
            get;
        }

        public ICollectionView GuiRecentItems
        {
            get
            {
                // The default view of a collection is shared by every binding to RecentItems, so
                // grouping and sorting set here affect all of them. If the default view is not a
                // CollectionView, null is returned and nothing is configured.
                CollectionView collectionView = CollectionViewSource.GetDefaultView(RecentItems) as CollectionView;
                
                if (collectionView != null)
                {
                    // Descriptions are cleared before being re-added, so repeated reads
                    // (IsFilterEmpty reads this property too) never stack duplicates. Each read
                    // still resets the view to grouping by TimeFrameValue, shown through
                    // LocalizedEnumConverter, with the newest Timestamp first.
                    collectionView.GroupDescriptions.Clear();
                    collectionView.GroupDescriptions.Add(new PropertyGroupDescription("TimeFrameValue", new LocalizedEnumConverter()));
                }
                
                if (collectionView != null)
                {
                    collectionView.SortDescriptions.Clear();
                    collectionView?.SortDescriptions.Add(new SortDescription("Timestamp", ListSortDirection.Descending));
                }
                return collectionView;
            }
        }

        /// <summary>
        /// Re-runs the view's filter, sort and grouping, then makes bindings re-read
        /// GuiRecentItems, which re-applies its descriptions.
        /// </summary>
        public void RefreshView()
        {
            // While a single item's context menu is open, nothing is refreshed or announced. This
            // method keeps no pending flag, so it is the next call after the menu closes that
            // brings the view up to date.
            if (IsContextMenuForOneRecentOpen)
                return;
            if ((CollectionView)CollectionViewSource.GetDefaultView(RecentItems) is CollectionView ncv)
                ncv?.Refresh();

            NotifyPropertyChanged("GuiRecentItems");
        }

        /// <summary>
        /// This class only reads the flag, in RefreshView.
        /// </summary>
        private bool isContextMenuForOneRecentOpen;
        public bool IsContextMenuForOneRecentOpen
        {
            get { return isContextMenuForOneRecentOpen; }
            set
            {
                if (isContextMenuForOneRecentOpen == value)
                    return;
                isContextMenuForOneRecentOpen = value;
                base.NotifyPropertyChanged("IsContextMenuForOneRecentOpen");
            }
        }

        private RecentItemViewModel selectedRecentItem;
        public RecentItemViewModel SelectedRecentItem
        {
            get
            {
                return selectedRecentItem;
            }
            set
            {
                if (Equals(selectedRecentItem, value))
                    return;
                selectedRecentItem = value;
                base.NotifyPropertyChanged("SelectedRecentItem");
            }
        }

        /// <summary>
        /// The action commands below are plain bindable slots. This class assigns only TestCommand
        /// itself, so every other command stays null until something sets it through its setter.
        /// </summary>
        private ICommand createLinkCommand;
        public ICommand CreateLinkCommand
        {
            get { return createLinkCommand; }
            set
            {
                if (Equals(createLinkCommand, value))
                    return;
                createLinkCommand = value;
                base.NotifyPropertyChanged("CreateLinkCommand");
            }
        }

        private ICommand seeVersionsCommand;
        public ICommand SeeVersionsCommand
        {
            get { return seeVersionsCommand; }
            set
            {
                if (Equals(seeVersionsCommand, value))
                    return;
                seeVersionsCommand = value;
                base.NotifyPropertyChanged("SeeVersionsCommand");
            }
        }

        private ICommand openCommand;
        public ICommand OpenCommand
        {
            get { return openCommand; }
            set
            {
                if (Equals(openCommand, value))
                    return;
                openCommand = value;
                base.NotifyPropertyChanged("OpenCommand");
            }
        }

        private ICommand renameNowCommand;
        public ICommand RenameNowCommand
        {
            get { return renameNowCommand; }
            set
            {
                if (Equals(renameNowCommand, value))
                    return;
                renameNowCommand = value;
                base.NotifyPropertyChanged("RenameNowCommand");
            }
        }

        private ICommand copyTresorFileLinkCommand;
        public ICommand CopyTresorFileLinkCommand
        {
            get { return copyTresorFileLinkCommand; }
            set
            {
                if (Equals(copyTresorFileLinkCommand, value))
                    return;
                copyTresorFileLinkCommand = value;
                base.NotifyPropertyChanged("CopyTresorFileLinkCommand");
            }
        }

        private ICommand deleteFileCommand;
        public ICommand DeleteFileCommand
        {
            get { return deleteFileCommand; }
            set
            {
                if (Equals(deleteFileCommand, value))
                    return;
                deleteFileCommand = value;
                base.NotifyPropertyChanged("DeleteFileCommand");
            }
        }

        private ICommand openExplorerAndSelectCommand;
        public ICommand OpenExplorerAndSelectCommand
        {
            get { return openExplorerAndSelectCommand; }
            set
            {
                if (Equals(openExplorerAndSelectCommand, value))
                    return;
                openExplorerAndSelectCommand = value;
                base.NotifyPropertyChanged("OpenExplorerAndSelectCommand");
            }
        }

        private ICommand restoreCommand;
        public ICommand RestoreCommand
        {
            get { return restoreCommand; }
            set
            {
                if (Equals(restoreCommand, value))
                    return;
                restoreCommand = value;
                base.NotifyPropertyChanged("RestoreCommand");
            }
        }

        private ICommand downloadCommand;
        public ICommand DownloadCommand
        {
            get { return downloadCommand; }
            set
            {
                if (Equals(downloadCommand, value))
                    return;
                downloadCommand = value;
                base.NotifyPropertyChanged("DownloadCommand");
            }
        }

        private ICommand deletePermanentlyCommand;
        public ICommand DeletePermanentlyCommand
        {
            get { return deletePermanentlyCommand; }
            set
            {
                if (Equals(deletePermanentlyCommand, value))
                    return;
                deletePermanentlyCommand = value;
                base.NotifyPropertyChanged("DeletePermanentlyCommand");
            }
        }

        private ICommand downloadFilesCommand;
        public ICommand DownloadFilesCommand
        {
            get { return downloadFilesCommand; }
            set
            {
                if (Equals(downloadFilesCommand, value))
                    return;
                downloadFilesCommand = value;
                base.NotifyPropertyChanged("DownloadFilesCommand");
            }
        }

        private ICommand copyFilesCommand;
        public ICommand CopyFilesCommand
        {
            get { return copyFilesCommand; }
            set
            {
                if (Equals(copyFilesCommand, value))
                    return;
                copyFilesCommand = value;
                base.NotifyPropertyChanged("CopyFilesCommand");
            }
        }

        private ICommand moveFilesCommand;
        public ICommand MoveFilesCommand
        {
            get { return moveFilesCommand; }
            set
            {
                if (Equals(moveFilesCommand, value))
                    return;
                moveFilesCommand = value;
                base.NotifyPropertyChanged("MoveFilesCommand");
            }
        }

        private ICommand deleteFilesCommand;
        public ICommand DeleteFilesCommand
        {
            get { return deleteFilesCommand; }
            set
            {
                if (Equals(deleteFilesCommand, value))
                    return;
                deleteFilesCommand = value;
                base.NotifyPropertyChanged("DeleteFilesCommand");
            }
        }

        private ICommand openLocationCommand;
        public ICommand OpenLocationCommand
        {
            get { return openLocationCommand; }
            set
            {
                if (Equals(openLocationCommand, value))
                    return;
                openLocationCommand = value;
                base.NotifyPropertyChanged("OpenLocationCommand");
            }
        }

        private ICommand openFileCommand;
        public ICommand OpenFileCommand
        {
            get { return openFileCommand; }
            set
            {
                if (Equals(openFileCommand, value))
                    return;
                openFileCommand = value;
                base.NotifyPropertyChanged("OpenFileCommand");
            }
        }

        private ICommand openInExplorerCommand;
        public ICommand OpenInExplorerCommand
        {
            get { return openInExplorerCommand; }
            set
            {
                if (Equals(openInExplorerCommand, value))
                    return;
                openInExplorerCommand = value;
                base.NotifyPropertyChanged("OpenInExplorerCommand");
            }
        }


        private ICommand loadFileDataCommand;
        public ICommand LoadFileDataCommand
        {
            get { return loadFileDataCommand; }
            set
            {
                if (Equals(loadFileDataCommand, value))
                    return;
                loadFileDataCommand = value;
                base.NotifyPropertyChanged("LoadFileDataCommand");
            }
        }

        private ICommand testCommand;
        public ICommand TestCommand
        {
            get { return testCommand; }
            set
            {
                if (Equals(testCommand, value))
                    return;
                testCommand = value;
                base.NotifyPropertyChanged("TestCommand");
            }
        }

        private ICommand uploadSomethingCommand;
        public ICommand UploadSomethingCommand
        {
            get { return uploadSomethingCommand; }
            set
            {
                if (Equals(uploadSomethingCommand, value))
                    return;
                uploadSomethingCommand = value;
                base.NotifyPropertyChanged("UploadSomethingCommand");
            }
        }



        #endregion

        #region Filter stuff

        private bool savingFilter;
        public bool SavingFilter
        {
            get
            {
                return savingFilter;
            }

            set
            {
                if (savingFilter == value)
                    return;

                savingFilter = value;

                base.NotifyPropertyChanged("SavingFilter");
            }
        }

        /// <summary>
        /// The four tresor-category flags below only store and announce their value. Nothing in
        /// this class reads them when computing IsAnyFilterActive or TresorsFilterText.
        /// </summary>
        private bool pinnedTresorsFilterSelected;
        public bool PinnedTresorsFilterSelected
        {
            get { return pinnedTresorsFilterSelected; }
            set
            {
                if (pinnedTresorsFilterSelected == value)
                    return;
                pinnedTresorsFilterSelected = value;
                base.NotifyPropertyChanged("PinnedTresorsFilterSelected");
            }
        }

        private bool myTresorsFilterSelected;
        public bool MyTresorsFilterSelected
        {
            get { return myTresorsFilterSelected; }
            set
            {
                if (myTresorsFilterSelected == value)
                    return;
                myTresorsFilterSelected = value;
                base.NotifyPropertyChanged("MyTresorsFilterSelected");
            }
        }

        private bool tresorsSharedWithMeSelected;
        public bool TresorsSharedWithMeSelected
        {
            get { return tresorsSharedWithMeSelected; }
            set
            {
                if (tresorsSharedWithMeSelected == value)
                    return;
                tresorsSharedWithMeSelected = value;
                base.NotifyPropertyChanged("TresorsSharedWithMeSelected");
            }
        }

        private bool syncedTresorsSelected;
        public bool SyncedTresorsSelected
        {
            get { return syncedTresorsSelected; }
            set
            {
                if (syncedTresorsSelected == value)
                    return;
                syncedTresorsSelected = value;
                base.NotifyPropertyChanged("SyncedTresorsSelected");
            }
        }

        /// <summary>
        /// Holds how many tresors the filter keeps. TresorsFilterText shows it only when a filter
        /// is active and no single name is set, so the setter re-announces that text.
        /// </summary>
        private int filteredTresorCount = 0;
        public int FilteredTresorCount
        {
            get { return filteredTresorCount; }
            set {

                if (filteredTresorCount == value)
                    return;

                filteredTresorCount = value;
                this.NotifyPropertyChanged("TresorsFilterText");
                this.NotifyPropertyChanged("FilteredTresorCount");
            }
        }

        private string filteredTresorNameIfOnlyOne = null;
        /// <summary>
        /// the filter bar will show this data, if only one tresor is marked in the filter
        /// </summary>
        public string FilteredTresorNameIfOnlyOne
        {
            get { return filteredTresorNameIfOnlyOne; }
            set {
                // Ordinal comparison means a change in letter case alone still counts as a change
                // and updates the filter bar.
                if (String.Equals(filteredTresorNameIfOnlyOne, value, StringComparison.Ordinal))
                    return;

                filteredTresorNameIfOnlyOne = value;
                this.NotifyPropertyChanged("TresorsFilterText");
                this.NotifyPropertyChanged("FilteredTresorNameIfOnlyOne");
            }
        }

        /// <summary>
        /// Changing this flips IsAnyKindOfFilterActive, and with it every empty-state flag that
        /// splits on it. TresorsFilterText also switches between the all-tresors text and the
        /// filtered texts.
        /// </summary>
        private bool isAnyFilterActive = false;
        public bool IsAnyFilterActive
        {
            get { return isAnyFilterActive; }
            set {
                if (isAnyFilterActive == value)
                    return;

                isAnyFilterActive = value;

                this.NotifyPropertyChanged("TresorsFilterText");
                this.NotifyPropertyChanged("IsAnyKindOfFilterActive");

                this.NotifyPropertyChanged("IsLoadedAndNoResultsWithFilter");
                this.NotifyPropertyChanged("IsLoadedAndNoResultsWithoutFilter");
                this.NotifyPropertyChanged("IsFilterEmpty");

                this.NotifyPropertyChanged("IsAnyFilterActive");
            }
        }

        /// <summary>
        /// Always true, so this property never hides the filter.
        /// </summary>
        public bool IsFilterAvailable
        {
            get
            {
                return true;
            }
        }

        private ICommand updateTresorListCommand;
        public ICommand UpdateTresorListCommand
        {
            get { return updateTresorListCommand; }
            set
            {
                if (Equals(updateTresorListCommand, value))
                    return;
                updateTresorListCommand = value;
                base.NotifyPropertyChanged("UpdateTresorListCommand");
            }
        }

        /// <summary>
        /// Runs whatever UpdateTresorListCommand holds, with a null parameter. It throws
        /// NullReferenceException if the command was never assigned; SetTresorsFilter below follows
        /// the same rule.
        /// </summary>
        internal void UpdateTresorList()
        {
            this.UpdateTresorListCommand.Execute(null);
        }

        private ICommand setTresorsFilterCommand;
        public ICommand SetTresorsFilterCommand
        {
            get { return setTresorsFilterCommand; }
            set
            {
                if (Equals(setTresorsFilterCommand, value))
                    return;
                setTresorsFilterCommand = value;
                base.NotifyPropertyChanged("SetTresorsFilterCommand");
            }
        }

        internal void SetTresorsFilter()
        {
            SetTresorsFilterCommand.Execute(null);
        }

        private int tresorChooserPopupHeight = 380;
        public int TresorChooserPopupHeight
        {
            get 
            {
                return tresorChooserPopupHeight;
            }
            set 
            {
                if (tresorChooserPopupHeight == value)
                    return;
                tresorChooserPopupHeight = value;
                this.NotifyPropertyChanged("TresorChooserPopupHeight");
            }
        }

        private bool isNetworkLost = false;
        public bool IsNetworkLost
        {
            get { return isNetworkLost; }
            set
            {
                if (isNetworkLost == value)
                    return;

                isNetworkLost = value;
                this.NotifyPropertyChanged("IsNetworkLost");
            }
        }

        /// <summary>
        /// Picks one of three texts in priority order: no active filter, then a single filtered
        /// tresor's name, then the formatted count.
        /// </summary>
        public string TresorsFilterText
        {
            get
            {
                if (!IsAnyFilterActive)
                {
                    return Properties.Resources.RecentsFilter_AllTresorsActive;
                }
                if (!string.IsNullOrEmpty(FilteredTresorNameIfOnlyOne))
                {
                    return FilteredTresorNameIfOnlyOne;
                }
                // Example: an active filter over 3 tresors with FilteredTresorNameIfOnlyOne null
                // or empty passes 3 into RecentsFilter_MoreTresorsFiltered.
                return Smart.Format(Properties.Resources.RecentsFilter_MoreTresorsFiltered, FilteredTresorCount);
            }
        }

        #endregion

        #region Activity Filtering

        /// <summary>
        /// The constructor fills this with nine entries, one per ActivityGroup action that can be
        /// filtered. ActivityFilterText is derived from which of them are selected.
        /// </summary>
        private ObservableCollection<ActivityFilterViewModel> activityFilters;
        public ObservableCollection<ActivityFilterViewModel> ActivityFilters
        {
            get
            {
                return activityFilters;
            }
            set
            {
                if (Equals(ActivityFilters, value))
                    return;

                activityFilters = value;

                NotifyPropertyChanged("ActivityFilterText");
                NotifyPropertyChanged("ActivityFilters");
            }
        }

        /// <summary>
        /// Stored, not computed from ActivityFilters. Whoever changes the selection must also set
        /// this flag, or the empty-state flags will not follow.
        /// </summary>
        private bool isAnyActivityFilterActive = false;
        public bool IsAnyActivityFilterActive
        {
            get { return isAnyActivityFilterActive; }
            set
            {
                if (isAnyActivityFilterActive == value)
                    return;
                isAnyActivityFilterActive = value;
                this.NotifyPropertyChanged("IsAnyKindOfFilterActive");
                this.NotifyPropertyChanged("IsLoadedAndNoResultsWithFilter");
                this.NotifyPropertyChanged("IsLoadedAndNoResultsWithoutFilter");
                this.NotifyPropertyChanged("IsFilterEmpty");

                this.NotifyPropertyChanged("IsAnyActivityFilterActive");
            }
        }

        private ICommand setActivityFilterCommand;
        public ICommand SetActivityFilterCommand
        {
            get { return setActivityFilterCommand; }
            set
            {
                if (Equals(setActivityFilterCommand, value))
                    return;

                setActivityFilterCommand = value;

                base.NotifyPropertyChanged("SetActivityFilterCommand");
            }
        }

        public string ActivityFilterText
        {
            get
            {
                // Counts selected entries first, then chooses the all text, the single-activity
                // text or the count text.
                int selectedCount = ActivityFilters.Count((ActivityFilterViewModel x) => x.IsSelected);
                
                // An empty ActivityFilters also lands here, since 0 selected equals a count of 0.
                // Zero selected out of nine does not; it falls through to the count text with 0.
                if (selectedCount == ActivityFilters.Count)
                    return Properties.Resources.Recents_ActivityFilter_AllActivity;
                
                if (selectedCount == 1)
                {
                    ActivityFilterViewModel activity = ActivityFilters.First((ActivityFilterViewModel x) => x.IsSelected);
                    // The single selected activity's ActivityGui is lower-cased before being
                    // inserted into the sentence. With 3 of 9 selected, the line below formats the
                    // count 3 instead.
                    return Smart.Format(Properties.Resources.Recents_ActivityFilter_OnlyOneActivity, activity.ActivityGui.ToLower());
                }
                
                return Smart.Format(Properties.Resources.Recents_ActivityFilter_SomeActivity, selectedCount);
            }
        }

        /// <summary>
        /// ObservableCollection raises no change when an item's IsSelected flips. After a selection
        /// change, callers use this method to make bindings re-read ActivityFilterText.
        /// </summary>
        public void UpdateActivityFilterTextText()
        {
            NotifyPropertyChanged(() => ActivityFilterText);
        }
        #endregion

        #region Loading Stuff

        private bool isLoading = false;
        public bool IsLoading
        {
            get
            {
                return isLoading;
            }

            set
            {
                if (isLoading == value)
                    return;

                // Both loading flags feed every empty/loading flag, so this setter and
                // IsFirstLoading's setter re-announce all of them.
                isLoading = value;

                this.NotifyPropertyChanged("IsLoadedAndNoResults");
                this.NotifyPropertyChanged("IsLoadedAndNoResultsWithFilter");
                this.NotifyPropertyChanged("IsLoadedAndNoResultsWithoutFilter");
                this.NotifyPropertyChanged("IsTruelyLoadingGui");
                this.NotifyPropertyChanged("IsFilterEmpty");

                this.NotifyPropertyChanged("IsLoading");
            }
        }

        /// <summary>
        /// Starts true, so a new instance reports the loading state (IsTruelyLoadingGui) rather
        /// than "no results" until a caller clears it. The design-time branch in the constructor
        /// clears it at once.
        /// </summary>
        private bool isFirstLoading = true;
        public bool IsFirstLoading
        {
            get
            {
                return isFirstLoading;
            }

            set
            {
                if (isFirstLoading == value)
                    return;

                isFirstLoading = value;

                this.NotifyPropertyChanged("IsLoadedAndNoResults");
                this.NotifyPropertyChanged("IsLoadedAndNoResultsWithFilter");
                this.NotifyPropertyChanged("IsLoadedAndNoResultsWithoutFilter");
                this.NotifyPropertyChanged("IsTruelyLoadingGui");
                this.NotifyPropertyChanged("IsFilterEmpty");

                this.NotifyPropertyChanged("IsFirstLoading");
            }
        }

        /// <summary>
        /// True when either the tresor filter or the activity filter is active.
        /// </summary>
        private bool IsAnyKindOfFilterActive
        {
            get { return IsAnyFilterActive || IsAnyActivityFilterActive; }
        }

        /// <summary>
        /// Counts the raw collection, so items hidden by a view filter still count as results here.
        /// </summary>
        private bool IsNoResults
        {
            get
            {
                return RecentItems.Count == 0;
            }
        }

        /// <summary>
        /// True only after the first load is done, while no load is running and the collection is
        /// empty.
        /// </summary>
        private bool IsLoadedAndNoResults
        {
            get
            {
                return (!IsFirstLoading) && (!IsLoading) && IsNoResults;
            }
        }

        /// <summary>
        /// With its WithoutFilter counterpart, splits IsLoadedAndNoResults by whether any filter is
        /// active, so at most one of the pair is true at a time.
        /// </summary>
        public bool IsLoadedAndNoResultsWithFilter
        {
            get
            {
                return IsAnyKindOfFilterActive && IsLoadedAndNoResults;
            }
        }

        /// <summary>
        /// Example: IsFirstLoading true with 0 items gives true. Once any item arrives it turns
        /// false, even if loading continues.
        /// </summary>
        public bool IsTruelyLoadingGui
        {
            get
            {
                return (IsLoading || IsFirstLoading) && IsNoResults;
            }
        }

        /// <summary>
        /// Uses the view's emptiness rather than the raw count. Example: 10 items all hidden by an
        /// active filter gives IsNoResults false and IsLoadedAndNoResultsWithFilter false, but
        /// IsFilterEmpty true. Reading this property also resets the view's grouping and sort
        /// through GuiRecentItems.
        /// </summary>
        public bool IsFilterEmpty
        {
            get
            {
                return (IsAnyFilterActive || IsAnyActivityFilterActive) && (GuiRecentItems.IsEmpty) && !IsTruelyLoadingGui;
            }
        }

        public bool IsLoadedAndNoResultsWithoutFilter
        {
            get
            {
                return (!IsAnyKindOfFilterActive) && IsLoadedAndNoResults;
            }
        }

        /// <summary>
        /// Unsigned. This class only resets it to 0, in the constructor.
        /// </summary>
        private uint freshRecentCount;
        public uint FreshRecentCount
        {
            get { return freshRecentCount; }
            set {
                if (freshRecentCount == value)
                    return;
                freshRecentCount = value;
                this.NotifyPropertyChanged("FreshRecentCount");
            }
        }

        #endregion

        #region Profile Stuff

        private string yourEmail;
        public string YourEmail
        {
            get { return yourEmail; }
            set {
                // Compared ordinally, so only an exact text change raises a notification; YourName
                // below works the same way.
                if (String.Equals(yourEmail, value, StringComparison.Ordinal))
                    return;

                yourEmail = value;
                this.NotifyPropertyChanged("YourEmail");
            }
        }

        private string yourName;
        public string YourName
        {
            get { return yourName; }
            set {
                if (String.Equals(yourName, value, StringComparison.Ordinal))
                    return;

                yourName = value;
                this.NotifyPropertyChanged("YourName");
            }
        }

        #endregion

        /// <summary>
        /// Scratch value shared between ConvertRecent and its callers. ConvertRecent resets it to
        /// DateTime.MaxValue and then stores the converted activity's date. AddOneRecent and
        /// AddRecentGroup read it right after converting to pick the new entry's TimeFrame. It
        /// holds only the latest conversion, so no other conversion may run between those two
        /// steps.
        /// </summary>
        private DateTime time;

        /// <summary>
        /// Each summary text inserts its count from below into a resource format with SmartFormat.
        /// They are announced only by the RecentItems setter; nothing in this class re-announces
        /// them when items are added or removed.
        /// </summary>
        public string OperationsGui
        {
            get
            {
                return Smart.Format(WinGuiV5.Properties.Resources.Recents_Global_OperationCount, this.OperationsCount);
            }
        }
        public string FilesAddedGui
        {
            get
            {
                return Smart.Format(WinGuiV5.Properties.Resources.Recents_Global_FilesAdded, this.FilesAddedCount);
            }
        }
        public string FilesEditedGui
        {
            get
            {
                return Smart.Format(WinGuiV5.Properties.Resources.Recents_Global_FilesEdited, this.FilesEditedCount);
            }
        }
        public string FilesRemovedGui
        {
            get
            {
                return Smart.Format(WinGuiV5.Properties.Resources.Recents_Global_FilesRemoved, this.FilesRemovedCount);
            }
        }
        public string FilesRenamedGui
        {
            get
            {
                return Smart.Format(WinGuiV5.Properties.Resources.Recents_Global_FilesRenamed, this.FilesRenamedCount);
            }
        }
        public string FilesMovedGui
        {
            get
            {
                return Smart.Format(WinGuiV5.Properties.Resources.Recents_Global_FilesMoved, this.FilesMovedCount);
            }
        }

        public string FilesCopiedGui
        {
            get
            {
                return Smart.Format(WinGuiV5.Properties.Resources.Recents_Global_FilesCopied, this.FilesCopiedCount);
            }
        }

        /// <summary>
        /// Counts every entry, groups included. The per-action counts below each test
        /// ActivityActionType against one action. Example: 10 entries with 4 Added, 3 Edited and 3
        /// RoleChanged give OperationsCount 10, FilesAddedCount 4, FilesEditedCount 3 and 0 for the
        /// rest.
        /// </summary>
        public int OperationsCount
        {
            get
            {
                return this.RecentItems.Count;
            }
        }
        public int FilesAddedCount
        {
            get
            {
                return this.RecentItems.Count((RecentItemViewModel x) => x.ActivityActionType == ActivityGroup.Types.Action.Added);
            }
        }
        public int FilesEditedCount
        {
            get
            {
                return this.RecentItems.Count((RecentItemViewModel x) => x.ActivityActionType == ActivityGroup.Types.Action.Edited);
            }
        }
        public int FilesRemovedCount
        {
            get
            {
                return this.RecentItems.Count((RecentItemViewModel x) => x.ActivityActionType == ActivityGroup.Types.Action.Removed);
            }
        }
        public int FilesRenamedCount
        {
            get
            {
                return this.RecentItems.Count((RecentItemViewModel x) => x.ActivityActionType == ActivityGroup.Types.Action.Renamed);
            }
        }
        public int FilesMovedCount
        {
            get
            {
                return this.RecentItems.Count((RecentItemViewModel x) => x.ActivityActionType == ActivityGroup.Types.Action.Moved);
            }
        }
        public int FilesCopiedCount
        {
            get
            {
                return this.RecentItems.Count((RecentItemViewModel x) => x.ActivityActionType == ActivityGroup.Types.Action.Copied);
            }
        }

        #region constructor

        public RecentsViewModel()
        {
            SelectedRecentItem = null;
            // Assigned through the setter, so the full set of derived-property notifications fires
            // once for the new empty list.
            RecentItems = new ObservableCollection<RecentItemViewModel>();
            TresorList = new ObservableCollection<SelectableTresorViewModel>();
            // IMainService must be registered in SimpleIoc.Default before this view model is
            // built, since it is resolved here.
            MainWindowVm = SimpleIoc.Default.GetInstance<IMainService>().MainModel.MainWindowVm;

            // In the designer, the list gets sample entries, one of them a group. Both loading
            // flags are cleared so the designer shows items rather than the loading state.
            if (App.IsDesignTime)
            {
                TresorList = new System.Collections.ObjectModel.ObservableCollection<SelectableTresorViewModel>();
                RecentItems.Add(new RecentItemViewModel());
                RecentItems.Add(new RecentGroupViewModel());
                RecentItems.Add(new RecentItemViewModel());
                RecentItems.Add(new RecentItemViewModel());
                RecentItems.Add(new RecentItemViewModel());
                RecentItems.Add(new RecentItemViewModel());
                RecentItems.Add(new RecentItemViewModel());
                RecentItems.Add(new RecentItemViewModel());
                RecentItems.Add(new RecentItemViewModel());
                RecentItems.Add(new RecentItemViewModel());
                RecentItems.Add(new RecentItemViewModel());
                RecentItems.Add(new RecentItemViewModel());
                RecentItems.Add(new RecentItemViewModel());
                RecentItems.Add(new RecentItemViewModel());
                RecentItems.Add(new RecentItemViewModel());
                RecentItems.Add(new RecentItemViewModel());
                RecentItems.Add(new RecentItemViewModel());
                RecentItems.Add(new RecentItemViewModel());
                RecentItems.Add(new RecentItemViewModel());
                this.IsLoading = false;
                this.IsFirstLoading = false;
            }

            // Nine filters, one per action that can be chosen in the activity filter.
            ActivityFilters = new ObservableCollection<ActivityFilterViewModel>
            {
                new ActivityFilterViewModel(true){ Activity = ActivityGroup.Types.Action.Added},
                new ActivityFilterViewModel(true){ Activity = ActivityGroup.Types.Action.Edited},
                new ActivityFilterViewModel(true){ Activity = ActivityGroup.Types.Action.Moved},
                new ActivityFilterViewModel(true){ Activity = ActivityGroup.Types.Action.Copied},
                new ActivityFilterViewModel(true){ Activity = ActivityGroup.Types.Action.Renamed},
                new ActivityFilterViewModel(true){ Activity = ActivityGroup.Types.Action.Removed},
                new ActivityFilterViewModel(true){ Activity = ActivityGroup.Types.Action.RoleChanged},
                new ActivityFilterViewModel(true){ Activity = ActivityGroup.Types.Action.MemberAdded},
                new ActivityFilterViewModel(true){ Activity = ActivityGroup.Types.Action.MemberRemoved}
            };

            // Applies the same grouping and sort as GuiRecentItems, once, so the default view is
            // ordered before any binding reads it. Because that getter clears first, the two never
            // add up to duplicate descriptions.
            if (CollectionViewSource.GetDefaultView(RecentItems) is CollectionView cv)
            {
                cv?.GroupDescriptions.Add(new PropertyGroupDescription("TimeFrameValue", new LocalizedEnumConverter()));
                cv?.SortDescriptions.Add(new SortDescription("Timestamp", ListSortDirection.Descending));
            }

            FreshRecentCount = 0;

            // TestCommand does nothing when run.
            TestCommand = new DelegateCommand((object a) =>
            {
                return;
            }, null, null);
        }

        #endregion


        public void AddOneRecent(ActivityGroup item, Zenlavo.AsyncCore.ManagedWrapper.Id groupId, Zenlavo.AsyncCore.ManagedWrapper.TresorId tresorId, TresorState tres, bool isResolvedGroup, int resolvedGroupCount)
        {
            // Captured before adding, so the two no-results flags are re-announced only on the
            // empty-to-non-empty transition.
            bool wasEmpty = (this.RecentItems.Count == 0);
            // Only the group's first activity is converted, so item.Activity must hold at least
            // one entry; its image is loaded. This call also sets this.time, which the time-frame
            // line below depends on.
            RecentItemViewModel recentItemViewModel = this.ConvertRecent(item, tresorId, groupId, item.Activity[0], loadImage: true, tres);
            recentItemViewModel.TresorId = tresorId;
            recentItemViewModel.TresorName = tres.Name;
            recentItemViewModel.TresorPath = tres.SyncPathNonUnc();
            // Example: if the activity is dated 3 minutes ago, this.time holds that date and
            // GetTimeFrame returns JustNow.
            recentItemViewModel.TimeFrameValue = GetTimeFrame(this.time);

            // A resolved group is shown as a single entry that carries the size of the group it
            // stands for in ChangeCount.
            if (isResolvedGroup)
            {
                recentItemViewModel.IsResolvedOneItemGroup = true;
                recentItemViewModel.ChangeCount = resolvedGroupCount;
            }

            try
            {
                // An InvalidOperationException from Add is swallowed, and the rest of the method
                // still runs.
                this.RecentItems.Add(recentItemViewModel);
            }
            catch (InvalidOperationException)
            {
            }

            // The first add that makes 201 entries triggers RemoveSomeFromRecentItems, which drops
            // 25 and leaves 176. The list then grows back toward 201 before the next trim.
            if (this.RecentItems.Count > 200)
            {
                this.RemoveSomeFromRecentItems();
            }

            if (wasEmpty && this.RecentItems.Count != 0)
            {
                NotifyPropertyChanged(() => this.IsLoadedAndNoResultsWithoutFilter);
                NotifyPropertyChanged(() => this.IsLoadedAndNoResultsWithFilter);
            }
        }
        /// <summary>
        /// Same flow as AddOneRecent for a whole group. ConvertRecentGroup builds the group and its
        /// children, leaving this.time at the date of the last activity it converted, and that date
        /// picks the group's TimeFrame. Unlike AddOneRecent, exceptions from Add are not caught
        /// here.
        /// </summary>
        public void AddRecentGroup(ActivityGroup item, Zenlavo.AsyncCore.ManagedWrapper.Id groupId, Zenlavo.AsyncCore.ManagedWrapper.TresorId tresorId, TresorState tres)
        {
            bool wasEmpty = (this.RecentItems.Count == 0);
            RecentGroupViewModel recentGroupViewModel = this.ConvertRecentGroup(item, tresorId, groupId, tres);
            recentGroupViewModel.TresorId = tresorId;
            recentGroupViewModel.TresorName = tres.Name;
            recentGroupViewModel.TresorPath = tres.SyncPathNonUnc();
            recentGroupViewModel.TimeFrameValue = GetTimeFrame(this.time);
            this.RecentItems.Add(recentGroupViewModel);
            if (this.RecentItems.Count > 200)
            {
                this.RemoveSomeFromRecentItems();
            }

            if (wasEmpty && this.RecentItems.Count != 0)
            {
                NotifyPropertyChanged(() => this.IsLoadedAndNoResultsWithoutFilter);
                NotifyPropertyChanged(() => this.IsLoadedAndNoResultsWithFilter);
            }
        }

        public void DeleteOneRecent(Zenlavo.AsyncCore.ManagedWrapper.Id id)
        {
            bool wasNotEmpty = this.RecentItems.Count != 0;

            // Removes only the first top-level entry whose GroupId matches; any later entry with
            // the same id stays. Children held in a group's GroupItems are not searched.
            for (int i = 0; i < this.RecentItems.Count; i++)
            {
                if (this.RecentItems[i].GroupId == id)
                {
                    this.RecentItems.RemoveAt(i);
                    break;
                }
            }

            if (wasNotEmpty && this.RecentItems.Count == 0)
            {
                NotifyPropertyChanged(() => this.IsLoadedAndNoResultsWithoutFilter);
                NotifyPropertyChanged(() => this.IsLoadedAndNoResultsWithFilter);
            }
        }


        private void RemoveSomeFromRecentItems()
        {
            bool wasNotEmpty = this.RecentItems.Count != 0;

            // Items are read from the default view, so they come in its order, newest Timestamp
            // first, and only entries the view currently shows are candidates. The cast throws if
            // the default view is not a CollectionView.
            List<RecentItemViewModel> vms = ((CollectionView)CollectionViewSource.GetDefaultView(RecentItems)).OfType<RecentItemViewModel>().ToList();
            // Reversed so that Take(25) picks the 25 oldest shown entries. With fewer than 25
            // shown, all of them are removed.
            vms.Reverse();
            foreach (RecentItemViewModel vm in vms.Take(25))
            {
                this.RecentItems.Remove(vm);
            }

            if (wasNotEmpty && this.RecentItems.Count == 0)
            {
                NotifyPropertyChanged(() => this.IsLoadedAndNoResultsWithoutFilter);
                NotifyPropertyChanged(() => this.IsLoadedAndNoResultsWithFilter);
            }
        }

        public void UpdateTimeFrames()
        {
            bool changed = false;

            // Recomputes each entry's frame, because a frame like Today or JustNow goes stale as
            // the clock moves on.
            foreach (RecentItemViewModel vm in this.RecentItems)
            {
                var lastFrame = vm.TimeFrameValue;
                // Entries with no date (DateTime.MinValue) go to DateUnknown instead of through
                // GetTimeFrame, which would place them in Older.
                vm.TimeFrameValue = vm.Date != DateTime.MinValue ? GetTimeFrame(vm.Date) : TimeFrame.DateUnknown;
                if (lastFrame != vm.TimeFrameValue)
                {
                    changed = true;
                }
                // Texts are refreshed for every entry, not only for those whose frame moved.
                vm.RefreshTexting();
            }

            // Grouping keys on TimeFrameValue, so the view is rebuilt only when at least one entry
            // moved to another frame. RefreshView still skips while a context menu is open.
            if (changed)
            {
                this.RefreshView();
            }

            // These names are raised on every call, whether or not any frame changed.
            NotifyPropertyChanged("IsFirstLoading");
            NotifyPropertyChanged("IsFinishedLoading");

            NotifyPropertyChanged("IsLoadedAndNoResults");
        }

        public static TimeFrame GetTimeFrame(DateTime date)
        {
            // Compares against local time, and the checks run from newest frame to oldest, so the
            // first match wins.
            DateTime today = DateTime.Now;
            TimeSpan difference = today - date;

            // Anything at most five minutes old is JustNow. A future date gives a negative
            // difference and also lands here.
            if (difference.TotalMinutes <= 5)
                return TimeFrame.JustNow;

            if (today.Year == date.Year)
            {
                if (today.Month == date.Month)
                {
                    if (today.Day == date.Day)
                    {
                        return TimeFrame.Today;
                    }
                    else if (today.DayOfWeek > date.DayOfWeek && difference.Days < 7)
                    {
                        // Weeks start on Sunday, because DayOfWeek runs from Sunday (0) to
                        // Saturday (6). If today is Wednesday, Monday of the same month is
                        // ThisWeek, while the Saturday before is ThisMonth. On a Sunday, no
                        // earlier day qualifies.
                        return TimeFrame.ThisWeek;
                    }
                    else
                    {
                        return TimeFrame.ThisMonth;
                    }
                }
                else if (today.Month - 1 == date.Month && today.DayOfWeek > date.DayOfWeek && difference.Days < 7)
                {
                    // The same weekday rule reaches across a month boundary. If today is Tuesday
                    // the 2nd, Sunday the 31st of the previous month is ThisWeek, not LastMonth.
                    return TimeFrame.ThisWeek;
                }
                else if (today.Month - 1 == date.Month)
                {
                    // today.Month - 1 is 0 in January and never matches, so January's previous
                    // month is handled by the year branch below.
                    return TimeFrame.LastMonth;
                }
                else
                {
                    // Two or more calendar months back within the same year is Older.
                    return TimeFrame.Older;
                }
            }
            else if (today.Year - 1 == date.Year && today.Month == 1 && date.Month == 12) // last december
            {
                // The weekday rule is not applied across the year boundary, so even yesterday
                // lands in LastMonth when today is the first of January.
                return TimeFrame.LastMonth;
            }
            else
            {
                // Every earlier year is Older, except December of last year while today is in
                // January.
                return TimeFrame.Older;
            }

        }

        private RecentGroupViewModel ConvertRecentGroup(ActivityGroup group, Zenlavo.AsyncCore.ManagedWrapper.TresorId tresorId, Zenlavo.AsyncCore.ManagedWrapper.Id groupId, TresorState tres)
        {
            // A null activity list yields null instead of a group, before this.time is touched.
            if (group.Activity == null)
            {
                return null;
            }
            // opener only supplies the group's ActivityActionType, and its image is not loaded.
            // Like every ConvertRecent call, it overwrites this.time.
            RecentItemViewModel opener = this.ConvertRecent(group, tresorId, groupId, group.Activity[0], false, tres);
            // At most 100 children are shown; reaching the 101st distinct activity adds the "and
            // more" entry instead.
            int maxNumberConstant = 100;
            int processed = 0;
            // Distinct runs lazily with RecentItemNameComparer, so the loop and the First() call
            // below each enumerate group.Activity again.
            IEnumerable<ActivityGroup.Types.Activity> sterilizedList = group.Activity.Distinct(new RecentItemNameComparer());
            // UnknownCount counts activities with a null or empty ObjectPath across the full list,
            // duplicates included.
            RecentGroupViewModel result = new RecentGroupViewModel(group, tresorId, groupId, this)
            {
                ActivityActionType = opener.ActivityActionType,
                TresorId = tresorId,
                TresorName = tres.Name,
                TresorSyncPath = tres.SyncPathNonUnc(),
                TresorPath = tres.SyncPathNonUnc(),
                UnknownCount = group.Activity.Count((x) => string.IsNullOrEmpty(x.ObjectPath)),
            };

            foreach (ActivityGroup.Types.Activity activity in sterilizedList)
            {
                // The image is loaded only while fewer than 100 children have been processed. The
                // activity is converted even when it ends up replaced by the "and more" entry, so
                // this.time still moves to its date.
                RecentItemViewModel one = this.ConvertRecent(group, tresorId, groupId, activity, processed < maxNumberConstant, tres);
                one.TresorId = result.TresorId;
                one.TresorName = result.TresorName;
                one.TresorPath = result.TresorPath;
                one.ChildRecent = true;
                one.HostIfAny = result;
                one.IsGroupChild = true;
                // processed is compared before it is incremented: children 0 to 99 get IsInTop,
                // and the 101st reaches the else branch.
                if (processed++ < maxNumberConstant)
                {
                    one.IsInTop = true;
                }
                else
                {
                    // more is taken from the raw count, duplicates included. Example: 150
                    // activities of which 130 are distinct show 100 children, and the extra entry
                    // reports 50.
                    int more = group.Activity.Count - maxNumberConstant;
                    // The extra entry has a default Id, a new User and the date of the first
                    // distinct activity.
                    RecentItemViewModel andMore = new RecentItemViewModel(result.TresorId, default(Zenlavo.AsyncCore.ManagedWrapper.Id) /* no group id for this item */, new ActivityGroup.Types.Activity
                    {
                        Date = sterilizedList.First().Date
                    }, this, new User());
                    andMore.Name = Smart.Format(Properties.Resources.RecentItem_AndMore, more);
                    // Marked not enabled, unlike the real children.
                    andMore.IsEnabled = false;
                    andMore.ChildRecent = true;
                    andMore.HostIfAny = result;
                    andMore.TresorSyncPath = tres.SyncPathNonUnc();
                    andMore.TresorPath = tres.SyncPathNonUnc();

                    result.GroupItems.Add(andMore);
                    // The loop ends after the extra entry, so the remaining activities are never
                    // converted.
                    break;
                }
                // A deleted child carries the group's UnknownCount as its ChangeCount.
                if (one.IsDeleted)
                {
                    one.ChangeCount = result.UnknownCount;
                }
                result.GroupItems.Add(one);
            }


            return result;
        }

        private RecentItemViewModel ConvertRecent(ActivityGroup group, Zenlavo.AsyncCore.ManagedWrapper.TresorId tresorId, Zenlavo.AsyncCore.ManagedWrapper.Id groupId, ActivityGroup.Types.Activity item, bool loadImage, TresorState tres)
        {
            // time is reset before the null check, so a null item leaves it at DateTime.MaxValue.
            // GetTimeFrame on that value sees a negative difference and returns JustNow.
            time = System.DateTime.MaxValue;
            if (item == null)
            {
                return null;
            }
            // The action comes from the group and the user from group.SubjectUser, so every child
            // of a group shares them; only the activity item differs.
            RecentItemViewModel recentItemViewModel = new RecentItemViewModel(tresorId, groupId, item, this, group.SubjectUser)
            {
                ActivityActionType = group.Action,
                TresorSyncPath = tres.SyncPathNonUnc(),
                TresorPath = tres.SyncPathNonUnc()
            };
            // Stores this activity's date for the caller's GetTimeFrame(this.time).
            time = item.Date.ToDateTime();
            if (loadImage)
            {
                // Image lookup is optional: ConvertRecentGroup skips it for the opener and for any
                // child past the first 100.
                recentItemViewModel.GetImageFromRelPath();
            }
            return recentItemViewModel;
        }
    }
}
