/*
 * Holds a selected role and an RMS-user flag for one mini invitation link item. Each value raises
 * PropertyChanged only when it actually changes, and both start as null and false.
 */
namespace WinGuiV5.ViewModel
{
    public class MiniInvitationLinkRoleItem : ViewModelBase
    {
        public RolesViewModel SelectedNewRole
        {
            get { return _selectedNewRole; }
            set
            {
                if (Equals(_selectedNewRole, value)) return;
                _selectedNewRole = value;
                NotifyPropertyChanged(nameof(SelectedNewRole));
            }
        }
        public bool IsRmsUser
        {
            get { return _isRmsUser; }
            set
            {
                if (_isRmsUser == value) return;
                _isRmsUser = value;
                NotifyPropertyChanged(nameof(IsRmsUser));
            }
        }

        RolesViewModel _selectedNewRole; 
        private bool _isRmsUser;

        public MiniInvitationLinkRoleItem()
        {
        }
    }
}
