/*
 * Builds the WPF context menu for a single cloud file, shown either in the cloud browser or in the
 * details "more" menu. Items are chosen from the file view model's flags and from the cached
 * permissions of the tresor that holds the file. GetContextMenu stores the metrics source on the
 * base class, then takes one of three short exclusive branches or runs the full ordered chain of
 * Add helpers. Each helper appends its items, and usually its own trailing separator, to the same
 * menu. Most helpers look up the tresor in the core service cache first and add nothing if it is
 * absent.
 */
using System;
using System.Windows.Controls;
using WinGuiV5.Enums;
using WinGuiV5.Services;
using WinGuiV5.Services.Drive;
using WinGuiV5.Services.Share;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.ViewModel;

namespace WinGuiV5.View.ContextMenuFactory.CloudBrowserImplementation
{
    /// <summary>
    /// Stateless apart from the injected services and the Source set per call, so one instance can
    /// build menus for many files in turn.
    /// </summary>
    public class FileContextMenuFactory : ContextMenuFactoryBase
    {
        /// <summary>
        /// The core service supplies the tresor cache, the live link service supplies parent folder
        /// links, and the drive service reports whether a drive type is available.
        /// </summary>
        private readonly ICoreService _coreService;
        private readonly ILiveLinkService _liveLinkService;
        private readonly IDriveService _driveService;

        public FileContextMenuFactory(ICoreService coreService, ILiveLinkService liveLinkService, IDriveService driveService)
        {
            _coreService = coreService;
            _liveLinkService = liveLinkService;
            _driveService = driveService;
        }

        /// <summary>
        /// Only ContextMenuCloudBrowser and DetailsMore are accepted. The checks run in a fixed
        /// priority: a missing file gets only permanent delete, even if it is also trashed or
        /// signed. A file with an unsigned sign link gets only the go-to-sign-request item. A
        /// trashed file gets restore, open or download, and permanent delete.
        /// </summary>
        public ContextMenu GetContextMenu(FsFileViewModel file, MetricsSource source)
        {
            Source = source;
            switch (source)
            {
                case MetricsSource.ContextMenuCloudBrowser:
                case MetricsSource.DetailsMore:
                {
                    // The automation id differs per source, for example "SelectedFileMoreMenu" for
                    // DetailsMore.
                    ContextMenu cm = CreateContextMenu(file, GetContextMenuAutomationId(source));

                    if (file.IsNotExists)
                    {
                        AddPermanentDelete(cm, file, source);
                        return cm;
                    }

                    if (file.HasActiveUnsignedSignLink)
                    {
                        AddGoToSignRequest(cm, file, source);
                        return cm;
                    }

                    if (file.IsTrashed)
                    {
                        AddRestore(cm, file, source);
                        AddSyncAndDownload(cm, file, source);
                        AddPermanentDelete(cm, file, source);
                        return cm;
                    }

                    // The call order here is the visual order of the groups, and each group closes
                    // itself with a separator when it needs one.
                    AddShareMenuItem(cm, file, source);
                    AddEsignMenuItem(cm, file, source);
                    AddExistingLink(cm, file, source);
                    AddZenlavoPath(cm, file, source);
                    AddVersionsAndLock(cm, file, source);
                    AddSyncAndDownload(cm, file, source);
                    AddCopyMoveRename(cm, file, source);
                    AddDelete(cm, file, source);

                    return cm;
                }
                default:
                    // Any other source is rejected before a menu is created.
                    throw new ArgumentOutOfRangeException(nameof(source), "Unhandled source for tresor context menu");
            }
        }

        private void AddShareMenuItem(ContextMenu cm, FsFileViewModel file, MetricsSource source)
        {
            // The short-circuit order means tresor is only dereferenced after TryGetValue
            // succeeded. Sharing is never offered from DetailsMore or for a hidden tresor.
            if (!_coreService.Cache.Tresors.TryGetValue(file.TresorId, out var tresor) || !file.CanShare || source == MetricsSource.DetailsMore || tresor.Proto.IsHidden)
            {
                return;
            }

            cm.Items.Add(CreateMenuItem(Properties.Resources.LL_NoLinkShareDetails, file.EncryptedLinkCommand, source, "CreateLink", true, "link"));
            cm.Items.Add(CreateSeparator());
        }

        private void AddEsignMenuItem(ContextMenu cm, FsFileViewModel file, MetricsSource source)
        {
            // A file with any sign link never gets a create item, because AddExistingLink offers
            // the go-to item for it instead.
            if (file.HasAnySignLink)
            {
                return;
            }

            if (!_coreService.Cache.Tresors.TryGetValue(file.TresorId, out var tresor) ||
                !tresor.Proto.CanCreateEsignRequest ||
                !file.Name.ToLower().EndsWith(".pdf") ||
                tresor.Proto.IsHidden)
            {
                return;
            }

            cm.Items.Add(CreateMenuItem(Properties.Resources.SignRequest_CreateDialog_Title, file.CreateEsignLinkCommand, source, "CreateSignRequest", true, "esign"));
            cm.Items.Add(CreateSeparator());
        }

        private void AddGoToSignRequest(ContextMenu cm, FsFileViewModel file, MetricsSource source)
        {
            // Data room tresors never show this item. It is reached from the unsigned sign link
            // branch of GetContextMenu and from AddExistingLink.
            if (!_coreService.Cache.Tresors.TryGetValue(file.TresorId, out var tresor) ||
                tresor.Proto.IsDataRoom)
            {
                return;
            }

            cm.Items.Add(CreateMenuItem(Properties.Resources.SignRequest_MenuItem_GoToEsignRequest, file.GoToSignRequestCommand, source, "GetLink", true, "esign"));
        }

        private void AddExistingLink(ContextMenu cm, FsFileViewModel file, MetricsSource source)
        {
            // Over a signLink, we only show GoToSignRequest at most
            bool addSeparator = false;
            // From DetailsMore neither the go-to sign request item nor the get-link item is added.
            if (source != MetricsSource.DetailsMore && file.HasAnySignLink)
            {
                AddGoToSignRequest(cm, file, source);
                addSeparator = true;
            }

            if (file.HasActiveLink)
            {
                // Get link is offered only for an active link that is not a sign link, and never
                // from DetailsMore.
                if (source != MetricsSource.DetailsMore && !file.HasAnySignLink)
                {
                    cm.Items.Add(CreateMenuItem(Properties.Resources.LL_GetLink, file.GetLinkUrlCommand, source, "GetLink", true, "link"));
                    addSeparator = true;
                }

                // only normal links (not Signlinks) have these menu items
                if (file.IsNormalLink)
                {
                    // The four normal-link items always pass DetailsMore as their metrics source,
                    // whatever source the menu was opened from. Only the edit item can be
                    // disabled, through CanEditLink.
                    cm.Items.Add(CreateMenuItem(Properties.Resources.LL_EmailLink, file.EmailLinkCommand, MetricsSource.DetailsMore, "EmailLink", true, "email"));
                    cm.Items.Add(CreateMenuItem(Properties.Resources.LL_LinkAccessLogs, file.AccessLogsLinkCommand, MetricsSource.DetailsMore, "AccessLogs", true, "access logs"));
                    cm.Items.Add(CreateMenuItem(Properties.Resources.LL_EditLink, file.EditLinkCommand, MetricsSource.DetailsMore, "EditLink", file.CanEditLink, "link edit"));
                    cm.Items.Add(CreateMenuItem(Properties.Resources.LL_RevokeLink, file.RevokeLinkCommand, MetricsSource.DetailsMore, "RevokeLink", true, "link revoke", "ZenlavoRed"));
                    addSeparator = true;
                }
            }

            // The separator appears only if this helper added something. For example, DetailsMore
            // with an active sign link that is not a normal link adds nothing and gets no
            // separator.
            if (addSeparator)
            {
                cm.Items.Add(CreateSeparator());
            }
        }

        private void AddZenlavoPath(ContextMenu cm, FsFileViewModel file, MetricsSource source)
        {
            if (!_coreService.Cache.Tresors.TryGetValue(file.TresorId, out var tresor))
            {
                return;
            }

            if (tresor.Proto.CanCreateZenlavoPath)
            {
                cm.Items.Add(CreateMenuItem(Properties.Resources.CloudBrowser_FileContextMenu_CopyFilePath, file.CopyTresorFileLinkCommand, source, "CopyFolderPath", true, "path"));
            }

            // Manual email notification is skipped for V3 tresors even when the file flags it as
            // visible.
            if (!tresor.Proto.IsV3() && file.IsManualEmailNotificationVisible)
            {
                cm.Items.Add(CreateMenuItem(Properties.Resources.CloudBrowser_ContextMenu_ManualEmailNotification, file.ManualEmailNotificationCommand, source, "ManualEmailNotification", true, "email"));
            }

            // Once the tresor is found, this separator is added whether or not either item above
            // was added.
            cm.Items.Add(CreateSeparator());
        }

        private void AddVersionsAndLock(ContextMenu cm, FsFileViewModel file, MetricsSource source)
        {
            if (!_coreService.Cache.Tresors.TryGetValue(file.TresorId, out var tresor))
            {
                return;
            }

            // Versions are shown for every tresor except a temporary uploads tresor. For such a
            // tresor, they are shown only when the file lies in an auto-deleted folder link.
            if (!tresor.Proto.IsTemporaryUploads() || file.IsInAutoDeletedFolderLink())
            {
                cm.Items.Add(CreateMenuItem(Properties.Resources.CloudBrowser_FileContextMenu_SeeVersions, file.SeeVersionsCommand, source, "See Versions", true, "versions"));
            }

            if (!file.CanLockThisFile)
            {
                return;
            }

            // Both labels use the same LockFileCommand, and only the text changes with IsLocked.
            string lockCommandText = file.IsLocked ? Properties.Resources.CloudBrowser_FileContextMenu_Locked : Properties.Resources.CloudBrowser_FileContextMenu_Lock;
            cm.Items.Add(CreateMenuItem(lockCommandText, file.LockFileCommand, MetricsSource.DetailsMore, "Lock", true, "lock"));

            // This separator is reached only when the lock item was added. Without it, the
            // versions item has no trailing separator.
            cm.Items.Add(CreateSeparator());
        }

        private void AddSyncAndDownload(ContextMenu cm, FsFileViewModel file, MetricsSource source)
        {
            if (!_coreService.Cache.Tresors.TryGetValue(file.TresorId, out var tresor))
            {
                return;
            }

            bool add = false;

            // Open in Explorer requires the file to be outside the trash and either synced locally
            // or a current drive type to be available.
            if (!file.IsTrash && (file.IsSyncedLocally || _driveService.GetCurrentDriveType().HasValue))
            {
                cm.Items.Add(CreateMenuItem(Properties.Resources.CloudBrowser_OpenInExplorer, file.OpenExplorerAndSelectCommand, source, "OpenInExplorer", true, "reveal"));
                add = true;
            }

            // Download is blocked only when both conditions hold: the tresor is hidden and the
            // source is DetailsMore. The cloud browser still offers it for hidden tresors.
            if (!tresor.Proto.IsHidden || source != MetricsSource.DetailsMore) // cant download hidden tresor
            {
                // A file in the trash is downloadable only if CanDownloadFromTrash allows it.
                if (!file.IsTrash || file.CanDownloadFromTrash)
                {
                    cm.Items.Add(CreateMenuItem(Properties.Resources.CloudBrowser_FileContextMenu_Download, file.DownloadCommand, source, "Download", true, "download"));
                    add = true;
                }
            }

            if (add)
            {
                cm.Items.Add(CreateSeparator());
            }
        }

        private void AddCopyMoveRename(ContextMenu cm, FsFileViewModel file, MetricsSource source)
        {
            if (!_coreService.Cache.Tresors.TryGetValue(file.TresorId, out var tresor))
            {
                return;
            }

            // Copy and move are evaluated independently, and rename is offered only together with
            // move.
            bool addCopy = file.CanCopy() == CanCopyResult.CanCopy;
            bool addMove = file.CanMove() == CanMoveResult.CanMove;

            if (addCopy)
            {
                cm.Items.Add(CreateMenuItem(Properties.Resources.CloudBrowser_FileContextMenu_Copy, file.CopyCommand, source, "Copy", true, "copy"));
            }

            if (addMove)
            {
                cm.Items.Add(CreateMenuItem(Properties.Resources.CloudBrowser_FileContextMenu_Move, file.MoveCommand, source, "Move", true, "move"));
                cm.Items.Add(CreateMenuItem(Properties.Resources.CloudBrowser_FileContextMenu_Rename, file.RenameNowCommand, source, "Rename", true, "rename"));
            }

            if (addCopy || addMove)
            {
                cm.Items.Add(CreateSeparator());
            }
        }

        private void AddDelete(ContextMenu cm, FsFileViewModel file, MetricsSource source)
        {
            if (!_coreService.Cache.Tresors.TryGetValue(file.TresorId, out var tresor))
            {
                return;
            }

            // Moving to trash takes precedence. The early return ensures the normal delete and the
            // permanent delete never both appear.
            if (tresor.Proto.CanMoveToTrash)
            {
                cm.Items.Add(CreateMenuItem(Properties.Resources.CloudBrowser_FileContextMenu_Delete, file.DeleteFileCommand, source, "Delete", true, "trash", "ZenlavoRed"));
                return;
            }

            // CanDelete equal to Ok is what allows permanent deletion, as AddPermanentDelete
            // also requires. The closest parent folder link must exist and be in state No.
            if (tresor.Proto.CanDelete == Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode.Ok && file.IsInAutoDeletedFolderLink())
            {
                // The lookup uses the tresor id and the file's relative path. A null result,
                // meaning no parent folder link, adds nothing.
                var liveLink = _liveLinkService.GetClosestParentFolderLink(file.TresorId, file.RelPath);
                if (liveLink != null && liveLink.Proto.State == Zenlavo.AsyncApi.Messages.LiveLinkState.Types.State.No)
                {
                    AddPermanentDelete(cm, file, source);
                }
            }
        }

        private void AddRestore(ContextMenu cm, FsFileViewModel file, MetricsSource source)
        {
            if (!_coreService.Cache.Tresors.TryGetValue(file.TresorId, out var tresor))
            {
                return;
            }

            // Restore has no trailing separator. In the trashed branch it is followed directly by
            // the sync and download group.
            if (tresor.Proto.CanRestoreDeletedItemsOnTresor)
            {
                cm.Items.Add(CreateMenuItem(Properties.Resources.Trash_Restore, file.RestoreCommand, source, "Restore", true, "restore"));
            }
        }

        private void AddPermanentDelete(ContextMenu cm, FsFileViewModel file, MetricsSource source)
        {
            if (!_coreService.Cache.Tresors.TryGetValue(file.TresorId, out var tresor))
            {
                return;
            }

            if (tresor.Proto.CanDelete != Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode.Ok)
            {
                return;
            }

            // The item is added whenever CanDelete is Ok, but it is enabled only when
            // CanPermanentlyDelete is true.
            cm.Items.Add(CreateMenuItem(Properties.Resources.Trash_PermanentlyDelete, file.DeletePermanentlyCommand, source, "Delete", file.CanPermanentlyDelete, "trash", "ZenlavoRed"));
        }

        private string GetContextMenuAutomationId(MetricsSource source)
        {
            switch (source)
            {
                case MetricsSource.ContextMenuCloudBrowser: return "CloudBroFileContextMenu";
                case MetricsSource.DetailsMore: return "SelectedFileMoreMenu";
            }

            // GetContextMenu calls this only for the two sources it handles, so the empty fallback
            // is not reached from there.
            return "";
        }
    }
}
