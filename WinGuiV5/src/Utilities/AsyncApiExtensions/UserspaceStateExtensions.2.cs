/*
 * Extension methods over the async API's user-space state message. They build the shell
 * communicator's UserInfo from it, classify the account (basic, internal, test, domain member,
 * assigned user, logged in), report sharing policies and check feature switches. Most switch
 * checks look for one exact name in the Experimental list, ignoring case, while a few read
 * error-code or boolean fields instead. CreateMainModelInputParameters is the one method with side
 * effects: it builds the current user's objects and hands them to a service from SimpleIoc before
 * returning them. IsBasic, IsAbTestAlternativeVersion, the two email checks and GetDisplayName
 * return a value for a null state, and ToUserInfo throws ArgumentNullException.
 */
using System;
using System.Linq;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Model;
using WinGuiV5.ShellCommunicator;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities.CollectionExtensions;
using WinGuiV5.Services;

namespace WinGuiV5.Utilities.AsyncApiExtensions
{
    public static class UserspaceStateExtensions
    {
        /// <summary>
        /// Calculates the maximum expiration time for links in days.
        /// </summary>
        /// <param name="us">UserSpace State object that holds expiration times in seconds.</param>
        /// <returns>Limit in days.</returns>
        public static int GetLiveLinkExpirationLimitDays(this Zenlavo.AsyncApi.Messages.UserspaceState us)
        {
            // Day count is whole days, truncated: 129600 seconds (1.5 days) gives 1. The span is
            // built from the seconds alone, without reading the clock.
            return TimeSpan.FromSeconds(us.MaximumLiveLinkExpirationTime).Days;
        }

        /// <summary>
        /// Local-part prefixes that IsZenlavoZenlavoUser treats as internal on the webmail domain.
        /// Matching uses StartsWith, so a longer local part that begins with an entry also matches.
        /// </summary>
        private static readonly string[] GmailsList = { "jdoe", "asmith" };
        /// <summary>
        /// Local-part prefixes excluded from the first domain rule in IsZenlavoZenlavoUser, also
        /// matched by prefix.
        /// </summary>
        private static readonly string[] IgnoredZenlavoEmailList = { "mary.major", "bjones"};

        /// <summary>
        /// True only for a non-null state on the Basic subscription whose CanSyncTresors code is
        /// Success, so a Basic user who cannot sync tresors is not counted.
        /// </summary>
        public static bool IsBasic(this Zenlavo.AsyncApi.Messages.UserspaceState state)
        {
            return state != null
                && state.SubscriptionType == 
                Zenlavo.AsyncApi.Messages.UserspaceState.Types.SubscriptionType.Basic
                && state.CanSyncTresors == Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode.Success;
        }

        /// <summary>
        /// Error-code fields become booleans by comparing them with Success. Tracking options
        /// become booleans by checking whether AvailableLiveLinkTrackingState contains them.
        /// Missing watermark settings fall back to false and an empty string.
        /// </summary>
        public static ShellCommunicator.UserInfo ToUserInfo(this Zenlavo.AsyncApi.Messages.UserspaceState us)
        {
            if (us == null)
                throw new ArgumentNullException("us");

            // Expiration seconds are rounded to whole days with Math.Round's default
            // round-half-to-even rule, unlike the truncation in GetLiveLinkExpirationLimitDays:
            // 129600 s (1.5 days) gives 2, and 216000 s (2.5 days) also gives 2.
            // MaximumExpirationDays uses the maximum only when the user may change the day count,
            // and the default otherwise. UserName joins the names with one space, so two empty
            // names give a single space.
            return new ShellCommunicator.UserInfo
            {
                IsLoggedIn = us.IsLoggedIn(),
                CanModifyPasswordProtectionToggle = us.CanModifyPasswordProtectionToggle,
                MaximumDownloadLimit = us.MaximumLiveLinkOpenLimit,
                MaximumExpirationDays = (uint)Math.Round(TimeSpan.FromSeconds(GetDefOrMax()).TotalDays, 0),
                UserEmail = us.Email,
                UserName = us.FirstName + " " + us.LastName,
                UserType = us.SubscriptionType.ToString(),
                DefaultExpirationDays = (uint)Math.Round(TimeSpan.FromSeconds(us.DefaultLiveLinkExpirationTime).TotalDays, 0),
                DefaultDownloadLimit = us.DefaultLiveLinkOpenLimit,
                DefaultExpirationToggleState = us.DefaultExpirationTimeToggleState,
                CanModifyExpirationDays = us.CanModifyExpirationTimeDays,
                DefaultDownloadToggleState = us.DefaultOpenLimitToggleState,
                CanChangeExpirationToggle = us.CanModifyExpirationTimeToggle,
                CanChangeDownloadToggle = us.CanModifyOpenLimitToggle,
                CanModifyOpenCount = us.CanModifyOpenLimitNumber,
                CanTurnOnAccessLogs = us.AvailableLiveLinkTrackingState.Contains(Zenlavo.AsyncApi.Messages.LiveLinkState.Types.TrackingState.Detailed),
                DefaultLiveLinkTrackingStateIsDetailed = us.DefaultLiveLinkTrackingState == Zenlavo.AsyncApi.Messages.LiveLinkState.Types.TrackingState.Detailed,
                DefaultLiveLinkTrackingStateIsVerified = us.DefaultLiveLinkTrackingState == Zenlavo.AsyncApi.Messages.LiveLinkState.Types.TrackingState.Verified,
                DefaultPasswordProtectionToggleState = us.DefaultPasswordProtectionToggleState,
                CanTurnOnLinkEmailVerification = us.AvailableLiveLinkTrackingState.Contains(Zenlavo.AsyncApi.Messages.LiveLinkState.Types.TrackingState.Verified),
                IsLiveLinkSharingSettingsPolicyInEffect = us.IsLiveLinkSharingSettingsPolicyInEffect,
                CanCreateMinimal = us.AvailableLiveLinkTrackingState.Contains(Zenlavo.AsyncApi.Messages.LiveLinkState.Types.TrackingState.Minimal),
                DomainName = us.DomainName,
                OutlookPluginConvertAttachments = us.OutlookPluginConvertAttachments,
                IsInDomain = us.DomainStatus == Zenlavo.AsyncApi.Messages.UserspaceState.Types.DomainStatus.InDomain,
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
                CanUseEmailWhitelistForLiveLinks = us.CanUseEmailWhitelistForLiveLinks == Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode.Success,
                IsLiveLinkAutoDeletionEnabled = us.IsLiveLinkAutoDeletionEnabled,
                IsEncryptedEmailAvailable = us.IsEmailEncryptionAvailable == Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode.Success,
                CanModifyPageviewTracking = us.CanModifyLiveLinkPageviewTracking,
                DefaultPageviewTracking = us.DefaultLiveLinkPageviewTracking,
                IsSharingPolicyAllowedUsersOnly = us.LiveLinkSharingPolicy == Zenlavo.AsyncApi.Messages.UserspaceState.Types.SharingPolicy.AllowedUsersOnly,
                IsSharingPolicyDomainOnly = us.LiveLinkSharingPolicy == Zenlavo.AsyncApi.Messages.UserspaceState.Types.SharingPolicy.DomainAndAllowedDomainsOnly,
            };

            // A local function declared after the return statement. It reads us from the enclosing
            // method.
            uint GetDefOrMax()
            {
                return us.CanModifyExpirationTimeDays ? us.MaximumLiveLinkExpirationTime : us.DefaultLiveLinkExpirationTime;
            }
        }

        /// <summary>
        /// A null state or a null or empty AbTest list gives false, because the lifted comparison
        /// with null is false. The key is compared ignoring case, the variant with exact ordinal
        /// equality, and one matching entry is enough.
        /// </summary>
        public static bool IsAbTestAlternativeVersion(this Zenlavo.AsyncApi.Messages.UserspaceState us) =>
            us?.AbTest?.Count > 0 && us.AbTest.Any(x => x.Key.Equals(Consts.GamificationAbTestKey, StringComparison.InvariantCultureIgnoreCase) &&
                                                        x.Variant == Consts.GamificationAbTestAlternativeValue);

        /// <summary>
        /// Builds the user's objects from the application's Global and this state, then initializes
        /// the service with that same instance before returning it in the parameters, so the
        /// service and the main model share one object. IsFreshRegistration follows
        /// fromVerification, while fromRegister is only passed through.
        /// </summary>
        internal static MainModelInputParameters CreateMainModelInputParameters(this Zenlavo.AsyncApi.Messages.UserspaceState us, bool fromVerification = false, bool fromRegister = false)
        {
            var userSpecificObjectsService = SimpleIoc.Default.GetInstance<IUserSpecificObjectsService>();

            var user = new UserSpecificObjects((App.Current).Global, us)
            {
                IsFreshRegistration = fromVerification
            };

            userSpecificObjectsService.Initialize(user);

            return new MainModelInputParameters
            {
                CurrentUser = user,
                FromVerification = fromVerification,
                FromRegister = fromRegister,
            };
        }

        /// <summary>
        /// Check email address if it is an internal user.
        /// </summary>
        /// <param name="us">UserspaceState object that contains email address.</param>
        /// <returns>True if it is an internal user</returns>
        public static bool IsZenlavoZenlavoUser(this Zenlavo.AsyncApi.Messages.UserspaceState us)
        {
            // The checks run in order and the first true one returns. StartsWith and EndsWith here
            // are culture-sensitive and case-sensitive, so upper-case letters in the domain make
            // them fail.
            var email = us?.Email;
            if (string.IsNullOrEmpty(email)) return false;
            // An address on the domain checked first is internal unless its local part begins with
            // an ignored prefix. Such an address then fails the remaining checks and returns
            // false.
            if (email.EndsWith("@company.example") && IgnoredZenlavoEmailList.All(it => !email.StartsWith(it))) return true;
            // A webmail address counts only with one of the listed prefixes.
            if (GmailsList.Any(x => email.StartsWith(x)) && email.EndsWith("@gmail.com")) return true;
            return email.EndsWith("@corp.example");
        }

        /// <summary>
        /// Check email address if it is an internal test user.
        /// </summary>
        /// <param name="us">UserspaceState object that contains email address.</param>
        /// <returns>True if it is an internal test user</returns>
        public static bool IsZenlavoTestUser(this Zenlavo.AsyncApi.Messages.UserspaceState us)
        {
            var email = us?.Email;
            if (string.IsNullOrEmpty(email)) return false;
            // Both parts are required: the test+ prefix on any other domain, or this domain
            // without the prefix, gives false.
            return email.StartsWith("test+") && email.EndsWith("@corp.example");
        }

        /// <summary>
        /// Returns the full name if gets valid object otherwise return empty string.
        /// </summary>
        /// <param name="uss"> UserSpaceState object</param>
        /// <returns>String that contains UserSpaceState's Name</returns>
        public static string GetDisplayName(this Zenlavo.AsyncApi.Messages.UserspaceState uss)
        {
            // Null gives an empty string. Otherwise a temporary User message with only the email
            // and names is built, so the User overload of GetDisplayName does the formatting.
            if (uss == null) return string.Empty;
            return new Zenlavo.AsyncApi.Messages.User { Email = uss.Email, FirstName = uss.FirstName, LastName = uss.LastName }.GetDisplayName();
        }

        public static bool IsInDomain(this Zenlavo.AsyncApi.Messages.UserspaceState uss)
        {
            // The state is used directly, so unlike IsBasic a null state throws
            // NullReferenceException.
            return uss.DomainStatus == Zenlavo.AsyncApi.Messages.UserspaceState.Types.DomainStatus.InDomain;
        }

        public static bool IsAssignedUser(this Zenlavo.AsyncApi.Messages.UserspaceState uss)
        {
            // Assigned means a domain member who is not the owner. Outside a domain this is false
            // whatever DomainIsOwner says.
            return uss.IsInDomain() && !uss.DomainIsOwner;
        }

        public static bool IsLoggedIn(this Zenlavo.AsyncApi.Messages.UserspaceState uss)
        {
            return uss.State == Zenlavo.AsyncApi.Messages.UserspaceState.Types.State.LoggedIn;
        }

        public static bool CanCreateLiveLinks(this Zenlavo.AsyncApi.Messages.UserspaceState uss)
        {
            // Any policy except None allows creating links, including restricted ones such as
            // AllowedUsersOnly.
            return uss.LiveLinkSharingPolicy != Zenlavo.AsyncApi.Messages.UserspaceState.Types.SharingPolicy.None;
        }

        public static bool CanShareTresors(this Zenlavo.AsyncApi.Messages.UserspaceState uss)
        {
            return uss.TresorSharingPolicy != Zenlavo.AsyncApi.Messages.UserspaceState.Types.SharingPolicy.None;
        }

        public static bool HasTresorShareRestriction(this Zenlavo.AsyncApi.Messages.UserspaceState uss)
        {
            // Anything but AllowAll counts as a restriction, so a policy like AllowedUsersOnly
            // makes both CanShareTresors and this method true.
            return uss.TresorSharingPolicy != Zenlavo.AsyncApi.Messages.UserspaceState.Types.SharingPolicy.AllowAll;
        }

        public static bool CanUseMoveBetweenTresors(this Zenlavo.AsyncApi.Messages.UserspaceState uss)
        {
            // Whole-string match ignoring case: MoveBetweenTresorsDrive in the list does not
            // satisfy this check, and this name does not satisfy the Drive variant.
            return uss.Experimental.Any(x => x.Equals("MoveBetweenTresors", StringComparison.OrdinalIgnoreCase));
        }

        public static bool CanUseMoveBetweenTresorsInDrive(this Zenlavo.AsyncApi.Messages.UserspaceState uss)
        {
            return uss.Experimental.Any(x => x.Equals("MoveBetweenTresorsDrive", StringComparison.OrdinalIgnoreCase));
        }

        public static bool CanMoveTresors(this Zenlavo.AsyncApi.Messages.UserspaceState uss)
        {
            // Moving needs both the move switch and the delete-with-etag-check switch. The early
            // return skips the second search when the first is absent.
            if (!uss.CanUseMoveBetweenTresors())
                return false;
            return uss.Experimental.Any(x => x.Equals(@"DeleteTresorWithEtagCheck", StringComparison.OrdinalIgnoreCase));
        }

        public static bool CanUseCbfsDrive(this Zenlavo.AsyncApi.Messages.UserspaceState uss)
        {
            return uss.Experimental.Any(x => x.Equals("CbfsTesting", StringComparison.OrdinalIgnoreCase));
        }


        /// <summary>
        /// Each switch check below looks for one exact name in Experimental, ignoring case.
        /// </summary>
        public static bool HasSimpleViewFeatureFlag(this Zenlavo.AsyncApi.Messages.UserspaceState uss) =>
            uss.Experimental.Any(x => x.Equals("SIMPLEVIEW", StringComparison.OrdinalIgnoreCase));

        public static bool HasSimpleViewTestBaseFeatureFlag(this Zenlavo.AsyncApi.Messages.UserspaceState uss) =>
            uss.Experimental.Any(x => x.Equals("SIMPLEVIEWABTESTBASE", StringComparison.OrdinalIgnoreCase));

        public static bool HasDownloadProtectionFeatureFlag(this Zenlavo.AsyncApi.Messages.UserspaceState uss) =>
            uss.Experimental.Any(x => x.Equals("DownloadProtection", StringComparison.OrdinalIgnoreCase));

        public static bool HasEmailNotificationFeatureFlag(this Zenlavo.AsyncApi.Messages.UserspaceState uss) =>
            uss.Experimental.Any(x => x.Equals("LiveLinkEmailNotificationFeature", StringComparison.OrdinalIgnoreCase));

        public static bool HasManualFileChangeEmailNotificationFeatureFlag(this Zenlavo.AsyncApi.Messages.UserspaceState uss) =>
            uss.Experimental.Any(x => x.Equals("ManualEmailNotificationGui", StringComparison.OrdinalIgnoreCase));

        public static bool HasInactiveLiveLinkEnabledFeatureFlag(this Zenlavo.AsyncApi.Messages.UserspaceState uss) =>
            uss.Experimental.Any(x => x.Equals("SuspendedLiveLinkEnabledOnClient", StringComparison.OrdinalIgnoreCase));

        /// <summary>
        /// True when the user may change page-view tracking or it is on by default, so a fixed
        /// default of on still counts as available.
        /// </summary>
        public static bool IsPageViewTrackingAvaliable(this Zenlavo.AsyncApi.Messages.UserspaceState uss) =>
            uss.CanModifyLiveLinkPageviewTracking || uss.DefaultLiveLinkPageviewTracking;

        public static bool HasEmailPluginsPromoForLiveLinksWithStoreOnClientFeatureFlag(
            this Zenlavo.AsyncApi.Messages.UserspaceState uss) =>
            uss.Experimental.Any(x => x.Equals("EmailPluginsPromoForLiveLinksWithStoreOnClient",
                StringComparison.OrdinalIgnoreCase));

        public static bool HasEmailPluginsPromoForLiveLinksWithArticleOnClientFeatureFlag(
            this Zenlavo.AsyncApi.Messages.UserspaceState uss) =>
            uss.Experimental.Any(x => x.Equals("EmailPluginsPromoForLiveLinksWithArticleOnClient",
                StringComparison.OrdinalIgnoreCase));

        public static bool HasIntegrationsTabOnClientFeatureFlag(this Zenlavo.AsyncApi.Messages.UserspaceState uss) =>
            uss.Experimental.Any(x => x.Equals("IntegrationsTabOnClient", StringComparison.OrdinalIgnoreCase));

        /// <summary>
        /// Despite the name, this reads the IsEmailEncryptionAvailable error code rather than
        /// Experimental. It is the same test ToUserInfo uses for IsEncryptedEmailAvailable.
        /// </summary>
        public static bool HasEmailEncryptionFeatureFlag(
            this Zenlavo.AsyncApi.Messages.UserspaceState uss) =>
            uss.IsEmailEncryptionAvailable == Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode.Success;

        public static bool HasDriveSymlinksFeatureFlag(this Zenlavo.AsyncApi.Messages.UserspaceState uss) =>
            uss.Experimental.Any(x => x.Equals("DriveSymlinks", StringComparison.OrdinalIgnoreCase));

    }
}
