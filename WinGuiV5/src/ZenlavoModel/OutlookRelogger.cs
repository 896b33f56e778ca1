/*
 * Copies log files written by a separate add-in into this app's logger, and also maps LockType
 * values to seconds. RelogOutlookLogs lists the matching files in the log directory and sends the
 * text of each one as a single entry through RelogOneOutlookLog. A file is deleted only when
 * relogging it succeeded; a failure is logged and the loop goes on to the next file. Files named
 * with the info prefix are logged as Notice and all others as Error.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Model;
using WinGuiV5.Utilities;

namespace WinGuiV5.ZenlavoModel
{
    public sealed class OutlookRelogger
    {
        public const string OUTLOOK_LOG_FILE_PREFIX = "zenlavooutlooklog";
        /// <summary>
        /// 10240 * 1024 bytes, which is 10 MiB, caps how much of each file is read.
        /// </summary>
        public const long MAX_HANDLED_LOG_FILE_SIZE = 10240 * 1024;

        private readonly string _outlookLogDirPath;
        private readonly ILogger _logger;

        public OutlookRelogger(ILogger logger, string outlookLogDirPath = null)
        {
            _logger = logger;
            // Defaults to LocalApplicationData\Zenlavo\Zenlavo for Outlook.
            _outlookLogDirPath = outlookLogDirPath
                ?? MyPath.Combine(
                    true,
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    "Zenlavo",
                    "Zenlavo for Outlook"
                );
        }

        public void RelogOutlookLogs()
        {
            if (!Directory.Exists(_outlookLogDirPath))
            {
                return;
            }

            // Case-insensitive match on prefix and extension, for example
            // "zenlavooutlooklog_info_1.log".
            var logFilePaths = new DirectoryInfo(_outlookLogDirPath).GetFiles()
                .Where(x => x.Name.StartsWith(OUTLOOK_LOG_FILE_PREFIX, StringComparison.InvariantCultureIgnoreCase)
                    && x.Extension.EndsWith("log", StringComparison.InvariantCultureIgnoreCase))
                .Select(x => x.FullName);

            foreach (var logFilePath in logFilePaths)
            {
                try
                {
                    RelogOneOutlookLog(logFilePath);
                    // Deleting only after a successful relog means a file that failed stays in
                    // place for a later run.
                    File.Delete(logFilePath);
                }
                catch (Exception exception)
                {
                    _logger.LogErrorAsync("Cannot relog Outloog log file", exception);
                }
            }
        }

        private void RelogOneOutlookLog(string logFilePath)
        {
            var severity = Path.GetFileName(logFilePath).StartsWith("zenlavooutlooklog_info_", StringComparison.InvariantCultureIgnoreCase)
                ? Log.Types.Severity.Notice
                : Log.Types.Severity.Error;

            using (var fs = new FileStream(logFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var sr = new StreamReader(fs))
            {
                // The limit is the file's byte length capped at MAX_HANDLED_LOG_FILE_SIZE and is
                // compared against counted characters. The cast to int cannot overflow because the
                // cap is 10485760.
                var totalCharacters = (int)Math.Min(MAX_HANDLED_LOG_FILE_SIZE, fs.Length);
                // Initial capacity is at most 10240 characters, and the builder grows as needed.
                var lineBuilder = new StringBuilder(Math.Min(totalCharacters, 10*1024));

                var lines = new List<string>();
                var parsedCharacters = 0;

                // Reads one line, adds it to the lookahead list and counts its characters without
                // the line break. A null line counts as zero.
                void readFromFile()
                {
                    var line = sr.ReadLine();
                    lines.Add(line);
                    parsedCharacters += line?.Length ?? 0;
                }

                if (sr.EndOfStream)
                {
                    return;
                }

                readFromFile();

                // Keeps one line of lookahead: a line is kept only when the next line is not
                // "ACK", and a line followed by "ACK" is dropped together with it. Example: A,
                // ACK, B, C yields B here and C in the final flush.
                while (!sr.EndOfStream && parsedCharacters < totalCharacters)
                {
                    readFromFile();

                    if (lines.Count == 2 && lines.Last() != "ACK")
                    {
                        lineBuilder.AppendLine(lines[0]);
                        lines.RemoveAt(0);
                    }
                    else if (lines.Count == 2 && lines.Last() == "ACK")
                    {
                        lines.Clear();
                    }
                }

                // Flushes whatever is left in the lookahead and skips empty and null lines.
                foreach (var line in lines.Where(line => !string.IsNullOrEmpty(line)))
                {
                    lineBuilder.AppendLine(line);
                }

                // A file that held only acknowledged or empty lines produces no log entry.
                if (lineBuilder.Length > 0)
                {
                    var metadata = new Dictionary<string, string> { { "log", lineBuilder.ToString() } };
                    _logger.LogAsync("Zenlavo for Outlook logs", severity, metadata);
                }
            }
        }
    }

    internal static class LockTypeExt
    {
        /// <summary>
        /// Returns the lock length in seconds, for example 3 * 60 * 60 = 10800 for For3Hours. None
        /// and any unlisted value give -1.
        /// </summary>
        public static long ToTime(this LockType self)
        {
            switch (self)
            {
                case LockType.None:
                    return -1;
                case LockType.For20Min:
                    return 20 * 60;
                case LockType.For1Hour:
                    return 60 * 60;
                case LockType.For3Hours:
                    return 3 * 60 * 60;
                case LockType.For24Hours:
                    return 24 * 60 * 60;
                default:
                    return -1;
            }
        }
    }
}
