using System.Windows.Controls;

namespace WinGuiV5.Windows
{
    /// <summary>
    /// Interaction logic for NotificationRibbon.xaml
    /// </summary>
    public partial class NotificationRibbon : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the ribbon has no code-behind logic.
        /// </summary>
        public NotificationRibbon()
        {
            InitializeComponent();
        }
    }
}
