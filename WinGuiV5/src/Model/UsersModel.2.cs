/*
 * Keeps the contacts list view model in step with the core. It loads all contacts and works out,
 * for each one, which tresors it shares by matching e-mail addresses against the current user's
 * tresor member lists. The results are handed to the view model through the GUI dispatcher at idle
 * priority. Initialize must run before anything else: it takes the current user, file opener and
 * content switcher from the input parameters, wires the view model commands and subscribes to
 * three core contact events, which Dispose removes again. Single-contact add and state events
 * rebuild only that contact, removals drop it by id, and selection changes are passed on through
 * SelectionChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.ViewModel;
using WinGuiV5.Utilities;
using Garrimex.Asyncapi.Messages;
using System.Windows.Threading;
using System.Linq.Expressions;
using SmartFormat;
using WinGuiV5.Properties;
using WinGuiV5.Windows;
using WinGuiV5.Windows.SelectedContents;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Converters;


namespace WinGuiV5.Model
{
    /// <summary>
    /// Model behind the contacts page; it is also the selectable content host that registers itself
    /// with the content switcher.
    /// </summary>
    class UsersModel : ZenlavoModelBase, ICreatableModel, IDisposable,ISelectedContentHost
    {
        //Private vars
        AdditionalContentSwitcher selectedSwitcher;
        /// <summary>
        /// Sort mode read from the global user data in Initialize; it is applied only once, after
        /// the first full load with isFirstTime set.
        /// </summary>
        UserSortTpye savedSort;
        bool savedSortIsAscending = true;

        //Public
        public UsersViewModel UsersVM { get; set; }

        /// <summary>
        /// Supplies the tresor and tresor member dictionaries; the loaders return early while it is
        /// null, so nothing is built before Initialize sets it.
        /// </summary>
        UserSpecificObjects CurrentUser { get; set; }
        FileOpener FileOpener { get; set; }

        public GlobalSelectedUsers GlobalAdditionalContent { get; set; }

        /// <summary>
        /// The view model is created here so that GetViewModel returns it even before Initialize
        /// has run.
        /// </summary>
        public UsersModel() { 
            UsersVM = new UsersViewModel();
        }

        public object GetViewModel() { return UsersVM; }



        public void Initialize(IModelInputParameters parameters)
        {
            // Created before the parameter check; the remove-contact command switches to this
            // content when the contact being deleted is the selected one.
            GlobalAdditionalContent = new GlobalSelectedUsers() { DataContext = UsersVM };
            // Only UsersModelInputParameters are accepted; any other parameter type, or null,
            // throws before any state is set.
            if (parameters is UsersModelInputParameters == false)
                throw new Exception("Invalid user model creation");


            this.CurrentUser = (parameters as UsersModelInputParameters).CurrentUser;
            this.FileOpener = (parameters as UsersModelInputParameters).FileOpener;
            this.selectedSwitcher = (parameters as UsersModelInputParameters).ContentSwitcher;

            selectedSwitcher.RegisterSelectable(this);

            // Copied once here; later changes made through SaveSortModeCommand are written to the
            // global data only, not back into these fields.
            this.savedSort = CurrentUser.Global.GlobalSpecificData.UserSortMode;
            this.savedSortIsAscending = CurrentUser.Global.GlobalSpecificData.UserSortDirectionAscending;


            // Expects a tuple of an e-mail and a tresor id, and opens the cloud browser for that
            // tresor; any other argument is ignored.
            UsersVM.TresorCommand = new AsyncDelegateCommand(async (arg) =>
            {
                if (arg is Tuple<string, TresorId> == false)
                    return;
                var t = arg as Tuple<string, TresorId>;

                await FileOpener.ShowCloudBrowser(t.Item2, "");
            });

            // Shows the shared-tresors window for the given contact as a modal dialog;
            // non-UserViewModel arguments do nothing.
            UsersVM.OpenSharingCommand = new AsyncDelegateCommand(async (arg) =>
            {
                if (arg is UserViewModel == false)
                    return;
                var t = arg as UserViewModel;

                await openSharingTresors(t);

            });

            // Persists the chosen sort; any TriBool other than True is stored as descending.
            UsersVM.SaveSortModeCommand = new DelegateCommand(arg =>
            {
                if (!(arg is Tuple<UserSortTpye, TriBool>))
                    return;
                var t = arg as Tuple<UserSortTpye, TriBool>;

                CurrentUser.Global.GlobalSpecificData.UserSortMode = t.Item1;
                CurrentUser.Global.GlobalSpecificData.UserSortDirectionAscending = t.Item2 == TriBool.True;
            });

            // Removes one contact from one tresor, where Item1 is the e-mail and Item2 is the
            // tresor id. Four lookups (tresor, contact, member list, member) each log and return
            // on failure before the confirmation dialog is shown, so the core is only called once
            // every piece has been found and the user has agreed.
            UsersVM.RemoveUserCommand = new AsyncDelegateCommand(async (arg) =>
            {
                if (arg is Tuple<string, TresorId> == false)
                    return;
                var toRemove = arg as Tuple<string, TresorId>;

                if (!CurrentUser.Tresors.ContainsKey(toRemove.Item2))
                {
                    await App.Current.Logger.LogError("No tresor with ID to kick out user");
                    return;
                }
                var tresor = CurrentUser.Tresors[toRemove.Item2];
                var user = UsersVM.Users.FirstOrDefault(x => x.Email.ToLower().Equals(toRemove.Item1.ToLower(), StringComparison.InvariantCultureIgnoreCase));
                if (user == null)
                {
                    await App.Current.Logger.LogError("No contact with email to kick out from tresor");
                    return;
                }

                if (!CurrentUser.TresorMembers.ContainsKey(toRemove.Item2))
                {
                    await App.Current.Logger.LogError("No tresor in tresor members with ID to kick out user");
                    return;
                }

                var tresorMembers = CurrentUser.TresorMembers[toRemove.Item2];
                var tresorMember = tresorMembers.FirstOrDefault(x => x.Proto.User.Email.ToLower().Equals(toRemove.Item1, StringComparison.InvariantCultureIgnoreCase));
                if (tresorMember == null)
                {
                    await App.Current.Logger.LogError("No tresor member with ID to kick out");
                    return;
                }

                if (!await MessageBoxShows.ShowSomeQuestionDialogAsync(Smart.Format(Resources.Users_RemoveConfirmal, user.Name, tresor.Name),
                    Resources.MessageBox_Yes, Resources.MessageBox_No, MessageBoxIconTypes.Warning)) return;

                try
                {
                    // The core removes the member by its tresor-member id, not by the contact id.
                    await TheCore.RemoveTresorMemberAsync(tresorMember.Id, toRemove.Item2);

                    // Updates the contact locally instead of reloading. For example, a contact
                    // shown with ShareCount 3 drops to 2 and loses that tresor's entry; if no
                    // entry exists for the tresor, the count stays unchanged.
                    var shr = user.SharedTresors.FirstOrDefault(x => object.Equals(x.TresorId, toRemove.Item2));
                    if (shr != null)
                    {
                        user.SharedTresors.Remove(shr);
                        user.ShareCount--;
                    }
                }
                catch (Exception ex)
                {
                    await App.Current.Logger.LogError("Fialed to remove user!", ex);
                    await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.Users_FailedToRemove, Resources.MessageBox_OK, MessageBoxIconTypes.Error, true);
                }
            });

            // Deletes a whole contact after a Remove/Cancel confirmation, then refreshes the full
            // list in the background.
            UsersVM.RemoveWholeContactButton = new AsyncDelegateCommand(async arg =>
            {
                if (!(arg is UserViewModel))
                    return;
                var user = arg as UserViewModel;

                if (await MessageBoxShows.ShowSomeQuestionDialogAsync(Smart.Format(Resources.Users_RemoveContactConfirm, user.Name, user.Email),
                    Resources.MessageBox_Remove, Resources.MessageBox_Cancel, MessageBoxIconTypes.Warning, Resources.Users_RemoveContactConfirmDescription) == false)
                    return;

                var id = user.Id;
                // Moves the switcher to the global content before deleting, so the
                // selected-content area is not left showing the contact being removed.
                if (UsersVM.SelectedUser != null && UsersVM.SelectedUser.Id.Equals(id))
                    selectedSwitcher.ChangeSelected(GlobalAdditionalContent);
                try
                {
                    await TheCore.DeleteContactAsync(id);
                }
                catch (CoreException ex)
                {
                    // A FileSystemModifyNotAllowed error gets its own message, and any other core
                    // error gets a generic one. Exceptions that are not CoreException are only
                    // logged.
                    if (ex.Error.Code == Garrimex.Asyncapi.Messages.Error.Types.ErrorCode.FileSystemModifyNotAllowed)
                        await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.Users_CannotDeleteDomainUser, Resources.MessageBox_OK, MessageBoxIconTypes.Error, true);
                    else
                        await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.Users_RemoveContactError, Resources.MessageBox_OK, MessageBoxIconTypes.Error, true);
                    await App.Current.Logger.LogError("Remove contact error", ex);
                }
                catch (Exception ex)
                {
                    await App.Current.Logger.LogError("Remove contact error", ex);
                }


                // The reload runs whether or not the delete succeeded. It is silent, so the
                // loading flags are not touched, and the command finishes without waiting for it.
                Task.Run(async () =>
                {
                    await AddAllUsersAndCountAllTresors(true, false);
                });

            });

            // When a non-null user becomes selected, it is highlighted and reported to
            // SelectionChanged listeners; clearing the selection raises nothing.
            this.UsersVM.OnDangerousPropertyChanged(x => UsersVM.SelectedUser, () =>
            {
                if (UsersVM.SelectedUser != null)
                {
                    UsersVM.SelectedUser.IsHighlighted = true;

                    SelectionChanged?.Invoke(UsersVM.SelectedUser);
                }
            });


            // Added and state-changed contacts share one handler, because both rebuild a single
            // contact through addOrUpdateContact.
            ZenlavoModelBase.TheCore.ContactRemovedEvent += TheCore_ContactRemovedEvent;
            ZenlavoModelBase.TheCore.ContactAddedEvent += TheCore_ContactStateEvent;
            ZenlavoModelBase.TheCore.ContactStateEvent += TheCore_ContactStateEvent;
        }

        async Task openSharingTresors(UserViewModel hostUser)
        {
            var win = new SharedTresorsWindow() { DataContext = hostUser, HostWindow = App.Current.ModalHost };
            await App.Current.ModalHost.ShowModalDialogAsync(win);
        }

        /// <summary>
        /// Rebuilds one contact from a core event using the same e-mail matching as the full load.
        /// Tresor names come from CurrentUser.Tresors here rather than from the core's tresor
        /// states. Example: if the e-mail appears in the member lists of two tresors, ShareCount
        /// becomes 2 and two SharedTresorViewModels are attached.
        /// </summary>
        void addOrUpdateContact(ProtoWrapper<ContactState> item)
        {
            Garrimex.Asyncapi.Messages.ContactState contactState = item.Proto;

            // The display name joins the first and last names with a single space, so a contact
            // with an empty last name still ends with a trailing space.
            UserViewModel userTemp = new UserViewModel(UsersVM, item.Id)
            {
                Name = contactState.FirstName + " " + contactState.LastName,
                FirstName = contactState.FirstName,
                LastName = contactState.LastName,
                Email = contactState.Email,
                ContactState = contactState.Type,
            };
            Dictionary<TresorId, List<TresorMemberState>> tresorReadyUsers = new Dictionary<TresorId, List<TresorMemberState>>();
            Dictionary<TresorId, string> tresorNames = new Dictionary<TresorId, string>();

            if (CurrentUser == null)
                return;
            foreach (var item2 in CurrentUser.Tresors)
            {
                // CurrentUser is checked again on every pass; if it is null, the method returns
                // without touching the view model.
                if (CurrentUser == null)
                    return;
                if (CurrentUser.TresorMembers.ContainsKey(item2.Key))
                {
                    var protoTresorMembers = CurrentUser.TresorMembers[item2.Key];

                    tresorReadyUsers.Add(item2.Key, protoTresorMembers.Select(x => x.Proto).ToList());
                }
                // A name is recorded for every tresor, but a member list only for tresors present
                // in TresorMembers, so only those can count as shared.
                tresorNames.Add(item2.Key, item2.Value.Name);
            }


            Dictionary<UserViewModel, List<SharedTresorViewModel>> allShrds = new Dictionary<UserViewModel, List<SharedTresorViewModel>>();

            int outerSharedTresorCount = 0;
            List<SharedTresorViewModel> localSharedTresors = new List<SharedTresorViewModel>();
            foreach (var tresorReadyUser in tresorReadyUsers)
            {
                try
                {
                    // Both sides are lower-cased before comparing. The first matching member
                    // supplies the role, taken from its permission, and the CanRemove flag.
                    if (tresorReadyUser.Value.Any(x => x.User.Email.ToLower().Equals(userTemp.Email.ToLower())))
                    {
                        outerSharedTresorCount++;
                        var actUser = tresorReadyUser.Value.First(x => x.User.Email.ToLower().Equals(userTemp.Email.ToLower()));
                        localSharedTresors.Add(new SharedTresorViewModel(tresorNames[tresorReadyUser.Key], tresorReadyUser.Key, ShareModel.RoleFromPermission(actUser.Permission), userTemp, actUser.CanRemove));
                    }
                }
                catch (Exception ex)
                {
                    App.Current.Logger.LogError("Failed to get tresor for a user in contacts list!", ex);
                }
            }


            userTemp.ShareCount = outerSharedTresorCount;
            allShrds.Add(userTemp, localSharedTresors);

            // The view model is only changed on the GUI thread, at idle priority; UpdateUser
            // receives the newly built instance along with its shared tresors.
            RunOnGui(() =>
            {
                try
                {
                    foreach (var allShr in allShrds)
                        allShr.Key.SharedTresors.AddRange(allShr.Value);
                    UsersVM.UpdateUser(userTemp);
                }
                catch (Exception ex)
                {
                    App.Current.Logger.LogError("Failed to update contacts list on UI!", ex);
                }
            }, DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// Full reload in two phases: first fetch the contacts, then match each one against the
        /// member lists of every tresor the core reports. When silent is true, IsUserListLoading
        /// and IsUserListLoadFailed are left untouched, so background refreshes show no spinner or
        /// error state.
        /// </summary>
        public async Task AddAllUsersAndCountAllTresors(bool silent = false, bool isFirstTime = false)
        {
            if (!silent)
            {
                UsersVM.IsUserListLoading = true;
                UsersVM.IsUserListLoadFailed = false;
            }

            if (CurrentUser == null)
                return;
            var usersTemp = new List<UserViewModel>();

            try
            {
                // If fetching contacts fails, the reload stops and the current list is kept.
                var contactStatess = await TheCore.GetContactStatesAsync();
                foreach (var item in contactStatess)
                {
                    Garrimex.Asyncapi.Messages.ContactState contactState = item.Proto;

                    usersTemp.Add(new UserViewModel(UsersVM, item.Id)
                    {
                        Name = contactState.FirstName + " " + contactState.LastName,
                        FirstName = contactState.FirstName,
                        LastName = contactState.LastName,
                        Email = contactState.Email,
                        ContactState = contactState.Type,
                    });
                }

            }
            catch (Exception ex)
            {
                App.Current.Logger.LogError("Failed to init contacts loading!", ex);
                if (!silent)
                {
                    UsersVM.IsUserListLoading = false;
                    UsersVM.IsUserListLoadFailed = true;
                }
                return;
            }
            try
            {
                Dictionary<TresorId, List<TresorMemberState>> tresorReadyUsers = new Dictionary<TresorId, List<TresorMemberState>>();
                Dictionary<TresorId, string> tresorNames = new Dictionary<TresorId, string>();

                if (CurrentUser == null)
                    return;
                // The tresor list here comes from the core rather than from CurrentUser.Tresors. A
                // failure for one tresor is logged and the loop moves on to the next.
                foreach (var item2 in await TheCore.GetTresorStatesAsync())
                {
                    try
                    {
                        if (CurrentUser == null)
                            return;
                        if (CurrentUser.TresorMembers.ContainsKey(item2.TresorId))
                        {

                            var protoTresorMembers = CurrentUser.TresorMembers[item2.TresorId];

                            tresorReadyUsers.Add(item2.TresorId, protoTresorMembers.Select(x => x.Proto).ToList());
                        }
                        tresorNames.Add(item2.TresorId, item2.Proto.Name);
                    }
                    catch (Exception ex)
                    {
                        App.Current.Logger.LogError("Failed to get users for a tresor in contacts list!", ex);
                    }
                }


                Dictionary<UserViewModel, List<SharedTresorViewModel>> allShrds = new Dictionary<UserViewModel, List<SharedTresorViewModel>>();

                // Every contact is checked against every tresor's member list, so the work grows
                // with contacts × tresors × members.
                foreach (var user in usersTemp)
                {
                    int outerSharedTresorCount = 0;
                    List<SharedTresorViewModel> localSharedTresors = new List<SharedTresorViewModel>();
                    foreach (var tresorReadyUser in tresorReadyUsers)
                    {
                        try
                        {
                            if (tresorReadyUser.Value.Any(x => x.User.Email.ToLower().Equals(user.Email.ToLower())))
                            {
                                outerSharedTresorCount++;
                                var actUser = tresorReadyUser.Value.First(x => x.User.Email.ToLower().Equals(user.Email.ToLower()));
                                localSharedTresors.Add(new SharedTresorViewModel(tresorNames[tresorReadyUser.Key], tresorReadyUser.Key, ShareModel.RoleFromPermission(actUser.Permission), user, actUser.CanRemove));
                            }
                        }
                        catch (Exception ex)
                        {
                            App.Current.Logger.LogError("Failed to get tresor for a user in contacts list!", ex);
                        }
                    }

                    user.ShareCount = outerSharedTresorCount;
                    allShrds.Add(user, localSharedTresors);
                }

                // The loading flags are cleared in the same GUI callback that applies the new
                // list, so the spinner ends when the data appears.
                RunOnGui(() =>
                {
                    if (!silent)
                    {
                        UsersVM.IsUserListLoading = false;
                        UsersVM.IsUserListLoadFailed = false;
                    }
                    try
                    {
                        foreach (var allShr in allShrds)
                            allShr.Key.SharedTresors.AddRange(allShr.Value);
                        UsersVM.UpdateUsers(usersTemp);
                    }
                    catch (Exception ex)
                    {
                        App.Current.Logger.LogError("Failed to update contacts list on UI!", ex);
                    }

                    // The saved sort is posted as another idle dispatcher item, so it runs only
                    // after this callback, including UpdateUsers, has finished.
                    if (isFirstTime)
                    {
                        RunOnGui(() =>
                        {
                            if (UsersVM != null && CurrentUser != null)
                            {
                                // The stored bool is converted back to a TriBool; for example,
                                // false becomes TriBool.False for a descending sort.
                                TriBool savedSortDir = savedSortIsAscending ? TriBool.True : TriBool.False;
                                switch (savedSort)
                                {
                                    case UserSortTpye.name:
                                        UsersVM.ChangeSortingMode(UserSortTpye.name, savedSortDir, false);
                                        break;
                                    case UserSortTpye.tresors:
                                        UsersVM.ChangeSortingMode(UserSortTpye.tresors, savedSortDir, false);
                                        break;
                                    case UserSortTpye.email:
                                        UsersVM.ChangeSortingMode(UserSortTpye.email, savedSortDir, false);
                                        break;
                                    // Any sort value other than name, tresors or email falls back
                                    // to sorting by name.
                                    default:
                                        UsersVM.ChangeSortingMode(UserSortTpye.name, savedSortDir, false);
                                        break;
                                }
                            }
                        }, DispatcherPriority.ApplicationIdle);
                    }
                }, DispatcherPriority.ApplicationIdle);

            }
            catch (Exception ex)
            {
                // Errors from the tresor phase land here and, unless silent, mark the list as
                // failed to load.
                App.Current.Logger.LogError("Failed to load user list, managed exception!", ex);
                if (!silent)
                {
                    UsersVM.IsUserListLoading = false;
                    UsersVM.IsUserListLoadFailed = true;
                }
            }
        }





        /// <summary>
        /// Forwards both added and changed contacts to addOrUpdateContact, which does its own GUI
        /// marshalling.
        /// </summary>
        void TheCore_ContactStateEvent(CoreBase core, Zenlavo.AsyncCore.ManagedWrapper.ProtoWrapper<ContactState> arg)
        {

            addOrUpdateContact(arg);
        }

        /// <summary>
        /// Unsubscribes the same three handlers that Initialize attached; the view model and the
        /// switcher registration are left as they are.
        /// </summary>
        public void Dispose()
        {
            ZenlavoModelBase.TheCore.ContactStateEvent -= TheCore_ContactStateEvent;
            ZenlavoModelBase.TheCore.ContactAddedEvent -= TheCore_ContactStateEvent;
            ZenlavoModelBase.TheCore.ContactRemovedEvent -= TheCore_ContactRemovedEvent;
        }

        /// <summary>
        /// A removal carries no contact data, so only the id is used to drop the row, on the GUI
        /// thread at idle priority.
        /// </summary>
        void TheCore_ContactRemovedEvent(CoreBase core, Zenlavo.AsyncCore.ManagedWrapper.ProtoWrapper<Garrimex.Asyncapi.Messages.Empty> arg)
        {
            RunOnGui(() =>
            {
                UsersVM.RemoveUser(arg.Id);
            }, DispatcherPriority.ApplicationIdle);

        }

        /// <summary>
        /// Returns the selected user, or null when nothing is selected.
        /// </summary>
        public ISelectedContentOperator GetSelectedContent()
        {
            return UsersVM.SelectedUser;
        }

        #region ISelectedContentHost 

        /// <summary>
        /// Raised from the SelectedUser change handler set up in Initialize, only for a non-null
        /// selection.
        /// </summary>
        public event Action<ISelectedContentOperator> SelectionChanged;

        #endregion

    }

    /// <summary>
    /// Extends the current-user parameters, whose CurrentUser is read in Initialize, with the
    /// content switcher and file opener that UsersModel also needs.
    /// </summary>
    internal class UsersModelInputParameters : CurrentUserInputParameters
    {
        public AdditionalContentSwitcher ContentSwitcher { get; set; }
        public FileOpener FileOpener { get; set; }
    }
}
