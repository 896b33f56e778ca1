/*
 * Code-behind for a ViewBase-derived card whose constructor only loads its XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;
using WinGuiV5.View;

namespace WinGuiV5.Controls
{
    public partial class AddonCard : WinGuiV5.View.ViewBase
    {
        public AddonCard()
        {
            InitializeComponent();
        }
    }
}
