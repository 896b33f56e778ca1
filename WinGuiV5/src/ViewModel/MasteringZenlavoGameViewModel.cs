using System.Windows.Input;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// The getting-started checklist of the navigation bar: the commands its items run on hover
    /// or click (NavigationBar.xaml.cs).
    /// </summary>
    public class MasteringZenlavoGameViewModel : ViewModelBase
    {
        public ICommand ShowNewTresorCommand { get; set; }
        public ICommand UploadFileCommand { get; set; }
        public ICommand ShowFileLinkSendCommand { get; set; }
        public ICommand ShowTresorShareCommand { get; set; }
        public ICommand ShowVisitMyAccountCommand { get; set; }
        public ICommand ZenlavoMobileCommand { get; set; }
        public ICommand ZenlavoWebCommand { get; set; }
        public ICommand ShowAdminCenterCommand { get; set; }
        public ICommand ShowUserAssignCommand { get; set; }
        public ICommand HideTooltipCommand { get; set; }
    }
}
