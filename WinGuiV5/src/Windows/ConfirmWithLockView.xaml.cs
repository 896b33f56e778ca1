/*
 * Code-behind for a confirmation view with four radio buttons, whose Checked handlers keep at most
 * one of them checked by clearing the other three in code. The VM property gives typed access to
 * the view model set as DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Windows
{
    /// <summary>
    /// Interaction logic for ConfirmWithLockView.xaml
    /// </summary>
    public partial class ConfirmWithLockView : UserControl
    {
        public ConfirmWithLockView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Setting IsChecked to false raises Unchecked rather than Checked, so clearing the others
        /// does not re-enter these handlers. For example, checking button 3 clears buttons 1, 2 and
        /// 4.
        /// </summary>
        private void RadioButton1_Checked(object sender, RoutedEventArgs e)
        {
            radioButton2.IsChecked = false;
            radioButton3.IsChecked = false;
            radioButton4.IsChecked = false;
        }

        private void RadioButton2_Checked(object sender, RoutedEventArgs e)
        {
            radioButton1.IsChecked = false;
            radioButton3.IsChecked = false;
            radioButton4.IsChecked = false;
        }

        private void RadioButton3_Checked(object sender, RoutedEventArgs e)
        {
            radioButton1.IsChecked = false;
            radioButton2.IsChecked = false;
            radioButton4.IsChecked = false;
        }

        private void RadioButton4_Checked(object sender, RoutedEventArgs e)
        {
            radioButton1.IsChecked = false;
            radioButton2.IsChecked = false;
            radioButton3.IsChecked = false;
        }

        /// <summary>
        /// Null when DataContext is not a ConfirmWithLockViewModel.
        /// </summary>
        public ConfirmWithLockViewModel VM => DataContext as ConfirmWithLockViewModel;
    }
}
