/*
 * Empty-trashes window states; Confirm is 0, so it is the default.
 */
namespace WinGuiV5.ViewModel
{
    public enum EmptyTrashesWindowStates
    {
        Confirm,
        Progress,
        ReaderError,
        GenericError
    }
}
