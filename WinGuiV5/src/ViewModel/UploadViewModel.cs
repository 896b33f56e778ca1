/*
 * Drives an upload dialog: it sends local paths to a tresor through the core service, tracks
 * progress, and resolves name conflicts with the user before retrying. OnNavigatedToAsync stores
 * the navigation parameters and computes size and the file/folder mix on a worker thread. It then
 * either starts a fresh upload in StartWorkAsync or goes straight to conflict handling. When the
 * destination lies inside a synced local folder, the items are copied there instead of uploaded.
 * Conflicts pause the flow on UserResponseEvent until the view sets ChosenConflictResult and calls
 * UserResponseSignaled; HandleConflictsAsync then maps that choice to collision flags, and
 * UploadItemsAsync re-uploads only the conflicting paths.
 */
using GalaSoft.MvvmLight.Ioc;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Utilities.CollectionExtensions;
using static Communication.LogLine;
using static Zenlavo.AsyncApi.Messages.Move.Types;
using static Zenlavo.AsyncCore.ManagedWrapper.Core;
using static WinGuiV5.Utilities.CommonUtils;
using static WinGuiV5.Utilities.ExtensionMethods;
using static Zenlavo.AsyncApi.Messages.Error.Types;
using static Zenlavo.AsyncCore.ManagedWrapper.CoreException;

namespace WinGuiV5.ViewModel
{
	public class UploadViewModel : ViewModelBase
	{
		#region Class members

		private readonly ICoreService _coreService;
		private readonly ITransferService _transferService;
		private readonly IUserSpecificObjectsService _userSpecificObjectsService;
		private readonly IDialogService _dialogService;
		private readonly IAbTestService _abTestService;
		private readonly ITresorService _tresorService;

		/// <summary>
		/// Set from the initial path count; together with Progresses.Count it decides between the
		/// singular and plural texts in ModalHeader.
		/// </summary>
		private bool isMoreItems;
		/// <summary>
		/// Set by CancelProgressCommand before the transfer group is removed, so StartWorkAsync
		/// stops once the upload wait returns instead of reporting errors for the cancelled group.
		/// </summary>
		private bool isInterrupted;
		/// <summary>
		/// Set when the dialog is sent to the background; StartWorkAsync then passes file-exists
		/// conflicts to requestReopen instead of handling them in this dialog.
		/// </summary>
		private bool isClosed;

		private TresorId tresorId;
		/// <summary>
		/// Looked up from tresorId in the user-specific cache during navigation; ModalHeader and
		/// the sync-folder branch read its special type, name and sync settings.
		/// </summary>
		private TresorState tresor;
		private bool isConflictMode;
		private List<string> fullPaths;
		private string targetRelPath;
		/// <summary>
		/// Transfer group id returned by the core for the latest UploadAsync call; it is used to
		/// cancel that group and to dismiss its error notification after conflict handling.
		/// </summary>
		private Id uploadId;
		/// <summary>
		/// Starts at 1 so headers show at least one item before navigation sets the real count.
		/// </summary>
		private int initialItemCount = 1;

		private IList<ErrorModel> uploadErrors = new List<ErrorModel>();
		/// <summary>
		/// StartWorkAsync clears this list and adds lock errors to it; adding entries raises no
		/// property change, only replacing the list does.
		/// </summary>
		public IList<ErrorModel> UploadErrors
		{
			get => uploadErrors;
			private set
			{
				if (Equals(uploadErrors, value)) return;

				uploadErrors = value;

				NotifyPropertyChanged();
			}
		}

		/// <summary>
		/// Taken from the navigation parameters and invoked with the conflict info when conflicts
		/// arrive after the dialog went to the background.
		/// </summary>
		private Func<UploadConflictInfo, Task> requestReopen;

		public class UploadConflictInfo
		{
			public Tuple<TransferGroupState, List<TransferState>> Conflicts { get; set; }
		}

		public string Header
		{
			// When neither IsOnlyFiles nor IsOnlyFolders is set, as for mixed or empty selections,
			// the combined text is used; the count is the number of conflicting entries.
			get
			{
				if (IsOnlyFiles)
				{
					return Properties.Resources.UploadConflict_Header_Files.FormatSmart(ConflictingFiles.Count);
				}
				else if (IsOnlyFolders)
				{
					return Properties.Resources.UploadConflict_Header_Folders.FormatSmart(ConflictingFiles.Count);
				}
				else
				{
					return Properties.Resources.UploadConflict_Header_FilesAndFolders.FormatSmart(ConflictingFiles.Count);
				}
			}
		}
		public string HelpTooltipText
		{
			get
			{
				if (IsOnlyFolders)
				{
					return Properties.Resources.UploadConflict_Info_OnlyFolders;
				}
				else if (IsOnlyFiles)
				{
					return Properties.Resources.UploadConflict_Info_OnlyFiles;
				}
				else
				{
					return Properties.Resources.UploadConflict_Info_FilesAndFolders;
				}
			}
		}

		private bool isUploadMode = true;
		public string ModalHeader
		{
			// Empty while the conflict view is shown. The count is the larger of the initial path
			// count and the progress entry count, e.g. 3 paths with 5 progress entries shows 5;
			// the singular text is chosen only when isMoreItems is false and at most one entry
			// exists.
			get
			{
				if (!IsUploadMode) return "";
				if (this.tresorId == this._tresorService.GetRootTresorId())
				{
					return Properties.Resources.Upload_Header_SimpleViewRoot.FormatSmart(Math.Max(initialItemCount, Progresses.Count));
				}
				else if (this.tresor.SpecialTresorType == TresorState.Types.SpecialTresorType.Temporaryuploads)
				{
					if (isMoreItems || Progresses.Count > 1)
					{
						return Properties.Resources.Upload_Header_MultipleItemsToTemporaryUploads.FormatSmart(Math.Max(initialItemCount, Progresses.Count));
					}
					else
					{
						return Properties.Resources.Upload_Header_OneItemToTemporaryUploads.FormatSmart(ItemNameIfOnlyOneItem ?? "");
					}
				}
				else
				{
					if (isMoreItems || Progresses.Count > 1)
					{
						return Properties.Resources.Upload_Header_MultipleItemsToFolder.FormatSmart(Math.Max(initialItemCount, Progresses.Count), DestinationTresorName ?? "");
					}
					else
					{
						return Properties.Resources.Upload_Header_OneItemToFolder.FormatSmart(ItemNameIfOnlyOneItem ?? "", DestinationTresorName ?? "");
					}
				}
			}
		}
		public bool IsUploadMode
		{
			get => isUploadMode;
			// ModalHeader is raised too because the header is empty outside upload mode.
			set
			{
				if (isUploadMode == value) return;
				isUploadMode = value;

				NotifyPropertyChanged(nameof(ModalHeader));
				NotifyPropertyChanged();
			}
		}
		private ObservableCollection<ConflictingFileViewModel> conflictingFiles = new ObservableCollection<ConflictingFileViewModel>();
		public ObservableCollection<ConflictingFileViewModel> ConflictingFiles
		{
			get => conflictingFiles;
			set
			{
				if (Equals(conflictingFiles, value)) return;

				conflictingFiles = value;

				// Replacing the collection changes the count and first entry that Header and
				// SingleFileText read.
				NotifyPropertyChanged(nameof(Header));
				NotifyPropertyChanged(nameof(SingleFileText));

				NotifyPropertyChanged();
			}
		}
		private int uploadProgress;
		public int UploadProgress
		{
			get => uploadProgress;
			set
			{
				if (this.uploadProgress == value) return;

				this.uploadProgress = value;
				NotifyPropertyChanged(nameof(UploadText));

				NotifyPropertyChanged();
			}
		}
		private ulong uploadedItems;
		public ulong UploadedItems
		{
			get => uploadedItems;
			private set
			{
				if (this.uploadedItems == value) return;

				uploadedItems = value;
				NotifyPropertyChanged();
			}
		}

		private ulong totalSizeInBytes;
		public ulong TotalSizeInBytes
		{
			get => totalSizeInBytes;
			set
			{
				if (this.totalSizeInBytes == value) return;

				this.totalSizeInBytes = value;
				NotifyPropertyChanged(nameof(UploadText));

				NotifyPropertyChanged();
			}
		}

		private string specialText;
		public string SpecialText
		{
			get => specialText;
			set
			{
				if (string.Equals(specialText, value, StringComparison.Ordinal)) return;

				specialText = value;
				NotifyPropertyChanged(nameof(HasSpecialText));

				NotifyPropertyChanged();
			}
		}
		public bool HasSpecialText => !String.IsNullOrEmpty(SpecialText);

		private string destinationTresorName;
		public string DestinationTresorName
		{
			get => destinationTresorName;
			set
			{
				if (string.Equals(destinationTresorName, value, StringComparison.Ordinal)) return;
				destinationTresorName = value;
				NotifyPropertyChanged(nameof(ModalHeader));

				NotifyPropertyChanged();
			}
		}

		private string itemNamesIfOnlyOneItem;
		public string ItemNameIfOnlyOneItem
		{
			get => itemNamesIfOnlyOneItem;
			set
			{
				if (string.Equals(itemNamesIfOnlyOneItem, value, StringComparison.Ordinal)) return;
				itemNamesIfOnlyOneItem = value;
				NotifyPropertyChanged(nameof(ModalHeader));

				NotifyPropertyChanged();
			}
		}

		private bool _isOnlyFiles;
		public bool IsOnlyFiles
		{
			get => _isOnlyFiles;
			set
			{
				if (_isOnlyFiles == value) return;
				_isOnlyFiles = value;

				NotifyPropertyChanged(nameof(Header));
				NotifyPropertyChanged(nameof(HelpTooltipText));
				NotifyPropertyChanged(nameof(IsSingleFileMode));

				NotifyPropertyChanged();
			}
		}

		private bool _isOnlyFolders;
		public bool IsOnlyFolders
		{
			get => _isOnlyFolders;
			set
			{
				if (_isOnlyFolders == value) return;
				_isOnlyFolders = value;

				NotifyPropertyChanged(nameof(Header));
				NotifyPropertyChanged(nameof(HelpTooltipText));

				NotifyPropertyChanged();
			}
		}

		private bool _isMixed;
		public bool IsMixed
		{
			get => _isMixed;
			set
			{
				if (_isMixed == value) return;
				_isMixed = value;

				NotifyPropertyChanged();
			}
		}


		private ConflictResult _chosenConflictResult;
		public ConflictResult ChosenConflictResult
		{
			get => _chosenConflictResult;
			set
			{
				if (_chosenConflictResult == value) return;

				_chosenConflictResult = value;

				NotifyPropertyChanged();
			}
		}

		private bool _isForAll = false;
		public bool IsForAll
		{
			get => _isForAll;
			set
			{
				if (_isForAll == value) return;
				_isForAll = value;

				NotifyPropertyChanged();
			}
		}
		private ICommand _sendToBackgroundCommand;
		public ICommand SendToBackgroundCommand
		{
			get => _sendToBackgroundCommand;
			set
			{
				if (Equals(_sendToBackgroundCommand, value)) return;
				_sendToBackgroundCommand = value;

				NotifyPropertyChanged();
			}
		}
		private ICommand _cancelProgressCommand;
		public ICommand CancelProgressCommand
		{
			get => _cancelProgressCommand;
			set
			{
				if (Equals(_cancelProgressCommand, value)) return;
				_cancelProgressCommand = value;

				NotifyPropertyChanged();
			}
		}

		/// <summary>
		/// Progresses.Count is not observed, so bindings learn of changes only through the
		/// IsOnlyFiles setter and the collection handler added by the parameterless constructor.
		/// </summary>
		public bool IsSingleFileMode => IsOnlyFiles && Progresses.Count == 1;

		public string SingleFileText
		{
			get
			{
				// Names the first conflicting entry's target; with no conflicts the generic files
				// explanation is shown.
				if (ConflictingFiles?.Count > 0)
				{
					return Properties.Resources.UploadConflict_SingleFileExplanation.FormatSmart(ConflictingFiles.First().NameTarget);
				}
				else
				{
					return Properties.Resources.UploadConflict_Info_OnlyFiles;
				}
			}
		}

		public string UploadText
		{
			get => Properties.Resources.LL_UploadProgress.FormatSmart(UploadProgress, CommonUtils.FormatBytes(TotalSizeInBytes, "KB", true));
		}

		/// <summary>
		/// Maps each transfer item's RelPath to its progress fraction, which UpdateProgress
		/// averages into UploadProgress; ResetProgress replaces the dictionary rather than clearing
		/// it.
		/// </summary>
		public Dictionary<string, double> Progresses = new Dictionary<string, double>();
		/// <summary>
		/// Starts at zero with a maximum of one, so HandleConflictsAsync blocks until
		/// UserResponseSignaled releases it once.
		/// </summary>
		public SemaphoreSlim UserResponseEvent = new SemaphoreSlim(0, 1);

		private bool _modalDialogFirstResult = false;
		public bool ModalDialogFirstResult
		{
			get => _modalDialogFirstResult;
			set
			{
				if (_modalDialogFirstResult == value) return;
				_modalDialogFirstResult = value;

				NotifyPropertyChanged();
			}
		}

		#endregion

		#region Constructor
		/// <summary>
		/// Only wires header refreshes to ConflictingFiles and marks the selection as mixed; none
		/// of the service fields are assigned here.
		/// </summary>
		public UploadViewModel()
		{
			ConflictingFiles.CollectionChanged += (sender, args) =>
			{
				this.NotifyPropertyChanged(() => this.Header);
				this.NotifyPropertyChanged(() => this.IsSingleFileMode);
			};
			IsMixed = true;
		}

		/// <summary>
		/// Constructor chosen by SimpleIoc; it stores the injected services but attaches no
		/// collection handlers, which OnNavigatedToAsync does.
		/// </summary>
		[PreferredConstructor]
		public UploadViewModel(ICoreService coreService, ITransferService transferService,
			IUserSpecificObjectsService userSpecificObjectsService, IDialogService dialogService,
			IAbTestService abTestService, ITresorService tresorService)
		{
			this._coreService = coreService;
			this._transferService = transferService;
			this._userSpecificObjectsService = userSpecificObjectsService;
			this._dialogService = dialogService;
			this._abTestService = abTestService;
			this._tresorService = tresorService;
		}
		#endregion

		public override async Task OnNavigatedToAsync(object parameter)
		{
			var trueParams = parameter as UploadModelInputParameters;
			if (trueParams == null)
				throw new ArgumentException("Wrong input parameters.", nameof(parameter));

			tresorId = trueParams.TresorId;
			tresor = _userSpecificObjectsService.UserSpecificObjects.Tresors[tresorId];
			// A single path yields its name with trailing separators stripped, so a folder path
			// ending in a separator still gives the folder name; several paths yield their count
			// as text, and a null list yields an empty string.
			var fileOrItemsString = trueParams.FullPaths?.Count == 1 ? trueParams.FullPaths.First().GetFileName(stripTrailingSeparators: true) : trueParams.FullPaths?.Count.ToString() ?? "";
			// A null path list counts as one item.
			int itemCount = trueParams.FullPaths?.Count ?? 1;
			isMoreItems = itemCount > 1;
			initialItemCount = itemCount;
			ItemNameIfOnlyOneItem = fileOrItemsString;
			DestinationTresorName = tresor.Name;
			ConflictingFiles.CollectionChanged += ConflictingFiles_CollectionChanged;
			InitCommands();
			this.isConflictMode = trueParams.IsConflictMode;
			this.requestReopen = trueParams.RequestHandleConflicts;
			this.fullPaths = trueParams.FullPaths;
			this.targetRelPath = trueParams.TargetRelPath;
			// Conflict mode measures only the conflicting sources and then resolves the conflict
			// and closes the dialog; otherwise the whole selection is measured and uploaded. Both
			// branches read fullPaths, so it must be stored before this point.
			if (isConflictMode)
			{
				await LoadSizeAsync(FilterToConflicts(trueParams.Conflict.Conflicts.Item2));
				await HandleConflictOnlyAsync(trueParams.Conflict);
			}
			else
			{
				IsUploadMode = true;
				await LoadSizeAsync();
				await StartWorkAsync();
			}
		}

		public void UpdateProgress(ProtoWrapper<TransferGroupState> groupState)
		{
			// A null state or proto resets the count to zero.
			this.UploadedItems = groupState?.Proto?.SuccessfulItems ?? 0;
		}

		public void UpdateProgress(ProtoWrapper<TransferState> itemState)
		{
			// Error?.IsError() is null when there is no error object; negating null stays null and
			// ?? turns it into true, so items without an error or with a non-error status update
			// progress, while failed items are ignored.
			if (!itemState.Proto.Error?.IsError() ?? true)
			{
				this.UpdateProgress(itemState.Proto.RelPath, itemState.Proto.Progress);
			}
		}

		public void ResetProgress()
		{
			this.Progresses = new Dictionary<string, double>();
			this.UploadProgress = 0;
		}

		private void UpdateProgress(string fileName, double progress)
		{
			// The entry was just added, so the count below is at least one and the division is
			// safe.
			this.Progresses[fileName] = progress;

			var sum = Progresses.Values.Sum();
			var percent = (int)UploadProgress;
			// Averages all fractions into a percentage, e.g. 0.5 and 1.0 give 75. When the average
			// falls below the shown value, (int)(percent + 0.1) equals percent and values above 99
			// return early, so the bar keeps its value instead of moving backward.
			var calculatedPercent = ((double)sum / Progresses.Count) * 100;
			if (calculatedPercent < percent)
			{
				var increasedPercent = (int)(percent + 0.1);
				if (increasedPercent > 99)
				{
					return;
				}
				this.UploadProgress = increasedPercent;
				return;
			}
			this.UploadProgress = (int)calculatedPercent;
		}

		void ConflictingFiles_CollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
		{
			this.NotifyPropertyChanged(() => this.Header);
		}

		public void UserResponseSignaled()
		{
			// Releasing a SemaphoreSlim already at its maximum of one throws
			// SemaphoreFullException, so repeated signals before the wait collapse into one.
			if (this.UserResponseEvent.CurrentCount < 1)
			{
				this.UserResponseEvent.Release();
			}

		}

		public void InitiateConflict(IEnumerable<TransferState> errorItems, string tresorName)
		{
			// Entries are appended with each item's final target path, directory flag and the
			// tresor name; leaving upload mode afterwards switches the view to the conflict list
			// and empties ModalHeader.
			foreach (var item in errorItems)
			{
				ConflictingFiles.Add(new ConflictingFileViewModel(item.FinalRelPath, item.IsDirectory, tresorName));
			}
			IsUploadMode = false;
		}

		private void InitCommands()
		{
			this.CancelProgressCommand = new AsyncDelegateCommand(async sender =>
			{
				// Acts only in upload mode and after UploadAsync has returned a group id.
				if (!IsUploadMode) return;
				if (!uploadId.HasValue || uploadId == default) return;

				try
				{
					// The flag is set before removal so the pending StartWorkAsync returns quietly
					// when the wait ends.
					isInterrupted = true;
					await _coreService.Core.RemoveTransferGroupAsync(uploadId, tresorId);
					// The cancel toast differs depending on whether any item had already
					// completed.
					var message = UploadedItems > 0 ? Properties.Resources.Toast_UploadCancelled : Properties.Resources.Toast_UploadCancelled_ZeroDone;
					ToastManager.Instance.ShowToastNotification(message, MessageBoxIconTypes.Warning);
				}
				catch (CoreException ce)
				{
					await App.Current.Logger.LogErrorAsync("Failed to interrupt upload because of core exception.", ce);
				}
				catch (Exception ex)
				{
					await App.Current.Logger.LogErrorAsync("Failed to interrupt upload!", ex);
					ToastManager.Instance.ShowToastNotification(Resources.Toast_UploadFailedGeneric, MessageBoxIconTypes.Error);
				}
				finally
				{
					// The dialog closes with false whether or not removal succeeded; core
					// exceptions are only logged, while other exceptions also show a failure
					// toast.
					this._dialogService.CloseLastDialog(false);
				}
			});

			this.SendToBackgroundCommand = new DelegateCommand(a =>
			{
				// Marks the dialog as closed so later conflicts go through requestReopen.
				isClosed = true;
				_dialogService.CloseLastDialog(true);
				return;
			});
		}

		/// <summary>
		/// Runs on a worker thread, so these setters raise change notifications off the UI thread.
		/// It measures the given conflict subset, or all selected paths when none is given. A path
		/// counts as a file or a folder only if it exists as one, so a selection where nothing
		/// exists leaves all three flags false. An exception from the size calculation sets the
		/// size to zero and skips the flag update.
		/// </summary>
		private async Task LoadSizeAsync(List<string> toConflicts = null)
		{
			await Task.Run(() =>
			{
				try
				{
					var specificError = toConflicts ?? fullPaths;
					var bytes = ContextEnvironment.GetSizeOfFilesAndDirs(specificError);
					TotalSizeInBytes = bytes;

					var filesCount = 0;
					var foldersCount = 0;
					foreach (var path in specificError)
					{
						var isFile = File.Exists(path);
						var isDirectory = Directory.Exists(path);
						if (isFile) filesCount++;
						if (isDirectory) foldersCount++;
					}

					IsMixed = filesCount > 0 && foldersCount > 0;
					IsOnlyFiles = filesCount > 0 && foldersCount == 0;
					IsOnlyFolders = filesCount == 0 && foldersCount > 0;
				}
				catch
				{
					TotalSizeInBytes = 0;
				}
			});
		}

		private async Task StartWorkAsync()
		{
			//reset error before start
			UploadErrors.Clear();

			// Unlike LoadSizeAsync, anything that is not an existing directory counts as a file
			// here; these counts only feed the success toast.
			var filesCount = 0;
			var foldersCount = 0;
			for (int i = 0; i < fullPaths.Count; i++)
			{
				if (Directory.Exists(fullPaths[i]))
					foldersCount++;
				else
					filesCount++;
			}

			try
			{
				if (!isConflictMode)
				{
					//If isConflictMode is false and this is a local upload (we are in synced folder) then we have to
					//copy files manually
					var syncIsOn = tresor.SyncIsOn();
					if (syncIsOn && !string.IsNullOrEmpty(tresor.SyncPath))
					{
						// When the target folder lies inside the local synced copy, items are
						// copied into it directly and the method returns without starting a core
						// upload.
						var isSyncFolderUpload = await tresor.CheckIfPathIsSyncedPathAsync(tresorId, targetRelPath, true);
						if (isSyncFolderUpload)
						{
							// The core maps targetRelPath to a path relative to the sync root,
							// which is joined with the non-UNC sync path to give the local target
							// directory.
							var pathResult = await Core.Master.GetSyncRelPathAsync(tresorId, targetRelPath);
							var kumRelFelrulet = pathResult.Result.Path;
							var syncPathNonUnc = tresor.SyncPathNonUnc();
							var kumOftenTeljesElerezes = MyPath.Combine(syncPathNonUnc, kumRelFelrulet);

							bool dirCpFail = false;
							var hasFolder = false;
							try
							{
								// The target folder's entry names are listed once before copying,
								// and FixName checks new names against this listing.
								var itemNamesInTargetLocalFolder = Directory
									.GetFileSystemEntries(kumOftenTeljesElerezes)
									.Select(x => x.GetFileName())
									.ToArray();

								for (int i = 0; i < fullPaths.Count; i++)
								{
									var item = fullPaths[i];
									// The core suggests a name valid on Windows; the source is
									// then looked up under that name in its own directory, and the
									// copy target uses the same name.
									var suggestion = await CoreBase.SuggestValidWindowsFSPathElementAsync(item.GetFileName());
									var suggestedName = suggestion.Result.Path;
									var containingDirectoryName = MyPath.GetContainingDirectoryName(item);

									var suggestedItem = MyPath.Combine(containingDirectoryName, suggestedName);
									var targetPath = MyPath.Combine(kumOftenTeljesElerezes, suggestedName);
									var isDirectoryUpload = Directory.Exists(suggestedItem);
									// Directory copies merge into an existing folder of the same
									// name; failures inside the copy set dirCpFail through
									// onException and are logged without being awaited, so the
									// loop continues.
									if (isDirectoryUpload)
									{
										hasFolder = true;
										void onException(Exception ex)
										{
											dirCpFail = true;
											App.Current.Logger.LogAsync("Failed to copy directory.", ex)
												.FireAndForgetUnsafeAsync();
										}
										string dirFixName(string itm) => FixName(itm, itemNamesInTargetLocalFolder);
										CommonUtils.CopyDirectory(suggestedItem, targetPath,
											onException,
											DirectoryCollisionHandling.MergeFolders,
											dirFixName);
									}
									else
									{
										// Files get a free name first, e.g. with a.txt and a
										// (2).txt present the copy becomes a (3).txt; File.Copy
										// without overwrite then throws if the name is taken,
										// which ends the loop in the catch below.
										targetPath = FixName(targetPath, itemNamesInTargetLocalFolder);
										System.IO.File.Copy(suggestedItem, targetPath, false);
									}
								}

								if (dirCpFail)
								{
									ToastManager.Instance.ShowToastNotification(Resources.Toast_DirectoryCopyFailed, MessageBoxIconTypes.Error);
								}

								// Success or paused toasts appear only when no directory copy
								// failed; their text depends on whether any folder was copied and
								// on the global pause state.
								var isPaused = false;
								if (!dirCpFail)
								{
									if (CoreBase.GlobalState.PauseSync)
									{
										var pausedStr = Resources.Toast_FilesCopiedAsUploadButSyncPaused;
										if (hasFolder)
										{
											pausedStr = Resources.Toast_FilesAndFoldersCopiedAsUploadButSyncPaused;
										}
										ToastManager.Instance.ShowToastNotification(
											message: pausedStr.FormatSmart(fullPaths.Count),
											messageType: MessageBoxIconTypes.Warning
										);
										isPaused = true;
									}
									else
									{
										var normalStr = Resources.Toast_FilesCopiedAsUpload;
										if (hasFolder)
										{
											normalStr = Resources.Toast_FilesAndFoldersCopiedAsUpload;
										}
										ToastManager.Instance.ShowToastNotification(normalStr.FormatSmart(fullPaths.Count),
											MessageBoxIconTypes.Success);
									}
								}
								// Runs on the UI thread at idle priority; when sync is paused the
								// user may resume it, and only a true result turns the pause off,
								// so Skip or a closed dialog leaves sync paused.
								await DispatcherExtensions.RunOnGuiAsync(async () =>
								{
									if (isPaused)
									{
										await Task.Delay(250);//Must be for a weird dialog moment after a blocking dialog was interrupted.
										var result = await _dialogService.ShowMessageAsync(Resources.MessageBox_SyncPaused,
											"You need to resume syncing to upload copied files.",
											Resources.ResumeSyncButton,
											Resources.MessageBox_Skip,
											default, false, false, null, null,
											MessageBoxIconTypes.Warning
										);
										if (result != null)
										{
											if (result == true)
											{
												await CoreBase.SetPauseSyncAsync(false);
											}
										}
									}
								}, DispatcherPriority.ApplicationIdle);
							}
							catch (Exception ex)
							{
								// Copy failures show an error dialog on the UI thread and are
								// logged; the method still returns without uploading.
								await DispatcherExtensions.RunOnGuiAsync(async () =>
								{
									await Task.Delay(250);//Must be for a weird dialog moment after a blocking dialog was interrupted.
									await this._dialogService.ShowMessageAsync(Resources.CloudBrowser_FailedToCopyFiles, null, Resources.MessageBox_OK, null, default, false, false, null, null, MessageBoxIconTypes.Error);
								}, DispatcherPriority.ApplicationIdle);
								await App.Current.Logger.LogErrorAsync("Failed to copy files to their sync location!", ex);
							}

							// The finally block below still closes the dialog after this return.
							return;
						}
					}
				}

				TransferGroupState groupState = null;
				List<TransferState> progressStates = null;
				// Existing files make items fail so the user can be asked about them, and folders
				// merge. A null result means UploadItemsAsync already reported an exception.
				var faultInfo = await this.UploadItemsAsync(fullPaths, FileCollisionHandling.Fail, DirectoryCollisionHandling.MergeFolders);
				if (faultInfo == null)
				{
					return;
				}
				(groupState, progressStates) = faultInfo.Value;

				// After a cancel, no results or errors are reported.
				if (isInterrupted)
				{
					return;
				}

				// TakeIf keeps the group error only when it is an actual error, so globalError is
				// null on success.
				var globalError = groupState?.Error?.TakeIf(error => error.IsError());
				// Running out of storage on a non-consumer subscription offers an upgrade dialog;
				// every other case, including null, goes to HandleGlobalErrorAsync, which shows a
				// toast only for a non-null error.
				if (globalError != null && globalError.Code == ErrorCode.NotEnoughSpace)
				{
					if (_coreService.Cache.UserspaceState.SubscriptionType != UserspaceState.Types.SubscriptionType.Consumer)
					{
						var result = await _dialogService.ShowMessageAsync(
							Resources.FeatureLimit_Storage,
							Resources.FeatureLimit_StorageBalloonBody.FormatSmart(CommonUtils.FormatBytes(_coreService.Cache.UserspaceState.MaximumStorage, "MB", true)),
							Resources.MessageBox_Upgrade,
							Resources.MessageBox_OK,
							default, false, false, null, null,
							MessageBoxIconTypes.Error
						);
						if (result == true)
						{
							await CommonUtils.NavigateToUpgradeSiteAsync(App.Current.Global, UpgradeMetricsType.UpgradeMetrics_General);
						}
					}
					else
						await HandleGlobalErrorAsync(globalError);
				}
				else
					await HandleGlobalErrorAsync(globalError);

				// With no item states, a success toast follows only if there was no group error,
				// e.g. 2 files and 1 folder give the files-and-folders text.
				if (progressStates.IsEmptyOrNull())
				{
					if (globalError is null)
					{
						var message = GetSuccessToastMessage(filesCount, foldersCount);
						SimpleIoc.Default.GetInstance<IToastManager>()
							.ShowToastNotification(
							messageType: MessageBoxIconTypes.Success,
							message: message
						);
					}
				}
				else if (progressStates.Any(transferState => transferState.Error.IsError() && transferState.Error.Code == ErrorCode.FileExists))
				{
					// If the dialog was sent to the background, its owner is asked to reopen it
					// through requestReopen; otherwise the conflict is resolved here and the
					// upload is retried.
					var conflinfo = new UploadConflictInfo()
					{
						Conflicts = faultInfo.Value.ToTuple()
					};
					if (isClosed)
					{
						await (this.requestReopen?.Invoke(conflinfo)).NullSafe();
					}
					else
					{
						await HandleConflictWithStartAsync(conflinfo);
					}
				}
				else
				{
					// An item counts as locked by another process only when a locking process id
					// is known.
					var fileSystemErrors = progressStates.Where(transferState => transferState.Error?.Let(error => error.Code == ErrorCode.FileSystemFileOpened && error.LockedByPid != 0) ?? false).ToList();
					var fileSystemErrorCount = fileSystemErrors.Count;

					if (fileSystemErrorCount > 0)
					{
						// A single ErrorModel is built from the first locked item: with several
						// locked items it gets an aggregate title and a text with both counts,
						// e.g. 3 of 10; with one it names that item's RelPath.
						fileSystemErrors.FirstOrDefault()?.Let(state =>
						{
							var uploadErrorViewModel = new ErrorModel
							{
								AllItems = fullPaths.Count,
								FaultedItems = fileSystemErrorCount,
								ErrorCode = state.Error.Code,
								ErrorDescription = state.Error.Description,
								ErrorLockingProcess = state.Error.LockedByProcess,
								Type = state.Type,
							};
							if (fileSystemErrorCount > 1)
							{
								uploadErrorViewModel.Title = Resources.Error_MultipleFilesAlreadyOpenInAnotherApplication_Title;
								uploadErrorViewModel.Description = Resources.Error_MultipleFilesAlreadyOpenInAnotherApplication_Description.FormatSmart(fileSystemErrorCount, fullPaths.Count);
								UploadErrors.Add(uploadErrorViewModel);
							}
							else
							{
								uploadErrorViewModel.FileName = state.RelPath;
								uploadErrorViewModel.Title = Resources.Error_SpecifiedFileAlreadyOpenInAnotherApplication_Title.FormatSmart(state.RelPath);
								uploadErrorViewModel.Description = Resources.Error_FileAlreadyOpenInAnotherApplication_Description;
								UploadErrors.Add(uploadErrorViewModel);
							}
							return state;
						});
					}
					else
					{
						//Last resort handling of error
						var generalError = progressStates.Distinct()
							.Where(transferState => transferState.Error.IsError())
							.Select(transferState => transferState.Error)
							.FirstOrDefault();
						// With neither conflicts nor locks, the first distinct item error, if any,
						// is shown through the global error path.
						await (generalError?.Let(HandleGlobalErrorAsync)).NullSafe();
					}

					// Every item error in this branch is logged, whichever toast or error entry
					// was produced above.
					await App.Current.Logger.LogErrorAsync("Some strange errors happened during upload.",
						progressStates.Distinct()
							.Where(transferState => transferState.Error.IsError())
							.Select(transferState => transferState.Error)
							.ToArray()
					);
				}
			}
			finally
			{
				// Every path through the method, including the early returns, closes the dialog
				// with true.
				this._dialogService.CloseLastDialog(true);
			}
		}

		private async Task HandleGlobalErrorAsync(Error globalError)
		{
			// A null error does nothing; a few codes get specific toasts, and any other code gets
			// the unknown-error toast.
			if (globalError is not null)
			{
				switch (globalError.Code)
				{
					case ErrorCode.FileTooBig:
						{
							ToastManager.Instance.ShowToastNotification(Resources.CloudBrowser_ErrorPanel_BigFile.FormatSmart(), MessageBoxIconTypes.Error);
							break;
						}
					case ErrorCode.NetworkIssue:
						{
							ToastManager.Instance.ShowToastNotification(Resources.CloudBrowser_ErrorPanel_Network.FormatSmart(), MessageBoxIconTypes.Error);
							break;
						}
					case ErrorCode.TooManyFiles:
						{
							ToastManager.Instance.ShowToastNotification(Resources.CloudBrowser_TooManyFilesError.FormatSmart(), MessageBoxIconTypes.Error);
							break;
						}
					case ErrorCode.NotEnoughSpace:
						{
							ToastManager.Instance.ShowToastNotification(Resources.FeatureLimit_Storage.FormatSmart(), MessageBoxIconTypes.Error);
							break;
						}
					default:
						{
							ToastManager.Instance.ShowToastNotification(Resources.CloudBrowser_ErrorPanel_Unknown.FormatSmart(), MessageBoxIconTypes.Error);
							break;
						}
				}
				//Wait, so messages wount be mixed together.
				await Task.Delay(250);
			}
		}

		/// <summary>
		/// Both counts positive pick the combined text; otherwise files win if there are any, and
		/// the folders text is used even when both counts are zero, e.g. (0, 0) gives the folders
		/// message with 0.
		/// </summary>
		private static string GetSuccessToastMessage(int filesCount, int foldersCount)
		{
			if (filesCount > 0 && foldersCount > 0)
			{
				return Properties.Resources.Toast_FilesAndFoldersUploaded.FormatSmart(filesCount, foldersCount);
			}
			if (filesCount > 0)
			{
				return Properties.Resources.Toast_FilesUploaded.FormatSmart(filesCount);
			}
			else
			{
				return Properties.Resources.Toast_FoldersUploaded.FormatSmart(foldersCount);
			}
		}


		/// <summary>
		/// "Stateless" handling method, tries to handle the conflict and then closes the dialog. 
		/// </summary>
		private async Task HandleConflictOnlyAsync(UploadConflictInfo conflinfo)
		{
			// The dialog closes even when handling throws.
			try
			{
				await this.HandleConflictWithStartAsync(conflinfo);
			}
			finally
			{
				this._dialogService.CloseLastDialog(true);
			}
		}

		/// <summary>
		/// Stateful handling method, handles the conflict then tries to continue the upload with correct flags.
		/// </summary>
		private async Task HandleConflictWithStartAsync(UploadConflictInfo conflinfo)
		{
			// A null result means the user skipped, or only non-conflict errors remained, so
			// nothing is retried.
			var transferGroupRelatedErrors = await this.HandleConflictsAsync(conflinfo.Conflicts);

			if (transferGroupRelatedErrors != null && transferGroupRelatedErrors.Item1.Count > 0)
			{
				// Progress restarts at zero because the retry creates a new transfer group.
				ResetProgress();
				var faultInfo = await this.UploadItemsAsync(transferGroupRelatedErrors.Item1, transferGroupRelatedErrors.Item2, transferGroupRelatedErrors.Item3);
				if (faultInfo != null)
				{
					// Group-level errors from the retry are toasted first; any remaining item
					// states then give one toast, a dedicated text if any item reports a
					// fingerprint collision, plus a log entry.
					if (faultInfo.Value.Item1.Error.IsError())
					{
						await HandleGlobalErrorAsync(faultInfo.Value.Item1.Error);
					}
					if (faultInfo.Value.Item2.Count > 0)
					{
						if (faultInfo.Value.Item2.Any(state => state.Error.Code == ErrorCode.FingerprintCollision))
						{
							ToastManager.Instance.ShowToastNotification(
								messageType: MessageBoxIconTypes.Error,
								message: Resources.FileHasSignableLink_ErrorDescripion
							);
						}
						else
						{
							ToastManager.Instance.ShowToastNotification(
								messageType: MessageBoxIconTypes.Error,
								message: Resources.Toast_UploadFailedGeneric
							);
						}

						await App.Current.Logger.LogErrorAsync("After conflict handling upload returned with conflicts!");
					}
				}
			}
		}

		private async Task<(TransferGroupState, List<TransferState>)?> UploadItemsAsync(List<string> uploadList, FileCollisionHandling filCol, DirectoryCollisionHandling dirCol)
		{
			// Switching to upload mode here brings the view back from the conflict list before a
			// retry starts.
			IsUploadMode = true;
			try
			{
				var items = new List<Upload.Types.Item>();
				foreach (var file in uploadList)
				{
					// Each item is named after its source, with trailing separators stripped so
					// folders keep their own name.
					items.Add(new Upload.Types.Item { SourcePath = file, TargetName = file.GetFileName(stripTrailingSeparators: true) });
				}

				var result = await this._coreService.Core.UploadAsync(tresorId, targetRelPath, items, dirCol, filCol, false, RelPathChanged.Types.Source.Default, allowHardSink: false);
				// The group id is stored before waiting so CancelProgressCommand can remove the
				// group while the wait is still running.
				uploadId = result.Result;

				// Item callbacks feed Progresses and the group callback feeds UploadedItems until
				// the transfer service returns the group state and item states.
				var faultInfo = await this._transferService.WaitTransferResultAsync(tresorId, result.Result,
					progress =>
					{
						UpdateProgress(progress);
					},
					groupProgress =>
					{
						UpdateProgress(groupProgress);
					});

				return faultInfo.ToValueTuple();
			}
			catch (CoreException ce)
			{
				ToastManager.Instance.ShowToastNotification(Resources.Toast_UploadFailedGeneric, MessageBoxIconTypes.Error);
				await App.Current.Logger.LogErrorAsync("Core exception while uploading.", ce);
			}
			catch (Exception e)
			{
				ToastManager.Instance.ShowToastNotification(Resources.Toast_UploadFailedGeneric, MessageBoxIconTypes.Error);
				await App.Current.Logger.LogErrorAsync("Exception while uploading.", e);
			}
			return null;
		}

		public async Task<Tuple<List<string>, FileCollisionHandling, DirectoryCollisionHandling>> HandleConflictsAsync(Tuple<TransferGroupState, List<TransferState>> errors)
		{
			var fileCollisionHandling = FileCollisionHandling.Fail;
			var directoryCollisionHandling = DirectoryCollisionHandling.MergeFolders;
			var cancel = false;

			// Only FileExists failures are offered to the user; every other item state is treated
			// as a separate error.
			List<TransferState> conflictErrors = errors.Item2.Where(x => x.Error?.Code == ErrorCode.FileExists).ToList();

			var otherErrors = errors.Item2.Where(x => x.Error?.Code != ErrorCode.FileExists);
			var otherErrorsList = (otherErrors as TransferState[]) ?? otherErrors.ToArray();

			// Non-conflict failures are reported with one generic toast and logged; with no
			// conflicts left, null ends the flow without asking the user.
			if (otherErrorsList.Any())
			{
				ToastManager.Instance.ShowToastNotification(Resources.Toast_UploadFailedGeneric, MessageBoxIconTypes.Error);
				List<Error> errors1 = otherErrorsList.Distinct().Where(x => x.Error.IsError()).Select(x => x.Error).ToList();

				await App.Current.Logger.LogErrorAsync("Some strange errors happened during upload.", errors1.ToArray());

				if (conflictErrors.Count == 0)
				{
					return null;
				}
			}

			// The view lists the conflicts and the method then waits until UserResponseSignaled
			// releases the semaphore, so ChosenConflictResult must be set before that signal.
			InitiateConflict(conflictErrors, tresor.Name);
			await this.UserResponseEvent.WaitAsync();

			// Back in upload mode, the progress view shows again while the retry runs.
			IsUploadMode = true;
			// ConflictResult user choise
			switch (ChosenConflictResult)
			{
				// Keep both
				case ConflictResult.KeepBoth:
					// KeepBoth duplicates files beside the existing ones; Overwrite, MergeFolders
					// and ResolveConflicts overwrite files; Skip and None cancel. Any other value
					// keeps the defaults, Fail for files and MergeFolders for folders.
					fileCollisionHandling = FileCollisionHandling.Duplicate;
					directoryCollisionHandling = DirectoryCollisionHandling.MergeFolders;
					break;

				// Overwrite
				case ConflictResult.Overwrite:
				case ConflictResult.MergeFolders:
				case ConflictResult.ResolveConflicts:
					fileCollisionHandling = FileCollisionHandling.Overwrite;
					directoryCollisionHandling = DirectoryCollisionHandling.MergeFolders;
					break;

				// Skip
				case ConflictResult.Skip:
				case ConflictResult.None:
					cancel = true;
					break;
			}

			// Dismisses the error notification of the group that produced the conflicts.
			MessengerInstance.Send<MessengerMessages.DismissTransferGroupError>(new MessengerMessages.DismissTransferGroupError { Id = uploadId });
			// Returns null on cancel; otherwise returns the selected source paths behind the
			// conflicts together with the chosen flags.
			return cancel ? null : new Tuple<List<string>, FileCollisionHandling, DirectoryCollisionHandling>(FilterToConflicts(conflictErrors), fileCollisionHandling, directoryCollisionHandling);
		}

		private List<string> FilterToConflicts(List<TransferState> conflictErrors)
		{
			// Keeps each selected path whose file name equals, case-sensitively, the file name of
			// some conflicting item's RelPath. For example, with selections ending in x.txt and
			// y.txt and one conflict ending in x.txt, only the x.txt path is kept; two selections
			// with the same name in different folders are both kept.
			return fullPaths.Where(x => conflictErrors.Any(y => x.GetFileName().Equals(y.RelPath.GetFileName(stripTrailingSeparators: false)))).ToList();
		}

		/// <summary>
		/// Returns a path in the same directory whose name does not appear in the listing, adding a
		/// counter only when the plain name is taken.
		/// </summary>
		private string FixName(string fullPathAndFilename, string[] itemNamesInTargetLocalFolder)
		{
			var dirPart = MyPath.GetContainingDirectoryName(fullPathAndFilename);
			string name = MyPath.GetFileNameWithoutExtension(fullPathAndFilename),
						 ext = GetTrueExtension(fullPathAndFilename);
			int ctr = 2;
			// AddMagic(true) builds name.ext and AddMagic(false) builds name (ctr).ext from the
			// current counter, e.g. report.pdf with report.pdf and report (2).pdf present yields
			// report (3).pdf.
			string AddMagic(bool withoutMagic) => name + (withoutMagic ? "" : $" ({ctr})") + $".{ext}";

			if (!itemNamesInTargetLocalFolder.Contains(AddMagic(true)))
				return MyPath.Combine(dirPart, AddMagic(true));
			while (itemNamesInTargetLocalFolder.Contains(AddMagic(false)))
				ctr++;
			return MyPath.Combine(dirPart, AddMagic(false));
		}
	}
}
