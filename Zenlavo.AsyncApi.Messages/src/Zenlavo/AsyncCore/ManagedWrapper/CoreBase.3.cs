namespace Zenlavo.AsyncCore.ManagedWrapper
{
    public abstract partial class CoreBase
    {
        /// <summary>
        /// Sets the download/upload speed limits and the related schedule.<br/>
        /// The `uploadLimitEnabled` and `downloadLimitEnabled` parameters switch the option on and off, regardless of the speed limits.<br/>
        /// For turning the limiting off completely, the value of these params should be false.<br/>
        /// Setting the desired speed limit without turning on the limit in these parameters does nothing.<br/>
        /// <br/>
        /// When switching from automatic speed limiting to regular speed limiting, the schedule is restored by the client.<br/>
        /// ServerToGui::AutomaticBandwidthInfo is sent after setting the schedule automatically for the first time.<br/>
        /// </summary>
        public static async System.Threading.Tasks.Task<Garrimex.Asyncapi.Messages.SetBandwidthSettingsResult> SetBandwidthSettingsAsync(ulong maxUploadSpeed = 0, bool uploadLimitEnabled = false, ulong maxDownloadSpeed = 0, bool downloadLimitEnabled = false, bool isSchedulerEnabled = false, System.Collections.Generic.IEnumerable<Garrimex.Asyncapi.Messages.BandwidthSettings.Types.LimitedInterval> schedulerIntervals = null, System.Threading.CancellationToken cancellationToken = default (System.Threading.CancellationToken))
        {
            // Scalar fields are set in the initializer. The repeated schedule list cannot be,
            // because a Google.Protobuf repeated field is a read-only property. It has to be
            // filled after construction.
            var message = new Garrimex.Asyncapi.Messages.BandwidthSettings
            {
                MaxUploadSpeed = maxUploadSpeed,
                UploadLimitEnabled = uploadLimitEnabled,
                MaxDownloadSpeed = maxDownloadSpeed,
                DownloadLimitEnabled = downloadLimitEnabled,
                IsSchedulerEnabled = isSchedulerEnabled
            };
            // Intervals are appended into the message's own repeated field, not assigned. They are
            // sent with the other limits in the same message. This matches the doc rule that a
            // limit only takes effect when its enabled flag is true.
            Native.Helpers.SafeAddRange(message.SchedulerInterval, schedulerIntervals);
            // Delegates to the message overload so both overloads share one send path and one
            // result type.
            return await
                SetBandwidthSettingsAsync(message, cancellationToken);
        }

        /// <summary>
        /// Sets the value of a global variable.<br/>
        /// <br/>
        /// For certain variables, some values are not accepted because it would mean a system state that is not reachable from the UI.<br/>
        /// In these cases, the EGlobalVariableResult is set appropriately and there is no state change.<br/>
        /// Global variables include:<br/>
        ///  * "Statistics-First_sync_ms_before_first_command"<br/>
        ///  * "Statistics-Last_sync_ms_after_last_file"<br/>
        ///  * "Statistics-Last_sync_ms_before_first_command"<br/>
        ///  * "Statistics-Last_sync_ms_before_first_file"<br/>
        ///  * "Statistics-Last_sync_ms_before_last_command"<br/>
        ///  * "Statistics-Last_sync_ms_before_pause"<br/>
        /// Unlike SetVariable, SetGlobalVariable is not scoped by UserspaceId. So if you set a global variable in a userspace, its value is overwritten in every userspace. Also, if you don't set a global variable's value in a userspace, its value will be the default.<br/>
        /// See userspace variables if your use case is scoped.<br/>
        /// Global variables can not be set until RequestInitialState message is received.<br/>
        /// </summary>
        public static async System.Threading.Tasks.Task<Garrimex.Asyncapi.Messages.SetGlobalVariableResult> SetGlobalVariableAsync(Garrimex.Asyncapi.Messages.SetVariable message, System.Threading.CancellationToken cancellationToken = default (System.Threading.CancellationToken))
        {
            // Global variables are not scoped by userspace. Every id is therefore left at its
            // default, so a value set here applies in every userspace. Per the doc, the engine
            // rejects this before RequestInitialState has been received.
            return
                await SendMessageAsync<Garrimex.Asyncapi.Messages.SetGlobalVariableResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.SetGlobalVariable, Garrimex.Asyncapi.Messages.Topic.Types.Type.SetGlobalVariableResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), null, message, cancellationToken);
        }

        /// <summary>
        /// Sets the value of a global variable.<br/>
        /// <br/>
        /// For certain variables, some values are not accepted because it would mean a system state that is not reachable from the UI.<br/>
        /// In these cases, the EGlobalVariableResult is set appropriately and there is no state change.<br/>
        /// Global variables include:<br/>
        ///  * "Statistics-First_sync_ms_before_first_command"<br/>
        ///  * "Statistics-Last_sync_ms_after_last_file"<br/>
        ///  * "Statistics-Last_sync_ms_before_first_command"<br/>
        ///  * "Statistics-Last_sync_ms_before_first_file"<br/>
        ///  * "Statistics-Last_sync_ms_before_last_command"<br/>
        ///  * "Statistics-Last_sync_ms_before_pause"<br/>
        /// Unlike SetVariable, SetGlobalVariable is not scoped by UserspaceId. So if you set a global variable in a userspace, its value is overwritten in every userspace. Also, if you don't set a global variable's value in a userspace, its value will be the default.<br/>
        /// See userspace variables if your use case is scoped.<br/>
        /// Global variables can not be set until RequestInitialState message is received.<br/>
        /// </summary>
        public static async System.Threading.Tasks.Task<Garrimex.Asyncapi.Messages.SetGlobalVariableResult> SetGlobalVariableAsync(string name = null, Google.Protobuf.ByteString value = null, bool useLegacyVersion = false, System.Threading.CancellationToken cancellationToken = default (System.Threading.CancellationToken))
        {
            // Google.Protobuf string setters reject null. The name therefore goes through the
            // helper instead of being assigned directly. A null ByteString value is sent as
            // empty.
            return await
                SetGlobalVariableAsync(new Garrimex.Asyncapi.Messages.SetVariable
                {
                    Name = Native.Helpers.ToProtobufString(name),
                    Value = value ?? Google.Protobuf.ByteString.Empty,
                    UseLegacyVersion = useLegacyVersion
                }, cancellationToken);
        }

        /// <summary>
        /// Sets the GUI language. Supported language codes can be found in the properties file (languages list) located in "Standalone\InclLanguages" directory.<br/>
        /// <br/>
        /// For example the language code for Serbian is "sr-Latn-RS". In this case the properties file name is: "core-notranslate_sr-Latn-RS.properties".<br/>
        /// </summary>
        public static async System.Threading.Tasks.Task<Garrimex.Asyncapi.Messages.SetLanguageResult> SetLanguageAsync(Garrimex.Asyncapi.Messages.SetLanguage message, System.Threading.CancellationToken cancellationToken = default (System.Threading.CancellationToken))
        {
            // Language is a client-wide setting, so no userspace, tresor or item id is passed.
            return
                await SendMessageAsync<Garrimex.Asyncapi.Messages.SetLanguageResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.SetLanguage, Garrimex.Asyncapi.Messages.Topic.Types.Type.SetLanguageResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), null, message, cancellationToken);
        }

        /// <summary>
        /// Sets the GUI language. Supported language codes can be found in the properties file (languages list) located in "Standalone\InclLanguages" directory.<br/>
        /// <br/>
        /// For example the language code for Serbian is "sr-Latn-RS". In this case the properties file name is: "core-notranslate_sr-Latn-RS.properties".<br/>
        /// </summary>
        public static async System.Threading.Tasks.Task<Garrimex.Asyncapi.Messages.SetLanguageResult> SetLanguageAsync(string languageCode = null, System.Threading.CancellationToken cancellationToken = default (System.Threading.CancellationToken))
        {
            // The default null code goes through the string helper, because a protobuf string
            // field cannot hold null.
            return await
                SetLanguageAsync(new Garrimex.Asyncapi.Messages.SetLanguage
                {
                    LanguageCode = Native.Helpers.ToProtobufString(languageCode)
                }, cancellationToken);
        }

        /// <summary>
        /// Sets whether the client should send logs, how long to keep the logs and whether metrics should be sent.<br/>
        /// Each property is optional.<br/>
        /// </summary>
        public static async System.Threading.Tasks.Task<Garrimex.Asyncapi.Messages.SetLogSettingsResult> SetLogSettingsAsync(Garrimex.Asyncapi.Messages.LogSettings message, System.Threading.CancellationToken cancellationToken = default (System.Threading.CancellationToken))
        {
            // Log settings are sent unscoped. The three flags travel together in one LogSettings
            // message.
            return
                await SendMessageAsync<Garrimex.Asyncapi.Messages.SetLogSettingsResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.SetLogSettings, Garrimex.Asyncapi.Messages.Topic.Types.Type.SetLogSettingsResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), null, message, cancellationToken);
        }

        /// <summary>
        /// Sets whether the client should send logs, how long to keep the logs and whether metrics should be sent.<br/>
        /// Each property is optional.<br/>
        /// </summary>
        public static async System.Threading.Tasks.Task<Garrimex.Asyncapi.Messages.SetLogSettingsResult> SetLogSettingsAsync(bool? sendLogs = null, bool? deleteOldLogs = null, bool? sendMetrics = null, System.Threading.CancellationToken cancellationToken = default (System.Threading.CancellationToken))
        {
            // Each nullable argument is converted to the optional wrapper type. This lets a caller
            // change one setting and leave the others out, matching "each property is optional".
            return await
                SetLogSettingsAsync(new Garrimex.Asyncapi.Messages.LogSettings
                {
                    SendLogs = Native.Helpers.ToOptionalBool(sendLogs),
                    DeleteOldLogs = Native.Helpers.ToOptionalBool(deleteOldLogs),
                    SendMetrics = Native.Helpers.ToOptionalBool(sendMetrics)
                }, cancellationToken);
        }

        /// <summary>
        /// Sets additional info for metric submission.<br/>
        /// </summary>
        public static async System.Threading.Tasks.Task<Garrimex.Asyncapi.Messages.SetMetricsInfoResult> SetMetricsInfoAsync(Garrimex.Asyncapi.Messages.SetMetricsInfo message, System.Threading.CancellationToken cancellationToken = default (System.Threading.CancellationToken))
        {
            // Metrics info is unscoped and sent once for the whole client.
            return
                await SendMessageAsync<Garrimex.Asyncapi.Messages.SetMetricsInfoResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.SetMetricsInfo, Garrimex.Asyncapi.Messages.Topic.Types.Type.SetMetricsInfoResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), null, message, cancellationToken);
        }

        /// <summary>
        /// Sets additional info for metric submission.<br/>
        /// </summary>
        public static async System.Threading.Tasks.Task<Garrimex.Asyncapi.Messages.SetMetricsInfoResult> SetMetricsInfoAsync(string deviceModel = null, Garrimex.Asyncapi.Messages.SetMetricsInfo.Types.Resolution deviceScreenResolution = null, string deviceNetwork = null, string osVersion = null, string osLanguage = null, string osLocale = null, System.Collections.Generic.IEnumerable<string> officeVersions = null, System.Threading.CancellationToken cancellationToken = default (System.Threading.CancellationToken))
        {
            // Every string field goes through the helper, because protobuf string setters reject
            // null. DeviceScreenResolution is a message-typed field, so it can be assigned null
            // directly.
            var message = new Garrimex.Asyncapi.Messages.SetMetricsInfo
            {
                DeviceModel = Native.Helpers.ToProtobufString(deviceModel),
                DeviceScreenResolution = deviceScreenResolution,
                DeviceNetwork = Native.Helpers.ToProtobufString(deviceNetwork),
                OsVersion = Native.Helpers.ToProtobufString(osVersion),
                OsLanguage = Native.Helpers.ToProtobufString(osLanguage),
                OsLocale = Native.Helpers.ToProtobufString(osLocale)
            };
            // Office versions form a repeated field with no setter. They can only be appended
            // after the message is built.
            Native.Helpers.SafeAddRange(message.OfficeVersion, officeVersions);
            // Sent through the message overload so the request and result topics are defined in
            // one place.
            return await
                SetMetricsInfoAsync(message, cancellationToken);
        }

        /// <summary>
        /// Sets the minimize network usage mode. If minimized, mobile specialized speed limiting is always on, regardless of the regular bandwidth settings.<br/>
        /// Applies a 1MBps limiting when not on a WiFi network. This mode is called the specialized speed limiting mode.<br/>
        /// <br/>
        /// When switching from regular speed limiting to specialized speed limiting, the regular speed limiting is restored by the client.<br/>
        /// ServerToGui::BandwidthInfo is sent after restoring regular limiting.<br/>
        /// </summary>
        public static async System.Threading.Tasks.Task<Garrimex.Asyncapi.Messages.SetMinimizeNetworkUsageResult> SetMinimizeNetworkUsageAsync(Garrimex.Asyncapi.Messages.SetMinimizeNetworkUsage message, System.Threading.CancellationToken cancellationToken = default (System.Threading.CancellationToken))
        {
            // Minimize mode is unscoped. The engine itself switches between regular and
            // specialized limiting and reports BandwidthInfo. This call only sends the flag.
            return
                await SendMessageAsync<Garrimex.Asyncapi.Messages.SetMinimizeNetworkUsageResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.SetMinimizeNetworkUsage, Garrimex.Asyncapi.Messages.Topic.Types.Type.SetMinimizeNetworkUsageResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), null, message, cancellationToken);
        }

        /// <summary>
        /// Sets the minimize network usage mode. If minimized, mobile specialized speed limiting is always on, regardless of the regular bandwidth settings.<br/>
        /// Applies a 1MBps limiting when not on a WiFi network. This mode is called the specialized speed limiting mode.<br/>
        /// <br/>
        /// When switching from regular speed limiting to specialized speed limiting, the regular speed limiting is restored by the client.<br/>
        /// ServerToGui::BandwidthInfo is sent after restoring regular limiting.<br/>
        /// </summary>
        public static async System.Threading.Tasks.Task<Garrimex.Asyncapi.Messages.SetMinimizeNetworkUsageResult> SetMinimizeNetworkUsageAsync(bool minimize = false, System.Threading.CancellationToken cancellationToken = default (System.Threading.CancellationToken))
        {
            // The default false turns minimize mode off. Calling with no arguments is therefore a
            // request to leave specialized limiting.
            return await
                SetMinimizeNetworkUsageAsync(new Garrimex.Asyncapi.Messages.SetMinimizeNetworkUsage
                {
                    Minimize = minimize
                }, cancellationToken);
        }

        /// <summary>
        /// Sets whether the client should stop syncing. Only meaningful on mobile clients.<br/>
        /// </summary>
        public static async System.Threading.Tasks.Task<Garrimex.Asyncapi.Messages.SetPauseSyncResult> SetPauseSyncAsync(Garrimex.Asyncapi.Messages.SetPauseSync message, System.Threading.CancellationToken cancellationToken = default (System.Threading.CancellationToken))
        {
            // Pause is a single client-wide flag, so all scope ids stay at their defaults.
            return
                await SendMessageAsync<Garrimex.Asyncapi.Messages.SetPauseSyncResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.SetPauseSync, Garrimex.Asyncapi.Messages.Topic.Types.Type.SetPauseSyncResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), null, message, cancellationToken);
        }

        /// <summary>
        /// Sets whether the client should stop syncing. Only meaningful on mobile clients.<br/>
        /// </summary>
        public static async System.Threading.Tasks.Task<Garrimex.Asyncapi.Messages.SetPauseSyncResult> SetPauseSyncAsync(bool pause = false, System.Threading.CancellationToken cancellationToken = default (System.Threading.CancellationToken))
        {
            // The default false resumes syncing. An argument-less call unpauses rather than
            // pauses.
            return await
                SetPauseSyncAsync(new Garrimex.Asyncapi.Messages.SetPauseSync
                {
                    Pause = pause
                }, cancellationToken);
        }

        /// <summary>
        /// Changes proxy settings.<br/>
        /// </summary>
        public static async System.Threading.Tasks.Task<Garrimex.Asyncapi.Messages.SetProxySettingsResult> SetProxySettingsAsync(Garrimex.Asyncapi.Messages.ProxySettings message, System.Threading.CancellationToken cancellationToken = default (System.Threading.CancellationToken))
        {
            // Proxy settings are sent unscoped as one ProxySettings message.
            return
                await SendMessageAsync<Garrimex.Asyncapi.Messages.SetProxySettingsResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.SetProxySettings, Garrimex.Asyncapi.Messages.Topic.Types.Type.SetProxySettingsResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), null, message, cancellationToken);
        }

        /// <summary>
        /// Changes proxy settings.<br/>
        /// </summary>
        public static async System.Threading.Tasks.Task<Garrimex.Asyncapi.Messages.SetProxySettingsResult> SetProxySettingsAsync(bool useSystemProxy = false, Garrimex.Asyncapi.Messages.ProxySettings.Types.ProxyType type = Garrimex.Asyncapi.Messages.ProxySettings.Types.ProxyType.No, string host = null, uint port = 0, bool useAuth = false, string userName = null, string password = null, System.Threading.CancellationToken cancellationToken = default (System.Threading.CancellationToken))
        {
            // Host, user name and password go through the string helper, because protobuf string
            // setters reject null. Port 0 and ProxyType.No are the defaults when no proxy is
            // given.
            return await
                SetProxySettingsAsync(new Garrimex.Asyncapi.Messages.ProxySettings
                {
                    UseSystemProxy = useSystemProxy,
                    Type = type,
                    Host = Native.Helpers.ToProtobufString(host),
                    Port = port,
                    UseAuth = useAuth,
                    UserName = Native.Helpers.ToProtobufString(userName),
                    Password = Native.Helpers.ToProtobufString(password)
                }, cancellationToken);
        }

        /// <summary>
        /// Sets the new automatic refresh rate.<br/>
        /// The refresh rate is the amount of time between two automatic downloads of the metadata tree and items.<br/>
        /// <br/>
        /// The timeout of this change can optionally be set. The timeout specifies the length of the interval during which the refresh rate is set.<br/>
        /// The timeout ends when this message is called with 0 as timeout (or the default value is implicitly passed to the message this way), or after an interval longer than the timeout has elapsed.<br/>
        /// If the timeout expires, then the refresh rate is reverted to normal.<br/>
        /// It is guaranteed to revert to normal refresh rate after twice as much time as we requested: then, even if the second setting expires at the exact same time as the first (which will not cancel it!), we still revert to the original normal refresh rate.<br/>
        /// </summary>
        public static async System.Threading.Tasks.Task<Garrimex.Asyncapi.Messages.SetRefreshRateResult> SetRefreshRateAsync(Garrimex.Asyncapi.Messages.RefreshRate message, System.Threading.CancellationToken cancellationToken = default (System.Threading.CancellationToken))
        {
            // The rate and its timeout travel together in one RefreshRate message and are sent
            // unscoped.
            return
                await SendMessageAsync<Garrimex.Asyncapi.Messages.SetRefreshRateResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.SetRefreshRate, Garrimex.Asyncapi.Messages.Topic.Types.Type.SetRefreshRateResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), null, message, cancellationToken);
        }

        /// <summary>
        /// Sets the new automatic refresh rate.<br/>
        /// The refresh rate is the amount of time between two automatic downloads of the metadata tree and items.<br/>
        /// <br/>
        /// The timeout of this change can optionally be set. The timeout specifies the length of the interval during which the refresh rate is set.<br/>
        /// The timeout ends when this message is called with 0 as timeout (or the default value is implicitly passed to the message this way), or after an interval longer than the timeout has elapsed.<br/>
        /// If the timeout expires, then the refresh rate is reverted to normal.<br/>
        /// It is guaranteed to revert to normal refresh rate after twice as much time as we requested: then, even if the second setting expires at the exact same time as the first (which will not cancel it!), we still revert to the original normal refresh rate.<br/>
        /// </summary>
        public static async System.Threading.Tasks.Task<Garrimex.Asyncapi.Messages.SetRefreshRateResult> SetRefreshRateAsync(Garrimex.Asyncapi.Messages.GlobalState.Types.RefreshRate rate = Garrimex.Asyncapi.Messages.GlobalState.Types.RefreshRate.Normal, uint timeout = 0, System.Threading.CancellationToken cancellationToken = default (System.Threading.CancellationToken))
        {
            // Timeout 0 is the default. Per the doc, sending 0 ends any running timeout. For
            // example, calling with only a rate also cancels an earlier timed change rather than
            // adding a new one.
            return await
                SetRefreshRateAsync(new Garrimex.Asyncapi.Messages.RefreshRate
                {
                    Rate = rate,
                    Timeout = timeout
                }, cancellationToken);
        }

        /// <summary>
        /// Starts writing tracing events into a file.<br/>
        /// <br/>
        /// The tracing file is only created if a category is selected.<br/>
        /// <br/>
        /// Should not be called when already tracing.<br/>
        /// If called when already tracing, it is an no-op.<br/>
        /// </summary>
        public static async System.Threading.Tasks.Task<Garrimex.Asyncapi.Messages.StartTracingResult> StartTracingAsync(Garrimex.Asyncapi.Messages.StartTracing message, System.Threading.CancellationToken cancellationToken = default (System.Threading.CancellationToken))
        {
            // Tracing is sent unscoped. Per the doc, a second start while tracing does nothing, so
            // this call does not stack traces.
            return
                await SendMessageAsync<Garrimex.Asyncapi.Messages.StartTracingResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.StartTracing, Garrimex.Asyncapi.Messages.Topic.Types.Type.StartTracingResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), null, message, cancellationToken);
        }

        /// <summary>
        /// Starts writing tracing events into a file.<br/>
        /// <br/>
        /// The tracing file is only created if a category is selected.<br/>
        /// <br/>
        /// Should not be called when already tracing.<br/>
        /// If called when already tracing, it is an no-op.<br/>
        /// </summary>
        public static async System.Threading.Tasks.Task<Garrimex.Asyncapi.Messages.StartTracingResult> StartTracingAsync(string fileName = null, System.Collections.Generic.IEnumerable<Garrimex.Asyncapi.Messages.StartTracing.Types.TraceCategory> categories = null, System.Threading.CancellationToken cancellationToken = default (System.Threading.CancellationToken))
        {
            // The file name goes through the string helper, because a protobuf string field cannot
            // hold null.
            var message = new Garrimex.Asyncapi.Messages.StartTracing
            {
                FileName = Native.Helpers.ToProtobufString(fileName)
            };
            // Categories form a repeated field and are appended after construction. Per the doc,
            // the trace file is only created when at least one category is selected.
            Native.Helpers.SafeAddRange(message.Categories, categories);
            // Uses the message overload so both entry points send through the same topic pair.
            return await
                StartTracingAsync(message, cancellationToken);
        }

        /// <summary>
        /// Stops writing tracing events into a file.<br/>
        /// <br/>
        /// After stopping, no further tracing events are written, the file is saved in its entirety.<br/>
        /// <br/>
        /// Should not be called when not already tracing.<br/>
        /// If called when not tracing, it is an no-op.<br/>
        /// </summary>
        public static async System.Threading.Tasks.Task StopTracingAsync(System.Threading.CancellationToken cancellationToken = default (System.Threading.CancellationToken))
        {
            // Stop carries no payload, so the message argument is null. The reply is read as
            // EmptyResult and not returned, which is why this method returns a plain Task.
            await
                SendMessageAsync<Garrimex.Asyncapi.Messages.EmptyResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.StopTracing, Garrimex.Asyncapi.Messages.Topic.Types.Type.StopTracingResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), null, null, cancellationToken);
        }

        /// <summary>
        /// Submits usage metrics.<br/>
        /// </summary>
        public static async System.Threading.Tasks.Task<Garrimex.Asyncapi.Messages.SubmitMetricResult> SubmitMetricAsync(Garrimex.Asyncapi.Messages.Metric message, System.Threading.CancellationToken cancellationToken = default (System.Threading.CancellationToken))
        {
            // Metrics are submitted unscoped, one Metric message per call.
            return
                await SendMessageAsync<Garrimex.Asyncapi.Messages.SubmitMetricResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.SubmitMetric, Garrimex.Asyncapi.Messages.Topic.Types.Type.SubmitMetricResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), null, message, cancellationToken);
        }

        /// <summary>
        /// Submits usage metrics.<br/>
        /// </summary>
        public static async System.Threading.Tasks.Task<Garrimex.Asyncapi.Messages.SubmitMetricResult> SubmitMetricAsync(Garrimex.Asyncapi.Messages.Metric.Types.MetricType type = Garrimex.Asyncapi.Messages.Metric.Types.MetricType.Event, string name = null, System.Collections.Generic.IEnumerable<Garrimex.Asyncapi.Messages.Metric.Types.Property> properties = null, uint duration = 0, double value = 0, double min = 0, double max = 0, uint count = 0, System.Threading.CancellationToken cancellationToken = default (System.Threading.CancellationToken))
        {
            // Numeric fields are copied as given, with zero as the default for each. The name goes
            // through the string helper, because protobuf string setters reject null.
            var message = new Garrimex.Asyncapi.Messages.Metric
            {
                Type = type,
                Name = Native.Helpers.ToProtobufString(name),
                Duration = duration,
                Value = value,
                Min = min,
                Max = max,
                Count = count
            };
            // Properties form a repeated field and can only be appended once the message exists.
            Native.Helpers.SafeAddRange(message.Property, properties);
            // Delegates to the message overload so the request and result topics stay in one
            // place.
            return await
                SubmitMetricAsync(message, cancellationToken);
        }

        /// <summary>
        /// Test command with no payload. It is sent unscoped, with default ids and a null message,
        /// and returns the engine's platform reply as is.
        /// </summary>
        public static async System.Threading.Tasks.Task<Garrimex.Asyncapi.Messages.TestGetPlatformResult> TestGetPlatformAsync(System.Threading.CancellationToken cancellationToken = default (System.Threading.CancellationToken))
        {
            // The request topic and the expected result topic must stay a matching pair. A
            // mismatched result topic would make the reply be read as the wrong type.
            return
                await SendMessageAsync<Garrimex.Asyncapi.Messages.TestGetPlatformResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.TestGetPlatform, Garrimex.Asyncapi.Messages.Topic.Types.Type.TestGetPlatformResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), null, null, cancellationToken);
        }

        /// <summary>
        /// Test command with no payload. Its reply is read as EmptyResult and discarded.
        /// </summary>
        public static async System.Threading.Tasks.Task TestMarkMessageBoundaryAsync(System.Threading.CancellationToken cancellationToken = default (System.Threading.CancellationToken))
        {
            // A null message and default ids are passed because the boundary marker carries no
            // data and no scope.
            await
                SendMessageAsync<Garrimex.Asyncapi.Messages.EmptyResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.TestMarkMessageBoundary, Garrimex.Asyncapi.Messages.Topic.Types.Type.TestMarkMessageBoundaryResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), null, null, cancellationToken);
        }

        /// <summary>
        /// Test command with no payload. The engine returns its generated query id in the typed
        /// result.
        /// </summary>
        public static async System.Threading.Tasks.Task<Garrimex.Asyncapi.Messages.TestServerGenerateQueryIdResult> TestServerGenerateQueryIdAsync(System.Threading.CancellationToken cancellationToken = default (System.Threading.CancellationToken))
        {
            // Sent unscoped with a null message. Only the result type carries data.
            return
                await SendMessageAsync<Garrimex.Asyncapi.Messages.TestServerGenerateQueryIdResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.TestServerGenerateQueryId, Garrimex.Asyncapi.Messages.Topic.Types.Type.TestServerGenerateQueryIdResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), null, null, cancellationToken);
        }

        /// <summary>
        /// Updates the client configuration and restarts the client sending an asynchronous message in response.<br/>
        /// <br/>
        /// Implementation details<br/>
        /// The configs are read and written by a ConfigManager.<br/>
        /// Async support is only implemented for AuthRequiredAsyncApiClientSessionSettings, which is part of ZenlavoConfig.<br/>
        /// </summary>
        public static async System.Threading.Tasks.Task<Garrimex.Asyncapi.Messages.TestServerRestartResult> TestServerRestartAsync(Garrimex.Asyncapi.Messages.ZenlavoConfig message, System.Threading.CancellationToken cancellationToken = default (System.Threading.CancellationToken))
        {
            // The whole config message is sent, unscoped. Per the doc, the engine restarts and
            // answers asynchronously, so the returned result is the reply sent by the engine under
            // that restart flow.
            return
                await SendMessageAsync<Garrimex.Asyncapi.Messages.TestServerRestartResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.TestServerRestart, Garrimex.Asyncapi.Messages.Topic.Types.Type.TestServerRestartResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), null, message, cancellationToken);
        }
    }
}
