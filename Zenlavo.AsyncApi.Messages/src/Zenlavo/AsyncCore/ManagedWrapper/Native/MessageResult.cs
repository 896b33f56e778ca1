/*
 * Decodes one topic/payload byte pair from the native core into protobuf messages when they are
 * first read, not in the constructor. The constructor wraps two factories in Lazy objects. Reading
 * Topic runs the first factory. Reading Message runs the second: it calls Parse, Parse calls
 * ParseFrom, and ParseFrom reads Topic and switches on its Type to choose the payload's parser.
 * ParseFrom leaves its result in the _message field and Parse returns it, a hand-off that holds
 * only because the Lazy runs the pair once. Error and ToString both read Message, so calling
 * either one first starts the whole decode and rethrows any stored failure.
 */
using System;
using Google.Protobuf;
using Zenlavo.AsyncApi.Messages;
using TopicType = Zenlavo.AsyncApi.Messages.Topic.Types.Type;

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
            // ParseFrom returns nothing and reports its result only through _message, so this call
            // has to come first. If the two lines were swapped, the method would return the
            // field's initial null without ever parsing, and the Lazy would keep that null as
            // Message's value for the life of the instance.
            ParseFrom(messageBytes);
            // Reached only when ParseFrom completed. If ParseFrom threw, the exception leaves
            // Parse before this line runs, and the Lazy stores the exception instead of a value.
            return _message;
        }

        /// <summary>
        /// Each case label names a TopicType member together with the protobuf class whose Parser
        /// reads the payload. C# rejects two case labels with the same constant value, so every
        /// member listed here is a distinct number, even where a ...Result and a ...Response topic
        /// decode to one class. A TopicType member with no label here, including one added to the
        /// enum later, lands in the default branch and makes Message throw. Adding a topic
        /// therefore means adding its case.
        /// </summary>
        private void ParseFrom(byte[] messageBytes)
        {
            // Reading Topic here is what forces the topic to be parsed before the payload. Every
            // case ends in break, so exactly one parser runs per instance.
            switch (Topic.Type)
            {
                // ParseFrom checks only the wire format, not which message type wrote the bytes.
                // Fields whose numbers the chosen class does not declare are kept as unknown
                // fields. A payload written with a different type can therefore decode without an
                // error into an object whose declared fields sit at their defaults, so a wrong
                // class in a case shows up as missing data rather than as an exception.
                case TopicType.PingResult:
                    // Every message type below is written with its full namespace. Simple type
                    // names are looked up in the enclosing Zenlavo namespaces before the using
                    // directive at the top of the file. The full name keeps each case bound to the
                    // message class even if one of those namespaces declares a type with the same
                    // simple name.
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    // C# does not let a non-empty case fall through into the next one, so the
                    // compiler requires each break in this switch. Leaving one out fails the build
                    // instead of running the next case's parser.
                    break;
                case TopicType.CreateUserspace:
                    _message = Zenlavo.AsyncApi.Messages.CreateUserspaceResult.Parser.ParseFrom(messageBytes);
                    break;
                // Request and reply topics are separate enum members with separate cases. A
                // MessageResult knows nothing about other instances, so a reply decodes the same
                // way whether or not its request ever passed through this class.
                case TopicType.CreateUserspaceAutoLogin:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                // AutoLoginResult is also what the AutoLoginResult topic further down decodes to.
                // Code that dispatches on Message's runtime class therefore cannot tell these two
                // topics apart and has to look at Topic.Type.
                case TopicType.CreateUserspaceAutoLoginResult:
                    _message = Zenlavo.AsyncApi.Messages.AutoLoginResult.Parser.ParseFrom(messageBytes);
                    break;
                // A topic read as Empty still produces a new object per instance, because
                // ParseFrom builds a fresh message on every call. Two MessageResults for this
                // topic never share their Message object, even when both payloads are zero-length.
                case TopicType.UserspaceHandle:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                // EmptyResult is the reply class for a large share of the topics in this switch.
                // Whatever the Error getter below finds on it, through a public property named
                // Error of type Error if the class has one, holds for every topic that decodes to
                // EmptyResult.
                case TopicType.RemoveUserspaceHandleResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // The GlobalState topic further down decodes to this same GlobalState class, so a
                // handler keyed on the class receives both topics.
                case TopicType.NewGlobalState:
                    _message = Zenlavo.AsyncApi.Messages.GlobalState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.OnGlobalError:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RemindToReportError:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // Three topics decode to Log: this one, OnLog and Log. Once a payload is decoded,
                // only Topic.Type shows which of the three arrived.
                case TopicType.OnApiLog:
                    _message = Zenlavo.AsyncApi.Messages.Log.Parser.ParseFrom(messageBytes);
                    break;
                // The LogResult topic further down decodes to this same class, so the two reply
                // topics are alike once decoded.
                case TopicType.OnApiLogResult:
                    _message = Zenlavo.AsyncApi.Messages.LogResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ReportError:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ReportErrorResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // SetVariable is the request class for the Api, User, Tresor and Global variable
                // setters, so a request's runtime type says nothing about its scope; only
                // Topic.Type does. The User and Tresor replies have their own classes, while the
                // Api and Global replies both decode to SetGlobalVariableResult.
                case TopicType.SetApiVariable:
                    _message = Zenlavo.AsyncApi.Messages.SetVariable.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetApiVariableResult:
                    _message = Zenlavo.AsyncApi.Messages.SetGlobalVariableResult.Parser.ParseFrom(messageBytes);
                    break;
                // GetVariable is likewise shared by the Api, User, Tresor and Global getters. The
                // Api reply on the next case and the Global reply further down both decode to
                // GetGlobalVariableResult, while the User and Tresor replies have their own
                // classes.
                case TopicType.GetApiVariable:
                    _message = Zenlavo.AsyncApi.Messages.GetVariable.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetApiVariableResult:
                    _message = Zenlavo.AsyncApi.Messages.GetGlobalVariableResult.Parser.ParseFrom(messageBytes);
                    break;
                // Validation topics come as request and reply cases next to each other, each side
                // with its own class. Bytes written for the other side of a pair would not
                // necessarily fail here, because protobuf matches only field numbers and wire
                // types.
                case TopicType.ValidateEmail:
                    _message = Zenlavo.AsyncApi.Messages.ValidateEmail.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ValidateEmailResult:
                    _message = Zenlavo.AsyncApi.Messages.ValidateEmailResult.Parser.ParseFrom(messageBytes);
                    break;
                // ValidateDomain and ValidateDomainResult are also the classes for the
                // ValidateDomain topic pair near the end of the switch, so those two topics decode
                // exactly like these two.
                case TopicType.ValidateEmailDomain:
                    _message = Zenlavo.AsyncApi.Messages.ValidateDomain.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ValidateEmailDomainResult:
                    _message = Zenlavo.AsyncApi.Messages.ValidateDomainResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ValidatePassword:
                    _message = Zenlavo.AsyncApi.Messages.ValidatePassword.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ValidatePasswordResult:
                    _message = Zenlavo.AsyncApi.Messages.ValidatePasswordResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ValidateUserName:
                    _message = Zenlavo.AsyncApi.Messages.ValidateUserName.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ValidateUserNameResult:
                    _message = Zenlavo.AsyncApi.Messages.ValidateUserNameResult.Parser.ParseFrom(messageBytes);
                    break;
                // TresorName is the request class for three topics: this validation, RenameTresor
                // and AliasTresor. Their replies are three different classes, so a reply's runtime
                // type identifies its topic even though the requests' types do not.
                case TopicType.ValidateTresorName:
                    _message = Zenlavo.AsyncApi.Messages.TresorName.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ValidateTresorNameResult:
                    _message = Zenlavo.AsyncApi.Messages.ValidateTresorNameResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ValidateDeviceName:
                    _message = Zenlavo.AsyncApi.Messages.ValidateDeviceName.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ValidateDeviceNameResult:
                    _message = Zenlavo.AsyncApi.Messages.ValidateDeviceNameResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.VerifyCodeSignature:
                    _message = Zenlavo.AsyncApi.Messages.VerifyCodeSignature.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.VerifyCodeSignatureResult:
                    _message = Zenlavo.AsyncApi.Messages.VerifyCodeSignatureResult.Parser.ParseFrom(messageBytes);
                    break;
                // SetLanguage is also the request class for SetLanguageForTestUser; only the reply
                // classes differ between the two topics.
                case TopicType.SetLanguage:
                    _message = Zenlavo.AsyncApi.Messages.SetLanguage.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetLanguageResult:
                    _message = Zenlavo.AsyncApi.Messages.SetLanguageResult.Parser.ParseFrom(messageBytes);
                    break;
                // The set request carries the settings class itself, while the get request further
                // down carries Empty and receives the settings in GetBandwidthSettingsResult. The
                // GetBandwidthSettingsResponse topic decodes to that same reply class, so a
                // handler for one should expect the other too.
                case TopicType.SetBandwidthSettings:
                    _message = Zenlavo.AsyncApi.Messages.BandwidthSettings.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetBandwidthSettingsResult:
                    _message = Zenlavo.AsyncApi.Messages.SetBandwidthSettingsResult.Parser.ParseFrom(messageBytes);
                    break;
                // Get requests for settings carry no settings class, only Empty; everything the
                // caller reads comes back in the reply class two cases down.
                case TopicType.GetBandwidthSettings:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetBandwidthSettingsResult:
                    _message = Zenlavo.AsyncApi.Messages.GetBandwidthSettingsResult.Parser.ParseFrom(messageBytes);
                    break;
                // Same layout as the bandwidth settings: the set request carries ProxySettings,
                // the get request carries Empty, and GetProxySettingsResult serves both
                // GetProxySettingsResult and GetProxySettingsResponse.
                case TopicType.SetProxySettings:
                    _message = Zenlavo.AsyncApi.Messages.ProxySettings.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetProxySettingsResult:
                    _message = Zenlavo.AsyncApi.Messages.SetProxySettingsResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetProxySettings:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetProxySettingsResult:
                    _message = Zenlavo.AsyncApi.Messages.GetProxySettingsResult.Parser.ParseFrom(messageBytes);
                    break;
                // Log settings follow the same set/get layout, and GetLogSettingsResult also
                // decodes the GetLogSettingsResponse topic.
                case TopicType.SetLogSettings:
                    _message = Zenlavo.AsyncApi.Messages.LogSettings.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetLogSettingsResult:
                    _message = Zenlavo.AsyncApi.Messages.SetLogSettingsResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetLogSettings:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetLogSettingsResult:
                    _message = Zenlavo.AsyncApi.Messages.GetLogSettingsResult.Parser.ParseFrom(messageBytes);
                    break;
                // FSPath is the payload for many topics that name a local path, among them the
                // local directory and file topics, the sync path validations, the local file
                // contents and stats requests, and the sync settings import and export. A handler
                // that receives an FSPath has to read Topic.Type to know which operation it
                // belongs to.
                case TopicType.MountDrive:
                    _message = Zenlavo.AsyncApi.Messages.FSPath.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.MountDriveResult:
                    _message = Zenlavo.AsyncApi.Messages.MountDriveResult.Parser.ParseFrom(messageBytes);
                    break;
                // Unmounting names no path; the request is Empty and the reply EmptyResult,
                // whereas mounting sends an FSPath and gets its own MountDriveResult.
                case TopicType.UnmountDrive:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.UnmountDriveResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RequestNpsSurvey:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RequestNpsSurveyResult:
                    _message = Zenlavo.AsyncApi.Messages.RequestNpsSurveyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CompleteNpsSurvey:
                    _message = Zenlavo.AsyncApi.Messages.CompleteNpsSurvey.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CompleteNpsSurveyResult:
                    _message = Zenlavo.AsyncApi.Messages.CompleteNpsSurveyResult.Parser.ParseFrom(messageBytes);
                    break;
                // Url is the request class for this lookup, GetInvitationLinkInfoFromUrl,
                // CreateFileRequestLinkUploader and CreateLiveLinkBrowser; each of their replies
                // has a class of its own.
                case TopicType.GetLiveLinkInfoFromUrl:
                    _message = Zenlavo.AsyncApi.Messages.Url.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetLiveLinkInfoFromUrlResult:
                    _message = Zenlavo.AsyncApi.Messages.GetLiveLinkInfoFromUrlResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DownloadLiveLink:
                    _message = Zenlavo.AsyncApi.Messages.DownloadLiveLink.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DownloadLiveLinkResult:
                    _message = Zenlavo.AsyncApi.Messages.DownloadLiveLinkResult.Parser.ParseFrom(messageBytes);
                    break;
                // SubmitMetric carries Metric, while SetMetricsInfo and UpdateMetricsInfo carry
                // SetMetricsInfo and MetricsInfo respectively: three different classes despite the
                // similar topic names.
                case TopicType.SubmitMetric:
                    _message = Zenlavo.AsyncApi.Messages.Metric.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SubmitMetricResult:
                    _message = Zenlavo.AsyncApi.Messages.SubmitMetricResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetMetricsInfo:
                    _message = Zenlavo.AsyncApi.Messages.SetMetricsInfo.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetMetricsInfoResult:
                    _message = Zenlavo.AsyncApi.Messages.SetMetricsInfoResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetMinimizeNetworkUsage:
                    _message = Zenlavo.AsyncApi.Messages.SetMinimizeNetworkUsage.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetMinimizeNetworkUsageResult:
                    _message = Zenlavo.AsyncApi.Messages.SetMinimizeNetworkUsageResult.Parser.ParseFrom(messageBytes);
                    break;
                // StartTracing has its own request class, whereas StopTracing below carries only
                // Empty and gets EmptyResult back.
                case TopicType.StartTracing:
                    _message = Zenlavo.AsyncApi.Messages.StartTracing.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartTracingResult:
                    _message = Zenlavo.AsyncApi.Messages.StartTracingResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopTracing:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopTracingResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // UserspaceState is decoded for three topics: this one, NewUserState and
                // UserspaceAdded.
                case TopicType.NewUserspaceState:
                    _message = Zenlavo.AsyncApi.Messages.UserspaceState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartBackgroundSyncing:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopBackgroundSyncing:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopBackgroundSyncingResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // Decodes to the same UserspaceState class as NewUserspaceState above. The two
                // enum members still have different values, since both labels compile in one
                // switch.
                case TopicType.NewUserState:
                    _message = Zenlavo.AsyncApi.Messages.UserspaceState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.WaitUntilBackgroundSyncStopped:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.WaitUntilBackgroundSyncStoppedResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.Login:
                    _message = Zenlavo.AsyncApi.Messages.Login.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.LoginResult:
                    _message = Zenlavo.AsyncApi.Messages.LoginResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetAccountPortalUrl:
                    _message = Zenlavo.AsyncApi.Messages.GetAccountPortalUrl.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetAccountPortalUrlResult:
                    _message = Zenlavo.AsyncApi.Messages.GetAccountPortalUrlResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RequestTwoFactorCode:
                    _message = Zenlavo.AsyncApi.Messages.RequestTwoFactorCode.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RequestTwoFactorCodeResult:
                    _message = Zenlavo.AsyncApi.Messages.RequestTwoFactorCodeResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.Logout:
                    _message = Zenlavo.AsyncApi.Messages.Logout.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.LogoutResult:
                    _message = Zenlavo.AsyncApi.Messages.LogoutResult.Parser.ParseFrom(messageBytes);
                    break;
                // User-scope setter: the request is the shared SetVariable, and the reply class
                // SetUserVariableResult on the next case is specific to this scope.
                case TopicType.SetUserVariable:
                    _message = Zenlavo.AsyncApi.Messages.SetVariable.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetUserVariableResult:
                    _message = Zenlavo.AsyncApi.Messages.SetUserVariableResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetUserVariable:
                    _message = Zenlavo.AsyncApi.Messages.GetVariable.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetUserVariableResult:
                    _message = Zenlavo.AsyncApi.Messages.GetUserVariableResult.Parser.ParseFrom(messageBytes);
                    break;
                // CreateTresor has its own request and reply classes; CreateOrGetSpecialTresor
                // next to it uses a separate pair.
                case TopicType.CreateTresor:
                    _message = Zenlavo.AsyncApi.Messages.CreateTresor.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreateTresorResult:
                    _message = Zenlavo.AsyncApi.Messages.CreateTresorResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreateOrGetSpecialTresor:
                    _message = Zenlavo.AsyncApi.Messages.CreateOrGetSpecialTresor.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreateOrGetSpecialTresorResult:
                    _message = Zenlavo.AsyncApi.Messages.CreateOrGetSpecialTresorResult.Parser.ParseFrom(messageBytes);
                    break;
                // Wait-style topics here carry Empty in the request, and their replies decode to
                // EmptyResult.
                case TopicType.WaitUntilUserLoggedOut:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.WaitUntilUserLoggedOutResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RequestResyncUser:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RequestResyncUserResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // Shares the Url request class with GetLiveLinkInfoFromUrl above; the reply
                // classes of the two lookups differ.
                case TopicType.GetInvitationLinkInfoFromUrl:
                    _message = Zenlavo.AsyncApi.Messages.Url.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetInvitationLinkInfoFromUrlResult:
                    _message = Zenlavo.AsyncApi.Messages.GetInvitationLinkInfoFromUrlResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.AcceptInvitationLink:
                    _message = Zenlavo.AsyncApi.Messages.AcceptInvitationLink.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.AcceptInvitationLinkResult:
                    _message = Zenlavo.AsyncApi.Messages.AcceptInvitationLinkResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.FileSystemPath:
                    _message = Zenlavo.AsyncApi.Messages.FSPath.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ValidateSyncPathForNewTresorResult:
                    _message = Zenlavo.AsyncApi.Messages.ValidateSyncPathForNewTresorResult.Parser.ParseFrom(messageBytes);
                    break;
                // SetupTwoFactor carries Empty and its reply EmptyResult. The setup URL comes
                // through GetSetupTwoFactorUrl and AuthGetSetupTwoFactorUrl, and both of their
                // replies decode to GetSetupTwoFactorUrlResult.
                case TopicType.SetupTwoFactor:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetupTwoFactorResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetSetupTwoFactorUrl:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetSetupTwoFactorUrlResult:
                    _message = Zenlavo.AsyncApi.Messages.GetSetupTwoFactorUrlResult.Parser.ParseFrom(messageBytes);
                    break;
                // StartElevatedSessionResult is also the class for the
                // StartElevatedSessionResponse topic near the end of the switch.
                case TopicType.StartElevatedSession:
                    _message = Zenlavo.AsyncApi.Messages.StartElevatedSession.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartElevatedSessionResult:
                    _message = Zenlavo.AsyncApi.Messages.StartElevatedSessionResult.Parser.ParseFrom(messageBytes);
                    break;
                // Ending a session has two request topics, EndElevatedSession here and
                // StopElevatedSession further down. Both carry Empty, and all of their reply
                // topics decode to EmptyResult.
                case TopicType.EndElevatedSession:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.EndElevatedSessionResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // The change request carries the Password class; RecoverPassword and ResetPassword
                // below send the RecoverPassword class and Empty respectively.
                case TopicType.ChangePassword:
                    _message = Zenlavo.AsyncApi.Messages.Password.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ChangePasswordResult:
                    _message = Zenlavo.AsyncApi.Messages.ChangePasswordResult.Parser.ParseFrom(messageBytes);
                    break;
                // RecoverPasswordResult is also decoded for the RecoverPasswordResponse topic
                // further down.
                case TopicType.RecoverPassword:
                    _message = Zenlavo.AsyncApi.Messages.RecoverPassword.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RecoverPasswordResult:
                    _message = Zenlavo.AsyncApi.Messages.RecoverPasswordResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ResetPassword:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ResetPasswordResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ReplyToDomainInvitation:
                    _message = Zenlavo.AsyncApi.Messages.ReplyToDomainInvitation.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ReplyToDomainInvitationResult:
                    _message = Zenlavo.AsyncApi.Messages.ReplyToDomainInvitationResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.WaitForBackgroundSyncComingToIdle:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetLoginHistory:
                    _message = Zenlavo.AsyncApi.Messages.GetLoginHistoryResult.Parser.ParseFrom(messageBytes);
                    break;
                // SearchPathQuery is the request class for BeginSearch, UpdateSearch,
                // GetSearchPathMatches, EndSearchPath and SearchPath, so a query object alone does
                // not say whether a search is starting, changing or ending.
                case TopicType.BeginSearch:
                    _message = Zenlavo.AsyncApi.Messages.SearchPathQuery.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.BeginSearchResult:
                    _message = Zenlavo.AsyncApi.Messages.SearchPathResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.UpdateSearch:
                    _message = Zenlavo.AsyncApi.Messages.SearchPathQuery.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.EndSearch:
                    _message = Zenlavo.AsyncApi.Messages.EndSearchPathResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetSearchPathMatches:
                    _message = Zenlavo.AsyncApi.Messages.SearchPathQuery.Parser.ParseFrom(messageBytes);
                    break;
                // GetSearchPathMatchesResult is also the class for the
                // SearchGetSearchPathMatchesResult topic further down.
                case TopicType.GetSearchPathMatchesResult:
                    _message = Zenlavo.AsyncApi.Messages.GetSearchPathMatchesResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SearchPathMatchesChange:
                    _message = Zenlavo.AsyncApi.Messages.SearchPathMatchesChange.Parser.ParseFrom(messageBytes);
                    break;
                // Start and stop requests for watching devices, recents, contacts, tresors, tresor
                // members and live links carry Empty, and the reply cases for them decode to
                // EmptyResult. Directory, file version and access log watching instead send a
                // request class that names the target.
                case TopicType.StartWatchingDevices:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartWatchingDevicesResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // RevokeDevice and RevokeDomainDevice further down are separate topics with
                // separate pairs of classes.
                case TopicType.RevokeDevice:
                    _message = Zenlavo.AsyncApi.Messages.RevokeDevice.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RevokeDeviceResult:
                    _message = Zenlavo.AsyncApi.Messages.RevokeDeviceResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopWatchingDevices:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopWatchingDevicesResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // SetExcludedRecentsActions and SetTresorRecentsExclusion further down are
                // separate topics with separate classes.
                case TopicType.SetExcludedRecentsActions:
                    _message = Zenlavo.AsyncApi.Messages.SetExcludedRecentsActions.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetExcludedRecentsActionsResult:
                    _message = Zenlavo.AsyncApi.Messages.SetExcludedRecentsActionsResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RecentsChange:
                    _message = Zenlavo.AsyncApi.Messages.ContactState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartWatchingRecents:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopWatchingRecents:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopWatchingRecentsResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // ContactState is decoded for ContactStateChange here and for ContactAdded,
                // ContactChanged and ContactStateUpdate in the alphabetical part of the switch,
                // while ContactRemoved decodes to Empty.
                case TopicType.ContactStateChange:
                    _message = Zenlavo.AsyncApi.Messages.ContactState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartWatchingContacts:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopWatchingContacts:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopWatchingContactsResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // TresorState serves this change topic, the TresorState topic just below and
                // TresorAdded near the end; TresorRemoved decodes to Empty.
                case TopicType.TresorStateChange:
                    _message = Zenlavo.AsyncApi.Messages.TresorState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartWatchingTresors:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartWatchingTresorsResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.TresorState:
                    _message = Zenlavo.AsyncApi.Messages.TresorState.Parser.ParseFrom(messageBytes);
                    break;
                // StartSyncing carries an FSPath, but StopSyncing below carries its own
                // StopSyncing class.
                case TopicType.StartSyncing:
                    _message = Zenlavo.AsyncApi.Messages.FSPath.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartSyncingResult:
                    _message = Zenlavo.AsyncApi.Messages.StartSyncingResult.Parser.ParseFrom(messageBytes);
                    break;
                // The StopSyncing class is the request for three topics: StopSyncing, LeaveTresor
                // and DeleteTresor. Their replies have three different classes, so only the
                // reply's class tells the outcomes apart.
                case TopicType.StopSyncing:
                    _message = Zenlavo.AsyncApi.Messages.StopSyncing.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopSyncingResult:
                    _message = Zenlavo.AsyncApi.Messages.StopSyncingResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.LeaveTresor:
                    _message = Zenlavo.AsyncApi.Messages.StopSyncing.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.LeaveTresorResult:
                    _message = Zenlavo.AsyncApi.Messages.LeaveTresorResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DeleteTresor:
                    _message = Zenlavo.AsyncApi.Messages.StopSyncing.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DeleteTresorResult:
                    _message = Zenlavo.AsyncApi.Messages.DeleteTresorResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.WatchOutgoingTresorInvitations:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.WatchOutgoingTresorInvitationsResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // InviteTresorMembersResult also decodes the InviteTresorMemberResponse topic,
                // whose name is singular.
                case TopicType.InviteTresorMembers:
                    _message = Zenlavo.AsyncApi.Messages.InviteTresorMembers.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.InviteTresorMembersResult:
                    _message = Zenlavo.AsyncApi.Messages.InviteTresorMembersResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CanInviteTresorMember:
                    _message = Zenlavo.AsyncApi.Messages.CanInviteTresorMember.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CanInviteTresorMemberResult:
                    _message = Zenlavo.AsyncApi.Messages.CanInviteTresorMemberResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreateInvitationLink:
                    _message = Zenlavo.AsyncApi.Messages.CreateInvitationLink.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreateInvitationLinkResult:
                    _message = Zenlavo.AsyncApi.Messages.CreateInvitationLinkResult.Parser.ParseFrom(messageBytes);
                    break;
                // RelPath is the request class for many path-based topics: this one, FilePath,
                // OnDownloadToSyncPathTaskInterrupt, ReportFileSystemChange, CreateDirectory,
                // CreateZenlavoPath, GetDirectFileOpenPath, SyncGetSyncRelPath and the tresor
                // fingerprint lookups. RelPathWithTrash is a different class, used by the
                // thumbnail, file version and path info topics.
                case TopicType.InitLiveLinkFromCloud:
                    _message = Zenlavo.AsyncApi.Messages.RelPath.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.InitLiveLinkFromCloudResult:
                    _message = Zenlavo.AsyncApi.Messages.InitLiveLinkFromCloudResult.Parser.ParseFrom(messageBytes);
                    break;
                // The ValidateSyncPathRequest topic further down carries the same FSPath class,
                // while ValidateSyncPathResult is decoded only here.
                case TopicType.ValidateSyncPath:
                    _message = Zenlavo.AsyncApi.Messages.FSPath.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ValidateSyncPathResult:
                    _message = Zenlavo.AsyncApi.Messages.ValidateSyncPathResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetSelectiveSyncRules:
                    _message = Zenlavo.AsyncApi.Messages.SelectiveSyncRules.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetSelectiveSyncRulesResult:
                    _message = Zenlavo.AsyncApi.Messages.SetSelectiveSyncRulesResult.Parser.ParseFrom(messageBytes);
                    break;
                // The SelectiveSyncGetSelectiveSyncRules pair further down decodes to the same
                // Empty request and GetSelectiveSyncRulesResult reply as this pair.
                case TopicType.GetSelectiveSyncRules:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetSelectiveSyncRulesResult:
                    _message = Zenlavo.AsyncApi.Messages.GetSelectiveSyncRulesResult.Parser.ParseFrom(messageBytes);
                    break;
                // The activity watch pair carries Empty and EmptyResult.
                // StopWatchingTresorActivity and UnwatchTresorActivity are two separate topics
                // that use these same two classes.
                case TopicType.WatchTresorActivity:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.WatchTresorActivityResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopWatchingTresorActivity:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopWatchingTresorActivityResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // ExportTresorActivityResult also decodes the ExportTresorActivityResponse topic.
                case TopicType.ExportTresorActivity:
                    _message = Zenlavo.AsyncApi.Messages.ExportTresorActivity.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ExportTresorActivityResult:
                    _message = Zenlavo.AsyncApi.Messages.ExportTresorActivityResult.Parser.ParseFrom(messageBytes);
                    break;
                // FilePath carries a RelPath, and GetDirectFileOpenPathResult follows as the next
                // case; the GetDirectFileOpenPath topic further down also carries a RelPath.
                case TopicType.FilePath:
                    _message = Zenlavo.AsyncApi.Messages.RelPath.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetDirectFileOpenPathResult:
                    _message = Zenlavo.AsyncApi.Messages.GetDirectFileOpenPathResult.Parser.ParseFrom(messageBytes);
                    break;
                // Renaming and aliasing both send TresorName, as the validation does; the reply
                // classes are what tell the three outcomes apart.
                case TopicType.RenameTresor:
                    _message = Zenlavo.AsyncApi.Messages.TresorName.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RenameTresorResult:
                    _message = Zenlavo.AsyncApi.Messages.RenameTresorResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.AliasTresor:
                    _message = Zenlavo.AsyncApi.Messages.TresorName.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.AliasTresorResult:
                    _message = Zenlavo.AsyncApi.Messages.AliasTresorResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetTresorPinStatus:
                    _message = Zenlavo.AsyncApi.Messages.SetTresorPinStatus.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetTresorPinStatusResult:
                    _message = Zenlavo.AsyncApi.Messages.SetTresorPinStatusResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetTresorRecentsExclusion:
                    _message = Zenlavo.AsyncApi.Messages.SetTresorRecentsExclusion.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetTresorRecentsExclusionResult:
                    _message = Zenlavo.AsyncApi.Messages.SetTresorRecentsExclusionResult.Parser.ParseFrom(messageBytes);
                    break;
                // Tresor-scope setter; its reply SetTresorVariableResult and the getter's
                // GetTresorVariableResult below are specific to this scope.
                case TopicType.SetTresorVariable:
                    _message = Zenlavo.AsyncApi.Messages.SetVariable.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetTresorVariableResult:
                    _message = Zenlavo.AsyncApi.Messages.SetTresorVariableResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetTresorVariable:
                    _message = Zenlavo.AsyncApi.Messages.GetVariable.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetTresorVariableResult:
                    _message = Zenlavo.AsyncApi.Messages.GetTresorVariableResult.Parser.ParseFrom(messageBytes);
                    break;
                // The download request has its own class, while an interruption of that download
                // task is reported under a separate topic carrying only a RelPath.
                case TopicType.DownloadToSyncPath:
                    _message = Zenlavo.AsyncApi.Messages.DownloadToSyncPath.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DownloadToSyncPathResult:
                    _message = Zenlavo.AsyncApi.Messages.DownloadToSyncPathResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.OnDownloadToSyncPathTaskInterrupt:
                    _message = Zenlavo.AsyncApi.Messages.RelPath.Parser.ParseFrom(messageBytes);
                    break;
                // GetSyncRelPathResult is also decoded for SyncGetSyncRelPathResult further down,
                // whose request SyncGetSyncRelPath carries a RelPath.
                case TopicType.GetSyncRelPathResult:
                    _message = Zenlavo.AsyncApi.Messages.GetSyncRelPathResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ExportTresor:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ExportTresorResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // Reports carry a RelPath, while the reply has its own
                // ReportFileSystemChangeResult class.
                case TopicType.ReportFileSystemChange:
                    _message = Zenlavo.AsyncApi.Messages.RelPath.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ReportFileSystemChangeResult:
                    _message = Zenlavo.AsyncApi.Messages.ReportFileSystemChangeResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetDirectoryChildren:
                    _message = Zenlavo.AsyncApi.Messages.GetDirectoryChildren.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetDirectoryChildrenResult:
                    _message = Zenlavo.AsyncApi.Messages.GetDirectoryChildrenResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DownloadFile:
                    _message = Zenlavo.AsyncApi.Messages.DownloadFile.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DownloadFileResult:
                    _message = Zenlavo.AsyncApi.Messages.DownloadFileResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DownloadItems:
                    _message = Zenlavo.AsyncApi.Messages.DownloadItems.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DownloadItemsResult:
                    _message = Zenlavo.AsyncApi.Messages.DownloadItemsResult.Parser.ParseFrom(messageBytes);
                    break;
                // The Upload class is the request for this topic and for UploadRequest further
                // down; UploadFileDirectly and UploadFileRequest use their own classes.
                case TopicType.Upload:
                    _message = Zenlavo.AsyncApi.Messages.Upload.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.UploadResult:
                    _message = Zenlavo.AsyncApi.Messages.UploadResult.Parser.ParseFrom(messageBytes);
                    break;
                // The directory is named by a RelPath, and CreateDirectoryResult is the reply
                // class both here and for the CreatedDirectory topic further down.
                case TopicType.CreateDirectory:
                    _message = Zenlavo.AsyncApi.Messages.RelPath.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreateDirectoryResult:
                    _message = Zenlavo.AsyncApi.Messages.CreateDirectoryResult.Parser.ParseFrom(messageBytes);
                    break;
                // DeleteChildren and DeletePermanentlyResult are also the classes for the
                // DeletePermanently topic pair further down.
                case TopicType.DeleteChildrenPermanently:
                    _message = Zenlavo.AsyncApi.Messages.DeleteChildren.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DeleteChildrenPermanentlyResult:
                    _message = Zenlavo.AsyncApi.Messages.DeletePermanentlyResult.Parser.ParseFrom(messageBytes);
                    break;
                // The remove and restore replies decode to MoveToTrashResult and
                // MoveFromTrashResult, class names that differ from the topic names. Look up a
                // reply class by its case rather than guessing it from the topic name.
                case TopicType.RemoveChildren:
                    _message = Zenlavo.AsyncApi.Messages.RemoveChildren.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RemoveChildrenResult:
                    _message = Zenlavo.AsyncApi.Messages.MoveToTrashResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RestoreChildren:
                    _message = Zenlavo.AsyncApi.Messages.RestoreChildren.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RestoreChildrenResult:
                    _message = Zenlavo.AsyncApi.Messages.MoveFromTrashResult.Parser.ParseFrom(messageBytes);
                    break;
                // CopyResult also decodes the Copied topic further down, while CopyBetweenTresors
                // has its own request and result classes.
                case TopicType.Copy:
                    _message = Zenlavo.AsyncApi.Messages.Copy.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CopyResult:
                    _message = Zenlavo.AsyncApi.Messages.CopyResult.Parser.ParseFrom(messageBytes);
                    break;
                // MoveBetweenTresors further down has its own pair of classes, separate from Move.
                case TopicType.Move:
                    _message = Zenlavo.AsyncApi.Messages.Move.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.MoveResult:
                    _message = Zenlavo.AsyncApi.Messages.MoveResult.Parser.ParseFrom(messageBytes);
                    break;
                // WatchDirectory is the request class for four topics: starting and stopping a
                // directory watch, UnwatchDirectory and WatchDirectoryRequest. The start-side
                // replies decode to WatchDirectoryResult and the stop-side replies to
                // UnwatchDirectoryResult.
                case TopicType.StartWatchingDirectory:
                    _message = Zenlavo.AsyncApi.Messages.WatchDirectory.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartWatchingDirectoryResult:
                    _message = Zenlavo.AsyncApi.Messages.WatchDirectoryResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopWatchingDirectory:
                    _message = Zenlavo.AsyncApi.Messages.WatchDirectory.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopWatchingDirectoryResult:
                    _message = Zenlavo.AsyncApi.Messages.UnwatchDirectoryResult.Parser.ParseFrom(messageBytes);
                    break;
                // DirectoryChildrenChange is decoded for this topic and for DiskPathChildrenChange
                // further down.
                case TopicType.DirectoryChildrenChange:
                    _message = Zenlavo.AsyncApi.Messages.DirectoryChildrenChange.Parser.ParseFrom(messageBytes);
                    break;
                // RelPathWithTrash is the request class for the thumbnail, file version and path
                // info topics, both here and in their FileSystem-prefixed and Watch or Unwatch
                // variants further down.
                case TopicType.GetThumbnail:
                    _message = Zenlavo.AsyncApi.Messages.RelPathWithTrash.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetThumbnailResult:
                    _message = Zenlavo.AsyncApi.Messages.GetThumbnailResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetFileVersions:
                    _message = Zenlavo.AsyncApi.Messages.RelPathWithTrash.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetFileVersionsResult:
                    _message = Zenlavo.AsyncApi.Messages.GetFileVersionsResult.Parser.ParseFrom(messageBytes);
                    break;
                // Starting and stopping a file version watch both send RelPathWithTrash, and the
                // replies are WatchFileVersionsResult and UnwatchFileVersionsResult.
                // WatchFileVersionsRequest and UnwatchFileVersions further down reuse those same
                // classes.
                case TopicType.StartWatchingFileVersions:
                    _message = Zenlavo.AsyncApi.Messages.RelPathWithTrash.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartWatchingFileVersionsResult:
                    _message = Zenlavo.AsyncApi.Messages.WatchFileVersionsResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopWatchingFileVersions:
                    _message = Zenlavo.AsyncApi.Messages.RelPathWithTrash.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopWatchingFileVersionsResult:
                    _message = Zenlavo.AsyncApi.Messages.UnwatchFileVersionsResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.FileVersionsChange:
                    _message = Zenlavo.AsyncApi.Messages.FileVersionsChange.Parser.ParseFrom(messageBytes);
                    break;
                // Member list watching carries Empty in the requests and EmptyResult in the
                // replies; the member data arrives as TresorMemberState under the change and state
                // topics.
                case TopicType.StartWatchingTresorMemberList:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartWatchingTresorMemberListResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // TresorMemberState is decoded for TresorMemberChange, TresorMemberState and
                // TresorMemberAdded, while TresorMemberRemoved decodes to Empty.
                case TopicType.TresorMemberChange:
                    _message = Zenlavo.AsyncApi.Messages.TresorMemberState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartWatchingTresorMember:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopWatchingTresorMember:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopWatchingTresorMemberResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ChangeTresorMemberPermission:
                    _message = Zenlavo.AsyncApi.Messages.ChangeTresorMemberPermission.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ChangeTresorMemberPermissionResult:
                    _message = Zenlavo.AsyncApi.Messages.ChangeTresorMemberPermissionResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.TresorMemberState:
                    _message = Zenlavo.AsyncApi.Messages.TresorMemberState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopWatchingTresorMemberList:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopWatchingTresorMemberListResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // LiveLinkState serves this topic, LiveLinkStateChange and LiveLinkAdded, while
                // LiveLinkRemoved decodes to Empty.
                case TopicType.LiveLinkState:
                    _message = Zenlavo.AsyncApi.Messages.LiveLinkState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartWatchingLiveLinks:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopWatchingLiveLinks:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopWatchingLiveLinksResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.LiveLinkStateChange:
                    _message = Zenlavo.AsyncApi.Messages.LiveLinkState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreateLiveLink:
                    _message = Zenlavo.AsyncApi.Messages.CreateLiveLink.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreateLiveLinkResult:
                    _message = Zenlavo.AsyncApi.Messages.CreateLiveLinkResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ModifyLiveLink:
                    _message = Zenlavo.AsyncApi.Messages.ModifyLiveLink.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ModifyLiveLinkResult:
                    _message = Zenlavo.AsyncApi.Messages.ModifyLiveLinkResult.Parser.ParseFrom(messageBytes);
                    break;
                // Removal sends Empty and replies EmptyResult, unlike creation and modification
                // above, which have their own classes.
                case TopicType.RemoveLiveLink:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RemoveLiveLinkResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // ActivityGroup is decoded for many activity topics: this one, NewActivities,
                // ActivityData, NewUserActivities, the ActivityGroup topic family and the
                // RecentActivity added and update topics. Its runtime type alone never identifies
                // the topic.
                case TopicType.ActionGroupState:
                    _message = Zenlavo.AsyncApi.Messages.ActivityGroup.Parser.ParseFrom(messageBytes);
                    break;
                // The stop case comes before the start case here. Case order has no effect on
                // which case runs, because the switch dispatches by value.
                case TopicType.StopMonitoringTresorActivity:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartMonitoringTresorActivity:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartMonitoringTresorActivityResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.NewActivities:
                    _message = Zenlavo.AsyncApi.Messages.ActivityGroup.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ActivityData:
                    _message = Zenlavo.AsyncApi.Messages.ActivityGroup.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RemoveUserFile:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RemoveUserFileResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopMonitoringUserActivity:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartMonitoringUserActivity:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartMonitoringUserActivityResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.NewUserActivities:
                    _message = Zenlavo.AsyncApi.Messages.ActivityGroup.Parser.ParseFrom(messageBytes);
                    break;
                // Domain member list monitoring carries Empty and replies EmptyResult, while
                // member data arrives as DomainMemberState.
                case TopicType.StartMonitoringDomainMemberList:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartMonitoringDomainMemberListResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // CreateDomainGroupResult also decodes the CreateDomainGroupResponse topic.
                case TopicType.CreateDomainGroup:
                    _message = Zenlavo.AsyncApi.Messages.CreateDomainGroup.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreateDomainGroupResult:
                    _message = Zenlavo.AsyncApi.Messages.CreateDomainGroupResult.Parser.ParseFrom(messageBytes);
                    break;
                // DomainMemberState is decoded for this topic, DomainMemberStateChange and the
                // DomainMember added, changed and update topics.
                case TopicType.DomainMemberState:
                    _message = Zenlavo.AsyncApi.Messages.DomainMemberState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartWatchingDomainMembers:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopWatchingDomainMembers:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopWatchingDomainMembersResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DomainMemberStateChange:
                    _message = Zenlavo.AsyncApi.Messages.DomainMemberState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopMonitoringDomainMemberList:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopMonitoringDomainMemberListResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartMonitoringDomainMember:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartMonitoringDomainMemberResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopMonitoringDomainMember:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopMonitoringDomainMemberResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // A domain member's password change has its own class pair, while disabling and
                // enabling below carry only Empty and EmptyResult.
                case TopicType.ChangeDomainMemberPassword:
                    _message = Zenlavo.AsyncApi.Messages.ChangeDomainMemberPassword.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ChangeDomainMemberPasswordResult:
                    _message = Zenlavo.AsyncApi.Messages.ChangeDomainMemberPasswordResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DisableDomainMember:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DisableDomainMemberResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.EnableDomainMember:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.EnableDomainMemberResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DomainGroupMemberState:
                    _message = Zenlavo.AsyncApi.Messages.DomainGroupState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopMonitoringDomainGroupList:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartMonitoringDomainGroup:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartMonitoringDomainGroupResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // DomainGroupState is decoded here and for the DomainGroup added, changed and
                // update topics further down.
                case TopicType.DomainGroupState:
                    _message = Zenlavo.AsyncApi.Messages.DomainGroupState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.InviteDomainMembers:
                    _message = Zenlavo.AsyncApi.Messages.InviteDomainMembers.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.InviteDomainMembersResult:
                    _message = Zenlavo.AsyncApi.Messages.InviteDomainMembersResult.Parser.ParseFrom(messageBytes);
                    break;
                // DomainDeviceState is decoded for this change topic, the DomainDeviceState topic
                // and the DomainDevice added, changed and update topics.
                case TopicType.DomainDeviceStateChange:
                    _message = Zenlavo.AsyncApi.Messages.DomainDeviceState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartMonitoringDomainDevice:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopMonitoringDomainDevice:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopMonitoringDomainDeviceResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DomainDeviceState:
                    _message = Zenlavo.AsyncApi.Messages.DomainDeviceState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RevokeDomainDevice:
                    _message = Zenlavo.AsyncApi.Messages.RevokeDomainDevice.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RevokeDomainDeviceResult:
                    _message = Zenlavo.AsyncApi.Messages.RevokeDomainDeviceResult.Parser.ParseFrom(messageBytes);
                    break;
                // OnLog shares the Log class with OnApiLog and the Log topic.
                case TopicType.OnLog:
                    _message = Zenlavo.AsyncApi.Messages.Log.Parser.ParseFrom(messageBytes);
                    break;
                // Creating, checking and removing local directories all carry an FSPath, and each
                // operation has its own reply class.
                case TopicType.CreateLocalDirectory:
                    _message = Zenlavo.AsyncApi.Messages.FSPath.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreateLocalDirectoryResult:
                    _message = Zenlavo.AsyncApi.Messages.CreateLocalDirectoryResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CheckLocalDirectory:
                    _message = Zenlavo.AsyncApi.Messages.FSPath.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CheckLocalDirectoryResult:
                    _message = Zenlavo.AsyncApi.Messages.CheckLocalDirectoryResult.Parser.ParseFrom(messageBytes);
                    break;
                // Local file creation has its own request class, unlike local directory creation
                // above. CreateLocalFileFromContent further down uses yet another class, while
                // CreateLocalLockedFile sends an FSPath.
                case TopicType.CreateLocalFile:
                    _message = Zenlavo.AsyncApi.Messages.CreateLocalFile.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreateLocalFileResult:
                    _message = Zenlavo.AsyncApi.Messages.CreateLocalFileResult.Parser.ParseFrom(messageBytes);
                    break;
                // Checking a local file uses the CheckLocalFile class, whereas checking a
                // directory uses FSPath.
                case TopicType.CheckLocalFile:
                    _message = Zenlavo.AsyncApi.Messages.CheckLocalFile.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CheckLocalFileResult:
                    _message = Zenlavo.AsyncApi.Messages.CheckLocalFileResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RemoveLocalDirectory:
                    _message = Zenlavo.AsyncApi.Messages.FSPath.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RemoveLocalDirectoryResult:
                    _message = Zenlavo.AsyncApi.Messages.RemoveLocalDirectoryResult.Parser.ParseFrom(messageBytes);
                    break;
                // Removing a local file carries an FSPath, as removing a directory does, but the
                // two replies have different classes.
                case TopicType.RemoveLocalFile:
                    _message = Zenlavo.AsyncApi.Messages.FSPath.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RemoveLocalFileResult:
                    _message = Zenlavo.AsyncApi.Messages.RemoveLocalFileResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopMonitoringTresorMemberList:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopMonitoringTresorMemberListResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // UploadFileDirectlyResult also decodes UploadFileDirectlyResponse further down.
                case TopicType.UploadFileDirectly:
                    _message = Zenlavo.AsyncApi.Messages.UploadFileDirectly.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.UploadFileDirectlyResult:
                    _message = Zenlavo.AsyncApi.Messages.UploadFileDirectlyResult.Parser.ParseFrom(messageBytes);
                    break;
                // Adding and removing a temporary watch item both send
                // TemporaryDirectoryWatchItem; only the reply classes differ.
                case TopicType.AddTemporaryDirectoryWatchItem:
                    _message = Zenlavo.AsyncApi.Messages.TemporaryDirectoryWatchItem.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.AddTemporaryDirectoryWatchItemResult:
                    _message = Zenlavo.AsyncApi.Messages.AddTemporaryDirectoryWatchItemResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RemoveTemporaryDirectoryWatchItem:
                    _message = Zenlavo.AsyncApi.Messages.TemporaryDirectoryWatchItem.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RemoveTemporaryDirectoryWatchItemResult:
                    _message = Zenlavo.AsyncApi.Messages.RemoveTemporaryDirectoryWatchItemResult.Parser.ParseFrom(messageBytes);
                    break;
                // InitLiveLinkFromLocal has its own request class, whereas InitLiveLinkFromCloud
                // above carries a RelPath.
                case TopicType.InitLiveLinkFromLocal:
                    _message = Zenlavo.AsyncApi.Messages.InitLiveLinkFromLocal.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.InitLiveLinkFromLocalResult:
                    _message = Zenlavo.AsyncApi.Messages.InitLiveLinkFromLocalResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.LogoutAndRemoveUser:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.LogoutAndRemoveUserResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartMonitoringTransferGroupList:
                    _message = Zenlavo.AsyncApi.Messages.TransferGroupState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopMonitoringTransferGroupList:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopMonitoringTransferGroupListResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // TransferGroupState is decoded for this list topic and for TransferGroupAdded,
                // TransferGroupState and TransferGroupStateUpdate further down.
                case TopicType.TransferGroupStateList:
                    _message = Zenlavo.AsyncApi.Messages.TransferGroupState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartMonitoringTransferGroup:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopMonitoringTransferGroup:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopMonitoringTransferGroupResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // TransferState is decoded for the directory state topic, TransferStateChange,
                // TransferAdded, TransferState and TransferStateUpdate.
                case TopicType.TransferDirectoryState:
                    _message = Zenlavo.AsyncApi.Messages.TransferState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartMonitoringTransferDirectory:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopMonitoringTransferDirectory:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopMonitoringTransferDirectoryResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.TransferStateChange:
                    _message = Zenlavo.AsyncApi.Messages.TransferState.Parser.ParseFrom(messageBytes);
                    break;
                // SendABTestEventResult also decodes SendABTestEventResponse further down.
                case TopicType.SendABTestEvent:
                    _message = Zenlavo.AsyncApi.Messages.SendABTestEvent.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SendABTestEventResult:
                    _message = Zenlavo.AsyncApi.Messages.SendABTestEventResult.Parser.ParseFrom(messageBytes);
                    break;
                // GetRelPathInfo and FileSystemGetRelPathInfo decode their requests and replies to
                // the same RelPathWithTrash and GetRelPathInfoResult classes.
                case TopicType.GetRelPathInfo:
                    _message = Zenlavo.AsyncApi.Messages.RelPathWithTrash.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetRelPathInfoResult:
                    _message = Zenlavo.AsyncApi.Messages.GetRelPathInfoResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RequestAuth:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RequestAuthResult:
                    _message = Zenlavo.AsyncApi.Messages.SetupTOTPResult.Parser.ParseFrom(messageBytes);
                    break;
                // GetDrmOffice2016TokenResult also decodes the GetDrmOffice2016TokenResponse
                // topic.
                case TopicType.GetDrmOffice2016Token:
                    _message = Zenlavo.AsyncApi.Messages.GetDrmOffice2016Token.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetDrmOffice2016TokenResult:
                    _message = Zenlavo.AsyncApi.Messages.GetDrmOffice2016TokenResult.Parser.ParseFrom(messageBytes);
                    break;
                // Credential and API key requests carry Empty; what they return is in the reply
                // classes on the cases right after each request.
                case TopicType.GetDrmCredentials:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetDrmCredentialsResult:
                    _message = Zenlavo.AsyncApi.Messages.GetDrmCredentialsResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetApiKey:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetApiKeyResult:
                    _message = Zenlavo.AsyncApi.Messages.GetApiKeyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetPauseSync:
                    _message = Zenlavo.AsyncApi.Messages.SetPauseSync.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetPauseSyncResult:
                    _message = Zenlavo.AsyncApi.Messages.SetPauseSyncResult.Parser.ParseFrom(messageBytes);
                    break;
                // ValidateFileSystemPathResult is the reply class for this topic and for
                // ValidateFileSystemPath further down, and both requests send FSPath.
                case TopicType.ValidateLocalPath:
                    _message = Zenlavo.AsyncApi.Messages.FSPath.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ValidateLocalPathResult:
                    _message = Zenlavo.AsyncApi.Messages.ValidateFileSystemPathResult.Parser.ParseFrom(messageBytes);
                    break;
                // RecentChangeState is decoded for this topic, RecentChange,
                // RecentChangeListChange, RecentChangeAdded, RecentChangeState and
                // RecentChangeStateUpdate, while RecentChangeRemoved decodes to Empty.
                case TopicType.CreateRecentChange:
                    _message = Zenlavo.AsyncApi.Messages.RecentChangeState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RecentChange:
                    _message = Zenlavo.AsyncApi.Messages.RecentChangeState.Parser.ParseFrom(messageBytes);
                    break;
                // Stopping the recent change watch carries Empty and gets EmptyResult back.
                case TopicType.StopWatchingRecentChanges:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopWatchingRecentChangesResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RecentChangeListChange:
                    _message = Zenlavo.AsyncApi.Messages.RecentChangeState.Parser.ParseFrom(messageBytes);
                    break;
                // Each download-from-URL or download-to-memory request has its own class, while
                // the two cancellation topics further down send only Empty.
                case TopicType.DownloadFileFromUrl:
                    _message = Zenlavo.AsyncApi.Messages.DownloadFileFromUrl.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DownloadFileFromUrlResult:
                    _message = Zenlavo.AsyncApi.Messages.DownloadFileFromUrlResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetTemporaryDirectory:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetTemporaryDirectoryResult:
                    _message = Zenlavo.AsyncApi.Messages.GetTemporaryDirectoryResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DownloadFileToMemory:
                    _message = Zenlavo.AsyncApi.Messages.DownloadFileToMemory.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DownloadFileToMemoryResult:
                    _message = Zenlavo.AsyncApi.Messages.DownloadFileToMemoryResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CancelDownloadFileToMemory:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CancelDownloadFileToMemoryResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CancelSyncDownload:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CancelSyncDownloadResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // GetRelPathInfoFromCacheResult is also decoded for
                // FileSystemGetRelPathInfoFromCacheResult, whose request likewise sends
                // RelPathWithTrash.
                case TopicType.GetRelPathPlaceholderInfoFromCache:
                    _message = Zenlavo.AsyncApi.Messages.RelPathWithTrash.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetRelPathPlaceholderInfoFromCacheResult:
                    _message = Zenlavo.AsyncApi.Messages.GetRelPathInfoFromCacheResult.Parser.ParseFrom(messageBytes);
                    break;
                // The refresh rate request has its own RefreshRate class.
                case TopicType.SetRefreshRate:
                    _message = Zenlavo.AsyncApi.Messages.RefreshRate.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetRefreshRateResult:
                    _message = Zenlavo.AsyncApi.Messages.SetRefreshRateResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreateSpecialDirectoryChild:
                    _message = Zenlavo.AsyncApi.Messages.CreateSpecialDirectoryChild.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreateSpecialDirectoryChildResult:
                    _message = Zenlavo.AsyncApi.Messages.CreateHalfDeletedDirectoryChildResult.Parser.ParseFrom(messageBytes);
                    break;
                // CreateSpecialDirectoryChild is the request class for three topics:
                // CreateSpecialDirectoryChild, this one and CreateHalfDeletedDirectoryChild.
                case TopicType.CreateHalfUploadedDirectoryChild:
                    _message = Zenlavo.AsyncApi.Messages.CreateSpecialDirectoryChild.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreateHalfUploadedDirectoryChildResult:
                    _message = Zenlavo.AsyncApi.Messages.CreateHalfUploadedDirectoryChildResult.Parser.ParseFrom(messageBytes);
                    break;
                // Emptying the trash sends Empty but replies with its own EmptyTrashResult class,
                // not the shared EmptyResult.
                case TopicType.EmptyTrash:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.EmptyTrashResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyTrashResult.Parser.ParseFrom(messageBytes);
                    break;
                // ZenlavoConfig is the payload for this topic and for DaemonReinit further down.
                case TopicType.CreateIsolatedUserspace:
                    _message = Zenlavo.AsyncApi.Messages.ZenlavoConfig.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.TestServerRestartResult:
                    _message = Zenlavo.AsyncApi.Messages.TestServerRestartResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.TestServerCreateUserWithoutAuthentication:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.TestServerGenerateQueryIdResult:
                    _message = Zenlavo.AsyncApi.Messages.TestServerGenerateQueryIdResult.Parser.ParseFrom(messageBytes);
                    break;
                // Watching the login status sends Empty, and the status itself arrives as
                // GetLoginStatusResult. GetLoginStatus and StopWatchingLoginStatus each have their
                // own cases.
                case TopicType.WatchLoginStatus:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetLoginStatusResult:
                    _message = Zenlavo.AsyncApi.Messages.GetLoginStatusResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DownloadTresor:
                    _message = Zenlavo.AsyncApi.Messages.DownloadTresor.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DownloadTresorResult:
                    _message = Zenlavo.AsyncApi.Messages.DownloadTresorResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopWatchingLoginStatus:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopWatchingLoginStatusResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // AddUsersToGroup and AddUsersToGroupResult also decode the AddUsersToGroup topic
                // pair in the alphabetical part of the switch.
                case TopicType.AddUsersToDirectoryGroup:
                    _message = Zenlavo.AsyncApi.Messages.AddUsersToGroup.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.AddUsersToDirectoryGroupResult:
                    _message = Zenlavo.AsyncApi.Messages.AddUsersToGroupResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetFileCollisionRenameName:
                    _message = Zenlavo.AsyncApi.Messages.GetFileCollisionRenameName.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetFileCollisionRenameNameResult:
                    _message = Zenlavo.AsyncApi.Messages.GetFileCollisionRenameNameResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RequestEmailConfirmation:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RequestEmailConfirmationResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // Listing local directory children sends an FSPath, while GetDirectoryChildren
                // above sends its own GetDirectoryChildren class.
                case TopicType.GetLocalDirectoryChildren:
                    _message = Zenlavo.AsyncApi.Messages.FSPath.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetLocalDirectoryChildrenResult:
                    _message = Zenlavo.AsyncApi.Messages.GetLocalDirectoryChildrenResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CheckFileSystemStructure:
                    _message = Zenlavo.AsyncApi.Messages.FileSystemStructure.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CheckFileSystemStructureResult:
                    _message = Zenlavo.AsyncApi.Messages.CheckFileSystemStructureResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ChangeTestUserSubscription:
                    _message = Zenlavo.AsyncApi.Messages.ChangeTestUserSubscription.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ChangeTestUserSubscriptionResult:
                    _message = Zenlavo.AsyncApi.Messages.ChangeTestUserSubscriptionResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetTestUserSyncPolicy:
                    _message = Zenlavo.AsyncApi.Messages.SetTestUserSyncPolicy.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetTestUserSyncPolicyResult:
                    _message = Zenlavo.AsyncApi.Messages.SetTestUserSyncPolicyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetLogDump:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.TestGetPlatformResult:
                    _message = Zenlavo.AsyncApi.Messages.TestGetPlatformResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.TestRelaunchApp:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.TestRelaunchAppResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // PathElement is the request class for this suggestion, ValidateLocalPathElement,
                // SuggestValidPathElement, SuggestValidWindowsFSPathElement and
                // ValidatePathElement. Each of those five topics has its own reply class.
                case TopicType.GetLocallyInvalidPathElementFixSuggestion:
                    _message = Zenlavo.AsyncApi.Messages.PathElement.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetLocallyInvalidPathElementFixSuggestionResult:
                    _message = Zenlavo.AsyncApi.Messages.GetLocallyInvalidPathElementFixSuggestionResult.Parser.ParseFrom(messageBytes);
                    break;
                // The TOTP calculation sends TOTPSettings and receives
                // CalculateTOTPPasswordResult.
                case TopicType.CalculateTOTPPassword:
                    _message = Zenlavo.AsyncApi.Messages.TOTPSettings.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CalculateTOTPPasswordResult:
                    _message = Zenlavo.AsyncApi.Messages.CalculateTOTPPasswordResult.Parser.ParseFrom(messageBytes);
                    break;
                // Creating a local file from content uses its own request class, distinct from
                // CreateLocalFile.
                case TopicType.CreateLocalFileFromContent:
                    _message = Zenlavo.AsyncApi.Messages.CreateLocalFileFromContent.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreateLocalFileFromContentResult:
                    _message = Zenlavo.AsyncApi.Messages.CreateLocalFileFromContentResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ValidateLocalPathElement:
                    _message = Zenlavo.AsyncApi.Messages.PathElement.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ValidateLocalPathElementResult:
                    _message = Zenlavo.AsyncApi.Messages.ValidateLocalPathElementResult.Parser.ParseFrom(messageBytes);
                    break;
                // Two-factor key retrieval, setting two-factor and phone verification each have a
                // request class and a reply class of their own.
                case TopicType.GetTwoFactorKey:
                    _message = Zenlavo.AsyncApi.Messages.GetTwoFactorKey.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetTwoFactorKeyResult:
                    _message = Zenlavo.AsyncApi.Messages.GetTwoFactorKeyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetTwoFactor:
                    _message = Zenlavo.AsyncApi.Messages.SetTwoFactor.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetTwoFactorResult:
                    _message = Zenlavo.AsyncApi.Messages.SetTwoFactorResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetupAndVerifyPhoneNumber:
                    _message = Zenlavo.AsyncApi.Messages.SetupAndVerifyPhoneNumber.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetupAndVerifyPhoneNumberResult:
                    _message = Zenlavo.AsyncApi.Messages.SetupAndVerifyPhoneNumberResult.Parser.ParseFrom(messageBytes);
                    break;
                // WatchLiveLinkAccessLog and WatchLiveLinkAccessLogResult are also the classes for
                // WatchLiveLinkAccessLogRequest and WatchLiveLinkAccessLogResult further down.
                // Stopping sends Empty, as UnwatchLiveLinkAccessLog does.
                case TopicType.StartWatchingLiveLinkAccessLogList:
                    _message = Zenlavo.AsyncApi.Messages.WatchLiveLinkAccessLog.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StartWatchingLiveLinkAccessLogListResult:
                    _message = Zenlavo.AsyncApi.Messages.WatchLiveLinkAccessLogResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopWatchingLiveLinkAccessLogList:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopWatchingLiveLinkAccessLogListResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // LiveLinkAccessLogChange also decodes the LiveLinkAccessLogChange topic further
                // down.
                case TopicType.LiveLinkAccessLogListChange:
                    _message = Zenlavo.AsyncApi.Messages.LiveLinkAccessLogChange.Parser.ParseFrom(messageBytes);
                    break;
                // DownloadLiveLinkAccessLogs is the request for this topic and for the
                // DownloadLiveLinkAccessLogs topic. DownloadLiveLinkAccessLogsResult is decoded
                // for three replies: this one, DownloadLiveLinkAccessLogsResponse and
                // DownloadLiveLinkAccessLogsResult.
                case TopicType.DownloadLiveLinkAccessLogList:
                    _message = Zenlavo.AsyncApi.Messages.DownloadLiveLinkAccessLogs.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DownloadLiveLinkAccessLogListResult:
                    _message = Zenlavo.AsyncApi.Messages.DownloadLiveLinkAccessLogsResult.Parser.ParseFrom(messageBytes);
                    break;
                // From here on the cases run largely in alphabetical order of topic name, which
                // makes a topic easier to find; the order has no effect on dispatch.
                case TopicType.AcceptFileRequestLinkFiles:
                    _message = Zenlavo.AsyncApi.Messages.AcceptFileRequestLinkFiles.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.AcceptFileRequestLinkFilesResult:
                    _message = Zenlavo.AsyncApi.Messages.AcceptFileRequestLinkFilesResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.AcceptInvitation:
                    _message = Zenlavo.AsyncApi.Messages.AcceptInvitation.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.AcceptInvitationResult:
                    _message = Zenlavo.AsyncApi.Messages.AcceptInvitationResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.AckTresorTransferResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ActivateUserSso:
                    _message = Zenlavo.AsyncApi.Messages.ActivateUserSso.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ActivateUserSsoResult:
                    _message = Zenlavo.AsyncApi.Messages.ActivateUserSsoResult.Parser.ParseFrom(messageBytes);
                    break;
                // ActiveNotificationState is decoded for both the changed and the update topic.
                case TopicType.ActiveNotificationStateChanged:
                    _message = Zenlavo.AsyncApi.Messages.ActiveNotificationState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ActiveNotificationStateUpdate:
                    _message = Zenlavo.AsyncApi.Messages.ActiveNotificationState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ActivityGroup:
                    _message = Zenlavo.AsyncApi.Messages.ActivityGroup.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ActivityGroupAdded:
                    _message = Zenlavo.AsyncApi.Messages.ActivityGroup.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ActivityGroupChanged:
                    _message = Zenlavo.AsyncApi.Messages.ActivityGroup.Parser.ParseFrom(messageBytes);
                    break;
                // Removal topics in this part of the switch decode to Empty, while the matching
                // added, changed and update topics decode to a state class. A handler that covers
                // both has to branch on Topic.Type before casting Message to the state class, or
                // the cast fails for removals.
                case TopicType.ActivityGroupRemoved:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ActivityGroupStateUpdate:
                    _message = Zenlavo.AsyncApi.Messages.ActivityGroup.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ActivityGroupUpdate:
                    _message = Zenlavo.AsyncApi.Messages.ActivityGroup.Parser.ParseFrom(messageBytes);
                    break;
                // Adding a domain user to a tresor has its own class pair, separate from the
                // InviteTresorMembers classes.
                case TopicType.AddDomainUserToTresor:
                    _message = Zenlavo.AsyncApi.Messages.AddDomainUserToTresor.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.AddDomainUserToTresorResult:
                    _message = Zenlavo.AsyncApi.Messages.AddDomainUserToTresorResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.AddUsersToGroup:
                    _message = Zenlavo.AsyncApi.Messages.AddUsersToGroup.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.AddUsersToGroupResult:
                    _message = Zenlavo.AsyncApi.Messages.AddUsersToGroupResult.Parser.ParseFrom(messageBytes);
                    break;
                // Sends Empty, and its reply decodes to GetSetupTwoFactorUrlResult, the same class
                // as the GetSetupTwoFactorUrlResult topic.
                case TopicType.AuthGetSetupTwoFactorUrl:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.AuthGetSetupTwoFactorUrlResult:
                    _message = Zenlavo.AsyncApi.Messages.GetSetupTwoFactorUrlResult.Parser.ParseFrom(messageBytes);
                    break;
                // AutoLogin sends Empty, and its reply class AutoLoginResult is shared with the
                // CreateUserspaceAutoLoginResult topic.
                case TopicType.AutoLogin:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.AutoLoginResult:
                    _message = Zenlavo.AsyncApi.Messages.AutoLoginResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CanSetEmailWhitelist:
                    _message = Zenlavo.AsyncApi.Messages.CanSetEmailWhitelist.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CanSetEmailWhitelistResult:
                    _message = Zenlavo.AsyncApi.Messages.CanSetEmailWhitelistResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CancelTestUserSubscriptionResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ChangeDomainAdminResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // Path equality checks send a pair class: FSPathPair for local paths here and
                // RelPathPair for relative paths below.
                case TopicType.CheckFSPathsEqual:
                    _message = Zenlavo.AsyncApi.Messages.FSPathPair.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CheckFSPathsEqualResult:
                    _message = Zenlavo.AsyncApi.Messages.CheckFSPathsEqualResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CheckNetworkStatus:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CheckNetworkStatusResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // CheckPolicies sends Empty; PoliciesChecked further down decodes to EmptyResult.
                case TopicType.CheckPolicies:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CheckRelPathsEqual:
                    _message = Zenlavo.AsyncApi.Messages.RelPathPair.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CheckRelPathsEqualResult:
                    _message = Zenlavo.AsyncApi.Messages.CheckRelPathsEqualResult.Parser.ParseFrom(messageBytes);
                    break;
                // ClearUnseenRecentsCount sends Empty, and UnseenRecentsCountCleared near the end
                // decodes to EmptyResult.
                case TopicType.ClearUnseenRecentsCount:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CompleteGamificationStep:
                    _message = Zenlavo.AsyncApi.Messages.CompleteGamificationStep.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CompleteGamificationStepResult:
                    _message = Zenlavo.AsyncApi.Messages.CompleteGamificationStepResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ContactAdded:
                    _message = Zenlavo.AsyncApi.Messages.ContactState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ContactChanged:
                    _message = Zenlavo.AsyncApi.Messages.ContactState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ContactRemoved:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ContactStateUpdate:
                    _message = Zenlavo.AsyncApi.Messages.ContactState.Parser.ParseFrom(messageBytes);
                    break;
                // Past-tense topics here, such as Copied, CopiedBetweenTresors and the Created...
                // topics, decode to the result class named after the matching Copy or Create
                // request.
                case TopicType.Copied:
                    _message = Zenlavo.AsyncApi.Messages.CopyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CopiedBetweenTresors:
                    _message = Zenlavo.AsyncApi.Messages.CopyBetweenTresorsResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CopyBetweenTresors:
                    _message = Zenlavo.AsyncApi.Messages.CopyBetweenTresors.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CrashMe:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CrashMeResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // The reply to this request decodes under CreatedDataRoomDeepLink, as
                // CreateDataRoomDeepLinkResult.
                case TopicType.CreateDataRoomDeepLink:
                    _message = Zenlavo.AsyncApi.Messages.CreateDataRoomDeepLink.Parser.ParseFrom(messageBytes);
                    break;
                // CreateDirectoryHierarchyResult is decoded under CreatedDirectoryHierarchy
                // further down.
                case TopicType.CreateDirectoryHierarchy:
                    _message = Zenlavo.AsyncApi.Messages.CreateDirectoryHierarchy.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreateDirectoryWithCollisionHandling:
                    _message = Zenlavo.AsyncApi.Messages.CreateDirectory.Parser.ParseFrom(messageBytes);
                    break;
                // Decodes to CreateDomainGroupResult, the same class as the
                // CreateDomainGroupResult topic.
                case TopicType.CreateDomainGroupResponse:
                    _message = Zenlavo.AsyncApi.Messages.CreateDomainGroupResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreateEncryptedEmail:
                    _message = Zenlavo.AsyncApi.Messages.CreateEncryptedEmail.Parser.ParseFrom(messageBytes);
                    break;
                // The reply request sends CreateEncryptedEmailInner, and its reply arrives under
                // CreatedEncryptedEmailReply as CreateEncryptedEmailReplyResult.
                case TopicType.CreateEncryptedEmailReply:
                    _message = Zenlavo.AsyncApi.Messages.CreateEncryptedEmailInner.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreateFileRequestLink:
                    _message = Zenlavo.AsyncApi.Messages.CreateFileRequestLink.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreateFileRequestLinkResult:
                    _message = Zenlavo.AsyncApi.Messages.CreateFileRequestLinkResult.Parser.ParseFrom(messageBytes);
                    break;
                // Sends a Url, as CreateLiveLinkBrowser below does.
                case TopicType.CreateFileRequestLinkUploader:
                    _message = Zenlavo.AsyncApi.Messages.Url.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreateFileRequestLinkUploaderResult:
                    _message = Zenlavo.AsyncApi.Messages.CreateFileRequestLinkUploaderResult.Parser.ParseFrom(messageBytes);
                    break;
                // Shares the CreateSpecialDirectoryChild request class with the half-uploaded
                // variant.
                case TopicType.CreateHalfDeletedDirectoryChild:
                    _message = Zenlavo.AsyncApi.Messages.CreateSpecialDirectoryChild.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreateHalfDeletedDirectoryChildResult:
                    _message = Zenlavo.AsyncApi.Messages.CreateHalfDeletedDirectoryChildResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreateLiveLinkBrowser:
                    _message = Zenlavo.AsyncApi.Messages.Url.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreateLiveLinkBrowserResult:
                    _message = Zenlavo.AsyncApi.Messages.CreateLiveLinkBrowserResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreateLocalLockedFile:
                    _message = Zenlavo.AsyncApi.Messages.FSPath.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreateLocalLockedFileResult:
                    _message = Zenlavo.AsyncApi.Messages.CreateLocalLockedFileResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreateUserspaceResult:
                    _message = Zenlavo.AsyncApi.Messages.CreateUserspaceResult.Parser.ParseFrom(messageBytes);
                    break;
                // Sends a RelPath and receives CreateZenlavoPathResult.
                case TopicType.CreateZenlavoPath:
                    _message = Zenlavo.AsyncApi.Messages.RelPath.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreateZenlavoPathResult:
                    _message = Zenlavo.AsyncApi.Messages.CreateZenlavoPathResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreatedDataRoomDeepLink:
                    _message = Zenlavo.AsyncApi.Messages.CreateDataRoomDeepLinkResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreatedDirectory:
                    _message = Zenlavo.AsyncApi.Messages.CreateDirectoryResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreatedDirectoryHierarchy:
                    _message = Zenlavo.AsyncApi.Messages.CreateDirectoryHierarchyResult.Parser.ParseFrom(messageBytes);
                    break;
                // CreateDirectoryWithCollisionHandlingResult is decoded only here.
                case TopicType.CreatedDirectoryWithCollisionHandling:
                    _message = Zenlavo.AsyncApi.Messages.CreateDirectoryWithCollisionHandlingResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreatedEncryptedEmail:
                    _message = Zenlavo.AsyncApi.Messages.CreateEncryptedEmailResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.CreatedEncryptedEmailReply:
                    _message = Zenlavo.AsyncApi.Messages.CreateEncryptedEmailReplyResult.Parser.ParseFrom(messageBytes);
                    break;
                // Among the daemon topics, postpone-restart and shutdown carry Empty and
                // EmptyResult, while init, reinit, restart-required and test-restart have classes
                // of their own.
                case TopicType.DaemonInitConnection:
                    _message = Zenlavo.AsyncApi.Messages.DaemonInitConnection.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DaemonInitConnectionResult:
                    _message = Zenlavo.AsyncApi.Messages.DaemonInitConnectionResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DaemonPostponeRestart:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DaemonPostponeRestartResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // Reinit sends the same ZenlavoConfig class as CreateIsolatedUserspace.
                case TopicType.DaemonReinit:
                    _message = Zenlavo.AsyncApi.Messages.ZenlavoConfig.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DaemonReinitResult:
                    _message = Zenlavo.AsyncApi.Messages.DaemonReinitResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DaemonRestartRequired:
                    _message = Zenlavo.AsyncApi.Messages.DaemonRestartRequired.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DaemonShutdown:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DaemonShutdownResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DaemonTestRestart:
                    _message = Zenlavo.AsyncApi.Messages.DaemonTestRestart.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DaemonTestRestartResult:
                    _message = Zenlavo.AsyncApi.Messages.DaemonTestRestartResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DeactivateUserSso:
                    _message = Zenlavo.AsyncApi.Messages.RecoverPassword.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DeactivateUserSsoResult:
                    _message = Zenlavo.AsyncApi.Messages.DeactivateUserSsoResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DecodeEncryptedEmail:
                    _message = Zenlavo.AsyncApi.Messages.DecodeEncryptedEmail.Parser.ParseFrom(messageBytes);
                    break;
                // Attachment and inline attachment decoding from a link both send
                // DecodeEncryptedEmailAttachmentFromLink, and body and full decoding both send
                // DecodeEncryptedEmailFromLink. Each of the four replies has its own class.
                case TopicType.DecodeEncryptedEmailAttachmentsFromLink:
                    _message = Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailAttachmentFromLink.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DecodeEncryptedEmailAttachmentsFromLinkResult:
                    _message = Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailAttachmentsFromLinkResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DecodeEncryptedEmailBodyFromLink:
                    _message = Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailFromLink.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DecodeEncryptedEmailBodyFromLinkResult:
                    _message = Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailBodyFromLinkResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DecodeEncryptedEmailFromLink:
                    _message = Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailFromLink.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DecodeEncryptedEmailFromLinkResult:
                    _message = Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailFromLinkResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DecodeEncryptedEmailInlineAttachmentsFromLink:
                    _message = Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailAttachmentFromLink.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DecodeEncryptedEmailInlineAttachmentsFromLinkResult:
                    _message = Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailInlineAttachmentsFromLinkResult.Parser.ParseFrom(messageBytes);
                    break;
                // The reply-side variants follow the same pattern: attachments and inline
                // attachments share DecodeEncryptedEmailReplyAttachment, and the body sends
                // DecodeEncryptedEmailReply.
                case TopicType.DecodeEncryptedEmailReplyAttachments:
                    _message = Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailReplyAttachment.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DecodeEncryptedEmailReplyAttachmentsResult:
                    _message = Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailReplyAttachmentsResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DecodeEncryptedEmailReplyBody:
                    _message = Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailReply.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DecodeEncryptedEmailReplyBodyResult:
                    _message = Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailReplyBodyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DecodeEncryptedEmailReplyInlineAttachments:
                    _message = Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailReplyAttachment.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DecodeEncryptedEmailReplyInlineAttachmentsResult:
                    _message = Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailReplyInlineAttachmentsResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DecodeEncryptedEmailReplyResult:
                    _message = Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailReplyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DecodeEncryptedEmailResult:
                    _message = Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailResult.Parser.ParseFrom(messageBytes);
                    break;
                // Deleting a contact carries Empty both ways.
                case TopicType.DeleteContact:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DeleteContactResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // Shares DeleteChildren and DeletePermanentlyResult with DeleteChildrenPermanently
                // above.
                case TopicType.DeletePermanently:
                    _message = Zenlavo.AsyncApi.Messages.DeleteChildren.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DeletePermanentlyResult:
                    _message = Zenlavo.AsyncApi.Messages.DeletePermanentlyResult.Parser.ParseFrom(messageBytes);
                    break;
                // Email is the request class for several test user topics and for
                // GetSuggestedEmailFix, GetUserPublicKeyFingerprint, GetUserTrackingId and the
                // three SendVerificationEmail topics.
                case TopicType.DeleteTestUser:
                    _message = Zenlavo.AsyncApi.Messages.Email.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DeleteTestUserResult:
                    _message = Zenlavo.AsyncApi.Messages.DeleteTestUserResult.Parser.ParseFrom(messageBytes);
                    break;
                // Recovery admin, userspace and domain recovery toggles in this run carry Empty
                // and EmptyResult.
                case TopicType.DemoteRecoveryAdmin:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DemoteRecoveryAdminResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DestroyUserspace:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DestroyUserspaceResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DisableDomainRecovery:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DisableDomainRecoveryResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // Disabling domain SSO sends Empty and gets EmptyResult, while
                // EnableDomainSsoResult further down is a class of its own.
                case TopicType.DisableDomainSso:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DisableDomainSsoResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // Enabling and disabling a test notification each have their own request and
                // result classes.
                case TopicType.DisableTestNotification:
                    _message = Zenlavo.AsyncApi.Messages.DisableTestNotification.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DisableTestNotificationResult:
                    _message = Zenlavo.AsyncApi.Messages.DisableTestNotificationResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DiscardFileRequestLinkFiles:
                    _message = Zenlavo.AsyncApi.Messages.DiscardFileRequestLinkFiles.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DiscardFileRequestLinkFilesResult:
                    _message = Zenlavo.AsyncApi.Messages.DiscardFileRequestLinkFilesResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DiskPathChildrenChange:
                    _message = Zenlavo.AsyncApi.Messages.DirectoryChildrenChange.Parser.ParseFrom(messageBytes);
                    break;
                // Dismissing a survey sends the Survey class.
                case TopicType.DismissSurvey:
                    _message = Zenlavo.AsyncApi.Messages.Survey.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DismissSurveyResult:
                    _message = Zenlavo.AsyncApi.Messages.DismissSurveyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DomainDeviceAdded:
                    _message = Zenlavo.AsyncApi.Messages.DomainDeviceState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DomainDeviceChanged:
                    _message = Zenlavo.AsyncApi.Messages.DomainDeviceState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DomainDeviceRemoved:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DomainDeviceStateUpdate:
                    _message = Zenlavo.AsyncApi.Messages.DomainDeviceState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DomainGroupAdded:
                    _message = Zenlavo.AsyncApi.Messages.DomainGroupState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DomainGroupChanged:
                    _message = Zenlavo.AsyncApi.Messages.DomainGroupState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DomainGroupRemoved:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DomainGroupStateUpdate:
                    _message = Zenlavo.AsyncApi.Messages.DomainGroupState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DomainMemberAdded:
                    _message = Zenlavo.AsyncApi.Messages.DomainMemberState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DomainMemberChanged:
                    _message = Zenlavo.AsyncApi.Messages.DomainMemberState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DomainMemberRemoved:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DomainMemberStateUpdate:
                    _message = Zenlavo.AsyncApi.Messages.DomainMemberState.Parser.ParseFrom(messageBytes);
                    break;
                // DomainTresorState is decoded for the added, changed and update topics, while
                // DomainTresorRemoved decodes to Empty.
                case TopicType.DomainTresorAdded:
                    _message = Zenlavo.AsyncApi.Messages.DomainTresorState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DomainTresorChanged:
                    _message = Zenlavo.AsyncApi.Messages.DomainTresorState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DomainTresorRemoved:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DomainTresorStateUpdate:
                    _message = Zenlavo.AsyncApi.Messages.DomainTresorState.Parser.ParseFrom(messageBytes);
                    break;
                // Downloading file request link files has its own class pair.
                case TopicType.DownloadFileRequestLinkFiles:
                    _message = Zenlavo.AsyncApi.Messages.DownloadFileRequestLinkFiles.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DownloadFileRequestLinkFilesResult:
                    _message = Zenlavo.AsyncApi.Messages.DownloadFileRequestLinkFilesResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DownloadLiveLinkAccessLogs:
                    _message = Zenlavo.AsyncApi.Messages.DownloadLiveLinkAccessLogs.Parser.ParseFrom(messageBytes);
                    break;
                // Response-named topics such as this one decode to the class of the matching
                // Result topic. Both labels compile, so they are distinct enum values that a
                // consumer may receive separately.
                case TopicType.DownloadLiveLinkAccessLogsResponse:
                    _message = Zenlavo.AsyncApi.Messages.DownloadLiveLinkAccessLogsResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DownloadLiveLinkAccessLogsResult:
                    _message = Zenlavo.AsyncApi.Messages.DownloadLiveLinkAccessLogsResult.Parser.ParseFrom(messageBytes);
                    break;
                // Signature downloads have their own class pair, separate from the access log
                // downloads above.
                case TopicType.DownloadLiveLinkSignatures:
                    _message = Zenlavo.AsyncApi.Messages.DownloadLiveLinkSignatures.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.DownloadLiveLinkSignaturesResult:
                    _message = Zenlavo.AsyncApi.Messages.DownloadLiveLinkSignaturesResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.EnableDomainRecovery:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.EnableDomainRecoveryResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.EnableDomainSsoResult:
                    _message = Zenlavo.AsyncApi.Messages.EnableDomainSsoResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.EnableTestNotification:
                    _message = Zenlavo.AsyncApi.Messages.EnableTestNotification.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.EnableTestNotificationResult:
                    _message = Zenlavo.AsyncApi.Messages.EnableTestNotificationResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.EnableTresor:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.EnableTresorResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // Ends a search with the same SearchPathQuery class the other search requests
                // send, and EndSearchPathResult is its reply class.
                case TopicType.EndSearchPath:
                    _message = Zenlavo.AsyncApi.Messages.SearchPathQuery.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.EndSearchPathResult:
                    _message = Zenlavo.AsyncApi.Messages.EndSearchPathResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ExportHistoryResult:
                    _message = Zenlavo.AsyncApi.Messages.ExportHistoryResult.Parser.ParseFrom(messageBytes);
                    break;
                // Export and import of sync settings both send an FSPath, with separate reply
                // classes.
                case TopicType.ExportSyncSettings:
                    _message = Zenlavo.AsyncApi.Messages.FSPath.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ExportSyncSettingsResult:
                    _message = Zenlavo.AsyncApi.Messages.ExportSyncSettingsResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ExportTresorActivityResponse:
                    _message = Zenlavo.AsyncApi.Messages.ExportTresorActivityResult.Parser.ParseFrom(messageBytes);
                    break;
                // The FileActivity get topics carry Empty and EmptyResult.
                case TopicType.FileActivityGetRecentActivityState:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.FileActivityGetRecentActivityStateResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.FileActivityGetRecentChangeState:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.FileActivityGetRecentChangeStateResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // FileLockState is decoded for the added and update topics, while removal decodes
                // to Empty; SetFileLock further down has its own classes.
                case TopicType.FileLockAdded:
                    _message = Zenlavo.AsyncApi.Messages.FileLockState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.FileLockRemoved:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.FileLockStateUpdate:
                    _message = Zenlavo.AsyncApi.Messages.FileLockState.Parser.ParseFrom(messageBytes);
                    break;
                // FileRequestLinkState, FileRequestLinkFileState and FileRequestLinkUploaderState
                // each serve their own added and update topics, while each matching removed topic
                // decodes to Empty.
                case TopicType.FileRequestLinkAdded:
                    _message = Zenlavo.AsyncApi.Messages.FileRequestLinkState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.FileRequestLinkFileAdded:
                    _message = Zenlavo.AsyncApi.Messages.FileRequestLinkFileState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.FileRequestLinkFileRemoved:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.FileRequestLinkFileStateUpdate:
                    _message = Zenlavo.AsyncApi.Messages.FileRequestLinkFileState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.FileRequestLinkRemoved:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.FileRequestLinkStateUpdate:
                    _message = Zenlavo.AsyncApi.Messages.FileRequestLinkState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.FileRequestLinkUploaderAdded:
                    _message = Zenlavo.AsyncApi.Messages.FileRequestLinkUploaderState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.FileRequestLinkUploaderRemoved:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.FileRequestLinkUploaderStateUpdate:
                    _message = Zenlavo.AsyncApi.Messages.FileRequestLinkUploaderState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.FileSystemGetRelPathInfo:
                    _message = Zenlavo.AsyncApi.Messages.RelPathWithTrash.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.FileSystemGetRelPathInfoFromCache:
                    _message = Zenlavo.AsyncApi.Messages.RelPathWithTrash.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.FileSystemGetRelPathInfoFromCacheResult:
                    _message = Zenlavo.AsyncApi.Messages.GetRelPathInfoFromCacheResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.FileSystemGetRelPathInfoResult:
                    _message = Zenlavo.AsyncApi.Messages.GetRelPathInfoResult.Parser.ParseFrom(messageBytes);
                    break;
                // The with-refresh lookup sends the same RelPathWithTrash, but its reply class,
                // GetRelPathInfoWithRefreshResult, differs from the plain lookup's.
                case TopicType.FileSystemGetRelPathInfoWithRefresh:
                    _message = Zenlavo.AsyncApi.Messages.RelPathWithTrash.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.FileSystemGetRelPathInfoWithRefreshResult:
                    _message = Zenlavo.AsyncApi.Messages.GetRelPathInfoWithRefreshResult.Parser.ParseFrom(messageBytes);
                    break;
                // GetThumbnailResult is decoded here and for the GetThumbnailResult topic above.
                case TopicType.FileSystemGetThumbnail:
                    _message = Zenlavo.AsyncApi.Messages.RelPathWithTrash.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.FileSystemGetThumbnailResult:
                    _message = Zenlavo.AsyncApi.Messages.GetThumbnailResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ForceReadOnlyServerModeForUserResult:
                    _message = Zenlavo.AsyncApi.Messages.ForceReadOnlyServerModeForUserResult.Parser.ParseFrom(messageBytes);
                    break;
                // Test refresh and update check requests carry Empty and get EmptyResult.
                case TopicType.ForceRefreshTestUser:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ForceRefreshTestUserResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ForceUpdateCheck:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ForceUpdateCheckResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // GenerateDeadlockGraph replies with EmptyResult, while GetDeadlockGraph further
                // down replies with GetDeadlockGraphResult.
                case TopicType.GenerateDeadlockGraph:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GenerateDeadlockGraphResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GenerateSupportFormUrlResult:
                    _message = Zenlavo.AsyncApi.Messages.GenerateSupportFormUrlResult.Parser.ParseFrom(messageBytes);
                    break;
                // This Get...State request and many like it below carry Empty and reply
                // EmptyResult, so their decoded objects hold only what those two classes declare;
                // the corresponding ...StateUpdate topics decode to state classes.
                case TopicType.GetActiveNotificationState:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetActiveNotificationStateResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetActivityGroup:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetActivityGroupResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // Decodes to GetBandwidthSettingsResult, like the GetBandwidthSettingsResult
                // topic.
                case TopicType.GetBandwidthSettingsResponse:
                    _message = Zenlavo.AsyncApi.Messages.GetBandwidthSettingsResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetContact:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetContactResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // GetCurrentDateTime and GetServerTimeOffset each send Empty and have a reply
                // class of their own.
                case TopicType.GetCurrentDateTime:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetCurrentDateTimeResult:
                    _message = Zenlavo.AsyncApi.Messages.GetCurrentDateTimeResult.Parser.ParseFrom(messageBytes);
                    break;
                // Getting the custom subdomain sends Empty, while setting it further down sends
                // CustomSubdomain.
                case TopicType.GetCustomSubdomain:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetCustomSubdomainResult:
                    _message = Zenlavo.AsyncApi.Messages.GetCustomSubdomainResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetDeadlockGraph:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetDeadlockGraphResult:
                    _message = Zenlavo.AsyncApi.Messages.GetDeadlockGraphResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetDirectFileOpenPath:
                    _message = Zenlavo.AsyncApi.Messages.RelPath.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetDomainDevice:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetDomainDeviceResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetDomainGroup:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetDomainGroupResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetDomainMember:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetDomainMemberResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // The permission lookup has a class pair of its own, unlike the Empty-based domain
                // getters around it.
                case TopicType.GetDomainMemberTresorPermission:
                    _message = Zenlavo.AsyncApi.Messages.GetDomainMemberTresorPermission.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetDomainMemberTresorPermissionResult:
                    _message = Zenlavo.AsyncApi.Messages.GetDomainMemberTresorPermissionResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetDomainTresor:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetDomainTresorResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // The drive library status request sends DriveType.
                case TopicType.GetDriveLibraryStatus:
                    _message = Zenlavo.AsyncApi.Messages.DriveType.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetDriveLibraryStatusResult:
                    _message = Zenlavo.AsyncApi.Messages.GetDriveLibraryStatusResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetDrmOffice2016TokenResponse:
                    _message = Zenlavo.AsyncApi.Messages.GetDrmOffice2016TokenResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetEncryptedEmailInfo:
                    _message = Zenlavo.AsyncApi.Messages.RemoveEncryptedEmail.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetEncryptedEmailInfoResult:
                    _message = Zenlavo.AsyncApi.Messages.GetEncryptedEmailInfoResult.Parser.ParseFrom(messageBytes);
                    break;
                // E-sign scripts are requested with Empty and returned in GetEsignScriptsResult.
                case TopicType.GetEsignScripts:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetEsignScriptsResult:
                    _message = Zenlavo.AsyncApi.Messages.GetEsignScriptsResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetFileLockState:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetFileLockStateResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetFileRequestLinkFileState:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetFileRequestLinkFileStateResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetFileRequestLinkState:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetFileRequestLinkStateResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetFileRequestLinkUploaderState:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetFileRequestLinkUploaderStateResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // The GetGlobalState reply decodes to EmptyResult, whereas GlobalState and
                // NewGlobalState decode to the GlobalState class.
                case TopicType.GetGlobalState:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetGlobalStateResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // The global getter and setter use the shared GetVariable and SetVariable request
                // classes.
                case TopicType.GetGlobalVariable:
                    _message = Zenlavo.AsyncApi.Messages.GetVariable.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetGlobalVariableResult:
                    _message = Zenlavo.AsyncApi.Messages.GetGlobalVariableResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetLiveLinkBrowserState:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetLiveLinkBrowserStateResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetLiveLinkState:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetLiveLinkStateResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // Local file contents and stats requests send an FSPath, with separate reply
                // classes.
                case TopicType.GetLocalFileContents:
                    _message = Zenlavo.AsyncApi.Messages.FSPath.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetLocalFileContentsResult:
                    _message = Zenlavo.AsyncApi.Messages.GetLocalFileContentsResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetLocalFileStats:
                    _message = Zenlavo.AsyncApi.Messages.FSPath.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetLocalFileStatsResult:
                    _message = Zenlavo.AsyncApi.Messages.GetLocalFileStatsResult.Parser.ParseFrom(messageBytes);
                    break;
                // Decodes to GetLogSettingsResult, the same class as the GetLogSettingsResult
                // topic.
                case TopicType.GetLogSettingsResponse:
                    _message = Zenlavo.AsyncApi.Messages.GetLogSettingsResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetLoginHistoryResult:
                    _message = Zenlavo.AsyncApi.Messages.GetLoginHistoryResult.Parser.ParseFrom(messageBytes);
                    break;
                // GetLoginStatus sends Empty; the reply is decoded under GetLoginStatusResult
                // further up.
                case TopicType.GetLoginStatus:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                // Own-key fingerprints are requested with Empty and returned in their own result
                // class.
                case TopicType.GetOwnPublicKeyFingerprints:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetOwnPublicKeyFingerprintsResult:
                    _message = Zenlavo.AsyncApi.Messages.GetOwnPublicKeyFingerprintsResult.Parser.ParseFrom(messageBytes);
                    break;
                // Decodes to GetProxySettingsResult, like the GetProxySettingsResult topic.
                case TopicType.GetProxySettingsResponse:
                    _message = Zenlavo.AsyncApi.Messages.GetProxySettingsResult.Parser.ParseFrom(messageBytes);
                    break;
                // Fingerprint lookups for a tresor send a RelPath, while lookups for a user send
                // an Email.
                case TopicType.GetPublicKeyFingerprintsInTresor:
                    _message = Zenlavo.AsyncApi.Messages.RelPath.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetPublicKeyFingerprintsInTresorResult:
                    _message = Zenlavo.AsyncApi.Messages.GetPublicKeyFingerprintsInTresorResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetRecentActivity:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetRecentActivityResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetServerTimeOffset:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetServerTimeOffsetResult:
                    _message = Zenlavo.AsyncApi.Messages.GetServerTimeOffsetResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetSuggestedEmailFix:
                    _message = Zenlavo.AsyncApi.Messages.Email.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetSuggestedEmailFixResult:
                    _message = Zenlavo.AsyncApi.Messages.GetSuggestedEmailFixResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetTestUserFileRequestLinkVerificationCode:
                    _message = Zenlavo.AsyncApi.Messages.GetTestUserLiveLinkVerificationCode.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetTestUserFileRequestLinkVerificationCodeResult:
                    _message = Zenlavo.AsyncApi.Messages.GetTestUserFileRequestLinkVerificationCodeResult.Parser.ParseFrom(messageBytes);
                    break;
                // The live link verification code request sends
                // GetTestUserLiveLinkVerificationCode.
                case TopicType.GetTestUserLiveLinkVerificationCode:
                    _message = Zenlavo.AsyncApi.Messages.GetTestUserLiveLinkVerificationCode.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetTestUserLiveLinkVerificationCodeResult:
                    _message = Zenlavo.AsyncApi.Messages.GetTestUserLiveLinkVerificationCodeResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetTestUserStatus:
                    _message = Zenlavo.AsyncApi.Messages.Email.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetTestUserStatusResult:
                    _message = Zenlavo.AsyncApi.Messages.GetTestUserStatusResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetTresorFingerprint:
                    _message = Zenlavo.AsyncApi.Messages.RelPath.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetTresorFingerprintResult:
                    _message = Zenlavo.AsyncApi.Messages.GetTresorFingerprintResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetTresorMemberState:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetTresorMemberStateResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetTresorState:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetTresorStateResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetUserPublicKeyFingerprint:
                    _message = Zenlavo.AsyncApi.Messages.Email.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetUserPublicKeyFingerprintResult:
                    _message = Zenlavo.AsyncApi.Messages.GetUserPublicKeyFingerprintResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetUserTrackingId:
                    _message = Zenlavo.AsyncApi.Messages.Email.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetUserTrackingIdResult:
                    _message = Zenlavo.AsyncApi.Messages.GetUserTrackingIdResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetUserspaceState:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.GetUserspaceStateResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // Decodes to the same class as NewGlobalState.
                case TopicType.GlobalState:
                    _message = Zenlavo.AsyncApi.Messages.GlobalState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ImportSyncSettings:
                    _message = Zenlavo.AsyncApi.Messages.FSPath.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ImportSyncSettingsResult:
                    _message = Zenlavo.AsyncApi.Messages.ImportSyncSettingsResult.Parser.ParseFrom(messageBytes);
                    break;
                // InactivateLiveLink carries Empty and EmptyResult.
                case TopicType.InactivateLiveLink:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.InactivateLiveLinkResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // Both document signing initialisations have their own request and reply classes.
                case TopicType.InitAndCreateDocumentSigningLiveLinkFromLocal:
                    _message = Zenlavo.AsyncApi.Messages.InitAndCreateDocumentSigningLiveLinkFromLocal.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.InitAndCreateDocumentSigningLiveLinkFromLocalResult:
                    _message = Zenlavo.AsyncApi.Messages.InitAndCreateDocumentSigningLiveLinkFromLocalResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.InitAndCreateDocumentSigningLiveLinkFromPreparedDocument:
                    _message = Zenlavo.AsyncApi.Messages.InitAndCreateDocumentSigningLiveLinkFromPreparedDocument.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.InitAndCreateDocumentSigningLiveLinkFromPreparedDocumentResult:
                    _message = Zenlavo.AsyncApi.Messages.InitAndCreateDocumentSigningLiveLinkFromPreparedDocumentResult.Parser.ParseFrom(messageBytes);
                    break;
                // A singular-named response topic, decoded to the plural InviteTresorMembersResult
                // class.
                case TopicType.InviteTresorMemberResponse:
                    _message = Zenlavo.AsyncApi.Messages.InviteTresorMembersResult.Parser.ParseFrom(messageBytes);
                    break;
                // IsDevel sends Empty and receives IsDevelResult.
                case TopicType.IsDevel:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.IsDevelResult:
                    _message = Zenlavo.AsyncApi.Messages.IsDevelResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.IsFileNameIgnoredByDefault:
                    _message = Zenlavo.AsyncApi.Messages.IsFileNameIgnoredByDefault.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.IsFileNameIgnoredByDefaultResult:
                    _message = Zenlavo.AsyncApi.Messages.IsFileNameIgnoredByDefaultResult.Parser.ParseFrom(messageBytes);
                    break;
                // The sync filter check sends RelPathWithDirectory, a class no other case here
                // uses.
                case TopicType.IsIgnoredBySyncFilter:
                    _message = Zenlavo.AsyncApi.Messages.RelPathWithDirectory.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.IsIgnoredBySyncFilterResult:
                    _message = Zenlavo.AsyncApi.Messages.IsIgnoredBySyncFilterResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.LiveLinkAccessLogChange:
                    _message = Zenlavo.AsyncApi.Messages.LiveLinkAccessLogChange.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.LiveLinkAdded:
                    _message = Zenlavo.AsyncApi.Messages.LiveLinkState.Parser.ParseFrom(messageBytes);
                    break;
                // LiveLinkBrowserState is decoded for the added and update topics, removal to
                // Empty.
                case TopicType.LiveLinkBrowserAdded:
                    _message = Zenlavo.AsyncApi.Messages.LiveLinkBrowserState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.LiveLinkBrowserRemoved:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.LiveLinkBrowserStateUpdate:
                    _message = Zenlavo.AsyncApi.Messages.LiveLinkBrowserState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.LiveLinkRemoved:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.Log:
                    _message = Zenlavo.AsyncApi.Messages.Log.Parser.ParseFrom(messageBytes);
                    break;
                // LogCrash and its result are separate from the plain Log topics.
                case TopicType.LogCrash:
                    _message = Zenlavo.AsyncApi.Messages.LogCrash.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.LogCrashResult:
                    _message = Zenlavo.AsyncApi.Messages.LogCrashResult.Parser.ParseFrom(messageBytes);
                    break;
                // Logging a consumption event and updating one use different classes:
                // LogLiveLinkConsumptionEvent here and UpdateLiveLinkConsumptionEvent near the
                // end.
                case TopicType.LogLiveLinkConsumptionEvent:
                    _message = Zenlavo.AsyncApi.Messages.LogLiveLinkConsumptionEvent.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.LogLiveLinkConsumptionEventResult:
                    _message = Zenlavo.AsyncApi.Messages.LogLiveLinkConsumptionEventResult.Parser.ParseFrom(messageBytes);
                    break;
                // Notification events are sent as NotificationEvent.
                case TopicType.LogNotificationEvent:
                    _message = Zenlavo.AsyncApi.Messages.NotificationEvent.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.LogNotificationEventResult:
                    _message = Zenlavo.AsyncApi.Messages.LogNotificationEventResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.LogResult:
                    _message = Zenlavo.AsyncApi.Messages.LogResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.MarkPendingFileRequestLinkFileAsSeen:
                    _message = Zenlavo.AsyncApi.Messages.DiscardFileRequestLinkFiles.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.MarkPendingFileRequestLinkFileAsSeenResult:
                    _message = Zenlavo.AsyncApi.Messages.MarkPendingFileRequestLinkFileAsSeenResult.Parser.ParseFrom(messageBytes);
                    break;
                // Modifying a file request link has its own class pair.
                case TopicType.ModifyFileRequestLink:
                    _message = Zenlavo.AsyncApi.Messages.ModifyFileRequestLink.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ModifyFileRequestLinkResult:
                    _message = Zenlavo.AsyncApi.Messages.ModifyFileRequestLinkResult.Parser.ParseFrom(messageBytes);
                    break;
                // Moving between tresors uses its own classes, separate from Move.
                case TopicType.MoveBetweenTresors:
                    _message = Zenlavo.AsyncApi.Messages.MoveBetweenTresors.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.MoveBetweenTresorsResult:
                    _message = Zenlavo.AsyncApi.Messages.MoveBetweenTresorsResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.PoliciesChecked:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // From here the Re... cases are not in strict alphabetical order, so search by
                // name when looking for one.
                case TopicType.RequestPasswordRecoveryEmail:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RequestPasswordRecoveryEmailResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // Removing a member sends Empty, whereas removing one by fingerprint further down
                // sends its own class.
                case TopicType.RemoveTresorMember:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RemoveTresorMemberResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // Removing a transfer group, a live link browser, a file request link or an
                // uploader carries Empty and EmptyResult.
                case TopicType.RemoveTransferGroup:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RemoveTransferGroupResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RemoveLiveLinkBrowser:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RemoveLiveLinkBrowserResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RemoveFileRequestLink:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RemoveFileRequestLinkResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RemoveFileRequestLinkUploader:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RemoveFileRequestLinkUploaderResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RequestDeactivateUserSsoEmail:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RequestDeactivateUserSsoEmailResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // The RemoveEncryptedEmail class is also the request for RevokeEncryptedEmail.
                case TopicType.RemoveEncryptedEmail:
                    _message = Zenlavo.AsyncApi.Messages.RemoveEncryptedEmail.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RemoveEncryptedEmailResult:
                    _message = Zenlavo.AsyncApi.Messages.RemoveEncryptedEmailResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RemoveEncryptedEmailReply:
                    _message = Zenlavo.AsyncApi.Messages.FileRequestLinkSession.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RemoveEncryptedEmailReplyResult:
                    _message = Zenlavo.AsyncApi.Messages.RemoveEncryptedEmailReplyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RemoveTresorMemberByFingerprint:
                    _message = Zenlavo.AsyncApi.Messages.RemoveTresorMemberByFingerprint.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RemoveTresorMemberByFingerprintResult:
                    _message = Zenlavo.AsyncApi.Messages.RemoveTresorMemberByFingerprintResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RevokeEncryptedEmail:
                    _message = Zenlavo.AsyncApi.Messages.RemoveEncryptedEmail.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RevokeEncryptedEmailResult:
                    _message = Zenlavo.AsyncApi.Messages.RevokeEncryptedEmailResult.Parser.ParseFrom(messageBytes);
                    break;
                // Recent activity added and update decode to ActivityGroup, removal to Empty.
                case TopicType.RecentActivityAdded:
                    _message = Zenlavo.AsyncApi.Messages.ActivityGroup.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RecentActivityRemoved:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RecentActivityStateUpdate:
                    _message = Zenlavo.AsyncApi.Messages.ActivityGroup.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RecentChangeAdded:
                    _message = Zenlavo.AsyncApi.Messages.RecentChangeState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RecentChangeRemoved:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RecentChangeState:
                    _message = Zenlavo.AsyncApi.Messages.RecentChangeState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RecentChangeStateUpdate:
                    _message = Zenlavo.AsyncApi.Messages.RecentChangeState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RecoverPasswordResponse:
                    _message = Zenlavo.AsyncApi.Messages.RecoverPasswordResult.Parser.ParseFrom(messageBytes);
                    break;
                // RelPathChange decodes to RelPathChanged, a class whose name differs from the
                // topic's.
                case TopicType.RelPathChange:
                    _message = Zenlavo.AsyncApi.Messages.RelPathChanged.Parser.ParseFrom(messageBytes);
                    break;
                // Renaming a local file or directory has its own class pair.
                case TopicType.RenameLocalFileOrDirectory:
                    _message = Zenlavo.AsyncApi.Messages.RenameLocalFileOrDirectory.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RenameLocalFileOrDirectoryResult:
                    _message = Zenlavo.AsyncApi.Messages.RenameLocalFileOrDirectoryResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RevokeFileRequestLink:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.RevokeFileRequestLinkResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // Decodes to GetSearchPathMatchesResult, the same class as the
                // GetSearchPathMatchesResult topic.
                case TopicType.SearchGetSearchPathMatchesResult:
                    _message = Zenlavo.AsyncApi.Messages.GetSearchPathMatchesResult.Parser.ParseFrom(messageBytes);
                    break;
                // SearchPath and BeginSearch send the same query class and both reply with
                // SearchPathResult.
                case TopicType.SearchPath:
                    _message = Zenlavo.AsyncApi.Messages.SearchPathQuery.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SearchPathResult:
                    _message = Zenlavo.AsyncApi.Messages.SearchPathResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SelectiveSyncGetSelectiveSyncRules:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SelectiveSyncGetSelectiveSyncRulesResult:
                    _message = Zenlavo.AsyncApi.Messages.GetSelectiveSyncRulesResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SendABTestEventResponse:
                    _message = Zenlavo.AsyncApi.Messages.SendABTestEventResult.Parser.ParseFrom(messageBytes);
                    break;
                // SendDeletionEmail, SendDownloadReminderEmail, SendLogs, SendMetrics and
                // SendUserRestartEmail carry Empty and EmptyResult.
                case TopicType.SendDeletionEmail:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SendDeletionEmailResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SendDownloadReminderEmail:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SendDownloadReminderEmailResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SendLogs:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SendLogsResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SendMetrics:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SendMetricsResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // The signing transaction status test has its own class pair.
                case TopicType.SendTestQualifiedDocumentSigningTransactionStatus:
                    _message = Zenlavo.AsyncApi.Messages.SendTestQualifiedDocumentSigningTransactionStatus.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SendTestQualifiedDocumentSigningTransactionStatusResult:
                    _message = Zenlavo.AsyncApi.Messages.SendTestQualifiedDocumentSigningTransactionStatusResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SendUserRestartEmail:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SendUserRestartEmailResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // All three verification email topics send Email, while their replies are three
                // different classes.
                case TopicType.SendVerificationEmail:
                    _message = Zenlavo.AsyncApi.Messages.Email.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SendVerificationEmailForFileRequestLink:
                    _message = Zenlavo.AsyncApi.Messages.Email.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SendVerificationEmailForFileRequestLinkResult:
                    _message = Zenlavo.AsyncApi.Messages.SendVerificationEmailForFileRequestLinkResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SendVerificationEmailForLiveLink:
                    _message = Zenlavo.AsyncApi.Messages.Email.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SendVerificationEmailForLiveLinkResult:
                    _message = Zenlavo.AsyncApi.Messages.SendVerificationEmailForLiveLinkResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SendVerificationEmailResult:
                    _message = Zenlavo.AsyncApi.Messages.SendVerificationEmailResult.Parser.ParseFrom(messageBytes);
                    break;
                // Connection type has its own class pair.
                case TopicType.SetConnectionType:
                    _message = Zenlavo.AsyncApi.Messages.SetConnectionType.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetConnectionTypeResult:
                    _message = Zenlavo.AsyncApi.Messages.SetConnectionTypeResult.Parser.ParseFrom(messageBytes);
                    break;
                // Setting a subdomain sends CustomSubdomain; getting it sends Empty and replies
                // GetCustomSubdomainResult.
                case TopicType.SetCustomSubdomain:
                    _message = Zenlavo.AsyncApi.Messages.CustomSubdomain.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetCustomSubdomainResult:
                    _message = Zenlavo.AsyncApi.Messages.SetCustomSubdomainResult.Parser.ParseFrom(messageBytes);
                    break;
                // Data room state and the default two-factor option each have their own class
                // pairs.
                case TopicType.SetDataRoomState:
                    _message = Zenlavo.AsyncApi.Messages.SetDataRoomState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetDataRoomStateResult:
                    _message = Zenlavo.AsyncApi.Messages.SetDataRoomStateResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetDefaultTwoFactorOption:
                    _message = Zenlavo.AsyncApi.Messages.SetDefaultTwoFactorOption.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetDefaultTwoFactorOptionResult:
                    _message = Zenlavo.AsyncApi.Messages.SetDefaultTwoFactorOptionResult.Parser.ParseFrom(messageBytes);
                    break;
                // SetFileLock has its own classes, separate from the FileLockState topics.
                case TopicType.SetFileLock:
                    _message = Zenlavo.AsyncApi.Messages.SetFileLock.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetFileLockResult:
                    _message = Zenlavo.AsyncApi.Messages.SetFileLockResult.Parser.ParseFrom(messageBytes);
                    break;
                // Global-scope setter; its reply SetGlobalVariableResult also decodes
                // SetApiVariableResult.
                case TopicType.SetGlobalVariable:
                    _message = Zenlavo.AsyncApi.Messages.SetVariable.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetGlobalVariableResult:
                    _message = Zenlavo.AsyncApi.Messages.SetGlobalVariableResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetLanguageForTestUser:
                    _message = Zenlavo.AsyncApi.Messages.SetLanguage.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetLanguageForTestUserResult:
                    _message = Zenlavo.AsyncApi.Messages.SetLanguageForTestUserResult.Parser.ParseFrom(messageBytes);
                    break;
                // Minimizing sync download has its own class pair, separate from
                // SetMinimizeNetworkUsage.
                case TopicType.SetMinimizeSyncDownload:
                    _message = Zenlavo.AsyncApi.Messages.SetMinimizeSyncDownload.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetMinimizeSyncDownloadResult:
                    _message = Zenlavo.AsyncApi.Messages.SetMinimizeSyncDownloadResult.Parser.ParseFrom(messageBytes);
                    break;
                // Another test user topic that sends Email.
                case TopicType.SetNpsSurveyAvailableForTestUser:
                    _message = Zenlavo.AsyncApi.Messages.Email.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetNpsSurveyAvailableForTestUserResult:
                    _message = Zenlavo.AsyncApi.Messages.SetNpsSurveyAvailableForTestUserResult.Parser.ParseFrom(messageBytes);
                    break;
                // Each SetPolicy... topic decodes to a class of the same name, and its Result
                // topic to the class of that name. The cases are sorted so that a request mostly
                // sits next to its reply.
                case TopicType.SetPolicyAllowedDataCenters:
                    _message = Zenlavo.AsyncApi.Messages.SetPolicyAllowedDataCenters.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetPolicyAllowedDataCentersResult:
                    _message = Zenlavo.AsyncApi.Messages.SetPolicyAllowedDataCentersResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetPolicyCanUseRememberMe:
                    _message = Zenlavo.AsyncApi.Messages.SetPolicyCanUseRememberMe.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetPolicyCanUseRememberMeResult:
                    _message = Zenlavo.AsyncApi.Messages.SetPolicyCanUseRememberMeResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetPolicyDesktopOutlookPluginInstall:
                    _message = Zenlavo.AsyncApi.Messages.SetPolicyDesktopOutlookPluginInstall.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetPolicyDesktopOutlookPluginInstallResult:
                    _message = Zenlavo.AsyncApi.Messages.SetPolicyDesktopOutlookPluginInstallResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetPolicyEmailDlp:
                    _message = Zenlavo.AsyncApi.Messages.SetPolicyEmailDlp.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetPolicyEmailDlpResult:
                    _message = Zenlavo.AsyncApi.Messages.SetPolicyEmailDlpResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetPolicyIpFilter:
                    _message = Zenlavo.AsyncApi.Messages.SetPolicyIpFilter.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetPolicyIpFilterResult:
                    _message = Zenlavo.AsyncApi.Messages.SetPolicyIpFilterResult.Parser.ParseFrom(messageBytes);
                    break;
                // The SetPolicyLiveLink reply case comes after the LiveLink sub-policies, because
                // the cases are sorted by name.
                case TopicType.SetPolicyLiveLink:
                    _message = Zenlavo.AsyncApi.Messages.SetPolicyLiveLink.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetPolicyLiveLinkAutoDeletion:
                    _message = Zenlavo.AsyncApi.Messages.SetPolicyLiveLinkAutoDeletion.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetPolicyLiveLinkAutoDeletionResult:
                    _message = Zenlavo.AsyncApi.Messages.SetPolicyLiveLinkAutoDeletionResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetPolicyLiveLinkDownloadProtection:
                    _message = Zenlavo.AsyncApi.Messages.SetPolicyLiveLinkDownloadProtection.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetPolicyLiveLinkDownloadProtectionResult:
                    _message = Zenlavo.AsyncApi.Messages.SetPolicyLiveLinkDownloadProtectionResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetPolicyLiveLinkExpiration:
                    _message = Zenlavo.AsyncApi.Messages.SetPolicyLiveLinkExpiration.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetPolicyLiveLinkExpirationResult:
                    _message = Zenlavo.AsyncApi.Messages.SetPolicyLiveLinkExpirationResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetPolicyLiveLinkOpenCount:
                    _message = Zenlavo.AsyncApi.Messages.SetPolicyLiveLinkOpenCount.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetPolicyLiveLinkOpenCountResult:
                    _message = Zenlavo.AsyncApi.Messages.SetPolicyLiveLinkOpenCountResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetPolicyLiveLinkPasswordProtection:
                    _message = Zenlavo.AsyncApi.Messages.SetPolicyLiveLinkPasswordProtection.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetPolicyLiveLinkPasswordProtectionResult:
                    _message = Zenlavo.AsyncApi.Messages.SetPolicyLiveLinkPasswordProtectionResult.Parser.ParseFrom(messageBytes);
                    break;
                // Reply for SetPolicyLiveLink above, placed here by name order.
                case TopicType.SetPolicyLiveLinkResult:
                    _message = Zenlavo.AsyncApi.Messages.SetPolicyLiveLinkResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetPolicyLiveLinkTracking:
                    _message = Zenlavo.AsyncApi.Messages.SetPolicyLiveLinkTracking.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetPolicyLiveLinkTrackingResult:
                    _message = Zenlavo.AsyncApi.Messages.SetPolicyLiveLinkTrackingResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetPolicyLoginTimeout:
                    _message = Zenlavo.AsyncApi.Messages.SetPolicyLoginTimeout.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetPolicyLoginTimeoutResult:
                    _message = Zenlavo.AsyncApi.Messages.SetPolicyLoginTimeoutResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetPolicyManagedContactsVisibility:
                    _message = Zenlavo.AsyncApi.Messages.SetPolicyManagedContactsVisibility.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetPolicyManagedContactsVisibilityResult:
                    _message = Zenlavo.AsyncApi.Messages.SetPolicyManagedContactsVisibilityResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetPolicyOutlook:
                    _message = Zenlavo.AsyncApi.Messages.SetPolicyOutlook.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetPolicyOutlookResult:
                    _message = Zenlavo.AsyncApi.Messages.SetPolicyOutlookResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetPolicyPermanentDeletion:
                    _message = Zenlavo.AsyncApi.Messages.SetPolicyPermanentDeletion.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetPolicyPermanentDeletionResult:
                    _message = Zenlavo.AsyncApi.Messages.SetPolicyPermanentDeletionResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetPolicyPlatformFilter:
                    _message = Zenlavo.AsyncApi.Messages.SetPolicyPlatformFilter.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetPolicyPlatformFilterResult:
                    _message = Zenlavo.AsyncApi.Messages.SetPolicyPlatformFilterResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetPolicySso:
                    _message = Zenlavo.AsyncApi.Messages.SetPolicySso.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetPolicySsoResult:
                    _message = Zenlavo.AsyncApi.Messages.SetPolicySsoResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetPolicySync:
                    _message = Zenlavo.AsyncApi.Messages.SetPolicySync.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetPolicySyncResult:
                    _message = Zenlavo.AsyncApi.Messages.SetPolicySyncResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetPolicyTresorCreation:
                    _message = Zenlavo.AsyncApi.Messages.SetPolicyTresorCreation.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetPolicyTresorCreationResult:
                    _message = Zenlavo.AsyncApi.Messages.SetPolicyTresorCreationResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetPolicyTresorSharing:
                    _message = Zenlavo.AsyncApi.Messages.SetPolicyTresorSharing.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetPolicyTresorSharingResult:
                    _message = Zenlavo.AsyncApi.Messages.SetPolicyTresorSharingResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetPolicyTwoFactor:
                    _message = Zenlavo.AsyncApi.Messages.SetPolicyTwoFactor.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetPolicyTwoFactorResult:
                    _message = Zenlavo.AsyncApi.Messages.SetPolicyTwoFactorResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetPolicyVisibleSubfolderHierarchy:
                    _message = Zenlavo.AsyncApi.Messages.SetPolicyVisibleSubfolderHierarchy.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetPolicyVisibleSubfolderHierarchyResult:
                    _message = Zenlavo.AsyncApi.Messages.SetPolicyVisibleSubfolderHierarchyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetPolicyWritableLiveLink:
                    _message = Zenlavo.AsyncApi.Messages.SetPolicyWritableLiveLink.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetPolicyWritableLiveLinkResult:
                    _message = Zenlavo.AsyncApi.Messages.SetPolicyWritableLiveLinkResult.Parser.ParseFrom(messageBytes);
                    break;
                // SetPrefetchType and its result have their own classes.
                case TopicType.SetPrefetchType:
                    _message = Zenlavo.AsyncApi.Messages.SetPrefetchType.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetPrefetchTypeResult:
                    _message = Zenlavo.AsyncApi.Messages.SetPrefetchTypeResult.Parser.ParseFrom(messageBytes);
                    break;
                // The experimental flag can be set directly or by email, and each way has its own
                // class pair.
                case TopicType.SetTestExperimental:
                    _message = Zenlavo.AsyncApi.Messages.SetTestExperimental.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetTestExperimentalByEmail:
                    _message = Zenlavo.AsyncApi.Messages.SetTestExperimentalByEmail.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetTestExperimentalByEmailResult:
                    _message = Zenlavo.AsyncApi.Messages.SetTestExperimentalByEmailResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetTestExperimentalResult:
                    _message = Zenlavo.AsyncApi.Messages.SetTestExperimentalResult.Parser.ParseFrom(messageBytes);
                    break;
                // Test user block status has its own class pair.
                case TopicType.SetTestUserBlockStatus:
                    _message = Zenlavo.AsyncApi.Messages.SetTestUserBlockStatus.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetTestUserBlockStatusResult:
                    _message = Zenlavo.AsyncApi.Messages.SetTestUserBlockStatusResult.Parser.ParseFrom(messageBytes);
                    break;
                // The test user config request sends TestUserConfig.
                case TopicType.SetTestUserConfig:
                    _message = Zenlavo.AsyncApi.Messages.TestUserConfig.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetTestUserConfigResult:
                    _message = Zenlavo.AsyncApi.Messages.SetTestUserConfigResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetTestUserSurvey:
                    _message = Zenlavo.AsyncApi.Messages.SetTestUserSurvey.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetTestUserSurveyResult:
                    _message = Zenlavo.AsyncApi.Messages.SetTestUserSurveyResult.Parser.ParseFrom(messageBytes);
                    break;
                // Decodes to SetTestUserSyncPolicyResult, the class of the
                // SetTestUserSyncPolicyResult topic.
                case TopicType.SetTestUserSyncPolicyResponse:
                    _message = Zenlavo.AsyncApi.Messages.SetTestUserSyncPolicyResult.Parser.ParseFrom(messageBytes);
                    break;
                // Setting users' status has its own class pair.
                case TopicType.SetUsersStatus:
                    _message = Zenlavo.AsyncApi.Messages.SetUsersStatus.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetUsersStatusResult:
                    _message = Zenlavo.AsyncApi.Messages.SetUsersStatusResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetVerifiedEmailDomainForTestDomain:
                    _message = Zenlavo.AsyncApi.Messages.SetVerifiedEmailDomainForTestDomain.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetVerifiedEmailDomainForTestDomainResult:
                    _message = Zenlavo.AsyncApi.Messages.SetVerifiedEmailDomainForTestDomainResult.Parser.ParseFrom(messageBytes);
                    break;
                // SetupTOTP sends Empty and receives SetupTOTPResult.
                case TopicType.SetupTOTP:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SetupTOTPResult:
                    _message = Zenlavo.AsyncApi.Messages.SetupTOTPResult.Parser.ParseFrom(messageBytes);
                    break;
                // Signing a live link document has its own class pair.
                case TopicType.SignLiveLinkDocument:
                    _message = Zenlavo.AsyncApi.Messages.SignLiveLinkDocument.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SignLiveLinkDocumentResult:
                    _message = Zenlavo.AsyncApi.Messages.SignLiveLinkDocumentResult.Parser.ParseFrom(messageBytes);
                    break;
                // Decodes to the same class as StartElevatedSessionResult.
                case TopicType.StartElevatedSessionResponse:
                    _message = Zenlavo.AsyncApi.Messages.StartElevatedSessionResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopElevatedSession:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                // StopElevatedSessionResponse and StopElevatedSessionResult are distinct enum
                // values that decode to the same EmptyResult class.
                case TopicType.StopElevatedSessionResponse:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.StopElevatedSessionResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // Policy submissions for domain groups and for test users each have their own
                // class pair.
                case TopicType.SubmitDomainGroupPolicies:
                    _message = Zenlavo.AsyncApi.Messages.SubmitDomainGroupPolicies.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SubmitDomainGroupPoliciesResult:
                    _message = Zenlavo.AsyncApi.Messages.SubmitDomainGroupPoliciesResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SubmitTestUserPolicies:
                    _message = Zenlavo.AsyncApi.Messages.SubmitTestUserPolicies.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SubmitTestUserPoliciesResult:
                    _message = Zenlavo.AsyncApi.Messages.SubmitTestUserPoliciesResult.Parser.ParseFrom(messageBytes);
                    break;
                // Path element suggestion and validation send PathElement.
                case TopicType.SuggestValidPathElement:
                    _message = Zenlavo.AsyncApi.Messages.PathElement.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SuggestValidPathElementResult:
                    _message = Zenlavo.AsyncApi.Messages.SuggestValidPathElementResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SuggestValidWindowsFSPathElement:
                    _message = Zenlavo.AsyncApi.Messages.PathElement.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SuggestValidWindowsFSPathElementResult:
                    _message = Zenlavo.AsyncApi.Messages.SuggestValidWindowsFSPathElementResult.Parser.ParseFrom(messageBytes);
                    break;
                // Sends a RelPath and replies GetSyncRelPathResult, like the GetSyncRelPathResult
                // topic.
                case TopicType.SyncGetSyncRelPath:
                    _message = Zenlavo.AsyncApi.Messages.RelPath.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SyncGetSyncRelPathResult:
                    _message = Zenlavo.AsyncApi.Messages.GetSyncRelPathResult.Parser.ParseFrom(messageBytes);
                    break;
                // SyncNow sends Empty and receives EmptyResult.
                case TopicType.SyncNow:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.SyncNowResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // Taking over a tresor has its own class pair.
                case TopicType.TakeOverTresor:
                    _message = Zenlavo.AsyncApi.Messages.TakeOverTresor.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.TakeOverTresorResult:
                    _message = Zenlavo.AsyncApi.Messages.TakeOverTresorResult.Parser.ParseFrom(messageBytes);
                    break;
                // Test API topics: the SSO response sends GetTestSsoResponse, and the code getters
                // below send Empty with reply classes of their own.
                case TopicType.TestApiGetTestSsoResponse:
                    _message = Zenlavo.AsyncApi.Messages.GetTestSsoResponse.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.TestApiGetTestSsoResponseResult:
                    _message = Zenlavo.AsyncApi.Messages.GetTestSsoResponseResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.TestApiGetTestUserDeactivateSsoCode:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.TestApiGetTestUserDeactivateSsoCodeResult:
                    _message = Zenlavo.AsyncApi.Messages.GetTestUserDeactivateSsoCodeResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.TestApiGetTestUserPasswordChangeCode:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.TestApiGetTestUserPasswordChangeCodeResult:
                    _message = Zenlavo.AsyncApi.Messages.GetTestUserPasswordChangeCodeResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.TestGetPlatform:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                // The long transaction test has its own classes, while the message boundary marker
                // carries Empty.
                case TopicType.TestLongTransaction:
                    _message = Zenlavo.AsyncApi.Messages.TestLongTransaction.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.TestLongTransactionResult:
                    _message = Zenlavo.AsyncApi.Messages.TestLongTransactionResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.TestMarkMessageBoundary:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.TestMarkMessageBoundaryResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // The query id request carries Empty, and TestServerGenerateQueryIdResult is
                // decoded further up.
                case TopicType.TestServerGenerateQueryId:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                // TransferAdded and the state topics decode to TransferState, removal to Empty.
                case TopicType.TransferAdded:
                    _message = Zenlavo.AsyncApi.Messages.TransferState.Parser.ParseFrom(messageBytes);
                    break;
                // Transfer group added, state and update decode to TransferGroupState, removal to
                // Empty.
                case TopicType.TransferGroupAdded:
                    _message = Zenlavo.AsyncApi.Messages.TransferGroupState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.TransferGroupRemoved:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.TransferGroupState:
                    _message = Zenlavo.AsyncApi.Messages.TransferGroupState.Parser.ParseFrom(messageBytes);
                    break;
                // The group and transfer state getters carry Empty and EmptyResult.
                case TopicType.TransferGroupStateGet:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.TransferGroupStateGetResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.TransferGroupStateUpdate:
                    _message = Zenlavo.AsyncApi.Messages.TransferGroupState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.TransferRemoved:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.TransferState:
                    _message = Zenlavo.AsyncApi.Messages.TransferState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.TransferStateGetTransferState:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.TransferStateGetTransferStateResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.TransferStateUpdate:
                    _message = Zenlavo.AsyncApi.Messages.TransferState.Parser.ParseFrom(messageBytes);
                    break;
                // Transferring tresor membership has its own class pair, separate from
                // TakeOverTresor above.
                case TopicType.TransferTresorMembership:
                    _message = Zenlavo.AsyncApi.Messages.TransferTresorMembership.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.TransferTresorMembershipResult:
                    _message = Zenlavo.AsyncApi.Messages.TransferTresorMembershipResult.Parser.ParseFrom(messageBytes);
                    break;
                // TresorAdded decodes to TresorState like TresorStateChange, while TresorRemoved
                // and TresorMemberRemoved decode to Empty.
                case TopicType.TresorAdded:
                    _message = Zenlavo.AsyncApi.Messages.TresorState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.TresorMemberAdded:
                    _message = Zenlavo.AsyncApi.Messages.TresorMemberState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.TresorMemberRemoved:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.TresorRemoved:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.UnseenRecentsCountCleared:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // Shares WatchDirectory and UnwatchDirectoryResult with StopWatchingDirectory.
                case TopicType.UnwatchDirectory:
                    _message = Zenlavo.AsyncApi.Messages.WatchDirectory.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.UnwatchDirectoryResult:
                    _message = Zenlavo.AsyncApi.Messages.UnwatchDirectoryResult.Parser.ParseFrom(messageBytes);
                    break;
                // Unwatching domain devices and watching them through WatchDomainDevicesRequest
                // both carry Empty and EmptyResult.
                case TopicType.UnwatchDomainDevices:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.UnwatchDomainDevicesResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // Shares RelPathWithTrash and UnwatchFileVersionsResult with
                // StopWatchingFileVersions.
                case TopicType.UnwatchFileVersions:
                    _message = Zenlavo.AsyncApi.Messages.RelPathWithTrash.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.UnwatchFileVersionsResult:
                    _message = Zenlavo.AsyncApi.Messages.UnwatchFileVersionsResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.UnwatchLiveLinkAccessLog:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.UnwatchLiveLinkAccessLogResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.UnwatchTresorActivity:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.UnwatchTresorActivityResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // Updating a consumption event has its own class pair, separate from logging one.
                case TopicType.UpdateLiveLinkConsumptionEvent:
                    _message = Zenlavo.AsyncApi.Messages.UpdateLiveLinkConsumptionEvent.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.UpdateLiveLinkConsumptionEventResult:
                    _message = Zenlavo.AsyncApi.Messages.UpdateLiveLinkConsumptionEventResult.Parser.ParseFrom(messageBytes);
                    break;
                // UpdateMetricsInfo sends MetricsInfo, not the SetMetricsInfo class used by
                // SetMetricsInfo.
                case TopicType.UpdateMetricsInfo:
                    _message = Zenlavo.AsyncApi.Messages.MetricsInfo.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.UpdateMetricsInfoResult:
                    _message = Zenlavo.AsyncApi.Messages.UpdateMetricsInfoResult.Parser.ParseFrom(messageBytes);
                    break;
                // Decodes to the class of UploadFileDirectlyResult.
                case TopicType.UploadFileDirectlyResponse:
                    _message = Zenlavo.AsyncApi.Messages.UploadFileDirectlyResult.Parser.ParseFrom(messageBytes);
                    break;
                // UploadFileRequest has its own class pair, separate from Upload.
                case TopicType.UploadFileRequest:
                    _message = Zenlavo.AsyncApi.Messages.UploadFileRequest.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.UploadFileRequestResult:
                    _message = Zenlavo.AsyncApi.Messages.UploadFileRequestResult.Parser.ParseFrom(messageBytes);
                    break;
                // Sends the same Upload class as the Upload topic.
                case TopicType.UploadRequest:
                    _message = Zenlavo.AsyncApi.Messages.Upload.Parser.ParseFrom(messageBytes);
                    break;
                // The survey URL reply decodes to GetSurveyUrlResult.
                case TopicType.UserSettingGetSurveyUrlResult:
                    _message = Zenlavo.AsyncApi.Messages.GetSurveyUrlResult.Parser.ParseFrom(messageBytes);
                    break;
                // UserspaceAdded decodes to UserspaceState, UserspaceRemoved to Empty.
                case TopicType.UserspaceAdded:
                    _message = Zenlavo.AsyncApi.Messages.UserspaceState.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.UserspaceRemoved:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                // Same classes as ValidateEmailDomain and its result.
                case TopicType.ValidateDomain:
                    _message = Zenlavo.AsyncApi.Messages.ValidateDomain.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ValidateDomainResult:
                    _message = Zenlavo.AsyncApi.Messages.ValidateDomainResult.Parser.ParseFrom(messageBytes);
                    break;
                // Sends an FSPath and replies ValidateFileSystemPathResult, as ValidateLocalPath
                // does.
                case TopicType.ValidateFileSystemPath:
                    _message = Zenlavo.AsyncApi.Messages.FSPath.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ValidateFileSystemPathResult:
                    _message = Zenlavo.AsyncApi.Messages.ValidateFileSystemPathResult.Parser.ParseFrom(messageBytes);
                    break;
                // Path element validation sends PathElement, and its reply class is specific to
                // this topic.
                case TopicType.ValidatePathElement:
                    _message = Zenlavo.AsyncApi.Messages.PathElement.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ValidatePathElementResult:
                    _message = Zenlavo.AsyncApi.Messages.ValidatePathElementResult.Parser.ParseFrom(messageBytes);
                    break;
                // The two sync path validation request topics send an FSPath, like
                // ValidateSyncPath and FileSystemPath further up.
                case TopicType.ValidateSyncPathForNewTresorRequest:
                    _message = Zenlavo.AsyncApi.Messages.FSPath.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ValidateSyncPathRequest:
                    _message = Zenlavo.AsyncApi.Messages.FSPath.Parser.ParseFrom(messageBytes);
                    break;
                // Validation by email sends Email, while ValidateTestUserRequest sends Empty.
                case TopicType.ValidateTestUserByEmail:
                    _message = Zenlavo.AsyncApi.Messages.Email.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ValidateTestUserByEmailResult:
                    _message = Zenlavo.AsyncApi.Messages.ValidateTestUserByEmailResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ValidateTestUserRequest:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.ValidateTestUserResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // The enum member is spelled Tresorname, yet it decodes to
                // ValidateTresorNameResult, like the ValidateTresorNameResult topic.
                case TopicType.ValidateTresornameResponse:
                    _message = Zenlavo.AsyncApi.Messages.ValidateTresorNameResult.Parser.ParseFrom(messageBytes);
                    break;
                // Decodes to ValidateUserNameResult, the class of the ValidateUserNameResult
                // topic.
                case TopicType.ValidateUsernameResponse:
                    _message = Zenlavo.AsyncApi.Messages.ValidateUserNameResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.VerifyEmailForFileRequestLink:
                    _message = Zenlavo.AsyncApi.Messages.VerifyEmailForLiveLink.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.VerifyEmailForFileRequestLinkResult:
                    _message = Zenlavo.AsyncApi.Messages.VerifyEmailForFileRequestLinkResult.Parser.ParseFrom(messageBytes);
                    break;
                // Email verification for a live link has its own request and result classes.
                case TopicType.VerifyEmailForLiveLink:
                    _message = Zenlavo.AsyncApi.Messages.VerifyEmailForLiveLink.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.VerifyEmailForLiveLinkResult:
                    _message = Zenlavo.AsyncApi.Messages.VerifyEmailForLiveLinkResult.Parser.ParseFrom(messageBytes);
                    break;
                // The fingerprint verification request sends VerifyTresorFingerprint.
                case TopicType.VerifyTresorFingerprintRequest:
                    _message = Zenlavo.AsyncApi.Messages.VerifyTresorFingerprint.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.VerifyTresorFingerprintResult:
                    _message = Zenlavo.AsyncApi.Messages.VerifyTresorFingerprintResult.Parser.ParseFrom(messageBytes);
                    break;
                // Shares WatchDirectory and WatchDirectoryResult with StartWatchingDirectory.
                case TopicType.WatchDirectoryRequest:
                    _message = Zenlavo.AsyncApi.Messages.WatchDirectory.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.WatchDirectoryResult:
                    _message = Zenlavo.AsyncApi.Messages.WatchDirectoryResult.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.WatchDomainDevicesRequest:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.WatchDomainDevicesResult:
                    _message = Zenlavo.AsyncApi.Messages.EmptyResult.Parser.ParseFrom(messageBytes);
                    break;
                // Shares RelPathWithTrash and WatchFileVersionsResult with
                // StartWatchingFileVersions.
                case TopicType.WatchFileVersionsRequest:
                    _message = Zenlavo.AsyncApi.Messages.RelPathWithTrash.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.WatchFileVersionsResult:
                    _message = Zenlavo.AsyncApi.Messages.WatchFileVersionsResult.Parser.ParseFrom(messageBytes);
                    break;
                // Shares WatchLiveLinkAccessLog and its result with
                // StartWatchingLiveLinkAccessLogList.
                case TopicType.WatchLiveLinkAccessLogRequest:
                    _message = Zenlavo.AsyncApi.Messages.WatchLiveLinkAccessLog.Parser.ParseFrom(messageBytes);
                    break;
                case TopicType.WatchLiveLinkAccessLogResult:
                    _message = Zenlavo.AsyncApi.Messages.WatchLiveLinkAccessLogResult.Parser.ParseFrom(messageBytes);
                    break;
                // Last listed topic. Any TopicType value not matched by a label above, this one
                // too if its label were removed, goes to default.
                case TopicType.WatchTresorActivityRequest:
                    _message = Zenlavo.AsyncApi.Messages.Empty.Parser.ParseFrom(messageBytes);
                    // Ends the final case. Without it the compiler rejects the switch, since
                    // control may not run from this case into default.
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
        /// The Error a reply carries (its Error property, by the same convention the wrapper reads
        /// replies with) when its code is not Success; null otherwise.
        /// </summary>
        public Error Error
        {
            // Each read repeats the reflection lookup below but not the decode, since Message
            // comes from the Lazy. If the decode failed, this getter throws the stored exception
            // instead of returning null.
            get
            {
                // GetProperty with a return type finds a public property named Error whose type is
                // Error; on a message class without one it returns null, so ?. yields null and the
                // as-cast leaves error null. Message is read twice here, and both reads return the
                // same cached instance. For example, a payload decoded as a class that declares no
                // such property always reports no error.
                var error = Message.GetType().GetProperty("Error", typeof(Error))?.GetValue(Message) as Error;
                // A present Error whose code is Success counts as no error. For example, a reply
                // whose Error.Code is Success returns null here, one with any other code returns
                // the Error object itself, and a reply whose Error field is unset also returns
                // null, because protobuf leaves an unset message field null.
                return error != null && error.Code != Error.Types.ErrorCode.Success ? error : null;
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
