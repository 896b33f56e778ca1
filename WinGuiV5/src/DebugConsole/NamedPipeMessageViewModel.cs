/*
 * Wraps one named-pipe message for the debug console, splitting any text before the first '{' into
 * a prefix and keeping the rest as a JSON body. The constructor does this split and then tries to
 * read a type name from the body. The list, sidebar and copy strings are built on each read from
 * the direction, the prefix, the type name and the formatted JSON. A type name that can't be found
 * shows as "??" in the list. Setting MessageType raises change notifications for the properties
 * that depend on it.
 */
#region Usings

using System;
using System.Linq;
using Communication;
using WinGuiV5.Utilities;

using Newtonsoft.Json;

#endregion Usings

namespace WinGuiV5.DebugConsole
{
    public class NamedPipeMessageViewModel : DebugMessageViewModelBase
    {
        #region Fields

        private readonly string _roothash;
        private readonly bool _success;
        private string _typeName;
        private MessageType _messageType;

        #endregion Fields

        #region Public Properties

        public string Direction
        {
            // Every type other than NamedPipeIn is labelled outgoing, and "[In] " carries a
            // trailing space so both labels are five characters wide.
            get { return MessageType != MessageType.NamedPipeIn ? "[Out]" : "[In] "; }
        }

        public override string CopyFormat
        {
            get
            {
                return $"{_arrived.ToString(arrivedDateFormat)}{Direction} {_rawMessage}";
            }
        }

        public override string DisplayListItem
        {
            get
            {
                if (_roothash.IsNotNullOrEmpty())
                {
                    return $"{DefaultListBoxItemPrefix}{Direction} {_roothash} {_typeName ?? "??"}";
                }
                return $"{DefaultListBoxItemPrefix}{Direction} {_typeName ?? "??"}";
            }
        }

        public override string DisplaySideBar
        {
            get
            {
                // Each combination of prefix and type name present gets its own header line above
                // the JSON; with neither, only the JSON is shown.
                if (_roothash.IsNotNullOrEmpty() && _typeName.IsNotNullOrEmpty())
                {
                    return $"{_roothash} | {_typeName}\n{JsonFormat}";
                }
                else if (_roothash.IsNullOrEmpty() && _typeName.IsNotNullOrEmpty())
                {
                    return $"{_typeName}\n{JsonFormat}";
                }
                else if (_roothash.IsNotNullOrEmpty() && _typeName.IsNullOrEmpty())
                {
                    return $"{_roothash}\n{JsonFormat}";
                }
                return JsonFormat;
            }
        }

        public override MessageType MessageType
        {
            get { return _messageType; }
            set
            {
                // Returning early on an unchanged value keeps listeners from getting notifications
                // when nothing changed.
                if (_messageType == value) return;
                _messageType = value;
                NotifyPropertyChanged(nameof(Direction));
                NotifyPropertyChanged(nameof(CopyFormat));
                NotifyPropertyChanged(nameof(DisplayListItem));
                NotifyPropertyChanged(nameof(MessageType));
            }
        }

        public override string JsonFormat
        {
            get { return _message.ToFormattedJson(); }
        }

        public override bool CanBeDisplayed
        {
            // Host is held weakly, and the message also needs the host's named-pipe traffic switch
            // to be on.
            get { return IsMatchingGrep && (Host.Target as IDebugViewModel).ShowNamedPipeTrafficEnabled; }
        }

        #endregion Public Properties

        #region Constructors

        public NamedPipeMessageViewModel(string message, MessageType type, IDebugViewModel host, bool success = true)
        {
            _rawMessage = message;
            this.MessageType = type;
            _success = success;
            _arrived = DateTime.Now;
            this.Host = new WeakReference(host);
            if (message.Contains('{'))
            {
                // Splitting with a count of 2 cuts only at the first '{', so braces inside the
                // JSON stay in the body; "abc {\"Type\":1}" gives the prefix "abc" and the body
                // "{\"Type\":1}" once the brace is put back.
                string[] split = message.Split(new[] { '{' }, 2);
                if (split.Length == 2)
                {
                    _roothash = split[0].Trim();
                    _message = "{" + split[1];
                }
                else
                {
                    _message = split[0];
                }
                // Only text containing a brace is parsed, so plain text keeps a null type name.
                TryParseMessageType();
            }
            else
            {
                _message = message;
            }
            // When success is false, the type passed in is replaced by NamedPipeIncomingFailed.
            this.MessageType = success ? type : MessageType.NamedPipeIncomingFailed;
        }

        private void TryParseMessageType()
        {
            try
            {
                // The request shape is tried first, and the response shape only when the request's
                // Type is null; any exception, such as from invalid JSON, is swallowed and leaves
                // the type name null.
                var msgReq = JsonConvert.DeserializeObject<MessageRequestBase>(_message);
                if (msgReq.Type != null)
                {
                    _typeName = msgReq.TypeName;

                }
                else
                {
                    var msgResp = JsonConvert.DeserializeObject<MessageResponseBase>(_message);
                    if (msgResp.Type != null)
                    {
                        _typeName = msgResp.TypeName;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion Constructors
    }
}
