/*
 * A dialog window that can be dragged by its grid and closes with a result: one button sets
 * DialogResult false, the other runs the view model's UpgradeCommand when IsUpgradableOkay and
 * then sets DialogResult true. When the window is shown with ShowDialog, setting DialogResult
 * closes it and returns that value to the caller.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Windows
{
    /// <summary>
    /// Interaction logic for EncryptedErrorMessage.xaml
    /// </summary>
    public partial class EncryptedErrorMessage : Window
    {
        public EncryptedErrorMessage()
        {
            InitializeComponent();
        }

        private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
                try
                {
                    // DragMove throws InvalidOperationException if the left button is no longer
                    // pressed, and that case is ignored.
                    this.DragMove();
                }
                catch (InvalidOperationException) { }
        }
        private void Button_Click(object sender, RoutedEventArgs e) { this.DialogResult = false; }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            var viewModel = this.DataContext as EncryptedErrorMessageViewModel;
            if (viewModel == null)
            {
                DialogResult = true;
                return;
            }
            try
            {
                if (viewModel.IsUpgradableOkay)
                { 
                    viewModel.UpgradeCommand.Execute(this);
                }
            }
            finally
            {
                // The finally block sets DialogResult true even if UpgradeCommand throws, though
                // the exception still propagates to the caller.
                DialogResult = true;
            }
        }
    }
}
