using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model.Commands;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using WinGuiV5.Views;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Represents an enumerable collection of tree items
    /// </summary>
    public abstract class FolderSelectorViewModelBase : ViewModelBase, ITreeViewHostViewModel
    {

        protected readonly ICoreService _coreService;

        private ICommand _createNewFolderCommand;
        private bool _initializing;
        private bool _isModifyEnabled;
        private bool _isInEditMode;

        /// <summary>
        /// Collection of directories
        /// </summary>
        public ObservableCollection<ClassicTreeItemViewModel> Items { get; } = new ObservableCollection<ClassicTreeItemViewModel>();

        /// <summary>
        /// Represents an object that can handle requests from folder selector
        /// </summary>
        /// <param name="coreService"></param>
        protected FolderSelectorViewModelBase(ICoreService coreService)
        {
            _coreService = coreService;
            //Sets up datas asynchronously
            ExpandItemCommand = new AsyncDelegateCommand(async arg =>
            {
                // Expansion is ignored while the tree is initializing, and anything that is not a
                // tree item is dropped.
                if (Initializing || !(arg is ClassicTreeItemViewModel ctvm))
                {
                    return;
                }
                // The load runs on a worker thread so the directory query does not block the GUI
                // thread that raised the command.
                await Task.Run(async () =>
                {
                    await LoadItemAsync(ctvm);
                });
            });
            DoubleClickItemCommand = new DelegateCommand(arg =>
            {
                if (!(arg is ClassicTreeItemViewModel treeViewItemViewModel)) return;
                // Choosing a root or IsZenlaVoem item reports an empty relative path, meaning the
                // top of the tresor rather than a subfolder.
                var relPath = treeViewItemViewModel.IsRoot || treeViewItemViewModel.IsZenlaVoem ? "" : treeViewItemViewModel.RelPath;
                ItemChosen(treeViewItemViewModel.TresorId, relPath);
            });
            CreateNewFolderCommand = new AsyncDelegateCommand(CreateNewFolderAsync);
        }

        /// <summary>
        /// Creates a new folder asynchronously.
        /// </summary>
        /// <param name="arg">Any Object</param>
        /// <returns>Waits for the task completion</returns>
        protected async Task CreateNewFolderAsync(object arg)
        {
            // Creating a folder needs a selected item to create it under; with no selection
            // nothing happens.
            var selectedItem = ClassicTreeItemViewModel.FindSelectedItemViewModel(Items);
            if (selectedItem == null)
            {
                return;
            }

            // Edit mode is entered only when the item reports that a new folder was actually
            // created.
            if (await selectedItem.CreateNewFolderAsync())
            {
                IsInEditMode = true;
            }
        }

        /// <summary>
        /// Called when an item is chosen
        /// </summary>
        /// <param name="tresorId"> Uniq id for the requested tresor </param>
        /// <param name="relPath"> Relative path of the requested tresor </param>
        protected abstract void ItemChosen(TresorId tresorId, string relPath);

        /// <summary>
        /// An item becomes enabled if it passes some criteria
        /// </summary>
        /// <param name="parent"> The parent of the ClassicTreeItemViewModel </param>
        /// <param name="relPath"> Possible path of the Tresor item </param>
        /// <returns> Returns a boolean value </returns>
        protected abstract bool IsItemEnabled(ClassicTreeItemViewModel parent, string relPath);

        /// <summary>
        /// Creates a tree item for a folder.
        /// </summary>
        /// <param name="parent"> Tresor parent item that contains the folder </param>
        /// <param name="tresorId"> Unique ID of the tresor </param>
        /// <param name="name"> Name of the directory </param>
        /// <param name="relPath"> Relative path of the directory </param>
        /// <param name="isEnabled"> The item is enabled by default </param>
        /// <returns> A new tree item. </returns>
        protected ClassicTreeItemViewModel CreateItem(ClassicTreeItemViewModel parent, TresorId tresorId, string name, string relPath, bool isEnabled = true)
        {
            // The item is built on the GUI thread and handed back through a captured local, so
            // this blocks until the dispatcher has run the lambda.
            ClassicTreeItemViewModel ret = null;
            DispatcherExtensions.RunOnGui(() =>
            {
                ret = new ClassicTreeItemViewModel(parent, tresorId, name, relPath, null, isEnabled);
            });
            return ret;
        }

        /// <summary>
        /// Loads an item with a task and can expand an item.
        /// </summary>
        /// <param name="node"> The ClassicTreeItemViewModel node in ClassicTreeItemViewModel </param>
        /// <returns> Waits for the task to complete </returns>
        protected async Task LoadItemAsync(ClassicTreeItemViewModel node)
        {
            // Only nodes still showing their loading placeholder are queried, so a node already
            // loaded is not fetched again when re-expanded.
            await Task.Run(async () =>
            {
                //Only items that are still loading and belong to a tresor are loaded
                if (node.IsLoading && node.TresorId != default(TresorId))
                {
                    // Temp variable for the directory children
                    DirectoryChild[] dirs = null;
                    try
                    {
                        // Files are filtered out, and only directories become tree nodes.
                        var dirChildrenResult = await _coreService.Core.GetDirectoryChildrenAsync(node.TresorId, node.RelPath);
                        dirs = dirChildrenResult.Result.Child.Where(x => x.IsDirectory).ToArray();
                    }
                    catch (Exception ex)
                    {
                        // On failure the error is logged and dirs stays null, so the node is reset
                        // to empty children and is not expanded.
                        await App.Current.Logger.LogErrorAsync("Failed to get directory children for node", ex);
                    }

                    //Reset
                    node.InitEmptyChildren();

                    // An empty or failed result leaves the node with no children and collapsed.
                    if (dirs != null && dirs.Length > 0)
                    {
                        DispatcherExtensions.RunOnGui(() =>
                        {
                            //Convert response to view model
                            var children = dirs.Select(dir =>
                            {
                                // Each child's relative path is built from the parent node, and
                                // that same path decides whether the child is enabled.
                                string dirRelPath = TreeViewItemViewModelBase.BuildRelPath(dir.Name, node);
                                return CreateItem(node, node.TresorId, dir.Name, dirRelPath, IsItemEnabled(node, dirRelPath));
                            }).ToList();

                            // Children are sorted by the item type's own ordering before being
                            // added in one batch.
                            children.Sort();

                            node.Children.AddRange(children);
                            // The node is expanded only after its children are in place, on the
                            // GUI thread.
                            node.IsExpanded = true;
                        });
                    }
                }
            });
        }

        /// <summary>
        /// Command that creates a new folder under the selected item.
        /// </summary>
        public ICommand CreateNewFolderCommand
        {
            get => _createNewFolderCommand;
            protected set
            {
                if (Equals(_createNewFolderCommand, value))
                {
                    return;
                }
                _createNewFolderCommand = value;
                NotifyPropertyChanged();
            }
        }

        public ICommand ExpandItemCommand { get; }
        public ICommand DoubleClickItemCommand { get; }

        public bool Initializing
        {
            get => _initializing;
            set
            {
                if (_initializing == value)
                {
                    return;
                }
                _initializing = value;
                NotifyPropertyChanged();
            }
        }

        public bool IsModifyEnabled
        {
            get => _isModifyEnabled;
            set
            {
                if (_isModifyEnabled == value)
                {
                    return;
                }
                _isModifyEnabled = value;
                NotifyPropertyChanged();
            }
        }

        public bool IsInEditMode
        {
            get => _isInEditMode;
            set
            {
                if (_isInEditMode == value)
                {
                    return;
                }
                _isInEditMode = value;
                NotifyPropertyChanged();
            }
        }

    }
}
