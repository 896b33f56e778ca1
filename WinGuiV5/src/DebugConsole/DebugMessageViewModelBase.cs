using System;
using System.Text.RegularExpressions;
using System.Threading;
using WinGuiV5.ViewModel;

namespace WinGuiV5.DebugConsole
{
    /// <summary>
    /// One entry of the debug console list. Host is a weak reference to the console's view model,
    /// whose filters decide CanBeDisplayed.
    /// </summary>
    public abstract class DebugMessageViewModelBase : ViewModelBase
    {
        protected const string arrivedDateFormat = "HH:mm:ss.ffff: ";

        /// <summary>
        /// Shared by all entries, so ids rise across the session and tell equal payloads apart.
        /// </summary>
        private static int _nextId;

        protected string _message;
        protected string _rawMessage;
        protected DateTime _arrived = DateTime.Now;

        private string _displayListItem;
        private string _displaySideBar;
        private string _copyFormat;
        private string _jsonFormat;
        private MessageType _messageType;

        protected DebugMessageViewModelBase()
        {
            Id = Interlocked.Increment(ref _nextId);
        }

        public int Id { get; }

        public WeakReference Host { get; protected set; }

        protected string DefaultListBoxItemPrefix => $"{Id}\t: {_arrived.ToString(arrivedDateFormat)}";

        public virtual string DisplayListItem
        {
            get { return _displayListItem; }
            protected set { _displayListItem = value; NotifyPropertyChanged(nameof(DisplayListItem)); }
        }

        public virtual string DisplaySideBar
        {
            get { return _displaySideBar; }
            protected set { _displaySideBar = value; NotifyPropertyChanged(nameof(DisplaySideBar)); }
        }

        public virtual string CopyFormat
        {
            get { return _copyFormat; }
            protected set { _copyFormat = value; NotifyPropertyChanged(nameof(CopyFormat)); }
        }

        public virtual string JsonFormat
        {
            get { return _jsonFormat; }
            protected set { _jsonFormat = value; NotifyPropertyChanged(nameof(JsonFormat)); }
        }

        public virtual MessageType MessageType
        {
            get { return _messageType; }
            set { _messageType = value; NotifyPropertyChanged(nameof(MessageType)); }
        }

        public abstract bool CanBeDisplayed { get; }

        /// <summary>
        /// The grep text is split at '|' and every part must match CopyFormat (case-insensitive
        /// regex). An invalid pattern does not hide the entry.
        /// </summary>
        public bool IsMatchingGrep
        {
            get
            {
                var grep = (Host?.Target as IDebugViewModel)?.GrepText;
                if (string.IsNullOrEmpty(grep))
                {
                    return true;
                }

                try
                {
                    foreach (var singleGrep in grep.Split('|'))
                    {
                        if (!Regex.IsMatch(CopyFormat ?? string.Empty, singleGrep, RegexOptions.IgnoreCase))
                        {
                            return false;
                        }
                    }
                }
                catch
                {
                }

                return true;
            }
        }
    }
}
