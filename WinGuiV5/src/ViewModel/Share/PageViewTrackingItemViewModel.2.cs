/*
 * One bar of a page-view chart. It converts a page's total view seconds and the chart's maximum
 * into TimeSpans, a fill fraction and a tooltip.
 */
using System;
using SmartFormat;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Properties;

namespace WinGuiV5.ViewModel.Share {
    public class PageViewTrackingItemViewModel : IHorizontalBarChartItemViewModel {
        public int Page { get; }
        public TimeSpan PageViewDuration { get; }
        public TimeSpan MaxPageViewDuration { get; }

        public PageViewTrackingItemViewModel(LiveLinkAccessLogItem.Types.PageViewData data, ulong maxPageViewDuration) {
            Page = (int)data.Page;
            PageViewDuration = TimeSpan.FromSeconds(data.TotalViewSeconds);
            MaxPageViewDuration = TimeSpan.FromSeconds(maxPageViewDuration);
        }

        /// <summary>
        /// The fraction is capped at 1.0. For example, 30 seconds against a 120-second maximum
        /// gives 0.25, and 150 seconds gives 1.0.
        /// </summary>
        public double Percentage => Math.Min(PageViewDuration.TotalSeconds / MaxPageViewDuration.TotalSeconds, 1.0);

        public string ToolTip {
            get {
                // An hour or more shows only the raw TimeSpan, for example 01:05:00, without the
                // page number.
                if (PageViewDuration >= TimeSpan.FromHours(1)) {
                    return $"{PageViewDuration}";
                }
                // A duration strictly above one minute uses its minutes and seconds components.
                // Exactly 60 seconds falls through to the seconds-only text.
                if (PageViewDuration > TimeSpan.FromMinutes(1)) {
                    return Smart.Format(
                        Resources.AccessLogs_PageViewTracking_ChartTooltip_WithMinutes,
                        Page,
                        PageViewDuration.Minutes,
                        PageViewDuration.Seconds);
                }

                return Smart.Format(
                    Resources.AccessLogs_PageViewTracking_ChartTooltip, 
                    Page,
                    PageViewDuration.TotalSeconds
                );
            }
        }
    }
}
