/*
 * Empty-trashes navigation payload that adds a single tresor count to the desired state.
 */
namespace WinGuiV5.ViewModel
{
    public class EmptyTrashesViewModelNavigationParameterTresorCount : EmptyTrashesViewModelNavigationParameterBase
    {
        public int TresorCount { get; set; }
    }
}
