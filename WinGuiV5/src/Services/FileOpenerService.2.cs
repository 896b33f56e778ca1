/*
 * Opens a tresor file for the user by one of three routes: the local sync folder, a path from the
 * drive service (mode "dfo"), or the download panel. It then logs an OpenFile metric that names
 * the route taken. Files locked by another user first need confirmation in a dialog. If their
 * default program is Word, Excel or PowerPoint, they open in that program's protected view. The
 * class also opens a file's folder in Explorer, launches paths with their associated program, and
 * downloads files through a save dialog. It waits on a transfer handler during the download and
 * selects the saved file in Explorer afterwards. Services are fetched from the SimpleIoc default
 * container inside each method, not kept in fields.
 */
using GalaSoft.MvvmLight.Ioc;
using SmartFormat;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncApi.Messages.DownloadFile;
using Zenlavo.AsyncCore.ManagedWrapper;
using Application = Microsoft.Office.Interop.Word.Application;
using MsoTriState = Microsoft.Office.Core.MsoTriState;
using WinGuiV5.Properties;
using WinGuiV5.Services.Drive;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Utilities.MetricsEnums;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Services
{
    public class FileOpenerService : IFileOpenerService
    {
        /// <summary>
        /// Steps run in a fixed order: optional lock dialog, tresor lookup, DRM metrics,
        /// locked-file warning, then one opening route. Any early return also skips the final
        /// OpenFile metric.
        /// </summary>
        public async Task OpenFileAsync(TresorId tresorId, IFsFileViewModel ifsFile, bool tryLock = false, MetricsSource metricsSource = MetricsSource.Unknown)
        {
            var lockService = SimpleIoc.Default.GetInstance<ILockService>();
            // With tryLock false the lock service is fetched but never asked. A false answer from
            // its dialog aborts before anything is opened or logged.
            if (tryLock && await lockService.HandleLockDialogAsync(tresorId, ifsFile.RelPath, metricsSource) == false)
            {
                return;
            }

            UserSpecificObjects currentUser = SimpleIoc.Default.GetInstance<IUserSpecificObjectsService>().UserSpecificObjects;
            // An id with no match yields the default entry, so its key is compared with a newly
            // constructed TresorId to detect that the tresor is missing.
            var tresor = currentUser.Tresors.FirstOrDefault(x => x.Key == tresorId);
            if (tresor.Key == new TresorId())
            {
                await App.Current.Logger.LogErrorAsync("Tresor does not exist while OpenFileAsync");
                return;
            }
            var fileHandlingLogger = SimpleIoc.Default.GetInstance<UserSessionLogger>();
            // DRM tresors log whether the file is an RMS document. RMS documents also log an extra
            // entry built by CommonUtils.GetRmsLog.
            if (tresor.Value.IsDrm)
            {
                fileHandlingLogger.LogMetricAlways(ifsFile.IsRmsDocument ? ExtendedMetricsType.OpenRmsDocument : ExtendedMetricsType.OpenRmsNonDocument);
                if (ifsFile.IsRmsDocument)
                {
                    fileHandlingLogger.LogMetricAlways(CommonUtils.GetRmsLog(ifsFile));
                }
            }
            // Declining the "locked by another user" question cancels the open, and no OpenFile
            // metric is logged.
            if (!await HandleOpenLockedWarnDialogAsync(ifsFile))
            {
                return;
            }

            string mode;
            // The sync route needs all four conditions: sync on, a non-empty sync path, the path
            // lying in a synced area, and a concrete FsFileViewModel, which OpenLocalFileAsync
            // requires. Because && short-circuits, the async synced-path check runs only when the
            // first two hold.
            if (tresor.Value.SyncIsOn() && !string.IsNullOrEmpty(tresor.Value.SyncPath) && await tresor.Value.CheckIfPathIsSyncedPathAsync(tresor.Key, ifsFile.RelPath) && ifsFile is FsFileViewModel fileVm)
            {
                mode = "sync";
                await OpenLocalFileAsync(tresor.Value, tresorId, fileVm);
            }
            else if (await OpenNonSyncedFileAsync(tresor.Key, ifsFile.RelPath, ifsFile.IsLockedByOther))
            {
                // A true result means a drive path was launched or handed to Office. A false
                // result comes from .exe files, an empty drive path or a caught exception, and
                // falls through to the download panel.
                mode = "dfo";
            }
            else
            {
                mode = "download_panel";
                await SimpleIoc.Default.GetInstance<ICloudBrowserService>().DownloadFileAsync(tresorId, ifsFile);
            }

            // mode is always one of "sync", "dfo" or "download_panel". Boolean values are
            // converted with ToMetricsBool.
            fileHandlingLogger.LogMetricAlways(ExtendedMetricsType.OpenFile, new Dictionary<string, string>
            {
                {"mode", mode},
                {"is_getting_started_pdf", PathUtilities.FileNameUtils.IsGettingStartedPdf(ifsFile.RelPath).ToMetricsBool()},
                {"is_newly_registered_user", currentUser.IsFreshRegistration.ToMetricsBool()},
                {"is_drm", tresor.Value.IsDrm.ToMetricsBool()}
            });
        }

        /// <summary>
        /// Returns true without a dialog unless the file is locked by someone else and IsReader is
        /// false. In that case the user's answer to the warning decides. The title shows the
        /// locker's name, and the message shows name with email, lock end time and time remaining.
        /// </summary>
        public static async Task<bool> HandleOpenLockedWarnDialogAsync(IFsFileViewModel ifsfvm)
        {
            if (ifsfvm.IsLockedByOther && ifsfvm.IsReader == false)
            {
                return await MessageBoxShows.ShowSomeQuestionDialogAsync(
                    Resources.Confirm_Locked_Open_Title.FormatSmart(ifsfvm.Locker.FullNameWithoutEmail),
                    Resources.Confirm_Locked_Open_Positive,
                    Resources.MessageBox_Cancel,
                    MessageBoxIconTypes.Warning,
                    Resources.Confirm_Locked_Open_Message.FormatSmart(ifsfvm.Locker.FullNameWithEmail, ifsfvm.Locker.LockedUntilDateTime.ToTodayOrTomorrowTime(), DateTimeFormatter.GetDateDiffInText(ifsfvm.Locker.LockedUntilDateTime))
                );
            }
            return true;
        }

        /// <summary>
        /// Rebuilds the expected local path from the tresor's non-UNC sync path, the parent
        /// relative path and the file name. The file name is first replaced by the core's fix
        /// suggestion for locally invalid path elements.
        /// </summary>
        private async Task OpenLocalFileAsync(TresorState tresor, TresorId tresorId, FsFileViewModel fileVm)
        {
            if (fileVm is null)
            {
                await App.Current.Logger.LogErrorAsync("Failed to open local file, input is null");
                return;
            }
            var downloadFileNameResult = await CoreBase.GetLocallyInvalidPathElementFixSuggestionAsync(fileVm.Name);
            string fileNameOfDownloaded = downloadFileNameResult.Result.Path;
            string localFileFullPath = MyPath.Combine(true, tresor.SyncPathNonUnc(), fileVm.ParentRelPath, fileNameOfDownloaded);

            bool tooLongFileName = false;
            // If normalising throws PathTooLongException, the path is kept as combined but still
            // flagged as too long.
            try
            {
                localFileFullPath = Path.GetFullPath(localFileFullPath);
            }
            catch (PathTooLongException)
            {
                tooLongFileName = true;
            }

            // A full path of 218 characters or more is flagged too, for example one of 230
            // characters. The flag only adds a warning balloon; opening is still attempted.
            if (localFileFullPath.Length >= 218)
            {
                tooLongFileName = true;
            }

            // If the file is not on disk, the user may download it instead. Either answer ends
            // this method.
            if (!File.Exists(localFileFullPath))
            {
                if (await MessageBoxShows.ShowSomeQuestionDialogAsync(Resources.CloudBrowser_FileNotFoundInCloud_DownloadInstead, Resources.MessageBox_Yes, Resources.MessageBox_No, MessageBoxIconTypes.Warning))
                {
                    await SimpleIoc.Default.GetInstance<ICloudBrowserService>().DownloadFileAsync(tresorId, fileVm);
                }
                return;
            }

            // A file locked by someone else is tried through its FileSyncPath in an Office
            // protected view. If the default program is not Word, Excel or PowerPoint, or the
            // attempt fails, the associated-program launch below runs.
            if (fileVm.IsLockedByOther && TryOpenHandledLockedOfficeFile(fileVm.FileSyncPath))
            {
                return;
            }

            // The too-long warning appears as a balloon just before the launch, so a failure
            // caused by the length can be understood.
            if (tooLongFileName)
            {
                NotifyIconManager.Instance.ShowBalloonTip(Resources.CloudBrowser_FilePathPossiblyTooLong, Resources.CloudBrowser_FilePathPossiblyTooLongDescription, null, -1, false, BalloonIcon.Warning);
            }
            OpenWithAssociatedProgram(localFileFullPath);
        }

        /// <summary>
        /// A null path returns silently. A missing file shows a warning toast instead of trying to
        /// launch.
        /// </summary>
        public void OpenLocalFile(string fullPath)
        {
            if (fullPath == null) return;

            if (!File.Exists(fullPath))
            {
                ToastManager.Instance.ShowToastNotification(Resources.ELC_General_FileNotFound, MessageBoxIconTypes.Warning);
                return;
            }
            OpenWithAssociatedProgram(fullPath);
        }

        /// <summary>
        /// Same as the overload below, using Core.Master for any download it may start.
        /// </summary>
        public Task OpenLocalFileLocationAsync(string relPath, bool isDirectory, TresorId tresorId)
        {
            return OpenLocalFileLocationAsync(Core.Master, relPath, isDirectory, tresorId);
        }
        /// <summary>
        /// Looks up the tresor state in the core. A missing state or any exception is only logged,
        /// so callers never see a failure.
        /// </summary>
        public async Task OpenLocalFileLocationAsync(CoreBase coreBase, string relPath, bool isDirectory, TresorId tresorId)
        {
            try
            {
                var tresorWrapper = await App.Current.Global.TheCore.GetTresorStateAsync(tresorId);

                if (tresorWrapper?.Proto != null)
                {
                    await OpenLocalFileLocationAsync(coreBase, relPath, isDirectory, tresorWrapper);
                    return;
                }

                await App.Current.Logger.LogErrorAsync("OpenLocalFileLocation couldn't find tresor");

            }
            catch (Exception err)
            {
                await App.Current.Logger.LogErrorAsync("OpenLocalFileLocation exception", err);
            }
        }
        /// <summary>
        /// relPath is joined to the tresor's non-UNC sync path. Directories skip the existence
        /// check and go straight to Explorer.
        /// </summary>
        public async Task OpenLocalFileLocationAsync(CoreBase coreBase, string relPath, bool isDirectory, ProtoWrapper<TresorState> tresor)
        {
            if (relPath == null)
            {
                await App.Current.Logger.LogErrorAsync("RelPath is null, impossible to open!");
                return;
            }

            var localPath = MyPath.Combine(true, tresor.Proto.SyncPathNonUnc(), relPath);

            if (!isDirectory && !File.Exists(localPath))
            {
                // For a missing file the download runs through the save dialog as a non-trashed
                // file at the latest version (0).
                if (await MessageBoxShows.ShowSomeQuestionDialogAsync(Resources.CloudBrowser_FileNotFoundInCloud_DownloadInstead, Resources.MessageBox_Yes, Resources.MessageBox_No, MessageBoxIconTypes.Warning))
                {
                    await DownloadFileAsync(coreBase, relPath, tresor.TresorId, false);
                }
                return;
            }
            CommonUtils.OpenExplorerAndSelectFile(localPath);
        }


        /// <summary>
        /// Launches the path and sorts Win32 failures by native code. No association shows a
        /// dialog. CO_E_APPNOTFOUND retries through ProcessStartCmd and shows a dialog plus log if
        /// that also fails. A cancelled launch stays silent. Any other code shows a dialog and
        /// logs. Non-Win32 exceptions are not caught here.
        /// </summary>
        public static void OpenWithAssociatedProgram(string path)
        {
            try
            {
                CommonUtils.ProcessStart(path);
            }
            catch (Win32Exception err)
            {
                if (err.NativeErrorCode == (int)Win32ErrorCodes.ERROR_NO_ASSOCIATION)
                {
                    MessageBoxShows.ShowUnknownErrorDialog(Resources.CloudBrowser_FileOpen_NoDefaultProgram, Resources.MessageBox_OK, MessageBoxIconTypes.Error);
                }
                // CO_E_APPNOTFOUND: no application is associated with the specified file for this operation.
                else if (err.NativeErrorCode == unchecked((int)0x800401F5))
                {
                    try
                    {
                        CommonUtils.ProcessStartCmd(path);
                    }
                    catch (Win32Exception err2)
                    {
                        MessageBoxShows.ShowUnknownErrorDialog(Resources.CloudBrowser_FileOpen_NoDefaultProgramEverywhere, Resources.MessageBox_OK, MessageBoxIconTypes.Error, logError: true);
                        // The log call is not awaited because this method is synchronous.
                        App.Current.Logger.LogErrorAsync(CommonUtils.Win32ExceptionToString(err2));
                    }
                }
                else if (err.NativeErrorCode != (int)Win32ErrorCodes.ERROR_CANCELLED)
                {
                    MessageBoxShows.ShowUnknownErrorDialog(Resources.CloudBrowser_FileOpen_UnknownError, Resources.MessageBox_OK, MessageBoxIconTypes.Error, logError: true);
                    App.Current.Logger.LogErrorAsync(CommonUtils.Win32ExceptionToString(err));
                }
            }
        }

        /// <summary>
        /// Returns true only once the drive path was handed to Office or ProcessStart. Any
        /// exception is logged and gives false, so the caller falls back to the download panel.
        /// </summary>
        public static async Task<bool> OpenNonSyncedFileAsync(TresorId tresorId, string relPath, bool isLockedByOther)
        {
            // The check is case-insensitive through ToLower, so "Setup.EXE" returns false at once
            // and no drive path is requested.
            if (relPath.ToLower().EndsWith(".exe")) return false;

            try
            {
                string dfoPath = await SimpleIoc.Default
                    .GetInstance<IDriveService>()
                    .GetDfoPathAsync(tresorId, relPath);

                if (string.IsNullOrEmpty(dfoPath)) return false;
                // Unlocked files, or locked ones Office could not handle, are launched with
                // ProcessStart. Both branches return true.
                if (!isLockedByOther || !TryOpenHandledLockedOfficeFile(dfoPath))
                {
                    CommonUtils.ProcessStart(dfoPath);
                }
                return true;
            }
            catch (Exception e)
            {
                await App.Current.Logger.LogErrorAsync("Failed to open file with DFO", e);
            }

            return false;
        }

        /// <summary>
        /// Splits the file name from relPath. If the core marks the path locally invalid, name and
        /// extension are each swapped for a fix suggestion, keeping the original when the
        /// suggestion is null.
        /// </summary>
        public async Task<Tuple<string, string>> GetDownloadFileNameAndExtensionAsync(TresorId tresorId, string relPath, bool isTrash)
        {
            (string fileNameWithoutExtension, string extension) = PathUtilities.RelPathUtils.GetFileName(relPath).SplitFileNameAndExtension();
            try
            {
                RelPathInfo relpathInfo = await SimpleIoc.Default.GetInstance<ICoreService>().Core.GetRelPathInfoAsync(tresorId, relPath, isTrash);

                if (relpathInfo.Result.IsLocallyInvalid)
                {
                    GetLocallyInvalidPathElementFixSuggestionResult locallyInvalidResult = await CoreBase.GetLocallyInvalidPathElementFixSuggestionAsync(fileNameWithoutExtension);
                    fileNameWithoutExtension = locallyInvalidResult.Result.Path ?? fileNameWithoutExtension;
                    // An empty extension or a bare "." has nothing to fix and is skipped.
                    if (!string.IsNullOrEmpty(extension) && extension != ".")
                    {
                        GetLocallyInvalidPathElementFixSuggestionResult extensionLocallyInvalidResult = await CoreBase.GetLocallyInvalidPathElementFixSuggestionAsync(extension);
                        extension = extensionLocallyInvalidResult.Result.Path ?? extension;
                    }
                }
            }
#pragma warning disable CA1031 // Do not catch general exception types
            catch (Exception ex)
#pragma warning restore CA1031 // Do not catch general exception types
            {
                // The error is logged and rethrown, so DownloadFileAsync stops before showing the
                // save dialog.
                await App.Current.Logger.LogErrorAsync("Failed to get locally invalid download file name.", ex);
                throw;
            }

            return new Tuple<string, string>(fileNameWithoutExtension, extension);
        }

        public async Task DownloadFileAsync(CoreBase coreBase, string relPath, TresorId tresorId, bool isTrashed, ulong version = 0)
        {
            // A filesystem path-not-found code shows a "cannot find in cloud" message. Any other
            // code shows the generic download-failed message with relPath filled in.
            async Task ShowDownloadErrorAsync(Error transferError)
            {
                if (transferError.Code == Error.Types.ErrorCode.ErrorMasterApiErrorMasterFilesystemPathNotFound)
                    await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.CloudBrowser_FileSave_CannotFindInCloud, Resources.MessageBox_OK, MessageBoxIconTypes.Error, transferError.Code, logError: true);
                else
                    await MessageBoxShows.ShowUnknownErrorDialogAsync(Smart.Format(Resources.Toast_FileDownloadFailed, relPath), Resources.MessageBox_OK, MessageBoxIconTypes.Error, transferError.Code, logError: true);
            }

            string fileName = MyPath.GetFileName(relPath, false);
            // Returns silently when no file name can be taken from relPath.
            if (string.IsNullOrEmpty(fileName)) return;

            (string fileNameWithoutExtension, string extension) = await GetDownloadFileNameAndExtensionAsync(tresorId, relPath, isTrashed);
            string localPath = CommonUtils.ShowSaveFileDialog(Resources.CloudBrowser_FileSave_SaveDialogHeader, fileNameWithoutExtension, extension, "All Files (*.*)|*.*");
            // A null path from the save dialog ends the method without downloading.
            if (localPath == null) return;

            // Stays empty unless the transfer reports code 0. Explorer is opened only after
            // success and only if the file exists on disk.
            string savedLocalFileFullName = "";
            try
            {
                var downloadRsp = await App.Current.Global.TheCore.DownloadFileAsync(tresorId, relPath, isTrashed, localPath: localPath, version: version);
                // The handler is disposed after the transfer result has been awaited.
                using (var t = new TransferHandlerService(coreBase, tresorId, downloadRsp.Result))
                {
                    Error error = await t.WaitTransferResultLightAsync();
                    // A nonzero code goes to the error dialog. Code 0 records the chosen path as
                    // the saved file.
                    if (error?.Code != 0)
                    {
                        await ShowDownloadErrorAsync(error);
                    }
                    else
                    {
                        savedLocalFileFullName = localPath;
                    }
                }
            }
            catch (CoreException e1)
            {
                // CoreException carries a core Error, so the same code-based messages are reused.
                // Other exceptions fall to the generic message below.
                await App.Current.Logger.LogErrorAsync("Failed to download file", e1);
                await ShowDownloadErrorAsync(e1.Error);
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync("Failed to download file", ex);
                await MessageBoxShows.ShowUnknownErrorDialogAsync(Smart.Format(Resources.Toast_FileDownloadFailed, relPath), Resources.MessageBox_OK, MessageBoxIconTypes.Error, logError: true);
            }

            if (!string.IsNullOrEmpty(savedLocalFileFullName) && File.Exists(savedLocalFileFullName))
                CommonUtils.OpenExplorerAndSelectFile(savedLocalFileFullName);
        }

        /// <summary>
        /// Picks the Office program by the lower-cased executable name of the file's default
        /// application. It starts a new Word, Excel or PowerPoint COM instance, makes it visible
        /// and opens the file in protected view.
        /// </summary>
        public static bool TryOpenHandledLockedOfficeFile(string path)
        {
            var defaultAppName = WinApi.GetDefaultApplicationNameForFile(path).ToLower();
            try
            {
                switch (defaultAppName)
                {
                    case "winword.exe":
                        {
                            var appWord = new Application();
                            appWord.Visible = true;
                            appWord.ProtectedViewWindows.Open(path);
                            return true;
                        }

                    case "excel.exe":
                        {
                            Microsoft.Office.Interop.Excel.Application appExcel = new Microsoft.Office.Interop.Excel.Application();
                            appExcel.Visible = true;
                            appExcel.ProtectedViewWindows.Open(path);
                            return true;
                        }

                    case "powerpnt.exe":
                        {
                            var appPowerPoint = new Microsoft.Office.Interop.PowerPoint.Application();
                            // PowerPoint's Visible property takes an MsoTriState rather than a
                            // bool.
                            appPowerPoint.Visible = MsoTriState.msoTrue;
                            appPowerPoint.ProtectedViewWindows.Open(path);
                            return true;
                        }
                    // For any other default program, false lets callers fall back to a normal
                    // launch.
                    default:
                        return false;
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged with the file extension and executable name, and returns
                // false so callers can still launch the file normally.
                App.Current.Logger.LogErrorAsync("Could not open file with extension: " + Path.GetExtension(path) + " with exe " + defaultAppName, ex);
                return false;
            }
        }
    }
}
