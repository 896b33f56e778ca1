#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Zenlavo.AsyncApi.Messages {

  #region Messages
  /// <summary>
  /// Userspace state data, which might be relevant for every client.
  /// </summary>
  public sealed partial class UserspaceState : pb::IMessage<UserspaceState> {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(UserspaceState other) {
      // Passing null returns at once and leaves every field of this instance unchanged, so a
      // missing update is a no-op rather than an error.
      if (other == null) {
        return;
      }
      // Enum fields are compared with one named member, here UninitializedState. When other
      // carries that member, the current State stays, so a merge can never move State back to
      // UninitializedState.
      if (other.State != global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.State.UninitializedState) {
        State = other.State;
      }
      // Strings are tested by length. An empty Email in other counts as unset and leaves this
      // Email as it was, so an update cannot blank the address through this method.
      if (other.Email.Length != 0) {
        Email = other.Email;
      }
      if (other.FirstName.Length != 0) {
        FirstName = other.FirstName;
      }
      if (other.LastName.Length != 0) {
        LastName = other.LastName;
      }
      if (other.SubscriptionType != global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.SubscriptionType.TypeUnknown) {
        SubscriptionType = other.SubscriptionType;
      }
      // Worked example: with UsedStorage at 500 here, an other.UsedStorage of 0 keeps 500, while
      // 700 replaces it with 700. A real usage of zero therefore cannot be written by merging.
      if (other.UsedStorage != 0UL) {
        UsedStorage = other.UsedStorage;
      }
      if (other.TrashStorage != 0UL) {
        TrashStorage = other.TrashStorage;
      }
      if (other.MaximumStorage != 0UL) {
        MaximumStorage = other.MaximumStorage;
      }
      if (other.MaximumTresorCount != 0) {
        MaximumTresorCount = other.MaximumTresorCount;
      }
      // For permission fields typed as ErrorCode, the skipped value is Ok. If this instance holds
      // a non-Ok CanCreateTresor and other holds Ok, the non-Ok value survives the merge, so only
      // non-Ok codes flow in.
      if (other.CanCreateTresor != global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode.Ok) {
        CanCreateTresor = other.CanCreateTresor;
      }
      if (other.MaximumUploadFileSize != 0UL) {
        MaximumUploadFileSize = other.MaximumUploadFileSize;
      }
      // Boolean fields copy only true values. A merge can switch a flag such as this one on, but a
      // false in other never switches it off.
      if (other.IsLiveLinkSharingSettingsPolicyInEffect != false) {
        IsLiveLinkSharingSettingsPolicyInEffect = other.IsLiveLinkSharingSettingsPolicyInEffect;
      }
      if (other.DefaultPasswordProtectionToggleState != false) {
        DefaultPasswordProtectionToggleState = other.DefaultPasswordProtectionToggleState;
      }
      if (other.CanModifyPasswordProtectionToggle != false) {
        CanModifyPasswordProtectionToggle = other.CanModifyPasswordProtectionToggle;
      }
      // Sharing policies skip SpPermitted, so an incoming SpPermitted does not replace a different
      // policy already held here. The same holds for TresorSharingPolicy further down.
      if (other.LiveLinkSharingPolicy != global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.SharingPolicy.SpPermitted) {
        LiveLinkSharingPolicy = other.LiveLinkSharingPolicy;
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
      if (other.CanSyncTresors != global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode.Ok) {
        CanSyncTresors = other.CanSyncTresors;
      }
      if (other.CanUseRememberMe != global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode.Ok) {
        CanUseRememberMe = other.CanUseRememberMe;
      }
      // As with the other flags, LoggedInWithRememberMe can go from false to true through a merge
      // but never back, so ending such a session needs a different route than merging.
      if (other.LoggedInWithRememberMe != false) {
        LoggedInWithRememberMe = other.LoggedInWithRememberMe;
      }
      // Collection fields are not replaced. The entries of other's collection are added to this
      // instance's, and the existing entries are kept, so merging only ever grows the collection.
      dataCenter_.Add(other.dataCenter_);
      gamificationCampaign_.Add(other.gamificationCampaign_);
      // RsOk is the skipped member for RestrictionState, so an incoming RsOk leaves in place any
      // other restriction already stored here.
      if (other.RestrictionState != global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.RestrictionState.RsOk) {
        RestrictionState = other.RestrictionState;
      }
      if (other.TresorSharingPolicy != global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.SharingPolicy.SpPermitted) {
        TresorSharingPolicy = other.TresorSharingPolicy;
      }
      if (other.BatchFileRestoreAvailable != false) {
        BatchFileRestoreAvailable = other.BatchFileRestoreAvailable;
      }
      if (other.DomainId.Length != 0) {
        DomainId = other.DomainId;
      }
      if (other.DomainName.Length != 0) {
        DomainName = other.DomainName;
      }
      if (other.DomainGroupName.Length != 0) {
        DomainGroupName = other.DomainGroupName;
      }
      // Nested messages are merged, not assigned. The check reads other's backing field, so an
      // owner absent from other changes nothing here. A present one is merged into this
      // DomainOwner field by field under User's own merge rules.
      if (other.domainOwner_ != null) {
        if (domainOwner_ == null) {
          // When this instance has no owner yet, an empty User is created and stored first. The
          // following merge then fills this new object with other's set fields instead of storing
          // other's instance here.
          DomainOwner = new global::Zenlavo.AsyncApi.Messages.User();
        }
        DomainOwner.MergeFrom(other.DomainOwner);
      }
      if (other.domainInviter_ != null) {
        if (domainInviter_ == null) {
          DomainInviter = new global::Zenlavo.AsyncApi.Messages.User();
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
      if (other.DomainStatus != global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.DomainStatus.DsOk) {
        DomainStatus = other.DomainStatus;
      }
      if (other.DomainRecoveryEnabled != false) {
        DomainRecoveryEnabled = other.DomainRecoveryEnabled;
      }
      if (other.DomainRecoveryHasToAccept != false) {
        DomainRecoveryHasToAccept = other.DomainRecoveryHasToAccept;
      }
      if (other.DomainRecoveryNeedFingerprintReaccept != false) {
        DomainRecoveryNeedFingerprintReaccept = other.DomainRecoveryNeedFingerprintReaccept;
      }
      if (other.domainRecoveryAdmin_ != null) {
        if (domainRecoveryAdmin_ == null) {
          DomainRecoveryAdmin = new global::Zenlavo.AsyncApi.Messages.User();
        }
        DomainRecoveryAdmin.MergeFrom(other.DomainRecoveryAdmin);
      }
      // The fingerprint follows the string rule. An empty fingerprint in other keeps the stored
      // one, so a merge cannot remove a fingerprint once one is held.
      if (other.DomainRecoveryFingerprint.Length != 0) {
        DomainRecoveryFingerprint = other.DomainRecoveryFingerprint;
      }
      if (other.ElevatedSessionActive != false) {
        ElevatedSessionActive = other.ElevatedSessionActive;
      }
      // ElevatedSessionActiveUntil is a 64-bit value compared with 0L. A zero in other counts as
      // unset and does not replace a stored expiry, even when ElevatedSessionActive is being set
      // in the same merge.
      if (other.ElevatedSessionActiveUntil != 0L) {
        ElevatedSessionActiveUntil = other.ElevatedSessionActiveUntil;
      }
      if (other.DomainPurchasedSeatCount != 0) {
        DomainPurchasedSeatCount = other.DomainPurchasedSeatCount;
      }
      if (other.DomainAssignedSeatCount != 0) {
        DomainAssignedSeatCount = other.DomainAssignedSeatCount;
      }
      // Pending invitations accumulate the same way as dataCenter_. Other's entries are added to
      // this instance's, and none are removed.
      domainPendingUserInvitation_.Add(other.domainPendingUserInvitation_);
      if (other.CreditCardExpirationDate != 0L) {
        CreditCardExpirationDate = other.CreditCardExpirationDate;
      }
      if (other.FailedPaymentCount != 0) {
        FailedPaymentCount = other.FailedPaymentCount;
      }
      // FailedPaymentAmount is a double compared with 0D. A negative zero also equals 0D and is
      // skipped, while NaN is unequal to 0D and is copied.
      if (other.FailedPaymentAmount != 0D) {
        FailedPaymentAmount = other.FailedPaymentAmount;
      }
      if (other.FailedPaymentCurrency.Length != 0) {
        FailedPaymentCurrency = other.FailedPaymentCurrency;
      }
      if (other.FailedPaymentCancellationDate != 0L) {
        FailedPaymentCancellationDate = other.FailedPaymentCancellationDate;
      }
      // The loading flags can be set to true by merging but never cleared back to false, because a
      // false in other is skipped.
      if (other.LoadingTresorList != false) {
        LoadingTresorList = other.LoadingTresorList;
      }
      if (other.LoadingContactList != false) {
        LoadingContactList = other.LoadingContactList;
      }
      if (other.LoadingRecents != false) {
        LoadingRecents = other.LoadingRecents;
      }
      // A count of zero in other is ignored. Once this instance holds a non-zero unseen count,
      // merging cannot bring it back to zero.
      if (other.UnseenRecentsCount != 0) {
        UnseenRecentsCount = other.UnseenRecentsCount;
      }
      excludedRecentsAction_.Add(other.excludedRecentsAction_);
      if (other.CanChangePassword != false) {
        CanChangePassword = other.CanChangePassword;
      }
      if (other.CanChangePasswordWithCode != false) {
        CanChangePasswordWithCode = other.CanChangePasswordWithCode;
      }
      abTest_.Add(other.abTest_);
      if (other.PromotionId.Length != 0) {
        PromotionId = other.PromotionId;
      }
      if (other.CanCreateDrmTresor != false) {
        CanCreateDrmTresor = other.CanCreateDrmTresor;
      }
      if (other.CanMoveOrDownloadFromTrash != global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode.Ok) {
        CanMoveOrDownloadFromTrash = other.CanMoveOrDownloadFromTrash;
      }
      availableLiveLinkTrackingState_.Add(other.availableLiveLinkTrackingState_);
      // The skipped member here is TsDontShowToRecipient, so an incoming TsDontShowToRecipient
      // cannot override a different default tracking state already held.
      if (other.DefaultLiveLinkTrackingState != global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.TrackingState.TsDontShowToRecipient) {
        DefaultLiveLinkTrackingState = other.DefaultLiveLinkTrackingState;
      }
      if (other.CanModifyLiveLinkPageviewTracking != false) {
        CanModifyLiveLinkPageviewTracking = other.CanModifyLiveLinkPageviewTracking;
      }
      if (other.DefaultLiveLinkPageviewTracking != false) {
        DefaultLiveLinkPageviewTracking = other.DefaultLiveLinkPageviewTracking;
      }
      if (other.CanModifyLiveLinkDownloadProtectionState != false) {
        CanModifyLiveLinkDownloadProtectionState = other.CanModifyLiveLinkDownloadProtectionState;
      }
      if (other.DefaultLiveLinkDownloadProtectionState != false) {
        DefaultLiveLinkDownloadProtectionState = other.DefaultLiveLinkDownloadProtectionState;
      }
      if (other.CanModifyLiveLinkEmailNotificationState != false) {
        CanModifyLiveLinkEmailNotificationState = other.CanModifyLiveLinkEmailNotificationState;
      }
      if (other.DefaultLiveLinkEmailNotificationState != false) {
        DefaultLiveLinkEmailNotificationState = other.DefaultLiveLinkEmailNotificationState;
      }
      if (other.IsWatermarkForLiveLinksEnabled != false) {
        IsWatermarkForLiveLinksEnabled = other.IsWatermarkForLiveLinksEnabled;
      }
      if (other.DefaultLiveLinkWatermarkToggleState != false) {
        DefaultLiveLinkWatermarkToggleState = other.DefaultLiveLinkWatermarkToggleState;
      }
      if (other.DefaultLiveLinkWatermarkStaticTextToggleState != false) {
        DefaultLiveLinkWatermarkStaticTextToggleState = other.DefaultLiveLinkWatermarkStaticTextToggleState;
      }
      // Watermark settings follow the nested-message pattern. They are created empty when missing
      // here and then merged from other, so any setting not set in other keeps its current value.
      if (other.defaultLiveLinkWatermarkSettings_ != null) {
        if (defaultLiveLinkWatermarkSettings_ == null) {
          DefaultLiveLinkWatermarkSettings = new global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.WatermarkSettings();
        }
        DefaultLiveLinkWatermarkSettings.MergeFrom(other.DefaultLiveLinkWatermarkSettings);
      }
      if (other.CanUseEmailWhitelistForLiveLinks != global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode.Ok) {
        CanUseEmailWhitelistForLiveLinks = other.CanUseEmailWhitelistForLiveLinks;
      }
      if (other.IsLiveLinkConsumptionTrackingEnabled != false) {
        IsLiveLinkConsumptionTrackingEnabled = other.IsLiveLinkConsumptionTrackingEnabled;
      }
      if (other.CanUseDocumentScanner != global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode.Ok) {
        CanUseDocumentScanner = other.CanUseDocumentScanner;
      }
      if (other.CanUseFileLocking != global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode.Ok) {
        CanUseFileLocking = other.CanUseFileLocking;
      }
      if (other.CanUseIosAnnotation != global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode.Ok) {
        CanUseIosAnnotation = other.CanUseIosAnnotation;
      }
      experimental_.Add(other.experimental_);
      // NoDomainManagement is the skipped member. A merge can change the level away from
      // NoDomainManagement but cannot set it back to that value.
      if (other.DomainManagementLevel != global::Zenlavo.AsyncApi.Messages.Login.Types.DomainManagementLevel.NoDomainManagement) {
        DomainManagementLevel = other.DomainManagementLevel;
      }
      if (other.CanCreateFileRequestLink != global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode.Ok) {
        CanCreateFileRequestLink = other.CanCreateFileRequestLink;
      }
      if (other.MaximumFileRequestLinkExpirationTime != 0UL) {
        MaximumFileRequestLinkExpirationTime = other.MaximumFileRequestLinkExpirationTime;
      }
      if (other.DefaultFileRequestLinkExpirationTime != 0UL) {
        DefaultFileRequestLinkExpirationTime = other.DefaultFileRequestLinkExpirationTime;
      }
      if (other.CanModifyFileRequestLinkExpirationTimeDays != false) {
        CanModifyFileRequestLinkExpirationTimeDays = other.CanModifyFileRequestLinkExpirationTimeDays;
      }
      if (other.CanModifyFileRequestLinkExpirationTimeToggle != false) {
        CanModifyFileRequestLinkExpirationTimeToggle = other.CanModifyFileRequestLinkExpirationTimeToggle;
      }
      if (other.DefaultFileRequestLinkExpirationTimeToggleState != false) {
        DefaultFileRequestLinkExpirationTimeToggleState = other.DefaultFileRequestLinkExpirationTimeToggleState;
      }
      if (other.DefaultFileRequestLinkEmailVerificationEnabled != false) {
        DefaultFileRequestLinkEmailVerificationEnabled = other.DefaultFileRequestLinkEmailVerificationEnabled;
      }
      if (other.CanModifyFileRequestLinkVerificationStatus != false) {
        CanModifyFileRequestLinkVerificationStatus = other.CanModifyFileRequestLinkVerificationStatus;
      }
      if (other.DeviceId.Length != 0) {
        DeviceId = other.DeviceId;
      }
      if (other.CanDeletePermanently != global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode.Ok) {
        CanDeletePermanently = other.CanDeletePermanently;
      }
      // SsoAction.None in other leaves the current SsoAction untouched, and any other member
      // replaces it.
      if (other.SsoAction != global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.SsoAction.None) {
        SsoAction = other.SsoAction;
      }
      if (other.OutlookPluginConvertAttachments != false) {
        OutlookPluginConvertAttachments = other.OutlookPluginConvertAttachments;
      }
      if (other.IsEmailEncryptionAvailable != global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode.Ok) {
        IsEmailEncryptionAvailable = other.IsEmailEncryptionAvailable;
      }
      if (other.IsLiveLinkAutoDeletionEnabled != false) {
        IsLiveLinkAutoDeletionEnabled = other.IsLiveLinkAutoDeletionEnabled;
      }
      // EmailDlpSettings, CustomBranding and EsignState below are merged like DomainOwner. Each is
      // created empty when absent here, and then only the fields set in other's copy are applied.
      if (other.emailDlpSettings_ != null) {
        if (emailDlpSettings_ == null) {
          EmailDlpSettings = new global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.EmailDlpSettings();
        }
        EmailDlpSettings.MergeFrom(other.EmailDlpSettings);
      }
      if (other.TrackingId.Length != 0) {
        TrackingId = other.TrackingId;
      }
      if (other.customBranding_ != null) {
        if (customBranding_ == null) {
          CustomBranding = new global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.CustomBranding();
        }
        CustomBranding.MergeFrom(other.CustomBranding);
      }
      // Available products, rootTresorForSubtresor_ and availableSurveyVariant_ are handled like
      // the earlier collections. A complete state sent through this method adds to these
      // collections rather than replacing them.
      availableProduct_.Add(other.availableProduct_);
      if (other.ServerInReadOnlyMode != false) {
        ServerInReadOnlyMode = other.ServerInReadOnlyMode;
      }
      if (other.esignState_ != null) {
        if (esignState_ == null) {
          EsignState = new global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.EsignState();
        }
        EsignState.MergeFrom(other.EsignState);
      }
      rootTresorForSubtresor_.Add(other.rootTresorForSubtresor_);
      // Unapproved is the skipped member for the install mode, so an incoming Unapproved cannot
      // overwrite any other mode already stored.
      if (other.DesktopOutlookPluginInstallMode != global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.DesktopOutlookPluginInstallMode.Unapproved) {
        DesktopOutlookPluginInstallMode = other.DesktopOutlookPluginInstallMode;
      }
      if (other.IsV3TresorCreationForced != false) {
        IsV3TresorCreationForced = other.IsV3TresorCreationForced;
      }
      if (other.CanCreateWritableLiveLink != global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode.Ok) {
        CanCreateWritableLiveLink = other.CanCreateWritableLiveLink;
      }
      availableSurveyVariant_.Add(other.availableSurveyVariant_);
      if (other.CanDismissGamification != false) {
        CanDismissGamification = other.CanDismissGamification;
      }
      // Unknown fields are data on the wire that this type does not map to a property, and they
      // are combined last. The result is assigned back because the combined set comes as the
      // return value of the static MergeFrom call.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }
  }

  #endregion

}

#endregion Designer generated code
