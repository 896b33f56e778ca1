using System;
using System.Windows.Controls;
using WinGuiV5.ViewModel.Share.Refactor;

namespace WinGuiV5.Windows.Share
{
    /// <summary>
    /// View of InviteUsersViewModel (shown through its DataTemplate in App.xaml).
    /// </summary>
    public partial class InviteUsersView : UserControl
    {
        #region CTOR
        public InviteUsersView()
        {
            this.InitializeComponent();
            // Sending forces the e-mail box to tokenize what is still typed; one handler per view model.
            DataContextChanged += (_, e) =>
            {
                if (e.OldValue is InviteUsersViewModel old)
                    old.TriggerForceTokenization -= ForceTokenization;
                if (e.NewValue is InviteUsersViewModel vm)
                    vm.TriggerForceTokenization += ForceTokenization;
            };
        }
        #endregion

        // Tokenizes what is still typed in the box and hands the view model the box's
        // HasLastTokenizationFailed, which that tokenization sets.
        private void ForceTokenization(object sender, EventArgs e)
        {
            EmailsBox.ForceTokenize();
            ((InviteUsersViewModel)sender).IsLastTokenizationFailed = EmailsBox.HasLastTokenizationFailed;
        }
    }
}
