using System.Windows.Controls;

namespace WinGuiV5.Windows.Parts
{
    /// <summary>
    /// Interaction logic for SinglePermissionItem.xaml
    /// </summary>
    public partial class SinglePermissionItem : UserControl
    {
        /// <summary>
        /// There is no code-behind logic; layout and bindings live in the XAML.
        /// </summary>
        public SinglePermissionItem()
        {
            InitializeComponent();
        }
    }
}
