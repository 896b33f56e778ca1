/*
 * Input parameters for link screens opened for the current user: one carries a link view model and
 * a flag for the email-providers screen, the other a live link state.
 */
using Zenlavo.AsyncCore.ManagedWrapper;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Model
{
    class EmailLinkInputParameters : CurrentUserInputParameters
    {
        public LinkViewModel LinkVM { get; set; }
        public bool FromEmailProvidersScreen { get; set; }
    }

    class EditLiveLinksModelInputParameters : CurrentUserInputParameters
    {
        public ProtoWrapper<LiveLinkState> LinkState { get; set; }
    }
}
