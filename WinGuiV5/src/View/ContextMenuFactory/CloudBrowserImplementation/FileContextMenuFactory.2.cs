/*
 * Builds the WPF context menu for one cloud file, choosing commands from the file view model's
 * flags and from the cached state of the file's tresor. GetContextMenu is the entry point: it
 * stores the source, creates the menu, then picks one of three layouts (a file that no longer
 * exists, a trashed file, or a live file). It calls the Add helpers in a fixed order, so their
 * groups appear top to bottom in that order. Six helpers look the tresor up in the core service
 * cache and add nothing when it is missing, and several close their group with a separator only
 * when they added something.
 */
using System;
using System.Windows.Controls;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Services;
using WinGuiV5.Services.Share;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;

namespace WinGuiV5.View.ContextMenuFactory.CloudBrowserImplementation
{
    public class FileContextMenuFactory : ContextMenuFactoryBase
    {
        /// <summary>
        /// Supplies Cache.Tresors, the source of the per-tresor permissions (CanCopy, CanMove,
        /// CanMoveToTrash, CanDelete, IsHidden) checked by the helpers.
        /// </summary>
        private readonly ICoreService _coreService;
        /// <summary>
        /// Used only by AddDelete, to find the folder link closest above the file.
        /// </summary>
        private readonly ILiveLinkService _liveLinkService;

        public FileContextMenuFactory(ICoreService coreService, ILiveLinkService liveLinkService)
        {
            _coreService = coreService;
            _liveLinkService = liveLinkService;
        }

        public ContextMenu GetContextMenu(FsFileViewModel file, MetricsSource source)
        {
            Source = source;

            // Only the cloud browser context menu and the details "more" menu are accepted; any
            // other source throws, so the empty-string default in GetContextMenuAutomationId is
            // never reached from here.
            switch (source)
            {
                case MetricsSource.ContextMenuCloudBrowser:
                case MetricsSource.DetailsMore:
                    var contextMenu = CreateContextMenu(file, GetContextMenuAutomationId(source));

                    // A file that no longer exists gets at most the permanent delete item; if the
                    // tresor isn't cached or CanDelete isn't None, the returned menu is empty.
                    if (file.IsNotExists)
                    {
                        AddPermanentDelete(contextMenu, file, source);
                        return contextMenu;
                    }

                    // Trashed files get restore, then the open/download group, then permanent
                    // delete, and skip every live-file group below.
                    if (file.IsTrashed)
                    {
                        AddRestore(contextMenu, file, source);
                        AddSyncAndDownload(contextMenu, file, source);
                        AddPermanentDelete(contextMenu, file, source);
                        return contextMenu;
                    }

                    // Live-file layout; reordering these calls reorders the menu groups.
                    AddShareMenuItem(contextMenu, file, source);
                    AddExistingLink(contextMenu, file, source);
                    AddZenlavoPath(contextMenu, file, source);
                    AddVersionsAndLock(contextMenu, file, source);
                    AddSyncAndDownload(contextMenu, file, source);
                    AddCopyMoveRename(contextMenu, file, source);
                    AddDrmRemove(contextMenu, file, source);
                    AddDelete(contextMenu, file, source);
                    return contextMenu;

                default:
                    throw new ArgumentOutOfRangeException("source", "Unhandled source for tresor context menu");
            }
        }

        private void AddShareMenuItem(ContextMenu cm, FsFileViewModel file, MetricsSource source)
        {
            ProtoWrapper<TresorState> tresor;
            // The condition short-circuits, so tresor.Proto is read only after a successful
            // lookup. Sharing is left out for uncached tresors, files that can't be shared, the
            // details menu and hidden tresors.
            if (!_coreService.Cache.Tresors.TryGetValue(file.TresorId, out tresor) || !file.CanBeShared || source == MetricsSource.DetailsMore || tresor.Proto.IsHidden)
                return;

            cm.Items.Add(CreateMenuItem(Properties.Resources.LL_NoLinkShareDetails, file.EncryptedLinkCommand, source, "CreateLink", true, "link"));
            cm.Items.Add(CreateSeparator());
        }

        private void AddExistingLink(ContextMenu cm, FsFileViewModel file, MetricsSource source)
        {
            if (!file.HasLink)
                return;

            // Get Link appears only outside the details menu. The four items below are always
            // passed DetailsMore as their source, whatever the caller's source was.
            if (source != MetricsSource.DetailsMore)
                cm.Items.Add(CreateMenuItem(Properties.Resources.LL_GetLink, file.GetLinkUrlCommand, source, "GetLink", true, "link"));
            cm.Items.Add(CreateMenuItem(Properties.Resources.LL_EmailLink, file.EmailLinkCommand, MetricsSource.DetailsMore, "EmailLink", true, "email"));
            cm.Items.Add(CreateMenuItem(Properties.Resources.LL_LinkAccessLogs, file.AccessLogsLinkCommand, MetricsSource.DetailsMore, "AccessLogs", true, "access logs"));
            // Edit is always listed while a link exists, but its enabled state comes from
            // CanEditLink.
            cm.Items.Add(CreateMenuItem(Properties.Resources.LL_EditLink, file.EditLinkCommand, MetricsSource.DetailsMore, "EditLink", file.CanEditLink, "link edit"));
            cm.Items.Add(CreateMenuItem(Properties.Resources.LL_RevokeLink, file.RevokeLinkCommand, MetricsSource.DetailsMore, "RevokeLink", true, "link revoke", "ZenlavoRed"));

            cm.Items.Add(CreateSeparator());
        }

        private void AddZenlavoPath(ContextMenu cm, FsFileViewModel file, MetricsSource source)
        {
            if (!file.IsSharedTresor)
                return;

            // Path copy is offered only for files in a shared tresor; the manual email
            // notification item also needs its own visibility flag.
            cm.Items.Add(CreateMenuItem(Properties.Resources.CloudBrowser_FileContextMenu_CopyFilePath, file.CopyTresorFileLinkCommand, source, "CopyFolderPath", true, "path"));
            if (file.IsManualEmailNotificationVisible)
                cm.Items.Add(CreateMenuItem(Properties.Resources.CloudBrowser_ContextMenu_ManualEmailNotification, file.ManualEmailNotificationCommand, source, "ManualEmailNotification", true, "email"));
            cm.Items.Add(CreateSeparator());
        }

        private void AddVersionsAndLock(ContextMenu cm, FsFileViewModel file, MetricsSource source)
        {
            ProtoWrapper<TresorState> tresor;
            // The cached tresor is only a presence check here; without it neither versions nor
            // lock is added.
            if (!_coreService.Cache.Tresors.TryGetValue(file.TresorId, out tresor))
                return;

            // As in FsFileViewModel.IsSeeVersionsVisible: offered outside hidden tresors, and in
            // a hidden one only under an auto-deleted folder link.
            if (!file.IsInHiddenTresor || file.IsInAutoDeletedFolderLink())
                cm.Items.Add(CreateMenuItem(Properties.Resources.CloudBrowser_FileContextMenu_SeeVersions, file.SeeVersionsCommand, source, "See Versions", true, "versions"));

            // The separator is added only together with the lock item, so when the file can't be
            // locked the versions item has no separator after it.
            if (!file.CanLockThisFile)
                return;

            // The same LockFileCommand backs both titles; only the label shows whether the file is
            // already locked.
            var title = file.IsLocked ? Properties.Resources.CloudBrowser_FileContextMenu_Locked : Properties.Resources.CloudBrowser_FileContextMenu_Lock;
            cm.Items.Add(CreateMenuItem(title, file.LockFileCommand, MetricsSource.DetailsMore, "Lock", true, "lock"));
            cm.Items.Add(CreateSeparator());
        }

        private void AddSyncAndDownload(ContextMenu cm, FsFileViewModel file, MetricsSource source)
        {
            ProtoWrapper<TresorState> tresor;
            if (!_coreService.Cache.Tresors.TryGetValue(file.TresorId, out tresor))
                return;

            // Either item sets the flag, so the group gets one separator, or none when neither
            // item was added.
            var createSeparator = false;
            if (!file.IsTrash && file.IsSyncedLocally)
            {
                createSeparator = true;
                cm.Items.Add(CreateMenuItem(Properties.Resources.CloudBrowser_OpenInExplorer, file.OpenExplorerAndSelectCommand, source, "OpenInExplorer", true, "reveal"));
            }
            // Download is dropped only for a hidden tresor opened from the details menu. For
            // example, a hidden tresor in the cloud browser context menu still passes this check,
            // and then the trash check below decides.
            if (!tresor.Proto.IsHidden || source != MetricsSource.DetailsMore)
            {
                if (!file.IsTrash || file.CanDownloadFromTrash)
                {
                    createSeparator = true;
                    cm.Items.Add(CreateMenuItem(Properties.Resources.CloudBrowser_FileContextMenu_Download, file.DownloadCommand, source, "Download", true, "download"));
                }
            }
            if (createSeparator)
                cm.Items.Add(CreateSeparator());
        }

        private void AddCopyMoveRename(ContextMenu cm, FsFileViewModel file, MetricsSource source)
        {
            ProtoWrapper<TresorState> tresor;
            if (!_coreService.Cache.Tresors.TryGetValue(file.TresorId, out tresor))
                return;

            // Rename is tied to CanMove, not to a separate permission, so a tresor that can copy
            // but not move shows Copy alone.
            if (tresor.Proto.CanCopy)
                cm.Items.Add(CreateMenuItem(Properties.Resources.CloudBrowser_FileContextMenu_Copy, file.CopyCommand, source, "Copy", true, "copy"));

            if (tresor.Proto.CanMove)
            {
                cm.Items.Add(CreateMenuItem(Properties.Resources.CloudBrowser_FileContextMenu_Move, file.MoveCommand, source, "Move", true, "move"));
                cm.Items.Add(CreateMenuItem(Properties.Resources.CloudBrowser_FileContextMenu_Rename, file.RenameNowCommand, source, "Rename", true, "rename"));
            }

            // The separator follows the same two permissions, so it appears whenever at least one
            // item above was added.
            if (tresor.Proto.CanCopy || tresor.Proto.CanMove)
                cm.Items.Add(CreateSeparator());
        }

        private void AddDrmRemove(ContextMenu cm, FsFileViewModel file, MetricsSource source)
        {
            if (!file.IsRmsRemoveable)
                return;

            // Shown only when the file reports its rights protection as removable.
            cm.Items.Add(CreateMenuItem(Properties.Resources.CloudBrowser_FileContextMenu_RemoveDrm, file.RemoveDrmIndividuallyCommand, source, "RemoveDRM", true, "remove drm"));

            cm.Items.Add(CreateSeparator());
        }

        private void AddDelete(ContextMenu cm, FsFileViewModel file, MetricsSource source)
        {
            ProtoWrapper<TresorState> tresor;
            if (!_coreService.Cache.Tresors.TryGetValue(file.TresorId, out tresor))
                return;

            // Without move-to-trash rights there is no ordinary delete. Permanent delete is
            // offered instead only when CanDelete is None, the file sits under an auto-deleted
            // folder link, and the closest parent folder link exists and is Active; in every other
            // case nothing is added.
            if (!tresor.Proto.CanMoveToTrash)
            {
                if (tresor.Proto.CanDelete == Error.Types.ErrorCode.None && file.IsInAutoDeletedFolderLink())
                {
                    var liveLink = _liveLinkService.GetClosestParentFolderLink(file.TresorId, file.RelPath);
                    if (liveLink == null) return;
                    if (liveLink.Proto.State == LiveLinkState.Types.State.Active)
                        AddPermanentDelete(cm, file, source);
                }
                return;
            }

            cm.Items.Add(CreateMenuItem(Properties.Resources.CloudBrowser_FileContextMenu_Delete, file.DeleteFileCommand, source, "Delete", true, "trash", "ZenlavoRed"));
        }

        private void AddRestore(ContextMenu cm, FsFileViewModel file, MetricsSource source)
        {
            // Restore is always listed for trashed files; CanRestore only decides whether it is
            // enabled.
            cm.Items.Add(CreateMenuItem(Properties.Resources.Trash_Restore, file.RestoreCommand, source, "Restore", file.CanRestore, "restore"));
        }

        private void AddPermanentDelete(ContextMenu cm, FsFileViewModel file, MetricsSource source)
        {
            ProtoWrapper<TresorState> tresor;
            if (!_coreService.Cache.Tresors.TryGetValue(file.TresorId, out tresor))
                return;

            // Both conditions apply: CanDelete must be None for the item to be added, and
            // CanPermanentlyDelete then decides whether it is enabled. It uses the same "Delete"
            // name as the move-to-trash item, so in any one menu only one of them carries it.
            if (tresor.Proto.CanDelete == Error.Types.ErrorCode.None)
                cm.Items.Add(CreateMenuItem(Properties.Resources.Trash_PermanentlyDelete, file.DeletePermanentlyCommand, source, "Delete", file.CanPermanentlyDelete, "trash", "ZenlavoRed"));
        }

        /// <summary>
        /// Maps the two accepted sources to the menu's automation id; other sources yield an empty
        /// string.
        /// </summary>
        private string GetContextMenuAutomationId(MetricsSource source)
        {
            switch (source)
            {
                case MetricsSource.ContextMenuCloudBrowser:
                    return "CloudBroFileContextMenu";
                case MetricsSource.DetailsMore:
                    return "SelectedFileMoreMenu";
                default:
                    return "";
            }
        }
    }
}
