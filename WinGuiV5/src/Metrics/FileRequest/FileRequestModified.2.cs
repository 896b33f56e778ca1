/*
 * Metric that records a change to an existing file request, logging source, expiration, tresor
 * flag, destination choice and result in that order.
 */
using System.Collections.Generic;
using WinGuiV5.Utilities;

namespace WinGuiV5.Metrics.FileRequest
{
    public class FileRequestModified : MetricBase
    {
        public SourceMetricProperty Source { get; } = new SourceMetricProperty();

        /// <summary>
        /// The constructor does not create this property; callers must assign it before Send or
        /// ToString, which read every listed property.
        /// </summary>
        public ModifiableMetricProperty<string> Expiration { get; set; }

        public MetricProperty<string> IsTresor { get; } = new MetricProperty<string>("tresor");

        public MetricProperty<string> ChooseDestination { get; } = new MetricProperty<string>("choose_destination");

        public MetricProperty<string> Result { get; } = new MetricProperty<string>("result");

        public FileRequestModified() : base(ExtendedMetricsType.FileRequestModified)
        {
            
        }

        protected override List<IMetricProperty> GetProperties()
        {
            return new List<IMetricProperty> { Source, Expiration, IsTresor, ChooseDestination, Result };
        }
    }
}
