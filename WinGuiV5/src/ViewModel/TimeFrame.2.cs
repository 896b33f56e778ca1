/*
 * Buckets run from newest to oldest in declaration order, so JustNow is 0, Older is 5 and
 * DateUnknown is 6.
 */
using System.ComponentModel;

namespace WinGuiV5.ViewModel
{
    /// <summary>Represents a group type for the RecentItemsView's grouping.</summary>
    public enum TimeFrame
    {
        [Description("Recents_JustNowHeader")]
        JustNow,
        [Description("Recents_TodayHeader")]
        Today,
        [Description("Recents_ThisWeekHeader")]
        ThisWeek,
        [Description("Recents_ThisMonthHeader")]
        ThisMonth,
        [Description("Recents_LastMonthHeader")]
        LastMonth,
        [Description("Recents_OlderHeader")]
        Older,
        /// <summary>
        /// DateUnknown is the only member with no Description attribute, so a lookup of its
        /// Description finds none.
        /// </summary>
        DateUnknown
    }
}
