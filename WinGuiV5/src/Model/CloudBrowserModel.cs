/*
 * Drives a browser view of one tresor's cloud contents. Initialize reads its input parameters,
 * builds the view model with callbacks back into this class, and routes selection changes to the
 * side panel that the content switcher shows. It then schedules the first directory load for when
 * the GUI is idle. A cached dictionary of selective sync rules answers whether a folder is synced.
 * That cache is refetched on background tasks when the core reports rule changes for this tresor
 * or sync turns on, and it is cleared when sync turns off. A version counter stops a slower, older
 * fetch from overwriting a newer result.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using System.Collections.Generic;
using Garrimex.Asyncapi.Messages;
using Garrimex.Protoapi.Messages;
using WinGuiV5.Model;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;
using WinGuiV5.Windows;
using WinGuiV5.Windows.SelectedContents;
using Zenlavo.AsyncCore.ManagedWrapper;
using System.Windows;
using WinGuiV5.Utilities.Timed;
using System.Windows.Threading;
using System.Windows.Controls;
using Microsoft.Win32;
using Newtonsoft.Json;
using Zenlavo.AsyncCore.ManagedWrapper.SdkTypes;
using WinGuiV5.Utilities.MetaDataService;
using Google.Protobuf.Collections;


namespace WinGuiV5.Model
{
    partial class CloudBrowserModel : ZenlavoModelBase, ICreatableModel, IDisposable, ISelectedContentHost
    {
        /// <summary>
        /// Latest known state of the tresor. TheCore_TresorStateEvent compares it with the incoming
        /// state before replacing it, so it always holds the previous state during that comparison.
        /// </summary>
        private TresorState tresor;
        private TresorId tresorId;
        private AdditionalContentSwitcher contentSwitcher;
        private TresorViewModel hostTresorViewModel;
        private FsDirectoryViewModel root;
        /// <summary>
        /// Directory currently shown. It stays null until initializeData runs, which is why the
        /// empty-selection handler tests it for null.
        /// </summary>
        private FsDirectoryViewModel actualBrowsingItem;
        private EventAggregator directoryChangeAggregator;

        private Func<TresorViewModel, string, Task> removeDrmFromFolder;
        private Func<OtherUploadsTutorial> generateOtherUploadsTutorial;
        private Action navigateToLinksTab;

        public CloudBrowserViewModel CloudBrowserVM { get; set; }
        public UserSpecificObjects CurrentUser { get; set; }
        public IRmsModel RmsModel { get; private set; }

        private FsMoreItemsViewModel moreItemsViewModel;
        private Tuple<string, bool> watchedDirectory;
        private bool watchFlag;

        public void Initialize(IModelInputParameters parameters)
        {
            // A null or differently typed parameter object makes Initialize return silently,
            // leaving every field unset.
            CloudBrowserModelInputParameters cbip = parameters as CloudBrowserModelInputParameters;
            if (cbip == null)
            {
                return;
            }
            CurrentUser = cbip.CurrentUser;

            contentSwitcher = cbip.ContentSwitcher;
            hostTresorViewModel = cbip.HostTresorViewModel;
            tresorId = cbip.TresorId;
            RmsModel = cbip.TheRmsModel;

            this.removeDrmFromFolder = cbip.RemoveDrmFromFolder;
            this.generateOtherUploadsTutorial = cbip.GenerateOtherUploadsTutorial;
            this.navigateToLinksTab = cbip.NavigateToLinksTab;

            // An id missing from the user's tresor dictionary yields a blank TresorState, so name
            // and member counts read as defaults.
            tresor = CurrentUser.Tresors.ContainsKey(tresorId) ? CurrentUser.Tresors[tresorId] : new TresorState();

            //Create CloudBrowserVM, and perform initialization
            CloudBrowserVM = new CloudBrowserViewModel(tresor,
                CurrentUser.UserspaceState,
                cbip.TresorId,
                CurrentUser.Global.GlobalSpecificData.CloudBrowserViewModeList,
                (isList) =>
                {
                    // Writes the list or grid choice back into global user data, where the next
                    // browser reads its starting mode from.
                    CurrentUser.Global.GlobalSpecificData.CloudBrowserViewModeList = isList;
                },
                fsEntry => !(fsEntry is FsFileViewModel) || updateFileThumbnail(fsEntry as FsFileViewModel),

                CurrentUser.Email.EndsWith("@vendor.example"),
                CurrentUser.IsTrashView,
                () =>
                {
                    // Setting the flag to false and then true makes the assignment a real change
                    // even when it was already true.
                    cbip.HostTresorViewModel.Host.Host.AllTresorsSelected = false;
                    cbip.HostTresorViewModel.Host.Host.AllTresorsSelected = true;
                },
                isDirectoryIncludedInSelectiveSync,
                this.startSelectiveSyncOnFolder)
            { ItemToHighlight = cbip.ItemToHighlight ?? "",
              ItemToHighlightIsInTrash = cbip.ItemToHighlightIsInTrash,
              IsSharedTresor = tresor.ReadyMemberCount + tresor.InvitedMemberCount > 1
            };
            
            // Runs unawaited off the GUI thread. Until the fetch completes, the cache is empty, so
            // a selectively synced tresor reports every non-root folder as included.
            Task.Run(async () => { await updateSelectiveSyncRules(false); });
            CurrentUser.SelectiveSyncRulesChangedForTresor += CurrentUser_SelectiveSyncRulesChangedForTresor;
            // With a single selected item it raises SelectionChanged. With none, it falls back to
            // the tresor panel when browsing the root, or to the first selected entry if that is a
            // directory.
            Action updateSelectedContent = new Action(() =>
            {
                if (CloudBrowserVM.MySelectedItem != null)
                {
                    SelectionChanged?.Invoke(CloudBrowserVM.MySelectedItem);
                    CloudBrowserVM.FileAttributeDirectory = CloudBrowserVM.MySelectedItem is FsDirectoryViewModel;
                }
                else
                {
                    // If the selection deleted entirely (not only one item is selected, we can display the last directory/tresor
                    CloudBrowserVM.FileAttributeDirectory = false;
                    // A null SelectedItems makes this comparison false, so nothing is shown in
                    // that case.
                    if (CloudBrowserVM.SelectedItems?.Count <= 1)
                    {
                        if (actualBrowsingItem.RelPath == "")
                        {
                            contentSwitcher.ChangeSelected(new SelectedTresor
                            {
                                DataContext = hostTresorViewModel
                            });
                        }
                        else if (CloudBrowserVM.SelectedItems.Count >= 1)
                        {
                            var directory = CloudBrowserVM.SelectedItems.First();
                            if (directory is FsDirectoryViewModel)
                            {
                                contentSwitcher.ChangeSelected(new SelectedDirectory
                                {
                                    DataContext = directory
                                });
                            }
                        }
                    }
                }
            });

            // From now on the preview of a single item can be selected
            CloudBrowserVM.OnDangerousPropertyChanged(x => x.MySelectedItem, () => updateSelectedContent()); // When a single item is selected, SelectedItems stay the same!
            // Multi-selection gets a summary panel, a single selection defers to
            // updateSelectedContent, and an empty selection falls back to the current directory or
            // tresor.
            CloudBrowserVM.OnDangerousPropertyChanged(x => x.SelectedItems, new Action(() =>
            {
                if (CloudBrowserVM.SelectedItems?.Count > 1)
                {
                    int fileNum = CloudBrowserVM.SelectedItems.Count(x => x is FsFileViewModel);
                    int dirNum = CloudBrowserVM.SelectedItems.Count(x => x is FsDirectoryViewModel);
                    bool isTrashedAll = CloudBrowserVM.SelectedItems.All(x => x.IsTrashed);
                    bool isMix = CloudBrowserVM.SelectedItems.Any(x => x.IsTrashed) && CloudBrowserVM.SelectedItems.Any(x => !x.IsTrashed);
                    // Example: two files and one directory with one trashed give fileNum 2, dirNum
                    // 1, isTrashedAll false, isMix true, and a final flag of false. The final flag
                    // is true only when nothing selected is trashed.
                    FsMoreItemsViewModel theMoreItemsHost = new FsMoreItemsViewModel(
                        CloudBrowserVM, 
                        fileNum, 
                        dirNum, 
                        isTrashedAll, 
                        isMix,
                        (!isTrashedAll && !isMix));

                    moreItemsViewModel = theMoreItemsHost;
                    contentSwitcher.ChangeSelected(new SelectedMoreCloudBrowserItems
                    {
                        DataContext = theMoreItemsHost
                    });
                }
                else if (CloudBrowserVM.SelectedItems?.Count == 1)
                {
                    updateSelectedContent();
                }
                else
                {
                    // SelectedItems count == 0
                    // should only be possible if the last item has just been removed from the Tresor, or some transition occurred
                    // we can display the last directory/tresor, please note that it may be better to do nothing instead of displaying the Tresor
                    if (actualBrowsingItem != null && actualBrowsingItem.RelPath != "")
                    {
                        contentSwitcher.ChangeSelected(new SelectedDirectory {DataContext = actualBrowsingItem});
                    }
                    else if (actualBrowsingItem?.RelPath == "")
                    {
                        contentSwitcher.ChangeSelected(new SelectedTresor {DataContext = hostTresorViewModel});
                    }
                }
            }));
            // Rebuilds the view for the new mode first, then stores the mode on CurrentUser, which
            // is where the next browser reads its initial trash view.
            CloudBrowserVM.OnDangerousPropertyChanged(x => x.IsTrashView, () =>
            {
                changeTrashViewMode();
                CurrentUser.IsTrashView = CloudBrowserVM.IsTrashView;
            });



            // Subscribe for commands
            initCommands();


            // Create aggregator for monitoring tresor changes
            directoryChangeAggregator = new EventAggregator("CloudBrowser" + tresor.Name + "TresorEventAggregator", 150);
            // A failed scheduling is only logged; the aggregator is still subscribed and enabled
            // below.
            if (!App.Current.Global.Scheduler.TryAddTask(directoryChangeAggregator))
            {
                App.Current.Logger.LogError("Could not add cloud browser event aggregator task");
            }
            // Subscribe to DirectoryChange events
            directoryChangeAggregator.OnChanged += DirectoryChangeShouldRun;
            directoryChangeAggregator.IsEnabled = true;



            // Load root directory when the application is idle
            this.RunOnGui(async () => await initializeData(cbip), DispatcherPriority.ApplicationIdle);

        }

        private void CurrentUser_SelectiveSyncRulesChangedForTresor(TresorId tid)
        {
            // The event fires for every tresor of the user, so it is filtered to this one.
            if (tid != tresorId) return;
            Task.Run(async () => { await updateSelectiveSyncRules(false); });
        }

        /// <summary>
        /// Incremented on every refresh; only the fetch holding the latest number may publish its
        /// rules.
        /// </summary>
        private int selectiveSyncRulesVersion;

        private async Task updateSelectiveSyncRules(bool onlyClear = false)
        {
            // Example: refresh A takes version 1 and refresh B takes version 2. If A's fetch
            // returns after B's, 1 no longer matches 2, so A's rules are dropped.
            int version = Interlocked.Increment(ref selectiveSyncRulesVersion);
            // The cache is emptied at once, before any fetch, so readers see no rules until new
            // ones arrive; onlyClear stops here.
            selectiveSyncRulesDict = new Dictionary<string, bool>();

            if (onlyClear) return;
            try
            {
                GetSelectiveSyncRulesResult ssrRes = await TheCore.GetSelectiveSyncRulesAsync(tresorId);
                // A missing result leaves the cache empty.
                if (ssrRes?.Result?.Rule == null) return;
                // Duplicate RelPath values make ToDictionary throw; the catch below logs it and
                // the cache stays empty.
                var newRules = ssrRes.Result.Rule.Select(x => { return new {RelPath = x.RelPath, IsIncluded = x.IsIncluded }; }).ToDictionary(x=>x.RelPath, x=>x.IsIncluded);
                if (version == Volatile.Read(ref selectiveSyncRulesVersion)) selectiveSyncRulesDict = newRules;
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogError("Couldn't fetch selective sync rules", ex);
            }
        }

        /// <summary>
        /// Root, null, or an unsynced tresor give false. A non-selective sync or an empty rule set
        /// gives true. Otherwise the item's own rule decides, or else the nearest rule found by
        /// climbing the paths MyPath.GetDirectoryName returns. A climb that reaches an empty path
        /// without a match counts as excluded.
        /// </summary>
        private bool isDirectoryIncludedInSelectiveSync(FsDirectoryViewModel item)
        {
            if (item == null || item.IsRoot || !tresor.SyncIsOn()) return false;
            // Reads the field once so a concurrent refresh replacing it cannot split one lookup
            // across two dictionaries.
            var rulesDict = selectiveSyncRulesDict;

            if (!tresor.SyncIsSelective || rulesDict.Count == 0) return true;

            if (rulesDict.ContainsKey(item.RelPath))
            {
                return rulesDict[item.RelPath];
            }

            string parent = MyPath.GetDirectoryName(item.RelPath, false);

            do
            {
                if (rulesDict.ContainsKey(parent))
                {
                    return rulesDict[parent];
                }
                parent = MyPath.GetDirectoryName(parent, false);
            }
            while (!string.IsNullOrEmpty(parent));

            return false;
        }

        /// <summary>
        /// Appends an include rule for the folder to the tresor's current rules and writes them
        /// back. When no rules existed yet, it first adds an excluding root rule so that only this
        /// folder ends up synced.
        /// </summary>
        private async Task addFolderToSelectiveSyncRules(string relPath)
        {
            if (string.IsNullOrEmpty(relPath)) return;
            try
            {
                GetSelectiveSyncRulesResult ssrRes = await TheCore.GetSelectiveSyncRulesAsync(tresorId);
                // This return leaves the method entirely, skipping the cache refresh at the end.
                if (ssrRes?.Result?.Rule == null) return;
                    
                var rules = ssrRes.Result.Rule;

                // as a default we'll add an empty folder rule disabling everything
                if (ssrRes.Result.Rule.Count == 0)
                {
                    rules.Add(new SelectiveSyncRules.Types.Rule()
                    {
                        RelPath = string.Empty,
                        IsIncluded = false,
                        IsDirectory = true
                    });
                }
                rules.Add(new SelectiveSyncRules.Types.Rule()
                {
                    RelPath = relPath,
                    IsIncluded = true,
                    IsDirectory = true
                });
                await TheCore.SetSelectiveSyncRulesAsync(tresorId, rules);
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogError("Couldn't add folder to selective sync rules", ex);
            }
            // Refreshes the cache after a successful write and also after a logged failure.
            await updateSelectiveSyncRules(false);
        }
        
        /// <summary>
        /// For a tresor already syncing, it records metrics and adds the folder rule on a
        /// background task. Otherwise the path goes to the host tresor view model's command.
        /// </summary>
        private void startSelectiveSyncOnFolder(FsDirectoryViewModel item)
        {
            string relPath = item?.RelPath;
            if (item == null || item.IsRoot || string.IsNullOrEmpty(relPath))
            {
                App.Current.Logger.LogError("startSelectiveSyncOnFolder error: couldn't get relpath");
                return;
            }

            bool alreadySynced = tresor.SyncIsOn();
            UserSessionLogger.Helper.UpdateProperty(MetricsFlow.SyncThisFolderFlow, "already_synced", alreadySynced);
            // Depth is the number of slash-separated segments, so "a/b/c" gives 3.
            UserSessionLogger.Helper.UpdateProperty(MetricsFlow.SyncThisFolderFlow, "depth", relPath.Split('/').Count());

            if (alreadySynced)
            {
                UserSessionLogger.Helper.UpdateProperty(MetricsFlow.SyncThisFolderFlow, "result", "n/a");
                UserSessionLogger.Helper.SendMetrics(MetricsFlow.SyncThisFolderFlow, ExtendedMetricsType.SyncThisFolder);
                Task.Run(async () => {await addFolderToSelectiveSyncRules(relPath); });
            }
            else
            {
                hostTresorViewModel?.MountTresorAndSelectiveSyncFolderCommand?.Execute(relPath);
            }
        }
       
        /// <summary>
        /// Opens at the requested path when one is given and resolves; otherwise, or on any error,
        /// it opens at the root. When starting at a deeper path, root stays null.
        /// </summary>
        private async Task initializeData(CloudBrowserModelInputParameters cbip)
        {

            // If last browsed item is set from input parameters, try to load it
            if (!string.IsNullOrEmpty(cbip.RelPath))
            {
                try
                {
                    var relPathInfo = (await TheCore.GetRelPathInfoAsync(tresorId, cbip.RelPath, false)).Result;
                    actualBrowsingItem = new FsDirectoryViewModel(CloudBrowserVM, relPathInfo, relPathInfo.Name, cbip.RelPath);
                }
                catch (Exception e)
                {
                    App.Current.Logger.LogError("Error while trying to open CB at a given location", e);
                }
            }

            // Load Tresor root from core
            if (actualBrowsingItem == null)
            {
                // The root has no path info and uses the empty string for both name and relative
                // path, which is how other code here recognises it.
                root = new FsDirectoryViewModel(CloudBrowserVM, null, "", "");
                actualBrowsingItem = root;
            }

            // Subscribe to root changes
            TheCore.DirectoryChildrenChangeEvent += TheCore_DirectoryChildrenChangeEvent;
            TheCore.TresorStateEvent += TheCore_TresorStateEvent;
            await loadDirContentToVm(actualBrowsingItem);

        }

        /// <summary>
        /// Ignores other tresors and pushes a rename to the view. Sync turning on triggers a rule
        /// refetch; sync turning off only clears the cache.
        /// </summary>
        private void TheCore_TresorStateEvent(CoreBase core, ProtoWrapper<TresorState> arg)
        {
            if (tresorId != arg.TresorId) return;
            if (!tresor.Name.Equals(arg.Proto.Name, StringComparison.InvariantCulture)) CloudBrowserVM.TresorName = arg.Proto.Name;
            if (!tresor.SyncIsOn() && arg.Proto.SyncIsOn())
            {
                Task.Run(async () => { await updateSelectiveSyncRules(false); });
            } else if (tresor.SyncIsOn() && !arg.Proto.SyncIsOn()) {
                Task.Run(async () => { await updateSelectiveSyncRules(true); });
            }
            // Must stay last, since the checks above compare the previous state with the incoming
            // one.
            tresor = arg.Proto;
        }
    }
}
