/*
 * Builds the context menu shown when several cloud browser items are selected. GetContextMenu
 * records the source, wraps the items in an FsMoreItemsViewModel and adds entries group by group:
 * sync, manual email notification, copy/move, restore/download, then delete. Each entry is added
 * according to the view model's flags, and separators follow the groups. It returns null when any
 * selected item has a pending sign request. It throws for any source other than the Cloud Browser
 * context menu and the details "more" button.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using SmartFormat;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;
using WinGuiV5.ViewModel.CloudItemViewModels;

namespace WinGuiV5.View.ContextMenuFactory.CloudBrowserImplementation
{
    /// <summary>
    /// Context menu factory in Cloud Browser when selecting more than 1 items
    /// </summary>
    public class MultipleCloudBrowserItemsContextMenuFactory : ContextMenuFactoryBase
    {
        /// <summary>
        /// Get an appropriate context menu according to the input states.
        /// </summary>
        /// <param name="items"></param>
        /// <param name="source">identifier for the source of context menu opening.</param>
        public ContextMenu GetContextMenu(List<ICloudBrowserItemViewModel> items, MetricsSource source)
        {
            // Must be set before GetContextMenuAutomationId is called, because that method
            // switches on this property.
            Source = source;
            var viewModel = new FsMoreItemsViewModel(items);
            if (viewModel.ContainsPendingSignRequest)
            {
                return null; // do not open for context menu because pending sign request (to avoid sign actions on waiting sign items)
            }

            switch (source)
            {
                case MetricsSource.ContextMenuCloudBrowser:
                case MetricsSource.DetailsMore:
                    var selectedItemCount = viewModel.SelectedItemCount;
                    // The menu's automation id depends on the source, so tests can tell the two
                    // entry points apart.
                    var menu = CreateContextMenu(viewModel, GetContextMenuAutomationId(source));

                    // Sync is offered only when every selected item is a directory, which is why
                    // the directory count must equal the item count. Policy and the tresor must
                    // also allow syncing. For example, 3 selected items with 2 directories shows
                    // no sync entry.
                    if (viewModel.IsOnlyNormalItems && viewModel.SelectedDirectoryCount == viewModel.SelectedItemCount && viewModel.CanSyncByPolicy && viewModel.CanSyncInTresor)
                    {
                        // {0} is replaced by the selection count, so 4 selected directories give
                        // "Sync 4 items".
                        menu.Items.Add(CreateMenuItem(Smart.Format("Sync {0} items", selectedItemCount), viewModel.SelectiveSyncCommand, null, "SyncItems", true, "sync", null));
                        menu.Items.Add(CreateSeparator());
                    }

                    if (viewModel.IsManualEmailNotificationVisible)
                    {
                        menu.Items.Add(CreateMenuItem(Properties.Resources.CloudBrowser_ContextMenu_ManualEmailNotification, viewModel.ManualEmailNotificationCommand, source, "ManualEmailNotification", image: "email"));
                        menu.Items.Add(CreateSeparator());
                    }

                    if (viewModel.IsCopyAvailable)
                    {
                        menu.Items.Add(CreateMenuItem(Smart.Format(Properties.Resources.CloudBrowser_ContextMenu_CopyMore, selectedItemCount), viewModel.CopyItemsCommand, "CopyItems", "Copy", image: "copy"));
                    }

                    if (viewModel.IsMoveAvailable)
                    {
                        menu.Items.Add(CreateMenuItem(Smart.Format(Properties.Resources.CloudBrowser_ContextMenu_MoveMore, selectedItemCount), viewModel.MoveItemsCommand, "MoveItems", "Move", image: "move"));
                    }

                    // Adds a separator only if at least one of the copy or move entries was added.
                    if (viewModel.IsCopyAvailable || viewModel.IsMoveAvailable)
                    {
                        menu.Items.Add(CreateSeparator());
                    }

                    if (viewModel.IsRestoreVisible)
                    {
                        menu.Items.Add(CreateMenuItem(Smart.Format(Properties.Resources.CloudBrowser_ContextMenu_RestoreMore, selectedItemCount), viewModel.RestoreCommand, "RestoreItems", "Restore", image: "restore"));
                    }

                    if (viewModel.IsDownloadAvailable)
                    {
                        menu.Items.Add(CreateMenuItem(Smart.Format(Properties.Resources.CloudBrowser_ContextMenu_DownloadMore, selectedItemCount), viewModel.DownloadItemsCommand, "DownloadItems", "Download", image: "download"));
                    }

                    // Closes the restore/download group with a separator.
                    if (viewModel.IsRestoreAvailable || viewModel.IsDownloadAvailable)
                    {
                        menu.Items.Add(CreateSeparator());
                    }

                    // Move to trash is preferred. Permanent delete appears only when trashing is
                    // not possible, so the menu holds at most one delete entry.
                    if (viewModel.CanMoveToTrash)
                    {
                        menu.Items.Add(CreateMenuItem(Smart.Format(Properties.Resources.CloudBrowser_ContextMenu_DeleteMore, selectedItemCount), viewModel.DeleteItemsCommand, source, "Delete", image: "trash", foregroundBrushRes: "ZenlavoRed"));
                    }
                    else if (viewModel.IsPermanentDeleteAvailable)
                    {
                        menu.Items.Add(CreateMenuItem(Smart.Format(Properties.Resources.Trash_DeletePermanentlyItemsHeader, selectedItemCount), viewModel.DeleteItemsPermanentlyCommand, source, "PermDelete", image: "remove", foregroundBrushRes: "ZenlavoRed"));
                    }

                    return menu;
                default:
                    // Reached for any source other than the two handled above.
                    throw new ArgumentOutOfRangeException(nameof(source), "Unhandled source for tresor context menu");
            }
        }

        private string GetContextMenuAutomationId(MetricsSource source)
        {
            // Reads the Source property set at the start of GetContextMenu, so the result depends
            // on that assignment having run. An unknown source yields an empty automation id.
            switch (Source)
            {
                case MetricsSource.ContextMenuCloudBrowser:
                    return "CloudBroMultiItemsContextMenu";
                case MetricsSource.DetailsMore:
                    return "CloudBroMultiItemsDetailsMore";

                default:
                    return string.Empty;
            }
        }
    }
}
