/*
 * Declares three link metric types and two system metric kinds numbered zero and one.
 */
namespace WinGuiV5.Utilities
{
    public enum LinkMetricType
    {
        file,
        folder,
        tresor
    }
    enum SystemMetricsType
    {
        SystemMetrics_OfficeVersions = 0,
        SystemMetrics_Sha1Deprecation = SystemMetrics_OfficeVersions + 1
    }
}
