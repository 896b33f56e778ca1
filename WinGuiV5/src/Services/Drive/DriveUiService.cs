/*
 * Creates desktop progress and text notifications for drive operations on top of one progress bar
 * notification window, which the constructor asks to be built on the GUI thread. Both factory
 * methods return null when desktop notifications are disabled or the window does not exist, so
 * callers must handle a null reporter.
 */
using System;
using System.Linq;
using WinGuiV5.Enums;
using WinGuiV5.Model.ErrorHandlers;
using static WinGuiV5.ZenlavoModel.ZenlavoWebDavServer;
using WinGuiV5.Utilities;
using WinGuiV5.WebDAV.WebDAV;
using WinGuiV5.Windows;

namespace WinGuiV5.Services.Drive
{
    public class DriveUiService : IDriveUiService
    {
        private ProgressBarNotificationWindow _progressBarNotificationWindow;

        public DriveUiService()
        {
            // The window is built on the GUI thread inside HandleExceptions; if construction
            // throws, the field stays null and no reporters are ever created.
            DispatcherExtensions.RunOnGui(() =>
            {
                ErrorHandlerUtils.HandleExceptions(() =>
                {
                    _progressBarNotificationWindow = new ProgressBarNotificationWindow
                    {
                        ShowDelay = TimeSpan.FromSeconds(1.5),
                        HideDelay = TimeSpan.FromSeconds(3)
                    };
                });
            });
        }

        public ZenlavoWebDavStore.IProgressReporter CreateProgressReporter(DriveProgressType progressType, string fsPath)
        {
            if (App.Current.Global.GlobalSpecificData.EnableDesktopNotifications && _progressBarNotificationWindow != null)
            {
                // The enum's integer value indexes the label array, so it must lie between 0 and
                // 3. For example, "/Docs/a.txt" with the type selecting "Downloading" gives the
                // title "Downloading: a.txt..." and the path "Docs\a.txt".
                return new NotificationWndProgressReporter(_progressBarNotificationWindow.StartNewOperation(
                    new[] { "Downloading", "Uploading", "Opening folder", "Zenlavo message" }[(int)progressType] + ": " + fsPath.Split('/').Last() + "...",
                    1, 
                    fsPath.TrimStart('/').Replace('/', '\\'),
                    TimeSpan.FromSeconds(3)));
            }

            return null;
        }

        public ZenlavoWebDavStore.ITextReporter CreateTextReporter(DriveProgressType progressType, string text)
        {
            if (App.Current.Global.GlobalSpecificData.EnableDesktopNotifications && _progressBarNotificationWindow != null)
            {
                // Uses the same label lookup and range rule as above, but the caller's text is
                // passed as a separate argument instead of being appended to the label.
                return new NotificationWndTextReporter(_progressBarNotificationWindow.StartNewTextOperation(
                    new[] { "Downloading", "Uploading", "Opening folder", "Zenlavo message" }[(int)progressType],
                    text,
                    TimeSpan.FromSeconds(1)));
            }

            return null;
        }

        public void Stop()
        {
        }
    }
}
