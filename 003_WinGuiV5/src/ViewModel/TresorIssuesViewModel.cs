using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Services;
using Zenlavo.AsyncApi.Messages;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Shows the issues of a single tresor.
    /// </summary>
    public class TresorIssuesViewModel : ViewModelBase
    {
        private CommonTresorViewModel _tresorVm;
        public CommonTresorViewModel TresorVm
        {
            get => _tresorVm;
            set
            {
                if (Equals(_tresorVm, value))
                {
                    return;
                }
                _tresorVm = value;
                NotifyPropertyChanged();
            }
        }

        public override Task OnNavigatedToAsync(object parameter)
        {
            if (!(parameter is TresorIssuesViewModelNavigationParameter navigationParameter))
            {
                return CompletedTask;
            }

            // With no view model passed in, the tresor is looked up in the main model by id; the
            // dictionary indexer throws if the id is missing.
            if (navigationParameter.TresorVm == null)
            {
                var mainService = SimpleIoc.Default.GetInstance<IMainService>();
                TresorVm = mainService.MainModel.TresorsModel.TresorsList[navigationParameter.TresorId];
            }
            else
            {
                TresorVm = navigationParameter.TresorVm;
            }
            return CompletedTask;
        }
    }
}
