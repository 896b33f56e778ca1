/*
 * Drives a modal tree picker for choosing a folder inside the tresor that a
 * FileRequestLinkViewModel refers to. InitializeAsync stores that view model, sets the header and
 * warning texts, and builds one root node whose direct subfolders load on a background task while
 * Initializing is true. Expanding a non-root node later loads that node's subfolders through the
 * core service. Choosing a node by command, by double click or through the callback each node
 * carries raises FixedSuccessfully with the node's relative path, and subscribers decide what to
 * do with it. InitializeAsync has to run before any loading, because loading reads _frlVm.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight.Ioc;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model.Commands;
using WinGuiV5.Model.TreeView;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Windows;

namespace WinGuiV5.ViewModel.FileRequestLink
{
    public class ModifyFileRequestTargetViewModel : ViewModelBase, IModalViewModel, ITreeViewHostViewModel
    {
        /// <summary>
        /// Set by InitializeAsync. Its TresorId is used for every directory query and its
        /// TresorName labels the root.
        /// </summary>
        private FileRequestLinkViewModel _frlVm;

        private readonly ICoreService _coreService;

        #region UI properties

        private string header;
        public string Header
        {
            get => header;
            private set
            {
                // Ordinal comparison skips the change notification when the text is unchanged,
                // including null to null.
                if (string.Equals(header, value, StringComparison.Ordinal))
                    return;

                header = value;
                NotifyPropertyChanged(nameof(Header));
            }
        }

        private string warning;
        public string Warning
        {
            get => warning;
            private set
            {
                if (string.Equals(warning, value, StringComparison.Ordinal))
                    return;

                warning = value;
                NotifyPropertyChanged(nameof(Warning));
            }
        }

        /// <summary>
        /// Holds the root node after loading, and deeper levels live in each node's Children. Nodes
        /// are added to it through RunOnGui.
        /// </summary>
        public ObservableCollection<ClassicTreeItemViewModel> Items { get; } =
            new ObservableCollection<ClassicTreeItemViewModel>();
        #endregion

        #region Logic

        #region private properties

        private bool initializing;

        /// <summary>
        /// True while LoadTheRootTreeAsync runs. ExpandItemCommand ignores expansions while it is
        /// set, so expansions raised during the initial load do not start a second load.
        /// </summary>
        public bool Initializing
        {
            get => initializing;
            set
            {
                if (initializing == value)
                    return;

                initializing = value;
                NotifyPropertyChanged(nameof(Initializing));
            }
        }

        private bool isModifyEnabled;

        public bool IsModifyEnabled
        {
            get => isModifyEnabled;
            set
            {
                if (isModifyEnabled == value)
                    return;

                isModifyEnabled = value;
                // AreActionsEnabled is derived from this value, so its change is announced as
                // well.
                NotifyPropertyChanged(nameof(AreActionsEnabled));
                NotifyPropertyChanged(nameof(IsModifyEnabled));
            }
        }

        /// <summary>
        /// Actions are offered only when modification is allowed and no folder name is being
        /// edited. For example, IsModifyEnabled true with IsInEditMode true gives false.
        /// </summary>
        public bool AreActionsEnabled => !IsInEditMode && IsModifyEnabled;

        #endregion

        public Action<ModalDialogResult> CloseDialog
        {
            get => closeDialog;
            set
            {
                if (Equals(closeDialog, value))
                    return;

                closeDialog = value;
                NotifyPropertyChanged(nameof(CloseDialog));
            }
        }

        /// <summary>
        /// Raised with the chosen relative path. Choosing the root reports an empty string.
        /// </summary>
        public event TargetChangedEventHandler FixedSuccessfully;

        #region Commands

        public bool IsInEditMode
        {
            get => isInEditMode;
            set
            {
                if (isInEditMode == value)
                    return;

                isInEditMode = value;
                // Announced for the same reason as in IsModifyEnabled, since AreActionsEnabled
                // also reads this flag.
                NotifyPropertyChanged(nameof(AreActionsEnabled));
                NotifyPropertyChanged(nameof(IsInEditMode));
            }
        }

        private Action<ModalDialogResult> closeDialog;
        private bool isInEditMode;
        private ICommand modifyTargetCommand;

        public ICommand ModifyTargetCommand
        {
            get => modifyTargetCommand;
            set
            {
                if (Equals(modifyTargetCommand, value))
                    return;

                modifyTargetCommand = value;
                NotifyPropertyChanged(nameof(ModifyTargetCommand));
            }
        }

        private ICommand expandItemCommand;

        public ICommand ExpandItemCommand
        {
            get => expandItemCommand;
            set
            {
                if (Equals(expandItemCommand, value))
                    return;

                expandItemCommand = value;
                NotifyPropertyChanged(nameof(ExpandItemCommand));
            }
        }

        public ICommand DoubleClickItemCommand { get; }

        private ICommand createNewFolderCommand;
        public ICommand CreateNewFolderCommand
        {
            get => createNewFolderCommand;
            set
            {
                if (Equals(createNewFolderCommand, value))
                    return;

                createNewFolderCommand = value;
                NotifyPropertyChanged(nameof(CreateNewFolderCommand));
            }
        }

        #endregion

        /// <summary>
        /// Runs the FixedSuccessfully handlers synchronously. A handler exception is logged and
        /// then rethrown to the calling command, and with no subscribers nothing happens.
        /// </summary>
        private async Task ModifyTargetAsync(string selectedPath)
        {
            try
            {
                FixedSuccessfully?.Invoke(this, new TargetChangedEventArgs(selectedPath));
            }
            catch(Exception ex)
            {
                await App.Current.Logger.LogErrorAsync("Failed to fix broken frl path", ex);
                throw;
            }
        }

        private async Task CreateNewFolderAsync(object arg)
        {
            // Acts on the node selected anywhere in the tree. With no selection no folder is
            // created.
            var selectedItem = ClassicTreeItemViewModel.FindSelectedItemViewModel(Items);
            if (selectedItem == null)
                return;

            // The node's result tells whether a new folder name is now being edited. Only then
            // does the dialog switch to edit mode, which turns AreActionsEnabled off.
            var editMode = await selectedItem.CreateNewFolderAsync();
            if (editMode)
                IsInEditMode = true;
        }

        /// <summary>
        /// The node is created inside the RunOnGui delegate and read back through ret afterwards.
        /// It inherits the parent's TresorId and is created with its own relative path and a
        /// callback that reports that same path.
        /// </summary>
        private ClassicTreeItemViewModel CreateItem(ClassicTreeItemViewModel parent, string name, bool isSelected = false)
        {
            // The path is built from the name and the parent, and the callback captures this same
            // relP, so choosing the node reports exactly the path it stores.
            var relP = TreeViewItemViewModelBase.BuildRelPath(name, parent);

            ClassicTreeItemViewModel ret = null;
            DispatcherExtensions.RunOnGui(() => ret = new ClassicTreeItemViewModel(parent, parent.TresorId, name, 
                relP, async () => await ModifyTargetAsync(relP), true, isSelected));
            return ret;
        }

        private ClassicTreeItemViewModel CreateRootItem(TresorId tresorId, string name)
        {
            ClassicTreeItemViewModel ret = null;

            // The root keeps an empty relative path for loading, and choosing it reports that
            // empty path as well.
            DispatcherExtensions.RunOnGui(() => ret = new ClassicTreeItemViewModel(null, tresorId, name, 
                string.Empty, async () => await ModifyTargetAsync(string.Empty), true));
            return ret;
        }

        private async Task LoadItemAsync(ClassicTreeItemViewModel node)
        {
            // Nodes with a default tresor id are skipped and get no children list.
            if (node.TresorId == default)
                return;

            // The directory query runs off the calling thread.
            await System.Threading.Tasks.Task.Run(async () =>
            {
                DirectoryChild[] dirs = null;

                try
                {
                    // Queries by _frlVm.TresorId rather than the node's own id, and keeps only
                    // directory entries.
                    var resp = await _coreService.Core.GetDirectoryChildrenAsync(_frlVm.TresorId, node.RelPath);
                    dirs = resp.Result.Child.Where(x => x.IsDirectory).ToArray();
                }
                catch (Exception ex)
                {
                    // A failed query is logged and not rethrown. This leaves dirs null, so no
                    // child nodes are added.
                    await App.Current.Logger.LogErrorAsync("Failed to get directory children for node", ex);
                }

                // Runs whether or not the query worked, so a failed or empty folder still gets an
                // empty children list.
                node.InitEmptyChildren();

                if (dirs != null && dirs.Length > 0)
                {
                    DispatcherExtensions.RunOnGui(() =>
                    {
                        var nodes = dirs.Select(dir => CreateItem(node, dir.Name)).ToList();
                        // Uses ClassicTreeItemViewModel's own ordering, so children are added
                        // already sorted.
                        nodes.Sort();
                        node.Children.AddRange(nodes);
                    });
                }
            });
        }

        private async Task LoadTheRootTreeAsync()
        {
            // Set before the background work and cleared after it, bracketing the whole root load.
            Initializing = true;

            await System.Threading.Tasks.Task.Run(async () =>
            {
                var root = CreateRootItem(_frlVm.TresorId, _frlVm.TresorName);
                // The root is added to Items before its children are requested, so it can be shown
                // before its subfolders.
                DispatcherExtensions.RunOnGui(() => Items.Add(root));
                await LoadItemAsync(root);
                // Expanded only after its children were requested, while Initializing is still
                // true.
                root.IsExpanded = true;
            });

            Initializing = false;
        }

        public class TargetChangedEventArgs : EventArgs
        {
            public TargetChangedEventArgs(string relPath)
            {
                RelPath = relPath;
            }

            public string RelPath { get; }
        }

        public delegate void TargetChangedEventHandler(object sender, TargetChangedEventArgs args);

        /// <summary>
        /// The error flag turns any compiled call to this constructor into a build error, so it is
        /// left to design-time tools.
        /// </summary>
        [Obsolete("Only for designer!", true)]
        public ModifyFileRequestTargetViewModel()
        {
        }

        /// <summary>
        /// PreferredConstructor tells SimpleIoc to build the view model through this constructor
        /// and supply the core service.
        /// </summary>
        [PreferredConstructor]
        public ModifyFileRequestTargetViewModel(ICoreService coreService)
        {
            _coreService = coreService;

            ModifyTargetCommand = new AsyncDelegateCommand(async o =>
            {
                // Uses the node selected anywhere in the tree. With no selection the command does
                // nothing.
                var selected = ClassicTreeItemViewModel.FindSelectedItemViewModel(Items);
                if (selected == null)
                    return;

                await ModifyTargetAsync(selected.RelPath);
            });

            DoubleClickItemCommand = new AsyncDelegateCommand(async o =>
            {
                // A null parameter ends the command without raising FixedSuccessfully.
                var vm = (ClassicTreeItemViewModel)o;
                if(vm == null)
                    return;

                await ModifyTargetAsync(vm.RelPath);
            });

            ExpandItemCommand = new AsyncDelegateCommand(async o =>
            {
                // Ignores expansions during the initial load, for non-node arguments and for the
                // root, whose children LoadTheRootTreeAsync already loads.
                if(Initializing || !(o is ClassicTreeItemViewModel ctvm) || ctvm.IsRootItem())
                    return;

                await System.Threading.Tasks.Task.Run(async () =>
                {
                    await LoadItemAsync(ctvm);
                });
            });

            CreateNewFolderCommand = new AsyncDelegateCommand(CreateNewFolderAsync);
        }

        public async Task InitializeAsync(FileRequestLinkViewModel frlVm, string header, string warning = null)
        {
            _frlVm = frlVm;
            Header = header;
            // A null warning becomes an empty string, so the bound text is empty rather than null.
            Warning = warning ?? string.Empty;

            // Completes once the root load finishes and Initializing is false again.
            await LoadTheRootTreeAsync();
        }
        #endregion
    }
}
