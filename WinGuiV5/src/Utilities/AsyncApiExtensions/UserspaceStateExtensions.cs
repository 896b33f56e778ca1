/*
 * Reads a UserspaceState message and answers questions about its account: subscription kind,
 * domain membership, sharing policies, live-link defaults and feature flags. Most checks are
 * one-line predicates, and feature flags are matched case-insensitively against the Experimental
 * list, either inline or through HasFeatureFlag. ToUserInfo is the one bulk conversion. It copies
 * settings into a UserInfo, derives day counts, tracking options and email DLP actions through the
 * private Convert, and searches the tresor cache of the ICoreService resolved from SimpleIoc.
 * CreateMainModelInputParameters also needs the IoC container, because it passes the user-specific
 * objects to their service before returning the parameters.
 */
using System;
using System.Linq;
using Communication;
using GalaSoft.MvvmLight.Ioc;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Services;
using WinGuiV5.ZenlavoModel;

namespace WinGuiV5.Utilities.AsyncApiExtensions
{
    public static class UserspaceStateExtensions
    {
        /// <summary>
        /// Turns the seconds limit into whole days by adding it to the current UTC time and reading
        /// TimeSpan.Days, which truncates: 864000 s gives 10 and 129600 s (1.5 days) gives 1. A
        /// value that pushes the date past DateTime.MaxValue makes AddSeconds throw.
        /// </summary>
        public static int GetLiveLinkExpirationLimitDays(this UserspaceState us)
        {
            var now = DateTime.UtcNow;
            return (now.AddSeconds(us.MaximumLiveLinkExpirationTime) - now).Days;
        }
        
        /// <summary>
        /// True only for a non-null state whose subscription is Free and whose CanSyncTresors is
        /// Success; the property pattern yields false for null instead of throwing.
        /// </summary>
        [Obsolete("Let check individual account properties instead of rely on the accountType")]
        public static bool IsBasic(this UserspaceState state)
        {
            return state is
            {
                SubscriptionType: UserspaceState.Types.SubscriptionType.Free, CanSyncTresors: Error.Types.ErrorCode.Success
            };
        }

        /// <summary>
        /// True for Enterprise or Business subscriptions; a null state matches neither pattern and
        /// gives false.
        /// </summary>
        [Obsolete("Let check individual account properties instead of rely on the accountType")]
        public static bool IsBusiness(this UserspaceState state)
        {
            return state is { SubscriptionType: UserspaceState.Types.SubscriptionType.Enterprise } or { SubscriptionType: UserspaceState.Types.SubscriptionType.Business };
        }

        /// <summary>
        /// A password is forced only when the sharing-settings policy applies, the user cannot
        /// change the password toggle, and that toggle is on by default; if any of the three is
        /// false the password stays optional. Unlike the pattern checks above, a null state throws
        /// here.
        /// </summary>
        public static bool IsLiveLinkPasswordMandatory(this UserspaceState @this)
        {
            return @this.IsLiveLinkSharingSettingsPolicyInEffect &&
                   !@this.CanModifyPasswordProtectionToggle &&
                   @this.DefaultPasswordProtectionToggleState;
        }

        /// <summary>
        /// Rejects null with ArgumentNullException, computes the derived values first, then fills
        /// the UserInfo in a single initializer.
        /// </summary>
        public static UserInfo ToUserInfo(this UserspaceState us)
        {
            if (us == null)
                throw new ArgumentNullException(nameof(us));
            // Every error code other than ProductSubscriptionNotEnabled counts as available,
            // including codes that are not Success; HasEmailEncryptionFeatureFlag applies the same
            // test.
            bool isEmailEncryptionAvailable = us.IsEmailEncryptionAvailable != Error.Types.ErrorCode.ProductSubscriptionNotEnabled;
            bool hasEverSentEncryptedEmail = false;
            // The tresor cache is searched only when encryption is available, so an account
            // without it reports false. The search looks for any cached tresor of the
            // EncryptedEmails special type and needs ICoreService to be registered in SimpleIoc.
            if (isEmailEncryptionAvailable)
            {
	            var iCoreService = SimpleIoc.Default.GetInstance<ICoreService>();
                hasEverSentEncryptedEmail =
                    iCoreService.Cache.Tresors.Any(entry => entry.Value.Proto.SpecialTresorType ==
                                                            TresorState.Types.SpecialTresorType.EncryptedEmails);
            }

            // When the user may not change the expiration days, the default lifetime becomes the
            // effective maximum; otherwise the policy maximum applies.
            uint GetMaximumDownloadExpirationTimeOrDefault()
            {
                return !us.CanModifyExpirationTimeDays ? us.DefaultLiveLinkExpirationTime : us.MaximumLiveLinkExpirationTime;
            }

            // Onboarding is offered only when no Experimental flag disables it and no
            // encrypted-email tresor is found in the cache.
            bool isEmailEncryptionOnboardingAvailable = !us.IsEmailEncryptionOutlookOnboardingDisabled() && !hasEverSentEncryptedEmail;
            
            // All three DLP actions stay DoNothing when the state carries no DLP settings;
            // otherwise Convert maps each rule, and it also returns DoNothing for a null or
            // disabled rule.
            var externalRecipientAction = UserInfo.EmailDataLossPreventionAction.DoNothing;
            var attachmentPresentWithExternalRecipientAction = UserInfo.EmailDataLossPreventionAction.DoNothing;
            var attachmentPresentAction = UserInfo.EmailDataLossPreventionAction.DoNothing;
            if (us.EmailDlpSettings != null)
            {
                externalRecipientAction = us.EmailDlpSettings.ExternalRecipients.Convert();
                attachmentPresentWithExternalRecipientAction = us.EmailDlpSettings.AttachmentPresentWithExternalRecipients.Convert();
                attachmentPresentAction = us.EmailDlpSettings.AttachmentPresent.Convert();

            }

            // Day counts come from Math.Round, which rounds halves to even: 129600 s (1.5 days)
            // becomes 2, and 216000 s (2.5 days) also becomes 2, whereas
            // GetLiveLinkExpirationLimitDays truncates. UserType is the enum value name read from
            // the protobuf descriptor of SubscriptionType. Tracking options follow the available
            // states: Included or Verified allows access logs, and only Verified allows email
            // verification. Missing watermark or branding settings fall back to false and empty
            // strings. UserName keeps its space even when a name part is empty.
            return new UserInfo
            {
                IsLoggedIn = us.IsLoggedIn(),
                CanModifyPasswordProtectionToggle = us.CanModifyPasswordProtectionToggle,
                MaximumDownloadLimit = us.MaximumLiveLinkOpenLimit,
                MaximumExpirationDays =
                    (uint) Math.Round(TimeSpan.FromSeconds(GetMaximumDownloadExpirationTimeOrDefault()).TotalDays, 0),
                UserEmail = us.Email,
                UserName = us.FirstName + " " + us.LastName,
                FirstName = us.FirstName,
                LastName = us.LastName,
                UserType = UserspaceState.Descriptor.FindDescriptor<Google.Protobuf.Reflection.EnumDescriptor>("SubscriptionType").FindValueByNumber((int) us.SubscriptionType).Name,
                DefaultExpirationDays =
                    (uint) Math.Round(TimeSpan.FromSeconds(us.DefaultLiveLinkExpirationTime).TotalDays, 0),
                DefaultDownloadLimit = us.DefaultLiveLinkOpenLimit,
                DefaultExpirationToggleState = us.DefaultExpirationTimeToggleState,
                CanModifyExpirationDays = us.CanModifyExpirationTimeDays,
                DefaultDownloadToggleState = us.DefaultOpenLimitToggleState,
                CanChangeExpirationToggle = us.CanModifyExpirationTimeToggle,
                CanChangeDownloadToggle = us.CanModifyOpenLimitToggle,
                CanModifyOpenCount = us.CanModifyOpenLimitNumber,
                CanTurnOnAccessLogs =
                    us.AvailableLiveLinkTrackingState.Contains(LiveLinkState.Types.TrackingState.Included) ||
                    us.AvailableLiveLinkTrackingState.Contains(LiveLinkState.Types.TrackingState.Verified),
                DefaultLiveLinkTrackingStateIsDetailed =
                    us.DefaultLiveLinkTrackingState == LiveLinkState.Types.TrackingState.Included,
                DefaultLiveLinkTrackingStateIsVerified =
                    us.DefaultLiveLinkTrackingState == LiveLinkState.Types.TrackingState.Verified,
                DefaultPasswordProtectionToggleState = us.DefaultPasswordProtectionToggleState,
                CanTurnOnLinkEmailVerification =
                    us.AvailableLiveLinkTrackingState.Contains(LiveLinkState.Types.TrackingState.Verified),
                IsLiveLinkSharingSettingsPolicyInEffect = us.IsLiveLinkSharingSettingsPolicyInEffect,
                CanCreateMinimal = us.AvailableLiveLinkTrackingState.Contains(LiveLinkState.Types.TrackingState.Minimal),
                DomainName = us.DomainName,
                OutlookPluginConvertAttachments = us.OutlookPluginConvertAttachments,
                IsInDomain = us.DomainStatus == UserspaceState.Types.DomainStatus.Accepted,
                DomainIsAdmin = us.DomainIsAdmin,
                HasDownloadProtectionFeature = us.HasDownloadProtectionFeatureFlag(),
                DefaultDownloadProtectionState = us.DefaultLiveLinkDownloadProtectionState,
                CanModifyDownloadProtectionState = us.CanModifyLiveLinkDownloadProtectionState,
                HasEmailNotificationFeature = us.HasEmailNotificationFeatureFlag(),
                DefaultEmailNotificationState = us.DefaultLiveLinkEmailNotificationState,
                CanModifyEmailNotificationState = us.CanModifyLiveLinkEmailNotificationState,
                IsWatermarkForLiveLinksEnabled = us.IsWatermarkForLiveLinksEnabled,
                DefaultWatermarkHasDynamicField = us.DefaultLiveLinkWatermarkSettings?.HasDynamicField ?? false,
                DefaultWatermarkStaticText = us.DefaultLiveLinkWatermarkSettings?.StaticText ?? "",
                DefaultLiveLinkWatermarkToggleState = us.DefaultLiveLinkWatermarkToggleState,
                DefaultLiveLinkWatermarkStaticTextToggleState = us.DefaultLiveLinkWatermarkStaticTextToggleState,
                CanUseEmailWhitelistForLiveLinks = us.CanUseEmailWhitelistForLiveLinks == Error.Types.ErrorCode.Success,
                IsLiveLinkAutoDeletionEnabled = us.IsLiveLinkAutoDeletionEnabled,
                IsEncryptedEmailAvailable = isEmailEncryptionAvailable,
                IsEmailEncryptionOnboardingAvailable = isEmailEncryptionOnboardingAvailable,
                CanModifyPageviewTracking = us.CanModifyLiveLinkPageviewTracking,
                DefaultPageviewTracking = us.DefaultLiveLinkPageviewTracking,
                IsSharingPolicyAllowedUsersOnly = us.LiveLinkSharingPolicy == UserspaceState.Types.SharingPolicy.AllowedUsersOnly,
                IsSharingPolicyDomainOnly = us.LiveLinkSharingPolicy == UserspaceState.Types.SharingPolicy.DomainOnly,
                CustomBrandingColorHex = us.CustomBranding?.ColorHex ?? "",
                CustomBrandingBlobUrl = us.CustomBranding?.BlobUrl ?? "",
                HasEverSentEncryptedEmail = hasEverSentEncryptedEmail,
                EmailDlpExternalRecipientAction = externalRecipientAction,
                EmailDlpAttachmentPresentAction = attachmentPresentAction,
                EmailDlpAttachmentPresentWithExternalRecipientsAction = attachmentPresentWithExternalRecipientAction,
                IsNewRibbonDisabled = us.HasEmailEncryptionNewRibbonDisabledFeatureFlag(),
                HasEdxProduct = us.HasEdxProduct()
            };
        }
        
        /// <summary>
        /// A null state or an empty AbTest list gives false, because comparing a null count with 0
        /// is false. Otherwise some entry must carry the gamification key, compared
        /// case-insensitively, together with the alternative variant value.
        /// </summary>
        public static bool IsAbTestAlternativeVersion(this UserspaceState us)
        {
            return us?.AbTest?.Count > 0 && us.AbTest.Any(x =>
                x.Key.Equals(Consts.GamificationAbTestKey, StringComparison.InvariantCultureIgnoreCase) &&
                x.Variant == Consts.GamificationAbTestAlternativeValue);
        }
        
        /// <summary>
        /// Resolves IUserSpecificObjectsService from SimpleIoc and passes the newly built
        /// user-specific objects to its Initialize before returning that same object as
        /// CurrentUser. IsFreshRegistration follows fromVerification only, while fromRegister is
        /// just copied into the parameters.
        /// </summary>
        internal static Model.MainModelInputParameters CreateMainModelInputParameters(this UserspaceState us,
            bool fromVerification = false, bool fromRegister = false)
        {
            var guiService = SimpleIoc.Default.GetInstance<IUserSpecificObjectsService>();
            UserSpecificObjects mı = new UserSpecificObjects(App.Current.Global, us)
            {
                IsFreshRegistration = fromVerification
            };

            guiService.Initialize(mı);

            return new Model.MainModelInputParameters
            {
                CurrentUser = mı, FromVerification = fromVerification, FromRegister = fromRegister
            };
        }
        
        /// <summary>
        /// Address prefixes for the email check below: entries here qualify matching gmail.com
        /// addresses, and entries in the next list exclude matching staff.example addresses.
        /// </summary>
        private static readonly string[] GmailsList = { "sample.user.one", "sample.user.two" };
        private static readonly string[] IgnoredZenlavoEmailList = { "sample.person.one", "sample.person.two" };

        /// <summary>
        /// Maps one DLP rule to the UserInfo action. A null rule or one that is not enabled gives
        /// DoNothing, and so does any action other than Encrypt and ReplaceAttachmentsWithLinks.
        /// </summary>
        private static UserInfo.EmailDataLossPreventionAction Convert(
            this UserspaceState.Types.EmailDlpSettings.Types.EmailDlpRule emailDlpRule)
        {
            if (emailDlpRule is not { IsEnabled: true })
            {
                return UserInfo.EmailDataLossPreventionAction.DoNothing;
            }

            return emailDlpRule.Action switch
            {
                UserspaceState.Types.EmailDlpSettings.Types.EmailDlpAction.Encrypt => UserInfo
                    .EmailDataLossPreventionAction.Encrypt,
                UserspaceState.Types.EmailDlpSettings.Types.EmailDlpAction.ReplaceAttachmentsWithLinks => UserInfo
                    .EmailDataLossPreventionAction.ReplaceAttachmentsWithLinks,
                _ => UserInfo.EmailDataLossPreventionAction.DoNothing
            };
        }
        
        /// <summary>
        /// Tests the email in order: a staff.example address that does not start with an ignored
        /// prefix, a gmail.com address that starts with a listed prefix, or any testlab.example
        /// address. These StartsWith and EndsWith calls are culture-sensitive and case-sensitive,
        /// so an upper-case domain does not match. A null state or an empty email returns false.
        /// </summary>
        public static bool IsZenlavoZenlavoUser(this UserspaceState us)
        {
            var email = us?.Email;
            if (string.IsNullOrEmpty(email))
            {
                return false;
            }

            if (email.EndsWith("@staff.example") && IgnoredZenlavoEmailList.All(it => !email.StartsWith(it)))
            {
                return true;
            }

            if (GmailsList.Any(x => email.StartsWith(x)) && email.EndsWith("@gmail.com"))
            {
                return true;
            }

            if (email.EndsWith("@testlab.example"))
            {
                return true;
            }

            return false;
        }

        public static bool IsZenlavoTestUser(this UserspaceState us)
        {
            // A null state or an empty email returns false. Otherwise the address must have both
            // the test+ prefix and the testlab.example suffix, compared case-sensitively.
            var email = us?.Email;
            if (string.IsNullOrEmpty(email))
            {
                return false;
            }
            
            // Every match here also satisfies the testlab rule in IsZenlavoZenlavoUser.
            return email.StartsWith("test+") && email.EndsWith("@testlab.example");
        }

        /// <summary>
        /// Copies the email and both names into a temporary User, so the result follows the same
        /// rule as User.GetDisplayName: the full name only when both parts are present, else the
        /// email, else empty.
        /// </summary>
        public static string GetDisplayName(this UserspaceState uss)
        {
            if (uss == null)
                return string.Empty;

            return new User
            {
                Email = uss.Email,
                    FirstName = uss.FirstName,
                    LastName = uss.LastName,
            }.GetDisplayName();
        }

        public static bool IsInDomain(this UserspaceState uss)
        {
            return uss.DomainStatus == UserspaceState.Types.DomainStatus.Accepted;
        }

        /// <summary>
        /// An assigned user has an accepted domain membership but does not own the domain; owners
        /// and users outside a domain both give false.
        /// </summary>
        public static bool IsAssignedUser(this UserspaceState uss)
        {
            return uss.IsInDomain() && !uss.DomainIsOwner;
        }

        /// <summary>
        /// ToUserInfo sets IsLoggedIn from this check.
        /// </summary>
        public static bool IsLoggedIn(this UserspaceState uss)
        {
            return uss.State == UserspaceState.Types.State.LoggedIn;
        }

        /// <summary>
        /// Only the NoShare policy blocks live links; AllowedUsersOnly and DomainOnly still allow
        /// them.
        /// </summary>
        public static bool CanCreateLiveLinks(this UserspaceState uss)
        {
            return uss.LiveLinkSharingPolicy != UserspaceState.Types.SharingPolicy.NoShare;
        }

        public static bool CanShareTresors(this UserspaceState uss)
        {
            return uss.TresorSharingPolicy != UserspaceState.Types.SharingPolicy.NoShare;
        }

        /// <summary>
        /// Only NotRoleAdmin denies permanent deletion; any other error code allows it, whether or
        /// not it is Success.
        /// </summary>
        public static bool CanDeletePermanently(this UserspaceState uss)
        {
            return uss.CanDeletePermanently != Error.Types.ErrorCode.NotRoleAdmin;
        }

        /// <summary>
        /// Any tresor sharing policy other than NoRestriction counts as a restriction, NoShare
        /// included.
        /// </summary>
        public static bool HasTresorShareRestriction(this UserspaceState uss)
        {
            return uss.TresorSharingPolicy != UserspaceState.Types.SharingPolicy.NoRestriction;
        }

        /// <summary>
        /// Depends only on DomainIsOwner, so users outside any domain also get true whenever that
        /// field is false.
        /// </summary>
        public static bool HasMarketplaceTab(this UserspaceState uss)
        {
            return !uss.DomainIsOwner;
        }

        /// <summary>
        /// Answered by the DeleteTresorWithEtagCheck entry in the Experimental list, matched
        /// case-insensitively like the other flag checks.
        /// </summary>
        public static bool CanMoveTresors(this UserspaceState uss)
        {
            return uss.Experimental.Any(x => x.Equals("DeleteTresorWithEtagCheck", StringComparison.OrdinalIgnoreCase));
        }

        public static bool HasSimpleViewFeatureFlag(this UserspaceState uss)
        {
            return uss.Experimental.Any(x => x.Equals("SIMPLEVIEW", StringComparison.OrdinalIgnoreCase));
        }
        
        public static bool HasSimpleViewTestBaseFeatureFlag(this UserspaceState uss)
        {
            return uss.Experimental.Any(x => x.Equals("SIMPLEVIEWABTESTBASE", StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// ToUserInfo sets HasDownloadProtectionFeature from this check.
        /// </summary>
        public static bool HasDownloadProtectionFeatureFlag(this UserspaceState uss)
        {
            return uss.Experimental.Any(x => x.Equals("DownloadProtection", StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Reads the permission to change email notifications instead of the Experimental list, so
        /// in ToUserInfo it always equals CanModifyEmailNotificationState.
        /// </summary>
        public static bool HasEmailNotificationFeatureFlag(this UserspaceState uss)
        {
            return uss.CanModifyLiveLinkEmailNotificationState;
        }

        public static bool HasManualFileChangeEmailNotificationFeatureFlag(this UserspaceState uss)
        {
            return uss.Experimental.Any(x => x.Equals("ManualEmailNotificationGui", StringComparison.OrdinalIgnoreCase));
        }

        public static bool HasInactiveLiveLinkEnabledFeatureFlag(this UserspaceState uss)
        {
            return uss.Experimental.Any(x => x.Equals("SuspendedLiveLinkEnabledOnClient", StringComparison.OrdinalIgnoreCase));
        }

        public static bool IsPageViewTrackingAvaliable(this UserspaceState uss)
        {
#pragma warning disable CS0618 // Type or member is obsolete
            return uss.CanModifyLiveLinkPageviewTracking || uss.DefaultLiveLinkPageviewTracking;
#pragma warning restore CS0618 // Type or member is obsolete
        }

        /// <summary>
        /// Uses the same test as ToUserInfo: only ProductSubscriptionNotEnabled means unavailable.
        /// </summary>
        public static bool HasEmailEncryptionFeatureFlag(this UserspaceState uss)
        {
            return uss.IsEmailEncryptionAvailable != Error.Types.ErrorCode.ProductSubscriptionNotEnabled;
        }
        
        /// <summary>
        /// When this flag is present, ToUserInfo reports email encryption onboarding as
        /// unavailable.
        /// </summary>
        public static bool IsEmailEncryptionOutlookOnboardingDisabled(this UserspaceState uss)
        {
            return uss.Experimental.Any(x => x.Equals("EmailEncryptionOutlookOnboardingDisabled", StringComparison.OrdinalIgnoreCase));
        }

        public static bool HasDriveSymlinksFeatureFlag(this UserspaceState uss)
        {
            return uss.Experimental.Any(x => x.Equals("DriveSymlinks", StringComparison.OrdinalIgnoreCase));
        }

        public static bool HasAutoOutlookPluginInstallDisabledFeatureFlag(this UserspaceState uss)
        {
            return uss.Experimental.Any(x => x.Equals("AutoOutlookPluginInstallDisabled", StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// ToUserInfo sets IsNewRibbonDisabled from this check.
        /// </summary>
        public static bool HasEmailEncryptionNewRibbonDisabledFeatureFlag(this UserspaceState uss)
        {
            return uss.Experimental.Any(a => a.Equals("EmailEncryptionNewRibbonDisabled", StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Returns false when EsignState or its AvailableEsignType list is null, because comparing
        /// the nullable result with true turns null into false.
        /// </summary>
        public static bool IsSimpleDocumentSigningEnabled(this UserspaceState uss)
        {
            var esignState = uss.EsignState;
            return esignState?.AvailableEsignType?.Contains(LiveLinkState.Types.EsignType.Simple) == true;
        }
        /// <summary>
        /// Same null handling as the Simple check above, applied to the Qualified type.
        /// </summary>
        public static bool IsQualifiedDocumentSigningEnabled(this UserspaceState uss)
        {
            var esignState = uss.EsignState;
            return esignState?.AvailableEsignType?.Contains(LiveLinkState.Types.EsignType.Qualified) == true;
        }

        /// <summary>
        /// This and the named flag checks below all delegate to HasFeatureFlag.
        /// </summary>
        public static bool HasQualifiedSignRequestFeatureFlag(this UserspaceState userspaceState) => userspaceState.HasFeatureFlag("DocumentSigningQualifiedEsignTypeVisible");

        /// <summary>
        /// True only when the account has exactly one product and that product is
        /// EncryptedDataExchange; having it together with another product gives false.
        /// </summary>
        public static bool HasEdxProduct(this UserspaceState userspaceState) =>
            userspaceState.AvailableProduct.Count == 1 && userspaceState.AvailableProduct.Contains("EncryptedDataExchange");
        
        public static bool HasDocumentSigningRustClientFeatureFlag(this UserspaceState userspaceState) => userspaceState.HasFeatureFlag("DocumentSigningRustClient");
	    
        public static bool HasBoxcryptorMigratorFeatureFlag(this UserspaceState userspaceState) => userspaceState.HasFeatureFlag("BoxcryptorMigrator");
        
        public static bool HasPackaging2024VisibleFeatureFlag(this UserspaceState userspaceState) => userspaceState.HasFeatureFlag("Packaging2024Visible");
        
        public static bool HasPackaging2024WhatsnewAvailableFeatureFlag(this UserspaceState userspaceState) => userspaceState.HasFeatureFlag("Packaging2024WhatsnewAvailable");

        public static bool HasSubtresorWritableLinkCreateLinkFeatureFlag(this UserspaceState userspaceState) => userspaceState.HasFeatureFlag("SubtresorWritableLinkCreateLink");

        public static bool HasMarketplaceEsignHiddenFeatureFlag(this UserspaceState userspaceState) => userspaceState.HasFeatureFlag("MarketplaceEsignHidden");
	    
        public static bool HasEsignRequestAccessHiddenFeatureFlag(this UserspaceState userspaceState) => userspaceState.HasFeatureFlag("EsignRequestAccessHidden");

        public static bool HasShowDataRoomAsTresorFeatureFlag(this UserspaceState userspaceState) => userspaceState.HasFeatureFlag("ShowDataRoomAsTresor");
	    
	    /// <summary>
	    /// Any Experimental entry equal to the flag under ordinal, case-insensitive comparison
	    /// counts, so duplicates or different casing make no difference; an absent flag gives
	    /// false.
	    /// </summary>
	    public static bool HasFeatureFlag(this UserspaceState userspaceState, string featureFlag) => userspaceState.Experimental.Any(a => a.Equals(featureFlag, StringComparison.OrdinalIgnoreCase));
    }
}
