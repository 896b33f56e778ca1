/*
 * Code-behind whose constructor only loads the control's XAML markup through InitializeComponent,
 * with no further logic.
 */
using System.Windows;
using System.Windows.Controls;
using WinGuiV5.ViewModel.CloudItemViewModels;

namespace WinGuiV5.Windows.Components
{
    public partial class BadgeForFile : UserControl
    {
        public BadgeForFile()
        {
            InitializeComponent();
        }
    }
}
