/*
 * Pairs a permission role with whether it may be chosen, and is used by
 * PermissionDropdownViewModel to compute its enabled flags.
 */
using System.Windows;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model;
using WinGuiV5.Model.Commands;

namespace WinGuiV5.ViewModel.Share.Refactor
{
    public class RolesViewModel
    {
        public Roles Role { get; }
        public bool IsAvailable { get; }

        public RolesViewModel(Roles role, bool isAvailable)
        {
            Role = role;
            IsAvailable = isAvailable;
        }
    }
}
