/*
 * Builds the tresor context menu by appending sections in a fixed order: share, existing link,
 * file request, sync, pin and activity, move and rename, trash and DRM, then leave or delete. Most
 * helpers read flags on the TresorViewModel and add a trailing separator only if they added an
 * item. The existing-link section, once entered, and the move/rename section always end with one.
 * Only the ContextMenuCloudBrowser source adds the share, get-link, sync-toggle and pin items;
 * ContextMenu and DetailsMore get the reduced set. The id-based overload resolves the view model
 * from the main model before building.
 */
using System;
using System.Linq;
using System.Windows.Automation;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Model;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;
using TresorIdClass = Zenlavo.AsyncCore.ManagedWrapper.TresorId;
using IdClass = Zenlavo.AsyncCore.ManagedWrapper.Id;
using WinGuiV5.Utilities.AsyncApiExtensions;

namespace WinGuiV5.View.ContextMenuFactory
{
    public class TresorContextMenuFactory : ContextMenuFactoryBase
    {
        public ContextMenu GetContextMenu(TresorViewModel tresor, MetricsSource source)
        {
            // Set first so that items built with a null parameter carry this source.
            Source = source;
            // True only for ContextMenuCloudBrowser. With DetailsMore it is false, so the menu has
            // no share, get-link, sync-toggle or pin item and shows Activity only when the tresor
            // has an active link.
            var shareTresorCm = source == MetricsSource.ContextMenuCloudBrowser;
            switch (source)
            {
                case MetricsSource.ContextMenu:
                case MetricsSource.ContextMenuCloudBrowser:
                case MetricsSource.DetailsMore:
                    var cm = CreateContextMenu(tresor, GetContextMenuAutomationId(source));
                    AddShareMenuItem(cm, tresor, shareTresorCm);
                    AddExistingLink(cm, tresor, shareTresorCm);
                    AddFileRequestMenuItems(cm, tresor);
                    AddSync(cm, tresor, shareTresorCm);
                    AddPinAndActivity(cm, tresor, shareTresorCm);
                    AddMoveRename(cm, tresor);
                    AddEmptyTrashAndDrmRemove(cm, tresor);
                    AddDeleteOrLeave(cm, tresor);
                    return cm;

                default:
                    // Any other source throws, so callers must use one of the three cases above.
                    throw new ArgumentOutOfRangeException(nameof(source), "Unhandled source for tresor context menu");
            }
        }

        public ContextMenu GetContextMenu(TresorIdClass tresorId, MetricsSource source)
        {
            var tresorsModel = SimpleIoc.Default.GetInstance<IMainService>().MainModel.TresorsModel;

            // An id missing from TresorsList throws rather than yielding an empty menu.
            if (!tresorsModel.TresorsList.ContainsKey(tresorId))
            {
                throw new ArgumentOutOfRangeException(nameof(tresorId), "TresorId");
            }

            if (!(tresorsModel.TresorsList[tresorId] is TresorViewModel tresorViewModel))
            {
                // An entry that is not a TresorViewModel gets an unstyled empty menu with no
                // DataContext.
                return new ContextMenu();
            }
            return GetContextMenu(tresorViewModel, source);
        }

        private void AddFileRequestMenuItems(ContextMenu cm, TresorViewModel tresor)
        {
            if (tresor.HasFileRequestLink)
            {
                // Uses only links whose path is empty, taking the most recently uploaded first
                // with title and database id as tie-breakers. Nothing is added if no link has an
                // empty path, even though HasFileRequestLink is true.
                var fileRequestLink = tresor.GetFileRequestLinks()
                                            .Where(frl => frl.Proto.Path == "")
                                            .OrderByDescending(frl => frl.Proto.LastUploadedDate)
                                            .ThenBy(frl => frl.Proto.Title)
                                            .ThenBy(frl => frl.Proto.DatabaseId)
                                            .FirstOrDefault();
                // FirstOrDefault returns null when no link matched, and the null-conditional then
                // skips the item. The chosen link's Id is passed as command parameter in place of
                // Source.
                if (fileRequestLink?.Id != null)
                {
                    cm.Items.Add(CreateMenuItem(Resources.FRL_GoToFileRequestsBtnTitle,
                                                tresor.NavigateToFileRequest,
                                                fileRequestLink.Id,
                                                "GoToFileRequest",
                                                image: "file request list"));
                    cm.Items.Add(CreateSeparator());
                }
            }
            else if (tresor.CanCreateFileRequestLink)
            {
                // Offered only when the tresor has no file request link at all.
                cm.Items.Add(CreateMenuItem(Resources.FRL_CreateFileRequestLinkBtnTitle,
                    tresor.CreateFileRequestLinkCommand,
                    null,
                    "CreateFileRequest",
                    image: "file request"));
                cm.Items.Add(CreateSeparator());
            }
        }

        private MenuItem GetShareMenuItem(TresorViewModel tresor)
        {
                // The item is added even without share rights, with the cannot-share text and the
                // share-viewer icon.
                var shareText = tresor.CanShare ? Resources.CloudBrowser_ListItem_MoreMenu_Share_CanShare : Resources.CloudBrowser_ListItem_MoreMenu_Share_CanNotShare;
                var image = tresor.CanShare ? "share" : "share-viewer";
                return CreateMenuItem(shareText, tresor.ShareTresorCommand, null, "Share", image: image);
        }

        private void AddShareMenuItem(ContextMenu cm, TresorViewModel tresor, bool isContextMenu)
        {
            // Other-uploads tresors get neither the share nor the copy-path item, and no
            // separator.
            if (tresor.IsOtherUploadsTresor) return;

            // Tracks whether any item was added, so the section's separator is emitted at most
            // once and never for an empty section.
            var hasAddedSeparator = false;

            if (isContextMenu)
            {
                cm.Items.Add(GetShareMenuItem(tresor));
                hasAddedSeparator = true;
            }

            if (tresor.IsShared)
            {
                cm.Items.Add(CreateMenuItem(Resources.MainWindow_TresorButton_CopyTresorPath,
                                            tresor.CopyTresorPathLinkCommand,
                                            null,
                                            "CopyZenlavoPath",
                                            image: "path"));
                hasAddedSeparator = true;
            }

            if (hasAddedSeparator)
            {
                cm.Items.Add(CreateSeparator());
            }
        }

        private void AddSync(ContextMenu cm, TresorViewModel tresor, bool isContextMenu = true)
        {
            // A sync policy block removes the whole section, including Open in Explorer even when
            // sync is on.
            if (tresor.SyncPolicyBlocksSync) return;

            var hasAddedSeparator = false;

            if (isContextMenu)
            {
                cm.Items.Add(CreateMenuItem(tresor.SyncToggleText, tresor.SwitchSyncStateCommand, null, "Sync", image: "sync"));
                hasAddedSeparator = true;
            }

            if (tresor.CanBeSelectivelySynced)
            {
                cm.Items.Add(CreateMenuItem(Resources.MainWindow_TresorButton_SelectiveSync,
                                            tresor.SelectiveSyncCommand,
                                            null,
                                            "SelectiveSync",
                                            image: "selective sync"));
                hasAddedSeparator = true;
            }

            // Open in Explorer needs sync to be on but not the cloud-browser flag.
            if (tresor.IsSyncOn)
            {
                cm.Items.Add(CreateMenuItem(Resources.MainWindow_TresorButton_Open,
                                            tresor.OpenTresorInExplorer,
                                            null,
                                            "OpenInExplorer",
                                            image: "reveal"));
                hasAddedSeparator = true;
            }

            if (hasAddedSeparator) cm.Items.Add(CreateSeparator());
        }

        private void AddPinAndActivity(ContextMenu cm, TresorViewModel tresor, bool isContextMenu)
        {
            var hasAddedSeparator = false;

            if (isContextMenu)
            {
                var abTestService = SimpleIoc.Default.GetInstance<IAbTestService>();
                // The pin icon depends on the simple-UI A/B test flag from IAbTestService.
                cm.Items.Add(CreateMenuItem(tresor.PinActionText, tresor.ChangePinnedStatusCommand, null, "PinTresor", image: abTestService.IsAbTestSimpleUi ? "star" : "pin"));
                hasAddedSeparator = true;
            }

            // Activity appears in the cloud-browser context menu, or in the other menus when the
            // tresor has an active link.
            if (isContextMenu || tresor.HasActiveLink)
            {
                cm.Items.Add(CreateMenuItem(Resources.MainWindow_TresorButton_Activity, tresor.ActivityWallCommand, null, "ActivityContextButton", image: "activity"));
                hasAddedSeparator = true;
            }

            if (hasAddedSeparator) cm.Items.Add(CreateSeparator());
        }

        private void AddExistingLink(ContextMenu cm, TresorViewModel tresor, bool isContextMenu)
        {
            // Without an active link the whole section, separator included, is skipped.
            if (!tresor.HasActiveLink) return;

            if (isContextMenu)
            {
                cm.Items.Add(CreateMenuItem(Resources.LL_GetLink, tresor.GetLinkCommand, null, "GetLink", image: "link"));
            }
            cm.Items.Add(CreateMenuItem(Resources.LL_EmailLink, tresor.EmailLinkCommand, null, "EmailLink", image: "email"));
            // Access logs pass ContextMenuTresorList explicitly, overriding the Source set for
            // this menu.
            cm.Items.Add(CreateMenuItem(Resources.LL_LinkAccessLogs, tresor.AccessLogsCommand, MetricsSource.ContextMenuTresorList, "AccessLogs", image: "access logs"));
            // Edit stays visible but is disabled when CanEditLink is false.
            cm.Items.Add(CreateMenuItem(Resources.LL_EditLink, tresor.EditLinkCommand, null, "EditLink", isEnabled: tresor.CanEditLink, image: "link edit"));
            cm.Items.Add(CreateMenuItem(Resources.LL_RevokeLink, tresor.RevokeLinkCommand, null, "RevokeLink", image: "link revoke", foregroundBrushRes: "ZenlavoRed"));
            cm.Items.Add(CreateSeparator());
        }

        private void AddMoveRename(ContextMenu cm, TresorViewModel tresor)
        {
            // Move needs both a tresor that is not the other-uploads tresor and permission from
            // the userspace state. Rename and the separator are added for every tresor.
            var userspaceState = SimpleIoc.Default.GetInstance<ICoreService>().Cache.UserspaceState;
            if (!tresor.IsOtherUploadsTresor)
            {
                if (userspaceState.CanMoveTresors())
                    cm.Items.Add(CreateMenuItem(Resources.CloudBrowser_FileContextMenu_Move, tresor.MoveCommand, null, "Move", image: "move"));
            }
            cm.Items.Add(CreateMenuItem(Resources.MainWindow_TresorButton_Rename, tresor.RenameTresorCommand, null, "Rename", image: "rename"));
            cm.Items.Add(CreateSeparator());
        }

        private void AddEmptyTrashAndDrmRemove(ContextMenu cm, TresorViewModel tresor)
        {
            var addedSeparator = false;

            // Empty trash is shown whenever CanEmptyTrash holds, but it is disabled while
            // TrashSize is 0.
            if (tresor.CanEmptyTrash)
            {
                cm.Items.Add(CreateMenuItem(tresor.EmptyTrashHeader,
                                            tresor.EmptyTrashCommand,
                                            null,
                                            "EmptyTrash",
                                            isEnabled: tresor.TrashSize != 0,
                                            image: "trash",
                                            foregroundBrushRes: "ZenlavoRed"));
                addedSeparator = true;
            }

            if (tresor.IsDrmRemovable)
            {
                cm.Items.Add(CreateMenuItem(Resources.MainWindow_TresorButton_RemoveDrm,
                                            tresor.RemoveDrmProtectionCommand,
                                            null,
                                            "RemoveDRM",
                                            image: "remove drm",
                                            foregroundBrushRes: "ZenlavoRed"));
                addedSeparator = true;
            }

            if (addedSeparator) cm.Items.Add(CreateSeparator());
        }

        private void AddDeleteOrLeave(ContextMenu cm, TresorViewModel tresor)
        {
            var foregroundBrushRes = "ZenlavoRed";
            // Leave takes precedence. A tresor that can be neither left nor removed gets no final
            // item, so the menu ends on the separator of an earlier section.
            if (tresor.CanBeLeft)
            {
                cm.Items.Add(CreateMenuItem(Resources.MainWindow_TresorButton_Leave, tresor.LeaveTresor, null, "Leave", image: "remove", foregroundBrushRes: foregroundBrushRes));
            }
            else if (tresor.CanBeRemoved)
            {
                cm.Items.Add(CreateMenuItem(tresor.DeleteMenuItemText, tresor.RemoveTresor, null, "Delete", image: "remove", foregroundBrushRes: foregroundBrushRes));
            }
        }

        /// <summary>
        /// Both context-menu sources share one automation id. The empty default makes
        /// CreateContextMenu set none, though GetContextMenu throws for such sources before calling
        /// this.
        /// </summary>
        private string GetContextMenuAutomationId(MetricsSource source)
        {
            switch (source)
            {
                case MetricsSource.ContextMenu:
                case MetricsSource.ContextMenuCloudBrowser:
                    return "TresorListItemMenu";

                case MetricsSource.DetailsMore:
                    return "SelectedTresorMoreMenu";

                default: return "";
            }
        }
    }
}
