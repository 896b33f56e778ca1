#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Zenlavo.AsyncApi.Messages {

  #region Messages
  public sealed partial class UserspaceState : pb::IMessage<UserspaceState> {

    #region Methods

    /// <summary>
    /// Writes fields one after another straight into output and does no size pre-computation of its
    /// own, so the whole message becomes one flat run of tag/value pairs. A field left at its
    /// default produces no bytes, so a reader sees the default for it. The attribute lets the
    /// debugger step over this method.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Enum fields are skipped only when they equal the specific member they are compared to, so
      // any other member, including values outside the declared members cast into the enum, is
      // written as its int value.
      if (State != global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.State.Offline) {
        // A protobuf tag is (field number << 3) | wire type, varint-encoded: 8 is field 1 with
        // wire type 0 (varint), and it fits in one byte because it is below 128.
        output.WriteRawTag(8);
        output.WriteEnum((int) State);
      }
      // Strings are skipped only when Length is 0, so an empty string and an unset one look the
      // same on the wire; WriteString then writes a length prefix and the UTF-8 bytes.
      if (Email.Length != 0) {
        output.WriteRawTag(MaximumLiveLinkFileSizeFieldNumber);
        output.WriteString(Email);
      }
      if (FirstName.Length != 0) {
        output.WriteRawTag(DefaultOpenLimitToggleStateFieldNumber);
        output.WriteString(FirstName);
      }
      if (LastName.Length != 0) {
        output.WriteRawTag(MaximumPreviousFileVersionsFieldNumber);
        output.WriteString(LastName);
      }
      if (SubscriptionType != global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.SubscriptionType.None) {
        output.WriteRawTag(RestrictionStateFieldNumber);
        output.WriteEnum((int) SubscriptionType);
      }
      if (UsedStorage != 0UL) {
        output.WriteRawTag(DomainIsOwnerFieldNumber);
        output.WriteUInt64(UsedStorage);
      }
      if (TrashStorage != 0UL) {
        output.WriteRawTag(DomainRecoveryFingerprintFieldNumber);
        output.WriteUInt64(TrashStorage);
      }
      if (MaximumStorage != 0UL) {
        output.WriteRawTag(FailedPaymentAmountFieldNumber);
        output.WriteUInt64(MaximumStorage);
      }
      if (MaximumTresorCount != 0) {
        output.WriteRawTag(DefaultLiveLinkPageviewTrackingFieldNumber);
        output.WriteUInt32(MaximumTresorCount);
      }
      if (CanCreateTresor != global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode.Unknown) {
        output.WriteRawTag(DefaultLiveLinkWatermarkSettingsFieldNumber);
        output.WriteEnum((int) CanCreateTresor);
      }
      if (MaximumUploadFileSize != 0UL) {
        output.WriteRawTag(MaximumFileRequestLinkExpirationTimeFieldNumber);
        output.WriteUInt64(MaximumUploadFileSize);
      }
      // Booleans are written only when true, as a one-byte varint 1; false is never sent.
      if (IsLiveLinkSharingSettingsPolicyInEffect != false) {
        output.WriteRawTag(CanDeletePermanentlyFieldNumber);
        output.WriteBool(IsLiveLinkSharingSettingsPolicyInEffect);
      }
      if (DefaultPasswordProtectionToggleState != false) {
        output.WriteRawTag(AvailableProductFieldNumber);
        output.WriteBool(DefaultPasswordProtectionToggleState);
      }
      if (CanModifyPasswordProtectionToggle != false) {
        output.WriteRawTag(CanDismissGamificationFieldNumber);
        output.WriteBool(CanModifyPasswordProtectionToggle);
      }
      if (LiveLinkSharingPolicy != global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.SharingPolicy.None) {
        // Tags of 128 and above need two varint bytes: 128,1 is 0 + (1 << 7) = 128, i.e. field 16,
        // wire type 0. Every tag from here on is in this two-byte form.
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
        // 152,1 decodes as 24 + 128 = 152, i.e. field 19, wire type 0; unsigned 32-bit values are
        // written as plain varints.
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
        // 128,2 decodes as 0 + (2 << 7) = 256, i.e. field 32, wire type 0, so the second tag byte
        // steps up by one every 16 field numbers.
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
      if (CanSyncTresors != global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode.Unknown) {
        output.WriteRawTag(152, 2);
        output.WriteEnum((int) CanSyncTresors);
      }
      if (CanUseRememberMe != global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode.Unknown) {
        output.WriteRawTag(160, 2);
        output.WriteEnum((int) CanUseRememberMe);
      }
      if (LoggedInWithRememberMe != false) {
        // 168,2 is 40 + 256 = 296, field 37; the next explicit tag, 192,2, is field 40, and the
        // two repeated writes below fill fields 38 and 39 between them, keeping the output in
        // rising field order.
        output.WriteRawTag(168, 2);
        output.WriteBool(LoggedInWithRememberMe);
      }
      // RepeatedField.WriteTo writes nothing for an empty list; otherwise it emits each element
      // with the tag and encoding held by the codec, so this field's number lives in the codec
      // rather than in this method.
      dataCenter_.WriteTo(output, _repeated_dataCenter_codec);
      gamificationCampaign_.WriteTo(output, _repeated_gamificationCampaign_codec);
      if (RestrictionState != global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.RestrictionState.RestrictionOff) {
        output.WriteRawTag(192, 2);
        output.WriteEnum((int) RestrictionState);
      }
      if (TresorSharingPolicy != global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.SharingPolicy.None) {
        output.WriteRawTag(200, 2);
        output.WriteEnum((int) TresorSharingPolicy);
      }
      if (BatchFileRestoreAvailable != false) {
        output.WriteRawTag(208, 2);
        output.WriteBool(BatchFileRestoreAvailable);
      }
      if (DomainId.Length != 0) {
        // 218,2 is 90 + 256 = 346, i.e. field 43 with wire type 2 (length-delimited), which is the
        // form used for strings, bytes and nested messages.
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
      // Nested messages are tested on the backing field for null, while the value is read through
      // the property; WriteMessage writes the length of the sub-message first and then its bytes.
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
      if (DomainStatus != global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.DomainStatus.NotEnabled) {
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
      // Int64 values are written as varints, so a negative value always takes ten bytes, while
      // small positive values take one or two.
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
      // 224,3 is field 60 and the next tag 240,3 is field 62, so this repeated field fills field
      // 61.
      domainPendingUserInvitation_.WriteTo(output, _repeated_domainPendingUserInvitation_codec);
      if (CreditCardExpirationDate != 0L) {
        output.WriteRawTag(240, 3);
        output.WriteInt64(CreditCardExpirationDate);
      }
      if (FailedPaymentCount != 0) {
        output.WriteRawTag(248, 3);
        output.WriteUInt32(FailedPaymentCount);
      }
      // Because -0.0 == 0D is true in C#, negative zero is skipped like zero, while NaN compares
      // unequal to 0 and is written.
      if (FailedPaymentAmount != 0D) {
        // 129,4 is 1 + 512 = 513, i.e. field 64 with wire type 1 (fixed 64-bit), so the double
        // takes exactly eight little-endian bytes after the tag.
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
      // Written between tag 176,4 (field 70) and 192,4 (field 72), so this list fills field 71;
      // like the other repeated fields, it adds nothing when empty.
      excludedRecentsAction_.WriteTo(output, _repeated_excludedRecentsAction_codec);
      if (CanChangePassword != false) {
        output.WriteRawTag(192, 4);
        output.WriteBool(CanChangePassword);
      }
      if (CanChangePasswordWithCode != false) {
        output.WriteRawTag(200, 4);
        output.WriteBool(CanChangePasswordWithCode);
      }
      // Fills field 75, between 200,4 (field 73... field 73 from 72 + 1) and 218,4 (field 75 is 90
      // + 512 = 602 >> 3 = 75, wire type 2); the list goes in the gap before that string.
      abTest_.WriteTo(output, _repeated_abTest_codec);
      if (PromotionId.Length != 0) {
        output.WriteRawTag(218, 4);
        output.WriteString(PromotionId);
      }
      if (CanMoveOrDownloadFromTrash != global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode.Unknown) {
        output.WriteRawTag(224, 4);
        output.WriteEnum((int) CanMoveOrDownloadFromTrash);
      }
      // Placed between 224,4 (field 76) and 240,4 (field 78), so this list occupies field 77.
      availableLiveLinkTrackingState_.WriteTo(output, _repeated_availableLiveLinkTrackingState_codec);
      if (DefaultLiveLinkTrackingState != global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.TrackingState.Disabled) {
        output.WriteRawTag(240, 4);
        output.WriteEnum((int) DefaultLiveLinkTrackingState);
      }
      if (CanModifyLiveLinkPageviewTracking != false) {
        output.WriteRawTag(248, 4);
        output.WriteBool(CanModifyLiveLinkPageviewTracking);
      }
      if (DefaultLiveLinkPageviewTracking != false) {
        output.WriteRawTag(128, 5);
        output.WriteBool(DefaultLiveLinkPageviewTracking);
      }
      if (CanModifyLiveLinkDownloadProtectionState != false) {
        output.WriteRawTag(136, 5);
        output.WriteBool(CanModifyLiveLinkDownloadProtectionState);
      }
      if (DefaultLiveLinkDownloadProtectionState != false) {
        output.WriteRawTag(144, 5);
        output.WriteBool(DefaultLiveLinkDownloadProtectionState);
      }
      if (CanModifyLiveLinkEmailNotificationState != false) {
        output.WriteRawTag(152, 5);
        output.WriteBool(CanModifyLiveLinkEmailNotificationState);
      }
      if (DefaultLiveLinkEmailNotificationState != false) {
        output.WriteRawTag(160, 5);
        output.WriteBool(DefaultLiveLinkEmailNotificationState);
      }
      if (IsWatermarkForLiveLinksEnabled != false) {
        output.WriteRawTag(168, 5);
        output.WriteBool(IsWatermarkForLiveLinksEnabled);
      }
      if (DefaultLiveLinkWatermarkToggleState != false) {
        output.WriteRawTag(176, 5);
        output.WriteBool(DefaultLiveLinkWatermarkToggleState);
      }
      if (DefaultLiveLinkWatermarkStaticTextToggleState != false) {
        output.WriteRawTag(184, 5);
        output.WriteBool(DefaultLiveLinkWatermarkStaticTextToggleState);
      }
      // 194,5 is 66 + 640 = 706, i.e. field 88, wire type 2, so this nested settings message is
      // length-delimited; it is omitted entirely while the backing field is null.
      if (defaultLiveLinkWatermarkSettings_ != null) {
        output.WriteRawTag(194, 5);
        output.WriteMessage(DefaultLiveLinkWatermarkSettings);
      }
      if (CanUseEmailWhitelistForLiveLinks != global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode.Unknown) {
        output.WriteRawTag(200, 5);
        output.WriteEnum((int) CanUseEmailWhitelistForLiveLinks);
      }
      if (IsLiveLinkConsumptionTrackingEnabled != false) {
        output.WriteRawTag(208, 5);
        output.WriteBool(IsLiveLinkConsumptionTrackingEnabled);
      }
      if (CanUseDocumentScanner != global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode.Unknown) {
        output.WriteRawTag(216, 5);
        output.WriteEnum((int) CanUseDocumentScanner);
      }
      if (CanUseIosAnnotation != global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode.Unknown) {
        output.WriteRawTag(224, 5);
        output.WriteEnum((int) CanUseIosAnnotation);
      }
      // Sits between 224,5 (field 92) and 240,5 (field 94), taking field 93.
      experimental_.WriteTo(output, _repeated_experimental_codec);
      if (DomainManagementLevel != global::Zenlavo.AsyncApi.Messages.Login.Types.DomainManagementLevel.Unknown) {
        output.WriteRawTag(240, 5);
        output.WriteEnum((int) DomainManagementLevel);
      }
      if (CanCreateFileRequestLink != global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode.Unknown) {
        output.WriteRawTag(248, 5);
        output.WriteEnum((int) CanCreateFileRequestLink);
      }
      if (MaximumFileRequestLinkExpirationTime != 0UL) {
        output.WriteRawTag(128, 6);
        output.WriteUInt64(MaximumFileRequestLinkExpirationTime);
      }
      if (DefaultFileRequestLinkExpirationTime != 0UL) {
        output.WriteRawTag(136, 6);
        output.WriteUInt64(DefaultFileRequestLinkExpirationTime);
      }
      if (CanModifyFileRequestLinkExpirationTimeDays != false) {
        output.WriteRawTag(144, 6);
        output.WriteBool(CanModifyFileRequestLinkExpirationTimeDays);
      }
      if (CanModifyFileRequestLinkExpirationTimeToggle != false) {
        output.WriteRawTag(152, 6);
        output.WriteBool(CanModifyFileRequestLinkExpirationTimeToggle);
      }
      if (DefaultFileRequestLinkExpirationTimeToggleState != false) {
        output.WriteRawTag(160, 6);
        output.WriteBool(DefaultFileRequestLinkExpirationTimeToggleState);
      }
      if (DefaultFileRequestLinkEmailVerificationEnabled != false) {
        output.WriteRawTag(168, 6);
        output.WriteBool(DefaultFileRequestLinkEmailVerificationEnabled);
      }
      if (CanModifyFileRequestLinkVerificationStatus != false) {
        output.WriteRawTag(176, 6);
        output.WriteBool(CanModifyFileRequestLinkVerificationStatus);
      }
      // 186,6 is 58 + 768 = 826, field 103, wire type 2; empty device ids are not written.
      if (DeviceId.Length != 0) {
        output.WriteRawTag(186, 6);
        output.WriteString(DeviceId);
      }
      if (CanDeletePermanently != global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode.Unknown) {
        output.WriteRawTag(192, 6);
        output.WriteEnum((int) CanDeletePermanently);
      }
      if (SsoAction != global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.SsoAction.None) {
        output.WriteRawTag(200, 6);
        output.WriteEnum((int) SsoAction);
      }
      if (OutlookPluginConvertAttachments != false) {
        output.WriteRawTag(208, 6);
        output.WriteBool(OutlookPluginConvertAttachments);
      }
      if (IsEmailEncryptionAvailable != global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode.Unknown) {
        output.WriteRawTag(216, 6);
        output.WriteEnum((int) IsEmailEncryptionAvailable);
      }
      if (IsLiveLinkAutoDeletionEnabled != false) {
        output.WriteRawTag(224, 6);
        output.WriteBool(IsLiveLinkAutoDeletionEnabled);
      }
      if (emailDlpSettings_ != null) {
        output.WriteRawTag(234, 6);
        output.WriteMessage(EmailDlpSettings);
      }
      if (TrackingId.Length != 0) {
        output.WriteRawTag(242, 6);
        output.WriteString(TrackingId);
      }
      if (customBranding_ != null) {
        output.WriteRawTag(250, 6);
        output.WriteMessage(CustomBranding);
      }
      // Follows 250,6 (field 111) and precedes 136,7 (field 113), so this repeated field is field
      // 112.
      availableProduct_.WriteTo(output, _repeated_availableProduct_codec);
      if (ServerInReadOnlyMode != false) {
        output.WriteRawTag(136, 7);
        output.WriteBool(ServerInReadOnlyMode);
      }
      if (esignState_ != null) {
        output.WriteRawTag(146, 7);
        output.WriteMessage(EsignState);
      }
      // Between 146,7 (field 114, a length-delimited message) and 160,7 (field 116), so this list
      // is field 115.
      rootTresorForSubtresor_.WriteTo(output, _repeated_rootTresorForSubtresor_codec);
      if (DesktopOutlookPluginInstallMode != global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.DesktopOutlookPluginInstallMode.DontInstall) {
        output.WriteRawTag(160, 7);
        output.WriteEnum((int) DesktopOutlookPluginInstallMode);
      }
      if (IsV3TresorCreationForced != false) {
        output.WriteRawTag(168, 7);
        output.WriteBool(IsV3TresorCreationForced);
      }
      if (CanCreateWritableLiveLink != global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode.Unknown) {
        output.WriteRawTag(176, 7);
        output.WriteEnum((int) CanCreateWritableLiveLink);
      }
      // Between 176,7 (field 118) and 192,7 (field 120), giving field 119; it is the last repeated
      // collection written.
      availableSurveyVariant_.WriteTo(output, _repeated_availableSurveyVariant_codec);
      if (CanDismissGamification != false) {
        output.WriteRawTag(192, 7);
        output.WriteBool(CanDismissGamification);
      }
      // Unknown-field data is written after all known fields, and only when the set exists; a null
      // set adds no bytes.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }
    #endregion
  }

  #endregion

}

#endregion Designer generated code
