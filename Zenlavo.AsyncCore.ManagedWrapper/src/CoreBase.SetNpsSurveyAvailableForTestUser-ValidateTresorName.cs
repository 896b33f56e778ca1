using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf;
using Zenlavo.AsyncApi.Messages;
using static Zenlavo.AsyncCore.ManagedWrapper.ProtoBufExtensions;

namespace Zenlavo.AsyncCore.ManagedWrapper
{
    public abstract partial class CoreBase
    {
        /// <summary>
        /// Message string: setNpsSurveyAvailableForTestUser
        /// Topic: Automation::TEST_USER_ONLY
        /// Topic type: com.zenlavo.tresor.Email
        /// Response: As SetNpsSurveyAvailableForTestUserResult response message
        /// </summary>
        /// <param name="email">
        ///  
        ///                 Field: Email
        ///                 Type:  string
        ///                 In/Out: In
        ///                 Required: False
        ///                 Default value: (empty)
        ///              </param>
        /// <param name="cancellationToken">Cancellation token</param>
        public static System.Threading.Tasks.Task<global::Zenlavo.AsyncApi.Messages.SetNpsSurveyAvailableForTestUserResult> SetNpsSurveyAvailableForTestUserAsync(string email = default, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // The generated Protobuf class for the Email message names its field Email_, because a
            // member can't share its enclosing type's name. The string passes through
            // ToProtobufString because email defaults to null and a generated Protobuf string
            // setter rejects null.
            return SetNpsSurveyAvailableForTestUserAsync(new global::Zenlavo.AsyncApi.Messages.Email { Email_ = email.ToProtobufString() }, cancellationToken);
        }

        /// <summary>
        /// Message string: setPauseSync
        /// Response: As SetPauseSyncResult response message
        /// </summary>
        /// <param name="message">Request message</param>
        /// <param name="cancellationToken">Cancellation token</param>
        public static System.Threading.Tasks.Task<global::Zenlavo.AsyncApi.Messages.SetPauseSyncResult> SetPauseSyncAsync(global::Zenlavo.AsyncApi.Messages.SetPauseSync message, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // The five default arguments fill positional parameters of SendMessageAsync ahead of
            // the message, so their count and order must match that signature. The request topic
            // and the result topic form a pair, and mixing them up would send or await the wrong
            // message type.
            return SendMessageAsync<global::Zenlavo.AsyncApi.Messages.SetPauseSyncResult>(global::Zenlavo.AsyncApi.Messages.Topic.Types.Type.SetPauseSync, global::Zenlavo.AsyncApi.Messages.Topic.Types.Type.SetPauseSyncResult, default, default, default, default, default, message, cancellationToken: cancellationToken, callerMemberName: "SetPauseSyncAsync");
        }

        /// <summary>
        /// Message string: setPauseSync
        /// Topic: Sync::SYNC
        /// Topic type: com.zenlavo.tresor.Sync
        /// Response: As SetPauseSyncResult response message
        /// </summary>
        /// <param name="pause">
        ///  
        ///                 Field: Pause
        ///                 Type:  bool
        ///                 In/Out: In
        ///                 Required: False
        ///                 Default value: False
        ///              </param>
        /// <param name="cancellationToken">Cancellation token</param>
        public static System.Threading.Tasks.Task<global::Zenlavo.AsyncApi.Messages.SetPauseSyncResult> SetPauseSyncAsync(bool pause = default, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // The call resolves to the message overload because its first argument is a
            // SetPauseSync. A bool left at its default sends Pause = false, which matches the
            // documented proto default.
            return SetPauseSyncAsync(new global::Zenlavo.AsyncApi.Messages.SetPauseSync { Pause = pause }, cancellationToken);
        }

        /// <summary>
        /// Message string: setPrefetchType
        /// Response: As SetPrefetchTypeResult response message
        /// </summary>
        /// <param name="message">Request message</param>
        /// <param name="cancellationToken">Cancellation token</param>
        public static System.Threading.Tasks.Task<global::Zenlavo.AsyncApi.Messages.SetPrefetchTypeResult> SetPrefetchTypeAsync(global::Zenlavo.AsyncApi.Messages.SetPrefetchType message, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // The topic pair here is SetPrefetchType and SetPrefetchTypeResult, and it must stay
            // matched with the generic result type.
            return SendMessageAsync<global::Zenlavo.AsyncApi.Messages.SetPrefetchTypeResult>(global::Zenlavo.AsyncApi.Messages.Topic.Types.Type.SetPrefetchType, global::Zenlavo.AsyncApi.Messages.Topic.Types.Type.SetPrefetchTypeResult, default, default, default, default, default, message, cancellationToken: cancellationToken, callerMemberName: "SetPrefetchTypeAsync");
        }

        /// <summary>
        /// Message string: setPrefetchType
        /// Topic: Sync::SYNC
        /// Topic type: com.zenlavo.tresor.Sync
        /// Response: As SetPrefetchTypeResult response message
        /// </summary>
        /// <param name="type">
        ///  
        ///                 Field: Type
        ///                 Type:  enum com.zenlavo.tresor.ZenlavoConfig.PrefetchType
        ///                 In/Out: In
        ///                 Required: False
        ///                 Default value: DirectoriesOnly
        ///              </param>
        /// <param name="cancellationToken">Cancellation token</param>
        public static System.Threading.Tasks.Task<global::Zenlavo.AsyncApi.Messages.SetPrefetchTypeResult> SetPrefetchTypeAsync(global::Zenlavo.AsyncApi.Messages.ZenlavoConfig.Types.PrefetchType type = global::Zenlavo.AsyncApi.Messages.ZenlavoConfig.Types.PrefetchType.DirectoriesOnly, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // The default DirectoriesOnly repeats the proto default given in the doc comment, so
            // leaving it out and sending it produce the same field value.
            return SetPrefetchTypeAsync(new global::Zenlavo.AsyncApi.Messages.SetPrefetchType { Type = type }, cancellationToken);
        }

        /// <summary>
        /// Message string: setProxySettings
        /// Response: As SetProxySettingsResult response message
        /// </summary>
        /// <param name="message">Request message</param>
        /// <param name="cancellationToken">Cancellation token</param>
        public static System.Threading.Tasks.Task<global::Zenlavo.AsyncApi.Messages.SetProxySettingsResult> SetProxySettingsAsync(global::Zenlavo.AsyncApi.Messages.ProxySettings message, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // The request type is ProxySettings, not a Set-prefixed message, so the topic enum
            // here, not the message class name, decides which operation runs.
            return SendMessageAsync<global::Zenlavo.AsyncApi.Messages.SetProxySettingsResult>(global::Zenlavo.AsyncApi.Messages.Topic.Types.Type.SetProxySettings, global::Zenlavo.AsyncApi.Messages.Topic.Types.Type.SetProxySettingsResult, default, default, default, default, default, message, cancellationToken: cancellationToken, callerMemberName: "SetProxySettingsAsync");
        }

        /// <summary>
        /// Message string: setProxySettings
        /// Topic: Request::REQUEST
        /// Topic type: com.zenlavo.tresor.ProxySettings
        /// Response: As SetProxySettingsResult response message
        /// </summary>
        /// <param name="useSystemProxy">
        ///  
        ///                 Field: UseSystemProxy
        ///                 Type:  bool
        ///                 In/Out: In
        ///                 Required: False
        ///                 Default value: False
        ///              </param>
        /// <param name="type">
        ///  
        ///                 Field: Type
        ///                 Type:  enum com.zenlavo.tresor.ProxySettings.ProxyType
        ///                 In/Out: In
        ///                 Required: False
        ///                 Default value: No
        ///              </param>
        /// <param name="host">
        ///  
        ///                 Field: Host
        ///                 Type:  string
        ///                 In/Out: In
        ///                 Required: False
        ///                 Default value: (empty)
        ///              </param>
        /// <param name="port">
        ///  
        ///                 Field: Port
        ///                 Type:  uint32
        ///                 In/Out: In
        ///                 Required: False
        ///                 Default value: 0
        ///              </param>
        /// <param name="useAuth">
        ///  
        ///                 Field: UseAuth
        ///                 Type:  bool
        ///                 In/Out: In
        ///                 Required: False
        ///                 Default value: False
        ///              </param>
        /// <param name="userName">
        ///  
        ///                 Field: UserName
        ///                 Type:  string
        ///                 In/Out: In
        ///                 Required: False
        ///                 Default value: (empty)
        ///              </param>
        /// <param name="password">
        ///  
        ///                 Field: Password
        ///                 Type:  string
        ///                 In/Out: In
        ///                 Required: False
        ///                 Default value: (empty)
        ///              </param>
        /// <param name="cancellationToken">Cancellation token</param>
        public static System.Threading.Tasks.Task<global::Zenlavo.AsyncApi.Messages.SetProxySettingsResult> SetProxySettingsAsync(bool useSystemProxy = default, global::Zenlavo.AsyncApi.Messages.ProxySettings.Types.ProxyType type = global::Zenlavo.AsyncApi.Messages.ProxySettings.Types.ProxyType.No, string host = default, uint port = default, bool useAuth = default, string userName = default, string password = default, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // Every string field goes through ToProtobufString, because host, userName and
            // password default to null and Protobuf string setters reject null. Port is a uint32
            // in the proto and so takes the C# uint unchanged. A port of 0 is its default value.
            return SetProxySettingsAsync(new global::Zenlavo.AsyncApi.Messages.ProxySettings { UseSystemProxy = useSystemProxy, Type = type, Host = host.ToProtobufString(), Port = port, UseAuth = useAuth, UserName = userName.ToProtobufString(), Password = password.ToProtobufString() }, cancellationToken);
        }

        /// <summary>
        /// Message string: setRefreshRate
        /// Response: As SetRefreshRateResult response message
        /// </summary>
        /// <param name="message">Request message</param>
        /// <param name="cancellationToken">Cancellation token</param>
        public static System.Threading.Tasks.Task<global::Zenlavo.AsyncApi.Messages.SetRefreshRateResult> SetRefreshRateAsync(global::Zenlavo.AsyncApi.Messages.RefreshRate message, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // The request type RefreshRate carries the rate enum and the timeout together in one
            // message.
            return SendMessageAsync<global::Zenlavo.AsyncApi.Messages.SetRefreshRateResult>(global::Zenlavo.AsyncApi.Messages.Topic.Types.Type.SetRefreshRate, global::Zenlavo.AsyncApi.Messages.Topic.Types.Type.SetRefreshRateResult, default, default, default, default, default, message, cancellationToken: cancellationToken, callerMemberName: "SetRefreshRateAsync");
        }

        /// <summary>
        /// Message string: setRefreshRate
        /// Topic: Config::CONFIG
        /// Topic type: com.zenlavo.tresor.RefreshRate
        /// Response: As SetRefreshRateResult response message
        /// </summary>
        /// <param name="rate">
        ///  
        ///                 Field: Rate
        ///                 Type:  enum com.zenlavo.tresor.GlobalState.RefreshRate
        ///                 In/Out: In
        ///                 Required: False
        ///                 Default value: Normal
        ///              </param>
        /// <param name="timeout">
        ///  
        ///                 Field: Timeout
        ///                 Type:  uint32
        ///                 In/Out: In
        ///                 Required: False
        ///                 Default value: 0
        ///              </param>
        /// <param name="cancellationToken">Cancellation token</param>
        public static System.Threading.Tasks.Task<global::Zenlavo.AsyncApi.Messages.SetRefreshRateResult> SetRefreshRateAsync(global::Zenlavo.AsyncApi.Messages.GlobalState.Types.RefreshRate rate = global::Zenlavo.AsyncApi.Messages.GlobalState.Types.RefreshRate.Normal, uint timeout = default, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // Rate defaults to Normal and timeout to 0. Both match the proto defaults listed
            // above, so a call with no arguments sends a message with every field at its default.
            return SetRefreshRateAsync(new global::Zenlavo.AsyncApi.Messages.RefreshRate { Rate = rate, Timeout = timeout }, cancellationToken);
        }

        /// <summary>
        /// Message string: setTestExperimentalByEmail
        /// Response: As SetTestExperimentalByEmailResult response message
        /// </summary>
        /// <param name="message">Request message</param>
        /// <param name="cancellationToken">Cancellation token</param>
        public static System.Threading.Tasks.Task<global::Zenlavo.AsyncApi.Messages.SetTestExperimentalByEmailResult> SetTestExperimentalByEmailAsync(global::Zenlavo.AsyncApi.Messages.SetTestExperimentalByEmail message, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // The topic pair belongs to the Automation::TEST_USER_ONLY group named in the
            // overload's doc comment.
            return SendMessageAsync<global::Zenlavo.AsyncApi.Messages.SetTestExperimentalByEmailResult>(global::Zenlavo.AsyncApi.Messages.Topic.Types.Type.SetTestExperimentalByEmail, global::Zenlavo.AsyncApi.Messages.Topic.Types.Type.SetTestExperimentalByEmailResult, default, default, default, default, default, message, cancellationToken: cancellationToken, callerMemberName: "SetTestExperimentalByEmailAsync");
        }

        /// <summary>
        /// Message string: setTestExperimentalByEmail
        /// Topic: Automation::TEST_USER_ONLY
        /// Topic type: com.zenlavo.tresor.TestExperimentalByEmail
        /// Response: As SetTestExperimentalByEmailResult response message
        /// </summary>
        /// <param name="email">
        ///  
        ///                 Field: Email
        ///                 Type:  string
        ///                 In/Out: In
        ///                 Required: False
        ///                 Default value: (empty)
        ///              </param>
        /// <param name="inner">
        ///  
        ///                 Field: Inner
        ///                 Type:  message com.zenlavo.tresor.SetTestExperimental
        ///                 In/Out: In
        ///                 Required: False
        ///              </param>
        /// <param name="cancellationToken">Cancellation token</param>
        public static System.Threading.Tasks.Task<global::Zenlavo.AsyncApi.Messages.SetTestExperimentalByEmailResult> SetTestExperimentalByEmailAsync(string email = default, global::Zenlavo.AsyncApi.Messages.SetTestExperimental inner = default, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // Inner is a message-typed field and is assigned as given, with no conversion. A null
            // inner leaves the field unset, which Protobuf message setters accept, while the email
            // string still needs ToProtobufString.
            return SetTestExperimentalByEmailAsync(new global::Zenlavo.AsyncApi.Messages.SetTestExperimentalByEmail { Email = email.ToProtobufString(), Inner = inner }, cancellationToken);
        }

        /// <summary>
        /// Message string: setTestUserConfig
        /// Response: As SetTestUserConfigResult response message
        /// </summary>
        /// <param name="message">Request message</param>
        /// <param name="cancellationToken">Cancellation token</param>
        public static System.Threading.Tasks.Task<global::Zenlavo.AsyncApi.Messages.SetTestUserConfigResult> SetTestUserConfigAsync(global::Zenlavo.AsyncApi.Messages.TestUserConfig message, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // The request type is TestUserConfig, and the topic pair SetTestUserConfig and
            // SetTestUserConfigResult must match the generic argument.
            return SendMessageAsync<global::Zenlavo.AsyncApi.Messages.SetTestUserConfigResult>(global::Zenlavo.AsyncApi.Messages.Topic.Types.Type.SetTestUserConfig, global::Zenlavo.AsyncApi.Messages.Topic.Types.Type.SetTestUserConfigResult, default, default, default, default, default, message, cancellationToken: cancellationToken, callerMemberName: "SetTestUserConfigAsync");
        }

        /// <summary>
        /// Message string: setTestUserConfig
        /// Topic: Automation::TEST_USER_ONLY
        /// Topic type: com.zenlavo.tresor.TestUserConfig
        /// Response: As SetTestUserConfigResult response message
        /// </summary>
        /// <param name="email">
        ///  
        ///                 Field: Email
        ///                 Type:  string
        ///                 In/Out: In
        ///                 Required: False
        ///                 Default value: (empty)
        ///              </param>
        /// <param name="allowSyncPolicy">
        ///  
        ///                 Field: AllowSyncPolicy
        ///                 Type:  bool
        ///                 In/Out: In
        ///                 Required: False
        ///                 Default value: False
        ///              </param>
        /// <param name="allowSyncLimits">
        ///  
        ///                 Field: AllowSyncLimits
        ///                 Type:  bool
        ///                 In/Out: In
        ///                 Required: False
        ///                 Default value: False
        ///              </param>
        /// <param name="subdomain">
        ///  
        ///                 Field: Subdomain
        ///                 Type:  string
        ///                 In/Out: In
        ///                 Required: False
        ///                 Default value: (empty)
        ///              </param>
        /// <param name="disableUnlimitedEsignCount">
        ///  
        ///                 Field: DisableUnlimitedEsignCount
        ///                 Type:  bool
        ///                 In/Out: In
        ///                 Required: False
        ///                 Default value: False
        ///              </param>
        /// <param name="mockRegistrationDate">
        ///  
        ///                 Field: MockRegistrationDate
        ///                 Type:  int64
        ///                 In/Out: In
        ///                 Required: False
        ///                 Default value: 0
        ///              </param>
        /// <param name="apiShieldFixedAlgorithmParameters">
        ///  
        ///                 Field: ApiShieldFixedAlgorithmParameters
        ///                 Type:  string
        ///                 In/Out: In
        ///                 Required: False
        ///                 Default value: (empty)
        ///              </param>
        /// <param name="apiShieldTestSpecificId">
        ///  
        ///                 Field: ApiShieldTestSpecificId
        ///                 Type:  string
        ///                 In/Out: In
        ///                 Required: False
        ///                 Default value: (empty)
        ///              </param>
        /// <param name="cancellationToken">Cancellation token</param>
        public static System.Threading.Tasks.Task<global::Zenlavo.AsyncApi.Messages.SetTestUserConfigResult> SetTestUserConfigAsync(string email = default, bool allowSyncPolicy = default, bool allowSyncLimits = default, string subdomain = default, bool disableUnlimitedEsignCount = default, long mockRegistrationDate = default, string apiShieldFixedAlgorithmParameters = default, string apiShieldTestSpecificId = default, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // All four strings go through ToProtobufString because each defaults to null. The
            // bools and the long are value types, so their defaults (false, 0) are sent as they
            // are.
            return SetTestUserConfigAsync(new global::Zenlavo.AsyncApi.Messages.TestUserConfig { Email = email.ToProtobufString(), AllowSyncPolicy = allowSyncPolicy, AllowSyncLimits = allowSyncLimits, Subdomain = subdomain.ToProtobufString(), DisableUnlimitedEsignCount = disableUnlimitedEsignCount, MockRegistrationDate = mockRegistrationDate, ApiShieldFixedAlgorithmParameters = apiShieldFixedAlgorithmParameters.ToProtobufString(), ApiShieldTestSpecificId = apiShieldTestSpecificId.ToProtobufString() }, cancellationToken);
        }

        /// <summary>
        /// Message string: setTestUserSurvey
        /// Response: As SetTestUserSurveyResult response message
        /// </summary>
        /// <param name="message">Request message</param>
        /// <param name="cancellationToken">Cancellation token</param>
        public static System.Threading.Tasks.Task<global::Zenlavo.AsyncApi.Messages.SetTestUserSurveyResult> SetTestUserSurveyAsync(global::Zenlavo.AsyncApi.Messages.SetTestUserSurvey message, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // The topic pair is SetTestUserSurvey and SetTestUserSurveyResult. The request goes
            // out exactly as the caller built it.
            return SendMessageAsync<global::Zenlavo.AsyncApi.Messages.SetTestUserSurveyResult>(global::Zenlavo.AsyncApi.Messages.Topic.Types.Type.SetTestUserSurvey, global::Zenlavo.AsyncApi.Messages.Topic.Types.Type.SetTestUserSurveyResult, default, default, default, default, default, message, cancellationToken: cancellationToken, callerMemberName: "SetTestUserSurveyAsync");
        }

        /// <summary>
        /// Message string: setTestUserSurvey
        /// Topic: Automation::TEST_USER_ONLY
        /// Topic type: com.zenlavo.tresor.SetTestUserSurvey
        /// Response: As SetTestUserSurveyResult response message
        /// </summary>
        /// <param name="email">
        ///  
        ///                 Field: Email
        ///                 Type:  string
        ///                 In/Out: In
        ///                 Required: False
        ///                 Default value: (empty)
        ///              </param>
        /// <param name="surveyVariants">
        ///  
        ///                 Field: SurveyVariant
        ///                 Type:  repeated string
        ///                 In/Out: In
        ///                 Required: False
        ///              </param>
        /// <param name="cancellationToken">Cancellation token</param>
        public static System.Threading.Tasks.Task<global::Zenlavo.AsyncApi.Messages.SetTestUserSurveyResult> SetTestUserSurveyAsync(string email = default, System.Collections.Generic.IEnumerable<string> surveyVariants = default, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // Only the scalar field can be set in the initializer. Generated repeated fields are
            // read-only properties, so they are filled after the object is built.
            var value = new global::Zenlavo.AsyncApi.Messages.SetTestUserSurvey { Email = email.ToProtobufString() };
            // surveyVariants defaults to null, and the items are appended through SafeAddRange
            // rather than assigned.
            value.SurveyVariant.SafeAddRange(surveyVariants);
            return SetTestUserSurveyAsync(value, cancellationToken);
        }

        /// <summary>
        /// Message string: startTracing
        /// Response: As StartTracingResult response message
        /// </summary>
        /// <param name="message">Request message</param>
        /// <param name="cancellationToken">Cancellation token</param>
        public static System.Threading.Tasks.Task<global::Zenlavo.AsyncApi.Messages.StartTracingResult> StartTracingAsync(global::Zenlavo.AsyncApi.Messages.StartTracing message, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // The request and result topics both come from the StartTracing pair in the
            // Development::DEVELOPMENT group.
            return SendMessageAsync<global::Zenlavo.AsyncApi.Messages.StartTracingResult>(global::Zenlavo.AsyncApi.Messages.Topic.Types.Type.StartTracing, global::Zenlavo.AsyncApi.Messages.Topic.Types.Type.StartTracingResult, default, default, default, default, default, message, cancellationToken: cancellationToken, callerMemberName: "StartTracingAsync");
        }

        /// <summary>
        /// Message string: startTracing
        /// Topic: Development::DEVELOPMENT
        /// Topic type: com.zenlavo.tresor.StartTracing
        /// Response: As StartTracingResult response message
        /// </summary>
        /// <param name="fileName">
        ///  
        ///                 Field: FileName
        ///                 Type:  string
        ///                 In/Out: In
        ///                 Required: False
        ///                 Default value: (empty)
        ///              </param>
        /// <param name="categories">
        ///  
        ///                 Field: Category
        ///                 Type:  repeated enum com.zenlavo.tresor.StartTracing.TraceCategory
        ///                 In/Out: In
        ///                 Required: False
        ///              </param>
        /// <param name="cancellationToken">Cancellation token</param>
        public static System.Threading.Tasks.Task<global::Zenlavo.AsyncApi.Messages.StartTracingResult> StartTracingAsync(string fileName = default, System.Collections.Generic.IEnumerable<global::Zenlavo.AsyncApi.Messages.StartTracing.Types.TraceCategory> categories = default, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // fileName defaults to null, so it is converted before assignment. The categories are
            // added on the next line because Category is a read-only repeated field.
            var value = new global::Zenlavo.AsyncApi.Messages.StartTracing { FileName = fileName.ToProtobufString() };
            // The categories sequence may be the default null. SafeAddRange appends in enumeration
            // order.
            value.Category.SafeAddRange(categories);
            return StartTracingAsync(value, cancellationToken);
        }

        /// <summary>
        /// Message string: stopTracing
        /// Topic: Development::DEVELOPMENT
        /// Topic type: com.zenlavo.tresor.StopTracing
        /// Response: As EmptyResult response message
        /// </summary>
        /// <param name="cancellationToken">Cancellation token</param>
        public static System.Threading.Tasks.Task StopTracingAsync(System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // This call passes no payload and none of the five positional defaults, and relies on
            // named arguments for the rest. The EmptyResult reply is awaited but exposed only as a
            // plain Task, so callers get completion or failure and no value.
            return SendMessageAsync<global::Zenlavo.AsyncApi.Messages.EmptyResult>(global::Zenlavo.AsyncApi.Messages.Topic.Types.Type.StopTracing, global::Zenlavo.AsyncApi.Messages.Topic.Types.Type.StopTracingResult, cancellationToken: cancellationToken, callerMemberName: "StopTracingAsync");
        }

        /// <summary>
        /// Message string: submitMetric
        /// Response: As SubmitMetricResult response message
        /// </summary>
        /// <param name="message">Request message</param>
        /// <param name="cancellationToken">Cancellation token</param>
        public static System.Threading.Tasks.Task<global::Zenlavo.AsyncApi.Messages.SubmitMetricResult> SubmitMetricAsync(global::Zenlavo.AsyncApi.Messages.Metric message, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // The request type is Metric, and the result type must match the SubmitMetric topic
            // pair.
            return SendMessageAsync<global::Zenlavo.AsyncApi.Messages.SubmitMetricResult>(global::Zenlavo.AsyncApi.Messages.Topic.Types.Type.SubmitMetric, global::Zenlavo.AsyncApi.Messages.Topic.Types.Type.SubmitMetricResult, default, default, default, default, default, message, cancellationToken: cancellationToken, callerMemberName: "SubmitMetricAsync");
        }

        /// <summary>
        /// Message string: submitMetric
        /// Topic: Config::CONFIG
        /// Topic type: com.zenlavo.tresor.Metric
        /// Response: As SubmitMetricResult response message
        /// </summary>
        /// <param name="type">
        ///  
        ///                 Field: Type
        ///                 Type:  enum com.zenlavo.tresor.Metric.MetricType
        ///                 In/Out: In
        ///                 Required: False
        ///                 Default value: Event
        ///              </param>
        /// <param name="name">
        ///  
        ///                 Field: Name
        ///                 Type:  string
        ///                 In/Out: In
        ///                 Required: False
        ///                 Default value: (empty)
        ///              </param>
        /// <param name="properties">
        ///  
        ///                 Field: Property
        ///                 Type:  repeated message com.zenlavo.tresor.Metric.Property
        ///                 In/Out: In
        ///                 Required: False
        ///              </param>
        /// <param name="duration">
        ///  
        ///                 Field: Duration
        ///                 Type:  uint32
        ///                 In/Out: In
        ///                 Required: False
        ///                 Default value: 0
        ///              </param>
        /// <param name="value">
        ///  
        ///                 Field: Value
        ///                 Type:  double
        ///                 In/Out: In
        ///                 Required: False
        ///                 Default value: 0
        ///              </param>
        /// <param name="min">
        ///  
        ///                 Field: Min
        ///                 Type:  double
        ///                 In/Out: In
        ///                 Required: False
        ///                 Default value: 0
        ///              </param>
        /// <param name="max">
        ///  
        ///                 Field: Max
        ///                 Type:  double
        ///                 In/Out: In
        ///                 Required: False
        ///                 Default value: 0
        ///              </param>
        /// <param name="count">
        ///  
        ///                 Field: Count
        ///                 Type:  uint64
        ///                 In/Out: In
        ///                 Required: False
        ///                 Default value: 0
        ///              </param>
        /// <param name="stdDev">
        ///  
        ///                 Field: StdDev
        ///                 Type:  double
        ///                 In/Out: In
        ///                 Required: False
        ///                 Default value: 0
        ///              </param>
        /// <param name="aggregationTime">
        ///  
        ///                 Field: AggregationTime
        ///                 Type:  uint32
        ///                 In/Out: In
        ///                 Required: False
        ///                 Default value: 0
        ///              </param>
        /// <param name="cancellationToken">Cancellation token</param>
        public static System.Threading.Tasks.Task<global::Zenlavo.AsyncApi.Messages.SubmitMetricResult> SubmitMetricAsync(global::Zenlavo.AsyncApi.Messages.Metric.Types.MetricType type = global::Zenlavo.AsyncApi.Messages.Metric.Types.MetricType.Event, string name = default, System.Collections.Generic.IEnumerable<global::Zenlavo.AsyncApi.Messages.Metric.Types.Property> properties = default, uint duration = default, double value = default, double min = default, double max = default, ulong count = default, double stdDev = default, uint aggregationTime = default, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // The local is named metric, not value, because a parameter is already called value.
            // All numeric fields default to 0 and type defaults to Event, matching the proto
            // defaults.
            var metric = new global::Zenlavo.AsyncApi.Messages.Metric { Type = type, Name = name.ToProtobufString(), Duration = duration, Value = value, Min = min, Max = max, Count = count, StdDev = stdDev, AggregationTime = aggregationTime };
            // Properties are appended after construction because the Property repeated field can't
            // be set in an initializer. A null properties argument is the default.
            metric.Property.SafeAddRange(properties);
            return SubmitMetricAsync(metric, cancellationToken);
        }

        /// <summary>
        /// Message string: suggestValidPathElement
        /// Response: As SuggestValidPathElementResult response message
        /// </summary>
        /// <param name="message">Request message</param>
        /// <param name="cancellationToken">Cancellation token</param>
        public static System.Threading.Tasks.Task<global::Zenlavo.AsyncApi.Messages.SuggestValidPathElementResult> SuggestValidPathElementAsync(global::Zenlavo.AsyncApi.Messages.PathElement message, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // PathElement is shared with SuggestValidWindowsFSPathElement and ValidatePathElement.
            // Only the topic pair tells these three requests apart.
            return SendMessageAsync<global::Zenlavo.AsyncApi.Messages.SuggestValidPathElementResult>(global::Zenlavo.AsyncApi.Messages.Topic.Types.Type.SuggestValidPathElement, global::Zenlavo.AsyncApi.Messages.Topic.Types.Type.SuggestValidPathElementResult, default, default, default, default, default, message, cancellationToken: cancellationToken, callerMemberName: "SuggestValidPathElementAsync");
        }

        /// <summary>
        /// Message string: suggestValidPathElement
        /// Topic: PathValidation::PATH_VALIDATION
        /// Topic type: com.zenlavo.tresor.PathElement
        /// Response: As SuggestValidPathElementResult response message
        /// </summary>
        /// <param name="path">
        ///  
        ///                 Field: Path
        ///                 Type:  string
        ///                 In/Out: In/Out
        ///                 Required: False
        ///                 Default value: (empty)
        ///              </param>
        /// <param name="cancellationToken">Cancellation token</param>
        public static System.Threading.Tasks.Task<global::Zenlavo.AsyncApi.Messages.SuggestValidPathElementResult> SuggestValidPathElementAsync(string path = default, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // Path is marked In/Out in the proto, but this wrapper only sends it. Any changed
            // value comes back inside the result message.
            return SuggestValidPathElementAsync(new global::Zenlavo.AsyncApi.Messages.PathElement { Path = path.ToProtobufString() }, cancellationToken);
        }

        /// <summary>
        /// Message string: suggestValidWindowsFSPathElement
        /// Response: As SuggestValidWindowsFSPathElementResult response message
        /// </summary>
        /// <param name="message">Request message</param>
        /// <param name="cancellationToken">Cancellation token</param>
        public static System.Threading.Tasks.Task<global::Zenlavo.AsyncApi.Messages.SuggestValidWindowsFSPathElementResult> SuggestValidWindowsFSPathElementAsync(global::Zenlavo.AsyncApi.Messages.PathElement message, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // This call uses the same PathElement request type as SuggestValidPathElement with a
            // different topic pair, so copying between the two needs both topics changed.
            return SendMessageAsync<global::Zenlavo.AsyncApi.Messages.SuggestValidWindowsFSPathElementResult>(global::Zenlavo.AsyncApi.Messages.Topic.Types.Type.SuggestValidWindowsFSPathElement, global::Zenlavo.AsyncApi.Messages.Topic.Types.Type.SuggestValidWindowsFSPathElementResult, default, default, default, default, default, message, cancellationToken: cancellationToken, callerMemberName: "SuggestValidWindowsFSPathElementAsync");
        }

        /// <summary>
        /// Message string: suggestValidWindowsFSPathElement
        /// Topic: PathValidation::PATH_VALIDATION
        /// Topic type: com.zenlavo.tresor.PathElement
        /// Response: As SuggestValidWindowsFSPathElementResult response message
        /// </summary>
        /// <param name="path">
        ///  
        ///                 Field: Path
        ///                 Type:  string
        ///                 In/Out: In/Out
        ///                 Required: False
        ///                 Default value: (empty)
        ///              </param>
        /// <param name="cancellationToken">Cancellation token</param>
        public static System.Threading.Tasks.Task<global::Zenlavo.AsyncApi.Messages.SuggestValidWindowsFSPathElementResult> SuggestValidWindowsFSPathElementAsync(string path = default, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // path defaults to null, so it goes through ToProtobufString before being set on the
            // message.
            return SuggestValidWindowsFSPathElementAsync(new global::Zenlavo.AsyncApi.Messages.PathElement { Path = path.ToProtobufString() }, cancellationToken);
        }

        /// <summary>
        /// Message string: testGetPlatform
        /// Topic: Automation::AUTOMATION
        /// Topic type: com.zenlavo.tresor.EmptyResult
        /// Response: As TestGetPlatformResult response message
        /// </summary>
        /// <param name="cancellationToken">Cancellation token</param>
        public static System.Threading.Tasks.Task<global::Zenlavo.AsyncApi.Messages.TestGetPlatformResult> TestGetPlatformAsync(System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // This call has no payload, so the request carries only the topic. The response type
            // TestGetPlatformResult must match the TestGetPlatformResult topic.
            return SendMessageAsync<global::Zenlavo.AsyncApi.Messages.TestGetPlatformResult>(global::Zenlavo.AsyncApi.Messages.Topic.Types.Type.TestGetPlatform, global::Zenlavo.AsyncApi.Messages.Topic.Types.Type.TestGetPlatformResult, cancellationToken: cancellationToken, callerMemberName: "TestGetPlatformAsync");
        }

        /// <summary>
        /// Message string: testMarkMessageBoundary
        /// Topic: Automation::AUTOMATION
        /// Topic type: com.zenlavo.tresor.EmptyResult
        /// Response: As EmptyResult response message
        /// </summary>
        /// <param name="cancellationToken">Cancellation token</param>
        public static System.Threading.Tasks.Task TestMarkMessageBoundaryAsync(System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // The reply is typed as EmptyResult and the method returns a non-generic Task, so only
            // completion or failure reaches the caller.
            return SendMessageAsync<global::Zenlavo.AsyncApi.Messages.EmptyResult>(global::Zenlavo.AsyncApi.Messages.Topic.Types.Type.TestMarkMessageBoundary, global::Zenlavo.AsyncApi.Messages.Topic.Types.Type.TestMarkMessageBoundaryResult, cancellationToken: cancellationToken, callerMemberName: "TestMarkMessageBoundaryAsync");
        }

        /// <summary>
        /// Message string: testServerGenerateQueryId
        /// Topic: Automation::AUTOMATION
        /// Topic type: com.zenlavo.tresor.EmptyResult
        /// Response: As TestServerGenerateQueryIdResult response message
        /// </summary>
        /// <param name="cancellationToken">Cancellation token</param>
        public static System.Threading.Tasks.Task<global::Zenlavo.AsyncApi.Messages.TestServerGenerateQueryIdResult> TestServerGenerateQueryIdAsync(System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // This call has no payload. The generated query id comes back only in
            // TestServerGenerateQueryIdResult.
            return SendMessageAsync<global::Zenlavo.AsyncApi.Messages.TestServerGenerateQueryIdResult>(global::Zenlavo.AsyncApi.Messages.Topic.Types.Type.TestServerGenerateQueryId, global::Zenlavo.AsyncApi.Messages.Topic.Types.Type.TestServerGenerateQueryIdResult, cancellationToken: cancellationToken, callerMemberName: "TestServerGenerateQueryIdAsync");
        }

        /// <summary>
        /// Message string: unmountDrive
        /// Topic: Drive::DRIVE
        /// Topic type: com.zenlavo.tresor.EmptyResult
        /// Response: As EmptyResult response message
        /// </summary>
        /// <param name="cancellationToken">Cancellation token</param>
        public static System.Threading.Tasks.Task UnmountDriveAsync(System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // This call sends no arguments, so it can't select which drive to unmount. The
            // EmptyResult reply only signals completion.
            return SendMessageAsync<global::Zenlavo.AsyncApi.Messages.EmptyResult>(global::Zenlavo.AsyncApi.Messages.Topic.Types.Type.UnmountDrive, global::Zenlavo.AsyncApi.Messages.Topic.Types.Type.UnmountDriveResult, cancellationToken: cancellationToken, callerMemberName: "UnmountDriveAsync");
        }

        /// <summary>
        /// Message string: updateMetricsInfo
        /// Response: As UpdateMetricsInfoResult response message
        /// </summary>
        /// <param name="message">Request message</param>
        /// <param name="cancellationToken">Cancellation token</param>
        public static System.Threading.Tasks.Task<global::Zenlavo.AsyncApi.Messages.UpdateMetricsInfoResult> UpdateMetricsInfoAsync(global::Zenlavo.AsyncApi.Messages.MetricsInfo message, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // The request type is MetricsInfo, and the UpdateMetricsInfo topic pair must match the
            // generic result type.
            return SendMessageAsync<global::Zenlavo.AsyncApi.Messages.UpdateMetricsInfoResult>(global::Zenlavo.AsyncApi.Messages.Topic.Types.Type.UpdateMetricsInfo, global::Zenlavo.AsyncApi.Messages.Topic.Types.Type.UpdateMetricsInfoResult, default, default, default, default, default, message, cancellationToken: cancellationToken, callerMemberName: "UpdateMetricsInfoAsync");
        }

        /// <summary>
        /// Message string: updateMetricsInfo
        /// Topic: Metrics::METRICS
        /// Topic type: com.zenlavo.tresor.MetricsInfo
        /// Response: As UpdateMetricsInfoResult response message
        /// </summary>
        /// <param name="deviceModel">
        ///  
        ///                 Field: DeviceModel
        ///                 Type:  string
        ///                 In/Out: In
        ///                 Required: False
        ///                 Default value: (empty)
        ///              </param>
        /// <param name="deviceScreenResolution">
        ///  
        ///                 Field: DeviceScreenResolution
        ///                 Type:  message com.zenlavo.tresor.MetricsInfo.Resolution
        ///                 In/Out: In
        ///                 Required: False
        ///              </param>
        /// <param name="deviceNetwork">
        ///  
        ///                 Field: DeviceNetwork
        ///                 Type:  string
        ///                 In/Out: In
        ///                 Required: False
        ///                 Default value: (empty)
        ///              </param>
        /// <param name="osVersion">
        ///  
        ///                 Field: OsVersion
        ///                 Type:  string
        ///                 In/Out: In
        ///                 Required: False
        ///                 Default value: (empty)
        ///              </param>
        /// <param name="osLanguage">
        ///  
        ///                 Field: OsLanguage
        ///                 Type:  string
        ///                 In/Out: In
        ///                 Required: False
        ///                 Default value: (empty)
        ///              </param>
        /// <param name="osLocale">
        ///  
        ///                 Field: OsLocale
        ///                 Type:  string
        ///                 In/Out: In
        ///                 Required: False
        ///                 Default value: (empty)
        ///              </param>
        /// <param name="officeVersions">
        ///  
        ///                 Field: OfficeVersion
        ///                 Type:  repeated string
        ///                 In/Out: In
        ///                 Required: False
        ///              </param>
        /// <param name="cancellationToken">Cancellation token</param>
        public static System.Threading.Tasks.Task<global::Zenlavo.AsyncApi.Messages.UpdateMetricsInfoResult> UpdateMetricsInfoAsync(string deviceModel = default, global::Zenlavo.AsyncApi.Messages.MetricsInfo.Types.Resolution deviceScreenResolution = default, string deviceNetwork = default, string osVersion = default, string osLanguage = default, string osLocale = default, System.Collections.Generic.IEnumerable<string> officeVersions = default, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // DeviceScreenResolution is a message field and is assigned as given, so null leaves
            // it unset. Every string field goes through ToProtobufString because each defaults to
            // null.
            var value = new global::Zenlavo.AsyncApi.Messages.MetricsInfo { DeviceModel = deviceModel.ToProtobufString(), DeviceScreenResolution = deviceScreenResolution, DeviceNetwork = deviceNetwork.ToProtobufString(), OsVersion = osVersion.ToProtobufString(), OsLanguage = osLanguage.ToProtobufString(), OsLocale = osLocale.ToProtobufString() };
            // OfficeVersion is a read-only repeated field, so the versions are appended after the
            // message is built.
            value.OfficeVersion.SafeAddRange(officeVersions);
            return UpdateMetricsInfoAsync(value, cancellationToken);
        }

        /// <summary>
        /// Message string: validateDeviceName
        /// Response: As ValidateDeviceNameResult response message
        /// </summary>
        /// <param name="message">Request message</param>
        /// <param name="cancellationToken">Cancellation token</param>
        public static System.Threading.Tasks.Task<global::Zenlavo.AsyncApi.Messages.ValidateDeviceNameResult> ValidateDeviceNameAsync(global::Zenlavo.AsyncApi.Messages.ValidateDeviceName message, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // The request and result topics come from the Activation::ACTIVATION group named in
            // the overload's doc comment.
            return SendMessageAsync<global::Zenlavo.AsyncApi.Messages.ValidateDeviceNameResult>(global::Zenlavo.AsyncApi.Messages.Topic.Types.Type.ValidateDeviceName, global::Zenlavo.AsyncApi.Messages.Topic.Types.Type.ValidateDeviceNameResult, default, default, default, default, default, message, cancellationToken: cancellationToken, callerMemberName: "ValidateDeviceNameAsync");
        }

        /// <summary>
        /// Message string: validateDeviceName
        /// Topic: Activation::ACTIVATION
        /// Topic type: com.zenlavo.tresor.ValidateDeviceName
        /// Response: As ValidateDeviceNameResult response message
        /// </summary>
        /// <param name="deviceName">
        ///  
        ///                 Field: DeviceName
        ///                 Type:  string
        ///                 In/Out: In
        ///                 Required: False
        ///                 Default value: (empty)
        ///              </param>
        /// <param name="cancellationToken">Cancellation token</param>
        public static System.Threading.Tasks.Task<global::Zenlavo.AsyncApi.Messages.ValidateDeviceNameResult> ValidateDeviceNameAsync(string deviceName = default, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // deviceName defaults to null, so it goes through ToProtobufString before assignment.
            return ValidateDeviceNameAsync(new global::Zenlavo.AsyncApi.Messages.ValidateDeviceName { DeviceName = deviceName.ToProtobufString() }, cancellationToken);
        }

        /// <summary>
        /// Message string: validateDomain
        /// Response: As ValidateDomainResult response message
        /// </summary>
        /// <param name="message">Request message</param>
        /// <param name="cancellationToken">Cancellation token</param>
        public static System.Threading.Tasks.Task<global::Zenlavo.AsyncApi.Messages.ValidateDomainResult> ValidateDomainAsync(global::Zenlavo.AsyncApi.Messages.ValidateDomain message, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // The topic pair is ValidateDomain and ValidateDomainResult in the Login::LOGIN group.
            return SendMessageAsync<global::Zenlavo.AsyncApi.Messages.ValidateDomainResult>(global::Zenlavo.AsyncApi.Messages.Topic.Types.Type.ValidateDomain, global::Zenlavo.AsyncApi.Messages.Topic.Types.Type.ValidateDomainResult, default, default, default, default, default, message, cancellationToken: cancellationToken, callerMemberName: "ValidateDomainAsync");
        }

        /// <summary>
        /// Message string: validateDomain
        /// Topic: Login::LOGIN
        /// Topic type: com.zenlavo.tresor.ValidateDomain
        /// Response: As ValidateDomainResult response message
        /// </summary>
        /// <param name="domain">
        ///  
        ///                 Field: Domain
        ///                 Type:  string
        ///                 In/Out: In
        ///                 Required: False
        ///                 Default value: (empty)
        ///              </param>
        /// <param name="cancellationToken">Cancellation token</param>
        public static System.Threading.Tasks.Task<global::Zenlavo.AsyncApi.Messages.ValidateDomainResult> ValidateDomainAsync(string domain = default, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // domain defaults to null, so it goes through ToProtobufString before assignment.
            return ValidateDomainAsync(new global::Zenlavo.AsyncApi.Messages.ValidateDomain { Domain = domain.ToProtobufString() }, cancellationToken);
        }

        /// <summary>
        /// Message string: validateEmail
        /// Response: As ValidateEmailResult response message
        /// </summary>
        /// <param name="message">Request message</param>
        /// <param name="cancellationToken">Cancellation token</param>
        public static System.Threading.Tasks.Task<global::Zenlavo.AsyncApi.Messages.ValidateEmailResult> ValidateEmailAsync(global::Zenlavo.AsyncApi.Messages.ValidateEmail message, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // The request type is ValidateEmail, not the shared Email message used by the
            // test-user calls.
            return SendMessageAsync<global::Zenlavo.AsyncApi.Messages.ValidateEmailResult>(global::Zenlavo.AsyncApi.Messages.Topic.Types.Type.ValidateEmail, global::Zenlavo.AsyncApi.Messages.Topic.Types.Type.ValidateEmailResult, default, default, default, default, default, message, cancellationToken: cancellationToken, callerMemberName: "ValidateEmailAsync");
        }

        /// <summary>
        /// Message string: validateEmail
        /// Topic: Login::LOGIN
        /// Topic type: com.zenlavo.tresor.ValidateEmail
        /// Response: As ValidateEmailResult response message
        /// </summary>
        /// <param name="email">
        ///  
        ///                 Field: Email
        ///                 Type:  string
        ///                 In/Out: In
        ///                 Required: False
        ///                 Default value: (empty)
        ///              </param>
        /// <param name="cancellationToken">Cancellation token</param>
        public static System.Threading.Tasks.Task<global::Zenlavo.AsyncApi.Messages.ValidateEmailResult> ValidateEmailAsync(string email = default, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // This message's field is Email, not Email_, because the field name differs from this
            // message's class name ValidateEmail.
            return ValidateEmailAsync(new global::Zenlavo.AsyncApi.Messages.ValidateEmail { Email = email.ToProtobufString() }, cancellationToken);
        }

        /// <summary>
        /// Message string: validateFileSystemPath
        /// Response: As ValidateFileSystemPathResult response message
        /// </summary>
        /// <param name="message">Request message</param>
        /// <param name="cancellationToken">Cancellation token</param>
        public static System.Threading.Tasks.Task<global::Zenlavo.AsyncApi.Messages.ValidateFileSystemPathResult> ValidateFileSystemPathAsync(global::Zenlavo.AsyncApi.Messages.FSPath message, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // The request type is FSPath, not PathElement, so it isn't interchangeable with the
            // path-element calls even though both carry a Path string.
            return SendMessageAsync<global::Zenlavo.AsyncApi.Messages.ValidateFileSystemPathResult>(global::Zenlavo.AsyncApi.Messages.Topic.Types.Type.ValidateFileSystemPath, global::Zenlavo.AsyncApi.Messages.Topic.Types.Type.ValidateFileSystemPathResult, default, default, default, default, default, message, cancellationToken: cancellationToken, callerMemberName: "ValidateFileSystemPathAsync");
        }

        /// <summary>
        /// Message string: validateFileSystemPath
        /// Topic: PathValidation::PATH_VALIDATION
        /// Topic type: com.zenlavo.tresor.FSPath
        /// Response: As ValidateFileSystemPathResult response message
        /// </summary>
        /// <param name="path">
        ///  
        ///                 Field: Path
        ///                 Type:  string
        ///                 In/Out: In/Out
        ///                 Required: False
        ///                 Default value: (empty)
        ///              </param>
        /// <param name="cancellationToken">Cancellation token</param>
        public static System.Threading.Tasks.Task<global::Zenlavo.AsyncApi.Messages.ValidateFileSystemPathResult> ValidateFileSystemPathAsync(string path = default, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // Path is marked In/Out in the proto, but this wrapper only sends it. Any adjusted
            // path comes back in the result.
            return ValidateFileSystemPathAsync(new global::Zenlavo.AsyncApi.Messages.FSPath { Path = path.ToProtobufString() }, cancellationToken);
        }

        /// <summary>
        /// Message string: validatePassword
        /// Response: As ValidatePasswordResult response message
        /// </summary>
        /// <param name="message">Request message</param>
        /// <param name="cancellationToken">Cancellation token</param>
        public static System.Threading.Tasks.Task<global::Zenlavo.AsyncApi.Messages.ValidatePasswordResult> ValidatePasswordAsync(global::Zenlavo.AsyncApi.Messages.ValidatePassword message, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // The request type is ValidatePassword, and the topic pair must match
            // ValidatePasswordResult.
            return SendMessageAsync<global::Zenlavo.AsyncApi.Messages.ValidatePasswordResult>(global::Zenlavo.AsyncApi.Messages.Topic.Types.Type.ValidatePassword, global::Zenlavo.AsyncApi.Messages.Topic.Types.Type.ValidatePasswordResult, default, default, default, default, default, message, cancellationToken: cancellationToken, callerMemberName: "ValidatePasswordAsync");
        }

        /// <summary>
        /// Message string: validatePassword
        /// Topic: Login::LOGIN
        /// Topic type: com.zenlavo.tresor.ValidatePassword
        /// Response: As ValidatePasswordResult response message
        /// </summary>
        /// <param name="password">
        ///  
        ///                 Field: Password
        ///                 Type:  string
        ///                 In/Out: In
        ///                 Required: False
        ///                 Default value: (empty)
        ///              </param>
        /// <param name="userDatas">
        ///  
        ///                 Field: UserData
        ///                 Type:  repeated string
        ///                 In/Out: In
        ///                 Required: False
        ///              </param>
        /// <param name="cancellationToken">Cancellation token</param>
        public static System.Threading.Tasks.Task<global::Zenlavo.AsyncApi.Messages.ValidatePasswordResult> ValidatePasswordAsync(string password = default, System.Collections.Generic.IEnumerable<string> userDatas = default, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // password defaults to null, so it is converted before assignment. UserData is filled
            // on the next line because it is a read-only repeated field.
            var value = new global::Zenlavo.AsyncApi.Messages.ValidatePassword { Password = password.ToProtobufString() };
            // userDatas may be the default null. The items are appended in enumeration order.
            value.UserData.SafeAddRange(userDatas);
            return ValidatePasswordAsync(value, cancellationToken);
        }

        /// <summary>
        /// Message string: validatePathElement
        /// Response: As ValidatePathElementResult response message
        /// </summary>
        /// <param name="message">Request message</param>
        /// <param name="cancellationToken">Cancellation token</param>
        public static System.Threading.Tasks.Task<global::Zenlavo.AsyncApi.Messages.ValidatePathElementResult> ValidatePathElementAsync(global::Zenlavo.AsyncApi.Messages.PathElement message, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // This call uses the shared PathElement request type, and only the ValidatePathElement
            // topic pair sets it apart from the suggest calls.
            return SendMessageAsync<global::Zenlavo.AsyncApi.Messages.ValidatePathElementResult>(global::Zenlavo.AsyncApi.Messages.Topic.Types.Type.ValidatePathElement, global::Zenlavo.AsyncApi.Messages.Topic.Types.Type.ValidatePathElementResult, default, default, default, default, default, message, cancellationToken: cancellationToken, callerMemberName: "ValidatePathElementAsync");
        }

        /// <summary>
        /// Message string: validatePathElement
        /// Topic: PathValidation::PATH_VALIDATION
        /// Topic type: com.zenlavo.tresor.PathElement
        /// Response: As ValidatePathElementResult response message
        /// </summary>
        /// <param name="path">
        ///  
        ///                 Field: Path
        ///                 Type:  string
        ///                 In/Out: In/Out
        ///                 Required: False
        ///                 Default value: (empty)
        ///              </param>
        /// <param name="cancellationToken">Cancellation token</param>
        public static System.Threading.Tasks.Task<global::Zenlavo.AsyncApi.Messages.ValidatePathElementResult> ValidatePathElementAsync(string path = default, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // path defaults to null, so it goes through ToProtobufString before assignment.
            return ValidatePathElementAsync(new global::Zenlavo.AsyncApi.Messages.PathElement { Path = path.ToProtobufString() }, cancellationToken);
        }

        /// <summary>
        /// Message string: validateTestUserByEmail
        /// Response: As ValidateTestUserByEmailResult response message
        /// </summary>
        /// <param name="message">Request message</param>
        /// <param name="cancellationToken">Cancellation token</param>
        public static System.Threading.Tasks.Task<global::Zenlavo.AsyncApi.Messages.ValidateTestUserByEmailResult> ValidateTestUserByEmailAsync(global::Zenlavo.AsyncApi.Messages.Email message, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // This call uses the Email request type, as SetNpsSurveyAvailableForTestUser does, and
            // only the topic pair tells the two apart.
            return SendMessageAsync<global::Zenlavo.AsyncApi.Messages.ValidateTestUserByEmailResult>(global::Zenlavo.AsyncApi.Messages.Topic.Types.Type.ValidateTestUserByEmail, global::Zenlavo.AsyncApi.Messages.Topic.Types.Type.ValidateTestUserByEmailResult, default, default, default, default, default, message, cancellationToken: cancellationToken, callerMemberName: "ValidateTestUserByEmailAsync");
        }

        /// <summary>
        /// Message string: validateTestUserByEmail
        /// Topic: Automation::TEST_USER_ONLY
        /// Topic type: com.zenlavo.tresor.Email
        /// Response: As ValidateTestUserByEmailResult response message
        /// </summary>
        /// <param name="email">
        ///  
        ///                 Field: Email
        ///                 Type:  string
        ///                 In/Out: In
        ///                 Required: False
        ///                 Default value: (empty)
        ///              </param>
        /// <param name="cancellationToken">Cancellation token</param>
        public static System.Threading.Tasks.Task<global::Zenlavo.AsyncApi.Messages.ValidateTestUserByEmailResult> ValidateTestUserByEmailAsync(string email = default, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // The field is Email_ because the Email message can't have a member sharing its class
            // name. email defaults to null, so it is converted first.
            return ValidateTestUserByEmailAsync(new global::Zenlavo.AsyncApi.Messages.Email { Email_ = email.ToProtobufString() }, cancellationToken);
        }

        /// <summary>
        /// Message string: validateTresorName
        /// Response: As ValidateTresorNameResult response message
        /// </summary>
        /// <param name="message">Request message</param>
        /// <param name="cancellationToken">Cancellation token</param>
        public static System.Threading.Tasks.Task<global::Zenlavo.AsyncApi.Messages.ValidateTresorNameResult> ValidateTresorNameAsync(global::Zenlavo.AsyncApi.Messages.TresorName message, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // The request type is TresorName, and the topic pair ValidateTresorName and
            // ValidateTresorNameResult must match the generic argument.
            return SendMessageAsync<global::Zenlavo.AsyncApi.Messages.ValidateTresorNameResult>(global::Zenlavo.AsyncApi.Messages.Topic.Types.Type.ValidateTresorName, global::Zenlavo.AsyncApi.Messages.Topic.Types.Type.ValidateTresorNameResult, default, default, default, default, default, message, cancellationToken: cancellationToken, callerMemberName: "ValidateTresorNameAsync");
        }
    }
}
