/*
 * A popup control whose checkboxes select or deselect tresors in a RecentsViewModel's TresorList
 * by category: pinned, YourTresor, not YourTresor, and sync on, plus a select-all box. Check
 * handlers select every tresor in their category. Uncheck handlers deselect only the tresors that
 * no other still-checked category covers, so they read the current state of the other checkboxes.
 * All handlers go through ChangeAllTresorsTo, which does nothing until the control is loaded and
 * has a RecentsViewModel as DataContext. The apply button calls SetTresorsFilter and then raises
 * Closing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Windows.Components
{
    /// <summary>
    /// Interaction logic for RecentsFilterPopup.xaml
    /// </summary>
    public partial class RecentsFilterPopup : UserControl
    {
        public RecentsFilterPopup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Closes the popup even when DataContext is not a RecentsViewModel and SetTresorsFilter is
        /// skipped.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            (DataContext as RecentsViewModel)?.SetTresorsFilter();
            ClosePopup();
        }

        private void ClosePopup()
        {
            Closing?.Invoke();
        }

        /// <summary>
        /// Raised with no arguments by both the apply button and the close button. Nothing happens
        /// if no handler is attached.
        /// </summary>
        public event Action Closing;

        private void WinX_Click(object sender, RoutedEventArgs e)
        {
            ClosePopup();
        }

        private void SelectAllSelectNone_Unchecked(object sender, RoutedEventArgs e)
        {
            // Ignores events raised before the control is loaded.
            if (!IsLoaded)
            {
                return;
            }

            // Each category box that changes here fires its own Unchecked handler. The closing
            // call then clears every tresor anyway, whatever those handlers left selected.
            pinnedCheckbox.IsChecked = false;
            myTresorsCheckbox.IsChecked = false;
            sharedTresorsCheckbox.IsChecked = false;
            syncedTresorsCheckbox.IsChecked = false;
            ChangeAllTresorsTo(false, null);
        }

        /// <summary>
        /// Sets IsSelected to toChange on each TresorList item whose Tresor passes filter; a null
        /// filter matches every item. Items that fail the filter keep their current selection.
        /// </summary>
        private void ChangeAllTresorsTo(bool toChange, Func<ProtoWrapper<TresorState>, bool> filter)
        {
            if (!IsLoaded)
            {
                return;
            }

            var vm = DataContext as RecentsViewModel;
            if (vm == null)
            {
                return;
            }

            foreach (var tres in vm.TresorList)
            {
                if (filter == null || filter(tres.Tresor))
                {
                    tres.IsSelected = toChange;
                }
            }
        }

        private void SelectAllSelectNone_Checked(object sender, RoutedEventArgs e)
        {
            if (!IsLoaded)
            {
                return;
            }

            pinnedCheckbox.IsChecked = true;
            myTresorsCheckbox.IsChecked = true;
            sharedTresorsCheckbox.IsChecked = true;
            syncedTresorsCheckbox.IsChecked = true;
            ChangeAllTresorsTo(true, null);
        }

        private void pinnedCheckbox_Checked(object sender, RoutedEventArgs e)
        {
            // Checking a category only adds selections and never deselects tresors outside it.
            ChangeAllTresorsTo(true, tres => tres.Proto.IsPinned);
        }

        private void pinnedCheckbox_Unchecked(object sender, RoutedEventArgs e)
        {
            // A pinned tresor stays selected if another checked box covers it. Because every
            // tresor is either YourTresor or not, having both of those boxes checked keeps all
            // pinned tresors selected. For example, a pinned own tresor stays selected while
            // myTresorsCheckbox is checked.
            ChangeAllTresorsTo(false, tres =>
                tres.Proto.IsPinned &&
                !(tres.YourTresor() && myTresorsCheckbox.IsChecked == true) && !(!tres.YourTresor() && sharedTresorsCheckbox.IsChecked == true)
                                                                              && !(tres.Proto.SyncIsOn() && syncedTresorsCheckbox.IsChecked == true));
        }

        private void myTresorsCheckbox_Checked(object sender, RoutedEventArgs e)
        {
            ChangeAllTresorsTo(true, tres => tres.YourTresor());
        }

        private void myTresorsCheckbox_Unchecked(object sender, RoutedEventArgs e)
        {
            // Same rule as the pinned case: an own tresor is kept if it is pinned with the pinned
            // box checked, or synced with the synced box checked.
            ChangeAllTresorsTo(false, tres => tres.YourTresor() &&
                                              !(tres.Proto.IsPinned && pinnedCheckbox.IsChecked == true) && !(tres.Proto.SyncIsOn() && syncedTresorsCheckbox.IsChecked == true));
        }

        private void sharedTresorsCheckbox_Checked(object sender, RoutedEventArgs e)
        {
            // This category is every tresor for which YourTresor() returns false.
            ChangeAllTresorsTo(true, tres => !(tres.YourTresor()));
        }

        private void sharedTresorsCheckbox_Unchecked(object sender, RoutedEventArgs e)
        {
            ChangeAllTresorsTo(false, tres => !tres.YourTresor() &&
                                              !(tres.Proto.IsPinned && pinnedCheckbox.IsChecked == true) && !(tres.Proto.SyncIsOn() && syncedTresorsCheckbox.IsChecked == true));
        }

        private void syncedTresorsCheckbox_Checked(object sender, RoutedEventArgs e)
        {
            ChangeAllTresorsTo(true, tres => tres.Proto.SyncIsOn());
        }

        private void syncedTresorsCheckbox_Unchecked(object sender, RoutedEventArgs e)
        {
            // A synced tresor is deselected only if neither the pinned box nor its ownership box
            // (own or the other) still covers it.
            ChangeAllTresorsTo(false, tres =>
                tres.Proto.SyncIsOn() &&
                !(tres.Proto.IsPinned && pinnedCheckbox.IsChecked == true) && !(tres.YourTresor() && myTresorsCheckbox.IsChecked == true)
                                                                           && !(!tres.YourTresor() && sharedTresorsCheckbox.IsChecked == true));
        }

        /// <summary>
        /// Scrolls the popup to the top (as the user clicks on filter icon).
        /// This doesn't happen if we just press the filter without reopening the filter popup.
        /// </summary>
        public void ScrollToTop()
        {
            mainScroller.ScrollToTop();
        }
    }
}
