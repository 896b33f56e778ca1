/*
 * Holds a link id, a metric object and a flow type, each set once by the constructor and read
 * through get-only properties.
 */
using static WinGuiV5.Metrics.LiveLink.LiveLinkMetrics.Types;
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.ViewModel.Share.Refactor.Params
{
    public class CreateLiveLinkParameter
    {
        public LiveLinkMetricBase Metric { get; }
        public Id LinkId { get; }
        public FlowType Flow { get; }

        public CreateLiveLinkParameter(Id linkId, LiveLinkMetricBase metric, FlowType flowType)
        {
            LinkId = linkId;
            Metric = metric;
            Flow = flowType;
        }
    }
}
