namespace WinGuiV5.ViewModel.AccessLogs
{
    /// <summary>
    /// The visitor shown on an access log row (AccessLogsItemViewModelBase.MemberViewModel): the
    /// e-mail of a verified visit, the contact's name when one matches, or the unverified visitor.
    /// </summary>
    public class MemberViewModel : ViewModelBase
    {
        private string _email;
        private string _name;
        private string _firstName;
        private string _lastName;
        private bool _isUnverifiedVisitor;

        public string Email
        {
            get => _email;
            set => SetField(ref _email, value);
        }

        public string Name
        {
            get => _name;
            set => SetField(ref _name, value);
        }

        public string FirstName
        {
            get => _firstName;
            set => SetField(ref _firstName, value);
        }

        public string LastName
        {
            get => _lastName;
            set => SetField(ref _lastName, value);
        }

        public bool IsUnverifiedVisitor
        {
            get => _isUnverifiedVisitor;
            set => SetField(ref _isUnverifiedVisitor, value);
        }
    }
}
