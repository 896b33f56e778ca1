using System.Windows;

namespace WinGuiV5.Windows
{
    /// <summary>
    /// Interaction logic for GamificationWindow2.xaml
    /// </summary>
    public partial class GamificationWindow2 : Window
    {
        /// <summary>
        /// Only loads the XAML; this window has no code-behind logic.
        /// </summary>
        public GamificationWindow2()
        {
            InitializeComponent();
        }
    }
}
