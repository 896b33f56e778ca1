/*
 * Shows the version history of one file in a tresor as an activity wall. OnNavigatedToAsync stores
 * the path and tresor and sets the header, then InitializeAsync looks up the file, fills
 * EmailNames from cached tresor members, subscribes to FileVersionsChangeEvent and asks the core
 * to watch the file's versions. Each change event adds or replaces version items and drops removed
 * ones on the GUI thread, then updates the loading flags. DownloadCommand saves a chosen version
 * and reports the result through toasts or an error dialog. Dispose unsubscribes, stops the watch
 * and clears the list, using the tresor and path set during navigation.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

using GalaSoft.MvvmLight.Ioc;

using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;

using WinGuiV5.Converters;
using WinGuiV5.Enums;
using WinGuiV5.Model;
using WinGuiV5.Model.Commands;
using WinGuiV5.Services;
using WinGuiV5.Utilities;

#endregion

namespace WinGuiV5.ViewModel
{
	using ProtoTresorFile = Zenlavo.AsyncApi.Messages.RelPathInfo;

	using ProtoFileVersion = GetFileVersionsResultInner.Types.FileVersion;
	using ProtoFileVersionId = GetFileVersionsResultInner.Types.FileVersion.Types.FileVersionId;
	using ProtoFileVersionChanges = FileVersionsChange;

	internal class VersionActivityViewModel : ActivityWallBaseViewModel, IVersionActivityViewModel, IDisposable
	{
		#region Services

		private readonly IDialogService _dialogService;
		private readonly IUserSpecificObjectsService _userService;
		private readonly ICoreService _coreService;
		private readonly ITransferService _transferService;
		private readonly IToastManager _toastManager;

		#endregion

		/// <summary>
		/// The setter compares ordinally and raises PropertyChanged only when the value really
		/// changes.
		/// </summary>
		public string RelPath
		{
			get => _relPath;
			protected set
			{
				if(string.Equals(_relPath, value, StringComparison.Ordinal))
					return;

				_relPath = value;
				NotifyPropertyChanged(nameof(RelPath));
			}
		}
		
		/// <summary>
		/// InitializeActivityWall sets this to the full relative path, while Header gets only the
		/// last path element.
		/// </summary>
		public string FileName { get => _fileName; set { if (string.Equals(_fileName, value, StringComparison.Ordinal)) return; _fileName = value; NotifyPropertyChanged(nameof(FileName)); } }

		public override KnownFileTypes FileType
		{
			get => _fileType;
			set
			{
				if(_fileType == value)
					return;

				_fileType = value;
				NotifyPropertyChanged(nameof(FileType));
			}
		}

		public ActivityWallIconTypes Overlay
		{
			get => _overlay;
			set
			{
				if(_overlay == value)
					return;

				_overlay = value;
				NotifyPropertyChanged(nameof(Overlay));
			}
		}

		/// <summary>
		/// OnNavigatedToAsync sets this to -1 before any versions are loaded.
		/// </summary>
		public override int VersionCount
		{
			get => _versionCount;
			set
			{
				if (_versionCount == value) return;
				_versionCount = value;
				NotifyPropertyChanged(nameof(VersionCount));
			}
		}

		/// <summary>
		/// Set in OnNavigatedToAsync; its TresorId keys every core call here, including the
		/// download and the unwatch in Dispose.
		/// </summary>
		private ProtoWrapper<TresorState> tresor;
		/// <summary>
		/// Holds the GetRelPathInfoAsync result and stays null if that lookup fails.
		/// </summary>
		private ProtoTresorFile file;
		/// <summary>
		/// Looked up once per navigation and passed to every version item built in
		/// HandleChangesAsync.
		/// </summary>
		private ImageSource theSmallFileImage;
		private string _relPath;
		private string _fileName;
		private KnownFileTypes _fileType;
		private ActivityWallIconTypes _overlay;
		private int _versionCount;

		public bool IsFilteredAndEmpty { get; }

		/// <summary>
		/// Filtering by activity or user is fixed off for this wall.
		/// </summary>
		public bool IsFilteredByActivity => false;

		public bool IsFilteredByUser => false;

		public override string AccessibilityName => WinGuiV5.Properties.Resources.CloudBrowser_FileContextMenu_SeeVersions;

		/// <summary>
		/// Each read resets the group and sort descriptions on the shared default view of
		/// ActivityGroups. Clearing first keeps repeated reads from stacking duplicate
		/// descriptions. Items are grouped by TimeFrameValue through LocalizedEnumConverter and
		/// sorted newest Timestamp first.
		/// </summary>
		public override ICollectionView FilteredActivityGroups
		{
			get
			{
				var collectionView = CollectionViewSource.GetDefaultView(ActivityGroups);
				collectionView.GroupDescriptions.Clear();
				collectionView.GroupDescriptions?.Add(new PropertyGroupDescription(nameof(ActivityBaseViewModel.TimeFrameValue), new LocalizedEnumConverter()));

				collectionView.SortDescriptions.Clear();
				collectionView.SortDescriptions.Add(new SortDescription(nameof(ActivityOccurenceViewModel.Timestamp), ListSortDirection.Descending));

				return collectionView;
			}
		}

		public VersionActivityViewModel(
			IDialogService dialogService,
			IUserSpecificObjectsService userService,
			ICoreService coreService,
			ITransferService transferService,
			IToastManager toastManager
			)
		{
			_dialogService = dialogService;
			_userService = userService;
			_coreService = coreService;
			_transferService = transferService;
			_toastManager = toastManager;

			InitializeActivityGroups();

			EmailNames = new Dictionary<string, string>();

			IsVersionActivityWall = true;

			LimitReached = false;
			ExportingHistory = false;
			IsBusinessExportable = false;

			// Two generic entries with no user: everyone and the current user.
			UserFilters = new ObservableCollection<FilteringUser>
				{
					new FilteringUser(WinGuiV5.Properties.Resources.ActivityWall_Filter_Everyone, null) { IsGeneric= true},
					new FilteringUser(WinGuiV5.Properties.Resources.Misc_You, null) { IsGeneric= true}
				};

			// Passing true means cancelling the premium dialog reopens the file's version list.
			UpgradeCommand = new AsyncDelegateCommand(async _ => await ShowPremiumFeatureDialogAsync(true));

			// Ignores any parameter that is not a FileVersionActivityViewModel. The item's
			// Downloading flag stays true for the whole run and is reset in the finally block.
			DownloadCommand = new AsyncDelegateCommand(async (fileObj) =>
			{
				if(!(fileObj is FileVersionActivityViewModel fileVm))
					return;

				fileVm.Downloading = true;

				await Task.Run(async () =>
				{
					try
					{
						string suggestedName = MyPath.GetFileName(fileVm.FileRelPath, false);
						// The core turns the file name into a valid Windows path element before it
						// is used as the save name.
						suggestedName = (await CoreBase.SuggestValidWindowsFSPathElementAsync(suggestedName)).Result.Path;

						// The target name combines the name, timestamp, version and modifier
						// email; invariant culture keeps the version digits unlocalized.
						var saveFileDialogFile = CommonUtils.GetDownloadFullName(suggestedName, fileVm.Timestamp, fileVm.Version.ToString(CultureInfo.InvariantCulture), fileVm.ModifierUserEmail);

						_toastManager.ShowToastNotification(
								SmartFormat.Smart.Format(
									WinGuiV5.Properties.Resources.Toast_DownloadingFile,
									suggestedName),
								MessageBoxIconTypes.Success);

						// Starting the download returns a transfer id, which the transfer service
						// then waits on for the final error result.
						var transferId = await _coreService.Core.DownloadFileAsync(tresor.TresorId, fileVm.FileRelPath, false, saveFileDialogFile, fileVm.Version, fileVm.FileId);

						var error = await _transferService.WaitTransferResultSlimAsync(tresor.TresorId, (Id)transferId.Result);

						if (error.IsError())
						{
							await HandleFileVersionDownloadErrorAsync(error);
						}
						else
						{
							// On success, Explorer opens with the saved file selected.
							CommonUtils.OpenExplorerAndSelectFile(saveFileDialogFile, true);

							_toastManager.ShowToastNotification(
									SmartFormat.Smart.Format(
										WinGuiV5.Properties.Resources.Toast_FileDownloaded,
										suggestedName),
									MessageBoxIconTypes.Success);
						}
					}
					catch(CoreException coreEx)
					{
						// When the core reports PathElementIsTooLong, the same version and file id
						// are downloaded again through IFileOpenerService.
						if(coreEx.Error?.Cause?.Message?.Contains("PathElementIsTooLong") == true)
						{
							await SimpleIoc.Default.GetInstance<IFileOpenerService>().DownloadFileAsync(Core.Master, fileVm.FileRelPath, tresor.TresorId, false, fileVm.Version, fileVm.FileId);
						}
						else
						{
							await HandleFileVersionDownloadErrorAsync(coreEx.Error);
						}
					}
					catch(Exception)
					{
						// Other exceptions pass no error, so the dialog shows the generic message
						// with code Unknown.
						await HandleFileVersionDownloadErrorAsync();
					}
					finally
					{
						fileVm.Downloading = false;
					}
				});
			});
		}

		/// <summary>
		/// A NotFound code selects the "version no longer available" text; any other or missing
		/// error uses the generic download-failed text. The dialog runs on the GUI thread, then the
		/// error is logged.
		/// </summary>
		private async Task HandleFileVersionDownloadErrorAsync(Error error = null)
		{
			string message = WinGuiV5.Properties.Resources.VersionActivity_DownloadFailed;

			if(error?.Code == Error.Types.ErrorCode.NotFound)
			{
				message = WinGuiV5.Properties.Resources.FileVersion_VersionNoLongerAvailable;
			}

			await DispatcherExtensions.RunOnGuiAsync(
				async () => await _dialogService.ShowMessageAsync(message, null, null, null, error?.Code ?? Error.Types.ErrorCode.Unknown, true, false, null, null, MessageBoxIconTypes.Error, null, false, null, 550));

			await App.Current.Logger.LogErrorAsync("Failed to download file version.", error);
		}

		/// <summary>
		/// Other parameter types are ignored. Path, tresor and icon must be set before
		/// InitializeAsync, which uses them.
		/// </summary>
		public override async Task OnNavigatedToAsync(object parameter)
		{
			if(!(parameter is VersionActivityModelInputParameters p))
				return;

			RelPath = p.RelPath;

			tresor = p.TresorProto;
			theSmallFileImage = SimpleIoc.Default.GetInstance<IIconService>().GetSmallIcon(RelPath);

			InitializeActivityWall(RelPath);
			VersionCount = -1;

			await InitializeAsync(p);
		}

		/// <summary>
		/// A failure to get the file shows a dialog but does not stop member loading, subscription
		/// or watching.
		/// </summary>
		private async Task InitializeAsync(VersionActivityModelInputParameters pars)
		{
			try
			{
				var getRelPathInfo = await _coreService.Core.GetRelPathInfoAsync(tresor.TresorId, RelPath, false);

				file = getRelPathInfo.Result;

				// A null result is turned into an exception so the general handler shows the
				// failure dialog.
				if(file == null)
					throw new Exception("File cannot be accessed for version activity model, it is null!");
			}
			catch(CoreException ex)
			{
				await App.Current.Logger.LogErrorAsync("Failed to get file for version activity!", ex);

				MessageBoxShows.ShowUnknownErrorDialog(
					WinGuiV5.Properties.Resources.VersionActivity_FailedToGetFile,
					WinGuiV5.Properties.Resources.MessageBox_OK,
					MessageBoxIconTypes.Error,
					ex.GetErrorCodeOrNoError());
			}
			catch(Exception ex)
			{
				await App.Current.Logger.LogErrorAsync("Failed to get file for version activity!", ex);

				MessageBoxShows.ShowUnknownErrorDialog(
					WinGuiV5.Properties.Resources.VersionActivity_FailedToGetFile,
					WinGuiV5.Properties.Resources.MessageBox_OK,
					MessageBoxIconTypes.Error);
			}

			try
			{
				// EmailNames maps member email to display name. On a duplicate email the first
				// entry is kept and the duplicate is logged.
				if(this._coreService.Cache.TresorMembers.ContainsKey(tresor.TresorId))
				{
					foreach(var userKV in _coreService.Cache.TresorMembers[tresor.TresorId])
					{
						if(!EmailNames.ContainsKey(userKV.Proto.User.Email))
							EmailNames.Add(userKV.Proto.User.Email, userKV.Proto.User.GetName());
						else
							await App.Current.Logger.LogErrorAsync("Duplicated user in Cache.TresorMembers");
					}
				}
			}
			catch(Exception ex)
			{
				await App.Current.Logger.LogErrorAsync("Failed to add tresor members' data", ex);
			}

			// Subscribing before the watch starts means change events raised once watching begins
			// reach the handler.
			_coreService.Core.FileVersionsChangeEvent += TheCore_FileVersionsChangeEvent;

			try
			{
				await _coreService.Core.WatchFileVersionsAsync(tresor.TresorId, RelPath, false);
			}
			catch(Exception ex)
			{
				await App.Current.Logger.LogErrorAsync("GetFileVersionsAsync", ex);
			}
		}

		/// <summary>
		/// Closes the current dialog first. Choosing upgrade opens the upgrade site; cancelling
		/// with canGoBackToLogs reopens the version list without awaiting it.
		/// </summary>
		private async Task ShowPremiumFeatureDialogAsync(bool canGoBackToLogs)
		{
			_dialogService.CloseLastDialog(false);
			var (isGotoUpgradeClicked, dialogParams) = await _dialogService.ShowPremiumFeatureAsync(_userService.UserSpecificObjects.UserspaceState.SubscriptionType, PremiumTopicType.FileVersion, canGoBackToLogs);

			if(isGotoUpgradeClicked)
			{
				await CommonUtils.NavigateToUpgradeSiteAsync(App.Current.Global, UpgradeMetricsType.UpgradeMetrics_VersionActivity_HistoryLimitReached);
			}
			else if(dialogParams.WasCanceled && canGoBackToLogs)
			{
				SimpleIoc.Default.GetInstance<ICloudBrowserService>().ShowFileVersionsAsync(tresor.TresorId, RelPath).FireAndForgetQuietAsync();
			}
		}

		private void InitializeActivityWall(string fileName)
		{
			// Users who are not business accounts count as free users.
			IsFreeUser = !_userService.UserSpecificObjects.IsBusiness;
			CurrentUserEmail = _userService.UserSpecificObjects.Email;
			FileName = fileName;
			Header = MyPath.GetFileName(fileName, false);
			FileType = CommonUtils.ConvertToFileType(CommonUtils.GetTrueExtension(fileName));
		}

		/// <summary>
		/// Null items are ignored. An item whose version id is already listed replaces the old one:
		/// the old item is removed and the new one appended, and the view's sort decides display
		/// order.
		/// </summary>
		private void ExtendActivityListWithMoreHistory(FileVersionActivityViewModel item)
		{
			if(item == null)
				return;

			FileVersionActivityViewModel alreadyExistingVersion = FindFileVersion(item.FileVersion.FileVersionId);

			if(alreadyExistingVersion == null)
			{
				ActivityGroups.Add(item);
			}
			else
			{
				RemoveFileVersion(alreadyExistingVersion.FileVersion.FileVersionId);
				ActivityGroups.Add(item);
			}
		}

		/// <summary>
		/// Two ids match when both FileVersion and MoveCount are equal. Items that are not version
		/// items, and any exception, count as no match; the log call is not awaited.
		/// </summary>
		private FileVersionActivityViewModel FindFileVersion(ProtoFileVersionId fvId)
		{
			return
				ActivityGroups.FirstOrDefault(x =>
				{
					try
					{
						var otherFv = (x as FileVersionActivityViewModel)?.FileVersion?.FileVersionId;

						if(otherFv == null)
							return false;

						return otherFv.FileVersion == fvId.FileVersion && otherFv.MoveCount == fvId.MoveCount;
					}
					catch(Exception ex)
					{
						App.Current.Logger.LogErrorAsync(nameof(FindFileVersion), ex);

						return false;
					}
				}) as FileVersionActivityViewModel;
		}

		private void RemoveFileVersion(ProtoFileVersionId fvId)
		{
			var item = FindFileVersion(fvId);

			if(item != null)
				ActivityGroups.Remove(item);
		}

		/// <summary>
		/// Runs on the GUI thread because ActivityGroups is bound to the view. A version with no
		/// Modifier gets an empty User as its subject.
		/// </summary>
		private async Task HandleChangesAsync(Google.Protobuf.Collections.RepeatedField<ProtoFileVersion> changes)
		{
			await DispatcherExtensions.RunOnGuiAsync(
				() =>
				{
					foreach(var changeFV in changes)
					{
						var model = new FileVersionActivityViewModel(this, changeFV, RelPath, theSmallFileImage, new ActivityGroup()
						{
							Action = changeFV.Action.ToActivity(),
							DifferentObjectCount = 1,
							EndDate = changeFV.ModificationDate,
							SubjectUser = changeFV.Modifier ?? new User()
						});

						// TimeFrameValue is the key FilteredActivityGroups groups by.
						model.TimeFrameValue = RecentsViewModel.GetTimeFrame(changeFV.ModificationDate.ToDateTime(false));
						ExtendActivityListWithMoreHistory(model);
					}
				});
		}

		private async Task HandleRemovedAsync(Google.Protobuf.Collections.RepeatedField<ProtoFileVersionId> removed)
		{
			await DispatcherExtensions.RunOnGuiAsync(
				() =>
				{
					foreach(var removedFvId in removed)
					{
						RemoveFileVersion(removedFvId);
					}
				});
		}

		/// <summary>
		/// Changes are applied before removals, so a version present in both lists ends up removed.
		/// The state flags are updated last.
		/// </summary>
		private async Task HandleFileVersionsChangeEventAsync(ProtoWrapper<ProtoFileVersionChanges> arg)
		{
			await HandleChangesAsync(arg.Proto.Changed);
			await HandleRemovedAsync(arg.Proto.RemovedVersion);

			SetState(arg.Proto.State);
		}

		private void TheCore_FileVersionsChangeEvent(CoreBase core, ProtoWrapper<ProtoFileVersionChanges> arg)
		{
			// The core event handler is synchronous, so the async handling is started without
			// awaiting it.
			HandleFileVersionsChangeEventAsync(arg).FireAndForgetQuietAsync();
		}

		/// <summary>
		/// At most one flag is true; any other state clears all three.
		/// </summary>
		private void SetState(GetFileVersionsResultInner.Types.State newState)
		{
			LoadingHistory = newState == GetFileVersionsResultInner.Types.State.Loading;
			IsFinishedLoading = newState == GetFileVersionsResultInner.Types.State.All;
			LimitReached = newState == GetFileVersionsResultInner.Types.State.LimitReached;
		}

		/// <summary>
		/// Unsubscribes first so no change events arrive while the watch is stopped and the list
		/// cleared; the unwatch call is not awaited.
		/// </summary>
		public void Dispose()
		{
			_coreService.Core.FileVersionsChangeEvent -= TheCore_FileVersionsChangeEvent;

			_coreService.Core.UnwatchFileVersionsAsync(tresor.TresorId, RelPath, false).FireAndForgetQuietAsync();

			ClearEverything();
		}
	}
}
