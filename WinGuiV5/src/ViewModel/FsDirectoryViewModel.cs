/*
 * View model for one folder in the cloud browser, layered on FsEntryViewModel, exposing bindable
 * flags, icons, sort keys and commands for that folder. The constructors set the icon and share
 * text from SubfolderUtil and then build every command; each command resolves its service from
 * SimpleIoc when it runs and passes this folder's TresorId and RelPath. Many flags are read from
 * Context, so SetupDynamicContext and UpdateInnerItem raise a change for all properties at once
 * rather than naming each one. File-request, link and lock queries are computed from the core
 * cache or services on every call, not stored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using Zenlavo.AsyncCore.ManagedWrapper;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Enums;
using WinGuiV5.MarkupExtensions;
using WinGuiV5.Model.Commands;
using WinGuiV5.Services;
using WinGuiV5.Services.Share;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.CollectionExtensions;
using WinGuiV5.Utilities.PathUtilities;
using WinGuiV5.ViewModel.CloudItemViewModels;
using WinGuiV5.ViewModel.Share.Refactor;
using ILogger = WinGuiV5.Model.ILogger;
using TresorId = Zenlavo.AsyncCore.ManagedWrapper.TresorId;

namespace WinGuiV5.ViewModel
{
	public class FsDirectoryViewModel : FsEntryViewModel, IFsDirectoryViewModel, ICloudBrowserHostDirectoryViewModel, ISelectedContentOperator
	{
		/// <summary>
		/// Backs IsDropTargetForNow; HandleDroppedFilesAsync clears it before uploading.
		/// </summary>
		private bool isDropTargetForNow;

		public bool IsDropTargetForNow
		{
			get
			{
				return isDropTargetForNow;
			}

			set
			{
				if (isDropTargetForNow != value)
				{
					isDropTargetForNow = value;
					NotifyPropertyChanged(nameof(IsDropTargetForNow));
				}
			}
		}

		/// <summary>
		/// Treats an empty or null path and either slash form as the tresor root.
		/// </summary>
		public bool IsRoot => string.IsNullOrEmpty(RelPath) || RelPath == "/" || RelPath == "\\";

		/// <summary>
		/// A null InnerItem makes the comparison null &gt; 0, which is false.
		/// </summary>
		public bool HasFileRequestLink => InnerItem?.FileRequestLinkId.Count > 0;

		public KnownFileTypes FileType => KnownFileTypes.Directory;
		public bool IsSharedTresor => Context.IsShared;

		/// <summary>
		/// Selective sync is offered only for a single selection that is not already synced,
		/// outside a hidden tresor, and only when the context allows tresor sync.
		/// </summary>
		public bool CanSelectiveSyncThisFolder => !IsInHiddenTresor && Context.CanSyncTresors
			&& !IsMultiSelect && !IsSyncedLocally;

		#region Commands
		public CloudBrowserGroupingType GroupingType => Context.GroupingType;

		private ICommand downloadFolderCommand;
		public ICommand DownloadFolderCommand
		{
			get { return downloadFolderCommand; }
			set
			{
				if (Equals(downloadFolderCommand, value))
				{
					return;
				}

				downloadFolderCommand = value;
				NotifyPropertyChanged(nameof(DownloadFolderCommand));
			}
		}

		private ICommand deleteFolderCommand;
		public ICommand DeleteFolderCommand
		{
			get { return deleteFolderCommand; }
			set
			{
				if (Equals(deleteFolderCommand, value))
				{
					return;
				}

				deleteFolderCommand = value;
				NotifyPropertyChanged(nameof(DeleteFolderCommand));
			}
		}

		private ICommand openFolderLocallyCommand;
		public ICommand OpenFolderLocallyCommand
		{
			get { return openFolderLocallyCommand; }
			set
			{
				if (Equals(openFolderLocallyCommand, value))
				{
					return;
				}

				openFolderLocallyCommand = value;
				NotifyPropertyChanged(nameof(OpenFolderLocallyCommand));
			}
		}

		private ICommand shareFolderTrueCommand;
		public ICommand ShareFolderTrueCommand
		{
			get { return shareFolderTrueCommand; }
			set
			{
				if (Equals(shareFolderTrueCommand, value))
				{
					return;
				}

				shareFolderTrueCommand = value;
				NotifyPropertyChanged(nameof(ShareFolderTrueCommand));
			}
		}

		private ICommand shareSubFolderCommand;

		public ICommand ShareSubFolderCommand
		{
			get { return shareSubFolderCommand; }
			set
			{
				if (Equals(shareSubFolderCommand, value))
				{
					return;
				}

				shareSubFolderCommand = value;
				NotifyPropertyChanged(nameof(ShareSubFolderCommand));
			}
		}

		private ICommand startSelectiveSyncOnFolderCommand;
		public ICommand StartSelectiveSyncOnFolderCommand
		{
			get { return startSelectiveSyncOnFolderCommand; }
			set
			{
				if (Equals(startSelectiveSyncOnFolderCommand, value))
				{
					return;
				}

				startSelectiveSyncOnFolderCommand = value;
				NotifyPropertyChanged(nameof(StartSelectiveSyncOnFolderCommand));
			}
		}

		private ICommand navigateToFileRequest;

		public ICommand NavigateToFileRequest
		{
			get { return navigateToFileRequest; }
			set
			{
				if (Equals(navigateToFileRequest, value)) return;

				navigateToFileRequest = value;
				NotifyPropertyChanged(nameof(NavigateToFileRequest));
			}
		}

		private ICommand createFileRequestLinkCommand;

		public ICommand CreateFileRequestLinkCommand
		{
			get { return createFileRequestLinkCommand; }
			set
			{
				if (Equals(createFileRequestLinkCommand, value)) return;

				createFileRequestLinkCommand = value;
				NotifyPropertyChanged(nameof(CreateFileRequestLinkCommand));
			}
		}

		private ICommand uploadFilesCommand;
		public ICommand UploadFilesCommand
		{
			get { return uploadFilesCommand; }
			set
			{
				if (Equals(uploadFilesCommand, value)) return;

				uploadFilesCommand = value;
				NotifyPropertyChanged(nameof(UploadFilesCommand));
			}
		}

		private ICommand uploadFolderCommand;
		public ICommand UploadFolderCommand
		{
			get { return uploadFolderCommand; }
			set
			{
				if (Equals(uploadFolderCommand, value)) return;

				uploadFolderCommand = value;
				NotifyPropertyChanged(nameof(UploadFolderCommand));
			}
		}

		private ICommand createFolderCommand;
		public ICommand CreateFolderCommand
		{
			get { return createFolderCommand; }
			set
			{
				if (Equals(createFolderCommand, value)) return;

				createFolderCommand = value;
				NotifyPropertyChanged(nameof(CreateFolderCommand));
			}
		}

		private ICommand setGroupingByCommand;
		public ICommand SetGroupingByCommand
		{
			get { return setGroupingByCommand; }
			set
			{
				if (Equals(setGroupingByCommand, value)) return;

				setGroupingByCommand = value;
				NotifyPropertyChanged(nameof(SetGroupingByCommand));
			}
		}

		private ICommand clickFileRequestLinkCommand;
		public ICommand ClickFileRequestLinkCommand
		{
			get { return clickFileRequestLinkCommand; }
			set
			{
				if (Equals(clickFileRequestLinkCommand, value)) return;

				clickFileRequestLinkCommand = value;
				NotifyPropertyChanged(nameof(ClickFileRequestLinkCommand));
			}
		}

		private ICommand openInEngageCommand;

		public ICommand OpenInEngageCommand
		{
			get { return openInEngageCommand; }
			set
			{
				if (Equals(openInEngageCommand, value)) return;

				openInEngageCommand = value;
				NotifyPropertyChanged(nameof(OpenInEngageCommand));
			}
		}

		public bool CanShareByRole => Context.CanShareByRole;

		public bool CanShareByPolicy => Context.CanShareByPolicy;
		public bool CanShare => CanShareByRole && CanShareByPolicy;

		public bool CanCreateSubtresor => Context.CanCreateSubtresor;

		public bool CanCreateDirectoryLiveLinks => Context.CanCreateDirectoryLiveLinks;
		#endregion

		#region ContextMenu Visibility Flags
		/// <summary>
		/// Sharing as a subtresor and sharing by link are mutually exclusive: the link entry needs
		/// this flag false, no active link and permission for directory live links.
		/// </summary>
		public bool IsShareWithSubtresorVisible { get { return IsInShareableTresor; } }
		public bool IsShareWithLinkVisible
		{
			get
			{
				return !IsCopyLinkVisible
					&& !IsInHiddenTresor
					&& CanCreateDirectoryLiveLinks
					&& !IsShareWithSubtresorVisible;
			}
		}

		public bool IsOpenInEngageVisible => Context.IsDataRoom;

		public bool IsCopyLinkVisible => HasActiveLink;
		#endregion

		#region Tooltips
		public string ShareTooltip => !CanShare ? Properties.Resources.CloudBrowser_ListItem_MoreMenu_Share_CanNotShare_ToolTip : Properties.Resources.CloudBrowser_ListItem_MoreMenu_Share_CanShare_ToolTip;
		#endregion

		#region Opened visibility
		/// <summary>
		/// The conditions list is built anew on every read, so the cascades below always see
		/// current flag values.
		/// </summary>
		public List<bool> OpenInExplorerVisibilityConditions => new List<bool>
		{
			IsShareWithLinkVisible,
			IsShareWithSubtresorVisible,
			IsCopyLinkVisible,
			IsManualEmailNotificationVisible
		};

		public bool IsOpenInExplorerOriginalVisible => IsSyncedLocally && !IsTrashed;

		/// <summary>
		/// Explorer is hidden once three or more of the four earlier entries are visible, even if
		/// the folder is synced and not trashed.
		/// </summary>
		public bool IsOpenInExplorerVisible => IsOpenInExplorerOriginalVisible && OpenInExplorerVisibilityConditions.Count(a => a) < 3;
		#endregion

		#region Sync
		/// <summary>
		/// Extends the explorer list with the explorer flag itself, giving five entries. Example:
		/// subtresor sharing and email notification true, link entries false, folder synced:
		/// explorer shows (2 &lt; 3), so the sync list holds 3 trues and sync is hidden.
		/// </summary>
		public List<bool> SyncVisibilityConditions => OpenInExplorerVisibilityConditions.Also(it => it.Add(IsOpenInExplorerVisible));

		public bool IsSyncOriginalVisible => CanSelectiveSyncThisFolder && !IsTrashed && !IsInHiddenTresor;

		public bool IsSyncVisible => IsSyncOriginalVisible && SyncVisibilityConditions.Count(a => a) < 3;
		#endregion

		#region Download
		/// <summary>
		/// Adds the sync flag for six entries; in the example above download also sees 3 trues and
		/// is hidden.
		/// </summary>
		public List<bool> IsDownloadVisibleConditions => SyncVisibilityConditions.Also(it => it.Add(IsSyncVisible));

		public bool IsDownloadOriginalVisible => !IsSyncedLocally;

		public bool IsDownloadVisible => IsDownloadOriginalVisible && IsDownloadVisibleConditions.Count(b => b) < 3;
		#endregion

		#region Icons
		/// <summary>
		/// Each icon is built on first read from the current IconText and rebuilt after Reset, so
		/// changing IconText alone does not change a shown image.
		/// </summary>
		private readonly ResettableLazy<ImageSource> _iconList;
		public new ImageSource IconList => _iconList.Value;

		private readonly ResettableLazy<ImageSource> _iconHero;
		public new ImageSource IconHero => _iconHero.Value;

		private readonly ResettableLazy<ImageSource> _iconGrid;
		public new ImageSource IconGrid => _iconGrid.Value;

		private string shareText;
		public string ShareText
		{
			get => shareText;
			private set
			{
				// Ordinal comparison avoids a change notification when the text is unchanged.
				if (string.Equals(shareText, value, StringComparison.Ordinal))
				{
					return;
				}

				shareText = value;
				NotifyPropertyChanged(nameof(ShareText));
			}
		}

		private string iconText;
		public string IconText
		{
			get => iconText;
			private set
			{
				if (string.Equals(iconText, value, StringComparison.Ordinal))
				{
					return;
				}

				iconText = value;
				NotifyPropertyChanged(nameof(IconText));
			}
		}
		#endregion

		/// <summary>
		/// Outside a hidden tresor edits are always shown; inside one they need the nearest parent
		/// link to be an enabled directory link, and no link at all hides them.
		/// </summary>
		public bool AreEditActionsVisible
		{
			get
			{
				if (!IsInHiddenTresor)
				{
					return true;
				}

				var closestParentFolderLink = LiveLinkService.GetClosestParentFolderLink(TresorId, RelPath);

				if (closestParentFolderLink == null)
				{
					return false;
				}

				return closestParentFolderLink.Proto.IsDirectory && closestParentFolderLink.Proto.State == LiveLinkState.Types.State.Enabled;
			}
		}

		/// <summary>
		/// Parameterless constructor: no tresor or path, and it sets no icons or commands, leaving
		/// the icon lazies unset and every command property null.
		/// </summary>
		public FsDirectoryViewModel()
		{
			Type = PathType.Directory;

			InnerItem = new RelPathInfo
			{
				HasThumbnail = RelPathInfo.Types.ThumbnailPresence.HasThumbnailNo,
				IsDirectory = true,
				LiveLinkId = 0,
				Name = "TestDirectory.txt",
				Status = RelPathInfo.Types.Status.StatusProcessed
			};
		}

		/// <summary>
		/// The directory at relPath itself (the one the browser shows). Without path info, one is made
		/// from the path's name and the trash flag.
		/// </summary>
		public FsDirectoryViewModel(TresorId tresorId, string relPath, bool isTrash, RelPathInfo relPathInfo)
			: this(tresorId, relPath.GetParentRelPathOrEmpty(), relPathInfo ?? new RelPathInfo { Name = relPath.GetFileName(), IsDirectory = true, IsTrash = isTrash })
		{
		}

		/// <summary>
		/// Main constructor; the public overload above passes the parent of relPath here, so
		/// RelPath on the base names the folder itself.
		/// </summary>
		public FsDirectoryViewModel(TresorId tresorId, string parentRelPath, RelPathInfo relPathInfo) : base(tresorId, parentRelPath, relPathInfo)
		{
			// IconText must have a value before the lazies are created, because their factories
			// read it when first evaluated.
			IconText = "folder";

			_iconList = new ResettableLazy<ImageSource>(() => new MultiDpiExtension(ImagePathList(IconText)).MyProvideValue(), LazyThreadSafetyMode.ExecutionAndPublication);
			_iconHero = new ResettableLazy<ImageSource>(() => new MultiDpiExtension(ImagePathHero(IconText)).MyProvideValue(), LazyThreadSafetyMode.ExecutionAndPublication);
			_iconGrid = new ResettableLazy<ImageSource>(() => new MultiDpiExtension(ImagePathGrid(IconText)).MyProvideValue(), LazyThreadSafetyMode.ExecutionAndPublication);

			Type = PathType.Directory;
			Description = Properties.Resources.CloudBrowser_FolderDescription;
			// Forces icon notifications so bindings made before construction ends pick up the
			// first image.
			UpdateShareTextAndIcon(forceNotify: true);

			// Commands are created last, after Type and the icon state are set.
			InitCommands();
		}

		/// <summary>
		/// Asks SubfolderUtil for the icon tag and share text for this path and InnerItem, then
		/// drops cached images. Without forceNotify only ShareText and IconText notify on change;
		/// UpdateInnerItem relies on its own all-property notification for the images.
		/// </summary>
		private void UpdateShareTextAndIcon(bool forceNotify = false)
		{
			var (iconText, shareText) = SubfolderUtil.GetFolderImageTagAndShareText(TresorId, RelPath, InnerItem);
			ShareText = shareText;
			IconText = iconText;

			_iconList.Reset();
			_iconHero.Reset();
			_iconGrid.Reset();

			if (forceNotify)
			{
				NotifyPropertyChanged(nameof(IconList));
				NotifyPropertyChanged(nameof(IconHero));
				NotifyPropertyChanged(nameof(IconGrid));
			}
		}

		/// <summary>
		/// Returns an empty string for folders not synced locally; otherwise joins the sync root,
		/// converted from UNC form, with the sync-relative path the core reports for RelPath.
		/// </summary>
		public async Task<string> GetFullFsPathIfSyncedAsync()
		{
			if (!IsSyncedLocally)
			{
				return string.Empty;
			}

			var syncPathNonUnc = FsPathUtils.ToNonUncPath(Context.SyncPath);
			var syncRelPath = (await Core.Master.GetSyncRelPathAsync(TresorId, RelPath)).Result;
			return MyPath.Combine(true, syncPathNonUnc, syncRelPath.Path);
		}

		/// <summary>
		/// Swaps in a context built for this folder's tresor, path and trash state. Any change on
		/// it raises a notification with an empty name, which WPF treats as all properties changed,
		/// since many flags here read Context.
		/// </summary>
		public void SetupDynamicContext()
		{
			Context = SimpleIoc.Default.GetInstance<ICloudBrowserContextDynamicFactory>().PrepareDynamicContextViewModel(TresorId, RelPath, IsTrashed);
			Context.PropertyChanged += (sender, args) => { NotifyPropertyChanged(string.Empty); };
		}

		/// <summary>
		/// Every service lookup happens inside the command bodies, so a service registered after
		/// construction is still found when the command runs.
		/// </summary>
		private void InitCommands()
		{
			DownloadFolderCommand = new AsyncDelegateCommand(async arg =>
			{
				UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v2_CloudBrowser_RightClick_DownloadDirectory);
				await SimpleIoc.Default.GetInstance<ICloudBrowserService>().DownloadItemsAsync(TresorId, new List<IFsEntryViewModel>(new List<FsEntryViewModel>() { this }));
			});

			// The command parameter must be a MetricsSource; the unboxing cast throws for null or
			// any other type.
			DeleteFolderCommand = new AsyncDelegateCommand(async arg =>
			{
				await SimpleIoc.Default.GetInstance<ICloudBrowserService>().DeleteItemsAsync(TresorId, new List<IFsEntryViewModel>(new List<FsEntryViewModel>() { this }), (MetricsSource)arg);
			});

			// Unsynced folders get an error dialog and stop here. A path that FixPathIfTooLong
			// reports as too long shows a warning but is still opened afterwards with the path it
			// left in fullPath; only a missing directory stops before ProcessStart.
			OpenFolderLocallyCommand = new AsyncDelegateCommand(async arg =>
			{
				var dialogService = SimpleIoc.Default.GetInstance<IDialogService>();
				if (!IsSyncedLocally)
				{
					await dialogService.ShowMessageAsync(Properties.Resources.CloudBrowser_SelectiveSyncIgnoredFolderOpenError, iconType: MessageBoxIconTypes.Error, okText: Properties.Resources.MessageBox_OK);
					return;
				}

				var fullPath = await GetFullFsPathIfSyncedAsync();
				if (FsPathUtils.FixPathIfTooLong(ref fullPath))
				{
					await SimpleIoc.Default.GetInstance<IDialogService>().ShowMessageAsync(
						Properties.Resources.NewTresor_PathTooLong,
						Properties.Resources.CloudBrowser_DirectoryPathPossiblyTooLongDescription,
						Properties.Resources.MessageBox_OK,
						null,
						default,
						false,
						false,
						null,
						null,
						MessageBoxIconTypes.Warning);
				}
				else if (!Directory.Exists(fullPath))
				{
					await dialogService.ShowMessageAsync(Properties.Resources.CloudBrowser_OpenNonExistentFolder, iconType: MessageBoxIconTypes.Error, okText: Properties.Resources.MessageBox_OK);
					return;
				}

				CommonUtils.ProcessStart(fullPath);
			});

			ShareFolderTrueCommand = new AsyncDelegateCommand(async arg =>
			{
				await SimpleIoc.Default.GetInstance<ILiveLinkService>().CreateLiveLinkAsync(TresorId, RelPath, MetricsSourceUtils.FromObject(arg, MetricsSource.Unknown));
			});

			// Marking the mouse event handled stops the routed click from also reaching parent
			// elements, such as the list row, before the share dialog opens.
			ShareSubFolderCommand = new AsyncDelegateCommand(async args =>
			{
				if (args is MouseButtonEventArgs mouseArg)
				{
					mouseArg.Handled = true;
				}

				await SimpleIoc.Default.GetInstance<IDialogService>().ShowDialogShare(TresorId, RelPath);
			});

			// The metrics flow is recorded before sync starts, defaulting the source to
			// DetailsMore when the parameter is not a usable source.
			StartSelectiveSyncOnFolderCommand = new AsyncDelegateCommand(async arg =>
			{
				var metricsSource = MetricsSourceUtils.FromObject(arg, MetricsSource.DetailsMore);
				UserSessionLogger.Helper.AddFlow(MetricsFlow.SyncThisFolderFlow, ExtendedMetricsType.SyncThisFolder, metricsSource);

				var tresorService = SimpleIoc.Default.GetInstance<ITresorService>();
				await tresorService.StartSelectiveSyncOnFoldersAsync(TresorId, new List<string> { RelPath });
			});

			// One file-request service instance is captured for the commands that follow.
			var frService = SimpleIoc.Default.GetInstance<IFileRequestService>();

			// Does nothing when the folder has no file request; otherwise opens the one chosen by
			// GetFirstFileRequestLink.
			NavigateToFileRequest = new AsyncDelegateCommand(async _ =>
			{
				var firstRequestLink = GetFirstFileRequestLinkId();

				if (!firstRequestLink.HasValue)
				{
					return;
				}

				await frService.NavigateToFileRequestAsync(firstRequestLink.Value);
			});

			// Only a tuple of entry and metrics source is accepted; any other parameter is ignored
			// silently, and the entry part is unused.
			CreateFileRequestLinkCommand = new AsyncDelegateCommand(async arg =>
			{
				if (!(arg is Tuple<IFsEntryViewModel, MetricsSource> tuple))
					return;

				var (_, source) = tuple;
				await frService.CreateFileRequestAsync(source, TresorId, RelPath);
			});

			UploadFilesCommand = new AsyncDelegateCommand(async arg =>
			{
				var metricsSource = MetricsSourceUtils.FromObject(arg, MetricsSource.Unknown);
				await SelectAndUploadItemsAsync(isFolder: false, metricsSource);
			});

			UploadFolderCommand = new AsyncDelegateCommand(async arg =>
			{
				var metricsSource = MetricsSourceUtils.FromObject(arg, MetricsSource.Unknown);
				await SelectAndUploadItemsAsync(isFolder: true, metricsSource);
			});

			CreateFolderCommand = new DelegateCommand(_ =>
			{
				var metricsSource = MetricsSourceUtils.FromObject(_, MetricsSource.Unknown);
				MessengerInstance.Send(new MessengerMessages.CreateFolder(metricsSource));
			});

			// The parameter must be a CloudBrowserGroupingType; it is cast to SortType by its
			// numeric value, stored as the global sort mode, global state is awaited, and only
			// then is the grouping-change message sent.
			SetGroupingByCommand = new AsyncDelegateCommand(async arg =>
			{
				var sortType = (SortType)(CloudBrowserGroupingType)arg;
				App.Current.Global.GlobalSpecificData.SortMode = sortType;
				await CoreBase.GetGlobalStateAsync();

				MessengerInstance.Send(new MessengerMessages.CloudBrowserGroupingChanged((CloudBrowserGroupingType)arg));
			});

			// Exactly one request that is enabled means a click copies its link; several requests,
			// or a single disabled one, open the newest request instead. No requests completes at
			// once.
			ClickFileRequestLinkCommand = new AsyncDelegateCommand(source =>
			{
				var allRequests = GetFileRequestLinks();
				var requestLink = GetFirstFileRequestLink();

				if (requestLink == null)
				{
					return ViewModelBase.CompletedTask;
				}

				if (allRequests.Count == 1 && requestLink.Proto.State == FileRequestLinkState.Types.State.Enabled)
				{
					var metricsSource = MetricsSourceUtils.FromObject(MetricsSourceUtils.FromObject(source, MetricsSource.Unknown), MetricsSource.Unknown);
					return frService.CopyLinkAsync(metricsSource, requestLink.Id);
				}

				return frService.NavigateToFileRequestAsync(requestLink.Id);
			});

			OpenInEngageCommand = new AsyncDelegateCommand(async source =>
			{
				var navigationService = SimpleIoc.Default.GetInstance<INavigationService>();

				await navigationService.OpenInEngageAsync(source, TresorId, CreateDataRoomDeepLink.Types.DeepLinkTarget.Selection, RelPath);
			});
		}

		/// <summary>
		/// Uploads are refused into the trash with a toast. The folder picker yields a one-element
		/// array, so a cancelled pick shows as a single null or empty path and returns quietly; if
		/// any chosen path no longer exists, nothing is uploaded.
		/// </summary>
		private async Task SelectAndUploadItemsAsync(bool isFolder, MetricsSource source)
		{
			var toastManager = SimpleIoc.Default.GetInstance<IToastManager>();

			if (IsTrash)
			{
				toastManager.ShowToastNotification(Properties.Resources.Toast_CannotUploadIntoTrash, MessageBoxIconTypes.Error);
				return;
			}

			string[] itemPaths;

			if (isFolder)
			{
				var folderPath = CommonUtils.ChooseFolderPath();
				itemPaths = new[] { folderPath };
			}
			else
			{
				itemPaths = CommonUtils.ChooseFilePaths();
			}

			if (itemPaths == null || itemPaths.Length == 0 || (itemPaths.Length == 1 && string.IsNullOrEmpty(itemPaths.First())))
			{
				return;
			}

			var doItemsExist = itemPaths.All(x => Directory.Exists(x) || File.Exists(x));
			if (!doItemsExist)
			{
				await SimpleIoc.Default.GetInstance<IDialogService>().ShowMessageAsync(Properties.Resources.EncryptedLinkErrorMessage_EarlyCheck_Nonexistent, iconType: MessageBoxIconTypes.Error, okText: Properties.Resources.MessageBox_OK);
				return;
			}

			var uploadService = SimpleIoc.Default.GetInstance<IUploadService>();
			await uploadService.UploadItemsAsync(TresorId, RelPath, itemPaths.ToList(), source);
		}

		/// <summary>
		/// Equal info is ignored; otherwise icons and share text are recomputed and every binding
		/// is refreshed, because the flags depend on InnerItem.
		/// </summary>
		public override void UpdateInnerItem(RelPathInfo changedItem)
		{
			if (InnerItem.Equals(changedItem))
			{
				return;
			}

			InnerItem = changedItem;
			UpdateShareTextAndIcon();
			NotifyPropertyChanged(string.Empty);
		}

		/// <summary>
		/// Passing null usages leaves the filtering by link usage to the live link service.
		/// </summary>
		public bool HasLinkInside(LiveLinkState.Types.LinkUsage[] usages = null)
		{
			var livelinkService = SimpleIoc.Default.GetInstance<ILiveLinkService>();
			return livelinkService.HasActiveLiveLinkInsideFolder(TresorId, RelPath, usages);
		}

		public bool HasInvitationLinkInside()
		{
			return SubfolderUtil.HasThisOrAnyChildInvitationLink(TresorId, RelPath);
		}

		public bool HasLockInside()
		{
			var lockService = SimpleIoc.Default.GetInstance<ILockService>();
			return lockService.HasLockInsideFolder(TresorId, RelPath);
		}

		/// <summary>
		/// Gives the lock column 75 units when the context reports a locked file, else collapses it
		/// to zero width.
		/// </summary>
		public GridLength LockColumnWidth => new GridLength(HasLockedFile ? 75 : 0);

		public bool HasLockedFile => Context.HasLockedFile;

		public bool HasLockByOtherInside()
		{
			var lockService = SimpleIoc.Default.GetInstance<ILockService>();
			return lockService.HasLocksByOthersInsideFolder(TresorId, RelPath);
		}

		public Id? GetFirstFileRequestLinkId()
		{
			var link = GetFirstFileRequestLink();

			return link?.Id;
		}

		/// <summary>
		/// Picks the request with the latest upload date; ties fall to the alphabetically first
		/// title, then the lowest database id, so the choice stays stable between calls.
		/// </summary>
		public ProtoWrapper<FileRequestLinkState> GetFirstFileRequestLink()
		{
			var allRequests = GetFileRequestLinks();

			if (allRequests.IsEmpty())
			{
				return null;
			}

			return allRequests
				.OrderByDescending(frl => frl.Proto.LastUploadedDate)
				.ThenBy(frl => frl.Proto.Title)
				.ThenBy(frl => frl.Proto.DatabaseId)
				.First();
		}

		/// <summary>
		/// Matches only requests on exactly this path, not on subfolders; CanMove also checks
		/// descendants.
		/// </summary>
		public List<ProtoWrapper<FileRequestLinkState>> GetFileRequestLinks()
		{
			return CoreService.Cache.FileRequests.Values
				.Where(x => x.TresorId == TresorId && x.Proto.Path == RelPath)
				.ToList();
		}

		/// <summary>
		/// Clears the drop highlight before the upload starts, and tags the upload as drag and
		/// drop.
		/// </summary>
		public async Task HandleDroppedFilesAsync(string[] filesDropped)
		{
			IsDropTargetForNow = false;
			var uploadService = SimpleIoc.Default.GetInstance<IUploadService>();
			await uploadService.UploadItemsAsync(TresorId, RelPath, filesDropped.ToList(), MetricsSource.DragAndDrop);
		}

		public override CloudBrowserGroupType GroupType => CloudBrowserGroupType.Directory;

		public override string NameSorting => GuiName;

		/// <summary>
		/// Every folder sorts with a date of zero, so folders tie among themselves on modification
		/// date.
		/// </summary>
		public override long ModificationDateSorting => 0;

		public override string PathSorting => ParentRelPath;

		/// <summary>
		/// Counts sharing kinds from 0 to 2: a folder with an active link and a file request sorts
		/// as 2, one with only a link as 1.
		/// </summary>
		public override uint SharingSorting
		{
			get
			{
				uint c = 0u;
				if (HasActiveLink)
				{
					c++;
				}
				if (HasFileRequestLink)
				{
					c++;
				}
				return c;
			}
		}

		/// <summary>
		/// Folders sort by child count rather than byte size.
		/// </summary>
		public override ulong SizeSorting => ChildrenCount;

		public override void HandleDoubleClick()
		{
			var cloudBrowserService = SimpleIoc.Default.GetInstance<ICloudBrowserService>();
			// Passes true for trashed folders and null otherwise, instead of false, when opening
			// the browser at this folder.
			cloudBrowserService.OpenCloudBrowserAsync(TresorId, RelPath, IsTrash ? true : null, "", false, false, null, MetricsSource.Unknown);
		}

		public override SelectedContentType GetContentType()
		{
			return SelectedContentType.Directory;
		}

		public override string ToString()
		{
			return Name;
		}

		/// <summary>
		/// Checks in order: a share on this folder or any child, then a file request on this folder
		/// or below it, and only then the base rules, so the first hit decides the result.
		/// </summary>
		public override CanMoveResult CanMove()
		{
			if (SubfolderUtil.IsThisOrAnyChildShared(TresorId, RelPath))
			{
				return CanMoveResult.IsShared;
			}

			if (CoreService.Cache.FileRequests.Any(fr => fr.Value.TresorId == TresorId && (RelPath == fr.Value.Proto.Path || RelPathUtils.IsParentOf(RelPath, fr.Value.Proto.Path))))
			{
				return CanMoveResult.HasFileRequest;
			}

			return base.CanMove();
		}

		/// <summary>
		/// Builds a relative image path from the icon tag, for example "folder" gives
		/// "../Images/simpleview/win-folder-list.png".
		/// </summary>
		private static string ImagePathList(string name) => $"../Images/simpleview/win-{name}-list.png";
		private static string ImagePathHero(string name) => $"../Images/simpleview/win-{name}-hero.png";
		private static string ImagePathGrid(string name) => $"../Images/simpleview/win-{name}-grid.png";
	}
}
