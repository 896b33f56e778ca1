using System.Windows.Input;
using Zenlavo.AsyncApi.Messages;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Admin policy conflict page (AdminPolicyConflictWindow): which restriction the policy imposes,
    /// whether the user is already logged out, and the commands AdminPolicyModel sets (contact the
    /// administrator, go to login, log back in).
    /// </summary>
    public class AdminPolicyViewModel : ViewModelBase
    {
        private UserspaceState.Types.RestrictionState _conflictType;
        private bool _isLoggedOut;
        private ICommand _contactSysadminCommand;
        private ICommand _goToLoginCommand;
        private ICommand _logBackInCommand;

        public void Initialize(UserspaceState.Types.RestrictionState conflictType, bool isLoggedOut)
        {
            ConflictType = conflictType;
            IsLoggedOut = isLoggedOut;
        }

        public UserspaceState.Types.RestrictionState ConflictType { get => _conflictType; set => SetField(ref _conflictType, value); }

        public bool IsLoggedOut { get => _isLoggedOut; set => SetField(ref _isLoggedOut, value); }

        public ICommand ContactSysadminCommand { get => _contactSysadminCommand; set => SetField(ref _contactSysadminCommand, value); }

        public ICommand GoToLoginCommand { get => _goToLoginCommand; set => SetField(ref _goToLoginCommand, value); }

        public ICommand LogBackInCommand { get => _logBackInCommand; set => SetField(ref _logBackInCommand, value); }
    }
}
