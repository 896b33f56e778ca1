/*
 * Page view model that takes TresorsVm from the main window view model reached through
 * IMainService. It also keeps one CloudBrowserModel across navigations. A navigation with a null
 * parameter and an existing model only re-sorts the browser. Any other navigation disposes the old
 * browser view model, then creates and initializes a new model.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using System.Threading.Tasks;
using WinGuiV5.Enums;
using WinGuiV5.Model;
using WinGuiV5.Services;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel
{
    public class TresorsPageViewModel : ViewModelBase
    {
        public TresorsViewModel TresorsVm { get; }

        public MainWindowViewModel MainWindowVm { get; }

        private CloudBrowserModel cloudBrowserModel;
        public CloudBrowserModel CloudBrowserM
        {
            get
            {
                return cloudBrowserModel;
            }
            set
            {
                if (Equals(cloudBrowserModel, value))
                {
                    return;
                }
                cloudBrowserModel = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Leaves MainWindowVm and TresorsVm null.
        /// </summary>
        [System.Obsolete("Only for designer")]
        public TresorsPageViewModel()
        {
        }

        [PreferredConstructor]
        public TresorsPageViewModel(IMainService mainService)
        {
            MainWindowVm = mainService.MainModel.MainWindowVm;
            TresorsVm = MainWindowVm.TresorsVm;
        }

        public override async Task OnNavigatedToAsync(object parameter)
        {
            // Keeps the current model and its state; the re-sort is skipped when the model has no
            // CloudBrowserVm.
            if (parameter == null && this.CloudBrowserM != null)
            {
                this.CloudBrowserM.CloudBrowserVm?.ReSort();
                return;
            }

            if (this.CloudBrowserM?.CloudBrowserVm != null)
                this.CloudBrowserM.CloudBrowserVm.Dispose();

            this.CloudBrowserM = new CloudBrowserModel();
            // The cast uses as, so a parameter that is not an IModelInputParameters reaches
            // Initialize as null.
            this.CloudBrowserM.Initialize(parameter as IModelInputParameters);
        }
    }
}
