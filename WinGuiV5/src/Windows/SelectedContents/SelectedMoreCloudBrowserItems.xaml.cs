/*
 * Code-behind that only builds its XAML-defined content through InitializeComponent and adds no
 * handlers or properties of its own.
 */
using System.Windows.Controls;
using WinGuiV5.Utilities;
using WinGuiV5.View.ContextMenuFactory;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Windows.SelectedContents
{
    /// <summary>
    ///     Interaction logic for SelectedMoreCloudBrowserItems.xaml
    /// </summary>
    public partial class SelectedMoreCloudBrowserItems : UserControl
    {
        public SelectedMoreCloudBrowserItems()
        {
            InitializeComponent();
        }
    }
}
