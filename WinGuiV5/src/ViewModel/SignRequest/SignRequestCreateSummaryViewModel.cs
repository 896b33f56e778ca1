/*
 * Holds what the summary step of sign-request creation shows: file name, expiration, destination,
 * signature type, and one entry per signer with their field count and a tooltip. The host fills it
 * by calling Init, which lists the current user's entry first by comparing signer emails with the
 * cached userspace email. The commands call back into the host to create the link or return to
 * field annotation, or they open an info page.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using SmartFormat;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Utilities.CollectionExtensions;
using WinGuiV5.Windows.PdfAnnotation;
using PdfAnnotation = WinGuiV5.Windows.PdfAnnotation;

namespace WinGuiV5.ViewModel.SignRequest
{
    public class SignRequestCreateSummaryViewModel : ViewModelBase
    {
        /// <summary>
        /// Init clears and refills this same instance and never replaces it, so bound views receive
        /// collection-change events.
        /// </summary>
        ObservableCollection<UsersWithFields> _usersWithFields = new ObservableCollection<UsersWithFields>();
        
        readonly ICoreService _coreService;
        string _fileName;
        int _expirationDays;
        string _expirationDateString;
        string _destination;
        bool _isYouSigner;
        bool _isQualifiedTypeSelected;

        public string FileName
        {
            get => _fileName;
            protected set
            {
                if (string.Equals(_fileName, value))
                {
                    return;
                }
                _fileName = value;
                NotifyPropertyChanged(nameof(FileName));
            }
        }
        public int ExpirationDays
        {
            get => _expirationDays;
            protected set
            {
                if (_expirationDays == value)
                {
                    return;
                }
                _expirationDays = value;
                // IsExpirationDateSet is computed from ExpirationDays, so it is raised here too,
                // or views would keep its old value.
                NotifyPropertyChanged(nameof(IsExpirationDateSet));
                NotifyPropertyChanged(nameof(ExpirationDays));
            }
        }

        public string ExpirationDateString
        {
            get => _expirationDateString;
            protected set
            {
                if (string.Equals(_expirationDateString, value))
                {
                    return;
                }
                _expirationDateString = value;
                NotifyPropertyChanged(nameof(ExpirationDateString));
            }
        }

        public string Destination
        {
            get => _destination;
            protected set
            {
                if (string.Equals(_destination, value))
                {
                    return;
                }
                _destination = value;
                NotifyPropertyChanged(nameof(Destination));
            }
        }

        public bool IsYouSigner
        {
            get => _isYouSigner;
            protected set
            {
                if (_isYouSigner == value)
                {
                    return;
                }
                _isYouSigner = value;
                NotifyPropertyChanged(nameof(IsYouSigner));
            }
        }

        public bool IsQualifiedTypeSelected
        {
            get => _isQualifiedTypeSelected;
            protected set
            {
                if (_isQualifiedTypeSelected == value)
                {
                    return;
                }

                _isQualifiedTypeSelected = value;
                NotifyPropertyChanged(nameof(IsQualifiedTypeSelected));
            }
        }
        /// <summary>
        /// This is read from the cache on every get and has no change notification of its own.
        /// </summary>
        public bool IsTypeSettingVisible => UserspaceState.HasQualifiedSignRequestFeatureFlag();
        /// <summary>
        /// Zero or negative days counts as no expiration.
        /// </summary>
        public bool IsExpirationDateSet => ExpirationDays > 0;
        public int SignersCount => UsersWithFields.Count;

        Zenlavo.AsyncApi.Messages.UserspaceState UserspaceState => _coreService.Cache.UserspaceState;

        public ICommand CommandCreateLink { get; }
        public ICommand CommandNavigateBack { get; }
        public ICommand LearnMoreQualifiedCommand { get; }
        public ICommand LearnMoreSimpleCommand { get; }
        public ObservableCollection<UsersWithFields> UsersWithFields => _usersWithFields;

        /// <summary>
        /// Both wizard commands capture the host, so it must outlive this view model.
        /// </summary>
        public SignRequestCreateSummaryViewModel(ISignRequestCreateHost host, ICoreService coreService)
        {
            _coreService = coreService;

            CommandCreateLink = new DelegateCommand((_) =>
            {
                host.CreateLink();
            });

            CommandNavigateBack = new DelegateCommand(_ =>
            {
                host.ShowAnnotation();
            });

            LearnMoreQualifiedCommand = new DelegateCommand(LearnMoreQualifiedAction);
            LearnMoreSimpleCommand = new DelegateCommand(LearnMoreSimpleAction);
        }

        /// <summary>
        /// Each call overwrites every displayed value and rebuilds the signer list from scratch.
        /// </summary>
        public void Init(string fileName, int expirationDays, string expirationDateString, string destination, List<User> users, List<ElementPlaceholder> elements, bool isQualifiedTypeSelected)
        {
            FileName = fileName;
            ExpirationDays = expirationDays;
            ExpirationDateString = expirationDateString;
            Destination = destination;
            IsQualifiedTypeSelected = isQualifiedTypeSelected;

            // The current user is recognised only by an exact, case-sensitive email match.
            var myEmail = _coreService.Cache.UserspaceState.Email;

            _usersWithFields.Clear();
            // Two passes place the current user's entries before everyone else's and keep input
            // order within each group. For example, users [A, me, B] become [me, A, B]. Fields are
            // matched to a signer with ==. A signer with no fields still gets an entry, with a
            // count of 0.
            users.Where(user => user.Email == myEmail).ForEach(user => _usersWithFields.Add(new UsersWithFields(user, elements.Where(a => a.User == user).ToList(), myEmail)));
            users.Where(user => user.Email != myEmail).ForEach(user => _usersWithFields.Add(new UsersWithFields(user, elements.Where(a => a.User == user).ToList(), myEmail)));

            // This is true only when some signer's email matched the cached email.
            IsYouSigner = _usersWithFields.Any(a => a.IsYou);
        }

        private void LearnMoreQualifiedAction(object a)
        {
            CommonUtils.NavigateToWebsite("https://vendor.example/r/esignature", UTMsource.App);
        }

        private void LearnMoreSimpleAction(object a)
        {
            CommonUtils.NavigateToWebsite("https://vendor.example/r/esignature", UTMsource.App);
        }
    }

    /// <summary>
    /// Summary of one signer, computed entirely in the constructor and never changed afterwards.
    /// </summary>
    public class UsersWithFields
    {
        public User User { get; }
        public int CountAll { get; }
        public string Tooltip { get; }
        public bool HasSignField { get; }
        public bool IsYou { get; }

        public UsersWithFields(User user, List<ElementPlaceholder> elementPlaceholders, string myEmail)
        {
            User = user;
            CountAll = elementPlaceholders.Count;
            // Only the Sign type counts, so a signer with only other field types still gets the
            // missing-signature warning below.
            HasSignField = elementPlaceholders.Any(a => a.Type == PdfAnnotation.Type.Sign);
            IsYou = user.Email == myEmail;

            var tooltip = new System.Text.StringBuilder();

            // The tooltip starts with a formatted count header and a colon. It then lists each
            // field type that has fields, skipping NoType, in the order GetEnumValues returns
            // them, which is by underlying value. Each entry is the lower-cased name and its count
            // in parentheses.
            if (CountAll > 0)
            {
                tooltip.Append(Resources.CreateSignRequest_Summary_UsersFieldsToFill1.FormatSmart(CountAll));
                tooltip.Append(":");
                // This flag makes a comma go before every entry except the first, giving for
                // example ": a: (2), b: (1)".
                var append = false;
                typeof(PdfAnnotation.Type).GetEnumValues().Cast<PdfAnnotation.Type>().ForEach(type =>
                {
                    if (type == PdfAnnotation.Type.NoType)
                    {
                        return;
                    }

                    var count = elementPlaceholders.Count(a => a.Type == type);
                    if (count <= 0)
                    {
                        return;
                    }

                    if (append)
                    {
                        tooltip.Append(",");
                    }
                    tooltip.Append(" ");
                    tooltip.Append(type.GetName().ToLower());
                    tooltip.Append($": ({count})");
                    append = true;
                });
            }


            // When there is no sign field, a warning is appended. A blank line separates it from
            // the list only when a list was written, so a signer with no fields gets the warning
            // alone.
            if (!HasSignField)
            {
                if (CountAll > 0)
                {
                    tooltip.AppendLine();
                    tooltip.AppendLine();
                }
                tooltip.Append(Resources.CreateSignRequest_NoSignFields_Tooltip);
            }

            Tooltip = tooltip.ToString();
        }
    }
}
