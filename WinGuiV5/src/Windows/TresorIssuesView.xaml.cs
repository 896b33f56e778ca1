using System.Windows.Controls;

namespace WinGuiV5.Windows
{
    /// <summary>
    /// Sync issues dialog content (TresorIssuesViewModel, shown in DialogWindow through its App.xaml template).
    /// </summary>
    public partial class TresorIssuesView : UserControl
    {
        public TresorIssuesView()
        {
            InitializeComponent();
        }
    }
}
