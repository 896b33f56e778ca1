/*
 * Holds one snapshot of a user's account and session state as a Google.Protobuf message: identity
 * strings, storage and count limits, permission results typed as error codes, default toggles and
 * limits for shared links, domain membership details and billing figures. Number constants
 * identify the wire fields, and each is paired with a private backing field; the properties here
 * read and write those fields directly. The copy constructor, which Clone calls, copies the
 * backing fields one by one. It clones lists and nested messages so the copy and the source can
 * change independently. The string setters here reject null, while the numeric and enum setters
 * store any value unchanged.
 */
using pbc = global::Google.Protobuf.Collections;
using sys = global::System;
using scg = global::System.Collections.Generic;
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace Zenlavo.AsyncApi.Messages
{
    public sealed partial class UserspaceState : pb::IMessage<global::Zenlavo.AsyncApi.Messages.UserspaceState>,
        pb::IMessage, sys::IEquatable<global::Zenlavo.AsyncApi.Messages.UserspaceState>,
        pb::IDeepCloneable<global::Zenlavo.AsyncApi.Messages.UserspaceState>
    {
        /// <summary>
        /// Holds wire fields whose numbers match none of the constants below. It has no
        /// initializer, so it starts as null, and the copy constructor passes it through
        /// UnknownFieldSet.Clone instead of sharing the instance.
        /// </summary>
        private pb::UnknownFieldSet _unknownFields;

        /// <summary>
        /// Field numbers are what the binary encoding writes in place of field names, so changing
        /// any of these constants breaks compatibility with data and peers that use the old
        /// numbers.
        /// </summary>
        public const int StateFieldNumber = 1;
        /// <summary>
        /// Enum fields with no initializer, like this one, start at the enum's zero value because
        /// C# zero-initialises fields.
        /// </summary>
        private Types.State state_;
        /// <summary>
        /// Email, first name and last name have their number constants here, but their backing
        /// strings are declared next to their properties further down.
        /// </summary>
        public const int EmailFieldNumber = 2;
        public const int FirstNameFieldNumber = 3;
        public const int LastNameFieldNumber = 4;
        public const int SubscriptionTypeFieldNumber = 5;
        private Types.SubscriptionType subscriptionType_;
        public const int UsedStorageFieldNumber = 6;
        private ulong usedStorage_;
        public const int TrashStorageFieldNumber = 7;
        private ulong trashStorage_;
        public const int MaximumStorageFieldNumber = 8;
        private ulong maximumStorage_;
        /// <summary>
        /// The numbering jumps from 8 to 10 here, so a new field needs a number that no constant in
        /// this list already uses.
        /// </summary>
        public const int MaximumTresorCountFieldNumber = 10;
        private uint maximumTresorCount_;
        public const int CanCreateTresorFieldNumber = 11;
        /// <summary>
        /// Several Can... permissions, this one included, are typed as an error code enum rather
        /// than bool, so a reader gets a code value instead of a plain yes or no.
        /// </summary>
        private global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode canCreateTresor_;
        public const int MaximumUploadFileSizeFieldNumber = 12;
        private ulong maximumUploadFileSize_;
        public const int IsLiveLinkSharingSettingsPolicyInEffectFieldNumber = 13;
        private bool isLiveLinkSharingSettingsPolicyInEffect_;
        public const int DefaultPasswordProtectionToggleStateFieldNumber = 14;
        private bool defaultPasswordProtectionToggleState_;
        public const int CanModifyPasswordProtectionToggleFieldNumber = 15;
        private bool canModifyPasswordProtectionToggle_;
        public const int LiveLinkSharingPolicyFieldNumber = 16;
        private Types.SharingPolicy liveLinkSharingPolicy_;
        public const int MaximumPeriodicLiveLinkCreationLimitFieldNumber = 17;
        private ulong maximumPeriodicLiveLinkCreationLimit_;
        public const int MaximumLiveLinkFileSizeFieldNumber = 18;
        private ulong maximumLiveLinkFileSize_;
        public const int MaximumLiveLinkExpirationTimeFieldNumber = 19;
        private uint maximumLiveLinkExpirationTime_;
        public const int DefaultLiveLinkExpirationTimeFieldNumber = 20;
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
        private global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode canSyncTresors_;
        public const int CanUseRememberMeFieldNumber = 36;
        private global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode canUseRememberMe_;
        public const int LoggedInWithRememberMeFieldNumber = 37;
        private bool loggedInWithRememberMe_;
        public const int DataCenterFieldNumber = 38;
        public const int GamificationCampaignFieldNumber = 39;
        public const int RestrictionStateFieldNumber = 40;
        /// <summary>
        /// The type is the nested Types.RestrictionState, not an error code, so it is not
        /// interchangeable with the Can... fields.
        /// </summary>
        private Types.RestrictionState restrictionState_;
        public const int TresorSharingPolicyFieldNumber = 41;
        private Types.SharingPolicy tresorSharingPolicy_;
        public const int BatchFileRestoreAvailableFieldNumber = 42;
        private bool batchFileRestoreAvailable_;
        public const int DomainIdFieldNumber = 43;
        public const int DomainNameFieldNumber = 44;
        public const int DomainGroupNameFieldNumber = 45;
        public const int DomainOwnerFieldNumber = 46;
        /// <summary>
        /// Fields typed as a nested message, like this one, have no initializer and stay null until
        /// assigned, unlike the string and list fields, which start empty.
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
        private Types.DomainStatus domainStatus_;
        public const int DomainRecoveryEnabledFieldNumber = 52;
        private bool domainRecoveryEnabled_;
        public const int DomainRecoveryHasToAcceptFieldNumber = 53;
        private bool domainRecoveryHasToAccept_;
        public const int DomainRecoveryNeedFingerprintReacceptFieldNumber = 54;
        private bool domainRecoveryNeedFingerprintReaccept_;
        public const int DomainRecoveryAdminFieldNumber = 55;
        private global::Zenlavo.AsyncApi.Messages.User domainRecoveryAdmin_;
        public const int DomainRecoveryFingerprintFieldNumber = 56;
        public const int ElevatedSessionActiveFieldNumber = 57;
        private bool elevatedSessionActive_;
        public const int ElevatedSessionActiveUntilFieldNumber = 58;
        /// <summary>
        /// This and the other date-like values, such as creditCardExpirationDate_, are held as raw
        /// long numbers rather than DateTime. Any conversion therefore happens in the code that
        /// reads them.
        /// </summary>
        private long elevatedSessionActiveUntil_;
        public const int DomainPurchasedSeatCountFieldNumber = 59;
        private uint domainPurchasedSeatCount_;
        public const int DomainAssignedSeatCountFieldNumber = 60;
        private uint domainAssignedSeatCount_;
        public const int DomainPendingUserInvitationFieldNumber = 61;
        public const int CreditCardExpirationDateFieldNumber = 62;
        private long creditCardExpirationDate_;
        public const int FailedPaymentCountFieldNumber = 63;
        private uint failedPaymentCount_;
        public const int FailedPaymentAmountFieldNumber = 64;
        /// <summary>
        /// A double, so the amount carries binary floating-point rounding. It is stored apart from
        /// the currency string for field 65.
        /// </summary>
        private double failedPaymentAmount_;
        public const int FailedPaymentCurrencyFieldNumber = 65;
        public const int FailedPaymentCancellationDateFieldNumber = 66;
        private long failedPaymentCancellationDate_;
        public const int LoadingTresorListFieldNumber = 67;
        private bool loadingTresorList_;
        public const int LoadingContactListFieldNumber = 68;
        private bool loadingContactList_;
        public const int LoadingRecentsFieldNumber = 69;
        private bool loadingRecents_;
        public const int UnseenRecentsCountFieldNumber = 70;
        private uint unseenRecentsCount_;
        public const int ExcludedRecentsActionFieldNumber = 71;
        public const int CanChangePasswordFieldNumber = 72;
        private bool canChangePassword_;
        public const int CanChangePasswordWithCodeFieldNumber = 73;
        private bool canChangePasswordWithCode_;
        public const int AbTestFieldNumber = 74;
        public const int PromotionIdFieldNumber = 75;
        public const int CanMoveOrDownloadFromTrashFieldNumber = 76;
        private global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode canMoveOrDownloadFromTrash_;
        public const int AvailableLiveLinkTrackingStateFieldNumber = 77;
        public const int DefaultLiveLinkTrackingStateFieldNumber = 78;
        /// <summary>
        /// A single default value of the same enum type whose allowed values are listed in
        /// availableLiveLinkTrackingState_. Assigning one does not check it against the other.
        /// </summary>
        private global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.TrackingState defaultLiveLinkTrackingState_;
        public const int CanModifyLiveLinkPageviewTrackingFieldNumber = 79;
        private bool canModifyLiveLinkPageviewTracking_;
        public const int DefaultLiveLinkPageviewTrackingFieldNumber = 80;
        private bool defaultLiveLinkPageviewTracking_;
        public const int CanModifyLiveLinkDownloadProtectionStateFieldNumber = 81;
        private bool canModifyLiveLinkDownloadProtectionState_;
        public const int DefaultLiveLinkDownloadProtectionStateFieldNumber = 82;
        private bool defaultLiveLinkDownloadProtectionState_;
        public const int CanModifyLiveLinkEmailNotificationStateFieldNumber = 83;
        private bool canModifyLiveLinkEmailNotificationState_;
        public const int DefaultLiveLinkEmailNotificationStateFieldNumber = 84;
        private bool defaultLiveLinkEmailNotificationState_;
        public const int IsWatermarkForLiveLinksEnabledFieldNumber = 85;
        private bool isWatermarkForLiveLinksEnabled_;
        public const int DefaultLiveLinkWatermarkToggleStateFieldNumber = 86;
        private bool defaultLiveLinkWatermarkToggleState_;
        public const int DefaultLiveLinkWatermarkStaticTextToggleStateFieldNumber = 87;
        private bool defaultLiveLinkWatermarkStaticTextToggleState_;
        public const int DefaultLiveLinkWatermarkSettingsFieldNumber = 88;
        /// <summary>
        /// A nested message, so it may be null. The copy constructor clones it only when present.
        /// </summary>
        private global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.WatermarkSettings defaultLiveLinkWatermarkSettings_;
        public const int CanUseEmailWhitelistForLiveLinksFieldNumber = 89;
        private global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode canUseEmailWhitelistForLiveLinks_;
        public const int IsLiveLinkConsumptionTrackingEnabledFieldNumber = 90;
        private bool isLiveLinkConsumptionTrackingEnabled_;
        public const int CanUseDocumentScannerFieldNumber = 91;
        private global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode canUseDocumentScanner_;
        public const int CanUseIosAnnotationFieldNumber = 92;
        private global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode canUseIosAnnotation_;
        public const int ExperimentalFieldNumber = 93;
        public const int DomainManagementLevelFieldNumber = 94;
        /// <summary>
        /// The enum comes from the Login message's nested types, not from this class's Types.
        /// </summary>
        private global::Zenlavo.AsyncApi.Messages.Login.Types.DomainManagementLevel domainManagementLevel_;
        public const int CanCreateFileRequestLinkFieldNumber = 95;
        private global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode canCreateFileRequestLink_;
        public const int MaximumFileRequestLinkExpirationTimeFieldNumber = 96;
        private ulong maximumFileRequestLinkExpirationTime_;
        public const int DefaultFileRequestLinkExpirationTimeFieldNumber = 97;
        private ulong defaultFileRequestLinkExpirationTime_;
        public const int CanModifyFileRequestLinkExpirationTimeDaysFieldNumber = 98;
        private bool canModifyFileRequestLinkExpirationTimeDays_;
        public const int CanModifyFileRequestLinkExpirationTimeToggleFieldNumber = 99;
        private bool canModifyFileRequestLinkExpirationTimeToggle_;
        public const int DefaultFileRequestLinkExpirationTimeToggleStateFieldNumber = 100;
        private bool defaultFileRequestLinkExpirationTimeToggleState_;
        public const int DefaultFileRequestLinkEmailVerificationEnabledFieldNumber = 101;
        private bool defaultFileRequestLinkEmailVerificationEnabled_;
        public const int CanModifyFileRequestLinkVerificationStatusFieldNumber = 102;
        private bool canModifyFileRequestLinkVerificationStatus_;
        public const int DeviceIdFieldNumber = 103;
        public const int CanDeletePermanentlyFieldNumber = 104;
        private global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode canDeletePermanently_;
        public const int SsoActionFieldNumber = 105;
        /// <summary>
        /// Types.SsoAction is an enum stored by value, unlike the nested message fields declared
        /// just below it.
        /// </summary>
        private Types.SsoAction ssoAction_;
        public const int OutlookPluginConvertAttachmentsFieldNumber = 106;
        private bool outlookPluginConvertAttachments_;
        public const int IsEmailEncryptionAvailableFieldNumber = 107;
        private global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode isEmailEncryptionAvailable_;
        public const int IsLiveLinkAutoDeletionEnabledFieldNumber = 108;
        private bool isLiveLinkAutoDeletionEnabled_;
        public const int EmailDlpSettingsFieldNumber = 109;
        /// <summary>
        /// This and customBranding_ and esignState_ are nested message fields that start null and
        /// are cloned, not shared, when this object is copied.
        /// </summary>
        private Types.EmailDlpSettings emailDlpSettings_;
        public const int TrackingIdFieldNumber = 110;
        public const int CustomBrandingFieldNumber = 111;
        private Types.CustomBranding customBranding_;
        public const int AvailableProductFieldNumber = 112;
        public const int ServerInReadOnlyModeFieldNumber = 113;
        private bool serverInReadOnlyMode_;
        public const int EsignStateFieldNumber = 114;
        private Types.EsignState esignState_;
        public const int RootTresorForSubtresorFieldNumber = 115;
        public const int DesktopOutlookPluginInstallModeFieldNumber = 116;
        private Types.DesktopOutlookPluginInstallMode desktopOutlookPluginInstallMode_;
        public const int IsV3TresorCreationForcedFieldNumber = 117;
        private bool isV3TresorCreationForced_;
        public const int CanCreateWritableLiveLinkFieldNumber = 118;
        private global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode canCreateWritableLiveLink_;
        public const int AvailableSurveyVariantFieldNumber = 119;
        public const int CanDismissGamificationFieldNumber = 120;
        private bool canDismissGamification_;

        /// <summary>
        /// List fields are readonly and created empty by their initializers, so a new instance
        /// never starts with a null list. Only a constructor may reassign them, which the copy
        /// constructor does with clones.
        /// </summary>
        private readonly pbc::RepeatedField<Types.DataCenter> dataCenter_ = new pbc::RepeatedField<Types.DataCenter>();
        private readonly pbc::RepeatedField<Types.GamificationCampaign> gamificationCampaign_ = new pbc::RepeatedField<Types.GamificationCampaign>();
        /// <summary>
        /// Singular strings start as empty strings rather than null.
        /// </summary>
        private string domainId_ = "";
        private string domainName_ = "";
        private string domainGroupName_ = "";
        private string domainRecoveryFingerprint_ = "";
        /// <summary>
        /// A list of plain strings. The copy constructor gives each copy its own list, so adding to
        /// one does not change the other.
        /// </summary>
        private readonly pbc::RepeatedField<string> domainPendingUserInvitation_ = new pbc::RepeatedField<string>();
        private string failedPaymentCurrency_ = "";
        /// <summary>
        /// A list of enum values taken from the ActivityGroup message's nested Action type.
        /// </summary>
        private readonly pbc::RepeatedField<global::Zenlavo.AsyncApi.Messages.ActivityGroup.Types.Action> excludedRecentsAction_ = new pbc::RepeatedField<global::Zenlavo.AsyncApi.Messages.ActivityGroup.Types.Action>();
        private readonly pbc::RepeatedField<Types.ABTest> abTest_ = new pbc::RepeatedField<Types.ABTest>();
        private string promotionId_ = "";
        private readonly pbc::RepeatedField<global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.TrackingState> availableLiveLinkTrackingState_ = new pbc::RepeatedField<global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.TrackingState>();
        private readonly pbc::RepeatedField<string> experimental_ = new pbc::RepeatedField<string>();
        private string deviceId_ = "";
        private string trackingId_ = "";
        private readonly pbc::RepeatedField<string> availableProduct_ = new pbc::RepeatedField<string>();
        /// <summary>
        /// A list of nested message elements. Cloning it gives the copy a separate list object.
        /// </summary>
        private readonly pbc::RepeatedField<Types.RootTresorForSubtresor> rootTresorForSubtresor_ = new pbc::RepeatedField<Types.RootTresorForSubtresor>();
        private readonly pbc::RepeatedField<string> availableSurveyVariant_ = new pbc::RepeatedField<string>();

        /// <summary>
        /// Static parser for reading UserspaceState instances from encoded input. Being static, one
        /// instance is shared by every caller.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<global::Zenlavo.AsyncApi.Messages.UserspaceState> Parser =>
            _parser;

        /// <summary>
        /// Explicit interface member, so code holding only an IMessage reaches the same descriptor
        /// object as the static Descriptor property.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor => Descriptor;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor =>
            global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor
                .MessageTypes[CanUseEmailWhitelistForLiveLinksFieldNumber];

        /// <summary>
        /// The parameterless constructor runs the field initializers: scalars start at zero or
        /// false, enums at their zero value, strings empty, lists empty and nested messages null.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public UserspaceState() { }

        /// <summary>
        /// Copy constructor used by Clone. Chaining to this() first runs the initializers, then
        /// each line overwrites one field with the source's value. Value types and strings are
        /// assigned directly, lists get their own Clone, and nested messages are cloned only when
        /// present. A field left out of this list keeps its default in the copy, so each new field
        /// needs a line here. Passing null throws NullReferenceException on the first read of
        /// other.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public UserspaceState(global::Zenlavo.AsyncApi.Messages.UserspaceState other) : this()
        {
            // Enum, numeric and bool values are copied by value, so no clone is needed.
            state_ = other.state_;
            // Strings are shared by reference, which is harmless because .NET strings cannot be
            // changed in place.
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
            // The list is cloned rather than shared, so adding or removing items on the copy
            // leaves the source's list untouched. The clone replaces the empty list made by the
            // initializer.
            dataCenter_ = other.dataCenter_.Clone();
            gamificationCampaign_ = other.gamificationCampaign_.Clone();
            restrictionState_ = other.restrictionState_;
            tresorSharingPolicy_ = other.tresorSharingPolicy_;
            batchFileRestoreAvailable_ = other.batchFileRestoreAvailable_;
            domainId_ = other.domainId_;
            domainName_ = other.domainName_;
            domainGroupName_ = other.domainGroupName_;
            // The null-conditional call keeps an absent value absent. If the source field is null,
            // the copy gets null and Clone is not called; otherwise the copy gets the object Clone
            // returns instead of the source's reference.
            domainOwner_ = other.domainOwner_?.Clone();
            domainInviter_ = other.domainInviter_?.Clone();
            domainIsOwner_ = other.domainIsOwner_;
            domainIsAdmin_ = other.domainIsAdmin_;
            domainIsRecoveryadmin_ = other.domainIsRecoveryadmin_;
            domainStatus_ = other.domainStatus_;
            domainRecoveryEnabled_ = other.domainRecoveryEnabled_;
            domainRecoveryHasToAccept_ = other.domainRecoveryHasToAccept_;
            domainRecoveryNeedFingerprintReaccept_ = other.domainRecoveryNeedFingerprintReaccept_;
            domainRecoveryAdmin_ = other.domainRecoveryAdmin_?.Clone();
            domainRecoveryFingerprint_ = other.domainRecoveryFingerprint_;
            elevatedSessionActive_ = other.elevatedSessionActive_;
            elevatedSessionActiveUntil_ = other.elevatedSessionActiveUntil_;
            domainPurchasedSeatCount_ = other.domainPurchasedSeatCount_;
            domainAssignedSeatCount_ = other.domainAssignedSeatCount_;
            // Pending invitations are plain strings, yet the list itself is still cloned so that
            // the two objects do not share one mutable collection.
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
            // Uses the same null-preserving clone as the user fields above, applied to the nested
            // watermark settings message.
            defaultLiveLinkWatermarkSettings_ = other.defaultLiveLinkWatermarkSettings_?.Clone();
            canUseEmailWhitelistForLiveLinks_ = other.canUseEmailWhitelistForLiveLinks_;
            isLiveLinkConsumptionTrackingEnabled_ = other.isLiveLinkConsumptionTrackingEnabled_;
            canUseDocumentScanner_ = other.canUseDocumentScanner_;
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
            // Uses the same pattern for the remaining nested messages, so a missing settings
            // object on the source stays missing on the copy.
            emailDlpSettings_ = other.emailDlpSettings_?.Clone();
            trackingId_ = other.trackingId_;
            customBranding_ = other.customBranding_?.Clone();
            availableProduct_ = other.availableProduct_.Clone();
            serverInReadOnlyMode_ = other.serverInReadOnlyMode_;
            esignState_ = other.esignState_?.Clone();
            rootTresorForSubtresor_ = other.rootTresorForSubtresor_.Clone();
            desktopOutlookPluginInstallMode_ = other.desktopOutlookPluginInstallMode_;
            isV3TresorCreationForced_ = other.isV3TresorCreationForced_;
            canCreateWritableLiveLink_ = other.canCreateWritableLiveLink_;
            availableSurveyVariant_ = other.availableSurveyVariant_.Clone();
            canDismissGamification_ = other.canDismissGamification_;
            // Unknown fields are handled last through the static helper, because the field starts
            // null and may still be null on the source.
            _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        /// <summary>
        /// Returns a new instance by running the copy constructor on this object, so the depth of
        /// the copy is exactly what that constructor does. This is the member that satisfies the
        /// IDeepCloneable interface named on the class.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::Zenlavo.AsyncApi.Messages.UserspaceState Clone() =>
            new global::Zenlavo.AsyncApi.Messages.UserspaceState(this);

        /// <summary>
        /// A plain pass-through property with no validation. Any value of the enum type is stored
        /// as given, including a number that has no named member.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Types.State State
        {
            get { return state_; }
            set { state_ = value; }
        }

        /// <summary>
        /// Backing field for Email, declared beside its property. It starts as an empty string, and
        /// the setter below refuses null.
        /// </summary>
        private string email_ = "";

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string Email
        {
            get { return email_; }
            // ProtoPreconditions.CheckNotNull throws ArgumentNullException for null and otherwise
            // returns the value. Assigning null therefore raises an exception and leaves the old
            // email in place, while an empty string is accepted.
            set { email_ = pb::ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        /// <summary>
        /// Backing field for FirstName, with the same empty start as email_.
        /// </summary>
        private string firstName_ = "";

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string FirstName
        {
            get { return firstName_; }
            // Same null check as Email. Clearing a name means assigning an empty string, not null.
            set { firstName_ = pb::ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        private string lastName_ = "";

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string LastName
        {
            get { return lastName_; }
            // Same null check again. A failed assignment leaves lastName_ unchanged because the
            // exception is thrown before the store.
            set { lastName_ = pb::ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        /// <summary>
        /// The setter stores any enum value, so an undefined number is kept rather than rejected.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Types.SubscriptionType SubscriptionType
        {
            get { return subscriptionType_; }
            set { subscriptionType_ = value; }
        }

        /// <summary>
        /// An unsigned 64-bit value, so a negative size cannot be stored. The setter does not
        /// compare it with MaximumStorage, so for example a used value of 500 with a maximum of 100
        /// is kept exactly as set.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ulong UsedStorage
        {
            get { return usedStorage_; }
            set { usedStorage_ = value; }
        }

        /// <summary>
        /// Kept apart from UsedStorage. The setter does not add the two or compare them with the
        /// maximum.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ulong TrashStorage
        {
            get { return trashStorage_; }
            set { trashStorage_ = value; }
        }

        /// <summary>
        /// A fresh instance has zero here, the same value a caller might assign on purpose. A
        /// reader therefore cannot tell "not set" from "zero" by this field alone.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ulong MaximumStorage
        {
            get { return maximumStorage_; }
            set { maximumStorage_ = value; }
        }

        /// <summary>
        /// A 32-bit unsigned count, unlike the 64-bit storage values. Assigning from a long or
        /// ulong needs an explicit cast, which can truncate silently in an unchecked context.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public uint MaximumTresorCount
        {
            get { return maximumTresorCount_; }
            set { maximumTresorCount_ = value; }
        }

        /// <summary>
        /// Typed as an error code, so callers compare against enum members instead of testing a
        /// bool.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode CanCreateTresor
        {
            get { return canCreateTresor_; }
            set { canCreateTresor_ = value; }
        }

        /// <summary>
        /// Same 64-bit unsigned width as the storage fields, so sizes can be compared with them
        /// without a cast.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ulong MaximumUploadFileSize
        {
            get { return maximumUploadFileSize_; }
            set { maximumUploadFileSize_ = value; }
        }

        /// <summary>
        /// A simple flag with no link to LiveLinkSharingPolicy; the setter does not change the
        /// policy when this changes.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool IsLiveLinkSharingSettingsPolicyInEffect
        {
            get { return isLiveLinkSharingSettingsPolicyInEffect_; }
            set { isLiveLinkSharingSettingsPolicyInEffect_ = value; }
        }

        /// <summary>
        /// The default toggle and the CanModifyPasswordProtectionToggle flag below are separate
        /// fields. Setting one does not change or check the other.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool DefaultPasswordProtectionToggleState
        {
            get { return defaultPasswordProtectionToggleState_; }
            set { defaultPasswordProtectionToggleState_ = value; }
        }

        /// <summary>
        /// Stored independently of the default above, so a caller can still set the default while
        /// this is false.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool CanModifyPasswordProtectionToggle
        {
            get { return canModifyPasswordProtectionToggle_; }
            set { canModifyPasswordProtectionToggle_ = value; }
        }

        /// <summary>
        /// Uses the same Types.SharingPolicy enum as tresorSharingPolicy_, but the two fields are
        /// stored and set separately.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Types.SharingPolicy LiveLinkSharingPolicy
        {
            get { return liveLinkSharingPolicy_; }
            set { liveLinkSharingPolicy_ = value; }
        }

        /// <summary>
        /// Unsigned 64-bit limit. The period it applies to is not held in this class.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ulong MaximumPeriodicLiveLinkCreationLimit
        {
            get { return maximumPeriodicLiveLinkCreationLimit_; }
            set { maximumPeriodicLiveLinkCreationLimit_ = value; }
        }

        /// <summary>
        /// A separate limit from MaximumUploadFileSize. Both are stored as given with no ordering
        /// between them.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ulong MaximumLiveLinkFileSize
        {
            get { return maximumLiveLinkFileSize_; }
            set { maximumLiveLinkFileSize_ = value; }
        }

        /// <summary>
        /// A 32-bit unsigned value; the unit is not stated in this class.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public uint MaximumLiveLinkExpirationTime
        {
            get { return maximumLiveLinkExpirationTime_; }
            set { maximumLiveLinkExpirationTime_ = value; }
        }

        /// <summary>
        /// Not clamped to MaximumLiveLinkExpirationTime: a default of 30 with a maximum of 7 is
        /// stored as given. Any reconciling of the two is left to the code that reads them.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public uint DefaultLiveLinkExpirationTime
        {
            get { return defaultLiveLinkExpirationTime_; }
            set { defaultLiveLinkExpirationTime_ = value; }
        }

        /// <summary>
        /// Default on/off state for the expiration toggle, independent of the numeric default
        /// above.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool DefaultExpirationTimeToggleState
        {
            get { return defaultExpirationTimeToggleState_; }
            set { defaultExpirationTimeToggleState_ = value; }
        }

        /// <summary>
        /// Permission flag paired with the default toggle above. The setter does not enforce the
        /// pairing.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool CanModifyExpirationTimeToggle
        {
            get { return canModifyExpirationTimeToggle_; }
            set { canModifyExpirationTimeToggle_ = value; }
        }

        /// <summary>
        /// A separate flag from the toggle permission above, so changing the toggle and changing
        /// the number of days can be allowed or blocked independently.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool CanModifyExpirationTimeDays
        {
            get { return canModifyExpirationTimeDays_; }
            set { canModifyExpirationTimeDays_ = value; }
        }

        /// <summary>
        /// Pairs with defaultLiveLinkOpenLimit_ (field 25), which is likewise a uint. As with
        /// expiration, the default is not checked against this maximum when either is set.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public uint MaximumLiveLinkOpenLimit
        {
            get { return maximumLiveLinkOpenLimit_; }
            set { maximumLiveLinkOpenLimit_ = value; }
        }
    }
}
