/*
 * Design-time subclass that builds the dialog as an assigned user, passing no services.
 */
namespace WinGuiV5.ViewModel.SignRequest
{
    class SignLicenseBasedNotAvailableViewModelDesignTime : SignLicenseBasedNotAvailableViewModel
    {
        public SignLicenseBasedNotAvailableViewModelDesignTime() : base(null, null, true)
        {
        }
    }
}
