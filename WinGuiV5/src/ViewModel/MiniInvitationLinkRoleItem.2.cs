/*
 * Holds a selected role and a user flag, raising change notifications so bound views update.
 */
using WinGuiV5.ViewModel.Share.Refactor;

namespace WinGuiV5.ViewModel
{
    public class MiniInvitationLinkRoleItem : ViewModelBase
    {
        private RolesViewModel _selectedNewRole;
        public RolesViewModel SelectedNewRole
        {
            get
            {
                return _selectedNewRole;
            }
            set
            {
                // Static Equals tolerates a null current role; assigning the same role again
                // raises no notification.
                if (Equals(_selectedNewRole,value)) return;
                _selectedNewRole = value;
                NotifyPropertyChanged("SelectedNewRole");
            }
        }

        private bool _isRMSUser;

        public bool IsRMSUser
        {
            get
            {
                return _isRMSUser;
            }
            set
            {
                if (_isRMSUser == value) return;
                _isRMSUser = value;
                // DrmTurnedOffByUser is computed from this flag, so it is notified here; otherwise
                // its bindings stay stale.
                NotifyPropertyChanged("DrmTurnedOffByUser");
                NotifyPropertyChanged("IsRMSUser");

            }
        }

        /// <summary>
        /// Inverse of IsRMSUser: true gives false.
        /// </summary>
        public bool DrmTurnedOffByUser
        {
            get
            {
                return !IsRMSUser;
            }
        }
    }
}
