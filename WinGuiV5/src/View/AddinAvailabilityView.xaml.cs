/*
 * Code-behind for a XAML user control; the constructor only loads its markup.
 */
using System.Windows.Controls;

namespace WinGuiV5.View
{
    public partial class AddinAvailabilityView : UserControl
    {
        public AddinAvailabilityView()
        {
            InitializeComponent();
        }
    }
}
