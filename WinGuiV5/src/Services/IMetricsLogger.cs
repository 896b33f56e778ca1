/*
 * Declares async metric logging, either from a MetricBase object or from an extended metric type
 * with an optional map of string properties.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using WinGuiV5.Metrics;
using WinGuiV5.Utilities;

namespace WinGuiV5.Services
{
    public interface IMetricsLogger
    {
        Task LogMetricAsync(MetricBase metric);
        Task LogMetricAsync(ExtendedMetricsType metric, Dictionary<string, string> properties = null);
    }
}
