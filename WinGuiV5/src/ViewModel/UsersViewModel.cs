/*
 * Holds the contact list for a WPF view: one observable collection of UserViewModel, shown through
 * its default collection view with a case-insensitive name/email filter, grouping by first letter
 * and one active sort among name, email and shared-tresor count. UpdateUsers, UpdateUser and
 * RemoveUser change that same collection in place. The first two then call ReSort, which rebuilds
 * the view's sort and group descriptions only when the active sort differs from the one it last
 * applied. ChangeSortingMode sets one of the three TriBool sort properties and clears the other
 * two, optionally runs SaveSortModeCommand, then calls ReSort. The loading and failure flags feed
 * the derived IsUserListLoaded.
 */
namespace WinGuiV5.ViewModel
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Windows.Data;
	using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Windows;
	using System.Windows.Input;
    using System.Linq;

    using WinGuiV5.Converters;
	using WinGuiV5.Model;
	using WinGuiV5.Model.Commands;
	using WinGuiV5.Properties;
	using WinGuiV5.Services;
	using WinGuiV5.ZenlavoModel;

    using global::Zenlavo.AsyncCore.ManagedWrapper;

    using GalaSoft.MvvmLight.Ioc;
    using System.Linq.Expressions;

    public class UsersViewModel : ViewModelBase, IUsersViewModel
	{

		private ObservableCollection<UserViewModel> users;
		public ObservableCollection<UserViewModel> Users
		{
			get
			{
				return this.users;
			}
			set
			{
				if (Equals(this.users, value))
				{
					return;
				}

				this.users = value;

                // Bindings cannot see derived properties change on their own, so replacing the
                // collection raises change notice for every property computed from it.
                this.NotifyPropertyChanged(nameof(this.FilteredUsers));
                this.NotifyPropertyChanged(nameof(IsNoResultsForSearch));
				this.NotifyPropertyChanged(nameof(UsersCountBiggerThanSearchThreshold));
                this.NotifyPropertyChanged(nameof(ContactCount));
				this.NotifyPropertyChanged();
			}
		}

		public ICollectionView FilteredUsers
		{
			get
			{
				// GetDefaultView returns the same view for the same collection, so the sort and
				// group descriptions set in the constructor and ReSort live on this object.
				// Assigning Filter on each read refreshes the view, which is how a new
				// ContactNameEmailFilter takes effect when FilteredUsers is re-read.
				ICollectionView collectionView = CollectionViewSource.GetDefaultView(this.Users);
				collectionView.Filter = new Predicate<object>(this.FilterOnNameOrEmail);
				return collectionView;
			}
		}

		public MainWindowViewModel MainWindowVm { get; }

		public bool UsersCountBiggerThanSearchThreshold
		{
			get
			{
				// True from 20 contacts upward: 19 gives false, 20 gives true.
				return this.Users.Count > 20 - 1;
			}
		}

		public string ContactsGui
		{
			get
			{
                return Resources.Contacts_Description;
			}
		}

        public int ContactCount
        {
            get
            {
                // Yields 0 instead of throwing while Users is null.
                return this.Users?.Count ?? 0;
            }
        }

		// Filters on email or name
		internal bool FilterOnNameOrEmail(object tresObj)
		{
			// If filter param. is empty return true to remain all items
			if (string.IsNullOrEmpty(this.ContactNameEmailFilter))
			{
				return true;
			}

			// Filtering logic for user name and email address
			if (!(tresObj is UserViewModel))
			{
                return false;
			}

            // Case-insensitive substring match using invariant-culture lower-casing on both sides,
            // so filter "Ann" matches the name "joanna" or any email containing "ann".
            // Non-UserViewModel items are rejected only once a filter is set.
            return (tresObj as UserViewModel).Name.ToLower(System.Globalization.CultureInfo.InvariantCulture).Contains(this.ContactNameEmailFilter.ToLower(System.Globalization.CultureInfo.InvariantCulture)) ||
                (tresObj as UserViewModel).Email.ToLower(System.Globalization.CultureInfo.InvariantCulture).Contains(this.ContactNameEmailFilter.ToLower(System.Globalization.CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// Each sort property is True for ascending, Undefined when inactive, and otherwise
		/// descending. After ChangeSortingMode at most one of the three is not Undefined.
		/// </summary>
		private TriBool nameSort;
		public TriBool NameSort
		{
			get
			{
				return this.nameSort;
			}
			set
			{
				if (nameSort == value)
				{
					return;
				}

				nameSort = value;
				this.NotifyPropertyChanged();
			}
		}

		private TriBool emailSort;
		public TriBool EmailSort
		{
			get
			{
				return this.emailSort;
			}
			set
			{
				if (emailSort == value)
				{
					return;
				}

				emailSort = value;
				this.NotifyPropertyChanged();
			}
		}

		private TriBool tresorsSort;
		public TriBool TresorsSort
		{
			get
			{
				return this.tresorsSort;
			}
			set
			{
				if (tresorsSort == value)
				{
					return;
				}

				tresorsSort = value;
				this.NotifyPropertyChanged();
			}
		}

		private UserViewModel selectedUser;
		public UserViewModel SelectedUser
		{
			get
			{
				return this.selectedUser;
			}
			set
			{
				if (object.Equals(this.selectedUser, value))
				{
					return;
				}
				this.selectedUser = value;

				this.NotifyPropertyChanged();
			}
		}

		private ICommand removeUserCommand;
		public ICommand RemoveUserCommand
		{
			get
			{
				return this.removeUserCommand;
			}

			set
			{
				if (Equals(this.removeUserCommand, value))
				{
					return;
				}

				this.removeUserCommand = value;
				this.NotifyPropertyChanged();
			}
		}

		private ICommand tresorCommand;
		public ICommand TresorCommand
		{
			get
			{
				return this.tresorCommand;
			}

			set
			{
				if (Equals(this.tresorCommand, value))
				{
					return;
				}

				this.tresorCommand = value;
				this.NotifyPropertyChanged();
			}
		}

		private ICommand removeWholeContactButton;
		public ICommand RemoveWholeContactButton
		{
			get
			{
				return this.removeWholeContactButton;
			}

			set
			{
				if (Equals(this.removeWholeContactButton, value))
				{
					return;
				}

				this.removeWholeContactButton = value;
				this.NotifyPropertyChanged();
			}
		}

		private ICommand openSharingCommand;
		public ICommand OpenSharingCommand
		{
			get
			{
				return this.openSharingCommand;
			}

			set
			{
				if (Equals(this.openSharingCommand, value))
				{
					return;
				}

				this.openSharingCommand = value;
				this.NotifyPropertyChanged();
			}
		}

		private ICommand saveSortModeCommand;
		public ICommand SaveSortModeCommand
		{
			get
			{
				return this.saveSortModeCommand;
			}

			set
			{
				if (Equals(this.saveSortModeCommand, value))
				{
					return;
				}

				this.saveSortModeCommand = value;
				this.NotifyPropertyChanged();
			}
		}

		private ICommand sortByNameCommand;
		public ICommand SortByNameCommand
		{
			get
			{
				return this.sortByNameCommand;
			}

			set
			{
				if (Equals(this.sortByNameCommand, value))
				{
					return;
				}

				this.sortByNameCommand = value;
				this.NotifyPropertyChanged();
			}
		}

		private ICommand sortByEmailCommand;
		public ICommand SortByEmailCommand
		{
			get
			{
				return this.sortByEmailCommand;
			}

			set
			{
				if (Equals(this.sortByEmailCommand, value))
				{
					return;
				}

				this.sortByEmailCommand = value;
				this.NotifyPropertyChanged();
			}
		}

		private ICommand sortByTresorCountCommand;
		public ICommand SortByTresorCountCommand
		{
			get
			{
				return this.sortByTresorCountCommand;
			}

			set
			{
				if (Equals(this.sortByTresorCountCommand, value))
				{
					return;
				}

				this.sortByTresorCountCommand = value;
				this.NotifyPropertyChanged();
			}
		}

		private ICommand openTresorsTab;
		public ICommand OpenTresorsTab
		{
			get
			{
				return this.openTresorsTab;
			}

			set
			{
				if (Equals(this.openTresorsTab, value))
				{
					return;
				}

				this.openTresorsTab = value;
				this.NotifyPropertyChanged();
			}
		}

		private bool isUserListLoadFailed;
		public bool IsUserListLoadFailed
		{
			get
			{
				return this.isUserListLoadFailed;
			}
			set
			{
				if (this.isUserListLoadFailed == value)
				{
					return;
				}

				// IsUserListLoaded is computed from this flag, so both names are notified.
				this.isUserListLoadFailed = value;
				this.NotifyPropertyChanged(nameof(this.IsUserListLoaded));
				this.NotifyPropertyChanged(nameof(this.IsUserListLoadFailed));
			}
		}

		private bool isUserListLoading;
		public bool IsUserListLoading
		{
			get
			{
				return this.isUserListLoading;
			}
			set
			{
				if (this.isUserListLoading == value)
				{
					return;
				}

				// Same as the failure flag: IsUserListLoaded depends on this value too.
				this.isUserListLoading = value;
				this.NotifyPropertyChanged(nameof(this.IsUserListLoaded));
				this.NotifyPropertyChanged(nameof(this.IsUserListLoading));
			}
		}

		private string contactNameEmailFilter;
		public string ContactNameEmailFilter {
			get
			{
				return this.contactNameEmailFilter;
			}
			set
			{
				// Ordinal comparison, so a change in case alone ("ann" to "Ann") still counts as a
				// change and re-notifies, even though the filter itself ignores case.
				if (string.Equals(this.contactNameEmailFilter, value, StringComparison.Ordinal))
				{
					return;
				}

				this.contactNameEmailFilter = value;

                // Raising FilteredUsers makes bindings re-read it, and that read re-applies the
                // filter.
                this.NotifyPropertyChanged(nameof(this.FilteredUsers));
				this.NotifyPropertyChanged(nameof(this.IsNoResultsForSearch));
				this.NotifyPropertyChanged();
			}
		}

		public bool IsNoResultsForSearch
		{
			get
			{
                // False while no filter is set, even for an empty list. Reading FilteredUsers here
                // re-applies the filter before IsEmpty is checked.
                return !string.IsNullOrEmpty(this.ContactNameEmailFilter) && this.FilteredUsers.IsEmpty;
			}
		}

		public bool IsUserListLoaded
		{
			get
			{
				// True only when loading has finished without failure.
				return !this.IsUserListLoadFailed && !this.IsUserListLoading;
			}
		}

        private bool isNetworkLost;
		public bool IsNetworkLost
		{
			get
			{
				return this.isNetworkLost;
			}
			set
			{
				if (this.isNetworkLost == value)
				{
					return;
				}

				this.isNetworkLost = value;
				this.NotifyPropertyChanged();
			}
		}

        /// <summary>
        /// The sort kind and direction that ReSort applied last. Its initial value (name,
        /// ascending) matches the sort description the constructor installs.
        /// </summary>
        private Tuple<UserSortTpye, TriBool> lastSorted = new Tuple<UserSortTpye, TriBool>(UserSortTpye.name, TriBool.True);

        /// <summary>
        /// Forces the first ReSort to apply its descriptions even if the requested sort equals
        /// lastSorted.
        /// </summary>
        private bool firstSort = true;

        /// <summary>
        /// IMainService must already be registered in SimpleIoc before construction. The sort
        /// properties are set directly rather than through ChangeSortingMode, so nothing is saved
        /// at start-up.
        /// </summary>
        public UsersViewModel()
		{
            this.IsUserListLoadFailed = false;
            this.IsUserListLoading = true;

            this.ContactNameEmailFilter = "";

            this.Users = new ObservableCollection<UserViewModel>();
            // Add and Remove do not replace the collection, so this handler covers the
            // count-derived notices the Users setter would otherwise raise.
            this.Users.CollectionChanged += this.Users_CollectionChanged;

            this.MainWindowVm = SimpleIoc.Default.GetInstance<IMainService>().MainModel.MainWindowVm;

            this.NameSort = TriBool.True;
			this.EmailSort = TriBool.Undefined;
			this.TresorsSort = TriBool.Undefined;

			ICollectionView collectionViewUsers = CollectionViewSource.GetDefaultView(this.Users);
            (collectionViewUsers as CollectionView)?.GroupDescriptions?.Add((new PropertyGroupDescription("FirstLetterOfName")));

            // Sorting
            if (collectionViewUsers != null)
			{
				collectionViewUsers.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));
			}
            this.SortByNameCommand = new DelegateCommand(
                (arg) => {
                    // Every sort command passes True, so each command always sorts its column
                    // ascending.
                    this.ChangeSortingMode(UserSortTpye.name, TriBool.True);
                },
                null);
			this.SortByEmailCommand = new DelegateCommand(
				(arg) => {
					this.ChangeSortingMode(UserSortTpye.email, TriBool.True);
				},
				null);
			this.SortByTresorCountCommand =
				new DelegateCommand(
					(arg) => {
						this.ChangeSortingMode(UserSortTpye.tresors, TriBool.True);
					},
					null);
		}

        private void Users_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Only count-based properties are refreshed on item changes.
            this.NotifyPropertyChanged(() => this.ContactCount);
            this.NotifyPropertyChanged(() => this.UsersCountBiggerThanSearchThreshold);
        }

        internal void ReSort()
        {
            // Skips the work when the sort property named in lastSorted still holds the recorded
            // direction. Example: lastSorted is (email, True) and EmailSort is True, so it
            // returns. If NameSort has become True instead, EmailSort is Undefined and differs
            // from True, so it proceeds. Unknown kinds return at once.
            if (!this.firstSort)
            {
                // There is no change on user list sorting
                switch (this.lastSorted.Item1)
                {
                    case UserSortTpye.name:
                        if (this.NameSort == this.lastSorted.Item2) return;
                        break;
                    case UserSortTpye.email:
                        if (this.EmailSort == this.lastSorted.Item2) return;
                        break;
                    case UserSortTpye.tresors:
                        if (this.TresorsSort == this.lastSorted.Item2) return;
                        break;
                    default:
                        return;
                }
            }

            this.firstSort = false;

            SortDescription sortDescr = new SortDescription();
            PropertyGroupDescription groupDescr = new PropertyGroupDescription();

            // The if/else chain applies only the first non-Undefined property in the order name,
            // email, tresors. ChangeSortingMode clears the others so that the chosen one is
            // picked.
            if (this.NameSort != TriBool.Undefined)
            {
                sortDescr = new SortDescription("Name",
                        this.NameSort == TriBool.True ? ListSortDirection.Ascending : ListSortDirection.Descending);
                groupDescr = new PropertyGroupDescription("FirstLetterOfName");
                this.lastSorted = Tuple.Create(UserSortTpye.name, this.NameSort);
            }
            else if (this.EmailSort != TriBool.Undefined)
            {
                sortDescr = new SortDescription("Email",
                        this.EmailSort == TriBool.True ? ListSortDirection.Ascending : ListSortDirection.Descending);
                groupDescr = new PropertyGroupDescription("FirstLetterOfEmail");
                this.lastSorted = Tuple.Create(UserSortTpye.email, this.EmailSort);
            }
            else if (this.TresorsSort != TriBool.Undefined)
            {
                sortDescr = new SortDescription("SharedTresorsCount",
                        this.TresorsSort == TriBool.True ? ListSortDirection.Ascending : ListSortDirection.Descending);
                // The tresor-count sort has no group description.
                this.lastSorted = Tuple.Create(UserSortTpye.tresors, this.TresorsSort);
            }

            CollectionView collectionViewUsers = CollectionViewSource.GetDefaultView(this.Users) as CollectionView;
            // Old descriptions are cleared before adding, so the view never holds two competing
            // sorts.
            collectionViewUsers?.SortDescriptions.Clear();
            collectionViewUsers?.SortDescriptions.Add(sortDescr);

            collectionViewUsers?.GroupDescriptions?.Clear();
            // Groups are cleared on every pass but re-added only for the name and email sorts, so
            // a tresor-count sort leaves the list ungrouped.
            if (this.TresorsSort == TriBool.Undefined)
            {
                collectionViewUsers?.GroupDescriptions?.Add(groupDescr);
            }
        }

        /// <summary>
        /// Merges the incoming list into the existing collection instead of replacing it, so the
        /// same view, filter and bindings stay in use. Matching uses MyUserEqualityComparer.
        /// Entries that already match keep their existing instance, and only missing users are
        /// appended.
        /// </summary>
        internal void UpdateUsers(List<UserViewModel> usersTemp)
        {
            // Check if the user list has changed
            var comparer = new MyUserEqualityComparer();

            foreach (var user in usersTemp)
            {
                if (!this.Users.Contains(user, comparer))
                {
                    this.Users.Add(user);
                }
            }

            // Removals are gathered first because removing from the collection while enumerating
            // it throws.
            List<UserViewModel> removeUsers = new List<UserViewModel>();
            foreach (var user in this.Users)
            {
                if (!usersTemp.Contains(user, comparer))
                {
                    removeUsers.Add(user);
                }
            }

            foreach (UserViewModel user in removeUsers)
            {
                this.Users.Remove(user);
            }

            // Runs after the additions and removals. ReSort returns early when the active sort is
            // unchanged.
            this.ReSort();
        }

        internal void UpdateUser(UserViewModel userTemp)
        {
            // Finds the existing entry by Id. SingleOrDefault throws if more than one entry shares
            // that Id.
            var user = this.Users.SingleOrDefault(x => x.Id == userTemp.Id);

            var index = user == null ? -1 : this.Users.IndexOf(user);

            // An unknown Id is appended. A known one is replaced at the same index, which raises a
            // replace notification rather than a remove and add.
            if (index == -1)
            {
                this.Users.Add(userTemp);
            }
            else
            {
                this.Users[index] = userTemp;
            }

            this.ReSort();
        }

        internal void RemoveUser(Id id)
        {
            // Does nothing for an unknown Id. Unlike the update methods, this does not call
            // ReSort.
            var user = this.Users.FirstOrDefault(x => x.Id == id);

            if (user == null)
            {
                return;
            }

            this.Users.Remove(user);
        }

        public void ChangeSortingMode(UserSortTpye mode, TriBool newValue, bool shouldSave = true)
        {
            // Undefined is ignored, so the active sort can never be switched off through this
            // method.
            if (newValue == TriBool.Undefined)
            {
                // We do not want to change anything
                return;
            }

            switch (mode)
            {
                case UserSortTpye.name:
                    {
                        // Example: mode email with True clears NameSort and TresorsSort, then sets
                        // EmailSort. ReSort then sees lastSorted (name, True) with NameSort
                        // Undefined, proceeds, sorts by Email ascending and groups by
                        // FirstLetterOfEmail.
                        this.EmailSort = TriBool.Undefined;
                        this.TresorsSort = TriBool.Undefined;
                        this.NameSort = newValue;
                        break;
                    }
                case UserSortTpye.email:
                    {
                        this.NameSort = TriBool.Undefined;
                        this.TresorsSort = TriBool.Undefined;
                        this.EmailSort = newValue;
                        break;
                    }
                case UserSortTpye.tresors:
                    {
                        this.NameSort = TriBool.Undefined;
                        this.EmailSort = TriBool.Undefined;
                        this.TresorsSort = newValue;
                        break;
                    }
                default:
                    // Unknown modes return before saving or re-sorting.
                    return;
            }

            if (shouldSave)
            {
                // Passes the (mode, value) tuple to SaveSortModeCommand, which must be assigned
                // before any call with shouldSave true. Pass false when applying a sort that was
                // already saved.
                this.SaveSortModeCommand.Execute(Tuple.Create(mode, newValue));
            }

            this.ReSort();
        }
    }
}
