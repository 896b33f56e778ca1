namespace WinGuiV5.Utilities
{
    /// <summary>
    /// Represents a type of upgrade metrics types.
    /// </summary>
    /// <remarks>
    /// Changing type values can cause the metrics to bind to different events later on.
    /// </remarks>
    internal enum UpgradeMetricsType
    {
        /// <summary>
        /// Values are stored with metrics events, so each member keeps its explicit number; append
        /// new members with the next free value instead of renumbering.
        /// </summary>
        UpgradeMetrics_General                              = 0,
        UpgradeMetrics_TresorLimit                          = 1,
        UpgradeMetrics_MemberLimit                          = 2,
        UpgradeMetrics_SharedFileLimit                      = 3,
        UpgradeMetrics_Sidebarclick                         = 4,
        UpgradeMetrics_MemberPermissionLimit                = 5,
        UpgradeMetrics_ActivityWall_HistoryLimitReached     = 6,
        UpgradeMetrics_ActivityWall_Export                  = 7,
        UpgradeMetrics_Menu_Systray                         = 8,
        UpgradeMetrics_Menu_Appmenu                         = 9,
        UpgradeMetrics_StorageLimit                         = 10,
        UpgradeMetrics_VersionActivity_HistoryLimitReached  = 11,
        UpgradeMetrics_FileSizeLimit                        = 12,
        UpgradeMetrics_ModifyEncryptedLink                  = 13,
        UpgradeMetrics_Tutorial                             = 14,
        UpgradeMetrics_AccessLogs                           = 15,
    }
}
