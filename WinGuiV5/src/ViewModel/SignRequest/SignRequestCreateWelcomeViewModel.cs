/*
 * Gives the sign-request welcome step two commands that forward straight to the host, to start
 * from a local or a cloud source; the host is held only by these lambdas.
 */
using System.Windows.Input;
using WinGuiV5.Model.Commands;

namespace WinGuiV5.ViewModel.SignRequest
{
    public class SignRequestCreateWelcomeViewModel : ClosableViewModel
    {
        public ICommand InitFromLocalCommand { get; }
        public ICommand InitFromCloudCommand { get; }

        public SignRequestCreateWelcomeViewModel(ISignRequestCreateHost host)
        {
            InitFromLocalCommand = new DelegateCommand(_ => host.InitFromLocal());
            InitFromCloudCommand = new DelegateCommand(_ => host.InitFromCloud());
        }
    }

    public class SignRequestCreateWelcomeViewModelDesignTime : SignRequestCreateWelcomeViewModel
    {
        public SignRequestCreateWelcomeViewModelDesignTime() : base(null)
        {
        }
    }
}
