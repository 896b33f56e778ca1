/*
 * Code-behind for an integrations sub page that gets its view model from the shared SimpleIoc
 * container and hides an install coach mark when a popup is clicked.
 */
namespace WinGuiV5.Windows.Promo
{
    using System;
    using System.Windows.Input;
    using GalaSoft.MvvmLight.Ioc;
    using WinGuiV5.View;
    using WinGuiV5.ViewModel.Integrations;

    /// <summary>
    /// Interaction logic for IntegrationsTabWindow.xaml
    /// </summary>
    public partial class IntegrationsTabWindow : ViewBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IntegrationsTabWindow" /> class.
        /// </summary>
        public IntegrationsTabWindow()
        {
            this.InitializeComponent();
            this.IsSubPage = true;
            // Popup_MouseUp asks the container for the same default instance again, so setting the
            // flag there changes this page's data context.
            this.DataContext = SimpleIoc.Default.GetInstance<IntegrationsViewModel>();
        }

        private void Popup_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // A failure is logged instead of being rethrown out of the mouse handler.
            try
            {
                SimpleIoc.Default.GetInstance<IntegrationsViewModel>().InstallO365CoachMarkVisible = false;
            }
            catch (Exception ex)
            {
                App.Current.Logger.LogErrorAsync("failed to set o365 coachmark visibility", ex);
            }
        }
    }
}
