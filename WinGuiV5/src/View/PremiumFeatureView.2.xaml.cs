using System.Windows.Controls;

namespace WinGuiV5.View
{
  /// <summary>
  /// Interaction logic for PremiumFeatureView.xaml
  /// </summary>
  public partial class PremiumFeatureView : UserControl
  {
    /// <summary>
    /// Has no code-behind logic; all behaviour is in the XAML.
    /// </summary>
    public PremiumFeatureView()
    {
      InitializeComponent();
    }
  }
}
