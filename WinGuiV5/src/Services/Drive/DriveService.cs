/*
 * Decides which virtual drive is active (CBFS when the core reports a mount path, otherwise WebDAV
 * when its UI flag is on), and maps between paths on that drive and tresor names, ids and relative
 * paths. It also runs the CBFS installer elevated, mounts or remounts CBFS on a free drive letter,
 * switches between drive types, and keeps the shortcut link to the drive current. State is shared
 * through CoreBase.GlobalState.DriveMountPath, the WebDavUiHandler singleton's flags and state,
 * the app's global settings, and a cached drive library status. InitializeAsync sets up the WebDAV
 * handler at startup, and most queries depend on that state.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Converters;
using WinGuiV5.Enums;
using WinGuiV5.Exceptions;
using WinGuiV5.MessengerMessages;
using WinGuiV5.Model;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.Properties;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Utilities.CollectionExtensions;
using WinGuiV5.Utilities.PathUtilities;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Services.Drive
{
    /// <summary>
    /// Path queries read the shared mount state on every call, so results follow mounts and
    /// unmounts without extra bookkeeping here.
    /// </summary>
    public class DriveService : IDriveService
    {
        private readonly ICoreService _coreService;
        private readonly ILogger _log;
        private readonly IDialogService _dialogService;
        private readonly IVersionNumberService _versionNumberService;
        private readonly ICbfsProgressService _cbfsProgressService;
        private readonly IAbTestService _abTestService;
        
        /// <summary>
        /// Cached CBFS library status. It stays null until a fetch returns a result, and a failed
        /// fetch is not stored, so the next call tries again.
        /// </summary>
        private DriveLibraryStatus _driveLibraryStatus = null;

        /// <summary>
        /// Resolved from the IoC container on first use rather than in the constructor, so the
        /// toast manager only has to be registered by the time the first toast is shown.
        /// </summary>
        private readonly Lazy<IToastManager> _lazyToast = new Lazy<IToastManager>(() => SimpleIoc.Default.GetInstance<IToastManager>());

        private IToastManager Toast => _lazyToast.Value;

        /// <summary>
        /// Candidate letters for a CBFS mount, most preferred first: the last letter that mounted
        /// (T if none is stored), then T to Z, then S down to O. Blank entries are dropped and
        /// Distinct keeps first occurrences, so a stored W gives W,T,U,V,X,Y,Z,S,R,Q,P,O. With
        /// nothing stored, the list starts T,U,V. T is always present, so the list is never empty.
        /// </summary>
        private static IEnumerable<string> GetUsableDriveLetters()
        {
            var letters = new[] { App.Current.Global?.GlobalSpecificData?.LastDriveLetter ?? "T", "T", "U", "V", "W", "X", "Y", "Z", "S", "R", "Q", "P", "O" };
            return letters.Where(letter => !string.IsNullOrWhiteSpace(letter)).Distinct();
        }

        public DriveService(ICoreService coreService,
                            ILogger log,
                            IDialogService dialogService,
                            IVersionNumberService versionNumberService,
                            ICbfsProgressService cbfsProgressService,
                            IAbTestService abTestService)
        {
            _coreService = coreService;
            _log = log;
            _dialogService = dialogService;
            _versionNumberService = versionNumberService;
            _cbfsProgressService = cbfsProgressService;
            _abTestService = abTestService;

            // Any WebDAV mount state change triggers a refresh of the drive link, so the shortcut
            // follows WebDAV mounts and unmounts.
            WebDavUiHandler.Instance.OnMountStateChanged += WebDavUiHandler_OnMountStateChanged;
        }

        /// <summary>
        /// The new state value is ignored, and UpdateDriveLink rereads the global mount state to
        /// decide what to do.
        /// </summary>
        private void WebDavUiHandler_OnMountStateChanged(WebDavUiHandler.States newState)
        {
            UpdateDriveLink();
        }

        public async Task InitializeAsync()
        {
            // notification that cbfs had to install itself (we need it before cbfs layer cache gets switched)
            // it may have logged a restart required error so running this method is important
            _cbfsProgressService.Initialize();

            // A non-empty DriveMountPath means CBFS is already mounted; GetCurrentDriveType checks
            // that before any WebDAV flag.
            bool wasCbfsMounted = GetCurrentDriveType() == Zenlavo.AsyncApi.Messages.DriveType.Types.Type.Cbfs;

            // CBFS and WebDAV exclude each other. The WebDAV drive also needs the stored user
            // preference, while direct file open (DFO) is enabled whenever CBFS is not mounted.
            bool isWebDavOn = !wasCbfsMounted && App.Current.Global.GlobalSpecificData.EnableZenlavoDrive;
            bool isDfoOn = !wasCbfsMounted;

            // Failures while setting up the WebDAV handler are handled by ErrorHandlerUtils, so
            // startup continues and the CBFS remount step below still runs.
            ErrorHandlerUtils.HandleExceptions(() => SetWebDavState(isWebDavOn, isDfoOn));
            
            if (wasCbfsMounted && !string.IsNullOrEmpty(CoreBase.GlobalState.DriveMountPath))
            {
                // Creates or refreshes the link to the already mounted CBFS drive before any
                // remount.
                UpdateDriveLink();

                // The remount goes through the container's registered IDriveService instance
                // rather than calling the method on this object directly.
                var dirveService = SimpleIoc.Default.GetInstance<IDriveService>();
                await dirveService.RemountCbfsIfNeededAsync();
            }
        }

        /// <summary>
        /// Returns false when no drive type is active. For WebDAV, the handler decides. For CBFS,
        /// forward slashes become backslashes and the path must begin with the non-UNC mount path,
        /// compared case-sensitively.
        /// </summary>
        public bool IsDrivePath(string fsPath)
        {
            var currentDriveType = GetCurrentDriveType();

            switch (currentDriveType)
            {
                case Zenlavo.AsyncApi.Messages.DriveType.Types.Type.WebDav:
                {
                    return WebDavUiHandler.IsWebDavPath(fsPath);
                }
                case Zenlavo.AsyncApi.Messages.DriveType.Types.Type.Cbfs:
                {
                    // Example: if the mount path converts to X:\, then "X:/Work/a.txt" becomes
                    // "X:\Work\a.txt", which starts with "X:\", so the result is true.
                    return fsPath.Replace('/', '\\').StartsWith(FsPathUtils.ToNonUncPath(CoreBase.GlobalState.DriveMountPath));
                }
            }

            return false;
        }

        /// <summary>
        /// Splits a drive path into its first folder (the tresor name) and the rest of the path.
        /// Returns null for paths outside the drive and for the CBFS mount root.
        /// </summary>
        public Tuple<string, string> GetTresorNameAndRelPathOfPath(string fsPath)
        {
            if (!IsDrivePath(fsPath))
            {
                return null;
            }

            var currentDriveType = GetCurrentDriveType();

            switch (currentDriveType)
            {
                case Zenlavo.AsyncApi.Messages.DriveType.Types.Type.WebDav:
                {
                    return WebDavUiHandler.GetTresorNameAndRelPathOfPath(fsPath);
                }
                case Zenlavo.AsyncApi.Messages.DriveType.Types.Type.Cbfs:
                    // Only rooted CBFS paths are accepted, because the prefix removal below
                    // assumes the path starts with the mount path.
                    if (!Path.IsPathRooted(fsPath))
                        return null;

                    var charstoTrim = new char[] { '/', '\\' };
                    // IsDrivePath has already checked the prefix, and it only swapped single
                    // characters, so cutting by the mount path's length removes exactly that
                    // prefix.
                    var relFeltetelezett = fsPath.Substring(FsPathUtils.ToNonUncPath(CoreBase.GlobalState.DriveMountPath).Length);
                    relFeltetelezett = relFeltetelezett.Trim(charstoTrim);
                    // Under mount X:\, "X:\Work\docs\a.txt" becomes "Work\docs\a.txt" and then
                    // "Work/docs/a.txt".
                    relFeltetelezett = string.Join("/", relFeltetelezett.Split('\\'));
                    var relElements = RelPathUtils.GetAllRelPathElements(relFeltetelezett);
                    // The mount root itself leaves no elements, so it has no tresor.
                    if (relElements.Count == 0)
                    {
                        return null;
                    }

                    // From Work/docs/a.txt, the first element Work is the tresor name, and the
                    // remaining elements rejoined with '/' give docs/a.txt.
                    var tresorName = relElements.First();
                    relElements.RemoveAt(0);
                    var relPath = string.Join("/", relElements);
                    return Tuple.Create(tresorName, relPath);
            }

            return null;
        }

        /// <summary>
        /// Both UI flags are written before anything else, so turning both off takes effect without
        /// calling Init.
        /// </summary>
        private static void SetWebDavState(bool isWebDavOn, bool isDfoOn)
        {
            WebDavUiHandler.Instance.UiDriveEnabled = isWebDavOn;
            WebDavUiHandler.Instance.UiDfoEnabled = isDfoOn;

            if (!isDfoOn && !isWebDavOn)
            {
                return;
            }
            
            // When the WebDAV drive or DFO is on, the handler is reinitialised with the current
            // user-specific objects from the container.
            var userSpecificObjectsService = SimpleIoc.Default.GetInstance<IUserSpecificObjectsService>();
            WebDavUiHandler.Instance.Init(userSpecificObjectsService.UserSpecificObjects);
        }

        /// <summary>
        /// Gets the drive type which should be currently mounted based on UI logic.
        /// </summary>
        public Zenlavo.AsyncApi.Messages.DriveType.Types.Type? GetCurrentDriveType()
        {
            // CBFS takes precedence, so a non-empty mount path yields Cbfs even when the WebDAV
            // flag is also set. The method returns null when neither applies.
            bool cbfsShouldBeEnabled = !string.IsNullOrEmpty(CoreBase.GlobalState.DriveMountPath);
            if (cbfsShouldBeEnabled)
            {
                return Zenlavo.AsyncApi.Messages.DriveType.Types.Type.Cbfs;
            }

            bool webdavShouldBeEnabled = IsWebDavDriveEnabled();

            if (webdavShouldBeEnabled)
            {
                return Zenlavo.AsyncApi.Messages.DriveType.Types.Type.WebDav;
            }

            return null;
        }

        public bool IsWebDavDriveEnabled()
        {
            // Reports the UI preference flag, not whether the WebDAV mount is actually in the
            // Running state.
            return WebDavUiHandler.Instance.UiDriveEnabled;
        }

        public async Task<DriveLibraryStatus> GetDriveLibraryStatusAsync(bool forced = false)
        {
            // A cached status is reused unless forced is true. If the core returns a null Result,
            // null is cached and returned, and the next call fetches again.
            if (_driveLibraryStatus == null || forced)
            {
                // every failure we mean that the status is not available
                try
                {
                    var result = await CoreBase.GetDriveLibraryStatusAsync(Zenlavo.AsyncApi.Messages.DriveType.Types.Type.Cbfs);
                    _driveLibraryStatus = result.Result;
                }
                catch
                {
                    // This substitute status is returned without being cached, so a later call
                    // retries the core.
                    return new DriveLibraryStatus() {Status = DriveLibraryStatus.Types.LibraryStatus.Wrong};
                }
            }

            return _driveLibraryStatus;
        }

        /// <summary>
        /// Builds the full drive path of an item. parentRelPath must not be null, because Replace
        /// is called on it first. Returns null when no drive is active or the tresor's folder name
        /// is empty.
        /// </summary>
        public string GetDrivePathForRelPath(TresorId tresorId, string parentRelPath = "", string itemName = "")
        {
            parentRelPath = parentRelPath.Replace('/', '\\');

            string basePath = "";
            string itemBasePath = "";

            var tresor = _coreService.Cache.Tresors[tresorId].Proto;

            if (!CoreBase.GlobalState.DriveMountPath.IsNullOrEmpty())
            {
                basePath = FsPathUtils.ToNonUncPath(CoreBase.GlobalState.DriveMountPath);
                // On CBFS, the tresor folder is DriveRelPath when set, otherwise the tresor name.
                // For mount X:\, tresor Work, parent docs/sub and item a.txt, the parts combined
                // are X:\, Work, docs\sub and a.txt.
                itemBasePath = tresor.Let(a => a.DriveRelPath.IsNullOrEmpty() ? a.Name : a.DriveRelPath);
            }
            else if (WebDavUiHandler.Instance.State == WebDavUiHandler.States.Running && !WebDavMountHelper.DriveLetter.IsNullOrEmpty())
            {
                basePath = WebDavMountHelper.DriveLetter + ":\\";
                // The folder name comes from the cache, the same lookup GetDfoPathAsync uses, so
                // both methods agree on what the tresor is called on the drive.
                itemBasePath = _coreService.Cache.GetTresorNameForDrive(tresorId);
            }


            if (basePath.IsNotNullOrEmpty() && itemBasePath.IsNotNullOrEmpty())
            {
                return MyPath.Combine(true, basePath, itemBasePath, parentRelPath, itemName);
            }

            return null;
        }

        /// <summary>
        /// Checks that every path lies directly in one folder of one tresor, and if so returns that
        /// tresor, the folder's relative path and the items' file names. Null or empty input, any
        /// path outside a known tresor, or any path in a different folder gives null.
        /// </summary>
        public Tuple<TresorId, string, List<string>> GetCommonTresoIdParentRelPathAndNames(List<string> fsPaths)
        {
            if (fsPaths.IsEmptyOrNull())
            {
                return null;
            }


            var parentTresorIdTuple = GetTresorIdAndRelPathOfPath(fsPaths[0]);

            if (parentTresorIdTuple == null)
            {
                return null;
            }

            (var tresorId, string relPath) = parentTresorIdTuple;
            // The first path's parent folder is the reference that all paths, including the first,
            // are compared against.
            string parentRelPath = relPath.GetParentRelPathOrEmpty();


            // Any stops at the first path that fails to resolve or differs in tresor or parent
            // folder.
            bool notAllPathsAreFromSameFolder = fsPaths.Any(fsPath =>
            {
                var tresorTuple = GetTresorIdAndRelPathOfPath(fsPath);
                if (tresorTuple == null)
                {
                    return true;
                }

                (var tId, string rPath) = tresorTuple;
                return tId != tresorId || !rPath.GetParentRelPathOrEmpty().Equals(parentRelPath);
            });

            if (notAllPathsAreFromSameFolder)
            {
                return null;
            }

            // The names come from the original input strings, not from the cleaned paths used for
            // matching.
            var names = fsPaths.Select(x => MyPath.GetFileName(x)).ToList();

            // when we have only one name and it is a tresor root then we dont need to send the names (speed improve)
            if (names.Count == 1 && relPath.IsNullOrEmpty())
            {
                names.Clear();
            }

            return Tuple.Create(tresorId, parentRelPath, names);
        }

        private Tuple<TresorId, string> GetTresorIdAndRelPathOfPath(string fsPath)
        {
            // The caller's string is left untouched. Leading slashes and spaces and trailing
            // slashes are trimmed, so "X:\Work\" and "X:\Work" resolve the same way.
            var pathCopy = FsPathUtils.ToNonUncPath(string.Copy(fsPath));
            pathCopy = pathCopy.TrimStart('\\', '/', ' ');
            pathCopy = pathCopy.TrimEnd('\\', '/');

            if (!IsDrivePath(pathCopy))
            {
                return null;
            }
            
            var (tresorName, relPath) = GetTresorNameAndRelPathOfPath(pathCopy);
            // A tresor name unknown to the drive cache yields the default TresorId, which is
            // treated as "not found" and gives null.
            var tresorId = _coreService.Cache.GetTresorIdForDrive(tresorName);

            if (!tresorId.Equals(default(TresorId)))
            {
                return Tuple.Create(tresorId, relPath);
            }

            return null;
        }

        /// <summary>
        /// Returns a path the shell can open directly, or null when DFO is off, the tresor is not
        /// listed on the drive, or an error occurs (errors are logged).
        /// </summary>
        public async Task<string> GetDfoPathAsync(TresorId tresorId, string relPath)
        {
            var driveType = GetCurrentDriveType();

            try
            {
                if (driveType == Zenlavo.AsyncApi.Messages.DriveType.Types.Type.Cbfs)
                {
                    // On CBFS, the core supplies the path.
                    return (await _coreService.Core.GetDirectFileOpenPathAsync(tresorId, relPath)).Result.Path;
                }

                // This branch also runs when no drive type is active, for example after
                // UpdateUsedDriveTypeAsync(null) switched the WebDAV drive off but left DFO on. It
                // still produces a WebDAV network path in that case.
                if (!WebDavUiHandler.Instance.UiDfoEnabled)
                {
                    return null;
                }
                
                // The name the drive's store finds the tresor under (DriveRelPath or the cleaned
                // name, duplicates numbered). A tresor the drive doesn't list has no DFO path, and
                // the caller downloads the file.
                string tresorName = _coreService.Cache.GetTresorNameForDrive(tresorId);
                if (tresorName == null)
                {
                    return null;
                }

                // '#' is percent-encoded and separators become backslashes, so "docs/#1.txt"
                // becomes "docs\%231.txt" after the server path and tresor folder.
                string relPathforDfo = relPath.Replace("#", "%23");
                relPathforDfo = relPathforDfo.Replace("/", @"\");

                return WebDavUiHandler.ServerNetworkPath + tresorName + @"\" + relPathforDfo;
            }
            catch (Exception ex)
            {
                await _log.LogErrorAsync($"Failed to return DFO path for drive type {driveType}", ex);
            }

            return null;
        }
        
        /// <summary>
        /// Synchronous installer run for callers without the service instance. It fetches the
        /// version service from the container, blocks the calling thread until the installer exits,
        /// and returns the exit code. It returns 1 if the process object is null or anything
        /// throws.
        /// </summary>
        public static int InstallOrUpdateCbfsSimple()
        {
            try
            {
                string path = MyPath.Combine(true, ContextEnvironment.ZenlavoNativeResourcesDirectory,
                    "cbfs-installer.exe");
                
                IVersionNumberService versionNumberService = SimpleIoc.Default.GetInstance<IVersionNumberService>();
                
                // The argument string is "-i --gui-version" followed by the GUI version number.
                string args = string.Join(" ", "-i", "--gui-version", versionNumberService.GetVersionNumberString());

                var startInfo = new ProcessStartInfo(path, args)
                {
                    CreateNoWindow = true,
                    WindowStyle = ProcessWindowStyle.Hidden,
                    Verb = "runas"
                };

                var cbfsInstallProcess = Process.Start(startInfo);

                if (cbfsInstallProcess == null) // NOSONAR
                {
                    return 1;
                }

                cbfsInstallProcess.WaitForExit();
                return cbfsInstallProcess.ExitCode;
            }
            catch
            {
                return 1;
            }
        }

        /// <summary>
        /// Reads the library status first so the metric can record "update" or "install". It then
        /// runs the installer on a thread pool thread so the wait does not block the UI, and
        /// returns the mapped result.
        /// </summary>
        public async Task<CbfsInstallResult> InstallOrUpdateCbfsAsync(MetricsSource source)
        {
            var driveLibraryStatus = await GetDriveLibraryStatusAsync();
            // A null status counts as no update needed, so the metric is recorded as "install".
            var isUpdateRequired = driveLibraryStatus?.IsUpdateNeeded() ?? false;

            var installResult = await Task.Run(async () => {
                try
                {
                    string path = MyPath.Combine(true, ContextEnvironment.ZenlavoNativeResourcesDirectory, "cbfs-installer.exe");

                    var args = new[] { "-i", "--gui-version", _versionNumberService.GetVersionNumberString() };
                    var startInfo = new ProcessStartInfo(path, string.Join(" ", args))
                    {
                        CreateNoWindow = true,
                        WindowStyle = ProcessWindowStyle.Hidden,
                        Verb = "runas"
                    };

                    var cbfsInstallProcess = Process.Start(startInfo);

                    if (cbfsInstallProcess == null) // NOSONAR
                    {
                        // On this path and on exceptions, no user message is shown and no
                        // CbfsInstallOrUpdateFinished message is sent; only the returned result
                        // reports the failure.
                        return CbfsInstallResult.Failure;
                    }

                    cbfsInstallProcess.WaitForExit();
                    int exitCode = cbfsInstallProcess.ExitCode;

                    await _log.LogAsync($"CBFS exit code: {exitCode}");

                    var result = ExitCodeToResult(exitCode);
                    // Toasts and dialogs are shown on the GUI thread, and the install message
                    // below is sent after the user has been informed.
                    await DispatcherExtensions.RunOnGuiAsync(async () => await HandleCbfsInstallResultAsync(result));

                    Messenger.Default.Send(new CbfsInstallOrUpdateFinished(result));

                    return result;
                }
                catch (Exception ex)
                {
                    await _log.LogErrorAsync("Install CBFS exception", ex);
                    return CbfsInstallResult.Failure;
                }
            });

            // The metric is logged for every outcome, including failures caught inside the task.
            MetricCbfsInstall(source, installResult, isUpdateRequired);

            return installResult;
        }

        /// <summary>
        /// Maps the installer exit code, for example 1 (what InstallOrUpdateCbfsSimple returns on
        /// failure) to Failure.
        /// </summary>
        private static CbfsInstallResult ExitCodeToResult(int exitCode)
        {
            switch (exitCode)
            {
                case 0: // success
                    return CbfsInstallResult.Success;
                case 2: // restart
                    return CbfsInstallResult.RestartRequired;
                default:
                    return CbfsInstallResult.Failure;
            }
        }

        /// <summary>
        /// Success shows a toast, Failure an error dialog, and RestartRequired a warning dialog.
        /// Any other value, such as Dismiss, throws UnexpectedException.
        /// </summary>
        private async Task HandleCbfsInstallResultAsync(CbfsInstallResult result)
        {
            switch (result)
            {
                case CbfsInstallResult.Success:
                    Toast.ShowToastNotification(Resources.Toast_CbfsInstallSuccessful, MessageBoxIconTypes.Success);
                    break;
                case CbfsInstallResult.Failure:
                    await _dialogService.ShowMessageAsync(Resources.Generic_Error, Resources.CbfsInstall_ErrorMessage_Generic);
                    break;
                case CbfsInstallResult.RestartRequired:
                    await _dialogService.ShowMessageAsync(Resources.CbfsInstall_ErrorTitle_RestartComputer, Resources.CbfsInstall_ErrorMessage_RestartComputer, null, null, default(Error.Types.ErrorCode), false, iconType: MessageBoxIconTypes.Warning);

                    break;
                default:
                    throw new UnexpectedException();
            }
        }


        /// <summary>
        /// Does nothing unless CBFS is active. Errors from the core, the unmount or the mount are
        /// logged and not rethrown.
        /// </summary>
        public async Task RemountCbfsIfNeededAsync()
        {
            var driveType = GetCurrentDriveType();
            if (driveType != Zenlavo.AsyncApi.Messages.DriveType.Types.Type.Cbfs)
            {
                return;
            }

            try
            {
                // MountCbfsAsync sets this flag after a successful mount, so each user goes
                // through the unmount and remount only until it has been set.
                if (await _coreService.Core.GetUserBoolVariableAsync(UserDataValues.IsCbfsEnableRootTresorInlining))
                {
                    return;
                }

                await CoreBase.UnmountDriveAsync();

                await MountCbfsAsync();
            }
            catch (Exception ex)
            {
                await _log.LogErrorAsync("Remount cbfs failed", ex);
            }
        }

        /// <summary>
        /// Tries the candidate letters in order and stops at the first that mounts. If every letter
        /// fails, it rethrows the exception from the last attempt.
        /// </summary>
        private async Task MountCbfsAsync()
        {
            Exception lastException = null;
            foreach (var letter in GetUsableDriveLetters())
            {
                try
                {
                    await CoreBase.MountDriveAsync($"{letter}:\\", driveType: Zenlavo.AsyncApi.Messages.DriveType.Types.Type.Cbfs);

                    // The stored letter goes first in the candidate list on the next mount.
                    App.Current.Global.GlobalSpecificData.LastDriveLetter = letter;
                    await ErrorHandlerUtils.HandleExceptionsAsync(() => _coreService.Core.SetUserVariableAsync(UserDataValues.IsCbfsEnableRootTresorInlining, true)); // we don't want to break the entire drive mount if this fails (user could mount drive multiple times without this guard)
                    // Clears failures from earlier letters so a later success is not reported as
                    // an error.
                    lastException = null;

                    break; // it mounted OK on this letter
                }
                catch (Exception ex)
                {
                    lastException = ex;
                }
            }

            if (lastException != null)
            {
                throw lastException;
            }
        }

        /// <summary>
        /// only call this functions with a good drivelibrary state!
        /// </summary>
        public async Task<bool> UpdateUsedDriveTypeAsync(Zenlavo.AsyncApi.Messages.DriveType.Types.Type? driveType, bool isSilent = false, MetricsSource source = MetricsSource.Unknown)
        {
            // Only the CBFS branch can end with false. The WebDAV and null branches report success
            // once their steps finish without throwing.
            var success = false;

            if (driveType == Zenlavo.AsyncApi.Messages.DriveType.Types.Type.Cbfs)
            {
                // we deactivate zenlavo drive prefference config so new drive will not be mounted at startup again
                SetWebDavState(false, false);

                // Stored so the WebDAV drive stays off at the next startup.
                App.Current.Global.GlobalSpecificData.EnableZenlavoDrive = false;

                try
                {
                    var driveLibStatus = await GetDriveLibraryStatusAsync();

                    // if the library is not ready then we install or update cbfs drive
                    // we dont need to check if we have cbfs installed already or not!
                    // because driver library state will say update required
                    if (driveLibStatus.Status != Zenlavo.AsyncApi.Messages.DriveLibraryStatus.Types.LibraryStatus.Enabled)
                    {
                        // A status of Wrong, including the substitute returned when the fetch
                        // failed, also leads to an installer run.
                        var cbfsResult = await InstallOrUpdateCbfsAsync(source);

                        if (cbfsResult != CbfsInstallResult.Success)
                        {
                            return false;
                        }
                    }
                }
                catch (Exception ex)
                {
                    await _log.LogErrorAsync("GetDriveLibraryStatusAsync", ex);
                    return false;
                }

                // mount CBFS
                var tries = 0;
                Exception lastException = null;
                do
                {
                    try
                    {
                        await MountCbfsAsync();

                        UpdateDriveLink();

                        success = true;
                        if (!isSilent)
                        {
                            // Only non-silent switches open Explorer at the new mount path.
                            CommonUtils.OpenExplorerInDir(CoreBase.GlobalState.DriveMountPath);
                        }
                        break;

                    }
                    catch (Exception ex)
                    {
                        lastException = ex;
                    }
                } while (++tries < 1);

                if (lastException != null)
                {
                    // A mount failure is logged, and the method returns false because success was
                    // never set.
                    await _log.LogErrorAsync("Failed to mount CBFS drive.", lastException);
                }
            }
            else if (driveType == Zenlavo.AsyncApi.Messages.DriveType.Types.Type.WebDav)
            {
                // unmount CBFS drive if it was already mounted
                await CoreBase.UnmountDriveAsync();

                // Turns on both the WebDAV drive and DFO, and stores the preference for the next
                // startup.
                SetWebDavState(true, true);
                App.Current.Global.GlobalSpecificData.EnableZenlavoDrive = true;

                success = true;
            }
            else
            {
                // With no drive type, CBFS is unmounted and the WebDAV drive is turned off, but
                // DFO stays on.
                await CoreBase.UnmountDriveAsync();

                SetWebDavState(false, true);
                App.Current.Global.GlobalSpecificData.EnableZenlavoDrive = false;

                success = true;
            }

            return success;
        }

        /// <summary>
        /// Creates the drive link when a mount path exists and removes it otherwise. Errors are
        /// handled by ErrorHandlerUtils and do not reach callers such as the mount-state event.
        /// </summary>
        private void UpdateDriveLink()
        {
            ErrorHandlerUtils.HandleExceptions(() => {
                if (GetDriveMountPath(out var mountPath))
                {
                    ContextEnvironment.SetLinkToDrive(Log, mountPath);
                }
                else
                {
                    ContextEnvironment.UnsetLinkToDrive();
                }
            });
        }

        /// <summary>
        /// Same precedence as GetCurrentDriveType: the CBFS mount path first, then a running WebDAV
        /// mount with a letter, which gives for example "X:\".
        /// </summary>
        private static bool GetDriveMountPath(out string mountPath)
        {
            if (!string.IsNullOrEmpty(CoreBase.GlobalState.DriveMountPath))
            {
                mountPath = FsPathUtils.ToNonUncPath(CoreBase.GlobalState.DriveMountPath);
                return true;
            }
            else if (WebDavUiHandler.Instance.State == WebDavUiHandler.States.Running && !string.IsNullOrEmpty(WebDavMountHelper.DriveLetter))
            {
                mountPath = WebDavMountHelper.DriveLetter + ":\\";
                return true;
            }
            else
            {
                mountPath = null;
                return false;
            }
        }

        /// <summary>
        /// Error callback with a synchronous signature for SetLinkToDrive. The log write starts
        /// without being awaited.
        /// </summary>
        private void Log(string err)
        {
#pragma warning disable RECS0165
            _log.LogErrorAsync(err).FireAndForgetQuietAsync();
#pragma warning restore RECS0165

        }

        /// <summary>
        /// Shows the upgrade ribbon only when the library status is Wrong. Any exception is logged
        /// and hides the ribbon.
        /// </summary>
        public async Task<bool> IsUpgradeDriveRibbonVisibleAsync()
        {
            try
            {
                var cbfsLibraryStatusLatest = await GetDriveLibraryStatusAsync();
                // only show upgrade ribbon when the client doesn't meet the requirements
                if (cbfsLibraryStatusLatest == null || cbfsLibraryStatusLatest.Status != DriveLibraryStatus.Types.LibraryStatus.Wrong)
                {
                    return false;
                }

                // show only once a week when button is dismissed
                var dismissCount = await _coreService.Core.GetUserIntVariableAsync(UserDataValues.DriveUpgradeDismissCount);
                // After two dismissals, the ribbon never returns.
                if (dismissCount >= 2)
                {
                    return false;
                }
                var dismissTimeString = await _coreService.Core.GetUserVariableAsync(UserDataValues.DriveUpgradeDismissDateTime, null);
                // With no stored dismissal time, or one that does not parse as a number, the
                // ribbon is shown.
                if (string.IsNullOrEmpty(dismissTimeString) || !long.TryParse(dismissTimeString, out long dismissTime))
                {
                    return true;
                }
                // The stored number is read as a DateTime.ToBinary value. Dismissed once 8 days
                // ago, 8 > 7, so the ribbon shows again; in testing mode, 5 minutes is enough.
                DateTime dismissTimeDate = DateTime.FromBinary(dismissTime);
                // for testing purpose
                if (CommandLineArgumentHandler.IsTesting())
                {
                    return dismissTimeDate.AddMinutes(5) < DateTime.Now;
                }
                return dismissTimeDate.AddDays(7) < DateTime.Now;
            }
            catch (Exception ex)
            {
                await _log.LogErrorAsync($"Failed to get IsUpgradeDriveRibbonVisibleAsync", ex);
            }

            return false;
        }

        public async Task DismissDriveUpgradeRibbonAsync()
        {
            // The counter defaults to 0, so the first dismissal stores 1 and the second stores 2,
            // which hides the ribbon for good.
            var dismissCount = await _coreService.Core.GetUserIntVariableAsync(UserDataValues.DriveUpgradeDismissCount, 0);
            await _coreService.Core.SetUserIntVariableAsync(UserDataValues.DriveUpgradeDismissCount, dismissCount + 1);
            await _coreService.Core.SetUserDateTimeVariableAsync(UserDataValues.DriveUpgradeDismissDateTime, DateTime.Now);

            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.DismissCbfsUpgradeRibbon);

            var driveLibraryStatus = await GetDriveLibraryStatusAsync();
            // The metric records "update" only for UpdateRequired; any other status is recorded as
            // "install".
            var isUpdateRequired = driveLibraryStatus.Status == DriveLibraryStatus.Types.LibraryStatus.UpdateRequired;
            
            MetricCbfsInstall(MetricsSource.Ribbon, CbfsInstallResult.Dismiss, isUpdateRequired);
        }

        /// <summary>
        /// Logs one CbfsInstall metric with three string properties: install or update, the source,
        /// and the result name.
        /// </summary>
        private void MetricCbfsInstall(MetricsSource source, CbfsInstallResult returnValue, bool isUpdate)
        {
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.CbfsInstall, new Dictionary<string, string>
            {
                ["type"] = isUpdate ? "update" : "install",
                ["source"] = source.SourceToString(),
                ["result"] = EnumDescriptionConverter.EnumToString(returnValue)
            });
        }
    }
}
