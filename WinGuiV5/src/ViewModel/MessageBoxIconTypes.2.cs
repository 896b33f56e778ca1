/*
 * default is Error, not None, because None is declared last (3).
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
