/*
 * Builds the WPF context menu shown when several cloud browser items are selected. The items are
 * wrapped in an FsMoreItemsViewModel. Its flags decide which entries appear, and every entry binds
 * to one of its commands, with the selection count formatted into the label. Entries come in
 * groups: sync, manual email notification, copy/move, restore/download, and delete. A separator
 * follows a group only when that group added at least one entry. Only the cloud-browser context
 * menu and the details "more" button are supported as sources. Any other source throws.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using SmartFormat;
using WinGuiV5.Properties;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;
using WinGuiV5.ViewModel.CloudItemViewModels;

namespace WinGuiV5.View.ContextMenuFactory.CloudBrowserImplementation {
    public class MultipleCloudBrowserItemsContextMenuFactory : ContextMenuFactoryBase {
        public ContextMenu GetContextMenu(List<ICloudBrowserItemViewModel> items, MetricsSource source) {
            // GetContextMenuAutomationId switches on Source, so Source must be set before that
            // call.
            Source = source;
            var model = new FsMoreItemsViewModel(items);
            switch (source) {
                case MetricsSource.ContextMenuCloudBrowser:
                case MetricsSource.DetailsMore: {
                        var selectedItemCount = model.SelectedItemCount;
                        var contextMenu = CreateContextMenu(model, GetContextMenuAutomationId(source));

                        // Sync is offered only when the directory count equals the item count,
                        // meaning every selected item is a directory. The items must also all be
                        // normal and policy must allow syncing.
                        if (model.IsOnlyNormalItems && model.SelectedDirectoryCount == model.SelectedItemCount && model.CanSyncByPolicy) {
                            contextMenu.Items.Add(CreateMenuItem("Sync {0} items".FormatSmart(selectedItemCount), model.SelectiveSyncCommand,
                                automationId: "SyncItems", imageName: "sync"));
                            contextMenu.Items.Add(CreateSeparator());
                        }
                        if (model.IsManualEmailNotificationVisible) {
                            contextMenu.Items.Add(CreateMenuItem(Resources.CloudBrowser_ContextMenu_ManualEmailNotification, model.ManualEmailNotificationCommand,
                                automationId: "ManualEmailNotification", commandParameter: source, imageName: "email"));
                            contextMenu.Items.Add(CreateSeparator());
                        }
                        if (model.IsCopyAvailable) {
                            // SmartFormat puts the selection count into the localized label. For
                            // example, 3 selected items fill the count placeholder with 3.
                            contextMenu.Items.Add(CreateMenuItem(Resources.CloudBrowser_ContextMenu_CopyMore.FormatSmart(selectedItemCount), model.CopyItemsCommand,
                               "CopyItems", "Copy", true, "copy"));
                        }
                        if (model.IsMoveAvailable) {
                            contextMenu.Items.Add(CreateMenuItem(Resources.CloudBrowser_ContextMenu_MoveMore.FormatSmart(selectedItemCount), model.MoveItemsCommand,
                                "MoveItems", "Move", true, "move"));
                        }
                        // This separator closes the copy/move group only if at least one of the
                        // two entries was added.
                        if (model.IsCopyAvailable || model.IsMoveAvailable) {
                            contextMenu.Items.Add(CreateSeparator());
                        }
                        if (model.IsRestoreAvailable) {
                            contextMenu.Items.Add(CreateMenuItem(Resources.CloudBrowser_ContextMenu_RestoreMore.FormatSmart(selectedItemCount), model.RestoreCommand,
                                "RestoreItems", "Restore", true, "restore"));
                        }
                        if (model.IsDownloadAvailable) {
                            contextMenu.Items.Add(CreateMenuItem(Resources.CloudBrowser_ContextMenu_DownloadMore.FormatSmart(selectedItemCount), model.DownloadItemsCommand,
                                "DownloadItems", "Download", true, "download"));
                        }
                        if (model.IsRestoreAvailable || model.IsDownloadAvailable) {
                            contextMenu.Items.Add(CreateSeparator());
                        }
                        // Normal items with a non-reader role get the regular delete. Otherwise
                        // permanent delete is offered if available. The two are never both shown,
                        // and both use the same DeleteMore label.
                        if (model.IsOnlyNormalItems && model.IsReader == false) {
                            contextMenu.Items.Add(CreateMenuItem(Resources.CloudBrowser_ContextMenu_DeleteMore.FormatSmart(selectedItemCount), model.DeleteItemsCommand,
                                "DeleteItems", "Delete", true, "trash", "ZenlavoRed"));
                        } else if (model.IsPermanentDeleteAvailable) {
                            contextMenu.Items.Add(CreateMenuItem(Resources.CloudBrowser_ContextMenu_DeleteMore.FormatSmart(selectedItemCount), model.DeleteItemsPermanentlyCommand,
                                "PermDeleteItems", "PermDelete", true, "remove", "ZenlavoRed"));
                        }

                        return contextMenu;
                    }
                default:
                    // Source has already been assigned by the time this throws.
                    throw new ArgumentOutOfRangeException(nameof(source), "Unhandled source for tresor context menu");
            }
        }

        /// <summary>
        /// Returns the automation id for the menu. Sources other than the two supported ones get an
        /// empty string, but GetContextMenu throws before it would ask for one.
        /// </summary>
        private string GetContextMenuAutomationId(MetricsSource source) {
            switch (Source) {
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
