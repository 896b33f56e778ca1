/*
 * Code-behind for a window that lists recent items, some of which are groups with nested child
 * items, plus two filter popups: one for tresors and one for activities. Most actions go through
 * the RecentsViewModel found in DataContext. Each popup opens on a deferred dispatcher call. When
 * the window's own code closes a popup, it first sets a flag for 800 ms. That flag makes the
 * popup's Closed handler skip its question about unapplied changes. Keyboard navigation walks both
 * the outer list and the open group's children. Expanding or collapsing a group is followed by a
 * scroll-offset correction.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Threading.Tasks;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;
using System.Linq;
using System.Windows.Media;
using System.Windows.Threading;
using WinGuiV5.Properties;
using WinGuiV5.View;
using WinGuiV5.Windows.Parts;
using WinGuiV5.Controls;

namespace WinGuiV5.Windows
{
    public partial class RecentsWindow : View.ViewBase
    {
        /// <summary>
        /// Null whenever DataContext is not a RecentsViewModel, so callers must null-check it.
        /// </summary>
        public RecentsViewModel VM => DataContext as RecentsViewModel;

        /// <summary>
        /// True for 800 ms while RecentsFilterPopup_ClosingAsync closes the tresor popup.
        /// tresorChooserPopup_ClosedAsync reads it and then skips its unsaved-changes question.
        /// </summary>
        private bool manuallyClosing = false;
        /// <summary>
        /// Same role as manuallyClosing, but for the activity popup; ClosePopupAsync sets it and
        /// activityChooserPopup_ClosedAsync reads it.
        /// </summary>
        private bool activityManuallyClosing = false;

        public RecentsWindow()
        {
            this.InitializeComponent();
            IsSubPage = true;
            Model = new WinGuiV5.Model.RecentsModel();
        }

        /// <summary>
        /// Only deselected items lose IsHighlighted here; nothing in this handler sets it on the
        /// new selection.
        /// </summary>
        private void RecentsBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            foreach (var item in e.RemovedItems)
            {
                if (item is RecentItemViewModel oldRecent)
                {
                    oldRecent.IsHighlighted = false;
                }
            }
            if (RecentsBox.SelectedItem != null)
            {
                RecentsBox.ScrollIntoView(RecentsBox.SelectedItem);
            }
        }

        private void ContentControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            (((sender as ContentControl)?.DataContext) as RecentItemViewModel)?.OpenFileCommand.Execute(this);
        }

        /// <summary>
        /// Copies the context menu's visibility into the view model, so it knows whether a menu for
        /// a single recent item is open.
        /// </summary>
        private void ContextMenu_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (DataContext is RecentsViewModel vm)
            {
                vm.IsContextMenuForOneRecentOpen = (bool)e.NewValue;
            }
        }

        private void RecentsFilterPopup_Closing()
        {
            TaskUtilities.FireAndForgetQuietAsync(RecentsFilterPopup_ClosingAsync());
        }

        /// <summary>
        /// The flag must be set before IsOpen becomes false, because closing raises Closed.
        /// tresorChooserPopup_ClosedAsync checks the flag before its first await, so it sees true
        /// and returns.
        /// </summary>
        private async Task RecentsFilterPopup_ClosingAsync()
        {
            manuallyClosing = true;
            tresorChooserPopup.IsOpen = false;
            await Task.Delay(800);
            manuallyClosing = false;
        }

        private void tresorChooserPopup_Closed(object sender, EventArgs e)
        {
            TaskUtilities.FireAndForgetQuietAsync(tresorChooserPopup_ClosedAsync());
        }

        private async Task tresorChooserPopup_ClosedAsync()
        {
            if (manuallyClosing) return;
            if (!(DataContext is RecentsViewModel vm)) return;
            // A pending change is any tresor whose IsSelected differs from OriginalSelected; with
            // none, the popup closes silently.
            var anyChange = vm.TresorList.Any(x => x.IsSelected != x.OriginalSelected);
            if (!anyChange) return;
            var answer = await MessageBoxShows.ShowSomeQuestionDialogAsync(Properties.Resources.RecentsFilter_ClosingFilterPopupWithoutDone, Properties.Resources.MessageBox_Yes, Properties.Resources.MessageBox_Cancel);
            // Yes applies the tresor filter; Cancel leaves the edited selections in place rather
            // than reverting them.
            if (answer)
            {
                vm?.SetTresorsFilter();
            }
        }

        /// <summary>
        /// Refreshes the tresor list and scrolls the filter content to the top before showing it.
        /// </summary>
        public void filterBtn_Click()
        {
            (DataContext as RecentsViewModel)?.UpdateTresorList();
            (recentsFilterContent.Content as Components.RecentsFilterPopup)?.ScrollToTop();
            // Opening is queued at ApplicationIdle priority, with a further 1 ms delay. The popup
            // therefore opens only after the dispatcher has processed higher-priority pending
            // work.
            TaskUtilities.FireAndForgetQuietAsync(DispatcherExtensions.RunOnGuiAsync<Task>(async () =>
            {
                await Task.Delay(1);
                tresorChooserPopup.IsOpen = true;
            }, DispatcherPriority.ApplicationIdle));
        }

        public void actionFilterBtn_Click()
        {
            TaskUtilities.FireAndForgetQuietAsync(DispatcherExtensions.RunOnGuiAsync<Task>(async () =>
            {
                await Task.Delay(1);
                activityChooserPopup.IsOpen = true;
            }, DispatcherPriority.ApplicationIdle));
        }

        private void activityRecentPopupCloser_Click(object sender, RoutedEventArgs e)
        {
            activityChooserPopup.IsOpen = false;
        }

        /// <summary>
        /// Ticks every activity filter; nothing is applied until SetActivityFilterCommand runs.
        /// </summary>
        private void SelectAllSelectNone_Checked(object sender, RoutedEventArgs e)
        {
            if (!(DataContext is RecentsViewModel vm)) return;
            foreach (var item in vm.ActivityFilters)
                item.IsSelected = true;
        }

        private void SelectAllSelectNone_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!(DataContext is RecentsViewModel vm)) return;
            foreach (var item in vm.ActivityFilters)
                item.IsSelected = false;
        }

        /// <summary>
        /// Applies the activity filter, then closes the popup through ClosePopupAsync, so the
        /// Closed handler does not ask again.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            (DataContext as RecentsViewModel)?.SetActivityFilterCommand.Execute(this);
            TaskUtilities.FireAndForgetQuietAsync(ClosePopupAsync());
        }

        private async Task ClosePopupAsync()
        {
            activityManuallyClosing = true;
            activityChooserPopup.IsOpen = false;
            await Task.Delay(800);
            activityManuallyClosing = false;
        }

        private void activityChooserPopup_Closed(object sender, EventArgs e)
        {
            TaskUtilities.FireAndForgetQuietAsync(activityChooserPopup_ClosedAsync());
        }

        private async Task activityChooserPopup_ClosedAsync()
        {
            if (activityManuallyClosing) return;
            if (!(DataContext is RecentsViewModel vm)) return;
            var anyChange = vm.ActivityFilters.Any(x => x.IsSelected != x.OriginalSelected);
            if (!anyChange) return;
            var answer = await MessageBoxShows.ShowSomeQuestionDialogAsync(Properties.Resources.RecentsFilter_ClosingFilterPopupWithoutDone, Properties.Resources.MessageBox_Yes, Properties.Resources.MessageBox_Cancel);
            // Yes applies the pending activity selections. Cancel restores each filter's
            // IsSelected from OriginalSelected, which differs from the tresor popup.
            if (answer)
            {
                vm?.SetActivityFilterCommand.Execute(this);
            }
            else
            {
                foreach (var item in vm.ActivityFilters)
                    item.IsSelected = item.OriginalSelected;
            }
        }

        private void RecentsBox_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only Up, Down, Left, Right and Return are taken over and marked handled; all other
            // keys keep the list's and the nested group lists' own handling.
            var recentsList = sender as ListBox;
            if (recentsList is null) return;
            var vm = recentsList.DataContext as RecentsViewModel;
            if (vm is null) return;
            if (e.Key != Key.Up && e.Key != Key.Down && e.Key != Key.Return && e.Key != Key.Left && e.Key != Key.Right) return;
            e.Handled = true;
            // The outer ListBox can still show a group as selected while the view model has one of
            // that group's children selected. In that case the child counts as current. Example:
            // the list shows group G, vm.SelectedRecentItem is child C, and C.HostIfAny equals G,
            // so selected becomes C.
            var selected = recentsList.SelectedItem as RecentItemViewModel;
            var selectedItem = vm.SelectedRecentItem;
            if (selectedItem is not null && !selectedItem.Equals(selected))
            {
                if (selectedItem.HostIfAny?.Equals(selected) == true)
                {
                    selected = selectedItem;
                }
            }
            // Group branch. Left and Right run the group's own commands. Down enters the first
            // child if the group is open, otherwise moves to the next outer row. Up moves to the
            // previous outer row. Return opens the group's highlighted child, if any.
            if (selected is RecentGroupViewModel groupSelected)
            {
                if (e.Key == Key.Left)
                {
                    groupSelected.LeftCommand.Execute(this);
                }
                else if (e.Key == Key.Right)
                {
                    groupSelected.RightCommand.Execute(this);
                }
                else if (e.Key == Key.Down || e.Key == Key.Up)
                {
                    if (e.Key == Key.Down)
                    {
                        if (groupSelected.IsOpen)
                        {
                            // Indexes GroupItems[0] directly, so an open group is expected to have
                            // at least one child.
                            vm.SelectedRecentItem = groupSelected.GroupItems[0];
                        }
                        else
                        {
                            // The bounds check keeps SelectedIndex within 0 to Count-1, so Down on
                            // the last row does nothing.
                            if (recentsList.SelectedIndex != recentsList.Items.Count - 1)
                                recentsList.SelectedIndex += 1;
                        }
                    }
                    else if (e.Key == Key.Up)
                    {
                        if (recentsList.SelectedIndex != 0)
                            recentsList.SelectedIndex -= 1;
                    }
                }
                else if (e.Key == Key.Return)
                {
                    if (groupSelected?.GroupItems.FirstOrDefault(x => x.IsHighlighted) is not { } tmp) return;
                    tmp.OpenFileCommand.Execute(this);
                }
            }
            else
            {
                // Falls back to the outer list's selection when neither source gave an item; with
                // no selection at all, the key is swallowed.
                selected ??= recentsList.SelectedItem as RecentItemViewModel;
                if (selected == null) return;
                if (e.Key == Key.Return)
                {
                    // Passes the item itself as the command parameter, while the other
                    // OpenFileCommand calls here pass the window.
                    selected.OpenFileCommand.Execute(selected);
                }
                else if (e.Key == Key.Left)
                {
                    // Left on a child of an open group runs the host's LeftCommand and moves
                    // selection back to the host. The Up/Down checks below then do nothing for
                    // Left.
                    if (selected.IsGroupChild)
                    {
                        if (selected.HostIfAny?.IsOpen == true)
                        {
                            selected.HostIfAny.LeftCommand.Execute(this);
                            if (selected.HostIfAny is RecentItemViewModel groupItemHost)
                            {
                                vm.SelectedRecentItem = groupItemHost;
                            }
                        }
                    }
                }
                if (!selected.IsGroupChild)
                {
                    if (e.Key == Key.Down)
                    {
                        if (recentsList.SelectedIndex != recentsList.Items.Count - 1)
                            recentsList.SelectedIndex += 1;
                    }
                    else if (e.Key == Key.Up)
                    {
                        if (recentsList.SelectedIndex != 0)
                            recentsList.SelectedIndex -= 1;
                    }
                }
                else
                {
                    // Finds the child's position in its host's GroupItems by Equals, scanning from
                    // the start.
                    int index = 0;
                    foreach (var item in selected.HostIfAny.GroupItems)
                    {
                        if (item.Equals(selected))
                        {
                            break;
                        }
                        index++;
                    }
                    // Down from the last child leaves the group for the next outer row; otherwise
                    // it selects the next child. Example: with 3 children, index 2 moves the outer
                    // SelectedIndex by one, while index 1 selects GroupItems[2].
                    if (e.Key == Key.Down)
                    {
                        if (index == selected.HostIfAny.GroupItems.Count - 1)
                        {
                            if (recentsList.SelectedIndex != recentsList.Items.Count - 1)
                                recentsList.SelectedIndex += 1;
                        }
                        else
                        {
                            vm.SelectedRecentItem = selected.HostIfAny.GroupItems[index + 1];
                        }
                    }
                    else if (e.Key == Key.Up)
                    {
                        // Up from the first child moves to the previous outer row; otherwise it
                        // selects the previous child.
                        if (index == 0)
                        {
                            if (recentsList.SelectedIndex != 0)
                                recentsList.SelectedIndex -= 1;
                        }
                        else
                        {
                            vm.SelectedRecentItem = selected.HostIfAny.GroupItems[index - 1];
                        }
                    }
                }
            }
        }

        private void Image_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            TaskUtilities.FireAndForgetQuietAsync(Image_PreviewMouseLeftButtonDownAsync(sender));
        }

        /// <summary>
        /// Records the scroll offset, toggles the group, then waits 200 ms for layout to settle. If
        /// the offset moved, it scrolls 40 units back from the new offset, clamped at 0. Example:
        /// 120 becomes 160 after the toggle, so it scrolls to 120.
        /// </summary>
        private async Task Image_PreviewMouseLeftButtonDownAsync(object sender)
        {
            var sv = GetScrollViewer(RecentsBox) as ScrollViewer;
            var oldPos = sv?.VerticalOffset;
            (((sender as FrameworkElement)?.DataContext) as RecentGroupViewModel)?.ToggleCommand.Execute(sender);
            await Task.Delay(200);
            if (oldPos != null && oldPos != sv.VerticalOffset)
            {
                // The subtraction uses the current offset, not oldPos, so the result is not
                // necessarily the original position.
                sv.ScrollToVerticalOffset(Math.Max(0,sv.VerticalOffset - 40));
            }
        }
        
        private void ContentControl_MouseDoubleClick_1(object sender, MouseButtonEventArgs e)
        {
            TaskUtilities.FireAndForgetQuietAsync(ContentControl_MouseDoubleClick_1Async(sender));
        }

        /// <summary>
        /// Same scroll correction as the image click, but passes the window instead of the sender
        /// to ToggleCommand.
        /// </summary>
        private async Task ContentControl_MouseDoubleClick_1Async(object sender)
        {
            var sv = GetScrollViewer(RecentsBox) as ScrollViewer;
            var oldPos = sv?.VerticalOffset;
            (((sender as ContentControl)?.DataContext) as RecentGroupViewModel)?.ToggleCommand.Execute(this);
            await Task.Delay(200);
            if (oldPos != null && oldPos != sv.VerticalOffset)
            {
                sv.ScrollToVerticalOffset(Math.Max(0, sv.VerticalOffset - 40));
            }
        }

        /// <summary>
        /// Depth-first search of the visual tree, including o itself. It returns the first
        /// ScrollViewer found in child order, or null if the subtree has none. The return type is
        /// DependencyObject, so callers cast the result.
        /// </summary>
        public static DependencyObject GetScrollViewer(DependencyObject o)
        {
            if (o is ScrollViewer)
            { return o; }

            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(o); i++)
            {
                var child = VisualTreeHelper.GetChild(o, i);

                var result = GetScrollViewer(child);
                if (result is not null)
                    return result;
            }
            return null;
        }

        /// <summary>
        /// Adds the file-type icon lazily, the first time a top item's grid becomes visible, and
        /// only for items with IsInTop set. The Children.Count == 2 check stops a second add on
        /// later visibility changes, because the count becomes 3 after the first add.
        /// </summary>
        private void Grid_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                if (sender is not Grid this_grid) return;
                if (this_grid.DataContext is not RecentItemViewModel vm) return;
                if (vm is null || !vm.IsInTop) return;
                if (this_grid.Children.Count == 2)
                {
                    this_grid.Children.Add(new FiletypeIcon() { DataContext = vm, OverlayVisible = false, FileType=vm.FileExtension, Width = 30, Margin = new Thickness(60, 0, 0, 0), HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Center });
                    // Runs only together with the icon insertion, so it is invoked once per grid
                    // instance.
                    vm.GetImageFromRelPath();
                }
            }
        }

        private void TextBlock_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Opens the item on the preview (tunnelling) double-click, with the same call as
        /// ContentControl_MouseDoubleClick.
        /// </summary>
        private void ContentControl_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            (((sender as ContentControl)?.DataContext) as RecentItemViewModel)?.OpenFileCommand.Execute(this);
        }

        private void ContentControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Clicking the empty-list view starts the view model's UploadSomethingCommand with a null
        /// parameter.
        /// </summary>
        private void EmptyView_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (DataContext is RecentsViewModel vm)
            {
                vm.UploadSomethingCommand.Execute(null);
            }
        }
    }
}
