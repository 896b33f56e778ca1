/*
 * Defines a holder for the items of a horizontal bar chart, plus a design-time subclass that fills
 * it with sample page-view data. The base class only stores the list. The subclass builds a fixed
 * set of page-view items in its constructor, so a designer can render the chart without loading
 * real access logs.
 */
using System.Collections.Generic;
using Zenlavo.AsyncApi.Messages;

namespace WinGuiV5.ViewModel.Share
{
	/// <summary>
	/// Has no base class and raises no change notifications. If ChartItems is replaced after a view
	/// has bound to it, the view is not told about the change.
	/// </summary>
	public class HorizontalBarChartViewModel
	{
		/// <summary>
		/// Starts as an empty list, so readers never see null unless null is assigned.
		/// List&lt;T&gt; raises no collection-change events, so items added later are not reported
		/// to bindings.
		/// </summary>
		public List<IHorizontalBarChartItemViewModel> ChartItems { get; set; } = new List<IHorizontalBarChartItemViewModel>();
	}

	/// <summary>
	/// The base field initializer runs before this constructor's body, so an empty list is created
	/// first and then replaced here.
	/// </summary>
	public class HorizontalBarChartViewModelDesignTime : HorizontalBarChartViewModel
	{
		/// <summary>
		/// Builds 32 items in total.
		/// </summary>
		public HorizontalBarChartViewModelDesignTime()
		{
			// Page numbers run from 1 to 27 and then from 29 to 33. Every item gets the same
			// second argument, 30, and every TotalViewSeconds value, which ranges from 2 to 28,
			// stays below it. Each PageViewTrackingItemViewModel is used as an
			// IHorizontalBarChartItemViewModel, which the list type requires.
			ChartItems = new List<IHorizontalBarChartItemViewModel> {
				new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData {Page = 1, TotalViewSeconds = 28}, 30),
				new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData {Page = 2, TotalViewSeconds = 2}, 30),
				new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData {Page = 3, TotalViewSeconds = 13}, 30),
				new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData {Page = 4, TotalViewSeconds = 22}, 30),
				new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData {Page = 5, TotalViewSeconds = 20}, 30),
				new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData {Page = 6, TotalViewSeconds = 5}, 30),
				new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData {Page = 7, TotalViewSeconds = 28}, 30),
				new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData {Page = 8, TotalViewSeconds = 2}, 30),
				new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData {Page = 9, TotalViewSeconds = 13}, 30),
				new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData {Page = 10, TotalViewSeconds = 22}, 30),
				new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData {Page = 11, TotalViewSeconds = 20}, 30),
				new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData {Page = 12, TotalViewSeconds = 5}, 30),
				new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData {Page = 13, TotalViewSeconds = 5}, 30),
				new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData {Page = 14, TotalViewSeconds = 28}, 30),
				new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData {Page = 15, TotalViewSeconds = 2}, 30),
				new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData {Page = 16, TotalViewSeconds = 13}, 30),
				new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData {Page = 17, TotalViewSeconds = 22}, 30),
				new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData {Page = 18, TotalViewSeconds = 20}, 30),
				new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData {Page = 19, TotalViewSeconds = 5}, 30),
				new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData {Page = 20, TotalViewSeconds = 28}, 30),
				new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData {Page = 21, TotalViewSeconds = 2}, 30),
				new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData {Page = 22, TotalViewSeconds = 13}, 30),
				new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData {Page = 23, TotalViewSeconds = 22}, 30),
				new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData {Page = 24, TotalViewSeconds = 20}, 30),
				new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData {Page = 25, TotalViewSeconds = 5}, 30),
				new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData {Page = 26, TotalViewSeconds = 28}, 30),
				new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData {Page = 27, TotalViewSeconds = 2}, 30),
				new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData {Page = 29, TotalViewSeconds = 13}, 30),
				new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData {Page = 30, TotalViewSeconds = 13}, 30),
				new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData {Page = 31, TotalViewSeconds = 13}, 30),
				new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData {Page = 32, TotalViewSeconds = 13}, 30),
				new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData {Page = 33, TotalViewSeconds = 13}, 30),
			};
		}
	}
}
