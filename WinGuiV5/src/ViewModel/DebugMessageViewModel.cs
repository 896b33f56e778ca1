/*
 * Wraps one debug log entry, either a structured message with a topic or a plain text line, for
 * display in a WPF list and sidebar. Construction stamps the arrival time and a sequential ID,
 * masks sensitive fields with a keyed hash, and sets type flags by substring checks. The display,
 * copy, JSON and visibility properties read the host view model's hide and grep settings through a
 * weak reference. The host setter and a weak handler on the host's IsHideDetailsEnabled raise
 * change notifications so bindings re-read, and Dispose detaches that handler.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Zenlavo.AsyncCore.ManagedWrapper.Native;
using System.Windows.Media;

namespace WinGuiV5.ViewModel
{
    public class DebugMessageViewModel: ViewModelBase, IDisposable
    {
        /// <summary>
        /// Debug HOST Object that Contains ALL messages, + grep filter + hide other filter
        /// </summary>
        internal WeakReference Host
        {
            set
            {
                // An equal reference returns early with no notifications; otherwise every property
                // that reads host settings is re-announced so bindings re-evaluate.
                if (Object.Equals(host, value))
                    return;
                host = value;

                NotifyPropertyChanged("Display");
                NotifyPropertyChanged("DisplaySideBar");
                NotifyPropertyChanged("CanBeDisplayed");
                NotifyPropertyChanged("IsMatchingGrep");
                NotifyPropertyChanged("Host");
            }
            get
            {
                return host;
            }
        }

        public String Display
        {
            get
            {
                if (isSimpleMessage)
                {
                    // A plain line reads like "5\t: 14:03:07.1234: text"; the time prefix from
                    // msgPrefForm already ends in ": ".
                    return ID + "\t: " +  arrived.ToString(msgPrefForm) + simplemessage;
                }

                // The host's hide-details switch drops the message body and keeps only the topic.
                if (!(Host.Target as DebugViewModel).IsHideDetailsEnabled)
                    return ID + "\t: " + arrived.ToString(msgPrefForm) + topic.ToString() + " " + message;
                else 
                    return ID + "\t: " + arrived.ToString(msgPrefForm) + topic.ToString();
            }
        }

        /// <summary>
        /// This is the same text as Display without the ID and always with the full message; grep
        /// matching runs against this string.
        /// </summary>
        public String CopyFormat
        {
            get
            {
                if (isSimpleMessage)
                {
                    return arrived.ToString(msgPrefForm) + simplemessage;
                }
                return arrived.ToString(msgPrefForm) + topic.ToString() + " " + message;
            }
        }

        public String DisplaySideBar
        {
            get
            {
                if (isSimpleMessage)
                {
                    return arrived.ToString(msgPrefForm) + simplemessage;
                }

                // JToken.Parse followed by ToString re-indents the JSON; with the topic sidebar
                // on, topic and message are wrapped in one object so both show.
                if ((Host.Target as DebugViewModel).ShowTopicSidebar)
                    return JToken.Parse("{ \"Topic\": " + topic.ToString() + ", \"Message\": " + JToken.Parse(message) + " }").ToString();
                else
                    return JToken.Parse(message).ToString();
            }
        }

        #region JSON and File Logger Features

        public String JSONFormat
        {
            get
            {
                // JSON Sinle Line
                if (isSimpleMessage)
                {
                    // Quotes become spaces and backslashes become slashes, so the plain text
                    // cannot close or escape the JSON string literal.
                    return "{ \"Id\": \"" + ID + "\", \"arrived\": \"" + arrived.ToString(msgPrefForm) + "\", \"message\": \"" + simplemessage.Replace('"', ' ').Replace('\\', '/') + "\" }";
                }
                // Topic and message are inserted unquoted as JSON values, so the line is valid
                // JSON only while both hold JSON text.
                return "{ \"Id\": \"" + ID + "\", \"arrived\": \"" + arrived.ToString(msgPrefForm) + "\", \"Topic\": " + topic.ToString() + ", \"Message\": " + message + " }";
            }
        }
        #endregion

        public Boolean CanBeDisplayed
        {
            get
            {
                // Each hide switch removes only its own message kind; an entry that passes all of
                // them must still match the grep filter.
                if ((Host.Target as DebugViewModel).IsHideInfoLogsEnabled && isInfoLog)
                    return false;
                if ((Host.Target as DebugViewModel).IsHideTransferStatesEnabled && isTransferState)
                    return false;
                if ((Host.Target as DebugViewModel).IsHideSetRefreshRateEnabled && isSetRefreshRate)
                    return false;
                if (!IsMatchingGrep)
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Unique message id so the message can be identified in the viewmodel afterwards
        /// </summary>
        public String ID
        {
            get
            {
                // Comes from the per-instance counter value, so two entries with identical text
                // still get different IDs.
                return messageID.ToString();
            }
        }

        /// <summary>
        /// Checks if include/exclude 'grep' filter match search value
        /// Grep filter has the intput GUI
        /// </summary>
        /// <value><c>true</c> if this message is matching grep otherwise, <c>false</c>.</value>
        private Boolean IsMatchingGrep
        {
            get
            {

                // A null or empty grep text matches everything.
                if (!string.IsNullOrEmpty((Host.Target as DebugViewModel).GrepText))
                {
                    try
                    {
                        // AND logic 
                        foreach (String singlegrep in (Host.Target as DebugViewModel).GrepText.Split('|'))
                        {
                            // search ignoring case
                            if (System.Text.RegularExpressions.Regex.Matches(CopyFormat, singlegrep, System.Text.RegularExpressions.RegexOptions.IgnoreCase).Count == 0)
                            return false;
                        }
                    }
                    catch
                    {
                    }
                    // A part that throws while being parsed skips the remaining parts, and the
                    // entry counts as matching.
                    return true;
                }
                return true;
            }
        }

        /// <summary>
        /// Show "Red Color" for this log / sidebar selection
        /// </summary>
        /// <value><c>true</c> if this instance has error; otherwise, <c>false</c>.</value>
        public Boolean HasError
        {
            set
            {
                // Assigning the current value raises no notification.
                if (hasError == value)
                    return;
                hasError = value;

                NotifyPropertyChanged("HasError");
            }
            get
            {
                return hasError;
            }
        }

        /// <summary>
        /// Shows "Gray" color for SideBar if this message is the end of "a progress"
        /// To better visbility what happened.
        /// </summary>
        /// <value><c>true</c> if this instance has finished progress; otherwise, <c>false</c>.</value>
        public Boolean HasFinishedProgress
        {
            set
            {
                if (hasFinishedProgress == value)
                    return;
                hasFinishedProgress = value;

                NotifyPropertyChanged("HasFinishedProgress");
            }
            get
            {
                return hasFinishedProgress;
            }
        }

        /// <summary>
        /// Names whose values get masked. The match is case-sensitive, which is why both spellings
        /// of password appear, and the leading quote on thumbnail limits that entry to keys
        /// starting right after a quote.
        /// </summary>
        private string[] mustBeCensoreFields = { "Password", "password", "secret", "\"thumbnail" };

        internal DebugMessageViewModel(MessageResult msg, DebugViewModel host)
        {
            this.arrived = DateTime.Now;
            // Static counter shared by all instances, starting at 1.
            this.messageID = id++;
            this.msgResult = msg;
            this.topic = msg.Topic;
            // Both the raw text and the message body are masked before storage, so later
            // properties see only the masked values.
            this.rawMessage = filterSensitiveData(msg.ToString());
            this.message = filterSensitiveData(msg.Message.ToString());
            Host = new WeakReference(host);

            // These are substring checks on the masked text: any lowercase "error" sets HasError,
            // and a finished progress needs exactly the spacing "\"progress\": 1".
            HasError = message.Contains("error");
            HasFinishedProgress = message.Contains("\"progress\": 1");

            // WPF's weak event manager lets the host raise events without keeping this entry
            // alive; only IsHideDetailsEnabled changes are forwarded.
            System.ComponentModel.PropertyChangedEventManager.AddHandler(Host.Target as DebugViewModel, Host_PropertyChanged, "IsHideDetailsEnabled");
            isInfoLog = message.Contains("\"severity\": \"Info\"");
            isTransferState = topic.ToString().Contains("\"type\": \"TransferState\"");
            isSetRefreshRate = topic.ToString().Contains("\"type\": \"SetRefreshRate");
            isSimpleMessage = false;
        }

        /// <summary>
        /// Re-raises Display so the row text gains or loses the message body.
        /// </summary>
        private void Host_PropertyChanged(Object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsHideDetailsEnabled")
                NotifyPropertyChanged("Display");
        }

        /// <summary>
        /// Plain entries have no topic or message; isSimpleMessage routes every formatting property
        /// to simplemessage, and only text containing "Error ###" is flagged red.
        /// </summary>
        internal DebugMessageViewModel(String simplemessagec, DebugViewModel host)
        {
            this.arrived = DateTime.Now;
            this.messageID = id++;
            this.simplemessage = simplemessagec;
            Host = new WeakReference(host);

            isInfoLog = false;
            isTransferState = false;
            isSimpleMessage = true;
            HasError = simplemessage.Contains("Error ###");
        }

        /// <summary>
        /// Filters the sensitive data.
        /// </summary>
        /// <returns>The sensitive data.</returns>
        /// <param name="input">Input.</param>
        private String filterSensitiveData(String input)
        {
            String patched = input;

            foreach (var mustBeCensor in mustBeCensoreFields)
            {
                // The greedy capture supplies the value to hash, while the replacement uses a lazy
                // .*? for each occurrence. For example, "password": "abc" becomes "password": "#"
                // followed by 16 hex characters.
                Regex r = new Regex("(" + mustBeCensor + ")\": \"(.*)?\"", RegexOptions.None);
                Match mString = r.Match(patched);
                if (mString.Groups.Count == 3)
                    patched = Regex.Replace(patched, mustBeCensor + "\": \".*?\"", mustBeCensor + "\": \"#" + censorHash(mString.Groups[2].Value) + "\"");
            }

            return patched;

        }

        /// <summary>
        /// Returns 32 random bytes from the system RNG. The static censorKey initializer creates
        /// this key once per process, so equal values mask to equal text within a run but differ
        /// between runs.
        /// </summary>
        private static byte[] createCensorKey()
        {
            byte[] key = new byte[32];
            using (var rng = new System.Security.Cryptography.RNGCryptoServiceProvider())
                rng.GetBytes(key);
            return key;
        }

        /// <summary>
        /// HMAC-SHA256 yields 32 bytes, written as 64 lowercase hex characters; only the first 16
        /// are kept.
        /// </summary>
        private String censorHash(string input)
        {
            StringBuilder hash = new StringBuilder();
            byte[] bytes;
            using (var hmac = new System.Security.Cryptography.HMACSHA256(censorKey))
                bytes = hmac.ComputeHash(new UTF8Encoding().GetBytes(input));

            for (int i = 0; i < bytes.Length; i++)
            {
                hash.Append(bytes[i].ToString("x2"));
            }
            return hash.ToString().Substring(0, 16);
        }

        /// <summary>
        /// Returns an unkeyed MD5 of the UTF-8 text, cut like censorHash to the first 16 of its 32
        /// hex characters.
        /// </summary>
        public String MD5Hash(string input)
        {
            StringBuilder hash = new StringBuilder();
            System.Security.Cryptography.MD5CryptoServiceProvider md5provider = new System.Security.Cryptography.MD5CryptoServiceProvider();
            byte[] bytes = md5provider.ComputeHash(new UTF8Encoding().GetBytes(input));

            for (int i = 0; i < bytes.Length; i++)
            {
                hash.Append(bytes[i].ToString("x2"));
            }
            return hash.ToString().Substring(0, 16);
        }

        #region Disposable

        private bool disposed = false;
        /// <summary>
        /// The disposed flag makes repeat calls return at once. A failure while removing the
        /// handler is ignored, and clearing Host also raises its change notifications.
        /// </summary>
        public void Dispose()
        {

            if (disposed)
                return;
            
            disposed = true;
            try
            {
                System.ComponentModel.PropertyChangedEventManager.RemoveHandler(Host.Target as DebugViewModel, Host_PropertyChanged, "IsHideDetailsEnabled");
            } catch{}

            Host = null;
        }
        #endregion

        #region Private

        WeakReference host;
        Boolean hasError;
        Boolean hasFinishedProgress;

        /// <summary>
        /// Gives prefixes like "14:03:07.1234: ", with 24-hour time and four digits of fractional
        /// seconds.
        /// </summary>
        const String msgPrefForm = "HH:mm:ss.ffff: ";

        private static readonly byte[] censorKey = createCensorKey();

        private static Int32 id = 1;// unique id for template to display / copy raw
        /// <summary>
        /// Local time taken from DateTime.Now in the constructor.
        /// </summary>
        private DateTime arrived;   // received at VM level when messagebox received
        MessageResult msgResult;

        Garrimex.Asyncapi.Messages.Topic topic;
        String rawMessage;
        String message;
        String simplemessage;

        //Internal Flags for msg type
        Boolean isInfoLog;
        Boolean isTransferState;
        Boolean isSimpleMessage;
        /// <summary>
        /// Only the structured constructor sets this flag; plain entries keep the default false.
        /// </summary>
        Boolean isSetRefreshRate;

        Int32 messageID; // because same object data might repeated on UI need to discriminate

        #endregion

    }

}
