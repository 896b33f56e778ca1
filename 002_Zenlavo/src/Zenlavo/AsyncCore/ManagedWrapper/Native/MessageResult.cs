using System;
using Google.Protobuf;
using Garrimex.Asyncapi.Messages;

namespace Zenlavo.AsyncCore.ManagedWrapper.Native
{
    /// <summary>
    /// Wraps one topic/payload pair from the native core and decodes both only when first read. The
    /// topic decides which protobuf message type the payload is parsed as, so the payload can never
    /// be decoded before the topic.
    /// </summary>
    public sealed class MessageResult
    {
        /// <summary>
        /// Lazy&lt;T&gt; built from a factory alone uses ExecutionAndPublication mode. The topic is
        /// therefore parsed at most once, even when several threads read it at the same time. If
        /// that parse throws, the exception is cached and thrown again on every later read.
        /// </summary>
        private Lazy<Topic> _topic;
        
        /// <summary>
        /// Same Lazy mode as the topic. Reading Message once runs the whole switch, and every later
        /// read returns that same instance. A failed parse, whether from an unknown topic or bad
        /// bytes, is cached and rethrown on each read.
        /// </summary>
        private Lazy<IMessage> _messageLazy;
        /// <summary>
        /// Holds the result of ParseFrom. It is only ever assigned inside the switch and only ever
        /// read by Parse right after that. The Lazy above runs the pair at most once, so this field
        /// is never overwritten once set.
        /// </summary>
        private IMessage _message;

        /// <summary>
        /// Parses the topic bytes on first access. Malformed bytes throw here, and the exception
        /// comes back on every later access.
        /// </summary>
        public Topic Topic => _topic.Value;

        /// <summary>
        /// Parses the topic first if that has not happened yet, because the switch reads
        /// Topic.Type. Throws InvalidOperationException for a topic type the switch does not list,
        /// and a protobuf parse exception for a payload that does not match the chosen type.
        /// </summary>
        public IMessage Message => _messageLazy.Value;

        /// <summary>
        /// Only stores the arrays. The lambdas capture the array references, so nothing is copied
        /// here. Whatever the arrays hold at the moment of first access is what gets decoded. If
        /// the caller changes them before then, the decoded result changes too. Passing null does
        /// not fail here; the failure comes later, on first access.
        /// </summary>
        public MessageResult(byte[] topicBytes, byte[] messageBytes)
        {
            // A zero-length topic array still parses, and it gives a Topic with every field at its
            // default. Its Type is then the enum's zero value, and that value has to have a case
            // below or Message throws.
            _topic = new Lazy<Topic>(() => Topic.Parser.ParseFrom(topicBytes));
            // The switch reads Topic, so the first Message access also parses the topic, and a
            // topic failure surfaces from Message as well.
            _messageLazy = new Lazy<IMessage>(() => Parse(messageBytes));
        }

        /// <summary>
        /// Runs ParseFrom and returns the value it stored. For every listed topic the result is
        /// non-null, because each case assigns a parsed message and the default case throws instead
        /// of leaving the field unset.
        /// </summary>
        private IMessage Parse(byte[] messageBytes)
        {
            ParseFrom(messageBytes);
            return _message;
        }

        private void ParseFrom(byte[] messageBytes)
        {
            // Reading Topic here is what forces the topic to be parsed before the payload. Every
            // case ends in break, so exactly one parser runs per instance.
            switch (Topic.Type)
            {
                case TopicType.PingResult:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreateUserspace:
                    _message = Garrimex.Asyncapi.Messages.CreateUserspaceResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreateUserspaceAutoLogin:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreateUserspaceAutoLoginResult:
                    _message = Garrimex.Asyncapi.Messages.AutoLoginResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.UserspaceHandle:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RemoveUserspaceHandleResult:
                    _message = Garrimex.Asyncapi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.NewGlobalState:
                    _message = Garrimex.Asyncapi.Messages.GlobalState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.OnGlobalError:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RemindToReportError:
                    _message = Garrimex.Asyncapi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.OnApiLog:
                    _message = Garrimex.Asyncapi.Messages.Log.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.OnApiLogResult:
                    _message = Garrimex.Asyncapi.Messages.LogResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ReportError:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ReportErrorResult:
                    _message = Garrimex.Asyncapi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetApiVariable:
                    _message = Garrimex.Asyncapi.Messages.SetVariable.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetApiVariableResult:
                    _message = Garrimex.Asyncapi.Messages.SetGlobalVariableResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetApiVariable:
                    _message = Garrimex.Asyncapi.Messages.GetVariable.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetApiVariableResult:
                    _message = Garrimex.Asyncapi.Messages.GetGlobalVariableResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ValidateEmail:
                    _message = Garrimex.Asyncapi.Messages.ValidateEmail.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ValidateEmailResult:
                    _message = Garrimex.Asyncapi.Messages.ValidateEmailResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ValidateEmailDomain:
                    _message = Garrimex.Asyncapi.Messages.ValidateDomain.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ValidateEmailDomainResult:
                    _message = Garrimex.Asyncapi.Messages.ValidateDomainResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ValidatePassword:
                    _message = Garrimex.Asyncapi.Messages.ValidatePassword.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ValidatePasswordResult:
                    _message = Garrimex.Asyncapi.Messages.ValidatePasswordResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ValidateUserName:
                    _message = Garrimex.Asyncapi.Messages.ValidateUserName.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ValidateUserNameResult:
                    _message = Garrimex.Asyncapi.Messages.ValidateUserNameResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ValidateTresorName:
                    _message = Garrimex.Asyncapi.Messages.TresorName.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ValidateTresorNameResult:
                    _message = Garrimex.Asyncapi.Messages.ValidateTresorNameResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ValidateDeviceName:
                    _message = Garrimex.Asyncapi.Messages.ValidateDeviceName.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ValidateDeviceNameResult:
                    _message = Garrimex.Asyncapi.Messages.ValidateDeviceNameResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.VerifyCodeSignature:
                    _message = Garrimex.Asyncapi.Messages.VerifyCodeSignature.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.VerifyCodeSignatureResult:
                    _message = Garrimex.Asyncapi.Messages.VerifyCodeSignatureResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetLanguage:
                    _message = Garrimex.Asyncapi.Messages.SetLanguage.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetLanguageResult:
                    _message = Garrimex.Asyncapi.Messages.SetLanguageResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetBandwidthSettings:
                    _message = Garrimex.Asyncapi.Messages.BandwidthSettings.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetBandwidthSettingsResult:
                    _message = Garrimex.Asyncapi.Messages.SetBandwidthSettingsResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetBandwidthSettings:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetBandwidthSettingsResult:
                    _message = Garrimex.Asyncapi.Messages.GetBandwidthSettingsResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetProxySettings:
                    _message = Garrimex.Asyncapi.Messages.ProxySettings.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetProxySettingsResult:
                    _message = Garrimex.Asyncapi.Messages.SetProxySettingsResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetProxySettings:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetProxySettingsResult:
                    _message = Garrimex.Asyncapi.Messages.GetProxySettingsResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetLogSettings:
                    _message = Garrimex.Asyncapi.Messages.LogSettings.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetLogSettingsResult:
                    _message = Garrimex.Asyncapi.Messages.SetLogSettingsResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetLogSettings:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetLogSettingsResult:
                    _message = Garrimex.Asyncapi.Messages.GetLogSettingsResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.MountDrive:
                    _message = Garrimex.Asyncapi.Messages.FSPath.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.MountDriveResult:
                    _message = Garrimex.Asyncapi.Messages.MountDriveResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.UnmountDrive:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.UnmountDriveResult:
                    _message = Garrimex.Asyncapi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RequestNpsSurvey:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RequestNpsSurveyResult:
                    _message = Garrimex.Asyncapi.Messages.RequestNpsSurveyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CompleteNpsSurvey:
                    _message = Garrimex.Asyncapi.Messages.CompleteNpsSurvey.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CompleteNpsSurveyResult:
                    _message = Garrimex.Asyncapi.Messages.CompleteNpsSurveyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetLiveLinkInfoFromUrl:
                    _message = Garrimex.Asyncapi.Messages.Url.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetLiveLinkInfoFromUrlResult:
                    _message = Garrimex.Asyncapi.Messages.GetLiveLinkInfoFromUrlResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DownloadLiveLink:
                    _message = Garrimex.Asyncapi.Messages.DownloadLiveLink.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DownloadLiveLinkResult:
                    _message = Garrimex.Asyncapi.Messages.DownloadLiveLinkResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SubmitMetric:
                    _message = Garrimex.Asyncapi.Messages.Metric.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SubmitMetricResult:
                    _message = Garrimex.Asyncapi.Messages.SubmitMetricResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetMetricsInfo:
                    _message = Garrimex.Asyncapi.Messages.SetMetricsInfo.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetMetricsInfoResult:
                    _message = Garrimex.Asyncapi.Messages.SetMetricsInfoResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetMinimizeNetworkUsage:
                    _message = Garrimex.Asyncapi.Messages.SetMinimizeNetworkUsage.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetMinimizeNetworkUsageResult:
                    _message = Garrimex.Asyncapi.Messages.SetMinimizeNetworkUsageResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartTracing:
                    _message = Garrimex.Asyncapi.Messages.StartTracing.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartTracingResult:
                    _message = Garrimex.Asyncapi.Messages.StartTracingResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopTracing:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopTracingResult:
                    _message = Garrimex.Asyncapi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.NewUserspaceState:
                    _message = Garrimex.Asyncapi.Messages.UserspaceState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartBackgroundSyncing:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopBackgroundSyncing:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopBackgroundSyncingResult:
                    _message = Garrimex.Asyncapi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.NewUserState:
                    _message = Garrimex.Asyncapi.Messages.UserspaceState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.WaitUntilBackgroundSyncStopped:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.WaitUntilBackgroundSyncStoppedResult:
                    _message = Garrimex.Asyncapi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.Login:
                    _message = Garrimex.Asyncapi.Messages.Login.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.LoginResult:
                    _message = Garrimex.Asyncapi.Messages.LoginResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetAccountPortalUrl:
                    _message = Garrimex.Asyncapi.Messages.GetAccountPortalUrl.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetAccountPortalUrlResult:
                    _message = Garrimex.Asyncapi.Messages.GetAccountPortalUrlResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RequestTwoFactorCode:
                    _message = Garrimex.Asyncapi.Messages.RequestTwoFactorCode.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RequestTwoFactorCodeResult:
                    _message = Garrimex.Asyncapi.Messages.RequestTwoFactorCodeResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.Logout:
                    _message = Garrimex.Asyncapi.Messages.Logout.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.LogoutResult:
                    _message = Garrimex.Asyncapi.Messages.LogoutResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetUserVariable:
                    _message = Garrimex.Asyncapi.Messages.SetVariable.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetUserVariableResult:
                    _message = Garrimex.Asyncapi.Messages.SetUserVariableResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetUserVariable:
                    _message = Garrimex.Asyncapi.Messages.GetVariable.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetUserVariableResult:
                    _message = Garrimex.Asyncapi.Messages.GetUserVariableResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreateTresor:
                    _message = Garrimex.Asyncapi.Messages.CreateTresor.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreateTresorResult:
                    _message = Garrimex.Asyncapi.Messages.CreateTresorResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreateOrGetSpecialTresor:
                    _message = Garrimex.Asyncapi.Messages.CreateOrGetSpecialTresor.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreateOrGetSpecialTresorResult:
                    _message = Garrimex.Asyncapi.Messages.CreateOrGetSpecialTresorResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.WaitUntilUserLoggedOut:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.WaitUntilUserLoggedOutResult:
                    _message = Garrimex.Asyncapi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RequestResyncUser:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RequestResyncUserResult:
                    _message = Garrimex.Asyncapi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetInvitationLinkInfoFromUrl:
                    _message = Garrimex.Asyncapi.Messages.Url.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetInvitationLinkInfoFromUrlResult:
                    _message = Garrimex.Asyncapi.Messages.GetInvitationLinkInfoFromUrlResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.AcceptInvitationLink:
                    _message = Garrimex.Asyncapi.Messages.AcceptInvitationLink.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.AcceptInvitationLinkResult:
                    _message = Garrimex.Asyncapi.Messages.AcceptInvitationLinkResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.FileSystemPath:
                    _message = Garrimex.Asyncapi.Messages.FSPath.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ValidateSyncPathForNewTresorResult:
                    _message = Garrimex.Asyncapi.Messages.ValidateSyncPathForNewTresorResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetupTwoFactor:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetupTwoFactorResult:
                    _message = Garrimex.Asyncapi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetSetupTwoFactorUrl:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetSetupTwoFactorUrlResult:
                    _message = Garrimex.Asyncapi.Messages.GetSetupTwoFactorUrlResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartElevatedSession:
                    _message = Garrimex.Asyncapi.Messages.StartElevatedSession.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartElevatedSessionResult:
                    _message = Garrimex.Asyncapi.Messages.StartElevatedSessionResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.EndElevatedSession:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.EndElevatedSessionResult:
                    _message = Garrimex.Asyncapi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ChangePassword:
                    _message = Garrimex.Asyncapi.Messages.Password.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ChangePasswordResult:
                    _message = Garrimex.Asyncapi.Messages.ChangePasswordResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RecoverPassword:
                    _message = Garrimex.Asyncapi.Messages.RecoverPassword.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RecoverPasswordResult:
                    _message = Garrimex.Asyncapi.Messages.RecoverPasswordResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ResetPassword:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ResetPasswordResult:
                    _message = Garrimex.Asyncapi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ReplyToDomainInvitation:
                    _message = Garrimex.Asyncapi.Messages.ReplyToDomainInvitation.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ReplyToDomainInvitationResult:
                    _message = Garrimex.Asyncapi.Messages.ReplyToDomainInvitationResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.WaitForBackgroundSyncComingToIdle:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetLoginHistory:
                    _message = Garrimex.Asyncapi.Messages.GetLoginHistoryResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.BeginSearch:
                    _message = Garrimex.Asyncapi.Messages.SearchPathQuery.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.BeginSearchResult:
                    _message = Garrimex.Asyncapi.Messages.SearchPathResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.UpdateSearch:
                    _message = Garrimex.Asyncapi.Messages.SearchPathQuery.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.EndSearch:
                    _message = Garrimex.Asyncapi.Messages.EndSearchPathResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetSearchPathMatches:
                    _message = Garrimex.Asyncapi.Messages.SearchPathQuery.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetSearchPathMatchesResult:
                    _message = Garrimex.Asyncapi.Messages.GetSearchPathMatchesResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SearchPathMatchesChange:
                    _message = Garrimex.Asyncapi.Messages.SearchPathMatchesChange.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartWatchingDevices:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartWatchingDevicesResult:
                    _message = Garrimex.Asyncapi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RevokeDevice:
                    _message = Garrimex.Asyncapi.Messages.RevokeDevice.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RevokeDeviceResult:
                    _message = Garrimex.Asyncapi.Messages.RevokeDeviceResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopWatchingDevices:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopWatchingDevicesResult:
                    _message = Garrimex.Asyncapi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetExcludedRecentsActions:
                    _message = Garrimex.Asyncapi.Messages.SetExcludedRecentsActions.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetExcludedRecentsActionsResult:
                    _message = Garrimex.Asyncapi.Messages.SetExcludedRecentsActionsResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RecentsChange:
                    _message = Garrimex.Asyncapi.Messages.ContactState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartWatchingRecents:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopWatchingRecents:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopWatchingRecentsResult:
                    _message = Garrimex.Asyncapi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ContactStateChange:
                    _message = Garrimex.Asyncapi.Messages.ContactState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartWatchingContacts:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopWatchingContacts:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopWatchingContactsResult:
                    _message = Garrimex.Asyncapi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.TresorStateChange:
                    _message = Garrimex.Asyncapi.Messages.TresorState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartWatchingTresors:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartWatchingTresorsResult:
                    _message = Garrimex.Asyncapi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.TresorState:
                    _message = Garrimex.Asyncapi.Messages.TresorState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartSyncing:
                    _message = Garrimex.Asyncapi.Messages.FSPath.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartSyncingResult:
                    _message = Garrimex.Asyncapi.Messages.StartSyncingResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopSyncing:
                    _message = Garrimex.Asyncapi.Messages.StopSyncing.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopSyncingResult:
                    _message = Garrimex.Asyncapi.Messages.StopSyncingResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.LeaveTresor:
                    _message = Garrimex.Asyncapi.Messages.StopSyncing.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.LeaveTresorResult:
                    _message = Garrimex.Asyncapi.Messages.LeaveTresorResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DeleteTresor:
                    _message = Garrimex.Asyncapi.Messages.StopSyncing.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DeleteTresorResult:
                    _message = Garrimex.Asyncapi.Messages.DeleteTresorResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.WatchOutgoingTresorInvitations:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.WatchOutgoingTresorInvitationsResult:
                    _message = Garrimex.Asyncapi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.InviteTresorMembers:
                    _message = Garrimex.Asyncapi.Messages.InviteTresorMembers.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.InviteTresorMembersResult:
                    _message = Garrimex.Asyncapi.Messages.InviteTresorMembersResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CanInviteTresorMember:
                    _message = Garrimex.Asyncapi.Messages.CanInviteTresorMember.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CanInviteTresorMemberResult:
                    _message = Garrimex.Asyncapi.Messages.CanInviteTresorMemberResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreateInvitationLink:
                    _message = Garrimex.Asyncapi.Messages.CreateInvitationLink.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreateInvitationLinkResult:
                    _message = Garrimex.Asyncapi.Messages.CreateInvitationLinkResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.InitLiveLinkFromCloud:
                    _message = Garrimex.Asyncapi.Messages.RelPath.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.InitLiveLinkFromCloudResult:
                    _message = Garrimex.Asyncapi.Messages.InitLiveLinkFromCloudResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ValidateSyncPath:
                    _message = Garrimex.Asyncapi.Messages.FSPath.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ValidateSyncPathResult:
                    _message = Garrimex.Asyncapi.Messages.ValidateSyncPathResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetSelectiveSyncRules:
                    _message = Garrimex.Asyncapi.Messages.SelectiveSyncRules.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetSelectiveSyncRulesResult:
                    _message = Garrimex.Asyncapi.Messages.SetSelectiveSyncRulesResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetSelectiveSyncRules:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetSelectiveSyncRulesResult:
                    _message = Garrimex.Asyncapi.Messages.GetSelectiveSyncRulesResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.WatchTresorActivity:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.WatchTresorActivityResult:
                    _message = Garrimex.Asyncapi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopWatchingTresorActivity:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopWatchingTresorActivityResult:
                    _message = Garrimex.Asyncapi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ExportTresorActivity:
                    _message = Garrimex.Asyncapi.Messages.ExportTresorActivity.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ExportTresorActivityResult:
                    _message = Garrimex.Asyncapi.Messages.ExportTresorActivityResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.FilePath:
                    _message = Garrimex.Asyncapi.Messages.RelPath.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetDirectFileOpenPathResult:
                    _message = Garrimex.Asyncapi.Messages.GetDirectFileOpenPathResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RenameTresor:
                    _message = Garrimex.Asyncapi.Messages.TresorName.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RenameTresorResult:
                    _message = Garrimex.Asyncapi.Messages.RenameTresorResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.AliasTresor:
                    _message = Garrimex.Asyncapi.Messages.TresorName.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.AliasTresorResult:
                    _message = Garrimex.Asyncapi.Messages.AliasTresorResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetTresorPinStatus:
                    _message = Garrimex.Asyncapi.Messages.SetTresorPinStatus.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetTresorPinStatusResult:
                    _message = Garrimex.Asyncapi.Messages.SetTresorPinStatusResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetTresorRecentsExclusion:
                    _message = Garrimex.Asyncapi.Messages.SetTresorRecentsExclusion.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetTresorRecentsExclusionResult:
                    _message = Garrimex.Asyncapi.Messages.SetTresorRecentsExclusionResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetTresorVariable:
                    _message = Garrimex.Asyncapi.Messages.SetVariable.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetTresorVariableResult:
                    _message = Garrimex.Asyncapi.Messages.SetTresorVariableResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetTresorVariable:
                    _message = Garrimex.Asyncapi.Messages.GetVariable.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetTresorVariableResult:
                    _message = Garrimex.Asyncapi.Messages.GetTresorVariableResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DownloadToSyncPath:
                    _message = Garrimex.Asyncapi.Messages.DownloadToSyncPath.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DownloadToSyncPathResult:
                    _message = Garrimex.Asyncapi.Messages.DownloadToSyncPathResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.OnDownloadToSyncPathTaskInterrupt:
                    _message = Garrimex.Asyncapi.Messages.RelPath.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetSyncRelPathResult:
                    _message = Garrimex.Asyncapi.Messages.GetSyncRelPathResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ExportTresor:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ExportTresorResult:
                    _message = Garrimex.Asyncapi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ReportFileSystemChange:
                    _message = Garrimex.Asyncapi.Messages.RelPath.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ReportFileSystemChangeResult:
                    _message = Garrimex.Asyncapi.Messages.ReportFileSystemChangeResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetDirectoryChildren:
                    _message = Garrimex.Asyncapi.Messages.GetDirectoryChildren.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetDirectoryChildrenResult:
                    _message = Garrimex.Asyncapi.Messages.GetDirectoryChildrenResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DownloadFile:
                    _message = Garrimex.Asyncapi.Messages.DownloadFile.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DownloadFileResult:
                    _message = Garrimex.Asyncapi.Messages.DownloadFileResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DownloadItems:
                    _message = Garrimex.Asyncapi.Messages.DownloadItems.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DownloadItemsResult:
                    _message = Garrimex.Asyncapi.Messages.DownloadItemsResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.Upload:
                    _message = Garrimex.Asyncapi.Messages.Upload.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.UploadResult:
                    _message = Garrimex.Asyncapi.Messages.UploadResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreateDirectory:
                    _message = Garrimex.Asyncapi.Messages.RelPath.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreateDirectoryResult:
                    _message = Garrimex.Asyncapi.Messages.CreateDirectoryResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DeleteChildrenPermanently:
                    _message = Garrimex.Asyncapi.Messages.DeleteChildren.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DeleteChildrenPermanentlyResult:
                    _message = Garrimex.Asyncapi.Messages.DeletePermanentlyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RemoveChildren:
                    _message = Garrimex.Asyncapi.Messages.RemoveChildren.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RemoveChildrenResult:
                    _message = Garrimex.Asyncapi.Messages.MoveToTrashResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RestoreChildren:
                    _message = Garrimex.Asyncapi.Messages.RestoreChildren.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RestoreChildrenResult:
                    _message = Garrimex.Asyncapi.Messages.MoveFromTrashResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.Copy:
                    _message = Garrimex.Asyncapi.Messages.Copy.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CopyResult:
                    _message = Garrimex.Asyncapi.Messages.CopyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.Move:
                    _message = Garrimex.Asyncapi.Messages.Move.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.MoveResult:
                    _message = Garrimex.Asyncapi.Messages.MoveResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartWatchingDirectory:
                    _message = Garrimex.Asyncapi.Messages.WatchDirectory.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartWatchingDirectoryResult:
                    _message = Garrimex.Asyncapi.Messages.WatchDirectoryResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopWatchingDirectory:
                    _message = Garrimex.Asyncapi.Messages.WatchDirectory.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopWatchingDirectoryResult:
                    _message = Garrimex.Asyncapi.Messages.UnwatchDirectoryResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DirectoryChildrenChange:
                    _message = Garrimex.Asyncapi.Messages.DirectoryChildrenChange.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetThumbnail:
                    _message = Garrimex.Asyncapi.Messages.RelPathWithTrash.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetThumbnailResult:
                    _message = Garrimex.Asyncapi.Messages.GetThumbnailResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetFileVersions:
                    _message = Garrimex.Asyncapi.Messages.RelPathWithTrash.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetFileVersionsResult:
                    _message = Garrimex.Asyncapi.Messages.GetFileVersionsResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartWatchingFileVersions:
                    _message = Garrimex.Asyncapi.Messages.RelPathWithTrash.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartWatchingFileVersionsResult:
                    _message = Garrimex.Asyncapi.Messages.WatchFileVersionsResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopWatchingFileVersions:
                    _message = Garrimex.Asyncapi.Messages.RelPathWithTrash.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopWatchingFileVersionsResult:
                    _message = Garrimex.Asyncapi.Messages.UnwatchFileVersionsResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.FileVersionsChange:
                    _message = Garrimex.Asyncapi.Messages.FileVersionsChange.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartWatchingTresorMemberList:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartWatchingTresorMemberListResult:
                    _message = Garrimex.Asyncapi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.TresorMemberChange:
                    _message = Garrimex.Asyncapi.Messages.TresorMemberState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartWatchingTresorMember:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopWatchingTresorMember:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopWatchingTresorMemberResult:
                    _message = Garrimex.Asyncapi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ChangeTresorMemberPermission:
                    _message = Garrimex.Asyncapi.Messages.ChangeTresorMemberPermission.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ChangeTresorMemberPermissionResult:
                    _message = Garrimex.Asyncapi.Messages.ChangeTresorMemberPermissionResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.TresorMemberState:
                    _message = Garrimex.Asyncapi.Messages.TresorMemberState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopWatchingTresorMemberList:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopWatchingTresorMemberListResult:
                    _message = Garrimex.Asyncapi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.LiveLinkState:
                    _message = Garrimex.Asyncapi.Messages.LiveLinkState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartWatchingLiveLinks:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopWatchingLiveLinks:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopWatchingLiveLinksResult:
                    _message = Garrimex.Asyncapi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.LiveLinkStateChange:
                    _message = Garrimex.Asyncapi.Messages.LiveLinkState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreateLiveLink:
                    _message = Garrimex.Asyncapi.Messages.CreateLiveLink.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreateLiveLinkResult:
                    _message = Garrimex.Asyncapi.Messages.CreateLiveLinkResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ModifyLiveLink:
                    _message = Garrimex.Asyncapi.Messages.ModifyLiveLink.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ModifyLiveLinkResult:
                    _message = Garrimex.Asyncapi.Messages.ModifyLiveLinkResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RemoveLiveLink:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RemoveLiveLinkResult:
                    _message = Garrimex.Asyncapi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ActionGroupState:
                    _message = Garrimex.Asyncapi.Messages.ActivityGroup.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopMonitoringTresorActivity:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartMonitoringTresorActivity:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartMonitoringTresorActivityResult:
                    _message = Garrimex.Asyncapi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.NewActivities:
                    _message = Garrimex.Asyncapi.Messages.ActivityGroup.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ActivityData:
                    _message = Garrimex.Asyncapi.Messages.ActivityGroup.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RemoveUserFile:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RemoveUserFileResult:
                    _message = Garrimex.Asyncapi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopMonitoringUserActivity:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartMonitoringUserActivity:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartMonitoringUserActivityResult:
                    _message = Garrimex.Asyncapi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.NewUserActivities:
                    _message = Garrimex.Asyncapi.Messages.ActivityGroup.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartMonitoringDomainMemberList:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartMonitoringDomainMemberListResult:
                    _message = Garrimex.Asyncapi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreateDomainGroup:
                    _message = Garrimex.Asyncapi.Messages.CreateDomainGroup.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreateDomainGroupResult:
                    _message = Garrimex.Asyncapi.Messages.CreateDomainGroupResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DomainMemberState:
                    _message = Garrimex.Asyncapi.Messages.DomainMemberState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartWatchingDomainMembers:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopWatchingDomainMembers:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopWatchingDomainMembersResult:
                    _message = Garrimex.Asyncapi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DomainMemberStateChange:
                    _message = Garrimex.Asyncapi.Messages.DomainMemberState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopMonitoringDomainMemberList:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopMonitoringDomainMemberListResult:
                    _message = Garrimex.Asyncapi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartMonitoringDomainMember:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartMonitoringDomainMemberResult:
                    _message = Garrimex.Asyncapi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopMonitoringDomainMember:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopMonitoringDomainMemberResult:
                    _message = Garrimex.Asyncapi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ChangeDomainMemberPassword:
                    _message = Garrimex.Asyncapi.Messages.ChangeDomainMemberPassword.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ChangeDomainMemberPasswordResult:
                    _message = Garrimex.Asyncapi.Messages.ChangeDomainMemberPasswordResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DisableDomainMember:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DisableDomainMemberResult:
                    _message = Garrimex.Asyncapi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.EnableDomainMember:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.EnableDomainMemberResult:
                    _message = Garrimex.Asyncapi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DomainGroupMemberState:
                    _message = Garrimex.Asyncapi.Messages.DomainGroupState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopMonitoringDomainGroupList:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartMonitoringDomainGroup:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartMonitoringDomainGroupResult:
                    _message = Garrimex.Asyncapi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DomainGroupState:
                    _message = Garrimex.Asyncapi.Messages.DomainGroupState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.InviteDomainMembers:
                    _message = Garrimex.Asyncapi.Messages.InviteDomainMembers.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.InviteDomainMembersResult:
                    _message = Garrimex.Asyncapi.Messages.InviteDomainMembersResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DomainDeviceStateChange:
                    _message = Garrimex.Asyncapi.Messages.DomainDeviceState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartMonitoringDomainDevice:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopMonitoringDomainDevice:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopMonitoringDomainDeviceResult:
                    _message = Garrimex.Asyncapi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DomainDeviceState:
                    _message = Garrimex.Asyncapi.Messages.DomainDeviceState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RevokeDomainDevice:
                    _message = Garrimex.Asyncapi.Messages.RevokeDomainDevice.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RevokeDomainDeviceResult:
                    _message = Garrimex.Asyncapi.Messages.RevokeDomainDeviceResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.OnLog:
                    _message = Garrimex.Asyncapi.Messages.Log.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreateLocalDirectory:
                    _message = Garrimex.Asyncapi.Messages.FSPath.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreateLocalDirectoryResult:
                    _message = Garrimex.Asyncapi.Messages.CreateLocalDirectoryResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CheckLocalDirectory:
                    _message = Garrimex.Asyncapi.Messages.FSPath.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CheckLocalDirectoryResult:
                    _message = Garrimex.Asyncapi.Messages.CheckLocalDirectoryResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreateLocalFile:
                    _message = Garrimex.Asyncapi.Messages.CreateLocalFile.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreateLocalFileResult:
                    _message = Garrimex.Asyncapi.Messages.CreateLocalFileResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CheckLocalFile:
                    _message = Garrimex.Asyncapi.Messages.CheckLocalFile.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CheckLocalFileResult:
                    _message = Garrimex.Asyncapi.Messages.CheckLocalFileResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RemoveLocalDirectory:
                    _message = Garrimex.Asyncapi.Messages.FSPath.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RemoveLocalDirectoryResult:
                    _message = Garrimex.Asyncapi.Messages.RemoveLocalDirectoryResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RemoveLocalFile:
                    _message = Garrimex.Asyncapi.Messages.FSPath.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RemoveLocalFileResult:
                    _message = Garrimex.Asyncapi.Messages.RemoveLocalFileResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopMonitoringTresorMemberList:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopMonitoringTresorMemberListResult:
                    _message = Garrimex.Asyncapi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.UploadFileDirectly:
                    _message = Garrimex.Asyncapi.Messages.UploadFileDirectly.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.UploadFileDirectlyResult:
                    _message = Garrimex.Asyncapi.Messages.UploadFileDirectlyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.AddTemporaryDirectoryWatchItem:
                    _message = Garrimex.Asyncapi.Messages.TemporaryDirectoryWatchItem.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.AddTemporaryDirectoryWatchItemResult:
                    _message = Garrimex.Asyncapi.Messages.AddTemporaryDirectoryWatchItemResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RemoveTemporaryDirectoryWatchItem:
                    _message = Garrimex.Asyncapi.Messages.TemporaryDirectoryWatchItem.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RemoveTemporaryDirectoryWatchItemResult:
                    _message = Garrimex.Asyncapi.Messages.RemoveTemporaryDirectoryWatchItemResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.InitLiveLinkFromLocal:
                    _message = Garrimex.Asyncapi.Messages.InitLiveLinkFromLocal.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.InitLiveLinkFromLocalResult:
                    _message = Garrimex.Asyncapi.Messages.InitLiveLinkFromLocalResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.LogoutAndRemoveUser:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.LogoutAndRemoveUserResult:
                    _message = Garrimex.Asyncapi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartMonitoringTransferGroupList:
                    _message = Garrimex.Asyncapi.Messages.TransferGroupState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopMonitoringTransferGroupList:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopMonitoringTransferGroupListResult:
                    _message = Garrimex.Asyncapi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.TransferGroupStateList:
                    _message = Garrimex.Asyncapi.Messages.TransferGroupState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartMonitoringTransferGroup:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopMonitoringTransferGroup:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopMonitoringTransferGroupResult:
                    _message = Garrimex.Asyncapi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.TransferDirectoryState:
                    _message = Garrimex.Asyncapi.Messages.TransferState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartMonitoringTransferDirectory:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopMonitoringTransferDirectory:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopMonitoringTransferDirectoryResult:
                    _message = Garrimex.Asyncapi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.TransferStateChange:
                    _message = Garrimex.Asyncapi.Messages.TransferState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SendABTestEvent:
                    _message = Garrimex.Asyncapi.Messages.SendABTestEvent.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SendABTestEventResult:
                    _message = Garrimex.Asyncapi.Messages.SendABTestEventResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetRelPathInfo:
                    _message = Garrimex.Asyncapi.Messages.RelPathWithTrash.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetRelPathInfoResult:
                    _message = Garrimex.Asyncapi.Messages.GetRelPathInfoResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RequestAuth:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RequestAuthResult:
                    _message = Garrimex.Asyncapi.Messages.SetupTOTPResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetDrmOffice2016Token:
                    _message = Garrimex.Asyncapi.Messages.GetDrmOffice2016Token.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetDrmOffice2016TokenResult:
                    _message = Garrimex.Asyncapi.Messages.GetDrmOffice2016TokenResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetDrmCredentials:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetDrmCredentialsResult:
                    _message = Garrimex.Asyncapi.Messages.GetDrmCredentialsResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetApiKey:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetApiKeyResult:
                    _message = Garrimex.Asyncapi.Messages.GetApiKeyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetPauseSync:
                    _message = Garrimex.Asyncapi.Messages.SetPauseSync.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetPauseSyncResult:
                    _message = Garrimex.Asyncapi.Messages.SetPauseSyncResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ValidateLocalPath:
                    _message = Garrimex.Asyncapi.Messages.FSPath.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ValidateLocalPathResult:
                    _message = Garrimex.Asyncapi.Messages.ValidateFileSystemPathResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreateRecentChange:
                    _message = Garrimex.Asyncapi.Messages.RecentChangeState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RecentChange:
                    _message = Garrimex.Asyncapi.Messages.RecentChangeState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopWatchingRecentChanges:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopWatchingRecentChangesResult:
                    _message = Garrimex.Asyncapi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RecentChangeListChange:
                    _message = Garrimex.Asyncapi.Messages.RecentChangeState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DownloadFileFromUrl:
                    _message = Garrimex.Asyncapi.Messages.DownloadFileFromUrl.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DownloadFileFromUrlResult:
                    _message = Garrimex.Asyncapi.Messages.DownloadFileFromUrlResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetTemporaryDirectory:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetTemporaryDirectoryResult:
                    _message = Garrimex.Asyncapi.Messages.GetTemporaryDirectoryResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DownloadFileToMemory:
                    _message = Garrimex.Asyncapi.Messages.DownloadFileToMemory.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DownloadFileToMemoryResult:
                    _message = Garrimex.Asyncapi.Messages.DownloadFileToMemoryResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CancelDownloadFileToMemory:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CancelDownloadFileToMemoryResult:
                    _message = Garrimex.Asyncapi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CancelSyncDownload:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CancelSyncDownloadResult:
                    _message = Garrimex.Asyncapi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetRelPathPlaceholderInfoFromCache:
                    _message = Garrimex.Asyncapi.Messages.RelPathWithTrash.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetRelPathPlaceholderInfoFromCacheResult:
                    _message = Garrimex.Asyncapi.Messages.GetRelPathInfoFromCacheResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetRefreshRate:
                    _message = Garrimex.Asyncapi.Messages.RefreshRate.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetRefreshRateResult:
                    _message = Garrimex.Asyncapi.Messages.SetRefreshRateResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreateSpecialDirectoryChild:
                    _message = Garrimex.Asyncapi.Messages.CreateSpecialDirectoryChild.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreateSpecialDirectoryChildResult:
                    _message = Garrimex.Asyncapi.Messages.CreateHalfDeletedDirectoryChildResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreateHalfUploadedDirectoryChild:
                    _message = Garrimex.Asyncapi.Messages.CreateSpecialDirectoryChild.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreateHalfUploadedDirectoryChildResult:
                    _message = Garrimex.Asyncapi.Messages.CreateHalfUploadedDirectoryChildResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.EmptyTrash:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.EmptyTrashResult:
                    _message = Garrimex.Asyncapi.Messages.EmptyTrashResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreateIsolatedUserspace:
                    _message = Garrimex.Asyncapi.Messages.ZenlavoConfig.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.TestServerRestartResult:
                    _message = Garrimex.Asyncapi.Messages.TestServerRestartResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.TestServerCreateUserWithoutAuthentication:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.TestServerGenerateQueryIdResult:
                    _message = Garrimex.Asyncapi.Messages.TestServerGenerateQueryIdResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.WatchLoginStatus:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetLoginStatusResult:
                    _message = Garrimex.Asyncapi.Messages.GetLoginStatusResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DownloadTresor:
                    _message = Garrimex.Asyncapi.Messages.DownloadTresor.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DownloadTresorResult:
                    _message = Garrimex.Asyncapi.Messages.DownloadTresorResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopWatchingLoginStatus:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopWatchingLoginStatusResult:
                    _message = Garrimex.Asyncapi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.AddUsersToDirectoryGroup:
                    _message = Garrimex.Asyncapi.Messages.AddUsersToGroup.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.AddUsersToDirectoryGroupResult:
                    _message = Garrimex.Asyncapi.Messages.AddUsersToGroupResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetFileCollisionRenameName:
                    _message = Garrimex.Asyncapi.Messages.GetFileCollisionRenameName.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetFileCollisionRenameNameResult:
                    _message = Garrimex.Asyncapi.Messages.GetFileCollisionRenameNameResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RequestEmailConfirmation:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RequestEmailConfirmationResult:
                    _message = Garrimex.Asyncapi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetLocalDirectoryChildren:
                    _message = Garrimex.Asyncapi.Messages.FSPath.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetLocalDirectoryChildrenResult:
                    _message = Garrimex.Asyncapi.Messages.GetLocalDirectoryChildrenResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CheckFileSystemStructure:
                    _message = Garrimex.Asyncapi.Messages.FileSystemStructure.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CheckFileSystemStructureResult:
                    _message = Garrimex.Asyncapi.Messages.CheckFileSystemStructureResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ChangeTestUserSubscription:
                    _message = Garrimex.Asyncapi.Messages.ChangeTestUserSubscription.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ChangeTestUserSubscriptionResult:
                    _message = Garrimex.Asyncapi.Messages.ChangeTestUserSubscriptionResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetTestUserSyncPolicy:
                    _message = Garrimex.Asyncapi.Messages.SetTestUserSyncPolicy.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetTestUserSyncPolicyResult:
                    _message = Garrimex.Asyncapi.Messages.SetTestUserSyncPolicyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetLogDump:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.TestGetPlatformResult:
                    _message = Garrimex.Asyncapi.Messages.TestGetPlatformResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.TestRelaunchApp:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.TestRelaunchAppResult:
                    _message = Garrimex.Asyncapi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetLocallyInvalidPathElementFixSuggestion:
                    _message = Garrimex.Asyncapi.Messages.PathElement.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetLocallyInvalidPathElementFixSuggestionResult:
                    _message = Garrimex.Asyncapi.Messages.GetLocallyInvalidPathElementFixSuggestionResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CalculateTOTPPassword:
                    _message = Garrimex.Asyncapi.Messages.TOTPSettings.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CalculateTOTPPasswordResult:
                    _message = Garrimex.Asyncapi.Messages.CalculateTOTPPasswordResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreateLocalFileFromContent:
                    _message = Garrimex.Asyncapi.Messages.CreateLocalFileFromContent.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreateLocalFileFromContentResult:
                    _message = Garrimex.Asyncapi.Messages.CreateLocalFileFromContentResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ValidateLocalPathElement:
                    _message = Garrimex.Asyncapi.Messages.PathElement.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ValidateLocalPathElementResult:
                    _message = Garrimex.Asyncapi.Messages.ValidateLocalPathElementResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetTwoFactorKey:
                    _message = Garrimex.Asyncapi.Messages.GetTwoFactorKey.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetTwoFactorKeyResult:
                    _message = Garrimex.Asyncapi.Messages.GetTwoFactorKeyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetTwoFactor:
                    _message = Garrimex.Asyncapi.Messages.SetTwoFactor.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetTwoFactorResult:
                    _message = Garrimex.Asyncapi.Messages.SetTwoFactorResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetupAndVerifyPhoneNumber:
                    _message = Garrimex.Asyncapi.Messages.SetupAndVerifyPhoneNumber.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetupAndVerifyPhoneNumberResult:
                    _message = Garrimex.Asyncapi.Messages.SetupAndVerifyPhoneNumberResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartWatchingLiveLinkAccessLogList:
                    _message = Garrimex.Asyncapi.Messages.WatchLiveLinkAccessLog.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartWatchingLiveLinkAccessLogListResult:
                    _message = Garrimex.Asyncapi.Messages.WatchLiveLinkAccessLogResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopWatchingLiveLinkAccessLogList:
                    _message = Garrimex.Asyncapi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopWatchingLiveLinkAccessLogListResult:
                    _message = Garrimex.Asyncapi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.LiveLinkAccessLogListChange:
                    _message = Garrimex.Asyncapi.Messages.LiveLinkAccessLogChange.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DownloadLiveLinkAccessLogList:
                    _message = Garrimex.Asyncapi.Messages.DownloadLiveLinkAccessLogs.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DownloadLiveLinkAccessLogListResult:
                    _message = Garrimex.Asyncapi.Messages.DownloadLiveLinkAccessLogsResult.Parser.ParseFrom(messageBytes);
                    break;
                // Reached by any enum value without a case, including numeric values the core
                // sends that this enum does not name. Protobuf keeps such values rather than
                // rejecting them, so they arrive here instead of failing in the topic parse. The
                // exception is cached by the Lazy, so every later read of Message throws it again.
                default:
                    // Formats the whole Topic message, not only its type, so the exception text
                    // shows every field the core sent.
                    throw new InvalidOperationException(string.Format("Unknown topic received: {0}", Topic));
            }
        }

        /// <summary>
        /// Reading Message here runs the payload parse if it has not happened yet. For an unknown
        /// topic or a malformed payload, ToString therefore throws rather than returning text. Keep
        /// that in mind before logging an instance whose decoding has not been checked.
        /// </summary>
        public override string ToString()
        {
            // The "NULL" fallback only comes into play if Message is null, and the cases above
            // always assign a parsed message. The trailing space inside the format string is part
            // of the output.
            return string.Format("Topic: {0}, Message: {1} ", Topic, Message?.ToString() ?? "NULL");
        }
    }
}
