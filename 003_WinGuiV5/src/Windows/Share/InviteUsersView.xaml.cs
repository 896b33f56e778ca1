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
            // Sending forces the e-mail box to tokenize what is still typed; text the box refused stays untokenized.
            DataContextChanged += (_, e) =>
            {
                if (e.NewValue is InviteUsersViewModel vm)
                {
                    vm.TriggerForceTokenization += (__, ___) =>
                    {
                        EmailsBox.ForceTokenize();
                        vm.IsLastTokenizationFailed = !string.IsNullOrEmpty(vm.TextNotYetTokenized);
                    };
                }
            };
        }
        #endregion
    }
}
