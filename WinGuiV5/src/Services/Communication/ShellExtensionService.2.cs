/*
 * Serves the desktop shell's context menu over a named pipe. GetMenuItemsAsync deserializes a
 * request naming the clicked paths and builds a menu from several inputs: the login state, whether
 * the first path is a directory, the tresor it resolves to, that tresor's sharing and edit rights,
 * active live links and file locks. It then sends the menu back to the client as JSON.
 * HandleCommandAsync receives the chosen item's name followed by the same request JSON, and mostly
 * dispatches it by queuing UI work on the GUI dispatcher at idle priority. Initialize supplies the
 * pipe server that is restarted on send failures, and the language that UpdateCulture applies
 * while resource strings are read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;
using GalaSoft.MvvmLight.Ioc;
using Newtonsoft.Json;
using SmartFormat;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.NamedPipe;
using WinGuiV5.Services.Share;
using WinGuiV5.ShellCommunicator;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Services.Communication
{
	public class ShellExtensionService : IShellExtensionService
	{
		#region Private members

		private readonly ICoreService _coreService;
		private readonly ILoginService _loginService;
		private readonly ILiveLinkService _liveLinkService;
		private readonly IWindowService _windowService;
		private readonly ILockService _lockService;
		private readonly ICloudBrowserService _cloudBrowserService;
		private readonly IFsPathResolverService _fsPathResolver;
		private readonly IFileRequestService _fileRequestService;

		/// <summary>
		/// Set by Initialize; GetMenuItemsAsync restarts it when a reply cannot be written to the
		/// client.
		/// </summary>
		private NamedPipeServer pipeServer;
		/// <summary>
		/// Automatic leaves the thread's UI culture untouched; English and German switch it in
		/// UpdateCulture.
		/// </summary>
		private SelectableLanguage selectedLanguage;
		/// <summary>
		/// UI culture saved by UpdateCulture so SetCurrentCulture can restore it; stays null until
		/// English or German has been applied once, and is never cleared afterwards.
		/// </summary>
		private System.Globalization.CultureInfo oldUCi;

		#endregion Private members

		#region Public methods

		/// <summary>
		/// Only stores the injected services; nothing is usable for pipe replies until Initialize
		/// has also been called.
		/// </summary>
		public ShellExtensionService(ICoreService coreService, ILoginService loginService, ILiveLinkService liveLinkService,
			IWindowService windowService, ILockService lockService, IFsPathResolverService fsPathResolver, ICloudBrowserService cloudBrowserService, IFileRequestService fileRequestService)
		{
			_coreService = coreService;
			_loginService = loginService;
			_liveLinkService = liveLinkService;
			_windowService = windowService;
			_lockService = lockService;
			_cloudBrowserService = cloudBrowserService;
			_fileRequestService = fileRequestService;
			_fsPathResolver = fsPathResolver;
		}

		/// <summary>
		/// The UpdateCulture call here has no matching SetCurrentCulture, so the thread that calls
		/// Initialize keeps the chosen culture.
		/// </summary>
		public void Initialize(NamedPipeServer namedPipeServer, SelectableLanguage language)
		{
			pipeServer = namedPipeServer;
			selectedLanguage = language;
			UpdateCulture();
		}

		/// <summary>
		/// The culture is switched only around GetMenuItemsInner, so resource-based titles come out
		/// in the selected language and the thread's previous UI culture is back before
		/// serialization. ShowMenu is false for an empty list, for example when GetMenuItemsInner
		/// caught an exception before adding any item.
		/// </summary>
		public async Task GetMenuItemsAsync(NamedPipeServer.Client client, string message)
		{
			var request = JsonConvert.DeserializeObject<ShellExtGetFileMenuRequest>(message);
			UpdateCulture();
			var menuItems = GetMenuItemsInner(request);
			SetCurrentCulture();
			var json = JsonConvert.SerializeObject(new ShellExtGetFileMenuResult
			{
				MenuItems = menuItems.ToArray(),
				ShowMenu = menuItems.Count > 0
			}
			);

			// Timeout and broken-pipe errors restart the pipe server with a reason text. Any other
			// failure is only logged, and the method completes without rethrowing.
			try
			{
				await MessageStreamImplementation.SendMessageAsync(client, json);
			}
			catch (TimeoutException)
			{
				pipeServer.Restart("timeout");
			}
			catch (IOException)
			{
				pipeServer.Restart("pipe broken");
			}
			catch (Exception ex)
			{
				await App.Current.Logger.LogErrorAsync("Failed to send message via pipe!", ex);
			}
		}

		#endregion Public methods

		#region Private methods

		/// <summary>
		/// While logged out, the result is always the single openZenlavo item. Otherwise one branch
		/// is chosen by item kind: the Tresors base folder, a tresor root, a folder inside a
		/// tresor, a folder outside any tresor, or a file. Any exception is logged and the items
		/// gathered so far are returned.
		/// </summary>
		private List<MenuItem> GetMenuItemsInner(ShellExtGetFileMenuRequest request)
		{
			var items = new List<MenuItem>();

			if (!_loginService.IsLoggedIn)
			{
				items.Add(new MenuItem
				{
					Name = "openZenlavo",
					Title = Properties.Resources.ShellExtension_OpenZenlavo,
					ShowIcon = true,
					IsExternalIcon = false,
					IconIndex = 0
				});

				return items;
			}

			try
			{
				// Only the first selected path is considered. An empty FileNames makes First
				// throw, which the outer catch turns into an empty menu.
				string itemPath = request.FileNames.First();
				bool isDirectory;
				try
				{
					// GetAttributes throws for missing or non-file-system paths, and those are
					// then handled as files.
					isDirectory = (File.GetAttributes(itemPath) & FileAttributes.Directory) != 0;
				}
				catch
				{
					isDirectory = false;
				}

				var resolvedPath = _fsPathResolver.ResolvePath(itemPath);
				// When the path resolves to no tresor, tresorId falls back to its default value
				// and relativePath to null.
				TresorId tresorId = resolvedPath?.Item1 ?? default(TresorId);
				string relativePath = resolvedPath?.Item2;
				// Tresor state is looked up only when a tresor id is present; it is also null when
				// the cache entry or its proto is missing.
				var tresorState = !tresorId.HasValue ? null : _coreService.Cache.Tresors[tresorId]?.Proto;

				// An empty relative path, as for a tresor root, skips the lookup, so the root
				// folder always gets the "no link" title here.
				bool hasLink = tresorId.HasValue && !string.IsNullOrEmpty(relativePath) && HasLink(tresorId, relativePath);
				ProtoWrapper<FileLockState> protoLockState = _lockService.GetFileLockState(itemPath);
				// Any lock state returned counts as the file being edited; isMe then tells the
				// user's own lock apart from someone else's.
				bool isBeenEditedAlready = protoLockState != null;
				bool isMe = protoLockState?.Proto?.User?.IsMe == true;
				string copyLinkText = hasLink
					? Properties.Resources.LL_CopyLink
					: Properties.Resources.LL_NoLinkShareDetails;
				var isShared = tresorState != null && tresorState.IsShared();
				var canEdit = tresorState?.CanEdit ?? false;
				// Locking is available only when CanUseFileLocking holds the default error code.
				// Lock items further need a shared tresor the user can edit.
				var isFileLockingFeatureAvailable = _coreService.Cache.UserspaceState.CanUseFileLocking == default(Error.Types.ErrorCode);
				var showFileLockingContextItems = isShared && canEdit && isFileLockingFeatureAvailable;

				if (isDirectory)
				{
					// Compares the folder with the Tresors folder under the user profile's
					// .zenlavo directory, case-insensitively and with trailing backslashes
					// trimmed. For example "...\.zenlavo\Tresors\" matches "...\.zenlavo\Tresors".
					// An invalid path makes GetFullPath throw into the outer catch.
					if (string.Compare(Path.GetFullPath(MyPath.Combine(true, Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".zenlavo/Tresors"))
						.TrimEnd('\\'),
						Path.GetFullPath(itemPath).TrimEnd('\\'), StringComparison.InvariantCultureIgnoreCase) == 0)
					{
						items.Add(new MenuItem
						{
							Name = "openZenlavo",
							Title = Properties.Resources.ShellExtension_OpenZenlavo,
							ShowIcon = true,
							IsExternalIcon = false,
							IconIndex = 0
						});
					}
					else if (IsSameTresorDir(itemPath))
					{
						// Trying to run menu item on a tresor root folder
						items.Add(new MenuItem
						{
							Name = "shareTresor",
							Title = Properties.Resources.ShellExtension_ShareTresor,
							ShowIcon = true,
							IsExternalIcon = false,
							IconIndex = 0
						});

						// The title says "copy link" only when HasLink found an active link; for
						// the root it is always the no-link text, as noted above.
						items.Add(new MenuItem
						{
							Name = "createLinkForTresor",
							Title = copyLinkText,
							ShowIcon = true,
							IsExternalIcon = false,
							IconIndex = 0
						});

						// File requests are offered only when the service reports they can be
						// created, both here and for sub-folders.
						if (_fileRequestService.CanCreateFileRequests())
						{
							items.Add(new MenuItem
							{
								Name = "createFileRequest",
								Title = Properties.Resources.FRL_CreateFileRequestLinkBtnTitle,
								ShowIcon = true,
								IsExternalIcon = false,
								IconIndex = 0
							});
						}

						// The copy-path item for a tresor is offered only when the tresor is
						// shared.
						if (isShared)
						{
							items.Add(new MenuItem
							{
								Name = "zenlavoPathForTresor",
								Title = Properties.Resources.MainWindow_TresorButton_CopyTresorPath,
								ShowIcon = true,
								IsExternalIcon = false,
								IconIndex = 0
							});
						}
					}
					else if (tresorId.HasValue)
					{
						// Trying to run menu item on a folder of a tresor
						items.Add(new MenuItem
						{
							Name = "getLinkFolder",
							Title = copyLinkText,
							ShowIcon = true,
							IsExternalIcon = false,
							IconIndex = 0
						});

						if (_fileRequestService.CanCreateFileRequests())
						{
							items.Add(new MenuItem
							{
								Name = "createFileRequest",
								Title = Properties.Resources.FRL_CreateFileRequestLinkBtnTitle,
								ShowIcon = true,
								IsExternalIcon = false,
								IconIndex = 0
							});
						}

						if (isShared)
						{
							items.Add(new MenuItem
							{
								Name = "zenlavoPathForFolder",
								Title = Properties.Resources.MainWindow_TresorButton_CopyTresorPath,
								ShowIcon = true,
								IsExternalIcon = false,
								IconIndex = 0
							});
						}
					}
					else
					{
						// Trying to run menu item on a folder that is not in a tresor
						items.Add(new MenuItem
						{
							Name = "createTresor",
							Title = Properties.Resources.ShellExtension_CreateTresor,
							ShowIcon = true,
							IsExternalIcon = false,
							IconIndex = 0
						});

						// Folders outside any tresor can still get an encrypted link;
						// HandleCommandAsync creates it from the raw path.
						items.Add(new MenuItem
						{
							Name = "getEncryptedLink",
							Title = copyLinkText,
							ShowIcon = true,
							IsExternalIcon = false,
							IconIndex = 0,
						});
					}
				}
				else
				{
					// tresorState is also null when the tresor resolved but has no cached state,
					// and that case is allowed as well.
					var allowedToGetEncryptedLink = tresorState?.CanCreateFileLiveLink ?? true; //if null it is not in a tresor, so we allow
					if (allowedToGetEncryptedLink)
					{
						items.Add(new MenuItem
						{
							Name = "getEncryptedLink",
							Title = copyLinkText,
							ShowIcon = true,
							IsExternalIcon = false,
							IconIndex = 0,
							IconPath = null,
							SubMenus = null
						});
					}

					//If trying to run it on a file in a tresor
					if (tresorId.HasValue && isShared)
					{
						// Shown for every file in a shared tresor, independent of the locking
						// feature.
						items.Add(new MenuItem
						{
							Name = "zenlavoPathForFile",
							Title = Properties.Resources.MainWindow_TresorButton_CopyTresorPath,
							ShowIcon = true,
							IsExternalIcon = false,
							IconIndex = 0
						});

						// Three exclusive states follow: not locked offers locking, locked by the
						// user offers unlocking, and locked by someone else shows who holds the
						// lock.
						if (showFileLockingContextItems)
						{
							if (!isBeenEditedAlready)
							{
								// The digit ending each name is what HandleCommandAsync maps back
								// to a duration of 20 minutes, 1, 3 or 24 hours. The numbers
								// formatted into these titles must stay in step with that mapping.
								var subItems = new List<MenuItem>
								{
									new MenuItem
									{
										Name = "markAsEditingSub1",
										Title = Properties.Resources.CloudBrowser_FileContextMenu_Lock_For_Minutes.FormatSmart(20),
										ShowIcon = false,
										IsExternalIcon = false,
										IconIndex = 0,
										IconPath = null
									},
									new MenuItem
									{
										Name = "markAsEditingSub2",
										Title = Properties.Resources.CloudBrowser_FileContextMenu_Lock_For_Hours.FormatSmart(1),
										ShowIcon = false,
										IsExternalIcon = false,
										IconIndex = 0,
										IconPath = null
									},
									new MenuItem
									{
										Name = "markAsEditingSub3",
										Title = Properties.Resources.CloudBrowser_FileContextMenu_Lock_For_Hours.FormatSmart(3),
										ShowIcon = false,
										IsExternalIcon = false,
										IconIndex = 0,
										IconPath = null
									},
									new MenuItem
									{
										Name = "markAsEditingSub4",
										Title = Properties.Resources.CloudBrowser_FileContextMenu_Lock_For_Hours.FormatSmart(24),
										ShowIcon = false,
										IsExternalIcon = false,
										IconIndex = 0,
										IconPath = null
									}
								};

								items.Add(new MenuItem
								{
									Name = "markAsEditing",
									Title = Properties.Resources.CloudBrowser_FileContextMenu_Lock,
									ShowIcon = true,
									IsExternalIcon = false,
									IconIndex = 0,
									IconPath = null,
									SubMenus = subItems.ToArray()
								});
							}
							else if (isMe)
							{
								items.Add(new MenuItem
								{
									Name = "finishEditing",
									Title = Properties.Resources.CloudBrowser_FileContextMenu_UnLock,
									ShowIcon = true,
									IsExternalIcon = false,
									IconIndex = 0,
									IconPath = null
								});
							}
							else
							{
								// protoLockState is non-null here because isBeenEditedAlready is
								// true. The lock holder's info becomes the item title.
								var lockViewModel = new LockerViewModel(protoLockState.Proto);
								items.Add(new MenuItem
								{
									Name = "editorInfo",
									Title = lockViewModel.ShellExtensionInfo,
									ShowIcon = true,
									IsExternalIcon = false,
									IconIndex = 0,
									IconPath = null
								});
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// The log call is not awaited, so building the reply is not delayed by logging.
				TaskUtilities.FireAndForgetQuietAsync(App.Current.Logger.LogErrorAsync("GetMenuItemInner exception", ex), null);
			}

			return items;
		}

		/// <summary>
		/// The text before the first space is the command; the remainder stays in message and is
		/// parsed as the request JSON.
		/// </summary>
		public async Task HandleCommandAsync(string message)
		{
			string command = StringUtils.PopFirstToken(ref message, ' ');

			// While logged out, only the commands that bring up the main window are acted on.
			// Every other command is dropped silently, because the menu offered in this state only
			// contains "openZenlavo".
			if (!_loginService.IsLoggedIn)
			{
				switch (command)
				{
					case "showUp":
					case "openZenlavo":
					{
						await DispatcherExtensions.RunOnGuiAsync(() =>
						{
							_windowService.ShowAndActivate();
						}, DispatcherPriority.ApplicationIdle);
						break;
					}
				}

				return;
			}

			// Unlike menu building, nothing here catches a malformed request or an empty
			// FileNames; those exceptions reach the caller.
			var request = JsonConvert.DeserializeObject<ShellExtGetFileMenuRequest>(message);
			string path = request.FileNames.First();
			WebDavUiHandler.IsAvailableOnDrivePath(path);
			var resolvedPath = _fsPathResolver.ResolvePath(path);
			TresorId tresorId = resolvedPath?.Item1 ?? default(TresorId);
			string relativePath = resolvedPath?.Item2;
			// The lock is looked up only for resolved tresors and is used only by finishEditing.
			ProtoWrapper<FileLockState> fileLockState = tresorId == default(TresorId) ? null : GetLock(tresorId, relativePath);

			switch (command)
			{
				case "createFileRequest":
				{
					// Most cases queue their work on the GUI thread at ApplicationIdle and do not
					// await it, so this method returns before the window or dialog appears.
					TaskUtilities.FireAndForgetQuietAsync(DispatcherExtensions.RunOnGuiAsync(async () =>
					{
						_windowService.ShowAndActivate();
						await _fileRequestService.CreateFileRequestAsync(MetricsSource.ShellExtension, path);
					}, DispatcherPriority.ApplicationIdle));
					break;
				}
				case "markAsEditingSub1":
				case "markAsEditingSub2":
				case "markAsEditingSub3":
				case "markAsEditingSub4":
				{
					TaskUtilities.FireAndForgetQuietAsync(DispatcherExtensions.RunOnGuiAsync(async () =>
					{
						// Example: "markAsEditingSub3" ends in '3', giving index 3 and 3 * 60 * 60
						// = 10800 seconds. Any other last character falls through to 24 hours, but
						// only these four names reach here.
						var lastCharOfCommand = command.Last();
						var index = lastCharOfCommand == '1' ? 1
							: lastCharOfCommand == '2' ? 2
							: lastCharOfCommand == '3' ? 3
							: 4;
						int timeInSec = index == 1 ? 20 * 60
							: index == 2 ? 60 * 60
							: index == 3 ? 3 * 60 * 60
							: 24 * 60 * 60;
						await _lockService.LockFileAsync(tresorId, relativePath, timeInSec);
					}, DispatcherPriority.ApplicationIdle));
					break;
				}
				case "finishEditing":
				{
					// Without a cached FileLocked entry there is nothing to unlock and the command
					// is dropped. The remaining and initial durations come from the lock's view
					// model.
					if (fileLockState != null)
					{
						var lockViewModel = new LockerViewModel(fileLockState.Proto);
						TaskUtilities.FireAndForgetQuietAsync(DispatcherExtensions.RunOnGuiAsync(async () =>
						{
							await _lockService.UnlockFileAsync(tresorId, relativePath, lockViewModel.RemainingTime, lockViewModel.InitialTime);
						}, DispatcherPriority.ApplicationIdle));
					}

					break;
				}
				case "editorInfo":
				{
					TaskUtilities.FireAndForgetQuietAsync(DispatcherExtensions.RunOnGuiAsync(async () =>
					{
						_windowService.ShowAndActivate();
						await _cloudBrowserService.ShowFileInCloudBrowserAsync(tresorId, relativePath, false);
					}, DispatcherPriority.ApplicationIdle));
					break;
				}
				case "shareTresor":
				{
					// Each folder command first checks that the path is an existing directory and
					// returns silently otherwise.
					if (!Directory.Exists(path)) return;
					UserSessionLogger.Instance.LogLinkMetricAlways(ExtendedMetricsType.ExtendedMetrics_v5_ShareTresor_FromShellExtension, LinkMetricType.Tresor, false);
					TaskUtilities.FireAndForgetQuietAsync(DispatcherExtensions.RunOnGuiAsync(async () =>
					{
						_windowService.ShowAndActivate();
						await SimpleIoc.Default.GetInstance<ITresorService>().OpenTresorShareDialogAsync(tresorId, true);
					}, DispatcherPriority.ApplicationIdle));
					break;
				}
				case "seeActivity":
				{
					if (!Directory.Exists(path)) return;
					TaskUtilities.FireAndForgetQuietAsync(DispatcherExtensions.RunOnGuiAsync(async () =>
					{
						_windowService.ShowAndActivate();
						await SimpleIoc.Default.GetInstance<ITresorService>().OpenActivityWallAsync(tresorId);
					}, DispatcherPriority.ApplicationIdle));
					break;
				}
				case "getLinkFolder":
				{
					if (!Directory.Exists(path)) return;
					// An existing active link is copied to the clipboard instead of creating a new
					// one.
					if (_liveLinkService.HasActiveLiveLink(path))
					{
						string zenlavoFeAppPath = MyPath.BackFixPath(path, true);
						await GetLinkAsync(zenlavoFeAppPath);
					}
					else
					{
						// Metrics are recorded before creation, which runs later on the GUI
						// thread.
						UserSessionLogger.Instance.LogLinkMetricAlways(ExtendedMetricsType.ExtendedMetrics_v5_ShareTresor_FromShellExtension, LinkMetricType.Tresor, false);
						UserSessionLogger.Helper.AddFlow(MetricsFlow.LiveLinkFlow, ExtendedMetricsType.LinkCreated,
							MetricsSource.ShellExtension);
						TaskUtilities.FireAndForgetQuietAsync(DispatcherExtensions.RunOnGuiAsync(async () =>
						{
							_windowService.ShowAndActivate();
							await _liveLinkService.CreateLiveLinkAsync(path, MetricsSource.ShellExtension);
						}, DispatcherPriority.ApplicationIdle));
					}

					break;
				}
				case "createTresor":
				{
					if (!Directory.Exists(path)) return;
					TaskUtilities.FireAndForgetQuietAsync(DispatcherExtensions.RunOnGuiAsync(async () =>
					{
						_windowService.ShowAndActivate();
						await SimpleIoc.Default.GetInstance<ITresorService>().CreateTresorSilentlyAsync(MyPath.BackFixPath(path, true), false, MetricsSource.ShellExtension);
					}, DispatcherPriority.ApplicationIdle));
					break;
				}
				case "getEncryptedLink":
				{
					// WebDav URIs are converted to a local path before the existence checks; other
					// commands use the raw path.
					if (WebDavUiHandler.IsWebDavUri(path))
					{
						path = WebDavUiHandler.ConvertUriToPath(path);
					}

					if (!File.Exists(path) && !Directory.Exists(path)) return;
					if (_liveLinkService.HasActiveLiveLink(path))
					{
						await GetLinkAsync(path);
					}
					else
					{
						// If the core already reports a live link id for the path, the flow is
						// recorded as LinkCopied with "folder" or "file". Otherwise, including
						// when that query throws, it is recorded as LinkCreated with a count of 1
						// under "files" or "folders".
						bool flowAdded = false;
						if (tresorId != default(TresorId))
						{
							try
							{
								// After ConfigureAwait(false) the code may continue off the GUI
								// thread, which is why link creation below is marshalled through
								// RunOnGuiAsync.
								var relativePathInfo = await Core.Master.GetRelPathInfoAsync(tresorId, relativePath).ConfigureAwait(false);
								if (relativePathInfo.Result.LiveLinkIdWrapper != default(Id))
								{
									UserSessionLogger.Helper.AddFlow(MetricsFlow.LiveLinkFlow, ExtendedMetricsType.LinkCopied,
										MetricsSource.ShellExtension, relativePathInfo.Result?.IsDirectory ?? false ? "folder" : "file");
									flowAdded = true;
								}
							}
							catch
							{
								/*We do not care in case of failure, just do not add the flow as tresorId && relativePath were not ok*/
							}
						}

						if (!flowAdded)
						{
							UserSessionLogger.Helper.AddFlow(MetricsFlow.LiveLinkFlow, ExtendedMetricsType.LinkCreated,
								MetricsSource.ShellExtension);
							UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, File.Exists(path) ? "files" : "folders", "1");
						}

						// Unlike most cases, this GUI work is awaited, so the method finishes only
						// after link creation returns.
						await DispatcherExtensions.RunOnGuiAsync(async () =>
						{
							_windowService.ShowAndActivate();
							await _liveLinkService.CreateLiveLinkAsync(path, MetricsSource.ShellExtension);
						}, DispatcherPriority.ApplicationIdle);
					}

					break;
				}
				case "seeVersions":
				{
					// The cloud browser is first opened at the file's directory and name, and only
					// then is its version list shown.
					if (!File.Exists(path)) return;
					TaskUtilities.FireAndForgetQuietAsync(DispatcherExtensions.RunOnGuiAsync(async () =>
					{
						_windowService.ShowAndActivate();
						await _cloudBrowserService.OpenCloudBrowserAsync(tresorId, directory: relativePath.GetDirectoryName(false), fileName: relativePath.GetFileName(false));
						await _cloudBrowserService.ShowFileVersionsAsync(tresorId, relativePath);
					}, DispatcherPriority.ApplicationIdle));
					break;
				}
				case "zenlavoPathForTresor":
				{
					// The three copy-path commands differ only in the required item kind and the
					// metric "type". They copy first and then bring the window up, the reverse of
					// the other cases.
					if (!Directory.Exists(path) || tresorId == default(TresorId))
					{
						return;
					}

					UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_ZenlavoPath_CopyPathClicked, new Dictionary<string, string> { { "type", "tresor" }, { "location", "shell_extension" } });
					TaskUtilities.FireAndForgetQuietAsync(DispatcherExtensions.RunOnGuiAsync(async () =>
					{
						// Relative path can be empty as the root folder of the tresor was selected
						await SimpleIoc.Default.GetInstance<IZenlavoPathService>().CopyZenlavoPathAsync(tresorId, relativePath, false);
						_windowService.ShowAndActivate();
					}, DispatcherPriority.ApplicationIdle));

					break;
				}
				case "zenlavoPathForFolder":
				{
					if (!Directory.Exists(path) || tresorId == default(TresorId))
					{
						return;
					}

					UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_ZenlavoPath_CopyPathClicked, new Dictionary<string, string> { { "type", "folder" }, { "location", "shell_extension" } });
					TaskUtilities.FireAndForgetQuietAsync(DispatcherExtensions.RunOnGuiAsync(async () =>
					{
						await SimpleIoc.Default.GetInstance<IZenlavoPathService>().CopyZenlavoPathAsync(tresorId, relativePath, false);
						_windowService.ShowAndActivate();
					}, DispatcherPriority.ApplicationIdle));

					break;
				}
				case "zenlavoPathForFile":
				{

					if (!File.Exists(path) || tresorId == default(TresorId))
					{
						return;
					}

					UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_ZenlavoPath_CopyPathClicked, new Dictionary<string, string> { { "type", "file" }, { "location", "shell_extension" } });
					TaskUtilities.FireAndForgetQuietAsync(DispatcherExtensions.RunOnGuiAsync(async () =>
					{
						await SimpleIoc.Default.GetInstance<IZenlavoPathService>().CopyZenlavoPathAsync(tresorId, relativePath, false);
						_windowService.ShowAndActivate();
					}, DispatcherPriority.ApplicationIdle));

					break;
				}
				case "createLinkForTresor":
				{
					// CreateLinkForTresorAsync performs its own directory and resolution checks.
					TaskUtilities.FireAndForgetQuietAsync(CreateLinkForTresorAsync(path));
					break;
				}
				case "createTresorWithInvite":
				{
					if (!Directory.Exists(path)) return;
					TaskUtilities.FireAndForgetQuietAsync(DispatcherExtensions.RunOnGuiAsync(async () =>
					{
						_windowService.ShowAndActivate();
						await SimpleIoc.Default.GetInstance<ITresorService>().CreateTresorSilentlyAsync(path, true, MetricsSource.ShellExtension);
					}, DispatcherPriority.ApplicationIdle));
					break;
				}
				case "showUp":
				case "openZenlavo":
				{
					// While logged in, the window is shown through OpenZenlavo rather than the
					// idle-priority call used for logged-out users.
					OpenZenlavo();
					break;
				}
			}
		}

		/// <summary>
		/// A folder that already has an active link gets that link copied. Otherwise the folder is
		/// resolved to a tresor and a link is created for the tresor root, passed as an empty
		/// relative path. A missing directory or a path that does not resolve ends the call
		/// silently.
		/// </summary>
		private async Task CreateLinkForTresorAsync(string fsPath)
		{
			if (!Directory.Exists(fsPath))
				return;

			if (_liveLinkService.HasActiveLiveLink(fsPath))
			{
				await GetLinkAsync(fsPath);
				return;
			}

			var resolveResult = _fsPathResolver.ResolvePath(fsPath);
			if (resolveResult == null)
				return;

			await DispatcherExtensions.RunOnGuiAsync(async () =>
			{
				_windowService.ShowAndActivate();
				await _liveLinkService.CreateLiveLinkAsync(resolveResult.Item1, "", MetricsSource.ShellExtension);
			}, DispatcherPriority.ApplicationIdle);
		}

		private void OpenZenlavo()
		{
			// Uses the synchronous RunOnGui with no priority argument, unlike the idle-priority
			// calls elsewhere.
			DispatcherExtensions.RunOnGui(() =>
			{
				_windowService.ShowAndActivate();
			});
		}

		/// <summary>
		/// English sets en-US and German sets de-DE, each saving the previous UI culture first;
		/// Automatic and any other value change nothing. Exceptions are ignored, so a failure
		/// simply leaves the culture unchanged.
		/// </summary>
		private void UpdateCulture()
		{
			try
			{
				if (selectedLanguage == SelectableLanguage.Automatic)
				{
					return;
				}

				switch (selectedLanguage)
				{
					case SelectableLanguage.English:
						oldUCi = System.Threading.Thread.CurrentThread.CurrentUICulture;
						System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
						break;

					case SelectableLanguage.German:
						oldUCi = System.Threading.Thread.CurrentThread.CurrentUICulture;
						System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("de-DE");
						break;
				}
			}
			catch
			{
				// ignored
			}
		}

		/// <summary>
		/// Restores the last culture saved by UpdateCulture. When only Automatic was ever used,
		/// oldUCi is null and nothing changes.
		/// </summary>
		private void SetCurrentCulture()
		{
			try
			{
				if (oldUCi != null)
				{
					System.Threading.Thread.CurrentThread.CurrentUICulture = oldUCi;
				}
			}
			catch
			{
				// ignored
			}
		}

		/// <summary>
		/// Slashes are normalized to backslashes and empty segments are dropped. "X:\Name" gives 2
		/// segments and true; "X:\Name\Sub" gives 3 and false.
		/// </summary>
		private bool IsOneDepth(string relPath)
		{
			relPath = relPath.Replace('/', '\\');

			return relPath.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries).Length <= 2;
		}

		/// <summary>
		/// A folder counts as a tresor root in either of two ways. It can lie on the WebDav drive,
		/// with a last segment equal to some tresor's name and at most two segments. Or it can
		/// equal a synced tresor's sync path after BackFixPath normalization, compared
		/// case-insensitively.
		/// </summary>
		private bool IsSameTresorDir(string fullPath)
		{
			if (WebDavUiHandler.IsAvailableOnDrivePath(fullPath) && _coreService.Cache.Tresors.Any(x => x.Value != null && x.Value.Proto.Name == fullPath.GetFileName(true)) && IsOneDepth(fullPath))
				return true;

			if (_coreService.Cache.Tresors.Any(x => x.Value != null &&
				x.Value.Proto.SyncIsOn() &&
				MyPath.BackFixPath(fullPath, true).Equals(MyPath.BackFixPath(x.Value.Proto.SyncPathNonUnc(), true), StringComparison.InvariantCultureIgnoreCase)))
				return true;

			return false;
		}

		/// <summary>
		/// True only for an Active live link in the cache with the same tresor and a
		/// case-insensitively equal relative path.
		/// </summary>
		private bool HasLink(TresorId tresorId, string relativePath)
		{
			var existelLiveLink = _coreService.Cache.LiveLinks.Values.FirstOrDefault(x => x.TresorId == tresorId && x.Proto.RelPath.Equals(relativePath,
					StringComparison.InvariantCultureIgnoreCase) && x.Proto.State == LiveLinkState.Types.State.Active);
			return existelLiveLink != null;
		}

		/// <summary>
		/// Returns only entries in the FileLocked state, and null when none matches.
		/// </summary>
		private ProtoWrapper<FileLockState> GetLock(TresorId tresorId, string relativePath)
		{
			var existingLock = _coreService.Cache.Locks.Values.FirstOrDefault(x => x.TresorId == tresorId && x.Proto.RelPath.Equals(relativePath,
					StringComparison.InvariantCultureIgnoreCase) && x.Proto.State == FileLockState.Types.State.FileLocked);
			return existingLock;
		}

		/// <summary>
		/// Without a stored URL only a failure balloon is shown and no metrics are sent. Otherwise
		/// the URL goes to the clipboard on the GUI thread, a success balloon appears, and the
		/// LiveLinkFlow properties are filled before the flow is sent as LinkCopied.
		/// </summary>
		private async Task GetLinkAsync(string path)
		{
			var protoWrapper = _liveLinkService.GetExistingLiveLink(path);
			if (protoWrapper?.Proto?.Url == null)
			{
				NotifyIconManager.Instance.ShowBalloonTip("Zenlavo", Properties.Resources.Toast_FailedToCopyLinkMessage, null, -1, false, BalloonIcon.Info);
				return;
			}

			await DispatcherExtensions.RunOnGuiAsync(() => protoWrapper.Proto.Url.ClipboardSetText(), DispatcherPriority.ApplicationIdle);
			NotifyIconManager.Instance.ShowBalloonTip("Zenlavo", Properties.Resources.ELC_Finished, null, -1, false, BalloonIcon.Info);

			UserSessionLogger.Helper.AddOrUpdateFlow(MetricsFlow.LiveLinkFlow, ExtendedMetricsType.LinkCopied, MetricsSource.ShellExtension);
			UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "other_uploads", false.ToMetricsBool());
			UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "temporary_uploads", _coreService.Cache.UserspaceState.IsLiveLinkAutoDeletionEnabled.ToMetricsBool());

			// The "type" property is set only when the link target maps to a metrics value.
			var linkTargetTypeForMetrics = protoWrapper.GetLinkTargetType().GetLinkFlowTypeForMetrics();
			if (linkTargetTypeForMetrics != null)
			{
				UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "type", linkTargetTypeForMetrics);
			}
			UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "link_id", protoWrapper.Proto.DatabaseId);

			UserSessionLogger.Helper.SendMetrics(MetricsFlow.LiveLinkFlow, ExtendedMetricsType.LinkCopied, true);
		}
		#endregion Private methods
	}
}
