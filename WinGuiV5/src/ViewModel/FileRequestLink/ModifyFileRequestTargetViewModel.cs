/*
 * Dialog view model that shows the folder tree of one tresor and reports the folder the user
 * picks. InitializeAsync must run first. It stores the FileRequestLinkViewModel, header and
 * warning, then builds a root item and loads the root's direct subdirectories from the core
 * service. Deeper levels load only when ExpandItemCommand fires for a non-root item. Picking a
 * folder through the modify command, a double click or an item's own callback raises
 * FixedSuccessfully with that folder's relative path, and the subscriber decides what to do with
 * it. Directory listings are fetched on background tasks, while tree items are created and
 * attached through RunOnGui.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight.Ioc;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model.Commands;
using WinGuiV5.Services;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel.FileRequestLink
{
    public class ModifyFileRequestTargetViewModel : ViewModelBase, Windows.IModalViewModel, ITreeViewHostViewModel
    {
        public delegate void TargetChangedEventHandler(object sender, TargetChangedEventArgs args);
        /// <summary>
        /// ModifyTargetAsync raises this with the chosen item's relative path, which is an empty
        /// string when the root is chosen.
        /// </summary>
        public event TargetChangedEventHandler FixedSuccessfully;

        public class TargetChangedEventArgs : EventArgs
        {
            public string RelPath { get; }

            public TargetChangedEventArgs(string relPath)
            {
                RelPath = relPath;
            }
        }

        /// <summary>
        /// InitializeAsync sets this, and every tree load reads its TresorId, so it has to be set
        /// before any load or expand runs.
        /// </summary>
        private FileRequestLinkViewModel _frlVm;
        
        private readonly ICoreService _coreService;
        private string header;
        public string Header
        {
            get => header;
            private set
            {
                if (string.Equals(header, value, StringComparison.Ordinal))
                {
                    return;
                }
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
                {
                    return;
                }
                warning = value;
                NotifyPropertyChanged(nameof(Warning));
            }
        }

        private bool initializing;
        public bool Initializing
        {
            get => initializing;
            set
            {
                if (initializing == value)
                {
                    return;
                }
                initializing = value;
                NotifyPropertyChanged(nameof(Initializing));
            }
        }

        private bool isModifyEnabled;
        public bool IsModifyEnabled
        {
            get { return isModifyEnabled; }
            set
            {
                if (isModifyEnabled == value)
                {
                    return;
                }
                isModifyEnabled = value;
                // AreActionsEnabled depends on this flag and on IsInEditMode, so both setters
                // raise it. For example, with modify enabled it is true, and entering edit mode
                // turns it false.
                NotifyPropertyChanged(nameof(AreActionsEnabled));
                NotifyPropertyChanged(nameof(IsModifyEnabled));
            }
        }

        public bool AreActionsEnabled => !IsInEditMode && IsModifyEnabled;

        private Action<Windows.ModalDialogResult> closeDialog;
        public Action<Windows.ModalDialogResult> CloseDialog
        {
            get => closeDialog;
            set
            {
                if (Equals(closeDialog, value))
                {
                    return;
                }
                closeDialog = value;
                NotifyPropertyChanged(nameof(CloseDialog));
            }
        }

        private bool isInEditMode;
        public bool IsInEditMode
        {
            get { return isInEditMode; }
            set
            {
                if (isInEditMode == value)
                {
                    return;
                }
                isInEditMode = value;
                NotifyPropertyChanged(nameof(AreActionsEnabled));
                NotifyPropertyChanged(nameof(IsInEditMode));
            }
        }

        public ObservableCollection<ClassicTreeItemViewModel> Items { get; } = new ObservableCollection<ClassicTreeItemViewModel>();

        private ICommand modifyTargetCommand;
        public ICommand ModifyTargetCommand
        {
            get => modifyTargetCommand;
            set
            {
                if (Equals(modifyTargetCommand, value))
                {
                    return;
                }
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
                {
                    return;
                }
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
                {
                    return;
                }
                createNewFolderCommand = value;
                NotifyPropertyChanged(nameof(CreateNewFolderCommand));
            }
        }

        public ICommand SelectedItemCommand { get; }

        /// <summary>
        /// Obsolete with error set to true turns any call to this constructor into a compile error,
        /// so it cannot be used at run time.
        /// </summary>
        [Obsolete("Only for designer!", true)]
        public ModifyFileRequestTargetViewModel()
        {
        }

        [PreferredConstructor]
        public ModifyFileRequestTargetViewModel(ICoreService coreService)
        {
            _coreService = coreService;
            // Nothing in this class sets the flag to true later, so AreActionsEnabled stays false
            // unless outside code enables it.
            IsModifyEnabled = false;

            // Acts on whichever item FindSelectedItemViewModel returns from Items; when nothing is
            // selected, the command does nothing.
            ModifyTargetCommand = new AsyncDelegateCommand(async _ => {
                var item = ClassicTreeItemViewModel.FindSelectedItemViewModel(Items);
                if (item == null) return;
                await ModifyTargetAsync(item.RelPath);
            }, () => true);

            DoubleClickItemCommand = new AsyncDelegateCommand(async arg => {
                var item = (ClassicTreeItemViewModel) arg;
                if (item == null) return;
                await ModifyTargetAsync(item.RelPath);
            }, () => true);

            ExpandItemCommand = new AsyncDelegateCommand(async arg => {
                // Expansion is ignored while the initial load is running, for arguments that are
                // not tree items, and for the root, whose children LoadTheRootTreeAsync loads
                // itself.
                if (Initializing || !(arg is ClassicTreeItemViewModel ctvm) || ctvm.IsRootItem())
                {
                    return;
                }

                await Task.Run(async () => { await LoadItemAsync(ctvm); });
            }, () => true);

            CreateNewFolderCommand = new AsyncDelegateCommand(CreateNewFolderAsync, () => true);
        }

        /// <summary>
        /// A null warning becomes an empty string. The returned task completes only after the root
        /// and its first level have loaded.
        /// </summary>
        public async Task InitializeAsync(FileRequestLinkViewModel frlVm, string header, string warning = null)
        {
            _frlVm = frlVm;
            Header = header;
            Warning = warning ?? string.Empty;

            await LoadTheRootTreeAsync();
        }

        private async Task ModifyTargetAsync(string selectedPath)
        {
            try
            {
                // Handlers run synchronously inside this call. An exception from one is logged and
                // rethrown, so the task returned to the command faults.
                FixedSuccessfully?.Invoke(this, new TargetChangedEventArgs(selectedPath));
            }
            catch (Exception e)
            {
                await App.Current.Logger.LogErrorAsync("Failed to fix broken frl path", e);
                throw;
            }
        }

        private async Task CreateNewFolderAsync(object arg)
        {
            var item = ClassicTreeItemViewModel.FindSelectedItemViewModel(Items);
            if (item == null)
                return;

            // Edit mode turns on only when the item reports that a folder was created. That
            // disables the actions through AreActionsEnabled.
            if (await item.CreateNewFolderAsync(true))
            {
                IsInEditMode = true;
            }
        }

        private ClassicTreeItemViewModel CreateItem(ClassicTreeItemViewModel parent,
            string name, bool isSelected = false)
        {
            // The path is built from the name and the parent, then captured by the item's
            // callback, so choosing that item reports exactly this path.
            string relP = TreeViewItemViewModelBase.BuildRelPath(name, parent);
            ClassicTreeItemViewModel ret = null;
            // The item is created inside RunOnGui and returned afterwards, so a non-null result
            // depends on the delegate having run before RunOnGui returns.
            Utilities.DispatcherExtensions.RunOnGui(() =>
             {
                 ret = new ClassicTreeItemViewModel(parent, parent.TresorId, name, relP, async () => await ModifyTargetAsync(relP),
                     true, isSelected);
             });
            return ret;
        }

        private ClassicTreeItemViewModel CreateRootItem(TresorId tresorId, string name)
        {
            ClassicTreeItemViewModel ret = null;
            Utilities.DispatcherExtensions.RunOnGui(() =>
            {
                // The root's relative path is empty, so its children's paths start at the top of
                // the tresor. Its callback reports that empty path as well.
                ret = new ClassicTreeItemViewModel(null, tresorId, name, string.Empty, async () => await ModifyTargetAsync(string.Empty), true, false);
            });
            return ret;
        }

        private async Task LoadItemAsync(ClassicTreeItemViewModel node)
        {
            // A node that has the default tresor id is left untouched: nothing is queried and its
            // children are not reset.
            if (node.TresorId == default(TresorId))
            {
                return;
            }
            await Task.Run(async () =>
                {
                    DirectoryChild[] dirs = null;
                    try
                    {
                        // The query uses the link's tresor id together with the node's relative
                        // path, and only directory entries are kept.
                        var children = await _coreService.Core.GetDirectoryChildrenAsync(_frlVm.TresorId, node.RelPath);
                        dirs = children.Result.Child.Where(x => x.IsDirectory).ToArray();
                    }
                    catch (Exception e)
                    {
                        // On failure the error is only logged and dirs stays null, so the node
                        // ends up with an empty child list instead of an error.
                        await App.Current.Logger.LogErrorAsync("Failed to get directory children for node", e);
                    }

                    // This runs on every path past the tresor check, including a failed listing
                    // and a listing with no directories.
                    node.InitEmptyChildren();
                    if (dirs != null && dirs.Length > 0)
                    {
                        Utilities.DispatcherExtensions.RunOnGui(() =>
                            {
                                var dirsViewmodels = dirs.Select(dir => CreateItem(node, dir.Name)).ToList();
                                // List.Sort uses the items' own default comparison to order them,
                                // and they are then added to the node as one batch.
                                dirsViewmodels.Sort();
                                node.Children.AddRange(dirsViewmodels);
                            }
                        );
                    }
                }
            );
        }

        private async Task LoadTheRootTreeAsync()
        {
            // While this is true, ExpandItemCommand ignores expansions. It is reset only after the
            // whole root load completes.
            Initializing = true;
            await Task.Run(async () =>
            {
                var root = CreateRootItem(_frlVm.TresorId, _frlVm.TresorName);

                // The root is added to Items before its children are fetched, so it appears in the
                // tree first.
                Utilities.DispatcherExtensions.RunOnGui(() => { Items.Add(root); });
                await LoadItemAsync(root);

                // The root is expanded only after its children are loaded. The expand command
                // skips the root, so this starts no second load.
                root.IsExpanded = true;
            });
            Initializing = false;
        }
    }
}
