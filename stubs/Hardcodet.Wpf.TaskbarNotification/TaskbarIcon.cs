// Stand-in for Hardcodet.NotifyIcon.Wpf (namespace Hardcodet.Wpf.TaskbarNotification): the members WinGuiV5 calls.
// The tray icon itself is a System.Windows.Forms.NotifyIcon; mouse and balloon clicks are raised as the routed
// events of the package, and the ContextMenu opens at the mouse on a right click, as the package does.
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Controls.Primitives;
using Forms = System.Windows.Forms;

namespace Hardcodet.Wpf.TaskbarNotification
{
    public enum BalloonIcon
    {
        None,
        Info,
        Warning,
        Error
    }

    public class TaskbarIcon : FrameworkElement, IDisposable
    {
        public static readonly RoutedEvent TrayLeftMouseDownEvent = EventManager.RegisterRoutedEvent(
            "TrayLeftMouseDown", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(TaskbarIcon));

        public static readonly RoutedEvent TrayRightMouseDownEvent = EventManager.RegisterRoutedEvent(
            "TrayRightMouseDown", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(TaskbarIcon));

        public static readonly RoutedEvent TrayBalloonTipClickedEvent = EventManager.RegisterRoutedEvent(
            "TrayBalloonTipClicked", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(TaskbarIcon));

        private readonly Forms.NotifyIcon notifyIcon;
        private string toolTipText;
        private bool isDisposed;

        public TaskbarIcon()
        {
            notifyIcon = new Forms.NotifyIcon();
            notifyIcon.MouseDown += (s, e) =>
            {
                if (e.Button == Forms.MouseButtons.Left)
                    RaiseEvent(new RoutedEventArgs(TrayLeftMouseDownEvent, this));
                else if (e.Button == Forms.MouseButtons.Right)
                    RaiseEvent(new RoutedEventArgs(TrayRightMouseDownEvent, this));
            };
            notifyIcon.MouseUp += (s, e) =>
            {
                if (e.Button == Forms.MouseButtons.Right && ContextMenu != null)
                {
                    ContextMenu.Placement = PlacementMode.MousePoint;
                    ContextMenu.IsOpen = true;
                }
            };
            notifyIcon.BalloonTipClicked += (s, e) => RaiseEvent(new RoutedEventArgs(TrayBalloonTipClickedEvent, this));
        }

        public event RoutedEventHandler TrayLeftMouseDown
        {
            add => AddHandler(TrayLeftMouseDownEvent, value);
            remove => RemoveHandler(TrayLeftMouseDownEvent, value);
        }

        public event RoutedEventHandler TrayRightMouseDown
        {
            add => AddHandler(TrayRightMouseDownEvent, value);
            remove => RemoveHandler(TrayRightMouseDownEvent, value);
        }

        public event RoutedEventHandler TrayBalloonTipClicked
        {
            add => AddHandler(TrayBalloonTipClickedEvent, value);
            remove => RemoveHandler(TrayBalloonTipClickedEvent, value);
        }

        /// <summary>The icon in the tray; setting it shows the icon, null hides it.</summary>
        public Icon Icon
        {
            get => notifyIcon.Icon;
            set
            {
                notifyIcon.Icon = value;
                notifyIcon.Visible = value != null;
            }
        }

        public string ToolTipText
        {
            get => toolTipText;
            set
            {
                toolTipText = value;
                // The shell keeps at most 63 characters of a tray tooltip.
                notifyIcon.Text = value != null && value.Length > 63 ? value.Substring(0, 63) : value ?? string.Empty;
            }
        }

        public void ShowBalloonTip(string title, string message, BalloonIcon symbol)
        {
            var icon = symbol == BalloonIcon.Info ? Forms.ToolTipIcon.Info
                : symbol == BalloonIcon.Warning ? Forms.ToolTipIcon.Warning
                : symbol == BalloonIcon.Error ? Forms.ToolTipIcon.Error
                : Forms.ToolTipIcon.None;
            notifyIcon.ShowBalloonTip(10000, title, message, icon);
        }

        /// <summary>
        /// Closes the balloon tip that is showing. WinForms has no call for it, so the icon is taken
        /// out of the tray and put back, which closes its balloon.
        /// </summary>
        public void HideBalloonTip()
        {
            if (isDisposed || !notifyIcon.Visible)
                return;
            notifyIcon.Visible = false;
            notifyIcon.Visible = true;
        }

        public void Dispose()
        {
            if (isDisposed)
                return;
            isDisposed = true;
            notifyIcon.Visible = false;
            notifyIcon.Dispose();
        }
    }
}
