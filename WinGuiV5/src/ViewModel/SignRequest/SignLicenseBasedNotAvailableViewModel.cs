/*
 * Builds a dialog that blocks a sign-request action and offers a way forward. The constructor
 * picks the title, message, main button text and main command once. The choice depends on whether
 * the user is assigned, whether a limit was reached, and a hidden feature flag read from the
 * cached userspace state. Every command first closes the dialog through the GUI dispatcher. It
 * then hands off to the sign-request service, opens a help page or starts a support contact.
 */
using System.Threading.Tasks;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;

namespace WinGuiV5.ViewModel.SignRequest
{
    public class SignLicenseBasedNotAvailableViewModel : DialogViewModel
    {
        private readonly ICoreService _coreService;
        private readonly ISignRequestService _signRequestService;
        /// <summary>
        /// This reads through the core service cache on every access, so the core service must
        /// already be stored when the constructor reads the flag below.
        /// </summary>
        public Zenlavo.AsyncApi.Messages.UserspaceState UserSpaceState => _coreService.Cache.UserspaceState;

public string Title { get; }
public string Message { get; }
public string ActionText { get; }
public System.Windows.Input.ICommand ActionCommand { get; }
bool _hasContactSupport;
/// <summary>
/// The setter raises a change notification only when the value actually changes.
/// </summary>
public bool HasContactSupport
{
    get { return _hasContactSupport;
    }

    set
    {
        if (_hasContactSupport == value)
        {
            return;
}

_hasContactSupport = value;
        NotifyPropertyChanged(nameof(HasContactSupport));
    }
}
public System.Windows.Input.ICommand LearnMoreCommand { get; }
public System.Windows.Input.ICommand ContactSupportCommand { get; }

public SignLicenseBasedNotAvailableViewModel(ICoreService coreService, ISignRequestService signRequestService, bool isAssigned, bool isLimitReached = false)
{
    _coreService = coreService;
    _signRequestService = signRequestService;

    // The flag is read once, so a later change to it does not alter the text and command already
    // chosen.
    var hasEsignRequestAccessHiddenFeatureFlag = UserSpaceState.HasEsignRequestAccessHiddenFeatureFlag();

    // At the limit, contact support is hidden in both cases. Assigned users get the
    // request-signatures action and everyone else gets the purchase flow.
    if (isLimitReached)
    {
        Title = Resources.SignRequest_Dialog_LimitReached_Title;
        Message = isAssigned ? Resources.SignRequest_LicenseBased_Assigned_Dialog_LimitReached_Message : Resources.SignRequest_LicenseBased_Upsell_Dialog_LimitReached_Message;
        HasContactSupport = false;
        ActionText = isAssigned ? Resources.SignRequest_LicenseBased_Assigned_Request_Signatures : Resources.SignRequest_LicenseBased_Upsell_Purchase_Signatures;
        ActionCommand = isAssigned ? new DelegateCommand(RequestSignaturesAction) : new AsyncDelegateCommand(PurchaseActionAsync);
    }
    else
    {
        Title = isAssigned ? Resources.SignRequest_NoFeature_Title_LicenseBased : Resources.SignRequest_Empty_Admin_Title_LicenseBased;
        Message = isAssigned ? Resources.SignRequest_Empty_Assigned_Message_LicenseBased : Resources.SignRequest_Empty_Admin_Message_LicenseBased;
        // Only users who are not assigned see the contact-support option when no limit has been
        // reached.
        HasContactSupport = !isAssigned;
        // The nested conditional works out as follows. Assigned with the flag gives the okay text.
        // Assigned without the flag gives request access. Not assigned gives purchase. For
        // example, isAssigned true with the flag false yields the request-access label.
        ActionText = isAssigned ? hasEsignRequestAccessHiddenFeatureFlag ? Resources.WhatsNew_Okay : Resources.SignRequest_Empty_Assigned_RequestAccess : Resources.SignRequest_Empty_Admin_Button_Purchase;
        // The branches must mirror ActionText above so the button label matches its command. For
        // example, assigned with the flag only closes the dialog.
        ActionCommand = isAssigned ? hasEsignRequestAccessHiddenFeatureFlag ? new DelegateCommand(CloseAction) : new DelegateCommand(RequestAccessAction) : new AsyncDelegateCommand(PurchaseActionAsync);
    }

    LearnMoreCommand = new DelegateCommand(LearnMoreAction);
    ContactSupportCommand = new AsyncDelegateCommand(ContactSupportActionAsync);
}

private void LearnMoreAction(object a)
{
    // The dialog is closed before the browser opens, so the dialog does not stay on screen over
    // the page.
    DispatcherExtensions.RunOnGui(CloseDialog);
    CommonUtils.NavigateToWebsite(@"https://vendor.example/r/qes-billing-knowledgebase", UTMsource.App);
}

private void CloseAction(object a)
{
    DispatcherExtensions.RunOnGui(CloseDialog);
}

private void RequestAccessAction(object a)
{
    DispatcherExtensions.RunOnGui(CloseDialog);
    _signRequestService.RequestAccessAction();
}

private void RequestSignaturesAction(object a)
{
    DispatcherExtensions.RunOnGui(CloseDialog);
    _signRequestService.RequestSignaturesAction();
}

private async Task ContactSupportActionAsync(object a)
{
    DispatcherExtensions.RunOnGui(CloseDialog);
    // Support is contacted with an empty message and the internal-server-error code.
    await CommonUtils.ContactSupportAsync(string.Empty, Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode.InternalServerError);
}

private async Task PurchaseActionAsync(object a)
{
    DispatcherExtensions.RunOnGui(CloseDialog);
    // The dialog is closed first, and then the service's purchase flow is awaited.
    await _signRequestService.PurchaseActionAsync();
}
    }
}
