/*
 * Backs the contacts list: it fills a UsersViewModel with contacts from the core, adds the tresors
 * each contact shares with the user, and supplies the side-panel selection for the switcher. The
 * constructor resolves services and creates an empty view model. Initialize runs once: it
 * registers with the selection switcher, installs every command, subscribes to core events and
 * starts the first load in the background. Both the full reload and the added/changed contact
 * events go through AddOrUpdateContactAsync, which rebuilds one contact from the core cache and
 * applies it on the UI thread. Dispose detaches the four handlers that Initialize attached.
 */
using Communication;
using GalaSoft.MvvmLight.Ioc;
using SmartFormat;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows.Threading;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Converters;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;
using WinGuiV5.Windows;
using WinGuiV5.Windows.SelectedContents;

namespace WinGuiV5.Model
{
    /// <summary>
    /// Acts as the selection host for the contacts area: the switcher asks it for the current
    /// content through GetSelectedContent and listens to SelectionChanged.
    /// </summary>
    class UsersModel : ZenlavoModelBase, ICreatableModel, IDisposable, ICacheableModel, ISelectedContentHost, IInitializableModel
    {
        #region ViewModels
        public bool IsInitialized { get; set; }
        public UsersViewModel UsersVm { get; set; }
        public GlobalSelectedSkeleton GlobalAdditionalContent { get; set; }
        #endregion

        #region Fields
        private readonly IUserSpecificObjectsService _userSpecificObjectsService;
        private readonly IAdditionalContentSwitcherService _additionalContentSwitcherService;
        private readonly ICloudBrowserService _cloudBrowserService;
        private readonly ICoreService _coreService;
        /// <summary>
        /// Assigned in Initialize, so Reinit and the remove-contact command depend on Initialize
        /// having run first.
        /// </summary>
        private AdditionalContentSwitcher selectedSwitcher;

        /// <summary>
        /// Both sort fields are copied from the user's global data in Initialize, and
        /// SaveSortModeCommand writes that data.
        /// </summary>
        private bool savedSortIsAscending = true;
        private UserSortTpye savedSort;
        /// <summary>
        /// Non-null only while the shared-tresors dialog is open, so that contact updates arriving
        /// meanwhile can replace the dialog's user.
        /// </summary>
        private SharedTresorsViewModel sharedTresorsVm;
        #endregion

        #region Properties
        /// <summary>
        /// Set before any other setup, so a second Initialize call does nothing, even while the
        /// first load is still running.
        /// </summary>
        public bool InitializationStarted { get; private set; }
        #endregion
        #region Constructors
        /// <summary>
        /// Commands, subscriptions and data are not set here. Until Initialize is called, the view
        /// model has no commands and no users.
        /// </summary>
        public UsersModel()
        {
            _userSpecificObjectsService = SimpleIoc.Default.GetInstance<IUserSpecificObjectsService>();
            _additionalContentSwitcherService = SimpleIoc.Default.GetInstance<IAdditionalContentSwitcherService>();
            _cloudBrowserService = SimpleIoc.Default.GetInstance<ICloudBrowserService>();
            _coreService = SimpleIoc.Default.GetInstance<ICoreService>();

            UsersVm = new UsersViewModel
            {
            };
        }
        #endregion

        #region Interface implementations
        public object GetViewModel() => UsersVm;
        public void Initialize(IModelInputParameters parameters)
        {
            if (InitializationStarted)
            {
                return;
            }
            InitializationStarted = true;

            // The model registers itself before it selects the global skeleton, so the side panel
            // opens on general contact content rather than on a user.
            GlobalAdditionalContent = new GlobalSelectedSkeleton(SkeletonType.Contact);
            selectedSwitcher = _additionalContentSwitcherService.Selectioner;

            var currentUser = _userSpecificObjectsService.UserSpecificObjects;

            selectedSwitcher.RegisterSelectable(this);
            selectedSwitcher.ChangeSelected(GlobalAdditionalContent);

            savedSort = currentUser.Global.GlobalSpecificData.UserSortMode;
            savedSortIsAscending = currentUser.Global.GlobalSpecificData.UserSortDirectionAscending;
            // Only the TresorId half of the tuple is used. It opens the cloud browser at that
            // tresor with an empty second argument.
            UsersVm.TresorCommand = new AsyncDelegateCommand(async (object arg) =>
            {
                if (!(arg is Tuple<String, TresorId>)) return;
                Tuple<String, TresorId> pair = arg as Tuple<String, TresorId>;
                await _cloudBrowserService.ShowCloudBrowserAsync(pair.Item2, "");
            });
            UsersVm.OpenSharingCommand = new AsyncDelegateCommand(async (object args) =>
            {
                if (!(args is UserViewModel)) return;
                UserViewModel user = args as UserViewModel;
                await OpenSharingTresorsAsync(user);
            });
            // Any TriBool other than True is stored as descending, so an indeterminate direction
            // is saved as false.
            UsersVm.SaveSortModeCommand = new DelegateCommand(arg =>
            {
                var pair = arg as Tuple<UserSortTpye, TriBool>;
                if (pair == null) return;

                currentUser.Global.GlobalSpecificData.UserSortMode = pair.Item1;
                currentUser.Global.GlobalSpecificData.UserSortDirectionAscending = pair.Item2 == TriBool.True;
            });
            // Four lookups run before any prompt: the tresor in the cache, the contact in the
            // list, the member list, and the member itself. Each miss logs an error and returns
            // without showing a dialog.
            UsersVm.RemoveUserCommand = new AsyncDelegateCommand(async arg =>
            {

                if (!(arg is Tuple<string, TresorId>))
                {
                    return;
                }
                Tuple<string, TresorId> toRemove = arg as Tuple<string, TresorId>;

                if (!_coreService.Cache.Tresors.ContainsKey(toRemove.Item2))
                {
                    await App.Current.Logger.LogErrorAsync("No tresor with ID to kick out user");
                    return;
                }
                TresorState tresor = _coreService.Cache.Tresors[toRemove.Item2].Proto;

                UserViewModel user = UsersVm.Users.FirstOrDefault(x => x.Email.ToLower().Equals(toRemove.Item1.ToLower(), StringComparison.InvariantCultureIgnoreCase));
                if (user == null)
                {
                    await App.Current.Logger.LogErrorAsync("No contact with email to kick out from tresor");

                    return;
                }

                if (!_coreService.Cache.TresorMembers.ContainsKey(toRemove.Item2))
                {
                    await App.Current.Logger.LogErrorAsync("No tresor in tresor members with ID to kick out user");

                    return;
                }
                List<ProtoWrapper<TresorMemberState>> members = _coreService.Cache.TresorMembers[toRemove.Item2];

                var tresorMember = members.FirstOrDefault(x => x.Proto.User.Email.ToLower().Equals(toRemove.Item1, StringComparison.InvariantCultureIgnoreCase));
                if (tresorMember == null)
                {
                    await App.Current.Logger.LogErrorAsync("No tresor member with ID to kick out");
                    return;
                }
                // The question is asked only after every lookup has succeeded, so the user is
                // never asked to confirm a removal that cannot be sent.
                bool confirm = await MessageBoxShows.ShowSomeQuestionDialogAsync(Smart.Format(Resources.Users_RemoveConfirmal, user.Name, tresor.Name),
                    Resources.MessageBox_Yes, Resources.MessageBox_No, MessageBoxIconTypes.Warning);
                if (!confirm) return;
                try
                {
                    await TheCore.RemoveTresorMemberAsync(tresorMember.Id, toRemove.Item2);
                    // Local state is pruned only after the core call returns without throwing, and
                    // ShareCount is reset from the list so the two stay equal.
                    var toRemoveTresor = user.SharedTresors.FirstOrDefault(x => Equals(x.TresorId, toRemove.Item2));

                    if (toRemoveTresor != null)
                    {
                        user.SharedTresors.Remove(toRemoveTresor);
                        user.ShareCount = user.SharedTresors.Count;
                    }

                }
                catch (CoreException ex)
                {
                    // CoreException is caught first so that its error code can be passed to the
                    // dialog. Other exceptions show the same message without a code.
                    await App.Current.Logger.LogErrorAsync("Fialed to remove user!", ex);
                    await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.Users_FailedToRemove, Resources.MessageBox_OK, MessageBoxIconTypes.Error, ex.GetErrorCodeOrNoError());

                }
                catch (Exception ex)
                {
                    await App.Current.Logger.LogErrorAsync("Fialed to remove user!", ex);
                    await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.Users_FailedToRemove, Resources.MessageBox_OK, MessageBoxIconTypes.Error);

                }
            });
            // Removes the contact itself, not just one tresor membership, after asking for
            // confirmation.
            UsersVm.RemoveWholeContactButton = new AsyncDelegateCommand(async arg =>
            {
                if (!(arg is UserViewModel)) return;
                UserViewModel user = arg as UserViewModel;
                bool confirm = await MessageBoxShows.ShowSomeQuestionDialogAsync(Smart.Format(Resources.Users_RemoveContactConfirm, user.Name, user.Email), Resources.MessageBox_Remove, Resources.MessageBox_Cancel, MessageBoxIconTypes.Warning, Resources.Users_RemoveContactConfirmDescription);
                if (!confirm) return;

                Id id = user.Id;
                // If the contact being deleted is the selected one and this view is active, the
                // side panel switches back to global content before the delete is issued.
                if (UsersVm.SelectedUser != null && UsersVm.SelectedUser.Id.Equals(id) && IsActive)
                {
                    selectedSwitcher.ChangeSelected(GlobalAdditionalContent);
                }
                try
                {
                    await TheCore.DeleteContactAsync(id);
                }
                catch (CoreException ce)
                {
                    // UserNotFound gets its own message text. Every other core error uses the
                    // generic remove-contact message.
                    if (ce.Error.Code == Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode.UserNotFound)
                    {
                        await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.Users_CannotDeleteDomainUser, Resources.MessageBox_OK, MessageBoxIconTypes.Error, ce.GetErrorCodeOrNoError());
                    }
                    else
                    {

                        await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.Users_RemoveContactError, Resources.MessageBox_OK, MessageBoxIconTypes.Error, ce.GetErrorCodeOrNoError());
                    }
                    await App.Current.Logger.LogErrorAsync("Remove contact error", ce);

                }
                catch (Exception e)
                {
                    // Non-core exceptions are only logged, and no dialog is shown.
                    await App.Current.Logger.LogErrorAsync("Remove contact error", e);

                }
                // The list is reloaded whether the delete succeeded or failed. With silent set,
                // the start of the load does not touch the loading or failure flags.
                await Task.Run(async () =>
                {
                    await AddAllUsersAndCountAllTresorsAsync(true);
                });

            });
            UsersVm.OpenTresorsTab = new DelegateCommand(a => SimpleIoc.Default.GetInstance<IMainService>().MainModel.MainWindowVm.AllTresorsSelected = true);
            // A null selection is ignored. Only a non-null user gets highlighted and passed to
            // SelectionChanged subscribers.
            UsersVm.OnDangerousPropertyChanged(x => UsersVm.SelectedUser, () =>
            {
                if (UsersVm.SelectedUser != null)
                {
                    UsersVm.SelectedUser.IsHighlighted = true;
                    SelectionChanged?.Invoke(UsersVm.SelectedUser);
                }
            });

            TheCore.ContactRemovedEvent += TheCore_ContactRemovedEvent;
            // Added and changed contacts share one handler because both carry a ContactState
            // wrapper, and AddOrUpdateContactAsync handles both cases.
            TheCore.ContactAddedEvent += TheCore_ContactStateEvent; ;
            TheCore.ContactStateEvent += TheCore_ContactStateEvent;
            CoreBase.GlobalStateEvent += Core_GlobalStateEvent;

            // The first load is not awaited, so Initialize returns at once and any failure is
            // absorbed by the quiet fire-and-forget wrapper.
            TaskUtilities.FireAndForgetQuietAsync(InnerInitAsync());

        }

        /// <summary>
        /// Only the TimedOut network state counts as lost, and any exception from the assignment
        /// goes to the shared error handler.
        /// </summary>
        private void Core_GlobalStateEvent(GlobalState arg)
        {
            ErrorHandlers.ErrorHandlerUtils.HandleExceptions(() => UsersVm.IsNetworkLost = arg.NetworkState == GlobalState.Types.NetworkState.TimedOut);
        }

        /// <summary>
        /// The contacts load comes first. A failing global state request afterwards is swallowed so
        /// that it cannot fault the background task.
        /// </summary>
        private async Task InnerInitAsync()
        {
            await AddAllUsersAndCountAllTresorsAsync(isFirstTime: true);
            try
            {
                await CoreBase.GetGlobalStateAsync(default);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Re-entry after the first Initialize: it reannounces the current user to the switcher, or
        /// shows global content when nothing is selected.
        /// </summary>
        public void Reinit(IModelInputParameters parameters)
        {
            if (UsersVm.SelectedUser != null)
            {
                SelectionChanged?.Invoke(UsersVm.SelectedUser);

            }
            else
            {
                selectedSwitcher.ChangeSelected(GlobalAdditionalContent);
            }

        }


        public bool IsActive { get; set; }

        #endregion

        #region Private methods


        /// <summary>
        /// A new view model is created for each dialog. The field is cleared after the awaited
        /// dialog returns, which ends contact updates to it.
        /// </summary>
        private async Task OpenSharingTresorsAsync(UserViewModel hostUser)
        {
            sharedTresorsVm = SimpleIoc.Default.GetNewInstance<SharedTresorsViewModel>();
            SharedTresorsViewModelNavigationParameter navParam = new SharedTresorsViewModelNavigationParameter
            {
                User = hostUser
            };
            await DialogService.ShowDialogAsync(sharedTresorsVm, new DialogParameters(), navParam);
            sharedTresorsVm = null;
        }

        #endregion

        #region Async methods
        /// <summary>
        /// Builds a fresh UserViewModel for one contact from cache data, never from the existing
        /// list entry. Contacts whose Source has neither Manual nor NimbusInvite are ignored.
        /// </summary>
        private async Task AddOrUpdateContactAsync(ProtoWrapper<ContactState> item)
        {
            ContactState proto = item.Proto;
            if (!proto.Source.Contains(ContactState.Types.Source.Manual) && !proto.Source.Contains(ContactState.Types.Source.NimbusInvite)) return;

            var userTemp = new UserViewModel(UsersVm, item.Id)
            {
                Name = proto.FirstName + " " + proto.LastName,
                FirstName = proto.FirstName,
                LastName = proto.LastName,
                Email = proto.EmailOrDomain,
                CanRemove = proto.CanDelete
            };

            // Hidden tresors are skipped entirely. Names are kept for every visible tresor, but
            // membership only for those listed in the contact's CommonTresor that also have a
            // member list in the cache.
            Dictionary<TresorId, List<TresorMemberState>> allShared = new Dictionary<TresorId, List<TresorMemberState>>();
            Dictionary<TresorId, String> tresorNames = new Dictionary<TresorId, string>();
            foreach (var tresor in _coreService.Cache.Tresors)
            {
                if (tresor.Value.Proto.IsHidden) continue;
                if (_coreService.Cache.TresorMembers.ContainsKey(tresor.Key))
                {
                    if (proto.CommonTresor.Contains(tresor.Key.Value))
                    {
                        var tresorMembers = _coreService.Cache.TresorMembers[tresor.Key];
                        allShared.Add(tresor.Key, tresorMembers.Select(x => x.Proto).ToList());
                    }
                }
                tresorNames.Add(tresor.Key, tresor.Value.Proto.Name);
            }
            // Holds only the one contact built here, and is kept as a map so the UI step can apply
            // it in a loop.
            var allShrds = new Dictionary<UserViewModel, List<SharedTresorViewModel>>();
            int inTres = 0;
            List<SharedTresorViewModel> shrds = new List<SharedTresorViewModel>();
            foreach (var toAdd in allShared)
            {
                try
                {
                    // Example: CommonTresor holds A and B, and both have member lists. If only A's
                    // list contains the contact's email, in any letter case, then inTres ends at 1
                    // and one SharedTresorViewModel for A is added.
                    if (toAdd.Value.Any(x => x.User.Email.ToLower().Equals(userTemp.Email.ToLower())))
                    {
                        inTres++;
                        var member = toAdd.Value.First(x => x.User.Email.ToLower().Equals(userTemp.Email.ToLower()));
                        shrds.Add(new SharedTresorViewModel(tresorNames[toAdd.Key], toAdd.Key, member.Permission.ToRoles(), userTemp, member.CanRemove));
                    }

                }
                catch (Exception ex)
                {
                    await App.Current.Logger.LogErrorAsync("Failed to get tresor for a user in contacts list!", ex);

                }
            }
            userTemp.ShareCount = inTres;
            allShrds.Add(userTemp, shrds);
            // All changes to bound collections happen on the dispatcher at ApplicationIdle, after
            // the cache has been read off the UI thread.
            await RunOnGuiAsync(() =>
            {
                try
                {
                    foreach (var pair in allShrds)
                    {
                        pair.Key.SharedTresors.AddRange(pair.Value);
                    }
                    // The rebuilt instance goes to UsersVm.UpdateUser, and an open sharing dialog
                    // is repointed to the same new instance.
                    UsersVm.UpdateUser(userTemp);
                    if (sharedTresorsVm != null)
                    {
                        sharedTresorsVm.User = userTemp;
                    }
                }
                catch (Exception ex)
                {
                    TaskUtilities.FireAndForgetUnsafeAsync(App.Current.Logger.LogErrorAsync("Failed to update contacts list on UI!", ex));

                }

            }, DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// Reloads every contact in sequence. When silent is true, the loading and failure flags
        /// are not set at the start, but the finally block still clears IsUserListLoading.
        /// </summary>
        public async Task AddAllUsersAndCountAllTresorsAsync(bool silent = false, bool isFirstTime = false)
        {
            if (!silent)
            {
                UsersVm.IsUserListLoading = true;
                UsersVm.IsUserListLoadFailed = false;
            }
            try
            {
                try
                {

                    var contacts = await TheCore.GetContactStatesAsync();

                    foreach (var item in contacts)
                    {
                        // This is the same source filter as inside AddOrUpdateContactAsync, so
                        // only Manual or NimbusInvite contacts are rebuilt.
                        if (item.Proto.Source.Contains(ContactState.Types.Source.NimbusInvite) || item.Proto.Source.Contains(ContactState.Types.Source.Manual))
                        {
                            await AddOrUpdateContactAsync(item);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure while fetching or processing sets IsUserListLoadFailed even for
                    // silent reloads, and the contacts already applied stay in the list.
                    await App.Current.Logger.LogErrorAsync("Failed to init contacts loading!", ex);

                    UsersVm.IsUserListLoadFailed = true;
                }
            }
            finally
            {
                UsersVm.IsUserListLoading = false;

            }

        }

        /// <summary>
        /// Core event handlers return at once, and the rebuild runs in the background with its
        /// errors suppressed.
        /// </summary>
        private void TheCore_ContactStateEvent(CoreBase core, ProtoWrapper<ContactState> arg)
        {
            TaskUtilities.FireAndForgetQuietAsync(AddOrUpdateContactAsync(arg));
        }
        #endregion

        #region Disposable
        /// <summary>
        /// Unsubscribes the four handlers that Initialize attached, so the core stops calling into
        /// this model.
        /// </summary>
        public void Dispose()
        {
            CoreBase.GlobalStateEvent -= Core_GlobalStateEvent;
            TheCore.ContactStateEvent -= TheCore_ContactStateEvent;
            TheCore.ContactAddedEvent -= TheCore_ContactStateEvent;
            TheCore.ContactRemovedEvent -= TheCore_ContactRemovedEvent;
        }

        /// <summary>
        /// The removal is queued on the dispatcher at the same ApplicationIdle priority as updates,
        /// so it is applied in order with them on the UI thread.
        /// </summary>
        private async Task HandleContactRemovedEventAsync(ProtoWrapper<Empty> arg)
        {
            await RunOnGuiAsync(() =>
            {
                UsersVm.RemoveUser(arg.Id);

            }, DispatcherPriority.ApplicationIdle);
        }

        private void TheCore_ContactRemovedEvent(CoreBase core, ProtoWrapper<Empty> arg)
        {
            TaskUtilities.FireAndForgetQuietAsync(HandleContactRemovedEventAsync(arg));

        }
        #endregion

        /// <summary>
        /// Returns null when no user is selected.
        /// </summary>
        public ISelectedContentOperator GetSelectedContent()
        {
            return UsersVm.SelectedUser;
        }

        /// <summary>
        /// Raised with a non-null user from the SelectedUser watcher and from Reinit.
        /// </summary>
        public event Action<ISelectedContentOperator> SelectionChanged;
    }
}
