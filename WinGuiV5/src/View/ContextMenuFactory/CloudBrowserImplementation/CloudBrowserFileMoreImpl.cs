/*
 * Builds the "more" context menu for a selected cloud-browser file, in the same group order as the
 * directory menu but with lock and version items in place of file requests. Each group is gated by
 * flags on FsFileViewModel and followed by a separator, and the delete item closes the menu.
 */
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Controls;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;

namespace WinGuiV5.View.ContextMenuFactory.CloudBrowserImplementation
{
    class CloudBrowserFileMoreImpl : ContextMenuFactoryBase
    {
        public System.Windows.Controls.ContextMenu GetContextMenu(FsFileViewModel fileVm)
        {
            var ctx = CreateContextMenu(fileVm, "SelectedFileMoreMenu");
            // Unlike the directory menu, the separator belongs to this block, so no separator is
            // added when the file has no active link.
            if (fileVm.HasActiveLink)
            {
                ctx.Items.Add(CreateMenuItem(Properties.Resources.LL_EmailLink, fileVm.EmailLinkCommand, MetricsSource.DetailsMore, "EmailLink", true, "email"));
                ctx.Items.Add(CreateMenuItem(Properties.Resources.LL_LinkAccessLogs, fileVm.AccessLogsLinkCommand, MetricsSource.DetailsMore, "AccessLogs", true, "access logs"));
                ctx.Items.Add(CreateMenuItem(Properties.Resources.LL_EditLink, fileVm.EditLinkCommand, MetricsSource.DetailsMore, "EditLink", fileVm.CanEditLink, "link edit"));
                ctx.Items.Add(CreateMenuItem(Properties.Resources.LL_RevokeLink, fileVm.RevokeLinkCommand, MetricsSource.DetailsMore, "RevokeLink", !fileVm.IsMultiSelect, "link revoke", "ZenlavoRed"));
                ctx.Items.Add(CreateSeparator());
            }

            ctx.Items.Add(CreateMenuItem(Properties.Resources.CloudBrowser_FileContextMenu_CopyFolderPath, fileVm.CopyTresorFileLinkCommand, MetricsSource.DetailsMore, "CopyFolderPath", !fileVm.IsMultiSelect, "path"));
            ctx.Items.Add(CreateSeparator());

            // lock file or see versions
            if (fileVm.IsSharedTresor)
            {
                // Lock is offered only in shared tresors, to non-readers with lock rights who do
                // not already hold the lock.
                if (fileVm.CanLockFile && !fileVm.IsReader && !fileVm.IsLockedByMe)
                {
                    // Header and last argument both follow IsLocked: a file locked by another user
                    // shows the Locked header with false, and an unlocked file shows Lock with
                    // true; null fills the resource-key position ahead of that last argument.
                    ctx.Items.Add(CreateMenuItem(fileVm.IsLocked ? Properties.Resources.CloudBrowser_FileContextMenu_Locked : Properties.Resources.CloudBrowser_FileContextMenu_Lock,
                        fileVm.LockFileCommand,
                        MetricsSource.DetailsMore,
                        "Lock",
                        !fileVm.IsMultiSelect,
                        "lock",
                        null,
                        !fileVm.IsLocked));

                    ctx.Items.Add(CreateSeparator());
                }
            }

            // Checked outside IsSharedTresor: a file the user has locked gets See Versions
            // instead, because the lock check above excludes IsLockedByMe.
            if (fileVm.CanLockFile && fileVm.IsLockedByMe)
            {
                ctx.Items.Add(CreateMenuItem(Properties.Resources.CloudBrowser_FileContextMenu_SeeVersions, fileVm.SeeVersionsCommand, MetricsSource.DetailsMore, "See Versions", !fileVm.IsMultiSelect, "versions"));
                ctx.Items.Add(CreateSeparator());
            }

            // download
            if (fileVm.IsSyncedLocally)
            {
                ctx.Items.Add(CreateMenuItem(Properties.Resources.CloudBrowser_FileContextMenu_Download, fileVm.DownloadCommand, MetricsSource.DetailsMore, "Download", true, "download"));
                ctx.Items.Add(CreateSeparator());
            }

            // copy, move, rename
            if (!fileVm.IsReader)
            {
                // Readers get no copy, move or rename; Rename also needs a single selection.
                ctx.Items.Add(CreateMenuItem(Properties.Resources.CloudBrowser_FileContextMenu_Copy, fileVm.CopyCommand, MetricsSource.DetailsMore, "Copy", true, "copy"));
                ctx.Items.Add(CreateMenuItem(Properties.Resources.CloudBrowser_FileContextMenu_Move, fileVm.MoveCommand, MetricsSource.DetailsMore, "Move", true, "move"));
                ctx.Items.Add(CreateMenuItem(Properties.Resources.CloudBrowser_FileContextMenu_Rename, fileVm.RenameNowCommand, MetricsSource.DetailsMore, "Rename", !fileVm.IsMultiSelect, "rename"));
                ctx.Items.Add(CreateSeparator());
            }

            // delete
            string themeResourceKey = "ZenlavoRed";
            // Added unconditionally as the final item, with !IsMultiSelect as its flag and the red
            // resource key from themeResourceKey.
            ctx.Items.Add(CreateMenuItem(Properties.Resources.CloudBrowser_FileContextMenu_Delete, fileVm.DeleteFileCommand, MetricsSource.DetailsMore, "Delete", !fileVm.IsMultiSelect, "trash", themeResourceKey));

            return ctx;
        }
    }
}
