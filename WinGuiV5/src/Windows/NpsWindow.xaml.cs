/*
 * Code-behind for a view that shows, as the user types, how many of 700 characters remain,
 * switching the counter to an alert style at the limit.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Windows
{
    /// <summary>
    /// Interaction logic for NpsWindow.xaml
    /// </summary>
    public partial class NpsWindow : UserControl
    {
        /// <summary>
        /// Null whenever DataContext is not an NpsViewModel.
        /// </summary>
        public NpsViewModel VM => DataContext as NpsViewModel;
        
        public NpsWindow()
        {
            InitializeComponent();
        }
        
        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (sender is TextBox) {
                int charCount = (sender as TextBox).Text.Length;
                // For example, 650 characters show 50; invariant culture keeps the number format
                // independent of locale.
                remainingChars.Text = (700 - charCount).ToString(CultureInfo.InvariantCulture);
                // Only a count of exactly 700 gets the bold white-on-red style; any other count
                // restores the normal one.
                if (charCount == 700) {
                    // A null resource lookup falls back to plain red.
                    remainingChars.Background =
                        ((System.Windows.Media.SolidColorBrush)Application.Current.Resources["ZenlavoRed"]) ??
                        System.Windows.Media.Brushes.Red;
                    remainingChars.FontWeight = FontWeights.Bold;
                    remainingChars.Foreground = System.Windows.Media.Brushes.White;
                } else {
                    remainingChars.Background = System.Windows.Media.Brushes.Transparent;
                    remainingChars.FontWeight = FontWeights.Normal;
                    remainingChars.Foreground =
                        ((System.Windows.Media.SolidColorBrush)Application.Current.Resources["ZenlavoDarkGray"]) ??
                        System.Windows.Media.Brushes.Gray;
                }
            }
        }
    }
}
