/*
 * Represents one contact in a WPF contact list. It holds the contact's name, email, share count
 * and a collection of shared tresors, and exposes display values built from them: a header, share
 * texts, avatar letters and an avatar color. Each setter returns early on an equal value;
 * otherwise it raises change notifications for the computed properties that read the field, then
 * for itself. The two-argument constructor creates commands that forward to the matching commands
 * on the host list view model, passing either this item or an (Email, TresorId) pair. Items
 * compare equal when their ids match and otherwise sort by name.
 */
using System;
using System.Windows.Media;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model.Commands;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.Observables;
using ICommand = System.Windows.Input.ICommand;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// IComparable lets lists of contacts be sorted, and ISelectedContentOperator lets this item
    /// report itself as user content when it is selected.
    /// </summary>
    public class UserViewModel : ViewModelBase, IComparable, ISelectedContentOperator, IUserViewModel
    {
        #region Fields

        string _name;
        string _firstName;
        string _lastName;
        string _email;
        bool _canRemove;
        int _shareCount;

        /// <summary>
        /// The CollectionChanged event of this collection is subscribed only while it is the
        /// current value; the SharedTresors setter moves the subscription when the collection is
        /// replaced.
        /// </summary>
        ObservableCollectionFast<SharedTresorViewModel> _sharedTresors;

        bool _isHighlighted;
        bool _isSharedTresorsOpen;

        ICommand _remove;
        ICommand _openSharing;
        ICommand _tresorButton;
        ICommand _removeWholeContactButton;

        /// <summary>
        /// Every forwarded command targets this host. The command lambdas read Host when they run,
        /// not when they are created, so a later Host change redirects them.
        /// </summary>
        IUsersViewModel _host;

        Id _id;
        #endregion

        #region Properties

        public string Name
        {
            get { return _name; }
            set
            {
                // The comparison is ordinal, so a change in letter case alone counts as a new
                // value and raises notifications.
                if (String.Equals(_name, value, StringComparison.Ordinal))
                    return;

                _name = value;
                // HeaderGui and NiceSharedTresorsGui both embed Name, so bindings to them must be
                // refreshed along with Name.
                NotifyPropertyChanged(() => HeaderGui);
                NotifyPropertyChanged(() => NiceSharedTresorsGui);
                NotifyPropertyChanged(() => Name);
            }
        }
        public string HeaderGui
        {
            // The localized header resource is formatted with Name on every read; the result is
            // not cached.
            get { return SmartFormat.Smart.Format(Properties.Resources.Users_SharedTresorsHeader, Name); }     
        }

        public string FirstName
        {
            get { return _firstName; }
            set

            {
                if (String.Equals(_firstName, value, StringComparison.Ordinal))
                    return;

                _firstName = value;
                // FirstLetterOfName and AvatarText read FirstName, so their bindings are refreshed
                // before FirstName's own.
                NotifyPropertyChanged(() => FirstLetterOfName);
                NotifyPropertyChanged(() => AvatarText);
                NotifyPropertyChanged(() => FirstName);
            }
        }

        public string LastName
        {
            get { return _lastName; }
            set
            {
                if (String.Equals(_lastName, value, StringComparison.Ordinal))
                    return;

                _lastName = value;
                NotifyPropertyChanged(() => AvatarText);
                NotifyPropertyChanged(() => LastName);
            }
        }

        public string Email
        {
            get { return _email; }
            set
            {
                if (String.Equals(_email, value, StringComparison.Ordinal))
                    return;

                _email = value;
                // FirstLetterOfEmail, AvatarColor and AvatarText are all derived from Email.
                NotifyPropertyChanged(() => FirstLetterOfEmail);
                NotifyPropertyChanged(() => AvatarColor);
                NotifyPropertyChanged(() => AvatarText);
                NotifyPropertyChanged(() => Email);
            }
        }

        public bool CanRemove
        {
            get { return _canRemove; }
            set
            {
                if (_canRemove != value)
                {
                    _canRemove = value;
                    // ContextMenuEnabled combines CanRemove with the tresor count, so it can
                    // change when either one changes.
                    NotifyPropertyChanged(() => ContextMenuEnabled);
                    NotifyPropertyChanged(() => CanRemove);
                }
            }
        }

        public int ShareCount
        {
            get { return _shareCount; }
            set
            {
                if (_shareCount != value)
                {
                    _shareCount = value;
                    // Both share texts embed ShareCount.
                    NotifyPropertyChanged(() => SharedTresorsGui);
                    NotifyPropertyChanged(() => NiceSharedTresorsGui);
                    NotifyPropertyChanged(() => ShareCount);
                }
            }
        }

        public string FirstLetterOfName
        {
            get
            {
                // For example, FirstName "eve" gives "E". A null or empty first name gives a fixed
                // placeholder word instead of a letter.
                if (String.IsNullOrEmpty(FirstName) == false)
                    return FirstName.Substring(0, 1).ToUpper();
                else
                    return "Anonymus";
            }
        }

        public string FirstLetterOfEmail
        {
            get
            {
                // With no email this returns an empty string rather than null, so bindings always
                // receive text.
                if (String.IsNullOrEmpty(Email) == false)
                    return Email.Substring(0, 1).ToUpper();
                else
                    return "";
            }
        }

        public ObservableCollectionFast<SharedTresorViewModel> SharedTresors
        {
            get { return _sharedTresors; }
            set
            {
                if (Object.Equals(_sharedTresors, value))
                    return;

                // The old collection is unsubscribed before the new one is subscribed. Count
                // notifications then follow only the current collection, and the replaced
                // collection no longer calls back into this item.
                if (_sharedTresors != null)
                    _sharedTresors.CollectionChanged -= SharedTresors_CollectionChanged;
                _sharedTresors = value;
                if (_sharedTresors != null)
                    _sharedTresors.CollectionChanged += SharedTresors_CollectionChanged;
                NotifyPropertyChanged(() => SharedTresorsCount);
                NotifyPropertyChanged(() => ContextMenuEnabled);
                NotifyPropertyChanged(() => SharedTresors);
            }
        }

        public int SharedTresorsCount
        {
            get
            {
                // A null collection, as left by the parameterless constructor, counts as zero.
                if (SharedTresors != null)
                    return SharedTresors.Count;
                else
                    return 0;
            }
        }

        public bool ContextMenuEnabled
        {
            // For example, no shared tresors with CanRemove false gives false; a single shared
            // tresor is enough to enable the menu.
            get { return SharedTresorsCount > 0 || CanRemove; }
        }

        public bool IsHighlighted
        {
            get { return _isHighlighted; }
            set
            {
                if (_isHighlighted == value)
                    return;

                _isHighlighted = value;
                NotifyPropertyChanged(() => IsHighlighted);
            }
        }

        public bool IsSharedTresorsOpen
        {
            get { return _isSharedTresorsOpen; }
            set
            {
                if (_isSharedTresorsOpen == value)
                    return;

                _isSharedTresorsOpen = value;
                NotifyPropertyChanged(() => IsSharedTresorsOpen);
            }
        }

        public ICommand RemoveUserCommand
        {
            get { return _remove; }
            set
            {
                if (Object.Equals(_remove, value))
                    return;

                _remove = value;
                NotifyPropertyChanged(() => RemoveUserCommand);
            }
        }

        public ICommand OpenSharingCommand
        {
            get { return _openSharing; }
            set
            {
                if (Object.Equals(_openSharing, value))
                    return;
                _openSharing = value;
                NotifyPropertyChanged(() => OpenSharingCommand);
            }
        }

        public ICommand TresorCommand
        {
            get { return _tresorButton; }
            set
            {
                if (Object.Equals(_tresorButton, value))
                    return;

                _tresorButton = value;
                NotifyPropertyChanged(() => TresorCommand);
            }
        }

        public ICommand RemoveWholeContactButton
        {
            get { return _removeWholeContactButton; }
            set
            {
                if (Object.Equals(_removeWholeContactButton, value))
                    return;

                _removeWholeContactButton = value;
                NotifyPropertyChanged(() => RemoveWholeContactButton);
            }
        }


        public IUsersViewModel Host
        {
            get { return _host; }
            set
            {
                if (Object.Equals(_host, value))
                    return;

                _host = value;
                NotifyPropertyChanged(() => Host);
            }
        }

        public Id Id
        {
            get { return _id; }
            set
            {
                if (_id == value)
                    return;
                _id = value;
                NotifyPropertyChanged(() => Id);
            }
        }

        public string SharedTresorsGui => SmartFormat.Smart.Format(Properties.Resources.Users_SharedTresors, ShareCount);

        public string NiceSharedTresorsGui => SmartFormat.Smart.Format(Properties.Resources.Users_MutualSharingText, Name, ShareCount);


        public SolidColorBrush AvatarColor
        {
            // Each read builds a new brush from a color derived from Email.
            get { return new SolidColorBrush(CommonUtils.GetColorFromEmail(Email, false)); }

        }

        public string AvatarText
        {
            // The letters are built from FirstName, LastName and Email together, which is why all
            // three setters refresh this property.
            get { return CommonUtils.GetLettersFromNameAndEmail(FirstName, LastName, Email); }
        }

        #endregion

        #region Ctors

        /// <summary>
        /// SharedTresors, Host, Id and all commands stay null here. The two assignments equal the
        /// field defaults, so their setters return early and raise no notification.
        /// </summary>
        public UserViewModel()
        {
            IsHighlighted = false;
            IsSharedTresorsOpen = false;
        }

        /// <summary>
        /// Adding or removing items does not replace the SharedTresors property, so the count and
        /// context-menu state are refreshed here instead.
        /// </summary>
        void SharedTresors_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            NotifyPropertyChanged(() => SharedTresorsCount);
            NotifyPropertyChanged(() => ContextMenuEnabled);
        }




        public UserViewModel(IUsersViewModel host, Id userId)
        {
            Id = userId;
            Host = host;
            // The collection is assigned through the setter so that its change subscription is
            // attached.
            SharedTresors = new ObservableCollectionFast<SharedTresorViewModel>();
            IsSharedTresorsOpen = false;
            // Name and Email become "" and ShareCount becomes 0. Because the name is not null, the
            // fallback to email inside Initialize does not apply here.
            Initialize("", "", 0);

            IsHighlighted = false;

            // The host command receives this item itself.
            OpenSharingCommand = new DelegateCommand(a => Host.OpenSharingCommand.Execute(this));

            RemoveUserCommand = new DelegateCommand(arg =>
            {
                // Any argument other than a TresorId is ignored. Otherwise the host receives this
                // contact's Email paired with that tresor id. TresorCommand below follows the same
                // rule.
                if (arg is TresorId)
                    Host.RemoveUserCommand.Execute(new Tuple<string, TresorId>(Email, (TresorId)arg));
            });

            RemoveWholeContactButton = new DelegateCommand(a => Host.RemoveWholeContactButton.Execute(this));

            TresorCommand = new DelegateCommand(arg =>
            {
                if (arg is TresorId)
                    Host.TresorCommand.Execute(new Tuple<string, TresorId>(Email, (TresorId)arg));
            });
        }

        void Initialize(string name, string email, int shareCount)
        {
            // The email is used as the display name only when name is null, not when it is empty.
            Name = name ?? email;
            Email = email;
            ShareCount = shareCount;
        }

        #endregion

        #region Methods

        public int CompareTo(object obj)
        {
            // A null argument or one of another type sorts before this item.
            if (!(obj is UserViewModel))
                return -1;

            UserViewModel other = obj as UserViewModel;

            // Matching ids count as equal even when the names differ. For different ids, the
            // comparison below can still return 0 when the names differ only in case.
            if (Id == other.Id)
                return 0;

            // An ascending sort runs A to Z. For example, "Alice" sorts before "bob".
            return String.Compare(Name, other.Name, StringComparison.InvariantCultureIgnoreCase);
        }
        #endregion


        /// <summary>
        /// Tells the selection handling that the selected item is a user.
        /// </summary>
        public SelectedContentType GetContentType() => SelectedContentType.User;
    }
}
