/*
 * Code-behind that only builds its XAML content through InitializeComponent and adds no handlers
 * or properties.
 */
using System.Windows;
using WinGuiV5.Services;
using System.Windows.Controls;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Windows.SelectedContents
{
    /// <summary>
    ///     Interaction logic for SelectedUser.xaml
    /// </summary>
    public partial class SelectedUser
    {
        public SelectedUser()
        {
            InitializeComponent();
        }
    }
}
