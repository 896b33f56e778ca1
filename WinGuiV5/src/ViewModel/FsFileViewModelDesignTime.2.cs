/*
 * Subclass of FsFileViewModel for design-time use, whose lock, email-notification, versions and
 * link flags all start true. Each setter returns early on an unchanged value and otherwise raises
 * a change notification.
 */
namespace WinGuiV5.ViewModel
{
    class FsFileViewModelDesignTime : FsFileViewModel
    {
        private bool _isLockedByMe = true;

        public bool IsLockedByMe
        {
            get { return _isLockedByMe; }
            set { if (_isLockedByMe == value) return; _isLockedByMe = value; NotifyPropertyChanged(); }
        }

        private bool _isManualEmailNotificationVisible = true;

        public bool IsManualEmailNotificationVisible
        {
            get { return _isManualEmailNotificationVisible; }
            set { if (_isManualEmailNotificationVisible == value) return; _isManualEmailNotificationVisible = value; NotifyPropertyChanged(); }
        }

        private bool _isSeeVersionsVisible = true;

        public bool IsSeeVersionsVisible
        {
            get { return _isSeeVersionsVisible; }
            set { if (_isSeeVersionsVisible == value) return; _isSeeVersionsVisible = value; NotifyPropertyChanged(); }
        }

        private bool _hasLink = true;

        public bool HasLink
        {
            get { return _hasLink; }
            set { if (_hasLink == value) return; _hasLink = value; NotifyPropertyChanged(); }
        }
    }
}
