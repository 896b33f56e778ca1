namespace WinGuiV5.ZenlavoModel
{
    /// <summary>
    /// The last gamification reminder shown (GlobalData.LastGamificationNotification); None until one
    /// is shown.
    /// </summary>
    public enum GamificatonNotificationInterval
    {
        None
    }
}
