/*
 * Gives a view model a settable reference to its ShareViewModel host.
 */
namespace WinGuiV5.ViewModel
{
    internal interface IShareChildViewModel
    {
        ShareViewModel HostVM { get; set; }
    }
}
