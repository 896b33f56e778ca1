using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;

namespace Zenlavo.AsyncCore.ManagedWrapper
{
    /// <summary>
    /// The members only 002's older wrapper had and the GUI calls, moved into this wrapper.
    /// </summary>
    public abstract partial class CoreBase
    {
        public static Task<GetLocallyInvalidPathElementFixSuggestionResult> GetLocallyInvalidPathElementFixSuggestionAsync(PathElement message, CancellationToken cancellationToken = default)
        {
            return SendMessageAsync<GetLocallyInvalidPathElementFixSuggestionResult>(Topic.Types.Type.GetLocallyInvalidPathElementFixSuggestion, Topic.Types.Type.GetLocallyInvalidPathElementFixSuggestionResult, default, default, default, default, default, message, cancellationToken);
        }

        /// <summary>
        /// The message type is PathElement, not FSPath, even though its field is also called Path.
        /// The engine receives one path element to suggest a fix for, not a full local path.
        /// </summary>
        public static Task<GetLocallyInvalidPathElementFixSuggestionResult> GetLocallyInvalidPathElementFixSuggestionAsync(string path = null, CancellationToken cancellationToken = default)
        {
            return GetLocallyInvalidPathElementFixSuggestionAsync(new PathElement { Path = path.ToProtobufString() }, cancellationToken);
        }

        /// <summary>
        /// Gets the current proxy settings.
        /// </summary>
        public static Task<GetProxySettingsResult> GetProxySettingsAsync(CancellationToken cancellationToken = default)
        {
            return SendMessageAsync<GetProxySettingsResult>(Topic.Types.Type.GetProxySettings, Topic.Types.Type.GetProxySettingsResult, default, default, default, default, default, null, cancellationToken);
        }

        /// <summary>
        /// Sets additional info for metric submission. Metrics info is unscoped and sent once for
        /// the whole client.
        /// </summary>
        public static Task<SetMetricsInfoResult> SetMetricsInfoAsync(SetMetricsInfo message, CancellationToken cancellationToken = default)
        {
            return SendMessageAsync<SetMetricsInfoResult>(Topic.Types.Type.SetMetricsInfo, Topic.Types.Type.SetMetricsInfoResult, default, default, default, default, default, message, cancellationToken);
        }

        public static Task<SetMetricsInfoResult> SetMetricsInfoAsync(string deviceModel = null, SetMetricsInfo.Types.Resolution deviceScreenResolution = null, string deviceNetwork = null, string osVersion = null, string osLanguage = null, string osLocale = null, IEnumerable<string> officeVersions = null, CancellationToken cancellationToken = default)
        {
            var message = new SetMetricsInfo
            {
                DeviceModel = deviceModel.ToProtobufString(),
                DeviceScreenResolution = deviceScreenResolution,
                DeviceNetwork = deviceNetwork.ToProtobufString(),
                OsVersion = osVersion.ToProtobufString(),
                OsLanguage = osLanguage.ToProtobufString(),
                OsLocale = osLocale.ToProtobufString()
            };
            message.OfficeVersion.SafeAddRange(officeVersions);
            return SetMetricsInfoAsync(message, cancellationToken);
        }

        /// <summary>
        /// Credentials are scoped to the userspace only; no tresor or id is sent and there is no
        /// request body.
        /// </summary>
        public virtual Task<GetDrmCredentialsResult> GetDrmCredentialsAsync(CancellationToken cancellationToken = default)
        {
            var realUserspaceId = UserspaceId;
            if (!realUserspaceId.HasValue || !realUserspaceId.Value.HasValue || realUserspaceId.Value.Value == 0)
                throw new InvalidOperationException("userspaceId");

            return SendMessageAsync<GetDrmCredentialsResult>(Topic.Types.Type.GetDrmCredentials, Topic.Types.Type.GetDrmCredentialsResult, realUserspaceId.Value, default, default, default, default, null, cancellationToken);
        }
    }
}
