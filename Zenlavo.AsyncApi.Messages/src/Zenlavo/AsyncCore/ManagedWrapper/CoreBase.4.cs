namespace Zenlavo.AsyncCore.ManagedWrapper
{
    using System;
    using System.Threading.Tasks;
    using Garrimex.Asyncapi;
    using Garrimex.Asyncapi.Messages;

    public abstract partial class CoreBase
    {
        /// <summary>
        /// Starts a test communication server and responds when it is up and running.
        /// This API decorates <see cref="Topic.Types.Type.TestServerRestart"/> message.
        /// </summary>
        /// <param name="cancellationToken">A <see cref="System.Threading.CancellationToken"/> object that can be used to cancel the promise. Default: <code>System.Threading.CancellationToken.None</code></param>
        /// <returns>A promise that represents the asynchronous operation</returns>
        /// <seealso cref="TestServerRestartAsync(Messages.ZenlavoConfig, System.Threading.CancellationToken)"/>
        public static async Task<Messages.TestServerRestartResult> TestServerRestartAsync(
            string clientVariant = null,
            Messages.VersionNumber versionNumber = null,
            System.Collections.Generic.IEnumerable<Messages.ZenlavoConfig.Types.Attribute> extraClientAttributes = null,
            string workingDirectory = null,
            System.Collections.Generic.IEnumerable<Messages.ZenlavoConfig.Types.HostNameEntry> hostNameOverrides = null,
            System.Collections.Generic.IEnumerable<Messages.ZenlavoConfig.Types.IpAddressEntry> ipAddressOverrides = null,
            Messages.ZenlavoConfig.Types.CertificateVerificationPolicy zenlavoRootCaPolicy = Messages.ZenlavoConfig.Types.CertificateVerificationPolicy.Basic,
            string zenlavoRootCertPem = null,
            string sslRootCertBundlePem = null,
            System.Collections.Generic.IEnumerable<string> supportedLanguageCodes = null,
            string osLanguageCode = null,
            bool isSecondaryCore = false,
            bool isTresorLoadingDisabled = false,
            bool useSecondaryWorkingDirectory = false,
            string secondaryWorkingDirectory = null,
            bool disableUpdateCheck = false,
            bool disableUpdateDownload = false,
            bool disablePrefetch = false,
            bool enableDomainManagement = false,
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
            bool minimizeNetworkUsageAtStart = false,
            string appleKeychainAccessGroup = null,
            string appleKeychainServiceName = null,
            bool? sendDebugMessages = null,
            uint maximumFileCountPerUpload = 0,
            uint stripFspathPrefixIfShorterThan = 0,
            bool disableContactList = false,
            uint defaultNetworkChunkSize = 0,
            uint networkChunkDownloadConcurrency = 0,
            uint maxUnprocessedDownloadNetworkChunk = 0,
            uint maxCachedDownloadTokens = 0,
            uint networkChunkUploadConcurrency = 0,
            bool disableNetworkQualityRestrictions = false,
            bool disableNetworkQualityMetrics = false,
            uint maxNumberOfRecentChanges = 0,
            bool disableDirectoryWatchChildrenRefresh = false,
            bool useOtherUploads = false,
            bool scryptWriter = false,
            bool keepExpiredLiveLinks = false,
            bool invalidCharacterWriter = false,
            bool enableNetworkDebugging = false,
            bool useInsecureRandom = false,
            bool cleanupWorkingDirectories = false,
            System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // Every string argument passes through ToProtobufString, because Google.Protobuf
            // string setters reject null and all string parameters here default to null. Numeric
            // and boolean settings are copied as they are. A zero or false default is the protobuf
            // default, so a field left at its default is not set on the wire. sendDebugMessages is
            // the only tri-state option and goes through ToOptionalBool, so that "not specified"
            // stays distinct from false.
            var message = new Messages.ZenlavoConfig
            {
                ClientVariant = Native.Helpers.ToProtobufString(clientVariant),
                VersionNumber = versionNumber,
                WorkingDirectory = Native.Helpers.ToProtobufString(workingDirectory),
                ZenlavoRootCaPolicy = zenlavoRootCaPolicy,
                ZenlavoRootCertPem = Native.Helpers.ToProtobufString(zenlavoRootCertPem),
                SslRootCertBundlePem = Native.Helpers.ToProtobufString(sslRootCertBundlePem),
                OsLanguageCode = Native.Helpers.ToProtobufString(osLanguageCode),
                IsSecondaryCore = isSecondaryCore,
                IsTresorLoadingDisabled = isTresorLoadingDisabled,
                UseSecondaryWorkingDirectory = useSecondaryWorkingDirectory,
                SecondaryWorkingDirectory = Native.Helpers.ToProtobufString(secondaryWorkingDirectory),
                DisableUpdateCheck = disableUpdateCheck,
                DisableUpdateDownload = disableUpdateDownload,
                DisablePrefetch = disablePrefetch,
                EnableDomainManagement = enableDomainManagement,
                MaximumRecentsGroupCount = maximumRecentsGroupCount,
                MaximumRecentsActivityCount = maximumRecentsActivityCount,
                MaximumRecentsGroupingDelta = maximumRecentsGroupingDelta,
                IgnoreLocalDeletion = ignoreLocalDeletion,
                OnlyNewByDefault = onlyNewByDefault,
                UploadDespiteSelectiveSync = uploadDespiteSelectiveSync,
                EnableAutoMount = enableAutoMount,
                AutoMountRootPath = Native.Helpers.ToProtobufString(autoMountRootPath),
                ExcludeRootDirByDefault = excludeRootDirByDefault,
                ManualFileSystemWatcher = manualFileSystemWatcher,
                DefaultTresorMountRootPath = Native.Helpers.ToProtobufString(defaultTresorMountRootPath),
                MinimizeNetworkUsageAtStart = minimizeNetworkUsageAtStart,
                AppleKeychainAccessGroup = Native.Helpers.ToProtobufString(appleKeychainAccessGroup),
                AppleKeychainServiceName = Native.Helpers.ToProtobufString(appleKeychainServiceName),
                SendDebugMessages = Native.Helpers.ToOptionalBool(sendDebugMessages),
                MaximumFileCountPerUpload = maximumFileCountPerUpload,
                StripFspathPrefixIfShorterThan = stripFspathPrefixIfShorterThan,
                DisableContactList = disableContactList,
                DefaultNetworkChunkSize = defaultNetworkChunkSize,
                NetworkChunkDownloadConcurrency = networkChunkDownloadConcurrency,
                MaxUnprocessedDownloadNetworkChunk = maxUnprocessedDownloadNetworkChunk,
                MaxCachedDownloadTokens = maxCachedDownloadTokens,
                NetworkChunkUploadConcurrency = networkChunkUploadConcurrency,
                DisableNetworkQualityRestrictions = disableNetworkQualityRestrictions,
                DisableNetworkQualityMetrics = disableNetworkQualityMetrics,
                MaxNumberOfRecentChanges = maxNumberOfRecentChanges,
                DisableDirectoryWatchChildrenRefresh = disableDirectoryWatchChildrenRefresh,
                UseOtherUploads = useOtherUploads,
                ScryptWriter = scryptWriter,
                KeepExpiredLiveLinks = keepExpiredLiveLinks,
                InvalidCharacterWriter = invalidCharacterWriter,
                EnableNetworkDebugging = enableNetworkDebugging,
                UseInsecureRandom = useInsecureRandom,
                CleanupWorkingDirectories = cleanupWorkingDirectories
            };
            // Repeated fields have no setter in Google.Protobuf, so they can only be filled after
            // the object is constructed. SafeAddRange is used because these enumerables default to
            // null.
            Native.Helpers.SafeAddRange(message.ExtraClientAttribute, extraClientAttributes);
            Native.Helpers.SafeAddRange(message.HostNameOverride, hostNameOverrides);
            Native.Helpers.SafeAddRange(message.IpAddressOverride, ipAddressOverrides);
            Native.Helpers.SafeAddRange(message.SupportedLanguageCode, supportedLanguageCodes);
            // All validation and sending are left to the message overload, so this shortcut only
            // shapes arguments and has no behaviour of its own.
            return await TestServerRestartAsync(message, cancellationToken);
        }

        /// <summary>
        /// Stops the communication server.
        /// This API decorates <see cref="Topic.Types.Type.TestServerShutdown"/> message.
        /// </summary>
        /// <param name="cancellationToken">A <see cref="System.Threading.CancellationToken"/> object that can be used to cancel the promise. Default: <code>System.Threading.CancellationToken.None</code></param>
        /// <returns>A promise that represents the asynchronous operation</returns>
        public static async Task TestServerShutdownAsync(
            System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // This message has no payload and no user space id. The typed result is EmptyResult,
            // so the awaited task completes without a value once the matching result topic
            // arrives.
            await SendMessageAsync<Messages.EmptyResult>(
                type: Topic.Types.Type.TestServerShutdown,
                resultType: Topic.Types.Type.TestServerShutdownResult,
                cancellationToken: cancellationToken);
        }

        /// <summary>
        /// There is no description in the specification.
        /// This API decorates <see cref="Topic.Types.Type.UnmountDrive"/> message.
        /// </summary>
        /// <param name="cancellationToken">A <see cref="System.Threading.CancellationToken"/> object that can be used to cancel the promise. Default: <code>System.Threading.CancellationToken.None</code></param>
        /// <returns>A promise that represents the asynchronous operation</returns>
        public static async Task UnmountDriveAsync(
            System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // This is sent with no payload, just like TestServerShutdown. Completion means the
            // core answered with UnmountDriveResult.
            await SendMessageAsync<Messages.EmptyResult>(
                type: Topic.Types.Type.UnmountDrive,
                resultType: Topic.Types.Type.UnmountDriveResult,
                cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Validates the passed string as a device name.
        /// This API contains useful shortcut taking parameters of <see cref="Messages.ValidateDeviceName"/> message as simple arguments.
        /// This API decorates <see cref="Topic.Types.Type.ValidateDeviceName"/> message.
        /// </summary>
        /// <param name="message">The message to pass to the native library</param>
        /// <param name="cancellationToken">A <see cref="System.Threading.CancellationToken"/> object that can be used to cancel the promise. Default: <code>System.Threading.CancellationToken.None</code></param>
        /// <returns>A promise that represents the asynchronous operation</returns>
        public static async Task<Messages.ValidateDeviceNameResult> ValidateDeviceNameAsync(
            Messages.ValidateDeviceName message,
            System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // The request topic and result topic must stay paired. SendMessageAsync waits for the
            // given resultType, so a mismatch would leave the returned task waiting for the wrong
            // reply.
            return await SendMessageAsync<Messages.ValidateDeviceNameResult>(
                type: Topic.Types.Type.ValidateDeviceName,
                resultType: Topic.Types.Type.ValidateDeviceNameResult,
                message: message,
                cancellationToken: cancellationToken);
        }
        /// <inheritdoc cref="ValidateDeviceNameAsync(Messages.ValidateDeviceName, System.Threading.CancellationToken)"/>
        public static async Task<Messages.ValidateDeviceNameResult> ValidateDeviceNameAsync(
            string deviceName = null,
            System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // A null deviceName becomes an empty protobuf string rather than an exception.
            // Deciding what an empty name means is then left to the native validation.
            return await ValidateDeviceNameAsync(
                new Messages.ValidateDeviceName
                {
                    DeviceName = Native.Helpers.ToProtobufString(deviceName)
                },
                cancellationToken);
        }

        /// <summary>
        /// Validates the passed string as a domain.
        /// This API contains useful shortcut taking parameters of <see cref="Messages.ValidateDomain"/> message as simple arguments.
        /// This API decorates <see cref="Topic.Types.Type.ValidateDomain"/> message.
        /// </summary>
        /// <param name="message">The message to pass to the native library</param>
        /// <param name="cancellationToken">A <see cref="System.Threading.CancellationToken"/> object that can be used to cancel the promise. Default: <code>System.Threading.CancellationToken.None</code></param>
        /// <returns>A promise that represents the asynchronous operation</returns>
        public static async Task<Messages.ValidateDomainResult> ValidateDomainAsync(
            Messages.ValidateDomain message,
            System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            return await SendMessageAsync<Messages.ValidateDomainResult>(
                type: Topic.Types.Type.ValidateDomain,
                resultType: Topic.Types.Type.ValidateDomainResult,
                message: message,
                cancellationToken: cancellationToken);
        }
        /// <inheritdoc cref="ValidateDomainAsync(Messages.ValidateDomain, System.Threading.CancellationToken)"/>
        public static async Task<Messages.ValidateDomainResult> ValidateDomainAsync(
            string domain = null,
            System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // A null domain is converted to a protobuf string, so it reaches the core instead of
            // throwing during message construction.
            return await ValidateDomainAsync(
                new Messages.ValidateDomain
                {
                    Domain = Native.Helpers.ToProtobufString(domain)
                },
                cancellationToken);
        }

        /// <summary>
        /// Validates the passed string as an e-mail address.
        /// This API contains useful shortcut taking parameters of <see cref="Messages.ValidateEmail"/> message as simple arguments.
        /// This API decorates <see cref="Topic.Types.Type.ValidateEmail"/> message.
        /// </summary>
        /// <param name="message">The message to pass to the native library</param>
        /// <param name="cancellationToken">A <see cref="System.Threading.CancellationToken"/> object that can be used to cancel the promise. Default: <code>System.Threading.CancellationToken.None</code></param>
        /// <returns>A promise that represents the asynchronous operation</returns>
        public static async Task<Messages.ValidateEmailResult> ValidateEmailAsync(
            Messages.ValidateEmail message,
            System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            return await SendMessageAsync<Messages.ValidateEmailResult>(
                type: Topic.Types.Type.ValidateEmail,
                resultType: Topic.Types.Type.ValidateEmailResult,
                message: message,
                cancellationToken: cancellationToken);
        }
        /// <inheritdoc cref="ValidateEmailAsync(Messages.ValidateEmail, System.Threading.CancellationToken)"/>
        public static async Task<Messages.ValidateEmailResult> ValidateEmailAsync(
            string email = null,
            System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // A null email is converted the same way, so validating "no address" is answered by
            // the core rather than by a local exception.
            return await ValidateEmailAsync(
                new Messages.ValidateEmail
                {
                    Email = Native.Helpers.ToProtobufString(email)
                },
                cancellationToken);
        }

        /// <summary>
        /// Validates a file system path on all supported client platforms.
        /// The path parts in the result are normalized and compatible with the Zenlavo protocol.
        /// This API contains useful shortcut taking parameters of <see cref="Messages.FSPath"/> message as simple arguments.
        /// This API decorates <see cref="Topic.Types.Type.ValidateFileSystemPath"/> message.
        /// </summary>
        /// <param name="message">The message to pass to the native library</param>
        /// <param name="cancellationToken">A <see cref="System.Threading.CancellationToken"/> object that can be used to cancel the promise. Default: <code>System.Threading.CancellationToken.None</code></param>
        /// <returns>A promise that represents the asynchronous operation</returns>
        public static async Task<Messages.ValidateFileSystemPathResult> ValidateFileSystemPathAsync(
            Messages.FSPath message,
            System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            return await SendMessageAsync<Messages.ValidateFileSystemPathResult>(
                type: Topic.Types.Type.ValidateFileSystemPath,
                resultType: Topic.Types.Type.ValidateFileSystemPathResult,
                message: message,
                cancellationToken: cancellationToken);
        }
        /// <inheritdoc cref="ValidateFileSystemPathAsync(Messages.FSPath, System.Threading.CancellationToken)"/>
        public static async Task<Messages.ValidateFileSystemPathResult> ValidateFileSystemPathAsync(
            string path = null,
            System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // The path is sent as given. Any normalization described in the summary happens in the
            // core, and its result is returned in ValidateFileSystemPathResult.
            return await ValidateFileSystemPathAsync(
                new Messages.FSPath
                {
                    Path = Native.Helpers.ToProtobufString(path)
                },
                cancellationToken);
        }

        /// <summary>
        /// Validates a local path element on all supported client platforms.
        /// The path parts in the result are normalized and compatible with the Zenlavo protocol.
        /// This API contains useful shortcut taking parameters of <see cref="Messages.PathElement"/> message as simple arguments.
        /// This API decorates <see cref="Topic.Types.Type.ValidateLocalPathElement"/> message.
        /// </summary>
        /// <param name="message">The message to pass to the native library</param>
        /// <param name="cancellationToken">A <see cref="System.Threading.CancellationToken"/> object that can be used to cancel the promise. Default: <code>System.Threading.CancellationToken.None</code></param>
        /// <returns>A promise that represents the asynchronous operation</returns>
        public static async Task<Messages.ValidateLocalPathElementResult> ValidateLocalPathElementAsync(
            Messages.PathElement message,
            System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            return await SendMessageAsync<Messages.ValidateLocalPathElementResult>(
                type: Topic.Types.Type.ValidateLocalPathElement,
                resultType: Topic.Types.Type.ValidateLocalPathElementResult,
                message: message,
                cancellationToken: cancellationToken);
        }
        /// <inheritdoc cref="ValidateLocalPathElementAsync(Messages.PathElement, System.Threading.CancellationToken)"/>
        public static async Task<Messages.ValidateLocalPathElementResult> ValidateLocalPathElementAsync(
            string path = null,
            System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // The parameter is named path, but it fills PathElement.Path and is validated as a
            // single local path element by ValidateLocalPathElement.
            return await ValidateLocalPathElementAsync(
                new Messages.PathElement
                {
                    Path = Native.Helpers.ToProtobufString(path)
                },
                cancellationToken);
        }

        /// <summary>
        /// The server sends the password to the passed in password checking sevice to get a password strength value of it.
        /// This API contains useful shortcut taking parameters of <see cref="Messages.ValidatePassword"/> message as simple arguments.
        /// This API decorates <see cref="Topic.Types.Type.ValidatePassword"/> message.
        /// </summary>
        /// <param name="message">The message to pass to the native library</param>
        /// <param name="cancellationToken">A <see cref="System.Threading.CancellationToken"/> object that can be used to cancel the promise. Default: <code>System.Threading.CancellationToken.None</code></param>
        /// <returns>A promise that represents the asynchronous operation</returns>
        public static async Task<Messages.ValidatePasswordResult> ValidatePasswordAsync(
            Messages.ValidatePassword message,
            System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            return await SendMessageAsync<Messages.ValidatePasswordResult>(
                type: Topic.Types.Type.ValidatePassword,
                resultType: Topic.Types.Type.ValidatePasswordResult,
                message: message,
                cancellationToken: cancellationToken);
        }
        /// <inheritdoc cref="ValidatePasswordAsync(Messages.ValidatePassword, System.Threading.CancellationToken)"/>
        public static async Task<Messages.ValidatePasswordResult> ValidatePasswordAsync(
            string password = null,
            System.Collections.Generic.IEnumerable<string> userDatas = null,
            System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // The password string is placed in the message and handed to the native core. No local
            // check is made here, so null becomes an empty protobuf string.
            var message = new Messages.ValidatePassword
            {
                Password = Native.Helpers.ToProtobufString(password)
            };
            // UserData is a repeated field and is filled after construction. A null userDatas
            // leaves it empty.
            Native.Helpers.SafeAddRange(message.UserData, userDatas);
            return await ValidatePasswordAsync(message, cancellationToken);
        }

        /// <summary>
        /// Validates the passed string as a Tresor name.
        /// This API contains useful shortcut taking parameters of <see cref="Messages.TresorName"/> message as simple arguments.
        /// This API decorates <see cref="Topic.Types.Type.ValidateTresorName"/> message.
        /// </summary>
        /// <param name="message">The message to pass to the native library</param>
        /// <param name="cancellationToken">A <see cref="System.Threading.CancellationToken"/> object that can be used to cancel the promise. Default: <code>System.Threading.CancellationToken.None</code></param>
        /// <returns>A promise that represents the asynchronous operation</returns>
        public static async Task<Messages.ValidateTresorNameResult> ValidateTresorNameAsync(
            Messages.TresorName message,
            System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            return await SendMessageAsync<Messages.ValidateTresorNameResult>(
                type: Topic.Types.Type.ValidateTresorName,
                resultType: Topic.Types.Type.ValidateTresorNameResult,
                message: message,
                cancellationToken: cancellationToken);
        }
        /// <inheritdoc cref="ValidateTresorNameAsync(Messages.TresorName, System.Threading.CancellationToken)"/>
        public static async Task<Messages.ValidateTresorNameResult> ValidateTresorNameAsync(
            string tresorName = null,
            System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // The generated property is TresorName_ because protobuf appends an underscore when a
            // field name clashes with its message type name.
            return await ValidateTresorNameAsync(
                new Messages.TresorName
                {
                    TresorName_ = Native.Helpers.ToProtobufString(tresorName)
                },
                cancellationToken);
        }

        /// <summary>
        /// Validates the passed string as a username.
        /// This API contains useful shortcut taking parameters of <see cref="Messages.ValidateUserName"/> message as simple arguments.
        /// This API decorates <see cref="Topic.Types.Type.ValidateUserName"/> message.
        /// </summary>
        /// <param name="message">The message to pass to the native library</param>
        /// <param name="cancellationToken">A <see cref="System.Threading.CancellationToken"/> object that can be used to cancel the promise. Default: <code>System.Threading.CancellationToken.None</code></param>
        /// <returns>A promise that represents the asynchronous operation</returns>
        public static async Task<Messages.ValidateUserNameResult> ValidateUserNameAsync(
            Messages.ValidateUserName message,
            System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            return await SendMessageAsync<Messages.ValidateUserNameResult>(
                type: Topic.Types.Type.ValidateUserName,
                resultType: Topic.Types.Type.ValidateUserNameResult,
                message: message,
                cancellationToken: cancellationToken);
        }
        /// <inheritdoc cref="ValidateUserNameAsync(Messages.ValidateUserName, System.Threading.CancellationToken)"/>
        public static async Task<Messages.ValidateUserNameResult> ValidateUserNameAsync(
            string firstName = null,
            string lastName = null,
            System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // Both names are optional. Each null becomes an empty protobuf string, so the core
            // always receives both fields.
            return await ValidateUserNameAsync(
                new Messages.ValidateUserName
                {
                    FirstName = Native.Helpers.ToProtobufString(firstName),
                    LastName = Native.Helpers.ToProtobufString(lastName)
                },
                cancellationToken);
        }

        /// <summary>
        /// Verifies the signature of of the executable in the binary file defined by the path.
        /// This API contains useful shortcut taking parameters of <see cref="Messages.VerifyCodeSignature"/> message as simple arguments.
        /// This API decorates <see cref="Topic.Types.Type.VerifyCodeSignature"/> message.
        /// </summary>
        /// <param name="message">The message to pass to the native library</param>
        /// <param name="cancellationToken">A <see cref="System.Threading.CancellationToken"/> object that can be used to cancel the promise. Default: <code>System.Threading.CancellationToken.None</code></param>
        /// <returns>A promise that represents the asynchronous operation</returns>
        public static async Task<Messages.VerifyCodeSignatureResult> VerifyCodeSignatureAsync(
            Messages.VerifyCodeSignature message,
            System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            return await SendMessageAsync<Messages.VerifyCodeSignatureResult>(
                type: Topic.Types.Type.VerifyCodeSignature,
                resultType: Topic.Types.Type.VerifyCodeSignatureResult,
                message: message,
                cancellationToken: cancellationToken);
        }
        /// <inheritdoc cref="VerifyCodeSignatureAsync(Messages.VerifyCodeSignature, System.Threading.CancellationToken)"/>
        public static async Task<Messages.VerifyCodeSignatureResult> VerifyCodeSignatureAsync(
            string path = null,
            ulong skipBytes = 0,
            string signatureHex = null,
            string certChainPem = null,
            string rootCertPem = null,
            System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // skipBytes is passed unchanged, and zero is the default. Every string, including the
            // PEM inputs and signatureHex, goes through ToProtobufString so that null arguments do
            // not throw while the message is built.
            return await VerifyCodeSignatureAsync(
                new Messages.VerifyCodeSignature
                {
                    Path = Native.Helpers.ToProtobufString(path),
                    SkipBytes = skipBytes,
                    SignatureHex = Native.Helpers.ToProtobufString(signatureHex),
                    CertChainPem = Native.Helpers.ToProtobufString(certChainPem),
                    RootCertPem = Native.Helpers.ToProtobufString(rootCertPem)
                },
                cancellationToken);
        }

        /// <summary>
        /// Accepts an invitation to a Tresor.
        /// This API decorates <see cref="Topic.Types.Type.AcceptInvitation"/> message.
        /// </summary>
        /// <param name="tresorId">The ID of the Tresor that the current user wants to join</param>
        /// <param name="cancellationToken">A <see cref="System.Threading.CancellationToken"/> object that can be used to cancel the promise. Default: <code>System.Threading.CancellationToken.None</code></param>
        /// <returns>A promise that represents the asynchronous operation</returns>
        public virtual async Task AcceptInvitationAsync(
            TresorId tresorId,
            System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            var userspaceId = this.UserspaceId;
            // Both layers must hold a value: this.UserspaceId is nullable, and its Value is itself
            // checked with HasValue, so a missing outer or inner value, or an id of zero, means no
            // user space is selected. The call fails fast here instead of sending a message the
            // native core would have to reject.
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0)
            {
                throw new System.InvalidOperationException("userspaceId");
            }
            // A TresorId without a value or with the value zero is rejected before any message is
            // sent. The parameter name in the exception follows the protocol field name
            // "tresor_id" rather than the C# parameter name.
            if (!tresorId.HasValue || tresorId.Value == 0)
            {
                throw new ArgumentOutOfRangeException("tresor_id");
            }
            // The outer nullable is unwrapped here but the inner value is passed on as it is, so
            // SendMessageAsync receives the same wrapped id that was checked above.
            await SendMessageAsync<Messages.EmptyResult>(
                type: Topic.Types.Type.AcceptInvitation,
                resultType: Topic.Types.Type.AcceptInvitationResult,
                userspaceId: userspaceId.Value,
                tresorId: tresorId,
                cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Accepts an invitation link of a Tresor from a user.
        /// This API decorates <see cref="Topic.Types.Type.AcceptInvitationLink"/> message.
        /// </summary>
        /// <param name="message">The message to pass to the native library</param>
        /// <param name="cancellationToken">A <see cref="System.Threading.CancellationToken"/> object that can be used to cancel the promise. Default: <code>System.Threading.CancellationToken.None</code></param>
        /// <returns>A promise that represents the asynchronous operation</returns>
        public virtual async Task<Messages.AcceptInvitationLinkResult> AcceptInvitationLinkAsync(
            Messages.AcceptInvitationLink message,
            System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            var userspaceId = this.UserspaceId;
            // This is the same user space guard as in AcceptInvitationAsync. It must come before
            // the send, because an invitation link can only be accepted into a selected user
            // space; null, missing or zero ids all throw InvalidOperationException.
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0)
            {
                throw new System.InvalidOperationException("userspaceId");
            }
            // Unlike AcceptInvitationAsync, no tresor id is passed here. The target is carried
            // inside the message itself, through its Url and Password fields.
            return await SendMessageAsync<Messages.AcceptInvitationLinkResult>(
                type: Topic.Types.Type.AcceptInvitationLink,
                resultType: Topic.Types.Type.AcceptInvitationLinkResult,
                userspaceId: userspaceId.Value,
                message: message,
                cancellationToken: cancellationToken);
        }
        /// <inheritdoc cref="AcceptInvitationLinkAsync(Messages.AcceptInvitationLink, System.Threading.CancellationToken)"/>
        public virtual async Task<Messages.AcceptInvitationLinkResult> AcceptInvitationLinkAsync(
            string url = null,
            string password = null,
            System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // Null arguments are converted with ToProtobufString before assignment. Protobuf
            // string setters in Google.Protobuf throw on null, so a direct assignment of a null
            // url or password would fail here instead of sending an empty field.
            var message = new Messages.AcceptInvitationLink
            {
                Url = Native.Helpers.ToProtobufString(url),
                Password = Native.Helpers.ToProtobufString(password)
            };
            // Routing through the message overload keeps the user space check in one place.
            // Overriding that overload also changes the behaviour of this shortcut.
            return await AcceptInvitationLinkAsync(message, cancellationToken);
        }
    }
}
