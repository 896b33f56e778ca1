/*
 * Declares the shared enumerations of the utilities namespace: selectable display languages,
 * what's-new event kinds, four separate groups of metric identifiers, the start screen choice, a
 * list-or-menu usage context and a queue policy. These are plain value types with no behaviour;
 * each enum whose members carry no explicit value numbers them from 0 in declaration order, so
 * that order is part of the value.
 */
namespace WinGuiV5.Utilities
{
    /// <summary>
    /// Values are fixed explicitly, so reordering members does not change the stored numbers;
    /// Missing is 0 and is therefore what an unset field of this type holds.
    /// </summary>
    public enum SelectableLanguage { Missing = 0, English = 1, German = 2, Hungarian = 3, Spanish = 4, French = 5, Keys = 6 };

    public enum WhatsNewEventType
    {
        Generic,
        BlogPost,
        Custom
    }

    /// <summary>
    /// Members have implicit values counting from 0 in declaration order, so inserting one in the
    /// middle shifts every later value; where these numbers are stored or sent, new members belong
    /// at the end.
    /// </summary>
    internal enum TRGUIMetricsType
    {
        TR_GUI_METRICS_RegistrationAppeared,
        TR_GUI_METRICS_RegScreen_LoginButton,
        TR_GUI_METRICS_RegScreen_RegButton,
        TR_GUI_METRICS_VerificationAppeared,
        TR_GUI_METRICS_VerifScreenEditEmailButton,
        TR_GUI_METRICS_VerifScreenResendEmailButton,
        TR_GUI_METRICS_VerifScreenSupportButton,
        TR_GUI_METRICS_VerificationSuccessfull,
        TR_GUI_METRICS_TutorialAppeared,
        TR_GUI_METRICS_WizardAppeared,
        TR_GUI_METRICS_WizardButton,
        TR_GUI_METRICS_WizardClosed,
        TR_GUI_METRICS_Time_RegToWizardFinish,
        TR_GUI_METRICS_Time_Tutorial,
        TR_GUI_METRICS_Count_WizardTresorCreated,
        TR_GUI_METRICS_VerifScreenAssistant,
        TR_GUI_METRICS_CoachmarksTutorial_BubiIndexPressed,
        TR_GUI_METRICS_CoachmarksTutorial_BackPressed,
        TR_GUI_METRICS_CoachmarksTutorial_TresorsScreenTime,
        TR_GUI_METRICS_CoachmarksTutorial_TresorOperationsScreenTime,
        TR_GUI_METRICS_CoachmarksTutorial_NewTresorScreenTime,
        TR_GUI_METRICS_CoachmarksTutorial_CloudBrowserScreenTime,
        TR_GUI_METRICS_CoachmarksTutorial_SelectedFileScreenTime,
        TR_GUI_METRICS_CoachmarksTutorial_GamificationScreenTime
    }

    public enum Usage
    {
        ListItem,
        MoreMenu
    }

    /// <summary>
    /// Numbered implicitly like the other metric enums, so UpgradeMetrics_General is 0 and the
    /// default, and each later member's value depends on its position.
    /// </summary>
    internal enum UpgradeMetricsType
    {
        UpgradeMetrics_General,
        UpgradeMetrics_TresorLimit,
        UpgradeMetrics_MemberLimit,
        UpgradeMetrics_SharedFileLimit,
        UpgradeMetrics_Sidebarclick,
        UpgradeMetrics_MemberPermissionLimit,
        UpgradeMetrics_ActivityWall_HistoryLimitReached,
        UpgradeMetrics_ActivityWall_Export,
        UpgradeMetrics_Menu_Systray,
        UpgradeMetrics_Menu_Appmenu,
        UpgradeMetrics_StorageLimit,
        UpgradeMetrics_VersionActivity_HistoryLimitReached,
        UpgradeMetrics_FileSizeLimit,
        UpgradeMetrics_ModifyEncryptedLink,
        UpgradeMetrics_Tutorial,
        UpgradeMetrics_AccessLogs,
        UpgradeMetrics_FileRequestAppeared,
        UpgradeMetrics_FileRequestClicked,
        UpgradeMetrics_Restore,
        UpgradeMetrics_DownloadTrashed,
        UpgradeMetrics_CooperativeLink
    }

    internal enum WhatsNewMetricsType
    {
        WhatsNewTutorialShown,
        FileSizeLimitUpgradePressed,
        PasswordProtectedELUpgradePressed,
        LearnZenlavoTipsPressed,
        PageReached
    }

    internal enum SystemMetricsType
    {
        SystemMetrics_OfficeVersions,
        SystemMetrics_Sha1Deprecation,
        MetricsLogError
    }

    /// <summary>
    /// Types of screens
    /// </summary>
    public enum StartScreen
    {
        Login,
        Registration
    }

    /// <summary>
    /// Wait is 0 and SkipIfBusy 1; Default is an alias for Wait, not a third policy, and because
    /// two names share 0, ToString on that value may return either name.
    /// </summary>
    public enum QueuePolicy
    {
        Wait,
        SkipIfBusy,
        Default = Wait
    }
}
