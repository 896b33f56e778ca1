/*
 * Builds the "more" context menu for a selected cloud-browser directory from flags on its view
 * model. Groups are appended in a fixed order (live-link actions, path copy, file request,
 * download, copy/move/rename, delete), with separators between them, and each group is gated by
 * view-model state. The file-request group resolves IFileRequestService from the MvvmLight
 * SimpleIoc default container at call time.
 */
using GalaSoft.MvvmLight.Ioc;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Controls;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;

namespace WinGuiV5.View.ContextMenuFactory.CloudBrowserImplementation
{
    class CloudBrowserDirectoryMoreImpl : ContextMenuFactoryBase
    {
        public System.Windows.Controls.ContextMenu GetContextMenu(FsDirectoryViewModel directoryVm)
        {
            var ctx = CreateContextMenu(directoryVm, "SelectedDirMoreMenu");
            // Email and AccessLogs always pass true as the boolean argument, EditLink passes
            // CanEditLink, and RevokeLink passes !IsMultiSelect.
            if (directoryVm.HasActiveLink)
            {
                ctx.Items.Add(CreateMenuItem(Properties.Resources.LL_EmailLink, directoryVm.EmailLinkCommand, MetricsSource.DetailsMore, "EmailLink", true, "email"));
                ctx.Items.Add(CreateMenuItem(Properties.Resources.LL_LinkAccessLogs, directoryVm.AccessLogsLinkCommand, MetricsSource.DetailsMore, "AccessLogs", true, "access logs"));
                ctx.Items.Add(CreateMenuItem(Properties.Resources.LL_EditLink, directoryVm.EditLinkCommand, MetricsSource.DetailsMore, "EditLink", directoryVm.CanEditLink, "link edit"));
                ctx.Items.Add(CreateMenuItem(Properties.Resources.LL_RevokeLink, directoryVm.RevokeLinkCommand, MetricsSource.DetailsMore, "RevokeLink", !directoryVm.IsMultiSelect, "link revoke", "ZenlavoRed"));
            }
            // This separator sits outside the link block, so it is added even when HasActiveLink
            // is false.
            ctx.Items.Add(CreateSeparator());
            ctx.Items.Add(CreateMenuItem(Properties.Resources.CloudBrowser_FileContextMenu_CopyFolderPath, directoryVm.CopyTresorFileLinkCommand, MetricsSource.DetailsMore, "CopyFolderPath", !directoryVm.IsMultiSelect, "path"));
            ctx.Items.Add(CreateSeparator());

            // create or open File Request Link
            var fileRequestService = SimpleIoc.Default.GetInstance<IFileRequestService>();
            // With several directories selected, this block adds nothing.
            if(!directoryVm.IsMultiSelect)
            {
                // An existing request link wins over creating one: if HasFileRequestLink is true
                // but no link id comes back, neither item is added.
                if(directoryVm.HasFileRequestLink)
                {
                    var fileRequestLinkId = directoryVm.GetFirstFileRequestLinkId();
                    if (fileRequestLinkId != null)
                    {
                        // Here the link id, not a MetricsSource, is the third argument.
                        ctx.Items.Add(CreateMenuItem(Properties.Resources.FRL_GoToFileRequestsBtnTitle, directoryVm.NavigateToFileRequest, fileRequestLinkId, "GoToFileRequestLink", true, "file request list"));
                        ctx.Items.Add(CreateSeparator());
                    }
                }
                else if (fileRequestService.CanCreateFileRequests())
                {
                    // The third argument is a Tuple of the directory and DetailsMore, where most
                    // items pass DetailsMore alone.
                    ctx.Items.Add(CreateMenuItem(Properties.Resources.FRL_CreateNewFileRequestLinkBtnTitle, directoryVm.CreateFileRequestLinkCommand, new System.Tuple<IFsEntryViewModel, MetricsSource>(directoryVm, MetricsSource.DetailsMore), "CreateFileRequestLink", true, "file request"));
                    ctx.Items.Add(CreateSeparator());
                }
            }

            // download
            if (directoryVm.IsSyncedLocally)
            {
                ctx.Items.Add(CreateMenuItem(Properties.Resources.CloudBorwser_DirectoryContextMenu_Download, directoryVm.DownloadFolderCommand, MetricsSource.DetailsMore, "Download", true, "download"));
                ctx.Items.Add(CreateSeparator());
            }

            // item transformations
            if (!directoryVm.IsReader)
            {
                // Readers get no copy, move or rename; Rename also needs a single selection.
                ctx.Items.Add(CreateMenuItem(Properties.Resources.CloudBrowser_FileContextMenu_Copy, directoryVm.CopyCommand, MetricsSource.DetailsMore, "Copy", true, "copy"));
                ctx.Items.Add(CreateMenuItem(Properties.Resources.CloudBrowser_FileContextMenu_Move, directoryVm.MoveCommand, MetricsSource.DetailsMore, "Move", true, "move"));
                ctx.Items.Add(CreateMenuItem(Properties.Resources.CloudBrowser_FileContextMenu_Rename, directoryVm.RenameNowCommand, MetricsSource.DetailsMore, "Rename", !directoryVm.IsMultiSelect, "rename"));
                ctx.Items.Add(CreateSeparator());
            }

            // delete
            ctx.Items.Add(CreateMenuItem(Properties.Resources.CloudBrowser_FileContextMenu_Delete, directoryVm.DeleteFolderCommand, MetricsSource.DetailsMore, "Delete", !directoryVm.IsMultiSelect, "trash", "ZenlavoRed"));

            // Delete, added unconditionally just above, is the last item, with !IsMultiSelect as
            // its flag and no separator after it.
            return ctx;
        }
    }
}
