/*
 * Code-behind that turns mouse and selection events on the activity wall into view-model calls.
 * Clicking a group's grid hides or resolves it depending on its IsNotHidden state. A change in
 * either combo box asks the ActivityWallViewModel to refresh its filters. Releasing the left
 * button on a dock panel opens that panel's context menu with the panel's data. The three menu
 * items then run the open-in-explorer, open-location or download command on a
 * DetailedFileActivityViewModel. Each handler returns without acting when the sender or its
 * DataContext has an unexpected type.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WinGuiV5.Controls;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Windows
{
    public partial class ActivityWallWindow : UserControl
    {
        public ActivityWallWindow()
        {
            InitializeComponent();
        }

        private void Grid_MouseLeftButtonDown(Object sender, MouseButtonEventArgs e)
        {
            if (!(sender is Grid grid))
            {
                return;
            }

            if (!(grid.DataContext is ActivityGroupViewModel vm))
            {
                return;
            }

            // The same click means different things by state: a group whose IsNotHidden is true
            // gets HideResolvedCommand, any other gets ResolveCommand.
            if (vm.IsNotHidden)
            {
                vm.HideResolvedCommand.Execute(null);
            }
            else
            {
                vm.ResolveCommand.Execute(null);
            }
        }

        private void comboActivities_SelectionChanged(Object sender, SelectionChangedEventArgs e)
        {
            if (DataContext is ActivityWallViewModel data)
            {
                data.RefreshFilters();
            }
        }

        private void comboUsers_SelectionChanged(Object sender, SelectionChangedEventArgs e)
        {
            if (DataContext is ActivityWallViewModel data)
            {
                data.RefreshFilters();
            }
        }

        private void DockPanel_MouseLeftButtonUp(Object sender, MouseButtonEventArgs e)
        {
            if (sender is DockPanel dockPanel)
            {
                if (dockPanel.ContextMenu != null)
                {
                    // Marking the event handled keeps the button-up from bubbling on to parent
                    // elements.
                    e.Handled = true;
                    // Copying the panel's DataContext onto the menu is what lets the
                    // MenuItem_Click handlers below read the activity item from the clicked
                    // MenuItem's DataContext.
                    dockPanel.ContextMenu.DataContext = dockPanel.DataContext;
                    dockPanel.ContextMenu.IsOpen = true;
                    e.Handled = true;
                }
            }
        }

        private void MenuItem_Click(Object sender, RoutedEventArgs e)
        {
            if ((sender as MenuItem)?.DataContext is DetailedFileActivityViewModel ctx)
            {
                // Items flagged Unresolved, or that are UnresolvedActivityViewModel instances, are
                // ignored; the same guard repeats in the two handlers below.
                if (!ctx.Unresolved && !(ctx is UnresolvedActivityViewModel))
                {
                    ctx.OpenInExplorerCommand.Execute(null);
                }
            }
        }

        private void MenuItem_Click_1(Object sender, RoutedEventArgs e)
        {
            if ((sender as MenuItem)?.DataContext is DetailedFileActivityViewModel ctx)
            {
                if (!ctx.Unresolved && !(ctx is UnresolvedActivityViewModel))
                {
                    ctx.OpenLocationCommand.Execute(null);
                }
            }
        }

        private void MenuItem_Click_2(Object sender, RoutedEventArgs e)
        {
            if ((sender as MenuItem)?.DataContext is DetailedFileActivityViewModel ctx)
            {
                if (!ctx.Unresolved && !(ctx is UnresolvedActivityViewModel))
                {
                    ctx.DownloadFileCommand.Execute(null);
                }
            }
        }
    }
}
