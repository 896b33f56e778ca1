/*
 * Keeps a view model's list of encrypted (live) links in step with the core's live-link states.
 * Initialize builds or reuses the view model, subscribes to core and user events, wires the
 * create, revoke, drop and refresh commands, then starts a full load. UpdateLinksListAsync fetches
 * every link state and keeps those with default usage. It converts each one with
 * LinkStateToViewModel and either replaces the list (AddLinksAsync) or merges into it
 * (UpdateLinksAsync) on the GUI dispatcher. Per-link core events add, update or remove single
 * entries, but only after a load has set enableEvents back to true; Dispose removes the
 * subscriptions.
 */
using GalaSoft.MvvmLight.Ioc;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.ViewModel;
using WinGuiV5.Utilities;
using WinGuiV5.Services;
using WinGuiV5.Model.Commands;
using WinGuiV5.Windows;
using TypeCode = Zenlavo.AsyncApi.Messages.TresorState.Types.SpecialTresorType;
using System.IO;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.Services.Share;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.View.Tutorials;
using System.Windows.Threading;
using WinGuiV5.ZenlavoModel;

namespace WinGuiV5.Model
{
    /// <summary>
    /// Page model for the encrypted links view: it owns the view model, feeds it from the core and
    /// exposes it through GetViewModel.
    /// </summary>
    class EncryptedLinkModel : ZenlavoModelBase, ICreatableModel, IDisposable, ICacheableModel
    {
        public bool IsInitialized { get; set; }

        readonly IUserSpecificObjectsService _userSpecificObjectsService;
        readonly ICloudBrowserService _cloudBrowserService;
        readonly INavigationService _navigationService;
        readonly ICoreService _coreService;
        public EncryptedLinksViewModel EncryptedLinksVm { get; set; }
        public UserSpecificObjects CurrentUser { get; set; }

        /// <summary>
        /// Services are resolved from the default SimpleIoc container here, so they must be
        /// registered before this model is constructed.
        /// </summary>
        public EncryptedLinkModel()
        {
            _userSpecificObjectsService = SimpleIoc.Default.GetInstance<IUserSpecificObjectsService>();
            _cloudBrowserService = SimpleIoc.Default.GetInstance<ICloudBrowserService>();
            _navigationService = SimpleIoc.Default.GetInstance<INavigationService>();
            _coreService = SimpleIoc.Default.GetInstance<ICoreService>();
        }

        public void Initialize(IModelInputParameters pars)
        {
            CurrentUser = _userSpecificObjectsService.UserSpecificObjects;
            // Any tutorial overlay still open from an earlier visit is closed before the page is
            // set up again.
            CurrentUser.OtherUploadsTutorial?.CloseAll();

            if (EncryptedLinksVm == null)
            {
                // The view model is built only on the first call and reused by later calls. The
                // policy flag is always the inverse of CanCreateLiveLinks.
                EncryptedLinksVm = new EncryptedLinksViewModel(CurrentUser.Global.GlobalSpecificData.NotOnlyMyLinksShown)
                {
                    CanCreateLiveLinks = CurrentUser.UserspaceState.CanCreateLiveLinks(),
                    LiveLinkCreationIsForbiddenByPolicy = !CurrentUser.UserspaceState.CanCreateLiveLinks(),
                    MyEmail = CurrentUser.Email
                };
            }
            EncryptedLinksVm.Initialize();

            // Per-link events are ignored from here until the load started below reaches its
            // finally block, so single events do not touch the list while it is being rebuilt.
            enableEvents = false;

            TheCore.LiveLinkStateEvent += TheCore_LiveLinkStateEvent;
            // Added and state events share one handler, because AddOrUpdateLink inserts links it
            // does not know and updates the ones it does.
            TheCore.LiveLinkAddedEvent += TheCore_LiveLinkStateEvent;
            TheCore.LiveLinkRemovedEvent += TheCore_LiveLinkRemovedEvent;
            Core.GlobalStateEvent += Core_GlobalStateEvent;

            var liveLinkService = SimpleIoc.Default.GetInstance<ILiveLinkService>();
            // Argument handling, traced: "FIL" opens a file picker, "DIR" opens a folder picker,
            // any other string is taken as the path, and a string[] contributes its first element.
            // Anything else, including null, opens the file picker.
            EncryptedLinksVm.NewLinkCommand = new AsyncDelegateCommand(async (arg) =>
            {
                // possible args: "FIL" / "DIR" / "" or a string path (when dropping a file onto the item)
                //                or a string. (when executed from the explorer context menu)
                var paths = new[] { "" };
                bool pathTypeOnly = false; // when true, it will only select a file/folder
                bool isFilePathSelected = false;
                if (arg is string)
                {
                    var typeOfItemToBeSelected = arg as string;
                    // We may need to select item only, such as "Select a file please", or "Select a folder please"
                    if (typeOfItemToBeSelected == "FIL" || typeOfItemToBeSelected == "DIR")
                    {
                        pathTypeOnly = true;
                        isFilePathSelected = typeOfItemToBeSelected == "FIL";
                    }
                    else
                        paths = new[] { typeOfItemToBeSelected };
                }
                else if (arg is string[]) paths = new[] { (arg as string[]).First() };
                else paths = new[] { CommonUtils.ChooseFilePath() };

                if (pathTypeOnly)
                {
                    if (isFilePathSelected)
                    {
                        paths = new[] { CommonUtils.ChooseFilePath() };
                    }
                    else
                    {
                        paths = new[] { CommonUtils.ChooseFolderPath() };
                    }
                }

                // A null path ends the command here without creating a link.
                if (paths.Length == 0 || paths[0] == null || paths.Length > 1)
                {
                    return;
                }

                paths = paths.Where(x => (x != null)).ToArray(); ;
                if (paths.Length == 0 || paths[0] == null) { return; }

                // We need these values assigned that are to be set in the try block so we won't get a warning.
                var syncedCheckResult = (TresorId: default(TresorId), Path: "");
                // Exceptions from resolving, the dialog, link creation or the reload are caught
                // below and dropped, so the command ends without feedback.
                try
                {
                    // Check if the selected path is in a synced folder as it will determine the behavior.
                    var fsPathResolverService = SimpleIoc.Default.GetInstance<IFsPathResolverService>();
                    // If ResolvePath returns null, the result falls back to a default TresorId and
                    // an empty path, which the check below reads as "not in a synced folder".
                    syncedCheckResult = fsPathResolverService.ResolvePath(paths[0]) is { } syncedCheckTuple ? syncedCheckTuple.ToValueTuple() : (default(TresorId), "");

                    // If the item's path resolution resulted with a valid tresor, it means the item resides in a synced folder
                    // thus we need to show a warning, since we won't create a link for the item alone.
                    if (syncedCheckResult.TresorId != default && paths.Length > 1)
                    {
                        // For multiple selection we show a warning about that and give an option to stop.
                        var showTheseItems = await WinGuiV5.Utilities.MessageBoxShows.ShowSomeQuestionDialogAsync(
                            WinGuiV5.Properties.Resources.OtherUploads_LinkForMoreItemsInSyncedTresorHeader,
                            WinGuiV5.Properties.Resources.MessageBox_ShowTheseItems,
                            WinGuiV5.Properties.Resources.MessageBox_Cancel,
                            MessageBoxIconTypes.Warning,
                            WinGuiV5.Properties.Resources.OtherUploads_LinkForMoreItemsInSyncedTresorDescription, false);

                        // Whichever button is chosen, the command returns without creating a link;
                        // the answer only decides whether the cloud browser opens at the resolved
                        // tresor and path.
                        if (showTheseItems)
                        {
                            // The user wants to see the items, so they are shown in the cloud browser.
                            await _cloudBrowserService.ShowCloudBrowserAsync(syncedCheckResult.TresorId, syncedCheckResult.Path);
                        }
                        return;
                    }

                    // We for now only allow one item. Thus we will create a link for that.
                    await liveLinkService.CreateLiveLinkAsync(paths.First(), metricsSource: MetricsSource.NewLinkButton);
                    // After creation the list is fully reloaded (onlyUpdate false), which shows
                    // the loading indicator and replaces all entries.
                    await UpdateLinksListAsync();
                }
                catch
                {
                }
            });
            // The argument must be a Tuple of the link and its metrics source; any other value
            // makes the command do nothing.
            EncryptedLinksVm.RevokeSharedFile = new AsyncDelegateCommand(async (arg) =>
            {
                var param = arg as Tuple<LinkViewModel, MetricsSource>;
                if (param == null)
                {
                    return;
                }

                // -1 unless the revoked link is the selected one. Only then is the selection moved
                // after revoking. No single selected link also gives -1.
                int selectedIndex = (EncryptedLinksVm.GetSelectedLink()?.Id.Equals(param.Item1.Id) == true ? EncryptedLinksVm.SelectedIndex : -1);

                // The selection is restored only when the revoke reports success. Example:
                // selected index 3 with 3 links left gives index 2 (linksCount - 1); with 5 left
                // it stays at 3. An index of 0 or -1, or an empty list, leaves the selection
                // untouched.
                if (await liveLinkService.RevokeLiveLinkAsync(param.Item1.Id, param.Item2))
                {
                    int linksCount = EncryptedLinksVm.FilteredLinks.Count();

                    if (selectedIndex > 0 && linksCount > 0) {
                        if (selectedIndex < linksCount) {
                            EncryptedLinksVm.SelectedIndex = selectedIndex;
                        } else {
                            EncryptedLinksVm.SelectedIndex = linksCount - 1;
                        }
                    }
                }
            });
            // Dropped items reuse NewLinkCommand, so a dropped path string or string[] goes
            // through the same argument handling.
            EncryptedLinksVm.DropFile = new DelegateCommand((arg) => EncryptedLinksVm.NewLinkCommand.Execute(arg));
            // A forced refresh is a full reload with the loading indicator, not a merge.
            EncryptedLinksVm.ForceRefreshCommand = new AsyncDelegateCommand(async (a) => await UpdateLinksListAsync());

            // Subscribed so that the first successful link creation can start the other-uploads
            // tutorial.
            CurrentUser.LocalLinkCreationFinishedSuccessfully += CurrentUser_LocalLinkCreationFinishedSuccessfully;

            // The initial load runs without being awaited; its finally block is what turns
            // per-link events back on.
            UpdateLinksListAsync().FireAndForgetQuietAsync();
            Core.GetGlobalStateAsync().FireAndForgetQuietAsync();
        }

        private void Core_GlobalStateEvent(Zenlavo.AsyncApi.Messages.GlobalState arg)
        {
            // IsNetworkLost is true only for the Lost state; any other network state clears it.
            // Exceptions from the setter go to ErrorHandlerUtils.
            ErrorHandlerUtils.HandleExceptions(() => EncryptedLinksVm.IsNetworkLost = arg.NetworkState == GlobalState.Types.NetworkState.Lost);
        }

        /// <summary>
        /// Re-entry refreshes the selection, then merges (onlyUpdate true), so the list is neither
        /// cleared nor shown as loading.
        /// </summary>
        private async Task ReInitAsync()
        {
            EncryptedLinksVm.UpdateSelection();
            await UpdateLinksListAsync(true);
        }

        public void Reinit(IModelInputParameters parameters)
        {
            ReInitAsync().FireAndForgetQuietAsync();
        }

        private bool _isActive;
        public bool IsActive
        {
            get { return _isActive; }
            // The flag is mirrored into the view model.
            // CurrentUser_LocalLinkCreationFinishedSuccessfully reads it to show the tutorial only
            // while this page is active.
            set
            {
                _isActive = value;
                EncryptedLinksVm.IsActive = value;
            }
        }

        private void CurrentUser_LocalLinkCreationFinishedSuccessfully()
        {
            // Once the first-link flag has been cleared at the end of this method, later creations
            // return at this guard.
            if (!IsActive || !CurrentUser.Global.GlobalSpecificData.IsFirstOtherUploadsLink)
                return;

            CurrentUser.OtherUploadsTutorial = new OtherUploadsTutorial(App.Current.MainWindow as WindowHost);
            CurrentUser.OtherUploadsTutorial.ShowTresorsTab(async () =>
            {
                await _navigationService.NavigateAsync("Tresors");
                // FirstOrDefault on the tresor cache yields a default pair when no OtherUploads
                // tresor exists, so its key is compared with default TresorId before the cloud
                // browser is opened.
                var otherUploadsFolder = _coreService.Cache.Tresors.FirstOrDefault(x => x.Value.Proto.SpecialTresorType == TypeCode.OtherUploads);
                if (otherUploadsFolder.Key != default(TresorId))
                    await _cloudBrowserService.OpenCloudBrowserAsync(otherUploadsFolder.Key, "");
            });

            CurrentUser.Global.GlobalSpecificData.IsFirstOtherUploadsLink = false;
        }

        async Task HandleLiveLinkRemovedEventAsync(ProtoWrapper<Empty> arg)
        {
            // guard disables massive gui update during link update
            if (enableEvents == false) { return; }
            // Removal runs at ApplicationIdle priority, after pending input and rendering work on
            // the dispatcher.
            await RunOnGuiAsync(() => EncryptedLinksVm.RemoveLiveLink(arg.Id), DispatcherPriority.ApplicationIdle);
        }

        private void TheCore_LiveLinkRemovedEvent(CoreBase core, ProtoWrapper<Empty> arg)
        {
            // Core events are handled without awaiting; failures in the handler are swallowed by
            // FireAndForgetQuietAsync.
            HandleLiveLinkRemovedEventAsync(arg).FireAndForgetQuietAsync();
        }

        async Task HandleLiveLinkStateEventAsync(ProtoWrapper<LiveLinkState> link)
        {
            // guard disables massive gui update during link update
            if (enableEvents == false) { return; }
            // A missing Proto makes the nullable comparison unequal to Default, so such links are
            // skipped, as are links with any other usage.
            if (link.Proto?.LinkUsage != LiveLinkState.Types.LinkUsage.Default) { return; }

            await RunOnGuiAsync(() =>
            {
                // Re-sorting happens here only when the link was newly added. For an existing
                // link, AddOrUpdateLink re-sorts itself when Update reports a change.
                if (!AddOrUpdateLink(LinkStateToViewModel(link))) {
                    return;
                }
                ErrorHandlerUtils.HandleExceptions(EncryptedLinksVm.ReSort);
            }, DispatcherPriority.ApplicationIdle);
        }

        private void TheCore_LiveLinkStateEvent(CoreBase core, ProtoWrapper<LiveLinkState> link)
        {
            HandleLiveLinkStateEventAsync(link).FireAndForgetQuietAsync();
        }

        /// <summary>
        /// Replaces the whole list with the given links and keeps the selection by link id. The
        /// view model's loading flag is cleared even if adding fails. It does nothing when the view
        /// model or its list is null.
        /// </summary>
        async Task AddLinksAsync(List<LinkViewModel> links)
        {
            if (EncryptedLinksVm?.Links == null) { return; }
            await RunTaskOnGuiAsync(async () =>
            {
                // Ids are taken before Clear so that the selection can be re-applied to the new
                // instances afterwards.
                var selectedItemIds = EncryptedLinksVm.SelectedItems
                    ?.Select(x => x.Id)
                    .ToList();

                try
                {
                    EncryptedLinksVm.Links.Clear();
                    EncryptedLinksVm.Links.AddRange(links);
                    if (selectedItemIds != null && selectedItemIds.Any())
                    {
                        EncryptedLinksVm.ReverseUpdateSelected(selectedItemIds);
                    }
                    try
                    {
                        EncryptedLinksVm.ReSort();
                    }
                    catch (Exception ex)
                    {
                        await App.Current.Logger.LogErrorAsync("Failed to resort links list!", ex);
                    }
                }
                catch (Exception E)
                {
                    await App.Current.Logger.LogErrorAsync("Failed to add invitation links to links list!", E);
                }
                finally
                {
                    EncryptedLinksVm.IsFileListLoading = false;
                }
            }, DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// Returns true only when the link was appended. In that case it returns before the
        /// selection is restored. An existing entry keeps its instance and is updated in place, and
        /// only when both the old and the new entry are LiveLinkViewModel. IndexOf uses Equals, so
        /// a freshly built view model finds an existing entry only if LinkViewModel equality does
        /// not compare references.
        /// </summary>
        private bool AddOrUpdateLink(LinkViewModel link)
        {
            var selectedItemIds = EncryptedLinksVm.SelectedItems
                ?.Select(x => x.Id)
                .ToList();

            var linkIndex = EncryptedLinksVm.Links.IndexOf(link);
            if (linkIndex == -1)
            {
                EncryptedLinksVm.Links.Add(link);
                return true;
            }
            else
            {
                // update existing
                var liveLinkViewModel = EncryptedLinksVm.Links[linkIndex] as LiveLinkViewModel;
                var newLiveLinkViewModel = link as LiveLinkViewModel;
                if (liveLinkViewModel != null && newLiveLinkViewModel != null &&
                    liveLinkViewModel.Update(newLiveLinkViewModel))
                {
                    EncryptedLinksVm.ReSort();
                }
            }

            if (selectedItemIds != null && selectedItemIds.Any())
            {
                EncryptedLinksVm.ReverseUpdateSelected(selectedItemIds);
            }
            return false;
        }

        /// <summary>
        /// Merges rather than replaces. Example: the list holds A and B, and the fetch returns B
        /// and C. C is appended, B is updated in place, and A is removed by id; because something
        /// was added or removed, the list is re-sorted once at the end.
        /// </summary>
        private async Task UpdateLinksAsync(List<LinkViewModel> links)
        {
            if (EncryptedLinksVm?.Links == null) { return; }

            await DispatcherExtensions.RunOnGuiAsync<Task>(async () =>
            {
                try
                {
                    bool changed = false;
                    links.ForEach(link =>
                    {
                        if (AddOrUpdateLink(link))
                        {
                            changed = true;
                        }
                    });
                    // remove deprecated ones
                    var oldLinks = EncryptedLinksVm.Links
                        .Where(l => !links.Contains(l))
                        .ToList();
                    foreach (var oldLink in oldLinks)
                    {
                        if (EncryptedLinksVm.RemoveLiveLink(oldLink.Id))
                        {
                            changed = true;
                        }
                    }
                    if (changed)
                    {
                        EncryptedLinksVm.ReSort();
                    }
                }
                catch (CoreException E)
                {
                    await App.Current.Logger.LogErrorAsync($"Failed to update(!) invitation links to links list! Reason: ", E);
                }
                catch (Exception E)
                {
                    await App.Current.Logger.LogErrorAsync($"Failed to update(!) invitation links to links list!", E);
                }
            }, DispatcherPriority.ApplicationIdle);
        }

        private LiveLinkViewModel LinkStateToViewModel(ProtoWrapper<LiveLinkState> link)
        {
            #region ExpirationDays
            // Today's date at midnight, used as the base for the days-left count below.
            DateTime ExpDate = DateTime.Now.Let(now =>
            {
                return new DateTime(now.Year, now.Month, now.Day);
            });
            #endregion

            #region Tresor name and type
            ProtoWrapper<TresorState> tresor;
            var tresorFound = _coreService.Cache.Tresors.TryGetValue(link.TresorId, out tresor);

            // The name is empty when the tresor is not in the cache and a resource text when the
            // tresor is hidden; otherwise it is the tresor's own name.
            var name = !tresorFound ? string.Empty : !tresor.Proto.IsHidden ? tresor.Proto.Name : Properties.Resources.LL_StoredTemporarily;
            // An unknown tresor counts as Personal, so IsInSpecialTresor and IsInOtherUploads come
            // out false.
            var tresorType = tresorFound ? tresor.Proto.SpecialTresorType : TypeCode.Personal;
            #endregion

            // Days left is cast to int, which drops the fraction. Example: an expiration 3.5 days
            // after today's midnight gives 3, and 0.9 days gives 0.
            return new LiveLinkViewModel(link.Proto, EncryptedLinksVm, link.TresorId, name, link.Id)
            {
                ExpirationDaysLeft = (int)(link.Proto.ExpirationDate.ToDateTime(false) - ExpDate).TotalDays,

                TresorType = tresorType,
                IsInSpecialTresor = tresorType != TypeCode.Personal,
                IsInOtherUploads = tresorType == TypeCode.OtherUploads,
            };
        }

        /// <summary>
        /// With onlyUpdate false the list is shown as loading and then replaced; with true it is
        /// merged silently. When the fetch fails in full mode, the failure flag is set and
        /// AddLinksAsync still runs with an empty list, which clears the list. In merge mode a
        /// failure returns and leaves the list as it was.
        /// </summary>
        internal async Task UpdateLinksListAsync(bool onlyUpdate = false)
        {
            if (!onlyUpdate)
            {
                EncryptedLinksVm.IsFileListLoading = true;
            }
            var linkList = new List<LinkViewModel>();
            try
            {
                // let's get all the live links
                var links = await _coreService.Core.GetLiveLinkStatesAsync();
                linkList.AddRange(links
                    .Where(wrapper =>
                    {
                        var link = wrapper.Proto;
                        if (link == null) { return false; }
                        return link.LinkUsage == LiveLinkState.Types.LinkUsage.Default;
                    })
                    .Select(LinkStateToViewModel));
            }
            catch (Exception E)
            {
                if (!onlyUpdate)
                {
                    EncryptedLinksVm.IsFileListLoading = false;
                    EncryptedLinksVm.IsFileListLoadFailed = true;
                }
                await App.Current.Logger.LogErrorAsync($"Error while GetLiveLinkStatesAsync", E);
                if (onlyUpdate)
                {
                    return;
                }
            }
            finally
            {
                // Runs on success and on failure alike, ending the event suppression set in
                // Initialize.
                enableEvents = true;
            }

            if (onlyUpdate)
            {
                await UpdateLinksAsync(linkList);
            }
            else
            {
                await AddLinksAsync(linkList);
            }
        }

        /// <summary>
        /// Returns null until Initialize has created the view model.
        /// </summary>
        public object GetViewModel() => EncryptedLinksVm;

        /// <summary>
        /// Makes Dispose run its body at most once.
        /// </summary>
        private bool disposing = false;
        bool enableEvents = true;

        /// <summary>
        /// Unsubscribes every handler Initialize added and drops the user reference. The view model
        /// is kept, so a later Initialize reuses it.
        /// </summary>
        public void Dispose()
        {
            if (disposing) { return; }
            disposing = true;
            Core.GlobalStateEvent -= Core_GlobalStateEvent;
            TheCore.LiveLinkStateEvent -= TheCore_LiveLinkStateEvent;
            TheCore.LiveLinkAddedEvent -= TheCore_LiveLinkStateEvent;
            TheCore.LiveLinkRemovedEvent -= TheCore_LiveLinkRemovedEvent;
            CurrentUser.LocalLinkCreationFinishedSuccessfully -= CurrentUser_LocalLinkCreationFinishedSuccessfully;
            CurrentUser = null;
        }

        public ISelectedContentOperator GetSelectedContent()
        {
            // Forwards the view model's selected link as the page's selected content.
            return EncryptedLinksVm.GetSelectedLink();
        }
    }
}
