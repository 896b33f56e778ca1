/*
 * Five hover targets, valued 0 (Accept) through 4 (Share) by declaration order.
 */
namespace WinGuiV5.ViewModel
{
    public enum HoverTypes
    {
        Accept,
        Decline,
        More,
        Connect,
        Share
    }
}
