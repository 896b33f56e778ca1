/*
 * Code-behind that passes user actions to its BusinessInvitationViewModel and logs metrics for the
 * public-key toggle and the learn-more link. Every handler reads VM without a null check, so it
 * relies on DataContext being that view model. Checking the trust box moves keyboard focus to the
 * account email box after a short delay.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Windows
{
    public partial class BusinessInvitationWindow : UserControl
    {
        public BusinessInvitationViewModel VM
        {
            get
            {
                return this.DataContext as BusinessInvitationViewModel;
            }
        }

        public BusinessInvitationWindow()
        {
            InitializeComponent();
        }

        private void Run_PreviewMouseLeftButtonDown(Object sender, MouseButtonEventArgs e)
        {
            // The metric names the action being taken before the flag flips: hide when the key is
            // shown now, show otherwise.
            if (VM.IsPublicKeyShown)
            {
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Domain_HidePublicKeyClicked);
            }
            else
            {
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Domain_ShowPublicKeyClicked);
            }

            VM.IsPublicKeyShown = !VM.IsPublicKeyShown;
        }

        private void accountEmail_TextChanged(Object sender, TextChangedEventArgs e)
        {
            VM.IsEmailMismatch = false;
        }

        private void TextBlock_MouseLeftButtonDown(Object sender, MouseButtonEventArgs e)
        {
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Domain_LearnMoreClicked);
            VM.LearnMoreCommand.Execute(this);
        }

        private void trustCheckBox_Checked(Object sender, RoutedEventArgs e)
        {
            // Focus is set after a 250 ms wait on a pool thread, then marshalled back through the
            // Dispatcher because WPF controls may only be touched on their UI thread.
            Task.Run(async () =>
            {
                await Task.Delay(250);
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    accountEmail.Focusable = true;
                    accountEmail.Focus();
                    Keyboard.Focus(accountEmail);
                }));
            });
        }
    }
}
