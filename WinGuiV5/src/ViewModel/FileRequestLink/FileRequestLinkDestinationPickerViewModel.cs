/*
 * Presents a tree of tresors and their folders so the user can pick where a file request link
 * should deliver uploads, and passes the pick to the chooseAction callback as a tresor id plus a
 * relative path. Each item's enabled state is set separately: top-level tresors need
 * CanCreateFileRequestLink equal to Ok in the core cache, and folders take their parent's state.
 * Choosing an item that is still being renamed postpones the pick until the rename finishes, and
 * IsModifyEnabled stays false in between. InitializeAsync must run to fill Items before
 * ChooseCommand can find a selection.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model;
using WinGuiV5.Model.Commands;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.Model.FileRequestLink;
using WinGuiV5.Services;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel.FileRequestLink
{
    public class FileRequestLinkDestinationPickerViewModel : SelectorViewModelBase
    {
        private readonly ITresorService _tresorService;
        /// <summary>
        /// Receives each pick, either straight from ChooseCommand or from Item_RenameFinished after
        /// a rename. It may be null, and then ItemChosen does nothing.
        /// </summary>
        private Action<TresorId, string> _chooseAction;

        private ICommand _chooseCommand;
        public ICommand ChooseCommand
        {
            get
            {
                return _chooseCommand;
            }
            set
            {
                if (Equals(_chooseCommand, value))
                {
                    return;
                }

                _chooseCommand = value;
                NotifyPropertyChanged(nameof(ChooseCommand));
            }
        }

        private ICommand _cancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                return _cancelCommand;
            }
            set
            {
                if (Equals(_cancelCommand, value))
                {
                    return;
                }

                _cancelCommand = value;
                NotifyPropertyChanged(nameof(CancelCommand));
            }
        }

        /// <summary>
        /// Starts true, which matches the state before any item is selected. OnItemSelected
        /// recalculates it from the selected item's tresor id.
        /// </summary>
        private bool _isRootSelected = true;
        public bool IsRootSelected
        {
            get
            {
                return _isRootSelected;
            }
            set
            {
                if (_isRootSelected == value)
                {
                    return;
                }

                _isRootSelected = value;
                NotifyPropertyChanged(nameof(IsRootSelected));
            }
        }

        public FileRequestLinkDestinationPickerViewModel(ICoreService coreService, ITresorService tresorService, Action<TresorId, string> chooseAction, Action backAction) : base (coreService)
        {
            // Modification starts off. Only Item_RenameFinished turns it back on, after a
            // postponed pick is delivered.
            IsModifyEnabled = false;
            _chooseAction = chooseAction;
            _tresorService = tresorService;

            ChooseCommand = new DelegateCommand(
                arg =>
                {
                    var selectedItem = ClassicTreeItemViewModel.FindSelectedItemViewModel(Items);

                    if (selectedItem == null)
                    {
                        return;
                    }

                    // While a rename is in progress the choice is postponed. Item_RenameFinished
                    // completes it using the item's final state and unsubscribes itself, so each
                    // postponed pick fires once.
                    if (selectedItem.IsAlreadyRenaming)
                    {
                        IsModifyEnabled = false;
                        selectedItem.RenameFinished += Item_RenameFinished;
                        return;
                    }

                    // Root and ZenlaVoem items give an empty relative path, which stands for the
                    // tresor itself rather than a folder inside it.
                    string relPath = selectedItem.IsRoot || selectedItem.IsZenlaVoem ? "" : selectedItem.RelPath;

                    ItemChosen(selectedItem.TresorId, relPath);
                });

            CancelCommand = new DelegateCommand(
                _ =>
                {
                    backAction.Invoke();
                }
            );
        }

        /// <summary>
        /// Never returns null. When the base finds no selection, it builds a fresh item with an
        /// empty TresorId, an empty relative path and the tresors navigation title, so callers
        /// always get an item that reads as the root.
        /// </summary>
        protected override ClassicTreeItemViewModel GetSelectedItem()
        {
            var result = base.GetSelectedItem();

            if (result == null)
            {
                result = CreateItem(null, new TresorId(), Properties.Resources.MainWindow_Navigation_Tresors, string.Empty, true, true);
            }

            return result;
        }

        /// <summary>
        /// Runs inside HandleExceptions with a CommonErrorHandler, so an exception from the
        /// callback goes to that handler instead of escaping the rename event. IsModifyEnabled is
        /// set back only after ItemChosen returns.
        /// </summary>
        private void Item_RenameFinished(TreeViewItemViewModelBase sender, string newName)
        {
            ErrorHandlerUtils.HandleExceptions(() =>
            {
                sender.RenameFinished -= Item_RenameFinished;
                string relPath = sender.IsRoot ? "" : sender.RelPath;
                ItemChosen(sender.TresorId, relPath);
                IsModifyEnabled = true;
            }, new CommonErrorHandler());
        }

        protected override void ItemChosen(TresorId tresorId, string relPath)
        {
            _chooseAction?.Invoke(tresorId, relPath);
        }

        protected override bool IsItemEnabled(ClassicTreeItemViewModel parent, TresorId tresorId, string relPath, bool isDirectory)
        {
            // The root has no tresor id or an id of 0, and it is always enabled.
            if (!tresorId.HasValue || tresorId.Value == 0) 
            {           
                return true;
            }

            // Directories directly under the root (parent with no container and no tresor) are
            // tresors. They are enabled only when found in the cache with CanCreateFileRequestLink
            // equal to ErrorCode.Ok. A tresor missing from the cache is disabled. Deeper
            // items take their parent's state.
            if ((string.IsNullOrEmpty(parent.ContainerId) && !parent.TresorId.HasValue) && isDirectory)
            {
                // For example, a directory with tresor id 7 directly under the root is enabled
                // only if Cache.Tresors holds key 7 and that tresor's proto reports Ok. Any other
                // error code disables it.
                return _coreService.Cache.Tresors.TryGetValue(tresorId, out var tresor) && tresor.Proto.CanCreateFileRequestLink == Error.Types.ErrorCode.Ok;
            }

            return parent.IsEnabled;
        }

        protected override bool IsSubfolderParentEnabled(ClassicTreeItemViewModel parent, string containerId, string relPath)
        {
            // Every subfolder parent counts as enabled, whatever its container or path.
            return true;
        }

        protected override void OnItemSelected(ClassicTreeItemViewModel item)
        {
            // An item without a tresor id is the root, so IsRootSelected becomes true. Selecting
            // any tresor or folder makes it false.
            IsRootSelected = !item.TresorId.HasValue;
        }

        public Task InitializeAsync()
        {
            // AddRootAndChildren runs synchronously between the two Initializing assignments, so
            // the returned task is already complete.
            Initializing = true;
            AddRootAndChildren();
            Initializing = false;
            return CompletedTask;
        }
    }
}
