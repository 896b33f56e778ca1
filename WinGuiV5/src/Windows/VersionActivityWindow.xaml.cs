/*
 * Code-behind of the version activity user control; it only loads its XAML and offers its data
 * context through VM.
 */
using System.Windows.Controls;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Windows
{
    /// <summary>
    /// Interaction logic for VersionActivityWindow.xaml
    /// </summary>
    public partial class VersionActivityWindow : UserControl
    {
        /// <summary>
        /// Null while DataContext is unset or holds another type.
        /// </summary>
        internal VersionActivityViewModel VM => DataContext as VersionActivityViewModel;

        public VersionActivityWindow()
        {
            InitializeComponent();
        }
    }
}
