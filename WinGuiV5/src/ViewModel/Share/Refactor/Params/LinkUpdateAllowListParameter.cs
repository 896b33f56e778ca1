/*
 * Holds a link id, metrics source, flow type, previous share state and a mandatory flag, each
 * assigned once by the constructor and read through get-only properties.
 */
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Enums.Share;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel.Share.Refactor.Params
{
    public class LinkUpdateAllowListParameter
    {
        public Id LiveLinkId { get; }
        public MetricsSource Source { get; }
        public FlowType Flow { get; }
        public ShareStates PreviousShareState { get; }
        public bool IsUpdateMandatory { get; }

        /// <summary>
        /// No argument is checked; default or null values are stored exactly as passed.
        /// </summary>
        public LinkUpdateAllowListParameter(Id liveLinkId, MetricsSource source, FlowType flowType, ShareStates previousShareState, bool isUpdateMandatory)
        {
            LiveLinkId = liveLinkId;
            Source = source;
            Flow = flowType;
            PreviousShareState = previousShareState;
            IsUpdateMandatory = isUpdateMandatory;
        }
    }
}
