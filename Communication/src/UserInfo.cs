using Communication.Enums;
using Newtonsoft.Json;

namespace Communication
{
    /// <summary>
    /// Encapsulates information about a specific user on TalteRex
    /// </summary>
    public class UserInfo : MessageRequestBase
    {
        /// <summary>
        /// Is the user logged in?
        /// </summary>
        public bool IsLoggedIn = false;

        /// <summary>
        /// JsonProperty names set the keys written on serialization; on reading, Newtonsoft also
        /// accepts keys that differ only in case.
        /// </summary>
        [JsonProperty("userName")]
        public string UserName;

        /// <summary>
        /// No JsonProperty, so these are written as "FirstName" and "LastName"; a server key such
        /// as "firstName" still matches on reading.
        /// </summary>
        public string FirstName;
        public string LastName;

        [JsonProperty("userEmail")]
        public string UserEmail;

        [JsonProperty("canModifyPasswordProtectionToggle")]
        public bool CanModifyPasswordProtectionToggle;

        /// <summary>
        /// The maximum number of days a user can set for an expiration date for a client sent Live Link
        /// </summary>
        [JsonProperty("maximumExpirationDays")]
        public uint MaximumExpirationDays = 0;

        /// <summary>
        /// The maximum number of downloads a user can set for an expiration count for a client sent Live Link
        /// </summary>
        [JsonProperty("maximumDownloadLimit")]
        public uint MaximumDownloadLimit = 0;

        /// <summary>
        /// The type of user
        /// </summary>
        [JsonProperty("userType")]
        public string UserType;

        /// <summary>
        /// The default number of days the user can use as expiration for a client sent Live Link
        /// </summary>
        [JsonProperty("defaultExpirationDays")]
        public uint DefaultExpirationDays = 0;

        /// <summary>
        /// The default number of downloads the user can use for expiration count for a client sent Live Link
        /// </summary>
        [JsonProperty("defaultDownloadLimit")]
        public uint DefaultDownloadLimit = 0;

        /// <summary>
        /// The default state of the expiration date for a client sent Live Link
        /// </summary>
        [JsonProperty("defaultExpirationToggleState")]
        public bool DefaultExpirationToggleState;

        /// <summary>
        /// Can the user modify the default expiration number of days set for a client sent Live Link
        /// </summary>
        [JsonProperty("CanModifyExpirationDays")]
        public bool CanModifyExpirationDays;

        /// <summary>
        /// The default state of the download expiration limit for a client sent Live Link. I.e. is download expiration on by default
        /// </summary>
        [JsonProperty("defaultDownloadToggleState")]
        public bool DefaultDownloadToggleState;

        /// <summary>
        /// Can the user turn on/off the expiration date for a client sent Live Link.
        /// </summary>
        [JsonProperty("canChangeExpirationToggle")]
        public bool CanChangeExpirationToggle;

        /// <summary>
        /// Can the user turn on/off the download limit for a client sent Live Link.
        /// </summary>
        [JsonProperty("canChangeDownloadToggle")]
        public bool CanChangeDownloadToggle;

        /// <summary>
        /// Can the user modify the expiration count for a client sent Live Link.
        /// </summary>
        [JsonProperty("canModifyOpenCount")]
        public bool CanModifyOpenCount;

        /// <summary>
        /// Is tracking by default set to detailed for a TalteRex Outlook/Synchronize client sent Live Link?
        /// </summary>
        [JsonProperty("defaultLiveLinkTrackingStateIsDetailed")]
        public bool DefaultLiveLinkTrackingStateIsDetailed;

        /// <summary>
        /// Is tracking by default set to verified for a TalteRex Outlook/Synchronize client sent Live Link?
        /// </summary>
        [JsonProperty("defaultLiveLinkTrackingStateIsVerified")]
        public bool DefaultLiveLinkTrackingStateIsVerified;

        /// <summary>
        /// Is password protection turned on by default for a TalteRex Outlook/Synchronize client sent Live Link?
        /// </summary>
        [JsonProperty("DefaultPasswordProtectionToggleState")]
        public bool DefaultPasswordProtectionToggleState;

        /// <summary>
        /// Can the user turn on access logs for a client sent Live Link?
        /// </summary>
        [JsonProperty("canTurnOnAccessLogs")]
        public bool CanTurnOnAccessLogs;

        /// <summary>
        /// Can the user turn on email verification for a client sent Live Link?
        /// </summary>
        [JsonProperty("canTurnOnLinkEmailVerification")]
        public bool CanTurnOnLinkEmailVerification;

        /// <summary>
        /// Does a sharing policy exist for the user?
        /// </summary>
        [JsonProperty("isLiveLinkSharingSettingsPolicyInEffect")]
        public bool IsLiveLinkSharingSettingsPolicyInEffect;

        /// <summary>
        /// Can the user create a Client sent Live Link with minimal share privileges?
        /// </summary>
        [JsonProperty("canCreateMinimal")]
        public bool CanCreateMinimal;

        /// <summary>
        /// What domain does this user belong to?
        /// </summary>
        [JsonProperty("domainName")]
        public string DomainName;

        /// <summary>
        /// Should we convert all attachments to TalteRex Live Links by default?
        /// </summary>
        public bool OutlookPluginConvertAttachments;

        /// <summary>
        /// Is this user part of a Domain?
        /// </summary>
        public bool IsInDomain;

        /// <summary>
        /// Is this users part of a domain that has an admin account?
        /// </summary>
        public bool DomainIsAdmin;

        /// <summary>
        /// These members carry no JsonProperty and are written under their member names. A key
        /// absent from the response leaves false, null or the initializer value.
        /// </summary>
        public bool HasDownloadProtectionFeature;
        public bool DefaultDownloadProtectionState;
        public bool CanModifyDownloadProtectionState;
        public bool HasEmailNotificationFeature;
        public bool DefaultEmailNotificationState;
        public bool CanModifyEmailNotificationState;
        public bool IsWatermarkForLiveLinksEnabled;
        public bool DefaultWatermarkHasDynamicField;
        public string DefaultWatermarkStaticText;
        public bool DefaultLiveLinkWatermarkToggleState;
        public bool DefaultLiveLinkWatermarkStaticTextToggleState;
        public bool CanUseEmailWhitelistForLiveLinks;
        public bool IsLiveLinkAutoDeletionEnabled;
        public bool IsEncryptedEmailAvailable;
        public bool IsEmailEncryptionOnboardingAvailable;
        public bool CanModifyPageviewTracking;
        public bool DefaultPageviewTracking;
        public bool IsSharingPolicyAllowedUsersOnly = false;
        public bool IsSharingPolicyDomainOnly = false;
        /// <summary>
        /// Strings here are copied as given; an absent key leaves null, not an empty string.
        /// </summary>
        public string CustomBrandingColorHex;
        public string CustomBrandingBlobUrl;
        public bool HasEverSentEncryptedEmail = false;
        /// <summary>
        /// Auto-properties serialize like the fields around them; an absent key yields DoNothing.
        /// </summary>
        public EmailDataLossPreventionAction EmailDlpExternalRecipientAction { get; set; } = EmailDataLossPreventionAction.DoNothing;
        public EmailDataLossPreventionAction EmailDlpAttachmentPresentAction { get; set; } = EmailDataLossPreventionAction.DoNothing;
        public EmailDataLossPreventionAction EmailDlpAttachmentPresentWithExternalRecipientsAction { get; set; } = EmailDataLossPreventionAction.DoNothing;
        public bool IsNewRibbonDisabled = false;
        public bool HasEdxProduct = false;


        /// <summary>
        /// No converter is attached here, so by default Newtonsoft writes these as integers and
        /// reads integers or names. Keep the numbers in step with the server rather than
        /// renumbering.
        /// </summary>
        public enum EmailDataLossPreventionAction
        {
            DoNothing = 0,
            Encrypt = 1,
            ReplaceAttachmentsWithLinks = 2
        }

        /// <summary>
        /// Keep this constructor: Newtonsoft builds instances through it, including the temporary
        /// one in Deserialize. Without it Newtonsoft would fall back to the string constructor.
        /// </summary>
        public UserInfo()
        {
        }

        /// <summary>
        /// Fills this instance from JSON text; the same failures as Deserialize apply.
        /// </summary>
        public UserInfo(string serializedObj)
        {
            Deserialize(serializedObj);
        }

        /// <summary>
        /// Sealed because a constructor calls it: an override in a subclass would otherwise run
        /// before that subclass's constructor body.
        /// </summary>
        public sealed override void Deserialize(string obj)
        {
            // Reads into a separate instance and copies every member across, since an object
            // cannot replace itself. A member added to the class stays at its default unless it is
            // also copied below. JSON text "null" gives a null u, and the first copy then throws
            // NullReferenceException.
            var u = JsonConvert.DeserializeObject<UserInfo>(obj);
            // Each assignment is independent, so the order of the copies has no effect.
            IsLoggedIn = u.IsLoggedIn;
            UserName = u.UserName;
            FirstName = u.FirstName;
            LastName = u.LastName;
            UserEmail = u.UserEmail;
            CanModifyPasswordProtectionToggle = u.CanModifyPasswordProtectionToggle;
            // These are uint: a negative or too-large number in the JSON fails deserialization
            // rather than wrapping. An absent key gives 0.
            MaximumExpirationDays = u.MaximumExpirationDays;
            MaximumDownloadLimit = u.MaximumDownloadLimit;
            UserType = u.UserType;
            DefaultExpirationDays = u.DefaultExpirationDays;
            DefaultDownloadLimit = u.DefaultDownloadLimit;
            // Defaults and permissions are copied as separate flags. Nothing here checks a default
            // against its maximum, e.g. DefaultExpirationDays 30 with MaximumExpirationDays 7 is
            // kept as sent.
            DefaultExpirationToggleState = u.DefaultExpirationToggleState;
            CanModifyExpirationDays = u.CanModifyExpirationDays;
            DefaultDownloadToggleState = u.DefaultDownloadToggleState;
            CanChangeExpirationToggle = u.CanChangeExpirationToggle;
            CanChangeDownloadToggle = u.CanChangeDownloadToggle;
            CanModifyOpenCount = u.CanModifyOpenCount;
            DefaultLiveLinkTrackingStateIsDetailed = u.DefaultLiveLinkTrackingStateIsDetailed;
            CanTurnOnAccessLogs = u.CanTurnOnAccessLogs;
            DefaultLiveLinkTrackingStateIsVerified = u.DefaultLiveLinkTrackingStateIsVerified;
            CanTurnOnLinkEmailVerification = u.CanTurnOnLinkEmailVerification;
            DefaultPasswordProtectionToggleState = u.DefaultPasswordProtectionToggleState;
            IsLiveLinkSharingSettingsPolicyInEffect = u.IsLiveLinkSharingSettingsPolicyInEffect;
            CanCreateMinimal = u.CanCreateMinimal;
            DomainName = u.DomainName;
            OutlookPluginConvertAttachments = u.OutlookPluginConvertAttachments;
            IsInDomain = u.IsInDomain;
            DomainIsAdmin = u.DomainIsAdmin;
            HasDownloadProtectionFeature = u.HasDownloadProtectionFeature;
            DefaultDownloadProtectionState = u.DefaultDownloadProtectionState;
            CanModifyDownloadProtectionState = u.CanModifyDownloadProtectionState;
            HasEmailNotificationFeature = u.HasEmailNotificationFeature;
            DefaultEmailNotificationState = u.DefaultEmailNotificationState;
            CanModifyEmailNotificationState = u.CanModifyEmailNotificationState;
            IsWatermarkForLiveLinksEnabled = u.IsWatermarkForLiveLinksEnabled;
            DefaultWatermarkHasDynamicField = u.DefaultWatermarkHasDynamicField;
            DefaultWatermarkStaticText = u.DefaultWatermarkStaticText;
            DefaultLiveLinkWatermarkToggleState = u.DefaultLiveLinkWatermarkToggleState;
            DefaultLiveLinkWatermarkStaticTextToggleState = u.DefaultLiveLinkWatermarkStaticTextToggleState;
            CanUseEmailWhitelistForLiveLinks = u.CanUseEmailWhitelistForLiveLinks;
            IsLiveLinkAutoDeletionEnabled = u.IsLiveLinkAutoDeletionEnabled;
            IsEncryptedEmailAvailable = u.IsEncryptedEmailAvailable;
            IsEmailEncryptionOnboardingAvailable = u.IsEmailEncryptionOnboardingAvailable;
            CanModifyPageviewTracking = u.CanModifyPageviewTracking;
            DefaultPageviewTracking = u.DefaultPageviewTracking;
            IsSharingPolicyAllowedUsersOnly = u.IsSharingPolicyAllowedUsersOnly;
            IsSharingPolicyDomainOnly = u.IsSharingPolicyDomainOnly;
            CustomBrandingColorHex = u.CustomBrandingColorHex;
            CustomBrandingBlobUrl = u.CustomBrandingBlobUrl;
            HasEverSentEncryptedEmail = u.HasEverSentEncryptedEmail;
            // Enum values outside 0 to 2 are still stored when given as numbers, since Newtonsoft
            // does not check integers against defined members.
            EmailDlpExternalRecipientAction = u.EmailDlpExternalRecipientAction;
            EmailDlpAttachmentPresentAction = u.EmailDlpAttachmentPresentAction;
            EmailDlpAttachmentPresentWithExternalRecipientsAction = u.EmailDlpAttachmentPresentWithExternalRecipientsAction;
            IsNewRibbonDisabled = u.IsNewRibbonDisabled;
            HasEdxProduct = u.HasEdxProduct;
        }
    }
}
