/*
 * Code-behind for the recents window: it drives a list box of recent items, some of them
 * expandable groups with child items, and two filter popups, one for tresors and one for
 * activities. Double-click or Return opens an item's file. Arrow keys move through rows and into
 * or out of open groups. Selection state lives in the RecentsViewModel taken from DataContext.
 * Each popup has a flag that marks a close started by code, so that its Closed handler only asks
 * about unapplied filter changes when the user closed it some other way.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WinGuiV5.Controls;
using WinGuiV5.Properties;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;
using WinGuiV5.Windows.Parts;

namespace WinGuiV5.Windows
{
    /// <summary>
    /// Interaction logic for RecentsWindow.xaml
    /// </summary>
    public partial class RecentsWindow
    {
        /// <summary>
        /// InitializeComponent creates the XAML-named elements (RecentsBox, the popups,
        /// recentsFilterContent) that every handler below uses.
        /// </summary>
        public RecentsWindow()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// True while code is closing tresorChooserPopup, so tresorChooserPopup_Closed skips its
        /// prompt; RecentsFilterPopup_Closing clears it again after 800 ms.
        /// </summary>
        private bool manuallyClosing = false;
        /// <summary>
        /// Same role as manuallyClosing, but for activityChooserPopup; closePopup sets and clears
        /// it.
        /// </summary>
        private bool activityManuallyClosing = false;

        /// <summary>
        /// Clears IsHighlighted on every item leaving the selection, skipping entries that are not
        /// RecentItemViewModel, then scrolls the new selection into view.
        /// </summary>
        private void RecentsBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            foreach (var removedItem in e.RemovedItems)
            {
                var removedRecentItemViewModel = removedItem as RecentItemViewModel;

                if (removedRecentItemViewModel != null)
                {
                    removedRecentItemViewModel.IsHighlighted = false;
                }
            }

            if (RecentsBox.SelectedItem != null)
            {
                // Keeps rows selected by the SelectedIndex changes in RecentsBox_OnPreviewKeyDown
                // visible.
                RecentsBox.ScrollIntoView(RecentsBox.SelectedItem);
            }
        }

        /// <summary>
        /// Opens the file of the row's RecentItemViewModel with the window as command parameter;
        /// nothing happens if the DataContext is another type or null.
        /// </summary>
        private void ContentControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            (((sender as ContentControl)?.DataContext) as RecentItemViewModel)?.OpenFileCommand.Execute(this);
        }

        /// <summary>
        /// Copies the context menu's IsVisible value, always a bool here, into
        /// IsContextMenuForOneRecentOpen.
        /// </summary>
        private void ContextMenu_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var vm = DataContext as RecentsViewModel;
            if (vm != null)
            {
                vm.IsContextMenuForOneRecentOpen = (bool)e.NewValue;
            }
        }

        /// <summary>
        /// Refreshes the tresor list before the popup opens, places the popup 30 units below the
        /// button's top-left corner, and scrolls its content back to the top on each opening.
        /// </summary>
        private void filterBtn_Click(object sender, RoutedEventArgs e)
        {
            (DataContext as RecentsViewModel)?.UpdateTresorList();
            tresorChooserPopup.PlacementTarget = sender as Button;
            tresorChooserPopup.Placement = System.Windows.Controls.Primitives.PlacementMode.Relative;
            tresorChooserPopup.VerticalOffset = 30;
            tresorChooserPopup.IsOpen = true;

            recentsFilterContent.ScrollToTop();

           
        }

        /// <summary>
        /// The flag is raised before IsOpen is set to false, so the Closed handler run by that
        /// change skips its prompt. After 800 ms the flag drops and later closes are checked again;
        /// async void means callers do not wait for this.
        /// </summary>
        private async void RecentsFilterPopup_Closing()
        {
            manuallyClosing = true;
            tresorChooserPopup.IsOpen = false;
            await Task.Delay(800);
            manuallyClosing = false;
        }

        /// <summary>
        /// For closes not started by code, it prompts only if some tresor's IsSelected differs from
        /// OriginalSelected. Yes applies SetTresorsFilter. Cancel restores each IsSelected.
        /// Example: one tresor ticked, then a click outside gives the prompt.
        /// </summary>
        private async void tresorChooserPopup_Closed(object sender, EventArgs e)
        {
            if (!manuallyClosing)
            {
                var vm = DataContext as RecentsViewModel;
                if (vm == null) { return; }

                // All returns true for an empty list, so an empty tresor list never prompts.
                if (vm.TresorList.All(x => x.IsSelected == x.OriginalSelected))
                {
                    return;
                }

                if (await MessageBoxShows.ShowSomeQuestionDialogAsync(Properties.Resources.RecentsFilter_ClosingFilterPopupWithoutDone,
                    Properties.Resources.MessageBox_Yes, Properties.Resources.MessageBox_Cancel, MessageBoxIconTypes.Warning))
                {
                    vm.SetTresorsFilter();
                }
                else
                {
                    foreach (var filter in vm.TresorList)
                    {
                        filter.IsSelected = filter.OriginalSelected;
                    }
                }
            }

        }

        /// <summary>
        /// Placed like the tresor popup, but its list is not refreshed and its content is not
        /// scrolled to the top.
        /// </summary>
        private void actionFilterBtn_Click(object sender, RoutedEventArgs e)
        {
            activityChooserPopup.PlacementTarget = sender as Button;
            activityChooserPopup.Placement = System.Windows.Controls.Primitives.PlacementMode.Relative;
            activityChooserPopup.VerticalOffset = 30;
            activityChooserPopup.IsOpen = true;
        }

        /// <summary>
        /// Closes without raising activityManuallyClosing, so activityChooserPopup_Closed may still
        /// prompt if the selections changed.
        /// </summary>
        private void activityRecentPopupCloser_Click(object sender, RoutedEventArgs e)
        {
            activityChooserPopup.IsOpen = false;
        }

        /// <summary>
        /// Sets only the pending IsSelected of each activity filter. OriginalSelected stays as it
        /// was, so closing without applying counts as a change.
        /// </summary>
        private void SelectAllSelectNone_Checked(object sender, RoutedEventArgs e)
        {
            var vm = DataContext as RecentsViewModel;
            if (vm == null) { return; }
            foreach (var filter in vm.ActivityFilters)
            {
                filter.IsSelected = true;
            }

        }

        /// <summary>
        /// Counterpart of SelectAllSelectNone_Checked: clears every activity filter's pending
        /// IsSelected.
        /// </summary>
        private void SelectAllSelectNone_Unchecked(object sender, RoutedEventArgs e)
        {
            var vm = DataContext as RecentsViewModel;
            if (vm == null) { return; }
            foreach (var filter in vm.ActivityFilters)
            {
                filter.IsSelected = false;
            }
        }

        /// <summary>
        /// Applies the activity filter first, then closes through closePopup so the Closed handler
        /// does not ask again.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            (DataContext as RecentsViewModel)?.SetActivityFilterCommand.Execute(this);
            closePopup();
        }

        /// <summary>
        /// Activity counterpart of RecentsFilterPopup_Closing, with the same 800 ms window.
        /// </summary>
        private async void closePopup()
        {
            activityManuallyClosing = true;
            activityChooserPopup.IsOpen = false;
            await Task.Delay(800);
            activityManuallyClosing = false;
        }

        /// <summary>
        /// Same check as tresorChooserPopup_Closed over ActivityFilters. Yes runs
        /// SetActivityFilterCommand instead of SetTresorsFilter.
        /// </summary>
        private async void activityChooserPopup_Closed(object sender, EventArgs e)
        {
            if (!activityManuallyClosing)
            {
                var vm = DataContext as RecentsViewModel;
                if (vm == null) { return; }
                if (vm.ActivityFilters.All(x => x.IsSelected == x.OriginalSelected))
                {
                    return;
                }

                if (await MessageBoxShows.ShowSomeQuestionDialogAsync(Properties.Resources.RecentsFilter_ClosingFilterPopupWithoutDone,
                    Properties.Resources.MessageBox_Yes, Properties.Resources.MessageBox_Cancel, MessageBoxIconTypes.Warning))
                {
                    vm.SetActivityFilterCommand.Execute(this);
                }
                else
                {
                    foreach (var filter in vm.ActivityFilters)
                    {
                        filter.IsSelected = filter.OriginalSelected;
                    }
                }
            }
        }

        private void RecentsBox_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only the four arrows and Return are taken over and marked handled here; other keys
            // keep the ListBox's built-in handling.
            var listbox = sender as ListBox;
            if (listbox == null)
            {
                return;
            }

            var recentsVM = (listbox.DataContext as RecentsViewModel);

            if (recentsVM == null)
            {
                return;
            }

            if (e.Key != Key.Up && e.Key != Key.Down && e.Key != Key.Return && e.Key != Key.Left && e.Key != Key.Right)
            {
                return;
            }
            e.Handled = true;

            // The cast gives null for a plain row; such rows are picked up later from SelectedItem
            // as RecentItemViewModel.
            RecentItemViewModel recentItem = listbox.SelectedItem as RecentGroupViewModel;

            var oldItem = recentsVM.SelectedRecentItem;
            // If the view model's selected item is a child whose HostIfAny is the group selected
            // in the list box, navigation continues from that child instead of the group.
            if (oldItem != null && !oldItem.Equals(recentItem))
            {
                if (oldItem.HostIfAny?.Equals(recentItem) ?? false)
                {
                    recentItem = oldItem;
                }
            }

            // Group row: Left and Right run the group's commands. Down enters the first child when
            // the group is open, else it moves one row. Up moves one row. Return opens the
            // highlighted child.
            if (recentItem is RecentGroupViewModel)
            {
                var parentItem = recentItem as RecentGroupViewModel;
                if (e.Key == Key.Left)
                {
                    parentItem.LeftCommand.Execute(this);
                }
                else if (e.Key == Key.Right)
                {
                    parentItem.RightCommand.Execute(this);
                }
                else if (e.Key == Key.Down || e.Key == Key.Up)
                {
                    if (e.Key == Key.Down)
                    {
                        if (parentItem.IsOpen)
                        {
                            recentsVM.SelectedRecentItem = parentItem.GroupItems[0];
                        }
                        else
                        {
                            // Bound checks keep SelectedIndex within 0..Count-1; with 5 rows and
                            // index 4 selected, Down does nothing.
                            if (listbox.SelectedIndex != listbox.Items.Count - 1)
                            {
                                listbox.SelectedIndex += 1;
                            }
                        }

                    }
                    else if (e.Key == Key.Up)
                    {
                        if (listbox.SelectedIndex != 0)
                        {
                            listbox.SelectedIndex -= 1;
                        }

                    }


                }
                else if (e.Key == Key.Return)
                {
                    // Only a child with IsHighlighted is opened; with none highlighted, Return
                    // does nothing.
                    var selected = parentItem?.GroupItems.FirstOrDefault(x => x.IsHighlighted);
                    if (selected == null) { return; }
                    selected.OpenFileCommand.Execute(this);

                }
            }
            else
            {
                // Here recentItem is the resolved child, or null, in which case the plain selected
                // row is used.
                if (recentItem == null)
                {
                    recentItem = listbox.SelectedItem as RecentItemViewModel;
                }
                if (recentItem == null)
                {
                    return;
                }

                if (e.Key == Key.Return)
                {
                    // Passes the item itself as the command parameter, unlike the double-click
                    // handlers, which pass the window.
                    recentItem.OpenFileCommand.Execute(recentItem);
                }
                else if ((e.Key == Key.Left) && ((recentItem.IsGroupChild) && (recentItem.HostIfAny.IsOpen)))
                {
                    // Left on a child of an open group runs the host's LeftCommand and moves the
                    // view-model selection to the host. The Up/Down block below then does nothing
                    // for Left.
                    recentItem.HostIfAny.LeftCommand.Execute(this);
                    recentsVM.SelectedRecentItem = recentItem.HostIfAny;
                }
                // A row outside a group moves by one list row within bounds; a group child moves
                // within its host's GroupItems.
                if (!recentItem.IsGroupChild)
                {

                    if (e.Key == Key.Down)
                    {
                        if (listbox.SelectedIndex != listbox.Items.Count - 1)
                        {
                            listbox.SelectedIndex += 1;
                        }

                    }
                    else if (e.Key == Key.Up)
                    {
                        if (listbox.SelectedIndex != 0)
                        {
                            listbox.SelectedIndex -= 1;
                        }

                    }
                }
                else
                {
                    //Here, we know the existing item, so downwards we shold jump to the index below or the next item below the group
                    var pos = 0;
                    // pos is the child's index found by Equals; with children A, B, C and B
                    // selected, pos is 1, so Down selects C and Up selects A.
                    foreach (var item in recentItem.HostIfAny.GroupItems)
                    {
                        if (item.Equals(recentItem))
                        {
                            break;
                        }
                        pos++;
                    }

                    if (e.Key == Key.Down)
                    {
                        // On the last child, Down moves the list box selection one row down;
                        // otherwise the next child is selected through the view model.
                        if (pos == recentItem.HostIfAny.GroupItems.Count - 1)
                        {
                            if (listbox.SelectedIndex != listbox.Items.Count - 1)
                            {
                                listbox.SelectedIndex += 1;
                            }
                        }
                        else
                        {
                            recentsVM.SelectedRecentItem = recentItem.HostIfAny.GroupItems[pos + 1];
                        }
                    }
                    else if (e.Key == Key.Up)
                    {
                        // On the first child, Up moves the list box selection one row up;
                        // otherwise the previous child is selected.
                        if (pos == 0)
                        {
                            if (listbox.SelectedIndex != 0)
                            {
                                listbox.SelectedIndex -= 1;
                            }
                        }
                        else
                        {
                            recentsVM.SelectedRecentItem = recentItem.HostIfAny.GroupItems[pos - 1];
                        }

                    }
                }







            }
        }

        /// <summary>
        /// Runs the group's ToggleCommand after saving the list's vertical offset. After 200 ms, if
        /// the offset changed, it scrolls up 40 units, never below 0; for example, 120 before and
        /// 160 after gives 120. With no ScrollViewer found, oldPos is null and nothing is adjusted.
        /// </summary>
        private async void Image_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var sv = GetScrollViewer(RecentsBox) as ScrollViewer;

            var oldPos = sv?.VerticalOffset;

            ((sender as Image)?.DataContext as RecentGroupViewModel)?.ToggleCommand.Execute(sender);

            await Task.Delay(200);

            if (oldPos != null)
            {
                if (oldPos != sv?.VerticalOffset)
                {
                    sv.ScrollToVerticalOffset(Math.Max(0, sv.VerticalOffset - 40));
                }
            }
        }

        /// <summary>
        /// Same toggle and scroll correction as Image_PreviewMouseLeftButtonDown, for a
        /// double-click on the group's content, with the window as parameter.
        /// </summary>
        private async void ContentControl_MouseDoubleClick_1(object sender, MouseButtonEventArgs e)
        {
            var sv = GetScrollViewer(RecentsBox) as ScrollViewer;

            var oldPos = sv?.VerticalOffset;
            ((sender as ContentControl)?.DataContext as RecentGroupViewModel)?.ToggleCommand.Execute(this);
            await Task.Delay(200);
            if (oldPos != null)
            {
                if (oldPos != sv?.VerticalOffset)
                {
                    sv.ScrollToVerticalOffset(Math.Max(0, sv.VerticalOffset - 40));
                }
            }
        }

        /// <summary>
        /// Depth-first search of the visual tree: returns o if it is a ScrollViewer, else the first
        /// match in child order, else null. A ListBox only has children once its template is
        /// applied.
        /// </summary>
        public static DependencyObject GetScrollViewer(DependencyObject o)
        {
            // Return the DependencyObject if it is a ScrollViewer
            if (o is System.Windows.Controls.ScrollViewer)
            { return o; }
            int childCount = System.Windows.Media.VisualTreeHelper.GetChildrenCount(o);
            for (int i = 0; i < childCount; i++)
            {
                var child = System.Windows.Media.VisualTreeHelper.GetChild(o, i);

                var result = GetScrollViewer(child);
                if (result == null)
                {
                    continue;
                }
                else
                {
                    return result;
                }
            }

            return null;
        }

        /// <summary>
        /// When a row grid becomes visible and holds exactly two children, it adds one FiletypeIcon
        /// for top items and then loads the item's image. The count check stops later visibility
        /// changes from adding a second icon.
        /// </summary>
        private void Grid_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool) e.NewValue)
            {
                var grid = sender as Grid;
                var vm = grid?.DataContext as RecentItemViewModel;
                if (grid != null)
                {
                    if (grid.Children.Count == 2 && vm != null && vm.IsInTop)
                    {
                        FiletypeIcon fi = new FiletypeIcon()
                        {
                            DataContext = vm,
                            OverlayVisible = false,
                            FileType = vm.FileExtension,
                            Width = 23,
                            Margin = new Thickness(60, 5, 0, 0),
                            HorizontalAlignment = HorizontalAlignment.Left,
                            VerticalAlignment = VerticalAlignment.Center
                        };

                        grid.Children.Add(fi);

                        vm.GetImageFromRelPath();

                    }

                }

            }

        }

        private void TextBlock_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Same open-file call as ContentControl_MouseDoubleClick, wired to the tunnelling preview
        /// event.
        /// </summary>
        private void ContentControl_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ((sender as ContentControl)?.DataContext as RecentItemViewModel)?.OpenFileCommand.Execute(this);
        }

        private void ContentControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
        }
    }
}
