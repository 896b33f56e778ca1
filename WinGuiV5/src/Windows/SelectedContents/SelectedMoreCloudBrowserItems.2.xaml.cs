/*
 * Code-behind for a user control whose constructor only builds its XAML content. Its four menu
 * click handlers have empty bodies and run no code of their own.
 */
using System.Windows.Controls;

namespace WinGuiV5.Windows.SelectedContents
{
  /// <summary>
  /// Interaction logic for SelectedMoreCloudBrowserItems.xaml
  /// </summary>
  public partial class SelectedMoreCloudBrowserItems : System.Windows.Controls.UserControl
  {
    public SelectedMoreCloudBrowserItems()
    {
      InitializeComponent();
    }

    private void MenuItem_Click(object sender, System.Windows.RoutedEventArgs e)
    {

    }

    private void MenuItem_Click_1(object sender, System.Windows.RoutedEventArgs e)
    {

    }

    private void MenuItem_Click_2(object sender, System.Windows.RoutedEventArgs e)
    {

    }

    private void MenuItem_Click_3(object sender, System.Windows.RoutedEventArgs e)
    {

    }
  }
}
