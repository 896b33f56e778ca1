/*
 * Declares one method through which a window receives an untyped state object.
 */
namespace WinGuiV5.Utilities
{
    public interface ISwitchableWindow
    {
        void UtilizeState(object state);
    }
}
