/*
 * Holds the state of a message box dialog as bindable properties: the message and second-line
 * text, button captions, a tick option, an icon type, flags for the support line and link button,
 * and a command for contacting support. Each setter stores the new value and calls
 * NotifyPropertyChanged with the property's name, but only when the value differs from the stored
 * one, so bindings refresh only on real changes. The two constructors fill the properties through
 * those setters, either with fixed defaults or with values from the caller. Only the constructor
 * that takes parameters creates the support command.
 */
using System;
using System.Windows.Input;
using WinGuiV5.Model;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel
{
    public class ZenlavoMessageBoxViewModel : ViewModelBase
    {
        private string okText;

        public string OkText
        {
            get { return okText; }
            set
            {
                // Ordinal comparison counts "Ok" and "ok" as different and treats two nulls as
                // equal. So assigning the same caption again returns early and raises no
                // notification.
                if (string.Equals(okText, value, StringComparison.Ordinal))
                    return;
                okText = value;
                NotifyPropertyChanged("OkText");
            }
        }

        private string cancelText;

        public string CancelText
        {
            get { return cancelText; }
            set
            {
                if (string.Equals(cancelText, value, StringComparison.Ordinal))
                    return;
                cancelText = value;
                NotifyPropertyChanged("CancelText");
            }
        }

        private bool isOnlyOk;

        public bool IsOnlyOk
        {
            get { return isOnlyOk; }
            set
            {
                // For a bool the guard means only a real flip from false to true, or back, reaches
                // NotifyPropertyChanged.
                if (isOnlyOk != value)
                {
                    isOnlyOk = value;
                    NotifyPropertyChanged("IsOnlyOk");
                }
            }
        }

        private bool isOnlyCancel;

        public bool IsOnlyCancel
        {
            get { return isOnlyCancel; }
            set
            {
                if (isOnlyCancel != value)
                {
                    isOnlyCancel = value;
                    NotifyPropertyChanged("IsOnlyCancel");
                }
            }
        }

        private string messageBoxText;

        public string MessageBoxText
        {
            get { return messageBoxText; }
            set
            {
                if (string.Equals(messageBoxText, value, StringComparison.Ordinal))
                    return;
                messageBoxText = value;
                NotifyPropertyChanged("MessageBoxText");
            }
        }

        private MessageBoxIconTypes messageBoxIconType;

        public MessageBoxIconTypes MessageBoxIconType
        {
            get
            {
                return messageBoxIconType;
            }
            set
            {
                if (messageBoxIconType != value)
                {
                    messageBoxIconType = value;
                    NotifyPropertyChanged("MessageBoxIconType");
                }
            }
        }

        private ICommand contactSupportCommand;

        public ICommand ContactSupportCommand
        {
            get { return contactSupportCommand; }
            set
            {
                // The static object.Equals accepts null on either side, so replacing a null
                // command with null is skipped instead of throwing.
                if (Equals(contactSupportCommand, value)) return;
                contactSupportCommand = value;
                NotifyPropertyChanged("ContactSupportCommand");
            }
        }

        private string secondLineText;

        public string SecondLineText
        {
            get { return secondLineText; }
            set
            {
                if (string.Equals(secondLineText, value, StringComparison.Ordinal))
                    return;
                secondLineText = value;
                NotifyPropertyChanged("SecondLineText");
            }
        }

        private string tickText;

        public string TickText
        {
            get { return tickText; }
            set
            {
                if (string.Equals(tickText, value, StringComparison.Ordinal))
                    return;
                tickText = value;
                NotifyPropertyChanged("TickText");
            }
        }

        private bool ticked;

        public bool Ticked
        {
            get { return ticked; }
            set
            {
                // Neither constructor sets Ticked, so every new instance starts with it false
                // until a binding or caller changes it.
                if (ticked == value)
                    return;
                ticked = value;
                NotifyPropertyChanged("Ticked");
            }
        }

        private bool showSupportLine;

        public bool ShowSupportLine
        {
            get { return showSupportLine; }
            set
            {
                if (showSupportLine == value)
                    return;
                showSupportLine = value;
                NotifyPropertyChanged("ShowSupportLine");
            }
        }

        private bool thirdLineIsShowSupport;

        public bool ThirdLineIsShowSupport
        {
            get { return thirdLineIsShowSupport; }
            set
            {
                if (thirdLineIsShowSupport == value)
                    return;
                thirdLineIsShowSupport = value;
                NotifyPropertyChanged("ThirdLineIsShowSupport");
            }
        }

        private bool isLinkButton;

        public bool IsLinkButton
        {
            get { return isLinkButton; }
            set
            {
                if (isLinkButton == value)
                    return;
                isLinkButton = value;
                NotifyPropertyChanged("IsLinkButton");
            }
        }

        private string linkButtonText;

        public string LinkButtonText
        {
            get { return linkButtonText; }
            set
            {
                if (string.Equals(linkButtonText, value, StringComparison.Ordinal))
                    return;
                linkButtonText = value;
                NotifyPropertyChanged("LinkButtonText");
            }
        }

        /// <summary>
        /// This constructor leaves ContactSupportCommand, IsLinkButton, LinkButtonText and Ticked
        /// at their field defaults. The command is null and both link settings are unset, so
        /// instances built this way have no support command.
        /// </summary>
        public ZenlavoMessageBoxViewModel()
        {
            // These assignments run through the setters. A bool field already starts false, so
            // setting it to false finds no change and sends no notification. The string
            // assignments do notify, because their fields start null and "" differs from null.
            IsOnlyCancel = false;
            ThirdLineIsShowSupport = false;
            ShowSupportLine = false;
            OkText = "Ok";
            CancelText = "Cancel";
            IsOnlyOk = false;
            MessageBoxText = "";
            SecondLineText = "";
            TickText = "";
            MessageBoxIconType = MessageBoxIconTypes.Error;
        }

        /// <summary>
        /// Builds the dialog from caller values. When secondLine and tickText are omitted, they
        /// default to empty strings.
        /// </summary>
        public ZenlavoMessageBoxViewModel(string messagetext, string okbuttontext, string cancelbuttontext, bool isonlyok, MessageBoxIconTypes icon, string secondLine = "", string tickText = "")
        {
            IsOnlyCancel = false;
            ThirdLineIsShowSupport = false;
            ShowSupportLine = false;
            OkText = okbuttontext;
            CancelText = cancelbuttontext;
            IsOnlyOk = isonlyok;
            MessageBoxText = messagetext;
            SecondLineText = secondLine;
            // Only tickText is turned into an empty string when null. A null message, caption or
            // second line is stored as null and still triggers a notification.
            TickText = tickText ?? "";
            MessageBoxIconType = icon;

            // The command ignores its parameter. Each time it executes, it opens the same fixed
            // web address through CommonUtils.NavigateToWebsite.
            ContactSupportCommand = new DelegateCommand((a) => CommonUtils.NavigateToWebsite("https://support.example/requests/anonymous/new/?3-contact-support"));
        }
    }
}
