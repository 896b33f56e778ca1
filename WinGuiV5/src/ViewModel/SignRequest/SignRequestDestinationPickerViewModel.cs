/*
 * Drives a folder-tree picker in which the user chooses where a sign request goes, and reports the
 * choice to the host as a tresor id plus relative path. The shared selector base builds the tree
 * and calls the overrides here to decide which items are enabled and to pass on the chosen item.
 * Choosing while an item is being renamed is put off until the rename ends. Subfolder parents are
 * never enabled, and top-level tresors only when the cache says they allow e-sign requests.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model.Commands;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel.SignRequest
{
    public class SignRequestDestinationPickerViewModel : SelectorViewModelBase
    {
        private readonly ISignRequestCreateHost _host;
        private readonly ITresorService _tresorService;

        private ICommand _chooseCommand;

        public ICommand ChooseCommand
        {
            get => _chooseCommand;
            set
            {
                if (Equals(_chooseCommand, value))
                {
                    return;
                }

                _chooseCommand = value;
                NotifyPropertyChanged();
            }
        }

        private ICommand _closeCommand;

        public ICommand CloseCommand
        {
            get => _closeCommand;
            set
            {
                if (Equals(_closeCommand, value))
                {
                    return;
                }

                _closeCommand = value;
                NotifyPropertyChanged();
            }
        }

        private bool _isRootSelected = true;
        public bool IsRootSelected
        {
            get => _isRootSelected;
            set
            {
                if (_isRootSelected == value)
                {
                    return;
                }

                _isRootSelected = value;
                NotifyPropertyChanged();
            }
        }

        private bool _isSubfolderParentSelected;
        public bool IsSubfolderParentSelected
        {
            get => _isSubfolderParentSelected;
            set
            {
                if (_isSubfolderParentSelected == value)
                {
                    return;
                }

                _isSubfolderParentSelected = value;
                NotifyPropertyChanged();
            }
        }

        public SignRequestDestinationPickerViewModel(ISignRequestCreateHost host, ICoreService coreService, ITresorService tresorService) : base(coreService)
        {
            _host = host;
            _tresorService = tresorService;

            IsModifyEnabled = false;

            // With no selected item the command does nothing.
            ChooseCommand = new DelegateCommand(arg =>
            {
                var item = ClassicTreeItemViewModel.FindSelectedItemViewModel(Items);
                if (item == null)
                {
                    return;
                }

                // An item mid-rename is not chosen yet: editing is switched off and the choice is
                // made in Item_RenameFinished instead.
                if (item.IsAlreadyRenaming)
                {
                    IsModifyEnabled = false;
                    item.RenameFinished += Item_RenameFinished;
                }
                else
                {
                    // The root and IsZenlaVoem items map to an empty path, so the tresor itself
                    // becomes the destination folder.
                    var path = item.IsRoot || item.IsZenlaVoem ? "" : item.RelPath;
                    ItemChosen(item.TresorId, path);
                }
            });
            // Closing reports a default tresor id with an empty path through the same host
            // callback.
            CloseCommand = new DelegateCommand(_ => ItemChosen(default, ""));

            // InitializeAsync contains no await, so the tree is built synchronously inside the
            // constructor and FireAndForgetQuietAsync only receives an already completed task.
            TaskUtilities.FireAndForgetQuietAsync(InitializeAsync(), null);
        }

        protected override ClassicTreeItemViewModel GetSelectedItem()
        {
            // With nothing selected, a parentless enabled directory item is returned instead of
            // null, labelled as the tresor list, with a default tresor id and an empty path.
            return base.GetSelectedItem() ?? CreateItem(null, default, Resources.MainWindow_Navigation_Tresors, string.Empty, isDirectory: true, isEnabled: true);
        }

        private void Item_RenameFinished(TreeViewItemViewModelBase sender, string newName)
        {
            ErrorHandlerUtils.HandleExceptions(() =>
            {
                // Unsubscribing first makes this handler run once per deferred choice, and editing
                // is switched back on only after the choice is reported.
                sender.RenameFinished -= Item_RenameFinished;

                var path = sender.IsRoot ? "" : sender.RelPath;
                ItemChosen(sender.TresorId, path);

                IsModifyEnabled = true;
            }, new CommonErrorHandler());
        }

        protected override void ItemChosen(TresorId tresorId, string relPath)
        {
            _host.OnDestinationFolderSelected(tresorId, relPath);
        }

        protected override bool IsItemEnabled(ClassicTreeItemViewModel parent, TresorId tresorId, string relPath, bool isDirectory)
        {
            // A parent with neither container id nor tresor id is treated as the top level. Its
            // children are enabled only if the tresor is in the cache and allows e-sign requests,
            // and an uncached tresor counts as disabled. Deeper items inherit the parent's state,
            // so the subfolders of a disabled tresor come out disabled too.
            if (string.IsNullOrEmpty(parent.ContainerId) && !parent.TresorId.HasValue)
            {
                return _coreService.Cache.Tresors.TryGetValue(tresorId, out var tresorState) && tresorState.Proto.CanCreateEsignRequest;
            }
            return parent.IsEnabled;
        }

        protected override bool IsSubfolderParentEnabled(ClassicTreeItemViewModel parent, string containerId, string relPath)
        {
            return false;
        }

        protected override void OnItemSelected(ClassicTreeItemViewModel item)
        {
            // Sets two flags for bindings: whether the root is selected, and whether the item has
            // a container id.
            IsRootSelected = item.IsRoot;
            IsSubfolderParentSelected = !string.IsNullOrEmpty(item.ContainerId);
        }

        private Task InitializeAsync()
        {
            Initializing = true;

            AddRootAndChildren();

            Initializing = false;

            return CompletedTask;
        }
    }

    public class SignRequestDestinationPickerViewModelDesignTime : SignRequestDestinationPickerViewModel
    {
        public SignRequestDestinationPickerViewModelDesignTime() : base(null, null, null)
        {
        }
    }
}
