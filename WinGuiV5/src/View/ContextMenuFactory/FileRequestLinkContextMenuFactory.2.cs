/*
 * Builds the context menu for a file request link, used either on a list item or as a more menu.
 * The request's expiry decides between editable actions ending in Close and a single final Delete.
 * Pending files add extra actions on list items and unlock the navigation and sharing items in the
 * more menu. Source is set first, so every item, each of which passes a null parameter, carries
 * the caller's metrics source.
 */
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using WinGuiV5.Properties;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel.FileRequestLink;

namespace WinGuiV5.View.ContextMenuFactory
{
    public class FileRequestLinkContextMenuFactory : ContextMenuFactoryBase
    {
        private string Img(string main)
        {
            return $"../../Images/toolicons/{main}.png";
        }

        private string DisImg(string main)
        {
            return $"../../Images/toolicons/{main} disabled.png";
        } 

        public enum Usage
        {
            ListItem,
            MoreMenu
        }

        public ContextMenu GetContextMenu(FileRequestLinkViewModel fileRequest, Usage usage, MetricsSource metricsSource)
        {
            Source = metricsSource;

            var cm = CreateContextMenu(fileRequest, "FileRequestItemContextMenu");

            bool canEdit = !fileRequest.IsExpired;

            // An expired more menu with nothing pending returns the styled menu with no items at
            // all, before any separator is added.
            if (usage == Usage.MoreMenu && fileRequest.IsExpired && !fileRequest.HasPendingFiles)
            {
                return cm;
            }

            // Pending-file actions appear only for list items; the more menu never shows them.
            if (usage != Usage.MoreMenu && fileRequest.HasPendingFiles)
            {
                cm.Items.Add(CreateMenuItem(Resources.FRL_ContextMenu_ViewPendingFiles, fileRequest.ViewFilesCommand, null, "ViewPendingFiles", image: "file"));
                cm.Items.Add(CreateMenuItem(Resources.FRL_ContextMenu_AcceptAllPending, fileRequest.AcceptAllCommand, null, "AcceptAll", image: "accept"));
                cm.Items.Add(CreateMenuItem(Resources.FRL_ContextMenu_DownloadAllPending, fileRequest.DownloadAllCommand, null, "DownloadAll", image: "download"));
                cm.Items.Add(CreateSeparator());
            }
            if (usage != Usage.MoreMenu || fileRequest.HasPendingFiles)
            {
                cm.Items.Add(CreateMenuItem(Resources.FRL_ContextMenu_OpenInCloudBrowser, fileRequest.OpenInCloudBrowserCommand, null, "Navigate", image: "reveal"));
            }
            if (canEdit)
            {
                cm.Items.Add(CreateMenuItem(Resources.FRL_ContextMenu_Modify, fileRequest.ModifyCommand, null, "Modify", image: "file request settings"));
            }
            // Always added. For example, an expired list item without pending files shows Open in
            // cloud browser, separator, Delete.
            cm.Items.Add(CreateSeparator());

            // Example: a more menu for an open request with nothing pending skips this block and
            // yields Modify, separator, Close.
            if (canEdit)
            {
                if (usage == Usage.ListItem || fileRequest.HasPendingFiles)
                {
                    cm.Items.Add(CreateMenuItem(Resources.ELC_CopyToClipboard, fileRequest.CopyLinkCommand, null, "CopyToClipboard", image:"link"));
                    cm.Items.Add(CreateMenuItem(Resources.ELC_Selected_SendInEmail, fileRequest.EmailLinkCommand, null, "Email", image: "email"));
                    cm.Items.Add(CreateSeparator());
                }
            }
            if (canEdit)
            {
                cm.Items.Add(CreateMenuItem(Resources.FRL_ContextMenu_CloseFileRequest, fileRequest.CloseCommand, null, "Close", image: "remove", foregroundBrushRes: "ZenlavoRed"));
            }
            else
            {
                cm.Items.Add(CreateMenuItem(Resources.FRL_ContextMenu_DeleteFileRequest, fileRequest.DeleteCommand, null, "Delete", image: "remove", foregroundBrushRes: "ZenlavoRed"));
            }


            return cm;
        }
    }
}
