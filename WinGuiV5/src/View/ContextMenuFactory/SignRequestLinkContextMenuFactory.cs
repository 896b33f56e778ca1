/*
 * Builds a new sign request row menu on each call. The menu copies the look of the template that
 * CreateContextMenu returns, then receives its entries in three blocks: the item actions, the
 * link-sharing entries and the red closing entries. Each block after the first opens with a
 * separator. Which entries appear is read from the item's flags and permissions when the menu is
 * built, so a menu built earlier does not follow later changes of the item.
 */
using WinGuiV5.Properties;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel.SignRequest;

namespace WinGuiV5.View.ContextMenuFactory
{
    /// <summary>
    /// Context menu of a sign request row (Sign Requests page, opened through
    /// SignRequestItemViewModel.ContextMenuCommand). Each entry is shown when the item's matching
    /// Is...ActionVisible flag is set.
    /// </summary>
    public class SignRequestLinkContextMenuFactory : ContextMenuFactoryBase
    {
        public SignRequestLinkContextMenu GetContextMenu(SignRequestItemViewModel item, Usage usage, MetricsSource metricsSource)
        {
            // The metrics source is stored on the factory before any entry is created, and each
            // call replaces the value left by the previous one.
            Source = metricsSource;

            // Only the template's style, placement, data context, minimum width, vertical offset
            // and automation id reach the new menu, which starts with no items of its own.
            var cm = new SignRequestLinkContextMenu(CreateContextMenu(item, "SignRequestItemContextMenu"));

            if (item.IsSignRequestActionVisible)
                cm.Items.Add(CreateMenuItem(Resources.SignRequest_MenuItem_SignRequest, item.SignRequestCommand, automationId: "SignRequest"));
            if (item.IsViewDetailsActionVisible)
                cm.Items.Add(CreateMenuItem(Resources.SignRequest_MenuItem_ViewDetails, item.ShowDetailsCommand, automationId: "ViewDetails"));
            if (item.IsViewSignersActionVisible)
                cm.Items.Add(CreateMenuItem(Resources.SignRequest_MenuItem_ViewSigners, item.ShowSignersCommand, automationId: "ViewSigners"));
            if (item.IsAccessLogsActionVisible)
                cm.Items.Add(CreateMenuItem(Resources.SignRequest_MenuItem_ShowAccessLogs, item.ShowDetailedAccessLogsCommand, automationId: "ShowAccessLogs"));
            if (item.IsDownloadActionVisible)
                cm.Items.Add(CreateMenuItem(Resources.SignRequest_MenuItem_Download, item.DownloadCommand, automationId: "Download", image: "download"));
            if (item.IsGoToDestinationFolderActionVisible)
                cm.Items.Add(CreateMenuItem(Resources.SignRequest_MenuItem_GoToDestinationFolder, item.GoToDestinationFolderCommand, automationId: "GoToDestinationFolder", image: "reveal"));

            // The separator is added only when at least one of the two sharing entries follows it,
            // so no separator stands alone for an item without sharing actions.
            if (item.IsCopyLinkToClipboardActionVisible || item.IsEmailActionVisible)
            {
                cm.Items.Add(CreateSeparator());
                if (item.IsCopyLinkToClipboardActionVisible)
                    cm.Items.Add(CreateMenuItem(Resources.SignRequest_MenuItem_CopyLink, item.CopyLinkCommand, automationId: "CopyToClipboard", image: "link"));
                if (item.IsEmailActionVisible)
                    cm.Items.Add(CreateMenuItem(Resources.ELC_Selected_SendInEmail, item.EmailLinkCommand, automationId: "Email", image: "email"));
            }

            // This separator depends only on the two permissions, while the entries below it also
            // depend on the item's state.
            if (item.CanInactivate || item.CanRemove)
            {
                cm.Items.Add(CreateSeparator());
                // Close and revoke both inactivate the link: close while it waits for signatures,
                // revoke once it is signed and still active.
                if (item.CanInactivate && item.IsStatusPending)
                    cm.Items.Add(CreateMenuItem(Resources.SignRequest_MenuItem_CloseEsignRequest, item.CloseSignRequestCommand, automationId: "Close", image: "remove", foregroundBrushRes: "ZenlavoRed"));
                else if (item.CanInactivate && item.IsCategoryClosedAndSignedAndActive)
                    cm.Items.Add(CreateMenuItem(Resources.SignRequest_MenuItem_Revoke, item.RevokeCommand, automationId: "Revoke", image: "remove", foregroundBrushRes: "ZenlavoRed"));
                // Delete does not depend on the close/revoke choice above but needs an inactive
                // link; for example, a pending, active item with both permissions shows Close
                // alone.
                if (item.CanRemove && !item.IsStateActive)
                    cm.Items.Add(CreateMenuItem(Resources.SignRequest_MenuItem_Delete, item.DeleteCommand, automationId: "Delete", image: "remove", foregroundBrushRes: "ZenlavoRed"));
            }

            return cm;
        }
    }

    /// <summary>
    /// The sign request row menu; opened by SignRequestViewModel.ContextMenuAction.
    /// </summary>
    public class SignRequestLinkContextMenu : System.Windows.Controls.ContextMenu
    {
        /// <summary>
        /// Copies the template's presentation, data context and automation id onto this menu; the
        /// template's items are not copied, so the factory fills the empty Items itself.
        /// </summary>
        public SignRequestLinkContextMenu(System.Windows.Controls.ContextMenu template)
        {
            Style = template.Style;
            Placement = template.Placement;
            DataContext = template.DataContext;
            MinWidth = template.MinWidth;
            VerticalOffset = template.VerticalOffset;
            System.Windows.Automation.AutomationProperties.SetAutomationId(this, System.Windows.Automation.AutomationProperties.GetAutomationId(template));
        }
    }
}
