/*
 * Routes requests to view or open tresor files in three ways: showing them in the cloud browser
 * through TresorsModel.OpenCloudBrowser, opening local copies through the shell, and handling
 * files with no local copy through a WebDAV network path or a download to a place the user picks.
 * Each cloud-browser method first sets AllTresorsSelected on the main window view model and then
 * passes a directory, a file name and three flags to OpenCloudBrowser. The local-location path
 * looks up the tresor state from the core, builds an absolute path under the sync folder, and
 * offers DownloadFile when nothing is there. The only shared state is the three references given
 * to the constructor.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Threading.Tasks;
using Zenlavo.AsyncCore.ManagedWrapper;
using Garrimex.Asyncapi.Messages;
using WinGuiV5.Model;
using WinGuiV5.Model.EnumAndOther;
using WinGuiV5.ThirdParty;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Utilities
{
    class FileOpener : IDisposable
    {
        /// <summary>
        /// User context passed in at construction; no method in this class reads it.
        /// </summary>
        public UserSpecificObjects CurrentUser { get; set; }

        private TresorsModel tresorsModel;
        private MainWindowViewModel mainWindowVM;

        /// <summary>
        /// Keeps the given references as they are; every cloud-browser method depends on
        /// tresorsModel and mainWindowVM being non-null.
        /// </summary>
        internal FileOpener(UserSpecificObjects currentUser, TresorsModel tresors,
            MainWindowViewModel mwvm)
        {
            CurrentUser = currentUser;
            tresorsModel = tresors;
            mainWindowVM = mwvm;
        }

        /// <summary>
        /// Opens the browser at the folder relPath with no file selected. The three trailing flags
        /// are all false here, while the calls below set the first for versions, the second for
        /// link creation and the third for trash.
        /// </summary>
        public async Task ShowCloudBrowser(TresorId tresorId, string relPath = "")
        {
            mainWindowVM.AllTresorsSelected = true;
            await
                tresorsModel.OpenCloudBrowser(tresorId, null, relPath, "", false, false, false);
        }

        public async Task ShowFileInCloudBrowser(TresorId tresorId, string relPath, bool isInTrash = false)
        {
            mainWindowVM.AllTresorsSelected = true;
            // A null relPath is treated as an empty path, so the browser opens at the tresor root
            // rather than throwing.
            var dirPath = MyPath.GetDirectoryName(relPath ?? "");
            var fileName = MyPath.GetFileName(relPath ?? "");
            await tresorsModel.OpenCloudBrowser(tresorId, null, dirPath, fileName, false, false, isInTrash);
        }

        public async Task ShowFileVersionsInCloudBrowser(TresorId tresorId, string relPath)
        {
            mainWindowVM.AllTresorsSelected = true;
            var dirPath = MyPath.GetDirectoryName(relPath ?? "");
            var fileName = MyPath.GetFileName(relPath ?? "");
            await tresorsModel.OpenCloudBrowser(tresorId, null, dirPath, fileName, true, false, false);
        }

        public async Task ShowCreateLinkInCloudBrowser(TresorId tresorId, string relPath)
        {
            mainWindowVM.AllTresorsSelected = true;
            var dirPath = MyPath.GetDirectoryName(relPath ?? "");
            var fileName = MyPath.GetFileName(relPath ?? "");
            await tresorsModel.OpenCloudBrowser(tresorId, null, dirPath, fileName, false, true, false);
        }

        /// <summary>
        /// Opening a tresor file means showing it selected in the cloud browser, inside the trash
        /// view when isInTrash is set.
        /// </summary>
        public async Task OpenFile(string relPath, TresorId tresorId, bool isInTrash)
        {
            ShowFileInCloudBrowser(tresorId, relPath, isInTrash);
        }

        public async Task OpenLocalFile(string fullPath)
        {
            // A null path returns silently, but a path to a missing file shows a warning toast.
            if (fullPath == null) return;
            if (!File.Exists(fullPath))
            {
                ToastManager.Instance.ShowToastNotification(Properties.Resources.ELC_General_FileNotFound, MessageBoxIconTypes.Warning);
                return;
            }
            OpenWithAssociatedProgram(fullPath);
        }

        /// <summary>
        /// Exceptions are logged and not rethrown, so callers get a completed task even when the
        /// tresor lookup fails.
        /// </summary>
        public async Task OpenLocalFileLocation(string relPath, TresorId tresorId)
        {
            try
            {
                var tresor = await App.Current.Global.TheCore.GetTresorStateAsync(tresorId);
                // A missing state or an empty Proto is only logged, because the sync path cannot
                // be resolved without it.
                if (tresor?.Proto != null)
                {
                    await OpenLocalFileLocation(relPath, tresor);
                }
                else
                {
                    await App.Current.Logger.LogError("OpenLocalFileLocation couldn't find tresor");
                }
            }
            catch (Exception e)
            {
                await App.Current.Logger.LogError("OpenLocalFileLocation exception", e);
            }
        }

        public async Task OpenLocalFileLocation(string relPath, ProtoWrapper<TresorState> tresor)
        {
            if (relPath == null)
            {
                await App.Current.Logger.LogError("RelPath is null, impossible to open!");
                return;
            }
            // The absolute path is the tresor's sync folder joined with relPath.
            var absPath = MyPath.Combine(true, tresor.Proto.SyncPathNonUnc(), relPath);
            if (!File.Exists(absPath))
            {
                // A missing local file is offered as a download instead, and it is downloaded only
                // when the user answers Yes.
                if (await
                    MessageBoxShows.ShowSomeQuestionDialogAsync(Properties.Resources.CloudBrowser_FileNotFoundInCloud_DownloadInstead,
                Properties.Resources.MessageBox_Yes, Properties.Resources.MessageBox_No))
                {
                    await DownloadFile(relPath, tresor.TresorId);
                }
                return;
            }
            CommonUtils.OpenExplorerAndSelectFile(absPath);
        }

        /// <summary>
        /// Opens a file with its associated program and turns shell errors into dialogs. Only
        /// Win32Exception is caught, so other exceptions reach the caller.
        /// </summary>
        public static void OpenWithAssociatedProgram(string path)
        {
            try
            {
                CommonUtils.ProcessStart(path);
            }
            catch (Win32Exception win32Exception)
            {
                // Error code 1155 gets the no-default-program dialog without logging.
                if (win32Exception.NativeErrorCode == 1155)
                {
                    MessageBoxShows.ShowUnknownErrorDialog(
                        Properties.Resources.CloudBrowser_FileOpen_NoDefaultProgram,
                        Properties.Resources.MessageBox_OK, MessageBoxIconTypes.Error);
                }
                else if (win32Exception.NativeErrorCode == -2147221003)
                {
                    // For this code the file is retried through ProcessStartCmd. Only if that also
                    // fails is the error logged and a dialog with a report option shown.
                    try
                    {
                        CommonUtils.ProcessStartCmd(path);
                    }
                    catch (Win32Exception win32Exception2)
                    {
                        MessageBoxShows.ShowUnknownErrorDialog(Properties.Resources.CloudBrowser_FileOpen_NoDefaultProgramEverywhere,
                            Properties.Resources.MessageBox_OK, MessageBoxIconTypes.Error, showReportOption: true);
                        App.Current.Logger.LogError(CommonUtils.Win32ExceptionToString(win32Exception2));
                    }
                }
                else if (win32Exception.NativeErrorCode != 1223)
                {
                    MessageBoxShows.ShowUnknownErrorDialog(Properties.Resources.CloudBrowser_FileOpen_UnknownError,
                            Properties.Resources.MessageBox_OK, MessageBoxIconTypes.Error, showReportOption: true);
                    App.Current.Logger.LogError(CommonUtils.Win32ExceptionToString(win32Exception));
                }
            }
        }

        /// <summary>
        /// Returns true only when the WebDAV route is available and the process start did not
        /// throw. Every other case returns false so the caller can fall back.
        /// </summary>
        public static bool OpenNonSyncedFile(string relPath, TresorState tresor)
        {
            try
            {
                // Executables are never opened through WebDAV; the check ignores case.
                if (WebDavUiHandler.DfoAvailable && !relPath.ToLower().EndsWith(".exe"))
                {
                    try
                    {
                        var pathNameNoQueues =
                            CommonUtils.FilterFileOrFolderNameElement(tresor
                                .Name); // Name filter because "<>" chars break iteraction with DFO
                        // A "#" is escaped and forward slashes become backslashes, so "a/b#1.txt"
                        // becomes "a\b%231.txt", appended after the server path and the filtered
                        // tresor name.
                        var realPath = relPath.Replace("#", "%23").Replace("/", "\\");
                        CommonUtils.ProcessStart(WebDavUiHandler.ServerNetworkPath + pathNameNoQueues + "\\" + realPath);
                        return true;
                    }
                    catch (Exception ex)
                    {
                        App.Current.Logger.LogError("Failed to open file with WebDAV!", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures while checking availability or reading the path, such as a null
                // relPath, are logged and give false.
                App.Current.Logger.LogError("Failed to detect that what should be used to open file from CB!", ex);
            }
            return false;
        }

        /// <summary>
        /// Opens through WebDAV when possible and otherwise falls back to saving a copy through the
        /// download dialog.
        /// </summary>
        private void openNonSyncedFile(string relPath, TresorState tresor, TresorId tresorId)
        {
            if (!OpenNonSyncedFile(relPath, tresor))
            {
                DownloadFile(relPath, tresorId);
            }
        }

        /// <summary>
        /// Asks the user for a target file, downloads relPath there through the core, and then
        /// selects the result in Explorer. A cancelled dialog or a failed download ends the method
        /// with no file opened.
        /// </summary>
        internal async Task DownloadFile(string relPath, TresorId tresorId)
        {
            var savedFileName = MyPath.GetFileName(relPath);
            if (string.IsNullOrEmpty(savedFileName)) return;
            string filenameWithoutExt;
            string defaultExt;
            try
            {
                // The name is split at the first dot, so "report.tar.gz" gives "report" and
                // ".tar.gz". If that split throws, for example when HasExtension is true but the
                // name has no dot, the catch falls back to the last-extension split.
                if (CommonUtils.HasExtension(relPath))
                {
                    filenameWithoutExt = savedFileName.Substring(0, savedFileName.IndexOf('.'));
                    defaultExt = savedFileName.Substring(savedFileName.IndexOf('.'));
                }
                else
                {
                    filenameWithoutExt = savedFileName;
                    defaultExt = "";
                }
            }
            catch (Exception e)
            {
                filenameWithoutExt = MyPath.GetFileNameWithoutExtension(savedFileName);
                defaultExt = "." + CommonUtils.GetTrueExtension(savedFileName);

                await App.Current.Logger.LogError(
                    "Failed to provide filename and extension for a file called " + savedFileName, e);
            }

            string saveToTargetFullOneFile = "";
            try
            {
                var dlg = new Microsoft.Win32.SaveFileDialog
                {
                    Title = Properties.Resources.CloudBrowser_FileSave_SaveDialogHeader,
                    FileName = filenameWithoutExt,
                    DefaultExt = defaultExt,
                    OverwritePrompt = true,
                    Filter = "All Files (*.*)|*.*",
                };
                // The stored last path is only used to decide the folder. When it is null or
                // contains "system32" or "v0.8", the dialog starts in Downloads, and otherwise the
                // dialog picks its own start folder.
                try
                { var savedPath = GetLastPathFromRegistry.GetLastPath("*");
                    if (savedPath == null || savedPath.ToLower().Contains("system32") || savedPath.ToLower().Contains("v0.8"))
                    {
                        dlg.InitialDirectory = CommonUtils.DownloadsPath;
                    }
                }
                catch (Exception e) { await App.Current.Logger.LogError("Failed to get last path!!!!", e); }
                // ShowDialog gives false or null on cancel, which returns before anything is
                // downloaded.
                bool? res = dlg.ShowDialog();
                if (res == true)
                {
                    saveToTargetFullOneFile = dlg.FileName;
                }
                else
                {
                    return;
                }
            }
            catch (Exception e)
            {
                await App.Current.Logger.LogError("Failed to choose target file to download from cloud browser!!!!", e);
                return;
            }
            string openingPath = "";
            try
            {
                // openingPath is set only after the download completes, so a failed download
                // leaves it empty.
                await App.Current.Global.TheCore.DownloadFileAsync(tresorId, relPath, false, saveToTargetFullOneFile, 0ul, Garrimex.Asyncapi.Messages.DownloadFile.Types.DrmHandling.None);
                openingPath = saveToTargetFullOneFile;
            }
            catch (CoreException cex)
            {
                await App.Current.Logger.LogError("Failed to download file", cex);
                // Only a path-not-found error gets a dialog; every other download failure is just
                // logged.
                if (cex.Error.Code == Error.Types.ErrorCode.PathNotFoundInCloud)
                {
                    await MessageBoxShows.ShowUnknownErrorDialogAsync(Properties.Resources.CloudBrowser_FileSave_CannotFindInCloud,
                        Properties.Resources.MessageBox_OK, MessageBoxIconTypes.Error);
                }
                return;
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogError("Failed to download file", ex);
                return;
            }
            // Explorer is opened only when the downloaded file actually exists at the chosen path.
            if (File.Exists(openingPath) && !string.IsNullOrEmpty(openingPath))
                CommonUtils.OpenExplorerAndSelectFile(openingPath);
        }

        /// <summary>
        /// Queues guiTask on the UI dispatcher and returns at once, and throws when there is no
        /// application or dispatcher.
        /// </summary>
        private void RunOnGui(Action guiTask)
        {
            if (App.Current != null && App.Current.Dispatcher != null)
            {
                App.Current.Dispatcher.BeginInvoke(guiTask);
            }
            else
                throw new InvalidOperationException("Dispatcher is not initialized for Cloud browser!");
        }

        /// <summary>
        /// Same as RunOnGui, but Invoke blocks until guiTask has run on the UI thread.
        /// </summary>
        private void RunOnGuiBlock(Action guiTask)
        {
            if (App.Current != null && App.Current.Dispatcher != null)
            {
                App.Current.Dispatcher.Invoke(guiTask);
            }
            else
                throw new InvalidOperationException("Dispatcher is not initialized for Cloud browser!");
        }

        /// <summary>
        /// Holds no resources of its own, so the references passed in are left untouched.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
