/*
 * Holds a tresor id, link id, metric object and flow type, set once in the constructor and exposed
 * as get-only properties.
 */
using Zenlavo.AsyncCore.ManagedWrapper;
using static WinGuiV5.Metrics.LiveLink.LiveLinkMetrics.Types;

namespace WinGuiV5.ViewModel.Share.Refactor.Params
{
    public class ModifyLiveLinkParameter
    {
        public TresorId TresorId { get; }
        public Id LiveLinkId { get; }
        public LiveLinkMetricBase Metric { get; }
        public FlowType Flow { get; }

        /// <summary>
        /// Arguments are stored unchecked, in the order given.
        /// </summary>
        public ModifyLiveLinkParameter(TresorId tresorId, Id liveLinkId, LiveLinkMetricBase metric, FlowType flowType)
        {
            TresorId = tresorId;
            LiveLinkId = liveLinkId;
            Metric = metric;
            Flow = flowType;
        }
    }
}
