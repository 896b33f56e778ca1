/*
 * Declares a contract that hands out progress reporters for a file-system path and text reporters
 * for a text, each tagged with a DriveProgressType. It also has a Stop call.
 */
using WinGuiV5.Enums;
using WinGuiV5.WebDAV.WebDAV.ZenlavoWebDavStore;

namespace WinGuiV5.Services.Drive
{
    public interface IDriveUiService
    {
        IProgressReporter CreateProgressReporter(DriveProgressType progressType, string fsPath);

        ITextReporter CreateTextReporter(DriveProgressType progressType, string text);

        void Stop();
    }
}
