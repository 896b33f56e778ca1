/*
 * Turns metrics into named events on the injected ILogger. The MetricBase overload flattens each
 * property into a string dictionary, adding a second entry for properties that track modification,
 * and sends it under the metric's type name. The enum overload forwards the caller's dictionary,
 * possibly null, unchanged.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using WinGuiV5.Metrics;
using WinGuiV5.Model;
using WinGuiV5.Utilities;

namespace WinGuiV5.Services
{
    public class MetricsLogger : IMetricsLogger
    {
        private readonly ILogger _logger;

        public MetricsLogger(ILogger logger)
        {
            _logger = logger;
        }

        public async Task LogMetricAsync(MetricBase metric)
        {
            // The metric is marked as sent before logging starts, so it stays marked even if
            // LogEventAsync fails.
            metric.IsSent = true;

            var props = new Dictionary<string, string>();

            foreach (IMetricProperty prop in metric.GetProperties())
            {
                // Dictionary.Add throws ArgumentException on a repeated key, so every property
                // name and modified-flag name in one metric must be distinct.
                props.Add(prop.Name, prop.GetValue());

                if (prop is IModifiableMetricProperty mp)
                    props.Add(mp.ModifiedFlagName, mp.GetModifiedFlagValue());
            }

            await _logger.LogEventAsync(metric.Type.ToString(), props);
        }

        public async Task LogMetricAsync(ExtendedMetricsType metric, Dictionary<string, string> properties = null)
        {
            await _logger.LogEventAsync(metric.ToString(), properties);
        }
    }

}
