/*
 * Holds the state behind a recent-activity list: an observable collection of recent items shown
 * through the WPF default collection view, grouped by TimeFrameValue and sorted newest first, plus
 * tresor and activity filter flags, summary counts and bound commands. Incoming ActivityGroup data
 * enters through AddOneRecent or AddRecentGroup. These convert activities into item view models,
 * stamp each with a time frame from GetTimeFrame, and drop 25 entries once the list passes 200.
 * Setters raise change notifications, and those feeding derived flags such as
 * IsLoadedAndNoResultsWithFilter also notify those flags, since the flags are computed on read.
 * Command properties are assigned from outside; only TestCommand is set here.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Zenlavo.AsyncCore.ManagedWrapper;
using Garrimex.Asyncapi.Messages;
using WinGuiV5.Converters;
using WinGuiV5.Model;
using WinGuiV5.Properties;
using WinGuiV5.Utilities;
using Path = System.IO.Path;
using ExtensionMethods = WinGuiV5.Utilities.ExtensionMethods;

namespace WinGuiV5.ViewModel {
  public class RecentsViewModel : ViewModelBase {
    /// <summary>
    /// Starting height of the tresor chooser popup, 380, until TresorChooserPopupHeight is
    /// assigned.
    /// </summary>
    private int tresorChooserPopupHeightField = 380;
    private ObservableCollection<RecentItemViewModel> recentItemsField;
    private ObservableCollection<SelectableTresorViewModel> tresorListField;
    private bool isContextMenuForOneRecentOpenField;
    private RecentItemViewModel selectedRecentItemField;
    private ICommand createLinkCommandField;
    private ICommand seeVersionsCommandField;
    private ICommand openLocationCommandField;
    private ICommand openFileCommandField;
    private ICommand openInExplorerCommandField;
    private ICommand loadFileDataCommandField;
    private ICommand testCommandField;
    private ICommand uploadSomethingCommandField;
    private bool savingFilterField;
    private bool pinnedTresorsFilterSelectedField;
    private bool onlyPinnedTresorsFilterSelectedField;
    private bool myTresorsFilterSelectedField;
    private bool onlyMyTresorsFilterSelectedField;
    private bool tresorsSharedWithMeSelectedField;
    private bool onlyTresorsSharedWithMeSelectedField;
    private bool syncedTresorFilterSelectedField;
    private bool onlySyncedTresorFilterSelectedField;
    /// <summary>
    /// FilteredTresorCount and FilteredTresorNameIfOnlyOne feed TresorsFilterText, so both setters
    /// also notify that text.
    /// </summary>
    private int filteredTresorCountField;
    private string filteredTresorNameIfOnlyOneField;
    private bool isAnyFilterActiveField;
    private ICommand updateTresorListCommandField;
    private ICommand setTresorsFilterCommandField;
    private ObservableCollection<ActivityFilterViewModel> activityFiletersField;
    private bool isAnyActivityFilterActiveField;
    private ICommand setActivityFilterCommandField;
    private bool isLoadingField;
    /// <summary>
    /// Starts true, so isLoadedAndNoResults stays false and no "no results" state shows until
    /// IsFirstLoading is cleared, even while the list is empty.
    /// </summary>
    private bool isFirstLoadingField = true;
    /// <summary>
    /// Shared scratch value: convertRecent overwrites it with the date of the activity it
    /// converted, and the add methods read it right afterwards to pick a time frame, so nothing may
    /// call convertRecent in between.
    /// </summary>
    private DateTime time;
    /// <summary>
    /// True when either the tresor filter flag or the activity filter flag is set; the two flags
    /// are kept separately and only combined here.
    /// </summary>
    private bool isAnyKindOfFilterActive => isAnyFilterActiveField || IsAnyActivityFilterActive;
    private bool isNoResults => recentItemsField.Count == 0;
    /// <summary>
    /// Empty and not loading and past the first load; for example, IsLoading false, IsFirstLoading
    /// false and zero items gives true, but the same with IsFirstLoading still true gives false.
    /// </summary>
    private bool isLoadedAndNoResults => isLoadingField == false && isFirstLoadingField == false && isNoResults;
    /// <summary>
    /// Splits the loaded-and-empty state by filter use, so the view can show a different empty
    /// message when filters may be hiding results.
    /// </summary>
    public bool IsLoadedAndNoResultsWithFilter => isAnyKindOfFilterActive && isLoadedAndNoResults;
    /// <summary>
    /// Only reports loading when there is also nothing to show, so items already in the list stay
    /// visible during a reload.
    /// </summary>
    public bool IsTruelyLoading_GUI => isLoadingField && isNoResults;

    /// <summary>
    /// True only when some filter is active, the view shows no items and the list is not truly
    /// loading; with no filter active it is always false.
    /// </summary>
    public bool IsFilterEmpty {
      get {
        if (IsAnyFilterActive || IsAnyActivityFilterActive) {
          return GuiRecentItems.IsEmpty && !IsTruelyLoading_GUI;
        }
        return false;
      }
    }

    /// <summary>
    /// Complement of IsLoadedAndNoResultsWithFilter for the same loaded-and-empty state when no
    /// tresor or activity filter is active.
    /// </summary>
    public bool IsLoadedAndNoResultsWithoutFilter => isAnyKindOfFilterActive == false && isLoadedAndNoResults;

    private uint freshRecentCountField;

    /// <summary>
    /// Az utolsó bejelentkezett user email címe.
    /// </summary>
    private string yourEmailField;

    /// <summary>
    /// Az utolsó bejelentkezett user neve.
    /// </summary>
    private string yourNameField;

    /// <summary>
    /// Creates empty collections, adds sample items only in the designer, builds the eight activity
    /// filters and sets grouping and sorting on the default view of RecentItems.
    /// </summary>
    public RecentsViewModel() {
      SelectedRecentItem = null;

      RecentItems = new ObservableCollection<RecentItemViewModel>();
      TresorList = new ObservableCollection<SelectableTresorViewModel>();

      #region Design_Mode_Test_Values
      // The designer gets 18 plain items and one group, with loading flags cleared, so the loaded
      // layout renders at design time.
      if (App.IsDesignTime) {
        TresorList = new ObservableCollection<SelectableTresorViewModel>(); 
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
        IsLoading = false;
        IsFirstLoading = false;
      }
      #endregion
      // Each of the eight actions gets a filter built with true; ActivityFilterText compares the
      // selected count against this list's count.
      ActivityFilters = new ObservableCollection<ActivityFilterViewModel>() {
        new ActivityFilterViewModel(true) {
          Activity = ActivityGroup.Types.Action.Add,
        },
        new ActivityFilterViewModel(true) {
          Activity = ActivityGroup.Types.Action.Edit,
        },
        new ActivityFilterViewModel(true) {
          Activity = ActivityGroup.Types.Action.Move,
        },
        new ActivityFilterViewModel(true) {
          Activity = ActivityGroup.Types.Action.Copy,
        },
        new ActivityFilterViewModel(true) {
          Activity = ActivityGroup.Types.Action.Rename,
        },
        new ActivityFilterViewModel(true) {
          Activity = ActivityGroup.Types.Action.Remove,
        },
        new ActivityFilterViewModel(true) {
          Activity = ActivityGroup.Types.Action.Invitationreply,
        },
        new ActivityFilterViewModel(true) {
          Activity = ActivityGroup.Types.Action.Invitation,
        },
      };
      // The default view is shared per collection, so these group and sort descriptions apply
      // wherever RecentItems is bound through its default view.
      CollectionView activeCollectionView = (CollectionView)CollectionViewSource.GetDefaultView(RecentItems);
      activeCollectionView?.GroupDescriptions?.Add(new PropertyGroupDescription("TimeFrameValue", new LocalizedEnumConverter()));
      activeCollectionView?.SortDescriptions.Add(new SortDescription("Timestamp", ListSortDirection.Descending));
      freshRecentCountField = 0;

      TestCommand = new DelegateCommand((a) => {

      });
    }

    public ObservableCollection<RecentItemViewModel> RecentItems {
      get { return recentItemsField; }
      // Swapping the whole collection changes every count and derived flag, so the setter notifies
      // all of them; adding to or removing from the existing collection does not raise these
      // notifications.
      set {
        if (Equals(recentItemsField, value))
          return;
        recentItemsField = value;
        NotifyPropertyChanged("GuiRecentItems");
        NotifyPropertyChanged("IsFilterEmpty");
        NotifyPropertyChanged("isNoResults");
        NotifyPropertyChanged("isLoadedAndNoResults");
        NotifyPropertyChanged("IsLoadedAndNoResultsWithFilter");
        NotifyPropertyChanged("IsLoadedAndNoResultsWithoutFilter");
        NotifyPropertyChanged("IsTruelyLoading_GUI");
        NotifyPropertyChanged("OperationsCount");
        NotifyPropertyChanged("Operations_GUI");
        NotifyPropertyChanged("FilesAddedCount");
        NotifyPropertyChanged("FilesAdded_GUI");
        NotifyPropertyChanged("FilesEditedCount");
        NotifyPropertyChanged("FilesEdited_GUI");
        NotifyPropertyChanged("FilesRemovedCount");
        NotifyPropertyChanged("FilesRemoved_GUI");
        NotifyPropertyChanged("FilesRenamedCount");
        NotifyPropertyChanged("FilesRenamed_GUI");
        NotifyPropertyChanged("FilesMovedCount");
        NotifyPropertyChanged("FilesMoved_GUI");
        NotifyPropertyChanged("FilesCopiedCount");
        NotifyPropertyChanged("FilesCopied_GUI");
        NotifyPropertyChanged("RecentItems");
      }
    }

    public ObservableCollection<SelectableTresorViewModel> TresorList {
      get {
        return tresorListField;
      }

      set {
        if (Equals(tresorListField, value))
          return;

        tresorListField = value;
        NotifyPropertyChanged("TresorList");
      }
    }

    /// <summary>
    /// Each read clears and re-adds the TimeFrameValue grouping and the descending Timestamp sort
    /// on the default view, so reading it resets any other group or sort descriptions placed on
    /// that view.
    /// </summary>
    public ICollectionView GuiRecentItems {
      get {

        CollectionView activeCollectionView = (CollectionView)CollectionViewSource.GetDefaultView(RecentItems);
        activeCollectionView?.GroupDescriptions.Clear();

        activeCollectionView?.GroupDescriptions.Add(
         new PropertyGroupDescription("TimeFrameValue", new LocalizedEnumConverter()));

        activeCollectionView?.SortDescriptions.Clear();
        activeCollectionView?.SortDescriptions.Add(new SortDescription("Timestamp", ListSortDirection.Descending));

        return activeCollectionView;
      }
    }
    /// <summary>
    /// Re-sorts and re-groups the default view after items change their TimeFrameValue or
    /// Timestamp, then notifies GuiRecentItems so bindings re-read it.
    /// </summary>
    public void RefreshView() {
      // While a context menu for a single item is open, the refresh is skipped entirely, and the
      // view keeps its current order.
      if (IsContextMenuForOneRecentOpen) {
        return;
      }
      var aView = CollectionViewSource.GetDefaultView(RecentItems);
      aView?.Refresh();
      NotifyPropertyChanged("GuiRecentItems");
    }

    public bool IsContextMenuForOneRecentOpen {
      get {
        return isContextMenuForOneRecentOpenField;
      }

      set {
        if (isContextMenuForOneRecentOpenField == value)
          return;
        isContextMenuForOneRecentOpenField = value;
        NotifyPropertyChanged("IsContextMenuForOneRecentOpen");
      }
    }

    public RecentItemViewModel SelectedRecentItem {
      get {
        return selectedRecentItemField;
      }

      set {
        if (Equals(selectedRecentItemField, value))
          return;
        selectedRecentItemField = value;
        NotifyPropertyChanged("SelectedRecentItem");
      }
    }

    public ICommand CreateLinkCommand {
      get {
        return createLinkCommandField;
      }

      set {
        if (Equals(createLinkCommandField, value))
          return;

        createLinkCommandField = value;
        NotifyPropertyChanged("CreateLinkCommand");
      }
    }

    public ICommand SeeVersionsCommand {
      get {
        return seeVersionsCommandField;
      }

      set {
        if (Equals(seeVersionsCommandField, value))
          return;

        seeVersionsCommandField = value;
        NotifyPropertyChanged("SeeVersionsCommand");
      }
    }

    public ICommand OpenLocationCommand {
      get {
        return openLocationCommandField;
      }

      set {
        if (Equals(openLocationCommandField, value))
          return;

        openLocationCommandField = value;
        NotifyPropertyChanged("OpenLocationCommand");
      }
    }

    public ICommand OpenFileCommand {
      get {
        return openFileCommandField;
      }

      set {
        if (Equals(openFileCommandField, value))
          return;

        openFileCommandField = value;
        NotifyPropertyChanged("OpenFileCommand");
      }
    }

    public ICommand OpenInExplorerCommand {
      get {
        return openInExplorerCommandField;
      }

      set {
        if (Equals(openInExplorerCommandField, value))
          return;

        openInExplorerCommandField = value;
        NotifyPropertyChanged("OpenInExplorerCommand");
      }
    }

    public ICommand LoadFileDataCommand {
      get {
        return loadFileDataCommandField;
      }

      set {
        if (Equals(loadFileDataCommandField, value))
          return;

        loadFileDataCommandField = value;
        NotifyPropertyChanged("LoadFileDataCommand");
      }
    }

    public ICommand TestCommand {
      get {
        return testCommandField;
      }

      set {
        if (Equals(testCommandField, value))
          return;

        testCommandField = value;
        NotifyPropertyChanged("TestCommand");
      }
    }

    public ICommand UploadSomethingCommand {
      get {
        return uploadSomethingCommandField;
      }

      set {
        if (Equals(uploadSomethingCommandField, value))
          return;

        uploadSomethingCommandField = value;
        NotifyPropertyChanged("UploadSomethingCommand");
      }
    }

    public bool SavingFilter {
      get {
        return savingFilterField;
      }

      set {
        if (savingFilterField == value)
          return;
        savingFilterField = value;
        NotifyPropertyChanged("SavingFilter");
      }
    }

    public bool PinnedTresorsFilterSelected {
      get {
        return pinnedTresorsFilterSelectedField;
      }

      set {
        if (pinnedTresorsFilterSelectedField == value)
          return;
        pinnedTresorsFilterSelectedField = value;
        NotifyPropertyChanged("PinnedTresorsFilterSelected");
      }
    }

    public bool OnlyPinnedTresorsFilterSelected {
      get {
        return onlyPinnedTresorsFilterSelectedField;
      }

      set {
        if (onlyPinnedTresorsFilterSelectedField == value)
          return;
        onlyPinnedTresorsFilterSelectedField = value;
        NotifyPropertyChanged("OnlyPinnedTresorsFilterSelected");
      }
    }

    public bool MyTresorsFilterSelected {
      get {
        return myTresorsFilterSelectedField;
      }

      set {
        if (myTresorsFilterSelectedField == value)
          return;
        myTresorsFilterSelectedField = value;
        NotifyPropertyChanged("MyTresorsFilterSelected");
      }
    }

    public bool OnlyMyTresorsFilterSelected {
      get {
        return onlyMyTresorsFilterSelectedField;
      }

      set {
        if (onlyMyTresorsFilterSelectedField == value)
          return;
        onlyMyTresorsFilterSelectedField = value;
        NotifyPropertyChanged("OnlyMyTresorsFilterSelected");
      }
    }

    public bool TresorsSharedWithMeSelected {
      get {
        return tresorsSharedWithMeSelectedField;
      }

      set {
        if (tresorsSharedWithMeSelectedField == value)
          return;
        tresorsSharedWithMeSelectedField = value;
        NotifyPropertyChanged("TresorsSharedWithMeSelected");
      }
    }

    public bool OnlyTresorsSharedWithMeSelected {
      get {
        return onlyTresorsSharedWithMeSelectedField;
      }

      set {
        if (onlyTresorsSharedWithMeSelectedField == value)
          return;
        onlyTresorsSharedWithMeSelectedField = value;
        NotifyPropertyChanged("OnlyTresorsSharedWithMeSelected");
      }
    }

    public bool SyncedTresorsSelected {
      get {
        return syncedTresorFilterSelectedField;
      }

      set {
        if (syncedTresorFilterSelectedField == value)
          return;
        syncedTresorFilterSelectedField = value;
        NotifyPropertyChanged("SyncedTresorsSelected");
      }
    }

    public bool OnlySyncedTresorsSelected {
      get {
        return onlySyncedTresorFilterSelectedField;
      }

      set {
        if (onlySyncedTresorFilterSelectedField == value)
          return;
        onlySyncedTresorFilterSelectedField = value;
        NotifyPropertyChanged("OnlySyncedTresorsSelected");
      }
    }

    /// <summary>
    /// Setting this also notifies TresorsFilterText, which shows the count when more than one
    /// tresor is filtered and no single name is set.
    /// </summary>
    public int FilteredTresorCount {
      get {
        return filteredTresorCountField;
      }

      set {
        if (filteredTresorCountField == value)
          return;
        filteredTresorCountField = value;
        NotifyPropertyChanged("TresorsFilterText");
        NotifyPropertyChanged("FilteredTresorCount");
      }
    }

    public string FilteredTresorNameIfOnlyOne {
      get {
        return filteredTresorNameIfOnlyOneField;
      }
      set {
        if (string.Equals(filteredTresorNameIfOnlyOneField, value, StringComparison.Ordinal))
          return;
        filteredTresorNameIfOnlyOneField = value;
        NotifyPropertyChanged("TresorsFilterText");
        NotifyPropertyChanged("FilteredTresorNameIfOnlyOne");
      }
    }

    /// <summary>
    /// Changing the tresor filter flag alters the filter text and every derived empty-state flag,
    /// so all are notified before the property itself.
    /// </summary>
    public bool IsAnyFilterActive {
      get {
        return isAnyFilterActiveField;
      }
      set {
        if (isAnyFilterActiveField == value)
          return;
        isAnyFilterActiveField = value;
        NotifyPropertyChanged("TresorsFilterText");
        NotifyPropertyChanged("isAnyKindOfFilterActive");
        NotifyPropertyChanged("IsLoadedAndNoResultsWithFilter");
        NotifyPropertyChanged("IsLoadedAndNoResultsWithoutFilter");
        NotifyPropertyChanged("IsFilterEmpty");

        NotifyPropertyChanged("IsAnyFilterActive");
      }
    }

    public ICommand UpdateTresorListCommand {
      get {
        return updateTresorListCommandField;
      }

      set {
        if (Equals(updateTresorListCommandField, value))
          return;

        updateTresorListCommandField = value;
        NotifyPropertyChanged("UpdateTresorListCommand");
      }
    }

    /// <summary>
    /// Runs UpdateTresorListCommand with a null parameter; the command must have been assigned
    /// first.
    /// </summary>
    internal void UpdateTresorList() {
      UpdateTresorListCommand.Execute(null);
    }

    public ICommand SetTresorsFilterCommand {
      get {
        return setTresorsFilterCommandField;
      }

      set {
        if (Equals(setTresorsFilterCommandField, value))
          return;

        setTresorsFilterCommandField = value;
        NotifyPropertyChanged("SetTresorsFilterCommand");
      }
    }

    /// <summary>
    /// Runs SetTresorsFilterCommand with a null parameter; as with UpdateTresorList, the command
    /// must already be assigned.
    /// </summary>
    internal void SetTresorsFilter() {
      SetTresorsFilterCommand.Execute(null);
    }

    public int TresorChooserPopupHeight {
      get {
        return tresorChooserPopupHeightField;
      }
      set {
        if (tresorChooserPopupHeightField == value)
          return;
        tresorChooserPopupHeightField = value;
        NotifyPropertyChanged("TresorChooserPopupHeight");
      }
    }

    public bool IsFilterAvailable {
      get { return true; }
    }

    /// <summary>
    /// Ha csak egy van kiválaszva akkor annak a nevét mutatjuk 
    /// Ha mindegyik is ki van választva akkor azt mmondjuk hogy "All tresors"
    /// </summary>
    public string TresorsFilterText {
      // With no tresor filter it shows the all-tresors text; otherwise a non-empty single name
      // wins, and only when the name is null or empty is the count formatted into the multi-tresor
      // text.
      get {
        if (IsAnyFilterActive == false) {
          return Properties.Resources.RecentsFilter_AllTresorsActive;
        } else {
          if (!string.IsNullOrEmpty(FilteredTresorNameIfOnlyOne))
            return FilteredTresorNameIfOnlyOne;
          else {
            return SmartFormat.Smart.Format(Properties.Resources.RecentsFilter_MoreTresorsFiltered, FilteredTresorCount);
          }
        }
      }
    }

    public ObservableCollection<ActivityFilterViewModel> ActivityFilters {
      get {
        return activityFiletersField;
      }

      set {
        if (Equals(activityFiletersField, value))
          return;
        activityFiletersField = value;
        NotifyPropertyChanged("ActivityFilterText");
        NotifyPropertyChanged("ActivityFilters");
      }
    }

    public bool IsAnyActivityFilterActive {
      get {
        return isAnyActivityFilterActiveField;
      }

      set {
        if (isAnyActivityFilterActiveField == value)
          return;
        isAnyActivityFilterActiveField = value;
        NotifyPropertyChanged("isAnyKindOfFilterActive");
        NotifyPropertyChanged("IsLoadedAndNoResultsWithFilter");
        NotifyPropertyChanged("IsLoadedAndNoResultsWithoutFilter");
        NotifyPropertyChanged("IsFilterEmpty");
        NotifyPropertyChanged("IsAnyActivityFilterActive");
      }
    }

    public ICommand SetActivityFilterCommand {
      get {
        return setActivityFilterCommandField;
      }

      set {
        if (Equals(setActivityFilterCommandField, value))
          return;

        setActivityFilterCommandField = value;
        NotifyPropertyChanged("SetActivityFilterCommand");
      }
    }

    public string ActivityFilterText {
      get {
        // Counts selected filters; with all eight selected it shows the all-activity text, with
        // one it shows that activity's name in lower case, and otherwise the count, for example 3,
        // goes into the some-activity text, which is also the case used when none are selected.
        int selectedItemsCount = ActivityFilters.Count(x => x.IsSelected);

        if (selectedItemsCount == ActivityFilters.Count) {
          return Resources.Recents_ActivityFilter_AllActivity;
        } else if (selectedItemsCount == 1) {
          ActivityFilterViewModel selectedActivity = ActivityFilters.First(x => x.IsSelected);
          return SmartFormat.Smart.Format(Properties.Resources.Recents_ActivityFilter_OnlyOneActivity,
            selectedActivity.Activity_GUI.ToLower());
        } else {
          return SmartFormat.Smart.Format(Properties.Resources.Recents_ActivityFilter_SomeActivity, selectedItemsCount);
        }
      }
    }

    /// <summary>
    /// ActivityFilterText is computed, so whoever changes a filter's selection calls this to make
    /// bindings re-read it.
    /// </summary>
    public void UpdateActivityFilterTextText() {
      NotifyPropertyChanged(() => ActivityFilterText);
    }

    /// <summary>
    /// Loading affects the empty-state flags, IsTruelyLoading_GUI and IsFilterEmpty, so all are
    /// notified along with IsLoading.
    /// </summary>
    public bool IsLoading {
      get {
        return isLoadingField;
      }

      set {
        if (isLoadingField == value)
          return;
        isLoadingField = value;
        NotifyPropertyChanged("isLoadedAndNoResults");
        NotifyPropertyChanged("IsLoadedAndNoResultsWithFilter");
        NotifyPropertyChanged("IsLoadedAndNoResultsWithoutFilter");
        NotifyPropertyChanged("IsTruelyLoading_GUI");
        NotifyPropertyChanged("IsFilterEmpty");
        NotifyPropertyChanged("IsLoading");
      }
    }

    /// <summary>
    /// Clearing the first-load flag lets the loaded-and-empty flags become true for the first time.
    /// </summary>
    public bool IsFirstLoading {
      get {
        return isFirstLoadingField;
      }

      set {
        if (isFirstLoadingField == value)
          return;
        isFirstLoadingField = value;
        NotifyPropertyChanged("isLoadedAndNoResults");
        NotifyPropertyChanged("IsLoadedAndNoResultsWithFilter");
        NotifyPropertyChanged("IsLoadedAndNoResultsWithoutFilter");
        NotifyPropertyChanged("IsFirstLoading");
      }
    }

    /// <summary>
    /// Unsigned counter set to 0 by the constructor; this class only stores and notifies it.
    /// </summary>
    public uint FreshRecentCount {
      get {
        return freshRecentCountField;
      }

      set {
        if (freshRecentCountField == value)
          return;
        freshRecentCountField = value;
        NotifyPropertyChanged("FreshRecentCount");
      }
    }

    public string YourEmail {
      get { return yourEmailField; }
      set {
        if (string.Equals(yourEmailField, value, StringComparison.Ordinal))
          return;
        yourEmailField = value;
        NotifyPropertyChanged("YourEmail");
      }
    }

    public string YourName {

      get { return yourNameField; }
      set {
        if (string.Equals(yourNameField, value, StringComparison.Ordinal))
          return;
        yourNameField = value;
        NotifyPropertyChanged("YourName");
      }
    }

    /// <summary>
    /// These texts format counts computed on each read; they are notified when RecentItems is
    /// replaced, not when items are added to the existing collection.
    /// </summary>
    public string Operations_GUI {
      get {
        return SmartFormat.Smart.Format(Properties.Resources.Recents_Global_OperationCount, OperationsCount);
      }
    }

    public string FilesAdded_GUI {
      get {
        return SmartFormat.Smart.Format(Properties.Resources.Recents_Global_FilesAdded, FilesAddedCount);
      }
    }

    public string FilesEdited_GUI {
      get {
        return SmartFormat.Smart.Format(Properties.Resources.Recents_Global_FilesEdited, FilesEditedCount);
      }
    }
    public string FilesRemoved_GUI {
      get {
        return SmartFormat.Smart.Format(Properties.Resources.Recents_Global_FilesRemoved, FilesRemovedCount);
      }
    }
    public string FilesRenamed_GUI {
      get {
        return SmartFormat.Smart.Format(Properties.Resources.Recents_Global_FilesRenamed, FilesRenamedCount);
      }
    }
    public string FilesMoved_GUI {
      get {
        return SmartFormat.Smart.Format(Properties.Resources.Recents_Global_FilesMoved, FilesMovedCount);
      }
    }
    public string FilesCopied_GUI {
      get {
        return SmartFormat.Smart.Format(Properties.Resources.Recents_Global_FilesCopied, FilesCopiedCount);
      }
    }

    /// <summary>
    /// Counts every entry, so a group counts as one operation, whatever the number of files in it.
    /// </summary>
    public int OperationsCount => RecentItems.Count;

    /// <summary>
    /// Each count scans the whole list for one action type; for example, a list with two Add
    /// entries and one Edit gives 2 here and 1 for FilesEditedCount.
    /// </summary>
    public int FilesAddedCount {
      get {
        return RecentItems.Count(x => (x.ActivityActionType == ActivityGroup.Types.Action.Add));
      }
    }

    public int FilesEditedCount {
      get {
        return RecentItems.Count(x => (x.ActivityActionType == ActivityGroup.Types.Action.Edit));
      }
    }

    public int FilesRemovedCount {
      get {
        return RecentItems.Count(x => (x.ActivityActionType == ActivityGroup.Types.Action.Remove));
      }
    }
    public int FilesRenamedCount {
      get {
        return RecentItems.Count(x => (x.ActivityActionType == ActivityGroup.Types.Action.Rename));
      }
    }
    public int FilesMovedCount {
      get {
        return RecentItems.Count(x => (x.ActivityActionType == ActivityGroup.Types.Action.Move));
      }
    }
    public int FilesCopiedCount {
      get {
        return RecentItems.Count(x => (x.ActivityActionType == ActivityGroup.Types.Action.Copy));
      }
    }

    #region Recency

    /// <summary>
    /// Converts the group's first activity into one item with its image loaded, copies the tresor
    /// details onto it and appends it to the list; resolved groups keep their change count on the
    /// item.
    /// </summary>
    public void AddOneRecent(ActivityGroup item, Id GroupId, TresorId tresorId, string tresorName, string tresorPath, bool isResolvedGroup, int resolvedGroupCount) {
      bool wasEmpty = RecentItems.Count == 0;
      // First of the group's activities becomes the item; this call also sets time to that
      // activity's date, which the TimeFrameValue line below relies on.
      RecentItemViewModel convertedItem = convertRecent(item, GroupId, item.Activity.First(), true, tresorPath);

      convertedItem.TresorId = tresorId;
      convertedItem.TresorName = tresorName;
      convertedItem.TresorPath = tresorPath;
      // An item counts as synced when it has a non-empty local tresor path; null or empty means
      // not synced.
      convertedItem.IsSynced = string.IsNullOrEmpty(tresorPath) == false;
      convertedItem.TimeFrameValue = GetTimeFrame(time);

      if (isResolvedGroup) {
        convertedItem.IsResolvedOneItemGroup = true;
        convertedItem.ChangeCount = resolvedGroupCount;
      }

      // An InvalidOperationException from Add is caught and ignored, so the item is dropped and
      // the method goes on to the size check.
      try {
        RecentItems.Add(convertedItem);
      } catch (InvalidOperationException) {
      }

      // The list is capped near 200: the 201st addition removes 25 entries, leaving 176.
      if (RecentItems.Count > 200) {
        removeSomeFromRecentItems();
      }

      // Only the empty-to-non-empty transition needs these notifications, because the empty-state
      // flags read the count and adding an item does not notify them otherwise.
      if (wasEmpty && RecentItems.Count > 0) {
        NotifyPropertyChanged(() => IsLoadedAndNoResultsWithoutFilter);
        NotifyPropertyChanged(() => IsLoadedAndNoResultsWithFilter);
      }
    }

    /// <summary>
    /// Builds a group item with its child items through convertRecentGroup, copies tresor details
    /// onto it and appends it, trimming and notifying like AddOneRecent.
    /// </summary>
    public void AddRecentGroup(ActivityGroup item, Id GroupId, TresorId tresorId, string tresorName, string tresorPath) {
      bool wasEmpty = RecentItems.Count == 0;
      RecentGroupViewModel convertedItem = convertRecentGroup(item, GroupId, tresorId, tresorName, tresorPath);

      convertedItem.TresorId = tresorId;
      convertedItem.TresorName = tresorName;
      convertedItem.TresorPath = tresorPath;
      convertedItem.IsSynced = string.IsNullOrEmpty(tresorPath) == false;
      // Here time holds the date of the last activity convertRecentGroup converted, since that
      // method calls convertRecent once per child and each call overwrites time.
      convertedItem.TimeFrameValue = GetTimeFrame(time);

      RecentItems.Add(convertedItem);

      if (RecentItems.Count > 200) {
        removeSomeFromRecentItems();
      }

      if (wasEmpty && RecentItems.Count > 0) {
        NotifyPropertyChanged(() => IsLoadedAndNoResultsWithoutFilter);
        NotifyPropertyChanged(() => IsLoadedAndNoResultsWithFilter);
      }
    }

    /// <summary>
    /// Removes at most one entry, the first whose GroupId equals the given id; if no entry matches,
    /// nothing changes.
    /// </summary>
    public void DeleteOneRecent(Id id) {
      bool notEmpty = RecentItems.Count != 0;
      for (int i = 0; i < RecentItems.Count; i++) {
        // The loop stops right after RemoveAt, so the shifted indexes after the removal are never
        // visited.
        if (RecentItems[i].GroupId == id) {
          RecentItems.RemoveAt(i);
          break;
        }
      }

      // Mirrors the add methods: notifies the empty-state flags only when this removal emptied a
      // list that had items.
      if (notEmpty && RecentItems.Count == 0) {
        NotifyPropertyChanged(() => IsLoadedAndNoResultsWithoutFilter);
        NotifyPropertyChanged(() => IsLoadedAndNoResultsWithFilter);
      }
    }

    /// <summary>
    /// Removes 25 entries taken from the end of the default view's sorted order, which is newest
    /// first by Timestamp, so the oldest entries go first.
    /// </summary>
    private void removeSomeFromRecentItems() {
      bool notEmpty = RecentItems.Count != 0;
      // Items are collected from the view into a separate list before removing, because removing
      // from RecentItems while enumerating its view would change what is being enumerated.
      List<RecentItemViewModel> reversedItems = CollectionViewSource.GetDefaultView(RecentItems).OfType<RecentItemViewModel>().ToList();
      reversedItems.Reverse();
      // Take(25) removes fewer when fewer exist; with 10 items all 10 go and the empty-state flags
      // are notified.
      foreach (var item in reversedItems.Take(25)) {
        RecentItems.Remove(item);
      }

      if (notEmpty && RecentItems.Count == 0) {
        NotifyPropertyChanged(() => IsLoadedAndNoResultsWithoutFilter);
        NotifyPropertyChanged(() => IsLoadedAndNoResultsWithFilter);
      }
    }

    /// <summary>
    /// Recomputes each item's time frame from its own Timestamp, so entries move from Just now to
    /// Today and later buckets as time passes; it refreshes their texts and re-groups the view only
    /// if a frame changed.
    /// </summary>
    public void UpdateTimeFrames() {
      bool refreshiFlag = false;
      foreach (var item in RecentItems) {
        var oldTimeFrame = item.TimeFrameValue;
        // Items without a timestamp are put in LastMonth.
        if (item.Timestamp != null) {
          item.TimeFrameValue = GetTimeFrame(item.Timestamp.Value);
        } else {
          item.TimeFrameValue = TimeFrame.LastMonth;
        }
        if (oldTimeFrame != item.TimeFrameValue) {
          refreshiFlag = true;
        }
        item.RefreshTexting();
      }
      // Refreshing only on change avoids re-sorting the view when no item moved between groups.
      if (refreshiFlag) {
        RefreshView();
      }
      NotifyPropertyChanged("IsFirstLoading");
      NotifyPropertyChanged("IsFinishedLoading");
      NotifyPropertyChanged("IsLoadedAndNoResults");
    }

    /// <summary>
    /// Buckets a date relative to the current local time; the order of checks matters because the
    /// five-minute test comes before any calendar test.
    /// </summary>
    public static TimeFrame GetTimeFrame(DateTime date) {
      var now = DateTime.Now;
      var difference = now - date;
      // A date five minutes old or less, or any date in the future, since the difference is then
      // negative, gives JustNow.
      if (difference.TotalMinutes <= 5)
        return TimeFrame.JustNow;
      // Same year and month but another day: for now on Wednesday the 10th, Monday the 8th gives
      // ThisWeek, since Wednesday (3) is after Monday (1) and 2 days is under 7.
      if (now.Year == date.Year) {
        if (now.Month == date.Month) {
          if (now.Day == date.Day)
            return TimeFrame.Today;
          // DayOfWeek runs from Sunday (0) to Saturday (6), so a week starts on Sunday; with now
          // on Wednesday the 10th, Saturday the 6th gives ThisMonth.
          if ((int)now.DayOfWeek > (int)date.DayOfWeek && difference.Days < 7)
            return TimeFrame.ThisWeek;
          return TimeFrame.ThisMonth;
        }
        // Any earlier month of the same year, even several months back, gives LastMonth.
        return TimeFrame.LastMonth;
      }
      // A different year gives Older even when only a day apart, for example 31 December seen on 1
      // January.
      return TimeFrame.Older;
    }

    /// <summary>
    /// Builds a group view model whose children are the group's activities made distinct by
    /// RecentItemNameComparer; at most 100 children are kept, plus one disabled "and more" entry
    /// when the limit is hit.
    /// </summary>
    private RecentGroupViewModel convertRecentGroup(ActivityGroup group, Id GroupId, TresorId tresorId, string tresorName, string tresorPath) {
      if (group.Activity == null)
        return null;

      // Converting the first activity, without loading its image, supplies the action type given
      // to the group.
      var firstActivity = convertRecent(group, GroupId, group.Activity.First(), false, tresorPath);
      var convertedItem = new RecentGroupViewModel(group, GroupId, this) { ActivityActionType = firstActivity.ActivityActionType, TresorId = tresorId, TresorName = tresorName, TresorSyncPath = tresorPath, TresorPath = tresorPath };
      int i = 0;

      // Distinct is evaluated lazily, so each enumeration of it, including distinct.First() below,
      // runs the comparer over the activities again.
      var distinct = group.Activity.Distinct(new RecentItemNameComparer());

      // Counts activities with a null or empty ObjectPath across all activities, not just the
      // distinct ones; deleted children later take this count.
      convertedItem.UnknownCount = group.Activity.Count((x) => string.IsNullOrEmpty(x.ObjectPath));
      foreach (var recentItem in distinct) {
        // The first 100 children load their images; the 101st is still converted but only triggers
        // the "and more" entry.
        var resultItem = convertRecent(group, GroupId, recentItem, i < 100, tresorPath);
        resultItem.TresorId = convertedItem.TresorId;
        resultItem.TresorName = convertedItem.TresorName;
        resultItem.TresorPath = convertedItem.TresorPath;
        resultItem.IsSynced = string.IsNullOrEmpty(convertedItem.TresorPath) == false;
        resultItem.ChildRecent = true;
        resultItem.HostIfAny = convertedItem;
        resultItem.IsGroupChild = true;

        // i counts children already added; when it reaches 100, the next distinct activity ends
        // the loop after the extra entry is added.
        if (i++ < 100) {
          resultItem.IsInTop = true;
        } else {
          // create the "x more items" item :(
          int andMore = group.Activity.Count - 100;
          // The extra entry is built from a new empty activity that only carries the first
          // distinct activity's date; its name shows the total activity count minus 100, for
          // example 30 for a group of 130 activities.
          ActivityGroup.Types.Activity fake = new ActivityGroup.Types.Activity();
          fake.Date = distinct.First().Date;
          RecentItemViewModel end = new RecentItemViewModel(fake, new Id()
            , this, new User()) {
              Name = SmartFormat.Smart.Format(Resources.RecentItem_AndMore, andMore),
              IsEnabled = false,
              ChildRecent = true,
              HostIfAny = convertedItem,
              TresorSyncPath = tresorPath,
              TresorPath = tresorPath
            };
          convertedItem.GroupItems.Add(end);
          break;
        }
        // A deleted child shows the group's count of activities without a path as its change
        // count.
        if (resultItem.IsDeleted) {
          resultItem.ChangeCount = convertedItem.UnknownCount;
        }
        convertedItem.GroupItems.Add(resultItem);
      }
      return convertedItem;
    }

    /// <summary>
    /// Wraps one activity in an item view model with the group's action and subject user, records
    /// its date in the shared time field, and loads the image only when asked.
    /// </summary>
    private RecentItemViewModel convertRecent(ActivityGroup group, Id GroupId, ActivityGroup.Types.Activity item, bool loadImage, string tresorPath) {
      // time is reset to DateTime.MaxValue before the null check, so a null item leaves that value
      // behind for the caller.
      time = DateTime.MaxValue;
      if (item == null)
        return null;
      var convertedItem = new RecentItemViewModel(item, GroupId, this, group.SubjectUser) { ActivityActionType = group.Action, TresorSyncPath = tresorPath, TresorPath = tresorPath };
      // The item's date is converted to a DateTime here; the add methods then turn it into a time
      // frame with GetTimeFrame.
      time = ExtensionMethods.ToDateTime(item.Date);

      // Image loading is skipped for helper conversions and for group children past the first 100.
      if (loadImage)
        convertedItem.GetImageFromRelPath();
      return convertedItem;
    }

    #endregion
  }
}
