/*
 * Builds the analytics payloads sent when a live link is created, modified, copied, cancelled or
 * fails; each is a Newtonsoft.Json object describing the link's settings and the account's sharing
 * policy. Constructing any of them reads the cached userspace state through the MvvmLight IoC
 * container to record what the account may configure and what policy forces.
 * LoadDataFromLinkStateAsync then adds the link's own settings, looking up its tresor and file
 * size. For edits, SetModifiedStats compares two loaded objects to set the modified_* flags.
 * Subclasses pin Result or Source, and static helpers map API enums onto the metrics enums.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.ViewModel.Share.Refactor.LiveLink;
using Enums = WinGuiV5.Metrics.LiveLink.Enums;

namespace WinGuiV5.Metrics.LiveLink;

public class LiveLinkMetrics
{
    public static class Types
    {
        /// <summary>
        /// Snapshot of one link's settings plus the account's policy, and every enum property is
        /// written by name through StringEnumConverter. Constructing it already fills the policy
        /// fields; LoadDataFromLinkStateAsync adds the per-link fields.
        /// </summary>
        public class LiveLinkMetricBase : MetricBase2
        {
            [Newtonsoft.Json.JsonProperty("result")]
            [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
            public Result Result
            {
                get;
                set;
            }

            [Newtonsoft.Json.JsonProperty("live_link_type")]
            [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
            public Enums.LiveLinkType LiveLinkType
            {
                get;
                set;
            }

            [Newtonsoft.Json.JsonProperty("source")]
            [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
            public Source Source
            {
                get;
                set;
            }

            /// <summary>
            /// Files and Folders describe the single item a link points at, so once loaded exactly
            /// one of them is 1 and the other 0.
            /// </summary>
            [Newtonsoft.Json.JsonProperty("files")]
            public long Files
            {
                get;
                set;
            }

            [Newtonsoft.Json.JsonProperty("folders")]
            public long Folders
            {
                get;
                set;
            }

            [Newtonsoft.Json.JsonProperty("special_tresor_type")]
            [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
            public Enums.SpecialTresorType SpecialTresorType
            {
                get;
                set;
            }

            /// <summary>
            /// Whole days left until the link expires, or -1 when no expiration date is set; it
            /// stays 0 if the link data was never loaded.
            /// </summary>
            [Newtonsoft.Json.JsonProperty("expiration")]
            public long Expiration
            {
                get;
                set;
            }

            /// <summary>
            /// The link's open limit, or -1 when none is set.
            /// </summary>
            [Newtonsoft.Json.JsonProperty("open_limit")]
            public long OpenLimit
            {
                get;
                set;
            }

            [Newtonsoft.Json.JsonProperty("email_provider")]
            [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
            public Enums.EmailProvider EmailProvider
            {
                get;
                set;
            }

            [Newtonsoft.Json.JsonProperty("access_logs")]
            [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
            public Enums.TrackingState AccessLogs
            {
                get;
                set;
            }

            [Newtonsoft.Json.JsonProperty("consumption_tracking")]
            [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
            public Enums.TrackingState ConsumptionTracking
            {
                get;
                set;
            }

            [Newtonsoft.Json.JsonProperty("allow_list_type")]
            [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
            public Enums.AllowListType AllowListType
            {
                get;
                set;
            }

            /// <summary>
            /// Both allow-list counts are filled only when AllowListType is OnlyAllowed; for the
            /// other types they stay 0.
            /// </summary>
            [Newtonsoft.Json.JsonProperty("allow_list_users_count")]
            public long AllowListUsersCount
            {
                get;
                set;
            }

            [Newtonsoft.Json.JsonProperty("allow_list_email_domains_count")]
            public long AllowListEmailDomainsCount
            {
                get;
                set;
            }

            [Newtonsoft.Json.JsonProperty("is_pinned")]
            public bool IsPinned
            {
                get;
                set;
            }

            [Newtonsoft.Json.JsonProperty("has_password")]
            public bool HasPassword
            {
                get;
                set;
            }

            [Newtonsoft.Json.JsonProperty("has_watermark_statictext")]
            public bool HasWatermarkStatictext
            {
                get;
                set;
            }

            [Newtonsoft.Json.JsonProperty("has_watermark_dynamicfield")]
            public bool HasWatermarkDynamicField
            {
                get;
                set;
            }

            [Newtonsoft.Json.JsonProperty("has_email_notification")]
            public bool HasEmailNotification
            {
                get;
                set;
            }

            [Newtonsoft.Json.JsonProperty("has_dowload_protection")]
            public bool HasDownloadProtection
            {
                get;
                set;
            }

            [Newtonsoft.Json.JsonProperty("is_watermark_compatible")]
            public bool IsWatermarkCompatible
            {
                get;
                set;
            }

            [Newtonsoft.Json.JsonProperty("is_writable")]
            public bool IsWritable
            {
                get;
                set;
            }

            /// <summary>
            /// The *_available flags below say what the account may configure; SetCommonProperties
            /// sets them from the userspace cache, not from the link.
            /// </summary>
            [Newtonsoft.Json.JsonProperty("expiration_available")]
            public bool IsExpirationAvailable
            {
                get;
                set;
            }

            [Newtonsoft.Json.JsonProperty("password_available")]
            public bool IsPasswordAvailable
            {
                get;
                set;
            }

            [Newtonsoft.Json.JsonProperty("open_limit_available")]
            public bool IsOpenLimitAvailable
            {
                get;
                set;
            }

            [Newtonsoft.Json.JsonProperty("watermark_available")]
            public bool IsWatermarkAvailable
            {
                get;
                set;
            }

            [Newtonsoft.Json.JsonProperty("allow_list_available")]
            public bool IsAllowListAvailable
            {
                get;
                set;
            }

            [Newtonsoft.Json.JsonProperty("email_notification_available")]
            public bool IsEmailNotificationAvailable
            {
                get;
                set;
            }

            [Newtonsoft.Json.JsonProperty("download_protection_available")]
            public bool IsDownloadProtectionAvailable
            {
                get;
                set;
            }

            [Newtonsoft.Json.JsonProperty("detailed_access_logs_available")]
            public bool IsDetailedAccessLogsAvailable
            {
                get;
                set;
            }

            [Newtonsoft.Json.JsonProperty("email_verification_available")]
            public bool IsEmailVerificationAvailable
            {
                get;
                set;
            }

            [Newtonsoft.Json.JsonProperty("pageview_tracking_available")]
            public bool IsPageviewTrackingAvailable
            {
                get;
                set;
            }

            [Newtonsoft.Json.JsonProperty("writable_link_available")]
            public bool IsWritableLinkAvailable
            {
                get;
                set;
            }

            /// <summary>
            /// A forced_by_policy flag is true when policy pins the setting on: the user cannot
            /// change the toggle and its default is on.
            /// </summary>
            [Newtonsoft.Json.JsonProperty("forced_by_policy_expiration")]
            public bool IsForcedByPolicyExpiration
            {
                get;
                set;
            }

            [Newtonsoft.Json.JsonProperty("forced_by_policy_password")]
            public bool IsForcedByPolicyPassword
            {
                get;
                set;
            }

            [Newtonsoft.Json.JsonProperty("forced_by_policy_open_limit")]
            public bool IsForcedByPolicyOpenLimit
            {
                get;
                set;
            }

            [Newtonsoft.Json.JsonProperty("forced_by_policy_allow_list")]
            public bool IsForcedByPolicyAllowList
            {
                get;
                set;
            }

            [Newtonsoft.Json.JsonProperty("forced_by_policy_download_protection")]
            public bool IsForcedByPolicyDownloadProtection
            {
                get;
                set;
            }

            [Newtonsoft.Json.JsonProperty("forced_by_policy_detailed_access_logs")]
            public bool IsForcedByPolicyDetailedAccessLogs
            {
                get;
                set;
            }

            [Newtonsoft.Json.JsonProperty("forced_by_policy_email_verification")]
            public bool IsForcedByPolicyEmailVerification
            {
                get;
                set;
            }

            [Newtonsoft.Json.JsonProperty("forced_by_policy_pageview_tracking")]
            public bool IsForcedByPolicyPageviewTracking
            {
                get;
                set;
            }

            [Newtonsoft.Json.JsonProperty("forced_by_policy_link_auto_deletion")]
            public bool IsForcedByPolicyAutoDeletion
            {
                get; 
                set;
            }

            /// <summary>
            /// These identifiers stay "unset" unless LoadDataFromLinkStateAsync runs with a
            /// non-null link state.
            /// </summary>
            [Newtonsoft.Json.JsonProperty("link_id")]
            public string LinkId { get; set; } = "unset";

            [Newtonsoft.Json.JsonProperty("container_id")]
            public string ContainerId { get; set; } = "unset";

            [Newtonsoft.Json.JsonProperty("gkf_schema_version")]
            public string GkfSchemaVersion { get; set; } = "unset";

            /// <summary>
            /// Filling the policy fields here means every instance, including the Cancel and
            /// Failure subclasses, reports current account policy without a separate call. It also
            /// means the IoC container must already hold an ICoreService when any of these objects
            /// is created.
            /// </summary>
            public LiveLinkMetricBase()
            {
                SetCommonProperties();
            }

            /// <summary>
            /// Derives every availability and forced-by-policy flag from the cached userspace
            /// state. Calling it again overwrites these flags with the cache's current values.
            /// </summary>
            public void SetCommonProperties()
            {
                var coreService = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<ICoreService>();
                var cache = coreService.Cache.UserspaceState;
                IsExpirationAvailable = cache.CanModifyExpirationTimeDays;
                IsOpenLimitAvailable = cache.CanModifyOpenLimitNumber;
                // Password protection is reported as available unconditionally; no policy value is
                // consulted.
                IsPasswordAvailable = true;
                IsWatermarkAvailable = cache.IsWatermarkForLiveLinksEnabled;
                IsPageviewTrackingAvailable = cache.CanModifyLiveLinkPageviewTracking;
                // Detailed logs count as available when either Detailed or Verified is among the
                // allowed tracking states.
                IsDetailedAccessLogsAvailable = cache.AvailableLiveLinkTrackingState.Contains(LiveLinkState.Types.TrackingState.Detailed)
                                             || cache.AvailableLiveLinkTrackingState.Contains(LiveLinkState.Types.TrackingState.Verified);
                IsEmailVerificationAvailable = cache.AvailableLiveLinkTrackingState.Contains(LiveLinkState.Types.TrackingState.Verified);
                // These two settings come as error codes rather than booleans: only ErrorCode.Ok
                // counts as available, and any other code counts as unavailable.
                IsAllowListAvailable = cache.CanUseEmailWhitelistForLiveLinks == Error.Types.ErrorCode.Ok;
                IsEmailNotificationAvailable = cache.CanModifyLiveLinkEmailNotificationState;
                IsDownloadProtectionAvailable = cache.CanModifyLiveLinkDownloadProtectionState;
                IsWritableLinkAvailable = cache.CanCreateWritableLiveLink == Error.Types.ErrorCode.Ok;

                // A locked toggle whose default is off is not forced; both conditions must hold.
                IsForcedByPolicyExpiration = !cache.CanModifyExpirationTimeToggle && cache.DefaultExpirationTimeToggleState;
                IsForcedByPolicyOpenLimit = !cache.CanModifyOpenLimitToggle && cache.DefaultOpenLimitToggleState;
                IsForcedByPolicyPassword = !cache.CanModifyPasswordProtectionToggle && cache.DefaultPasswordProtectionToggleState;
                IsForcedByPolicyPageviewTracking = !cache.CanModifyLiveLinkPageviewTracking && cache.DefaultLiveLinkPageviewTracking;
                // Detailed logs are forced when the user can pick neither Off nor Minimal. For
                // allowed states {Detailed, Verified} this is true; for {Minimal, Detailed} it is
                // false.
                IsForcedByPolicyDetailedAccessLogs = !cache.AvailableLiveLinkTrackingState.Contains(LiveLinkState.Types.TrackingState.Off) && !cache.AvailableLiveLinkTrackingState.Contains(LiveLinkState.Types.TrackingState.Minimal);
                // Email verification is forced only when Verified is the sole allowed state. With
                // {Detailed, Verified} the count is 2, so this is false while the line above is
                // true.
                IsForcedByPolicyEmailVerification = cache.AvailableLiveLinkTrackingState.Count == 1 && cache.AvailableLiveLinkTrackingState.Contains(LiveLinkState.Types.TrackingState.Verified);
                // The allow list is forced by the live-link sharing policy alone: ReferrerOrEmail
                // or EmailOnly turns it on, and any other policy leaves it off.
                IsForcedByPolicyAllowList = cache.LiveLinkSharingPolicy == UserspaceState.Types.SharingPolicy.ReferrerOrEmail
                                            || cache.LiveLinkSharingPolicy == UserspaceState.Types.SharingPolicy.EmailOnly;
                IsForcedByPolicyDownloadProtection = !cache.CanModifyLiveLinkDownloadProtectionState && cache.DefaultLiveLinkDownloadProtectionState;

                // Auto-deletion has no toggle check; the enabled flag is copied as it is.
                IsForcedByPolicyAutoDeletion = cache.IsLiveLinkAutoDeletionEnabled;
            }

            /// <summary>
            /// Fills the per-link fields from one link state. It must be awaited before the object
            /// reflects the link, because the file size lookup is asynchronous. A null link state
            /// returns at once and leaves the construction-time values in place.
            /// </summary>
            public async Task LoadDataFromLinkStateAsync(ProtoWrapper<LiveLinkState> linkState)
            {
                if (linkState == null)
                {
                    return;
                }

                var coreService = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<ICoreService>();

                var proto = linkState.Proto;
                // The size of the linked path is fetched only to feed IsWatermarkSupported further
                // down.
                var fileSizeResult = await coreService.Core.GetRelPathInfoAsync(linkState.TresorId,
                    proto.RelPath,
                    false);

                var fileSize = fileSizeResult.Result.FileSize;

                LinkId = linkState.Proto.DatabaseId;
                // The container id, schema version and special type all come from the cached entry
                // for the link's tresor, looked up by the same id each time.
                ContainerId = coreService.Cache.Tresors[linkState.TresorId].Proto.ContainerId;
                // The schema version is reported as "3" for V3 tresors and "2" for every other
                // tresor.
                GkfSchemaVersion = coreService.Cache.Tresors[linkState.TresorId].Proto.IsV3() ? "3" : "2";

                SpecialTresorType = ConvertSpecialTresorType(coreService.Cache.Tresors[linkState.TresorId].Proto.SpecialTresorType);
                // AccessLogs comes from the link's tracking state, while ConsumptionTracking
                // further down comes from its consumption tracking state; both use the same
                // metrics enum.
                AccessLogs = ConvertTrackingState(proto.TrackingState);
                
                Files = proto.IsDirectory ? 0 : 1;
                Folders = proto.IsDirectory ? 1 : 0;

                // Subtracts the current time from the expiration timestamp, treats the difference
                // as seconds, converts it to days and truncates toward zero through the cast. For
                // example, 302400 s (3.5 days) gives 3, and a date passed 43200 s ago (-0.5 days)
                // gives 0.
                Expiration = proto.IsExpirationDateSet ? (long)TimeSpan.FromSeconds(proto.ExpirationDate - DateTime.Now.ToUnixTime()).TotalDays : -1;
                OpenLimit = proto.IsOpenLimitSet ? proto.OpenLimit : -1;

                HasPassword = proto.IsPasswordProtected;
                HasDownloadProtection = proto.IsDownloadProtected;
                HasEmailNotification = proto.EmailNotification;
                // Missing watermark settings count as no dynamic field and no static text; static
                // text counts only when it is non-empty.
                HasWatermarkDynamicField = proto.WatermarkSettings?.HasDynamicField ?? false;
                HasWatermarkStatictext = !string.IsNullOrEmpty(proto.WatermarkSettings?.StaticText);

                // Tresor links and folders are always treated as watermark compatible. A single
                // file is compatible only if it has a name and IsWatermarkSupported accepts it at
                // the fetched size.
                IsWatermarkCompatible = (proto.FileName is not null && proto.FileName.IsWatermarkSupported(fileSize)) || proto.IsTresorLink() || proto.IsDirectory;
                IsWritable = proto.EmailWhitelist?.IsWritable ?? false;

                // A tresor link is checked before a directory, so a tresor link is never reported
                // as Folder.
                LiveLinkType = proto.IsTresorLink() ? Enums.LiveLinkType.TresorLink : proto.IsDirectory ? Enums.LiveLinkType.Folder : Enums.LiveLinkType.File;
                ConsumptionTracking = ConvertConsumptionTrackingState(proto.ConsumptionTrackingState);
                // ?? binds tighter than ?:, so subscription access is tested first. Next, a
                // non-empty email/domain list gives OnlyAllowed. A missing whitelist or list falls
                // back to LiveLinkCreator, because a null count makes the > 0 comparison false.
                AllowListType = proto.EmailWhitelist?.SubscriptionAccess ?? false ? Enums.AllowListType.IndividualEmailsAndSubscription :
                    proto.EmailWhitelist?.EmailOrDomain?.Count > 0 ? Enums.AllowListType.OnlyAllowed : Enums.AllowListType.LiveLinkCreator;
                if (AllowListType == Enums.AllowListType.OnlyAllowed)
                {
                    AllowListEmailDomainsCount = proto.EmailWhitelist.EmailOrDomain.Count(x => x.StartsWith("@"));
                    AllowListUsersCount = proto.EmailWhitelist.EmailOrDomain.Count - AllowListEmailDomainsCount;
                }
            }

            /// <summary>
            /// Derives the tracking state a new link gets by default. Verified results from any one
            /// of these: a Verified default, a default watermark with a dynamic field or static
            /// text, or an email-only or referrer-or-email tresor sharing policy. Otherwise the
            /// account's default is returned unchanged.
            /// </summary>
            private Zenlavo.AsyncApi.Messages.LiveLinkState.Types.TrackingState CalculateDefaultTrackingState(UserspaceState us)
            {
                // When the account has no default watermark settings, a locally built object is
                // used instead. Only its HasDynamicField and StaticText are read below, not the
                // font and position values set here.
                var defaultLiveLinkWatermarkSettings = us.DefaultLiveLinkWatermarkSettings ?? new LiveLinkState.Types.WatermarkSettings()
                {
                    FontColor = "#EF8E00",
                    FontSize = 50,
                    Opacity = 50,
                    Position = LiveLinkState.Types.WatermarkSettings.Types.WatermarkPosition.DefaultRotated
                };

                bool hasWatermarkselectDynamicField = defaultLiveLinkWatermarkSettings.HasDynamicField;
                bool hasWatermarkStaticText = !string.IsNullOrEmpty(defaultLiveLinkWatermarkSettings.StaticText);
                if (us.DefaultLiveLinkTrackingState == LiveLinkState.Types.TrackingState.Verified)
                {
                    return LiveLinkState.Types.TrackingState.Verified;
                }

                if (hasWatermarkselectDynamicField || hasWatermarkStaticText)
                {
                    return LiveLinkState.Types.TrackingState.Verified;
                }

                // This reads TresorSharingPolicy; the allow-list flag in SetCommonProperties reads
                // LiveLinkSharingPolicy.
                if (us.TresorSharingPolicy == UserspaceState.Types.SharingPolicy.EmailOnly ||
                  us.TresorSharingPolicy == UserspaceState.Types.SharingPolicy.ReferrerOrEmail)
                {
                    return LiveLinkState.Types.TrackingState.Verified;
                }

                return us.DefaultLiveLinkTrackingState;
            }
        }

        /// <summary>
        /// Adds no fields; the Cancel and Failure subclasses below derive from it to pin Result.
        /// </summary>
        public class Created_Live_Link : LiveLinkMetricBase
        {
        }

        public class Created_Live_Link_Cancel : Created_Live_Link
        {
            /// <summary>
            /// Hides the base Result with a get-only property fixed to Cancel. Code that reads
            /// Result through this type gets Cancel, whatever was assigned to the base property.
            /// </summary>
            [Newtonsoft.Json.JsonProperty("result")]
            [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
            public new Result Result
            {
                get
                {
                    return Result.Cancel;
                }
            }
        }

        public class Created_Live_Link_Failure : Created_Live_Link
        {
            /// <summary>
            /// Same pattern as the Cancel variant, fixed to Failure.
            /// </summary>
            [Newtonsoft.Json.JsonProperty("result")]
            [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
            public new Result Result
            {
                get
                {
                    return Result.Failure;
                }
            }
        }

        /// <summary>
        /// Adds one modified_* flag per setting, filled by SetModifiedStats. Because it derives
        /// from Created_Live_Link it also carries the full settings snapshot, and the Modified_*
        /// variants below derive from it.
        /// </summary>
        public class Modified_Live_Link : Created_Live_Link
        {
            [Newtonsoft.Json.JsonProperty("modified_expiration")]
            public bool ModifiedExpiration
            {
                get;
                set;
            }

            [Newtonsoft.Json.JsonProperty("modified_open_limit")]
            public bool ModifiedOpenLimit
            {
                get;
                set;
            }

            [Newtonsoft.Json.JsonProperty("modified_password")]
            public bool ModifiedPassword
            {
                get;
                set;
            }

            [Newtonsoft.Json.JsonProperty("modified_access_log")]
            public bool ModifiedAccessLog
            {
                get;
                set;
            }

            [Newtonsoft.Json.JsonProperty("modified_email_verification")]
            public bool ModifiedEmailVerification
            {
                get;
                set;
            }

            [Newtonsoft.Json.JsonProperty("modified_download_protection")]
            public bool ModifiedDownloadProtection
            {
                get;
                set;
            }

            [Newtonsoft.Json.JsonProperty("modified_email_notification")]
            public bool ModifiedEmailNotification
            {
                get;
                set;
            }

            [Newtonsoft.Json.JsonProperty("modified_pageview_tracking")]
            public bool ModifiedPageviewTracking
            {
                get;
                set;
            }

            [Newtonsoft.Json.JsonProperty("modified_watermark_toggle")]
            public bool ModifiedWatermarkToggle
            {
                get;
                set;
            }

            [Newtonsoft.Json.JsonProperty("modified_watermark_statictext_toggle")]
            public bool ModifiedWatermarkStatictextToggle
            {
                get;
                set;
            }

            [Newtonsoft.Json.JsonProperty("modified_watermark_statictext_text")]
            public bool ModifiedWatermarkStatictextText
            {
                get;
                set;
            }

            [Newtonsoft.Json.JsonProperty("modified_watermark_dynamicfield")]
            public bool ModifiedWatermarkDynamicField
            {
                get;
                set;
            }

            [Newtonsoft.Json.JsonProperty("modified_allow_list")]
            public bool ModifiedAllowList
            {
                get;
                set;
            }
            
            [Newtonsoft.Json.JsonProperty("modified_is_writable")]
            public bool ModifiedIsWritable
            {
                get;
                set;
            }

            /// <summary>
            /// Compares this object's values with initialStateMetric and sets each modified_* flag
            /// where they differ. Both objects should be loaded through LoadDataFromLinkStateAsync,
            /// since a loaded Expiration of -1 differs from an unloaded 0. The three bool
            /// parameters report changes that a state comparison cannot reveal.
            /// </summary>
            public void SetModifiedStats(Modified_Live_Link initialStateMetric, bool hasNewPassword, bool hasNewWhitelist, bool hasNewStaticText)
            {
                ModifiedExpiration = Expiration != initialStateMetric.Expiration;
                ModifiedOpenLimit = OpenLimit != initialStateMetric.OpenLimit;
                // Replacing the password on an already protected link leaves HasPassword true on
                // both sides, so only hasNewPassword marks it modified.
                ModifiedPassword = hasNewPassword || HasPassword != initialStateMetric.HasPassword;
                ModifiedAccessLog = AccessLogs != initialStateMetric.AccessLogs;
                ModifiedEmailVerification = AccessLogs != initialStateMetric.AccessLogs;
                ModifiedDownloadProtection = HasDownloadProtection != initialStateMetric.HasDownloadProtection;
                ModifiedEmailNotification = HasEmailNotification != initialStateMetric.HasEmailNotification;
                ModifiedPageviewTracking = ConsumptionTracking != initialStateMetric.ConsumptionTracking;
                // The overall watermark toggle is on when either static text or a dynamic field is
                // on. Switching from static text only to dynamic field only leaves this flag
                // false, while the static-text toggle and dynamic-field flags both become true.
                ModifiedWatermarkToggle = (HasWatermarkStatictext || HasWatermarkDynamicField) != (initialStateMetric.HasWatermarkStatictext || initialStateMetric.HasWatermarkDynamicField);
                ModifiedWatermarkStatictextToggle = HasWatermarkStatictext != initialStateMetric.HasWatermarkStatictext;
                // A text edit that leaves the static text toggle unchanged is caught only through
                // hasNewStaticText.
                ModifiedWatermarkStatictextText = hasNewStaticText || HasWatermarkStatictext != initialStateMetric.HasWatermarkStatictext;
                ModifiedWatermarkDynamicField = HasWatermarkDynamicField != initialStateMetric.HasWatermarkDynamicField;
                // hasNewWhitelist catches list edits that keep the same AllowListType, such as
                // swapping one address for another under OnlyAllowed.
                ModifiedAllowList = hasNewWhitelist || AllowListType != initialStateMetric.AllowListType;
                ModifiedIsWritable = IsWritable != initialStateMetric.IsWritable;
            }
        }

        /// <summary>
        /// Fixes Source to LinkCreation by hiding the base Source, the same way the Cancel and
        /// Failure classes fix Result.
        /// </summary>
        public class Modified_Live_Link_During_Link_Creation : Modified_Live_Link
        {
            [Newtonsoft.Json.JsonProperty("source")]
            [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
            public new Source Source
            {
                get
                {
                    return Source.LinkCreation;
                }
            }
        }

        public class Modified_Live_Link_Cancel : Modified_Live_Link
        {
            [Newtonsoft.Json.JsonProperty("result")]
            [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
            public new Result Result
            {
                get
                {
                    return Result.Cancel;
                }
            }
        }

        public class Modified_Live_Link_Failure : Modified_Live_Link
        {
            [Newtonsoft.Json.JsonProperty("result")]
            [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
            public new Result Result
            {
                get
                {
                    return Result.Failure;
                }
            }
        }

        /// <summary>
        /// Carries only the base snapshot, with no modified flags and no fixed Result.
        /// </summary>
        public class Copied_Live_Link : LiveLinkMetricBase
        {
           
        }
    }

    /// <summary>
    /// Maps each API tracking state to the metrics enum member of the same name; Unset and any
    /// value not listed come out as Unset.
    /// </summary>
    public static Enums.TrackingState ConvertTrackingState(LiveLinkState.Types.TrackingState stat)
    {
        switch (stat)
        {
            case LiveLinkState.Types.TrackingState.Off:
                return Enums.TrackingState.Off;
            case LiveLinkState.Types.TrackingState.Minimal:
                return Enums.TrackingState.Minimal;
            case LiveLinkState.Types.TrackingState.Detailed:
                return Enums.TrackingState.Detailed;
            case LiveLinkState.Types.TrackingState.Verified:
                return Enums.TrackingState.Verified;
            case LiveLinkState.Types.TrackingState.Unset:
            default:
                return Enums.TrackingState.Unset;
        }
    }

    /// <summary>
    /// Consumption tracking has no Verified level, so only Off, Minimal and Detailed map to their
    /// namesakes; every other value becomes Unset.
    /// </summary>
    public static Enums.TrackingState ConvertConsumptionTrackingState(LiveLinkState.Types.ConsumptionTrackingState consumptionTrackingState)
    {
        switch (consumptionTrackingState)
        {
            case LiveLinkState.Types.ConsumptionTrackingState.Off:
                return Enums.TrackingState.Off;
            case LiveLinkState.Types.ConsumptionTrackingState.Minimal:
                return Enums.TrackingState.Minimal;
            case LiveLinkState.Types.ConsumptionTrackingState.Detailed:
                return Enums.TrackingState.Detailed;
            case LiveLinkState.Types.ConsumptionTrackingState.Unset:
            default:
                return Enums.TrackingState.Unset;
        }
    }

    /// <summary>
    /// Maps each listed special tresor type to the metrics member of the same name; any value not
    /// listed becomes Unset.
    /// </summary>
    public static Enums.SpecialTresorType ConvertSpecialTresorType(TresorState.Types.SpecialTresorType specialTresorType)
    {
        switch (specialTresorType)
        {
            case TresorState.Types.SpecialTresorType.NotSpecial:
                return Enums.SpecialTresorType.NotSpecial;
            case TresorState.Types.SpecialTresorType.CameraUploads:
                return Enums.SpecialTresorType.CameraUploads;
            case TresorState.Types.SpecialTresorType.Default:
                return Enums.SpecialTresorType.Default;
            case TresorState.Types.SpecialTresorType.OtherUploads:
                return Enums.SpecialTresorType.OtherUploads;
            case TresorState.Types.SpecialTresorType.Root:
                return Enums.SpecialTresorType.Root;
            case TresorState.Types.SpecialTresorType.EncryptedEmails:
                return Enums.SpecialTresorType.EncryptedEmails;
            case TresorState.Types.SpecialTresorType.TemporaryUploads:
                return Enums.SpecialTresorType.TemporaryUploads;
            case TresorState.Types.SpecialTresorType.EdxRoot:
                return Enums.SpecialTresorType.EdxRoot;
            default:
                return Enums.SpecialTresorType.Unset;
        }
    }
}
