/*
 * Base for metrics that are logged by turning their own JSON form into a parameter map.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using WinGuiV5.Utilities;

namespace WinGuiV5.Metrics
{
    public class MetricBase2
    {
        public void Log()
        {
            try
            {
                // The object is round-tripped through JSON to get a flat string map keyed by
                // JsonProperty names, and then keys and values are lowercased. Any failure here or
                // in logging is swallowed and nothing is sent.
                var methodParams = JsonConvert.DeserializeObject<Dictionary<string, string>>(JsonConvert.SerializeObject(this))
                    .ToDictionary(property => property.Key.ToLower(), property => property.Value.ToLower());

                var eventName = GetType().Name;

                UserSessionLogger.Instance.LogMetricAlwaysGeneric(eventName, methodParams, false);
            }
            catch {}
        }
    }
}
