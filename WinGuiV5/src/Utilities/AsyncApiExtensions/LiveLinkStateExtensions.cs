/*
 * Extension helpers for LiveLinkState protos sort a link into the short category and setting
 * labels used for metrics, work out expiration and allow-list figures, and answer state questions
 * about activity, document signing and the sharing policy. Two methods classify a link by the same
 * rule: a non-directory with a file name is a file, and otherwise a tresor link check decides
 * between tresor and folder. Methods that need live data resolve ICoreService from
 * SimpleIoc.Default on each call and await the core for path sizes or allow-list checks. ToDefault
 * is the only method that writes to its argument.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using Google.Protobuf;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Enums;
using WinGuiV5.Services;
using WinGuiV5.Utilities.CollectionExtensions;
using WinGuiV5.ViewModel;
using static Zenlavo.AsyncApi.Messages.LiveLinkState.Types;
using static Zenlavo.AsyncApi.Messages.LiveLinkState.Types.WatermarkSettings.Types;

namespace WinGuiV5.Utilities.AsyncApiExtensions
{
    public static class LiveLinkStateExtensions
    {
        /// <summary>
        /// Classifies the link target from the wrapped proto. The file test comes first, so a file
        /// inside a tresor is reported as a file link, and only links that are neither a file nor a
        /// tresor link fall back to a folder link.
        /// </summary>
        public static LinkTypes GetLinkTargetType(this ProtoWrapper<LiveLinkState> linkState)
        {
            // A null wrapper and a wrapper without a proto both end here, and the reported
            // parameter name is "Proto" in either case.
            if (linkState?.Proto == null)
            {
                throw new ArgumentNullException(nameof(linkState.Proto));
            }

            if (!linkState.Proto.IsDirectory && !string.IsNullOrEmpty(linkState.Proto.FileName))
            {
                return LinkTypes.FileLink;
            }
            else if (linkState.Proto.IsTresorLink())
            {
                return LinkTypes.TresorLink;
            }
            else
            {
                return LinkTypes.FolderLink;
            }
        }

        /// <summary>
        /// Uses the same decision order as GetLinkTargetType but works on the bare proto and
        /// returns the RelPathType used for metrics. For example, IsDirectory false with FileName
        /// "a.pdf" gives File even when IsTresorLink would also hold.
        /// </summary>
        public static RelPathType GetRelPathType(this LiveLinkState linkState)
        {
            if (linkState == null)
            {
                throw new ArgumentNullException(nameof(linkState));
            }

            // An empty FileName on a non-directory does not make a file; such a link falls through
            // to the tresor and directory checks.
            if (!linkState.IsDirectory && !string.IsNullOrEmpty(linkState.FileName))
            {
                return RelPathType.File;
            }

            if (linkState.IsTresorLink())
            {
                return RelPathType.Tresor;
            }

            return RelPathType.Directory;
        }

        /// <summary>
        /// Maps the three path kinds to lowercase metrics labels; any other enum value throws
        /// rather than producing an unknown label.
        /// </summary>
        public static string ToMetricsType(this RelPathType type)
        {
            switch (type)
            {
                case RelPathType.Tresor:
                    return "tresor";
                case RelPathType.File:
                    return "file";
                case RelPathType.Directory:
                    return "folder";
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        /// <summary>
        /// Chains GetRelPathType and ToMetricsType, so it throws on a null link and on an unmapped
        /// kind.
        /// </summary>
        public static string GetMetricsType(this LiveLinkState liveLink)
        {
            return liveLink.GetRelPathType().ToMetricsType();
        }

        /// <summary>
        /// Gives the same labels as ToMetricsType but for LinkTypes; values without a case leave
        /// the result null instead of throwing.
        /// </summary>
        public static string GetLinkFlowTypeForMetrics(this LinkTypes targetType)
        {
            string linkTypeForGuiMetrics = null;

            switch (targetType)
            {
                case LinkTypes.TresorLink:
                    linkTypeForGuiMetrics = "tresor";
                    break;
                case LinkTypes.FolderLink:
                    linkTypeForGuiMetrics = "folder";
                    break;
                case LinkTypes.FileLink:
                    linkTypeForGuiMetrics = "file";
                    break;
            }

            return linkTypeForGuiMetrics;
        }

        /// <summary>
        /// Decides from RelPath rather than from FileName. Any link with a non-empty relative path
        /// counts as folder or file according to IsDirectory, and only an empty path is labelled
        /// tresor, so for the same link the result can differ from GetMetricsType.
        /// </summary>
        public static string GetLinkTypeForMetrics(this LiveLinkState link)
        {
            if (!string.IsNullOrEmpty(link.RelPath))
            {
                return link.IsDirectory ? "folder" : "file";

            }
            else
            {
                return "tresor";
            }
        }

        /// <summary>
        /// Counts the days left until expiration, measured from today's date combined with the
        /// creation time of day rather than from the current moment. Example: created at 14:00,
        /// today is the 10th and expiry is on the 17th at 14:00, which gives 7.0 days and so 7;
        /// expiry on the 17th at 02:00 gives 6.5, which rounds to the even 6.
        /// </summary>
        public static int DaysToExpiration(this LiveLinkState liveLink)
        {
            var currentDateTime = DateTime.Today;
            DateTime creationDate = liveLink.CreationDate.ToDateTime();
            // Only the calendar day comes from today; the hour, minute and second come from the
            // creation date, and milliseconds are dropped.
            var creationDateWithCurrentDay = new DateTime(currentDateTime.Year,
                currentDateTime.Month,
                currentDateTime.Day,
                creationDate.Hour,
                creationDate.Minute,
                creationDate.Second);
            // Math.Round with zero digits uses banker's rounding, so a half day rounds toward the
            // even number; an expiration already past gives a negative count.
            return (int)Math.Round((liveLink.ExpirationDate.ToDateTime() - creationDateWithCurrentDay).TotalDays, 0);
        }

        /// <summary>
        /// Returns "unlimited" when no expiration date is set, so DaysToExpiration runs only when
        /// the date exists.
        /// </summary>
        public static string DaysToExpirationForMetrics(this LiveLinkState liveLink)
        {
            return !liveLink.IsExpirationDateSet ? "unlimited" : liveLink.DaysToExpiration().ToString();
        }

        /// <summary>
        /// Follows the same pattern: an unset open limit reports "unlimited", and a set one reports
        /// the limit as a decimal string.
        /// </summary>
        public static string OpenLimitForMetrics(this LiveLinkState liveLink)
        {
            return !liveLink.IsOpenLimitSet ? "unlimited" : liveLink.OpenLimit.ToString();
        }

        /// <summary>
        /// Maps each access tracking state to its metrics label, reporting None as "off"; a state
        /// without a case throws.
        /// </summary>
        public static string AccessLogsForMetrics(this LiveLinkState liveLink)
        {
            switch (liveLink.TrackingState)
            {
                case LiveLinkState.Types.TrackingState.None:
                    return "off";
                case LiveLinkState.Types.TrackingState.Minimal:
                    return "minimal";
                case LiveLinkState.Types.TrackingState.Detailed:
                    return "detailed";
                case LiveLinkState.Types.TrackingState.Verified:
                    return "verified";
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Labels consumption tracking states as off, minimal or detailed; any other value throws.
        /// </summary>
        public static string GetConsumptionTrackingStateForMetrics(this LiveLinkState liveLinkState)
        {
            switch (liveLinkState.ConsumptionTrackingState)
            {
                case LiveLinkState.Types.ConsumptionTrackingState.ConsumptionNone:
                    return "off";
                case LiveLinkState.Types.ConsumptionTrackingState.ConsumptionMinimal:
                    return "minimal";
                case LiveLinkState.Types.ConsumptionTrackingState.ConsumptionDetailed:
                    return "detailed";
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Classifies who may open the link. A missing allow list or an empty entry list means
        /// "anyone", subscription access takes precedence over listed entries, and any listed entry
        /// gives "only_allowed".
        /// </summary>
        public static string AllowListTypeForMetrics(this EmailWhitelist whitelist)
        {
            if (whitelist is null)
            {
                return "anyone";
            }

            if (whitelist.SubscriptionAccess)
            {
                return "only_subscription";
            }

            return whitelist.EmailOrDomain is null || whitelist.EmailOrDomain.Count == 0 ? "anyone" : "only_allowed";
        }

        public static string AllowListUsersCountForMetrics(this EmailWhitelist whitelist)
        {
            var users = whitelist?.EmailOrDomain?.Where(x => !x.StartsWith("@"));
            return users != null ? users.ToList().Count.ToString() : "0";
        }

        public static string AllowListDomainsCountForMetrics(this EmailWhitelist whitelist)
        {
            var domains = whitelist?.EmailOrDomain?.Where(x => x.StartsWith("@"));
            return domains != null ? domains.ToList().Count.ToString() : "0";
        }

        /// <summary>
        /// Looks up the size of the linked path in the link's tresor through the core; withRefresh
        /// chooses the refreshing lookup over the cached one.
        /// </summary>
        public static async Task<ulong> GetLiveLinkFileSizeAsync(this ProtoWrapper<LiveLinkState> liveLinkState, bool withRefresh = false)
        {
            try
            {
                ICoreService coreService = SimpleIoc.Default.GetInstance<ICoreService>();
                if (withRefresh)
                {
                    GetRelPathInfoWithRefreshResult pathInfo = await coreService.Core.GetRelPathInfoWithRefreshAsync(liveLinkState.TresorId, liveLinkState.Proto.RelPath);
                    // Directories report 0 because only a file size is returned here.
                    return pathInfo.Result.IsDirectory ?
                        0 :
                        pathInfo.Result.FileSize;
                }
                GetRelPathInfoResult pathInfoCache = await coreService.Core.GetRelPathInfoAsync(liveLinkState.TresorId, liveLinkState.Proto.RelPath);

                return pathInfoCache.Result.IsDirectory ?
                    0 :
                    pathInfoCache.Result.FileSize;
            }
            catch (Exception exc)
            {
                // Any failure, including one while resolving the service, is logged and swallowed.
                // Callers therefore get 0 for errors, just as for directories and empty files.
                await App.Current.Logger.LogErrorAsync("Unable to retrieve link size ", exc);
            }

            return 0;
        }

        public static bool IsActive(this LiveLinkState @this)
        {
            return @this.State == State.Active;
        }

        /// <summary>
        /// This is the plain negation of IsActive and is not the same as IsInactive, which matches
        /// only the Inactive state; an Expired link is not active, but it is not Inactive either.
        /// </summary>
        public static bool IsNotActive(this LiveLinkState @this)
        {
            return @this.State != State.Active;
        }

        public static bool IsExpired(this LiveLinkState @this)
        {
            return @this.State == State.Expired;
        }

        public static bool IsInactive(this LiveLinkState @this)
        {
            return @this.State == State.Inactive;
        }

        public static bool IsNormal(this LiveLinkState @this)
        {
            return @this.LinkUsage == LinkUsage.None;
        }

        public static bool IsDocumentSigning(this LiveLinkState @this)
        {
            return @this.LinkUsage == LinkUsage.DocSigning;
        }

        /// <summary>
        /// True for signing links that are not finalized and not in the Expired state; any other
        /// state, Inactive included, still qualifies.
        /// </summary>
        public static bool IsActiveDocumentSigningNotFinalized(this LiveLinkState @this)
        {
            return (@this.IsDocumentSigning()
                    && !@this.IsExpired()
                    && !@this.IsDocumentSigningFinalized);
        }

        public static bool IsFullySigned(this LiveLinkState @this)
        {
            var emailWhitelist = @this.EmailWhitelist;

            // The == true comparisons turn a null from the null-conditional chain into false.
            return (emailWhitelist?.EmailOrDomain?.IsNotEmpty() == true
                && @this.EmailWhitelist.EmailOrDomain
                    .All(email => @this.SignedByEmail?.Any(emailSigner => emailSigner.EqualsInvariantCultureIgnoreCase(email)) == true));
        }

        /// <summary>
        /// Checks whether the given autoshare settings has to be modified to meet the criteria of the sharing policies.
        /// </summary>
        public static async Task<bool> HasToBeModifiedToMeetSharingPolicyCriteria(this LiveLinkState @this, bool isPartialCheck = false)
        {
            // Reads the cached user space state. When no sharing settings policy is in effect, no
            // rule applies and the link never needs changes.
            UserspaceState us = SimpleIoc.Default.GetInstance<ICoreService>().Cache.UserspaceState;
            if (!us.IsLiveLinkSharingSettingsPolicyInEffect)
            {
                return false;
            }

            // The checks run in a fixed order and return at the first rule the link breaks. Under
            // DomainOnly, a link without subscription access, or without any allow list at all,
            // breaks the policy.
            if (us.LiveLinkSharingPolicy == UserspaceState.Types.SharingPolicy.DomainOnly
                && @this.EmailWhitelist?.SubscriptionAccess != true)
            {
                return true;
            }

            // Under AllowedUsersOnly, the link breaks the policy when its allow list is empty or
            // when the core rejects any entry.
            if (us.LiveLinkSharingPolicy == UserspaceState.Types.SharingPolicy.AllowedUsersOnly
                && await @this.IsAtLeastOneUserNotAllowedOrNoAllowedAsync())
            {
                return true;
            }

            // A link without password protection breaks the policy only when the user may not
            // change that toggle and its default is on.
            if (!@this.IsPasswordProtected && !us.CanModifyPasswordProtectionToggle && us.DefaultPasswordProtectionToggleState)
            {
                return true;
            }

            // A partial check stops after the sharing-scope and password rules and skips
            // expiration, open limit, tracking and download protection.
            if (isPartialCheck)
            {
                return false;
            }

            // When the expiration toggle is locked, a link without an expiration date breaks the
            // policy, and so does one that expires more than the maximum span after its creation.
            if (!us.CanModifyExpirationTimeToggle && !@this.IsExpirationDateSet)
            {
                return true;
            }

            if (!us.CanModifyExpirationTimeToggle && @this.ExpirationDate > (@this.CreationDate + us.MaximumLiveLinkExpirationTime))
            {
                return true;
            }

            // The open limit is compared only when its toggle is locked; an OpenLimit above the
            // maximum breaks the policy.
            if (!us.CanModifyOpenLimitToggle && us.MaximumLiveLinkOpenLimit < @this.OpenLimit)
            {
                return true;
            }

            // The tracking state must be one of the states the user space allows, whether or not
            // any toggle is locked.
            if (!us.AvailableLiveLinkTrackingState.Contains(@this.TrackingState))
            {
                return true;
            }

            // Download protection is required only when its setting is locked and its default is
            // on.
            if (!us.CanModifyLiveLinkDownloadProtectionState && us.DefaultLiveLinkDownloadProtectionState && !@this.IsDownloadProtected)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true when the allow list is missing or empty, or when the core rejects any
        /// entry. Only whether CanSetEmailWhitelistAsync throws matters; its result is never read.
        /// </summary>
        public static async Task<bool> IsAtLeastOneUserNotAllowedOrNoAllowedAsync(this LiveLinkState link)
        {
            if (link.EmailWhitelist?.EmailOrDomain is null || link.EmailWhitelist.EmailOrDomain.Count == 0)
            {
                return true;
            }

            // Entries are checked one at a time in list order, and the loop stops at the first
            // rejected entry, so later entries are never sent to the core.
            foreach (var email in link.EmailWhitelist.EmailOrDomain)
            {
                try
                {
                    await SimpleIoc.Default.GetInstance<ICoreService>().Core.CanSetEmailWhitelistAsync(email);
                }
                catch
                {
                    // The bare catch treats every exception from the call as a disallowed entry.
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Resets the colour, font size, opacity and position on the given settings object itself
        /// and returns that same instance, so callers can chain the call; all other settings fields
        /// keep their values.
        /// </summary>
        public static WatermarkSettings ToDefault(this WatermarkSettings @this)
        {
            @this.FontColor = @"#EF8E00";
            @this.FontSize = 50;
            @this.Opacity = 50;
            @this.Position = WatermarkPosition.Center;
            return @this;
        }
    }
}
