/*
 * Tracks the main window through three states (closed, background and active) and logs a lifecycle
 * metric for each change of state. ApplicationStarted always logs the start, and it marks the
 * state active when the window already is. The active and open callbacks both pass through
 * UpdateState, which picks the metric from the old and new states.
 */
using WinGuiV5.Utilities;
namespace WinGuiV5.Services
{
    public class AppLifecycleLogger: IAppLifecycleLogger
    {
        private enum WindowState
        {
            Active,
            Background,
            Closed
        }
        
        private readonly UserSessionLogger _logger;
        private WindowState _state;

        public AppLifecycleLogger(UserSessionLogger logger)
        {
            _logger = logger;
            // Starting closed means the first activation logs ShowWindow, not LeaveBackground.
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
            UpdateState(isActive? WindowState.Active : WindowState.Background);
        }

        public void WindowIsOpenChanged(bool isOpen)
        {
            UpdateState(isOpen? WindowState.Active : WindowState.Closed);
        }

        private void UpdateState(WindowState newState)
        {
            // Repeated notifications of the same state log nothing.
            if (_state == newState)
            {
                return;
            }

            switch (newState)
            {
                case WindowState.Active:
                    // Coming from closed counts as showing the window; coming from background
                    // counts as leaving the background.
                    _logger.LogMetricAlways(_state == WindowState.Closed? 
                        ExtendedMetricsType.DesktopAppLifecycle_ShowWindow : 
                        ExtendedMetricsType.DesktopAppLifecycle_LeaveBackground);
                    break;
                case WindowState.Background:
                    // Returns before the assignment, so a closed window stays closed; closed, then
                    // deactivated, then activated logs only ShowWindow.
                    if (_state == WindowState.Closed)
                    {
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
