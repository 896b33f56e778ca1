/*
 * Toolbar code-behind that exposes two bindable dependency properties and opens button context
 * menus on a left click. Each size change of the main grid recomputes `SpaceWidth` as the width
 * left after the fixed controls, clamped at zero.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WinGuiV5.Controls;

namespace WinGuiV5.View.Components
{
    public partial class CloudBrowserToolbar
    {
        public static readonly DependencyProperty SpaceWidthProperty =
            DependencyProperty.Register("SpaceWidth", typeof (double), typeof (CloudBrowserToolbar), new UIPropertyMetadata(0.0));

        public double SpaceWidth
        {
            get { return (double) GetValue(SpaceWidthProperty); }
            set { SetValue(SpaceWidthProperty, value); }
        }

        public static readonly DependencyProperty IsStrippedVersionProperty =
            DependencyProperty.Register("IsStrippedVersion", typeof(bool), typeof(CloudBrowserToolbar), new PropertyMetadata(default(bool)));

        public bool IsStrippedVersion
        {
            get { return (bool) GetValue(IsStrippedVersionProperty); }
            set { SetValue(IsStrippedVersionProperty, value); }
        }

        public CloudBrowserToolbar()
        {
            InitializeComponent();
        }

        private void ContextMenuButton_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var button = sender as HoverButton;
            if (button == null || button.ContextMenu == null)
            {
                return;
            }

            // Copies the button's DataContext onto the menu so bindings inside it resolve against
            // the button's data. Marking the event handled stops it from bubbling further.
            button.ContextMenu.DataContext = button.DataContext;
            button.ContextMenu.IsOpen = true;
            e.Handled = true;
        }

        private void MainGrid_OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Subtracts the left grid, the three toggles with their margins, a fixed 270 and the
            // search box margins. For example, 1000 − 300 − 120 − 270 − 20 gives 290. A negative
            // result becomes 0.
            double spaceWidth =
                ActualWidth -
                LeftGrid.ActualWidth -
                TrashCheckBox.ActualWidth - TrashCheckBox.Margin.Left - TrashCheckBox.Margin.Right -
                ListViewToggle.ActualWidth - ListViewToggle.Margin.Left - ListViewToggle.Margin.Right -
                GridViewToggle.ActualWidth - GridViewToggle.Margin.Left - GridViewToggle.Margin.Right -
                270 -
                SearchBox.Margin.Left - SearchBox.Margin.Right;
            spaceWidth = spaceWidth < 0 ? 0 : spaceWidth;
            SpaceWidth = spaceWidth;
        }
    }
}
