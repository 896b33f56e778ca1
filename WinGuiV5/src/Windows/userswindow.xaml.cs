/*
 * Code-behind for the users list page: it wires list and window events to a UsersViewModel taken
 * from DataContext and keeps the column header in line with the list. Loaded subscribes to the
 * list's item collection, and every item change or list resize starts UpdateHeaderAsync, which
 * pads the header when the list shows a vertical scrollbar. Sort toggles in the header, letter
 * keys, clicks on a row's text box and clicks on the empty view are all forwarded to the view
 * model. Mouse-wheel input is re-raised on the list's inner ScrollViewer. Clicks outside the
 * search box move focus off its text box.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Controls;
using WinGuiV5.Converters;
using WinGuiV5.Model;
using WinGuiV5.Services;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.View;
using WinGuiV5.ViewModel;
using ViewBase = WinGuiV5.View.ViewBase;

namespace WinGuiV5.Windows
{
    public partial class UsersWindow : ViewBase
    {
        private readonly INavigationService _navigationService;
        public UsersViewModel VM => DataContext as UsersViewModel;
        /// <summary>
        /// Reentrancy guard for UpdateHeaderAsync: true while a header update is waiting or
        /// running, so overlapping requests return at once.
        /// </summary>
        private bool aggr;

        public UsersWindow()
        {
            InitializeComponent();
            _navigationService = SimpleIoc.Default.GetInstance<INavigationService>();
            Loaded += UsersWindow_Loaded;
            Unloaded += UsersWindow_Unloaded;
            // Marks the page as a sub-page and gives it a fresh UsersModel; both members come from
            // ViewBase.
            IsSubPage = true;
            Model = new UsersModel();
        }

        private void UsersWindow_Loaded(object sender, RoutedEventArgs e)
        {
            ((INotifyCollectionChanged)UsersListBox.Items).CollectionChanged += UsersWindow_CollectionChanged;
            Focus();
            Keyboard.Focus(this);
        }

        private void UsersWindow_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Starts the header update without awaiting it. With the aggr guard, a burst of item
            // changes within the 230 ms wait leads to a single measurement.
            TaskUtilities.FireAndForgetQuietAsync(UpdateHeaderAsync(UsersListBox));
        }

        private void UsersWindow_Unloaded(object sender, RoutedEventArgs e)
        {
            Loaded -= UsersWindow_Loaded;
            Unloaded -= UsersWindow_Unloaded;
            // Any exception while detaching the collection handler is swallowed so that Unloaded
            // never throws from here.
            try
            {
                ((INotifyCollectionChanged)UsersListBox.Items).CollectionChanged -= UsersWindow_CollectionChanged;
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Marks the wheel event handled and raises a new MouseWheel event with the same device,
        /// timestamp and delta on the ScrollViewer inside UsersListBox, so the wheel drives the
        /// list's scroller directly.
        /// </summary>
        private void ListBox_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            e.Handled = true;
            var eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta)
            {
                RoutedEvent = MouseWheelEvent,
                Source = sender
            };

            if (UsersListBox.GetDescendantByType(typeof(ScrollViewer)) is ScrollViewer parent)
                parent.RaiseEvent(eventArg);
        }

        /// <summary>
        /// Acts only while the search box's text box holds keyboard focus: it hit-tests the click
        /// point and walks up the visual tree looking for a ZenlavoSearchBox.
        /// </summary>
        private void _this_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            var focusableTextbox = contactSearchBox.ContentTextBox;

            if (focusableTextbox.IsFocused && focusableTextbox.IsKeyboardFocusWithin)
            {
                // With a MainWindowViewModel data context that does not have all tresors selected,
                // the click is left alone and focus stays in the text box.
                if (DataContext is MainWindowViewModel && !(DataContext as MainWindowViewModel).AllTresorsSelected)
                {
                    // Optimalization
                    return;
                }
                var hitTestResult = VisualTreeHelper.HitTest(this, e.GetPosition(this));
                DependencyObject dependencyObject = hitTestResult.VisualHit;

                // The walk ends at the first ZenlavoSearchBox ancestor, or at null once it passes
                // the visual root, which means the click landed outside any search box.
                while (!(dependencyObject is ZenlavoSearchBox))
                {
                    if (dependencyObject == null)
                    {
                        break;
                    }
                    dependencyObject = VisualTreeHelper.GetParent(dependencyObject);
                }

                if (dependencyObject == null)
                {
                    //the click was outside of the search textfield, maintain the focus outside of the textField
                    var dependencyObjectToFocus = focusableTextbox.Parent as FrameworkElement;
                    // Climbs the logical parents of the text box to the nearest focusable
                    // FrameworkElement. If none exists, the scope's focused element is set to
                    // null.
                    while (dependencyObjectToFocus != null && !dependencyObjectToFocus.Focusable)
                    {

                        dependencyObjectToFocus = dependencyObjectToFocus.Parent as FrameworkElement;
                    }

                    FocusManager.SetFocusedElement(FocusManager.GetFocusScope(focusableTextbox), dependencyObjectToFocus);
                }
            }
        }

        /// <summary>
        /// Same redirection as ListBox_PreviewMouseWheel, so wheel input handled here also scrolls
        /// the users list.
        /// </summary>
        private void this_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            e.Handled = true;
            var eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta)
            {
                RoutedEvent = MouseWheelEvent,
                Source = sender
            };

            if (UsersListBox.GetDescendantByType(typeof(ScrollViewer)) is ScrollViewer parent)
                parent.RaiseEvent(eventArg);
        }

        private void UsersListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clears the highlight on each user that leaves the selection; newly selected users
            // are not touched here.
            foreach (var v in e.RemovedItems)
            {
                if (v is UserViewModel pp)
                    pp.IsHighlighted = false;
            }
        }

        private void nameHeader_IsIncreasingChanged(object sender, TriBoolChangedEventArgs arg)
        {
            ChangeSortingMode(UserSortTpye.name, arg.NewValue);
        }

        private void emailHeader_IsIncreasingChanged(object sender, TriBoolChangedEventArgs arg)
        {
            ChangeSortingMode(UserSortTpye.email, arg.NewValue);
        }

        private void sharedHeader_IsIncreasingChanged(object sender, TriBoolChangedEventArgs arg)
        {
            ChangeSortingMode(UserSortTpye.tresors, arg.NewValue);
        }

        /// <summary>
        /// All three header handlers funnel here. The null-conditional call makes the sort toggles
        /// do nothing when the data context is not a UsersViewModel.
        /// </summary>
        private void ChangeSortingMode(UserSortTpye mode, TriBool newValue)
        {
            (DataContext as UsersViewModel)
                ?.ChangeSortingMode(mode, newValue, true);
        }
        
        private void UsersListBox_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            TaskUtilities.FireAndForgetQuietAsync(UpdateHeaderAsync(sender as ListBox));
        }

        private async Task UpdateHeaderAsync(ListBox lb)
        {
            if (aggr)
                return;

            aggr = true;

            // The wait lets the list finish its layout before the scrollbar state is read.
            await Task.Delay(230);

            try
            {
                // The ScrollViewer is reached by position in the ListBox template: the first child
                // is a Border, and its first child is the ScrollViewer. If the template differs,
                // the cast throws and the update is skipped without notice. A visible vertical
                // scrollbar gives the header a 15-unit right margin so its columns stay above the
                // rows.
                bool yScroll = ((ScrollViewer)VisualTreeHelper.GetChild(
                        (Border)VisualTreeHelper.GetChild(lb, 0), 0)).ComputedVerticalScrollBarVisibility
                    == Visibility.Visible;

                if (yScroll)
                    headerGrid.Margin = new Thickness(0, 1, 15, 0);
                else
                    headerGrid.Margin = new Thickness(0, 1, 0, 0);
            }
            catch
            {
                // ignored
            }
            finally
            {
                // Reset in finally so that a failed measurement does not block later updates.
                aggr = false;
            }
        }

        private void Main_OnKeyDown(object sender, KeyEventArgs e)
        {
            // Only the keys A to Z get past this check, which is why Ctrl+F can still be tested
            // below.
            if (e.Key < Key.A || e.Key > Key.Z)
                return;

            var people = DataContext as UsersViewModel;

            if (people == null)
                return;

            if (e.Key == Key.F && (Keyboard.Modifiers & ModifierKeys.Control) != 0)
            {
                contactSearchBox.Expand();
                return;
            }

            Func<UserViewModel, bool> check;

            // Matches on email while the list is sorted by email, either way. Otherwise, including
            // unsorted, it matches on name.
            if (people.EmailSort != TriBool.Undefined)
                check = x => x.Email.StartsWith(e.Key.ToString(), StringComparison.CurrentCultureIgnoreCase);
            else
                check = x => x.Name.StartsWith(e.Key.ToString(), StringComparison.CurrentCultureIgnoreCase);

            // Example: pressing J while EmailSort is Undefined targets the first user in Users
            // order whose Name starts with "J" or "j". First throws InvalidOperationException when
            // nothing matches; target then stays null and the handler ends.
            try
            {
                UserViewModel target = null;
                try
                {
                    target = people.Users.First(t => check(t));
                }
                catch (InvalidOperationException)
                {
                }

                if (target == null)
                    return;

                // Layout is refreshed first so that ScrollIntoView works against the current items
                // before the match becomes SelectedUser.
                UsersListBox.UpdateLayout();
                UsersListBox.ScrollIntoView(target);
                people.SelectedUser = target;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Makes the user bound to the clicked text box the view model's SelectedUser.
        /// </summary>
        private void TextBox_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var tb = sender as System.Windows.Controls.TextBox;
            var user = tb?.DataContext as UserViewModel;
            if (user != null)
            {
                var usersVM = DataContext as UsersViewModel;
                if (usersVM != null)
                    usersVM.SelectedUser = user;
            }
        }

        /// <summary>
        /// Clicking the empty view runs the OpenTresorsTab command with no parameter.
        /// </summary>
        private void EmptyView_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            (DataContext as UsersViewModel)?.OpenTresorsTab.Execute(null);
        }
    }
}
