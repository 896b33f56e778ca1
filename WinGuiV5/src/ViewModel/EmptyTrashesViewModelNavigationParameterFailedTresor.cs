/*
 * Empty-trashes navigation payload that adds a reader flag and the failed tresor view models to
 * the base.
 */
namespace WinGuiV5.ViewModel
{
    public class EmptyTrashesViewModelNavigationParameterFailedTresor : EmptyTrashesViewModelNavigationParameterBase
    {
        public bool IsReader { get; set; }

        public FailedTresorViewModel[] FailedTresors { get; set; }
    }
}
