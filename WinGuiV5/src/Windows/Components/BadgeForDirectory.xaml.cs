/*
 * Code-behind for a directory badge control that only loads its markup.
 */
using System.Windows.Controls;

namespace WinGuiV5.Windows.Components
{
    public partial class BadgeForDirectory : UserControl
    {
        public BadgeForDirectory()
        {
            InitializeComponent();
        }
    }
}
