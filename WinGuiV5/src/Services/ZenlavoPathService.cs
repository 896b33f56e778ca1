using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using SmartFormat;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.Properties;
using WinGuiV5.Services.Share;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Utilities.CollectionExtensions;
using WinGuiV5.ViewModel;
using WinGuiV5.ViewModel.SignRequest;

namespace WinGuiV5.Services;

public class ZenlavoPathService : IZenlavoPathService
{
    /// <summary>
    /// Selects which live-link page NavigateToLinksAsync opens, taken from the fourth fragment of a
    /// "link" URL.
    /// </summary>
    public enum LiveLinkPathType
    {
        Settings,
        AccessLog
    }

    /// <summary>
    /// Injected collaborators, assigned only in the constructor.
    /// </summary>
    private readonly ICoreService _coreService;
    private readonly IDialogService _dialogService;
    private readonly ICloudBrowserService _cloudBrowserService;
    private readonly ITresorService _tresorService;
    private readonly IWindowService _windowService;
    private readonly IFeatureLinkService _featureLinkService;
    private readonly IGamificationService _gamificationService;

    public ZenlavoPathService(ICoreService coreService, IDialogService dialogService, IWindowService windowService,
        IFeatureLinkService featureLinkService, ICloudBrowserService cloudBrowserService, ITresorService tresorService,
        IGamificationService gamificationService)
    {
        _coreService = coreService;
        _dialogService = dialogService;
        _windowService = windowService;
        _featureLinkService = featureLinkService;
        _cloudBrowserService = cloudBrowserService;
        _tresorService = tresorService;
        _gamificationService = gamificationService;
    }

    /// <summary>
    /// Non-null only during the try block of the private OpenZenlavoPathAsync, which sets it before
    /// the tresor, folder and file checks and clears it in its finally.
    /// </summary>
    public TresorId? TresorIdToExecuteZenlavoPathOn { get; private set; }

    public bool IsExecutingZenlavoPathOnTresor(TresorId tresorId)
    {
        // Returns true only while an open is running for exactly this tresor id.
        return TresorIdToExecuteZenlavoPathOn != null && TresorIdToExecuteZenlavoPathOn == tresorId;
    }

    public async Task OpenZenlavoPathAsync(string url)
    {
        try
        {
            // URLs with any other prefix are ignored without logging; the comparison is
            // case-sensitive.
            if (!url.StartsWith(ZenlavoPathProtocolString))
            {
                return;
            }

            url = url.Substring(ZenlavoPathProtocolString.Length);
            var fragments = url.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            switch (fragments.Length)
            {
                case 0:
                {
                    HandleEmptyFragments();
                    break;
                }
                // This one-fragment form matches "redirect#" case-insensitively, while the
                // two-fragment form below needs an exact "redirect" and a literal "#".
                case 1 when fragments[0]
                    .StartsWith($"{FeatureLinkRedirectString}#", StringComparison.CurrentCultureIgnoreCase):
                {
                    var featureLink = fragments[0].Substring($"{FeatureLinkRedirectString}#".Length);
                    _featureLinkService.HandleFeatureLink(featureLink);
                    break;
                }
                case 2 when fragments[0].Equals(FeatureLinkRedirectString) && fragments[1].StartsWith("#"):
                {
                    var featureLink = fragments[1].Substring(1);
                    _featureLinkService.HandleFeatureLink(featureLink);
                    break;
                }
                default:
                {
                    // Layout is fr/containerId/dbId/sessionId; an "fr" URL with any other fragment
                    // count falls through to tresor-path handling.
                    if (fragments[0].Equals("fr", StringComparison.InvariantCultureIgnoreCase) &&
                        fragments.Length == 4)
                    {
                        await HandleFileRequestPathAsync(fragments);
                        break;
                    }

                    // Layout is link/containerId/databaseId/type; a fifth fragment is accepted but
                    // not read.
                    if (fragments[0].Equals(LiveLinkPath) && (fragments.Length == 5 || fragments.Length == 4))
                    {
                        await HandleLiveLinkPathAsync(fragments);
                        break;
                    }

                    // Gets the unsplit URL too, because the relative path is cut from the raw
                    // string rather than rebuilt from fragments.
                    await HandleZenlavoPathInnerAsync(url, fragments);
                    break;
                }
            }
        }
        catch (Exception e)
        {
            await App.Current.Logger.LogErrorAsync("Failed to open zenlavo path", e);
        }
    }

    private void HandleEmptyFragments()
    {
        // ShowAndActivate touches the window, so it is marshalled to the GUI thread.
        DispatcherExtensions.RunOnGui(_windowService.ShowAndActivate);

        var properties = new Dictionary<string, string> { ["type"] = "open_zenlavo_app" };
        UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.FeatureDeepLink, properties, false);
    }

    /// <summary>
    /// An empty relPath means the tresor itself, and isFile picks file or folder wording. Example
    /// for the metric type: isFile false with relPath "a/b" logs "folder", and an empty relPath
    /// logs "tresor".
    /// </summary>
    public async Task CopyZenlavoPathAsync(TresorId id, string relPath = "", bool isFile = false,
        MetricsSource source = MetricsSource.Unknown)
    {
        if (!_coreService.Cache.Tresors.TryGetValue(id, out var tresorState))
        {
            await App.Current.Logger.LogAsync("Failed to get tresor state");
            HandleCopyZenlavoPathError(relPath, isFile);
            return;
        }

        UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_ZenlavoPath_CopyPathClicked,
            new Dictionary<string, string>
            {
                ["type"] = isFile ? "file" : string.IsNullOrEmpty(relPath) ? "tresor" : "folder",
                ["location"] = MetricsHelper.SourceToString(source)
            }.Add(tresorState.Proto.GetGkfSchemaVersionMetricsProperty()), false);

        var url = string.Empty;
        // V3 tresors get their URL from the core; if that call throws, HandleExceptionsAsync
        // handles it and url stays empty, which leads to the error toast below.
        if (tresorState.Proto.IsV3())
        {
            await ErrorHandlerUtils.HandleExceptionsAsync(async () =>
            {
                var createZenlavoPathResult = await _coreService.Core.CreateZenlavoPathAsync(id, relPath);
                url = createZenlavoPathResult.Result.Url_;
            });
        }
        else
        {
            url = GetZenlavoPath(id, relPath, isFile);
        }

        // Covers both a null from GetZenlavoPath (tresor not cached) and "" from
        // CreateTresorPathLink.
        if (string.IsNullOrEmpty(url))
        {
            HandleCopyZenlavoPathError(relPath, isFile);
            return;
        }

        // The clipboard, success toast and gamification step run only after a non-empty URL was
        // produced.
        CommonUtils.ClipboardSetText(url);

        HandleCopyZenlavoPathSuccess(tresorState.Proto.Name, relPath, isFile);

        await _gamificationService.CompleteGamificationStepAsync(GamificationExtensions.GamificationEvent
            .ZenlavoPathUsed);
    }

    /// <summary>
    /// Example: relPath "Docs\a b.txt" splits on both slash kinds into "Docs" and "a b.txt", so the
    /// link ends in "/Docs/a%20b.txt". Returns null for an uncached tresor and "" when container id
    /// or name is empty.
    /// </summary>
    public string GetZenlavoPath(TresorId id, string relPath = "", bool isFile = false)
    {
        if (!_coreService.Cache.Tresors.ContainsKey(id))
        {
            return null;
        }

        var tresor = _coreService.Cache.Tresors[id].Proto;

        var relPathFragments = new List<string>();
        if (!string.IsNullOrEmpty(relPath))
        {
            relPathFragments = relPath.Split(new[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        return CreateTresorPathLink(tresor.ContainerId, tresor.Name, relPathFragments.ToArray());
    }

    /// <summary>
    /// An empty relPath picks the tresor message; otherwise isFile picks the file or folder
    /// message.
    /// </summary>
    private void HandleCopyZenlavoPathError(string relPath, bool isFile)
    {
        if (string.IsNullOrEmpty(relPath))
        {
            ToastManager.Instance.ShowToastNotification(Resources.Toast_FailedToCopyTresorPath,
                MessageBoxIconTypes.Error);
        }
        else
        {
            ToastManager.Instance.ShowToastNotification(
                isFile ? Resources.Toast_FailedToCopyFilePath : Resources.Toast_FailedToCopyFolderPath,
                MessageBoxIconTypes.Error);
        }
    }

    private void HandleCopyZenlavoPathSuccess(string tresorName, string relPath, bool isFile)
    {
        if (string.IsNullOrEmpty(relPath))
        {
            // The tresor name is wrapped in single quotes and passed as the first format argument
            // of the resource text.
            ToastManager.Instance.ShowToastNotification(
                Smart.Format(Resources.Toast_TresorPathCopied, $"'{tresorName}'"),
                MessageBoxIconTypes.Success);
        }
        else
        {
            var name = MyPath.GetFileName(relPath, false);
            var resource = isFile ? Resources.Toast_FilePathCopied : Resources.Toast_FolderPathCopied;
            ToastManager.Instance.ShowToastNotification(Smart.Format(resource, $"'{name}'"), MessageBoxIconTypes.Success);
        }
    }

    /// <summary>
    /// Worked example: containerId "c1", name "My Tresor" and fragments "a" and "b c" give stub
    /// "...p#c1/My%20Tresor", then "a/b%20c/" with its trailing slash trimmed, so the result ends
    /// in "/My%20Tresor/a/b%20c". Each fragment is escaped on its own so the joining slashes stay
    /// literal.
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
            var linkStub = $"https://links.example/p#{containerId}/{Uri.EscapeDataString(tresorName)}";
            if (relPathFragments == null || relPathFragments.Length == 0)
            {
                return linkStub;
            }

            var concatRelPath = "";
            concatRelPath = relPathFragments.Aggregate(concatRelPath,
                (current, fragment) => current + $"{Uri.EscapeDataString(fragment)}/");

            // Drops the trailing slash that the aggregate appends after the last fragment; the
            // string is at least one character long here because there is at least one fragment.
            concatRelPath = concatRelPath.Remove(concatRelPath.Length - 1);

            linkStub += $"/{concatRelPath}";
            return linkStub;
        }
        catch (Exception e)
        {
            App.Current.Logger.LogErrorAsync("Unknown exception, shouldn't happen", e);
            return "";
        }
    }

    /// <summary>
    /// Three lookups (tresor by container id, live link by database id, live-link state) each end
    /// in the same not-found dialog when they fail.
    /// </summary>
    private async Task HandleLiveLinkPathAsync(string[] fragments)
    {
        var containerId = fragments[1];
        var databaseId = fragments[2];
        var type = fragments[3];

        // When nothing matches, FirstOrDefault yields a default pair whose Value is null, which is
        // what the check below relies on.
        var tresor = _coreService.Cache.Tresors.FirstOrDefault(a => a.Value.Proto.ContainerId == containerId).Value;
        if (tresor == null)
        {
            await App.Current.Logger.LogErrorAsync("Failed to open LiveLink path, container id was not found.");
            await DispatcherExtensions.RunOnGuiAsync(() => HandleLiveLinkNotFoundErrorAsync());
            return;
        }

        // The cache is searched, then refreshed once with RefreshTresorListAsync and searched
        // again, so a link missing from a stale cache can still be found.
        var livelinkId = _coreService.Cache.LiveLinks.FirstOrDefault(x => x.Value.Proto.DatabaseId == databaseId).Key;
        if (!livelinkId.HasValue)
        {
            await _coreService.Core.RefreshTresorListAsync().CallAsync();
            livelinkId = _coreService.Cache.LiveLinks.FirstOrDefault(x => x.Value.Proto.DatabaseId == databaseId).Key;
        }

        if (!livelinkId.HasValue)
        {
            await App.Current.Logger.LogErrorAsync("Failed to open LiveLink path, liveLinkId was not found.");
            await DispatcherExtensions.RunOnGuiAsync(() => HandleLiveLinkNotFoundErrorAsync());
            return;
        }

        var liveLink = (await _coreService.Core.GetLiveLinkStateAsync(livelinkId, tresor.TresorId).CallAsync()).Item1;
        if (liveLink == null)
        {
            await App.Current.Logger.LogErrorAsync("Failed to get LiveLink state");
            await DispatcherExtensions.RunOnGuiAsync(() => HandleLiveLinkNotFoundErrorAsync());
            return;
        }

        // Any type other than "settings" or "accesslog" keeps the Settings default.
        var liveLinkPathType = LiveLinkPathType.Settings;
        switch (type)
        {
            case "settings":
                liveLinkPathType = LiveLinkPathType.Settings;
                break;
            case "accesslog":
                liveLinkPathType = LiveLinkPathType.AccessLog;
                break;
        }

        // Document-signing links open in the sign-request view; all others open in the links view.
        // Both services are resolved from the container at call time.
        if (liveLink.Proto?.IsDocumentSigning() == true)
        {
            var signRequestService = SimpleIoc.Default.GetInstance<ISignRequestService>();
            DispatcherExtensions.RunOnGui(() =>
                signRequestService.NavigateAndSelectItem(livelinkId, SourceNavigation.LinkPath));
        }
        else
        {
            var liveLinkService = SimpleIoc.Default.GetInstance<ILiveLinkService>();
            await DispatcherExtensions.RunOnGuiAsync(() => liveLinkService.NavigateToLinksAsync(livelinkId, liveLinkPathType));
        }
    }

    /// <summary>
    /// fragments holds fr, containerId, dbId and sessionId in that order.
    /// </summary>
    private async Task HandleFileRequestPathAsync(string[] fragments)
    {
        var containerId = fragments[1];
        var dbId = fragments[2];
        var sessionId = fragments[3];

        var tresor = _coreService.Cache.Tresors.FirstOrDefault(x => x.Value.Proto.ContainerId == containerId).Value;
        if (tresor == null)
        {
            await App.Current.Logger.LogErrorAsync("Failed to open FRL path, container id was not found.");
            await DispatcherExtensions.RunOnGuiAsync(() => HandleFileRequestNotFoundErrorAsync());
            return;
        }

        // File requests in the encrypted-emails tresor are not opened; a dialog explains instead.
        if (tresor.Proto.SpecialTresorType == TresorState.Types.SpecialTresorType.EncryptedEmails)
        {
            await App.Current.Logger.LogErrorAsync("This FRL belongs to an EncryptedEmail reply");
            await DispatcherExtensions.RunOnGuiAsync(() => HandleFLRisInEncryptedEmailsTresorAsync());
            return;
        }

        // File request links are refreshed before the lookup so that a request created since the
        // last refresh is in the cache.
        await _coreService.SafeCallAsync(async core => { await core.RefreshFileRequestLinksAsync(tresor.TresorId); });
        var frl = _coreService.Cache.FileRequests.FirstOrDefault(x => x.Value.Proto.DatabaseId == dbId).Value;
        if (frl == null)
        {
            await App.Current.Logger.LogErrorAsync("Failed to open FRL path, dbid (file request) was not found.");
            await DispatcherExtensions.RunOnGuiAsync(() => HandleFileRequestNotFoundErrorAsync());
            return;
        }

        try
        {
            var pendingFiles =
                await _coreService.Core.GetFileRequestLinkFileStatesAsync(tresor.TresorId, frl.Id);
            // Warns only when the fetched list size equals PendingFileCount and no entry has this
            // session id (case-insensitive). Example: count 2 with two files from other sessions
            // shows the warning and stops. If the fetch throws, the check is skipped and the
            // pending files are shown anyway.
            if (frl.Proto.PendingFileCount == (ulong)pendingFiles.Count &&
                pendingFiles.All(x => !x.Proto.SessionId.Equals(sessionId, StringComparison.OrdinalIgnoreCase)))
            {
                await _dialogService.ShowMessageAsync(Resources.FileRequest_NoPendingFiles_Description, null, null,
                    null,
                    iconType: MessageBoxIconTypes.Warning);
                return;
            }
        }
        catch
        {
            // ignored
        }

        var fileRequestService = SimpleIoc.Default.GetInstance<IFileRequestService>();
        await DispatcherExtensions.RunOnGuiAsync(() =>
            fileRequestService.ShowFileRequestPendingFilesAsync(MetricsSource.ZenlavoPath, frl.Id, sessionId));
    }

    private async Task HandleZenlavoPathInnerAsync(string url, string[] fragments)
    {
        ProtoWrapper<TresorState> tresor = null;
        var relPath = string.Empty;
        var isV3 = fragments[0].Contains("_");
        if (isV3)
        {
            var errorHandler = SimpleIoc.Default.GetNewInstance<ParseZenlavoPathErrorHandler>();
            // The error dialog names the second fragment, or the unknown-item text when there is
            // only one fragment.
            errorHandler.ItemName = fragments.Length < 2 ? Resources.RecentItem_UnknownItem : fragments[1];
            await ErrorHandlerUtils.HandleExceptionsAsync(async () =>
            {
                var parseZenlavoPathResult = await _coreService.Core.ParseZenlavoPathAsync("zenlavo://" + url);
                // The indexer throws for an uncached tresor id; the error handler takes it, tresor
                // stays null and the method returns below.
                tresor = _coreService.Cache.Tresors[parseZenlavoPathResult.Result.TresorId];
                relPath = parseZenlavoPathResult.Result.RelPath;
            }, errorHandler);
            if (tresor == null)
            {
                return;
            }
        }
        else
        {
            tresor = GetTresor(fragments[0]);
            if (tresor == null)
            {
                // Shows the second fragment when present, since after a container id it is the
                // tresor name; otherwise it shows the first fragment, unescaped.
                await HandleTresorNotFoundAsync(Uri.UnescapeDataString(fragments.Length == 1 ? fragments[0] : fragments[1]),
                    isV3);
                return;
            }

            // The relative path is cut from the still-escaped URL and only then unescaped.
            relPath = GetRelPath(url, tresor.Proto.Name, tresor.Proto.ContainerId);
            relPath = Uri.UnescapeDataString(relPath);
        }

        // The window is activated before the open, and the resulting link type is used only for
        // metrics.
        var linkType = await DispatcherExtensions.RunOnGuiAsync(async () =>
        {
            _windowService.ShowAndActivate();
            return await OpenZenlavoPathAsync(tresor.TresorId, relPath);
        });

        SendZenlavoPathMetrics(linkType, isV3);
    }

    /// <summary>
    /// Returns the kind of item opened, or null when the tresor is uncached, not mounted, or the
    /// content is missing. An invited tresor shows the invitation dialog and then still runs the
    /// open steps below.
    /// </summary>
    private async Task<LinkTypes?> OpenZenlavoPathAsync(TresorId tresorId, string relPath)
    {
        if (!_coreService.Cache.Tresors.TryGetValue(tresorId, out var tresor))
        {
            return null;
        }

        if (tresor.Proto.State == TresorState.Types.State.Invited)
        {
            await _tresorService.ShowMoreInvitationInfoDialogAsync(tresorId);
        }
        else if (tresor.Proto.State != TresorState.Types.State.Mounted)
        {
            await DispatcherExtensions.RunOnGuiAsync(() =>
                MessageBoxShows.ShowUnknownErrorDialog(Resources.ZenlavoPath_ContentNotFoundTitle,
                    Resources.MessageBox_OK, MessageBoxIconTypes.Warning,
                    description: Smart.Format(Resources.ZenlavoPath_ContentNotFoundDesc, relPath, tresor.Proto.Name)));
            return null;
        }

        try
        {
            // Set for the whole open so IsExecutingZenlavoPathOnTresor reports this tresor. The
            // finally clears it on every return and exception.
            TresorIdToExecuteZenlavoPathOn = tresorId;

            // Order matters: an empty path opens the tresor root, and directories are checked
            // before files, so a path that exists as a folder opens as a folder.
            if (string.IsNullOrEmpty(relPath))
            {
                await DispatcherExtensions.RunOnGuiAsync(async () =>
                    await _cloudBrowserService.ShowCloudBrowserAsync(tresorId));

                return LinkTypes.TresorLink;
            }

            if (await _coreService.Core.IsDirectoryExistsAsync(tresorId, relPath))
            {
                await DispatcherExtensions.RunOnGuiAsync(async () =>
                    await _cloudBrowserService.ShowCloudBrowserAsync(tresorId, relPath));
                return LinkTypes.FolderLink;
            }

            if (await _coreService.Core.IsFileExistsAsync(tresorId, relPath))
            {
                await DispatcherExtensions.RunOnGuiAsync(async () =>
                    await _cloudBrowserService.ShowFileInCloudBrowserAsync(tresorId, relPath));
                return LinkTypes.FileLink;
            }

            // Content not found, so open the tresor
            await DispatcherExtensions.RunOnGuiAsync(async () =>
                await _cloudBrowserService.ShowCloudBrowserAsync(tresorId));

            // A null result is counted as content not found in SendZenlavoPathMetrics.
            return null;
        }
        finally
        {
            TresorIdToExecuteZenlavoPathOn = null;
        }
    }

    /// <summary>
    /// A container-id match takes priority and is compared in its raw form, while names are
    /// compared after unescaping; null is returned when neither matches.
    /// </summary>
    private ProtoWrapper<TresorState> GetTresor(string containerIdOrTresorName)
    {
        var unescapedContainerIdOrTresorName = Uri.UnescapeDataString(containerIdOrTresorName);

        ProtoWrapper<TresorState> tresor = null;
        if (_coreService.Cache.Tresors.Any(x => x.Value.Proto.ContainerId == containerIdOrTresorName))
        {
            tresor = _coreService.Cache.Tresors.FirstOrDefault(x => x.Value.Proto.ContainerId == containerIdOrTresorName)
                .Value;
        }
        else if (_coreService.Cache.Tresors.Any(x => x.Value.Proto.Name == unescapedContainerIdOrTresorName))
        {
            tresor = _coreService.Cache.Tresors.FirstOrDefault(x => x.Value.Proto.Name == unescapedContainerIdOrTresorName)
                .Value;
        }

        return tresor;
    }

    /// <summary>
    ///     returns relative path from the url without the protocol, url not encoded
    /// </summary>
    /// <param name="url">Url without the protocol, starting with the container id or the tresor name</param>
    /// <param name="tresorName">Tresor name</param>
    /// <param name="containerId">Container id</param>
    /// <returns>Relative path</returns>
    private string GetRelPath(string url, string tresorName, string containerId)
    {
        // Worked examples with containerId "c1" and tresor name "My Tresor": "c1/My%20Tresor/a/b"
        // drops "c1", then the name segment, and returns "a/b". "My Tresor/a" matches the name
        // directly and returns "/a" with its leading slash. "My%20Tresor/a" only matches after
        // unescaping the first segment and also returns "/a".
        try
        {
            if (url.StartsWith(containerId))
            {
                var result = url.Substring(containerId.Length);
                result = result.TrimStart('/');
                if (result.Length == 0)
                {
                    return string.Empty;
                }

                var indexOfSlash = result.IndexOf('/');
                // A URL with only the container id and name, or with a trailing slash after the
                // name, has no relative path.
                if (indexOfSlash == -1 || indexOfSlash == result.Length - 1)
                {
                    return string.Empty;
                }

                return result.Substring(indexOfSlash + 1);
            }

            if (url.StartsWith(tresorName))
            {
                return url.Substring(tresorName.Length);
            }

            var firstSegmentEnd = url.IndexOf('/');
            var firstSegment = firstSegmentEnd == -1 ? url : url.Substring(0, firstSegmentEnd);
            if (Uri.UnescapeDataString(firstSegment) == tresorName)
            {
                return url.Substring(firstSegment.Length);
            }
        }
        catch (Exception e)
        {
            // On failure the error is logged without awaiting and an empty path is returned, so
            // the tresor root is opened.
            App.Current.Logger.LogErrorAsync("Failed to extract relPath from zenlavo path", e).FireAndForgetQuietAsync();
        }

        return string.Empty;
    }

    /// <summary>
    /// Like the other dialog helpers below, it touches the window, and its callers run it through
    /// RunOnGuiAsync.
    /// </summary>
    private async Task HandleFileRequestNotFoundErrorAsync()
    {
        _windowService.ShowAndActivate();
        await _dialogService.ShowMessageAsync(Resources.FRL_EmailNotification_ErrorTitle,
            Resources.FRL_EmailNotification_ErrorDesc, Resources.MessageBox_OK, iconType: MessageBoxIconTypes.Warning);
    }

    private async Task HandleLiveLinkNotFoundErrorAsync()
    {
        _windowService.ShowAndActivate();
        await _dialogService.ShowMessageAsync(Resources.LL_Notification_ErrorTitle,
            Resources.LL_Notification_ErrorDescription, Resources.MessageBox_OK, iconType: MessageBoxIconTypes.Warning);
    }

    private async Task HandleTresorNotFoundAsync(string tresorName, bool isV3)
    {
        // The metric is logged before the dialog, so it is recorded even while the dialog stays
        // open.
        UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_ZenlavoPath_OpenPathNoTresor, new Dictionary<string, string>().Add(
            MetricsHelper.GetGkfSchemaVersionMetricsProperty(isV3)));
        await DispatcherExtensions.RunOnGuiAsync(async () =>
        {
            _windowService.ShowAndActivate();
            await _dialogService.ShowMessageAsync(Smart.Format(Resources.ZenlavoPath_TresorNotFound, tresorName),
                Resources.ZenlavoPath_TresorNotFoundDesc, Resources.MessageBox_OK, iconType: MessageBoxIconTypes.Warning);
        });

        await App.Current.Logger.LogErrorAsync("No tresor with this container id or tresor name");
    }

    private async Task HandleFLRisInEncryptedEmailsTresorAsync()
    {
        _windowService.ShowAndActivate();
        await _dialogService.ShowMessageAsync(Resources.FRL_DestinationNotFound, null, Resources.MessageBox_OK, null,
            default, true, iconType: MessageBoxIconTypes.Warning);
    }

    /// <summary>
    /// A null link type counts as content not found. A value other than the three mapped ones
    /// leaves type null and logs no metric.
    /// </summary>
    private void SendZenlavoPathMetrics(LinkTypes? linkType, bool isV3)
    {
        if (linkType == null)
        {
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_ZenlavoPath_OpenPathNotExisting, new Dictionary<string, string>().Add(
                MetricsHelper.GetGkfSchemaVersionMetricsProperty(isV3)));
            return;
        }

        string type = null;
        switch (linkType)
        {
            case LinkTypes.FileLink:
                type = "file";
                break;
            case LinkTypes.FolderLink:
                type = "folder";
                break;
            case LinkTypes.TresorLink:
                type = "tresor";
                break;
        }

        if (!string.IsNullOrEmpty(type))
        {
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_ZenlavoPath_OpenPath,
                new Dictionary<string, string>
                {
                    ["type"] = type
                }.Add(MetricsHelper.GetGkfSchemaVersionMetricsProperty(isV3)));
        }
    }

    #region Consts

    /// <summary>
    /// The protocol prefix stripped in OpenZenlavoPathAsync before the URL is split.
    /// </summary>
    private static string ZenlavoPathProtocolString = "zenlavo://";

    private static string FeatureLinkRedirectString = "redirect";

    private static string LiveLinkPath = "link";

    #endregion
}
