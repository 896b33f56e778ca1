namespace WinGuiV5.Utilities
{
    /// <summary>
    /// Has no access modifier, so it is internal to this assembly. Members are numbered 0 to 4 by
    /// position.
    /// </summary>
    enum GamificationMetricsType
    {
        GamificationMetrics_GamificationWindowOpened,           // User opened Gamification window
        GamificationMetrics_GamificationTooltipClicked,         // User clicked Gamification tooltip
        GamificationMetrics_NavigationBarItemClicked,           // User clicked one the gamification navigation buttons in Gamification window
        GamificationMetrics_GamificationItemClicked,            // User clicked one of the gamification items in Gamification window
        GamificationMetrics_DismissedFromSidebar,               // User dismissed the Gamification from sidebar
    }
}
