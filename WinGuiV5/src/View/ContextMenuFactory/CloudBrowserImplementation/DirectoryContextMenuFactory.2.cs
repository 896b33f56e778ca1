/*
 * Builds WPF context menus for a directory view model in the cloud browser. It can open a menu at
 * once over an empty area, or return a menu for an item that the caller shows. Each private Add*
 * helper appends items bound to the directory's commands, and most of them end their group with a
 * separator, so the call order in GetContextMenu is the order of groups on screen. Most helpers
 * look up the directory's tresor in the core service cache and add nothing when it is missing. The
 * tresor proto's permissions and the directory's flags then decide which items appear.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Services.Share;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.PathUtilities;
using WinGuiV5.ViewModel;

namespace WinGuiV5.View.ContextMenuFactory.CloudBrowserImplementation
{
    /// <summary>
    /// Uses the base class helpers CreateContextMenu, CreateMenuItem and CreateSeparator, and its
    /// Source property, which is set before each menu is built.
    /// </summary>
    public class DirectoryContextMenuFactory : ContextMenuFactoryBase
    {
        /// <summary>
        /// Its Cache.Tresors lookup by directory.TresorId gates the share, file request,
        /// sync/download, copy/move, delete and permanent delete groups.
        /// </summary>
        private readonly ICoreService _coreService;
        /// <summary>
        /// Used only by AddDelete, to find the closest parent folder link of the directory.
        /// </summary>
        private readonly ILiveLinkService _liveLinkService;

        public DirectoryContextMenuFactory(ICoreService coreService, ILiveLinkService liveLinkService)
        {
            _coreService = coreService;
            _liveLinkService = liveLinkService;
        }

        /// <summary>
        /// Readers are checked before the source, so a reader directory returns quietly even with
        /// an unsupported source. Any other directory with a source other than
        /// ContextMenuCloudBrowser throws, after Source has already been assigned.
        /// </summary>
        public void OpenContextMenuForEmptyArea(FsDirectoryViewModel directory, MetricsSource source)
        {
            if (directory.IsReader)
            {
                return;
            }

            Source = source;

            if (source != MetricsSource.ContextMenuCloudBrowser)
            {
                throw new ArgumentOutOfRangeException("source", "Unhandled source for tresor context menu");
            }

            // With edit actions hidden, nothing is shown, because every item below is an edit
            // action.
            if (!directory.AreEditActionsVisible)
            {
                return;
            }

            // This menu gets no share, download or delete items: only Upload (files or folder),
            // Create Folder and, if allowed, a file request item.
            var cm = CreateContextMenu(directory, GetContextMenuAutomationId(source));

            cm.Items.Add(CreateContextMenuItemWithChildren(Resources.CloudBrowser_Upload, new List<MenuItem> {
                CreateMenuItem(Resources.CloudBrowser_UploadFiles, directory.UploadFilesCommand, null, "UploadFiles"),
                CreateMenuItem(Resources.CloudBrowser_UploadFolder, directory.UploadFolderCommand, null, "UploadFolder")
            }, "Upload", "upload"));
            cm.Items.Add(CreateMenuItem(Resources.CloudBrowser_CreateFolder, directory.CreateFolderCommand, MetricsSource.ContextMenuCloudBrowser, "CreateFolder", true, "new"));
            // Adds nothing when the tresor is not cached or is hidden.
            AddFileRequest(cm, directory, source);

            // Opens the menu here instead of returning it, unlike GetContextMenu.
            cm.IsOpen = true;
        }

        /// <summary>
        /// Accepts only ContextMenuCloudBrowser and DetailsMore, and throws for any other source.
        /// The returned menu is not opened.
        /// </summary>
        public ContextMenu GetContextMenu(FsDirectoryViewModel directory, MetricsSource source)
        {
            Source = source;

            switch (source)
            {
                case MetricsSource.ContextMenuCloudBrowser:
                case MetricsSource.DetailsMore:
                    var cm = CreateContextMenu(directory, GetContextMenuAutomationId(source));

                    // A trashed directory gets only restore, download and permanent delete, and
                    // none of the share, link or copy/move groups.
                    if (directory.IsTrashed)
                    {
                        AddRestore(cm, directory, source);
                        AddSyncAndDownload(cm, directory, source);
                        AddPermanentDelete(cm, directory, source);
                        return cm;
                    }

                    // The order of these calls sets the order of the groups in the menu.
                    AddShareMenuItem(cm, directory, source);
                    AddExistingLink(cm, directory, source);
                    AddZenlavoPath(cm, directory, source);
                    AddFileRequest(cm, directory, source);
                    AddSyncAndDownload(cm, directory, source);
                    AddCopyMoveRename(cm, directory, source);
                    AddDrmRemove(cm, directory, source);
                    AddDelete(cm, directory, source);
                    return cm;
                default:
                    throw new ArgumentOutOfRangeException("source", "Unhandled source for tresor context menu");
            }
        }

        private void AddShareMenuItem(ContextMenu cm, FsDirectoryViewModel directory, MetricsSource source)
        {
            // If the tresor is not cached, the share item and its separator are both left out.
            if (!_coreService.Cache.Tresors.TryGetValue(directory.TresorId, out var tresor))
            {
                return;
            }

            // The share item is never shown in the DetailsMore menu, or for hidden tresors.
            if (!directory.CanBeShared || source == MetricsSource.DetailsMore || tresor.Proto.IsHidden)
            {
                return;
            }

            cm.Items.Add(CreateMenuItem(Resources.LL_NoLinkShareDetails, directory.EncryptedLinkCommand, source, "CreateLink", true, "link"));
            cm.Items.Add(CreateSeparator());
        }

        private void AddExistingLink(ContextMenu cm, FsDirectoryViewModel directory, MetricsSource source)
        {
            if (!directory.HasLink)
            {
                return;
            }

            // Get Link is left out of DetailsMore, but the other link items are still added there.
            if (source != MetricsSource.DetailsMore)
            {
                cm.Items.Add(CreateMenuItem(Resources.LL_GetLink, directory.GetLinkUrlCommand, source, "GetLink", true, "link"));
            }

            // These items pass MetricsSource.DetailsMore as their third argument, whatever the
            // source. Edit Link passes directory.CanEditLink where the others pass true.
            cm.Items.Add(CreateMenuItem(Resources.LL_EmailLink, directory.EmailLinkCommand, MetricsSource.DetailsMore, "EmailLink", true, "email"));
            cm.Items.Add(CreateMenuItem(Resources.LL_LinkAccessLogs, directory.AccessLogsLinkCommand, MetricsSource.DetailsMore, "AccessLogs", true, "access logs"));
            cm.Items.Add(CreateMenuItem(Resources.LL_EditLink, directory.EditLinkCommand, MetricsSource.DetailsMore, "EditLink", directory.CanEditLink, "link edit"));
            cm.Items.Add(CreateMenuItem(Resources.LL_RevokeLink, directory.RevokeLinkCommand, MetricsSource.DetailsMore, "RevokeLink", true, "link revoke", "ZenlavoRed"));
            cm.Items.Add(CreateSeparator());
        }

        private void AddZenlavoPath(ContextMenu cm, FsDirectoryViewModel directory, MetricsSource source)
        {
            // The copy-path group, including its separator, appears only for shared tresors.
            if (!directory.IsSharedTresor)
            {
                return;
            }

            cm.Items.Add(CreateMenuItem(Resources.CloudBrowser_FileContextMenu_CopyFolderPath, directory.CopyTresorFileLinkCommand, source, "CopyFolderPath", true, "path"));

            if (directory.IsManualEmailNotificationVisible)
            {
                cm.Items.Add(CreateMenuItem(Resources.CloudBrowser_ContextMenu_ManualEmailNotification, directory.ManualEmailNotificationCommand, source, "ManualEmailNotification", true, "email"));
            }

            cm.Items.Add(CreateSeparator());
        }

        private void AddFileRequest(ContextMenu cm, FsDirectoryViewModel directory, MetricsSource source)
        {
            if (!_coreService.Cache.Tresors.TryGetValue(directory.TresorId, out var tresor) || tresor.Proto.IsHidden)
            {
                return;
            }

            // Resolved from the SimpleIoc container on each call rather than injected.
            var fileRequestService = SimpleIoc.Default.GetInstance<IFileRequestService>();

            // An existing file request link takes priority. If GetFirstFileRequestLinkId returns
            // null, nothing is added, and the create item is not offered as a fallback either.
            if (directory.HasFileRequestLink)
            {
                var fileRequestLinkId = directory.GetFirstFileRequestLinkId();
                if (fileRequestLinkId.HasValue)
                {
                    cm.Items.Add(CreateMenuItem(Resources.FRL_GoToFileRequestsBtnTitle, directory.NavigateToFileRequest, fileRequestLinkId, "GoToFileRequestLink", true, "file request list"));
                    cm.Items.Add(CreateSeparator());
                }
            }
            else if (fileRequestService.CanCreateFileRequests())
            {
                // The command parameter bundles the directory, as IFsEntryViewModel, with the
                // source.
                cm.Items.Add(CreateMenuItem(Resources.FRL_CreateNewFileRequestLinkBtnTitle, directory.CreateFileRequestLinkCommand, Tuple.Create(directory as IFsEntryViewModel, source), "CreateFileRequestLink", true, "file request"));
                cm.Items.Add(CreateSeparator());
            }
        }

        private void AddSyncAndDownload(ContextMenu cm, FsDirectoryViewModel directory, MetricsSource source)
        {
            if (!_coreService.Cache.Tresors.TryGetValue(directory.TresorId, out var tresor))
            {
                return;
            }

            // Set by any of the three items below, so the trailing separator is added only when at
            // least one item was.
            var includeSeparator = false;

            if (!directory.IsTrash && directory.IsSyncedLocally)
            {
                includeSeparator = true;

                cm.Items.Add(CreateMenuItem(Resources.CloudBrowser_OpenInExplorer, directory.OpenExplorerAndSelectCommand, source, "OpenInExplorer", true, "reveal"));
            }

            // Download is hidden only when both hold: the tresor is hidden and the source is
            // DetailsMore. For example, a hidden tresor opened from ContextMenuCloudBrowser still
            // shows Download.
            if (!tresor.Proto.IsHidden || source != MetricsSource.DetailsMore)
            {
                // Inside trash, download also needs CanDownloadFromTrash.
                if (!directory.IsTrash || directory.CanDownloadFromTrash)
                {
                    includeSeparator = true;

                    cm.Items.Add(CreateMenuItem(Resources.CloudBrowser_FileContextMenu_Download, directory.DownloadCommand, source, "DownloadFolder", true, "download"));
                }
            }

            // Selective sync is never offered for hidden tresors or inside trash.
            if (!directory.IsTrash && directory.CanSelectiveSyncThisFolder && !tresor.Proto.IsHidden)
            {
                includeSeparator = true;

                cm.Items.Add(CreateMenuItem(Resources.CloudBrowser_DirectoryContextMenu_SelectiveSyncThisFolder, directory.StartSelectiveSyncOnFolderCommand, source, "SyncThisFolder", true, "sync"));
            }

            if (includeSeparator)
            {
                cm.Items.Add(CreateSeparator());
            }
        }

        private void AddCopyMoveRename(ContextMenu cm, FsDirectoryViewModel directory, MetricsSource source)
        {
            if (!_coreService.Cache.Tresors.TryGetValue(directory.TresorId, out var tresor))
            {
                return;
            }

            if (tresor.Proto.CanCopy)
            {
                cm.Items.Add(CreateMenuItem(Resources.CloudBrowser_FileContextMenu_Copy, directory.CopyCommand, source, "Copy", true, "copy"));
            }

            // Rename depends on CanMove, not on a rename permission of its own.
            if (tresor.Proto.CanMove)
            {
                cm.Items.Add(CreateMenuItem(Resources.CloudBrowser_FileContextMenu_Move, directory.MoveCommand, source, "Move", true, "move"));
                cm.Items.Add(CreateMenuItem(Resources.CloudBrowser_FileContextMenu_Rename, directory.RenameNowCommand, source, "Rename", true, "rename"));
            }

            // The separator is added only when copy or move added something.
            if (tresor.Proto.CanCopy || tresor.Proto.CanMove)
            {
                cm.Items.Add(CreateSeparator());
            }
        }

        private void AddDrmRemove(ContextMenu cm, FsDirectoryViewModel directory, MetricsSource source)
        {
            if (!directory.IsRmsRemoveable)
            {
                return;
            }

            cm.Items.Add(CreateMenuItem(Resources.CloudBrowser_FileContextMenu_RemoveDrm, directory.RemoveDrmIndividuallyCommand, source, "RemoveDRM", true, "remove drm"));
            cm.Items.Add(CreateSeparator());
        }

        private void AddDelete(ContextMenu cm, FsDirectoryViewModel directory, MetricsSource source)
        {
            if (!_coreService.Cache.Tresors.TryGetValue(directory.TresorId, out var tresor))
            {
                return;
            }

            // Move-to-trash takes priority. Permanent delete is considered only when the tresor
            // cannot move items to trash.
            if (tresor.Proto.CanMoveToTrash)
            {
                cm.Items.Add(CreateMenuItem(Resources.CloudBrowser_FileContextMenu_Delete, directory.DeleteFolderCommand, source, "Delete", true, "trash", "ZenlavoRed"));
            }
            else if (tresor.Proto.CanDelete == Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode.Ok
                     && tresor.Proto.SpecialTresorType == Zenlavo.AsyncApi.Messages.TresorState.Types.SpecialTresorType.OtherUsers
                     && RelPathUtils.GetAllRelPathElements(directory.RelPath).Count > 2)
            {
                var liveLink = _liveLinkService.GetClosestParentFolderLink(directory.TresorId, directory.RelPath);
                // The closest parent folder link must exist and be Enabled. Otherwise no delete
                // item is added at all.
                if (liveLink != null && liveLink.Proto.State == Zenlavo.AsyncApi.Messages.LiveLinkState.Types.State.Enabled)
                {
                    // AddPermanentDelete checks CanDelete again. Here that check always passes
                    // because of the condition above.
                    AddPermanentDelete(cm, directory, source);
                }
            }
        }

        private void AddRestore(ContextMenu cm, FsDirectoryViewModel directory, MetricsSource source)
        {
            // Always added for trashed directories, but only enabled when directory.CanRestore is
            // true.
            cm.Items.Add(CreateMenuItem(Resources.Trash_Restore, directory.RestoreCommand, source, "Restore", directory.CanRestore, "restore"));
        }

        private void AddPermanentDelete(ContextMenu cm, FsDirectoryViewModel directory, MetricsSource source)
        {
            // Also guards the trash branch of GetContextMenu, so a trashed directory whose tresor
            // has a CanDelete other than Ok gets no permanent delete item.
            if (!_coreService.Cache.Tresors.TryGetValue(directory.TresorId, out var tresor) || tresor.Proto.CanDelete != Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode.Ok)
            {
                return;
            }

            // Uses the same "Delete" name as AddDelete. It is enabled only when
            // directory.CanPermanentlyDelete is true.
            cm.Items.Add(CreateMenuItem(Resources.Trash_PermanentlyDelete, directory.DeletePermanentlyCommand, source, "Delete", directory.CanPermanentlyDelete, "trash", "ZenlavoRed"));
        }

        /// <summary>
        /// Maps each accepted source to the automation id of the menu. The empty default is never
        /// reached from the two public methods, because both reject other sources first.
        /// </summary>
        private string GetContextMenuAutomationId(MetricsSource source)
        {
            switch (source)
            {
                case MetricsSource.ContextMenuCloudBrowser:
                    return "CloudBroDirectoryContextMenu";
                case MetricsSource.DetailsMore:
                    return "SelectedDirectoryMoreMenu";
                default: return "";
            }
        }
    }
}
