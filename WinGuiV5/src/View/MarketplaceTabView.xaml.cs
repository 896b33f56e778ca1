/*
 * Sub-page whose constructor asks the SimpleIoc container for a fresh view model instance on every
 * construction and uses it as DataContext.
 */
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;

namespace WinGuiV5.View
{
    /// <summary>
    /// Interaction logic for MarketplaceTabView.xaml
    /// </summary>
    public partial class MarketplaceTabView : ViewBase
    {
        public MarketplaceTabView()
        {
            InitializeComponent();

            IsSubPage = true;

            var viewModel = SimpleIoc.Default.GetNewInstance<MarketplaceTabViewModel>();

            DataContext = viewModel;
        }
    }
}
