/*
 * A view model for a dialog where the user either accepts a domain invitation or confirms an admin
 * account-recovery request, with IsUpdate choosing which. OnNavigatedToAsync copies a navigation
 * parameter into bindable properties. Each setter raises change notification for itself and for
 * every computed text property that reads it, so the bound localized text refreshes. Accept and
 * Decline run through commands, record the choice in IsAccepted and close the top dialog through
 * the dialog service. When a public key is present, Accept closes only if the typed admin email
 * matches AdminEmail regardless of case; otherwise it raises IsEmailMismatch.
 */
namespace WinGuiV5.ViewModel
{
    using System;
    using System.Threading.Tasks;
    using System.Windows.Input;

    using GalaSoft.MvvmLight;

    using SmartFormat;

    using WinGuiV5.Model.Commands;
    using WinGuiV5.Properties;
    using WinGuiV5.Services;
    using WinGuiV5.Utilities;

    public class BusinessInvitationViewModel : ViewModelBase
    {
        /// <summary>
        /// Used only to close the last dialog, with true from Accept and with false from Decline.
        /// </summary>
        private readonly IDialogService _dialogService;

        /// <summary>
        /// This is a plain field with no change notification. The DomainPolicyCommand lambda reads
        /// it when the command runs, so the command opens whatever URL the latest navigation
        /// stored, and null before any navigation.
        /// </summary>
        private string urlToSeePolicies;

        #region Command properties

        private ICommand domainPolicyCommand;

        /// <summary>
        /// The command setters skip notification when the same instance is assigned again, so
        /// bindings are not refreshed for no change.
        /// </summary>
        public ICommand DomainPolicyCommand
        {
            get
            {
                return domainPolicyCommand;
            }
            set
            {
                if (ReferenceEquals(domainPolicyCommand, value))
                {
                    return;
                }

                domainPolicyCommand = value;
                NotifyPropertyChanged("DomainPolicyCommand");
            }
        }

        private ICommand learnMoreCommand;

        public ICommand LearnMoreCommand
        {
            get
            {
                return learnMoreCommand;
            }
            set
            {
                if (ReferenceEquals(learnMoreCommand, value))
                {
                    return;
                }

                learnMoreCommand = value;
                NotifyPropertyChanged("LearnMoreCommand");
            }
        }

        private ICommand acceptCommand;

        public ICommand AcceptCommand
        {
            get
            {
                return acceptCommand;
            }
            set
            {
                if (ReferenceEquals(acceptCommand, value))
                {
                    return;
                }

                acceptCommand = value;
                NotifyPropertyChanged("AcceptCommand");
            }
        }

        private ICommand declineCommand;

        public ICommand DeclineCommand
        {
            get
            {
                return declineCommand;
            }
            set
            {
                if (ReferenceEquals(declineCommand, value))
                {
                    return;
                }

                declineCommand = value;
                NotifyPropertyChanged("DeclineCommand");
            }
        }

        #endregion

        #region Properties

        private string name;

        /// <summary>
        /// Name appears in BusinessInvitationText when IsUpdate is false and in the checkbox text
        /// when it is true. Both are notified because the mode can change independently.
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                if (name == value)
                {
                    return;
                }

                name = value;
                NotifyPropertyChanged("BusinessInvitationText");
                NotifyPropertyChanged("BusinessInvitationCheckBoxText");
                NotifyPropertyChanged("Name");
            }
        }

        private string email;

        public string Email
        {
            get
            {
                return email;
            }
            set
            {
                if (email == value)
                {
                    return;
                }

                email = value;
                NotifyPropertyChanged("BusinessInvitationText");
                NotifyPropertyChanged("BusinessInvitationCheckBoxText");
                NotifyPropertyChanged("Email");
            }
        }

        private string yourEmail;

        /// <summary>
        /// No computed property here reads YourEmail, so only its own notification is raised.
        /// </summary>
        public string YourEmail
        {
            get
            {
                return yourEmail;
            }
            set
            {
                if (yourEmail == value)
                {
                    return;
                }

                yourEmail = value;
                NotifyPropertyChanged("YourEmail");
            }
        }

        private string domainName;

        public string DomainName
        {
            get
            {
                return domainName;
            }
            set
            {
                if (domainName == value)
                {
                    return;
                }

                domainName = value;
                NotifyPropertyChanged("BusinessInvitationText");
                NotifyPropertyChanged("BusinessInvitationCheckBoxText");
                NotifyPropertyChanged("DomainName");
            }
        }

        private string publicKey;

        /// <summary>
        /// Only its own notification is raised, because no computed text property reads the key.
        /// </summary>
        public string PublicKey
        {
            get
            {
                return publicKey;
            }
            set
            {
                if (publicKey == value)
                {
                    return;
                }

                publicKey = value;
                NotifyPropertyChanged("PublicKey");
            }
        }

        /// <summary>
        /// Defaults to true. Until navigation sets it, Accept demands a matching admin email and
        /// PublicKeyReveal shows a toggle label.
        /// </summary>
        private bool hasPublicKey = true;

        public bool HasPublicKey
        {
            get
            {
                return hasPublicKey;
            }
            set
            {
                if (hasPublicKey == value)
                {
                    return;
                }

                hasPublicKey = value;
                // PublicKeyReveal branches on this flag, so it must refresh with it.
                NotifyPropertyChanged("PublicKeyReveal");
                NotifyPropertyChanged("HasPublicKey");
            }
        }

        private string adminEmail;

        /// <summary>
        /// AdminEmail feeds BusinessInvitationText in update mode and ConfirmAccountText in both
        /// modes. It does not affect the checkbox text, so that property is not notified.
        /// </summary>
        public string AdminEmail
        {
            get
            {
                return adminEmail;
            }
            set
            {
                if (adminEmail == value)
                {
                    return;
                }

                adminEmail = value;
                NotifyPropertyChanged("BusinessInvitationText");
                NotifyPropertyChanged("ConfirmAccountText");
                NotifyPropertyChanged("AdminEmail");
            }
        }

        // For Business admin recovery
        private bool isUpdate = true;

        /// <summary>
        /// True selects recovery wording and false selects domain-invitation wording. Flipping it
        /// notifies every computed property that branches on it. PublicKeyReveal does not depend on
        /// it.
        /// </summary>
        public bool IsUpdate
        {
            get
            {
                return isUpdate;
            }
            set
            {
                if (isUpdate == value)
                {
                    return;
                }

                isUpdate = value;
                NotifyPropertyChanged("BusinessInvitationText");
                NotifyPropertyChanged("BusinessInvitationCheckBoxText");
                NotifyPropertyChanged("BusinessInvitationHeader");
                NotifyPropertyChanged("ConfirmAccountText");
                NotifyPropertyChanged("ToolTipText");
                NotifyPropertyChanged("AcceptButtonText");
                NotifyPropertyChanged("CancelButtonText");
                NotifyPropertyChanged("IsUpdate");
            }
        }

        private bool isPersonalWarningVisible;

        /// <summary>
        /// Computed once in OnNavigatedToAsync from IsUpdate and the SSO flag. It is not recomputed
        /// if IsUpdate changes later.
        /// </summary>
        public bool IsPersonalWarningVisible
        {
            get
            {
                return isPersonalWarningVisible;
            }
            set
            {
                if (isPersonalWarningVisible == value)
                {
                    return;
                }

                isPersonalWarningVisible = value;
                NotifyPropertyChanged("IsPersonalWarningVisible");
            }
        }

        private bool isEmailMismatch;

        /// <summary>
        /// In this class only Accept sets it, and only to true, when the typed admin email differs
        /// from AdminEmail.
        /// </summary>
        public bool IsEmailMismatch
        {
            get
            {
                return isEmailMismatch;
            }
            set
            {
                if (isEmailMismatch == value)
                {
                    return;
                }

                isEmailMismatch = value;
                NotifyPropertyChanged("IsEmailMismatch");
            }
        }

        private string adminEmailEntered;

        /// <summary>
        /// The user's typed copy of the admin email. OnNavigatedToAsync resets it to empty, so
        /// Accept compares against blank text until the user types.
        /// </summary>
        public string AdminEmailEntered
        {
            get
            {
                return adminEmailEntered;
            }
            set
            {
                if (adminEmailEntered == value)
                {
                    return;
                }

                adminEmailEntered = value;
                NotifyPropertyChanged("AdminEmailEntered");
            }
        }

        #region Localized values

        public string BusinessInvitationText
        {
            get
            {
                // With IsUpdate true, only AdminEmail is passed to the recovery description. With
                // false, Name, Email and DomainName are passed in that order to the invitation
                // format.
                return IsUpdate
                    ? Smart.Format(Resources.BusinessInvitation_AcceptRecoveryDescription, AdminEmail)
                    : Smart.Format(Resources.BusinessInvitation_AcceptDomainInvitation, Name, Email, DomainName);
            }
        }

        private bool isPublicKeyShown;

        public bool IsPublicKeyShown
        {
            get
            {
                return isPublicKeyShown;
            }
            set
            {
                if (isPublicKeyShown == value)
                {
                    return;
                }

                isPublicKeyShown = value;
                NotifyPropertyChanged("PublicKeyReveal");
                NotifyPropertyChanged("IsPublicKeyShown");
            }
        }

        public string PublicKeyReveal
        {
            get
            {
                // Nested choice: with HasPublicKey false the result is an empty string whatever
                // IsPublicKeyShown is. With true and shown it gives the hide label, and with true
                // and not shown the show label.
                return HasPublicKey
                    ? IsPublicKeyShown
                        ? Resources.BusinessInvitation_HidePublicKey
                        : Resources.BusinessInvitation_ShowPublicKey
                    : "";
            }
        }

        public string BusinessInvitationCheckBoxText
        {
            get
            {
                // The argument sets differ by mode: Name and Email for recovery, and DomainName
                // alone for an invitation.
                return IsUpdate
                    ? Smart.Format(Resources.BusinessInvitation_AcceptRecoveryConfirm, Name, Email)
                    : Smart.Format(Resources.BusinessInvitation_AcceptDomainInvitationConfirm, DomainName);
            }
        }

        public string BusinessInvitationHeader
        {
            get
            {
                return IsUpdate
                    ? Resources.BusinessInvitation_AcceptRecoveryHeader
                    : Resources.BusinessInvitation_DomainInvitationHeader;
            }
        }

        public string ConfirmAccountText
        {
            get
            {
                // Both branches format only AdminEmail; just the resource template differs between
                // update and non-update mode.
                return IsUpdate
                    ? Smart.Format(Resources.BusinessInvitation_AcceptRecoveryUpdateConfirmationTask, AdminEmail)
                    : Smart.Format(Resources.BusinessInvitation_AcceptRecoveryConfirmationTask, AdminEmail);
            }
        }

        public string ToolTipText
        {
            get
            {
                return IsUpdate
                    ? Resources.BusinessInvitation_UpdatePublicKeyTooltip
                    : Resources.BusinessInvitation_PublicKeyTooltip;
            }
        }

        public string AcceptButtonText
        {
            get
            {
                return IsUpdate
                    ? Resources.MessageBox_Accept
                    : Resources.BusinessInvitation_Join;
            }
        }

        public string CancelButtonText
        {
            get
            {
                // In update mode the cancel button carries the logout label; otherwise it carries
                // the reject label.
                return IsUpdate
                    ? Resources.Settings_LogoutButton
                    : Resources.BusinessInvitation_Reject;
            }
        }

        #endregion

        private bool? isAccepted;

        /// <summary>
        /// Stays null until Accept or Decline runs. The nullable type keeps "not yet answered"
        /// apart from true and false.
        /// </summary>
        public bool? IsAccepted
        {
            get
            {
                return isAccepted;
            }
            set
            {
                if (isAccepted == value)
                {
                    return;
                }

                isAccepted = value;
                NotifyPropertyChanged("IsAccepted");
            }
        }

        #endregion

        public BusinessInvitationViewModel(IDialogService dialogService)
        {
            _dialogService = dialogService;

            // The lambda reads urlToSeePolicies at execution time, not at construction, so it sees
            // the value OnNavigatedToAsync stored later.
            DomainPolicyCommand = new DelegateCommand(
                a => CommonUtils.NavigateToWebsite(urlToSeePolicies, UTMsource.App));

            // Opens a fixed user-guide page and tags the visit with the App UTM source.
            LearnMoreCommand = new DelegateCommand(
                a => CommonUtils.NavigateToWebsite("https://docs.example/r/business-user-guide", UTMsource.App));

            LearnMoreCommand = new DelegateCommand(
                a => CommonUtils.NavigateToWebsite("https://docs.example/r/business-user-guide", UTMsource.App));

            // Both commands ignore their command parameter and delegate to the private handlers
            // below.
            AcceptCommand = new DelegateCommand(arg => Accept());

            DeclineCommand = new DelegateCommand(arg => Decline());
        }

        /// <summary>
        /// A null parameter or one of any other type fails the pattern match, and the current state
        /// is kept. Work is synchronous, so an already completed task is returned on both paths.
        /// </summary>
        public override Task OnNavigatedToAsync(object parameter)
        {
            if (!(parameter is BusinessInvitationViewModelNavigationParameter csm))
            {
                return CompletedTask;
            }

            // Each assignment goes through a setter, so changed values raise notifications and the
            // dependent text refreshes as the fields fill in.
            Name = csm.DomainInviter.GetName();
            Email = csm.DomainInviter.Email;
            DomainName = csm.DomainName;
            urlToSeePolicies = csm.UrlToSeePols;
            YourEmail = csm.YourEmail;
            AdminEmail = csm.AdminEmail;
            HasPublicKey = csm.HasPublicKey;
            IsUpdate = csm.IsUpdate; // Used for business admin recovery
            PublicKey = csm.PublicKey;
            // The warning appears only for a domain invitation that is not an SSO registration.
            // For example, IsUpdate false and IsSsoRegistration false give true, and IsUpdate true
            // gives false in every case.
            IsPersonalWarningVisible = !IsUpdate && !csm.IsSsoRegistration;
            // Clearing the typed email stops text left from an earlier showing from satisfying the
            // check in Accept.
            AdminEmailEntered = string.Empty;

            return CompletedTask;
        }

        private void Accept()
        {
            var okToAccept = true;
            // The typed admin email is checked only when a public key is present. Without a key,
            // okToAccept stays true and the dialog closes at once.
            if (HasPublicKey)
            {
                // Both strings are lowercased before comparing, so "AbC" typed against "abc"
                // counts as a match and takes the else branch.
                if (!AdminEmail.ToLower().Equals(AdminEmailEntered.ToLower()))
                {
                    UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Domain_EmailIncorrect, false);
                    IsEmailMismatch = true;
                    okToAccept = false;
                }
                else
                {
                    UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Domain_EmailCorrect, false);
                }
            }

            IsAccepted = true;
            // The dialog stays open on a mismatch, so the user can correct the typed email while
            // IsEmailMismatch drives the error display.
            if (okToAccept)
            {
                _dialogService.CloseLastDialog(true);
            }
        }

        /// <summary>
        /// Declining needs no email check. The dialog is closed with false so the caller can tell
        /// it apart from an accept.
        /// </summary>
        private void Decline()
        {
            IsAccepted = false;
            _dialogService.CloseLastDialog(false);
        }
    }
}
