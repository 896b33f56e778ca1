/*
 * Opens, reveals or downloads a file from a tresor, choosing between the local synced copy, a
 * drive (DFO) path and a save-as download. OpenFileAsync is the main entry point. It can run the
 * lock dialog and warns when another user holds a lock. It then tries the synced copy, then
 * OpenNonSyncedFileAsync, and finally the cloud browser download, and records the branch it took
 * as the "mode" metric. When a file is locked by someone else, TryOpenHandledLockedOfficeFile
 * opens Word, Excel and PowerPoint files in protected view; other files go to
 * OpenWithAssociatedProgram, which turns Win32 error codes into dialogs. Most collaborators are
 * resolved from SimpleIoc at call time; only the drive service is injected.
 */
using GalaSoft.MvvmLight.Ioc;
using Microsoft.Office.Core;
using SmartFormat;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Properties;
using WinGuiV5.Services.Drive;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Utilities.PathUtilities;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Services
{
    public class FileOpenerService : IFileOpenerService
    {
        /// <summary>
        /// Used only by the OpenLocalFileLocationAsync overload that takes a ProtoWrapper, to build
        /// the path when sync is off; the static OpenNonSyncedFileAsync resolves its own drive
        /// service from the container.
        /// </summary>
        private readonly IDriveService _driveService;

        public FileOpenerService(IDriveService driveService)
        {
            _driveService = driveService;
        }

        public async Task OpenFileAsync(TresorId tresorId, IFsFileViewModel ifsFile, bool tryLock = false, MetricsSource metricsSource = MetricsSource.Unknown)
        {
            var lockService = SimpleIoc.Default.GetInstance<ILockService>();
            // Only an explicit false from the lock dialog aborts the open; when tryLock is false
            // the lock service is resolved but never called.
            if (tryLock && await lockService.HandleLockDialogAsync(tresorId, ifsFile.RelPath, metricsSource, true) == false)
            {
                return;
            }

            var currentUser = SimpleIoc.Default.GetInstance<IUserSpecificObjectsService>().UserSpecificObjects;
            var tresor = currentUser.Tresors.FirstOrDefault(x => x.Key == tresorId);

            // FirstOrDefault yields the default entry when no tresor matches, so a default key
            // means the user's list has no tresor with this id.
            if (tresor.Key == default)
            {
                await App.Current.Logger.LogErrorAsync("Tresor does not exist while OpenFileAsync");
                return;
            }

            var userSessionLogger = SimpleIoc.Default.GetInstance<UserSessionLogger>();

            // The warn dialog returns true when no warning is needed, so only a cancelled warning
            // stops here.
            if (!await HandleOpenLockedWarnDialogAsync(ifsFile))
            {
                return;
            }

            string mode;

            // All four conditions must hold for the sync branch: sync on, a non-empty sync path, a
            // concrete FsFileViewModel, and the core confirming the path lies in the synced area.
            // Because && short-circuits, the async core check is awaited only after the cheaper
            // checks pass, and other IFsFileViewModel types go straight to the DFO attempt.
            if (tresor.Value.SyncIsOn() && !string.IsNullOrEmpty(tresor.Value.SyncPath) &&
                ifsFile is FsFileViewModel fsFile && await tresor.Value.CheckIfPathIsSyncedPathAsync(tresor.Key, ifsFile.RelPath, ifsFile.IsDirectory))
            {
                mode = "sync";
                await OpenLocalFileAsync(tresor.Value, tresorId, fsFile);
            }
            else if (await OpenNonSyncedFileAsync(tresor.Key, ifsFile.RelPath, ifsFile.IsLockedByOther))
            {
                // OpenNonSyncedFileAsync returns false for .exe files, an empty DFO path or any
                // exception, which sends control to the download panel below.
                mode = "dfo";
            }
            else
            {
                // Last fallback: hands the file to the cloud browser download.
                mode = "download_panel";
                await SimpleIoc.Default.GetInstance<ICloudBrowserService>().DownloadFileAsync(tresorId, ifsFile);
            }

            // Logged after whichever of the three branches ran; none of the early returns above
            // log a metric.
            userSessionLogger.LogMetricAlways(ExtendedMetricsType.OpenFile, new Dictionary<string, string>
            {
                { "mode", mode },
                { "is_getting_started_pdf", FileNameUtils.IsGettingStartedPdf(ifsFile.RelPath).ToMetricsBool() },
                { "is_newly_registered_user", currentUser.IsFreshRegistration.ToMetricsBool() }
            });
        }

        public static async Task<bool> HandleOpenLockedWarnDialogAsync(IFsFileViewModel ifsfvm)
        {
            if (!ifsfvm.IsLockedByOther || ifsfvm.IsReader)
            {
                return true;
            }

            var message = Resources.Confirm_Locked_Open_Message;
            var title = Resources.Confirm_Locked_Open_Title;
            var positive = Resources.Confirm_Locked_Open_Positive;
            var negative = Resources.MessageBox_Cancel;

            // The title gets the locker's name without email; the message gets the name with
            // email, the lock end time shown as a today/tomorrow time, and a text for the time
            // left. The returned bool is whether the positive button was chosen.
            return await MessageBoxShows.ShowSomeQuestionDialogAsync(title.FormatSmart(ifsfvm.Locker.FullNameWithoutEmail),
                positive,
                negative,
                MessageBoxIconTypes.Warning,
                message.FormatSmart(ifsfvm.Locker.FullNameWithEmail,
                    ifsfvm.Locker.LockedUntilDateTime.ToTodayOrTomorrowTime(),
                    DateTimeFormatter.GetDateDiffInText(ifsfvm.Locker.LockedUntilDateTime)));
        }

        /// <summary>
        /// Resolves the file's path inside the sync folder through the core's sync relative path,
        /// not the cloud relative path, before opening it.
        /// </summary>
        private async Task OpenLocalFileAsync(TresorState tresor, TresorId tresorId, FsFileViewModel? fileVm)
        {
            if (fileVm is null)
            {
                await App.Current.Logger.LogErrorAsync("Failed to open local file, input is null");
                return;
            }

            var path = (await SimpleIoc.Default.GetInstance<ICoreService>().Core.GetSyncRelPathAsync(tresorId, fileVm.RelPath)).Result.Path;
            var fsPath = MyPath.Combine(true, tresor.SyncPathNonUnc(), path);

            // When FixPathIfTooLong reports true, only a warning is shown, and execution goes on
            // to open the adjusted path.
            if (FsPathUtils.FixPathIfTooLong(ref fsPath))
            {
                await SimpleIoc.Default.GetInstance<IDialogService>().ShowMessageAsync(Resources.NewTresor_PathTooLong, Resources.CloudBrowser_FilePathPossiblyTooLongDescription, Resources.MessageBox_OK, iconType: MessageBoxIconTypes.Warning, maxWidth: 550);
            }
            else if (!File.Exists(fsPath) && await MessageBoxShows.ShowSomeQuestionDialogAsync(Resources.CloudBrowser_FileNotFoundInCloud_DownloadInstead, Resources.MessageBox_OK, Resources.MessageBox_Cancel))
            {
                // Accepting the download prompt ends the method here, so the local open below is
                // skipped.
                await SimpleIoc.Default.GetInstance<ICloudBrowserService>().DownloadFileAsync(tresorId, fileVm);
                return;
            }

            // For a file locked by another user, Office documents are opened in protected view;
            // when that is not handled, the file opens with the default program like any other.
            if (fileVm.IsLockedByOther && TryOpenHandledLockedOfficeFile(fileVm.FileSyncPath))
            {
                return;
            }

            OpenWithAssociatedProgram(fsPath);
        }

        /// <summary>
        /// A null path is ignored silently. A missing file shows a toast rather than a dialog.
        /// </summary>
        public void OpenLocalFile(string? fullPath)
        {
            if (fullPath is null)
            {
                return;
            }

            if (!File.Exists(fullPath))
            {
                ToastManager.Instance.ShowToastNotification(Resources.ELC_General_FileNotFound, MessageBoxIconTypes.Warning);
                return;
            }

            OpenWithAssociatedProgram(fullPath);
        }

        public Task OpenLocalFileLocationAsync(string relPath, bool isDirectory, TresorId tresorId)
        {
            // Convenience overload that always uses Core.Master.
            return OpenLocalFileLocationAsync(Core.Master, relPath, isDirectory, tresorId);
        }

        public async Task OpenLocalFileLocationAsync(CoreBase coreBase, string relPath, bool isDirectory, TresorId tresorId)
        {
            try
            {
                // The tresor must have a Proto to continue. Any exception, including from the
                // overload called below, is logged and not rethrown, so callers never see a
                // failure.
                var tresor = await coreBase.GetTresorStateAsync(tresorId);
                if (tresor?.Proto != null)
                {
                    await OpenLocalFileLocationAsync(coreBase, relPath, isDirectory, tresor);
                }
                else
                {
                    await App.Current.Logger.LogErrorAsync("OpenLocalFileLocation couldn't find tresor");
                }
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync("OpenLocalFileLocation exception", ex);
            }
        }

        public async Task OpenLocalFileLocationAsync(CoreBase coreBase, string relPath, bool isDirectory, ProtoWrapper<TresorState> tresor)
        {
            if (relPath is null)
            {
                await App.Current.Logger.LogErrorAsync("RelPath is null, impossible to open!");
                return;
            }
            var isPathTooLong = false;

            string path;
            // With sync off, the path comes from the drive service, built from the parent relative
            // path and the file name. With sync on, it is the core's sync relative path under the
            // non-UNC sync root.
            if (!tresor.Proto.SyncIsOn())
            {
                path = _driveService.GetDrivePathForRelPath(tresor, relPath.GetParentRelPathOrEmpty(), relPath.GetFileName());
            }
            else
            {
                var randomSubPath = (await coreBase.GetSyncRelPathAsync(tresor.TresorId, relPath)).Result.Path;

                path = MyPath.Combine(true, tresor.Proto.SyncPathNonUnc(), randomSubPath);

                // A shortened path skips the existence check below, so Explorer is still opened at
                // the adjusted location after the warning.
                isPathTooLong = FsPathUtils.FixPathIfTooLong(ref path);
                if (isPathTooLong)
                {
                    await SimpleIoc.Default.GetInstance<IDialogService>().ShowMessageAsync(Resources.NewTresor_PathTooLong,
                        isDirectory ? Resources.CloudBrowser_DirectoryPathPossiblyTooLongDescription :
                        Resources.CloudBrowser_FilePathPossiblyTooLongDescription,
                        Resources.MessageBox_OK,
                        iconType: MessageBoxIconTypes.Warning, maxWidth: 550);
                }
            }

            // Directories are never checked for existence. For a missing file the user may
            // download it through the save dialog, always as non-trashed; either way Explorer is
            // not opened.
            if (!isPathTooLong && !isDirectory && !File.Exists(path))
            {
                if (await MessageBoxShows.ShowSomeQuestionDialogAsync(Resources.CloudBrowser_FileNotFoundInCloud_DownloadInstead, Resources.MessageBox_OK, Resources.MessageBox_Cancel))
                {
                    await DownloadFileAsync(coreBase, relPath, tresor.TresorId, false);
                }
                return;
            }

            CommonUtils.OpenExplorerAndSelectFile(path, true);
        }

        public static void OpenWithAssociatedProgram(string path)
        {
            try
            {
                // Only Win32Exception is handled here; any other exception from ProcessStart
                // reaches the caller.
                CommonUtils.ProcessStart(path);
            }
            catch (Win32Exception ex)
            {
                // Error 1155 only shows the no-default-program dialog and is not logged.
                if (ex.NativeErrorCode == 1155)
                {
                    // no default program error code - let's choose one
                    MessageBoxShows.ShowUnknownErrorDialog(Resources.CloudBrowser_FileOpen_NoDefaultProgram, MessageBoxIconType: MessageBoxIconTypes.Error);
                }
                else if (ex.NativeErrorCode == unchecked((int)0x800401F5))
                {
                    // application not found error code, let's try windows' default process start
                    try
                    {
                        // Second attempt through the command-based start. If it fails too, the
                        // user sees an error dialog with a support option and the error is logged.
                        CommonUtils.ProcessStartCmd(path, null, null);
                    }
                    catch (Win32Exception e)
                    {
                        MessageBoxShows.ShowUnknownErrorDialog(Resources.CloudBrowser_FileOpen_NoDefaultProgramEverywhere, MessageBoxIconType: MessageBoxIconTypes.Error, showSupport: true);
                        _ = App.Current.Logger.LogErrorAsync(CommonUtils.Win32ExceptionToString(e));
                    }
                }
                else if (ex.NativeErrorCode != 1223)
                {
                    // ERROR_CANCELLED error code -> means user cancelled 'run as admin' - show message for all the other errors
                    MessageBoxShows.ShowUnknownErrorDialog(Resources.CloudBrowser_FileOpen_UnknownError, MessageBoxIconType: MessageBoxIconTypes.Error, showSupport: true);
                    _ = App.Current.Logger.LogErrorAsync(CommonUtils.Win32ExceptionToString(ex));
                }
            }
        }

        public static async Task<bool> OpenNonSyncedFileAsync(TresorId tresorId, string relPath, bool isLockedByOther)
        {
            // Executables never open through DFO. The check is case-insensitive through ToLower,
            // so "Tools/Setup.EXE" returns false and the caller falls back to the download panel.
            if (relPath.ToLower().EndsWith(".exe"))
            {
                return false;
            }

            try
            {
                var dfoPath = await SimpleIoc.Default.GetInstance<IDriveService>().GetDfoPathAsync(tresorId, relPath);
                if (string.IsNullOrEmpty(dfoPath))
                {
                    return false;
                }

                // For a file locked by another user, the handled Office path replaces the normal
                // process start. Either way the method reports true, because something was opened.
                if (!isLockedByOther || !TryOpenHandledLockedOfficeFile(dfoPath))
                {
                    // Started directly rather than through OpenWithAssociatedProgram, so a start
                    // failure lands in the catch below, returns false and leads the caller to
                    // download instead.
                    CommonUtils.ProcessStart(dfoPath);
                }

                return true;
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync("Failed to open file with DFO", ex);
            }
            return false;
        }

        public async Task<Tuple<string, string>> GetDownloadFileNameAndExtensionAsync(TresorId tresorId, string relPath, bool isTrash)
        {
            var (fileNameWithoutExtension, extension) = RelPathUtils.SplitFileNameAndExtension(relPath.GetFileName());

            try
            {
                // The result is discarded; only a thrown exception matters, and it is logged and
                // rethrown below.
                await Core.Master.GetRelPathInfoAsync(tresorId, relPath, isTrash);

                var gfnResult = await CoreBase.SuggestValidWindowsFSPathElementAsync(fileNameWithoutExtension);
                // Each part is replaced by the core's suggestion for a valid Windows path element
                // when one is returned; a null suggestion keeps the original.
                fileNameWithoutExtension = gfnResult.Result.Path ?? fileNameWithoutExtension;

                // An empty extension or a lone "." is left unchanged and is not sent for a
                // suggestion.
                if (!string.IsNullOrEmpty(extension) && extension != ".")
                {
                    var geResult = await CoreBase.SuggestValidWindowsFSPathElementAsync(extension);
                    extension = geResult.Result.Path ?? extension;
                }
            }
            catch (Exception e)
            {
                await App.Current.Logger.LogErrorAsync("Failed to get locally invalid download file name.", e);

                throw;
            }

            // Packs the two parts into the Tuple that DownloadFileAsync deconstructs.
            return ObjectExtensions.To(fileNameWithoutExtension, extension);
        }

        public async Task DownloadFileAsync(CoreBase coreBase, string relPath, TresorId tresorId, bool isTrashed, ulong version = 0UL, string fileId = null)
        {
            // CannotFindInCloud gets its own message; any other code shows the generic
            // download-failed text with the relative path.
            async Task ShowDownloadErrorAsync(Error er)
            {
                if (er.Code == Error.Types.ErrorCode.CannotFindInCloud)
                {
                    await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.CloudBrowser_FileSave_CannotFindInCloud, Resources.MessageBox_OK, MessageBoxIconTypes.Error, er.Code, showSupport: true);
                }
                else
                {
                    await MessageBoxShows.ShowUnknownErrorDialogAsync(Smart.Format(Resources.Toast_FileDownloadFailed, relPath), Resources.MessageBox_OK, MessageBoxIconTypes.Error, er.Code, showSupport: true);
                }
            }

            // A relative path with an empty file name does nothing: no dialog and no download.
            if (!string.IsNullOrEmpty(MyPath.GetFileName(relPath, false)))
            {
                var (fileNameWithoutExtension, extension) = await GetDownloadFileNameAndExtensionAsync(tresorId, relPath, isTrashed);
                string filterForDialog = "All Files (*.*)|*.*";

                // The pattern match skips the download when the save dialog returns no string.
                if (CommonUtils.ShowSaveFileDialog(Resources.CloudBrowser_FileSave_SaveDialogHeader, fileNameWithoutExtension, extension, filterForDialog)
                    is string path)
                {
                    var downloadedPath = "";

                    try
                    {
                        // The transfer handle from TheCore's DownloadFileAsync is wrapped with the
                        // coreBase argument, and the using declaration disposes it at the end of
                        // the try block.
                        using var transferService = new TransferHandlerService(coreBase, tresorId,
                            (await App.Current.Global.TheCore.DownloadFileAsync(tresorId, relPath, isTrashed, path, version, fileId)).Result);

                        // A zero code leaves downloadedPath set; otherwise the error helper shows
                        // a dialog.
                        if (await transferService.WaitTransferResultLightAsync() is var er && er?.Code != 0)
                        {
                            await ShowDownloadErrorAsync(er);
                        }
                        else
                        {
                            downloadedPath = path;
                        }
                    }
                    catch (CoreException e)
                    {
                        await App.Current.Logger.LogErrorAsync("Failed to download file", e);
                        await ShowDownloadErrorAsync(e.Error);
                    }
                    catch (Exception e)
                    {
                        await App.Current.Logger.LogErrorAsync("Failed to download file", e);
                        await MessageBoxShows.ShowUnknownErrorDialogAsync(Smart.Format(Resources.Toast_FileDownloadFailed, relPath), Resources.MessageBox_OK, MessageBoxIconTypes.Error, true);
                    }

                    // Explorer opens only after a successful transfer whose target file exists on
                    // disk.
                    if (!string.IsNullOrEmpty(downloadedPath) && File.Exists(downloadedPath))
                    {
                        CommonUtils.OpenExplorerAndSelectFile(downloadedPath, true);
                    }
                }
            }
        }

        public static bool TryOpenHandledLockedOfficeFile(string path)
        {
            // The default application's executable name is lowercased so the case labels match
            // regardless of case.
            var exeName = WinApi.GetDefaultApplicationNameForFile(path).ToLower();

            try
            {
                switch (exeName)
                {
                    case "winword.exe":
                        // Each handled case starts a new visible Office instance and opens the
                        // file in a protected view window.
                        var wordApp = new Microsoft.Office.Interop.Word.Application { Visible = true };
                        wordApp.ProtectedViewWindows.Open(path);
                        break;
                    case "excel.exe":
                        var excelApp = new Microsoft.Office.Interop.Excel.Application { Visible = true };
                        excelApp.ProtectedViewWindows.Open(path);
                        break;
                    case "powerpnt.exe":
                        var pptApp = new Microsoft.Office.Interop.PowerPoint.Application { Visible = MsoTriState.msoTrue };
                        // PowerPoint's Open takes two extra arguments here: an empty string and a
                        // false MsoTriState.
                        pptApp.ProtectedViewWindows.Open(path, "", MsoTriState.msoFalse);
                        break;
                    default:
                        // Unhandled applications return false, so callers open the file normally.
                        return false;
                };

                return true;
            }
            catch (Exception ex)
            {
                // Automation failures are logged with the file extension and executable name, then
                // reported as not handled.
                _ = App.Current.Logger.LogErrorAsync($"Could not open file with extension: {Path.GetExtension(path)} with exe {exeName}", ex);
                return false;
            }
        }
    }
}
