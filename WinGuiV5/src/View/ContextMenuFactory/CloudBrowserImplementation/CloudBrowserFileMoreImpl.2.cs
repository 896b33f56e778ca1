/*
 * Builds the more menu for a selected file from flags on its FsFileViewModel, in fixed sections:
 * link actions, copy folder path, lock, see versions, download, copy/move/rename, DRM removal, and
 * finally delete. Each section that is shown adds at least one item before its trailing separator,
 * so two separators are never adjacent. Delete is the only item added unconditionally. Every item
 * passes MetricsSource.DetailsMore as its command parameter. Actions that only make sense for one
 * file are disabled when the view model reports a multi-selection.
 */
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Model;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.ViewModel;
using WinGuiV5.ViewModel.CloudItemViewModels;
using WinGuiV5.ViewModel.CloudItemViewModels.CloudItems;

namespace WinGuiV5.View.ContextMenuFactory.CloudBrowserImplementation
{
    internal class CloudBrowserFileMoreImpl : ContextMenuFactoryBase
    {
        /// <summary>
        /// Example: a non-reader's file in a shared tresor, with CanLockFile set, IsLocked and
        /// IsLockedByMe false, no link, not synced locally and no removable DRM, yields Copy folder
        /// path, separator, Lock (marked new), separator, Copy, Move, Rename, separator, Delete.
        /// </summary>
        public System.Windows.Controls.ContextMenu GetContextMenu(
            FsFileViewModel fileVm)
        {
            // The file view model becomes the menu's DataContext, so bindings in the menu style
            // resolve against it.
            var cm = CreateContextMenu(fileVm, "SelectedFileMoreMenu");

            // Email and access logs are always enabled here; edit follows CanEditLink, and revoke
            // is disabled during a multi-selection.
            if (fileVm.HasLink) 
            {
                cm.Items.Add(CreateMenuItem(Properties.Resources.LL_EmailLink,
                                            fileVm.EmailLinkCommand,
                                            MetricsSource.DetailsMore,
                                            "EmailLink",
                                            image: "email"));
                cm.Items.Add(CreateMenuItem(Properties.Resources.LL_LinkAccessLogs,
                                            fileVm.AccessLogsLinkCommand,
                                            MetricsSource.DetailsMore,
                                            "AccessLogs",
                                            image: "access logs"));
                cm.Items.Add(CreateMenuItem(Properties.Resources.LL_EditLink,
                                            fileVm.EditLinkCommand,
                                            MetricsSource.DetailsMore,
                                            "EditLink",
                                            isEnabled: fileVm.CanEditLink,
                                            image: "link edit"));
                cm.Items.Add(CreateMenuItem(Properties.Resources.LL_RevokeLink,
                                            fileVm.RevokeLinkCommand,
                                            MetricsSource.DetailsMore,
                                            "RevokeLink",
                                            isEnabled: !fileVm.IsMultiSelect,
                                            image: "link revoke",
                                            foregroundBrushRes: "ZenlavoRed"));
                cm.Items.Add(CreateSeparator());
            }

            // Shown for any file in a shared tresor, regardless of reader rights.
            if (fileVm.IsSharedTresor) 
            {
                cm.Items.Add(CreateMenuItem(Properties.Resources.CloudBrowser_FileContextMenu_CopyFolderPath,
                                            fileVm.CopyTresorFileLinkCommand,
                                            MetricsSource.DetailsMore,
                                            "CopyFolderPath",
                                            isEnabled: !fileVm.IsMultiSelect,
                                            image: "path"));
                
                cm.Items.Add(CreateSeparator());
            }

            // Readers and the user who holds the lock never see this item; the lock holder gets
            // See Versions below instead. When IsLocked is true, which by this condition means
            // someone else holds the lock, the header switches to the locked text and the
            // new-feature marker is dropped.
            if (fileVm.IsSharedTresor && fileVm.CanLockFile && !fileVm.IsReader && !fileVm.IsLockedByMe)
            {
                cm.Items.Add(CreateMenuItem(fileVm.IsLocked
                                                ? Properties.Resources.CloudBrowser_FileContextMenu_Locked
                                                : Properties.Resources.CloudBrowser_FileContextMenu_Lock,
                                            fileVm.LockFileCommand,
                                            MetricsSource.DetailsMore,
                                            "Lock",
                                            isEnabled: !fileVm.IsMultiSelect,
                                            image: "lock",
                                            isNew: !fileVm.IsLocked));
                cm.Items.Add(CreateSeparator());
            }
            
            // Needs neither a shared tresor nor non-reader rights. Because the lock item needs
            // IsLockedByMe false and this one needs it true, the two sections never appear
            // together.
            if (fileVm.CanLockFile && fileVm.IsLockedByMe)
            {
                cm.Items.Add(CreateMenuItem(Properties.Resources.CloudBrowser_FileContextMenu_SeeVersions,
                                            fileVm.SeeVersionsCommand,
                                            MetricsSource.DetailsMore,
                                            "See Versions",
                                            isEnabled: !fileVm.IsMultiSelect,
                                            image: "versions"));
                cm.Items.Add(CreateSeparator());
            }

            if (fileVm.IsSyncedLocally)
            {
                cm.Items.Add(CreateMenuItem(Properties.Resources.CloudBrowser_FileContextMenu_Download,
                                            fileVm.DownloadCommand,
                                            MetricsSource.DetailsMore,
                                            "Download",
                                            image: "download"));
                cm.Items.Add(CreateSeparator());
            }

            // Readers get none of copy, move or rename.
            if (!fileVm.IsReader)
            {
                cm.Items.Add(CreateMenuItem(Properties.Resources.CloudBrowser_FileContextMenu_Copy,
                                            fileVm.CopyCommand,
                                            MetricsSource.DetailsMore,
                                            "Copy",
                                            image: "copy"));
                cm.Items.Add(CreateMenuItem(Properties.Resources.CloudBrowser_FileContextMenu_Move,
                                            fileVm.MoveCommand,
                                            MetricsSource.DetailsMore,
                                            "Move",
                                            image: "move"));
                // The fifth positional argument is isEnabled in CreateMenuItem, so rename is
                // disabled for a multi-selection while copy and move stay enabled.
                cm.Items.Add(CreateMenuItem(Properties.Resources.CloudBrowser_FileContextMenu_Rename,
                                            fileVm.RenameNowCommand,
                                            MetricsSource.DetailsMore,
                                            "Rename",
                                            fileVm.IsMultiSelect ? false : true,
                                            image: "rename"));
                cm.Items.Add(CreateSeparator());
            }

            // DRM removal, like rename and delete, is disabled for a multi-selection and drawn
            // with the red brush.
            if (fileVm.IsRmsRemoveable)
            {
                cm.Items.Add(CreateMenuItem(Properties.Resources.CloudBrowser_FileContextMenu_RemoveDrm,
                                            fileVm.RemoveDrmIndividuallyCommand,
                                            MetricsSource.DetailsMore,
                                            "RemoveDRM",
                                            fileVm.IsMultiSelect ? false : true,
                                            image: "remove drm",
                                            foregroundBrushRes: "ZenlavoRed"));
                cm.Items.Add(CreateSeparator());
            }

            // Always the last item, with no separator after it, drawn in the red brush and
            // disabled for a multi-selection.
            cm.Items.Add(CreateMenuItem(Properties.Resources.CloudBrowser_FileContextMenu_Delete,
                fileVm.DeleteFileCommand,
                MetricsSource.DetailsMore,
                "Delete",
                fileVm.IsMultiSelect ? false : true,
                image: "trash",
                foregroundBrushRes: "ZenlavoRed"));

            return cm;
        }
    }
}
