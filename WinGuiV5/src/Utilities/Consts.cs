/*
 * Holds the desktop client's shared settings in one static class. Most values are compile-time
 * consts, which are copied into every caller. The rest are public static fields or properties that
 * are read at run time. The static fields and readonly fields are set in textual order when the
 * class is first touched, and some of them pull localized text from Resources at that point.
 * GetModeFromString is the only logic here: it turns a stored proxy name into a ProxySettingTypes
 * value.
 */
using System;
using System.Security;
using WinGuiV5.Properties;
using WinGuiV5.Utilities.Timed;

namespace WinGuiV5.Utilities
{
    /// <summary>
    /// Shared constants and settings for the desktop client: shell extension identity, links,
    /// window size limits, timing intervals and proxy mode names.
    /// </summary>
    public static class Consts
    {
        #region Shell extension
        /// <summary>
        /// Public consts are copied into every assembly that references them at build time.
        /// Changing a value here needs those assemblies rebuilt too.
        /// </summary>
        public const string CurrentShellExtensionDll64 = "ZenlavoExt64_5.dll";
        /// <summary>
        /// The 64-bit and 32-bit DLL names share the same suffix and go with the version below, so
        /// change all three together. HandleShellExtensions in ContextEnvironment writes the same
        /// file names and version string as literals instead of reading these consts, so any change
        /// here must be matched there.
        /// </summary>
        public const string CurrentShellExtensionDll86 = "ZenlavoExt86_5.dll";
        public const string CurrentShellExtensionVersion = "3.0.4.0";
        /// <summary>
        /// The GUID is stored bare, without braces or a fixed letter case, so code that needs a
        /// registry-style key has to format it itself.
        /// </summary>
        public const string ShellExtensionGuid = "822B4859-CCDD-476C-ABDF-7F7A894A3CB7";
        #endregion

        #region Outlook plugin
        /// <summary>
        /// This is only a name prefix with no extension or directory.
        /// </summary>
        public const string OutlookLogFilePrefix = "zenlavooutlooklog";
        public static Version MinimumOutlookVersion = new Version(0, 1, 5, 5);
        public static Version LatestOutlookVersion = new Version(1, 0, 274, 274);
        #endregion

        #region Website, Support & Email contacts
        /// <summary>
        /// This is a bare address with no scheme in front of it.
        /// </summary>
        public const string SupportEmail = "support@vendor.example";
        public const string PrivacyPolicyLink = "https://vendor.example/legal/privacy-policy";
        public const string TermsOfServiceLink = "https://vendor.example/legal/terms-of-use";
        public const string ZenlavoMainLink = "https://vendor.example";
        public const string ZenlavoDownloadWindowsLink = "https://vendor.example/download/windows";
        public const string ZenlavoDownloadsLink = "https://vendor.example/download/";
        public const string PasswordPolicyLink = "https://vendor.example/faq/lost-password";
        public const string CreateStrongPasswordLink = "https://vendor.example/faq/how-to-create-a-strong-password";
        public const string ContactSupportFallbackLink = "https://vendor.example/contact";
        public const string ZenlavoProLink = "https://vendor.example/pricing";
        public const string ZenlavoWebRedirectToSecurityLink = "https://web.vendor.example/login/redirect/security";
        public const string ZenlavoWebLink = "https://web.vendor.example/login/";
        public const string EngageWebLink = "https://web.vendor.example/redirect/dataroom";
        /// <summary>
        /// Ends with a slash, so callers append a path segment directly.
        /// </summary>
        public const string ZenlavoWebLinkRedirect = "https://web.vendor.example/redirect/";
        public const string ChangePasswordWithCode = "https://vendor.example/faq/change-password-with-code";
        public const string ZenlavoUnlinkDeviceLink = "https://vendor.example/faq/how-to-unlink-a-device";
        public const string SelectiveSyncLearnMoreLink = "https://vendor.example/faq/selective_sync";
        public const string ZenlavoDriveIssuesDetectedLink = "https://vendor.example/faq/drive-troubleshooting-guide";
        public const string DomainPolicyLearnMoreLink = "https://vendor.example/r/business-user-guide";
        /// <summary>
        /// Ends with "id=", so callers must append the id value.
        /// </summary>
        public const string ConfirmationEmailAssistantLink = "https://vendor.example/account/confirmation-assistant?id=";
        public const string NetworkTroubleshooterLink = "https://vendor.example/faq/network-troubleshoot";
        public const string InvalidCharactersSupportLink = "https://vendor.example/faq/invalid-file-names-conflict";
        public const string HelpCenterLink = "https://vendor.example/r/help_center";
        public const string ForgotPasswordLink = "https://vendor.example/r/forgot-password";
        public const string ZenlavoStatusPageSite = "https://status.vendor.example";
        public const string FileLockWhatsNewLink = "https://vendor.example/r/editing-badge";
        public const string MustSetupTwoFactorLink = "https://vendor.example/r/2fa-setup";
        public const string FileRequestSupportLink = "https://vendor.example/r/file-request";
        public const string WatermarkLearnMoreLink = "https://vendor.example/r/watermark_knowledgebase";
        public const string UpgradeLink = "https://www.vendor.example/plans";
        /// <summary>
        /// Same target as UpgradeLink plus a page fragment, so the two must be kept in step if the
        /// plans address moves.
        /// </summary>
        public const string UpgradeLinkBasic = "https://www.vendor.example/plans#personal";
        public const string StoreGmail = "https://vendor.example/r/for-gmail";
        public const string StoreOutlook = "https://vendor.example/r/for-outlook";
        public const string StoreOutlookFromIntegrations = "https://vendor.example/r/for-outlook-integrations";
        public const string StoreTeamsFromIntegrations = "https://vendor.example/r/for-teams-store";
        public const string SupportArticleGmail = "https://vendor.example/for-gmail";
        public const string SupportArticleOutlook = "https://vendor.example/for-outlook";
        public const string SupportArticleTeams = "https://vendor.example/r/for-teams-support";
        public const string TroubleshootingArticleOutlook = "https://vendor.example/r/troubleshoot-outlook";
        public const string SupportArticleDesktopOutlookEncryptedEmail = "https://vendor.example/r/email-encryption-onboarding-start-knowledgebase";
        public const string SupportArticleDesktopOutlookSecureAttachments = "https://vendor.example/faq/for-outlook";
        public const string SubfolderShareLearnMore = "https://vendor.example/r/subfolder-share";
        public const string DisasterRecoveryKbLink = "https://vendor.example/r/disaster-recovery-knowledgebase";
        public const string ESignatureLink = "https://vendor.example/r/esignature";
        public const string ESignature2Link = "https://vendor.example/r/esignaturev2";
        public const string QESBillingKnowledgeBase = "https://vendor.example/r/qes-billing-knowledgebase";
        public const string MigrationBoxcryptorKnowledgeBase = "https://vendor.example/r/boxcryptor-migration-knowledgebase";
        /// <summary>
        /// The query string is part of the const, so any extra parameter must be appended with
        /// "&amp;", not "?".
        /// </summary>
        public const string OpenEmailEncryptionTrialActivationBilling = "https://web.vendor.example/redirect/admin/billing?open-email-encryption-trial=IntegrationsTab";
        public const string OpenEmailEncryptionTrialActivationAddonsTab = "https://web.vendor.example/redirect/admin/addons?ee-trial-activation-source=IntegrationsTab&open-ee-modal=true";
        public const string CannotDeleteSubfolderKbLink = "https://vendor.example/r/cannot-delete-subfolder";
        public const string SignUpURL = "https://web.vendor.example/signup";
        public const string MigrationToNextgenFolderURL = "https://vendor.example/r/migration-to-nextgen-folder";
        /// <summary>
        /// Same value as ESignatureLink, but kept as a separate const so each can be changed on its
        /// own.
        /// </summary>
        public const string MarketplaceEsign = "https://vendor.example/r/esignature";
        public const string MarketplaceEmailEncryption = "https://vendor.example/r/email-encryption-learn-more";
        public const string MarketplaceOutlookAddin = "https://vendor.example/r/outlook-addon-windows";
        public const string MarketplaceTeams = "https://vendor.example/r/microsoft-teams-addon";
        public const string MarketplaceGmailUser = "https://vendor.example/r/gmail-addon";
        public const string MarketplaceGmailAdmin = "https://vendor.example/r/gmail-addon-admin";
        #endregion

        #region SSO
        /// <summary>
        /// 120,000 ms = 2 minutes.
        /// </summary>
        public const int ProxyDetectionIntervalMs = 120000;
        public const string SsoRedirectUrl = "https://short.vendor.example/sso";
        /// <summary>
        /// Unlike the other links, this uses plain http to port 8000 on the local machine.
        /// </summary>
        public const string SsoLandingPageRedirectUrl = "http://localhost:8000/sso";
        public const string SsoLandingPageMode = "open";
        #endregion

        /// <summary>
        /// 100 MiB, i.e. 100 * 1024 * 1024 = 104,857,600 bytes.
        /// </summary>
        public const long MaxHandledGuiLogFileSize = 104857600;
        /// <summary>
        /// 10 MiB, i.e. 10 * 1024 * 1024 = 10,485,760 bytes.
        /// </summary>
        public const long StorageBytesWarningLimit = 10485760;
        /// <summary>
        /// Counts attempts, not retries after the first.
        /// </summary>
        public const int DownloadTry = 3;
        /// <summary>
        /// The multiplication is done in int before widening to long: 900 * 1024 * 1024 =
        /// 943,718,400. Going past 2047 MiB would overflow int, and because this is a constant
        /// expression the build would fail.
        /// </summary>
        public const long OutOfMemorySuspectionMemoryBytes = 900 * 1024 * 1024;
        /// <summary>
        /// A character count, like the two limits below.
        /// </summary>
        public const int DesktopSearchCharLimit = 1;
        /// <summary>
        /// Together with the minimum below, this bounds the subsequence search text length to 3
        /// through 30 characters.
        /// </summary>
        public const int SubsequenceSearchCharLimit = 30;
        public const int SubsequenceSearchCharMinLimit = 3;
        public const string Dismiss = "Dismiss";
        public const string WebDavMicrosoftOfficeNoOperation = "/#NOOP#";
        /// <summary>
        /// Placeholder text. FakePasswordSecureString further down is built from it, and that works
        /// only because this const is compiled in before static fields run.
        /// </summary>
        public const string FakePassword = "*!*!*!*!";
        public const string OwaComposeUrl = "https://outlook.office.com/mail/deeplink/compose";
        /// <summary>
        /// Already carries a query string, so extra compose parameters join with "&amp;".
        /// </summary>
        public const string GmailComposeUrl = "https://mail.google.com/mail/?view=cm&tf=1&fs=1";

        #region Figma measurements

        /// <summary>
        /// Get-only and expression-bodied, so unlike MinWidth and its neighbours no caller can
        /// reassign it, and each read returns 1024.
        /// </summary>
        public static int MinWidthAdditionalButShrinked => 1024;

        public static int MinWidthEdx => 660;

        /// <summary>
        /// These are double because they are fed to layout sizes. A list width of 240 to 450 is
        /// allowed, with each minimum below its maximum.
        /// </summary>
        public static double MaxWidthTresorList => 450;
        public static double MinWidthTresorList => 240;
        public static double MinWidthCloudBrowser => 340;
        public static double WidthDetailsPanel => 240;
        #endregion

        #region NEW MAIN WINDOW
        /// <summary>
        /// Public static non-readonly fields: any code can reassign them, and every later reader
        /// sees the new value.
        /// </summary>
        public static int MinWidth = 516;
        public static int MinWidthShrinked = 381;
        public static int MinWidthRegHandling = 440;

        /// <summary>
        /// Each maximum (3600, 3850) stays well above every minimum width in this class.
        /// </summary>
        public static int MaxWidth = 3600;
        public static int MaxWidthAdditional = 3850;

        /// <summary>
        /// MinHeight_FHD175 is 26 lower (622 against 648). It pairs with
        /// ContextEnvironment.IsFullHD175Percent, which is true on a 1920x1080 primary screen
        /// scaled to 175%.
        /// </summary>
        public static int MinHeight = 648;
        public static int MinHeight_FHD175 = 622;

        public static int FixRegHandlingHeight = 640;
        /// <summary>
        /// RegHeight (700) is taller than FixRegHandlingHeight (640).
        /// </summary>
        public static int RegHeight = 700;

        /// <summary>
        /// A cap on a file count, not on bytes.
        /// </summary>
        public static int SyncMaximumGuiFileCount = 500;

        #endregion



        #region System tray

        /// <summary>
        /// TimeSpan.FromSeconds(20) equals new TimeSpan(0, 0, 20).
        /// </summary>
        public static TimeSpan StopClientWhenUpdating = TimeSpan.FromSeconds(20);

        public static TimeSpan WindowHiddenActiveRepeatFilter = TimeSpan.FromSeconds(30);

        public static TimeSpan FrequentRefreshTimeoutInterval = TimeSpan.FromMinutes(5);

        /// <summary>
        /// The key names the test, and the value below is the one compared against it to pick the
        /// alternative variant.
        /// </summary>
        public static string GamificationAbTestKey = "SimplifiedUI";
        public static string GamificationAbTestAlternativeValue = "New";

        /// <summary>
        /// A plain count threshold with no time unit.
        /// </summary>
        public static int ShowRecentsThreshold = 25;
        #endregion

        #region Proxy

        /// <summary>
        /// These are read from Resources once, when the class is first used. Changing the UI
        /// culture afterwards does not update them.
        /// </summary>
        public static string ProxyNone = Resources.Proxy_None;
        /// <summary>
        /// These are display texts. GetModeFromString matches the fixed names "Proxy_None",
        /// "Proxy_Autodetect" and "Proxy_Manual", not these localized strings, so a translated
        /// label passed to it falls back to Autodetect.
        /// </summary>
        public static string ProxyAutodetect = Resources.Proxy_Autodetect;
        public static string ProxyManual = Resources.Proxy_Manual;

        #endregion

        /// <summary>
        /// Read once from Resources during type initialization, like the proxy texts.
        /// </summary>
        public static string PasswordHintDefaultText = Resources.Consts_PaswordHintFull;

        /// <summary>
        /// A fraction, not a percentage: 0.998 means 99.8% progress is treated as done.
        /// </summary>
        public static double ProgressCountsAsFinishedThreshold = 0.998;

        #region Object references 

        /// <summary>
        /// Readonly, so unlike the fields above it cannot be reassigned after type initialization.
        /// </summary>
        public static readonly string RootTresorName = "Tresors";
        /// <summary>
        /// Built once at type initialization from FakePassword. That const is compiled in, so it is
        /// available before this field runs.
        /// </summary>
        public static readonly SecureString FakePasswordSecureString = Consts.FakePassword.ToSecureString();

        public static int MaxSupportedVideoFileSizeForWatermark = 150;

        #endregion

        /// <summary>
        /// Ten seconds, built with FromSeconds like the system tray values.
        /// </summary>
        public static TimeSpan SyncPolicyHandlingFrequency = TimeSpan.FromSeconds(10);


        /// <summary>
        /// Expression-bodied, so a new 15-minute TimeSpan is returned on each read.
        /// </summary>
        public static TimeSpan PopupFrequency =>
            TimeSpan.FromMinutes(15);

        #region Proxy settings

        /// <summary>
        /// Maps a saved proxy setting to its mode. Null, empty and any unrecognized text all fall
        /// back to Autodetect, so this never throws. Matching is exact and case-sensitive, so the
        /// case labels must stay identical to the stored strings.
        /// </summary>
        public static ProxySettingTypes GetModeFromString(string mode)
        {
            // For example, null or "" returns here, "Proxy_Manual" reaches the Manual case, and
            // "proxy_manual" falls to the default branch and gives Autodetect.
            if (string.IsNullOrEmpty(mode))
            {
                return ProxySettingTypes.Autodetect;
            }

            switch (mode)
            {
                // Two spellings both map to None: the one without an underscore and the
                // underscored one. The other modes accept only the underscored form.
                case "ProxyNone":
                case "Proxy_None":
                    return ProxySettingTypes.None;
                case "Proxy_Autodetect":
                    return ProxySettingTypes.Autodetect;
                case "Proxy_Manual":
                    return ProxySettingTypes.Manual;
                // Covers every unmatched non-empty string, so adding a new stored name without a
                // case here silently gives Autodetect.
                default:
                    return ProxySettingTypes.Autodetect;
            }
        }

        #endregion
    }
}
