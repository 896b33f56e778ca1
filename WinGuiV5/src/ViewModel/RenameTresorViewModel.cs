/*
 * View model for the tresor rename dialog. OnNavigatedToAsync fills the old name, permission,
 * sharing flag and the rename-for-all options from a navigation parameter, then prefills the new
 * name with the old one. RenameCommand only closes the last dialog with a true result; this class
 * performs no rename itself.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Model.Commands;
using WinGuiV5.Services;
using WinGuiV5.Utilities;

using Permission = Zenlavo.AsyncApi.Messages.TresorMemberState.Types.Permission;

namespace WinGuiV5.ViewModel
{
    public class RenameTresorViewModel : ViewModelBase
    {
        private readonly IDialogService _dialogService;
        private string _initialTresorName;
        private string _newTresorName;
        private bool _canSetRenameAll;
        private bool _isCheckboxEnabled;
        private Permission _permission;
        /// <summary>
        /// Starts true, so before navigation the rename-for-all choice is on.
        /// </summary>
        private bool _renameForAll = true;
        private bool _isShared;

        public string InitialTresorName {
            get => _initialTresorName;
            set
            {
                if (string.Equals(_initialTresorName, value, StringComparison.Ordinal))
                {
                    return;
                }

                _initialTresorName = value;
                NotifyPropertyChanged(nameof(InitialTresorName));
            }
        }

        public string NewTresorName
        {
            get => _newTresorName;
            set
            {
                if (string.Equals(_newTresorName, value, StringComparison.Ordinal))
                {
                    return;
                }

                _newTresorName = value;
                // RenameEnabled is derived from this name, so the view is told to re-read it
                // whenever the name changes.
                NotifyPropertyChanged(nameof(RenameEnabled));
                NotifyPropertyChanged(nameof(NewTresorName));
            }
        }

        /// <summary>
        /// True once the new name has at least one character, so a blank field turns it off.
        /// </summary>
        public bool RenameEnabled => NewTresorName.Length > 0;

        public bool CanSetRenameAll
        {
            get => _canSetRenameAll;
            set
            {
                if (_canSetRenameAll == value)
                {
                    return;
                }

                _canSetRenameAll = value;
                NotifyPropertyChanged(nameof(CanSetRenameAll));
            }
        }

        public bool IsCheckboxEnabled
        {
            get => _isCheckboxEnabled;
            set
            {
                if (_isCheckboxEnabled == value)
                {
                    return;
                }

                _isCheckboxEnabled = value;
                NotifyPropertyChanged(nameof(IsCheckboxEnabled));
            }
        }

        public Permission Permission
        {
            get => _permission;
            set
            {
                if (_permission == value)
                {
                    return;
                }

                _permission = value;
                NotifyPropertyChanged(nameof(Permission));
            }
        }

        public bool RenameForAll
        {
            get => _renameForAll;
            set
            {
                if (_renameForAll == value)
                {
                    return;
                }

                _renameForAll = value;
                NotifyPropertyChanged(nameof(RenameForAll));
            }
        }

        public bool IsShared
        {
            get => _isShared;
            set
            {
                if (_isShared == value)
                {
                    return;
                }

                _isShared = value;
                NotifyPropertyChanged(nameof(IsShared));
            }
        }

        public ICommand RenameCommand { get; }

        public RenameTresorViewModel(IDialogService dialogService)
        {
            _dialogService = dialogService;

            // The command parameter is ignored.
            RenameCommand = new DelegateCommand(_ => Rename());
        }

        public override Task OnNavigatedToAsync(object parameter)
        {
            // Any other parameter type leaves every property unchanged and still completes.
            if (!(parameter is RenameTresorViewModelNavigationParameter navigationParameter))
            {
                return CompletedTask;
            }
            InitialTresorName = navigationParameter.OldTresorName;
            Permission = navigationParameter.Permission;
            IsShared = navigationParameter.IsShared;
            // Because && binds tighter than ||, an Owner qualifies outright, while an Admin
            // qualifies only if the tresor is not V3 or has no shared child subfolder. Example: a
            // shared, movable, non-data-room, non-subtresor tresor with an Admin on a V3 tresor
            // with a shared child gives false.
            CanSetRenameAll = IsShared
                              && navigationParameter.CanMove
                              && !navigationParameter.IsDataRoom
                              && !navigationParameter.IsSubtresor
                              && (Permission == Permission.Owner
                                  || Permission == Permission.Admin
                                  && (!SubfolderUtil.IsV3(navigationParameter.TresorId) || !SubfolderUtil.HasAnySharedChildSubfolder(navigationParameter.TresorId, "")));
                
            // Data rooms always rename for everyone, even though CanSetRenameAll is false for
            // them, so the option is forced on without being settable.
            RenameForAll = navigationParameter.IsDataRoom || CanSetRenameAll;
            // Set last, which also raises RenameEnabled for the prefilled name.
            NewTresorName = navigationParameter.OldTresorName;
            return CompletedTask;
        }

        private void Rename()
        {
            // Closing with true signals confirmation to whoever opened the dialog.
            _dialogService.CloseLastDialog(true);
        }
    }
}
