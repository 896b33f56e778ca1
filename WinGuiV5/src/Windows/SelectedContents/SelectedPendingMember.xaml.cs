/*
 * Code-behind for a pending-member details control. Each time it raises Loaded, it logs a usage
 * metric.
 */
using System.Windows;
using WinGuiV5.Utilities;

namespace WinGuiV5.Windows.SelectedContents
{
  /// <summary>
  /// Interaction logic for SelectedPendingMember.xaml
  /// </summary>
  public partial class SelectedPendingMember : System.Windows.Controls.UserControl
  {
    public SelectedPendingMember()
    {
      InitializeComponent();

      // Loaded can fire more than once per instance, so the metric may be logged again when the
      // control is re-added to the visual tree.
      this.Loaded += SelectedPendingMember_Loaded;
    }

    private void SelectedPendingMember_Loaded(object sender, RoutedEventArgs e)
    {
      UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v4_PendingSelectedMember);
    }
  }
}
