using Zenlavo.AsyncApi.Messages;
using System.Windows.Input;
using System.ComponentModel;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Interface for our adtional main windows functions, and variables.
    /// </summary>
    public interface IMainWindowViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Getter-only state; bindings see changes only through PropertyChanged.
        /// </summary>
        bool IsSyncEnabled { get; }
        bool NetworkError { get; }
        bool LogoutInProgress { get; }
        UserspaceState UserState { get; }
        UserspaceState.Types.SubscriptionType Subscription { get; }

        ICommand InitEdrCommand { get; }

        void UpdateStatusBar();
    }
}
