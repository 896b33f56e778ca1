/*
 * Navigation payload that StopSyncViewModel copies into its tresor name, path and local-delete
 * flag.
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
