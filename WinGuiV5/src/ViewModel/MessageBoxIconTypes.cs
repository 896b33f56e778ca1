/*
 * Message box icon choices; None is last, so default is Error.
 */
namespace WinGuiV5.ViewModel
{
    public enum MessageBoxIconTypes
    {
        Error,
        Warning,
        Success,
        None
    }
}
