/*
 * Handles local files and folders dropped onto the cloud browser, and keeps the browser's listed
 * children in step with changes. UploadDroppedAsync copies the dropped paths into the local sync
 * folder when the current folder is synced. Otherwise it asks the core to upload them and awaits
 * the group result, reporting progress, toasts and error dialogs, and then closes cfW on the GUI
 * thread. DroppedFileMatcher compares one dropped path with an existing child and records the
 * outcome on the shared DropUploadContext. ChildrenUpdateContext applies changed entries to
 * existing view models and adds new ones while the parent path is still being browsed.
 */
#pragma warning disable 1591

namespace WinGuiV5.Model {
	internal partial class CloudBrowserModel : ZenlavoModelBase, WinGuiV5.ZenlavoModel.ICreatableModel, System.IDisposable, WinGuiV5.ViewModel.ISelectedContentHost
	{
		private sealed partial class DropUploadContext
		{
			internal async System.Threading.Tasks.Task UploadDroppedAsync()
			{
				// Each path in correctDropped becomes one item whose target name is the last
				// segment of that path, so a dropped folder keeps its own name at the destination.
				System.Collections.Generic.List<Garrimex.Asyncapi.Messages.Upload.Types.Item> items = System.Linq.Enumerable.ToList (System.Linq.Enumerable.Select (this.correctDropped, (string d) => new Garrimex.Asyncapi.Messages.Upload.Types.Item() {
					SourcePath = d, TargetName = WinGuiV5.Utilities.MyPath.GetFileName (d, true)
				}));
				// The local-copy route is taken only when sync is on, a sync path is set and
				// actRel itself is a synced path; in any other case the code falls through to a
				// core upload.
				bool copyToSyncPath = WinGuiV5.Utilities.ExtensionMethods.SyncIsOn (this.iao.tresor) && !string.IsNullOrEmpty (this.iao.tresor.SyncPath);
				if (copyToSyncPath) {
					copyToSyncPath = await this.iao.checkIfPathIsSyncedPath (this.actRel);
				}
				if (copyToSyncPath) {
					try {
						bool dirCpFail = false;
						bool hasFolder = false;
						foreach (Garrimex.Asyncapi.Messages.Upload.Types.Item item in items) {
							// Builds the target from the sync path, actRel and the target name, so
							// the item lands in the local mirror of the folder being browsed.
							string targetPath = WinGuiV5.Utilities.MyPath.Combine (true, new string[] {
								ExtensionMethods.SyncPathNonUnc (this.iao.tresor), this.actRel, item.TargetName
							});
							if (System.IO.Directory.Exists (item.SourcePath)) {
								hasFolder = true;
								// Failures reported through this callback are only flagged and
								// logged; they don't stop the loop, and one toast is shown for all
								// of them afterwards.
								WinGuiV5.Utilities.CommonUtils.CopyDirectory (item.SourcePath, targetPath, new System.Action<System.Exception> ((System.Exception ex) => {
									dirCpFail = true;
									App.Current.Logger.Log ("Failed to copy directory.", ex);
								}), false);
							} else {
								// File.Copy without overwrite throws if the target already exists,
								// which jumps to the catch below and leaves any remaining items
								// uncopied.
								System.IO.File.Copy (item.SourcePath, targetPath);
							}
						}
						if (dirCpFail) {
							this.iao.RunOnGui (new System.Action (() => {
								WinGuiV5.Utilities.ToastManager.Instance.ShowToastNotification (WinGuiV5.Properties.Resources.Toast_DirectoryCopyFailed, WinGuiV5.ViewModel.MessageBoxIconTypes.Error);
							}), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
						}
						bool isPaused = false;
						// Success or paused toasts appear only when no directory copy failed, and
						// their count is items.Count, the number of top-level dropped entries
						// rather than files inside folders.
						if (!dirCpFail) {
							// While global sync is paused the copied items are not uploaded yet,
							// so a warning toast is shown and isPaused triggers the follow-up
							// question.
							if (Zenlavo.AsyncCore.ManagedWrapper.CoreBase.GlobalState.PauseSync) {
								string p = WinGuiV5.Properties.Resources.Toast_FilesCopiedAsUploadButSyncPaused;
								if (hasFolder) {
									p = WinGuiV5.Properties.Resources.Toast_FilesAndFoldersCopiedAsUploadButSyncPaused;
								}
								WinGuiV5.Utilities.ToastManager.Instance.ShowToastNotification (SmartFormat.Smart.Format (p, items.Count), WinGuiV5.ViewModel.MessageBoxIconTypes.Warning);
								isPaused = true;
							} else {
								string r = WinGuiV5.Properties.Resources.Toast_FilesCopiedAsUpload;
								if (hasFolder) {
									r = WinGuiV5.Properties.Resources.Toast_FilesAndFoldersCopiedAsUpload;
								}
								WinGuiV5.Utilities.ToastManager.Instance.ShowToastNotification (SmartFormat.Smart.Format (r, items.Count), WinGuiV5.ViewModel.MessageBoxIconTypes.Success);
							}
						}
						// Closes cfW at idle priority and, if sync was paused, waits 250 ms before
						// asking whether to resume; a positive answer unpauses sync without
						// awaiting it.
						this.iao.RunOnGui (new System.Action (async () => {
							this.cfW.Close ();
							if (isPaused) {
								await System.Threading.Tasks.Task.Delay (250);
								if (await WinGuiV5.Utilities.MessageBoxShows.ShowSomeQuestionDialogAsync (WinGuiV5.Properties.Resources.MessageBox_SyncPaused, WinGuiV5.Properties.Resources.ResumeSyncButton, WinGuiV5.Properties.Resources.MessageBox_Skip, WinGuiV5.ViewModel.MessageBoxIconTypes.Warning, "You need to resume syncing to upload copied files.", false, false)) {
									Zenlavo.AsyncCore.ManagedWrapper.CoreBase.SetPauseSyncAsync (false, default(System.Threading.CancellationToken));
								}
							}
						}), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
					} catch (System.Exception s) {
						this.iao.RunOnGui (new System.Action (async () => {
							this.cfW.Close ();
							await System.Threading.Tasks.Task.Delay (250);
							WinGuiV5.Utilities.MessageBoxShows.ShowUnknownErrorDialog (WinGuiV5.Properties.Resources.CloudBrowser_FailedToCopyFiles, WinGuiV5.Properties.Resources.MessageBox_OK, WinGuiV5.ViewModel.MessageBoxIconTypes.Error, false, "");
						}), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
						App.Current.Logger.LogError ("Failed to copy files to their sync location!", s);
					}
					// Returning here keeps the local-copy route from also issuing a core upload.
					return;
				}
				try {
					// The core upload uses chosenDirMode and chosenMode, and the returned group id
					// is kept in uploadId.
					Garrimex.Asyncapi.Messages.UploadResult uploadResult = await ((Zenlavo.AsyncCore.ManagedWrapper.CoreBase)ZenlavoModelBase.TheCore).UploadAsync (this.iao.tresorId, this.actRel, items, this.chosenDirMode, this.chosenMode, false, default(System.Threading.CancellationToken));
					this.uploadId = uploadResult.Result.GroupIdWrapper;
					// Awaits the group's outcome while the callback forwards each transfer's
					// progress to cfVm, keyed by its relative path.
					System.Tuple<Garrimex.Asyncapi.Messages.TransferGroupState, System.Collections.Generic.List<Garrimex.Asyncapi.Messages.TransferState>> transferResult = await this.iao.WaitTransferResult (this.iao.tresorId, uploadResult.Result.GroupIdWrapper, new System.Action<Zenlavo.AsyncCore.ManagedWrapper.ProtoWrapper<Garrimex.Asyncapi.Messages.TransferState>> ((Zenlavo.AsyncCore.ManagedWrapper.ProtoWrapper<Garrimex.Asyncapi.Messages.TransferState> transferState) => {
						this.cfVm.UpdateProgress (transferState.Proto.RelPath, transferState.Proto.Progress);
					}), null);
					Garrimex.Asyncapi.Messages.TransferGroupState groupState = transferResult.Item1;
					System.Collections.Generic.List<Garrimex.Asyncapi.Messages.TransferState> failedTransfers = transferResult.Item2;
					// The group counts as error-free when it carries no error object, or when
					// IsError rejects the one it has.
					bool noGroupError = (object)groupState.Error == null || !ExtensionMethods.IsError (groupState.Error);
					if (noGroupError && (failedTransfers == null || failedTransfers.Count == 0)) {
						if (items.Count > 0) {
							string message;
							string firstName = System.Linq.Enumerable.First (items).TargetName;
							// Counts are taken from local disk after the upload, so a path that no
							// longer exists counts as neither. Example: two files and one folder
							// give 2 and 1, which selects the mixed message, while a single file
							// named a.txt selects the one-file message with firstName a.txt.
							int fileCount = System.Linq.Enumerable.Count (items, (Garrimex.Asyncapi.Messages.Upload.Types.Item x) => System.IO.File.Exists (x.SourcePath));
							int folderCount = System.Linq.Enumerable.Count (items, (Garrimex.Asyncapi.Messages.Upload.Types.Item x) => System.IO.Directory.Exists (x.SourcePath));
							if (fileCount > 0 && folderCount == 0) {
								message = fileCount <= 1 ? SmartFormat.Smart.Format (WinGuiV5.Properties.Resources.Toast_FileUploaded, firstName) : SmartFormat.Smart.Format (WinGuiV5.Properties.Resources.Toast_FilesUploaded, fileCount);
							} else if (fileCount == 0 && folderCount > 0) {
								message = folderCount <= 1 ? SmartFormat.Smart.Format (WinGuiV5.Properties.Resources.Toast_FolderUploaded, firstName) : SmartFormat.Smart.Format (WinGuiV5.Properties.Resources.Toast_FoldersUploaded, folderCount);
							} else {
								message = SmartFormat.Smart.Format (WinGuiV5.Properties.Resources.Toast_FilesAndFoldersUploaded, fileCount, folderCount);
							}
							WinGuiV5.Utilities.ToastManager.Instance.ShowToastNotification (message, WinGuiV5.ViewModel.MessageBoxIconTypes.Success);
						}
					} else if (groupState.UploadQuery.TargetDirPath == this.iao.CloudBrowserVM.ActualPath && ExtensionMethods.IsError (groupState.Error)) {
						this.iao.RunOnGui (new System.Action (async () => {
							await System.Threading.Tasks.Task.Delay (200);
							if (groupState.Error.Code == Garrimex.Asyncapi.Messages.Error.Types.ErrorCode.FileTooBig) {
								// The file-size dialog includes the user's maximum upload file
								// size, formatted in MB.
								await WinGuiV5.Utilities.MessageBoxShows.ShowUnknownErrorDialogAsync (WinGuiV5.Properties.Resources.FilesInError_FileSize, WinGuiV5.Properties.Resources.MessageBox_OK, WinGuiV5.ViewModel.MessageBoxIconTypes.Error, false, SmartFormat.Smart.Format (WinGuiV5.Properties.Resources.FilesInError_FileSizeDesc1, WinGuiV5.Utilities.CommonUtils.FormatBytes (this.iao.CurrentUser.UserspaceState.MaximumUploadFileSize, "MB", false)));
							} else if (groupState.Error.Code == Garrimex.Asyncapi.Messages.Error.Types.ErrorCode.QuotaExceeded) {
								await WinGuiV5.Utilities.MessageBoxShows.ShowUnknownErrorDialogAsync (WinGuiV5.Properties.Resources.FilesInError_Storage, WinGuiV5.Properties.Resources.MessageBox_OK, WinGuiV5.ViewModel.MessageBoxIconTypes.Error, false, WinGuiV5.Properties.Resources.FilesInError_StorageDesc);
							} else if (groupState.Error.Code == Garrimex.Asyncapi.Messages.Error.Types.ErrorCode.TooManyFiles) {
								WinGuiV5.Utilities.MessageBoxShows.ShowUnknownErrorDialog (WinGuiV5.Properties.Resources.CloudBrowser_TooManyFilesError, WinGuiV5.Properties.Resources.MessageBox_OK, WinGuiV5.ViewModel.MessageBoxIconTypes.Error, false, "");
							} else {
								WinGuiV5.Utilities.MessageBoxShows.ShowUnknownErrorDialog (WinGuiV5.Properties.Resources.EncryptedLinkErrorMessage_UploadFailed, WinGuiV5.Properties.Resources.MessageBox_OK, WinGuiV5.ViewModel.MessageBoxIconTypes.Error, false, "");
								// Only the unrecognised error code is also logged.
								App.Current.Logger.LogError ("Error happened while uploading file.", groupState.Error);
							}
						}), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
					}
					// cfW is closed after either result branch, including when nothing was shown.
					this.iao.RunOnGui (new System.Action (() => {
						this.cfW.Close ();
					}), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
				} catch (System.Exception ex) {
					// On any exception the window is still closed before the error is logged.
					this.iao.RunOnGui (new System.Action (() => {
						this.cfW.Close ();
					}), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
					await App.Current.Logger.LogError ("Upload error!", ex);
				}
			}
		}

		/// <summary>
		/// Pairs one dropped full path with the shared DropUploadContext, so that matchers can
		/// update its counters and lists.
		/// </summary>
		private sealed class DroppedFileContext
		{
			public string droppedFileFullPath;

			public CloudBrowserModel.DropUploadContext dropContext;
		}

		private sealed class DroppedFileMatcher
		{
			public bool isFile;

			public bool isDirectory;

			public CloudBrowserModel.DroppedFileContext droppedFile;

			/// <summary>
			/// Returns true only when a child has the same name as the dropped item, compared
			/// case-insensitively, and the same kind; that path then joins
			/// correctDroppedListWithOverwrite. A file over a same-named folder increments
			/// fileMatchesDirs, and a folder over a file increments dirMatchesFile, both returning
			/// false. If neither flag is set, any name match counts as the same kind. Example:
			/// dropping Report.PDF onto existing file report.pdf returns true.
			/// </summary>
			internal bool MatchesExistingChild(Garrimex.Asyncapi.Messages.DirectoryChild x)
			{
				if (string.Equals (x.Name, WinGuiV5.Utilities.MyPath.GetFileName (this.droppedFile.droppedFileFullPath, true), System.StringComparison.InvariantCultureIgnoreCase)) {
					if (this.isFile && x.IsDirectory) {
						this.droppedFile.dropContext.fileMatchesDirs++;
					} else if (this.isDirectory && !x.IsDirectory) {
						this.droppedFile.dropContext.dirMatchesFile++;
					} else {
						this.droppedFile.dropContext.correctDroppedListWithOverwrite.Add (this.droppedFile.droppedFileFullPath);
						return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Holds one refresh of a folder's children: toUpdate pairs shown view models with their
		/// new info, and toAdd holds entries not yet shown.
		/// </summary>
		private sealed class ChildrenUpdateContext
		{
			public System.Collections.Generic.List<System.Tuple<WinGuiV5.ViewModel.FsEntryViewModel, Garrimex.Asyncapi.Messages.RelPathInfo>> toUpdate;

			public CloudBrowserModel model;

			public bool shouldSetLoadingToFalse;

			public string parentRelPath;

			public System.Collections.Generic.List<Garrimex.Asyncapi.Messages.RelPathInfo> toAdd;

			/// <summary>
			/// For each pair, a newly appeared link (no link before, non-zero LiveLinkId) runs
			/// item.iej on the thread pool before the update, while a removed link sets
			/// shouldUpdateLinkInfo. Item info is reloaded only when the item is the selected one,
			/// and its link info is refreshed afterwards.
			/// </summary>
			internal async void UpdateChangedItems()
			{
				foreach (System.Tuple<WinGuiV5.ViewModel.FsEntryViewModel, Garrimex.Asyncapi.Messages.RelPathInfo> pair in this.toUpdate) {
					CloudBrowserModel.aay item = new CloudBrowserModel.aay ();
					item.iei = this;
					item.fsEntryViewModel = pair.Item1;
					item.changedItem = pair.Item2;
					item.shouldUpdateLinkInfo = false;
					if (!item.fsEntryViewModel.HasLink && item.changedItem.LiveLinkId != 0ul) {
						await System.Threading.Tasks.Task.Run (new System.Func<System.Threading.Tasks.Task> (item.iej));
					} else if (item.fsEntryViewModel.HasLink && item.changedItem.LiveLinkId == 0ul) {
						item.shouldUpdateLinkInfo = true;
					}
					item.fsEntryViewModel.UpdateInnerItem (item.changedItem);
					if (item.shouldUpdateLinkInfo) {
						WinGuiV5.ViewModel.CloudBrowserViewModel browserVm = this.model.CloudBrowserVM;
						if (browserVm != null && browserVm.MySelectedItem?.Equals (item.fsEntryViewModel) == true) {
							await this.model.loadItemInfo (item.fsEntryViewModel);
						}
						item.fsEntryViewModel.UpdateLinkInfo ();
					}
					WinGuiV5.ViewModel.FsFileViewModel fileVm = item.fsEntryViewModel as WinGuiV5.ViewModel.FsFileViewModel;
					// A thumbnail is requested only for a visible file view model that lacks a
					// valid thumbnail and whose new info reports a non-default thumbnail presence;
					// errors from RequestDoJob are swallowed so the loop continues.
					if (fileVm != null && !fileVm.HasLoadedValidThumbnail && item.changedItem.HasThumbnail != default(Garrimex.Asyncapi.Messages.RelPathInfo.Types.ThumbnailPresence) && this.model.CloudBrowserVM.IsItemVisible.Invoke (item.fsEntryViewModel)) {
						try {
							this.model.CloudBrowserVM.ThumbnailWorker.RequestDoJob (new System.Action (item.iek));
						} catch (System.Exception) {
						}
					}
				}
				// The loading flag is cleared only after every pair has been processed.
				if (this.shouldSetLoadingToFalse) {
					this.model.CloudBrowserVM.IsContentLoading = false;
				}
			}

			internal void AddNewItems()
			{
				// If browsing has moved to another folder since the change arrived, the new
				// entries are discarded because they belong to that other folder.
				if (!WinGuiV5.Utilities.CommonUtils.RelPathEquals (this.parentRelPath, this.model.actualBrowsingItem.RelPath, false)) {
					return;
				}
				System.Collections.Generic.List<WinGuiV5.ViewModel.FsEntryViewModel> a = this.model.convertDirectoryChildrenToViewModel (this.toAdd, this.parentRelPath, false);
				// Converted entries are merged into the shown list through UpdateActuals, with
				// null as the second argument.
				this.model.CloudBrowserVM.UpdateActuals (a, null);
				if (this.shouldSetLoadingToFalse) {
					this.model.CloudBrowserVM.IsContentLoading = false;
				}
			}
		}
	}
}
#pragma warning restore 1591
