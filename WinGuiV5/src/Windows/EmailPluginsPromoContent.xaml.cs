/*
 * Code-behind whose constructor only loads the XAML, so the view's content and bindings come from
 * the markup and from the ViewBase class it derives from.
 */
using System.Windows;
using System.Windows.Controls;
using WinGuiV5.View;
using WinGuiV5.ViewModel;
using ViewBase = WinGuiV5.View.ViewBase;

namespace WinGuiV5.Windows
{
    /// <summary>
    /// Interaction logic for EmailPluginsPromoContent.xaml
    /// </summary>
    public partial class EmailPluginsPromoContent : ViewBase
    {
        #region CTOR 

        public EmailPluginsPromoContent()
        {
            this.InitializeComponent();
        }

        #endregion
    }
}
