/*
 * Code-behind for the cloud browser toolbar. It opens the context menu attached to a HoverButton
 * on a left-button release or on Return or Space. It also keeps SpaceWidth equal to the toolbar
 * width left over after its fixed controls, recomputing it whenever the main grid or the left grid
 * resizes, since a change in either one changes the result.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.Utilities;

namespace WinGuiV5.View.Components
{
    public partial class CloudBrowserToolbar : UserControl
    {
        /// <summary>
        /// Leftover toolbar width computed by UpdateSpaceWidth; it is never negative and is 0 by
        /// default.
        /// </summary>
        public double SpaceWidth
        {
            get { return (double)GetValue(SpaceWidthProperty); }
            set { SetValue(SpaceWidthProperty, value); }
        }

        public static readonly DependencyProperty SpaceWidthProperty =
            DependencyProperty.Register("SpaceWidth", typeof(double),
                typeof(CloudBrowserToolbar), new PropertyMetadata(0.0));

        /// <summary>
        /// Bindable flag, false by default.
        /// </summary>
        public bool IsStrippedVersion
        {
            get { return (bool)GetValue(IsStrippedVersionProperty); }
            set { SetValue(IsStrippedVersionProperty, value); }
        }

        public static readonly DependencyProperty IsStrippedVersionProperty =
            DependencyProperty.Register("IsStrippedVersion", typeof(bool),
                typeof(CloudBrowserToolbar), new PropertyMetadata(false));

        public CloudBrowserToolbar()
        {
            InitializeComponent();
            // The HoverButton's inner Button marks the left release handled, so the menu handler takes handled events too.
            GroupByButton.AddHandler(MouseLeftButtonUpEvent, new MouseButtonEventHandler(ContextMenuButton_MouseLeftButtonUp), true);
        }

        public void OpenButtonContextMenu(object sender, InputEventArgs e)
        {
            var button = sender as WinGuiV5.Controls.HoverButton;
            if (button == null || button.ContextMenu == null)
            {
                return;
            }
            // A ContextMenu is shown in its own popup and does not inherit the button's
            // DataContext, so the DataContext is copied over before opening.
            button.ContextMenu.DataContext = button.DataContext;
            button.ContextMenu.IsOpen = true;
            // When the menu is opened from the keyboard, focus moves to the first entry, which
            // must be a MenuItem for the cast, so arrow keys work in the menu at once.
            if (e is KeyEventArgs)
            {
                ((MenuItem)button.ContextMenu.Items[0]).Focus();
            }
            // Marking the event handled stops the click or key from also reaching later handlers
            // on the route.
            e.Handled = true;
        }

        private void ContextMenuButton_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            OpenButtonContextMenu(sender, e);
        }

        private void ContextMenuButton_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Return and Space open the menu the same way a click does; other keys pass through
            // untouched.
            if (e.Key == Key.Return || e.Key == Key.Space)
            {
                OpenButtonContextMenu(sender, e);
            }
        }

        private void UpdateSpaceWidth()
        {
            // Example: a toolbar 1000 wide, a LeftGrid 400 wide, three controls each 30 wide with
            // 5+5 margins (120 in total), the fixed 270 and SearchBox margins of 10+10 give
            // 1000-400-120-270-20 = 190.
            double spaceWidth = ActualWidth
                               - LeftGrid.ActualWidth
                               - TrashCheckBox.ActualWidth
                               - TrashCheckBox.Margin.Left
                               - TrashCheckBox.Margin.Right
                               - ListViewToggle.ActualWidth
                               - ListViewToggle.Margin.Left
                               - ListViewToggle.Margin.Right
                               - GridViewToggle.ActualWidth
                               - GridViewToggle.Margin.Left
                               - GridViewToggle.Margin.Right
                               - 270
                               - SearchBox.Margin.Left
                               - SearchBox.Margin.Right;

            // Clamped so that a toolbar narrower than its fixed parts yields 0 rather than a
            // negative width.
            if (spaceWidth < 0)
            {
                spaceWidth = 0;
            }
            SpaceWidth = spaceWidth;
        }

        private void MainGrid_OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            ErrorHandlerUtils.HandleExceptions(UpdateSpaceWidth);
        }

        private void LeftGrid_OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            ErrorHandlerUtils.HandleExceptions(UpdateSpaceWidth);
        }
    }
}
