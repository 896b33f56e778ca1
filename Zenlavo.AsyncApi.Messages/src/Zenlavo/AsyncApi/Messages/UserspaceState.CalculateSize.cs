/*
 * Computes the exact number of bytes this message takes in Protocol Buffers wire format. Every
 * scalar, string, enum and bool field is counted only when it differs from the value treated as
 * its default, and each counted field adds its tag bytes plus its encoded value. Sub-message
 * fields count only when their backing field is set, and repeated fields let their codec count
 * every element. Unknown fields kept from parsing come last. Google.Protobuf uses the result to
 * size output buffers and the length prefix written before this message when it is nested, so the
 * total must equal the bytes actually written.
 */
using Google.Protobuf;
using System.Diagnostics;

namespace Zenlavo.AsyncApi.Messages
{
    public sealed partial class UserspaceState : IMessage<UserspaceState>
    {
        /// <summary>
        /// The debugger steps over this method. It adds up one field at a time with no caching, so
        /// each call walks the whole message again, including nested messages and repeated lists.
        /// </summary>
        [DebuggerNonUserCode]
        public int CalculateSize()
        {
            // A message with every field at its default and no unknown fields yields 0, which is
            // the valid encoding of an empty message.
            int size = 0;
            // The compared enum member is the value left off the wire. Every other value costs one
            // tag byte plus the value as an int32 varint.
            if (State != Types.State.Error)
            {
                // For example, a State whose numeric value is 3 needs one varint byte, so this
                // adds 1 + 1 = 2.
                size += 1 + CodedOutputStream.ComputeEnumSize((int)State);
            }
            // Length counts UTF-16 chars and only decides between empty and non-empty here.
            // ComputeStringSize measures the UTF-8 bytes plus their varint length prefix.
            if (Email.Length != 0)
            {
                size += 1 + CodedOutputStream.ComputeStringSize(Email);
            }
            if (FirstName.Length != 0)
            {
                size += 1 + CodedOutputStream.ComputeStringSize(FirstName);
            }
            if (LastName.Length != 0)
            {
                size += 1 + CodedOutputStream.ComputeStringSize(LastName);
            }
            // BillingLegacy is the value skipped here, so a subscription at that value adds
            // nothing.
            if (SubscriptionType != Types.SubscriptionType.BillingLegacy)
            {
                size += 1 + CodedOutputStream.ComputeEnumSize((int)SubscriptionType);
            }
            if (UsedStorage != 0L)
            {
                // Unsigned varints take 7 bits per byte. A UsedStorage of 300 needs 2 bytes,
                // because it is at least 128 and below 16384, so this adds 1 + 2 = 3.
                size += 1 + CodedOutputStream.ComputeUInt64Size(UsedStorage);
            }
            if (TrashStorage != 0L)
            {
                size += 1 + CodedOutputStream.ComputeUInt64Size(TrashStorage);
            }
            if (MaximumStorage != 0L)
            {
                size += 1 + CodedOutputStream.ComputeUInt64Size(MaximumStorage);
            }
            // Uint32 values use the same varint rule. A count of 5 fits one byte, so this adds 2.
            if (MaximumTresorCount != 0)
            {
                size += 1 + CodedOutputStream.ComputeUInt32Size(MaximumTresorCount);
            }
            // This field holds an ErrorCode from the Error message type, and None is the skipped
            // value. Any other code is counted like an enum.
            if (CanCreateTresor != Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode.None)
            {
                size += 1 + CodedOutputStream.ComputeEnumSize((int)CanCreateTresor);
            }
            if (MaximumUploadFileSize != 0L)
            {
                size += 1 + CodedOutputStream.ComputeUInt64Size(MaximumUploadFileSize);
            }
            if (IsLiveLinkSharingSettingsPolicyInEffect != false)
            {
                // A true bool is encoded as the single varint byte 1, so it costs a one-byte tag
                // plus one value byte. A false bool costs nothing.
                size += 1 + 1;
            }
            if (DefaultPasswordProtectionToggleState != false)
            {
                size += 1 + 1;
            }
            if (CanModifyPasswordProtectionToggle != false)
            {
                size += 1 + 1;
            }
            // From this field on, each tag takes two bytes instead of one. Tags are varints of the
            // field number shifted left by three, so field numbers from 16 up to 2047 need two
            // bytes.
            if (LiveLinkSharingPolicy != Types.SharingPolicy.Disabled)
            {
                size += 2 + CodedOutputStream.ComputeEnumSize((int)LiveLinkSharingPolicy);
            }
            if (MaximumPeriodicLiveLinkCreationLimit != 0L)
            {
                // A limit of 100 fits one varint byte, so this adds 2 + 1 = 3.
                size += 2 + CodedOutputStream.ComputeUInt64Size(MaximumPeriodicLiveLinkCreationLimit);
            }
            if (MaximumLiveLinkFileSize != 0L)
            {
                size += 2 + CodedOutputStream.ComputeUInt64Size(MaximumLiveLinkFileSize);
            }
            if (MaximumLiveLinkExpirationTime != 0)
            {
                size += 2 + CodedOutputStream.ComputeUInt32Size(MaximumLiveLinkExpirationTime);
            }
            if (DefaultLiveLinkExpirationTime != 0)
            {
                size += 2 + CodedOutputStream.ComputeUInt32Size(DefaultLiveLinkExpirationTime);
            }
            if (DefaultExpirationTimeToggleState != false)
            {
                // True bools with a two-byte tag cost 2 + 1 = 3 bytes.
                size += 2 + 1;
            }
            if (CanModifyExpirationTimeToggle != false)
            {
                size += 2 + 1;
            }
            if (CanModifyExpirationTimeDays != false)
            {
                size += 2 + 1;
            }
            if (MaximumLiveLinkOpenLimit != 0)
            {
                size += 2 + CodedOutputStream.ComputeUInt32Size(MaximumLiveLinkOpenLimit);
            }
            if (DefaultLiveLinkOpenLimit != 0)
            {
                size += 2 + CodedOutputStream.ComputeUInt32Size(DefaultLiveLinkOpenLimit);
            }
            if (DefaultOpenLimitToggleState != false)
            {
                size += 2 + 1;
            }
            if (CanModifyOpenLimitToggle != false)
            {
                size += 2 + 1;
            }
            if (CanModifyOpenLimitNumber != false)
            {
                size += 2 + 1;
            }
            if (MaximumInvitationLinkInvitationLimit != 0L)
            {
                size += 2 + CodedOutputStream.ComputeUInt64Size(MaximumInvitationLinkInvitationLimit);
            }
            if (MaximumInvitationLinkExpirationTime != 0)
            {
                size += 2 + CodedOutputStream.ComputeUInt32Size(MaximumInvitationLinkExpirationTime);
            }
            if (DefaultInvitationLinkInvitationLimit != 0L)
            {
                size += 2 + CodedOutputStream.ComputeUInt64Size(DefaultInvitationLinkInvitationLimit);
            }
            if (DefaultInvitationLinkExpirationTime != 0)
            {
                size += 2 + CodedOutputStream.ComputeUInt32Size(DefaultInvitationLinkExpirationTime);
            }
            if (MaximumHistoryInterval != 0)
            {
                size += 2 + CodedOutputStream.ComputeUInt32Size(MaximumHistoryInterval);
            }
            if (MaximumPreviousFileVersions != 0L)
            {
                size += 2 + CodedOutputStream.ComputeUInt64Size(MaximumPreviousFileVersions);
            }
            if (CanSyncTresors != Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode.None)
            {
                // The int cast gives the enum's int32 varint size. A negative enum value is
                // sign-extended to 64 bits and takes 10 bytes.
                size += 2 + CodedOutputStream.ComputeEnumSize((int)CanSyncTresors);
            }
            if (CanUseRememberMe != Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode.None)
            {
                size += 2 + CodedOutputStream.ComputeEnumSize((int)CanUseRememberMe);
            }
            if (LoggedInWithRememberMe != false)
            {
                size += 2 + 1;
            }
            // Repeated fields add no fixed tag cost here. The codec supplies the tags and lengths
            // for every element, and an empty list adds 0.
            size += dataCenter_.CalculateSize(_repeated_dataCenter_codec);
            size += gamificationCampaign_.CalculateSize(_repeated_gamificationCampaign_codec);
            if (RestrictionState != Types.RestrictionState.None)
            {
                // None is the skipped restriction value, so only an actual restriction is counted.
                size += 2 + CodedOutputStream.ComputeEnumSize((int)RestrictionState);
            }
            if (TresorSharingPolicy != Types.SharingPolicy.Disabled)
            {
                size += 2 + CodedOutputStream.ComputeEnumSize((int)TresorSharingPolicy);
            }
            if (BatchFileRestoreAvailable != false)
            {
                size += 2 + 1;
            }
            if (DomainId.Length != 0)
            {
                size += 2 + CodedOutputStream.ComputeStringSize(DomainId);
            }
            if (DomainName.Length != 0)
            {
                size += 2 + CodedOutputStream.ComputeStringSize(DomainName);
            }
            if (DomainGroupName.Length != 0)
            {
                size += 2 + CodedOutputStream.ComputeStringSize(DomainGroupName);
            }
            // Sub-message presence is decided by the backing field being non-null, not by its
            // content.
            if (domainOwner_ != null)
            {
                // ComputeMessageSize adds a varint length prefix to the nested message's own size.
                // A set but empty DomainOwner still costs 2 + 1 + 0 = 3 bytes.
                size += 2 + CodedOutputStream.ComputeMessageSize(DomainOwner);
            }
            if (domainInviter_ != null)
            {
                size += 2 + CodedOutputStream.ComputeMessageSize(DomainInviter);
            }
            if (DomainIsOwner != false)
            {
                size += 2 + 1;
            }
            if (DomainIsAdmin != false)
            {
                size += 2 + 1;
            }
            if (DomainIsRecoveryadmin != false)
            {
                size += 2 + 1;
            }
            if (DomainStatus != Types.DomainStatus.Ok)
            {
                size += 2 + CodedOutputStream.ComputeEnumSize((int)DomainStatus);
            }
            if (DomainRecoveryEnabled != false)
            {
                size += 2 + 1;
            }
            if (DomainRecoveryHasToAccept != false)
            {
                size += 2 + 1;
            }
            if (DomainRecoveryNeedFingerprintReaccept != false)
            {
                size += 2 + 1;
            }
            if (domainRecoveryAdmin_ != null)
            {
                size += 2 + CodedOutputStream.ComputeMessageSize(DomainRecoveryAdmin);
            }
            if (DomainRecoveryFingerprint.Length != 0)
            {
                size += 2 + CodedOutputStream.ComputeStringSize(DomainRecoveryFingerprint);
            }
            if (ElevatedSessionActive != false)
            {
                size += 2 + 1;
            }
            if (ElevatedSessionActiveUntil != 0L)
            {
                // Int64 values are not zigzag-encoded, so any negative timestamp costs the full 10
                // varint bytes plus 2 tag bytes.
                size += 2 + CodedOutputStream.ComputeInt64Size(ElevatedSessionActiveUntil);
            }
            if (DomainPurchasedSeatCount != 0)
            {
                size += 2 + CodedOutputStream.ComputeUInt32Size(DomainPurchasedSeatCount);
            }
            if (DomainAssignedSeatCount != 0)
            {
                size += 2 + CodedOutputStream.ComputeUInt32Size(DomainAssignedSeatCount);
            }
            // Pending invitations are counted element by element through their codec, the same way
            // as the other repeated fields.
            size += domainPendingUserInvitation_.CalculateSize(_repeated_domainPendingUserInvitation_codec);
            if (CreditCardExpirationDate != 0L)
            {
                size += 2 + CodedOutputStream.ComputeInt64Size(CreditCardExpirationDate);
            }
            if (FailedPaymentCount != 0)
            {
                size += 2 + CodedOutputStream.ComputeUInt32Size(FailedPaymentCount);
            }
            // The comparison uses double equality. Negative zero equals 0D and is skipped, while
            // NaN is never equal to 0D and is therefore counted.
            if (FailedPaymentAmount != 0D)
            {
                // A double is always fixed width, so this adds 2 tag bytes plus 8 value bytes =
                // 10, whatever the amount.
                size += 10;
            }
            if (FailedPaymentCurrency.Length != 0)
            {
                // An empty currency string is omitted entirely; a non-empty one pays 2 tag bytes,
                // a length prefix and its UTF-8 bytes.
                size += 2 + CodedOutputStream.ComputeStringSize(FailedPaymentCurrency);
            }
            if (FailedPaymentCancellationDate != 0L)
            {
                size += 2 + CodedOutputStream.ComputeInt64Size(FailedPaymentCancellationDate);
            }
            if (LoadingTresorList != false)
            {
                size += 2 + 1;
            }
            if (LoadingContactList != false)
            {
                size += 2 + 1;
            }
            if (LoadingRecents != false)
            {
                size += 2 + 1;
            }
            if (UnseenRecentsCount != 0)
            {
                size += 2 + CodedOutputStream.ComputeUInt32Size(UnseenRecentsCount);
            }
            // Excluded recents actions are measured by their codec, so an empty list leaves the
            // size unchanged.
            size += excludedRecentsAction_.CalculateSize(_repeated_excludedRecentsAction_codec);
            if (CanChangePassword != false)
            {
                size += 2 + 1;
            }
            if (CanChangePasswordWithCode != false)
            {
                size += 2 + 1;
            }
            // A/B test entries are counted by their codec; each element's cost comes from that
            // codec, not from a fixed width here.
            size += abTest_.CalculateSize(_repeated_abTest_codec);
            if (PromotionId.Length != 0)
            {
                size += 2 + CodedOutputStream.ComputeStringSize(PromotionId);
            }
            if (CanCreateDrmTresor != false)
            {
                size += 2 + 1;
            }
            if (CanMoveOrDownloadFromTrash != Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode.None)
            {
                size += 2 + CodedOutputStream.ComputeEnumSize((int)CanMoveOrDownloadFromTrash);
            }
            size += availableLiveLinkTrackingState_.CalculateSize(_repeated_availableLiveLinkTrackingState_codec);
            // This default comes from the TrackingState enum of LiveLinkState, so TrackingOff is
            // the value skipped here.
            if (DefaultLiveLinkTrackingState != LiveLinkState.Types.TrackingState.TrackingOff)
            {
                size += 2 + CodedOutputStream.ComputeEnumSize((int)DefaultLiveLinkTrackingState);
            }
            if (CanModifyLiveLinkPageviewTracking != false)
            {
                size += 2 + 1;
            }
            if (DefaultLiveLinkPageviewTracking != false)
            {
                size += 2 + 1;
            }
            if (CanModifyLiveLinkDownloadProtectionState != false)
            {
                size += 2 + 1;
            }
            if (DefaultLiveLinkDownloadProtectionState != false)
            {
                size += 2 + 1;
            }
            if (CanModifyLiveLinkEmailNotificationState != false)
            {
                size += 2 + 1;
            }
            if (DefaultLiveLinkEmailNotificationState != false)
            {
                size += 2 + 1;
            }
            if (IsWatermarkForLiveLinksEnabled != false)
            {
                size += 2 + 1;
            }
            if (DefaultLiveLinkWatermarkToggleState != false)
            {
                size += 2 + 1;
            }
            if (DefaultLiveLinkWatermarkStaticTextToggleState != false)
            {
                size += 2 + 1;
            }
            // Watermark settings count only when the backing field is set, even if every field
            // inside them is at its default.
            if (defaultLiveLinkWatermarkSettings_ != null)
            {
                size += 2 + CodedOutputStream.ComputeMessageSize(DefaultLiveLinkWatermarkSettings);
            }
            if (CanUseEmailWhitelistForLiveLinks != Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode.None)
            {
                size += 2 + CodedOutputStream.ComputeEnumSize((int)CanUseEmailWhitelistForLiveLinks);
            }
            if (IsLiveLinkConsumptionTrackingEnabled != false)
            {
                size += 2 + 1;
            }
            if (CanUseDocumentScanner != Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode.None)
            {
                size += 2 + CodedOutputStream.ComputeEnumSize((int)CanUseDocumentScanner);
            }
            if (CanUseFileLocking != Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode.None)
            {
                size += 2 + CodedOutputStream.ComputeEnumSize((int)CanUseFileLocking);
            }
            if (CanUseIosAnnotation != Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode.None)
            {
                size += 2 + CodedOutputStream.ComputeEnumSize((int)CanUseIosAnnotation);
            }
            // Experimental entries are counted through their codec like the other repeated fields.
            size += experimental_.CalculateSize(_repeated_experimental_codec);
            // Unknown, from the Login type's DomainManagementLevel enum, is the level that adds no
            // bytes.
            if (DomainManagementLevel != Zenlavo.AsyncApi.Messages.Login.Types.DomainManagementLevel.Unknown)
            {
                size += 2 + CodedOutputStream.ComputeEnumSize((int)DomainManagementLevel);
            }
            if (CanCreateFileRequestLink != Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode.None)
            {
                size += 2 + CodedOutputStream.ComputeEnumSize((int)CanCreateFileRequestLink);
            }
            if (MaximumFileRequestLinkExpirationTime != 0L)
            {
                size += 2 + CodedOutputStream.ComputeUInt64Size(MaximumFileRequestLinkExpirationTime);
            }
            if (DefaultFileRequestLinkExpirationTime != 0L)
            {
                size += 2 + CodedOutputStream.ComputeUInt64Size(DefaultFileRequestLinkExpirationTime);
            }
            if (CanModifyFileRequestLinkExpirationTimeDays != false)
            {
                size += 2 + 1;
            }
            if (CanModifyFileRequestLinkExpirationTimeToggle != false)
            {
                size += 2 + 1;
            }
            if (DefaultFileRequestLinkExpirationTimeToggleState != false)
            {
                size += 2 + 1;
            }
            if (DefaultFileRequestLinkEmailVerificationEnabled != false)
            {
                size += 2 + 1;
            }
            if (CanModifyFileRequestLinkVerificationStatus != false)
            {
                size += 2 + 1;
            }
            // Device ids are counted only when non-empty; multi-byte UTF-8 characters make the
            // byte count exceed Length.
            if (DeviceId.Length != 0)
            {
                size += 2 + CodedOutputStream.ComputeStringSize(DeviceId);
            }
            if (CanDeletePermanently != Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode.None)
            {
                size += 2 + CodedOutputStream.ComputeEnumSize((int)CanDeletePermanently);
            }
            // Default is the SSO action skipped here; any other action adds a two-byte tag and its
            // varint.
            if (SsoAction != Types.SsoAction.Default)
            {
                size += 2 + CodedOutputStream.ComputeEnumSize((int)SsoAction);
            }
            if (OutlookPluginConvertAttachments != false)
            {
                size += 2 + 1;
            }
            if (IsEmailEncryptionAvailable != Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode.None)
            {
                size += 2 + CodedOutputStream.ComputeEnumSize((int)IsEmailEncryptionAvailable);
            }
            if (IsLiveLinkAutoDeletionEnabled != false)
            {
                size += 2 + 1;
            }
            if (emailDlpSettings_ != null)
            {
                size += 2 + CodedOutputStream.ComputeMessageSize(EmailDlpSettings);
            }
            if (TrackingId.Length != 0)
            {
                size += 2 + CodedOutputStream.ComputeStringSize(TrackingId);
            }
            // Custom branding counts only when present; its size includes the nested message's own
            // unknown fields and sub-messages.
            if (customBranding_ != null)
            {
                size += 2 + CodedOutputStream.ComputeMessageSize(CustomBranding);
            }
            // Available products are measured element by element by their codec.
            size += availableProduct_.CalculateSize(_repeated_availableProduct_codec);
            if (ServerInReadOnlyMode != false)
            {
                size += 2 + 1;
            }
            if (esignState_ != null)
            {
                size += 2 + CodedOutputStream.ComputeMessageSize(EsignState);
            }
            size += rootTresorForSubtresor_.CalculateSize(_repeated_rootTresorForSubtresor_codec);
            // Automatic is the install mode that adds nothing here.
            if (DesktopOutlookPluginInstallMode != Types.DesktopOutlookPluginInstallMode.Automatic)
            {
                size += 2 + CodedOutputStream.ComputeEnumSize((int)DesktopOutlookPluginInstallMode);
            }
            if (IsV3TresorCreationForced != false)
            {
                size += 2 + 1;
            }
            if (CanCreateWritableLiveLink != Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode.None)
            {
                size += 2 + CodedOutputStream.ComputeEnumSize((int)CanCreateWritableLiveLink);
            }
            // Survey variants are counted through their codec, and an empty list adds 0.
            size += availableSurveyVariant_.CalculateSize(_repeated_availableSurveyVariant_codec);
            if (CanDismissGamification != false)
            {
                size += 2 + 1;
            }
            // Holds fields read during parsing that this type does not define. It is null when
            // there were none, and counting it keeps them in the output so they survive a
            // parse-and-write round trip.
            if (_unknownFields != null)
            {
                size += _unknownFields.CalculateSize();
            }
            // The sum is an int, so callers get a size that fits the 32-bit lengths that
            // Google.Protobuf uses for buffers and length prefixes.
            return size;
        }
    }
}
