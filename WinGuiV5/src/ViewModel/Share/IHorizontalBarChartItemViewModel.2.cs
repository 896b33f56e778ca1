/*
 * One bar of a horizontal bar chart, giving its page, percentage and tooltip text.
 */
namespace WinGuiV5.ViewModel.Share
{
    public interface IHorizontalBarChartItemViewModel
    {
        int Page { get; }
        double Percentage { get; }
        string ToolTip { get; }
    }
}
