/*
 * Builds the native core's configuration, starts the core with it and sets up the desktop client's
 * core connection at startup. InitializeCore adjusts the Config object created with the instance,
 * then passes it to the core's Init. AutoLoginAsync tries a saved login, logs out and clears any
 * slave cores, and then sets TheCore and starts the dependent services. The memory-server methods
 * run only when CoreBase.Config.UseMemoryServer is set. They register a test user and fill the
 * account with tresors, directories, file request links and uploaded files, retrying each core
 * call through RetryAsync.
 */
using System;
using System.Collections.Generic;
using Communication;
using GalaSoft.MvvmLight.Ioc;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;
using TresorId = Zenlavo.AsyncCore.ManagedWrapper.TresorId;

namespace WinGuiV5.Model
{
    internal class CoreInitializer : ZenlavoModelBase
    {
        /// <summary>
        /// Updates are off when either condition holds. The Config initializer below uses this for
        /// both the check and the download flags.
        /// </summary>
        private static bool IsUpdateDisabled => ContextEnvironment.IsDeprecatedOs() || ContextEnvironment.IsRunningFromProgramFiles;

        public void InitializeCore()
        {
            // AddRange appends rather than replaces, so calling InitializeCore a second time lists
            // each code twice.
            Config.SupportedLanguageCode.AddRange(new[]
            {
                "en-US", "de", "hu", "fr-FR", "es-ES"
            });
            // Takes the IETF tag of the calling thread's UI culture, for example "de-DE".
            Config.OsLanguageCode = Thread.CurrentThread.CurrentUICulture.IetfLanguageTag;

            // In test runs, sending logs and metrics is switched on regardless of other settings.
            if (CommandLineArgumentHandler.IsTesting())
            {
                Config.LogSettings = new LogSettings {SendLogs = Helpers.Types.OptionalBool.True, SendMetrics = Helpers.Types.OptionalBool.True};
            }

            // This switch can only turn update checks and downloads off. It never re-enables what
            // IsUpdateDisabled already turned off.
            if (ContextEnvironment.DisableUpdateCheck)
            {
                Config.DisableUpdateCheck = true;
                Config.DisableUpdateDownload = true;
            }

            // The expected format is role:key pairs separated by ';', with the role name matched
            // case-insensitively. A pair "x:y:z" keeps role "x" and key "z" and drops the middle
            // part. A trailing ';' yields an empty segment that fails to parse and is logged.
            // Enum.TryParse also accepts numeric text, so "3:k" gives role value 3 even if no role
            // has that value.
            var overrideSubscriptionString = Environment.GetEnvironmentVariable("OCP_APIM_SUBSCRIPTION_KEYS");
            if (!string.IsNullOrEmpty(overrideSubscriptionString))
            {
                foreach (string roleAndKeyPair in overrideSubscriptionString.Split(';'))
                {
                    if (Enum.TryParse(roleAndKeyPair.Split(':').First(), true, out ZenlavoConfig.Types.HostNameEntry.Types.ServerRole role))
                    {
                        string key = roleAndKeyPair.Split(':').Last();

                        Config.HostNameOverride.Add(new ZenlavoConfig.Types.HostNameEntry()
                        {
                            ServerRole = role,
                            OcpApimSubscriptionKey = key
                        });
                    }
                    else
                    {
                        Logger.AppendToGuilog("failed to parse:\n" + roleAndKeyPair);
                    }
                }
            }

            // Init receives the config with every change above applied.
            global::Zenlavo.AsyncCore.ManagedWrapper.Core.Init(Config);
        }

        //MARK: Memory Server - FRL

        private async Task RetryAsync(Func<Task> op)
        {
            // Loops until op finishes without throwing, and there is no attempt limit. Each
            // attempt, including the first, waits 50 ms. Only CoreException is caught and logged.
            // Any other exception ends the loop and reaches the caller.
            while (true)
            {
                await Task.Delay(50);
                try
                {
                    await op();
                    return;
                }
                catch (CoreException e)
                {
                    await App.Current.Logger.LogErrorAsync("asd", e);
                }
            }
        }


        /// <summary>
        /// An existing file is reused with its current contents, because text is written only when
        /// the file is missing. The upload target name equals the file name.
        /// </summary>
        private Upload.Types.Item CreateFile(string fileName)
        {
            var dirPath = MyPath.Combine(true, CommonUtils.DownloadsPath, "TestFiles");

            if (!Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }

            string filePath = MyPath.Combine(true, dirPath, fileName);

            if (!File.Exists(filePath))
            {
                File.WriteAllText(filePath, "Content");
            }

            return new Upload.Types.Item {SourcePath = filePath, TargetName = fileName};
        }

        /// <summary>
        /// Returns 50 items, file1.txt to file50.txt, from a folder under Downloads. Missing files
        /// are created with fixed text, and existing ones are left unchanged.
        /// </summary>
        private List<UploadFileRequest.Types.Item> GetMemoryServerFileRequestFileItems()
        {
            List<UploadFileRequest.Types.Item> result = new List<UploadFileRequest.Types.Item>();
            var dirPath = MyPath.Combine(true, CommonUtils.DownloadsPath, "frltestfiles");
            void AddFile(string fileName)
            {
                string filePath = MyPath.Combine(true, dirPath, fileName);

                if (!File.Exists(filePath))
                {
                    File.WriteAllText(filePath, "alma");
                }

                result.Add(new UploadFileRequest.Types.Item {SourcePath = filePath, TargetName = fileName});
            }
            // The directory must exist before the loop, because AddFile only runs when called and
            // writes into it.
            if (!Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }
            for (var i = 0; i < 50; i++)
            {
                AddFile($"file{i + 1}.txt");
            }
            return result;
        }

        /// <summary>
        /// The lambda sets url, so the returned value comes from the attempt that succeeded. The
        /// link expires 30 days from now, converted to Unix time.
        /// </summary>
        private async Task<string> CreateFileRequestLinkAsync(TresorId tresorId, string relPath, string title)
        {
            var url = string.Empty;
            await RetryAsync(async () => { url = (await Core.Master.CreateFileRequestLinkAsync(tresorId, relPath, title, true, DateTime.Now.AddDays(30).ToUnixTime())).Result.Url; });
            return url;
        }

        private async Task Create300FileRequestsAsync(TresorId tresorId)
        {
            // The 300 links are created one after another, each with its own retry loop.
            for (var i = 0; i < 300; i++)
            {
                // The copy gives each closure its own iteration number for the title.
                var tmp = i;
                await RetryAsync(async () =>
                {
                    await Core.Master.CreateFileRequestLinkAsync(tresorId, "", $"Title {tmp}", true, DateTime.Now.AddDays(30).ToUnixTime());
                });
            }
        }

        private async Task BuildDirectoriesAsync(TresorId tresorId)
        {
            await RetryAsync(async () => { await Core.Master.CreateDirectoryAsync(tresorId, "asd1"); });
            await RetryAsync(async () => { await Core.Master.CreateDirectoryAsync(tresorId, "asd2"); });
            await RetryAsync(async () => { await Core.Master.CreateDirectoryAsync(tresorId, "asd3"); });
            // The nested directory is created last because its parent "asd1" must already exist.
            await RetryAsync(async () => { await Core.Master.CreateDirectoryAsync(tresorId, "asd1/#asd1"); });
        }

        private async Task UploadFilesToFileRequestAsync(string url)
        {
            // The whole sequence sits inside one retry, so a CoreException at any step starts over
            // with a new uploader. The plain Exception thrown on a failed transfer is not a
            // CoreException, so it escapes the retry and propagates.
            await RetryAsync(async () =>
            {
                var mUploaderId = (await Core.Master.CreateFileRequestLinkUploaderAsync(url)).Result.Id;
                await Core.Master.OpenFileRequestLinkAsync(mUploaderId, "asd@asd.asd");
                var frUploadResult = await Core.Master.UploadFileRequestAsync(mUploaderId, GetMemoryServerFileRequestFileItems());

                using (var tranferHandler = new TransferHandlerService(Core.Master, default, frUploadResult.Result.GroupId))
                {
                    if ((await tranferHandler.WaitTransferResultLightAsync()).IsError())
                    {
                        throw new Exception("Asd");
                    }
                }
                
                // The uploader is removed only after the transfer has finished without error.
                await Core.Master.RemoveFileRequestLinkUploaderAsync(mUploaderId);
            });
            
            
        }

        public async Task<bool> MemoryServerInitAsync()
        {
            // When no memory server is configured, the method returns false without contacting the
            // core.
            if (!CoreBase.Config.UseMemoryServer)
            {
                return false;
            }
            bool retVal = false;
            try
            {
                // The login task starts before ValidateTestUserAsync runs and is awaited
                // afterwards, so an error from either step reaches the catch.
                var registerTask = Core.Master.LoginAsync(Login.Types.LoginType.Password, "test+frl@testmail.example", "TEST_PASSWORD_PLACEHOLDER", shouldRegister: true, firstName: "Test", lastName: "User");
                await Core.Master.ValidateTestUserAsync();
                await registerTask;
                await Core.Master.ChangeTestUserSubscriptionAsync(UserspaceState.Types.SubscriptionType.Business);

                // retVal is set before the experimental flag call. A failure there still returns
                // true, but it also shows the dialog.
                retVal = true;
                await Core.Master.SetTestExperimentalAsync("EmailEncryption", false, true);
            }
            catch (Exception e)
            {
                // Errors are shown in a generic dialog with the exception type and message, and
                // are not rethrown.
                await MessageBoxShows.ShowUnknownErrorDialogAsync(e.GetType().ToString(), "ok",
                    MessageBoxIconTypes.Error, Error.Types.ErrorCode.UnknownError, false, e.Message);
            }

            return retVal;
        }

        
        public async Task MemoryServerDPLinkInitAsync()
        {
            if (!CoreBase.Config.UseMemoryServer)
            {
                return;
            }
            try
            {
                var registerTask = Core.Master.LoginAsync(Login.Types.LoginType.Password, "test+dplink01+emailme@testmail.example", "TEST_PASSWORD_PLACEHOLDER", shouldRegister: true, firstName: "A", lastName: "A");
                await Core.Master.ValidateTestUserAsync();
                await registerTask;
                await Core.Master.ChangeTestUserSubscriptionAsync(UserspaceState.Types.SubscriptionType.Business);

                // The semaphore starts at 0 with a maximum of 1, so a single Release after
                // approval unblocks the wait below. A second Release would throw, and the
                // handler's catch would swallow it.
                var semaphore = new SemaphoreSlim(0, 1);
                // Lazy makes the event handler and the main path await the same single creation
                // task, whichever reads Value first.
                var createTresorTaskLazy = new Lazy<Task<CreateTresorResult>>(() =>
                    Core.Master.CreateTresorAsync("Tresor"));

                // The handler is async void, so exceptions are caught inside it because no caller
                // could observe them.
                async void TresorStateEvent(CoreBase core, ProtoWrapper<TresorState> wrapper)
                {
                    TresorId id = wrapper.TresorId;
                    try
                    {
                        var createTresorResult = await createTresorTaskLazy.Value;
                        if (id == createTresorResult.Result &&
                            wrapper.Proto.State == TresorState.Types.State.Approved)
                        {
                            semaphore.Release();
                        }
                    }
                    catch (Exception)
                    {
                        // A failed creation is reported by the main path, which awaits the same task.
                    }
                }

                // Subscribing before creation starts means an Approved event raised right after
                // creation cannot be missed.
                Core.Master.TresorStateEvent += TresorStateEvent;

                var tresorId = (await createTresorTaskLazy.Value).Result;

                // This waits for approval with no timeout. Unsubscribing afterwards stops further
                // state events from reaching the handler.
                await semaphore.WaitAsync();
                Core.Master.TresorStateEvent -= TresorStateEvent;

                for (var i = 0; i < 3; i++)
                {
                    // Uploads file0.txt to file2.txt one at a time into the tresor root.
                    // CreateFile supplies them from the TestFiles folder.
                    await Core.Master.UploadAsync(tresorId, "", new[] {CreateFile($"file{i}.txt")});
                }
            }
            catch (Exception e)
            {
                await MessageBoxShows.ShowUnknownErrorDialogAsync(e.GetType().ToString(), "ok",
                    MessageBoxIconTypes.Error, Error.Types.ErrorCode.UnknownError, false, e.Message);
            }
        }

        /// <summary>
        /// Returns whether the saved login succeeded. The finally block sets TheCore and starts the
        /// services even after a failed or throwing auto-login. Exceptions other than CoreException
        /// still propagate after it runs.
        /// </summary>
        public async Task<bool> AutoLoginAsync()
        {
            bool isLoggedInAfterAutoLogin = false;
            try
            {

                isLoggedInAfterAutoLogin = await global::Zenlavo.AsyncCore.ManagedWrapper.Core.AutoLoginAsync();
                if (isLoggedInAfterAutoLogin)
                {

                    if (global::Zenlavo.AsyncCore.ManagedWrapper.Core.Slaves?.Count > 0)
                    {
                        // After a successful login, every slave core is logged out with its
                        // database deleted and its userspace destroyed. Master is left untouched.
                        foreach (var item in global::Zenlavo.AsyncCore.ManagedWrapper.Core.Slaves)
                        {
                            await item.LogoutAsync(Logout.Types.Mode.LogoutAndDeleteDb);
                            await item.DestroyUserspaceAsync();
                        }
                    }
                }
            }
            catch (CoreException e)
            {
                // With no App.Current the error is dropped without logging.
                if (App.Current != null)
                {
                    await App.Current.Logger.LogCriticalAsync("AutoLogin error", e);
                }
            }
            finally
            {
                // Reuses the existing Master, or creates a new core when there is none.
                TheCore = global::Zenlavo.AsyncCore.ManagedWrapper.Core.Master ?? (await global::Zenlavo.AsyncCore.ManagedWrapper.Core.CreateAsync());
                if (App.Current?.Global != null)
                {
                    App.Current.Global.TheCore = TheCore;
                }
                // The core service is initialized first. The Outlook service then subscribes to
                // the core's events, and the A/B test service is initialized last.
                await SimpleIoc.Default.GetInstance<ICoreService>().InitializeAsync(TheCore);
                SimpleIoc.Default.GetInstance<Services.Communication.IOutlookService>().SubscribeForCoreEvents(TheCore);
                SimpleIoc.Default.GetInstance<IAbTestService>().Initialize();
            }

            return isLoggedInAfterAutoLogin;
        }

        /// <summary>
        /// This is built when the instance is constructed. VersionNumber comes from the IoC
        /// container, so IVersionNumberService must be registered before this class is created. The
        /// grouping delta works out to 1800 seconds and the key pregeneration delay to 60 seconds.
        /// </summary>
        public ZenlavoConfig Config { get; } = new()
        {
            VersionNumber = SimpleIoc.Default.GetInstance<IVersionNumberService>().GetVersionNumber(),
            ClientVariant = "Desktop",
            MaximumRecentsGroupCount = 100,
            MaximumRecentsActivityCount = 2000,
            MaxNumberOfRecentChanges = 10,
            MaximumRecentsGroupingDelta = (int) TimeSpan.FromMinutes(30).TotalSeconds,
            DefaultTresorMountRootPath = ContextEnvironment.DefaultTresorPath,
            WorkingDirectory = ContextEnvironment.DefaultZenlavoDirectory,
            PrefetchTypeAtStart = ZenlavoConfig.Types.PrefetchType.TresorAndTopLevelLocalItems,
            SsoRedirectUrl = "https://sso.company.example/sso",
            DriveIconPath = AppDomain.CurrentDomain.BaseDirectory + "zenlavo.ico",
            CbfsDllDirPath = ContextEnvironment.ZenlavoNativeResourcesDirectory,
            HaveEncryptedEmails = true,
            AutoAckKickedFromSubtresors = true,
            CryptoKeyPregenDelay = (uint) TimeSpan.FromMinutes(1).TotalSeconds,
            ShowDataRooms = true,
            ShowDataRoomsOnlyToOwnersAndManagers = true,
            DisableUpdateCheck = IsUpdateDisabled,
            DisableUpdateDownload = IsUpdateDisabled
        };


        
    }
}
