/*
 * Proxy host and port handed to the proxy authentication view model.
 */
namespace WinGuiV5.ViewModel
{
    public class ProxyAuthViewModelNavigationParameter
    {
        public string Host { get; set; }
        public int Port { get; set; }
    }
}
