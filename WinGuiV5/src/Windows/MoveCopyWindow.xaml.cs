/*
 * Code-behind of the move/copy user control; it only loads its XAML and offers its data context
 * through VM.
 */
using System.Windows.Controls;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Windows
{
    /// <summary>
    /// Interaction logic for MoveCopyWindow.xaml
    /// </summary>
    public partial class MoveCopyWindow : UserControl
    {
        /// <summary>
        /// Null while DataContext is unset or holds another type.
        /// </summary>
        internal MoveCopyViewModel VM => DataContext as MoveCopyViewModel;

        public MoveCopyWindow()
        {
            InitializeComponent();
        }
    }
}
