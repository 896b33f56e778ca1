/*
 * Builds the action menu for one file request link, used both as a list item menu and as a toolbar
 * more menu. Which entries appear depends on the usage, on whether the link has expired and on
 * whether it has pending files. Each entry binds to a command on the view model. Source is set
 * first so those commands receive the caller's metrics source.
 */
using WinGuiV5.Properties;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel.FileRequestLink;

namespace WinGuiV5.View.ContextMenuFactory
{
    /// <summary>
    /// Used by the File Request Links Page and the Cloud Browser New Link Toolbar
    /// </summary>
    public class FileRequestLinkContextMenuFactory : ContextMenuFactoryBase
    {
        /// <summary>
        /// ListItem shows the pending file actions, and MoreMenu omits them.
        /// </summary>
        public enum Usage
        {
            ListItem,
            MoreMenu
        }

        /// <summary>
        /// For example Img("link") gives "../../Images/toolicons/link.png", and DisImg("link")
        /// gives the same name with " disabled" before the extension.
        /// </summary>
        private string Img(string main)
        {
            return "../../Images/toolicons/" + main + ".png";
        }

        private string DisImg(string main)
        {
            return "../../Images/toolicons/" + main + " disabled.png";
        }

        public System.Windows.Controls.ContextMenu GetContextMenu(FileRequestLinkViewModel fileRequest, Usage usage, MetricsSource metricsSource)
        {
            Source = metricsSource;

            var cm = CreateContextMenu(fileRequest, "FileRequestItemContextMenu");
            var isActive = !fileRequest.IsExpired;

            // An expired link with no pending files has nothing to offer in the more menu, so the
            // menu comes back empty.
            if (usage == Usage.MoreMenu && fileRequest.IsExpired && !fileRequest.HasPendingFiles)
            {
                return cm;
            }

            if (usage != Usage.MoreMenu && fileRequest.HasPendingFiles)
            {
                cm.Items.Add(CreateMenuItem(Resources.FRL_ContextMenu_ViewPendingFiles, fileRequest.ViewFilesCommand, automationId: "ViewPendingFiles", image: "file"));
                cm.Items.Add(CreateMenuItem(Resources.FRL_ContextMenu_AcceptAllPending, fileRequest.AcceptAllCommand, automationId: "AcceptAll", image: "accept"));
                cm.Items.Add(CreateMenuItem(Resources.FRL_ContextMenu_DownloadAllPending, fileRequest.DownloadAllCommand, automationId: "DownloadAll", image: "download"));
                cm.Items.Add(CreateSeparator());
            }

            // The more menu offers navigation only when files are pending.
            if (usage != Usage.MoreMenu || fileRequest.HasPendingFiles)
            {
                cm.Items.Add(CreateMenuItem(Resources.FRL_ContextMenu_OpenInCloudBrowser, fileRequest.OpenInCloudBrowserCommand, automationId: "Navigate", image: "reveal"));
            }

            if (isActive)
            {
                cm.Items.Add(CreateMenuItem(Resources.FRL_ContextMenu_Modify, fileRequest.ModifyCommand, automationId: "Modify", image: "file request settings"));
            }

            // Example: an active MoreMenu link without pending files gives Modify, separator,
            // Close, while an expired ListItem link without pending files gives Open, separator,
            // Delete.
            cm.Items.Add(CreateSeparator());

            if (isActive && (usage == Usage.ListItem || fileRequest.HasPendingFiles))
            {
                cm.Items.Add(CreateMenuItem(Resources.ELC_CopyToClipboard, fileRequest.CopyLinkCommand, automationId: "CopyToClipboard", image: "link"));
                cm.Items.Add(CreateMenuItem(Resources.ELC_Selected_SendInEmail, fileRequest.EmailLinkCommand, automationId: "Email", image: "email"));
                cm.Items.Add(CreateSeparator());
            }

            // Active links can be closed and expired ones can only be deleted, both drawn with the
            // red brush resource.
            if (isActive)
            {
                cm.Items.Add(CreateMenuItem(Resources.FRL_ContextMenu_CloseFileRequest, fileRequest.CloseCommand, automationId: "Close", image: "remove", foregroundBrushRes: "ZenlavoRed"));
            }
            else
            {
                cm.Items.Add(CreateMenuItem(Resources.FRL_ContextMenu_DeleteFileRequest, fileRequest.DeleteCommand, automationId: "Delete", image: "remove", foregroundBrushRes: "ZenlavoRed"));
            }

            return cm;
        }
    }
}
