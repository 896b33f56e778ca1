/*
 * Turns window open and activity changes into lifecycle metrics by tracking one of three window
 * states and logging only on real transitions. ApplicationStarted always logs a start metric and
 * marks the state active if the window starts active. The two change handlers map their flags to a
 * target state and pass it to UpdateState, which compares it with the stored state, picks the
 * metric from both the old and new state, and then stores the new state.
 */
using WinGuiV5.Utilities;

namespace WinGuiV5.Services
{
    public class AppLifecycleLogger : IAppLifecycleLogger
    {
        private enum WindowState {
            Active,
            Background,
            Closed
        }

        private readonly UserSessionLogger _logger;

        private WindowState _state;

        public AppLifecycleLogger(UserSessionLogger logger)
        {
            _logger = logger;
            // Until ApplicationStarted sees an active window, the next activation is logged as a
            // start rather than as a foreground entry.
            _state = WindowState.Closed;
        }

        public void ApplicationStarted(bool isActive)
        {
            _logger.LogMetricAlways(ExtendedMetricsType.DesktopAppLifecycle_Start);
            if (isActive)
            {
                _state = WindowState.Active;
            }
        }
        
        public void WindowIsActiveChanged(bool isActive)
        {
            UpdateState(isActive ? WindowState.Active : WindowState.Background);
        }
        
        public void WindowIsOpenChanged(bool isOpen)
        {
            UpdateState(isOpen ? WindowState.Active : WindowState.Closed);
        }
        
        private void UpdateState(WindowState newState)
        {
            if (_state == newState)
            {
                return;
            }
            switch (newState)
            {
                case WindowState.Active:
                    _logger.LogMetricAlways(_state == WindowState.Closed
                        ? ExtendedMetricsType.DesktopAppLifecycle_Start
                        : ExtendedMetricsType.DesktopAppLifecycle_EnterForeground);
                    break;
                case WindowState.Background:
                    // Hiding a window that was never open logs nothing and leaves the state
                    // Closed, so the next activation still logs a start.
                    if (_state == WindowState.Closed)
                    {
                        // app was not open, ignore
                        return;
                    }
                    _logger.LogMetricAlways(ExtendedMetricsType.DesktopAppLifecycle_EnterBackground);
                    break;
                case WindowState.Closed:
                    _logger.LogMetricAlways(ExtendedMetricsType.DesktopAppLifecycle_WindowClosed);
                    break;
            }
            _state = newState;
        }
    }
}
