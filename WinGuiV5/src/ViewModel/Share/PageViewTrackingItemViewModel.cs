/*
 * Turns one page's total view time into a bar for the horizontal chart. The bar length is the view
 * time as a fraction of a shared maximum, and the tooltip text depends on how long the page was
 * viewed.
 */
using System;
using SmartFormat;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Properties;

namespace WinGuiV5.ViewModel.Share
{
    public class PageViewTrackingItemViewModel : IHorizontalBarChartItemViewModel
    {
        public int Page { get; }

        public TimeSpan PageViewDuration { get; }
        public TimeSpan MaxPageViewDuration { get; }

        /// <summary>
        /// Gives the bar length as a fraction of the maximum, capped at 1.0 so a longer view never
        /// draws past the full bar. For example, 15 s against a 30 s maximum gives 0.5, and 45 s
        /// gives 1.0.
        /// </summary>
        public double Percentage => Math.Min(PageViewDuration.TotalSeconds / MaxPageViewDuration.TotalSeconds, 1.0);

        public string ToolTip
        {
            get
            {
                // The branches are checked from the longest time down. Exactly one hour or more
                // prints the TimeSpan as it is, for example 01:02:03. Over one minute, the Minutes
                // and Seconds parts are passed in, so 90 s gives 1 and 30. Exactly 60 s is not
                // over one minute, so it goes to the seconds branch as 60.
                if (PageViewDuration >= TimeSpan.FromHours(1))
                {
                    return $"{PageViewDuration}";
                }

                if (PageViewDuration > TimeSpan.FromMinutes(1))
                {
                    return Resources.AccessLogs_PageViewTracking_ChartTooltip_WithMinutes.FormatSmart(Page, PageViewDuration.Minutes, PageViewDuration.Seconds);
                }

                return Resources.AccessLogs_PageViewTracking_ChartTooltip.FormatSmart(Page, PageViewDuration.TotalSeconds);
            }
        }

        /// <summary>
        /// The page number is cast to int. Both durations are whole seconds given by the caller.
        /// </summary>
        public PageViewTrackingItemViewModel(LiveLinkAccessLogItem.Types.PageViewData data, ulong maxPageViewDuration)
        {
            Page = (int)data.Page;
            PageViewDuration = TimeSpan.FromSeconds(data.TotalViewSeconds);
            MaxPageViewDuration = TimeSpan.FromSeconds(maxPageViewDuration);
        }
    }
}
