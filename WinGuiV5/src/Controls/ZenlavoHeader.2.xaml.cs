using System.Windows;
using System.Windows.Controls;

namespace WinGuiV5.Controls
{
    /// <summary>
    /// Interaction logic for ZenlavoHeader.xaml
    /// </summary>
    public partial class ZenlavoHeader : UserControl
    {
        /// <summary>
        /// Shows an empty grid; it has no properties or behaviour of its own.
        /// </summary>
        public ZenlavoHeader()
        {
            InitializeComponent();
        }
    }
}
