/*
 * Picks the context menu for a cloud-browser selection. An empty selection gets a bare styled
 * menu, and several items go to the multi-item factory. A single directory, file or tresor goes to
 * its own factory, resolved from SimpleIoc, and any other single item gets a bare menu.
 * OpenContextMenu builds the menu and opens it at once, except that a multi-selection that
 * includes a tresor opens nothing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Automation;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Model;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Styles;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Utilities.CollectionExtensions;
using WinGuiV5.View.ContextMenuFactory.CloudBrowserImplementation;
using WinGuiV5.View.Controls;
using WinGuiV5.View.Dialog;
using WinGuiV5.ViewModel;
using WinGuiV5.ViewModel.CloudItemViewModels;
using WinGuiV5.ViewModel.CloudItemViewModels.CloudItems;

namespace WinGuiV5.View.ContextMenuFactory
{
    public class CloudBrowserContextMenuFactory : ContextMenuFactoryBase
    {
        public ContextMenu GetContextMenu(List<ICloudBrowserItemViewModel> items, MetricsSource source)
        {
            // The selection list itself becomes the DataContext of the item-less menu returned
            // here.
            if (items.IsEmptyOrNull()) return CreateContextMenu(items);

            if (items.Count > 1)
            {
                return SimpleIoc.Default.GetInstance<MultipleCloudBrowserItemsContextMenuFactory>().GetContextMenu(items, source);
            }

            var item = items.Single();
            switch (item)
            {
                case FsDirectoryViewModel directory:
                    return SimpleIoc.Default.GetInstance<DirectoryContextMenuFactory>().GetContextMenu(directory, source);

                case FsFileViewModel file:
                    return SimpleIoc.Default.GetInstance<FileContextMenuFactory>().GetContextMenu(file, source);

                case TresorViewModel2 tresor:
                    // Only the tresor id is passed on, so TresorContextMenuFactory looks the
                    // tresor up again in the main model's TresorsList.
                    return SimpleIoc.Default.GetInstance<TresorContextMenuFactory>().GetContextMenu(tresor.TresorId, source);

                default:
                    return CreateContextMenu(items);
            }
        }

        public void OpenContextMenu(List<ICloudBrowserItemViewModel> items, MetricsSource source)
        {
            if (items.Count > 1)
            {
                var containsTresorList = items.Any(x => x is TresorViewModel2);
                // A multi-selection containing any TresorViewModel2 returns without building or
                // opening a menu.
                if (containsTresorList) return;
            }

            var cm = GetContextMenu(items, source);
            cm.IsOpen = true;
        }

        public void OpenContextMenu(ICloudBrowserItemViewModel item, MetricsSource source)
        {
            OpenContextMenu(new List<ICloudBrowserItemViewModel> {item}, source);
        }
    }
}
