/*
 * Declares hooks that report application start and changes to a window's active and open state.
 */
namespace WinGuiV5.Services
{
    public interface IAppLifecycleLogger
    {
        void ApplicationStarted(bool isActive);
        void WindowIsActiveChanged(bool isActive);
        void WindowIsOpenChanged(bool isOpen);
    }
}
