/*
 * Declares every way GUI code hands a log line, error, event or metric to the logging sink. Each
 * text overload ends with CallerFilePath, CallerMemberName and CallerLineNumber parameters that
 * the compiler fills in at each call site, so callers pass only the message and its payload. The
 * Task-returning groups can be awaited or left running, while LogDebug returns void and cannot be
 * awaited. Error payloads come in the engine's message shapes: an Error, its nested ErrorCause or
 * ErrorCode, or an Error array.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;
using static Zenlavo.AsyncApi.Messages.Error.Types;
using LogSeverity = Zenlavo.AsyncApi.Messages.Log.Types.Severity;

namespace WinGuiV5.Model
{
    /// <summary>
    /// The GUI's log and metrics sink (App.Logger); Logger sends to the core engine.
    /// Log, LogError and LogCritical are the older names of LogAsync, LogErrorAsync and LogCriticalAsync.
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// Passing file, member or line by hand replaces the caller information the compiler would
        /// supply.
        /// </summary>
        Task LogAsync(string message, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0);
        /// <summary>
        /// Severity defaults to Info here. A call with only a message and a severity binds to the
        /// next overload, because a LogSeverity does not convert to Exception.
        /// </summary>
        Task LogAsync(string message, Exception e, LogSeverity severity = LogSeverity.Info, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0);
        Task LogAsync(string message, LogSeverity severity, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0);
        /// <summary>
        /// Adds a string dictionary of extra parameters to a severity-tagged message.
        /// </summary>
        Task LogAsync(string message, LogSeverity severity, Dictionary<string, string> parameters, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0);

        /// <summary>
        /// The error overloads differ only in the payload attached to the message, and unlike
        /// LogAsync none of them takes a severity parameter.
        /// </summary>
        Task LogErrorAsync(string message, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0);
        Task LogErrorAsync(string message, Exception e, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0);
        Task LogErrorAsync(string message, Error e, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0);
        Task LogErrorAsync(string message, ErrorCause cause, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0);
        Task LogErrorAsync(string message, ErrorCode e, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0);
        /// <summary>
        /// The array form attaches several engine errors to one message.
        /// </summary>
        Task LogErrorAsync(string message, Error[] errors, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0);
        Task LogErrorAsync(string message, Dictionary<string, string> parameters, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0);

        Task LogCriticalAsync(string message, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0);
        Task LogCriticalAsync(string message, Exception e, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0);
        Task LogCriticalAsync(string message, ErrorCode e, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0);

        void LogDebug(string message, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0);
        void LogDebug(string message, Exception e, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0);
        void LogDebug(string message, Error e, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0);
        void LogDebug(string message, ErrorCode e, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0);
        /// <summary>
        /// This overload has no caller parameters. A call such as LogDebug(msg, someString) binds
        /// to the first LogDebug overload with someString as the file path, because C# prefers an
        /// overload applicable in its normal form over a params array's expanded form.
        /// </summary>
        void LogDebug(string message, params object[] args);

        /// <summary>
        /// Events and metrics carry no caller information and are sent by name with a string
        /// dictionary of properties.
        /// </summary>
        Task LogEventAsync(string logEvent, Dictionary<string, string> parameters);
        /// <summary>
        /// aggregationTime defaults to a zero TimeSpan.
        /// </summary>
        Task LogMetricAsync(string metricName, double value, Dictionary<string, string> parameters, TimeSpan aggregationTime = default(TimeSpan));

        /// <summary>
        /// The old names cover only part of the Async set: Log has no severity or dictionary forms,
        /// and LogError has no ErrorCause or dictionary form.
        /// </summary>
        Task Log(string message, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0);
        Task Log(string message, Exception e, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0);
        Task LogError(string message, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0);
        Task LogError(string message, Exception e, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0);
        Task LogError(string message, Error e, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0);
        Task LogError(string message, ErrorCode e, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0);
        Task LogError(string message, Error[] errors, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0);
        Task LogCritical(string message, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0);
        Task LogCritical(string message, Exception e, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0);
        Task LogCritical(string message, ErrorCode e, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0);
    }
}
