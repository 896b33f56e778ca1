using System.Windows.Controls;

namespace WinGuiV5.Controls
{
    /// <summary>
    /// Interaction logic for WinQuestion.xaml
    /// </summary>
    public partial class WinQuestion : Button
    {
        public WinQuestion()
        {
            // Loads the button's look from WinQuestion.xaml; no content is defined in code.
            this.InitializeComponent();
        }
    }
}
