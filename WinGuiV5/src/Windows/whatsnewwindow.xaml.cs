/*
 * Code-behind for the what's-new page; it only loads its XAML.
 */
using System.Windows;
using WinGuiV5.View;

namespace WinGuiV5.Windows
{
    public partial class WhatsNewWindow : ViewBase
    {
        public WhatsNewWindow()
        {
            InitializeComponent();
        }
    }
}
