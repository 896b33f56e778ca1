/*
 * Code-behind for a settings sub-page with a home tab and a settings tab, backed by a model
 * created in the constructor. A navigation parameter can preselect the tab when the view
 * initializes. On load, the page focuses the autostart box and gives the view model a callback to
 * refresh the language selector. Proxy radio clicks apply the chosen mode through the model
 * without blocking the UI.
 */
using System.Windows;
using System.Windows.Controls;
using WinGuiV5.Model;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.Properties;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.Timed;
using WinGuiV5.ViewModel;

namespace WinGuiV5.View
{
    public partial class EdxTabView : ViewBase
    {
        /// <summary>
        /// Used as SelectedIndex values on settingsTabControl, so they must match the tab positions
        /// there.
        /// </summary>
        const int HOME_TAB_IDX = 0;
        const int SETTINGS_TAB_IDX = 1;

        public EdxTabView()
        {
            InitializeComponent();
            Loaded += IntegratedSettingsWindow_Loaded;
            IsSubPage = true;

            Model = new IntegratedSettingsModel();
        }

        protected override void InitializeView()
        {
            base.InitializeView();
            SetSelectedTabFromNavigationParameter();
        }

        private void SetSelectedTabFromNavigationParameter()
        {
            // With no parameter of this type, the tab selection is left as it is.
            if (!(NavigationParameter is EdxTabViewNavigationParameter edxTabViewNavigationParameter))
            {
                return;
            }

            // Any SelectedSubTab value without a case stays at 0, which selects the home tab.
            int selectedTabIdx = 0;
            switch (edxTabViewNavigationParameter.SelectedSubTab)
            {
                case EdxTabSubTabs.Home:
                    selectedTabIdx = HOME_TAB_IDX;
                    break;
                case EdxTabSubTabs.Settings:
                    selectedTabIdx = SETTINGS_TAB_IDX;
                    break;
            }

            settingsTabControl.SelectedIndex = selectedTabIdx;
        }

        void IntegratedSettingsWindow_Loaded(object sender, RoutedEventArgs e)
        {
            AutoStartCheckBox.Focus();

            if (!(DataContext is IntegratedSettingsViewModel vm) || DataContext == null)
            {
                return;
            }

            // The view model can call this delegate to resync the selector with its language list;
            // each load replaces the previous delegate.
            vm.DrotSetLanguage = () =>
            {
                languageSelector.SelectedIndex = vm.FindSelectedLanguageIndex();
            };
        }

        /// <summary>
        /// The proxy radios apply their mode through the model, as on the settings page; manual
        /// opens the proxy dialog first.
        /// </summary>
        private void chckProxy_Click(object sender, RoutedEventArgs e)
        {
            // The sender decides the mode: chckManual gives Manual, chckNoProxy gives None, and
            // any other sender gives Autodetect.
            var mode = sender == chckManual ? ProxySettingTypes.Manual : sender == chckNoProxy ? ProxySettingTypes.None : ProxySettingTypes.Autodetect;
            // If Model is not the settings model, the click does nothing; otherwise the handler
            // returns at once, and failures go to the exception handler instead of the UI thread.
            if (Model is IntegratedSettingsModel settingsModel)
                TaskUtilities.FireAndForgetQuietAsync(ErrorHandlerUtils.HandleExceptionsAsync(() => settingsModel.SetProxyModeAsync(mode)));
        }
    }
}
