using System.Windows.Controls;

namespace WinGuiV5.View.WhatsNew
{
    /// <summary>
    /// Generic what's-new dialog content (GenericWhatsNewViewModel, shown in DialogWindow through its App.xaml template).
    /// </summary>
    public partial class GenericWhatsNewView : UserControl
    {
        public GenericWhatsNewView()
        {
            InitializeComponent();
        }
    }
}
