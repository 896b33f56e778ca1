/*
 * Declares logging hooks for application start and for changes to whether the window is active or
 * open.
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
