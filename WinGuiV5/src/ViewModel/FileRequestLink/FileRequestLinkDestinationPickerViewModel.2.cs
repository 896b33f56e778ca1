/*
 * Lets the user pick the destination folder for a file request link from a tree with one root per
 * tresor, and hands the chosen tresor and relative path to a callback supplied by the creator.
 * InitializeAsync fills Items with the roots, and the base class and IsItemEnabled decide which
 * nodes can be used. ChooseCommand resolves the selected node and calls ItemChosen, which forwards
 * to the callback. If the node is still being renamed, the choice is put off until its
 * RenameFinished event fires, and modifying stays disabled until then. CancelCommand only runs the
 * back action given to the constructor.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Analytics.Events;
using WinGuiV5.Model.Commands;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.Model.FolderSelector;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.ViewModel.Tresor.ContextMenus;

namespace WinGuiV5.ViewModel.FileRequestLink
{
    public class FileRequestLinkDestinationPickerViewModel : FolderSelectorViewModelBase
    {
        /// <summary>
        /// Receives the picked tresor id and relative path; when null, choosing an item has no
        /// effect because of the null-conditional call in ItemChosen.
        /// </summary>
        private Action<TresorId, string> _chooseAction;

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

        private ICommand _cancelCommand;
        public ICommand CancelCommand
        {
            get => _cancelCommand;
            set
            {
                if (Equals(_cancelCommand, value))
                {
                    return;
                }

                _cancelCommand = value;
                NotifyPropertyChanged();
            }
        }

        protected override void ItemChosen(TresorId tresorId, string relPath)
        {
            _chooseAction?.Invoke(tresorId, relPath);
        }

        /// <summary>
        /// A node is enabled exactly when its parent is, so a tresor root that was created disabled
        /// carries that state down to the children built under it.
        /// </summary>
        protected override bool IsItemEnabled(ClassicTreeItemViewModel parent, string relPath)
        {
            return parent.IsEnabled;
        }

        public FileRequestLinkDestinationPickerViewModel(ICoreService coreService,
            Action<TresorId, string> chooseAction,
            Action backAction) : base(coreService)
        {
            _chooseAction = chooseAction;

            ChooseCommand = new DelegateCommand(arg =>
            {
                // With nothing selected the command does nothing.
                var item = ClassicTreeItemViewModel.FindSelectedItemViewModel(Items);
                if (item == null)
                {
                    return;
                }

                // The final relative path is only known once the rename completes, so the choice
                // is replayed from Item_RenameFinished, which also turns IsModifyEnabled back on.
                if (item.IsAlreadyRenaming)
                {
                    IsModifyEnabled = false;
                    item.RenameFinished += Item_RenameFinished;
                    return;
                }
                
                // A root node stands for the whole tresor and is reported with an empty relative
                // path instead of its own RelPath.
                var relPath = item.IsRoot ? string.Empty : item.RelPath;
                ItemChosen(item.TresorId, relPath);
            });


            CancelCommand = new DelegateCommand((_) => backAction.Invoke());
        }

        private void Item_RenameFinished(TreeViewItemViewModelBase sender, string newName)
        {
            ErrorHandlerUtils.HandleExceptions(
                () =>
                {
                    // Unsubscribing first means a later rename of the same node does not trigger a
                    // second choice.
                    sender.RenameFinished -= Item_RenameFinished;
                    var relPath = sender.IsRoot ? string.Empty : sender.RelPath;
                    ItemChosen(sender.TresorId, relPath);
                    IsModifyEnabled = true;
                    
                } , new CommonErrorHandler());
            
        }
        
        /// <summary>
        /// Builds the roots synchronously and returns an already completed task, with Initializing
        /// raised for the duration of the loop.
        /// </summary>
        public Task InitializeAsync()
        {
            Initializing = true;
            var tressors = _coreService.Cache.Tresors.Values.ToList();
            // Sorting by name in the current culture, for example "beta" and "Alpha", gives
            // "Alpha" first, which becomes the order of the roots in Items.
            tressors.Sort((a, b) => string.Compare(a.Proto.Name, b.Proto.Name, StringComparison.CurrentCulture));
            foreach (var tr in tressors)
            {
                // A root is enabled only when the tresor's CanCreateFileRequestLink equals
                // Success, and because of IsItemEnabled its children follow it.
                var root = CreateItem(null, tr.TresorId, tr.Proto.Name, string.Empty, tr.Proto.CanCreateFileRequestLink == Error.Types.ErrorCode.Success);
                DispatcherExtensions.RunOnGui(() => Items.Add(root));
            }
            Initializing = false;
            return CompletedTask;
        }
    }
}
