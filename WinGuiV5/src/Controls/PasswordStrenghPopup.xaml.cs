/*
 * Popup whose look and content come from its XAML; the code-behind only loads that markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace WinGuiV5.Controls
{
    /// <summary>
    /// Interaction logic for PasswordStrenghPopup.xaml
    /// </summary>
    public partial class PasswordStrenghPopup : Popup
    {
        public PasswordStrenghPopup()
        {
            InitializeComponent();
        }
    }
}
