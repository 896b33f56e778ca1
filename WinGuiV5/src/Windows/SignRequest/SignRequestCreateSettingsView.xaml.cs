using System;
using System.Windows.Controls;
using WinGuiV5.ViewModel.SignRequest;

namespace WinGuiV5.Windows.SignRequest
{
    /// <summary>
    /// View of SignRequestCreateSettingsViewModel (shown through its DataTemplate in App.xaml).
    /// </summary>
    public partial class SignRequestCreateSettingsView : UserControl
    {
        #region CTOR
        public SignRequestCreateSettingsView()
        {
            this.InitializeComponent();
            // Continue forces the signer box to tokenize what is still typed; one handler per view model.
            DataContextChanged += (_, e) =>
            {
                if (e.OldValue is SignRequestCreateSettingsViewModel old)
                    old.TriggerForceTokenization -= ForceTokenization;
                if (e.NewValue is SignRequestCreateSettingsViewModel vm)
                    vm.TriggerForceTokenization += ForceTokenization;
            };
        }
        #endregion

        private void ForceTokenization(object sender, EventArgs e)
        {
            EmailsBox.ForceTokenize();
            ((SignRequestCreateSettingsViewModel)sender).IsLastTokenizationFailed = EmailsBox.HasLastTokenizationFailed;
        }
    }
}
