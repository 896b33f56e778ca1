/*
 * Builds the configuration for the Zenlavo core and manages the core's lifecycle. InitializeCore
 * must run first: it fills in the supported languages, the assembly version and the feature flags,
 * then hands Config to CoreBase.Init. AutoLogin then tries a stored login and logs out and
 * destroys the userspace of every slave core it finds. Whatever happens, it stores a master core,
 * either the existing one or a newly created one, in TheCore and in the app's global state.
 * DestroyCore tears the core down.
 */
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Zenlavo.AsyncCore.ManagedWrapper;
using Garrimex.Asyncapi.Messages;

namespace WinGuiV5.Model
{
    internal class CoreInitializer : ZenlavoModelBase
    {
        /// <summary>
        /// The grouping delta is given in seconds, so 60 minutes becomes 3600.
        /// </summary>
        public ZenlavoConfig Config { get; } = new ZenlavoConfig
        {
            DisableUpdateCheck = false,
            DisableUpdateDownload = false,
            ClientVariant = "Desktop",
            MaximumRecentsGroupCount = 100,
            MaximumRecentsActivityCount = 2000,
            MaxNumberOfRecentChanges = 10,
            MaximumRecentsGroupingDelta = (int)System.TimeSpan.FromMinutes(60).TotalSeconds,
            DefaultTresorMountRootPath = Utilities.ContextEnvironment.DefaultTresorPath,
            WorkingDirectory = Utilities.ContextEnvironment.DefaultZenlavoDirectory
        };
        
        public void InitializeCore()
        {
            Config.SupportedLanguageCode.Add("en-US");
            Config.SupportedLanguageCode.Add("de");
            Config.SupportedLanguageCode.Add("hu");
            Config.SupportedLanguageCode.Add("fr-FR");
            Config.SupportedLanguageCode.Add("es-ES");
            // The OS language is the IETF tag of the current UI culture, for example "en-US", and
            // it may not be one of the supported codes above.
            Config.OsLanguageCode = Thread.CurrentThread.CurrentUICulture.IetfLanguageTag;

            var ver = Assembly.GetExecutingAssembly().GetName().Version;
            Config.VersionNumber = new VersionNumber
            {
                MajorNumber = (System.UInt32)ver.Major,
                MinorNumber = (System.UInt32)ver.Minor,
                BuildNumber = (System.UInt32)ver.Build,
                CoreNumber = (System.UInt32)ver.Revision
            };

            Config.UseOtherUploads = true;

            Config.KeepExpiredLiveLinks = true;
            Config.InvalidCharacterWriter = true;
            CoreBase.Init(Config);
        }
        public async Task<bool> AutoLogin()
        {
            bool isLoggedInAfterAutoLogin = false;
            try
            {
                isLoggedInAfterAutoLogin = await Core.AutoLoginAsync();
                if (isLoggedInAfterAutoLogin)
                {
                    // The null-conditional makes a null Slaves collection compare as not greater
                    // than zero, so the loop is skipped.
                    if (Core.Slaves?.Count > 0)
                    {
                        foreach (var slave in Core.Slaves)
                        {
                            await slave.LogoutAsync(Logout.Types.Mode.SlaveUnregister);
                            await slave.DestroyUserspaceAsync();
                        }
                    }
                }
            }
            catch (CoreException ce)
            {

                await App.Current.Logger.LogCritical("AutoLogin error", ce);
            }
            finally
            {
                // This runs even when auto-login throws, so TheCore is set after every call. An
                // existing master is reused; otherwise a new core is created.
                TheCore = Core.Master ?? await Core.CreateAsync();
                App.Current.Global.TheCore = TheCore;
            }

            return isLoggedInAfterAutoLogin;
        }

        public async Task DestroyCore()
        {
            await CoreBase.DestroyAsync();
        }
    }
}
