/*
 * Routes application log and metric calls into the core service and writes local diagnostic files.
 * Log and error calls pass through chained SendLogAsync overloads that fold exceptions, error
 * codes and parameters into one ErrorCause. The last overload redacts quoted text and path-like
 * spans from the message and then hands a Log message to CoreBase. Event and metric calls are sent
 * through CoreBase.SubmitMetricAsync and, when LogMetricsToFile is set, also appended as
 * semicolon-separated lines to a CSV file. The static LogException methods write filtered,
 * timestamped lines to the GUI log file and force a client restart when the text reports a
 * render-thread failure.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security;
using System.Threading.Tasks;
using System.Windows;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using static Zenlavo.AsyncApi.Messages.Error.Types;

namespace WinGuiV5.Model
{
    class Logger : ILogger
    {
        /// <summary>
        /// Metrics CSV path, set once by the static constructor and shared by every instance.
        /// </summary>
        private static readonly string LogName;
        /// <summary>
        /// When true, LogEventAsync and LogMetricAsync also append each record to LogName before
        /// submitting it.
        /// </summary>
        public static bool LogMetricsToFile { get; set; } = false;
        public static bool LogMetricsToDebugOutput { get; set; } = false;


        static Logger()
        {
            // The file sits under the default application directory as MetricsLog.csv.
            LogName = MyPath.Combine(true, ContextEnvironment.DefaultZenlavoDirectory, "MetricsLog.csv");
        }

        /// <summary>
        /// Used by overloads without an exception or cause, so the outgoing Log has a null CausedBy
        /// unless filtering adds one.
        /// </summary>
        private static async Task SendLogAsync(string message, Log.Types.Severity severity, string file, string member, int line)
        {
            await SendLogAsync(message, (ErrorCause)null, severity, file, member, line);
        }

        /// <summary>
        /// Builds the message text from the exception, converts the exception into an ErrorCause
        /// and attaches the caller's parameters as context entries. Any failure while doing so is
        /// swallowed, so logging never throws to the caller.
        /// </summary>
        private static async Task SendLogAsync(string message, Exception e, Log.Types.Severity severity, string file, string member, int line, Dictionary<string, string> parameters = null)
        {
            try
            {
                string logMessage = message;
                // A CoreException that carries an Error contributes its code and cause message;
                // any other exception contributes only its Message, and a null exception adds
                // nothing.
                var coreException = e as CoreException;
                if (coreException != null && coreException.Error != null)
                {
                    var cause = coreException.Error?.Cause != null ? coreException.Error.Cause.Message : "no-cause";
                    logMessage += $", ErrorCode: {coreException.Error.Code} cause: {cause}";
                }
                else if (!string.IsNullOrEmpty(e?.Message))
                {
                    logMessage += $", Exception.Message: {e.Message}";
                }

                // With no exception an empty ErrorCause is still created, so the parameters always
                // have somewhere to go.
                var errorCause = e?.ToErrorCause() ?? new ErrorCause();
                if (parameters != null)
                    foreach (var kv in parameters)
                        errorCause.Context.Add(new ErrorCause.Types.Parameter { Key = kv.Key, Value = kv.Value });
                await SendLogAsync(logMessage, errorCause, severity, file, member, line);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Final step of every log path: filters the message, builds the Log message and awaits
        /// CoreBase.LogAsync, swallowing any failure.
        /// </summary>
        private static async Task SendLogAsync(string message, ErrorCause cause, Log.Types.Severity severity, string file, string member, int line)
        {
            try
            {
                // FilterMessage returns a new string only when it redacted something, which the
                // reference comparison below relies on.
                var filteredMessage = FilterMessage(message);
                if (filteredMessage != message)
                {
                    if (cause == null)
                        cause = new ErrorCause();
                    // The text before filtering is kept as a parameter on the cause, creating a
                    // cause if none was given.
                    cause.Parameter.Add(new ErrorCause.Types.Parameter { Key = "UnfilteredMessage", Value = message });
                }
                // File holds only the file name of the caller path plus the member name, for
                // example "Logger.cs (LogEventAsync)".
                await CoreBase.LogAsync(new Log()
                {
                    Error = new ErrorCause
                    {
                        Message = filteredMessage,
                        File = Path.GetFileName(file) + " (" + member + ")",
                        Line = (uint)line,
                        CausedBy = cause
                    },
                    Severity = severity
                });
            }
            catch
            {
            }
        }

        /// <summary>
        /// Appends the error code to the message text and logs it with no cause attached.
        /// </summary>
        private async Task SendLogAsync(string message, Error.Types.ErrorCode e, Log.Types.Severity severity, string file, string member, int line)
        {
            await SendLogAsync($"{message}, ErrorCode: {e}", severity, file, member, line);
        }

        /// <summary>
        /// Plain messages default to Medium severity; caller file, member and line are filled in by
        /// the compiler.
        /// </summary>
        public async Task LogAsync(string message, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0)
        {
            await SendLogAsync(message, Log.Types.Severity.Medium, file, member, line);
        }

        public async Task LogAsync(string message, Exception e, Log.Types.Severity severity = Log.Types.Severity.Medium, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0)
        {
            await SendLogAsync(message, e, severity, file, member, line, null);
        }

        public async Task LogAsync(string message, Log.Types.Severity severity, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0)
        {
            await SendLogAsync(message, severity, file, member, line);
        }

        /// <summary>
        /// Parameters go through the exception overload with a null exception so they become
        /// context entries on an empty cause.
        /// </summary>
        public async Task LogAsync(string message, Log.Types.Severity severity, Dictionary<string, string> parameters, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0)
        {
            await SendLogAsync(message, (Exception)null, severity, file, member, line, parameters);
        }

        public async Task LogErrorAsync(string message, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0)
        {
            await SendLogAsync(message, Log.Types.Severity.High, file, member, line);
        }

        public async Task LogErrorAsync(string message, Exception e, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0)
        {
            await SendLogAsync(message, e, Log.Types.Severity.High, file, member, line, null);
        }

        /// <summary>
        /// Uses the Error's own cause when there is one. Otherwise the message gets "; null"
        /// appended along with the error code, or Unknown when the Error itself is null.
        /// </summary>
        public async Task LogErrorAsync(string message, Error e, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0)
        {
            if (e != null && e.Cause != null)
                await SendLogAsync(message, e.Cause, Log.Types.Severity.High, file, member, line);
            else
                await SendLogAsync($"{message}; {e?.Cause?.Message ?? "null"}", e?.Code ?? Error.Types.ErrorCode.Unknown, Log.Types.Severity.High, file, member, line);
        }

        public async Task LogErrorAsync(string message, ErrorCause cause, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0)
        {
            await SendLogAsync(message, cause, Log.Types.Severity.High, file, member, line);
        }

        public async Task LogErrorAsync(string message, ErrorCode e, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0)
        {
            await SendLogAsync(message, e, Log.Types.Severity.High, file, member, line);
        }

        /// <summary>
        /// Summarises many errors as one High-severity log whose "errors" parameter lists each code
        /// with its count.
        /// </summary>
        public async Task LogErrorAsync(string message, Error[] errors, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0)
        {
            // Counts how often each error code occurs.
            var errorCodes = new Dictionary<ErrorCode, uint>();
            foreach (var error in errors)
            {
                if (!errorCodes.ContainsKey(error.Code))
                {
                    errorCodes[error.Code] = 0;
                }
                errorCodes[error.Code]++;
            }
            // Insertion sort by count, highest first: each code is inserted before the first entry
            // whose count is not greater than its own.
            var sortedErrorKeys = new List<ErrorCode>();
            foreach (var errorCode in errorCodes)
            {
                int i = 0;
                // Example: codes A, A, B give counts A:2 and B:1; A goes in at 0, then B skips
                // past A because 1 < 2, giving [A, B].
                for (; i < sortedErrorKeys.Count && (errorCode.Value < errorCodes[sortedErrorKeys[i]]); i++)
                    ;
                sortedErrorKeys.Insert(i, errorCode.Key);
            }
            // Each entry is written as "code: count; ", so the example yields "A: 2; B: 1; ".
            string errorList = sortedErrorKeys.Aggregate(string.Empty, (current, errorCode) => current + $"{errorCode}: {errorCodes[errorCode]}; ");
            // Drops the trailing "; " so the example ends as "A: 2; B: 1". An empty array leaves
            // an empty string.
            if (errorList.Length > 2)
                errorList = errorList.Substring(0, errorList.Length - 2);
            await SendLogAsync(message, (Exception)null, Log.Types.Severity.High, file, member, line, new Dictionary<string, string> { { "errors", errorList } });
        }

        public async Task LogErrorAsync(string message, Dictionary<string, string> parameters, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0)
        {
            await SendLogAsync(message, (Exception)null, Log.Types.Severity.High, file, member, line, parameters);
        }

        /// <summary>
        /// Critical calls log at VeryHigh severity.
        /// </summary>
        public async Task LogCriticalAsync(string message, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0)
        {
            await SendLogAsync(message, Log.Types.Severity.VeryHigh, file, member, line);
        }

        public async Task LogCriticalAsync(string message, Exception e, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0)
        {
            await SendLogAsync(message, e, Log.Types.Severity.VeryHigh, file, member, line, null);
        }

        public async Task LogCriticalAsync(string message, ErrorCode e, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0)
        {
            await SendLogAsync(message, e, Log.Types.Severity.VeryHigh, file, member, line);
        }

        public void LogDebug(string message, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0)
        {
        }

        public void LogDebug(string message, Exception e, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0)
        {
        }

        public void LogDebug(string message, Error e, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0)
        {
        }

        public void LogDebug(string message, ErrorCode e, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0)
        {
        }

        public void LogDebug(string message, params object[] args)
        {
            var st = $"d\t{message}: ";
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case ErrorCode error:
                        st += $"({error.ToString()})";
                        break;
                    // Tested after ErrorCode. By covariance IEnumerable<object> matches only
                    // sequences of reference types, so a list of ints falls through to ToString.
                    case IEnumerable<object> objects:
                        st += string.Join(", ", objects.ToArray());
                        break;
                    default:
                        st += args[i]?.ToString();
                        break;
                }

                // Separates arguments with "; " but adds none after the last.
                if (i < args.Length - 1)
                    st += "; ";
            }
        }

        // The older names, moved in from the Garrimex-era Logger (Model/Logger.2.cs): Normal, Error and
        // Critical there are Info, Error and Critical here. Explicit, so the name Log still means the message type inside this class.
        Task ILogger.Log(string message, string file, string member, int line) => LogAsync(message, file, member, line);
        /// <summary>
        /// Unlike the public LogAsync with an exception, which defaults to Medium, this interface
        /// form passes Info explicitly.
        /// </summary>
        Task ILogger.Log(string message, Exception e, string file, string member, int line) => LogAsync(message, e, Log.Types.Severity.Info, file, member, line);
        Task ILogger.LogError(string message, string file, string member, int line) => LogErrorAsync(message, file, member, line);
        Task ILogger.LogError(string message, Exception e, string file, string member, int line) => LogErrorAsync(message, e, file, member, line);
        Task ILogger.LogError(string message, Error e, string file, string member, int line) => LogErrorAsync(message, e, file, member, line);
        Task ILogger.LogError(string message, ErrorCode e, string file, string member, int line) => LogErrorAsync(message, e, file, member, line);
        Task ILogger.LogError(string message, Error[] errors, string file, string member, int line) => LogErrorAsync(message, errors, file, member, line);
        Task ILogger.LogCritical(string message, string file, string member, int line) => LogCriticalAsync(message, file, member, line);
        Task ILogger.LogCritical(string message, Exception e, string file, string member, int line) => LogCriticalAsync(message, e, file, member, line);
        Task ILogger.LogCritical(string message, ErrorCode e, string file, string member, int line) => LogCriticalAsync(message, e, file, member, line);

        /// <summary>
        /// Records a named event: optionally appends a CSV line, then submits an Event metric
        /// carrying the parameters as properties.
        /// </summary>
        public async Task LogEventAsync(string logEvent, Dictionary<string, string> parameters)
        {
            try
            {
                // A null dictionary is replaced with an empty one so formatting and the property
                // loop below can run.
                if (parameters == null)
                    parameters = new Dictionary<string, string>();
                if (LogMetricsToFile)
                {
                    try
                    {
                        // Line format is "name;Event;<formatted parameters>". File errors are
                        // ignored so the metric is still submitted.
                        File.AppendAllText(LogName, logEvent + ";Event;" + parameters.ToFormattedString() + Environment.NewLine);
                    }
                    catch
                    {
                    }
                }
                var metric = new Metric
                {
                    Type = Metric.Types.MetricType.Event,
                    Name = logEvent
                };
                // Null parameter values are sent as empty strings.
                foreach (var kv in parameters)
                    metric.Property.Add(new Metric.Types.Property { Key = kv.Key, Value = kv.Value ?? string.Empty });
                await SubmitMetricAsync(metric);
            }
            catch (Exception e)
            {
                // A failure here is reported through the application's logger as a High-severity
                // error instead of being thrown.
                await App.Current.Logger.LogErrorAsync($"Error while logging event", e);
            }
        }

        /// <summary>
        /// Records a numeric metric: optionally appends a CSV line, then submits a Real metric with
        /// value, properties and aggregation time.
        /// </summary>
        public async Task LogMetricAsync(string metricName, double value, Dictionary<string, string> parameters, TimeSpan aggregationTime = default(TimeSpan))
        {
            try
            {
                if (LogMetricsToFile)
                {
                    try
                    {
                        // Line format is "name;Metric;<formatted parameters>;value".
                        File.AppendAllText(LogName, metricName + ";Metric;" + parameters.ToFormattedString() + $";{value}" + Environment.NewLine);
                    }
                    catch
                    {
                    }
                }
                // AggregationTime is whole seconds, truncated by the uint cast: 1.5 s becomes 1,
                // and the default TimeSpan becomes 0.
                var metric = new Metric
                {
                    Type = Metric.Types.MetricType.Real,
                    Name = metricName,
                    Value = value,
                    AggregationTime = (uint)aggregationTime.TotalSeconds
                };
                foreach (var kv in parameters)
                    metric.Property.Add(new Metric.Types.Property { Key = kv.Key, Value = kv.Value });
                await SubmitMetricAsync(metric);
            }
            catch (Exception e)
            {
                await App.Current.Logger.LogErrorAsync($"Error while logging metric", e);
            }
        }

        /// <summary>
        /// Every metric from this class reaches the core service through this call.
        /// </summary>
        private static async Task SubmitMetricAsync(Metric msg)
        {
            await CoreBase.SubmitMetricAsync(msg);
        }

        /// <summary>
        /// Redacts the text between quotes, then path-like text, before a message leaves the
        /// process or is written to the GUI log.
        /// </summary>
        internal static string FilterMessage(string str)
        {
            // try redacting the part in quotes
            try
            {
                // For each quote kind, everything from its first to its last occurrence is
                // replaced. For example "Value 'abc' and 'def' set" becomes "Value <redacted>
                // set".
                foreach (var quote in new[] { '\'', '"' })
                {
                    var first = str.IndexOf(quote);
                    var second = str.LastIndexOf(quote);
                    // A single quote mark or none leaves the string unchanged.
                    if (first >= 0 && second >= 0 && first != second)
                        str = str.Substring(0, first) + "<redacted>" + str.Substring(second + 1);
                }
            }
            catch
            {
            }

            // Path filtering always runs on the result of the quote step.
            return FilterMessagePath(str);
        }

        /// <summary>
        /// Replaces the span from the word holding the first slash or backslash to the end of the
        /// word holding the last one with " &lt;redacted&gt;".
        /// </summary>
        private static string FilterMessagePath(string message, Exception origin = null)
        {
            try
            {
                string result = message;

                // With an IOException origin only the exception type name is returned and the
                // message is dropped.
                if (origin is IOException)
                {
                    return origin.GetType().ToString();
                }

                char[] chars = new[] { '/', '\\' };
                var firstIndex = MyIndexOf(result, chars);
                var lastIndex = MyLastIndexOf(result, chars);
                // No slash of either kind means there is no path to redact.
                if (firstIndex == -1 && lastIndex == -1)
                {
                    //nothing to filter
                    return result;
                }
                else if (firstIndex == -1 || lastIndex == -1)
                {
                    return "Filter message failure.";
                }

                // The text is split at the first and last separators. For example "Failed at
                // C:\data\a.txt because" gives "Failed at C:" and "a.txt because".
                var beforePath = result.Substring(0, firstIndex);
                var afterPath = result.Substring(lastIndex + 1);
                // Cuts back to the last space so the partial word before the path goes, leaving
                // "Failed at".
                if (beforePath.Contains(' '))
                    beforePath = beforePath.Substring(0, beforePath.LastIndexOf(' '));
                // Keeps the text from the first space on, leaving " because", so the final result
                // is "Failed at <redacted> because".
                if (afterPath.Contains(' '))
                    afterPath = afterPath.Substring(afterPath.IndexOf(' '));
                return beforePath + " <redacted>" + afterPath;
            }
            catch
            {
                return "Filter message failure.";
            }
        }

        /// <summary>
        /// Returns the smallest index at which any of the given characters appears, or -1 when none
        /// appears.
        /// </summary>
        private static int MyIndexOf(string str, char[] chars)
        {
            int firstChar = int.MaxValue;
            foreach (var c in chars)
            {
                if (str.Contains(c) && str.IndexOf(c) < firstChar)
                    firstChar = str.IndexOf(c);
            }
            // int.MaxValue marks that no character was found.
            if (firstChar != int.MaxValue)
                return firstChar;
            return -1;
        }

        /// <summary>
        /// Returns the largest index at which any of the given characters appears, or -1 when none
        /// appears.
        /// </summary>
        private static int MyLastIndexOf(string str, char[] chars)
        {
            int lastChar = int.MinValue;
            foreach (var c in chars)
            {
                if (str.Contains(c) && str.LastIndexOf(c) > lastChar)
                    lastChar = str.LastIndexOf(c);
            }
            if (lastChar != int.MinValue)
                return lastChar;
            return -1;
        }

        /// <summary>
        /// Built by plain concatenation, so LogsDirectory must supply any trailing separator.
        /// </summary>
        public static string MyLogs => ContextEnvironment.LogsDirectory + "guilog.glog";

        /// <summary>
        /// A null message throws inside the try and is swallowed, so nothing is written.
        /// </summary>
        public static void LogException(object message)
        {
            try
            {
                // Writing is skipped for text mentioning "pipeconnection" and while a memory
                // warning is active in the session.
                if (IsValidToLog(message.ToString()) && App.Current?.Global?.ComputerStatusChecker?.IsMemoryWarningInSession != true)
                {
                    AppendToGuilog(message.ToString() ?? string.Empty);
                    CheckForRenderThreadFailure(message.ToString());
                }
            }
            catch { }
        }

        /// <summary>
        /// Same checks as the object overload, applied to the message joined with the exception's
        /// full ToString, or "null".
        /// </summary>
        public static void LogException(string message, Exception exc)
        {
            try
            {
                string fullMessage = message + " " + (exc?.ToString() ?? "null");
                if (!IsValidToLog(fullMessage) || App.Current?.Global?.ComputerStatusChecker?.IsMemoryWarningInSession == true)
                {
                    return;
                }
                AppendToGuilog(fullMessage);
                CheckForRenderThreadFailure(fullMessage);
            }
            catch { }
        }

        /// <summary>
        /// The text is written before this check runs, so the guilog keeps the message that
        /// triggered the restart.
        /// </summary>
        private static void CheckForRenderThreadFailure(string message)
        {
            // Case-insensitive match; when found, the client is killed and hard-restarted with the
            // reason "renderthreadfailure".
            if (message.ToLower().Contains("UCEERR_RENDERTHREADFAILURE".ToLower()))
            {
                ZenlavoModel.ModelCreatorHelpers.KillAndHardRestartClientNow("renderthreadfailure");
            }
        }

        /// <summary>
        /// Writes one line as "[invariant-culture timestamp]: filtered message". Exceptions from
        /// the file write reach the caller.
        /// </summary>
        public static void AppendToGuilog(string message)
        {
            File.AppendAllText(CommonUtils.CreatePathIfNeeded(MyLogs), $"[{DateTime.Now.ToString(CultureInfo.InvariantCulture)}]: " + FilterMessage(message) + Environment.NewLine);
        }

        /// <summary>
        /// Null messages and messages containing "pipeconnection" in any letter case are rejected.
        /// </summary>
        private static bool IsValidToLog(string message)
        {
            return message != null
                   && !message.ToLower().Contains("pipeconnection");
        }
    }
}
