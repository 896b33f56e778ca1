using WinGuiV5.Model;
using WinGuiV5.View;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Windows
{
    /// <summary>
    /// Page of the "MustSetupTwoFactor" key (PageAssociation): shown while the restriction state
    /// requires two-factor setup; MustSetupTwoFactorModel creates its view model.
    /// </summary>
    public partial class MustSetupTwoFactorWindow : ViewBase
    {
        public MustSetupTwoFactorViewModel VM => DataContext as MustSetupTwoFactorViewModel;

        public MustSetupTwoFactorWindow()
        {
            InitializeComponent();
            Model = new MustSetupTwoFactorModel();
        }
    }
}
