/*
 * Base for metrics. Subclasses list their properties through GetProperties, and Send turns them
 * into a name-to-text dictionary logged through the user session logger, with a modified flag
 * added after each modifiable property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WinGuiV5.Utilities;

namespace WinGuiV5.Metrics
{
    public abstract class MetricBase : IMetric
    {
        public bool IsSent { get; private set; }

        public ExtendedMetricsType Type { get; }

        protected MetricBase(ExtendedMetricsType type)
        {
            Type = type;
        }

        public override string ToString()
        {
            string result = Type + " {" + Environment.NewLine;

            // Example output: "FileRequestModified {", then one tab-indented "name: value" line
            // per property, then "}".
            result = GetProperties().Aggregate(result, (current, property) => current + ("\t" + property + Environment.NewLine));
            result += "}";
            return result;
        }

        public void Send()
        {
            // Set before the properties are read, so it stays true even if building the dictionary
            // throws; Send itself does not check it and can log again.
            IsSent = true;

            Dictionary<string, string> metricPropertiesForLogging = new Dictionary<string, string>();
            foreach (IMetricProperty property in GetProperties())
            {
                // Add throws on a repeated key, so property names and modified-flag names must be
                // unique within one metric.
                metricPropertiesForLogging.Add(property.Name, property.GetValue());
                if (property is IModifiableMetricProperty == false)
                {
                    continue;
                }

                IModifiableMetricProperty modifiableMetricProperty = (IModifiableMetricProperty)property;
                metricPropertiesForLogging.Add(modifiableMetricProperty.ModifiedFlagName, modifiableMetricProperty.GetModifiedFlagValue());
            }

            UserSessionLogger.Instance.LogMetricAlways(Type, metricPropertiesForLogging);
        }

        protected abstract List<IMetricProperty> GetProperties();
    }
}
