/*
 * Sends userspace policy changes to the core as request messages and returns a task for each typed
 * result. Most policies come in pairs: a parameter overload fills a fresh protobuf message from
 * its arguments and calls the message overload of the same name. The message overload reads the
 * class's UserspaceId, rejects it when absent or zero, and passes the message with a request topic
 * and its matching Result topic to SendMessageAsync. UserspaceId is the only shared state read, so
 * a userspace must be set on the instance before any call. Every method is virtual and the
 * parameter forms route through the message forms, so overriding a message form also changes what
 * its parameter form does.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;

using Google.Protobuf;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper.Utils;
using static Zenlavo.AsyncApi.Messages.LiveLinkState.Types;

namespace Zenlavo.AsyncCore.ManagedWrapper
{
    public abstract partial class CoreBase
    {
        /// <summary>
        /// Builds a SetPolicyDesktopOutlookPluginInstall that holds only the install mode,
        /// Automatic when omitted, and forwards it to the message-taking overload of the same name,
        /// which does the userspace check and the send.
        /// </summary>
        public virtual Task<SetPolicyDesktopOutlookPluginInstallResult> SetPolicyDesktopOutlookPluginInstallAsync(
            UserspaceState.Types.DesktopOutlookPluginInstallMode installMode = UserspaceState.Types.DesktopOutlookPluginInstallMode.Automatic,
            CancellationToken cancellationToken = default)
        {
            var message = new SetPolicyDesktopOutlookPluginInstall
            {
                InstallMode = installMode
            };

            // Because this overload only forwards, it fails the same way the message form does
            // when no userspace is set.
            return SetPolicyDesktopOutlookPluginInstallAsync(message, cancellationToken);
        }

        /// <summary>
        /// Sends a caller-built email DLP message as given; nothing here inspects its fields, so
        /// any field the caller left unset goes out with its protobuf default.
        /// </summary>
        public virtual Task<SetPolicyEmailDlpResult> SetPolicyEmailDlpAsync(
            SetPolicyEmailDlp message,
            CancellationToken cancellationToken = default)
        {
            // The property is read once into a local so that the check and the send below both use
            // the same value, even if UserspaceId is changed in between.
            var userspaceId = this.UserspaceId;
            // Three cases throw: no UserspaceId object, one whose Value holds no number, or a
            // number of 0. A Value of 42, for example, passes and 42 is sent. The method is not
            // async, so the exception reaches the caller directly instead of being stored in a
            // returned task. The exception text is just the word userspaceId, produced by nameof.
            if (userspaceId == null || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0ul)
                throw new InvalidOperationException($"{nameof(userspaceId)}");

            // The first topic names the policy request and the second is its Result counterpart;
            // the generic argument fixes the type the returned task yields. userspaceId.Value, the
            // nullable number that passed the check, is what identifies the target userspace.
            return SendMessageAsync<SetPolicyEmailDlpResult>(Topic.Types.Type.SetPolicyEmailDlp, Topic.Types.Type.SetPolicyEmailDlpResult, userspaceId.Value, message: message, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Both arguments default to null. settings is assigned to the message directly, while the
        /// address and domain strings are appended to the repeated InternalEmailOrDomain field.
        /// </summary>
        public virtual Task<SetPolicyEmailDlpResult> SetPolicyEmailDlpAsync(
            UserspaceState.Types.EmailDlpSettings settings = null,
            IEnumerable<string> internalEmailOrDomains = null,
            CancellationToken cancellationToken = default)
        {
            var message = new SetPolicyEmailDlp
            {
                Settings = settings,
            };
            // Repeated protobuf fields expose no setter, so list arguments are appended through
            // SafeAddRange instead of assigned. A null default is handed to it unchanged, so
            // SafeAddRange decides what an omitted list produces.
            message.InternalEmailOrDomain.SafeAddRange(internalEmailOrDomains);

            return SetPolicyEmailDlpAsync(message, cancellationToken);
        }

        /// <summary>
        /// The IP filter message goes through the same check-and-send path as the other message
        /// overloads, using the IP filter topic pair.
        /// </summary>
        public virtual Task<SetPolicyIpFilterResult> SetPolicyIpFilterAsync(
            SetPolicyIpFilter message,
            CancellationToken cancellationToken = default)
        {
            var userspaceId = this.UserspaceId;
            if (userspaceId == null || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0ul)
                throw new InvalidOperationException($"{nameof(userspaceId)}");

            return SendMessageAsync<SetPolicyIpFilterResult>(Topic.Types.Type.SetPolicyIpFilter, Topic.Types.Type.SetPolicyIpFilterResult, userspaceId.Value, message: message, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Blacklist and whitelist ranges are copied into two separate repeated fields in the order
        /// the enumerables yield them. No code here looks for a range that appears in both lists or
        /// more than once.
        /// </summary>
        public virtual Task<SetPolicyIpFilterResult> SetPolicyIpFilterAsync(
            IEnumerable<SetPolicyIpFilter.Types.IpRange> blacklists = null,
            IEnumerable<SetPolicyIpFilter.Types.IpRange> whitelists = null,
            CancellationToken cancellationToken = default)
        {
            var message = new SetPolicyIpFilter();
            message.Blacklist.SafeAddRange(blacklists);
            message.Whitelist.SafeAddRange(whitelists);

            return SetPolicyIpFilterAsync(message, cancellationToken);
        }

        /// <summary>
        /// Sends the live link sharing policy message for the current userspace after the usual
        /// userspace check.
        /// </summary>
        public virtual Task<SetPolicyLiveLinkResult> SetPolicyLiveLinkAsync(
            SetPolicyLiveLink message,
            CancellationToken cancellationToken = default)
        {
            var userspaceId = this.UserspaceId;
            if (userspaceId == null || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0ul)
                throw new InvalidOperationException($"{nameof(userspaceId)}");

            return SendMessageAsync<SetPolicyLiveLinkResult>(Topic.Types.Type.SetPolicyLiveLink, Topic.Types.Type.SetPolicyLiveLinkResult, userspaceId.Value, message: message, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// SharingPolicy defaults to NoRestriction, and emailOrDomains fills the repeated
        /// EmailOrDomain field. A call with no arguments therefore sends NoRestriction together
        /// with whatever SafeAddRange makes of a null list.
        /// </summary>
        public virtual Task<SetPolicyLiveLinkResult> SetPolicyLiveLinkAsync(
            UserspaceState.Types.SharingPolicy sharingPolicy = UserspaceState.Types.SharingPolicy.NoRestriction,
            IEnumerable<string> emailOrDomains = null,
            CancellationToken cancellationToken = default)
        {
            var message = new SetPolicyLiveLink
            {
                SharingPolicy = sharingPolicy,
            };
            message.EmailOrDomain.SafeAddRange(emailOrDomains);

            return SetPolicyLiveLinkAsync(message, cancellationToken);
        }

        /// <summary>
        /// Sends the live link auto-deletion message unchanged, checked against the current
        /// userspace first.
        /// </summary>
        public virtual Task<SetPolicyLiveLinkAutoDeletionResult> SetPolicyLiveLinkAutoDeletionAsync(
            SetPolicyLiveLinkAutoDeletion message,
            CancellationToken cancellationToken = default)
        {
            var userspaceId = this.UserspaceId;
            if (userspaceId == null || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0ul)
                throw new InvalidOperationException($"{nameof(userspaceId)}");

            return SendMessageAsync<SetPolicyLiveLinkAutoDeletionResult>(Topic.Types.Type.SetPolicyLiveLinkAutoDeletion, Topic.Types.Type.SetPolicyLiveLinkAutoDeletionResult, userspaceId.Value, message: message, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Omitting the flag sends false, so a call without arguments sets the policy explicitly to
        /// disabled rather than leaving the stored value alone.
        /// </summary>
        public virtual Task<SetPolicyLiveLinkAutoDeletionResult> SetPolicyLiveLinkAutoDeletionAsync(
            bool isLiveLinkAutoDeletionEnabled = false,
            CancellationToken cancellationToken = default)
        {
            var message = new SetPolicyLiveLinkAutoDeletion
            {
                IsLiveLinkAutoDeletionEnabled = isLiveLinkAutoDeletionEnabled,
            };

            return SetPolicyLiveLinkAutoDeletionAsync(message, cancellationToken);
        }

        /// <summary>
        /// Message form for the live link download protection policy: checks the userspace, then
        /// sends with the download protection topic pair.
        /// </summary>
        public virtual Task<SetPolicyLiveLinkDownloadProtectionResult> SetPolicyLiveLinkDownloadProtectionAsync(
            SetPolicyLiveLinkDownloadProtection message,
            CancellationToken cancellationToken = default)
        {
            var userspaceId = this.UserspaceId;
            if (userspaceId == null || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0ul)
                throw new InvalidOperationException($"{nameof(userspaceId)}");

            return SendMessageAsync<SetPolicyLiveLinkDownloadProtectionResult>(Topic.Types.Type.SetPolicyLiveLinkDownloadProtection, Topic.Types.Type.SetPolicyLiveLinkDownloadProtectionResult, userspaceId.Value, message: message, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// isDownloadProtectionMandatory defaults to false, and that false is what a call without
        /// arguments sends.
        /// </summary>
        public virtual Task<SetPolicyLiveLinkDownloadProtectionResult> SetPolicyLiveLinkDownloadProtectionAsync(
            bool isDownloadProtectionMandatory = false,
            CancellationToken cancellationToken = default)
        {
            var message = new SetPolicyLiveLinkDownloadProtection
            {
                IsDownloadProtectionMandatory = isDownloadProtectionMandatory,
            };

            return SetPolicyLiveLinkDownloadProtectionAsync(message, cancellationToken);
        }

        /// <summary>
        /// Sends the live link expiration message; the day values inside it are not examined on
        /// this path.
        /// </summary>
        public virtual Task<SetPolicyLiveLinkExpirationResult> SetPolicyLiveLinkExpirationAsync(
            SetPolicyLiveLinkExpiration message,
            CancellationToken cancellationToken = default)
        {
            var userspaceId = this.UserspaceId;
            if (userspaceId == null || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0ul)
                throw new InvalidOperationException($"{nameof(userspaceId)}");

            return SendMessageAsync<SetPolicyLiveLinkExpirationResult>(Topic.Types.Type.SetPolicyLiveLinkExpiration, Topic.Types.Type.SetPolicyLiveLinkExpirationResult, userspaceId.Value, message: message, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// All five values default to false or 0 and are copied straight into the message. No
        /// relation between minimumDays, defaultDays and maximumDays is enforced here, so
        /// defaultDays 30 with maximumDays 7, for example, is sent exactly as given.
        /// </summary>
        public virtual Task<SetPolicyLiveLinkExpirationResult> SetPolicyLiveLinkExpirationAsync(
            bool defaultToggleState = false,
            bool canModify = false,
            uint defaultDays = 0,
            uint minimumDays = 0,
            uint maximumDays = 0,
            CancellationToken cancellationToken = default)
        {
            var message = new SetPolicyLiveLinkExpiration
            {
                DefaultToggleState = defaultToggleState,
                CanModify = canModify,
                DefaultDays = defaultDays,
                MinimumDays = minimumDays,
                MaximumDays = maximumDays,
            };

            return SetPolicyLiveLinkExpirationAsync(message, cancellationToken);
        }

        /// <summary>
        /// Sends the live link open count message for the current userspace after the usual check.
        /// </summary>
        public virtual Task<SetPolicyLiveLinkOpenCountResult> SetPolicyLiveLinkOpenCountAsync(
            SetPolicyLiveLinkOpenCount message,
            CancellationToken cancellationToken = default)
        {
            var userspaceId = this.UserspaceId;
            if (userspaceId == null || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0ul)
                throw new InvalidOperationException($"{nameof(userspaceId)}");

            return SendMessageAsync<SetPolicyLiveLinkOpenCountResult>(Topic.Types.Type.SetPolicyLiveLinkOpenCount, Topic.Types.Type.SetPolicyLiveLinkOpenCountResult, userspaceId.Value, message: message, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Follows the same shape as the expiration overload but with count fields. DefaultValue,
        /// Minimum and Maximum are unsigned, so a negative count cannot be expressed, and all three
        /// default to 0, as do both flags.
        /// </summary>
        public virtual Task<SetPolicyLiveLinkOpenCountResult> SetPolicyLiveLinkOpenCountAsync(
            bool defaultToggleState = false,
            bool canModify = false,
            uint defaultValue = 0,
            uint minimum = 0,
            uint maximum = 0,
            CancellationToken cancellationToken = default)
        {
            var message = new SetPolicyLiveLinkOpenCount
            {
                DefaultToggleState = defaultToggleState,
                CanModify = canModify,
                DefaultValue = defaultValue,
                Minimum = minimum,
                Maximum = maximum,
            };

            return SetPolicyLiveLinkOpenCountAsync(message, cancellationToken);
        }

        /// <summary>
        /// Sends the live link password protection message after checking that a userspace is set.
        /// </summary>
        public virtual Task<SetPolicyLiveLinkPasswordProtectionResult> SetPolicyLiveLinkPasswordProtectionAsync(
            SetPolicyLiveLinkPasswordProtection message,
            CancellationToken cancellationToken = default)
        {
            var userspaceId = this.UserspaceId;
            if (userspaceId == null || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0ul)
                throw new InvalidOperationException($"{nameof(userspaceId)}");

            return SendMessageAsync<SetPolicyLiveLinkPasswordProtectionResult>(Topic.Types.Type.SetPolicyLiveLinkPasswordProtection, Topic.Types.Type.SetPolicyLiveLinkPasswordProtectionResult, userspaceId.Value, message: message, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Carries just two flags, DefaultToggleState and CanModify, both false when omitted; there
        /// are no numeric limits for this policy.
        /// </summary>
        public virtual Task<SetPolicyLiveLinkPasswordProtectionResult> SetPolicyLiveLinkPasswordProtectionAsync(
            bool defaultToggleState = false,
            bool canModify = false,
            CancellationToken cancellationToken = default)
        {
            var message = new SetPolicyLiveLinkPasswordProtection
            {
                DefaultToggleState = defaultToggleState,
                CanModify = canModify,
            };

            return SetPolicyLiveLinkPasswordProtectionAsync(message, cancellationToken);
        }

        /// <summary>
        /// Sends the live link tracking message with the tracking topic pair after the userspace
        /// check.
        /// </summary>
        public virtual Task<SetPolicyLiveLinkTrackingResult> SetPolicyLiveLinkTrackingAsync(
            SetPolicyLiveLinkTracking message,
            CancellationToken cancellationToken = default)
        {
            var userspaceId = this.UserspaceId;
            if (userspaceId == null || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0ul)
                throw new InvalidOperationException($"{nameof(userspaceId)}");

            return SendMessageAsync<SetPolicyLiveLinkTrackingResult>(Topic.Types.Type.SetPolicyLiveLinkTracking, Topic.Types.Type.SetPolicyLiveLinkTrackingResult, userspaceId.Value, message: message, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// TrackingState resolves through the static import of LiveLinkState.Types, and
        /// defaultOption defaults to NoTracking when not given.
        /// </summary>
        public virtual Task<SetPolicyLiveLinkTrackingResult> SetPolicyLiveLinkTrackingAsync(
            TrackingState defaultOption = LiveLinkState.Types.TrackingState.NoTracking,
            IEnumerable<TrackingState> availableOptions = null,
            CancellationToken cancellationToken = default)
        {
            var message = new SetPolicyLiveLinkTracking
            {
                DefaultOption = defaultOption,
            };
            // Available options are appended in the order given. No code here requires
            // defaultOption to be among them or removes repeated entries.
            message.AvailableOption.SafeAddRange(availableOptions);

            return SetPolicyLiveLinkTrackingAsync(message, cancellationToken);
        }

        /// <summary>
        /// Sends the login timeout message for the current userspace.
        /// </summary>
        public virtual Task<SetPolicyLoginTimeoutResult> SetPolicyLoginTimeoutAsync(
            SetPolicyLoginTimeout message,
            CancellationToken cancellationToken = default)
        {
            var userspaceId = this.UserspaceId;
            if (userspaceId == null || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0ul)
                throw new InvalidOperationException($"{nameof(userspaceId)}");

            return SendMessageAsync<SetPolicyLoginTimeoutResult>(Topic.Types.Type.SetPolicyLoginTimeout, Topic.Types.Type.SetPolicyLoginTimeoutResult, userspaceId.Value, message: message, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// timeout is unsigned and defaults to 0; the value is copied into the message with no
        /// conversion or range check.
        /// </summary>
        public virtual Task<SetPolicyLoginTimeoutResult> SetPolicyLoginTimeoutAsync(
            uint timeout = 0,
            CancellationToken cancellationToken = default)
        {
            var message = new SetPolicyLoginTimeout
            {
                Timeout = timeout,
            };

            return SetPolicyLoginTimeoutAsync(message, cancellationToken);
        }

        /// <summary>
        /// Sends the managed contacts visibility message after the userspace check.
        /// </summary>
        public virtual Task<SetPolicyManagedContactsVisibilityResult> SetPolicyManagedContactsVisibilityAsync(
            SetPolicyManagedContactsVisibility message,
            CancellationToken cancellationToken = default)
        {
            var userspaceId = this.UserspaceId;
            if (userspaceId == null || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0ul)
                throw new InvalidOperationException($"{nameof(userspaceId)}");

            return SendMessageAsync<SetPolicyManagedContactsVisibilityResult>(Topic.Types.Type.SetPolicyManagedContactsVisibility, Topic.Types.Type.SetPolicyManagedContactsVisibilityResult, userspaceId.Value, message: message, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// isVisible defaults to false, so a call without arguments sends the hidden setting.
        /// </summary>
        public virtual Task<SetPolicyManagedContactsVisibilityResult> SetPolicyManagedContactsVisibilityAsync(
            bool isVisible = false,
            CancellationToken cancellationToken = default)
        {
            var message = new SetPolicyManagedContactsVisibility
            {
                IsVisible = isVisible,
            };

            return SetPolicyManagedContactsVisibilityAsync(message, cancellationToken);
        }

        /// <summary>
        /// Sends the Outlook policy message with the Outlook topic pair after the userspace check.
        /// </summary>
        public virtual Task<SetPolicyOutlookResult> SetPolicyOutlookAsync(
            SetPolicyOutlook message,
            CancellationToken cancellationToken = default)
        {
            var userspaceId = this.UserspaceId;
            if (userspaceId == null || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0ul)
                throw new InvalidOperationException($"{nameof(userspaceId)}");

            return SendMessageAsync<SetPolicyOutlookResult>(Topic.Types.Type.SetPolicyOutlook, Topic.Types.Type.SetPolicyOutlookResult, userspaceId.Value, message: message, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// convertAttachments defaults to false and is the only field set on the message.
        /// </summary>
        public virtual Task<SetPolicyOutlookResult> SetPolicyOutlookAsync(
            bool convertAttachments = false,
            CancellationToken cancellationToken = default)
        {
            var message = new SetPolicyOutlook
            {
                ConvertAttachments = convertAttachments,
            };

            return SetPolicyOutlookAsync(message, cancellationToken);
        }

        /// <summary>
        /// Sends the permanent deletion message for the current userspace.
        /// </summary>
        public virtual Task<SetPolicyPermanentDeletionResult> SetPolicyPermanentDeletionAsync(
            SetPolicyPermanentDeletion message,
            CancellationToken cancellationToken = default)
        {
            var userspaceId = this.UserspaceId;
            if (userspaceId == null || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0ul)
                throw new InvalidOperationException($"{nameof(userspaceId)}");

            return SendMessageAsync<SetPolicyPermanentDeletionResult>(Topic.Types.Type.SetPolicyPermanentDeletion, Topic.Types.Type.SetPolicyPermanentDeletionResult, userspaceId.Value, message: message, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// isPermanentDeletionAllowed defaults to false, so a call without arguments sends the
        /// disallowed setting.
        /// </summary>
        public virtual Task<SetPolicyPermanentDeletionResult> SetPolicyPermanentDeletionAsync(
            bool isPermanentDeletionAllowed = false,
            CancellationToken cancellationToken = default)
        {
            var message = new SetPolicyPermanentDeletion
            {
                IsPermanentDeletionAllowed = isPermanentDeletionAllowed,
            };

            return SetPolicyPermanentDeletionAsync(message, cancellationToken);
        }

        /// <summary>
        /// Sends the platform filter message after the usual userspace check.
        /// </summary>
        public virtual Task<SetPolicyPlatformFilterResult> SetPolicyPlatformFilterAsync(
            SetPolicyPlatformFilter message,
            CancellationToken cancellationToken = default)
        {
            var userspaceId = this.UserspaceId;
            if (userspaceId == null || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0ul)
                throw new InvalidOperationException($"{nameof(userspaceId)}");

            return SendMessageAsync<SetPolicyPlatformFilterResult>(Topic.Types.Type.SetPolicyPlatformFilter, Topic.Types.Type.SetPolicyPlatformFilterResult, userspaceId.Value, message: message, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Same shape as the IP filter overload, but both lists hold
        /// SetPolicyPlatformFilter.Types.Platform values instead of IP ranges.
        /// </summary>
        public virtual Task<SetPolicyPlatformFilterResult> SetPolicyPlatformFilterAsync(
            IEnumerable<SetPolicyPlatformFilter.Types.Platform> blacklists = null,
            IEnumerable<SetPolicyPlatformFilter.Types.Platform> whitelists = null,
            CancellationToken cancellationToken = default)
        {
            var message = new SetPolicyPlatformFilter();
            message.Blacklist.SafeAddRange(blacklists);
            message.Whitelist.SafeAddRange(whitelists);

            return SetPolicyPlatformFilterAsync(message, cancellationToken);
        }

        /// <summary>
        /// Sends the SSO policy message with the SSO topic pair.
        /// </summary>
        public virtual Task<SetPolicySsoResult> SetPolicySsoAsync(
            SetPolicySso message,
            CancellationToken cancellationToken = default)
        {
            var userspaceId = this.UserspaceId;
            if (userspaceId == null || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0ul)
                throw new InvalidOperationException($"{nameof(userspaceId)}");

            return SendMessageAsync<SetPolicySsoResult>(Topic.Types.Type.SetPolicySso, Topic.Types.Type.SetPolicySsoResult, userspaceId.Value, message: message, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// policy defaults to SsoStatus.Unavailable, which is what a call without arguments sends.
        /// </summary>
        public virtual Task<SetPolicySsoResult> SetPolicySsoAsync(
            SetPolicySso.Types.SsoStatus policy = SetPolicySso.Types.SsoStatus.Unavailable,
            CancellationToken cancellationToken = default)
        {
            var message = new SetPolicySso
            {
                Policy = policy,
            };

            return SetPolicySsoAsync(message, cancellationToken);
        }

        /// <summary>
        /// Sync is the one policy in this file with only a message form, so callers build the
        /// SetPolicySync message themselves before calling.
        /// </summary>
        public virtual Task<SetPolicySyncResult> SetPolicySyncAsync(
            SetPolicySync message,
            CancellationToken cancellationToken = default)
        {
            // Same single read of UserspaceId as in every other message overload, so the check and
            // the send agree on one value.
            var userspaceId = this.UserspaceId;
            if (userspaceId == null || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0ul)
                throw new InvalidOperationException($"{nameof(userspaceId)}");

            // Uses the sync topic pair; the returned task yields a SetPolicySyncResult.
            return SendMessageAsync<SetPolicySyncResult>(Topic.Types.Type.SetPolicySync, Topic.Types.Type.SetPolicySyncResult, userspaceId.Value, message: message, cancellationToken: cancellationToken);
        }
    }
}
