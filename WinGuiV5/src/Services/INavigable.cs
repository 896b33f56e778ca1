/*
 * Declares a page that can be navigated to and from, with a sync hook and an async hook for each
 * direction, a settable page name and a back-navigation check.
 */
using System.Threading.Tasks;

namespace WinGuiV5.Services
{
    public interface INavigable
    {
        bool AllowGoBack();

        string PageName { get; set; }
        void OnNavigatedTo(object parameter);

        Task OnNavigatedToAsync(object parameter);

        void OnNavigatedFrom(object parameter);

        Task OnNavigatedFromAsync(object parameter);
    }
}
