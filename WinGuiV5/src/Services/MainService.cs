/*
 * Holds the MainModel handed to Initialize; MainModel stays null until then, and NavigationService
 * reads its MainWindowVm.
 */
using WinGuiV5.Model;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Services
{
    public class MainService : IMainService
    {
        public MainModel MainModel 
        { 
            get; 
            private set; 
        }

        public void Initialize(MainModel mainModel)
        {
            MainModel = mainModel;
        }
    }
}
