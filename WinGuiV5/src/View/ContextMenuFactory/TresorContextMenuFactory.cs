/*
 * Builds the context menu for a tresor, either from an existing TresorViewModel2 or from a
 * TresorId looked up in the core service cache. The public entry point validates the
 * MetricsSource, stores it in the inherited Source property and derives isContextMenu, which is
 * true only for ContextMenuCloudBrowser. It then runs eight private Add helpers in a fixed order,
 * and each one appends its section from tresor flags, that flag, the injected services and Source.
 * Each section but the last ends with a separator when it adds items, and the share section adds
 * its separator whenever the tresor is cached.
 */
using GalaSoft.MvvmLight.Ioc;
using SmartFormat;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Controls;
using WinGuiV5.Services;
using WinGuiV5.Services.Drive;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel.CloudItemViewModels;

namespace WinGuiV5.View.ContextMenuFactory
{
    /// <summary>
    /// Source is written on every GetContextMenu call and read later by helpers, so an instance
    /// builds one menu at a time.
    /// </summary>
    public class TresorContextMenuFactory : ContextMenuFactoryBase
    {
        /// <summary>
        /// Supplies the cached tresors used both for lookup by TresorId and for the membership
        /// check that gates the share section.
        /// </summary>
        private readonly ICoreService _coreService;
        private readonly IMainService _mainService;
        /// <summary>
        /// Gates the advanced restore-from-trash item.
        /// </summary>
        private readonly IExperimentalsService _experimentals;
        private readonly IAbTestService _abTestService;
        /// <summary>
        /// Together with IsSyncOn, decides whether the open-in-file-manager item appears.
        /// </summary>
        private readonly Services.Drive.IDriveService _driveService;

        public TresorContextMenuFactory(ICoreService coreService,
                                        IMainService mainService,
                                        IExperimentalsService experimentals,
                                        IAbTestService abTestService,
                                        Services.Drive.IDriveService driveService)
        {
            _coreService = coreService;
            _mainService = mainService;
            _experimentals = experimentals;
            _abTestService = abTestService;
            _driveService = driveService;
        }

        public ContextMenu GetContextMenu(TresorViewModel2 tresor, MetricsSource source)
        {
            // Set before the helpers run because AddFileRequestMenuItems and AddEmptyTrash pass
            // Source as their third argument.
            Source = source;

            // Plain ContextMenu passes validation but leaves this false, so it loses Open in
            // Engage, share, Get Link, the sync toggle, pin and acknowledge-transfer items, like
            // the details sources.
            bool isContextMenu = source == MetricsSource.ContextMenuCloudBrowser;

            // Only these four sources are accepted; anything else throws
            // ArgumentOutOfRangeException before a menu exists.
            switch (source)
            {
                case MetricsSource.ContextMenu:
                case MetricsSource.ContextMenuCloudBrowser:
                case MetricsSource.DetailsMore:
                case MetricsSource.DetailsMoreTresor:
                    break;

                default:
                    throw new ArgumentOutOfRangeException(nameof(source), "Unhandled source for tresor context menu");
            }

            // DetailsMoreTresor passes validation but maps to an empty automation id.
            var cm = CreateContextMenu(tresor, GetContextMenuAutomationId(source));

            // The order of these calls is the order of sections in the menu.
            AddShareMenuItem(cm, tresor, isContextMenu);
            AddExistingLink(cm, tresor, isContextMenu);
            AddFileRequestMenuItems(cm, tresor);
            AddSync(cm, tresor, isContextMenu);
            AddPinAndAckAndActivity(cm, tresor, isContextMenu);
            AddMoveCopyRename(cm, tresor);
            AddEmptyTrash(cm, tresor);
            AddDeleteOrLeave(cm, tresor);

            return cm;
        }

        public ContextMenu GetContextMenu(TresorId tresorId, MetricsSource source)
        {
            // An id missing from the cache throws ArgumentOutOfRangeException; a cached one is
            // wrapped in a new TresorViewModel2 built only for this menu.
            if (!_coreService.Cache.Tresors.TryGetValue(tresorId, out ProtoWrapper<TresorState> tresorState))
                throw new ArgumentOutOfRangeException(nameof(tresorId), "TresorId");

            var tresor = new TresorViewModel2(tresorState);

            return GetContextMenu(tresor, source);
        }

        /// <summary>
        /// An existing request link wins over creating one, and a tresor whose links yield no
        /// usable id gets neither item.
        /// </summary>
        private void AddFileRequestMenuItems(ContextMenu cm, TresorViewModel2 tresor)
        {
            if (tresor.HasFileRequestLink)
            {
                // Only links with an empty Path count. The newest LastUploadedDate wins, then
                // Title ascending, then DatabaseId, so two links with equal dates titled "B" and
                // "A" pick "A".
                var firstFileRequestLink = tresor.GetFileRequestLinks()
                                                 .Where(frl => frl.Proto.Path == string.Empty)
                                                 .OrderByDescending(frl => frl.Proto.LastUploadedDate)
                                                 .ThenBy(frl => frl.Proto.Title)
                                                 .ThenBy(frl => frl.Proto.DatabaseId)
                                                 .FirstOrDefault();
                // The null-conditional covers both an empty result and a link without an Id.
                if (firstFileRequestLink?.Id != null)
                {
                    cm.Items.Add(CreateMenuItem(Properties.Resources.FRL_GoToFileRequestsBtnTitle,
                                                tresor.ClickFileRequestLinkCommand,
                                                firstFileRequestLink.Id,
                                                "GoToFileRequest",
                                                true,
                                                "file request list"));
                    cm.Items.Add(CreateSeparator());
                }
            }
            else if (tresor.CanCreateFileRequestLink)
            {
                cm.Items.Add(CreateMenuItem(Properties.Resources.FRL_CreateFileRequestLinkBtnTitle,
                                            tresor.CreateFileRequestLinkCommand,
                                            Source,
                                            "CreateFileRequest",
                                            true,
                                            "file request"));
                cm.Items.Add(CreateSeparator());
            }
        }

        /// <summary>
        /// The item always runs ShareCommand with a null third argument; the flags change only its
        /// header and icon.
        /// </summary>
        private MenuItem GetShareMenuItem(TresorViewModel2 tresor)
        {
            bool canShareTresor = tresor.CanShare;
            bool canCreateTresorLevelLiveLink = tresor.CanCreateTresorLevelLiveLink;
            // Both flags true gives Share_CanShare, only the live-link flag gives Share, and any
            // case without the live-link flag gives Share_CanNotShare, even when CanShare is true.
            var shareHeader = canShareTresor && canCreateTresorLevelLiveLink ? Properties.Resources.CloudBrowser_ListItem_MoreMenu_Share_CanShare :
                              canCreateTresorLevelLiveLink ? Properties.Resources.CloudBrowser_ListItem_MoreMenu_Share :
                              Properties.Resources.CloudBrowser_ListItem_MoreMenu_Share_CanNotShare;
            // The icon follows CanShare alone, so its state can differ from the header's.
            string shareIconName = canShareTresor ? "share" : "share-viewer";
            return CreateMenuItem(shareHeader, tresor.ShareCommand, null, "Share", true, shareIconName);
        }

        private void AddShareMenuItem(ContextMenu cm, TresorViewModel2 tresor, bool isContextMenu)
        {
            // A tresor no longer in the core cache gets no items here, not even the separator.
            if (!_coreService.Cache.Tresors.TryGetValue(tresor.TresorId, out _))
                return;

            // This item always passes ContextMenuCloudBrowser rather than reading Source.
            if (tresor.IsDataRoom && isContextMenu)
            {
                cm.Items.Add(CreateMenuItem(Properties.Resources.Engage_OpenInEngage_Button,
                                            tresor.OpenInEngageCommand,
                                            MetricsSource.ContextMenuCloudBrowser,
                                            "OpenInEngage",
                                            true,
                                            "browser"));
            }
            // The other-uploads tresor never gets a share item.
            if (!tresor.IsOtherUploadsTresor && isContextMenu)
            {
                cm.Items.Add(GetShareMenuItem(tresor));
            }
            if (tresor.CanCreateZenlavoPath)
            {
                cm.Items.Add(CreateMenuItem(Properties.Resources.MainWindow_TresorButton_CopyTresorPath,
                                            tresor.CopyZenlavoPathLinkCommand,
                                            null,
                                            "CopyZenlavoPath",
                                            true,
                                            "path"));
            }
            // Added for every cached tresor, even when none of the three items above applied.
            cm.Items.Add(CreateSeparator());
        }

        private void AddSync(ContextMenu cm, TresorViewModel2 tresor, bool isContextMenu = true)
        {
            // A blocking sync policy suppresses the whole section, including open in file manager.
            if (tresor.SyncPolicyBlocksSync)
                return;

            bool anyAdded = false;

            if (isContextMenu)
            {
                cm.Items.Add(CreateMenuItem(tresor.SyncToggleText,
                                            tresor.SwitchIsSyncOnCommand,
                                            null,
                                            "Sync",
                                            true,
                                            "sync"));
                anyAdded = true;
            }
            if (tresor.CanBeSynced)
            {
                cm.Items.Add(CreateMenuItem(Properties.Resources.MainWindow_TresorButton_SelectiveSync,
                                            tresor.SelectiveSyncCommand,
                                            null,
                                            "SelectiveSync",
                                            true,
                                            "selective sync"));
                anyAdded = true;
            }
            // Shown when sync is on, or whenever the drive service reports a current drive type,
            // even for an unsynced tresor.
            if (tresor.IsSyncOn || _driveService.GetCurrentDriveType().HasValue)
            {
                cm.Items.Add(CreateMenuItem(Properties.Resources.MainWindow_TresorButton_Open,
                                            tresor.OpenInFileManagerCommand,
                                            null,
                                            "OpenInExplorer",
                                            true,
                                            "reveal"));
                anyAdded = true;
            }

            // No separator is added when none of the three items applied.
            if (anyAdded)
                cm.Items.Add(CreateSeparator());
        }

        private void AddPinAndAckAndActivity(ContextMenu cm, TresorViewModel2 tresor, bool isContextMenu)
        {
            bool anyAdded = false;

            if (isContextMenu)
            {
                // The header flips with IsPinned, while the same toggle command is used either
                // way.
                string pinTresorHeader = tresor.IsPinned ? Properties.Resources.TresorViewModel_UnpinTresor : Properties.Resources.TresorViewModel_PinTresor;
                cm.Items.Add(CreateMenuItem(pinTresorHeader,
                                            tresor.SwitchIsPinnedCommand,
                                            null,
                                            "PinTresor",
                                            true,
                                            "star"));
                anyAdded = true;
            }
            // A null or empty PreviousOwnerEmail hides the acknowledge-transfer item.
            if (isContextMenu && !string.IsNullOrEmpty(tresor.PreviousOwnerEmail))
            {
                cm.Items.Add(CreateMenuItem(Properties.Resources.TresorViewModel_AddToFolders,
                                            tresor.AckTransferCommand,
                                            null,
                                            "AckTransfer",
                                            true,
                                            "addtofolders"));
                anyAdded = true;
            }
            if (tresor.CanViewActivity)
            {
                // Activity needs CanViewActivity plus either the cloud-browser context menu or an
                // active live link; a details menu without a link omits it.
                if (isContextMenu || tresor.HasActiveLiveLink)
                {
                    cm.Items.Add(CreateMenuItem(Properties.Resources.MainWindow_TresorButton_Activity,
                                                tresor.OpenActivityWallCommand,
                                                null,
                                                "ActivityContextButton",
                                                true,
                                                "activity"));
                    anyAdded = true;
                }
            }

            if (anyAdded)
                cm.Items.Add(CreateSeparator());
        }

        private void AddExistingLink(ContextMenu cm, TresorViewModel2 tresor, bool isContextMenu)
        {
            // Without an active live link, this section adds nothing, including its separator.
            if (!tresor.HasActiveLiveLink)
                return;

            // Get Link is limited to the context menu; the other link items appear for every
            // source.
            if (isContextMenu)
            {
                cm.Items.Add(CreateMenuItem(Properties.Resources.LL_GetLink,
                                            tresor.CopyLiveLinkLinkCommand,
                                            null,
                                            "GetLink",
                                            true,
                                            "link"));
            }
            cm.Items.Add(CreateMenuItem(Properties.Resources.LL_EmailLink,
                                        tresor.EmailLiveLinkCommand,
                                        null,
                                        "EmailLink",
                                        true,
                                        "email"));
            // Always passes ContextMenuTresorList, whichever source built the menu, while the
            // other link items pass null.
            cm.Items.Add(CreateMenuItem(Properties.Resources.LL_LinkAccessLogs,
                                        tresor.OpenLiveLinkAccessLogsCommand,
                                        MetricsSource.ContextMenuTresorList,
                                        "AccessLogs",
                                        true,
                                        "access logs"));
            // Edit is added even when CanEditLiveLink is false, because that flag goes in the
            // boolean argument.
            cm.Items.Add(CreateMenuItem(Properties.Resources.LL_EditLink,
                                        tresor.EditLiveLinkCommand,
                                        null,
                                        "EditLink",
                                        tresor.CanEditLiveLink,
                                        "link edit"));
            // Revoke passes true as its flag, unlike the file and directory menus, which tie it to
            // single selection.
            cm.Items.Add(CreateMenuItem(Properties.Resources.LL_RevokeLink,
                                        tresor.RevokeLiveLinkCommand,
                                        null,
                                        "RevokeLink",
                                        true,
                                        "link revoke",
                                        "ZenlavoRed"));
            cm.Items.Add(CreateSeparator());
        }

        private void AddMoveCopyRename(ContextMenu cm, TresorViewModel2 tresor)
        {
            // Only the exact CanCopy and CanMove results count; every other enum value hides the
            // item.
            bool canCopy = tresor.CanCopy() == Enums.CanCopyResult.CanCopy;
            bool canMove = tresor.CanMove() == Enums.CanMoveResult.CanMove;
            if (canCopy)
            {
                cm.Items.Add(CreateMenuItem(Properties.Resources.CloudBrowser_FileContextMenu_Copy,
                                            tresor.CopyCommand,
                                            null,
                                            "Copy",
                                            true,
                                            "copy"));
            }
            if (canMove)
            {
                cm.Items.Add(CreateMenuItem(Properties.Resources.CloudBrowser_FileContextMenu_Move,
                                            tresor.MoveCommand,
                                            null,
                                            "Move",
                                            true,
                                            "move"));
            }
            if (tresor.CanRenameTresor)
            {
                cm.Items.Add(CreateMenuItem(Properties.Resources.MainWindow_TresorButton_Rename,
                                            tresor.RenameCommand,
                                            null,
                                            "Rename",
                                            true,
                                            "rename"));
            }
            // The separator follows only if at least one of the three items was added.
            if (canCopy || canMove || tresor.CanRenameTresor)
            {
                cm.Items.Add(CreateSeparator());
            }
        }

        private void AddEmptyTrash(ContextMenu cm, TresorViewModel2 tresor)
        {
            bool anyAdded = false;

            // Needs both tresor permission and the experimental feature.
            if (tresor.CanRestoreDeletedItemsOnTresor && _experimentals.CanUseAdvancedRestoreFromTrash())
            {
                // TrashSize 0 passes false as the flag, while the item is still added.
                cm.Items.Add(CreateMenuItem(Properties.Resources.Trash_RestoreFromTrashHeader,
                                            tresor.AdvancedRestoreCommand,
                                            Source,
                                            "AdvancedRestore",
                                            tresor.TrashSize != 0,
                                            "restore"));
                anyAdded = true;
            }
            if (tresor.CanEmptyTrash)
            {
                // SmartFormat's Smart.Format inserts the size from CommonUtils.FormatBytes into
                // the resource text.
                string emptyTrashHeader = Smart.Format(Properties.Resources.Tresor_EmptyTrash, CommonUtils.FormatBytes(tresor.TrashSize));
                // Like restore, this passes false as its flag when the trash is empty.
                cm.Items.Add(CreateMenuItem(emptyTrashHeader,
                                            tresor.EmptyTrashCommand,
                                            null,
                                            "EmptyTrash",
                                            tresor.TrashSize != 0,
                                            "trash",
                                            "ZenlavoRed"));
                anyAdded = true;
            }

            if (anyAdded)
                cm.Items.Add(CreateSeparator());
        }

        private void AddDeleteOrLeave(ContextMenu cm, TresorViewModel2 tresor)
        {
            string resourceColor = "ZenlavoRed";
            // Leave takes precedence over delete; a tresor that allows neither gets no final item.
            if (tresor.CanLeave)
            {
                cm.Items.Add(CreateMenuItem(Properties.Resources.MainWindow_TresorButton_Leave,
                                            tresor.LeaveTresorCommand,
                                            null,
                                            "Leave",
                                            true,
                                            "remove",
                                            resourceColor));
            }
            else if (tresor.CanDeleteTresor)
            {
                string name = tresor.Name;
                // Names of 35 characters or more become their first 32 characters plus "...", 35
                // in total: a 40-character name is shortened, while a 34-character name stays
                // whole.
                if (name.Length >= 35)
                {
                    name = name.Substring(0, 32) + "...";
                }
                string deleteHeader = Smart.Format(Properties.Resources.MainWindow_Tresor_DeleteTresorPermanently, name);
                cm.Items.Add(CreateMenuItem(deleteHeader,
                                            tresor.RemoveTresorCommand,
                                            null,
                                            "Delete",
                                            true,
                                            "remove",
                                            resourceColor));
            }
        }

        /// <summary>
        /// Both context-menu sources share TresorListItemMenu, and DetailsMore gets
        /// SelectedTresorMoreMenu. Any other source, which after validation can only be
        /// DetailsMoreTresor, gets an empty string.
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
                default:
                    return "";
            }
        }
    }
}
