/*
 * Code-behind for a settings page that connects its controls to an IntegratedSettingsViewModel
 * found through DataContext: bandwidth limit boxes, the bandwidth scheduler, proxy mode buttons,
 * tab selection and an advanced drive settings dialog. Bandwidth intervals move both ways: the
 * view model raises an event that loads intervals into the scheduler control, and UpdateSettings
 * copies the scheduler's settings back into the view model's LimitSettings. On Loaded the page
 * also gives its drive section a DriveSettingsViewModel from the SimpleIoc container and starts
 * that model's refresh. Most handlers do nothing when DataContext is not an
 * IntegratedSettingsViewModel.
 */
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WinGuiV5.Controls;
using WinGuiV5.ViewModel;
using Google.Protobuf.Collections;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.Timed;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.Services;
using WinGuiV5.WebDAV;

namespace WinGuiV5.Windows
{
    /// <summary>
    /// Interaction logic for IntegratedSettingsWindow.xaml
    /// </summary>
    public partial class IntegratedSettingsWindow
    {
        /// <summary>
        /// Upper bound for the selected tab index in SelectTabIndex; indexes are clamped into
        /// 0..MaxTabCount.
        /// </summary>
        private const int MaxTabCount = 4;

        public IntegratedSettingsViewModel VM
        {
            // Returns null when DataContext is unset or holds another type.
            get { return DataContext as IntegratedSettingsViewModel; }
        }

        public IntegratedSettingsWindow ()
        {
            InitializeComponent();
            Loaded += IntegratedSettingsWindow_Loaded;
            IsSubPage = true;
            // The model is created here so that setProxyMode's type check finds an
            // IntegratedSettingsModel.
            Model = new Model.IntegratedSettingsModel();
        }

        public void SelectTabIndex(int tabIndex)
        {
            // The index is clamped and applied through the dispatcher on the UI thread; for
            // example, -2 selects tab 0 and 7 selects tab 4.
            System.EventHandler initializationEventHandler = async (sender, e) =>
            {
                await Dispatcher.InvokeAsync(() =>
                {
                    settingsTabControl.SelectedIndex = System.Math.Max(0, System.Math.Min(tabIndex, MaxTabCount));
                });
            };

            // Before the page is initialized the selection is deferred to the Initialized event;
            // after that it runs at once.
            if (!IsInitialized)
            {
                Initialized += initializationEventHandler;
                return;
            }
            initializationEventHandler(this, System.EventArgs.Empty);
        }

        private void IntegratedSettingsWindow_Loaded (object sender, RoutedEventArgs e)
        {
            AutoStartCheckBox.Focus();

            // The drive section of the page shows the drive settings, refreshed each time the page is shown.
            var driveSettingsVm = SimpleIoc.Default.GetInstance<DriveSettingsViewModel>();
            // The data context is assigned before the refresh starts, so the drive section binds
            // to the model being refreshed; the refresh task is not awaited.
            driveSettings.DataContext = driveSettingsVm;
            TaskUtilities.FireAndForgetQuietAsync(driveSettingsVm.OnNavigatedToAsync(null));

            IntegratedSettingsViewModel dc = DataContext as IntegratedSettingsViewModel;
            // The scheduler event and the language delegate are wired only when DataContext is
            // already an IntegratedSettingsViewModel when the page loads.
            if (dc == null || DataContext == null)
                return;

            dc.BandwidthSchedulerLimitsUpdated += Dc_BandwidthSchedulerLimitsUpdated;

            // Gives the view model a callback that sets the language selector to the index the
            // view model computes.
            dc.DrotSetLanguage = () => languageSelector.SelectedIndex = dc.FindSelectedLanguageIndex();
        }

        private void Dc_BandwidthSchedulerLimitsUpdated (RepeatedField<BandwidthSettings.Types.LimitedInterval> obj)
        {
            // After the new intervals are loaded, the scheduler's settings are pushed back so
            // LimitSettings matches what the scheduler shows.
            scheduler.LoadIntervals(obj);
            UpdateSettings();
        }

        private void LimitBoxes_PreviewTextInput (object sender, TextCompositionEventArgs e)
        {
            // Setting Handled stops any non-digit text from reaching the box; for example, "7"
            // passes and "a" or "-" is blocked.
            e.Handled = !new Regex(@"^[0-9]*$").IsMatch(e.Text);

            // The save runs on every preview input, whether or not the character was accepted.
            if (DataContext is IntegratedSettingsViewModel)
                (DataContext as IntegratedSettingsViewModel).SaveBandwidthAsync(false);
        }

        private void HeaderTextBlock_Loaded (object sender, RoutedEventArgs e)
        {
            TextBlock textBlock = sender as TextBlock;
            if (textBlock != null)
            {
                TabItem tabItem = textBlock.Parent as TabItem;
                if (tabItem != null)
                {
                    // Width, MaxWidth and MinWidth all get the header text width plus 34, so the
                    // tab is held at one size; for example, a text width of 80 gives 114.
                    tabItem.Width = textBlock.ActualWidth + 34;
                    tabItem.MaxWidth = textBlock.ActualWidth + 34;
                    tabItem.MinWidth = textBlock.ActualWidth + 34;
                }
            }
        }

        private void IssuesDetectedClick (object sender, MouseButtonEventArgs e)
        {
            (DataContext as IntegratedSettingsViewModel)?.IssuesDetectedClick();
        }

        private void ToggleGrayCheckbox_PreviewMouseLeftButtonDown (object sender, MouseButtonEventArgs e)
        {
            CheckBox box = sender as CheckBox;
            // Preview mouse-down fires before the click toggles the box, so a box that is still
            // checked is being turned off and logs the off metric; unchecked or indeterminate logs
            // the on metric.
            if (sender is CheckBox && box.IsChecked == true)
                Utilities.UserSessionLogger.Instance.LogMetricAlways(Utilities.ExtendedMetricsType.ExtendedMetrics_v3_Settings_WebDavOff);
            else
                Utilities.UserSessionLogger.Instance.LogMetricAlways(Utilities.ExtendedMetricsType.ExtendedMetrics_v3_Settings_WebDavOn);
        }

        /// Need this to refresh the interval list settings in viewmodel
        private void Button_PreviewMouseLeftButtonDown (object sender, MouseButtonEventArgs e)
        {
            UpdateSettings();
        }
        /// called only when checked/unchecked or the intervals has been changed
        private void UpdateSettings ()
        {
            // Copies the scheduler control's current settings into the view model; it does nothing
            // when DataContext is not the view model.
            IntegratedSettingsViewModel viewModel = DataContext as IntegratedSettingsViewModel;
            if (viewModel != null)
                viewModel.LimitSettings = scheduler.GetSettings();
        }

        /// <summary>
        /// Handler for the scheduler's save request; the save is started and not awaited.
        /// </summary>
        private void scheduler_SaveRequest ()
        {
            IntegratedSettingsViewModel viewModel = DataContext as IntegratedSettingsViewModel;
            if (viewModel != null)
                viewModel.SaveBandwidthAsync(false);
        }

        private void DownloadLimitBox_LostFocus (object sender, RoutedEventArgs e)
        {
            IntegratedSettingsViewModel viewModel = DataContext as IntegratedSettingsViewModel;
            if (viewModel == null)
                return;
            // A valid limit is left as typed; only an invalid one is replaced when the box loses
            // focus.
            if (viewModel.IsDownloadLimitValid)
                return;

            // The invalid value is replaced with the previous or default limit, cast to int, and
            // the restored value is then saved.
            viewModel.DownloadLimit = (int)viewModel.PreviousOrDefaultDownloadLimit;
            TaskUtilities.FireAndForgetQuietAsync(viewModel.SaveBandwidthAsync(false),null);
        }
        
        private void UploadLimitBox_LostFocus (object sender, RoutedEventArgs e)
        {
            IntegratedSettingsViewModel viewModel = DataContext as IntegratedSettingsViewModel;
            if (viewModel == null)
                return;
            if (viewModel.IsUploadLimitValid)
                return;

            // Same handling as the download box: an invalid upload limit is replaced by the
            // previous or default value, which is then saved.
            viewModel.UploadLimit = (int)viewModel.PreviousOrDefaultUploadLimit;
            TaskUtilities.FireAndForgetQuietAsync(viewModel.SaveBandwidthAsync(false),null);
        }

        private void ZenlavoHyperlink_PreviewMouseLeftButtonDown (object sender, MouseButtonEventArgs e)
        {
            (DataContext as IntegratedSettingsViewModel)?.IssuesDetectedResolveNowClick();
        }

        /// <summary>
        /// The advanced drive settings open as a dialog; on OK a changed thumbnail setting is applied
        /// by the elevated admin tools.
        /// </summary>
        private async void dfoAdvanced_Click (object sender, RoutedEventArgs e)
        {
            IntegratedSettingsViewModel viewModel = DataContext as IntegratedSettingsViewModel;
            if (viewModel == null)
                return;
            // A new view model instance is requested so each dialog starts from the navigation
            // parameter rather than from an earlier dialog's state.
            var webDavSettingsVm = SimpleIoc.Default.GetNewInstance<WebDavSettingsViewModel>();
            var parameters = new DialogParameters { IsOkVisible = true, IsCancelVisible = true, CancelText = Properties.Resources.MessageBox_Cancel };
            var navigationParameter = new WebDavSettingsViewModelNavigationParameter { DisableThumbnails = !viewModel.EnableZenlavoDriveThumbnails };
            // The method stops unless the dialog returns true and the thumbnail choice differs
            // from the one passed in.
            if (await SimpleIoc.Default.GetInstance<IDialogService>().ShowDialogAsync(webDavSettingsVm, parameters, navigationParameter) != true
                || webDavSettingsVm.DisableThumbnails == navigationParameter.DisableThumbnails)
                return;
            // The admin tools run on a worker thread so the UI stays responsive while the await is
            // pending.
            await Task.Run(() => WebDavAdminUtils.RunAdminTools(!webDavSettingsVm.DisableThumbnails));
            // The checkbox state is read back from WebDavUtils after the tools run, rather than
            // taken from the dialog's choice.
            viewModel.EnableZenlavoDriveThumbnails = WebDavUtils.IsThumbnailsEnabled;
        }

        private void chckAutodetect_Click (object sender, RoutedEventArgs e)
        {
            setProxyMode(ProxySettingTypes.Autodetect);
        }

        private void chckNoProxy_Click (object sender, RoutedEventArgs e)
        {
            setProxyMode(ProxySettingTypes.None);
        }

        private void chckManual_Click (object sender, RoutedEventArgs e)
        {
            setProxyMode(ProxySettingTypes.Manual);
        }

        private void setProxyMode (ProxySettingTypes mode)
        {
            // The proxy change runs only when Model is an IntegratedSettingsModel; it is wrapped
            // by ErrorHandlerUtils.HandleExceptionsAsync and not awaited.
            if (Model is Model.IntegratedSettingsModel settingsModel)
                TaskUtilities.FireAndForgetQuietAsync(ErrorHandlerUtils.HandleExceptionsAsync(() => settingsModel.SetProxyModeAsync(mode)));
        }
    }
}
