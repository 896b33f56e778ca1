/*
 * Supplies fixed sample values for an invitation view so it can be shown without live data. Only
 * IsInviteToDomainLeftChecked can be changed: it starts true and raises a change notification only
 * when its value actually changes.
 */
namespace WinGuiV5.ViewModel.Share.Refactor
{
    class InviteUsersViewModelDesignTime : InviteUsersViewModel
    {
        public string DomainOrganization
            => "Sample Publishing Co";
        public string DomainInvitedEmail
            => "alex.sample@publishing.example";

        public string InvitationHeaderText
            =>
            "Invitation ##########################################";

        public bool IsInviteToDomainLeftChecked
        {
            get
            {
                return isInviteToDomainLeftChecked;
            }
            set
            {
                // Returning early on an equal value skips a change notification that would repeat
                // the current state.
                if (isInviteToDomainLeftChecked == value)
                {
                    return;
                }

                isInviteToDomainLeftChecked = value;
                NotifyPropertyChanged();
            }
        }

        public bool IsMoreThanOnePossibleMember
            => false;

        public bool IsInviteToDomainTurnedOn
            => true;
        public bool IsMessageActivated
            => true;

        bool isInviteToDomainLeftChecked = true;
    }
}
