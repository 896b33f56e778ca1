/*
 * Design-time subclass that calls the base constructor with no host, core service or link state.
 */
namespace WinGuiV5.ViewModel.SignRequest
{
    public class SignRequestSendLinkInEmailViewModelDesignTime : SignRequestSendLinkInEmailViewModel
    {
        public SignRequestSendLinkInEmailViewModelDesignTime()
            : base(null, null, null)
        {
        }
    }
}
