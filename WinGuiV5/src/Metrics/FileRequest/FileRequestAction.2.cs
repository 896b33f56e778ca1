/*
 * Metric that records an action taken on a file request (accept, discard or download). It also
 * records the source, whether all files were involved and an optional pending-file count. The
 * constructor sets everything, and GetProperties fixes the order in which the four properties are
 * logged.
 */
using System.ComponentModel;
using System.Collections.Generic;
using WinGuiV5.Utilities;

namespace WinGuiV5.Metrics.FileRequest
{
    public class FileRequestAction : MetricBase
    {
        public MetricProperty<ActionType> Action { get; }

        public SourceMetricProperty Source { get; }

        public MetricProperty<string> IsAll { get; }

        public MetricProperty<int> PendingFiles { get; }

        public FileRequestAction(MetricsSource source, ActionType action, bool downloadAll, int? count = null)
            : base(ExtendedMetricsType.FileRequestAction)
        {
            Action = new MetricProperty<ActionType>("action")
            {
                Value = action
            };

            Source = new SourceMetricProperty(source);

            IsAll = new MetricProperty<string>("is_all")
            {
                Value = downloadAll.ToMetricsBool()
            };

            PendingFiles = new MetricProperty<int>("pending_files");
            // With no count, PendingFiles stays unmodified and is reported as its default
            // "unknown" text instead of 0.
            if (count != null)
            {
                PendingFiles.Value = (int)count;
            }
        }

        public override List<IMetricProperty> GetProperties()
        {
            return new List<IMetricProperty> { Action, Source, IsAll, PendingFiles };
        }

        public enum ActionType
        {
            [Description("accept")] Accept,

            [Description("discard")] Discard,

            [Description("download")] Download
        }
    }
}
