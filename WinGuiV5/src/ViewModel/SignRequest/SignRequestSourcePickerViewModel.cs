/*
 * Drives a tree picker in which the user chooses a PDF in the cloud as the source of a sign
 * request, and reports its tresor id and relative path to the host. The selector base builds the
 * tree through the overrides here. Only directories and .pdf files are listed, and every item uses
 * a file-aware tree item type. Initialization also loads the root tresor's own children straight
 * from the core service. A file is disabled when a document-signing live link already exists for
 * it.
 */
using System.Linq;
using System.Windows.Input;
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model.Commands;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Utilities.CollectionExtensions;

namespace WinGuiV5.ViewModel.SignRequest
{
    public class SignRequestSourcePickerViewModel : SelectorViewModelBase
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

        private bool _isFileSelected;
        public bool IsFileSelected
        {
            get => _isFileSelected;
            set
            {
                if (_isFileSelected == value)
                {
                    return;
                }

                _isFileSelected = value;
                NotifyPropertyChanged();
            }
        }

        public SignRequestSourcePickerViewModel(ISignRequestCreateHost host, ICoreService coreService, ITresorService tresorService) : base(coreService)
        {
            _host = host;
            _tresorService = tresorService;

            IsModifyEnabled = false;

            ChooseCommand = new DelegateCommand(arg =>
            {
                // With no selection, choosing does nothing. A renaming item waits for
                // Item_RenameFinished, with editing switched off meanwhile.
                var item = ClassicTreeItemViewModel.FindSelectedItemViewModel(Items);
                if (item == null)
                {
                    return;
                }

                if (item.IsAlreadyRenaming)
                {
                    IsModifyEnabled = false;
                    item.RenameFinished += Item_RenameFinished;
                }
                else
                {
                    // Root-tresor children carry their name as relPath (see InitializeAsync), so
                    // every item, at any depth, is chosen by its RelPath.
                    var path = item.RelPath;
                    ItemChosen(item.TresorId, path);
                }
            });

            // Closing sends a default tresor id and an empty path through the same host callback.
            CloseCommand = new DelegateCommand(_ => ItemChosen(default, ""));

            // Double-click opens directories and chooses files. A directory expands only when it
            // is collapsed and enabled, and anything that is not a FileTypeTreeItemViewModel is
            // ignored.
            DoubleClickItemCommand = new DelegateCommand(arg =>
            {
                var item = arg as FileTypeTreeItemViewModel;
                if (item == null)
                {
                    return;
                }

                if (item.IsDirectory)
                {
                    if (!item.IsExpanded && item.IsEnabled)
                    {
                        ExpandItemCommand.Execute(item);
                    }
                }
                else
                {
                    ItemChosen(item.TresorId, item.RelPath);
                }
            });

            TaskUtilities.FireAndForgetQuietAsync(InitializeAsync(), null);
        }

        protected override bool ChildSelector(DirectoryChild directoryChild)
        {
            // Case is folded before the suffix test, so "Contract.PDF" is kept and "notes.txt" is
            // dropped; directories always pass.
            return directoryChild.IsDirectory || directoryChild.Name.ToLower().EndsWith(".pdf");
        }

        protected override ClassicTreeItemViewModel GetSelectedItem()
        {
            // With nothing selected, a parentless enabled directory item labelled as the tresor
            // list, with an empty path, is returned instead of null.
            return base.GetSelectedItem() ?? CreateItem(null, default, Resources.MainWindow_Navigation_Tresors, string.Empty, isDirectory: true, isEnabled: true);
        }

        private void Item_RenameFinished(TreeViewItemViewModelBase sender, string newName)
        {
            ErrorHandlerUtils.HandleExceptions(() =>
            {
                // Unsubscribed first so the deferred choice is made once. The root maps to an
                // empty path, and editing comes back on after the choice is reported.
                sender.RenameFinished -= Item_RenameFinished;

                var path = sender.IsRoot ? "" : sender.RelPath;
                ItemChosen(sender.TresorId, path);

                IsModifyEnabled = true;
            }, new CommonErrorHandler());
        }

        protected override void ItemChosen(TresorId tresorId, string relPath)
        {
            _host.OnCloudSourceFileSelected(tresorId, relPath);
        }

        protected override bool IsItemEnabled(ClassicTreeItemViewModel parent, TresorId tresorId, string relPath, bool isDirectory)
        {
            // A disabled parent disables everything under it.
            if (!parent.IsEnabled)
            {
                return false;
            }

            // Directories right under the top level, whose parent has no container id and no
            // tresor id, need a cached tresor that allows e-sign requests.
            if (string.IsNullOrEmpty(parent.ContainerId) && !parent.TresorId.HasValue && isDirectory)
            {
                return _coreService.Cache.Tresors.TryGetValue(tresorId, out var tresorState) && tresorState.Proto.CanCreateEsignRequest;
            }

            // Other directories are enabled. A file is enabled only if no cached live link is a
            // document-signing link for the same tresor and relPath. For example, with such a link
            // for tresor T and "a.pdf", that file is disabled while "b.pdf" in T stays enabled.
            return isDirectory || _coreService.Cache.LiveLinks.Values.FirstOrDefault(wrapper => wrapper.Proto.IsDocumentSigning() && wrapper.TresorId == tresorId && wrapper.Proto.RelPath == relPath) == null;
        }

        protected override bool IsSubfolderParentEnabled(ClassicTreeItemViewModel parent, string containerId, string relPath)
        {
            return false;
        }

        protected override void OnItemSelected(ClassicTreeItemViewModel item)
        {
            IsRootSelected = item.IsRoot;
            // Comparing with false turns the nullable result into a plain bool: a file gives true,
            // while a directory or an item of another type gives false.
            IsFileSelected = (item as FileTypeTreeItemViewModel)?.IsDirectory == false;
        }

        protected override ClassicTreeItemViewModel CreateItem(ClassicTreeItemViewModel parent, TresorId tresorId, string name, string relPath, bool isDirectory, bool isEnabled)
        {
            // Every item is built as a FileTypeTreeItemViewModel, which the double-click command
            // and OnItemSelected test for. No per-item double-click handler is passed.
            return new FileTypeTreeItemViewModel(parent, tresorId, name, relPath, doubleClickHandler: null, isDirectory: isDirectory, isEnabled: isEnabled);
        }

        private async Task InitializeAsync()
        {
            Initializing = true;

            var rootItem = AddRootAndChildren();
            var rootTresorId = _tresorService.GetRootTresorId();

            // Code up to this await runs inside the constructor. The root tresor's children are
            // fetched at the empty path.
            var (response, _) = await _coreService.Core.GetDirectoryChildrenAsync(rootTresorId, "").CallAsync<GetDirectoryChildrenResult, DirectoryChildren>();
            // A null response or child list falls back to an empty collection, so the loop adds
            // nothing.
            foreach (var directoryChild in response?.Child?.Where(ChildSelector) ?? new Google.Protobuf.Collections.RepeatedField<DirectoryChild>())
            {
                // Children of the root tresor get their name as relPath, as IsItemEnabled is given.
                var child = CreateItem(rootItem, rootTresorId, directoryChild.Name, directoryChild.Name, directoryChild.IsDirectory,
                    IsItemEnabled(rootItem, rootTresorId, directoryChild.Name, directoryChild.IsDirectory));

                // Children are added through AddOnGui, as this code runs after an await.
                rootItem.Children.AddOnGui(child);
            }

            Initializing = false;
        }
    }

    public class SignRequestSourcePickerViewModelDesignTime : SignRequestSourcePickerViewModel
    {
        public SignRequestSourcePickerViewModelDesignTime() : base(null, null, null)
        {
        }
    }
}
