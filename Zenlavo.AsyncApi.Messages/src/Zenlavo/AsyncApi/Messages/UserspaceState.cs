#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
using System.Linq;
using Zenlavo.AsyncCore.ManagedWrapper;
namespace Zenlavo.AsyncApi.Messages {

  #region Messages
  public sealed partial class UserspaceState : pb::IMessage<UserspaceState>, pb::IMessage, global::System.IEquatable<UserspaceState>, pb::IDeepCloneable<UserspaceState> {
    /// <summary>
    /// Keeps fields read from the wire that this type has no member for, so they are not lost when
    /// the message is copied; the copy constructor clones this set instead of sharing the reference
    /// with the source.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    /// <summary>
    /// Returns the static _parser field, so every caller shares one parser instance rather than
    /// getting a new one per call.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<UserspaceState> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // The descriptor is picked by position in the MessageTypes list of
      // MessagesReflection.Descriptor, so the index has to match this message's place in that
      // list; it is looked up on every get rather than cached in this class.
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[89]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // This explicit interface member forwards to the static Descriptor, so code holding only a
      // pb::IMessage gets the same descriptor as code that uses UserspaceState directly.
      get { return Descriptor; }
    }

    /// <summary>
    /// Builds a new Dictionary on every get, so changes to the returned dictionary or its lists
    /// never reach the message, and repeated reads in a loop rebuild it each time. With no entries
    /// the result is an empty dictionary. Keys are compared by TresorId's own equality, so if two
    /// entries produce equal keys ToDictionary throws ArgumentException.
    /// </summary>
    public scg::Dictionary<global::Zenlavo.AsyncCore.ManagedWrapper.TresorId, scg::List<global::Zenlavo.AsyncCore.ManagedWrapper.TresorId>> RootTresorForSubtresorWrapper {
      get {
        // Each entry's TresorId becomes the key and each of its SubtresorId values is wrapped in
        // turn; for example, an entry with TresorId a and SubtresorId [b, c] becomes the key
        // TresorId(a) mapped to the list [TresorId(b), TresorId(c)], in the same order as the
        // source.
        return RootTresorForSubtresor.ToDictionary(
            f => new global::Zenlavo.AsyncCore.ManagedWrapper.TresorId(f.TresorId),
            f => f.SubtresorId.Select(g => new global::Zenlavo.AsyncCore.ManagedWrapper.TresorId(g)).ToList());
      }
    }

    /// <summary>
    /// Leaves every field at its initializer: strings empty, numbers, bools and enums at zero,
    /// repeated fields empty, and message-typed fields such as domainOwner_ null.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public UserspaceState() {
    }

    /// <summary>
    /// Deep copy: everything mutable is cloned, so changing the copy's lists or nested messages
    /// leaves the source as it was. Passing null for other throws NullReferenceException on the
    /// first field access.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public UserspaceState(UserspaceState other) : this() {
      // Enums, numbers and bools are copied by value, and strings are shared as references, which
      // is harmless because strings are immutable.
      state_ = other.state_;
      email_ = other.email_;
      firstName_ = other.firstName_;
      lastName_ = other.lastName_;
      subscriptionType_ = other.subscriptionType_;
      usedStorage_ = other.usedStorage_;
      trashStorage_ = other.trashStorage_;
      maximumStorage_ = other.maximumStorage_;
      maximumTresorCount_ = other.maximumTresorCount_;
      canCreateTresor_ = other.canCreateTresor_;
      maximumUploadFileSize_ = other.maximumUploadFileSize_;
      isLiveLinkSharingSettingsPolicyInEffect_ = other.isLiveLinkSharingSettingsPolicyInEffect_;
      defaultPasswordProtectionToggleState_ = other.defaultPasswordProtectionToggleState_;
      canModifyPasswordProtectionToggle_ = other.canModifyPasswordProtectionToggle_;
      liveLinkSharingPolicy_ = other.liveLinkSharingPolicy_;
      maximumPeriodicLiveLinkCreationLimit_ = other.maximumPeriodicLiveLinkCreationLimit_;
      maximumLiveLinkFileSize_ = other.maximumLiveLinkFileSize_;
      maximumLiveLinkExpirationTime_ = other.maximumLiveLinkExpirationTime_;
      defaultLiveLinkExpirationTime_ = other.defaultLiveLinkExpirationTime_;
      defaultExpirationTimeToggleState_ = other.defaultExpirationTimeToggleState_;
      canModifyExpirationTimeToggle_ = other.canModifyExpirationTimeToggle_;
      canModifyExpirationTimeDays_ = other.canModifyExpirationTimeDays_;
      maximumLiveLinkOpenLimit_ = other.maximumLiveLinkOpenLimit_;
      defaultLiveLinkOpenLimit_ = other.defaultLiveLinkOpenLimit_;
      defaultOpenLimitToggleState_ = other.defaultOpenLimitToggleState_;
      canModifyOpenLimitToggle_ = other.canModifyOpenLimitToggle_;
      canModifyOpenLimitNumber_ = other.canModifyOpenLimitNumber_;
      maximumInvitationLinkInvitationLimit_ = other.maximumInvitationLinkInvitationLimit_;
      maximumInvitationLinkExpirationTime_ = other.maximumInvitationLinkExpirationTime_;
      defaultInvitationLinkInvitationLimit_ = other.defaultInvitationLinkInvitationLimit_;
      defaultInvitationLinkExpirationTime_ = other.defaultInvitationLinkExpirationTime_;
      maximumHistoryInterval_ = other.maximumHistoryInterval_;
      maximumPreviousFileVersions_ = other.maximumPreviousFileVersions_;
      canSyncTresors_ = other.canSyncTresors_;
      canUseRememberMe_ = other.canUseRememberMe_;
      loggedInWithRememberMe_ = other.loggedInWithRememberMe_;
      // Repeated fields are readonly and start as empty lists, so they are never null and are
      // cloned without a null check; the copy gets its own list.
      dataCenter_ = other.dataCenter_.Clone();
      gamificationCampaign_ = other.gamificationCampaign_.Clone();
      restrictionState_ = other.restrictionState_;
      tresorSharingPolicy_ = other.tresorSharingPolicy_;
      batchFileRestoreAvailable_ = other.batchFileRestoreAvailable_;
      domainId_ = other.domainId_;
      domainName_ = other.domainName_;
      domainGroupName_ = other.domainGroupName_;
      // Message-typed fields may be null, so each one is cloned only when set; a null source field
      // stays null in the copy instead of throwing.
      domainOwner_ = other.domainOwner_ != null ? other.domainOwner_.Clone() : null;
      domainInviter_ = other.domainInviter_ != null ? other.domainInviter_.Clone() : null;
      domainIsOwner_ = other.domainIsOwner_;
      domainIsAdmin_ = other.domainIsAdmin_;
      domainIsRecoveryadmin_ = other.domainIsRecoveryadmin_;
      domainStatus_ = other.domainStatus_;
      domainRecoveryEnabled_ = other.domainRecoveryEnabled_;
      domainRecoveryHasToAccept_ = other.domainRecoveryHasToAccept_;
      domainRecoveryNeedFingerprintReaccept_ = other.domainRecoveryNeedFingerprintReaccept_;
      domainRecoveryAdmin_ = other.domainRecoveryAdmin_ != null ? other.domainRecoveryAdmin_.Clone() : null;
      domainRecoveryFingerprint_ = other.domainRecoveryFingerprint_;
      elevatedSessionActive_ = other.elevatedSessionActive_;
      elevatedSessionActiveUntil_ = other.elevatedSessionActiveUntil_;
      domainPurchasedSeatCount_ = other.domainPurchasedSeatCount_;
      domainAssignedSeatCount_ = other.domainAssignedSeatCount_;
      // Cloned like the other repeated fields, so adding or removing a pending invitation on the
      // copy leaves the source list unchanged.
      domainPendingUserInvitation_ = other.domainPendingUserInvitation_.Clone();
      creditCardExpirationDate_ = other.creditCardExpirationDate_;
      failedPaymentCount_ = other.failedPaymentCount_;
      failedPaymentAmount_ = other.failedPaymentAmount_;
      failedPaymentCurrency_ = other.failedPaymentCurrency_;
      failedPaymentCancellationDate_ = other.failedPaymentCancellationDate_;
      loadingTresorList_ = other.loadingTresorList_;
      loadingContactList_ = other.loadingContactList_;
      loadingRecents_ = other.loadingRecents_;
      unseenRecentsCount_ = other.unseenRecentsCount_;
      excludedRecentsAction_ = other.excludedRecentsAction_.Clone();
      canChangePassword_ = other.canChangePassword_;
      canChangePasswordWithCode_ = other.canChangePasswordWithCode_;
      abTest_ = other.abTest_.Clone();
      promotionId_ = other.promotionId_;
      canCreateDrmTresor_ = other.canCreateDrmTresor_;
      canMoveOrDownloadFromTrash_ = other.canMoveOrDownloadFromTrash_;
      availableLiveLinkTrackingState_ = other.availableLiveLinkTrackingState_.Clone();
      defaultLiveLinkTrackingState_ = other.defaultLiveLinkTrackingState_;
      canModifyLiveLinkPageviewTracking_ = other.canModifyLiveLinkPageviewTracking_;
      defaultLiveLinkPageviewTracking_ = other.defaultLiveLinkPageviewTracking_;
      canModifyLiveLinkDownloadProtectionState_ = other.canModifyLiveLinkDownloadProtectionState_;
      defaultLiveLinkDownloadProtectionState_ = other.defaultLiveLinkDownloadProtectionState_;
      canModifyLiveLinkEmailNotificationState_ = other.canModifyLiveLinkEmailNotificationState_;
      defaultLiveLinkEmailNotificationState_ = other.defaultLiveLinkEmailNotificationState_;
      isWatermarkForLiveLinksEnabled_ = other.isWatermarkForLiveLinksEnabled_;
      defaultLiveLinkWatermarkToggleState_ = other.defaultLiveLinkWatermarkToggleState_;
      defaultLiveLinkWatermarkStaticTextToggleState_ = other.defaultLiveLinkWatermarkStaticTextToggleState_;
      // Uses the same null check as the User fields above, because the watermark settings start
      // out as null rather than as an empty message.
      defaultLiveLinkWatermarkSettings_ = other.defaultLiveLinkWatermarkSettings_ != null ? other.defaultLiveLinkWatermarkSettings_.Clone() : null;
      canUseEmailWhitelistForLiveLinks_ = other.canUseEmailWhitelistForLiveLinks_;
      isLiveLinkConsumptionTrackingEnabled_ = other.isLiveLinkConsumptionTrackingEnabled_;
      canUseDocumentScanner_ = other.canUseDocumentScanner_;
      canUseFileLocking_ = other.canUseFileLocking_;
      canUseIosAnnotation_ = other.canUseIosAnnotation_;
      experimental_ = other.experimental_.Clone();
      domainManagementLevel_ = other.domainManagementLevel_;
      canCreateFileRequestLink_ = other.canCreateFileRequestLink_;
      maximumFileRequestLinkExpirationTime_ = other.maximumFileRequestLinkExpirationTime_;
      defaultFileRequestLinkExpirationTime_ = other.defaultFileRequestLinkExpirationTime_;
      canModifyFileRequestLinkExpirationTimeDays_ = other.canModifyFileRequestLinkExpirationTimeDays_;
      canModifyFileRequestLinkExpirationTimeToggle_ = other.canModifyFileRequestLinkExpirationTimeToggle_;
      defaultFileRequestLinkExpirationTimeToggleState_ = other.defaultFileRequestLinkExpirationTimeToggleState_;
      defaultFileRequestLinkEmailVerificationEnabled_ = other.defaultFileRequestLinkEmailVerificationEnabled_;
      canModifyFileRequestLinkVerificationStatus_ = other.canModifyFileRequestLinkVerificationStatus_;
      deviceId_ = other.deviceId_;
      canDeletePermanently_ = other.canDeletePermanently_;
      ssoAction_ = other.ssoAction_;
      outlookPluginConvertAttachments_ = other.outlookPluginConvertAttachments_;
      isEmailEncryptionAvailable_ = other.isEmailEncryptionAvailable_;
      isLiveLinkAutoDeletionEnabled_ = other.isLiveLinkAutoDeletionEnabled_;
      emailDlpSettings_ = other.emailDlpSettings_ != null ? other.emailDlpSettings_.Clone() : null;
      trackingId_ = other.trackingId_;
      customBranding_ = other.customBranding_ != null ? other.customBranding_.Clone() : null;
      availableProduct_ = other.availableProduct_.Clone();
      serverInReadOnlyMode_ = other.serverInReadOnlyMode_;
      esignState_ = other.esignState_ != null ? other.esignState_.Clone() : null;
      // Cloning this list means the copy's RootTresorForSubtresorWrapper is built from the copy's
      // own entries, not from the source's.
      rootTresorForSubtresor_ = other.rootTresorForSubtresor_.Clone();
      desktopOutlookPluginInstallMode_ = other.desktopOutlookPluginInstallMode_;
      isV3TresorCreationForced_ = other.isV3TresorCreationForced_;
      canCreateWritableLiveLink_ = other.canCreateWritableLiveLink_;
      availableSurveyVariant_ = other.availableSurveyVariant_.Clone();
      canDismissGamification_ = other.canDismissGamification_;
      // Unknown fields are cloned last, so a copied message still carries any wire data this type
      // does not model.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public UserspaceState Clone() {
      // Delegates to the copy constructor, so adding a field to this class only makes Clone copy
      // it once a line for that field is added to that constructor.
      return new UserspaceState(this);
    }

    /// <summary>Field number for the "state" field.</summary>
    public const int StateFieldNumber = 1;
    /// <summary>
    /// A newly built message holds the enum member whose value is zero until State is set.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.State state_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.State State {
      get { return state_; }
      set {
        state_ = value;
      }
    }

    /// <summary>Field number for the "email" field.</summary>
    public const int EmailFieldNumber = 2;
    /// <summary>
    /// Starts as an empty string instead of null, so readers can use Email without a null check.
    /// </summary>
    private string email_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Email {
      get { return email_; }
      set {
        // CheckNotNull throws ArgumentNullException on null, so to clear the field callers assign
        // "" instead of null; the same rule holds for FirstName and LastName.
        email_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "first_name" field.</summary>
    public const int FirstNameFieldNumber = 3;
    private string firstName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string FirstName {
      get { return firstName_; }
      set {
        firstName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "last_name" field.</summary>
    public const int LastNameFieldNumber = 4;
    private string lastName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string LastName {
      get { return lastName_; }
      set {
        lastName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "subscription_type" field.</summary>
    public const int SubscriptionTypeFieldNumber = 5;
    /// <summary>
    /// Zero-valued enum by default, like state_, so a message that never set it reads as the first
    /// member of SubscriptionType.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.SubscriptionType subscriptionType_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.SubscriptionType SubscriptionType {
      get { return subscriptionType_; }
      set {
        subscriptionType_ = value;
      }
    }

    /// <summary>Field number for the "used_storage" field.</summary>
    public const int UsedStorageFieldNumber = 6;
    /// <summary>
    /// Stored as ulong, so an expression such as MaximumStorage minus UsedStorage wraps to a very
    /// large value instead of going negative when the used figure exceeds the maximum; compare the
    /// two before subtracting.
    /// </summary>
    private ulong usedStorage_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong UsedStorage {
      get { return usedStorage_; }
      set {
        usedStorage_ = value;
      }
    }

    /// <summary>Field number for the "trash_storage" field.</summary>
    public const int TrashStorageFieldNumber = 7;
    private ulong trashStorage_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong TrashStorage {
      get { return trashStorage_; }
      set {
        trashStorage_ = value;
      }
    }

    /// <summary>Field number for the "maximum_storage" field.</summary>
    public const int MaximumStorageFieldNumber = 8;
    /// <summary>
    /// Shares the ulong type with usedStorage_ and trashStorage_, so the three can be added or
    /// compared without casts.
    /// </summary>
    private ulong maximumStorage_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong MaximumStorage {
      get { return maximumStorage_; }
      set {
        maximumStorage_ = value;
      }
    }

    /// <summary>Field number for the "maximum_tresor_count" field.</summary>
    public const int MaximumTresorCountFieldNumber = 10;
    /// <summary>
    /// Declared uint, unlike the ulong storage sizes, so mixing it with those values widens it to
    /// ulong.
    /// </summary>
    private uint maximumTresorCount_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint MaximumTresorCount {
      get { return maximumTresorCount_; }
      set {
        maximumTresorCount_ = value;
      }
    }

    /// <summary>Field number for the "can_create_tresor" field.</summary>
    public const int CanCreateTresorFieldNumber = 11;
    /// <summary>
    /// Holds an ErrorCode instead of a bool, so callers find out whether tresor creation is allowed
    /// by checking which code is stored, not by testing true or false; the other can- and is-
    /// fields typed ErrorCode follow the same pattern.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode canCreateTresor_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode CanCreateTresor {
      get { return canCreateTresor_; }
      set {
        canCreateTresor_ = value;
      }
    }

    /// <summary>Field number for the "maximum_upload_file_size" field.</summary>
    public const int MaximumUploadFileSizeFieldNumber = 12;
    /// <summary>
    /// ulong like the storage totals, so comparing a file length against it needs no narrowing
    /// cast.
    /// </summary>
    private ulong maximumUploadFileSize_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong MaximumUploadFileSize {
      get { return maximumUploadFileSize_; }
      set {
        maximumUploadFileSize_ = value;
      }
    }

    /// <summary>Field number for the "is_live_link_sharing_settings_policy_in_effect" field.</summary>
    public const int IsLiveLinkSharingSettingsPolicyInEffectFieldNumber = 13;
    /// <summary>
    /// A bool field defaults to false, so an unset flag and an explicit false cannot be told apart
    /// on this type.
    /// </summary>
    private bool isLiveLinkSharingSettingsPolicyInEffect_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsLiveLinkSharingSettingsPolicyInEffect {
      get { return isLiveLinkSharingSettingsPolicyInEffect_; }
      set {
        isLiveLinkSharingSettingsPolicyInEffect_ = value;
      }
    }

    /// <summary>Field number for the "default_password_protection_toggle_state" field.</summary>
    public const int DefaultPasswordProtectionToggleStateFieldNumber = 14;
    /// <summary>
    /// This default and the can-modify flag that follows are kept as separate bools, and nothing in
    /// this type ties one to the other.
    /// </summary>
    private bool defaultPasswordProtectionToggleState_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool DefaultPasswordProtectionToggleState {
      get { return defaultPasswordProtectionToggleState_; }
      set {
        defaultPasswordProtectionToggleState_ = value;
      }
    }

    /// <summary>Field number for the "can_modify_password_protection_toggle" field.</summary>
    public const int CanModifyPasswordProtectionToggleFieldNumber = 15;
    private bool canModifyPasswordProtectionToggle_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CanModifyPasswordProtectionToggle {
      get { return canModifyPasswordProtectionToggle_; }
      set {
        canModifyPasswordProtectionToggle_ = value;
      }
    }

    /// <summary>Field number for the "live_link_sharing_policy" field.</summary>
    public const int LiveLinkSharingPolicyFieldNumber = 16;
    /// <summary>
    /// Uses the same SharingPolicy enum as tresorSharingPolicy_, so the two policies can be
    /// compared directly.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.SharingPolicy liveLinkSharingPolicy_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.SharingPolicy LiveLinkSharingPolicy {
      get { return liveLinkSharingPolicy_; }
      set {
        liveLinkSharingPolicy_ = value;
      }
    }

    public const int MaximumPeriodicLiveLinkCreationLimitFieldNumber = 17;
    private ulong maximumPeriodicLiveLinkCreationLimit_;

    public const int MaximumLiveLinkFileSizeFieldNumber = 18;
    private ulong maximumLiveLinkFileSize_;

    public const int MaximumLiveLinkExpirationTimeFieldNumber = 19;
    /// <summary>
    /// Live link expiration values are uint, while the file request link expiration values further
    /// down are ulong, so code that moves a value from those fields into this one needs an explicit
    /// narrowing cast.
    /// </summary>
    private uint maximumLiveLinkExpirationTime_;

    public const int DefaultLiveLinkExpirationTimeFieldNumber = 20;
    /// <summary>
    /// Nothing in this type checks that the default stays within the maximum in
    /// maximumLiveLinkExpirationTime_; the same holds for the open limit pair and the invitation
    /// link pairs below.
    /// </summary>
    private uint defaultLiveLinkExpirationTime_;

    public const int DefaultExpirationTimeToggleStateFieldNumber = 21;
    private bool defaultExpirationTimeToggleState_;

    public const int CanModifyExpirationTimeToggleFieldNumber = 22;
    private bool canModifyExpirationTimeToggle_;

    public const int CanModifyExpirationTimeDaysFieldNumber = 23;
    private bool canModifyExpirationTimeDays_;

    public const int MaximumLiveLinkOpenLimitFieldNumber = 24;
    private uint maximumLiveLinkOpenLimit_;

    public const int DefaultLiveLinkOpenLimitFieldNumber = 25;
    private uint defaultLiveLinkOpenLimit_;

    public const int DefaultOpenLimitToggleStateFieldNumber = 26;
    private bool defaultOpenLimitToggleState_;

    public const int CanModifyOpenLimitToggleFieldNumber = 27;
    private bool canModifyOpenLimitToggle_;

    public const int CanModifyOpenLimitNumberFieldNumber = 28;
    private bool canModifyOpenLimitNumber_;

    public const int MaximumInvitationLinkInvitationLimitFieldNumber = 29;
    /// <summary>
    /// The invitation limit is ulong while the invitation link expiration beside it is uint, so the
    /// two are not interchangeable without conversion.
    /// </summary>
    private ulong maximumInvitationLinkInvitationLimit_;

    public const int MaximumInvitationLinkExpirationTimeFieldNumber = 30;
    private uint maximumInvitationLinkExpirationTime_;

    public const int DefaultInvitationLinkInvitationLimitFieldNumber = 31;
    private ulong defaultInvitationLinkInvitationLimit_;

    public const int DefaultInvitationLinkExpirationTimeFieldNumber = 32;
    private uint defaultInvitationLinkExpirationTime_;

    public const int MaximumHistoryIntervalFieldNumber = 33;
    private uint maximumHistoryInterval_;

    public const int MaximumPreviousFileVersionsFieldNumber = 34;
    private ulong maximumPreviousFileVersions_;

    public const int CanSyncTresorsFieldNumber = 35;
    /// <summary>
    /// Typed ErrorCode like canCreateTresor_, so availability is read from the stored code.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode canSyncTresors_;

    public const int CanUseRememberMeFieldNumber = 36;
    private global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode canUseRememberMe_;

    public const int LoggedInWithRememberMeFieldNumber = 37;
    private bool loggedInWithRememberMe_;

    public const int DataCenterFieldNumber = 38;
    /// <summary>
    /// Readonly and created empty, so the list reference never changes and is never null; callers
    /// change its contents in place instead of assigning a new list.
    /// </summary>
    private readonly pbc::RepeatedField<global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.DataCenter> dataCenter_ = new pbc::RepeatedField<global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.DataCenter>();

    public const int GamificationCampaignFieldNumber = 39;
    private readonly pbc::RepeatedField<global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.GamificationCampaign> gamificationCampaign_ = new pbc::RepeatedField<global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.GamificationCampaign>();

    public const int RestrictionStateFieldNumber = 40;
    private global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.RestrictionState restrictionState_;

    public const int TresorSharingPolicyFieldNumber = 41;
    /// <summary>
    /// Shares SharingPolicy with liveLinkSharingPolicy_; both start at the enum's zero value.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.SharingPolicy tresorSharingPolicy_;

    public const int BatchFileRestoreAvailableFieldNumber = 42;
    private bool batchFileRestoreAvailable_;

    public const int DomainIdFieldNumber = 43;
    /// <summary>
    /// The domain strings start as "", so a user with no domain reads as empty strings, not null.
    /// </summary>
    private string domainId_ = "";

    public const int DomainNameFieldNumber = 44;
    private string domainName_ = "";

    public const int DomainGroupNameFieldNumber = 45;
    private string domainGroupName_ = "";

    public const int DomainOwnerFieldNumber = 46;
    /// <summary>
    /// Message-typed, so it is null until set; domainInviter_ and domainRecoveryAdmin_ behave the
    /// same, which is why the copy constructor checks all three for null.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.User domainOwner_;

    public const int DomainInviterFieldNumber = 47;
    private global::Zenlavo.AsyncApi.Messages.User domainInviter_;

    public const int DomainIsOwnerFieldNumber = 48;
    private bool domainIsOwner_;

    public const int DomainIsAdminFieldNumber = 49;
    private bool domainIsAdmin_;

    public const int DomainIsRecoveryadminFieldNumber = 50;
    private bool domainIsRecoveryadmin_;

    public const int DomainStatusFieldNumber = 51;
    private global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.DomainStatus domainStatus_;

    public const int DomainRecoveryEnabledFieldNumber = 52;
    private bool domainRecoveryEnabled_;

    public const int DomainRecoveryHasToAcceptFieldNumber = 53;
    private bool domainRecoveryHasToAccept_;

    public const int DomainRecoveryNeedFingerprintReacceptFieldNumber = 54;
    private bool domainRecoveryNeedFingerprintReaccept_;

    public const int DomainRecoveryAdminFieldNumber = 55;
    private global::Zenlavo.AsyncApi.Messages.User domainRecoveryAdmin_;

    public const int DomainRecoveryFingerprintFieldNumber = 56;
    /// <summary>
    /// Empty string by default, like the other string fields.
    /// </summary>
    private string domainRecoveryFingerprint_ = "";

    public const int ElevatedSessionActiveFieldNumber = 57;
    private bool elevatedSessionActive_;

    public const int ElevatedSessionActiveUntilFieldNumber = 58;
    /// <summary>
    /// Signed 64-bit, the same type as creditCardExpirationDate_ and
    /// failedPaymentCancellationDate_, so the three can be compared without casts.
    /// </summary>
    private long elevatedSessionActiveUntil_;

    public const int DomainPurchasedSeatCountFieldNumber = 59;
    /// <summary>
    /// Both seat counts are uint; subtracting the assigned count from the purchased count wraps to
    /// a very large value if assigned exceeds purchased.
    /// </summary>
    private uint domainPurchasedSeatCount_;

    public const int DomainAssignedSeatCountFieldNumber = 60;
    private uint domainAssignedSeatCount_;

    public const int DomainPendingUserInvitationFieldNumber = 61;
    /// <summary>
    /// A readonly list of strings, cloned in the copy constructor so the copy does not share
    /// invitations with its source.
    /// </summary>
    private readonly pbc::RepeatedField<string> domainPendingUserInvitation_ = new pbc::RepeatedField<string>();

    public const int CreditCardExpirationDateFieldNumber = 62;
    private long creditCardExpirationDate_;

    public const int FailedPaymentCountFieldNumber = 63;
    private uint failedPaymentCount_;

    public const int FailedPaymentAmountFieldNumber = 64;
    /// <summary>
    /// Binary floating point, so amounts such as 0.1 are not stored exactly; format or round before
    /// showing or comparing them.
    /// </summary>
    private double failedPaymentAmount_;

    public const int FailedPaymentCurrencyFieldNumber = 65;
    /// <summary>
    /// Empty string by default; the currency is kept apart from the amount, so code reading one
    /// usually reads the other as well.
    /// </summary>
    private string failedPaymentCurrency_ = "";

    public const int FailedPaymentCancellationDateFieldNumber = 66;
    private long failedPaymentCancellationDate_;

    public const int LoadingTresorListFieldNumber = 67;
    /// <summary>
    /// The three loading flags are independent bools that default to false.
    /// </summary>
    private bool loadingTresorList_;

    public const int LoadingContactListFieldNumber = 68;
    private bool loadingContactList_;

    public const int LoadingRecentsFieldNumber = 69;
    private bool loadingRecents_;

    public const int UnseenRecentsCountFieldNumber = 70;
    /// <summary>
    /// Unsigned, so decrementing it below zero wraps instead of giving a negative count.
    /// </summary>
    private uint unseenRecentsCount_;

    public const int ExcludedRecentsActionFieldNumber = 71;
    /// <summary>
    /// Holds ActivityGroup action values; readonly and never null, like the other repeated fields.
    /// </summary>
    private readonly pbc::RepeatedField<global::Zenlavo.AsyncApi.Messages.ActivityGroup.Types.Action> excludedRecentsAction_ = new pbc::RepeatedField<global::Zenlavo.AsyncApi.Messages.ActivityGroup.Types.Action>();

    public const int CanChangePasswordFieldNumber = 72;
    private bool canChangePassword_;

    public const int CanChangePasswordWithCodeFieldNumber = 73;
    private bool canChangePasswordWithCode_;

    public const int AbTestFieldNumber = 74;
    /// <summary>
    /// List of ABTest messages, cloned with the rest of the state.
    /// </summary>
    private readonly pbc::RepeatedField<global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.ABTest> abTest_ = new pbc::RepeatedField<global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.ABTest>();

    public const int PromotionIdFieldNumber = 75;
    private string promotionId_ = "";

    public const int CanCreateDrmTresorFieldNumber = 76;
    private bool canCreateDrmTresor_;

    public const int CanMoveOrDownloadFromTrashFieldNumber = 77;
    private global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode canMoveOrDownloadFromTrash_;

    public const int AvailableLiveLinkTrackingStateFieldNumber = 78;
    /// <summary>
    /// The list of allowed tracking states and the single default in defaultLiveLinkTrackingState_
    /// use the same enum, but nothing here checks that the default appears in the list.
    /// </summary>
    private readonly pbc::RepeatedField<global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.TrackingState> availableLiveLinkTrackingState_ = new pbc::RepeatedField<global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.TrackingState>();

    public const int DefaultLiveLinkTrackingStateFieldNumber = 79;
    private global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.TrackingState defaultLiveLinkTrackingState_;

    public const int CanModifyLiveLinkPageviewTrackingFieldNumber = 80;
    private bool canModifyLiveLinkPageviewTracking_;

    public const int DefaultLiveLinkPageviewTrackingFieldNumber = 81;
    private bool defaultLiveLinkPageviewTracking_;

    public const int CanModifyLiveLinkDownloadProtectionStateFieldNumber = 82;
    private bool canModifyLiveLinkDownloadProtectionState_;

    public const int DefaultLiveLinkDownloadProtectionStateFieldNumber = 83;
    private bool defaultLiveLinkDownloadProtectionState_;

    public const int CanModifyLiveLinkEmailNotificationStateFieldNumber = 84;
    private bool canModifyLiveLinkEmailNotificationState_;

    public const int DefaultLiveLinkEmailNotificationStateFieldNumber = 85;
    private bool defaultLiveLinkEmailNotificationState_;

    public const int IsWatermarkForLiveLinksEnabledFieldNumber = 86;
    private bool isWatermarkForLiveLinksEnabled_;

    public const int DefaultLiveLinkWatermarkToggleStateFieldNumber = 87;
    private bool defaultLiveLinkWatermarkToggleState_;

    public const int DefaultLiveLinkWatermarkStaticTextToggleStateFieldNumber = 88;
    private bool defaultLiveLinkWatermarkStaticTextToggleState_;

    public const int DefaultLiveLinkWatermarkSettingsFieldNumber = 89;
    /// <summary>
    /// Nested message that is null until set, so readers must check for null before reading its
    /// members.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.WatermarkSettings defaultLiveLinkWatermarkSettings_;

    public const int CanUseEmailWhitelistForLiveLinksFieldNumber = 90;
    private global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode canUseEmailWhitelistForLiveLinks_;

    public const int IsLiveLinkConsumptionTrackingEnabledFieldNumber = 91;
    private bool isLiveLinkConsumptionTrackingEnabled_;

    public const int CanUseDocumentScannerFieldNumber = 92;
    private global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode canUseDocumentScanner_;

    public const int CanUseFileLockingFieldNumber = 93;
    private global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode canUseFileLocking_;

    public const int CanUseIosAnnotationFieldNumber = 94;
    private global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode canUseIosAnnotation_;

    public const int ExperimentalFieldNumber = 95;
    /// <summary>
    /// Free-form string list, cloned like the other repeated fields.
    /// </summary>
    private readonly pbc::RepeatedField<string> experimental_ = new pbc::RepeatedField<string>();

    public const int DomainManagementLevelFieldNumber = 96;
    /// <summary>
    /// Enum from the Login message types rather than from this message's own nested types.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.Login.Types.DomainManagementLevel domainManagementLevel_;

    public const int CanCreateFileRequestLinkFieldNumber = 97;
    private global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode canCreateFileRequestLink_;

    public const int MaximumFileRequestLinkExpirationTimeFieldNumber = 98;
    /// <summary>
    /// ulong, unlike the uint live link expiration fields, so the two kinds of link expiration
    /// cannot be assigned to each other without conversion.
    /// </summary>
    private ulong maximumFileRequestLinkExpirationTime_;

    public const int DefaultFileRequestLinkExpirationTimeFieldNumber = 99;
    private ulong defaultFileRequestLinkExpirationTime_;

    public const int CanModifyFileRequestLinkExpirationTimeDaysFieldNumber = 100;
    /// <summary>
    /// Each file request link option has its own can-modify flag and default, and none of them
    /// depends on another in this type.
    /// </summary>
    private bool canModifyFileRequestLinkExpirationTimeDays_;

    public const int CanModifyFileRequestLinkExpirationTimeToggleFieldNumber = 101;
    private bool canModifyFileRequestLinkExpirationTimeToggle_;

    public const int DefaultFileRequestLinkExpirationTimeToggleStateFieldNumber = 102;
    private bool defaultFileRequestLinkExpirationTimeToggleState_;

    public const int DefaultFileRequestLinkEmailVerificationEnabledFieldNumber = 103;
    private bool defaultFileRequestLinkEmailVerificationEnabled_;

    public const int CanModifyFileRequestLinkVerificationStatusFieldNumber = 104;
    private bool canModifyFileRequestLinkVerificationStatus_;

    public const int DeviceIdFieldNumber = 105;
    /// <summary>
    /// Empty string by default, so a missing device id reads as "".
    /// </summary>
    private string deviceId_ = "";

    public const int CanDeletePermanentlyFieldNumber = 106;
    private global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode canDeletePermanently_;

    public const int SsoActionFieldNumber = 107;
    /// <summary>
    /// Enum from this message's nested types; it defaults to its zero-valued member.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.SsoAction ssoAction_;

    public const int OutlookPluginConvertAttachmentsFieldNumber = 108;
    private bool outlookPluginConvertAttachments_;

    public const int IsEmailEncryptionAvailableFieldNumber = 109;
    private global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode isEmailEncryptionAvailable_;

    public const int IsLiveLinkAutoDeletionEnabledFieldNumber = 110;
    private bool isLiveLinkAutoDeletionEnabled_;

    public const int EmailDlpSettingsFieldNumber = 111;
    /// <summary>
    /// Null until set; the copy constructor clones it only when present, as it does for
    /// customBranding_ and esignState_.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.EmailDlpSettings emailDlpSettings_;

    public const int TrackingIdFieldNumber = 112;
    private string trackingId_ = "";

    public const int CustomBrandingFieldNumber = 113;
    private global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.CustomBranding customBranding_;

    public const int AvailableProductFieldNumber = 114;
    /// <summary>
    /// Product names as a readonly string list that starts empty.
    /// </summary>
    private readonly pbc::RepeatedField<string> availableProduct_ = new pbc::RepeatedField<string>();

    public const int ServerInReadOnlyModeFieldNumber = 115;
    private bool serverInReadOnlyMode_;

    public const int EsignStateFieldNumber = 116;
    private global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.EsignState esignState_;

    public const int RootTresorForSubtresorFieldNumber = 117;
    /// <summary>
    /// Backing list for RootTresorForSubtresorWrapper; entries stay in wire order, and the wrapper
    /// turns them into a dictionary on each read.
    /// </summary>
    private readonly pbc::RepeatedField<global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.RootTresorForSubtresor> rootTresorForSubtresor_ = new pbc::RepeatedField<global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.RootTresorForSubtresor>();

    public const int DesktopOutlookPluginInstallModeFieldNumber = 118;
    /// <summary>
    /// Zero-valued enum member by default, like the other enum fields.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.DesktopOutlookPluginInstallMode desktopOutlookPluginInstallMode_;

    public const int IsV3TresorCreationForcedFieldNumber = 119;
    private bool isV3TresorCreationForced_;

    public const int CanCreateWritableLiveLinkFieldNumber = 120;
    /// <summary>
    /// ErrorCode again, so whether a writable live link may be created is read from the code stored
    /// here.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode canCreateWritableLiveLink_;

    public const int AvailableSurveyVariantFieldNumber = 121;
    /// <summary>
    /// Readonly string list cloned in the copy constructor like the other repeated fields.
    /// </summary>
    private readonly pbc::RepeatedField<string> availableSurveyVariant_ = new pbc::RepeatedField<string>();

    public const int CanDismissGamificationFieldNumber = 122;
    /// <summary>
    /// Last field in the number sequence; the copy constructor also copies it last before the
    /// unknown fields, so a new field added after it needs its own line there.
    /// </summary>
    private bool canDismissGamification_;
  }
  #endregion

}

#endregion Designer generated code
