/*
 * Code-behind for a user control that only loads its XAML content and adds no state or behavior of
 * its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace WinGuiV5.Controls
{
    /// <summary>
    /// Interaction logic for BlueDot.xaml
    /// </summary>
    public partial class BlueDot : UserControl
    {
        public BlueDot()
        {
            InitializeComponent();
        }
    }
}
