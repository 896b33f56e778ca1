/*
 * UserControl that shows a sortable list of users with a collapsible search box. On Loaded it
 * subscribes to the main window's preview key and mouse events and to the list's item changes. On
 * Unloaded it removes those subscriptions along with its own Loaded and Unloaded handlers. Ctrl+F
 * expands the search box, and clicks outside it move focus away from its text box. Header sort
 * changes go to UsersViewModel, letter keys jump to the first matching user, and the header margin
 * follows the list's vertical scroll bar. Expanding and collapsing the search box animates the
 * contacts label's width, opacity and margin.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using WinGuiV5.Controls;
using WinGuiV5.Converters;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Windows
{
    /// <summary>
    ///     Interaction logic for UsersWindow.xaml
    /// </summary>
    public partial class UsersWindow : UserControl
    {
        /// <summary>
        /// Set on the first Expanded event, once the label's natural width and margin have been
        /// captured, so later animations cannot overwrite those values.
        /// </summary>
        private bool contactsWidthSet;
        /// <summary>
        /// Fallback width and margin, used if the box collapses before any expansion has captured
        /// the real values.
        /// </summary>
        private double contactsWidth = 50;
        private Thickness contactsMargin = new Thickness(19, 0, 30, 0);

        public UsersWindow()
        {
            InitializeComponent();

            Loaded += UsersWindow_Loaded;
            Unloaded += UsersWindow_Unloaded;
        }

        void UsersWindow_Loaded(object sender, RoutedEventArgs e)
        {
            if (App.Current != null && App.Current.MainWindow != null)
            {
                // Handlers on the main window see key and mouse input anywhere in the window, not
                // only inside this control, and the window holds delegates to this control until
                // Unloaded removes them.
                App.Current.MainWindow.PreviewKeyDown += wnd_PreviewKeyDown;
                App.Current.MainWindow.PreviewMouseDown += wnd_PreviewMouseDown;
            }

            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_ContactsTabItem, false);

            // Setting Width, MinWidth and MaxWidth to the same value fixes the search grid at
            // exactly MainWindow.szentWidth.
            searchFieldGrid.Width = MainWindow.szentWidth;
            searchFieldGrid.MinWidth = MainWindow.szentWidth;
            searchFieldGrid.MaxWidth = MainWindow.szentWidth;
            ((INotifyCollectionChanged)UsersListBox.Items).CollectionChanged += UsersWindow_CollectionChanged;

            Focus();
            Keyboard.Focus(this);
        }

        void UsersWindow_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any add, remove or reset of list items can show or hide the scroll bar, so the
            // header margin is checked again.
            updateHeader(UsersListBox);
        }

        void UsersWindow_Unloaded(object sender, RoutedEventArgs e)
        {
            if (App.Current != null && App.Current.MainWindow != null)
            {
                App.Current.MainWindow.PreviewKeyDown -= wnd_PreviewKeyDown;
                App.Current.MainWindow.PreviewMouseDown -= wnd_PreviewMouseDown;
            }

            // Once these are removed, loading this same instance again does not rerun
            // UsersWindow_Loaded, so the window subscriptions are not restored.
            Loaded -= UsersWindow_Loaded;
            Unloaded -= UsersWindow_Unloaded;

            // Any exception thrown while unsubscribing from the item collection is ignored.
            try
            {
                ((INotifyCollectionChanged)UsersListBox.Items).CollectionChanged -= UsersWindow_CollectionChanged;
            }
            catch
            {
            }
        }

        void wnd_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.F) return;
            // Only Ctrl+F, with either Ctrl key held, passes these checks.
            if (!Keyboard.IsKeyDown(Key.LeftCtrl) && !Keyboard.IsKeyDown(Key.RightCtrl)) return;

            contactSearchBox.Expand();
            if (!string.IsNullOrEmpty(contactSearchBox.ContentTextBox.Text))
            {
                // Existing search text is selected so the next keystrokes replace it.
                contactSearchBox.ContentTextBox.SelectAll();
            }
            // Marking the event handled stops it from reaching other handlers after this preview.
            e.Handled = true;
        }

        void wnd_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            var focusableTextbox = contactSearchBox.ContentTextBox;

            // Acts only while the search text box holds both focus and keyboard focus.
            if (!focusableTextbox.IsFocused || !focusableTextbox.IsKeyboardFocusWithin)
            {
                return;
            }

            // Hit-tests in this control's coordinates. A click outside the control gives a null
            // result, and that is handled below as a click outside the search box.
            var hitTestResult = VisualTreeHelper.HitTest(this, e.GetPosition(this));
            DependencyObject dependencyObject = null;
            if (hitTestResult != null)
            {
                dependencyObject = hitTestResult.VisualHit;
                // Walks up from the clicked visual; reaching null means the click landed outside
                // any ZenlavoSearchBox.
                while (!(dependencyObject is ZenlavoSearchBox))
                {
                    if (dependencyObject == null)
                    {
                        break;
                    }

                    dependencyObject = VisualTreeHelper.GetParent(dependencyObject);
                }
            }

            // Null means the hit test found nothing, or no ZenlavoSearchBox was among the clicked
            // visual's ancestors.
            if (dependencyObject == null)
            {
                //the click was outside of the search textfield, maintain the focus outside of the textField
                var dependencyObjectToFocus = focusableTextbox.Parent as FrameworkElement;
                // Climbs logical parents from the text box to the first Focusable
                // FrameworkElement.
                while (dependencyObjectToFocus != null && !dependencyObjectToFocus.Focusable)
                {
                    dependencyObjectToFocus = dependencyObjectToFocus.Parent as FrameworkElement;
                }

                // Giving that ancestor logical focus in the text box's focus scope takes focus
                // away from the search text box.
                FocusManager.SetFocusedElement(FocusManager.GetFocusScope(focusableTextbox), dependencyObjectToFocus);
            }
        }

        private void ListBox_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // The original wheel event is consumed and a copy is raised on the list's inner
            // ScrollViewer, so the wheel scrolls the list. If GetDescendantByType finds no
            // ScrollViewer, nothing scrolls.
            e.Handled = true;
            MouseWheelEventArgs wheelChanged = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta)
            {
                RoutedEvent = MouseWheelEvent,
                Source = sender
            };

            ScrollViewer scrollViewer = UsersListBox.GetDescendantByType(typeof(ScrollViewer)) as ScrollViewer;
            scrollViewer?.RaiseEvent(wheelChanged);
        }

        private void this_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Same forwarding as ListBox_PreviewMouseWheel, for wheel events anywhere on this
            // control.
            e.Handled = true;
            MouseWheelEventArgs wheelChanged = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta)
            {
                RoutedEvent = MouseWheelEvent,
                Source = sender
            };

            ScrollViewer scrollViewer = UsersListBox.GetDescendantByType(typeof(ScrollViewer)) as ScrollViewer;
            scrollViewer?.RaiseEvent(wheelChanged);
        }

        private void UsersListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only deselected users lose IsHighlighted, and newly selected ones are left
            // unchanged.
            foreach (var item in e.RemovedItems)
            {
                UserViewModel vm = item as UserViewModel;
                if (vm != null)
                {
                    vm.IsHighlighted = false;
                }
            }
        }

        private void nameHeader_IsIncreasingChanged(object sender, TriBoolChangedEventArgs arg)
        {
            // Each header handler passes its new TriBool state to changeSortingMode with its own
            // sort field.
            changeSortingMode(UserSortTpye.name, arg.NewValue);
        }

        private void emailHeader_IsIncreasingChanged(object sender, TriBoolChangedEventArgs arg)
        {
            changeSortingMode(UserSortTpye.email, arg.NewValue);
        }

        private void sharedHeader_IsIncreasingChanged(object sender, TriBoolChangedEventArgs arg)
        {
            changeSortingMode(UserSortTpye.tresors, arg.NewValue);
        }

        private void changeSortingMode(UserSortTpye mode, TriBool newValue)
        {
            // Does nothing unless DataContext is a UsersViewModel.
            UsersViewModel dc = DataContext as UsersViewModel;
            if (dc != null)
            {
                dc.ChangeSortingMode(mode, newValue, true);
            }
        }

        private void _this_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            var focusableTextbox = contactSearchBox.ContentTextBox;

            if (focusableTextbox.IsFocused && focusableTextbox.IsKeyboardFocusWithin)
            {
                // When DataContext is a MainWindowViewModel with AllTresorsSelected false, this
                // returns and leaves focus in the search box.
                if (DataContext is MainWindowViewModel && !(DataContext as MainWindowViewModel).AllTresorsSelected)
                {
                    // Optimalization
                    return;
                }
                var hitTestResult = VisualTreeHelper.HitTest(this, e.GetPosition(this));
                DependencyObject dependencyObject = hitTestResult.VisualHit;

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
                    while (dependencyObjectToFocus != null && !dependencyObjectToFocus.Focusable)
                    {

                        dependencyObjectToFocus = dependencyObjectToFocus.Parent as FrameworkElement;
                    }

                    FocusManager.SetFocusedElement(FocusManager.GetFocusScope(focusableTextbox), dependencyObjectToFocus);
                }
            }
        }

        private void contactSearchBox_Expanded(object sender, EventArgs e)
        {
            ZenlavoSearchBox searchBox = sender as ZenlavoSearchBox;
            // The label's width and margin are captured only on the first expansion, before any
            // animation has changed them.
            if (!contactsWidthSet)
            {
                contactsWidth = contactsText.ActualWidth;
                contactsWidthSet = true;
                contactsMargin = contactsText.Margin;
            }

            // Stops when the sender is an ZenlavoSearchBox that is not expanded, so a programmatic
            // collapse that raises this event does not shrink the label.
            if (!searchBox?.IsExpanded ?? false)
            {
                return; //when a programatic collapse line the setting the topmatch empty setter's callback is called we should not mess up the layout.
            }

            // Width shrinks from the captured width to 0 over 200 ms, and HoldEnd keeps it at 0
            // afterwards.
            DoubleAnimation contactsTextWidthAnimation = new DoubleAnimation(contactsWidth, 0, new Duration(TimeSpan.FromMilliseconds(200)), FillBehavior.HoldEnd);
            contactsTextWidthAnimation.EasingFunction = new CircleEase { EasingMode = EasingMode.EaseOut };
            contactsText.BeginAnimation(FrameworkElement.WidthProperty, contactsTextWidthAnimation);

            // Opacity fades out in 100 ms, half the width animation's time, so the label is
            // invisible before it has finished shrinking.
            DoubleAnimation contactsHideAnimation = new DoubleAnimation(1, 0, new Duration(TimeSpan.FromMilliseconds(100)), FillBehavior.HoldEnd);
            contactsText.BeginAnimation(OpacityProperty, contactsHideAnimation);

            // With the default margin, the right margin goes from 30 to -9 over 200 ms, while the
            // left margin stays at 19.
            ThicknessAnimation contactsMarginAnimation = new ThicknessAnimation(contactsMargin, new Thickness(19, 0, -9, 0),
                new Duration(TimeSpan.FromMilliseconds(200)), FillBehavior.HoldEnd);
            contactsText.BeginAnimation(FrameworkElement.MarginProperty, contactsMarginAnimation);
        }

        private void contactSearchBox_Collapsed(object sender, EventArgs e)
        {
            ZenlavoSearchBox searchBox = sender as ZenlavoSearchBox;
            // As in the expand handler, the animations run only if the sender is not a
            // ZenlavoSearchBox, or if it still reports IsExpanded true when this event arrives.
            if (!searchBox?.IsExpanded ?? false)
            {
                return;
            }
            // Width grows back from 0 to the captured width over 200 ms.
            DoubleAnimation contactsTextWidthAnimation = new DoubleAnimation(0, contactsWidth, new Duration(TimeSpan.FromMilliseconds(200)));
            contactsTextWidthAnimation.EasingFunction = new CircleEase { EasingMode = EasingMode.EaseOut };
            contactsText.BeginAnimation(FrameworkElement.WidthProperty, contactsTextWidthAnimation);

            DoubleAnimation contactsHideAnimation = new DoubleAnimation(0, 1, new Duration(TimeSpan.FromMilliseconds(650)), FillBehavior.HoldEnd);
            // The 650 ms fade-in starts at 200 ms, when the width and margin animations end.
            contactsHideAnimation.BeginTime = TimeSpan.FromMilliseconds(200);
            contactsText.BeginAnimation(OpacityProperty, contactsHideAnimation);

            // The margin returns from a right margin of -9 to the captured margin.
            ThicknessAnimation contactsMarginAnimation = new ThicknessAnimation(new Thickness(19, 0, -9, 0), contactsMargin,
                new Duration(TimeSpan.FromMilliseconds(200)), FillBehavior.HoldEnd);
            contactsText.BeginAnimation(FrameworkElement.MarginProperty, contactsMarginAnimation);
        }

        private void UsersListBox_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            var lb = sender as ListBox;
            updateHeader(lb);
        }

        /// <summary>
        /// True while updateHeader is waiting or running. Calls made meanwhile return at once, so a
        /// burst of changes gives one check per 230 ms window.
        /// </summary>
        private bool aggr = false;

        private async void updateHeader(ListBox lb)
        {
            if (aggr) return;
            aggr = true;
            // The check runs 230 ms after the triggering change instead of inside the event.
            await Task.Delay(230);

            try
            {
                // Reads the list template's first child Border and that Border's first child
                // ScrollViewer. If the template has another shape, the cast or lookup throws, the
                // catch swallows it, and the margin stays as it was.
                if (((ScrollViewer)VisualTreeHelper.GetChild((Border)VisualTreeHelper.GetChild(lb, 0), 0)).ComputedVerticalScrollBarVisibility == Visibility.Visible)
                {
                    // A right margin of 15 while the vertical scroll bar is visible, and 0
                    // otherwise.
                    headerGrid.Margin = new Thickness(0, 1, 15, 0);
                }
                else
                {
                    headerGrid.Margin = new Thickness(0, 1, 0, 0);
                }
            }
            catch
            {
            }
            finally
            {
                // The flag is reset even after a swallowed exception, so later changes are still
                // checked.
                aggr = false;
            }
        }


        private void Main_OnKeyDown(object sender, KeyEventArgs e)
        {

            // Key.A through Key.Z are consecutive enum values, so only letter keys get past this
            // check.
            if (e.Key < Key.A || e.Key > Key.Z) return;
            // Letters typed into the search box are not treated as jumps.
            if (contactSearchBox.ContentTextBox.IsFocused) return;


            UsersViewModel vm = DataContext as UsersViewModel;
            if (vm == null) return;

            Func<UserViewModel, bool> check;

            // Matches on email while the list is sorted by email and on name otherwise;
            // Key.ToString() gives the bare letter, e.g. Key.M gives "M".
            if (vm.EmailSort != TriBool.undefined)
            {
                check = x => x.Email.StartsWith(e.Key.ToString(), StringComparison.CurrentCultureIgnoreCase);
            }
            else
            {
                check = x => x.Name.StartsWith(e.Key.ToString(), StringComparison.CurrentCultureIgnoreCase);
            }

            try
            {
                UserViewModel vii = null;
                try
                {
                    // First throws InvalidOperationException when no user matches, and vii then
                    // stays null. For example, pressing M under name sorting picks the first user
                    // in vm.Users order whose Name starts with m or M.
                    vii = vm.Users.First(t => check(t));
                }
                catch (InvalidOperationException)
                {
                }

                if (vii == null) return;

                // Layout is updated before ScrollIntoView so the scroll works from current item
                // positions.
                UsersListBox.UpdateLayout();
                UsersListBox.ScrollIntoView(vii);
                // Any other exception from the search, scroll or selection is swallowed by the
                // outer catch.
                vm.SelectedUser = vii;
            }
            catch
            {
            }
        }

        private void TextBox_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            TextBox box = sender as TextBox;
            // The clicked text box's DataContext is taken as its row's user, and that user becomes
            // SelectedUser on the UsersViewModel.
            var uvm = box?.DataContext as UserViewModel;
            if (uvm != null)
            {
                var x = DataContext as UsersViewModel;
                if (x != null)
                {
                    x.SelectedUser = uvm;
                }
            }
        }
    }
}
