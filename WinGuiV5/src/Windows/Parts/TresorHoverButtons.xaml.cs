/*
 * Hover buttons for a tresor row: a sync toggle area, a more-actions context menu and a
 * reveal-in-explorer menu item. The toggle sends the negated current sync state to the view
 * model's command, menu actions log usage metrics, and the menu's visibility is mirrored into the
 * view model's IsDropDownOpen.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using WinGuiV5.ViewModel;


namespace WinGuiV5.Windows.Parts
{
    /// <summary>
    /// Interaction logic for TresorHoverButtons.xaml
    /// </summary>
    public partial class TresorHoverButtons : UserControl
    {
        public TresorHoverButtons()
        {
            InitializeComponent();
        }

        private void syncToggleGrid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Right and middle clicks are ignored, so only a left click toggles sync.
            if (e.ChangedButton != MouseButton.Left) return;
            var toggleBox = sender as Grid;
            if (toggleBox != null && toggleBox.DataContext is TresorViewModel)
            {
                var dataContext = toggleBox.DataContext as TresorViewModel;
                // The command gets the desired new state, the negation of IsSyncOn, instead of
                // flipping a value itself.
                dataContext.SyncToggleChangedCommand.Execute(!dataContext.IsSyncOn);
            }
        }

        private void contextMenuHoverCommon_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Any exception from metric logging is swallowed so opening the menu still
                // proceeds.
                Utilities.UserSessionLogger.Instance.LogMetricAlways(Utilities.ExtendedMetricsType.ExtendedMetrics_Tresor_MoreMenuOpened, false);
            }
            catch { }
        }

        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            Utilities.UserSessionLogger.Instance.LogMetricAlways(Utilities.ExtendedMetricsType.ExtendedMetrics_Tresor_RevealInExplorer, false);

        }

        private void ContextMenu_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var vm = DataContext as CommonTresorViewModel;
            if (vm == null) return;
            // NewValue is the menu's new visibility, so IsDropDownOpen is true while the menu is
            // shown; a DataContext that is not a CommonTresorViewModel is ignored.
            vm.IsDropDownOpen = (bool)e.NewValue;
        }
    }
}
