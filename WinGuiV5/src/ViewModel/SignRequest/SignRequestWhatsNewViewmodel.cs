/*
 * Dialog view model announcing signing requests, with four commands that each close the dialog.
 * Try fetches the account portal manage URL and opens it with an added trial query entry. Go to
 * requests navigates to the requests list with WhatsNew as the source. Learn more opens a page,
 * and later only closes. The protected parameterless constructor leaves services and commands
 * unset for the design-time subclass.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model.Commands;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.View.Tutorials;

namespace WinGuiV5.ViewModel.SignRequest;

internal class SignRequestWhatsNewViewmodel : DialogViewModel
{
    private readonly IUserSpecificObjectsService _userSpecificObjectsService;
    private readonly ISignRequestService _signRequestService;
    private readonly ICoreService _coreService;

    private UserspaceState UserspaceState => _userSpecificObjectsService.UserSpecificObjects.UserspaceState;
    /// <summary>
    /// Evaluated on every read from the current userspace state, so it reflects changes but raises
    /// no change notification.
    /// </summary>
    public bool IsAssignedUser => UserspaceState.GetUserType() == SignRequestTutorial.Types.UserType.Assigned;
    public bool IsDocumentSigningEnabled => UserspaceState.IsSimpleDocumentSigningEnabled();

    public ICommand TryCommand { get; }
    public ICommand GoToRequestsCommand { get; }
    public ICommand LaterCommand { get; }
    public ICommand LearnMoreCommand { get; }

    protected SignRequestWhatsNewViewmodel()
    {
    }

    public SignRequestWhatsNewViewmodel(IUserSpecificObjectsService userSpecificObjectsService, ISignRequestService signRequestService, ICoreService coreService)
    {
        _userSpecificObjectsService = userSpecificObjectsService;
        _signRequestService = signRequestService;
        _coreService = coreService;

        TryCommand = new AsyncDelegateCommand(TryActionAsync);
        GoToRequestsCommand = new DelegateCommand(GoToRequestAction);
        LearnMoreCommand = new DelegateCommand(LearnMoreAction);
        LaterCommand = new DelegateCommand(_ => CloseDialog());
    }

    private void LearnMoreAction(object a)
    {
        CloseDialog();
        CommonUtils.NavigateToWebsite("https://www.vendor.example/r/esignature", UTMsource.App);
    }

    private void GoToRequestAction(object a)
    {
        CloseDialog();
        // Passes the default Id instead of a specific item, along with WhatsNew as the navigation
        // source.
        _signRequestService.NavigateAndSelectItem(default(Id), SourceNavigation.WhatsNew);
    }

    private async Task TryActionAsync(object a)
    {
        try
        {
            // Item1 holds the portal URL message. When it is null the method returns early, and
            // the finally block still closes the dialog.
            var result = await _coreService.Core.GetAccountPortalUrlAsync(GetAccountPortalUrl.Types.Subpage.Manage).CallAsync();
            if (result.Item1 is not { } url)
            {
                return;
            }

            // The single dictionary entry open-esign-trial=WhatsNew is handed to ExtendQuery on
            // the portal URI before it is turned back into a string.
            var uri = new Uri(url.Url_).ExtendQuery(new Dictionary<string, string>
                {
                    {"open-esign-trial", "WhatsNew"}
                })
                .ToString();

            CommonUtils.NavigateToWebsite(uri, UTMsource.App);
        }
        finally
        {
            // Runs after success, an early return or an exception, and an exception still
            // propagates to the command afterward.
            CloseDialog();
        }
    }
}

internal class SignRequestWhatsNewViewmodelDesignTime : SignRequestWhatsNewViewmodel
{
    /// <summary>
    /// These hide the base properties with constant true values, so the design view never reads the
    /// userspace state.
    /// </summary>
    public bool IsAssignedUser => true;
    public bool IsDocumentSigningEnabled => true;
}
