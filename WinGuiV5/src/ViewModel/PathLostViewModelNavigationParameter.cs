/*
 * Names the tresor and the path that no longer exists.
 */
namespace WinGuiV5.ViewModel
{
    public class PathLostViewModelNavigationParameter
    {
        public string NonExistentPath { get; set; }
        public string TresorName { get; set; }
    }
}
