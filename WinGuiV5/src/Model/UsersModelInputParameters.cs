/*
 * Hands a users screen its content switcher, file opener service and main window view model.
 */
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Model
{
    internal class UsersModelInputParameters : CurrentUserInputParameters
    {
        public AdditionalContentSwitcher ContentSwitcher { get; set; }
        public IFileOpenerService FileOpener { get; set; }
        public MainWindowViewModel MainVm { get; set; }
    }
    
}
