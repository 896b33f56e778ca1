/*
 * Base view model for a node in a folder tree, where a node is a tresor, a container, or a folder
 * path inside one. It keeps the parent link, the child collection (which may hold only a loading
 * placeholder), and the selection, expansion and enabled flags. Setting OnlyName does not store
 * the value at once. It starts a background rename that validates the name, calls the core API (a
 * tresor rename for top-level items, a same-folder move for the rest), and waits for the transfer.
 * The rename then writes back the name in effect and raises RenameFinished. The icon is built
 * lazily from the tresor cache the first time it is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using GalaSoft.MvvmLight.Ioc;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.MarkupExtensions;
using WinGuiV5.Model;
using WinGuiV5.Model.Commands;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Utilities.CollectionExtensions;
using WinGuiV5.Utilities.Observables;
using static WinGuiV5.WinApi;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Base class for all TreeViewItem ViewModel classes displayed by TreeViewViewModel.
    /// This acts as an adapter between a raw data object and a TreeViewItem.
    /// </summary>
    public abstract class TreeViewItemViewModelBase : ViewModelBase, IComparable
    {
        #region sa private fields

        /// <summary>
        /// May hold a single LoadingTreeViewItemViewModel while the real children are still being
        /// fetched; IsLoading checks for that case.
        /// </summary>
        private ObservableCollectionFast<TreeViewItemViewModelBase> _Children;
        /// <summary>
        /// Written directly by the constructors and UpdateName, because the OnlyName setter would
        /// start a rename instead.
        /// </summary>
        private string _onlyName;
        /// <summary>
        /// Holds the requested name while a rename is running; UpdateName resets it to the name in
        /// effect.
        /// </summary>
        private string _TempName;
        private string _RelPath;
        private bool _IsEnabled = true;
        private bool _IsSelected;
        /// <summary>
        /// Lazy, so the cache lookup in IconFactory runs only when FolderImageSource is first read.
        /// </summary>
        protected readonly Lazy<ImageSource> _iconSmall;
        private bool _IsExpanded;
        private bool _IsInitiallySelected;
        private TreeViewItemViewModelBase _Parent;
        /// <summary>
        /// Set for the whole time a rename runs, so a second rename started meanwhile returns at
        /// once.
        /// </summary>
        private bool _IsAlreadyRenaming;

        #endregion

        #region published properties

        public abstract bool ItemIsLoadingItem();

        public ObservableCollectionFast<TreeViewItemViewModelBase> Children
        {
            get
            {
                return _Children;
            }

            set
            {
                if (Equals(_Children, value))
                {
                    return;
                }

                _Children = value;

                // IsLoading is computed from Children, so it is announced together with it.
                NotifyPropertyChanged("IsLoading");
                NotifyPropertyChanged("Children");
            }
        }

        /// <summary>
        /// The only name is the last of the path
        /// For files: it is the file name with extension
        /// For folders: the folder name that we are representing
        /// </summary>
        public string OnlyName
        {
            get
            {
                return _onlyName;
            }

            set
            {
                if (string.Equals(_onlyName, value, StringComparison.Ordinal))
                {
                    return;
                }
                // The rename task is not awaited and _onlyName stays unchanged here, so bindings
                // that re-read OnlyName still see the old name until UpdateName runs.
                TaskUtilities.FireAndForgetQuietAsync(RenameItemAsync(value));
                NotifyPropertyChanged("OnlyName");
            }
        }

        public string TempName
        {
            get
            {
                return _TempName;
            }

            set
            {
                if (string.Equals(_TempName, value, StringComparison.Ordinal))
                {
                    return;
                }

                _TempName = value;
                NotifyPropertyChanged("TempName");
            }
        }

        public string RelPath
        {
            get
            {
                return _RelPath;
            }
            set
            {
                if (string.Equals(_RelPath, value, StringComparison.Ordinal))
                {
                    return;
                }

                _RelPath = value;
                // IsZenlaVoem depends on RelPath.
                NotifyPropertyChanged("IsZenlaVoem");
                NotifyPropertyChanged("RelPath");
            }
        }

        /// <summary>
        /// Only available for Tresors
        /// </summary>
        public TresorId TresorId { get; }

        /// <summary>
        /// Only available for Containers
        /// </summary>
        public string ContainerId { get; }

        /// <summary>
        /// We are not able to distinct if an item is tresor or just a simple folder.
        /// If the <see cref="TresorId"/> and <see cref="RelPath"/> are not defined but we have <see cref="ContainerId"/>, so
        /// its a container's folder
        /// </summary>
        public bool IsZenlaVoem
        {
            get
            {
                // Example: a tresor node with an empty RelPath is true, while its subfolder "Docs"
                // with RelPath "Docs" is false. An item with neither a tresor id nor a container
                // id is always false.
                return (TresorId != default(TresorId) || !string.IsNullOrEmpty(ContainerId)) &&
                       string.IsNullOrEmpty(RelPath);
            }
        }

        public bool IsEnabled
        {
            get
            {
                return _IsEnabled;
            }

            set
            {
                if (_IsEnabled == value)
                {
                    return;
                }

                _IsEnabled = value;
                NotifyPropertyChanged("IsEnabled");
            }
        }

        public bool IsSelected
        {
            get
            {
                return _IsSelected;
            }

            set
            {
                if (_IsSelected == value)
                {
                    return;
                }

                _IsSelected = value;
                NotifyPropertyChanged("IsSelected");
            }
        }

        public bool IsRoot
        {
            get
            {
                return Parent == null;
            }
        }

        public virtual ImageSource FolderImageSource
        {
            get
            {
                return _iconSmall.Value;
            }
        }

        public bool IsExpanded
        {
            get
            {
                return _IsExpanded;
            }

            set
            {
                if (_IsExpanded == value)
                {
                    return;
                }

                _IsExpanded = value;
                NotifyPropertyChanged("IsExpanded");
            }
        }

        public bool IsInitiallySelected
        {
            get
            {
                return _IsInitiallySelected;
            }

            set
            {
                if (_IsInitiallySelected == value)
                {
                    return;
                }

                _IsInitiallySelected = value;
                NotifyPropertyChanged("IsInitiallySelected");
            }
        }

        public TreeViewItemViewModelBase Parent
        {
            get
            {
                return _Parent;
            }
            set
            {
                if (Equals(_Parent, value))
                {
                    return;
                }

                _Parent = value;
                // IsRoot is computed from Parent, so it is announced along with it.
                NotifyPropertyChanged("IsRoot");
                NotifyPropertyChanged("Parent");
            }
        }

        /// <summary>
        /// This property returns if the folder is currently waiting for children to complete or not
        /// </summary>
        public bool IsLoading
        {
            // True only when the collection holds exactly one item and that item is the loading
            // placeholder; a null or empty collection gives false.
            get { return Children != null && Children.Count == 1 && Children.First() is LoadingTreeViewItemViewModel; }
        }

        /// <summary>
        /// Returns a new collection and does not assign it, so the caller must store it in Children
        /// to show the placeholder.
        /// </summary>
        protected ObservableCollectionFast<TreeViewItemViewModelBase> SetLoadingChildren()
        {
            return new ObservableCollectionFast<TreeViewItemViewModelBase> { new LoadingTreeViewItemViewModel(this) };
        }

        /// <summary>
        /// Creates an empty children collection without the loading item.
        /// </summary>
        internal void InitEmptyChildren()
        {
            Children = new ObservableCollectionFast<TreeViewItemViewModelBase>();
        }

        #endregion

        protected TreeViewItemViewModelBase(TreeViewItemViewModelBase parent, TresorId tresorId, string name, string relPath)
        {
            Parent = parent;
            TresorId = tresorId;
            _onlyName = name;
            RelPath = relPath;

            // Both constructors set up the icon the same way, so the lookup is deferred in either
            // case.
            _iconSmall = new Lazy<ImageSource>(IconFactory);
        }

        protected TreeViewItemViewModelBase(TreeViewItemViewModelBase parent, string containerId, string name, string relPath)
        {
            Parent = parent;
            ContainerId = containerId;
            _onlyName = name;
            RelPath = relPath;

            _iconSmall = new Lazy<ImageSource>(IconFactory);
        }

        private ImageSource IconFactory()
        {
            // Container nodes use a fixed icon. Other nodes look up their tresor, and fall back to
            // the "folder" tag when the tresor is not in the cache.
            if (ContainerId != null)
            {
                return ResourceUtils.GetIconResource("SubfolderParentIcons", "SubfolderParent16");
            }
            var tresor = SimpleIoc.Default.GetInstance<ICoreService>().Cache.Tresors.GetOrNull(TresorId);
            var state = tresor?.UnWrap();
            var tag = state == null ? "folder" : SubfolderUtil.GetFolderImageTagAndShareText(TresorId, state, RelPath).Item1;
            return new MultiDpiExtension(ImagePathSmall(tag)).MyProvideValue();
        }

        internal bool IsRootItem()
        {
            return IsRoot;
        }

        internal static string BuildRelPath(string onlyName, TreeViewItemViewModelBase parent)
        {
            // Children of the root or of a top-level tresor or container get just their name.
            // Example: a parent with RelPath "A/B" and a name "C" gives MyPath.Combine(false,
            // "A/B", "C").
            if (parent == null || parent.IsRoot || parent.IsZenlaVoem)
            {
                return onlyName;
            }
            return MyPath.Combine(false, parent.RelPath, onlyName);
        }

        public int CompareTo(object obj)
        {
            var other = obj as TreeViewItemViewModelBase;
            if (other == null)
            {
                // Any object that is not a tree item compares as -1, so this item sorts before it.
                return -1;
            }
            // Names are compared with the invariant culture, ignoring case.
            return string.Compare(OnlyName, other.OnlyName, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Sets the path and the name
        /// </summary>
        /// <param name="newName">The new name.</param>
        private void UpdateName(string newName)
        {
            _onlyName = newName;
            TempName = newName;
            // Top-level items must keep an empty RelPath, or IsZenlaVoem would turn false.
            if (!IsZenlaVoem)
            {
                RelPath = BuildRelPath(newName, Parent);
            }

            NotifyPropertyChanged("OnlyName");
        }

        #region Renaming files or folders

        public bool IsAlreadyRenaming
        {
            get
            {
                return _IsAlreadyRenaming;
            }

            set
            {
                if (_IsAlreadyRenaming == value)
                {
                    return;
                }

                _IsAlreadyRenaming = value;
                NotifyPropertyChanged("IsAlreadyRenaming");
            }
        }

        public event Action<TreeViewItemViewModelBase, string> RenameFinished;

        private async Task RenameItemAsync(string newName)
        {
            var oldName = _onlyName;
            // The comparison ignores case, so a rename that only changes letter case ends here and
            // never reaches the API.
            if (oldName.Equals(newName, StringComparison.CurrentCultureIgnoreCase) || IsAlreadyRenaming)
            {
                return;
            }

            IsAlreadyRenaming = true;
            TempName = newName;

            // The work runs on a thread-pool thread, so UpdateName, the notifications and
            // RenameFinished are raised off the caller's thread.
            await Task.Run(async () =>
            {
                // Starts as the old name, so an exception from the inner rename leaves the old
                // name in place.
                var newPath = oldName;
                try
                {
                    var updateSucceded = await RenameItemInnerAsync(newName);
                    newPath = updateSucceded ? newName : oldName;
                }
                finally
                {
                    // On failure, or an exception, the old name is restored, so RenameFinished
                    // always receives the name now in effect.
                    UpdateName(newPath);
                    IsAlreadyRenaming = false;
                    RenameFinished?.Invoke(this, newPath);
                }
            }
            );
        }

        private async Task<bool> RenameItemInnerAsync(string newName)
        {
            // Items with no tresor id, such as container nodes, cannot be renamed; returning false
            // makes the caller restore the old name.
            if (TresorId == default(TresorId))
            {
                return false;
            }

            var validatorService = SimpleIoc.Default.GetInstance<IValidatorService>();
            // The validator gets the names of all siblings, this item's own name included; a
            // non-null result is an error message, shown as a toast.
            var eValidationState = await validatorService.ValidateFolderNameAsync(newName, Parent.Children.Select(x => x.OnlyName));

            if (eValidationState != null)
            {
                ToastManager.Instance.ShowToastNotification(eValidationState, MessageBoxIconTypes.Error);
                return false;
            }

            // Matches BuildRelPath: the children of a root or top-level item live at the tresor's
            // top folder, written as an empty path.
            var parentPath = Parent.IsRoot || Parent.IsZenlaVoem ? string.Empty : Parent.RelPath;

            // no need to rename the folder if the parent has already an item with the target name
            if (Parent.Children.Any(x => x.OnlyName == newName && !ReferenceEquals(x, this)))
            {
                return false;
            }

            var coreService = SimpleIoc.Default.GetInstance<ICoreService>();

            // Top-level items are tresors, so they are renamed through the tresor API rather than
            // moved.
            if (IsZenlaVoem)
            {
                // don't want to handle collision, the api will give an error
                var result = await coreService.Core.RenameTresorAsync(TresorId, newName).CallAsync<RenameTresorResult>();
                return !result.IsError();
            }

            // Source and target folder are the same, so moving OnlyName to newName within
            // parentPath is a rename; the group id returned is used to follow the transfer.
            var (groupId, error) = await coreService.Core.MoveAsync(TresorId, parentPath, parentPath,
                new List<Move.Types.Item>
                {
                    new Move.Types.Item
                    {
                        SourceName = OnlyName,
                        TargetName = newName
                    }
                }).CallAsync<MoveResult, GroupId>();

            if (error.IsError())
            {
                ToastManager.Instance.ShowToastNotification("Failed to rename folder", MessageBoxIconTypes.Error);
                return false;
            }

            // The move only counts as done after its transfer group finishes; any error reported
            // for the group fails the rename.
            using (var transferHandler = new TransferHandlerService(coreService.Core,TresorId, groupId))
            {
                if ((await transferHandler.WaitTransferResultAsync()).GetOneError().IsError())
                {
                    ToastManager.Instance.ShowToastNotification("Failed to rename folder", MessageBoxIconTypes.Error);
                    return false;
                }
            }

            // UpdateName later rebuilds RelPath from the same name and parent.
            RelPath = BuildRelPath(newName, Parent);
            return true;
        }
        #endregion

        private static string ImagePathSmall(string name)
        {
            // Example: the tag "folder" gives "../Images/simpleview/win-folder-list-16x14.png".
            return $"../Images/simpleview/win-{name}-list-16x14.png";
        }
    }
}
