/*
 * Code-behind for a file badge control that only loads its markup.
 */
using System.Windows.Controls;

namespace WinGuiV5.Windows.Components
{
    public partial class BadgeForFile : UserControl
    {
        public BadgeForFile()
        {
            InitializeComponent();
        }
    }
}
