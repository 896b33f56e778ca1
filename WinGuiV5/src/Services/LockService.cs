/*
 * Locks and unlocks files in a tresor and answers questions about existing locks. Setting a lock
 * sends the core an absolute expiration time in seconds. Unlocking sends the current time as that
 * expiration, so the lock ends at once. Lock queries read only the core cache's Locks collection,
 * matching on tresor, a case-insensitive relative path and the Created state.
 * HandleLockDialogAsync reads and updates per-user global settings (ignored containers,
 * first-shown flag, last lock mode), logs a metric, and then routes the actual lock through the
 * container-registered ILockService.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using Zenlavo.AsyncCore.ManagedWrapper;
using Zenlavo.AsyncApi.Messages;
using GalaSoft.MvvmLight.Ioc;
using System.Linq;
using WinGuiV5.Utilities;
using WinGuiV5.ZenlavoModel;
using SmartFormat;
using WinGuiV5.ViewModel;
using WinGuiV5.Properties;
using WinGuiV5.Model;
using WinGuiV5.Utilities.PathUtilities;

namespace WinGuiV5.Services
{
    public class LockService:ILockService
    {
        private readonly ICloudBrowserService _cloudBrowserService;
        private readonly ICoreService _coreService;
        private readonly IFsPathResolverService _fsPathResolver;
        private readonly ILogger _logger;

        public LockService(ICloudBrowserService cloudBrowserService, ICoreService coreService, IFsPathResolverService fsPathResolver, ILogger logger)
        {
            _cloudBrowserService = cloudBrowserService;
            _coreService = coreService;
            _fsPathResolver = fsPathResolver;
            _logger = logger;
        }

        /// <summary>
        /// Returns true at once, without any dialog, when a file is being opened in a container the
        /// user chose to ignore. Otherwise it returns the dialog's nullable result. Only a true
        /// result applies the chosen lock and updates the ignore list; false or null leave the lock
        /// and the ignore list alone.
        /// </summary>
        public async Task<bool?> HandleLockDialogAsync(TresorId tresorId, string relPath, MetricsSource source, bool isOpen)
        {
            var fileName = RelPathUtils.GetFileName(relPath);
            var dialogService = SimpleIoc.Default.GetInstance<IDialogService>();
            var tresor = _coreService.Cache.Tresors[tresorId];
            var currentUser = SimpleIoc.Default.GetInstance<IUserSpecificObjectsService>().UserSpecificObjects;
            // The ignore list is keyed by the tresor's container id, not by the TresorId passed
            // in.
            var isIgnored = currentUser.Global.GlobalSpecificData.IgnoredLockTresors.Contains(tresor.Proto.ContainerId);
            if (isOpen && isIgnored)
                return true;

            // The first-shown flag is set before the dialog opens, so the detailed first-time
            // variant appears once even if this dialog is cancelled.
            var isFirst = !currentUser.Global.GlobalSpecificData.IsFirstDetailedLockShowed;
            if (isFirst)
            {
                currentUser.Global.GlobalSpecificData.IsFirstDetailedLockShowed = true;
            }

            var vms = new ConfirmWithLockViewModelNavigationParameter()
            {
                FileName = fileName,
                IsOpen = isOpen,
                IsFirst = isFirst,
                IsIgnored = isIgnored,
                LockType = currentUser.Global.GlobalSpecificData.LockMode
            };

            var dialogVM = SimpleIoc.Default.GetNewInstance<ConfirmWithLockViewModel>();

            var result = await dialogService.ShowDialogAsync(dialogVM, new DialogParameters(), vms);

            // While isFirst is true, both ask-auto fields are logged as the literal string "null".
            // A LockType.None choice logs a lock_duration of "-1". For result, true maps to
            // open_with_lock or open_without_lock depending on LockResult, while false and null
            // both map to close.
            var properties = new Dictionary<string, string>()
            {
                { "source", source.SourceToString() },
                { "is_open", isOpen.ToMetricsBool() },
                { "is_first", isFirst.ToMetricsBool() },
                { "is_askauto_check", isFirst ? "null" : dialogVM.IsAskAutoChecked.ToMetricsBool() },
                { "is_askauto_check_changed", isFirst ? "null" : (dialogVM.LockResult == LockType.None || isIgnored == !dialogVM.IsAskAutoChecked).ToMetricsBool() },
                { "lock_duration", dialogVM.LockResult == LockType.None ? "-1" : dialogVM.LockResult.ToTime().ToString() },
                { "lock_duration_changed", (dialogVM.LockResult == LockType.None || dialogVM.LockResult == currentUser.Global.GlobalSpecificData.LockMode).ToMetricsBool() },
                { "result", result == true ? dialogVM.LockResult == LockType.None ? "open_without_lock" : "open_with_lock" : "close" }
            };

            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.FileLockOpenDialog, properties, false);

            // The dialog result is a bool?, so an explicit comparison with true is needed; a null
            // result falls through like false.
            if (result == true)
            {
                // LockType.None means the user opened the file without locking it, so no lock is
                // created and the stored lock mode is left unchanged.
                if (dialogVM.LockResult != LockType.None)
                {
                    var props = new Dictionary<string, string>()
                    {
                        { "source", MetricsSource.OpenModal.SourceToString()},
                        { "time", dialogVM.LockResult.ToTime().ToString() },
                        { "is_renew", false.ToMetricsBool() }
                    };

                    UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.FileLockCreate, props, false);

                    currentUser.Global.GlobalSpecificData.LockMode = dialogVM.LockResult;
                    // The expiration is absolute: if CurrentTimeSeconds() returns 1000 and the
                    // chosen duration's ToTime() returns 3600, the lock expires at 4600. The call
                    // goes through the registered ILockService. Its SetFileLockAsync shows the
                    // toast and catches exceptions, so a failed lock does not stop the ignore-list
                    // update below.
                    await SimpleIoc.Default.GetInstance<ILockService>().SetFileLockAsync(tresorId, relPath, CommonUtils.CurrentTimeSeconds() + dialogVM.LockResult.ToTime());
                }

                // An unchecked ask-auto box adds the container to the ignore list, which makes
                // later opens return early at the isIgnored check. A checked box removes the
                // container again.
                if (!dialogVM.IsAskAutoChecked)
                {
                    currentUser.Global.GlobalSpecificData.addIgnoreLockedTresors(tresor.Proto.ContainerId);
                }
                else
                {
                    currentUser.Global.GlobalSpecificData.removeIgnoreLockedTresors(tresor.Proto.ContainerId);
                }
            }
            return result;
        }

        /// <summary>
        /// Used from the shell extension, so feedback appears as tray balloon tips instead of
        /// in-app toasts. The duration is in seconds and is added to the current time. Any
        /// exception from the metric or the core call is caught, shown as a warning balloon and
        /// logged; nothing is rethrown.
        /// </summary>
        public async Task LockFileAsync(TresorId tresorId, string relPath, long duration)
        {
            var fileName = MyPath.GetFileName(relPath, false);
            try
            {
                var properties = new Dictionary<string, string>()
                {
                    { "source", MetricsSource.ShellExtension.SourceToString() },
                    { "time", duration.ToString() },
                    { "is_renew", false.ToMetricsBool() }
                };

                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.FileLockCreate, properties, false);

                await _coreService.Core.SetFileLockAsync(tresorId, relPath, CommonUtils.CurrentTimeSeconds() + duration);
                NotifyIconManager.Instance.ShowBalloonTip("Zenlavo",
                    Smart.Format(Resources.Toast_FileLock_Successful, fileName), async () =>
                    {
                        App.Current.MainWindow?.ShowWindow();
                        App.Current.MainWindow?.Activate();
                        await _cloudBrowserService.ShowFileInCloudBrowserAsync(tresorId, relPath);
                    }, -1);
            }
            catch (Exception e)
            {
                NotifyIconManager.Instance.ShowBalloonTip("Zenlavo",
                    Smart.Format(Resources.Toast_FileLock_Failed, fileName), async () =>
                    {
                        App.Current.MainWindow?.ShowWindow();
                        App.Current.MainWindow?.Activate();
                        await _cloudBrowserService.ShowFileInCloudBrowserAsync(tresorId, relPath);
                    }, -1, false, BalloonIcon.Warning);
                await _logger.LogErrorAsync("SetFileLock exception", e);
            }
        }

        public async Task UnlockFileAsync(TresorId tresorId, string relPath, long initialTime, long remainingTime)
        {
            var fileName = MyPath.GetFileName(relPath, false);

            // The same click handler is shared by the success and failure balloons. It is an async
            // lambda assigned to Action, so the balloon that invokes it does not await it.
            Action clickAction = async () =>
            {
                App.Current.MainWindow?.ShowWindow();
                App.Current.MainWindow?.Activate();
                await _cloudBrowserService.ShowFileInCloudBrowserAsync(tresorId, relPath);
            };

            try
            {
                // Both the original lock duration and the time left on it are logged with the
                // revoke metric.
                var properties = new Dictionary<string, string>()
                {
                    { "source", MetricsSource.ShellExtension.SourceToString() },
                    { "time_remaining", remainingTime.ToString() },
                    { "time", initialTime.ToString() }
                };

                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.FileLockRevoke, properties, false);

                // Unlocking reuses the core's SetFileLockAsync with the current time as
                // expiration, which ends the lock immediately.
                await _coreService.Core.SetFileLockAsync(tresorId, relPath, CommonUtils.CurrentTimeSeconds());
                NotifyIconManager.Instance.ShowBalloonTip("Zenlavo",
                    Smart.Format(Resources.Toast_FileUnLock_Successful, fileName), clickAction, -1);
            }
            catch (Exception e)
            {
                NotifyIconManager.Instance.ShowBalloonTip("Zenlavo",
                    Smart.Format(Resources.Toast_FileUnLock_Failed, fileName), clickAction, -1, false, BalloonIcon.Warning);
                await App.Current.Logger.LogErrorAsync("SetFileLock exception", e);
            }
        }

        /// <summary>
        /// Takes an absolute expiration in seconds, not a duration. A failure shows an error toast
        /// and is logged instead of being thrown, so callers always continue.
        /// </summary>
        public async Task SetFileLockAsync(TresorId tresorId, string relPath, long expirationDate)
        {
            var name = RelPathUtils.GetFileName(relPath);
            try
            {
                await _coreService.Core.SetFileLockAsync(tresorId, relPath, expirationDate);
                ToastManager.Instance.ShowToastNotification(Smart.Format(Resources.Toast_FileLock_Successful, name), MessageBoxIconTypes.Success);
            }
            catch (Exception e)
            {
                ToastManager.Instance.ShowToastNotification(Smart.Format(Resources.Toast_FileLock_Failed, name), MessageBoxIconTypes.Error);
                await App.Current.Logger.LogErrorAsync("SetFileLock exception", e);
            }
        }

        /// <summary>
        /// Unlocks by setting the expiration to now, the same mechanism as UnlockFileAsync, but
        /// with in-app toasts and no metric.
        /// </summary>
        public async Task UnSetFileLockAsync(TresorId tresorId, string relPath)
        {
            var name = RelPathUtils.GetFileName(relPath);
            try
            {
                await _coreService.Core.SetFileLockAsync(tresorId, relPath, CommonUtils.CurrentTimeSeconds());
                ToastManager.Instance.ShowToastNotification(Smart.Format(Resources.Toast_FileUnLock_Successful, name), MessageBoxIconTypes.Success);
            }
            catch (Exception e)
            {
                ToastManager.Instance.ShowToastNotification(Smart.Format(Resources.Toast_FileUnLock_Failed, name), MessageBoxIconTypes.Error);
                await App.Current.Logger.LogErrorAsync("UnSetFileLock exception", e);
            }
            
        }

        /// <summary>
        /// Turns a file-system path into a tresor id and relative path. It returns null when the
        /// path cannot be resolved, when the tresor id is the default value, or when the relative
        /// path is empty; otherwise it returns the first matching Created lock from the cache.
        /// </summary>
        public ProtoWrapper<FileLockState> GetFileLockState(string fsPath)
        {
            var result = _fsPathResolver.ResolvePath(fsPath);

            if (result == null)
            {
                return null;
            }

            var tresorId = result.Item1;
            var relPath = result.Item2;
            
            if (tresorId == default(TresorId) || string.IsNullOrEmpty(relPath))
            {
                return null;
            }

            return GetLock(tresorId, relPath);
        }

        public bool IsFileLocked(TresorId tresorId, string relPath)
        {
            // True when any cached lock for this exact file is in the Created state, no matter who
            // owns it; the path comparison ignores case.
            return _coreService.Cache.Locks.Values.Any(x => x.TresorId == tresorId && x.Proto.RelPath.Equals(relPath, StringComparison.OrdinalIgnoreCase) && x.Proto.State == FileLockState.Types.State.Created);
        }

        public bool HasLockInsideFolder(TresorId tresorId, string relPath)
        {
            // True when a Created lock in this tresor sits on a path that
            // CommonUtils.IsHostDirForRelPaths places under relPath. The lock's owner is not
            // considered.
            return _coreService.Cache.Locks.Values.Any(x => x.TresorId == tresorId &&
            x.Proto.State == FileLockState.Types.State.Created && CommonUtils.IsHostDirForRelPaths(relPath, x.Proto.RelPath, true));
        }

        public bool HasLocksByOthersInsideFolder(TresorId tresorId, string relPath)
        {
            // Same test as HasLockInsideFolder, except locks held by the current user (User.IsMe)
            // are skipped, so only other users' locks count.
            return _coreService.Cache.Locks.Values.Any(x => x.TresorId == tresorId &&
            !x.Proto.User.IsMe && x.Proto.State == FileLockState.Types.State.Created && CommonUtils.IsHostDirForRelPaths(relPath, x.Proto.RelPath, true));
        }

        private ProtoWrapper<FileLockState> GetLock(TresorId tresorId, string relativePath)
        {
            // Uses the same predicate as IsFileLocked but returns the first match, or null through
            // FirstOrDefault when no Created lock matches.
            return _coreService.Cache.Locks.Values.FirstOrDefault(x => x.TresorId == tresorId && x.Proto.RelPath.Equals(relativePath, StringComparison.OrdinalIgnoreCase) && x.Proto.State == FileLockState.Types.State.Created);
        }
    }
}
