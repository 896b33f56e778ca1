/*
 * View model holding the TresorState of one tresor whose issues are shown. On navigation it
 * accepts either a bare TresorId, which it wraps into a TresorIssuesViewModelNavigationParameter,
 * or such a parameter directly. It then uses the supplied state, or when that is null, takes the
 * state from the core service's cache, which it resolves from the IoC container.
 */
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Services;
using Zenlavo.AsyncApi.Messages;

namespace WinGuiV5.ViewModel
{
    public class TresorIssuesViewModel : ViewModelBase
    {
        private TresorState _tresorVm;
        public TresorState TresorVm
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
            // Lets callers pass just an id. The wrapped parameter has a null TresorVm, so the
            // cache lookup below always runs for it.
            if (parameter is Zenlavo.AsyncCore.ManagedWrapper.TresorId tresorId)
            {
                parameter = new TresorIssuesViewModelNavigationParameter { TresorId = tresorId };
            }
            if (!(parameter is TresorIssuesViewModelNavigationParameter navigationParameter))
            {
                return CompletedTask;
            }

            // With no tresor state passed in, the tresor is looked up in the core cache by id; the
            // dictionary indexer throws if the id is missing.
            if (navigationParameter.TresorVm == null)
            {
                var coreService = SimpleIoc.Default.GetInstance<ICoreService>();
                TresorVm = coreService.Cache.Tresors[navigationParameter.TresorId].Proto;
            }
            else
            {
                TresorVm = navigationParameter.TresorVm;
            }
            return CompletedTask;
        }
    }
}
