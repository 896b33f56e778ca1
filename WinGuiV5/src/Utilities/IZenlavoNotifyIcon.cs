using System;
using System.Drawing;
using Hardcodet.Wpf.TaskbarNotification;

namespace WinGuiV5.Utilities
{
    /// <summary>
    /// This interface encapsulates the WPFTaskBar notify icon functionality.
    /// This way unit tests can be written without using WPFTaskBar.
    /// </summary>
    public interface IZenlavoNotifyIcon : IDisposable
    {
        /// <summary>
        /// The interface extends IDisposable, so its owner must dispose it. BalloonIcon still ties
        /// callers to Hardcodet.NotifyIcon.Wpf.
        /// </summary>
        void ShowBalloonTip(string title, string text, int timeoutMs, BalloonIcon symbol);
        string GetSystrayToolTipText();

        void ChangeIcon(Icon icon);
        void ChangeToolTipText(string newToolTipText);

        event EventHandler ToolTipClicked;
        event EventHandler TrayLeftMouseDown;
    }
}
