/*
 * Recent-item age buckets from JustNow to Older, each with a header key in Description; values
 * rise from 0 to 5 as age grows, so JustNow is the default.
 */
using System.ComponentModel;

namespace WinGuiV5.ViewModel
{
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
        Older
    }
}
