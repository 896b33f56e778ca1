using System.Windows.Controls;

namespace WinGuiV5.Controls
{
    /// <summary>
    /// Interaction logic for WinFull.xaml
    /// </summary>
    public partial class WinFull : Button
    {
        public WinFull()
        {
            // Loads the button's look from WinFull.xaml; no content is defined in code.
            this.InitializeComponent();
        }
    }
}
