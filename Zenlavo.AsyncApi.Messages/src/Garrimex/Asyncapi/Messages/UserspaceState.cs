/*
 * Holds one snapshot of a user's session and account as a protocol buffer message: login state,
 * profile strings, storage and link quotas, permission codes, domain membership, payment status
 * and loading flags, plus nested DataCenter, GamificationCampaign (with Step entries) and ABTest
 * messages. Bytes come in through MergeFrom(CodedInputStream), which dispatches on each wire tag
 * into the backing fields. They go out through WriteTo, which emits only non-default fields in
 * field-number order, while CalculateSize must predict exactly the bytes WriteTo produces. Equals,
 * GetHashCode, Clone and MergeFrom(UserspaceState) walk the same field list, so any new field has
 * to be added to every one of them.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Designer generated code
namespace Garrimex.Asyncapi.Messages {

  #pragma warning disable 1591, 0612, 3021
  #region Messages
  /// <summary>
  ///UserspaceState represents the state of the userspace.
  /// </summary>
  public sealed class UserspaceState : pb::IMessage<UserspaceState> {
    /// <summary>
    /// Shared, stateless factory. MessageParser calls the lambda to get an empty instance and then
    /// fills it through MergeFrom(CodedInputStream), so every parse starts from the field defaults
    /// declared below and never from a previously parsed object.
    /// </summary>
    private static readonly pb::MessageParser<UserspaceState> _parser = new pb::MessageParser<UserspaceState>(() => new UserspaceState());
    /// <summary>
    /// Entry point for decoding, for example UserspaceState.Parser.ParseFrom(bytes). The same
    /// parser object is returned on every call.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<UserspaceState> Parser { get { return _parser; } }

    /// <summary>
    /// Index 71 selects this message from the top-level message types of
    /// MessagesReflection.Descriptor. It has to match the position of this message in that
    /// descriptor, or reflection, JSON formatting and descriptor lookups would describe a different
    /// message.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[71]; }
    }

    /// <summary>
    /// Explicit IMessage member that forwards to the static descriptor. Code holding only an
    /// IMessage, such as the JsonFormatter used in ToString, therefore sees the same descriptor as
    /// callers using UserspaceState.Descriptor.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Empty constructor: the field initializers already set every default (NotLoggedIn, Free,
    /// Normal, NoRestriction, DomainStatus.No, empty strings, zero numbers, false flags, null User
    /// references, empty lists). That is also the state the parser starts from.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public UserspaceState() {
    }

    /// <summary>
    /// Copy constructor behind Clone. Value-typed fields and immutable strings are assigned
    /// directly. Each repeated field is cloned so the copy owns its own list, and each User
    /// sub-message is cloned only when present, which keeps an absent one absent.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public UserspaceState(UserspaceState other) : this() {
      state_ = other.state_;
      email_ = other.email_;
      firstName_ = other.firstName_;
      lastName_ = other.lastName_;
      subscriptionType_ = other.subscriptionType_;
      usedStorage_ = other.usedStorage_;
      trashStorage_ = other.trashStorage_;
      maximumStorage_ = other.maximumStorage_;
      tresorCount_ = other.tresorCount_;
      maximumTresorCount_ = other.maximumTresorCount_;
      canCreateTresor_ = other.canCreateTresor_;
      maximumUploadFileSize_ = other.maximumUploadFileSize_;
      canCreatePasswordProtectedLink_ = other.canCreatePasswordProtectedLink_;
      canCreateLiveLink_ = other.canCreateLiveLink_;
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
      // The list is cloned, not assigned. dataCenter_ is readonly with no setter, and sharing one
      // RepeatedField would let Add or Clear on the copy change the source as well.
      dataCenter_ = other.dataCenter_.Clone();
      gamificationCampaign_ = other.gamificationCampaign_.Clone();
      restrictionState_ = other.restrictionState_;
      tresorSharingRestriction_ = other.tresorSharingRestriction_;
      domainName_ = other.domainName_;
      domainGroupName_ = other.domainGroupName_;
      // The null test comes before Clone so an absent owner is not dereferenced. The property
      // setter accepts null, so a source without an owner gives a copy without one.
      DomainOwner = other.domainOwner_ != null ? other.DomainOwner.Clone() : null;
      DomainInviter = other.domainInviter_ != null ? other.DomainInviter.Clone() : null;
      domainIsOwner_ = other.domainIsOwner_;
      domainIsAdmin_ = other.domainIsAdmin_;
      domainIsRecoveryadmin_ = other.domainIsRecoveryadmin_;
      domainStatus_ = other.domainStatus_;
      domainRecoveryEnabled_ = other.domainRecoveryEnabled_;
      domainRecoveryHasToAccept_ = other.domainRecoveryHasToAccept_;
      DomainRecoveryAdmin = other.domainRecoveryAdmin_ != null ? other.DomainRecoveryAdmin.Clone() : null;
      domainRecoveryFingerprint_ = other.domainRecoveryFingerprint_;
      elevatedSessionActive_ = other.elevatedSessionActive_;
      elevatedSessionActiveUntil_ = other.elevatedSessionActiveUntil_;
      domainPurchasedSeatCount_ = other.domainPurchasedSeatCount_;
      domainAssignedSeatCount_ = other.domainAssignedSeatCount_;
      // Repeated strings only need the list itself cloned, because the string elements cannot be
      // changed in place.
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
      // Enum lists hold plain values. After the clone, the copy and the source can grow or shrink
      // independently.
      excludedRecentsAction_ = other.excludedRecentsAction_.Clone();
      PasswordCreator = other.passwordCreator_ != null ? other.PasswordCreator.Clone() : null;
      passwordCreationDate_ = other.passwordCreationDate_;
      canChangePasswordWithCode_ = other.canChangePasswordWithCode_;
      abTest_ = other.abTest_.Clone();
      promotionId_ = other.promotionId_;
      canCreateDrmTresor_ = other.canCreateDrmTresor_;
      canMoveOrDownloadFromTrash_ = other.canMoveOrDownloadFromTrash_;
      availableLiveLinkTrackingState_ = other.availableLiveLinkTrackingState_.Clone();
      defaultLiveLinkTrackingState_ = other.defaultLiveLinkTrackingState_;
    }

    /// <summary>
    /// Deep copy through the copy constructor. The result compares Equal to this instance, but it
    /// shares no repeated list with it and holds its own User clones.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public UserspaceState Clone() {
      return new UserspaceState(this);
    }

    /// <summary>
    /// Field number 1. On the wire it becomes tag (1 &lt;&lt; 3) | 0 = 8, the varint tag that
    /// WriteTo emits and that MergeFrom(CodedInputStream) matches in its case 8.
    /// </summary>
    public const int StateFieldNumber = 1;
    /// <summary>
    /// NotLoggedIn has value 0, so it also means 'not set'. WriteTo omits it, GetHashCode ignores
    /// it, and MergeFrom(UserspaceState) never copies it over an existing state.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.UserspaceState.Types.State state_ = global::Garrimex.Asyncapi.Messages.UserspaceState.Types.State.NotLoggedIn;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.UserspaceState.Types.State State {
      get { return state_; }
      // Any enum value is accepted, including numbers without a named member. WriteTo sends
      // whatever integer is stored.
      set {
        state_ = value;
      }
    }

    /// <summary>
    /// Field 2 is length-delimited, so its tag is (2 &lt;&lt; 3) | 2 = 18. The value is a length
    /// varint followed by the UTF-8 bytes.
    /// </summary>
    public const int EmailFieldNumber = 2;
    /// <summary>
    /// Strings default to the empty string, not null. Every string check in this class tests
    /// Length, so empty means 'not set' and is never written.
    /// </summary>
    private string email_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Email {
      get { return email_; }
      set {
        // ProtoPreconditions.CheckNotNull throws ArgumentNullException for null. That keeps the
        // non-null rule that Equals, GetHashCode, WriteTo and CalculateSize depend on when they
        // read Length without testing for null.
        email_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// Field 3, tag (3 &lt;&lt; 3) | 2 = 26. It follows the same non-null, empty-means-unset rule
    /// as Email.
    /// </summary>
    public const int FirstNameFieldNumber = 3;
    private string firstName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string FirstName {
      get { return firstName_; }
      set {
        firstName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// Field 4, tag (4 &lt;&lt; 3) | 2 = 34. It follows the same rules as FirstName.
    /// </summary>
    public const int LastNameFieldNumber = 4;
    private string lastName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string LastName {
      get { return lastName_; }
      set {
        lastName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// Field 5, varint tag (5 &lt;&lt; 3) | 0 = 40.
    /// </summary>
    public const int SubscriptionTypeFieldNumber = 5;
    /// <summary>
    /// Free is value 0 and therefore the unset value. A Free subscription is not serialized at all,
    /// and merging a Free source leaves the target's subscription unchanged.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.UserspaceState.Types.SubscriptionType subscriptionType_ = global::Garrimex.Asyncapi.Messages.UserspaceState.Types.SubscriptionType.Free;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.UserspaceState.Types.SubscriptionType SubscriptionType {
      get { return subscriptionType_; }
      set {
        subscriptionType_ = value;
      }
    }

    /// <summary>
    /// Unsigned 64-bit value written as a varint under tag (6 &lt;&lt; 3) | 0 = 48. Zero is both
    /// the default and the value that is never sent. A varint takes 1 byte up to 127 and at most 10
    /// bytes.
    /// </summary>
    public const int UsedStorageFieldNumber = 6;
    private ulong usedStorage_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong UsedStorage {
      get { return usedStorage_; }
      set {
        usedStorage_ = value;
      }
    }

    /// <summary>
    /// Field 7, tag 56. It follows the same uint64 rules as UsedStorage.
    /// </summary>
    public const int TrashStorageFieldNumber = 7;
    private ulong trashStorage_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong TrashStorage {
      get { return trashStorage_; }
      set {
        trashStorage_ = value;
      }
    }

    /// <summary>
    /// Field 8, tag 64. Like the other storage values, nothing here checks it against UsedStorage
    /// or TrashStorage.
    /// </summary>
    public const int MaximumStorageFieldNumber = 8;
    private ulong maximumStorage_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong MaximumStorage {
      get { return maximumStorage_; }
      set {
        maximumStorage_ = value;
      }
    }

    /// <summary>
    /// Field 9 is uint32 rather than uint64. Its varint takes 1 byte for values up to 127 and at
    /// most 5 bytes.
    /// </summary>
    public const int TresorCountFieldNumber = 9;
    private uint tresorCount_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint TresorCount {
      get { return tresorCount_; }
      set {
        tresorCount_ = value;
      }
    }

    /// <summary>
    /// Field 10, tag 80. It is uint32 like TresorCount, and nothing here compares the two.
    /// </summary>
    public const int MaximumTresorCountFieldNumber = 10;
    private uint maximumTresorCount_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint MaximumTresorCount {
      get { return maximumTresorCount_; }
      set {
        maximumTresorCount_ = value;
      }
    }

    /// <summary>
    /// Unlike the bool permissions, this field holds an Error.Types.ErrorCode, so it carries a code
    /// rather than a yes or no. Whichever ErrorCode member has value 0 is the default, and WriteTo
    /// and MergeFrom(UserspaceState) skip it.
    /// </summary>
    public const int CanCreateTresorFieldNumber = 11;
    private global::Garrimex.Asyncapi.Messages.Error.Types.ErrorCode canCreateTresor_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.Error.Types.ErrorCode CanCreateTresor {
      get { return canCreateTresor_; }
      set {
        canCreateTresor_ = value;
      }
    }

    /// <summary>
    /// Field 12, tag 96. It is a uint64 limit that is omitted when zero.
    /// </summary>
    public const int MaximumUploadFileSizeFieldNumber = 12;
    private ulong maximumUploadFileSize_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong MaximumUploadFileSize {
      get { return maximumUploadFileSize_; }
      set {
        maximumUploadFileSize_ = value;
      }
    }

    /// <summary>
    /// Plain bool permission. False is the default, so only true is written, at a cost of tag byte
    /// 104 plus one value byte.
    /// </summary>
    public const int CanCreatePasswordProtectedLinkFieldNumber = 13;
    private bool canCreatePasswordProtectedLink_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CanCreatePasswordProtectedLink {
      get { return canCreatePasswordProtectedLink_; }
      set {
        canCreatePasswordProtectedLink_ = value;
      }
    }

    /// <summary>
    /// Another ErrorCode-valued permission, field 14, tag (14 &lt;&lt; 3) | 0 = 112. It follows the
    /// same default-zero rule as CanCreateTresor.
    /// </summary>
    public const int CanCreateLiveLinkFieldNumber = 14;
    private global::Garrimex.Asyncapi.Messages.Error.Types.ErrorCode canCreateLiveLink_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.Error.Types.ErrorCode CanCreateLiveLink {
      get { return canCreateLiveLink_; }
      set {
        canCreateLiveLink_ = value;
      }
    }

    /// <summary>
    /// Field 15 is the last field whose tag (15 &lt;&lt; 3) | 0 = 120 fits in one byte. Every field
    /// after it needs a two-byte tag.
    /// </summary>
    public const int MaximumPeriodicLiveLinkCreationLimitFieldNumber = 15;
    private ulong maximumPeriodicLiveLinkCreationLimit_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong MaximumPeriodicLiveLinkCreationLimit {
      get { return maximumPeriodicLiveLinkCreationLimit_; }
      set {
        maximumPeriodicLiveLinkCreationLimit_ = value;
      }
    }

    /// <summary>
    /// Field 16 is the first with a two-byte tag: (16 &lt;&lt; 3) | 0 = 128 needs 8 bits, so
    /// WriteTo emits the bytes 128, 1 and CalculateSize counts 2 for the tag.
    /// </summary>
    public const int MaximumLiveLinkFileSizeFieldNumber = 16;
    private ulong maximumLiveLinkFileSize_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong MaximumLiveLinkFileSize {
      get { return maximumLiveLinkFileSize_; }
      set {
        maximumLiveLinkFileSize_ = value;
      }
    }

    /// <summary>
    /// Field 17, tag 136, a uint32. Nothing here checks that the default value below stays within
    /// this maximum.
    /// </summary>
    public const int MaximumLiveLinkExpirationTimeFieldNumber = 17;
    private uint maximumLiveLinkExpirationTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint MaximumLiveLinkExpirationTime {
      get { return maximumLiveLinkExpirationTime_; }
      set {
        maximumLiveLinkExpirationTime_ = value;
      }
    }

    /// <summary>
    /// Field 18, tag 144. It is independent of the maximum in field 17, with no clamping in this
    /// class.
    /// </summary>
    public const int DefaultLiveLinkExpirationTimeFieldNumber = 18;
    private uint defaultLiveLinkExpirationTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint DefaultLiveLinkExpirationTime {
      get { return defaultLiveLinkExpirationTime_; }
      set {
        defaultLiveLinkExpirationTime_ = value;
      }
    }

    /// <summary>
    /// Fields 19 to 21 are independent bools. Nothing here keeps them consistent with one another
    /// or with the expiration times above.
    /// </summary>
    public const int DefaultExpirationTimeToggleStateFieldNumber = 19;
    private bool defaultExpirationTimeToggleState_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool DefaultExpirationTimeToggleState {
      get { return defaultExpirationTimeToggleState_; }
      set {
        defaultExpirationTimeToggleState_ = value;
      }
    }

    /// <summary>
    /// Field 20, tag 160 (bytes 160, 1). False is omitted.
    /// </summary>
    public const int CanModifyExpirationTimeToggleFieldNumber = 20;
    private bool canModifyExpirationTimeToggle_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CanModifyExpirationTimeToggle {
      get { return canModifyExpirationTimeToggle_; }
      set {
        canModifyExpirationTimeToggle_ = value;
      }
    }

    /// <summary>
    /// Field 21, tag 168 (bytes 168, 1). False is omitted.
    /// </summary>
    public const int CanModifyExpirationTimeDaysFieldNumber = 21;
    private bool canModifyExpirationTimeDays_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CanModifyExpirationTimeDays {
      get { return canModifyExpirationTimeDays_; }
      set {
        canModifyExpirationTimeDays_ = value;
      }
    }

    /// <summary>
    /// The open-limit settings mirror the expiration-time group: a uint32 maximum, a uint32 default
    /// and three bools, in fields 22 to 26.
    /// </summary>
    public const int MaximumLiveLinkOpenLimitFieldNumber = 22;
    private uint maximumLiveLinkOpenLimit_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint MaximumLiveLinkOpenLimit {
      get { return maximumLiveLinkOpenLimit_; }
      set {
        maximumLiveLinkOpenLimit_ = value;
      }
    }

    /// <summary>
    /// Field 23, tag 184. It is not checked against MaximumLiveLinkOpenLimit.
    /// </summary>
    public const int DefaultLiveLinkOpenLimitFieldNumber = 23;
    private uint defaultLiveLinkOpenLimit_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint DefaultLiveLinkOpenLimit {
      get { return defaultLiveLinkOpenLimit_; }
      set {
        defaultLiveLinkOpenLimit_ = value;
      }
    }

    /// <summary>
    /// Field 24, tag 192. It is a bool written only when true.
    /// </summary>
    public const int DefaultOpenLimitToggleStateFieldNumber = 24;
    private bool defaultOpenLimitToggleState_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool DefaultOpenLimitToggleState {
      get { return defaultOpenLimitToggleState_; }
      set {
        defaultOpenLimitToggleState_ = value;
      }
    }

    /// <summary>
    /// Field 25, tag 200. It is a bool written only when true.
    /// </summary>
    public const int CanModifyOpenLimitToggleFieldNumber = 25;
    private bool canModifyOpenLimitToggle_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CanModifyOpenLimitToggle {
      get { return canModifyOpenLimitToggle_; }
      set {
        canModifyOpenLimitToggle_ = value;
      }
    }

    /// <summary>
    /// Field 26, tag 208. It is a bool written only when true.
    /// </summary>
    public const int CanModifyOpenLimitNumberFieldNumber = 26;
    private bool canModifyOpenLimitNumber_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CanModifyOpenLimitNumber {
      get { return canModifyOpenLimitNumber_; }
      set {
        canModifyOpenLimitNumber_ = value;
      }
    }

    /// <summary>
    /// The invitation limits are uint64, while the invitation expiration times are uint32. That
    /// decides which Read, Write and Compute*Size method each field uses.
    /// </summary>
    public const int MaximumInvitationLinkInvitationLimitFieldNumber = 27;
    private ulong maximumInvitationLinkInvitationLimit_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong MaximumInvitationLinkInvitationLimit {
      get { return maximumInvitationLinkInvitationLimit_; }
      set {
        maximumInvitationLinkInvitationLimit_ = value;
      }
    }

    /// <summary>
    /// Field 28, tag 224, uint32.
    /// </summary>
    public const int MaximumInvitationLinkExpirationTimeFieldNumber = 28;
    private uint maximumInvitationLinkExpirationTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint MaximumInvitationLinkExpirationTime {
      get { return maximumInvitationLinkExpirationTime_; }
      set {
        maximumInvitationLinkExpirationTime_ = value;
      }
    }

    /// <summary>
    /// Field 29, tag 232, uint64. It is not compared with MaximumInvitationLinkInvitationLimit
    /// here.
    /// </summary>
    public const int DefaultInvitationLinkInvitationLimitFieldNumber = 29;
    private ulong defaultInvitationLinkInvitationLimit_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong DefaultInvitationLinkInvitationLimit {
      get { return defaultInvitationLinkInvitationLimit_; }
      set {
        defaultInvitationLinkInvitationLimit_ = value;
      }
    }

    /// <summary>
    /// Field 30, tag 240, uint32.
    /// </summary>
    public const int DefaultInvitationLinkExpirationTimeFieldNumber = 30;
    private uint defaultInvitationLinkExpirationTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint DefaultInvitationLinkExpirationTime {
      get { return defaultInvitationLinkExpirationTime_; }
      set {
        defaultInvitationLinkExpirationTime_ = value;
      }
    }

    /// <summary>
    /// Field 31, tag 248, encoded as the bytes 248, 1. It is the last field whose tag has a second
    /// byte of 1.
    /// </summary>
    public const int MaximumHistoryIntervalFieldNumber = 31;
    private uint maximumHistoryInterval_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint MaximumHistoryInterval {
      get { return maximumHistoryInterval_; }
      set {
        maximumHistoryInterval_ = value;
      }
    }

    /// <summary>
    /// Field 32 gives tag (32 &lt;&lt; 3) | 0 = 256, which WriteTo encodes as the bytes 128, 2.
    /// </summary>
    public const int MaximumPreviousFileVersionsFieldNumber = 32;
    private ulong maximumPreviousFileVersions_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong MaximumPreviousFileVersions {
      get { return maximumPreviousFileVersions_; }
      set {
        maximumPreviousFileVersions_ = value;
      }
    }

    /// <summary>
    /// ErrorCode permission for field 33. MergeFrom reads it under tag (33 &lt;&lt; 3) | 0 = 264
    /// and stores it with a raw cast.
    /// </summary>
    public const int CanSyncTresorsFieldNumber = 33;
    private global::Garrimex.Asyncapi.Messages.Error.Types.ErrorCode canSyncTresors_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.Error.Types.ErrorCode CanSyncTresors {
      get { return canSyncTresors_; }
      set {
        canSyncTresors_ = value;
      }
    }

    /// <summary>
    /// ErrorCode permission for field 34, tag 272.
    /// </summary>
    public const int CanUseRememberMeFieldNumber = 34;
    private global::Garrimex.Asyncapi.Messages.Error.Types.ErrorCode canUseRememberMe_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.Error.Types.ErrorCode CanUseRememberMe {
      get { return canUseRememberMe_; }
      set {
        canUseRememberMe_ = value;
      }
    }

    /// <summary>
    /// Field 35, tag 280. It is a bool written only when true.
    /// </summary>
    public const int LoggedInWithRememberMeFieldNumber = 35;
    private bool loggedInWithRememberMe_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool LoggedInWithRememberMe {
      get { return loggedInWithRememberMe_; }
      set {
        loggedInWithRememberMe_ = value;
      }
    }

    /// <summary>
    /// Repeated message field. It has only a getter that returns the live list, and no setter.
    /// </summary>
    public const int DataCenterFieldNumber = 36;
    /// <summary>
    /// Codec for the DataCenter list: tag 290 = (36 &lt;&lt; 3) | 2 (length-delimited) plus the
    /// element parser. RepeatedField.WriteTo, CalculateSize and AddEntriesFrom all take this codec,
    /// so its tag must agree with case 290 in MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::FieldCodec<global::Garrimex.Asyncapi.Messages.UserspaceState.Types.DataCenter> _repeated_dataCenter_codec
        = pb::FieldCodec.ForMessage(290, global::Garrimex.Asyncapi.Messages.UserspaceState.Types.DataCenter.Parser);
    /// <summary>
    /// Readonly and created up front, so DataCenter is never null. Callers change it with Add,
    /// Remove or Clear, and an empty list writes nothing.
    /// </summary>
    private readonly pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.UserspaceState.Types.DataCenter> dataCenter_ = new pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.UserspaceState.Types.DataCenter>();
    /// <summary>
    /// Returns the list itself, not a copy. Changes made through it change this message directly.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.UserspaceState.Types.DataCenter> DataCenter {
      get { return dataCenter_; }
    }

    /// <summary>
    /// Second repeated message field, field 37.
    /// </summary>
    public const int GamificationCampaignFieldNumber = 37;
    /// <summary>
    /// GamificationCampaign entries use tag 298 = (37 &lt;&lt; 3) | 2. Each element is written as
    /// its own tagged, length-prefixed sub-message, not as a single block.
    /// </summary>
    private static readonly pb::FieldCodec<global::Garrimex.Asyncapi.Messages.UserspaceState.Types.GamificationCampaign> _repeated_gamificationCampaign_codec
        = pb::FieldCodec.ForMessage(298, global::Garrimex.Asyncapi.Messages.UserspaceState.Types.GamificationCampaign.Parser);
    /// <summary>
    /// Readonly like dataCenter_, and never null.
    /// </summary>
    private readonly pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.UserspaceState.Types.GamificationCampaign> gamificationCampaign_ = new pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.UserspaceState.Types.GamificationCampaign>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.UserspaceState.Types.GamificationCampaign> GamificationCampaign {
      get { return gamificationCampaign_; }
    }

    /// <summary>
    /// Field 38, varint tag 304, written as the bytes 176, 2.
    /// </summary>
    public const int RestrictionStateFieldNumber = 38;
    /// <summary>
    /// Normal (value 0) is the default restriction and is not sent. An instance that has never
    /// received a restriction therefore reports Normal.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.UserspaceState.Types.RestrictionState restrictionState_ = global::Garrimex.Asyncapi.Messages.UserspaceState.Types.RestrictionState.Normal;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.UserspaceState.Types.RestrictionState RestrictionState {
      get { return restrictionState_; }
      set {
        restrictionState_ = value;
      }
    }

    /// <summary>
    /// Field 39, tag 312.
    /// </summary>
    public const int TresorSharingRestrictionFieldNumber = 39;
    /// <summary>
    /// NoRestriction (value 0) is the default and, like the other defaults, never appears on the
    /// wire.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.UserspaceState.Types.TresorSharingRestriction tresorSharingRestriction_ = global::Garrimex.Asyncapi.Messages.UserspaceState.Types.TresorSharingRestriction.NoRestriction;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.UserspaceState.Types.TresorSharingRestriction TresorSharingRestriction {
      get { return tresorSharingRestriction_; }
      set {
        tresorSharingRestriction_ = value;
      }
    }

    /// <summary>
    /// Field 40's tag is (40 &lt;&lt; 3) | 2 = 322. Since 322 = 2 × 128 + 66, WriteTo encodes it as
    /// the bytes 66 | 128 = 194, then 2.
    /// </summary>
    public const int DomainNameFieldNumber = 40;
    private string domainName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string DomainName {
      get { return domainName_; }
      set {
        domainName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// Field 41, tag 330. It is a non-null string like DomainName.
    /// </summary>
    public const int DomainGroupNameFieldNumber = 41;
    private string domainGroupName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string DomainGroupName {
      get { return domainGroupName_; }
      set {
        domainGroupName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// Singular message field where null means absent. Unlike the string setters, this setter does
    /// no null check, so assigning null clears the owner and WriteTo then omits it.
    /// </summary>
    public const int DomainOwnerFieldNumber = 42;
    private global::Garrimex.Asyncapi.Messages.User domainOwner_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.User DomainOwner {
      get { return domainOwner_; }
      // Assigning stores the reference given. Later changes to that User object show up in this
      // message.
      set {
        domainOwner_ = value;
      }
    }

    /// <summary>
    /// Field 43, tag 346. It has the same nullable User handling as DomainOwner.
    /// </summary>
    public const int DomainInviterFieldNumber = 43;
    private global::Garrimex.Asyncapi.Messages.User domainInviter_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.User DomainInviter {
      get { return domainInviter_; }
      set {
        domainInviter_ = value;
      }
    }

    /// <summary>
    /// Fields 44 to 46 are three independent role flags. Nothing here ties them to one another or
    /// to DomainOwner.
    /// </summary>
    public const int DomainIsOwnerFieldNumber = 44;
    private bool domainIsOwner_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool DomainIsOwner {
      get { return domainIsOwner_; }
      set {
        domainIsOwner_ = value;
      }
    }

    public const int DomainIsAdminFieldNumber = 45;
    private bool domainIsAdmin_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool DomainIsAdmin {
      get { return domainIsAdmin_; }
      set {
        domainIsAdmin_ = value;
      }
    }

    public const int DomainIsRecoveryadminFieldNumber = 46;
    private bool domainIsRecoveryadmin_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool DomainIsRecoveryadmin {
      get { return domainIsRecoveryadmin_; }
      set {
        domainIsRecoveryadmin_ = value;
      }
    }

    /// <summary>
    /// DomainStatus.No (value 0) is the default. Every other member is written under tag (47
    /// &lt;&lt; 3) | 0 = 376.
    /// </summary>
    public const int DomainStatusFieldNumber = 47;
    private global::Garrimex.Asyncapi.Messages.UserspaceState.Types.DomainStatus domainStatus_ = global::Garrimex.Asyncapi.Messages.UserspaceState.Types.DomainStatus.No;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.UserspaceState.Types.DomainStatus DomainStatus {
      get { return domainStatus_; }
      set {
        domainStatus_ = value;
      }
    }

    /// <summary>
    /// Field 48, tag 384 (bytes 128, 3). It is a bool written only when true.
    /// </summary>
    public const int DomainRecoveryEnabledFieldNumber = 48;
    private bool domainRecoveryEnabled_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool DomainRecoveryEnabled {
      get { return domainRecoveryEnabled_; }
      set {
        domainRecoveryEnabled_ = value;
      }
    }

    /// <summary>
    /// Field 49, tag 392. It is independent of DomainRecoveryEnabled.
    /// </summary>
    public const int DomainRecoveryHasToAcceptFieldNumber = 49;
    private bool domainRecoveryHasToAccept_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool DomainRecoveryHasToAccept {
      get { return domainRecoveryHasToAccept_; }
      set {
        domainRecoveryHasToAccept_ = value;
      }
    }

    /// <summary>
    /// Third nullable User field, field 50, tag 402. MergeFrom(UserspaceState) merges into an
    /// existing instance rather than replacing it.
    /// </summary>
    public const int DomainRecoveryAdminFieldNumber = 50;
    private global::Garrimex.Asyncapi.Messages.User domainRecoveryAdmin_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.User DomainRecoveryAdmin {
      get { return domainRecoveryAdmin_; }
      set {
        domainRecoveryAdmin_ = value;
      }
    }

    /// <summary>
    /// Field 51, tag 410. It is a non-null string that is empty when unset.
    /// </summary>
    public const int DomainRecoveryFingerprintFieldNumber = 51;
    private string domainRecoveryFingerprint_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string DomainRecoveryFingerprint {
      get { return domainRecoveryFingerprint_; }
      set {
        domainRecoveryFingerprint_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// Field 52, tag 416. It is a bool and is not checked against ElevatedSessionActiveUntil.
    /// </summary>
    public const int ElevatedSessionActiveFieldNumber = 52;
    private bool elevatedSessionActive_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool ElevatedSessionActive {
      get { return elevatedSessionActive_; }
      set {
        elevatedSessionActive_ = value;
      }
    }

    /// <summary>
    /// Signed int64 written with WriteInt64 as a plain varint. A negative value takes the full 10
    /// bytes, which CalculateSize covers through ComputeInt64Size.
    /// </summary>
    public const int ElevatedSessionActiveUntilFieldNumber = 53;
    private long elevatedSessionActiveUntil_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long ElevatedSessionActiveUntil {
      get { return elevatedSessionActiveUntil_; }
      set {
        elevatedSessionActiveUntil_ = value;
      }
    }

    /// <summary>
    /// Fields 54 and 55 are independent uint32 counts. Nothing here checks that the assigned count
    /// stays within the purchased one.
    /// </summary>
    public const int DomainPurchasedSeatCountFieldNumber = 54;
    private uint domainPurchasedSeatCount_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint DomainPurchasedSeatCount {
      get { return domainPurchasedSeatCount_; }
      set {
        domainPurchasedSeatCount_ = value;
      }
    }

    /// <summary>
    /// Field 55, tag 440.
    /// </summary>
    public const int DomainAssignedSeatCountFieldNumber = 55;
    private uint domainAssignedSeatCount_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint DomainAssignedSeatCount {
      get { return domainAssignedSeatCount_; }
      set {
        domainAssignedSeatCount_ = value;
      }
    }

    /// <summary>
    /// Repeated strings under field 56.
    /// </summary>
    public const int DomainPendingUserInvitationFieldNumber = 56;
    /// <summary>
    /// ForString(450), since 450 = (56 &lt;&lt; 3) | 2. Each string becomes a separate tagged
    /// entry, so a list of three strings writes tag 450 three times.
    /// </summary>
    private static readonly pb::FieldCodec<string> _repeated_domainPendingUserInvitation_codec
        = pb::FieldCodec.ForString(450);
    /// <summary>
    /// Readonly and never null. Empty strings inside the list are still written, because only the
    /// list as a whole is tested for emptiness.
    /// </summary>
    private readonly pbc::RepeatedField<string> domainPendingUserInvitation_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<string> DomainPendingUserInvitation {
      get { return domainPendingUserInvitation_; }
    }

    /// <summary>
    /// An int64 like ElevatedSessionActiveUntil. Zero means not set and is not written.
    /// </summary>
    public const int CreditCardExpirationDateFieldNumber = 57;
    private long creditCardExpirationDate_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long CreditCardExpirationDate {
      get { return creditCardExpirationDate_; }
      set {
        creditCardExpirationDate_ = value;
      }
    }

    /// <summary>
    /// Field 58, tag 464, uint32.
    /// </summary>
    public const int FailedPaymentCountFieldNumber = 58;
    private uint failedPaymentCount_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint FailedPaymentCount {
      get { return failedPaymentCount_; }
      set {
        failedPaymentCount_ = value;
      }
    }

    /// <summary>
    /// A double is a fixed 64-bit field: wire type 1, tag (59 &lt;&lt; 3) | 1 = 473, and always 8
    /// value bytes. That is why CalculateSize adds the constant 2 + 8.
    /// </summary>
    public const int FailedPaymentAmountFieldNumber = 59;
    private double failedPaymentAmount_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double FailedPaymentAmount {
      get { return failedPaymentAmount_; }
      set {
        failedPaymentAmount_ = value;
      }
    }

    /// <summary>
    /// Currency text is stored as given. No format is enforced beyond non-null.
    /// </summary>
    public const int FailedPaymentCurrencyFieldNumber = 60;
    private string failedPaymentCurrency_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string FailedPaymentCurrency {
      get { return failedPaymentCurrency_; }
      set {
        failedPaymentCurrency_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// Field 61, tag 488, signed int64 varint.
    /// </summary>
    public const int FailedPaymentCancellationDateFieldNumber = 61;
    private long failedPaymentCancellationDate_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long FailedPaymentCancellationDate {
      get { return failedPaymentCancellationDate_; }
      set {
        failedPaymentCancellationDate_ = value;
      }
    }

    /// <summary>
    /// The three Loading flags (fields 62 to 64) are independent bools. False is the default and is
    /// not sent.
    /// </summary>
    public const int LoadingTresorListFieldNumber = 62;
    private bool loadingTresorList_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool LoadingTresorList {
      get { return loadingTresorList_; }
      set {
        loadingTresorList_ = value;
      }
    }

    public const int LoadingContactListFieldNumber = 63;
    private bool loadingContactList_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool LoadingContactList {
      get { return loadingContactList_; }
      set {
        loadingContactList_ = value;
      }
    }

    public const int LoadingRecentsFieldNumber = 64;
    private bool loadingRecents_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool LoadingRecents {
      get { return loadingRecents_; }
      set {
        loadingRecents_ = value;
      }
    }

    /// <summary>
    /// Field 65, tag 520 = 4 × 128 + 8, written as the bytes 136, 4.
    /// </summary>
    public const int UnseenRecentsCountFieldNumber = 65;
    private uint unseenRecentsCount_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint UnseenRecentsCount {
      get { return unseenRecentsCount_; }
      set {
        unseenRecentsCount_ = value;
      }
    }

    /// <summary>
    /// Repeated enum list for field 66.
    /// </summary>
    public const int ExcludedRecentsActionFieldNumber = 66;
    /// <summary>
    /// ForEnum(530), where 530 = (66 &lt;&lt; 3) | 2 is the packed form, so WriteTo writes all
    /// actions as one length-delimited block of varints. The lambdas convert between the enum and
    /// its int. MergeFrom(CodedInputStream) also accepts the unpacked tag 528 = (66 &lt;&lt; 3) |
    /// 0.
    /// </summary>
    private static readonly pb::FieldCodec<global::Garrimex.Asyncapi.Messages.ActivityGroup.Types.Action> _repeated_excludedRecentsAction_codec
        = pb::FieldCodec.ForEnum(530, x => (int) x, x => (global::Garrimex.Asyncapi.Messages.ActivityGroup.Types.Action) x);
    /// <summary>
    /// Readonly and never null. Values without a named member are kept as plain integers.
    /// </summary>
    private readonly pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.ActivityGroup.Types.Action> excludedRecentsAction_ = new pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.ActivityGroup.Types.Action>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.ActivityGroup.Types.Action> ExcludedRecentsAction {
      get { return excludedRecentsAction_; }
    }

    /// <summary>
    /// Nullable User, field 67, tag 538. It is absent unless set or parsed.
    /// </summary>
    public const int PasswordCreatorFieldNumber = 67;
    private global::Garrimex.Asyncapi.Messages.User passwordCreator_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.User PasswordCreator {
      get { return passwordCreator_; }
      set {
        passwordCreator_ = value;
      }
    }

    /// <summary>
    /// Field 68, tag 544, int64. It is omitted when zero.
    /// </summary>
    public const int PasswordCreationDateFieldNumber = 68;
    private long passwordCreationDate_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long PasswordCreationDate {
      get { return passwordCreationDate_; }
      set {
        passwordCreationDate_ = value;
      }
    }

    /// <summary>
    /// Field 69, tag 552. It is a bool written only when true.
    /// </summary>
    public const int CanChangePasswordWithCodeFieldNumber = 69;
    private bool canChangePasswordWithCode_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CanChangePasswordWithCode {
      get { return canChangePasswordWithCode_; }
      set {
        canChangePasswordWithCode_ = value;
      }
    }

    /// <summary>
    /// Repeated ABTest messages under field 70.
    /// </summary>
    public const int AbTestFieldNumber = 70;
    /// <summary>
    /// Tag 562 = (70 &lt;&lt; 3) | 2. Each ABTest is a separate length-delimited entry with its own
    /// tag.
    /// </summary>
    private static readonly pb::FieldCodec<global::Garrimex.Asyncapi.Messages.UserspaceState.Types.ABTest> _repeated_abTest_codec
        = pb::FieldCodec.ForMessage(562, global::Garrimex.Asyncapi.Messages.UserspaceState.Types.ABTest.Parser);
    private readonly pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.UserspaceState.Types.ABTest> abTest_ = new pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.UserspaceState.Types.ABTest>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.UserspaceState.Types.ABTest> AbTest {
      get { return abTest_; }
    }

    /// <summary>
    /// Field 71, tag 570. It is a non-null string that is empty when unset.
    /// </summary>
    public const int PromotionIdFieldNumber = 71;
    private string promotionId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string PromotionId {
      get { return promotionId_; }
      set {
        promotionId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// Field 72, tag 576. It is a plain bool, unlike the ErrorCode-valued permissions.
    /// </summary>
    public const int CanCreateDrmTresorFieldNumber = 72;
    private bool canCreateDrmTresor_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CanCreateDrmTresor {
      get { return canCreateDrmTresor_; }
      set {
        canCreateDrmTresor_ = value;
      }
    }

    /// <summary>
    /// ErrorCode permission for field 73, tag 584. It is the last ErrorCode-valued field.
    /// </summary>
    public const int CanMoveOrDownloadFromTrashFieldNumber = 73;
    private global::Garrimex.Asyncapi.Messages.Error.Types.ErrorCode canMoveOrDownloadFromTrash_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.Error.Types.ErrorCode CanMoveOrDownloadFromTrash {
      get { return canMoveOrDownloadFromTrash_; }
      set {
        canMoveOrDownloadFromTrash_ = value;
      }
    }

    /// <summary>
    /// Repeated enum list for field 74, packed like ExcludedRecentsAction.
    /// </summary>
    public const int AvailableLiveLinkTrackingStateFieldNumber = 74;
    /// <summary>
    /// ForEnum(594), where 594 = (74 &lt;&lt; 3) | 2 is the packed form.
    /// MergeFrom(CodedInputStream) also accepts the unpacked 592 = (74 &lt;&lt; 3) | 0.
    /// </summary>
    private static readonly pb::FieldCodec<global::Garrimex.Asyncapi.Messages.LiveLinkState.Types.TrackingState> _repeated_availableLiveLinkTrackingState_codec
        = pb::FieldCodec.ForEnum(594, x => (int) x, x => (global::Garrimex.Asyncapi.Messages.LiveLinkState.Types.TrackingState) x);
    private readonly pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.LiveLinkState.Types.TrackingState> availableLiveLinkTrackingState_ = new pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.LiveLinkState.Types.TrackingState>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.LiveLinkState.Types.TrackingState> AvailableLiveLinkTrackingState {
      get { return availableLiveLinkTrackingState_; }
    }

    /// <summary>
    /// Field 75, tag 600.
    /// </summary>
    public const int DefaultLiveLinkTrackingStateFieldNumber = 75;
    /// <summary>
    /// No initializer, so the field starts at the TrackingState whose value is 0. That is the value
    /// WriteTo and GetHashCode skip, compared as != 0 rather than by a member name.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.LiveLinkState.Types.TrackingState defaultLiveLinkTrackingState_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.LiveLinkState.Types.TrackingState DefaultLiveLinkTrackingState {
      get { return defaultLiveLinkTrackingState_; }
      set {
        defaultLiveLinkTrackingState_ = value;
      }
    }

    /// <summary>
    /// Casts with 'as', so an argument that is not a UserspaceState becomes null and the typed
    /// overload returns false.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as UserspaceState);
    }

    /// <summary>
    /// Compares field by field in field-number order and returns at the first difference. Strings
    /// compare ordinally through !=, repeated fields compare element by element in order through
    /// RepeatedField.Equals, and User sub-messages go through object.Equals.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(UserspaceState other) {
      // Null is never equal, even to a default instance.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // The same reference short-circuits the full walk.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Each scalar is compared through its property. Two enums holding the same unnamed integer
      // still compare equal.
      if (State != other.State) return false;
      if (Email != other.Email) return false;
      if (FirstName != other.FirstName) return false;
      if (LastName != other.LastName) return false;
      if (SubscriptionType != other.SubscriptionType) return false;
      if (UsedStorage != other.UsedStorage) return false;
      if (TrashStorage != other.TrashStorage) return false;
      if (MaximumStorage != other.MaximumStorage) return false;
      if (TresorCount != other.TresorCount) return false;
      if (MaximumTresorCount != other.MaximumTresorCount) return false;
      if (CanCreateTresor != other.CanCreateTresor) return false;
      if (MaximumUploadFileSize != other.MaximumUploadFileSize) return false;
      if (CanCreatePasswordProtectedLink != other.CanCreatePasswordProtectedLink) return false;
      if (CanCreateLiveLink != other.CanCreateLiveLink) return false;
      if (MaximumPeriodicLiveLinkCreationLimit != other.MaximumPeriodicLiveLinkCreationLimit) return false;
      if (MaximumLiveLinkFileSize != other.MaximumLiveLinkFileSize) return false;
      if (MaximumLiveLinkExpirationTime != other.MaximumLiveLinkExpirationTime) return false;
      if (DefaultLiveLinkExpirationTime != other.DefaultLiveLinkExpirationTime) return false;
      if (DefaultExpirationTimeToggleState != other.DefaultExpirationTimeToggleState) return false;
      if (CanModifyExpirationTimeToggle != other.CanModifyExpirationTimeToggle) return false;
      if (CanModifyExpirationTimeDays != other.CanModifyExpirationTimeDays) return false;
      if (MaximumLiveLinkOpenLimit != other.MaximumLiveLinkOpenLimit) return false;
      if (DefaultLiveLinkOpenLimit != other.DefaultLiveLinkOpenLimit) return false;
      if (DefaultOpenLimitToggleState != other.DefaultOpenLimitToggleState) return false;
      if (CanModifyOpenLimitToggle != other.CanModifyOpenLimitToggle) return false;
      if (CanModifyOpenLimitNumber != other.CanModifyOpenLimitNumber) return false;
      if (MaximumInvitationLinkInvitationLimit != other.MaximumInvitationLinkInvitationLimit) return false;
      if (MaximumInvitationLinkExpirationTime != other.MaximumInvitationLinkExpirationTime) return false;
      if (DefaultInvitationLinkInvitationLimit != other.DefaultInvitationLinkInvitationLimit) return false;
      if (DefaultInvitationLinkExpirationTime != other.DefaultInvitationLinkExpirationTime) return false;
      if (MaximumHistoryInterval != other.MaximumHistoryInterval) return false;
      if (MaximumPreviousFileVersions != other.MaximumPreviousFileVersions) return false;
      if (CanSyncTresors != other.CanSyncTresors) return false;
      if (CanUseRememberMe != other.CanUseRememberMe) return false;
      if (LoggedInWithRememberMe != other.LoggedInWithRememberMe) return false;
      // Order matters for lists: two states with the same DataCenter entries in a different order
      // are not equal.
      if(!dataCenter_.Equals(other.dataCenter_)) return false;
      if(!gamificationCampaign_.Equals(other.gamificationCampaign_)) return false;
      if (RestrictionState != other.RestrictionState) return false;
      if (TresorSharingRestriction != other.TresorSharingRestriction) return false;
      if (DomainName != other.DomainName) return false;
      if (DomainGroupName != other.DomainGroupName) return false;
      // object.Equals returns true when both are null and false when only one is null; otherwise
      // it calls User.Equals. A present but empty User therefore differs from an absent one.
      if (!object.Equals(DomainOwner, other.DomainOwner)) return false;
      if (!object.Equals(DomainInviter, other.DomainInviter)) return false;
      if (DomainIsOwner != other.DomainIsOwner) return false;
      if (DomainIsAdmin != other.DomainIsAdmin) return false;
      if (DomainIsRecoveryadmin != other.DomainIsRecoveryadmin) return false;
      if (DomainStatus != other.DomainStatus) return false;
      if (DomainRecoveryEnabled != other.DomainRecoveryEnabled) return false;
      if (DomainRecoveryHasToAccept != other.DomainRecoveryHasToAccept) return false;
      if (!object.Equals(DomainRecoveryAdmin, other.DomainRecoveryAdmin)) return false;
      if (DomainRecoveryFingerprint != other.DomainRecoveryFingerprint) return false;
      if (ElevatedSessionActive != other.ElevatedSessionActive) return false;
      if (ElevatedSessionActiveUntil != other.ElevatedSessionActiveUntil) return false;
      if (DomainPurchasedSeatCount != other.DomainPurchasedSeatCount) return false;
      if (DomainAssignedSeatCount != other.DomainAssignedSeatCount) return false;
      // The pending invitation strings must match in count, order and ordinal content.
      if(!domainPendingUserInvitation_.Equals(other.domainPendingUserInvitation_)) return false;
      if (CreditCardExpirationDate != other.CreditCardExpirationDate) return false;
      if (FailedPaymentCount != other.FailedPaymentCount) return false;
      if (FailedPaymentAmount != other.FailedPaymentAmount) return false;
      if (FailedPaymentCurrency != other.FailedPaymentCurrency) return false;
      if (FailedPaymentCancellationDate != other.FailedPaymentCancellationDate) return false;
      if (LoadingTresorList != other.LoadingTresorList) return false;
      if (LoadingContactList != other.LoadingContactList) return false;
      if (LoadingRecents != other.LoadingRecents) return false;
      if (UnseenRecentsCount != other.UnseenRecentsCount) return false;
      if(!excludedRecentsAction_.Equals(other.excludedRecentsAction_)) return false;
      if (!object.Equals(PasswordCreator, other.PasswordCreator)) return false;
      if (PasswordCreationDate != other.PasswordCreationDate) return false;
      if (CanChangePasswordWithCode != other.CanChangePasswordWithCode) return false;
      if(!abTest_.Equals(other.abTest_)) return false;
      if (PromotionId != other.PromotionId) return false;
      if (CanCreateDrmTresor != other.CanCreateDrmTresor) return false;
      if (CanMoveOrDownloadFromTrash != other.CanMoveOrDownloadFromTrash) return false;
      if(!availableLiveLinkTrackingState_.Equals(other.availableLiveLinkTrackingState_)) return false;
      if (DefaultLiveLinkTrackingState != other.DefaultLiveLinkTrackingState) return false;
      // Reached only when every field has matched.
      return true;
    }

    /// <summary>
    /// Starts at 1 and XORs in the hash of each field that differs from its default, so unset and
    /// default-valued fields leave the hash unchanged. Because it covers the same fields as Equals,
    /// equal instances get equal hashes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Enums are checked against their default member before hashing, in the same way as WriteTo.
      if (State != global::Garrimex.Asyncapi.Messages.UserspaceState.Types.State.NotLoggedIn) hash ^= State.GetHashCode();
      if (Email.Length != 0) hash ^= Email.GetHashCode();
      if (FirstName.Length != 0) hash ^= FirstName.GetHashCode();
      if (LastName.Length != 0) hash ^= LastName.GetHashCode();
      if (SubscriptionType != global::Garrimex.Asyncapi.Messages.UserspaceState.Types.SubscriptionType.Free) hash ^= SubscriptionType.GetHashCode();
      if (UsedStorage != 0UL) hash ^= UsedStorage.GetHashCode();
      if (TrashStorage != 0UL) hash ^= TrashStorage.GetHashCode();
      if (MaximumStorage != 0UL) hash ^= MaximumStorage.GetHashCode();
      if (TresorCount != 0) hash ^= TresorCount.GetHashCode();
      if (MaximumTresorCount != 0) hash ^= MaximumTresorCount.GetHashCode();
      if (CanCreateTresor != 0) hash ^= CanCreateTresor.GetHashCode();
      if (MaximumUploadFileSize != 0UL) hash ^= MaximumUploadFileSize.GetHashCode();
      if (CanCreatePasswordProtectedLink != false) hash ^= CanCreatePasswordProtectedLink.GetHashCode();
      if (CanCreateLiveLink != 0) hash ^= CanCreateLiveLink.GetHashCode();
      if (MaximumPeriodicLiveLinkCreationLimit != 0UL) hash ^= MaximumPeriodicLiveLinkCreationLimit.GetHashCode();
      if (MaximumLiveLinkFileSize != 0UL) hash ^= MaximumLiveLinkFileSize.GetHashCode();
      if (MaximumLiveLinkExpirationTime != 0) hash ^= MaximumLiveLinkExpirationTime.GetHashCode();
      if (DefaultLiveLinkExpirationTime != 0) hash ^= DefaultLiveLinkExpirationTime.GetHashCode();
      if (DefaultExpirationTimeToggleState != false) hash ^= DefaultExpirationTimeToggleState.GetHashCode();
      if (CanModifyExpirationTimeToggle != false) hash ^= CanModifyExpirationTimeToggle.GetHashCode();
      if (CanModifyExpirationTimeDays != false) hash ^= CanModifyExpirationTimeDays.GetHashCode();
      if (MaximumLiveLinkOpenLimit != 0) hash ^= MaximumLiveLinkOpenLimit.GetHashCode();
      if (DefaultLiveLinkOpenLimit != 0) hash ^= DefaultLiveLinkOpenLimit.GetHashCode();
      if (DefaultOpenLimitToggleState != false) hash ^= DefaultOpenLimitToggleState.GetHashCode();
      if (CanModifyOpenLimitToggle != false) hash ^= CanModifyOpenLimitToggle.GetHashCode();
      if (CanModifyOpenLimitNumber != false) hash ^= CanModifyOpenLimitNumber.GetHashCode();
      if (MaximumInvitationLinkInvitationLimit != 0UL) hash ^= MaximumInvitationLinkInvitationLimit.GetHashCode();
      if (MaximumInvitationLinkExpirationTime != 0) hash ^= MaximumInvitationLinkExpirationTime.GetHashCode();
      if (DefaultInvitationLinkInvitationLimit != 0UL) hash ^= DefaultInvitationLinkInvitationLimit.GetHashCode();
      if (DefaultInvitationLinkExpirationTime != 0) hash ^= DefaultInvitationLinkExpirationTime.GetHashCode();
      if (MaximumHistoryInterval != 0) hash ^= MaximumHistoryInterval.GetHashCode();
      if (MaximumPreviousFileVersions != 0UL) hash ^= MaximumPreviousFileVersions.GetHashCode();
      if (CanSyncTresors != 0) hash ^= CanSyncTresors.GetHashCode();
      if (CanUseRememberMe != 0) hash ^= CanUseRememberMe.GetHashCode();
      if (LoggedInWithRememberMe != false) hash ^= LoggedInWithRememberMe.GetHashCode();
      // Repeated fields are mixed in without a default check.
      hash ^= dataCenter_.GetHashCode();
      hash ^= gamificationCampaign_.GetHashCode();
      if (RestrictionState != global::Garrimex.Asyncapi.Messages.UserspaceState.Types.RestrictionState.Normal) hash ^= RestrictionState.GetHashCode();
      if (TresorSharingRestriction != global::Garrimex.Asyncapi.Messages.UserspaceState.Types.TresorSharingRestriction.NoRestriction) hash ^= TresorSharingRestriction.GetHashCode();
      if (DomainName.Length != 0) hash ^= DomainName.GetHashCode();
      if (DomainGroupName.Length != 0) hash ^= DomainGroupName.GetHashCode();
      // Reads domainOwner_ directly for the null test, then hashes through the property. A missing
      // owner contributes nothing.
      if (domainOwner_ != null) hash ^= DomainOwner.GetHashCode();
      if (domainInviter_ != null) hash ^= DomainInviter.GetHashCode();
      if (DomainIsOwner != false) hash ^= DomainIsOwner.GetHashCode();
      if (DomainIsAdmin != false) hash ^= DomainIsAdmin.GetHashCode();
      if (DomainIsRecoveryadmin != false) hash ^= DomainIsRecoveryadmin.GetHashCode();
      if (DomainStatus != global::Garrimex.Asyncapi.Messages.UserspaceState.Types.DomainStatus.No) hash ^= DomainStatus.GetHashCode();
      if (DomainRecoveryEnabled != false) hash ^= DomainRecoveryEnabled.GetHashCode();
      if (DomainRecoveryHasToAccept != false) hash ^= DomainRecoveryHasToAccept.GetHashCode();
      if (domainRecoveryAdmin_ != null) hash ^= DomainRecoveryAdmin.GetHashCode();
      if (DomainRecoveryFingerprint.Length != 0) hash ^= DomainRecoveryFingerprint.GetHashCode();
      if (ElevatedSessionActive != false) hash ^= ElevatedSessionActive.GetHashCode();
      if (ElevatedSessionActiveUntil != 0L) hash ^= ElevatedSessionActiveUntil.GetHashCode();
      if (DomainPurchasedSeatCount != 0) hash ^= DomainPurchasedSeatCount.GetHashCode();
      if (DomainAssignedSeatCount != 0) hash ^= DomainAssignedSeatCount.GetHashCode();
      hash ^= domainPendingUserInvitation_.GetHashCode();
      if (CreditCardExpirationDate != 0L) hash ^= CreditCardExpirationDate.GetHashCode();
      if (FailedPaymentCount != 0) hash ^= FailedPaymentCount.GetHashCode();
      if (FailedPaymentAmount != 0D) hash ^= FailedPaymentAmount.GetHashCode();
      if (FailedPaymentCurrency.Length != 0) hash ^= FailedPaymentCurrency.GetHashCode();
      if (FailedPaymentCancellationDate != 0L) hash ^= FailedPaymentCancellationDate.GetHashCode();
      if (LoadingTresorList != false) hash ^= LoadingTresorList.GetHashCode();
      if (LoadingContactList != false) hash ^= LoadingContactList.GetHashCode();
      if (LoadingRecents != false) hash ^= LoadingRecents.GetHashCode();
      if (UnseenRecentsCount != 0) hash ^= UnseenRecentsCount.GetHashCode();
      hash ^= excludedRecentsAction_.GetHashCode();
      if (passwordCreator_ != null) hash ^= PasswordCreator.GetHashCode();
      if (PasswordCreationDate != 0L) hash ^= PasswordCreationDate.GetHashCode();
      if (CanChangePasswordWithCode != false) hash ^= CanChangePasswordWithCode.GetHashCode();
      hash ^= abTest_.GetHashCode();
      if (PromotionId.Length != 0) hash ^= PromotionId.GetHashCode();
      if (CanCreateDrmTresor != false) hash ^= CanCreateDrmTresor.GetHashCode();
      if (CanMoveOrDownloadFromTrash != 0) hash ^= CanMoveOrDownloadFromTrash.GetHashCode();
      hash ^= availableLiveLinkTrackingState_.GetHashCode();
      if (DefaultLiveLinkTrackingState != 0) hash ^= DefaultLiveLinkTrackingState.GetHashCode();
      // The result depends on every field, so an instance used as a dictionary key must not be
      // changed while it is stored.
      return hash;
    }

    /// <summary>
    /// JsonFormatter.ToDiagnosticString renders the message as JSON text for logs and debugging. It
    /// is not the wire format.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes the non-default fields in ascending field number. Each WriteRawTag emits the
    /// precomputed varint bytes of a tag, for example 18 for Email and 128, 1 for field 16. Library
    /// helpers such as ToByteArray size their buffer from CalculateSize, so any change here must be
    /// mirrored there.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // With NotLoggedIn skipped like every other default, a fully default instance writes zero
      // bytes.
      if (State != global::Garrimex.Asyncapi.Messages.UserspaceState.Types.State.NotLoggedIn) {
        // Tag 8 = (1 << 3) | 0. The enum follows as its int varint.
        output.WriteRawTag(8);
        output.WriteEnum((int) State);
      }
      if (Email.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(Email);
      }
      if (FirstName.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(FirstName);
      }
      if (LastName.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(LastName);
      }
      if (SubscriptionType != global::Garrimex.Asyncapi.Messages.UserspaceState.Types.SubscriptionType.Free) {
        output.WriteRawTag(40);
        output.WriteEnum((int) SubscriptionType);
      }
      if (UsedStorage != 0UL) {
        output.WriteRawTag(48);
        output.WriteUInt64(UsedStorage);
      }
      if (TrashStorage != 0UL) {
        output.WriteRawTag(56);
        output.WriteUInt64(TrashStorage);
      }
      if (MaximumStorage != 0UL) {
        output.WriteRawTag(64);
        output.WriteUInt64(MaximumStorage);
      }
      if (TresorCount != 0) {
        output.WriteRawTag(72);
        output.WriteUInt32(TresorCount);
      }
      if (MaximumTresorCount != 0) {
        output.WriteRawTag(80);
        output.WriteUInt32(MaximumTresorCount);
      }
      if (CanCreateTresor != 0) {
        output.WriteRawTag(88);
        output.WriteEnum((int) CanCreateTresor);
      }
      if (MaximumUploadFileSize != 0UL) {
        output.WriteRawTag(96);
        output.WriteUInt64(MaximumUploadFileSize);
      }
      if (CanCreatePasswordProtectedLink != false) {
        output.WriteRawTag(104);
        output.WriteBool(CanCreatePasswordProtectedLink);
      }
      if (CanCreateLiveLink != 0) {
        output.WriteRawTag(112);
        output.WriteEnum((int) CanCreateLiveLink);
      }
      if (MaximumPeriodicLiveLinkCreationLimit != 0UL) {
        output.WriteRawTag(120);
        output.WriteUInt64(MaximumPeriodicLiveLinkCreationLimit);
      }
      if (MaximumLiveLinkFileSize != 0UL) {
        // Tag 128 does not fit in 7 bits, so its varint is 0x80 (low 7 bits 0 with the
        // continuation bit set) followed by 0x01.
        output.WriteRawTag(128, 1);
        output.WriteUInt64(MaximumLiveLinkFileSize);
      }
      if (MaximumLiveLinkExpirationTime != 0) {
        output.WriteRawTag(136, 1);
        output.WriteUInt32(MaximumLiveLinkExpirationTime);
      }
      if (DefaultLiveLinkExpirationTime != 0) {
        output.WriteRawTag(144, 1);
        output.WriteUInt32(DefaultLiveLinkExpirationTime);
      }
      if (DefaultExpirationTimeToggleState != false) {
        output.WriteRawTag(152, 1);
        output.WriteBool(DefaultExpirationTimeToggleState);
      }
      if (CanModifyExpirationTimeToggle != false) {
        output.WriteRawTag(160, 1);
        output.WriteBool(CanModifyExpirationTimeToggle);
      }
      if (CanModifyExpirationTimeDays != false) {
        output.WriteRawTag(168, 1);
        output.WriteBool(CanModifyExpirationTimeDays);
      }
      if (MaximumLiveLinkOpenLimit != 0) {
        output.WriteRawTag(176, 1);
        output.WriteUInt32(MaximumLiveLinkOpenLimit);
      }
      if (DefaultLiveLinkOpenLimit != 0) {
        output.WriteRawTag(184, 1);
        output.WriteUInt32(DefaultLiveLinkOpenLimit);
      }
      if (DefaultOpenLimitToggleState != false) {
        output.WriteRawTag(192, 1);
        output.WriteBool(DefaultOpenLimitToggleState);
      }
      if (CanModifyOpenLimitToggle != false) {
        output.WriteRawTag(200, 1);
        output.WriteBool(CanModifyOpenLimitToggle);
      }
      if (CanModifyOpenLimitNumber != false) {
        output.WriteRawTag(208, 1);
        output.WriteBool(CanModifyOpenLimitNumber);
      }
      if (MaximumInvitationLinkInvitationLimit != 0UL) {
        output.WriteRawTag(216, 1);
        output.WriteUInt64(MaximumInvitationLinkInvitationLimit);
      }
      if (MaximumInvitationLinkExpirationTime != 0) {
        output.WriteRawTag(224, 1);
        output.WriteUInt32(MaximumInvitationLinkExpirationTime);
      }
      if (DefaultInvitationLinkInvitationLimit != 0UL) {
        output.WriteRawTag(232, 1);
        output.WriteUInt64(DefaultInvitationLinkInvitationLimit);
      }
      if (DefaultInvitationLinkExpirationTime != 0) {
        output.WriteRawTag(240, 1);
        output.WriteUInt32(DefaultInvitationLinkExpirationTime);
      }
      if (MaximumHistoryInterval != 0) {
        output.WriteRawTag(248, 1);
        output.WriteUInt32(MaximumHistoryInterval);
      }
      if (MaximumPreviousFileVersions != 0UL) {
        // Field 32: tag 256 encodes as 0x80, 0x02.
        output.WriteRawTag(128, 2);
        output.WriteUInt64(MaximumPreviousFileVersions);
      }
      if (CanSyncTresors != 0) {
        output.WriteRawTag(136, 2);
        output.WriteEnum((int) CanSyncTresors);
      }
      if (CanUseRememberMe != 0) {
        output.WriteRawTag(144, 2);
        output.WriteEnum((int) CanUseRememberMe);
      }
      if (LoggedInWithRememberMe != false) {
        output.WriteRawTag(152, 2);
        output.WriteBool(LoggedInWithRememberMe);
      }
      // Repeated fields are written at their field-number position. An empty list writes nothing,
      // and a message list writes tag 290, a length and the body for each entry.
      dataCenter_.WriteTo(output, _repeated_dataCenter_codec);
      gamificationCampaign_.WriteTo(output, _repeated_gamificationCampaign_codec);
      if (RestrictionState != global::Garrimex.Asyncapi.Messages.UserspaceState.Types.RestrictionState.Normal) {
        output.WriteRawTag(176, 2);
        output.WriteEnum((int) RestrictionState);
      }
      if (TresorSharingRestriction != global::Garrimex.Asyncapi.Messages.UserspaceState.Types.TresorSharingRestriction.NoRestriction) {
        output.WriteRawTag(184, 2);
        output.WriteEnum((int) TresorSharingRestriction);
      }
      if (DomainName.Length != 0) {
        output.WriteRawTag(194, 2);
        output.WriteString(DomainName);
      }
      if (DomainGroupName.Length != 0) {
        output.WriteRawTag(202, 2);
        output.WriteString(DomainGroupName);
      }
      if (domainOwner_ != null) {
        // Tag 338 = (42 << 3) | 2. Since 338 = 2 × 128 + 82, the bytes are 82 | 128 = 210, then 2.
        // WriteMessage puts the User's length in front of its bytes.
        output.WriteRawTag(210, 2);
        output.WriteMessage(DomainOwner);
      }
      if (domainInviter_ != null) {
        output.WriteRawTag(218, 2);
        output.WriteMessage(DomainInviter);
      }
      if (DomainIsOwner != false) {
        output.WriteRawTag(224, 2);
        output.WriteBool(DomainIsOwner);
      }
      if (DomainIsAdmin != false) {
        output.WriteRawTag(232, 2);
        output.WriteBool(DomainIsAdmin);
      }
      if (DomainIsRecoveryadmin != false) {
        output.WriteRawTag(240, 2);
        output.WriteBool(DomainIsRecoveryadmin);
      }
      if (DomainStatus != global::Garrimex.Asyncapi.Messages.UserspaceState.Types.DomainStatus.No) {
        output.WriteRawTag(248, 2);
        output.WriteEnum((int) DomainStatus);
      }
      if (DomainRecoveryEnabled != false) {
        output.WriteRawTag(128, 3);
        output.WriteBool(DomainRecoveryEnabled);
      }
      if (DomainRecoveryHasToAccept != false) {
        output.WriteRawTag(136, 3);
        output.WriteBool(DomainRecoveryHasToAccept);
      }
      if (domainRecoveryAdmin_ != null) {
        output.WriteRawTag(146, 3);
        output.WriteMessage(DomainRecoveryAdmin);
      }
      if (DomainRecoveryFingerprint.Length != 0) {
        output.WriteRawTag(154, 3);
        output.WriteString(DomainRecoveryFingerprint);
      }
      if (ElevatedSessionActive != false) {
        output.WriteRawTag(160, 3);
        output.WriteBool(ElevatedSessionActive);
      }
      if (ElevatedSessionActiveUntil != 0L) {
        output.WriteRawTag(168, 3);
        output.WriteInt64(ElevatedSessionActiveUntil);
      }
      if (DomainPurchasedSeatCount != 0) {
        output.WriteRawTag(176, 3);
        output.WriteUInt32(DomainPurchasedSeatCount);
      }
      if (DomainAssignedSeatCount != 0) {
        output.WriteRawTag(184, 3);
        output.WriteUInt32(DomainAssignedSeatCount);
      }
      // Each pending invitation string is written as its own tag-450 entry.
      domainPendingUserInvitation_.WriteTo(output, _repeated_domainPendingUserInvitation_codec);
      if (CreditCardExpirationDate != 0L) {
        output.WriteRawTag(200, 3);
        output.WriteInt64(CreditCardExpirationDate);
      }
      if (FailedPaymentCount != 0) {
        output.WriteRawTag(208, 3);
        output.WriteUInt32(FailedPaymentCount);
      }
      if (FailedPaymentAmount != 0D) {
        // Wire type 1 (fixed 64-bit): tag 473 = 3 × 128 + 89 gives the bytes 217, 3, followed by
        // exactly 8 bytes of the double.
        output.WriteRawTag(217, 3);
        output.WriteDouble(FailedPaymentAmount);
      }
      if (FailedPaymentCurrency.Length != 0) {
        output.WriteRawTag(226, 3);
        output.WriteString(FailedPaymentCurrency);
      }
      if (FailedPaymentCancellationDate != 0L) {
        output.WriteRawTag(232, 3);
        output.WriteInt64(FailedPaymentCancellationDate);
      }
      if (LoadingTresorList != false) {
        output.WriteRawTag(240, 3);
        output.WriteBool(LoadingTresorList);
      }
      if (LoadingContactList != false) {
        output.WriteRawTag(248, 3);
        output.WriteBool(LoadingContactList);
      }
      if (LoadingRecents != false) {
        output.WriteRawTag(128, 4);
        output.WriteBool(LoadingRecents);
      }
      if (UnseenRecentsCount != 0) {
        output.WriteRawTag(136, 4);
        output.WriteUInt32(UnseenRecentsCount);
      }
      // Packed form: one tag 530, one length, then every action's int as a varint. An empty list
      // writes nothing.
      excludedRecentsAction_.WriteTo(output, _repeated_excludedRecentsAction_codec);
      if (passwordCreator_ != null) {
        output.WriteRawTag(154, 4);
        output.WriteMessage(PasswordCreator);
      }
      if (PasswordCreationDate != 0L) {
        output.WriteRawTag(160, 4);
        output.WriteInt64(PasswordCreationDate);
      }
      if (CanChangePasswordWithCode != false) {
        output.WriteRawTag(168, 4);
        output.WriteBool(CanChangePasswordWithCode);
      }
      abTest_.WriteTo(output, _repeated_abTest_codec);
      if (PromotionId.Length != 0) {
        output.WriteRawTag(186, 4);
        output.WriteString(PromotionId);
      }
      if (CanCreateDrmTresor != false) {
        output.WriteRawTag(192, 4);
        output.WriteBool(CanCreateDrmTresor);
      }
      if (CanMoveOrDownloadFromTrash != 0) {
        output.WriteRawTag(200, 4);
        output.WriteEnum((int) CanMoveOrDownloadFromTrash);
      }
      // Packed like ExcludedRecentsAction, under tag 594.
      availableLiveLinkTrackingState_.WriteTo(output, _repeated_availableLiveLinkTrackingState_codec);
      if (DefaultLiveLinkTrackingState != 0) {
        // Tag 600 = (75 << 3) | 0 = 4 × 128 + 88, hence the bytes 216, 4.
        output.WriteRawTag(216, 4);
        output.WriteEnum((int) DefaultLiveLinkTrackingState);
      }
    }

    /// <summary>
    /// Returns the exact byte count WriteTo will produce by adding tag length plus value length for
    /// each non-default field. Tags for fields 1 to 15 take 1 byte and fields 16 to 75 take 2,
    /// which is why the constant changes from 1 to 2 after MaximumPeriodicLiveLinkCreationLimit.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (State != global::Garrimex.Asyncapi.Messages.UserspaceState.Types.State.NotLoggedIn) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) State);
      }
      if (Email.Length != 0) {
        // For Email = "a@b", ComputeStringSize returns 1 length byte plus 3 UTF-8 bytes = 4, so
        // this adds 1 + 4 = 5.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Email);
      }
      if (FirstName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(FirstName);
      }
      if (LastName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(LastName);
      }
      if (SubscriptionType != global::Garrimex.Asyncapi.Messages.UserspaceState.Types.SubscriptionType.Free) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) SubscriptionType);
      }
      if (UsedStorage != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(UsedStorage);
      }
      if (TrashStorage != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(TrashStorage);
      }
      if (MaximumStorage != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(MaximumStorage);
      }
      if (TresorCount != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(TresorCount);
      }
      if (MaximumTresorCount != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(MaximumTresorCount);
      }
      if (CanCreateTresor != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) CanCreateTresor);
      }
      if (MaximumUploadFileSize != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(MaximumUploadFileSize);
      }
      if (CanCreatePasswordProtectedLink != false) {
        // A bool is always one varint byte, so no helper is called: 1 tag byte + 1 value byte.
        size += 1 + 1;
      }
      if (CanCreateLiveLink != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) CanCreateLiveLink);
      }
      if (MaximumPeriodicLiveLinkCreationLimit != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(MaximumPeriodicLiveLinkCreationLimit);
      }
      if (MaximumLiveLinkFileSize != 0UL) {
        // Same as for the one-byte-tag fields, but with field 16's 2-byte tag.
        size += 2 + pb::CodedOutputStream.ComputeUInt64Size(MaximumLiveLinkFileSize);
      }
      if (MaximumLiveLinkExpirationTime != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(MaximumLiveLinkExpirationTime);
      }
      if (DefaultLiveLinkExpirationTime != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(DefaultLiveLinkExpirationTime);
      }
      if (DefaultExpirationTimeToggleState != false) {
        size += 2 + 1;
      }
      if (CanModifyExpirationTimeToggle != false) {
        size += 2 + 1;
      }
      if (CanModifyExpirationTimeDays != false) {
        size += 2 + 1;
      }
      if (MaximumLiveLinkOpenLimit != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(MaximumLiveLinkOpenLimit);
      }
      if (DefaultLiveLinkOpenLimit != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(DefaultLiveLinkOpenLimit);
      }
      if (DefaultOpenLimitToggleState != false) {
        size += 2 + 1;
      }
      if (CanModifyOpenLimitToggle != false) {
        size += 2 + 1;
      }
      if (CanModifyOpenLimitNumber != false) {
        size += 2 + 1;
      }
      if (MaximumInvitationLinkInvitationLimit != 0UL) {
        size += 2 + pb::CodedOutputStream.ComputeUInt64Size(MaximumInvitationLinkInvitationLimit);
      }
      if (MaximumInvitationLinkExpirationTime != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(MaximumInvitationLinkExpirationTime);
      }
      if (DefaultInvitationLinkInvitationLimit != 0UL) {
        size += 2 + pb::CodedOutputStream.ComputeUInt64Size(DefaultInvitationLinkInvitationLimit);
      }
      if (DefaultInvitationLinkExpirationTime != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(DefaultInvitationLinkExpirationTime);
      }
      if (MaximumHistoryInterval != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(MaximumHistoryInterval);
      }
      if (MaximumPreviousFileVersions != 0UL) {
        size += 2 + pb::CodedOutputStream.ComputeUInt64Size(MaximumPreviousFileVersions);
      }
      if (CanSyncTresors != 0) {
        size += 2 + pb::CodedOutputStream.ComputeEnumSize((int) CanSyncTresors);
      }
      if (CanUseRememberMe != 0) {
        size += 2 + pb::CodedOutputStream.ComputeEnumSize((int) CanUseRememberMe);
      }
      if (LoggedInWithRememberMe != false) {
        size += 2 + 1;
      }
      // The list adds its own tags and length prefixes. Each DataCenter entry costs 2 tag bytes,
      // its length varint and its body.
      size += dataCenter_.CalculateSize(_repeated_dataCenter_codec);
      size += gamificationCampaign_.CalculateSize(_repeated_gamificationCampaign_codec);
      if (RestrictionState != global::Garrimex.Asyncapi.Messages.UserspaceState.Types.RestrictionState.Normal) {
        size += 2 + pb::CodedOutputStream.ComputeEnumSize((int) RestrictionState);
      }
      if (TresorSharingRestriction != global::Garrimex.Asyncapi.Messages.UserspaceState.Types.TresorSharingRestriction.NoRestriction) {
        size += 2 + pb::CodedOutputStream.ComputeEnumSize((int) TresorSharingRestriction);
      }
      if (DomainName.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(DomainName);
      }
      if (DomainGroupName.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(DomainGroupName);
      }
      if (domainOwner_ != null) {
        // ComputeMessageSize includes the User's own length prefix, matching what WriteMessage
        // emits.
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(DomainOwner);
      }
      if (domainInviter_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(DomainInviter);
      }
      if (DomainIsOwner != false) {
        size += 2 + 1;
      }
      if (DomainIsAdmin != false) {
        size += 2 + 1;
      }
      if (DomainIsRecoveryadmin != false) {
        size += 2 + 1;
      }
      if (DomainStatus != global::Garrimex.Asyncapi.Messages.UserspaceState.Types.DomainStatus.No) {
        size += 2 + pb::CodedOutputStream.ComputeEnumSize((int) DomainStatus);
      }
      if (DomainRecoveryEnabled != false) {
        size += 2 + 1;
      }
      if (DomainRecoveryHasToAccept != false) {
        size += 2 + 1;
      }
      if (domainRecoveryAdmin_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(DomainRecoveryAdmin);
      }
      if (DomainRecoveryFingerprint.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(DomainRecoveryFingerprint);
      }
      if (ElevatedSessionActive != false) {
        size += 2 + 1;
      }
      if (ElevatedSessionActiveUntil != 0L) {
        size += 2 + pb::CodedOutputStream.ComputeInt64Size(ElevatedSessionActiveUntil);
      }
      if (DomainPurchasedSeatCount != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(DomainPurchasedSeatCount);
      }
      if (DomainAssignedSeatCount != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(DomainAssignedSeatCount);
      }
      size += domainPendingUserInvitation_.CalculateSize(_repeated_domainPendingUserInvitation_codec);
      if (CreditCardExpirationDate != 0L) {
        size += 2 + pb::CodedOutputStream.ComputeInt64Size(CreditCardExpirationDate);
      }
      if (FailedPaymentCount != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(FailedPaymentCount);
      }
      if (FailedPaymentAmount != 0D) {
        // Double: 2 tag bytes plus 8 fixed value bytes, whatever the value.
        size += 2 + 8;
      }
      if (FailedPaymentCurrency.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(FailedPaymentCurrency);
      }
      if (FailedPaymentCancellationDate != 0L) {
        size += 2 + pb::CodedOutputStream.ComputeInt64Size(FailedPaymentCancellationDate);
      }
      if (LoadingTresorList != false) {
        size += 2 + 1;
      }
      if (LoadingContactList != false) {
        size += 2 + 1;
      }
      if (LoadingRecents != false) {
        size += 2 + 1;
      }
      if (UnseenRecentsCount != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(UnseenRecentsCount);
      }
      // Packed enum list: one tag, one length varint and the varints of all entries, or 0 when the
      // list is empty.
      size += excludedRecentsAction_.CalculateSize(_repeated_excludedRecentsAction_codec);
      if (passwordCreator_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(PasswordCreator);
      }
      if (PasswordCreationDate != 0L) {
        size += 2 + pb::CodedOutputStream.ComputeInt64Size(PasswordCreationDate);
      }
      if (CanChangePasswordWithCode != false) {
        size += 2 + 1;
      }
      size += abTest_.CalculateSize(_repeated_abTest_codec);
      if (PromotionId.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(PromotionId);
      }
      if (CanCreateDrmTresor != false) {
        size += 2 + 1;
      }
      if (CanMoveOrDownloadFromTrash != 0) {
        size += 2 + pb::CodedOutputStream.ComputeEnumSize((int) CanMoveOrDownloadFromTrash);
      }
      size += availableLiveLinkTrackingState_.CalculateSize(_repeated_availableLiveLinkTrackingState_codec);
      if (DefaultLiveLinkTrackingState != 0) {
        size += 2 + pb::CodedOutputStream.ComputeEnumSize((int) DefaultLiveLinkTrackingState);
      }
      // For a default instance this stays 0, matching the empty output of WriteTo.
      return size;
    }

    /// <summary>
    /// Merges another instance into this one. A non-default scalar or string in other overwrites
    /// the field here, a default one leaves it untouched, repeated fields are appended, and present
    /// User sub-messages are merged recursively. Because defaults are skipped, a merge cannot reset
    /// a field: merging LoadingTresorList = false leaves a true value in place.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(UserspaceState other) {
      // A null source does nothing instead of throwing.
      if (other == null) {
        return;
      }
      // A source reporting NotLoggedIn cannot move this instance back to NotLoggedIn through a
      // merge, because value 0 is never copied.
      if (other.State != global::Garrimex.Asyncapi.Messages.UserspaceState.Types.State.NotLoggedIn) {
        State = other.State;
      }
      if (other.Email.Length != 0) {
        Email = other.Email;
      }
      if (other.FirstName.Length != 0) {
        FirstName = other.FirstName;
      }
      if (other.LastName.Length != 0) {
        LastName = other.LastName;
      }
      if (other.SubscriptionType != global::Garrimex.Asyncapi.Messages.UserspaceState.Types.SubscriptionType.Free) {
        SubscriptionType = other.SubscriptionType;
      }
      if (other.UsedStorage != 0UL) {
        UsedStorage = other.UsedStorage;
      }
      if (other.TrashStorage != 0UL) {
        TrashStorage = other.TrashStorage;
      }
      if (other.MaximumStorage != 0UL) {
        MaximumStorage = other.MaximumStorage;
      }
      if (other.TresorCount != 0) {
        TresorCount = other.TresorCount;
      }
      if (other.MaximumTresorCount != 0) {
        MaximumTresorCount = other.MaximumTresorCount;
      }
      if (other.CanCreateTresor != 0) {
        CanCreateTresor = other.CanCreateTresor;
      }
      if (other.MaximumUploadFileSize != 0UL) {
        MaximumUploadFileSize = other.MaximumUploadFileSize;
      }
      if (other.CanCreatePasswordProtectedLink != false) {
        CanCreatePasswordProtectedLink = other.CanCreatePasswordProtectedLink;
      }
      if (other.CanCreateLiveLink != 0) {
        CanCreateLiveLink = other.CanCreateLiveLink;
      }
      if (other.MaximumPeriodicLiveLinkCreationLimit != 0UL) {
        MaximumPeriodicLiveLinkCreationLimit = other.MaximumPeriodicLiveLinkCreationLimit;
      }
      if (other.MaximumLiveLinkFileSize != 0UL) {
        MaximumLiveLinkFileSize = other.MaximumLiveLinkFileSize;
      }
      if (other.MaximumLiveLinkExpirationTime != 0) {
        MaximumLiveLinkExpirationTime = other.MaximumLiveLinkExpirationTime;
      }
      if (other.DefaultLiveLinkExpirationTime != 0) {
        DefaultLiveLinkExpirationTime = other.DefaultLiveLinkExpirationTime;
      }
      if (other.DefaultExpirationTimeToggleState != false) {
        DefaultExpirationTimeToggleState = other.DefaultExpirationTimeToggleState;
      }
      if (other.CanModifyExpirationTimeToggle != false) {
        CanModifyExpirationTimeToggle = other.CanModifyExpirationTimeToggle;
      }
      if (other.CanModifyExpirationTimeDays != false) {
        CanModifyExpirationTimeDays = other.CanModifyExpirationTimeDays;
      }
      if (other.MaximumLiveLinkOpenLimit != 0) {
        MaximumLiveLinkOpenLimit = other.MaximumLiveLinkOpenLimit;
      }
      if (other.DefaultLiveLinkOpenLimit != 0) {
        DefaultLiveLinkOpenLimit = other.DefaultLiveLinkOpenLimit;
      }
      if (other.DefaultOpenLimitToggleState != false) {
        DefaultOpenLimitToggleState = other.DefaultOpenLimitToggleState;
      }
      if (other.CanModifyOpenLimitToggle != false) {
        CanModifyOpenLimitToggle = other.CanModifyOpenLimitToggle;
      }
      if (other.CanModifyOpenLimitNumber != false) {
        CanModifyOpenLimitNumber = other.CanModifyOpenLimitNumber;
      }
      if (other.MaximumInvitationLinkInvitationLimit != 0UL) {
        MaximumInvitationLinkInvitationLimit = other.MaximumInvitationLinkInvitationLimit;
      }
      if (other.MaximumInvitationLinkExpirationTime != 0) {
        MaximumInvitationLinkExpirationTime = other.MaximumInvitationLinkExpirationTime;
      }
      if (other.DefaultInvitationLinkInvitationLimit != 0UL) {
        DefaultInvitationLinkInvitationLimit = other.DefaultInvitationLinkInvitationLimit;
      }
      if (other.DefaultInvitationLinkExpirationTime != 0) {
        DefaultInvitationLinkExpirationTime = other.DefaultInvitationLinkExpirationTime;
      }
      if (other.MaximumHistoryInterval != 0) {
        MaximumHistoryInterval = other.MaximumHistoryInterval;
      }
      if (other.MaximumPreviousFileVersions != 0UL) {
        MaximumPreviousFileVersions = other.MaximumPreviousFileVersions;
      }
      if (other.CanSyncTresors != 0) {
        CanSyncTresors = other.CanSyncTresors;
      }
      if (other.CanUseRememberMe != 0) {
        CanUseRememberMe = other.CanUseRememberMe;
      }
      if (other.LoggedInWithRememberMe != false) {
        LoggedInWithRememberMe = other.LoggedInWithRememberMe;
      }
      // Add appends, so merging the same source twice doubles its DataCenter entries. Nothing
      // removes duplicates.
      dataCenter_.Add(other.dataCenter_);
      gamificationCampaign_.Add(other.gamificationCampaign_);
      if (other.RestrictionState != global::Garrimex.Asyncapi.Messages.UserspaceState.Types.RestrictionState.Normal) {
        RestrictionState = other.RestrictionState;
      }
      if (other.TresorSharingRestriction != global::Garrimex.Asyncapi.Messages.UserspaceState.Types.TresorSharingRestriction.NoRestriction) {
        TresorSharingRestriction = other.TresorSharingRestriction;
      }
      if (other.DomainName.Length != 0) {
        DomainName = other.DomainName;
      }
      if (other.DomainGroupName.Length != 0) {
        DomainGroupName = other.DomainGroupName;
      }
      // When the target has no owner yet, an empty User is created first so MergeFrom has
      // somewhere to copy into. When it already has one, other.DomainOwner's fields are merged
      // into the existing object rather than replacing it.
      if (other.domainOwner_ != null) {
        if (domainOwner_ == null) {
          domainOwner_ = new global::Garrimex.Asyncapi.Messages.User();
        }
        DomainOwner.MergeFrom(other.DomainOwner);
      }
      if (other.domainInviter_ != null) {
        if (domainInviter_ == null) {
          domainInviter_ = new global::Garrimex.Asyncapi.Messages.User();
        }
        DomainInviter.MergeFrom(other.DomainInviter);
      }
      if (other.DomainIsOwner != false) {
        DomainIsOwner = other.DomainIsOwner;
      }
      if (other.DomainIsAdmin != false) {
        DomainIsAdmin = other.DomainIsAdmin;
      }
      if (other.DomainIsRecoveryadmin != false) {
        DomainIsRecoveryadmin = other.DomainIsRecoveryadmin;
      }
      if (other.DomainStatus != global::Garrimex.Asyncapi.Messages.UserspaceState.Types.DomainStatus.No) {
        DomainStatus = other.DomainStatus;
      }
      if (other.DomainRecoveryEnabled != false) {
        DomainRecoveryEnabled = other.DomainRecoveryEnabled;
      }
      if (other.DomainRecoveryHasToAccept != false) {
        DomainRecoveryHasToAccept = other.DomainRecoveryHasToAccept;
      }
      if (other.domainRecoveryAdmin_ != null) {
        if (domainRecoveryAdmin_ == null) {
          domainRecoveryAdmin_ = new global::Garrimex.Asyncapi.Messages.User();
        }
        DomainRecoveryAdmin.MergeFrom(other.DomainRecoveryAdmin);
      }
      if (other.DomainRecoveryFingerprint.Length != 0) {
        DomainRecoveryFingerprint = other.DomainRecoveryFingerprint;
      }
      if (other.ElevatedSessionActive != false) {
        ElevatedSessionActive = other.ElevatedSessionActive;
      }
      if (other.ElevatedSessionActiveUntil != 0L) {
        ElevatedSessionActiveUntil = other.ElevatedSessionActiveUntil;
      }
      if (other.DomainPurchasedSeatCount != 0) {
        DomainPurchasedSeatCount = other.DomainPurchasedSeatCount;
      }
      if (other.DomainAssignedSeatCount != 0) {
        DomainAssignedSeatCount = other.DomainAssignedSeatCount;
      }
      // Appends pending invitations and keeps duplicates.
      domainPendingUserInvitation_.Add(other.domainPendingUserInvitation_);
      if (other.CreditCardExpirationDate != 0L) {
        CreditCardExpirationDate = other.CreditCardExpirationDate;
      }
      if (other.FailedPaymentCount != 0) {
        FailedPaymentCount = other.FailedPaymentCount;
      }
      if (other.FailedPaymentAmount != 0D) {
        FailedPaymentAmount = other.FailedPaymentAmount;
      }
      if (other.FailedPaymentCurrency.Length != 0) {
        FailedPaymentCurrency = other.FailedPaymentCurrency;
      }
      if (other.FailedPaymentCancellationDate != 0L) {
        FailedPaymentCancellationDate = other.FailedPaymentCancellationDate;
      }
      if (other.LoadingTresorList != false) {
        LoadingTresorList = other.LoadingTresorList;
      }
      if (other.LoadingContactList != false) {
        LoadingContactList = other.LoadingContactList;
      }
      if (other.LoadingRecents != false) {
        LoadingRecents = other.LoadingRecents;
      }
      if (other.UnseenRecentsCount != 0) {
        UnseenRecentsCount = other.UnseenRecentsCount;
      }
      // Actions are appended after the existing ones, keeping their order.
      excludedRecentsAction_.Add(other.excludedRecentsAction_);
      if (other.passwordCreator_ != null) {
        if (passwordCreator_ == null) {
          passwordCreator_ = new global::Garrimex.Asyncapi.Messages.User();
        }
        PasswordCreator.MergeFrom(other.PasswordCreator);
      }
      if (other.PasswordCreationDate != 0L) {
        PasswordCreationDate = other.PasswordCreationDate;
      }
      if (other.CanChangePasswordWithCode != false) {
        CanChangePasswordWithCode = other.CanChangePasswordWithCode;
      }
      // ABTest entries are appended, not matched by Key. Two entries with the same Key can
      // therefore end up side by side.
      abTest_.Add(other.abTest_);
      if (other.PromotionId.Length != 0) {
        PromotionId = other.PromotionId;
      }
      if (other.CanCreateDrmTresor != false) {
        CanCreateDrmTresor = other.CanCreateDrmTresor;
      }
      if (other.CanMoveOrDownloadFromTrash != 0) {
        CanMoveOrDownloadFromTrash = other.CanMoveOrDownloadFromTrash;
      }
      availableLiveLinkTrackingState_.Add(other.availableLiveLinkTrackingState_);
      if (other.DefaultLiveLinkTrackingState != 0) {
        DefaultLiveLinkTrackingState = other.DefaultLiveLinkTrackingState;
      }
    }

    /// <summary>
    /// Reads fields from the stream into this instance until ReadTag returns 0, which marks the end
    /// of the input or of the current length limit. For repeated occurrences, a scalar keeps its
    /// last value, repeated entries accumulate and User sub-messages merge. Tags without a case
    /// reach the default branch and are dropped rather than kept.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns the decoded tag value (field number << 3 | wire type), not the raw bytes.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // SkipLastField uses the wire type of the last tag to know how much to skip. The
            // skipped data does not come back out of WriteTo.
            input.SkipLastField();
            break;
          case 8: {
            // Enums are assigned to the backing field with a cast, so any int read is stored as it
            // is, even one with no named member.
            state_ = (global::Garrimex.Asyncapi.Messages.UserspaceState.Types.State) input.ReadEnum();
            break;
          }
          case 18: {
            // Strings go through the setter. A later tag-18 entry replaces an earlier one.
            Email = input.ReadString();
            break;
          }
          case 26: {
            FirstName = input.ReadString();
            break;
          }
          case 34: {
            LastName = input.ReadString();
            break;
          }
          case 40: {
            subscriptionType_ = (global::Garrimex.Asyncapi.Messages.UserspaceState.Types.SubscriptionType) input.ReadEnum();
            break;
          }
          case 48: {
            UsedStorage = input.ReadUInt64();
            break;
          }
          case 56: {
            TrashStorage = input.ReadUInt64();
            break;
          }
          case 64: {
            MaximumStorage = input.ReadUInt64();
            break;
          }
          case 72: {
            TresorCount = input.ReadUInt32();
            break;
          }
          case 80: {
            MaximumTresorCount = input.ReadUInt32();
            break;
          }
          case 88: {
            canCreateTresor_ = (global::Garrimex.Asyncapi.Messages.Error.Types.ErrorCode) input.ReadEnum();
            break;
          }
          case 96: {
            MaximumUploadFileSize = input.ReadUInt64();
            break;
          }
          case 104: {
            CanCreatePasswordProtectedLink = input.ReadBool();
            break;
          }
          case 112: {
            canCreateLiveLink_ = (global::Garrimex.Asyncapi.Messages.Error.Types.ErrorCode) input.ReadEnum();
            break;
          }
          case 120: {
            MaximumPeriodicLiveLinkCreationLimit = input.ReadUInt64();
            break;
          }
          // Field 16 arrives here as the decoded value 128, even though WriteTo wrote it as the
          // two bytes 128, 1.
          case 128: {
            MaximumLiveLinkFileSize = input.ReadUInt64();
            break;
          }
          case 136: {
            MaximumLiveLinkExpirationTime = input.ReadUInt32();
            break;
          }
          case 144: {
            DefaultLiveLinkExpirationTime = input.ReadUInt32();
            break;
          }
          case 152: {
            DefaultExpirationTimeToggleState = input.ReadBool();
            break;
          }
          case 160: {
            CanModifyExpirationTimeToggle = input.ReadBool();
            break;
          }
          case 168: {
            CanModifyExpirationTimeDays = input.ReadBool();
            break;
          }
          case 176: {
            MaximumLiveLinkOpenLimit = input.ReadUInt32();
            break;
          }
          case 184: {
            DefaultLiveLinkOpenLimit = input.ReadUInt32();
            break;
          }
          case 192: {
            DefaultOpenLimitToggleState = input.ReadBool();
            break;
          }
          case 200: {
            CanModifyOpenLimitToggle = input.ReadBool();
            break;
          }
          case 208: {
            CanModifyOpenLimitNumber = input.ReadBool();
            break;
          }
          case 216: {
            MaximumInvitationLinkInvitationLimit = input.ReadUInt64();
            break;
          }
          case 224: {
            MaximumInvitationLinkExpirationTime = input.ReadUInt32();
            break;
          }
          case 232: {
            DefaultInvitationLinkInvitationLimit = input.ReadUInt64();
            break;
          }
          case 240: {
            DefaultInvitationLinkExpirationTime = input.ReadUInt32();
            break;
          }
          case 248: {
            MaximumHistoryInterval = input.ReadUInt32();
            break;
          }
          // Field 32's tag decodes to 256, the first value above one byte's worth of field
          // numbers.
          case 256: {
            MaximumPreviousFileVersions = input.ReadUInt64();
            break;
          }
          case 264: {
            canSyncTresors_ = (global::Garrimex.Asyncapi.Messages.Error.Types.ErrorCode) input.ReadEnum();
            break;
          }
          case 272: {
            canUseRememberMe_ = (global::Garrimex.Asyncapi.Messages.Error.Types.ErrorCode) input.ReadEnum();
            break;
          }
          case 280: {
            LoggedInWithRememberMe = input.ReadBool();
            break;
          }
          // AddEntriesFrom reads one DataCenter for this tag occurrence through the codec's parser
          // and appends it.
          case 290: {
            dataCenter_.AddEntriesFrom(input, _repeated_dataCenter_codec);
            break;
          }
          case 298: {
            gamificationCampaign_.AddEntriesFrom(input, _repeated_gamificationCampaign_codec);
            break;
          }
          case 304: {
            restrictionState_ = (global::Garrimex.Asyncapi.Messages.UserspaceState.Types.RestrictionState) input.ReadEnum();
            break;
          }
          case 312: {
            tresorSharingRestriction_ = (global::Garrimex.Asyncapi.Messages.UserspaceState.Types.TresorSharingRestriction) input.ReadEnum();
            break;
          }
          case 322: {
            DomainName = input.ReadString();
            break;
          }
          case 330: {
            DomainGroupName = input.ReadString();
            break;
          }
          case 338: {
            // Creates the owner lazily on first occurrence. A second tag-338 entry merges into the
            // same object instead of replacing it.
            if (domainOwner_ == null) {
              domainOwner_ = new global::Garrimex.Asyncapi.Messages.User();
            }
            // ReadMessage reads the length prefix and limits parsing to that many bytes while User
            // fills itself.
            input.ReadMessage(domainOwner_);
            break;
          }
          case 346: {
            if (domainInviter_ == null) {
              domainInviter_ = new global::Garrimex.Asyncapi.Messages.User();
            }
            input.ReadMessage(domainInviter_);
            break;
          }
          case 352: {
            DomainIsOwner = input.ReadBool();
            break;
          }
          case 360: {
            DomainIsAdmin = input.ReadBool();
            break;
          }
          case 368: {
            DomainIsRecoveryadmin = input.ReadBool();
            break;
          }
          case 376: {
            domainStatus_ = (global::Garrimex.Asyncapi.Messages.UserspaceState.Types.DomainStatus) input.ReadEnum();
            break;
          }
          case 384: {
            DomainRecoveryEnabled = input.ReadBool();
            break;
          }
          case 392: {
            DomainRecoveryHasToAccept = input.ReadBool();
            break;
          }
          case 402: {
            if (domainRecoveryAdmin_ == null) {
              domainRecoveryAdmin_ = new global::Garrimex.Asyncapi.Messages.User();
            }
            input.ReadMessage(domainRecoveryAdmin_);
            break;
          }
          case 410: {
            DomainRecoveryFingerprint = input.ReadString();
            break;
          }
          case 416: {
            ElevatedSessionActive = input.ReadBool();
            break;
          }
          case 424: {
            ElevatedSessionActiveUntil = input.ReadInt64();
            break;
          }
          case 432: {
            DomainPurchasedSeatCount = input.ReadUInt32();
            break;
          }
          case 440: {
            DomainAssignedSeatCount = input.ReadUInt32();
            break;
          }
          case 450: {
            domainPendingUserInvitation_.AddEntriesFrom(input, _repeated_domainPendingUserInvitation_codec);
            break;
          }
          case 456: {
            CreditCardExpirationDate = input.ReadInt64();
            break;
          }
          case 464: {
            FailedPaymentCount = input.ReadUInt32();
            break;
          }
          // 473 carries wire type 1. A double sent under any other wire type has a different tag
          // and falls to the default branch.
          case 473: {
            FailedPaymentAmount = input.ReadDouble();
            break;
          }
          case 482: {
            FailedPaymentCurrency = input.ReadString();
            break;
          }
          case 488: {
            FailedPaymentCancellationDate = input.ReadInt64();
            break;
          }
          case 496: {
            LoadingTresorList = input.ReadBool();
            break;
          }
          case 504: {
            LoadingContactList = input.ReadBool();
            break;
          }
          case 512: {
            LoadingRecents = input.ReadBool();
            break;
          }
          case 520: {
            UnseenRecentsCount = input.ReadUInt32();
            break;
          }
          // Both tags lead here: 530 for the packed encoding and 528 for one value per tag.
          // AddEntriesFrom tells them apart by the wire type in the current tag.
          case 530:
          case 528: {
            excludedRecentsAction_.AddEntriesFrom(input, _repeated_excludedRecentsAction_codec);
            break;
          }
          case 538: {
            if (passwordCreator_ == null) {
              passwordCreator_ = new global::Garrimex.Asyncapi.Messages.User();
            }
            input.ReadMessage(passwordCreator_);
            break;
          }
          case 544: {
            PasswordCreationDate = input.ReadInt64();
            break;
          }
          case 552: {
            CanChangePasswordWithCode = input.ReadBool();
            break;
          }
          case 562: {
            abTest_.AddEntriesFrom(input, _repeated_abTest_codec);
            break;
          }
          case 570: {
            PromotionId = input.ReadString();
            break;
          }
          case 576: {
            CanCreateDrmTresor = input.ReadBool();
            break;
          }
          case 584: {
            canMoveOrDownloadFromTrash_ = (global::Garrimex.Asyncapi.Messages.Error.Types.ErrorCode) input.ReadEnum();
            break;
          }
          // Same packed and unpacked pairing for field 74: 594 and 592.
          case 594:
          case 592: {
            availableLiveLinkTrackingState_.AddEntriesFrom(input, _repeated_availableLiveLinkTrackingState_codec);
            break;
          }
          // Direct enum assignment, as for the other enum fields.
          case 600: {
            defaultLiveLinkTrackingState_ = (global::Garrimex.Asyncapi.Messages.LiveLinkState.Types.TrackingState) input.ReadEnum();
            break;
          }
        }
      }
    }

    #region Nested types
    /// <summary>Container for nested types declared in the UserspaceState message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static class Types {
      /// <summary>
      ///Current state of the userspace
      /// </summary>
      public enum State {
        /// <summary>
        ///User is not logged in
        /// </summary>
        [pbr::OriginalName("NotLoggedIn")] NotLoggedIn = 0,
        /// <summary>
        ///User is in the process of logging in
        /// </summary>
        [pbr::OriginalName("LoggingIn")] LoggingIn = 1,
        /// <summary>
        ///Waiting for email verification
        /// </summary>
        [pbr::OriginalName("WaitingForEmailVerification")] WaitingForEmailVerification = 2,
        /// <summary>
        ///User is logged in
        /// </summary>
        [pbr::OriginalName("LoggedIn")] LoggedIn = 3,
        /// <summary>
        ///User is in the process of logging out
        /// </summary>
        [pbr::OriginalName("LoggingOut")] LoggingOut = 4,
      }

      /// <summary>
      ///All the types of subscriptions
      /// </summary>
      public enum SubscriptionType {
        /// <summary>
        ///Free user
        /// </summary>
        [pbr::OriginalName("Free")] Free = 0,
        /// <summary>
        ///Pro user
        /// </summary>
        [pbr::OriginalName("Pro")] Pro = 1,
        /// <summary>
        ///Business user
        /// </summary>
        [pbr::OriginalName("Business")] Business = 2,
      }

      /// <summary>
      ///Restriction of sharing
      /// </summary>
      public enum TresorSharingRestriction {
        /// <summary>
        ///Can share to any user
        /// </summary>
        [pbr::OriginalName("NoRestriction")] NoRestriction = 0,
        /// <summary>
        ///Can sahre only to domain users
        /// </summary>
        [pbr::OriginalName("DomainOnly")] DomainOnly = 1,
        /// <summary>
        ///Restricted sharing
        /// </summary>
        [pbr::OriginalName("Restricted")] Restricted = 2,
      }

      ///<summary>
      /// User Datacenter message
      ///</summary>
      public sealed class DataCenter : pb::IMessage<DataCenter> {
        /// <summary>
        /// Parser for DataCenter entries, used by _repeated_dataCenter_codec to read each element
        /// of the outer list.
        /// </summary>
        private static readonly pb::MessageParser<DataCenter> _parser = new pb::MessageParser<DataCenter>(() => new DataCenter());
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<DataCenter> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
          // First nested message of UserspaceState in the descriptor (index 0). The index must
          // match the declaration order of the nested messages.
          get { return global::Garrimex.Asyncapi.Messages.UserspaceState.Descriptor.NestedTypes[0]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        #region Nested types
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static class Types {
          /// <summary>
          /// NotAllowed (value 0) is the default status and is never written.
          /// </summary>
          public enum DataCenterStatus {
            [pbr::OriginalName("NotAllowed")] NotAllowed = 0,
            [pbr::OriginalName("Allowed")] Allowed = 1,
            [pbr::OriginalName("DefaultAllowed")] DefaultAllowed = 2,
          }

        }
        #endregion

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public DataCenter() {
        }

        /// <summary>
        /// All three fields are immutable values, so copying them field by field is already a full
        /// copy.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public DataCenter(DataCenter other) : this() {
          datacenterId_ = other.datacenterId_;
          name_ = other.name_;
          status_ = other.status_;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public DataCenter Clone() {
          return new DataCenter(this);
        }

        /// <summary>Field number for the "datacenterId" field.</summary>
        public const int DatacenterIdFieldNumber = 1;
        /// <summary>
        /// A non-null string where empty means unset, under tag (1 &lt;&lt; 3) | 2 = 10.
        /// </summary>
        private string datacenterId_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string DatacenterId {
          get { return datacenterId_; }
          set {
            datacenterId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "name" field.</summary>
        public const int NameFieldNumber = 2;
        private string name_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string Name {
          get { return name_; }
          set {
            name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "status" field.</summary>
        public const int StatusFieldNumber = 3;
        /// <summary>
        /// Defaults to NotAllowed. A parsed entry without a status field therefore reads as
        /// NotAllowed.
        /// </summary>
        private global::Garrimex.Asyncapi.Messages.UserspaceState.Types.DataCenter.Types.DataCenterStatus status_ = global::Garrimex.Asyncapi.Messages.UserspaceState.Types.DataCenter.Types.DataCenterStatus.NotAllowed;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::Garrimex.Asyncapi.Messages.UserspaceState.Types.DataCenter.Types.DataCenterStatus Status {
          get { return status_; }
          set {
            status_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
          return Equals(other as DataCenter);
        }

        /// <summary>
        /// Compares id, name and status ordinally. Two entries with the same id but different names
        /// are not equal.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(DataCenter other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          if (DatacenterId != other.DatacenterId) return false;
          if (Name != other.Name) return false;
          if (Status != other.Status) return false;
          return true;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
          // Uses the same XOR-of-non-defaults scheme as the outer GetHashCode.
          int hash = 1;
          if (DatacenterId.Length != 0) hash ^= DatacenterId.GetHashCode();
          if (Name.Length != 0) hash ^= Name.GetHashCode();
          if (Status != global::Garrimex.Asyncapi.Messages.UserspaceState.Types.DataCenter.Types.DataCenterStatus.NotAllowed) hash ^= Status.GetHashCode();
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        /// <summary>
        /// Tags: id (1 &lt;&lt; 3) | 2 = 10, name (2 &lt;&lt; 3) | 2 = 18, status (3 &lt;&lt; 3) |
        /// 0 = 24. Each is written only when not default.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
          if (DatacenterId.Length != 0) {
            output.WriteRawTag(10);
            output.WriteString(DatacenterId);
          }
          if (Name.Length != 0) {
            output.WriteRawTag(18);
            output.WriteString(Name);
          }
          if (Status != global::Garrimex.Asyncapi.Messages.UserspaceState.Types.DataCenter.Types.DataCenterStatus.NotAllowed) {
            output.WriteRawTag(24);
            output.WriteEnum((int) Status);
          }
        }

        /// <summary>
        /// Every tag here fits in one byte, hence the constant 1.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
          int size = 0;
          if (DatacenterId.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(DatacenterId);
          }
          if (Name.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
          }
          if (Status != global::Garrimex.Asyncapi.Messages.UserspaceState.Types.DataCenter.Types.DataCenterStatus.NotAllowed) {
            size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Status);
          }
          return size;
        }

        /// <summary>
        /// Non-empty strings and any status other than NotAllowed overwrite. A NotAllowed source
        /// cannot downgrade an Allowed target.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(DataCenter other) {
          if (other == null) {
            return;
          }
          if (other.DatacenterId.Length != 0) {
            DatacenterId = other.DatacenterId;
          }
          if (other.Name.Length != 0) {
            Name = other.Name;
          }
          if (other.Status != global::Garrimex.Asyncapi.Messages.UserspaceState.Types.DataCenter.Types.DataCenterStatus.NotAllowed) {
            Status = other.Status;
          }
        }

        /// <summary>
        /// Reads until ReadTag returns 0. When this runs for a list element, the stream has been
        /// limited to that element's length, so 0 marks the element's end.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
              default:
                input.SkipLastField();
                break;
              case 10: {
                DatacenterId = input.ReadString();
                break;
              }
              case 18: {
                Name = input.ReadString();
                break;
              }
              case 24: {
                // The raw cast keeps status numbers that have no named member.
                status_ = (global::Garrimex.Asyncapi.Messages.UserspaceState.Types.DataCenter.Types.DataCenterStatus) input.ReadEnum();
                break;
              }
            }
          }
        }

      }

      /// <summary>
      /// Campaign entry that pairs a campaign kind with a bonus size and an ordered list of Step
      /// records.
      /// </summary>
      public sealed class GamificationCampaign : pb::IMessage<GamificationCampaign> {
        private static readonly pb::MessageParser<GamificationCampaign> _parser = new pb::MessageParser<GamificationCampaign>(() => new GamificationCampaign());
        /// <summary>
        /// Codec for the Step list: tag 26 = (3 &lt;&lt; 3) | 2, length-delimited. WriteTo,
        /// CalculateSize and MergeFrom(CodedInputStream) all use it.
        /// </summary>
        private static readonly pb::FieldCodec<global::Garrimex.Asyncapi.Messages.UserspaceState.Types.GamificationCampaign.Types.Step> _repeated_step_codec
            = pb::FieldCodec.ForMessage<global::Garrimex.Asyncapi.Messages.UserspaceState.Types.GamificationCampaign.Types.Step>(26, global::Garrimex.Asyncapi.Messages.UserspaceState.Types.GamificationCampaign.Types.Step.Parser);
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<GamificationCampaign> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
          // Second nested message of UserspaceState (index 1).
          get { return global::Garrimex.Asyncapi.Messages.UserspaceState.Descriptor.NestedTypes[1]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        #region Nested types
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static class Types {
          /// <summary>
          /// Tutorial (value 0) is the default campaign and is left out on the wire.
          /// </summary>
          public enum Campaign {
            [pbr::OriginalName("Tutorial")] Tutorial = 0,
            [pbr::OriginalName("BasicTutorial")] BasicTutorial = 1,
            [pbr::OriginalName("SimpleBusinessTutorial")] SimpleBusinessTutorial = 2,
            [pbr::OriginalName("BusinessTutorial")] BusinessTutorial = 3,
          }

          /// <summary>
          /// One step in a campaign: an event and whether it is done.
          /// </summary>
          public sealed class Step : pb::IMessage<Step> {
            private static readonly pb::MessageParser<Step> _parser = new pb::MessageParser<Step>(() => new Step());
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            public static pb::MessageParser<Step> Parser { get { return _parser; } }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            public static pbr::MessageDescriptor Descriptor {
              // Index 0 within GamificationCampaign's own nested messages.
              get { return global::Garrimex.Asyncapi.Messages.UserspaceState.Types.GamificationCampaign.Descriptor.NestedTypes[0]; }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            pbr::MessageDescriptor pb::IMessage.Descriptor {
              get { return Descriptor; }
            }

            #region Nested types
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            public static class Types {
              /// <summary>
              /// DesktopAppInstalled has value 0, so it is the default event. A Step for that event
              /// with Done false serializes to zero bytes, yet still takes its place in the list.
              /// </summary>
              public enum Event {
                [pbr::OriginalName("DesktopAppInstalled")] DesktopAppInstalled = 0,
                [pbr::OriginalName("MobileAppInstalled")] MobileAppInstalled = 1,
                [pbr::OriginalName("TresorCreated")] TresorCreated = 2,
                [pbr::OriginalName("FileUploaded")] FileUploaded = 3,
                [pbr::OriginalName("TresorShared")] TresorShared = 4,
                [pbr::OriginalName("EncryptedLinkCreated")] EncryptedLinkCreated = 5,
                [pbr::OriginalName("MyAccountVisited")] MyAccountVisited = 6,
                [pbr::OriginalName("LoggedInFromWeb")] LoggedInFromWeb = 7,
                [pbr::OriginalName("AdminCenterVisited")] AdminCenterVisited = 8,
                [pbr::OriginalName("UserAssigned")] UserAssigned = 9,
              }

            }
            #endregion

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            public Step() {
            }

            /// <summary>
            /// Both fields are values, so direct assignment copies fully.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            public Step(Step other) : this() {
              event_ = other.event_;
              done_ = other.done_;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            public Step Clone() {
              return new Step(this);
            }

            /// <summary>Field number for the "event" field.</summary>
            public const int EventFieldNumber = 1;
            /// <summary>
            /// Starts at DesktopAppInstalled, the value-0 member.
            /// </summary>
            private global::Garrimex.Asyncapi.Messages.UserspaceState.Types.GamificationCampaign.Types.Step.Types.Event event_ = global::Garrimex.Asyncapi.Messages.UserspaceState.Types.GamificationCampaign.Types.Step.Types.Event.DesktopAppInstalled;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            public global::Garrimex.Asyncapi.Messages.UserspaceState.Types.GamificationCampaign.Types.Step.Types.Event Event {
              get { return event_; }
              set {
                event_ = value;
              }
            }

            /// <summary>Field number for the "done" field.</summary>
            public const int DoneFieldNumber = 2;
            private bool done_;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            public bool Done {
              get { return done_; }
              set {
                done_ = value;
              }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            public override bool Equals(object other) {
              return Equals(other as Step);
            }

            /// <summary>
            /// Equal when the event and the done flag both match.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            public bool Equals(Step other) {
              if (ReferenceEquals(other, null)) {
                return false;
              }
              if (ReferenceEquals(other, this)) {
                return true;
              }
              if (Event != other.Event) return false;
              if (Done != other.Done) return false;
              return true;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            public override int GetHashCode() {
              int hash = 1;
              if (Event != global::Garrimex.Asyncapi.Messages.UserspaceState.Types.GamificationCampaign.Types.Step.Types.Event.DesktopAppInstalled) hash ^= Event.GetHashCode();
              if (Done != false) hash ^= Done.GetHashCode();
              return hash;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            public override string ToString() {
              return pb::JsonFormatter.ToDiagnosticString(this);
            }

            /// <summary>
            /// Tag 8 for the event and 16 = (2 &lt;&lt; 3) | 0 for Done. Only non-defaults are
            /// written.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            public void WriteTo(pb::CodedOutputStream output) {
              if (Event != global::Garrimex.Asyncapi.Messages.UserspaceState.Types.GamificationCampaign.Types.Step.Types.Event.DesktopAppInstalled) {
                output.WriteRawTag(8);
                output.WriteEnum((int) Event);
              }
              if (Done != false) {
                output.WriteRawTag(16);
                output.WriteBool(Done);
              }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            public int CalculateSize() {
              int size = 0;
              if (Event != global::Garrimex.Asyncapi.Messages.UserspaceState.Types.GamificationCampaign.Types.Step.Types.Event.DesktopAppInstalled) {
                size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Event);
              }
              if (Done != false) {
                // Bool: 1 tag byte + 1 value byte.
                size += 1 + 1;
              }
              return size;
            }

            /// <summary>
            /// A source with Done = false cannot clear a finished step, since only true is copied.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            public void MergeFrom(Step other) {
              if (other == null) {
                return;
              }
              if (other.Event != global::Garrimex.Asyncapi.Messages.UserspaceState.Types.GamificationCampaign.Types.Step.Types.Event.DesktopAppInstalled) {
                Event = other.Event;
              }
              if (other.Done != false) {
                Done = other.Done;
              }
            }

            /// <summary>
            /// Skips unknown tags. For each field the last value wins.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            public void MergeFrom(pb::CodedInputStream input) {
              uint tag;
              while ((tag = input.ReadTag()) != 0) {
                switch(tag) {
                  default:
                    input.SkipLastField();
                    break;
                  case 8: {
                    event_ = (global::Garrimex.Asyncapi.Messages.UserspaceState.Types.GamificationCampaign.Types.Step.Types.Event) input.ReadEnum();
                    break;
                  }
                  case 16: {
                    Done = input.ReadBool();
                    break;
                  }
                }
              }
            }

          }

        }
        #endregion

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public GamificationCampaign() {
        }

        /// <summary>
        /// The Step list is cloned so copies do not share it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public GamificationCampaign(GamificationCampaign other) : this() {
          campaign_ = other.campaign_;
          bonusSize_ = other.bonusSize_;
          step_ = other.step_.Clone();
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public GamificationCampaign Clone() {
          return new GamificationCampaign(this);
        }

        /// <summary>Field number for the "campaign" field.</summary>
        public const int CampaignFieldNumber = 1;
        /// <summary>
        /// Starts at Tutorial, the value-0 member.
        /// </summary>
        private global::Garrimex.Asyncapi.Messages.UserspaceState.Types.GamificationCampaign.Types.Campaign campaign_ = global::Garrimex.Asyncapi.Messages.UserspaceState.Types.GamificationCampaign.Types.Campaign.Tutorial;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::Garrimex.Asyncapi.Messages.UserspaceState.Types.GamificationCampaign.Types.Campaign Campaign {
          get { return campaign_; }
          set {
            campaign_ = value;
          }
        }

        /// <summary>Field number for the "bonus_size" field.</summary>
        public const int BonusSizeFieldNumber = 2;
        /// <summary>
        /// A uint64 bonus where 0 means none, and 0 is not written.
        /// </summary>
        private ulong bonusSize_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ulong BonusSize {
          get { return bonusSize_; }
          set {
            bonusSize_ = value;
          }
        }

        /// <summary>Field number for the "step" field.</summary>
        public const int StepFieldNumber = 3;
        /// <summary>
        /// Readonly list with only a getter. Entries keep their order through WriteTo and parsing.
        /// </summary>
        private readonly pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.UserspaceState.Types.GamificationCampaign.Types.Step> step_ = new pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.UserspaceState.Types.GamificationCampaign.Types.Step>();
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.UserspaceState.Types.GamificationCampaign.Types.Step> Step {
          get { return step_; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
          return Equals(other as GamificationCampaign);
        }

        /// <summary>
        /// Steps compare in order, so the same steps reordered are unequal.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(GamificationCampaign other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          if (Campaign != other.Campaign) return false;
          if (BonusSize != other.BonusSize) return false;
          if(!step_.Equals(other.step_)) return false;
          return true;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
          int hash = 1;
          if (Campaign != global::Garrimex.Asyncapi.Messages.UserspaceState.Types.GamificationCampaign.Types.Campaign.Tutorial) hash ^= Campaign.GetHashCode();
          if (BonusSize != 0UL) hash ^= BonusSize.GetHashCode();
          hash ^= step_.GetHashCode();
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        /// <summary>
        /// Writes the campaign (tag 8), the bonus (tag 16) and then the Step entries (tag 26 each).
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
          if (Campaign != global::Garrimex.Asyncapi.Messages.UserspaceState.Types.GamificationCampaign.Types.Campaign.Tutorial) {
            output.WriteRawTag(8);
            output.WriteEnum((int) Campaign);
          }
          if (BonusSize != 0UL) {
            output.WriteRawTag(16);
            output.WriteUInt64(BonusSize);
          }
          step_.WriteTo(output, _repeated_step_codec);
        }

        /// <summary>
        /// The Step list's size includes a tag byte and a length prefix for each element.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
          int size = 0;
          if (Campaign != global::Garrimex.Asyncapi.Messages.UserspaceState.Types.GamificationCampaign.Types.Campaign.Tutorial) {
            size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Campaign);
          }
          if (BonusSize != 0UL) {
            size += 1 + pb::CodedOutputStream.ComputeUInt64Size(BonusSize);
          }
          size += step_.CalculateSize(_repeated_step_codec);
          return size;
        }

        /// <summary>
        /// Steps from other are appended, never matched by event. Merging two campaigns that share
        /// an event gives two Step entries for it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(GamificationCampaign other) {
          if (other == null) {
            return;
          }
          if (other.Campaign != global::Garrimex.Asyncapi.Messages.UserspaceState.Types.GamificationCampaign.Types.Campaign.Tutorial) {
            Campaign = other.Campaign;
          }
          if (other.BonusSize != 0UL) {
            BonusSize = other.BonusSize;
          }
          step_.Add(other.step_);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
              default:
                input.SkipLastField();
                break;
              case 8: {
                campaign_ = (global::Garrimex.Asyncapi.Messages.UserspaceState.Types.GamificationCampaign.Types.Campaign) input.ReadEnum();
                break;
              }
              case 16: {
                BonusSize = input.ReadUInt64();
                break;
              }
              // One Step per tag-26 occurrence, appended in stream order.
              case 26: {
                step_.AddEntriesFrom(input, _repeated_step_codec);
                break;
              }
            }
          }
        }

      }

      /// <summary>
      ///AB Test message
      /// </summary>
      public sealed class ABTest : pb::IMessage<ABTest> {
        /// <summary>
        /// Parser used by _repeated_abTest_codec for each list entry.
        /// </summary>
        private static readonly pb::MessageParser<ABTest> _parser = new pb::MessageParser<ABTest>(() => new ABTest());
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<ABTest> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
          // Third nested message of UserspaceState (index 2).
          get { return global::Garrimex.Asyncapi.Messages.UserspaceState.Descriptor.NestedTypes[2]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ABTest() {
        }

        /// <summary>
        /// Strings cannot be changed in place, so copying the references is a full copy.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ABTest(ABTest other) : this() {
          key_ = other.key_;
          variant_ = other.variant_;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ABTest Clone() {
          return new ABTest(this);
        }

        /// <summary>Field number for the "key" field.</summary>
        public const int KeyFieldNumber = 1;
        /// <summary>
        /// Key and Variant are non-null strings where empty means unset.
        /// </summary>
        private string key_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string Key {
          get { return key_; }
          set {
            key_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "variant" field.</summary>
        public const int VariantFieldNumber = 2;
        private string variant_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string Variant {
          get { return variant_; }
          set {
            variant_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
          return Equals(other as ABTest);
        }

        /// <summary>
        /// Ordinal string comparison of both fields.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(ABTest other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          if (Key != other.Key) return false;
          if (Variant != other.Variant) return false;
          return true;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
          int hash = 1;
          if (Key.Length != 0) hash ^= Key.GetHashCode();
          if (Variant.Length != 0) hash ^= Variant.GetHashCode();
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        /// <summary>
        /// Key goes under tag 10 and Variant under tag 18, each only when non-empty.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
          if (Key.Length != 0) {
            output.WriteRawTag(10);
            output.WriteString(Key);
          }
          if (Variant.Length != 0) {
            output.WriteRawTag(18);
            output.WriteString(Variant);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
          int size = 0;
          if (Key.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(Key);
          }
          if (Variant.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(Variant);
          }
          return size;
        }

        /// <summary>
        /// A non-empty Key or Variant from other overwrites. Empty ones leave this instance's
        /// values in place.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(ABTest other) {
          if (other == null) {
            return;
          }
          if (other.Key.Length != 0) {
            Key = other.Key;
          }
          if (other.Variant.Length != 0) {
            Variant = other.Variant;
          }
        }

        /// <summary>
        /// Reads Key and Variant until the stream or element limit ends, skipping other tags.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
              default:
                input.SkipLastField();
                break;
              case 10: {
                Key = input.ReadString();
                break;
              }
              case 18: {
                Variant = input.ReadString();
                break;
              }
            }
          }
        }

      }

      /// <summary>
      /// DomainStatus.No (value 0) is the default. Every other member is written under tag 376.
      /// </summary>
      public enum DomainStatus {
        [pbr::OriginalName("No")] No = 0,
        [pbr::OriginalName("Accepted")] Accepted = 1,
        [pbr::OriginalName("Removed")] Removed = 2,
        [pbr::OriginalName("Canceled")] Canceled = 3,
        [pbr::OriginalName("Rejected")] Rejected = 4,
        [pbr::OriginalName("Expired")] Expired = 5,
        [pbr::OriginalName("Pending")] Pending = 6,
        [pbr::OriginalName("Deleted")] Deleted = 7,
      }

      ///<summary>
      ///All the restriction states
      ///</summary>
      public enum RestrictionState {
        /// <summary>
        ///Normal
        /// </summary>
        [pbr::OriginalName("Normal")] Normal = 0,
        /// <summary>
        ///Client IP address is blocked
        /// </summary>
        [pbr::OriginalName("ClientIpAddressIsBlocked")] ClientIpAddressIsBlocked = 1,
        /// <summary>
        ///Client location is blocked
        /// </summary>
        [pbr::OriginalName("ClientLocationIsBlocked")] ClientLocationIsBlocked = 2,
        /// <summary>
        ///Client platform is forbidden
        /// </summary>
        [pbr::OriginalName("ClientPlatformIsForbidden")] ClientPlatformIsForbidden = 3,
        /// <summary>
        ///User is disabled
        /// </summary>
        [pbr::OriginalName("UserIsDisabled")] UserIsDisabled = 4,
        /// <summary>
        ///User must relogin with password
        /// </summary>
        [pbr::OriginalName("ReloginWithPasswordIsRequired")] ReloginWithPasswordIsRequired = 5,
        /// <summary>
        ///User must enable two factor
        /// </summary>
        [pbr::OriginalName("MustSetupTwoFactor")] MustSetupTwoFactor = 6,
        /// <summary>
        ///Service is unavailable
        /// </summary>
        [pbr::OriginalName("ServiceIsUnavailable")] ServiceIsUnavailable = 7,
        /// <summary>
        ///Device has expired
        /// </summary>
        [pbr::OriginalName("DeviceExpired")] DeviceExpired = 8,
        /// <summary>
        ///Device archiving triggered by user
        /// </summary>
        [pbr::OriginalName("DeviceUnlinked")] DeviceUnlinked = 9,
        /// <summary>
        ///Device archiving triggered by enterprise admin
        /// </summary>
        [pbr::OriginalName("DeviceUnlinkedWithRemoteWipe")] DeviceUnlinkedWithRemoteWipe = 10,
        /// <summary>
        ///The database is corrupt
        /// </summary>
        [pbr::OriginalName("DatabaseCorrupt")] DatabaseCorrupt = 11,
      }

    }
    #endregion

  }

  #endregion

}

#endregion Designer generated code
