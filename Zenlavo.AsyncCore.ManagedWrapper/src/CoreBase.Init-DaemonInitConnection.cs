/*
 * Adds static request wrappers to CoreBase: Init turns a long list of optional startup settings
 * into one ZenlavoConfig, and every other method sends one request to the core through
 * SendMessageAsync and returns its typed result. Most operations come in pairs. One overload takes
 * a ready protobuf message and calls SendMessageAsync with a request topic, the matching result
 * topic, five default arguments, the message, the token and its own name. The other takes plain
 * optional parameters, builds that message and delegates to the first. AutoLogin,
 * CheckNetworkStatus and CrashMe send no message. DaemonInitConnection has only the message-taking
 * form.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Zenlavo.AsyncApi.Messages;

namespace Zenlavo.AsyncCore.ManagedWrapper {
    public abstract partial class CoreBase {
        /// <summary>
        /// Builds the engine's startup configuration from named optional arguments and passes it to
        /// the overload that takes an ZenlavoConfig. Callers set only the options they care about;
        /// the rest keep the parameter defaults shown here. Most defaults are false, 0, 0.0 or
        /// null. The exceptions are zenlavoRootCaPolicy, which defaults to Basic,
        /// prefetchTypeAtStart, which defaults to DirectoriesOnly, and connectionTypeAtStart, which
        /// defaults to Unknown.
        /// </summary>
        public static void Init(
            string clientVariant = null,
            VersionNumber versionNumber = null,
            string application = null,
            string workingDirectory = null,
            IEnumerable<ZenlavoConfig.Types.HostNameEntry> hostNameOverrides = null,
            IEnumerable<ZenlavoConfig.Types.IpAddressEntry> ipAddressOverrides = null,
            ZenlavoConfig.Types.CertificateVerificationPolicy zenlavoRootCaPolicy =
                ZenlavoConfig.Types.CertificateVerificationPolicy.Basic,
            string zenlavoRootCertPem = null,
            string sslRootCertBundlePem = null,
            IEnumerable<string> supportedLanguageCodes = null,
            string osLanguageCode = null,
            bool isSecondaryCore = false,
            bool isTresorLoadingDisabled = false,
            bool useSecondaryWorkingDirectory = false,
            string secondaryWorkingDirectory = null,
            bool disableUpdateCheck = false,
            bool disableUpdateDownload = false,
            ZenlavoConfig.Types.PrefetchType prefetchTypeAtStart = ZenlavoConfig.Types.PrefetchType.DirectoriesOnly,
            uint maximumRecentsGroupCount = 0,
            uint maximumRecentsActivityCount = 0,
            int maximumRecentsGroupingDelta = 0,
            bool ignoreLocalDeletion = false,
            bool onlyNewByDefault = false,
            bool uploadDespiteSelectiveSync = false,
            bool enableAutoMount = false,
            string autoMountRootPath = null,
            bool excludeRootDirByDefault = false,
            bool manualFileSystemWatcher = false,
            string defaultTresorMountRootPath = null,
            bool minimizeSyncDownloadAtStart = false,
            ZenlavoConfig.Types.ConnectionType connectionTypeAtStart = ZenlavoConfig.Types.ConnectionType.Unknown,
            string appleKeychainAccessGroup = null,
            string appleKeychainServiceName = null,
            bool? sendDebugMessages = null,
            uint maximumFileCountPerUpload = 0,
            uint adhocRemainingTimeStartDisplayAfter = 0,
            double adhocRemainingTimeUncertaintyActiveUntil = 0.0,
            double adhocRemainingTimeUncertaintyFactor = 0.0,
            bool disableContactList = false,
            uint defaultNetworkChunkSize = 0,
            uint networkChunkDownloadConcurrency = 0,
            uint maxUnprocessedDownloadNetworkChunk = 0,
            uint maxCachedDownloadTokens = 0,
            uint networkChunkUploadConcurrency = 0,
            uint maxPreprocessedUploadNetworkChunk = 0,
            bool disableNetworkQualityRestrictions = false,
            bool disableNetworkQualityMetrics = false,
            uint maxNumberOfRecentChanges = 0,
            bool disableDirectoryWatchChildrenRefresh = false,
            string ssoRedirectUrl = null,
            bool disableFileRequestLinkSessionRefresh = false,
            bool disableDocumentSignatureAutoFinalize = false,
            bool? logAllPeerCertificateChains = null,
            MetricsInfo defaultMetricsInfo = null,
            bool sendRelPathChangedEvents = false,
            bool disableSanitizeStreamEncoders = false,
            bool driveAutoMountQuiet = false,
            uint defaultNetworkConnectTimeout = 0,
            uint defaultNetworkInactivityTimeout = 0,
            string driveIconPath = null,
            LogSettings logSettings = null,
            string cbfsDllDirPath = null,
            bool haveEncryptedEmails = false,
            bool forceFingerprintValidation = false,
            bool distrustPbkdf2 = false,
            bool? useHttp20 = null,
            bool disableGetCurrentTime = false,
            bool sniMode = false,
            bool disableLanguageCheck = false,
            bool disableNotifications = false,
            bool disableExperimentals = false,
            bool disableGamification = false,
            bool disableLinks = false,
            bool disableDprk = false,
            bool autoAckKickedFromSubtresors = false,
            bool disableNon4096BitRsa = false,
            bool forceSqliteEncryption = false,
            uint cryptoKeyPregenDelay = 0,
            bool showDataRooms = false,
            bool showUnresolvableLinks = false,
            string tresorFolderIconPath = null,
            bool showDataRoomsOnlyToOwnersAndManagers = false,
            bool enableNetworkDebugging = false,
            bool cleanupWorkingDirectories = false,
            bool dumpSqliteKeys = false,
            uint cloudInfoRefreshInterval = 0,
            bool useMemoryServer = false,
            bool deadlockDetectionTypeGraph = false,
            bool deadlockDetectionInstanceGraph = false,
            uint fetchChangesLastDetectedChangeThreshold = 0,
            bool noBandwidthLimitSchedulerDefaults = false,
            bool forceDebugModeInClientAgent = false,
            bool canUploadDirectoriesToEveryTresorForTesting = false,
            bool disableFileVersionLimitCheck = false,
            string saveDeviceTlsKeyDir = null,
            bool logAllMessages = false,
            bool forceReadOnlyServerMode = false
        ) {
            // Each parameter is copied to the field of the same name. The one exception is
            // forceDebugModeInClientAgent, which is stored in ForceDebugModeInUserAgent.
            // Message-typed values such as versionNumber, defaultMetricsInfo and logSettings are
            // assigned as given, because Google.Protobuf message setters accept null and leave the
            // field unset. The three bool? options go through ToOptionalBool instead of a plain
            // assignment. A new option needs both a parameter and an entry here. Add it at the end
            // of the parameter list so callers that pass arguments by position keep working.
            var config = new ZenlavoConfig {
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

            // Repeated protobuf fields are get-only RepeatedField properties, so they cannot be
            // set in the object initializer above. They are filled here instead, on the already
            // built config.
            config.HostNameOverride.SafeAddRange(hostNameOverrides);
            // IP overrides go into their own repeated field, separate from the host-name overrides
            // added just before.
            config.IpAddressOverride.SafeAddRange(ipAddressOverrides);
            // Language codes are added in the same way. osLanguageCode, set above, is a single
            // string field and is not part of this list.
            config.SupportedLanguageCode.SafeAddRange(supportedLanguageCodes);
            // Runs only after all three repeated fields are filled, so the overload receives a
            // finished config. Its behaviour is defined outside this method.
            Init(config);
        }

        /// <summary>
        /// Sends the AutoLogin topic with a null message, because the request needs no payload. The
        /// result is typed as AutoLoginResult and paired with the AutoLoginResult topic. With no
        /// token given, the default CancellationToken is used, and it is never cancelled.
        /// </summary>
        public static Task<AutoLoginResult> AutoLoginAsync(
            CancellationToken cancellationToken = default
        ) =>
            SendMessageAsync<AutoLoginResult>(
                Topic.Types.Type.AutoLogin,
                Topic.Types.Type.AutoLoginResult,
                default,
                default,
                default,
                default,
                default,
                null,
                cancellationToken,
                nameof(AutoLoginAsync));

        /// <summary>
        /// This is the shape every message-taking wrapper in this file follows. The generic type
        /// and the second topic name the reply, the five positional defaults are passed unchanged,
        /// and nameof supplies the method name as a string. A new wrapper built by copying this
        /// call must keep the argument positions. Renaming the method also changes the string that
        /// is passed.
        /// </summary>
        public static Task<CalculateTOTPPasswordResult> CalculateTOTPPasswordAsync(
            TOTPSettings message,
            CancellationToken cancellationToken = default
        ) =>
            SendMessageAsync<CalculateTOTPPasswordResult>(
                Topic.Types.Type.CalculateTOTPPassword,
                Topic.Types.Type.CalculateTOTPPasswordResult,
                default,
                default,
                default,
                default,
                default,
                message,
                cancellationToken,
                nameof(CalculateTOTPPasswordAsync));

        /// <summary>
        /// Builds TOTPSettings from the parameters without filling in any defaults of its own. If
        /// only a secret is given, the message goes out with Algorithm No, Digits 0, TimeStep 0 and
        /// StartTime 0, exactly as written. Any values the core needs must come from the caller.
        /// </summary>
        public static Task<CalculateTOTPPasswordResult> CalculateTOTPPasswordAsync(
            string secret = null,
            string issuer = null,
            string email = null,
            TOTPSettings.Types.DigestAlgorithm algorithm = TOTPSettings.Types.DigestAlgorithm.No,
            uint digits = 0,
            uint timeStep = 0,
            long startTime = 0,
            CancellationToken cancellationToken = default
        ) => CalculateTOTPPasswordAsync(
            new TOTPSettings {
                Secret = secret.ToProtobufString(),
                Issuer = issuer.ToProtobufString(),
                Email = email.ToProtobufString(),
                Algorithm = algorithm,
                Digits = digits,
                TimeStep = timeStep,
                StartTime = startTime
            }, cancellationToken
        );

        /// <summary>
        /// Sends a complete FileSystemStructure, including any repeated lists the caller has
        /// already filled.
        /// </summary>
        public static Task<CheckFileSystemStructureResult> CheckFileSystemStructureAsync(
            FileSystemStructure message,
            CancellationToken cancellationToken = default
        ) =>
            SendMessageAsync<CheckFileSystemStructureResult>(
                Topic.Types.Type.CheckFileSystemStructure,
                Topic.Types.Type.CheckFileSystemStructureResult,
                default,
                default,
                default,
                default,
                default,
                message,
                cancellationToken,
                nameof(CheckFileSystemStructureAsync));

        /// <summary>
        /// Convenience form that takes the structure's parts as separate arguments. Every list
        /// parameter may be left out.
        /// </summary>
        public static Task<CheckFileSystemStructureResult> CheckFileSystemStructureAsync(
            string rootPath = null,
            IEnumerable<string> dirs = null,
            IEnumerable<CheckLocalFile> files = null,
            IEnumerable<string> filters = null,
            IEnumerable<string> filterRegices = null,
            CancellationToken cancellationToken = default
        ) {
            // Only RootPath can be set in the initializer. The four lists are repeated fields and
            // are appended on the following lines.
            var messageToSend = new FileSystemStructure {
                RootPath = rootPath.ToProtobufString()
            };
            // dirs is copied into the Dir repeated field of the message built above.
            messageToSend.Dir.SafeAddRange(dirs);
            // files carries CheckLocalFile entries, the same message type the CheckLocalFileAsync
            // wrappers send on their own.
            messageToSend.File.SafeAddRange(files);
            // The plain filter strings go into Filter, kept apart from the regular-expression
            // filters on the next line.
            messageToSend.Filter.SafeAddRange(filters);
            // filterRegices fills FilterRegex. The parameter name is plural while the field name
            // is singular.
            messageToSend.FilterRegex.SafeAddRange(filterRegices);
            // Delegates only after all four lists are appended, so the message-taking overload
            // receives the full structure.
            return CheckFileSystemStructureAsync(
                messageToSend,
                cancellationToken
            );
        }

        /// <summary>
        /// Sends an FSPathPair under the CheckFSPathsEqual topic and returns
        /// CheckFSPathsEqualResult. The comparison itself happens in the core, not in this wrapper.
        /// </summary>
        public static Task<CheckFSPathsEqualResult> CheckFSPathsEqualAsync(
            FSPathPair message,
            CancellationToken cancellationToken = default
        ) =>
            SendMessageAsync<CheckFSPathsEqualResult>(
                Topic.Types.Type.CheckFSPathsEqual,
                Topic.Types.Type.CheckFSPathsEqualResult,
                default,
                default,
                default,
                default,
                default,
                message,
                cancellationToken,
                nameof(CheckFSPathsEqualAsync));

        /// <summary>
        /// Builds the pair from lhs and rhs in that order. For example, lhs "a/b" and rhs "a/c"
        /// become Lhs "a/b" and Rhs "a/c".
        /// </summary>
        public static Task<CheckFSPathsEqualResult> CheckFSPathsEqualAsync(
            string lhs = null,
            string rhs = null,
            CancellationToken cancellationToken = default
        ) => CheckFSPathsEqualAsync(
            new FSPathPair {
                Lhs = lhs.ToProtobufString(),
                Rhs = rhs.ToProtobufString()
            }, cancellationToken
        );

        /// <summary>
        /// Sends an FSPath under CheckLocalDirectory. The same FSPath type is also used by
        /// CreateLocalDirectory and CreateLocalLockedFile.
        /// </summary>
        public static Task<CheckLocalDirectoryResult> CheckLocalDirectoryAsync(
            FSPath message,
            CancellationToken cancellationToken = default
        ) =>
            SendMessageAsync<CheckLocalDirectoryResult>(
                Topic.Types.Type.CheckLocalDirectory,
                Topic.Types.Type.CheckLocalDirectoryResult,
                default,
                default,
                default,
                default,
                default,
                message,
                cancellationToken,
                nameof(CheckLocalDirectoryAsync));

        /// <summary>
        /// Wraps a single path string in FSPath and delegates to the message-taking form.
        /// </summary>
        public static Task<CheckLocalDirectoryResult> CheckLocalDirectoryAsync(
            string path = null, CancellationToken cancellationToken = default
        ) => CheckLocalDirectoryAsync(new FSPath {Path = path.ToProtobufString()}, cancellationToken);

        /// <summary>
        /// Sends a CheckLocalFile request. The same message type is used for the entries of
        /// FileSystemStructure.File.
        /// </summary>
        public static Task<CheckLocalFileResult> CheckLocalFileAsync(
            CheckLocalFile message,
            CancellationToken cancellationToken = default
        ) =>
            SendMessageAsync<CheckLocalFileResult>(
                Topic.Types.Type.CheckLocalFile,
                Topic.Types.Type.CheckLocalFileResult,
                default,
                default,
                default,
                default,
                default,
                message,
                cancellationToken,
                nameof(CheckLocalFileAsync));

        /// <summary>
        /// Field for field, this matches the CreateLocalFileAsync convenience form, with
        /// SkipContentCheck in place of OverwriteIfExists. For example, ("x.bin", 7, 1024) sends
        /// FilePath "x.bin", Seed 7, Length 1024 and SkipContentCheck false.
        /// </summary>
        public static Task<CheckLocalFileResult> CheckLocalFileAsync(
            string filePath = null,
            uint seed = 0,
            uint length = 0,
            bool skipContentCheck = false,
            CancellationToken cancellationToken = default
        ) => CheckLocalFileAsync(new CheckLocalFile {
            FilePath = filePath.ToProtobufString(),
            Seed = seed,
            Length = length,
            SkipContentCheck = skipContentCheck
        }, cancellationToken);

        /// <summary>
        /// Returns a plain Task, yet it still calls SendMessageAsync&lt;EmptyResult&gt; and pairs
        /// CheckNetworkStatus with CheckNetworkStatusResult. The EmptyResult is passed back to the
        /// caller only as a non-generic Task.
        /// </summary>
        public static Task CheckNetworkStatusAsync(
            CancellationToken cancellationToken = default
        ) =>
            SendMessageAsync<EmptyResult>(
                Topic.Types.Type.CheckNetworkStatus,
                Topic.Types.Type.CheckNetworkStatusResult,
                default,
                default,
                default,
                default,
                default,
                null,
                cancellationToken,
                nameof(CheckNetworkStatusAsync));

        /// <summary>
        /// Same pattern as CheckFSPathsEqualAsync, but sends a RelPathPair under the
        /// CheckRelPathsEqual topics, so the two comparisons use different message types.
        /// </summary>
        public static Task<CheckRelPathsEqualResult> CheckRelPathsEqualAsync(
            RelPathPair message,
            CancellationToken cancellationToken = default
        ) =>
            SendMessageAsync<CheckRelPathsEqualResult>(
                Topic.Types.Type.CheckRelPathsEqual,
                Topic.Types.Type.CheckRelPathsEqualResult,
                default,
                default,
                default,
                default,
                default,
                message,
                cancellationToken,
                nameof(CheckRelPathsEqualAsync));

        /// <summary>
        /// Builds the RelPathPair with lhs and rhs in the order given.
        /// </summary>
        public static Task<CheckRelPathsEqualResult> CheckRelPathsEqualAsync(
            string lhs = null,
            string rhs = null,
            CancellationToken cancellationToken = default
        ) => CheckRelPathsEqualAsync(
            new RelPathPair {
                Lhs = lhs.ToProtobufString(),
                Rhs = rhs.ToProtobufString()
            }, cancellationToken
        );

        /// <summary>
        /// Sends a caller-built CompleteNpsSurvey and returns CompleteNpsSurveyResult.
        /// </summary>
        public static Task<CompleteNpsSurveyResult> CompleteNpsSurveyAsync(
            CompleteNpsSurvey message,
            CancellationToken cancellationToken = default
        ) =>
            SendMessageAsync<CompleteNpsSurveyResult>(
                Topic.Types.Type.CompleteNpsSurvey,
                Topic.Types.Type.CompleteNpsSurveyResult,
                default,
                default,
                default,
                default,
                default,
                message,
                cancellationToken,
                nameof(CompleteNpsSurveyAsync));

        /// <summary>
        /// score is a uint, so a negative score cannot be passed. Called with no arguments, it
        /// sends Canceled false and Score 0.
        /// </summary>
        public static Task<CompleteNpsSurveyResult> CompleteNpsSurveyAsync(
            bool canceled = false,
            uint score = 0,
            string comment = null,
            CancellationToken cancellationToken = default
        ) => CompleteNpsSurveyAsync(new CompleteNpsSurvey {
            Canceled = canceled,
            Score = score,
            Comment = comment.ToProtobufString()
        }, cancellationToken);

        /// <summary>
        /// Sends no message and, like CheckNetworkStatusAsync, returns EmptyResult only as a plain
        /// Task.
        /// </summary>
        public static Task CrashMeAsync(
            CancellationToken cancellationToken = default
        ) =>
            SendMessageAsync<EmptyResult>(
                Topic.Types.Type.CrashMe,
                Topic.Types.Type.CrashMeResult,
                default,
                default,
                default,
                default,
                default,
                null,
                cancellationToken,
                nameof(CrashMeAsync));

        /// <summary>
        /// Sends an FSPath under CreateLocalDirectory. The request type is shared with
        /// CheckLocalDirectoryAsync; only the topic tells the two apart.
        /// </summary>
        public static Task<CreateLocalDirectoryResult> CreateLocalDirectoryAsync(
            FSPath message,
            CancellationToken cancellationToken = default
        ) =>
            SendMessageAsync<CreateLocalDirectoryResult>(
                Topic.Types.Type.CreateLocalDirectory,
                Topic.Types.Type.CreateLocalDirectoryResult,
                default,
                default,
                default,
                default,
                default,
                message,
                cancellationToken,
                nameof(CreateLocalDirectoryAsync));

        /// <summary>
        /// Wraps the path in FSPath before delegating, the same way CheckLocalDirectoryAsync does.
        /// </summary>
        public static Task<CreateLocalDirectoryResult> CreateLocalDirectoryAsync(
            string path = null, CancellationToken cancellationToken = default
        ) => CreateLocalDirectoryAsync(new FSPath {Path = path.ToProtobufString()}, cancellationToken);

        /// <summary>
        /// Sends a caller-built CreateLocalFile message and returns CreateLocalFileResult.
        /// </summary>
        public static Task<CreateLocalFileResult> CreateLocalFileAsync(
            CreateLocalFile message,
            CancellationToken cancellationToken = default
        ) =>
            SendMessageAsync<CreateLocalFileResult>(
                Topic.Types.Type.CreateLocalFile,
                Topic.Types.Type.CreateLocalFileResult,
                default,
                default,
                default,
                default,
                default,
                message,
                cancellationToken,
                nameof(CreateLocalFileAsync));

        /// <summary>
        /// Takes the same seed and length pair as CheckLocalFileAsync. A file written with one seed
        /// and length can be checked later by passing the same two values. overwriteIfExists
        /// defaults to false.
        /// </summary>
        public static Task<CreateLocalFileResult> CreateLocalFileAsync(
            string filePath = null,
            uint seed = 0,
            uint length = 0,
            bool overwriteIfExists = false,
            CancellationToken cancellationToken = default
        ) => CreateLocalFileAsync(new CreateLocalFile {
            FilePath = filePath.ToProtobufString(),
            Seed = seed,
            Length = length,
            OverwriteIfExists = overwriteIfExists
        }, cancellationToken);

        /// <summary>
        /// Sends a caller-built CreateLocalFileFromContent message. A caller using this overload
        /// must set Content itself, because the null replacement happens only in the convenience
        /// overload below.
        /// </summary>
        public static Task<CreateLocalFileFromContentResult> CreateLocalFileFromContentAsync(
            CreateLocalFileFromContent message,
            CancellationToken cancellationToken = default
        ) =>
            SendMessageAsync<CreateLocalFileFromContentResult>(
                Topic.Types.Type.CreateLocalFileFromContent,
                Topic.Types.Type.CreateLocalFileFromContentResult,
                default,
                default,
                default,
                default,
                default,
                message,
                cancellationToken,
                nameof(CreateLocalFileFromContentAsync));

        /// <summary>
        /// Writes the given bytes instead of seed-generated content. A null content is sent as
        /// empty, since the protobuf setter rejects null.
        /// </summary>
        public static Task<CreateLocalFileFromContentResult> CreateLocalFileFromContentAsync(
            string filePath = null,
            ByteString content = null,
            bool overwriteIfExists = false,
            CancellationToken cancellationToken = default
        ) => CreateLocalFileFromContentAsync(new CreateLocalFileFromContent {
            FilePath = filePath.ToProtobufString(),
            Content = content ?? ByteString.Empty,
            OverwriteIfExists = overwriteIfExists
        }, cancellationToken);

        /// <summary>
        /// Sends an FSPath under CreateLocalLockedFile, a third topic that uses the FSPath request
        /// type.
        /// </summary>
        public static Task<CreateLocalLockedFileResult> CreateLocalLockedFileAsync(
            FSPath message,
            CancellationToken cancellationToken = default
        ) =>
            SendMessageAsync<CreateLocalLockedFileResult>(
                Topic.Types.Type.CreateLocalLockedFile,
                Topic.Types.Type.CreateLocalLockedFileResult,
                default,
                default,
                default,
                default,
                default,
                message,
                cancellationToken,
                nameof(CreateLocalLockedFileAsync));

        /// <summary>
        /// Builds the FSPath from path and delegates.
        /// </summary>
        public static Task<CreateLocalLockedFileResult> CreateLocalLockedFileAsync(
            string path = null, CancellationToken cancellationToken = default
        ) => CreateLocalLockedFileAsync(new FSPath {Path = path.ToProtobufString()}, cancellationToken);

        /// <summary>
        /// Sends a caller-built CreateUserspace message and returns CreateUserspaceResult.
        /// </summary>
        public static Task<CreateUserspaceResult> CreateUserspaceAsync(
            CreateUserspace message,
            CancellationToken cancellationToken = default
        ) =>
            SendMessageAsync<CreateUserspaceResult>(
                Topic.Types.Type.CreateUserspace,
                Topic.Types.Type.CreateUserspaceResult,
                default,
                default,
                default,
                default,
                default,
                message,
                cancellationToken,
                nameof(CreateUserspaceAsync));

        /// <summary>
        /// The message has a single field, so the only input besides the token is profileSubdir.
        /// </summary>
        public static Task<CreateUserspaceResult> CreateUserspaceAsync(
            string profileSubdir = null,
            CancellationToken cancellationToken = default
        ) => CreateUserspaceAsync(
            new CreateUserspace {ProfileSubdir = profileSubdir.ToProtobufString()}, cancellationToken
        );

        /// <summary>
        /// Has no convenience overload. The caller must build the DaemonInitConnection message
        /// itself before sending it under the DaemonInitConnection topic.
        /// </summary>
        public static Task<DaemonInitConnectionResult> DaemonInitConnectionAsync(
            DaemonInitConnection message,
            CancellationToken cancellationToken = default
        ) =>
            SendMessageAsync<DaemonInitConnectionResult>(
                Topic.Types.Type.DaemonInitConnection,
                Topic.Types.Type.DaemonInitConnectionResult,
                default,
                default,
                default,
                default,
                default,
                message,
                cancellationToken,
                nameof(DaemonInitConnectionAsync));
    }
}
