/*
 * One bar of a horizontal chart: page, percentage and tooltip.
 */
namespace WinGuiV5.ViewModel.Share
{
    public interface IHorizontalBarChartItemViewModel
    {
        int Page { get; }
        double Percentage { get; }
        string ToolTip { get;}
    }
}
