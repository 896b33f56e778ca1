/*
 * Presents a group of recent activities as one collapsible entry in a recents list. The wrapped
 * ActivityGroup supplies the date, the total and distinct counts and the header text. A separate
 * observable collection of child item view models supplies the first and second preview items, the
 * trash state and the collapsed summary text. Setters raise notifications for every derived
 * property that reads them, and changes to the collection raise the item-based ones again. The
 * toggle, left and right commands only change IsOpen, which switches AdditionalText between a
 * summary and an empty string.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel
{
    class RecentGroupViewModel : RecentItemViewModel, IRecentGroupViewModel
    {
    /// <summary>
    /// Starts as an empty group so derived properties can be read before a real group arrives;
    /// Update ignores null, so it never puts null here.
    /// </summary>
    private ActivityGroup innerActivityGroup = new ActivityGroup();
    private ActivityGroup InnerActivityGroup
    {
        get => innerActivityGroup;
        // Date, the counts and the texts are all computed from this group, so each is announced
        // here to refresh bindings after a new group is assigned.
        set
        {
            if (Equals(innerActivityGroup, value)) return;
            innerActivityGroup = value;
            this.NotifyPropertyChanged(nameof(Date));
            this.NotifyPropertyChanged(nameof(FullCount));
            this.NotifyPropertyChanged(nameof(FullText));
            this.NotifyPropertyChanged(nameof(GuiName));
            this.NotifyPropertyChanged(nameof(DifferentCount));
            this.NotifyPropertyChanged(nameof(InnerActivityGroup));
        }
    }

    public override DateTime Date => InnerActivityGroup.EndDate.ToDateTime( );
    public override String GuiName => FullText;
    /// <summary>
    /// A group counts as trashed when its first child is; a null or empty collection gives false.
    /// </summary>
    public override Boolean IsTrashed => GroupItems?.FirstOrDefault( )?.IsTrashed ?? false;
    public override Boolean IsSingleItem => false;

    public Int32 FullCount       => InnerActivityGroup.Activity?.Count ?? 0;
    public Int32 DifferentCount  => (Int32) InnerActivityGroup.DifferentObjectCount;

    private Int32 unknownCount;
    public Int32 UnknownCount
    {
        get => unknownCount;
        set
        {
            if (unknownCount == value) return;
            unknownCount = value;
            this.NotifyPropertyChanged(nameof(AdditionalText));
            this.NotifyPropertyChanged(nameof(UnknownCount));
        }
    }

    public RecentItemViewModel FirstItem  => GroupItems?.FirstOrDefault( );
    /// <summary>
    /// When GroupItems is null, the null Count makes the comparison false, so this returns null
    /// just as it does for fewer than two children.
    /// </summary>
    public RecentItemViewModel SecondItem => GroupItems?.Count > 1 ? GroupItems[ 1 ] : null;

    public ICommand LeftCommand
    {
        get => leftCommand;
        set { if (Equals(leftCommand, value)) return; leftCommand = value; this.NotifyPropertyChanged(nameof(LeftCommand)); }
    }

    public ICommand RightCommand 
    {
        get => rightCommand;
        set { if (Equals(rightCommand, value)) return; rightCommand = value;this.NotifyPropertyChanged(nameof(RightCommand)); }
    }

    public String FullText
    {
    get
    {
        // One number is shown when every activity touched a different object; for example, 3
        // objects and 5 activities selects the second format with 3 and 5.
        if (DifferentCount == FullCount) return SmartFormat.Smart.Format(Resources.RecentGroup_MoreItems, DifferentCount);
        return SmartFormat.Smart.Format(Resources.RecentGroup_MoreItemsMoreChanges, DifferentCount, FullCount);
    }
    }

    public String AdditionalText
    {
    get
    {
        // While open, the children are shown themselves, so no summary is given.
        if (IsOpen) return "";
        var toreturn = "(";
        if (UnknownCount > 0) toreturn += SmartFormat.Smart.Format(Resources.RecentGroup_MoreUnknown, UnknownCount);
        var showncount = 0;
        // This reads GroupItems without a null check, so it relies on a collection having been
        // set. For example, with UnknownCount 2 and children [A, unknown, B], the result is "("
        // plus the unknown text, ", A, B", then ", ..." because 2 shown is less than 3 children,
        // then ")".
        foreach (var item in GroupItems)
        {
            if (item.IsUnknown) continue;
            showncount++;
            // A comma is needed when the unknown-count text or an earlier name comes before this
            // one.
            if (showncount == 1 && UnknownCount > 0 || showncount > 1) toreturn += ", ";
            toreturn += CommonUtils.ShortenString(item.Name, 14, true, false);
            // At most four names are listed.
            if (showncount >= 4) break;
        }
        // This compares against all children, unknown ones included, so "..." can appear even when
        // every known name was listed.
        if (showncount < GroupItems.Count && showncount > 0) toreturn += ", ...";
        return toreturn + ")";
    }
    }

    public ICommand ToggleCommand
    {
        get => toggleCommand;
        set
        {
            if (Equals(toggleCommand, value)) return;
            toggleCommand = value;
            this.NotifyPropertyChanged(nameof(ToggleCommand));
        }
    }

    private bool isOpen;
    public bool IsOpen
    {
        get => isOpen;
        set
        {
            if (isOpen == value) return;
            isOpen = value;
            this.NotifyPropertyChanged(nameof(AdditionalText));
            this.NotifyPropertyChanged(nameof(IsOpen));
        }
    }

    private ObservableCollection<RecentItemViewModel> groupItems;
    public ObservableCollection<RecentItemViewModel> GroupItems
    {
        get => groupItems;
        set
        {
            if (Equals(groupItems, value)) return;
            groupItems = value;
            this.NotifyPropertyChanged(nameof(IsTrashed));
            this.NotifyPropertyChanged(nameof(FirstItem));
            this.NotifyPropertyChanged(nameof(SecondItem));
            this.NotifyPropertyChanged(nameof(AdditionalText));
            this.NotifyPropertyChanged(nameof(GroupItems));
        }
    }

    private ICommand leftCommand;
    private ICommand rightCommand;
    private ICommand toggleCommand;

    /// <summary>
    /// The property setter notifies only when the group differs by Equals; the extra notification
    /// is raised for InnerActivityGroup either way.
    /// </summary>
    public void Update(ActivityGroup activityGroup)
    {
        if (activityGroup == null) return;
        InnerActivityGroup = activityGroup;
        NotifyPropertyChanged(( ) => InnerActivityGroup);
    }

    /// <summary>
    /// Only the designer gets placeholder children; at run time this leaves GroupItems null and all
    /// commands unset.
    /// </summary>
    public RecentGroupViewModel()
    {
        if (App.IsDesignTime)
        {
            IsHighlighted = false;
            GroupItems    = new ObservableCollection<RecentItemViewModel>
                            {
                                new RecentItemViewModel( ),
                                new RecentItemViewModel( ),
                                new RecentItemViewModel( ),
                                new RecentItemViewModel( ),
                                new RecentItemViewModel( ),
                            };
            UnknownCount  = 0;
            IsOpen        = false;
        }
    }

    /// <summary>
    /// activityGroup.Activity[0] requires at least one activity. The collection starts empty and is
    /// subscribed before anything is added, so every later insert raises the item-based
    /// notifications.
    /// </summary>
    public RecentGroupViewModel(ActivityGroup activityGroup, TresorId tresorId, Id gid, RecentsViewModel host)
    {
        TresorId           = tresorId;
        GroupId            = gid;
        Modifier           = activityGroup.SubjectUser;
        IsHighlighted      = false;
        InnerActivityGroup = activityGroup;
        InnerActivity      = activityGroup.Activity[ 0 ];
        Host               = host;
        GroupItems         = new ObservableCollection<RecentItemViewModel>( );
        GroupItems.CollectionChanged += GroupItems_CollectionChanged;
        // The group was just assigned, so the setter returns early and only Update's own
        // InnerActivityGroup notification fires.
        Update(activityGroup);

        // Item-level actions do nothing for a group entry.
        EncryptedLinkCommand = new DelegateCommand(a=> { });
        OpenLocationCommand  = new DelegateCommand(a => { });
        OpenFileCommand      = new DelegateCommand(a => { });
        SeeVersionsCommand   = new DelegateCommand(a => { });
        LoadFileInfoCommand  = new DelegateCommand(a => { });

        // Left always closes the group and Right always opens it, while Toggle flips the current
        // state.
        ToggleCommand        = new DelegateCommand(a => this.IsOpen = !this.IsOpen);
        LeftCommand          = new DelegateCommand(a => this.IsOpen = false);
        RightCommand         = new DelegateCommand(a => this.IsOpen = true);
    }

    /// <summary>
    /// UnknownCount is a stored value and is not recomputed here; it is only announced again
    /// alongside the item-derived properties.
    /// </summary>
    private void GroupItems_CollectionChanged(Object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
        NotifyPropertyChanged(( ) => UnknownCount);
        NotifyPropertyChanged(( ) => FullCount);
        this.NotifyPropertyChanged(nameof(IsTrashed));
        this.NotifyPropertyChanged(nameof(FirstItem));
        this.NotifyPropertyChanged(nameof(SecondItem));
        this.NotifyPropertyChanged(nameof(AdditionalText));
    }
}
}
