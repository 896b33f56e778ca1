/*
 * Lists five lock durations valued 0 to 4 in declaration order; None is 0, so default(LockType) is
 * None.
 */
namespace WinGuiV5.ZenlavoModel
{
    public enum LockType
    {
        None,
        For20Min,
        For1Hour,
        For3Hours,
        For24Hours
    }
}
