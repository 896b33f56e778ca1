/*
 * Sizes, places and remembers the host window given to Initialize, which must run before the
 * members that use it. Resize switches between a fixed, borderless, non-resizable layout for the
 * sign-in and registration pages and a resizable bordered layout for all other pages. The
 * resizable layout restores the saved bounds and clamps them into the screen's working area.
 * SaveUserSettings writes the bounds back to the application settings.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using WinGuiV5.Utilities;
using WinGuiV5.Windows;
using StyleThickness = WinGuiV5.Styles.DpiDependentThicknessConsts;

namespace WinGuiV5.Services
{
    public class WindowService : IWindowService
    {
        private WindowHost _window;
        public bool MySizeLoaded { get; set; }
        public void Initialize(WindowHost window)
        {
            _window = window;
            _window.Title = "Zenlavo";
        }

        public void Resize(string page, bool isEdxMode)
        {
            // switch to fixed size and position if it's a login page
            if (page == "Register" || page == "Verification" || page == "Login" || page == "AdminPolicyConflict" || page == "TwoFactorAuth" || page == "MustSetupTwoFactor")
            {
                // A maximized window would keep filling the screen, so it is restored to normal
                // first for the fixed size below to apply.
                if (_window.WindowState == WindowState.Maximized)
                {
                    _window.WindowState = WindowState.Normal;
                }
                _window.WindowStyle = WindowStyle.None;
                _window.ResizeMode = ResizeMode.NoResize;
                _window.BorderThickness = StyleThickness.DpiIndependentOne;
                // Register gets its own height and the other sign-in pages share one; setting min
                // and max to the same value pins the size, as the width below does.
                if (page == "Register")
                {
                    _window.MinHeight = Consts.RegHeight;
                    _window.MaxHeight = Consts.RegHeight;
                }
                else
                {
                    _window.MinHeight = Consts.FixRegHandlingHeight;
                    _window.MaxHeight = Consts.FixRegHandlingHeight;
                }
                _window.MinWidth = Consts.MinWidthRegHandling;
                _window.MaxWidth = Consts.MinWidthRegHandling;
                _window.BorderThickness = StyleThickness.DpiIndependentOne;
            }
            else
            {
                _window.WindowStyle = WindowStyle.SingleBorderWindow;
                _window.ResizeMode = ResizeMode.CanResize;
                _window.BorderThickness = new Thickness(0);
                // Max height is reset to infinity here because the fixed layout may have capped
                // it; the minimum height depends on the 175% Full HD flag.
                _window.MinHeight = ContextEnvironment.IsFullHD175Percent ? Consts.MinHeight_FHD175 : Consts.MinHeight;
                _window.MaxHeight = Double.PositiveInfinity;
                // Only the min width varies: Edx always uses the Edx width, Main uses it only in
                // Edx mode, and every other page gets the shrinked additional width.
                switch (page)
                {
                    case "Edx":
                        _window.MinWidth = Consts.MinWidthEdx;
                        break;
                    case "Main":
                        _window.MinWidth = isEdxMode ? Consts.MinWidthEdx : Consts.MinWidthAdditionalButShrinked;
                        break;
                    default:
                        _window.MinWidth = Consts.MinWidthAdditionalButShrinked;
                        break;
                }
                _window.MaxWidth = Double.PositiveInfinity;

                if (App.Current.IsSplashMode)
                {
                    CenterWindowOnScreen();
                }

                // LoadUserSettings already clamps the restored bounds when not maximized; the
                // clamp is queued once more on the dispatcher after a one second delay, so it also
                // runs on the window as it stands then.
                LoadUserSettings();
                App.Current.Dispatcher.BeginInvoke((Action) (async () => {
                    await Task.Delay(1000);
                    FixWindowSizeAndLocation();
                }));
            }
        }

        /// <summary>
        /// Centres on the screen holding the main window's DPI-adjusted rect and divides the offset
        /// by the DPI ratio: at 150% with a 1920 wide screen and a 900 wide window, Left = (960 -
        /// 450) / 1.5 = 340.
        /// </summary>
        private void CenterWindowOnScreen()
        {
            var ratio = ContextEnvironment.GetDpiPercent() / 100.0;
            var mainWindowRect = CommonUtils.GetDpiAdjustedMainWindowRect();
            var screenBounds = System.Windows.Forms.Screen.FromRectangle(mainWindowRect).Bounds;

            double screenWidth = screenBounds.Width;
            double screenHeight = screenBounds.Height;
            double windowWidth = mainWindowRect.Width;
            double windowHeight = mainWindowRect.Height;

            _window.Left = ((screenWidth / 2) - (windowWidth / 2)) / ratio;
            _window.Top = ((screenHeight / 2) - (windowHeight / 2)) / ratio;
        }

        /// <summary>
        /// Does nothing when the saved setting says maximized or no converter can be built;
        /// otherwise it moves the left and top edges into the working area and shrinks a window
        /// that overflows the right or bottom edge.
        /// </summary>
        public void FixWindowSizeAndLocation()
        {
            if (Properties.Settings.Default.IsMaximized)
            {
                return;
            }

            var converter = ScreenBoundsConverter.Create(_window);

            if (converter == null)
            {
                return;
            }

            var currentScreen = _window.GetScreenForWindow();

            Rect workingArea;
            if (currentScreen != null)
            {
                workingArea = converter.ConvertBounds(currentScreen.WorkingArea);
            }
            else
            {
                // Without a screen for the window, the primary monitor's work area from
                // SystemParameters is used.
                workingArea = SystemParameters.WorkArea;
            }

            // Right and bottom come from the position before the left and top clamps below, so
            // those moves do not change the overflow measured.
            double windowRight = _window.Left + _window.Width;
            double windowBottom = _window.Top + _window.Height;

            if (_window.Left < workingArea.Left)
            {
                _window.Left = workingArea.Left;
            }

            if (_window.Top < workingArea.Top)
            {
                _window.Top = workingArea.Top;
            }

            if (windowRight > workingArea.Right)
            {
                double diff = windowRight - workingArea.Right;
                // If shrinking would go under the minimum, the window keeps its minimum width and
                // moves left by the overflow: working area right 1920, Left 1200, Width 900 gives
                // diff 180, so Width becomes 720, or with MinWidth 800 the width stays 800 and
                // Left becomes 1020.
                if (_window.Width - diff < _window.MinWidth)
                {
                    _window.Width = _window.MinWidth;
                    _window.Left -= diff;
                }
                else
                {
                    _window.Width -= diff;
                }
            }

            if (windowBottom > workingArea.Bottom)
            {
                double diff = windowBottom - workingArea.Bottom;
                if (_window.Height - diff < _window.MinHeight)
                {
                    _window.Height = _window.MinHeight;
                    _window.Top -= diff;
                }
                else
                {
                    _window.Height -= diff;
                }
            }
        }
        /// <summary>
        /// Restores the saved bounds, then maximizes or clamps them and marks MySizeLoaded; the
        /// tray flag is refreshed from ShowInTaskbar first.
        /// </summary>
        private void LoadUserSettings()
        {
            Properties.Settings.Default.MinimizedToTray = !_window.ShowInTaskbar;

            _window.Height = Properties.Settings.Default.Height;
            _window.Width = Properties.Settings.Default.Width;
            _window.Top = Properties.Settings.Default.Top;
            _window.Left = Properties.Settings.Default.Left;

            if (Properties.Settings.Default.IsMaximized)
            {
                _window.WindowState = WindowState.Maximized;
            }
            else
            {
                FixWindowSizeAndLocation();
            }

            MySizeLoaded = true;
        }

        public void SaveUserSettings()
        {
            Properties.Settings.Default.MinimizedToTray = !_window.ShowInTaskbar;

            // While maximized, RestoreBounds holds the normal size, so that is what gets saved and
            // the normal size comes back after the window is restored.
            Properties.Settings.Default.Height = _window.WindowState == WindowState.Maximized ? _window.RestoreBounds.Height : _window.ActualHeight;
            Properties.Settings.Default.Width = _window.WindowState == WindowState.Maximized ? _window.RestoreBounds.Width : _window.ActualWidth;
            Properties.Settings.Default.Top = _window.Top;
            Properties.Settings.Default.Left = _window.Left;
            Properties.Settings.Default.IsMaximized = _window.WindowState == WindowState.Maximized;

            // A failing save is logged and not rethrown.
            try
            {
                Properties.Settings.Default.Save();
            }
            catch (Exception ex)
            {
                App.Current.Logger.LogErrorAsync("Failed to save window positions to Properties", ex);
            }
        }


        public void ShowAndActivate()
        {
            _window.ShowWindow();
            _window.Activate();
        }

        public WindowHost GetHost()
        {
            return _window;
        }
        public void ExtendToAdditionalShrinked()
        {
            _window.MaxWidth = Consts.MaxWidthAdditional;
            _window.MinWidth = Consts.MinWidthAdditionalButShrinked;
        }

        /// <summary>
        /// Works on App.Current.MainWindow rather than the host given to Initialize; it shows,
        /// un-minimizes and activates that window and logs any exception.
        /// </summary>
        public void OpenWindowFromSystray()
        {
            try
            {
                App.Current.MainWindow.ShowWindow();
                if (App.Current.MainWindow.WindowState == WindowState.Minimized)
                {
                    App.Current.MainWindow.WindowState = WindowState.Normal;
                }
                App.Current.MainWindow.Activate();
            }
            catch (Exception ex)
            {
                App.Current.Logger.LogErrorAsync("Failed to open window from systray! ", ex);
            }
        }
    }
}
