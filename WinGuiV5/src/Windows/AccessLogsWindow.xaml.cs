/*
 * Code-behind for a user control whose DataContext is meant to be an AccessLogsViewModel; a mouse
 * press on the upgrade link runs that view model's UpgradeCommand.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Windows
{
    public partial class AccessLogsWindow : UserControl
    {
        public AccessLogsViewModel Vm
        {
            get
            {
                // Returns null when DataContext is unset or of another type, which the
                // null-conditional call in the handler below tolerates.
                return DataContext as AccessLogsViewModel;
            }
        }

        public AccessLogsWindow()
        {
            InitializeComponent();
        }

        private void UpgradeLink_OnMouseDown(Object sender, MouseButtonEventArgs e)
        {
            Vm?.UpgradeCommand?.Execute(null);
        }
    }
}
