/*
 * Carries the tresor name, path and CanAlsoDeleteLocal into StopSyncViewModel.
 */
namespace WinGuiV5.ViewModel
{
    public class StopSyncViewModelNavigationParameter
    {
        public string TresorName { get; set; }
        public string Path { get; set; }
        public bool CanAlsoDeleteLocal { get; set; }
    }
}
