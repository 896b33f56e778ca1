/*
 * Boots the WPF desktop client and handles its process-level lifecycle. The constructor fills the
 * SimpleIoc container, maps page keys and hooks every global exception source. OnStartup first
 * runs synchronous command-line checks: settings upgrade, single-instance detection over a named
 * pipe, drive install and shortcut relaunch. Any of these can end startup early. It then fires
 * OnStartupAsync, which on the dispatcher at ApplicationIdle priority builds GlobalObjects,
 * creates the WindowHost, opens the login page and tries auto-login, and only then starts the pipe
 * server. Restart and shutdown helpers at the end tear the core and window down in a fixed order.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Interop;
using System.Windows.Media;
using GalaSoft.MvvmLight.Ioc;
using Google.Protobuf.WellKnownTypes;
using Microsoft.Xaml.Behaviors;
using Newtonsoft.Json;
using SmartFormat.Utilities;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5;
using WinGuiV5.Data.Search.Repository;
using WinGuiV5.DebugConsole;
using WinGuiV5.Model;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.NamedPipe;
using WinGuiV5.Outlook;
using WinGuiV5.Search.Domain.Contract;
using WinGuiV5.Search.Domain.UseCase;
using WinGuiV5.Services;
using WinGuiV5.Services.AddIns;
using WinGuiV5.Services.Communication;
using WinGuiV5.Services.Drive;
using WinGuiV5.Services.ErrorHandler;
using WinGuiV5.Services.Network;
using WinGuiV5.Services.Share;
using WinGuiV5.Services.WhatsNew;
using WinGuiV5.ShellCommunicator;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.CollectionExtensions;
using WinGuiV5.Utilities.Timed;
using WinGuiV5.Utilities.WpfExtensions;
using WinGuiV5.View.ContextMenuFactory;
using WinGuiV5.View.ContextMenuFactory.CloudBrowserImplementation;
using WinGuiV5.View.Tutorials;
using WinGuiV5.ViewModel;
using WinGuiV5.ViewModel.AccessLogs;
using WinGuiV5.ViewModel.Actions;
using WinGuiV5.ViewModel.BoxcryptorMigration;
using WinGuiV5.ViewModel.CloudItemViewModels;
using WinGuiV5.ViewModel.EmailLink;
using WinGuiV5.ViewModel.FileRequestLink;
using WinGuiV5.ViewModel.Gamification;
using WinGuiV5.ViewModel.NotificationFramework;
using WinGuiV5.ViewModel.Search.ViewModel;
using WinGuiV5.ViewModel.Share;
using WinGuiV5.ViewModel.Share.Refactor;
using WinGuiV5.ViewModel.SignRequest;
using WinGuiV5.ViewModel.SSO;
using WinGuiV5.ViewModel.WhatsNew;
using WinGuiV5.WebDAV;
using WinGuiV5.Windows;
using WinGuiV5.Windows.PdfAnnotation;

#pragma warning disable CS1060


namespace WinGuiV5
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : System.Windows.Application
    {
        /// <summary>
        /// Set only inside InitializeWithUiAsync, and only when MainWindow is a WindowHost.
        /// GoToRegisterScreenAsync and the login navigation depend on that having happened first.
        /// </summary>
        private WinGuiV5.Services.INavigationService navigationService;

        /// <summary>
        /// Resolved in OnStartup before OnStartupAsync is fired. OnStartupAsync calls Initialize on
        /// it before the UI work reaches AutoLoginAsync.
        /// </summary>
        private WinGuiV5.Services.ILoginService loginService;

        /// <summary>
        /// Assigned from the background task in the constructor, either for the /dc argument or for
        /// a matching profile. Otherwise it stays null, so readers must allow for that.
        /// </summary>
        internal static IDebugService _debugService;

        /// <summary>
        /// Hides Application.Current with a typed cast, so code in the app can reach App members
        /// such as Global and StaTaskScheduler without casting.
        /// </summary>
        internal static App Current => (App)System.Windows.Application.Current;
        internal ILogger Logger { get; set; }
        public bool IsSplashMode { get; set; }
        public static bool IsDesignTime => false;

        /// <summary>
        /// Created in InitializeWithoutUi and null before that. Code touching Global, such as
        /// KillAndHardRestartClientNowAsync, relies on startup having reached that step.
        /// </summary>
        internal GlobalObjects Global { get; private set; }
        /// <summary>
        /// Created during InitializeWithoutUi. ZenlavoShutdown stops it and sets it back to null,
        /// so it is unusable after shutdown.
        /// </summary>
        public StaTaskSchedulerSource StaTaskScheduler { get; private set; }
        /// <summary>
        /// Written only by the constructor's background task when a profile directory name matches
        /// one of its patterns. It stays false when /dc is passed, because that branch skips the
        /// profile scan.
        /// </summary>
        public static bool IsZenlavoRelatedProfile { get; private set; }

        /// <summary>
        /// True when the profiles directory has at least one subdirectory. The scan is skipped when
        /// /dc is given, so in that case this stays false.
        /// </summary>
        public bool HasProfile { get; set; }

        /// <summary>
        /// Set in InitializeWithUiAsync for a basic installer start, and only while the
        /// basic-installer action has not yet been sent.
        /// </summary>
        public bool IsBasicInstall { get; set; }

        /// <summary>
        /// Order matters. RegisterTypes must fill the container before the logger is resolved and
        /// before InitializeServices resolves IPageAssociation. Exception hooks come next so that
        /// later startup failures are logged.
        /// </summary>
        public App()
        {
            RegisterTypes();
            Logger = SimpleIoc.Default.GetInstance<ILogger>();
            InitializeServices();

            try { InitExceptionHandling(); } // Exception handling needed on startup.
            catch { }

            try
            {
                // Runs on the thread pool, so HasProfile, IsZenlavoRelatedProfile and _debugService
                // can still be unset when the UI thread reads them early. All failures are
                // swallowed.
                System.Threading.Tasks.Task.Run(() =>
                {
                    // Reading the command line and scanning directories happen off the UI thread.
                    // Any exception, including a missing profiles directory, leaves the flags at
                    // their defaults.
                    try
                    {
                        // Initialize preemptively to gather log info on startup
                        if (Environment.GetCommandLineArgs().Any(x => x == "/dc"))
                        {
                            // With /dc the debug service is started here, so log output is
                            // captured from process start. InitializeWithUiAsync opens the console
                            // later, once the login page exists.
                            _debugService = SimpleIoc.Default.GetInstance<IDebugService>();
                            _debugService.Initialize();
                        }
                        else
                        {
                            // Directory.GetDirectories throws when the profiles directory does not
                            // exist. The surrounding catch then leaves HasProfile false.
                            string[] profiles = Directory.GetDirectories(ContextEnvironment.ProfilesDirectory);
                            if (profiles.Length > 0)
                            {
                                HasProfile = true;
                            }
                            // A match also starts the debug service and marks
                            // IsZenlavoRelatedProfile, without any command-line switch.
                            if (profiles.Any(x => (x.StartsWith("test+") && (x.EndsWith("@staff-mail.example") || x.EndsWith("@company-mail.example"))) || x.StartsWith("devuserone") || x.StartsWith("devusertwo")))
                            {
                                _debugService = SimpleIoc.Default.GetInstance<IDebugService>();
                                _debugService.Initialize();
                                IsZenlavoRelatedProfile = true;
                            }
                        }
                    }
                    catch { }
                });
            }
            catch { }
        }

        /// <summary>
        /// Registers each interface-to-class mapping and each concrete view model with SimpleIoc.
        /// GetInstance resolves these lazily and hands back one shared instance per registration.
        /// Nothing here builds an object except the factories that return existing singletons.
        /// </summary>
        private void RegisterTypes()
        {
            SimpleIoc.Default.Register<IProxyDetectionService, ProxyDetectionService>();
            SimpleIoc.Default.Register<IErrorHandlerService, ErrorHandlerService>();
            SimpleIoc.Default.Register<IIconService, IconService>();
            SimpleIoc.Default.Register<ISystemService, SystemService>();
            SimpleIoc.Default.Register<ISsoResponseServerService, SsoResponseServerService>();
            SimpleIoc.Default.Register<IVersionNumberService, VersionNumberService>();
            SimpleIoc.Default.Register<ILogger, Logger>();

            SimpleIoc.Default.Register<IWindowService, WindowService>();

            SimpleIoc.Default.Register<INavigationService, NavigationService>();
            SimpleIoc.Default.Register<IDialogService, DialogService>();
            SimpleIoc.Default.Register<IPageAssociation, PageAssociation>();
            SimpleIoc.Default.Register<ICoreService, CoreService>();
            SimpleIoc.Default.Register<IUploadService, UploadService>();

            SimpleIoc.Default.Register<IFsPathResolverService, FsPathResolverService>();

            SimpleIoc.Default.Register<IFileOpenerService, FileOpenerService>();

            SimpleIoc.Default.Register<ILoginService, LoginService>();

            SimpleIoc.Default.Register<IUserSpecificObjectsService, UserSpecificObjectsService>();
            SimpleIoc.Default.Register<IFileRequestService, FileRequestService>();
            SimpleIoc.Default.Register<IEmailLinkService, EmailLinkService>();
            SimpleIoc.Default.Register<IAbTestService, AbTestService>();
            SimpleIoc.Default.Register<IAdditionalContentSwitcherService, AdditionalContentSwitcherService>();
            SimpleIoc.Default.Register<IMainService, MainService>();
            SimpleIoc.Default.Register<ILiveLinkService, LiveLinkService>();
            SimpleIoc.Default.Register<IFeatureLinkService, FeatureLinkService>();
            SimpleIoc.Default.Register<IZenlavoPathService, ZenlavoPathService>();
            SimpleIoc.Default.Register<ILockService, LockService>();


            SimpleIoc.Default.Register<ITransferService, TransferService>();
            SimpleIoc.Default.Register<ICloudBrowserService, CloudBrowserService>();
            SimpleIoc.Default.Register<ITresorService, TresorService>();

            SimpleIoc.Default.Register<IOutlookService, OutlookService>();

            SimpleIoc.Default.Register<IOfficeAddInService, OfficeAddInService>();
            SimpleIoc.Default.Register<IShellExtensionService, ShellExtensionService>();

            SimpleIoc.Default.Register<IValidatorService, ValidatorService>();
            SimpleIoc.Default.Register<IWhatsNewService, WhatsNewService>();

            SimpleIoc.Default.Register<IGamificationService, GamificationService>();

            SimpleIoc.Default.Register<IUrlService, UrlService>();

            SimpleIoc.Default.Register<ISsoService, SsoService>();

            SimpleIoc.Default.Register<IMoveCopyService, MoveCopyService>();

            SimpleIoc.Default.Register<IAppLifecycleLogger, AppLifecycleLogger>();

            SimpleIoc.Default.Register<ICbfsProgressService, CbfsProgressService>();
            SimpleIoc.Default.Register<IDriveService, DriveService>();
            SimpleIoc.Default.Register<IDriveUiService, DriveUiService>();

            SimpleIoc.Default.Register<ISystrayService, SystrayService>();
            SimpleIoc.Default.Register<IContactService, ContactService>();
            SimpleIoc.Default.Register<IOutlookInstallerService, OutlookInstallerService>();
            SimpleIoc.Default.Register<IExperimentalsService, ExperimentalsService>();

            SimpleIoc.Default.Register<IMetricsLogger, MetricsLogger>();

            SimpleIoc.Default.Register<IOutlookInteropService, OutlookInteropService>();
            SimpleIoc.Default.Register<ISignRequestService, SignRequestService>();

            SimpleIoc.Default.Register<IDebugService, DebugService>();

            SimpleIoc.Default.Register<IMigrationService, MigrationService>();

            SimpleIoc.Default.Register<IAddinAvailabilityCheckService, AddinAvailabilityCheckService>();


            // A factory registration, so the container returns the existing ToastManager.Instance
            // instead of constructing its own.
            SimpleIoc.Default.Register<IToastManager>(() => ToastManager.Instance);

            SimpleIoc.Default.Register<GenericWhatsNewViewModel>();
            SimpleIoc.Default.Register<VerificationViewModel>();
            SimpleIoc.Default.Register<ViewModel.CreateTresorViewModel>();
            SimpleIoc.Default.Register<CreateFileRequestLinkViewModel>();
            SimpleIoc.Default.Register<EmailLinkViewModel>();
            SimpleIoc.Default.Register<ModifyFileRequestLinkViewModel>();
            SimpleIoc.Default.Register<ModifyFileRequestTargetViewModel>();
            SimpleIoc.Default.Register<FileRequestLinkPendingFilesViewModel>();
            SimpleIoc.Default.Register<EmailNotDeliveredViewModel>();
            SimpleIoc.Default.Register<TresorsPage2ViewModel>();
            SimpleIoc.Default.Register<ConfirmAndProgressViewModel>();
            SimpleIoc.Default.Register<NpsViewModel>();
            SimpleIoc.Default.Register<MoveCopyViewModel>();
            SimpleIoc.Default.Register<NotificationDialogViewModel>();
            SimpleIoc.Default.Register<SelectiveSyncViewModel>();
            SimpleIoc.Default.Register<ResolveInvalidNamesViewModel>();
            SimpleIoc.Default.Register<UploadViewModel>();
            SimpleIoc.Default.Register<ShareViewModel>();
            SimpleIoc.Default.Register<AccessLogsViewModel>();
            SimpleIoc.Default.Register<ConfirmWithLockViewModel>();
            SimpleIoc.Default.Register<FolderCreatorViewModel>();
            SimpleIoc.Default.Register<ChangePasswordViewModel>();
            SimpleIoc.Default.Register<EmptyTrashesViewModel>();
            SimpleIoc.Default.Register<SignOutViewModel>();
            SimpleIoc.Default.Register<StopSyncViewModel>();
            SimpleIoc.Default.Register<MoreInvitationInfoViewModel>();
            SimpleIoc.Default.Register<PathLostViewModel>();
            SimpleIoc.Default.Register<ConnectTresorViewModel>();
            SimpleIoc.Default.Register<RenameTresorViewModel>();
            SimpleIoc.Default.Register<FirstTimeLockAppearedViewModel>();
            SimpleIoc.Default.Register<ProxySettingsViewModel>();
            SimpleIoc.Default.Register<ProxyAuthViewModel>();
            SimpleIoc.Default.Register<ConfirmWithLinkViewModel>();
            SimpleIoc.Default.Register<WebDavSettingsViewModel>();
            SimpleIoc.Default.Register<ActivityWallViewModel>();
            SimpleIoc.Default.Register<VersionActivityViewModel>();
            SimpleIoc.Default.Register<BusinessInvitationViewModel>();
            SimpleIoc.Default.Register<UnsupportedViewModel>();
            SimpleIoc.Default.Register<SharedTresorsViewModel>();
            SimpleIoc.Default.Register<TresorIssuesViewModel>();
            SimpleIoc.Default.Register<SimplifiedUiWhatsNewViewModel>();
            SimpleIoc.Default.Register<SsoMigrationElevateSessionViewModel>();
            SimpleIoc.Default.Register<SsoDeactivationAuthenticationViewModel>();
            // The nested Factory types are registered instead of the view models. Callers get a
            // factory and create those view models themselves.
            SimpleIoc.Default.Register<SsoDeactivationNewPasswordViewModel.Factory>();
            SimpleIoc.Default.Register<SsoMigrationTwoFactorViewModel.Factory>();
            // SsoMigrationMainViewModel is reached through its ISsoMigrationMainHost interface.
            // The deactivation host below follows the same pattern.
            SimpleIoc.Default.Register<ISsoMigrationMainHost, SsoMigrationMainViewModel>();
            SimpleIoc.Default.Register<ISsoDeactivationMainHost, SsoDeactivationMainViewModel>();
            SimpleIoc.Default.Register<TwoFactorAuthModel>();
            SimpleIoc.Default.Register<SsoMigrationActivateViewModel>();
            SimpleIoc.Default.Register<SsoMigrationSendCodeViewModel>();
            SimpleIoc.Default.Register<SsoMigrationNewPasswordViewModel>();
            SimpleIoc.Default.Register<DriveSettingsViewModel>();
            SimpleIoc.Default.Register<GamificationViewModel>();
            SimpleIoc.Default.Register<AccessLogsItemViewModel>();
            SimpleIoc.Default.Register<AccessLogsGroupViewModel>();
            SimpleIoc.Default.Register<UpdateAllowedUsersListViewModel>();
            SimpleIoc.Default.Register<MarketplaceTabViewModel>();
            SimpleIoc.Default.Register<AdvancedRestoreDeletedItemsViewModel>();
            SimpleIoc.Default.Register<ParseZenlavoPathErrorHandler>();
            SimpleIoc.Default.Register<IDebugViewModel, DebugViewModel>();
            SimpleIoc.Default.Register<VisibleSubfolderHierarchyInfoViewModel>();
            SimpleIoc.Default.Register<PromoteReviewersForFileRequestViewModel>();
            SimpleIoc.Default.Register<ViewModelFactory>();
            SimpleIoc.Default.Register<ViewModel.Share.Refactor.MemberViewModel>();
            SimpleIoc.Default.Register<SignRequestViewModel>();
            SimpleIoc.Default.Register<SignRequestCreateViewModel>();
            SimpleIoc.Default.Register<SignRequestCreateSettingsViewModel>();
            SimpleIoc.Default.Register<SignRequestSignNowViewModel.Factory>();
            SimpleIoc.Default.Register<SignRequestSendLinkInEmailViewModel.Factory>();
            SimpleIoc.Default.Register<SignRequestCreateWelcomeViewModel>();
            SimpleIoc.Default.Register<SignFeatureLimitReachedViewModel>();
            SimpleIoc.Default.Register<SignRequestDestinationPickerViewModel>();
            SimpleIoc.Default.Register<SignRequestSourcePickerViewModel>();
            SimpleIoc.Default.Register<SignRequestAnnotationViewModel>();
            SimpleIoc.Default.Register<SignRequestCreateSummaryViewModel>();
            SimpleIoc.Default.Register<SignRequestNoFieldViewModel>();
            SimpleIoc.Default.Register<SignRequestTutorial>();
            SimpleIoc.Default.Register<SignRequestCreationMetrics>();
            SimpleIoc.Default.Register<MigrationViewModel>();
            SimpleIoc.Default.Register<MigrationWelcomeViewModel>();
            SimpleIoc.Default.Register<MigrationPickerViewModel>();

            // The type is inferred from the lambda, so the container hands out the existing
            // UserSessionLogger.Instance.
            SimpleIoc.Default.Register(() => UserSessionLogger.Instance);

            SimpleIoc.Default.Register<SearchViewModel>();

            SimpleIoc.Default.Register<SearchUseCase>();

            // Repository
            SimpleIoc.Default.Register<ISearchRepository, SearchRepository>();

            SimpleIoc.Default.Register<TresorContextMenuFactory>();
            SimpleIoc.Default.Register<SignRequestLinkContextMenuFactory>();
            SimpleIoc.Default.Register<FileRequestLinkContextMenuFactory>();

            SimpleIoc.Default.Register<CloudBrowserDirectoryMoreImpl>();
            SimpleIoc.Default.Register<CloudBrowserFileMoreImpl>();
            SimpleIoc.Default.Register<FileContextMenuFactory>();
            SimpleIoc.Default.Register<DirectoryContextMenuFactory>();
            SimpleIoc.Default.Register<MultipleCloudBrowserItemsContextMenuFactory>();
            SimpleIoc.Default.Register<CloudBrowserContextMenuFactory>();
            SimpleIoc.Default.Register<SystrayContextMenuFactory>();

            // Both context factory interfaces resolve to the same
            // CloudBrowserContextFactory.Instance, so static and dynamic callers share one object.
            SimpleIoc.Default.Register<ICloudBrowserContextFactory>(() => CloudBrowserContextFactory.Instance);
            SimpleIoc.Default.Register<ICloudBrowserContextDynamicFactory>(() =>
                CloudBrowserContextFactory.Instance);
        }

        /// <summary>
        /// Maps the page keys used by navigation, such as "Login" and Pages.Registration, to their
        /// pages. It must run after RegisterTypes, because it resolves IPageAssociation from the
        /// container.
        /// </summary>
        private void InitializeServices()
        {
            SimpleIoc.Default.GetInstance<IPageAssociation>().AssociatePages(Services.Pages.PageKeys);
        }

        /// <summary>
        /// Hooks four exception sources: the WPF dispatcher, the AppDomain, unobserved tasks and
        /// the core wrapper's global event. It also registers the app for Windows restart.
        /// Dispatcher, task and core exceptions are marked handled so the process keeps running.
        /// AppDomain exceptions can only be logged.
        /// </summary>
        private void InitExceptionHandling()
        {
            DispatcherUnhandledException += (object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e) =>
            {
                try
                {
                    // The thread cultures are switched to invariant while logging, so the logged
                    // exception text does not depend on the user's locale, and then restored.
                    System.Globalization.CultureInfo originalCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
                    System.Globalization.CultureInfo originalUiCulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
                    System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
                    System.Threading.Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.InvariantCulture;

                    Model.Logger.LogException(e.Exception);

                    System.Threading.Thread.CurrentThread.CurrentCulture = originalCulture;
                    System.Threading.Thread.CurrentThread.CurrentUICulture = originalUiCulture;
                }
                catch { }
                // Marking the event handled stops WPF from terminating the app, even when logging
                // itself failed.
                e.Handled = true;
            };

            System.AppDomain.CurrentDomain.UnhandledException += (object sender, System.UnhandledExceptionEventArgs e) =>
            {
                // This event cannot cancel termination, so the handler only records the exception.
                Model.Logger.LogException(e.ExceptionObject);
            };

            System.Threading.Tasks.TaskScheduler.UnobservedTaskException += (object sender, System.Threading.Tasks.UnobservedTaskExceptionEventArgs e) =>
            {
                Model.Logger.LogException(e.Exception);
                // SetObserved, together with Handle returning true for every inner exception,
                // keeps the faulted task from escalating when it is finalized.
                e.SetObserved();
                e.Exception.Handle(ex => true);
            };

            CoreBase.GlobalUnhandledExceptionEvent += (Zenlavo.AsyncCore.ManagedWrapper.CoreUnhandledExceptionArgs arg) =>
            {
                try
                {
                    // The exception is first logged through the core without waiting for a result.
                    // If that throws, it falls back to the local logger. Either way, Handled is
                    // set afterwards.
                    CoreBase.LogExceptionWithoutResultWait(
                        Zenlavo.AsyncApi.Messages.Log.Types.Severity.Error,
                        arg.Exception);
                }
                catch
                {
                    try
                    {
                        Model.Logger.LogException("Unhandled global event handler exception", arg.Exception);
                    }
                    catch { }
                }
                arg.Handled = true;
            };

            // An EntryPointNotFoundException is ignored silently. Any other failure is logged, and
            // startup continues in both cases.
            try { RegisterForRestarting(); }
            catch (System.EntryPointNotFoundException) { } // Cannot register app for restart. Probably runs on Win7 see: https://social.technet.microsoft.com/Forums/windows/en-US/c62869d5-f9da-4e3e-bd44-66febcbcbd7d/how-to-register-for-application-restart-in-c?forum=windowsgeneraldevelopmentissues
            catch (Exception ex) { try { Model.Logger.LogException("Failed to register for restart handling!" + ex?.ToString()); } catch { } }
        }

        private static void RegisterForRestarting()
        {
            // Asks Windows to relaunch the process with /forcerestarted after a crash or hang. The
            // flags exclude restarts caused by patch installs and by reboots.
            WinApi.RegisterApplicationRestart(
                "/forcerestarted",
                WinApi.RestartFlags.RESTART_NO_PATCH
                    | WinApi.RestartFlags.RESTART_NO_REBOOT);
        }

        /// <summary>
        /// Moves a stored auto-login secret into the core's per-profile store. The old login data
        /// is removed only when reading the secret back yields exactly the same bytes. On a
        /// mismatch or any exception the old data stays, and the move is retried on the next start.
        /// </summary>
        private void MigrateAutologinIfNeeded()
        {
            try
            {
                var loginData = ContextEnvironment.GetSecureLoginData();
                // No stored login data, or an empty secret, means there is nothing to move.
                if (loginData == null || loginData.LoginSecret.Length == 0) return;

                string profile = MyPath.Combine(true, ContextEnvironment.ProfilesDirectory, loginData.UserEmail);
                ContextEnvironment.SetCoreLoginSecret(profile, loginData.LoginSecret);
                byte[] loginSecretOnCore = ContextEnvironment.GetCoreLoginSecret(profile);
                if (loginSecretOnCore != null && loginSecretOnCore.SequenceEqual(loginData.LoginSecret))
                    ContextEnvironment.RemoveLoginData();
            }
            catch { }
        }

        /// <summary>
        /// Send ProfileType, OsString, LanguageName, LanguageCode to Core
        /// </summary>
        /// <returns></returns>
        private async Task SetMetrcicsInfoAsync(string language, string languageCode, string dotnet)
        {
            // Reports the primary screen size, the OS string, the installed UI language and the
            // Office versions to the core. Any failure is swallowed, so metrics never block
            // startup.
            try
            {
                // The OS text is Environment.OSVersion followed by "64bit" or "32bit". The caller
                // passes the LCID as an invariant string, so 1033 arrives as "1033".
                await CoreBase.UpdateMetricsInfoAsync(
                    deviceScreenResolution: new Zenlavo.AsyncApi.Messages.MetricsInfo.Types.Resolution
                    {
                        Horizontal = (uint)Screen.PrimaryScreen.Bounds.Width,
                        Vertical = (uint)Screen.PrimaryScreen.Bounds.Height
                    },
                    deviceModel: null,
                    osVersion: string.Format(@"{0} {1}", Environment.OSVersion?.ToString(), Environment.Is64BitOperatingSystem ? "64bit" : "32bit"),
                    osLanguage: language,
                    osLocale: languageCode,
                    officeVersions: OutlookHelpers.GetOfficeVersions());
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Synchronous method invoked from OnStartup()
        /// </summary>
        /// <returns></returns>
        private bool InitializeWithoutUi()
        {
            // The proxy check runs on the thread pool and is not awaited, so startup does not wait
            // for network detection.
            System.Threading.Tasks.Task.Run(async () =>
            {
                await SimpleIoc.Default.GetInstance<IProxyDetectionService>().CheckProxyAccessibilityAsync();
            }).FireAndForgetUnsafeAsync();

            Global = new GlobalObjects();

            // GlobalObjects exposes the parsed command line. A render-thread-failure start
            // switches WPF to software rendering before any window is created.
            if (Global.CommandLineArgumentHandler.IsRenderThreadFailure())
            {
                HandleRenderThreadFailure();
            }

            // A silent-install value of 5 selects splash mode. The splash closes automatically
            // once startup work has been processed, and it is not shown topmost.
            IsSplashMode = Global.CommandLineArgumentHandler.GetSilentInstallValue() == 5;
            if (IsSplashMode)
            {
                var splash = new SplashScreen(WinGuiV5.MarkupExtensions.MultiDpiExtensionHelper.GetSplashScreenImage());
                splash.Show(true, false);
            }
            // Created before UI initialization and kept on App, so callers that need an STA thread
            // can reach it through Current.
            StaTaskScheduler = new StaTaskSchedulerSource();

            bool firstStart = false;
            // A false result from CreateFirstStart is treated as a first start. Autostart and tray
            // notification settings are applied then, and firstStart becomes true even when
            // setting them fails.
            if (!ContextEnvironment.CreateFirstStart())
            {
                try
                {
                    WinGuiV5.ViewModel.IntegratedSettingsViewModel.SetAutoStart(System.Reflection.Assembly.GetExecutingAssembly().Location);
                    NotifyTraySettings.QuickProgramSet("zenlavo", NotifyIconData.Modes.ShowIconAndNotifications);
                }
                catch (Exception ex)
                {
                    try { Model.Logger.LogException("Unable to set protocol handler! Reason: " + ex.Message + Environment.NewLine); } catch { }
                }

                firstStart = true;
            }

            Global.IsFirstStart = firstStart;
            if (firstStart)
            {
                // On a first start the user-data migration is marked as already done.
                Global.GlobalSpecificData.IsUserDataMigrationHappened = true;
            }

            // The result feeds InitializeWithUiAsync, which uses it to decide whether the window
            // is shown or hidden.
            return firstStart;
        }

        /// <summary>
        /// Makes a new WindowHost the MainWindow and hands it to the dialog and window services.
        /// The dialog service is cast to its concrete class to reach Initialize, so its
        /// registration must stay DialogService.
        /// </summary>
        private void InitializeUi()
        {
            var wndHost = new WinGuiV5.Windows.WindowHost();
            MainWindow = wndHost;
            ((WinGuiV5.Services.DialogService)SimpleIoc.Default.GetInstance<IDialogService>()).Initialize(wndHost);
            SimpleIoc.Default.GetInstance<IWindowService>().Initialize(wndHost);
            if (IsSplashMode)
            {
                MainWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
        }

        /// <summary>
        /// Asynchronous method invoked from OnStartup() which performs set up and tasks
        /// that require the GUI to be available.
        /// </summary>
        /// <returns></returns>
        private async Task InitializeWithUiAsync(bool firstStart)
        {
            // The status checker is seeded with whether the main window is active at this moment.
            // A null window counts as inactive.
            Global.ComputerStatusChecker = new ComputerStatusChecker(Current.MainWindow?.IsActive == true);
            await SetMetrcicsInfoAsync(CultureInfo.InstalledUICulture.DisplayName, CultureInfo.InstalledUICulture.LCID.ToString(CultureInfo.InvariantCulture), ContextEnvironment.GetDotNetVersion());

            // Navigation is set up only when MainWindow is a WindowHost. The later NavigateAsync
            // call relies on navigationService having been set here.
            if (Current.MainWindow is WinGuiV5.Windows.WindowHost wndHost)
            {
                navigationService = SimpleIoc.Default.GetInstance<INavigationService>();
                ((NavigationService)navigationService).Initialize(wndHost.mainCnt);

                // A silent-install value of 2 marks a start right after an update, the same code
                // that CheckForUpgrade uses for the settings upgrade.
                bool appUpdated = Global.CommandLineArgumentHandler.GetSilentInstallValue() == 2;
                bool notificationGiven = false;

                try
                {
                    bool updateByUser = WinGuiV5.Properties.Settings.Default.UpdateByUser;
                    // The update balloon, with a 10000 ms timeout, appears only when the update
                    // was started by the user. The flag is then cleared, so it does not repeat on
                    // the next updated start.
                    if (appUpdated && updateByUser)
                    {
                        SimpleIoc.Default.GetInstance<ISystrayService>()
                            .ShowBalloonTip(WinGuiV5.Properties.Resources.App_OnStartup_UpdateTitle,
                                            WinGuiV5.Properties.Resources.App_OnStartup_UpdateText,
                                            null,
                                            10000, true, BalloonIcon.Info);

                        WinGuiV5.Properties.Settings.Default.UpdateByUser = false;
                        notificationGiven = true;
                    }
                }
                catch { }

                bool windowVisible = false;
                try
                {
                    windowVisible = wndHost.IsVisible && wndHost.Visibility == Visibility.Visible && wndHost.ShowInTaskbar;
                }
                catch { }
                bool startParameterOnTray = Global.CommandLineArgumentHandler.IsStartOnTray();

                // Hides to tray in two cases, and only when no balloon was shown. Case one: a
                // tray-start argument on a non-first start while the window is not already
                // visible. Case two: an update start with MinimizedToTray set. Example: a
                // user-triggered update sets notificationGiven, so both hide branches fail and the
                // window is shown.
                if (!notificationGiven
                    && ((!firstStart && !windowVisible && startParameterOnTray)
                        || (appUpdated && WinGuiV5.Properties.Settings.Default.MinimizedToTray)))
                {
                    wndHost.HideWindow();
                }
                else if (((!notificationGiven && !firstStart && !startParameterOnTray)
                    && appUpdated)
                    && (!WinGuiV5.Properties.Settings.Default.MinimizedToTray))
                {
                    wndHost.HideWindow();
                }
                else
                {
                    wndHost.ShowWindow();
                }
            }

            // The Login page key must map to a page whose view model is a LoginViewModel, because
            // the result is cast directly.
            await navigationService.NavigateAsync("Login");
            LoginViewModel loginVM = (LoginViewModel)navigationService.CurrentPageViewModel;
            // Started with /dc: the console opens once the login page is shown.
            if (Environment.GetCommandLineArgs().Any(x => x == "/dc"))
            {
                loginVM.OpenDebugConsoleCommand.Execute(null);
            }

            // Activity watching starts only after the login page exists, and before auto-login
            // runs.
            Global.InitUserActivityWatch();

            // The login page shows as busy while auto-login runs. A successful login returns right
            // away, skipping the fallback email handling and the final ShowAndActivate.
            loginVM.IsBusy = true;

            await loginService.AutoLoginAsync();

            if (loginService.IsLoggedIn)
            {
                return;
            }

            loginVM.IsBusy = false;

            // The corruption toast appears only when auto-login did not succeed, because a
            // successful login has already returned.
            if (Global.CommandLineArgumentHandler.IsDatabaseCorrupt())
            {
                ToastManager.Instance.ShowToastNotification(WinGuiV5.Properties.Resources.Toast_DatabaseCorruptSqliteError, MessageBoxIconTypes.Error);
            }

            try
            {
                // Saved registration data takes precedence and opens the registration screen with
                // whatever email the login page holds.
                if (!string.IsNullOrEmpty(Global.GlobalSpecificData.RegSavedInfos))
                {
                    await GoToRegisterScreenAsync(loginVM.Email);
                }
                else
                {
                    // Installer data is read only for a lazy-invite start. Otherwise data stays
                    // null and only the last logged-in email is used to prefill login.
                    bool lazyInviteStart = Global.CommandLineArgumentHandler.IsLazyInviteStart();
                    string installerName = Global.CommandLineArgumentHandler.GetInstallerName();
                    InstallerData data = (lazyInviteStart) ? ContextEnvironment.GetDataFromInstallerName(installerName) : null;
                    if (data != null)
                    {
                        // Basic installer: with no previous login the registration screen opens
                        // with the installer data. Otherwise the last email is prefilled and focus
                        // moves to the password field.
                        if (data.IsBasic)
                        {
                            if (!Global.GlobalSpecificData.HasBasicInstallerActionSent)
                            {
                                IsBasicInstall = true;
                            }

                            if (string.IsNullOrEmpty(Global.GlobalSpecificData.LastLoggedInEmail))
                            {
                                await GoToRegisterScreenAsync(null, data);
                            }
                            else
                            {
                                loginVM.Email = Global.GlobalSpecificData.LastLoggedInEmail;
                                loginVM.FocusToPassword?.Invoke();
                            }
                        }
                        else if (data.ScreenStartInfo == StartScreen.Login)
                        {
                            loginVM.Email = data.Email;
                            loginVM.FocusToPassword?.Invoke();
                        }
                        else
                        {
                            loginVM.Email = data.Email;
                            await GoToRegisterScreenAsync(data.Email, data);
                        }

                    }
                    else if (!string.IsNullOrEmpty(Global.GlobalSpecificData.LastLoggedInEmail))
                    {
                        loginVM.Email = Global.GlobalSpecificData.LastLoggedInEmail;
                        loginVM.FocusToPassword?.Invoke();
                    }
                }
            }
            catch { }

            // Reached whenever auto-login did not log in, even if the window was hidden above, so
            // the user always sees the login or registration page.
            Current.MainWindow.ShowAndActivate();
        }

        /// <summary>
        /// Runs in the background after OnStartup. The autologin move and protocol handler setup
        /// happen before loginService.Initialize. All window work then runs on the GUI thread at
        /// ApplicationIdle, and the pipe server starts only after that work completes.
        /// </summary>
        private async Task OnStartupAsync()
        {
            MigrateAutologinIfNeeded();

            ContextEnvironment.SetZenlavoProtocolHandler(false);

            loginService.Initialize();

            // ApplicationIdle lets WPF finish its own startup first. The three steps must keep
            // this order, because each depends on state set by the one before.
            await DispatcherExtensions.RunOnGuiAsync(async () =>
            {
                bool firstStart = InitializeWithoutUi();
                InitializeUi();
                await InitializeWithUiAsync(firstStart);
            }, System.Windows.Threading.DispatcherPriority.ApplicationIdle);

            // The pipe server answers the Outlook / Office add-ins and the shell extension (and a
            // second instance's NamedPipeClient); ShellCommunicator dispatches its requests.
            var pipeServer = new NamedPipeServer(Utils.GetPipename());
            // The communicator is attached before Start, so no pipe request can arrive before a
            // handler exists.
            Global.RestartShellCommunicator(pipeServer);
            pipeServer.Start();

            ContextEnvironment.HandleShellExtensions();
        }


        /// <summary>
        /// Copies each architecture's Zenlavo.dll into runtimes/win-&lt;arch&gt;/native when the
        /// file versions differ in any way, overwriting the old file. Nothing happens without a
        /// runtimes folder or a source file.
        /// </summary>
        private void CopyZenlavoDll()
        {
            // Any failure is logged, and nothing is retried.
            try
            {
                string workingDirectory = MyPath.GetContainingDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location, true);
                string runtimesDirectory = MyPath.Combine(workingDirectory, "runtimes", true);
                if (!Directory.Exists(runtimesDirectory))
                {
                    return;
                }

                string[] architectures = { "x86", "x64" };
                architectures.ForEach(arch =>
                {
                    // Despite its name, targetDirectory holds the full path of the target DLL
                    // file, not a directory.
                    var targetDirectory = MyPath.Combine(MyPath.Combine(MyPath.Combine(runtimesDirectory, "win-" + arch, true), "native", true), "Zenlavo.dll", true);
                    var sourceDllPath = MyPath.Combine(MyPath.Combine(workingDirectory, arch, true), "Zenlavo.dll", true);

                    if (!File.Exists(sourceDllPath))
                    {
                        return;
                    }

                    // FileVersion strings are compared with plain string equality. A missing
                    // target always leads to a copy.
                    if (File.Exists(targetDirectory) && FileVersionInfo.GetVersionInfo(targetDirectory).FileVersion == FileVersionInfo.GetVersionInfo(sourceDllPath).FileVersion)
                    {
                        return; //skipping if the versions are the same (both null, or both have value)
                    }

                    File.Copy(sourceDllPath, targetDirectory, true);
                });
            }
            catch (Exception ex)
            {
                Model.Logger.LogException("Failed to copy Zenlavo Dll.", ex);
            }
        }

        /// <summary>
        /// Order matters. Settings are upgraded before anything reads them, and a second instance
        /// returns before base.OnStartup. The drive install and shortcut checks may end the
        /// process. Only after all of these does the async startup begin.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            CheckForUpgrade();

            loginService = SimpleIoc.Default.GetInstance<ILoginService>();

            WebDavAdminUtils.HandleZenlavoDriveAdminArgument(
                Model.Logger.LogException,
                Model.Logger.LogException);

            if (!CheckIfMultipleInstances())
            {
                // Returning early skips base.OnStartup and the async startup. The background task
                // in CheckIfMultipleInstances then ends this process.
                return;
            }

            HandleInstallDriveStart();

            CheckForShortcut();

            TaskUtilities.FireAndForgetBackgroundAsync(OnStartupAsync());

            base.OnStartup(e);
        }

        private void HandleInstallDriveStart()
        {
            if (CommandLineArgumentHandler.IsCbfsInstall())
            {
                // A drive install start never shows UI. The process exits with the installer's
                // result code.
                Environment.Exit(DriveService.InstallOrUpdateCbfsSimple());
            }
        }

        /// <summary>
        /// Relaunches through a shortcut or a plain restart, and exits the current process. Both
        /// paths append /restart, and any argument containing "restart" skips this method, which
        /// stops the relaunch from looping.
        /// </summary>
        private static void CheckForShortcut()
        {
            try
            {
                string[] args = Environment.GetCommandLineArgs();
                if (args.Any(x => x.ToLower().Contains("restart")))
                    return;

                for (int i = 0; i < args.Length; i++)
                {
                    if (args[i].ToLower().Equals("/shortcut"))
                    {
                        // The rebuilt list keeps every other argument, including index 0, the
                        // executable path that GetCommandLineArgs returns. Each is followed by a
                        // space, and arguments containing "shortcut" (case-sensitive) are dropped.
                        string parameters = "";
                        for (int j = 0; j < args.Length; j++)
                        {
                            if (i != j && !args[j].Contains("shortcut"))
                                parameters += args[j] + " ";
                        }

                        System.Diagnostics.Process p = new System.Diagnostics.Process();
                        // The launcher shortcut is located by replacing the executable's file name
                        // in its full path. If that .lnk does not exist, the method returns and
                        // startup continues normally.
                        string zenlavoPath = System.Reflection.Assembly.GetExecutingAssembly().Location.Replace("Zenlavo.exe", "ZenlavoLauncher.lnk");
                        if (!File.Exists(zenlavoPath))
                            return;
                        string argsNew = parameters + (string.IsNullOrEmpty(parameters) ? "" : " ") + "/restart";
                        p.StartInfo.FileName = zenlavoPath;
                        p.StartInfo.Arguments = argsNew;
                        p.Start();
                        Environment.Exit(0);
                    }
                    // /noappicon relaunches the executable itself with the same argument
                    // rebuilding, minus arguments containing "noappicon".
                    if (args[i].ToLower().Equals("/noappicon"))
                    {
                        string parameters = "";
                        for (int j = 0; j < args.Length; j++)
                        {
                            if (i != j && !args[j].Contains("noappicon"))
                                parameters += args[j] + " ";
                        }

                        System.Diagnostics.Process p = new System.Diagnostics.Process();
                        string zenlavoPath = System.Reflection.Assembly.GetExecutingAssembly().Location;
                        if (!File.Exists(zenlavoPath))
                            return;
                        string argsNew = parameters + (string.IsNullOrEmpty(parameters) ? "" : " ") + "/restart";
                        p.StartInfo.FileName = zenlavoPath;
                        p.StartInfo.Arguments = argsNew;
                        p.Start();
                        Environment.Exit(0);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Scans for /silentinstall followed by an integer. The loop stops one before the end so
        /// arguments[i + 1] always exists, and the last valid pair wins. Code 2 upgrades user
        /// settings from the previous install. CheckUserConfig always runs afterwards.
        /// </summary>
        private static void CheckForUpgrade()
        {
            try
            {
                string[] arguments = Environment.GetCommandLineArgs();

                int silentInstallCode = -1;
                for (int i = 0; i < arguments.Length - 1; i++)
                {
                    if (arguments[i].ToLower().Equals("/silentinstall") && int.TryParse(arguments[i + 1], out int result))
                    {
                        silentInstallCode = result;
                    }
                }

                if (silentInstallCode == 2)
                {
                    try
                    {
                        // ApplicationSettingsBase.Upgrade copies values from the previous
                        // application version's user settings.
                        WinGuiV5.Properties.Settings.Default.Upgrade();
                    }
                    catch (Exception ex)
                    {
                        try { Model.Logger.LogException("Failed to update settings from previous! Reason: " + ex.Message + Environment.NewLine + ex); } catch { }
                    }
                }
            }
            catch { }
            CheckUserConfig();
        }

        /// <summary>
        /// Opening the per-user configuration throws ConfigurationErrorsException when a settings
        /// file is unreadable. The named file is then deleted, so settings fall back to defaults
        /// instead of failing later.
        /// </summary>
        private static void CheckUserConfig()
        {
            try
            {
                ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal);
            }
            catch (ConfigurationErrorsException ex)
            {
                try { Model.Logger.LogException("Failed to get configuration settings! Reason: ", ex); } catch { }
                try { File.Delete(ex.Filename); } catch { }
            }
        }

        /// <summary>
        /// Opens the registration page and prefills it. A non-null loginemail is shown and locked.
        /// Installer fields are Base64Url-decoded, and any of them switches the page to its wider
        /// layout.
        /// </summary>
        public async Task GoToRegisterScreenAsync(string loginemail, InstallerData data = null)
        {
            await navigationService.NavigateAsync(Services.Pages.Registration);

            // The `as` cast yields null if the current page is not a RegisterViewModel. The code
            // below assumes navigation landed on registration.
            var registerVM = navigationService.CurrentPageViewModel as RegisterViewModel;
            if (loginemail != null)
            {
                registerVM.IsEmailLocked = true;
                registerVM.Email = loginemail;
            }
            bool showExtraInfo = false;
            if (data != null)
            {
                registerVM.CoreRegInfo = data.Coregistration;

                if (data.Email != null)
                {
                    showExtraInfo = true;
                    // A decoded installer email replaces the locked login email set above, when
                    // both are present.
                    registerVM.Email = WinApi.Base64UrlDecode(data.Email);
                    try
                    {
                        // A focus failure is only logged, so the remaining fields are still
                        // filled.
                        registerVM.FocusToPassword();
                    }
                    catch (Exception ex)
                    {
                        await Logger.LogAsync("in GoToRegisterScreenAsync, failed to FocusToPassword: " + ex.Message);
                    }
                }
                if (data.FirstName != null)
                {
                    showExtraInfo = true;
                    registerVM.FirstName = WinApi.Base64UrlDecode(data.FirstName);
                }
                if (data.LastName != null)
                {
                    showExtraInfo = true;
                    registerVM.LastName = WinApi.Base64UrlDecode(data.LastName);
                }
            }

            // The wider layout sets fixed sizes: the main grid to 470, the left grid to 300 and
            // the text block to 250. It also enlarges the cloud icon to 280 by 70 and swaps its
            // image.
            if (showExtraInfo)
            {
                var mainGrid = navigationService.GetElementFromPage<Grid>(Services.Pages.Registration, "MainGrid");
                mainGrid.SetValue(Grid.WidthProperty, 470d);

                var leftGrid = navigationService.GetElementFromPage<Grid>(Services.Pages.Registration, "LeftGrid");
                var leftTextBlock = navigationService.GetElementFromPage<TextBlock>(Services.Pages.Registration, "LeftTextblock");
                var leftCloudIcon = navigationService.GetElementFromPage<Image>(Services.Pages.Registration, "LeftCloudIcon");
                leftGrid.SetValue(Grid.WidthProperty, 300d);
                leftTextBlock.SetValue(Grid.WidthProperty, 250d);
                leftCloudIcon.SetValue(FrameworkElement.WidthProperty, 280d);
                leftCloudIcon.SetValue(FrameworkElement.HeightProperty, 70d);
                leftCloudIcon.SetValue(System.Windows.Controls.ContentControl.ContentProperty, "/Zenlavo;component/Graphics/Image/cloud-shield-is-safe-and-encrypted-logo.png");
            }
        }

        /// <summary>
        /// Returns false when another process runs from this same executable path, after sending a
        /// forwarding request in the background. A /restart argument skips the check, so a
        /// relaunched client can start while the old one is still ending.
        /// </summary>
        private bool CheckIfMultipleInstances()
        {
            if (!Environment.GetCommandLineArgs().Any(x => x.ToLower().Equals("/restart")))
            {
                Process currentInstance = Process.GetCurrentProcess();
                string currentLocation = System.Reflection.Assembly.GetExecutingAssembly().Location;
                try
                {
                    // Matching by process name alone is not enough. The count then keeps only
                    // processes whose main module path equals this assembly's location, ignoring
                    // case.
                    Process[] instances = Process.GetProcessesByName(currentInstance.ProcessName);
                    if (instances.Length > 1)
                    {
                        int count = 0;
                        foreach (Process instance in instances)
                        {
                            try
                            {
                                // Reading MainModule can throw, for example for processes of
                                // another user. Such a process is not counted.
                                if (instance.MainModule != null && string.Equals(instance.MainModule.FileName, currentLocation, StringComparison.CurrentCultureIgnoreCase))
                                {
                                    count++;
                                }
                            }
                            catch (Exception) { } // This should not happen
                        }
                        // The count includes this process, so a value above 1 means a second copy
                        // from the same location is already running.
                        if (count > 1)
                        {
                            System.Threading.Tasks.Task.Run(async () =>
                            {
                                string message;
                                System.Threading.Tasks.Task sendPipeTask = null;
                                // A single protocol-link argument is forwarded to the running
                                // instance. Any other start only asks it to come to the front.
                                if (IsMessageTypeStart(out message))
                                {
                                    try
                                    {
                                        sendPipeTask = SendMessageViaPipeAsync(message);
                                    }
                                    catch { }
                                }
                                else
                                {
                                    sendPipeTask = SendWindowToFrontCommandAsync();
                                }

                                if (sendPipeTask != null)
                                {
                                    // Waiting for an end of the command
                                    try
                                    {
                                        // Waits up to 6000 ms for the pipe exchange. The duplicate
                                        // process is killed whether the send finished, timed out
                                        // or failed.
                                        await sendPipeTask.WithTimeoutAsync(6000);
                                    }
                                    catch { }
                                }

                                ModelCreatorHelpers.KillClientNowDeprecated();
                            });

                            return false;
                        }
                    }
                }
                catch (Exception) { } // Cannot do anything here
            }

            return true;
        }

        /// <summary>
        /// True only for exactly two arguments (the executable path plus one) where the second
        /// starts with the protocol prefix. That argument is returned in msg, and msg is null
        /// otherwise.
        /// </summary>
        internal static bool IsMessageTypeStart(out string msg)
        {
            msg = null;
            if (Environment.GetCommandLineArgs().Length != 2)
            {
                return false;
            }

            string message = Environment.GetCommandLineArgs()[1];
            if (!message.StartsWith("zenlavo://"))
            {
                return false;
            }

            msg = message;
            return true;
        }

        /// <summary>
        /// Forces software rendering both for the WindowHost and process-wide through
        /// RenderOptions.
        /// </summary>
        private void HandleRenderThreadFailure()
        {
            WindowHost.ForceSoftwareRender = true;
            RenderOptions.ProcessRenderMode = RenderMode.SoftwareOnly;
        }

        /// <summary>
        /// Connects with a 5000 ms timeout and sends only if the connection succeeds. Every
        /// exception is swallowed, so the returned task never faults.
        /// </summary>
        internal async Task SendMessageViaPipeAsync(string msg)
        {
            try
            {
                using (NamedPipeClient client = new NamedPipeClient(Utils.GetPipename()))
                {
                    if (client.Connect(5000))
                    {
                        await client.SendMessageAsync(msg, false);
                    }
                }
            }
            catch { }
        }

        private async Task SendWindowToFrontCommandAsync()
        {
            //If multiple instances started when core is running from another user, this sends is silently fails
            //The message is sent about few seconds after the first instance of the client is created.
            //Meanwhile a the process sending this command gets killed...
            try
            {
                using (NamedPipeClient client = new NamedPipeClient(Utils.GetPipename()))
                {
                    if (client.Connect(5000))
                    {
                        // The running instance receives a shell-extension invokeCommand "showUp"
                        // followed by a JSON file-menu request.
                        await client.SendMessageAsync("shellext v1 invokeCommand showUp " + GetEmptyShellExtFileMenuRequest(), false);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Serializes, with Newtonsoft.Json, a file-menu request whose FileNames holds one empty
        /// string, so the array is never empty.
        /// </summary>
        internal static string GetEmptyShellExtFileMenuRequest()
        {
            ShellExtGetFileMenuRequest message = new ShellExtGetFileMenuRequest();
            message.FileNames = new string[1] { "" };
            return JsonConvert.SerializeObject(message);
        }

        /// <summary>
        /// Stops and clears the STA scheduler, drops it, and then destroys the WindowHost. Any
        /// exception is appended to the GUI log, and the remaining steps are skipped.
        /// </summary>
        public void ZenlavoShutdown()
        {
            try
            {
                Current.StaTaskScheduler.StopAndClear();
                Current.StaTaskScheduler = null;
                (Current.MainWindow as WindowHost)?.Destroy();
            }
            catch (Exception ex)
            {
                Model.Logger.AppendToGuilog(ex.Message);
            }
        }

        /// <summary>
        /// Waits up to Consts.StopClientWhenUpdating for the core to be destroyed, logging a
        /// timeout or any failure and continuing either way. It then starts a new copy of the
        /// executable and exits without destroying again.
        /// </summary>
        public async Task KillAndHardRestartClientNowAsync(string restartParam)
        {
            try
            {
                await Global.DestroyCoreAsync().WithTimeoutAsync(Consts.StopClientWhenUpdating);
            }
            catch (TaskTimeoutException ex)
            {
                try { Model.Logger.LogException("Failed to destroy core in time.", ex); } catch { }
            }
            catch (Exception ex)
            {
                Model.Logger.LogException("Failed to destroy core somehow.", ex);
            }

            // Null or "restart" relaunches with /restart. Any other value gets one leading slash
            // removed and one added, so "/update" and "update" both become "/update".
            if (restartParam == null || restartParam == "restart") //normal launch
                Process.Start(System.Reflection.Assembly.GetExecutingAssembly().Location, "/restart");
            else
            {
                if (restartParam.StartsWith("/")) //In case of ClientInstaller.exe we have to truncate the "/" from the parameter
                {
                    restartParam = restartParam.Substring(1);
                }
                Process.Start(System.Reflection.Assembly.GetExecutingAssembly().Location, "/" + restartParam);
            }

            Global.ExitFromApplicationWithoutDestroy();
        }
    }
}
