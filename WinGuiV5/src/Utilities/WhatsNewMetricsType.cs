namespace WinGuiV5.Utilities
{
    /// <summary>
    /// Represents a type of whatsnew metrics types.
    /// </summary>
    /// <remarks>
    /// Changing type values can cause the metrics to bind to different events later on.
    /// </remarks>
    internal enum WhatsNewMetricsType
    {
        /// <summary>
        /// Numbers are bound to recorded metrics events; keep existing values fixed and add new
        /// entries at the end.
        /// </summary>
        WhatsNewTutorialShown           =   0,
        FileSizeLimitUpgradePressed     =   1,
        PasswordProtectedELUpgradePressed   =   2,
        LearnZenlavoTipsPressed        =   3,
        PageReached                     =   4    
    }
}
