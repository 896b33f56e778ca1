/*
 * Fills the bar chart with fixed page-view sample data, so the chart can be drawn without any real
 * access log. The data lives in a subclass, and the subclass only replaces the inherited
 * ChartItems list in its constructor. Each item is a PageViewTrackingItemViewModel built from a
 * page number and a view time in seconds. Every item uses the same maximum of 30 seconds, so the
 * bar lengths can be compared with each other.
 */
using System.Collections.Generic;
using Zenlavo.AsyncApi.Messages;

namespace WinGuiV5.ViewModel.Share
{
    /// <summary>
    /// Subclass that only swaps in sample data. It adds no members, so anything bound to
    /// HorizontalBarChartViewModel also binds to it.
    /// </summary>
    public class HorizontalBarChartViewModelDesignTime : HorizontalBarChartViewModel
    {
        /// <summary>
        /// The constructor assigns a whole new list instead of adding to the inherited one. The
        /// empty list set by the base initializer is simply replaced.
        /// </summary>
        public HorizontalBarChartViewModelDesignTime()
        {
            // There are 32 items, and their view times are 28, 2, 13, 22, 20 or 5 seconds. They
            // are measured against a maximum of 30, which gives a spread of bar lengths. For
            // example, 28 s gives a Percentage of 28/30 ≈ 0.93, and 2 s gives ≈ 0.07. None of the
            // times goes above 30, so no bar reaches the 1.0 clamp. Every sample is under one
            // minute, so each tooltip uses the plain seconds format. If you add a sample of 61 s
            // or more, the minutes format shows up, and 3600 s or more gives the hour format.
            ChartItems = new List<IHorizontalBarChartItemViewModel>
            {
                new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData { Page = 1,  TotalViewSeconds = 28 }, 30),
                new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData { Page = 2,  TotalViewSeconds =  2 }, 30),
                new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData { Page = 3,  TotalViewSeconds = 13 }, 30),
                new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData { Page = 4,  TotalViewSeconds = 22 }, 30),
                new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData { Page = 5,  TotalViewSeconds = 20 }, 30),
                new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData { Page = 6,  TotalViewSeconds =  5 }, 30),
                new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData { Page = 7,  TotalViewSeconds = 28 }, 30),
                new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData { Page = 8,  TotalViewSeconds =  2 }, 30),
                new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData { Page = 9,  TotalViewSeconds = 13 }, 30),
                new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData { Page = 10, TotalViewSeconds = 22 }, 30),
                new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData { Page = 11, TotalViewSeconds = 20 }, 30),
                new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData { Page = 12, TotalViewSeconds =  5 }, 30),
                new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData { Page = 13, TotalViewSeconds =  5 }, 30),
                new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData { Page = 14, TotalViewSeconds = 28 }, 30),
                new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData { Page = 15, TotalViewSeconds =  2 }, 30),
                new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData { Page = 16, TotalViewSeconds = 13 }, 30),
                new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData { Page = 17, TotalViewSeconds = 22 }, 30),
                new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData { Page = 18, TotalViewSeconds = 20 }, 30),
                new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData { Page = 19, TotalViewSeconds =  5 }, 30),
                new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData { Page = 20, TotalViewSeconds = 28 }, 30),
                new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData { Page = 21, TotalViewSeconds =  2 }, 30),
                new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData { Page = 22, TotalViewSeconds = 13 }, 30),
                new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData { Page = 23, TotalViewSeconds = 22 }, 30),
                new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData { Page = 24, TotalViewSeconds = 20 }, 30),
                new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData { Page = 25, TotalViewSeconds =  5 }, 30),
                new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData { Page = 26, TotalViewSeconds = 28 }, 30),
                new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData { Page = 27, TotalViewSeconds =  2 }, 30),
                new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData { Page = 29, TotalViewSeconds = 13 }, 30),
                new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData { Page = 30, TotalViewSeconds = 13 }, 30),
                new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData { Page = 31, TotalViewSeconds = 13 }, 30),
                new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData { Page = 32, TotalViewSeconds = 13 }, 30),
                new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData { Page = 33, TotalViewSeconds = 13 }, 30),
            };
        }
    }
}
