/*
 * Drives the dialog that shows an invitation link for emails that were not invited directly. From
 * it the user can copy the invitation, send it through Gmail or the default mail app, or send it
 * later. Two flags hold the state: IsClosableWithoutConfirmation starts true unless the dialog
 * came from an invite, and any send action sets it. Closing while it is false switches to the
 * confirmation state instead of leaving. When the user navigates away, the link's database id is
 * looked up and the invitation-link metrics are sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight.Ioc;
using SmartFormat;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model;
using WinGuiV5.Model.Commands;
using WinGuiV5.Model.ShareModels;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;

namespace WinGuiV5.ViewModel.Share.Refactor
{

    public class ShareInvitationLinkViewModel : ClosableViewModel
    {
        private readonly IShareHost _host;
        private bool _isConfirmation;
        private bool _isClosableWithoutConfirmation;

        /// <summary>
        /// The close button and the header text are derived from this value, so both are notified
        /// whenever it changes.
        /// </summary>
        public bool IsConfirmation
        {
            get => _isConfirmation;
            set
            {
                if (_isConfirmation == value)
                    return;
                _isConfirmation = value;
                NotifyPropertyChanged(nameof(IsCloseVisible));
                NotifyPropertyChanged(nameof(InvitationHeaderText));
                NotifyPropertyChanged(nameof(IsConfirmation));
            }
        }

        private bool IsClosableWithoutConfirmation
        {
            get => _isClosableWithoutConfirmation;
            set
            {
                if (_isClosableWithoutConfirmation == value)
                    return;
                _isClosableWithoutConfirmation = value;
                NotifyPropertyChanged(nameof(IsClosableWithoutConfirmation));
            }
        }

        /// <summary>
        /// The list is shown only for two or more addresses. With one address it is hidden and the
        /// header names that address instead.
        /// </summary>
        public bool IsEmailListVisible => Param.NotInvitedEmails.Count > 1;

        public ICommand CommandCopyInvitation { get; }
        public ICommand CommandSendInvitationInGmail { get;}
        public ICommand CommandSendInvitationInOutlookApp { get; }
        public ICommand CommandBackToInvitation { get;  }
        public ICommand CommandSendLater { get; }
        public Types.ParamShareInvitationLinkViewModel Param { get; }

        public override bool IsCloseVisible => !IsConfirmation;
        /// <summary>
        /// Returns null when there are no addresses.
        /// </summary>
        public string DomainInvitedEmail => Param.NotInvitedEmails.FirstOrDefault();
        private TresorId TresorId => Param.TresorId;
        /// <summary>
        /// A new model is built from Param on every read, so each send or copy action works with
        /// current parameter values.
        /// </summary>
        public EmailModel EmailModel => new EmailModel(Param.NotInvitedEmails.ToList(), Param.Link, Param.OptionalShareMessage, Param.TresorName, EmailableLinkType.InvitationLink, Param.IsDomainInvitationSucceed);

        public string InvitationLinkDescription
        {
            get
            {
                // Zero or one address uses the single-recipient text, with a variant for a
                // successful domain invitation.
                if (!Param.NotInvitedEmails.HasMoreThanOneElement())
                    return Param.IsDomainInvitationSucceed ? Resources.InvitationLink_Single_WithDomain_Description : Resources.InvitationLink_Single_Description;
                return Resources.InvitationLink_Multiple_Description;
            }
        }

        public string InvitationHeaderText
        {
            get
            {
                if (IsConfirmation)
                    return Resources.InvitationLink_NotSent_Header;

                if (!Param.NotInvitedEmails.HasMoreThanOneElement())
                    return Resources.InvitationLink_Single_Header.FormatSmart(Param.NotInvitedEmails.FirstOrDefault());
                return Resources.InvitationLink_Multiple_Header;
            }
        }

        public ShareInvitationLinkViewModel(IShareHost host, Types.ParamShareInvitationLinkViewModel param)
        {
            _host = host;
            Param = param;
            // Dialogs opened outside the invite flow may be closed right away, while the invite
            // flow has to confirm first.
            IsClosableWithoutConfirmation = !param.IsFromInvite;

            CommandCopyInvitation = new DelegateCommand(CopyInvitationAction);
            CommandSendInvitationInGmail = new DelegateCommand(SendInvitationInGmailAction);
            CommandSendInvitationInOutlookApp = new DelegateCommand(SendInvitationInOutlookAppAction);
            CommandSendLater = new DelegateCommand(SendLaterAction);
            CommandBackToInvitation = new DelegateCommand(BackToInvitationAction);
            CloseCommand = new DelegateCommand(CloseAction);
        }

        /// <summary>
        /// When closing is allowed, the host is sent back to sharing the tresor root with an
        /// Unknown metrics source. Otherwise the confirmation state is shown and that it was shown
        /// is recorded in the session metrics.
        /// </summary>
        private void CloseAction(object a = null)
        {
            if (IsClosableWithoutConfirmation)
            {
                _host.ShareFolder(new Params.ShareFolderParameter(TresorId, "", MetricsSource.Unknown));
            }
            else
            {
                IsConfirmation = true;
                UserSessionLogger.Helper.UpdateProperty(
                    MetricsFlow.InvitationLinkFlow,
                    "not_sent_warning_shown",
                    true);
            }
        }

        private void CopyInvitationAction(object a)
        {
            // Once the invitation has been handed off in any way, closing no longer asks for
            // confirmation.
            IsClosableWithoutConfirmation = true;
            CommonUtils.ClipboardSetText(EmailModel.InvitationLinkText);
            ToastManager.Instance.ShowToastNotification("Invitation copied to clipboard", MessageBoxIconTypes.Success);
            UserSessionLogger.Helper.UpdateProperty(
                MetricsFlow.InvitationLinkFlow,
                "sent_via",
                "invitation_copied");
        }
        private void SendInvitationInOutlookAppAction(object a)
        {
            IsClosableWithoutConfirmation = true;
            EmailModel.SendInOutlookApp();
            UserSessionLogger.Helper.UpdateProperty(
                MetricsFlow.InvitationLinkFlow,
                "sent_via",
                "default_app");
        }

        private void SendInvitationInGmailAction(object a)
        {
            IsClosableWithoutConfirmation = true;
            EmailModel.SendInGmail();
            UserSessionLogger.Helper.UpdateProperty(
                MetricsFlow.InvitationLinkFlow,
                "sent_via",
                "gmail");
        }

        private void SendLaterAction(object a)
        {
            // The flag is set before CloseAction, so the close takes the leave branch rather than
            // showing the confirmation again.
            IsClosableWithoutConfirmation = true;
            CloseAction();
        }

        private void BackToInvitationAction(object a)
        {
            // The closable flag is left unchanged, so if nothing has been sent, closing again
            // shows the confirmation again.
            IsConfirmation = false;
        }

        /// <summary>
        /// Runs on the thread pool. The link id, looked up through the first not-invited email, is
        /// stored as a metrics property before the InvitationLinkCreated metrics are sent.
        /// </summary>
        public override async Task OnNavigatedFromAsync(object parameter)
        {
            await Task.Run(async () =>
            {
                var id = await GetLinkDatabaseIdAsync(Param.NotInvitedEmails.First());
                UserSessionLogger.Helper.UpdateProperty(
                    MetricsFlow.InvitationLinkFlow,
                    "link_id",
                    id);
                UserSessionLogger.Helper.SendMetrics(
                    MetricsFlow.InvitationLinkFlow,
                    ExtendedMetricsType.InvitationLinkCreated,
                    true);
            });
        }

        /// <summary>
        /// Finds the tresor member whose email matches case-insensitively (for example "Alma@x"
        /// matches "alma@x") and returns its invitation link database id. If the lookup fails or no
        /// member matches, First throws, the error is logged and an empty string is returned.
        /// </summary>
        private async Task<string> GetLinkDatabaseIdAsync(string email)
        {
            try
            {
                var states = await SimpleIoc.Default.GetInstance<ICoreService>().Core.GetTresorMemberStatesAsync(TresorId);
                var state = states.First(x => x.Proto.Email().Equals(email, StringComparison.OrdinalIgnoreCase));
                return state.Proto.InvitationLinkDatabaseId;
            }
            catch (Exception e)
            {
                await App.Current.Logger.LogErrorAsync("Failed to get invitation link database ID", e);
                return string.Empty;
            }
        }

        public static class Types
        {
            /// <summary>
            /// Immutable input for the view model, covering the recipients, the link, the tresor
            /// and whether the dialog came from an invite.
            /// </summary>
            public class ParamShareInvitationLinkViewModel
            {
                public ICollection<string> NotInvitedEmails { get; }
                public bool IsDomainInvitation { get; }
                public bool IsDomainInvitationSucceed { get; }
                public string Link { get;  }
                public string TresorName { get;  }
                public TresorId TresorId { get; }
                public string OptionalShareMessage { get; }
                public bool IsFromInvite { get; }
                public ParamShareInvitationLinkViewModel(ICollection<string> notInvitedEmails, bool isDomainInvitation, bool isDomainInvitationSucceed, string link, TresorId tresorId, string tresorName, bool isFromInvite, string optionalShareMessage = "")
                {
                    NotInvitedEmails = notInvitedEmails;
                    IsDomainInvitation = isDomainInvitation;
                    IsDomainInvitationSucceed = isDomainInvitationSucceed;
                    Link = link;
                    TresorName = tresorName;
                    IsFromInvite = isFromInvite;
                    TresorId = tresorId;
                    OptionalShareMessage = optionalShareMessage;
                }
            }
        }
    }

    class ShareInvitationLinkViewModelDesignTime : ShareInvitationLinkViewModel
    {
        /// <summary>
        /// Uses two addresses, so the multiple-recipient header, the description and the email list
        /// appear. IsFromInvite is false, so closing does not ask for confirmation.
        /// </summary>
        public ShareInvitationLinkViewModelDesignTime() : base(null, new Types.ParamShareInvitationLinkViewModel(new List<string> {"alma@fruit.example", "korte@fruit.example" }, true, false, "", default, "Penguin tresor", false, "Share message"))
        {
        }
    }
}
