/*
 * Turns custom-protocol links into navigation inside the app, and builds share links for tresors,
 * folders and files. OpenZenlavoPathAsync removes the protocol prefix and splits the rest on '/'.
 * It then routes by the first segment and the segment count: feature-link redirects, file-request
 * links, live links, or otherwise a tresor path resolved by container id or legacy name. Lookups
 * read the core service cache, and most dialogs and navigation run on the GUI thread through
 * DispatcherExtensions.RunOnGuiAsync. During tresor navigation, TresorIdToExecuteZenlavoPathOn
 * holds that tresor's id for IsExecutingZenlavoPathOnTresor. CopyZenlavoPathAsync and
 * GetZenlavoPath build a link from the cached container id and name, and the copy method also puts
 * it on the clipboard with a toast.
 */
using GalaSoft.MvvmLight.Ioc;
using SmartFormat;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Services.Share;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.ViewModel;
using WinGuiV5.ViewModel.TresorViewModels;

namespace WinGuiV5.Services
{
    public class ZenlavoPathService : IZenlavoPathService
    {
        /// <summary>
        /// Only urls starting with this prefix are processed. Anything else makes
        /// OpenZenlavoPathAsync return at once, with no log or metric.
        /// </summary>
        private static string ZenlavoPathProtocolString = "zenlavo://";
        /// <summary>
        /// First segment that marks a feature-link redirect, in either the form "redirect#id" or
        /// "redirect/#id".
        /// </summary>
        private static string FeatureLinkRedirectString = "redirect";
        /// <summary>
        /// First segment of a live link. It is compared case-sensitively, and the link is only
        /// routed when the path has exactly five segments.
        /// </summary>
        static string LiveLinkPath = "link";

        private readonly ICoreService _coreService;
        private readonly IDialogService _dialogService;
        private readonly ICloudBrowserService _cloudBrowserService;
        private readonly ITresorService _tresorService;
        private readonly IWindowService _windowService;
        private readonly IFeatureLinkService _featureLinkService;
        private readonly IGamificationService _gamificationService;
        private readonly ILoginService _loginService;

        /// <summary>
        /// Non-null only while the private OpenZenlavoPathAsync overload selects and navigates to a
        /// tresor. The finally block there resets it to null.
        /// </summary>
        public TresorId? TresorIdToExecuteZenlavoPathOn { get; private set; }

        /// <summary>
        /// Keeps the injected services. ILiveLinkService, IFileRequestService and IMainService are
        /// not injected; they are resolved from SimpleIoc.Default where they are used.
        /// </summary>
        public ZenlavoPathService(ICoreService coreService, IDialogService dialogService, IWindowService windowService, IFeatureLinkService featureLinkService, ICloudBrowserService cloudBrowserService, ITresorService tresorService, IGamificationService gamificationService, ILoginService loginService)
        {
            _coreService = coreService;
            _dialogService = dialogService;
            _windowService = windowService;
            _featureLinkService = featureLinkService;
            _cloudBrowserService = cloudBrowserService;
            _tresorService = tresorService;
            _gamificationService = gamificationService;
            _loginService = loginService;
        }

        /// <summary>
        /// Returns false whenever no tresor navigation is running, because a null
        /// TresorIdToExecuteZenlavoPathOn never equals a tresor id.
        /// </summary>
        public bool IsExecutingZenlavoPathOnTresor(TresorId tresorId)
        {
            return TresorIdToExecuteZenlavoPathOn == tresorId;
        }

        public async Task OpenZenlavoPathAsync(string url)
        {
            try
            {
                if (!url.StartsWith(ZenlavoPathProtocolString))
                    return;

                url = url.Substring(ZenlavoPathProtocolString.Length);
                // Empty entries are dropped. For example, a remainder of "/C1//Docs/" gives ["C1",
                // "Docs"], and a url that is only the prefix gives zero fragments.
                var fragments = url.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                if (fragments.Length == 0)
                {
                    UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_ZenlavoPath_OpenPathInvalidFormat);
                    await App.Current.Logger.LogErrorAsync("Number of fragments in zenlavo path is 0");
                    return;
                }

                // This is the single-fragment form \"redirect#id\", matched case-insensitively.
                // The substring also skips the '#', so the id passed on is \"id\", as in the
                // two-fragment form below.
                if (fragments.Length == 1 && fragments[0].StartsWith(FeatureLinkRedirectString + "#", StringComparison.CurrentCultureIgnoreCase))
                {
                    var id = fragments[0].Substring(FeatureLinkRedirectString.Length + 1);
                    _featureLinkService.HandleFeatureLink(id);
                    return;
                }

                // Two-fragment redirect. For example, "redirect/#abc" gives ["redirect", "#abc"]
                // and the id "abc". Unlike the single-fragment form, "redirect" must match
                // case-sensitively here.
                if (fragments.Length == 2 && fragments[0].Equals(FeatureLinkRedirectString) && fragments[1].StartsWith("#"))
                {
                    var id = fragments[1].Substring(1);
                    _featureLinkService.HandleFeatureLink(id);
                    return;
                }

                // Routing depends on the exact fragment count. A \"fr\" or \"link\" path with a
                // different number of segments does not get an error here. It falls through to
                // HandleZenlavoPathInnerAsync and is treated as a tresor lookup.
                if (fragments[0].Equals("fr", StringComparison.InvariantCultureIgnoreCase) && fragments.Length == 4)
                {
                    // Only "fr" is matched ignoring case. For example, "FR/C1/D7/S3" has four
                    // segments and is handled as a file request.
                    await HandleFileRequestPathAsync(fragments);
                }
                else if (fragments[0].Equals(LiveLinkPath) && fragments.Length == 5)
                {
                    // For example, "link/C1/D7/accesslog/r" has five segments and opens the access
                    // log of that live link.
                    await HandleLiveLinkPathAsync(fragments);
                }
                else
                {
                    // The whole remainder is passed along with the fragments because GetRelPath
                    // works on the still-escaped string, not on the split segments.
                    await HandleZenlavoPathInnerAsync(url, fragments);
                }
            }
            catch (Exception e)
            {
                // Any exception from parsing or from the handlers stops here and is only logged,
                // so callers never see it.
                await App.Current.Logger.LogErrorAsync("Failed to open zenlavo path", e);
            }
        }

        public async Task CopyZenlavoPathAsync(TresorId id, string relPath = "", bool isFile = false)
        {
            // This is checked first so that a tresor missing from the cache gets the error toast
            // that matches relPath and isFile, instead of an exception from the indexer below.
            if (!_coreService.Cache.Tresors.ContainsKey(id))
            {
                await App.Current.Logger.LogAsync("Failed to get tresor state");
                HandleCopyZenlavoPathError(relPath, isFile);
                return;
            }

            var state = _coreService.Cache.Tresors[id].Proto;

            // GetZenlavoPath returns null or an empty string when the tresor, container id or name
            // is missing. Both lead to the same error toast as a missing tresor.
            var path = GetZenlavoPath(id, relPath, isFile);

            if (string.IsNullOrEmpty(path))
            {
                HandleCopyZenlavoPathError(relPath, isFile);
                return;
            }

            CommonUtils.ClipboardSetText(path);

            // The toast uses the tresor name read above. The gamification step below runs only
            // after the text has been put on the clipboard.
            HandleCopyZenlavoPathSuccess(state.Name, relPath, isFile);

            await _gamificationService.CompleteGamificationStepAsync(GamificationExtensions.GamificationEvent.ZenlavoPathUsed);
        }

        public string GetZenlavoPath(TresorId id, string relPath = "", bool isFile = false)
        {
            if (!_coreService.Cache.Tresors.ContainsKey(id))
                return null;

            var state = _coreService.Cache.Tresors[id].Proto;
            List<string> fragments = new List<string>();
            // Both '/' and '\\' separate segments, and empty ones are dropped. For example,
            // "docs\\sub/a.txt" becomes ["docs", "sub", "a.txt"], and an empty relPath leaves the
            // list empty, which links to the tresor itself.
            if (!relPath.IsNullOrEmpty())
                fragments = relPath.Split(new[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries).ToList();

            var path = CreateTresorPathLink(state.ContainerId, state.Name, fragments.ToArray());
            return path;
        }

        /// <summary>
        /// Chooses the failure toast. An empty relPath means the tresor path failed; otherwise
        /// isFile picks the folder or file message.
        /// </summary>
        private void HandleCopyZenlavoPathError(string relPath, bool isFile)
        {
            if (string.IsNullOrEmpty(relPath))
            {
                ToastManager.Instance.ShowToastNotification(Properties.Resources.Toast_FailedToCopyTresorPath, MessageBoxIconTypes.Error);
            }
            else
            {
                if (!isFile)
                {
                    ToastManager.Instance.ShowToastNotification(Properties.Resources.Toast_FailedToCopyFolderPath, MessageBoxIconTypes.Error);
                }
                else
                {
                    ToastManager.Instance.ShowToastNotification(Properties.Resources.Toast_FailedToCopyFilePath, MessageBoxIconTypes.Error);
                }
            }
        }

        /// <summary>
        /// The success toast names the tresor when relPath is empty, and otherwise names the folder
        /// or file, always wrapped in single quotes and substituted into the resource text by
        /// Smart.Format.
        /// </summary>
        private void HandleCopyZenlavoPathSuccess(string tresorName, string relPath, bool isFile)
        {
            if (string.IsNullOrEmpty(relPath))
            {
                ToastManager.Instance.ShowToastNotification(Smart.Format(Properties.Resources.Toast_TresorPathCopied, $"'{tresorName}'"), MessageBoxIconTypes.Success);
            }
            else
            {
                // Only the name that MyPath.GetFileName returns for relPath appears in the toast,
                // not the whole relative path.
                var name = MyPath.GetFileName(relPath, false);
                var fragment = isFile ? Properties.Resources.Toast_FilePathCopied : Properties.Resources.Toast_FolderPathCopied;

                ToastManager.Instance.ShowToastNotification(Smart.Format(fragment, $"'{name}'"), MessageBoxIconTypes.Success);
            }
        }

        /// <summary>
        /// Builds the share link from the container id and tresor name, with optional path
        /// segments. It returns an empty string when the id or name is empty, or when building
        /// throws, and callers treat that as failure.
        /// </summary>
        private string CreateTresorPathLink(string containerId, string tresorName, string[] relPathFragments = null)
        {
            if (string.IsNullOrEmpty(containerId))
            {
                App.Current.Logger.LogErrorAsync("ContainerID empty or null when creating path link.");
                return "";
            }

            if (string.IsNullOrEmpty(tresorName))
            {
                App.Current.Logger.LogErrorAsync("Tresor name empty or null when creating path link.");
                return "";
            }

            try
            {
                // The tresor name and each path segment are escaped with Uri.EscapeDataString, but
                // the container id is inserted unchanged.
                string result = $"https://paths.example/p#{containerId}/{Uri.EscapeDataString(tresorName)}";
                if (relPathFragments == null || (relPathFragments.Length == 0))
                {
                    return result;
                }

                var fragment = "";
                // Each escaped segment gets a trailing '/'. For example, ["a b", "c"] becomes
                // "a%20b/c/", and after the next step the link ends in "#C1/Name/a%20b/c".
                fragment = relPathFragments.Aggregate(fragment, (current, f) => current + (Uri.EscapeDataString(f) + "/"));

                // Drops the final '/'. The array is non-empty at this point, so fragment has at
                // least one character to remove.
                fragment = fragment.Remove(fragment.Length - 1);

                result = $"{result}/{fragment}";
                return result;
            }
            catch (Exception ex)
            {
                App.Current.Logger.LogErrorAsync("Unknown exception, shouldn't happen", ex);
                return "";
            }
        }

        /// <summary>
        /// Resolves the tresor by container id, then the live link by database id (with one
        /// refresh), then the live-link state, and then navigates. Any failed step shows the same
        /// not-found dialog.
        /// </summary>
        private async Task HandleLiveLinkPathAsync(string[] fragments)
        {
            // 0: "link", 1: containerId, 2: databaseId, 3: type (e.g. "settings"), 4: route

            var containerId = fragments[1];
            var databaseId = fragments[2];
            var type = fragments[3];
            var route = fragments[4];

            // When nothing matches, FirstOrDefault on the dictionary yields a default pair whose
            // Value is null, and the check below relies on that.
            var tresor = _coreService.Cache.Tresors.FirstOrDefault(a => a.Value.Proto.ContainerId == containerId).Value;
            if (tresor == null)
            {
                await App.Current.Logger.LogErrorAsync("Failed to open LiveLink path, container id was not found.");

                await DispatcherExtensions.RunOnGuiAsync(async () =>
                {
                    await HandleLiveLinkNotFoundErrorAsync();
                });

                return;
            }

            var livelinkId = _coreService.Cache.LiveLinks.FirstOrDefault(x => x.Value.Proto.DatabaseId == databaseId).Key;
            if (livelinkId == null)
            {
                // When the first lookup finds nothing, the tresor list is refreshed once and the
                // lookup is repeated. There is no further retry.
                await _coreService.Core.RefreshTresorListAsync().CallAsync();

                livelinkId = _coreService.Cache.LiveLinks.FirstOrDefault(x => x.Value.Proto.DatabaseId == databaseId).Key;
            }

            if (livelinkId == null)
            {
                await App.Current.Logger.LogErrorAsync("Failed to open LiveLink path, liveLinkId was not found.");

                await DispatcherExtensions.RunOnGuiAsync(async () =>
                {
                    await HandleLiveLinkNotFoundErrorAsync();
                });

                return;
            }

            // Both a null result and a null Item1 in the returned tuple lead to the not-found
            // dialog.
            var state = await _coreService.Core.GetLiveLinkStateAsync(livelinkId, tresor.TresorId).CallAsync();
            if (state?.Item1 == null)
            {
                await App.Current.Logger.LogErrorAsync("Failed to get LiveLink state");

                await DispatcherExtensions.RunOnGuiAsync(async () =>
                {
                    await HandleLiveLinkNotFoundErrorAsync();
                });

                return;
            }

            var liveLinkPathType = LiveLinkPathType.Settings;
            // Any type other than "accesslog", including an unknown one, keeps the Settings
            // default, so a bad type still navigates.
            switch (type)
            {
                case "settings":
                    liveLinkPathType = LiveLinkPathType.Settings;
                    break;
                case "accesslog":
                    liveLinkPathType = LiveLinkPathType.AccessLog;
                    break;
            }

            var liveLinkService = SimpleIoc.Default.GetInstance<ILiveLinkService>();
            await DispatcherExtensions.RunOnGuiAsync(async () =>
            {
                await liveLinkService.NavigateToLinksAsync(livelinkId, liveLinkPathType);
            });
        }

        /// <summary>
        /// Opens the pending files of a file request. It finds the tresor, refreshes that tresor's
        /// file requests, finds the request by database id, and then shows the files for the
        /// session unless they are already handled.
        /// </summary>
        private async Task HandleFileRequestPathAsync(string[] fragments)
        {
            // 0: "fr", 1: containerId, 2: databaseId, 3: sessionId
            var containerId = fragments[1];
            var dbId = fragments[2];
            var sessionId = fragments[3];

            // As with live links, a missing container id yields a default pair with a null Value
            // and shows the file-request error dialog.
            var tresor = _coreService.Cache.Tresors.FirstOrDefault(x => x.Value.Proto.ContainerId == containerId).Value;
            if (tresor == null)
            {
                await App.Current.Logger.LogErrorAsync("Failed to open FRL path, container id was not found.");

                await DispatcherExtensions.RunOnGuiAsync(async () =>
                {
                    await HandleFileRequestNotFoundErrorAsync();
                });

                return;
            }

            //File requests are refreshed manually.
            await _coreService.SafeCallAsync(async (core) =>
            {
                await core.RefreshFileRequestLinksAsync(tresor.TresorId);
            });

            var frl = _coreService.Cache.FileRequests.FirstOrDefault(x => x.Value.Proto.DatabaseId == dbId).Value;
            if (frl == null)
            {
                await App.Current.Logger.LogErrorAsync("Failed to open FRL path, dbid (file request) was not found.");

                await DispatcherExtensions.RunOnGuiAsync(async () =>
                {
                    await HandleFileRequestNotFoundErrorAsync();
                });

                return;
            }

            try
            {
                var files = await _coreService.Core.GetFileRequestLinkFileStatesAsync(tresor.TresorId, frl.Id);
                // Example: PendingFileCount 2 with two file states in sessions "a" and "b", and
                // sessionId "c", shows the message and stops. If any file's session equals
                // sessionId, ignoring case, the view opens.
                if ((frl.Proto.PendingFileCount == files.Count) && files.All(x => !x.Proto.SessionId.Equals(sessionId, StringComparison.OrdinalIgnoreCase)))
                {
                    await _dialogService.ShowMessageAsync(@"The files have been already accepted or declined.", null);
                    return;
                }
            }
            catch { }

            // This is also reached when the file-state lookup throws, because the catch above
            // ignores the exception, so the pending-files view still opens.
            var frlService = SimpleIoc.Default.GetInstance<IFileRequestService>();
            await DispatcherExtensions.RunOnGuiAsync(async () =>
            {
                await frlService.ShowFileRequestPendingFilesAsync(MetricsSource.ZenlavoPath, frl.Id, sessionId);
            });
        }

        /// <summary>
        /// Resolves the tresor from the first segment, derives the relative path from the whole
        /// url, navigates on the GUI thread, and then sends a metric for the link type.
        /// </summary>
        private async Task HandleZenlavoPathInnerAsync(string url, string[] fragments)
        {
            var tresor = GetTresor(fragments[0]);

            if (tresor == null)
            {
                // With more than one segment the dialog shows fragments[1], which in the container
                // form "C1/Name/..." is the tresor name. With a single segment it shows
                // fragments[0], unescaped in both cases.
                await HandleTresorNotFoundAsync(Uri.UnescapeDataString(fragments.Length == 1 ? fragments[0] : fragments[1]));
                return;
            }

            var relPath = GetRelPath(url, tresor.Proto.Name, tresor.Proto.ContainerId);
            // Unescaping happens after GetRelPath, so the split on '/' uses the escaped text. An
            // escaped "%2F" inside a name becomes '/' only at this point.
            relPath = Uri.UnescapeDataString(relPath);

            //Open tresor (on GUI thread)
            var linkType = await DispatcherExtensions.RunOnGuiAsync(async () =>
            {
                _windowService.ShowAndActivate();
                return await OpenZenlavoPathAsync(tresor.TresorId, relPath);
            });

            // Runs after navigation has finished. A null link type records the not-existing metric
            // instead of a typed one.
            SendZenlavoPathMetrics(linkType);
        }

        /// <summary>
        /// Opens a tresor based on the path. (if the path goes to a tresor/folder/file that does not exit then it opens the tresor)
        /// </summary>
        /// <param name="tresorId">The tresor to open</param>
        /// <param name="relPath">Empty string to open the tresor, otherwise the path inside the tresor to navigate to after opening it.</param>
        private async Task<LinkTypes?> OpenZenlavoPathAsync(TresorId tresorId, string relPath)
        {
            IMainService mainService = SimpleIoc.Default.GetInstance<IMainService>();

            // If no entry has this key, FirstOrDefault returns a default pair with a null Value.
            // That fails both type checks below and ends in the content-not-found dialog.
            var tresorItem = mainService.MainModel.TresorsModel.TresorsList.FirstOrDefault(x => x.Key == tresorId);

            if (tresorItem.Value is InvitationTresorViewModel)
            {
                // The bool argument is true when relPath is blank. After this dialog the method
                // does not return; it goes on to select the tresor and navigate.
                await _tresorService.ShowMoreInvitationInfoDialogAsync(tresorId, String.IsNullOrWhiteSpace(relPath));
            }
            else if (!(tresorItem.Value is TresorViewModel))
            {
                await DispatcherExtensions.RunOnGuiAsync(() =>
                {
                    MessageBoxShows.ShowUnknownErrorDialog(
                        Properties.Resources.ZenlavoPath_ContentNotFoundTitle,
                        Properties.Resources.MessageBox_OK,
                        MessageBoxIconTypes.Warning,
                        default(Error.Types.ErrorCode),
                        false,
                        Smart.Format(Properties.Resources.ZenlavoPath_ContentNotFoundDesc, relPath, tresorItem.Value?.Name));
                });

                return null;
            }

            //Clear search so that the folder is visible
            mainService.MainModel.TresorsModel.TresorsVm.ClearSearch();

            try
            {
                // This is set for the duration of navigation so that IsExecutingZenlavoPathOnTresor
                // can report it. The finally block clears it even when navigation throws.
                TresorIdToExecuteZenlavoPathOn = tresorId;
                // The tresor is selected in the list before any cloud browser call in the branches
                // below.
                mainService.MainModel.TresorsModel.TresorsVm.SelectedTresor = tresorItem.Value;

                if (string.IsNullOrEmpty(relPath)) //Link pointing to tresor
                {
                    await DispatcherExtensions.RunOnGuiAsync(async () =>
                    {
                        await _cloudBrowserService.ShowCloudBrowserAsync(tresorId, "", null);
                    });

                    return LinkTypes.TresorLink;
                }
                else if (await _coreService.Core.IsDirectoryExistsAsync(tresorId, relPath)) //Link pointing to folder
                {
                    // The directory check runs before the file check, so a relPath that exists as
                    // a folder always opens as a folder.
                    await DispatcherExtensions.RunOnGuiAsync(async () =>
                    {
                        await _cloudBrowserService.ShowCloudBrowserAsync(tresorId, relPath, null);
                    });

                    return LinkTypes.FolderLink;
                }
                else if (await _coreService.Core.IsFileExistsAsync(tresorId, relPath)) //Link pointing to file
                {
                    await DispatcherExtensions.RunOnGuiAsync(async () =>
                    {
                        await _cloudBrowserService.ShowFileInCloudBrowserAsync(tresorId, relPath);
                    });

                    return LinkTypes.FileLink;
                }
                else
                {
                    //Path does not exist, navigate to tresor.
                    await DispatcherExtensions.RunOnGuiAsync(async () =>
                    {
                        await _cloudBrowserService.ShowCloudBrowserAsync(tresorId, "", null);
                    });

                    // Null tells HandleZenlavoPathInnerAsync that the path did not exist, even
                    // though the tresor root is still shown.
                    return null;
                }
            }
            finally
            {
                TresorIdToExecuteZenlavoPathOn = null;
            }
        }

        /// <summary>
        /// Tries the raw segment as a container id, then its unescaped form as a tresor name, and a
        /// container-id match wins. For example, "My%20Tresor" is first looked up as the id
        /// "My%20Tresor" and then as the name "My Tresor"; no match returns null.
        /// </summary>
        private ProtoWrapper<TresorState> GetTresor(string containerIdOrTresorName)
        {
            string unescapedContainerIdOrTresorName = Uri.UnescapeDataString(containerIdOrTresorName);

            // containerId is primarily used nowadays but tresorName is legacy
            ProtoWrapper<TresorState> tresor = null;
            if (_coreService.Cache.Tresors.Any(x => x.Value.Proto.ContainerId == containerIdOrTresorName))
            {
                tresor = _coreService.Cache.Tresors.FirstOrDefault(x => x.Value.Proto.ContainerId == containerIdOrTresorName).Value;
            }
            else if (_coreService.Cache.Tresors.Any(x => x.Value.Proto.Name == unescapedContainerIdOrTresorName))
            {
                tresor = _coreService.Cache.Tresors.FirstOrDefault(x => x.Value.Proto.Name == unescapedContainerIdOrTresorName).Value;
            }

            return tresor;
        }

        private string GetRelPath(string url, string tresorName, string containerId)
        {
            try
            {
                // Container form: "C1/Tresor%20A/docs/a.txt" becomes "Tresor%20A/docs/a.txt" after
                // trimming. The first '/' is at index 10, so the result is "docs/a.txt", which
                // skips the tresor-name segment.
                if (url.StartsWith(containerId))
                {
                    var relPath = url.Substring(containerId.Length);
                    relPath = relPath.TrimStart('/');
                    if (relPath.Length == 0)
                    {
                        return string.Empty;
                    }

                    int i = relPath.IndexOf('/');
                    if (i == -1 || i == relPath.Length - 1)
                    {
                        // No second segment, or only a trailing '/', such as "C1/Name/", means the
                        // link points at the tresor itself.
                        return string.Empty;
                    }

                    return relPath.Substring(i + 1);
                }
                else if (url.StartsWith(tresorName))
                {
                    // Name form keeps the leading slash. For example, "Docs/sub" with the name
                    // "Docs" gives "/sub", which the cloud browser calls receive as is.
                    return url.Substring(tresorName.Length);
                }

                // The url is still escaped, so a name with escaped characters is matched on the
                // unescaped first segment.
                var firstSegmentEnd = url.IndexOf('/');
                var firstSegment = firstSegmentEnd == -1 ? url : url.Substring(0, firstSegmentEnd);
                // For example, the url "My%20Docs/a" with the name "My Docs" matches here and
                // returns "/a".
                if (Uri.UnescapeDataString(firstSegment) == tresorName)
                {
                    return url.Substring(firstSegment.Length);
                }
            }
            catch (Exception e)
            {
                // The log is fire-and-forget because this method is synchronous. It then falls
                // back to an empty path, which opens the tresor root.
                App.Current.Logger.LogErrorAsync("Failed to extract relPath from zenlavo path", e).FireAndForgetQuietAsync();
            }

            return string.Empty;
        }

        /// <summary>
        /// Brings the main window forward before the file-request error dialog. Callers run this on
        /// the GUI thread.
        /// </summary>
        private async Task HandleFileRequestNotFoundErrorAsync()
        {
            _windowService.ShowAndActivate();
            await _dialogService.ShowMessageAsync(
                Properties.Resources.FRL_EmailNotification_ErrorTitle,
                Properties.Resources.FRL_EmailNotification_ErrorDesc,
                Properties.Resources.MessageBox_OK);
        }

        /// <summary>
        /// Same pattern as the file-request error, with the live-link title and description.
        /// </summary>
        private async Task HandleLiveLinkNotFoundErrorAsync()
        {
            _windowService.ShowAndActivate();
            await _dialogService.ShowMessageAsync(
               Properties.Resources.LL_Notification_ErrorTitle,
               Properties.Resources.LL_Notification_ErrorDescription,
               Properties.Resources.MessageBox_OK);
        }

        private async Task HandleTresorNotFoundAsync(string tresorName)
        {
            // The metric is logged before the dialog, and the error log is written only after the
            // awaited dialog call completes.
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_ZenlavoPath_OpenPathNoTresor);

            await DispatcherExtensions.RunOnGuiAsync(async () =>
            {
                _windowService.ShowAndActivate();
                await _dialogService.ShowMessageAsync(Smart.Format(Properties.Resources.ZenlavoPath_TresorNotFound, tresorName), Properties.Resources.ZenlavoPath_TresorNotFoundDesc, Properties.Resources.MessageBox_OK);
            });

            await App.Current.Logger.LogErrorAsync("No tresor with this container id or tresor name");
        }

        /// <summary>
        /// A null link type records the not-existing metric. A value sends the open-path metric
        /// with a "type" tag of file, folder or tresor.
        /// </summary>
        private void SendZenlavoPathMetrics(LinkTypes? linkType)
        {
            if (!linkType.HasValue)
            {
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_ZenlavoPath_OpenPathNotExisting);
                return;
            }

            string metricType = null;
            if (linkType.HasValue)
                switch (linkType)
                {
                    case LinkTypes.FileLink:
                        metricType = "file";
                        break;

                    case LinkTypes.FolderLink:
                        metricType = "folder";
                        break;

                    case LinkTypes.TresorLink:
                        metricType = "tresor";
                        break;
                }

            // Any LinkTypes value other than the three handled above leaves metricType null, and
            // no metric is sent.
            if (!string.IsNullOrEmpty(metricType))
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_ZenlavoPath_OpenPath, new Dictionary<string, string>() { { "type", metricType } });
        }

        /// <summary>
        /// Target view for a live link. HandleLiveLinkPathAsync maps "settings" and "accesslog"
        /// onto these values.
        /// </summary>
        public enum LiveLinkPathType
        {
            Settings,
            AccessLog
        }
    }
}
