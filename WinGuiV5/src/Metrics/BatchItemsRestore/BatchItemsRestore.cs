/*
 * Two metrics for a batch restore of items. One records the finished restore with its source, file
 * count, time and result; the other records the date range picked when the restore starts. Each
 * constructor assigns every value it owns, so none of those properties falls back to its "unknown"
 * default. GetProperties fixes the order in which entries are sent.
 */
using System.Collections.Generic;
using WinGuiV5.Enums;
using WinGuiV5.Utilities;

namespace WinGuiV5.Metrics.BatchItemsRestore
{
    public class BatchItemsRestore : MetricBase
    {
        public SourceMetricProperty Source { get; }

        public MetricProperty<int> RestoredFilesCount { get; }

        public MetricProperty<uint> Time { get; }

        public MetricProperty<string> Result { get; }

        /// <summary>
        /// Fixed to UiLog and private, so it is sent with every finished-restore metric and callers
        /// cannot change it.
        /// </summary>
        private LogTypeMetricProperty LogType { get; } = new LogTypeMetricProperty(Enums.LogType.UiLog);

        public BatchItemsRestore(MetricsSource source, int restoredFilesCount, uint time, string result) : base(ExtendedMetricsType.Batch_Items_Restore)
        {
            Source = new SourceMetricProperty(source);
            RestoredFilesCount = new MetricProperty<int>("restored_files_count") {Value = restoredFilesCount};
            Time = new MetricProperty<uint>("time") {Value = time};
            Result = new MetricProperty<string>("result") {Value = result};
        }

        public override List<IMetricProperty> GetProperties()
        {
            return new List<IMetricProperty>
            {
                Source,
                RestoredFilesCount,
                Time,
                Result,
                LogType,
            };
        }
    }

    public class BatchItemsRestoreStarted : MetricBase
    {
        public DateTimeMetricProperty SelectedStartDateTime { get; }

        public DateTimeMetricProperty SelectedEndDateTime { get; }

        /// <summary>
        /// Unlike the finished-restore metric, this one is tagged as a user event and exposes its
        /// log type publicly.
        /// </summary>
        public LogTypeMetricProperty LogType { get; } =  new LogTypeMetricProperty(Enums.LogType.UserEvent);

        public BatchItemsRestoreStarted(System.DateTime startDateTime, System.DateTime endDateTime) : base(ExtendedMetricsType.Batch_Items_Restore_Started)
        {
            // Both dates are sent in UTC round-trip form whatever their kind, so a local time
            // picked by the user appears shifted by the local offset.
            SelectedStartDateTime = new DateTimeMetricProperty("selected_start_datetime") {Value = startDateTime};
            SelectedEndDateTime = new DateTimeMetricProperty("selected_end_datetime") {Value = endDateTime};
        }

        public override List<IMetricProperty> GetProperties()
        {
            return new List<IMetricProperty>
            {
                SelectedStartDateTime,
                SelectedEndDateTime,
                LogType,
            };
        }
    }
}
