/*
 * Wraps a tresor state record as a bindable list entry. The protected TresorStateItem holds the
 * record, and most read-only properties (state, permissions, trash size, name, path) are derived
 * from it, so replacing the record raises change notifications for all of them. Each context-menu
 * command built in initializeCommands forwards to the matching command on the host
 * TresorsViewModel, passing this item, so an item needs a non-null Host when a command runs.
 * Selection is also coordinated through the host. CompareTo and OwnerBasedCommonTresorViewModel
 * order mixed lists of tresors and file search results, and FiredOrDeletedTresorViewModel is a
 * concrete variant with its own leave and support commands.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Input;
using SmartFormat;
using Garrimex.Asyncapi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model;
using WinGuiV5.Utilities;
using TresorId = Zenlavo.AsyncCore.ManagedWrapper.TresorId;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Base for every entry shown in the tresor list. Subclasses supply TresorVmType, IconType_GUI,
    /// UpdateInnerItem and Dispose, and GetContentType fulfils ISelectedContentOperator from the
    /// runtime type.
    /// </summary>
    public abstract class CommonTresorViewModel : ViewModelBase, IComparable<CommonTresorViewModel>, IDisposable, ISelectedContentOperator
    {
        /// <summary>
        /// Backing record, set first by a constructor and later replaced by subclasses through
        /// UpdateInnerItem.
        /// </summary>
        private TresorState tresorStateItem;

        protected TresorState TresorStateItem
        {
            get { return tresorStateItem; }
            set
            {
                // Assigning a record that Equals the current one raises nothing. The list below
                // must name every property whose getter reads TresorStateItem, or bindings to that
                // property go stale after an update.
                if (Equals(tresorStateItem, value))
                {
                    return;
                }
                tresorStateItem = value;
                NotifyPropertyChanged(() => State);
                NotifyPropertyChanged(() => CanBeRemoved);
                NotifyPropertyChanged(() => CanBeLeft);
                NotifyPropertyChanged(() => CanEmptyTrash);
                NotifyPropertyChanged(() => TrashSize);
                NotifyPropertyChanged(() => EmptyTrashHeader);
                NotifyPropertyChanged(() => IsTrashEmpty);
                NotifyPropertyChanged(() => YourTresor);
                NotifyPropertyChanged(() => ContainerId);
                NotifyPropertyChanged(() => Name);
                NotifyPropertyChanged(() => Path);
                NotifyPropertyChanged(() => TresorStateItem);
            }
        }

        /// <summary>
        /// Each command property below is assigned once in initializeCommands, and its setter skips
        /// notification when the same instance is assigned again.
        /// </summary>
        private ICommand shareTresorCommand;

        public ICommand ShareTresorCommand
        {
            get { return shareTresorCommand; }
            set
            {
                if (Equals(shareTresorCommand, value))
                {
                    return;
                }
                shareTresorCommand = value;
                NotifyPropertyChanged(() => ShareTresorCommand);
            }
        }
        private ICommand shareTresorTrueCommand;

        public ICommand ShareTresorTrueCommand
        {
            get { return shareTresorTrueCommand; }
            set
            {
                if (Equals(shareTresorTrueCommand, value))
                {
                    return;
                }
                shareTresorTrueCommand = value;
                NotifyPropertyChanged(() => ShareTresorTrueCommand);
            }
        }
        private ICommand inviteMembersCommand;

        public ICommand InviteMembersCommand
        {
            get { return inviteMembersCommand; }
            set
            {
                if (Equals(inviteMembersCommand, value))
                {
                    return;
                }
                inviteMembersCommand = value;
                NotifyPropertyChanged(() => InviteMembersCommand);
            }
        }
        private ICommand shareTresorGetLinkCommand;

        public ICommand ShareTresorGetLinkCommand
        {
            get { return shareTresorGetLinkCommand; }
            set
            {
                if (Equals(shareTresorGetLinkCommand, value))
                {
                    return;
                }
                shareTresorGetLinkCommand = value;
                NotifyPropertyChanged(() => ShareTresorGetLinkCommand);
            }
        }
        private ICommand activityWallCommand;

        public ICommand ActivityWallCommand
        {
            get { return activityWallCommand; }
            set
            {
                if (Equals(activityWallCommand, value))
                {
                    return;
                }
                activityWallCommand = value;
                NotifyPropertyChanged(() => ActivityWallCommand);
            }
        }
        private ICommand cloudBrowserCommand;

        public ICommand CloudBrowserCommand
        {
            get { return cloudBrowserCommand; }
            set
            {
                if (Equals(cloudBrowserCommand, value))
                {
                    return;
                }
                cloudBrowserCommand = value;
                NotifyPropertyChanged(() => CloudBrowserCommand);
            }
        }
        private ICommand selectiveSyncCommand;

        public ICommand SelectiveSyncCommand
        {
            get { return selectiveSyncCommand; }
            set
            {
                if (Equals(selectiveSyncCommand, value))
                {
                    return;
                }
                selectiveSyncCommand = value;
                NotifyPropertyChanged(() => SelectiveSyncCommand);
            }
        }
        private ICommand deleteSelectiveSyncCommand;

        public ICommand DeleteSelectiveSyncCommand
        {
            get { return deleteSelectiveSyncCommand; }
            set
            {
                if (Equals(deleteSelectiveSyncCommand, value))
                {
                    return;
                }
                deleteSelectiveSyncCommand = value;
                NotifyPropertyChanged(() => DeleteSelectiveSyncCommand);
            }
        }
        private ICommand removeTresor;

        public ICommand RemoveTresor
        {
            get { return removeTresor; }
            set
            {
                if (Equals(removeTresor, value))
                {
                    return;
                }
                removeTresor = value;
                NotifyPropertyChanged(() => RemoveTresor);
            }
        }
        private ICommand leaveTresor;

        public ICommand LeaveTresor
        {
            get { return leaveTresor; }
            set
            {
                if (Equals(leaveTresor, value))
                {
                    return;
                }
                leaveTresor = value;
                NotifyPropertyChanged(() => LeaveTresor);
            }
        }
        private ICommand copyTresorPathLinkCommand;

        public ICommand CopyTresorPathLinkCommand
        {
            get { return copyTresorPathLinkCommand; }
            set
            {
                if (Equals(copyTresorPathLinkCommand, value))
                {
                    return;
                }
                copyTresorPathLinkCommand = value;
                NotifyPropertyChanged(() => CopyTresorPathLinkCommand);
            }
        }
        private ICommand emptyTrashCommand;

        public ICommand EmptyTrashCommand
        {
            get { return emptyTrashCommand; }
            set
            {
                if (Equals(emptyTrashCommand, value))
                {
                    return;
                }
                emptyTrashCommand = value;
                NotifyPropertyChanged(() => EmptyTrashCommand);
            }
        }

        /// <summary>
        /// Computed on every read. TrashSize is formatted by CommonUtils.FormatBytes with "KB" and
        /// the true flag, then inserted into the Tresor_EmptyTrash resource text by SmartFormat.
        /// Its change notification comes from the TresorStateItem setter, not from here.
        /// </summary>
        public string EmptyTrashHeader
        {
            get
            {
                string trashSize = CommonUtils.FormatBytes(TrashSize, "KB", true);
                return Smart.Format(Properties.Resources.Tresor_EmptyTrash, trashSize);
            }
        }


        private bool emptyingTrash;

        /// <summary>
        /// Plain flag for the view with change notification; nothing in this class sets it.
        /// </summary>
        public bool EmptyingTrash
        {
            get { return emptyingTrash; }

            set
            {
                if (emptyingTrash == value)
                {
                    return;
                }

                emptyingTrash = value;
                NotifyPropertyChanged(() => EmptyingTrash);
            }
        }

        /// <summary>
        /// True only when the trash size is exactly zero. Like the getters that follow, it reads
        /// TresorStateItem without a null check, unlike ContainerId.
        /// </summary>
        public bool IsTrashEmpty
        {
            get { return TrashSize == 0; }
        }

        public TresorState.Types.State State
        {
            get { return TresorStateItem.State; }
        }

        public bool CanBeRemoved
        {
            get { return TresorStateItem.CanDelete; }
        }

        public bool CanBeLeft
        {
            get { return TresorStateItem.CanLeave; }
        }

        /// <summary>
        /// Every permission except Viewer allows emptying the trash, so Owner or any other
        /// non-Viewer permission returns true.
        /// </summary>
        public bool CanEmptyTrash
        {
            get { return !(TresorStateItem.Permission == TresorMemberState.Types.Permission.Viewer); }
        }

        public ulong TrashSize
        {
            get { return TresorStateItem.TrashSize; }
        }
        /// <summary>
        /// Set from outside. It is unrelated to YourTresor, which is derived from the permission in
        /// the state record.
        /// </summary>
        private OwningUser owner;

        public OwningUser Owner
        {
            get { return owner; }
            set
            {
                if (Equals(owner, value))
                {
                    return;
                }
                owner = value;
                NotifyPropertyChanged(() => Owner);
            }
        }

        /// <summary>
        /// True only when the member permission is Owner.
        /// </summary>
        public bool YourTresor
        {
            get { return TresorStateItem.Permission == TresorMemberState.Types.Permission.Owner; }
        }
        /// <summary>
        /// Host that owns the tresor list. The forwarding commands and the selection handler read
        /// it each time they run.
        /// </summary>
        private TresorsViewModel host;

        public TresorsViewModel Host
        {
            get { return host; }
            set
            {
                if (Equals(host, value))
                {
                    return;
                }
                host = value;
                NotifyPropertyChanged(() => Host);
            }
        }
        /// <summary>
        /// EqualityComparer.Default uses TresorId's own equality, so assigning an equal id raises
        /// no notification.
        /// </summary>
        private TresorId id;

        public TresorId Id
        {
            get { return id; }
            set
            {
                if (EqualityComparer<TresorId>.Default.Equals(id, value))
                {
                    return;
                }
                id = value;
                NotifyPropertyChanged(() => Id);
            }
        }

        /// <summary>
        /// Icon kind chosen by each subclass. The Overlay and highlight setters raise its
        /// notification so bindings re-read it.
        /// </summary>
        public abstract TresorIconTypes IconType_GUI { get; }


        public string ContainerId
        {
            // This is the only derived getter that tolerates a null TresorStateItem; in that case
            // it returns null.
            get { return TresorStateItem?.ContainerId; }
        }

        private bool isSelected;

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                if (isSelected == value)
                {
                    return;
                }
                isSelected = value;
                NotifyPropertyChanged(() => IsSelected);
            }
        }

        public string Name
        {
            // Normalize applies Unicode form C, so a name written with a precomposed accented
            // letter and one written with a base letter plus combining mark display and compare
            // the same.
            get { return TresorStateItem.Name.Normalize(); }
        }

        private TresorIconOverlayTypes overlay;

        public TresorIconOverlayTypes Overlay
        {
            get { return overlay; }
            set
            {
                if (overlay == value)
                {
                    return;
                }
                overlay = value;
                // Because both IconType_GUI and Overlay are raised, the handler in
                // initializeCommands invokes FireTresorIconPropertesChanged twice for one overlay
                // change, once for each name.
                NotifyPropertyChanged(() => IconType_GUI);
                NotifyPropertyChanged(() => Overlay);
            }
        }

        public string Path
        {
            get { return TresorStateItem.SyncPathNonUnc(); }
        }
        /// <summary>
        /// Callback assigned from outside. The handler in initializeCommands invokes it whenever an
        /// icon-related property notification is raised.
        /// </summary>
        private Action fireTresorIconPropertesChanged;

        public Action FireTresorIconPropertesChanged
        {
            get { return fireTresorIconPropertesChanged; }
            set
            {
                if (Equals(fireTresorIconPropertesChanged, value))
                {
                    return;
                }
                fireTresorIconPropertesChanged = value;
                NotifyPropertyChanged(() => FireTresorIconPropertesChanged);
            }
        }

        private bool isNormalHighlighted;

        public bool IsNormalHighlighted
        {
            get { return isNormalHighlighted; }
            set
            {
                if (isNormalHighlighted == value)
                {
                    return;
                }
                isNormalHighlighted = value;
                // Raising IconType_GUI plus IsNormalHighlighted means the icon callback runs twice
                // per change, because both names are in the handler's list.
                NotifyPropertyChanged(() => IconType_GUI);
                NotifyPropertyChanged(() => IsNormalHighlighted);
            }
        }

        private bool isFadingHighlighted;

        public bool IsFadingHighlighted
        {
            get { return isFadingHighlighted; }
            set
            {
                if (isFadingHighlighted == value)
                {
                    return;
                }
                isFadingHighlighted = value;
                // Only the IconType_GUI notification triggers the icon callback here, because
                // IsFadingHighlighted is not in the handler's name list.
                NotifyPropertyChanged(() => IconType_GUI);
                NotifyPropertyChanged(() => IsFadingHighlighted);
            }
        }

        private bool inSpecialState = false;

        public bool InSpecialState
        {
            get { return inSpecialState; }
            set
            {
                if (inSpecialState == value)
                {
                    return;
                }
                // While ElevatedStateSecurity is true, the flag can be raised but not cleared:
                // assigning false is silently ignored. While it is false, both directions apply.
                if (value || !ElevatedStateSecurity)
                {
                    inSpecialState = value;
                    NotifyPropertyChanged(() => InSpecialState);
                }
            }
        }

        /// <summary>
        /// Guard read by the InSpecialState and StateString setters; on its own it changes nothing
        /// else.
        /// </summary>
        private bool elevatedStateSecurity;

        public bool ElevatedStateSecurity
        {
            get { return elevatedStateSecurity; }
            set
            {
                if (elevatedStateSecurity == value)
                {
                    return;
                }
                elevatedStateSecurity = value;
                NotifyPropertyChanged(() => ElevatedStateSecurity);
            }
        }

        private string stateString = "";

        public string StateString
        {
            get { return stateString; }
            set
            {
                if (string.Equals(stateString, value, StringComparison.Ordinal))
                {
                    return;
                }
                // While ElevatedStateSecurity is true, null or empty text is dropped and the
                // current text stays; non-empty text is always accepted. The comparison above is
                // ordinal, so a change of case counts as a change.
                if (string.IsNullOrEmpty(value) && ElevatedStateSecurity)
                {
                    //do nothing
                }
                else
                {
                    stateString = value;
                    NotifyPropertyChanged(() => StateString);
                }
            }
        }

        private bool isDropDownOpen;

        public bool IsDropDownOpen
        {
            get { return isDropDownOpen; }
            set
            {
                if (isDropDownOpen == value)
                {
                    return;
                }
                isDropDownOpen = value;
                NotifyPropertyChanged(() => IsDropDownOpen);
            }
        }

        private bool enabled = true;

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                if (enabled == value)
                {
                    return;
                }
                enabled = value;
                NotifyPropertyChanged(() => Enabled);
            }
        }

        /// <summary>
        /// Constant false, with no setter.
        /// </summary>
        public bool GodMode => false;


        private bool shouldRefreshMembers;

        public bool ShouldRefreshMembers
        {
            get { return shouldRefreshMembers; }
            set
            {
                if (shouldRefreshMembers == value)
                {
                    return;
                }
                shouldRefreshMembers = value;
                NotifyPropertyChanged(() => ShouldRefreshMembers);
            }
        }

        /// <summary>
        /// These property setters run before initializeCommands hooks PropertyChanged, so the
        /// initial assignments reach neither the icon callback nor the selection handler.
        /// </summary>
        protected CommonTresorViewModel(TresorId id, TresorState state, TresorsViewModel host)
        {
            TresorStateItem = state;
            Host = host;
            Id = id;
            initializeCommands();
        }

        protected CommonTresorViewModel(string name, TresorsViewModel host, TresorId id)
        {
            // Builds a state record holding only the name; every other field of the record keeps
            // its default, and the derived getters read those defaults.
            TresorStateItem = new TresorState
            {
                Name = name
            };

            Host = host;
            Id = id;
            initializeCommands();
        }

        private void initializeCommands()
        {
            // When this item becomes selected, the host's SelectedTresor is first cleared and then
            // reassigned, so its change notification fires even if it already pointed here. Every
            // other item in TresorList is then deselected. Those deselections rerun this handler
            // on the other items, but with IsSelected false it does nothing, so there is no
            // recursion. Deselecting this item leaves the host untouched.
            this.OnDangerousPropertyChanged(x => x.IsSelected, () =>
            {
                if (Host != null && IsSelected)
                {
                    Host.SelectedTresor = null;
                    Host.SelectedTresor = this;
                    foreach (var tr in Host.TresorList)
                    {
                        if (tr != Host.SelectedTresor)
                        {
                            tr.IsSelected = false;
                        }
                    }
                }
            });

            PropertyChanged += (sender, args) =>
            {
                // "IconType" is a string literal because no property of that name is declared in
                // this class; the other names follow the icon-related setters above.
                if (args?.PropertyName == "IconType" ||
                    args?.PropertyName == nameof(Overlay) ||
                    args?.PropertyName == nameof(IconType_GUI) ||
                    args?.PropertyName == nameof(IsNormalHighlighted))
                {
                    FireTresorIconPropertesChanged?.Invoke();
                }
            };
            // let the tresors context menu items command bring up the tresors host context menu items commands
            ShareTresorCommand = new DelegateCommand(a => Host.ShareTresorCommand.Execute(this));
            // Each lambda ignores its argument and reads Host when it executes, not when it is
            // created, so a later Host assignment takes effect. With Host null, execution throws a
            // NullReferenceException.
            ShareTresorTrueCommand = new DelegateCommand(a => Host.ShareTresorTrueCommand.Execute(this));
            InviteMembersCommand = new DelegateCommand(a => Host.InviteMembersCommand.Execute(this));
            ShareTresorGetLinkCommand = new DelegateCommand(a => Host.ShareTresorGetLinkCommand.Execute(this));
            SelectiveSyncCommand = new DelegateCommand(a => Host.SelectiveSyncCommand.Execute(this));
            DeleteSelectiveSyncCommand = new DelegateCommand(a => Host.DeleteSelectiveSyncCommand.Execute(this));
            ActivityWallCommand = new DelegateCommand(a => Host.ActivityWallCommand.Execute(this));
            CloudBrowserCommand = new DelegateCommand(a => Host.CloudBrowserCommand.Execute(this));
            RemoveTresor = new DelegateCommand(a => Host.RemoveTresor.Execute(this));
            LeaveTresor = new DelegateCommand(a => Host.LeaveTresor.Execute(this));
            CopyTresorPathLinkCommand = new DelegateCommand(a => Host.CopyTresorPathLinkCommand.Execute(this));
            EmptyTrashCommand = new DelegateCommand(a => Host.EmptyTrashCommand.Execute(this));
        }

        /// <summary>
        /// Subclasses replace the wrapped record here; assigning it through TresorStateItem fires
        /// all the dependent notifications.
        /// </summary>
        public abstract void UpdateInnerItem(TresorState newItem);

        public abstract void Dispose();

        internal void CopyInto(CommonTresorViewModel into)
        {
            // BaseType is the class one level above the runtime type; for a direct subclass this
            // is CommonTresorViewModel. GetFields then returns that class's own instance fields,
            // private ones included, plus inherited public ones, but not private fields declared
            // further up. The values are written raw into the target, bypassing setters and
            // raising no notifications. SetValue throws if the target is not of that type.
            var innerType = GetType().BaseType;
            if (innerType != null)
            {
                foreach (var fieldInfo in innerType.GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
                {
                    fieldInfo.SetValue(into, fieldInfo.GetValue(this));
                }
            }
            // These resets go through the setters, so the copied ElevatedStateSecurity still
            // applies. When it is true, InSpecialState keeps its copied value and the empty
            // StateString is ignored.
            into.InSpecialState = false;
            into.StateString = "";
        }

        #region implementation of IComparable
        /// <summary>
        /// Two entries of the same kind, other than search results, sort by name, ignoring case,
        /// under the invariant culture. Two search results sort by Score, highest first, because
        /// the operands are swapped: with this at 2 and the other at 5, 5.CompareTo(2) is positive,
        /// so this sorts after. Entries of different kinds follow the declaration order of the
        /// TresorVmType values.
        /// </summary>
        public int CompareTo(CommonTresorViewModel ctvm)
        {
            var first = TresorVmType;
            var second = ctvm.TresorVmType;

            if (first == second && first != WinGuiV5.ViewModel.TresorVmType.FileSearchResult)
            {
                return string.Compare(Name, ctvm.Name, StringComparison.InvariantCultureIgnoreCase);
            }

            if (first == WinGuiV5.ViewModel.TresorVmType.FileSearchResult && second == WinGuiV5.ViewModel.TresorVmType.FileSearchResult)
            {
                return (ctvm as FileSearchResultViewModel).Score.CompareTo((this as FileSearchResultViewModel).Score);
            }

            return first.CompareTo(second);
        }
        #endregion

        public abstract TresorVmType TresorVmType { get; }

        /// <summary>
        /// LoadTimeStart and LoadTime are plain values with change notification; nothing in this
        /// class reads or sets them.
        /// </summary>
        private int loadTimeStart = 0;

        public int LoadTimeStart
        {
            get { return loadTimeStart; }
            set
            {
                if (loadTimeStart == value)
                {
                    return;
                }

                loadTimeStart = value;
                NotifyPropertyChanged(() => LoadTimeStart);
            }
        }

        private int loadTime = 0;

        public int LoadTime
        {
            get { return loadTime; }
            set
            {
                if (loadTime == value)
                {
                    return;
                }

                loadTime = value;
                NotifyPropertyChanged(() => LoadTime);
            }
        }

        /// <summary>
        /// A search result maps to a directory or file result according to IsDirectory; every other
        /// subclass reports Tresor.
        /// </summary>
        public SelectedContentType GetContentType()
        {
            if (this is FileSearchResultViewModel)
            {
                if ((this as FileSearchResultViewModel).IsDirectory)
                {
                    return SelectedContentType.DirectorySearchResult;
                }
                else
                {
                    return SelectedContentType.FileSearchResult;
                }
            }

            else
            {
                return SelectedContentType.Tresor;
            }
        }
    }

    /// <summary>
    /// Comparer variant that, among Normal entries, puts tresors owned by the current user first;
    /// all other cases follow the same rules as CompareTo.
    /// </summary>
    public class OwnerBasedCommonTresorViewModel : IComparer<CommonTresorViewModel>
    {
        #region implementation of IComparer
        public int Compare(CommonTresorViewModel first, CommonTresorViewModel ctvm)
        {
            // A null first argument sorts first, even when the second is also null; a null second
            // argument sorts last.
            if (first == null)
            {
                return -1;
            }
            if (ctvm == null)
            {
                return 1;
            }

            var firstType = first.TresorVmType;
            var secondType = ctvm.TresorVmType;

            if (firstType == TresorVmType.Normal && secondType == TresorVmType.Normal)
            {
                var ownerTresortoCompare = first as TresorViewModel;
                var compareToTresor = ctvm as TresorViewModel;
                // A Normal entry that is not a TresorViewModel falls back to comparing kinds,
                // which are equal here, so the result is 0.
                if (ownerTresortoCompare == null || compareToTresor == null)
                {
                    return firstType.CompareTo(secondType);
                }
                // Without a host there is no current user to compare against, so the first
                // argument is placed first.
                if (first.Host == null || ctvm.Host == null)
                {
                    return -1;
                }

                // Owner_GUI is compared with the host user's name using object Equals. If first is
                // owned by the user and ctvm is not, first sorts before it (-1); the next check is
                // the mirror case. When both or neither are owned, names decide.
                if (Equals(ownerTresortoCompare.Owner_GUI, first.Host.You.Name) && !Equals(compareToTresor.Owner_GUI, ctvm.Host.You.Name))
                {
                    return -1;
                }

                if (!Equals(ownerTresortoCompare.Owner_GUI, first.Host.You.Name) && Equals(compareToTresor.Owner_GUI, ctvm.Host.You.Name))
                {
                    return 1;
                }
                return string.Compare(first.Name, ctvm.Name, StringComparison.InvariantCultureIgnoreCase);
            }

            // Same rules as CompareTo for the remaining kinds: names within one kind, Score
            // highest first between search results, otherwise kind order.
            if (firstType == secondType && firstType != TresorVmType.FileSearchResult)
            {
                return string.Compare(first.Name, ctvm.Name, StringComparison.InvariantCultureIgnoreCase);
            }

            if (firstType == TresorVmType.FileSearchResult && secondType == TresorVmType.FileSearchResult)
            {
                return (ctvm as FileSearchResultViewModel).Score.CompareTo((first as FileSearchResultViewModel).Score);
            }

            return firstType.CompareTo(secondType);
        }
        #endregion
    }

    /// <summary>
    /// Concrete entry with a fixed Init icon and extra commands to leave the tresor or open a
    /// support request page.
    /// </summary>
    public class FiredOrDeletedTresorViewModel : CommonTresorViewModel
    {
        public override TresorVmType TresorVmType => TresorVmType.FiredOrDeleted;

        private ICommand leaveBecauseOfFireOrDeleteTresor;

        public ICommand LeaveBecauseOfFireOrDeleteTresor
        {
            get { return leaveBecauseOfFireOrDeleteTresor; }
            set
            {
                if (Equals(leaveBecauseOfFireOrDeleteTresor, value))
                {
                    return;
                }
                leaveBecauseOfFireOrDeleteTresor = value;
                NotifyPropertyChanged(() => LeaveBecauseOfFireOrDeleteTresor);
            }
        }

        private ICommand contactSupportCommand;

        public ICommand ContactSupportCommand
        {
            get { return contactSupportCommand; }
            set
            {
                if (Equals(contactSupportCommand, value))
                {
                    return;
                }
                contactSupportCommand = value;
                NotifyPropertyChanged(() => ContactSupportCommand);
            }
        }

        private bool isFiredOrDeleted;

        public bool IsFiredOrDeleted
        {
            get { return isFiredOrDeleted; }
            set
            {
                if (isFiredOrDeleted == value)
                {
                    return;
                }
                isFiredOrDeleted = value;
                NotifyPropertyChanged(() => IsFiredOrDeleted);
            }
        }

        /// <summary>
        /// Mirrors CanBeLeft from the state record.
        /// </summary>
        public bool CanBeLeftTheFiredOrDeleted
        {
            get { return CanBeLeft; }
        }

        public override TresorIconTypes IconType_GUI => TresorIconTypes.Init;

        public FiredOrDeletedTresorViewModel(TresorId id, TresorState state, TresorsViewModel host) : base(id, state, host)
        {
            // Set once here; nothing in this class clears it.
            IsFiredOrDeleted = true;

            // Logs a metric, then forwards to the host's command with this item, so Host must be
            // non-null when it runs.
            LeaveBecauseOfFireOrDeleteTresor = new DelegateCommand(delegate
            {
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Tresor_LeaveFiredOrDeletedTresor, false);
                Host.LeaveBecauseOfFireOrDeleteTresor.Execute(this);
            });

            // Opens a fixed support request web page through CommonUtils.NavigateToWebsite; no
            // tresor data is passed along.
            ContactSupportCommand = new DelegateCommand(delegate 
            {
                CommonUtils.NavigateToWebsite("https://support.vendor.example/requests/anonymous/new");
            });

        }

        public override void UpdateInnerItem(TresorState newItem)
        {
            TresorStateItem = newItem;
            // The setter already raises this notification when the record changes. This extra call
            // raises it even when an equal record is passed again, while the other dependent
            // properties stay silent in that case.
            NotifyPropertyChanged(() => TresorStateItem);
        }
        public override void Dispose()
        {
            // Only drops the host reference. After that, commands that forward to Host throw, and
            // the selection handler skips host coordination because it checks Host for null.
            Host = null;
        }
    }
}
