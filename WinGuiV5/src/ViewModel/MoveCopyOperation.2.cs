/*
 * Move is zero, so an unset field of this type means Move.
 */
namespace WinGuiV5.ViewModel
{
    public enum MoveCopyOperation
    {
        Move,
        Copy
    }
}
