using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.View;
using WinGuiV5.ViewModel.SignRequest;

namespace WinGuiV5.Windows.SignRequest
{
    /// <summary>
    /// The "SignRequests" page (Services/PageAssociation): a sub page of the main window that shows
    /// the registered SignRequestViewModel.
    /// </summary>
    public partial class SignRequestWindow : ViewBase
    {
        public SignRequestViewModel VM => DataContext as SignRequestViewModel;

        public SignRequestWindow()
        {
            InitializeComponent();
            IsSubPage = true;
            DataContext = SimpleIoc.Default.GetInstance<SignRequestViewModel>();
            VM.OnInit();
        }
    }
}
