/*
 * Picks the context menu for the cloud browser's current selection and can open it at the pointer.
 * GetContextMenu sends a multi-item selection to the multi-item factory. A single directory, file
 * or TresorViewModel2 goes to its own factory, each resolved from SimpleIoc, and anything else
 * gets an empty menu from the base class. OpenContextMenu builds through that route, leaves menus
 * with no entries closed, focuses the first real item and then opens the menu.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.CollectionExtensions;
using WinGuiV5.View.ContextMenuFactory.CloudBrowserImplementation;
using WinGuiV5.ViewModel;
using WinGuiV5.ViewModel.CloudItemViewModels;

namespace WinGuiV5.View.ContextMenuFactory
{
    /// <summary>
    /// Used by the cloudbrowser
    /// </summary>
    public class CloudBrowserContextMenuFactory : ContextMenuFactoryBase
    {
        public ContextMenu GetContextMenu(List<ICloudBrowserItemViewModel> items, MetricsSource source)
        {
            // With nothing selected, an empty menu bound to the list comes back, and
            // OpenContextMenu then leaves it closed because it has no items.
            if (items.IsEmptyOrNull())
            {
                return CreateContextMenu(items);
            }

            if (items.Count > 1)
            {
                return SimpleIoc.Default.GetInstance<MultipleCloudBrowserItemsContextMenuFactory>().GetContextMenu(items, source);
            }
            else
            {
                // The count is exactly one here, so Single cannot throw.
                var item = items.Single();
                if (item is FsDirectoryViewModel dirModel)
                {
                    return SimpleIoc.Default.GetInstance<DirectoryContextMenuFactory>().GetContextMenu(dirModel, source);
                }

                if (item is FsFileViewModel fileModel)
                {
                    return SimpleIoc.Default.GetInstance<FileContextMenuFactory>().GetContextMenu(fileModel, source);
                }

                if (item is TresorViewModel2 zenlaVoem)
                {
                    return SimpleIoc.Default.GetInstance<TresorContextMenuFactory>().GetContextMenu(zenlaVoem.TresorId, source);
                }
            }

            // Reached by a single item of any other type, so the menu has no entries.
            return CreateContextMenu(items);
        }

        public void OpenContextMenu(List<ICloudBrowserItemViewModel> items, MetricsSource source)
        {
            var contextMenu = GetContextMenu(items, source);
            if (contextMenu == null || contextMenu.Items.Count < 1)
            {
                return;
            }

            // Separators and other non-MenuItem entries are skipped so that focus lands on the
            // first clickable entry.
            for (var i = 0; i < contextMenu.Items.Count; i++)
            {
                if (contextMenu.Items[i] is MenuItem mi)
                {
                    mi.Focus();
                    break;
                }
            }
            contextMenu.IsOpen = true;
        }

        public void OpenContextMenu(ICloudBrowserItemViewModel item, MetricsSource source)
        {
            OpenContextMenu(new List<ICloudBrowserItemViewModel> { item }, source);
        }
    }
}
