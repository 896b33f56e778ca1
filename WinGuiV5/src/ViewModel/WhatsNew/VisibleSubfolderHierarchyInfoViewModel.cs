/*
 * Declares no members, relying only on ViewModelBase and IPopup.
 */
namespace WinGuiV5.ViewModel.WhatsNew
{
    public sealed class VisibleSubfolderHierarchyInfoViewModel : ViewModelBase, IPopup
    {
    }
}
