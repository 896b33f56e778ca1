/*
 * Builds the "more" context menu for a selected cloud directory, or for several selected entries,
 * by appending items in a fixed group order: link actions, shared folder path, file requests,
 * download, copy/move/rename, DRM removal, delete. Flags on the directory view model decide which
 * groups appear, and the view model supplies each item's command. Each item also gets a name, a
 * boolean argument (often derived from multi-selection) and a label. A separator follows most
 * groups. The file-request group also asks a service from the global container whether creation is
 * allowed.
 */
using System;
using System.Windows.Controls;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;

namespace WinGuiV5.View.ContextMenuFactory.CloudBrowserImplementation
{
    internal class CloudBrowserDirectoryMoreImpl : ContextMenuFactoryBase
    {
        /// <summary>
        /// Builds a new menu on every call and reads the view model's state only at that moment, so
        /// the menu does not follow later state changes.
        /// </summary>
        public ContextMenu GetContextMenu(FsDirectoryViewModel directoryVm)
        {
            // The view model and the menu key are handed to the base class, which creates the menu
            // itself.
            ContextMenu menu = this.CreateContextMenu(directoryVm, "SelectedDirMoreMenu");

            #region LinkPart

            if (directoryVm.HasLink)
            {
                menu.Items.Add(this.CreateMenuItem(Resources.LL_EmailLink, directoryVm.EmailLinkCommand, MetricsSource.DetailsMore, "EmailLink", true, "email"));
                menu.Items.Add(this.CreateMenuItem(Resources.LL_LinkAccessLogs, directoryVm.AccessLogsLinkCommand, MetricsSource.DetailsMore, "AccessLogs", true, "access logs"));
                menu.Items.Add(this.CreateMenuItem(Resources.LL_EditLink, directoryVm.EditLinkCommand, MetricsSource.DetailsMore, "EditLink", directoryVm.CanEditLink, "link edit"));
                // Passes false for the boolean when several entries are selected, as Rename, Copy
                // Folder Path, Remove DRM and Delete also do.
                menu.Items.Add(this.CreateMenuItem(Resources.LL_RevokeLink, directoryVm.RevokeLinkCommand, MetricsSource.DetailsMore, "RevokeLink", !directoryVm.IsMultiSelect, "link revoke", "ZenlavoRed"));

            }

            // Sits outside the HasLink check, so it is added even when there is no link and the
            // menu then begins with a separator.
            menu.Items.Add(this.CreateSeparator());
            #endregion

            #region TresorLinkPart

            if (directoryVm.IsSharedTresor)
            {
                menu.Items.Add(this.CreateMenuItem(Resources.CloudBrowser_FileContextMenu_CopyFolderPath, directoryVm.CopyTresorFileLinkCommand, MetricsSource.DetailsMore, "CopyFolderPath", !directoryVm.IsMultiSelect, "path"));

                menu.Items.Add(this.CreateSeparator());
            }
            #endregion

            #region FileRequest links

            // Resolved from the default container on every call, though only the single-selection
            // branch uses it.
            IFileRequestService service = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<IFileRequestService>();

            // With several entries selected, no file-request item is shown at all.
            if (!directoryVm.IsMultiSelect)
            {
                // An existing link takes precedence over creating one; if a link exists but no id
                // is returned, neither item is added.
                if (directoryVm.HasFileRequestLink)
                {
                    var Id = directoryVm.GetFirstFileRequestLinkId();

                    if (Id != null)
                    {
                        // The link id is passed here as the command parameter in place of a
                        // metrics source.
                        menu.Items.Add(this.CreateMenuItem(Resources.FRL_GoToFileRequestsBtnTitle, directoryVm.NavigateToFileRequest, Id, "GoToFileRequestLink", true, "file request list"));
                        menu.Items.Add(this.CreateSeparator());
                    }
                }
                else if(service.CanCreateFileRequests())
                {
                    // The command receives the view model paired with the metrics source as a
                    // tuple.
                    menu.Items.Add(this.CreateMenuItem(Resources.FRL_CreateNewFileRequestLinkBtnTitle, directoryVm.CreateFileRequestLinkCommand, Tuple.Create<IFsEntryViewModel, MetricsSource>(directoryVm, MetricsSource.DetailsMore), "CreateFileRequestLink", true, "file request"));

                    menu.Items.Add(this.CreateSeparator());
                }
            }
            #endregion

            #region Download
            if (directoryVm.IsSyncedLocally)
            {
                menu.Items.Add(this.CreateMenuItem(Resources.CloudBorwser_DirectoryContextMenu_Download, directoryVm.DownloadFolderCommand, MetricsSource.DetailsMore, "Download", true, "download"));
                menu.Items.Add(this.CreateSeparator());
            }
            #endregion

            #region Copy/Move Rename
            // Reader-only access hides copy, move and rename together, along with their separator.
            if (!directoryVm.IsReader)
            {
                menu.Items.Add(this.CreateMenuItem(Resources.CloudBrowser_FileContextMenu_Copy, directoryVm.CopyCommand, MetricsSource.DetailsMore, "Copy", true, "copy"));
                menu.Items.Add(this.CreateMenuItem(Resources.CloudBrowser_FileContextMenu_Move, directoryVm.MoveCommand, MetricsSource.DetailsMore, "Move", true, "move"));
                menu.Items.Add(this.CreateMenuItem(Resources.CloudBrowser_FileContextMenu_Rename, directoryVm.RenameNowCommand, MetricsSource.DetailsMore, "Rename", !directoryVm.IsMultiSelect, "rename"));

                menu.Items.Add(this.CreateSeparator());
            }
            #endregion

            #region Remove DRM

            if (directoryVm.IsRmsRemoveable)
            {
                menu.Items.Add(this.CreateMenuItem(Resources.CloudBrowser_FileContextMenu_RemoveDrm, directoryVm.RemoveDrmProtectionFromFolderCommand, MetricsSource.DetailsMore, "RemoveDRM", !directoryVm.IsMultiSelect, "remove drm", "ZenlavoRed"));
                menu.Items.Add(this.CreateSeparator());
            }

            #endregion

            #region Delete

            // Delete is always appended last and has no separator after it.
            menu.Items.Add(this.CreateMenuItem(Resources.CloudBrowser_FileContextMenu_Delete, directoryVm.DeleteFolderCommand, MetricsSource.DetailsMore, "Delete", !directoryVm.IsMultiSelect, "trash", "ZenlavoRed"));

            #endregion

            return menu;
        }

    }
}
