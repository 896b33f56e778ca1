/*
 * Holds one signer's fixed details for display; every value is set once in the constructor.
 */
using WinGuiV5.Properties;

namespace WinGuiV5.ViewModel.SignRequest
{
    public class SignerViewModel : ViewModelBase
    {
        public string Email { get; }

        /// <summary>
        /// When IsMe is set, the localized word for "you" is appended in parentheses after the
        /// email.
        /// </summary>
        public string EmailToDisplay => Email + (IsMe ? " (" + Resources.Misc_You + ")" : "");

        public bool HasSigned { get; }

        public bool IsMe { get; }

        public bool IsPending { get; }

        public string StatusToDisplay
        {
            get
            {
                // Signed takes priority over pending: if HasSigned is true the result is Signed
                // whatever IsPending is. Otherwise a pending signer shows Pending and any other
                // shows Not signed.
                if (!HasSigned)
                {
                    return IsPending
                        ? Resources.SignRequest_SignerStatus_Pending
                        : Resources.SignRequest_SignerStatus_NotSigned;
                }
                else
                {
                    return Resources.SignRequest_SignerStatus_Signed;
                }
            }
        }

        public SignerViewModel(string email, bool hasSigned, bool isMe, bool isPending)
        {
            Email = email;
            HasSigned = hasSigned;
            IsMe = isMe;
            IsPending = isPending;
        }
    }
}
