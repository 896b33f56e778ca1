/*
 * Decodes the protobuf wire form of a UserspaceState into the message and declares the static
 * parser and repeated-field codecs that this decoding uses. The stream MergeFrom reads one tag at
 * a time and dispatches on the whole tag value, which packs a field number and a wire type. Scalar
 * fields are assigned, sub-messages are merged into a lazily created instance, and repeated fields
 * are appended through the matching codec. Tags with no case are kept in the shared _unknownFields
 * set. Two nested message types, DataCenter and GamificationCampaign, follow the same pattern of
 * copy, equality, hashing, writing, sizing and merging.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;
using Google.Protobuf;
using Google.Protobuf.Collections;
using System;

namespace Zenlavo.AsyncApi.Messages {
  public sealed partial class UserspaceState : pb::IMessage<UserspaceState> {
    /// <summary>
    /// Merges fields from the stream into this instance instead of clearing it first, so a field
    /// keeps its current value unless the stream carries that field. Each case label is a full tag,
    /// computed as (field number &lt;&lt; 3) | wire type. For example, tag 48 is field 6 with wire
    /// type 0 (varint), and tag 18 is field 2 with wire type 2 (length-delimited).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the current length limit. That 0 is the
      // only exit from the loop, so decoding a nested message stops at its own boundary.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          // A tag without a case is passed to MergeFieldFrom, which reads its payload according to
          // the wire type and stores it in _unknownFields. Skipping the payload this way keeps the
          // stream aligned for the next tag, and the stored bytes can be written back out later.
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          // Tag 8 is field 1 as a varint. The integer from ReadEnum is cast straight to the enum
          // type, and a C# cast does not check the value, so a number the enum does not name is
          // still stored.
          case 8: {
            state_ = (global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.State) input.ReadEnum();
            break;
          }
          // Tag 18 is field 2 as a length-delimited value. ReadString reads a length prefix and
          // then that many bytes as UTF-8.
          case 18: {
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
            subscriptionType_ = (global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.SubscriptionType) input.ReadEnum();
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
          // Tag 80 decodes as field 10 with wire type 0: 80 >> 3 = 10 and 80 & 7 = 0.
          case 80: {
            MaximumTresorCount = input.ReadUInt32();
            break;
          }
          case 88: {
            // Field 11 holds an ErrorCode rather than a flag. The raw enum number is stored
            // without a range check, the same as the other enum cases.
            canCreateTresor_ = (global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode) input.ReadEnum();
            break;
          }
          case 96: {
            MaximumUploadFileSize = input.ReadUInt64();
            break;
          }
          case 104: {
            IsLiveLinkSharingSettingsPolicyInEffect = input.ReadBool();
            break;
          }
          case 112: {
            DefaultPasswordProtectionToggleState = input.ReadBool();
            break;
          }
          case 120: {
            CanModifyPasswordProtectionToggle = input.ReadBool();
            break;
          }
          // Tag 128 is field 16 and is the first tag here that needs two varint bytes on the wire.
          // ReadTag still returns it as a single uint, so the switch treats it like any other
          // case.
          case 128: {
            liveLinkSharingPolicy_ = (global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.SharingPolicy) input.ReadEnum();
            break;
          }
          case 136: {
            MaximumPeriodicLiveLinkCreationLimit = input.ReadUInt64();
            break;
          }
          case 144: {
            MaximumLiveLinkFileSize = input.ReadUInt64();
            break;
          }
          case 152: {
            MaximumLiveLinkExpirationTime = input.ReadUInt32();
            break;
          }
          case 160: {
            DefaultLiveLinkExpirationTime = input.ReadUInt32();
            break;
          }
          case 168: {
            DefaultExpirationTimeToggleState = input.ReadBool();
            break;
          }
          case 176: {
            CanModifyExpirationTimeToggle = input.ReadBool();
            break;
          }
          case 184: {
            CanModifyExpirationTimeDays = input.ReadBool();
            break;
          }
          case 192: {
            MaximumLiveLinkOpenLimit = input.ReadUInt32();
            break;
          }
          case 200: {
            DefaultLiveLinkOpenLimit = input.ReadUInt32();
            break;
          }
          case 208: {
            DefaultOpenLimitToggleState = input.ReadBool();
            break;
          }
          case 216: {
            CanModifyOpenLimitToggle = input.ReadBool();
            break;
          }
          case 224: {
            CanModifyOpenLimitNumber = input.ReadBool();
            break;
          }
          case 232: {
            MaximumInvitationLinkInvitationLimit = input.ReadUInt64();
            break;
          }
          case 240: {
            MaximumInvitationLinkExpirationTime = input.ReadUInt32();
            break;
          }
          case 248: {
            DefaultInvitationLinkInvitationLimit = input.ReadUInt64();
            break;
          }
          case 256: {
            DefaultInvitationLinkExpirationTime = input.ReadUInt32();
            break;
          }
          case 264: {
            MaximumHistoryInterval = input.ReadUInt32();
            break;
          }
          case 272: {
            MaximumPreviousFileVersions = input.ReadUInt64();
            break;
          }
          case 280: {
            CanSyncTresors = (global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode) input.ReadEnum();
            break;
          }
          case 288: {
            CanUseRememberMe = (global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode) input.ReadEnum();
            break;
          }
          case 296: {
            LoggedInWithRememberMe = input.ReadBool();
            break;
          }
          // Tag 306 is field 38, a repeated message. AddEntriesFrom appends the element it reads
          // to the existing list, so repeated occurrences build the list up rather than replace
          // it. The codec must be built with this same tag.
          case 306: {
            dataCenter_.AddEntriesFrom(input, _repeated_dataCenter_codec);
            break;
          }
          case 314: {
            gamificationCampaign_.AddEntriesFrom(input, _repeated_gamificationCampaign_codec);
            break;
          }
          case 320: {
            RestrictionState = (global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.RestrictionState) input.ReadEnum();
            break;
          }
          case 328: {
            TresorSharingPolicy = (global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.SharingPolicy) input.ReadEnum();
            break;
          }
          case 336: {
            BatchFileRestoreAvailable = input.ReadBool();
            break;
          }
          case 346: {
            DomainId = input.ReadString();
            break;
          }
          case 354: {
            DomainName = input.ReadString();
            break;
          }
          case 362: {
            DomainGroupName = input.ReadString();
            break;
          }
          case 370: {
            // The sub-message is created only when it is absent. ReadMessage then merges into that
            // instance, so if field 46 appears twice, the second occurrence is merged into the
            // first and does not replace it.
            if (domainOwner_ == null) {
              DomainOwner = new global::Zenlavo.AsyncApi.Messages.User();
            }
            input.ReadMessage(DomainOwner);
            break;
          }
          case 378: {
            if (domainInviter_ == null) {
              DomainInviter = new global::Zenlavo.AsyncApi.Messages.User();
            }
            input.ReadMessage(DomainInviter);
            break;
          }
          case 384: {
            DomainIsOwner = input.ReadBool();
            break;
          }
          case 392: {
            DomainIsAdmin = input.ReadBool();
            break;
          }
          case 400: {
            DomainIsRecoveryadmin = input.ReadBool();
            break;
          }
          case 408: {
            DomainStatus = (global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.DomainStatus) input.ReadEnum();
            break;
          }
          case 416: {
            DomainRecoveryEnabled = input.ReadBool();
            break;
          }
          case 424: {
            DomainRecoveryHasToAccept = input.ReadBool();
            break;
          }
          case 432: {
            DomainRecoveryNeedFingerprintReaccept = input.ReadBool();
            break;
          }
          case 442: {
            if (domainRecoveryAdmin_ == null) {
              DomainRecoveryAdmin = new global::Zenlavo.AsyncApi.Messages.User();
            }
            input.ReadMessage(DomainRecoveryAdmin);
            break;
          }
          case 450: {
            DomainRecoveryFingerprint = input.ReadString();
            break;
          }
          case 456: {
            ElevatedSessionActive = input.ReadBool();
            break;
          }
          case 464: {
            ElevatedSessionActiveUntil = input.ReadInt64();
            break;
          }
          case 472: {
            DomainPurchasedSeatCount = input.ReadUInt32();
            break;
          }
          case 480: {
            DomainAssignedSeatCount = input.ReadUInt32();
            break;
          }
          // Tag 490 is field 61, a repeated string. Each occurrence adds one string to
          // domainPendingUserInvitation_.
          case 490: {
            domainPendingUserInvitation_.AddEntriesFrom(input, _repeated_domainPendingUserInvitation_codec);
            break;
          }
          case 496: {
            CreditCardExpirationDate = input.ReadInt64();
            break;
          }
          case 504: {
            FailedPaymentCount = input.ReadUInt32();
            break;
          }
          // Tag 513 is field 64 with wire type 1, a fixed 8-byte value: 513 >> 3 = 64 and 513 & 7
          // = 1. ReadDouble reads those eight bytes as an IEEE double.
          case 513: {
            FailedPaymentAmount = input.ReadDouble();
            break;
          }
          case 522: {
            FailedPaymentCurrency = input.ReadString();
            break;
          }
          case 528: {
            FailedPaymentCancellationDate = input.ReadInt64();
            break;
          }
          case 536: {
            LoadingTresorList = input.ReadBool();
            break;
          }
          case 544: {
            LoadingContactList = input.ReadBool();
            break;
          }
          case 552: {
            LoadingRecents = input.ReadBool();
            break;
          }
          case 560: {
            UnseenRecentsCount = input.ReadUInt32();
            break;
          }
          // Field 71 is a repeated enum and accepts two encodings. Tag 570 (wire type 2) is the
          // packed form, where one length-delimited run holds many varints. Tag 568 (wire type 0)
          // is one unpacked value. AddEntriesFrom handles both forms, so both labels share the
          // same body.
          case 570:
          case 568: {
            excludedRecentsAction_.AddEntriesFrom(input, _repeated_excludedRecentsAction_codec);
            break;
          }
          case 576: {
            CanChangePassword = input.ReadBool();
            break;
          }
          case 584: {
            CanChangePasswordWithCode = input.ReadBool();
            break;
          }
          case 594: {
            abTest_.AddEntriesFrom(input, _repeated_abTest_codec);
            break;
          }
          case 602: {
            PromotionId = input.ReadString();
            break;
          }
          case 608: {
            CanCreateDrmTresor = input.ReadBool();
            break;
          }
          case 616: {
            CanMoveOrDownloadFromTrash = (global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode) input.ReadEnum();
            break;
          }
          // Field 78 works the same way as field 71: 626 is the packed length-delimited run and
          // 624 is a single varint. Both forms are appended to availableLiveLinkTrackingState_.
          case 626:
          case 624: {
            availableLiveLinkTrackingState_.AddEntriesFrom(input, _repeated_availableLiveLinkTrackingState_codec);
            break;
          }
          case 632: {
            DefaultLiveLinkTrackingState = (global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.TrackingState) input.ReadEnum();
            break;
          }
          case 640: {
            CanModifyLiveLinkPageviewTracking = input.ReadBool();
            break;
          }
          case 648: {
            DefaultLiveLinkPageviewTracking = input.ReadBool();
            break;
          }
          case 656: {
            CanModifyLiveLinkDownloadProtectionState = input.ReadBool();
            break;
          }
          case 664: {
            DefaultLiveLinkDownloadProtectionState = input.ReadBool();
            break;
          }
          case 672: {
            CanModifyLiveLinkEmailNotificationState = input.ReadBool();
            break;
          }
          case 680: {
            DefaultLiveLinkEmailNotificationState = input.ReadBool();
            break;
          }
          case 688: {
            IsWatermarkForLiveLinksEnabled = input.ReadBool();
            break;
          }
          case 696: {
            DefaultLiveLinkWatermarkToggleState = input.ReadBool();
            break;
          }
          case 704: {
            DefaultLiveLinkWatermarkStaticTextToggleState = input.ReadBool();
            break;
          }
          // Tag 714 is field 89, a sub-message. As with the User fields, the settings object is
          // created only when missing and is merged into by ReadMessage.
          case 714: {
            if (defaultLiveLinkWatermarkSettings_ == null) {
              DefaultLiveLinkWatermarkSettings = new global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.WatermarkSettings();
            }
            input.ReadMessage(DefaultLiveLinkWatermarkSettings);
            break;
          }
          case 720: {
            CanUseEmailWhitelistForLiveLinks = (global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode) input.ReadEnum();
            break;
          }
          case 728: {
            IsLiveLinkConsumptionTrackingEnabled = input.ReadBool();
            break;
          }
          case 736: {
            CanUseDocumentScanner = (global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode) input.ReadEnum();
            break;
          }
          case 744: {
            CanUseFileLocking = (global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode) input.ReadEnum();
            break;
          }
          case 752: {
            CanUseIosAnnotation = (global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode) input.ReadEnum();
            break;
          }
          // Tag 762 is field 95, a repeated string. Each occurrence appends to experimental_.
          case 762: {
            experimental_.AddEntriesFrom(input, _repeated_experimental_codec);
            break;
          }
          case 768: {
            DomainManagementLevel = (global::Zenlavo.AsyncApi.Messages.Login.Types.DomainManagementLevel) input.ReadEnum();
            break;
          }
          case 776: {
            CanCreateFileRequestLink = (global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode) input.ReadEnum();
            break;
          }
          case 784: {
            MaximumFileRequestLinkExpirationTime = input.ReadUInt64();
            break;
          }
          case 792: {
            DefaultFileRequestLinkExpirationTime = input.ReadUInt64();
            break;
          }
          case 800: {
            CanModifyFileRequestLinkExpirationTimeDays = input.ReadBool();
            break;
          }
          case 808: {
            CanModifyFileRequestLinkExpirationTimeToggle = input.ReadBool();
            break;
          }
          case 816: {
            DefaultFileRequestLinkExpirationTimeToggleState = input.ReadBool();
            break;
          }
          case 824: {
            DefaultFileRequestLinkEmailVerificationEnabled = input.ReadBool();
            break;
          }
          case 832: {
            CanModifyFileRequestLinkVerificationStatus = input.ReadBool();
            break;
          }
          case 842: {
            DeviceId = input.ReadString();
            break;
          }
          case 848: {
            CanDeletePermanently = (global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode) input.ReadEnum();
            break;
          }
          case 856: {
            SsoAction = (global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.SsoAction) input.ReadEnum();
            break;
          }
          case 864: {
            OutlookPluginConvertAttachments = input.ReadBool();
            break;
          }
          case 872: {
            IsEmailEncryptionAvailable = (global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode) input.ReadEnum();
            break;
          }
          case 880: {
            IsLiveLinkAutoDeletionEnabled = input.ReadBool();
            break;
          }
          // Tag 890 is field 111. It is merged into a lazily created EmailDlpSettings, so several
          // occurrences combine into one object.
          case 890: {
            if (emailDlpSettings_ == null) {
              EmailDlpSettings = new global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.EmailDlpSettings();
            }
            input.ReadMessage(EmailDlpSettings);
            break;
          }
          case 898: {
            TrackingId = input.ReadString();
            break;
          }
          case 906: {
            if (customBranding_ == null) {
              CustomBranding = new global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.CustomBranding();
            }
            input.ReadMessage(CustomBranding);
            break;
          }
          // Tag 914 is field 114, a repeated string appended to availableProduct_.
          case 914: {
            availableProduct_.AddEntriesFrom(input, _repeated_availableProduct_codec);
            break;
          }
          case 920: {
            ServerInReadOnlyMode = input.ReadBool();
            break;
          }
          // Tag 930 is field 116. It follows the create-if-null and then merge pattern used by
          // every sub-message case here.
          case 930: {
            if (esignState_ == null) {
              EsignState = new global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.EsignState();
            }
            input.ReadMessage(EsignState);
            break;
          }
          // Tag 938 is field 117, a repeated message. Each occurrence is parsed with
          // RootTresorForSubtresor.Parser through the codec and then appended.
          case 938: {
            rootTresorForSubtresor_.AddEntriesFrom(input, _repeated_rootTresorForSubtresor_codec);
            break;
          }
          case 944: {
            DesktopOutlookPluginInstallMode = (global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.DesktopOutlookPluginInstallMode) input.ReadEnum();
            break;
          }
          case 952: {
            IsV3TresorCreationForced = input.ReadBool();
            break;
          }
          case 960: {
            CanCreateWritableLiveLink = (global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode) input.ReadEnum();
            break;
          }
          case 970: {
            availableSurveyVariant_.AddEntriesFrom(input, _repeated_availableSurveyVariant_codec);
            break;
          }
          // Tag 976 is field 122 as a varint bool, the highest field number this switch handles.
          case 976: {
            CanDismissGamification = input.ReadBool();
            break;
          }
        }
      }
    }
    /// <summary>
    /// The shared parser builds a fresh UserspaceState from its factory lambda and then merges
    /// stream data into it.
    /// </summary>
    private static readonly pb::MessageParser<global::Zenlavo.AsyncApi.Messages.UserspaceState> _parser = new pb::MessageParser<global::Zenlavo.AsyncApi.Messages.UserspaceState>(() => new UserspaceState());
    /// <summary>
    /// Each repeated-field codec carries the tag it was built with. ForMessage(306, …) pairs tag
    /// 306 with the element parser. These numbers must equal the case tags in MergeFrom so that
    /// reading and writing use the same field and wire type.
    /// </summary>
    private static readonly pb::FieldCodec<global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.DataCenter> _repeated_dataCenter_codec
        = pb::FieldCodec.ForMessage(306, global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.DataCenter.Parser);
    private static readonly pb::FieldCodec<global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.GamificationCampaign> _repeated_gamificationCampaign_codec
        = pb::FieldCodec.ForMessage(314, global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.GamificationCampaign.Parser);
    private static readonly pb::FieldCodec<string> _repeated_domainPendingUserInvitation_codec
        = pb::FieldCodec.ForString(490);
    /// <summary>
    /// Enum codecs convert through int in both directions: (int) x when writing and a cast back
    /// when reading. Building this one with tag 570 (wire type 2) makes it the packed form.
    /// </summary>
    private static readonly pb::FieldCodec<global::Zenlavo.AsyncApi.Messages.ActivityGroup.Types.Action> _repeated_excludedRecentsAction_codec
        = pb::FieldCodec.ForEnum(570, x => (int) x, x => (global::Zenlavo.AsyncApi.Messages.ActivityGroup.Types.Action) x);
    private static readonly pb::FieldCodec<global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.ABTest> _repeated_abTest_codec
        = pb::FieldCodec.ForMessage(594, global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.ABTest.Parser);
    /// <summary>
    /// Tag 626 makes this codec packed as well, which matches the packed case label for field 78 in
    /// MergeFrom.
    /// </summary>
    private static readonly pb::FieldCodec<global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.TrackingState> _repeated_availableLiveLinkTrackingState_codec
        = pb::FieldCodec.ForEnum(626, x => (int) x, x => (global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.TrackingState) x);
    private static readonly pb::FieldCodec<string> _repeated_experimental_codec
        = pb::FieldCodec.ForString(762);
    private static readonly pb::FieldCodec<string> _repeated_availableProduct_codec
        = pb::FieldCodec.ForString(914);
    private static readonly pb::FieldCodec<global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.RootTresorForSubtresor> _repeated_rootTresorForSubtresor_codec
        = pb::FieldCodec.ForMessage(938, global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.RootTresorForSubtresor.Parser);
    private static readonly pb::FieldCodec<string> _repeated_availableSurveyVariant_codec
        = pb::FieldCodec.ForString(970);

    #region Nested types
    /// <summary>Container for nested types declared in the UserspaceState message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static partial class Types {
      /// <summary>
      /// DataCenter is a small message with an id string, a name string and a status enum. Every
      /// field that holds its default value ("" or 0) is skipped when writing and sizing, and is
      /// ignored when merging from another instance.
      /// </summary>
      public sealed class DataCenter : pb::IMessage<global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.DataCenter> {
        private pb::UnknownFieldSet _unknownFields;

        /// <summary>
        /// These field numbers produce the tags used below. Field 1 as a string gives (1 &lt;&lt;
        /// 3) | 2 = 10, field 2 as a string gives 18, and field 3 as a varint gives 24.
        /// </summary>
        public const int DatacenterIdFieldNumber = 1;
        public const int NameFieldNumber = 2;
        public const int StatusFieldNumber = 3;
        /// <summary>
        /// Status starts at 0, which is NotAllowed. That value counts as "unset", so it is never
        /// written.
        /// </summary>
        private global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.DataCenter.Types.DataCenterStatus status_ = 0;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pb::MessageParser<global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.DataCenter> Parser { get { return _parser; } }

        /// <summary>
        /// The descriptor is found by position: index 0 of UserspaceState's nested types. The index
        /// must follow the order in which the nested messages are declared in the schema.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pbr::MessageDescriptor Descriptor {
          get { return global::Zenlavo.AsyncApi.Messages.UserspaceState.Descriptor.NestedTypes[0]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public DataCenter() {
        }

        /// <summary>
        /// The copy constructor can assign the string and enum fields directly because strings are
        /// immutable in .NET. Unknown fields are cloned so the two instances do not share one set.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public DataCenter(global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.DataCenter other) : this() {
          datacenterId_ = other.datacenterId_;
          name_ = other.name_;
          status_ = other.status_;
          _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.DataCenter Clone() {
          return new global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.DataCenter(this);
        }

        /// <summary>
        /// Starts as "" rather than null, so Length checks in GetHashCode, WriteTo and
        /// CalculateSize never need a null test.
        /// </summary>
        private string datacenterId_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string DatacenterId {
          get { return datacenterId_; }
          set {
            // The setter rejects null via CheckNotNull. This keeps the non-null rule that the
            // Length checks depend on.
            datacenterId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        private string name_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Name {
          get { return name_; }
          set {
            name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.DataCenter.Types.DataCenterStatus Status {
          get { return status_; }
          set {
            status_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override bool Equals(object other) {
          return Equals(other as global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.DataCenter);
        }

        /// <summary>
        /// Returns false for null and true for the same reference. Otherwise it compares all three
        /// fields and then the unknown fields, using the static object Equals so that two null sets
        /// count as equal.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool Equals(global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.DataCenter other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          if (DatacenterId != other.DatacenterId) return false;
          if (Name != other.Name) return false;
          if (Status != other.Status) return false;
          return Equals(_unknownFields, other._unknownFields);
        }

        /// <summary>
        /// Starts at 1 and XORs in only the fields that differ from their defaults. Two instances
        /// that Equals treats as equal therefore always get the same hash. For example, an instance
        /// with every field at its default hashes to 1.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetHashCode() {
          int hash = 1;
          if (DatacenterId.Length != 0) hash ^= DatacenterId.GetHashCode();
          if (Name.Length != 0) hash ^= Name.GetHashCode();
          if (Status != 0) hash ^= Status.GetHashCode();
          if (_unknownFields != null) {
            hash ^= _unknownFields.GetHashCode();
          }
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        /// <summary>
        /// Writes each field with a value other than its default as a tag byte followed by its
        /// value, and then appends the unknown fields. The tags 10, 18 and 24 must match the cases
        /// in MergeFrom.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void WriteTo(pb::CodedOutputStream output) {
          if (DatacenterId.Length != 0) {
            output.WriteRawTag(10);
            output.WriteString(DatacenterId);
          }
          if (Name.Length != 0) {
            output.WriteRawTag(18);
            output.WriteString(Name);
          }
          if (Status != 0) {
            output.WriteRawTag(24);
            output.WriteEnum((int) Status);
          }
          if (_unknownFields != null) {
            _unknownFields.WriteTo(output);
          }
        }

        /// <summary>
        /// Must give exactly the byte count that WriteTo writes. Each present field costs 1 tag
        /// byte, since field numbers below 16 fit in one byte, plus the value. ComputeStringSize
        /// includes the length prefix. For example, a DatacenterId of "eu" costs 1 + 1 + 2 = 4
        /// bytes.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int CalculateSize() {
          int size = 0;
          if (DatacenterId.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(DatacenterId);
          }
          if (Name.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
          }
          if (Status != 0) {
            size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Status);
          }
          if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
          }
          return size;
        }

        /// <summary>
        /// A null argument does nothing. Only values other than the defaults overwrite, so a merge
        /// cannot reset a field back to "" or NotAllowed. Unknown fields from other are combined
        /// into this instance's set.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.DataCenter other) {
          if (other == null) {
            return;
          }
          if (other.DatacenterId.Length != 0) {
            DatacenterId = other.DatacenterId;
          }
          if (other.Name.Length != 0) {
            Name = other.Name;
          }
          if (other.Status != 0) {
            Status = other.Status;
          }
          _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        /// <summary>
        /// Uses the same tag loop as UserspaceState.MergeFrom, limited to three cases. Anything
        /// else goes to _unknownFields, so fields unknown to this code survive a round trip.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
          switch(tag) {
              default:
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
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
                status_ = (global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.DataCenter.Types.DataCenterStatus) input.ReadEnum();
                break;
              }
            }
          }
        }

        /// <summary>
        /// The factory lambda gives every parse a new empty DataCenter to fill.
        /// </summary>
        private static readonly pb::MessageParser<global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.DataCenter> _parser = new pb::MessageParser<global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.DataCenter>(() => new global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.DataCenter());

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static class Types {
          /// <summary>
          /// DefaultAllowed and Current share the value 2. PreferredAlias = false marks Current as
          /// the secondary name for that value.
          /// </summary>
          public enum DataCenterStatus {
            [pbr::OriginalName("NotAllowed")] NotAllowed = 0,
            [pbr::OriginalName("Allowed")] Allowed = 1,
            [pbr::OriginalName("DefaultAllowed")] DefaultAllowed = 2,
            [pbr::OriginalName("Current", PreferredAlias = false)] Current = 2,
          }
        }
      }

      public sealed partial class GamificationCampaign : pb::IMessage<global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.GamificationCampaign> {
        /// <summary>
        /// Holds fields from the stream that this type has no case for, so they can be written back
        /// out.
        /// </summary>
        private pb::UnknownFieldSet _unknownFields;

        public const int CampaignFieldNumber = 1;
        private global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.GamificationCampaign.Types.Campaign campaign_;

        /// <summary>
        /// Stored as a ulong, so it cannot hold a negative bonus.
        /// </summary>
        public const int BonusSizeFieldNumber = 2;
        private ulong bonusSize_;

        public const int StepFieldNumber = 3;
        /// <summary>
        /// The list is created once at construction time. Within the code shown, only the copy
        /// constructor replaces it.
        /// </summary>
        private readonly RepeatedField<global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.GamificationCampaign.Types.Step> step_ = new RepeatedField<global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.GamificationCampaign.Types.Step>();

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pb::MessageParser<global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.GamificationCampaign> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pbr::MessageDescriptor Descriptor {
          // Index 1 in the nested types, the position right after DataCenter. It must stay in step
          // with the schema's declaration order.
          get { return global::Zenlavo.AsyncApi.Messages.UserspaceState.Descriptor.NestedTypes[1]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public GamificationCampaign() {
        }

        /// <summary>
        /// Copies the scalar fields directly and gives the copy its own step list through Clone, so
        /// adding to one instance's steps does not change the other's. Unknown fields are cloned as
        /// well.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public GamificationCampaign(global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.GamificationCampaign other) : this() {
          campaign_ = other.campaign_;
          bonusSize_ = other.bonusSize_;
          step_ = other.step_.Clone();
          _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.GamificationCampaign Clone() {
          return new global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.GamificationCampaign(this);
        }

        /// <summary>
        /// The setter assigns the value as given with no check, unlike the string setters in
        /// DataCenter.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.GamificationCampaign.Types.Campaign Campaign {
          get { return campaign_; }
          set {
            campaign_ = value;
          }
        }
      }
    }
    #endregion
  }
}
