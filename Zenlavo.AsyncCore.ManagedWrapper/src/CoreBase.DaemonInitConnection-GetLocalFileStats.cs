/*
 * Gives CoreBase a set of static async calls. Each one sends one request topic and waits for its
 * paired result topic through SendMessageAsync. Most operations come in pairs: an overload taking
 * a prebuilt message does the send, and a convenience overload builds that message from optional
 * parameters and hands it over by the named argument message. Strings go through ToProtobufString
 * and nullable bools through ToOptionalBool before reaching message fields. Calls without a
 * payload leave out the message argument, and those returning plain Task hide an EmptyResult.
 * GetGlobalStateAsync alone also passes an event topic and unwraps the result into a single
 * GlobalState.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using TopicType = Zenlavo.AsyncApi.Messages.Topic.Types.Type;

namespace Zenlavo.AsyncCore.ManagedWrapper
{
    partial class CoreBase
    {
        /// <summary>
        /// With no arguments the request carries Type.Normal and a null version. Unlike the string
        /// parameters elsewhere in this file, version is assigned as given, with no conversion.
        /// </summary>
        public static Task<Zenlavo.AsyncApi.Messages.DaemonInitConnectionResult> DaemonInitConnectionAsync(Zenlavo.AsyncApi.Messages.DaemonInitConnection.Types.Type type = Zenlavo.AsyncApi.Messages.DaemonInitConnection.Types.Type.Normal, Zenlavo.AsyncApi.Messages.VersionNumber version = null, CancellationToken cancellationToken = default)
        {
            // The named argument message matches only the overload that has a parameter of that
            // name. So this call binds there and never back to this method, even when type and
            // version keep their defaults.
            return DaemonInitConnectionAsync(message: new Zenlavo.AsyncApi.Messages.DaemonInitConnection
            {
                Type = type,
                Version = version
            }, cancellationToken);
        }

        /// <summary>
        /// SendMessageAsync is typed with EmptyResult, but its task is returned as a plain Task.
        /// Callers therefore see only completion, failure or cancellation. No message argument is
        /// passed because the request has no payload.
        /// </summary>
        public static Task DaemonPostponeRestartAsync(CancellationToken cancellationToken = default)
        {
            // callerMemberName is a literal equal to the method name, here and in every other send
            // in this file. Renaming a method does not update it, so the string has to be edited
            // by hand to stay in step.
            return SendMessageAsync<Zenlavo.AsyncApi.Messages.EmptyResult>(messageTopic: TopicType.DaemonPostponeRestart, resultTopic: TopicType.DaemonPostponeRestartResult, cancellationToken: cancellationToken, callerMemberName: "DaemonPostponeRestartAsync");
        }

        /// <summary>
        /// Sends a full ZenlavoConfig unchanged, and the parameter-list overload below ends up
        /// here. A positional literal null, as in DaemonReinitAsync(null), does not compile. Null
        /// converts equally well to ZenlavoConfig and to the string clientVariant of the other
        /// overload, so the argument has to be named to pick one.
        /// </summary>
        public static Task<Zenlavo.AsyncApi.Messages.DaemonReinitResult> DaemonReinitAsync(Zenlavo.AsyncApi.Messages.ZenlavoConfig message, CancellationToken cancellationToken = default)
        {
            // DaemonReinit pairs with DaemonReinitResult. The result type argument must match what
            // arrives on that result topic, because it is the type handed back to the caller.
            return SendMessageAsync<Zenlavo.AsyncApi.Messages.DaemonReinitResult>(messageTopic: TopicType.DaemonReinit, resultTopic: TopicType.DaemonReinitResult, message: message, cancellationToken: cancellationToken, callerMemberName: "DaemonReinitAsync");
        }

        /// <summary>
        /// Convenience overload that lays the whole engine configuration out as optional
        /// parameters. Each one defaults to false, 0, null or a named enum value. The message is
        /// then built and sent through the overload that takes ZenlavoConfig. Adding a setting means
        /// adding the parameter, its initializer line and, for repeated fields, a SafeAddRange
        /// call. The parameter order is public surface, so new settings belong at the end, just
        /// before cancellationToken.
        /// </summary>
        public static Task<Zenlavo.AsyncApi.Messages.DaemonReinitResult> DaemonReinitAsync(string clientVariant = null, Zenlavo.AsyncApi.Messages.VersionNumber versionNumber = null, string application = null, string workingDirectory = null, System.Collections.Generic.IEnumerable<Zenlavo.AsyncApi.Messages.ZenlavoConfig.Types.HostNameEntry> hostNameOverrides = null, System.Collections.Generic.IEnumerable<Zenlavo.AsyncApi.Messages.ZenlavoConfig.Types.IpAddressEntry> ipAddressOverrides = null, Zenlavo.AsyncApi.Messages.ZenlavoConfig.Types.CertificateVerificationPolicy zenlavoRootCaPolicy = Zenlavo.AsyncApi.Messages.ZenlavoConfig.Types.CertificateVerificationPolicy.Basic, string zenlavoRootCertPem = null, string sslRootCertBundlePem = null, System.Collections.Generic.IEnumerable<string> supportedLanguageCodes = null, string osLanguageCode = null, bool isSecondaryCore = false, bool isTresorLoadingDisabled = false, bool useSecondaryWorkingDirectory = false, string secondaryWorkingDirectory = null, bool disableUpdateCheck = false, bool disableUpdateDownload = false, Zenlavo.AsyncApi.Messages.ZenlavoConfig.Types.PrefetchType prefetchTypeAtStart = Zenlavo.AsyncApi.Messages.ZenlavoConfig.Types.PrefetchType.DirectoriesOnly, uint maximumRecentsGroupCount = 0, uint maximumRecentsActivityCount = 0, int maximumRecentsGroupingDelta = 0, bool ignoreLocalDeletion = false, bool onlyNewByDefault = false, bool uploadDespiteSelectiveSync = false, bool enableAutoMount = false, string autoMountRootPath = null, bool excludeRootDirByDefault = false, bool manualFileSystemWatcher = false, string defaultTresorMountRootPath = null, bool minimizeSyncDownloadAtStart = false, Zenlavo.AsyncApi.Messages.ZenlavoConfig.Types.ConnectionType connectionTypeAtStart = Zenlavo.AsyncApi.Messages.ZenlavoConfig.Types.ConnectionType.Unknown, string appleKeychainAccessGroup = null, string appleKeychainServiceName = null, bool? sendDebugMessages = null, uint maximumFileCountPerUpload = 0, uint adhocRemainingTimeStartDisplayAfter = 0, double adhocRemainingTimeUncertaintyActiveUntil = 0, double adhocRemainingTimeUncertaintyFactor = 0, bool disableContactList = false, uint defaultNetworkChunkSize = 0, uint networkChunkDownloadConcurrency = 0, uint maxUnprocessedDownloadNetworkChunk = 0, uint maxCachedDownloadTokens = 0, uint networkChunkUploadConcurrency = 0, uint maxPreprocessedUploadNetworkChunk = 0, bool disableNetworkQualityRestrictions = false, bool disableNetworkQualityMetrics = false, uint maxNumberOfRecentChanges = 0, bool disableDirectoryWatchChildrenRefresh = false, string ssoRedirectUrl = null, bool disableFileRequestLinkSessionRefresh = false, bool disableDocumentSignatureAutoFinalize = false, bool? logAllPeerCertificateChains = null, Zenlavo.AsyncApi.Messages.MetricsInfo defaultMetricsInfo = null, bool sendRelPathChangedEvents = false, bool disableSanitizeStreamEncoders = false, bool driveAutoMountQuiet = false, uint defaultNetworkConnectTimeout = 0, uint defaultNetworkInactivityTimeout = 0, string driveIconPath = null, Zenlavo.AsyncApi.Messages.LogSettings logSettings = null, string cbfsDllDirPath = null, bool haveEncryptedEmails = false, bool forceFingerprintValidation = false, bool distrustPbkdf2 = false, bool? useHttp20 = null, bool disableGetCurrentTime = false, bool sniMode = false, bool disableLanguageCheck = false, bool disableNotifications = false, bool disableExperimentals = false, bool disableGamification = false, bool disableLinks = false, bool disableDprk = false, bool autoAckKickedFromSubtresors = false, bool disableNon4096BitRsa = false, bool forceSqliteEncryption = false, uint cryptoKeyPregenDelay = 0, bool showDataRooms = false, bool showUnresolvableLinks = false, string tresorFolderIconPath = null, bool showDataRoomsOnlyToOwnersAndManagers = false, bool enableNetworkDebugging = false, bool cleanupWorkingDirectories = false, bool dumpSqliteKeys = false, uint cloudInfoRefreshInterval = 0, bool useMemoryServer = false, bool deadlockDetectionTypeGraph = false, bool deadlockDetectionInstanceGraph = false, uint fetchChangesLastDetectedChangeThreshold = 0, bool noBandwidthLimitSchedulerDefaults = false, bool forceDebugModeInClientAgent = false, bool canUploadDirectoriesToEveryTresorForTesting = false, bool disableFileVersionLimitCheck = false, string saveDeviceTlsKeyDir = null, bool logAllMessages = false, bool forceReadOnlyServerMode = false, CancellationToken cancellationToken = default)
        {
            // Scalar, enum and message-typed parameters such as versionNumber, defaultMetricsInfo
            // and logSettings are copied directly. String parameters pass through
            // ToProtobufString, and the three bool? parameters (sendDebugMessages,
            // logAllPeerCertificateChains, useHttp20) pass through ToOptionalBool. Only those
            // three can express "not set" apart from false. The parameter
            // forceDebugModeInClientAgent fills the field ForceDebugModeInUserAgent, so a search
            // by one name will not find the other. Repeated fields are left out of the initializer
            // on purpose.
            var message = new Zenlavo.AsyncApi.Messages.ZenlavoConfig
            {
                ClientVariant = clientVariant.ToProtobufString(),
                VersionNumber = versionNumber,
                Application = application.ToProtobufString(),
                WorkingDirectory = workingDirectory.ToProtobufString(),
                ZenlavoRootCaPolicy = zenlavoRootCaPolicy,
                ZenlavoRootCertPem = zenlavoRootCertPem.ToProtobufString(),
                SslRootCertBundlePem = sslRootCertBundlePem.ToProtobufString(),
                OsLanguageCode = osLanguageCode.ToProtobufString(),
                IsSecondaryCore = isSecondaryCore,
                IsTresorLoadingDisabled = isTresorLoadingDisabled,
                UseSecondaryWorkingDirectory = useSecondaryWorkingDirectory,
                SecondaryWorkingDirectory = secondaryWorkingDirectory.ToProtobufString(),
                DisableUpdateCheck = disableUpdateCheck,
                DisableUpdateDownload = disableUpdateDownload,
                PrefetchTypeAtStart = prefetchTypeAtStart,
                MaximumRecentsGroupCount = maximumRecentsGroupCount,
                MaximumRecentsActivityCount = maximumRecentsActivityCount,
                MaximumRecentsGroupingDelta = maximumRecentsGroupingDelta,
                IgnoreLocalDeletion = ignoreLocalDeletion,
                OnlyNewByDefault = onlyNewByDefault,
                UploadDespiteSelectiveSync = uploadDespiteSelectiveSync,
                EnableAutoMount = enableAutoMount,
                AutoMountRootPath = autoMountRootPath.ToProtobufString(),
                ExcludeRootDirByDefault = excludeRootDirByDefault,
                ManualFileSystemWatcher = manualFileSystemWatcher,
                DefaultTresorMountRootPath = defaultTresorMountRootPath.ToProtobufString(),
                MinimizeSyncDownloadAtStart = minimizeSyncDownloadAtStart,
                ConnectionTypeAtStart = connectionTypeAtStart,
                AppleKeychainAccessGroup = appleKeychainAccessGroup.ToProtobufString(),
                AppleKeychainServiceName = appleKeychainServiceName.ToProtobufString(),
                SendDebugMessages = sendDebugMessages.ToOptionalBool(),
                MaximumFileCountPerUpload = maximumFileCountPerUpload,
                AdhocRemainingTimeStartDisplayAfter = adhocRemainingTimeStartDisplayAfter,
                AdhocRemainingTimeUncertaintyActiveUntil = adhocRemainingTimeUncertaintyActiveUntil,
                AdhocRemainingTimeUncertaintyFactor = adhocRemainingTimeUncertaintyFactor,
                DisableContactList = disableContactList,
                DefaultNetworkChunkSize = defaultNetworkChunkSize,
                NetworkChunkDownloadConcurrency = networkChunkDownloadConcurrency,
                MaxUnprocessedDownloadNetworkChunk = maxUnprocessedDownloadNetworkChunk,
                MaxCachedDownloadTokens = maxCachedDownloadTokens,
                NetworkChunkUploadConcurrency = networkChunkUploadConcurrency,
                MaxPreprocessedUploadNetworkChunk = maxPreprocessedUploadNetworkChunk,
                DisableNetworkQualityRestrictions = disableNetworkQualityRestrictions,
                DisableNetworkQualityMetrics = disableNetworkQualityMetrics,
                MaxNumberOfRecentChanges = maxNumberOfRecentChanges,
                DisableDirectoryWatchChildrenRefresh = disableDirectoryWatchChildrenRefresh,
                SsoRedirectUrl = ssoRedirectUrl.ToProtobufString(),
                DisableFileRequestLinkSessionRefresh = disableFileRequestLinkSessionRefresh,
                DisableDocumentSignatureAutoFinalize = disableDocumentSignatureAutoFinalize,
                LogAllPeerCertificateChains = logAllPeerCertificateChains.ToOptionalBool(),
                DefaultMetricsInfo = defaultMetricsInfo,
                SendRelPathChangedEvents = sendRelPathChangedEvents,
                DisableSanitizeStreamEncoders = disableSanitizeStreamEncoders,
                DriveAutoMountQuiet = driveAutoMountQuiet,
                DefaultNetworkConnectTimeout = defaultNetworkConnectTimeout,
                DefaultNetworkInactivityTimeout = defaultNetworkInactivityTimeout,
                DriveIconPath = driveIconPath.ToProtobufString(),
                LogSettings = logSettings,
                CbfsDllDirPath = cbfsDllDirPath.ToProtobufString(),
                HaveEncryptedEmails = haveEncryptedEmails,
                ForceFingerprintValidation = forceFingerprintValidation,
                DistrustPbkdf2 = distrustPbkdf2,
                UseHttp20 = useHttp20.ToOptionalBool(),
                DisableGetCurrentTime = disableGetCurrentTime,
                SniMode = sniMode,
                DisableLanguageCheck = disableLanguageCheck,
                DisableNotifications = disableNotifications,
                DisableExperimentals = disableExperimentals,
                DisableGamification = disableGamification,
                DisableLinks = disableLinks,
                DisableDprk = disableDprk,
                AutoAckKickedFromSubtresors = autoAckKickedFromSubtresors,
                DisableNon4096BitRsa = disableNon4096BitRsa,
                ForceSqliteEncryption = forceSqliteEncryption,
                CryptoKeyPregenDelay = cryptoKeyPregenDelay,
                ShowDataRooms = showDataRooms,
                ShowUnresolvableLinks = showUnresolvableLinks,
                TresorFolderIconPath = tresorFolderIconPath.ToProtobufString(),
                ShowDataRoomsOnlyToOwnersAndManagers = showDataRoomsOnlyToOwnersAndManagers,
                EnableNetworkDebugging = enableNetworkDebugging,
                CleanupWorkingDirectories = cleanupWorkingDirectories,
                DumpSqliteKeys = dumpSqliteKeys,
                CloudInfoRefreshInterval = cloudInfoRefreshInterval,
                UseMemoryServer = useMemoryServer,
                DeadlockDetectionTypeGraph = deadlockDetectionTypeGraph,
                DeadlockDetectionInstanceGraph = deadlockDetectionInstanceGraph,
                FetchChangesLastDetectedChangeThreshold = fetchChangesLastDetectedChangeThreshold,
                NoBandwidthLimitSchedulerDefaults = noBandwidthLimitSchedulerDefaults,
                ForceDebugModeInUserAgent = forceDebugModeInClientAgent,
                CanUploadDirectoriesToEveryTresorForTesting = canUploadDirectoriesToEveryTresorForTesting,
                DisableFileVersionLimitCheck = disableFileVersionLimitCheck,
                SaveDeviceTlsKeyDir = saveDeviceTlsKeyDir.ToProtobufString(),
                LogAllMessages = logAllMessages,
                ForceReadOnlyServerMode = forceReadOnlyServerMode
            };

            // Repeated fields in generated protobuf classes are getter-only collections, so they
            // cannot be assigned in the initializer. Instead they are added to after construction
            // through SafeAddRange. Each IEnumerable parameter, including its null default, is
            // handed over unchanged.
            message.HostNameOverride.SafeAddRange(hostNameOverrides);
            message.IpAddressOverride.SafeAddRange(ipAddressOverrides);
            // The plural parameter supportedLanguageCodes fills the singular-named repeated field
            // SupportedLanguageCode. The same holds for hostNameOverrides and ipAddressOverrides
            // above.
            message.SupportedLanguageCode.SafeAddRange(supportedLanguageCodes);

            // message is typed ZenlavoConfig, so overload resolution picks the single-message
            // overload rather than this one, whose first parameter is a string. This method
            // therefore does not recurse. All three SafeAddRange calls must run before this line,
            // because the message is sent from here.
            return DaemonReinitAsync(message, cancellationToken);
        }

        /// <summary>
        /// Like DaemonPostponeRestartAsync, this sends no payload and returns its EmptyResult as a
        /// plain Task.
        /// </summary>
        public static Task DaemonShutdownAsync(CancellationToken cancellationToken = default)
        {
            return SendMessageAsync<Zenlavo.AsyncApi.Messages.EmptyResult>(messageTopic: TopicType.DaemonShutdown, resultTopic: TopicType.DaemonShutdownResult, cancellationToken: cancellationToken, callerMemberName: "DaemonShutdownAsync");
        }

        /// <summary>
        /// Unlike the string-based pairs in this file, DaemonTestRestartAsync(null) compiles and
        /// binds here. Null cannot convert to the uint timeout of the other overload.
        /// </summary>
        public static Task<Zenlavo.AsyncApi.Messages.DaemonTestRestartResult> DaemonTestRestartAsync(Zenlavo.AsyncApi.Messages.DaemonTestRestart message, CancellationToken cancellationToken = default)
        {
            return SendMessageAsync<Zenlavo.AsyncApi.Messages.DaemonTestRestartResult>(messageTopic: TopicType.DaemonTestRestart, resultTopic: TopicType.DaemonTestRestartResult, message: message, cancellationToken: cancellationToken, callerMemberName: "DaemonTestRestartAsync");
        }

        /// <summary>
        /// timeout defaults to 0, so DaemonTestRestartAsync() sends a request with Timeout 0. A
        /// call with no arguments can only bind here, because the other overload requires a
        /// message.
        /// </summary>
        public static Task<Zenlavo.AsyncApi.Messages.DaemonTestRestartResult> DaemonTestRestartAsync(uint timeout = 0, CancellationToken cancellationToken = default)
        {
            // The uint is copied into Timeout as is; no conversion helper applies to numeric
            // fields.
            return DaemonTestRestartAsync(message: new Zenlavo.AsyncApi.Messages.DaemonTestRestart
            {
                Timeout = timeout
            }, cancellationToken);
        }

        /// <summary>
        /// DeleteTestUserAsync(null) is ambiguous between the Email and string overloads and will
        /// not compile. Writing email: null or message: null selects one.
        /// </summary>
        public static Task<Zenlavo.AsyncApi.Messages.DeleteTestUserResult> DeleteTestUserAsync(Zenlavo.AsyncApi.Messages.Email message, CancellationToken cancellationToken = default)
        {
            return SendMessageAsync<Zenlavo.AsyncApi.Messages.DeleteTestUserResult>(messageTopic: TopicType.DeleteTestUser, resultTopic: TopicType.DeleteTestUserResult, message: message, cancellationToken: cancellationToken, callerMemberName: "DeleteTestUserAsync");
        }

        /// <summary>
        /// email fills the field Email_ after ToProtobufString. Leaving it at its null default
        /// still sends a request; whatever ToProtobufString makes of null is what goes out.
        /// </summary>
        public static Task<Zenlavo.AsyncApi.Messages.DeleteTestUserResult> DeleteTestUserAsync(string email = null, CancellationToken cancellationToken = default)
        {
            return DeleteTestUserAsync(message: new Zenlavo.AsyncApi.Messages.Email
            {
                Email_ = email.ToProtobufString()
            }, cancellationToken);
        }

        /// <summary>
        /// The same positional-null ambiguity applies here: DisableTestNotificationAsync(null)
        /// matches both the message overload and the first string parameter of the overload below.
        /// </summary>
        public static Task<Zenlavo.AsyncApi.Messages.DisableTestNotificationResult> DisableTestNotificationAsync(Zenlavo.AsyncApi.Messages.DisableTestNotification message, CancellationToken cancellationToken = default)
        {
            return SendMessageAsync<Zenlavo.AsyncApi.Messages.DisableTestNotificationResult>(messageTopic: TopicType.DisableTestNotification, resultTopic: TopicType.DisableTestNotificationResult, message: message, cancellationToken: cancellationToken, callerMemberName: "DisableTestNotificationAsync");
        }

        /// <summary>
        /// email and notificationId are converted separately, so either one can be left at its
        /// default while the other is set.
        /// </summary>
        public static Task<Zenlavo.AsyncApi.Messages.DisableTestNotificationResult> DisableTestNotificationAsync(string email = null, string notificationId = null, CancellationToken cancellationToken = default)
        {
            return DisableTestNotificationAsync(message: new Zenlavo.AsyncApi.Messages.DisableTestNotification
            {
                Email = email.ToProtobufString(),
                NotificationId = notificationId.ToProtobufString()
            }, cancellationToken);
        }

        /// <summary>
        /// Sends a prepared DownloadFileFromUrl request and returns the typed result that arrives
        /// on DownloadFileFromUrlResult.
        /// </summary>
        public static Task<Zenlavo.AsyncApi.Messages.DownloadFileFromUrlResult> DownloadFileFromUrlAsync(Zenlavo.AsyncApi.Messages.DownloadFileFromUrl message, CancellationToken cancellationToken = default)
        {
            return SendMessageAsync<Zenlavo.AsyncApi.Messages.DownloadFileFromUrlResult>(messageTopic: TopicType.DownloadFileFromUrl, resultTopic: TopicType.DownloadFileFromUrlResult, message: message, cancellationToken: cancellationToken, callerMemberName: "DownloadFileFromUrlAsync");
        }

        /// <summary>
        /// url and fileName each pass through ToProtobufString on their own. Both default to null,
        /// so a call with no arguments still builds and sends a request.
        /// </summary>
        public static Task<Zenlavo.AsyncApi.Messages.DownloadFileFromUrlResult> DownloadFileFromUrlAsync(string url = null, string fileName = null, CancellationToken cancellationToken = default)
        {
            return DownloadFileFromUrlAsync(message: new Zenlavo.AsyncApi.Messages.DownloadFileFromUrl
            {
                Url = url.ToProtobufString(),
                FileName = fileName.ToProtobufString()
            }, cancellationToken);
        }

        /// <summary>
        /// EnableTestNotification carries the same Email and NotificationId fields as
        /// DisableTestNotification, plus NotificationVersion.
        /// </summary>
        public static Task<Zenlavo.AsyncApi.Messages.EnableTestNotificationResult> EnableTestNotificationAsync(Zenlavo.AsyncApi.Messages.EnableTestNotification message, CancellationToken cancellationToken = default)
        {
            return SendMessageAsync<Zenlavo.AsyncApi.Messages.EnableTestNotificationResult>(messageTopic: TopicType.EnableTestNotification, resultTopic: TopicType.EnableTestNotificationResult, message: message, cancellationToken: cancellationToken, callerMemberName: "EnableTestNotificationAsync");
        }

        /// <summary>
        /// notificationVersion is a ulong copied as given. Its default of 0 is sent whenever the
        /// caller leaves it out.
        /// </summary>
        public static Task<Zenlavo.AsyncApi.Messages.EnableTestNotificationResult> EnableTestNotificationAsync(string email = null, string notificationId = null, ulong notificationVersion = 0, CancellationToken cancellationToken = default)
        {
            return EnableTestNotificationAsync(message: new Zenlavo.AsyncApi.Messages.EnableTestNotification
            {
                Email = email.ToProtobufString(),
                NotificationId = notificationId.ToProtobufString(),
                NotificationVersion = notificationVersion
            }, cancellationToken);
        }

        /// <summary>
        /// A no-payload request; its EmptyResult is returned as a plain Task, so there is no value
        /// to inspect on completion.
        /// </summary>
        public static Task ForceUpdateCheckAsync(CancellationToken cancellationToken = default)
        {
            return SendMessageAsync<Zenlavo.AsyncApi.Messages.EmptyResult>(messageTopic: TopicType.ForceUpdateCheck, resultTopic: TopicType.ForceUpdateCheckResult, cancellationToken: cancellationToken, callerMemberName: "ForceUpdateCheckAsync");
        }

        /// <summary>
        /// Sends on the GenerateDeadlockGraph topic and yields nothing. Retrieving a graph goes
        /// through the separate GetDeadlockGraph topic below.
        /// </summary>
        public static Task GenerateDeadlockGraphAsync(CancellationToken cancellationToken = default)
        {
            return SendMessageAsync<Zenlavo.AsyncApi.Messages.EmptyResult>(messageTopic: TopicType.GenerateDeadlockGraph, resultTopic: TopicType.GenerateDeadlockGraphResult, cancellationToken: cancellationToken, callerMemberName: "GenerateDeadlockGraphAsync");
        }

        /// <summary>
        /// There is no request payload, but unlike the plain-Task methods the typed
        /// GetCurrentDateTimeResult is returned to the caller.
        /// </summary>
        public static Task<Zenlavo.AsyncApi.Messages.GetCurrentDateTimeResult> GetCurrentDateTimeAsync(CancellationToken cancellationToken = default)
        {
            return SendMessageAsync<Zenlavo.AsyncApi.Messages.GetCurrentDateTimeResult>(messageTopic: TopicType.GetCurrentDateTime, resultTopic: TopicType.GetCurrentDateTimeResult, cancellationToken: cancellationToken, callerMemberName: "GetCurrentDateTimeAsync");
        }

        /// <summary>
        /// Its own topic pair, separate from GenerateDeadlockGraph; this call returns the typed
        /// GetDeadlockGraphResult.
        /// </summary>
        public static Task<Zenlavo.AsyncApi.Messages.GetDeadlockGraphResult> GetDeadlockGraphAsync(CancellationToken cancellationToken = default)
        {
            return SendMessageAsync<Zenlavo.AsyncApi.Messages.GetDeadlockGraphResult>(messageTopic: TopicType.GetDeadlockGraph, resultTopic: TopicType.GetDeadlockGraphResult, cancellationToken: cancellationToken, callerMemberName: "GetDeadlockGraphAsync");
        }

        /// <summary>
        /// Takes a DriveType message whose Type selects the drive kind for the status query.
        /// </summary>
        public static Task<Zenlavo.AsyncApi.Messages.GetDriveLibraryStatusResult> GetDriveLibraryStatusAsync(Zenlavo.AsyncApi.Messages.DriveType message, CancellationToken cancellationToken = default)
        {
            return SendMessageAsync<Zenlavo.AsyncApi.Messages.GetDriveLibraryStatusResult>(messageTopic: TopicType.GetDriveLibraryStatus, resultTopic: TopicType.GetDriveLibraryStatusResult, message: message, cancellationToken: cancellationToken, callerMemberName: "GetDriveLibraryStatusAsync");
        }

        /// <summary>
        /// With no arguments this queries DriveType.Types.Type.Default. The enum is copied as is.
        /// </summary>
        public static Task<Zenlavo.AsyncApi.Messages.GetDriveLibraryStatusResult> GetDriveLibraryStatusAsync(Zenlavo.AsyncApi.Messages.DriveType.Types.Type type = Zenlavo.AsyncApi.Messages.DriveType.Types.Type.Default, CancellationToken cancellationToken = default)
        {
            return GetDriveLibraryStatusAsync(message: new Zenlavo.AsyncApi.Messages.DriveType
            {
                Type = type
            }, cancellationToken);
        }

        /// <summary>
        /// A no-payload request whose typed result is passed straight back.
        /// </summary>
        public static Task<Zenlavo.AsyncApi.Messages.GetEsignScriptsResult> GetEsignScriptsAsync(CancellationToken cancellationToken = default)
        {
            return SendMessageAsync<Zenlavo.AsyncApi.Messages.GetEsignScriptsResult>(messageTopic: TopicType.GetEsignScripts, resultTopic: TopicType.GetEsignScriptsResult, cancellationToken: cancellationToken, callerMemberName: "GetEsignScriptsAsync");
        }

        /// <summary>
        /// The only method here that passes an event topic. SendMessageAsync gets two type
        /// arguments: GlobalState is paired with the GlobalState event topic, and EmptyResult with
        /// the GetGlobalStateResult topic.
        /// </summary>
        public static Task<Zenlavo.AsyncApi.Messages.GlobalState> GetGlobalStateAsync(CancellationToken cancellationToken = default)
        {
            // SingleUnwrappedAsync<GlobalState>() turns the returned task into the
            // Task<GlobalState> this method promises. The reply on the result topic itself is
            // typed EmptyResult.
            return SendMessageAsync<Zenlavo.AsyncApi.Messages.GlobalState, Zenlavo.AsyncApi.Messages.EmptyResult>(messageTopic: TopicType.GetGlobalState, resultTopic: TopicType.GetGlobalStateResult, eventTopic: TopicType.GlobalState, cancellationToken: cancellationToken, callerMemberName: "GetGlobalStateAsync").SingleUnwrappedAsync<Zenlavo.AsyncApi.Messages.GlobalState>();
        }

        /// <summary>
        /// Sends a GetVariable message on the GetGlobalVariable topic. The message type is named
        /// independently of the topic.
        /// </summary>
        public static Task<Zenlavo.AsyncApi.Messages.GetGlobalVariableResult> GetGlobalVariableAsync(Zenlavo.AsyncApi.Messages.GetVariable message, CancellationToken cancellationToken = default)
        {
            return SendMessageAsync<Zenlavo.AsyncApi.Messages.GetGlobalVariableResult>(messageTopic: TopicType.GetGlobalVariable, resultTopic: TopicType.GetGlobalVariableResult, message: message, cancellationToken: cancellationToken, callerMemberName: "GetGlobalVariableAsync");
        }

        /// <summary>
        /// name is converted with ToProtobufString, and useLegacyVersion is copied as given with a
        /// default of false.
        /// </summary>
        public static Task<Zenlavo.AsyncApi.Messages.GetGlobalVariableResult> GetGlobalVariableAsync(string name = null, bool useLegacyVersion = false, CancellationToken cancellationToken = default)
        {
            return GetGlobalVariableAsync(message: new Zenlavo.AsyncApi.Messages.GetVariable
            {
                Name = name.ToProtobufString(),
                UseLegacyVersion = useLegacyVersion
            }, cancellationToken);
        }

        /// <summary>
        /// FSPath is shared by the three local-file operations in this file. The topic alone
        /// decides which operation the same path is used for.
        /// </summary>
        public static Task<Zenlavo.AsyncApi.Messages.GetLocalDirectoryChildrenResult> GetLocalDirectoryChildrenAsync(Zenlavo.AsyncApi.Messages.FSPath message, CancellationToken cancellationToken = default)
        {
            return SendMessageAsync<Zenlavo.AsyncApi.Messages.GetLocalDirectoryChildrenResult>(messageTopic: TopicType.GetLocalDirectoryChildren, resultTopic: TopicType.GetLocalDirectoryChildrenResult, message: message, cancellationToken: cancellationToken, callerMemberName: "GetLocalDirectoryChildrenAsync");
        }

        /// <summary>
        /// A single path string, converted with ToProtobufString, is the whole payload.
        /// GetLocalDirectoryChildrenAsync(null) is ambiguous between FSPath and string.
        /// </summary>
        public static Task<Zenlavo.AsyncApi.Messages.GetLocalDirectoryChildrenResult> GetLocalDirectoryChildrenAsync(string path = null, CancellationToken cancellationToken = default)
        {
            return GetLocalDirectoryChildrenAsync(message: new Zenlavo.AsyncApi.Messages.FSPath
            {
                Path = path.ToProtobufString()
            }, cancellationToken);
        }

        /// <summary>
        /// Same FSPath payload as the directory-children call, sent on the GetLocalFileContents
        /// topic instead.
        /// </summary>
        public static Task<Zenlavo.AsyncApi.Messages.GetLocalFileContentsResult> GetLocalFileContentsAsync(Zenlavo.AsyncApi.Messages.FSPath message, CancellationToken cancellationToken = default)
        {
            return SendMessageAsync<Zenlavo.AsyncApi.Messages.GetLocalFileContentsResult>(messageTopic: TopicType.GetLocalFileContents, resultTopic: TopicType.GetLocalFileContentsResult, message: message, cancellationToken: cancellationToken, callerMemberName: "GetLocalFileContentsAsync");
        }

        /// <summary>
        /// Builds the FSPath exactly as the directory-children overload does. Only the method it
        /// forwards to differs.
        /// </summary>
        public static Task<Zenlavo.AsyncApi.Messages.GetLocalFileContentsResult> GetLocalFileContentsAsync(string path = null, CancellationToken cancellationToken = default)
        {
            return GetLocalFileContentsAsync(message: new Zenlavo.AsyncApi.Messages.FSPath
            {
                Path = path.ToProtobufString()
            }, cancellationToken);
        }

        /// <summary>
        /// Sends a prepared FSPath on GetLocalFileStats. Unlike the other two FSPath calls, it has
        /// no string convenience overload, so callers build the FSPath themselves.
        /// </summary>
        public static Task<Zenlavo.AsyncApi.Messages.GetLocalFileStatsResult> GetLocalFileStatsAsync(Zenlavo.AsyncApi.Messages.FSPath message, CancellationToken cancellationToken = default)
        {
            return SendMessageAsync<Zenlavo.AsyncApi.Messages.GetLocalFileStatsResult>(messageTopic: TopicType.GetLocalFileStats, resultTopic: TopicType.GetLocalFileStatsResult, message: message, cancellationToken: cancellationToken, callerMemberName: "GetLocalFileStatsAsync");
        }
    }
}
