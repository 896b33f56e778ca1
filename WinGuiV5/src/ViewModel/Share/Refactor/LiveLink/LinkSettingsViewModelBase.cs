/*
 * Holds the editable settings of a shared link for a view: expiry, open limit, password, download
 * protection, watermark, tracking and an email/domain whitelist. Almost every property is a
 * change-checked field that raises a property-changed notification only when the new value
 * differs, and some setters also notify a derived property (GuiPathName, LinkAccessType,
 * WhiteListType). LoadLiveLinkStateAsync fills the properties from a link state, the userspace
 * state and a tresor state. Partway through it awaits a path-info query for the file size, and at
 * the end it starts a background task that sets ShouldFixWhitelistTypeBeforeLinkModify. Subclasses
 * react to expiry and open-count edits through two empty virtual hooks.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Enums.Share;
using WinGuiV5.Exceptions;
using WinGuiV5.Model;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Services.Share;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using static Zenlavo.AsyncApi.Messages.Error.Types;
using static Zenlavo.AsyncApi.Messages.LiveLinkState.Types;

namespace WinGuiV5.ViewModel.Share.Refactor.LiveLink;

public abstract class LinkSettingsViewModelBase : LinkViewModelBase
{
    /// <summary>
    /// Core access: its cache supplies the userspace state, the link list used by
    /// MustSetPasswordToModifyLink and SubscriptionName, and its Core answers the file-size query
    /// during loading.
    /// </summary>
    protected readonly ICoreService _coreService;
    protected readonly ILogger _logger;
    protected readonly ILiveLinkService _liveLinkService;

    public Zenlavo.AsyncCore.ManagedWrapper.Id? IdIfModified
    {
        get => field;
        set
        {
            if (field == value)
            {
                return;
            }
            field = value;
            this.NotifyPropertyChanged(nameof(IdIfModified));
        }
    }

    public bool IsBusiness
    {
        get => field;
        set
        {
            if (field == value)
            {
                return;
            }
            field = value;
            this.NotifyPropertyChanged();
        }
    }

    public bool IsFree
    {
        get => field;
        set
        {
            if (field == value)
            {
                return;
            }
            field = value;
            this.NotifyPropertyChanged();
        }
    }

    public bool IsDirectory
    {
        get => field;
        set
        {
            if (field == value)
            {
                return;
            }
            field = value;
            this.NotifyPropertyChanged();
        }
    }

    /// <summary>
    /// Also notifies GuiPathName, because that getter picks between TresorName and the file name
    /// depending on this flag.
    /// </summary>
    public bool IsTresor
    {
        get => field;
        set
        {
            if (field == value)
            {
                return;
            }
            field = value;
            this.NotifyPropertyChanged(nameof(GuiPathName));
            this.NotifyPropertyChanged(nameof(IsTresor));
        }
    }

    /// <summary>
    /// Compared ordinally, so a change in letter case alone counts as a change and notifies both
    /// TresorName and GuiPathName.
    /// </summary>
    public string? TresorName
    {
        get => field;
        set
        {
            if (string.Equals(field, value, StringComparison.Ordinal))

            {
                return;
            }
            field = value;
            this.NotifyPropertyChanged(nameof(GuiPathName));
            this.NotifyPropertyChanged(nameof(TresorName));
        }
    }

    /// <summary>
    /// LinkAccessType is computed from this flag and has no setter of its own, so it is notified
    /// here.
    /// </summary>
    public bool IsWritable
    {
        get => field;
        set
        {
            if (field == value)
            {
                return;
            }
            field = value;
            this.NotifyPropertyChanged(nameof(LinkAccessType));
            this.NotifyPropertyChanged();
        }
    }

    public TresorMemberState.Types.Permission Permission
    {
        get => field;
        set
        {
            if (field == value)
            {
                return;
            }
            field = value;
            this.NotifyPropertyChanged();
        }
    }

    public string FsPath
    {
        get => field;
        set
        {
            if (string.Equals(field, value, StringComparison.Ordinal))

            {
                return;
            }
            field = value;
            this.NotifyPropertyChanged();
        }
    } = "";

    public string LinkUrl
    {
        get => field;
        set
        {
            if (string.Equals(field, value, StringComparison.Ordinal))
            {
                return;
            }
            field = value;
            this.NotifyPropertyChanged();
        }
    }

    public ulong FileSizeInBytes
    {
        get => field;
        set
        {
            if (field == value)
            {
                return;
            }
            field = value;
            this.NotifyPropertyChanged();
        }
    }

    public long CreationDate
    {
        get => field;
        set
        {
            if (field == value)
            {
                return;
            }
            field = value;
            this.NotifyPropertyChanged();
        }
    }

    /// <summary>
    /// The hook runs after the field is stored but before listeners are notified, so an override
    /// already sees the new value; it is skipped when the value is unchanged.
    /// </summary>
    public int ExpirationInDays
    {
        get => field;
        set
        {
            if (field == value)
            {
                return;
            }
            field = value;
            OnExpirationInDaysChanged();
            this.NotifyPropertyChanged();
        }
    }

    public bool IsExpirationDateSet
    {
        get => field;
        set
        {
            if (field == value)
            {
                return;
            }
            field = value;
            this.NotifyPropertyChanged();
        }
    }

    /// <summary>
    /// Same order as ExpirationInDays: store, call OnOpenCountChanged, then notify.
    /// </summary>
    public int OpenCount
    {
        get => field;
        set
        {
            if (field == value)
            {
                return;
            }
            field = value;
            OnOpenCountChanged();
            this.NotifyPropertyChanged();
        }
    }

    public bool IsOpenCountLimitSet
    {
        get => field;
        set
        {
            if (field == value)
            {
                return;
            }
            field = value;
            this.NotifyPropertyChanged();
        }
    }

    public bool IsPasswordProtected
    {
        get => field;
        set
        {
            if (field == value)
            {
                return;
            }
            field = value;
            this.NotifyPropertyChanged();
        }
    }

    public bool IsWatermarkTurnedOn
    {
        get => field;
        set
        {
            if (field == value)
            {
                return;
            }
            field = value;
            this.NotifyPropertyChanged();
        }
    }

    public WatermarkSettings? WatermarkSettings
    {
        get => field;
        set
        {
            if (Equals(field, value))
            {
                return;
            }
            field = value;
            this.NotifyPropertyChanged();
        }
    }

    /// <summary>
    /// Only LoadLiveLinkStateAsync sets these two flags, and only for a plain file that fails the
    /// watermark support check.
    /// </summary>
    public bool IsWatermarkUnavailableDueToFileFormat
    {
        get => field;
        private set
        {
            if (field == value)
            {
                return;
            }
            field = value;
            this.NotifyPropertyChanged();
        }
    }

    public bool IsWatermarkUnavailableDueToFileSize
    {
        get => field;
        private set
        {
            if (field == value)
            {
                return;
            }
            field = value;
            this.NotifyPropertyChanged();
        }
    }

    public bool IsEmailVerificationTurnedOn
    {
        get => field;
        set
        {
            if (field == value)
            {
                return;
            }
            field = value;
            this.NotifyPropertyChanged();
        }
    }

    /// <summary>
    /// For example, with IsTresor false and a RelPath of "docs/report.pdf" this returns
    /// "report.pdf"; with IsTresor true it returns TresorName, which may be null.
    /// </summary>
    public string? GuiPathName
    {
        get
        {
            if (IsTresor)
            {
                return TresorName;
            }
            return MyPath.GetFileName(RelPath);
        }
    }

    public bool IsEmailNotificationTurnedOn
    {
        get => field;
        set
        {
            if (field == value)
            {
                return;
            }
            field = value;
            this.NotifyPropertyChanged();
        }
    }

    public bool IsPageViewTrackingTurnedOn
    {
        get => field;
        set
        {
            if (field == value)
            {
                return;
            }
            field = value;
            this.NotifyPropertyChanged();
        }
    }

    public bool IsCreatorMe
    {
        get => field;
        set
        {
            if (field == value)
            {
                return;
            }
            field = value;
            this.NotifyPropertyChanged();
        }
    }

    /// <summary>
    /// Read from the cache on every access and never notified, so bindings see a new domain name
    /// only when they query again.
    /// </summary>
    public string SubscriptionName => _coreService.Cache.UserspaceState.DomainName;

    public virtual bool IsDownloadProtected
    {
        get => field;
        set
        {
            if (field == value)
            {
                return;
            }
            field = value;
            this.NotifyPropertyChanged();
        }
    }

    public ConsumptionTrackingState ConsumptionTracking
    {
        get => field;
        set
        {
            if (field == value)
            {
                return;
            }
            field = value;
            this.NotifyPropertyChanged();
        }
    }

    public TrackingState Tracking
    {
        get => field;
        set
        {
            if (field == value)
            {
                return;
            }
            field = value;
            this.NotifyPropertyChanged();
        }
    }

    public EmailWhitelist? EmailWhitelist
    {
        get => field;
        set
        {
            if (Equals(field, value))
            {
                return;
            }
            field = value;
            this.NotifyPropertyChanged();
        }
    }

    /// <summary>
    /// Mutated in place by Clear and AddRange; changes to its contents raise no notification, while
    /// WhiteListType, WhiteListAddedEmails and WhiteListAddedDomains recompute from it on each
    /// read.
    /// </summary>
    public List<string> WhiteListAddedEmailsAndDomains { get; } = new();

    public bool WhiteListSubscriptionAccess
    {
        get => field;
        set
        {
            if (field == value)
            {
                return;
            }
            field = value;
            this.NotifyPropertyChanged(nameof(WhiteListType));
            this.NotifyPropertyChanged();
        }
    }

    /// <summary>
    /// Subscription access wins over the list: true gives OnlySubscription whatever the list holds;
    /// false with an empty list gives Anyone; false with one or more entries gives OnlyAllowed.
    /// </summary>
    public WhiteListType WhiteListType
    {
        get
        {
            if (!WhiteListSubscriptionAccess)
            {
                return WhiteListAddedEmailsAndDomains.Count <= 0 ? WhiteListType.Anyone : WhiteListType.OnlyAllowed;
            }

            return WhiteListType.OnlySubscription;
        }
    }

    public LinkAccessType LinkAccessType => IsWritable ? LinkAccessType.Writable : LinkAccessType.ReadOnly;

    public bool IsWhiteListEnabled
    {
        get => field;
        set
        {
            if (field == value)
            {
                return;
            }
            field = value;
            this.NotifyPropertyChanged();
        }
    }

    public bool IsWhiteListAvailable
    {
        get => field;
        set
        {
            if (field == value)
            {
                return;
            }
            field = value;
            this.NotifyPropertyChanged();
        }
    }

    public bool IsWhiteListInSameSubscription
    {
        get => field;
        set
        {
            if (field == value)
            {
                return;
            }
            field = value;
            this.NotifyPropertyChanged();
        }
    }

    public List<string> WhiteListAddedEmails => WhiteListAddedEmailsAndDomains.Where(a => !a.StartsWith("@")).ToList();

    public List<string> WhiteListAddedDomains => WhiteListAddedEmailsAndDomains.Where(a => a.StartsWith("@")).ToList();

    public bool IsLinkCreatorNotMeAndHasDomainOnlyPolicy
    {
        get => field;
        set
        {
            if (field == value)
            {
                return;
            }
            field = value;
            this.NotifyPropertyChanged();
        }
    }

    /// <summary>
    /// Set during loading and read immediately after to derive
    /// IsLinkCreatorNotMeAndHasDomainOnlyPolicy.
    /// </summary>
    private bool HasDomainOnlyLiveLinkSharePolicy
    {
        get => field;
        set
        {
            if (field == value)
            {
                return;
            }
            field = value;
            this.NotifyPropertyChanged();
        }
    }

    /// <summary>
    /// Assigned from a background task started at the end of loading, so it can change after
    /// LoadLiveLinkStateAsync has returned.
    /// </summary>
    public bool ShouldFixWhitelistTypeBeforeLinkModify
    {
        get => field;
        set
        {
            if (field == value)
            {
                return;
            }
            field = value;
            this.NotifyPropertyChanged();
        }
    }

    protected LinkSettingsViewModelBase(IShareHost host, ICoreService coreService, ILogger logger, ILiveLinkService liveLinkService) : base(host)
    {
        _coreService = coreService;
        _logger = logger;
        _liveLinkService = liveLinkService;
    }

    /// <summary>
    /// Assignment order matters in places: RelPath must be set before the path-info query, and
    /// HasDomainOnlyLiveLinkSharePolicy before the creator-policy flag that reads it.
    /// </summary>
    protected virtual async Task LoadLiveLinkStateAsync(Zenlavo.AsyncCore.ManagedWrapper.ProtoWrapper<LiveLinkState> state, UserspaceState userspaceState, Zenlavo.AsyncCore.ManagedWrapper.ProtoWrapper<TresorState> tresorState)
    {
        // Subscription types other than Free, Business and Enterprise leave both IsFree and
        // IsBusiness false.
        IsFree = userspaceState.SubscriptionType == UserspaceState.Types.SubscriptionType.Free;
        IsBusiness = userspaceState.SubscriptionType == UserspaceState.Types.SubscriptionType.Business || userspaceState.SubscriptionType == UserspaceState.Types.SubscriptionType.Enterprise;
        IdIfModified = state.Id;
        // A tresor link is treated as a directory even when the link itself is not flagged as one.
        IsDirectory = state.Proto.IsDirectory || state.Proto.IsTresorLink();
        IsTresor = state.Proto.IsTresorLink();
        TresorName = tresorState.Proto.Name;
        Permission = tresorState.Proto.Permission;
        LinkUrl = state.Proto.Url;
        RelPath = state.Proto.RelPath;
        IsOpenCountLimitSet = state.Proto.IsOpenLimitSet;
        IsPasswordProtected = state.Proto.IsPasswordProtected;
        IsDownloadProtected = state.Proto.IsDownloadProtected;
        IsExpirationDateSet = state.Proto.IsExpirationDateSet;
        IsCreatorMe = state.Proto.Creator.IsMe;
        // Days remaining are measured from today at the creation time of day, so a partial day
        // caused by the clock time does not shift the count. Example: created at 09:30:00, today
        // at 09:30:00 is the baseline, expiry 7 days 11 hours later gives 7.46, rounded to 7.
        // Math.Round rounds halves to even by default, so 6.5 becomes 6. When no expiry is set,
        // ExpirationInDays keeps its previous value.
        if (state.Proto.IsExpirationDateSet)
        {
            var today = DateTime.Today;
            var creationTime = state.Proto.CreationDate.ToDateTime();
            var dateTime = new DateTime(today.Year, today.Month, today.Day, creationTime.Hour, creationTime.Minute, creationTime.Second);
            ExpirationInDays = (int)Math.Round((state.Proto.ExpirationDate.ToDateTime() - dateTime).TotalDays);
        }
        // Copied whether or not IsOpenCountLimitSet is true, and the assignment runs
        // OnOpenCountChanged when the value differs.
        OpenCount = (int)state.Proto.OpenLimit;
        IsPasswordProtected = state.Proto.IsPasswordProtected;
        WatermarkSettings = state.Proto.WatermarkSettings;
        IsWatermarkTurnedOn = state.Proto.WatermarkSettings != null;
        // Everything assigned after this await is applied only once the query completes, so
        // observers may briefly see a partly loaded state.
        var getRelPathInfoResult = await _coreService.Core.GetRelPathInfoAsync(state.TresorId, RelPath, false);
        var fileName = state.Proto.FileName;
        FileSizeInBytes = getRelPathInfoResult.Result.FileSize;
        // The availability flags are evaluated only for plain files that fail the combined support
        // check; for supported files, tresors and directories they keep their previous values. A
        // null file name sets both flags false.
        if (fileName == null || !fileName.IsWatermarkSupported(FileSizeInBytes))
        {
            if (!IsTresor && !IsDirectory)
            {
                var isFormatUnsupported = fileName != null;
                if (isFormatUnsupported)
                {
                    isFormatUnsupported = !fileName.IsWatermarkSupportedExtensions();
                }
                IsWatermarkUnavailableDueToFileFormat = isFormatUnsupported;
                // Only video extensions can be unavailable because of size, when FileSizeInBytes
                // fails the video size check.
                IsWatermarkUnavailableDueToFileSize = fileName != null && fileName.IsVideoWatermarkSupportedExtensions() && !FileSizeInBytes.IsVideoWatermarkSupportedSize();
            }
        }
        Tracking = state.Proto.TrackingState;
        ConsumptionTracking = state.Proto.ConsumptionTrackingState;
        IsEmailVerificationTurnedOn = state.Proto.TrackingState == TrackingState.EmailVerify;
        // The callback runs only when the link carries a whitelist; otherwise the list,
        // subscription access and IsWritable keep their previous values. Clearing first keeps a
        // repeated load from duplicating entries.
        state.Proto.EmailWhitelist?.Let(delegate (EmailWhitelist whiteList)
        {
            EmailWhitelist = whiteList;
            WhiteListAddedEmailsAndDomains.Clear();
            WhiteListAddedEmailsAndDomains.AddRange(whiteList.EmailOrDomain);
            WhiteListSubscriptionAccess = whiteList.SubscriptionAccess;
            IsWritable = whiteList.IsWritable;
        });
        // A non-empty DomainId is required, so a link and a user that both lack a domain are not
        // treated as the same subscription.
        IsWhiteListInSameSubscription = !string.IsNullOrEmpty(userspaceState.DomainId) && state.Proto.CreatorsDomainId == userspaceState.DomainId;
        IsPageViewTrackingTurnedOn = state.Proto.ConsumptionTrackingState == ConsumptionTrackingState.On;
        IsDownloadProtected = state.Proto.IsDownloadProtected;
        IsEmailNotificationTurnedOn = state.Proto.EmailNotification;
        HasDomainOnlyLiveLinkSharePolicy = userspaceState.LiveLinkSharingPolicy == UserspaceState.Types.SharingPolicy.DomainOnly;
        IsLinkCreatorNotMeAndHasDomainOnlyPolicy = !state.Proto.Creator.IsMe && HasDomainOnlyLiveLinkSharePolicy;
        // The whitelist is available only when the check returns ErrorCode.Ok. Any other code
        // marks it unavailable.
        IsWhiteListAvailable = userspaceState.CanUseEmailWhitelistForLiveLinks == ErrorCode.Ok;
        // The whitelist counts as enabled when EmailVerify is among the tracking states the
        // userspace allows for links.
        IsWhiteListEnabled = userspaceState.AvailableLiveLinkTrackingState.Contains(TrackingState.EmailVerify);
        // Not awaited: the load finishes without waiting, and the flag is set whenever the check
        // completes.
        DispatcherExtensions.RunOnBg(async () =>
        {
            ShouldFixWhitelistTypeBeforeLinkModify = await GetShouldFixWhitelistTypeBeforeLinkModifyAsync(state);
        });
    }

    /// <summary>
    /// True when a domain-only policy applies and the link's whitelist does not grant subscription
    /// access, which includes having no whitelist since null is not true. It is also true when a
    /// verified policy applies and the async allowed-user check reports true; that check is awaited
    /// only under the verified policy. Reads the current cached userspace state, not the one passed
    /// to loading. Any exception is logged and yields false.
    /// </summary>
    private async Task<bool> GetShouldFixWhitelistTypeBeforeLinkModifyAsync(Zenlavo.AsyncCore.ManagedWrapper.ProtoWrapper<LiveLinkState> link)
    {
        var userspaceState = _coreService.Cache.UserspaceState;
        try
        {
            if (userspaceState.LiveLinkSharingPolicy == UserspaceState.Types.SharingPolicy.DomainOnly && link.Proto.EmailWhitelist?.SubscriptionAccess != true || userspaceState.LiveLinkSharingPolicy == UserspaceState.Types.SharingPolicy.Verified && await link.Proto.IsAtLeastOneUserNotAllowedOrNoAllowedAsync())
            {
                return true;
            }

            return false;
        }
        catch (Exception ex)
        {
            await _logger.LogAsync("GetShouldFixWhitelistTypeBeforeLinkModifyAsync", ex);
        }

        return false;
    }

    /// <summary>
    /// Throws GuiException when LinkId is not in the cached links. Returns true only when the
    /// cached link has no password, the user may not change the password toggle, and the default
    /// toggle state is on; any of these failing gives false.
    /// </summary>
    public bool MustSetPasswordToModifyLink()
    {
        var userspaceState = _coreService.Cache.UserspaceState;
        if (!_coreService.Cache.LiveLinks.TryGetValue(LinkId, out var value))
        {
            throw new GuiException(Resources.EncryptedLinkErrorMessage_GeneralTitle, "", false, "Link not found in cache", MessageBoxIconTypes.Error);
        }

        return !value.Proto.IsPasswordProtected && !userspaceState.CanModifyPasswordProtectionToggle && userspaceState.DefaultPasswordProtectionToggleState;
    }

    /// <summary>
    /// Called from the OpenCount setter after the new value is stored and before notification, and
    /// only when the value changed.
    /// </summary>
    public virtual void OnOpenCountChanged()
    {
    }

    /// <summary>
    /// Called from the ExpirationInDays setter, with the same order and only when the value
    /// changed, including during loading.
    /// </summary>
    public virtual void OnExpirationInDaysChanged()
    {
    }
}
