using GalaSoft.MvvmLight.Messaging;
using WinGuiV5.ViewModel.CloudItemViewModels;
using WinGuiV5.ZenlavoModel;

namespace WinGuiV5.MessengerMessages
{
    /// <summary>
    /// Message that signals the grouping has changed; Type is the new grouping.
    /// </summary>
    public class CloudBrowserGroupingChanged : MessageBase
    {
        public SortType Type { get; }

        public CloudBrowserGroupingChanged(SortType type)
        {
            Type = type;
        }

        /// <summary>
        /// The grouping values go in the order of SortType (name, type, owner, synced).
        /// </summary>
        public CloudBrowserGroupingChanged(CloudBrowserGroupingType type) : this((SortType)type)
        {
        }
    }
}
