/*
 * Chooses and manages the virtual drive backend, either a mounted CBFS drive or a WebDAV drive,
 * and maps file system paths on it to tresors and relative paths. The active type comes from
 * shared global state: a non-empty CoreBase.GlobalState.DriveMountPath means CBFS, otherwise
 * WebDavUiHandler.Instance.UiDriveEnabled means WebDAV, otherwise there is none. The service also
 * installs or updates the CBFS library by running an elevated installer, mounts and remounts the
 * drive, and keeps the shell link to the drive current. The library status is cached in a field
 * until a forced refresh, and the upgrade-ribbon logic keeps its dismissal state in core user
 * variables.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;

using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;

using Hardcodet.Wpf.TaskbarNotification;

using Zenlavo.AsyncApi;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;

using WinGuiV5.Converters;
using WinGuiV5.Enums;
using WinGuiV5.Exceptions;
using WinGuiV5.Model;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.MessengerMessages;
using WinGuiV5.Services.AbTest;
using WinGuiV5.Services.Dialog;
using WinGuiV5.Services.VersionNumber;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Utilities.CollectionExtensions;
using WinGuiV5.Utilities.PathUtilities;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Services.Drive {
	public class DriveService : IDriveService {
		private readonly ICoreService _coreService;
		private readonly ILogger _log;
		private readonly IToastManager _toast;
		private readonly IDialogService _dialogService;
		private readonly IVersionNumberService _versionNumberService;
		private readonly ICbfsProgressService _cbfsProgressService;
		private readonly IAbTestService _abTestService;
		/// <summary>
		/// Cached library status, null until the first successful fetch. A failed fetch does not
		/// overwrite it, so the next call tries again.
		/// </summary>
		private DriveLibraryStatus _driveLibraryStatus;

		#region Constructor

		public DriveService(ICoreService coreService, ILogger log, IToastManager toast, IDialogService dialogService, IVersionNumberService versionNumberService,
			ICbfsProgressService cbfsProgressService, IAbTestService abTestService) {
			_coreService = coreService;
			_log = log;
			_toast = toast;
			_dialogService = dialogService;
			_versionNumberService = versionNumberService;
			_cbfsProgressService = cbfsProgressService;
			_abTestService = abTestService;

			// Every WebDAV mount state change re-evaluates the shell link, because the link target
			// depends on whether WebDAV is running.
			WebDavUiHandler.Instance.OnMountStateChanged += WebDavUiHandler_OnMountStateChanged;
		}

		#endregion

		#region Event handlers

		private void WebDavUiHandler_OnMountStateChanged(WebDavUiHandler.States newState) {
			UpdateDriveLink();
		}

		#endregion

		#region Public api methods

		public async Task InitializeAsync() {
			_cbfsProgressService.Initialize();

			var driveType = this.GetCurrentDriveType();
			// WebDAV needs both a non-CBFS drive and the global EnableZenlavoDrive setting. The
			// Dfo flag on the next line depends only on the drive not being CBFS.
			var isWebDavOn = driveType != Zenlavo.AsyncApi.Messages.DriveType.Types.Type.Cbfs && App.Current.Global.GlobalSpecificData.EnableZenlavoDrive;
			var isDfoOn = driveType != Zenlavo.AsyncApi.Messages.DriveType.Types.Type.Cbfs;
			ErrorHandlerUtils.HandleExceptions(() => SetWebDavState(isWebDavOn, isDfoOn));

			// Refreshing the link and checking for a remount only apply when a CBFS mount path
			// already exists.
			if (driveType == Zenlavo.AsyncApi.Messages.DriveType.Types.Type.Cbfs && !string.IsNullOrEmpty(CoreBase.GlobalState.DriveMountPath)) {
				this.UpdateDriveLink();

				await SimpleIoc.Default.GetInstance<IDriveService>().RemountCbfsIfNeededAsync();
			}
		}

		/// <summary>
		/// For CBFS this is a case-sensitive prefix test against the non-UNC mount path. When there
		/// is no drive type it returns false.
		/// </summary>
		public bool IsDrivePath(string fsPath) {
			var driveType = this.GetCurrentDriveType();
			if (driveType == Zenlavo.AsyncApi.Messages.DriveType.Types.Type.Webdav)
				return WebDavUiHandler.IsWebDavPath(fsPath);
			else if (driveType == Zenlavo.AsyncApi.Messages.DriveType.Types.Type.Cbfs)
				return fsPath.StartsWith(FsPathUtils.ToNonUncPath(CoreBase.GlobalState.DriveMountPath));
			return false;
		}

		/// <summary>
		/// Splits a drive path into the tresor folder name and the path inside it. Example: with a
		/// non-UNC mount path of T:\, the path T:\Docs\a\b.txt becomes Docs/a/b.txt. Its first
		/// element, Docs, is the tresor name and a/b.txt is the relative path. Non-drive paths
		/// return null.
		/// </summary>
		public Tuple<string, string> GetTresorNameAndRelPathOfPath(string fsPath) {
			if (!IsDrivePath(fsPath))
				return null;

			var driveType = this.GetCurrentDriveType();
			if (driveType == Zenlavo.AsyncApi.Messages.DriveType.Types.Type.Webdav)
				return WebDavUiHandler.GetTresorNameAndRelPathOfPath(fsPath);
			if (driveType == Zenlavo.AsyncApi.Messages.DriveType.Types.Type.Cbfs) {
				// Rejects relative paths, because the Substring below removes the mount path's
				// length from the start and so assumes a full path.
				if (!Path.IsPathRooted(fsPath))
					return null;

				var trimChars = new[] { '/', '\\' };
				var localPathToTresor = fsPath.Substring(FsPathUtils.ToNonUncPath(CoreBase.GlobalState.DriveMountPath).Length);
				localPathToTresor = localPathToTresor.Trim(trimChars);

				// Convert to web path
				localPathToTresor = string.Join("/", localPathToTresor.Split('\\'));

				var allParts = RelPathUtils.GetAllRelPathElements(localPathToTresor);
				// A path that names only the mount root has no elements, so no tresor can be
				// named.
				if (allParts.Count == 0)
					return null;

				var tresorName = allParts[0];
				allParts.RemoveAt(0);

				var relPath = string.Join("/", allParts);
				return Tuple.Create(tresorName, relPath);
			}
			return null;
		}

		/// <summary>
		/// Sets both UI flags and initialises the handler with the user-specific objects only when
		/// at least one flag is on.
		/// </summary>
		private static void SetWebDavState(bool isWebDavOn, bool isDfoOn) {
			WebDavUiHandler.Instance.UiDriveEnabled = isWebDavOn;
			WebDavUiHandler.Instance.UiDfoEnabled = isDfoOn;

			if (isDfoOn || isWebDavOn) {
				var userSpecificObjectsService = SimpleIoc.Default.GetInstance<IUserSpecificObjectsService>();
				WebDavUiHandler.Instance.Init(userSpecificObjectsService.UserSpecificObjects);
			}
		}


		/// <summary>
		/// CBFS takes precedence: a non-empty mount path wins even if WebDAV is also enabled.
		/// </summary>
		public Zenlavo.AsyncApi.Messages.DriveType.Types.Type? GetCurrentDriveType() {
			if (!string.IsNullOrEmpty(CoreBase.GlobalState.DriveMountPath))
				return Zenlavo.AsyncApi.Messages.DriveType.Types.Type.Cbfs;

			return WebDavUiHandler.Instance.UiDriveEnabled ? Zenlavo.AsyncApi.Messages.DriveType.Types.Type.Webdav : (Zenlavo.AsyncApi.Messages.DriveType.Types.Type?)null;
		}

		public async Task<DriveLibraryStatus> GetDriveLibraryStatusAsync(bool forced = false) {
			// Queries the core only when nothing is cached yet or the caller forces a refresh.
			if (_driveLibraryStatus == null || forced) {
				try {
					var res = await CoreBase.GetDriveLibraryStatusAsync(Zenlavo.AsyncApi.Messages.DriveType.Types.Type.Cbfs, CancellationToken.None);
					_driveLibraryStatus = res.Result;
				} catch {
					// Any exception is reported as a Missing status. This value is not stored in
					// the cache.
					return new DriveLibraryStatus {
						Status = DriveLibraryStatus.Types.LibraryStatus.Missing
					};
				}
			}

			return _driveLibraryStatus;
		}

		/// <summary>
		/// Builds a drive path from the drive root, the tresor's folder name, the parent path with
		/// backslashes, and the item name. On CBFS the tresor's DriveName is used, or its Name when
		/// DriveName is empty. On WebDAV the drive must be Running and have a letter, for example Z
		/// gives Z:\. If either the root or the folder name stays empty, the result is null.
		/// </summary>
		public string GetDrivePathForRelPath(TresorId tresorId, string parentRelPath, string itemName) {
			parentRelPath = parentRelPath.Replace('/', '\\');

			string drivePath = "";
			string tresorNameOnDrive = "";
			TresorState currentTresorState = _coreService.Cache.Tresors[tresorId].Proto;

			if (!CoreBase.GlobalState.DriveMountPath.IsNullOrEmpty()) //Cbfs drive path
			{
				drivePath = FsPathUtils.ToNonUncPath(CoreBase.GlobalState.DriveMountPath);
				tresorNameOnDrive = currentTresorState.DriveName.TakeIf(a => a.IsNotNullOrEmpty()) ?? currentTresorState.Name;
			} else if (WebDavUiHandler.Instance.State == WebDavUiHandler.States.Running) //Web Dav drive path
			{
				if (!WebDavMountHelper.DriveLetter.IsNullOrEmpty()) {
					drivePath = WebDavMountHelper.DriveLetter + ":\\";
					tresorNameOnDrive = _coreService.Cache.GetTresorNameForDrive(tresorId);
				}
			}

			if (drivePath.IsNotNullOrEmpty() && tresorNameOnDrive.IsNotNullOrEmpty()) {
				return MyPath.Combine(true, drivePath, tresorNameOnDrive, parentRelPath, itemName);
			}
			return null;
		}

		/// <summary>
		/// Succeeds only when every path maps to the same tresor and the same parent relative path.
		/// In that case it returns the tresor, the shared parent and each file name. An empty list,
		/// an unmappable path or any mismatch gives null.
		/// </summary>
		public Tuple<TresorId, string, List<string>> GetCommonTresoIdParentRelPathAndNames(List<string> fsPaths) {
			if (fsPaths.IsEmptyOrNull()) return null;

			var firstTresorIdAndRelPath = GetTresorIdAndRelPathOfPath(fsPaths[0]);
			if (firstTresorIdAndRelPath == null)
				return null;

			(var tresorId, var commonRelPath) = firstTresorIdAndRelPath;
			string parentRelPath = RelPathUtils.GetParentRelPathOrEmpty(commonRelPath);
			if (fsPaths.Any(fsPath => {
				var tresorIdAndRelPath = GetTresorIdAndRelPathOfPath(fsPath);
				if (tresorIdAndRelPath == null) return true;
				(var currTresorId, var currRelPath) = tresorIdAndRelPath;
				if (currTresorId != tresorId) return true;
				return !RelPathUtils.GetParentRelPathOrEmpty(currRelPath).Equals(parentRelPath);
			})) return null;

			var names = fsPaths.Select(x => MyPath.GetFileName(x, true)).ToList();
			return Tuple.Create(tresorId, parentRelPath, names);
		}

		private Tuple<TresorId, string> GetTresorIdAndRelPathOfPath(string fsPath) {
			// Leading separators and spaces and trailing separators are trimmed after UNC
			// conversion, so IsDrivePath and the name split receive a normalised path.
			string drivePath = FsPathUtils.ToNonUncPath(string.Copy(fsPath));
			drivePath = drivePath.TrimStart('\\', '/', ' ');
			drivePath = drivePath.TrimEnd('\\', '/');

			if (!IsDrivePath(drivePath))
				return null;

			(var tresorNameOnDrive, var tresorRelPath) = GetTresorNameAndRelPathOfPath(drivePath);
			var tresorId = _coreService.Cache.GetTresorIdForDrive(tresorNameOnDrive);

			// A default TresorId means the cache knows no tresor by that folder name.
			if (tresorId != default(TresorId)) {
				return Tuple.Create(tresorId, tresorRelPath);
			}
			return null;
		}

		/// <summary>
		/// On CBFS the core supplies the path. Otherwise, when Dfo is enabled, the path is built as
		/// ServerNetworkPath plus the tresor name (invalid characters replaced by spaces) plus the
		/// relative path. In that path # is escaped as %23 and / becomes \, so docs/#1.txt becomes
		/// docs\%231.txt. Errors are logged and give null, as does having neither option.
		/// </summary>
		public async Task<string> GetDfoPathAsync(TresorId tresorId, string relPath) {
			var driveType = GetCurrentDriveType();
			try {
				if (driveType != null && driveType.Value == Zenlavo.AsyncApi.Messages.DriveType.Types.Type.Cbfs) {
					return (await _coreService.Core.GetDirectFileOpenPathAsync(tresorId, relPath)).Result.Path;
				} else if (WebDavUiHandler.Instance.UiDfoEnabled) {
					// dfo path
					string tresorName = MyPath.ReplaceInvalidCharacters(_coreService.Cache.Tresors[tresorId].Proto.Name, ' ');
					string localRelPath = relPath.Replace("#", "%23").Replace("/", "\\");
					return WebDavUiHandler.ServerNetworkPath + tresorName + "\\" + localRelPath;
				}
			} catch (Exception ex) {
				await _log.LogErrorAsync($"Failed to return DFO path for drive type {driveType}", ex);
			}
			return null;
		}

		/// <summary>
		/// Synchronous static variant: starts the installer with the runas verb, which requests
		/// elevation, and blocks until it exits. It returns the installer's exit code, or 1 when no
		/// process starts or any exception is thrown, such as a declined elevation prompt.
		/// </summary>
		public static int InstallOrUpdateCbfsSimple() {
			try {
				string installerPath = MyPath.Combine(true, ContextEnvironment.ZenlavoNativeResourcesDirectory, "cbfs-installer.exe");
				var versionNumberService = SimpleIoc.Default.GetInstance<IVersionNumberService>();
				string[] processArgs = { "-i", "--gui-version", versionNumberService.GetVersionNumberString() };
				string startInfoService = "runas";

				var startInfo = new ProcessStartInfo(installerPath, string.Join(" ", processArgs)) {
					CreateNoWindow = true,
					WindowStyle = ProcessWindowStyle.Hidden,
					Verb = startInfoService,
				};

				var process = Process.Start(startInfo);
				if (process == null) {
					return 1;
				}
				process.WaitForExit();

				return process.ExitCode;
			} catch {
				return 1;
			}
		}

		public async Task<CbfsInstallResult> InstallOrUpdateCbfsAsync(MetricsSource source) { 
			bool canUseCbfsDrive = this._coreService.Cache.UserspaceState.CanUseCbfsDrive();
			var driveLibraryState = await this.GetDriveLibraryStatusAsync();
			// A null status is treated as needing no update.
			bool isUpdateRequired = driveLibraryState != null && driveLibraryState.IsUpdateNeeded();
			// The installer runs only if the user may use CBFS or an update is required. Otherwise
			// it returns Failure without logging a metric.
			if (!canUseCbfsDrive && !isUpdateRequired) return CbfsInstallResult.Failure;
			// Runs on the thread pool, so the blocking WaitForExit does not hold the caller's
			// thread.
			CbfsInstallResult result = await Task.Run(async () => {
				try {
					string installerPath = MyPath.Combine(true, ContextEnvironment.ZenlavoNativeResourcesDirectory, "cbfs-installer.exe");
					string[] processArgs = { "-i", "--gui-version", _versionNumberService.GetVersionNumberString() };
					string startInfoService = "runas";

					var startInfo = new ProcessStartInfo(installerPath, string.Join(" ", processArgs)) {
						CreateNoWindow = true,
						WindowStyle = ProcessWindowStyle.Hidden,
						Verb = startInfoService,
					};

					var process = Process.Start(startInfo);
					if (process == null) {
						return CbfsInstallResult.Failure;
					}
					process.WaitForExit();
					await _log.LogAsync($"CBFS exit code: {process.ExitCode}");

					var returnValue = ExitCodeToResult(process.ExitCode);

					// The result dialog or toast is shown on the GUI dispatcher at ApplicationIdle
					// priority. The finished message is sent after that call returns.
					await DispatcherExtensions.RunOnGuiAsync(async () => {
						await this.HandleCbfsInstallResultAsync(returnValue);
					}, DispatcherPriority.ApplicationIdle);
					Messenger.Default.Send(new CbfsInstallOrUpdateFinished(returnValue));

					return returnValue;
				} catch (Exception ex) {
					await _log.LogErrorAsync("Install CBFS exception", ex);
					return CbfsInstallResult.Failure;
				}
			});
			// A metric is logged for every run that got past the precondition, including failures
			// caught inside the task.
			this.MetricCbfsInstall(source, result, isUpdateRequired);
			return result;
		}

		/// <summary>
		/// Exit code 0 maps to Success and 2 to RestartRequired. Any other code, for example 1 from
		/// InstallOrUpdateCbfsSimple's failure paths, maps to Failure.
		/// </summary>
		private static CbfsInstallResult ExitCodeToResult(int exitCode) {
			switch (exitCode) {
				case 0:
					return CbfsInstallResult.Success;
				case 2:
					return CbfsInstallResult.RestartRequired;
				default:
					return CbfsInstallResult.Failure;
			}
		}

		private async Task HandleCbfsInstallResultAsync(CbfsInstallResult result) {
			switch (result) {
				case CbfsInstallResult.Success:
					this._toast.ShowToastNotification(Properties.Resources.Toast_CbfsInstallSuccessful, MessageBoxIconTypes.Success);
					break;
				case CbfsInstallResult.Failure:
					await _dialogService.ShowMessageAsync(Properties.Resources.Generic_Error, Properties.Resources.CbfsInstall_ErrorMessage_Generic);
					break;
				case CbfsInstallResult.RestartRequired:
					await _dialogService.ShowMessageAsync(
						Properties.Resources.CbfsInstall_ErrorTitle_RestartComputer,
						Properties.Resources.CbfsInstall_ErrorMessage_RestartComputer,
						iconType: MessageBoxIconTypes.Warning,
						hideCancelButton: false);
					break;
				// Any other value, such as Dismiss, is not expected here. ExitCodeToResult never
				// produces it.
				default: throw new UnexpectedException();
			}
		}

		/// <summary>
		/// Remounts only on CBFS, and only when the stored root-tresor inlining flag differs from
		/// the current A/B test state. MountCbfsAsync then stores the new state, so a second call
		/// does nothing. Failures are logged and not rethrown.
		/// </summary>
		public async Task RemountCbfsIfNeededAsync() {
			if (this.GetCurrentDriveType() != Zenlavo.AsyncApi.Messages.DriveType.Types.Type.Cbfs)
				return;

			try {
				bool currentCbfsRootTresorInlineState = await this._coreService.Core.GetUserBoolVariableAsync(UserDataValues.IsCbfsEnableRootTresorInlining, false);
				bool currentAbTestState = this._abTestService.IsAbTestSimpleUi;
				if (currentCbfsRootTresorInlineState == currentAbTestState) return;

				await CoreBase.UnmountDriveAsync();
				await this.MountCbfsAsync();
			} catch (Exception ex) {
				await _log.LogErrorAsync("Remount cbfs failed", ex);
			}
		}

		/// <summary>
		/// Letters tried in order: T through Z first, then S down to O.
		/// </summary>
		private readonly char[] letters = { 'T', 'U', 'V', 'W', 'X', 'Y', 'Z', 'S', 'R', 'Q', 'P', 'O' }; 
		private async Task MountCbfsAsync() {
			Exception last = null;

			// try different drive letters if cannot mount at some
			foreach (var letter in this.letters) {
				try {
					await CoreBase.MountDriveAsync($"{letter}:", false, Zenlavo.AsyncApi.Messages.DriveType.Types.Type.Cbfs, this._abTestService.IsAbTestSimpleUi);

					// A failure to store the inlining flag is handled separately, so it does not
					// count as a failed mount and trigger the next letter.
					await ErrorHandlerUtils.HandleExceptionsAsync(() => 
						this._coreService.Core.SetUserVariableAsync(UserDataValues.IsCbfsEnableRootTresorInlining, this._abTestService.IsAbTestSimpleUi));

					last = null;
					break;
				} catch (Exception ex) {
					last = ex;
				}
			}

			// Rethrown only when all twelve letters failed; the exception is the one from the last
			// letter tried.
			if (last != null)
				throw last;
		}

		/// <summary>
		/// Switches the drive backend. For CBFS it turns WebDAV and Dfo off, installs the library
		/// when its status is not Installed, mounts, and refreshes the link. Unless silent, it also
		/// opens Explorer on the mount, and any failure returns false. For WebDAV it unmounts CBFS
		/// and enables both flags. For null it unmounts and keeps only Dfo.
		/// </summary>
		public async Task<bool> UpdateUsedDriveTypeAsync(Zenlavo.AsyncApi.Messages.DriveType.Types.Type? driveType, bool isSilent = false, MetricsSource source = MetricsSource.Unknown) {
			bool success = false;

			if (driveType == Zenlavo.AsyncApi.Messages.DriveType.Types.Type.Cbfs) {
				SetWebDavState(false, false);
				App.Current.Global.GlobalSpecificData.EnableZenlavoDrive = false;

				try {
					// Short-circuit: the installer runs only when the library is not already
					// Installed, and only a Success result lets the mount continue.
					if ((await this.GetDriveLibraryStatusAsync()).Status != DriveLibraryStatus.Types.LibraryStatus.Installed &&
						await InstallOrUpdateCbfsAsync(source) != CbfsInstallResult.Success)
						return false;
				} catch (Exception ex) {
					await this._log.LogErrorAsync("GetDriveLibraryStatusAsync", ex);
					return false;
				}

				Exception saveException = null;
				try {
					await MountCbfsAsync();
					UpdateDriveLink();
					success = true;

					if (!isSilent) {
						CommonUtils.OpenExplorerInDir(CoreBase.GlobalState.DriveMountPath);
					}
				} catch (Exception ex) {
					saveException = ex;
				}

				// A mount failure is only logged; success stays false.
				if (saveException != null) {
					await _log.LogErrorAsync("Failed to mount CBFS drive.", saveException);
				}
			} else if (driveType == Zenlavo.AsyncApi.Messages.DriveType.Types.Type.Webdav) {
				await CoreBase.UnmountDriveAsync();
				SetWebDavState(true, true);
				App.Current.Global.GlobalSpecificData.EnableZenlavoDrive = true;
				success = true;
			} else {
				await CoreBase.UnmountDriveAsync();
				SetWebDavState(false, true);
				App.Current.Global.GlobalSpecificData.EnableZenlavoDrive = false;
				success = true;
			}

			return success;
		}

		/// <summary>
		/// Sets the shell link when a mount path exists and removes it otherwise. Exceptions are
		/// handled by ErrorHandlerUtils, and Log is passed as the error callback.
		/// </summary>
		private void UpdateDriveLink() {
			ErrorHandlerUtils.HandleExceptions(() => {
				string driveMountPath;

				if (GetDriveMountPath(out driveMountPath))
					ContextEnvironment.SetLinkToDrive(Log, driveMountPath);
				else
					ContextEnvironment.UnsetLinkToDrive();
			});
		}

		/// <summary>
		/// The CBFS mount path wins. WebDAV counts only while Running with a drive letter.
		/// </summary>
		private static bool GetDriveMountPath(out string mountPath) {
			if (!string.IsNullOrEmpty(CoreBase.GlobalState.DriveMountPath)) {
				mountPath = FsPathUtils.ToNonUncPath(CoreBase.GlobalState.DriveMountPath);
				return true;
			}

			if (WebDavUiHandler.Instance.State == WebDavUiHandler.States.Running &&
				!string.IsNullOrEmpty(WebDavMountHelper.DriveLetter)) {
				mountPath = WebDavMountHelper.DriveLetter + ":\\";
				return true;
			}

			mountPath = null;
			return false;
		}

		/// <summary>
		/// Expects a path of the form tresorId/rel; for example, 42/a/b checks relative path a/b in
		/// tresor 42. A non-numeric first segment gives false. Otherwise the result is true when
		/// the core lookup succeeds and false on any exception.
		/// </summary>
		public async Task<bool> IsDroppedFromTheCloudAsync(string path) {
			var parts = path.Split('/');
			var coreService = SimpleIoc.Default.GetInstance<ICoreService>();

			if (!ulong.TryParse(parts[0], out var tresorId))
				return false;

			string rel = string.Join("/", parts.Skip(1));

			try {
				await coreService.Core.GetRelPathInfoAsync((TresorId)tresorId, rel, false);
				return true;
			} catch {
				return false;
			}
		}

		private void Log(string err) {
			// Logging is not awaited, so a synchronous callback can report errors.
			_log.LogErrorAsync(err).FireAndForgetQuietAsync();
		}

		#endregion

		/// <summary>
		/// Increments the dismiss counter, stores the dismissal time and logs two metrics. The
		/// install metric counts as an update when the library status is Broken.
		/// </summary>
		public async Task DismissDriveUpgradeRibbonAsync() { 
			var dismissCount = await this._coreService.Core.GetUserIntVariableAsync(UserDataValues.DriveUpgradeDismissCount, 0);
			await this._coreService.Core.SetUserIntVariableAsync(UserDataValues.DriveUpgradeDismissCount, dismissCount + 1);
			await this._coreService.Core.SetUserDateTimeVariableAsync(UserDataValues.DriveUpgradeDismissDateTime, DateTime.Now);
			UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.DismissCbfsUpgradeRibbon);
			bool isUpdate = (await this.GetDriveLibraryStatusAsync()).Status == DriveLibraryStatus.Types.LibraryStatus.Broken;
			this.MetricCbfsInstall(MetricsSource.Ribbon, CbfsInstallResult.Dismiss, isUpdate);
		}

		public async Task<bool> IsUpgradeDriveRibbonVisibleAsync() {
			try {
				bool canUseCbfsDrive = this._coreService.Cache.UserspaceState.CanUseCbfsDrive();
				var driveLibStatus = await this.GetDriveLibraryStatusAsync();
				// A null status counts as not installed.
				bool isDriveLibInstalled = driveLibStatus == null ? false : driveLibStatus.Status == DriveLibraryStatus.Types.LibraryStatus.Installed;
				if (!canUseCbfsDrive || !isDriveLibInstalled) return false;

				var respondCount = await this._coreService.Core.GetUserIntVariableAsync(UserDataValues.DriveUpgradeDismissCount, 0);
				// After two dismissals the ribbon stays hidden for good.
				if (respondCount >= 2)
					return false;

				var dateStr = await this._coreService.Core.GetUserVariableAsync(UserDataValues.DriveUpgradeDismissDateTime, null);
				// No stored time, or one that does not parse as a binary DateTime, means the
				// ribbon shows.
				if (string.IsNullOrEmpty(dateStr) || !long.TryParse(dateStr, out long dateBinary)) {
					return true;
				}

				var dismissEventDateTime = DateTime.FromBinary(dateBinary);
				if (CommandLineArgumentHandler.IsTesting())
					// for testing
					return dismissEventDateTime.AddMinutes(5) < DateTime.Now;
				// Shown again once seven days have passed since the last dismissal, for example
				// after the first dismissal eight days ago. In testing mode the wait is five
				// minutes. Any error hides the ribbon.
				return dismissEventDateTime.AddDays(7) < DateTime.Now;
			} catch (Exception ex) {
				await this._log.LogErrorAsync("Failed to get IsUpgradeDriveRibbonVisibleAsync", ex);
				return false;
			}
		}

		/// <summary>
		/// Logs the install metric with type update or install, the source and the result's enum
		/// text.
		/// </summary>
		private void MetricCbfsInstall(MetricsSource source, CbfsInstallResult returnValue, bool isUpdate) {
			UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.CbfsInstall, new Dictionary<string, string>() {
				["type"] = isUpdate ? "update" : "install",
				["source"] = source.SourceToString(),
				["result"] = EnumDescriptionConverter.EnumToString(returnValue)
			});
		}

	}
}
