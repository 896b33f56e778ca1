/*
 * Carries the texts for a generic confirmation dialog: a question, two groups of seven string
 * slots labelled A to G, and the OK and Cancel button captions. The slot names mark each one as
 * Normal or Bold, alternating from A to G. This class stores them all as plain strings and applies
 * no styling. Only the button captions get values in the constructor, from the localized
 * resources; the question and every slot start null until a caller sets them. Every setter makes
 * an ordinal, case-sensitive comparison and returns early on an equal value, so bindings are
 * notified only when the text changes.
 */
using WinGuiV5.Utilities.AsyncApiExtensions;
using static WinGuiV5.Utilities.AsyncApiExtensions.GamificationExtensions;
using WinGuiV5.Properties;

namespace WinGuiV5.ViewModel
{
    public class GenericConfirmDialogViewModel : ViewModelBase
    {
        private string question;

        public string Question
        {
            get => this.question;

            set
            {
                // An ordinal comparison treats null and null as equal, so setting an unset
                // question to null raises nothing, while null and an empty string differ and do
                // notify.
                if (string.Equals(this.question, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.question = value;
                this.NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// First group of seven slots. Each slot is independent; nothing here joins them or checks
        /// that earlier slots are filled before later ones.
        /// </summary>
        private string firstContentANormal;

        public string FirstContentANormal
        {
            get => this.firstContentANormal;

            set
            {
                if (string.Equals(this.firstContentANormal, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.firstContentANormal = value;
                this.NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Slots B, D and F are the Bold ones by name, but their setters behave exactly like the
        /// Normal ones.
        /// </summary>
        private string firstContentBBold;

        public string FirstContentBBold
        {
            get => this.firstContentBBold;

            set
            {
                if (string.Equals(this.firstContentBBold, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.firstContentBBold = value;
                this.NotifyPropertyChanged();
            }
        }

        private string firstContentCNormal;

        public string FirstContentCNormal
        {
            get => this.firstContentCNormal;

            set
            {
                if (string.Equals(this.firstContentCNormal, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.firstContentCNormal = value;
                this.NotifyPropertyChanged();
            }
        }

        private string firstContentDBold;

        public string FirstContentDBold
        {
            get => this.firstContentDBold;

            set
            {
                if (string.Equals(this.firstContentDBold, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.firstContentDBold = value;
                this.NotifyPropertyChanged();
            }
        }

        private string firstContentENormal;

        public string FirstContentENormal
        {
            get => this.firstContentENormal;

            set
            {
                if (string.Equals(this.firstContentENormal, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.firstContentENormal = value;
                this.NotifyPropertyChanged();
            }
        }

        private string firstContentFBold;

        public string FirstContentFBold
        {
            get => this.firstContentFBold;

            set
            {
                if (string.Equals(this.firstContentFBold, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.firstContentFBold = value;
                this.NotifyPropertyChanged();
            }
        }

        private string firstContentGNormal;

        public string FirstContentGNormal
        {
            get => this.firstContentGNormal;

            set
            {
                if (string.Equals(this.firstContentGNormal, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.firstContentGNormal = value;
                this.NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// The second group mirrors the first slot for slot, with the same names apart from the
        /// prefix and the same setter rules.
        /// </summary>
        private string secondContentANormal;

        public string SecondContentANormal
        {
            get => this.secondContentANormal;

            set
            {
                if (string.Equals(this.secondContentANormal, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.secondContentANormal = value;
                this.NotifyPropertyChanged();
            }
        }

        private string secondContentBBold;

        public string SecondContentBBold
        {
            get => this.secondContentBBold;

            set
            {
                if (string.Equals(this.secondContentBBold, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.secondContentBBold = value;
                this.NotifyPropertyChanged();
            }
        }

        private string secondContentCNormal;

        public string SecondContentCNormal
        {
            get => this.secondContentCNormal;

            set
            {
                if (string.Equals(this.secondContentCNormal, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.secondContentCNormal = value;
                this.NotifyPropertyChanged();
            }
        }

        private string secondContentDBold;

        public string SecondContentDBold
        {
            get => this.secondContentDBold;

            set
            {
                if (string.Equals(this.secondContentDBold, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.secondContentDBold = value;
                this.NotifyPropertyChanged();
            }
        }

        private string secondContentENormal;

        public string SecondContentENormal
        {
            get => this.secondContentENormal;

            set
            {
                if (string.Equals(this.secondContentENormal, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.secondContentENormal = value;
                this.NotifyPropertyChanged();
            }
        }

        private string secondContentFBold;

        public string SecondContentFBold
        {
            get => this.secondContentFBold;

            set
            {
                if (string.Equals(this.secondContentFBold, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.secondContentFBold = value;
                this.NotifyPropertyChanged();
            }
        }

        private string secondContentGNormal;

        public string SecondContentGNormal
        {
            get => this.secondContentGNormal;

            set
            {
                if (string.Equals(this.secondContentGNormal, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.secondContentGNormal = value;
                this.NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Starts as the localized OK caption set in the constructor. Assigning a different string
        /// replaces it and notifies; assigning the same caption again does not.
        /// </summary>
        private string okText;

        public string OkText
        {
            get => this.okText;

            set
            {
                if (string.Equals(this.okText, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.okText = value;
                this.NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Starts as the localized Cancel caption. A caller may override it like OkText, under the
        /// same equality rule.
        /// </summary>
        private string cancelText;

        public string CancelText
        {
            get => this.cancelText;

            set
            {
                if (string.Equals(this.cancelText, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.cancelText = value;
                this.NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Only the two captions are assigned here. Both fields start null, so each assignment
        /// passes the equality guard and notifies, though no handler can be attached before
        /// construction ends.
        /// </summary>
        public GenericConfirmDialogViewModel()
        {
            this.OkText = Resources.MessageBox_OK;
            this.CancelText = Resources.MessageBox_Cancel;
        }
    }
}
