/*
 * Holds the bindable state for a message box dialog. It covers the main, second-line, warning and
 * tick-box texts, the button labels, the icon, optional embedded content, and flags that pick
 * which buttons and support lines show. Each setter compares the new value with the stored one and
 * calls the base class's NotifyPropertyChanged only when they differ, so bindings refresh only on
 * real changes. The parameterized constructor fills this state from its arguments and builds a
 * contact-support command from the message text and an error code. OkCommand and CancelCommand can
 * be set only by a constructor.
 */
using System;
using System.Windows.Input;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Model.Commands;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel
{
	public class ZenlavoMessageBoxViewModel : ViewModelBase
    {
        private string _okText;
        private string _cancelText;
        private bool _isOnlyOk;
        private string _messageBoxText;
        private MessageBoxIconTypes _messageBoxIconType;
        private ICommand _contactSupportCommand;
        private string _secondLineText;
        /// <summary>
        /// Unlike the other text fields, which stay null until assigned, this one starts as an
        /// empty string. Neither constructor touches it, so it stays empty unless the setter is
        /// called.
        /// </summary>
        private string _warningText = "";
        private string _tickText;
        private bool _isTickBoxTicked;
        private bool _showSupportLine;
        private object _content;
        private bool _thirdLineIsShowSupport = false;
        private bool _isLinkButton = false;
        private string _linkButtonText;

        public string OkText
        {
            get => _okText;
            set
            {
                // The static string.Equals treats two nulls as equal, so assigning null over null
                // raises nothing. Ordinal comparison is case-sensitive: changing "Ok" to "OK"
                // counts as a change and notifies.
                if (string.Equals(_okText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _okText = value;
                NotifyPropertyChanged(nameof(OkText));
            }
        }

        public string CancelText
        {
            get => _cancelText;
            set
            {
                if (string.Equals(_cancelText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _cancelText = value;
                NotifyPropertyChanged(nameof(CancelText));
            }
        }

        public bool IsOnlyOk
        {
            get => _isOnlyOk;
            set
            {
                if (_isOnlyOk == value)
                {
                    return;
                }

                _isOnlyOk = value;
                NotifyPropertyChanged(nameof(IsOnlyOk));
            }
        }

        private bool _isOnlyCancel;

        public bool IsOnlyCancel
        {
            get => _isOnlyCancel;
            set
            {
                if (_isOnlyCancel == value)
                {
                    return;
                }
                _isOnlyCancel = value;
                NotifyPropertyChanged(nameof(IsOnlyCancel));
            }
        }

        public string MessageBoxText
        {
            get => _messageBoxText;
            set
            {
                if (string.Equals(_messageBoxText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _messageBoxText = value;
                NotifyPropertyChanged(nameof(MessageBoxText));
            }
        }

        public MessageBoxIconTypes MessageBoxIconType
        {
            get => _messageBoxIconType;
            set
            {
                if (_messageBoxIconType == value)
                {
                    return;
                }

                _messageBoxIconType = value;
                NotifyPropertyChanged(nameof(MessageBoxIconType));
            }
        }

        public ICommand ContactSupportCommand
        {
            get => _contactSupportCommand;
            set
            {
                // Equals(object, object) compares command instances, so assigning the same
                // instance again raises no notification.
                if (Equals(_contactSupportCommand, value))
                {
                    return;
                }

                _contactSupportCommand = value;
                NotifyPropertyChanged(nameof(ContactSupportCommand));
            }
        }

        /// <summary>
        /// This is get-only, so it stays null after the parameterless constructor, or when the
        /// other constructor gets no okCommand.
        /// </summary>
        public ICommand OkCommand { get; }

        public ICommand CancelCommand { get; }

        public string SecondLineText
        {
            get => _secondLineText;
            set
            {
                if (string.Equals(_secondLineText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _secondLineText = value;
                NotifyPropertyChanged(nameof(SecondLineText));
            }
        }

        public string WarningText
        {
            get => _warningText;
            set
            {
                if (string.Equals(_warningText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _warningText = value;
                NotifyPropertyChanged(nameof(WarningText));
            }
        }

        public string TickText
        {
            get => _tickText;
            set
            {
                if (string.Equals(_tickText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _tickText = value;
                NotifyPropertyChanged(nameof(TickText));
            }
        }

        /// <summary>
        /// The backing field is not named after the property. No constructor assigns it, so the box
        /// always starts unticked.
        /// </summary>
        public bool Ticked
        {
            get => _isTickBoxTicked;
            set
            {
                if (_isTickBoxTicked == value)
                {
                    return;
                }

                _isTickBoxTicked = value;
                NotifyPropertyChanged(nameof(Ticked));
            }
        }

        public bool ShowSupportLine
        {
            get => _showSupportLine;
            set
            {
                if (_showSupportLine == value)
                {
                    return;
                }

                _showSupportLine = value;
                NotifyPropertyChanged(nameof(ShowSupportLine));
            }
        }

        /// <summary>
        /// This is typed as object, although the parameterized constructor only passes a
        /// ViewModelBase or null.
        /// </summary>
        public object Content
        {
            get => _content;
            set
            {
                if (Equals(_content, value))
                {
                    return;
                }

                _content = value;
                NotifyPropertyChanged(nameof(Content));
            }
        }

        public bool ThirdLineIsShowSupport
        {
            get => _thirdLineIsShowSupport;
            set
            {
                if (_thirdLineIsShowSupport == value)
                {
                    return;
                }

                _thirdLineIsShowSupport = value;
                NotifyPropertyChanged(nameof(ThirdLineIsShowSupport));
            }
        }

        public bool IsLinkButton
        {
            get => _isLinkButton;
            set
            {
                if (_isLinkButton == value)
                {
                    return;
                }

                _isLinkButton = value;
                NotifyPropertyChanged(nameof(IsLinkButton));
            }
        }

        public string LinkButtonText
        {
            get => _linkButtonText;
            set
            {
                if (string.Equals(_linkButtonText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _linkButtonText = value;
                NotifyPropertyChanged(nameof(LinkButtonText));
            }
        }

        /// <summary>
        /// The bool fields already start false, so assigning false to them returns early without
        /// notifying. The text assignments do notify, because null differs from "". The icon keeps
        /// its enum default, and Content and every command stay null, including
        /// ContactSupportCommand.
        /// </summary>
        public ZenlavoMessageBoxViewModel()
        {
            IsOnlyCancel = false;
            ThirdLineIsShowSupport = false;
            ShowSupportLine = false;
            OkText = "Ok";
            CancelText = "Cancel";
            IsOnlyOk = false;
            MessageBoxText = "";
            SecondLineText = "";
            TickText = "";
        }

        /// <summary>
        /// If errorCode is omitted, it falls back to the enum's default value, and that value is
        /// what the support command receives.
        /// </summary>
        public ZenlavoMessageBoxViewModel(string messagetext, string okbuttontext, string cancelbuttontext, bool isonlyok, MessageBoxIconTypes icon, Error.Types.ErrorCode errorCode = default(Error.Types.ErrorCode), string secondLine = "", string tickText = "", ViewModelBase content = null, ICommand okCommand = null, ICommand cancelCommand = null)
        {
            // Both constructors turn off the cancel-only mode and both support-line flags. They
            // can be enabled only through their setters after construction.
            IsOnlyCancel = false;
            ThirdLineIsShowSupport = false;
            ShowSupportLine = false;
            OkText = okbuttontext;
            CancelText = cancelbuttontext;
            IsOnlyOk = isonlyok;
            MessageBoxText = messagetext;
            // secondLine is not null-coalesced, so a null argument is stored as null. tickText on
            // the next line is different: null becomes "".
            SecondLineText = secondLine;
            TickText = tickText ?? "";
            MessageBoxIconType = icon;
            Content = content;
            OkCommand = okCommand;
            CancelCommand = cancelCommand;
            // The lambda captures the constructor arguments, not the properties, so later changes
            // to MessageBoxText or SecondLineText do not change what is sent to support. For
            // example, messagetext "Update failed" with secondLine "Disk full" sends "Update
            // failed Disk full". With a null or empty secondLine it sends just "Update failed",
            // with no trailing space.
            ContactSupportCommand = new AsyncDelegateCommand(async _ => await CommonUtils.ContactSupportAsync(messagetext + (string.IsNullOrEmpty(secondLine) ? "" : " " + secondLine), errorCode), null, null);
        }
    }
}
