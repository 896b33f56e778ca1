using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Garrimex.Asyncapi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Outlook;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using LogSeverity = Garrimex.Asyncapi.Messages.Log.Types.Severity;

namespace WinGuiV5.Model
{
    /// <summary>
    /// Sends log messages and usage metrics to the sync engine through CoreBase, and keeps a local
    /// guilog whose writes also trigger a hard restart on render-thread failure.
    /// </summary>
    class Logger : ILogger
    {
        /// <summary>
        /// Metrics copy file in the default Zenlavo directory; each line is name;Event or
        /// name;Metric, then the parameters and, for metrics, the value.
        /// </summary>
        static readonly string logName = MyPath.Combine(true, new string[] { ContextEnvironment.DefaultZenlavoDirectory, "MetricsLog.csv" });

        /// <summary>
        /// This bool is used to turn on writing metrics to a file
        /// </summary>
        public static bool LogMetricsToFile { get; set; } = false;

        /// <summary>
        /// This bool is used to turn on writing metrics to the debug output
        /// </summary>
        public static bool LogMetricsToDebugOutput { get; set; } = false;

        /// <summary>
        /// Every message passes through FilterMessage before it leaves the process. Any failure
        /// while sending is swallowed so that logging never throws into the caller.
        /// </summary>
        private async Task sendLog(string message, Log.Types.Severity severity)
        {
            try
            {
                await CoreBase.LogAsync(new Log
                {
                    Error = new ErrorCause { Message = FilterMessage(message) },
                    Severity = severity
                });
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same as sendLog, but each dictionary entry becomes a parameter on the error cause. The
        /// parameters dictionary must not be null; a null one ends in the swallowed catch, so
        /// nothing is sent.
        /// </summary>
        private async Task sendLogWithParameters(string message, Log.Types.Severity severity,
            Dictionary<string, string> parameters)
        {
            try
            {
                var log = new Log
                {
                    Error = new ErrorCause { Message = FilterMessage(message) },
                    Severity = severity
                };

                foreach (var parameter in parameters)
                {
                    var param = new ErrorCause.Types.Parameter
                    {
                        Key = parameter.Key,
                        Value = parameter.Value
                    };
                    log.Error.Parameter.Add(param);
                }

                await CoreBase.LogAsync(log);
            }
            catch
            {
            }
        }

        private async Task sendLog(string message, Exception e, Log.Types.Severity severity)
        {
            // A CoreException produces two records: one at the requested severity with code and
            // cause, and a Normal one with the full error text. When its Error is null nothing at
            // all is logged, because of the early return.
            if (e is CoreException)
            {
                var ce = e as CoreException;
                string cause = "no-cause";
                if (ce.Error?.Cause != null)
                {
                    cause = ce.Error.Cause.Message;
                }

                if (ce.Error != null)
                {
                    await sendLog(message + ", ErrorCode: " + ce.Error.Code + " cause: " + cause, severity);
                    await sendLog(message + ", ErrorCode: " + ce.Error.Code + ", Info: " + ce.Error, LogSeverity.Normal);
                }
                return;
            }
            // A null exception is written as "null" instead of throwing.
            await sendLog(message + ", " + (e?.Message ?? "null"), severity);
        }

        /// <summary>
        /// A null error logs nothing. A missing cause is written as "no-cause".
        /// </summary>
        private async Task sendLog(string message, Error e, Log.Types.Severity severity)
        {
            string cause = "no-cause";
            if (e?.Cause != null)
            {
                cause = e.Cause.Message;
            }

            if (e != null)
            {
                await sendLog(message + ", ErrorCode: " + e.Code + " cause: " + cause, severity);
                await sendLog(message + ", ErrorCode: " + e.Code + ", Info: " + e, LogSeverity.Normal);
            }
        }

        private async Task sendLog(string message, Error.Types.ErrorCode e, Log.Types.Severity severity)
        {
            await sendLog(message + ", ErrorCode: " + e, severity);
        }

        /// <summary>
        /// This method is used to log a message with normal level severity.
        /// </summary>
        /// <param name="message">Message that is sent to the log targets</param>
        public async Task Log(string message)
        {
            await sendLog(message, LogSeverity.Normal);
        }

        /// <summary>
        /// This method is used to log a message with normal level severity and an exception.
        /// </summary>
        /// <param name="message">Message that is sent to the log targets</param>
        /// <param name="e">The exception</param>
        public async Task Log(string message, Exception e)
        {
            await sendLog(message, e, LogSeverity.Normal);
        }

        /// <summary>
        /// This method is used to log a message with the given severity.
        /// </summary>
        /// <param name="message">Message that is sent to the log targets</param>
        public async Task Log(string message, Log.Types.Severity severity)
        {
            await sendLog(message, severity);
        }

        /// <summary>
        /// This method is used to log a message with error level severity.
        /// </summary>
        /// <param name="message">Message that is sent to the log targets</param>
        public async Task LogError(string message)
        {
            await sendLog(message, LogSeverity.Error);
        }

        /// <summary>
        /// This method is used to log a message with error level severity and an exception.
        /// </summary>
        /// <param name="message">Message that is sent to the log targets</param>
        /// <param name="e">The exception</param>
        public async Task LogError(string message, Exception e)
        {
            await sendLog(message, e, LogSeverity.Error);
        }

        /// <summary>
        /// This method is used to log a message with error level severity.
        /// </summary>
        /// <param name="message">Message that is sent to the log targets</param>
        public async Task LogError(string message, Error e)
        {
            // Throws NullReferenceException if e is null, since it is not checked here. A missing
            // cause is written as "no-cause".
            await sendLog(message + "; " + (e.Cause?.Message ?? "no-cause"), e.Code, LogSeverity.Error);
        }

        /// <summary>
        /// This method is used to log a message with error level severity.
        /// </summary>
        /// <param name="message">Message that is sent to the log targets</param>
        public async Task LogError(string message, Error.Types.ErrorCode e)
        {
            await sendLog(message, e, LogSeverity.Error);
        }

        /// <summary>
        /// Each error is numbered by its position, for example "msg [0]:" and "msg [1]:", and is
        /// sent as its own pair of records. A null array throws.
        /// </summary>
        public async Task LogError(string message, Error[] errors)
        {
            int i = 0;

            foreach (var error in errors)
            {
                await sendLog(message + " [" + i++ + "]:", error, LogSeverity.Error);
            }
        }

        /// <summary>
        /// This method is used to log a message with fatal level severity.
        /// It is expected that the application will crash after this.
        /// </summary>
        /// <param name="message">Message that is sent to the log targets</param>
        public async Task LogCritical(string message)
        {
            await sendLog(message, LogSeverity.Critical);
        }

        /// <summary>
        /// This method is used to log a message with fatal level severity and an exception.
        /// It is expected that the application will crash after this.
        /// </summary>
        /// <param name="message">Message that is sent to the log targets</param>
        /// <param name="e">The exception</param>
        public async Task LogCritical(string message, Exception e)
        {
            await sendLog(message, e, LogSeverity.Critical);
        }

        /// <summary>
        /// This method is used to log a message with fatal level severity and an error code.
        /// It is expected that the application will crash after this.
        /// </summary>
        /// <param name="message">Message that is sent to the log targets</param>
        /// <param name="e">The error code</param>
        public async Task LogCritical(string message, Error.Types.ErrorCode e)
        {
            await sendLog(message, e, LogSeverity.Critical);
        }

        /// <summary>
        /// This message will not appear in the release build of the application.
        /// </summary>
        /// <param name="message">The message to be logged</param>
        public void LogDebug(string message)
        {
        }

        /// <summary>
        /// This message will not appear in the release build of the application.
        /// </summary>
        /// <param name="message">Message that is sent to the log targets</param>
        /// <param name="e">The exception</param>
        public void LogDebug(string message, Exception e)
        {
        }

        /// <summary>
        /// This message will not appear in the release build of the application.
        /// </summary>
        /// <param name="message">Message that is sent to the log targets</param>
        /// <param name="e">The error</param>
        public void LogDebug(string message, Error e)
        {
        }

        /// <summary>
        /// This message will not appear in the release build of the application.
        /// </summary>
        /// <param name="message">Message that is sent to the log targets</param>
        /// <param name="e">The error code</param>
        public void LogDebug(string message, Error.Types.ErrorCode e)
        {
        }

        /// <summary>
        /// Failures are reported through the application logger instead of being rethrown.
        /// </summary>
        public async Task SetMetrcicsInfo(string os, string language, string languageCode, string dotnet, KeyValuePair<uint, uint> resolution)
        {
            try
            {
                var officeVersions = OutlookHelpers.GetOfficeVersions();

                await CoreBase.SetMetricsInfoAsync(dotnet, new SetMetricsInfo.Types.Resolution()
                {
                    Horizontal = resolution.Key,
                    Vertical = resolution.Value
                }, crashReport: null, os: os, language: language, languageCode:languageCode, officeversions: officeVersions);
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogError("Error while setting metrics info", ex);
            }
        }

        public async Task LogEvent(string logEvent, Dictionary<string, string> parameters)
        {
            try
            {
                // The file copy is best effort. A write failure must not stop the metric from
                // being submitted to the engine.
                if (LogMetricsToFile)
                {
                    try
                    {
                        File.AppendAllText(logName, logEvent + ";Event;" + parameters.ToFormattedString() +
                                                    Environment.NewLine);
                    }
                    catch {/*I don't care if logging fails*/}
                }

                // Events carry no numeric value; only counters set Value.
                Metric metric = new Metric
                {
                    Type = Metric.Types.MetricType.Event,
                    Name = logEvent
                };
                foreach (var parameter in parameters)
                {
                    metric.Property.Add(new Metric.Types.Property { Key = parameter.Key, Value = parameter.Value });
                }

                await CoreBase.SubmitMetricAsync(metric);
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogError("Error while logging event", ex);
            }
        }

        public async Task LogMetric(string metricName, double value, Dictionary<string, string> parameters)
        {
            try
            {
                if (LogMetricsToFile)
                {
                    try
                    {
                        // The value is formatted with the current culture, so the decimal
                        // separator in the file depends on the user's locale.
                        File.AppendAllText(logName,
                            metricName + ";Metric;" + parameters.ToFormattedString() + string.Format(";{0}", value) +
                            Environment.NewLine);
                    }
                    catch {/*I don't care if logging fails*/}
                }

                Metric metric = new Metric
                {
                    Type = Metric.Types.MetricType.Counter,
                    Name = metricName,
                    Value = value
                };
                foreach (var parameter in parameters)
                {
                    metric.Property.Add(new Metric.Types.Property { Key = parameter.Key, Value = parameter.Value });
                }


                await CoreBase.SubmitMetricAsync(metric);
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogError("Error while logging metric", ex);
            }
        }

        /// <summary>
        /// Quoted text goes first. For each quote character, everything from its first to its last
        /// occurrence is replaced, so "a 'x' b 'y' c" becomes "a &lt;redacted&gt; c". A single
        /// quote character on its own is left untouched. Path filtering runs afterwards on the
        /// result.
        /// </summary>
        internal static string FilterMessage(string str)
        {
            string filteredMessage = str;

            try
            {
                foreach (var stringQuote in new char[] { '\'', '"' })
                {
                    int firstIndex = filteredMessage.IndexOf(stringQuote);
                    int lastIndex = filteredMessage.LastIndexOf(stringQuote);
                    if (firstIndex >= 0 && lastIndex >= 0 && firstIndex != lastIndex)
                    {
                        // Single quotes are handled before double quotes, so a double-quoted span
                        // that lay inside single quotes has already been removed.
                        filteredMessage = filteredMessage.Substring(0, firstIndex) + "<redacted>" + filteredMessage.Substring(lastIndex + 1);
                    }
                }
            }
            catch (Exception)
            {
            }

            string result = filterMessagePath(filteredMessage);

            return result;
        }

        /// <summary>
        /// Removes the stretch from the first slash or backslash to the last one, widened outward
        /// to the nearest spaces. For example, "open C:\a\b.txt failed" becomes "open
        /// &lt;redacted&gt; failed". With no space before the first separator, everything before it
        /// goes.
        /// </summary>
        static string filterMessagePath(string message, Exception origin = null)
        {
            try
            {
                string result = message;

                // Only reached when origin is passed. An IOException reduces the whole message to
                // its type name.
                if (origin is System.IO.IOException)
                {
                    return origin.GetType().ToString();
                }

                var splitters = new char[] { '/', '\\' };
                int firstSplittingChar = myIndexOf(result, splitters);
                int lastSplittingChar = myLastIndexOf(result, splitters);
                if (firstSplittingChar == -1 && lastSplittingChar == -1)
                {
                    return result;
                }

                // If only one kind of separator index were -1 the substring would throw. The two
                // helpers search the same characters, so they are either both -1 or both valid.
                string firstPart = result.Substring(0, firstSplittingChar);
                string secondPart = result.Substring(lastSplittingChar + 1);

                if (firstPart.Contains(' '))
                {
                    firstPart = firstPart.Substring(0, firstPart.LastIndexOf(' '));
                }

                if (secondPart.Contains(' '))
                {
                    // The kept tail starts at the space itself, so the result reads " <redacted>
                    // rest" with single spaces.
                    secondPart = secondPart.Substring(secondPart.IndexOf(' '));
                }

                return firstPart + " <redacted>" + secondPart;
            }
            catch (Exception)
            {

            }

            // Returned when filtering throws, for example on a null message, so the raw text never
            // leaks.
            return "Filter message failure.";
        }

        /// <summary>
        /// Smallest index of any of the given characters, or -1 when none occurs.
        /// </summary>
        static int myIndexOf(string str, char[] chars)
        {
            int minimumIndex = int.MaxValue;

            foreach (var ch in chars)
            {
                if (str.Contains(ch) && str.IndexOf(ch) < minimumIndex)
                {
                    minimumIndex = str.IndexOf(ch);
                }
            }

            if (minimumIndex != int.MaxValue)
            {
                return minimumIndex;
            }

            return -1;
        }

        /// <summary>
        /// Largest index of any of the given characters, or -1 when none occurs.
        /// </summary>
        static int myLastIndexOf(string str, char[] chars)
        {
            int maximumIndex = int.MinValue;

            foreach (var ch in chars)
            {
                if (str.Contains(ch) && str.LastIndexOf(ch) > maximumIndex)
                {
                    maximumIndex = str.LastIndexOf(ch);
                }
            }

            if (maximumIndex != int.MinValue)
            {
                return maximumIndex;
            }

            return -1;
        }

        #region guilog implementation

        /// <summary>
        /// The logs directory value is concatenated directly, so it must end with a separator.
        /// </summary>
        public static string MyLogs { get { return ContextEnvironment.LogsDirectory + "guilog.glog"; } }

        /// <summary>
        /// Never throws, so it can be called from exception handlers. A null message falls into the
        /// catch and is dropped.
        /// </summary>
        public static void LogException(object message)
        {
            try
            {
                if (isValidToLog(message.ToString()))
                {
                    appendToGuilog(message.ToString());

                    // The check runs on the unfiltered text. It happens after the write, so the
                    // failure is on disk before the restart.
                    checkForRenderThreadFailure(message.ToString());
                }
            }
            catch
            { }
        }

        public static void LogException(string message, Exception exc)
        {
            try
            {
                // The exception text, including its stack trace, is filtered for paths and quotes
                // only when it is written.
                string toWrite = message + " " + (exc?.ToString() ?? "null");

                if (isValidToLog(toWrite))
                {
                    appendToGuilog(toWrite);

                    checkForRenderThreadFailure(toWrite);
                }
            }
            catch { }
        }

        private static void checkForRenderThreadFailure(string message)
        {
            // The comparison ignores case; any message containing this marker restarts the client
            // immediately.
            if (message.ToLower().Contains("uceerr_renderthreadfailure"))
            {
                ModelCreatorHelpers.KillAndHardRestartClientNow("renderthreadfailure");
            }
        }

        private static void appendToGuilog(string message)
        {
            // The timestamp uses invariant-culture local time so that entries read the same on
            // every locale.
            File.AppendAllText(CommonUtils.CreatePathIfNeeded(MyLogs), "[" + DateTime.Now.ToString(CultureInfo.InvariantCulture) + "]: " + FilterMessage(message) + Environment.NewLine);
        }

        /// <summary>
        /// This method is used to filter out pipeconnection notifications, can be used for
        /// other filters as well
        /// </summary>
        /// <param name="message">Message to check</param>
        /// <returns>True if validated to log, false if not</returns>
        private static bool isValidToLog(string message)
        {
            // Null messages and anything that mentions pipeconnection, in any case, are not
            // written.
            if (message != null && !message.ToString().ToLower().Contains("pipeconnection"))
                return true;

            return false;
        }

        #endregion
    }
}
