/*
 * Numbers three gamification metric kinds 0, 1 and 2, each defined as the previous value plus one.
 */
namespace WinGuiV5.Utilities
{
    enum GamificationMetricsType
    {
        GamificationMetrics_GamificationWindowOpened = 0,
        GamificationMetrics_GamificationTooltipClicked = GamificationMetrics_GamificationWindowOpened + 1,
        GamificationMetrics_NavigationBarItemClicked = GamificationMetrics_GamificationTooltipClicked + 1
    }
}
