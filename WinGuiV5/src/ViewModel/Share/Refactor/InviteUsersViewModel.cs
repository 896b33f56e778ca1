/*
 * Backs a dialog that invites people by email to one tresor, or to a subfolder of it when a
 * relative path is given. Emails typed into a tokenizing text box are checked locally through
 * ValidatorCanAddEmail and by the contact service through ValidatorEmail. Each change to the token
 * list also re-runs validation on a background task, which updates the invalid and restricted
 * flags and may uncheck the domain invitation box. CommandSend turns any pending text into a
 * token, checks formats, copies the good emails into NewUsersEmail and calls SendInvitationAsync.
 * That method invites the members, sorts the failures into policy-blocked ones and ones that get
 * an invitation link, may also invite a single user into the domain, and logs metrics. The
 * constructor needs the tresor to be in the core cache and throws otherwise.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Google.Protobuf.Collections;
using SmartFormat;
using Stateless.Reflection;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Controls;
using WinGuiV5.Enums;
using WinGuiV5.Model;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Services.Share;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Utilities.CollectionExtensions;
using WinGuiV5.Utilities.CSharpExtensions;
using WinGuiV5.Utilities.Observables;
using WinGuiV5.Utilities.PathUtilities;
using WinGuiV5.ViewModel.Share.Refactor.Params;
using WinGuiV5.ZenlavoModel;

namespace WinGuiV5.ViewModel.Share.Refactor;

/// <summary>
/// Holds the state of one invite dialog for one tresor and relative path. Inviting is true while a
/// send runs, and it drives the header text.
/// </summary>
public class InviteUsersViewModel : ClosableViewModel
{
    public static class Types
    {
        /// <summary>
        /// Constructor argument bundle. An empty RelPath means the tresor root, and FolderName then
        /// falls back to the tresor name.
        /// </summary>
        public class ParamInviteUsersViewModel
        {
            public TresorId TresorId { get; }
            public string RelPath { get; }

            public ParamInviteUsersViewModel(TresorId tresorId, string relPath = "")
            {
                TresorId = tresorId;
                RelPath = relPath;
            }
        }
    }

    /// <summary>
    /// Upper bound for PossibleNewMembersCount. For example, 50 tokens plus non-empty pending text
    /// gives 51, so CheckEmailsListLimitReached drops that text and shows a toast.
    /// </summary>
    private const int InviteToTresorEmailsLimit = 50;
    /// <summary>
    /// Only feeds the remaining-characters counter. This class never cuts the message itself.
    /// </summary>
    private const int ShareMessageMaxLength = 150;
    
    private readonly IShareHost _host;
    private readonly ICoreService _coreService;
    private readonly IContactService _contactService;
    private readonly IUserSpecificObjectsService _userSpecificObjectsService;
    private readonly IDialogService _dialogService;
    private readonly ILogger _logger;
    private readonly ITresorService _tresorService;
    private readonly UserSessionLogger _userSessionLogger;
    
    /// <summary>
    /// Cached tresor state resolved in the constructor. TresorId, TresorState, TresorName and
    /// MyPermission all read through it.
    /// </summary>
    private readonly ProtoWrapper<TresorState> _tresorStateWrapper;

    private bool _isPopupOpen;
    private bool _isLastTokenizationFailed;
    private bool _isMessageActivated;
    private string _textNotYetTokenized = "";
    private string _optionalShareMessage = "";
    private string _newUserEmail;
    private bool _isInviteToDomainLeftChecked;
    private string _domainInvitedEmail = "";
    private bool _acceptEnabled;
    private bool _isOutlookConfigured;
    private bool _comingFromNewTresorDialog;
    private bool _inviting;
    private bool _hasInvalidEmails;
    private bool _hasRestrictedEmails;
    /// <summary>
    /// Count seen the last time the collection-change handler ran while the domain option was
    /// visible. It limits the automatic uncheck to the step from zero possible members to one.
    /// </summary>
    private int _possibleNewMembersCountPrevious;
    /// <summary>
    /// Placeholder until RefreshAvailableRoles, called from the constructor, builds the real
    /// dropdown from the available roles.
    /// </summary>
    private PermissionDropdownViewModel _permissionDropdownViewModel = new PermissionDropdownViewModel();
    private Roles _currentRole = Roles.Unknown;

    public PermissionDropdownViewModel PermissionDropdownViewModel
    {
        get => _permissionDropdownViewModel;
        private set
        {
            if (Equals(_permissionDropdownViewModel, value)) return;
            _permissionDropdownViewModel = value;
            NotifyPropertyChanged();
        }
    }

    /// <summary>
    /// SendActionAsync raises this event and reads IsLastTokenizationFailed right after it, so only
    /// a handler that sets that flag before returning affects whether sending continues.
    /// </summary>
    public event EventHandler? TriggerForceTokenization;

    /// <summary>
    /// GetOrAdd stores an empty list for this tresor on first access, so the membership checks in
    /// Validate see no members instead of failing when nothing is cached.
    /// </summary>
    public List<ProtoWrapper<TresorMemberState>> Members =>
        _coreService.Cache.TresorMembers.GetOrAdd(_tresorStateWrapper.TresorId, _ => new List<ProtoWrapper<TresorMemberState>>());
    
    private string RelPath { get; }
    public string FolderName => !RelPath.IsNullOrEmpty() ? RelPath.GetFileName() : TresorName;
    public TresorState TresorState => _tresorStateWrapper.Proto;
    public UserSpecificObjects UserSpecificObjects => _userSpecificObjectsService.UserSpecificObjects;
    public UserspaceState UserspaceState => UserSpecificObjects.UserspaceState;
    /// <summary>
    /// Filled only by SendActionAsync with emails that passed the format check. HasUnsavedChanges
    /// and the domain invitation read it afterwards.
    /// </summary>
    public List<string> NewUsersEmail { get; } = [];
    public CoreBase Core => _coreService.Core;
    public override string AccessibilityName => Resources.Members_Share_InviteMember;
    public string AlsoInviteToDomainCheckboxText => DomainOrganization.Let(it => Smart.Format(Resources.InviteMerge_Checkbox_InviteAlsoIntoDomain, it));
    public string TresorName => TresorState.Name;
    /// <summary>
    /// Relies on the wrapper converting implicitly to its TresorId.
    /// </summary>
    public TresorId TresorId => _tresorStateWrapper;
    public TresorMemberState.Types.Permission MyPermission => TresorState.Permission;
    public ObservableCollection<string> EmailsAlreadyTokenized { get; } = new();
    public ObservableCollectionFast<CompletingUserViewModel> EmailsSuggestions { get; } = new();
    public ICommand CommandSend { get; }
    public ICommand CommandDomainInvitationOnShareTresorToggled { get; }
    public ICommand CommandActivateMessage { get; }
    public ICommand CommandOpenPermissionChangePopup { get; }

    /// <summary>
    /// Changing the pending text also changes the counts and flags derived from it, so those are
    /// notified together with the text itself.
    /// </summary>
    public string TextNotYetTokenized
    {
        get => _textNotYetTokenized;
        set
        {
            if (string.Equals(_textNotYetTokenized, value, StringComparison.Ordinal)) return;
            // The limit check runs only when the text goes from empty to non-empty, not on every
            // keystroke. Clearing the text inside the check re-enters this setter with an empty
            // value, so it does not loop.
            var hadEmptyTextBeforeButNotAfter = _textNotYetTokenized.IsNullOrEmpty() && value.IsNotNullOrEmpty();
            _textNotYetTokenized = value;
            NotifyPropertyChanged(nameof(PossibleNewMembersCount));
            NotifyPropertyChanged(nameof(IsMoreThanOnePossibleMember));
            NotifyPropertyChanged(nameof(IsInviteToDomainTurnedOn));
            NotifyPropertyChanged(nameof(HasAlreadyOrNotYetTokenizedEmail));
            NotifyPropertyChanged();
            
            if (hadEmptyTextBeforeButNotAfter) CheckEmailsListLimitReached();
        }
    }

    public bool IsLastTokenizationFailed
    {
        get => _isLastTokenizationFailed;
        set
        {
            if (_isLastTokenizationFailed == value) return;
            _isLastTokenizationFailed = value;
            NotifyPropertyChanged();
        }
    }

    public bool IsMessageActivated
    {
        get => _isMessageActivated;
        set
        {
            if (_isMessageActivated == value) return;
            _isMessageActivated = value;
            NotifyPropertyChanged();
        }
    }

    public string OptionalShareMessage
    {
        get => _optionalShareMessage;
        set
        {
            if (string.Equals(_optionalShareMessage, value, StringComparison.Ordinal)) return;
            _optionalShareMessage = value;
            NotifyPropertyChanged(nameof(OptionalShareMessageRemainingChars));
            NotifyPropertyChanged();
        }
    }
    
    /// <summary>
    /// For example, a 140-character message shows "10". Anything over 150 characters shows "0"
    /// instead of a negative number.
    /// </summary>
    public string OptionalShareMessageRemainingChars => Math.Max(ShareMessageMaxLength - OptionalShareMessage.Length, 0).ToString();

    public string NewUserEmail
    {
        get => _newUserEmail;
        set
        {
            if (string.Equals(_newUserEmail, value, StringComparison.Ordinal)) return;
            _newUserEmail = value;
            NotifyPropertyChanged();
        }
    }

    public bool IsInviteToDomainLeftChecked
    {
        get => _isInviteToDomainLeftChecked;
        set
        {
            if (_isInviteToDomainLeftChecked == value) return;
            _isInviteToDomainLeftChecked = value;
            NotifyPropertyChanged(nameof(IsInviteToDomainTurnedOn));
            NotifyPropertyChanged();
        }
    }

    public string DomainInvitedEmail
    {
        get => _domainInvitedEmail;
        private set
        {
            if (string.Equals(_domainInvitedEmail, value, StringComparison.Ordinal)) return;
            _domainInvitedEmail = value;
            NotifyPropertyChanged();
        }
    }
    
    public WinGuiV5.Controls.TokenizedAutocompleteTextBox.ValidatorDelegate ValidatorEmail =>
        InnerValidatorEmailAsync;

    public TokenizedAutocompleteTextBox.CanAddDelegate ValidatorCanAddEmail =>
        InnerValidatorCanAddEmail;

    public bool HasAlreadyOrNotYetTokenizedEmail =>
        EmailsAlreadyTokenized.IsNotEmpty() || TextNotYetTokenized.Let(a => a.Contains("@") && a.Contains("."));

    public bool AcceptEnabled
    {
        get => _acceptEnabled;
        set
        {
            if (_acceptEnabled == value) return;
            _acceptEnabled = value;
            NotifyPropertyChanged();
        }
    }

    public bool IsOutlookConfigured
    {
        get => _isOutlookConfigured;
        set
        {
            if (_isOutlookConfigured == value) return;
            _isOutlookConfigured = value;
            NotifyPropertyChanged();
        }
    }

    public bool ComingFromNewTresorDialog
    {
        get => _comingFromNewTresorDialog;
        set
        {
            if (_comingFromNewTresorDialog == value) return;
            _comingFromNewTresorDialog = value;
            NotifyPropertyChanged();
        }
    }

    public bool Inviting
    {
        get => _inviting;
        set
        {
            if (_inviting == value) return;
            _inviting = value;
            NotifyPropertyChanged(nameof(InvitationHeaderText));
            NotifyPropertyChanged();
        }
    }

    public bool HasInvalidEmails
    {
        get => _hasInvalidEmails;
        set
        {
            if (_hasInvalidEmails == value) return;
            _hasInvalidEmails = value;
            NotifyPropertyChanged();
        }
    }

    public bool HasRestrictedEmails
    {
        get => _hasRestrictedEmails;
        set
        {
            if (_hasRestrictedEmails == value) return;
            _hasRestrictedEmails = value;
            NotifyPropertyChanged();
        }
    }

    /// <summary>
    /// While a send runs, the inviting header is shown. Otherwise the domain-only sharing policy
    /// selects its own header. Both are formatted with FolderName.
    /// </summary>
    public string? InvitationHeaderText => Inviting
        ? Resources.Invitation_Header_InvitingMembers.FormatSmart(FolderName)
        : (IsSharingPolicyDomainOnly ? Resources.Inviation_Header_ShareDomainPolicy : Resources.Invitation_Header).FormatSmart(FolderName);
    
    public ObservableCollection<RolesViewModel> AvailableRoles { get; } = [];

    public Roles CurrentRole
    {
        get => _currentRole;
        set
        {
            if (_currentRole == value) return;
            _currentRole = value;
            NotifyPropertyChanged(nameof(CurrentPermissionString));
            NotifyPropertyChanged();
        }
    }
    public string CurrentPermissionString => CurrentRole.ToLocalizedString();
    public string YouEmail => UserSpecificObjects.Email;
    public UserspaceState.Types.SubscriptionType Subscription => UserspaceState.SubscriptionType;
    public string DomainOrganization => UserspaceState.DomainName;
    public bool IsDomainAdmin => UserspaceState.DomainIsAdmin;
    public bool IsDomainOwner => UserspaceState.DomainIsOwner;
    /// <summary>
    /// Purchased seats minus assigned seats. For example, 10 purchased and 7 assigned gives 3. The
    /// result can be zero or negative, and IsFreeSeatAvailable is true only above zero.
    /// </summary>
    public long SeatsOnDisplay => UserspaceState.DomainPurchasedSeatCount - UserspaceState.DomainAssignedSeatCount;
    public bool IsFreeSeatAvailable => SeatsOnDisplay > 0;
    public bool IsSharingPolicyDomainOnly => UserspaceState.TresorSharingPolicy == UserspaceState.Types.SharingPolicy.DomainOnly;
    public bool IsInviteToDomainVisible => IsDomainAdmin && IsFreeSeatAvailable && !IsSharingPolicyDomainOnly;
    /// <summary>
    /// Tokens plus one if there is any pending text. For example, 2 tokens and the text "x" give 3.
    /// </summary>
    public int PossibleNewMembersCount => EmailsAlreadyTokenized.Count + (TextNotYetTokenized.IsNotNullOrEmpty() ? 1 : 0);
    public bool IsMoreThanOnePossibleMember => PossibleNewMembersCount > 1;
    /// <summary>
    /// The user's checkbox choice is kept, but it only takes effect when at most one invitee is
    /// possible.
    /// </summary>
    public bool IsInviteToDomainTurnedOn => IsInviteToDomainLeftChecked && !IsMoreThanOnePossibleMember;
    /// <summary>
    /// Owner is never offered as a role to invite with.
    /// </summary>
    public bool IsOwnerEnabled => false;
    public bool IsManagerEnabled => AvailableRoles.Any(a => a.Role == Roles.Manager && a.IsAvailable);
    public bool IsEditorEnabled => AvailableRoles.Any(a => a.Role == Roles.Editor && a.IsAvailable);
    public bool IsReaderEnabled => AvailableRoles.Any(a => a.Role == Roles.Viewer && a.IsAvailable);
    public bool HasUnsavedChanges => NewUsersEmail.Count > 0;
    
    /// <summary>
    /// Leaves every service field unset, so members that reach the services cannot run on an
    /// instance built this way.
    /// </summary>
    internal InviteUsersViewModel() {}
    public InviteUsersViewModel(IShareHost host, ICoreService coreService, IContactService contactService, IUserSpecificObjectsService userSpecificObjectsService, IDialogService dialogService, ILogger logger, ITresorService tresorService, UserSessionLogger userSessionLogger, Types.ParamInviteUsersViewModel param)
    {
	    _host = host;
	    _coreService = coreService;
	    _contactService = contactService;
	    _userSpecificObjectsService = userSpecificObjectsService;
	    _dialogService = dialogService;
	    _logger = logger;
	    _tresorService = tresorService;
	    _userSessionLogger = userSessionLogger;

	    RelPath = param.RelPath;
        
        // Must come before anything that reads TresorState or TresorId, because those go through
        // _tresorStateWrapper, which is assigned from this lookup.
        if (!_coreService.Cache.Tresors.TryGetValue(param.TresorId, out var tresorState))
	        throw new ArgumentException("There is no tresor with given tresor Id");
        
        _tresorStateWrapper = tresorState;

        // The initial checkbox state uses the same conditions as IsInviteToDomainVisible. It needs
        // the user-specific-objects service, which is assigned above.
        IsInviteToDomainLeftChecked = IsFreeSeatAvailable && IsDomainAdmin && !IsSharingPolicyDomainOnly;
        
        EmailsSuggestions.AddRange(_contactService.GetContactsForTresorShare());
        // Picks CurrentRole and builds the permission dropdown. It reads Subscription, so the
        // services must already be assigned.
        RefreshAvailableRoles(tresorState.Proto);
        
        // Subscribed after setup. From here on, every token added or removed triggers background
        // validation.
        EmailsAlreadyTokenized.CollectionChanged += OnEmailsAlreadyTokenizedCollectionChanged;

        CommandSend = new AsyncDelegateCommand(SendActionAsync);
        CommandActivateMessage = new DelegateCommand(ActivateMessageAction);
        CommandDomainInvitationOnShareTresorToggled = new DelegateCommand(DomainInvitationOnShareTresorToggledAction);
        CloseCommand = new DelegateCommand(CloseAction);
        CommandOpenPermissionChangePopup = new DelegateCommand(OpenPermissionChangePopupAction);
        
        // The environment check runs off the GUI thread. IsOutlookConfigured starts false and
        // raises its change notification once the result arrives.
        DispatcherExtensions.RunInTask(() => IsOutlookConfigured = ContextEnvironment.IsOutlookConfigured());
    }

    public bool IsPopupOpen
    {
        get => _isPopupOpen;
        set
        {
            if (_isPopupOpen == value) return;
            _isPopupOpen = value;
            NotifyPropertyChanged();
        }
    }

    /// <summary>
    /// Called only when the pending text becomes non-empty. The pending text is the one entry it
    /// can discard, and tokens already added are kept.
    /// </summary>
    private void CheckEmailsListLimitReached()
    {
        if (PossibleNewMembersCount <= InviteToTresorEmailsLimit)
        {
            return;
        }

        TextNotYetTokenized = "";
        var toastMessage = Smart.Format(Resources.Toast_MaxInviteesCountLimitReached, InviteToTresorEmailsLimit);
        ToastManager.Instance.ShowToastNotification(toastMessage, MessageBoxIconTypes.Error);
    }
    
    /// <summary>
    /// Closing returns the host to the share-folder view for the same tresor and path, rather than
    /// ending sharing.
    /// </summary>
    private void CloseAction(object? _) => _host.ShareFolder(new ShareFolderParameter(TresorId, RelPath, MetricsSource.Unknown));

    private void OpenPermissionChangePopupAction(object _)
    {
        IsPopupOpen = true;
    }

    /// <summary>
    /// Expects NewUsersEmail to be filled by SendActionAsync. Every email is invited with the one
    /// permission that CurrentRole maps to, together with the optional message and the relative
    /// path.
    /// </summary>
    private async Task SendInvitationAsync()
    {
        Inviting = true;
        var permission = CurrentRole.ToPermission();
        var emails = NewUsersEmail.Select(a => new Zenlavo.AsyncApi.Messages.InviteTresorMembers.Types.Member { Email = a, Permission = permission }).ToList();
        var (resultInviteTresorMembers, error) = await Core.InviteTresorMembersAsync(TresorId, emails, OptionalShareMessage, RelPath).CallAsync();

        // On a call error, every email counts as failed in the metrics. The method then returns
        // after resetting Inviting.
        if (error != null)
        {
            LogInviteResult(successful: 0, failedDuToDomainPolicy: 0, failedOther: emails.Count);
            await App.Current.Logger.LogErrorAsync("Failed to invite members!", error);

            // This error code offers to empty the trash. The invitation is not retried afterwards,
            // so the user has to send again.
            if (error.Code == Error.Types.ErrorCode.EmptyTrashRequired)
            {
                if (await _dialogService.ShowMessageWarningAsync(Resources.Subfolder_EmptyTrashDialog_Title, Resources.Subfolder_EmptyTrashDialog_Ok,
                        Resources.Subfolder_EmptyTrashDialog_Message, Resources.MessageBox_Cancel) == true)
                {
                    await _tresorService.EmptyTrashAsync(TresorId, MetricsSource.Unknown);
                }
            }
            else
            {
                _host.Error(new CustomErrorParams(Resources.Resources_Members_InvitationFailedHeader,
                    emails.Count == 1 ? Resources.Members_InviteUserFailed : Resources.Members_InviteUsersFailed));
            }
            
            Inviting = false;
            return;
        }

        var numOfTotalInvitedMembers = emails.Count;
        // Members the core could not invite directly are listed in CanBeInvitedWithLink. For
        // example, 5 emails with 2 listed there gives 3 successful invites.
        var numOfFailedMembers = resultInviteTresorMembers.CanBeInvitedWithLink?.Count ?? 0;
        var numOfSuccessfullyInvitedMembers = numOfTotalInvitedMembers - numOfFailedMembers;
        var isSharingPolicyDomainOnly = UserspaceState.HasTresorShareRestriction();
        var invitedEmail = emails.FirstOrDefault()?.Email ?? "";
        var numOfLazyInvites = 0;
        var numOfFailedToInvitePeople = 0;

        var resultEmailValidations = new List<(string email, EmailOrDomainValidationResult result)>();
        // Each failed email is validated again. NotAllowedByPolicy marks a policy-blocked invite
        // that is only reported. Any other result sends the email to the invitation-link path.
        if (resultInviteTresorMembers.CanBeInvitedWithLink != null && numOfFailedMembers > 0)
        {
	        foreach (var failedEmailToValidation in resultInviteTresorMembers.CanBeInvitedWithLink)
	        {
		        var validation = await _contactService.ValidateEmailForTresorShareAsync(TresorId, failedEmailToValidation.Email, CurrentRole.ToPermission());

		        resultEmailValidations.Add((failedEmailToValidation.Email, validation));
		        if (validation == EmailOrDomainValidationResult.NotAllowedByPolicy)
			        numOfLazyInvites++;
		        else
			        numOfFailedToInvitePeople++;
	        }
        }
        
        LogInviteResult(numOfSuccessfullyInvitedMembers, numOfLazyInvites, numOfFailedToInvitePeople);
        
        // With exactly one success, the toast names the first sent email that does not appear
        // among the failed ones, compared without regard to case.
        if (numOfSuccessfullyInvitedMembers == 1)
        {
	        var newMemberWasInvited = emails.FirstOrDefault(member =>
		        resultInviteTresorMembers.CanBeInvitedWithLink.All(memberFailed =>
			        !memberFailed.Email.EqualsInvariantCultureIgnoreCase(member.Email)));
            ToastManager.Instance.ShowToastNotification(Smart.Format(Resources.Toast_UserInvited, newMemberWasInvited?.Email ?? string.Empty), MessageBoxIconTypes.Success);
        }

        else if (numOfSuccessfullyInvitedMembers > 1)
        {
            ToastManager.Instance.ShowToastNotification(Smart.Format(Resources.Toast_UsersInvited, numOfSuccessfullyInvitedMembers), MessageBoxIconTypes.Success);
        }
        
        var isDomainInvitationTurnedOnBeforeInviting = IsInviteToDomainTurnedOn; // should be checked before domain invitation, as IsInviteToDomainTurnedOn needs NewUsersEmail which changes after domain invitation
        var isDomainInvitationSucceed = false;
        // Private domain invitation
        if (numOfTotalInvitedMembers == 1
            && !isSharingPolicyDomainOnly
            && isDomainInvitationTurnedOnBeforeInviting)
        {
	        DomainInvitedEmail = invitedEmail;
	        // Sends NewUsersEmail, which at this point holds exactly that one address.
	        var (resultInviteDomainMembers, errorInviteDomainMembers) = await Core.InviteDomainMembersAsync(NewUsersEmail, false).CallAsync();
	        if (errorInviteDomainMembers != null)
	        {
		        await App.Current.Logger.LogErrorAsync("Failed to invite member to the domain with merge flow", errorInviteDomainMembers);
	        }
	        else
	        {
		        // A missing per-member result is replaced by an Unknown error, so the invitation
		        // is counted as failed instead of succeeded.
		        var resultInternal = resultInviteDomainMembers?.Result?.FirstOrDefault();
		        if (resultInternal == null)
		        {
			        resultInternal = new InviteDomainMembersResultInner.Types.MemberResult();
			        resultInternal.Error = new Error { Code = Error.Types.ErrorCode.Unknown };
		        }

		        var domainMemberError = resultInternal.Error;
		        var errorCode = domainMemberError?.Code ?? Error.Types.ErrorCode.NoError;
		        isDomainInvitationSucceed = errorCode.IsNoError();


		        // A dialog explains a domain failure only when the tresor invite for that single
		        // user succeeded. A cause saying the user is already a domain member is ignored
		        // silently.
		        if (!isDomainInvitationSucceed && numOfSuccessfullyInvitedMembers == 1)
		        {
			        var ignoredErrorCause = errorCode == Error.Types.ErrorCode.Unknown && domainMemberError?.Cause?.Message == "LowLevelDomainUserAlreadyMember";
			        if (!ignoredErrorCause)
			        {
				        // A separate cause message selects a different message template. Every
				        // other failure uses the unknown-error template.
				        var alreadyBusinessMember = errorCode == Error.Types.ErrorCode.Unknown && domainMemberError?.Cause?.Message == "LowLevelSubscribeAlreadyBusinessMember";
				        var messageTemplate =
					        alreadyBusinessMember ?
						        Resources.InviteMerge_StatusUpdateDialog_MessageAlreadyBusinessMember
						        : Resources.InviteMerge_StatusUpdateDialog_MessageUnknownError; 

				        // The dialog is shown on the GUI thread at ApplicationIdle priority, so
				        // the state-update work before it finishes first.
				        await DispatcherExtensions.RunOnGuiAsync(() => _dialogService.ShowDialogAsync(new ShareDomainInvitationMergeStatusDialogViewModel()
				        {
					        Email = DomainInvitedEmail,
					        FolderName = FolderName,
					        MessageTemplate = messageTemplate,
				        }, new DialogParameters { IsOkVisible = true}), DispatcherPriority.ApplicationIdle);
			        }
		        }
	        }

	        // Logged for every domain attempt, including a call error, which leaves the result
	        // false.
	        UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.TresorShareDomainInvitation, new Dictionary<string, string>
	        {
		        { "result", isDomainInvitationSucceed.ToMetricsBool() },
	        });
        }

        // With no failures, the host is cancelled. Otherwise policy-blocked emails are reported as
        // an error listing them, and the rest go to an invitation link.
        if (numOfFailedMembers > 0)
        {
	        // Lazy invites (share restriction)
	        if (numOfLazyInvites > 0)
	        {
		        // Rebuilds the blocked list from the stored validations, so the count shown in the
		        // title matches numOfLazyInvites.
		        var lazyUsersEmail = resultInviteTresorMembers.CanBeInvitedWithLink
			        .Where(member => ValidationResultOf(member) == EmailOrDomainValidationResult.NotAllowedByPolicy)
			        .ToList();
		        var lazyUsersNum = lazyUsersEmail.Count;
		        var allUsersNum = numOfSuccessfullyInvitedMembers + lazyUsersNum;
		        _host.Error(new CustomErrorParams(Smart.Format(Resources.SharingPolicy_InvitationFailed_Title, lazyUsersNum, allUsersNum),
			        lazyUsersNum == 1 ? Resources.SharingPolicy_InvitationFailed_Desc_Singular : Resources.SharingPolicy_InvitationFailed_Desc_Plural,
			        emailList: lazyUsersEmail.Select(EmailSelector).ToList()));
	        }
	        
	        // Create link for failed to invited (not share restriction)
	        if (numOfFailedToInvitePeople > 0)
	        {
		        await CreateLinkAsync(resultInviteTresorMembers.CanBeInvitedWithLink
			        .Where(member => ValidationResultOf(member) != EmailOrDomainValidationResult.NotAllowedByPolicy)
			        .ToList(), isDomainInvitationTurnedOnBeforeInviting, isDomainInvitationSucceed, optionalShareMessage: OptionalShareMessage);
		        Inviting = false;
	        }
        }
        else
        {
	        _host.Cancel();
        }
        
        // Logged on every path that got past the invite call error, whether or not failures
        // occurred.
        UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v2_Share_Invite_InviteCount, new Dictionary<string, string>()
        {
	        { "DomainInviterStatus", IsDomainOwner ? "Admin" : IsDomainAdmin ? "Co-Admin" : "Member" },
	        { "InviteToDomainShowed", IsInviteToDomainVisible.ToMetricsBool() },
	        { "InviteToDomainLeftChecked", IsInviteToDomainLeftChecked.ToMetricsBool() },
	        { "SeatsOnDisplay", SeatsOnDisplay.ToString() },
	        { "MessageIncluded", OptionalShareMessage.IsNotNullOrEmpty().ToMetricsBool() },
	        { "NumberOfUsersInvited", numOfTotalInvitedMembers.ToString() },
	        { "FromNewTresors", ComingFromNewTresorDialog.ToMetricsBool() },
	        { "RoleChangeOccurred", (CurrentRole != AvailableRoles.FirstOrDefault(a => a.IsAvailable).Role).ToMetricsBool() },
	        { "ContainsLazyInvite", (numOfFailedMembers > 0 && !isSharingPolicyDomainOnly).ToMetricsBool() },
        });

        // Local Functions
        EmailOrDomainValidationResult ValidationResultOf(Zenlavo.AsyncApi.Messages.InviteTresorMembers.Types.Member member) =>
	        resultEmailValidations.FirstOrDefault(result => result.email.EqualsInvariantCultureIgnoreCase(member.Email)).result;
    }

    private string EmailSelector(Zenlavo.AsyncApi.Messages.InviteTresorMembers.Types.Member member) => member.Email;

    private void DomainInvitationOnShareTresorToggledAction(object _)
    {
	    // Only records a metric. The checkbox state itself comes from the
	    // IsInviteToDomainLeftChecked binding.
	    _userSessionLogger.LogMetricAlways(ExtendedMetricsType.DomainInvitationOnShareTresorToggled, false);
    }
    
    private void ActivateMessageAction(object _) => IsMessageActivated = true;

    /// <summary>
    /// Runs on a background task, so the flags below are updated after the token list has already
    /// changed.
    /// </summary>
    private void OnEmailsAlreadyTokenizedCollectionChanged(object? _, NotifyCollectionChangedEventArgs __)
    {
	    DispatcherExtensions.RunOnBg(async () =>
	    {
		    if (IsInviteToDomainVisible)
		    {
			    // Do autocheck only if individual user invited
			    // If other user invited, then never autocheck
			    if (PossibleNewMembersCount == 1 && _possibleNewMembersCountPrevious == 0)
			    {
				    var textNew = EmailsAlreadyTokenized.FirstOrDefault();
				    if (textNew is not null)
				    {
					    textNew.Let(textNew =>
					    {
						    // GetOrNull gives null when there is no '@'. Two missing domains
						    // therefore compare equal and leave the checkbox unchanged.
						    var myEmailDomain = YouEmail.Split('@').GetOrNull(1) as string;
						    var textNewEmailDomain = textNew.Split('@').GetOrNull(1) as string;
						    if (myEmailDomain != textNewEmailDomain)
							    IsInviteToDomainLeftChecked = false;
					    });
				    }
			    }
			    // Updated only while the domain option is visible. The automatic uncheck therefore
			    // fires on the first single token, not again after tokens are removed and
			    // re-added.
			    _possibleNewMembersCountPrevious = PossibleNewMembersCount;
		    }
		    
		    // Both flags are reset before checking, so removing the last bad token clears them. An
		    // empty list returns with both flags false.
		    HasInvalidEmails = false;
		    HasRestrictedEmails = false;
		    if (EmailsAlreadyTokenized.IsEmpty()) return;

		    foreach (var email in EmailsAlreadyTokenized)
		    {
			    // Results other than these two leave the flags alone.
			    switch (await _contactService.ValidateEmailForTresorShareAsync(TresorId, email, CurrentRole.ToPermission()))
			    {
				    case EmailOrDomainValidationResult.InvalidFormat:
					    HasInvalidEmails = true;
					    break;
				    case EmailOrDomainValidationResult.NotAllowedByPolicy:
					    HasRestrictedEmails = true;
					    break;
			    }
		    }
	    });
    }

    /// <summary>
    /// Sets Inviting first so the header updates at once. Every early exit resets it.
    /// </summary>
    private async Task SendActionAsync(object arg)
    {
        Inviting = true;

        if (TextNotYetTokenized.IsNotNullOrEmpty())
        {
            // Passes null event args. Sending is aborted only when the handler has marked
            // tokenization as failed.
            TriggerForceTokenization?.Invoke(this, null!);
            if (IsLastTokenizationFailed)
            {
                Inviting = false;
                return;
            }
        }
        
        // A second format check with the global validator. A single invalid email aborts the whole
        // send with an error dialog, and nothing is invited.
        int invalids = 0;
        List<string> okay = new();
        foreach (var email in EmailsAlreadyTokenized)
        {
            if (!await App.Current.Global.Validator.ValidateEmailAsync(email))
            {
                invalids++;
            }
            else
            {
                okay.Add(email);
            }
        }

        if (invalids > 0)
        {
            Inviting = false;
            await ShowMessageErrorAsync(Resources.MessageBox_InvalidEmail, Resources.MessageBox_Close);
            return;
        }
        
        // Replaces the list rather than appending, so a repeated send does not carry over earlier
        // addresses.
        NewUsersEmail.Clear();
        NewUsersEmail.AddRange(okay);
        
        if (NewUsersEmail.Count > 0)
        {
            await SendInvitationAsync();
        }
        else
        {
            Inviting = false;
            await ShowMessageWarningAsync(Resources.Invitation_EmptyInviteField, Resources.MessageBox_OK);
        }
    }
    
    /// <summary>
    /// Shows an error message box at a fixed maximum width of 550.
    /// </summary>
    public async Task<bool?> ShowMessageErrorAsync(string title, string okText, string? cancelText = null
    )
	{
        return await _dialogService.ShowMessageAsync(title: title, okText: okText, cancelText: cancelText, iconType: MessageBoxIconTypes.Error, maxWidth: 550);
    }


	/// <summary>
	/// Same as the error variant, but with a warning icon.
	/// </summary>
	public async Task<bool?> ShowMessageWarningAsync(string title, string okText, string? cancelText = null
	)
	{
		return await _dialogService.ShowMessageAsync(title: title, okText: okText, cancelText: cancelText, iconType: MessageBoxIconTypes.Warning, maxWidth: 550);
	}

    /// <summary>
    /// Only users with the Basic subscription see the prompt. The upgrade page opens only on an
    /// explicit true result, not on cancel or null.
    /// </summary>
    private async Task ShowUpgradeWindowAsync()
    {
        if (Subscription is not UserspaceState.Types.SubscriptionType.Basic)
            return;

		var upgradeMessageBoxResult = await _dialogService.ShowMessageAsync(
				title: Resources.NewTresor_InviteOnlyManagers,
				okText: Resources.MessageBox_Upgrade,
				cancelText: Resources.MessageBox_Later,
				iconType: MessageBoxIconTypes.Error,
				maxWidth: 550
			);

        if (upgradeMessageBoxResult.HasValue && upgradeMessageBoxResult.Value)
        {
            await CommonUtils.NavigateToUpgradeSiteAsync(App.Current.Global, UpgradeMetricsType.UpgradeMetrics_MemberPermissionLimit);
        }
    }

    /// <summary>
    /// Roles are added in the order Manager, Editor, Viewer. Editor and Viewer stay listed but are
    /// marked unavailable on the Basic subscription.
    /// </summary>
    public void RefreshAvailableRoles(TresorState tresor)
    {
        AvailableRoles.Clear();
        if (tresor.CanInviteUserWithPermission.Contains(TresorMemberState.Types.Permission.Manager))
        {
	        AvailableRoles.Add(new RolesViewModel(Roles.Manager, true));
        }
        if (tresor.CanInviteUserWithPermission.Contains(TresorMemberState.Types.Permission.Editor))
        {
	        AvailableRoles.Add(new RolesViewModel(Roles.Editor, Subscription != UserspaceState.Types.SubscriptionType.Basic));
        }
        if (tresor.CanInviteUserWithPermission.Contains(TresorMemberState.Types.Permission.Viewer))
        {
	        AvailableRoles.Add(new RolesViewModel(Roles.Viewer, Subscription != UserspaceState.Types.SubscriptionType.Basic));
        }

        // Keeps the current role if it is still available, otherwise takes the first available
        // one, or Unknown if none is available. For example, on Basic with Manager and Editor
        // allowed, the result is Manager.
        if (CurrentRole == Roles.Unknown || AvailableRoles.FirstOrDefault(a => a.Role == CurrentRole)?.IsAvailable != true)
        {
            CurrentRole= AvailableRoles.FirstOrDefault(x => x.IsAvailable)?.Role ?? Roles.Unknown;
        }

        // A fresh dropdown is built on every refresh. The property setter notifies the view
        // because the instance changes.
        PermissionDropdownViewModel = new PermissionDropdownViewModel(AvailableRoles.ToList(), new DelegateCommand(ChangePermission), false);
    }

    private void ChangePermission(object a)
    {
        // Ignores anything that is not a Roles value. Picking the already selected role still
        // closes the popup.
        if (a is not Roles role) return;
        IsPopupOpen = false;

        if (role == CurrentRole) return;
        
        CurrentRole = role;
    }

    /// <summary>
    /// The three counts are written as strings under fixed metric keys.
    /// </summary>
    private void LogInviteResult(int successful, int failedDuToDomainPolicy, int failedOther)
    {
	    var invitationResult = new Dictionary<string, string>
	    {
		    { "successful", successful.ToString() },
		    { "failed_due_to_share_within_domain_policy", failedDuToDomainPolicy.ToString() },
		    { "failed_other", failedOther.ToString() },
	    };

	    UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.InviteMember, invitationResult);
    }

	/// <summary>
	/// Creates one invitation link for the emails that could not be invited directly, then hands
	/// the link URL and those emails to the host's link view.
	/// </summary>
	private async Task CreateLinkAsync(ICollection<Zenlavo.AsyncApi.Messages.InviteTresorMembers.Types.Member> notInvitedMembers, bool isDomainInvitation, bool isDomainInvitationSucceed, string optionalShareMessage = "")
    {
		var invitedMember = notInvitedMembers.ToList();

        // The expiry is midnight today plus 30 days, as Unix time.
        var thirtyDaysInSeconds = (DateTime.Today + TimeSpan.FromDays(30)).ToUnixTime();
        var (resultCreateInvitationLink, createInvitationLinkError) = await Core.CreateInvitationLinkAsync(TresorId, invitedMember, "", "", thirtyDaysInSeconds, false, RelPath).CallAsync();
		
        // On failure, the error is shown and logged, and the method returns before any link
        // metrics are recorded.
        if (createInvitationLinkError != null)
        {
            _host.Error(new CustomErrorParams(Resources.Generic_Error, Resources.InvitationLink_LinkCreationFailed, Resources.MessageBox_OK));
            await App.Current.Logger.LogErrorAsync("Failed to create invitation link!", createInvitationLinkError);
            return;
        }

		UserSessionLogger.Helper.AddFlow(MetricsFlow.InvitationLinkFlow, ExtendedMetricsType.InvitationLinkCreated, "", "", "minimal", true);
		UserSessionLogger.Helper.UpdateProperty(MetricsFlow.InvitationLinkFlow, "invited_count", notInvitedMembers.Count.ToString());
		UserSessionLogger.Helper.UpdateProperty(MetricsFlow.InvitationLinkFlow, "invite_message", !string.IsNullOrEmpty(OptionalShareMessage));
		// Records schema version "3" when the cached tresor reports V3, otherwise "2".
		UserSessionLogger.Helper.UpdateProperty(MetricsFlow.InvitationLinkFlow, "gkf_schema_version", _coreService.Cache.Tresors[TresorId].Proto.IsV3() ? "3" : "2");

		_host.ShareInvitationLink(new ShareInvitationLinkViewModel.Types.ParamShareInvitationLinkViewModel(
			notInvitedMembers.Select(static (_) => _.Email).ToList(), isDomainInvitation, isDomainInvitationSucceed,
			resultCreateInvitationLink?.Url, TresorId, FolderName, true, optionalShareMessage));
    }

    /// <summary>
    /// Pairs each candidate email with an error message, or with null if it may be added. The text
    /// box receives every pair, while the user sees at most one toast.
    /// </summary>
    private IEnumerable<KeyValuePair<string, string>> InnerValidatorCanAddEmail(IEnumerable<string> emails)
    {
        var emailsChecked = emails.Select(email => new KeyValuePair<string, string>(email , Validate(email))).ToList();
        
        // More than one rejected email gives a generic toast. Exactly one gives that email's own
        // message.
        int numberOfEmailsWithError = emailsChecked.Count(a => a.Value != null);
        if (numberOfEmailsWithError > 1)
        {
	        // More than one failed -> show general toast message saying some failed
	        DispatcherExtensions.RunInGuiTask(async () =>
	        {
		        // Here delay is needed to refresh autocompleteenum state after toast apears, only one token will be added in cases when there are multiple incorrect tokens, and user presses shortcut.
				await Task.Delay(100);
                ToastManager.Instance.ShowToastNotification(Resources.Members_SomeEmailsFailedToAdd, MessageBoxIconTypes.Error);
		    });
        }
        else if (numberOfEmailsWithError > 0)
        {
            DispatcherExtensions.RunInGuiTask(ToastActionAsync);
        }
        return emailsChecked;
        
        // Local Functions
        async Task ToastActionAsync()
        {
	        await Task.Delay(100);
	        var errorMessage = emailsChecked.FirstOrDefault(a => a.Value != null).Value ?? "";
	        ToastManager.Instance.ShowToastNotification(errorMessage, MessageBoxIconTypes.Error);
        }

        string? Validate(string email)
        {
	        // This duplicate check uses exact string equality, while the check against the user's
	        // own email below ignores case.
	        if (EmailsAlreadyTokenized.Contains(email))
	        {
		        return $"{Resources.Members_AlreadyInvited} ({email})";
	        }
			
	        if (YouEmail.EqualsInvariantCultureIgnoreCase(email))
	        {
		        return Resources.Members_YouInviteYourself;
	        }

	        // Test accounts and regular accounts cannot invite each other. Both addresses must
	        // either end with the test suffix or both not end with it.
	        if (YouEmail.EndsWith("@test-accounts.example") && !email.EndsWith("@test-accounts.example"))
	        {
		        return Resources.Members_Error_NoProdAccounts;
	        }

	        if (!YouEmail.EndsWith("@test-accounts.example") && email.EndsWith("@test-accounts.example"))
	        {
		        return Resources.Members_Error_NoTestAccounts;
	        }

	        // Collects every cached membership with this email, compared without regard to case,
	        // so memberships on this path, a parent path or child paths can be told apart.
	        var allMembersWithThatEmail = Members
		        .Where(tresorMemberStateWrapper => tresorMemberStateWrapper.Proto.Email().EqualsInvariantCultureIgnoreCase(email))
		        .UnWrap().ToList();

	        var invitingMemberIsAlreadyMemberInThisDirectory = allMembersWithThatEmail
		        .Any(tresorMemberState => tresorMemberState.IsBelongToThisRelPathOrParentRelPath(RelPath));

	        var invitingMemberIsAlreadySubDirectoryMember = allMembersWithThatEmail
		        .Where(tresorMemberState => tresorMemberState.IsBelongToChildRelPathOf(RelPath))
		        .ToList();

	        // A membership on this path or a parent wins over subfolder memberships. One subfolder
	        // membership names that folder, and several give a generic message.
	        if (invitingMemberIsAlreadyMemberInThisDirectory) return Resources.Members_InviterAlreadyMember;
	        if (invitingMemberIsAlreadySubDirectoryMember.Count == 1)
		        return Resources.Subfolder_InvitationError_AlreadySubfolderMember_OnlyOne
			        .FormatSmart(invitingMemberIsAlreadySubDirectoryMember.First().RelPath.GetFileName());
	        if (invitingMemberIsAlreadySubDirectoryMember.Count > 1)
		        return Resources.Subfolder_InvitationError_AlreadySubfolderMember;

	        return null;
        }
    }

    /// <summary>
    /// Asks the contact service to validate the email, passing RelPath as well. Only a Valid result
    /// counts as true, and it is returned in a tuple together with the email.
    /// </summary>
    public async Task<Tuple<bool, string>> InnerValidatorEmailAsync(string email)
    {
	    var validity = await _contactService.ValidateEmailForTresorShareAsync(TresorId, email, CurrentRole.ToPermission(), RelPath);
        return (validity == EmailOrDomainValidationResult.Valid).To(email);
    }
}
