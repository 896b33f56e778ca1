/*
 * List or Icons layout, the type of ViewMode; List is default.
 */
namespace WinGuiV5.ViewModel
{
    public enum ListViewMode
    {
        List,
        Icons
    }
}
