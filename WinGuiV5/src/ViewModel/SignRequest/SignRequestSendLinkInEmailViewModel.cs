/*
 * Shows the choices for sending a sign-request link. The link can be copied to the clipboard or
 * sent by email through one of three mail options. The constructor reads the URL, file name and
 * allowed recipients from the link state. It sets up one EmailLinkViewModel that all three mail
 * choices share, leaving the user's own address out of the recipients. Every action ends by
 * calling host.Cancel, which closes the flow once the link has been copied or handed to a mail
 * client. The nested Factory holds the host and core service, so callers only supply the link
 * state.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Google.Protobuf.Collections;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.MarkupExtensions;
using WinGuiV5.Model;
using WinGuiV5.Model.Commands;
using WinGuiV5.Model.EmailLink;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel.EmailLink;
using WinGuiV5.ViewModel.Share;

namespace WinGuiV5.ViewModel.SignRequest
{
    public class SignRequestSendLinkInEmailViewModel : ViewModelBase
    {
        private string _linkUrl;
        /// <summary>
        /// Filled once in the constructor, in the order default mail, Outlook Web App, Gmail.
        /// </summary>
        public ObservableCollection<SendMethodListItemViewModel> LinkSendMethods { get; }

        public string LinkUrl
        {
            get => _linkUrl;
            set
            {
                if (string.Equals(_linkUrl, value, StringComparison.Ordinal))
                {
                    return;
                }

                _linkUrl = value;
                NotifyPropertyChanged();
            }
        }

        public ICommand CopyCommand { get; }

        public SignRequestSendLinkInEmailViewModel(ISignRequestCreateHost host, ICoreService coreService, ProtoWrapper<LiveLinkState> linkState)
        {
            // Copies the current LinkUrl when the command runs, shows a success toast, then closes
            // the host.
            CopyCommand = new DelegateCommand(_ =>
            {
                CommonUtils.ClipboardSetText(LinkUrl);
                ToastManager.Instance.ShowToastNotification(Resources.ELC_Finished, MessageBoxIconTypes.Success);
                host.Cancel();
            });

            LinkUrl = linkState.Proto.Url;

            // The user's own email, used below to keep them out of the recipient list.
            var myEmail = coreService.Cache.UserspaceState.Email;
            RepeatedField<string> recipients = linkState.Proto.EmailWhitelist.EmailOrDomain;
            var emailViewModel = new EmailLinkViewModel(null);
            emailViewModel.Init(new EmailLinkModelParameters
            {
                LinkType = EmailLinkViewModel.LinkType.SignRequestLink,
                Url = linkState.Proto.Url,
                Target = linkState.Proto.FileName,
                Recipients = recipients.Where(email => !email.EqualsInvariantCultureIgnoreCase(myEmail))
            });

            // Each choice runs the matching send command on the shared email view model, then
            // closes the host. The images are loaded through MultiDpiExtension from paths relative
            // to the images folder.
            LinkSendMethods = new ObservableCollection<SendMethodListItemViewModel>
            {
                new SendMethodListItemViewModel
                (
                    Resources.LL_Mail_Default, 
                    new MultiDpiExtension("../Images/share/default.png").MyProvideValue(),
                    new DelegateCommand(_ =>
                    {
                        emailViewModel.SendWithOutlookCommand.Execute(null);
                        host.Cancel();
                    })
                ),
                new SendMethodListItemViewModel
                (
                    Resources.LL_Mail_OutlookWebApp, 
                    new MultiDpiExtension("../Images/share/oow.png").MyProvideValue(),
                    new DelegateCommand(_ =>
                    {
                        emailViewModel.SendWithOwaCommand.Execute(null);
                        host.Cancel();
                    })
                ),
                new SendMethodListItemViewModel
                (
                    Resources.LL_Mail_Gmail, 
                    new MultiDpiExtension("../Images/share/gmail.png").MyProvideValue(),
                    new DelegateCommand(_ =>
                    {
                        emailViewModel.SendWithGmailCommand.Execute(null);
                        host.Cancel();
                    })
                ),
            };
        }

        /// <summary>
        /// Keeps the host and core service so that one view model can be built for each link state.
        /// </summary>
        public class Factory
        {
            private readonly ISignRequestCreateHost _host;
            private readonly ICoreService _coreService;

            public Factory(ISignRequestCreateHost host, ICoreService coreService)
            {
                _host = host;
                _coreService = coreService;
            }

            public SignRequestSendLinkInEmailViewModel Create(ProtoWrapper<LiveLinkState> linkState)
            {
                return new SignRequestSendLinkInEmailViewModel(_host, _coreService, linkState);
            }
        }
    }
}
