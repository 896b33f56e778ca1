/*
 * Wraps a WPF tray icon behind IZenlavoNotifyIcon. The constructor builds the icon on the GUI
 * thread and passes its left-click and balloon-click events on to this class's own events.
 * Right-clicks log a metric and show a freshly built context menu. The icon, tooltip and balloon
 * methods forward to the inner icon and return early once Dispose has set it to null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using static Zenlavo.AsyncApi.Messages.Log.Types;
using WinGuiV5;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.Properties;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.View;
using WinGuiV5.ThirdParty;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Services;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.View.ContextMenuFactory;
using WinGuiV5.Utilities.AsyncApiExtensions;
using Hardcodet.Wpf.TaskbarNotification;

namespace WinGuiV5.Utilities
{
    internal class ZenlavoNotifyIcon : IZenlavoNotifyIcon, IDisposable
    {
        private TaskbarIcon innerNotifyIcon;
        private readonly ICoreService _coreService;

        private bool disposed;
        private bool _wasDisplayed;

        public ZenlavoNotifyIcon(Icon defaultIcon, string defaultToolTipText)
        {
            // The subscriptions below read innerNotifyIcon, so they need this assignment to have
            // completed by the time RunOnGui returns.
            DispatcherExtensions.RunOnGui(() =>
            {
                innerNotifyIcon = new TaskbarIcon { Icon = defaultIcon };
            });

            innerNotifyIcon.TrayRightMouseDown += InnerNotifyIcon_TrayRightMouseDown;
            innerNotifyIcon.TrayLeftMouseDown += InnerNotifyIcon_TrayLeftMouseDown;
            innerNotifyIcon.TrayBalloonTipClicked += InnerNotifyIcon_TrayBalloonTipClicked;

            _coreService = SimpleIoc.Default.GetInstance<ICoreService>();

            ChangeToolTipText(defaultToolTipText);
        }

        private void InnerNotifyIcon_TrayBalloonTipClicked(object sender, RoutedEventArgs e)
        {
            ToolTipClicked?.Invoke(sender, e);
        }

        private void InnerNotifyIcon_TrayLeftMouseDown(object sender, RoutedEventArgs e)
        {
            TrayLeftMouseDown?.Invoke(sender, e);
        }

        /// <summary>
        /// Runs fire-and-forget under the shared exception handler, so failures in the metric, the
        /// factory or the menu do not reach the tray event.
        /// </summary>
        private void InnerNotifyIcon_TrayRightMouseDown(object sender, RoutedEventArgs e)
        {
            TaskUtilities.FireAndForgetQuietAsync(ErrorHandlerUtils.HandleExceptionsAsync(async () =>
            {
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.StatusBarMenuOpened, new Dictionary<string, string>
                            {
                                { "is_logged_in", _coreService.Cache.UserspaceState.IsLoggedIn().ToMetricsBool()}
                            });

                // A new menu is requested on every right-click and replaces the previous one on
                // the icon.
                ContextMenu contextMenu = await SimpleIoc.Default.GetInstance<SystrayContextMenuFactory>().GetContextMenuAsync();
                innerNotifyIcon.ContextMenu = contextMenu;

                // Only the first right-click opens the menu explicitly; later ones just set
                // StaysOpen on the new menu.
                if (!_wasDisplayed)
                {
                    contextMenu.IsOpen = true;
                    _wasDisplayed = true;
                }
                else
                {
                    contextMenu.StaysOpen = true;
                }
            }), null);
        }

        /// <summary>
        /// A timeout of 0 leaves hiding to the tray library. Any other value hides the balloon
        /// after that many milliseconds, from a background task.
        /// </summary>
        public void ShowBalloonTip(string title, string text, int timeoutMs, BalloonIcon symbol)
        {
            if (innerNotifyIcon == null) return;

            innerNotifyIcon.ShowBalloonTip(title, text, Convert(symbol));

            if (timeoutMs != 0)
            {
                TaskUtilities.FireAndForgetQuietAsync(Task.Run(async () =>
                {
                    await Task.Delay(timeoutMs);

                    innerNotifyIcon.HideBalloonTip();
                }), null);
            }
        }

        /// <summary>
        /// Maps the app's balloon symbol to the library's; any value outside the four listed
        /// becomes None.
        /// </summary>
        private static Hardcodet.Wpf.TaskbarNotification.BalloonIcon Convert(BalloonIcon symbol)
        {
            switch (symbol)
            {
                case BalloonIcon.Info:
                    return Hardcodet.Wpf.TaskbarNotification.BalloonIcon.Info;
                case BalloonIcon.Warning:
                    return Hardcodet.Wpf.TaskbarNotification.BalloonIcon.Warning;
                case BalloonIcon.Error:
                    return Hardcodet.Wpf.TaskbarNotification.BalloonIcon.Error;
                case BalloonIcon.None:
                    return Hardcodet.Wpf.TaskbarNotification.BalloonIcon.None;
                default:
                    return Hardcodet.Wpf.TaskbarNotification.BalloonIcon.None;
            }
        }

        /// <summary>
        /// The Icon passed in is owned from then on: the next ChangeIcon call disposes it before
        /// setting its successor.
        /// </summary>
        public void ChangeIcon(Icon icon)
        {
            if (innerNotifyIcon == null) return;

            if (innerNotifyIcon.Icon != null)
            {
                innerNotifyIcon.Icon.Dispose();
            }
            try
            {
                innerNotifyIcon.Icon = icon;
            }
            catch (NullReferenceException)
            {
                // The exception is normal to happen. Win32Exception is caught but in this case the trayIcon is null, that causes a NullReferenceException. Do not handle it.
            }
            catch (Win32Exception e)
            {
                App.Current.Logger.LogErrorAsync("Failed to load icon to systray! " + CommonUtils.Win32ExceptionToString(e));
            }
            catch (Exception e)
            {
                App.Current.Logger.LogErrorAsync("Failed to load icon to systray!", e);
            }
        }

        /// <summary>
        /// Does nothing unless IsToolTipEnabled is true; the text itself is set on the GUI thread.
        /// </summary>
        public void ChangeToolTipText(string newToolTipText)
        {
            if (!IsToolTipEnabled)
            {
                return;
            }

            if (innerNotifyIcon != null)
            {
                DispatcherExtensions.RunOnGui(() => { innerNotifyIcon.ToolTipText = newToolTipText; });
            }
        }

        /// <summary>
        /// Never returns null: a missing icon and a missing tooltip both give an empty string.
        /// </summary>
        public string GetSystrayToolTipText()
        {
            if (innerNotifyIcon != null)
            {
                return innerNotifyIcon.ToolTipText ?? "";
            }

            return "";
        }

        public event EventHandler ToolTipClicked;
        public event EventHandler TrayLeftMouseDown;

        /// <summary>
        /// Repeated calls return at once because of disposed. The handlers are detached before the
        /// inner icon is disposed, and setting it to null makes the other public methods return
        /// early afterwards.
        /// </summary>
        public void Dispose()
        {
            if (disposed)
            {
                return;
            }

            disposed = true;

            innerNotifyIcon.TrayRightMouseDown -= this.InnerNotifyIcon_TrayRightMouseDown;
            innerNotifyIcon.TrayLeftMouseDown -= this.InnerNotifyIcon_TrayLeftMouseDown;
            innerNotifyIcon.TrayBalloonTipClicked -= this.InnerNotifyIcon_TrayBalloonTipClicked;

            try
            {
                innerNotifyIcon.Dispose();
                innerNotifyIcon = null;
            }
            catch (Exception)
            {
            }
        }

        public bool IsToolTipEnabled { get; private set; }
    }
}
