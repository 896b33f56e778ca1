/*
 * Sets the main window's size, style and position for each page and keeps its bounds in the
 * application settings. Initialize must be called first, because every other member uses the
 * stored window. Resize gives the sign-in style pages a fixed borderless size. Other pages become
 * resizable, get their saved bounds from LoadUserSettings and are pulled back onto the working
 * area by FixWindowSizeAndLocation, once at once and again a second later. SaveUserSettings writes
 * the bounds back for the next start.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows;
using WinGuiV5.Properties;
using WinGuiV5.Styles;
using WinGuiV5.Utilities;
using WinGuiV5.Windows;
using System.Windows.Forms;
using Rectangle = System.Drawing.Rectangle;

namespace WinGuiV5.Services
{
    public class WindowService : IWindowService
    {
        /// <summary>
        /// Becomes true once LoadUserSettings has applied the saved bounds; nothing here sets it
        /// back to false.
        /// </summary>
        public bool MySizeLoaded { get; set; }
        private WindowHost _window;
        public void Initialize(WindowHost window)
        {
            _window = window;
            _window.Title = "Zenlavo";
        }

        public void Resize(string page)
        {
            // These pages get a fixed, borderless window that cannot be resized; Register has its
            // own height and the others share one.
            if (page == Pages.Register || page == Pages.Verification || page == Pages.Login ||
                page == Pages.AdminPolicyConflict || page == Pages.TwoFactorAuth || page == Pages.MustSetupTwoFactor)
            {
                // A maximized window is set back to normal so that the page shows at its fixed
                // size.
                if (_window.WindowState == WindowState.Maximized)
                {
                    _window.WindowState = WindowState.Normal;
                }

                _window.WindowStyle = WindowStyle.None;
                _window.ResizeMode = ResizeMode.NoResize;
                _window.BorderThickness = DpiDependentThicknessConsts.DpiIndependentOne;
                if (page == Pages.Register)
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
                _window.BorderThickness = DpiDependentThicknessConsts.DpiIndependentOne;
            }
            else
            {
                _window.WindowStyle = WindowStyle.SingleBorderWindow;
                _window.ResizeMode = ResizeMode.CanResize;
                _window.BorderThickness = new Thickness(0);
                // The minimum height depends on whether the environment reports a Full HD screen
                // at 175 percent scaling; the maximum sizes are unbounded.
                _window.MinHeight =  ContextEnvironment.IsFullHD175Percent ? Consts.MinHeight_FHD175 : Consts.MinHeight;
                _window.MaxHeight = Double.PositiveInfinity;
                _window.MinWidth = Consts.MinWidthAdditionalButShrinked;
                _window.MaxWidth = Double.PositiveInfinity;

                // In splash mode the window is centred on its screen before the saved settings are
                // loaded.
                if (App.Current.IsSplashMode)
                {
                    SetWindowSizeAndLocation();
                }
                LoadUserSettings();

                // Queued on the dispatcher and run after a one second delay, so the bounds are
                // checked against the working area once more.
                App.Current.Dispatcher.BeginInvoke(new Action(async () =>
                {
                    await Task.Delay(1000);
                    FixWindowSizeAndLocation();
                }));
            }
        }

        private void SetWindowSizeAndLocation()
        {
            // Centres the window on the screen that contains it and divides by the DPI factor; for
            // example, at 150 percent on a 1920 wide screen with a 960 wide window, Left is (960 −
            // 480) / 1.5 = 320.
            double dpiPercent = ContextEnvironment.GetDpiPercent() / 100.0;
            Rectangle window_rect = CommonUtils.GetDpiAdjustedMainWindowRect();
            Screen screen = Screen.FromRectangle(window_rect);
            Rectangle area = screen.Bounds;

            double screenWidth = area.Width;
            double screenHeight = area.Height;
            double windowWidth = window_rect.Width;
            double windowHeight = window_rect.Height;
            _window.Left = ((screenWidth / 2) - (windowWidth / 2)) / dpiPercent;
            _window.Top = ((screenHeight / 2) - (windowHeight / 2)) / dpiPercent;
        }
        public void FixWindowSizeAndLocation()
        {
            // A maximized window is left where the system placed it.
            if (Settings.Default.IsMaximized) return;

            var converter = ScreenBoundsConverter.Create(_window);
            // Without a converter the screen bounds cannot be mapped, so nothing is changed.
            if (converter == null) return;

            var myScreen = _window.GetScreenForWindow();
            System.Windows.Rect workingArea;
            // Uses the working area of the window's screen, converted to window units, or the
            // primary work area when no screen is found.
            if (myScreen != null)
            {
                workingArea = converter.ConvertBounds(myScreen.WorkingArea);
            }
            else
            {
                workingArea = SystemParameters.WorkArea;
            }

            // The right and bottom edges are taken before the left and top clamps below move the
            // window.
            var myRight = _window.Left + _window.Width;
            var myBottom = _window.Top + _window.Height;

            if (_window.Left < workingArea.Left)
            {
                _window.Left = workingArea.Left;
            }

            if (_window.Top < workingArea.Top)
            {
                _window.Top = workingArea.Top;
            }

            // Shrinks the window to fit, or keeps MinWidth and moves it left when shrinking would
            // go too far; for example, with a working right edge of 1920, Left 1500, Width 600 and
            // MinWidth 500, diff is 180, and 420 is too narrow, so Width becomes 500 and Left
            // 1320.
            if (myRight > workingArea.Right)
            {
                var diff = myRight - workingArea.Right;
                if ((_window.Width - diff) < _window.MinWidth)
                {
                    _window.Width = _window.MinWidth;
                    _window.Left -= diff;
                }
                else
                {
                    _window.Width -= diff;
                }
            }

            // Same rule vertically: the window shrinks in height, or keeps MinHeight and moves up.
            if (myBottom > workingArea.Bottom)
            {
                var diff = myBottom - workingArea.Bottom;
                if ((_window.Height - diff) < _window.MinHeight)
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

        private void LoadUserSettings()
        {
            var userProperties = Settings.Default;

            // Records whether the window is hidden from the taskbar before the saved bounds are
            // applied.
            userProperties.MinimizedToTray = !_window.ShowInTaskbar;
            _window.Height = userProperties.Height;
            _window.Width = userProperties.Width;
            _window.Top = userProperties.Top;
            _window.Left = userProperties.Left;

            // A saved maximized state maximizes the window and skips the working-area check.
            if (userProperties.IsMaximized)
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
            var userProperties = Settings.Default;

            userProperties.MinimizedToTray = !_window.ShowInTaskbar;
            // Actual sizes are saved because Width and Height may be unset or differ after layout.
            // A maximized window saves its restore size, so un-maximizing after a restart does not
            // keep the screen size.
            userProperties.Height = _window.WindowState == WindowState.Maximized ? _window.RestoreBounds.Height : _window.ActualHeight;
            userProperties.Width = _window.WindowState == WindowState.Maximized ? _window.RestoreBounds.Width : _window.ActualWidth;
            userProperties.Top = _window.Top;
            userProperties.Left = _window.Left;
            // LoadUserSettings reads this back and then maximizes the window instead of fitting it
            // to the screen.
            userProperties.IsMaximized = _window.WindowState == WindowState.Maximized;

            // A failed save is logged and not rethrown, so callers are not interrupted.
            try
            {
                userProperties.Save();
            }
            catch (Exception e)
            {
                App.Current.Logger.LogErrorAsync("Failed to save window positions to Properties", e);
            }
        }

        public void ShowAndActivate()
        {
            // Shows the host first and then brings it to the foreground.
            _window.ShowWindow();
            _window.Activate();
        }

        public WindowHost GetHost() => _window;

        /// <summary>
        /// Raises the maximum width while keeping the same minimum width that other resizable pages
        /// use.
        /// </summary>
        public void ExtendToAdditionalShrinked()
        {
            _window.MaxWidth = Consts.MaxWidthAdditional;
            _window.MinWidth = Consts.MinWidthAdditionalButShrinked;
        }
    }
}
