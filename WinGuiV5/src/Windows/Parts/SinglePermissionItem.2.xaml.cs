using System.Windows.Controls;
 

namespace WinGuiV5.Windows.Parts
{
    /// <summary>
    /// Interaction logic for SinglePermissionItem.xaml
    /// </summary>
    public partial class SinglePermissionItem : UserControl
    { 

		/// <summary>
		/// No code-behind logic; the row is defined by its XAML and DataContext.
		/// </summary>
		public SinglePermissionItem()
        {
            InitializeComponent();
        }
    }
}
