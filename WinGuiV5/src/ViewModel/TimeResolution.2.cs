/*
 * Time buckets valued by declaration order, from PreToday (0) to Older (9).
 */
namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Represents counted timestamp information.
    /// </summary>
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
