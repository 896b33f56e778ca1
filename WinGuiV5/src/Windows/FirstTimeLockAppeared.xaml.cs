/*
 * Code-behind for a notice view: both the OK button and a press on the file-name text close the
 * most recent dialog with a true result.
 */
using System.Windows;
using System.Windows.Controls;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Windows
{
    /// <summary>
    /// Interaction logic for FirstTimeLockAppeared
    /// </summary>
    public partial class FirstTimeLockAppeared : UserControl
    {
        public FirstTimeLockAppeared()
        {
            InitializeComponent();
        }

        private void Button_OK_Click(object sender, RoutedEventArgs e)
        {
            // VM must be set, because a null DataContext makes this line throw.
            VM.DialogService.CloseLastDialog(true);
        }

        public FirstTimeLockAppearedViewModel VM => DataContext as FirstTimeLockAppearedViewModel;

        /// <summary>
        /// The preview (tunnelling) event fires on mouse-down, before child elements handle it.
        /// </summary>
        private void TextBlock_FileName_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            VM.DialogService.CloseLastDialog(true);

        }
    }
}
