/*
 * Metric that describes the creation of a file request; callers fill in its properties and the
 * base class sends them. Expiration and email verification also report whether the user changed
 * them from the defaults passed to the constructor.
 */
using System.Collections.Generic;
using WinGuiV5.Utilities;

namespace WinGuiV5.Metrics.FileRequest
{
    public class FileRequestCreated : MetricBase
    {
        /// <summary>
        /// Properties created here without a value report "unknown" until something assigns their
        /// Value.
        /// </summary>
        public SourceMetricProperty Source { get; } = new SourceMetricProperty();

        public ModifiableMetricProperty<string> Expiration { get; }

        public MetricProperty<string> IsTresor { get; } = new MetricProperty<string>("tresor");

        public MetricProperty<string> Result { get; } = new MetricProperty<string>("result");

        public MetricProperty<string> EmailProvider { get; } = new MetricProperty<string>("email_provider");

        public ModifiableMetricProperty<string> HasEmailVerification { get; }
        
        public MetricProperty<string> ChooseDestination { get; } = new MetricProperty<string>("choose_destination");

        public FileRequestCreated(string defaultExpirationValue = "30", bool defaultEmailVerification = false)
            : base(ExtendedMetricsType.FileRequestCreated)
        {
            // Example: left untouched, expiration is logged as "30", with modified_expiration set
            // to the metrics text for false.
            Expiration = new ModifiableMetricProperty<string>("expiration", "modified_expiration", defaultExpirationValue);
            HasEmailVerification = new ModifiableMetricProperty<string>("email_verification", "modified_email_verification", defaultEmailVerification.ToMetricsBool());
        }

        protected override List<IMetricProperty> GetProperties()
        {
            return new List<IMetricProperty>   { Source, Expiration, IsTresor, Result, EmailProvider, HasEmailVerification, ChooseDestination };
        }
    }
}
