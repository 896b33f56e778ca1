/*
 * Gives UserspaceState message value semantics. Equals compares fields one at a time and returns
 * false at the first difference, GetHashCode folds the same fields into one int with XOR, and
 * ToString renders the message as diagnostic JSON. The two methods must stay in step, because
 * hash-based collections rely on equal messages producing equal hashes, so a field added to one
 * needs a matching entry in the other. Both read the same backing fields; if a field changes after
 * the message is stored as a dictionary key or set element, later lookups hash differently and
 * miss it.
 */
using pb = global::Google.Protobuf;

namespace Zenlavo.AsyncApi.Messages {
  public sealed partial class UserspaceState : pb::IMessage<UserspaceState>
      , global::System.IEquatable<UserspaceState>
      , pb::IDeepCloneable<UserspaceState>
  {
    /// <summary>
    /// Under Just My Code the debugger steps over this method rather than into it.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(UserspaceState other) {
      // A null argument can never equal an existing instance, so false is returned before any
      // member of other is read; without this check the field comparisons below would throw
      // NullReferenceException.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // Comparing an instance with itself short-circuits to true and skips the long comparison
      // chain below.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Scalar, enum and string fields are compared with the != operator; for strings that is
      // ordinal value comparison, so "a" and "A" differ and no culture rules apply. The first
      // mismatch returns false, so the order of these checks changes only how soon the method
      // returns, not its result.
      if (State != other.State) return false;
      if (Email != other.Email) return false;
      if (FirstName != other.FirstName) return false;
      if (LastName != other.LastName) return false;
      if (SubscriptionType != other.SubscriptionType) return false;
      if (UsedStorage != other.UsedStorage) return false;
      if (TrashStorage != other.TrashStorage) return false;
      if (MaximumStorage != other.MaximumStorage) return false;
      if (MaximumTresorCount != other.MaximumTresorCount) return false;
      if (CanCreateTresor != other.CanCreateTresor) return false;
      if (MaximumUploadFileSize != other.MaximumUploadFileSize) return false;
      if (IsLiveLinkSharingSettingsPolicyInEffect != other.IsLiveLinkSharingSettingsPolicyInEffect) return false;
      if (DefaultPasswordProtectionToggleState != other.DefaultPasswordProtectionToggleState) return false;
      if (CanModifyPasswordProtectionToggle != other.CanModifyPasswordProtectionToggle) return false;
      if (LiveLinkSharingPolicy != other.LiveLinkSharingPolicy) return false;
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
      // Fields read through their trailing-underscore backing field are compared with their own
      // instance Equals, called without a null check, so such a field must be non-null here or the
      // call throws; GetHashCode below makes the same assumption.
      if(!dataCenter_.Equals(other.dataCenter_)) return false;
      if(!gamificationCampaign_.Equals(other.gamificationCampaign_)) return false;
      if (RestrictionState != other.RestrictionState) return false;
      if (TresorSharingPolicy != other.TresorSharingPolicy) return false;
      if (BatchFileRestoreAvailable != other.BatchFileRestoreAvailable) return false;
      if (DomainId != other.DomainId) return false;
      if (DomainName != other.DomainName) return false;
      if (DomainGroupName != other.DomainGroupName) return false;
      // Nested message properties go through static object.Equals, which treats two nulls as
      // equal, one null as unequal, and otherwise defers to the nested type's Equals; DomainOwner
      // unset on both sides therefore counts as a match.
      if (!object.Equals(DomainOwner, other.DomainOwner)) return false;
      if (!object.Equals(DomainInviter, other.DomainInviter)) return false;
      if (DomainIsOwner != other.DomainIsOwner) return false;
      if (DomainIsAdmin != other.DomainIsAdmin) return false;
      if (DomainIsRecoveryadmin != other.DomainIsRecoveryadmin) return false;
      if (DomainStatus != other.DomainStatus) return false;
      if (DomainRecoveryEnabled != other.DomainRecoveryEnabled) return false;
      if (DomainRecoveryHasToAccept != other.DomainRecoveryHasToAccept) return false;
      if (DomainRecoveryNeedFingerprintReaccept != other.DomainRecoveryNeedFingerprintReaccept) return false;
      if (!object.Equals(DomainRecoveryAdmin, other.DomainRecoveryAdmin)) return false;
      if (DomainRecoveryFingerprint != other.DomainRecoveryFingerprint) return false;
      if (ElevatedSessionActive != other.ElevatedSessionActive) return false;
      if (ElevatedSessionActiveUntil != other.ElevatedSessionActiveUntil) return false;
      if (DomainPurchasedSeatCount != other.DomainPurchasedSeatCount) return false;
      if (DomainAssignedSeatCount != other.DomainAssignedSeatCount) return false;
      if(!domainPendingUserInvitation_.Equals(other.domainPendingUserInvitation_)) return false;
      if (CreditCardExpirationDate != other.CreditCardExpirationDate) return false;
      if (FailedPaymentCount != other.FailedPaymentCount) return false;
      // The double is compared by its raw bit pattern rather than with ==, so two NaN values with
      // identical bits count as equal while 0.0 and -0.0 differ; plain == would make a NaN-holding
      // message unequal to itself.
      if (!pb::Collections.ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(FailedPaymentAmount, other.FailedPaymentAmount)) return false;
      if (FailedPaymentCurrency != other.FailedPaymentCurrency) return false;
      if (FailedPaymentCancellationDate != other.FailedPaymentCancellationDate) return false;
      if (LoadingTresorList != other.LoadingTresorList) return false;
      if (LoadingContactList != other.LoadingContactList) return false;
      if (LoadingRecents != other.LoadingRecents) return false;
      if (UnseenRecentsCount != other.UnseenRecentsCount) return false;
      if(!excludedRecentsAction_.Equals(other.excludedRecentsAction_)) return false;
      if (CanChangePassword != other.CanChangePassword) return false;
      if (CanChangePasswordWithCode != other.CanChangePasswordWithCode) return false;
      if(!abTest_.Equals(other.abTest_)) return false;
      if (PromotionId != other.PromotionId) return false;
      if (CanCreateDrmTresor != other.CanCreateDrmTresor) return false;
      if (CanMoveOrDownloadFromTrash != other.CanMoveOrDownloadFromTrash) return false;
      if(!availableLiveLinkTrackingState_.Equals(other.availableLiveLinkTrackingState_)) return false;
      if (DefaultLiveLinkTrackingState != other.DefaultLiveLinkTrackingState) return false;
      if (CanModifyLiveLinkPageviewTracking != other.CanModifyLiveLinkPageviewTracking) return false;
      if (DefaultLiveLinkPageviewTracking != other.DefaultLiveLinkPageviewTracking) return false;
      if (CanModifyLiveLinkDownloadProtectionState != other.CanModifyLiveLinkDownloadProtectionState) return false;
      if (DefaultLiveLinkDownloadProtectionState != other.DefaultLiveLinkDownloadProtectionState) return false;
      if (CanModifyLiveLinkEmailNotificationState != other.CanModifyLiveLinkEmailNotificationState) return false;
      if (DefaultLiveLinkEmailNotificationState != other.DefaultLiveLinkEmailNotificationState) return false;
      if (IsWatermarkForLiveLinksEnabled != other.IsWatermarkForLiveLinksEnabled) return false;
      if (DefaultLiveLinkWatermarkToggleState != other.DefaultLiveLinkWatermarkToggleState) return false;
      if (DefaultLiveLinkWatermarkStaticTextToggleState != other.DefaultLiveLinkWatermarkStaticTextToggleState) return false;
      if (!object.Equals(DefaultLiveLinkWatermarkSettings, other.DefaultLiveLinkWatermarkSettings)) return false;
      if (CanUseEmailWhitelistForLiveLinks != other.CanUseEmailWhitelistForLiveLinks) return false;
      if (IsLiveLinkConsumptionTrackingEnabled != other.IsLiveLinkConsumptionTrackingEnabled) return false;
      if (CanUseDocumentScanner != other.CanUseDocumentScanner) return false;
      if (CanUseFileLocking != other.CanUseFileLocking) return false;
      if (CanUseIosAnnotation != other.CanUseIosAnnotation) return false;
      if(!experimental_.Equals(other.experimental_)) return false;
      if (DomainManagementLevel != other.DomainManagementLevel) return false;
      if (CanCreateFileRequestLink != other.CanCreateFileRequestLink) return false;
      if (MaximumFileRequestLinkExpirationTime != other.MaximumFileRequestLinkExpirationTime) return false;
      if (DefaultFileRequestLinkExpirationTime != other.DefaultFileRequestLinkExpirationTime) return false;
      if (CanModifyFileRequestLinkExpirationTimeDays != other.CanModifyFileRequestLinkExpirationTimeDays) return false;
      if (CanModifyFileRequestLinkExpirationTimeToggle != other.CanModifyFileRequestLinkExpirationTimeToggle) return false;
      if (DefaultFileRequestLinkExpirationTimeToggleState != other.DefaultFileRequestLinkExpirationTimeToggleState) return false;
      if (DefaultFileRequestLinkEmailVerificationEnabled != other.DefaultFileRequestLinkEmailVerificationEnabled) return false;
      if (CanModifyFileRequestLinkVerificationStatus != other.CanModifyFileRequestLinkVerificationStatus) return false;
      if (DeviceId != other.DeviceId) return false;
      if (CanDeletePermanently != other.CanDeletePermanently) return false;
      if (SsoAction != other.SsoAction) return false;
      if (OutlookPluginConvertAttachments != other.OutlookPluginConvertAttachments) return false;
      if (IsEmailEncryptionAvailable != other.IsEmailEncryptionAvailable) return false;
      if (IsLiveLinkAutoDeletionEnabled != other.IsLiveLinkAutoDeletionEnabled) return false;
      if (!object.Equals(EmailDlpSettings, other.EmailDlpSettings)) return false;
      if (TrackingId != other.TrackingId) return false;
      if (!object.Equals(CustomBranding, other.CustomBranding)) return false;
      if(!availableProduct_.Equals(other.availableProduct_)) return false;
      if (ServerInReadOnlyMode != other.ServerInReadOnlyMode) return false;
      if (!object.Equals(EsignState, other.EsignState)) return false;
      if(!rootTresorForSubtresor_.Equals(other.rootTresorForSubtresor_)) return false;
      if (DesktopOutlookPluginInstallMode != other.DesktopOutlookPluginInstallMode) return false;
      if (IsV3TresorCreationForced != other.IsV3TresorCreationForced) return false;
      if (CanCreateWritableLiveLink != other.CanCreateWritableLiveLink) return false;
      if(!availableSurveyVariant_.Equals(other.availableSurveyVariant_)) return false;
      if (CanDismissGamification != other.CanDismissGamification) return false;
      // Unknown fields, the data parsed from tags this message type does not declare, also decide
      // equality, so two messages with identical declared fields can still be unequal; the
      // two-argument static Equals used here tolerates either side being null.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // The hash starts at 1 and each field is mixed in with XOR, which is order-independent, so
      // reordering the lines below leaves the result unchanged. Equal messages must yield equal
      // hashes, which holds as long as this method reads only values that Equals compares. The
      // reverse is not guaranteed: true.GetHashCode() is 1, so two true flags cancel, e.g. 1 ^ 1 ^
      // 1 = 1, the same as with both flags false.
      int hash = 1;
      // A field holding its default (zero, false, empty string, null) is skipped, so it leaves the
      // hash unchanged. Enums are tested against the literal 0, the one integer constant C#
      // converts to any enum type implicitly.
      if (State != 0) hash ^= State.GetHashCode();
      // Strings are tested by Length rather than against an empty literal. string.GetHashCode is
      // not guaranteed stable across processes or runtime versions, so these hashes are only
      // meaningful in memory and must not be persisted or sent elsewhere.
      if (Email.Length != 0) hash ^= Email.GetHashCode();
      if (FirstName.Length != 0) hash ^= FirstName.GetHashCode();
      if (LastName.Length != 0) hash ^= LastName.GetHashCode();
      if (SubscriptionType != 0) hash ^= SubscriptionType.GetHashCode();
      // Unsigned 64-bit values are tested against 0UL; ulong.GetHashCode XORs the upper and lower
      // 32-bit halves, so for example 4294967296 (upper half 1, lower half 0) and 1 hash
      // identically.
      if (UsedStorage != 0UL) hash ^= UsedStorage.GetHashCode();
      if (TrashStorage != 0UL) hash ^= TrashStorage.GetHashCode();
      if (MaximumStorage != 0UL) hash ^= MaximumStorage.GetHashCode();
      if (MaximumTresorCount != 0) hash ^= MaximumTresorCount.GetHashCode();
      if (CanCreateTresor != 0) hash ^= CanCreateTresor.GetHashCode();
      if (MaximumUploadFileSize != 0UL) hash ^= MaximumUploadFileSize.GetHashCode();
      if (IsLiveLinkSharingSettingsPolicyInEffect != false) hash ^= IsLiveLinkSharingSettingsPolicyInEffect.GetHashCode();
      if (DefaultPasswordProtectionToggleState != false) hash ^= DefaultPasswordProtectionToggleState.GetHashCode();
      if (CanModifyPasswordProtectionToggle != false) hash ^= CanModifyPasswordProtectionToggle.GetHashCode();
      if (LiveLinkSharingPolicy != 0) hash ^= LiveLinkSharingPolicy.GetHashCode();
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
      // These backing fields are hashed unconditionally, matching their unconditional Equals
      // above; their GetHashCode call likewise requires them to be non-null.
      hash ^= dataCenter_.GetHashCode();
      hash ^= gamificationCampaign_.GetHashCode();
      if (RestrictionState != 0) hash ^= RestrictionState.GetHashCode();
      if (TresorSharingPolicy != 0) hash ^= TresorSharingPolicy.GetHashCode();
      if (BatchFileRestoreAvailable != false) hash ^= BatchFileRestoreAvailable.GetHashCode();
      if (DomainId.Length != 0) hash ^= DomainId.GetHashCode();
      if (DomainName.Length != 0) hash ^= DomainName.GetHashCode();
      if (DomainGroupName.Length != 0) hash ^= DomainGroupName.GetHashCode();
      // Nested messages test the backing field for null but hash through the property; a null
      // nested message contributes nothing, consistent with object.Equals treating two nulls as
      // equal.
      if (domainOwner_ != null) hash ^= DomainOwner.GetHashCode();
      if (domainInviter_ != null) hash ^= DomainInviter.GetHashCode();
      if (DomainIsOwner != false) hash ^= DomainIsOwner.GetHashCode();
      if (DomainIsAdmin != false) hash ^= DomainIsAdmin.GetHashCode();
      if (DomainIsRecoveryadmin != false) hash ^= DomainIsRecoveryadmin.GetHashCode();
      if (DomainStatus != 0) hash ^= DomainStatus.GetHashCode();
      if (DomainRecoveryEnabled != false) hash ^= DomainRecoveryEnabled.GetHashCode();
      if (DomainRecoveryHasToAccept != false) hash ^= DomainRecoveryHasToAccept.GetHashCode();
      if (DomainRecoveryNeedFingerprintReaccept != false) hash ^= DomainRecoveryNeedFingerprintReaccept.GetHashCode();
      if (domainRecoveryAdmin_ != null) hash ^= DomainRecoveryAdmin.GetHashCode();
      if (DomainRecoveryFingerprint.Length != 0) hash ^= DomainRecoveryFingerprint.GetHashCode();
      if (ElevatedSessionActive != false) hash ^= ElevatedSessionActive.GetHashCode();
      // Signed 64-bit values are tested against 0L, and long.GetHashCode likewise combines both
      // 32-bit halves into one int.
      if (ElevatedSessionActiveUntil != 0L) hash ^= ElevatedSessionActiveUntil.GetHashCode();
      if (DomainPurchasedSeatCount != 0) hash ^= DomainPurchasedSeatCount.GetHashCode();
      if (DomainAssignedSeatCount != 0) hash ^= DomainAssignedSeatCount.GetHashCode();
      hash ^= domainPendingUserInvitation_.GetHashCode();
      if (CreditCardExpirationDate != 0L) hash ^= CreditCardExpirationDate.GetHashCode();
      if (FailedPaymentCount != 0) hash ^= FailedPaymentCount.GetHashCode();
      // The double is hashed with the same bitwise comparer Equals uses, so NaNs that Equals
      // treats as equal also hash alike. The != 0D guard is false for -0.0 as well, so both zeros
      // add nothing here even though Equals tells them apart; they merely collide, which a hash
      // code is allowed to do.
      if (FailedPaymentAmount != 0D) hash ^= pb::Collections.ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(FailedPaymentAmount);
      if (FailedPaymentCurrency.Length != 0) hash ^= FailedPaymentCurrency.GetHashCode();
      if (FailedPaymentCancellationDate != 0L) hash ^= FailedPaymentCancellationDate.GetHashCode();
      if (LoadingTresorList != false) hash ^= LoadingTresorList.GetHashCode();
      if (LoadingContactList != false) hash ^= LoadingContactList.GetHashCode();
      if (LoadingRecents != false) hash ^= LoadingRecents.GetHashCode();
      if (UnseenRecentsCount != 0) hash ^= UnseenRecentsCount.GetHashCode();
      hash ^= excludedRecentsAction_.GetHashCode();
      if (CanChangePassword != false) hash ^= CanChangePassword.GetHashCode();
      if (CanChangePasswordWithCode != false) hash ^= CanChangePasswordWithCode.GetHashCode();
      hash ^= abTest_.GetHashCode();
      if (PromotionId.Length != 0) hash ^= PromotionId.GetHashCode();
      if (CanCreateDrmTresor != false) hash ^= CanCreateDrmTresor.GetHashCode();
      if (CanMoveOrDownloadFromTrash != 0) hash ^= CanMoveOrDownloadFromTrash.GetHashCode();
      hash ^= availableLiveLinkTrackingState_.GetHashCode();
      if (DefaultLiveLinkTrackingState != 0) hash ^= DefaultLiveLinkTrackingState.GetHashCode();
      if (CanModifyLiveLinkPageviewTracking != false) hash ^= CanModifyLiveLinkPageviewTracking.GetHashCode();
      if (DefaultLiveLinkPageviewTracking != false) hash ^= DefaultLiveLinkPageviewTracking.GetHashCode();
      if (CanModifyLiveLinkDownloadProtectionState != false) hash ^= CanModifyLiveLinkDownloadProtectionState.GetHashCode();
      if (DefaultLiveLinkDownloadProtectionState != false) hash ^= DefaultLiveLinkDownloadProtectionState.GetHashCode();
      if (CanModifyLiveLinkEmailNotificationState != false) hash ^= CanModifyLiveLinkEmailNotificationState.GetHashCode();
      if (DefaultLiveLinkEmailNotificationState != false) hash ^= DefaultLiveLinkEmailNotificationState.GetHashCode();
      if (IsWatermarkForLiveLinksEnabled != false) hash ^= IsWatermarkForLiveLinksEnabled.GetHashCode();
      if (DefaultLiveLinkWatermarkToggleState != false) hash ^= DefaultLiveLinkWatermarkToggleState.GetHashCode();
      if (DefaultLiveLinkWatermarkStaticTextToggleState != false) hash ^= DefaultLiveLinkWatermarkStaticTextToggleState.GetHashCode();
      if (defaultLiveLinkWatermarkSettings_ != null) hash ^= DefaultLiveLinkWatermarkSettings.GetHashCode();
      if (CanUseEmailWhitelistForLiveLinks != 0) hash ^= CanUseEmailWhitelistForLiveLinks.GetHashCode();
      if (IsLiveLinkConsumptionTrackingEnabled != false) hash ^= IsLiveLinkConsumptionTrackingEnabled.GetHashCode();
      if (CanUseDocumentScanner != 0) hash ^= CanUseDocumentScanner.GetHashCode();
      if (CanUseFileLocking != 0) hash ^= CanUseFileLocking.GetHashCode();
      if (CanUseIosAnnotation != 0) hash ^= CanUseIosAnnotation.GetHashCode();
      hash ^= experimental_.GetHashCode();
      if (DomainManagementLevel != 0) hash ^= DomainManagementLevel.GetHashCode();
      if (CanCreateFileRequestLink != 0) hash ^= CanCreateFileRequestLink.GetHashCode();
      if (MaximumFileRequestLinkExpirationTime != 0UL) hash ^= MaximumFileRequestLinkExpirationTime.GetHashCode();
      if (DefaultFileRequestLinkExpirationTime != 0UL) hash ^= DefaultFileRequestLinkExpirationTime.GetHashCode();
      if (CanModifyFileRequestLinkExpirationTimeDays != false) hash ^= CanModifyFileRequestLinkExpirationTimeDays.GetHashCode();
      if (CanModifyFileRequestLinkExpirationTimeToggle != false) hash ^= CanModifyFileRequestLinkExpirationTimeToggle.GetHashCode();
      if (DefaultFileRequestLinkExpirationTimeToggleState != false) hash ^= DefaultFileRequestLinkExpirationTimeToggleState.GetHashCode();
      if (DefaultFileRequestLinkEmailVerificationEnabled != false) hash ^= DefaultFileRequestLinkEmailVerificationEnabled.GetHashCode();
      if (CanModifyFileRequestLinkVerificationStatus != false) hash ^= CanModifyFileRequestLinkVerificationStatus.GetHashCode();
      if (DeviceId.Length != 0) hash ^= DeviceId.GetHashCode();
      if (CanDeletePermanently != 0) hash ^= CanDeletePermanently.GetHashCode();
      if (SsoAction != 0) hash ^= SsoAction.GetHashCode();
      if (OutlookPluginConvertAttachments != false) hash ^= OutlookPluginConvertAttachments.GetHashCode();
      if (IsEmailEncryptionAvailable != 0) hash ^= IsEmailEncryptionAvailable.GetHashCode();
      if (IsLiveLinkAutoDeletionEnabled != false) hash ^= IsLiveLinkAutoDeletionEnabled.GetHashCode();
      if (emailDlpSettings_ != null) hash ^= EmailDlpSettings.GetHashCode();
      if (TrackingId.Length != 0) hash ^= TrackingId.GetHashCode();
      if (customBranding_ != null) hash ^= CustomBranding.GetHashCode();
      hash ^= availableProduct_.GetHashCode();
      if (ServerInReadOnlyMode != false) hash ^= ServerInReadOnlyMode.GetHashCode();
      if (esignState_ != null) hash ^= EsignState.GetHashCode();
      hash ^= rootTresorForSubtresor_.GetHashCode();
      if (DesktopOutlookPluginInstallMode != 0) hash ^= DesktopOutlookPluginInstallMode.GetHashCode();
      if (IsV3TresorCreationForced != false) hash ^= IsV3TresorCreationForced.GetHashCode();
      if (CanCreateWritableLiveLink != 0) hash ^= CanCreateWritableLiveLink.GetHashCode();
      hash ^= availableSurveyVariant_.GetHashCode();
      if (CanDismissGamification != false) hash ^= CanDismissGamification.GetHashCode();
      // _unknownFields may be null, as the null-tolerant comparison in Equals also allows, so the
      // guard prevents a NullReferenceException; when present it is mixed in because Equals
      // includes it too.
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      // Only XOR is applied to the accumulator, so no arithmetic overflow can occur regardless of
      // how many fields are set.
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Renders the message through the protobuf JSON formatter's diagnostic mode, giving JSON
      // text for logs and debugger views rather than a format meant for exchange with other
      // systems.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }
  }
}
