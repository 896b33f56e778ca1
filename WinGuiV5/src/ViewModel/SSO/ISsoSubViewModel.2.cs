/*
 * Hooks an SSO sub view model receives when it is attached to or detached from its host.
 */
namespace WinGuiV5.ViewModel.SSO
{
    internal interface ISsoSubViewModel
    {
        void OnAttached();
        void OnDetached();
    }

}
