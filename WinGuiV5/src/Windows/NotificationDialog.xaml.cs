using WinGuiV5.View;

namespace WinGuiV5.Windows
{
    /// <summary>
    /// Interaction logic for NotificationDialog.xaml
    /// </summary>
    public partial class NotificationDialog : ViewBase
    {
        /// <summary>
        /// Derives from ViewBase rather than UserControl; this only loads the markup.
        /// </summary>
        public NotificationDialog()
        {
            InitializeComponent();
        }
    }
}
