/*
 * Builds a debug-console entry from one engine message by reading its topic and text, masking
 * censored field values with a per-session keyed hash, and deriving category flags from the masked
 * text. The constructor does all the work once, so the flags, the list and sidebar texts,
 * CopyFormat and JsonFormat all come from the masked strings. Display properties read the host's
 * filter switches through the weak Host reference on each call, so toggling a filter needs no
 * rebuild of entries. CanBeDisplayed returns false whenever the host is gone.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Zenlavo.AsyncCore.ManagedWrapper.Native;

namespace WinGuiV5.DebugConsole
{
    /// <summary>
    /// A console entry for one engine message. Secrets are masked once, here, so every view of
    /// the entry shows only the masked text.
    /// </summary>
    public class CoreMessageViewModel : DebugMessageViewModelBase
    {
        /// <summary>
        /// Case-sensitive field names whose string values are replaced by a keyed hash.
        /// </summary>
        private static readonly string[] censoredFields = { "Password", "password", "secret", "\"thumbnail" };

        /// <summary>
        /// New for each run, so equal secrets hash equally within one session only.
        /// </summary>
        private static readonly byte[] censorKey = CreateCensorKey();

        /// <summary>
        /// Category flags are fixed at construction from the masked message and the topic;
        /// CanBeDisplayed only combines them with the host's switches.
        /// </summary>
        private readonly string _topic;
        private readonly bool _hasError;
        private readonly bool _hasFinishedProgress;
        private readonly bool _isInfoLog;
        private readonly bool _isDebugLog;
        private readonly bool _isMetric;
        private readonly bool _isMemoryStats;
        private readonly bool _isTransferState;
        private readonly bool _isSetRefreshRate;

        public CoreMessageViewModel(MessageResult msg, IDebugViewModel host)
        {
            Host = new WeakReference(host);
            MessageType = MessageType.Core;
            // A null topic becomes an empty string, so the Contains checks below never see null.
            _topic = msg.Topic?.ToString() ?? string.Empty;
            // A payload that MessageResult cannot decode (a topic its switch does not list, such as
            // the reply to a console send of a ...Request topic) shows the decoding error as its text.
            string text;
            try { text = msg.Message?.ToString() ?? string.Empty; } catch (Exception ex) { text = ex.Message; }
            // Both strings are masked separately; the raw form adds a "Topic:" prefix but uses the
            // same session key, so a secret hashes to the same value in both.
            _rawMessage = FilterSensitiveData($"Topic: {_topic}, Message: {text} ");
            _message = FilterSensitiveData(text);

            // The check is a case-sensitive substring test, so "error" anywhere in the text
            // counts, while "Error" does not.
            _hasError = _message.Contains("error");
            _hasFinishedProgress = _message.Contains("\"progress\": 1");
            _isInfoLog = _message.Contains("\"severity\": \"Info\"");
            _isDebugLog = _message.Contains("\"severity\": \"Debug\"");
            _isMetric = _topic.Contains("Metric");
            _isMemoryStats = _topic.Contains("MemoryStats");
            _isTransferState = _topic.Contains("\"type\": \"TransferState\"");
            _isSetRefreshRate = _topic.Contains("\"type\": \"SetRefreshRate");

            // CopyFormat is the text that IsMatchingGrep tests, so grep patterns see the
            // timestamp, the topic and the masked message.
            CopyFormat = $"{_arrived.ToString(arrivedDateFormat)}{_topic} {_message}";
            JsonFormat = $"{{ \"Id\": \"{Id}\", \"arrived\": \"{_arrived.ToString(arrivedDateFormat)}\", \"topic\": {_topic}, \"message\": {_message} }}";
        }

        public override string DisplayListItem
        {
            get
            {
                var host = Host?.Target as IDebugViewModel;
                // When the host has been collected, the full topic and message are shown.
                return host != null && host.IsHideDetailsEnabled
                    ? $"{DefaultListBoxItemPrefix}{_topic}"
                    : $"{DefaultListBoxItemPrefix}{_topic} {_message}";
            }
        }

        public override string DisplaySideBar
        {
            get
            {
                var host = Host?.Target as IDebugViewModel;
                return host != null && host.ShowTopicSidebar ? $"{_topic}\n{_message}" : _message;
            }
        }

        public override bool CanBeDisplayed
        {
            get
            {
                var host = Host?.Target as IDebugViewModel;
                // The checks run in a fixed order, and the first matching category decides. For
                // example, a Metric topic whose message contains "error" follows
                // ShowErrorsEnabled, not ShowMetricsEnabled.
                if (host == null || !IsMatchingGrep)
                {
                    return false;
                }

                if (_hasError)
                {
                    return host.ShowErrorsEnabled;
                }

                if (_isTransferState)
                {
                    switch (host.TransferVisibilityState)
                    {
                        case TransferVisibility.All:
                            return true;
                        case TransferVisibility.OnlyFinished:
                            return _hasFinishedProgress;
                        default:
                            return false;
                    }
                }

                if (_isSetRefreshRate) return host.ShowSetRefreshRateEnabled;
                if (_isMetric) return host.ShowMetricsEnabled;
                if (_isMemoryStats) return host.ShowMermoryStatsEnabled;
                if (_isInfoLog) return host.ShowInfoLogsEnabled;
                if (_isDebugLog) return host.ShowDebugMessagesEnabled;
                return host.ShowCommonMessagesEnabled;
            }
        }

        /// <summary>
        /// Every occurrence of a censored field gets the hash of the first occurrence's value.
        /// </summary>
        private static string FilterSensitiveData(string input)
        {
            var patched = input;
            foreach (var field in censoredFields)
            {
                // The capture is greedy, so for "password": "abc", "x": "y" it takes abc", "x": "y
                // as the hash input. The lazy replacement pattern below rewrites only password":
                // "abc".
                var match = new Regex("(" + field + ")\": \"(.*)?\"").Match(patched);
                if (match.Groups.Count == 3 && match.Success)
                {
                    // The '#' prefix marks a masked value. Fields are handled in array order, each
                    // on the already patched text.
                    patched = Regex.Replace(patched, field + "\": \".*?\"", field + "\": \"#" + CensorHash(match.Groups[2].Value) + "\"");
                }
            }

            return patched;
        }

        private static byte[] CreateCensorKey()
        {
            // The key holds 32 random bytes from the cryptographic generator and is never stored,
            // so hashes cannot be matched across runs.
            var key = new byte[32];
            using (var rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(key);
            }

            return key;
        }

        /// <summary>
        /// First 8 bytes of the HMAC as hex.
        /// </summary>
        private static string CensorHash(string input)
        {
            byte[] bytes;
            using (var hmac = new HMACSHA256(censorKey))
            {
                bytes = hmac.ComputeHash(Encoding.UTF8.GetBytes(input));
            }

            var hash = new StringBuilder();
            // Eight bytes give 16 lowercase hex characters, for example "#3fa0c1…", which is
            // enough to tell values apart within a session.
            for (var i = 0; i < 8; i++)
            {
                hash.Append(bytes[i].ToString("x2"));
            }

            return hash.ToString();
        }
    }
}
