/*
 * Navigation payload naming a path that no longer exists and the tresor it belongs to.
 */
namespace WinGuiV5.ViewModel
{
    public class PathLostViewModelNavigationParameter
    {
        public string NonExistentPath { get; set; }
        public string TresorName { get; set; }
    }
}
