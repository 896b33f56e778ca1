/*
 * Presents a CustomErrorParams object to a dialog view. The texts and button flags are read
 * straight from the params, and the email list is copied into an observable collection. Any
 * command the params leave null is replaced by a DelegateCommand that calls back into the share
 * host.
 */
using System.Windows.Input;
using WinGuiV5.Model.Commands;
using WinGuiV5.Utilities.Observables;

namespace WinGuiV5.ViewModel.Share.Refactor
{
    public class CustomErrorViewModel : ClosableViewModel
    {
        private readonly IShareHost _host;
        private readonly CustomErrorParams _param;

        public string Header => _param.Header;
        public string LongText => _param.LongText;
        public string OkText => _param.OkText;
        public string CancelText => _param.CancelText;
        public bool HasOkButton => _param.IsOkVisible;
        public bool HasCancelButton => _param.IsCancelVisible;

        public ICommand OkCommand { get; }
        public ICommand CancelCommand { get; }
        public ICommand CloseCommand { get; }

        /// <summary>
        /// Filled once in the constructor from the params list, so changes made to that list
        /// afterwards are not picked up.
        /// </summary>
        public ObservableCollectionFast<string> EmailList { get; } = new ObservableCollectionFast<string>();

        public CustomErrorViewModel(IShareHost host, CustomErrorParams param)
        {
            _host = host;
            _param = param;
            EmailList.AddRange(_param.EmailList);
            // A command supplied by the caller takes precedence, and a built-in handler is used
            // only when none was given.
            OkCommand = param.OkCommand ?? new DelegateCommand(OkAction);
            CancelCommand = param.CancelCommand ?? new DelegateCommand(CancelAction);
            // With no close command supplied, closing takes the same path as Cancel.
            CloseCommand = param.CloseCommand ?? new DelegateCommand(CancelAction);
        }

        private void CancelAction(object a)
        {
            _host.Cancel();
        }

        private void OkAction(object a)
        {
            _host.Cancel();
        }
    }
}
