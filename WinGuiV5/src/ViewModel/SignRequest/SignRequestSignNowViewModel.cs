/*
 * View model built from a live link state. The constructor reads the link URL, file name and
 * database id once. Sign now passes LinkUrl to CommonUtils.NavigateToWebsite and then calls Cancel
 * on the host, while sign later only calls Cancel. The nested Factory holds the host and the user
 * service, so callers supply just the link state for each view model.
 */
using System.Windows.Input;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model.Commands;
using WinGuiV5.Services;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel.SignRequest
{
    public class SignRequestSignNowViewModel : ViewModelBase
    {
        private readonly ISignRequestCreateHost _host;
        private readonly IUserSpecificObjectsService _userSpecificObjectsService;

        private ZenlavoModel.GlobalData Global { get { return _userSpecificObjectsService.UserSpecificObjects.Global.GlobalSpecificData; } }

        public ICommand SignNowCommand { get; }
        public ICommand SignLaterCommand { get; }
        public string LinkUrl { get; }
        public string FileName { get; }
        private string DatabaseId { get; }

        public SignRequestSignNowViewModel(ISignRequestCreateHost host,
            IUserSpecificObjectsService userSpecificObjectsService,
            ProtoWrapper<Zenlavo.AsyncApi.Messages.LiveLinkState> linkState)
        {
            _host = host;
            _userSpecificObjectsService = userSpecificObjectsService;

            // The link state's Proto is read here, and the values are copied into get-only
            // properties, so later changes to the link state are not reflected.
            LinkUrl = linkState.Proto.Url;
            FileName = linkState.Proto.FileName;
            DatabaseId = linkState.Proto.DatabaseId;

            SignNowCommand = new DelegateCommand(SignNowAction);
            SignLaterCommand = new DelegateCommand(SignLaterAction);
        }

        private void SignLaterAction(object obj)
        {
            _host.Cancel();
        }

        private void SignNowAction(object obj)
        {
            CommonUtils.NavigateToWebsite(LinkUrl, UTMsource.App);
            // Cancel runs after the website call returns, so both commands end the flow through
            // the host the same way.
            _host.Cancel();
        }

        public class Factory
        {
            private readonly ISignRequestCreateHost _host;
            private readonly IUserSpecificObjectsService _userSpecificObjectsService;

            public Factory(ISignRequestCreateHost host, IUserSpecificObjectsService userSpecificObjectsService)
            {
                _host = host;
                _userSpecificObjectsService = userSpecificObjectsService;
            }
            public SignRequestSignNowViewModel Create(ProtoWrapper<Zenlavo.AsyncApi.Messages.LiveLinkState> linkState)
            {
                // Target-typed new: each call builds a fresh view model that shares the factory's
                // host and service.
                return new(_host, _userSpecificObjectsService, linkState);
            }
        }
    }

    public class SignRequestSignNowViewModelDesignTime : SignRequestSignNowViewModel
    {
        public SignRequestSignNowViewModelDesignTime()
            : base(null, null, null)
        {

        }
    }
}
