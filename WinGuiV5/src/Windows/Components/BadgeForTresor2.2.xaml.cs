/*
 * Code-behind whose constructor only loads the control's XAML markup through InitializeComponent
 * and adds nothing else.
 */
using System.Windows;
using System.Windows.Controls;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Windows.Components
{
    public partial class BadgeForTresor2 : UserControl
    {
        public BadgeForTresor2()
        {
            InitializeComponent();
        }
    }
}
