/*
 * Carries which sub-tab to select when navigating to the tab view.
 */
using GalaSoft.MvvmLight.Messaging;

namespace WinGuiV5.ViewModel
{
    public class EdxTabViewNavigationParameter
    {
        public EdxTabSubTabs SelectedSubTab { get; set; }
    }
}
