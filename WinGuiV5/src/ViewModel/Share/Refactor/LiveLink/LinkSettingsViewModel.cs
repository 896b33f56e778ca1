/*
 * Backs the dialog that edits an existing live link's settings: expiry, open limit, password,
 * watermark, access logs and email verification, download protection, email notification and
 * whitelist. After the constructor stores the navigation parameter, OnNavigatedToAsync looks up
 * the link and its tresor in the core cache. LoadLiveLinkStateAsync then fills each setting group
 * from the link state and the account's UserspaceState, and InitializeAsync creates the commands,
 * the expiry date and the row layout. The checkbox setters call into one another to keep dependent
 * options consistent, so access logs, email verification, the dynamic watermark field, page view
 * tracking and download protection change together. SaveSettingsAsync validates the input, may
 * adjust the whitelist to the account's sharing policy, sends everything through one
 * ModifyLiveLinkAsync call, and on success logs metrics and returns to the create-link view.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Security;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Threading;
using GalaSoft.MvvmLight.Ioc;
using Google.Protobuf.Collections;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Exceptions;
using WinGuiV5.Metrics.LiveLink;
using WinGuiV5.Model;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Services.Share;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.ViewModel.Share.Refactor.Params;
using MessageBoxResult = Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode;
using TrackingState = Zenlavo.AsyncApi.Messages.LiveLinkState.Types.TrackingState;

namespace WinGuiV5.ViewModel.Share.Refactor.LiveLink
{
    /// <summary>
    /// Edit-settings dialog for one live link. It implements ICancelable through OnCancel. Link
    /// data it reads and writes, such as OpenCount, ExpirationInDays, Permission, IsFree,
    /// WhiteListType and IsWritable, comes from LinkSettingsViewModelBase, and both the load and
    /// save paths depend on it.
    /// </summary>
    public class LinkSettingsViewModel : LinkSettingsViewModelBase, ICancelable
    {
        #region Fields

        /// <summary>
        /// Navigation parameter passed to the constructor. Its Flow decides between the create-time
        /// and modify-time behaviour used throughout by IsCreateFlow and IsModifyMode. Its
        /// LiveLinkId and Metric are reused when control returns to the create-link view.
        /// </summary>
        private ModifyLiveLinkParameter _params;

        private bool _isLoading;

        /// <summary>
        /// Snapshot of the link taken in OnNavigatedToAsync before the user edits anything. A
        /// successful save hands it to SetModifiedStats, so the logged metric can tell which
        /// settings changed.
        /// </summary>
        private Metrics.LiveLink.LiveLinkMetrics.Types.Modified_Live_Link _initialStateMetric;

        #region NewUI

        private ObservableCollection<CreatingLinkItemViewModel> _creatingLinkItems;

        private bool _isLiveLinkSharingSettingsPolicyInEffect;

        /// <summary>
        /// Starts at the current time so it holds a valid date before UpdateExpDate sets it from
        /// ExpirationInDays.
        /// </summary>
        private DateTime _expireDate = DateTime.Now;

        private int _expireDaysMinLimit;

        private int _expireDaysLimit;

        private string _expireDateString;

        private bool _expireLimitSettingExceeded;

        private bool _isExpirationDateSettingEnabled;

        private ICommand _expireMaximumHitCommand;

        private int _maxOpenCount;

        private int _openCountMinLimit;

        private int _openCountLimit;

        private bool _openLimitSettingExceeded;

        private bool _isOpenLimitValid;

        private ICommand _limitHitCommand;

        private SecureString _password;

        private bool _isPasswordForLink;

        private bool _isPasswordProtectionEnabled;

        private bool _isPasswordSet;

        private bool _isPasswordForLinkInvalidated;

        private ICommand _passwordSetCommand;

        private ICommand _passwordInvalidateSetCommand;

        private bool _isWatermarkEnabled;

        private bool _isWatermarkPopupNeedToShow;

        private bool _isWatermarkChecked;

        private bool _isWatermarkStaticTextChecked;

        private bool _isWatermarkDynamicFieldChecked;

        private bool _isWatermarkVisible;

        private bool _isWatermarkAvailable;

        private bool _isWatermarkSupported;

        private bool _isWatermarkDynamicFieldVisible;

        private bool _isWatermarkDynamicFieldEnabled;

        /// <summary>
        /// Raw text as typed. The WatermarkStaticText getter returns it with leading whitespace
        /// removed, while the setter compares and stores the untrimmed value.
        /// </summary>
        private string watermarkStaticText = "";

        private bool _isWatermarkStaticTextValid = true;

        private bool _isWatermarkPopupOkClicked;

        /// <summary>
        /// Starts as a no-op command so the view has something to bind before InitializeAsync
        /// installs the real one.
        /// </summary>
        private ICommand _watermarkNotSupportedLearnMoreCommand = new DelegateCommand(_ => { });

        private ICommand _watermarkStaticTextLostFocusCommand;

        private ICommand _watermarkTooltipCloseCommand;

        private bool _isAccessLogsChecked;

        private bool _isAccessLogsNotModifiable;

        private bool _isAccessLogsEnabled;

        private bool _isPageViewTrackingChecked;

        private bool _isPageViewTrackingVisible;

        private bool _isPageViewTrackingEnabled;

        private bool _isLinkEmailVerificationChecked;

        private bool _isLinkEmailVerificationNotModifiable;

        private bool _isLinkEmailVerificationAvailable;

        private bool _isDownloadProtectionChecked;

        private bool _isDownloadProtectionEnabled;

        private bool _isDownloadProtectionVisible;

        /// <summary>
        /// Defaults to true. LoadDownloadProtectionSettings sets it false when the loaded link
        /// already uses SecureViewer consumption tracking.
        /// </summary>
        private bool _canModifyDownloadProtection = true;

        private bool _isEmailNotificationEnabled;

        private bool _isEmailNotificationVisible;

        private bool _isEmailNotificationChecked;

        private bool _isAccessLogsAvailable;

        /// <summary>
        /// Defaults to true, so AllLinkSettingsEnabled does not report a locked open count row
        /// before LoadOpenCountSettings runs.
        /// </summary>
        private bool _isOpenCountSettingEnabled = true;

        private ICommand _saveCommand;

        private ICommand _cancelCommand;

        private bool _canReturnToCreatedState;

        /// <summary>
        /// Each row index starts at its enum position, and that layout holds until
        /// SetUpSettingsOrder reassigns the rows.
        /// </summary>
        private int _expirationRow = (int)LinkSettingsRows.ExpirationRow;

        private int _openCountRow = (int)LinkSettingsRows.OpenCountRow;

        private int _passwordRow = (int)LinkSettingsRows.PasswordRow;

        private int _upgradeTextRow = (int)LinkSettingsRows.UpgradeTextRow;

        private int _watermarkRow = (int)LinkSettingsRows.WatermarkRow;

        private int _whiteListRow = (int)LinkSettingsRows.WhiteListRow;

        private int _accessLogsRow = (int)LinkSettingsRows.AccessLogsRow;

        private int _emailVerificationRow = (int)LinkSettingsRows.EmailVerificationRow;

        private int _downloadProtectionRow = (int)LinkSettingsRows.DownloadProtectionRow;

        private int _emailNotificationRow = (int)LinkSettingsRows.EmailNotificationRow;

        /// <summary>
        /// Settings rows of the dialog in their default order. SetUpSettingsOrder sorts them into a
        /// group of usable rows followed by a group of locked ones, then numbers them consecutively
        /// from zero.
        /// </summary>
        private enum LinkSettingsRows
        {
            ExpirationRow,
            OpenCountRow,
            PasswordRow,
            UpgradeTextRow,
            WatermarkRow,
            WhiteListRow,
            AccessLogsRow,
            EmailVerificationRow,
            DownloadProtectionRow,
            EmailNotificationRow
        }

        #endregion

        #endregion

        #region Properties

        /// <summary>
        /// Besides Params itself, the setter raises change notifications for the three properties
        /// derived from Flow, so their bindings refresh when a new parameter is assigned.
        /// </summary>
        private ModifyLiveLinkParameter Params
        {
            get => _params;
            set
            {
                if (Equals(_params, value))
                {
                    return;
                }

                _params = value;
                NotifyPropertyChanged(nameof(IsModifyMode));
                NotifyPropertyChanged(nameof(PasswordEmptyState));
                NotifyPropertyChanged(nameof(IsCreateFlow));
                NotifyPropertyChanged(nameof(Params));
            }
        }

        /// <summary>
        /// Both flow checks read Params, which the constructor assigns first. A null parameter
        /// already fails in the constructor when LiveLinkId is read.
        /// </summary>
        public bool IsModifyMode => Params.Flow == FlowType.Modify;

        public bool IsCreateFlow => Params.Flow == FlowType.Create;

        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                if (_isLoading == value)
                {
                    return;
                }

                _isLoading = value;
                NotifyPropertyChanged(nameof(IsLoading));
            }
        }

        public Metrics.LiveLink.LiveLinkMetrics.Types.Modified_Live_Link InitialStateMetric
        {
            get => _initialStateMetric;
            set
            {
                if (Equals(_initialStateMetric, value))
                {
                    return;
                }

                _initialStateMetric = value;
                NotifyPropertyChanged(nameof(InitialStateMetric));
            }
        }

        #region NewUI

        public ObservableCollection<CreatingLinkItemViewModel> CreatingLinkItems
        {
            get => _creatingLinkItems;
            set
            {
                if (Equals(_creatingLinkItems, value))
                {
                    return;
                }

                _creatingLinkItems = value;
                NotifyPropertyChanged(nameof(CreatingLinkItems));
            }
        }

        /// <summary>
        /// Read from the core cache on every access, so each use sees whatever UserspaceState the
        /// cache holds at that moment.
        /// </summary>
        private UserspaceState Userspace => _coreService.Cache.UserspaceState;

        public override string AccessibilityName => SmartFormat.Smart.Format(Resources.LinkCreation_v2_DialogEdit_Title, GuiPathName);
        /// <summary>
        /// No upgrade hint is shown while the sharing-settings policy is in effect, so the setter
        /// also refreshes HasUpgradeText.
        /// </summary>
        public bool IsLiveLinkSharingSettingsPolicyInEffect
        {
            get => _isLiveLinkSharingSettingsPolicyInEffect;
            set
            {
                if (_isLiveLinkSharingSettingsPolicyInEffect == value)
                {
                    return;
                }

                _isLiveLinkSharingSettingsPolicyInEffect = value;
                NotifyPropertyChanged(nameof(HasUpgradeText));
                NotifyPropertyChanged(nameof(IsLiveLinkSharingSettingsPolicyInEffect));
            }
        }

        public int ExpireDaysMinLimit
        {
            get => _expireDaysMinLimit;
            set
            {
                if (_expireDaysMinLimit == value)
                {
                    return;
                }

                _expireDaysMinLimit = value;
                NotifyPropertyChanged(nameof(ExpireDaysMinLimit));
            }
        }

        /// <summary>
        /// ExpireDaysDefault and ExpireRelatedErrorText are computed from this limit, so their
        /// bindings are refreshed here too.
        /// </summary>
        public int ExpireDaysLimit
        {
            get => _expireDaysLimit;
            set
            {
                if (_expireDaysLimit == value)
                {
                    return;
                }
                _expireDaysLimit = value;
                NotifyPropertyChanged(nameof(ExpireDaysDefault));
                NotifyPropertyChanged(nameof(ExpireRelatedErrorText));
                NotifyPropertyChanged(nameof(ExpireDaysLimit));
            }
        }

        public string ExpireDateString
        {
            get => _expireDateString;
            set
            {
                if (string.Equals(_expireDateString, value, StringComparison.Ordinal))
                {
                    return;
                }

                _expireDateString = value;
                NotifyPropertyChanged(nameof(ExpireWholeText));
                NotifyPropertyChanged(nameof(ExpireDateString));
            }
        }

        public DateTime ExpireDate
        {
            get => _expireDate;
            set
            {
                if (DateTime.Equals(_expireDate, value))
                {
                    return;
                }

                _expireDate = value;
                NotifyPropertyChanged(nameof(ExpireDate));
            }
        }

        /// <summary>
        /// Proposed expiry for a new setting: 30 days, capped by the limit. A limit of 14 gives 14;
        /// a limit of 90 gives 30.
        /// </summary>
        public int ExpireDaysDefault => Math.Min(30, ExpireDaysLimit);

        public bool ExpireLimitSettingExceeded
        {
            get => _expireLimitSettingExceeded;
            set
            {
                if (_expireLimitSettingExceeded == value)
                {
                    return;
                }
                _expireLimitSettingExceeded = value;
                NotifyPropertyChanged(nameof(ExpireLimitSettingExceeded));
            }
        }

        /// <summary>
        /// Error message naming the maximum number of days. It only changes when ExpireDaysLimit
        /// does.
        /// </summary>
        public string ExpireRelatedErrorText => SmartFormat.Smart.Format(Resources.LL_ExpireDaysReaced_Business, ExpireDaysLimit);

        /// <summary>
        /// Whether the expiry row is editable. It feeds AllLinkSettingsEnabled, and through it
        /// HasUpgradeText and UpgradeText, so all three are refreshed.
        /// </summary>
        public bool IsExpirationDateSettingEnabled
        {
            get => _isExpirationDateSettingEnabled;
            set
            {
                if (_isExpirationDateSettingEnabled == value)
                {
                    return;
                }

                _isExpirationDateSettingEnabled = value;
                NotifyPropertyChanged(nameof(AllLinkSettingsEnabled));
                NotifyPropertyChanged(nameof(HasUpgradeText));
                NotifyPropertyChanged(nameof(UpgradeText));
                NotifyPropertyChanged(nameof(IsExpirationDateSettingEnabled));
            }
        }

        /// <summary>
        /// Wraps the formatted date from UpdateExpDate in the resource text. The ExpireDateString
        /// setter refreshes it.
        /// </summary>
        public string ExpireWholeText => SmartFormat.Smart.Format(Resources.LL_ExpiresDays, ExpireDateString);

        /// <summary>
        /// Only free accounts see this hint; for everyone else it is empty, so the view shows
        /// nothing.
        /// </summary>
        public string FreeExpirationText
        {
            get
            {
                if (!IsFree)
                {
                    return "";
                }

                return SmartFormat.Smart.Format(Resources.LL_BasicUsersExpiration, ExpirationInDays);
            }
        }

        public ICommand ExpireMaximumHitCommand
        {
            get => _expireMaximumHitCommand;
            set
            {
                if (Equals(_expireMaximumHitCommand, value))
                {
                    return;
                }

                _expireMaximumHitCommand = value;
                NotifyPropertyChanged(nameof(ExpireMaximumHitCommand));
            }
        }

        public int MaxOpenCount
        {
            get => _maxOpenCount;
            set
            {
                if (_maxOpenCount == value)
                {
                    return;
                }

                _maxOpenCount = value;
                NotifyPropertyChanged(nameof(MaxOpenCount));
            }
        }

        /// <summary>
        /// The setter refreshes OpenCountRelatedErrorText, whose minimum message is built from this
        /// value.
        /// </summary>
        public int OpenCountMinLimit
        {
            get => _openCountMinLimit;
            set
            {
                if (_openCountMinLimit == value)
                {
                    return;
                }

                _openCountMinLimit = value;
                NotifyPropertyChanged(nameof(OpenCountRelatedErrorText));
                NotifyPropertyChanged(nameof(OpenCountMinLimit));
            }
        }

        public int OpenCountLimit
        {
            get => _openCountLimit;
            set
            {
                if (_openCountLimit == value)
                {
                    return;
                }

                _openCountLimit = value;
                NotifyPropertyChanged(nameof(OpenCountDefault));
                NotifyPropertyChanged(nameof(OpenCountRelatedErrorText));
                NotifyPropertyChanged(nameof(OpenCountLimit));
            }
        }

        /// <summary>
        /// Proposed open limit: 100, capped by OpenCountLimit. A limit of 25 gives 25; a limit of 0
        /// gives 0.
        /// </summary>
        public int OpenCountDefault => Math.Min(100, OpenCountLimit);

        public bool IsOpenLimitValid
        {
            get => _isOpenLimitValid;
            set
            {
                if (_isOpenLimitValid == value)
                {
                    return;
                }

                _isOpenLimitValid = value;
                NotifyPropertyChanged(nameof(IsOpenLimitValid));
            }
        }

        public ICommand LimitHitCommand
        {
            get => _limitHitCommand;
            set
            {
                if (Equals(_limitHitCommand, value))
                {
                    return;
                }

                _limitHitCommand = value;
                NotifyPropertyChanged(nameof(LimitHitCommand));
            }
        }

        /// <summary>
        /// Set by LimitHitCommand and by OnOpenCountChanged. Changing it also refreshes
        /// OpenCountRelatedErrorText.
        /// </summary>
        public bool OpenLimitSettingExceeded
        {
            get => _openLimitSettingExceeded;
            set
            {
                if (_openLimitSettingExceeded == value)
                {
                    return;
                }

                _openLimitSettingExceeded = value;
                NotifyPropertyChanged(nameof(OpenCountRelatedErrorText));
                NotifyPropertyChanged(nameof(OpenLimitSettingExceeded));
            }
        }

        /// <summary>
        /// The maximum message takes precedence when both bounds are hit. OpenCount 5 with limit 5
        /// and minimum 5 gives the maximum text. OpenCount 4 with limit 10 and minimum 4 gives the
        /// minimum text. OpenCount 6 with those bounds gives an empty string.
        /// </summary>
        public string OpenCountRelatedErrorText
        {
            get
            {
                if (OpenCount >= OpenCountLimit)
                {
                    return SmartFormat.Smart.Format(Resources.LL_DownloadCountLimitReached_Business, OpenCountLimit);
                }
                else if (OpenCount <= OpenCountMinLimit)
                {
                    return SmartFormat.Smart.Format(Resources.LL_OpenLimitMinimumLimitReached, OpenCountMinLimit);
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Only free accounts see this text, filled with the current OpenCount; otherwise it is
        /// empty.
        /// </summary>
        public string FreeOpenLimitText
        {
            get
            {
                if (!IsFree)
                {
                    return "";
                }

                return SmartFormat.Smart.Format(Resources.LL_BasicUsersOpenLimit, OpenCount);
            }
        }

        /// <summary>
        /// Filled by PasswordSetCommand from the view. SaveSettingsAsync treats null or empty as no
        /// new password.
        /// </summary>
        public SecureString Password
        {
            get => _password;
            set
            {
                if (Equals(_password, value))
                {
                    return;
                }

                _password = value;
                NotifyPropertyChanged(nameof(Password));
            }
        }

        /// <summary>
        /// The user's choice to protect the link. IsPasswordSet, by contrast, records whether the
        /// loaded link already has a password.
        /// </summary>
        public bool IsPasswordForLink
        {
            get => _isPasswordForLink;
            set
            {
                if (_isPasswordForLink == value)
                {
                    return;
                }

                _isPasswordForLink = value;
                NotifyPropertyChanged(nameof(IsPasswordForLink));
            }
        }

        public bool IsPasswordProtectionEnabled
        {
            get => _isPasswordProtectionEnabled;
            set
            {
                if (_isPasswordProtectionEnabled == value)
                {
                    return;
                }

                _isPasswordProtectionEnabled = value;
                NotifyPropertyChanged(nameof(IsPasswordProtectionEnabled));
            }
        }

        /// <summary>
        /// True when the link loaded from the cache is already password protected.
        /// PasswordEmptyState and the password branches of SaveSettingsAsync depend on it.
        /// </summary>
        public bool IsPasswordSet
        {
            get => _isPasswordSet;
            set
            {
                if (_isPasswordSet == value)
                {
                    return;
                }

                _isPasswordSet = value;
                NotifyPropertyChanged(nameof(PasswordEmptyState));
                NotifyPropertyChanged(nameof(IsPasswordSet));
            }
        }

        /// <summary>
        /// Set by the view through PasswordInvalidateSetCommand. It only switches which hint text
        /// the empty password box shows.
        /// </summary>
        public bool IsPasswordForLinkInvalidated
        {
            get => _isPasswordForLinkInvalidated;
            set
            {
                if (_isPasswordForLinkInvalidated == value)
                {
                    return;
                }
                _isPasswordForLinkInvalidated = value;
                NotifyPropertyChanged(nameof(PasswordEmptyState));
                NotifyPropertyChanged(nameof(IsPasswordForLinkInvalidated));
            }
        }

        /// <summary>
        /// Outside modify mode, or when the link has no password yet, the hint depends on the
        /// invalid flag. A modified link with a stored password always gets the edit hint, even
        /// when the flag is set.
        /// </summary>
        public string PasswordEmptyState
        {
            get
            {
                if (!IsModifyMode || !IsPasswordSet)
                {
                    return IsPasswordForLinkInvalidated ? Resources.LL_PasswordEmptyStateWithError : Resources.LL_PasswordEmptyState;
                }
                else
                {
                    return Resources.LL_EditPasswordEmptyState;
                }
            }
        }

        public ICommand PasswordSetCommand
        {
            get => _passwordSetCommand;
            set
            {
                if (Equals(_passwordSetCommand, value))
                {
                    return;
                }

                _passwordSetCommand = value;
                NotifyPropertyChanged(nameof(PasswordSetCommand));
            }
        }

        public ICommand PasswordInvalidateSetCommand
        {
            get => _passwordInvalidateSetCommand;
            set
            {
                if (Equals(_passwordInvalidateSetCommand, value))
                {
                    return;
                }
                _passwordInvalidateSetCommand = value;
                NotifyPropertyChanged(nameof(PasswordInvalidateSetCommand));
            }
        }

        private ICommand _upgradeCommand;

        public ICommand UpgradeCommand
        {
            get => _upgradeCommand;
            set
            {
                if (Equals(_upgradeCommand, value))
                {
                    return;
                }
                _upgradeCommand = value;
                NotifyPropertyChanged(nameof(UpgradeCommand));
            }
        }

        /// <summary>
        /// The upgrade hint is shown when no sharing policy applies and either some setting is
        /// locked or access logs are unavailable. Example: policy off, every setting enabled, but
        /// access logs unavailable gives true.
        /// </summary>
        public bool HasUpgradeText => !IsLiveLinkSharingSettingsPolicyInEffect && (!AllLinkSettingsEnabled || !IsAccessLogsAvailable);

        /// <summary>
        /// Upgrading is possible for any account that is not a business domain, and for business
        /// domain admins.
        /// </summary>
        public bool CanUpgrade => Userspace.DomainStatus != UserspaceState.Types.DomainStatus.Business || Userspace.DomainIsAdmin;

        /// <summary>
        /// Checks run from the most specific case down: no upgrade path first, then both kinds of
        /// limit, then access logs alone, then locked settings alone. When nothing is limited the
        /// result is an empty string.
        /// </summary>
        public string UpgradeText
        {
            get
            {
                if (!CanUpgrade)
                {
                    return Resources.LL_UpgradeText_NoUpgrade;
                }

                if (!IsAccessLogsAvailable && !AllLinkSettingsEnabled)
                {
                    return Resources.LL_UpgradeText_SettingsAndAccessLogsDisabled;
                }

                if (!IsAccessLogsAvailable)
                {
                    return Resources.LL_UpgradeText_AccessLogsDisabled;
                }

                return !AllLinkSettingsEnabled ? Resources.LL_UpgradeText_SettingsDisabled : "";
            }
        }

        /// <summary>
        /// Computed in LoadWatermarkSettings: the feature must be available, the file supported and
        /// the link not writable.
        /// </summary>
        public bool IsWatermarkEnabled
        {
            get => _isWatermarkEnabled;
            set
            {
                if (_isWatermarkEnabled == value)
                {
                    return;
                }

                _isWatermarkEnabled = value;
                NotifyPropertyChanged(nameof(IsWatermarkEnabled));
            }
        }

        /// <summary>
        /// Watermark sub-options saved while the main toggle is off, so turning the watermark back
        /// on restores the earlier choices. WatermarkStoreTemp writes them and WatermarkLoadTemp
        /// reads them.
        /// </summary>
        private bool __pre__IsWatermarkDynamicFieldChecked;
        private bool __pre__IsWatermarkStaticTextChecked;
        private string __pre__WatermarkStaticText;

        /// <summary>
        /// Private flag behind IsWatermarkPopupVisible. UpdatePopupPositionIfNecessary toggles it
        /// to make the view show the popup again.
        /// </summary>
        private bool IsWatermarkPopupNeedToShow
        {
            get => _isWatermarkPopupNeedToShow;
            set
            {
                if (_isWatermarkPopupNeedToShow == value)
                {
                    return;
                }

                _isWatermarkPopupNeedToShow = value;
                NotifyPropertyChanged(nameof(IsWatermarkPopupVisible));
                NotifyPropertyChanged(nameof(IsWatermarkPopupNeedToShow));
            }
        }

        /// <summary>
        /// Main watermark toggle. Its setter cascades into the sub-options, download protection and
        /// the popup, keeping the watermark on exactly when at least one sub-option is on.
        /// </summary>
        public bool IsWatermarkChecked
        {
            get => _isWatermarkChecked;
            set
            {
                if (_isWatermarkChecked == value)
                    return;

                _isWatermarkChecked = value;
                NotifyPropertyChanged(nameof(IsWatermarkChecked));

                // Sub-options are saved before being cleared. Clearing them calls back into this
                // setter through IsWatermarkStaticTextChecked, but the value is already false, so
                // the early return stops the loop.
                if (!IsWatermarkChecked)
                {
                    // Watermark text is turned off
                    WatermarkStoreTemp();
                    WatermarkStaticText = "";
                    IsWatermarkStaticTextChecked = false;
                    IsWatermarkDynamicFieldChecked = false;
                }
                else
                {
                    // For a single file whose name passes the video watermark check, turning the
                    // watermark on also forces download protection on. IsDownloadProtectionChecked
                    // turns the watermark off again if protection is removed.
                    if (CreatingLinkItems?.Count == 1 && ExtensionsLink.IsVideoWatermarkSupportedExtensions(CreatingLinkItems[0].Name))
                    {
                        IsDownloadProtectionChecked = true;
                    }

                    // Restores the saved sub-options. WatermarkStoreTemp ensures at least one of
                    // them is set, so the toggle does not fall straight back off.
                    WatermarkLoadTemp();
                }

                // Runs after either branch so a visible popup follows the layout change.
                UpdatePopupPositionIfNecessary();
            }
        }

        public bool IsWatermarkStaticTextChecked
        {
            get => _isWatermarkStaticTextChecked;
            set
            {
                if (_isWatermarkStaticTextChecked == value)
                    return;

                _isWatermarkStaticTextChecked = value;
                NotifyPropertyChanged(nameof(IsWatermarkStaticTextChecked));

                // Unchecking the last remaining sub-option turns the whole watermark off, which in
                // turn saves and clears the sub-options.
                if (!IsWatermarkStaticTextChecked && !IsWatermarkDynamicFieldChecked)
                {
                    IsWatermarkChecked = false;
                }
            }
        }

        public bool IsWatermarkDynamicFieldChecked
        {
            get => _isWatermarkDynamicFieldChecked;
            set
            {
                if (_isWatermarkDynamicFieldChecked == value)
                    return;

                _isWatermarkDynamicFieldChecked = value;
                NotifyPropertyChanged(nameof(IsWatermarkDynamicFieldChecked));

                // The dynamic field depends on email verification, so checking it forces
                // verification on. Verification in turn forces access logs on through
                // IsLinkEmailVerificationChecked.
                if (IsWatermarkDynamicFieldChecked && !IsLinkEmailVerificationChecked)
                {
                    IsLinkEmailVerificationChecked = true;

                    // Show popup on link creation, only if the user does not check the email verification checkbox but the watermark's one
                    if (IsCreateFlow)
                    {
                        IsWatermarkPopupNeedToShow = true;
                    }
                }

                // Same rule as in IsWatermarkStaticTextChecked: with no sub-option left, the
                // watermark switches off.
                if (!IsWatermarkStaticTextChecked && !IsWatermarkDynamicFieldChecked)
                {
                    IsWatermarkChecked = false;
                }

                UpdatePopupPositionIfNecessary();
            }
        }

        public bool IsWatermarkVisible
        {
            get => _isWatermarkVisible;
            set
            {
                if (_isWatermarkVisible == value)
                {
                    return;
                }

                _isWatermarkVisible = value;
                NotifyPropertyChanged(nameof(IsWatermarkVisible));
            }
        }

        public bool IsWatermarkAvailable
        {
            get => _isWatermarkAvailable;
            set
            {
                if (_isWatermarkAvailable == value)
                {
                    return;
                }

                _isWatermarkAvailable = value;
                NotifyPropertyChanged(nameof(IsWatermarkAvailable));
            }
        }

        public bool IsWatermarkSupported
        {
            get => _isWatermarkSupported;
            set
            {
                if (_isWatermarkSupported == value)
                {
                    return;
                }

                _isWatermarkSupported = value;
                NotifyPropertyChanged(nameof(IsWatermarkSupported));
            }
        }

        public bool IsWatermarkDynamicFieldVisible
        {
            get => _isWatermarkDynamicFieldVisible;
            set
            {
                if (_isWatermarkDynamicFieldVisible == value)
                {
                    return;
                }
                _isWatermarkDynamicFieldVisible = value;
                NotifyPropertyChanged(nameof(IsWatermarkDynamicFieldVisible));
            }
        }

        public bool IsWatermarkDynamicFieldEnabled
        {
            get => _isWatermarkDynamicFieldEnabled;
            set
            {
                if (_isWatermarkDynamicFieldEnabled == value)
                {
                    return;
                }

                _isWatermarkDynamicFieldEnabled = value;
                NotifyPropertyChanged(nameof(IsWatermarkDynamicFieldEnabled));
            }
        }

        public string WatermarkStaticText
        {
            // Leading whitespace is dropped on read, so "  abc" is reported as "abc". Trailing
            // whitespace is only removed by Trim in SaveSettingsAsync.
            get => watermarkStaticText.TrimStart();
            set
            {
                if (string.Equals(watermarkStaticText, value, StringComparison.Ordinal))
                {
                    return;
                }

                watermarkStaticText = value;
                NotifyPropertyChanged(nameof(WatermarkStaticText));

                // Any edit clears the invalid state set by a failed save, so the error marking
                // disappears as soon as the text changes.
                IsWatermarkStaticTextValid = true;

                // Typing text checks the static option. Clearing the text unchecks the static
                // option only while the dynamic field keeps the watermark on. With the dynamic
                // field off, the static option stays checked, so the watermark does not vanish
                // mid-edit and SaveSettingsAsync reports the empty text instead.
                if (WatermarkStaticText.IsNotNullOrEmpty())
                {
                    IsWatermarkStaticTextChecked = true;
                }
                else if (IsWatermarkDynamicFieldChecked)
                {
                    IsWatermarkStaticTextChecked = false;
                }
            }
        }

        /// <summary>
        /// Set false by SaveSettingsAsync when the static text is empty or longer than 255
        /// characters. Text edits and WatermarkStaticTextLostFocusCommand set it back to true.
        /// </summary>
        public bool IsWatermarkStaticTextValid
        {
            get => _isWatermarkStaticTextValid;
            set
            {
                if (_isWatermarkStaticTextValid == value)
                {
                    return;
                }

                _isWatermarkStaticTextValid = value;
                NotifyPropertyChanged(nameof(IsWatermarkStaticTextValid));
            }
        }

        private bool IsWatermarkPopupOkClicked
        {
            get => _isWatermarkPopupOkClicked;
            set
            {
                if (_isWatermarkPopupOkClicked == value)
                {
                    return;
                }

                _isWatermarkPopupOkClicked = value;
                NotifyPropertyChanged(nameof(IsWatermarkPopupVisible));
                NotifyPropertyChanged(nameof(IsWatermarkPopupOkClicked));
            }
        }

        /// <summary>
        /// The popup shows once requested and stays hidden after the user confirms it through
        /// WatermarkTooltipCloseCommand.
        /// </summary>
        public bool IsWatermarkPopupVisible => IsWatermarkPopupNeedToShow && !IsWatermarkPopupOkClicked;

        public ICommand WatermarkNotSupportedLearnMoreCommand
        {
            get => _watermarkNotSupportedLearnMoreCommand;
            set
            {
                if (Equals(_watermarkNotSupportedLearnMoreCommand, value))
                {
                    return;
                }

                _watermarkNotSupportedLearnMoreCommand = value;
                NotifyPropertyChanged(nameof(WatermarkNotSupportedLearnMoreCommand));
            }
        }

        public ICommand WatermarkStaticTextLostFocusCommand
        {
            get => _watermarkStaticTextLostFocusCommand;
            set
            {
                if (Equals(_watermarkStaticTextLostFocusCommand, value))
                {
                    return;
                }

                _watermarkStaticTextLostFocusCommand = value;
                NotifyPropertyChanged(nameof(WatermarkStaticTextLostFocusCommand));
            }
        }

        public ICommand WatermarkTooltipCloseCommand
        {
            get => _watermarkTooltipCloseCommand;
            set
            {
                if (Equals(_watermarkTooltipCloseCommand, value))
                {
                    return;
                }

                _watermarkTooltipCloseCommand = value;
                NotifyPropertyChanged(nameof(WatermarkTooltipCloseCommand));
            }
        }

        /// <summary>
        /// Makes an open popup show again. On the GUI thread at idle priority, after a 100 ms
        /// delay, it sets the flag false and then true, so bindings see two changes. The task is
        /// not awaited, so the setters that call this return immediately.
        /// </summary>
        private void UpdatePopupPositionIfNecessary()
        {
            if (IsWatermarkPopupNeedToShow)
            {
                TaskUtilities.FireAndForgetQuietAsync(DispatcherExtensions.RunOnGuiAsync<Task>(async () =>
                {
                    await Task.Delay(100);
                    IsWatermarkPopupNeedToShow = false;
                    IsWatermarkPopupNeedToShow = true;

                }, DispatcherPriority.ApplicationIdle), null);
            }
        }
        /// <summary>
        /// Order matters. The dynamic field is restored first, then the text, whose setter may
        /// adjust the static option, and last the static option itself, so its saved value is what
        /// remains. Restoring the dynamic field can also turn email verification on.
        /// </summary>
        private void WatermarkLoadTemp()
        {
            IsWatermarkDynamicFieldChecked = __pre__IsWatermarkDynamicFieldChecked;
            WatermarkStaticText = __pre__WatermarkStaticText;
            IsWatermarkStaticTextChecked = __pre__IsWatermarkStaticTextChecked;
        }

        /// <summary>
        /// Saves the current sub-options. When neither is set, it picks one for the next time the
        /// watermark is turned on: the dynamic field if email verification can be changed and
        /// either the flow is create or verification is already on, otherwise static text.
        /// </summary>
        private void WatermarkStoreTemp()
        {
            __pre__IsWatermarkDynamicFieldChecked = IsWatermarkDynamicFieldChecked;
            __pre__WatermarkStaticText = WatermarkStaticText;
            __pre__IsWatermarkStaticTextChecked = IsWatermarkStaticTextChecked;

            if (!IsWatermarkStaticTextChecked && !IsWatermarkDynamicFieldChecked)
            {
                if (IsLinkEmailVerificationEnabled)
                {
                    if (IsCreateFlow || IsLinkEmailVerificationChecked)
                    {
                        __pre__IsWatermarkDynamicFieldChecked = true;
                        return;
                    }
                }

                __pre__IsWatermarkStaticTextChecked = true;
            }
        }

        /// <summary>
        /// Access logs are a prerequisite for email verification and page view tracking, so turning
        /// them off turns both of those off too.
        /// </summary>
        public bool IsAccessLogsChecked
        {
            get => _isAccessLogsChecked;
            set
            {
                if (_isAccessLogsChecked == value)
                {
                    return;
                }

                _isAccessLogsChecked = value;
                NotifyPropertyChanged(nameof(IsAccessLogsChecked));

                // Access log is disabled, email verification must be disabled too
                if (!IsAccessLogsChecked && IsLinkEmailVerificationChecked)
                {
                    IsLinkEmailVerificationChecked = false;
                }

                if (!_isAccessLogsChecked && IsPageViewTrackingChecked)
                {
                    IsPageViewTrackingChecked = false;
                }
            }
        }

        public bool IsAccessLogsNotModifiable
        {
            get => _isAccessLogsNotModifiable;
            set
            {
                if (_isAccessLogsNotModifiable == value)
                {
                    return;
                }

                _isAccessLogsNotModifiable = value;
                NotifyPropertyChanged(nameof(IsAccessLogsNotModifiable));
            }
        }

        public bool IsAccessLogsEnabled
        {
            get => _isAccessLogsEnabled;
            set
            {
                if (_isAccessLogsEnabled == value)
                {
                    return;
                }
                _isAccessLogsEnabled = value;
                NotifyPropertyChanged(nameof(IsAccessLogsEnabled));
            }
        }

        /// <summary>
        /// Page view tracking needs download protection, so checking it forces protection on.
        /// IsDownloadProtectionChecked enforces the reverse direction by clearing this flag when
        /// protection is removed.
        /// </summary>
        public bool IsPageViewTrackingChecked
        {
            get => _isPageViewTrackingChecked;
            set
            {
                if (_isPageViewTrackingChecked == value)
                {
                    return;
                }

                _isPageViewTrackingChecked = value;
                NotifyPropertyChanged(nameof(IsPageViewTrackingChecked));

                if (value)
                {
                    IsDownloadProtectionChecked = true;
                }
            }
        }

        public bool IsPageViewTrackingVisible
        {
            get => _isPageViewTrackingVisible;
            set
            {
                if (_isPageViewTrackingVisible == value)
                {
                    return;
                }

                _isPageViewTrackingVisible = value;
                NotifyPropertyChanged(nameof(IsPageViewTrackingVisible));
            }
        }

        public bool IsPageViewTrackingEnabled
        {
            get => _isPageViewTrackingEnabled;
            set
            {
                if (_isPageViewTrackingEnabled == value)
                {
                    return;
                }

                _isPageViewTrackingEnabled = value;
                NotifyPropertyChanged(nameof(IsPageViewTrackingEnabled));
            }
        }

        /// <summary>
        /// Email verification sits between access logs and the dynamic watermark field. Turning it
        /// on forces access logs on; turning it off hides the watermark popup and clears the
        /// dynamic field.
        /// </summary>
        public bool IsLinkEmailVerificationChecked
        {
            get => _isLinkEmailVerificationChecked;
            set
            {
                if (_isLinkEmailVerificationChecked == value)
                {
                    return;
                }

                _isLinkEmailVerificationChecked = value;
                NotifyPropertyChanged(nameof(LinkEmailVerificationModifyText));
                NotifyPropertyChanged(nameof(IsLinkEmailVerificationChecked));

                if (IsLinkEmailVerificationChecked && !IsAccessLogsChecked)
                {
                    IsAccessLogsChecked = true;
                }

                if (!IsLinkEmailVerificationChecked)
                {
                    IsWatermarkPopupNeedToShow = false;
                    IsWatermarkDynamicFieldChecked = false;
                }
            }
        }

        /// <summary>
        /// Editable only when the tracking state is offered and not locked by
        /// LoadLinkEmailVerificationSettings. Both inputs raise this property when they change.
        /// </summary>
        public bool IsLinkEmailVerificationEnabled => IsLinkEmailVerificationAvailable && !IsLinkEmailVerificationNotModifiable;

        public bool IsLinkEmailVerificationNotModifiable
        {
            get => _isLinkEmailVerificationNotModifiable;
            set
            {
                if (_isLinkEmailVerificationNotModifiable == value)
                {
                    return;
                }

                _isLinkEmailVerificationNotModifiable = value;
                NotifyPropertyChanged(nameof(IsLinkEmailVerificationEnabled));
                NotifyPropertyChanged(nameof(IsLinkEmailVerificationNotModifiable));
            }
        }

        public bool IsLinkEmailVerificationAvailable
        {
            get => _isLinkEmailVerificationAvailable;
            set
            {
                if (_isLinkEmailVerificationAvailable == value)
                {
                    return;
                }

                _isLinkEmailVerificationAvailable = value;
                NotifyPropertyChanged(nameof(IsLinkEmailVerificationEnabled));
                NotifyPropertyChanged(nameof(IsLinkEmailVerificationAvailable));
            }
        }

        /// <summary>
        /// Status text for the modify view, refreshed by the IsLinkEmailVerificationChecked setter.
        /// </summary>
        public string LinkEmailVerificationModifyText
        {
            get
            {
                return IsLinkEmailVerificationChecked ? Resources.ModifyLink_EmailVerificationEnabled : Resources.ModifyLink_EmailVerificationDisabled;
            }
        }

        /// <summary>
        /// Removing download protection clears what depends on it: page view tracking, and the
        /// watermark when the link is a single file that passes the video watermark check.
        /// </summary>
        public bool IsDownloadProtectionChecked
        {
            get => _isDownloadProtectionChecked;
            set
            {
                if (_isDownloadProtectionChecked == value)
                {
                    return;
                }
                _isDownloadProtectionChecked = value;
                NotifyPropertyChanged(nameof(IsDownloadProtectionChecked));

                if (!value)
                {
                    if (CreatingLinkItems?.Count == 1 && ExtensionsLink.IsVideoWatermarkSupportedExtensions(CreatingLinkItems[0].Name))
                    {
                        IsWatermarkChecked = false;
                    }

                    IsPageViewTrackingChecked = false;
                }
            }
        }

        public bool IsDownloadProtectionEnabled
        {
            get => _isDownloadProtectionEnabled;
            set
            {
                if (_isDownloadProtectionEnabled == value)
                {
                    return;
                }

                _isDownloadProtectionEnabled = value;
                NotifyPropertyChanged(nameof(IsDownloadProtectionEnabled));
            }
        }

        /// <summary>
        /// Visibility counts towards AllLinkSettingsEnabled, so the upgrade properties are
        /// refreshed along with it.
        /// </summary>
        public bool IsDownloadProtectionVisible
        {
            get => _isDownloadProtectionVisible;
            set
            {
                if (_isDownloadProtectionVisible == value)
                {
                    return;
                }

                _isDownloadProtectionVisible = value;
                NotifyPropertyChanged(nameof(AllLinkSettingsEnabled));
                NotifyPropertyChanged(nameof(HasUpgradeText));
                NotifyPropertyChanged(nameof(UpgradeText));
                NotifyPropertyChanged(nameof(IsDownloadProtectionVisible));
            }
        }

        /// <summary>
        /// Set false by LoadDownloadProtectionSettings when the loaded link uses SecureViewer
        /// consumption tracking.
        /// </summary>
        public bool CanModifyDownloadProtection
        {
            get => _canModifyDownloadProtection;
            set
            {
                if (_canModifyDownloadProtection == value)
                {
                    return;
                }

                _canModifyDownloadProtection = value;
                NotifyPropertyChanged(nameof(CanModifyDownloadProtection));
            }
        }

        public bool IsEmailNotificationEnabled
        {
            get => _isEmailNotificationEnabled;
            set
            {
                if (_isEmailNotificationEnabled == value)
                {
                    return;
                }

                _isEmailNotificationEnabled = value;
                NotifyPropertyChanged(nameof(IsEmailNotificationEnabled));
            }
        }

        public bool IsEmailNotificationVisible
        {
            get => _isEmailNotificationVisible;
            set
            {
                if (_isEmailNotificationVisible == value)
                {
                    return;
                }

                _isEmailNotificationVisible = value;
                NotifyPropertyChanged(nameof(IsEmailNotificationVisible));
            }
        }

        public bool IsEmailNotificationChecked
        {
            get => _isEmailNotificationChecked;
            set
            {
                if (_isEmailNotificationChecked == value)
                {
                    return;
                }

                _isEmailNotificationChecked = value;
                NotifyPropertyChanged(nameof(IsEmailNotificationChecked));
            }
        }


        /// <summary>
        /// Access logs count as available only when the account may choose between logging and no
        /// tracking; see LoadAccessLogSettings.
        /// </summary>
        public bool IsAccessLogsAvailable
        {
            get => _isAccessLogsAvailable;
            set
            {
                if (_isAccessLogsAvailable == value)
                {
                    return;
                }

                _isAccessLogsAvailable = value;
                NotifyPropertyChanged(nameof(HasUpgradeText));
                NotifyPropertyChanged(nameof(UpgradeText));
                NotifyPropertyChanged(nameof(IsAccessLogsAvailable));
            }
        }

        public bool IsOpenCountSettingEnabled
        {
            get => _isOpenCountSettingEnabled;
            set
            {
                if (_isOpenCountSettingEnabled == value)
                {
                    return;
                }

                _isOpenCountSettingEnabled = value;
                NotifyPropertyChanged(nameof(AllLinkSettingsEnabled));
                NotifyPropertyChanged(nameof(HasUpgradeText));
                NotifyPropertyChanged(nameof(UpgradeText));
                NotifyPropertyChanged(nameof(IsOpenCountSettingEnabled));
            }
        }

        /// <summary>
        /// True when the open count and expiry rows are editable and download protection is either
        /// hidden or modifiable. Example: both rows editable but protection visible and not
        /// modifiable gives false, which makes HasUpgradeText true when no policy is in effect.
        /// </summary>
        private bool AllLinkSettingsEnabled => IsOpenCountSettingEnabled && IsExpirationDateSettingEnabled && (!IsDownloadProtectionVisible || Userspace.CanModifyLiveLinkDownloadProtectionState);

        public ICommand SaveCommand
        {
            get => _saveCommand;


            set
            {
                if (Equals(_saveCommand, value))
                {
                    return;
                }

                _saveCommand = value;
                NotifyPropertyChanged(nameof(SaveCommand));
            }
        }

        public ICommand CancelCommand
        {
            get => _cancelCommand;
            set
            {
                if (Equals(_cancelCommand, value))
                {
                    return;
                }
                _cancelCommand = value;
                NotifyPropertyChanged(nameof(CancelCommand));
            }
        }

        /// <summary>
        /// OnClose reads this to decide whether closing returns to the create-link view or cancels.
        /// SetCanReturnToCreatedStateAsync sets it during initialisation and after every save
        /// attempt.
        /// </summary>
        public bool CanReturnToCreatedState
        {
            get => _canReturnToCreatedState;
            set
            {
                if (_canReturnToCreatedState == value)
                {
                    return;
                }

                _canReturnToCreatedState = value;
                NotifyPropertyChanged(nameof(CanReturnToCreatedState));

            }
        }

        /// <summary>
        /// Grid row indices for the view, assigned by SetUpSettingsOrder through
        /// AssignRowIndexToPropertyIfNeeded.
        /// </summary>
        public int ExpirationRow
        {
            get => _expirationRow;
            set
            {
                if (_expirationRow == value)
                {
                    return;
                }

                _expirationRow = value;
                NotifyPropertyChanged(nameof(ExpirationRow));

            }
        }

        public int OpenCountRow
        {
            get => _openCountRow;
            set
            {
                if (_openCountRow == value)
                {
                    return;
                }

                _openCountRow = value;
                NotifyPropertyChanged(nameof(OpenCountRow));

            }
        }

        public int PasswordRow
        {
            get => _passwordRow;
            set
            {
                if (_passwordRow == value)
                {
                    return;
                }

                _passwordRow = value;
                NotifyPropertyChanged(nameof(PasswordRow));

            }
        }

        public int UpgradeTextRow
        {
            get => _upgradeTextRow;
            set
            {
                if (_upgradeTextRow == value)
                {
                    return;
                }

                _upgradeTextRow = value;
                NotifyPropertyChanged(nameof(UpgradeTextRow));

            }
        }

        public int WatermarkRow
        {
            get => _watermarkRow;
            set
            {
                if (_watermarkRow == value)
                {
                    return;
                }

                _watermarkRow = value;
                NotifyPropertyChanged(nameof(WatermarkRow));

            }
        }

        public int WhiteListRow
        {
            get => _whiteListRow;
            set
            {
                if (_whiteListRow == value)
                {
                    return;
                }

                _whiteListRow = value;
                NotifyPropertyChanged(nameof(WhiteListRow));
            }
        }

        public int AccessLogsRow
        {
            get => _accessLogsRow;
            set
            {
                if (_accessLogsRow == value)
                {
                    return;
                }

                _accessLogsRow = value;
                NotifyPropertyChanged(nameof(AccessLogsRow));
            }
        }

        public int EmailVerificationRow
        {
            get => _emailVerificationRow;
            set
            {
                if (_emailVerificationRow == value)
                {
                    return;
                }
                _emailVerificationRow = value;
                NotifyPropertyChanged(nameof(EmailVerificationRow));
            }
        }

        public int DownloadProtectionRow
        {
            get => _downloadProtectionRow;
            set
            {
                if (_downloadProtectionRow == value)
                {
                    return;
                }
                _downloadProtectionRow = value;
                NotifyPropertyChanged(nameof(DownloadProtectionRow));
            }
        }

        public int EmailNotificationRow
        {
            get => _emailNotificationRow;
            set
            {
                if (_emailNotificationRow == value)
                {
                    return;
                }
                _emailNotificationRow = value;
                NotifyPropertyChanged(nameof(EmailNotificationRow));
            }
        }
        #endregion
        #endregion

        #region Constructors

        /// <summary>
        /// Only copies identifiers and the metric from the parameter and marks the dialog busy. The
        /// link data is loaded later by OnNavigatedToAsync, which also clears the busy flags.
        /// </summary>
        public LinkSettingsViewModel(
            IShareHost host,
            ILiveLinkService liveLinkService,
            ICoreService coreService,
            ILogger logger,
            ModifyLiveLinkParameter parameter) : base(host, coreService, logger, liveLinkService)
        {
            Params = parameter;
            LinkId = parameter.LiveLinkId;
            TresorId = parameter.TresorId;
            Metric = parameter.Metric;
            IsLoading = true;
            IsInProgress = true;
        }

        #endregion
        #region NewUIMethods

        /// <summary>
        /// Loads the dialog. Steps run in order: load settings from the cached link, snapshot the
        /// initial metric before any edit, then wire commands and compute derived values. Each
        /// guard throws a GuiException with the general title, which leaves IsLoading and
        /// IsInProgress set.
        /// </summary>
        public override async Task OnNavigatedToAsync(object parameter)
        {
            var modifyLiveLinkParameter = parameter as ModifyLiveLinkParameter;
            if (modifyLiveLinkParameter == null)
            {
                throw new GuiException(Resources.EncryptedLinkErrorMessage_GeneralTitle, "", false, "Navigation parameter type mismatch", MessageBoxIconTypes.Error);
            }

            // The lookup uses the LinkId set in the constructor. The navigation parameter is only
            // type-checked here before being passed to InitializeAsync.
            if (!_coreService.Cache.LiveLinks.TryGetValue(LinkId, out var linkState))
            {
                throw new GuiException(Resources.EncryptedLinkErrorMessage_GeneralTitle, "", false, "Link not found in cache", MessageBoxIconTypes.Error);
            }

            // The tresor is looked up through the cached link's own TresorId, not through the
            // TresorId property.
            if (!_coreService.Cache.Tresors.TryGetValue(linkState.TresorId, out var tresorState))
            {
                throw new GuiException(Resources.EncryptedLinkErrorMessage_GeneralTitle, "", false, "Tresor not found in cache", MessageBoxIconTypes.Error);
            }

            await LoadLiveLinkStateAsync(linkState, _coreService.Cache.UserspaceState, tresorState);

            InitialStateMetric = new Metrics.LiveLink.LiveLinkMetrics.Types.Modified_Live_Link();
            await InitialStateMetric.LoadDataFromLinkStateAsync(linkState);

            await InitializeAsync(modifyLiveLinkParameter);

            IsLoading = false;
            IsInProgress = false;
        }

        /// <summary>
        /// Closing without saving only logs a cancel metric here.
        /// </summary>
        public void OnCancel()
        {
            new Metrics.LiveLink.LiveLinkMetrics.Types.Modified_Live_Link_Cancel().Log();
        }

        /// <summary>
        /// Control returns to the create-link view when the link meets the sharing policy;
        /// otherwise the host is told to cancel.
        /// </summary>
        protected override void OnClose()
        {
            if (CanReturnToCreatedState)
            {
                CreateLiveLinkParameter parameter = new CreateLiveLinkParameter(Params.LiveLinkId, Metric, Params.Flow);
                _host.CreateLiveLink(parameter);
            }
            else
            {
                _host.Cancel();
            }
        }

        /// <summary>
        /// Must run after LoadLiveLinkStateAsync: UpdateExpDate needs ExpirationInDays and the
        /// limits, and SetUpSettingsOrder needs the availability flags. The commands created here
        /// replace any earlier instances, including the no-op learn-more command.
        /// </summary>
        public async Task InitializeAsync(ModifyLiveLinkParameter parameters)
        {
            // Decided before the commands exist, so OnClose has a valid answer from the start.
            await SetCanReturnToCreatedStateAsync();

            Metric = parameters.Metric;

            SaveCommand = new AsyncDelegateCommand(async o =>
            {
                await SaveSettingsAsync();
            });
            // These commands only raise the exceeded flags. OnOpenCountChanged and UpdateExpDate
            // are what recompute or clear them.
            LimitHitCommand = new DelegateCommand(_ => OpenLimitSettingExceeded = true);
            ExpireMaximumHitCommand = new DelegateCommand(_ => ExpireLimitSettingExceeded = true);
            // An argument that is not a SecureString stores null, which SaveSettingsAsync treats
            // like an empty password.
            PasswordSetCommand = new DelegateCommand(arg => Password = arg as SecureString);

            PasswordInvalidateSetCommand = new DelegateCommand(arg =>
            {
                // Arguments that are not a bool are ignored.
                if (arg is bool invalidated)
                {
                    IsPasswordForLinkInvalidated = invalidated;
                }
            });

            UpgradeCommand = new AsyncDelegateCommand(async a =>
            {
                await CommonUtils.NavigateToUpgradeSiteAsync(App.Current.Global, UpgradeMetricsType.UpgradeMetrics_General);
            });

            // Passes a fixed web address to CommonUtils.NavigateToWebsite with the App UTM source.
            WatermarkNotSupportedLearnMoreCommand = new DelegateCommand(_ => CommonUtils.NavigateToWebsite("https://www.product.example/r/watermark_knowledgebase", UTMsource.App));

            WatermarkStaticTextLostFocusCommand = new DelegateCommand(_ => IsWatermarkStaticTextValid = true);

            // Confirming the popup hides it here and also records the choice in the application's
            // global data, outside this view model.
            WatermarkTooltipCloseCommand = new DelegateCommand(_ =>
            {
                IsWatermarkPopupOkClicked = true;
                App.Current.Global.GlobalSpecificData.WatermarkPopupOkClicked = true;
            });

            // UpdateExpDate fills ExpireDate and ExpireDateString from the loaded
            // ExpirationInDays. The row order is then recomputed with the final flags.
            UpdateExpDate();
            SetUpSettingsOrder();
        }

        /// <summary>
        /// Runs the base load, then each setting group. Order matters because setters cascade.
        /// Email verification is loaded before the watermark, which reads its availability and
        /// checked state. A later group can also undo an earlier cascade: for example, access logs
        /// loaded as off uncheck a verification that was just forced on.
        /// </summary>
        protected override async Task LoadLiveLinkStateAsync(ProtoWrapper<LiveLinkState> state, UserspaceState userspaceState, ProtoWrapper<TresorState> tresorState)
        {
            await base.LoadLiveLinkStateAsync(state, userspaceState, tresorState);

            IsLiveLinkSharingSettingsPolicyInEffect = Userspace.IsLiveLinkSharingSettingsPolicyInEffect;

            LoadExpirationSettings(state, userspaceState);
            LoadOpenCountSettings(state, userspaceState);
            LoadPasswordSettings(state, userspaceState);
            LoadLinkEmailVerificationSettings(state, userspaceState);
            LoadWatermarkSettings(state);
            LoadAccessLogSettings(state, userspaceState);
            LoadDownloadProtectionSettings(state, userspaceState);
            LoadEmailNotificationSettings(state);

            SetUpSettingsOrder();
        }

        /// <summary>
        /// The row is editable only for paid accounts whose permission allows it: Admin or Manager
        /// for a directory; User, Admin or Manager otherwise. In both cases the account must also
        /// be allowed to change the expiry toggle.
        /// </summary>
        private void LoadExpirationSettings(ProtoWrapper<LiveLinkState> state, UserspaceState us)
        {
            CreationDate = state.Proto.CreationDate;
            IsExpirationDateSettingEnabled = IsFree ? false : IsDirectory ? (Permission == TresorMemberState.Types.Permission.Admin || Permission == TresorMemberState.Types.Permission.Manager) && Userspace.CanModifyExpirationTimeToggle : (Permission == TresorMemberState.Types.Permission.User || Permission == TresorMemberState.Types.Permission.Admin || Permission == TresorMemberState.Types.Permission.Manager) && Userspace.CanModifyExpirationTimeToggle;
            // When the toggle is locked, the account default decides whether expiry is on, and the
            // stored link value is ignored.
            IsExpirationDateSet = !us.CanModifyExpirationTimeToggle ? us.DefaultExpirationTimeToggleState : state.Proto.IsExpirationDateSet;
            DateTime dateToday = DateTime.Today;
            DateTime creationTimestamp = state.Proto.CreationDate.ToDateTime(false);
            // Today's date combined with the creation time of day, so day counts are measured from
            // today rather than from the creation date.
            DateTime creationDate = new DateTime(dateToday.Year, dateToday.Month, dateToday.Day, creationTimestamp.Hour, creationTimestamp.Minute, creationTimestamp.Second);

            long maxExpDate = state.Proto.CreationDate + us.MaximumLiveLinkExpirationTime;
            long defaultExpDate = state.Proto.CreationDate + us.DefaultLiveLinkExpirationTime;
            long expdate = state.Proto.ExpirationDate;

            if (state.Proto.IsExpirationDateSet)
            {
                // A stored expiry beyond the current maximum is clamped to it before being turned
                // into days.
                long finalDate = expdate > maxExpDate ? maxExpDate : expdate;
                ExpirationInDays = (int)Math.Round((finalDate.ToDateTime(false) - creationDate).TotalDays, 0);
            }
            else
            {
                // Without a stored expiry the default length is offered, measured the same way.
                ExpirationInDays = (int)Math.Round((defaultExpDate.ToDateTime(false) - creationDate).TotalDays, 0);
            }

            // Example: a link created 10 days ago at 14:00 with a 30-day maximum has maxExpDate 30
            // days after creation. Measured from today at 14:00 that is 20 days, so
            // ExpireDaysLimit becomes 20.
            ExpireDaysLimit = (int)Math.Round((maxExpDate.ToDateTime(false) - creationDate).TotalDays, 0);
            // The expiry must always be at least one day away.
            ExpireDaysMinLimit = 1;
        }

        private void LoadOpenCountSettings(ProtoWrapper<LiveLinkState> state, UserspaceState us)
        {
            // Same permission rule as the expiry row, gated by CanModifyOpenLimitToggle instead.
            IsOpenCountSettingEnabled = IsFree ? false : IsDirectory ? (Permission == TresorMemberState.Types.Permission.Admin || Permission == TresorMemberState.Types.Permission.Manager) && Userspace.CanModifyOpenLimitToggle : (Permission == TresorMemberState.Types.Permission.User || Permission == TresorMemberState.Types.Permission.Admin || Permission == TresorMemberState.Types.Permission.Manager) && Userspace.CanModifyOpenLimitToggle;
            IsOpenCountLimitSet = !us.CanModifyOpenLimitToggle ? us.DefaultOpenLimitToggleState : state.Proto.IsOpenLimitSet;

            var openCount = state.Proto.OpenCount;
            // The minimum is one more than the opens so far, unless the set limit has already been
            // reached, in which case it equals the count. Example: 3 opens with limit 10 gives 4;
            // 10 opens with limit 10 gives 10.
            var openCountCheck = state.Proto.IsOpenLimitSet && state.Proto.OpenCount == state.Proto.OpenLimit ? 0 : 1;
            OpenCountMinLimit = (int)(openCount + openCountCheck);

            OpenCountLimit = (int)Userspace.MaximumLiveLinkOpenLimit;
            // Starts from the stored limit if one is set, else from the account default.
            OpenCount = (int)(state.Proto.IsOpenLimitSet ? state.Proto.OpenLimit : us.DefaultLiveLinkOpenLimit);

            // Clamps up to the minimum first. Clamping down to the maximum happens only when a
            // maximum exists (non-zero) and the limit toggle is on. Example: a stored limit of 2
            // with minimum 4 becomes 4.
            if (OpenCount < OpenCountMinLimit)
                OpenCount = OpenCountMinLimit;
            else if (OpenCountLimit != 0 && IsOpenCountLimitSet && OpenCount > OpenCountLimit)
                OpenCount = OpenCountLimit;

            // When the number itself may not be changed, the minimum becomes the stored limit.
            if (!Userspace.CanModifyOpenLimitNumber)
            {
                OpenCountMinLimit = (int)state.Proto.OpenLimit;
            }
        }

        private void LoadPasswordSettings(ProtoWrapper<LiveLinkState> state, UserspaceState us)
        {
            // The toggle is editable when the account allows it. If it does not, the account
            // default replaces the stored state.
            IsPasswordProtectionEnabled = Userspace.CanModifyPasswordProtectionToggle;
            IsPasswordForLink = !us.CanModifyPasswordProtectionToggle ? us.DefaultPasswordProtectionToggleState : state.Proto.IsPasswordProtected;
            IsPasswordSet = state.Proto.IsPasswordProtected;
        }

        /// <summary>
        /// Verification is on by default when it is offered but plain access logging is not.
        /// </summary>
        private void LoadLinkEmailVerificationSettings(ProtoWrapper<LiveLinkState> state, UserspaceState us)
        {
            IsLinkEmailVerificationAvailable = us.AvailableLiveLinkTrackingState.Contains(TrackingState.EmailVerification);

            var isLinkEmailVerificationEnabledByDefault = us.AvailableLiveLinkTrackingState.Contains(TrackingState.EmailVerification) && !us.AvailableLiveLinkTrackingState.Contains(TrackingState.LinkAccessLog);

            // The create flow also applies that default; the modify flow shows only the stored
            // state.
            IsLinkEmailVerificationChecked = IsCreateFlow
                ? isLinkEmailVerificationEnabledByDefault || state.Proto.TrackingState == TrackingState.EmailVerification
                : state.Proto.TrackingState == TrackingState.EmailVerification;

            // Locked when the whitelist is not open to anyone, when verification is on by default,
            // or when the link is writable.
            IsLinkEmailVerificationNotModifiable = WhiteListType != WhiteListType.Anyone || isLinkEmailVerificationEnabledByDefault || IsWritable;
        }

        private void LoadWatermarkSettings(ProtoWrapper<LiveLinkState> state)
        {
            // Supported when the file name and size pass ExtensionsLink.IsWatermarkSupported, or
            // for any tresor or directory.
            IsWatermarkSupported = ExtensionsLink.IsWatermarkSupported(state.Proto?.FileName, FileSizeInBytes) == true || IsTresor || IsDirectory;

            // Through their setters, loading the text checks the static option and loading the
            // dynamic field may force email verification on.
            WatermarkStaticText = state.Proto.WatermarkSettings?.StaticText ?? "";
            IsWatermarkStaticTextChecked = WatermarkStaticText.IsNotNullOrEmpty();
            IsWatermarkDynamicFieldChecked = state.Proto.WatermarkSettings?.HasDynamicField ?? false;

            // The snapshot is taken before the main toggle is set. Turning the toggle on below
            // then restores exactly the loaded sub-options, and a link without a watermark gets a
            // default sub-option ready.
            WatermarkStoreTemp();

            IsWatermarkChecked = IsWatermarkStaticTextChecked || IsWatermarkDynamicFieldChecked;
            IsWatermarkAvailable = Userspace.IsWatermarkForLiveLinksEnabled;
            IsWatermarkEnabled = IsWatermarkAvailable && IsWatermarkSupported && !IsWritable;
            // An existing watermark stays visible even when the feature is unavailable for the
            // account.
            IsWatermarkVisible = IsWatermarkAvailable || IsWatermarkChecked;

            if (IsCreateFlow)
            {
                IsWatermarkDynamicFieldVisible = IsLinkEmailVerificationAvailable;
            }
            else
            {
                // In the modify flow, the dynamic field shows when verification is not offered but
                // the link already uses the field, or when verification is offered and on.
                IsWatermarkDynamicFieldVisible = !IsLinkEmailVerificationAvailable && IsWatermarkDynamicFieldChecked || IsLinkEmailVerificationAvailable && IsLinkEmailVerificationChecked;
            }

            IsWatermarkDynamicFieldEnabled = IsWatermarkEnabled && IsLinkEmailVerificationAvailable;
        }

        private void LoadAccessLogSettings(ProtoWrapper<LiveLinkState> state, UserspaceState us)
        {
            // Access logs are a real choice only when both logging and no tracking are offered. If
            // no tracking is not offered, logging is on by default and locked.
            IsAccessLogsAvailable = us.AvailableLiveLinkTrackingState.Contains(TrackingState.LinkAccessLog) && us.AvailableLiveLinkTrackingState.Contains(TrackingState.Disabled);

            var isLinkAccessLogEnabledByDefault = !us.AvailableLiveLinkTrackingState.Contains(TrackingState.Disabled);
            IsAccessLogsNotModifiable = WhiteListType != WhiteListType.Anyone || IsWritable || isLinkAccessLogEnabledByDefault;

            // Email verification implies access logging, so either tracking state checks this box.
            IsAccessLogsChecked = IsCreateFlow
                ? isLinkAccessLogEnabledByDefault || state.Proto.TrackingState == TrackingState.LinkAccessLog || state.Proto.TrackingState == TrackingState.EmailVerification
                : state.Proto.TrackingState == TrackingState.LinkAccessLog || state.Proto.TrackingState == TrackingState.EmailVerification;

            IsAccessLogsEnabled = IsAccessLogsAvailable && !IsAccessLogsNotModifiable;

            // Loading page view tracking as on forces download protection on.
            // LoadDownloadProtectionSettings then sets the loaded protection state, which turns
            // page view tracking back off if protection is loaded as off.
            IsPageViewTrackingChecked = state.Proto.ConsumptionTrackingState == LiveLinkState.Types.ConsumptionTrackingState.SecureViewer;
            IsPageViewTrackingVisible = us.IsPageViewTrackingAvaliable();
            IsPageViewTrackingEnabled = !IsWritable;
        }

        private void LoadDownloadProtectionSettings(ProtoWrapper<LiveLinkState> state, UserspaceState us)
        {
            IsDownloadProtectionVisible = us.HasDownloadProtectionFeatureFlag();
            // Protection can be changed only when the account allows it and the link is not
            // writable. When the account does not allow it, the account default replaces the
            // stored state.
            IsDownloadProtectionEnabled = us.CanModifyLiveLinkDownloadProtectionState && !IsWritable;
            IsDownloadProtectionChecked = !us.CanModifyLiveLinkDownloadProtectionState ? us.DefaultLiveLinkDownloadProtectionState : state.Proto.IsDownloadProtected;
            CanModifyDownloadProtection = state.Proto.ConsumptionTrackingState != LiveLinkState.Types.ConsumptionTrackingState.SecureViewer;
        }

        private void LoadEmailNotificationSettings(ProtoWrapper<LiveLinkState> state)
        {
            IsEmailNotificationEnabled = Userspace.CanModifyLiveLinkEmailNotificationState;
            IsEmailNotificationVisible = Userspace.HasEmailNotificationFeatureFlag();
            IsEmailNotificationChecked = state.Proto.EmailNotification;
        }

        /// <summary>
        /// Usable rows go into the first group; when there is no upgrade hint, every row counts as
        /// usable. Locked rows go into the second group, after the hint row. Example for the modify
        /// flow with no hint: Expiration 0, OpenCount 1, Password 2, Watermark 3, WhiteList 4,
        /// DownloadProtection 5, EmailNotification 6, AccessLogs 7, EmailVerification 8,
        /// UpgradeText 9.
        /// </summary>
        private void SetUpSettingsOrder()
        {
            List<LinkSettingsRows> first = new List<LinkSettingsRows>();
            List<LinkSettingsRows> second = new List<LinkSettingsRows>();
            // When the hint is shown, its row opens the second group, directly above the locked
            // rows.
            if (HasUpgradeText)
            {
                second.Add(LinkSettingsRows.UpgradeTextRow);
            }
            AddToFirstOrSecond(LinkSettingsRows.ExpirationRow, IsExpirationDateSettingEnabled || !HasUpgradeText, ref first, ref second);
            AddToFirstOrSecond(LinkSettingsRows.OpenCountRow, IsOpenCountSettingEnabled || !HasUpgradeText, ref first, ref second);
            AddToFirstOrSecond(LinkSettingsRows.PasswordRow, IsPasswordProtectionEnabled || !HasUpgradeText, ref first, ref second);
            // The create flow has no whitelist row, so WhiteListRow keeps whatever index it had
            // before.
            if (IsCreateFlow)
            {
                AddToFirstOrSecond(LinkSettingsRows.WatermarkRow, true, ref first, ref second);
                AddFirstLogsRowsIfNeeded(ref first, ref second);
                AddSecondLogsRowsIfNeeded(ref first, ref second);
            }
            else
            {
                var canHideNot = !IsWatermarkAvailable && IsWatermarkChecked;
                if (!canHideNot)
                {
                    AddToFirstOrSecond(LinkSettingsRows.WatermarkRow, true, ref first, ref second);
                }

                if (canHideNot)
                {
                    AddToFirstOrSecond(LinkSettingsRows.WatermarkRow, true, ref first, ref second);
                }
                // Only the modify flow places the whitelist row, always in the first group.
                AddToFirstOrSecond(LinkSettingsRows.WhiteListRow, true, ref first, ref second);

                AddFirstLogsRowsIfNeeded(ref first, ref second);
                AddSecondLogsRowsIfNeeded(ref first, ref second);
            }


            // Without a hint, the upgrade row still gets an index, after every other row.
            if (!HasUpgradeText)
            {
                second.Add(LinkSettingsRows.UpgradeTextRow);
            }

            // The counter runs across both lists, so indices are contiguous from 0, with the first
            // group before the second.
            var counter = 0;
            for (var i = 0; i < first.Count; i++)
            {
                AssignRowIndexToPropertyIfNeeded(first[i], counter);
                counter += 1;
            }

            for (var i = 0; i < second.Count; i++)
            {
                AssignRowIndexToPropertyIfNeeded(second[i], counter);
                counter += 1;
            }
        }

        /// <summary>
        /// Because of the IsCreateFlow term, the modify flow always places these two rows in the
        /// second group.
        /// </summary>
        private void AddFirstLogsRowsIfNeeded(ref List<LinkSettingsRows> first, ref List<LinkSettingsRows> second)
        {
            AddToFirstOrSecond(LinkSettingsRows.AccessLogsRow, (IsAccessLogsAvailable || !HasUpgradeText) && IsCreateFlow, ref first, ref second);
            AddToFirstOrSecond(LinkSettingsRows.EmailVerificationRow, (IsLinkEmailVerificationAvailable || !HasUpgradeText) && IsCreateFlow, ref first, ref second);
        }

        /// <summary>
        /// Download protection counts as usable when visible, and email notification when enabled;
        /// either also counts as usable when no hint is shown.
        /// </summary>
        private void AddSecondLogsRowsIfNeeded(ref List<LinkSettingsRows> first, ref List<LinkSettingsRows> second)
        {
            AddToFirstOrSecond(LinkSettingsRows.DownloadProtectionRow, IsDownloadProtectionVisible || !HasUpgradeText, ref first, ref second);
            AddToFirstOrSecond(LinkSettingsRows.EmailNotificationRow, IsEmailNotificationEnabled || !HasUpgradeText, ref first, ref second);
        }

        private void AddToFirstOrSecond(LinkSettingsRows row, bool isFirst, ref List<LinkSettingsRows> first, ref List<LinkSettingsRows> second)
        {
            if (isFirst)
            {
                first.Add(row);
            }
            else
            {
                second.Add(row);
            }
        }

        /// <summary>
        /// Maps each enum value to its bound property. The property setters notify only when the
        /// index actually changes.
        /// </summary>
        private void AssignRowIndexToPropertyIfNeeded(LinkSettingsRows row, int index)
        {
            switch (row)
            {
                case LinkSettingsRows.ExpirationRow:
                    ExpirationRow = index;
                    break;
                case LinkSettingsRows.OpenCountRow:
                    OpenCountRow = index;
                    break;
                case LinkSettingsRows.PasswordRow:
                    PasswordRow = index;
                    break;
                case LinkSettingsRows.UpgradeTextRow:
                    UpgradeTextRow = index;
                    break;
                case LinkSettingsRows.WatermarkRow:
                    WatermarkRow = index;
                    break;
                case LinkSettingsRows.WhiteListRow:
                    WhiteListRow = index;
                    break;
                case LinkSettingsRows.AccessLogsRow:
                    AccessLogsRow = index;
                    break;
                case LinkSettingsRows.EmailVerificationRow:
                    EmailVerificationRow = index;
                    break;
                case LinkSettingsRows.DownloadProtectionRow:
                    DownloadProtectionRow = index;
                    break;
                case LinkSettingsRows.EmailNotificationRow:
                    EmailNotificationRow = index;
                    break;
            }
        }

        /// <summary>
        /// Clears the exceeded flag once the days drop below the limit; only
        /// ExpireMaximumHitCommand sets it. A non-zero value below the minimum is raised to it,
        /// while 0 passes unchanged. The date is now plus the days, e.g. seven days from now for
        /// ExpirationInDays 7.
        /// </summary>
        private void UpdateExpDate()
        {
            if (ExpirationInDays < ExpireDaysLimit)
            {
                ExpireLimitSettingExceeded = false;
            }

            if (ExpirationInDays != 0 && ExpirationInDays < ExpireDaysMinLimit)
            {
                ExpirationInDays = ExpireDaysMinLimit;
            }

            ExpireDate = DateTime.Now + TimeSpan.FromDays(ExpirationInDays);
            ExpireDateString = DateTimeFormatter.ToYearMonthDayWithNumbers(ExpireDate);
        }

        /// <summary>
        /// Flags any count below OpenCountMinLimit or above OpenCountLimit; equal values are
        /// allowed. Example: minimum 4 and limit 100 flag 3 and 101 but not 4 or 100.
        /// </summary>
        public override void OnOpenCountChanged()
        {
            OpenLimitSettingExceeded = OpenCount > OpenCountLimit || OpenCount < OpenCountMinLimit;
        }

        /// <summary>
        /// Keeps ExpireDate and its text in step with every change in days.
        /// </summary>
        public override void OnExpirationInDaysChanged()
        {
            UpdateExpDate();
        }

        #endregion

        #region PrivateMethods
        #region SaveSettingsAsync

        /// <summary>
        /// Saves the dialog. It validates input, may adjust the whitelist to the sharing policy,
        /// converts the settings into ModifyLiveLinkAsync arguments and then reports the result.
        /// Nothing happens when the link is no longer in the cache, and every validation failure or
        /// declined dialog returns before the core call.
        /// </summary>
        private async Task SaveSettingsAsync()
        {
            var dialogService = SimpleIoc.Default.GetInstance<IDialogService>();
            if (_coreService.Cache.LiveLinks.TryGetValue(LinkId, out var liveLinkState))
            {
                // Empty static text, after leading whitespace is removed, blocks the save and
                // marks the field invalid.
                if (IsWatermarkStaticTextChecked && WatermarkStaticText.IsNullOrEmpty())
                {
                    ToastManager.Instance.ShowToastNotification(Resources.LL_Watermark_Toast_EmptyStaticText, MessageBoxIconTypes.Error);

                    IsWatermarkStaticTextValid = false;
                    return;
                }
                // The length is checked on the text with leading whitespace removed, so trailing
                // spaces still count here even though Trim removes them before sending.
                if (IsWatermarkStaticTextChecked && WatermarkStaticText.Length > 255)
                {
                    ToastManager.Instance.ShowToastNotification(Resources.LL_Watermark_Toast_TooLongStaticText, MessageBoxIconTypes.Error);

                    IsWatermarkStaticTextValid = false;
                    return;
                }

                // When protection is turned on for a link without a stored password, a new
                // non-empty password is required.
                if (!IsPasswordSet && IsPasswordForLink && (Password == null || Password.Length == 0))
                {
                    await dialogService.ShowMessageAsync(
                        Resources.LiveLink_EmptyPasswordModification_Title,
                        Resources.LiveLink_EmptyPasswordModification_Message,
                        Resources.MessageBox_OK,
                        null,
                        MessageBoxResult.ErrorUnknown,
                        false,
                        false,
                        null,
                        null,
                        MessageBoxIconTypes.Warning);
                    return;
                }

                // Records whether the whitelist was adjusted below. It decides which whitelist is
                // sent and whether email verification is forced, and it is passed to the core call
                // and the metrics.
                var whiteListWasFixed = false;

                if (ShouldFixWhitelistTypeBeforeLinkModify)
                {
                    switch (_coreService.Cache.UserspaceState.LiveLinkSharingPolicy)
                    {
                        // Members-only policy: confirming clears the entries and switches to
                        // subscription access; any other answer aborts the save.
                        case UserspaceState.Types.SharingPolicy.WhitelistToMembersOnly:
                            if ((await dialogService.ShowMessageAsync(
                                    Resources.SharingPolicy_WhitelistToMembersOnly_Title,
                                    Resources.SharingPolicy_WhitelistToMembersOnly_Description,
                                    Resources.WhatsNew_Okay,
                                    null,
                                    MessageBoxResult.ErrorUnknown,
                                    false,
                                    false,
                                    null,
                                    null,
                                    MessageBoxIconTypes.None)) == true)
                            {
                                WhiteListAddedEmailsAndDomains.Clear();
                                WhiteListSubscriptionAccess = true;
                            }
                            else
                            {
                                return;
                            }

                            break;
                        // Default policy: when the stored whitelist has entries, the user is asked
                        // only if some entries are no longer allowed while others remain.
                        // Declining aborts the save.
                        case UserspaceState.Types.SharingPolicy.Default:
                            if (liveLinkState.Proto.EmailWhitelist?.EmailOrDomain.Count > 0)
                            {
                                var whitelistEntriesNotAllowedAnymore = await _liveLinkService.GetWhitelistedUsersNotAllowedCurrentlyAsync(liveLinkState);
                                var whitelistEntriesConfirmedByUser = EmailWhitelist.EmailOrDomain.Except(whitelistEntriesNotAllowedAnymore).ToList();

                                if (whitelistEntriesNotAllowedAnymore.Count >= 1 && whitelistEntriesConfirmedByUser.Count > 0)
                                {
                                    if ((await dialogService.ShowMessageAsync(
                                            Resources.SharingPolicy_WhitelistResolve_Title,
                                            Resources.SharingPolicy_WhitelistToMembersOnly_Description,
                                            Resources.WhatsNew_Okay,
                                            null,
                                            MessageBoxResult.ErrorUnknown,
                                            false,
                                            false,
                                            null,
                                            null,
                                            MessageBoxIconTypes.None)) != true)
                                    {
                                        return;
                                    }
                                }
                            }

                            // The entered list is then passed through the service. A null result
                            // aborts the save; otherwise the result replaces the entries and
                            // subscription access is turned off.
                            var editWhiteListParameters = new UpdateAllowListParameter(WhiteListAddedEmailsAndDomains, IsDirectory, true);
                            var editedWhitelist = await _liveLinkService.GetUpdatedWhitelistAsync(editWhiteListParameters);
                            if (editedWhitelist == null)
                            {
                                return;
                            }

                            WhiteListAddedEmailsAndDomains.Clear();
                            WhiteListAddedEmailsAndDomains.AddRange(editedWhitelist);
                            WhiteListSubscriptionAccess = false;

                            break;
                        // Any other policy value is logged and shown as a failed modification
                        // without calling the core.
                        default:
                            await _logger.LogErrorAsync($"Unexpected sharing policy state: {_coreService.Cache.UserspaceState.LiveLinkSharingPolicy}");
                            ToastManager.Instance.ShowToastNotification(Resources.LL_ModifyLinkFailedHeader, MessageBoxIconTypes.Error);

                            return;
                    }

                    whiteListWasFixed = true;
                }

                // The expiry is rebuilt as an offset from creation: the days from creation to
                // today at the creation time of day, plus ExpirationInDays, with a minimum of 1.
                // Example: a link created 10 days ago with ExpirationInDays 5 gives 15, so exp is
                // CreationDate plus 15 days in seconds.
                var expire = ExpirationInDays;
                var expirationDateCreationDate = CreationDate.ToDateTime(false);
                var expirationDateMidnight = DateTime.Today;
                var expirationDateRequestedMidnight = new DateTime(expirationDateMidnight.Year, expirationDateMidnight.Month, expirationDateMidnight.Day, expirationDateCreationDate.Hour, expirationDateCreationDate.Minute, expirationDateCreationDate.Second);
                var expirationDateExpirationInDays = (int)(Math.Round((expirationDateRequestedMidnight - CreationDate.ToDateTime(false)).TotalDays, 0) + expire);
                if (expirationDateExpirationInDays <= 0)
                {
                    expirationDateExpirationInDays = 1;
                }

                var exp = CreationDate + (long)TimeSpan.FromDays(expirationDateExpirationInDays).TotalSeconds;

                // The open limit and the expiry are sent as 0 when their toggle is off.
                var isOpenLimitSet = IsOpenCountLimitSet;

                var openCount = isOpenLimitSet ? OpenCount : 0;
                var isDownloadProtected = IsDownloadProtectionChecked;

                // && binds before ?:, so the notification choice is sent only when the feature
                // flag is on and the current user created the link; otherwise null is passed.
                var isEmailNotificationEnabled = Userspace.HasEmailNotificationFeatureFlag() && IsCreatorMe ? (bool?)IsEmailNotificationChecked : null;

                // The lambda ignores its argument and tests IsPasswordForLink, so a typed password
                // is dropped when protection is off. A missing password becomes an empty
                // SecureString.
                var securePassword = Password?.TakeIf(tmpSecureString => IsPasswordForLink) ?? new SecureString();

                // Decides whether the password is sent as a change. No stored password, protection
                // on, new text: modified, with that text. Stored password, protection on, text
                // empty or equal to Consts.FakePasswordSecureString: unmodified and empty. Stored
                // password, protection off: modified, with an empty string. No stored password,
                // protection off: unmodified.
                bool isPasswordModified;

                if (IsPasswordForLink)
                {
                    isPasswordModified = !securePassword.SecureStringEquals(Consts.FakePasswordSecureString);
                }
                else
                {
                    isPasswordModified = true;
                }

                if (!isPasswordModified)
                {
                    securePassword = new SecureString();
                }

                if (IsPasswordSet)
                {
                    if (IsPasswordForLink && securePassword.Length == 0)
                    {
                        isPasswordModified = false;
                        securePassword = new SecureString();
                    }
                }
                else if (!IsPasswordForLink)
                {
                    isPasswordModified = false;
                }

                var isExpirationSet = IsExpirationDateSet;

                // The tracking state follows the checkbox chain: no access logs gives Disabled,
                // logs without verification give LinkAccessLog, and both give EmailVerification.
                TrackingState trackingState;

                if (!IsAccessLogsChecked)
                {
                    trackingState = TrackingState.Disabled;
                }
                else if (!IsLinkEmailVerificationChecked)
                {
                    trackingState = TrackingState.LinkAccessLog;
                }
                else
                {
                    trackingState = TrackingState.EmailVerification;
                }

                // The new static text is trimmed on both ends and compared with the stored text. A
                // watermark change counts only when the feature is available and either the
                // dynamic field or the text differs.
                var val = IsWatermarkDynamicFieldChecked;
                var newWmStaticText = IsWatermarkStaticTextChecked ? WatermarkStaticText.Trim() : "";
                var oldWatermarkStaticText = WatermarkSettings?.StaticText ?? string.Empty;
                // The settings to send start from the link's own, then the account default, then a
                // fresh default, and receive the new values. An empty WatermarkSettings is sent
                // instead when the feature is unavailable or the watermark is off.
                var toBeSaved = WatermarkSettings ?? _coreService.Cache.UserspaceState.DefaultLiveLinkWatermarkSettings ?? new LiveLinkState.Types.WatermarkSettings().ToDefault();
                var watermarkStaticTextModified = newWmStaticText != oldWatermarkStaticText;
                var watermarkModified = IsWatermarkAvailable && ((WatermarkSettings?.HasDynamicField ?? false) != val || watermarkStaticTextModified);
                toBeSaved.HasDynamicField = val;
                toBeSaved.StaticText = newWmStaticText;
                var watermark = !IsWatermarkAvailable || !IsWatermarkChecked ? new LiveLinkState.Types.WatermarkSettings() : toBeSaved;

                // The edited whitelist is sent only when the whitelist is enabled, available and
                // was adjusted above; otherwise the server's current list is sent back.
                var whiteListSettingsOnServer = EmailWhitelist;
                var whiteListSettingsToBeEdited = new LiveLinkState.Types.EmailWhitelist
                {
                    SubscriptionAccess = WhiteListSubscriptionAccess,
                    EmailOrDomain = { WhiteListAddedEmailsAndDomains },
                    IsWritable = IsWritable,
                };
                var whiteListSettingsToBeSaved = IsWhiteListEnabled && IsWhiteListAvailable && whiteListWasFixed ? whiteListSettingsToBeEdited : whiteListSettingsOnServer;

                // A restricted whitelist that was adjusted above forces EmailVerification,
                // overriding the checkbox chain.
                var isForcedBecauseOfWhitelist = WhiteListType != WhiteListType.Anyone && whiteListWasFixed;
                if (isForcedBecauseOfWhitelist)
                {
                    trackingState = TrackingState.EmailVerification;
                }

                // Consumption tracking counts as modified when the tracking state or the page view
                // choice differs from the loaded link. Only then is the page view choice sent;
                // otherwise null.
                var isConsumptionTrackingEnabled = ConsumptionTracking == LiveLinkState.Types.ConsumptionTrackingState.SecureViewer;
                var isConsumptionTrackingModified = trackingState != Tracking || isConsumptionTrackingEnabled != IsPageViewTrackingChecked;
                var suggestedConsumptionTracking = isConsumptionTrackingModified ? (bool?)IsPageViewTrackingChecked : null;

                IsInProgress = true;
                var modifyFailed = false;
                try
                {
                    // The core call receives every setting plus flags saying which groups changed.
                    // Values for unchanged groups are passed as well.
                    var res = await _coreService.Core.ModifyLiveLinkAsync(
                        IdIfModified.Value,
                        TresorId,
                        isOpenLimitSet,
                        (uint)(isOpenLimitSet ? openCount : 0),
                        isExpirationSet,
                        isExpirationSet ? exp : 0,
                        isPasswordModified,
                        securePassword.ToStringFromSecureString(),
                        isConsumptionTrackingModified,
                        trackingState,
                        suggestedConsumptionTracking,
                        isDownloadProtected,
                        isEmailNotificationEnabled,
                        IsCreateFlow,
                        watermarkModified,
                        watermark,
                        whiteListWasFixed,
                        whiteListSettingsToBeSaved);

                    // The fresh state is fetched before the error check. It is used only on
                    // success, to copy the link URL to the clipboard on the GUI thread when a URL
                    // is present.
                    var liveLinkStateModified = await _coreService.Core.GetLiveLinkStateAsync(IdIfModified.Value, TresorId);

                    if (res.Error.IsError())
                    {
                        modifyFailed = true;
                    }
                    else
                    {
                        await DispatcherExtensions.RunOnGuiAsync(() => liveLinkStateModified?.Proto?.Url?.Let(url =>
                        {
                            CommonUtils.ClipboardSetText(url);
                        }), DispatcherPriority.ApplicationIdle);
                    }
                }
                catch (CoreException ex)
                {
                    modifyFailed = true;
                    await _logger.LogErrorAsync("failed to modify LiveLink", ex);
                }
                finally
                {
                    // Busy state is cleared on the GUI thread. CanReturnToCreatedState is
                    // recomputed because the save may have changed whether the link meets the
                    // sharing policy.
                    await DispatcherExtensions.RunOnGuiAsync<bool>(() => IsInProgress = false, DispatcherPriority.ApplicationIdle);

                    await SetCanReturnToCreatedStateAsync();
                }

                // On failure the dialog stays open, with an error toast and a failure metric.
                if (modifyFailed)
                {
                    new Metrics.LiveLink.LiveLinkMetrics.Types.Modified_Live_Link_Failure { Source = Metric.Source }.Log();
                    ToastManager.Instance.ShowToastNotification(Resources.LL_ModifyLinkFailedDescription, MessageBoxIconTypes.Error);
                }
                else
                {
                    ToastManager.Instance.ShowToastNotification(Resources.Toast_LinkModifySuccess, MessageBoxIconTypes.Success);

                    Metrics.LiveLink.LiveLinkMetrics.Types.Modified_Live_Link metric;

                    // The success metric type depends on the flow; the create flow logs a
                    // dedicated subtype.
                    if (!IsCreateFlow)
                    {
                        metric = new Metrics.LiveLink.LiveLinkMetrics.Types.Modified_Live_Link();
                    }
                    else
                    {
                        metric = new Metrics.LiveLink.LiveLinkMetrics.Types.Modified_Live_Link_During_Link_Creation();
                    }
                    metric.Source = Metric.Source;

                    // The metric is filled from the saved link and compared with
                    // InitialStateMetric. A watermark change is reported only when both
                    // watermarkModified and watermarkStaticTextModified are true.
                    var state = await _coreService.Core.GetLiveLinkStateSafeAsync(LinkId);
                    if (state != null)
                    {
                        await metric.LoadDataFromLinkStateAsync(state);
                        metric.SetModifiedStats(InitialStateMetric, isPasswordModified, whiteListWasFixed, watermarkModified && watermarkStaticTextModified);
                        metric.Log();
                    }
                    else
                    {
                        await _logger.LogErrorAsync("failed to get updated link state for metrics");
                    }

                    // On success, control returns to the create-link view with the original
                    // parameters.
                    _host.CreateLiveLink(new CreateLiveLinkParameter(Params.LiveLinkId, Params.Metric, Params.Flow));
                }
            }
        }

        /// <summary>
        /// True only when the link is still found and does not have to be modified to meet the
        /// sharing policy. The &amp;&amp; short-circuits, so a missing link gives false without
        /// reading its state.
        /// </summary>
        private async Task SetCanReturnToCreatedStateAsync()
        {
            var state = await _coreService.Core.GetLiveLinkStateSafeAsync(LinkId);
            CanReturnToCreatedState = state != null && !await state.Proto.HasToBeModifiedToMeetSharingPolicyCriteria(false);
        }
        #endregion
        #endregion
    }
}
