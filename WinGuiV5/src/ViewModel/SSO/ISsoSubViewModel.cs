/*
 * Sub view models notified when they are attached to or detached from their host.
 */
namespace WinGuiV5.ViewModel.SSO
{
    internal interface ISsoSubViewModel
    {
        void OnAttached();
        
        void OnDetached();
    }
}
