/*
 * Serializes a UserspaceState message into the protobuf binary wire format by writing each
 * populated field to a CodedOutputStream. Scalar, string and enum fields are written only when
 * they differ from their default, so a zero, empty or false value takes no bytes and reads back as
 * the same default. Nested messages are written only when their backing field is set, and repeated
 * fields are handed to their collection together with a per-field codec. Fields go out in the
 * order laid down below, and fields kept from parsing that this type does not recognise are
 * appended at the very end.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Zenlavo.AsyncApi.Messages {

  /// <summary>User's space state</summary>
  public sealed partial class UserspaceState : pb::IMessage<UserspaceState> {

    /// <summary>
    /// Each block emits a precomputed tag and then the value. A tag is the varint of (field number
    /// &lt;&lt; 3) | wire type, where wire type 0 is varint, 1 is a fixed 64-bit value and 2 is
    /// length-delimited. The tags rise steadily from top to bottom, so a new field must keep both
    /// its tag and its position in step with that order.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Enums are compared with 0, their default member, and written as the int varint of the
      // value. Tag 8 is field 1 with wire type 0.
      if (State != 0) {
        output.WriteRawTag(8);
        output.WriteEnum((int) State);
      }
      // Tag 18 is (2 << 3) | 2: field 2, length-delimited. WriteString puts out the UTF-8 byte
      // length as a varint and then the bytes, and the Length check assumes the property is never
      // null.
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
      if (SubscriptionType != 0) {
        output.WriteRawTag(40);
        output.WriteEnum((int) SubscriptionType);
      }
      // Unsigned 64-bit counters are written as plain varints, so small values stay short: 300
      // takes two bytes and 0 is never written at all. Tag 48 is field 6 with wire type 0.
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
      // Booleans are skipped when false and written as the one-byte varint 1 when true. Tag 104 is
      // field 13 with wire type 0.
      if (IsLiveLinkSharingSettingsPolicyInEffect != false) {
        output.WriteRawTag(104);
        output.WriteBool(IsLiveLinkSharingSettingsPolicyInEffect);
      }
      if (DefaultPasswordProtectionToggleState != false) {
        output.WriteRawTag(112);
        output.WriteBool(DefaultPasswordProtectionToggleState);
      }
      if (CanModifyPasswordProtectionToggle != false) {
        // Tag 120 is field 15 with wire type 0, the highest field whose tag fits in a single byte,
        // since (15 << 3) is 120 and stays under 128.
        output.WriteRawTag(120);
        output.WriteBool(CanModifyPasswordProtectionToggle);
      }
      if (LiveLinkSharingPolicy != 0) {
        // From field 16 on, the tag needs two varint bytes. The first byte 128 has the
        // continuation bit set and a low payload of 0, and the second byte 1 adds 1 × 128, giving
        // 128, which is field 16 with wire type 0.
        output.WriteRawTag(128, 1);
        output.WriteEnum((int) LiveLinkSharingPolicy);
      }
      if (MaximumPeriodicLiveLinkCreationLimit != 0UL) {
        output.WriteRawTag(136, 1);
        output.WriteUInt64(MaximumPeriodicLiveLinkCreationLimit);
      }
      if (MaximumLiveLinkFileSize != 0UL) {
        output.WriteRawTag(144, 1);
        output.WriteUInt64(MaximumLiveLinkFileSize);
      }
      if (MaximumLiveLinkExpirationTime != 0) {
        output.WriteRawTag(152, 1);
        output.WriteUInt32(MaximumLiveLinkExpirationTime);
      }
      if (DefaultLiveLinkExpirationTime != 0) {
        output.WriteRawTag(160, 1);
        output.WriteUInt32(DefaultLiveLinkExpirationTime);
      }
      if (DefaultExpirationTimeToggleState != false) {
        output.WriteRawTag(168, 1);
        output.WriteBool(DefaultExpirationTimeToggleState);
      }
      if (CanModifyExpirationTimeToggle != false) {
        output.WriteRawTag(176, 1);
        output.WriteBool(CanModifyExpirationTimeToggle);
      }
      if (CanModifyExpirationTimeDays != false) {
        output.WriteRawTag(184, 1);
        output.WriteBool(CanModifyExpirationTimeDays);
      }
      if (MaximumLiveLinkOpenLimit != 0) {
        output.WriteRawTag(192, 1);
        output.WriteUInt32(MaximumLiveLinkOpenLimit);
      }
      if (DefaultLiveLinkOpenLimit != 0) {
        output.WriteRawTag(200, 1);
        output.WriteUInt32(DefaultLiveLinkOpenLimit);
      }
      if (DefaultOpenLimitToggleState != false) {
        output.WriteRawTag(208, 1);
        output.WriteBool(DefaultOpenLimitToggleState);
      }
      if (CanModifyOpenLimitToggle != false) {
        output.WriteRawTag(216, 1);
        output.WriteBool(CanModifyOpenLimitToggle);
      }
      if (CanModifyOpenLimitNumber != false) {
        output.WriteRawTag(224, 1);
        output.WriteBool(CanModifyOpenLimitNumber);
      }
      if (MaximumInvitationLinkInvitationLimit != 0UL) {
        output.WriteRawTag(232, 1);
        output.WriteUInt64(MaximumInvitationLinkInvitationLimit);
      }
      if (MaximumInvitationLinkExpirationTime != 0) {
        output.WriteRawTag(240, 1);
        output.WriteUInt32(MaximumInvitationLinkExpirationTime);
      }
      if (DefaultInvitationLinkInvitationLimit != 0UL) {
        output.WriteRawTag(248, 1);
        output.WriteUInt64(DefaultInvitationLinkInvitationLimit);
      }
      if (DefaultInvitationLinkExpirationTime != 0) {
        // The second tag byte has moved to 2, so the value is 0 + 2 × 128 = 256, which is field 32
        // with wire type 0.
        output.WriteRawTag(128, 2);
        output.WriteUInt32(DefaultInvitationLinkExpirationTime);
      }
      if (MaximumHistoryInterval != 0) {
        output.WriteRawTag(136, 2);
        output.WriteUInt32(MaximumHistoryInterval);
      }
      if (MaximumPreviousFileVersions != 0UL) {
        output.WriteRawTag(144, 2);
        output.WriteUInt64(MaximumPreviousFileVersions);
      }
      if (CanSyncTresors != 0) {
        output.WriteRawTag(152, 2);
        output.WriteEnum((int) CanSyncTresors);
      }
      if (CanUseRememberMe != 0) {
        output.WriteRawTag(160, 2);
        output.WriteEnum((int) CanUseRememberMe);
      }
      if (LoggedInWithRememberMe != false) {
        output.WriteRawTag(168, 2);
        output.WriteBool(LoggedInWithRememberMe);
      }
      // Repeated fields are not guarded, because an empty collection writes nothing. The codec
      // supplies the tag and decides how each element is encoded, for example whether the elements
      // are packed into one length-delimited block.
      dataCenter_.WriteTo(output, _repeated_dataCenter_codec);
      gamificationCampaign_.WriteTo(output, _repeated_gamificationCampaign_codec);
      if (RestrictionState != 0) {
        output.WriteRawTag(192, 2);
        output.WriteEnum((int) RestrictionState);
      }
      if (TresorSharingPolicy != 0) {
        output.WriteRawTag(200, 2);
        output.WriteEnum((int) TresorSharingPolicy);
      }
      if (BatchFileRestoreAvailable != false) {
        output.WriteRawTag(208, 2);
        output.WriteBool(BatchFileRestoreAvailable);
      }
      if (DomainId.Length != 0) {
        // 218 carries the continuation bit and a payload of 90, and the tag comes to 90 + 2 × 128
        // = 346, which is field 43 with wire type 2 for a string.
        output.WriteRawTag(218, 2);
        output.WriteString(DomainId);
      }
      if (DomainName.Length != 0) {
        output.WriteRawTag(226, 2);
        output.WriteString(DomainName);
      }
      if (DomainGroupName.Length != 0) {
        output.WriteRawTag(234, 2);
        output.WriteString(DomainGroupName);
      }
      // Nested messages are tested on the private backing field, so an unset message writes
      // nothing while one set to an empty instance still writes its tag and a zero length.
      // WriteMessage writes the length prefix before the nested content. Tag 242, 2 gives 114 +
      // 256 = 370, which is field 46 with wire type 2.
      if (domainOwner_ != null) {
        output.WriteRawTag(242, 2);
        output.WriteMessage(DomainOwner);
      }
      if (domainInviter_ != null) {
        output.WriteRawTag(250, 2);
        output.WriteMessage(DomainInviter);
      }
      if (DomainIsOwner != false) {
        output.WriteRawTag(128, 3);
        output.WriteBool(DomainIsOwner);
      }
      if (DomainIsAdmin != false) {
        output.WriteRawTag(136, 3);
        output.WriteBool(DomainIsAdmin);
      }
      if (DomainIsRecoveryadmin != false) {
        output.WriteRawTag(144, 3);
        output.WriteBool(DomainIsRecoveryadmin);
      }
      if (DomainStatus != 0) {
        output.WriteRawTag(152, 3);
        output.WriteEnum((int) DomainStatus);
      }
      if (DomainRecoveryEnabled != false) {
        output.WriteRawTag(160, 3);
        output.WriteBool(DomainRecoveryEnabled);
      }
      if (DomainRecoveryHasToAccept != false) {
        output.WriteRawTag(168, 3);
        output.WriteBool(DomainRecoveryHasToAccept);
      }
      if (DomainRecoveryNeedFingerprintReaccept != false) {
        output.WriteRawTag(176, 3);
        output.WriteBool(DomainRecoveryNeedFingerprintReaccept);
      }
      if (domainRecoveryAdmin_ != null) {
        output.WriteRawTag(186, 3);
        output.WriteMessage(DomainRecoveryAdmin);
      }
      if (DomainRecoveryFingerprint.Length != 0) {
        output.WriteRawTag(194, 3);
        output.WriteString(DomainRecoveryFingerprint);
      }
      if (ElevatedSessionActive != false) {
        output.WriteRawTag(200, 3);
        output.WriteBool(ElevatedSessionActive);
      }
      // Signed 64-bit values use a plain varint, so a negative value always takes the full ten
      // bytes, while positive values stay short.
      if (ElevatedSessionActiveUntil != 0L) {
        output.WriteRawTag(208, 3);
        output.WriteInt64(ElevatedSessionActiveUntil);
      }
      if (DomainPurchasedSeatCount != 0) {
        output.WriteRawTag(216, 3);
        output.WriteUInt32(DomainPurchasedSeatCount);
      }
      if (DomainAssignedSeatCount != 0) {
        output.WriteRawTag(224, 3);
        output.WriteUInt32(DomainAssignedSeatCount);
      }
      // A pending-invitation collection with no entries adds no bytes, like every other repeated
      // field here.
      domainPendingUserInvitation_.WriteTo(output, _repeated_domainPendingUserInvitation_codec);
      if (CreditCardExpirationDate != 0L) {
        output.WriteRawTag(240, 3);
        output.WriteInt64(CreditCardExpirationDate);
      }
      if (FailedPaymentCount != 0) {
        output.WriteRawTag(248, 3);
        output.WriteUInt32(FailedPaymentCount);
      }
      // Tag 129, 4 gives 1 + 4 × 128 = 513, which is field 64 with wire type 1, a fixed eight-byte
      // little-endian double. Because -0.0 compares equal to 0D it is skipped and reads back as
      // +0.0, while NaN is unequal to 0 and so is written.
      if (FailedPaymentAmount != 0D) {
        output.WriteRawTag(129, 4);
        output.WriteDouble(FailedPaymentAmount);
      }
      if (FailedPaymentCurrency.Length != 0) {
        output.WriteRawTag(138, 4);
        output.WriteString(FailedPaymentCurrency);
      }
      if (FailedPaymentCancellationDate != 0L) {
        output.WriteRawTag(144, 4);
        output.WriteInt64(FailedPaymentCancellationDate);
      }
      if (LoadingTresorList != false) {
        output.WriteRawTag(152, 4);
        output.WriteBool(LoadingTresorList);
      }
      if (LoadingContactList != false) {
        output.WriteRawTag(160, 4);
        output.WriteBool(LoadingContactList);
      }
      if (LoadingRecents != false) {
        output.WriteRawTag(168, 4);
        output.WriteBool(LoadingRecents);
      }
      if (UnseenRecentsCount != 0) {
        output.WriteRawTag(176, 4);
        output.WriteUInt32(UnseenRecentsCount);
      }
      // The elements of this repeated field go out at this point, between the field above and
      // CanChangePassword below, so the order in which the tags appear in the output follows the
      // order of these statements.
      excludedRecentsAction_.WriteTo(output, _repeated_excludedRecentsAction_codec);
      if (CanChangePassword != false) {
        output.WriteRawTag(192, 4);
        output.WriteBool(CanChangePassword);
      }
      if (CanChangePasswordWithCode != false) {
        output.WriteRawTag(200, 4);
        output.WriteBool(CanChangePasswordWithCode);
      }
      // Like every other repeated field here, the A/B test entries are encoded entirely by their
      // codec.
      abTest_.WriteTo(output, _repeated_abTest_codec);
      if (PromotionId.Length != 0) {
        output.WriteRawTag(218, 4);
        output.WriteString(PromotionId);
      }
      if (CanCreateDrmTresor != false) {
        output.WriteRawTag(224, 4);
        output.WriteBool(CanCreateDrmTresor);
      }
      if (CanMoveOrDownloadFromTrash != 0) {
        output.WriteRawTag(232, 4);
        output.WriteEnum((int) CanMoveOrDownloadFromTrash);
      }
      // Repeated enum entries are written as their collection and codec dictate, and the
      // default-tracking enum that follows is still written alone.
      availableLiveLinkTrackingState_.WriteTo(output, _repeated_availableLiveLinkTrackingState_codec);
      if (DefaultLiveLinkTrackingState != 0) {
        output.WriteRawTag(248, 4);
        output.WriteEnum((int) DefaultLiveLinkTrackingState);
      }
      if (CanModifyLiveLinkPageviewTracking != false) {
        output.WriteRawTag(128, 5);
        output.WriteBool(CanModifyLiveLinkPageviewTracking);
      }
      if (DefaultLiveLinkPageviewTracking != false) {
        output.WriteRawTag(136, 5);
        output.WriteBool(DefaultLiveLinkPageviewTracking);
      }
      if (CanModifyLiveLinkDownloadProtectionState != false) {
        output.WriteRawTag(144, 5);
        output.WriteBool(CanModifyLiveLinkDownloadProtectionState);
      }
      if (DefaultLiveLinkDownloadProtectionState != false) {
        output.WriteRawTag(152, 5);
        output.WriteBool(DefaultLiveLinkDownloadProtectionState);
      }
      if (CanModifyLiveLinkEmailNotificationState != false) {
        output.WriteRawTag(160, 5);
        output.WriteBool(CanModifyLiveLinkEmailNotificationState);
      }
      if (DefaultLiveLinkEmailNotificationState != false) {
        output.WriteRawTag(168, 5);
        output.WriteBool(DefaultLiveLinkEmailNotificationState);
      }
      if (IsWatermarkForLiveLinksEnabled != false) {
        output.WriteRawTag(176, 5);
        output.WriteBool(IsWatermarkForLiveLinksEnabled);
      }
      if (DefaultLiveLinkWatermarkToggleState != false) {
        output.WriteRawTag(184, 5);
        output.WriteBool(DefaultLiveLinkWatermarkToggleState);
      }
      if (DefaultLiveLinkWatermarkStaticTextToggleState != false) {
        output.WriteRawTag(192, 5);
        output.WriteBool(DefaultLiveLinkWatermarkStaticTextToggleState);
      }
      // Tag 202, 5 gives 74 + 5 × 128 = 714, which is field 89 with wire type 2, a
      // length-delimited nested message.
      if (defaultLiveLinkWatermarkSettings_ != null) {
        output.WriteRawTag(202, 5);
        output.WriteMessage(DefaultLiveLinkWatermarkSettings);
      }
      if (CanUseEmailWhitelistForLiveLinks != 0) {
        output.WriteRawTag(208, 5);
        output.WriteEnum((int) CanUseEmailWhitelistForLiveLinks);
      }
      if (IsLiveLinkConsumptionTrackingEnabled != false) {
        output.WriteRawTag(216, 5);
        output.WriteBool(IsLiveLinkConsumptionTrackingEnabled);
      }
      if (CanUseDocumentScanner != 0) {
        output.WriteRawTag(224, 5);
        output.WriteEnum((int) CanUseDocumentScanner);
      }
      if (CanUseFileLocking != 0) {
        output.WriteRawTag(232, 5);
        output.WriteEnum((int) CanUseFileLocking);
      }
      if (CanUseIosAnnotation != 0) {
        output.WriteRawTag(240, 5);
        output.WriteEnum((int) CanUseIosAnnotation);
      }
      experimental_.WriteTo(output, _repeated_experimental_codec);
      if (DomainManagementLevel != 0) {
        output.WriteRawTag(128, 6);
        output.WriteEnum((int) DomainManagementLevel);
      }
      if (CanCreateFileRequestLink != 0) {
        output.WriteRawTag(136, 6);
        output.WriteEnum((int) CanCreateFileRequestLink);
      }
      if (MaximumFileRequestLinkExpirationTime != 0UL) {
        output.WriteRawTag(144, 6);
        output.WriteUInt64(MaximumFileRequestLinkExpirationTime);
      }
      if (DefaultFileRequestLinkExpirationTime != 0UL) {
        output.WriteRawTag(152, 6);
        output.WriteUInt64(DefaultFileRequestLinkExpirationTime);
      }
      if (CanModifyFileRequestLinkExpirationTimeDays != false) {
        output.WriteRawTag(160, 6);
        output.WriteBool(CanModifyFileRequestLinkExpirationTimeDays);
      }
      if (CanModifyFileRequestLinkExpirationTimeToggle != false) {
        output.WriteRawTag(168, 6);
        output.WriteBool(CanModifyFileRequestLinkExpirationTimeToggle);
      }
      if (DefaultFileRequestLinkExpirationTimeToggleState != false) {
        output.WriteRawTag(176, 6);
        output.WriteBool(DefaultFileRequestLinkExpirationTimeToggleState);
      }
      if (DefaultFileRequestLinkEmailVerificationEnabled != false) {
        output.WriteRawTag(184, 6);
        output.WriteBool(DefaultFileRequestLinkEmailVerificationEnabled);
      }
      if (CanModifyFileRequestLinkVerificationStatus != false) {
        output.WriteRawTag(192, 6);
        output.WriteBool(CanModifyFileRequestLinkVerificationStatus);
      }
      // DeviceId is a length-delimited string at tag 202, 6, which is 74 + 768 = 842, field 105
      // with wire type 2.
      if (DeviceId.Length != 0) {
        output.WriteRawTag(202, 6);
        output.WriteString(DeviceId);
      }
      if (CanDeletePermanently != 0) {
        output.WriteRawTag(208, 6);
        output.WriteEnum((int) CanDeletePermanently);
      }
      if (SsoAction != 0) {
        output.WriteRawTag(216, 6);
        output.WriteEnum((int) SsoAction);
      }
      if (OutlookPluginConvertAttachments != false) {
        output.WriteRawTag(224, 6);
        output.WriteBool(OutlookPluginConvertAttachments);
      }
      if (IsEmailEncryptionAvailable != 0) {
        output.WriteRawTag(232, 6);
        output.WriteEnum((int) IsEmailEncryptionAvailable);
      }
      if (IsLiveLinkAutoDeletionEnabled != false) {
        output.WriteRawTag(240, 6);
        output.WriteBool(IsLiveLinkAutoDeletionEnabled);
      }
      if (emailDlpSettings_ != null) {
        output.WriteRawTag(250, 6);
        output.WriteMessage(EmailDlpSettings);
      }
      if (TrackingId.Length != 0) {
        // Tag 130, 7 gives 2 + 7 × 128 = 898, which is field 112 with wire type 2 for a string.
        output.WriteRawTag(130, 7);
        output.WriteString(TrackingId);
      }
      if (customBranding_ != null) {
        output.WriteRawTag(138, 7);
        output.WriteMessage(CustomBranding);
      }
      // The available products follow CustomBranding directly, and like every repeated field here
      // they need no guard.
      availableProduct_.WriteTo(output, _repeated_availableProduct_codec);
      if (ServerInReadOnlyMode != false) {
        output.WriteRawTag(152, 7);
        output.WriteBool(ServerInReadOnlyMode);
      }
      if (esignState_ != null) {
        output.WriteRawTag(162, 7);
        output.WriteMessage(EsignState);
      }
      rootTresorForSubtresor_.WriteTo(output, _repeated_rootTresorForSubtresor_codec);
      if (DesktopOutlookPluginInstallMode != 0) {
        output.WriteRawTag(176, 7);
        output.WriteEnum((int) DesktopOutlookPluginInstallMode);
      }
      if (IsV3TresorCreationForced != false) {
        output.WriteRawTag(184, 7);
        output.WriteBool(IsV3TresorCreationForced);
      }
      if (CanCreateWritableLiveLink != 0) {
        output.WriteRawTag(192, 7);
        output.WriteEnum((int) CanCreateWritableLiveLink);
      }
      availableSurveyVariant_.WriteTo(output, _repeated_availableSurveyVariant_codec);
      // Tag 208, 7 gives 80 + 896 = 976, which is field 122 with wire type 0, the last known field
      // this method writes.
      if (CanDismissGamification != false) {
        output.WriteRawTag(208, 7);
        output.WriteBool(CanDismissGamification);
      }
      // Unknown fields kept from an earlier parse, such as fields from a newer schema, are written
      // back last. A message that passes through this code therefore keeps their bytes instead of
      // dropping them, and the field is null when none were seen.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }
  }
}

#endregion Designer generated code
