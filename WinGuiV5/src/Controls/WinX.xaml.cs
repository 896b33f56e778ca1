using System.Windows.Controls;

namespace WinGuiV5.Controls
{
    /// <summary>
    /// Interaction logic for WinX.xaml
    /// </summary>
    public partial class WinX : Button
    {
        public WinX()
        {
            // Loads the button's look from WinX.xaml; no content is defined in code.
            this.InitializeComponent();
        }
    }
}
