/*
 * Carries out the cloud browser's user actions on one tresor: delete, rename, move, copy, open,
 * download, upload, loading item details and thumbnails, and switching which directory is watched.
 * Most dialog actions fill an input-parameter object with CurrentUser and tresorId, build a window
 * and model through ModelCreator, and await the window through App.Current.ModalHost. After a
 * confirmed move or copy they call Refresh to renew the core's directory watches. The methods
 * share the fields tresorId, tresor, CurrentUser, CloudBrowserVM, isActive, actualBrowsingItem and
 * watchedDirectory. loadDirContentToVm and changeTrashViewMode keep watchedDirectory matched to
 * the path and trash flag the core is watching.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Microsoft.Win32;
using Newtonsoft.Json;
using SmartFormat;
using Zenlavo.AsyncCore.ManagedWrapper;
using Garrimex.Asyncapi.Messages;
using WinGuiV5.Model;
using WinGuiV5.Properties;
using WinGuiV5.ThirdParty;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;
using WinGuiV5.Windows;
using WinGuiV5.Windows.SelectedContents;

namespace WinGuiV5.Model
{
    internal partial class CloudBrowserModel : ZenlavoModelBase, ICreatableModel, IDisposable, ISelectedContentHost
    {
        #region Actions

        /// <summary>
        /// Awaits the share dialog's result. A true result or No both count as finishing the
        /// dialog, and any other result skips the tutorial. The links-tab tutorial starts only if
        /// the link was created and the global first-link flag is still set.
        /// </summary>
        private async Task handleShareLink(Task<ModalDialogResult> tsk, ShareModel mod)
        {
            ModalDialogResult res = await tsk;
            if (res.IsTrue() || res == ModalDialogResult.No)
            {
                if (mod.isLinkCreationSucceeded && CurrentUser.Global.GlobalSpecificData.IsFirstCloudBrowserLink)
                {
                    // The flag is cleared before the tutorial is built, so later links never show
                    // the tutorial again. navigateToLinksTab is invoked with ?., so an unset
                    // callback just skips navigation.
                    CurrentUser.Global.GlobalSpecificData.IsFirstCloudBrowserLink = false;
                    CurrentUser.OtherUploadsTutorial = generateOtherUploadsTutorial();
                    CurrentUser.OtherUploadsTutorial.ShowLinksTab(() => { navigateToLinksTab?.Invoke(); });
                }
            }
        }

        /// <summary>
        /// items must hold at least one entry, because First() throws on an empty list. The source
        /// directory comes from the first item only, so every item is treated as sitting in that
        /// directory. Unlike downloadItems, OperationType is left at its default value here.
        /// </summary>
        private async Task deleteItems(List<FsEntryViewModel> items)
        {
            string sourceRelPath = MyPath.GetDirectoryName(items.First().RelPath, false);
            var mip = new ConfirmAndProgressModelInputParameters
            {
                CurrentUser = this.CurrentUser,
                Items = items,
                SourceDirRelPath = sourceRelPath,
                TresorId = tresorId
            };
            var deleteModel = new ModelCreator<DeleteConfirmWindow, ConfirmAndProgressModel>()
                .CreateModelWindow(mip);
            await App.Current.ModalHost.ShowModalDialogQuestionAsync(deleteModel.Window);
        }

        /// <summary>
        /// If the new name already exists in the current directory (trashed and normal items are
        /// checked separately), the error box is queued on the GUI thread. The failure is logged
        /// and GuiName is set back to the old name, so the list shows the original name again.
        /// </summary>
        private async Task renameItem(FsEntryViewModel item, string from, string to)
        {
            if (isNameUsedInCurrentDirectory(to, item.IsTrashed))
            {
                RunOnGuiBlock(async () =>
                {
                    await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.CloudBrowser_RenameFileFailedSameName,
                        Resources.MessageBox_OK, MessageBoxIconTypes.Error, false, "");
                });
                App.Current.Logger.LogError("Rename item failed. File with this name already exist.");
                item.GuiName = from;
                return;
            }
            // When there is no clash, the method only awaits an empty action queued at
            // ApplicationIdle priority. That completes after the dispatcher has handled all
            // higher-priority work.
            await RunOnGuiAsync(() => { }, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// Logs the click metric, plus an extra one when more than one item is moved. It then
        /// clears the list selection, where index -1 means nothing is selected, and opens the move
        /// dialog.
        /// </summary>
        private async Task moveItems(FsEntryViewModel[] items)
        {
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v3_MoveCopyRename_MoveClicked);
            if (items.Length > 1)
            {
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v3_MoveCopyRename_MoreFilesMove);
            }

            CloudBrowserVM.SelectAnIndex(-1, false);
            CloudBrowserVM.MySelectedIndex = -1;

            IModelInputParameters mip;
            // Both warning flags are read from the user's stored data so the dialog can skip
            // warnings the user already accepted. TargetFolder is null, so the target is picked
            // inside the dialog.
            mip = new MoveCopyModelInputParameters
            {
                Operation = MoveCopyOperation.Move,
                CurrentUser = this.CurrentUser,
                Items = items,
                TresorId = tresorId,
                MoveWarningOkayed = await CurrentUser.UserSpecificData.GetMoveWarningOkayed(),
                CopyWarningOkayed = await CurrentUser.UserSpecificData.GetCopyWarningOkayed(),
                TargetFolder = null
            };
            var mover = new ModelCreator<MoveCopyWindow, MoveCopyModel>()
                    .CreateModelWindow(mip);
            // The root tree load is started but not awaited, so the tree fills while the dialog is
            // showing.
            mover.Model.LoadTheRootTreeAsync();
            mover.Model.CheckForWork();
            try
            {
                await App.Current.ModalHost.ShowModalDialogQuestionAsync(mover.Window);
            }
            finally
            {
                mover.Model.Dispose();
                App.Current.MainWindow.ShowWindow();
                App.Current.MainWindow.Activate();
            }
            if (!mover.Model.MoveCopyVM.MyDialogResult)
            {
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_MoveCopyRename_MoveCanceled);
                return;
            }
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v3_MoveCopyRename_Moved);
            // Waits 300 ms after a confirmed move, then asks the core to refresh this tresor's
            // directory watches.
            await Task.Delay(300);
            Refresh();
        }

        private async Task openFile(FsFileViewModel fsFile)
        {
            // In an RMS tresor, one of two open metrics is logged depending on whether the file is
            // an RMS document. RMS documents also get the detailed entry built by getRmsLog.
            if (CloudBrowserVM.IsRmsTresor)
            {
                UserSessionLogger.Instance.LogMetricAlways(fsFile.IsRmsDocument ? ExtendedMetricsType.ExtendedMetrics_DRM_FileOpenedFromAnRmsTresor : ExtendedMetricsType.ExtendedMetrics_DRM_NonTresorone_OpenedFromAnRmsTresor);
                if (fsFile.IsRmsDocument)
                {
                    UserSessionLogger.Instance.LogMetricAlways(getRmsLog(fsFile, true));
                }
            }

            // The local copy is used only if sync is on, a sync path is set, and the
            // selective-sync rules include this path. Otherwise FileOpener tries to open the file
            // straight from the tresor. When that returns false, the file is downloaded through
            // the progress dialog.
            bool canOpenFromLocalSync = tresor.SyncIsOn() && !string.IsNullOrEmpty(tresor.SyncPath);
            if (canOpenFromLocalSync)
            {
                canOpenFromLocalSync = await checkIfPathIsSyncedPath(fsFile);
            }
            if (canOpenFromLocalSync)
            {
                await openLocalFile(fsFile);
            }
            else
            {
                if (FileOpener.OpenNonSyncedFile(fsFile.RelPath, tresor))
                {
                    return;
                }
                else
                {
                    await downloadFile(fsFile);
                }
            }
        }

        private async Task openLocalFile(FsFileViewModel localFsEntry)
        {
            if (localFsEntry == null)
            {
                await App.Current.Logger.LogError("locFsEntry is null, impossible!!!!");
                return;
            }

            // The local path is the sync folder in non-UNC form joined with the entry's RelPath.
            var locFullPath = MyPath.Combine(true, tresor.SyncPathNonUnc(), localFsEntry.RelPath);

            string parent = MyPath.GetDirectoryName(localFsEntry.RelPath, false);

            if (parent == null)
            {
                App.Current.Logger.LogError("parentt is null, impossible!!!!");
                return;
            }

            // When the shown name differs from the stored name, the shown name is used inside the
            // same parent. For example, RelPath Docs\a.txt with GuiName b.txt resolves to
            // <sync>\Docs\b.txt.
            if (localFsEntry.GuiName != localFsEntry.Name)
            {
                locFullPath = MyPath.Combine(true, tresor.SyncPathNonUnc(), MyPath.Combine(false, parent, localFsEntry.GuiName));
            }

            // If no local file exists at that path, the user is asked whether to download instead.
            // Either answer ends the method without opening anything locally.
            if (!File.Exists(locFullPath))
            {
                var download = await MessageBoxShows.ShowSomeQuestionDialogAsync(
                    Resources.CloudBrowser_FileNotFoundInCloud_DownloadInstead
                    , Resources.MessageBox_Yes, Resources.MessageBox_No,
                    MessageBoxIconTypes.Warning);
                if (download)
                {
                    await downloadFile(localFsEntry);
                }
                return;
            }

            FileOpener.OpenWithAssociatedProgram(locFullPath);
        }

        private async Task downloadFile(FsFileViewModel fsFile, bool removeDrm = false)
        {
            // Wraps the single file in a one-element list, so it goes through the same
            // confirm-and-progress dialog as a multi-item download.
            await downloadItems(new FsEntryViewModel[] { fsFile }.ToList(), removeDrm);
        }

        /// <summary>
        /// Works like moveItems but with Operation set to Copy. It does not clear the selection and
        /// logs only the cancel metric.
        /// </summary>
        private async Task copyItems(FsEntryViewModel[] items)
        {
            IModelInputParameters mip;
            mip = new MoveCopyModelInputParameters
            {
                Operation = MoveCopyOperation.Copy,
                CurrentUser = this.CurrentUser,
                Items = items,
                TresorId = tresorId,
                MoveWarningOkayed = await CurrentUser.UserSpecificData.GetMoveWarningOkayed(),
                CopyWarningOkayed = await CurrentUser.UserSpecificData.GetCopyWarningOkayed(),
                TargetFolder = null
            };
            var mover = new ModelCreator<MoveCopyWindow, MoveCopyModel>()
                .CreateModelWindow(mip);
            mover.Model.LoadTheRootTreeAsync();
            mover.Model.CheckForWork();
            try
            {
                await App.Current.ModalHost.ShowModalDialogQuestionAsync(mover.Window);
            }
            finally
            {
                mover.Model.Dispose();
                App.Current.MainWindow.ShowWindow();
                App.Current.MainWindow.Activate();
            }

            if (!mover.Model.MoveCopyVM.MyDialogResult)
            {
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_MoveCopyRename_CopyCanceled);
                return;
            }
            await Task.Delay(300);
            Refresh();
        }

        /// <summary>
        /// Asks the core to renew all directory watches for this tresor. moveItems and copyItems
        /// call it after a confirmed operation.
        /// </summary>
        private async Task Refresh()
        {
            await ZenlavoModelBase.TheCore.RefreshDirectoryWatchesAsync(tresorId);
        }

        /// <summary>
        /// Uses the same window and model pair as deleteItems. The two differ only in OperationType
        /// AdHocDownload and the RemoveDrm flag. items must be non-empty, and the source directory
        /// is taken from the first item.
        /// </summary>
        private async Task downloadItems(List<FsEntryViewModel> items, bool removeDrm = false)
        {
            string sourceRelPath = MyPath.GetDirectoryName(items.First().RelPath, false);

            var mip = new ConfirmAndProgressModelInputParameters
            {
                CurrentUser = this.CurrentUser,
                Items = items,
                SourceDirRelPath = sourceRelPath,
                TresorId = tresorId,
                OperationType = ConfirmAndProgressOperationType.AdHocDownload,
                RemoveDrm = removeDrm
            };
            var downloadModel = new ModelCreator<DeleteConfirmWindow, ConfirmAndProgressModel>()
                .CreateModelWindow(mip);
            await App.Current.ModalHost.ShowModalDialogQuestionAsync(downloadModel.Window);
        }

        private async Task downloadSingleFile(FsFileViewModel fsFile, bool removeDrm = false)
        {
            string filenameWithoutExt;
            string defaultExt;
            try
            {
                // Splits at the first dot, so report.final.pdf gives the name report and the
                // extension .final.pdf. If that throws, the catch falls back to MyPath's name
                // without extension and CommonUtils' extension, with a dot prepended.
                if (CommonUtils.HasExtension(fsFile.Name))
                {
                    filenameWithoutExt = fsFile.Name.Substring(0, fsFile.Name.IndexOf('.'));
                    defaultExt = fsFile.Name.Substring(fsFile.Name.IndexOf('.'));
                }
                else
                {
                    filenameWithoutExt = fsFile.Name;
                    defaultExt = "";
                }
            }
            catch (Exception ex)
            {
                filenameWithoutExt = MyPath.GetFileNameWithoutExtension(fsFile.Name, false);
                defaultExt = "." + CommonUtils.GetTrueExtension(fsFile.Name);
                App.Current.Logger.LogError("Failed to provide filename and extension for a file.", ex);
            }

            string selectedPath = "";

            //check filenames
            var cnseRes = await CoreBase.GetLocallyInvalidPathElementFixSuggestionAsync(filenameWithoutExt);
            // Both parts are replaced by the core's suggested fix for characters that are invalid
            // in a local path, before they are put into the save dialog.
            filenameWithoutExt = cnseRes.Result.Path;
            cnseRes = await CoreBase.GetLocallyInvalidPathElementFixSuggestionAsync(defaultExt);
            defaultExt = cnseRes.Result.Path;

            try
            {
                var shareDialog = new SaveFileDialog
                {
                    Title = Resources.CloudBrowser_FileSave_SaveDialogHeader,
                    FileName = filenameWithoutExt,
                    DefaultExt = defaultExt,
                    OverwritePrompt = true,
                    Filter = "All Files (*.*)|*.*"
                };

                try
                {
                    // If no last path is recorded, or it contains system32 or v0.8 in any letter
                    // case, the dialog starts in the Downloads folder. Otherwise InitialDirectory
                    // stays unset. A failed lookup is only logged and the dialog still opens.
                    var lastPath = GetLastPathFromRegistry.GetLastPath("*");
                    if (lastPath == null || lastPath.ToLower().Contains("system32") || lastPath.ToLower().Contains("v0.8"))
                    {
                        shareDialog.InitialDirectory = CommonUtils.DownloadsPath;
                    }
                }
                catch (Exception e)
                {
                    App.Current.Logger.LogError("Failed to get last path!!!!", e);
                }

                // ShowDialog returns bool?, and only true continues. false and null both end the
                // method without downloading.
                if (shareDialog.ShowDialog() == true)
                {
                    selectedPath = shareDialog.FileName;
                    MyPath.GetDirectoryName(selectedPath, true);
                }
                else
                {
                    return;
                }

                string thePath = selectedPath;
                // removeDrm chooses DrmHandling.RemoveH, and otherwise DoNotRemove is used. The
                // file is written straight to the path the user chose.
                DownloadFileResult dfr = await ZenlavoModelBase.TheCore.DownloadFileAsync(tresorId, fsFile.RelPath, fsFile.IsTrashed, thePath, 0, removeDrm ? DownloadFile.Types.DrmHandling.RemoveH : DownloadFile.Types.DrmHandling.DoNotRemove);

                try
                {
                    // Waits for the transfer group started above to finish. On success it shows a
                    // toast with the file name and opens Explorer with the file selected. An error
                    // result does nothing further, and a TransferException is only logged.
                    var result = await WaitTransferResultSlim(tresorId, dfr.Result.GroupIdWrapper);
                    if (!result.IsError())
                    {
                        ToastManager.Instance.ShowToastNotification(Smart.Format(Resources.Toast_FileDownloaded, fsFile.Name), MessageBoxIconTypes.Success);
                        CommonUtils.OpenExplorerAndSelectFile(thePath);
                    }
                }
                catch (TransferException te)
                {
                    await App.Current.Logger.LogError("WaitTransferResult error", te);
                }
            }
            catch (Exception ex)
            {
                App.Current.Logger.LogError("Failed to choose target file to download from cloud browser!!!!", ex);
            }
        }

        private async Task loadItemInfo(FsEntryViewModel fileVm)
        {
            try
            {
                // Trashed items are skipped before any core call, so their view models keep
                // whatever details they already had.
                if (fileVm.IsTrashed)
                {
                    return; //because trashed items can't have anything
                }
                // A null RelPathInfo is turned into an exception, which the outer catch logs as a
                // failed info load.
                RelPathInfo rpi = (await ZenlavoModelBase.TheCore.GetRelPathInfoAsync(tresorId, fileVm.RelPath, false)).Result;
                if (rpi == null)
                {
                    throw new Exception("GetRelPathInfoAsync Result was null");
                }
                fileVm.UpdateInnerItem(rpi);
                if (fileVm is FsFileViewModel)
                {
                    (fileVm as FsFileViewModel).VersionCount = (int)rpi.FileVersion;
                }

                // ulong.MinValue is 0, so this branch runs for any item that has a live link id.
                if (rpi.LiveLinkId != ulong.MinValue)
                {
                    // The full link state is fetched for files, and for directories when the
                    // tresor permission is neither Member nor Admin. For directories under Member
                    // or Admin, the else branch sets HasLinkOverride instead.
                    if (!rpi.IsDirectory || (tresor.Permission != TresorMemberState.Types.Permission.Member && tresor.Permission != TresorMemberState.Types.Permission.Admin))
                    {
                        LiveLinkState llaRes = (await ZenlavoModelBase.TheCore.GetLiveLinkStateAsync(rpi.LiveLinkIdWrapper, tresorId)).Proto;
                        if (llaRes == null)
                        {
                            throw new Exception("GetLiveLinkStateAsync Result was null");
                        }
                        fileVm.LinkCreationDate = llaRes.CreationDate.ToDateTime();
                        fileVm.LinkCreatorEmail = llaRes.Creator.Email;
                        fileVm.LinkCreatorFirstName = llaRes.Creator.FirstName;
                        fileVm.LinkCreatorLastName = llaRes.Creator.LastName;
                        fileVm.LinkExpirationDate = llaRes.ExpirationDate.ToDateTime();
                        fileVm.LinkHasExpiration = llaRes.IsExpirationDateSet;
                        fileVm.LinkHasPassword = llaRes.IsPasswordProtected;
                        fileVm.LinkUrl = llaRes.Url;
                        // LinkIsExpired is true only for the Expired state. Every other state
                        // counts as not expired.
                        fileVm.LinkIsExpired = llaRes.State == LiveLinkState.Types.State.Expired;
                        fileVm.UpdateLinkInfo();
                    }
                    else
                    {
                        if (rpi.LiveLinkId != 0 && rpi.IsDirectory)
                        {
                            if (tresor.Permission == TresorMemberState.Types.Permission.Member || tresor.Permission == TresorMemberState.Types.Permission.Admin)
                            {
                                fileVm.HasLinkOverride = true;
                            }
                        }
                    }
                }
                else
                {
                    // No live link on the item, but the view model still holds a non-default
                    // LinkId, so UpdateLinkInfo is called without new link data.
                    if (fileVm.LinkId != default(Id))
                    {
                        fileVm.UpdateLinkInfo();
                    }
                }

                if (fileVm is FsFileViewModel)
                {
                    // Thumbnail loading for files is queued on the thumbnail worker rather than
                    // run here. loadDirContentToVm clears that queue when another directory is
                    // opened.
                    CloudBrowserVM.ThumbnailWorker.RequestDoJob(() =>
                    {
                        updateFileThumbnail(fileVm as FsFileViewModel);
                    });
                }
            }
            catch (Exception ex)
            {
                App.Current.Logger.LogError("Couldn't load file info", ex);
            }
        }

        /// <summary>
        /// Returns false when the model is inactive or fetching fails. It returns true when a
        /// thumbnail was loaded, when the item has none, or when a valid one is already loaded. The
        /// core call is blocked on with .Result, and the image is then set on the GUI thread.
        /// </summary>
        private bool updateFileThumbnail(FsFileViewModel fileVm)
        {
            if (!isActive) return false;
            byte[] thumbBy;
            if (fileVm.InnerItem.HasThumbnail != RelPathInfo.Types.ThumbnailPresence.No && !fileVm.HasLoadedValidThumbnail)
            {
                try
                {
                    GetThumbnailResult thumbnailRes = ZenlavoModelBase.TheCore.GetThumbnailAsync(tresorId, fileVm.RelPath, fileVm.IsTrashed).Result;
                    if (thumbnailRes.Error.IsError())
                    {
                        return false;
                    }
                    thumbBy = thumbnailRes.Result.Thumbnail_.ToByteArray();

                    RunOnGuiBlock(() =>
                    {
                        fileVm.BigFileImage = CommonUtils.GetImageFromByteArray(thumbBy, thumbnailRes.Result.Orientation, thumbnailRes.Result.OriginalWidth, thumbnailRes.Result.OriginalHeight);
                        fileVm.HasLoadedValidThumbnail = true;
                    });
                    return true;
                }
                catch (CoreException ce)
                {
                    try
                    {
                        // NotFound and PermissionDeniedDrm are expected for items without a
                        // reachable thumbnail, so they return false without logging. Every other
                        // core error is logged. The inner try keeps a failure while logging from
                        // leaving the method.
                        if (ce.Error.Code != Error.Types.ErrorCode.NotFound && ce.Error.Code != Error.Types.ErrorCode.PermissionDeniedDrm)
                        {
                            App.Current.Logger.LogError("Failed to get thumbnail!", ce);
                        }
                        return false;
                    }
                    catch
                    {
                        return false;
                    }
                }
                catch (Exception e)
                {
                    try
                    {
                        bool shouldLog = false;
                        // Blocking on .Result wraps core errors in an AggregateException. The
                        // inner CoreException's code is checked, and shouldLog records whether
                        // that first log call ran. The second call fires only when it did not, so
                        // each path through this handler logs exactly once.
                        if (e is AggregateException)
                        {
                            if (e.InnerException is CoreException)
                            {
                                CoreException ai = e.InnerException as CoreException;
                                if (ai.Error.Code != Error.Types.ErrorCode.NotFound && ai.Error.Code != Error.Types.ErrorCode.PermissionDeniedDrm)
                                {
                                    App.Current.Logger.LogError("Failed to get thumbnail!", e);
                                    shouldLog = true;
                                }
                            }
                        }

                        if (!shouldLog)
                        {
                            App.Current.Logger.LogError("Failed to get thumbnail!", e);
                        }
                        return false;
                    }
                    catch
                    {
                        return false;
                    }
                }
            }
            else if (fileVm.InnerItem.HasThumbnail == RelPathInfo.Types.ThumbnailPresence.No)
            {
                return true;
            }
            return true;
        }

        private async Task<bool> checkIfPathIsSyncedPath(FsEntryViewModel fsEntry)
        {
            return await checkIfPathIsSyncedPath(fsEntry.RelPath);
        }

        /// <summary>
        /// Returns false if the tresor is unknown or sync is neither on nor selective. It returns
        /// true when the sync folder does not exist, and errors from that check are ignored.
        /// Otherwise the core's selective-sync rules decide.
        /// </summary>
        private async Task<bool> checkIfPathIsSyncedPath(string relPath)
        {
            if (!CurrentUser.Tresors.ContainsKey(tresorId))
            {
                return false;
            }
            var thisTresor = CurrentUser.Tresors[tresorId];
            if (!thisTresor.SyncIsOn() && !thisTresor.SyncIsSelective)
            {
                return false;
            }
            try
            {
                if (!Directory.Exists(thisTresor.SyncPathNonUnc()))
                {
                    return true;
                }
            }
            catch
            {
                //ignored
            }

            try
            {
                SelectiveSyncRules rules = (await ZenlavoModelBase.TheCore.GetSelectiveSyncRulesAsync(tresorId)).Result;
                if (rules == null)
                {
                    return false;
                }

                // An exact rule match returns that rule's IsIncluded. Otherwise the deepest rule
                // whose path hosts relPath decides, and with no such rule the path counts as
                // included. Example: with A excluded and A\B included, A\B\c.txt matches both
                // hosts, and A\B is longer, so the result is true.
                string hostPath = null;
                bool hostCandidateIncluded = true;
                // Or do we have an explicit rule for it?
                foreach (var rule in rules.Rule)
                {
                    if (CommonUtils.RelPathEquals(rule.RelPath, relPath))
                    {
                        return rule.IsIncluded; // Yes, it is
                    }
                    if (CommonUtils.IsHostDirForRelPaths(rule.RelPath, relPath))
                    {
                        if (hostPath == null || rule.RelPath.Length > hostPath.Length)
                        {
                            hostPath = rule.RelPath;
                            hostCandidateIncluded = rule.IsIncluded;
                        }
                    }
                }

                return hostCandidateIncluded;
            }
            catch (Exception e)
            {
                // A null rule set or any failure returns false, so the caller treats the file as
                // cloud-only and does not open a local copy.
                App.Current.Logger.LogError("Failed to determine if file or dir is ignored by sync filter! Using cloud-only...", e);
                return false;
            }
        }

        private async Task loadDirContentToVm(FsDirectoryViewModel opening)
        {
            try
            {
                // Don't unwatch if refreshing
                string toUnwatch = actualBrowsingItem.RelPath;
                // Reopening the directory already shown sets toUnwatch to null. That keeps its
                // current watch in place while WatchDirectoryAsync is still called for it.
                if (CommonUtils.RelPathEquals(opening.RelPath, toUnwatch))
                {
                    toUnwatch = null;
                }

                // Stops before touching the view model if the model was deactivated. Past this
                // point, queued thumbnails and the current items are cleared and the loading flag
                // is set.
                if (!isActive)
                {
                    return;
                }

                CloudBrowserVM.ThumbnailWorker.Clear();
                CloudBrowserVM.IsContentLoading = true;
                CloudBrowserVM.ClearActuals();

                try
                {
                    string relPath = opening.RelPath;

                    // Unwatch previous dir, if any
                    if (watchedDirectory != null && toUnwatch != null)
                    {
                        // The old path and trash flag are copied into locals before
                        // watchedDirectory is replaced below, so the background task unwatches the
                        // previous watch. If no path was recorded, it falls back to toUnwatch.
                        string unwatchingPath = watchedDirectory.Item1 ?? toUnwatch;
                        bool unwatchingFlag = watchedDirectory.Item2;
                        Task.Run(() =>
                        {
                            // This must be fire and forget
                            try { ZenlavoModelBase.TheCore.UnwatchDirectoryAsync(tresorId, unwatchingPath, unwatchingFlag); } catch { }
                        });
                    }

                    // Save new watch
                    bool trashed = CloudBrowserVM.IsTrashView;
                    // The new watch is recorded before WatchDirectoryAsync is awaited. If that
                    // call throws, watchedDirectory already names the new path.
                    this.watchedDirectory = new Tuple<string, bool>(relPath, trashed);
                    this.watchFlag = true;
                    await ZenlavoModelBase.TheCore.WatchDirectoryAsync(tresorId, relPath, trashed);

                    // isActive is checked again after the await because the model can be
                    // deactivated while the watch request runs.
                    if (!this.isActive)
                    {
                        return;
                    }

                    if (!this.isActive)
                    {
                        return;
                    }

                    actualBrowsingItem = opening;

                    try
                    {
                        // The selected-content panel is switched only for non-root paths, where
                        // the root is empty, \ or /. Errors from the switch are ignored so the
                        // path still updates.
                        if (!string.IsNullOrEmpty(actualBrowsingItem.RelPath) && actualBrowsingItem.RelPath != @"\" && actualBrowsingItem.RelPath != "/")
                        {
                            contentSwitcher.ChangeSelected(new SelectedDirectory { DataContext = actualBrowsingItem });
                        }
                    }
                    catch
                    {
                    }
                    CloudBrowserVM.ActualPath = relPath;
                    return;
                }
                catch (CoreException ce)
                {
                    if (ce.Error.Code != Error.Types.ErrorCode.NotFound) //Because it can usually happen that the wanted directory has already disappeared meanwhile
                    {
                        App.Current.Logger.LogError("Failed to load cloud browser content!", ce);
                        CloudBrowserVM.IsContentLoadFailed = true;
                        CloudBrowserVM.IsContentLoading = false;
                    }
                    return;
                }
                catch (Exception e)
                {
                    App.Current.Logger.LogError("Failed to load cloud browser content!", e);
                    CloudBrowserVM.IsContentLoadFailed = true;
                    CloudBrowserVM.IsContentLoading = false;
                    return;
                }
            }
            catch (Exception eggz)
            {
                App.Current.Logger.LogError("Failed to load cloud browser content, my guess is thumbnail worker!", eggz);
                CloudBrowserVM.IsContentLoadFailed = true;
                CloudBrowserVM.IsContentLoading = false;
            }
        }

        /// <summary>
        /// Switches the watch on the current directory between trash view and normal view, and does
        /// nothing if no directory is watched. Item2 of watchedDirectory holds the trash flag.
        /// </summary>
        private async Task changeTrashViewMode()
        {
            if (watchedDirectory == null)
            {
                return;
            }
            if (watchedDirectory.Item2)
            {
                // Trashed we are on
                if (actualBrowsingItem.IsTrashed)
                {
                    await loadDirContentToVm(root);
                }
                else
                {
                    // The new mode is watched before the old one is unwatched, so the directory is
                    // not left without a watch between the two calls. The recorded tuple is
                    // updated only after both succeed.
                    await TheCore.WatchDirectoryAsync(tresorId, watchedDirectory.Item1, false);
                    await TheCore.UnwatchDirectoryAsync(tresorId, watchedDirectory.Item1, true);
                    watchedDirectory = new Tuple<string, bool>(watchedDirectory.Item1, false);
                }
            }
            else if (!watchedDirectory.Item2)
            {
                await TheCore.WatchDirectoryAsync(tresorId, watchedDirectory.Item1, true);
                await TheCore.UnwatchDirectoryAsync(tresorId, watchedDirectory.Item1, false);
                watchedDirectory = new Tuple<string, bool>(watchedDirectory.Item1, true);
            }
        }

        private async void uploadWithBrowse(bool isFolder)
        {
            if (CloudBrowserVM.IsRmsTresor)
            {
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_DRM_CloudBrowserUpload);
            }

            // The currently active window is passed to the file chooser. The folder chooser starts
            // in the Personal folder and returns one path. The file chooser starts at the default
            // tresor path and can return several.
            Window currentActiveWindow = App.Current.Windows.Cast<Window>().SingleOrDefault(x => x.IsActive);
            string[] chosenPaths = new string[] { };
            if (isFolder)
            {
                chosenPaths = new[]{ CommonUtils.ChooseFolderPath(Environment.GetFolderPath(Environment.SpecialFolder.Personal))};
            }
            else
            {
                chosenPaths = CommonUtils.ChooseFilePaths(ContextEnvironment.OriginalDefaultTresorPath, currentActiveWindow);
            }

            // A cancelled choice is null, an empty array, or a single empty path, and any of these
            // ends the method quietly.
            if (chosenPaths == null || chosenPaths.Length == 0 ||
                    (chosenPaths.Length == 1 && string.IsNullOrEmpty(chosenPaths[0])))
            {
                return; // no file was chosen
            }

            // Every chosen path must exist as a file or a directory. If even one is missing, an
            // error box is shown and nothing is uploaded.
            if (chosenPaths.Any(x => !Directory.Exists(x) && !File.Exists(x)))
            {
                await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.EncryptedLinkErrorMessage_EarlyCheck_Nonexistent, Resources.MessageBox_OK, MessageBoxIconTypes.Error, false, "");
                return;
            }

            await uploadTheDropped(chosenPaths, "");
        }

        #endregion
    }
}
