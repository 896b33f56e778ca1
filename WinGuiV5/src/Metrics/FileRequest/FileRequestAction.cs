/*
 * Metric sent when the user acts on files received through a file request. It records the action,
 * its source, whether the action covered all files, the pending file count and the link id.
 */
using System.Collections.Generic;
using System.ComponentModel;
using WinGuiV5.Utilities;

namespace WinGuiV5.Metrics.FileRequest
{
    public class FileRequestAction: MetricBase
    {
        public MetricProperty<ActionType> Action { get; }
        public SourceMetricProperty Source { get; }
        public MetricProperty<string> IsAll { get; }
        public MetricProperty<int> PendingFiles { get; }
        public MetricProperty<string> LinkId { get; }

        public FileRequestAction(MetricsSource source, ActionType action, bool isAll, string linkId, int? count = default) : base(ExtendedMetricsType.FileRequestAction)
        {
            Action = new MetricProperty<ActionType>("action") {Value = action};
            Source = new SourceMetricProperty(source);
            // The bool is converted to its metrics string form before it is stored, which is why
            // the property is typed as string.
            IsAll = new MetricProperty<string>("is_all") {Value = isAll.ToMetricsBool()};
            LinkId = new MetricProperty<string>("link_id") {Value = linkId};
            PendingFiles = new MetricProperty<int>("pending_files");

            // Without a count, PendingFiles stays unassigned and is sent as "unknown" rather than
            // 0.
            if (count.HasValue)
            {
                PendingFiles.Value = count.Value;
            }
        }

        public override List<IMetricProperty> GetProperties()
        {
            return new List<IMetricProperty>()
            {
                Action,
                Source,
                IsAll,
                PendingFiles,
                LinkId,
            };
        }

        /// <summary>
        /// Each member carries a lowercase Description. The base property's formatting reads it
        /// through GetDescription for the action entry.
        /// </summary>
        public enum ActionType
        {
            [Description("accept")]
            Accept,

            [Description("discard")]
            Discard,

            [Description("download")]
            Download,
        }
    }
}
