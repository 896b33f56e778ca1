/*
 * Builds the WPF context menus for a folder in the cloud browser, with each item bound to a
 * command on the folder's view model. OpenContextMenuForEmptyArea builds and opens an upload and
 * create menu for a right-click on empty space. GetContextMenu returns a fuller menu that the
 * caller shows itself. Both store the metrics source in Source before building, then call Add*
 * helpers in a fixed order. Each helper reads flags on the folder and the tresor found in the core
 * service cache, so the call order sets the menu layout and where separators fall.
 */
using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight.Ioc;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Enums;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Services.Drive;
using WinGuiV5.Services.Share;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Utilities.PathUtilities;
using WinGuiV5.ViewModel;

namespace WinGuiV5.View.ContextMenuFactory.CloudBrowserImplementation
{
    /// <summary>
    /// Turns one folder view model into a populated context menu. Most helpers look up the folder's
    /// tresor by TresorId and add nothing when it is not in the cache.
    /// </summary>
    public class DirectoryContextMenuFactory : ContextMenuFactoryBase
    {
        /// <summary>
        /// Its Cache.Tresors lookup gives the tresor permissions (data room, path copy, delete,
        /// trash, file requests) that decide which items appear.
        /// </summary>
        private readonly ICoreService _coreService;
        private readonly ILiveLinkService _liveLinkService;
        private readonly IDriveService _driveService;
        private readonly INavigationService _navigationService;

        public DirectoryContextMenuFactory(
            ICoreService coreService,
            ILiveLinkService liveLinkService,
            IDriveService driveService,
            INavigationService navigationService
            )
        {
            _coreService = coreService;
            _liveLinkService = liveLinkService;
            _driveService = driveService;
            _navigationService = navigationService;
        }

        /// <summary>
        /// Empty-area menu for a folder that is shown open, for example a right-click below its
        /// last entry. It returns without opening anything for a null, reader or trashed folder.
        /// Those checks come before the source check, so in those cases an unexpected source
        /// returns quietly instead of throwing.
        /// </summary>
        public void OpenContextMenuForEmptyArea(FsDirectoryViewModel directory, MetricsSource source)
        {
            if (directory == null || directory.IsReader || directory.IsTrashed)
            {
                return;
            }

            // At the root of the rooms view on TresorsPage2 there is no folder to upload into, so
            // no menu is shown.
            if (_navigationService.CurrentPageViewModel is TresorsPage2ViewModel page2 
                && page2.IsEngageRooms
                && page2.IsRoot)
            {
                return;
            }

            // Source is set before validation, so it still holds the new value if the exception
            // below is thrown.
            Source = source;

            if (source != MetricsSource.ContextMenuCloudBrowser)
            {
                throw new ArgumentOutOfRangeException("source", "Unhandled source for tresor context menu");
            }

            // Every item added below changes content, so without edit rights the menu would be
            // empty and is not opened.
            if (!directory.AreEditActionsVisible)
            {
                return;
            }

            var cm = CreateContextMenu(directory, GetContextMenuAutomationId(source));

            // One Upload parent item with two children. The children pass an empty image string,
            // so only the parent has an icon.
            cm.Items.Add(
                CreateContextMenuItemWithChildren(
                    Resources.CloudBrowser_Upload,
                    new List<System.Windows.Controls.MenuItem>
                    {
                        CreateMenuItem(
                            Resources.CloudBrowser_UploadFiles, directory.UploadFilesCommand,
                            automationId: "UploadFiles", image: ""
                        ),
                        CreateMenuItem(
                            Resources.CloudBrowser_UploadFolder, directory.UploadFolderCommand,
                            automationId: "UploadFolder", image: ""
                        )
                    }, automationId: "Upload", image: "upload")
            );

            // The metrics source is written out here, but it always equals source because any
            // other value has already thrown.
            cm.Items.Add(
                CreateMenuItem(
                    Resources.CloudBrowser_CreateFolder,
                    directory.CreateFolderCommand,
                    MetricsSource.ContextMenuCloudBrowser,
                    "CreateFolder",
                    image: "new"
                )
            );

            // The file-request item comes last, together with its trailing separator when one is
            // added.
            AddFileRequest(cm, directory, source);

            // Setting IsOpen shows the menu at once, unlike GetContextMenu, which leaves opening
            // to its caller.
            cm.IsOpen = true;
        }

        /// <summary>
        /// Builds the menu for a right-click on a listed folder or for the details "more" button
        /// and returns it unopened. Any other source throws ArgumentOutOfRangeException. Several
        /// helpers leave out items when the source is DetailsMore.
        /// </summary>
        public System.Windows.Controls.ContextMenu GetContextMenu(FsDirectoryViewModel directory, MetricsSource source)
        {
            Source = source;
            switch (source)
            {
                case MetricsSource.ContextMenuCloudBrowser:
                case MetricsSource.DetailsMore:
                    var cm = CreateContextMenu(directory, GetContextMenuAutomationId(source));

                    // A trashed folder gets only restore, open, sync and download, and permanent
                    // delete, with none of the sharing, link or edit groups.
                    if (directory.IsTrashed)
                    {
                        AddRestore(cm, directory, source);
                        AddSyncAndDownload(cm, directory, source);
                        AddPermanentDelete(cm, directory, source);
                        return cm;
                    }
                    
                    // The helpers are called in the order the groups appear. Most close their
                    // group with a separator, so moving a call moves its separator with it.
                    AddOpenInEngage(cm, directory, source);
                    AddShareMenuItem(cm, directory, source);
                    AddExistingLink(cm, directory, source);
                    AddZenlavoPath(cm, directory, source);
                    AddFileRequest(cm, directory, source);
                    AddSyncAndDownload(cm, directory, source);
                    AddCopyMoveRename(cm, directory, source);
                    AddDelete(cm, directory, source);

                    return cm;
                default:
                    throw new ArgumentOutOfRangeException("source", "Unhandled source for tresor context menu");
            }
        }

        /// <summary>
        /// Adds "Open in Engage" only from the browser context menu, and only when the cached
        /// tresor is a data room. No separator follows, so the sharing group comes right after it.
        /// </summary>
        private void AddOpenInEngage(System.Windows.Controls.ContextMenu cm, FsDirectoryViewModel directory, MetricsSource source)
        {
            if (source != MetricsSource.ContextMenuCloudBrowser) {
                return;
            }

            if (!_coreService.Cache.Tresors.TryGetValue(directory.TresorId, out var tresor)) {
                return;
            }

            if (!tresor.Proto.IsDataRoom) {
                return;
            }

            cm.Items.Add(
                CreateMenuItem(
                    Resources.Engage_OpenInEngage_Button,
                    directory.OpenInEngageCommand,
                    source,
                    "OpenInEngage",
                    image: "browser"
                )
            );
        }

        /// <summary>
        /// Adds the subfolder-share and create-link items, neither of them for DetailsMore. The
        /// item count is recorded first so a separator is added only when something was added. For
        /// example, with a count of 1 before and both items added, the count becomes 3 and a
        /// separator follows.
        /// </summary>
        private void AddShareMenuItem(System.Windows.Controls.ContextMenu cm, FsDirectoryViewModel directory, MetricsSource source)
        {
            int counter = cm.Items.Count;

            if (directory.IsShareWithSubtresorVisible && source != MetricsSource.DetailsMore)
            {
                // Both labels and icons run the same ShareSubFolderCommand. Policy and role only
                // change the wording and icon between "can share" and view-only.
                var adminCanModify = directory.CanShareByPolicy && directory.CanShareByRole;
                cm.Items.Add(
                    CreateMenuItem(
                        adminCanModify ? Resources.CloudBrowser_ListItem_MoreMenu_Share_CanShare : Resources.CloudBrowser_ListItem_MoreMenu_Share_CanNotShare,
                        directory.ShareSubFolderCommand,
                        source,
                        "ShareSubFolder",
                        image: adminCanModify ? "share" : "share-viewer"
                    )
                );
            }

            if (directory.IsShareWithLinkVisible && source != MetricsSource.DetailsMore)
            {
                cm.Items.Add(
                    CreateMenuItem(
                        Resources.LL_NoLinkShareDetails,
                        directory.ShareFolderTrueCommand,
                        source,
                        "CreateLink",
                        image: "link"
                    )
                );
            }

            if (cm.Items.Count != counter)
            {
                cm.Items.Add(CreateSeparator());
            }
        }

        /// <summary>
        /// Only a folder with an active link gets this group. Copy-link is left out for
        /// DetailsMore, but email, access logs, edit and revoke are added for every source. Those
        /// four always pass MetricsSource.DetailsMore, whatever the caller's source. The group
        /// always ends with a separator.
        /// </summary>
        private void AddExistingLink(System.Windows.Controls.ContextMenu cm, FsDirectoryViewModel directory, MetricsSource source)
        {
            if (!directory.HasActiveLink)
            {
                return;
            }

            if (directory.IsCopyLinkVisible && source != MetricsSource.DetailsMore)
            {
                cm.Items.Add(
                    CreateMenuItem(
                        Resources.LL_GetLink,
                        directory.GetLinkUrlCommand,
                        source,
                        "GetLink",
                        image: "link"
                    )
                );
            }
            cm.Items.Add(
                CreateMenuItem(
                    Resources.LL_EmailLink,
                    directory.EmailLinkCommand,
                    MetricsSource.DetailsMore,
                    "EmailLink",
                    image: "email"
                )
            );
            cm.Items.Add(
                CreateMenuItem(
                    Resources.LL_LinkAccessLogs,
                    directory.AccessLogsLinkCommand,
                    MetricsSource.DetailsMore,
                    "AccessLogs",
                    image: "access logs"
                )
            );
            // CanEditLink goes in positionally as the argument after the automation id, unlike the
            // named arguments used elsewhere.
            cm.Items.Add(
                CreateMenuItem(
                    Resources.LL_EditLink,
                    directory.EditLinkCommand,
                    MetricsSource.DetailsMore,
                    "EditLink",
                    directory.CanEditLink,
                    "link edit"
                )
            );
            cm.Items.Add(
                CreateMenuItem(
                    Resources.LL_RevokeLink,
                    directory.RevokeLinkCommand,
                    MetricsSource.DetailsMore,
                    "RevokeLink",
                    image: "link revoke",
                    foregroundBrushRes: "ZenlavoRed"
                )
            );

            cm.Items.Add(CreateSeparator());
        }

        /// <summary>
        /// Copy-path item when the tresor permits it, then manual email notification. A separator
        /// is appended whenever the tresor is in the cache, even if neither item was added.
        /// </summary>
        private void AddZenlavoPath(System.Windows.Controls.ContextMenu cm, FsDirectoryViewModel directory, MetricsSource source)
        {
            if (!_coreService.Cache.Tresors.TryGetValue(directory.TresorId, out var tresor)) {
                return;
            }

            if (tresor.Proto.CanCreateZenlavoPath) {
                cm.Items.Add(
                    CreateMenuItem(
                        Resources.CloudBrowser_FileContextMenu_CopyFolderPath,
                        directory.CopyTresorFileLinkCommand,
                        source,
                        "CopyFolderPath",
                        image: "path"
                    )
                );
            }

            // The notification item needs a tresor that is not V3, the view model flag, and a
            // source other than DetailsMore.
            if (!tresor.Proto.IsV3() && directory.IsManualEmailNotificationVisible && source != MetricsSource.DetailsMore)
            {
                cm.Items.Add(
                    CreateMenuItem(
                        Resources.CloudBrowser_ContextMenu_ManualEmailNotification,
                        directory.ManualEmailNotificationCommand,
                        source,
                        "ManualEmailNotification",
                        image: "email"
                    )
                );
            }

            cm.Items.Add(CreateSeparator());
        }

        /// <summary>
        /// Adds either a link to an existing file request or an item to create one, each followed
        /// by a separator. Nothing is added for a missing or hidden tresor or one that cannot
        /// create file-request links.
        /// </summary>
        private void AddFileRequest(System.Windows.Controls.ContextMenu cm, FsDirectoryViewModel directory, MetricsSource source)
        {
            if (!_coreService.Cache.Tresors.TryGetValue(directory.TresorId, out var tresor) || tresor.Proto.IsHidden) {
                return;
            }

            if (!tresor.Proto.CanCreateFileRequestLink()) {
                return;
            }

            // The file request service is resolved from the SimpleIoc container on each call, not
            // passed to the constructor. It is resolved even when only the existing-link branch
            // runs.
            var fileRequestService = SimpleIoc.Default.GetInstance<IFileRequestService>();
            if (directory.HasFileRequestLink) {
                // When the folder has a file-request link but no first id comes back, nothing is
                // added, and the create item is not offered instead.
                var fileRequestLinkId = directory.GetFirstFileRequestLinkId();
                
                if (fileRequestLinkId.HasValue) {
                    cm.Items.Add(
                        CreateMenuItem(
                            Resources.FRL_GoToFileRequestsBtnTitle, directory.NavigateToFileRequest,
                            fileRequestLinkId.Value,
                            "GoToFileRequestLink",
                            image: "file request list"
                        )
                    );
                    cm.Items.Add(CreateSeparator());
                }
            } else if (fileRequestService.CanCreateFileRequests()) {
                // The command parameter bundles the folder with the source so the create command
                // also receives the metrics origin.
                cm.Items.Add(
                    CreateMenuItem(
                        Resources.FRL_CreateNewFileRequestLinkBtnTitle, directory.CreateFileRequestLinkCommand,
                        new Tuple<IFsEntryViewModel, MetricsSource>(directory, source),
                        "CreateFileRequestLink",
                        image: "file request"
                    )
                );
                cm.Items.Add(CreateSeparator());
            }
        }

        /// <summary>
        /// Open in Explorer, selective sync and download, each gated by an "Original" visibility
        /// flag. In the DetailsMore menu each one is skipped when the matching non-Original flag is
        /// true. A separator follows only if at least one item was added, checked against the count
        /// taken at entry.
        /// </summary>
        private void AddSyncAndDownload(System.Windows.Controls.ContextMenu cm, FsDirectoryViewModel directory, MetricsSource source)
        {
            int innerCount = cm.Items.Count;

            // A non-null current drive type also enables the Explorer item when
            // IsOpenInExplorerOriginalVisible is false.
            if (directory.IsOpenInExplorerOriginalVisible || _driveService.GetCurrentDriveType() != null)
            {
                if (source != MetricsSource.DetailsMore || !directory.IsOpenInExplorerVisible)
                    cm.Items.Add(
                        CreateMenuItem(
                            Resources.CloudBrowser_OpenInExplorer, directory.OpenExplorerAndSelectCommand, source,
                            "OpenInExplorer",
                            image: "reveal"
                        )
                    );
            }

            if (directory.IsSyncOriginalVisible)
            {
                if (source != MetricsSource.DetailsMore || !directory.IsSyncVisible)
                    cm.Items.Add(
                        CreateMenuItem(
                            Resources.CloudBrowser_DirectoryContextMenu_SelectiveSyncThisFolder,
                            directory.StartSelectiveSyncOnFolderCommand,
                            source,
                            "SyncThisFolder",
                            image: "sync"
                        )
                    );
            }

            if (directory.IsDownloadOriginalVisible)
            {
                if (source != MetricsSource.DetailsMore || !directory.IsDownloadVisible)
                {
                    // Inside the trash, download needs CanDownloadFromTrash as well.
                    if (!directory.IsTrash || directory.CanDownloadFromTrash)
                        cm.Items.Add(
                            CreateMenuItem(
                                Resources.CloudBorwser_DirectoryContextMenu_Download, directory.DownloadCommand, source,
                                "DownloadFolder",
                                image: "download"
                            )
                        );
                }
            }
            
            if (cm.Items.Count != innerCount) {
                cm.Items.Add(CreateSeparator());
            }
        }

        /// <summary>
        /// The tresor value is not read afterwards. The lookup only stops the group when the tresor
        /// is not in the cache. Rename shows whenever move is allowed, with no check of its own.
        /// </summary>
        private void AddCopyMoveRename(System.Windows.Controls.ContextMenu cm, FsDirectoryViewModel directory, MetricsSource source)
        {
            if (!_coreService.Cache.Tresors.TryGetValue(directory.TresorId, out var tresor)) {
                return;
            }

            // Only the exact CanCopy and CanMove results count. Any other result value hides the
            // item.
            var canCopy = directory.CanCopy() == CanCopyResult.CanCopy;
            var canMove = directory.CanMove() == CanMoveResult.CanMove;

            if (canCopy)
            {
                cm.Items.Add(
                    CreateMenuItem(
                        Resources.CloudBrowser_FileContextMenu_Copy,
                        directory.CopyCommand,
                        source,
                        "Copy",
                        image: "copy"
                    )
                );
            }

            if (canMove)
            {
                cm.Items.Add(
                    CreateMenuItem(
                        Resources.CloudBrowser_FileContextMenu_Move, directory.MoveCommand, source,
                        "Move",
                        image: "move"
                    )
                );
                cm.Items.Add(
                    CreateMenuItem(
                        Resources.CloudBrowser_FileContextMenu_Rename, directory.RenameNowCommand, source,
                        "Rename",
                        image: "rename"
                    )
                );
            }
            
            if (canCopy || canMove) {
                cm.Items.Add(CreateSeparator());
            }
        }

        /// <summary>
        /// Last group in the non-trashed menu, so it adds no separator. When the tresor allows
        /// moving to trash, a plain Delete item is added. Otherwise permanent delete is offered
        /// only in a Room tresor that allows deletion, when the folder path has more than two
        /// elements (three or more passes) and its closest parent folder link is active.
        /// </summary>
        private void AddDelete(System.Windows.Controls.ContextMenu cm, FsDirectoryViewModel directory, MetricsSource source)
        {
            if (!_coreService.Cache.Tresors.TryGetValue(directory.TresorId, out var tresor)) {
                return;
            }
            
            if (!tresor.Proto.CanMoveToTrash)
            {
                if (tresor.Proto.CanDelete == Error.Types.ErrorCode.Ok
                    && tresor.Proto.SpecialTresorType == TresorState.Types.SpecialTresorType.Room
                    && directory.RelPath.GetAllRelPathElements().Count > 2)
                {
                    var parentLink = _liveLinkService.GetClosestParentFolderLink(directory.TresorId, directory.RelPath);
                    // With no parent folder link, or a link in any state other than Active, no
                    // delete item of either kind is added.
                    if (parentLink == null || parentLink.Proto.State != LiveLinkState.Types.State.Active)
                        return;
                    AddPermanentDelete(cm, directory, source);
                }
                return;
            }

            cm.Items.Add(
                CreateMenuItem(
                    Resources.CloudBrowser_FileContextMenu_Delete,
                    directory.DeleteFolderCommand,
                    source,
                    "Delete",
                    image: "trash",
                    foregroundBrushRes: "ZenlavoRed"
                )
            );
        }

        private void AddRestore(System.Windows.Controls.ContextMenu cm, FsDirectoryViewModel directory, MetricsSource source)
        {
            cm.Items.Add(
                CreateMenuItem(
                    Resources.Trash_Restore,
                    directory.RestoreCommand,
                    source,
                    "Restore",
                    image: "restore"
                )
            );
        }

        /// <summary>
        /// Shared by the trashed menu and AddDelete. It needs a cached tresor whose CanDelete is
        /// Ok. The item is then always added but is disabled when CanPermanentlyDelete is false. It
        /// reuses the automation id "Delete", and a single menu holds either this item or the plain
        /// Delete item, never both.
        /// </summary>
        private void AddPermanentDelete(System.Windows.Controls.ContextMenu cm, FsDirectoryViewModel directory, MetricsSource source)
        {
            if (!_coreService.Cache.Tresors.TryGetValue(directory.TresorId, out var tresor)) {
                return;
            }

            if (tresor.Proto.CanDelete != Error.Types.ErrorCode.Ok) {
                return;
            }

            cm.Items.Add(
                CreateMenuItem(
                    Resources.Trash_PermanentlyDelete,
                    directory.DeletePermanentlyCommand,
                    source,
                    "Delete",
                    isEnabled: directory.CanPermanentlyDelete,
                    image: "trash",
                    foregroundBrushRes: "ZenlavoRed"
                )
            );
        }

        /// <summary>
        /// Automation id for the menu as a whole. Both public callers reach this only with the two
        /// handled sources, so the empty default is not hit from them.
        /// </summary>
        private string GetContextMenuAutomationId(MetricsSource source)
        {
            switch (source)
            {
                case MetricsSource.ContextMenuCloudBrowser:
                    return "CloudBroDirectoryContextMenu";
                case MetricsSource.DetailsMore:
                    return "SelectedDirectoryMoreMenu";
                default:
                    return "";
            }
        }
    }
}
