/*
 * Code-behind of the rename user control; it only loads its XAML and offers its data context
 * through VM.
 */
using System.Windows.Controls;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Windows
{
    /// <summary>
    /// Interaction logic for RenameTresorWindow.xaml
    /// </summary>
    public partial class RenameTresorWindow : UserControl
    {
        /// <summary>
        /// Null while DataContext is unset or holds another type.
        /// </summary>
        internal RenameTresorViewModel VM => DataContext as RenameTresorViewModel;

        public RenameTresorWindow()
        {
            InitializeComponent();
        }
    }
}
