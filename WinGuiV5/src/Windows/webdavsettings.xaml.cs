using System.Windows.Controls;

namespace WinGuiV5.Windows
{
    /// <summary>
    /// Interaction logic for WebDavSettings.xaml
    /// </summary>
    public partial class WebDavSettings : UserControl
    {
        /// <summary>
        /// Only loads the XAML; this control has no code-behind logic.
        /// </summary>
        public WebDavSettings()
        {
            InitializeComponent();
        }
    }
}
