using System.Windows.Controls;

namespace WinGuiV5.Controls
{
    /// <summary>
    /// Interaction logic for WinDown.xaml
    /// </summary>
    public partial class WinDown : Button
    {
        public WinDown()
        {
            // Loads the button's look from WinDown.xaml; no content is defined in code.
            this.InitializeComponent();
        }
    }
}
