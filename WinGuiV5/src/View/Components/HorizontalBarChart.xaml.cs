/*
 * Sizes the rows of a horizontal bar chart by how many chart items its view model holds. When the
 * data context changes, the control counts the items and writes a row height and a top margin into
 * two dependency properties. More items give smaller rows, between bounds set for up to 5 items
 * and for more than 30. Any data context that is not a HorizontalBarChartViewModel gets the
 * one-row sizing.
 */
using System.Windows;
using System.Windows.Controls;
using WinGuiV5.ViewModel.Share;

namespace WinGuiV5.View.Components
{
    /// <summary>
    /// Interaction logic for HorizontalBarChart.xaml
    /// </summary>
    public partial class HorizontalBarChart : UserControl
    {
        public HorizontalBarChart()
        {
            InitializeComponent();
        }

        public double ListItemHeight
        {
            get { return (double)GetValue(ListItemHeightProperty); }
            set { SetValue(ListItemHeightProperty, value); }
        }

        public static readonly DependencyProperty ListItemHeightProperty =
            DependencyProperty.Register("ListItemHeight", typeof(double), typeof(HorizontalBarChart), new PropertyMetadata(20.0));

        public Thickness ListItemMargin
        {
            get { return (Thickness)GetValue(ListItemMarginProperty); }
            set { SetValue(ListItemMarginProperty, value); }
        }

        public static readonly DependencyProperty ListItemMarginProperty =
            DependencyProperty.Register("ListItemMargin", typeof(Thickness), typeof(HorizontalBarChart), new PropertyMetadata(new Thickness(0, 8, 0, 0)));

        private void HorizontalBarChart_OnDataContextChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            var viewModel = DataContext as HorizontalBarChartViewModel;
            if (viewModel == null)
            {
                // Null or another type of data context is sized as a single row, which gives
                // height 20 and top margin 8.
                ListItemHeight = GetRowHeight(1);
                ListItemMargin = GetRowMargin(1);
                return;
            }

            // The count is read once, so items added to ChartItems later do not resize the rows
            // until the data context changes again.
            var systemBarCount = viewModel.ChartItems.Count;
            this.ListItemHeight = GetRowHeight(systemBarCount);
            this.ListItemMargin = GetRowMargin(systemBarCount);
        }

        private static double GetRowHeight(int count)
        {
            if (count <= 5) { return 20; }
            if (count > 30) { return 10; }
            // Height falls linearly between the bounds. 12 items give 20 - 4 = 16, and 30 items
            // give exactly 10, which matches the value used above 30.
            return 20 - count / 3.0;
        }

        private static Thickness GetRowMargin(int count)
        {
            if (count <= 5) { return new Thickness(0, 8, 0, 0); }
            if (count > 30) { return new Thickness(0, 4, 0, 0); }
            // The margin shrinks linearly. 15 items give 8 - 2 = 6, and 30 items give 4, which
            // matches the value used above 30.
            var size = 8 - count / 30.0 * 4;

            return new Thickness(0, size, 0, 0);
        }
    }
}
