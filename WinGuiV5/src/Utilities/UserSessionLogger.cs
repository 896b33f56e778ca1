/*
 * Records user-session metrics through one lazily created shared instance. Each call first turns
 * the metric into a space-joined text line and appends it to a local file when the command line
 * put the process in metric logging mode. Next the call stops if sending was switched off through
 * SetLogSending or no ILogger is set. Otherwise it forwards the metric to the logger as an event
 * or a numeric value and, when asked, starts a background upload of logs and metrics. The
 * once-only methods keep sets of types already sent, and the timer pair shares a dictionary of
 * start readings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Utilities.Timed;

namespace WinGuiV5.Utilities
{
    public class UserSessionLogger
    {
        /// <summary>
        /// Backing field for Instance; it stays null until the first read of Instance or Helper
        /// builds the object.
        /// </summary>
        private static UserSessionLogger instance = null;
        private readonly MetricsHelper helper = new MetricsHelper();
        /// <summary>
        /// Target file of TrueLog, chosen once in the constructor.
        /// </summary>
        private string logName = "";
        private string user = null;
        /// <summary>
        /// Types already sent by LogMetric and LogMetricWithOccurence. Both methods check and fill
        /// this same set, so a type sent by one is refused by the other for the rest of the
        /// process.
        /// </summary>
        private readonly HashSet<TRGUIMetricsType> loggedMetrics;
        /// <summary>
        /// Extended types already sent by LogMetric and LogLinkMetric, which share this set.
        /// ResetMetric takes a type out again so it can be sent once more.
        /// </summary>
        private readonly HashSet<ExtendedMetricsType> loggedExtendedMetrics;
        /// <summary>
        /// When true, TrueLog appends each rendered line to the file at logName. The constructor
        /// reads it from the command line, and it stays false if that read throws.
        /// </summary>
        public bool Loggermode = false;

        /// <summary>
        /// Taken from App.Current.Logger when the instance is built and replaceable through
        /// SetLogger. LogMetric and every LogMetricAlways overload return early while it is null.
        /// </summary>
        private Model.ILogger logger = App.Current.Logger;
        /// <summary>
        /// Start readings from Time.GetTime(), keyed by metric type. An entry lives from
        /// StartTimerForMetric until EndTimerAndLogTimeForMetric reports and removes it.
        /// </summary>
        private readonly Dictionary<TRGUIMetricsType, int> metricStarted;
        /// <summary>
        /// Set through SetLogSending. While it is false, ShouldNotLog makes every method skip the
        /// logger and uploads, but the "Always" overloads, ResetMetric and the timer pair still
        /// write their local line first.
        /// </summary>
        private bool logSendingEnabled = true;

        /// <summary>
        /// Built on the first read and reused afterwards; the private setter is only used here.
        /// </summary>
        public static UserSessionLogger Instance
        {
            get
            {
                if (instance == null)
                {
                    Instance = new UserSessionLogger();
                }
                return instance;
            }
            private set
            {
                instance = value;
            }
        }

        private UserSessionLogger()
        {
            loggedMetrics = new HashSet<TRGUIMetricsType>();
            loggedExtendedMetrics = new HashSet<ExtendedMetricsType>();
            metricStarted = new Dictionary<TRGUIMetricsType, int>();
            // The file name is "metric" followed by the result of Next(1000, 10000) and ".txt",
            // placed in the default directory.
            logName = MyPath.Combine(true, ContextEnvironment.DefaultZenlavoDirectory, "metric" + Dummies.R.Next(1000, 10000) + ".txt");
            try
            {
                // Any exception from reading the command-line handler is swallowed, which leaves
                // Loggermode false so no local file is written.
                Loggermode = App.Current.Global.CommandLineArgumentHandler.IsMetricLoggingMode();
            } catch { }
        }

        internal void SetLogger(Model.ILogger logger)
        {
            this.logger = logger;
        }

        internal void SetUser(string user)
        {
            this.user = user;
        }

        internal void SetLogSending(bool trueIfEnabled)
        {
            this.logSendingEnabled = trueIfEnabled;
        }

        /// <summary>
        /// Only the sending switch is consulted here; each caller does its own logger null check.
        /// </summary>
        private bool ShouldNotLog()
        {
            if (!this.logSendingEnabled)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Static shortcut that builds the singleton if needed and hands out its single
        /// MetricsHelper.
        /// </summary>
        public static MetricsHelper Helper
        {
            get
            {
                return Instance.helper;
            }
        }

        /// <summary>
        /// The Log overloads join the type name and each extra string with single spaces before
        /// calling TrueLog, so Log(type, "a", "b") writes the enum name followed by " a b".
        /// </summary>
        private void Log(TRGUIMetricsType log1)
        {
            this.TrueLog(log1.ToString());
        }

        private void Log(TRGUIMetricsType log1, string log2)
        {
            this.TrueLog(log1.ToString() + " " + log2);
        }

        private void Log(SystemMetricsType log1, string log2, string log3)
        {
            this.TrueLog(log1.ToString() + " " + log2 + " " + log3);
        }

        private void Log(ExtendedMetricsType log1)
        {
            this.TrueLog(log1.ToString());
        }

        private void Log(AB_FolderTresorIconMetricType log1)
        {
            this.TrueLog(log1.ToString());
        }

        private void Log(ExtendedMetricsType log1, string log2)
        {
            this.TrueLog(log1.ToString() + " " + log2);
        }

        private void Log(ExtendedMetricsType log1, string log2, string log3)
        {
            this.TrueLog(log1.ToString() + " " + log2 + " " + log3);
        }

        private void Log(ExtendedMetricsType log1, string log2, string log3, string log4)
        {
            this.TrueLog(log1.ToString() + " " + log2 + " " + log3 + " " + log4);
        }

        private void Log(ExtendedMetricsType log1, string log2, string log3, string log4, string log5)
        {
            this.TrueLog(log1.ToString() + " " + log2 + " " + log3 + " " + log4 + " " + log5);
        }

        private void Log(WhatsNewMetricsType log1)
        {
            this.TrueLog(log1.ToString());
        }

        private void Log(WhatsNewMetricsType log1, string log2)
        {
            this.TrueLog(log1.ToString() + " " + log2);
        }

        private void Log(UpgradeMetricsType log1)
        {
            this.TrueLog(log1.ToString());
        }

        private void Log(GamificationMetricsType log1)
        {
            this.TrueLog(log1.ToString());
        }

        /// <summary>
        /// Writes one line per call, and only in Loggermode. Any file error is swallowed, so a
        /// metric call never throws because of the local file.
        /// </summary>
        private void TrueLog(string logging)
        {
            try
            {
                if (this.Loggermode)
                {
                    File.AppendAllText(logName, logging + Environment.NewLine);
                }
            }
            catch { }
        }

        /// <summary>
        /// Sends a TRGUI metric at most once per process, as an event with no properties. Returns
        /// true only when it was sent by this call, and false when sending is off, no logger is
        /// set, the type was already sent or anything threw. Here sendLogs defaults to true, unlike
        /// most overloads.
        /// </summary>
        internal bool LogMetric(TRGUIMetricsType logging, bool sendLogs = true)
        {
            if (this.ShouldNotLog())
            {
                return false;
            }

            try
            {
                if (logger == null)
                {
                    return false;
                }
                if (this.loggedMetrics.Contains(logging))
                {
                    return false;
                }
                // The type is marked before the event call, so if LogEventAsync throws, the type
                // still counts as sent and later calls return false.
                this.loggedMetrics.Add(logging);
                this.Log(logging);
                this.logger.LogEventAsync(logging.ToString(), new Dictionary<string, string>());
                if (sendLogs)
                {
                    this.SendLogsNow();
                }
                return true;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Writes the local line even when sending is off. Of the system types only MetricsLogError
        /// is forwarded, as an error on App.Current.Logger made of the type and data; optionalData
        /// goes only to the local line. Other types at most start an upload when sendLogs is true.
        /// </summary>
        internal void LogMetricAlways(SystemMetricsType logging, string data, string optionalData, bool sendLogs = false)
        {
            this.Log(logging, data, optionalData);
            if (this.ShouldNotLog())
            {
                return;
            }

            try
            {
                if (this.logger == null)
                {
                    return;
                }
                if (logging == SystemMetricsType.MetricsLogError)
                {
                    App.Current.Logger.LogErrorAsync(logging + " " + data);
                }
                if (sendLogs)
                {
                    this.SendLogsNow();
                }
            }
            catch { }
        }

        internal void LogMetricAlways(ExtendedMetricsType logging, bool sendLogs = false)
        {
            LogMetricAlways(logging, new Dictionary<string, string>(), sendLogs);
        }

        /// <summary>
        /// Formats the properties as a braced block with one tab-indented "key: value" line per
        /// entry. For example, a=1 and b=2 give "{", "\ta: 1", "\tb: 2" and "}" joined by newlines,
        /// and an empty dictionary gives "{" and "}" on two lines.
        /// </summary>
        private static string PrettyProperties(Dictionary<string, string> properties)
        {
            return properties.Aggregate("{", (current, x) => current + Environment.NewLine + '\t' + x.Key + ": " + x.Value) + Environment.NewLine + "}";
        }

        internal void LogMetricAlways(ExtendedMetricsType logging, Dictionary<string, string> properties, bool sendLogs = false)
        {
            LogMetricAlwaysGeneric(logging.ToString(), properties, sendLogs);
        }

        /// <summary>
        /// Sends count as the metric value, with empty properties and a zero TimeSpan for
        /// aggregation. There is no deduplication, so every call is sent.
        /// </summary>
        internal void LogMetricAlways(ExtendedMetricsType logging, int count, bool sendLogs = false)
        {
            this.Log(logging, count.ToString());
            if (this.ShouldNotLog())
            {
                return;
            }

            try
            {
                if (this.logger == null)
                {
                    return;
                }
                this.logger.LogMetricAsync(logging.ToString(), count, new Dictionary<string, string>(), new TimeSpan());
                if (sendLogs)
                {
                    this.SendLogsNow();
                }
            }
            catch { }
        }

        /// <summary>
        /// properties may be null: the local line then leaves out the block, and the null is passed
        /// unchanged to LogMetricAsync. This overload has no sendLogs flag and never starts an
        /// upload.
        /// </summary>
        internal void LogMetricAlways(GuiMetricsType logging, double value, Dictionary<string, string> properties, TimeSpan aggregationTime = default )
        {
            if (properties != null)
            {
                this.TrueLog(logging.ToString() + " " + value + " " + PrettyProperties(properties));
            } else
            {
                this.TrueLog(logging.ToString() + " " + value);
            }

            if (this.ShouldNotLog())
            {
                return;
            }

            try
            {
                if (this.logger == null)
                {
                    return;
                }
                this.logger.LogMetricAsync(logging.ToString(), value, properties, aggregationTime);
            }
            catch { }
        }

        /// <summary>
        /// Shared by the string-based "Always" overloads. It writes the line, with the
        /// pretty-printed properties when present, then sends an event on every call, putting an
        /// empty dictionary in place of null properties.
        /// </summary>
        internal void LogMetricAlwaysGeneric(string logging, Dictionary<string, string> properties = null, bool sendLogs = false)
        {
            if (properties != null)
            {
                this.TrueLog(logging + " " + PrettyProperties(properties));
            }
            else
            {
                this.TrueLog(logging);
            }
            if (this.ShouldNotLog())
            {
                return;
            }

            try
            {
                if (this.logger == null)
                {
                    return;
                }
                this.logger.LogEventAsync(logging, properties ?? new Dictionary<string, string>());
                if (sendLogs)
                {
                    this.SendLogsNow();
                }
            }
            catch { }
        }

        internal void LogMetricAlways(WhatsNewMetricsType logging, bool sendLogs = false)
        {
            LogMetricAlwaysGeneric(logging.ToString(), null, sendLogs);
        }

        internal void LogMetricAlways(UpgradeMetricsType logging, bool sendLogs = false)
        {
            LogMetricAlwaysGeneric(logging.ToString(), null, sendLogs);
        }

        internal void LogMetricAlways(UpgradeMetricsType logging, Dictionary<string, string> props, bool sendLogs = false)
        {
            LogMetricAlwaysGeneric(logging.ToString(), props, sendLogs);
        }

        /// <summary>
        /// Reports the page reached as a metric value rather than an event, on every call.
        /// </summary>
        internal void LogMetricAlways(WhatsNewMetricsType logging, int pageReached, bool sendLogs = false)
        {
            this.Log(logging, pageReached.ToString());
            if (this.ShouldNotLog())
            {
                return;
            }

            try
            {
                if (this.logger == null)
                {
                    return;
                }
                this.logger.LogMetricAsync(logging.ToString(), pageReached, new Dictionary<string, string>(), new TimeSpan());
                if (sendLogs)
                {
                    this.SendLogsNow();
                }
            }
            catch { }
        }

        internal void LogMetricAlways(GamificationMetricsType logging, Dictionary<string, string> properties = null, bool sendLogs = false)
        {
            LogMetricAlwaysGeneric(logging.ToString(), properties, sendLogs);
        }

        /// <summary>
        /// Uploads logs and then metrics in sequence. A failure in the first skips the second, and
        /// any exception is written as an error instead of escaping.
        /// </summary>
        private async Task SendLogsNowAsync()
        {
            try
            {
                await Zenlavo.AsyncCore.ManagedWrapper.CoreBase.SendLogsAsync();
                await Zenlavo.AsyncCore.ManagedWrapper.CoreBase.SendMetricsAsync();
            }
            catch (Exception e)
            {
                await App.Current.Logger.LogErrorAsync("Failed to send the logs because of an exception (user metrics)!" + e);
            }
        }

        /// <summary>
        /// Starts the upload without awaiting it, so the calling metric method returns before the
        /// upload finishes.
        /// </summary>
        private void SendLogsNow()
        {
            TaskUtilities.FireAndForgetBackgroundAsync(SendLogsNowAsync(), null);
        }

        /// <summary>
        /// Records a start reading only if none is running for this type, so a repeated start keeps
        /// the earliest reading. No logger is needed to start a timer.
        /// </summary>
        internal void StartTimerForMetric(TRGUIMetricsType logging, bool sendLogs = true)
        {
            this.Log(logging, "starttimer");
            if (this.ShouldNotLog())
            {
                return;
            }

            try
            {
                if (metricStarted.ContainsKey(logging))
                {
                    return;
                }
                this.metricStarted.Add(logging, Time.GetTime());
            }
            catch { }
        }

        /// <summary>
        /// Reports the elapsed value once per start, then drops the start entry so the type can be
        /// timed again. An end call without a matching start only writes the local line.
        /// </summary>
        internal void EndTimerAndLogTimeForMetric(TRGUIMetricsType logging, bool sendLogs = true)
        {
            this.Log(logging, "endtimer");
            if (this.ShouldNotLog())
            {
                return;
            }
            try
            {
                if (!metricStarted.ContainsKey(logging))
                {
                    return ;
                }
                // The difference of the two readings divided by 1000.0: a start of 5000 and an end
                // of 7500 give 2.5.
                var time = (Time.GetTime() - metricStarted[logging]) / 1000.0;
                this.Log(logging);
                this.logger.LogMetricAsync(logging.ToString(), time, new Dictionary<string, string>(), new TimeSpan());
                if (sendLogs)
                {
                    this.SendLogsNow();
                }
                // Removal comes after sending, so an exception in the steps above leaves the start
                // entry in place.
                metricStarted.Remove(logging);
            }
            catch { }
        }

        /// <summary>
        /// Like LogMetric, but sends the occurrence count as a metric value. It shares
        /// loggedMetrics with LogMetric, so one send per type covers both methods.
        /// </summary>
        internal bool LogMetricWithOccurence(TRGUIMetricsType logging, int occurence, bool sendLogs = true)
        {
            if (this.ShouldNotLog())
            {
                return false;
            }

            try
            {
                if (logger == null)
                {
                    return false;
                }
                if (this.loggedMetrics.Contains(logging))
                {
                    return false;
                }
                this.loggedMetrics.Add(logging);
                this.Log(logging, occurence.ToString());
                this.logger.LogMetricAsync(logging.ToString(), occurence, new Dictionary<string, string>(), new TimeSpan());
                if (sendLogs)
                {
                    this.SendLogsNow();
                }
                return true;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Once-only event for extended types, tracked in loggedExtendedMetrics together with
        /// LogLinkMetric; by default it does not upload.
        /// </summary>
        internal bool LogMetric(ExtendedMetricsType logging, bool sendLogs = false)
        {
            if (this.ShouldNotLog())
            {
                return false;
            }

            try
            {
                if (this.logger == null)
                {
                    return false;
                }
                if (this.loggedExtendedMetrics.Contains(logging))
                {
                    return false;
                }
                this.loggedExtendedMetrics.Add(logging);
                this.Log(logging);
                this.logger.LogEventAsync(logging.ToString(), new Dictionary<string, string>());
                this.loggedExtendedMetrics.Add(logging);
                if (sendLogs)
                {
                    this.SendLogsNow();
                }
                return true;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Sends on every call, with the link type as the "type" property, and returns true once
        /// the event call has been made.
        /// </summary>
        internal bool LogLinkMetricAlways(ExtendedMetricsType logging, LinkMetricType type, bool sendLogs = false)
        {
            this.Log(logging, type.ToString());
            if (this.ShouldNotLog())
            {
                return false;
            }

            try
            {
                if (this.logger == null)
                {
                    return false;
                }
                this.logger.LogEventAsync(logging.ToString(), new Dictionary<string, string>
                {
                    { "type", type.ToString() }
                });
                if (sendLogs)
                {
                    this.SendLogsNow();
                }
                return true;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Once-only counterpart of the method above. The type is marked only after the event call
        /// returns, so an exception while sending leaves it unmarked and a later call tries again.
        /// </summary>
        internal bool LogLinkMetric(ExtendedMetricsType logging, LinkMetricType type, bool sendLogs = false)
        {
            if (this.ShouldNotLog())
            {
                return false;
            }

            try
            {
                if (this.logger == null)
                {
                    return false;
                }
                if (this.loggedExtendedMetrics.Contains(logging))
                {
                    return false;
                }
                Dictionary<string, string> parameters = new Dictionary<string, string>();
                parameters.Add("type", type.ToString());
                this.Log(logging, type.ToString());
                this.logger.LogEventAsync(logging.ToString(), parameters);
                this.loggedExtendedMetrics.Add(logging);
                if (sendLogs)
                {
                    this.SendLogsNow();
                }
                return true;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Adds "synced" as "y" or "n" and sends on every call. A three-argument call binds to the
        /// overload above, so isSynced is only reported when sendLogs is passed as well.
        /// </summary>
        internal bool LogLinkMetricAlways(ExtendedMetricsType logging, LinkMetricType type, bool isSynced, bool sendLogs)
        {
            this.Log(logging, type.ToString(), isSynced.ToString());
            if (this.ShouldNotLog())
            {
                return false;
            }
            try
            {
                if (this.logger == null)
                {
                    return false;
                }
                Dictionary<string, string> parameters = new Dictionary<string, string>();
                parameters.Add("type", type.ToString());
                parameters.Add("synced", isSynced ? "y" : "n");
                this.logger.LogEventAsync(logging.ToString(), parameters);
                if (sendLogs)
                {
                    this.SendLogsNow();
                }
                return true;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Zero days or downloads is reported as "unlimited". expirationDays 7 with downloadCount 0
        /// sends expiration "7" and download "unlimited", while the local line keeps the raw 7 and
        /// 0.
        /// </summary>
        internal bool LogLinkMetricFullAlways(ExtendedMetricsType logging, LinkMetricType type, bool hasPassword, int expirationDays, int downloadCount, bool sendLogs = false)
        {
            this.Log(logging, type.ToString(), hasPassword.ToString(), expirationDays.ToString(), downloadCount.ToString());
            if (ShouldNotLog())
            {
                return false;
            }
            try
            {
                if (this.logger == null)
                {
                    return false;
                }
                Dictionary<string, string> parameters = new Dictionary<string, string>();
                parameters.Add("type", type.ToString());
                parameters.Add("password", hasPassword ? "y" : "n");
                parameters.Add("expiration", expirationDays == 0 ? "unlimited" : expirationDays.ToString());
                parameters.Add("download", downloadCount == 0 ? "unlimited" : downloadCount.ToString());
                this.logger.LogEventAsync(logging.ToString(), parameters);
                if (sendLogs)
                {
                    this.SendLogsNow();
                }
                return true;
            } catch { }
            return false;
        }

        /// <summary>
        /// Makes an extended type sendable again by LogMetric or LogLinkMetric. Returns true only
        /// when the type was marked and got removed. While sending is off or no logger is set, it
        /// returns false and leaves the mark in place.
        /// </summary>
        internal bool ResetMetric(ExtendedMetricsType logging)
        {
            this.Log(logging, "reset");
            if (this.ShouldNotLog())
            {
                return false;
            }

            try
            {
                if (this.logger == null)
                {
                    return false;
                }
                if (this.loggedExtendedMetrics.Contains(logging))
                {
                    this.loggedExtendedMetrics.Remove(logging);
                    return true;
                }
            } catch { }
            return false;
        }
    }
}
