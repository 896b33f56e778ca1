/*
 * Holds the texts and the link target for a confirmation dialog whose second line contains a link.
 * Navigation copies them from a parameter object, and a command passes the stored Url to
 * CommonUtils.NavigateToWebsite.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using WinGuiV5.Model.Commands;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Confirmation whose second line carries a link (ConfirmWithLinkWindow): the first line is the
    /// dialog message, then the optional in-between line, then the second line with the link text
    /// between its two halves.
    /// </summary>
    public class ConfirmWithLinkViewModel : ViewModelBase
    {
        private string _firstAndHalfLine;
        private string _secondLineBefore;
        private string _secondLineAfter;
        private string _linkText;
        private string _url;

        public ConfirmWithLinkViewModel()
        {
            // The lambda reads Url when the command runs, not when it is built, so it uses
            // whatever value navigation set last rather than the null present at construction.
            OpenLinkCommand = new DelegateCommand(_ => CommonUtils.NavigateToWebsite(Url));
        }

        public override Task OnNavigatedToAsync(object parameter)
        {
            // Any other parameter type, including null, leaves all five texts unchanged, and the
            // method still completes normally.
            if (parameter is ConfirmWithLinkViewModelNaviagationParameter navParam)
            {
                SecondLineBefore = navParam.SecondLineBefore;
                SecondLineAfter = navParam.SecondLineAfter;
                LinkText = navParam.LinkText;
                Url = navParam.Url;
                FirstAndHalfLine = navParam.FirstAndHalfLine;
            }

            // Nothing here is awaited, so the inherited CompletedTask is returned instead of
            // starting a new task.
            return CompletedTask;
        }

        public string FirstAndHalfLine { get => _firstAndHalfLine; set => SetField(ref _firstAndHalfLine, value); }

        public string SecondLineBefore { get => _secondLineBefore; set => SetField(ref _secondLineBefore, value); }

        public string SecondLineAfter { get => _secondLineAfter; set => SetField(ref _secondLineAfter, value); }

        public string LinkText { get => _linkText; set => SetField(ref _linkText, value); }

        public string Url { get => _url; set => SetField(ref _url, value); }

        public ICommand OpenLinkCommand { get; }
    }
}
