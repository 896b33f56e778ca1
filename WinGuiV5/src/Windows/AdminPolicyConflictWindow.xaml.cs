/*
 * Code-behind for a view that creates an AdminPolicyModel as its Model at construction and acts on
 * the application's main window. A left-button press on its grid drags the main window, and its
 * two caption buttons minimize or hide that main window.
 */
using System;
using System.Windows;
using System.Windows.Input;
using WinGuiV5.Model;
using WinGuiV5.Utilities;
using WinGuiV5.View;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Windows
{
    public partial class AdminPolicyConflictWindow : ViewBase
    {
        public AdminPolicyViewModel VM
        {
            get
            {
                return this.DataContext as AdminPolicyViewModel;
            }
        }

        public AdminPolicyConflictWindow()
        {
            InitializeComponent();
            Model = new AdminPolicyModel();
        }

        private void Grid_MouseDown(Object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                try
                {
                    // DragMove throws InvalidOperationException when the left mouse button is not
                    // down; the exception is swallowed so such a press simply does nothing.
                    System.Windows.Application.Current.MainWindow.DragMove();
                }

                catch (InvalidOperationException)
                {
                }
            }
        }

        private void WinDarkDown_Click(Object sender, RoutedEventArgs e)
        {
            App.Current.MainWindow.WindowState = WindowState.Minimized;
        }

        private void WinDarkX_Click(Object sender, RoutedEventArgs e)
        {
            App.Current.MainWindow.HideWindow();
        }
    }
}
