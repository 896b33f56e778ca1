/*
 * Shared tree-picker logic for views that let the user choose a tresor or a folder inside one.
 * AddRootAndChildren builds the root and its top-level children directly. Any later expansion goes
 * through ExpandItemCommand to LoadItemAsync, which fetches children on a background task and adds
 * them on the GUI thread. Subclasses decide which items can be picked through IsItemEnabled and
 * IsSubfolderParentEnabled, and receive the final choice through ItemChosen when an item is
 * double-clicked.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight.Ioc;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel.CloudItemViewModels;

namespace WinGuiV5.ViewModel
{
    public abstract class SelectorViewModelBase : ViewModelBase, ITreeViewHostViewModel
    {
        protected readonly ICoreService _coreService;

        public ObservableCollection<ClassicTreeItemViewModel> Items { get; } = new ObservableCollection<ClassicTreeItemViewModel>();

        private ICommand createNewFolderCommand;
        public ICommand CreateNewFolderCommand
        {
            get { return createNewFolderCommand; }
            protected set { Set(ref createNewFolderCommand, value); }
        }

        public ICommand ExpandItemCommand { get; }

        private ICommand doubleClickItemCommand;
        public ICommand DoubleClickItemCommand 
        {
            get { return doubleClickItemCommand; }
            protected set { Set(ref doubleClickItemCommand, value); }
        }
        
        public ICommand SelectedItemCommand { get; }

        /// <summary>
        /// While true, ExpandItemCommand ignores every expansion request.
        /// </summary>
        private bool initializing;
        public bool Initializing
        {
            get { return initializing; }
            set { Set(ref initializing, value); }
        }

        private bool isModifyEnabled;
        public bool IsModifyEnabled
        {
            get { return isModifyEnabled; }
            set { Set(ref isModifyEnabled, value); }
        }

        private bool isInEditMode;
        public bool IsInEditMode
        {
            get { return isInEditMode; }
            set { Set(ref isInEditMode, value); }
        }

        protected SelectorViewModelBase(ICoreService coreService)
        {
            _coreService = coreService;

            // Loads children on a thread-pool task so the GUI thread is not blocked. Arguments
            // that are not tree items are ignored.
            ExpandItemCommand = new AsyncDelegateCommand(async arg =>
                {
                    if (Initializing || !(arg is ClassicTreeItemViewModel ctvm)) { return; }
                    await Task.Run(async () => { await LoadItemAsync(ctvm); });
                });


            DoubleClickItemCommand = new DelegateCommand(arg =>
                {
                    if (!(arg is ClassicTreeItemViewModel itemViewModel)) { return; }

                    // Root and IsZenlaVoem items report an empty relative path, so choosing them
                    // means the tresor itself rather than a folder inside it.
                    var relPath = itemViewModel.IsRoot || itemViewModel.IsZenlaVoem ? "" : itemViewModel.RelPath;
                    ItemChosen(itemViewModel.TresorId, relPath);
                });

            CreateNewFolderCommand = new AsyncDelegateCommand(CreateNewFolderAsync);

            // Forwards the newly selected tree item to OnItemSelected, which does nothing unless a
            // subclass overrides it.
            SelectedItemCommand = new DelegateCommand((a) =>
            {
                if (!(a is ClassicTreeItemViewModel s)) { return; }
                OnItemSelected(s);
            });
        }
        /// <summary>
        /// Receives the chosen item's tresor and relative path; an empty path stands for the tresor
        /// itself.
        /// </summary>
        protected abstract void ItemChosen(TresorId tresorId, string relPath);

        /// <summary>
        /// CreateNewFolderAsync acts on whatever item this returns, so an override changes where
        /// new folders are created.
        /// </summary>
        protected virtual ClassicTreeItemViewModel GetSelectedItem()
        {
            return ClassicTreeItemViewModel.FindSelectedItemViewModel(Items);
        }

        /// <summary>
        /// True when the user space state does not force V3 tresor creation. The value is passed to
        /// the selected item when a folder is created.
        /// </summary>
        private bool ForceOldTresorCreate => !_coreService.Cache.UserspaceState.IsV3TresorCreationForced;

        protected virtual void OnItemSelected(ClassicTreeItemViewModel item) { }

        /// <summary>
        /// Does nothing when no item is selected. Otherwise it asks that item to create the folder
        /// and enters edit mode only if the item reports success.
        /// </summary>
        private async Task CreateNewFolderAsync(object arg)
        {
            var selectedItem = GetSelectedItem();
            if (selectedItem == null) { return; }

            if (await selectedItem.CreateNewFolderAsync(ForceOldTresorCreate))
            {
                IsInEditMode = true;
            }
        }

        /// <summary>
        /// Called for each listed entry before its item is created, with an empty relPath for
        /// tresor roots, to decide whether the item can be picked.
        /// </summary>
        protected abstract bool IsItemEnabled(ClassicTreeItemViewModel parent, TresorId tresorId, string relPath, bool isDirectory);
        protected abstract bool IsSubfolderParentEnabled(ClassicTreeItemViewModel parent, string containerId, string relPath);

        /// <summary>
        /// The item is constructed through DispatcherExtensions.RunOnGui, because LoadItemAsync
        /// calls this from a background task. ret is returned right after that call.
        /// </summary>
        protected virtual ClassicTreeItemViewModel CreateItem(ClassicTreeItemViewModel parent, TresorId tresorId, string name, string relPath, bool isDirectory = true, bool isEnabled = true)
        {
            ClassicTreeItemViewModel ret = null;
            DispatcherExtensions.RunOnGui(() => { ret = new ClassicTreeItemViewModel(parent, tresorId, name, relPath, null, isEnabled); });
            return ret;
        }
        /// <summary>
        /// Like CreateItem, but the item is keyed by a container id instead of a TresorId.
        /// LoadItemAsync uses that id to expand the item through ITresorService.
        /// </summary>
        protected virtual ClassicTreeItemViewModel CreateSubfolderParentItem(ClassicTreeItemViewModel parent, string containerId, string name, string relPath, bool isEnabled = true)
        {
            ClassicTreeItemViewModel ret = null;
            DispatcherExtensions.RunOnGui(() => { ret = new ClassicTreeItemViewModel(parent, containerId, name, relPath, null, isEnabled); });
            return ret;
        }

        /// <summary>
        /// Filters directory listings in LoadItemAsync. By default only directories become tree
        /// items; an override can admit files.
        /// </summary>
        protected virtual bool ChildSelector(DirectoryChild directoryChild)
        {
            return directoryChild.IsDirectory;
        }

        /// <summary>
        /// Fills one node on a background task. Subfolder parent nodes, which have a non-empty
        /// ContainerId, get their children from ITresorService. Tresor nodes list their directory
        /// through the core. New items are sorted, then added together with setting IsExpanded in
        /// one GUI-thread step.
        /// </summary>
        protected async Task LoadItemAsync(ClassicTreeItemViewModel node)
        {
            await Task.Run(async () =>
            {
                // Only nodes flagged IsLoading are filled; any other node returns here unchanged.
                if (!node.IsLoading) { return; }

                if (!string.IsNullOrEmpty(node.ContainerId))
                {
                    // Subfolder parent directory item requested
                    var tresorService = SimpleIoc.Default.GetInstance<ITresorService>();
                    var childItems = new List<TreeViewItemViewModelBase>();
                    foreach (var childItem in tresorService.GetSubfolderParentChildren(node.ContainerId, node.RelPath))
                    {
                        // Child tresors become tresor items with an empty relative path. Folders
                        // become further subfolder parent items that share this node's
                        // ContainerId. Any other child type is dropped.
                        if (childItem is TresorViewModel2 childTresor)
                        {
                            childItems.Add(CreateItem(node, childTresor.TresorId, childTresor.Name, string.Empty, true, IsItemEnabled(node, childTresor.TresorId, string.Empty, true)));
                        }
                        else if (childItem is SubfolderRootFolderViewModel childFolder)
                        {
                            childItems.Add(CreateSubfolderParentItem(node, node.ContainerId, childFolder.Name, childFolder.RelPath, IsSubfolderParentEnabled(node, node.ContainerId, childFolder.RelPath)));
                        }
                    }

                    childItems.Sort();
                    node.InitEmptyChildren();
                    DispatcherExtensions.RunOnGui(() =>
                    {
                        node.Children.AddRange(childItems);
                        node.IsExpanded = true;
                    });
                    return;
                }

                // The root built by AddRootAndChildren carries the default TresorId, so there is
                // no directory to list for it.
                if (node.TresorId == default) { return; }
                
                DirectoryChild[] children = null;
                try
                {
                    var res = await _coreService.Core.GetDirectoryChildrenAsync(node.TresorId, node.RelPath, false);
                    children = res.Result.Child.Where(ChildSelector).ToArray();
                }
                catch (Exception e)
                {
                    // A failed listing is only logged. children stays null, so the node is given
                    // an empty child list but no items, and IsExpanded is not changed.
                    await App.Current.Logger.LogErrorAsync("Failed to get directory children for node", e);
                }

                // Runs before the empty check, so it happens even when the listing failed or
                // nothing matched ChildSelector.
                node.InitEmptyChildren();

                if (children == null || children.Length == 0) { return; }

                var newItems = new List<TreeViewItemViewModelBase>();
                foreach (var diiChild in children)
                {
                    var chRelPath = TreeViewItemViewModelBase.BuildRelPath(diiChild.Name, node);
                    newItems.Add(CreateItem(node, node.TresorId, diiChild.Name, chRelPath, diiChild.IsDirectory, IsItemEnabled(node, node.TresorId, chRelPath, diiChild.IsDirectory)));
                }

                newItems.Sort();
                DispatcherExtensions.RunOnGui(() =>
                {
                    node.Children.AddRange(newItems);
                    node.IsExpanded = true;
                });
            });
        }

        /// <summary>
        /// Builds the root, labelled with the navigation resource text and given a default TresorId
        /// and empty path. Its children are the tresors from SortedTresorsToShow plus the subfolder
        /// parent folders. Both the children and the root are added to Items in one GUI-thread
        /// step.
        /// </summary>
        protected ClassicTreeItemViewModel AddRootAndChildren()
        {
            var root = CreateItem(null, default, Resources.MainWindow_Navigation_Tresors, string.Empty, true, true);

            root.InitEmptyChildren();
            root.IsExpanded = true;

            var tresorService = SimpleIoc.Default.GetInstance<ITresorService>();
            List<ClassicTreeItemViewModel> children = SortedTresorsToShow.Select(tresor => CreateItem(root, tresor.TresorId, tresor.Proto.Name, string.Empty, true, IsItemEnabled(root, tresor.TresorId, string.Empty, true))).ToList();
            children.AddRange(tresorService.GetSubfolderParentFolders().Select(t => CreateSubfolderParentItem(root, t.ContainerId, t.Name, t.RelPath, IsSubfolderParentEnabled(root, t.ContainerId, t.RelPath))));
            // The subfolder parent folders are appended after the already sorted tresors, so the
            // whole list is sorted again by OnlyName, ignoring case. For example, tresors Alpha
            // and beta plus folder Archive end up as Alpha, Archive, beta.
            children.Sort((a, b) => string.Compare(a.OnlyName, b.OnlyName, StringComparison.CurrentCultureIgnoreCase));

            DispatcherExtensions.RunOnGui(() =>
            {
                root.Children.AddRange(children);
                Items.Add(root);
            });
            return root;
        }

        /// <summary>
        /// Rebuilt from the core cache on each read. It drops the root tresor, anything with a
        /// ParentPath, and ClassicBackup, SubfolderParent and Subtresor tresors, then sorts the
        /// rest by name using the current culture and ignoring case.
        /// </summary>
        protected List<ProtoWrapper<TresorState>> SortedTresorsToShow
        {
            get
            {
                var tresorService = SimpleIoc.Default.GetInstance<ITresorService>();
                var rootTresorId = tresorService.GetRootTresorId();
                var ret = _coreService.Cache.Tresors.Values.Where(t =>
                    t.TresorId != rootTresorId &&
                    string.IsNullOrEmpty(t.Proto.ParentPath) &&
                    t.Proto.SpecialTresorType != TresorState.Types.SpecialTresorType.ClassicBackup &&
                    t.Proto.SpecialTresorType != TresorState.Types.SpecialTresorType.SubfolderParent &&
                    t.Proto.SpecialTresorType != TresorState.Types.SpecialTresorType.Subtresor).ToList();
                
                ret.Sort((a, b) => String.Compare(a.Proto.Name, b.Proto.Name, StringComparison.CurrentCultureIgnoreCase));
                return ret;
            }
        }
    }
}
