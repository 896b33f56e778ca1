using System.Collections.ObjectModel;
using System.Windows.Input;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Describes a host of tresor members and their selectable roles.
    /// </summary>
    public interface IMemberHost
    {
        /// <summary>
        /// The Is...Enabled flags decide which roles may be picked. AvailableRoles and
        /// SelectedNewRole are settable, so a host can replace the list and the current choice
        /// together.
        /// </summary>
        ICommand RemoveInvitationFromList { get; set; }
        bool IsOwnerEnabled { get; }
        bool IsManagerEnabled { get; }
        bool IsEditorEnabled { get; }
        bool IsReaderEnabled { get; }
        ObservableCollection<RolesViewModel> AvailableRoles { get; set; }
        RolesViewModel SelectedNewRole { get; set; }
    }
}
