/*
 * A popup of checkboxes that selects or deselects entries of the RecentsViewModel's TresorList in
 * bulk by category: pinned, your own, shared (not your own) and synced. Each category's Checked
 * handler selects the matching entries. Its Unchecked handler deselects them, except those another
 * still-checked category covers. The select-all box sets the four category boxes and then sets
 * every entry. The apply button calls SetTresorsFilter and raises Closing.
 */
using System; using System.Collections.Generic; using System.Linq; using System.Text; using System.Threading.Tasks; using System.Windows; using System.Windows.Controls; using System.Windows.Data; using System.Windows.Documents; using System.Windows.Input; using System.Windows.Media; using System.Windows.Media.Imaging; using System.Windows.Navigation; using System.Windows.Shapes; using WinGuiV5.Utilities; using System.Windows.Media.Animation;
using WinGuiV5.ViewModel;
using Zenlavo.AsyncCore.ManagedWrapper;
using Zenlavo.AsyncApi.Messages;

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
        /// Applies the current selection through the view model, then closes. It does nothing to
        /// the filter when the DataContext is not a RecentsViewModel.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            (DataContext as RecentsViewModel)?.SetTresorsFilter();
            closePopup();
        }

        private void closePopup()
        {
            // With no subscribers, closing the popup has no effect.
            Closing?.Invoke();
        }

        public event Action Closing;

        private void WinX_Click(object sender, RoutedEventArgs e)
        {
            closePopup();
        }

        private void SelectAllSelectNone_Unchecked(object sender, RoutedEventArgs e)
        {
            // While the control is still being built, initial IsChecked values can raise this
            // handler; the guard keeps them from rewriting the other boxes or the list.
            if (!IsLoaded)
            {
                return;
            }

            // Each of these assignments raises that box's Unchecked handler if its state changes,
            // so the list is partly cleared before the final pass.
            pinnedCheckbox.IsChecked = false;
            myTresorsCheckbox.IsChecked = false;
            sharedTresorsCheckbox.IsChecked = false;
            syncedTresorsCheckbox.IsChecked = false;
            
            // The null filter clears every entry, including ones that belong to no category.
            changeAllTresorsTo(false, null);
        }

        /// <summary>
        /// A null filter changes every entry. Otherwise only entries the filter accepts change, and
        /// the rest keep their IsSelected value.
        /// </summary>
        private void changeAllTresorsTo(bool toChange, Func<ProtoWrapper<TresorState>, bool> filter)
        {
            if (!IsLoaded)
            {
                return;
            }

            var rvm = DataContext as RecentsViewModel;
            if (rvm == null)
            {
                return;
            }

            foreach (var sel in rvm.TresorList)
            {
                if (filter == null || filter(sel.Tresor))
                {
                    sel.IsSelected = toChange;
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

            // After the category handlers have run, this pass also selects entries that match no
            // category.
            changeAllTresorsTo(true, null);
        }

        private void pinnedCheckbox_Checked(object sender, RoutedEventArgs e)
        {
            changeAllTresorsTo(true, tres => tres.Proto.IsPinned);
        }

        private void pinnedCheckbox_Unchecked(object sender, RoutedEventArgs e)
        {
            // A pinned entry stays selected if it is your own while "my" is checked, if it is
            // shared while "shared" is checked, or if it syncs while "synced" is checked. For
            // example, a pinned shared entry without sync, with "shared" unchecked, is deselected.
            changeAllTresorsTo(false,
                tres =>
                    tres.Proto.IsPinned &&
                    !((tres.YourTresor() && myTresorsCheckbox.IsChecked == true) ||
                      (!tres.YourTresor() && sharedTresorsCheckbox.IsChecked == true) ||
                      (tres.Proto.SyncIsOn() && syncedTresorsCheckbox.IsChecked==true)));
        }

        private void myTresorsCheckbox_Checked(object sender, RoutedEventArgs e)
        {
            changeAllTresorsTo(true, tres => tres.YourTresor());
        }

        private void myTresorsCheckbox_Unchecked(object sender, RoutedEventArgs e)
        {
            // The shared box is not consulted here, because an entry of your own never counts as
            // shared.
            changeAllTresorsTo(false,
                tres =>
                    tres.YourTresor() && 
                    !((tres.Proto.IsPinned && pinnedCheckbox.IsChecked == true ) ||
                    (tres.Proto.SyncIsOn() && syncedTresorsCheckbox.IsChecked==true)));
        }

        private void sharedTresorsCheckbox_Checked(object sender, RoutedEventArgs e)
        {
            // Shared means any entry for which YourTresor is false.
            changeAllTresorsTo(true, tres => !tres.YourTresor());
        }

        private void sharedTresorsCheckbox_Unchecked(object sender, RoutedEventArgs e)
        {
            changeAllTresorsTo(false,
                tres =>
                    !tres.YourTresor() &&
                    !((tres.Proto.IsPinned && pinnedCheckbox.IsChecked==true) ||
                     (tres.Proto.SyncIsOn() && syncedTresorsCheckbox.IsChecked==true)));
        }

        private void syncedTresorsCheckbox_Checked(object sender, RoutedEventArgs e)
        {
            changeAllTresorsTo(true, tres => tres.Proto.SyncIsOn());
        }

        private void syncedTresorsCheckbox_Unchecked(object sender, RoutedEventArgs e)
        {
            // A synced entry stays selected while any of the other three boxes still covers it.
            changeAllTresorsTo(false,
                tres =>
                    tres.Proto.SyncIsOn() &&
                    !((tres.Proto.IsPinned && pinnedCheckbox.IsChecked==true) ||
                     (tres.YourTresor() && myTresorsCheckbox.IsChecked==true) ||
                     (!tres.YourTresor() && sharedTresorsCheckbox.IsChecked==true)));
        }

        public void ScrollToTop()
        {
            // Resets the inner scroller.
            mainScroller.ScrollToTop();
        }
    }
}
