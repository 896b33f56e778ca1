using System.Security;
using System.Threading.Tasks;
using System.Windows.Input;
using WinGuiV5.Model.Commands;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Asks for the user name and password of a proxy that requires authentication
    /// (ProxyAuthWindow). The callers read Username and Password after the dialog returns true.
    /// </summary>
    public class ProxyAuthViewModel : ViewModelBase
    {
        private string _host;
        private int _port;
        private string _username;
        private SecureString _password = new SecureString();
        private bool _rememberCredentials;

        public ProxyAuthViewModel()
        {
            // Remembered credentials go to the protected proxy credentials file; otherwise that
            // file is removed.
            SaveCredentialsCommand = new DelegateCommand(remember =>
            {
                if (remember is bool doRemember && doRemember)
                {
                    CommonUtils.Backoff(() => ContextEnvironment.SetProxyCredentialsData(new SecureStoreData { UserEmail = Username, LoginSecret = Password.ToByteArray() }));
                }
                else
                {
                    ContextEnvironment.RemoveProxyCredentialsData();
                }
            });
        }

        public override Task OnNavigatedToAsync(object parameter)
        {
            if (parameter is ProxyAuthViewModelNavigationParameter navParam)
            {
                InitializeProxyAuthViewModel(navParam.Host, navParam.Port);
            }

            return CompletedTask;
        }

        public void InitializeProxyAuthViewModel(string host, int port)
        {
            Host = host;
            Port = port;
            Username = string.Empty;
            Password = new SecureString();
        }

        public string Host { get => _host; set => SetField(ref _host, value); }

        public int Port { get => _port; set => SetField(ref _port, value); }

        public string Username { get => _username; set => SetField(ref _username, value); }

        /// <summary>
        /// Set by the window from its password box when the user confirms.
        /// </summary>
        public SecureString Password { get => _password; set => SetField(ref _password, value); }

        public bool RememberCredentials { get => _rememberCredentials; set => SetField(ref _rememberCredentials, value); }

        public ICommand SaveCredentialsCommand { get; }
    }
}
