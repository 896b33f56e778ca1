#region

using System.Collections.ObjectModel;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.ViewModel.Share.Refactor;

#endregion

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Member's host interface
    /// </summary>
    public interface IMemberHost
    {
        /// <summary>
        /// Gets the command which removes a pending user from the pendig user list.
        /// </summary>
        ICommand RemoveInvitationFromList { get; }

        /// <summary>
        /// Four role flags, one each for Owner, Manager, Editor and Reader.
        /// </summary>
        bool IsOwnerEnabled { get; }

        bool IsManagerEnabled { get; }

        bool IsEditorEnabled { get; }

        bool IsReaderEnabled { get; }

        /// <summary>
        /// IMemberHost does not extend INotifyPropertyChanged, so bindings see a replaced
        /// AvailableRoles or SelectedNewRole only if the implementation raises notifications
        /// itself.
        /// </summary>
        ObservableCollection<RolesViewModel> AvailableRoles { get; set; }

        RolesViewModel SelectedNewRole { get; set; }

    }
}
