/*
 * Code-behind for a view of one selected tresor. Its mouse and menu handlers record usage metrics
 * through UserSessionLogger and then, where an action is needed, run a command on the
 * TresorViewModel found in a DataContext. Most handlers read the control's own DataContext, while
 * the path and sync-grid handlers read the DataContext of the clicked element. A handler whose
 * cast fails returns without acting, but any metric it logged before the cast stays recorded.
 */
using System.Windows;
using System.Windows.Controls;
using WinGuiV5.Controls;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;
using System.Windows.Input;
using System.Collections.Generic;

namespace WinGuiV5.Windows.SelectedContents {
    /// <summary>
    /// Interaction logic for SelectedTresor.xaml
    /// </summary>
    public partial class SelectedTresor : UserControl {

        public SelectedTresor() {
            InitializeComponent();
        }

        private void tresorPath_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            var commonTb = sender as TextBlock;
            if (commonTb != null) {
                navigateToExplorerFolderForReal(commonTb.DataContext);
                // The metric is logged only when the sender is a TextBlock, and only after the
                // folder command has been requested.
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v2_Tresor_PathClicked);

            }
        }

        /// <summary>
        /// Accepts any object but acts only on a TresorViewModel, passing null as the command
        /// parameter.
        /// </summary>
        private void navigateToExplorerFolderForReal(object sender) {
            if (sender is TresorViewModel) {
                (sender as TresorViewModel).OpenTresorInExplorer.Execute(null);
            }
        }


        private void syncToggleGrid_MouseDown(object sender, MouseButtonEventArgs e) {
            // Right and middle clicks return without toggling.
            if (e.ChangedButton != MouseButton.Left)
                return;

            var sendG = sender as Grid;
            if (sendG != null && sendG.DataContext is TresorViewModel) {
                var tresor = sendG.DataContext as TresorViewModel;
                // Sends the desired new state, which is the opposite of IsSyncOn: a tresor with
                // sync on receives false.
                tresor.SyncToggleChangedCommand.Execute(!tresor.IsSyncOn);
            }
        }
        private void contextMenuHoverCommon_PreviewMouseDown(object sender, MouseButtonEventArgs e) {
            // Logging failures are swallowed, so the metric call never disrupts the mouse-down.
            try {
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Tresor_MoreMenuOpened);
            } catch { }
        }

        private void MenuItem_Click(object sender, RoutedEventArgs e) {
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Tresor_RevealInExplorer);
        }

        private void ContextMenu_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e) {
            var fiv = this.DataContext as CommonTresorViewModel;
            if (fiv == null) return;

            // Mirrors the menu's visibility into IsDropDownOpen. IsVisible changes carry a bool,
            // so the cast holds.
            fiv.IsDropDownOpen = (bool)e.NewValue;
        }

        private void SyncToggleButton_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            if (this.DataContext is TresorViewModel) {
                // Marks the event handled before executing, so it stops routing further. The
                // command receives the negation of the button's current IsChecked as the requested
                // state.
                e.Handled = true;
                var fiv = this.DataContext as TresorViewModel;
                var spin = sender as HoverToggleButton;
                if (spin != null) {
                    fiv.SyncToggleChangedCommand.Execute(!spin.IsChecked);
                }
            }
        }

        private void TextBlock_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            // The metric is logged before the DataContext check, so it is recorded even when no
            // TresorViewModel is present.
            UserSessionLogger.Instance.LogLinkMetricAlways(ExtendedMetricsType.ExtendedMetrics_v5_ShareTresor_FromDetails_MembersLink, LinkMetricType.tresor);
            var household = this.DataContext as TresorViewModel;
            if (household == null)
                return;
            // Pending and current members are counted together. With 0 pending and 1 member the
            // sum is 1, so a share-permitted, non-other-uploads tresor opens the invite flow. With
            // 1 pending plus 1 member the sum is 2, which opens sharing instead, as does any
            // share-forbidden or other-uploads tresor.
            if (household.PendingMemberCount + household.MemberCount < 2 && !household.IsShareForbidden && !household.IsOtherUploadsTresor) {
                household.InviteMembersCommand.Execute(household);
            } else
                household.ShareTresorTrueCommand.Execute(household);
        }

        private void TextBlock_PreviewMouseLeftButtonDown_1(object sender, MouseButtonEventArgs e) {
            // Adds a LinkCreated entry to the live-link flow and sets its "tresor" property to
            // "yes", both before asking the view model to create the link.
            UserSessionLogger.Helper.AddFlow(MetricsFlow.LiveLinkFlow, ExtendedMetricsType.LinkCreated, MetricsSource.Details, "");
            UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "tresor", "yes");
            var household = this.DataContext as TresorViewModel;
            household?.ShareTresorGetLinkCommand.Execute(household);
        }

        private void TextBlock_PreviewMouseLeftButtonDown_2(object sender, MouseButtonEventArgs e) {
            // Records the same flow metric and runs the same command as
            // TextBlock_MouseLeftButtonDown, but in the preview phase.
            UserSessionLogger.Helper.AddFlow(MetricsFlow.LiveLinkFlow, ExtendedMetricsType.LinkCopied, MetricsSource.Details, "tresor");
            var household = this.DataContext as TresorViewModel;
            household?.GetLinkCommand.Execute(household);
        }

        private void MenuItem_Click_1(object sender, RoutedEventArgs e) {
            // Only records a flow metric; no command is executed here.
            UserSessionLogger.Helper.AddFlow(MetricsFlow.LiveLinkFlow, ExtendedMetricsType.LinkCopied, MetricsSource.DetailsMore, "tresor");
        }

        private void MenuItem_Click_2(object sender, RoutedEventArgs e) {
            UserSessionLogger.Helper.AddFlow(MetricsFlow.LiveLinkFlow, ExtendedMetricsType.LinkModified, MetricsSource.DetailsMore, "tresor");
        }

        private void HoverButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            // Only logs the metric; the share action itself is not run in this handler.
            UserSessionLogger.Instance.LogLinkMetricAlways(ExtendedMetricsType.ExtendedMetrics_v5_ShareTresor_FromDetails_ShareButton, LinkMetricType.tresor);
        }

        private void MenuItem_Click_3(object sender, RoutedEventArgs e) {
        }

        private void TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            UserSessionLogger.Helper.AddFlow(MetricsFlow.LiveLinkFlow, ExtendedMetricsType.LinkCopied, MetricsSource.Details, "tresor");
            var household = this.DataContext as TresorViewModel;
            household?.GetLinkCommand.Execute(household);
        }

        private void TresorListItemCopyPath_FromMore(object sender, RoutedEventArgs e) {
            // Logs the copy-path metric tagged with type "tresor" and location "more_menu". No
            // copying happens in this handler.
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_ZenlavoPath_CopyPathClicked, new Dictionary<string, string> { { "type", "tresor" }, { "location", "more_menu" } });
        }
    }
}
