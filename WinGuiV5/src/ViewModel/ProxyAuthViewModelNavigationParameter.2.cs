/*
 * Navigation payload holding a proxy host name and its port number.
 */
namespace WinGuiV5.ViewModel
{
    public class ProxyAuthViewModelNavigationParameter
    {
        public string Host { get; set; }
        public int Port { get; set; }
    }
}
