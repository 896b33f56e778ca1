using System.Windows.Controls;

namespace WinGuiV5.Windows
{
    /// <summary>
    /// Shared tresors of one user (SharedTresorsViewModel, shown in DialogWindow through its App.xaml template).
    /// </summary>
    public partial class SharedTresorsView : UserControl
    {
        public SharedTresorsView()
        {
            InitializeComponent();
        }
    }
}
