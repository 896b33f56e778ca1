/*
 * Holds the fixed settings the rest of the application reads: feature switches, shell-extension
 * identity, help-page addresses, window size limits, timeouts and polling intervals, tutorial page
 * counts, and localized button and status texts. Everything is static, so no instance is created
 * and no call order is needed. Members declared const are copied into calling assemblies at
 * compile time. The static fields are ordinary mutable values that any code can reassign at run
 * time. GetModeFromString holds the only logic, turning a stored proxy key into a
 * ProxySettingTypes value.
 */
using System;
using WinGuiV5.Properties;
using WinGuiV5.Utilities.Timed;

namespace WinGuiV5.Utilities
{
    public static class Consts
    {
        /// <summary>
        /// Both switches are const true, so any code that branches on them sees a compile-time
        /// constant, and the false branch cannot run without a rebuild.
        /// </summary>
        public const bool IsWindows10FavouritesEnabled = true;

        public const bool IsToastNotificationEnabled = true;

        /// <summary>
        /// The 64-bit and 32-bit library names, the version string and the GUID form one identity.
        /// Because they are const, changing one means rebuilding every assembly that reads them.
        /// </summary>
        public const string CurrentShellExtensionDll64 = "ZenlavoExt64_3.dll";

        public const string CurrentShellExtensionDll86 = "ZenlavoExt86_3.dll";

        public const string CurrentShellExtensionVersion = "2.0.2.0";

        public const string ShellExtensionGuid = "822B4859-CCDD-476C-ABDF-7F7A894A3CB7";

        /// <summary>
        /// These are millisecond budgets for stopping transactions. The user-specific budget is
        /// 5000 ms longer than the global one (25000 against 20000).
        /// </summary>
        public const int StopTransactionsInGlobalObjects_ms = 20000;

        public const int StopTransactionsInuserSpecificObjects_ms = 25000;

        public const int TimeCheckerInterval = 3600000;

        public const string SupportEmail = "support@cloudvault.example";

        public const string PrivacyPolicyLink = "https://cloudvault.example/legal/privacy-policy";

        public const string TermsOfServiceLink = "https://cloudvault.example/legal/terms-of-use";

        public const string ZenlavoMainLink = "https://cloudvault.example";

        public const string ZenlavoDownloadWindowsLink = "https://cloudvault.example/download/windows";

        public const string ZenlavoDownloadsLink = "https://cloudvault.example/download/";

        public const string PasswordPolicyLink = "https://cloudvault.example/faq/lost-password";

        public const string CreateStrongPasswordLink = "https://cloudvault.example/faq/how-to-create-a-strong-password";

        public const string SupportLink = "https://support.cloudvault.example";

        public const string ContactSupportLink = "https://support.cloudvault.example/requests/anonymous/new";

        public const string DrmHotfixInstallHelpLink = "https://cloudvault.example/faq/drm-hotfix-install-help";

        public const string DrmInstallFailLink = "https://cloudvault.example/faq/drm-install-failed-help";

        public const string ZenlavoProLink = "https://cloudvault.example/pricing";

        public const string RmsHelpLink = "https://cloudvault.example/drm";

        public const string RmsTermsOfUseLink = "https://cloudvault.example/legal/drm";

        public const string ZenlavoWebRedirectToSecurityLink = "https://web.cloudvault.example/login/redirect/security";

        public const string ZenlavoWebLink = "https://web.cloudvault.example/login/";

        public const string ChangePasswordWithCode = "https://cloudvault.example/faq/change-password-with-code";

        public const string ZenlavoUnlinkDeviceLink = "https://cloudvault.example/faq/how-to-unlink-a-device";        

        public const string SelectiveSyncLearnMoreLink = "https://cloudvault.example/faq/selective_sync";

        public const string ZenlavoDriveIssuesDetectedLink = "https://cloudvault.example/faq/drive-troubleshooting-guide";

        public const string DomainPolicyLearnMoreLink = "https://cloudvault.example/r/business-user-guide";

        /// <summary>
        /// This address ends with an empty id query parameter, so callers must append the
        /// identifier value before using it.
        /// </summary>
        public const string ConfirmationEmailAssistantLink = "https://cloudvault.example/account/confirmation-assistant?id=";

        public const string NetworkTroubleshooterLink = "https://cloudvault.example/faq/network-troubleshoot";

        public const string ZenlavoPathLink = "https://cloudvault.example/r/drive-path";

        public const string TrashWhatsNewLink = "https://cloudvault.example/r/deleted_file_restore";

        public const string InvalidCharactersSupportLink = "https://cloudvault.example/faq/invalid-file-names-conflict";

        public const string AccessLogsWhatsNewLink = "https://cloudvault.example/r/detailed_access_logs";

        /// <summary>
        /// These Version fields are static but not readonly, so any code may replace them. Version
        /// comparisons order by major, minor, build, then revision.
        /// </summary>
        public static Version MinimumOutlookVersion = new Version(0, 1, 5, 5);

        public static Version LatestOutlookVersion = new Version(1, 0, 37, 37);

        public static DateTime WualaExpireTime = new DateTime(2015, 10, 31);

        /// <summary>
        /// The shrunk width 381 is 135 less than MinWidth 516. The additional-panel width 1146
        /// drops to 1096 when shrunk, a difference of 50.
        /// </summary>
        public static int MinWidth = 516;

        public static int MinWidthShrinked = 381;

        public static int MinWidthAdditional = 1146;

        /// <summary>
        /// Unlike its neighbours, this is a get-only property, so every read returns 1096 and it
        /// cannot be reassigned.
        /// </summary>
        public static int MinWidthAdditionalButShrinked
        {
            get
            {
                return 1096;
            }
        }

        public static int MinWidthRegHandling = 440;

        public static int MaxWidth = 3600;

        public static int MaxWidthAdditional = 3850;

        public static int MinHeight = 576;

        /// <summary>
        /// The fixed height of 640 for registration handling is 64 more than MinHeight 576.
        /// </summary>
        public static int FixRegHandlingHeight = 640;

        public const int ReferralIdLength = 6;

        /// <summary>
        /// This backoff and the retry count below are a pair for fetching shared files on the
        /// members screen: three attempts, with 600 ms between them.
        /// </summary>
        public const int MembersScreenGetSharedFilesBackoff_ms = 600;

        public const int MembersScreenGetSharedFilesRetryCount = 3;

        public const int VerifyInterval = 500;

        /// <summary>
        /// 120000 ms is two minutes between proxy detections.
        /// </summary>
        public const int ProxyDetectionIntervalMs = 120000;

        public const double ScrollLoadMoreActivitiesTreshold = 3.0;

        public static int SyncMaximumGuiFileCount = 500;

        /// <summary>
        /// 10485760 bytes is 10 × 1024 × 1024, that is 10 MiB.
        /// </summary>
        public const long StorageBytesWarningLimit = 10485760;

        public const int DownloadTry = 3;

        /// <summary>
        /// 600000 ms caps the permission polling at ten minutes.
        /// </summary>
        public const int DrmSettingPermissionMaxPollTime = 600000;

        /// <summary>
        /// 943718400 bytes is 900 × 1024 × 1024, that is 900 MiB.
        /// </summary>
        public const long OutOfMemorySuspectionMemoryBytes = 943718400;

        public const int DesktopSearchCharLimit = 1;

        /// <summary>
        /// The subsequence search length ranges from the minimum of 3 characters to the limit of
        /// 30.
        /// </summary>
        public const int SubsequenceSearchCharLimit = 30;

        public const int SubsequenceSearchCharMinLimit = 3;

        /// <summary>
        /// The TimeSpan(hours, minutes, seconds) constructor is used here, so (0, 0, 15) is 15
        /// seconds and (0, 2, 0) below is two minutes.
        /// </summary>
        public static TimeSpan ShutdownTimeout = new TimeSpan(0, 0, 15);

        public static TimeSpan LogoutTimeout = new TimeSpan(0, 0, 20);

        public static TimeSpan StopSyncTimeout = new TimeSpan(0, 2, 0);

        public static TimeSpan UnsupportedClientShutdownTime = new TimeSpan(0, 0, 5);

        public static TimeSpan CleanSchedulerTime = new TimeSpan(0, 0, 10);

        public static TimeSpan StopClientWhenUpdating = new TimeSpan(0, 0, 20);

        public static TimeSpan DefaultShutdownMainModelTimeout = new TimeSpan(0, 0, 30);

        public static TimeSpan ExitFromZenlavoTimeout = new TimeSpan(0, 0, 20);

        public static TimeSpan HintGuardSleepTime = new TimeSpan(0, 0, 4);

        public static TimeSpan HintGuardStopMaxTime = new TimeSpan(0, 0, 3);

        public static TimeSpan PollConflictTime = TimeSpan.FromMinutes(1);

        public static TimeSpan SyncDefaultWaitTime = TimeSpan.FromMinutes(1);

        public static TimeSpan SyncNoInternetConnectionWaitTime = TimeSpan.FromHours(1);

        public static TimeSpan SyncNetworkPathWaitTime = TimeSpan.FromHours(1);

        /// <summary>
        /// The idle-user wait of 60 minutes equals the one-hour waits above. The active-user wait
        /// of (0, 2, 30) is two and a half minutes.
        /// </summary>
        public static TimeSpan SyncIdleUserWaitTime = TimeSpan.FromMinutes(60);

        public static TimeSpan SyncActiveUserWaitTime = new TimeSpan(0, 2, 30);

        public static TimeSpan SyncSharedTresorWaitTime = new TimeSpan(0, 0, 30);

        public static TimeSpan SyncHasPullPushHintsWaitTime = TimeSpan.FromMinutes(1);

        public static TimeSpan StopZenlavoWhenSystemCall = new TimeSpan(0, 0, 2);

        /// <summary>
        /// TimeSpan normalises 90 minutes into 1 hour 30 minutes, and the same value is used for
        /// the user-away interval.
        /// </summary>
        public static TimeSpan HumNoInternetConnectionInterval = new TimeSpan(0, 90, 0);

        public static TimeSpan HumWindowAndUserActiveInterval = new TimeSpan(0, 0, 20);

        public static TimeSpan HumWindowHiddenUserActiveInterval = new TimeSpan(0, 3, 0);

        /// <summary>
        /// (2, 0, 0) means the Net Promoter Score check runs on a two-hour interval.
        /// </summary>
        public static TimeSpan NetPromoterScoreCheckInterval = new TimeSpan(2, 0, 0);

        public static TimeSpan RpRefrWindowAndUserActiveInterval = new TimeSpan(0, 0, 15);

        public static TimeSpan PrefetchDirectoriesTime = TimeSpan.FromMinutes(10);

        public static TimeSpan RpRefrWindowHiddenUserActiveInterval = new TimeSpan(0, 3, 0);

        public static TimeSpan HumUserAwayInterval = new TimeSpan(0, 90, 0);

        public static TimeSpan HumHotActionHappenedInterval = new TimeSpan(0, 0, 20);

        /// <summary>
        /// A zero TimeSpan here equals TimeSpan.Zero.
        /// </summary>
        public static TimeSpan BringForwardForceRefreshTresors = new TimeSpan(0, 0, 0);

        public static TimeSpan BringForwardPrefetchDirectories = new TimeSpan(0, 1, 0);

        public static TimeSpan MigrationMinTime = new TimeSpan(0, 0, 2);

        public static TimeSpan MigrationMaxTime = new TimeSpan(0, 0, 5);

        public static TimeSpan WindowHiddenActiveRepeatFilter = new TimeSpan(0, 0, 30);

        /// <summary>
        /// Unlike its neighbours, this is a plain int rather than a TimeSpan, so callers must
        /// supply the unit themselves.
        /// </summary>
        public static int EventAggregationInterval = 500;

        public static TimeSpan FrequentRefreshTimeoutInterval = TimeSpan.FromMinutes(5);

        /// <summary>
        /// These strings are copied from Resources once, during type initialisation. A later change
        /// of UI culture does not update them. The fields set to string.Empty stay blank until some
        /// code assigns them.
        /// </summary>
        public static string CheckUpdatesButtonText = Resources.Settings_CheckUpdates;

        public static string UpdateButtonText = Resources.Settings_UpdateButton;

        public static string DefaultVersionStatusText = string.Empty;

        public static string CheckingVersionStatusText = string.Empty;

        public static string DownloadingVersionStatusText = Resources.Settings_DownloadingNewVersion;

        public static string UpToDateVersionStatusText = string.Empty;

        public static string UpdateCheckFailedVersionStatusText = string.Empty;

        public static string UpdateCheckUnsuccessfulVersionStatusText = string.Empty;

        public static string NewVersionAvailableStatusText = Resources.Settings_NewVersionAvailable;

        public static string DefaultChangePasswordText = Resources.ChangePassword_ChangeButton;

        public static string ChangingPasswordText = Resources.ChangePassword_ChangingButton;

        public static string SendLogsDefaultButtonText = Resources.Settings_SendLogs;

        public static string SendLogsSendingButtonText = Resources.Settings_SendingLogs;

        public static string SendLogsSentButtonText = Resources.Settings_LogsSent;

        public static string PasswordHintDefaultText = Resources.Consts_PaswordHintFull;

        public static string ProxyNone = Resources.Proxy_None;

        public static string ProxyAutodetect = Resources.Proxy_Autodetect;

        public static string ProxyManual = Resources.Proxy_Manual;

        /// <summary>
        /// Each tutorial variant has its own last-page number. All of these are mutable static
        /// ints.
        /// </summary>
        public static int TutorialLastPageNumber = 4;

        public static int DrmTutorialLastPageNumber = 2;

        public static int TresTwoTutorialLastPageNumber = 2;

        public static int SselTutorialLastPageNumber = 5;

        public static int MayTutorialLastPageNumber = 3;

        public static int MayNonFreeTutorialLastPageNumber = 2;

        public static int JuliTutorialLastPageNumber = 3;

        public static int JuliFreeTutorialLastPageNumber = 2;

        /// <summary>
        /// Gets the proxy setting mode
        /// </summary>        
        /// <returns>Proxy mode</returns>
        public static ProxySettingTypes GetModeFromString(string mode)
        {
            // A null or empty mode falls back to Autodetect rather than throwing.
            if (String.IsNullOrEmpty(mode))
            {
                return ProxySettingTypes.Autodetect;
            }

            // Matching is exact and case-sensitive, so "proxy_none" falls to the default. The
            // cases compare fixed literals, not the localized ProxyNone, ProxyAutodetect and
            // ProxyManual texts above.
            switch (mode)
            {
                // Two spellings, with and without the underscore, both map to None.
                case "ProxyNone":
                case "Proxy_None":
                    return ProxySettingTypes.None;

                case "Proxy_Autodetect":
                    return ProxySettingTypes.Autodetect;

                case "Proxy_Manual":
                    return ProxySettingTypes.Manual;

                // Any unrecognised value gives Autodetect, the same result as an empty input, so
                // every input yields one of the three modes.
                default:
                    return ProxySettingTypes.Autodetect;
            }
        }
    }
}
