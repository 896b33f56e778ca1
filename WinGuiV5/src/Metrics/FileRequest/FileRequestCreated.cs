/*
 * Metric for creating a file request. Callers fill its properties after construction, and any
 * property left unset is sent as "unknown". Expiration and email verification are modifiable
 * properties, so each also sends a flag saying whether it was changed.
 */
using System.Collections.Generic;
using WinGuiV5.Utilities;

namespace WinGuiV5.Metrics.FileRequest
{
    public class FileRequestCreated: MetricBase
    {
        public SourceMetricProperty Source { get; } = new SourceMetricProperty();
        public ModifiableMetricProperty<string> Expiration { get; }
        public MetricProperty<string> IsTresor { get; } = new MetricProperty<string>("tresor");
        public MetricProperty<string> Result { get; } = new MetricProperty<string>("result");
        public MetricProperty<string> EmailProvider { get; } = new MetricProperty<string>("email_provider");
        public ModifiableMetricProperty<string> HasEmailVerification { get; }
        public MetricProperty<string> ChooseDestination { get; } = new MetricProperty<string>("choose_destination");
        public MetricProperty<string> LinkId { get; } = new MetricProperty<string>("link_id");

        public FileRequestCreated(string defaultExpirationValue = "30", bool defaultEmailVerification = false) : base(ExtendedMetricsType.FileRequestCreated)
        {
            // Until it is assigned, expiration reports the supplied default, "30" unless
            // overridden, and modified_expiration reports the false form. Assigning any value,
            // even "30", flips the flag.
            Expiration = new ModifiableMetricProperty<string>("expiration", "modified_expiration", defaultExpirationValue);
            // The default bool is converted with ToMetricsBool, and email_verification reports
            // that text until a value is assigned.
            HasEmailVerification = new ModifiableMetricProperty<string>("email_verification", "modified_email_verification", defaultEmailVerification.ToMetricsBool());
        }

        public override List<IMetricProperty> GetProperties()
        {
            return new List<IMetricProperty>
            {
                Source,
                Expiration,
                IsTresor,
                Result,
                EmailProvider,
                HasEmailVerification,
                ChooseDestination,
                LinkId,
            };
        }
    }
}
