/*
 * Builds the texts and flags for a dialog about a failed encrypted-link operation. Both
 * parameterized constructors end in Initialize, which picks the header, body text and the OK and
 * Close button labels from the error category and, for two categories, from the error code. Every
 * property setter raises a change notification only when the stored value actually differs, so a
 * bound view refreshes once per real change. Initialize creates the upgrade command for every
 * handled category, while the parameterless constructor fills in fixed file-size texts and leaves
 * the command unset.
 */
using System;
using System.Linq;
using System.Windows.Input;

using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.Utilities;

using Error = Zenlavo.AsyncApi.Messages.Error;
using UserspaceState = Zenlavo.AsyncApi.Messages.UserspaceState;

namespace WinGuiV5.ViewModel
{
    public class EncryptedErrorMessageViewModel : ViewModelBase
    {
        /// <summary>
        /// Backing fields for the notifying properties below; within this class they are written
        /// only through those setters, so every change goes through the equality check and
        /// notification.
        /// </summary>
        private bool isError;
        private bool isWarning;
        private string errorHeader;
        private string errorText;
        private string closeText;
        private string okText;
        private bool isUpgradableOkay;
        private ICommand upgradeCommand;

        // Methods
        #region Constructors

        /// <summary>
        /// This method sohuld not be used, use parametered constructor instead.
        /// </summary>
        [Obsolete("This method sohuld not be used, use parametered constructor instead.")]
        public EncryptedErrorMessageViewModel()
        {
            // Shows the file-size error with a fixed "100 MB" limit; unlike Initialize it does not
            // touch IsUpgradableOkay or UpgradeCommand, so they keep their defaults, false and
            // null.
            this.IsError = true;
            this.IsWarning = false;
            this.ErrorHeader = Resources.EncryptedLinkErrorMessage_BigFile;
            this.ErrorText   = Resources.EncryptedLinkErrorMessage_BigFileDesc + " " + "100 MB";
            this.OkText      = Resources.MessageBox_Close;
            this.CloseText   = string.Empty;
        }

        /// <summary>
        /// USERSPACE based constructor.
        /// </summary>
        public EncryptedErrorMessageViewModel(EncryptedErrorType type, Error error, UserspaceState userspaceState)
            : this(type, CommonUtils.FormatBytes(userspaceState.MaximumLiveLinkFileSize, "MB", true, true, false), userspaceState.SubscriptionType == UserspaceState.Types.SubscriptionType.Business, error)
        {
        }

        /// <summary>
        /// SERVICE based constructor.
        /// </summary>
        public EncryptedErrorMessageViewModel(EncryptedErrorType type, string fileSizeLimit, bool isBusiness, Error error)
        {
            // The userspace constructor chains here after formatting MaximumLiveLinkFileSize with
            // CommonUtils.FormatBytes and deriving isBusiness from a Business subscription type.
            this.Initialize(type, fileSizeLimit, isBusiness, error);
        }

        /// <summary>
        /// Fills all display properties for one EncryptedErrorType; fileSizeLimit is read only by
        /// the file-size and early-check too-large texts, and isBusiness only by the monthly-limit
        /// branch.
        /// </summary>
        private void Initialize(EncryptedErrorType type, string fileSizeLimit, bool isBusiness, Error error)
        {
            // Reset first, so only the non-business monthly-limit branch leaves the upgrade option
            // enabled.
            this.IsUpgradableOkay = false;
            
            // Every handled case assigns IsError, IsWarning, ErrorHeader, ErrorText, OkText and
            // CloseText, directly or in its inner switch.
            switch (type)
            {
                case EncryptedErrorType.FileSize:
                    this.IsError     = true;
                    this.IsWarning   = false;
                    this.ErrorHeader = Resources.EncryptedLinkErrorMessage_BigFile;
                    // The limit is appended after a single space; for a limit of "100 MB" the text
                    // becomes the description, a space, then "100 MB".
                    this.ErrorText   = Resources.EncryptedLinkErrorMessage_BigFileDesc + " " + fileSizeLimit;
                    this.OkText      = Resources.MessageBox_Close;
                    this.CloseText   = string.Empty;
                    break;
                case EncryptedErrorType.MonthlyLimit:
                    this.IsError     = true;
                    this.IsWarning   = false;
                    this.ErrorHeader = Resources.EncryptedLinkErrorMessage_Limit;
                    this.ErrorText   = Resources.EncryptedLinkErrorMessage_LimitDesc;
                    // Non-business users get an upgrade label on the OK button plus a separate
                    // Close label, while business users get only Close with an empty CloseText.
                    if (!isBusiness)
                    {
                        this.IsUpgradableOkay = true;
                        this.OkText           = Resources.EncryptedLinkErrorMessage_LimitUpgrade;
                        this.CloseText        = Resources.MessageBox_Close;
                    }
                    else
                    {
                        this.OkText      = Resources.MessageBox_Close;
                        this.CloseText   = string.Empty;
                    }

                    break;
                case EncryptedErrorType.PolicyConflict:
                    this.IsError     = true;
                    this.IsWarning   = false;
                    this.ErrorHeader = Resources.EncryptedLinkErrorMessage_Policy;
                    this.ErrorText   = Resources.EncryptedLinkErrorMessage_PolicyDesc;
                    this.OkText      = Resources.MessageBox_Close;
                    this.CloseText   = string.Empty;
                    break;
                case EncryptedErrorType.UploadFailed:
                    // The only category shown as a warning rather than an error.
                    this.IsError     = false;
                    this.IsWarning   = true;
                    this.ErrorHeader = Resources.EncryptedLinkErrorMessage_UploadFailed;
                    // The error argument must be non-null here, since its Code selects the body
                    // text; the three categories above never read it.
                    switch (error.Code)
                    {
                        case Error.Types.ErrorCode.InputTooLarge:
                            this.ErrorText = Resources.EncryptedLinkErrorMessage_UploadFailedBig;
                            break;
                        case Error.Types.ErrorCode.NetworkError:
                            this.ErrorText = Resources.EncryptedLinkErrorMessage_UploadFailedNet;
                            break;
                        default:
                            this.ErrorText = Resources.EncryptedLinkErrorMessage_UploadFailedUnknown;
                            break;
                    }
                    // The labels are the same whatever the code: TryAgain on OK and a Close label.
                    this.OkText    = Resources.MessageBox_TryAgain;
                    this.CloseText = Resources.MessageBox_Close;
                    break;
                case EncryptedErrorType.EarlyCheckError:
                    this.IsError     = true;
                    this.IsWarning   = false;
                    this.ErrorHeader = Resources.EncryptedLinkErrorMessage_EarlyCheck_Header;
                    switch (error.Code)
                    {
                        case Error.Types.ErrorCode.InputTooLarge:
                            this.ErrorHeader = Resources.EncryptedLinkErrorMessage_EarlyCheck_TooBig;
                            this.ErrorText   = Resources.EncryptedLinkErrorMessage_EarlyCheck_TooBigDesc + " " + fileSizeLimit;
                            this.OkText      = Resources.MessageBox_Close;
                            this.CloseText   = string.Empty;
                            break;
                        case Error.Types.ErrorCode.InvalidPolicy:
                            // Matching is case-insensitive because the message is lowercased
                            // first, so "TresorCreation failed" takes the first branch; this
                            // requires error.Cause and its Message to be non-null.
                            if (error.Cause.Message.ToLower().Contains("tresorcreation"))
                            {
                                this.ErrorHeader = Resources.EncryptedLinkErrorMessage_TresorLimit;
                                this.ErrorText = Resources.EncryptedLinkErrorMessage_TresorLimitDesc;
                                this.OkText = Resources.MessageBox_Close;
                                this.CloseText = string.Empty;
                            }
                            else
                            {
                                this.ErrorHeader = Resources.EncryptedLinkErrorMessage_Policy;
                                this.ErrorText = Resources.EncryptedLinkErrorMessage_PolicyDesc;
                                this.OkText = Resources.MessageBox_Close;
                                this.CloseText = string.Empty;
                            }
                            break;
                        // Both codes share one text and offer TryAgain together with Close.
                        case Error.Types.ErrorCode.InternalError:
                        case Error.Types.ErrorCode.NetworkError:
                            this.ErrorHeader = Resources.EncryptedLinkErrorMessage_EarlyCheck_Unknown;
                            this.ErrorText   = Resources.EncryptedLinkErrorMessage_EarlyCheck_UnknownDesc;
                            this.OkText      = Resources.MessageBox_TryAgain;
                            this.CloseText   = Resources.MessageBox_Close;
                            break;
                        default:
                            // Any other code falls back to a generic message with a single Close
                            // label.
                            this.ErrorHeader = Resources.EncryptedLinkErrorMessage_EarlyCheck_UltraUnknown;
                            this.ErrorText   = Resources.EncryptedLinkErrorMessage_EarlyCheck_UltraUnknownDesc;
                            this.OkText      = Resources.MessageBox_Close;
                            this.CloseText   = string.Empty;
                            break;
                    }
                    break;
                default:
                    // Types outside the five handled cases make the constructor throw, naming the
                    // "type" parameter, before UpgradeCommand is assigned.
                    throw new ArgumentOutOfRangeException("type", "Unknown EncryptedErrorType!");
            }

            // Created for every handled type, even when IsUpgradableOkay is false; the command
            // argument is ignored, and running it awaits NavigateToUpgradeSiteAsync with the
            // SharedFileLimit metric.
            this.UpgradeCommand = new AsyncDelegateCommand( async (arg) => await App.Current.Global.NavigateToUpgradeSiteAsync(UpgradeMetricsType.UpgradeMetrics_SharedFileLimit));
        }
        #endregion

        // Properties
        public bool IsError
        {
            get { return this.isError; }
            set
            {
                // Assigning the current value returns early, so no notification is raised.
                if (this.isError == value) return;
                this.isError = value;
                NotifyPropertyChanged("IsError");
            }
        }

        public bool IsWarning
        {
            get { return this.isWarning; }
            set
            {
                // Same early return as IsError, so the repeated IsWarning = false assignments in
                // Initialize notify nothing after the first change.
                if (this.isWarning == value) return;
                this.isWarning = value;
                NotifyPropertyChanged("IsWarning");
            }
        }

        public string ErrorHeader
        {
            get { return this.errorHeader; }
            set
            {
                // Ordinal comparison: strings differing only in case count as different, and two
                // nulls count as equal.
                if (string.Equals(this.errorHeader, value, StringComparison.Ordinal)) return;
                this.errorHeader = value;
                NotifyPropertyChanged("ErrorHeader");
            }
        }

        public string ErrorText
        {
            get { return this.errorText; }
            set
            {
                // On first assignment the field is null, so any non-null text notifies.
                if (string.Equals(this.errorText, value, StringComparison.Ordinal)) return;
                this.errorText = value;
                NotifyPropertyChanged("ErrorText");
            }
        }

        public string CloseText
        {
            get { return this.closeText; }
            set
            {
                // An assigned empty string differs from the initial null, so the first empty
                // CloseText still notifies.
                if (string.Equals(this.closeText, value, StringComparison.Ordinal)) return;
                this.closeText = value;
                NotifyPropertyChanged("CloseText");
            }
        }

        public string OkText
        {
            get { return this.okText; }
            set
            {
                // Same ordinal rule; OkText is set by every branch of Initialize and by the
                // parameterless constructor.
                if (string.Equals(this.okText, value, StringComparison.Ordinal)) return;
                this.okText = value;
                NotifyPropertyChanged("OkText");
            }
        }

        public bool IsUpgradableOkay
        {
            get { return this.isUpgradableOkay; }
            set
            {
                // Only Initialize sets this, to false first and then to true for a non-business
                // monthly limit.
                if (this.isUpgradableOkay == value) return;
                this.isUpgradableOkay = value;
                NotifyPropertyChanged("IsUpgradableOkay");
            }
        }

        public ICommand UpgradeCommand
        {
            get { return this.upgradeCommand; }
            set
            {
                // Static object.Equals handles null on either side, so the first assignment over
                // the null default always notifies.
                if (Equals(this.upgradeCommand, value)) return;
                this.upgradeCommand = value;
                NotifyPropertyChanged("UpgradeCommand");
            }
        }
    }
}
