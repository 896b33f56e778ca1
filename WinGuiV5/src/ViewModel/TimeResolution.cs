/*
 * Ten time buckets, PreToday first (0) and Older last (9).
 */
namespace WinGuiV5.ViewModel
{
    internal enum TimeResolution
    {
        PreToday,
        Today,
        Yesterday,
        ThisWeek,
        LastWeek,
        ThisMonth,
        LastMonth,
        ThisYear,
        LastYear,
        Older
    }
}
