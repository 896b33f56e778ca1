/*
 * Code-behind of the empty-trashes user control; it only loads its XAML and offers its data
 * context through VM.
 */
using System.Windows.Controls;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Windows
{
    /// <summary>
    /// Interaction logic for EmptyTrashesWindow.xaml
    /// </summary>
    public partial class EmptyTrashesWindow : UserControl
    {
        /// <summary>
        /// Null while DataContext is unset or holds another type.
        /// </summary>
        internal EmptyTrashesViewModel VM => DataContext as EmptyTrashesViewModel;

        public EmptyTrashesWindow()
        {
            InitializeComponent();
        }
    }
}
