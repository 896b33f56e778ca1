/*
 * Wraps one plain console text line for the debug console, marking it as an error when it contains
 * "Error ###". The constructor fills every display string once, because the message never changes
 * afterwards. Visibility depends on the grep match and on the host's console and error switches.
 */
using System;

namespace WinGuiV5.DebugConsole
{
    public class SimpleMessageViewModel : DebugMessageViewModelBase
    {
        #region Public Properties

        public override bool CanBeDisplayed
        {
            get
            {
                if (!IsMatchingGrep) return false;
                switch (this.MessageType)
                {
                    case MessageType.Simple:
                        return (this.Host.Target as IDebugViewModel).ShowConsoleMessagesEnabled;
                    // Error lines need both console messages and errors enabled; any other type is
                    // shown whenever grep matches.
                    case MessageType.SimpleError:
                        return (this.Host.Target as IDebugViewModel).ShowConsoleMessagesEnabled && (this.Host.Target as IDebugViewModel).ShowErrorsEnabled;
                    default:
                        return true;
                }
            }
        }

        #endregion Public Properties

        #region Constructors

        public SimpleMessageViewModel(string message, IDebugViewModel host)
        {
            _message = message;
            _rawMessage = message;
            this.Host = new WeakReference(host);
            if (_message.Contains("Error ###"))
            {
                this.MessageType = MessageType.SimpleError;
            }
            else
            {
                this.MessageType = MessageType.Simple;
            }
            DisplayListItem = DefaultListBoxItemPrefix + _message;
            DisplaySideBar = _message;
            CopyFormat = $"{_arrived.ToString(arrivedDateFormat)}{_message}";
            // The JSON is built by hand, so double quotes become spaces and backslashes become
            // slashes to keep the message from breaking the string literal; for example, C:\x is
            // written as C:/x.
            JsonFormat = $"{{ \"Id\": \"{Id}\", \"arrived\": \"{_arrived.ToString(arrivedDateFormat)}\", \"message\": \"{_message.Replace('\"', ' ').Replace('\\', '/')}\" }}";
        }

        #endregion Constructors
    }
}
