/*
 * Backs the screen shown once a live link exists. From it the user can copy the link, pick an
 * email provider to send it, and change who may open the link and whether it is writable.
 * OnNavigatedToAsync finds the link and its tresor in the core cache, loads the inherited link
 * state, and then InitializeAsync derives the screen flags and builds every command. The whitelist
 * and access commands all go through SaveWhitelistSettingsAsync. That method fits the requested
 * change to tracking, writable and policy rules, may ask for a password through
 * AskForPasswordIfNeededAsync, calls ModifyLiveLinkAsync, logs metrics, and calls
 * OnNavigatedToAsync again to refresh. The Metric taken from the navigation parameter is shared
 * with CopyCommand, OnCancel and SetMetricProvider, which record how the link left the screen.
 */
using GalaSoft.MvvmLight.Ioc;
using SmartFormat;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Security;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Enums.Share;
using WinGuiV5.Exceptions;
using WinGuiV5.MarkupExtensions;
using WinGuiV5.Metrics.LiveLink;
using WinGuiV5.Metrics.LiveLink.Enums;
using static WinGuiV5.Metrics.LiveLink.LiveLinkMetrics.Types;
using WinGuiV5.Model;
using WinGuiV5.Model.Commands;
using WinGuiV5.Model.ShareModels;
using WinGuiV5.Services;
using WinGuiV5.Services.Share;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Utilities.CollectionExtensions;
using WinGuiV5.ViewModel.Share.Refactor.Params;

namespace WinGuiV5.ViewModel.Share.Refactor.LiveLink;

/// <summary>
/// Adds screen state, commands and the save path on top of LinkSettingsViewModelBase. Members used
/// here but not declared here, such as WhiteListType, IsWritable, IsDownloadProtected, Tracking,
/// Metric and LinkId, are inherited.
/// </summary>
public class LinkCreatedViewModel : LinkSettingsViewModelBase, ISendLinkInEmailViewModel, ICancelable
{
    private List<string> _optionalRecipients;
    private string _optionalShareMessage;
    private Action _setFocus;

    /// <summary>
    /// When true, Header shows the send-in-email text. GoToProvidersScreenCommand sets it, and each
    /// InitializeAsync resets it to false.
    /// </summary>
    private bool _isOnEmailProvidersScreen;
    private ICommand _goToProvidersScreenCommand;
    private ICommand _copyCommand;

    /// <summary>
    /// These three flags, together with _isOnEmailProvidersScreen, pick the Header text, so each of
    /// their setters also raises Header.
    /// </summary>
    private bool _isFromModified;
    private bool _isFromActivation;
    private FlowType _flow;
    private CreateLiveLinkParameter _param;
    private bool _isFromFileRequest;

    /// <summary>
    /// Holds a local copy of a flag kept in App.Current.Global, so a popup the user dismissed once
    /// stays hidden for later instances of this view model.
    /// </summary>
    private bool _isPopupWhiteListOkClicked;

    /// <summary>
    /// AskForPasswordIfNeededAsync fills this, and SaveWhitelistSettingsAsync reads it only when it
    /// has to send a new password.
    /// </summary>
    private SecureString _password;
    private ObservableCollection<LinkSendMethodViewModel> _linkSendMethods;
    private Action _finishedAction;
    private Func<Task> _onlyAllowedUsersAction;

    /// <summary>
    /// Starts as a delegate that returns false, so callers can invoke it before a host assigns a
    /// real one.
    /// </summary>
    private Func<bool> _isUploading = () => false;
    /// <summary>
    /// Starts as a command that does nothing, so a binding has something to execute until the host
    /// replaces it.
    /// </summary>
    private ICommand _cancelCommand = new DelegateCommand(_ => { });

    private bool _isLinkAutoDeletionWarningVisible;

    /// <summary>
    /// These two are computed in InitializeAsync from policy, flow and link type, and are not
    /// otherwise derived.
    /// </summary>
    private bool _isWritableEnabled;
    private bool _isInDoubleDropdownMode;

    /// <summary>
    /// Policy forces download protection when the user cannot change it and the default is on;
    /// InitializeAsync sets this from UserspaceState.
    /// </summary>
    private bool _isDownloadProtectionForced;
    private bool _isUpgradeAvailable;

    private ICommand _commandChangeWhiteListType;
    private ICommand _commandChangeLinkAccessType;
    private ICommand _commandManagerUsers;
    private ICommand _commandWhiteListPopupClose;
    private ICommand _linkAutoDeletionWarningDismissCommand;
    private ICommand _linkSettingsCommand;

    /// <summary>
    /// The two warning flags are set only for download-protected files whose watermark cannot be
    /// applied, either because of size or because of format.
    /// </summary>
    private bool _isUnableToOpenDueToSizeAndDPWarningVisible;
    private bool _isUnableToOpenDueToExtensionAndDPWarningVisible;
    private bool _hasDomainOnlyFromCreatorInDifferentSubscription;

    /// <summary>
    /// Equals on a List compares references, so assigning a new list with the same items still
    /// raises change notification.
    /// </summary>
    public List<string> OptionalRecipients
    {
        get => _optionalRecipients;
        set
        {
            if (Equals(_optionalRecipients, value)) return;
            _optionalRecipients = value;
            NotifyPropertyChanged();
        }
    }

    public string OptionalShareMessage
    {
        get => _optionalShareMessage;
        set
        {
            // Uses ordinal comparison, so a change of case alone counts as a new value; null
            // compared with null is equal and raises nothing.
            if (string.Equals(_optionalShareMessage, value, StringComparison.Ordinal)) return;
            _optionalShareMessage = value;
            NotifyPropertyChanged();
        }
    }

    public Action SetFocus
    {
        get => _setFocus;
        set
        {
            if (Equals(_setFocus, value)) return;
            _setFocus = value;
            NotifyPropertyChanged();
        }
    }

    /// <summary>
    /// Also raises Header, because Header tests this flag before anything else.
    /// </summary>
    public bool IsOnEmailProvidersScreen
    {
        get => _isOnEmailProvidersScreen;
        set
        {
            if (_isOnEmailProvidersScreen == value) return;
            _isOnEmailProvidersScreen = value;
            NotifyPropertyChanged(nameof(Header));
            NotifyPropertyChanged();
        }
    }

    public ICommand GoToProvidersScreenCommand
    {
        get => _goToProvidersScreenCommand;
        set
        {
            if (Equals(_goToProvidersScreenCommand, value)) return;
            _goToProvidersScreenCommand = value;
            NotifyPropertyChanged();
        }
    }

    public ICommand CopyCommand
    {
        get => _copyCommand;
        set
        {
            if (Equals(_copyCommand, value)) return;
            _copyCommand = value;
            NotifyPropertyChanged();
        }
    }

    public bool IsFromModified
    {
        get => _isFromModified;

        set
        {
            if (_isFromModified == value) return;
            _isFromModified = value;
            NotifyPropertyChanged(nameof(Header));
            NotifyPropertyChanged();
        }
    }

    public bool IsFromActivation
    {
        get => _isFromActivation;

        set
        {
            if (_isFromActivation == value) return;
            _isFromActivation = value;
            NotifyPropertyChanged(nameof(Header));
            NotifyPropertyChanged();
        }
    }

    /// <summary>
    /// Private setter: only InitializeAsync sets Flow. It also raises the three computed properties
    /// that read Flow.
    /// </summary>
    public FlowType Flow
    {
        get => _flow;
        private set
        {
            if (_flow == value) return;
            _flow = value;
            NotifyPropertyChanged(nameof(IsWhiteListVisible));
            NotifyPropertyChanged(nameof(IsPopupWhiteListVisible));
            NotifyPropertyChanged(nameof(LinkAccessTypeCannotModifyTooltipText));
            NotifyPropertyChanged();
        }
    }

    /// <summary>
    /// Keeps the navigation parameter so SaveWhitelistSettingsAsync can call
    /// OnNavigatedToAsync(Param) again after a successful change.
    /// </summary>
    public CreateLiveLinkParameter Param
    {
        get => _param;
        private set
        {
            if (Equals(_param, value)) return;
            _param = value;
            NotifyPropertyChanged();
        }
    }

    public bool IsFromFileRequest
    {
        get => _isFromFileRequest;
        set
        {
            if (_isFromFileRequest == value) return;
            _isFromFileRequest = value;
            NotifyPropertyChanged(nameof(Header));
            NotifyPropertyChanged();
        }
    }

    /// <summary>
    /// Raises IsPopupWhiteListVisible because that value is computed from this flag.
    /// </summary>
    private bool IsPopupWhiteListOkClicked
    {
        get => _isPopupWhiteListOkClicked;

        set
        {
            if (_isPopupWhiteListOkClicked == value) return;
            _isPopupWhiteListOkClicked = value;
            NotifyPropertyChanged(nameof(IsPopupWhiteListVisible));
            NotifyPropertyChanged();
        }
    }

    public SecureString Password
    {
        get => _password;
        set
        {
            if (Equals(_password, value)) return;
            _password = value;
            NotifyPropertyChanged();
        }
    }

    /// <summary>
    /// The popup shows only while it has not been dismissed, the whitelist section is visible and
    /// the whitelist is not enabled. Example: a Create flow where IsWhiteListEnabled is false and
    /// the popup was never closed gives true.
    /// </summary>
    public bool IsPopupWhiteListVisible =>
        !IsPopupWhiteListOkClicked && IsWhiteListVisible && !IsWhiteListEnabled;

    public override string AccessibilityName => Properties.Resources.Accessibility_LinkCreated_Name;

    /// <summary>
    /// In the Create flow the whitelist section is always shown. In every other flow it is shown
    /// only for a writable link or when a whitelist is available.
    /// </summary>
    public bool IsWhiteListVisible => Flow switch
    {
        FlowType.Create => true,
        _ => IsWritable || IsWhiteListAvailable
    };

    /// <summary>
    /// Checked in priority order: providers screen, then modified, then activated, then the
    /// file-request text or the plain copied text. InitializeAsync sets IsFromActivation to true,
    /// so after it runs the last branch is reached only if something later sets that flag back to
    /// false.
    /// </summary>
    public string Header
    {
        get
        {
            if (IsOnEmailProvidersScreen) return Properties.Resources.LL_SendInEmailHeader;
            if (IsFromModified) return Properties.Resources.LL_LinkModifiedHeader;
            if (IsFromActivation) return Properties.Resources.LL_LinkActivatedHeader;

            return IsFromFileRequest ? Properties.Resources.FRL_LinkCopiedHeader : Properties.Resources.LL_LinkCopiedHeader;
        }
    }

    /// <summary>
    /// Double-dropdown mode picks the WLL variants of the same texts. OnlySubscription fills in
    /// SubscriptionName only when the whitelist is in the same subscription; otherwise it shows a
    /// fixed different-subscription text. Any WhiteListType value not listed falls through to the
    /// plain Anyone text.
    /// </summary>
    public string WhitelistTextBlockText
    {
        get
        {
            if (!IsInDoubleDropdownMode)
            {
                switch (WhiteListType)
                {
                    case WhiteListType.Anyone:
                        return Properties.Resources.LL_Whitelist_AddDialog_Anyone_MenuItem;
                    case WhiteListType.OnlyAllowed:
                        return Properties.Resources.LL_Whitelist_AddDialog_OnlyAllowed_MenuItem;
                    case WhiteListType.OnlySubscription:
                        return IsWhiteListInSameSubscription ?
                            Smart.Format(Properties.Resources.LL_Whitelist_AddDialog_OnlySubscription_MenuItem, SubscriptionName) :
                            Properties.Resources.LL_Whitelist_AddDialog_OnlySubscription_DifferentSubscription_MenuItem;
                }
            }
            else
            {
                switch (WhiteListType)
                {
                    case WhiteListType.Anyone:
                        return Properties.Resources.LL_Whitelist_AddDialog_Anyone_WLL_MenuItem;
                    case WhiteListType.OnlyAllowed:
                        return Properties.Resources.LL_Whitelist_AddDialog_OnlyAllowed_WLL_MenuItem;
                    case WhiteListType.OnlySubscription:
                        return IsWhiteListInSameSubscription ?
                            Smart.Format(Properties.Resources.LL_Whitelist_AddDialog_OnlySubscription_WLL_MenuItem, SubscriptionName) :
                            Properties.Resources.LL_Whitelist_AddDialog_OnlySubscription_WLL_DifferentSubscription_MenuItem;
                }
            }

            return Properties.Resources.LL_Whitelist_AddDialog_Anyone_MenuItem;
        }
    }

    public string WhitelistPopupAnyoneText => IsInDoubleDropdownMode ?
        Properties.Resources.LL_Whitelist_AddDialog_Anyone_WLL_MenuItem :
        Properties.Resources.LL_Whitelist_AddDialog_Anyone_MenuItem;

    public string WhitelistPopupOnlyAllowedText => IsInDoubleDropdownMode ?
        Properties.Resources.LL_Whitelist_AddDialog_OnlyAllowed_WLL_MenuItem :
        Properties.Resources.LL_Whitelist_AddDialog_OnlyAllowed_MenuItem;

    /// <summary>
    /// Unlike WhitelistTextBlockText, both variants here are always formatted with
    /// SubscriptionName, whether or not the subscription matches.
    /// </summary>
    public string WhitelistPopupOnlySubscriptionText => IsInDoubleDropdownMode ?
        Smart.Format(Properties.Resources.LL_Whitelist_AddDialog_OnlySubscription_WLL_MenuItem, SubscriptionName) :
        Smart.Format(Properties.Resources.LL_Whitelist_AddDialog_OnlySubscription_MenuItem, SubscriptionName);

    /// <summary>
    /// Only ReadOnly maps to the can-access text; every other LinkAccessType value, Writable
    /// included, gets the can-modify text.
    /// </summary>
    public string WritableMenuName => LinkAccessType switch
    {
        LinkAccessType.ReadOnly => Properties.Resources.LL_Writable_CanAccess,
        _ => Properties.Resources.LL_Writable_CanModify
    };

    /// <summary>
    /// InitializeAsync rebuilds this collection on every navigation, so each provider entry
    /// reflects the state at that moment.
    /// </summary>
    public ObservableCollection<LinkSendMethodViewModel> LinkSendMethods
    {
        get => _linkSendMethods;
        set
        {
            if (Equals(_linkSendMethods, value)) return;
            _linkSendMethods = value;
            NotifyPropertyChanged();
        }
    }

    public Func<bool> IsUploading
    {
        get => _isUploading;
        set
        {
            if (Equals(_isUploading, value)) return;
            _isUploading = value;
            NotifyPropertyChanged();
        }
    }

    public Action FinishedAction
    {
        get => _finishedAction;
        set
        {
            if (Equals(_finishedAction, value)) return;
            _finishedAction = value;
            NotifyPropertyChanged();
        }
    }

    public Func<Task> OnlyAllowedUsersAction
    {
        get => _onlyAllowedUsersAction;
        set
        {
            if (Equals(_onlyAllowedUsersAction, value)) return;
            _onlyAllowedUsersAction = value;
            NotifyPropertyChanged();
        }
    }

    public ICommand CancelCommand
    {
        get => _cancelCommand;
        set
        {
            if (Equals(_cancelCommand, value)) return;
            _cancelCommand = value;
            NotifyPropertyChanged();
        }
    }

    /// <summary>
    /// Checks run in order. Emails and domains both present gives the combined text with both
    /// counts, for example 2 emails and 1 domain give (2, 1). Otherwise, more than one email or
    /// more than one domain gives the count text, for example 3. A combined list of exactly one
    /// entry gives that entry. Anything else, including an empty list, gives an empty string.
    /// </summary>
    public string WhiteListOnlyAllowedUsersSubtitle
    {
        get
        {
            if (WhiteListAddedEmails.IsNotEmpty() && WhiteListAddedDomains.IsNotEmpty()) // Both email and domain are not empty
            {
                return Properties.Resources.LL_Whitelist_AddDialog_OnlyAllowed_Multiple_Subtitle.FormatSmart(
                    WhiteListAddedEmails.Count, WhiteListAddedDomains.Count);
            }

            if (WhiteListAddedEmails.Count > 1) // Multiple email
            {
                return Properties.Resources.LL_Whitelist_AddDialog_OnlyAllowed_MultipleEmails_Subtitle.FormatSmart(
                    WhiteListAddedEmails.Count);
            }

            if (WhiteListAddedDomains.Count > 1) // Multiple domain
            {
                return Properties.Resources.LL_Whitelist_AddDialog_OnlyAllowed_MultipleEmails_Subtitle.FormatSmart(
                    WhiteListAddedDomains.Count);
            }

            if (WhiteListAddedEmailsAndDomains.Count == 1) // One email or one domain
            {
                return Properties.Resources.LL_Whitelist_AddDialog_OnlyAllowed_Single_Subtitle.FormatSmart(
                    WhiteListAddedEmailsAndDomains[0]);
            }

            return string.Empty;
        }
    }

    public bool IsLinkAutoDeletionWarningVisible
    {
        get => _isLinkAutoDeletionWarningVisible;

        set
        {
            if (_isLinkAutoDeletionWarningVisible == value) return;
            _isLinkAutoDeletionWarningVisible = value;
            NotifyPropertyChanged();
        }
    }

    public bool IsWritableEnabled
    {
        get => _isWritableEnabled;

        set
        {
            if (_isWritableEnabled == value) return;
            _isWritableEnabled = value;
            NotifyPropertyChanged();
        }
    }

    /// <summary>
    /// Raises all four whitelist texts because each one switches between its WLL and plain variants
    /// on this flag.
    /// </summary>
    public bool IsInDoubleDropdownMode
    {
        get => _isInDoubleDropdownMode;

        set
        {
            if (_isInDoubleDropdownMode == value) return;
            _isInDoubleDropdownMode = value;
            NotifyPropertyChanged(nameof(WhitelistTextBlockText));
            NotifyPropertyChanged(nameof(WhitelistPopupAnyoneText));
            NotifyPropertyChanged(nameof(WhitelistPopupOnlyAllowedText));
            NotifyPropertyChanged(nameof(WhitelistPopupOnlySubscriptionText));
            NotifyPropertyChanged();
        }
    }

    /// <summary>
    /// Raises the tooltip text because its first branch depends on this flag.
    /// </summary>
    public bool IsDownloadProtectionForced
    {
        get => _isDownloadProtectionForced;

        set
        {
            if (_isDownloadProtectionForced == value) return;
            _isDownloadProtectionForced = value;
            NotifyPropertyChanged(nameof(LinkAccessTypeCannotModifyTooltipText));
            NotifyPropertyChanged();
        }
    }

    /// <summary>
    /// Private setter: InitializeAsync sets it to true only when writable creation neither succeeds
    /// nor is disabled by policy.
    /// </summary>
    public bool IsUpgradeAvailable
    {
        get => _isUpgradeAvailable;

        private set
        {
            if (_isUpgradeAvailable == value) return;
            _isUpgradeAvailable = value;
            NotifyPropertyChanged();
        }
    }

    public ICommand CommandChangeWhiteListType
    {
        get => _commandChangeWhiteListType;
        private set
        {
            if (Equals(_commandChangeWhiteListType, value)) return;
            _commandChangeWhiteListType = value;
            NotifyPropertyChanged();
        }
    }

    public ICommand CommandChangeLinkAccessType
    {
        get => _commandChangeLinkAccessType;
        private set
        {
            if (Equals(_commandChangeLinkAccessType, value)) return;
            _commandChangeLinkAccessType = value;
            NotifyPropertyChanged();
        }
    }

    public ICommand CommandManagerUsers
    {
        get => _commandManagerUsers;
        private set
        {
            if (Equals(_commandManagerUsers, value)) return;
            _commandManagerUsers = value;
            NotifyPropertyChanged();
        }
    }

    public ICommand CommandWhiteListPopupClose
    {
        get => _commandWhiteListPopupClose;
        private set
        {
            if (Equals(_commandWhiteListPopupClose, value)) return;
            _commandWhiteListPopupClose = value;
            NotifyPropertyChanged();
        }
    }

    public ICommand LinkAutoDeletionWarningDismissCommand
    {
        get => _linkAutoDeletionWarningDismissCommand;
        private set
        {
            if (Equals(_linkAutoDeletionWarningDismissCommand, value)) return;
            _linkAutoDeletionWarningDismissCommand = value;
            NotifyPropertyChanged();
        }
    }

    public ICommand LinkSettingsCommand
    {
        get => _linkSettingsCommand;
        private set
        {
            if (Equals(_linkSettingsCommand, value)) return;
            _linkSettingsCommand = value;
            NotifyPropertyChanged();
        }
    }

    public bool IsUnableToOpenDueToSizeAndDPWarningVisible
    {
        get => _isUnableToOpenDueToSizeAndDPWarningVisible;

        set
        {
            if (_isUnableToOpenDueToSizeAndDPWarningVisible == value) return;
            _isUnableToOpenDueToSizeAndDPWarningVisible = value;
            NotifyPropertyChanged();
        }
    }

    public bool IsUnableToOpenDueToExtensionAndDPWarningVisible
    {
        get => _isUnableToOpenDueToExtensionAndDPWarningVisible;

        set
        {
            if (_isUnableToOpenDueToExtensionAndDPWarningVisible == value) return;
            _isUnableToOpenDueToExtensionAndDPWarningVisible = value;
            NotifyPropertyChanged();
        }
    }

    public bool HasDomainOnlyFromCreatorInDifferentSubscription
    {
        get => _hasDomainOnlyFromCreatorInDifferentSubscription;

        set
        {
            if (_hasDomainOnlyFromCreatorInDifferentSubscription == value) return;
            _hasDomainOnlyFromCreatorInDifferentSubscription = value;
            NotifyPropertyChanged();
        }
    }

    /// <summary>
    /// Rebuilt on every read and raised only through NotifySettingsLabelsChanged. Example: a
    /// download-protected file with open count 1 and expiration 5 days yields the target text with
    /// its first letter capitalized, then the can-be-viewed text, the single-open text and the
    /// expiration text formatted with 5, each separated by a space and ended with a period. Values
    /// of 0 or 1 both use the singular texts.
    /// </summary>
    public string SettingsLabelPart02 => new StringBuilder().Let(builder =>
    {
        builder.Append(
            (IsTresor ?
                Properties.Resources.LinkCreation_v2_Settings_Description_Target_Tresor :
                IsDirectory ?
                    Properties.Resources.Link_creation_v2_settings_description_target_folder :
                    Properties.Resources.LinkCreation_v2_Settings_Description_Target_File
            ).CapitalizeFirstCharacter());

        builder.Append(' ');
        builder.Append(IsDownloadProtected ?
            Properties.Resources.LinkCreation_v2_Settings_CanBeViewed :
            Properties.Resources.LinkCreation_v2_Settings_CanBeDownloaded);

        if (IsOpenCountLimitSet)
        {
            builder.Append(' ');
            builder.Append(OpenCount <= 1 ?
                Properties.Resources.LinkCreation_v2_Settings_Description_Open_Limit_1 :
                Smart.Format(Properties.Resources.LinkCreation_v2_Settings_Description_Open_Limit_x, OpenCount));
        }

        if (IsExpirationDateSet)
        {
            builder.Append(' ');
            builder.Append(ExpirationInDays <= 1 ?
                Properties.Resources.LinkCreation_v2_Settings_Description_Expiration_1 :
                Smart.Format(Properties.Resources.LinkCreation_v2_Settings_Description_Expiration_x, ExpirationInDays));
        }

        if (IsPasswordProtected)
        {
            builder.Append(' ');
            builder.Append(Properties.Resources.LinkCreation_v2_Settings_Description_Password_On);
        }

        // Email verification is joined with a comma rather than a space, and it still comes before
        // the closing period.
        if (IsEmailVerificationTurnedOn)
        {
            builder.Append(", ");
            builder.Append(Properties.Resources.LinkCreation_v2_Settings_Description_Email_Verification_On);
        }

        // Watermark, email notification and page-view tracking are appended after the period, so
        // they read as separate sentences.
        builder.Append('.');

        if (IsWatermarkTurnedOn)
        {
            builder.Append(
                IsTresor ?
                    $" {Properties.Resources.LinkCreation_v2_Settings_Description_Watermark_Tresor}" :
                    IsDirectory ?
                        $" {Properties.Resources.LinkCreation_v2_Settings_Description_Watermark_Folder}" :
                        $" {Properties.Resources.LinkCreation_v2_Settings_Description_Watermark_File}"
            );
        }

        if (IsEmailNotificationTurnedOn)
        {
            builder.Append(' ');
            builder.Append(IsCreatorMe ?
                Properties.Resources.LinkCreation_v2_Settings_Description_Email_Notification_On_Creator :
                Properties.Resources.LinkCreation_v2_Settings_Description_Email_Notification_On_NotCreator);
        }

        // Page-view tracking starts on its own line.
        if (IsPageViewTrackingTurnedOn)
        {
            builder.Append(Environment.NewLine);
            builder.Append(Properties.Resources.LinkCreation_v2_Settings_Description_PageViewTracking);
        }

        return builder.ToString();
    });

    /// <summary>
    /// In the Create flow, forced download protection takes precedence. Otherwise the text depends
    /// on whether the link is currently writable.
    /// </summary>
    public string LinkAccessTypeCannotModifyTooltipText
    {
        get
        {
            if (IsDownloadProtectionForced && Flow == FlowType.Create)
                return Properties.Resources.LL_Writable_CannotModifySetting_DownloadProtectionForced_Popup;

            return IsWritable ?
                Properties.Resources.LL_Writable_CannotModifySetting_ToNormal_Popup :
                Properties.Resources.LL_Writable_CannotModifySetting_ToWritable_Popup;
        }
    }

    /// <summary>
    /// Only LinkId is set here, from the parameter. Everything else waits for OnNavigatedToAsync,
    /// which also requires the link to be present in the core cache.
    /// </summary>
    public LinkCreatedViewModel(
        IShareHost host,
        ILiveLinkService liveLinkService,
        ICoreService coreService,
        ILogger logger,
        CreateLiveLinkParameter parameter) : base(host, coreService, logger, liveLinkService)
    {
        LinkId = parameter.LinkId;
    }

    /// <summary>
    /// Only the Create flow does anything. If the metric still has no provider, Paste is recorded
    /// before the metric is logged. A missing metric is reported to the log without blocking the
    /// cancel.
    /// </summary>
    public void OnCancel()
    {
        switch (Flow)
        {
            case FlowType.Create:
                if (Metric != null)
                {
                    if (Metric.EmailProvider == EmailProvider.Unset)
                    {
                        Metric.EmailProvider = EmailProvider.Paste;
                    }
                    Metric.Log();
                }
                else
                {
                    _logger
                       .LogErrorAsync("metric object not set in create flow")
                       .FireAndForgetBackgroundAsync();
                }
                break;
        }
    }

    /// <summary>
    /// Closing hands control back to the host by cancelling it; SetMetricProvider also ends here.
    /// </summary>
    protected override void OnClose()
    {
        _host.Cancel();
    }

    /// <summary>
    /// Marks the view busy and then checks that the parameter type is correct and that the link and
    /// its tresor are cached, throwing a GuiException with the general title on each failure.
    /// SaveWhitelistSettingsAsync calls this again after a successful save to reload everything
    /// from the cache.
    /// </summary>
    public override async Task OnNavigatedToAsync(object parameter)
    {
        IsInProgress = true;
        var param = parameter as CreateLiveLinkParameter;
        if (param == null)
        {
            throw new GuiException(
                Properties.Resources.EncryptedLinkErrorMessage_GeneralTitle,
                developerComment: "Navigation parameter type mismatch");
        }

        if (!_coreService.Cache.LiveLinks.TryGetValue(LinkId, out var linkState))
        {
            throw new GuiException(
                Properties.Resources.EncryptedLinkErrorMessage_GeneralTitle,
                developerComment: "Link not found in cache");
        }

        if (!_coreService.Cache.Tresors.TryGetValue(linkState.TresorId, out var tresorState))
        {
            throw new GuiException(
                Properties.Resources.EncryptedLinkErrorMessage_GeneralTitle,
                developerComment: "Tresor not found in cache");
        }

        // The inherited state is loaded first, because InitializeAsync reads inherited values such
        // as IsDirectory, IsTresor, IsDownloadProtected and IsWhiteListAvailable.
        await LoadLiveLinkStateAsync(linkState, _coreService.Cache.UserspaceState, tresorState);
        await InitializeAsync(param, linkState, tresorState);

        // The settings label and whitelist texts are computed properties, so they are raised
        // explicitly once the state is in place.
        NotifySettingsLabelsChanged();
        NotifyWhitelistChanged();

        IsInProgress = false;
    }

    /// <summary>
    /// Copies the parameter into view-model state, computes the visibility and enable flags from
    /// link, tresor and userspace policy, and replaces every command. Because this runs on each
    /// navigation, the commands capture this call's linkState and parameter.
    /// </summary>
    private async Task InitializeAsync(
        CreateLiveLinkParameter parameter,
        ProtoWrapper<LiveLinkState> linkState,
        ProtoWrapper<TresorState> tresorState)
    {
        var userSpaceState = _coreService.Cache.UserspaceState;

        LinkId = parameter.LinkId;
        Metric = parameter.Metric;
        // Setting Flow here raises the whitelist visibility and tooltip properties that depend on
        // it.
        Flow = parameter.Flow;
        Param = parameter;

        // Each navigation starts on the link screen, not the providers screen.
        IsOnEmailProvidersScreen = false;

        // Three providers, each given IsFromFileRequest, IsDirectory and IsTresor as they are at
        // this moment; later changes reach the entries only when this method runs again.
        LinkSendMethods = new ObservableCollection<LinkSendMethodViewModel>
        {
            new(this, Properties.Resources.LL_Mail_Default, MailProviders.DefaultApp, IsFromFileRequest)
            {
                HasImage = true,
                ImageUrl = new MultiDpiExtension("../Images/share/default.png").MyProvideValue(),
                IsDirectory = IsDirectory,
                IsTresor = IsTresor,
            },
            new(this, Properties.Resources.LL_Mail_OutlookWebApp, MailProviders.OutlookWeb, IsFromFileRequest)
            {
                HasImage = true,
                ImageUrl = new MultiDpiExtension("../Images/share/oow.png").MyProvideValue(),
                IsDirectory = IsDirectory,
                IsTresor = IsTresor,
            },
            new(this, Properties.Resources.LL_Mail_Gmail, MailProviders.Gmail, IsFromFileRequest)
            {
                HasImage = true,
                ImageUrl = new MultiDpiExtension("../Images/share/gmail.png").MyProvideValue(),
                IsDirectory = IsDirectory,
                IsTresor = IsTresor,
            },
        };

        TresorName = tresorState.Proto.Name;

        LinkUrl = linkState.Proto.Url;

        IsPasswordProtected = linkState.Proto.IsPasswordProtected;
        // Set unconditionally, so Header shows the activated text unless the providers screen or
        // IsFromModified takes precedence.
        IsFromActivation = true;
        IsUnableToOpenDueToSizeAndDPWarningVisible = !IsDirectory && IsDownloadProtected && IsWatermarkUnavailableDueToFileSize;
        IsUnableToOpenDueToExtensionAndDPWarningVisible = !IsDirectory && IsDownloadProtected && IsWatermarkUnavailableDueToFileFormat;

        // The mismatch flag needs three things: subscription access on the link, a creator domain
        // for the current user, and a different creator domain on the link. Example: user domain
        // "A", link creator domain "B" and SubscriptionAccess true give true. A null
        // EmailWhitelist gives false through the "is true" pattern.
        bool hasCreatorDomainId = !string.IsNullOrEmpty(userSpaceState.DomainId);
        HasDomainOnlyFromCreatorInDifferentSubscription = linkState.Proto.EmailWhitelist?.SubscriptionAccess is true
                                                                  && hasCreatorDomainId
                                                                  && linkState.Proto.CreatorsDomainId != userSpaceState.DomainId;

        bool isDPoverrideTrackingAvailable = userSpaceState.AvailableLiveLinkTrackingState.Contains(
            LiveLinkState.Types.TrackingState.DownloadProtectionOverride);

        // All five must hold: an unlimited sharing policy, an available whitelist,
        // DownloadProtectionOverride offered as a tracking state, no domain mismatch, and either
        // the Create flow or a link already using DownloadProtectionOverride.
        IsWhiteListEnabled = userSpaceState.LiveLinkSharingPolicy == UserspaceState.Types.SharingPolicy.Unlimited
                             && IsWhiteListAvailable
                             && isDPoverrideTrackingAvailable
                             && !HasDomainOnlyFromCreatorInDifferentSubscription
                             && (Flow == FlowType.Create || linkState.Proto.TrackingState == LiveLinkState.Types.TrackingState.DownloadProtectionOverride);

        // An error code of DisabledByPolicy means writable links are switched off. Any code other
        // than Success or DisabledByPolicy makes IsUpgradeAvailable true.
        bool canCreateWritable = userSpaceState.CanCreateWritableLiveLink == Error.Types.ErrorCode.Success;
        bool isWritableDisabled = userSpaceState.CanCreateWritableLiveLink == Error.Types.ErrorCode.DisabledByPolicy;
        // isV5 is true only for non-directory targets whose tresor reports IsV3().
        bool isV5 = !IsDirectory && tresorState.Proto.IsV3();
        bool isWritableLink = linkState.Proto.EmailWhitelist?.IsWritable ?? false;
        IsDownloadProtectionForced = !userSpaceState.CanModifyLiveLinkDownloadProtectionState && userSpaceState.DefaultLiveLinkDownloadProtectionState;

        IsUpgradeAvailable = !canCreateWritable && !isWritableDisabled;

        // && binds tighter than ||, so an already-writable link always uses double-dropdown mode
        // even when policy disables writable links. A V5 file qualifies only while writable links
        // are not disabled.
        IsInDoubleDropdownMode = isWritableLink || isV5 && !isWritableDisabled;

        // The writable choice can be edited only while creating, in double-dropdown mode, and
        // without forced download protection.
        IsWritableEnabled = Flow == FlowType.Create && IsInDoubleDropdownMode && !IsDownloadProtectionForced;

        // Runs in the background and looks up the link and tresor in the cache again, because they
        // may have changed by the time it runs. It stops silently if auto-deletion is off or
        // either entry is gone.
        DispatcherExtensions.RunOnBg(async () =>
        {
            if (!_coreService.Cache.UserspaceState.IsLiveLinkAutoDeletionEnabled) return;

            var isAutoDeletionWarningDismissed = await _coreService.Core.GetUserBoolVariableAsync(
                UserDataValues.IsLinkAutoDeletionWarningDismissed);

            if (!_coreService.Cache.LiveLinks.TryGetValue(LinkId,
                    out ProtoWrapper<LiveLinkState> liveLinkStateProto) ||
                !_coreService.Cache.Tresors.TryGetValue(liveLinkStateProto.TresorId,
                    out ProtoWrapper<TresorState> tresorStateProto)) return;

            // The warning is shown only for the public special tresor and only if the user has not
            // dismissed it before.
            IsLinkAutoDeletionWarningVisible = tresorStateProto.Proto.SpecialTresorType ==
                                               TresorState.Types.SpecialTresorType.TresorPublic &&
                                               !isAutoDeletionWarningDismissed;
        });

        GoToProvidersScreenCommand = new DelegateCommand(_ => IsOnEmailProvidersScreen = true);

        // Records Paste as the provider and then starts the clipboard copy without awaiting it.
        CopyCommand = new DelegateCommand(_ =>
        {
            Metric.EmailProvider = EmailProvider.Paste;
            _liveLinkService?.CopyLinkToClipboardAsync(LinkId, MetricsSource.LinkCreation);
        });

        // Ignores arguments that are not a WhiteListType and ignores a choice equal to the current
        // type. Only OnlyAllowed opens the list editor. Anyone and OnlySubscription save an empty
        // list, and subscription access is true only for OnlySubscription.
        CommandChangeWhiteListType = new AsyncDelegateCommand(async (param) =>
        {
            WhiteListType whiteListType;
            if (param is WhiteListType)
            {
                whiteListType = (WhiteListType)param;
            }
            else
            {
                return;
            }

            if (whiteListType == WhiteListType)
            {
                return;
            }

            var updatedWhiteList = new List<string>();
            bool isSubscriptionAccess = whiteListType == WhiteListType.OnlySubscription;

            if (whiteListType == WhiteListType.OnlyAllowed)
            {
                var parameter = new UpdateAllowListParameter(WhiteListAddedEmailsAndDomains, IsDirectory, true);
                updatedWhiteList = await _liveLinkService.GetUpdatedWhitelistAsync(parameter);

                // A null result from the editor or a list that is unchanged, compared in order,
                // ends the command without saving.
                if (updatedWhiteList == null || updatedWhiteList.SequenceEqual(WhiteListAddedEmailsAndDomains))
                {
                    return;
                }
            }

            await SaveWhitelistSettingsAsync(updatedWhiteList, isSubscriptionAccess);
        });

        // Only a LinkAccessType different from the current one goes on. Just the writable flag is
        // passed, so the saver keeps the current list and subscription setting.
        CommandChangeLinkAccessType = new AsyncDelegateCommand(async (param) =>
        {
            LinkAccessType linkAccessType;
            if (param is LinkAccessType)
            {
                linkAccessType = (LinkAccessType)param;
            }
            else
            {
                return;
            }

            if (linkAccessType == LinkAccessType)
            {
                return;
            }

            await SaveWhitelistSettingsAsync(isWritable: linkAccessType == LinkAccessType.Writable);
        });

        // Opens the list editor whatever the current type is. Saving passes subscription access as
        // false, so editing users switches the link away from subscription-only access.
        CommandManagerUsers = new AsyncDelegateCommand(async (_) =>
        {
            var updateParameter = new UpdateAllowListParameter(WhiteListAddedEmailsAndDomains, IsDirectory, true);

            List<string> updatedWhiteList = await _liveLinkService.GetUpdatedWhitelistAsync(updateParameter);

            if (updatedWhiteList == null || updatedWhiteList.SequenceEqual(WhiteListAddedEmailsAndDomains))
            {
                return;
            }

            await SaveWhitelistSettingsAsync(updatedWhiteList, false);
        });

        // Reads the app-wide flag so that a dismissal in an earlier instance still applies; the
        // close command writes both the local and the global flag.
        IsPopupWhiteListOkClicked = App.Current.Global.GlobalSpecificData.IsPopupWhiteListOkClicked;
        CommandWhiteListPopupClose = new DelegateCommand(_ =>
        {
            IsPopupWhiteListOkClicked = true;
            App.Current.Global.GlobalSpecificData.IsPopupWhiteListOkClicked = true;
        });

        // The warning is hidden at once, and the dismissal is then persisted as a user variable,
        // which the background check above reads on later screens.
        LinkAutoDeletionWarningDismissCommand = new AsyncDelegateCommand(async (_) =>
        {
            IsLinkAutoDeletionWarningVisible = false;
            await _coreService.Core.SetUserVariableAsync(UserDataValues.IsLinkAutoDeletionWarningDismissed, true);
        });

        // Uses the tresor id of the linkState captured in this initialization and the original
        // parameter's link id and flow when handing over to the modify screen.
        LinkSettingsCommand = new DelegateCommand(_ =>
        {
            var modifyParam = new ModifyLiveLinkParameter(
                linkState.TresorId,
                parameter.LinkId,
                Metric,
                parameter.Flow);

            _host.ModifyLiveLink(modifyParam);
        });
    }

    /// <summary>
    /// Asks user whether they want to navigate to Settings tab to edit password of the link
    /// </summary>
    public async Task<bool> CanNavigateToSettingsToEditPasswordAsync()
    {
        // Returns true only when the dialog result is exactly true; false and null both count as a
        // refusal.
        var sendDialogResult = await SimpleIoc.Default.GetInstance<IDialogService>().ShowMessageAsync(
            Properties.Resources.SharingPolicy_AddPasswordToSaveLinkSettings_Title,
            Properties.Resources.SharingPolicy_RequiredByAdmin,
            Properties.Resources.WhatsNew_Okay
        );

        return sendDialogResult == true;
    }

    /// <summary>
    /// Returns null when no password is needed. Returns true once a password has been entered and
    /// stored in Password. Returns false when the user declines the notice or cancels the password
    /// dialog. Throws if the link is no longer cached.
    /// </summary>
    public async Task<bool?> AskForPasswordIfNeededAsync()
    {
        if (!_coreService.Cache.LiveLinks.TryGetValue(LinkId, out ProtoWrapper<LiveLinkState> linkState))
        {
            throw new GuiException(
                Properties.Resources.EncryptedLinkErrorMessage_GeneralTitle,
                developerComment: "Link not found in cache");
        }

        if (MustSetPasswordToModifyLink())
        {
            if (await CanNavigateToSettingsToEditPasswordAsync())
            {
                // GuiPathName is inherited and is passed to the dialog's constructor.
                var passwordVM = new LinkCreateGetPasswordDialogViewModel(GuiPathName);
                var getPasswordResult = await SimpleIoc.Default.GetInstance<IDialogService>()
                    .ShowDialogAsync(
                        passwordVM, new DialogParametersShareDialog());

                if (getPasswordResult != true)
                {
                    return false;
                }

                Password = passwordVM.Password;
                return true;
            }

            return false;
        }

        return null;
    }

    /// <summary>
    /// A null argument means keep the current value: the current list, the current subscription
    /// access, or the current writable flag. Every early return resets IsInProgress, but only
    /// changes that reach the try block log a metric.
    /// </summary>
    public async Task SaveWhitelistSettingsAsync(
        List<string> updatedWhiteList = null,
        bool? isSubscriptionAccess = null,
        bool? isWritable = null)
    {
        IsInProgress = true;

        ProtoWrapper<LiveLinkState> linkState;
        if (!_coreService.Cache.LiveLinks.TryGetValue(LinkId, out linkState))
        {
            throw new GuiException(
                Properties.Resources.LL_ModifyLinkFailedHeader,
                developerComment: "Link not found in cache");
        }

        var userSpaceState = _coreService.Cache.UserspaceState;

        // Starts from the cached link values. The isNew... flags tell ModifyLiveLinkAsync which of
        // the tracking and watermark values to apply.
        bool isNewTrackingStateSet = false;
        var tracking = linkState.Proto.TrackingState;
        bool? newPageviewTrackingSetting = null;
        bool newDownloadProtectionSetting = linkState.Proto.IsDownloadProtected;
        bool isNewWatermarkSettingSet = false;
        var newWatermarkSetting = linkState.Proto.WatermarkSettings;

        bool currentWritableSetting = linkState.Proto.EmailWhitelist?.IsWritable ?? false;
        // A null isWritable keeps the current writable flag, so an already-writable link counts as
        // writable below even when only the list changes.
        bool newWritableSetting = isWritable ?? currentWritableSetting;
        bool isWritableChanged = currentWritableSetting != newWritableSetting;

        // A non-empty list, subscription access or a writable result needs
        // DownloadProtectionOverride tracking. If the link lacks it, the Modify flow refuses with
        // an error toast, and the Create flow switches tracking.
        if (linkState.Proto.TrackingState != LiveLinkState.Types.TrackingState.DownloadProtectionOverride &&
            (updatedWhiteList?.Count > 0 || (isSubscriptionAccess.HasValue && isSubscriptionAccess.Value) || newWritableSetting))
        {
            if (Flow == FlowType.Modify)
            {
                await _logger.LogErrorAsync(
                    $"trying to modify LiveLink whitelist setting while having incompatible tracking state: {tracking}");

                ToastManager.Instance.ShowToastNotification(
                    Properties.Resources.LL_ModifyLinkFailedHeader,
                    MessageBoxIconTypes.Error);

                IsInProgress = false;
                return;
            }

            isNewTrackingStateSet = true;
            tracking = LiveLinkState.Types.TrackingState.DownloadProtectionOverride;
        }

        // Runs after the step above, so in the Create flow an override chosen there is replaced by
        // the policy default when policy does not offer it. The new-state flag is then set only if
        // that default differs from the link's current tracking.
        if (Flow == FlowType.Create &&
            !userSpaceState.AvailableLiveLinkTrackingState.Contains(tracking))
        {
            isNewTrackingStateSet = linkState.Proto.TrackingState != userSpaceState.DefaultLiveLinkTrackingState;
            tracking = userSpaceState.DefaultLiveLinkTrackingState;
        }

        // A writable link turns off download protection and page-view tracking, and clears the
        // watermark settings when watermarks are enabled and present. The warning toast compares
        // the inherited view values, not the cached link.
        if (newWritableSetting)
        {
            if (IsDownloadProtected || IsPageViewTrackingTurnedOn || IsWatermarkTurnedOn || Tracking != LiveLinkState.Types.TrackingState.DownloadProtectionOverride)
            {
                ToastManager.Instance.ShowToastNotification(Properties.Resources.LL_Writable_SettingsForcedByCoopLink_Toast, MessageBoxIconTypes.Warning);
            }
            newDownloadProtectionSetting = false;
            newPageviewTrackingSetting = false;
            if (userSpaceState.IsWatermarkForLiveLinksEnabled && newWatermarkSetting != null)
            {
                newWatermarkSetting = new LiveLinkState.Types.WatermarkSettings();
                isNewWatermarkSettingSet = true;
            }
        }

        // The before snapshot is taken ahead of any prompt, so the success metric can compare the
        // states before and after.
        var beforeMetric = new Modified_Live_Link();
        await beforeMetric.LoadDataFromLinkStateAsync(linkState);

        bool errorOccured = false;
        bool hasToSetPassword = false;

        var passwordResult = await AskForPasswordIfNeededAsync();

        // null goes on without a password, true sends the entered one, and false cancels the whole
        // save.
        if(passwordResult.HasValue)
        {
            if (passwordResult.Value)
            {
                hasToSetPassword = true;
            }
            else
            {
                IsInProgress = false;
                return;
            }
        }

        if (updatedWhiteList == null)
        {
            updatedWhiteList = WhiteListAddedEmailsAndDomains;
        }

        if (!isSubscriptionAccess.HasValue)
        {
            isSubscriptionAccess = WhiteListType == WhiteListType.OnlySubscription;
        }

        // The collection initializer adds every entry of updatedWhiteList to the repeated
        // EmailOrDomain field.
        var newEmailWhiteList = new LiveLinkState.Types.EmailWhitelist()
        {
            SubscriptionAccess = isSubscriptionAccess.Value,
            EmailOrDomain = { updatedWhiteList },
            IsWritable = newWritableSetting,
        };

        bool newIsDateSet = linkState.Proto.IsExpirationDateSet;
        long newDate= linkState.Proto.ExpirationDate;
        bool newIsLimitSet = linkState.Proto.IsOpenLimitSet;
        uint newLimit = linkState.Proto.OpenLimit;
        // When policy locks expiration on, a missing date, or one past creation plus the allowed
        // maximum, is clamped to that maximum. Example: creation 1000 and maximum 500 with an
        // expiration of 2000 gives 1500.
        if (!userSpaceState.CanModifyExpirationTimeToggle && userSpaceState.DefaultExpirationTimeToggleState)
        {
            if (!linkState.Proto.IsExpirationDateSet || linkState.Proto.ExpirationDate > (linkState.Proto.CreationDate + userSpaceState.MaximumLiveLinkExpirationTime))
            {
                newIsDateSet = true;
                newDate = linkState.Proto.CreationDate + userSpaceState.MaximumLiveLinkExpirationTime;
            }
        }

        // When policy locks the open limit on, a missing limit or one above the maximum is set to
        // the maximum. Example: maximum 10 with a limit of 20 gives 10.
        if (!userSpaceState.CanModifyOpenLimitToggle && userSpaceState.DefaultOpenLimitToggleState)
        {
            if (!linkState.Proto.IsOpenLimitSet || userSpaceState.MaximumLiveLinkOpenLimit < linkState.Proto.OpenLimit)
            {
                newIsLimitSet = true;
                newLimit = userSpaceState.MaximumLiveLinkOpenLimit;
            }
        }

        // When policy forces download protection on a link that lacks it, a writable result cannot
        // be saved and the method aborts; otherwise protection is turned on.
        if (!userSpaceState.CanModifyLiveLinkDownloadProtectionState &&
            userSpaceState.DefaultLiveLinkDownloadProtectionState &&
            !linkState.Proto.IsDownloadProtected)
        {
            if (newWritableSetting)
            {
                await _logger.LogErrorAsync("writable link setting is incompatible with download protection policy state");
                ToastManager.Instance.ShowToastNotification(
                    Properties.Resources.LL_ModifyLinkFailedHeader,
                    MessageBoxIconTypes.Error);

                IsInProgress = false;
                return;
            }

            newDownloadProtectionSetting = true;
        }

        try
        {
            // Sends all values at once; the password is converted from the SecureString only when
            // a new one has to be set.
            await _coreService.Core.ModifyLiveLinkAsync(
                linkState.Id,
                linkState.TresorId,
                newIsLimitSet,
                newLimit,
                newIsDateSet,
                newDate,
                hasToSetPassword,
                hasToSetPassword ? Password.ToStringFromSecureString() : null,
                isNewTrackingStateSet,
                tracking,
                newPageviewTrackingSetting,
                newDownloadProtectionSetting,
                null,
                false,
                isNewWatermarkSettingSet,
                newWatermarkSetting,
                true,
                newEmailWhiteList);

            // Local state is updated only after the core call returns without throwing.
            WhiteListSubscriptionAccess = isSubscriptionAccess.Value;
            IsWritable = newWritableSetting;

            // This is a horrible workaround to not change ObservableColleciton entity,
            // since we are subscribed to updates in it
            WhiteListAddedEmailsAndDomains.Clear();
            WhiteListAddedEmailsAndDomains.AddRange(updatedWhiteList);

            // When the writable flag changes, the forced settings are also applied locally when it
            // becomes writable, and a generic success toast is shown. Otherwise the toast reads
            // WhiteListType after the local list and subscription flag were updated above.
            if (isWritableChanged)
            {
                if (newWritableSetting)
                {
                    IsDownloadProtected = false;
                    IsPageViewTrackingTurnedOn = false;
                    IsWatermarkTurnedOn = false;
                    Tracking = LiveLinkState.Types.TrackingState.DownloadProtectionOverride;

                    NotifySettingsLabelsChanged();
                }

                ToastManager.Instance.ShowToastNotification(Properties.Resources.LL_Toast_Modification_Success, MessageBoxIconTypes.Success);
            }
            else
                switch (WhiteListType)
                {
                    case WhiteListType.OnlyAllowed:
                        ToastManager.Instance.ShowToastNotification(
                            Properties.Resources.LL_Toast_AllowedUsersChanged_Success,
                            MessageBoxIconTypes.Success);
                        break;
                    case WhiteListType.OnlySubscription:
                        ToastManager.Instance.ShowToastNotification(
                            Properties.Resources.LL_Toast_AccessChanged_Success.FormatSmart(
                                Properties.Resources.LL_Whitelist_AddDialog_OnlySubscription_MenuItem.FormatSmart(SubscriptionName)),
                            MessageBoxIconTypes.Success);
                        break;
                    case WhiteListType.Anyone:
                        ToastManager.Instance.ShowToastNotification(
                            Properties.Resources.LL_Toast_AccessChanged_Success.FormatSmart(
                                Properties.Resources.LL_Whitelist_AddDialog_Anyone_MenuItem),
                            MessageBoxIconTypes.Success);
                        break;
                }

            // Reloads everything from the cache and rebuilds the commands with fresh captured
            // state. An exception thrown here is also caught below and reported as a failure.
            await OnNavigatedToAsync(Param);
        }
        catch (Exception ex)
        {
            // Any exception from the core call, the local updates or the refresh is logged and
            // shown as an access-change failure toast.
            errorOccured = true;
            await _logger.LogErrorAsync("failed to modify whitelist", ex);
            ToastManager.Instance.ShowToastNotification(
                Properties.Resources.LL_Toast_AccessChanged_Failed,
                MessageBoxIconTypes.Error);
        }
        finally
        {
            // The metric type follows the flow. It is filled from the link state fetched again
            // from the core and compared with the before snapshot. If that fetch returns null,
            // only an error is logged.
            if (!errorOccured)
            {
                Modified_Live_Link modifyMetric;
                if (Flow == FlowType.Create)
                {
                    modifyMetric = new Modified_Live_Link_During_Link_Creation();
                }
                else
                {
                    modifyMetric = new Modified_Live_Link();
                }
                modifyMetric.Source = Metric.Source;

                var linkStateAfter = await _coreService.Core.GetLiveLinkStateSafeAsync(LinkId);
                if (linkStateAfter != null)
                {
                    await modifyMetric.LoadDataFromLinkStateAsync(linkStateAfter);
                    modifyMetric.SetModifiedStats(beforeMetric, hasToSetPassword, !isWritableChanged, false);
                    modifyMetric.Log();
                }
                else
                {
                    await _logger.LogErrorAsync("failed to get updated link state for metrics");
                }
            }
            else
            {
                var modifyMetric = new Modified_Live_Link_Failure()
                {
                    Source = Metric.Source
                };
                modifyMetric.Log();
            }

            // Always cleared here, because OnNavigatedToAsync may have set it again during the
            // refresh.
            IsInProgress = false;
        }
    }

    /// <summary>
    /// Maps the chosen mail provider to the metric's enum, uses Unset for any other value, and then
    /// closes the screen through OnClose.
    /// </summary>
    public void SetMetricProvider(MailProviders provider)
    {
        switch (provider)
        {
            case MailProviders.DefaultApp:
                Metric.EmailProvider = EmailProvider.DefaultApp;
                break;
            case MailProviders.Gmail:
                Metric.EmailProvider = EmailProvider.Gmail;
                break;
            case MailProviders.OutlookWeb:
                Metric.EmailProvider = EmailProvider.Owa;
                break;
            case MailProviders.None:
                Metric.EmailProvider = EmailProvider.DoNotSend;
                break;
            default:
                Metric.EmailProvider = EmailProvider.Unset;
                break;
        }

        OnClose();
    }

    /// <summary>
    /// Raises the whitelist-derived properties together, because the list is changed in place and
    /// the texts are computed from inherited values.
    /// </summary>
    private void NotifyWhitelistChanged()
    {
        NotifyPropertyChanged(nameof(WhiteListType));
        NotifyPropertyChanged(nameof(WhiteListAddedEmailsAndDomains));
        NotifyPropertyChanged(nameof(WhiteListOnlyAllowedUsersSubtitle));
        NotifyPropertyChanged(nameof(WhitelistTextBlockText));
        NotifyPropertyChanged(nameof(LinkAccessType));
    }

    /// <summary>
    /// The only way SettingsLabelPart02 is refreshed, since it has no backing field of its own.
    /// </summary>
    private void NotifySettingsLabelsChanged()
    {
        NotifyPropertyChanged(nameof(SettingsLabelPart02));
    }
}
