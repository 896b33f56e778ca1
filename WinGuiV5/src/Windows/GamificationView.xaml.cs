using System.Windows.Controls;

namespace WinGuiV5.Windows
{
    /// <summary>
    /// "Mastering Zenlavo" checklist dialog content (GamificationViewModel, shown in DialogWindow through its App.xaml template).
    /// </summary>
    public partial class GamificationView : UserControl
    {
        public GamificationView()
        {
            InitializeComponent();
        }
    }
}
