/*
 * Represents one choice in a send-link menu: a mail provider paired with its display name, which
 * runs the send when SelectCommand fires. The constructor wires SelectCommand to
 * ExecuteActionAsync. That method reads the link, recipients and message from Host and builds an
 * EmailModel. It then either copies the URL to the clipboard (provider None) or sends through the
 * provider, and finally calls the host's FinishedAction. IsTresor, IsDirectory and the
 * constructor's file-request flag decide the link type the email carries, so they must be set
 * before the command runs.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

using WinGuiV5.Model.Commands;
using WinGuiV5.Model.ShareModels;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.CSharpExtensions;

namespace WinGuiV5.ViewModel
{
    public class LinkSendMethodViewModel : ViewModelBase
    {
        private string _Name;
        public string Name
        {
            get { return _Name; }
            set
            {
                // Every setter here follows one pattern: an unchanged value returns early, so
                // PropertyChanged is not raised. This string comparison is ordinal and treats two
                // nulls as equal.
                if (string.Equals(_Name, value)) return;
                _Name = value;
                NotifyPropertyChanged("Name");
            }
        }

        private string _AutomationId;
        public string AutomationId
        {
            get { return _AutomationId; }
            set
            {
                if (string.Equals(_AutomationId, value)) return;
                _AutomationId = value;
                NotifyPropertyChanged("AutomationId");
            }
        }
        
        private bool _hasImage;
        public bool HasImage
        {
            get { return _hasImage; }
            set
            {
                if (_hasImage == value) return;
                _hasImage = value;
                NotifyPropertyChanged("HasImage");
            }
        }

        private ImageSource _imageUrl;
        public ImageSource ImageUrl
        {
            get { return _imageUrl; }
            set
            {
                // object.Equals counts two nulls as equal and otherwise defers to the instance's
                // own Equals.
                if (Equals(_imageUrl, value)) return;
                _imageUrl = value;
                NotifyPropertyChanged("ImageUrl");
            }
        }

        private MailProviders _provider;
        public MailProviders Provider
        {
            get { return _provider; }
            set
            {
                if (_provider == value) return;
                _provider = value;
                NotifyPropertyChanged("Provider");
            }
        }

        private ISendLinkInEmailViewModel _host;
        public ISendLinkInEmailViewModel Host
        {
            get { return _host; }
            set
            {
                if (Equals(_host, value)) return;
                _host = value;
                NotifyPropertyChanged("Host");
            }
        }

        private bool _isDirectory;
        public bool IsDirectory
        {
            get { return _isDirectory; }
            set
            {
                if (_isDirectory == value) return;
                _isDirectory = value;
                NotifyPropertyChanged("IsDirectory");
            }
        }

        private bool _isTresor;
        public bool IsTresor
        {
            get { return _isTresor; }
            set
            {
                if (_isTresor == value) return;
                _isTresor = value;
                NotifyPropertyChanged("IsTresor");
            }
        }

        /// <summary>
        /// Starts as an empty list instead of null.
        /// </summary>
        private List<string> _emails = new List<string>();

        public List<string> Emails 
        { 
            get { return _emails; } 
            set { 
                // List does not override Equals, so this check is by reference. Assigning the same
                // instance raises nothing, a new list with equal items does raise, and edits made
                // inside the list raise nothing.
                if (Equals(_emails, value)) return;
                _emails = value;
                NotifyPropertyChanged("Emails");
            } 
        }

        private ICommand _selectCommand;
        public ICommand SelectCommand
        {
            get { return _selectCommand; }
            set
            {
                if (Equals(_selectCommand, value)) return;
                _selectCommand = value;
                NotifyPropertyChanged("SelectCommand");
            }
        }

        /// <summary>
        /// Fixed at construction; when true it overrides the folder, tresor or file choice and
        /// makes every email from this item a FileRequest link.
        /// </summary>
        private readonly bool isFileRequestLink;

        /// <summary>
        /// Assigns through the public setters, so each step raises PropertyChanged. Provider is set
        /// before AutomationId because AutomationId is taken from Provider's description.
        /// </summary>
        public LinkSendMethodViewModel(ISendLinkInEmailViewModel host, string name, MailProviders provider, bool isFileRequestLink)
        {
            Host = host;
            Provider = provider;
            Name = name;
            AutomationId = Provider.GetDescription();
            this.isFileRequestLink = isFileRequestLink;
            // The command ignores its parameter and only delegates to ExecuteActionAsync.
            SelectCommand = new AsyncDelegateCommand(o => ExecuteActionAsync());
        }
        

        /// <summary>
        /// Errors in the metric step are logged and swallowed so the send still goes ahead. A null
        /// Host stops the method after logging, before anything is built.
        /// </summary>
        public async Task ExecuteActionAsync()
        {
            try
            {
                if (Provider == MailProviders.None)
                {
                    // The success toast for provider None is shown up front, before the copy
                    // further down.
                    ToastManager.Instance.ShowToastNotification(Properties.Resources.LL_LinkCopiedHeader, MessageBoxIconTypes.Success);
                }

                // With a null Host this call throws; the catch logs it and the null check below
                // then returns.
                Host.SetMetricProvider(Provider);
            }
            catch
            {
                await App.Current.Logger.LogErrorAsync("SendMetricWithProvider error");
            }

            if (Host == null)
            {
                await App.Current.Logger.LogErrorAsync("Host was null when trying to send link in email");
                return;
            }

            // Tresor links are named by the tresor, other links by the last segment of the host's
            // relative path.
            var filePath = IsTresor ? Host.TresorName : MyPath.GetFileName(Host.RelPath);
            // Directory takes precedence, so an item with both IsDirectory and IsTresor set is
            // sent as Folder.
            var linkType = IsDirectory ? EmailableLinkType.Folder : IsTresor ? EmailableLinkType.Tresor : EmailableLinkType.File;
            // isFileRequestLink overrides the type just computed: for example, IsDirectory true
            // with isFileRequestLink true yields FileRequest, not Folder.
            var id = new EmailModel(Host.OptionalRecipients, Host.LinkUrl, Host.OptionalShareMessage, filePath, isFileRequestLink ? EmailableLinkType.FileRequest : linkType);

            // Only provider None with a non-empty URL goes to the clipboard; every other
            // combination, including None with an empty URL, takes the Send branch.
            if (Provider == MailProviders.None && !string.IsNullOrEmpty(Host.LinkUrl))
            {
                CommonUtils.ClipboardSetText(Host.LinkUrl);
            }
            else
            {
                id.Send(Provider);
            }
            // Runs after either branch; the null-conditionals skip it when no FinishedAction
            // callback is set.
            Host?.FinishedAction?.Invoke();
        }
    }
}
