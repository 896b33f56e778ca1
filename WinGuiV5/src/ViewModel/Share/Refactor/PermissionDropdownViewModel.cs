/*
 * Exposes which permission roles can be picked in a dropdown, based on a list of RolesViewModel
 * entries. It also carries the command that runs when a role is selected and whether the owner
 * entry is shown. Each enabled flag is computed by scanning the list on every read.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using WinGuiV5.Model;
using WinGuiV5.Model.Commands;

namespace WinGuiV5.ViewModel.Share.Refactor
{
    public class PermissionDropdownViewModel
    {
        private readonly List<RolesViewModel> _availableRoles;
        public ICommand SelectRoleCommand { get; }

        public bool IsOwnerVisible { get; }
        

        /// <summary>
        /// With this constructor the role list is empty, so every enabled flag is false. The select
        /// command does nothing and IsOwnerVisible stays false.
        /// </summary>
        public PermissionDropdownViewModel()
        {
            _availableRoles = new List<RolesViewModel>();
            SelectRoleCommand = new DelegateCommand(_ => { });
        }

        public PermissionDropdownViewModel(List<RolesViewModel> availableRoles, ICommand selectRoleCommand, bool isOwnerVisible)
        {
            _availableRoles = availableRoles;
            SelectRoleCommand = selectRoleCommand;
            IsOwnerVisible = isOwnerVisible;
        }

        public bool IsOwnerEnabled
        {
            // A role counts as enabled only if it is listed and marked available. For the list
            // [Editor available, Manager unavailable], IsEditorEnabled is true while
            // IsManagerEnabled and IsOwnerEnabled are false. These values raise no change
            // notifications.
            get => _availableRoles.Any(a => a.Role == Roles.Owner && a.IsAvailable);
        }

        public bool IsManagerEnabled
        {
            get => _availableRoles.Any(a => a.Role == Roles.Manager && a.IsAvailable);
        }

        public bool IsEditorEnabled
        {
            get => _availableRoles.Any(a => a.Role == Roles.Editor && a.IsAvailable);
        }

        public bool IsReaderEnabled
        {
            // The reader entry maps to Roles.Viewer.
            get => _availableRoles.Any(a => a.Role == Roles.Viewer && a.IsAvailable);
        }
    }
}
