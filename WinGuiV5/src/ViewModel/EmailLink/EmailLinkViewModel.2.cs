/*
 * Drives the dialog that offers to send a newly created share link by email. Navigation supplies
 * an EmailLinkModelParameters object, and the view model stores its link type, URL, target name,
 * recipients and metric. The link type then picks the header, subject and body texts from
 * resources. Each send command records the chosen provider in the metric when one was given, then
 * opens either a mailto message or a prefilled Outlook-on-the-web or Gmail compose page. It then
 * closes the last dialog with true. The do-not-send path copies the URL to the clipboard and shows
 * a toast instead.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Input;
using SmartFormat;
using SmartFormat.Extensions;
using WinGuiV5.Model.Commands;
using WinGuiV5.Model.EmailLink;
using WinGuiV5.Model.ShareModels;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.CSharpExtensions;

namespace WinGuiV5.ViewModel.EmailLink
{
    public class EmailLinkViewModel : ViewModelBase
    {
        private readonly IDialogService _dialogService;
        /// <summary>
        /// Holds its default, TresorLiveLink, until OnNavigatedToAsync receives parameters; the
        /// header, subject and body getters all switch on it.
        /// </summary>
        private LinkType linkType;
        private string url;
        private string target;
        /// <summary>
        /// May be null; RecipientsAsString then returns null and both web links leave out the to
        /// argument.
        /// </summary>
        private IEnumerable<string> recipients;
        /// <summary>
        /// Optional: every command uses ?. so a missing metric only skips recording the provider.
        /// </summary>
        private Metrics.MetricProperty<string> metric;
        private bool isOnEmailProviders;

        public string Url
        {
            get
            {
                return url;
            }

            private set
            {
                // The comparison is ordinal, so only a real change of the text raises a change
                // notification.
                if (string.Equals(url, value, StringComparison.Ordinal))
                {
                    return;
                }

                url = value;
                NotifyPropertyChanged(() => this.Url);
            }
        }

        public string Target
        {
            get { return target; }

            private set
            {
                if (string.Equals(target, value, StringComparison.Ordinal))
                {
                    return;
                }

                target = value;
                NotifyPropertyChanged(() => this.Target);
            }
        }

        /// <summary>
        /// Computed on each read from linkType; nothing in this class raises a change for it when
        /// linkType is set.
        /// </summary>
        public string ModalHeader
        {
            get { return GetModalHeader(); }
        }

        public bool IsOnEmailProviders
        {
            get { return isOnEmailProviders; }
            set
            {
                if (isOnEmailProviders == value)
                {
                    return;
                }

                isOnEmailProviders = value;
                NotifyPropertyChanged(() => IsOnEmailProviders);
            }
        }

        public ICommand SendWithOutlookCommand { get; }

        public ICommand SendWithGmailCommand { get; }

        public ICommand SendWithOwaCommand { get; }
        public ICommand DoNotSendCommand { get;  }

        public enum LinkType
        {
            TresorLiveLink,
            FolderLiveLink,
            FileLiveLink, 
            FileRequestLink
        }

        public EmailLinkViewModel(IDialogService dialogService)
        {
            _dialogService = dialogService;
            SendWithOutlookCommand = new DelegateCommand(SendWithOutlook);
            SendWithGmailCommand = new DelegateCommand(SendWithGmail);
            SendWithOwaCommand = new DelegateCommand(SendWithOwa);
            // The button always closes the dialog; DoNotSend is public so other callers can copy
            // the link without closing by passing false.
            DoNotSendCommand = new DelegateCommand(delegate(object arg) { DoNotSend(true); });
        }

        public override Task OnNavigatedToAsync(object parameter)
        {
            // Any other parameter type, and null, returns at once and leaves the previous values
            // in place.
            var modelParameters = parameter as EmailLinkModelParameters;
            if (modelParameters == null)
            {
                return CompletedTask;
            }

            linkType = modelParameters.LinkType;
            // Url and Target go through their setters so the view is notified; the other values
            // are plain fields read only when a command runs.
            Url = modelParameters.Url;
            Target = modelParameters.Target;
            recipients = modelParameters.Recipients;
            metric = modelParameters.Metric;

            return CompletedTask;
        }

        private void SendWithOutlook(object commandParameter)
        {
            metric?.SetValue(MailProviders.DefaultApp.GetDescription());

            // Recipients go to the mailto helper joined but not URL-encoded, unlike the two web
            // providers.
            CommonUtils.MailtoEmailAddress(RecipientsAsString(false), GetSubject(), GetBody(), false,
                "https://vendor.example/contact");

            _dialogService.CloseLastDialog(true);
        }

        /// <summary>
        /// Recipients arrive already URL-encoded from RecipientsAsString, so only subject and body
        /// are encoded here. An empty recipient string or subject drops its argument, while the
        /// body argument is always appended.
        /// </summary>
        private static string BuildOwaLink(string recipients, string body, string subject)
        {
            var recipientsArg = string.IsNullOrEmpty(recipients) ? "" : $"&to={recipients}";
            var subjectArg = string.IsNullOrEmpty(subject) ? "" : $"&subject={WebUtility.UrlEncode(subject)}";

            return $"https://outlook.office.com/?path=/mail/action/compose{recipientsArg}{subjectArg}&body={WebUtility.UrlEncode(body)}";
        }

        private void SendWithOwa(object commandParameter)
        {
            metric?.SetValue(MailProviders.OutlookWeb.GetDescription());

            CommonUtils.ProcessStart(BuildOwaLink(RecipientsAsString(), GetBody(), GetSubject()));

            _dialogService.CloseLastDialog(true);
        }

        /// <summary>
        /// Follows the same rules as BuildOwaLink, using Gmail's names: su for the subject and to
        /// for recipients, both placed after the body.
        /// </summary>
        private static string BuildGmailLink(string recipients, string body, string subject)
        {
            var recipientsArg = string.IsNullOrEmpty(recipients) ? "" : $"&to={recipients}";
            var subjectArg = string.IsNullOrEmpty(subject) ? "" : $"&su={WebUtility.UrlEncode(subject)}";

            return $"https://mail.google.com/mail/?view=cm&tf=1&fs=1&body={WebUtility.UrlEncode(body)}{subjectArg}{recipientsArg}";
        }

        private void SendWithGmail(object commandParameter)
        {
            metric?.SetValue(MailProviders.Gmail.GetDescription());

            CommonUtils.ProcessStart(BuildGmailLink(RecipientsAsString(), GetBody(), GetSubject()));

            _dialogService.CloseLastDialog(true);
        }

        /// <summary>
        /// Records None as the provider, copies the bare URL to the clipboard and confirms with a
        /// success toast.
        /// </summary>
        public void DoNotSend(bool close)
        {
            metric?.SetValue(MailProviders.None.GetDescription());

            CommonUtils.ClipboardSetText(Url);
            ToastManager.Instance.ShowToastNotification(Resources.LL_LinkCopiedHeader, MessageBoxIconTypes.Success);

            if (close)
            {
                _dialogService.CloseLastDialog(true);
            }
        }

        /// <summary>
        /// Joins addresses with semicolons; for example a@x and b@y give a@x;b@y, which URL-encodes
        /// to a%40x%3Bb%40y. Null recipients give null, not an empty string.
        /// </summary>
        private string RecipientsAsString(bool urlEncoded = true)
        {
            if (recipients == null)
            {
                return null;
            }

            var result = string.Join(";", recipients);
            return urlEncoded ? WebUtility.UrlEncode(result) : result;
        }

        /// <summary>
        /// All three live-link types share one header; a value outside the enum throws
        /// ArgumentOutOfRangeException, as in GetBody and GetSubject.
        /// </summary>
        private string GetModalHeader()
        {
            switch (linkType)
            {
                case LinkType.TresorLiveLink:
                case LinkType.FolderLiveLink:
                case LinkType.FileLiveLink:
                    return Resources.LL_SendInEmailHeader;
                case LinkType.FileRequestLink:
                    return Resources.FRL_LinkCopiedHeader;
                default:
                    throw new ArgumentOutOfRangeException(nameof(linkType));
            }
        }

        private string GetBody()
        {
            switch (linkType)
            {
                case LinkType.TresorLiveLink:
                    // Live-link bodies pass Target and Url to SmartFormat as positional arguments.
                    return Resources.LL_MailBody_Tresor.FormatSmart(Target, Url);
                case LinkType.FolderLiveLink:
                    return Resources.LL_MailBody_Folder.FormatSmart(Target, Url);
                case LinkType.FileLiveLink:
                    return Resources.LL_MailBody_File.FormatSmart(Target, Url);
                case LinkType.FileRequestLink:
                    // The file-request template gets named values instead, with Target wrapped in
                    // double quotes, so Docs is inserted as "Docs".
                    return Resources.FRL_Email_Body.FormatSmart(new { Target = "\"" + Target + "\"", Url });
                default:
                    throw new ArgumentOutOfRangeException(nameof(linkType));
            }
        }

        private string GetSubject()
        {
            switch (linkType)
            {
                case LinkType.TresorLiveLink:
                    // Subjects need only the target name.
                    return Resources.LL_MailSubject_Tresor.FormatSmart(Target);
                case LinkType.FolderLiveLink:
                    return Resources.LL_MailSubject_Folder.FormatSmart(Target);
                case LinkType.FileLiveLink:
                    return Resources.LL_MailSubject_File.FormatSmart(Target);
                case LinkType.FileRequestLink:
                    return Resources.FRL_Email_Subject.FormatSmart(Target);
                default:
                    throw new ArgumentOutOfRangeException(nameof(linkType));
            }
        }
    }
}
