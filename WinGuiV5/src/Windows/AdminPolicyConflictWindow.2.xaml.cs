/*
 * Lets the user drag the application's main window by its grid with the left mouse button, and
 * minimize or hide that main window from two title-bar buttons.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WinGuiV5.Controls.Settings;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModels;

namespace WinGuiV5.Windows
{
    /// <summary>
    /// Interaction logic for AdminPolicyConflictWindow.xaml
    /// </summary>
    public partial class AdminPolicyConflictWindow : UserControl
    {
        public AdminPolicyConflictWindow()
        {
            InitializeComponent();
        }

        private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                try
                {
                    // This moves the application's main window, not a window owned by this
                    // control. Catching InvalidOperationException turns a failed drag into a
                    // no-op.
                    Application.Current.MainWindow.DragMove();
                } catch (InvalidOperationException) { /* DragMove can blow up sometimes */ }
            }
        }

        private void WinDarkDown_Click(object sender, RoutedEventArgs e)
        {
            App.Current.MainWindow.WindowState = WindowState.Minimized;
        }

        private void WinDarkX_Click(object sender, RoutedEventArgs e)
        {
            App.Current.MainWindow.HideWindow();
        }
    }
}
