/*
 * Base navigation payload whose DesiredState picks an EmptyTrashesWindowStates value for the
 * receiver.
 */
namespace WinGuiV5.ViewModel
{
    public class EmptyTrashesViewModelNavigationParameterBase
    {
        public EmptyTrashesWindowStates DesiredState { get; set; }
    }
}
