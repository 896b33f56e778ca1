namespace WinGuiV5.Utilities
{
    /// <summary>
    /// Metric names of the folder tresor icon A/B test (UserSessionLogger.Log); no metric of it is
    /// logged in this version.
    /// </summary>
    internal enum AB_FolderTresorIconMetricType
    {
    }
}
