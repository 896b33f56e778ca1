/*
 * Metric for changing an existing file request. Unassigned properties are sent as "unknown", in
 * the same way as the creation metric.
 */
using System.Collections.Generic;
using WinGuiV5.Utilities;

namespace WinGuiV5.Metrics.FileRequest
{
    public class FileRequestModified : MetricBase
    {
        public SourceMetricProperty Source { get; } = new SourceMetricProperty();

        /// <summary>
        /// Unlike the other properties, this one has no initializer and has a public setter.
        /// GetProperties includes it, so callers must assign a ModifiableMetricProperty before Send
        /// or ToString read each property's members.
        /// </summary>
        public ModifiableMetricProperty<string> Expiration { get; set; }

        public MetricProperty<string> IsTresor { get; } = new MetricProperty<string>("tresor");

        public MetricProperty<string> ChooseDestination { get; } = new MetricProperty<string>("choose_destination");

        public MetricProperty<string> Result { get; } = new MetricProperty<string>("result");

        public MetricProperty<string> LinkId { get; } = new MetricProperty<string>("link_id");

        public FileRequestModified() : base(ExtendedMetricsType.FileRequestModified)
        {
        }

        public override List<IMetricProperty> GetProperties()
        {
            return new List<IMetricProperty>
            {
                Source,
                Expiration,
                IsTresor,
                ChooseDestination,
                Result,
                LinkId,
            };
        }
    }
}
