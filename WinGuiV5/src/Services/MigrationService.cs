/*
 * Offers a one-time import of folders from a separately installed application, detected through
 * the registry, into new tresors, and reports when those tresors have finished syncing. StartAsync
 * runs a chain of guards, marks the dialog as shown, and keeps a dialog-active flag raised while
 * the import dialog is open. ImportAsync copies each chosen folder in parallel into a new folder
 * under the default tresor path, then creates a tresor for it and starts syncing, and records the
 * successful ids in _tresorIds. After that, tresor state events re-run CheckSyncStatus until every
 * tracked tresor is settled; it then clears the running flag, unsubscribes and shows the finish
 * dialog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using Microsoft.Win32;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Utilities.CollectionExtensions;
using WinGuiV5.Utilities.PathUtilities;
using WinGuiV5.ViewModel;
using WinGuiV5.ViewModel.BoxcryptorMigration;
using WinGuiV5.ViewModel.Share.Refactor;
using TresorId = Zenlavo.AsyncCore.ManagedWrapper.TresorId;


namespace WinGuiV5.Services
{
    public class MigrationService : IMigrationService
    {
        /// <summary>
        /// Carries the new flag value for both state-changed events, which are declared as plain
        /// EventHandler, so subscribers must cast the args to read it.
        /// </summary>
        public class EventArgsBool : EventArgs
        {
            #region Constructors

            public EventArgsBool(bool value)
            {
                Value = value;
            }

            #endregion

            #region Properties

            public bool Value { get; }

            #endregion
        }

        #region Fields
        
        /// <summary>
        /// Captures the trailing number of a name ending in " (n)": for "Docs (3)", group 1 is "3".
        /// </summary>
        readonly Regex folderNumberRegex = new Regex(@" \((\d+)\)$");

        const string RegistryKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
        const string RegistryKeyX64 = @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall";
        const int HResultFileNotYetSyncedDown = -2147024865;
        const int HResultFileEncryptedWithAnotherKey = -2147024809;

        private readonly IDialogService _dialogService;
        private readonly ICoreService _coreService;
        private readonly UserSessionLogger _logger;

        /// <summary>
        /// Ids of the tresors created by the latest ImportAsync. The state event handler uses it to
        /// ignore every other tresor, and CheckSyncStatus uses it to pick which tresors to check.
        /// </summary>
        readonly List<TresorId> _tresorIds = new List<TresorId>();
        #endregion

        #region Properties
        private UserspaceState UserspaceState => _coreService.Cache.UserspaceState;
        private GlobalData GlobalData => App.Current.Global.GlobalSpecificData;
        #endregion

        public bool IsMigrationDialogActive { get; private set; }
        public bool IsMigrationStarted
        {
            get => GlobalData.BoxcryptorMigrationStarted;
            private set => GlobalData.BoxcryptorMigrationStarted = value;
        }
        public bool IsMigrationRunning { get; private set; }

        public event EventHandler MigrationDialogStateChanged;
        public event EventHandler MigrationStateChanged;

        #region Constructors
        public MigrationService(IDialogService dialogService, ICoreService coreService, UserSessionLogger logger)
        {
            _dialogService = dialogService;
            _coreService = coreService;
            _logger = logger;
        }
        #endregion Constructors

        #region Interface implementation
        public async Task StartAsync(bool skipWelcome = false, bool force = false)
        {
            // only want to show the dialog once, after the user has been migrated to the appropriate cohort
            if (!force && GlobalData.BoxcryptorMigrationAppeared)
            {
                return;
            }

            if (!UserspaceState.HasBoxcryptorMigratorFeatureFlag())
            {
                return;
            }

            // This is needed because user might be still on Account portal panel while on the desktop panel the dialog is opened and we don't want to open two dialogs at once.
            if (IsMigrationDialogActive)
            {
                return;
            }

            if (IsMigrationStarted)
            {
                return;
            }

            if (!IsBoxcryptorInstalled())
            {
                return;
            }

            // This is set before the dialog opens, so without force a later call stops at the
            // first guard even if this dialog is closed without importing.
            GlobalData.BoxcryptorMigrationAppeared = true;
            IsMigrationDialogActive = true;
            MigrationDialogStateChanged?.Invoke(this, new EventArgsBool(true));

            try
            {
                var dialogModel = SimpleIoc.Default.GetInstance<MigrationViewModel>(true);
                if (skipWelcome)
                {
                    dialogModel.ShowImport();
                }

                // The dialog is shown on the GUI thread, and the await lasts until it closes. The
                // finally below clears the active flag and raises the event even when showing the
                // dialog throws.
                await DispatcherExtensions.RunOnGuiAsync(() => _dialogService.ShowDialogAsync(dialogModel, new DialogParameters().Init()));
            }
            finally
            {
                IsMigrationDialogActive = false;
                MigrationDialogStateChanged?.Invoke(this, new EventArgsBool(false));
            }
        }
        private async Task ShowFinishedDialogAsync() => await DispatcherExtensions.RunOnGuiAsync(() => _dialogService.ShowDialogAsync(new MigrationFinishViewModel(), new DialogParameters().Init()));

        public async Task ImportAsync(IEnumerable<DirectoryInfo> folders)
        {
            IsMigrationStarted = true;
            IsMigrationRunning = true;
            MigrationStateChanged?.Invoke(this, new EventArgsBool(true));

            // Each folder gets its own thread-pool task, so copying and tresor creation run in
            // parallel. Each task yields the tresor id, or null on a create or sync error.
            var createAndSyncTresors = folders.Select(sourceDirectoryInfo => Task.Run(async () =>
            {
                var targetDirectoryInfo = new DirectoryInfo(RelPathUtils.Combine(ContextEnvironment.OriginalDefaultTresorPath, sourceDirectoryInfo.Name));
                if (targetDirectoryInfo.Exists)
                {
                    // If the target name is taken, every sibling whose name starts with the source
                    // name is scanned for a " (n)" suffix and the next number is used. With Docs,
                    // Docs (1) and Docs (3) present, the maximum is 3 and the copy goes to Docs
                    // (4); names without a suffix count as 0.
                    var subFolders = Directory.GetDirectories(ContextEnvironment.OriginalDefaultTresorPath, $"{sourceDirectoryInfo.Name}*");
                    var newFolderNumber = subFolders.IsEmptyOrNull() ? 0 : subFolders.Max(GetNumber);
                    targetDirectoryInfo = new DirectoryInfo(RelPathUtils.Combine(ContextEnvironment.OriginalDefaultTresorPath, $"{sourceDirectoryInfo.Name} ({newFolderNumber + 1})"));
                }

                targetDirectoryInfo.Create();
                await CopyAllToAsync(sourceDirectoryInfo, targetDirectoryInfo);

                // create tresor and syncing
                var (tresorId, createTresorError) = await _coreService.Core.CreateTresorAsync(sourceDirectoryInfo.Name).CallAsync();
                if (createTresorError != null)
                {
                    return null;
                }

                SimpleIoc.Default.GetInstance<UserSessionLogger>().LogMetricAlways(Utilities.ExtendedMetricsType.NewTresorCreatedForBoxcryptorMigration);

                // A sync error also returns null, so that tresor is left out of _tresorIds even
                // though it was created.
                var errorSync = await _coreService.Core.StartSyncingAsync(tresorId, targetDirectoryInfo.FullName).CallAsync();
                await SimpleIoc.Default.GetInstance<IUserSpecificObjectsService>().UserSpecificObjects.OsManager.SetFolderTresorIconAsync(targetDirectoryInfo.FullName, false, true);

                return errorSync != null ? null : tresorId;
            }));

            _tresorIds.Clear();
            // The list is rebuilt only after every task has finished, and the handler is attached
            // after that. The direct CheckSyncStatus call covers tresors that were already settled
            // before any event arrives.
            _tresorIds.AddRange((await Task.WhenAll(createAndSyncTresors)).Where(id => id != null));
            _coreService.Core.TresorStateEvent += OnTresorStateEvent;
            CheckSyncStatus();
        }

        private int GetNumber(string folder)
        {
            var match = folderNumberRegex.Match(folder);
            // Returns 0 for names without a trailing " (n)", such as the unsuffixed original
            // folder.
            return match.Success ? int.Parse(match.Groups[1].Value) : 0;
        }

        public bool IsBoxcryptorInstalled()
        {
            // Looks under both uninstall paths in the local machine hive; the second is where
            // 32-bit entries live on 64-bit Windows. The first DisplayName that contains the fixed
            // product text gives true; missing keys and values are skipped.
            foreach (var path in new[] { RegistryKey, RegistryKeyX64 })
            {
                using (var key = Registry.LocalMachine.OpenSubKey(path))
                {
                    if (key == null)
                    {
                        continue;
                    }

                    foreach (var subkey in key.GetSubKeyNames().Select(keyName => key.OpenSubKey(keyName)))
                    {
                        var displayName = subkey?.GetValue("DisplayName") as string;
                        if (displayName != null && displayName.Contains("Boxcryptor"))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        #endregion
        
        private void OnTresorStateEvent(CoreBase core, ProtoWrapper<TresorState> wrapper)
        {
            // called for tresors that are currently syncing and indexing so we already created
            if (!_tresorIds.Contains(wrapper.TresorId))
            {
                return;
            }

            CheckSyncStatus();
        }
        private void CheckSyncStatus()
        {
            // Only tracked tresors that are present in the cache are checked, and each must be
            // neither syncing nor indexing and have sync switched on. If there are no such
            // tresors, for example when every create failed, All is true at once and the migration
            // is reported finished.
            if (_coreService.Cache.Tresors.Where(pair => _tresorIds.Contains(pair.Key)).ToList().Select(pair => pair.Value).All(protoWrapper => protoWrapper.Proto.IsNotSyncingAndIndexing() && protoWrapper.Proto.SyncIsOn()))
            {
                IsMigrationRunning = false;
                MigrationStateChanged?.Invoke(this, new EventArgsBool(false));
                _coreService.Core.TresorStateEvent -= OnTresorStateEvent;

                ShowFinishedDialogAsync();
            }
        }

        /// <summary>
        /// Copies the tree depth-first, files before subdirectories, and overwrites existing files.
        /// A file that cannot be copied is skipped rather than failing the whole import.
        /// </summary>
        public static async Task CopyAllToAsync(DirectoryInfo source, DirectoryInfo target)
        {
            foreach (FileInfo fileInfo in source.GetFiles())
            {
                var repeat = true;
                while (repeat)
                {
                    repeat = false;
                    try
                    {
                        fileInfo.CopyTo(Path.Combine(target.FullName, fileInfo.Name), true);
                    }
                    catch (IOException e)
                    {
                        switch (e.HResult)
                        {
                            case HResultFileNotYetSyncedDown:
                                // Retries the same file every five seconds for as long as this
                                // HResult recurs.
                                await Task.Delay(5000);
                                repeat = true;

                                break;

                            case HResultFileEncryptedWithAnotherKey:
                                // This continue applies to the while loop with repeat still false,
                                // so the file is skipped. IOExceptions with other HResults fall
                                // out of the switch, and those files are skipped as well.
                                continue;
                        }
                    }
                    catch (Exception)
                    {
                        // there might be cases when the user doesn't have permission to write a file -> ignore such errors and continue with the others 
                    }
                }
            }

            foreach (var directoryInfo in source.GetDirectories())
            {
                await CopyAllToAsync(directoryInfo, target.CreateSubdirectory(directoryInfo.Name));
            }
        }
    }
}
