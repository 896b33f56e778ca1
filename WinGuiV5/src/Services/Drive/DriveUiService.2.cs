/*
 * Creates progress and text reporters on one shared progress-bar notification window, built on the
 * GUI thread with a 1.5 s show delay and a 3 s hide delay. Both factories return null while
 * desktop notifications are disabled or the window does not exist yet, so callers must handle a
 * null reporter.
 */
using System;
using System.Linq;
using WinGuiV5.Enums;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.ZenlavoModel.ZenlavoWebDavServer;
using WinGuiV5.Utilities;
using WinGuiV5.WebDAV.WebDAV;

namespace WinGuiV5.Services.Drive
{
    public class DriveUiService : IDriveUiService
    {
        private WinGuiV5.Windows.ProgressBarNotificationWindow _progressBarNotificationWindow;

        public DriveUiService()
        {
            // If construction throws, the handled exception leaves the window null, and every
            // later factory call returns null.
            DispatcherExtensions.RunOnGui(() =>
                ErrorHandlerUtils.HandleExceptions(() =>
                {
                    _progressBarNotificationWindow = new WinGuiV5.Windows.ProgressBarNotificationWindow
                    {
                        ShowDelay = TimeSpan.FromSeconds(1.5),
                        HideDelay = TimeSpan.FromSeconds(3)
                    };
                }));
        }
        
        public ZenlavoWebDavStore.IProgressReporter CreateProgressReporter(DriveProgressType progressType, string fsPath)
        {
            if (!App.Current.Global.GlobalSpecificData.EnableDesktopNotifications ||
                _progressBarNotificationWindow == null)
                return null;

            // Indexed by the enum's integer value, so the label order must match
            // DriveProgressType. For example, a download of "Drive/docs/a.txt" shows "Downloading:
            // a.txt..." with the path "Drive\docs\a.txt".
            string[] progressTypeFormat = { "Downloading", "Uploading", "Opening folder", "Zenlavo message" };
            return new NotificationWndProgressReporter(_progressBarNotificationWindow.StartNewOperation(
                progressTypeFormat[(int)progressType] + ": " + fsPath.Split('/').Last() + "...", 1,
                fsPath.TrimStart('/').Replace('/', '\\'), TimeSpan.FromSeconds(3)));
        }

        public ZenlavoWebDavStore.ITextReporter CreateTextReporter(DriveProgressType progressType, string text)
        {
            if (!App.Current.Global.GlobalSpecificData.EnableDesktopNotifications ||
                _progressBarNotificationWindow == null)
                return null;

            string[] progressTypeFormat = { "Downloading", "Uploading", "Opening folder", "Zenlavo message" };
            // Text operations use the type label as the title and a 1 s duration instead of the 3
            // s used for progress operations.
            return new NotificationWndTextReporter(_progressBarNotificationWindow.StartNewTextOperation(
                progressTypeFormat[(int)progressType], text, TimeSpan.FromSeconds(1)));
        }

        public void Stop()
        {
        }
    }
}
