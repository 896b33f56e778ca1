/*
 * Whether an operation moves or copies; Move is the default.
 */
namespace WinGuiV5.ViewModel
{
    public enum MoveCopyOperation
    {
        Move,
        Copy
    }
}
