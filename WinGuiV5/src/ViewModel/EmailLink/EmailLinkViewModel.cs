/*
 * Offers ways to send a shared link by email and builds the message for each one.
 * OnNavigatedToAsync passes EmailLinkModelParameters to Init, which stores the link type, URL,
 * target name, recipients and metric that every command reads later. Each send command records the
 * chosen provider in the metric when one is set. It then builds the subject and body from resource
 * templates picked by the link type. Finally it either hands them to the mailto helper or opens a
 * Gmail or Outlook on the web compose URL, and closes the last dialog. DoNotSend instead copies
 * the URL to the clipboard and shows a toast.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using SmartFormat;
using WinGuiV5.Metrics;
using WinGuiV5.Model.Commands;
using WinGuiV5.Model.EmailLink;
using WinGuiV5.Model.ShareModels;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using static WinGuiV5.Utilities.CSharpExtensions.EnumExtensions;
using static System.Net.WebUtility;
using static System.Uri;
using static System.String;
using static WinGuiV5.Utilities.CommonUtils;

namespace WinGuiV5.ViewModel.EmailLink
{
    public class EmailLinkViewModel : ViewModelBase
    {
        private readonly IDialogService _dialogService;

        /// <summary>
        /// Picks the header, subject and body templates; GetModalHeader, GetBody and GetSubject
        /// throw ArgumentOutOfRangeException for any value outside these five.
        /// </summary>
        public enum LinkType
        {
            TresorLiveLink,
            FolderLiveLink,
            FileLiveLink,
            FileRequestLink,
            SignRequestLink,
        }

        #region Properties

        /// <summary>
        /// Assigned only in Init, so before Init runs it holds the enum default, TresorLiveLink.
        /// </summary>
        private LinkType linkType;
        private string url;
        public string Url
        {
            get => url;
            // Raises PropertyChanged only when the new string differs under ordinal comparison, so
            // assigning an identical value raises no event.
            private set
            {
                if (string.Equals(url, value, StringComparison.Ordinal))
                    return;
                url = value;
                NotifyPropertyChanged(nameof(Url));
            }
        }

        private string target;
        public string Target
        {
            get => target;
            private set
            {
                if (string.Equals(target, value, StringComparison.Ordinal))
                    return;
                target = value;
                NotifyPropertyChanged(nameof(Target));
            }
        }

        /// <summary>
        /// May be null, in which case RecipientsAsString returns null and both web link builders
        /// leave out the recipient part.
        /// </summary>
        private IEnumerable<string> recipients;
        /// <summary>
        /// Optional; every command reaches it through ?. so a null metric only skips recording the
        /// chosen provider.
        /// </summary>
        private MetricProperty<string> metric;

        /// <summary>
        /// Recomputed on each read from linkType; Init raises no change notification for it.
        /// </summary>
        public string ModalHeader
        {
            get
            {
                return GetModalHeader();
            }
        }

        private bool isOnEmailProviders;
        public bool IsOnEmailProviders
        {
            get => isOnEmailProviders;
            set 
            { 
                if (isOnEmailProviders == value) 
                    return;
                isOnEmailProviders = value;
                NotifyPropertyChanged(nameof(IsOnEmailProviders));
            }
        }

        #endregion

        #region Commands

        public ICommand SendWithOutlookCommand { get; }
        public ICommand SendWithGmailCommand { get; }
        public ICommand SendWithOwaCommand { get; }
        public ICommand DoNotSendCommand { get; }

        #endregion

        #region Constructor

        public EmailLinkViewModel(IDialogService dialogService)
        {
            _dialogService = dialogService;

            SendWithOutlookCommand = new DelegateCommand(SendWithOutlook, null);
            SendWithGmailCommand = new DelegateCommand(SendWithGmail, null);
            SendWithOwaCommand = new DelegateCommand(SendWithOwa, null);
            // Ignores the command argument and always closes the dialog after copying.
            DoNotSendCommand = new DelegateCommand(arg => DoNotSend(true), null);
        }

        #endregion

        #region Implementation

        public override Task OnNavigatedToAsync(object parameter)
        {
            // Any other parameter, null included, is ignored and the earlier state stays; the
            // method completes synchronously either way.
            if (!(parameter is EmailLinkModelParameters pars)) 
                return CompletedTask;

            Init(pars);
            return CompletedTask;
        }

        public void Init(EmailLinkModelParameters pars)
        {
            linkType = pars.LinkType;
            Url = pars.Url;
            Target = pars.Target;
            recipients = pars.Recipients;
            metric = pars.Metric;
        }

        private void SendWithOutlook(object commandParameter)
        {
            metric?.SetValue(MailProviders.DefaultApp.GetDescription());
            // Unlike the web paths, recipients are joined without URL encoding here, and subject
            // and body go to MailtoEmailAddress unescaped.
            MailtoEmailAddress(RecipientsAsString(false), GetSubject(), GetBody(), false, "https://vendor.example/contact");
            _dialogService?.CloseLastDialog(true);
        }

        /// <summary>
        /// Example: recipients "a%40x.com%3Bb%40y.com" (already encoded by the caller), subject "Hi
        /// there" and an empty body give
        /// ".../compose?to=a%40x.com%3Bb%40y.com&amp;subject=Hi%20there".
        /// </summary>
        private static string BuildOwaLink(string recipients, string body, string subject)
        {
            List<string> queryParam = new List<string>();
            // Recipients are added as given, with no escaping, because callers pass the
            // URL-encoded form from RecipientsAsString.
            if (!IsNullOrEmpty(recipients)) queryParam.Add("to=" + recipients);
            if (!IsNullOrEmpty(subject)) queryParam.Add("subject=" + EscapeDataString(subject));
            if (!IsNullOrEmpty(body)) queryParam.Add("body=" + EscapeDataString(body));

            // With no parameters the bare compose URL is returned, so no trailing '?' is left.
            if (queryParam.Count == 0)
            {
                return "https://outlook.office.com/mail/deeplink/compose";
            }
            
            return "https://outlook.office.com/mail/deeplink/compose?" + Join("&", queryParam.ToArray());
        }

        private void SendWithOwa(object commandParameter)
        {
            metric?.SetValue(MailProviders.OutlookWeb.GetDescription());

            var url = BuildOwaLink(RecipientsAsString(), GetBody(), GetSubject());
            
            ProcessStart(url);
            _dialogService?.CloseLastDialog(true);
        }

        private static string BuildGmailLink(string recipients, string body, string subject)
        {
            // Unlike BuildOwaLink, this uses WebUtility.UrlEncode, which turns spaces into '+'
            // rather than "%20".
            string toParam = IsNullOrEmpty(recipients) ? "" : "&to=" + recipients;
            string subParam = IsNullOrEmpty(subject) ? "" : "&su=" + UrlEncode(subject);
                
            // The body parameter is always present, even when empty. Example: body "See link" with
            // no subject or recipients gives "...&fs=1&body=See+link".
            return "https://mail.google.com/mail/?view=cm&tf=1&fs=1&body=" + UrlEncode(body) + subParam + toParam;
        }
        
        private void SendWithGmail(object commandParameter)
        {
            metric?.SetValue(MailProviders.Gmail.GetDescription());

            var url = BuildGmailLink(RecipientsAsString(), GetBody(), GetSubject());
                
            ProcessStart(url);
            _dialogService?.CloseLastDialog(true);
        }

        /// <summary>
        /// Public so callers can copy the link without closing; passing false keeps the dialog open
        /// after the toast.
        /// </summary>
        public  void DoNotSend(bool close)
        {
            metric?.SetValue(MailProviders.None.GetDescription());
            ClipboardSetText(Url);
            ToastManager.Instance.ShowToastNotification(Resources.LL_LinkCopiedHeader, MessageBoxIconTypes.Success);
            if (close)
            {
                _dialogService?.CloseLastDialog(true);
            }
        }

        private String RecipientsAsString(bool urlEncoded = true)
        {
            if (recipients == null)
            {
                return null;
            }

            string recipientsString = Join(";", recipients);
            return urlEncoded ? UrlEncode(recipientsString) : recipientsString;
        }

        private string GetModalHeader()
        {
            switch (linkType)
            {
                case LinkType.TresorLiveLink:
                case LinkType.FolderLiveLink:
                case LinkType.FileLiveLink:
                case LinkType.SignRequestLink:
                    return Resources.LL_SendInEmailHeader;
                // File request links are the only type with a different header resource.
                case LinkType.FileRequestLink:
                    return Resources.FRL_LinkCopiedHeader;
                default: throw new ArgumentOutOfRangeException(nameof(linkType));
            }
        }

        private string GetBody()
        {
            switch (linkType)
            {
                // Live-link templates take the target as argument 0 and the URL as argument 1.
                case LinkType.TresorLiveLink: return Smart.Format(Resources.LL_MailBody_Tresor, Target, Url);
                case LinkType.FolderLiveLink: return Smart.Format(Resources.LL_MailBody_Folder, Target, Url);
                case LinkType.FileLiveLink: return Smart.Format(Resources.LL_MailBody_File, Target, Url);
                // File request and sign request templates use named placeholders; the folder name
                // is wrapped in double quotes first, so "Docs" appears as "\"Docs\"".
                case LinkType.FileRequestLink: return Smart.Format(Resources.FRL_Email_Body, new { FolderName = @"""" + Target + @"""", LinkUrl = Url });
                case LinkType.SignRequestLink: return Smart.Format(Resources.SignRequest_EmailBody, new { SignRequestNumber = Target, SignRequestLink = Url });
                default: throw new ArgumentOutOfRangeException(nameof(linkType));
            }
        }

        private string GetSubject()
        {
            switch (linkType)
            {
                // Every subject template receives only Target, as argument 0.
                case LinkType.TresorLiveLink: return Smart.Format(Resources.LL_MailSubject_Tresor, Target);
                case LinkType.FolderLiveLink: return Smart.Format(Resources.LL_MailSubject_Folder, Target);
                case LinkType.FileLiveLink: return Smart.Format(Resources.LL_MailSubject_File, Target);
                case LinkType.FileRequestLink: return Smart.Format(Resources.FRL_Email_Subject, Target);
                case LinkType.SignRequestLink: return Smart.Format(Resources.SignRequest_EmailSubject, Target);
                default: throw new ArgumentOutOfRangeException(nameof(linkType));
            }
        }

        #endregion
    }
}
